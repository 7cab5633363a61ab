using System.Xml.Serialization;

using Sketch.Sys;

namespace Sketch.Busi
{
  /// <summary>
  /// Offset along a vector
  /// </summary>
  public class LMC_OffsetAlongVec : LinearMeasurementConstraint
  {
    private PointD _vec;
    private bool _useVecMag;
    private double _useTextHeightAmount;
    private CameraConstraint _useCamera;

    private PointD _offset_answer;

    /// <summary>
    /// Constructor, offset along vector (using text height)
    /// </summary>
    /// <param name="vec">Vector to offset along</param>
    /// <param name="useVecMag">Whether to include vector magnitude in offset</param>
    /// <param name="useTextHeight">Whether to use text height in offset</param>
    /// <param name="moveTowardsCamera">Whether to translate the offset towards the camera position</param>
    public LMC_OffsetAlongVec(PointD vec, bool useVecMag, bool useTextHeight, bool moveTowardsCamera)
    {
      _vec = vec;
      _useVecMag = useVecMag;
      _useTextHeightAmount = (useTextHeight) ? 1 : 0;
      _useCamera = (moveTowardsCamera) ? CameraConstraint.TowardCamera : CameraConstraint.None;
    }

    /// <summary>
    /// Constructor, offset along vector (using text height)
    /// </summary>
    /// <param name="vec">Vector to offset along</param>
    /// <param name="useMag">Magnitude of the vector to use</param>
    /// <param name="useTextHeight">Whether to use text height in offset</param>
    /// <param name="moveTowardsCamera">Whether to translate the offset towards the camera position</param>
    public LMC_OffsetAlongVec(PointD vec, double useMag, bool useTextHeight, bool moveTowardsCamera)
    {
      // A magnitude of zero or less keeps the raw vector and leaves its length out of the offset.
      if(useMag <= 0.0)
      {
        _vec = vec;
        _useVecMag = false;
      }
      else
      { 
        // The vector is scaled to useMag here, and its length is then counted in the offset.
        _vec = vec.ScaledVector( useMag );
        _useVecMag = true;
      }

      _useTextHeightAmount = (useTextHeight) ? 1 : 0;
      _useCamera = (moveTowardsCamera) ? CameraConstraint.TowardCamera : CameraConstraint.None;
    }

    /// <summary>
    /// Constructor, offset along vector
    /// </summary>
    /// <param name="vec">Vector to offset along</param>
    /// <param name="useVecMag">Whether to include vector magnitude in offset</param>
    /// <param name="useTextHeightAmount">Amount of text height to use in offset</param>
    /// <param name="camera">Camera constraint</param>
    public LMC_OffsetAlongVec(PointD vec, bool useVecMag, double useTextHeightAmount, CameraConstraint camera)
    {
      _vec = vec;
      _useVecMag = useVecMag;
      _useTextHeightAmount = useTextHeightAmount;
      _useCamera = camera;
    }

    /// <summary>
    /// Constructor, offset along vector
    /// </summary>
    /// <param name="vec">Vector to offset along</param>
    /// <param name="useMag">Magnitude of the vector to use</param>
    /// <param name="useTextHeightAmount">Amount of text height to use in offset</param>
    /// <param name="moveTowardsCamera">Whether to translate the offset towards the camera position</param>
    public LMC_OffsetAlongVec(PointD vec, double useMag, double useTextHeightAmount, bool moveTowardsCamera)
    {
      if(useMag <= 0.0)
      {
        _vec = vec;
        _useVecMag = false;
      }
      else
      { 
        _vec = vec.ScaledVector( useMag );
        _useVecMag = true;
      }

      _useTextHeightAmount = useTextHeightAmount;
      _useCamera = (moveTowardsCamera) ? CameraConstraint.TowardCamera : CameraConstraint.None;
    }

    /// <summary>
    /// Constructor, offset along vector
    /// </summary>
    /// <param name="vec">Vector to offset along</param>
    /// <param name="useMag">Magnitude of the vector to use</param>
    /// <param name="useTextHeightAmount">Amount of text height to use in offset</param>
    /// <param name="camera">Camera constraint</param>
    public LMC_OffsetAlongVec(PointD vec, double useMag, double useTextHeightAmount, CameraConstraint camera)
    {
      if(useMag <= 0.0)
      {
        _vec = vec;
        _useVecMag = false;
      }
      else
      { 
        _vec = vec.ScaledVector( useMag );
        _useVecMag = true;
      }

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
      double mag = 0.0;

      if (_useVecMag)
        mag += _vec.Magnitude;

      // Offset length is the vector length if used, plus textheight times the factor; for example
      // 2 plus 1.0 times 0.5 gives 2.5.
      mag += input.textheight * _useTextHeightAmount;

      // The offset is ScaledVector of the total length, then negated when the camera test returns
      // -1.
      _offset_answer = _vec.ScaledVector(mag * GetMultiplierBasedOnCamera(input, dp, _vec, _useCamera));

      return;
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
    /// Uses the midpoint of the current draw segment, so it needs a draw location that is not null.
    /// </summary>
    private static int GetMultiplierBasedOnCamera(LinearMeasurement3DContainer input, DisplayParams dp, PointD vec, CameraConstraint camcon)
    {
      if (camcon == CameraConstraint.None)
        return 1;

      PointD lookAt, eye, dir;
      dp.engine.GetLookAt(out eye, out lookAt, out dir);

      PointD v0, v1;
      input.GetDrawEndPoints(out v0, out v1);
      PointD center = PointD.GetMidPoint(v0, v1);

      return GetMultiplierBasedOnCamera(center, dp, vec, camcon);
    }

    /// <summary>
    /// Get the multiplier to use based on camera constraint
    /// </summary>
    /// <param name="center"></param>
    /// <param name="dp"></param>
    /// <param name="vec"></param>
    /// <param name="camcon"></param>
    /// <returns></returns>
    public static int GetMultiplierBasedOnCamera(PointD center, DisplayParams dp, PointD vec, CameraConstraint camcon)
    {
      if (camcon == CameraConstraint.None)
        return 1;

      PointD lookAt, eye, dir;
      dp.engine.GetLookAt(out eye, out lookAt, out dir);
      

      switch(camcon)
      {

        case CameraConstraint.TowardCamera:
        case CameraConstraint.LeftCameraLookRay:

          PointD onscreen = center - eye;
          // Keeps the vector when it points back toward the eye from the center, or is
          // perpendicular to that line; otherwise it flips.
          if (onscreen.DotProduct(vec) <= 0)
            return 1;
          return -1;

        case CameraConstraint.AwayCamera:
        case CameraConstraint.RightCameraLookRay:

          PointD offscreen = center - eye;
          if (offscreen.DotProduct(vec) > 0)
            return 1;
          return -1;

        case CameraConstraint.LeftCamera:

          // A side direction is found from the cross product of the eye-to-center line and the
          // view direction.
          PointD left = PointD.CrossProduct(center - eye, dir);
          if (left.DotProduct(vec) <= 0)
            return 1;
          return -1;

        case CameraConstraint.RightCamera:

          PointD right = PointD.CrossProduct(center - eye, dir);
          if (right.DotProduct(vec) > 0)
            return 1;
          return -1;

        case CameraConstraint.TowardCameraLookRay:
          PointD tn = PointD.NormalizedVector(eye, lookAt);
          PointD ce = center - eye;
          // The foot of the perpendicular from center onto the look ray, so tc points away from
          // the ray's axis.
          PointD te = tn * tn.DotProduct(ce) + eye;
          PointD tc = center - te;

          if (tc.DotProduct(vec) <= 0)
            return 1;
          return -1;

        case CameraConstraint.AwayCameraLookRay:
          PointD ftn = PointD.NormalizedVector(eye, lookAt);
          PointD fce = center - eye;
          PointD fte = ftn * ftn.DotProduct(fce) + eye;

          if ((center - fte).DotProduct(vec) > 0)
            return 1;
          return -1;

        default:
          return 1;
      }
    }

    /// <summary>
    /// Create copy
    /// </summary>
    /// <returns>New Copy</returns>
    public override LinearMeasurementConstraint CreateCopy()
    {
      // Scaling was already applied to _vec, so this constructor copies it exactly without scaling
      // it again.
      return new LMC_OffsetAlongVec( _vec, _useVecMag, _useTextHeightAmount, _useCamera );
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
