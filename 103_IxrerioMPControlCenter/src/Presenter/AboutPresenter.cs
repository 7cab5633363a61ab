/*
 * Exposes the about dialog's data and commands, forwarding almost every property read-only to the
 * model. The constructor starts fetching the product key and serial number. Their callbacks go
 * through private setters, which write the model and then raise a change notification, so a bound
 * view shows the values once they arrive. The license agreement command opens the EULA file, if
 * one is found, with the Open verb. The other-licenses command raises ShowOtherLicenses, and the
 * website command looks up a URL and opens it in the lookup's callback.
 */
using System;
using System.Windows.Input;

using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.Windows;
using Ixrerio.MP.ControlCenter.Model;
using Urls = Core.Busi.Urls;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class AboutPresenter : Core.Sys.Windows.PresenterDialog<AboutModel>
    {
        public event Action<string, string> ShowOtherLicenses;

        public AboutPresenter(AboutModel model)
            : base(model)
        {
            // The callback assigns through the property rather than the model, so the view is
            // notified when the key is delivered.
            this._model.GetProductKeyAsync((key) =>
            {
                this.ProductKey = key;
            });

            this._model.GetSerialNumberAsync((serialNumber) =>
            {
                this.SerialNumber = serialNumber;
            });

            this.LicenseAgreementCommand = new RelayCommand(ShowFendanexLicenseAgreement);
            this.CloseCommand = new RelayCommand(this.CloseWindow);
            this.OtherLicenseCommand = new RelayCommand(OtherLicenseHandler);
            this.FendanexWebsiteCommand = new RelayCommand(FendanexWebsiteHandler);
        }

        #region Properties

        public ICommand AerialSketchLicenseCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }
        
        public string CopyrightText => this._model.CopyrightText;

        public ICommand OtherLicenseCommand { get; private set; }
        public ICommand LicenseAgreementCommand { get; private set; }

        public string ProductKey
        {
            get
            {
                return this._model.ProductKey;
            }

            // The model is written before OnChange, so a listener reading ProductKey during the
            // notification already sees the new value.
            private set
            {
                this._model.ProductKey = value;
                OnChange(() => ProductKey);
            }
        }

        public string SerialNumber
        {
            get
            {
                return this._model.SerialNumber;
            }

            // Same write-then-notify order as ProductKey, so bindings re-read the model's updated
            // serial number.
            private set
            {
                this._model.SerialNumber = value;
                OnChange(() => SerialNumber);
            }
        }

        public bool ShowLicensesAndPatents => this._model.ShowLicensesAndPatents;

        public bool ShowProductKey => this._model.ShowProductKey;

        public bool ShowAddr4 => this._model.ShowAddr4;

        public bool ShowAddr5 => this._model.ShowAddr5;

        public bool ShowSuiteDataPath => this._model.ShowSuiteDataPath;

        public bool ShowXactNetAddress => this._model.ShowXactNetAddress;

        public string SuiteDataPath => this._model.SuiteDataPath;

        public string Title => this._model.Title;

        public string Version => this._model.Version;
        public string FrameworkVersion => this._model.FrameworkVersion;

        public string XactNetAddress => this._model.XactNetAddress;

        public string FendanexURL => this._model.FendanexURL;

        public string FendanexAddr1 => this._model.FendanexAddr1;

        public string FendanexAddr2 => this._model.FendanexAddr2;

        public string FendanexAddr3 => this._model.FendanexAddr3;

        public string FendanexAddr4 => this._model.FendanexAddr4;

        public string FendanexAddr5 => this._model.FendanexAddr5;

        public ICommand FendanexWebsiteCommand { get; private set; }

        #endregion

        public override void Initialized()
        {
        }

        private void FendanexWebsiteHandler()
        {
            // The URL is resolved from the model's State, and nothing opens until the lookup hands
            // the URL to this callback.
            Urls.GetUrlAsync(UrlEnum.Fendanex, UrlPrefixEnum.Dmz, this._model.State, url =>
            {
                Urls.OpenUrl(url);
            });
        }

        private void OtherLicenseHandler()
        {
            // Passes the other-licenses and OK resource strings as the event's two arguments
            // through SysAction.RunAction.
            SysAction.RunAction(this.ShowOtherLicenses, Core.Data.Res.RS.OTHER_LICENSES, Core.Data.Res.RS.OK);
        }

        private static void ShowFendanexLicenseAgreement()
        {
            var file = LicenseAgreementUtils.GetEulaFileInfo();
            // With no EULA file found, the command returns without opening anything.
            if (file == null)
            {
                return;
            }
            // Opens the file with the Open verb and discards the out result.
            App.LaunchAppForFile(file.FullName, @"Open", out _);
        }
    }
}
