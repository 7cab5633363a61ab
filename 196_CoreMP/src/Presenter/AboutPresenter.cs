/*
 * Backs an about dialog. It exposes text and visibility flags read straight from AboutModel, and
 * fills in the product key and serial number when the model's asynchronous lookups call back. It
 * wires five commands to handlers: two only raise events, leaving the view to show the license
 * windows, and the website and license-agreement commands launch external applications. The
 * license-agreement path picks an RTF file from Paths.SoftwareCorePath, preferring one named for
 * the current culture.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class AboutPresenter : PresenterDialog<AboutModel>
    {
        public event Action ShowAerialSketchLicense;
        public event Action<string, string> ShowOtherLicenses;

        public AboutPresenter(AboutModel model)
            : base(model)
        {
            // The callbacks go through the private setters rather than writing the model directly,
            // so each value is stored and a change notification is raised when the lookup
            // completes, and fields that were empty at construction update.
            model.GetProductKeyAsync(key => ProductKey = key);
            model.GetSerialNumberAsync(serialNumber => SerialNumber = serialNumber);

            // This command and OtherLicenseCommand only raise presenter events through
            // SysAction.RunAction; the subscribing view decides which window to open.
            AerialSketchLicenseCommand = new RelayCommand(() => SysAction.RunAction(ShowAerialSketchLicense));
            LicenseAgreementCommand = new RelayCommand(ShowFendanexLicenseAgreement);
            CloseCommand = new RelayCommand(CloseWindow);
            OtherLicenseCommand = new RelayCommand(OtherLicenseHandler);
            FendanexWebsiteCommand = new RelayCommand(FendanexWebsiteHandler);
        }

        public ICommand AerialSketchLicenseCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public string CopyrightText
        {
            get { return _model.CopyrightText; }
        }

        public ICommand OtherLicenseCommand { get; private set; }

        public ICommand LicenseAgreementCommand { get; private set; }

        public string ProductKey
        {
            get { return _model.ProductKey; }
            // Private so that only the callback set up in the constructor writes the key;
            // SerialNumber follows the same pattern.
            private set
            {
                _model.ProductKey = value;
                OnChange(() => ProductKey);
            }
        }

        public string SerialNumber
        {
            get { return _model.SerialNumber; }
            private set
            {
                _model.SerialNumber = value;
                OnChange(() => SerialNumber);
            }
        }

        public bool ShowDualLicense
        {
            get { return _model.ShowDualLicense; }
        }

        public bool ShowLicensesAndPatents
        {
            get { return _model.ShowLicensesAndPatents; }
        }

        public bool ShowProductKey
        {
            get { return _model.ShowProductKey; }
        }

        public bool ShowSuiteDataPath
        {
            get { return _model.ShowSuiteDataPath; }
        }

        public bool ShowXactNetAddress
        {
            get { return _model.ShowXactNetAddress; }
        }

        public string SuiteDataPath
        {
            get { return _model.SuiteDataPath; }
        }

        public string Title
        {
            get { return _model.Title; }
        }

        public string Version
        {
            get { return _model.Version; }
        }

        public string XactNetAddress
        {
            get { return _model.XactNetAddress; }
        }

        public string FendanexURL
        {
            get { return _model.FendanexURL; }
        }

        public ICommand FendanexWebsiteCommand { get; private set; }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Static because it uses no presenter state: it resolves the website address with the HTTP
        /// prefix and hands it to App.LaunchAppForFile, and the output string is ignored.
        /// </summary>
        private static void FendanexWebsiteHandler()
        {
            var url = Urls.GetURL(UrlEnum.Fendanex, UrlPrefixEnum.HTTP);
            string result;
            App.LaunchAppForFile(url, out result);
        }

        private void OtherLicenseHandler()
        {
            // Passes RS.OTHER_LICENSES and RS.OK as the event's two string arguments for the view
            // to use.
            SysAction.RunAction(ShowOtherLicenses, RS.OTHER_LICENSES, RS.OK);
        }

        private string GetPreferredLicenseFileName()
        {
            // Matching uses the lowercased culture name, and every returned name is lowercase so
            // it can be found in the lowercased file-name dictionary built by the
            // license-agreement handler. For example, "fr-CA" becomes "fr-ca" and yields
            // "license-french.rtf", while "de-DE" falls through to "license.rtf".
            var currentLanguageCulture = Cultures.Current.ToLowerInvariant();
            string preferredLicenseFileName;
            switch (currentLanguageCulture)
            {
                case "fr-fr":
                case "fr-ca":
                    preferredLicenseFileName = "license-french.rtf";
                    break;
                case "nl-nl":
                case "nl-be":
                    preferredLicenseFileName = "license-dutch.rtf";
                    break;
                case "es-es":
                case "es-mx":
                    preferredLicenseFileName = "license-spanish.rtf";
                    break;
                default:
                    preferredLicenseFileName = "license.rtf";
                    break;
            }
            return preferredLicenseFileName;
        }

        private void ShowFendanexLicenseAgreement()
        {
            // If the directory is missing or no file matches "license*.rtf", nothing is opened and
            // no error is reported.
            var directoryInfo = new DirectoryInfo(Paths.SoftwareCorePath);
            if (directoryInfo.Exists)
            {
                FileInfo fileToOpen = null;
                var files = directoryInfo.GetFiles("license*.rtf");
                // A single match is opened whatever the culture. With several matches the
                // culture-specific name is tried first, and the first file from GetFiles is used
                // when that name is absent, for example when only "license.rtf" and
                // "license-dutch.rtf" exist under fr-fr.
                if (files.Length == 1)
                {
                    fileToOpen = files[0];
                }
                else if (files.Length > 1)
                {
                    // choose one that matches the current culture
                    var fileNamesLowerCase = files.ToDictionary(fileInfo => fileInfo.Name.ToLowerInvariant());
                    var preferredLicenseFileName = GetPreferredLicenseFileName();
                    if (!fileNamesLowerCase.TryGetValue(preferredLicenseFileName, out fileToOpen))
                    {
                        fileToOpen = files[0];
                    }
                }

                if (fileToOpen != null)
                {
                    // Sets the read-only attribute on the file on disk, not just for this launch,
                    // before opening it with the "Open" verb.
                    fileToOpen.Attributes |= FileAttributes.ReadOnly;
                    string output;
                    App.LaunchAppForFile(fileToOpen.FullName, "Open", out output);
                }
            }
        }
    }
}
