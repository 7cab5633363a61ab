/*
 * Drives the embedded single sign-on step of login. Login shows the login URL through the Navigate
 * callback on the dispatcher, then waits for the sign-on result. It hands that result to the
 * failure callback and then moves the shared login state to LoggingIn. The back command cancels
 * sign-on before running the caller's back command.
 */
using CSharpAnalytics.Activities;
using Core.Analytics.Windows;
using Ixrerio.MP.Global.SingleSignOn;
using Ixrerio.MP.Proj.Model;
using Core.Sys.Windows;
using Shared.Data;
using System;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;
using System.Windows.Input;
using Ixrerio.MP.Proj;
using System.Threading.Tasks;

namespace Ixrerio.MP.Proj.Presenter.Login
{
	public class LoginSSOPresenter : LoginSubPresenter
	{
		private bool _isLoggingIn = false; //This boolen prevents another sso process if one already happening

		#region Properties

		public Action<string> Navigate { private get; set; }
		public ICommand BackCommand { get; set; }
		private Func<DataResult, bool> SSOFailureHandled { get; }
		#endregion

		public LoginSSOPresenter(ICommand backCommand, Func<DataResult, bool> ssoFailureHandled)
		{
			BackCommand = new RelayCommand(() =>
			{
				SingleSignOnUtilities.Instance.Cancel();

				backCommand?.Execute(null);

				LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.SingleSignOn, LoginDescription.BackClicked);
			});

			SSOFailureHandled = ssoFailureHandled;
		}

		public void Login()
		{
			if (_isLoggingIn)
				return;

			// The work runs off the calling thread, and the flag is set inside the task. The
			// finally block clears the flag whether the steps finish or throw.
			Task.Factory.StartNew (async () => {
				try {
					_isLoggingIn = true;					
					var sendEventActivity = LoginAnalyticsLogger.Instance.GetAutoTimedActivity (LoginNavigationPage.SingleSignOn, LoginDescription.EmbeddedSsoLogin);
					await CallDispatcherAsync (() => {
						Navigate?.Invoke (DesktopLoginModel.LoginUrl?.Result);
					});
					var ssoResult = await SingleSignOnUtilities.Instance.GetSingleSignOnResult ();
					// The timed activity is ended and logged only for a successful result, while
					// the callback below receives every result, successful or not.
					if (ssoResult.Success) {                       
	                   DesktopAnalytics.EndAndLogAutoTimed(sendEventActivity);
					}
					SSOFailureHandled?.Invoke(ssoResult);
					await LoginPresenter.ChangeState(LoginViewState.LoggingIn);

				} finally {
					_isLoggingIn = false;
				}
			});
		}
	}
}
