#region Using directives

using Sketch.CoreEnumerations;

#endregion

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// Enumeration of roof types
  /// </summary>
  public enum RoofType
    {
    /// <summary>
    /// Gable is 0 and Shed is set to 1 explicitly, so later members continue from 2.
    /// </summary>
    [UiName("GABLE")]
    Gable = 0,

    [UiName("ROOF_TYPE_UI_NAMES_1")]
    Shed = 1,

    [UiName("ROOF_TYPE_UI_NAMES_2")]
    Hip,

    [UiName("ROOF_TYPE_UI_NAMES_3")]
    PartialHip,

    [UiName("DUTCH_HIP")]
    DutchHip,

    [UiName("ROOF_TYPE_UI_NAMES_5")]
    Gambrel,

    [UiName("ROOF_TYPE_UI_NAMES_6")]
    Barrel,

    [UiName("ROOF_TYPE_UI_NAMES_7")]
    Custom,

    /// <summary>
    /// UI Name was Window/dormer
    /// </summary>
    [UiName("ROOF_TYPE_UI_NAMES_8")]
    Turret,

    /// <summary>
    /// HalfHip uses the resource key numbered 4 but comes after Turret (8) in value order.
    /// </summary>
    [UiName("ROOF_TYPE_UI_NAMES_4")]
    HalfHip,

    [UiName("ROOF_TYPE_UI_NAMES_9")]
    N_Sided,

    [UiName("ROOF_TYPE_UI_NAMES_10")]
    Dimensioned,

    /// <summary>
    /// NumRoofTypes equals 12, the number of roof types above it.
    /// </summary>
    NumRoofTypes,
    // Named by Sketch.Interface (287); no version of the enum held them.
    Shallow,
    Flat,
    // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
    Open,
    Gable_Gable,
    Gable_Shed,
    Hip_Cross,
    Hip_Gable,
    Shed_Hip,
    Shed_Gable,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    None,
    FLAT_BARREL,
    PYRAMID,
    Saltbox,
    Valley,
    MultipleSlope,
    ShedDensifier,
    Manual,
    ShedBlind,
    HipLedge,
    GableRect,
    Mansard,
    Dormer,
    Crackerbox,
    Cross,
    Outline,
    Bullet,
    ValleyTile,
    Standing,
    SketchUpImport,
    MultiRoof,
    DoubleHip,
    CombinedRoofs,
    HIP_WIDTH_EQUALS_LENGTH,
    TRUSS_CUSTOM,
    RT_SHED_2FP,
    RT_BREAK,
    RT_2FP,
    TurretRectilinear,
    TurretGable,
    Shelter,
    Piggyback,
    OffsetHip,
    NSidedTurretEave,
    Manx,
    HipNZTurret,
    DoubleSloped,
    CompleteTruncatedConeCone,
    DutchGable,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    // Roof toolbar kinds PasteOp.GetRoofIndex tells apart: deck, cathedral, frame, lean-to.
    deck,
    cath,
    frame,
    lean,
    }

  /// <summary>
  /// Enumeration of roof constructions types
  /// </summary>
  public enum RoofConstruction
  {
    [SketchResID("NONE")]
    RFT_NONE = 0,
    [SketchResID("STICK")]
    RFT_STICK_FRAME,
    [SketchResID("TRUSS")]
    RFT_TRUSS,

    /// <summary>
    /// NUM_ROOF_FRAMING_TYPES is 3 and counts the members above it.
    /// </summary>
    NUM_ROOF_FRAMING_TYPES,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // After NUM_ROOF_FRAMING_TYPES, so the count is unchanged; TrussRoof makes sheathing only for it.
    SHEAR_ASSEMBLY
  }
  }
