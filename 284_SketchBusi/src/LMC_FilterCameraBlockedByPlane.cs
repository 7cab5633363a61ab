using Sketch.Sys;

namespace Sketch.Busi
{
  /// <summary>
  /// compares eye-position against normal and discards the measurement if view is blocked
  /// </summary>
  public class LMC_FilterCameraBlockedByPlane : LinearMeasurementConstraint
  {
    PointD _normal;
    bool _didfail=false;

    /// <summary>
    /// Constructor, using surface normal of polygon
    /// </summary>
    /// <param name="normal">a surface normal</param>
    public LMC_FilterCameraBlockedByPlane(PointD normal)
    {
      _normal=normal;
    }

    /// <summary>
    /// Set fail contraint, if eye position looking in same direction as normal
    /// </summary>
    /// <param name="input"></param>
    /// <param name="dp"></param>
    public override void CalculateConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      PointD lookAt, eye, dir;
      dp.engine.GetLookAt(out eye, out lookAt, out dir);
      PointD v=lookAt-eye;

      // Zero, meaning an edge-on view, is not counted as blocked.
      _didfail=v.DotProduct(_normal)>0;
    }

    /// <summary>
    /// Apply constraint
    /// </summary>
    /// <param name="input">Input measurement</param>
    /// <param name="dp">Display parameters</param>
    public override void ApplyConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {    
      if(_didfail)
      {
        // A null draw location stops the chain and makes CanDraw false.
        input.drawLocation=null;
      }
    }

    /// <summary>
    /// Create copy
    /// </summary>
    /// <returns>New Copy</returns>
    public override LinearMeasurementConstraint CreateCopy()
    {
      return new LMC_FilterCameraBlockedByPlane(_normal);
    }

    /// <summary>
    /// Does need to apply contraints on render
    /// </summary>
    /// <returns>True if we need to apply te constraints on render; false otherwise</returns>
    public override bool NeedApplyConstraintsOnRender()
    {
      return true;
    }
  }
}
