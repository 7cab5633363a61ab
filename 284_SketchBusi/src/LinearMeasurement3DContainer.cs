using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
  /// <summary>
  /// Container for distance values
  /// </summary>
  [Serializable]
  public class LinearMeasurement3DContainer
  {
    List<LinearMeasurementConstraint> _constraints = new List<LinearMeasurementConstraint>();

    /// <summary>
    /// Indicates whether to use tails (for shape crushing)
    /// </summary>
    public bool usetails = true;

    /// <summary>
    /// Size of tail (for shape crushing)
    /// </summary>
    public double tailsize = 381.0;

    /// <summary>
    /// Height of text
    /// </summary>
    public double textheight = 1.0;

    /// <summary>
    /// Actual location of measurement
    /// </summary>
    public LineSeg actualLocation;

    /// <summary>
    /// The location where we draw the line
    /// </summary>
    public LineSeg drawLocation;

    /// <summary>
    /// Indicates whether to use guidelines before drawing
    /// </summary>
    public bool useguidelines;

    /// <summary>
    /// Indicates whether this class's location values are set
    /// </summary>
    public bool IsSet
    {
      // Set only assigns actualLocation; drawLocation stays unset until ApplyConstraints runs.
      get { return (actualLocation != null); }
    }

    /// <summary>
    /// Whether we can draw or not
    /// only if draw location is not null, then we can draw
    /// </summary>
    public bool CanDraw
    {
      get
      {
        // A constraint may null drawLocation to hide the measurement; callers must check this
        // before GetDrawEndPoints.
        return (drawLocation != null);
      }
    }

    /// <summary>
    /// Set internal locations using constraints
    /// </summary>
    /// <param name="p0">Start of line</param>
    /// <param name="p1">End of line</param>
    public void Set(PointD p0, PointD p1)
    {
      actualLocation = new LineSeg(p0, p1);
    }

    /// <summary>
    /// Clear all constraints to be applied
    /// </summary>
    public void ClearConstraints()
    {
      _constraints.Clear();
    }

    /// <summary>
    /// Add constraint to be applied
    /// </summary>
    /// <param name="constraint">Constraint to add</param>
    public void Add(LinearMeasurementConstraint constraint)
    {
      if (constraint == null)
        return;

      _constraints.Add(constraint);
    }

    /// <summary>
    /// Add range of constraints to be applied
    /// </summary>
    /// <param name="constraints">Enumerator of constraints to add</param>
    public void AddRange(IEnumerable<LinearMeasurementConstraint> constraints)
    {
      if (constraints == null)
        return;

      _constraints.AddRange(constraints);
    }

    /// <summary>
    /// Create copy of this class
    /// </summary>
    /// <returns>Copy of this class</returns>
    public LinearMeasurement3DContainer CreateCopy()
    {
      LinearMeasurement3DContainer l = new LinearMeasurement3DContainer();
      int count = _constraints.Count;

      for (int i = 0; i < count; i++)
      {
        // Add ignores null copies, so constraints whose CreateCopy returns null are dropped from
        // the copy.
        l.Add( _constraints[i].CreateCopy());
      }

      // The segments themselves are shared with the copy, not cloned.
      if(actualLocation!=null)
      { l.actualLocation=actualLocation; }

      if(drawLocation!=null)
      { l.drawLocation=drawLocation; }

      l.usetails=usetails;
      l.useguidelines=useguidelines;
      l.tailsize=tailsize;
      l.textheight=textheight;

      return l; 
    }

    /// <summary>
    /// Actual endpoints of measurement location
    /// </summary>
    /// <param name="pt0">Start of location</param>
    /// <param name="pt1">End of location</param>
    public void GetActualEndPoints(out PointD pt0, out PointD pt1)
    {
      pt0 = actualLocation.P0;
      pt1 = actualLocation.P1;
    }

    /// <summary>
    /// Get Draw endpoints of measurement location
    /// </summary>
    /// <param name="pt0">Start of location</param>
    /// <param name="pt1">End of location</param>
    public void GetDrawEndPoints(out PointD pt0, out PointD pt1)
    {
      pt0 = drawLocation.P0;
      pt1 = drawLocation.P1;
    }

    /// <summary>
    /// Whether this container needs to apply constraints on render
    /// </summary>
    /// <returns>True if does; false otherwise</returns>
    public bool NeedApplyConstraintsOnRender()
    {
      int count = _constraints.Count;

      for (int i = 0; i < count; i++)
      {
        if (_constraints[i].NeedApplyConstraintsOnRender())
          return true;
      }

      return false;
    }

    /// <summary>
    /// Call to apply the constraints to dummy line seg
    /// </summary>
    public void ApplyConstraints(DisplayParams dp)
    {
      if (actualLocation == null)
        return;

      // apply constraints
      drawLocation = actualLocation;
      // Constraints run in list order, and each one reads the draw location left by the previous
      // one.
      foreach(LinearMeasurementConstraint lmc in _constraints)
      {
        if (drawLocation == null)
          return;

        lmc.CalculateThenApplyConstraint(this, dp);
      }
    }
  }
}
