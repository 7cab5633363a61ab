using System.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Wrapper as can't use a generictype for XAML so the partial class is non-generic but inherits the generic but non-xaml wrapper base class
    /// </summary>
    public class UninstallNetworkViewWrapper : WindowBase<UninstallNetworkPresenter, UninstallNetworkModel>
    {
    }

    /// <summary>
    /// Interaction logic for UninstallNetworkView.xaml
    /// </summary>
    public partial class UninstallNetworkView : UninstallNetworkViewWrapper
    {
        public UninstallNetworkView()
        {
            InitializeComponent();
        }
    }
}
