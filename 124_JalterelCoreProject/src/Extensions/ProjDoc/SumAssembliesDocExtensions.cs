/*
 * Copies, compares and inserts into a list of summary assemblies. CopyTo rebuilds the destination
 * from items it creates itself. Compare orders two lists by their common prefix and then by
 * length. Add keeps the list ordered by CmpRef.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumAssembliesDocExtensions
    {
        public static void CopyTo(this ISumAssembliesDoc source,ISumAssembliesDoc dest)
        {
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                var doc = dest.CreateItem();
                item.CopyTo(doc);
                dest.Items.Add(doc);
            }
        }

        public static int Compare(this ISumAssembliesDoc self,ISumAssembliesDoc peer)
        {
            var code = 0;

            foreach (var tup in self.Items.Zip(peer.Items, Tuple.Create))
            {
                code = tup.Item1.Compare(tup.Item2);
                if (code != 0)
                    return code;
            }
            return peer.Items.Count != self.Items.Count ? self.Items.Count.CompareTo(peer.Items.Count) : code;
        }

        /// <summary>
        /// Assumes Items is already in ascending CmpRef order. An equal CmpRef replaces that entry;
        /// otherwise the new entry goes before the first larger one, or at the end. With [2, 5, 9],
        /// adding 5 replaces index 1, adding 4 inserts at index 1, and adding 12 appends.
        /// </summary>
        public static void Add(this ISumAssembliesDoc self ,ISumAssemblyDoc sumAsmDoc)
        {
            var cmp = sumAsmDoc.CmpRef;

            var i = 0;
            foreach (var item in self.Items)
            {
                var ix = item.CmpRef;
                if (ix == cmp)
                {
                    //replace
                    self.Items[i] = sumAsmDoc;
                    // Returning right after the list changes stops the foreach from going on over
                    // the modified collection.
                    return;
                }

                if (ix > cmp)
                {
                    // insert
                    self.Items.Insert(i, sumAsmDoc);
                    return;
                }
                ++i;
            }
            // add
            self.Items.Add(sumAsmDoc);
        }
    }
}
