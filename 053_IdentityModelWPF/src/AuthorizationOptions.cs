namespace IdentityModel.WPF
{
    /// <summary>
    /// What LoginService sends to the identity provider: the authorize request's parameters and the
    /// sign-out endpoint with its redirect.
    /// </summary>
    public class AuthorizationOptions
    {
        public string AuthorizationEndpoint { get; set; }
        public string ClientId { get; set; }
        public string ResponseType { get; set; }
        public string Scope { get; set; }
        public string CallbackUri { get; set; }
        public string State { get; set; }
        public string Nonce { get; set; }
        public string LoginHint { get; set; }
        public string AcrValues { get; set; }
        public string Prompt { get; set; }
        public string ResponseMode { get; set; }
        public string CodeChallenge { get; set; }
        public string CodeChallengeMethod { get; set; }
        /// <summary>
        /// Further parameters, e.g. an anonymous object; each property becomes one.
        /// </summary>
        public object Extra { get; set; }

        public string LogoutEndpoint { get; set; }
        public string PostLogoutRedirectUri { get; set; }
    }
}
