namespace Sketch.CoreEnumerations
{
  /// <summary>
  /// Property group identifiers.
  /// DO NOT ADD GROUPS OUTSIDE THE GIVEN RANGES
  /// </summary>
  public enum PROP_GROUP_ID
    {
    /// <summary>
    /// NONE and SUB_GROUP carry no PropGroup attribute, so they have no resource key or collapse
    /// setting.
    /// </summary>
    NONE = 0,
    SUB_GROUP,
    [PropGroup("PROPGROUPID_DEBUG", false)]
    DEBUG_GRP,
    [PropGroup("PROPGROUPID_GENERAL", false)]
    GENERAL,
    [PropGroup("PROPGROUPID_DIMENSIONS", false)]
    DIMENSIONS,
    [PropGroup("CEILING", false)]
    CEILING,
    [PropGroup("PROPGROUPID_STAIRCASE", false)]
    STAIRCASE,
    [PropGroup("PROPGROUPID_ARC", false)]
    ARC,
    [PropGroup("PROPGROUPID_TYPE_AND_STYLE", false)]
    TYPE_AND_STYLE,
    [PropGroup("PROPGROUPID_BEHAVIOR", false)]
    BEHAVIOR,
    /// <summary>
    /// The bool argument sets whether the group starts collapsed. Here it is true, unlike the
    /// general groups around it.
    /// </summary>
    [PropGroup("PROPGROUPID_CARPET_VINYL", true)]
    CARPET_VINYL_PROPERTY,
    [PropGroup("PROPGROUPID_DISPLAY", false)]
    DISPLAY,


    /// <summary>
    /// PROP_GROUP_ID Range1
    /// </summary>
    [PropGroup("CONSTRUCTION", true)]
    CONSTRUCTION,
    [PropGroup("PROPGROUPID_FLOORING", true)]
    FLOORING,
    [PropGroup("PROPGROUPID_FRAMING", true)]
    FRAMING,
    [PropGroup("CONCRETE", true)]
    CONCRETE,
    [PropGroup("FENCE", true)]
    FENCE,
    [PropGroup("CAVITY_WALL", true)]
    CAVITY,
    [PropGroup("BEAM_BLOCK", true)]
    BEAM_BLOCK,
    [PropGroup("FOOTINGS", true)]
    FOOTINGS,
    [PropGroup("PROPGROUPID_RAILING", true)]
    RAILING,
    [PropGroup("SOLID", true)]
    SOLID,
    [PropGroup("WALL_LINING", true)]
    LINING,


    /// <summary>
    /// PROP_GROUP_ID Range Begin
    /// </summary>
    [PropGroup("FLOOR_FRAMING", true)]
    FLOOR_FRAMING,
    [PropGroup("CONCRETE_FLOOR", true)]
    CONCRETE_FLOOR,
    [PropGroup("WALL_FRAMING", true)]
    WALL_FRAMING,
    [PropGroup("CONCRETE_WALL", true)]
    CONCRETE_WALL,
    [PropGroup("SOLID_WALL", true)]
    SOLID_WALL,


    /// <summary>
    /// PROP_GROUP_ID Range Begin
    /// </summary>
    [PropGroup("PROPGROUPID_MITIGATION", false)]
    MITIGATION,
    [PropGroup("PROPGROUPID_MITIGATION_READINGS", false)]
    READINGS,
    [PropGroup("PROPGROUPID_VARIABLES", true)]
    VARIABLES,
    [PropGroup("PARAPET", true)]
    PARAPET,
    [PropGroup("OTHER_VARIABLES", true)]
    OTHER_VARIABLES,
    [PropGroup("TOTALS", true)]
    TOTALS,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // Filter groups of the inspection / image inspection modes (Sector.GetProperty makes them read-only there).
    INSPECTION_POINT_FILTER,
    IMAGE_POINT_FILTER,
    };

  /// <summary>
  /// Property sub group identifiers
  /// </summary>
  public enum PropSubGroupID
    {
    None = 0,

    EaveHeight = 1,
    Ridge,
    Slope,
    Peak,
    DeductOpening, // Deduct Openings

    ExtendRoofWalls,
    BaseHeightHeader,


    /// <summary>
    /// The explicit 8 repeats the implicit value that follows BaseHeightHeader (7). Inserting a
    /// member above it would create a duplicate value.
    /// </summary>
    FlooringCutMethod =8,

    StairCeilingHeight=9,
    /// <summary>
    /// ReadingDayBegin is 10 and ReadingDayEnd is 110, leaving 100 consecutive values for reading
    /// days.
    /// </summary>
    ReadingDayBegin = 10,
    ReadingDayEnd = 110
    };

  }
