/*
 * Edit primitive that holds at most one pending Split. CalculateSplit builds it through
 * SplitFactory for the picked object and point, ToggleOrientation flips the orientation and
 * recomputes it, DoSplit commits it, and ClearSplit drops it without committing.
 */
using System;
using Sketch.Interface.Extras;
using Sketch.Sys;


namespace Sketch.Busi
{
    public class SplitPrim : EditPrimitive
    {

        /// <summary>
        /// Static, so the chosen orientation is shared by every SplitPrim and carries over to later
        /// splits.
        /// </summary>
        private static SplitOrientation _orientation;

        private Split _split;

        public SplitPrim(Document doc)
            : base(SKT_EP_TYPE.SKT_EPT_SPLIT, doc) {
        }

        public void ToggleOrientation() {
            _orientation = _orientation == SplitOrientation.Vertical ? SplitOrientation.Horizontal : SplitOrientation.Vertical;
            _split?.SetOrientation(_orientation);
        }

        public Boolean HasSplit => _split != null;

        public void ClearSplit() {
            _split = null;
        }

        public void DoSplit() {
            _split?.DoSplit();
        }

        public Polygons SplitPolygons => _split?.Polygons;

        public void GetMeasurements(Measurements mmts) {
            _split?.GetMeasurements(mmts, 0, true);
        }

        /// <summary>
        /// ExteriorSurface is checked before Shape; for a shape the point is first projected onto
        /// the plane of its polygon. Any other type gives null, which leaves HasSplit false.
        /// </summary>
        private Split SplitFactory(Base obj, PointD pt, Boolean snap, PointD normal) {
            if (obj.IsA(TypeID.ExteriorSurface)) {
                return new ExteriorSurfaceSplit(obj as ExteriorSurface, pt, _doc, snap, normal);
            } else if (obj.IsA(TypeID.Shape)) {
                Shape matshape = obj as Shape;
                return new ShapeSplit(matshape, matshape.Poly.CalcPlaneEquation().ProjectPointToPlane(pt), _doc, snap, normal);
            }
            return null;
        }

        public void CalculateSplit(Base obj, PointD pt, Boolean snap, PointD normal) {
            _split = SplitFactory(obj, pt, snap, normal);
            _split?.CalculateSplit(_orientation);
        }
    }
}
