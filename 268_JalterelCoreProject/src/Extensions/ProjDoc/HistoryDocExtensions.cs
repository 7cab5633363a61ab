/*
 * Copies and merges modification histories. CopyTo replaces the destination's list with copies,
 * while AddChildrenFrom appends copies of a peer's entries through Add, which drops any entry
 * whose Compare result is 0 against an existing one.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class HistoryDocExtensions
    {
        public static void CopyTo(this IHistoryDoc source, IHistoryDoc dest)
        {
            dest.Items.Clear();

            foreach (IModificationDoc sourceMod in source.Items)
            {
                IModificationDoc destMod = dest.CreateItem();
                sourceMod.CopyTo(destMod);
                dest.Items.Add(destMod);
            }
        }

        /// <summary>
        /// Unlike CopyTo, this keeps the existing entries and skips duplicates; each peer entry is
        /// copied into a new item before the duplicate check.
        /// </summary>
        public static void AddChildrenFrom(this IHistoryDoc self, IHistoryDoc peer)
        {
            foreach (IModificationDoc peerChild in peer.Items)
            {
                IModificationDoc selfChild = self.CreateItem();
                peerChild.CopyTo(selfChild);
                self.Add(selfChild);
            }
        }

        //if the exact same item exists skip it.
        public static void Add(this IHistoryDoc self, IModificationDoc childDoc)
        {
            if (!self.ContainsDuplicateChild(childDoc))
            {
                self.Items.Add(childDoc);
            }
        }

        /// <summary>
        /// Linear scan, so merging n entries into m costs about n times m comparisons.
        /// </summary>
        public static bool ContainsDuplicateChild(this IHistoryDoc self, IModificationDoc modDoc)
        {
            foreach (IModificationDoc child in self.Items)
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
