/*
 * Combines groups on one level into a single main group with subgroups, or splits subgroups back
 * into independent main groups. The static checks test a UI selection before any instance is
 * built. An instance is bound to one level. Combine and Separate copy the requested IDs into
 * _allIDs, and GetIDs sorts them into main, sub and affected-main lists. For a combine, the Verify
 * steps can then reject the request. Unless the call is a trial, DoTheDeed applies the change in a
 * fixed order: variable references, main-group links, numbering, grouping elements, and finally a
 * document-wide reprocess. The ID lists and NewMainID persist on the instance between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Sys.Extras;
using MessageID = Sketch.Data.Res.RC;

namespace Sketch.Busi
{
    public class SubGroup
    {
        private readonly Level _level;
        /// <summary>
        /// IDs passed to the most recent Combine or Separate; GetIDs rebuilds the other three lists
        /// from this one.
        /// </summary>
        private SktIDs _allIDs;
        private SktIDs _mainIDs;
        private SktIDs _subIDs;
        /// <summary>
        /// Each main group touched by the request: the main group of every subgroup, and every main
        /// group itself, each listed once. UpdateGrouping works only over these.
        /// </summary>
        private SktIDs _affectedMainIDs;

        /// <summary>
        /// Group that is main after the operation; 0 means none, which Separate sets so every group
        /// in _allIDs ends up as its own main group.
        /// </summary>
        public SktID NewMainID { get; private set; }

        public SubGroup(Document pDoc, SktID levelID)
        {
            _level = pDoc.GetByID<Level>(levelID);
            Construct();
        }

        public SubGroup(Level pLevel)
        {
            _level = pLevel;
            Construct();
        }

        /// <summary>
        /// Shared by both constructors: clears NewMainID and gives every ID list a fresh empty
        /// instance.
        /// </summary>
        private void Construct()
        {
            NewMainID = 0;
            _allIDs = new SktIDs();
            _mainIDs = new SktIDs();
            _subIDs = new SktIDs();
            _affectedMainIDs = new SktIDs();
        }

        /// <summary>
        /// Rejects an empty selection, any non-Group, Sector or Deck, and any mix of rooms with
        /// non-rooms. It also needs at least two selected groups that are not subgroups, and every
        /// selected subgroup's main group must be selected too. Example: rooms A and B plus A's
        /// subgroup A1 pass, but A1 with B alone fails because only one main group is present.
        /// </summary>
        public static bool IsCombinePossible(Selections selections)
        {
            // Must have selections
            if (!selections.Any())
                return false;

            foreach (var selection in selections)
            {
                // Must be all Groups.
                var type = selection.SktObject.SketchType;

                // Sector and Deck derive from Group but cannot be combined.
                if (!Base.IsTypeDerivedFrom(type, TypeID.Group) || type == TypeID.Sector || type == TypeID.Deck)

                    return false;
            }

            // Mustn't mix groups of different classes (rooms and rwfs just now).
            var selectedAreIRooms = selections.First().SktObject.IsA(TypeID.Room);

            // Room status of the first selection is the reference; any selection that differs from
            // it fails the check.
            foreach (var selection in selections)

                if ((selectedAreIRooms && !selection.SktObject.IsA(TypeID.Room)) ||

                    (!selectedAreIRooms && selection.SktObject.IsA(TypeID.Room)))

                    return false;

            // At most, just one of the selections may be a subgroup.

            // If all but one of the selectees are subgroups of that one,

            // it is allowed.

            var mainGroups = new HashSet<SktID>();

            foreach (Selection selection in selections)
            {
                var group = (Group)selection.SktObject;

                if (group.IsSubGroup()) 
                    continue;

                mainGroups.Add(group.ID);
            }

            // Fewer than two independent groups leaves nothing to merge.
            if (mainGroups.Count < 2)
                return false;

            foreach (Selection selection in selections)
            {
                var group = (Group)selection.SktObject;

                // A subgroup whose main group is not also selected would be moved away from it, so
                // the combine is refused.
                if (group.IsSubGroup() && !mainGroups.Contains(group.MainGroupID))
                    return false;
            }

            // Last check only affects roof wire face selections.
            return WireFaceGroupModeInitialized(selections);
        }

        /// <summary>
        /// Checks the whole selection through selections.ObjectType rather than per item. Returns
        /// true as soon as any selected group is a subgroup; with no subgroups, only a roof wire
        /// face selection can still be separated.
        /// </summary>
        public static bool IsSeparatePossible(Selections selections)
        {
            // All selections must derive from Group.
            if (selections == null || !selections.Any() || !Base.IsTypeDerivedFrom(selections.ObjectType, TypeID.Group) ||

                                      selections.ObjectType == TypeID.Sector)

                return false;

            // At least one of them must be a SubGroup.
            foreach (var selection in selections)
            {
                // The cast relies on the ObjectType check above, which established that the
                // selection derives from Group.
                if (((Group) selection.SktObject).IsSubGroup())
                    return true;
            }

            return selections.ObjectType == TypeID.RoofWireFace;
        }

        /// <summary>
        /// For roof wire faces, the level of the first selection must be in wire face group mode
        /// when it is an exterior level. Every other object type passes.
        /// </summary>
        private static bool WireFaceGroupModeInitialized(Selections selections)
        {
            if (selections == null || !selections.Any())
                return false;

            if (selections.ObjectType == TypeID.RoofWireFace)
            {
                var level = selections.First().SktObject.GetLevel();

                if (level.IsExteriorLevel && !level.IsWireFaceGroupMode)

                    return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the subgroup IDs of objID to the caller's list. The return value reflects the
        /// whole list, so IDs already present before the call also make it true. Returns false when
        /// objID is not a Group on this level.
        /// </summary>
        public bool FindSubGroups(SktID objID, SktIDs subIDs)
        {
            var objGroup = _level.GetByID<Group>(objID);

            if (objGroup == null)
                return false;

            var subGroups = new Groups();
            objGroup.GetSubGroups(subGroups);

            foreach (var subGroup in subGroups)

                subIDs.Add(subGroup.ID);

            return !subIDs.IsEmpty();
        }

        /// <summary>
        /// Shorthand that passes false for autoCombine, trial and skipDeleteGrouping.
        /// </summary>
        public Result Combine(SktIDs objIDs, SktID newMainID, uint warnFlags)

            => Combine(objIDs, newMainID, warnFlags, false, false);

        public Result Combine(SktIDs objIDs, SktID newMainID, uint warnFlags, bool autoCombine, bool trial)

            => Combine(objIDs, newMainID, warnFlags, autoCombine, trial, false);

        /// <summary>
        /// A valid newMainID is appended to the caller's objIDs if absent and stored, so
        /// CombineInternal keeps it instead of choosing a main group itself.
        /// </summary>
        public Result Combine(SktIDs objIDs, SktID newMainID, uint warnFlags, bool autoCombine, bool trial, bool skipDeleteGrouping)
        {
            if (newMainID.IsValid())
            {
                objIDs.AppendUnique(newMainID);
                NewMainID = newMainID;
            }

            return CombineInternal(objIDs, warnFlags, autoCombine, trial, skipDeleteGrouping);
        }

        public Result Separate(SktIDs objIDs)

            => Separate(objIDs, false);

        /// <summary>
        /// Needs at least one ID. With trial set, only the ID lists are filled and nothing on the
        /// level changes.
        /// </summary>
        public Result Separate(SktIDs objIDs, bool trial)
        {
            if (objIDs.IsEmpty())
                return new Result(ResultCodes.RC_BAD_ARGUMENT, null);

            _allIDs.CopyFrom(objIDs);
            GetIDs();

            // Zero makes ChangeGroupingStatus give every group in _allIDs a main group ID of 0,
            // detaching each one.
            NewMainID = 0;
            // Subgroups become main groups here, so they join the affected list and UpdateGrouping
            // gives each one a grouping element if it lacks one.
            _affectedMainIDs.AddRange(_subIDs);

            if (!trial)
                DoTheDeed(false);

            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Needs at least two IDs. Runs the ID split, the checks and then the changes; the first
        /// error result is returned unchanged.
        /// </summary>
        private Result CombineInternal(SktIDs objIDs, uint warnFlags, bool autoCombine, bool trial, bool skipDeleteGrouping)
        {
            if (objIDs.Count < 2)
                return new Result(ResultCodes.RC_BAD_ARGUMENT, null);

            _allIDs.CopyFrom(objIDs);
            GetIDs();

            Result result;

            // When several main groups are selected together with subgroups, everything is
            // separated first, for real even in a trial. Separate clears NewMainID, so the
            // requested main is saved, restored, and the IDs re-sorted with every group now main.
            if (_mainIDs.Count > 1 && _subIDs.Count > 0)
            {
                var requestedMainID = NewMainID;
                result = Separate(objIDs, false);

                if (result.IsError())
                    return result;

                NewMainID = requestedMainID;
                GetIDs();
            }

            // Everything already belongs to one main group that is itself selected, so it is
            // reported as OK with no change. Example: main A with subgroups A1 and A2; selecting A
            // and A1 gives affected {A}, and A is in _allIDs.
            if (_affectedMainIDs.Count == 1)
            {
                var singleMainID = _affectedMainIDs[0];

                if (_allIDs.Contains(singleMainID))
                    return new Result(ResultCodes.RC_OK, null);
            }

            result = VerifySeparated();
            if (result.IsError())
                return result;

            // Without a requested main, a single selected main group is chosen; otherwise the
            // group with the largest area is chosen.
            if (NewMainID.IsNone())
                NewMainID = _mainIDs.Count == 1 ? _mainIDs[0] : FindLargestObject();

            result = VerifyNames(autoCombine);
            if (result.IsError())
                return result;

            // Orphaned subgroups are only possible when more than one main group is merged.
            if (_mainIDs.Count > 1)
            {
                result = VerifySubGroups();

                if (result.Code != ResultCodes.RC_OK)
                    return result;
            }

            result = VerifyGrpElements(warnFlags);
            if (result.Code != ResultCodes.RC_OK)
                return result;

            if (!trial)
                DoTheDeed(skipDeleteGrouping);

            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// IDs that are not a Group on this level are skipped. A subgroup adds its main group to
        /// the affected list, and a main group adds itself; AppendUnique keeps each entry once.
        /// </summary>
        private void GetIDs()
        {
            _subIDs.Clear();
            _mainIDs.Clear();
            _affectedMainIDs.Clear();

            foreach (var id in _allIDs)
            {
                var group = _level.GetByID<Group>(id);

                if (group == null)
                    continue;

                if (group.IsSubGroup())

                {
                    _subIDs.Add(group.ID);
                    _affectedMainIDs.AppendUnique(group.MainGroupID);
                }
                else
                {
                    _mainIDs.Add(group.ID);
                    _affectedMainIDs.AppendUnique(group.ID);
                }
            }
        }

        /// <summary>
        /// Scores each selected group by XY area. A room uses its interior polygon, a Roof2 its
        /// footprint polygon, a wire frame group the sum of its faces, and a wire face the sum of
        /// all faces in its face group. Any other type scores 0. Only a strictly larger area
        /// replaces the current pick, so ties keep the earlier ID, and if every score is 0 the
        /// result is 0. Example: rooms of 120 and 80 give the first room.
        /// </summary>
        private SktID FindLargestObject()
        {
            double currentMax = 0;
            SktID id = 0;

            foreach (var sktID in _allIDs)
            {
                var kid = _level.GetByID<Group>(sktID);
                double val;

                if (kid.IsA(TypeID.Room))
                {
                    val = ((Room) kid).InteriorPolygon.AreaXY();
                }
                else if (kid.IsA(TypeID.Roof2))
                {
                    val = ((Roof2) kid).GetFPPoly().AreaXY();
                }
                else if (kid.IsA(TypeID.RoofWireFrameGroup))
                {
                    val = 0;
                    var rwfg = kid as RoofWireFrameGroup;

                    if (rwfg != null)
                    {
                        if (rwfg.RWF2 != null)

                            foreach (var rwf in rwfg.RWF2.GetFaces())
                            {
                                val += rwf.Polygon2D.AreaXY();
                            }
                    }
                }
                else if (kid.IsA(TypeID.RoofWireFace))
                {
                    val = 0;

                    foreach (var rwf in ((RoofWireFace) kid).GetAllWireFacesInFaceGroup(true))
                    {
                        val += rwf.Polygon2D.AreaXY();
                    }
                }
                else
                {
                    val = 0;
                }

                if (val > currentMax)
                {
                    id = kid.ID;
                    currentMax = val;
                }
            }

            return id;
        }

        /// <summary>
        /// Fails with RC_MUST_SEPARATE_FIRST when a selected subgroup's main group is not among the
        /// selected main groups. Otherwise it returns the freshly constructed Result unchanged.
        /// </summary>
        private Result VerifySeparated()
        {
            var result = new Result();

            // Must separate any existings subgroups before combining.
            foreach (var id in _subIDs)
            {
                Group group = _level.GetByID<Group>(id);

                if (_mainIDs.Contains(group.MainGroupID))
                    continue;

                result.Set(ResultCodes.RC_MUST_SEPARATE_FIRST, MessageID.GetStr("IDS_SEPARATE_BEFORE_COMBINE"));
                break;
            }

            return result;
        }

        /// <summary>
        /// Every group joining the new main must get a code unique within it. With autoCombine, a
        /// clashing code is replaced by a uniquified one, and the display name becomes its
        /// lower-case form with the first letter raised. For example, a uniquified KITCHEN2 gives
        /// the name Kitchen2. Without autoCombine, codes are validated instead, and a room's
        /// sectors are handled as well.
        /// </summary>
        private Result VerifyNames(bool autoCombine)
        {
            var names = new Namespace();
            Group pGroup;
            string sName;

            var main = _level.GetByID<Group>(NewMainID);
            if (main == null)
                return new Result(ResultCodes.RC_OBJ_NOT_FOUND, null);

            // Seeds the namespace with the names already under the new main, so joining groups
            // cannot reuse them.
            names.GetNamesIn(main, 0);

            // Check names.
            foreach (var id in _allIDs)
            {
                if (id == NewMainID)
                    continue;

                pGroup = _level.GetByID<Group>(id);

                if (pGroup == null)
                    continue;

                // Groups already under the new main keep their names.
                if (pGroup.MainGroupID == NewMainID)
                    continue;

                if (autoCombine)
                {
                    if (names.Contains(pGroup.Code))
                    {
                        sName = pGroup.Code;
                        names.Uniquify(ref sName);

                        string sNameLower;

                        //Ensure proper case of room name
                        sNameLower = sName.ToLower();

                        string sNameFirst = sNameLower[0].ToString();

                        sNameLower = string.Format("{0}{1}", sNameFirst.ToUpper(), sNameLower.Substring(1));

                        pGroup.Code = sName;
                        pGroup.Name = sNameLower;
                    }

                    // The code is added after any rename, so later groups in this loop must avoid
                    // it too.
                    names.Add(pGroup.Code);
                }
                else
                {
                    var result = pGroup.ValidateCode(pGroup.Code);
                    if (result.IsError())
                        return result;

                    names.Add(pGroup.Code);

                    //Areas
                    if (pGroup.IsA(TypeID.Room))
                    {
                        var pRoom = (Room) pGroup;
                        var sectors = pRoom.GetSectors();
                        foreach (var sect in sectors)
                        {
                            sName = sect.Code;

                            // Default-named sectors (Area plus digits) are made unique and
                            // renumbered by the main group; custom sector names must pass
                            // validation instead.
                            var sectorName = IsDefaultSectorName(sName);
                            if (sectorName)
                            {
                                names.Uniquify(ref sName);

                                var uniqueCount = main.GetUniqueNumber(TypeID.Sector, sect.ID);

                                sect.Code = sName;
                                sect.AbbrevNum = uniqueCount;
                                names.Add(sName);
                            }
                            else
                            {
                                result = sect.ValidateCode(sName);
                                if (result.IsError())
                                    return result;

                                names.Add(sName);
                            }
                        }
                    }
                }
            }

            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Each main group other than the new main becomes a subgroup, so its existing subgroups
        /// must also be selected. The first unselected one stops the combine. The message gets the
        /// main group's code in place of %1 and its UI name in place of %2.
        /// </summary>
        private Result VerifySubGroups()
        {
            for (var i = 0; i < _mainIDs.Count; ++i)
            {
                if (_mainIDs[i] == NewMainID)
                    continue;

                var groups = new Groups();
                var main = _level.GetByID<Group>(_mainIDs[i]);

                if (main == null)
                    continue;

                main.GetSubGroups(groups);

                // Make sure that no groups will end up w/ a grouping.
                foreach (var g in groups)
                {
                    if (_allIDs.Contains(g.ID))
                        continue;

                    var e = new Result();

                    e.Set(ResultCodes.RC_MUST_SEPARATE_FIRST, MessageID.GetStr("IDS_COMBINE_WILL_ORPHAN_SUBGROUPS"));

                    var strFormat = e.Desc;
                    strFormat = strFormat.Replace("%1", main.Code);

                    e.Desc = strFormat.Replace("%2", main.UIName);

                    return e;
                }
            }

            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Bit 1 of warnFlags checks for client dimensions, and bit 2 checks for line items on the
        /// grouping element of each main group that will become a subgroup. For the new main group
        /// only bit 1 applies, with its own result code. The first hit is returned. Example: flags
        /// 3 enable both checks; 0 only checks that each group exists.
        /// </summary>
        private Result VerifyGrpElements(uint warnFlags)
        {
            var pHost = _level.Host;

            // One element is reused; its ID and ParentID are overwritten for each group before
            // ContainsLineItems reads them.
            var grpElem = new GroupingElement();

            for (var i = 0; i < _mainIDs.Count; ++i)
            {
                var kid = _level.GetByID<Group>(_mainIDs[i]);

                if (kid == null)
                    return new Result(ResultCodes.RC_OBJ_NOT_FOUND, null);

                if (_mainIDs[i] != NewMainID)
                {
                    grpElem.ID = kid.GrpID;

                    grpElem.ParentID = kid.GroupParentID;

                    // Check if will lose dimensioned in PB.

                    if (SktMath.IsFlagOn(warnFlags, 1u))

                        if (kid.IsA(TypeID.Room))
                        {
                            var rm = (Room) kid;

                            if (rm.IsDimensionedInClient())
                                return new Result(ResultCodes.RC_CLIENT_DIMENSIONS_EXIST, null);
                        }

                    // Check if will orphan line items.
                    if (SktMath.IsFlagOn(warnFlags, 2u))

                        if (pHost.ContainsLineItems(grpElem))

                            return new Result(ResultCodes.RC_LINE_ITEMS_EXIST, null);
                }

                // Check if will lose dimensioned in PB. In this case, the algorithm will also be triggered so
                // the warning message is for affected dimensions on both ends of the wall.
                else if (SktMath.IsFlagOn(warnFlags, 1u))

                    if (kid.IsA(TypeID.Room))
                    {
                        var rm = (Room) kid;

                        if (rm.IsDimensionedInClient())
                            return new Result(ResultCodes.RC_CLIENT_DIMENSIONS_EXIST_IN_MAIN, null);
                    }
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// The order matters. Variable references are cleared while the old main groups are still
        /// in place, main IDs are then changed, and the sub IDs collected in the first step drive
        /// renumbering. Grouping elements and document processing come last.
        /// </summary>
        private void DoTheDeed(bool skipDeleteGrouping)
        {
            var groups = new Groups();

            GetGroupsByIDsFromLevel(_allIDs, groups);

            var newSubIDs = new SktIDs();

            DeleteVariableRefs(groups, newSubIDs);

            ChangeGroupingStatus(groups);

            RenumberObjects(groups, newSubIDs);

            UpdateGrouping(skipDeleteGrouping);
        }

        /// <summary>
        /// Collects newSubIDs: main groups other than NewMainID, and subgroups moving to a
        /// different main. Joining main groups get AbbrevNum 1 until RenumberObjects assigns real
        /// numbers. Variable references are cleared for every subgroup when separating, for the
        /// subgroup becoming main, and for each subgroup leaving its main.
        /// </summary>
        private void DeleteVariableRefs(Groups groups, SktIDs newSubIDs)
        {
            var pHost = _level.Host;

            for (var i = 0; i < groups.Count; ++i)
            {
                var group = groups[i];

                if (!group.IsSubGroup())
                {
                    if (NewMainID.IsValid())
                    {
                        if (group.ID != NewMainID)
                        {
                            newSubIDs.Add(group.ID);
                            group.AbbrevNum = 1;
                        }
                    }
                }
                else
                {
                    bool doWork = false;

                    if (NewMainID.IsNone()) doWork = true;

                    else if (group.ID == NewMainID) doWork = true;

                    else if (group.MainGroupID != NewMainID)
                    {
                        doWork = true;
                        newSubIDs.Add(group.ID);
                    }

                    if (doWork)
                    {
                        var dims = new Dimensioneds();
                        var grpElem = new GroupingElement();

                        // The grouping element comes from the current main group, before
                        // ChangeGroupingStatus repoints the group.
                        group.GetMainGroup().InitializeGrpElem(grpElem);

                        // Check for variable refs in sub
                        var sVars = new SketchVars(30);

                        group.GetFormattedVars(sVars, false);
                        var count = sVars.Count;
                        var renamePairs = new Dictionary<string, string>(count);

                        // Mapping every variable name to an empty string clears the references
                        // under the old main group's grouping element.
                        for (var j = 0; j < count; ++j) renamePairs.Add(sVars.GetVar(j), string.Empty);

                        pHost.RenameVariables(grpElem, renamePairs);

                        // Check for variable refs in sub of its dimensions.
                        group.GetAllDimensioned(dims);

                        // Initialize variable name pairs with only the first var
                        for (var j = 0; j < dims.Count; ++j)
                        {
                            renamePairs.Clear();
                            sVars.Clear();

                            dims[j].GetFormattedVars(sVars, false);

                            count = sVars.Count;

                            for (var k = 0; k < count; ++k)
                                renamePairs.Add(sVars.GetVar(k), string.Empty);

                            pHost.RenameVariables(grpElem, renamePairs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new main gets main ID 0 and every other listed group gets NewMainID, which is itself
        /// 0 when separating. When separating, roof wire faces keep a label and TransferLeaderFace
        /// is called. In a combine, non-main faces hide their label.
        /// </summary>
        private void ChangeGroupingStatus(Groups groups)
        {
            for (var i = 0; i < groups.Count; ++i)
            {
                var group = groups[i];

                if (group.ID == NewMainID)

                {
                    group.SetMainGroupID(0);

                    if (group.IsA(TypeID.RoofWireFace))
                    {
                        group.ShowLabel = true;
                    }
                }
                else
                {
                    if (group.IsA(TypeID.RoofWireFace))
                    {
                        if (NewMainID.IsNone())
                        {
                            var pWF = (RoofWireFace) group;

                            // A main face in group mode passes itself as leader; outside group
                            // mode the face's group is passed with a zero ID.
                            if (pWF.IsWireFaceGroupMode)
                            {
                                if (!group.IsSubGroup())

                                    RoofWireFace.TransferLeaderFace(pWF, pWF.ID, true);
                            }
                            else

                                RoofWireFace.TransferLeaderFace(pWF.GetGroup(), 0, false);

                            group.ShowLabel = true;
                        }
                        else
                            group.ShowLabel = false;
                    }

                    group.SetMainGroupID(NewMainID);
                }
            }

            // Labels are repositioned only after every group's status is final.
            foreach (var group in groups)
                if (group.IsA(TypeID.RoofWireFace))
                    group.UpdateLabelPosition();
        }

        /// <summary>
        /// Does nothing when separating or when no group became a subgroup. Each new subgroup gets
        /// a unique number from the main group. Its room sectors are renumbered too, and a default
        /// sector name is rewritten to match: a sector named area3 that receives number 5 becomes
        /// Area5.
        /// </summary>
        private void RenumberObjects(Groups groups, SktIDs newSubIDs)
        {
            var sectors = new Sectors();
            int newAbbrevNum;

            if (NewMainID.IsNone() || newSubIDs.IsEmpty()) return;

            var pMainGroup = _level.GetByID<Group>(NewMainID);

            for (var i = 0; i < groups.Count; ++i)

            {
                var group = groups[i];

                if (!newSubIDs.Contains(group.ID)) continue;

                // Roof mains number their subgroups as wire frame groups; every other main numbers
                // them as rooms.
                var keyType = pMainGroup.IsA(TypeID.Roof2) ? TypeID.RoofWireFrameGroup : TypeID.Room;

                newAbbrevNum = pMainGroup.GetUniqueNumber(keyType, group.ID);
                group.AbbrevNum = newAbbrevNum;

                if (group.IsA(TypeID.Room))
                {
                    sectors = new Sectors(((Room) group).GetSectors());

                    foreach (var s in sectors)
                    {
                        newAbbrevNum = pMainGroup.GetUniqueNumber(TypeID.Sector, s.ID);
                        s.AbbrevNum = newAbbrevNum;

                        // if default name, rename using the AbbrevNum value
                        var name = s.Code;

                        var defname = IsDefaultSectorName(name);

                        if (defname)
                        {
                            name = "Area" + s.AbbrevNum;

                            s.Code = name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the first four characters equal "area" (case-insensitive, current culture) and
        /// the rest contains a digit anywhere. Area12 and Areas 2 pass; AREA and Ar1 do not.
        /// </summary>
        private static bool IsDefaultSectorName(string name)
        {
            if (name.Length < 4) return false;

            var prefix = name.Substring(0, 4);

            var suffix = name.Substring(4);

            var numbers = new[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};

            if (string.Compare(prefix, "area", StringComparison.CurrentCultureIgnoreCase) == 0

                && suffix.IndexOfAny(numbers) >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Each affected group that is now a subgroup loses its grouping element (unless skipped)
        /// and its grouping IDs. A client-dimensioned room also loses its ceiling type. A main
        /// group without a grouping element gets one inserted and AbbrevNum 0. The whole document
        /// is then reprocessed.
        /// </summary>
        private void UpdateGrouping(bool skipDeleteGrouping)
        {
            var pHost = _level.Host;

            var grpElem = new GroupingElement();

            var kids = new Groups();
            GetGroupsByIDsFromLevel(_affectedMainIDs, kids);

            for (var i = 0; i < kids.Count; ++i)
            {
                var kid = kids[i];

                if (kid.IsSubGroup())
                {
                    // The old ID is captured before it is zeroed, because the delete call needs
                    // it.
                    grpElem.ID = kid.GrpID;

                    kid.GrpID = 0;
                    kid.GroupParentID = 0;

                    if (!skipDeleteGrouping)
                        pHost.DeleteGroupingElement(grpElem);

                    if (kid.IsA(TypeID.Room))
                    {
                        var pRoom = (Room) kid;

                        if (pRoom.IsDimensionedInClient())
                            pRoom.CeilingType = CeilingTypeID.None;
                    }
                }
                else if (kid.GrpID == 0)
                {
                    _level.InsertGroupingElement(kid);
                    kid.AbbrevNum = 0;
                }
            }

            var document = _level.Document;

            var updateAlg = new UpdateAlgorithmProcessor();
            updateAlg.Process(document);

            var updateGrp = new UpdateGroupingProcessor(null);
            updateGrp.Process(document);
        }

        /// <summary>
        /// Appends each ID that resolves to a T on this level, skipping the rest. A null list means
        /// nothing is done.
        /// </summary>
        private void GetGroupsByIDsFromLevel<T>(SktIDs kidids, IList<T> kids) where T : Base
        {
            if (kidids == null || kids == null)

                return;

            foreach (var id in kidids)
            {
                var kid = _level.GetByID<T>(id);

                if (kid != null)

                    kids.Add(kid);
            }
        }
    }
}
