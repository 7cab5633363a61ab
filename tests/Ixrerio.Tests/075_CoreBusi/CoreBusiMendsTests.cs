/*
 * Collects checks on Core.Busi and nearby types. It covers European post code formatting as keys
 * arrive, the category that MIL autocomplete sends, hashing of estimate keys and price-list
 * filters, and the sketch HVAC settings page restoring stored rooms. The autocomplete test reuses
 * OnlineMILSearchTests.AskServed, which serves one reply from a local listener and captures the
 * URL requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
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
            // Each call gets the previous formatted text plus one key, so the formatting must hold
            // up across partial input; lowercase yu ends as YU-21000.
            string text = "";
            foreach (char key in "yu21000")
                text = EuropeanPostCodeHelper.GetEuropeanPostCodeString(text + key, out complete);
            Assert.Equal("YU-21000", text);
            Assert.True(complete);
        }

        [Fact]
        public void AutocompleteThroughTheSearchInterfaceSendsTheCategoryAsCategory()
        {
            byte[] reply;
            // An empty result set saved to bytes is the listener's reply, since only the request
            // URL matters here.
            Assert.True(new SearchResultItems().Save(out reply, false));
            string asked = OnlineMILSearchTests.AskServed(reply, manager =>
            {
                IMILSearch search = manager;
                // The worker thread and the 30 second wait make a hung request fail the test
                // instead of blocking it.
                var done = Task.Run(() => search.AutoCompleteItems("fridge", "APPL", "KITCHEN", null));
                Assert.True(done.Wait(30000));
            });
            // The APPL argument must appear as the cat query parameter, not under another name.
            Assert.Contains("cat=APPL&", asked);
        }

        [Fact]
        public void KeysWithoutProjectIdCanBeHashed()
        {
            // A default key without a project id shares the set with a derived key, and Contains
            // must find an equal default key by hash and equality.
            var keys = new HashSet<EstimateProjIDKey> { new EstimateProjIDKey(), new EstimateKeyPlus(1, "P", "Smith", null) };
            Assert.Contains(new EstimateProjIDKey(), keys);
        }

        [Fact]
        public void EqualPriceListFiltersFindEachOtherWhateverTheProfileOrder()
        {
            var filters = new HashSet<PriceListFilter> { new PriceListFilter(1, "PL", "en-US", new List<string> { "A", "B" }) };
            // The same profiles listed in another order must hash and compare equal.
            Assert.Contains(new PriceListFilter(1, "PL", "en-US", new List<string> { "B", "A" }), filters);
        }

        [Fact]
        public void HvacPageShowsTheStoredRooms()
        {
            var page = new SketchHVACOptsCtrlModel();
            // This first page only supplies room names and their indices, and the last room is the
            // one chosen.
            page.Initialize(null, "P", null, null, false);
            string last = page.RoomsList.Last();
            var stored = new Dictionary<string, object>();
            // GetAll writes HVAC options with both rooms set to that index into the dictionary
            // that the second model loads.
            new HVACOpts { HeatRoom = (int)page.RoomsDictionary[last], TstatRoom = (int)page.RoomsDictionary[last] }.GetAll(stored);

            var model = new SketchHVACOptsCtrlModel();
            model.Initialize(null, "P", stored, null, false);
            var presenter = new SketchHVACOptsCtrlPresenter(model);

            // The presenter's selected indices must map back to the same room name.
            Assert.Equal(last, presenter.RoomsList[presenter.SelectedHeatRoom]);
            Assert.Equal(last, presenter.RoomsList[presenter.SelectedTstatRoom]);
        }
    }
}
