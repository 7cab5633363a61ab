/*
 * Keeps the estimate's tree of groups consistent as groups are navigated, added, deleted, renamed,
 * moved and regrouped. Most public operations look groups up by ID through Get, change parent and
 * child links on GroupingDoc, mirror the change in SketchDocument for groups whose Source is not
 * List, and call _uiExchange.EDCommGroupingStructModified when _uiExchange is set. The two
 * MoveGroup overloads share PrepareForMove for lookups and legality checks, and
 * RenameGroupInPreparationForMove for making codes unique, before any link changes. Mark-driven
 * work such as FindParentOfNewGroup, GroupRooms and GetDisabledMarks walks the tree recursively
 * against a GroupMarks set.
 */
using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Trail;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Returns the group shown just before thisID. If thisID has a previous sibling, the result
        /// is that sibling's deepest last descendant; otherwise the parent chain is searched.
        /// Example, with root R holding A(A1,A2) and B(B1), and assuming R has no parent or
        /// sibling: B gives A2; B1 has no previous sibling, so B's previous sibling A is used,
        /// which also gives A2; A1 climbs to A and then to R and gives 0. An unknown thisID also
        /// gives 0.
        /// </summary>
        public int GetPrevGrp(int thisID)
        {
            GroupingDoc grp;
            if (!Get(thisID, out grp)) return 0;
            GroupingDoc prevGrp;
            if (grp.GetPrevSibling(out prevGrp))
            {
                GroupingDoc lastChild;
                if (prevGrp.GetLast(out lastChild))
                {
                    return GetPrevGrpFromChild(lastChild);
                }
                else
                {
                    return prevGrp.ID;
                }
            }
            else
            {
                return GetPrevGrpFromParent(grp);
            }
        }

        /// <summary>
        /// Follows last children downward until it reaches a group with no children and returns
        /// that group's ID. A group with no children returns its own ID.
        /// </summary>
        private static int GetPrevGrpFromChild([NotNull] GroupingDoc grp)
        {
            GroupingDoc lastChild;
            if (grp.GetLast(out lastChild))
            {
                return GetPrevGrpFromChild(lastChild);
            }
            else
            {
                return grp.ID;
            }
        }

        /// <summary>
        /// Climbs past each ancestor that has no previous sibling. The first ancestor that has one
        /// yields that sibling's deepest last descendant, or the sibling itself if it has no
        /// children. Reaching a group with no parent gives 0. The parent itself is never returned.
        /// </summary>
        private static int GetPrevGrpFromParent([NotNull] GroupingDoc grp)
        {
            GroupingDoc parent;
            if (!grp.GetGroupParent(out parent)) return 0;
            GroupingDoc prevParentSibling;
            if (!parent.GetPrevSibling(out prevParentSibling)) return GetPrevGrpFromParent(parent);
            GroupingDoc prevParentSiblingLastChild;
            if (prevParentSibling.GetLast(out prevParentSiblingLastChild))
            {
                return GetPrevGrpFromChild(prevParentSiblingLastChild);
            }
            else
            {
                return prevParentSibling.ID;
            }
        }

        /// <summary>
        /// Returns true when any marked group has an ancestor whose ID is in idArray, meaning a
        /// mark lies somewhere below one of the listed groups. Each marked group's chain is walked
        /// to the top, and the top is tested once with parentID 0 before the loop breaks.
        /// </summary>
        private bool HasMarkedDescendant([NotNull] GroupMarks grpMarks, [NotNull] List<int> idArray)
        {
            int count = idArray.Count;

            var length = grpMarks.Count;
            for (int iGrp = 0; iGrp < length; ++iGrp)
            {
                int id = grpMarks[iGrp];
                GroupingDoc grpDoc;
                Get(id, out grpDoc);
                for (; ; )
                {
                    GroupingDoc parent;
                    int parentID = 0;
                    if (grpDoc.GetGroupParent(out parent))
                    {
                        parentID = parent.ID;
                    }
                    for (int i = 0; i < count; ++i)
                    {
                        if (parentID == (int)idArray[i]) return true;
                    }
                    if (parentID == 0) break;
                    // Repoints grpDoc at its parent, so the next pass tests one level higher.
                    grpDoc.CloneReferenceFrom(parent);
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at direct children. Marks deeper in the subtree are not seen here.
        /// </summary>
        private static bool HasMarkedChild([NotNull] GroupMarks grpMarks, [NotNull] GroupingDoc grp)
        {
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    if (grpMarks.IsMarked(child.ID)) return true;
                } while (grp.GetNext(ref child));
            }
            return false;
        }

        /// <summary>
        /// Finds the group under which the marked groups could be wrapped in a new group. A group
        /// with a directly marked child is the candidate. It fails if a marked child's subtree
        /// already reaches GroupingDoc.MaxDepth, or if another mark sits below one of its unmarked
        /// children. Otherwise each child subtree is searched, and only one subtree may report a
        /// parent. Example: marks on two children of A and nothing under sibling B give true with
        /// foundID = A; marks found under both A and B give false.
        /// </summary>
        public bool FindParentOfNewGroup([NotNull] GroupMarks grpMarks, int parentID, out int foundID)
        {
            foundID = 0;

            GroupingDoc parent;
            if (!Get(parentID, out parent)) return false;

            if (HasMarkedChild(grpMarks, parent))
            {
                // Find marked and unmarked children
                var idList = new List<int>();
                // foundID is set before the checks below, so a caller in the recursion sees this
                // candidate even when false is returned. That lets a second marked subtree be
                // detected.
                foundID = parentID;
                GroupingDoc child;
                if (parent.GetFirst(out child))
                {
                    do
                    {
                        int childID = child.ID;
                        if (!grpMarks.IsMarked(childID)) idList.Add(childID);
                        else
                            if (MaxDepth(child) >= GroupingDoc.MaxDepth) return false;
                    } while (parent.GetNext(ref child));
                }

                // See if one of its offical children are up the line
                if (HasMarkedDescendant(grpMarks, idList)) return false;
                return true;
            }

            // No direct child of this group is marked, so each child subtree is searched for the
            // candidate.
            bool found = false;
            GroupingDoc child2;
            if (parent.GetFirst(out child2))
            {
                foundID = 0;
                do
                {
                    int childID = child2.ID;
                    int childFoundId;
                    if (FindParentOfNewGroup(grpMarks, childID, out childFoundId)) found = true;
                    if (childFoundId != 0)
                    {
                        // A second subtree reporting a candidate means the marks are spread across
                        // branches, so no single parent fits.
                        if (foundID != 0) return false;
                        foundID = childFoundId;
                    }
                } while (parent.GetNext(ref child2));
            }
            return found;
        }

        /// <summary>
        /// Collects the path from grpID upward, leaf first. Each group that has a parent adds its
        /// translated description when useDesc is set and the description is non-empty; otherwise
        /// it adds its code. The group with no parent adds Info.ProjCode. An unknown grpID leaves
        /// the list empty.
        /// </summary>
        private void BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, out List<string> grpPath)
        {
            grpPath = new List<string>();

            GroupingDoc grp;
            if (!Get(grpID, out grp)) return;
            for (; ; )
            {
                GroupingDoc parent;
                if (!grp.GetGroupParent(out parent))
                {
                    // The root's ProjCode is skipped when includeRootGrp is false, but only if
                    // something was already collected. A path for the root itself therefore still
                    // holds ProjCode.
                    if (!includeRootGrp && grpPath.Count != 0) break;
                    grpPath.Add(Info.ProjCode);
                    return;
                }

                string desc = "";
                if (useDesc)
                {
                    desc = grp.Desc;
                    desc = Translator.GrpDescToDisplay(desc); // maybe company header: use translation
                    if (desc.Length > 0) grpPath.Add(desc);
                }

                // Also reached when useDesc is false, because desc then stays empty, so the code
                // stands in for the description.
                if (desc.Length == 0)
                {
                    var code = grp.Code;
                    grpPath.Add(code);
                }

                grp = parent;
            }
        }

        /// <summary>
        /// Uses GROUP_PATH_DELIMITER as the separator.
        /// </summary>
        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp)
        {
            return BuildGroupPath(grpID, useDesc, includeRootGrp, GROUP_PATH_DELIMITER);
        }

        /// <summary>
        /// Reverses the leaf-first list into root-first order and joins it with the delimiter, with
        /// none at either end. Example: ["Kitchen", "Level1", "P1"] with "/" becomes
        /// "P1/Level1/Kitchen". An empty list gives "".
        /// </summary>
        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, string delimiter)
        {
            List<string> grpPath;
            BuildGroupPath(grpID, useDesc, includeRootGrp, out grpPath);

            string buildPath = "";

            for (int iPath = grpPath.Count - 1; iPath >= 0; --iPath)
            {
                buildPath += grpPath[iPath];
                if (iPath > 0) buildPath += delimiter;
            }
            return buildPath;
        }

        /// <summary>
        /// Starts from RootGroup, so the root is included when it matches.
        /// </summary>
        public List<int> GetGroupIDs(string description)
        {
            var grpIDs = new List<int>();
            GroupingDoc root = this.RootGroup;
            GetGroupIDs(root, grpIDs, description);
            return grpIDs;
        }

        /// <summary>
        /// Pre-order walk: a group's ID is added before its children's IDs. A null description
        /// collects every group; any other value matches Desc exactly.
        /// </summary>
        private static void GetGroupIDs([NotNull] GroupingDoc grp, [NotNull] List<int> grps, string description)
        {
            if (description != null)
            {
                if (grp.Desc == description) grps.Add(grp.ID);
            }
            else
            {
                grps.Add(grp.ID);
            }
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    GetGroupIDs(child, grps, description);
                } while (grp.GetNext(ref child));
            }
        }

        /// <summary>
        /// Defaults to moving the children up into the deleted group's place.
        /// </summary>
        public bool DeleteGroup(int grpID)
        {
            return DeleteGroup(grpID, true);
        }

        /// <summary>
        /// Returns false for an unknown ID. The sketch element is extracted before anything
        /// changes, so the tab updates later see the group as it was.
        /// </summary>
        public bool DeleteGroup(int grpID, bool slideChildren)
        {
            if (Get(grpID, out GroupingDoc grp) == false)
                return false;

            var element = new Sketch.CoreInterface.GroupingElement();
            SketchHost.ExtractElement(grp.ID, ref element);
            return DeleteGroup(grp, slideChildren, element);
        }

        /// <summary>
        /// Always moves the children up, with the element taken from the group's current state.
        /// </summary>
        public bool DeleteGroup([NotNull] GroupingDoc grp)
        {
            var element = new Sketch.CoreInterface.GroupingElement();
            SketchHost.ExtractElement(grp.ID, ref element);
            return DeleteGroup(grp, true, element);
        }

        /// <summary>
        /// This version of DeleteGroup allows you to specify the Sketch Element.
        /// This is necessary in Drag & Drop grid operations because the 
        /// GroupingElement must be fully determined before the grouping is
        /// moved or deleted so that the remap can properly know if the DocType
        /// and Level tabs need updating.
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="slideChildren"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool DeleteGroup([NotNull] GroupingDoc grp, bool slideChildren, Sketch.CoreInterface.GroupingElement element)
        {
            // Image filters that point at this group's FullID are cleared. This runs before the
            // parent check below.
            ProjImageDoc img;
            if (base.Images.GetFirst(out img))
            {
                do
                {
                    if (img.FilterID == grp.FullID)
                        img.FilterID = "";
                } while (base.Images.GetNext(ref img));
            }

            // A group with no parent cannot be deleted, so deleting the root returns false.
            if (!grp.GetGroupParent(out var parent)) return false;

            var sketchHost = this.SketchHost;

            // Repeatedly takes the first child and inserts it before grp under grp's parent, so
            // the children keep their order in grp's place. A new GroupingDoc is built from each
            // child before the child is removed, and that new object is the one added to the
            // parent.
            if (slideChildren)
            {
                GroupingDoc child;
                while (grp.GetFirst(out child))
                {
                    var childDoc = new GroupingDoc(child);
                    // A child whose code equals grp's code is not renamed: the check would find
                    // grp itself, and grp is about to leave the parent.
                    if (childDoc.Code != grp.Code)
                    {
                        // If this code duplicates a code that is greater than it, then increment the string.
                        while (GrpChildExists(parent, childDoc.Code) != 0)
                        {
                            var oldCode = childDoc.Code;
                            childDoc.Code = IncrementGroupCode(oldCode);
                        }
                    }
                    grp.Remove(child);

                    parent.AddBefore(grp, childDoc);

                    // Only groups not sourced from List are mirrored in the sketch. The parent and
                    // code are updated there, and the returned status decides whether the doc-type
                    // tab or the level tab is refreshed, using the element of the group being
                    // deleted.
                    if (childDoc.Source != GroupingSource.List)
                    {
                        var changedGrp = new Sketch.CoreInterface.GroupingElement { ID = childDoc.ID, ParentID = parent.ID, Code = childDoc.Code, GroupType = (int)childDoc.Type };

                        SketchDocument.UpdateGroupParent(changedGrp);

                        var updateStatus = SketchDocument.RenameGroupingElement(changedGrp);
                        //updating DocType and Level tab... only when needed
                        if (sketchHost.Workspace != null)
                        {
                            if (updateStatus == Sketch.CoreEnumerations.Status.DocTabNeedsUpdate)
                                sketchHost.Workspace.UpdateDocTab(element);
                            else if (updateStatus == Sketch.CoreEnumerations.Status.LevelTabNeedsUpdate)
                                sketchHost.Workspace.UpdateLevelTab(element);

                            sketchHost.Workspace.ClientModifiedSketch();
                        }
                    }
                }
            }
            else
            {
                // Without sliding, each child is deleted recursively and no child is moved up, so
                // the whole subtree goes. The next sibling is fetched into scanner before the
                // child is deleted, so the loop can continue from it.
                GroupingDoc child;
                if (grp.GetFirst(out child))
                {
                    GroupingDoc scanner = null;
                    do
                    {
                        var moreChildren = grp.GetNext(child, out scanner);
                        var childElement = new Sketch.CoreInterface.GroupingElement();
                        sketchHost.ExtractElement(child.ID, ref childElement);
                        DeleteGroup(child, false, childElement);

                        if (!moreChildren) break;
                        child.CloneReferenceFrom(scanner);
                    } while (true);
                }
            }
            {
                // The ID is kept in a local because it is still needed after grp is removed from
                // the tree.
                int id = grp.ID;
                DeleteLineItems(grp.ID, true, false);

                // Don't attempt to delete this grouping from sketch during Total or we will lock Xact.
                if (!sketchHost.DeleteFromSketch && !BuildType.IsEldaVio)
                {
                    //because we are deleting the object we no longer need to send the 'deleted' events. plus there's a possibility that the thread receives it after the events over the deleted object
                    sketchHost.DeleteFromSketch = true;
                    // The element is extracted again here, after any children were moved out.
                    var withBlock = new Sketch.CoreInterface.GroupingElement();
                    sketchHost.ExtractElement(grp, ref withBlock);
                    SketchDocument.DeleteGroupingElement(withBlock);
                    sketchHost.DeleteFromSketch = false;

                    if (sketchHost.Workspace != null)
                        sketchHost.Workspace.ClientModifiedSketch();
                }
                // The group is detached only after its line items and its sketch element are gone.
                parent.Remove(grp);
                if (_uiExchange != null)
                    _uiExchange.EDCommGroupingStructModified();

                QuickLookup.RemoveGroupingItem(id);

                // Unmark Any Marks
                if (EstItemsGroupMarks.IsMarked(id))
                {
                    EstItemsGroupMarks.Unmark(id);
                    if (EstItemsGroupMarks.Count == 0) EstItemsGroupMarks.Mark(parent.ID);
                }

                return true;
            }
        }

        /// <summary>
        /// A null code or desc, or GroupingType.Unknown, leaves that field unchanged. A new code is
        /// checked against the parent's other children, and a clash sets duplicate and returns
        /// false. Changes are applied first to a copy that SketchRename must accept, and only then
        /// written to grp, so a rejected rename leaves grp untouched. Dimensioning is refreshed as
        /// well as the structure.
        /// </summary>
        public bool ModifyGrp(int grpID, string code, string desc, GroupingType type, out bool duplicate)
        {
            duplicate = false;

            GroupingDoc grp;
            if (!Get(grpID, out grp)) return false;

            GroupingDoc parent;
            if (code != null && code != grp.Code)
            {
                // Only check if the parent exists if changing the code!
                if (!grp.GetGroupParent(out parent)) return false;
                if (GrpChildExists(parent, code) != 0)
                {
                    duplicate = true;
                    return false;
                }
            }
            else if (desc == null || desc == grp.Desc)
            {
                // Reached when code is null or equal to the current code and desc brings no
                // change. Example: ModifyGrp(id, null, null, GroupingType.Unknown, out d) returns
                // false with d false.
                if (type == GroupingType.Unknown || type == grp.Type) return false; // No code . No desc. No type. No nuthin'.
            }

            var grpCopy = new GroupingDoc(grp);
            if (code != null) grpCopy.Code = code;
            if (desc != null) grpCopy.Desc = desc;
            if (type != GroupingType.Unknown) grpCopy.Type = type;

            if (!SketchRename(grpCopy))
                return false;

            if (code != null) grp.Code = code;
            if (desc != null) grp.Desc = desc;
            if (type != GroupingType.Unknown) grp.Type = type;

            if (_uiExchange != null)
            {
                _uiExchange.EDCommGroupingStructModified();
                _uiExchange.EDCommRefreshDimensioning();
            }

            return true;
        }

        /// <summary>
        /// Differs from ModifyGrp in four ways. Any non-null code is checked, but a match on grp's
        /// own ID is not a duplicate. Empty strings never overwrite the code or desc. CoverageID
        /// and SubcoverageID are always written. The no-change test also requires both coverage
        /// values to be equal.
        /// </summary>
        public bool ModifyGroup(
            [NotNull] GroupingDoc grp,
            string code,
            string desc,
            GroupingType type,
            int covID,
            int subCovID,
            out bool duplicate)
        {
            duplicate = false;

            int grpID;

            GroupingDoc parent;
            if (code != null)
            {
                // Only check if the parent exists if changing the code!
                if (!grp.GetGroupParent(out parent)) return false;
                // Example: passing grp's current code finds grp.ID itself, which is allowed.
                grpID = GrpChildExists(parent, code);
                if (grpID != 0 && grpID != grp.ID)
                {
                    duplicate = true;
                    return false;
                }
            }
            else if (desc == null || desc == grp.Desc)
            {
                if (type == GroupingType.Unknown || type == grp.Type)
                {
                    if (covID == grp.CoverageID && subCovID == grp.SubcoverageID)
                        return false; // No code . No desc. No type. No nuthin'.
                }
            }

            var grpCopy = new GroupingDoc(grp);
            if (!String.IsNullOrEmpty(code)) grpCopy.Code = code;
            if (!String.IsNullOrEmpty(desc)) grpCopy.Desc = desc;
            if (type != GroupingType.Unknown) grpCopy.Type = type;
            grpCopy.CoverageID = covID;
            grpCopy.SubcoverageID = subCovID;

            if (!SketchRename(grpCopy))
                return false;

            if (!String.IsNullOrEmpty(code)) grp.Code = code;
            if (!String.IsNullOrEmpty(desc)) grp.Desc = desc;
            if (type != GroupingType.Unknown) grp.Type = type;
            grp.CoverageID = covID;
            grp.SubcoverageID = subCovID;

            if (_uiExchange != null)
                _uiExchange.EDCommGroupingStructModified();

            return true;
        }

        /// <summary>
        /// Adds newGrp under parent with null as the before group.
        /// </summary>
        public bool AttachGroup([NotNull] GroupingDoc parent, [NotNull] GroupingDoc newGrp)
        {
            return AddNewGroup(parent, null, newGrp);
        }

        /// <summary>
        /// Places newGrp before beforeGrp under beforeGrp's parent. A beforeGrp with no parent
        /// returns false.
        /// </summary>
        public bool InsertGroup([NotNull] GroupingDoc beforeGrp, [NotNull] GroupingDoc newGrp)
        {
            GroupingDoc parent;
            if (!beforeGrp.GetGroupParent(out parent)) return false;
            return AddNewGroup(parent, beforeGrp, newGrp);
        }

        /// <summary>
        /// Adds under the sibling's parent with null as the before group, not at a position tied to
        /// the sibling.
        /// </summary>
        public bool AppendGroup([NotNull] GroupingDoc sibling, [NotNull] GroupingDoc newGrp)
        {
            GroupingDoc parent;
            if (!sibling.GetGroupParent(out parent)) return false;
            return AddNewGroup(parent, null, newGrp);
        }

        /// <summary>
        /// Refuses to add once the parent is at MaxDepth. newGrp.Code is incremented in place until
        /// no child of parent uses it, so the caller's object may come back renamed. The new ID is
        /// registered with QuickLookup.
        /// </summary>
        public bool AddNewGroup([NotNull] GroupingDoc parent, GroupingDoc beforeGrp, [NotNull] GroupingDoc newGrp)
        {
            if (parent.Level >= GroupingDoc.MaxDepth) return false;

            while (GrpChildExists(parent, newGrp.Code) != 0)
                newGrp.Code = IncrementGroupCode(newGrp.Code);

            parent.AddBefore(beforeGrp, newGrp);

            var element = new Sketch.CoreInterface.GroupingElement(0);
            SketchHost.ExtractElement(newGrp, ref element);
            QuickLookup.AddGroupingItem(newGrp.ID);
            if (_uiExchange != null) _uiExchange.EDCommGroupingStructModified();
            return true;
        }

        /// <summary>
        /// Determine whether it's possible to create a new group out of the
        /// provided group marks.
        /// </summary>
        /// <remarks>
        /// This function is actually called in UpdateOptionPopups to test for
        /// all 4 change group methods.  Since the update just marks the latest
        /// operations the latest value will be used.
        /// </remarks>
        /// <param name="groupMarks"></param>
        /// <param name="parentOfNewGroup"></param>
        /// <returns></returns>
        public bool IsGroupOptionAvailable([NotNull] GroupMarks groupMarks, out int parentOfNewGroup)
        {
            var grpEltList = new Sketch.CoreInterface.GroupingElementCollection();
            SketchHost.ExtractMarks(grpEltList);

            // A marked root can never be wrapped in a new group.
            if (groupMarks.IsMarked(RootGrpID))
            {
                parentOfNewGroup = 0; // Can't reorg ROOT in that way
                return false;
            }

            int parentFound;
            // Searches the whole tree from the root. A success sets parentOfNewGroup to the group
            // that would receive the new group.
            if (FindParentOfNewGroup(groupMarks, RootGrpID, out parentFound))
            {
                parentOfNewGroup = parentFound;
                return true;
            }

            parentOfNewGroup = 0;
            return false; // Illegal to add new group where we thought we could at the <root> level
        }

        /// <summary>
        /// Same test, with the parent ID discarded.
        /// </summary>
        public bool IsGroupOptionAvailable([NotNull] GroupMarks groupMarks)
        {
            int dummy;
            return IsGroupOptionAvailable(groupMarks, out dummy);
        }

        /// <summary>
        /// Pre-order search from the root, so a marked group is found before any marked group below
        /// it.
        /// </summary>
        public bool GetFirstMarkedGroup([NotNull] GroupMarks grpMarks, out int grpID)
        {
            GroupingDoc root = this.RootGroup;
            return GetFirstMarkedGroup(grpMarks, root, out grpID);
        }

        /// <summary>
        /// Returns false with grpID 0 when nothing in the subtree is marked.
        /// </summary>
        private static bool GetFirstMarkedGroup([NotNull] GroupMarks grpMarks, [NotNull] GroupingDoc grp, out int grpID)
        {
            if (grpMarks.IsMarked(grp.ID))
            {
                grpID = grp.ID;
                return true;
            }
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    if (GetFirstMarkedGroup(grpMarks, child, out grpID)) return true;
                } while (grp.GetNext(ref child));
            }
            grpID = 0;
            return false;
        }

        /// <summary>
        /// Clears the mark on grp and on every group below it.
        /// </summary>
        private static void UnmarkGrpAndChildren([NotNull] GroupMarks grpMarks, [NotNull] GroupingDoc grp)
        {
            grpMarks.Unmark(grp.ID);
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    UnmarkGrpAndChildren(grpMarks, child);
                } while (grp.GetNext(ref child));
            }
        }

        /// <summary>
        /// Moves every marked group under headerID. It works on a copy of the marks so the caller's
        /// set is not changed. Each pass takes the first marked group in pre-order, moves it with
        /// its subtree, and unmarks that subtree, so a marked descendant travels with its ancestor
        /// instead of moving on its own. The loop ends when no marks are left.
        /// </summary>
        public void GroupRooms(int headerID, GroupMarks grpMarks)
        {
            GroupMarks localGrpMarks = new GroupMarks(grpMarks);

            GroupingDoc header;
            // An unknown header moves nothing and sends no structure notification.
            if (!Get(headerID, out header)) return;
            while (GetFirstMarkedGroup(localGrpMarks, out var grpID))
            {
                if (grpID != RootGrpID)
                {
                    GroupingDoc grp;
                    Get(grpID, out grp);
                    GroupingDoc curParent;
                    grp.GetGroupParent(out curParent);
                    var grpCopy = new GroupingDoc(grp);
                    curParent.Remove(grp);
                    header.AddBefore(null, grpCopy);
                    // Only groups not sourced from List have their sketch parent changed to the
                    // header.
                    if (grp.Source != GroupingSource.List)
                    {
                        Sketch.CoreInterface.GroupingElement grpElt;
                        grpElt = new Sketch.CoreInterface.GroupingElement { ID = grp.ID, ParentID = headerID };
                        SketchDocument.UpdateGroupParent(grpElt);
                    }
                    // Unmark any immediate children that were marked. The construct in this function
                    // gets the list of marks then acts on them as a bunch so require this or Xact 
                    // will attempt to group a already grouped room.
                    UnmarkGrpAndChildren(localGrpMarks, grp);
                }
                else
                {
                    // The root cannot be moved, so its mark is dropped so the loop can end.
                    localGrpMarks.Unmark(grpID);
                }
            }

            if (_uiExchange != null) _uiExchange.EDCommGroupingStructModified();
        }

        /// <summary>
        /// Same as the non-ref overload. Neither reference is reassigned.
        /// </summary>
        public bool AttachGroup([NotNull] ref GroupingDoc parent, [NotNull] ref GroupingDoc newGrp)
        {
            return AddNewGroup(parent, null, newGrp);
        }

        /// <summary>
        /// Returns the ID of parentDoc's group with the given code, or 0 when there is none.
        /// </summary>
        public int GroupChildExists([NotNull] GroupingDoc parentDoc, string code)
        {
            GroupingDoc temp;
            if (parentDoc.GetFromCode(code, out temp))
            {
                return temp.ID;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Moves each element's group under parentGrpID with update false, then notifies the UI
        /// once at the end. An empty list returns false. The first element that cannot be resolved
        /// returns false, and groups already moved stay moved. MoveGroup's own result is not
        /// checked.
        /// </summary>
        public bool AttachToNewParent(int parentGrpID, [NotNull] Sketch.CoreInterface.GroupingElementCollection grpEltList)
        {
            int count = grpEltList.Count;
            if (count < 1) return false;
            for (int iGrpElt = 0; iGrpElt < count; ++iGrpElt)
            {
                GroupingDoc grp;
                var grpElt = grpEltList[iGrpElt];
                if (!GetRoom(ref grpElt, out grp)) return false;
                bool dummy;
                MoveGroup(grp.ID, parentGrpID, 0, false, out dummy);
            }

            if (_uiExchange != null) _uiExchange.EDCommGroupingStructModified();
            return true;
        }

        /// <summary>
        /// Given a doc element that tracks a room, retrieve a doc that tracks the same room.
        /// </summary>
        /// <remarks>
        /// There is only one groupingdoc to track a room. There may be more than one grouping element.
        /// </remarks>
        /// <param name="grpElt"></param>
        /// <param name="grp"></param>
        /// <returns></returns>
        public bool GetRoom([NotNull] ref Sketch.CoreInterface.GroupingElement grpElt, out GroupingDoc grp)
        {
            // Only the element's ID is used to find the group.
            int grpID = grpElt.ID;
            if (Get(grpID, out grp)) return true;
            return false;
        }

        /// <summary>
        /// Returns the set of groups that cannot receive the marked groups, found by walking the
        /// whole tree from the root.
        /// </summary>
        public GroupMarks GetAttachToHeaderDisabledMarks([NotNull] GroupMarks marks)
        {
            return GetDisabledMarks(marks, new GroupMarks(), this.RootGroup);
        }

        /// <summary>
        /// A group is disabled when, for any marked group, it is already that group's parent,
        /// cannot take children (IsAttachAvail), or IsMoveAllowed rejects that marked group under
        /// it. Example: if marked group G sits under H, then H is disabled, and so is any group
        /// whose level would push G past MaxDepth. Marked IDs that Get cannot find are skipped.
        /// Results build up in the shared disabled set.
        /// </summary>
        private GroupMarks GetDisabledMarks([NotNull] GroupMarks marks, [NotNull] GroupMarks disabled, [NotNull] GroupingDoc grp)
        {
            int[] grpIDs = marks.GetMarkedGrpIDs();
            foreach (int grpID in grpIDs)
            {
                GroupingDoc doc;
                if (Get(grpID, out doc))
                {
                    bool ignore = false;

                    if (doc.GetGroupParent(out var parent) && parent.ID == grp.ID)
                    {
                        ignore = true;
                    }

                    if (ignore || !IsAttachAvail(grp) || !IsMoveAllowed(doc, grp))
                        disabled.Mark(grp.ID);
                }
            }
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    GetDisabledMarks(marks, disabled, child);
                } while (grp.GetNext(ref child));
            }
            return disabled;
        }

        /// <summary>
        /// Fails without change if PrepareForMove fails. The group is rebuilt through Assign, and
        /// its code is made unique under the new parent. When the parent changes, SketchRename must
        /// accept the copy even if the code did not change. The copy is added after siblingGrp, the
        /// sketch parent is updated for groups not sourced from List, and the UI is always
        /// notified.
        /// </summary>
        public bool MoveGroup(int grpID, int newParentID, int siblingID, out bool renamed)
        {
            renamed = false;

            GroupingDoc grp, curParentGrp, newParentGrp, siblingGrp;
            if (!PrepareForMove(grpID, newParentID, siblingID, out grp, out curParentGrp, out newParentGrp, out siblingGrp)) return false;

            var grpCopy = new GroupingDoc();
            grpCopy.Assign(grp);

            bool modified = RenameGroupInPreparationForMove(grpCopy, newParentGrp, curParentGrp);

            if (newParentID != curParentGrp.ID && !SketchRename(grpCopy))
                return false;

            renamed = modified; // Must indicate the fact that the grp was renamed to move

            curParentGrp.Remove(grp);
            // A siblingID of 0 passes null.
            newParentGrp.AddAfter((siblingID == 0) ? null : siblingGrp, grpCopy);

            // Check in the event the Marked Group is XACT Generated.

            if (grp.Source != GroupingSource.List)
            {
                var grpElt = new Sketch.CoreInterface.GroupingElement { ID = grp.ID, ParentID = newParentID };
                SketchDocument.UpdateGroupParent(grpElt);
            }

            // NOTE: no need to call when doing bulk load of grouping
            if (_uiExchange != null) _uiExchange.EDCommGroupingStructModified();
            return true;
        }

        /// <summary>
        /// Compared with the four-argument overload: SketchRename runs only when the code changed
        /// and the parent changed; the copy is added before siblingGrp, not after; the sketch
        /// parent is not updated here; and the UI is notified only when update is true.
        /// </summary>
        public bool MoveGroup(int grpID, int newParentID, int siblingID, bool update, out bool renamed)
        {
            renamed = false;

            GroupingDoc grp, curParentGrp, newParentGrp, siblingGrp;
            if (!PrepareForMove(grpID, newParentID, siblingID, out grp, out curParentGrp, out newParentGrp, out siblingGrp)) return false;

            var grpCopy = new GroupingDoc();
            grpCopy.Assign(grp);

            bool modified = RenameGroupInPreparationForMove(grpCopy, newParentGrp, curParentGrp);

            if (modified && newParentID != curParentGrp.ID)
            {
                if (!SketchRename(grpCopy))
                    return false;
            }

            renamed = modified; // Must indicate the fact that the grp was renamed to move

            curParentGrp.Remove(grp);
            newParentGrp.AddBefore((siblingID == 0) ? null : siblingGrp, grpCopy);

            if (update && _uiExchange != null) _uiExchange.EDCommGroupingStructModified();
            return true;
        }

        /// <summary>
        /// Assigns every out value up front so each early return leaves them defined. Fails when
        /// any lookup fails, when grp has no parent (the root), or when IsMoveAllowed rejects the
        /// move. siblingID 0 means no sibling, and siblingGrp then stays null.
        /// </summary>
        private bool PrepareForMove(int grpID, int newParentID, int siblingID, out GroupingDoc grp,
            out GroupingDoc curParentGrp, out GroupingDoc newParentGrp, out GroupingDoc siblingGrp)
        {
            curParentGrp = null;
            newParentGrp = null;
            siblingGrp = null;

            if (!Get(grpID, out grp)) return false;
            if (!Get(newParentID, out newParentGrp)) return false;
            if (!grp.GetGroupParent(out curParentGrp)) return false;
            if (siblingID != 0 && !Get(siblingID, out siblingGrp)) return false;
            if (!IsMoveAllowed(grp, newParentGrp)) return false;

            return true;
        }

        private bool RenameGroupInPreparationForMove([NotNull] GroupingDoc grpCopy, [NotNull] GroupingDoc newParentGrp, [NotNull] GroupingDoc curParentGrp)
        {
            bool renamed = false; // the first move does not modify the group names

            // Under the same parent the code already differs from its siblings' codes, so no
            // rename is needed.
            if (newParentGrp.ID != curParentGrp.ID)
            { // Don't do this if the groups are under the same parent.
                // Increments until no child of the new parent uses the code. Only grpCopy is
                // changed; the original keeps its code.
                while (GrpChildExists(newParentGrp, grpCopy.Code) != 0)
                {
                    string oldCode = grpCopy.Code;
                    grpCopy.Code = IncrementGroupCode(oldCode);
                    // In an off chance event we're moving group to a new parent where
                    // the alternate copy does not have this child grp already
                    // Do NOT allow subsequent grps to be named "NEW(38) -- NEW(39) etc.
                    renamed = true;
                }
            }

            return renamed;
        }

        /// <summary>
        /// Tests only the item's own group, not that group's ancestors. An unknown item returns
        /// false.
        /// </summary>
        public bool IsItemInMarkedGrouping(int itemID, [NotNull] GroupMarks groupMarks)
        {
            ItemDoc item;
            if (Get(itemID, out item))
            {
                int grpID = item.GrpID;
                return groupMarks.IsMarked(grpID);
            }
            return false;
        }

        /// <summary>
        /// Determine whether or not it's legal to append a new group as a sibling.
        /// </summary>
        /// <remarks>
        /// The level of 0,0,0 has no siblings. Same goes for encoded structure.
        /// </remarks>
        /// <param name="currentGrpID"></param>
        /// <returns></returns>
        public bool IsAppendAvail(int currentGrpID)
        {
            // Only the root is excluded. Any other ID, including an unknown one, returns true.
            return (currentGrpID != RootGrpID);
        }

        /// <summary>
        /// Determine whether it's legal to insert a group (before current).
        /// </summary>
        /// <param name="currentGrpID"></param>
        /// <returns></returns>
        public bool IsInsertAvail(int currentGrpID)
        {
            // Same rule as IsAppendAvail: only the root is excluded, and unknown IDs return true.
            return (currentGrpID != RootGrpID);
        }

        /// <summary>
        /// Determine whether it's legal to create a new group under the current
        /// group.  This means that it's legal to create a child of the current group.
        /// </summary>
        /// <param name="currentGrpID"></param>
        /// <returns></returns>
        public bool IsAttachAvail(int currentGrpID)
        {
            // An unknown ID returns false.
            GroupingDoc grp;
            if (!Get(currentGrpID, out grp)) return false;
            return IsAttachAvail(grp);
        }

        /// <summary>
        /// A group cannot take a new child once it is at MaxDepth, while it holds entries in Dim,
        /// or while it is a List-sourced group that the sketch treats as a room.
        /// </summary>
        public bool IsAttachAvail([NotNull] GroupingDoc grp)
        {
            if (grp.Level >= GroupingDoc.MaxDepth) return false;
            if (grp.Dim.Count > 0) return false; // Cannot have Dims under a group

            if (grp.Source == GroupingSource.List && grp.IsSketchRoom(SketchDocument)) // Can't create a new group under a room
                return false;

            return true;
        }

        /// <summary>
        /// Can the group currently designated by grpID be moved to make
        /// newParentID a child.
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="newParentID"></param>
        /// <returns></returns>
        public bool IsMoveAllowed(int grpID, int newParentID)
        {
            GroupingDoc doc;
            if (!Get(grpID, out doc)) return false;
            GroupingDoc newParentDoc;
            if (!Get(newParentID, out newParentDoc)) return false;
            return IsMoveAllowed(doc, newParentDoc);
        }

        /// <summary>
        /// The root can never move. The subtree's depth plus the new parent's level must not exceed
        /// MaxDepth. Example: a subtree two deep under a parent at level MaxDepth - 1 totals
        /// MaxDepth + 1 and is rejected. The checked conversion throws OverflowException instead of
        /// wrapping. The sketch must also allow the pairing, with both IDs passed as uint.
        /// </summary>
        public bool IsMoveAllowed([NotNull] GroupingDoc grp, [NotNull] GroupingDoc newParentGrp)
        {
            if (grp.ID == RootGrpID) return false;

            if (checked((int)grp.GroupSubtreeDepth + (int)newParentGrp.Level) > GroupingDoc.MaxDepth)
                return false;

            if (!SketchDocument.AllowGroupUnder((uint)newParentGrp.ID, (uint)grp.ID))
                return false;

            // Can't put a group under a sketch room in Xact.
            // It can be under the sketch room ONLY in Exchange
            // and then a 45 is automatically inserted.
            if (newParentGrp.IsSketchRoom(SketchDocument)) return false;

            return true;
        }

        /// <summary>
        /// Returns false when any selected item is attached, is read-only and unmovable because of
        /// its ItemAutoCreated value, and the item it is attached to is not also selected. Example:
        /// with item 7 attached to 5, [7] cannot be dragged but [5, 7] can. Unknown IDs are
        /// skipped, attached items whose target is null do not block, and an empty selection
        /// returns true.
        /// </summary>
        public bool IsMoveItemAllowed([NotNull] Core.Sys.IDRefList selectedItems)
        {
            bool canDrag = true;

            for (int i = 0; i < selectedItems.Count; ++i)
            {
                if (Get((int)selectedItems[i], out ItemDoc itemDoc) == false) continue;

                if (itemDoc.Attached && ItemDoc.IsReadOnlyAndUnmovable(itemDoc.ItemAutoCreated))
                {
                    itemDoc.GetItemAttachedTo(out var itemAttachedTo);
                    if (itemAttachedTo != null)
                    {
                        var bFound = false;
                        for (var j = 0; j < selectedItems.Count; ++j)
                        {
                            if (selectedItems[j] != (int)itemAttachedTo.ID) continue;
                            bFound = true;
                            break;
                        }

                        if (bFound == false)
                            canDrag = false;
                    }
                }
            }

            return canDrag;
        }

        /// <summary>
        /// Extracts each grouping in the container under parentID. prevID is passed by reference,
        /// so each call sees the value left by the one before. The first failure returns false; a
        /// container with no groupings returns true.
        /// </summary>
        public bool ExtractGrpSubTrees(int parentID, int prevID, [NotNull] TransferContainerDoc tc, [NotNull] SysSortedList<int, Sketch.Interface.ItemRemapData> remapData)
        {
            var groupings = tc.Groupings;
            GroupingDoc root;
            if (groupings.GetFirst(out root)) // Should only be called with one grouping
            {
                do
                {
                    if (!ExtractGrpSubTree(parentID, ref prevID, root, remapData)) return false;
                } while (groupings.GetNext(ref root));
            }
            return true;
        }

    } // End of class EstData
} // End of namespace Ixrerio.Busi.EstimateData
