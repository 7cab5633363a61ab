/*
 * Tests the price-list search end to end. A small price list is built in memory, its index is
 * created under a temp data path on the first search, and word searches return the matching item
 * codes. The database tables are replaced by a remoting proxy that answers with defaults, except
 * for global data lookups, which it keeps in a dictionary. Tests that change the program's static
 * data path hold a shared lock. Dispose resets the path cache and restores the earlier data path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using ItemTypeEnum = Core.Data.PaletteItemDoc.ItemTypeEnum;

namespace Ixrerio.Tests
{
    public class PlSearchProviderTests : IDisposable
    {
        /// <summary>
        /// The database's tables as the price-list search meets them: GlobalData keeps what is added or
        /// updated under (type, code) and finds it again; every other interface answers with defaults.
        /// </summary>
        sealed class TablesFake : RealProxy
        {
            /// <summary>
            /// Shared by every proxy built from one Make call, so an interface returned by a
            /// property, such as GlobalData, sees the same entries.
            /// </summary>
            readonly Dictionary<string, string> _globalData;
            TablesFake(Type type, Dictionary<string, string> globalData) : base(type) { _globalData = globalData; }

            /// <summary>
            /// Any call on the returned proxy arrives at Invoke; T is an interface in these tests.
            /// </summary>
            public static T Make<T>(Dictionary<string, string> globalData) => (T)new TablesFake(typeof(T), globalData).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result = null;
                var ps = method.GetParameters();
                // Only IGlobalData methods whose second parameter is a string count as global data
                // calls. The key joins the first two arguments, so type 5 with code ABC becomes
                // 5/ABC.
                if (method.DeclaringType == typeof(IGlobalData) && ps.Length >= 2 && ps[1].ParameterType == typeof(string))
                {
                    var key = args[0] + "/" + args[1];
                    if (method.Name == "Get")
                    {
                        string desc;
                        result = _globalData.TryGetValue(key, out desc);
                        // The description goes into the args array, which ReturnMessage hands back
                        // as Get's out value; a missing key gives false and null.
                        args[2] = desc;
                    }
                    else if (method.Name == "Add" || method.Name == "Update")
                    {
                        // Add and Update both overwrite, so adding a key twice replaces the
                        // earlier text rather than failing.
                        _globalData[key] = (string)args[2];
                        result = true;
                    }
                }
                else if (ret.IsInterface)
                    result = new TablesFake(ret, _globalData).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                // Calls outside global data get a new fake that shares the dictionary when they
                // return an interface, the default for a value type, and null otherwise.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The raw category and selector make up the item's ID, which the tests compare with
        /// Item.BuildCode of the same pair.
        /// </summary>
        internal static ItemDoc NewItem(string cat, string sel, string desc)
        {
            var item = new ItemDoc();
            item.SetRawCategory(cat);
            item.SetRawSelector(sel);
            item.Description = desc;
            return item;
        }

        static PriceList NewPriceList(string name, params ItemDoc[] items)
        {
            var doc = new PLDoc();
            doc.PLInfo.Name = name;
            foreach (var item in items)
                doc.ItemTree.Items.AddItemBefore(null, item);
            return new PriceList(doc);
        }

        /// <summary>
        /// Static, so every instance of this class takes the same lock while it changes the static
        /// Paths settings.
        /// </summary>
        static readonly object PathsLock = new object();

        /// <summary>
        /// Read when each test instance is constructed, so Dispose can put it back after
        /// UseDataPath has changed it.
        /// </summary>
        private readonly string _previousDataPath = Paths.GetDataPath();

        /// <summary>The program's paths go back to the data path they had (the paths below it are cached apart).</summary>
        public void Dispose()
        {
            Paths.ResetCache();
            Paths.DataPath = _previousDataPath;
        }

        /// <summary>
        /// Static, so all tests in one run share a single data folder and the indexes built in it.
        /// </summary>
        static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "ixrerio-229-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Points the program's data path at this class's folder, where the price-list indexes are kept
        /// (in PL_INDEX below the data folder, which the program's paths create).
        /// </summary>
        static string UseDataPath()
        {
            Directory.CreateDirectory(DataRoot);
            // The cache is reset before the new data path is set, so the next reads of the derived
            // paths are not left pointing at the old data path.
            Paths.ResetCache();
            Paths.DataPath = DataRoot + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Paths.DataXM8PLIndexPath);
            Directory.CreateDirectory(Path.Combine(Paths.DataXM8DataPath, PlSearchProvider.PL_INDEX));
            return DataRoot;
        }

        /// <summary>
        /// Each call gives a fresh, empty global data store, so one test's stored text never
        /// reaches another test.
        /// </summary>
        static ICoreTables NewTables() => TablesFake.Make<ICoreTables>(new Dictionary<string, string>());

        /// <summary>
        /// The translator reads through the fake's GlobalData, so it shares the same dictionary as
        /// the tables.
        /// </summary>
        static ITranslator TranslatorOf(ICoreTables tables) => new Core.Interface.ITables.Translator(tables.GlobalData);

        /// <summary>
        /// Runs a price-list search as the program does: the index is built on first use under the data
        /// path, then searched.
        /// </summary>
        static List<PaletteSearchResult> Search(PriceList pl, ICoreTables tables, string text)
        {
            lock (PathsLock)
            {
                UseDataPath();
                // Every search passes ItemTypeEnum.Unknown as the item type.
                return PlSearchProvider.PerformPLSearch(text, ItemTypeEnum.Unknown, pl, tables, TranslatorOf(tables));
            }
        }

        [Fact]
        public void AnItemIndexedByThePriceListSearchIsFoundByItsWordsAndNotByAWrongOne()
        {
            var tables = NewTables();
            var pl = NewPriceList("SEARCHTEST1", NewItem("DRY", "1/2", "Drywall 1/2 inch"), NewItem("RFG", "300", "Roofing shingles"));

            var found = Search(pl, tables, "drywall");
            // Only the drywall item matches. Its ID equals the code built from DRY and 1/2.
            Assert.Equal(new[] { Item.BuildCode("DRY", "1/2") }, found.Select(r => r.PaletteItem.ID));
            Assert.Equal("Drywall 1/2 inch", found[0].PaletteItem.Desc);

            // A word found in no description gives an empty list rather than null.
            Assert.Empty(Search(pl, tables, "plumbing"));
        }

        [Fact]
        public void JewelryItemsWhoseSelectorStartsWithIQAreNeverIndexed()
        {
            var pl = NewPriceList("SEARCHTEST2", NewItem("JWL", "IQRING", "Diamond ring quote"), NewItem("JWL", "RING", "Diamond ring"));

            var found = Search(pl, NewTables(), "diamond");

            // IQRING's description also contains diamond, yet only RING is found, so the IQ item
            // was left out of the index.
            Assert.Equal(new[] { Item.BuildCode("JWL", "RING") }, found.Select(r => r.PaletteItem.ID));
        }

        [Fact]
        public void AnIndexOfAnotherVersionIsBuiltAgainUnderANewFolderName()
        {
            var tables = NewTables();
            var translator = TranslatorOf(tables);
            var pl = NewPriceList("SEARCHTEST3", NewItem("DRY", "1/2", "Drywall 1/2 inch"));
            lock (PathsLock)
            {
                UseDataPath();
                string first, second;
                // first receives the folder of the index built for this price list.
                PlSearchProvider.CreatePLIndexIfNecessary(pl, tables, translator, out first);
                Assert.True(PlSearchProvider.IsPLIndexCompatible(first));
                // Writing 2 into the version file makes the existing index incompatible, so the
                // next call must build a new one under a different folder.
                File.WriteAllText(Path.Combine(first, PlSearchProvider.VERSION_FILE), "2");

                PlSearchProvider.CreatePLIndexIfNecessary(pl, tables, translator, out second);

                Assert.NotEqual(first, second);
                Assert.True(PlSearchProvider.IsPLIndexCompatible(second));
                // DoPLSearch searches the given index folder without going through the build step.
                var found = PlSearchProvider.DoPLSearch(new SearchOptions { SearchString = "drywall" }, ItemTypeEnum.Unknown, second, translator, false);
                Assert.Equal(new[] { Item.BuildCode("DRY", "1/2") }, found.Select(r => r.PaletteItem.ID));
            }
        }

        [Fact]
        public void AMobileIndexWhoseCodeLeavesTheIndexFolderIsRefused()
        {
            var state = TablesFake.Make<IXm8State>(new Dictionary<string, string>());
            lock (PathsLock)
            {
                var data = UseDataPath();
                string reason;

                // An empty payload with the code ../outside must be refused before anything is
                // written, so no outside folder appears anywhere below the data root.
                Assert.False(PlSearchProvider.SetMobilePLIndex(new byte[0], Path.Combine("..", "outside"), state, out reason));

                Assert.Equal("Invalid index code.", reason);
                Assert.Empty(Directory.GetDirectories(data, "outside", SearchOption.AllDirectories));
            }
        }
    }
}
