using System;
using System.Xml.Serialization;

using Sketch.Sys;

namespace Sketch.Busi
{
  /// <summary>
  /// Offset the measurement onto the polygon extents
  /// </summary>
  public class LMC_OffsetOnPolygonExtentsPerpSeg : LinearMeasurementConstraint
  {
    private Polygon _polygon;
    private double _mag;
    private double _useTextHeightAmount;
    private CameraConstraint _useCamera;

    private PointD _offset_answer;

    /// <summary>
    /// Constructor, offset along vector
    /// </summary>
    /// <param name="poly">Polygon</param>
    /// <param name="useMag">Magnitude of the vector to use</param>
    /// <param name="useTextHeightAmount">Amount of text height to use in offset</param>
    /// <param name="camera">Camera constraint</param>
    public LMC_OffsetOnPolygonExtentsPerpSeg(Polygon poly, double useMag, double useTextHeightAmount, CameraConstraint camera)
    {
      _polygon = poly;
      _mag = useMag;
      _useTextHeightAmount = useTextHeightAmount;
      _useCamera = camera;
    }

    /// <summary>
    /// Calculate offset
    /// </summary>
    /// <param name="input">Input measurement</param>
    /// <param name="dp">Display parameters</param>
    public override void CalculateConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      if (_useCamera == CameraConstraint.None)
      {
        _offset_answer = PointD.Origin;
        return;
      }

      PointD vec = Sketch.Busi.LMC_OffsetAlongCameraPerpSeg.GetDirectionBasedOnCamera(input, dp, _useCamera);

      // A zero direction cannot be intersected with the polygon, so the segment stays where it is.
      if(vec.IsZero())
      {
        _offset_answer=PointD.Origin;
        return;
      }

      double mag = _mag + input.textheight * _useTextHeightAmount;

      if(Polygon.NullOrEmpty(_polygon))
      {
        _offset_answer = vec * mag;
        return;
      }

      PointD v0, v1;
      input.GetDrawEndPoints(out v0, out v1);
      PointD center = PointD.GetMidPoint(v0, v1);
      PointD polygonNormal = _polygon.GetSurfaceNormal();

      // Starting from the last point closes the outline, so the first edge joins the last vertex
      // to the first.
      PointD last = _polygon.LastPoint;

      double max = double.MinValue;

      //we do it like pyramid lineseg to polygon intersection algotithm, but we want to find the greatest value we intersect with

      for (int i = 0; i < _polygon.Count; i++)
      {
        PointD pt0 = last;
        PointD pt1 = _polygon[i];
        last = pt1;

        PointD lineSegDir = pt1 - pt0;
        // Plane through the edge that contains the polygon normal; hitting it along vec crosses
        // that edge's line.
        PlaneEq peLine = new PlaneEq(pt0, polygonNormal, lineSegDir);

        double linet=Double.NaN;

        if (peLine.LineIntersect(vec, center, out linet))
        {
          LineSeg ls=new LineSeg(pt0,pt1);

          PointD testpt=center+vec*linet;
          double t=ls.SnapT(testpt);

          // Only hits inside the edge count, and the farthest one along vec wins, so the label
          // clears the whole outline.
          if(t>=0 && t<=1 && linet>max)
          { 
            max=linet; 
          }
        }
      }

      // No edge was hit, so it falls back to the plain offset.
      if (max == Double.MinValue)
      {
        _offset_answer = vec * mag;
        return;
      }
      
      //final result
      _offset_answer = vec * (mag+max);
    }

    /// <summary>
    /// Apply offset
    /// </summary>
    /// <param name="input">Input measurement</param>
    /// <param name="dp">Display parameters</param>
    public override void ApplyConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      input.drawLocation = input.drawLocation.Translate(_offset_answer);
    }

    /// <summary>
    /// Create copy
    /// </summary>
    /// <returns>New Copy</returns>
    public override LinearMeasurementConstraint CreateCopy()
    {
      return new LMC_OffsetOnPolygonExtentsPerpSeg( _polygon, _mag, _useTextHeightAmount, _useCamera );
    }

    /// <summary>
    /// Does need to apply contraints on render
    /// </summary>
    /// <returns>True if we need to apply te constraints on render; false otherwise</returns>
    public override bool NeedApplyConstraintsOnRender()
    {
      return (_useCamera != CameraConstraint.None);
    }
  }
}
