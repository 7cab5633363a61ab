/*
 * Copies or deletes a selection of sketch objects on a level while keeping rooms, walls, vertices
 * and roofs consistent. The public entry points load the selected IDs into the shared _objIDs
 * list. CheckObjIDs confirms that every ID resolves and that the selection is either all areas or
 * all non-areas, and it sets _isAreas, which chooses between sector and group preparation. Copy
 * clones each object, keeping its IDs, under _pCopyLevel; for rooms it also clones their walls and
 * those walls' vertices, dropping links to anything left outside the selection. Deletion runs a
 * roof pre-pass and then, between the host's StartItemUpdating and EndItemUpdating calls, deletes
 * each object, the walls left without rooms and the vertices left without walls.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public partial class CopyGroupsAndSectors : ICopyGroupsAndSectors
    {
        public CopyGroupsAndSectors(Level level)
        {
            _level = level;
            _objIDs = new SktIDs();
        }
        /// <summary>
        /// With levelDelete set, Delete skips CheckObjIDs, so _isAreas keeps whatever value an
        /// earlier check left (false for a new instance).
        /// </summary>
        public CopyGroupsAndSectors(Level level, bool levelDelete)
        {
            _level = level;
            _levelDelete = levelDelete;
            _objIDs = new SktIDs();
        }
        /// <summary>
        /// The preset copy level is replaced by the copyLevel argument whenever Copy is called.
        /// </summary>
        public CopyGroupsAndSectors(Level level, bool levelDelete, Level pCopyLevel)
        {
            _level = level;
            _pCopyLevel = pCopyLevel;
            _levelDelete = levelDelete;
            _objIDs = new SktIDs();
        }

        #region Implementation of ICopyGroupsAndSectores

        /// <summary>
        /// Reset to false by PreDeleteRoofs at the start of every deletion, and set when a roof
        /// adjacent to a deleted roof has a parent other than this level; copying never changes it.
        /// </summary>
        public bool AllLevelsAffected { get; private set; }

        /// <summary>
        /// Returns false without touching anything when an ID does not resolve or the selection
        /// mixes areas and non-areas. For a copy, both SectorPrep(false) and GroupPrep(false) do
        /// nothing, so only CopyObjs does work.
        /// </summary>
        public bool Copy(SktIDs objIDs, Level copyLevel, bool isMove)
        {
            if (!CheckObjIDs(objIDs))
                return false;
            _objIDs.CopyFrom(objIDs);
            _pCopyLevel = copyLevel;
            if (_isAreas)
                SectorPrep(false);
            else
                GroupPrep(false);
            CopyObjs(isMove);
            return true;
        }

        public bool Delete(SktIDs objIDs, bool isMove)
        {
            return Delete(objIDs, isMove, false);
        }

        /// <summary>
        /// Sectors and shapes always get SectorPrep(true), so their containing rooms and roofs are
        /// marked dirty. Groups separate their unselected sub-groups only when this is not a move.
        /// Cut takes priority over move when both flags are set.
        /// </summary>
        public bool Delete(SktIDs objIDs, bool isMove, bool isCut)
        {
            if(!_levelDelete && !CheckObjIDs(objIDs))
                return false;
            _objIDs.CopyFrom(objIDs);
            if (_isAreas)
                SectorPrep(true);
            else
                GroupPrep(!isMove);

            DELETE_MODE mode;
            if (isCut)
                mode = DELETE_MODE.DM_CUT;
            else if (isMove)
                mode = DELETE_MODE.DM_MOVE;
            else
                mode = DELETE_MODE.DM_DELETE;

            DeleteObjs(mode);
            return true;
        }

        /// <summary>
        /// The ID is appended to whatever _objIDs already holds, because nothing clears the list
        /// here. An area selection is rejected after the check, so this path deletes only non-area
        /// objects, in DM_CALLBACK mode.
        /// </summary>
        public bool DeleteGroupCallback(SktID objID)
        {
            _objIDs.Add(objID);
            if (!CheckObjIDs(_objIDs) || _isAreas)
                return false;
            GroupPrep(true);
            DeleteObjs(DELETE_MODE.DM_CALLBACK);
            return true;
        }

        #endregion

        #region helpers
        #region check selection 
        /// <summary>
        /// Example: [Sector, Shape] gives _isAreas true, and [Sector, Wall] fails at index 1. An
        /// empty list passes, with _isAreas false and _isAllStaircases true.
        /// </summary>
        private bool CheckObjIDs(SktIDs ids)
        {
            // check that area/wall selection is consistent
            _isAreas = false;
            _isAllStaircases = true;
            for (var i = 0; i < ids.Count; i++)
            {
                var pObj = _level.GetByID<Base>(ids[i]);
                if (pObj == null)
                    return false;
                _isAllStaircases &= pObj.IsA(TypeID.Staircase);
                var isArea = pObj.IsA(TypeID.Sector) || pObj.IsA(TypeID.Shape);
                if (i == 0)
                    _isAreas = isArea;
                else if (isArea != _isAreas)
                    return false;
            }
            return true;
        }
        #endregion

        #region Pre-deletion
        /// <summary>
        /// A sector marks its containing group dirty only when that group is a Room. A shape marks
        /// any Dimensioned container dirty. Each one also marks its containing roof dirty, so both
        /// are rebuilt after the delete.
        /// </summary>
        private void SectorPrep(bool isDelete)
        {
            if (!isDelete)
                return;
            foreach (var id in _objIDs)
            {
                var pObj = _level.GetByID<Base>(id);
                if (pObj.IsA(TypeID.Sector))
                {
                    var pSC = (Sector)pObj;
                    var pGrp = pSC.GetContainGroup();
                    if (pGrp != null && pGrp.IsA(TypeID.Room))
                        ((Room)pGrp).Dirty = true;
                    var pRoof = pSC.GetContainRoof();
                    pRoof?.SetDirty();
                }
                else if (pObj.IsA(TypeID.Shape))
                {
                    var pShape = (Shape)pObj;
                    var pGrp = pShape.GetContainGroup();
                    if (pGrp != null)
                    {
                        var pDim = pGrp as Dimensioned;
                        if (pDim != null) pDim.Dirty = true;
                    }
                    var pRoof = pShape.GetContainRoof2();
                    pRoof?.SetDirty();
                }
            }
        }

        /// <summary>
        /// The preparation of a group selection: with prepSubGroups (a delete that is not a move,
        /// or the delete callback) the unselected sub-groups are separated first; a copy or a
        /// move needs none.
        /// </summary>
        private void GroupPrep(bool prepSubGroups)
        {
            if (prepSubGroups)
                SeparateSubGroups();
        }

        /// <summary>
        /// Gathers the sub-groups of each selected non-sector group that are not selected
        /// themselves, and passes them to SubGroup.Separate in a single call before the parent
        /// groups are deleted.
        /// </summary>
        private void SeparateSubGroups()
        {
            var grps = new Groups();
            var subgrps = new SktIDs();
            foreach (var id in _objIDs)
            {
                var pGrp = _level.GetByID<Group>(id);
                if (pGrp == null || pGrp.IsA(TypeID.Sector))
                    continue;
                pGrp.GetSubGroups(grps);
                foreach (var pGrp2 in grps)
                {
                    if (!_objIDs.Contains(pGrp2.ID))
                        subgrps.Add(pGrp2.ID);
                }
            }
            if (!subgrps.IsEmpty())
                new SubGroup(_level).Separate(subgrps);
        }
        #endregion

        #region copying
        /// <summary>
        /// Each object is cloned with its IDs kept and moved under _pCopyLevel. Rooms also add
        /// their wall IDs to a unique set, and those walls are copied afterwards. CopyWalls fills
        /// vertIDs and CopyVerts reads it, so the two calls must stay in this order.
        /// </summary>
        private void CopyObjs(bool isMove)
        {
            var wallIDs = new SktIDs();
            var vertIDs = new SktIDs();
            foreach (var id in _objIDs)
            {
                var pObj = _level.GetByID<Base>(id);
                var pObj2 = (Base)pObj.CloneKeepIDs<Base>();
                pObj2.MoveUnder(_pCopyLevel);
                // In a plain copy, a sub-group whose main group is not in the selection has its
                // main group ID reset to default, so the clone does not point to a group that was
                // not copied.
                if (pObj2.IsA(TypeID.Group) && !isMove)
                {
                    var pGrp2 = (Group)pObj2;
                    if (pGrp2.IsSubGroup() && !_objIDs.Contains(pGrp2.MainGroupID))
                        pGrp2.SetMainGroupID(default(SktID));
                }
                if (!pObj.IsA(TypeID.Room))
                    continue;
                var pRoom = (Room)pObj;
                var ids = new SktIDs();
                pRoom.GetWallIDs(ids);
                wallIDs.AppendSetUnique(ids);
            }
            if (!wallIDs.IsEmpty())
            {
                CopyWalls(wallIDs, vertIDs);
                CopyVerts(wallIDs, vertIDs);
            }
        }

        /// <summary>
        /// The clones are detached. A side whose room is not being copied loses its room link, has
        /// its Dimensioned children from outside this level marked invalid and cleaned up, and
        /// takes its surface height from the other side. The endpoints of the original wall are
        /// collected for CopyVerts.
        /// </summary>
        public void CopyWalls(SktIDs wallIDs, SktIDs vertIDs)
        {
            foreach (var id in wallIDs)
            {
                var pWall = _level.GetByID<Wall>(id);
                if (pWall == null) continue;
                var pWall2 = pWall.CloneKeepIDs<Wall>();
                pWall2.MoveUnder(_pCopyLevel);
                pWall2.SetAttached(false);

                for (var i = 0; i < 2; i++)
                {
                    var id2 = pWall2.GetRoomID(i);
                    if (id2.IsValid() && !_objIDs.Contains(id2))
                    {
                        pWall2.SetRoomID(i, default(SktID));
                        var pSurf = pWall2.GetSurface(i);
                        foreach (var pObj in pSurf.ChildrenOfType<Dimensioned>())
                        {
                            if (pObj.ContainGroupID != _level.ID)
                                pObj.IsValid = false;
                        }
                        pSurf.CleanupAttachedObjects();
                        pWall2.SetSurfaceHeight(i, pWall2.GetSurfaceHeight(i.Other()));
                    }
                }
                vertIDs.AppendUnique(pWall.V0);
                vertIDs.AppendUnique(pWall.V1);
            }
        }

        /// <summary>
        /// Each cloned vertex keeps only references to walls in wallIDs, so it never points to a
        /// wall that was not copied. The foreign IDs are gathered first and removed afterwards,
        /// because removing them during the index loop would change pVrt2.Count and skip entries.
        /// </summary>
        public void CopyVerts(SktIDs wallIDs, SktIDs vertIDs)
        {
            var delWallIDs = new SktIDs();
            for (var i = 0; i < vertIDs.Count; i++)
            {
                var pVrt = _level.GetByID<LevelVertex>(vertIDs[i]);
                if (pVrt == null)
                    continue;
                var pVrt2 = pVrt.CloneKeepIDs<LevelVertex>();
                pVrt2.MoveUnder(_pCopyLevel);
                delWallIDs.Clear();
                for (var j = 0; j < pVrt2.Count; j++)
                {
                    var wID = pVrt2.GetWallID(j);
                    if (!wallIDs.Contains(wID))
                        delWallIDs.AppendUnique(wID);
                }
                for (var j = 0; j < delWallIDs.Count; j++)
                    pVrt2.RemoveWallID(delWallIDs[j]);
            }
        }
        #endregion

        #region deletion
        /// <summary>
        /// Convert a delete request to a list of walls/verts, then do the same special processing for each object.
        /// Unfortunate that the wall/vert deletes are separate. Note that there's two ways of deleting even though
        /// the base level has the same DeleteByID function as its children.
        /// </summary>
        /// <param name="mode"></param>
        private void DeleteObjs(DELETE_MODE mode)
        {
            // Starts empty; DeleteObj fills it with room walls, then DeleteWalls narrows it to the
            // walls it actually removed.
            Sketch.Sys.SktIDs delWallIDs = new SktIDs();
            Sketch.Sys.SktIDs vertIDs = new SktIDs();
            IHost host = _level.Host;
            if (!_isAreas)
            {
                // Only delete and cut reorder the list; move and callback keep the caller's order.
                if (mode == DELETE_MODE.DM_DELETE || mode == DELETE_MODE.DM_CUT)
                {
                    MoveSubGroupsToTopOfList();
                }
            }

            // Runs before item updating starts, so that AllLevelsAffected and the dirty
            // neighbouring roofs are set while every selected roof still exists.
            PreDeleteRoofs();

            host.StartItemUpdating();

            DeleteRoofWallItems(mode);

            for (int j = 0; j < _objIDs.Count; j++)
                DeleteObj(_objIDs[j], delWallIDs, mode);

            PostDeleteRoofs();

            // When no room walls were collected, wall removal, vertex removal and FixWalls are all
            // skipped.
            if (!delWallIDs.IsEmpty())
            {
                DeleteWalls(delWallIDs, vertIDs, mode);

                DeleteVerts(delWallIDs, vertIDs);

                _level.FixWalls();
            }

            host.EndItemUpdating();
        }

        /// <summary>
        /// Rebuilds _objIDs with non-sector sub-groups first and every other group after them. IDs
        /// whose object is not a Group are dropped from the list. Example: [group G, sub-group S,
        /// non-group X] becomes [S, G].
        /// </summary>
        private void MoveSubGroupsToTopOfList()
        {
            var subGroups = new SktIDs();
            var nonSubGroups = new SktIDs();
            foreach (var id in _objIDs)
            {
                var pObj = _level.GetByID<Base>(id);
                if(pObj.IsA(TypeID.Group))
                {
                    if (pObj.IsA(TypeID.Sector) == false && ((Group)pObj).IsSubGroup())
                        subGroups.Add(id);
                    else
                        nonSubGroups.Add(id);
                }
            }
            _objIDs.Clear();
            _objIDs.AddRange(subGroups);
            _objIDs.AddRange(nonSubGroups);
        }

        /// <summary>
        /// Only delete and cut strip the line items attached to the walls of selected Roof2
        /// objects; move and callback leave them in place.
        /// </summary>
        private void DeleteRoofWallItems(DELETE_MODE mode)
        {
            switch (mode)
            {
                case DELETE_MODE.DM_DELETE:
                case DELETE_MODE.DM_CUT:
                    foreach (var id in _objIDs)
                    {
                        var pRoof = _level.GetByID<Roof2>(id);
                        if (pRoof != null)
                        {
                            foreach (var pWall in pRoof.GetWalls())
                                LineItemPasteInfo.RemoveItems(pWall, -1); // delete attachments
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each neighbour of a selected Roof2 that is not selected itself is marked dirty, because
        /// it will lose an adjacent roof.
        /// </summary>
        private void PreDeleteRoofs()
        {
            AllLevelsAffected = false;
            foreach (var id in _objIDs)
            {
                var pRoof = _level.GetByID<Roof2>(id);
                if (pRoof != null)
                {
                    var ids = pRoof.GetAdjRoofIDs();
                    for (var j = 0; j < ids.Count; j++)
                    {
                        var rID2 = ids[j];
                        if (!_objIDs.Contains(rID2))
                        {
                            pRoof = _level.GetByID<Roof2>(rID2);
                            if(pRoof != null && pRoof.Parent != _level)
                            {
                                AllLevelsAffected = true;
                            }
                            pRoof?.SetDirty();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Once the level has no roof left, every label flagged as a roof annotation is deleted
        /// from the level.
        /// </summary>
        private void PostDeleteRoofs()
        {
            if (!_level.HasRoof())
            {
                var pRoofAnnotations = _level.ChildrenOfType<Lbl>();
                foreach (var pLbl in pRoofAnnotations)
                {
                    if (pLbl.IsRoofAnnotation)
                        _level.DeleteByID(pLbl.ID);
                }
            }
        }

        /// <summary>
        /// An ID that no longer resolves is ignored, for example a standard roof that was already
        /// deleted through its room earlier in the same pass.
        /// </summary>
        private void DeleteObj(SktID objID, SktIDs wallIDs, DELETE_MODE mode)
        {
            var pObj = _level.GetByID<Base>(objID);
            if (pObj == null)
                return;

            // Top-level groups that are not sectors, shapes or sub-groups have their grouping
            // element removed from the host, except during a move. DeleteGroup's status is
            // ignored.
            if (!pObj.IsA(TypeID.Sector) && !pObj.IsA(TypeID.Shape) && pObj.IsA(TypeID.Group) && 
                !((Group)pObj).IsSubGroup() && mode != DELETE_MODE.DM_MOVE)
            {
                DeleteGroup(pObj);
            }
            // A room adds its walls to the shared set. Its attached custom standard roof is
            // deleted and the link is cleared; only a true delete also removes that roof's
            // grouping element.
            if (pObj.IsA(TypeID.Room))
            {
                var pRoom = (Room)pObj;
                var ids = new SktIDs();
                pRoom.GetWallIDs(ids);
                wallIDs.AppendSetUnique(ids);
                var rID = pRoom.CustomRoofAttached;
                if (rID.IsValid())
                {
                    var pRoof = _level.GetByID<StdRoof2>(rID);
                    if (pRoof != null)
                    {
                        if (mode == DELETE_MODE.DM_DELETE)
                        {
                            //add for 4.0 to delete the grouping element for the standard roof
                            var info = new GroupingElement();
                            info.ID = pRoof.GrpID;
                            _level.Host.DeleteGroupingElement(info);
                        }

                        _level.DeleteByID(rID);
                        //delete the standard roof attached to the room
                        pRoom.CustomRoofAttached = default(SktID);
                    }
                }
            }
            if (pObj.IsA(TypeID.StdRoof2) && mode == DELETE_MODE.DM_DELETE)
            {
                //3.8.4 Remove Snap Records for the standard roof's walls
                foreach (var re in ((StdRoof2)pObj).GetWalls())
                    re.ClearSharedSnapRecordIDs();
            }

            // Attachments of Dimensioned objects are kept during a move and removed in every other
            // mode.
            if (pObj.IsA(TypeID.Dimensioned, true) && mode != DELETE_MODE.DM_MOVE)
                LineItemPasteInfo.RemoveItems((Dimensioned)pObj, -1); // attachments
            // In wire-face group mode, a RoofWireFace whose parent is a RoofWireFrame2 is removed
            // through the frame. A wire face without such a parent is not deleted in that mode.
            if (_level.IsWireFaceGroupMode && pObj.IsA(TypeID.RoofWireFace))
            {
                if (pObj.Parent is RoofWireFrame2 pWF)
                {
                    pWF.DeleteWireFaceOrArea(objID);
                    return;
                }
            }
            else
            {
                _level.DeleteByID(objID);
            }
        }

        /// <summary>
        /// The first pass marks each wall and its attached walls dirty, plus every wall of each
        /// unselected neighbouring room (each room only once, tracked in ids3), and collects the
        /// endpoints. The second pass unlinks the selected rooms. Example: a wall between a
        /// selected room R and an unselected room S keeps S and survives, while a wall between R
        /// and no room is left with no rooms and is deleted.
        /// </summary>
        private void DeleteWalls(SktIDs wallIDs, SktIDs vertIDs, DELETE_MODE mode)
        {
            var ids2 = new SktIDs();
            var ids3 = new SktIDs();
            // walls to be deleted and their original rooms
            var roomIDsByWallID = new Dictionary<SktID, List<SktID>>();
            for (var i = 0; i < wallIDs.Count; i++)
            {
                var pWall = _level.GetByID<Wall>(wallIDs[i]);
                if (pWall == null) continue;
                pWall.MakeThisAndAllAttachedWallsDirty();
                for (var j = 0; j < 2; j++)
                {
                    var rid = pWall.GetRoomID(j);
                    if (rid.IsValid() && !_objIDs.Contains(rid) && !ids3.Contains(rid))
                    {
                        ids3.AppendUnique(rid);
                        var pRoom = pWall.GetRoom(j);
                        if (pRoom != null)
                        {
                            foreach (var pWall2 in pRoom.GetWalls())
                                pWall2.MakeThisAndAllAttachedWallsDirty();
                        }
                    }
                }
                vertIDs.AppendUnique(pWall.V0);
                vertIDs.AppendUnique(pWall.V1);
            }

            foreach (var wID in wallIDs)
            {
                var pWall = _level.GetByID<Wall>(wID);
                if (pWall == null) continue;
                var rID0 = pWall.Room0;
                var rID1 = pWall.Room1;
                // The keys are unique only because wallIDs was built with AppendSetUnique; a
                // repeated wall ID would make Add throw.
                roomIDsByWallID.Add(pWall.ID, new List<SktID> { rID0, rID1 });  // save the deleted room IDs

                for (var i = 0; i < 2; i++)
                {
                    if (_objIDs.Contains(pWall.GetRoomID(i)))
                    {
                        pWall.SetRoomID(i, default(SktID));
                        pWall.SetSurfaceHeight(i, pWall.GetSurfaceHeight(i.Other()));
                        var pSurf = pWall.GetSurface(i);
                        foreach (var pObj in pSurf.ChildrenOfType<Dimensioned>())
                        {
                            if (pObj.ContainGroupID != _level.ID) // don't invalidate room-level attached items
                                pObj.IsValid = false;
                        }
                        pSurf.CleanupAttachedObjects();
                    }
                }
                // invalidate LineItem attachments if homeless

                if (!pWall.Room0.IsValid() && !pWall.Room1.IsValid())
                {
                    if (mode != DELETE_MODE.DM_MOVE)
                    {
                        LineItemPasteInfo.RemoveItems(pWall, -1);
                        for (var i = 0; i < 2; i++)
                            LineItemPasteInfo.RemoveItems(pWall.GetSurface(i), -1);
                    }
                    ids2.Add(pWall.ID);
                }
            }
            // Walls about to be deleted get their original room IDs back, so the deletion that
            // follows sees the rooms they belonged to.
            foreach (var wID in ids2)
            {
                var pWall = _level.GetByID<WallBase>(wID);
                if (pWall == null) continue;
                roomIDsByWallID.TryGetValue(wID, out var ids);
                if (ids != null)
                {
                    pWall.SetRoomID(0, ids[0]);
                    pWall.SetRoomID(1, ids[1]);
                }
            }
            var host = _level.Host;
            for (var i = 0; i < ids2.Count; i++)
            {
                var pWall = _level.GetByID<WallBase>(ids2[i]);
                if (pWall == null) continue;
                pWall.ClearSharedSnapRecordIDs();
                _level.DeleteByID(pWall.ID);
            }

            // After a real deletion removes walls, each line item of the level's group whose Calc
            // simplifies under the level's variable rules is rewritten and sent back to the host.
            if (mode != DELETE_MODE.DM_MOVE && ids2.Count > 0)
            {
                // mini-eval for group rules
                var brackets = new ExpressionEvaluator();
                _level.GetVariableRules(brackets);
                var pTrans = new List<ISketchTransferItemDoc>();
                host.GetLinItems(_level.GrpID, pTrans, false); // get all the line items for the group being deleted
                foreach (var pTrans2 in pTrans) // check which entries have math in the calc
                {
                    var res = brackets.Simplify(pTrans2.Calc); // simplify math
                    if (res != pTrans2.Calc)
                    {
                        pTrans2.Calc = res; // set it back in the doc, this will be transfered on deletion
                        host.ModifyLineItem(pTrans2);
                    }
                }
            }
            // The caller's set is replaced with only the walls actually deleted, and DeleteVerts
            // strips these from the vertices.
            wallIDs.CopyFrom(ids2); // return the new set back for the caller
        }

        /// <summary>
        /// Vertices come from every candidate wall, including walls that survived. A vertex left
        /// with no walls is deleted; otherwise its remaining walls are marked dirty so they are
        /// rebuilt.
        /// </summary>
        private void DeleteVerts(SktIDs delWallIDs, SktIDs vertIDs)
        {
            for (var i = 0; i < vertIDs.Count; i++)
            {
                var pVrt = _level.GetByID<LevelVertex>(vertIDs[i]);
                if (pVrt != null)
                {
                    foreach (var wID in delWallIDs)
                        pVrt.RemoveWallID(wID);
                }
                if (pVrt?.Count == 0)
                    _level.DeleteByID(pVrt.ID);
                else if (pVrt != null)
                {
                    for (var j = 0; j < pVrt.Count; j++)
                    {
                        var pVWall = pVrt.GetWall(j);
                        if (pVWall != null)
                            pVWall.Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets host.DeleteFromSketch to true only for the duration of the host call, then clears
        /// it. When the flag is already set, the host is not called and OK is returned.
        /// </summary>
        private Status DeleteGroup(Base pObj)
        {
            var pInfo = new GroupingElement();
            pInfo.ID = ((Group)pObj).GrpID;

            var host = _level.Host;
            if (!host.DeleteFromSketch)
            {
                host.DeleteFromSketch = true;
                var status = host.DeleteGroupingElement(pInfo);
                host.DeleteFromSketch = false;
                return status;
            }
            return Status.OK;
        }
        #endregion
        #endregion

        #region fields
        private Level _level;
        /// <summary>
        /// Working selection that every entry point loads before any prep or delete step reads it;
        /// MoveSubGroupsToTopOfList can reorder and shorten it.
        /// </summary>
        private SktIDs _objIDs;
        private Level _pCopyLevel;
        /// <summary>
        /// Set by CheckObjIDs; chooses sector or group handling and whether sub-groups are
        /// reordered.
        /// </summary>
        private bool _isAreas;
        private bool _isAllStaircases;
        private bool _levelDelete;
        #endregion

        #region helper enums
        /// <summary>
        /// The type of operation that's to be performed
        /// </summary>
        private enum DELETE_MODE
        {
            /// <summary>
            /// A move keeps grouping elements, wall and surface line items and Dimensioned
            /// attachments.
            /// </summary>
            DM_MOVE,
            DM_DELETE,
            DM_CALLBACK,
            /// <summary>
            /// A cut deletes like DM_DELETE, but does not delete the grouping element of an
            /// attached standard roof or clear snap records.
            /// </summary>
            DM_CUT
        }
        #endregion
    }
}
