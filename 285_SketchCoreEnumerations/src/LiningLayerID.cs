namespace Sketch.CoreEnumerations
{
  public enum LiningLayerID 
  {
    [SketchResID("SINGLE")]
    SINGLE = 0,
    [SketchResID("DOUBLE")]
    DOUBLE,

    /// <summary>
    /// Count is 2, one past the last layer type.
    /// </summary>
    Count,
    // Named by Sketch.Interface (287); no version of the enum held it.
    NONE
  };
}
