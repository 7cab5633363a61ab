using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Busi's post codes and MIL autocomplete; the table keys and price-list filters
    /// of Ixrerio.Interface.ITables used as hashed keys; the sketch settings' HVAC page.
    /// </summary>
    public class CoreBusiMendsTests
    {
        [Fact]
        public void YugoslavPostCodesCanBeTyped()
        {
            // Typed one key at a time, as the post code box passes each new text.
            bool complete = false;
            string text = "";
            foreach (char key in "yu21000")
                text = EuropeanPostCodeHelper.GetEuropeanPostCodeString(text + key, out complete);
            Assert.Equal("YU-21000", text);
            Assert.True(complete);
        }

        [Fact]
        public void AutocompleteThroughTheSearchInterfaceSendsTheCategoryAsCategory()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string host = "http://127.0.0.1:" + port + "/";
            byte[] reply;
            Assert.True(new SearchResultItems().Save(out reply, false));
            string asked = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(host);
            listener.Start();
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                asked = context.Request.RawUrl;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
            var doc = new EnvironmentConfigDoc();
            Assert.True(doc.Load(Encoding.UTF8.GetBytes(
                "<ENVIRONMENT_CONFIG><REGIONS><REGION id=\"NA\"><ENVIRONMENTS><ENVIRONMENT code=\"Production\" urlGroups=\"Main\"/></ENVIRONMENTS></REGION></REGIONS>" +
                "<URL_GROUPS><URL_GROUP id=\"Main\"><LANGUAGES><LANGUAGE code=\"default\"><URLS><URL type=\"XCWebServices\" url=\"" + host + "\"/>" +
                "</URLS></LANGUAGE></LANGUAGES></URL_GROUP></URL_GROUPS></ENVIRONMENT_CONFIG>"), false));
            var proxyOption = HttpUtils.ProxyServerOptionAccessor;
            bool wasConnected = InternetConnection.Current.HasConnection;
            try
            {
                Assert.True(EnvironmentConfigReader.Initialize(doc, "NA", "Production"));
                HttpUtils.ProxyServerOptionAccessor = () => ProxyServerOption.No;
                InternetConnection.Current.HasConnection = true;
                using (var manager = new MILSearchManager(new XCMilPaths(Path.GetTempPath(), CountryType.USA)))
                {
                    IMILSearch search = manager;
                    var done = Task.Run(() => search.AutoCompleteItems("fridge", "APPL", "KITCHEN", null));
                    Assert.True(done.Wait(30000));
                    Assert.Contains("cat=APPL&", asked);
                }
            }
            finally
            {
                InternetConnection.Current.HasConnection = wasConnected;
                HttpUtils.ProxyServerOptionAccessor = proxyOption;
                EnvironmentConfigReader.Initialize(new EnvironmentConfigDoc(), "", "");
                listener.Close();
            }
        }

        [Fact]
        public void KeysWithoutProjectIdCanBeHashed()
        {
            var keys = new HashSet<EstimateProjIDKey> { new EstimateProjIDKey(), new EstimateKeyPlus(1, "P", "Smith", null) };
            Assert.Contains(new EstimateProjIDKey(), keys);
        }

        [Fact]
        public void EqualPriceListFiltersFindEachOtherWhateverTheProfileOrder()
        {
            var filters = new HashSet<PriceListFilter> { new PriceListFilter(1, "PL", "en-US", new List<string> { "A", "B" }) };
            Assert.Contains(new PriceListFilter(1, "PL", "en-US", new List<string> { "B", "A" }), filters);
        }

        [Fact]
        public void HvacPageShowsTheStoredRooms()
        {
            var page = new SketchHVACOptsCtrlModel();
            page.Initialize(null, "P", null, null, false);
            string last = page.RoomsList.Last();
            var stored = new Dictionary<string, object>();
            new HVACOpts { HeatRoom = (int)page.RoomsDictionary[last], TstatRoom = (int)page.RoomsDictionary[last] }.GetAll(stored);

            var model = new SketchHVACOptsCtrlModel();
            model.Initialize(null, "P", stored, null, false);
            var presenter = new SketchHVACOptsCtrlPresenter(model);

            Assert.Equal(last, presenter.RoomsList[presenter.SelectedHeatRoom]);
            Assert.Equal(last, presenter.RoomsList[presenter.SelectedTstatRoom]);
        }
    }
}
