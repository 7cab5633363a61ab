using System.Collections.Generic;

namespace Sketch.Busi
{
  /// <summary>
  /// Set of constraints
  /// </summary>
  public class LMC_Set : LinearMeasurementConstraint
  {
    private List<LinearMeasurementConstraint> _set = new List<LinearMeasurementConstraint>();

    /// <summary>
    /// Constructor, add item to set.
    /// </summary>
    /// <param name="item">Item to add to set</param>
    public LMC_Set(LinearMeasurementConstraint item)
    {
      _set.Add(item);
    }

    /// <summary>
    /// Constructor, 
    /// </summary>
    /// <param name="items">Items to add to set</param>
    public LMC_Set(params LinearMeasurementConstraint[] items)
    {
      // A null array leaves the set empty, which is how CreateCopy starts.
      this.Add(items);
    }

    /// <summary>
    /// Add item to internal set
    /// </summary>
    /// <param name="item">Item to add</param>
    public void Add(LinearMeasurementConstraint item)
    {
      _set.Add(item);
    }

    /// <summary>
    /// Add items to internal set
    /// </summary>
    /// <param name="items">Items to add</param>
    public void Add(params LinearMeasurementConstraint[] items)
    {
      if (items == null)
        return;

      for (int i = 0; i < items.Length; i++)
      {
        _set.Add(items[i]);
      }
    }

    /// <summary>
    /// Clear set
    /// </summary>
    public void Clear()
    {
      _set.Clear();
    }

    /// <summary>
    /// Calculate constraint
    /// </summary>
    /// <param name="input">Input measurement</param>
    /// <param name="dp">Display parameters</param>
    public override void CalculateConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      int count = _set.Count;

      for (int i = 0; i < count; i++)
      {
        _set[i].CalculateConstraint(input, dp);
      }
    }

    /// <summary>
    /// Apply constraint
    /// </summary>
    /// <param name="input">Input measurement</param>
    /// <param name="dp">Display parameters</param>
    public override void ApplyConstraint(LinearMeasurement3DContainer input, DisplayParams dp)
    {
      int count = _set.Count;

      // Stops at the first member that leaves no draw location, so later members never see a null
      // segment.
      for (int i = 0; i < count; i++)
      {
        if (input.drawLocation == null)
          return;

        _set[i].ApplyConstraint(input, dp);
      }
    }

    /// <summary>
    /// Create copy
    /// </summary>
    /// <returns>New Copy</returns>
    public override LinearMeasurementConstraint CreateCopy()
    {
      // Members are copied deeply, but each one decides what its own CreateCopy returns.
      LMC_Set l = new LMC_Set();
      int count = _set.Count;

      for (int i = 0; i < count; i++)
      {
        l.Add(_set[i].CreateCopy());
      }

      return l;
    }

    /// <summary>
    /// Does need to apply contraints on render
    /// </summary>
    /// <returns>True if we need to apply te constraints on render; false otherwise</returns>
    public override bool NeedApplyConstraintsOnRender()
    {
      // True when any member depends on the camera.
      int count = _set.Count;

      for (int i = 0; i < count; i++)
      {
        if (_set[i].NeedApplyConstraintsOnRender())
          return true;
      }

      return false;
    }
  }
}
