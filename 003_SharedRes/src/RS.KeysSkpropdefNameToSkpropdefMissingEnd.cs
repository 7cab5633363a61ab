namespace Shared.Res
{
    using Core.Sys.NoRes;
    using Jalterel.Core.ResourceStrings;

    #pragma warning disable 1591
    public static partial class RS
    {
        // skpropdefs
        [NotNull] public static string SKPROPDEF_NAME                             { get { return RC.GetStr("SKPROPDEF_NAME"                      ); } }
        /// <summary>
        /// The getter body is the whole contract. The literal "SKPROPDEF_NO_OF_RISERS" is what
        /// reaches RC.GetStr, so editing that literal changes which entry is fetched even though
        /// the property name and every caller stay the same.
        /// </summary>
        [NotNull] public static string SKPROPDEF_NO_OF_RISERS                     { get { return RC.GetStr("SKPROPDEF_NO_OF_RISERS"              ); } }
        /// <summary>
        /// The key is a plain string literal, not produced with nameof. Renaming this property
        /// therefore leaves its lookup key untouched, and nothing in the code keeps the two in
        /// step, so they must be kept matching by hand.
        /// </summary>
        [NotNull] public static string SKPROPDEF_OBJECT_TYPE                      { get { return RC.GetStr("SKPROPDEF_OBJECT_TYPE"               ); } }
        /// <summary>
        /// [NotNull] is only an attribute on the declaration. This getter contains no null check of
        /// its own, so whatever RC.GetStr returns for "SKPROPDEF_SKU" passes straight through to
        /// the caller.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SKU                              { get { return RC.GetStr("SKPROPDEF_SKU"                       ); } }
        /// <summary>
        /// These are properties, not static readonly fields, so every read calls RC.GetStr again. A
        /// caller that reads this value inside a loop repeats the call on each pass and can hold
        /// the result in a local when it needs a single value.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SEGMENT_COUNT                    { get { return RC.GetStr("SKPROPDEF_SEGMENT_COUNT"             ); } }
        [NotNull] public static string SKPROPDEF_LINE_TYPE                        { get { return RC.GetStr("SKPROPDEF_LINE_TYPE"                 ); } }
        [NotNull] public static string SKPROPDEF_ROOM_UNDER                       { get { return RC.GetStr("SKPROPDEF_ROOM_UNDER"                ); } }
        /// <summary>
        /// The four opening entries from here down are four independent keys. No getter builds its
        /// text from another one, so changing the type label leaves the position, base-height and
        /// goes-to-ceiling texts as they were.
        /// </summary>
        [NotNull] public static string SKPROPDEF_OPENING_TYPE                     { get { return RC.GetStr("SKPROPDEF_OPENING_TYPE"              ); } }
        [NotNull] public static string SKPROPDEF_OPENING_POS                      { get { return RC.GetStr("SKPROPDEF_OPENING_POS"               ); } }
        [NotNull] public static string SKPROPDEF_OPENING_BASE_HEIGHT              { get { return RC.GetStr("SKPROPDEF_OPENING_BASE_HEIGHT"       ); } }
        [NotNull] public static string SKPROPDEF_OPENING_GOES_TO_CEILING          { get { return RC.GetStr("SKPROPDEF_OPENING_GOES_TO_CEILING"   ); } }
        /// <summary>
        /// WIDEST and LONGEST are separate lookups with separate keys. Swapping the two literals
        /// would silently swap the texts shown wherever these members are used, because the
        /// compiler checks only the property names.
        /// </summary>
        [NotNull] public static string SKPROPDEF_OPPOSITE_WIDEST                  { get { return RC.GetStr("SKPROPDEF_OPPOSITE_WIDEST"           ); } }
        [NotNull] public static string SKPROPDEF_OPPOSITE_LONGEST                 { get { return RC.GetStr("SKPROPDEF_OPPOSITE_LONGEST"          ); } }
        [NotNull] public static string SKPROPDEF_OVERHANG_EAVE                    { get { return RC.GetStr("SKPROPDEF_OVERHANG_EAVE"             ); } }
        [NotNull] public static string SKPROPDEF_OVERHANG_OFFSET                  { get { return RC.GetStr("SKPROPDEF_OVERHANG_OFFSET"           ); } }
        /// <summary>
        /// The tool-tip text has its own key, distinct from SKPROPDEF_OVERHANG_OFFSET just above,
        /// so the label and its tip can differ. Callers choose between them by member, and neither
        /// falls back to the other here.
        /// </summary>
        [NotNull] public static string SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP         { get { return RC.GetStr("SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP"  ); } }
        [NotNull] public static string SKPROPDEF_OVERHANG_RAKE                    { get { return RC.GetStr("SKPROPDEF_OVERHANG_RAKE"             ); } }
        /// <summary>
        /// This literal is long enough that the padding before the closing parenthesis disappears.
        /// The spaces inside the call are layout only and are never part of the key, so realigning
        /// columns cannot change a lookup.
        /// </summary>
        [NotNull] public static string SKPROPDEF_PARTIAL_MISSING_WALL_HEIGHT      { get { return RC.GetStr("SKPROPDEF_PARTIAL_MISSING_WALL_HEIGHT"); } }
        [NotNull] public static string SKPROPDEF_SHORT_WALL                       { get { return RC.GetStr("SKPROPDEF_SHORT_WALL"                ); } }
        [NotNull] public static string SKPROPDEF_SHORT_WALL_HEIGHT                { get { return RC.GetStr("SKPROPDEF_SHORT_WALL_HEIGHT"         ); } }
        [NotNull] public static string SKPROPDEF_TALL_WALL                        { get { return RC.GetStr("SKPROPDEF_TALL_WALL"                 ); } }
        [NotNull] public static string SKPROPDEF_SHOW_LABEL                       { get { return RC.GetStr("SKPROPDEF_SHOW_LABEL"                ); } }
        /// <summary>
        /// The staircase entries run from here to STARTING_STEP and TREADS. Each keeps the full
        /// SKPROPDEF_STAIRCASE_ prefix in both its name and its key, so a search for that prefix
        /// finds all of them together.
        /// </summary>
        [NotNull] public static string SKPROPDEF_STAIRCASE_EXTERIOR               { get { return RC.GetStr("SKPROPDEF_STAIRCASE_EXTERIOR"        ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_FINISH_STRINGERS       { get { return RC.GetStr("SKPROPDEF_STAIRCASE_FINISH_STRINGERS"); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_FINISHED_TREADS        { get { return RC.GetStr("SKPROPDEF_STAIRCASE_FINISHED_TREADS" ); } }
        /// <summary>
        /// NUM_STRINGERS is a separate key beside ROUGH_STRINGERS and FINISH_STRINGERS. Any count
        /// text a caller shows comes from this entry alone and is not assembled from the other two
        /// in this code.
        /// </summary>
        [NotNull] public static string SKPROPDEF_STAIRCASE_NUM_STRINGERS          { get { return RC.GetStr("SKPROPDEF_STAIRCASE_NUM_STRINGERS"   ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_RISERS                 { get { return RC.GetStr("SKPROPDEF_STAIRCASE_RISERS"          ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_ROUGH_STRINGERS        { get { return RC.GetStr("SKPROPDEF_STAIRCASE_ROUGH_STRINGERS" ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_SKIRT_OPEN             { get { return RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_OPEN"      ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_SKIRT_WALL             { get { return RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_WALL"      ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_STARTING_STEP          { get { return RC.GetStr("SKPROPDEF_STAIRCASE_STARTING_STEP"   ); } }
        [NotNull] public static string SKPROPDEF_STAIRCASE_TREADS                 { get { return RC.GetStr("SKPROPDEF_STAIRCASE_TREADS"          ); } }
        /// <summary>
        /// STAIR_OVERCUT uses STAIR_, not STAIRCASE_, in both its name and its key. A new
        /// neighbouring entry must copy whichever spelling it means, because the literal has to
        /// match exactly.
        /// </summary>
        [NotNull] public static string SKPROPDEF_STAIR_OVERCUT                    { get { return RC.GetStr("SKPROPDEF_STAIR_OVERCUT"             ); } }
        [NotNull] public static string SKPROPDEF_STEP_LENGTH                      { get { return RC.GetStr("SKPROPDEF_STEP_LENGTH"               ); } }
        [NotNull] public static string SKPROPDEF_PEAK                             { get { return RC.GetStr("SKPROPDEF_PEAK"                      ); } }
        [NotNull] public static string SKPROPDEF_PEAK_HEIGHT                      { get { return RC.GetStr("SKPROPDEF_PEAK_HEIGHT"               ); } }
        /// <summary>
        /// The _ABBREV form is a key of its own, not a shortened copy of SKPROPDEF_PEAK_HEIGHT. Its
        /// length is whatever RC.GetStr returns for it, and the code here does no truncation.
        /// </summary>
        [NotNull] public static string SKPROPDEF_PEAK_HEIGHT_ABBREV               { get { return RC.GetStr("SKPROPDEF_PEAK_HEIGHT_ABBREV"        ); } }
        [NotNull] public static string SKPROPDEF_RADIUS                           { get { return RC.GetStr("SKPROPDEF_RADIUS"                    ); } }
        [NotNull] public static string SKPROPDEF_RAFTER_LEFT_FACE                 { get { return RC.GetStr("SKPROPDEF_RAFTER_LEFT_FACE"          ); } }
        [NotNull] public static string SKPROPDEF_RAFTER_LENGTH                    { get { return RC.GetStr("SKPROPDEF_RAFTER_LENGTH"             ); } }
        [NotNull] public static string SKPROPDEF_RAFTER_LENGTH_LOWER              { get { return RC.GetStr("SKPROPDEF_RAFTER_LENGTH_LOWER"       ); } }
        [NotNull] public static string SKPROPDEF_RAFTER_LENGTH_UPPER              { get { return RC.GetStr("SKPROPDEF_RAFTER_LENGTH_UPPER"       ); } }
        [NotNull] public static string SKPROPDEF_RAFTER_RIGHT_FACE                { get { return RC.GetStr("SKPROPDEF_RAFTER_RIGHT_FACE"         ); } }
        /// <summary>
        /// The ridge family starts here, and LEFT and RIGHT each have an _ABBREV twin further down.
        /// As with PEAK_HEIGHT, the full and abbreviated texts are looked up separately and can be
        /// changed one at a time.
        /// </summary>
        [NotNull] public static string SKPROPDEF_RIDGE                             { get { return RC.GetStr("SKPROPDEF_RIDGE"                      ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_COUNT                      { get { return RC.GetStr("SKPROPDEF_RIDGE_COUNT"               ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_HEIGHT                     { get { return RC.GetStr("SKPROPDEF_RIDGE_HEIGHT"              ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_LEFT                       { get { return RC.GetStr("SKPROPDEF_RIDGE_LEFT"                ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_LEFT_ABBREV                { get { return RC.GetStr("SKPROPDEF_RIDGE_LEFT_ABBREV"         ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_LENGTH                     { get { return RC.GetStr("SKPROPDEF_RIDGE_LENGTH"              ); } }
        /// <summary>
        /// The TRUNCATED variant is fetched by its own key rather than being cut from the
        /// RIDGE_LENGTH text by this class. Any shortening lives in the looked-up string, not in
        /// code.
        /// </summary>
        [NotNull] public static string SKPROPDEF_RIDGE_LENGTH_TRUNCATED           { get { return RC.GetStr("SKPROPDEF_RIDGE_LENGTH_TRUNCATED"    ); } }
        /// <summary>
        /// LOWER_DIST_TO, LOWER_HEIGHT and UPPER_HEIGHT are plain lookups. Any formatting or number
        /// insertion a caller applies to these texts happens outside RS, since each getter only
        /// returns the string.
        /// </summary>
        [NotNull] public static string SKPROPDEF_RIDGE_LOWER_DIST_TO              { get { return RC.GetStr("SKPROPDEF_RIDGE_LOWER_DIST_TO"       ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_LOWER_HEIGHT               { get { return RC.GetStr("SKPROPDEF_RIDGE_LOWER_HEIGHT"        ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_RIGHT                      { get { return RC.GetStr("SKPROPDEF_RIDGE_RIGHT"               ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_RIGHT_ABBREV               { get { return RC.GetStr("SKPROPDEF_RIDGE_RIGHT_ABBREV"        ); } }
        [NotNull] public static string SKPROPDEF_RIDGE_UPPER_HEIGHT               { get { return RC.GetStr("SKPROPDEF_RIDGE_UPPER_HEIGHT"        ); } }
        /// <summary>
        /// The roof entries from RIM_BOARD down to ROUGH_FASCIA sit outside the ridge block and in
        /// no strict order. A new roof key can be placed anywhere in the class as long as its
        /// property name stays unique.
        /// </summary>
        [NotNull] public static string SKPROPDEF_RIM_BOARD                        { get { return RC.GetStr("SKPROPDEF_RIM_BOARD"                 ); } }
        [NotNull] public static string SKPROPDEF_ROOF_COLOR                       { get { return RC.GetStr("SKPROPDEF_ROOF_COLOR"                ); } }
        [NotNull] public static string SKPROPDEF_ROOF_JOIST_CENTERS               { get { return RC.GetStr("SKPROPDEF_ROOF_JOIST_CENTERS"        ); } }
        [NotNull] public static string SKPROPDEF_ROOF_SHEATHING                   { get { return RC.GetStr("SKPROPDEF_ROOF_SHEATHING"            ); } }
        [NotNull] public static string SKPROPDEF_ROOF_SPAN                        { get { return RC.GetStr("SKPROPDEF_ROOF_SPAN"                 ); } }
        [NotNull] public static string SKPROPDEF_ROOF_TEXTURE                     { get { return RC.GetStr("SKPROPDEF_ROOF_TEXTURE"              ); } }
        /// <summary>
        /// Both the TRUSS_CENTERS and JOIST_CENTERS entries exist, one at the line above this pair.
        /// Callers must pick the member matching the framing they show, because this class gives no
        /// mapping between them.
        /// </summary>
        [NotNull] public static string SKPROPDEF_ROOF_TRUSS_CENTERS               { get { return RC.GetStr("SKPROPDEF_ROOF_TRUSS_CENTERS"       ); } }
        [NotNull] public static string SKPROPDEF_ROOF_TRUSS_PLIES                 { get { return RC.GetStr("SKPROPDEF_ROOF_TRUSS_PLIES"          ); } }
        [NotNull] public static string SKPROPDEF_ROOF_TYPE                        { get { return RC.GetStr("SKPROPDEF_ROOF_TYPE"                 ); } }
        [NotNull] public static string SKPROPDEF_ROOF_WALL_HEIGHT                 { get { return RC.GetStr("SKPROPDEF_ROOF_WALL_HEIGHT"          ); } }
        [NotNull] public static string SKPROPDEF_ROUGH_FASCIA                     { get { return RC.GetStr("SKPROPDEF_ROUGH_FASCIA"              ); } }
        /// <summary>
        /// SAVE_LOCK_STATE_ONLY is a text lookup like the rest. Reading it returns a string and
        /// sets no flag or state anywhere in RS.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SAVE_LOCK_STATE_ONLY             { get { return RC.GetStr("SKPROPDEF_SAVE_LOCK_STATE_ONLY"      ); } }
        [NotNull] public static string SKPROPDEF_SC_WALL_TYPE                     { get { return RC.GetStr("SKPROPDEF_SC_WALL_TYPE"              ); } }
        [NotNull] public static string SKPROPDEF_SLOPE                            { get { return RC.GetStr("SKPROPDEF_SLOPE"                     ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_LOWER                      { get { return RC.GetStr("SKPROPDEF_SLOPE_LOWER"               ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_MEASURED                   { get { return RC.GetStr("SKPROPDEF_SLOPE_MEASURED"            ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_RIGHT_LENGTH               { get { return RC.GetStr("SKPROPDEF_SLOPE_RIGHT_LENGTH"        ); } }
        /// <summary>
        /// The five SLOPE_RISE_12 entries, plain, A_AND_B, ALL, LEFT and RIGHT, are independent
        /// keys. Reading _LEFT never falls back to the plain key in this code, so each variant's
        /// entry is looked up on its own.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SLOPE_RISE_12                    { get { return RC.GetStr("SKPROPDEF_SLOPE_RISE_12"             ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_RISE_12_A_AND_B            { get { return RC.GetStr("SKPROPDEF_SLOPE_RISE_12_A_AND_B"     ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_RISE_12_ALL                { get { return RC.GetStr("SKPROPDEF_SLOPE_RISE_12_ALL"         ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_RISE_12_LEFT               { get { return RC.GetStr("SKPROPDEF_SLOPE_RISE_12_LEFT"        ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_RISE_12_RIGHT              { get { return RC.GetStr("SKPROPDEF_SLOPE_RISE_12_RIGHT"       ); } }
        /// <summary>
        /// SLOPE_SAME, UPPER and LOWER are separate texts. A caller comparing slopes decides which
        /// label to show, and these getters only supply the words.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SLOPE_SAME                       { get { return RC.GetStr("SKPROPDEF_SLOPE_SAME"                ); } }
        [NotNull] public static string SKPROPDEF_SLOPE_UPPER                      { get { return RC.GetStr("SKPROPDEF_SLOPE_UPPER"               ); } }
        [NotNull] public static string SKPROPDEF_SNAP_RECORD_IDS                  { get { return RC.GetStr("SKPROPDEF_SNAP_RECORD_IDS"           ); } }
        [NotNull] public static string SKPROPDEF_SHAPE                            { get { return RC.GetStr("SKPROPDEF_SHAPE"                     ); } }
        /// <summary>
        /// RELATION_ABOVE, BELOW and TO_LEVEL are three unrelated lookups. Adding a further
        /// relation means adding another getter with a matching literal, since the class has no
        /// parameterised accessor.
        /// </summary>
        [NotNull] public static string SKPROPDEF_REINFORCED                       { get { return RC.GetStr("SKPROPDEF_REINFORCED"                ); } }
        [NotNull] public static string SKPROPDEF_RELATION_ABOVE                   { get { return RC.GetStr("SKPROPDEF_RELATION_ABOVE"            ); } }
        [NotNull] public static string SKPROPDEF_RELATION_BELOW                   { get { return RC.GetStr("SKPROPDEF_RELATION_BELOW"            ); } }
        [NotNull] public static string SKPROPDEF_RELATION_TO_LEVEL                { get { return RC.GetStr("SKPROPDEF_RELATION_TO_LEVEL"         ); } }
        [NotNull] public static string SKPROPDEF_REMOVE                           { get { return RC.GetStr("SKPROPDEF_REMOVE"                    ); } }
        /// <summary>
        /// The three REMOVE_*_BEHIND keys differ only in their middle word. A typo in one literal
        /// would still compile and would send a different key to RC.GetStr, so the literal deserves
        /// the same care as the name.
        /// </summary>
        [NotNull] public static string SKPROPDEF_REMOVE_AREA_BEHIND               { get { return RC.GetStr("SKPROPDEF_REMOVE_AREA_BEHIND"       ); } }
        [NotNull] public static string SKPROPDEF_REMOVE_FLOOR_BEHIND              { get { return RC.GetStr("SKPROPDEF_REMOVE_FLOOR_BEHIND"      ); } }
        [NotNull] public static string SKPROPDEF_REMOVE_LINEAR_BEHIND             { get { return RC.GetStr("SKPROPDEF_REMOVE_LINEAR_BEHIND"     ); } }
        [NotNull] public static string SKPROPDEF_SHEATHING                        { get { return RC.GetStr("SKPROPDEF_SHEATHING"                 ); } }
        [NotNull] public static string SKPROPDEF_SLAB                             { get { return RC.GetStr("SKPROPDEF_SLAB"                      ); } }
        /// <summary>
        /// SLAB_MESH and SLAB_REINFORCEMENT sit beside the bare REINFORCED key further up. They are
        /// distinct entries, and this class does not relate them.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SLAB_MESH                        { get { return RC.GetStr("SKPROPDEF_SLAB_MESH"                 ); } }
        [NotNull] public static string SKPROPDEF_SLAB_REINFORCEMENT               { get { return RC.GetStr("SKPROPDEF_SLAB_REINFORCEMENT"        ); } }
        [NotNull] public static string SKPROPDEF_SLAB_THICKNESS                   { get { return RC.GetStr("SKPROPDEF_SLAB_THICKNESS"            ); } }
        [NotNull] public static string SKPROPDEF_SUBGROUP                         { get { return RC.GetStr("SKPROPDEF_SUBGROUP"                  ); } }
        /// <summary>
        /// The SURFACE_ entries through TEXTURE are independent of MATERIAL_COLOR and
        /// MATERIAL_TEXTURE lower down. Changing one colour or texture label leaves the others
        /// unchanged.
        /// </summary>
        [NotNull] public static string SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET       { get { return RC.GetStr("SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET"); } }
        [NotNull] public static string SKPROPDEF_SURFACE_COLOR                    { get { return RC.GetStr("SKPROPDEF_SURFACE_COLOR"             ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_HEIGHT                   { get { return RC.GetStr("SKPROPDEF_SURFACE_HEIGHT"            ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_OVERHANG_TRIM            { get { return RC.GetStr("SKPROPDEF_SURFACE_OVERHANG_TRIM"     ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_PARAPET_HEIGHT           { get { return RC.GetStr("SKPROPDEF_SURFACE_PARAPET_HEIGHT"    ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_PARAPET_THICKNESS        { get { return RC.GetStr("SKPROPDEF_SURFACE_PARAPET_THICKNESS" ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_PARAPET_TYPE             { get { return RC.GetStr("SKPROPDEF_SURFACE_PARAPET_TYPE"      ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_ROOF_TRIM                { get { return RC.GetStr("SKPROPDEF_SURFACE_ROOF_TRIM"         ); } }
        [NotNull] public static string SKPROPDEF_SURFACE_TEXTURE                  { get { return RC.GetStr("SKPROPDEF_SURFACE_TEXTURE"           ); } }
        [NotNull] public static string SKPROPDEF_RISER_HEIGHT                     { get { return RC.GetStr("SKPROPDEF_RISER_HEIGHT"              ); } }
        [NotNull] public static string SKPROPDEF_RAIL_HEIGHT                      { get { return RC.GetStr("SKPROPDEF_RAIL_HEIGHT"               ); } }
        /// <summary>
        /// Every RAILING_NUM_ entry stands beside its plain counterpart, such as NUM_BALUSTERS and
        /// BALUSTERS. Callers take the label and the count caption from separate keys.
        /// </summary>
        [NotNull] public static string SKPROPDEF_RAILING                          { get { return RC.GetStr("SKPROPDEF_RAILING"                    ); } }
        [NotNull] public static string SKPROPDEF_RAILING_BALUSTERS                { get { return RC.GetStr("SKPROPDEF_RAILING_BALUSTERS"          ); } }
        [NotNull] public static string SKPROPDEF_RAILING_CONSTRUCTION             { get { return RC.GetStr("SKPROPDEF_RAILING_CONSTRUCTION"       ); } }
        [NotNull] public static string SKPROPDEF_RAILING_FALSE_CAP_TREADS         { get { return RC.GetStr("SKPROPDEF_RAILING_FALSE_CAP_TREADS"   ); } }
        [NotNull] public static string SKPROPDEF_RAILING_FITTINGS                 { get { return RC.GetStr("SKPROPDEF_RAILING_FITTINGS"           ); } }
        [NotNull] public static string SKPROPDEF_RAILING_HANDRAIL                 { get { return RC.GetStr("SKPROPDEF_RAILING_HANDRAIL"           ); } }
        [NotNull] public static string SKPROPDEF_RAILING_NEWEL_HEIGHT             { get { return RC.GetStr("SKPROPDEF_RAILING_NEWEL_HEIGHT"       ); } }
        [NotNull] public static string SKPROPDEF_RAILING_NEWELS                   { get { return RC.GetStr("SKPROPDEF_RAILING_NEWELS"             ); } }
        [NotNull] public static string SKPROPDEF_RAILING_NUM_BALUSTERS            { get { return RC.GetStr("SKPROPDEF_RAILING_NUM_BALUSTERS"      ); } }
        [NotNull] public static string SKPROPDEF_RAILING_NUM_FITTINGS             { get { return RC.GetStr("SKPROPDEF_RAILING_NUM_FITTINGS"       ); } }
        [NotNull] public static string SKPROPDEF_RAILING_NUM_NEWELS               { get { return RC.GetStr("SKPROPDEF_RAILING_NUM_NEWELS"         ); } }
        [NotNull] public static string SKPROPDEF_RAILING_SHOE                     { get { return RC.GetStr("SKPROPDEF_RAILING_SHOE"               ); } }
        [NotNull] public static string SKPROPDEF_RAILING_VOLUTE                   { get { return RC.GetStr("SKPROPDEF_RAILING_VOLUTE"             ); } }
        [NotNull] public static string SKPROPDEF_RAILING_WALL_CAP                 { get { return RC.GetStr("SKPROPDEF_RAILING_WALL_CAP"           ); } }
        /// <summary>
        /// The rebar spacing keys use HORZ and VERT abbreviations in both name and literal. The key
        /// must stay spelled exactly as written, because a looked-up key has no alias here.
        /// </summary>
        [NotNull] public static string SKPROPDEF_REBAR_HORZ_SPACING               { get { return RC.GetStr("SKPROPDEF_REBAR_HORZ_SPACING"        ); } }
        [NotNull] public static string SKPROPDEF_REBAR_SIZE                       { get { return RC.GetStr("SKPROPDEF_REBAR_SIZE"                ); } }
        [NotNull] public static string SKPROPDEF_REBAR_VERT_SPACING               { get { return RC.GetStr("SKPROPDEF_REBAR_VERT_SPACING"        ); } }
        [NotNull] public static string SKPROPDEF_RUNS_OF_REBAR                    { get { return RC.GetStr("SKPROPDEF_RUNS_OF_REBAR"             ); } }
        /// <summary>
        /// The INCL_ entries are text lookups only, and reading one includes nothing. Whether
        /// framing or wall construction is included is decided by whatever code uses the returned
        /// string, not by RS.
        /// </summary>
        [NotNull] public static string SKPROPDEF_INCL_ROOF_FRAMING                { get { return RC.GetStr("SKPROPDEF_INCL_ROOF_FRAMING"         ); } }
        [NotNull] public static string SKPROPDEF_INCL_ROOF_WALL_PLATES            { get { return RC.GetStr("SKPROPDEF_INCL_ROOF_WALL_PLATES"     ); } }
        [NotNull] public static string SKPROPDEF_INCL_STAIRCASE_FRAMING           { get { return RC.GetStr("SKPROPDEF_INCL_STAIRCASE_FRAMING"    ); } }
        [NotNull] public static string SKPROPDEF_INCL_WALL_CONSTR                 { get { return RC.GetStr("SKPROPDEF_INCL_WALL_CONSTR"          ); } }
        [NotNull] public static string SKPROPDEF_INSULATION_BOARD                 { get { return RC.GetStr("SKPROPDEF_INSULATION_BOARD"          ); } }
        [NotNull] public static string SKPROPDEF_INTERIOR                         { get { return RC.GetStr("SKPROPDEF_INTERIOR"                  ); } }
        [NotNull] public static string SKPROPDEF_JBAR_SPACING                     { get { return RC.GetStr("SKPROPDEF_JBAR_SPACING"              ); } }
        [NotNull] public static string SKPROPDEF_JBAR_TYPE                        { get { return RC.GetStr("SKPROPDEF_JBAR_TYPE"                 ); } }
        [NotNull] public static string SKPROPDEF_JOIST_HEIGHT                     { get { return RC.GetStr("SKPROPDEF_JOIST_HEIGHT"              ); } }
        [NotNull] public static string SKPROPDEF_LONGEST_WALL                     { get { return RC.GetStr("SKPROPDEF_LONGEST_WALL"              ); } }
        [NotNull] public static string SKPROPDEF_MAINGROUP                        { get { return RC.GetStr("SKPROPDEF_MAINGROUP"                 ); } }
        [NotNull] public static string SKPROPDEF_MATERIAL_COLOR                   { get { return RC.GetStr("SKPROPDEF_MATERIAL_COLOR"            ); } }
        [NotNull] public static string SKPROPDEF_MATERIAL_TEXTURE                 { get { return RC.GetStr("SKPROPDEF_MATERIAL_TEXTURE"          ); } }
        [NotNull] public static string SKPROPDEF_MAX_FILL_PIECES                  { get { return RC.GetStr("SKPROPDEF_MAX_FILL_PIECES"           ); } }
        [NotNull] public static string SKPROPDEF_MEASURE                          { get { return RC.GetStr("SKPROPDEF_MEASURE"                   ); } }
        /// <summary>
        /// Last member of this block. A new entry follows the same shape: a [NotNull] public static
        /// string property whose getter passes its own name, as a literal, to RC.GetStr. RS is
        /// partial, so that name must also be unique across every other part of the class.
        /// </summary>
        [NotNull] public static string SKPROPDEF_MISSING_END_TO_END               { get { return RC.GetStr("SKPROPDEF_MISSING_END_TO_END"        ); } }
    }
    #pragma warning restore 1591
}
