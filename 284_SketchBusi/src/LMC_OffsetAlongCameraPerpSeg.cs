using System;
using System.Xml.Serialization;

using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
  /// <summary>
  /// Offset along a camera and the measurement container line segment.
  /// </summary>
  public class LMC_OffsetAlongCameraPerpSeg : LinearMeasurementConstraint
  {
    private double _mag;
    private double _useTextHeightAmount;
    private CameraConstraint _useCamera;

    private PointD _offset_answer;

    /// <summary>
    /// Constructor, offset along vector
    /// </summary>
    /// <param name="useMag">Magnitude of the vector to use</param>
    /// <param name="useTextHeightAmount">Amount of text height to use in offset</param>
    /// <param name="camera">Camera constraint</param>
    public LMC_OffsetAlongCameraPerpSeg(double useMag, double useTextHeightAmount, CameraConstraint camera)
    {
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
      // Without a camera rule the offset is zero, so the segment is not moved.
      if (_useCamera == CameraConstraint.None)
      {
        _offset_answer = PointD.Origin;
        return;
      }

      double mag = _mag + input.textheight * _useTextHeightAmount;

      PointD vec = GetDirectionBasedOnCamera(input, dp, _useCamera);

      // The direction is normalized, so mag is the offset distance in model units.
      _offset_answer = vec * mag;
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
    /// Get direction based on given camera constraints 
    /// </summary>
    /// <param name="input"></param>
    /// <param name="dp"></param>
    /// <param name="camcon"></param>
    /// <returns></returns>
    public static PointD GetDirectionBasedOnCamera( LinearMeasurement3DContainer input, DisplayParams dp, CameraConstraint camcon)
    {
      PointD lookAt, eye, dir;
      dp.engine.GetLookAt(out eye, out lookAt, out dir);

      PointD draw0, draw1, measureDir;
      input.GetDrawEndPoints(out draw0, out draw1);
      PointD center = PointD.GetMidPoint(draw0, draw1);
      measureDir = draw1 - draw0;

      switch (camcon)
      {
        case CameraConstraint.TowardCamera:
          // The component of the center-to-eye direction that is perpendicular to the segment.
          return PointD.ProjectAontoBPerp(eye - center, measureDir).Normalize();

        case CameraConstraint.AwayCamera:
          return PointD.ProjectAontoBPerp(center - eye, measureDir).Normalize();

        case CameraConstraint.LeftCamera:
          PointD toCenter = center - eye;
          // The order of the cross product operands sets the side, and RightCamera reverses it.
          return PointD.CrossProduct(measureDir, toCenter).Normalize();

        case CameraConstraint.RightCamera:
          return PointD.CrossProduct(center - eye, measureDir).Normalize();

        case CameraConstraint.TowardCameraLookRay:
          PointD normal = PointD.NormalizedVector(eye, lookAt);
          PointD onscreen = center - eye;
          // The point on the look ray nearest the center; the offset is measured from that axis.
          PointD andprojonscreen = normal * normal.DotProduct(onscreen) + eye; //and + projected onto the screen
          PointD centerPlusProj = andprojonscreen - center;
          return PointD.ProjectAontoBPerp(centerPlusProj, measureDir).Normalize();

        case CameraConstraint.AwayCameraLookRay:
          PointD normal2 = PointD.NormalizedVector(eye, lookAt);
          PointD onscreen2 = center - eye;
          PointD andprojonscreen2 = normal2 * normal2.DotProduct(onscreen2) + eye; //and + projected onto the screen
          return PointD.ProjectAontoBPerp(center - andprojonscreen2, measureDir).Normalize();

        case CameraConstraint.LeftCameraLookRay:
          PointD normal3 = PointD.NormalizedVector(eye, lookAt);
          PointD onscreen3 = center - eye;
          PointD andprojonscreen3 = normal3 * normal3.DotProduct(onscreen3) + eye; //and + projected onto the screen
          PointD ctoscr3 = center - andprojonscreen3;
          return PointD.CrossProduct(measureDir, ctoscr3).Normalize();

        case CameraConstraint.RightCameraLookRay:
          PointD normal4 = PointD.NormalizedVector(eye, lookAt);
          PointD onscreen4 = center - eye;
          PointD andprojonscreen4 = normal4 * normal4.DotProduct(onscreen4) + eye; //and + projected onto the screen
          return PointD.CrossProduct(center - andprojonscreen4, measureDir).Normalize();

        default:
          return PointD.Origin;
      }
    }

    /// <summary>
    /// Create copy
    /// </summary>
    /// <returns>New Copy</returns>
    public override LinearMeasurementConstraint CreateCopy()
    {
      return new LMC_OffsetAlongCameraPerpSeg( _mag, _useTextHeightAmount, _useCamera );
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
