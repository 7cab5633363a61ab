/*
 * Copies, orders and inserts into lists of assembly summaries. Add keeps them sorted by CmpRef: it
 * replaces an entry with the same CmpRef or inserts before the first larger one. A list built only
 * through Add therefore stays in ascending CmpRef order with no repeats.
 */
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumAssembliesDocExtensions
    {
        public static void CopyTo(this @ISumAssembliesDoc source, @ISumAssembliesDoc dest)
        {
            dest.Items.Clear();
            foreach (var sumAssembly in source.Items)
            {
                var newSumAssembly = dest.CreateItem();
                sumAssembly.CopyTo(newSumAssembly);
                dest.Items.Add(newSumAssembly);
            }
        }

        public static int Compare(this ISumAssembliesDoc self, ISumAssembliesDoc peer)
        {
            var cmp = 0;
            // Items are paired up to the shorter length; if all pairs tie, the shorter list sorts
            // first.
            foreach (var pair in self.Items.Zip(peer.Items, System.Tuple.Create))
            {
                cmp = pair.Item1.Compare(pair.Item2);
                if (cmp != 0)
                    return cmp;
            }
            if (peer.Items.Count != self.Items.Count)
                return self.Items.Count.CompareTo(peer.Items.Count);
            return cmp;
        }

        public static void Add(this ISumAssembliesDoc self, ISumAssemblyDoc sumAsmDoc)
        {
            var cmpRef = sumAsmDoc.CmpRef;
            var i = 0;
            foreach (var item in self.Items)
            {
                var itemCmpRef = item.CmpRef;
                if (itemCmpRef == cmpRef)
                {
                    // An equal CmpRef overwrites the entry at index i instead of adding a second
                    // one.
                    self.Items[i] = sumAsmDoc;
                    return;
                }
                // For CmpRefs 1, 3 and 7, adding 5 stops at 7 and inserts at index 2, giving 1, 3,
                // 5, 7.
                if (itemCmpRef > cmpRef)
                {
                    self.Items.Insert(i, sumAsmDoc);
                    return;
                }
                i += 1;
            }
            // This is reached when the list is empty or every CmpRef in it is smaller.
            self.Items.Add(sumAsmDoc);
        }
    }
}
