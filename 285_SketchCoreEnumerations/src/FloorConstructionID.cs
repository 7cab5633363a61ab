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
    FLC_CASTBEAM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // Labelled as framed floors, which they are; no label of their own is in the tree.
    [SketchResID("YES_FRAMED")]
    FLOOR_TRUSSED,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    [SketchResID("YES_FRAMED")]
    FLOOR_STEELJOIST
    };
  }
