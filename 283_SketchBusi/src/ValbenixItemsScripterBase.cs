/*
 * Decodes a base64, AES-encrypted, deflate-compressed script string, compiles it into a Scripter,
 * and answers price-list variables that the running script asks for. Derived classes use the
 * protected members: AddMasterObjectTypesToScripter and AddMasterDataTemplate pass fixed type and
 * template names to the scripter, and CompileFromCompressedScript decodes the text, compiles it,
 * checks the engine version and records the display metrics. At runtime EvalVar routes a variable
 * by its prefix to one of three lookups. Each lookup queries the host's price list and caches its
 * answer in an instance dictionary keyed by the text after the prefix.
 * ValbenixItemsActionChangedProcessor forwards an edited answer to the runtime, and ScriptError
 * turns failures into exceptions.
 */
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using CoreEnums = Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  /// <summary>
  /// Base class for interaction with VALBENIX Items scripts.
  /// </summary>
  public class ValbenixItemsScripterBase
  {
    /// <summary>
    /// The scripter that every registration, compile, metric and runtime call in this class works
    /// on; it is set once in a constructor and never replaced.
    /// </summary>
    protected readonly Scripter _scripter;
    /// <summary>
    /// Gives both the current document and, through its Manager, the host that all three price-list
    /// lookups query.
    /// </summary>
    protected readonly AppDocument _appDoc;
    /// <summary>
    /// Only the Mitigation value changes anything in this class, through
    /// DefaultExpandedFilterCount.
    /// </summary>
    protected CoreEnums.ScriptType _scriptType;
    protected CoreEnums.SktID _curLevelId;
    protected readonly bool _outputOnDemand;

    #region Master Object Types
    // NOTE: do not change any of the following values - they are tied in with the TZ files created by Calbevan software!
    protected const string SCRIPT_MT_ROOF_WIRE_GROUP = "PI.RoofWireGroup";
    protected const string SCRIPT_MT_ROOF_WIRE_FACE = "PI.RoofWireFace";
    protected const string SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_STRIP = "PI.RoofWireFace.CorniceStrip";
    protected const string SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_RETURN = "PI.RoofWireFace.CorniceReturn";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_RIDGE = "PI.RoofWireLine.Ridge";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_HIP_RIDGE = "PI.RoofWireLine.HipRidge";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_TRIDGE = "PI.RoofWireLine.TRidge";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_EAVE = "PI.RoofWireLine.Eave";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_RAKE = "PI.RoofWireLine.Rake";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_VALLEY = "PI.RoofWireLine.Valley";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_TVALLEY = "PI.RoofWireLine.TValley";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_FLASH = "PI.RoofWireLine.Flash";
    protected const string SCRIPT_MT_ROOF_WIRE_LINE_STEP_FLASH = "PI.RoofWireLine.StepFlash";
    protected const string SCRIPT_MT_RAIN_GUTTER = "PI.RainGutter";
    protected const string SCRIPT_MT_ROOF_VENT = "PI.RoofVent";
    protected const string SCRIPT_MT_ROOF_VENT_PIPEJACK = "PI.RoofVent.PipeJack";
    protected const string SCRIPT_MT_ROOF_VENT_EXHAUST = "PI.RoofVent.Exhaust";
    protected const string SCRIPT_MT_ROOF_VENT_ATTIC = "PI.RoofVent.Attic";
    protected const string SCRIPT_MT_ROOF_VENT_RIDGE = "PI.RoofVent.Ridge";
    protected const string SCRIPT_MT_ROOF_VENT_OFFRIDGE = "PI.RoofVent.OffRidge";
    protected const string SCRIPT_MT_SATELLITE = "PI.Satellite";
    protected const string SCRIPT_MT_REFLECTIVE_TUBE = "PI.ReflectiveTube";
    protected const string SCRIPT_MT_AC_UNIT = "PI.ACUnit";
    protected const string SCRIPT_MT_AIR_MOVER = "PI.AirMover";
    protected const string SCRIPT_MT_DEHUMIDIFIER = "PI.Dehumidifier";
    protected const string SCRIPT_MT_AIR_SCRUBBER = "PI.AirScrubber";
    protected const string SCRIPT_MT_SKYLIGHT = "PI.Skylight";
    protected const string SCRIPT_MT_SOLAR_PANEL = "PI.SolarPanel";
    protected const string SCRIPT_MT_CHIMNEY = "PI.Chimney";
    protected const string SCRIPT_MT_PARAPET_CAP = "PI.ParapetCap";
    protected const string SCRIPT_MT_WALL_VENT = "PI.WallVent";
    protected const string SCRIPT_MT_PARAPET = "PI.Parapet";
    protected const string SCRIPT_MT_EXTERIOR_SURFACE = "PI.ExteriorSurface";
    protected const string SCRIPT_MT_EXTERIOR_WINDOW = "PI.Window";
    protected const string SCRIPT_MT_EXTERIOR_DOOR = "PI.Door";
    protected const string SCRIPT_MT_OVERHEAD_DOOR = "PI.OverheadDoor";
    protected const string SCRIPT_MT_EXTERIOR_MISING_WALL = "PI.MissingWall";
    protected const string SCRIPT_MT_INTERIOR_SINK_SINGLE = "PI.Sink.Single";
    protected const string SCRIPT_MT_INTERIOR_SINK_DOUBLE = "PI.Sink.Double";
    protected const string SCRIPT_MT_INTERIOR_BATHTUB = "PI.Bathtub";
    protected const string SCRIPT_MT_INTERIOR_SHOWER = "PI.Shower";
    protected const string SCRIPT_MT_INTERIOR_CABINET_UPPER = "PI.Cabinet.Upper";
    protected const string SCRIPT_MT_INTERIOR_CABINET_LOWER = "PI.Cabinet.Lower";
    protected const string SCRIPT_MT_INTERIOR_CABINET_FULL = "PI.Cabinet.Full";
    protected const string SCRIPT_MT_INTERIOR_ISLAND = "PI.Cabinet.Island";
    protected const string SCRIPT_MT_INTERIOR_VANITY_LOWER = "PI.Vanity.Lower";
    protected const string SCRIPT_MT_INTERIOR_TOILET = "PI.Toilet";
    protected const string SCRIPT_MT_INTERIOR_URINAL = "PI.Urinal";
    protected const string SCRIPT_MT_INTERIOR_FRIDGE = "PI.Fridge";
    protected const string SCRIPT_MT_INTERIOR_RANGE_GAS = "PI.Range.Gas";
    protected const string SCRIPT_MT_INTERIOR_RANGE_ELECTRIC = "PI.Range.Electric";
    protected const string SCRIPT_MT_INTERIOR_DISHWASHER = "PI.Dishwasher";
    protected const string SCRIPT_MT_INTERIOR_WASHER = "PI.Washer";
    protected const string SCRIPT_MT_INTERIOR_DRYER_GAS = "PI.DryerGas";
    protected const string SCRIPT_MT_INTERIOR_DRYER_ELECTRIC = "PI.DryerElectric";
    protected const string SCRIPT_MT_INTERIOR_CEILING_FAN = "PI.CeilingFan";
    protected const string SCRIPT_MT_INTERIOR_CEILING_LIGHT = "PI.CeilingLight";
    protected const string SCRIPT_MT_INTERIOR_WALL_LIGHT = "PI.WallLight";
    protected const string SCRIPT_MT_INTERIOR_SMOKE_CO2_DECTECTOR = "PI.SmokeCo2Detector";
    protected const string SCRIPT_MT_INTERIOR_CEILING_VENT = "PI.CeilingVent";
    protected const string SCRIPT_MT_INTERIOR_MICROWAVE = "PI.Microwave";
    protected const string SCRIPT_MT_INTERIOR_RANGE_HOOD = "PI.RangeHood";
    protected const string SCRIPT_MT_INTERIOR_COOKTOP = "PI.Cooktop";
    protected const string SCRIPT_MT_INTERIOR_BUILT_IN_OVEN = "PI.BuiltInOven";
    protected const string SCRIPT_MT_INTERIOR_ICE_MAKER = "PI.IceMaker";
    protected const string SCRIPT_MT_FENCE = "PI.Fence";
    protected const string SCRIPT_MT_GATE = "PI.Gate";
    protected const string SCRIPT_MT_EXTERIOR = "PI.Exterior";
    protected const string SCRIPT_MT_LEVEL = "PI.Level";
    protected const string SCRIPT_MT_ROOM = "PI.Room";
    protected const string SCRIPT_MT_STAIRCASE = "PI.Staircase";
    protected const string SCRIPT_MT_LANDING = "PI.Landing";
    protected const string SCRIPT_MT_FLOOR_REF_AREA = "PI.FloorRefArea";
    protected const string SCRIPT_MT_DECK = "PI.Deck";
    protected const string SCRIPT_MT_WALL = "PI.Wall";
    protected const string SCRIPT_MT_WALL_SURFACE = "PI.WallSurface";
    protected const string SCRIPT_MT_DECK_RAILING = "PI.DeckRailing";
    protected const string SCRIPT_MT_INTERIOR_WINDOW = "PI.InteriorWindow";
    protected const string SCRIPT_MT_INTERIOR_DOOR = "PI.InteriorDoor";
    protected const string SCRIPT_MT_INTERIOR_MISSING_WALL = "PI.InteriorMissingWall";
    protected const string SCRIPT_MT_ZONE = "PI.Zone";
    protected const string SCRIPT_MT_STRUCTURE = "PI.Structure";
    protected const string SCRIPT_MT_AFFECTED_AREA = "PI.AffectedArea";
    protected const string SCRIPT_MT_PROFILE_DEFAULTS = "PI.ProfileDefaults";
    protected const string SCRIPT_MT_USER_DEFAULTS = "PI.UserDefaults";
    protected const string SCRIPT_MT_DOCUMENT = "PI.Document";
    #endregion Master Object Types

    #region Data Template Types and Variations
    // NOTE: do not change any of the following values - they are tied in with the TZ files created by Calbevan software!
    protected const string SCRIPT_OUTPUT_ITEM = "ITEM";
    /// <summary>
    /// Most of the output names from CAT to BUNDLES go to AddMasterDataTemplate as the first list
    /// for ITEM, and CALC alone forms the second list; that method holds the exact set.
    /// </summary>
    protected const string SCRIPT_OUTPUT_CAT = "CAT";
    protected const string SCRIPT_OUTPUT_SEL = "SEL";     // DEPRECATION
    protected const string SCRIPT_OUTPUT_ACT = "ACT";    // DEPRECATION
    protected const string SCRIPT_OUTPUT_CALC = "CALC";
    protected const string SCRIPT_OUTPUT_DESC = "DESC";
    protected const string SCRIPT_OUTPUT_SHORT_DESC = "SHORT";
    protected const string SCRIPT_OUTPUT_AGE = "AGE";
    protected const string SCRIPT_OUTPUT_DEP_CONDITION = "COND";
    protected const string SCRIPT_OUTPUT_DEPREC_BY = "DEPREC_BY";
    protected const string SCRIPT_OUTPUT_DEPREC = "DEPREC";
    protected const string SCRIPT_OUTPUT_COVERAGE = "COV";
    protected const string SCRIPT_OUTPUT_RECOVERABLE = "REC";
    protected const string SCRIPT_OUTPUT_WASTE = "WASTE";
    protected const string SCRIPT_OUTPUT_UNIT = "UNIT";
    protected const string SCRIPT_OUTPUT_HIDE = "HIDE";
    protected const string SCRIPT_OUTPUT_ASSOC_TAG = "ASSOC_TAG";
    protected const string SCRIPT_OUTPUT_ASSOC = "ASSOC";
    protected const string SCRIPT_OUTPUT_PWI = "PWI";
    protected const string SCRIPT_OUTPUT_COMBINE = "COMBINE";
    protected const string SCRIPT_OUTPUT_BUNDLES = "BUNDLES";
    protected const string SCRIPT_ASSOC_PROFILE_DEF = "PD";
    protected const string SCRIPT_ASSOC_USER_DEF = "UD";
    protected const string SCRIPT_ASSOC_DOCUMENT_DEF = "DD";
    protected const string SCRIPT_ASSOC_GROUP = "GROUP";
    protected const string SCRIPT_ASSOC_FACE = "FACE";
    protected const string SCRIPT_ASSOC_FACE1 = "FACE1";    // DEPRECATION
    protected const string SCRIPT_ASSOC_FACE2 = "FACE2";    // DEPRECATION
    protected const string SCRIPT_ASSOC_MAIN_FACE = "MAINFACE";
    protected const string SCRIPT_ASSOC_RIDGE = "RIDGE";
    protected const string SCRIPT_ASSOC_EDGE = "EDGE";
    protected const string SCRIPT_ASSOC_SURFACE = "SURFACE";
    protected const string SCRIPT_ASSOC_EXTERIOR = "EXTERIOR";
    protected const string SCRIPT_ASSOC_ROOM = "ROOM";
    protected const string SCRIPT_ASSOC_ROOM1 = "ROOM1";    // DEPRECATION
    protected const string SCRIPT_ASSOC_ROOM2 = "ROOM2";    // DEPRECATION
    protected const string SCRIPT_ASSOC_DECK = "DECK";
    protected const string SCRIPT_ASSOC_FENCE = "FENCE";
    protected const string SCRIPT_ASSOC_ZONE = "ZONE";
    protected const string SCRIPT_ASSOC_STRUCTURE = "STRUCTURE";

    /// <summary>
    /// The three IDs are one apart and sit just below Int64.MaxValue, cast to SktID; the existing
    /// hex comments give the same values.
    /// </summary>
    protected const CoreEnums.SktID SCRIPTER_PROF_DEFS_OBJ_ID = (CoreEnums.SktID)9223372036854775806L;/*0x7ffffffffffffffe*/
    protected const CoreEnums.SktID SCRIPTER_USER_DEFS_OBJ_ID = (CoreEnums.SktID)9223372036854775805L;/*0x7ffffffffffffffd*/
    protected const CoreEnums.SktID SCRIPTER_DOCUMENT_OBJ_ID = (CoreEnums.SktID)9223372036854775804L;/*0x7ffffffffffffffc*/

    protected const string PROFILE_DEFAULTS_FILE_NAME = "ValbenixItems_ProfileDefaults.dat";
    #endregion Data Template Types and Variations

    #region String Constants

    // for eval time ISketchTransferItem values
    private const string PLTEST_PREFIX = "PLTEST_";
    /// <summary>
    /// EvalVar tests these prefixes with ordinal StartsWith in the order PLTEST_, ITEMPRICE_,
    /// ITEMBUNDLES_ and strips the matched one before splitting the rest on underscores.
    /// </summary>
    private const string ITEMPRICE_PREFIX = "ITEMPRICE_";
    private const string ITEMBUNDLES_PREFIX = "ITEMBUNDLES_";

    #endregion String Constants

    /// <summary>
    /// Asks _appDoc on every access rather than caching, so it always follows the document that
    /// _appDoc reports as current at that moment.
    /// </summary>
    protected Document CurrentDoc
    {
      get
      {
        return this._appDoc.GetCurrentDoc();
      }
    }
    /// <summary>
    /// Set by SetDisplayMetrics after a successful compile; until then it is null.
    /// </summary>
    public string LongestQuestion { get; protected set; }

    public string LongestDropdown { get; protected set; }

    /// <summary>
    /// Stays 0 until a compile has succeeded and SetDisplayMetrics has run.
    /// </summary>
    public int HighestIndentLevel { get; protected set; }

    /// <summary>
    /// Gives 3 for Mitigation scripts and 0 for every other script type.
    /// </summary>
    public int DefaultExpandedFilterCount
    {
      get
      {
        if (this._scriptType == CoreEnums.ScriptType.Mitigation)
          return 3;

        return 0;
      }
    }

    /// <summary>
    /// Resolved through _appDoc.Manager on each read, so an instance built with the parameterless
    /// constructor fails here with a null _appDoc.
    /// </summary>
    internal IHost Host
    {
      get
      {
        return _appDoc.Manager.Host;
      }
    }

    /// <summary>
    /// Passing an existingScripter lets several instances share one compiled scripter, while null
    /// gives a fresh one. appDoc is stored without a check, so a null value surfaces only later in
    /// CurrentDoc or Host.
    /// </summary>
    protected ValbenixItemsScripterBase(AppDocument appDoc, CoreEnums.ScriptType scriptType, Scripter existingScripter, bool outputOnDemand, CoreEnums.SktID curLevelId)
    {
      this._appDoc = appDoc;
      this._scriptType = scriptType;
      if (existingScripter != null)
        this._scripter = existingScripter;
      else
        this._scripter = new Scripter();
      this._curLevelId = curLevelId;
      this._outputOnDemand = outputOnDemand;
    }

    /// <summary>
    /// Leaves _appDoc null and _outputOnDemand false, so only the registration and compile paths,
    /// which touch just the scripter, work on an instance built this way.
    /// </summary>
    protected ValbenixItemsScripterBase()
    {
      this._scripter = new Scripter();
      this._curLevelId = CoreEnums.SktID.None;
    }

    /// <summary>
    /// Passes each master type name constant to the scripter in groups: roof and roof-mounted
    /// items, exterior, level and interior items, zone and structure, affected area, and the
    /// defaults and document types.
    /// </summary>
    protected void AddMasterObjectTypesToScripter()
    {
      // Roof
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_GROUP);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_FACE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_STRIP);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_RETURN);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_RIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_HIP_RIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_TRIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_EAVE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_RAKE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_VALLEY);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_TVALLEY);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_FLASH);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_WIRE_LINE_STEP_FLASH);
      this._scripter.AddMasterObjectType(SCRIPT_MT_RAIN_GUTTER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT_PIPEJACK);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT_EXHAUST);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT_ATTIC);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT_RIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOF_VENT_OFFRIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_SATELLITE);

      this._scripter.AddMasterObjectType(SCRIPT_MT_REFLECTIVE_TUBE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_AC_UNIT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_AIR_MOVER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_DEHUMIDIFIER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_AIR_SCRUBBER);

      this._scripter.AddMasterObjectType(SCRIPT_MT_SKYLIGHT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_SOLAR_PANEL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_CHIMNEY);
      this._scripter.AddMasterObjectType(SCRIPT_MT_PARAPET_CAP);
      this._scripter.AddMasterObjectType(SCRIPT_MT_WALL_VENT);

      // Exterior
      this._scripter.AddMasterObjectType(SCRIPT_MT_PARAPET);
      this._scripter.AddMasterObjectType(SCRIPT_MT_EXTERIOR_SURFACE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_EXTERIOR_WINDOW);
      this._scripter.AddMasterObjectType(SCRIPT_MT_EXTERIOR_DOOR);
      this._scripter.AddMasterObjectType(SCRIPT_MT_EXTERIOR_MISING_WALL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_OVERHEAD_DOOR);
      this._scripter.AddMasterObjectType(SCRIPT_MT_FENCE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_GATE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_EXTERIOR);

      // Levels
      this._scripter.AddMasterObjectType(SCRIPT_MT_LEVEL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_ROOM);
      this._scripter.AddMasterObjectType(SCRIPT_MT_STAIRCASE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_LANDING);
      this._scripter.AddMasterObjectType(SCRIPT_MT_FLOOR_REF_AREA);
      this._scripter.AddMasterObjectType(SCRIPT_MT_DECK);
      this._scripter.AddMasterObjectType(SCRIPT_MT_WALL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_WALL_SURFACE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_DECK_RAILING);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_WINDOW);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_DOOR);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_MISSING_WALL);

      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_SINK_SINGLE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_SINK_DOUBLE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_BATHTUB);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_SHOWER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CABINET_UPPER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CABINET_LOWER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CABINET_FULL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_ISLAND);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_VANITY_LOWER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_TOILET);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_URINAL);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_FRIDGE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_RANGE_GAS);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_RANGE_ELECTRIC);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_DISHWASHER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_WASHER);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_DRYER_GAS);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_DRYER_ELECTRIC);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CEILING_FAN);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CEILING_LIGHT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_WALL_LIGHT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_SMOKE_CO2_DECTECTOR);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_CEILING_VENT);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_MICROWAVE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_RANGE_HOOD);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_COOKTOP);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_BUILT_IN_OVEN);
      this._scripter.AddMasterObjectType(SCRIPT_MT_INTERIOR_ICE_MAKER);

      // Zone and Structure
      this._scripter.AddMasterObjectType(SCRIPT_MT_ZONE);
      this._scripter.AddMasterObjectType(SCRIPT_MT_STRUCTURE);

      // AffectedArea
      this._scripter.AddMasterObjectType(SCRIPT_MT_AFFECTED_AREA);

      this._scripter.AddMasterObjectType(SCRIPT_MT_PROFILE_DEFAULTS);
      this._scripter.AddMasterObjectType(SCRIPT_MT_USER_DEFAULTS);
      this._scripter.AddMasterObjectType(SCRIPT_MT_DOCUMENT);
    }

    /// <summary>
    /// Declares ITEM with 18 field names in the first list and CALC as the only entry in the second
    /// list.
    /// </summary>
    protected void AddMasterDataTemplate()
    {
      this._scripter.AddMasterDataTemplate(SCRIPT_OUTPUT_ITEM,
            new List<string> { SCRIPT_OUTPUT_CAT, SCRIPT_OUTPUT_SEL, SCRIPT_OUTPUT_ACT, SCRIPT_OUTPUT_DESC, SCRIPT_OUTPUT_WASTE,
              SCRIPT_OUTPUT_AGE, SCRIPT_OUTPUT_DEP_CONDITION, SCRIPT_OUTPUT_DEPREC_BY, SCRIPT_OUTPUT_DEPREC, SCRIPT_OUTPUT_COVERAGE, SCRIPT_OUTPUT_RECOVERABLE,
              SCRIPT_OUTPUT_SHORT_DESC, SCRIPT_OUTPUT_HIDE, SCRIPT_OUTPUT_ASSOC_TAG, SCRIPT_OUTPUT_ASSOC, SCRIPT_OUTPUT_PWI, SCRIPT_OUTPUT_COMBINE, SCRIPT_OUTPUT_BUNDLES },
            new List<string> { SCRIPT_OUTPUT_CALC });
    }

    /// <summary>
    /// Compile the given script into this Scripter.
    /// </summary>
    protected void CompileFromCompressedScript(string compressedStr)
    {
      MemoryStream stream = new MemoryStream();
      // A null or empty script is rejected with an exception before any decoding is tried.
      if (string.IsNullOrEmpty(compressedStr))
        throw new Exception("Missing Script in Import Data");

      // DecompressToStream already rewinds the stream, so resetting Position again only guarantees
      // that Compile reads from the first byte.
      DecompressToStream(compressedStr, stream);
      stream.Position = 0;

      Dictionary<String, Object> outparams = new Dictionary<string, object>();
      // Compile receives an empty first argument and a fresh output dictionary, and nothing in
      // that dictionary is read afterwards.
      ScripterErrors err = this._scripter.Compile("", stream, outparams);
      // Only the first error is reported, and ScriptError throws for it because its message is
      // non-empty, so the version check and metrics run only after a clean compile.
      if (err.Count > 0)
      {
        ScriptError(err[0], "Script Failed to Compile");
      }

      // MinEngineVersion comes from the compiled script, so this check can only run after Compile;
      // a script that needs more than 10 is refused, and the display metrics are not set.
      if (this._scripter.MinEngineVersion > 10)
        throw new Exception(RS.VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE);

      SetDisplayMetrics();
    }

    /// <summary>
    /// Recomputes all three display properties from the compiled scripter; the indent level is
    /// asked for with a null argument, and the two text lists with an empty string.
    /// </summary>
    private void SetDisplayMetrics()
    {
      // Set the highest indent level
      this.HighestIndentLevel = this._scripter.GetHighestPotentialIndentLevel(null);

      // Set the longest question and drop down
      this.LongestQuestion = GetLongestQuestionString();
      this.LongestDropdown = GetLongestDropdownString();
    }

    /// <summary>
    /// A linear scan that keeps the first text of the greatest length, because only a strictly
    /// longer string replaces it. For ["Pitch", "Layers", "Slopes"] the result is "Layers", and an
    /// empty list gives "".
    /// </summary>
    private string GetLongestQuestionString()
    {
      string strLongest = "";

      List<string> ar = this._scripter.GetPotentialQuestionDisplayTexts("").ToList();
      foreach (string str in ar)
      {
        if (str.Length > strLongest.Length)
          strLongest = str;
      }

      return strLongest;
    }

    /// <summary>
    /// Uses the same first-longest-wins scan as GetLongestQuestionString, over the potential
    /// drop-down texts.
    /// </summary>
    private string GetLongestDropdownString()
    {
      string strLongest = "";

      List<string> ar = this._scripter.GetPotentialDropDownDisplayTexts("").ToList();
      foreach (string str in ar)
      {
        if (str.Length > strLongest.Length)
          strLongest = str;
      }

      return strLongest;
    }

    /// <summary>
    /// The bool tells whether the variable was answered. For any other prefix the result is false
    /// and retValue is null. For example, "PLTEST_M1_I2_X" goes to EvalVar_PriceListTest with
    /// "M1_I2_X", which splits into master ID M1, item ID I2 and option level X.
    /// </summary>
    protected bool EvalVar(string variable, out object retValue)
    {
      bool bRetVal = false;
      if (variable.StartsWith(PLTEST_PREFIX, StringComparison.Ordinal))
      {
        bRetVal = EvalVar_PriceListTest(variable, out retValue);
      }
      else if (variable.StartsWith(ITEMPRICE_PREFIX, StringComparison.Ordinal))
      {
        bRetVal = EvalVar_ItemUnitPrice(variable, out retValue);
      }
      else if (variable.StartsWith(ITEMBUNDLES_PREFIX, StringComparison.Ordinal))
      {
        bRetVal = EvalVar_ItemBundleRounding(variable, out retValue);
      }
      else
      {
        retValue = null;
        return false;
      }
      return bRetVal;
    }

    /// <summary>
    /// Caches price-list existence answers for this instance's lifetime, keyed by the name after
    /// PLTEST_, and also serves as the lock object for its own updates.
    /// </summary>
    private readonly Dictionary<string, bool> _existingPLItems = new Dictionary<string, bool>();
    private bool EvalVar_PriceListTest(string variable, out object retValue)
    {
      // just save us some time and effort on the PL constants
      string itemVar = variable.Substring(PLTEST_PREFIX.Length);
      string[] itemInfo = itemVar.Split('_');

      bool exists;
      if (_existingPLItems.TryGetValue(itemVar, out exists))
      {
        retValue = exists;
        return true;
      }

      // A name with only one part after the prefix, such as "PLTEST_M1", cannot supply both IDs,
      // so it fails and nothing is cached.
      if (itemInfo.Length < 2)
      {
        retValue = false;
        return false;
      }

      lock (_existingPLItems)
      {
        // race condition - check again
        if (_existingPLItems.TryGetValue(itemVar, out exists))
        {
          retValue = exists;
          return true;
        }

        // Parts after the third are ignored, and without a third part the option level defaults to
        // "+".
        string masterId = itemInfo[0];
        string itemId = itemInfo[1];
        string optLvl = "+";
        if (itemInfo.Length > 2)
          optLvl = itemInfo[2];

        ISketchTransferItemDoc res = null;
        // Both found and not-found outcomes are cached, so a later call for the same name returns
        // true with the stored bool and does not query the host again.
        exists = this.Host.GetFromPLAsUsedInEstimate(ref res, masterId, itemId, optLvl);
        _existingPLItems.Add(itemVar, exists);
        retValue = exists;
        return true;
      }
    }

    /// <summary>
    /// Caches unit prices keyed by the name after ITEMPRICE_; it is also the lock object for its
    /// updates.
    /// </summary>
    private readonly Dictionary<string, double> _itemUnitPrices = new Dictionary<string, double>();
    /// <summary>
    /// Returns true with a price for any name that has at least two parts. An item missing from the
    /// price list is cached with price 0, so a 0 result cannot tell a missing item from a zero
    /// price.
    /// </summary>
    private bool EvalVar_ItemUnitPrice(string variable, out object retValue)
    {
      // just save us some time and effort on the ItemPrices
      string itemVar = variable.Substring(ITEMPRICE_PREFIX.Length);
      string[] itemInfo = itemVar.Split('_');

      double price;
      if (_itemUnitPrices.TryGetValue(itemVar, out price))
      {
        retValue = price;
        return true;
      }

      if (itemInfo.Length < 2)
      {
        retValue = false;
        return false;
      }

      lock (_itemUnitPrices)
      {
        // race condition - check again
        if (_itemUnitPrices.TryGetValue(itemVar, out price))
        {
          retValue = price;
          return true;
        }

        string masterId = itemInfo[0];
        string itemId = itemInfo[1];
        string optLvl = "+";
        if (itemInfo.Length > 2)
          optLvl = itemInfo[2];

        ISketchTransferItemDoc res = null;
        if (this.Host.GetFromPLAsUsedInEstimate(ref res, masterId, itemId, optLvl))
        {
          // The unit price is taken from the returned item for the same option level that was used
          // in the lookup, with 2 as the second argument.
          price = res.GetUnitPrice(optLvl, 2);
        }
        else
        {
          price = 0;
        }
        _itemUnitPrices.Add(itemVar, price);
        retValue = price;
        return true;
      }
    }

    /// <summary>
    /// Caches bundle rounding values keyed by the name after ITEMBUNDLES_, for items that were
    /// found in the price list.
    /// </summary>
    private readonly Dictionary<string, int> _itemBundleRounding = new Dictionary<string, int>();
    /// <summary>
    /// Always queries option level "+", so any third part in the name changes only the cache key:
    /// "ITEMBUNDLES_M1_I2_X" and "ITEMBUNDLES_M1_I2" query the same item but are cached separately.
    /// </summary>
    private bool EvalVar_ItemBundleRounding(string variable, out object retValue)
    {
      // just save us some time and effort on the bundle rounding
      string itemVar = variable.Substring(ITEMBUNDLES_PREFIX.Length);
      string[] itemInfo = itemVar.Split('_');

      int rounding;
      if (_itemBundleRounding.TryGetValue(itemVar, out rounding))
      {
        retValue = rounding;
        return true;
      }

      if (itemInfo.Length < 2)
      {
        retValue = false;
        return false;
      }

      string masterId = itemInfo[0];
      string itemId = itemInfo[1];
      string optLvl = "+";

      ISketchTransferItemDoc res = null;
      if (this.Host.GetFromPLAsUsedInEstimate(ref res, masterId, itemId, optLvl))
      {
        string strRounding;
        // A "Bundles" option of "0" to "5" maps to 3 to 8, which is the digit plus 3. For example,
        // "2" gives 5, while any other text or a missing option gives 0.
        if (res.SketchOptionsList != null && res.SketchOptionsList.TryGetValue("Bundles", out strRounding))
        {
          switch (strRounding)
          {
            case "0":
              rounding = 3;
              break;
            case "1":
              rounding = 4;
              break;
            case "2":
              rounding = 5;
              break;
            case "3":
              rounding = 6;
              break;
            case "4":
              rounding = 7;
              break;
            case "5":
              rounding = 8;
              break;
            default:
              rounding = 0;
              break;
          }
        }
        else
        {
          rounding = 0;
        }
        // Only found items are cached. A not-found item returns false with 0 and is queried again
        // on the next call.
        _itemBundleRounding.Add(itemVar, rounding);
        retValue = rounding;
        return true;
      }

      retValue = 0;
      return false;
    }

    /// <summary>
    /// Expects data to hold the question type, the question ID string and the new answer, in that
    /// order. It returns quietly when data is null, has fewer than three entries, starts with
    /// something that is not a ScripterQuestionType, or has a null ID.
    /// </summary>
    protected void ValbenixItemsActionChangedProcessor(ScripterRuntime scripterRunTime, List<object> data)
    {
      if (data == null)
        return;
      if (data.Count < 3)
        return;
      if (!(data[0] is ScripterQuestionType))
        return;

      ScripterQuestionType questionType = (Sketch.Interface.ScripterQuestionType)data[0];
      // A non-string second entry throws InvalidCastException here instead of being ignored like
      // the other bad inputs.
      string strId = (string)data[1];
      if (strId == null)
        return;

      ScripterError err;
      switch (questionType)
      {
        // Text questions are applied through the drop-down change call on the selected objects,
        // and a null answer is ignored.
        case ScripterQuestionType.Text:
          string newAnswer = (string)data[2];
          if (newAnswer == null)
            return;
          err = scripterRunTime.ChangeDropDownAnswerForSelectedObjects(strId, newAnswer, false);
          break;
        case ScripterQuestionType.Numeric:
        case ScripterQuestionType.UnlimitedNumeric:
          // The answer must be a boxed double; a boxed int or decimal fails the is-check and the
          // change is skipped.
          if (!(data[2] is double))
            return;
          double newNumAns = (double)data[2];
          err = scripterRunTime.ChangeNumericAnswerForSelectedObjects(strId, newNumAns, false);
          break;
        // Any other question type throws through ScriptError, because the message is non-empty
        // even though no ScripterError is given.
        default:
          ScriptError(null, "Unknown type");
          return;
      }

      // Any error type other than None stops processing with an exception carrying the fixed
      // message.
      if (err.ErrorType != ScripterErrorType.None)
      {
        ScriptError(err, "Failed to change answer for object");
      }
    }

    /// <summary>
    /// Holds the characters from which SeldatraInit builds the password text for
    /// DecompressToStream.
    /// </summary>
    private static readonly char[] _userSettings = new char[]
    {
      'K', 'E', 'Y', '_', 'P', 'L', 'A', 'C', 'E', 'H', 'O', 'L', 'D', 'E', 'R', '_', '0', '1'
    };

    /// <summary>
    /// Builds a string as long as _userSettings by taking characters from index 2 onward in steps
    /// of 7. Past the end it wraps back by one array length, which is enough because the step is
    /// shorter than the array.
    /// </summary>
    private static string SeldatraInit()
    {
      String s = string.Empty;

      int amt = _userSettings.Length;
      int p = 2;
      while (s.Length < amt)
      {
        s = s + _userSettings[p].ToString();
        p += 7;
        if (p >= amt)
          p = p - amt;
      }

      return s;
    }

    /// <summary>
    /// Undoes the script encoding in three stages: base64 to bytes, AES decryption, then raw
    /// deflate decompression into the caller's stream, which is left at position 0. The key and IV
    /// come from Rfc2898DeriveBytes, using the SeldatraInit text as the password and that text's
    /// UTF-8 bytes as the salt.
    /// </summary>
    private static void DecompressToStream(string base64Str, MemoryStream stream)
    {
      byte[] bytes = Convert.FromBase64String(base64Str);

      AesManaged aes = new AesManaged();
      string keyStr = SeldatraInit();

      UTF8Encoding UTF8 = new UTF8Encoding();
      Byte[] keyBytes = UTF8.GetBytes(keyStr);
      Rfc2898DeriveBytes keyStream = new Rfc2898DeriveBytes(keyStr, keyBytes);
      // The first 16 derived bytes form a 128-bit key and the next 16 form the IV; both come from
      // one derivation stream, so changing the order of these reads changes both values.
      aes.Key = keyStream.GetBytes(16);
      aes.IV = keyStream.GetBytes(16);

      aes.BlockSize = 128;

      using (MemoryStream decryptOutputStream = new MemoryStream())
      using (CryptoStream crypt = new CryptoStream(decryptOutputStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
      {
        crypt.Write(bytes, 0, bytes.Length);
        // FlushFinalBlock decrypts the last block and strips the padding, and it throws
        // CryptographicException if the data does not end in valid padding for this key.
        crypt.FlushFinalBlock();
        decryptOutputStream.Position = 0;

        //Decompress the data
        using (MemoryStream deflateInputStream = new MemoryStream())
        using (DeflateStream zipDecryptStream = new DeflateStream(deflateInputStream, CompressionMode.Decompress))
        {
          // The decrypted bytes are copied into a second buffer that the DeflateStream reads.
          // DeflateStream expects raw deflate data with no zlib or gzip header.
          decryptOutputStream.CopyTo(deflateInputStream);
          deflateInputStream.Position = 0;
          zipDecryptStream.CopyTo(stream);
          stream.Position = 0;
        }
      }

    }

    /// <summary>
    /// Runs the same decoding as DecompressToStream and reads the result as text. StreamReader
    /// assumes UTF-8 unless a byte order mark says otherwise.
    /// </summary>
    protected static string DecompressToString(string base64Str)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        DecompressToStream(base64Str, stream);
        stream.Position = 0;
        using (StreamReader reader = new StreamReader(stream))
        {
          string decompressedStr = reader.ReadToEnd();
          return decompressedStr;
        }
      }
    }

    /// <summary>
    /// When an error is given, writes its type, line, trimmed source and extra information to debug
    /// output. It then throws with errorMsg whenever that message is non-empty and returns normally
    /// only for an empty message.
    /// </summary>
    protected void ScriptError(ScripterError error, string errorMsg)
    {
      string strVar = string.Empty;
      string strErrorMsg = string.Empty;
      if (error != null)
      {

        ScripterLocation location = error.Location;
        int lineNumber = location.LineNumber;
        string original = location.Line;
        // Debug.WriteLine is conditional on DEBUG, so release builds skip only the output call;
        // the string is still formatted here.
        string strErr = string.Format("Type: {0}  Line: {1}  Source: {2}  Additional: {3}", error.ErrorType, lineNumber, original.Trim(), error.AdditionalInfo != null ? error.AdditionalInfo : "");
        Debug.WriteLine(strErr);
      }
      strErrorMsg = errorMsg;
      if (strErrorMsg.Length > 0)
      {
        throw new Exception(strErrorMsg);
      }

    }
  }
}
