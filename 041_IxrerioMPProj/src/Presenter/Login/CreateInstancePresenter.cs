/*
 * Creates a migration instance on the server from the keycode and address read from the injected
 * state, then polls until processing ends or times out and picks the next login view from the
 * outcome. CreateInstanceAsync sends the request. When ErrorCode is 0, it polls GetStatusMessage
 * about once a second, up to 240 times, while the status is BegginningProcessing or XaProcessing,
 * then hands the last status to CheckStatus. On an error code it shows the server's error text and
 * returns to CreateInstance. Both branches run onComplete before the view changes and log an
 * analytics event plus the timed activity.
 */
using Core.Sys.Windows;
using CSharpAnalytics.Activities;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using static Core.Analytics.Windows.AnalyticsLogging.FeatureLogging.LoginAnalyticsLogger;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.NetworkingModels;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using LoginResult = Ixrerio.MP.Proj.Model.LoginResult;

namespace Ixrerio.MP.Proj.Presenter.Login {
    public class CreateInstancePresenter : LoginSubPresenter {
        /// <summary>
        /// Read from the state on every get, so it always reflects the current state rather than a
        /// cached copy.
        /// </summary>
        public string KeyCode => DbAccess28.Get28Keycode(_xm8State28);

        public string CompanyName {
            get => DesktopLoginModel.InstanceModel.CompanyName;
            // Written through to the shared instance model, so other presenters using
            // InstanceModel see the same name.
            set { DesktopLoginModel.InstanceModel.CompanyName = value;OnChange(()=>CompanyName); }
        }

        public bool CompanyNameValid {
            get => _companyNameValid;
            set { _companyNameValid = value; OnChange(() => CompanyNameValid); }
        }

        public string XNAddress => DbAccess28.Get28XnAddress(_xm8State28);

        public bool XNAddressValid {
            get => _xnAddressValid;
            set { _xnAddressValid = value; OnChange(() => XNAddressValid); }
        }

        public string CreateInstanceResultText {
            get => _createResultText;
            set { _createResultText = value; OnChange(() => CreateInstanceResultText); }
        }

        public LoginResult DialogResult {
            // Stored on the shared login model, so the result survives this presenter.
            get => DesktopLoginModel.DialogResult;
            set => DesktopLoginModel.DialogResult = value;
        }

        bool _companyNameValid;
        bool _xnAddressValid;
        string _createResultText;
        readonly CancellationTokenSource _createInstanceToken = new CancellationTokenSource();

        IXm8State _xm8State28;

        /// <summary>
        /// The timer counts poll iterations, not elapsed time; each iteration waits 1000 ms plus
        /// the status request, so 240 iterations take at least 240 seconds.
        /// </summary>
        const int MAX_SECONDS_TO_WAIT = 240;
        const int MILLISECONDS_BETWEEN_STATUS_CHECKS = 1000;

        /// <summary>
        /// Every call that reads the keycode or address reads it from this state.
        /// </summary>
        public CreateInstancePresenter(IXm8State xm8State28) {
            _xm8State28 = xm8State28;
        }

        /// <summary>
        /// Only switches the view to CheckingInstanceStatus; the create request itself happens in
        /// CreateInstanceAsync.
        /// </summary>
        public void ContinueCreateInstanceAfterValidation()
            => Task.Factory.StartNew(async () => {
                await LoginPresenter.ChangeState.Invoke(LoginViewState.CheckingInstanceStatus);
            }, _createInstanceToken.Token);

        internal async Task CreateInstanceAsync(Action onComplete = null) {

            CreateInstanceResultText = string.Empty;

            var createTimingActivity = Core.Analytics.Windows.AnalyticsLogging.FeatureLogging.LoginAnalyticsLogger.Instance.GetAutoTimedActivity(LoginNavigationPage.CreateInstance, LoginDescription.CreateInstanceAttempted);
            // Set to false only when the create request is rejected, so a later timeout or failure
            // status still logs as successful.
            bool successful = true;   

            var response = await DesktopLoginModel.InstanceModel.CreateMigrationInstance(KeyCode, XNAddress, DesktopLoginModel.LoginModel.XidLogin);

            if (response.ErrorCode == 0) {
                decimal timer = 0;
                // Seeded with BegginningProcessing so the loop always polls at least once.
                var checkStatusResponse = new CreateInstanceStatusMessage() { Status = CreateInstanceStatusEnum.BegginningProcessing };

                while (timer < MAX_SECONDS_TO_WAIT &&
                    (checkStatusResponse.Status == CreateInstanceStatusEnum.BegginningProcessing || checkStatusResponse.Status == CreateInstanceStatusEnum.XaProcessing)) {
                    await Task.Delay(MILLISECONDS_BETWEEN_STATUS_CHECKS);
                    checkStatusResponse = await DesktopLoginModel.InstanceModel.GetStatusMessage(response.InstanceId);
                    // For example, if the fifth poll returns FinishingProcessing, the loop exits
                    // with timer equal to 5.
                    timer++;
                }

                // Runs before CheckStatus, so the caller's hook fires before the view changes.
                onComplete?.Invoke();
                await CheckStatus(checkStatusResponse, timer);
            }
            else {
                successful = false;
                onComplete?.Invoke();
                // Falls back to the generic resource message when the server gives no error
                // string.
                CreateInstanceResultText = response?.ErrorString ?? RS.ERROR_CREATING_INSTANCE;
                await LoginPresenter.ChangeState.Invoke(LoginViewState.CreateInstance);
            }

            LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.CreateInstance, LoginDescription.CreateInstanceAttempted, successful);
            DesktopAnalytics.EndAndLogAutoTimed(createTimingActivity);
        }

        async Task CheckStatus(CreateInstanceStatusMessage checkStatusResponse, decimal timer) {
            // Success is checked before the timeout, so a finish reported on the 240th poll still
            // counts as created.
            if (checkStatusResponse.Status == CreateInstanceStatusEnum.FinishingProcessing) {
                DeviceSettings.HasCreatedInstance = true;
                // The address swap is skipped for an ID of 0, but RefreshInstances below still
                // runs with that ID.
                if (checkStatusResponse.InstanceId != 0) {
                    await DesktopLoginModel.InstanceModel.SwapXnAddress(checkStatusResponse.InstanceId, XNAddress);
                }
                if (await DesktopLoginModel.LoginModel.RefreshInstances(checkStatusResponse.InstanceId)) {
                    await LoginPresenter.ChangeState.Invoke(LoginViewState.ChoosingInstance);
                } else {
                    await LoginPresenter.ChangeState.Invoke(LoginViewState.LoggingIn);
                }
            }
            else if (timer >= MAX_SECONDS_TO_WAIT) {
                CreateInstanceResultText = RS.CREATE_AN_INSTANCE_TIMEOUT;
                await LoginPresenter.ChangeState.Invoke(LoginViewState.CreateInstance);
            }
            else {
                // Any other final status shows the server's own message and returns to the create
                // form.
                CreateInstanceResultText = checkStatusResponse.Message;
                await LoginPresenter.ChangeState.Invoke(LoginViewState.CreateInstance);
            }
        }
    }
}
