/*
 * Checks UriHelper.CreateRequestUri, which merges the properties of an anonymous object into a
 * URL's query string. Each test parses the result back to inspect the path, kept and added keys,
 * decoded values, a replaced key and a left-out null.
 */
using System.Web;
using IdentityModel.WPF;
using Xunit;

namespace Ixrerio.Tests
{
    public class UriHelperTests
    {
        [Fact]
        public void SignOutRequestCarriesTheHintAndRedirect()
        {
            // The space in "a b" must survive encoding and decoding, and the existing ui parameter
            // must stay.
            var uri = UriHelper.CreateRequestUri("https://id.example/connect/endsession?ui=en",
                new { id_token_hint = "a b", post_logout_redirect_uri = "app://done" });

            var query = HttpUtility.ParseQueryString(new System.Uri(uri).Query);
            // GetLeftPart with Path drops the query, so this checks that the base address is
            // unchanged.
            Assert.Equal("https://id.example/connect/endsession", new System.Uri(uri).GetLeftPart(System.UriPartial.Path));
            Assert.Equal("en", query["ui"]);
            Assert.Equal("a b", query["id_token_hint"]);
            Assert.Equal("app://done", query["post_logout_redirect_uri"]);
        }

        [Fact]
        public void KeyAlreadyThereIsOverwrittenAndNullValuesLeftOut()
        {
            var uri = UriHelper.CreateRequestUri("https://id.example/end?state=old",
                new { state = "new", id_token_hint = (string)null });

            var query = HttpUtility.ParseQueryString(new System.Uri(uri).Query);
            // GetValues returns every value for the key, so a single "new" means the old state was
            // replaced rather than appended.
            Assert.Equal(new[] { "new" }, query.GetValues("state"));
            Assert.Null(query["id_token_hint"]);
        }
    }
}
