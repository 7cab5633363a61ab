/*
 * Code-behind for a login sub-view that only loads its XAML; the wrapper class ties the login
 * sub-view base to its presenter type.
 */
namespace Ixrerio.UI.Login
{
    /// <summary>
    /// Interaction logic for DontSeeProfile.xaml
    /// </summary>
    public partial class DontSeeProfile
    {
        public DontSeeProfile()
        {
            InitializeComponent();
        }
    }

    public class DontSeeProfileWrapper : LoginSubView<MP.Proj.Presenter.Login.DontSeeProfilePresenter>, IHeaderedView {}
}
