/*
 * Code-behind for the ICC adjuster report view, typed by its presenter, its model and FloodFlag.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// An empty subclass that closes the generic claim-manager view base, giving the partial XAML
    /// class a non-generic type to derive from.
    /// </summary>
    public class IccAdjusterReportViewViewWrapper : ClaimManagerView<IccAdjusterReportPresenter, IccAdjusterReportModel, FloodFlag>
    {
    }

    /// <summary>
    /// Interaction logic for IccAdjusterReportView.xaml
    /// </summary>
    public partial class IccAdjusterReportView : IccAdjusterReportViewViewWrapper
    {
        public IccAdjusterReportView()
        {
            InitializeComponent();
        }
    }
}
