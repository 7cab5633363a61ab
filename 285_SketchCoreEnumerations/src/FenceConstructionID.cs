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
    VinylFence
    };
  }
