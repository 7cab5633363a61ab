namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// Each member carries a resource key used to look up its display name.
  /// </summary>
  public enum FloorConstructionID 
    {
    [SketchResID("NONE")]
		FLC_NONE = 0,
    [SketchResID("YES_FRAMED")]
    FLC_FRAMED,
    [SketchResID("YES_CONCRETE")]
		FLC_CONCRETE,
    [SketchResID("YES_CASTBEAM")]
    FLC_CASTBEAM
    };
  }
