using System.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch
{
    namespace Busi
    {
        public abstract class Visitor
        {
            public abstract ResultCodes VisitObject(Base pObject);
        }

        public class UpdateGroupingVisitor : Visitor
        {
            public UpdateGroupingVisitor(SktIDs path, IHost pHost) : this(path, pHost, true) { }

            public UpdateGroupingVisitor(SktIDs path, IHost pHost, bool updateAll) : this(path, pHost, updateAll, null)
            {
            }

            public UpdateGroupingVisitor(SktIDs path, IHost pHost, bool updateAll, SktIDs recalcQtyIds)
            {
                _path = path;
                _pHost = pHost;
                _updateAll = updateAll;
                _forceRecalcQtyIds = recalcQtyIds;
            }

            public override ResultCodes VisitObject(Base pObject)
            {
                int indx = _path.IndexOf(pObject.ID);
                // True when this object lies on the path but is not its last element, meaning the
                // visitor still has to walk further down.
                bool gettingDescendant = indx >= 0 && (indx < _path.Count - 1);
                // && binds tighter than ||. This reads as (updateAll and has children) or
                // gettingDescendant.
                if (_updateAll && pObject.HasChildren() || (gettingDescendant))
                {
                    if (pObject.HasChildren())
                    {
                        //update grouping while we are visiting all nodes
                        //value levels
                        if (pObject.IsA(TypeID.Level))
                        {
                            Level pLev = (Level)pObject;
                            //star cannot be levels with grouping off, or value levels that are already root levels.
                            if (pLev.GrpID != 0 && (_updateAll || pLev.Dirty))
                            {
                                pLev.UpdateGrouping(false);
                                GroupingElement grpElem = new GroupingElement();
                                pLev.InitializeGrpElem(grpElem);
                                _pHost.RecalculateAllQuantities(grpElem);
                                pLev.Dirty = false;
                            }
                        }
                        //star all wall groups and all top level groups, but not subgroups, sectors
                        //and not descendants
                        else if (pObject.IsA(TypeID.Group))
                        {
                            Group zGrp = (Group)pObject;
                            // Subgroups and sectors are updated through their main group, so they
                            // are skipped here to avoid updating them twice.
                            if (!zGrp.IsSubGroup() && !zGrp.IsA(TypeID.Sector)) //we update all subgroup and sectors with their main
                            {
                                if (_updateAll || zGrp.Dirty)
                                {
                                    zGrp.UpdateGrouping(_forceRecalcQtyIds != null && _forceRecalcQtyIds.Contains(zGrp.ID));
                                    zGrp.Dirty = false;
                                }
                            }
                        }
                        //visit children of the containers we've stopped at (if we're starring all objects)
                        if (!_updateAll)
                        {
                            return pObject.SendVisitorAlongPath(this, _path);
                        }
                        else if (pObject.IsA(TypeID.Group) || (pObject.IsA(TypeID.RoofWireFrame) &&
                            ((pObject.Parent as RoofWireFrameGroup) != null) &&
                            (pObject.Parent as RoofWireFrameGroup).GetIsWireFaceGroupMode()))
                        {
                            //groups star their main when star=true.
                            return pObject.SendVisitorToAllChildren(this);
                        }
                    }
                    else
                    {
                        // An object on the path that has no children cannot carry the walk any
                        // further.
                        return ResultCodes.RC_BAD_OBJECT_TYPE;
                    }
                }
                else
                { //we already found part of the path, we should just star these above, and then 
                    //punt the rest of the way
                    //value levels
                    if (pObject.IsA(TypeID.Level))
                    {
                        Level pLev = (Level)pObject;
                        //star cannot be levels with grouping off, or value levels that are already root levels.
                        if (pLev.GrpID != 0)
                        {
                            if (_updateAll || pLev.Dirty)
                            {
                                pLev.UpdateGrouping(false);
                                GroupingElement grpElem = new GroupingElement();
                                pLev.InitializeGrpElem(grpElem);
                                _pHost.RecalculateAllQuantities(grpElem);
                                pLev.Dirty = false;
                            }
                        }
                        //visit all children of the parents we bail at,  Always have to do this here.
                        //needed for both -a and for arbitrary callers. (Deframe, layout algorithms use this)
                        return pObject.SendVisitorToAllChildren(this);
                    }
                    //initial root group is the only place we may bail here.
                    else if (pObject.IsA(TypeID.Group))
                    {
                        Group zGrp = (Group)pObject;
                        //is this the top level of our path?
                        bool isLastPathItem = indx != -1;
                        //star all wall groups and all subgroups, but not descendants
                        //star subgroups.
                        if (!zGrp.IsSubGroup() && !zGrp.IsA(TypeID.Sector)) //we update all subgroup and sectors with their main
                        {
                            if (_updateAll || zGrp.Dirty)
                            {
                                zGrp.UpdateGrouping(_forceRecalcQtyIds != null && _forceRecalcQtyIds.Contains(zGrp.ID));
                                zGrp.Dirty = false;
                            }
                        }
                        //otherwise do whichever is last in the above logic
                        else if (isLastPathItem)
                        {
                            if (_updateAll || zGrp.Dirty)
                            {
                                zGrp.UpdateGrouping(_forceRecalcQtyIds != null && _forceRecalcQtyIds.Contains(zGrp.ID));
                                zGrp.Dirty = false;
                            }
                        }
                    }
                }
                return ResultCodes.RC_OK;
            }
            SktIDs _path;
            IHost _pHost;
            bool _updateAll;
            SktIDs _forceRecalcQtyIds; //groups and subgroups that are force-recalc'ed, regardless of dirty flag when star -a
        }

        // Visitor to update a level or levels in a stack.
        public class UpdateWallSurfacesVisitor : Visitor
        {
            public UpdateWallSurfacesVisitor(bool all) : this(all, null, false, true) { }
            public UpdateWallSurfacesVisitor(bool all, SktIDs levelPath) : this(all, levelPath, false, true) { }
            public UpdateWallSurfacesVisitor(bool all, SktIDs levelPath, bool endDrag) : this(all, levelPath, endDrag, true) { }
            public UpdateWallSurfacesVisitor(bool all, SktIDs levelPath, bool endDrag, bool updateFraming)
            {
                _all = all;
                _endDrag = endDrag;
                _updateFraming = updateFraming;
                _levelPath = levelPath;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                TypeID type = pObject.SketchType;
                if (type == TypeID.Level)
                {
                    Level pLevel = (Level)pObject;
                    // A level is the deepest object visited; its children are not visited, since
                    // UpdateSurfaces handles them.
                    pLevel.UpdateSurfaces(true, _all, _endDrag, _updateFraming);
                    return ResultCodes.RC_OK;
                }
                else if (pObject.HasChildren())
                {
                    Base pParent = pObject;
                    if (_levelPath != null)
                    {
                        return pParent.SendVisitorAlongPath(this, _levelPath);
                    }
                    else
                    {
                        return pParent.SendVisitorToAllChildren(this);
                    }
                }
                return ResultCodes.RC_OK;
            }
            bool _all, _endDrag, _updateFraming;
            SktIDs _levelPath;
        }

        // Visitor to update walls and their children.
        public class UpdateWallObjectsVisitor : Visitor
        {
            public UpdateWallObjectsVisitor(SktIDs objPath) : this(objPath, null) { }
            public UpdateWallObjectsVisitor(SktIDs objPath, SktIDs skipWallIDs) : this(objPath, skipWallIDs, null) { }
            public UpdateWallObjectsVisitor(SktIDs objPath, SktIDs skipWallIDs, PointD? moveVector)
            {
                _objPath = objPath;
                _skipWallIDs = skipWallIDs;
                _moveVector = moveVector;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                // Walls are updated as a whole. The optional move vector is passed on to sectors
                // and shapes.
                if (pObject != null && (pObject.IsA(TypeID.Wall) || pObject.IsA(TypeID.RoofWall)))
                {
                    WallBase pWall = (WallBase)pObject;
                    pWall.UpdateObjectsWM();
                    pWall.UpdateSectorsWM(_moveVector);
                    pWall.UpdateShapesWM(_moveVector, out _);
                    return ResultCodes.RC_OK;
                }
                else if (pObject != null && pObject.IsA(TypeID.LevelVertex))
                {
                    Base pLevel = pObject.Parent;
                    LevelVertex pVert = (LevelVertex)pObject;
                    for (int i = 0; i < pVert.Count; i++)
                    {
                        SktID wallID = pVert.GetWallID(i);
                        // Skipped walls and empty wall slots are ignored. The wall is looked up in
                        // the vertex's parent level.
                        if (!IDMethods.IsNone(wallID) && (_skipWallIDs == null || !_skipWallIDs.Contains(wallID)))
                        {
                            WallBase pWall = pLevel.GetByID<WallBase>(wallID);
                            if (pWall != null)
                            {
                                pWall.UpdateObjectsVM(pWall.GetEnd(pVert.ID));
                                pWall.UpdateSectorsVM(pVert.ID);
                                pWall.UpdateShapesVM(pVert.ID, out _);
                            }
                        }
                    }
                    return ResultCodes.RC_OK;
                }
                else if (pObject != null && pObject.HasChildren())
                {
                    Base pParent = pObject;
                    return pParent.SendVisitorAlongPath(this, _objPath);
                }
                return ResultCodes.RC_OK;
            }
            SktIDs _objPath, _skipWallIDs;
            PointD? _moveVector;
        }

        public class BoundingCubeVisitor : Visitor
        {
            public BoundingCubeVisitor(SktIDs objPath, bool idsArePath) : this(objPath, idsArePath, null) { }
            public BoundingCubeVisitor(SktIDs objPath, bool idsArePath, DisplayParams dp)
            {
                _ids = objPath;
                _idsArePath = idsArePath;
                _dp = dp;
                // Starts inverted, lo = Max and hi = Min, so the first GetBoundingCube call sets
                // the bounds. If no object is matched, GetBounds returns that inverted pair.
                _lo = PointD.Max;
                _hi = PointD.Min;
            }
            public void GetBounds(out PointD lo, out PointD hi) { lo = _lo; hi = _hi; }
            public override ResultCodes VisitObject(Base pObject)
            {
                if (_idsArePath)
                {
                    // In path mode only the last ID is measured; earlier IDs just steer the
                    // descent.
                    if (pObject.ID == _ids.GetLast())
                    {
                        AddBounds(pObject, ref _lo, ref _hi, _dp);
                        return ResultCodes.RC_OK;
                    }
                    else if (pObject.HasChildren())
                    {
                        Base pParent = pObject;
                        return pParent.SendVisitorAlongPath(this, _ids);
                    }
                    else
                    {
                        return ResultCodes.RC_BAD_OBJECT_TYPE;
                    }
                }
                else
                {
                    // In set mode every listed object found anywhere in the tree is accumulated.
                    // Children of a matched object are not visited.
                    if (_ids.Contains(pObject.ID))
                    {
                        AddBounds(pObject, ref _lo, ref _hi, _dp);
                        return ResultCodes.RC_OK;
                    }
                    else if (pObject.HasChildren())
                    {
                        Base pParent = pObject;
                        return pParent.SendVisitorToAllChildren(this);
                    }
                    else
                    {
                        return ResultCodes.RC_OK;
                    }
                }
            }
            SktIDs _ids;
            bool _idsArePath;
            DisplayParams _dp;
            PointD _lo;
            PointD _hi;
            // Widens lo/hi by the object's bounding cube; an empty cube leaves them as they are.
            static void AddBounds(Base obj, ref PointD lo, ref PointD hi, DisplayParams dp)
            {
                BoundingCube bc = obj.GetBoundingCube(dp);
                if (bc.IsEmpty())
                    return;
                lo = new PointD(Math.Min(lo.X, bc.Lo.X), Math.Min(lo.Y, bc.Lo.Y), Math.Min(lo.Z, bc.Lo.Z));
                hi = new PointD(Math.Max(hi.X, bc.Hi.X), Math.Max(hi.Y, bc.Hi.Y), Math.Max(hi.Z, bc.Hi.Z));
            }
        }

        // Visitor to update a level or levels in a stack.
        public class UpdateAlgorithmVisitor : Visitor
        {
            public UpdateAlgorithmVisitor(SktIDs path) : this(path, true) { }
            public UpdateAlgorithmVisitor(SktIDs path, bool updateAll)
            {
                _path = path;
                _updateAll = updateAll;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                int indx = _path.IndexOf(pObject.ID);
                if (_updateAll || (indx >= 0 && indx < _path.Count - 1))
                {
                    if (pObject.HasChildren())
                    {
                        if (pObject.IsA(TypeID.Level))
                        {
                            Level pLevel = (Level)pObject;
                            if (_updateAll || pLevel.Dirty)
                            {
                                // In the on-path or update-all branch, structural levels are
                                // skipped. The later stray-level branch does not check the
                                // structure type.
                                if (pLevel.GetStructure()?.StructureType != StructureType.Structural)
                                    pLevel.UpdateMaterialAlgorithms();
                            }
                        }
                        //visit children of the containers we've stopped at (if we're starring all objects)
                        if (!_updateAll)
                        {
                            return pObject.SendVisitorAlongPath(this, _path);
                        }
                        else if (pObject.IsA(TypeID.Level))
                        {
                            //do not descend any farther.
                            return ResultCodes.RC_OK;
                        }
                        return pObject.SendVisitorToAllChildren(this);
                    }
                    else if (!_updateAll)
                    {
                        return ResultCodes.RC_BAD_OBJECT_TYPE;
                    }
                    //else if we fall through, we are updating all and the explicit target has no children.
                    //fall through to one last routine below, to update and visit all its children.
                }
                //update any stray value levels in descendants of InitialRootLevels below; we need to do this
                //for both -a and punting explicitly in the middle of the path.
                if (pObject.IsA(TypeID.Level))
                {
                    Level pLev = (Level)pObject;
                    //star cannot be levels with grouping off, or value levels that are already root levels.
                    if (pLev.GrpID != 0)
                    {
                        if (_updateAll || pLev.Dirty)
                        {
                            pLev.UpdateMaterialAlgorithms();
                        }
                    }
                    //visit all children of the parents we bail at.  This routine should always do this.
                    //needed for both -a and for arbitrary callers. (deframe, layout algorithms use this)
                    return pObject.SendVisitorToAllChildren(this);
                }
                return ResultCodes.RC_OK;
            }
            SktIDs _path;
            bool _updateAll;
        }

        // Visitor to fixup groups and subgroup references.
        // No caller in the tree; it reads and writes a main-group ID that no version of Group keeps.
#if false
        public class SubgroupFixupVisitor : Visitor
        {
            public SubgroupFixupVisitor(Fixup<SktID> fixup)
            {
                _fixup = fixup;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                // Only non-sector subgroups carry a main-group reference that needs remapping.
                if (pObject.IsA(TypeID.Group) && !pObject.IsA(TypeID.Sector) && ((Group)pObject).IsSubGroup())
                {
                    SktID gid = ((Group)pObject).GetMainGroupID();
                    _fixup.FixupID(ref gid);
                    ((Group)pObject).SetMainGroupID(gid);
                }
                if (pObject.HasChildren())
                {
                    return pObject.SendVisitorToAllChildren(this);
                }
                return ResultCodes.RC_OK;
            }
            Fixup<SktID> _fixup;
        }
#endif

        // Visitor to paste into a level.
        // PasteVisitor and the two wall-merge candidate visitors have no caller in the tree and read
        // members no version of Paste, View, Level or MergeInfo holds (GetDestObject, GetCurrent,
        // GetObjsByType, candContainerPath).
#if false
        public class PasteVisitor : Visitor
        {
            public Result PasteResult { get; private set; }
            public PasteVisitor(Paste pastePrim, View activeView, PointD focusPt)
            {
                _pastePrim = pastePrim;
                _activeView = activeView;
                _focusPt = focusPt;
                // Starts as non-conformal. It stays that way unless a level is reached or a leaf
                // sets ObjectNotFound.
                PasteResult = new Result(ResultCodes.RC_BAD_OBJECT_TYPE, "");
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                // A level whose paste type is not pasteable falls through and descends like any
                // other container.
                if (pObject.IsA(TypeID.Level) && Validate.IsPasteable( _pastePrim.GetPasteObjType()))
                {
                    PasteResult = ((Level)pObject).Paste(_pastePrim, _activeView, _focusPt);
                    return ResultCodes.RC_OK;
                }
                else if (pObject.HasChildren())
                {
                    SktIDs pClipboard = _pastePrim.GetDestObject();
                    if (pClipboard == null)
                    {
                        pClipboard = _activeView.GetCurrent();
                    }
                    return pObject.SendVisitorAlongPath(this, pClipboard);
                }
                PasteResult.Set(ResultCodes.RC_OBJ_NOT_FOUND);
                return ResultCodes.RC_OK;
            }
            Paste _pastePrim;
            View _activeView;
            PointD _focusPt;
        }

        public class WallMergeCandidateVisitor : Visitor
        {
            public PointD MergeVector
            {
                get { return _mergeVector; }
            }

            public WallMergeCandidateVisitor(MergeInfo mergeInfo, SktIDs srchIDs, bool allowSnapping)
            {
                _mergeInfo = mergeInfo;
                _srchIDs = srchIDs;
                _allowSnapping = allowSnapping;
                _mergeVector = PointD.Origin;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                switch (pObject.SketchType)
                {
                    case TypeID.Wall:
                    case TypeID.SectorWall:
                    case TypeID.RoofWall:
                        {
                            // A false result from the wall ends the whole visit; the non-Ok code
                            // stops traversal.
                            if (!((Wall)pObject).GetWallMergeCandidates(_mergeInfo, ref _mergeVector, _srchIDs, _allowSnapping))
                                return ResultCodes.RC_BAD_OBJECT_TYPE; //return non-zero to stop visiting.
                        }
                        return ResultCodes.RC_OK;

                    case TypeID.Level:
                        {
                            // Only the level at the end of the candidate container path is
                            // searched. Other levels pass through to descend along the path.
                            if (pObject.ID == _mergeInfo.candContainerPath.GetLast()) //this is our target Level.
                            {
                                Level pLevel = (Level)pObject;
                                Walls fullyCoveredRoomWalls = new Walls();
                                Walls allRoomWalls = new Walls();
                                pLevel.GetObjsByType(TypeID.Wall, allRoomWalls, true); //get all walls in this Level, including children.
                                foreach (Wall wall in allRoomWalls)
                                {
                                    // Sector walls are excluded so that only walls bounding whole
                                    // rooms are offered as candidates.
                                    if (!wall.IsA(TypeID.SectorWall))
                                        fullyCoveredRoomWalls.Add(wall);
                                }
                                if (!pLevel.GetWallMergeCandidates(fullyCoveredRoomWalls, _mergeInfo, ref _mergeVector, _srchIDs, _allowSnapping))
                                    return ResultCodes.RC_BAD_OBJECT_TYPE; //return non-zero to stop visiting.
                                return ResultCodes.RC_OK;
                            }
                        }
                        break;
                }
                //Examine immediate children only.
                if (pObject.HasChildren())
                {
                    // Also reached by levels that are not the target, so the walk goes one level
                    // deeper along the path.
                    return pObject.SendVisitorAlongPath(this, _mergeInfo.candContainerPath);
                }
                return ResultCodes.RC_OK;
            }
            MergeInfo _mergeInfo;
            PointD _mergeVector;
            SktIDs _srchIDs;
            bool _allowSnapping;
        }

        public class WallMergeCandidateRoomPasteVisitor : Visitor
        {
            public WallMergeCandidateRoomPasteVisitor(Paste pastePrim, View activeView)
            {
                _pastePrim = pastePrim;
                _activeView = activeView;
            }
            public override ResultCodes VisitObject(Base pObject)
            {
                switch (pObject.SketchType)
                {
                    case TypeID.Level:
                        {
                            Level pLevel = (Level)pObject;
                            // The result from the level is not checked; visiting always reports Ok
                            // here.
                            pLevel.GetWallMergeCandidatesRmPaste(_pastePrim, _activeView);
                        }
                        return ResultCodes.RC_OK;

                    default:
                        {
                            //Examine immediate children only.
                            if (pObject.HasChildren())
                            {
                                return pObject.SendVisitorAlongPath(this, _pastePrim.GetDestObject());
                            }
                        }
                        break;
                }
                return ResultCodes.RC_OK;
            }
            Paste _pastePrim;
            View _activeView;
        }
#endif
    }
}
