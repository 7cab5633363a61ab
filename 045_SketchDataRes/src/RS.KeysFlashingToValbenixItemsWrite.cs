namespace Sketch.Data.Res {
  using System;

  /// <summary>
  /// Data Resource Shortcut class.
  /// </summary>
  public static partial class RS {

    #region properties

    /// <summary>
    /// Gets a string "Flashing".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Flashing".</value>
    public static string FLASHING {
      // Each getter calls RC.GetStr on every read and nothing is cached, so the text follows
      // whatever culture RC resolves at call time. The key literal matches the property name.
      // Renaming one without the other points the property at a different catalog entry.
      get { return Sketch.Data.Res.RC.GetStr("FLASHING"); }
    }

    /// <summary>
    /// Gets a string "Flat Ridge".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Flat Ridge".</value>
    public static string FLAT_RIDGE {
      get { return Sketch.Data.Res.RC.GetStr("FLAT_RIDGE"); }
    }

    /// <summary>
    /// Gets a string "FLF".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLF".</value>
    public static string FLF {
      get { return Sketch.Data.Res.RC.GetStr("FLF"); }
    }

    /// <summary>
    /// Gets a string "Floor".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor".</value>
    public static string FLOOR {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR"); }
    }

    /// <summary>
    /// Gets a string "Floor Area".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Area".</value>
    public static string FLOOR_AREA {
      // Each area-related entry has its own key, including the square-yard and staircase variants
      // below. Adding a new variant needs both a property here and an entry in the catalog.
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_AREA"); }
    }

    /// <summary>
    ///  Gets a string "Floor Area Above Staircase
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Area Above Staircase</value>
    public static string FLOOR_AREA_ABOVE_STAIRCASE {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_AREA_ABOVE_STAIRCASE"); }
    }

    /// <summary>
    /// Gets a string "Floor Area in Square Yards".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Area in Square Yards".</value>
    public static string FLOOR_AREA_SQUARE_YARDS {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_AREA_SQUARE_YARDS"); }
    }

    /// <summary>
    ///  Gets a string "Floor Area Under Staircase
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Area Under Staircase</value>
    public static string FLOOR_AREA_UNDER_STAIRCASE {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_AREA_UNDER_STAIRCASE"); }
    }

    /// <summary>
    /// Gets a string "Floor Construction Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Construction Defaults".</value>
    public static string FLOOR_CONSTRUCTION_DEFAULTS {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_CONSTRUCTION_DEFAULTS"); }
    }

    /// <summary>
    /// Gets a string "Floor Framing".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Framing".</value>
    public static string FLOOR_FRAMING {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_FRAMING"); }
    }

    /// <summary>
    /// Gets a string "Floor Framing Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Framing Defaults".</value>
    public static string FLOOR_FRAMING_DEFAULTS {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_FRAMING_DEFAULTS"); }
    }

    /// <summary>
    /// Gets a string "Floor Insulation".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Insulation".</value>
    public static string FLOOR_INSULATION {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_INSULATION"); }
    }

    /// <summary>
    /// Gets a string "Floor Joist Spacing".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Joist Spacing".</value>
    public static string FLOOR_JOIST_SPACING {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_JOIST_SPACING"); }
    }

    /// <summary>
    /// Gets a string "Floor Pad".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Pad".</value>
    public static string FLOOR_PAD {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_PAD"); }
    }

    /// <summary>
    /// Gets a string "Floor Screed".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Screed".</value>
    public static string FLOOR_SCREED {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_SCREED"); }
    }

    /// <summary>
    /// Gets a string "Floor Slab Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Floor Slab Defaults".</value>
    public static string FLOOR_SLAB_DEFAULTS {
      get { return Sketch.Data.Res.RC.GetStr("FLOOR_SLAB_DEFAULTS"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_CARPET_VINYL".
    /// </summary>
    /// <value>A <see cref="String"/> string "FLOORING_CARPET_VINYL".</value>
    public static string FLOORING_CARPET_VINYL {
      // From here the summaries quote the key itself rather than display text. The real wording
      // lives in the resource catalog, not in these comments.
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_CARPET_VINYL"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_CUT_MEASUREMENTS".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_CUT_MEASUREMENTS".</value>
    public static string FLOORING_CUT_MEASUREMENTS{
      // The property name has no space before the brace, but it still maps one-to-one to its key
      // like the others.
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_CUT_MEASUREMENTS"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_CUTS".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_CUTS".</value>
    public static string FLOORING_CUTS {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_CUTS"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_CUTS_MANUAL_PLACEMENT_MODE".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_CUTS_MANUAL_PLACEMENT_MODE".</value>
    public static string FLOORING_CUTS_MANUAL_PLACEMENT_MODE {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_CUTS_MANUAL_PLACEMENT_MODE"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_HOLE".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_HOLE".</value>
    public static string FLOORING_HOLE {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_HOLE"); }
    }

    /// <summary>
    ///  Gets a string "FLOORING_MATERIALS_AREA
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_MATERIALS_AREA</value>
    public static string FLOORING_MATERIALS_AREA {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_MATERIALS_AREA"); }
    }

    /// <summary>
    /// Gets a string "FLOORING_MATERIALS_AREA_REMOVED".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FLOORING_MATERIALS_AREA_REMOVED".</value>
    public static string FLOORING_MATERIALS_AREA_REMOVED {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_MATERIALS_AREA_REMOVED"); }
    }

    /// <summary>
    /// Gets a string "Flooring Overlay (Ctrl + Shift + O)".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Flooring Overlay (Ctrl + Shift + O)".</value>
    public static string FLOORING_OVERLAY_CTRL_SHIFT_O {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_OVERLAY_CTRL_SHIFT_O"); }
    }

    /// <summary>
    /// Gets a string "Flooring Properties".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Flooring Properties".</value>
    public static string FLOORING_PROPERTIES {
      get { return Sketch.Data.Res.RC.GetStr("FLOORING_PROPERTIES"); }
    }

    /// <summary>
    /// Gets a string "Font Size".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Font Size".</value>
    public static string FONT_SIZE {
      get { return Sketch.Data.Res.RC.GetStr("FONT_SIZE"); }
    }

    /// <summary>
    /// Gets a string "FONT_SIZE_TOOLTIP".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FONT_SIZE_TOOLTIP".</value>
    public static string FONT_SIZE_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("FONT_SIZE_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "FONT_SIZE_WRONG".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "FONT_SIZE_WRONG".</value>
    public static string FONT_SIZE_WRONG {
      // As with other entries, the returned text comes from the catalog. This property does no
      // checking of font size values.
      get { return Sketch.Data.Res.RC.GetStr("FONT_SIZE_WRONG"); }
    }

    /// <summary>
    /// Gets a string "Footing Construction Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Footing Construction Defaults".</value>
    public static string FOOTING_CONSTRUCTION_DEFAULT {
      // The name is singular, matching the key "FOOTING_CONSTRUCTION_DEFAULT", while the summary
      // reads "Defaults". The property and the key must keep matching spellings.
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_CONSTRUCTION_DEFAULT"); }
    }

    /// <summary>
    /// Gets a string "Footing Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> object representing the string "Footing Defaults".</value>
    public static string FOOTING_DEFAULTS {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_DEFAULTS"); }
    }

    /// <summary>
    /// Gets a string "Footing Depth".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Depth "Footing Depth".</value>
    public static string FOOTING_DEPTH {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_DEPTH"); }
    }

    /// <summary>
    /// Gets a string "Footing Diameter".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Diameter "Footing Diameter".</value>
    public static string FOOTING_DIAMETER {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_DIAMETER"); }
    }

    /// <summary>
    /// Gets a string "Footing Height".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Height "Footing Height".</value>
    public static string FOOTING_HEIGHT {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_HEIGHT"); }
    }

    /// <summary>
    /// Gets a string "Footing Materials".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Materials "Footing Materials".</value>
    public static string FOOTING_MATERIALS {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_MATERIALS"); }
    }

    /// <summary>
    /// Gets a string "Footing Post Construction".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Post Construction "Footing Post Construction".</value>
    public static string FOOTING_POST_CONSTRUCTION {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_POST_CONSTRUCTION"); }
    }

    /// <summary>
    /// Gets a string "Footing Post Placement Method".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Post Placement Method "Footing Post Placement Method".</value>
    public static string FOOTING_POST_PLACEMENT_METHOD {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_POST_PLACEMENT_METHOD"); }
    }

    /// <summary>
    /// Gets a string "Footing Type".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Type "Footing Type".</value>
    public static string FOOTING_TYPE {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_TYPE"); }
    }

    /// <summary>
    /// Gets a string "Footing Width".
    /// </summary>
    /// <value>A <see cref="String"/> Footing Width "Footing Width".</value>
    public static string FOOTING_WIDTH {
      get { return Sketch.Data.Res.RC.GetStr("FOOTING_WIDTH"); }
    }

    /// <summary>
    /// Gets a string "FOOTINGS".
    /// </summary>
    /// <value>A <see cref="String"/> FOOTINGS "FOOTINGS".</value>
    public static string FOOTINGS {
      get { return Sketch.Data.Res.RC.GetStr("FOOTINGS"); }
    }

    /// <summary>
    /// Gets a string "Frame".
    /// </summary>
    /// <value>A <see cref="String"/> Frame "Frame".</value>
    public static string FRAME {
      get { return Sketch.Data.Res.RC.GetStr("FRAME"); }
    }

    /// <summary>
    /// Gets a string "Frame around Holes".
    /// </summary>
    /// <value>A <see cref="String"/> Frame around Holes "Frame around Holes".</value>
    public static string FRAME_AROUND_HOLES {
      get { return Sketch.Data.Res.RC.GetStr("FRAME_AROUND_HOLES"); }
    }

    /// <summary>
    /// Gets a string "Framed".
    /// </summary>
    /// <value>A <see cref="String"/> Framed "Framed".</value>
    public static string FRAMED {
      get { return Sketch.Data.Res.RC.GetStr("FRAMED"); }
    }

    /// <summary>
    /// Gets a string "FRAMED_INCLUDE_FLOOR_FRAMING".
    /// </summary>
    /// <value>A <see cref="String"/> FRAMED_INCLUDE_FLOOR_FRAMING "FRAMED_INCLUDE_FLOOR_FRAMING".</value>
    public static string FRAMED_INCLUDE_FLOOR_FRAMING {
      get { return Sketch.Data.Res.RC.GetStr("FRAMED_INCLUDE_FLOOR_FRAMING"); }
    }

    /// <summary>
    /// Gets a string "FRAMED_INCLUDE_WALL_FRAMING".
    /// </summary>
    /// <value>A <see cref="String"/> FRAMED_INCLUDE_WALL_FRAMING "FRAMED_INCLUDE_WALL_FRAMING".</value>
    public static string FRAMED_INCLUDE_WALL_FRAMING {
      get { return Sketch.Data.Res.RC.GetStr("FRAMED_INCLUDE_WALL_FRAMING"); }
    }

    /// <summary>
    /// Gets a string "Framing around Holes".
    /// </summary>
    /// <value>A <see cref="String"/> Framing around Holes "Framing around Holes".</value>
    public static string FRAMING_AROUND_HOLES {
      get { return Sketch.Data.Res.RC.GetStr("FRAMING_AROUND_HOLES"); }
    }

    /// <summary>
    /// Gets a string "FRAMING_CTRL_SHIFT_F".
    /// </summary>
    /// <value>A <see cref="String"/> FRAMING_CTRL_SHIFT_F "FRAMING_CTRL_SHIFT_F".</value>
    public static string FRAMING_CTRL_SHIFT_F {
      get { return Sketch.Data.Res.RC.GetStr("FRAMING_CTRL_SHIFT_F"); }
    }

    /// <summary>
    /// Gets a string "2 x 10".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 10 "2 x 10".</value>
    public static string FRAMINGID_2x10_CODE {
      // FRAMINGID_*_CODE, FRAMINGID_*_DESC and FWSS_* each use their own key. This holds even
      // where the summaries give the same text, so every entry can be localized on its own.
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x10_CODE"); }
    }

    /// <summary>
    /// Gets a string "Surfaced 2 inch by 10 inch lumber (1.5 inch x  9.25 inch)".
    /// </summary>
    /// <value>A <see cref="String"/> Surfaced 2 inch by 10 inch lumber (1.5 inch x  9.25 inch) 
    /// "Surfaced 2 inch by 10 inch lumber (1.5 inch x  9.25 inch)".</value>
    public static string FRAMINGID_2x10_DESC {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x10_DESC"); }
    }

    /// <summary>
    /// Gets a string "2 x 12".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 12 "2 x 12".</value>
    public static string FRAMINGID_2x12_CODE {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x12_CODE"); }
    }

    /// <summary>
    /// Gets a string "Surfaced 2 inch by 12 inch lumber (1.5 inch x 11.25 inch)".
    /// </summary>
    /// <value>A <see cref="String"/>Surfaced 2 inch by 12 inch lumber (1.5 inch x 11.25 inch)
    /// "Surfaced 2 inch by 12 inch lumber (1.5 inch x 11.25 inch)".</value>
    public static string FRAMINGID_2x12_DESC {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x12_DESC"); }
    }

    /// <summary>
    /// Gets a string "2 x 4".
    /// </summary>
    /// <value>A <see cref="String"/>2 x 4 "2 x 4".</value>
    public static string FRAMINGID_2x4_CODE {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_CODE"); }
    }

    /// <summary>
    /// Gets a string "2 x 4 + 5in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 4 + 5in Addition "2 x 4 + 5in Addition".</value>
    public static string FRAMINGID_2x4_CODE_5ADDITION {
      // The "+ 5in" and "+ 9in" addition entries use keys separate from the plain 2 x 4 code. Each
      // of them needs its own catalog entry.
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_CODE_5ADDITION"); }
    }

    /// <summary>
    /// Gets a string "2 x 4 + 9in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 4 + 9in Addition "2 x 4 + 9in Addition".</value>
    public static string FRAMINGID_2x4_CODE_9ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_CODE_9ADDITION"); }
    }

    /// <summary>
    /// Gets a string "Surfaced 2 inch by 4 inch lumber (1.5 inch by 3.75 inch)".
    /// </summary>
    /// <value>A <see cref="String"/>Surfaced 2 inch by 4 inch lumber (1.5 inch by 3.75 inch)
    /// "Surfaced 2 inch by 4 inch lumber (1.5 inch by 3.75 inch)".</value>
    public static string FRAMINGID_2x4_DESC {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_DESC"); }
    }

    /// <summary>
    /// Gets a string "2 x 4 + 5in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 4 + 5in Addition "2 x 4 + 5in Addition".</value>
    public static string FRAMINGID_2x4_DESC_5ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_DESC_5ADDITION"); }
    }

    /// <summary>
    /// Gets a string "2 x 4 + 9in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 4 + 9in Addition "2 x 4 + 9in Addition".</value>
    public static string FRAMINGID_2x4_DESC_9ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x4_DESC_9ADDITION"); }
    }

    /// <summary>
    /// Gets a string "2 x 6".
    /// </summary>
    /// <value>A <see cref="String"/>2 x 6 "2 x 6".</value>
    public static string FRAMINGID_2x6_CODE {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x6_CODE"); }
    }

    /// <summary>
    /// Gets a string "Surfaced 2 inch by 6 inch lumber (1.5 inch x 5.5 inch)".
    /// </summary>
    /// <value>A <see cref="String"/> 
    /// Surfaced 2 inch by 6 inch lumber (1.5 inch x 5.5 inch)"Surfaced 2 inch by 6 inch lumber (1.5 inch x 5.5 inch)".</value>
    public static string FRAMINGID_2x6_DESC {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x6_DESC"); }
    }

    /// <summary>
    /// Gets a string "2 x 8".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 8 "2 x 8".</value>
    public static string FRAMINGID_2x8_CODE {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_CODE"); }
    }

    /// <summary>
    /// Gets a string "2 x 8 + 5in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 8 + 5in Addition "2 x 8 + 5in Addition".</value>
    public static string FRAMINGID_2x8_CODE_5ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_CODE_5ADDITION"); }
    }

    /// <summary>
    /// Gets a string "2 x 8 + 9in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 8 + 9in Addition "2 x 8 + 9in Addition".</value>
    public static string FRAMINGID_2x8_CODE_9ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_CODE_9ADDITION"); }
    }

    /// <summary>
    /// Gets a string "Surfaced 2 inch by 8 inch lumber (1.5 inch by 7.25 inch)".
    /// </summary>
    /// <value>A <see cref="String"/> Surfaced 2 inch by 8 inch lumber (1.5 inch by 7.25 inch) 
    /// "Surfaced 2 inch by 8 inch lumber (1.5 inch by 7.25 inch)".</value>
    public static string FRAMINGID_2x8_DESC {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_DESC"); }
    }

    /// <summary>
    /// Gets a string "2 x 8 + 5in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 8 + 5in Addition "2 x 8 + 5in Addition".</value>
    public static string FRAMINGID_2x8_DESC_5ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_DESC_5ADDITION"); }
    }

    /// <summary>
    /// Gets a string "2 x 8 + 9in Addition".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 8 + 9in Addition "2 x 8 + 9in Addition".</value>
    public static string FRAMINGID_2x8_DESC_9ADDITION {
      get { return Sketch.Data.Res.RC.GetStr("FRAMINGID_2x8_DESC_9ADDITION"); }
    }

    /// <summary>
    /// Gets a string "FUCHSIA".
    /// </summary>
    /// <value>A <see cref="String"/>FUCHSIA "FUCHSIA".</value>
    public static string FUCHSIA {
      get { return Sketch.Data.Res.RC.GetStr("FUCHSIA"); }
    }

    /// <summary>
    /// Gets a string "2 x 8".
    /// </summary>
    /// <value>A <see cref="String"/>2 x 8 "2 x 8"..</value>
    public static string FWSS_TWO_X_EIGHT {
      // Summaries for the FWSS_* entries read the same as the FRAMINGID_*_CODE entries, but these
      // read from the FWSS_* keys. Editing one set in the catalog leaves the other unchanged.
      get { return Sketch.Data.Res.RC.GetStr("FWSS_TWO_X_EIGHT"); }
    }

    /// <summary>
    /// Gets a string "2 x 4".
    /// </summary>
    /// <value>A <see cref="String"/>2 x 4 "2 x 4".</value>
    public static string FWSS_TWO_X_FOUR {
      get { return Sketch.Data.Res.RC.GetStr("FWSS_TWO_X_FOUR"); }
    }

    /// <summary>
    /// Gets a string "2 x 6".
    /// </summary>
    /// <value>A <see cref="String"/>2 x 6 "2 x 6".</value>
    public static string FWSS_TWO_X_SIX {
      get { return Sketch.Data.Res.RC.GetStr("FWSS_TWO_X_SIX"); }
    }

    /// <summary>
    /// Gets a string "2 x 10".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 10 "2 x 10".</value>
    public static string FWSS_TWO_X_TEN {
      get { return Sketch.Data.Res.RC.GetStr("FWSS_TWO_X_TEN"); }
    }

    /// <summary>
    /// Gets a string "2 x 12".
    /// </summary>
    /// <value>A <see cref="String"/> 2 x 12 "2 x 12".</value>
    public static string FWSS_TWO_X_TWELVE {
      get { return Sketch.Data.Res.RC.GetStr("FWSS_TWO_X_TWELVE"); }
    }

    /// <summary>
    /// Gets a string "Gable".
    /// </summary>
    /// <value>A <see cref="String"/> Gable "Gable".</value>
    public static string GABLE {
      get { return Sketch.Data.Res.RC.GetStr("GABLE"); }
    }

    /// <summary>
    /// Gets a string "Gambrel slope does not allow Barrel vault type.".
    /// </summary>
    /// <value>A <see cref="String"/> Gambrel slope does not allow Barrel vault type. 
    /// "Gambrel slope does not allow Barrel vault type.".</value>
    public static string GAMBREL_BARREL_NOT_ALLOWED {
      get { return Sketch.Data.Res.RC.GetStr("GAMBREL_BARREL_NOT_ALLOWED"); }
    }

    /// <summary>
    /// Gets a string "General".
    /// </summary>
    /// <value>A <see cref="String"/> General "General".</value>
    public static string GENERAL {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL"); }
    }

    /// <summary>
    /// Gets a string "Document".
    /// </summary>
    /// <value>A <see cref="String"/> Document "Document".</value>
    public static string GENERAL_DOCUMENT {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL_DOCUMENT"); }
    }

    /// <summary>
    /// Gets a string "Report".
    /// </summary>
    /// <value>A <see cref="String"/> Report "Report".</value>
    public static string GENERAL_REPORT {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL_REPORT"); }
    }

    /// <summary>
    /// Gets a string "Rounding".
    /// </summary>
    /// <value>A <see cref="String"/> Rounding "Rounding".</value>
    public static string GENERAL_ROUNDING {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL_ROUNDING"); }
    }

    /// <summary>
    /// Gets a string "System".
    /// </summary>
    /// <value>A <see cref="String"/> System "System".</value>
    public static string GENERAL_SYSTEM {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL_SYSTEM"); }
    }

    /// <summary>
    /// Gets a string "View".
    /// </summary>
    /// <value>A <see cref="String"/> View "View".</value>
    public static string GENERAL_VIEW {
      get { return Sketch.Data.Res.RC.GetStr("GENERAL_VIEW"); }
    }

    /// <summary>
    /// Gets a string "Generate Symbol Images".
    /// </summary>
    /// <value>A <see cref="String"/>Generate Symbol Images "Generate Symbol Images".</value>
    public static string GENERATE_SYMBOL_IMAGES {
      get { return Sketch.Data.Res.RC.GetStr("GENERATE_SYMBOL_IMAGES"); }
    }

    /// <summary>
    /// Gets a string "Generic Spreadsheet".
    /// </summary>
    /// <value>A <see cref="String"/> Generic Spreadsheet. "Generic Spreadsheet".</value>
    public static string GENERIC_SPREADSHEET {
      // The entries that follow use the VALBENIX_ prefix in both the property names and the keys.
      // The prefix is part of the catalog key, so it cannot be dropped from one side only.
      get { return Sketch.Data.Res.RC.GetStr("GENERIC_SPREADSHEET"); }
    }

    /// <summary>
    /// Gets a string "Import Essentials from file {0}?".
    /// </summary>
    /// <value>A <see cref="String"/> Import Essentials from file {0}? "Import Essentials from file {0}?".</value>
    public static string VALBENIX_ESSENTIALS_IMPORT_PROMPT {
      // The summary shows a "{0}" placeholder, but this property passes no arguments to GetStr.
      // Callers get the raw template and must fill in the file name themselves.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ESSENTIALS_IMPORT_PROMPT"); }
    }

    /// <summary>
    /// Gets a string "Items".
    /// </summary>
    /// <value>A <see cref="String"/> Items "Items".</value>
    public static string VALBENIX_ITEMS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS"); }
    }

    /// <summary>
    /// Gets a string "AC".
    /// </summary>
    /// <value>A <see cref="String"/> AC "AC".</value>
    public static string VALBENIX_ITEMS_AC {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_AC"); }
    }

    /// <summary>
    /// Gets a string "Select AC Units Only".
    /// </summary>
    /// <value>A <see cref="String"/> Select AC Units Only "Select AC Units Only".</value>
    public static string VALBENIX_ITEMS_AC_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_AC_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Item is not a valid repair or replacement.".
    /// </summary>
    /// <value>A <see cref="String"/>Item is not a valid repair or replacement. 
    /// "Item is not a valid repair or replacement.".</value>
    public static string VALBENIX_ITEMS_ACTION_TOOLTIP_NONE {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ACTION_TOOLTIP_NONE"); }
    }

    /// <summary>
    /// Gets a string  "/REPAIREDMARKER".
    /// </summary>
    /// <value>A <see cref="String"/>  "/REPAIREDMARKER" "/REPAIREDMARKER".</value>
    public static string VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED {
      // Per the summary, the stored text begins with a slash and looks like a marker token rather
      // than a sentence. Any code that compares against it depends on the catalog entry staying as
      // it is.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED"); }
    }

    /// <summary>
    /// Gets a string "/REPLACEDMARKER".
    /// </summary>
    /// <value>A <see cref="String"/> "/REPLACEDMARKER".</value>
    public static string VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED {
      // Like the repaired entry, this text is read from the catalog on each access. Any code that
      // compares against it sees changes to that entry.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED"); }
    }

    /// <summary>
    /// Gets a string "This item state is undefined and will not be included.".
    /// </summary>
    /// <value>A <see cref="String"/>This item state is undefined and will not be included. 
    /// "This item state is undefined and will not be included.".</value>
    public static string VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED"); }
    }

    /// <summary>
    /// Gets a string "/USERMARKEDREPLACED".
    /// </summary>
    /// <value>A <see cref="String"/> "/USERMARKEDREPLACED".</value>
    public static string VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED {
      // This entry has its own key, separate from the replaced marker above. The two can differ in
      // the catalog.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED"); }
    }

    /// <summary>
    /// Gets a string "All".
    /// </summary>
    /// <value>A <see cref="String"/> All "All".</value>
    public static string VALBENIX_ITEMS_ALL {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ALL"); }
    }

    /// <summary>
    /// Gets a string  "Items are loaded from all preset locations".
    /// </summary>
    /// <value>A <see cref="String"/>  Items are loaded from all preset locations 
    /// "Items are loaded from all preset locations".</value>
    public static string VALBENIX_ITEMS_ALL_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ALL_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Back".
    /// </summary>
    /// <value>A <see cref="String"/> Back "Back".</value>
    public static string VALBENIX_ITEMS_BACK {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_BACK"); }
    }

    /// <summary>
    /// Gets a string "Select Back Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select Back Elevation "Select Back Elevation".</value>
    public static string VALBENIX_ITEMS_BACK_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_BACK_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Doors".
    /// </summary>
    /// <value>A <see cref="String"/> Doors "Doors".</value>
    public static string VALBENIX_ITEMS_DOORS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_DOORS"); }
    }

    /// <summary>
    /// Gets a string "Select Doors Only".
    /// </summary>
    /// <value>A <see cref="String"/> Select Doors Only "Select Doors Only".</value>
    public static string VALBENIX_ITEMS_DOORS_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_DOORS_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "East".
    /// </summary>
    /// <value>A <see cref="String"/> East "East".</value>
    public static string VALBENIX_ITEMS_EAST {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_EAST"); }
    }

    /// <summary>
    /// Gets a string "Select East Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select East Elevation "Select East Elevation".</value>
    public static string VALBENIX_ITEMS_EAST_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_EAST_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Elevations".
    /// </summary>
    /// <value>A <see cref="String"/> Elevations "Elevations".</value>
    public static string VALBENIX_ITEMS_FILTER_ELEVATIONS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_ELEVATIONS"); }
    }

    /// <summary>
    /// Gets a string "Roof & Objs".
    /// </summary>
    /// <value>A <see cref="String"/> Roof & Objs "Roof & Objs".</value>
    public static string VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS {
      // Per the summary, the text contains an ampersand. In Windows Forms control text, a single
      // "&" marks the following character as a mnemonic unless the control disables that.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS"); }
    }

    /// <summary>
    /// Gets a string "Select Roof Faces and Objects Only ".
    /// </summary>
    /// <value>A <see cref="String"/> Select Roof Faces and Objects Only  
    /// "Select Roof Faces and Objects Only ".</value>
    public static string VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS_TOOLTIP {
      // Per the summary, the text ends with a trailing space. Whatever the catalog holds is
      // returned as is, since nothing here trims it.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_ROOF_AND_OBJS_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Roof & Wall".
    /// </summary>
    /// <value>A <see cref="String"/> Roof & Wall "Roof & Wall".</value>
    public static string VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS {
      // Per the summary, this text also contains an ampersand, so the same Windows Forms mnemonic
      // handling applies to controls that show it.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS"); }
    }

    /// <summary>
    /// Gets a string "Select Roof And Wall Faces Only".
    /// </summary>
    /// <value>A <see cref="String"/> Select Roof And Wall Faces Only 
    /// "Select Roof And Wall Faces Only".</value>
    public static string VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_ROOF_AND_WALLS_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Show All".
    /// </summary>
    /// <value>A <see cref="String"/> Show All "Show All".</value>
    public static string VALBENIX_ITEMS_FILTER_SHOW_ALL {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_SHOW_ALL"); }
    }

    /// <summary>
    /// Gets a string "Show All Materials".
    /// </summary>
    /// <value>A <see cref="String"/> Show All Materials "Show All Materials".</value>
    public static string VALBENIX_ITEMS_FILTER_SHOW_ALL_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_SHOW_ALL_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Wall and Ext".
    /// </summary>
    /// <value>A <see cref="String"/> Wall and Ext "Wall and Ext".</value>
    public static string VALBENIX_ITEMS_FILTER_WALLS_AND_EXT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_WALLS_AND_EXT"); }
    }

    /// <summary>
    /// Gets a string  "Select Walls and Exterior Surfaces Only".
    /// </summary>
    /// <value>A <see cref="String"/>  Select Walls and Exterior Surfaces Only 
    /// "Select Walls and Exterior Surfaces Only".</value>
    public static string VALBENIX_ITEMS_FILTER_WALLS_AND_EXT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FILTER_WALLS_AND_EXT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Front".
    /// </summary>
    /// <value>A <see cref="String"/> Front "Front".</value>
    public static string VALBENIX_ITEMS_FRONT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FRONT"); }
    }

    /// <summary>
    /// Gets a string "Select Front Elevation".
    /// </summary>
    /// <value>A <see cref="String"/>Select Front Elevation
    /// "Select Front Elevation".</value>
    public static string VALBENIX_ITEMS_FRONT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_FRONT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "GUTTER".
    /// </summary>
    /// <value>A <see cref="String"/> "GUTTER".</value>
    public static string VALBENIX_ITEMS_GUTTER {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_GUTTER"); }
    }

    /// <summary>
    /// Gets a string "Select Items of type GUTTER".
    /// </summary>
    /// <value>A <see cref="String"/> Select Items of type GUTTER 
    /// "Select Items of type GUTTER".</value>
    public static string VALBENIX_ITEMS_GUTTER_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_GUTTER_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Unable to repair marker on item of type {0}.".
    /// </summary>
    /// <value>A <see cref="String"/>Unable to repair marker on item of type {0}. 
    /// "Unable to repair marker on item of type {0}.".</value>
    public static string VALBENIX_ITEMS_ITEM_NOT_FOUND {
      // The summary shows one "{0}" placeholder for the item type. This is a property rather than
      // a method, so the caller supplies the argument when formatting.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ITEM_NOT_FOUND"); }
    }

    /// <summary>
    /// Gets a string "Unable to replace marker on item of type {0} in an object defined by {1}.".
    /// </summary>
    /// <value>A <see cref="String"/> Unable to replace marker on item of type {0} 
    /// in an object defined by {1}. 
    /// "Unable to replace marker on item of type {0} in an object defined by {1}.".</value>
    public static string VALBENIX_ITEMS_ITEM_NOT_FOUND_IN_PL {
      // The summary shows two placeholders: {0} is the item type and {1} is what defines the
      // object. Arguments passed in a different order would swap them in the message.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ITEM_NOT_FOUND_IN_PL"); }
    }

    /// <summary>
    /// Gets a string "Left".
    /// </summary>
    /// <value>A <see cref="String"/> Left "Left".</value>
    public static string VALBENIX_ITEMS_LEFT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_LEFT"); }
    }

    /// <summary>
    /// Gets a string "Select Left Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select Left Elevation "Select Left Elevation".</value>
    public static string VALBENIX_ITEMS_LEFT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_LEFT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Nothing has been selected.".
    /// </summary>
    /// <value>A <see cref="String"/>Nothing has been selected. 
    /// "Nothing has been selected.".</value>
    public static string VALBENIX_ITEMS_NONE_SELECTION {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_NONE_SELECTION"); }
    }

    /// <summary>
    /// Gets a string "The Construction Element type for this selection 
    /// has not been defined".
    /// </summary>
    /// <value>A <see cref="String"/> The Construction Element type for this selection 
    /// has not been defined "The Construction Element type for this selection 
    /// has not been defined".</value>
    public static string VALBENIX_ITEMS_NONE_SELECTION_TOOLTIP {
      // The summary is split across two lines, but the key is a single literal, so the wording and
      // any line breaks come only from the catalog.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_NONE_SELECTION_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "North".
    /// </summary>
    /// <value>A <see cref="String"/> North "North".</value>
    public static string VALBENIX_ITEMS_NORTH {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_NORTH"); }
    }

    /// <summary>
    /// Gets a string "Select North Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select North Elevation "Select North Elevation".</value>
    public static string VALBENIX_ITEMS_NORTH_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_NORTH_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Ctrl".
    /// </summary>
    /// <value>A <see cref="String"/> Ctrl "Ctrl".</value>
    public static string VALBENIX_ITEMS_PROFILE_CTRL {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROFILE_CTRL"); }
    }

    /// <summary>
    /// Gets a string "Profile default properties have been saved to file {0}.".
    /// </summary>
    /// <value>A <see cref="String"/> Profile default properties have been saved to file {0}. 
    /// "Profile default properties have been saved to file {0}.".</value>
    public static string VALBENIX_ITEMS_PROFILE_DEFAULTS_SAVED {
      // The summary shows "{0}" for the file name. The template comes back unformatted because no
      // argument goes to GetStr here.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROFILE_DEFAULTS_SAVED"); }
    }

    /// <summary>
    /// Gets a string "Verify".
    /// </summary>
    /// <value>A <see cref="String"/> Verify "Verify".</value>
    public static string VALBENIX_ITEMS_PROFILE_VERIFICATION_DIALOG {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROFILE_VERIFICATION_DIALOG"); }
    }

    /// <summary>
    /// Gets a string "Profile {0} will be overwritten. Are you sure?".
    /// </summary>
    /// <value>A <see cref="String"/> Profile {0} will be overwritten. Are you sure? 
    /// "Profile {0} will be overwritten. Are you sure?".</value>
    public static string VALBENIX_ITEMS_PROFILE_VERIFICATION_MESSAGE {
      // The summary shows "{0}" for the profile name. The caller formats it before showing the
      // overwrite prompt.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROFILE_VERIFICATION_MESSAGE"); }
    }

    /// <summary>
    /// Gets a string "Property".
    /// </summary>
    /// <value>A <see cref="String"/> Property "Property".</value>
    public static string VALBENIX_ITEMS_PROPERTY_VIEWER {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROPERTY_VIEWER"); }
    }

    /// <summary>
    /// Gets a string "Show the Items Property Viewer".
    /// </summary>
    /// <value>A <see cref="String"/> Show the Items Property Viewer 
    /// "Show the Items Property Viewer".</value>
    public static string VALBENIX_ITEMS_PROPERTY_VIEWER_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_PROPERTY_VIEWER_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "REF_TUBE".
    /// </summary>
    /// <value>A <see cref="String"/> REF_TUBE "REF_TUBE".</value>
    public static string VALBENIX_ITEMS_REF_TUBE {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REF_TUBE"); }
    }

    /// <summary>
    /// Gets a string "Select Items of type REF_TUBE".
    /// </summary>
    /// <value>A <see cref="String"/>Select Items of type REF_TUBE 
    /// "Select Items of type REF_TUBE".</value>
    public static string VALBENIX_ITEMS_REF_TUBE_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REF_TUBE_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Repair".
    /// </summary>
    /// <value>A <see cref="String"/> Repair "Repair".</value>
    public static string VALBENIX_ITEMS_REPAIR_SELECTION {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REPAIR_SELECTION"); }
    }

    /// <summary>
    /// Gets a string "Mark Selection as Repair".
    /// </summary>
    /// <value>A <see cref="String"/> Mark Selection as Repair 
    /// "Mark Selection as Repair".</value>
    public static string VALBENIX_ITEMS_REPAIR_SELECTION_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REPAIR_SELECTION_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Replace".
    /// </summary>
    /// <value>A <see cref="String"/> Replace "Replace".</value>
    public static string VALBENIX_ITEMS_REPLACE_SELECTION {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REPLACE_SELECTION"); }
    }

    /// <summary>
    /// Gets a string "Mark Selection as Replacement".
    /// </summary>
    /// <value>A <see cref="String"/> Mark Selection as Replacement"
    /// "Mark Selection as Replacement".</value>
    public static string VALBENIX_ITEMS_REPLACE_SELECTION_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_REPLACE_SELECTION_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "All question answers will be rest. Are you sure to continue?".
    /// </summary>
    /// <value>A <see cref="String"/>All question answers will be rest. Are you sure to continue? 
    /// "All question answers will be rest. Are you sure to continue?".</value>
    public static string VALBENIX_ITEMS_RESET_ALL_ANSWERS_MSG {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RESET_ALL_ANSWERS_MSG"); }
    }

    /// <summary>
    /// Gets a string "{0} is {1}. Are you sure to remove this marker?".
    /// </summary>
    /// <returns>A <see cref="String"/> representing the string "{0} is {1}. 
    /// Are you sure to remove this marker?.</returns>
    public static string VALBENIX_ITEMS_RESET_SEL_OBJS_ANSWERS_MSG(object arg0, object arg1) {
      // Unlike the properties, this method forwards its two arguments to GetStr, so the catalog
      // entry is formatted here. The order matters: arg0 fills {0} and arg1 fills {1}. For
      // example, ("Roof", "Replaced") yields "Roof is Replaced. Are you sure to remove this
      // marker?".
      return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RESET_SEL_OBJS_ANSWERS_MSG", arg0, arg1);
    }

    /// <summary>
    /// Gets a string "Selected objects are no repairs/replacements so they 
    /// can't be reestablished.".
    /// </summary>
    /// <value>A <see cref="String"/>Selected objects are no repairs/replacements 
    /// so they can't be reestablished. "Selected objects are no repairs/replacements 
    /// so they can't be reestablished.".</value>
    public static string VALBENIX_ITEMS_RESET_SEL_OBJS_ANSWERS_MSG_ERR {
      // The message text comes back exactly as stored in the catalog. This property takes no
      // arguments and does no formatting.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RESET_SEL_OBJS_ANSWERS_MSG_ERR"); }
    }

    /// <summary>
    /// Gets a string "Ridge Vent".
    /// </summary>
    /// <value>A <see cref="String"/> Ridge Vent "Ridge Vent".</value>
    public static string VALBENIX_ITEMS_RIDGE_VENT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RIDGE_VENT"); }
    }

    /// <summary>
    /// Gets a string "Select Ridge Ventilation".
    /// </summary>
    /// <value>A <see cref="String"/> Select Ridge Ventilation "Select Ridge Ventilation".</value>
    public static string VALBENIX_ITEMS_RIDGE_VENT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RIDGE_VENT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Right".
    /// </summary>
    /// <value>A <see cref="String"/> Right "Right".</value>
    public static string VALBENIX_ITEMS_RIGHT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RIGHT"); }
    }

    /// <summary>
    /// Gets a string "Select Right Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select Right Elevation "Select Right Elevation".</value>
    public static string VALBENIX_ITEMS_RIGHT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_RIGHT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Roof".
    /// </summary>
    /// <value>A <see cref="String"/> Roof "Roof".</value>
    public static string VALBENIX_ITEMS_ROOF {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_ROOF"); }
    }

    /// <summary>
    /// Gets a string "Satellite".
    /// </summary>
    /// <value>A <see cref="String"/> Satellite "Satellite".</value>
    public static string VALBENIX_ITEMS_SATELLITE {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SATELLITE"); }
    }

    /// <summary>
    /// Gets a string "Select Satellite Dish Antenna".
    /// </summary>
    /// <value>A <see cref="String"/> Select Satellite Dish Antenna "Select Satellite Dish Antenna".</value>
    public static string VALBENIX_ITEMS_SATELLITE_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SATELLITE_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a "Failed to set marker on item of type {0}.".
    /// </summary>
    /// <value>A <see cref="String"/>Failed to set marker on item of type {0}.
    /// "Failed to set marker on item of type {0}.".</value>
    public static string VALBENIX_ITEMS_SCRIPT_MARKER_FAILED_MSG {
      // The summary shows "{0}" for the item type. This property returns the template unformatted.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SCRIPT_MARKER_FAILED_MSG"); }
    }

    /// <summary>
    /// Gets a string "Version {0}".
    /// </summary>
    /// <returns>A <see cref="String"/> representing the string "Version {0}".</returns>
    public static string VALBENIX_ITEMS_SCRIPT_VERSION_STR(object arg0) {
      // This method forwards arg0 to GetStr, so "{0}" in the entry is filled here. For example, an
      // argument of 3 yields "Version 3".
      return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SCRIPT_VERSION_STR", arg0);
    }

    /// <summary>
    /// Gets a string "Select Walls and Roof Sections".
    /// </summary>
    /// <value>A <see cref="String"/> Select Walls and Roof Sections
    /// "Select Walls and Roof Sections".</value>
    public static string VALBENIX_ITEMS_SELECT_EXTERIOR_SURFACES_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SELECT_EXTERIOR_SURFACES_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Select Roof and Wall Faces Only".
    /// </summary>
    /// <value>A <see cref="String"/> Select Roof and Wall Faces Only 
    /// "Select Roof and Wall Faces Only".</value>
    public static string VALBENIX_ITEMS_SELECT_FACES_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SELECT_FACES_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "South".
    /// </summary>
    /// <value>A <see cref="String"/> South "South".</value>
    public static string VALBENIX_ITEMS_SOUTH {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SOUTH"); }
    }

    /// <summary>
    /// Gets a string "Select South Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select South Elevation
    /// "Select South Elevation".</value>
    public static string VALBENIX_ITEMS_SOUTH_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SOUTH_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Structure".
    /// </summary>
    /// <returns>A <see cref="String"/>representing the string "Structure".</returns>
    public static string VALBENIX_ITEMS_STRUCTURE_ABBREVIATION {
      // This member is a property even though its summary uses a returns tag. Callers read it
      // without parentheses.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_STRUCTURE_ABBREVIATION"); }
    }

    /// <summary>
    /// Gets a string "Show Hidden Questions".
    /// </summary>
    /// <value>A <see cref="String"/> Show Hidden Questions 
    /// "Show Hidden Questions".</value>
    public static string VALBENIX_ITEMS_TOGGLE_HIDDEN_QUESTIONS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_TOGGLE_HIDDEN_QUESTIONS"); }
    }

    /// <summary>
    /// Gets a string "Show Profile Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> Show Profile Defaults 
    /// "Show Profile Defaults".</value>
    public static string VALBENIX_ITEMS_TOGGLE_PROFILE_DEFAULTS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_TOGGLE_PROFILE_DEFAULTS"); }
    }

    /// <summary>
    /// Gets a string "Item type has not been determined yet.".
    /// </summary>
    /// <value>A <see cref="String"/> Item type has not been determined yet. 
    /// "Item type has not been determined yet.".</value>
    public static string VALBENIX_ITEMS_UNKNOWN_SELECTION {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_UNKNOWN_SELECTION"); }
    }

    /// <summary>
    /// Gets a string "Construction Item type is unknown".
    /// </summary>
    /// <value>A <see cref="String"/>Construction Item type is unknown
    /// "Construction Item type is unknown".</value>
    public static string VALBENIX_ITEMS_UNKNOWN_SELECTION_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_UNKNOWN_SELECTION_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Vent".
    /// </summary>
    /// <value>A <see cref="String"/> Vent "Vent".</value>
    public static string VALBENIX_ITEMS_VENT {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT"); }
    }

    /// <summary>
    /// Gets a string "Attic Ventilation".
    /// </summary>
    /// <value>A <see cref="String"/> Attic Ventilation 
    /// "Attic Ventilation".</value>
    public static string VALBENIX_ITEMS_VENT_ATTIC {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_ATTIC"); }
    }

    /// <summary>
    /// Gets a string "Mark current selection as an Exhaust Vent".
    /// </summary>
    /// <value>A <see cref="String"/> Mark current selection as an Exhaust Vent 
    /// "Mark current selection as an Exhaust Vent".</value>
    public static string VALBENIX_ITEMS_VENT_ATTIC_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_ATTIC_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Exhaust Ventilation".
    /// </summary>
    /// <value>A <see cref="String"/> Exhaust Ventilation 
    /// "Exhaust Ventilation".</value>
    public static string VALBENIX_ITEMS_VENT_EXHAUST {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_EXHAUST"); }
    }

    /// <summary>
    /// Gets a string "Mark current selection as an Exhaust Vent".
    /// </summary>
    /// <value>A <see cref="String"/> Mark current selection as an Exhaust Vent
    /// "Mark current selection as an Exhaust Vent".</value>
    public static string VALBENIX_ITEMS_VENT_EXHAUST_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_EXHAUST_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "PipeJacks".
    /// </summary>
    /// <value>A <see cref="String"/> PipeJacks "PipeJacks".</value>
    public static string VALBENIX_ITEMS_VENT_PIPEJACK {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_PIPEJACK"); }
    }

    /// <summary>
    /// Gets a string "Mark current selection as an Exhaust Vent PipeJack".
    /// </summary>
    /// <value>A <see cref="String"/> Mark current selection as an Exhaust Vent PipeJack
    /// "Mark current selection as an Exhaust Vent PipeJack".</value>
    public static string VALBENIX_ITEMS_VENT_PIPEJACK_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_PIPEJACK_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Mark Current Selection as a Vent".
    /// </summary>
    /// <value>A <see cref="String"/> Mark Current Selection as a Vent 
    /// "Mark Current Selection as a Vent".</value>
    public static string VALBENIX_ITEMS_VENT_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_VENT_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "West".
    /// </summary>
    /// <value>A <see cref="String"/> West "West".</value>
    public static string VALBENIX_ITEMS_WEST {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_WEST"); }
    }

    /// <summary>
    /// Gets a string "Select West Elevation".
    /// </summary>
    /// <value>A <see cref="String"/> Select West Elevation "Select West Elevation".</value>
    public static string VALBENIX_ITEMS_WEST_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_WEST_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Windows".
    /// </summary>
    /// <value>A <see cref="String"/> Windows "Windows".</value>
    public static string VALBENIX_ITEMS_WINDOWS {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_WINDOWS"); }
    }

    /// <summary>
    /// Gets a string "Select Windows and Skylight Only".
    /// </summary>
    /// <value>A <see cref="String"/> Select Windows and Skylight Only 
    /// "Select Windows and Skylight Only".</value>
    public static string VALBENIX_ITEMS_WINDOWS_TOOLTIP {
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_WINDOWS_TOOLTIP"); }
    }

    /// <summary>
    /// Gets a string "Write Profile Defaults".
    /// </summary>
    /// <value>A <see cref="String"/> Write Profile Defaults "Write Profile Defaults".</value>
    public static string VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS {
      // The region closes here. Further RS members belong to other parts of this partial class and
      // share the same catalog through RC.
      get { return Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS"); }
    }
    #endregion properties

  } // end of class RS
} // end of namespace Sketch.Data.Res
