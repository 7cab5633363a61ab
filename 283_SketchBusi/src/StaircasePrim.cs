using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    // No caller in the tree, and written against members no version of Level, Document,
    // Staircase or StaircaseWall holds (GetFirstChildByType/GetNextChildByType, GetObjByPath,
    // DeleteChildByID, the (room, orientation, metric) staircase constructor and the public
    // CopyFrom of the staircase wall).
#if false
    /// <summary>
    /// Turns a room on a level into a staircase. SelectRoom must run first; every other method
    /// returns false, null or nothing until it has found a room.
    /// </summary>
    public class StaircasePrim
    {
        private readonly Document _doc;
        private Level _pLevel;
        private Room _pRoom;

        public StaircasePrim(Document doc)
        {
            _doc = doc;
        }

        // return the direction of the stairs in orientation (in x-y plane)
        // this function returns false when the point is not located inside of the staircase polygon
        private bool GetOrientation(PointD point, out PointD orientation)
        {
            // Default result is +Y, so callers get a unit vector even when false is returned.
            orientation = new PointD(0.0, 1.0, 0.0);
            PointD[] polyPt = new PointD[4];
            if (_pRoom == null)
                return false;

            Polygon poly = _pRoom.GetStaircasePolygon();
            if (!poly.IsPtInside(point))
                return false;
            for (int i = 0; i < 4; i++)
                polyPt[i] = poly.GetPoint(i);
            double aspectRatio;
            // Sides 0 and 1 are compared by length; a zero-length side 1 would divide by zero, so
            // such a polygon yields no orientation.
            if (!polyPt[1].IsEqual(polyPt[2]))
                aspectRatio = polyPt[0].Distance(polyPt[1]) / polyPt[1].Distance(polyPt[2]);
            else
                return false;
            int iClosest = 0;
            double distToClosestSeg = 0.0;
            for (int i = 0; i < 4; i++)
            {
                LineSeg lineSeg = new LineSeg(polyPt[i], polyPt[(i + 1) % 4]);
                double dist = lineSeg.DistanceXY(point);
                // we have to consider the aspect ratio to find the closest line segment
                if (!SktMath.IsOdd(i))
                    dist *= aspectRatio;

                if (i == 0 || dist < distToClosestSeg)
                {
                    iClosest = i;
                    distToClosestSeg = dist;
                }
            }
            // The direction runs along the side after the closest one, pointing away from it:
            // corner (i+2) minus corner (i+1), so stairs run away from the clicked side.
            orientation = polyPt[(iClosest + 2) % 4];
            orientation = orientation.Subtract(polyPt[(iClosest + 1) % 4]);
            orientation = orientation.Normalize();
            return true;
        }

        /// <summary>
        /// Only widens lo/hi, so callers must seed them; with no room they are left unchanged.
        /// </summary>
        public void GetBoundingCube(ref PointD lo, ref PointD hi)
        {
            if (_pRoom == null)
                return;

            Polygon poly = _pRoom.InteriorPolygon;
            for (int i = 0; i < 4; i++)
            {
                PointD pt = poly.GetPoint(i);
                lo = PointD.GetMin(lo, pt);
                hi = PointD.GetMax(hi, pt);
            }
        }

        public bool CanDoStaircase()
        {
            string errorMsg;
            return CanDoStaircase(out errorMsg);
        }

        public bool CanDoStaircase(out string errorMsg)
        {
            errorMsg = string.Empty;
            if (this._pRoom == null)
                return false;
            // An existing staircase skips these checks so its orientation can still be changed;
            // the shape check below still applies.
            if (!this._pRoom.IsA(TypeID.Staircase)) {
                // Check if there is any stair already created for this room.
                BaseIterator it = null;
                try {
                    var child = this._pLevel.GetFirstChildByType<Sector>(TypeID.Staircase, out it);
                    while (child != null) {
                        // A stair already tied to this room blocks conversion.
                        if (child.ContainGroupID == this._pRoom.ID) {
                            errorMsg = RC.GetStr("NO_STAIRS_REFERENCE_AREA");
                            return false;
                        }
                        child = this._pLevel.GetNextChildByType<Sector>(it);
                    }
                }
                finally {
                    // The iterator is disposed even on the early return inside the loop.
                    if (it != null)
                        it.Dispose();
                }
                if (this._pRoom.CeilingType != CeilingTypeID.FLAT_CEILING) {
                    errorMsg = RC.GetStr("NO_STAIRS_NON_FLAT_CEILING");
                    return false;
                }
            }

            if (!Staircase.IsValidShape(this._pRoom)) {
                errorMsg = RC.GetStr("NO_STAIRS_NON_RECT_ROOM");
                return false;
            }
            return true;
        }

        public bool SelectRoom(SktIDs selPath, PointD point)
        {
            var doc = this._doc;
            Base pCopy = doc.GetObjByPath(selPath);

            // Cleared first so a failed selection never leaves an earlier room active.
            this._pLevel = null;
            this._pRoom = null;

            if (pCopy == null || !pCopy.IsA(TypeID.Level))
                return false;

            this._pLevel = (Level) pCopy;

            BaseIterator it = null;
            try {
                var child = this._pLevel.GetFirstChildByType<Room>(TypeID.Room, true, ref it);
                while (child != null) {
                    // select only when the room is a "flat" room!! It, for example, CustomShroom, collides with the staircase function.
                    if ((child.IsA(TypeID.Room, false) || child.IsA(TypeID.Staircase)) && child.InteriorPolygon.IsPtInside(point)) {
                        this._pRoom = (Room) child;
                        break;
                    }
                    child = this._pLevel.GetNextChildByType<Room>(it);
                }
            }
            finally {
                if (it != null)
                    it.Dispose();
            }

            return this._pRoom != null;   // Not found!!
        }

        public bool DoStaircase(PointD point)
        {
            if (!CanDoStaircase())
                return false;
            // check if point is in element!!
            PointD orientation;
            if (!GetOrientation(point, out orientation))
                return false;
            // If the room already is a staircase, only its orientation is set.
            // It cannot be created additionally!
            if (_pRoom.IsA(TypeID.Staircase))
            {
                ((Staircase)_pRoom).SetOrientation(orientation);
            }
            else
            {
                var pLevel = this._pLevel;
                var pRoom = this._pRoom;

                // The new staircase is built from the room before the room is removed from the
                // level.
                var pNewStair = new Staircase(pRoom, orientation, pRoom.GetIsMetric());
                IStaircaseConstrOpts constrOpts = pLevel.Host.GetStaircaseConstructionDefaults();
                // Without host defaults the staircase keeps the values set by its constructor.
                if (constrOpts != null)
                {
                    pNewStair.StaircaseConstruction = constrOpts.StaircaseConstruction;
                    pNewStair.RoughStringers = constrOpts.StaircaseRoughStringers;
                    pNewStair.Risers = constrOpts.StaircaseRisers;
                    pNewStair.Treads = constrOpts.StaircaseTreads;
                    // The count is cast to uint, so a negative value would wrap.
                    pNewStair.NumStringers = (uint)constrOpts.NumRoughStringers;
                    pNewStair.FinishedTreads = constrOpts.StaircaseFinishedTreads;
                    pNewStair.StartingStep = constrOpts.StaircaseStartingStep;
                    pNewStair.SkirtWall = constrOpts.StaircaseSkirtWall;
                    pNewStair.SkirtOpen = constrOpts.StaircaseSkirtOpen;
                }
                pLevel.DeleteChildByID(pRoom.ID);
                pLevel.AddChild(pNewStair);
                // From here on the selection points at the new staircase, so later calls act on
                // it.
                this._pRoom = pNewStair;
                // Setting the height to itself refreshes the ceiling 3D faces.
                this._pRoom.CeilingHeight = this._pRoom.CeilingHeight;	// this will make sure ceiling 3d faces are updated
                var wallIDs = new SktIDs();
                this._pRoom.GetWallIDs(wallIDs);
                for (var i = 0; i < wallIDs.Count; i++)
                {
                    var pWall = pLevel.GetByID<Wall>(wallIDs[i]);
                    // If the staircase did not have skirts the wall will be null.
                    if (pWall != null)
                    {
                        // The stair wall keeps the old wall's ID, so the room's wall references
                        // still resolve after the swap.
                        var pNew = new StaircaseWall(pWall.ID, pWall.GetIsMetric());
                        pNew.CopyFrom(pWall);
                        pLevel.DeleteChildByID(pWall.ID);
                        pLevel.AddChild(pNew);
                        // Runs after AddChild, once the wall is in the level beside the new
                        // staircase.
                        pNew.SetDefaultsByWallPos(pNewStair, constrOpts);
                        pNew.Dirty = true;
                    }
                }
			}
            return true;
        }

        public SktID GetStaircaseID()
        {
            if (this._pRoom == null)
                return SktID.None;
            return this._pRoom.ID;
        }

        /// <summary>
        /// Returns null when no room is selected or the point is outside the staircase polygon.
        /// </summary>
        public Wall GetClosestWall(PointD point)
        {
            Wall pWallRet = null;
            PointD orientation;
            // check if the point is in the element
            if (GetOrientation(point, out orientation))
                pWallRet = this._pRoom.GetWall(orientation);
            return pWallRet;
        }
    }
#endif
}
