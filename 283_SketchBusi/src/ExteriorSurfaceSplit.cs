/*
 * Splits an exterior surface's edited polygon, taken from ManualEditPoly in the constructor. When
 * the split yields at least two pieces, it creates a new material shape on the object's level for
 * each piece, owned by the surface's ID.
 */
using System;
using Sketch.Sys;

namespace Sketch.Busi
{
    class ExteriorSurfaceSplit : Split
    {
        private ExteriorSurface _exteriorSurface;

        public ExteriorSurfaceSplit(ExteriorSurface exteriorSurface, PointD pt, Document doc, Boolean snap, PointD normal)
            : base(exteriorSurface, pt, doc, snap, normal) {
            _exteriorSurface = exteriorSurface;
            _polygonToSplit = _exteriorSurface.ManualEditPoly.EditedPoly;
        }

        public override void DoSplit() {
            if (_polygons.Count < 2) {
                return;
            }

            Level level = _obj.GetLevel();

            foreach (Polygon poly in _polygons) {
                MaterialShape.CreateNewMaterialShape(level, poly, _obj.ID);
            }
        }
    }
}
