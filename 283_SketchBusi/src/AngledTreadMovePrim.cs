using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Edit primitive that moves the tread center of an angled staircase.
    /// </summary>
    [Serializable()]
    public class AngledTreadMovePrim : EditPrimitive
    {
        private Staircase _staircase;
        private Polygon _roomPoly;
        private GeomD _snapPoints;

        public PointD CurrPoint { set; get; }
        #region Constructors
        /// <summary>
        /// Default constructor used to create this instance.
        /// </summary>
        /// <param name="doc">Input <see cref="Document">Document</see> associated with this instance.</param>
        /// 
        public AngledTreadMovePrim(Document doc)
            : base(SKT_EP_TYPE.SKT_EPT_ANGLED_TREAD_MOVE, doc)
        {
        }
        #endregion

        #region Operations
        /// <summary>
        /// Called when the mouse is on the first click of this edit primitive
        /// </summary>
        /// <param name="view">View positon of the mouse</param>
        /// <param name="pt">Point</param>
        ///
        public override void BeginDrag(View view, ref PointD point)
        {
            CurrPoint = point;
        }

        /// <summary>
        /// Called when the user moves mouse which then creates a line to display
        /// on screen at the mouse location
        /// </summary>
        /// <param name="view">View object</param>
        /// <param name="pt">New position</param>
        /// 
        public override void DragTo(View view, ref PointD point)
        {
           // The tread centre only moves while the cursor lies outside the room polygon; a point
           // inside changes nothing but the measurement refresh.
           if(_roomPoly.IsPtInside(point) == false)
           {
                // With ortho constraint on, the point snaps to a wall corner within the merge snap
                // distance; the last match in the list wins, not the nearest.
                if (IsOrthoConstrain() == true)
                {
                    double range = _doc.DocPrefs.MergeSnapDist;

                    foreach (PointD pt in _snapPoints)
                    {
                        if (pt.Distance2D(point) < range)
                        {
                            point = pt;
                        }
                    }

                }

                // A copy of the room polygon is passed, so the staircase cannot change the cached
                // polygon used for the inside test.
                Polygon flop = new Polygon(_roomPoly);

                // The plan view projects the point to XY and rebuilds walls and level surfaces,
                // while other views only rebuild the stairs.
                if (view.Type == View.ViewType.Plan)
                {
                    _staircase.SetAngleTreadCenterPT(point.ProjectXY());
                    _staircase.SetInteriorPolygon(flop);
                    _staircase.Dirty = true;
                    DirtyUpWalls();

                    Level level = _doc.GetByID<Level>(view.LevelID);
                    if (level != null)
                    {
                        level.UpdateSurfaces(true);
                    }
                }
                else
                {
                    _staircase.SetAngleTreadCenterPT(point);
                    _staircase.UpdateStairs(flop);
                }
            }

            _measurements.Update();
        }

        /// <summary>
        /// On mouse up, this is called.
        /// </summary>
        /// <param name="view">Current view.</param>
        /// <param name="point">Location of mouse up.</param>
        public override bool EndDrag(View view, ref PointD point)
        {
            return true;
        }

        /// <summary>
        /// Draws the dragging step of this edit primitive.
        /// </summary>
        /// <param name="dp"></param>
        public override void DisplayDrag(DisplayParams dp)
        {
          
        }

        /// <summary>
        /// Used to output this object's measurements to the display.
        /// </summary>
        public void GetMeasurements()
        {
            if (_tempDoc == null)
                return;

            _measurements.Clear();
            _measurements.SetEditable(true);
            _measurements.Update();

            return;
        }
        #endregion

        #region Internal helpers

        /// <summary>
        /// Sets the staircase being edited and computes its room polygon and snap points.
        /// </summary>
        /// <param name="edHandle"></param>
        public void SetStaircase(EditHandle edHandle)
        {
            // Must be called before dragging, since DragTo relies on the room polygon and snap
            // points set here; a handle that is not a staircase fails on the next line.
            _staircase = edHandle.ObjPtr as Staircase;
            _roomPoly = _staircase.GetRoomPolygon(false, false);
            _snapPoints = GetSnapPoints(_staircase, _roomPoly);
        }

        public GeomD GetSnapPoints(Staircase stairs, Polygon roomPoly)
        {
            GeomD snapPts = new GeomD();

            IEnumerable<Wall> walls = stairs.GetWalls();
            LineSegs lines = new LineSegs();

            SktID id = stairs.ID;

            foreach (Wall wall in walls)
            {
                if (wall.IsArcedWall == true)
                {
                    PointD arcCenter = wall.GetArcCenter();
                    snapPts.AddPoint(arcCenter);
                    
                }
                else
                {
                    // The surface line is taken from the wall side facing the staircase, flipped
                    // for missing walls and designer rails so the other face is used.
                    int side = wall.GetSide(id);
                    if (wall.IsMissing())
                    {
                        side = side.Other();
                    }
                    else if (wall.IsA(TypeID.StaircaseWall))
                    {
                        if (((StaircaseWall)wall).WallType == StaircaseWallType.MISSING_ABOVE_STAIRS)
                        {
                            side = side.Other();
                        }
                        
                    }

                    LineSeg line = wall.GetSurfaceLine(side);
                    // Lines are flattened so intersections are found in plan.
                    line = line.SetZs(0.0);

                    lines.Add(line);
                }
            }
            // Each line is tested against itself and every remaining line, then removed, so each
            // pair is checked once; only crossings outside the room become snap points.
            while (lines.Count > 0)
            {
                LineSeg check = lines[0];

                foreach (LineSeg line in lines)
                {
                    PointD intersection;

                    if (line.Intersects(check, out intersection, false))
                    {
                       
                        if (roomPoly.IsPtInside(intersection) == false)
                        {
                            snapPts.AddPoint(intersection);
                        }
                    }
                }

                lines.RemoveAt(0);
            }

            return snapPts;
        }

        /// <summary>
        /// Used to mark walls so that their room polygons are recomputed during step 3
        /// (this is only useful during dragging where rooms polygons are recomputed continually)
        /// </summary>

        public void DirtyUpWalls()
        {
            _staircase?.SetWallsDirty();
        }
        #endregion
    }
}
