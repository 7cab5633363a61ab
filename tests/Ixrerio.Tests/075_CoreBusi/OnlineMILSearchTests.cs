/*
 * Drives MILSearchManager's online search against an HttpListener on the loopback address.
 * SearchAt loads an environment config that names the given host as the XCWebServices URL, turns
 * off the proxy, marks the connection present, runs the callback on a new manager, then restores
 * all of that global state. AskServed first finds a free port, serves one canned reply from it and
 * returns the raw URL requested, which the tests check for query parameters. The invalid-address
 * test shows that the search returns an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Core.Data.Search;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// MILSearchManager online: the search goes to the XactContents query host that the environment
    /// config names (here a listener on this machine) and the reply's items come back.
    /// </summary>
    public class OnlineMILSearchTests
    {
        [Fact]
        public void OnlineSearchAsksTheConfiguredQueryHostAndReadsItsReply()
        {
            var items = new SearchResultItems();
            items.Add(new SearchResultItem { Model = "FR-200", Manufacturer = "Acme" });
            byte[] reply;
            // Saved as the reply body so that the manager parses real search-result bytes.
            Assert.True(items.Save(out reply, false));

            List<SearchResultItem> found = null;
            string asked = AskServed(reply, manager =>
            {
                // The worker thread and the 30 second wait keep a stalled request from hanging the
                // run.
                var search = Task.Run(() => manager.DoMILSearch(new SearchOptions("APPL", "fridge freezer")));
                Assert.True(search.Wait(30000));
                found = search.Result;
            });

            Assert.StartsWith("/xcrequest/?operation=search&q=fridge+freezer&cat=APPL&", asked);
            // Defaults are appended: count 100, active status, country US from the USA paths, and
            // all departments.
            Assert.Contains("&count=100&status=Active&country=US&departments=*&v=1", asked);
            var item = Assert.Single(found);
            Assert.Equal("FR-200", item.Model);
            // Items that come back this way are tagged as online results.
            Assert.Equal(SearchResultItem.SourceEnum.OnlineXactContents, item.Source);
        }

        [Fact]
        public void OnlineSearchAnswersEmptyWhenTheConfiguredQueryHostIsNoValidAddress()
        {
            // Port 99999 is outside the valid port range, so no request can reach a listener.
            SearchAt("http://127.0.0.1:99999/", manager =>
            {
                var search = Task.Run(() => manager.DoMILSearch(new SearchOptions("APPL", "fridge freezer")));
                Assert.True(search.Wait(30000));
                Assert.Empty(search.Result);
            });
        }

        /// <summary>
        /// Serves reply once from a listener on this machine, runs search against a manager whose
        /// query host is that listener, and returns the URL that the manager asked for.
        /// </summary>
        internal static string AskServed(byte[] reply, Action<MILSearchManager> search)
        {
            // Port 0 lets the system pick a free port, and the probe is stopped at once so that
            // HttpListener can bind to it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string host = "http://127.0.0.1:" + port + "/";

            string asked = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(host);
            listener.Start();
            // Exactly one request is handled on a background task, and asked is set before the
            // response closes, so it is filled by the time the search returns.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                asked = context.Request.RawUrl;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
            try
            {
                SearchAt(host, search);
            }
            finally
            {
                // The listener is closed even when the search fails, which frees the port.
                listener.Close();
            }
            return asked;
        }

        /// <summary>Runs search against a manager whose environment config names host as the query host.</summary>
        private static void SearchAt(string host, Action<MILSearchManager> search)
        {
            var doc = new EnvironmentConfigDoc();
            Assert.True(doc.Load(Encoding.UTF8.GetBytes(
                "<ENVIRONMENT_CONFIG><REGIONS><REGION id=\"NA\"><ENVIRONMENTS><ENVIRONMENT code=\"Production\" urlGroups=\"Main\"/></ENVIRONMENTS></REGION></REGIONS>" +
                "<URL_GROUPS><URL_GROUP id=\"Main\"><LANGUAGES><LANGUAGE code=\"default\"><URLS><URL type=\"XCWebServices\" url=\"" + host + "\"/>" +
                "</URLS></LANGUAGE></LANGUAGES></URL_GROUP></URL_GROUPS></ENVIRONMENT_CONFIG>"), false));
            // The proxy accessor and the connection flag are saved so that finally can restore
            // them for other tests.
            var proxyOption = HttpUtils.ProxyServerOptionAccessor;
            bool wasConnected = InternetConnection.Current.HasConnection;
            try
            {
                Assert.True(EnvironmentConfigReader.Initialize(doc, "NA", "Production"));
                // With no proxy, requests go straight to the loopback listener.
                HttpUtils.ProxyServerOptionAccessor = () => ProxyServerOption.No;
                // Forces the manager to treat the machine as online, whatever the real state is.
                InternetConnection.Current.HasConnection = true;

                // The paths use the temp folder and USA, matching the country=US that the first
                // test expects.
                using (var manager = new MILSearchManager(new XCMilPaths(Path.GetTempPath(), CountryType.USA)))
                    search(manager);
            }
            finally
            {
                InternetConnection.Current.HasConnection = wasConnected;
                HttpUtils.ProxyServerOptionAccessor = proxyOption;
                // An empty config clears the reader so that later tests see no query host.
                EnvironmentConfigReader.Initialize(new EnvironmentConfigDoc(), "", "");
            }
        }
    }
}
