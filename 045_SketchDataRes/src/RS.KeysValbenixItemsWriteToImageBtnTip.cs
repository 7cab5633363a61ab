/*
 * Exposes a fixed set of named strings as static read-only properties, each of which passes one
 * literal key to Res.RC.GetStr and returns whatever that call gives back. No field or cache is
 * declared, so every read runs the lookup again and no call order is required here. Most keys
 * match their property name character for character. Where a key holds characters that a C#
 * identifier cannot contain, the name spells them out instead. Because RS is a partial class, a
 * property added here must not reuse a name declared in any other part of RS, or the build fails.
 */
namespace Sketch.Data.Res
{
  //--------------------------------------------------------------------------
  // RS class holding all string table resources.
  //--------------------------------------------------------------------------
  public static partial class RS
  {
    /// <summary>
    /// The key is the property name exactly. The getter has no backing field, so each access is a
    /// separate GetStr call; a caller that reads this in a loop repeats the lookup every time.
    /// </summary>
    public static string VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS_BROWSER_DESC { get { return Res.RC.GetStr(@"VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS_BROWSER_DESC"); } }
    /// <summary>
    /// The @ prefix makes each key a verbatim literal, which turns off escape processing. None of
    /// these keys holds a backslash or a quote, so each literal equals its non-verbatim form. With
    /// the prefix kept, a future key containing a backslash would also be passed through unchanged.
    /// </summary>
    public static string GLOBAL_ESTIMATE_IMAGES { get { return Res.RC.GetStr(@"GLOBAL_ESTIMATE_IMAGES"); } }
    public static string GRAY { get { return Res.RC.GetStr(@"GRAY"); } }
    public static string GREEN { get { return Res.RC.GetStr(@"GREEN"); } }
    /// <summary>
    /// GREEN and GREEN_COLON are separate keys. Nothing here adds a colon to the GREEN text, so
    /// each property returns only what is stored under its own key.
    /// </summary>
    public static string GREEN_COLON { get { return Res.RC.GetStr(@"GREEN_COLON"); } }
    public static string GRID_SHIFT_G { get { return Res.RC.GetStr(@"GRID_SHIFT_G"); } }
    public static string GROUND_COVER { get { return Res.RC.GetStr(@"GROUND_COVER"); } }
    public static string GROUND_FAULT_INTERRUPTERS { get { return Res.RC.GetStr(@"GROUND_FAULT_INTERRUPTERS"); } }
    public static string GROUP_CODE { get { return Res.RC.GetStr(@"GROUP_CODE"); } }
    public static string GROUP_COMBINE { get { return Res.RC.GetStr(@"GROUP_COMBINE"); } }
    public static string GROUP_SEPARATE { get { return Res.RC.GetStr(@"GROUP_SEPARATE"); } }
    public static string GROUPING_MENU { get { return Res.RC.GetStr(@"GROUPING_MENU"); } }
    public static string GROUPING_TREE { get { return Res.RC.GetStr(@"GROUPING_TREE"); } }
    public static string GROUPS { get { return Res.RC.GetStr(@"GROUPS"); } }
    public static string HALF { get { return Res.RC.GetStr(@"HALF"); } }
    public static string HALL_LIVING_KITCHEN { get { return Res.RC.GetStr(@"HALL_LIVING_KITCHEN"); } }
    public static string HAND_RAIL { get { return Res.RC.GetStr(@"HAND_RAIL"); } }
    /// <summary>
    /// The trailing digit is part of the key, so HAND_RAIL and HAND_RAIL1 read two independent
    /// entries; HEIGHT and HEIGHT1 below work the same way.
    /// </summary>
    public static string HAND_RAIL1 { get { return Res.RC.GetStr(@"HAND_RAIL1"); } }
    public static string HANDLE_SIZE { get { return Res.RC.GetStr(@"HANDLE_SIZE"); } }
    public static string HARDWOOD { get { return Res.RC.GetStr(@"HARDWOOD"); } }
    public static string HARDWOOD_HIGH_GRADE { get { return Res.RC.GetStr(@"HARDWOOD_HIGH_GRADE"); } }
    public static string HARDWOOD_STAIN_GRADE { get { return Res.RC.GetStr(@"HARDWOOD_STAIN_GRADE"); } }
    public static string HEATING_UNIT { get { return Res.RC.GetStr(@"HEATING_UNIT"); } }
    public static string HEIGHT { get { return Res.RC.GetStr(@"HEIGHT"); } }
    public static string HEIGHT1 { get { return Res.RC.GetStr(@"HEIGHT1"); } }
    public static string HELP { get { return Res.RC.GetStr(@"HELP"); } }
    public static string HH { get { return Res.RC.GetStr(@"HH"); } }
    public static string HIDE_ADVANCED { get { return Res.RC.GetStr(@"HIDE_ADVANCED"); } }
    public static string HIDE_DIMENSION_LINES { get { return Res.RC.GetStr(@"HIDE_DIMENSION_LINES"); } }
    public static string HIGH_DETAIL { get { return Res.RC.GetStr(@"HIGH_DETAIL"); } }
    public static string HIGHEST_RIDGE { get { return Res.RC.GetStr(@"HIGHEST_RIDGE"); } }
    public static string HIP_RIDGE { get { return Res.RC.GetStr(@"HIP_RIDGE"); } }
    /// <summary>
    /// The index is fixed inside each key, and no member of this class takes a number. Code that
    /// picks a name by index must choose among these three properties itself; for example, index 2
    /// means reading HIP_TYPE_UI_NAMES_2.
    /// </summary>
    public static string HIP_TYPE_UI_NAMES_0 { get { return Res.RC.GetStr(@"HIP_TYPE_UI_NAMES_0"); } }
    public static string HIP_TYPE_UI_NAMES_1 { get { return Res.RC.GetStr(@"HIP_TYPE_UI_NAMES_1"); } }
    public static string HIP_TYPE_UI_NAMES_2 { get { return Res.RC.GetStr(@"HIP_TYPE_UI_NAMES_2"); } }
    public static string HIP_VALLEY_RAFTERS { get { return Res.RC.GetStr(@"HIP_VALLEY_RAFTERS"); } }
    public static string HIP_WIDTH_LABEL { get { return Res.RC.GetStr(@"HIP_WIDTH_LABEL"); } }
    public static string HOLE { get { return Res.RC.GetStr(@"HOLE"); } }
    public static string HOLE_INSET_FRAMING { get { return Res.RC.GetStr(@"HOLE_INSET_FRAMING"); } }
    public static string HORIZONTAL_SPACING { get { return Res.RC.GetStr(@"HORIZONTAL_SPACING"); } }
    public static string HUE_COLON { get { return Res.RC.GetStr(@"HUE_COLON"); } }
    public static string HVAC_DEFAULTS { get { return Res.RC.GetStr(@"HVAC_DEFAULTS"); } }
    public static string HVAC_PREFERENCES { get { return Res.RC.GetStr(@"HVAC_PREFERENCES"); } }
    /// <summary>
    /// This is the base key of a family whose variants add '+', '&lt;' or '&gt;' suffixes. Those
    /// characters are illegal in C# identifiers, so the property names spell the suffixes out as
    /// words.
    /// </summary>
    public static string HVCAC { get { return Res.RC.GetStr(@"HVCAC"); } }
    /// <summary>
    /// Each '+' in the key becomes PLUS in the name, so the key "HVCAC++" is read through
    /// HVCACPLUSPLUS on the next line.
    /// </summary>
    public static string HVCACPLUS { get { return Res.RC.GetStr(@"HVCAC+"); } }
    public static string HVCACPLUSPLUS { get { return Res.RC.GetStr(@"HVCAC++"); } }
    /// <summary>
    /// In these names GT stands for the '&lt;' character in the key, so HVCACGT reads "HVCAC&lt;".
    /// When adding a variant, copy the key from the string table rather than deriving it from the
    /// property name.
    /// </summary>
    public static string HVCACGT { get { return Res.RC.GetStr(@"HVCAC<"); } }
    public static string HVCACGTPLUS { get { return Res.RC.GetStr(@"HVCAC<+"); } }
    public static string HVCACGTPLUSPLUS { get { return Res.RC.GetStr(@"HVCAC<++"); } }
    /// <summary>
    /// LT stands for the '&gt;' character in the key, so HVCACLT reads "HVCAC&gt;", which is the
    /// reverse of what the letters might suggest.
    /// </summary>
    public static string HVCACLT { get { return Res.RC.GetStr(@"HVCAC>"); } }
    public static string HVCACLTPLUS { get { return Res.RC.GetStr(@"HVCAC>+"); } }
    public static string HVCACLTPLUSPLUS { get { return Res.RC.GetStr(@"HVCAC>++"); } }
    /// <summary>
    /// Suffix words appear in the same order as the key's characters: in HVCACLTLTPLUS each '&gt;'
    /// becomes LT and then '+' becomes PLUS, giving the key "HVCAC&gt;&gt;+".
    /// </summary>
    public static string HVCACLTLT { get { return Res.RC.GetStr(@"HVCAC>>"); } }
    public static string HVCACLTLTPLUS { get { return Res.RC.GetStr(@"HVCAC>>+"); } }
    public static string HVCACLTLTPLUSPLUS { get { return Res.RC.GetStr(@"HVCAC>>++"); } }
    /// <summary>
    /// Purely numeric suffixes are legal in identifiers, so these keys equal their names; HVCAC10
    /// reads "HVCAC10".
    /// </summary>
    public static string HVCAC10 { get { return Res.RC.GetStr(@"HVCAC10"); } }
    public static string HVCAC15 { get { return Res.RC.GetStr(@"HVCAC15"); } }
    public static string HVCAC2 { get { return Res.RC.GetStr(@"HVCAC2"); } }
    public static string HVCAC20 { get { return Res.RC.GetStr(@"HVCAC20"); } }
    public static string HVCAC5 { get { return Res.RC.GetStr(@"HVCAC5"); } }
    public static string HVCAC8 { get { return Res.RC.GetStr(@"HVCAC8"); } }
    /// <summary>
    /// A digit followed by a plus maps as digit then PLUS, so HVCACCN2PLUS reads "HVCACCN2+" and
    /// HVCACCN2PLUSPLUS reads "HVCACCN2++".
    /// </summary>
    public static string HVCACCN2PLUS { get { return Res.RC.GetStr(@"HVCACCN2+"); } }
    public static string HVCACCN2PLUSPLUS { get { return Res.RC.GetStr(@"HVCACCN2++"); } }
    public static string HVCACCN3PLUS { get { return Res.RC.GetStr(@"HVCACCN3+"); } }
    public static string HVCACCN3PLUSPLUS { get { return Res.RC.GetStr(@"HVCACCN3++"); } }
    public static string HVCACCN4PLUS { get { return Res.RC.GetStr(@"HVCACCN4+"); } }
    public static string HVCACCN4PLUSPLUS { get { return Res.RC.GetStr(@"HVCACCN4++"); } }
    public static string HVCACCN5PLUS { get { return Res.RC.GetStr(@"HVCACCN5+"); } }
    public static string HVCACCN5PLUSPLUS { get { return Res.RC.GetStr(@"HVCACCN5++"); } }
    /// <summary>
    /// The HVCACCND variants follow the same mapping; for example, HVCACCNDLTLT reads
    /// "HVCACCND&gt;&gt;" and HVCACCNDGT reads "HVCACCND&lt;".
    /// </summary>
    public static string HVCACCND { get { return Res.RC.GetStr(@"HVCACCND"); } }
    public static string HVCACCNDGT { get { return Res.RC.GetStr(@"HVCACCND<"); } }
    public static string HVCACCNDLT { get { return Res.RC.GetStr(@"HVCACCND>"); } }
    public static string HVCACCNDLTLT { get { return Res.RC.GetStr(@"HVCACCND>>"); } }
    public static string HVCACM { get { return Res.RC.GetStr(@"HVCACM"); } }
    public static string HVCACTW { get { return Res.RC.GetStr(@"HVCACTW"); } }
    public static string HVCACTWGT { get { return Res.RC.GetStr(@"HVCACTW<"); } }
    public static string HVCACTWLT { get { return Res.RC.GetStr(@"HVCACTW>"); } }
    public static string HVCACTWLTLT { get { return Res.RC.GetStr(@"HVCACTW>>"); } }
    public static string HVCAH2 { get { return Res.RC.GetStr(@"HVCAH2"); } }
    public static string HVCAH3 { get { return Res.RC.GetStr(@"HVCAH3"); } }
    public static string HVCAH4 { get { return Res.RC.GetStr(@"HVCAH4"); } }
    public static string HVCAH5 { get { return Res.RC.GetStr(@"HVCAH5"); } }
    public static string HVCAHH2 { get { return Res.RC.GetStr(@"HVCAHH2"); } }
    public static string HVCAHH3 { get { return Res.RC.GetStr(@"HVCAHH3"); } }
    public static string HVCAHH4 { get { return Res.RC.GetStr(@"HVCAHH4"); } }
    public static string HVCAHH5 { get { return Res.RC.GetStr(@"HVCAHH5"); } }
    public static string HVCDCTM { get { return Res.RC.GetStr(@"HVCDCTM"); } }
    public static string HVCDCTR { get { return Res.RC.GetStr(@"HVCDCTR"); } }
    public static string HVCDCTRM { get { return Res.RC.GetStr(@"HVCDCTRM"); } }
    /// <summary>
    /// HVCDCTRM and HVCDCTRMPLUS are distinct entries; the PLUS form reads "HVCDCTRM+" and shares
    /// no text with the plain key unless the table makes it so.
    /// </summary>
    public static string HVCDCTRMPLUS { get { return Res.RC.GetStr(@"HVCDCTRM+"); } }
    public static string HVCDRNL { get { return Res.RC.GetStr(@"HVCDRNL"); } }
    public static string HVCDVENT { get { return Res.RC.GetStr(@"HVCDVENT"); } }
    public static string HVCEC { get { return Res.RC.GetStr(@"HVCEC"); } }
    /// <summary>
    /// The HVCEC family repeats the GT/LT convention: HVCECGT reads "HVCEC&lt;" and HVCECLTLT reads
    /// "HVCEC&gt;&gt;".
    /// </summary>
    public static string HVCECGT { get { return Res.RC.GetStr(@"HVCEC<"); } }
    public static string HVCECLT { get { return Res.RC.GetStr(@"HVCEC>"); } }
    public static string HVCECLTLT { get { return Res.RC.GetStr(@"HVCEC>>"); } }
    public static string HVCECCON { get { return Res.RC.GetStr(@"HVCECCON"); } }
    public static string HVCFRFA { get { return Res.RC.GetStr(@"HVCFRFA"); } }
    public static string HVCFRFAGT { get { return Res.RC.GetStr(@"HVCFRFA<"); } }
    public static string HVCFRFALT { get { return Res.RC.GetStr(@"HVCFRFA>"); } }
    public static string HVCFRFALTLT { get { return Res.RC.GetStr(@"HVCFRFA>>"); } }
    /// <summary>
    /// The extra H belongs to the base key, so HVCFRFAHLT reads "HVCFRFAH&gt;"; it is not HVCFRFA
    /// with an H suffix added.
    /// </summary>
    public static string HVCFRFAH { get { return Res.RC.GetStr(@"HVCFRFAH"); } }
    public static string HVCFRFAHGT { get { return Res.RC.GetStr(@"HVCFRFAH<"); } }
    public static string HVCFRFAHLT { get { return Res.RC.GetStr(@"HVCFRFAH>"); } }
    public static string HVCFRFAHLTLT { get { return Res.RC.GetStr(@"HVCFRFAH>>"); } }
    public static string HVCFRHZ { get { return Res.RC.GetStr(@"HVCFRHZ"); } }
    /// <summary>
    /// HVCFRHZLT reads "HVCFRHZ&gt;" and HVCFRHZLTLT reads "HVCFRHZ&gt;&gt;", following the same
    /// LT-for-'&gt;' rule.
    /// </summary>
    public static string HVCFRHZLT { get { return Res.RC.GetStr(@"HVCFRHZ>"); } }
    public static string HVCFRHZLTLT { get { return Res.RC.GetStr(@"HVCFRHZ>>"); } }
    public static string HVCFRHZH { get { return Res.RC.GetStr(@"HVCFRHZH"); } }
    public static string HVCFRHZHLT { get { return Res.RC.GetStr(@"HVCFRHZH>"); } }
    public static string HVCFRHZHLTLT { get { return Res.RC.GetStr(@"HVCFRHZH>>"); } }
    public static string HVCFRM { get { return Res.RC.GetStr(@"HVCFRM"); } }
    public static string HVCFRMPLUS { get { return Res.RC.GetStr(@"HVCFRM+"); } }
    public static string HVCFRMLT { get { return Res.RC.GetStr(@"HVCFRM>"); } }
    /// <summary>
    /// LT comes before PLUS here because '&gt;' comes before '+' in the key, so this reads
    /// "HVCFRM&gt;+".
    /// </summary>
    public static string HVCFRMLTPLUS { get { return Res.RC.GetStr(@"HVCFRM>+"); } }
    public static string HVCFRW { get { return Res.RC.GetStr(@"HVCFRW"); } }
    public static string HVCHC10 { get { return Res.RC.GetStr(@"HVCHC10"); } }
    public static string HVCHC2 { get { return Res.RC.GetStr(@"HVCHC2"); } }
    public static string HVCHC20 { get { return Res.RC.GetStr(@"HVCHC20"); } }
    public static string HVCHC5 { get { return Res.RC.GetStr(@"HVCHC5"); } }
    public static string HVCHMF { get { return Res.RC.GetStr(@"HVCHMF"); } }
    /// <summary>
    /// HVCHMFGT reads "HVCHMF&lt;", and the LT forms read "HVCHMF&gt;" and "HVCHMF&gt;&gt;".
    /// </summary>
    public static string HVCHMFGT { get { return Res.RC.GetStr(@"HVCHMF<"); } }
    public static string HVCHMFLT { get { return Res.RC.GetStr(@"HVCHMF>"); } }
    public static string HVCHMFLTLT { get { return Res.RC.GetStr(@"HVCHMF>>"); } }
    public static string HVCHPC2 { get { return Res.RC.GetStr(@"HVCHPC2"); } }
    /// <summary>
    /// HVCHPC2PLUS reads "HVCHPC2+". Each HVCHPC digit group below repeats the plain, PLUS and
    /// PLUSPLUS pattern with its own digit.
    /// </summary>
    public static string HVCHPC2PLUS { get { return Res.RC.GetStr(@"HVCHPC2+"); } }
    public static string HVCHPC2PLUSPLUS { get { return Res.RC.GetStr(@"HVCHPC2++"); } }
    public static string HVCHPC3 { get { return Res.RC.GetStr(@"HVCHPC3"); } }
    public static string HVCHPC3PLUS { get { return Res.RC.GetStr(@"HVCHPC3+"); } }
    public static string HVCHPC3PLUSPLUS { get { return Res.RC.GetStr(@"HVCHPC3++"); } }
    public static string HVCHPC4 { get { return Res.RC.GetStr(@"HVCHPC4"); } }
    public static string HVCHPC4PLUS { get { return Res.RC.GetStr(@"HVCHPC4+"); } }
    public static string HVCHPC4PLUSPLUS { get { return Res.RC.GetStr(@"HVCHPC4++"); } }
    public static string HVCHPC5 { get { return Res.RC.GetStr(@"HVCHPC5"); } }
    public static string HVCHPC5PLUS { get { return Res.RC.GetStr(@"HVCHPC5+"); } }
    public static string HVCHPC5PLUSPLUS { get { return Res.RC.GetStr(@"HVCHPC5++"); } }
    public static string HVCHPR10 { get { return Res.RC.GetStr(@"HVCHPR10"); } }
    public static string HVCHPR15 { get { return Res.RC.GetStr(@"HVCHPR15"); } }
    public static string HVCHPR20 { get { return Res.RC.GetStr(@"HVCHPR20"); } }
    public static string HVCHPR8 { get { return Res.RC.GetStr(@"HVCHPR8"); } }
    public static string HVCHPW2 { get { return Res.RC.GetStr(@"HVCHPW2"); } }
    public static string HVCHPW3 { get { return Res.RC.GetStr(@"HVCHPW3"); } }
    public static string HVCHPW4 { get { return Res.RC.GetStr(@"HVCHPW4"); } }
    public static string HVCHPW5 { get { return Res.RC.GetStr(@"HVCHPW5"); } }
    public static string HVCPAN { get { return Res.RC.GetStr(@"HVCPAN"); } }
    public static string HVCRADF { get { return Res.RC.GetStr(@"HVCRADF"); } }
    public static string HVCTS { get { return Res.RC.GetStr(@"HVCTS"); } }
    /// <summary>
    /// A trailing underscore stands for '-' in this key, so HVCTS_ reads "HVCTS-". Elsewhere an
    /// underscore in a name maps to a literal underscore, as in ID_DELIM, so the name alone does
    /// not tell which character the key holds.
    /// </summary>
    public static string HVCTS_ { get { return Res.RC.GetStr(@"HVCTS-"); } }
    /// <summary>
    /// HVCTSPLUS reads "HVCTS+", a different entry from the "HVCTS-" read on the line above.
    /// </summary>
    public static string HVCTSPLUS { get { return Res.RC.GetStr(@"HVCTS+"); } }
    public static string HVCTSPLUSPLUS { get { return Res.RC.GetStr(@"HVCTS++"); } }
    public static string HVCTSZ { get { return Res.RC.GetStr(@"HVCTSZ"); } }
    public static string HVCWACM { get { return Res.RC.GetStr(@"HVCWACM"); } }
    public static string HVCWINE { get { return Res.RC.GetStr(@"HVCWINE"); } }
    public static string HVCWINELT { get { return Res.RC.GetStr(@"HVCWINE>"); } }
    public static string I { get { return Res.RC.GetStr(@"I"); } }
    public static string ICE_WATER_BARRIER { get { return Res.RC.GetStr(@"ICE_WATER_BARRIER"); } }
    public static string ID_DELIM { get { return Res.RC.GetStr(@"ID_DELIM"); } }
    /// <summary>
    /// From here the IDS_ keys include the IDS_ prefix exactly as written in the property names.
    /// </summary>
    public static string IDS_ALL_LEVELS { get { return Res.RC.GetStr(@"IDS_ALL_LEVELS"); } }
    public static string IDS_AUTO_UNDERLAY { get { return Res.RC.GetStr(@"IDS_AUTO_UNDERLAY"); } }
    public static string IDS_CANNOT_ADD_TO_GROUPING { get { return Res.RC.GetStr(@"IDS_CANNOT_ADD_TO_GROUPING"); } }
    public static string IDS_CANT_CREATE_SAME_SLOPES { get { return Res.RC.GetStr(@"IDS_CANT_CREATE_SAME_SLOPES"); } }
    public static string IDS_COMBINE_WILL_ORPHAN_SUBGROUPS { get { return Res.RC.GetStr(@"IDS_COMBINE_WILL_ORPHAN_SUBGROUPS"); } }
    /// <summary>
    /// The key is an ordinary string, so the compiler does not check it against the string table. A
    /// typo in one of these long literals still builds, and GetStr receives the misspelled key.
    /// </summary>
    public static string IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED { get { return Res.RC.GetStr(@"IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED"); } }
    public static string IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED { get { return Res.RC.GetStr(@"IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED"); } }
    public static string IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED { get { return Res.RC.GetStr(@"IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED"); } }
    public static string IDS_INVALID_RAFTER_LENGTHS { get { return Res.RC.GetStr(@"IDS_INVALID_RAFTER_LENGTHS"); } }
    public static string IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED { get { return Res.RC.GetStr(@"IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED"); } }
    public static string IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED { get { return Res.RC.GetStr(@"IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED"); } }
    public static string IDS_LOWER_RIDGE_PAST_MIDPOINT { get { return Res.RC.GetStr(@"IDS_LOWER_RIDGE_PAST_MIDPOINT"); } }
    public static string IDS_NAME_NOT_IN_GRP_CODE_LIST { get { return Res.RC.GetStr(@"IDS_NAME_NOT_IN_GRP_CODE_LIST"); } }
    public static string IDS_NAME_NOT_UNIQUE_IN_GROUPING { get { return Res.RC.GetStr(@"IDS_NAME_NOT_UNIQUE_IN_GROUPING"); } }
    public static string IDS_NAME_NOT_UNIQUE_IN_ROOM { get { return Res.RC.GetStr(@"IDS_NAME_NOT_UNIQUE_IN_ROOM"); } }
    public static string IDS_NAME_NOT_VALID_IN_ROOM { get { return Res.RC.GetStr(@"IDS_NAME_NOT_VALID_IN_ROOM"); } }
    public static string IDS_NAME_TOO_LONG { get { return Res.RC.GetStr(@"IDS_NAME_TOO_LONG"); } }
    public static string IDS_NEGATIVE_BARREL_ROOF_SLOPE { get { return Res.RC.GetStr(@"IDS_NEGATIVE_BARREL_ROOF_SLOPE"); } }
    public static string IDS_NEGATIVE_HEIGHT { get { return Res.RC.GetStr(@"IDS_NEGATIVE_HEIGHT"); } }
    public static string IDS_NEGATIVE_ROOF_SLOPE { get { return Res.RC.GetStr(@"IDS_NEGATIVE_ROOF_SLOPE"); } }
    public static string IDS_OBJECT_NAME_IS_MAIN { get { return Res.RC.GetStr(@"IDS_OBJECT_NAME_IS_MAIN"); } }
    public static string IDS_RIDGE_DIST_EXCEEDS_WIDTH { get { return Res.RC.GetStr(@"IDS_RIDGE_DIST_EXCEEDS_WIDTH"); } }
    public static string IDS_ROOF_WIDTH_TOO_SMALL { get { return Res.RC.GetStr(@"IDS_ROOF_WIDTH_TOO_SMALL"); } }
    public static string IDS_SEPARATE_BEFORE_COMBINE { get { return Res.RC.GetStr(@"IDS_SEPARATE_BEFORE_COMBINE"); } }
    public static string IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER { get { return Res.RC.GetStr(@"IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER"); } }
    public static string IDS_TEXT_CANT_BE_EMPTY { get { return Res.RC.GetStr(@"IDS_TEXT_CANT_BE_EMPTY"); } }
    public static string IDS_TEXT_INVALID_CHARS { get { return Res.RC.GetStr(@"IDS_TEXT_INVALID_CHARS"); } }
    public static string IDS_TEXT_TOO_LONG { get { return Res.RC.GetStr(@"IDS_TEXT_TOO_LONG"); } }
    public static string IDS_TEXT_TOO_SHORT { get { return Res.RC.GetStr(@"IDS_TEXT_TOO_SHORT"); } }
    public static string IDS_TIP_CAMERA_VIEW { get { return Res.RC.GetStr(@"IDS_TIP_CAMERA_VIEW"); } }
    public static string IDS_TIP_ELEVATION_VIEW { get { return Res.RC.GetStr(@"IDS_TIP_ELEVATION_VIEW"); } }
    public static string IDS_TIP_PLAN_VIEW { get { return Res.RC.GetStr(@"IDS_TIP_PLAN_VIEW"); } }
    public static string IDS_UNLOCK_ROOF_SPAN { get { return Res.RC.GetStr(@"IDS_UNLOCK_ROOF_SPAN"); } }
    public static string IDS_WORKING_VIEW { get { return Res.RC.GetStr(@"IDS_WORKING_VIEW"); } }
    /// <summary>
    /// IMAGE and IMAGE_BROWSE read two unrelated keys; the shared prefix creates no link between
    /// them in this code.
    /// </summary>
    public static string IMAGE { get { return Res.RC.GetStr(@"IMAGE"); } }
    public static string IMAGE_BROWSE { get { return Res.RC.GetStr(@"IMAGE_BROWSE"); } }
    /// <summary>
    /// The IMAGE_BTN_TEXT_ keys and the IMAGE_BTN_TIP_ keys that follow are looked up separately,
    /// so a button's text and its tip come from two entries.
    /// </summary>
    public static string IMAGE_BTN_TEXT_HAIL { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_HAIL"); } }
    public static string IMAGE_BTN_TEXT_MARK_REPLACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_MARK_REPLACE"); } }
    public static string IMAGE_BTN_TEXT_NEXT_FACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_NEXT_FACE"); } }
    public static string IMAGE_BTN_TEXT_NEXT_IMAGE { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_NEXT_IMAGE"); } }
    public static string IMAGE_BTN_TEXT_PREV_FACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_PREV_FACE"); } }
    public static string IMAGE_BTN_TEXT_PREV_IMAGE { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_PREV_IMAGE"); } }
    public static string IMAGE_BTN_TEXT_TEST_SQ { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_TEST_SQ"); } }
    public static string IMAGE_BTN_TEXT_WIND { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_WIND"); } }
    public static string IMAGE_BTN_TEXT_WIND_AREA { get { return Res.RC.GetStr(@"IMAGE_BTN_TEXT_WIND_AREA"); } }
    /// <summary>
    /// Each TIP key shares its suffix with a TEXT key above, so HAIL pairs IMAGE_BTN_TEXT_HAIL with
    /// IMAGE_BTN_TIP_HAIL. Renaming one side does not rename the other.
    /// </summary>
    public static string IMAGE_BTN_TIP_HAIL { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_HAIL"); } }
    public static string IMAGE_BTN_TIP_MARK_REPLACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_MARK_REPLACE"); } }
    public static string IMAGE_BTN_TIP_NEXT_FACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_NEXT_FACE"); } }
    public static string IMAGE_BTN_TIP_NEXT_IMAGE { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_NEXT_IMAGE"); } }
    public static string IMAGE_BTN_TIP_PREV_FACE { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_PREV_FACE"); } }
    /// <summary>
    /// This is the last property in this part of RS. A new entry goes above the closing brace,
    /// using the same getter form and a key copied exactly from the table.
    /// </summary>
    public static string IMAGE_BTN_TIP_PREV_IMAGE { get { return Res.RC.GetStr(@"IMAGE_BTN_TIP_PREV_IMAGE"); } }
  }
}
