using System.Windows;
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;

namespace DataMigrationTool.View
{
    /// <summary>
    /// Interaction logic for PopupMessage.xaml
    /// </summary>
    public partial class PopupMessage : UIWindowBase
    {
        public PopupMessage()
        {
            InitializeComponent();

            // The login presenter is built only for its side effects; the instance is never kept.
            new LoginPresenter(new DesktopLoginModel(DeviceSettings.Instance), null,
                LoginMode.DataMigration, null);
#if false // _header is Ixrerio.UI.Login.LoginHeader, out of 227 (commented out in PopupMessage.xaml).
            var loginHeaderPresenter = new LoginHeaderPresenter(LoginViewState.Default);
            _header.Initialize(loginHeaderPresenter, result => Close(), null, () => false);
            // The message body receives the window's Close, so its OK button closes this popup.
            _header.SelectedControl = new MigrationMessage(Close);
#else
            // Without the header, the message (with its archive-location and OK buttons) is the window's content.
            _layoutRoot.Children.Add(new MigrationMessage(Close));
#endif
        }
    }
}
