using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic {

  /// <summary>
  /// Pick the new elevation view wall/surface
  /// </summary>
  [Serializable]
  public partial class ElevationView3DOp : EditOp {
    private readonly Polygon _arrow;
    private PointD _basePt; // where the arrow is drawn from, making   for accurate positioning
    private Base _pObj;
    public ElevationView3DOp(WorkspaceController wc) : base(SKT_OP_ID.OP_ELEVATION_VIEW_3D, wc) {
      _arrow = new Polygon();
      _cursorID = 110;
      _basePt = PointD.Origin;
      _pObj = null;
    }

    // Overridden Base class methods
    /// <summary> Display the arrow </summary>
    public override UiCore.EDIT_OP_RET Paint(UIInfo info) {
      if(_arrow.Count > 0) {
        var dp = new DisplayParams(DisplayFlags.DF_OP_PAINT, _wc.GetView(), _wc.Engine);

        dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
        dp.engine.Polygon(_arrow, RenderFillType.RFT_BOTH);
      }

      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    /// <summary> Ignore mouse. </summary> 
    public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs) {
      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    ///<summary>on mouse up reset back to move</summary>
    public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs) {
      // No object was picked, so the op ends without changing the view.
      if(_pObj == null)
        return EDIT_OP_RET.OPR_DONE;
      var ptData = ConvertPoint(info, usePtAs);
      var side = 0;
      // A roof plane is cast to Wall here, so roof planes must be Wall instances, or the cast
      // throws.
      if(_pObj.IsA(TypeID.Wall) || _pObj.IsA(TypeID.StdRoof2))
        side = GetSurfaceSelection((Busi.Wall)_pObj, ptData.Pt);

      if(_pObj.IsA(TypeID.WallBase)) {
        var pWall = (Busi.WallBase)_pObj;
        // SetUpCorrectSurface has already written the view fields when it fails. Returning the
        // error leaves them in place.
        if(!SetUpCorrectSurface(_wc.GetView(), pWall, side))
          return UiCore.EDIT_OP_RET.OPR_ERROR;

        //Change the view type
        _wc.SendUINotification(UINotification.VIEW_TYPE_CHANGE);
        // The view is switched, then undo is recorded, then the op is replaced with navigation.
        // Toolbars and the bottom bar are refreshed last.
        _wc.ViewChanged(false);
        _wc.AddUndo();
        _wc.ResetEditOp(new Nav3dOp(_wc));
        _wc.SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
        _wc.SendUINotification(UINotification.UPDATE_BOTTOM_BAR, null);
      }

      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    /// <summary>
    /// Return true if it is safe to continue, false if the surface cannot be viewed.
    /// </summary>
    /// <param name="view"></param>
    /// <param name="pWall"></param>
    /// <param name="side"></param>
    /// <returns></returns>
    public static bool SetUpCorrectSurface(View view, WallBase pWall, int side) {
      view.ElevationWallID = pWall.ID;
      view.ElevationWallSurface = side;
      view.Type = View.ViewType.Elevation3D;
      // Roof solids are turned off so they do not hide the elevation surface.
      view.SetDisplayFlag(DisplayFlags.DF_ROOF_SOLID, false);
      if(pWall.IsA(TypeID.StdRoof2)) {
        var polys = ((RoofWall)pWall).GetPolys();
        if(polys == null || polys.Count < 1)
          return false;
        var retPoly = new Polygon();
        foreach(var poly in polys) {
          // Every roof polygon must be vertical. One that is not clears the geometry and camera
          // and rejects the whole surface.
          if(!poly.IsVertical()) {
            view.ElevationView3DGeometry = null;
            view.ElevationView3DCameraOrientation = PointD.Origin;
            return false;
          }
          retPoly.AddPoints(poly);
        }
        view.ElevationView3DGeometry = retPoly;
        // A roof looks along the first polygon's normal. A wall looks against its surface normal,
        // so the camera faces the surface.
        view.ElevationView3DCameraOrientation = polys[0].GetSurfaceNormal();
      } else {
        var ws = pWall.GetSurface(side);
        view.ElevationView3DGeometry = ws.GetSurfacePolyCopy();
        view.ElevationView3DCameraOrientation = -ws.GetSurfaceNormal();
      }
      view.ElevationView3DWallThickness = pWall.Thickness;
      pWall.ViewedSurface = side;
      return true;
    }

    /// <summary> Not used.</summary>
    public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs) {
      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }

    /// <summary> Set the pointer to the standard pointer </summary>
    public override UiCore.EDIT_OP_RET SetPointer(UIInfo info) {
      _cursorID = 1;
      return UiCore.EDIT_OP_RET.OPR_SUCCESS;
    }
    /// <summary> No special requirements beyond the base </summary>
    public override void Finish() {
      _wc.SendUINotification(UINotification.INVALIDATE);
    }

    /// <summary> 
    /// Clear the selected to make sure nothing is picked to be deleted. Necessary becuase we
    /// are using the selections list.
    /// No need for undo, the previous op would have updated the selected list.
    /// </summary>
    public override void Activate() {
      _wc.ClearSelections();
      base.Activate();
    }

    /// <summary>Projection to edit plane, used when view changes.</summary>
    public override void ViewChanged(UIInfo info) {
      PointD pt = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);
      Hover(pt, false);
    }

    //END Overridden Base class methods
    #region helper methods
    /// <summary>
    /// Use the arrow vector and the xy90 rotated z down(180 xy90) to draw the proper
    /// pts in counterclockwise order
    /// </summary>
    /// <param name="vec"></param>
    /// <param name="basePt"></param>
    private void CalcArrowPts(PointD vec, PointD basePt) {
      _arrow.Clear();
      // The arrow's width runs along vec turned 90 degrees in XY. Its shaft is 2540 units and its
      // tip 3429 units along vec from basePt.
      var vecXY90 = vec.RotateXY90();
      // first line segment
      var tmpPt2 = vecXY90 * 381.0;
      var pt1 = basePt;
      _arrow.AddPoint(pt1);
      var pt2 = basePt + tmpPt2;
      _arrow.AddPoint(pt2);

      // second line segment
      tmpPt2 = vecXY90 * 381.0;
      pt1 = basePt + tmpPt2;
      tmpPt2 = vec * 2540.0;
      pt2 = pt1 + tmpPt2;
      _arrow.AddPoint(pt2);
      // third line segment
      tmpPt2 = vecXY90 * 1143.0;
      pt1 = basePt + tmpPt2;
      tmpPt2 = vec * 2540.0;
      pt2 = pt1 + tmpPt2;
      _arrow.AddPoint(pt2);
      // fourth
      tmpPt2 = vecXY90 * 762.0;
      var pt7 = basePt + tmpPt2;
      // This uses RotateXY(Neg90_0), whereas ElevationViewOp uses RotateXYMinus90 at the same
      // step.
      var vecMIN90 = vec.RotateXY(Angle.Turn.Neg90_0);
      pt2 = vecMIN90 * 381.0;
      var pt6 = basePt + pt2;
      // The tip sits midway between 762 units to one side and 381 units to the other, a 190.5
      // offset toward the vecXY90 side.
      pt1 = PointD.GetMidPoint(pt7, pt6);
      tmpPt2 = vec * 3429.0;
      pt2 = pt1 + tmpPt2;
      _arrow.AddPoint(pt2);
      // fifth line segment
      tmpPt2 = vec.RotateXYMinus90() * 762.0;
      pt1 = basePt + tmpPt2;
      tmpPt2 = vec * 2540.0;
      pt2 = pt1 + tmpPt2;
      _arrow.AddPoint(pt2);
      // last arrow line
      tmpPt2 = vec * 2540.0;
      pt1 = basePt + tmpPt2;
      _arrow.AddPoint(pt1);
    }
    #endregion

    /// <summary>
    /// Places the arrow at the wall of the current level nearest the cursor: on the cursor's side
    /// of the wall (GetSurfaceSelection), pointing at that surface. With no wall the arrow is
    /// cleared. The view is repainted when redraw is set.
    /// </summary>
    private void Hover(PointD pt, bool redraw) {
      Busi.Wall pWall = null;
      var bestDist = double.MaxValue;
      var level = _wc.GetCurrentLevel();
      if(level != null) {
        foreach(var wall in level.GetWalls(true)) {
          var dist = Math.Min(wall.GetSurfaceLine(0).DistanceXY(pt), wall.GetSurfaceLine(1).DistanceXY(pt));
          if(dist < bestDist) {
            bestDist = dist;
            pWall = wall;
          }
        }
      }
      _pObj = pWall;
      while(_arrow.Count > 0)
        _arrow.RemovePoint(_arrow.Count - 1);
      if(pWall != null) {
        var surfLine = pWall.GetSurfaceLine(GetSurfaceSelection(pWall, pt));
        var onSurface = surfLine.GetProjectedPoint(pt);
        var vec = (onSurface - pt).NormalizeXY();
        _basePt = onSurface - vec * 3429.0;
        CalcArrowPts(vec, _basePt);
      }
      if(redraw)
        _wc.SendUINotification(UINotification.INVALIDATE);
    }

    private static int GetSurfaceSelection(WallBase pWall, PointD endPoint) {
      int side;
      // When only one side has a room, that room's interior decides the side. A point outside it
      // selects the opposite side.
      if(pWall.Room0.IsValid() || pWall.Room1.IsValid()) {
        // The same room on both sides, or no room at all, falls back to picking the surface line
        // nearest in XY. A tie picks side 0.
        if(pWall.Room0 == pWall.Room1) {
          var pS = pWall.GetSurfaceLine(0);
          var pS1 = pWall.GetSurfaceLine(1);
          //do a distance check
          side = 0;
          if(pS1.DistanceXY(endPoint) < pS.DistanceXY(endPoint))
            side = 1;
        } else {
          side = 0;

          //we could ask for the wall side, but I don't think the UI should care.
          var pRoom = pWall.GetRoom(side);
          if(pRoom == null) {
            side = 1;
            pRoom = pWall.GetRoom(side);
          }
          if(pRoom != null) {
            if(!pRoom.InteriorPolygon.IsPtInside(endPoint)) {
              side = side == 0 ? 1 : 0;
            }
          }
        }
      } else {
        //we do this by checking distance.
        var pS = pWall.GetSurfaceLine(0);
        var pS1 = pWall.GetSurfaceLine(1);
        side = 0;
        if(pS1.DistanceXY(endPoint) < pS.DistanceXY(endPoint))
          side = 1;
      }
      return side;
    }
  }
}
