namespace Sketch.CoreEnumerations
  {

  /// <summary>
  /// None is 0 by default.
  /// </summary>
  public enum ScriptType { None, Roof, Interior, Mitigation,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    // The plan-saver script; WorkspaceController offers the compass selects only under it.
    ePlanSaver };

  /// <summary>
  /// None is 0 and Framed is 1, without an irregular value.
  /// </summary>
  public enum StaircaseFramingConstructionType
  {
    [SketchResID("NONE")]
      None = 0,
    [SketchResID("FRAMED")]
      Framed=1,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    ConcreteLanding,
    // Named by 041 (the staircase preference page), which no version of the enum held; added at the end, no number moved.
    stcPlatform
  }
  }
