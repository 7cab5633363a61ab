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
    };
  }
