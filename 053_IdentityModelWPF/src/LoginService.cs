/*
 * Runs interactive sign-in and sign-out against an authorization server by showing modal browser
 * windows. AuthorizeAsync builds an authorize URL from the stored options and opens a LoginView
 * that waits for the callback URI, then returns the response the view captured. LogoutAsync builds
 * the logout URL with optional id_token_hint and post_logout_redirect_uri, shows a LogoutView, and
 * reports whether that dialog ended with a true result. Owner is read when each dialog is created,
 * so it must be set before the call to take effect.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using IdentityModel.Client;
using IdentityModel.WPF.View;

namespace IdentityModel.WPF
{
    public class LoginService
    {
        private readonly AuthorizationOptions _authorizationOptions;
        private readonly ViewOptions _logonViewOptions;
        private readonly ViewOptions _logoutViewOptions;

        public LoginService(AuthorizationOptions authorizationOptions, ViewOptions logonViewOptions = null, ViewOptions logoutViewOptions = null)
        {
            if (authorizationOptions == null) throw new ArgumentNullException("authorizationOptions");
            _authorizationOptions = authorizationOptions;
            // Missing view options become a default ViewOptions, so both methods can read Title,
            // Width, Height and Icon without null checks.
            _logonViewOptions = logonViewOptions ?? new ViewOptions();
            _logoutViewOptions = logoutViewOptions ?? new ViewOptions();
        }

        public Task<AuthorizeResponse> AuthorizeAsync()
        {
            var authorizeUrl = new RequestUrl(_authorizationOptions.AuthorizationEndpoint)
                .CreateAuthorizeUrl(_authorizationOptions.ClientId, _authorizationOptions.ResponseType, _authorizationOptions.Scope,
                    _authorizationOptions.CallbackUri, _authorizationOptions.State, _authorizationOptions.Nonce, _authorizationOptions.LoginHint,
                    _authorizationOptions.AcrValues, _authorizationOptions.Prompt, _authorizationOptions.ResponseMode, _authorizationOptions.CodeChallenge, 
                    _authorizationOptions.CodeChallengeMethod, extra: _authorizationOptions.Extra);

            var loginView = new LoginView(new Uri(authorizeUrl), new Uri(_authorizationOptions.CallbackUri))
            {
                Title = _logonViewOptions.Title,
                Width = _logonViewOptions.Width,
                Height = _logonViewOptions.Height,
                Owner = Owner
            };

            if (_logonViewOptions.Icon != null)
            {
                loginView.Icon = _logonViewOptions.Icon;
            }
            // ShowDialog blocks until the window closes, so the returned task is already complete.
            // AuthorizeResponse stays null if the user closes the window before the callback URI
            // is reached.
            loginView.ShowDialog();

            return Task.FromResult(loginView.AuthorizeResponse);
        }

        public Task<bool> LogoutAsync(string idTokenHint = null)
        {
            var parameters = new Dictionary<string, string>();
            // Blank or whitespace values are left out, so the logout URL carries only the
            // parameters actually supplied.
            if (!string.IsNullOrWhiteSpace(idTokenHint)) parameters.Add("id_token_hint", idTokenHint);
            if (!string.IsNullOrWhiteSpace(_authorizationOptions.PostLogoutRedirectUri)) parameters.Add("post_logout_redirect_uri", _authorizationOptions.PostLogoutRedirectUri);

            var requestUri = UriHelper.CreateRequestUri(_authorizationOptions.LogoutEndpoint, parameters);
            // The post-logout redirect URI is parsed only when it was added above; otherwise no
            // redirect URI is passed.
            var logoutView = new LogoutView(new Uri(requestUri), string.IsNullOrWhiteSpace(_authorizationOptions.PostLogoutRedirectUri) ? null : new Uri(_authorizationOptions.PostLogoutRedirectUri))
            {
                Title = _logoutViewOptions.Title,
                Width = _logoutViewOptions.Width,
                Height = _logoutViewOptions.Height,
                Owner = Owner
            };

            if (_logoutViewOptions.Icon != null)
            {
                logoutView.Icon = _logoutViewOptions.Icon;
            }
            var result = logoutView.ShowDialog();
            // ShowDialog returns a nullable bool, and both null and false map to false. Only the
            // LogoutView reaching the redirect URI sets a true result.
            return Task.FromResult(result != null && result.Value);
        }

        public Window Owner { get; set; }
    }
}
