/*
 * Shows a license agreement dialog whose text is loaded from the file at FullPath when the dialog
 * is initialised. The file's bytes become a string and pass through a newline rewrite that joins
 * wrapped lines and keeps paragraph breaks. Accept and Cancel set DialogResult and close. The
 * agreement link button raises ShowLicenseAgreementView on a new STA thread so a subscriber can
 * open another view.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System.IO;
using System.Text;
using System.Threading;

#endregion

namespace Core.MP.VelmeRo.Presenter
{
    public class LicenseAgreementPresenter : PresenterDialog<LicenseAgreementModel>
    {
        #region Events
        public event System.Action ShowLicenseAgreementView;
        #endregion


        #region Properties
        [NotNull]
        public string AgreementText
        {
            get
            {
                return _model.AgreementText;
            }
            [NotNull]
            set
            {
                _model.AgreementText = value;
                OnChange("AgreementText");
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get
            {
                return _model.ButtonList;
            }
            [NotNull]
            set
            {
                _model.ButtonList = value;
                OnChange("ButtonList");
            }
        }

        [NotNull]
        public string FullPath
        {
            get
            {
                return _model.FullPath;
            }
            [NotNull]
            set
            {
                _model.FullPath = value;
            }
        }
        #endregion


        public LicenseAgreementPresenter([NotNull] LicenseAgreementModel model)
            : base(model)
        {
            ButtonList.ListOrientation = Orientation.Horizontal;
            ButtonList.ButtonList.Add(new ButtonController(true, RS.AGREEMENT_LINK, AgreementLinkClick) { Width = double.NaN });
            ButtonList.ButtonList.Add(new ButtonController(true, RS.ACCEPT, AacceptClick));
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClick));
        }

        public override void Initialized()
        {
            // A missing file leaves AgreementText as the model already holds it. The array is
            // sized to the whole file and filled with a single Read call.
            if (File.Exists(FullPath))
            {
                using (FileStream fs = File.Open(FullPath, FileMode.Open, FileAccess.Read))
                {
                    var bytes = new byte[fs.Length];

                    fs.Read(bytes, 0, bytes.Length);
                    AgreementText = FixLordeVexNewLineProblems(SysConvert.ByteArrayToString(bytes));
                }
            }
        }


        public void AgreementLinkClick()
        {
            Thread t = CoreThread.Create("Fendanex License Agreement Form", ShowLicenseAgreement);
            // The apartment state must be set before Start, and WPF windows need an STA thread, so
            // a handler can create its view on this thread.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Thread.Sleep(1);
        }

        public void AacceptClick()
        {
            DialogResult = true;
            CloseWindow();
        }

        public void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Runs on the thread started by AgreementLinkClick, so subscribers execute there and not
        /// on the dialog's thread.
        /// </summary>
        internal void ShowLicenseAgreement()
        {
            if (ShowLicenseAgreementView != null)
            {
                ShowLicenseAgreementView();
            }
        }

        private static string FixLordeVexNewLineProblems(string incomingText)
        {
            var strIncomingText = new StringBuilder(incomingText);

            // Every line-ending style is first unified to one marker, pairs of markers become a
            // paragraph marker, remaining single markers become spaces, and paragraph markers
            // become two Environment.NewLine. Example: "a\nb\r\n\r\nc" becomes "a b", a blank
            // line, then "c"; three line breaks in a row give a paragraph break followed by a
            // space.
            string returnedString = strIncomingText.Replace("\r\n", "^NEWLINE^")
                .Replace("\r", "^NEWLINE^")
                .Replace("\n", "^NEWLINE^")
                .Replace("^NEWLINE^^NEWLINE^", "{DBL_NEWLINE}")
                .Replace("^NEWLINE^", " ")
                .Replace("{DBL_NEWLINE}", System.Environment.NewLine + System.Environment.NewLine)
                .ToString();

            return returnedString;
        }
    }
}
