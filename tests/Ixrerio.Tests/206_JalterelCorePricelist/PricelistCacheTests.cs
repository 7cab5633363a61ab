/*
 * Tests the price list Cache using document nodes built through RealProxy, where each interface
 * property reads its value from a dictionary keyed by the property's name. The first test checks a
 * header category change that would make two item keys collide. It must throw DuplicateException
 * and leave every item findable under its old key. The second test checks that duplicate item
 * codes and duplicate labor component codes raise on every read of the caches, not only the first.
 * The last test checks that AssemblyList.IsEqual matches entries regardless of their order,
 * including an entry whose component is null.
 */
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Xunit;

namespace Ixrerio.Tests
{
    public class PricelistCacheTests
    {
        /// <summary>A price list document node whose properties read from the values given.</summary>
        private class Doc<T> : RealProxy
        {
            private readonly Dictionary<string, object> _values;

            /// <summary>
            /// base(typeof(T)) makes this proxy present itself as interface T.
            /// </summary>
            private Doc(Dictionary<string, object> values) : base(typeof(T))
            {
                _values = values;
            }

            /// <summary>
            /// Every member call made on the returned transparent proxy is routed to Invoke.
            /// </summary>
            public static T Of(Dictionary<string, object> values)
            {
                return (T)new Doc<T>(values).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value;
                // Property getters arrive named get_X, and Substring(4) strips "get_" to leave the
                // dictionary key. A property missing from the dictionary leaves value null, so it
                // reads as null.
                _values.TryGetValue(call.MethodName.Substring(4), out value);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        private static IItemDoc NewItem(string category, string selector)
        {
            // Category and Selector are the two parts GetItemFromKey finds an item by.
            return Doc<IItemDoc>.Of(new Dictionary<string, object> { { "Category", category }, { "Selector", selector }, { "SketchGroup", 0 } });
        }

        [Fact]
        public void AHeaderCategoryChangeThatClashesIsUndoneAndReported()
        {
            // Moving OLD to NEW would put moved at NEW/B, which is free, and clashing at NEW/A,
            // which existing already holds.
            IItemDoc moved = NewItem("OLD", "B"), clashing = NewItem("OLD", "A"), existing = NewItem("NEW", "A");
            var items = Doc<IItemsDoc>.Of(new Dictionary<string, object> { { "Items", new List<IItemDoc> { moved, clashing } }, { "Headers", new List<IHeaderDoc>() } });
            var header = Doc<IHeaderDoc>.Of(new Dictionary<string, object> { { "Items", items } });
            // With a null document the cache starts empty, and items are added to it one at a
            // time.
            var cache = new Cache(null);
            foreach (var item in new[] { moved, clashing, existing })
                cache.AddItemFromBuildItemCodes(item);

            // The header's items include clashing, so the change throws. The asserts after it show
            // that moved was put back under OLD/B and not left at NEW/B.
            Assert.Throws<DuplicateException>(() => cache.ChangeHeaderCategory(header, "OLD", "NEW"));
            IItemDoc found;
            Assert.True(cache.GetItemFromKey("OLD", "B", out found));
            Assert.Same(moved, found);
            Assert.True(cache.GetItemFromKey("OLD", "A", out found));
            Assert.Same(clashing, found);
            Assert.True(cache.GetItemFromKey("NEW", "A", out found));
            Assert.Same(existing, found);
        }

        /// <summary>A price list holding a repeated item code and a repeated labor component code: every read of
        /// those caches reports the duplicate, not only the first, so no later lookup works on a half-built cache.</summary>
        [Fact]
        public void APriceListWithDuplicateCodesReportsThemOnEveryReadOfItsCaches()
        {
            // There are two DRY/A items and two CARP components. DRY/B itself is unique, yet
            // looking it up still fails because building the item cache meets the duplicate.
            var items = Doc<IItemsDoc>.Of(new Dictionary<string, object> { { "Items", new List<IItemDoc> { NewItem("DRY", "A"), NewItem("DRY", "A"), NewItem("DRY", "B") } }, { "Headers", new List<IHeaderDoc>() } });
            var laborComponents = new List<ILaborComponentDoc> { LaborComponent("CARP"), LaborComponent("CARP"), LaborComponent("PNT") };
            var plDoc = Doc<IPLDoc>.Of(new Dictionary<string, object>
            {
                { "ItemTree", Doc<IItemTreeDoc>.Of(new Dictionary<string, object> { { "Items", items } }) },
                { "Components", Doc<IComponentsDoc>.Of(new Dictionary<string, object> { { "LaborComponents", Doc<ILaborComponentsDoc>.Of(new Dictionary<string, object> { { "Items", laborComponents } }) } }) }
            });
            var cache = new Cache(plDoc);
            IItemDoc found;

            Assert.Throws<DuplicateException>(() => cache.GetItemFromKey("DRY", "B", out found));
            // The second call must throw as well, so the cache cannot answer from whatever it
            // filled before the first failure.
            Assert.Throws<DuplicateException>(() => cache.GetItemFromKey("DRY", "B", out found));
            // ThrowsAny is used because the exception type for the labor component cache is not
            // pinned down here.
            Assert.ThrowsAny<System.Exception>(() => cache.LabCmps);
            Assert.ThrowsAny<System.Exception>(() => cache.LabCmps);
        }

        private static ILaborComponentDoc LaborComponent(string code)
        {
            return Doc<ILaborComponentDoc>.Of(new Dictionary<string, object> { { "Code", code } });
        }

        [Fact]
        public void AssemblyListsWithANullComponentCompare()
        {
            // list and same hold the same two entries in opposite order, one of them with a null
            // component. other replaces the null with PNT.
            var list = new AssemblyList();
            list.AddLaborAssembly(new AssemblyContents { component = null, directYield = 1 });
            list.AddLaborAssembly(new AssemblyContents { component = "CARP", directYield = 2 });
            var same = new AssemblyList();
            same.AddLaborAssembly(new AssemblyContents { component = "CARP", directYield = 2 });
            same.AddLaborAssembly(new AssemblyContents { component = null, directYield = 1 });
            var other = new AssemblyList();
            other.AddLaborAssembly(new AssemblyContents { component = "CARP", directYield = 2 });
            other.AddLaborAssembly(new AssemblyContents { component = "PNT", directYield = 1 });

            // Comparing in both directions means the null entry is met on each side of the
            // comparison.
            Assert.True(list.IsEqual(same));
            Assert.False(list.IsEqual(other));
            Assert.False(other.IsEqual(list));
        }
    }
}
