/*
 * Coalesces server deauthentication events into one token refresh whose outcome every caller
 * shares. The first call creates a TaskCompletionSource under a lock and starts the refresh in the
 * background, and later calls made while it is pending get the same task. The refresh renews the
 * single sign-on token, signs in with it, registers the instance and saves auth info. It then
 * completes the task through SetDeauthTaskResult, which also clears the source so the next
 * deauthentication starts a new refresh.
 */
using System.Threading.Tasks;
using TinyMessenger;
using Shared.Networking.Bridge;
using Shared.Models;
using Shared.Networking.Message;
using Ixrerio.Data.NetworkingModels;
using Shared.Util;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using EldeRex.AndroidShared.Extensions;
using System;

namespace EldeRex.AndroidShared.Networking
{
    public class AndroidServerDeauthenticationHandler : ServerDeauthenticationHandler
    {
        /// <summary>
        /// Guards _deauthTaskCompletionSource; the handler and SetDeauthTaskResult both take it
        /// before reading or replacing the source.
        /// </summary>
        private readonly object _deauthLock = new object();

        private TaskCompletionSource<bool> _deauthTaskCompletionSource;

        public override Task<bool> HandleServerDeauthentication(ITinyMessengerHub messenger, ServerDeauthenticationMessage message)
        {
            // Read inside the lock; when a refresh is already running, this task is the one
            // returned.
            Task<bool> deauthTask;

            lock (_deauthLock)
            {
                deauthTask = _deauthTaskCompletionSource?.Task;
                // A completed task belongs to a refresh that has already finished, so only a
                // pending one is shared; anything else starts a new refresh.
                if (deauthTask == null || deauthTask.IsCompleted)
                {
                    _deauthTaskCompletionSource = new TaskCompletionSource<bool>();
                    deauthTask = _deauthTaskCompletionSource?.Task; // new task that gets completed for this scenario
                    // Started while the lock is held; C# locks are reentrant, so a refresh that
                    // completes synchronously on this thread can still enter SetDeauthTaskResult.
                    RefreshAuthenticationSafelyAsync().SafeContinueWith();
                }
            }

            return deauthTask;
        }

        private async Task RefreshAuthenticationAsync()
        {                
            var loginWizardModel = new LoginWizardModel(Preferences.Instance);
            var singleSignOnUtil = new EldeRex.Login.AndroidSingleSignOnUtil();
            Shared.Data.DataResult refreshTokenResult = await singleSignOnUtil.RefreshTokenAsync(loginWizardModel.LoginModel);
            if (refreshTokenResult.Success)
            {
                LoginState state = (await loginWizardModel.SignInWithToken(true)).State;
                // Success needs the token refresh, a successful token sign-in (OK) and instance
                // registration; anything else reports false.
                if (state == LoginState.OK)
                {
                    INetworkErrorBridge<IUserApi> userApi = NetworkApi.Resolve<IUserApi>();
                    try
                    {
                        await userApi.Execute((api) => api.RegisterInstance(""));
                    }
                    catch (NetworkTaskException e)
                    {
                        InstancesModel.LogRegisterInstanceAsyncException(e);
                        // A registration failure reports false, and the refreshed auth info is not
                        // saved.
                        SetDeauthTaskResult(false);
                        return;
                    }

                    loginWizardModel.LoginModel.SaveAuthInfoToPreferences();
                    SetDeauthTaskResult(true);
                    return;
                }
            }

            SetDeauthTaskResult(false);
        }

        private async Task RefreshAuthenticationSafelyAsync()
        {
            try
            {
                await RefreshAuthenticationAsync();
            }
            catch (Exception)
            {
                // Completes the waiting callers with false before the exception propagates, so no
                // caller waits on a task that never finishes.
                SetDeauthTaskResult(false);
                throw;
            }
        }

        private void SetDeauthTaskResult(bool deauthHandled)
        {
            lock (_deauthLock)
            {
                _deauthTaskCompletionSource?.TrySetResult(deauthHandled);
                // TrySetResult leaves an already completed task alone; clearing the source makes
                // the next HandleServerDeauthentication call create a fresh one.
                _deauthTaskCompletionSource = null;
            }
        }
    }
}
