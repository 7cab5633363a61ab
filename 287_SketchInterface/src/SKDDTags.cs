/*
 * Defines the string tags that name the takeoff algorithms and the framing properties stored on
 * price-list items, plus the helpers that interpret those tags. The static TagInfo table describes
 * each algorithm tag: its description, group, units, multi-length flag, related tags and required
 * properties. GetDDTagInfo searches that table and GetDDTagsInfo writes it out as comma-separated
 * text. The mapping methods turn a main takeoff tag into its companion labor, lag-bolt or hanger
 * tag, and AddNoneOption and AddAutoOption decide which selection lists get an extra NONE or AUTO
 * choice. The dimension readers locate a price-list item, find a PROP_FRAMING_* entry in its tag
 * string and parse it as an invariant-culture double, returning -1 when the item or tag cannot be
 * found or parsed. TagInfo is the only shared data, so the methods need no particular call order.
 */
using System;

namespace Sketch.Interface
{
    /// <summary>
    /// Every member is static. The tags are const, so C# copies their values into each compiled
    /// caller, and code that uses a tag must be rebuilt when its value changes. Every comparison
    /// against these tags, whether by == or by a string switch, is ordinal and case-sensitive.
    /// </summary>
    public static class SKDDTags
    {
        // dialogs in framing extension need to call this but it really should not be here

        // places public static const string tags, with group naming dependencies
        public const string TAG_DEFAULTS = "SKDEFAULTS";

        // properity tags that are used
        public const string PROP_FRAMING_DEPTH             = "SKFRDEP";
        /// <summary>
        /// Depth, width and length are the tag names that GetItemDepth, GetItemWidth and
        /// GetItemLength look for inside an item's tag string. TagInfo lists them as the required
        /// attributes of many framing, deck and roof entries.
        /// </summary>
        public const string PROP_FRAMING_WIDTH             = "SKFRWD";
        public const string PROP_FRAMING_LENGTH            = "SKFRLN";
        /// <summary>
        /// TagInfo lists OC spacing and load bearing as required attributes of the framed wall
        /// labor and arc wall labor entries. The roof wall labor entry lists OC spacing only.
        /// </summary>
        public const string PROP_FRAMING_OC_SPACING        = "SKFROCS";
        public const string PROP_FRAMING_LOAD_BEARING      = "SKFRLDB";
        public const string PROP_FRAMING_PURCHASEABLE_MIN_LEN = "SKFRPML";
        public const string PROP_FRAMING_PURCHASEABLE_MAX_LEN = "SKFRPXL";
        public const string PROP_FRAMING_PURCHASEABLE_INC_LEN = "SKFRPIL";


        // Source values
        public const string NONE_OPTION = "NONE_OPTION";
        /// <summary>
        /// These are choice values, not algorithm tags, and they carry no SKDD prefix.
        /// AddNoneOption and AddAutoOption only report whether a list qualifies for NONE or AUTO;
        /// they do not insert these strings themselves.
        /// </summary>
        public const string MULT_SELECTED = "MULT_SELECTED";
        public const string AUTO_OPTION = "AUTO_OPTION";

        // flooring data dwg algorithm tags
        public const string ALG_CASTBEAM_BEAMBLOCK = "SKDDCBBB";
        /// <summary>
        /// All six cast beam tags sit in the "Flooring - Cast Beam/Block" group, are measured in
        /// SF, and are eligible for a NONE choice in AddNoneOption.
        /// </summary>
        public const string ALG_CASTBEAM_INSULATION = "SKDDCBI";
        public const string ALG_CASTBEAM_SLAB = "SKDDCBS";
        public const string ALG_CASTBEAM_REINFORCE = "SKDDCBR";
        public const string ALG_CASTBEAM_REINFORCE_MESH = "SKDDCBRM";
        public const string ALG_CASTBEAM_FLOOR_SCREED = "SKDDCBFS";
        // new tags
        public const string ALG_CAVITY_BLOCK = "SKDDCB";
        public const string ALG_CAVITY_INSULATION = "SKDDCI";
        public const string ALG_CAVITY_BRICKFACING = "SKDDCBF";
        //
        public const string ALG_JBAR_LENGTH = "SKDDJBL";
        public const string ALG_FOOTING_REBAR_SIZE = "SKDDFRS";
        public const string ALG_CONCRETE_FOOTING = "SKDDCF";
        public const string ALG_CONCRETE_FOUNDATION = "SKDDCFD";
        public const string ALG_CONCRETE_SLAB = "SKDDCS";
        //stud wallst otegst
        public const string ALG_WALL_BLOCK = "SKDDWB";
        public const string ALG_WALL_REBAR_SIZE = "SKDDWRS";
        public const string ALG_WALL_STUDS = "SKDDWS";
        /// <summary>
        /// GetLaborTag returns ALG_WALL_LABOR for ALG_WALL_STUDS. TagInfo lists ALG_WALL_ARC_LABOR
        /// as related to the studs, but no mapping method here returns it.
        /// </summary>
        public const string ALG_WALL_LABOR = "SKDDWS_LBR";
        public const string ALG_WALL_ARC_LABOR = "SKDDWS_ARC_LBR";
        public const string ALG_WALL_LUMBER_INTERNAL = "SKDDWS_WL";
        public const string ALG_WALL_HEADER = "SKDDWH";
        public const string ALG_WALL_SHEATHING = "SKDDWSG";
        //metal stud takeoff	
        public const string ALG_WALL_METAL_STUD = "SKDDMS";
        public const string ALG_WALL_HEAD_TRACK = "SKDDMSHT";
        public const string ALG_WALL_FLOOR_TRACK = "SKDDMSFT";
        public const string ALG_WALL_METAL_STUD_LABOR = "SKDDMS_LBR";
        //lining (FC)
        public const string ALG_WALL_LINING_BOARD = "SKDDWLB";
        //  Lining finishes (FI)	
        public const string ALG_WALL_LINING_FINISH = "SKDDWLF";
        // mesonry finish
        public const string ALG_MASONRY_FINISH = "SKDDMF";
        //floor joist floor sheathing
        public const string ALG_JOISTS = "SKDDJST";
        public const string ALG_RIM_BOARDS = "SKDDRB";
        //new algo
        public const string ALG_FLOOR_SHEATHING = "SKDDFSG";
        /// <summary>
        /// ALG_FLOOR_SHEATHING and ALG_FOUNDATION_SILL_PLATE are NONE-eligible, while
        /// ALG_FRAMING_HOLES and ALG_FLOORING_REBAR_SIZE are not.
        /// </summary>
        public const string ALG_FRAMING_HOLES = "SKDDFAH";
        public const string ALG_FOUNDATION_SILL_PLATE = "SKDDFSP";
        public const string ALG_FLOORING_REBAR_SIZE = "SKDDFLRS";
        /// <summary>
        /// GetLaborTag maps roof wall studs to ALG_ROOF_WALL_LABOR. Roof wall sheathing is
        /// NONE-eligible, but the roof wall studs tag itself is not.
        /// </summary>
        public const string ALG_ROOF_WALL_STUDS = "SKDDRWS";
        public const string ALG_ROOF_WALL_LABOR = "SKDDRWS_LBR";
        public const string ALG_ROOF_WALL_SHEATHING = "SKDDRWSG";
        public const string ALG_ROOF_SHEATHING = "SKDDRSG";
        /// <summary>
        /// Common rafters, ridge, hip rafters, collar tie and rough fascia each carry three labor
        /// tags. Each labor tag is the main tag followed by _LBR, _LBRGT4 or _LBRGT9, and
        /// GetRoofLaborTag chooses among them, not GetLaborTag.
        /// </summary>
        public const string ALG_COMMON_RAFTERS = "SKDDCR";
        public const string ALG_COMMON_RAFTERS_LABOR = "SKDDCR_LBR";
        /// <summary>
        /// RoofLaborType selects the GT4 and GT9 variants. TagInfo describes them as labor for
        /// slopes above 4 and above 9.
        /// </summary>
        public const string ALG_COMMON_RAFTERS_LABORGT4 = "SKDDCR_LBRGT4";
        public const string ALG_COMMON_RAFTERS_LABORGT9 = "SKDDCR_LBRGT9";
        public const string ALG_ROOF_RIDGE = "SKDDRR";
        public const string ALG_ROOF_RIDGE_LABOR = "SKDDRR_LBR";
        public const string ALG_ROOF_RIDGE_LABORGT4 = "SKDDRR_LBRGT4";
        public const string ALG_ROOF_RIDGE_LABORGT9 = "SKDDRR_LBRGT9";
        public const string ALG_HIP_RAFTERS = "SKDDHR";
        public const string ALG_HIP_RAFTERS_LABOR = "SKDDHR_LBR";
        public const string ALG_HIP_RAFTERS_LABORGT4 = "SKDDHR_LBRGT4";
        public const string ALG_HIP_RAFTERS_LABORGT9 = "SKDDHR_LBRGT9";
        public const string ALG_COLLAR_TIE = "SKDDCT";
        public const string ALG_COLLAR_TIE_LABOR = "SKDDCT_LBR";
        public const string ALG_COLLAR_TIE_LABORGT4 = "SKDDCT_LBRGT4";
        public const string ALG_COLLAR_TIE_LABORGT9 = "SKDDCT_LBRGT9";
        public const string ALG_ROUGH_FASCIA = "SKDDRF";
        public const string ALG_ROUGH_FASCIA_LABOR = "SKDDRF_LBR";
        public const string ALG_ROUGH_FASCIA_LABORGT4 = "SKDDRF_LBRGT4";
        public const string ALG_ROUGH_FASCIA_LABORGT9 = "SKDDRF_LBRGT9";
        /// <summary>
        /// The four truss tags appear in TagInfo under "Roof - Framed" in LF. They have no labor
        /// mapping here and are not NONE-eligible.
        /// </summary>
        public const string ALG_TRUSS_SLOPE = "SKDDTS";
        public const string ALG_TRUSS_GIRDER_SLOPE = "SKDDTGS";
        public const string ALG_TRUSS_MONO_SLOPE = "SKDDTMS";
        public const string ALG_TRUSS_OVERBUILD_SLOPE = "SKDDTOS";
        //metal stud takeoff	
        public const string ALG_ROOF_WALL_METAL_STUD       = "SKDDRMS";
        public const string ALG_ROOF_WALL_HEAD_TRACK       = "SKDDRMSHT";
        public const string ALG_ROOF_WALL_FLOOR_TRACK      = "SKDDRMSFT";
        public const string ALG_ROOF_WALL_METAL_STUD_LABOR = "SKDDRMS_LBR";

        /// <summary>
        /// Every stair tag except ALG_BALUSTER_LABOR is NONE-eligible in AddNoneOption, and TagInfo
        /// files all of them under the "Stairs" group.
        /// </summary>
        public const string ALG_STAIR_STRINGER = "SKDDSS";
        public const string ALG_STAIR_RISER = "SKDDSR";
        public const string ALG_STAIR_ROUGH_RISER = "SKDDSRR";
        public const string ALG_STAIR_FINISHED_RISER = "SKDDSFR";
        public const string ALG_ROUGH_TREADS = "SKDDRT";
        public const string ALG_ROUGH_EXTERIOR_TREADS = "SKDDRET";
        public const string ALG_FINISHED_TREADS = "SKDDFT";
        public const string ALG_STARTING_STEP = "SKDDSST";
        public const string ALG_SKIRT_WALL = "SKDDSW";
        public const string ALG_SKIRT_OPEN = "SKDDSO";
        public const string ALG_STAIR_HANDRAIL = "SKDDSH";
        public const string ALG_EXTERIOR_STAIR_HANDRAIL = "SKDDESH";
        public const string ALG_STAIR_NEWELS = "SKDDSN";
        public const string ALG_EXTERIOR_STAIR_NEWELS = "SKDDESN";
        public const string ALG_NEWELS_POST_TO_POST = "SKDDNPTP";
        public const string ALG_NEWELS_OVER_THE_POST = "SKDDNOTP";
        public const string ALG_NEWELS_BOX = "SKDDNB";
        public const string ALG_STAIR_FITTINGS = "SKDDSF";
        public const string ALG_EXTERIOR_STAIR_FITTINGS = "SKDDESF";
        public const string ALG_STAIR_BALUSTERS = "SKDDSB";
        public const string ALG_EXTERIOR_STAIR_BALUSTERS = "SKDDESB";
        public const string ALG_STAIR_BALUSTERS_DOWEL = "SKDDSBD";
        public const string ALG_STAIR_BALUSTERS_METAL = "SKDDSBM";
        public const string ALG_STAIR_BALUSTERS_SQUARE = "SKDDSBS";
        public const string ALG_RAILING_SHOE = "SKDDSRS";
        public const string ALG_RAILING_WALL_CAP = "SKDDWC";
        public const string ALG_VOLUTE_TURNOUT = "SKDDVT";
        public const string ALG_RAILING_VOLUTE = "SKDDRV";
        public const string ALG_RAILING_TURNOUT = "SKDDRTT";
        public const string ALG_FALSE_CAP_TREADS = "SKDDFCT";
        public const string ALG_FALSE_CAP_TREADS_NO_RETURN = "SKDDFCTNR";
        public const string ALG_FALSE_CAP_TREADS_WITH_RETURN = "SKDDFCTWR";
        //dd data required for stair settings stringer plan but not need for plan
        public const string ALG_BALUSTER_LABOR = "SKDDBL"; // for external stairs to allow different labor settings
        /// <summary>
        /// The fence tag forms its own "Fence" group in LF and is NONE-eligible.
        /// </summary>
        public const string ALG_FENCE = "SKDDFNC";

        /// <summary>
        /// Deck plank and deck joists are the only deck tags that GetLaborTag maps to a labor tag.
        /// Deck joists alone also have lag-bolt and hanger companions.
        /// </summary>
        public const string ALG_DECK_PLANK = "SKDDDP";
        public const string ALG_DECK_PLANK_LABOR = "SKDDDP_LBR";
        public const string ALG_DECK_JOISTS = "SKDDDJ";
        public const string ALG_DECK_JOISTS_LABOR = "SKDDDJ_LBR";
        /// <summary>
        /// GetDeckLagBoltTag and GetDeckJoistHangerTag return these two for ALG_DECK_JOISTS.
        /// TagInfo gives the hanger depth and width, but not length, as required attributes.
        /// </summary>
        public const string ALG_DECK_JOISTS_LAG = "SKDDDJ_LAG";
        public const string ALG_DECK_JOISTS_HNGR = "SKDDDJ_HNGR";
        public const string ALG_FACING_BOARD = "SKDDFB";
        public const string ALG_DECK_BEAMS = "SKDDDB";
        public const string ALG_DECK_RAIL_BALUSTERS = "SKDDDRB";
        public const string ALG_DECK_RAIL_CAP = "SKDDDRC";
        public const string ALG_DECK_SHOE_PLATE = "SKDDDSP";
        public const string ALG_DECK_HANDRAIL = "SKDDDH";
        public const string ALG_DECK_RAIL_POST = "SKDDDRP";
        public const string ALG_DECK_FOOTING_POST = "SKDDDFP";
        public const string ALG_HANDRAIL_BALUSTER = "SKDDHRB";
        public const string ALG_HANDRAIL_CAP = "SKDDHRC";
        public const string ALG_HANDRAIL_SHOE = "SKDDHRS";
        public const string ALG_DECK_ANCHOR_4 = "SKDDDA4";
        public const string ALG_DECK_ANCHOR_6 = "SKDDDA6";
        public const string ALG_HANDRAIL_HANDRAIL = "SKDDHRH";

        /// <summary>
        /// Within the "Electrical" group, only the three lighting tags and the bathroom fan tag are
        /// NONE-eligible.
        /// </summary>
        public const string ALG_LIGHTING_GENERAL = "SKDDLG";
        public const string ALG_LIGHTING_BATHROOM = "SKDDLB";
        public const string ALG_LIGHTING_KITCHEN = "SKDDLK";
        public const string ALG_KITCHEN_GFI = "SKDDKGFI";
        public const string ALG_LAUNDRY_GFI = "SKDDLGFI";
        public const string ALG_BATHROOM_GFI = "SKDDBGFI";
        public const string ALG_KITCHEN_220 = "SKDDK220";
        public const string ALG_KITCHEN_ADDL_OUTLET = "SKDDKAO";
        public const string ALG_LAUNDRY_220 = "SKDDL220";
        public const string ALG_HALL_SWITCH = "SKDDHS";
        public const string ALG_BATHROOM_FAN = "SKDDBF";
        public const string ALG_APPLIANCE_CIRCUIT = "SKDDAC";
        public const string ALG_APPLIANCE_SWITCH = "SKDDAS";
        public const string ALG_FRIDGE_CIRCUIT = "SKDDFC "; // Fridge Receptacle ckt w/sng gfi breaker.

        /// <summary>
        /// These three also belong to the "Electrical" group in TagInfo, counted EA, and none of
        /// them is NONE-eligible.
        /// </summary>
        public const string ALG_BOX_WIRE_RUN = "SKDDBWR";
        public const string ALG_ELEC_OUTLETS = "SKDDEO";
        public const string ALG_ELEC_SWITCH = "SKDDES";
        /// <summary>
        /// The "Plumbing" group. Laundry floor drain, rough-in plumbing, dishwasher hookup and
        /// refrigerator water line are the plumbing tags left out of AddNoneOption.
        /// </summary>
        public const string ALG_BATHROOM_SINK = "SKDDBS";
        public const string ALG_BATHROOM_SINK_FAUCET = "SKDDBSF";
        public const string ALG_BATHROOM_TUB = "SKDDBT";
        public const string ALG_BATHROOM_TUB_FAUCET = "SKDDBTF";
        public const string ALG_BATHROOM_SHOWER = "SKDDBSH";
        public const string ALG_BATHROOM_SHOWER_FAUCET = "SKDDBSHF";
        public const string ALG_BATHROOM_TOILET = "SKDDBTL";
        public const string ALG_BATHROOM_TOILET_SEAT = "SKDDBTLS";
        public const string ALG_OPT_BATH_TUB = "SKDDOBT";
        public const string ALG_OPT_BATH_TUB_FAUCET = "SKDDOBTF";
        public const string ALG_OPT_BATH_SHOWER = "SKDDOBS";
        public const string ALG_OPT_BATH_SHOWER_FAUCET = "SKDDOBSF";
        public const string ALG_LAUNDRY_WASH_MAC_HOOK = "SKDDLWMH";
        public const string ALG_LAUNDRY_SINK = "SKDDLS";
        public const string ALG_LAUNDRY_FAUCET = "SKDDLF";
        public const string ALG_LAUNDRY_FLOOR_DRAIN = "SKDDLFD";
        public const string ALG_ROUGH_IN_PLUMBING = "SKDDRIP";
        public const string ALG_KITCHEN_SINK = "SKDDKS";
        public const string ALG_KITCHEN_FAUCET = "SKDDKF";
        public const string ALG_KITCHEN_DISPOSAL = "SKDDKD";
        public const string ALG_KITCHEN_DISHWASHER_HOOK = "SKDDKDH";
        public const string ALG_KITCHEN_REF_WATER_LINE = "SKDDKRWL";

        /// <summary>
        /// The four insulation tags are counted EA, and each one is NONE-eligible.
        /// </summary>
        public const string ALG_INSULATION_INTERIOR_WALL = "SKDDIIW";
        public const string ALG_INSULATION_EXTERIOR_WALL = "SKDDIEW";
        public const string ALG_INSULATION_CEILING = "SKDDIC";
        public const string ALG_INSULATION_FLOOR = "SKDDIF";

        /// <summary>
        /// All six HVAC tags are NONE-eligible and form the "HVAC" group in TagInfo.
        /// </summary>
        public const string ALG_HVAC_HEAT = "SKDDHH";
        public const string ALG_HVAC_COOL = "SKDDHC";
        public const string ALG_HVAC_DUCT = "SKDDHD";
        public const string ALG_HVAC_THERMOSTAT = "SKDDHT";
        public const string ALG_HVAC_DRYER_VENT = "SKDDHDV";
        public const string ALG_HVAC_ADDITIONAL_ITEM = "SKDDHAI";

        /// <summary>
        /// GetMultiLengthTag appends this suffix to a tag to build a per-length identifier.
        /// </summary>
        public const string POSTFIX_NAME_SK_MULTI_LENGTH_ID = "_MLID";

        /// <summary>
        /// Every ALG_ constant above starts with this prefix. The PROP_ tags and the option values
        /// do not.
        /// </summary>
        public const string SKDDTAG_PREFIX = "SKDD";
        /// <summary>
        /// Scans TagInfo from the start and returns the first entry whose TagName equals tag. If
        /// two entries ever shared a TagName, the later one could never be found. The scan covers
        /// over 150 entries, so its cost grows with the table.
        /// </summary>
        public static SKDDTagInfo GetDDTagInfo(string tag)
        {
            foreach (SKDDTagInfo tagInfo in TagInfo)
            {
                // String == is ordinal and case-sensitive, so "skddws" does not find the wall
                // studs entry.
                if (tagInfo.TagName == tag)
                {
                    return tagInfo;
                }
            }

            // No match, including a null tag, yields default(SKDDTagInfo). Callers must check for
            // that value, because no exception is raised.
            return default(SKDDTagInfo);
        }
        /// <summary>
        /// Builds a CSV-style dump of TagInfo: one header line, then one line per entry in table
        /// order. Fields are written without quoting, so descriptions and group names must stay
        /// free of commas to keep the seven columns aligned.
        /// </summary>
        public static string GetDDTagsInfo()
        {
            // The header names seven columns, and each row below must emit exactly seven fields in
            // the same order.
            string rs = "TAG,DESC,GROUP,UNITS,MLID,RELATED TAGS, OTHER REQUIRED TAGS\r\n";
            foreach (SKDDTagInfo info in TagInfo)
            {
                rs += info.TagName + ",";
                rs += info.TagDesc + ",";
                rs += info.GroupName + ",";
                // Arrays are joined with single spaces so a multi-valued field stays in one
                // column, and a null array becomes an empty field. For example, units { "EA", "LF"
                // } print as "EA LF".
                rs += info.UnitsAllowed == null ? "" : string.Join(" ", info.UnitsAllowed);
                rs += ",";
                // The MLID column reports the AllowMultiLength flag as YES or NO.
                rs += info.AllowMultiLength ? "YES" : "NO";
                rs += ",";
                // An entry with no related tags leaves this field empty, which produces two
                // adjacent commas in its row.
                rs += info.RelatedItemTags == null ? "" : string.Join(" ", info.RelatedItemTags);
                rs += ",";
                rs += info.RequiredAttributes == null ? "" : string.Join(" ", info.RequiredAttributes);
                // Rows end with CRLF like the header, and the last row does too, so the text ends
                // with a line break.
                rs += "\r\n";
            }

            return rs;
        }

        /// <summary>
        /// Appends _MLID without checking the tag against TagInfo or its AllowMultiLength flag. For
        /// example, GetMultiLengthTag(ALG_JOISTS) gives "SKDDJST_MLID".
        /// </summary>
        public static string GetMultiLengthTag(string tag)
        {
            // C# concatenation treats null as empty, so a null tag yields just "_MLID".
            return tag + POSTFIX_NAME_SK_MULTI_LENGTH_ID;
        }

        /// <summary>
        /// Only ALG_DECK_JOISTS has a lag-bolt companion, ALG_DECK_JOISTS_LAG.
        /// </summary>
        public static string GetDeckLagBoltTag(string mainTag)
        {
            switch (mainTag)
            {
                case ALG_DECK_JOISTS:
                    return ALG_DECK_JOISTS_LAG;
                default:
                    break;
            }

            // Any other tag returns null. A null mainTag lands here as well, because a string
            // switch sends null to its default.
            return null;
        }

        /// <summary>
        /// Only ALG_DECK_JOISTS maps to a hanger tag. Every other input, including null, falls
        /// through to return null.
        /// </summary>
        public static string GetDeckJoistHangerTag(string mainTag)
        {
            switch (mainTag)
            {
                case ALG_DECK_JOISTS:
                    return ALG_DECK_JOISTS_HNGR;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns the labor tag of the main takeoff
        /// </summary>
        /// <param name="mainTag"></param>
        /// <returns></returns>
        public static string GetLaborTag(string mainTag)
        {
            // Covers six main tags, and each result is the main tag followed by "_LBR": for
            // example, "SKDDDJ" gives "SKDDDJ_LBR". The results are spelled out case by case, not
            // built from the suffix.
            switch (mainTag)
            {
                case ALG_DECK_JOISTS:
                    {
                        return ALG_DECK_JOISTS_LABOR;
                    }
                case ALG_DECK_PLANK:
                    {
                        return ALG_DECK_PLANK_LABOR;
                    }
                // Wall studs map only to ALG_WALL_LABOR. ALG_WALL_ARC_LABOR is never produced
                // here.
                case ALG_WALL_STUDS:
                    {
                        return ALG_WALL_LABOR;
                    }
                case ALG_ROOF_WALL_STUDS:
                    {
                        return ALG_ROOF_WALL_LABOR;
                    }
                case ALG_WALL_METAL_STUD:
                    {
                        return ALG_WALL_METAL_STUD_LABOR;
                    }
                case ALG_ROOF_WALL_METAL_STUD:
                    {
                        return ALG_ROOF_WALL_METAL_STUD_LABOR;
                    }
                // The roof framing tags (rafters, ridge, hip, collar tie, fascia) are not handled
                // here and return null. Their labor tags come from GetRoofLaborTag.
                default:
                    break;

            }

            return null;
        }

        /// <summary>
        /// The caller chooses the slope band; nothing in this class derives it from a slope value.
        /// </summary>
        public enum RoofLaborType
        {
            /// <summary>
            /// SLOPE_LE4 selects the plain _LBR tag, SLOPE_GT4 the _LBRGT4 tag and SLOPE_GT9 the
            /// _LBRGT9 tag. An integer cast outside 0 to 2 hits the inner default and yields null.
            /// </summary>
            SLOPE_LE4 = 0,
            SLOPE_GT4 = 1,
            SLOPE_GT9 = 2,
        }

        /// <summary>
        /// Two-level lookup: the outer switch picks one of five roof main tags, and the inner
        /// switch picks the slope band. For example, (ALG_HIP_RAFTERS, SLOPE_GT4) returns
        /// "SKDDHR_LBRGT4".
        /// </summary>
        public static string GetRoofLaborTag(string mainTag, RoofLaborType laborType)
        {
            switch (mainTag)
            {
                case ALG_COMMON_RAFTERS:
                    {
                        // Every roof branch repeats this same three-way inner switch. Adding a new
                        // RoofLaborType value requires a new case in all five branches, or that
                        // value returns null.
                        switch (laborType)
                        {
                            case RoofLaborType.SLOPE_LE4:
                                {
                                    return ALG_COMMON_RAFTERS_LABOR;
                                }
                            case RoofLaborType.SLOPE_GT4:
                                {
                                    return ALG_COMMON_RAFTERS_LABORGT4;
                                }
                            case RoofLaborType.SLOPE_GT9:
                                {
                                    return ALG_COMMON_RAFTERS_LABORGT9;
                                }
                            default:
                                break;
                        }
                        // Reached only when laborType matched none of the three bands. Control
                        // leaves the outer switch and falls through to return null.
                        break;
                    }
                case ALG_ROOF_RIDGE:
                    {
                        switch (laborType)
                        {
                            case RoofLaborType.SLOPE_LE4:
                                {
                                    return ALG_ROOF_RIDGE_LABOR;
                                }
                            case RoofLaborType.SLOPE_GT4:
                                {
                                    return ALG_ROOF_RIDGE_LABORGT4;
                                }
                            case RoofLaborType.SLOPE_GT9:
                                {
                                    return ALG_ROOF_RIDGE_LABORGT9;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case ALG_HIP_RAFTERS:
                    {
                        switch (laborType)
                        {
                            case RoofLaborType.SLOPE_LE4:
                                {
                                    return ALG_HIP_RAFTERS_LABOR;
                                }
                            case RoofLaborType.SLOPE_GT4:
                                {
                                    return ALG_HIP_RAFTERS_LABORGT4;
                                }
                            case RoofLaborType.SLOPE_GT9:
                                {
                                    return ALG_HIP_RAFTERS_LABORGT9;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case ALG_COLLAR_TIE:
                    {
                        switch (laborType)
                        {
                            case RoofLaborType.SLOPE_LE4:
                                {
                                    return ALG_COLLAR_TIE_LABOR;
                                }
                            case RoofLaborType.SLOPE_GT4:
                                {
                                    return ALG_COLLAR_TIE_LABORGT4;
                                }
                            case RoofLaborType.SLOPE_GT9:
                                {
                                    return ALG_COLLAR_TIE_LABORGT9;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case ALG_ROUGH_FASCIA:
                    {
                        switch (laborType)
                        {
                            case RoofLaborType.SLOPE_LE4:
                                {
                                    return ALG_ROUGH_FASCIA_LABOR;
                                }
                            case RoofLaborType.SLOPE_GT4:
                                {
                                    return ALG_ROUGH_FASCIA_LABORGT4;
                                }
                            case RoofLaborType.SLOPE_GT9:
                                {
                                    return ALG_ROUGH_FASCIA_LABORGT9;
                                }
                            default:
                                break;
                        }
                        break;
                    }

                default:
                    break;

            }

            // Null for any non-roof main tag, for a null tag, or for an out-of-range laborType.
            return null;
        }

        /// <summary>
        /// True for exactly one list, ALG_WALL_STUDS, and for nothing else, including null.
        /// </summary>
        public static bool AddAutoOption(string listName)
        {
            return listName == ALG_WALL_STUDS;
        }

        /// <summary>
        /// True only for the tags listed below; everything else returns false. The labor tags,
        /// truss tags, footing tags, ALG_WALL_STUDS, roof wall studs and several electrical and
        /// plumbing tags are left out.
        /// </summary>
        public static bool AddNoneOption(string listName)
        {
            switch (listName)
            {
                case SKDDTags.ALG_JOISTS:
                case SKDDTags.ALG_RIM_BOARDS:
                case SKDDTags.ALG_FLOOR_SHEATHING:
                case SKDDTags.ALG_WALL_SHEATHING:
                case SKDDTags.ALG_ROOF_WALL_SHEATHING:
				case SKDDTags.ALG_ROOF_SHEATHING:
                case SKDDTags.ALG_ROUGH_FASCIA:
                case SKDDTags.ALG_COMMON_RAFTERS:
                case SKDDTags.ALG_ROOF_RIDGE:
                case SKDDTags.ALG_HIP_RAFTERS:
                case SKDDTags.ALG_COLLAR_TIE:
                case SKDDTags.ALG_FOUNDATION_SILL_PLATE:
                case SKDDTags.ALG_STAIR_STRINGER:
                case SKDDTags.ALG_STAIR_RISER:
                case SKDDTags.ALG_STAIR_ROUGH_RISER:
                case SKDDTags.ALG_STAIR_FINISHED_RISER:
                case SKDDTags.ALG_ROUGH_TREADS:
                case SKDDTags.ALG_ROUGH_EXTERIOR_TREADS:
                case SKDDTags.ALG_FINISHED_TREADS:
                case SKDDTags.ALG_STARTING_STEP:
                case SKDDTags.ALG_SKIRT_WALL:
                case SKDDTags.ALG_SKIRT_OPEN:
                case SKDDTags.ALG_HVAC_HEAT:
                case SKDDTags.ALG_HVAC_COOL:
                case SKDDTags.ALG_HVAC_DUCT:
                case SKDDTags.ALG_HVAC_THERMOSTAT:
                case SKDDTags.ALG_HVAC_DRYER_VENT:
                case SKDDTags.ALG_HVAC_ADDITIONAL_ITEM:
                case SKDDTags.ALG_LIGHTING_GENERAL:
                case SKDDTags.ALG_LIGHTING_BATHROOM:
                case SKDDTags.ALG_LIGHTING_KITCHEN:
                case SKDDTags.ALG_BATHROOM_FAN:
                case SKDDTags.ALG_BATHROOM_SINK:
                case SKDDTags.ALG_BATHROOM_SINK_FAUCET:
                case SKDDTags.ALG_BATHROOM_TUB:
                case SKDDTags.ALG_BATHROOM_TUB_FAUCET:
                case SKDDTags.ALG_BATHROOM_SHOWER:
                case SKDDTags.ALG_BATHROOM_SHOWER_FAUCET:
                case SKDDTags.ALG_BATHROOM_TOILET:
                case SKDDTags.ALG_BATHROOM_TOILET_SEAT:
                case SKDDTags.ALG_OPT_BATH_TUB:
                case SKDDTags.ALG_OPT_BATH_TUB_FAUCET:
                case SKDDTags.ALG_OPT_BATH_SHOWER:
                case SKDDTags.ALG_OPT_BATH_SHOWER_FAUCET:
                case SKDDTags.ALG_LAUNDRY_WASH_MAC_HOOK:
                case SKDDTags.ALG_LAUNDRY_SINK:
                case SKDDTags.ALG_LAUNDRY_FAUCET:
                case SKDDTags.ALG_KITCHEN_SINK:
                case SKDDTags.ALG_KITCHEN_FAUCET:
                case SKDDTags.ALG_KITCHEN_DISPOSAL:
                case SKDDTags.ALG_FENCE:
                case SKDDTags.ALG_STAIR_HANDRAIL:
                case SKDDTags.ALG_EXTERIOR_STAIR_HANDRAIL:
                case SKDDTags.ALG_STAIR_NEWELS:
                case SKDDTags.ALG_EXTERIOR_STAIR_NEWELS:
                case SKDDTags.ALG_NEWELS_POST_TO_POST:
                case SKDDTags.ALG_NEWELS_OVER_THE_POST:
                case SKDDTags.ALG_NEWELS_BOX:
                case SKDDTags.ALG_STAIR_FITTINGS:
                case SKDDTags.ALG_EXTERIOR_STAIR_FITTINGS:
                case SKDDTags.ALG_STAIR_BALUSTERS:
                case SKDDTags.ALG_EXTERIOR_STAIR_BALUSTERS:
                case SKDDTags.ALG_STAIR_BALUSTERS_DOWEL:
                case SKDDTags.ALG_STAIR_BALUSTERS_METAL:
                case SKDDTags.ALG_STAIR_BALUSTERS_SQUARE:
                case SKDDTags.ALG_RAILING_SHOE:
                case SKDDTags.ALG_RAILING_WALL_CAP:
                case SKDDTags.ALG_VOLUTE_TURNOUT:
                case SKDDTags.ALG_RAILING_VOLUTE:
                case SKDDTags.ALG_RAILING_TURNOUT:
                case SKDDTags.ALG_FALSE_CAP_TREADS:
                case SKDDTags.ALG_FALSE_CAP_TREADS_NO_RETURN:
                case SKDDTags.ALG_FALSE_CAP_TREADS_WITH_RETURN:
                case SKDDTags.ALG_HANDRAIL_BALUSTER:
                case SKDDTags.ALG_HANDRAIL_CAP:
                case SKDDTags.ALG_HANDRAIL_HANDRAIL:
                case SKDDTags.ALG_HANDRAIL_SHOE:
                case SKDDTags.ALG_DECK_PLANK:
                case SKDDTags.ALG_DECK_JOISTS:
                case SKDDTags.ALG_FACING_BOARD:
                case SKDDTags.ALG_DECK_BEAMS:
                case SKDDTags.ALG_DECK_RAIL_BALUSTERS:
                case SKDDTags.ALG_DECK_RAIL_CAP:
                case SKDDTags.ALG_DECK_SHOE_PLATE:
                case SKDDTags.ALG_DECK_HANDRAIL:
                case SKDDTags.ALG_DECK_RAIL_POST:
                case SKDDTags.ALG_DECK_FOOTING_POST:
                case SKDDTags.ALG_INSULATION_INTERIOR_WALL:
                case SKDDTags.ALG_INSULATION_EXTERIOR_WALL:
                case SKDDTags.ALG_INSULATION_CEILING:
                case SKDDTags.ALG_INSULATION_FLOOR:
                case SKDDTags.ALG_CASTBEAM_BEAMBLOCK:
                case SKDDTags.ALG_CASTBEAM_INSULATION:
                case SKDDTags.ALG_CASTBEAM_SLAB:
                case SKDDTags.ALG_CASTBEAM_REINFORCE:
                case SKDDTags.ALG_CASTBEAM_REINFORCE_MESH:
                case SKDDTags.ALG_CASTBEAM_FLOOR_SCREED:
                case SKDDTags.ALG_CAVITY_BLOCK:
                case SKDDTags.ALG_CAVITY_INSULATION:
                case SKDDTags.ALG_CAVITY_BRICKFACING:
                case SKDDTags.ALG_MASONRY_FINISH:
                case SKDDTags.ALG_WALL_LINING_BOARD:
                case SKDDTags.ALG_WALL_LINING_FINISH:
                case SKDDTags.ALG_WALL_HEAD_TRACK:
                case SKDDTags.ALG_WALL_FLOOR_TRACK:
                case SKDDTags.ALG_WALL_METAL_STUD:
                case SKDDTags.ALG_ROOF_WALL_HEAD_TRACK:
                case SKDDTags.ALG_ROOF_WALL_FLOOR_TRACK:
                case SKDDTags.ALG_ROOF_WALL_METAL_STUD:
                    {
                        // All listed cases share this single return. Adding a tag means adding
                        // another case label above, and C# rejects a label whose constant value
                        // repeats one already listed.
                        return true;
                    }

                default:
                    break;
            }

            // Unlisted tags and null fall here and get no NONE choice.
            return false;
        }



        // structure used at building
        public static SKDDTagInfo[] TagInfo = {
			     // castbeam Flooring	
                new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_BEAMBLOCK, "Cast beam beam block", "Flooring - Cast Beam/Block", new[] { "SF" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_INSULATION, "Cast beam insulation", "Flooring - Cast Beam/Block", new[] { "SF" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_SLAB, "Cast beam slab", "Flooring - Cast Beam/Block", new[] { "SF" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_REINFORCE, "Cast beam reinforce", "Flooring - Cast Beam/Block", new[] { "SF" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_REINFORCE_MESH, "Cast beam reinforce mesh", "Flooring - Cast Beam/Block", new[] { "SF" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_CASTBEAM_FLOOR_SCREED, "Cast beam floor screed", "Flooring - Cast Beam/Block", new[] { "SF" }, false),

			    // Flooring (cavity block) 	
			    new SKDDTagInfo(SKDDTags.ALG_CAVITY_BLOCK,       "Cavity LW Block", "Flooring - Cavity", new[] {"SF"}, false),
			    new SKDDTagInfo(SKDDTags.ALG_CAVITY_INSULATION,  "Cavity LW Block", "Flooring - Cavity", new[] {"SF"}, false),
			    new SKDDTagInfo(SKDDTags.ALG_CAVITY_BRICKFACING, "Cavity LW Block", "Flooring - Cavity", new[] {"SF"}, false),
                //footings
                new SKDDTagInfo(SKDDTags.ALG_CONCRETE_FOOTING, "JBar Length", "Footing", new[] { "CY" }, false),

			    // defined for footing below footing plan (footing base plan algo) 
                new SKDDTagInfo(SKDDTags.ALG_CONCRETE_FOUNDATION, "Footing Rebar Size", "Footing", new[] { "CY" }, false),
                // defined for below slab
                new SKDDTagInfo(SKDDTags.ALG_CONCRETE_SLAB, "Footing concreate", "Footing", new[] { "CY" }, false),
                new SKDDTagInfo(SKDDTags.ALG_JBAR_LENGTH, "Foundation concrete", "Footing", new[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_FOOTING_REBAR_SIZE, "Slab concreate", "Footing", new[] { "EA" }, false),

                // castbeam  wall block
			    new SKDDTagInfo(SKDDTags.ALG_WALL_BLOCK,        "Wall Block",     "Wall - Block", new[] {"SF"}, false),
			    new SKDDTagInfo(SKDDTags.ALG_WALL_REBAR_SIZE,   "Wall Rebar Size","Wall - Block", new[] {"LF"}, false),
                //Framed wall
                new SKDDTagInfo(SKDDTags.ALG_WALL_STUDS, "Wall Studs", "Wall - Framed", new[] { "EA" }, true, new[] { SKDDTags.ALG_WALL_LABOR, SKDDTags.ALG_WALL_ARC_LABOR }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_WALL_LABOR, "Wall Labor", "Wall - Framed", new[] { "SF" }, false, new[] { SKDDTags.ALG_WALL_STUDS, SKDDTags.ALG_WALL_ARC_LABOR }, new[] { PROP_FRAMING_LOAD_BEARING, PROP_FRAMING_OC_SPACING }),
                new SKDDTagInfo(SKDDTags.ALG_WALL_ARC_LABOR, "Arc Wall Labor", "Wall - Framed", new[] { "SF" }, false, new[] { SKDDTags.ALG_WALL_STUDS, SKDDTags.ALG_WALL_LABOR }, new[] { PROP_FRAMING_LOAD_BEARING, PROP_FRAMING_OC_SPACING }),
                new SKDDTagInfo(SKDDTags.ALG_WALL_LUMBER_INTERNAL, "Framer Wall Lumber (plates trimmers etc)", "Wall - Framed", new[] { "EA" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),

                //wall header
                new SKDDTagInfo(SKDDTags.ALG_WALL_HEADER, "Wall Header", "Wall - Framed", new[] { "EA" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),

                //Wall - Framed (Wall Sheathing)
                 new SKDDTagInfo(SKDDTags.ALG_WALL_SHEATHING, "Wall Sheathing", "Wall - Framed", new[] { "EA" }, false),

                //metal stud
                //(Studs,Head Track,Floor Track,Bridging,Labor)  	
                // The 3 metal studs are with id
                new SKDDTagInfo(SKDDTags.ALG_WALL_METAL_STUD,       "Wall Metal Stud",  "Wall - Metal Stud", new[] {"EA"}, true, new[] { SKDDTags.ALG_WALL_METAL_STUD_LABOR }, new[]{PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH}),
			    new SKDDTagInfo(SKDDTags.ALG_WALL_HEAD_TRACK,       "Wall Head Track",  "Wall - Metal Stud", new[] {"EA"}, true, null),
			    new SKDDTagInfo(SKDDTags.ALG_WALL_FLOOR_TRACK,      "Wall Floor Track", "Wall - Metal Stud", new[] {"EA"}, true, null),
			    new SKDDTagInfo(SKDDTags.ALG_WALL_METAL_STUD_LABOR, "Wall Metal Stud Labor",  "Wall - Metal Stud", new[] {"SF"}, false),

                // metal stud roof
                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_METAL_STUD,       "Roof Wall Metal Stud", "Roof Wall - Metal Stud", new[] { "EA" }, true, new[] { SKDDTags.ALG_ROOF_WALL_METAL_STUD_LABOR }, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_HEAD_TRACK,       "Roof Wall Head Track", "Roof Wall - Metal Stud",  new[] { "EA" }, true, null),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_FLOOR_TRACK,      "Roof Wall Floor Track", "Roof Wall - Metal Stud", new[] { "EA" }, true, null),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_METAL_STUD_LABOR, "Roof Wall Metal Stud Labor", "Roof Wall - Metal Stud", new[] { "SF" }, false),

                //Wall lining
			    new SKDDTagInfo(SKDDTags.ALG_WALL_LINING_BOARD, "Wall Lining Board",  "Wall - Lining", new[] {"SF"}, false),
			    new SKDDTagInfo(SKDDTags.ALG_WALL_LINING_FINISH, "Wall Lining Finish",  "Wall - Lining", new[] {"SF"}, false),

                //mesonry finish
                new SKDDTagInfo(SKDDTags.ALG_MASONRY_FINISH, "Wall Masonry Finish", "Wall - Framed", new[] { "SF" }, false),

                //Floor - Framed 
                // floor joist
                new SKDDTagInfo(SKDDTags.ALG_JOISTS,        "Joists",      "Floor - Framed", new[] { "EA", "LF" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_RIM_BOARDS,    "Rim Boards",  "Floor - Framed", new[] { "EA", "LF" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),

                //floorsheating
                new SKDDTagInfo(SKDDTags.ALG_FLOOR_SHEATHING, "Floor Sheathing",  "Floor - Framed", new[] { "SF" }, false),

                new SKDDTagInfo(SKDDTags.ALG_FRAMING_HOLES,    "Framing around holes",       "Floor - Framed", new[] { "EA", "LF" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_FOUNDATION_SILL_PLATE, "Foundation Sill Plate","Floor - Framed", new[] { "EA", "LF" }, true, null, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                //Floor - Slab
                new SKDDTagInfo(SKDDTags.ALG_FLOORING_REBAR_SIZE, "Flooring Rebar Size", "Floor - Slab", new[] { "SF" }, false),

                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_STUDS, "Roof Wall Studs", "Roof Wall", new[] { "EA" }, true, new[] { SKDDTags.ALG_ROOF_WALL_LABOR }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_LABOR, "Roof Wall Labor", "Roof Wall", new[] { "EA" }, true, new[] { SKDDTags.ALG_ROOF_WALL_STUDS}, new[] { PROP_FRAMING_OC_SPACING }),

                new SKDDTagInfo(SKDDTags.ALG_ROOF_WALL_SHEATHING, "Roof Wall Sheathing", "Roof Wall", new[] { "SF" }, false),
				
				new SKDDTagInfo(SKDDTags.ALG_ROOF_SHEATHING, "Roof Sheathing",  "Roof - Framed", new[] { "SF" }, false),			

                new SKDDTagInfo(SKDDTags.ALG_COMMON_RAFTERS,           "Common Rafters",   "Roof - Framed", new string[] { "EA", "LF" }, true, new[] { SKDDTags.ALG_COMMON_RAFTERS_LABOR, SKDDTags.ALG_COMMON_RAFTERS_LABORGT4, SKDDTags.ALG_COMMON_RAFTERS_LABORGT9 }, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_RIDGE,               "Roof Ridge",       "Roof - Framed", new string[] { "EA", "LF" }, true, new[] { SKDDTags.ALG_ROOF_RIDGE_LABOR, SKDDTags.ALG_ROOF_RIDGE_LABORGT4, SKDDTags.ALG_ROOF_RIDGE_LABORGT9 }, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_HIP_RAFTERS,              "Hip Rafters",      "Roof - Framed", new string[] { "EA", "LF" }, true, new[] { SKDDTags.ALG_HIP_RAFTERS_LABOR, SKDDTags.ALG_HIP_RAFTERS_LABORGT4, SKDDTags.ALG_HIP_RAFTERS_LABORGT9 }, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_COLLAR_TIE,               "Collar Tie",       "Roof - Framed", new string[] { "EA", "LF" }, true, new[] { SKDDTags.ALG_COLLAR_TIE_LABOR, SKDDTags.ALG_COLLAR_TIE_LABORGT4, SKDDTags.ALG_COLLAR_TIE_LABORGT9 }, new[] { PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_FASCIA,             "Rough Fascia",     "Roof - Framed", new string[] { "EA", "LF" }, true, new[] { SKDDTags.ALG_ROUGH_FASCIA_LABOR, SKDDTags.ALG_ROUGH_FASCIA_LABORGT4, SKDDTags.ALG_ROUGH_FASCIA_LABORGT9 }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
                new SKDDTagInfo(SKDDTags.ALG_COMMON_RAFTERS_LABOR,     "Common Rafters Labor", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COMMON_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_COMMON_RAFTERS_LABORGT4,  "Common Rafters Labor for slopes > 4", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COMMON_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_COMMON_RAFTERS_LABORGT9,  "Common Rafters Labor for slopes > 9", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COMMON_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_RIDGE_LABOR,         "Roof Ridge Labor", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROOF_RIDGE }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_RIDGE_LABORGT4,      "Roof Ridge Labor for slopes > 4", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROOF_RIDGE }),
                new SKDDTagInfo(SKDDTags.ALG_ROOF_RIDGE_LABORGT9,      "Roof Ridge Labor for slopes > 9", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROOF_RIDGE }),
                new SKDDTagInfo(SKDDTags.ALG_HIP_RAFTERS_LABOR,        "Hip Rafters Labor", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_HIP_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_HIP_RAFTERS_LABORGT4,     "Hip Rafters Labor for slopes > 4", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_HIP_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_HIP_RAFTERS_LABORGT9,     "Hip Rafters Labor for slopes > 9", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_HIP_RAFTERS }),
                new SKDDTagInfo(SKDDTags.ALG_COLLAR_TIE_LABOR,         "Collar Tie Labor", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COLLAR_TIE }),
                new SKDDTagInfo(SKDDTags.ALG_COLLAR_TIE_LABORGT4,      "Collar Tie Labor for slopes > 4", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COLLAR_TIE }),
                new SKDDTagInfo(SKDDTags.ALG_COLLAR_TIE_LABORGT9,      "Collar Tie Labor for slopes > 9", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_COLLAR_TIE }),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_FASCIA_LABOR,       "Rough Fascia Labor", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROUGH_FASCIA }),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_FASCIA_LABORGT4,    "Rough Fascia Labor for slopes > 4", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROUGH_FASCIA }),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_FASCIA_LABORGT9,    "Rough Fascia Labor for slopes > 9", "Roof - Framed", new string[] { "LF" }, false, new[] { SKDDTags.ALG_ROUGH_FASCIA }),
                new SKDDTagInfo(SKDDTags.ALG_TRUSS_SLOPE,              "Truss", "Roof - Framed", new string[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_TRUSS_GIRDER_SLOPE,       "Truss Girder", "Roof - Framed", new string[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_TRUSS_MONO_SLOPE,         "Truss Mono", "Roof - Framed", new string[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_TRUSS_OVERBUILD_SLOPE,   "Truss Overbuild", "Roof - Framed", new string[] { "LF" }, false),


                new SKDDTagInfo(SKDDTags.ALG_STAIR_STRINGER, "Staircase Stringers", "Stairs", new[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_RISER, "Staircase Risers", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_ROUGH_RISER, "Staircase Rough Risers", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_FINISHED_RISER, "Staircase Finished Risers", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_TREADS, "Rough Treads", "Stairs", new string[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_EXTERIOR_TREADS, "Rough Exterior Treads", "Stairs", new string[] { "EA" }, true),
                new SKDDTagInfo(SKDDTags.ALG_FINISHED_TREADS, "Finished Treads", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STARTING_STEP, "Starting Step", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_SKIRT_WALL, "Skirt Wall", "Stairs", new[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_SKIRT_OPEN, "Skirt Open", "Stairs", new[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_HANDRAIL, "Stair Handrail", "Stairs", new[] { "LF" }, false),
                new SKDDTagInfo(SKDDTags.ALG_EXTERIOR_STAIR_HANDRAIL, "ExteriorStair Handrail", "Stairs", new[] { "LF" }, true),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_NEWELS, "Stair Newels", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_EXTERIOR_STAIR_NEWELS, "Exterior Stair Newels", "Stairs", new[] { "EA" }, true),
                new SKDDTagInfo(SKDDTags.ALG_NEWELS_POST_TO_POST, "Stair Newels Post to Post", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_NEWELS_OVER_THE_POST, "Stair Newels Over the Post", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_NEWELS_BOX, "Stair Newels Box", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_FITTINGS, "Stair Fittings", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_EXTERIOR_STAIR_FITTINGS, "Exterior Stair Fittings", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_BALUSTERS, "Stair Balusters", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_EXTERIOR_STAIR_BALUSTERS, "Exterior Stair Balusters", "Stairs", new[] { "EA" }, true),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_BALUSTERS_DOWEL, "Stair Balusters Dowel", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_BALUSTERS_METAL, "Stair Balusters Metal", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_STAIR_BALUSTERS_SQUARE, "Stair Balusters Square", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_RAILING_SHOE, "Stair Railing Shoe", "Stairs", new[] { "LF" }, false),

                new SKDDTagInfo(SKDDTags.ALG_RAILING_WALL_CAP, "Stair Railing Wall Cap", "Stairs", new[] { "EA" }, true),
                new SKDDTagInfo(SKDDTags.ALG_VOLUTE_TURNOUT, "Stair Volute Turnout", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_RAILING_VOLUTE, "Railing Volute", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_RAILING_TURNOUT, "Railing Turnout", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_FALSE_CAP_TREADS, "False Cap Treads", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_FALSE_CAP_TREADS_NO_RETURN, "False Cap Treads no return", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_FALSE_CAP_TREADS_WITH_RETURN, "False Cap Treads with return", "Stairs", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BALUSTER_LABOR, "Exterior stair baluster labor", "Stairs", new[] { "LF" }, false),

                new SKDDTagInfo(SKDDTags.ALG_FENCE, "Fence", "Fence", new[] { "LF" }, false),

                new SKDDTagInfo(SKDDTags.ALG_DECK_PLANK, "Deck Plank", "Deck", new[] { "EA" }, true, new[] { SKDDTags.ALG_DECK_PLANK_LABOR }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_PLANK_LABOR, "Deck Plank Labor", "Deck", new[] { "LF" }, false, new[] { SKDDTags.ALG_DECK_PLANK }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_JOISTS, "Deck Joists", "Deck", new[] { "EA" }, true, new[] { SKDDTags.ALG_DECK_JOISTS_LABOR, SKDDTags.ALG_DECK_JOISTS_LAG, SKDDTags.ALG_DECK_JOISTS_HNGR }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_JOISTS_LABOR, "Deck Joists Labor", "Deck", new[] { "LF" }, false, new[] { SKDDTags.ALG_DECK_JOISTS }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_JOISTS_LAG, "Deck Ledger Board Lag", "Deck", new[] { "EA" }, false, new[] { SKDDTags.ALG_DECK_JOISTS }, null),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_JOISTS_HNGR, "Deck Joist Hanger", "Deck", new[] { "EA" }, false, new[] { SKDDTags.ALG_DECK_JOISTS }, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH }),
			    new SKDDTagInfo(SKDDTags.ALG_FACING_BOARD, "Facing Board", "Deck", new string[] { "EA" }, true, null, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_BEAMS, "Deck Beams", "Deck", new string[] { "EA" }, true, null, new[]{ PROP_FRAMING_DEPTH, PROP_FRAMING_WIDTH, PROP_FRAMING_LENGTH }),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_RAIL_BALUSTERS, "Deck Railing Balusters", "Deck", new string[] { "EA" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_RAIL_CAP, "Deck Railing Cap", "Deck", new string[] { "EA" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_SHOE_PLATE, "Deck Shoe Plate", "Deck", new string[] { "LF" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_HANDRAIL, "Deck Handrail", "Deck", new string[] { "LF" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_RAIL_POST, "Deck Rail Post", "Deck", new[] { "EA" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_FOOTING_POST, "Deck Footing Post", "Deck", new[] { "EA" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_HANDRAIL_BALUSTER, "Handrail Baluster", "Deck", new[] { "EA" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_HANDRAIL_CAP, "Handrail Cap", "Deck", new[] { "LF" }, true),
			    new SKDDTagInfo(SKDDTags.ALG_HANDRAIL_SHOE, "Handrail Shoe", "Deck", new[] { "LF" }, true),

			    new SKDDTagInfo(SKDDTags.ALG_HANDRAIL_HANDRAIL,        "Handrail Rail", "Deck", new string[] { "LF" }, true),

			    new SKDDTagInfo(SKDDTags.ALG_DECK_ANCHOR_4, "Post Anchor 4\"", "Deck", new[] { "EA" }, false),
			    new SKDDTagInfo(SKDDTags.ALG_DECK_ANCHOR_6, "Post Anchor 6\"", "Deck", new[] { "EA" }, false),

                new SKDDTagInfo(SKDDTags.ALG_LIGHTING_GENERAL, "Lighting General", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LIGHTING_BATHROOM, "Lighting Bathroom", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LIGHTING_KITCHEN, "Lighting Kitchen", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_GFI, "Kitchen GFI", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_GFI, "Laundry GFI", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_GFI, "Bathroom GFI", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_220, "Kitchen 220", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_ADDL_OUTLET, "Kitchen additional outlet", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_220, "Laundry 220", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HALL_SWITCH, "Hall Additional Switch", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_FAN, "Bathroom Fan", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_APPLIANCE_CIRCUIT, "Appliance Circuit", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_APPLIANCE_SWITCH, "Appliance Switch", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_FRIDGE_CIRCUIT, "Fridge Circuit", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BOX_WIRE_RUN, "Box and Wire Run", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_ELEC_OUTLETS, "General Outlets", "Electrical", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_ELEC_SWITCH, "General Switch", "Electrical", new[] { "EA" }, false),

                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_SINK, "Bathroom Sink", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_SINK_FAUCET, "Bathroom Sink Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_TUB, "Bathroom Tub", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_TUB_FAUCET, "Bathroom Tub Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_SHOWER, "Bathroom Shower", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_SHOWER_FAUCET, "Bathroom Shower Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_TOILET, "Bathroom Toilet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_BATHROOM_TOILET_SEAT, "Bathroom Toilet Seat", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_OPT_BATH_TUB, "1 1/2 Bathroom Tub", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_OPT_BATH_TUB_FAUCET, "1 1/2 Bathroom Tub Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_OPT_BATH_SHOWER, "1 1/2 Bathroom Shower", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_OPT_BATH_SHOWER_FAUCET, "1 1/2 Bathroom Shower Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_WASH_MAC_HOOK, "Laundry Washing Maching Hookup", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_SINK, "Laundry Sink", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_FAUCET, "Laundry Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_LAUNDRY_FLOOR_DRAIN, "Laundry Floor Drain", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_ROUGH_IN_PLUMBING, "Rough in plumbing", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_SINK, "Kitchen Sink", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_FAUCET, "Kitchen Faucet", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_DISPOSAL, "Kitchen Disposal", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_DISHWASHER_HOOK, "Kitchen Dishwasher Hookup", "Plumbing", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_KITCHEN_REF_WATER_LINE, "Kitchen Refridgerator Water Line", "Plumbing", new[] { "EA" }, false),

                new SKDDTagInfo(SKDDTags.ALG_INSULATION_INTERIOR_WALL, "Insulation Interior Wall", "Insulation", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_INSULATION_EXTERIOR_WALL, "Insulation Exterior Wall", "Insulation", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_INSULATION_CEILING, "Insulation Ceiling", "Insulation", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_INSULATION_FLOOR, "Insulation Floor", "Insulation", new[] { "EA" }, false),

                new SKDDTagInfo(SKDDTags.ALG_HVAC_HEAT, "HVAC Heat", "HVAC", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HVAC_COOL, "HVAC Cool", "HVAC", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HVAC_DUCT, "HVAC Duct", "HVAC", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HVAC_THERMOSTAT, "HVAC Thermostat", "HVAC", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HVAC_DRYER_VENT, "HVAC Dryer Vent", "HVAC", new[] { "EA" }, false),
                new SKDDTagInfo(SKDDTags.ALG_HVAC_ADDITIONAL_ITEM, "HVAC Additional Item", "HVAC", new[] { "EA" }, false),

            };
        /// <summary>
        /// The first of three lookup routes. It finds the item through the algorithm's tagged list
        /// for the given profile and translator, matches persistName, and then reads
        /// PROP_FRAMING_WIDTH; -1 means no match or no usable width.
        /// </summary>
        public static double GetItemWidth(IPriceList pl, string algoTag, string persistName, string profileCode, ISketchTranslator translator)
        {
            return GetItemDim(pl, algoTag, persistName, PROP_FRAMING_WIDTH, profileCode, translator);
        }

        /// <summary>
        /// The second route looks the item up by code directly in the price list. It returns -1
        /// when the list is null, the item is missing, or the width tag is absent, empty or not
        /// numeric.
        /// </summary>
        public static double GetItemWidth(IPriceList pl, string itemCode)
        {
            return GetItemDim(pl, itemCode, PROP_FRAMING_WIDTH);
        }

        /// <summary>
        /// The third route reads the width straight from an item that has already been fetched.
        /// plItem must be non-null, because its Tags property is read without a check.
        /// </summary>
        public static double GetItemWidth(IPLItem plItem)
        {
            return GetItemDim(plItem, PROP_FRAMING_WIDTH);
        }

        /// <summary>
        /// Same three routes as GetItemWidth, reading PROP_FRAMING_DEPTH instead.
        /// </summary>
        public static double GetItemDepth(IPriceList pl, string algoTag, string persistName, string profileCode, ISketchTranslator translator)
        {
            return GetItemDim(pl, algoTag, persistName, PROP_FRAMING_DEPTH, profileCode, translator);
        }

        public static double GetItemDepth(IPriceList pl, string itemCode)
        {
            return GetItemDim(pl, itemCode, PROP_FRAMING_DEPTH);
        }

        public static double GetItemDepth(IPLItem plItem)
        {
            return GetItemDim(plItem, PROP_FRAMING_DEPTH);
        }

        /// <summary>
        /// Same three routes as GetItemWidth, reading PROP_FRAMING_LENGTH instead.
        /// </summary>
        public static double GetItemLength(IPriceList pl, string algoTag, string persistName, string profileCode, ISketchTranslator translator)
        {
            return GetItemDim(pl, algoTag, persistName, PROP_FRAMING_LENGTH, profileCode, translator);
        }

        public static double GetItemLength(IPriceList pl, string itemCode)
        {
            return GetItemDim(pl, itemCode, PROP_FRAMING_LENGTH);
        }

        public static double GetItemLength(IPLItem plItem)
        {
            return GetItemDim(plItem, PROP_FRAMING_LENGTH);
        }

        /// <summary>
        /// Walks the tagged list in order and stops at the first SKDDItem whose PersistName equals
        /// persistName exactly. pl is dereferenced here without a null test, so a null price list
        /// throws NullReferenceException instead of returning -1.
        /// </summary>
        private static double GetItemDim(IPriceList pl, string algoTag, string persistName, string tagName, string profileCode, ISketchTranslator translator)
        {
            foreach (SKDDItem item in pl.GetTaggedPLItemList(algoTag, profileCode, translator))
            {
                if (item.PersistName == persistName)
                {
                    // The persist name doubles as the item code for GetPLItem. The second lookup
                    // succeeds only when the price list finds the item under that same string.
                    string itemCode = item.PersistName;
                    return GetItemDim(pl, itemCode, tagName);
                }
            }

            // -1 is the not-found value shared by every GetItemDim overload, so a stored dimension
            // of -1 cannot be told apart from a miss.
            return -1;
        }

        /// <summary>
        /// Adapts the bool-and-out parser to the -1 convention used by the public GetItem* methods.
        /// </summary>
        private static double GetItemDim(IPriceList pl, string itemCode, string tagName)
        {
            double val;
            // On failure val holds 0, not -1, so the sentinel must be returned explicitly here.
            if (!GetItemTagValDbl(pl, itemCode, tagName, out val))
            {
                return -1;
            }

            return val;
        }

        /// <summary>
        /// Same conversion as the item-code overload, but it starts from the item's own tag string
        /// and skips the price-list lookup.
        /// </summary>
        private static double GetItemDim(IPLItem plItem, string tagName)
        {
            double val;
            if (!GetItemTagValDbl(plItem.Tags, tagName, out val))
            {
                return -1;
            }

            return val;
        }

        /// <summary>
        /// Chains the lookups: price list, then item by code, then tag string. It returns false at
        /// the first step that yields null or fails to parse.
        /// </summary>
        private static bool GetItemTagValDbl(IPriceList pl, string itemCode, string tagName, out double val)
        {
            // val is assigned before any branch, so the out parameter is set on every path where
            // the method returns false.
            val = 0;
            if (null != pl)
            {
                // itemCode is passed through unchanged; matching rules are whatever GetPLItem
                // applies.
                IPLItem plItem = pl.GetPLItem(itemCode);
                if (null != plItem)
                {
                    if (GetItemTagValDbl(plItem.Tags, tagName, out val))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the tag string into a SktTagCollection, finds the entry named tagName and
        /// converts its value. An empty value fails here and becomes -1 upstream, but a
        /// whitespace-only value passes, trims to "" and is then reported as 0 by the parser below.
        /// </summary>
        internal static bool GetItemTagValDbl(string tags, string tagName, out double val)
        {
            Sketch.Interface.Extras.SktTagCollection tagCol = new Sketch.Interface.Extras.SktTagCollection(tags);
            val = 0.0;
            Sketch.Interface.Extras.SktTag sktTag;
            // The && chain short-circuits left to right, so sktTag is used only after GetTagByName
            // has assigned it and reported success.
            if (tags != null && tagCol.GetTagByName(tagName, out sktTag) && !string.IsNullOrEmpty(sktTag.TagStringValue))
            {
                string valStr = sktTag.TagStringValue.Trim();
                if (GetItemTagValDbl(valStr, out val))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts one value string. Unlike the tag-string overload, it treats a blank value as a
        /// valid 0.
        /// </summary>
        public static bool GetItemTagValDbl(string valStr, out double val)
        {
            // valStr must not be null, because calling Trim on null throws NullReferenceException.
            string valTrim = valStr.Trim();
            // Empty or all-whitespace input counts as success with value 0, not as a failure.
            if (String.IsNullOrEmpty(valTrim))
            {
                val = 0.0;
                return true;
            }

            // NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal point
            // and an exponent, but not thousands separators. With the invariant culture, "2.5"
            // gives 2.5 and "1e2" gives 100 on any machine, while "2,5" and "1,000" fail.
            if (Double.TryParse(valTrim, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                return true;
            }

            // A failed TryParse leaves val at 0, so callers must test the returned bool rather
            // than val to detect bad input.
            return false;
        }
    }
}
