/*
 * Reacts to server deauthentication messages by trying to restore the user's session, first
 * through a token refresh and then through a login window shown on the UI thread. The constructor
 * subscribes to the messenger hub, and the interface method offers a second entry point; both lead
 * to the same reauthentication routine, which a static flag keeps from running twice at once. A
 * successful outcome runs the caller-supplied callback, and Dispose ends the subscription.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.UI;
using Shared.IoC;
using Shared.Networking.Bridge;
using Shared.Networking.Message;
using SingleSignOnUtilities = Ixrerio.MP.Global.SingleSignOn.SingleSignOnUtilities;
using TinyMessenger;
using Ixrerio.App.Helper;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.SingleSignOn;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.UI;

namespace X
{
    public class DeauthenticationManager : IServerDeauthenticationHandler, IDisposable
    {
        /// <summary>
        /// Static, so the guard spans all instances: while any manager is reauthenticating, every
        /// other request returns false at once.
        /// </summary>
        private static bool _isReathenticating;

        private readonly Action<Action> _applyAndRemoveOpacity;
        private readonly UIWindowBase _parentWindow;
        private readonly Func<bool, bool, bool> _closeProjects;
        private readonly Action _reauthenticationSuccessful;
        private readonly TinyMessageSubscriptionToken _deauthToken;

        public Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message)
        {
            if (_isReathenticating)
            {
                return Task.FromResult(false);
            }

            return ReauthenticateAsync();
        }

        /// <summary>
        /// Sets up single sign-on only when it isn't initialized yet and the configuration supplies
        /// a client. The subscription token kept here must be released through Dispose to stop this
        /// instance from receiving messages.
        /// </summary>
        public DeauthenticationManager(UIWindowBase parentWindow, Func<bool, bool, bool> closeProjects, Action<Action> applyAndRemoveOpacity, Action reauthenticationSuccessful)
        {
            _parentWindow = parentWindow;
            _closeProjects = closeProjects;
            _applyAndRemoveOpacity = applyAndRemoveOpacity;
            _reauthenticationSuccessful = reauthenticationSuccessful;

            if (!SingleSignOnUtilities.IsInitialized && EnvironmentConfigReader.TryGetSingleSignOnClient(out var ssoClient))
            {
                SingleSignOnUtilities.UpdateInstance(ssoClient);
            }

            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _deauthToken = hub.Subscribe<ServerDeauthenticationMessage>(HandleServerDeauthenticationMessage);
        }

        /// <summary>
        /// async void because Subscribe takes a plain Action handler; the boolean result is not
        /// observed on this path.
        /// </summary>
        private async void HandleServerDeauthenticationMessage(ServerDeauthenticationMessage obj)
        {
            await ReauthenticateAsync();
        }

        private async Task<bool> ReauthenticateAsync()
        {
            // The WPF login (Ixrerio.UI.Login.LoginView, whose LoginSessionActive also blocked here) is never
            // opened in this program (227 leaves it out), so no login session of it can be active.
            if (_isReathenticating)
            {
                return await Task.FromResult(false);
            }

            _isReathenticating = true;
            // Starts true so that the token-refresh path, which never assigns it, also runs the
            // success callback.
            var wasSuccessful = true;
            try
            {
                if (await TryRefreshTokenAsync())
                {
                    return await Task.FromResult(true);
                }

                var result = await ReauthenticateWithLoginWindow();
                wasSuccessful = result == LoginResult.LoginAllowed;
                return await Task.FromResult(wasSuccessful);
            }
            finally
            {
                if (wasSuccessful)
                {
                    _reauthenticationSuccessful?.Invoke();
                }
                // Cleared in finally so that a later deauthentication can try again, even after a
                // failed or aborted attempt.
                _isReathenticating = false;
            }
        }

        private static async Task<bool> TryRefreshTokenAsync()
        {
            return await Task.FromResult(false);
        }

        private async Task<LoginResult> ReauthenticateWithLoginWindow()
        {
            var result = LoginResult.LoginAllowed;
            // The login window must be shown on the UI thread; awaiting the dispatcher operation
            // means the result assigned inside the callback is read only after that callback has
            // completed.
            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _applyAndRemoveOpacity(() =>
                {
                    result = Xact.DisplayLogin(LoginMode.ForceLocalLogin, _parentWindow, _closeProjects, false, out var _);
                });

                // Choosing to switch account closes the parent window here, still on the UI
                // thread.
                if (result == LoginResult.LoginSwitchAccount)
                {
                    _parentWindow.Close();
                }
            }));

            return result;
        }

        public void Dispose()
        {
            _deauthToken?.Dispose();
        }
    }
}
