/*
 * Collection operations for price adjustments: a full copy, lookup and removal by the composite
 * key from PriceAdjustmentDocExtensions.GetIndexKey, and an equivalence test. Because that key
 * ignores the code for MiscItems, a MiscItems lookup or removal hits the first MiscItems entry
 * whatever code is passed.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PriceAdjustmentsDocExtensions
    {
        public static void CopyTo(this IPriceAdjustmentsDoc source, IPriceAdjustmentsDoc dest)
        {
            dest.Items.Clear();
            foreach (IPriceAdjustmentDoc item in source.Items)
            {
                IPriceAdjustmentDoc priceAdjustmentDoc = dest.CreateItem() as IPriceAdjustmentDoc;
                item.CopyTo(priceAdjustmentDoc);
                dest.Items.Add(priceAdjustmentDoc);
            }
        }

        public static void Remove(this IPriceAdjustmentsDoc self, PriceAdjustmentType type, string code)
        {
            IPriceAdjustmentDoc doc;
            // Removes only the first entry whose key matches; any later entries with the same key
            // stay.
            if (self.Get(type, code, out doc))
            {
                self.Items.Remove(doc);
            }
        }

        public static bool Get(this IPriceAdjustmentsDoc self, PriceAdjustmentType type, string code, out IPriceAdjustmentDoc doc)
        {
            string key = PriceAdjustmentDocExtensions.GetIndexKey(type, code);
            // Each item's key is rebuilt on every call, so a lookup is a linear scan that returns
            // the first match.
            doc = self.Items.FirstOrDefault(x =>
            {
                return PriceAdjustmentDocExtensions.GetIndexKey(x.Type, x.Code) == key;
            });
            return doc != null;
        }

        public static bool IsEquivalentTo(this IPriceAdjustmentsDoc self, IPriceAdjustmentsDoc peer)
        {
            // Counts are compared first, so the two enumerators below run out together and every
            // pair is visited.
            if (self.Items.Count != peer.Items.Count)
            {
                return false;
            }

            using (var myiterator = self.Items.GetEnumerator())
            {
                using (var peeriterator = peer.Items.GetEnumerator())
                {
                    while (myiterator.MoveNext() && peeriterator.MoveNext())
                    {
                        // Items are compared by position, so the same adjustments in a different
                        // order are not equivalent. Code and type must match exactly, and
                        // UserPercent must give 0 from SysMath.CompareDoubles.
                        if (myiterator.Current.Code != peeriterator.Current.Code ||
                            myiterator.Current.Type != peeriterator.Current.Type ||
                            SysMath.CompareDoubles(myiterator.Current.UserPercent, peeriterator.Current.UserPercent) != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
