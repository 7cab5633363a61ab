/*
 * Shows the About window for an AboutPresenter and opens license dialogs when the presenter asks
 * for them. OnInitialize subscribes handlers to the presenter's two license events, and each
 * handler opens a modal child window owned by this one. OnClosedCleanUp removes those
 * subscriptions when the window closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Core.MP.Model;
using Core.MP.Presenter;
using Core.UI.WPF;
using Core.Data.Res;

namespace Core.UI.Extended
{
	public class AboutDialogWrapper : WindowBase<AboutPresenter, AboutModel>
	{
		public AboutDialogWrapper() : base()
		{
		}
	}

	public partial class AboutDialog : AboutDialogWrapper
	{
        public AboutDialog()
            : base()
        {
            InitializeComponent();
            this._withOtherPatentsPending.Text = RS.WITH_OTHER_PATENTS_PENDING;
            // Only the height follows the content, so the window grows to fit the patent text set
            // above while the width stays as given in XAML.
            this.SizeToContent = System.Windows.SizeToContent.Height;
            this._close.Focus();
        }

        protected override void OnInitialize(AboutPresenter presenter)
        {
            base.OnInitialize(presenter);
            this._presenter.ShowAerialSketchLicense += ShowAerialSketch;
            this._presenter.ShowOtherLicenses += ShowOtherLicenses;
        }

        private void ShowAerialSketch()
        {
            var view = new AerialSketchLicenseDialog();
            view.SetOwner(this);
            view.Initialize(new AerialSketchLicensePresenter());
            view.ShowAccept = false;
            view.ShowDialog();
        }

        private void ShowOtherLicenses(string title, string ok)
        {
            string licenseText = string.Empty;
            var assembly = Assembly.GetExecutingAssembly();
            // A missing resource returns null, which leaves licenseText empty so the information
            // window opens blank.
            var resourceStream = assembly.GetManifestResourceStream("Core.UI.Extended.licinfo.txt");
            if (resourceStream != null)
            {
                using (var sr = new StreamReader(resourceStream))
                {
                    // The resource text is used as a composite format string: each {0} becomes the
                    // sales address, and any literal brace in the text must be doubled or
                    // String.Format throws.
                    licenseText = String.Format(sr.ReadToEnd(), RS.SALES_EMAIL);
                }
                resourceStream.Close();
            }
            // ShowDialog blocks until the license window closes, and the owner set on the next
            // line keeps it above the About window.
            var window = new InformationWindow { ButtonContent = ok, Text = licenseText, Title = title, Width = 650, Height = 400 };
            window.SetOwner(this);
            window.ShowDialog();
        }

        protected override void OnClosedCleanUp()
        {
            if(this._presenter != null)
            {
                this._presenter.ShowAerialSketchLicense -= ShowAerialSketch;
                this._presenter.ShowOtherLicenses -= ShowOtherLicenses;
            }
            base.OnClosedCleanUp();
        }
    }
}
