/*
 * A mouse gesture builds a shape's outline. BeginDrag records the start point, and DragTo and
 * EndDrag use the distance moved to choose between a rectangle drag and polygon clicking. Each
 * step rewrites the shape's Poly and passes it back through SetInteriorPolygon. State goes from
 * Unset to Initial, then to Rectangle (and Finished on EndDrag) or to Polygon. BeginDrag acts only
 * from Unset.
 */
using System;

using Sketch.Sys;

namespace Sketch.Busi
{
  /// <summary>Manages state from MouseDown to MouseUp.</summary>
  public class ShapeOpData
  {
    #region Private Data Members
    /// <summary>
    /// Count of polygon points fixed by clicks; any point past this count is a hover point that
    /// follows the mouse.
    /// </summary>
    private int _clickedShapePts;
    #endregion

    #region Private Data Members
    private IShapeType _shapeRef;
    #endregion

    #region Private Data Members
    private PlaneEq _planeEq;
    #endregion

    #region Public Properties
    #region State
    public ShapeOpState State  // Layering
    {
      get;
      private set;
    }
    #endregion

    #region StartPt
    private PointD StartPt                  // State
    {
      get;
      set;
    }
    #endregion

    #region EndPt
    private PointD EndPt                    // State
    {
      get;
      set;
    }
    #endregion
    #endregion

    /// <summary>Constructor.</summary>
    public ShapeOpData(IShapeType shape, PlaneEq planeEq)
    {
      _shapeRef = shape;
      _planeEq = planeEq;
      State = ShapeOpState.Unset;
    }

    public void BeginDrag(PointD point)
    {
      if (State == ShapeOpState.Unset)
      {
        // This has to be ready for dragging, or for Polygon clicking.
        State = ShapeOpState.Initial;
        StartPt = point;
      }
    }

    public void EndDrag(PointD pt)
    {
      if (State == ShapeOpState.Initial)
      {
        // A release within 76.2 of the start counts as a click and starts polygon mode; DragTo
        // uses the same threshold to enter rectangle mode.
        if (pt.Distance(StartPt) <= 76.2)
        { State = ShapeOpState.Polygon; }
      }
      if (State == ShapeOpState.Polygon)
      {
        AddPolyPoint(pt);
        // Marks the point just added as committed, so the next hover update keeps it.
        _clickedShapePts = _shapeRef.Poly.Count; // default creation
        return;
      }
      else if (State == ShapeOpState.Rectangle)
      {
        AddRectPoint(pt, _planeEq);
        _clickedShapePts = _shapeRef.Poly.Count; // final creation
        State = ShapeOpState.Finished;
      }
    }

    public void DragTo(PointD pt)
    {
      if (State == ShapeOpState.Initial && pt.Distance(StartPt) > 76.2)
      {
        State = ShapeOpState.Rectangle;
        EndPt = pt;
      }
      if (State == ShapeOpState.Rectangle)
      {
        AddRectPoint(pt, _planeEq);
      }
      else if (State == ShapeOpState.Polygon)
      {
        AddPolyPoint(pt);
      }
    }

    /// <summary>Constructs shape polygon from user input.</summary>
    /// <remarks>Called from MouseMove and MouseUp.</remarks>
    private void AddRectPoint(PointD endPt, PlaneEq planeEq)
    {
      // X is the left edge and Y the top edge. For example, start (0,10) and end (5,2) give
      // Rect(0,10,5,8), with corners (0,10), (0,2), (5,2) and (5,10), each given a Z on the plane.
      Rect r = new Rect(
        System.Math.Min(StartPt.X, endPt.X),
        System.Math.Max(StartPt.Y, endPt.Y),
        System.Math.Abs(StartPt.X - endPt.X),
        System.Math.Abs(StartPt.Y - endPt.Y));

      PointD pt = new PointD(r.X, r.Y).ProjectZToPlane(ref planeEq);
      PointD pt2 = new PointD(r.X, r.Y - r.Height).ProjectZToPlane(ref planeEq);
      PointD pt3 = new PointD(r.X + r.Width, r.Y - r.Height).ProjectZToPlane(ref planeEq);
      PointD pt4 = new PointD(r.X + r.Width, r.Y).ProjectZToPlane(ref planeEq);

      Polygon bound = _shapeRef.Poly;
      bound.Clear();
      bound.AddPoint(pt);
      bound.AddPoint(pt2);
      bound.AddPoint(pt3);
      bound.AddPoint(pt4);
      _shapeRef.SetInteriorPolygon(bound);
    }

    /// <summary>Constructs polygon from user input.</summary>
    /// <remarks>Called from MouseMove and MouseUp.</remarks>
    private void AddPolyPoint(PointD pt)
    {
      Polygon bound = _shapeRef.Poly;
      bool done = false;
      // Drops the previous hover point, but never the first point and never a committed one.
      if (bound.Count > 1 && bound.Count > _clickedShapePts)
      { bound.RemovePoint(bound.Count - 1); done = true; }
      // Skips a point within .001 of the last, so no duplicate vertex is added.
      if (bound.Count == 0 || bound[bound.Count - 1].Distance(pt) >= .001)
      {
        bound.AddPoint(pt);
        done = true;
      }
      if (done) { _shapeRef.SetInteriorPolygon(bound); }
    }

    public void RemoveHoverPoint()
    {
      Polygon bound = _shapeRef.Poly;
      // Only an uncommitted trailing point is removed.
      if (_clickedShapePts < bound.Count)
      {
        bound.RemovePoint(bound.Count - 1);
        _shapeRef.SetInteriorPolygon(bound);
      }
    }
  }
}
