/*
 * Checks Core.Busi.Urls against EnvironmentConfigReader. A loaded config for region NA and
 * environment Production supplies URLs and their data, and an environment absent from the config
 * leaves the built-in defaults answering. Results arrive through callbacks and are read right
 * after each call, so those callbacks are expected to run before the call returns. The reader is
 * global state, and it is reset in finally so that later tests start empty.
 */
using System.Text;
using Core.Busi;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Xunit;
using Urls = Core.Busi.Urls;

namespace Ixrerio.Tests
{
    public class CoreBusiUrlTests
    {
        /// <summary>
        /// The config has one region whose Production environment carries an API URL, and one URL
        /// group whose default language maps XCWebServices to a URL with data.
        /// </summary>
        private const string Config =
            "<ENVIRONMENT_CONFIG>" +
            "<REGIONS><REGION id=\"NA\"><ENVIRONMENTS><ENVIRONMENT code=\"Production\" urlGroups=\"Main\" apiUrl=\"https://api.example.test\"/></ENVIRONMENTS></REGION></REGIONS>" +
            "<URL_GROUPS><URL_GROUP id=\"Main\"><LANGUAGES><LANGUAGE code=\"default\"><URLS>" +
            "<URL type=\"XCWebServices\" url=\"http://contents.example.test/search\" data=\"v2\"/>" +
            "</URLS></LANGUAGE></LANGUAGES></URL_GROUP></URL_GROUPS>" +
            "</ENVIRONMENT_CONFIG>";

        [Fact]
        public void UrlsAnswerFromTheEnvironmentConfigAndOtherwiseFromTheDefaults()
        {
            var doc = new EnvironmentConfigDoc();
            Assert.True(doc.Load(Encoding.UTF8.GetBytes(Config), false));
            try
            {
                Assert.True(EnvironmentConfigReader.Initialize(doc, "NA", "Production"));

                UrlWithData found = null;
                // XactContents is answered from the XCWebServices entry, and the HTTPS prefix
                // turns its http scheme into https.
                Urls.GetUrlWithDataAsync(UrlEnum.XactContents, UrlPrefixEnum.HTTPS, null, u => found = u);
                Assert.Equal("https://contents.example.test/search", found.Url);
                Assert.Equal("v2", found.Data);
                string api = null;
                Urls.GetUrlAsync(UrlEnum.API, UrlPrefixEnum.None, null, u => api = u);
                Assert.Equal("https://api.example.test", api);

                // An environment the config lacks leaves the reader empty: the built-in defaults answer.
                Assert.False(EnvironmentConfigReader.Initialize(doc, "NA", "Staging"));
                // After the failed initialize, XactStorageServer must equal its built-in default.
                string renew = null;
                Urls.GetUrlAsync(UrlEnum.XactStorageServer, UrlPrefixEnum.None, null, u => renew = u);
                Assert.Equal(Urls.GetDefaultURL(UrlEnum.XactStorageServer), renew);
            }
            finally
            {
                // An empty document and empty names clear the reader for later tests.
                EnvironmentConfigReader.Initialize(new EnvironmentConfigDoc(), "", "");
            }
        }

        [Fact]
        public void RemodelersRenewAtTheirOwnAddress()
        {
            // Remodelers gets its own renew address, while other products get the general one with
            // a query string.
            Assert.Equal("https://www.vendor.example/xr-renew?keycode=", Urls.GetDefaultURL(UrlEnum.Renew, BuildProductEnum.Remodelers));
            Assert.StartsWith("https://www.vendor.example/renew?", Urls.GetDefaultURL(UrlEnum.Renew, BuildProductEnum.Jalterel));
        }
    }
}
