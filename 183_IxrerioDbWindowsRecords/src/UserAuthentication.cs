/*
 * Carries the sign-in state for one FendanexId: cookie domain, name, value and token, an auth
 * token, three SSO tokens and an Xid ticket with its ticks.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class UserAuthentication
    {
        public string FendanexId { get; set; }
        public string AuthCookieDomain { get; set; }
        public string AuthCookieValue { get; set; }
        public string AuthCookieToken { get; set; }
        public string AuthCookieName { get; set; }
        public string AuthToken { get; set; }
        public string SSOToken { get; set; }
        public string SSOIdentityToken { get; set; }
        public string SSORefreshToken { get; set; }
        public string XidTicket { get; set; }
        /// <summary>
        /// Kept as a raw long; nothing here fixes its unit or epoch.
        /// </summary>
        public long XidTicketTicks { get; set; }
    }
}
