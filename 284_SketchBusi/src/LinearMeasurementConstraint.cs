using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
  /// <summary>
  /// Base class of a constraint (used in 3d measurements)
  /// </summary>
  public abstract class LinearMeasurementConstraint
  {
    /// <summary>
    /// Calculate the constraint to be applied when applying the actual constraint
    /// </summary>
    /// <param name="input">the linear measurement container to to acquire information from</param>
    /// <param name="dp">Core engine interface to acquire information from</param>
    public virtual void CalculateConstraint(LinearMeasurement3DContainer input, DisplayParams dp) { return; }

    /// <summary>
    /// Apply the constraint
    /// </summary>
    /// <param name="input">Input measurement to apply restraint and write correct data to</param>
    /// <param name="dp">Core engine interface to acquire information from</param>
    public virtual void ApplyConstraint(LinearMeasurement3DContainer input, DisplayParams dp) { return; }

    /// <summary>
    /// Calculate constaint, then apply it
    /// </summary>
    /// <param name="input">Input measurement to apply restraint and write correct data to</param>
    /// <param name="dp">Core engine interface to acquire information from</param>
    public void CalculateThenApplyConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      // Calculate stores its result in the instance, so apply must come right after it with the
      // same input.
      CalculateConstraint(input, dp);
      ApplyConstraint(input, dp);
    }

    /// <summary>
    /// Create a copy of this class
    /// </summary>
    /// <returns>Copy of this class</returns>
    public virtual LinearMeasurementConstraint CreateCopy()
    {
      // A null copy is silently left out by LinearMeasurement3DContainer.CreateCopy.
      return null;
    }

    /// <summary>
    /// Whether this constaint needs to be applied on render
    /// </summary>
    /// <returns>true if does; false otherwise</returns>
    public virtual bool NeedApplyConstraintsOnRender()
    {
      // True means the result depends on the camera and must be computed again when the view
      // changes.
      return false;
    }
  }
}
