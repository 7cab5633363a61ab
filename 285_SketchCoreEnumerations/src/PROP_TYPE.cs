namespace Sketch.CoreEnumerations
  {

  /// <summary>
  /// Values start at 0 and are implicit, so the order of the members defines their values.
  /// </summary>
  public enum PROP_TYPE
    {
    YESNO = 0,
    INTEGER,
    DECIMAL,
    MEASURE,
    TEXT,
    OPTION,
    COLOR,
    TEXTURE,
    ALL_VARS,
    MEASURE_W_OPT,
    REF_WIN_BUTTON,
    CUSTOM_ROOF_BUTTON,
    GROUP_NAME,
    RENDER_MATERIAL,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SUBGROUP
    };
  }
