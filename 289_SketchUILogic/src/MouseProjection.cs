using Sketch.Busi;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;

namespace Sketch.UI.Logic {
  /// <summary>
  /// The MouseProjection class holds information needed for less constrained mouse movements.
  /// Example usages: Create a wall along a line; have a bounding box point that moves in z only.
  /// </summary>
  [Serializable]
  public class MouseProjection {

    /// <summary>
    /// None means no constraint: AdjustUIInfo leaves the pointer untouched and CameraPositionIsSafe
    /// always passes.
    /// </summary>
    public enum ProjTypes { None, PlaneEquation, PlaneEquationRotatedZ, LineEquation }

    public MouseProjection.ProjTypes ProjType;

    /// <summary>
    /// True will show the line if the camera can see it.
    /// </summary>
    public bool DisplayFlag;

    /// <summary>
    /// used for DisplayFlag. Calculate the first time it is needed, but maintained.
    /// </summary>
    public LineSeg DisplayLine;

    public PlaneEq PlaneEquation;
    public PointD PlaneEquationPt;
    /// <summary>
    /// The line used for LineEquation projections.
    /// </summary>
    public LineSeg LineEquation;

    /// <summary>
    /// Line closest to mouse location when DisplayFlag is set. Not maintained en regular basis usually calculated when display
    /// is called. That is, even if DisplayFlag is set, it doesn't not necesarily mean this line is ready.
    /// </summary>
    public LineSeg LineEquationNearestLine;
    #region public methods
    public MouseProjection() : base() {
      ProjType = ProjTypes.None;
    }

    public bool CameraPositionIsSafe(IWorkspaceController wc) {
      PointD eye, center, up;
      wc.GetView().GetCamera(out eye, out center, out up);
      return CameraPositionIsSafe(eye, center, up);
    }

    /// <summary>
    /// Does the method expect to not have the camera placed straight on.
    /// If the line is orthogonal to the xy plane, it is unlikely that we will be ale to get the x, y locations to move smoothy.
    /// However in the case of the bounding box for whole model, both are ok to use and it might be a good heads up that the 
    /// axis ortho into the screen needs to be changed. (Solved for now by just limiting its strength 90%->70% works)
    /// PlaneEquation, this would also be big problem for representing the camera or leave the camera in a weird mode, no camera controls.
    /// </summary>
    /// <returns></returns>
    public bool CameraPositionIsSafe(PointD eye, PointD center, PointD up) {
      switch(ProjType) {
        case ProjTypes.None:
          return true;
        case ProjTypes.LineEquation:
          // The view counts as unsafe when the eye is within 6096 units of the constraint line,
          // measured perpendicular to it.
          return !CameraIsNearLine(eye, center, up, LineEquation, 6096.0);
        case ProjTypes.PlaneEquation:
        case ProjTypes.PlaneEquationRotatedZ:
          // Plane constraints are unsafe only when the eye is within 4572 units of the plane and
          // also looks along it within 11.25 degrees.
          return !CameraWithinDegreesToPlaneEquation(eye, center, up, PlaneEquation, 4572.0, 11.25);
        default:
          // An unknown projection type is reported as unsafe.
          return false;
      }
    }

    /// <summary>
    /// Builds a horizontal plane through the Z of intersectPoint. ProjType is reset to None first,
    /// so a failed load leaves no stale constraint active.
    /// </summary>
    public bool LoadProjectionPlaneXY(IWorkspaceController wc, UIInfo info, PointD intersectPoint) {
      ProjType = ProjTypes.None;
      if(info == null || wc == null || !wc.ViewIs3D)
        return false;
      EditOp.ConvertPoint(wc, info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
      PlaneEquationPt = intersectPoint;
      // The normal (0,0,-1) with d equal to Z: a hit point at Z=2400 gives the plane
      // 0x+0y-1z+2400=0.
      var pEq = new PlaneEq(0, 0, -1, PlaneEquationPt.Z);
      PlaneEquation = pEq;
      ProjType = ProjTypes.PlaneEquation;
      return true;
    }

    public bool LoadProjectionPlane(IWorkspaceController wc, UIInfo info, PlaneEq planeE, PointD intersectPoint) {
      ProjType = ProjTypes.None;
      if(info == null || wc == null || !wc.ViewIs3D)
        return false;
      EditOp.ConvertPoint(wc, info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
      PlaneEquationPt = intersectPoint;
      PlaneEquation = planeE;
      ProjType = ProjTypes.PlaneEquation;
      return true;
    }

    /// <summary>
    /// Require the wc for Unprojection.
    /// </summary>
    /// <param name="wc"></param>
    /// <param name="info"></param>
    /// <param name="line"></param>
    /// <returns></returns>
    public bool LoadProjectionLine(IWorkspaceController wc,UIInfo info, LineSeg line) {
      ProjType = ProjTypes.None;
      if(info == null || wc == null || !wc.ViewIs3D) {
        return false;
      }
      //not a valid line, not loaded
      if(line.GetLengthSquared().EQ0())
        return false;
      EditOp.ConvertPoint(wc, info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
      LineEquation = line;
      ProjType = ProjTypes.LineEquation;
      return true;
    }

    public bool LoadProjectionLine(IWorkspaceController wc, UIInfo info, PointD ptOnLine, PointD normalizedVector) {
      ProjType = ProjTypes.None;
      if(normalizedVector.IsZero())
        return false;
      // The segment runs 152400 units from ptOnLine, so it is long enough to act as an unbounded
      // line for picking.
      LineSeg line = LineSeg.LineFromPointAndNormal(ptOnLine, normalizedVector, 152400.0);
      return LoadProjectionLine(wc, info, line);
    }

    /// <summary>
    /// Require the wc for Unprojection.
    /// </summary>
    /// <param name="wc"></param>
    /// <param name="info"></param>
    /// <param name="pt2D"></param>
    /// <returns></returns>
    public bool LoadProjectionLineAxisZ(IWorkspaceController wc, UIInfo info, PointD pt2D) {
      // A vertical segment 152400 units tall starting at pt2D, so pointer movement is held to Z
      // only.
      var pt2 = pt2D.AddZ(152400.0);
      LineSeg line = new LineSeg(pt2D, pt2);
      return LoadProjectionLine(wc, info, line);
    }

    /// <summary>
    /// Is the camera close to the plane and looking along it.
    /// </summary>
    /// <param name="eye"></param>
    /// <param name="center"></param>
    /// <param name="up"></param>
    /// <param name="pEq"></param>
    /// <param name="minDistanceToInclude"></param>
    /// <param name="minDegreesToInclude"></param>
    /// <returns></returns>
    public static bool CameraWithinDegreesToPlaneEquation(PointD eye, PointD center, PointD up, PlaneEq pEq, double minDistanceToInclude, double minDegreesToInclude) {
      // A camera farther than minDistanceToInclude from the plane is never too close, whatever its
      // angle.
      if(pEq.Distance(eye).GT(minDistanceToInclude)) {
        return false;
      }
      // using the plane normal, 90 degrees, anything like 45 away is the max m_distanceToInclude.
      var minDegreeInclude = System.Math.Sin(Angle.DegToRad(minDegreesToInclude));
      //test of the camera is to close the the plane such that x,y are uncontrollable.
      var normal = pEq.GetNormal();
      //center instead of eye, gets you when look directly at something whereas eye you would not be quite as close.
      var centerProj = pEq.ProjectPointToPlane(center);
      var v1 = PointD.NormalizedVector(eye, centerProj);
      // |normal x v1| is 1 when the view direction lies in the plane. With 11.25 degrees the
      // tolerance is 0.5*sin(11.25deg), about 0.098, so magnitudes from about 0.902 to 1.098 count
      // as looking along the plane.
      if(PointD.CrossProduct(normal, v1).Magnitude.EQ(1, 0.5 * minDegreeInclude)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Use the eye point and assume camera lies on the perpendicular line between the line and eye.
    /// </summary>
    /// <param name="eye"></param>
    /// <param name="center"></param>
    /// <param name="up"></param>
    /// <param name="lineseg"></param>
    /// <param name="minDistanceToInclude"></param>
    /// <returns></returns>
    public static bool CameraIsNearLine(PointD eye, PointD center, PointD up, LineSeg lineseg, double minDistanceToInclude) {
      // Squared distances are compared, so there is no square root. 6096 squared is about 3.7e7.
      if(lineseg.PerpendicularDistanceSquared(eye).GT(minDistanceToInclude * minDistanceToInclude)) {
        return false;
      }
      return true;
    }
    #endregion

    #region AdjustUIInfo methods
    /// <summary>
    /// Using the projection type and the projection information, adjust the UIinfo to reflect the new ProjType projection type.
    /// Updates the UIinfo.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="wc"></param>
    public UiCore.EDIT_OP_RET AdjustUIInfo(IWorkspaceController wc, UIInfo info) {
      switch(ProjType) {
        case ProjTypes.None:
          return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        case ProjTypes.LineEquation:
          return ProjectToEditLineEquation(wc, info);
        case ProjTypes.PlaneEquation:
        case ProjTypes.PlaneEquationRotatedZ:
          return ProjectToEditPlane(wc, info);
        default:
          return UiCore.EDIT_OP_RET.OPR_ERROR;
      }
    }

    protected UiCore.EDIT_OP_RET ProjectToEditPlane(IWorkspaceController wc, UIInfo info) {
      if(!wc.ViewIs3D) {
        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
      }
      var pEq = PlaneEquation;
      // This unprojects the cursor into a near/far ray. The hit parameter t must lie in 0..1 or
      // the hit falls outside the view depth and the move is rejected.
      UnProjectData up = EditOp.ConvertPoint(wc, info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
      var m = PointD.Vector(up.NearPt, up.FarPt);
      var res = pEq.RayIntersectT(PlaneEquationPt, up.NearPt, m);
      if(res.Range0_1()) {
        var pt = up.NearPt + (m * res);
        info.PosWorldNoSnap = pt;
        info.PosWorld = pt;
      } else {
        return UiCore.EDIT_OP_RET.OPR_ERROR;
      }
      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    protected UiCore.EDIT_OP_RET ProjectToEditLineEquation(IWorkspaceController wc, UIInfo info) {
      // Cleared first so a stale guide line never outlives a failed or 2D projection.
      LineEquationNearestLine = LineSeg.Empty;
      if(!wc.ViewIs3D) {
        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
      }
      if(LineEquation == null) {
        return UiCore.EDIT_OP_RET.OPR_ERROR;
      }
      var pt1 = LineEquation.P0;
      var pt2 = LineEquation.P1;
      UnProjectData up = EditOp.ConvertPoint(wc, info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
      PointD ptA, ptB;
      var res = LineSeg.ClosestLineSeg(pt1, pt2, up.NearPt, up.FarPt, out ptA, out ptB);
      // Parallel lines have no closest pair. The pointer is then left as is and the call still
      // succeeds.
      if(!res) {
        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
      }
      var this_ls = new LineSeg(ptA, ptB);
      LineEquationNearestLine = this_ls;
      // ptA is the point on the constraint line; ptB lies on the pick ray.
      info.PosWorldNoSnap = ptA;
      info.PosWorld = ptA;
      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    #endregion
    /// <summary>
    /// Draws the projection guide line in a perspective view when DisplayFlag is set.
    /// DisplayLine is calculated the first time it is needed.
    /// </summary>
    /// <param name="dp"></param>
    public void CameraDisplay(DisplayParams dp) {

      // The guide is drawn only in perspective views. A plain PlaneEquation draws nothing, but
      // still opens and closes the capture.
      if(!DisplayFlag || dp.view.Type != View.ViewType.Camera) {
        return;
      }

      dp.engine.BeginImmediateModeCapture();

      switch(ProjType) {
        case ProjTypes.PlaneEquation:
          break;
        case ProjTypes.PlaneEquationRotatedZ:
        case ProjTypes.LineEquation:
          // DisplayLine is cached: it is built once and never rebuilt here, so it must be reset to
          // null when the line or plane point changes.
          if(DisplayLine == null) {
            if(ProjType == ProjTypes.LineEquation)
              DisplayLine = LineEquation.ExtendLarge();
            else {
              // A RotatedZ plane shows a vertical guide 152400 units above and below the plane
              // point.
              var pb = PlaneEquationPt.AddZ(-152400.0);
              var pa = PlaneEquationPt.AddZ(152400.0);
              DisplayLine = new LineSeg(pb, pa);
            }
          }
          dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
          dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
          dp.engine.SetLineWidth(1);
          dp.engine.Line(DisplayLine);
          break;
      }

      dp.engine.EndImmediateModeCapture();
    }
  }
}
