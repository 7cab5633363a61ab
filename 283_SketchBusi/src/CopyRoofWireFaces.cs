/*
 * Copies selected roof wire faces from one level to another by copying their whole roof wire frame
 * groups and then trimming the copy. The constructor fixes the source level. Copy stores the
 * destination and checks that every id names a roof wire face in the source. It then clones, with
 * ids kept, the distinct groups of those faces plus the sectors, shapes and reference lines tied
 * to faces of those groups. Because ids are kept, each copied face can be matched against the
 * selection, and copied faces that were not selected are deleted from the destination.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public class CopyRoofWireFaces
    {
        private Level _srcLevel;
        /// <summary>
        /// Set on each Copy call and read by the delete helpers, so they act on the level last
        /// passed to Copy.
        /// </summary>
        private Level _destLevel;

        public CopyRoofWireFaces(Level srcLevel)
        {
            _srcLevel = srcLevel;
        }

        /// <summary>
        /// Returns false, changing nothing, when an argument or the source level is null, an id
        /// fails CheckObjIDs, or no group is found; otherwise returns true whatever the deletions
        /// report. Example: selecting faces A and B of a group holding A, B and C copies all three,
        /// then deletes C in the destination.
        /// </summary>
        public bool Copy(SktIDs objIds, Level destLevel)
        {
            if (_srcLevel == null || objIds == null || destLevel == null)
            {
                return false;
            }

            _destLevel = destLevel;

            if (!CheckObjIDs(objIds))
            {
                return false;
            }

            var roofWireFrameGroups = GetAllRoofsFromFaces(objIds);
            if (roofWireFrameGroups == null || roofWireFrameGroups.Count() == 0)
            {
                return false;
            }

            var groupLeaderAndAttachedObjIDs = GetAttachedObjectIDs(objIds);
            foreach (var groupLeader in roofWireFrameGroups)
            {
                groupLeaderAndAttachedObjIDs.Add(groupLeader.ID);
            }

            CopyObjs(groupLeaderAndAttachedObjIDs);

            List<RoofWireFace> faces = new List<RoofWireFace>();
            foreach (var roofGroup in roofWireFrameGroups)
            {
                // The clone kept the source group's id, so the same id finds the copy; a group
                // missing there contributes no faces.
                var destRootGroup = _destLevel.GetByID<RoofWireFrameGroup>(roofGroup.ID);
                if (destRootGroup != null)
                {
                    var theFaces = destRootGroup.GetFaces();
                    faces.AddRange(theFaces);
                }
            }

            // Unselected faces outside sub groups are deleted before any sub-group faces.
            ReOrderGroupLeadersToBeginning(faces);

            // remove faces that were not selected
            for (int i = 0; i < faces.Count; i++)
            {
                var face = faces[i];
                // Selection ids are source ids, which match the copies because CopyObjs keeps ids.
                if (!objIds.Contains(face.ID))
                {
                    DeleteRoofWireFace(face.ID);
                }
            }

            return true;
        }

        /// <summary>
        /// Deduplicates by group id with a linear search in first-seen order: faces A and B in G1
        /// and C in G2 give [G1, G2]. Ids that are not roof wire faces are skipped; null input
        /// gives null, not an empty list.
        /// </summary>
        private List<RoofWireFrameGroup> GetAllRoofsFromFaces(SktIDs objIds)
        {
            if (objIds == null)
            {
                return null;
            }

            List<RoofWireFrameGroup> roofWireFrameGroups = new List<RoofWireFrameGroup>();
            foreach (var id in objIds)
            {
                var obj = _srcLevel.GetByID<Base>(id);
                if (obj.IsA(TypeID.RoofWireFace))
                {
                    var roofWireFrameGroup = ((RoofWireFace)obj).GetRoofWireFrameGroup();
                    if (roofWireFrameGroup != null)
                    {
                        bool found = false;
                        foreach (var theRoofWireFrameGroup in roofWireFrameGroups)
                        {
                            if (theRoofWireFrameGroup.ID == roofWireFrameGroup.ID)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            roofWireFrameGroups.Add(roofWireFrameGroup);
                        }
                    }
                }
            }

            return roofWireFrameGroups;
        }

        /// <summary>
        /// Puts main groups before sub groups
        /// </summary>
        private void ReOrderGroupLeadersToBeginning(List<RoofWireFace> faces)
        {
            // Within each part the faces keep their relative order, and the list passed in is
            // rewritten in place.
            var mainContours = new List<RoofWireFace>();
            var subContours = new List<RoofWireFace>();

            foreach (var face in faces)
            {
                if (face.IsSubGroup())
                {
                    subContours.Add(face);
                }
                else
                {
                    mainContours.Add(face);
                }
            }

            faces.Clear();
            faces.AddRange(mainContours);
            faces.AddRange(subContours);
        }

        /// <summary>
        /// A face with a parent, in group mode and not a sub group, also has its group and attached
        /// objects deleted through CopyGroupsAndSectors. Any wire area whose parent is a
        /// RoofWireFrame is then removed from it and both render lists cleared. Returns false only
        /// when the id is absent from the destination.
        /// </summary>
        private bool DeleteRoofWireFace(SktID id)
        {
            var face = _destLevel.GetByID<WireArea>(id);
            if (face == null)
            {
                return false;
            }

            var roofWireFace = face as RoofWireFace;
            if (roofWireFace != null)
            {
                if (roofWireFace.Parent != null)
                {
                    if (roofWireFace.IsWireFaceGroupMode)
                    {
                        if (!roofWireFace.IsSubGroup())
                        {
                            DeleteFaceAndAttachedObjs(roofWireFace);
                        }
                    }
                }
            }

            var roofWireFrame = face.Parent as RoofWireFrame;
            if (roofWireFrame != null)
            {
                roofWireFrame.DeleteWireFaceOrArea(face.ID);
                face.ClearRenderList();
                roofWireFrame.ClearRenderList();
            }

            return true;
        }

        private bool DeleteFaceAndAttachedObjs(RoofWireFace face)
        {
            var copyGroupsAndSectors = new CopyGroupsAndSectors(_destLevel);
            var faceIds = new SktIDs(new SktID[] {}) { face.ID };
            return copyGroupsAndSectors.Delete(faceIds, false, false);
        }

        /// <summary>
        /// Fails on null input, any None id, or any id that is not a roof wire face in the source.
        /// An empty set passes, and Copy then fails because no group is found.
        /// </summary>
        public bool CheckObjIDs(SktIDs objIDs)
        {
            if (objIDs == null)
            {
                return false;
            }

            foreach (var id in objIDs)
            {
                if (id.IsNone())
                {
                    return false;
                }

                if (_srcLevel.GetByID<RoofWireFace>(id) == null)
                {
                    return false;
                }
            }

            return true;
        }

        public SktIDs GetAttachedObjectIDs(SktIDs objIds)
        {
            // The result starts empty, and each loop adds the objects whose face belongs to a
            // group of the selected faces.
            var ids = new SktIDs(new SktID[] {});
            var groupIds = new SktIDs(new SktID[] {});
            // An object counts as attached when the face it names belongs to one of these groups,
            // even if that face was not selected.
            foreach (var selectedGroup in GetAllRoofsFromFaces(objIds))
            {
                groupIds.Add(selectedGroup.ID);
            }

            foreach(var sector in _srcLevel.GetSectors())
            {
                var id = sector.ContainGroupID;
                var wiereface = _srcLevel.GetByID<RoofWireFace>(id);
                if (wiereface != null)
                {
                    if (wiereface.GetRoofWireFrameGroup() != null && groupIds.Contains(wiereface.GetRoofWireFrameGroup().ID))
                    {
                        ids.Add(sector.ID);
                    }
                }
            }

            foreach (var shape in _srcLevel.GetShapes())
            {
                var id = shape.ContainGroupID;
                var wiereface = _srcLevel.GetByID<RoofWireFace>(id);
                if (wiereface != null)
                {
                    if (wiereface.GetRoofWireFrameGroup() != null && groupIds.Contains(wiereface.GetRoofWireFrameGroup().ID))
                    {
                        ids.Add(shape.ID);
                    }
                }
            }

            // Reference lines name their face through AttachedToObjId and count only when
            // AttachedToFace is set.
            foreach(var refLine in _srcLevel.GetRefLines())
            {
                if (refLine.AttachedToFace)
                {
                    var wiereface = _srcLevel.GetByID<RoofWireFace>(refLine.AttachedToObjId);
                    if (wiereface != null)
                    {
                        if (wiereface.GetRoofWireFrameGroup() != null && groupIds.Contains(wiereface.GetRoofWireFrameGroup().ID))
                        {
                            ids.Add(refLine.ID);
                        }
                    }
                }
            }

            return ids;
        }

        private void CopyObjs(SktIDs objIds)
        {
            foreach (var id in objIds)
            {
                // The copy keeps the source id, which the later lookups in Copy rely on.
                Base cloned = _srcLevel.GetByID<Base>(id).CloneKeepIDs<Base>();
                cloned.MoveUnder(_destLevel);
                if (cloned.IsA(TypeID.Group))
                {
                    Group group = cloned as Group;
                    if (group.IsSubGroup())
                    {
                        // Membership is checked against the whole copied set, so a sub group whose
                        // main group is not among the copied objects loses its main group link.
                        if (!objIds.Contains(group.MainGroupID))
                        {
                            // if its main group is not attached, clear main group
                            group.SetMainGroupID(SktID.None);
                        }
                    }
                }
            }
        }
    }
}
