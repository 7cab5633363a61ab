/*
 * Shows the about window. The constructor fills the patents-pending text, sizes the window to its
 * content height and focuses the close button. Once the base window supplies the presenter, the
 * dialog subscribes to the presenter's request to show other licenses. That handler reads an
 * embedded text resource and shows it in a modal information window owned by this dialog. Close
 * cleanup removes the subscription.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Core.Data.Res;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low;

namespace Ixrerio.UI.ControlCenter
{
    public class AboutDialogWrapper : WindowBase<AboutPresenter, AboutModel>
    {
    }

    public partial class AboutDialog : AboutDialogWrapper
    {
        public AboutDialog()
        {
            InitializeComponent();

            _withOtherPatentsPending.Text = RS.WITH_OTHER_PATENTS_PENDING;

            SizeToContent = SizeToContent.Height;

            _close.Focus();
        }

        protected override void OnInitialize(AboutPresenter presenter)
        {
            base.OnInitialize(presenter);

            _presenter.ShowOtherLicenses += ShowOtherLicenses;
        }

        private void ShowOtherLicenses(string title, string ok)
        {
            var text = string.Empty;

            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixrerio.UI.ControlCenter.licinfo.txt");
            // If the resource is missing, the information window still opens with empty text.
            if (stream != null)
            {
                using (var reader = new StreamReader(stream))
                {
                    // The resource text is a format string, so {0} receives RS.SALES_EMAIL; any
                    // other literal braces must be doubled or Format throws.
                    text = string.Format(reader.ReadToEnd(), RS.SALES_EMAIL);
                }
                stream.Close();
            }

            var info = new InformationWindow
                       {
                               ButtonContent = ok,
                               Text = text,
                               Title = title,
                               Width = 650,
                               Height = 400
                       };
            info.SetOwner(this);
            info.ShowDialog();
        }

        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                // Unsubscribing stops the presenter from keeping a reference to the closed window.
                _presenter.ShowOtherLicenses -= ShowOtherLicenses;
            }

            base.OnClosedCleanUp();
        }
    }
}
