using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;


namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Description: View for NarrativeReportAddEditEstLossView
    /// </summary>
    public class NarrativeReportAddEditEstLossViewWrapper: WindowBase<NarrativeReportAddEditEstLossPresenter, NarrativeReportAddEditEstLossModel>
    {
    }
}
