/*
 * Two small option enums whose members carry label resource ids and end in a Count member.
 */
namespace Sketch.CoreEnumerations
  {

  /// <summary>
  /// Foundation Sill enumeration
  /// </summary>
  public enum FoundationSillID 
    {
    [SketchResID("AUTO_FOUNDATION_SILL")]
    AUTO_SILL = 0,
    [SketchResID("ADD_FOUNDATION_SILL")]
    ADD_SILL,
    [SketchResID("NO_FOUNDATION_SILL")]
    NO_SILL,

    /// <summary>
    /// Count is 3, the number of sill choices.
    /// </summary>
    Count
    };

  public enum FrameWallTrimmerStyleID
    {
      [SketchResID("SINGLE")]
      FWTS_SINGLE_TRIMMER = 0,
      [SketchResID("DOUBLE")]
      FWTS_DOUBLE_TRIMMER,

      Count
    };
  }
