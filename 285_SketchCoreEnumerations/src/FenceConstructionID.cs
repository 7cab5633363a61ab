namespace Sketch.CoreEnumerations
  {

  /// <summary>
  /// Irregular is -1 so that it stays apart from None and the numbered choices.
  /// </summary>
  public enum FenceConstructionID 
    {
    [SketchResID("IRREGULAR")]
    WC_IRREGULAR = -1,
    [SketchResID("NONE")]
		WC_NONE = 0,
    [SketchResID("YES_CONSTRUCTED")]
    WC_FRAMED,
    [SketchResID("YES_CHAINLINK")]
		WC_CHAINLINK,
    // Named by Sketch.Interface (287); no version of the enum held it.
    VinylFence,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    [SketchResID("NONE")]
    SingleLine,
    [SketchResID("NONE")]
    SimpleDimensions
    };
  }
