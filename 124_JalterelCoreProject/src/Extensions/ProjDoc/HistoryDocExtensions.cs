namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;

    using System.Collections.Generic;

    using Jalterel.Core.Project.ProjDoc;

    /// <summary>
    /// Copy, compare and de-duplicating add helpers for the modification history.
    /// </summary>
    public static class HistoryDocExtensions
    {
        /// <summary>
        /// Copies History information from one History to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IHistoryDoc source, IHistoryDoc dest)
        {
            // Replaces dest's entries with its own copies. This bypasses the duplicate check that
            // Add applies.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemDoc = dest.CreateItem();
                item.CopyTo(itemDoc);
                dest.Items.Add(itemDoc);
            }
        }

        /// <summary>
        /// Orders histories by entry count first, then by the first entry that differs in
        /// enumeration order. Equal counts with equal entries give 0.
        /// </summary>
        public static int Compare(this IHistoryDoc self, IHistoryDoc peer)
        {
            int sizeCompare = self.Items.Count.CompareTo(peer.Items.Count);
            if (sizeCompare != 0)
            {
                return sizeCompare;
            }
            else
            {
                using (var selfMemberSeq = self.Items.GetEnumerator())
                using (var peerMemberSeq = peer.Items.GetEnumerator())
                {
                    // The counts are already equal here, so both enumerators finish together.
                    while (selfMemberSeq.MoveNext() && peerMemberSeq.MoveNext())
                    {
                        var memberCompare = selfMemberSeq.Current.Compare(peerMemberSeq.Current);
                        if (memberCompare != 0)
                        {
                            return memberCompare;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds another history doc's contents to this one
        /// </summary>
        /// <param name="self"></param>
        /// <param name="peer"></param>
        public static void AddChildrenFrom(this IHistoryDoc self, IHistoryDoc peer)
        {
            // Appends copies through Add, so entries that duplicate existing ones are dropped
            // rather than doubled.
            foreach(var modDoc in peer.Items)
            {
                var modDocItem = self.CreateItem();
                modDoc.CopyTo(modDocItem);
                self.Add(modDocItem);
            }
        }

        /// <summary>
        /// Adds a given modification doc to the list of mod docs
        /// if the mod doc given is not a duplicate.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="childDoc"></param>
        public static void Add(this IHistoryDoc self, IModificationDoc childDoc)
        {
            // Duplicates are found by value through Compare, not by reference. Each add scans the
            // whole list.
            if (!self.ContainsDuplicateChild(childDoc))
            {
                self.Items.Add(childDoc);
            }
        }

        /// <summary>
        /// Adds a given modification doc to the list of mod docs
        /// if the mod doc given is not a duplicate.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="appendBeforeDoc"></param>
        /// <param name="itemDoc"></param>
        public static void Add(this IHistoryDoc self, IModificationDoc appendBeforeDoc, IModificationDoc itemDoc)
        {
            if (!self.ContainsDuplicateChild(itemDoc))
            {
                // The duplicate check is applied to itemDoc only. The anchor is passed through to
                // the collection unchanged.
                self.Items.Add(appendBeforeDoc, itemDoc);
            }
        }

        /// <summary>
        /// Verifies if a given modificationDoc is already in 
        /// the collection of modification docs.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="modDoc"></param>
        /// <returns></returns>
        public static bool ContainsDuplicateChild(this IHistoryDoc self, IModificationDoc modDoc)
        {
            foreach (var child in self.Items)
            {
                if (modDoc.Compare(child) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
