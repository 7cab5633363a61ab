/*
 * Backs a help landing page by exposing glyph names, visibility flags and commands, and turning
 * each command into a call on HelpLandingModel followed by an external launch. The URL commands
 * await a model method for an address and open it, falling back to the model's default address
 * when the result is null or empty. The help documentation command downloads the full help file,
 * then opens it from the local help folder or shows an error. The owning view supplies
 * ShowAboutJalterel, ShowLoadingDialog and CloseLoadingDialog; each is invoked with ?., so one
 * left unset is skipped.
 */
using Core.Sys;
using Core.Sys.Windows;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.ControlCenter.Presenter
{

    public class HelpLandingPresenter : PresenterBase
    {

        private HelpLandingModel _model;

        /// <summary>
        /// Set by the view. It receives the model and the address worked out from the model's
        /// HelpXm8State.
        /// </summary>
        public Action<HelpLandingModel, string> ShowAboutJalterel;
        public Action ShowLoadingDialog;
        public Action CloseLoadingDialog;

        public string KeyboardIcon
        {
            get { return "Mkeyboard"; }
        }

        public string FileIcon => "Mdescription";

        public string AskAQuestionIcon => "Mhelp";
        public string AnswerCenterIcon => "Mcheck_box";
        public string SupportHistoryIcon => "Mschedule";

        public string AboutJalterelIcon => "Vw";

        public string OnlineTrainingCenterIcon => "Mschool";

        public string PhoneIcon => "Mphone";

        public string FeedbackIcon => "Mfeedback";

        public string ExportLogsIcon => "VT";

        public string SupportPhoneNumber
        {
            get { return _model.SupportPhoneNumber; }
        }

        /// <summary>
        /// Each read looks up the help settings for the company type in the model's state, cast to
        /// int. The flag comes from that settings doc, not from the model.
        /// </summary>
        public bool EServiceCenterVisiblity => Core.Busi.EnvironmentConfigReader.GetHelpSettingDoc((int)_model.HelpXm8State.CompanyType).EServiceCenter;
        public bool SupportPhoneVisibility
        {
            get
            {
                // Visible only when the model has a non-empty support number.
                return SupportPhoneNumber.IsNullOrEmpty() ? false : true;
            }
        }

        public bool OnlineTrainingVisibility => Core.Busi.EnvironmentConfigReader.GetHelpSettingDoc((int)_model.HelpXm8State.CompanyType).OnlineTrainingCenter;

        #region Commands
        public ICommand LiveHelpCommand { get; private set; }
        public ICommand AskAQuestionCommand { get; private set; }
        public ICommand AnswerCenterCommand { get; private set; }
        public ICommand SupportHistoryCommand { get; private set; }
        public ICommand HelpDocumentationCommand { get; private set; }
        public ICommand AboutJalterelCommand { get; private set; }
        public ICommand OnlineTrainingCenterCommand { get; private set; }
        public ICommand ExportLogsCommand { get; private set; }
        public ICommand SubmitFeedbackCommand { get; private set; }

        #endregion

        /// <summary>
        /// The model is kept for the presenter's lifetime and read by every property and handler.
        /// Commands are built once here and exposed with private setters.
        /// </summary>
        public HelpLandingPresenter(HelpLandingModel model)
        {
            _model = model;
            LiveHelpCommand = new RelayCommand(OnLiveHelpCommandAsync);
            AskAQuestionCommand = new RelayCommand(OnAskAQuestionCommandAsync);
            AnswerCenterCommand = new RelayCommand(OnAnswerCenterCommandAsync);
            SupportHistoryCommand = new RelayCommand(OnSupportHistoryCommandAsync);
            HelpDocumentationCommand = new RelayCommand(OnHelpDocumentationCommandAsync);
            AboutJalterelCommand = new RelayCommand(OnAboutJalterelCommand);
            OnlineTrainingCenterCommand = new RelayCommand(OnOnlineTrainingCenterCommandAsync);
            ExportLogsCommand = new RelayCommand(OnExportLogsCommandAsync);
        }

        /// <summary>
        /// Declared async void so it fits the parameterless delegate RelayCommand takes here. The
        /// other URL handlers below follow the same pattern.
        /// </summary>
        private async void OnLiveHelpCommandAsync()
        {
            LaunchUrl(await _model.SetLiveHelpUrl(), _model.DefaultEServiceCenterUrl);
        }

        private async void OnAskAQuestionCommandAsync()
        {
            LaunchUrl(await _model.SetAskAQuestionUrl(), _model.DefaultEServiceCenterUrl);
        }

        private async void OnAnswerCenterCommandAsync()
        {
            LaunchUrl(await _model.SetAnswerCenterUrl(), _model.DefaultEServiceCenterUrl);
        }

        private async void OnSupportHistoryCommandAsync()
        {
            LaunchUrl(await _model.SetSupportHistoryUrl(), _model.DefaultEServiceCenterUrl);
        }

        private async void OnExportLogsCommandAsync()
        {
            // Awaits the model's export; this presenter launches and shows nothing afterwards.
            await _model.ExportLogsAsync(0);
        }

        private Boolean StartHelpFile()
        {
            // A false return is what makes the documentation command show its download error.
            if (System.IO.File.Exists(HelpFilePath))
            {
                System.Diagnostics.Process.Start(HelpFilePath);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The download runs inside try so the loading dialog is closed even if it throws.
        /// </summary>
        /// <summary>
        /// The full help document in the help folder, where the login model downloads it (no version of Paths names
        /// the file itself).
        /// </summary>
        private static string HelpFilePath =>
            System.IO.Path.Combine(Core.Data.Paths.DataXM8HelpPath, Shared.Models.HelpFileModel.GetHelpFileNameByType(Ixrerio.Data.NetworkingModels.HelpFileDocs.FullHelpDoc));

        private async void OnHelpDocumentationCommandAsync()
        {
            try
            {
                ShowLoadingDialog?.Invoke();
                // Passes the help file's last write time (no table keeps a per-culture stamp here; as 041's sync
                // page does, 0 asks for the file whatever its date), together with this presenter.
                var helpFile = new System.IO.FileInfo(HelpFilePath);
                await DesktopLoginModel.DownloadHelpFile(helpFile.Exists ? helpFile.LastWriteTime.Ticks : 0, this);
            }
            finally
            {
                CloseLoadingDialog?.Invoke();
                // This runs in finally, so even when the download throws, a help file left on disk
                // by an earlier download is still opened. The error box appears only when no file
                // exists at HelpFilePath.
                if (!StartHelpFile())
                {
                    ShowMessageBox(MessageType.Error, Ixrerio.Data.Res.RS.DOWNLOAD_HELP_FILE_FAILED, null, MessageBoxAutoId.ControlCenter_HelpLandingPageView_HelpDownloadFailed);
                }
            }

        }
        
        private void OnAboutJalterelCommand()
        {
            // Resolved through the static helper below, which forwards to HelpLandingModel.
            string xactnetAddress = GetXactNetAddress(_model.HelpXm8State);
            ShowAboutJalterel?.Invoke(_model, xactnetAddress);
        }

        private async void OnOnlineTrainingCenterCommandAsync()
        {
            LaunchUrl(await _model.SetOnlineTrainingCenterUrl(), _model.DefaultOnlineTrainingCenterUrl);
        }

        private void LaunchUrl(String url, String defaultUrl)
        {
            // Example: a model result of "" or null opens defaultUrl instead, and any non-empty
            // string is passed to Process.Start unchecked.
            if (!String.IsNullOrEmpty(url))
            {
                Process.Start(url);
            }
            else
            {
                Process.Start(defaultUrl);
            }
        }

        /// <summary>
        /// Public and static so callers without a presenter instance can get the same address from
        /// an IXm8State.
        /// </summary>
        public static string GetXactNetAddress(Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            return HelpLandingModel.GetXactNetAddress(xm8State);
        }
    }
}
