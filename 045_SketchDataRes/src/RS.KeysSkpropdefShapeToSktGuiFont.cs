/*
 * Exposes a flat set of static string members on RS, one per resource key, each of which passes
 * its own name as a string literal to RC.GetStr and returns what that call returns. Parameterless
 * members are properties, so every read calls GetStr again; RS holds no state and caches nothing.
 * Members that take arguments are methods that pack those arguments, in parameter order, into a
 * newly allocated object array given to GetStr as its second argument. Callers depend only on RS's
 * member names, while the key text and any argument slots are passed on to RC without change.
 */
using System.Resources;



#pragma warning disable 1591
#region Core Resource Classes

namespace Sketch.Data.Res {
  public static partial class RS
  {
    #region Public Methods

    /// <summary>
    /// The literal key has to stay identical to the property name, because the compiler does not
    /// link the two. Renaming the property alone leaves it reading the old key. A typo in the
    /// literal sends a different key to GetStr while every caller still compiles, so check both
    /// spellings together when editing any entry in this list.
    /// </summary>
    public static string SKPROPDEF_SHAPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SHAPE");
    public static string SKPROPDEF_SHORT_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SHORT_WALL");
    public static string SKPROPDEF_SHORT_WALL_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SHORT_WALL_HEIGHT");
    public static string SKPROPDEF_SKU => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SKU");
    public static string SKPROPDEF_SLAB => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLAB");
    public static string SKPROPDEF_SLAB_MESH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLAB_MESH");
    public static string SKPROPDEF_SLAB_REINFORCEMENT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLAB_REINFORCEMENT");
    public static string SKPROPDEF_SLAB_THICKNESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLAB_THICKNESS");
    /// <summary>
    /// SLOPE, SLOPE_LOWER, SLOPE_UPPER and the RISE_12 entries are separate keys with no shared
    /// logic. Choosing between, say, SLOPE_RISE_12_LEFT and SLOPE_RISE_12_RIGHT is left entirely to
    /// the caller, since each property only forwards its own literal.
    /// </summary>
    public static string SKPROPDEF_SLOPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE");
    public static string SKPROPDEF_SLOPE_LOWER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_LOWER");
    public static string SKPROPDEF_SLOPE_MEASURED => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_MEASURED");
    public static string SKPROPDEF_SLOPE_RIGHT_LENGTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_RIGHT_LENGTH");
    public static string SKPROPDEF_SLOPE_RISE_12 => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_RISE_12");
    public static string SKPROPDEF_SLOPE_RISE_12_ALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_RISE_12_ALL");
    public static string SKPROPDEF_SLOPE_RISE_12_LEFT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_RISE_12_LEFT");
    public static string SKPROPDEF_SLOPE_RISE_12_RIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_RISE_12_RIGHT");
    public static string SKPROPDEF_SLOPE_UPPER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_UPPER");
    /// <summary>
    /// Unlike its neighbours this is a method, so it cannot be read like a property. A call such as
    /// SKPROPDEF_SLOPE_WITH_REFLABEL("A") sends the key "SKPROPDEF_SLOPE_WITH_REFLABEL" together
    /// with a one-element object array whose slot 0 holds "A". Because arg0 is typed object, the
    /// array is inferred as object[], and a value-type argument such as 2 is boxed before it is
    /// stored.
    /// </summary>
    public static string SKPROPDEF_SLOPE_WITH_REFLABEL(object arg0) => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SLOPE_WITH_REFLABEL", new []{ arg0});
    public static string SKPROPDEF_SNAP_RECORD_IDS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SNAP_RECORD_IDS");
    public static string SKPROPDEF_STAIR_OPEN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIR_OPEN");
    public static string SKPROPDEF_STAIR_OVERCUT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIR_OVERCUT");
    public static string SKPROPDEF_STAIR_WRAP_TREADS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIR_WRAP_TREADS");
    /// <summary>
    /// The STAIR_ and STAIRCASE_ prefixes name distinct keys, and nothing here maps one onto the
    /// other. A caller must read the exact member whose key it wants.
    /// </summary>
    public static string SKPROPDEF_STAIRCASE_EXTERIOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_EXTERIOR");
    public static string SKPROPDEF_STAIRCASE_FINISH_STRINGERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_FINISH_STRINGERS");
    public static string SKPROPDEF_STAIRCASE_FINISHED_TREADS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_FINISHED_TREADS");
    public static string SKPROPDEF_STAIRCASE_NUM_STRINGERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_NUM_STRINGERS");
    public static string SKPROPDEF_STAIRCASE_RISERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_RISERS");
    public static string SKPROPDEF_STAIRCASE_ROUGH_STRINGERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_ROUGH_STRINGERS");
    public static string SKPROPDEF_STAIRCASE_SKIRT_OPEN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_OPEN");
    public static string SKPROPDEF_STAIRCASE_SKIRT_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_WALL");
    public static string SKPROPDEF_STAIRCASE_STARTING_STEP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_STARTING_STEP");
    public static string SKPROPDEF_STAIRCASE_TREADS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STAIRCASE_TREADS");
    public static string SKPROPDEF_STEP_LENGTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_STEP_LENGTH");
    public static string SKPROPDEF_SUBGROUP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SUBGROUP");
    public static string SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET");
    public static string SKPROPDEF_SURFACE_COLOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_COLOR");
    public static string SKPROPDEF_SURFACE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_HEIGHT");
    public static string SKPROPDEF_SURFACE_OVERHANG_TRIM => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_OVERHANG_TRIM");
    public static string SKPROPDEF_SURFACE_PARAPET_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_PARAPET_HEIGHT");
    public static string SKPROPDEF_SURFACE_PARAPET_THICKNESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_PARAPET_THICKNESS");
    public static string SKPROPDEF_SURFACE_PARAPET_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_PARAPET_TYPE");
    public static string SKPROPDEF_SURFACE_ROOF_TRIM => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_ROOF_TRIM");
    public static string SKPROPDEF_SURFACE_TEXTURE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_TEXTURE");
    public static string SKPROPDEF_SURFACE_WALL_BOTTOM_CONFIG => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_WALL_BOTTOM_CONFIG");
    public static string SKPROPDEF_SURFACE_WALL_TOP_CONFIG => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SURFACE_WALL_TOP_CONFIG");
    /// <summary>
    /// Pairs with SKPROPDEF_SHORT_WALL and SHORT_WALL_HEIGHT above. Each of the four reads only its
    /// own key, so editing the literal of one does not change what the others pass.
    /// </summary>
    public static string SKPROPDEF_TALL_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TALL_WALL");
    public static string SKPROPDEF_TALL_WALL_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TALL_WALL_HEIGHT");
    public static string SKPROPDEF_THICKNESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_THICKNESS");
    public static string SKPROPDEF_TOTAL_LENGTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TOTAL_LENGTH");
    public static string SKPROPDEF_TOTAL_RISE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TOTAL_RISE");
    public static string SKPROPDEF_TRAY_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TRAY_HEIGHT");
    public static string SKPROPDEF_TREAD_BASE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TREAD_BASE_HEIGHT");
    public static string SKPROPDEF_TREAD_DEPTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TREAD_DEPTH");
    public static string SKPROPDEF_TREAD_OVERHANG => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TREAD_OVERHANG");
    public static string SKPROPDEF_TREAD_THICKNESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TREAD_THICKNESS");
    public static string SKPROPDEF_TURRET_EDGE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TURRET_EDGE");
    public static string SKPROPDEF_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_TYPE");
    public static string SKPROPDEF_USE_SCRAP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_USE_SCRAP");
    public static string SKPROPDEF_USER_LAY_DIRECTION => Sketch.Data.Res.RC.GetStr("SKPROPDEF_USER_LAY_DIRECTION");
    /// <summary>
    /// The three WALL_CAV_ keys sit together by prefix. As with every member here, adding a sibling
    /// means writing a new property whose name and literal match character for character.
    /// </summary>
    public static string SKPROPDEF_WALL_CAV_BLOCK => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_CAV_BLOCK");
    public static string SKPROPDEF_WALL_CAV_FACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_CAV_FACING");
    public static string SKPROPDEF_WALL_CAV_INSUL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_CAV_INSUL");
    public static string SKPROPDEF_WALL_HEADERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_HEADERS");
    public static string SKPROPDEF_WALL_LINING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_LINING");
    public static string SKPROPDEF_WALL_SHEATHING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_SHEATHING");
    public static string SKPROPDEF_WALL_STUD_CENTERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_STUD_CENTERS");
    public static string SKPROPDEF_WALL_STUDS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_STUDS");
    public static string SKPROPDEF_WALL_THICKNESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_THICKNESS");
    public static string SKPROPDEF_WALL_TOP_PLATES => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_TOP_PLATES");
    public static string SKPROPDEF_WALL_TRIMMER_STYLE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WALL_TRIMMER_STYLE");
    public static string SKPROPDEF_WIDEST_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WIDEST_WALL");
    public static string SKPROPDEF_WINDOW_GRID => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_GRID");
    public static string SKPROPDEF_WINDOW_PEAK_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_PEAK_HEIGHT");
    public static string SKPROPDEF_WINDOW_SIDE_A_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_SIDE_A_HEIGHT");
    public static string SKPROPDEF_WINDOW_SIDE_B_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_SIDE_B_HEIGHT");
    public static string SKPROPDEF_WINDOW_SIDE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_SIDE_HEIGHT");
    public static string SKPROPDEF_WINDOW_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WINDOW_TYPE");
    public static string SKPROPDEF_WIRE_FACE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WIRE_FACE_HEIGHT");
    public static string SKPROPDEF_WIREGROUP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_WIREGROUP");
    /// <summary>
    /// Entries from here on leave the SKPROPDEF_ group, and many come as singular/plural pairs such
    /// as REFERENCE_LINE and REFERENCE_LINES, each form stored under its own key. RS does not pick
    /// a form from a count; the caller chooses which member to read.
    /// </summary>
    public static string SKREFLINE_REFERENCE_LINE => Sketch.Data.Res.RC.GetStr("SKREFLINE_REFERENCE_LINE");
    public static string SKREFLINE_REFERENCE_LINES => Sketch.Data.Res.RC.GetStr("SKREFLINE_REFERENCE_LINES");
    public static string SKREFPT_REFERENCE_POINT => Sketch.Data.Res.RC.GetStr("SKREFPT_REFERENCE_POINT");
    public static string SKREFPT_REFERENCE_POINTS => Sketch.Data.Res.RC.GetStr("SKREFPT_REFERENCE_POINTS");
    public static string SKROOF_WIRE_FRAME => Sketch.Data.Res.RC.GetStr("SKROOF_WIRE_FRAME");
    public static string SKROOF_WIRE_FRAMES => Sketch.Data.Res.RC.GetStr("SKROOF_WIRE_FRAMES");
    public static string SKROOFFACE_ROOF_FACE => Sketch.Data.Res.RC.GetStr("SKROOFFACE_ROOF_FACE");
    public static string SKROOFFACE_ROOF_FACES => Sketch.Data.Res.RC.GetStr("SKROOFFACE_ROOF_FACES");
    public static string SKROOFLINE_EDGE_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_EDGE_LINE");
    public static string SKROOFLINE_EDGE_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_EDGE_LINES");
    public static string SKROOFLINE_FLASH_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_FLASH_LINE");
    public static string SKROOFLINE_FLASH_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_FLASH_LINES");
    public static string SKROOFLINE_HIP_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_HIP_LINE");
    public static string SKROOFLINE_HIP_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_HIP_LINES");
    public static string SKROOFLINE_RIDGE_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_RIDGE_LINE");
    public static string SKROOFLINE_RIDGE_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_RIDGE_LINES");
    public static string SKROOFLINE_ROOF_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_ROOF_LINE");
    public static string SKROOFLINE_ROOF_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_ROOF_LINES");
    public static string SKROOFLINE_VALLEY_LINE => Sketch.Data.Res.RC.GetStr("SKROOFLINE_VALLEY_LINE");
    public static string SKROOFLINE_VALLEY_LINES => Sketch.Data.Res.RC.GetStr("SKROOFLINE_VALLEY_LINES");
    public static string SKROOFPERIMETER_ROOF_PERIMETER => Sketch.Data.Res.RC.GetStr("SKROOFPERIMETER_ROOF_PERIMETER");
    public static string SKROOM_ROOM => Sketch.Data.Res.RC.GetStr("SKROOM_ROOM");
    public static string SKROOM_ROOMS => Sketch.Data.Res.RC.GetStr("SKROOM_ROOMS");
    /// <summary>
    /// The SKSCOPE2_ group mixes plain properties with methods that take one to three arguments.
    /// This entry and the BAD_CALC_MULT_HEADER entry take none, so they are read like properties
    /// and pass only the key.
    /// </summary>
    public static string SKSCOPE2_ADD_CUSTOM_CALC_ITEMS_PLACED => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_CUSTOM_CALC_ITEMS_PLACED");
    /// <summary>
    /// Arguments are placed in order. For example, SKSCOPE2_ADD_ITEMS_NOT_PLACED(5, "Wall") builds
    /// the array {5, "Wall"} of length 2, with 5 boxed into slot 0 and "Wall" in slot 1. Swapping
    /// the arguments at a call site swaps the slots that GetStr receives.
    /// </summary>
    public static string SKSCOPE2_ADD_ITEMS_NOT_PLACED(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED", new []{ arg0, arg1});
    public static string SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_HEADER => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_HEADER");
    /// <summary>
    /// Three slots are passed, with arg0 to arg2 at indexes 0 to 2. A null argument is stored as a
    /// null element, while the array itself is created on each call and is never null.
    /// </summary>
    public static string SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_ITEMS(object arg0, object arg1, object arg2) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_ITEMS", new []{ arg0, arg1, arg2});
    /// <summary>
    /// Has the same three-argument shape as the MULT_ITEMS method above but sends its own key. The
    /// two are not interchangeable even though their signatures match, so a caller that swaps one
    /// for the other still compiles.
    /// </summary>
    public static string SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_ONE_LINE(object arg0, object arg1, object arg2) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_ONE_LINE", new []{ arg0, arg1, arg2});
    /// <summary>
    /// Takes a single argument, so the array has length 1 whatever is passed, including null.
    /// </summary>
    public static string SKSCOPE2_ADD_ITEMS_NOT_PLACED_NO_LOCATION(object arg0) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_NO_LOCATION", new []{ arg0});
    public static string SKSCOPE2_ADD_ITEMS_PLACED(object arg0) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_ADD_ITEMS_PLACED", new []{ arg0});
    /// <summary>
    /// Also has one argument. Calling SKSCOPE2_REMOVE_ITEMS(3) yields the key plus {3}, with the
    /// int boxed as an object.
    /// </summary>
    public static string SKSCOPE2_REMOVE_ITEMS(object arg0) => Sketch.Data.Res.RC.GetStr("SKSCOPE2_REMOVE_ITEMS", new []{ arg0});
    /// <summary>
    /// SKSHAPE and SKSHAPES carry no second name part after the prefix, unlike most neighbours.
    /// Their literals are still exactly the member names.
    /// </summary>
    public static string SKSHAPE => Sketch.Data.Res.RC.GetStr("SKSHAPE");
    public static string SKSHAPES => Sketch.Data.Res.RC.GetStr("SKSHAPES");
    public static string SKSHEDROOF_SHED_ROOF => Sketch.Data.Res.RC.GetStr("SKSHEDROOF_SHED_ROOF");
    public static string SKSHEDROOF_SHED_ROOFS => Sketch.Data.Res.RC.GetStr("SKSHEDROOF_SHED_ROOFS");
    public static string SKSNAPLINE_SNAP_LINE => Sketch.Data.Res.RC.GetStr("SKSNAPLINE_SNAP_LINE");
    public static string SKSNAPLINE_SNAP_LINES => Sketch.Data.Res.RC.GetStr("SKSNAPLINE_SNAP_LINES");
    public static string SKSTCASE_ROOM_UNDER => Sketch.Data.Res.RC.GetStr("SKSTCASE_ROOM_UNDER");
    public static string SKSTCASE_ROOMS_UNDER => Sketch.Data.Res.RC.GetStr("SKSTCASE_ROOMS_UNDER");
    public static string SKSTCASE_STAIRCASE => Sketch.Data.Res.RC.GetStr("SKSTCASE_STAIRCASE");
    public static string SKSTCASE_STAIRCASES => Sketch.Data.Res.RC.GetStr("SKSTCASE_STAIRCASES");
    public static string SKSTDROOF_STANDARD_ROOF => Sketch.Data.Res.RC.GetStr("SKSTDROOF_STANDARD_ROOF");
    public static string SKSTDROOF_STANDARD_ROOFS => Sketch.Data.Res.RC.GetStr("SKSTDROOF_STANDARD_ROOFS");
    public static string SKSTRUCT_STRUCTURE => Sketch.Data.Res.RC.GetStr("SKSTRUCT_STRUCTURE");
    public static string SKSTRUCT_STRUCTURES => Sketch.Data.Res.RC.GetStr("SKSTRUCT_STRUCTURES");
    public static string SKSUBFACE_SUBFACE => Sketch.Data.Res.RC.GetStr("SKSUBFACE_SUBFACE");
    public static string SKSUBFACE_SUBFACES => Sketch.Data.Res.RC.GetStr("SKSUBFACE_SUBFACES");
    /// <summary>
    /// Here the plural key comes before the singular, the reverse of the pairs just above. Order in
    /// this list has no effect on behaviour, since each property is independent of the others.
    /// </summary>
    public static string SKSUMMARYACTIVITY_SUMMARYACTIVITIES => Sketch.Data.Res.RC.GetStr("SKSUMMARYACTIVITY_SUMMARYACTIVITIES");
    public static string SKSUMMARYACTIVITY_SUMMARYACTIVITY => Sketch.Data.Res.RC.GetStr("SKSUMMARYACTIVITY_SUMMARYACTIVITY");
    public static string SKSUMMARYITEM_SUMMARYITEM => Sketch.Data.Res.RC.GetStr("SKSUMMARYITEM_SUMMARYITEM");
    public static string SKSUMMARYITEM_SUMMARYITEMS => Sketch.Data.Res.RC.GetStr("SKSUMMARYITEM_SUMMARYITEMS");
    public static string SKSWALL_RAILING_EDGE => Sketch.Data.Res.RC.GetStr("SKSWALL_RAILING_EDGE");
    public static string SKSWALL_RAILING_EDGES => Sketch.Data.Res.RC.GetStr("SKSWALL_RAILING_EDGES");
    public static string SKSWALL_SECTOR_EDGE => Sketch.Data.Res.RC.GetStr("SKSWALL_SECTOR_EDGE");
    public static string SKSWALL_SECTOR_EDGES => Sketch.Data.Res.RC.GetStr("SKSWALL_SECTOR_EDGES");
    /// <summary>
    /// The three SKT_ACCEL_ entries are separate keys. RS offers no member that combines them, so
    /// any joined text needs one read per key, done by the caller.
    /// </summary>
    public static string SKT_ACCEL_ALT => Sketch.Data.Res.RC.GetStr("SKT_ACCEL_ALT");
    public static string SKT_ACCEL_CTRL => Sketch.Data.Res.RC.GetStr("SKT_ACCEL_CTRL");
    public static string SKT_ACCEL_SHIFT => Sketch.Data.Res.RC.GetStr("SKT_ACCEL_SHIFT");
    /// <summary>
    /// Foot, inch and yard each come as three keys: a singular, a _PLURAL and a _UNITS form. The
    /// metre group spells its last key SKT_DIM_METERS_UNITS with an extra S, so that member name
    /// must be written as shown and cannot be derived from the others.
    /// </summary>
    public static string SKT_DIM_FOOT => Sketch.Data.Res.RC.GetStr("SKT_DIM_FOOT");
    public static string SKT_DIM_FOOT_PLURAL => Sketch.Data.Res.RC.GetStr("SKT_DIM_FOOT_PLURAL");
    public static string SKT_DIM_FOOT_UNITS => Sketch.Data.Res.RC.GetStr("SKT_DIM_FOOT_UNITS");
    public static string SKT_DIM_INCH => Sketch.Data.Res.RC.GetStr("SKT_DIM_INCH");
    public static string SKT_DIM_INCH_PLURAL => Sketch.Data.Res.RC.GetStr("SKT_DIM_INCH_PLURAL");
    public static string SKT_DIM_INCH_UNITS => Sketch.Data.Res.RC.GetStr("SKT_DIM_INCH_UNITS");
    public static string SKT_DIM_METER => Sketch.Data.Res.RC.GetStr("SKT_DIM_METER");
    public static string SKT_DIM_METER_PLURAL => Sketch.Data.Res.RC.GetStr("SKT_DIM_METER_PLURAL");
    public static string SKT_DIM_METERS_UNITS => Sketch.Data.Res.RC.GetStr("SKT_DIM_METERS_UNITS");
    /// <summary>
    /// Square has just two keys here, _PLURAL and _UNITS, unlike the three-key unit groups around
    /// it.
    /// </summary>
    public static string SKT_DIM_SQUARE_PLURAL => Sketch.Data.Res.RC.GetStr("SKT_DIM_SQUARE_PLURAL");
    public static string SKT_DIM_SQUARE_UNITS => Sketch.Data.Res.RC.GetStr("SKT_DIM_SQUARE_UNITS");
    public static string SKT_DIM_YARD => Sketch.Data.Res.RC.GetStr("SKT_DIM_YARD");
    public static string SKT_DIM_YARD_PLURAL => Sketch.Data.Res.RC.GetStr("SKT_DIM_YARD_PLURAL");
    public static string SKT_DIM_YARD_UNITS => Sketch.Data.Res.RC.GetStr("SKT_DIM_YARD_UNITS");
    /// <summary>
    /// The SKT_DS_ and SKT_DT_ groups are plain properties with no arguments. A caller that stores
    /// a result keeps that value, while rereading the property calls GetStr again.
    /// </summary>
    public static string SKT_DS_FLAT => Sketch.Data.Res.RC.GetStr("SKT_DS_FLAT");
    public static string SKT_DS_FRENCH => Sketch.Data.Res.RC.GetStr("SKT_DS_FRENCH");
    public static string SKT_DS_HALF_LOUVER => Sketch.Data.Res.RC.GetStr("SKT_DS_HALF_LOUVER");
    public static string SKT_DS_LOUVER => Sketch.Data.Res.RC.GetStr("SKT_DS_LOUVER");
    public static string SKT_DS_PANEL => Sketch.Data.Res.RC.GetStr("SKT_DS_PANEL");
    public static string SKT_DT_BIFOLD => Sketch.Data.Res.RC.GetStr("SKT_DT_BIFOLD");
    public static string SKT_DT_DUTCH => Sketch.Data.Res.RC.GetStr("SKT_DT_DUTCH");
    public static string SKT_DT_GATE => Sketch.Data.Res.RC.GetStr("SKT_DT_GATE");
    public static string SKT_DT_OVERHEAD => Sketch.Data.Res.RC.GetStr("SKT_DT_OVERHEAD");
    public static string SKT_DT_POCKET => Sketch.Data.Res.RC.GetStr("SKT_DT_POCKET");
    public static string SKT_DT_SLIDING => Sketch.Data.Res.RC.GetStr("SKT_DT_SLIDING");
    /// <summary>
    /// Takes one argument. SKT_EDIT_MEASURE_NOT_VALID("12x") passes {"12x"} together with its own
    /// key.
    /// </summary>
    public static string SKT_EDIT_MEASURE_NOT_VALID(object arg0) => Sketch.Data.Res.RC.GetStr("SKT_EDIT_MEASURE_NOT_VALID", new []{ arg0});
    /// <summary>
    /// The _STR and _STR2 methods differ only in their key. Both wrap arg0 alone, so choosing
    /// between them is the caller's decision.
    /// </summary>
    public static string SKT_EDIT_OP_ATTACH_STR(object arg0) => Sketch.Data.Res.RC.GetStr("SKT_EDIT_OP_ATTACH_STR", new []{ arg0});
    public static string SKT_EDIT_OP_ATTACH_STR2(object arg0) => Sketch.Data.Res.RC.GetStr("SKT_EDIT_OP_ATTACH_STR2", new []{ arg0});
    /// <summary>
    /// Two file-filter keys, one per format, and both take no arguments. RS leaves any joining of
    /// them to the caller.
    /// </summary>
    public static string SKT_FILE_FILTER_ESX => Sketch.Data.Res.RC.GetStr("SKT_FILE_FILTER_ESX");
    public static string SKT_FILE_FILTER_PDF => Sketch.Data.Res.RC.GetStr("SKT_FILE_FILTER_PDF");
    /// <summary>
    /// The last member follows the same one-line rule: the key literal repeats the name
    /// SKT_GUI_FONT_FACE, and the string GetStr returns is handed back unchanged.
    /// </summary>
    public static string SKT_GUI_FONT_FACE => Sketch.Data.Res.RC.GetStr("SKT_GUI_FONT_FACE");

    #endregion
  }

  #endregion
}
