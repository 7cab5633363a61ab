/*
 * Works with a project's grouping tree, in which each grouping holds child groupings in
 * GroupingItems. Level climbs upward through the project's parent lookup, while GroupSubtreeDepth
 * and CopyTo recurse downward through the children, so their cost grows with the tree. The
 * insertion helpers place a child relative to a sibling, and GetFromCode searches direct children
 * only.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class GroupingDocExtensions
    {
        public static string GetFullID(this IGroupingDoc doc)
        {
            return "GRP" + doc.ID;
        }

        /// <summary>
        /// Counts the node itself plus each ancestor: a top-level grouping gives 1, its child 2 and
        /// a grandchild 3. The loop uses parentGrouping as both the input and the output of each
        /// lookup.
        /// </summary>
        public static int Level(this IGroupingDoc doc, IProjectDoc project)
        {
            int ret = 1;

            IGroupingDoc parentGrouping;

            if (project.GetParentOfGroupingDoc(doc, out parentGrouping))
            {
                ret++;

                while (project.GetParentOfGroupingDoc(parentGrouping, out parentGrouping))
                {
                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gives the height of the subtree counting this node: a leaf gives 1, and a node whose
        /// deepest child is a leaf gives 2.
        /// </summary>
        public static int GroupSubtreeDepth(this IGroupingDoc doc)
        {
            int maxDepth = 1;

            foreach (IGroupingDoc child in doc.GroupingItems)
            {
                int childDepth = child.GroupSubtreeDepth();

                maxDepth = Math.Max(maxDepth, 1 + childDepth);
            }

            return maxDepth;
        }

        /// <summary>
        /// Nested blocks are copied into the destination's existing objects, then scalars including
        /// ID are assigned, then the children are cleared and rebuilt recursively so nothing is
        /// appended onto old children.
        /// </summary>
        public static void CopyTo(this IGroupingDoc source, IGroupingDoc dest)
        {
            source.Dim.CopyTo(dest.Dim);
            source.Items.CopyTo(dest.Items);
            source.XpertVars.CopyTo(dest.XpertVars);
            dest.Type = source.Type;
            dest.FilterExcluded = source.FilterExcluded;
            dest.Source = source.Source;
            dest.SketchRoomCachedAttribute = source.SketchRoomCachedAttribute;
            dest.ID = source.ID;
            dest.Expanded = source.Expanded;
            dest.Code = source.Code;
            dest.Desc = source.Desc;
            dest.CoverageID = source.CoverageID;
            dest.SubcoverageID = source.SubcoverageID;

            dest.GroupingItems.Clear();
            foreach (var srcGrp in source.GroupingItems)
            {
                var groupingItem = dest.CreateGroupingItem();
                srcGrp.CopyTo(groupingItem);
                dest.GroupingItems.Add(groupingItem);
            }
        }

        /// <summary>
        /// A null sibling appends doc at the end; otherwise doc takes the sibling's index and
        /// pushes the sibling one place right.
        /// </summary>
        public static void AddBefore(this IGroupingDoc parent, IGroupingDoc appendBeforeDoc, IGroupingDoc doc)
        {
            if (appendBeforeDoc == null)
            {
                parent.GroupingItems.Add(doc);
                return;
            }

            // Add before the specified doc
            var srcIndex = parent.GroupingItems.IndexOf(appendBeforeDoc);
            parent.GroupingItems.Insert(srcIndex, doc);
        }

        /// <summary>
        /// A null sibling inserts doc at the front, the reverse of AddBefore; otherwise doc goes
        /// right after the sibling, so a sibling at index 2 puts doc at 3.
        /// </summary>
        public static void AddAfter(this IGroupingDoc parent, IGroupingDoc appendAfterDoc, IGroupingDoc doc)
        {
            if (appendAfterDoc == null)
            {
                parent.GroupingItems.Insert(0, doc);
                return;
            }

            // Add after the specified doc
            var srcIndex = parent.GroupingItems.IndexOf(appendAfterDoc);
            parent.GroupingItems.Insert(srcIndex + 1, doc);
        }

        public static bool GetFromCode(this IGroupingDoc doc, string code, out IGroupingDoc doc2)
        {
            foreach (IGroupingDoc  grpDoc2  in doc.GroupingItems)
            {
                if (grpDoc2.Code == code)
                {
                    doc2 = grpDoc2;
                    return true;
                }
            }

            doc2 = null;

            return false;
        }

        public static void SetIsSketchRoom(this IGroupingDoc doc, bool isRoom)
        {
            doc.SketchRoomCachedAttribute = isRoom;
        }
    }
}
