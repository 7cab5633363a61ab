/*
 * Runs the desktop side of SSO login and logout on top of BaseSingleSignOnUtil. Once a login or
 * logout URL has been obtained, an SSOPipe starts listening for the arguments that SSOPipe.Send
 * delivers. OnRequest validates them; for login it also compares the returned state and processes
 * the response, and it then completes the task handed out by GetSingleSignOnResult. A caller
 * therefore requests the URL first and then awaits GetSingleSignOnResult.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using Core.Data;
    using Core.Data.EnvironmentConfig;
    using Core.Sys;
    using IdentityModel.OidcClient;
    using Shared.Data;
    using Shared.Models;
    using Shared.Util;
    using System;
    using System.Threading.Tasks;

    public class SingleSignOnUtilities : BaseSingleSignOnUtil
    {
        /// <summary>
        /// Static; GetLoginUrl or GetLogoutUrlAsync sets it, and OnRequest and SsoArgsValid read it
        /// to decide how to treat the pipe arguments.
        /// </summary>
        internal static SSOMode SSOMode { get; set; } = SSOMode.None;

        public SSOClientDoc SSOClientDoc { get; private set; }

        public static SSOBrowser Browser { get; set; }

        public static SingleSignOnUtilities Instance { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static readonly string SchemaName = "x1+desktop";

        /// <summary>
        /// Built on the custom scheme and used as both the redirect and the post-logout redirect
        /// URI in GetOidcClient.
        /// </summary>
        public static readonly string SSORedirect = $"{SchemaName}://callback";

        private SSOPipe _ssoPipe;

        private SignInModel _model;

        private TaskCompletionSource<DataResult> _ssoTaskCompletionSource;

        private SingleSignOnUtilities(SSOClientDoc doc)
        {
            DataResult.LogFailuresOnCreation = true;
            SSOClientDoc = doc;
            IsInitialized = true;
        }

        /// <summary>
        /// Creates the singleton on first use; later calls keep the same instance and only swap its
        /// client document.
        /// </summary>
        public static void UpdateInstance(SSOClientDoc doc)
        {
            if (Instance == null)
            {
                Instance = new SingleSignOnUtilities(doc);
            }

            Instance.SSOClientDoc = doc;
        }

        public static void ResetInstance()
        {
            Instance = null;
            IsInitialized = false;
        }

        /// <summary>
        /// Get a login URL to send to the browser to start login workflow.
        /// </summary>
        public async Task<DataResult> GetLoginUrl(SignInModel model, string acr, string email, SSOMode ssoMode, bool useDefaultBrowser = true)
        {
            Log.WriteLog($"Acr being used for login: {acr}");
            Log.WriteLog($"Email being used for login: {email}");
            Log.WriteLog($"Attempting login to SSO via default browser: {useDefaultBrowser}");
            SSOMode = ssoMode;
            DataResult result = await GetLoginUrlAsync(email, acr);
            // The pipe is started only after the URL was obtained; a failed attempt raises the log
            // level to Fatal instead of reverting it.
            if (result.Success)
            {
                StartSsoPipe(model);
                Log.RevertLogLevelToConstructed();
            }
            else
            {
                Log.SetLogLevel(LogLevel.Fatal);
            }

            return result;
        }

        /// <summary>
        /// This function cancels any in progress login operations.
        /// </summary>
        public void Cancel() => CleanupSsoPipe();

        private void StartSsoPipe(SignInModel model = null)
        {
            // Cleaning up first disposes any earlier pipe and completes a pending waiter with
            // failure, so at most one pipe is subscribed at a time.
            CleanupSsoPipe();
            _model = model;
            _ssoPipe = new SSOPipe();
            _ssoPipe.OnRequest += OnRequest;
            _ssoPipe.Start();
        }

        private void CleanupSsoPipe(bool setFailedResult = true)
        {
            if (_ssoPipe != null)
            {
                _ssoPipe.OnRequest -= OnRequest;
                _ssoPipe.Dispose();
                _ssoPipe = null;

                if (setFailedResult)
                {
                    // Resolves whoever awaits GetSingleSignOnResult with failure; TrySetResult
                    // does nothing if the task already has a result.
                    _ssoTaskCompletionSource.TrySetResult(new DataResult(false));

                    _ssoTaskCompletionSource = null;
                }
            }
        }

        /// <summary>
        /// Waits for a SSO request to be sent, or window to complete.
        /// </summary>
        public Task<DataResult> GetSingleSignOnResult()
        {
            // Each call replaces the completion source, so only the most recent waiter is resolved
            // by OnRequest or CleanupSsoPipe.
            _ssoTaskCompletionSource = new TaskCompletionSource<DataResult>();
            return _ssoTaskCompletionSource.Task;
        }

        private async void OnRequest(string[] args)
        {
            // Passing false keeps the completion source, so this method can resolve it with the
            // real outcome.
            CleanupSsoPipe(false);

            if (!SsoArgsValid(args))
            {
                _ssoTaskCompletionSource?.TrySetResult(new DataResult(false));
                return;
            }

            switch (SSOMode)
            {
                case SSOMode.Login:
                case SSOMode.Reauthentication:
                    // Takes the text after "&state=" up to the next '&'. If "&state=" is absent,
                    // the text taken is empty.
                    int stateIndex = args[1].IndexOf("&state=", StringComparison.Ordinal);
                    // For example, an argument ending in "?code=a&state=s1&x=1" yields "s1" as the
                    // first element.
                    string[] textRes = args[1].Substring(stateIndex < 0 ? args[1].Length : stateIndex + 7).Split('&');
                    // The callback is accepted only if its state matches the one sent; otherwise
                    // the waiter gets a failed result.
                    if (stateIndex >= 0 && textRes[0] == _state.State)
                    {
                        // Removes a fixed nine characters, the length of "Browser: ", from the
                        // front before the URL is processed.
                        string url = args[1].Remove(0, "Browser: ".Length);
                        var dataResult = await ProcessLoginResponseAsync(url, _model);
                        _ssoTaskCompletionSource.TrySetResult(dataResult);
                    }
                    else
                    {
                        _ssoTaskCompletionSource?.TrySetResult(new DataResult(false));
                    }

                    break;
                case SSOMode.Logout:
                    // A logout callback carries no payload, so any valid request counts as
                    // success.
                    _ssoTaskCompletionSource.TrySetResult(new DataResult(true));
                    break;
                default:
                    _ssoTaskCompletionSource.TrySetResult(new DataResult(false));
                    break;
            }
        }

        private static bool SsoArgsValid(string[] args)
        {
            // Null args fail because args?.Length is null. For example, {"/single_sign_on", ""}
            // passes only in Logout mode.
            return args?.Length == 2 
                   && args[0] == "/single_sign_on" 
                   && (!string.IsNullOrEmpty(args[1]) || SSOMode == SSOMode.Logout);
        }

        public async Task<DataResult> GetLogoutUrlAsync(SignInModel model)
        {
            // Set before the pipe starts so that an empty callback argument is accepted as valid.
            SSOMode = SSOMode.Logout;
            DataResult dataResult = await base.GetLogoutUrlAsync(null);

            if (dataResult.Success)
            {
                StartSsoPipe(model);
            }

            return dataResult;
        }

        protected override OidcClient GetOidcClient()
        {
            OidcClientOptions options = new OidcClientOptions
            {
                Authority = _preferences.SSOAuthorityUrl,
                ClientId = SSOClientDoc.ClientId,
                Scope = "openid email xm8services_api offline_access profile",
                RedirectUri = SSORedirect,
                ClientSecret = SSOClientDoc.ClientSecret,
                PostLogoutRedirectUri = SSORedirect,
                ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
            };

            // The ID token is not required to carry an access token hash.
            options.Policy = new Policy()
            {
                RequireAccessTokenHash = false,
            };

            // 1.5 minutes, that is 90 seconds, for back-channel calls to the authority.
            options.BackchannelTimeout = TimeSpan.FromMinutes(1.50);
            options.RefreshDiscoveryOnSignatureFailure = true;

            Log.WriteLog("Creating OIDC Client for SSO");
            Log.WriteLog($"Authority URL: {_preferences.SSOAuthorityUrl}");
            Log.WriteLog($"Api URL: {_preferences.BaseUrl}");
            Log.WriteLog($"Redirect: {SSORedirect}");
            // The client id and secret are logged only after passing through
            // EncryptToBase64String, not as plain text.
            Log.WriteLog($"Client Id {EnvironmentConfigDoc.EncryptToBase64String(SSOClientDoc.ClientId)}");
            Log.WriteLog($"Client Secret: {EnvironmentConfigDoc.EncryptToBase64String(SSOClientDoc.ClientSecret)}");

            return new OidcClient(options);
        }
    }
}
