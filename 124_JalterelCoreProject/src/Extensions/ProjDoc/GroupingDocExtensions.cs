using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Constant declarations for the grouping document
    /// </summary>
    public class GroupingDocConstants
    {
        #region constants

        /// <summary>
        /// string to prepend to grouping IDs
        /// </summary>
        public const string ID_PREFIX = "GRP";

        /// <summary>
        /// maximum allowed recursion level of groupings, root group starts at level 1.
        /// </summary>
        public const int MAX_DEPTH = 6;

        /// <summary>
        /// Default Max Check condition. used to force the internal to use
        /// the price list value for tax, overhead and profit maximums
        /// </summary>
        public const int USE_PL_DEFAULT = -1;

        /// <summary>
        /// used to force the last used coverage (stored in the Project Defaults) to be
        /// used instead of the pre-defined coverage in the pricelist.
        /// </summary>
        public const int USE_LAST_USED_COV = -2;

        #endregion constants
    }

    /// <summary>
    /// Tree helpers for room and area groupings. Parent lookups go through the project, because a
    /// grouping holds no link to its parent.
    /// </summary>
    public static class GroupingDocExtensions
    {
        #region instance methods

        /// <summary>
        /// returns the full ID of this grouping, including the prefix (GRP)
        /// </summary>
        public static string GetFullID(this IGroupingDoc doc)
        {
            return GroupingDocConstants.ID_PREFIX + doc.ID;
        }

        /// <summary>
        /// gets the doc that represents the sibling directly before this doc, if any.
        /// </summary>
        public static bool GetPrevSibling(this IGroupingDoc doc, IProjectDoc project, out IGroupingDoc doc2)
        {
            doc2 = null;
            IGroupingDoc parent;
            // A grouping with no parent, such as the root, has no siblings.
            if (!project.GetParentOfGroupingDoc(doc, out parent))
            {
                return false;
            }

            var index = parent.GroupingItems.IndexOf(doc);

            // Index 0 has no previous sibling, and -1 means doc was not found under its parent.
            if (index > 0)
            {
                doc2 = parent.GroupingItems.ElementAtOrDefault(index - 1);
                if (doc2 != null)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// gets the doc that represents the sibling directly after this doc, if any.
        /// </summary>
        public static bool GetNextSibling(this IGroupingDoc doc, IProjectDoc project, out IGroupingDoc doc2)
        {
            doc2 = null;
            IGroupingDoc parent;
            if (!project.GetParentOfGroupingDoc(doc, out parent))
            {
                return false;
            }

            var index = parent.GroupingItems.IndexOf(doc);

            // If doc is not among its parent's items the index is -1. The lookup at 0 then returns
            // the first child, so the -1 check below is what prevents a false match.
            doc2 = parent.GroupingItems.ElementAtOrDefault(index + 1);
            if (index == -1 || doc2 == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// gets the recursion level of this doc. Only rooms are checked here, so rooms
        /// live at level 2 and global modifiers at level 3, etc.
        /// </summary>
        public static int Level(this IGroupingDoc doc, IProjectDoc project)
        {
            // The root is level 1 and each parent found adds one. A room directly under the root
            // is level 2.
            var res = 1;
            IGroupingDoc parent;
            if (project.GetParentOfGroupingDoc(doc, out parent))
            {
                res++;
                // The out parameter is reused, so the walk climbs one ancestor per pass until the
                // root is reached.
                while (project.GetParentOfGroupingDoc(parent, out parent))
                {
                    res++;
                }
            }
            return res;
        }

        /// <summary>
        /// Used to get the full path of the Grouping item for display in the
        /// selection dialog for Tasks
        /// </summary>
        public static string GetFullPath(this IGroupingDoc doc, IProjectDoc project)
        {
            IGroupingDoc parent;
            // The root returns an empty string, so its own Desc never appears. Paths start at the
            // level-2 item, for example "Kitchen/Pantry".
            if (project.GetParentOfGroupingDoc(doc, out parent))
            {
                string path = GetFullPath(parent, project);
                if (String.IsNullOrEmpty(path))
                {
                    return doc.Desc;
                }
                else
                {
                    return path + "/" + doc.Desc;
                }
            }
            return "";
        }

        /// <summary>
        /// Used to get the full path of the Grouping item for display in the
        /// selection dialog for Tasks
        /// </summary>
        public static string FullTranslatedPath(this IGroupingDoc doc, IProjectDoc project,ITranslator translator)
        {
            IGroupingDoc parent;
            if (project.GetParentOfGroupingDoc(doc, out parent))
            {
                string path = FullTranslatedPath(parent, project,translator);
                // Each description is translated before it is joined. Otherwise this matches
                // GetFullPath.
                var displayName = translator.GrpDescToDisplay(doc.Desc);
                if (String.IsNullOrEmpty(path))
                {
                    return displayName;
                }
                else
                {
                    return path + "/" + displayName;
                }
            }
            return "";
        }

        /// <summary>
        /// gets the Global path of this doc, by checking recursively up to level 2.
        /// </summary>
        public static string Path(this IGroupingDoc doc, IProjectDoc project)
        {
            // Builds the path from ancestor codes only, nearest parent last. Doc's own code is
            // left out, and so is any ancestor with an empty code, for example "A - B".
            string path = string.Empty;
            IGroupingDoc parent;
            if (project.GetParentOfGroupingDoc(doc, out parent))
            {
                // The nearest parent's code is used even if it is empty. Empty codes are skipped
                // only for the higher ancestors.
                path = parent.Code;
                while (project.GetParentOfGroupingDoc(parent, out parent))
                {
                    if (parent.Code.Length > 0)
                    {
                        path = path.Insert(0, string.Format("{0} - ", parent.Code));
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// returns the recursive depth of this group, with 1 meaning no subgroups.
        /// </summary>
        public static int GroupSubtreeDepth(this IGroupingDoc doc)
        {
            // A grouping with no children is depth 1, and each level of children adds 1. Compare
            // this with MAX_DEPTH when nesting.
            int res = 1;
            foreach (var child in doc.GroupingItems)
            {
                int childSubtreeDepth = child.GroupSubtreeDepth();
                res = Math.Max(res, 1 + childSubtreeDepth);
            }
            return res;
        }

        /// <summary>
        /// Copies information from one grouping doc to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IGroupingDoc source, IGroupingDoc dest)
        {
            // Dimensions, items and variables are copied into dest's existing nested docs, which
            // must already exist.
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

            // Child groupings are rebuilt through dest's own factory and copied recursively. This
            // deep copies the whole subtree, including IDs.
            dest.GroupingItems.Clear();
            foreach (IGroupingDoc item in source.GroupingItems)
            {
                var itemDoc = dest.CreateGroupingItem();
                item.CopyTo(itemDoc);
                dest.GroupingItems.Add(itemDoc);
            }
        }

        /// <summary>
        /// Inserts the child grouping into the doc, above the specified group. If the group 
        /// is not found, the child is simply appended as the last child in the document.
        /// </summary>
        public static void AddBefore(this IGroupingDoc parent, IGroupingDoc appendBeforeDoc, IGroupingDoc doc)
        {
            // If appendBeforeDoc is null or not a child, the index is -1 and the child is
            // appended instead.
            var index = appendBeforeDoc == null ? -1 : parent.GroupingItems.IndexOf(appendBeforeDoc);
            if (index < 0)
            {
                parent.GroupingItems.Add(doc);
                return;
            }
            parent.GroupingItems.Insert(index, doc);
        }

        /// <summary>
        /// Inserts the child grouping into the doc, below the specified group. If the group 
        /// is not found, the child is simply appended as the first child in the document.
        /// </summary>
        public static void AddAfter(this IGroupingDoc parent, IGroupingDoc appendAfterDoc, IGroupingDoc doc)
        {
            if (appendAfterDoc == null)
            {
                // A null anchor inserts at the front. A missing non-null anchor gives index -1 +
                // 1, which is also the front.
                parent.GroupingItems.Insert(0, doc);
                return;
            }

            var index = parent.GroupingItems.IndexOf(appendAfterDoc);
            parent.GroupingItems.Insert(index + 1, doc);
        }

        /// <summary>
        /// remove the specified child grouping using its code. Simply does nothing if the child is not found
        /// </summary>
        public static void Remove(this IGroupingDoc doc, string code)
        {
            IGroupingDoc child;
            // Only the first direct child with a matching code is removed. Deeper descendants are
            // not searched.
            if (doc.GetFromCode(code, out child))
            {
                doc.GroupingItems.Remove(child);
            }
        }

        /// <summary>
        /// searches only direct children of this doc, without recursion, and returns
        /// the child grouping matching the specified code. A return value of false indicates
        /// the child was not found, but processing could continue.
        /// </summary>
        public static bool GetFromCode(this IGroupingDoc doc, string code, out IGroupingDoc doc2)
        {
            foreach (IGroupingDoc child in doc.GroupingItems)
            {
                // Codes are compared exactly, by ordinal and case sensitive comparison.
                if (child.Code == code)
                {
                    doc2 = child;
                    return true;
                }
            }
            doc2 = null;
            return false;
        }
        /// <summary>
        /// Only sets the cached flag. It does not check the sketch.
        /// </summary>
        public static void SetIsSketchRoom(this IGroupingDoc doc, bool isRoom)
        {
            doc.SketchRoomCachedAttribute = isRoom;
        }

        /// <summary>
        /// determines whether this group or any of its child groupings contain one or more ItemDocs
        /// that contain photos.
        /// </summary>
        public static bool ItemImagesExist(this IGroupingDoc doc)
        {
            // Checks this grouping's own items first, then recurses into each child and stops at
            // the first hit.
            if (doc.Items.ItemImagesExist())
            {
                return true;
            }
            foreach (var grouping in doc.GroupingItems)
            {
                if (grouping.ItemImagesExist())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the recursive count of a grouping document - i.e. the root document plus all of its
        /// children, grand children, etc
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static int GetRecursiveCount(this IGroupingDoc doc)
        {
            // Counts this grouping itself as 1, so a grouping with no children gives 1.
            int count = 1;
            foreach (IGroupingDoc childGroup in doc.GroupingItems)
            {
                count += childGroup.GetRecursiveCount();
            }

            return count;
        }

        /// <summary>
        /// Gets the recursive count of a grouping document's subrooms - i.e. the root document plus all of its
        /// children, grand children, etc
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static int GetRecursiveCountSubrooms(this IGroupingDoc doc)
        {
            // Counts dimension items, not groupings. A tree whose groupings have no dim items
            // gives 0.
            int count = doc.Dim.Items.Count;
            foreach (IGroupingDoc childGroup in doc.GroupingItems)
            {
                count += childGroup.GetRecursiveCountSubrooms();
            }

            return count;
        }
        /// <summary>
        /// True only if at least one item exists and every item is a note. An empty grouping gives
        /// false.
        /// </summary>
        public static bool OnlyContainsUnattachedNotes(this IGroupingDoc doc)
        {
            bool hasNote = false;
            foreach (var I in doc.Items.Items)
            {
                if (I.Type != ItemDocType.Note)
                    return false;
                hasNote = true;
            }
            return hasNote;
        }

        #endregion instance methods
    }
}
