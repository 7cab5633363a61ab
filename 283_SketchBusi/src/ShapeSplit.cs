/*
 * Splits a shape's polygon. Once at least two pieces exist, it adds vertices where the split line
 * crosses sides of a material shape, creates a material shape for each piece under the original's
 * SurfaceID, and then disconnects the original from its parent.
 */
using System;
using Sketch.Sys;

namespace Sketch.Busi
{
    class ShapeSplit : Split
    {
        private Shape _shape;

        public ShapeSplit(Shape shape, PointD pt, Document doc, Boolean snap, PointD normal)
            : base(shape, pt, doc, snap, normal) {
            _shape = shape;
            _polygonToSplit = _shape.Poly;
        }

        public override void DoSplit() {
            if (_polygons.Count < 2) {
                return;
            }

            if (_obj.IsA(TypeID.MaterialShape)) {
                MaterialShape matshape = _shape as MaterialShape;

                for(int i = 0; i < _polygonToSplit.Count; i++) {
                    LineSeg edge = _polygonToSplit.GetSide(i);

                    // A side counts as crossed when the closest points between the split line and
                    // the side coincide, meaning the two touch.
                    if (LineSeg.ClosestLineSeg(_splitLineSeg, edge, out PointD ptt, out PointD projectedPoint) && ptt == projectedPoint) {
                        Double t = edge.SnapT(ptt);
                        // Only a crossing strictly inside the side adds a vertex; t of 0 or 1 lies
                        // on an existing corner.
                        if (t > 0 && t < 1) {
                            matshape.AddVertexToAdjacentShape(edge, ptt);
                        }
                    }
                }
            }

            Level level = _obj.GetLevel();

            foreach (Polygon poly in _polygons) {
                MaterialShape.CreateNewMaterialShape(level, poly, _shape.SurfaceID);
            }

            _obj.DisconnectFromParent();
        }
    }
}
