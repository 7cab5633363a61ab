/*
 * Classifies a pointer gesture as a rectangle or a polygon and writes the result into the shape's
 * polygon. BeginDrag records the start point. Moving more than 76.2 from it while still pressed
 * switches to Rectangle, and the quad is rebuilt along the plane's up and slope directions on each
 * move until the release finishes it. Releasing within 76.2 switches to Polygon, where each
 * release commits a point and each move keeps one trailing hover point. _clickedShapePts marks how
 * many points are committed, so the hover point can be told apart and removed.
 */
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    public class DamagedShapeOpData
    {
        #region Private Fields

        /// <summary>
        /// Number of committed points; any point beyond this count is the hover point.
        /// </summary>
        private int _clickedShapePts;

        private DamagedAreaShape _shapeRef;

        private PlaneEq _planeEq;

        #endregion Private Fields

        #region Constructors

        public DamagedShapeOpData(DamagedAreaShape shape, PlaneEq planeEq)
        {
            _shapeRef = shape;
            _planeEq = planeEq;
            State = DamagedShapeOpState.Unset;
        }

        #endregion Constructors

        #region Properties

        public DamagedShapeOpState State { get; private set; }

        #endregion Properties

        #region Private Properties

        private PointD StartPt { get; set; }

        private PointD EndPt { get; set; }

        #endregion Private Properties

        #region Public Member Methods

        public void BeginDrag(PointD point)
        {
            if (State == DamagedShapeOpState.Unset)
            {
                State = DamagedShapeOpState.Initial;
                StartPt = point;
            }
        }

        public void EndDrag(PointD pt)
        {
            if (State == DamagedShapeOpState.Initial)
            {
                // The same release that selects polygon mode is also committed as a point by the
                // block below.
                if (pt.Distance(StartPt) <= 76.2)
                    State = DamagedShapeOpState.Polygon;
            }

            if (State == DamagedShapeOpState.Polygon)
            {
                AddPolyPoint(pt);
                _clickedShapePts = _shapeRef.Poly.Count;
            }
            else if (State == DamagedShapeOpState.Rectangle)
            {
                AddRectPoint(pt, _planeEq);
                _clickedShapePts = _shapeRef.Poly.Count;
                State = DamagedShapeOpState.Finished;
            }
        }

        public void DragTo(PointD pt)
        {
            if (State == DamagedShapeOpState.Initial)
            {
                if (pt.Distance(StartPt) > 76.2)
                {
                    State = DamagedShapeOpState.Rectangle;
                    EndPt = pt;
                }
            }

            if (State == DamagedShapeOpState.Rectangle)
            {
                AddRectPoint(pt, _planeEq);
            }
            else if (State == DamagedShapeOpState.Polygon)
            {
                AddPolyPoint(pt);
            }
        }

        #endregion Public Member Methods

        #region Private Member Methods

        /// <summary>
        /// Splits the pointer vector into components along the plane's up and slope directions and
        /// builds the quad StartPt, StartPt + up, endPt, StartPt + slope. Example: start (0,0,0),
        /// end (10,5,0), up (0,1,0) and slope (1,0,0) give (0,0), (0,5), (10,5), (10,0).
        /// </summary>
        private void AddRectPoint(PointD endPt, PlaneEq planeEq)
        {
            PointD upVector, slopeVect;
            planeEq.GetVectorUpSlopeBasis(out upVector, out slopeVect);

            PointD mouseVect = endPt - StartPt;
            PointD upMouseVect = PointD.ProjectAontoB(mouseVect, upVector);
            PointD slopeMouseVect = PointD.ProjectAontoB(mouseVect, slopeVect);

            PointD p1 = StartPt;
            PointD p2 = upMouseVect + StartPt;
            PointD p3 = endPt;
            PointD p4 = slopeMouseVect + StartPt;

            Polygon p = _shapeRef.Poly;
            p.Clear();
            p.SetAsQuad(p1, p2, p3, p4);
            _shapeRef.SetInteriorPolygon(p);
        }

        /// <summary>
        /// Replaces any trailing hover point with the new one, skipping a point within 0.001 of the
        /// current last point. The shape's interior is refreshed only when the polygon actually
        /// changed.
        /// </summary>
        private void AddPolyPoint(PointD pt)
        {
            Polygon p = _shapeRef.Poly;

            bool changed = false;

            // The last point is the hover point, remove it
            if (p.Count > 1 && p.Count > _clickedShapePts)
            {
                p.RemovePoint(p.Count - 1);
                changed = true;
            }

            // Add the added point.
            if (p.Count == 0 || p[p.Count - 1].Distance(pt) >= 0.001)
            {
                p.AddPoint(pt);
                changed = true;
            }

            if (changed)
            {
                _shapeRef.SetInteriorPolygon(p);
            }
        }

        /// <summary>
        /// Removes the single trailing point when the count exceeds the committed count.
        /// </summary>
        public void RemoveHoverPoint()
        {
            Polygon p = _shapeRef.Poly;

            if (_clickedShapePts < p.Count)
            {
                p.RemovePoint(p.Count - 1);
                _shapeRef.SetInteriorPolygon(p);
            }
        }

        #endregion Private Member Methods
    }
}
