/*
 * Backs the forced-update view, taking its download command from the caller and closing login with
 * Abort through CloseApp. CloseLogin must be assigned before CloseApp runs, because it is invoked
 * without a null check.
 */
using System;
using System.Windows.Input;
using Ixrerio.MP.Proj.Model;
using Core.Sys.Windows;
using Shared;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;

namespace Ixrerio.MP.Proj.Presenter.Login {
    public class ForcedUpdatePresenter : LoginSubPresenter {
        public Action<LoginResult> CloseLogin;
        /// <summary>
        /// Called with (false, true); a true return lets login close.
        /// </summary>
        readonly Func<bool, bool, bool> _closeProjects;

        public ICommand DownloadForcedUpdateCommand { get; }
        public ICommand CloseAppCommand { get; set; }

        public LoginResult DialogResult {
            get => DesktopLoginModel.DialogResult;
            set => DesktopLoginModel.DialogResult = value;
        }

        public ForcedUpdatePresenter(Func<bool, bool, bool> closeProjects, ICommand downloadCommand) {
            DownloadForcedUpdateCommand = downloadCommand;
            _closeProjects = closeProjects;
            CloseAppCommand = new RelayCommand(CloseApp);
        }

        /// <summary>
        /// Traces to three outcomes: with no callback it aborts and logs true, a true callback
        /// aborts and logs true, and a false callback leaves login open and logs false.
        /// </summary>
        void CloseApp() {
            var result = true;
            if (_closeProjects == null) {
                CloseLogin(LoginResult.Abort);
            }
            else if (_closeProjects(false, true)) {
                CloseLogin(LoginResult.Abort);
            }
            else result = false;

            // Logged in every case, after any close, with result showing whether login was
            // aborted.
            LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.ForcedUpdate, LoginDescription.CloseAppClicked, result);
        }
    }
}
