using System.Xml.Serialization;

namespace Sketch.CoreEnumerations
{
  public enum SktInstanceType
  {
    /// <summary>
    /// Unknown is -1, so the default value 0 means Flooring, not Unknown.
    /// </summary>
    Unknown = -1,
    Flooring = 0,
    WorkItem,
    Contents,
    Report,
    Full,
    MeasurementProvider,
    Interview,
    Mobile
  }

  public enum SktGroupingType
  {
    /// <summary>
    /// Here Unknown is 0, which is also the default value.
    /// </summary>
    Unknown = 0,
    Living,
    Bed,
    Kitchen,
    BathHalf,
    Bath3Q,
    BathFull,
    Bath_1_5,
    Util,
    Garage,
    AttachedStruct,
    NonRoom,
    UnfinishedRoom,
    Staircase,
    Roof,
    Deck,
    Porch,
    Hall,
    Dining,
    Entry,
    Laundry,
    Nook,
    WalkInCloset,
    Carport,
    Sunroom,
    Greenhouse,
    ScreenedLanai,
    SportCourt,
    Den,
    Library,
    Pantry,
    PoolSpa,
    OutdoorKitchen,
    /// <summary>
    /// Count is 33, the number of grouping types including Unknown.
    /// </summary>
    Count,
    // Named by Sketch.Interface (287); no version of the enum held them.
    Parallel,
    Room,
    First,
    AllRooms,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    ftPATIO,
    ftBALCONY,
    Sector,
    Chute,
    Tray,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Level,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Area,
    // Named by 081, which no version of the enum held; added at the end, no number moved.
    AssemblyDefinition,
    PartDefinition,
    CatalogItem,
    // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
    Elevation
  }

  public enum SktBalusterOptions
  {
    /// <summary>
    /// XmlEnum writes the numeric value as text, so renaming a member does not change what is
    /// serialized.
    /// </summary>
    [XmlEnum("0")] Percent = 0,
    [XmlEnum("1")] Count = 1, // do not reorder - this matches the deck design dialog as-is 
    [XmlEnum("2")] PerTread = 2
  }

  public enum StructureType
  {
    /// <summary>
    /// Proposed is 0 and is the default value.
    /// </summary>
    Proposed, 
    Existing,
    None,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Structural,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Set,
    // Named by 025, which no version of the enum held; added at the end, no number moved.
    Roof,
    // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
    Room,
  };

  public enum TakeOff
  {
    FramingWall,
    FramingFloor,
    FramingRoof,
    Foundation, 
    Flooring, 
    Deck, 
    Staircase,
    // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
    CEILING = 7,
    CUSTOM = 8,
    Ceiling = 9,
    DELUXE = 10,
    ExFloor = 11,
    ExSoffit = 12,
    ExWall = 13,
    Floor = 14,
    LONG = 15,
    MINIMUM = 16,
    Opening = 17,
    SHORT = 18,
    STANDARD = 19,
    Soffit = 20,
    Wall = 21,
    WallCeiling = 22,
  };

  public enum TakeOffItemUnit
  {
    /// <summary>
    /// Unit codes are implicit from 0 in the order shown.
    /// </summary>
    EA, LF, SF, SY, CF, CY, CM, Sheets,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Hours
  };

  public enum UnderlayImageFileType
    {
    Image,
    PointCloud,
    MeshMainObj,
    MeshMaterial,
    MeshTexture
    }

  public enum WallConstructionID
  {
    /// <summary>
    /// WC_IRREGULAR is -1, apart from WC_NONE.
    /// </summary>
    [SketchResID("IRREGULAR")]
    WC_IRREGULAR = -1,
    [SketchResID("NONE")]
    WC_NONE = 0,
    [SketchResID("YES_FRAMED")]
    WC_FRAMED,
    [SketchResID("YES_CONCRETE")]
    WC_CONCRETE,
    [SketchResID("YES_CMU")]
    WC_CMU,
    [SketchResID("YES_CAVITY")]
    WC_CAVITY,
    [SketchResID("YES_METAL_STUD")]
    WC_METAL_STUD,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // A vinyl railing (RailingWall textures it as PINE instead of FIR).
    VINYL_RAIL
  };

  public enum CollarTiePosition
  {
    [SketchResID("NONE")]
    None = 0,
    [SketchResID("BOTTOM")]
    Bottom,
    [SketchResID("QUARTER")]
    Quarter,
    [SketchResID("HALF")]
    Half,
    [SketchResID("THREE_QUARTER")]
    ThreeQuarters,
    /// <summary>
    /// Count is 5 and has no resource key.
    /// </summary>
    Count,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    [SketchResID("NONE")]
    VAULTED
  }

  /// <summary>
  /// Enumeration definition of Roof Materials
  /// </summary>
  public enum RoofMaterials
    {
      /// <summary>
      /// RoofMaterials and RoofClass have the same members and values but are separate types.
      /// </summary>
      None = 0, Laminated, ThreeTab, Wood, Count
    }

  /// <summary>
  /// Enumeration definition of Roof Classes
  /// </summary>
  public enum RoofClass
  {
    None = 0, Laminated, ThreeTab, Wood, Count
  }

  /// <summary>
  /// Enumeration definition of Roof Addons
  /// </summary>
  public enum RoofAddon
  {
    /// <summary>
    /// Count is 3.
    /// </summary>
    None = 0, High, Steep, Count
  }

  public enum DeckEndBoardFraming
  {
    [SketchResID("NONE")]
    None = 0,
    [SketchResID("DECK_END_BOARD_LEDGER")]
    Ledger,
    [SketchResID("DECK_END_BOARD_RIM")]
    Rim,
    [SketchResID("DECK_END_BOARD_BEAM")]
    Beam,
    // Named by Sketch.Interface (287); no version of the enum held them.
    DeckFraming,
    Fascia
  };

  public enum DeckHoleFraming
  {
    [SketchResID("NONE")]
    None = 0,
    [SketchResID("DECK_HOLE_FRAMING_FACE_BOARD_ONLY")]
    FaceBoardOnly,
    [SketchResID("DECK_HOLE_FRAMING_CROSS_BEAMS")]
    CrossBeams,
    [SketchResID("DECK_HOLE_FRAMING_POST_AND_BEAM")]
    PostAndBeam,
    // Named by Sketch.Interface (287); no version of the enum held them.
    JoistFraming,
    Joist,
    Plank,
    Deck,
    PostFooting
  };

  public enum DeckBeamFraming
  {
    /// <summary>
    /// The values 0 to 3 are explicit, so the order of the members does not decide them.
    /// </summary>
    [SketchResID("NONE")]
    None=0,
    [SketchResID("DECK_BEAM_UNDER_JOISTS")]
    UnderJoists=1,
    [SketchResID("DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING")]
    UnderJoistsWithBlocking=2,
    [SketchResID("DECK_BEAM_IN_JOISTS")]
    InJoists=3,
    // Named by Sketch.Interface (287); no version of the enum held it.
    DeckFraming
  };

  /// <summary>
  /// Feature flag numbers for Document.GetFeatureFlag/SetFeatureFlag (each a bit number below 32).
  /// Named by 283/284 (Sketch.Busi); the numbers are assigned here: the tree holds them nowhere,
  /// and they keep clear of 0 and 3, the numbers Place3D and the EldeRex render view use as they
  /// are.
  /// </summary>
  public static class FeatureFlags
  {
    public const uint LineItemPaste = 1;
    public const uint ADD_RECESS = 2;
    public const uint LIM_ROOM_TYPE_CHOICES = 4;
    // Named by 283/284 (Sketch.Busi), which no version held; the next free bit.
    public const uint MULTI_CEILING = 8;
    // Named by 260 (Shared.Project's estimate exchange, as FeatureFlagEnum.ExplicitTie), which no version held;
    // the next free bit.
    public const uint ExplicitTie = 5;
  }
  }
