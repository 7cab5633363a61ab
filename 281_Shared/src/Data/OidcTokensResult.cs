/*
 * Holds access, refresh and identity token strings together as one plain, settable result object.
 */
namespace Shared.Data
{
    public class OidcTokensResult {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string IdentityToken { get; set; }
    }
}
