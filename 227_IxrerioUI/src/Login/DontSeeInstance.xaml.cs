/*
 * Code-behind for a login sub-view that only loads its XAML; the wrapper class ties the login
 * sub-view base to its presenter type.
 */
namespace Ixrerio.UI.Login
{
    /// <summary>
    /// Interaction logic for DontSeeInstance.xaml
    /// </summary>
    public partial class DontSeeInstance
    {
        public DontSeeInstance()
        {
            InitializeComponent();
        }
    }

    public class DontSeeInstanceWrapper : LoginSubView<MP.Proj.Presenter.Login.DontSeeInstancePresenter>, IHeaderedView {}
}
