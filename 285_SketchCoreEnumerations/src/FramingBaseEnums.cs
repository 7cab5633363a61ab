namespace Sketch.CoreEnumerations
{
  /// <summary>
  /// ONE is 1 and TWO is 2, so Count is 3, one more than the number of plates.
  /// </summary>
  public enum TopPlateID
  {
    [SketchResID("NUMBER_ONE")]
    ONE = 1,
    [SketchResID("NUMBER_TWO")]
    TWO,

    Count
  };

  public enum WOPTypeID 
  {
    /// <summary>
    /// SKT_WOP_NONE is -1, so the default value 0 means standard.
    /// </summary>
    SKT_WOP_NONE = -1,
    SKT_WOP_STANDARD = 0,
    SKT_WOP_WINDOW,
    SKT_WOP_DOOR,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    CHIMNEY,
  };

}
