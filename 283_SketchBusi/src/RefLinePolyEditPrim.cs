/*
 * Edits a reference line whose control points form the edited polygon. The surface is the line's
 * parent, and drags happen in the container's plane. Vertex drags snap to fixed angle steps around
 * the other end. The result is written back as control points, after which line item quantities
 * are recalculated. Painting shows whether the edited points would be valid.
 */
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public class RefLinePolyEditPrim : PolyEditPrim, IMeasurable
    {
        /// <summary>
        /// Vertex snapping rounds the direction to the nearest multiple of this angle.
        /// </summary>
        private static double   ANGLE_INCREMENT = 22.5;

        public RefLinePolyEditPrim(Document doc, EditHandle editHandle)
            : base(doc, editHandle)
        { }

        private RefLine RefLine => _obj as RefLine;

        /// <summary>
        /// Applies the edited points to the line for the check, then restores the saved points in
        /// finally. The line is left as it was even if validation throws.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = false;
            Polygon savedControlPts = RefLine.GetControlPointsAsPoly();
            try
            {
                RefLine.SetControlPoints(_poly);
                RefLine.UpdateRefLineControlPts();
                isValid = RefLine.GetLine().Validate().Code == ResultCodes.RC_OK
                          && RefLine.ValidatePosition();
            }
            finally
            {
                RefLine.SetControlPoints(savedControlPts);
                RefLine.UpdateRefLineControlPts();
            }
            return isValid;
        }

        protected override Base GetSurfaceObj()
        {
            return RefLine.Parent as Base;
        }

        protected override void UpdateObjPolygon()
        {
            RefLine.SetControlPoints(_poly);
            RefLine.UpdateRefLineControlPts();
            RefLine.RecalculateLineItemQuantities(true, true);
        }

        protected override PointD GetMovePointSnapPoint(PointD point, int index)
        {
            // Without a container plane the point is returned unsnapped.
            if (!RefLine.GetContainerPlaneEq(out PlaneEq planeEq))
                return point;
            planeEq.GetVectorUpSlopeBasis(out PointD vectorU, out PointD vectorV);
            PointD normal = RefLine.GetContainerNormal();
            // The pivot is the other end of the line: dragging index 0 pivots about P1, and any
            // other index pivots about P0.
            PointD pt2 = index == 0 ? _poly.P1 : _poly.P0;
            var mat4_1 = new Mat4();
            mat4_1.Set3x3Row(vectorU, vectorV, normal);
            var mat4_2 = new Mat4();
            mat4_2.Translate(-pt2);
            // mat4_3 moves the pivot to the origin and projects onto U, V and the normal. m builds
            // the opposite mapping, using the same vectors as columns and translating back to the
            // pivot.
            Mat4 mat4_3 = mat4_1 * mat4_2;
            var m = new Mat4();
            m.Set3x3Col(vectorU, vectorV, normal);
            m.Translate(pt2);
            PointD point1 = mat4_3.Transform(point);
            double magnitudeXy = point1.MagnitudeXY;
            double angle360 = point1.Angle360;
            // Example: an angle of 50 gives 50 / 22.5 ≈ 2.22, which rounds to 2, so quickAngle is
            // 4. The length in the plane is kept.
            int quickAngle = 2 * (int)Math.Round(angle360 / ANGLE_INCREMENT);
            double snappedSin = Angle.QuickSin(quickAngle);
            double snappedCos = Angle.QuickCos(quickAngle);
            // The component along the normal is dropped, so the snapped point lies in the plane
            // through the pivot.
            var pt = new PointD(snappedCos, snappedSin, 0.0);
            pt *= magnitudeXy;
            return m.Transform(pt);
        }

        protected override PlaneEq GetSurfacePlaneEq()
        {
            // Drags use the container's plane instead of the polygon's own plane.
            RefLine.GetContainerPlaneEq(out PlaneEq planeEq);
            return planeEq;
        }

        public override void Paint(DisplayParams dp)
        {
            // Validate runs on every paint, which briefly applies and then restores the control
            // points.
            if (Validate())
                dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
            else
                dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
            dp.engine.SetLineWidth(2.0);
            // The shift along the container normal is applied to a copy, so _poly is untouched.
            var poly = new Polygon(_poly);
            poly.Translate(RefLine.GetContainerNormal() * 127.0);
            dp.engine.BeginImmediateModeCapture();
            dp.engine.Polygon(poly, RenderFillType.RFT_BOTH);
            dp.engine.EndImmediateModeCapture();
            DisplayMeasurements(dp);
        }

        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            // Reports a single linear measurement, which GetLinearMeasurement measures between the
            // two control points.
            var linearMeasurement = new LinearMeasurement(this, MSR_TYPE.WALL_THICKNESS, is3D, _doc);
            mmts.Add(linearMeasurement);
            return true;
        }

        public override bool GetLinearMeasurement(LinearMeasurement mmt,
                                                  out PointD pt0, out PointD pt1)
        {
            pt0 = _poly.P0;
            pt1 = _poly.P1;
            double handleSize = EditHandle.EditHandleSize();
            PointD vector = RefLine.GetContainerNormal();
            PointD pt = PointD.CrossProduct(vector, RefLine.GetLine().GetEdgeVector(0));
            // The dimension is offset by half a handle size along the container normal, and by a
            // full handle size along normal × edge direction.
            mmt.Container3D.Add(new LMC_OffsetAlongVec(vector, handleSize / 2.0, false, true));
            mmt.Container3D.Add(new LMC_OffsetAlongVec(pt, handleSize, false, true));
            return true;
        }
    }
}
