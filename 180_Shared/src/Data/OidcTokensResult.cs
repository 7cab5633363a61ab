/*
 * Holds access, refresh and identity token strings as one result.
 */
namespace Shared.Data
{
    public class OidcTokensResult
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string IdentityToken { get; set; }
    }
}
