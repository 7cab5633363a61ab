namespace Sketch.CoreEnumerations
  {
  public enum Status
    {
    /// <summary>
    /// OK is 0; every other status is nonzero.
    /// </summary>
    OK = 0,
    ErrorUnknown,
    NameExists,
    NameDoesntExist,
    VarsChanged,
    DocTabNeedsUpdate,
    LineItemExists,
    LevelTabNeedsUpdate,
    ItemCausedDelete,
    // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
    ModifiedSketch = 9,
    };
  }
