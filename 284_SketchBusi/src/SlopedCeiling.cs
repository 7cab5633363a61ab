/*
 * Represents a sloped ceiling as a rise, a slope direction vector (_orientation) and a plane
 * equation (_eq). Regenerate builds the plane from a room interior polygon by lifting two extreme
 * points to two heights and adding a third point beside them. Area projects the parent's interior
 * polygon onto that plane and measures it there. The plan view draws an arrow along the
 * orientation from the midpoint of the room side that best faces it. Read and Write persist only
 * rise and orientation; _eq is not stored and is rebuilt by Regenerate. Area and the arrow code
 * cast Parent to Room, so they need a Room parent.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

using System;

namespace Sketch.Busi
{
    [Serializable]
    public class SlopedCeiling : Base
    {
        /* Vector flag arrow dimensions */
        public const double ARROW_SIZE = 444.5; 
        public const double ARROW_LENGTH = 3048.0;

        // Private Data
        private double _rise;
        private PointD _orientation;
        private PlaneEq _eq;

        // Properties
        public double Rise { get { return _rise; } set { _rise = value; } }
        public PlaneEq Eq { get { return _eq; } }
        public PointD Orientation { get { return _orientation; } set { _orientation = value; } }
        /// <summary>
        /// Projects the polygon returned by the parent Room onto the current plane, so the result
        /// depends on Regenerate having set _eq.
        /// </summary>
        public double Area
        {
            get
            {
                Polygon interior = ((Room)Parent).InteriorPolygon;
                interior.ProjectZToPlane(_eq);
                double area = interior.Area(_eq);
                return area;
            }
        }

        // Protected Static Methods
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.SlopedCeiling);
        }

        /// <summary>
        /// Built once and shared by every instance, this list is passed to the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs); /* Add our info */
            return typeIDs;
        }

        // Constructors
        public SlopedCeiling(ObjectsContainer container, SktID objID) : base(container, TypeID.SlopedCeiling, objID, _typeIDs)
        {
            // The default slope direction is +Y, and the plane stays a default PlaneEq until
            // Regenerate runs.
            _rise = DimDefs.DefaultCeilingRise;
            _orientation = new PointD(0, 1, 0);
            _eq = new PlaneEq();
        }

        // Public Methods
        public override void Transform(Transform transform, Base pSource)
        {
            // When a source is given, its orientation is copied first, so the transform applies to
            // the source's value rather than to this object's current one.
            if (pSource != null)
            {
                _orientation = ((SlopedCeiling)pSource)._orientation;
            }

            // Orientation is a direction, so the code transforms both the origin and a point 127
            // units along it, then normalizes the difference. This makes translation cancel out,
            // while rotation and reflection still turn the vector.
            PointD og = PointD.Origin;
            PointD up = _orientation * 127;

            og = transform.Matrix.Transform(og);
            up = transform.Matrix.Transform(up);

            _orientation = PointD.NormalizedVector(og, up);

            base.Transform(transform, pSource);
        }

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream)) /* Let our base have his way */
            {
                return false;
            }

            // The two field reads' return values are ignored, so Read succeeds whenever the base
            // read succeeds.
            stream.ReadField(SketchTag.ATTR_SKT_FN_TALL_WALL_RISE, ref _rise);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_SKT_FN_TALL_WALL_RISE, _rise);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation);
        }

        // Protected Methods
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath)) /* Let our base have his way */
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.SlopedCeiling))
            {
                return false;
            }

            /* Copy our stuff over */
            SlopedCeiling src = (SlopedCeiling)srcObj;
            _rise = src._rise;
            _orientation = src._orientation;
            // The plane is copied as well, even though it is not persisted.
            _eq = src._eq;

            return true;
        }

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOMS_HIDE;
            outline = SelectiveViewFlags.ROOMS_OUTLINE;

            return true;
        }

        // Virtual methods
        public override void PlanDisplay(DisplayParams dp)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(null, null, dp);

            // Nothing is drawn for a ceiling under a staircase or in HIDE mode, and this return
            // happens before the Room cast in FindObjArrowBasePt.
            if ((Parent != null && Parent.IsA(TypeID.Staircase)) || mode == SelectiveViewMode.HIDE)
            {
                return;
            }

            bool outlineMode = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.NOFILLS) || dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.PLAN_OUTLINE) || mode == SelectiveViewMode.OUTLINE;

            // Outline drawing uses z-order 0, while filled drawing uses 7.
            dp.engine.SetZOrder(outlineMode ? 0 : 7);

            RenderFillType fillType;
            DrawingProps props = mode == SelectiveViewMode.OUTLINE ? DrawingProps.CEILING_SURFACE : DrawingProps.CEILING_SURFACE;

            StandardSetDrawProps(dp, props, out fillType);

            // Outline mode forces an outline arrowhead whatever fill StandardSetDrawProps
            // returned.
            if (mode == SelectiveViewMode.OUTLINE)
            {
                fillType = RenderFillType.RFT_OUTLINE;
            }

            // Draw the arrow
            PointD arrow = _orientation * ARROW_LENGTH;

            PointD basePt = FindObjArrowBasePt();
            PointD head = basePt + arrow;

            dp.engine.Line(basePt, head);

            Polygon poly = new Polygon();
            // Gets basePt, not head, because CalcArrowHead adds the shaft length itself.
            CalcArrowHead(poly, basePt);

            dp.engine.Polygon(poly, fillType);
        }

        public void Regenerate(Polygon roomInteriorPoly, double baseElev)
        {
            int minPt;
            int maxPt;

            // The first plane point sits at the polygon point with index minPt and the second at
            // index maxPt, as picked by GetMinMaxPoints for the orientation.
            roomInteriorPoly.GetMinMaxPoints(_orientation, out minPt, out maxPt);

            PointD s1Vert1 = roomInteriorPoly.GetPoint(minPt);
            PointD s1Vert2 = roomInteriorPoly.GetPoint(maxPt);

            // Project the points into the lowered / raised plane
            PointD s2Vert1 = s1Vert1.SetZ (baseElev);
            // The first point is placed at baseElev and the second at baseElev plus rise, so the
            // plane climbs by _rise between them; a rise of 300 puts the second point 300 above
            // the first.
            PointD s2Vert2 = s1Vert2.SetZ(baseElev + _rise);

            // A third point 1524 units to the side, perpendicular in XY to the orientation, keeps
            // the three points off one line so they span a plane.
            PointD offsetDir = _orientation * 1524.0;
            offsetDir = offsetDir.RotateXY90();

            PointD off = s2Vert1 + offsetDir;

            Polygon poly = new Polygon(s2Vert1, s2Vert2, off);
            _eq = poly.CalcPlaneEquation();
        }

        // Private Methods
        private void CalcArrowHead(Polygon arrowHead, PointD basePt)
        {
            // Moves to the shaft end, then builds a triangle with Z dropped: one corner ARROW_SIZE
            // to each side and the tip ARROW_SIZE further along the orientation.
            PointD arrow = _orientation;

            // The base pt is where the arrow is head is, adjust it to point to
            // the widest part of the arrow
            PointD displacement = arrow * ARROW_LENGTH;
            basePt = basePt + displacement;

            // Build the triangle from the standard points
            displacement = arrow.RotateXYMinus90() * ARROW_SIZE;

            PointD noZ = basePt.NoZ();
            PointD p = noZ + displacement;
            arrowHead.AddPoint(p);

            displacement = arrow * ARROW_SIZE;
            p = noZ + displacement;
            arrowHead.AddPoint(p);

            displacement = arrow.RotateXY90() * ARROW_SIZE;
            p = noZ + displacement;
            arrowHead.AddPoint(p);
        }

        /// <summary>
        /// Rotates each side vector by 90 degrees, choosing the direction from the polygon's
        /// winding, and keeps the side whose rotated vector has the largest dot product with the
        /// orientation. Because bestDot starts at 0, only positive dot products count; an empty
        /// polygon, or one with no positive dot, returns PointD.Max.
        /// </summary>
        private PointD FindObjArrowBasePt()
        {
            double bestDot = 0;
            int bestSide = -1;
            Polygon roomP = ((Room)Parent).InteriorPolygon;

            for (int i = 0; i < roomP.Count; i++)
            {
                PointD v = roomP.GetSideVectorXY(i);
                v = v.RotateXY(roomP.IsCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0);

                PointD arrow = _orientation;

                double dot = v.DotProduct(arrow);

                if (SktMath.DoubleGT(dot, bestDot))
                {
                    bestDot = dot;
                    bestSide = i;
                }
            }

            if (bestSide == -1)
            {
                return PointD.Max; //We failed
            }

            return roomP.GetSideMidPoint(bestSide);
        }
    }
}
