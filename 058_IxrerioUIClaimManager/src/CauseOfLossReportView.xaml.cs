/*
 * Pairs the cause-of-loss report presenter and model with the FloodFlag type argument in a
 * ClaimManagerView wrapper; the view itself only loads its XAML.
 */
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class CauseOfLossReportViewWrapper : ClaimManagerView<CauseOfLossReportPresenter, CauseOfLossReportModel, Ixrerio.Data.ProjDoc.FloodFlag> {
    }

    /// <summary>
    /// Interaction logic for CauseOfLossReportView.xaml
    /// </summary>
    public partial class CauseOfLossReportView  {
        public CauseOfLossReportView() {
            InitializeComponent();
        }
    }
}
