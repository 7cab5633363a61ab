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
  public partial class ElevationViewOp : EditOp {
    private readonly Polygon _arrow;
    private PointD _basePt; // where the arrow is drawn from, making   for accurate positioning
    private bool _lastMoveValid;

    public ElevationViewOp(WorkspaceController wc) : base(SKT_OP_ID.OP_ELEVATION_VIEW, wc) {
      _lastMoveValid = true;
      _arrow = new Polygon();
      _cursorID = 110;
      _basePt = PointD.Origin;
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

    /// <summary> Track the cursor position. </summary>
    public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs) {
      PointD pt = info.GetCursorPos(usePtAs);
      Hover(pt, true);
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
      // Points are removed one at a time from the end until the polygon is empty, then rebuilt in
      // the same order as ElevationView3DOp.
      while(_arrow.Count > 0) {
        _arrow.RemovePoint(_arrow.Count - 1);
      }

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
      // The fourth point is the tip. It lies 3429 units along vec from the midpoint of offsets of
      // 762 and 381, so its total length is 3429 units.
      tmpPt2 = vec.RotateXYMinus90() * 381.0;
      var pt6 = basePt + tmpPt2;
      pt1 = PointD.GetMidPoint(pt7, pt6);
      // The tip extends 889 units past the 2540-unit shaft points.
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
        foreach(var wall in level.GetWalls(false)) {
          var dist = Math.Min(wall.GetSurfaceLine(0).DistanceXY(pt), wall.GetSurfaceLine(1).DistanceXY(pt));
          if(dist < bestDist) {
            bestDist = dist;
            pWall = wall;
          }
        }
      }
      while(_arrow.Count > 0)
        _arrow.RemovePoint(_arrow.Count - 1);
      if(pWall != null) {
        var surfLine = pWall.GetSurfaceLine(GetSurfaceSelection(pWall, pt));
        var onSurface = surfLine.GetProjectedPoint(pt);
        var vec = (onSurface - pt).NormalizeXY();
        _basePt = onSurface - vec * 3429.0;
        CalcArrowPts(vec, _basePt);
      }
      _lastMoveValid = pWall != null;
      if(redraw)
        _wc.SendUINotification(UINotification.INVALIDATE);
    }

    private static int GetSurfaceSelection(WallBase pWall, PointD endPoint) {
      int side;
      if(pWall.Room0.IsValid() || pWall.Room1.IsValid()) {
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
              // The side is flipped when the pick lies outside the adjacent room's interior
              // polygon.
              side = side == 0 ? 1 : 0;
            }
          }
        }
      } else {
        //we do this by checking distance.
        var pS = pWall.GetSurfaceLine(0);
        var pS1 = pWall.GetSurfaceLine(1);
        side = 0;
        // A tie in XY distance keeps side 0.
        if(pS1.DistanceXY(endPoint) < pS.DistanceXY(endPoint))
          side = 1;
      }
      return side;
    }
  }
}
