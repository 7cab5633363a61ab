using System;
using System.Collections.Generic;
using System.Diagnostics;

using Core.Sys;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using Core.Busi.SmartObjects;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
    // Content is divided into multiple files and is distinguished by regions
    // 
    // 1. Change Category Query and Resolve
    // 
    // 2. Sketch
    //      - This implementation is included here only because these can be considered 'Groups' functions.
    //      - Presumably this part of the class is all Sketch stuff
    // 
    // 3. Modify Groups
    // 
    // 4. Item Sorting
    // 
    // 5. Item Query
    // 
    // 6. Print Misc
    // 
    // 7. Flood Wizard
    // 
    // 8. Legacy Level Test
    // 
    // 9. Coverage
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        #region 2. Sketch

        /// <summary>
        /// This function copies the src grp nodes into dest in the newIDs list mapping node (ID's) in the src to 
        /// the new nodes in dest.  The gpmanager takes this map as specifying what has to be changed in

        /// When this function is called, it must merge the tree and newIDs maps used to reference the new hierarchy


        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="prevID"></param>
        /// <param name="tree"></param>
        /// <param name="newIDs"></param>
        /// <returns></returns>
        private bool ExtractGrpSubTree(int parentID, ref int prevID, [NotNull] GroupingDoc tree, [NotNull] SysSortedList<int, ItemRemapData> newIDs)
        {
            // Recursively copies the group tree rooted at tree under parentID, giving every copy a
            // new ID and recording old ID to new ID in newIDs. prevID is in/out: on entry it is
            // the sibling to insert after (0 means first child), and on success it holds the new
            // node's ID so the next sibling can go after it.
            GroupingDoc newParent;
            GroupingDoc newNode;

            // The copy starts from the source group's properties, but its items are cleared and it
            // gets a fresh ID below. Only the group structure is copied, never the line items.
            newNode = new GroupingDoc(tree);
            // If the parent cannot be found, the method returns before anything is inserted or
            // recorded in newIDs.
            if (!Get(parentID, out newParent))
            {
                return false;
            }

            newNode.RemoveAll();                  // Delete all Items if any
            // The new ID must be set before AddNewGroup, so the node enters the hierarchy under
            // its own ID and not the source's.
            newNode.ID = NextAvailGrpID;

            // Insert into the hierarchy at the prevID location
            if (prevID != 0)
            {
                GroupingDoc prev;
                if (!Get(prevID, out prev))
                {
                    return false;
                }

                GroupingDoc next;
                // To land directly after prev, the node is inserted before prev's next sibling. If
                // prev has no next sibling, a null insert point appends it at the end.
                if (prev.GetNextSibling(out next))
                {
                    if (!AddNewGroup(newParent, next, newNode))
                    {
                        return false;	// near the end
                    }
                }
                else
                {
                    if (!AddNewGroup(newParent, null, newNode))
                    {
                        return false;	// Add the node at the end 
                    }
                }
            }
            else
            {
                GroupingDoc grpNode;
                // With prevID 0, the node goes before the current first child, or is the only
                // child if there is none.
                GroupingDoc insertBefore = null; ;
                if (newParent.GetFirst(out grpNode))
                {
                    insertBefore = grpNode;
                }
                if (!AddNewGroup(newParent, insertBefore, newNode))
                {
                    return false;
                }
            }

            int oldID = tree.ID;
            int newID = newNode.ID;
            // The map entry is added only after a successful insert, so newIDs never names a group
            // that is not in the hierarchy.
            ItemRemapData itemNode = new ItemRemapData { GrpID = newID };
            newIDs.Add(oldID, itemNode);

            GroupingDoc child;
            if (tree.GetFirst(out child))
            {
                // cid starts at 0 so the first child is placed first under the new node. Each
                // recursive call sets cid to the child it just added, so later siblings follow in
                // source order. A failing child call is not checked; the loop moves on to the next
                // child.
                int cid = 0;
                // Recursively handle all the kids.
                do
                {
                    ExtractGrpSubTree(newID, ref cid, child, newIDs);
                } while (tree.GetNext(ref child));
            }

            // Hands the new ID back to the caller, to be the insert point for its next sibling.
            prevID = newNode.ID;
            return true;
        }

        /// <summary>
        /// Use this function to rename the groupping doc.
        /// 
        /// If the modified grp was not renamed correctly, then you must reinsert the grp as the modified grp does not remain consistent.
        /// It is not an effective use of our time to write a function to reset the modified group back to an orig state.
        /// 
        /// </summary>
        /// <param name="modifiedGrp"></param>
        /// <returns></returns>
        public bool SketchRename( GroupingDoc modifiedGrp )
        {
            // The group is converted to a sketch element and renamed in the sketch document. The
            // workspace tabs are refreshed only when a workspace exists, but the returned result
            // depends only on the sketch status.
            Sketch.CoreInterface.GroupingElement grp = new Sketch.CoreInterface.GroupingElement();
            SketchHost.ExtractElement(modifiedGrp, ref grp);
            Sketch.CoreEnumerations.Status status = SketchDocument.RenameGroupingElement(grp);
            if ( SketchHost.Workspace != null )
            {
                // RENAMED refreshes the document tab and CATEGORY refreshes the level tab. Any
                // status, success or not, still marks the sketch as modified by the client.
                if ( status == Sketch.CoreEnumerations.Status.DocTabNeedsUpdate )
                {
                    SketchHost.Workspace.UpdateDocTab(grp);
                }
                else if ( status == Sketch.CoreEnumerations.Status.LevelTabNeedsUpdate )
                {
                    SketchHost.Workspace.UpdateLevelTab(grp);	// Then we are changing the property of a level
                }
                SketchHost.Workspace.ClientModifiedSketch();
            }
            // SUCCESS, RENAMED and CATEGORY all count as success. Any other status asserts in
            // debug builds and returns false, and the summary asks the caller to reinsert the
            // group in that case.
            if (status == Sketch.CoreEnumerations.Status.OK || status == Sketch.CoreEnumerations.Status.DocTabNeedsUpdate || status == Sketch.CoreEnumerations.Status.LevelTabNeedsUpdate)
            {
                return true;
            }
            else
            {
                Debug.Assert(false);
                return false;
            }
        }
        #endregion

        #region 3. Modify Groups

        /// <summary>
        /// Sketch document, sketch host, and loss sketch document -
        /// These functions allow access to the jewel sketch functionality directly from the EstData object.
        /// Since there is just one sketch document required per estdata, it is stored here along with its 'host'
        /// document.  This will allow the sketch to handle activation and deactivation of the COM server, as well as
        /// client callbacks and procedures.
        /// 
        /// N.B.
        /// It was removed from consideration since all sketching must maintain a context in which to repaint.
        /// If an item stype container panel is in a separate window, with the sketch client, the sketch may be invalidated,
        /// either by the client or by procedures running within Jalterel.  If the container (host client) does not support
        /// refresh notification or callbacks, the client would have to be specified with an instance of the host itself.
        /// This class is defined in SketchHost.cs and is considered part of the C++ client (SketchMFCClient.[lib, cpp,])
        /// which is used by the BusinessClient's CSketchManager.  When initializing the Client History Docs, the CSketchManager
        /// replaces the default SketchHost with a new one that is the Sketch Client.
        /// 
        /// </summary>
        public SketchClient SketchHost
        {
            get
            {
                // Created lazily on first read. A host assigned through the setter replaces the
                // default one.
                return _sketchClient ?? (_sketchClient = new SketchClient(this));
            }
            set
            {
                _sketchClient = value;
            }
        }
        public IDocument SketchDocument
        {
            get
            {
                // The lock makes sure only one thread runs LoadSketchDocument when the document is
                // still null. The setter does not take the lock.
                lock (_sketchDocLock) {
                    if (_sketchDocument == null)
                    {
                        LoadSketchDocument();    // provide auto initialization of the sketch, if the estdoc is changed, a new document is allocated.
                    }
                    return _sketchDocument;
                }
            }
            set { _sketchDocument = value; }
        }
        public IDocument PrevLossSketchDocument { get; set; }
        #endregion

        #region 4. Item Sorting

        /// <summary>
        /// Returns a list of group ids for all of the nodes that are "marked" in groupMarks.
        /// </summary>
        /// <returns></returns>
        public int[] GetListOfMarkedGrps([NotNull] GroupMarks groupMarks, bool justLeafs)
        {
            GroupingDoc grp = RootGroup;
            List<int> list = new List<int>();

            // Walks the whole tree from the root in post-order, so children come before their
            // parent in the result. An unmarked tree gives an empty array, not null.
            GetListOfMarkedGrps(groupMarks, grp, list, justLeafs);
            int marked = list.Count;
            int[] ids = new int[marked];
            for (int i = 0; i < marked; ++i)
            {
                ids[i] = list[i];
            }
            return ids;
        }

        /// <summary>
        /// Helper for the above function.  Recursive, yay.
        /// </summary>
        /// <param name="groupMarks"></param>
        /// <param name="grp"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private static void GetListOfMarkedGrps([NotNull] GroupMarks groupMarks, [NotNull] GroupingDoc grp, [NotNull] List<int> list, bool justLeafs)
        {
            GroupingDoc child;
            bool leaf;
            // A group with no children is a leaf. With justLeafs set, only marked leaves are
            // reported and marked inner groups are skipped, though their subtrees are still
            // searched.
            if (grp.GetFirst(out child))
            {
                leaf = false;
                // Recursively handle all the kids.
                do
                {
                    GetListOfMarkedGrps(groupMarks, child, list, justLeafs);
                } while (grp.GetNext(ref child));
            }
            else
            {
                leaf = true;
            }

            if (!justLeafs || leaf == true)
            {
                int grpID = grp.ID;
                if (groupMarks.IsMarked(grpID))
                {
                    list.Add(grpID);
                }
            }
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByCategoryForMarkedGrps()
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                // The sort call stays on the left of || so it runs for every marked group. Written
                // as changed || Sort…, the first group that reported a change would stop all later
                // groups from being sorted. The same order is used in each of the loops below.
                changed = SortItemsByCategory(marks[i]) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByDivisionForMarkedGrps()
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                changed = SortItemsByDivision(marks[i]) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByTradeForMarkedGrps()
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                changed = SortItemsByTrade(marks[i]) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByLineForMarkedGrps()
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                changed = SortItemsByLine(marks[i]) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByTotalForMarkedGrps()
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                changed = SortItemsByTotal(marks[i]) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items based on the sorter for all the marked grps in the EstimateDoc
        /// </summary>
        /// <returns></returns>
        public bool SortItemsByTagForMarkedGrps(string tagName)
        {
            bool changed = false;

            GroupMarks marks = EstItemsGroupMarks;
            int count = marks.Count;
            for (int i = 0; i < count; ++i)
            {
                changed = SortItemsByTag(marks[i], tagName) || changed;
            }
            return changed;
        }

        /// <summary>
        /// This function sorts all the items in a specified group id by category.
        /// </summary>
        /// <param name="grpID"></param>
        /// <returns></returns>
        public bool SortItemsByCategory( int grpID )
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByCategory(this, grpID);
            // For an empty group the right bound is -1, so the sort does nothing and returns
            // false. The line items are refreshed in the UI only when the order actually changed.
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if( retVal && UIExchange != null )
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }

        /// <summary>
        /// This function sorts all the items in a specified group id by division.
        /// </summary>
        /// <param name="grpID"></param>
        /// <returns></returns>
        public bool SortItemsByDivision( int grpID )
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByDivision(this, grpID);
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if (retVal && UIExchange != null)
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }

        /// <summary>
        /// This function sorts all the items in a specified group id by trade.
        /// </summary>
        /// <param name="grpID"></param>
        /// <returns></returns>
        public bool SortItemsByTrade( int grpID )
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByTrade(this, grpID);
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if( retVal && UIExchange != null )
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }

        /// <summary>
        /// This function sorts all the items in a specified group id by line number.
        /// </summary>
        /// <param name="grpID"></param>
        /// <returns></returns>
        public bool SortItemsByLine( int grpID )
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByLine(this, grpID);
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if( retVal && UIExchange != null )
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }

        /// <summary>
        /// This function sorts all the items in a specified group id by item total.
        /// </summary>
        /// <param name="grpID"></param>
        /// <returns></returns>
        public bool SortItemsByTotal( int grpID )
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByTotal(this, grpID);
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if (retVal && UIExchange != null)
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }
        
        /// <summary>
        /// This function sorts all the items in a specified group id by UserTagX.
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool SortItemsByTag(int grpID, string tagName)
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return false;
            }
            ItemsDoc itms = grp.Items;
            var sorter = new ItemComparerByTag(this, grpID, tagName);
            bool retVal = ItemQuickSort(itms, 0, itms.Count - 1, sorter);
            if (retVal && UIExchange != null)
                UIExchange.EDCommRefreshLineItems();
            return retVal;
        }

        /// <summary>
        /// This function sorts all items from the top level group and all its subgroups. (For Import XA/XN Link)
        /// </summary>
        /// <param name="tagName"></param>
        public void SortAllChildItemsByTag(string tagName)
        {
            this.SortAllChildItemsByTag(this.RootGrpID, tagName);
        }

        /// <summary>
        /// This function sorts all items from the specified group id and all its subgroups. (For Import XA/XN Link)
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="tagName"></param>
        public void SortAllChildItemsByTag(int grpID, string tagName)
        {
            GroupingDoc grp;
            if (!Get(grpID, out grp))
            {
                return;
            }
            else
            {
                ItemsDoc itms = grp.Items;
                var sorter = new ItemComparerByTag(this, grpID, tagName);
                // The result is ignored and no UI refresh is sent here. The whole subtree is
                // re-sorted depth first, and each child is sorted with a comparer built for its
                // own group ID.
                ItemQuickSort(itms, 0, itms.Count - 1, sorter);

                GroupingDoc childGroup;
                // The loop depends on GetFirst and GetNext leaving childGroup null when there is
                // nothing more, which is what ends the walk.
                grp.GetFirst(out childGroup);
                while (childGroup != null)
                {
                    this.SortAllChildItemsByTag(childGroup.ID, tagName);
                    grp.GetNext(ref childGroup);
                }
            }
        }

        /// <summary>
        /// The sorting algorithm cannot be moved to ItemDoc, ItemsDoc, or GroupingDoc because it requires
        /// use of various setting in PrintOPts and in the estimate absolute.
        /// </summary>
        /// <param name="itms"></param>
        /// <param name="leftBoundary"></param>
        /// <param name="rightBoundary"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        private static bool ItemQuickSort([NotNull] ItemsDoc itms, int leftBoundary, int rightBoundary, [NotNull] System.Collections.IComparer comparer)
        {
            // A quicksort over the range [leftBoundary, rightBoundary] that treats an unattached
            // item and the attached items right after it as one block. Attached items are never
            // compared; they always move with the item in front of them. Returns true if any item
            // moved.
            bool changed = false;
            if (leftBoundary < rightBoundary)
            {
                bool lastChange;
                int partIndex = 0;
                // We use our partition to look like the middle element - this does assume that we won't
                // sort if the comparer returns equal for random ordered pairs
                if (Partition(itms, leftBoundary, rightBoundary, comparer, ref partIndex, out lastChange))
                {
                    // partIndex is the pivot's final position, so the left side is [leftBoundary,
                    // partIndex-1]. Each side's change flag is kept on the right of || so that
                    // both sides are always sorted.
                    lastChange = ItemQuickSort(itms, leftBoundary, partIndex - 1, comparer) || lastChange;

                    // Increment p while partIndex is still attached to the current position
                    for (; partIndex < rightBoundary && itms[partIndex + 1].Attached; ++partIndex)
                    { }
                    changed = ItemQuickSort(itms, partIndex + 1, rightBoundary, comparer) || lastChange;
                }
            }
            return changed;
        }

        /// <summary>
        /// Sorting algorithm
        /// </summary>
        /// <param name="itms"></param>
        /// <param name="leftBoundary"></param>
        /// <param name="rightBoundary"></param>
        /// <param name="comparer"></param>
        /// <param name="middle"></param>
        /// <param name="changed"></param>
        /// <returns></returns>
        private static bool Partition([NotNull] ItemsDoc itms, int leftBoundary, int rightBoundary, [NotNull] System.Collections.IComparer comparer, ref int middle, out bool changed)
        {
            // Lomuto-style partition around the first unattached item in the range. On success,
            // middle is the pivot's final index and changed tells whether anything moved.
            ItemDoc pivot;

            changed = false;

            // Find our index
            int index = leftBoundary;
            // Find the first unattached element
            for (;;++index)
            {
                if (index > rightBoundary)
                {
                    return false;
                }
                if (!itms[index].Attached)
                {
                    break;
                }
            }

            pivot = itms[index];

            int lAttachments;
            int rAttachments;

            // Put our pivot element in place
            if (index != leftBoundary)
            {
                Swap(itms, leftBoundary, index, out lAttachments, out rAttachments);
                changed = true;
            }
            else
            {
                rAttachments = itms[leftBoundary].GetNumAttachments();
            }

            // Index for 'less than'
            int i = leftBoundary + 1 + rAttachments;
            // Index for 'greater than'
            int j = rightBoundary;

            while (i <= j)
            {
                // First... find the first element less than the pivot
                while (i <= j &&
                    (itms[i].Attached || comparer.Compare(itms[i], pivot) <= 0))
                {
                    ++i;
                }

                // Now, find the first element greater than the pivot
                while (i <= j &&
                    (itms[j].Attached || comparer.Compare(itms[j], pivot) > 0))
                {
                    --j;
                }

                // Check that the 'lt' is less than the 'gt'
                if (i < j)
                {
                    Swap(itms, i, j, out lAttachments, out rAttachments);
                    changed = true;
                    // After the swap, the block now at i has rAttachments attachments, so i jumps
                    // past it. j moves back by the shift in block sizes. For example, lAttachments
                    // 2 and rAttachments 0 gives j -= 3, because the right-hand block now starts 2
                    // places later and j must step past its head.
                    i += (1 + rAttachments);
                    j -= (1 + lAttachments - rAttachments);
                }
            } // End while

            // j is now the index of the last - 'lt'
            // It is first the smallest of the greaters

            // Determine if the 'New' pivot location has attachments leading it.
            middle = j;
            while (itms[middle].Attached)
            {
                --middle;
            }

            // Check if middle isn't the real pivot
            if( middle != leftBoundary )
            {
                // Swap the 'middle' and its real pivot
                Swap(itms, leftBoundary, middle, out lAttachments, out rAttachments);
                changed = true;
                // The pivot block (lAttachments) and the block at middle (rAttachments) trade
                // places, and the pivot head ends up shifted by the size difference. For example,
                // middle 6, rAttachments 1, lAttachments 3 gives a pivot head at 4.
                middle = middle + rAttachments - lAttachments;
                
            }
            return true;
        }

        /// <summary>
        /// Swaps two item and their attachments
        /// </summary>
        /// <param name="itms"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="lAttachments"></param>
        /// <param name="rAttachments"></param>
        private static void Swap([NotNull] ItemsDoc itms, int left, int right, out int lAttachments, out int rAttachments)
        {
            // Swaps the head items at left and right (left < right), then rearranges their
            // attachments so each set follows its new head. The out values are the original
            // counts, left first.
            lAttachments = itms[left].GetNumAttachments();
            rAttachments = itms[right].GetNumAttachments();

            // Get copies of the swap items 
            // This is the worst possible thing for an ItemDoc to keep doing, as ItemDoc is one of the most complicated docs
            ItemDoc tempLeft = new ItemDoc(itms[left]);
            ItemDoc tempRight = new ItemDoc(itms[right]);

            // assign temps
            itms[right].Assign(new ItemDoc());
            itms[left].Assign(tempRight);
            itms[right].Assign(tempLeft);

            for (int i = 0; i < lAttachments || i < rAttachments; ++i)
            {
                // If i less than both, swap locations
                if (i < lAttachments && i < rAttachments)
                {
                    int subLeft;
                    int subRight;
                    // Attachment pairs that exist on both sides are swapped one by one. Any extra
                    // attachments on the longer side are then moved by position.
                    Swap(itms, left + 1 + i, right + 1 + i, out subLeft, out subRight);
                }
                // if left more roll right
                else if (i < lAttachments)
                {
                    // Left has extra attachments. Each one is moved to just behind the right-hand
                    // head. Every move removes an item ahead of that head, so the head moves one
                    // place left, and d = right + i matches that.
                    int s = left + i + 1;
                    int d = right + i;
                    while (i < lAttachments)
                    {
                        itms[s].MoveToNth((uint)d);
                        ++i;
                    }
                }
                // if right roll left
                else
                {
                    // Right has extra attachments. Each one is moved forward to sit after the
                    // left-hand head. Inserting ahead of the right block pushes it one place
                    // later, so both s and d move forward in step.
                    int s = right + i + 1;
                    int d = left + i + 1;
                    while (i < rAttachments)
                    {
                        itms[s++].MoveToNth((uint)d++);
                        ++i;
                    }
                }
            }
        }
                
        #endregion

        #region 5. Item Query

        /// <summary>
        /// Returns the coverage types, and force to Building if in line item defaults to non building.
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="coverageID"></param>
        /// <param name="subCoverageID"></param>
        /// <returns></returns>
        public bool GetDefaultCoverage(int grpID, out int coverageID, out int subCoverageID)
        {
            GroupingDoc grpDoc;
            // A group ID that is zero or negative, or one that is not found, gives false with both
            // coverage IDs set to 0.
            if (grpID > 0 && Get(grpID, out grpDoc))
            {
                return GetDefaultCoverage(grpDoc, out coverageID, out subCoverageID);
            }
            coverageID = 0;
            subCoverageID = 0;
            return false;
        }

        /// <summary>
        /// Returns the coverage types, and force to Building if in line item defaults to non building.
        /// 
        /// NOTE: This function, as well as most calls to an estimate doc are this, are maintained in this current partial class 
        /// because they require knowledge of the estimate absolute, or database.
        /// </summary>
        /// <param name="grpDoc"></param>
        /// <param name="coverageID"></param>
        /// <param name="subCoverageID"></param>
        /// <returns></returns>
        public bool GetDefaultCoverage(GroupingDoc grpDoc, out int coverageID, out int subCoverageID)
        {
            return TransferItemDoc.GetDefaultCoverageFromGroup(Xm8State, this, grpDoc, out coverageID, out subCoverageID);
        }

        /// <summary>
        /// Removes categories that aren't used anywhere by quantity, labor minimum, item minimum
        /// </summary>
        public void RemoveCategoryIfNotReferenced(string catCode)
        {
            // A category is removed only if it is not null or empty, no sum uses it, no labour
            // minimum uses it, and it exists in Categories. The callback runs only after an actual
            // removal.
            if (String.IsNullOrEmpty(catCode))
                return;

            SumItemDoc sum;
            if (GetFirstSum(catCode, null, null, null, SumType.All, out sum))
                return;

            if (LaborMinimumUsesCategory(catCode))
                return;

            CategoriesDoc categories = Categories;
            CategoryDoc doc;
            if (!categories.Get(catCode, out doc))
                return;

            categories.Remove(doc);
            if (CategoryRemoved != null)
                CategoryRemoved.Invoke(catCode);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="catCode"></param>
        /// <returns></returns>
        private bool LaborMinimumUsesCategory([NotNull] string catCode)
        {
            MinimumsDoc minimums = EmbeddedPL.Minimums;
            MinimumDoc minimum;

            // An empty minimums list means no labour minimum uses the category.
            if (!minimums.GetFirst(out minimum))
                return false;

            do
            {
                if (catCode.Equals(minimum.Category))
                    return true;
            } while (minimums.GetNext(ref minimum));

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private CategoryDoc GetCategoryForTransferItem([NotNull] TransferItemDoc item)
        {
            // A blank or whitespace category code gives null. A code that is not in Categories
            // also gives null.
            if (item.Cat.Trim().Length > 0)
            {
                CategoryDoc doc;
                if (!Categories.Get(item.Cat, out doc))
                    return null;
                return doc;
            }
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CategoryDoc GetCategoryForLinID(int id)
        {
            TransferItemDoc item = TransferItemDoc.Create();
            item.GetFromLinObj(this, id);
            return GetCategoryForTransferItem(item);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private CategoryDoc GetCategoryForSumID(int id)
        {
            TransferItemDoc item = TransferItemDoc.Create();
            item.GetFromSum(this, id);
            return GetCategoryForTransferItem(item);
        }

        /// <summary>
        /// Returns a list of categories which are used for each summary in sumIDs.
        /// Only categories with an associated sum ID will be returned- summaries which are not referenced in sumIDs
        /// will not have their categories returned.
        /// </summary>
        /// <param name="sumIDs"></param>
        /// <returns></returns>
        public CategoriesDoc GetCategoriesForSumIDs([NotNull]List<int> sumIDs)
        {
            CategoriesDoc docs = new CategoriesDoc();
            CategoryDoc temp;

            CategoryDoc category;
            foreach (int sumID in sumIDs)
            {
                category = GetCategoryForSumID(sumID);

                // The result holds each category once, keyed by code, in the order first seen. IDs
                // with no category are skipped.
                if ( category != null && !docs.Get(category.Code, out temp) )
                {
                    docs.Add(category);
                }
            }
            return docs;
        }

        /// <summary>
        /// Returns a list of categories which are used for each line in linIDs.
        /// Only categories with an associated line ID will be returned- lines which are not referenced in linIDs
        /// will not have their categories returned.
        /// </summary>
        /// <param name="linIDs"></param>
        /// <returns></returns>
        public CategoriesDoc GetCategoriesForLinIDs([NotNull]IDRefList linIDs)
        {
            CategoriesDoc docs = new CategoriesDoc();
            CategoryDoc temp;

            CategoryDoc category;
            foreach (int linID in linIDs)
            {
                category = GetCategoryForLinID(linID);

                if (category != null && !docs.Get(category.Code, out temp))
                {
                    docs.Add(category);
                }
            }

            return docs;
        }

        /// <summary>
        /// Returns a list of categories which are used for each line in the marked groups.
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public CategoriesDoc GetCategoriesForMarkedGroups([NotNull]GroupMarks marks)
        {
            CategoriesDoc docs = new CategoriesDoc();
            CategoryDoc temp;

            GroupingDoc grp;
            CategoryDoc category;

            List<int> grpIDs = new List<int>(marks.GetMarkedGrpIDs());
            foreach (int grpID in grpIDs)
            {
                // The result of Get is not used; the null check on grp guards instead.
                Get(grpID, out grp);
                if(grp != null)
                {
                    // Categories are looked up by each item's ID, with duplicates dropped as
                    // above.
                    foreach(ItemDoc item in grp.Items)
                    {
                        category = GetCategoryForLinID(item.ID);

                        if (category != null && !docs.Get(category.Code, out temp))
                        {
                            docs.Add(category);
                        }
                    }
                }
            }

            return docs;
        }

        /// <summary>
        /// Returns a list of line IDs for all lines in the specified groups
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public IDRefList GetLINIdsForMarkedGroups([NotNull]GroupMarks marks)
        {
            IDRefList lineIDs = new IDRefList();

            GroupingDoc grp;
            ItemsDoc items;
            ItemDoc item;
            List<int> grpIDs = new List<int>(marks.GetMarkedGrpIDs());
            foreach (int grpID in grpIDs)
            {
                Get(grpID, out grp);
                if (grp != null)
                {
                    items = grp.Items;
                    // IDs are added in group-mark order and then item order. An item in a group
                    // marked twice would appear twice.
                    items.GetFirst(out item);
                    while (item != null)
                    {
                        lineIDs.Add(item.ID);
                        items.GetNext(ref item);
                    }
                }
            }

            return lineIDs;
        }

        /// <summary>
        /// Returns a list of line IDs which have a specified sum ID in all lines in the specified groups.
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public IDRefList GetLINIdsForSumIDsInMarkedGrps([NotNull]GroupMarks marks, [NotNull]List<int> sumIDs)
        {
            IDRefList lineIDs = new IDRefList();

            GroupingDoc grp;
            ItemsDoc items;
            ItemDoc item;
            ItemSummaryRefDoc sumRef;
            List<int> grpIDs = new List<int>(marks.GetMarkedGrpIDs());
            int sumID;
            foreach (int grpID in grpIDs)
            {
                if (Get(grpID, out grp))
                {
                    items = grp.Items;
                    items.GetFirst(out item);
                    while (item != null)
                    {
                        // Items without a summary reference are skipped.
                        item.GetSummaryRef(out sumRef);
                        if (sumRef != null)
                        {
                            sumID = sumRef.SumRef;
                            if (sumIDs.Contains(sumID))
                            {
                                lineIDs.Add(item.ID);
                            }
                        }
                        items.GetNext(ref item);
                    }
                }
            }

            return lineIDs;
        }

        public IDRefList GetLINIdsForSUMIDsInGrpNoRepeats(int grpID, [NotNull]List<int> sumIDs)
        {
            IDRefList lineIDs = new IDRefList();
            IDRefList previousSUMS = new IDRefList();
            GroupingDoc grp;
            if (Get(grpID, out grp))
            {
                ItemsDoc items;
                ItemDoc item;
                ItemSummaryRefDoc sumRef;
                int sumID;
                items = grp.Items;
                items.GetFirst(out item);
                while (item != null)
                {
                    item.GetSummaryRef(out sumRef);
                    if (sumRef != null)
                    {
                        sumID = sumRef.SumRef;
                        // Only the first line for each wanted sum ID is kept. For example, sumIDs
                        // {7}, with lines 10 and 11 both on sum 7, gives [10]. An unknown grpID
                        // gives an empty list.
                        if (sumIDs.Contains(sumID) && !previousSUMS.Contains(sumID))
                        {
                            lineIDs.Add(item.ID);
                            previousSUMS.Add(sumID);
                        }
                    }
                    items.GetNext(ref item);
                }
            }
            return lineIDs;
        }

        #endregion

        #region 6. Print Misc

        /// <summary>
        /// This function will return a boolean value to indicate that if all of the activities
        /// will be printed out for current estimate.
        /// </summary>
        /// <returns></returns>
        public bool ShouldAllActivitiesPrint()
        {
            bool selectedActOk = Setting.PrintActivities.Select;

            // When the estimate filter option is available, activities are limited only when the
            // filter and activity selection are both on. When it is not available, activity
            // selection alone decides.
            if (Xm8State.IsAvailable(AvailableEnum.OPT_EST_FILTER))
            {
                if (Setting.PrintFilters.FilterSelected && selectedActOk)
                {
                    // In this case, we need to printout only the filtered estimate
                    return false;
                }
                else
                {
                    // In this case, we need to printout each activity of XA/XN file even if
                    // the filtered estimate is selected.
                    return true;
                }
            }
            else
            {
                // In this case, we need to printout all of the XA/XN file
                return !selectedActOk;
            }
        }

        /// <summary>
        /// Indicates whether all of the categories will be printed out for the current estimate.
        /// </summary>
        /// <returns></returns>
        public bool ShouldAllCategoriesPrint()
        {
            bool useEstFilterOk;
            useEstFilterOk = Setting.PrintOpts.UseFullFilter;

            bool selectedCatOk;
            selectedCatOk = Setting.PrintCategories.CategorySelect;

            // Categories are limited when category selection is on and either the full filter is
            // off, or the full filter is on and a filter is selected. In every other case all
            // categories print.
            if ((useEstFilterOk && Setting.PrintFilters.FilterSelected && (selectedCatOk != false)) ||
                (!useEstFilterOk && (selectedCatOk != false)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Indicates whether all of the coverages will be printed out for the current estimate.
        /// </summary>
        /// <param name="isContents"></param>
        /// <returns></returns>
        public bool ShouldAllCoveragesPrint(bool isContents)
        {
            if (Setting.PrintOpts.UseFullFilter)
            {
                // We don't care the filtered estimate selected or not if print contents is selected.
                return (!Setting.PrintFilters.FilterSelected && !isContents) ||
                    !Setting.CoverageTypes.CoverageSelect;
            }
            else
            {
                return !Setting.CoverageTypes.CoverageSelect;
            }
        }

        /// <summary>
        /// This function returns a summary description.  The summary description is stored in the categories
        /// container for that category, consequently this function is handled in this part of the class.
        /// </summary>
        /// <param name="catCode"></param>
        /// <param name="catDesc"></param>
        /// <returns></returns>
        public bool GetCategoryDescription(string catCode, [NotNull]out string catDesc)
        {
            CategoryDoc cat;
            if (Categories.Get(catCode, out cat))
            {
                catDesc = cat.Desc;
                return true;
            }
            // This code gets a fixed resource description when it is not among the estimate's
            // categories. An existing category of that code takes precedence.
            if (catCode == "DMO")
            {
                catDesc = Ixrerio.Data.Res.RS.PRAB_GEN_DMO;
                return true;
            }
            catDesc = string.Empty;
            return false;
        }

        /// <summary>
        /// The category and selection codes that a price list item takes in the estimate; false when the item
        /// gives no category.
        /// </summary>
        public bool GetItemCategorySelection([NotNull] Ixrerio.Data.PLDoc.ItemDoc itemDoc, out string cat, out string sel)
        {
            cat = itemDoc.Category;
            sel = itemDoc.Selector;
            return cat.Length > 0;
        }

        #endregion

        #region Flood Wizard

        /// <summary>
        /// Determines if the PriceList is available.   Often used to determine if 
        /// we should warn the user before updating prices, performing PLFinds, or
        /// calculating line item totals.   It is available if it is not the empty string.
        /// </summary>
        public bool PriceListAvailable
        {
            get
            {
                // An empty price list name is taken to mean no price list.
                if (Prm.PriceList.Length == 0)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        public void UserChangedSalesTaxes()
        {
            // The time is recorded along with the user flag. The UI is only told to mark the
            // estimate changed when it is attached.
            XWDateTime now = new XWDateTime(true, SaveFormat.DateTime);
            Prm.SalesTaxModified = now;
            Prm.SalesTaxModifiedByUser = true;
            if (UIExchange != null)
            {
                UIExchange.EDCommSetChanged();
            }
        }

        public void SetLaborEfficienciesType(Ixrerio.Data.LaborEfficienciesType type)
        {
            Ixrerio.Data.BSCComponentChoice bscChoice = Prm.DefaultBSCChoice;

            foreach (ComponentDoc labComp in Components.ContractorLabComponents)
            {
                // The same rules apply to contractor and homeowner labour. Regional with
                // AppliesToAll is stored as Standard with BSC applied. Regional or Standard with
                // either BSC-applying choice keeps the type and sets BSC. Anything else sets only
                // the type and leaves BscApplies untouched.
                if ((type == Ixrerio.Data.LaborEfficienciesType.Regional) && (bscChoice == Ixrerio.Data.BSCComponentChoice.Yes))
                {
                    labComp.LaborEfficiency = Ixrerio.Data.LaborEfficienciesType.Standard;
                    labComp.BscApplies = true;
                }
                else if ((type == Ixrerio.Data.LaborEfficienciesType.Regional || type == Ixrerio.Data.LaborEfficienciesType.Standard) &&
                         (bscChoice == Ixrerio.Data.BSCComponentChoice.ApplyToAllNonBsc || bscChoice == Ixrerio.Data.BSCComponentChoice.Yes))
                {
                    labComp.LaborEfficiency = type;
                    labComp.BscApplies = true;
                }
                else
                {
                    labComp.LaborEfficiency = type;
                }
            }

            foreach (ComponentDoc labComp in Components.HomeownerLabComponents)
            {
                if ((type == Ixrerio.Data.LaborEfficienciesType.Regional) && (bscChoice == Ixrerio.Data.BSCComponentChoice.Yes))
                {
                    labComp.LaborEfficiency = Ixrerio.Data.LaborEfficienciesType.Standard;
                    labComp.BscApplies = true;
                }
                else if ((type == Ixrerio.Data.LaborEfficienciesType.Regional || type == Ixrerio.Data.LaborEfficienciesType.Standard) &&
                         (bscChoice == Ixrerio.Data.BSCComponentChoice.ApplyToAllNonBsc || bscChoice == Ixrerio.Data.BSCComponentChoice.Yes))
                {
                    labComp.LaborEfficiency = type;
                    labComp.BscApplies = true;
                }
                else
                {
                    labComp.LaborEfficiency = type;
                }
            }

            // The estimate-level value is set to the requested type even when components were
            // forced to Standard.
            Prm.LaborEfficienciesTypeValue = type;

            // Items are repriced only after every component and the estimate value are updated, so
            // prices reflect the new efficiencies.
            RepriceItemsFromComponent(-1); // recalc from all components

            if (UIExchange != null)
            {
                UIExchange.EDCommLabEffChanged();
            }
        }

        public void LaborCmpBSCChanged(int cmpID)   // cmpID == -1, recalc from all components. 
        {
            RepriceItemsFromComponent(cmpID);
            if (UIExchange != null)
            {
                UIExchange.EDCommLabEffChanged();
            }
            // When line item prices change, it doesn't affect the Minimum Pricing Setting, only the labor efficiency 
            GenerateQuickLookup();
        }
    }
}
