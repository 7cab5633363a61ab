/*
 * Provides a block of string members on the partial static class RS, each keyed by a fixed string
 * identical to its own member name. The parameterless members are read-only properties: each
 * getter passes its key alone to RC.GetStr and returns the result. The three members that take a
 * value are methods that put the value into a one-element object array, then pass the key and the
 * array to RC.GetStr together. No field, cache or other state is kept here, so every read or call
 * reaches RC.GetStr again, and the members can be used in any order.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The method name and the key inside it must stay identical, because callers use the name
		/// while only the literal reaches RC.GetStr, and the compiler compares neither against the
		/// other. The NotNull marks on the method and on arg0 state its contract. The code here
		/// adds no null check of its own.
		/// </summary>
		[NotNull]
		public static string FILTERED_PRICE_LISTS ([NotNull] object arg0)
		{
			// `_` is a compile-time constant, so the key is fixed text. Renaming the method
			// without also editing this literal would leave it requesting the old key.
			const string _ = "FILTERED_PRICE_LISTS";
			// A fresh one-element array is built on every call, so two calls never share argument
			// storage. Its length of one matches the single parameter.
			var __ = new object[1];
			// Slot 0 is the only slot, and arg0 goes there as an object. A value-type argument
			// such as the int 15 is therefore boxed before it is stored.
			__[0] = arg0;
			// This is the two-argument form of RC.GetStr: the key comes first and the argument
			// array second. The properties below pass the key alone.
			return RC.GetStr (_, __);
		}

		/// <summary>
		/// Each property below has only a getter, so callers can read it but never assign it. The
		/// getter calls RC.GetStr on every read and stores nothing, so two reads make two calls.
		/// </summary>
		[NotNull]
		public static string FINAL_REPORT
		{
			// The literal here, as in every property in this file, equals the property name. A
			// rename that changes only one of them compiles cleanly but makes the property request
			// a different key.
			get { return RC.GetStr ("FINAL_REPORT"); }
		}
		
		[NotNull]
		public static string FINISH_DATE
		{
			get { return RC.GetStr ("FINISH_DATE"); }
		}
		
		[NotNull]
		public static string FINISHED_TREADS
		{
			get { return RC.GetStr ("FINISHED_TREADS"); }
		}
		
		[NotNull]
		public static string FIRE_RESISTANT_HEAVY_SHAKES
		{
			get { return RC.GetStr ("FIRE_RESISTANT_HEAVY_SHAKES"); }
		}
		
		[NotNull]
		public static string FIRE_RESISTANT_MEDIUM_SHAKES
		{
			get { return RC.GetStr ("FIRE_RESISTANT_MEDIUM_SHAKES"); }
		}
		
		[NotNull]
		public static string FIRE_RESISTANT_TAPER
		{
			get { return RC.GetStr ("FIRE_RESISTANT_TAPER"); }
		}
		
		/// <summary>
		/// FIRST, FIRST_YEAR, FOURTH and FOURTH_YEAR are unrelated keys. No member builds a key
		/// from a number or an ordinal, so FOURTH_YEAR requests exactly "FOURTH_YEAR" and nothing
		/// derived from FOURTH.
		/// </summary>
		[NotNull]
		public static string FIRST
		{
			get { return RC.GetStr ("FIRST"); }
		}
		
		[NotNull]
		public static string FIRST_PARTY_CONTACT_LETTER
		{
			get { return RC.GetStr ("FIRST_PARTY_CONTACT_LETTER"); }
		}
		
		[NotNull]
		public static string FIRST_YEAR
		{
			get { return RC.GetStr ("FIRST_YEAR"); }
		}
		
		[NotNull]
		public static string FITTING
		{
			get { return RC.GetStr ("FITTING"); }
		}
		
		[NotNull]
		public static string FITTINGS
		{
			get { return RC.GetStr ("FITTINGS"); }
		}
		
		/// <summary>
		/// FIVE and FOUR are text keys, not numbers. FIVE returns only what RC.GetStr gives for the
		/// literal "FIVE", and no arithmetic or formatting happens in this class.
		/// </summary>
		[NotNull]
		public static string FIVE
		{
			get { return RC.GetStr ("FIVE"); }
		}
		
		[NotNull]
		public static string FLAT
		{
			get { return RC.GetStr ("FLAT"); }
		}
		
		/// <summary>
		/// FLOOD_FORM_ADMINISTRATION and FLOOD_FORMS_ADMINISTRATION differ by one letter yet
		/// request two different keys. Merging or renaming one changes what its callers receive and
		/// leaves the other untouched.
		/// </summary>
		[NotNull]
		public static string FLOOD_FORM_ADMINISTRATION
		{
			get { return RC.GetStr ("FLOOD_FORM_ADMINISTRATION"); }
		}
		
		[NotNull]
		public static string FLOOD_FORMS
		{
			get { return RC.GetStr ("FLOOD_FORMS"); }
		}
		
		[NotNull]
		public static string FLOOD_FORMS_ADMINISTRATION
		{
			get { return RC.GetStr ("FLOOD_FORMS_ADMINISTRATION"); }
		}
		
		[NotNull]
		public static string FLOOR
		{
			get { return RC.GetStr ("FLOOR"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_ASSEMBLY_WIZARD
		{
			get { return RC.GetStr ("FLOOR_FRAMING_ASSEMBLY_WIZARD"); }
		}
		
		/// <summary>
		/// Each of the seven FLOOR_FRAMING_ members carries its own key. They share only a prefix
		/// and nothing here links them, so a new dimension label needs a new property with a
		/// matching literal.
		/// </summary>
		[NotNull]
		public static string FLOOR_FRAMING_JOIST_SYSTEM_LENGTH
		{
			get { return RC.GetStr ("FLOOR_FRAMING_JOIST_SYSTEM_LENGTH"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_JOIST_SYSTEM_WIDTH
		{
			get { return RC.GetStr ("FLOOR_FRAMING_JOIST_SYSTEM_WIDTH"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_LONGEST_PARALLEL_SIDE
		{
			get { return RC.GetStr ("FLOOR_FRAMING_LONGEST_PARALLEL_SIDE"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_LONGEST_TRIANGLE_LEG
		{
			get { return RC.GetStr ("FLOOR_FRAMING_LONGEST_TRIANGLE_LEG"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_MIDDLE_TRIANGLE_LEG
		{
			get { return RC.GetStr ("FLOOR_FRAMING_MIDDLE_TRIANGLE_LEG"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_SHORTEST_PARALLEL_SIDE
		{
			get { return RC.GetStr ("FLOOR_FRAMING_SHORTEST_PARALLEL_SIDE"); }
		}
		
		[NotNull]
		public static string FLOOR_FRAMING_SHORTEST_TRIANGLE_LEG
		{
			get { return RC.GetStr ("FLOOR_FRAMING_SHORTEST_TRIANGLE_LEG"); }
		}
		
		/// <summary>
		/// FLOOR_TRUSSES_17INCH_TO_22INCH_DEEP and FLOOR_TRUSSES_UP_TO_16INCH_DEEP are plain keys.
		/// The digits in them are part of the text and are never parsed or compared as sizes in
		/// this code.
		/// </summary>
		[NotNull]
		public static string FLOOR_TRUSSES_17INCH_TO_22INCH_DEEP
		{
			get { return RC.GetStr ("FLOOR_TRUSSES_17INCH_TO_22INCH_DEEP"); }
		}
		
		[NotNull]
		public static string FLOOR_TRUSSES_UP_TO_16INCH_DEEP
		{
			get { return RC.GetStr ("FLOOR_TRUSSES_UP_TO_16INCH_DEEP"); }
		}
		
		[NotNull]
		public static string FM_GEN_INFO
		{
			get { return RC.GetStr ("FM_GEN_INFO"); }
		}
		
		[NotNull]
		public static string FM_REPORT_BODY
		{
			get { return RC.GetStr ("FM_REPORT_BODY"); }
		}
		
		/// <summary>
		/// The FM_RPT_BODY_ members form a family whose keys differ only in the suffix. For
		/// example, FM_RPT_BODY_ROOF requests "FM_RPT_BODY_ROOF". No member assembles a key from
		/// parts, so each suffix needs its own getter.
		/// </summary>
		[NotNull]
		public static string FM_RPT_BODY_APPL
		{
			get { return RC.GetStr ("FM_RPT_BODY_APPL"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_CARPENTRY
		{
			get { return RC.GetStr ("FM_RPT_BODY_CARPENTRY"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_ELEC
		{
			get { return RC.GetStr ("FM_RPT_BODY_ELEC"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_ENV
		{
			get { return RC.GetStr ("FM_RPT_BODY_ENV"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_FLOOR
		{
			get { return RC.GetStr ("FM_RPT_BODY_FLOOR"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_HVAC
		{
			get { return RC.GetStr ("FM_RPT_BODY_HVAC"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_MAINT
		{
			get { return RC.GetStr ("FM_RPT_BODY_MAINT"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_PAINT
		{
			get { return RC.GetStr ("FM_RPT_BODY_PAINT"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_PLUMBING
		{
			get { return RC.GetStr ("FM_RPT_BODY_PLUMBING"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_POOL
		{
			get { return RC.GetStr ("FM_RPT_BODY_POOL"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_ROOF
		{
			get { return RC.GetStr ("FM_RPT_BODY_ROOF"); }
		}
		
		[NotNull]
		public static string FM_RPT_BODY_STRUCT
		{
			get { return RC.GetStr ("FM_RPT_BODY_STRUCT"); }
		}
		
		[NotNull]
		public static string FM_RPT_COMMENTS
		{
			get { return RC.GetStr ("FM_RPT_COMMENTS"); }
		}
		
		[NotNull]
		public static string FM_SCOPE_OF_REPAIR
		{
			get { return RC.GetStr ("FM_SCOPE_OF_REPAIR"); }
		}
		
		[NotNull]
		public static string FOLDER
		{
			get { return RC.GetStr ("FOLDER"); }
		}
		
		/// <summary>
		/// FONT and FONT_SIZE are distinct keys. The second is not derived from the first, so
		/// changing what one key yields does not affect the other.
		/// </summary>
		[NotNull]
		public static string FONT
		{
			get { return RC.GetStr ("FONT"); }
		}
		
		[NotNull]
		public static string FONT_SIZE
		{
			get { return RC.GetStr ("FONT_SIZE"); }
		}
		
		[NotNull]
		public static string FOOTING
		{
			get { return RC.GetStr ("FOOTING"); }
		}
		
		[NotNull]
		public static string FORMS
		{
			get { return RC.GetStr ("FORMS"); }
		}
		
		[NotNull]
		public static string FOUNDATION_ASSEMBLY_WIZARD
		{
			get { return RC.GetStr ("FOUNDATION_ASSEMBLY_WIZARD"); }
		}
		
		[NotNull]
		public static string FOUNDATION_BLOCK
		{
			get { return RC.GetStr ("FOUNDATION_BLOCK"); }
		}
		
		[NotNull]
		public static string FOUNDATION_BRICK
		{
			get { return RC.GetStr ("FOUNDATION_BRICK"); }
		}
		
		[NotNull]
		public static string FOUR
		{
			get { return RC.GetStr ("FOUR"); }
		}
		
		[NotNull]
		public static string FOURTH
		{
			get { return RC.GetStr ("FOURTH"); }
		}
		
		[NotNull]
		public static string FOURTH_YEAR
		{
			get { return RC.GetStr ("FOURTH_YEAR"); }
		}
		
		[NotNull]
		public static string FRAMED_WALL_ASSEMBLY_WIZARD
		{
			get { return RC.GetStr ("FRAMED_WALL_ASSEMBLY_WIZARD"); }
		}
		
		[NotNull]
		public static string FRAMED_WALL_KIND
		{
			get { return RC.GetStr ("FRAMED_WALL_KIND"); }
		}
		
		[NotNull]
		public static string FRAMED_WALL_LOCATION
		{
			get { return RC.GetStr ("FRAMED_WALL_LOCATION"); }
		}
		
		[NotNull]
		public static string FRAUD_LANGUAGE_FORM
		{
			get { return RC.GetStr ("FRAUD_LANGUAGE_FORM"); }
		}
		
		[NotNull]
		public static string FREQ_USED_ITEMS
		{
			get { return RC.GetStr ("FREQ_USED_ITEMS"); }
		}
		
		[NotNull]
		public static string FRIDAY
		{
			get { return RC.GetStr ("FRIDAY"); }
		}
		
		/// <summary>
		/// From here the FRMLA_ members come in pairs, one _DESC and one _INFO property per code,
		/// such as FRMLA_BF_DESC and FRMLA_BF_INFO. Each half requests its own key, so adding a
		/// code means adding both properties to keep the pattern.
		/// </summary>
		[NotNull]
		public static string FRMLA_BF_DESC
		{
			get { return RC.GetStr ("FRMLA_BF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_BF_INFO
		{
			get { return RC.GetStr ("FRMLA_BF_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_CB_DESC
		{
			get { return RC.GetStr ("FRMLA_CB_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_CB_INFO
		{
			get { return RC.GetStr ("FRMLA_CB_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_COL_DESC
		{
			get { return RC.GetStr ("FRMLA_COL_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_COL_INFO
		{
			get { return RC.GetStr ("FRMLA_COL_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_DK_DESC
		{
			get { return RC.GetStr ("FRMLA_DK_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_DK_INFO
		{
			get { return RC.GetStr ("FRMLA_DK_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_DRM_DESC
		{
			get { return RC.GetStr ("FRMLA_DRM_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_DRM_INFO
		{
			get { return RC.GetStr ("FRMLA_DRM_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_FTG_DESC
		{
			get { return RC.GetStr ("FRMLA_FTG_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_FTG_INFO
		{
			get { return RC.GetStr ("FRMLA_FTG_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_FW_DESC
		{
			get { return RC.GetStr ("FRMLA_FW_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_FW_INFO
		{
			get { return RC.GetStr ("FRMLA_FW_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_GAMB_DESC
		{
			get { return RC.GetStr ("FRMLA_GAMB_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_GAMB_INFO
		{
			get { return RC.GetStr ("FRMLA_GAMB_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_GRF_DESC
		{
			get { return RC.GetStr ("FRMLA_GRF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_GRF_INFO
		{
			get { return RC.GetStr ("FRMLA_GRF_INFO"); }
		}
		
		/// <summary>
		/// GRF and GRF2, like HRF and HRF2 further down, are separate keys rather than variants
		/// chosen at run time. FRMLA_GRF2_DESC requests "FRMLA_GRF2_DESC" and never falls back to
		/// the GRF key in this code.
		/// </summary>
		[NotNull]
		public static string FRMLA_GRF2_DESC
		{
			get { return RC.GetStr ("FRMLA_GRF2_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_GRF2_INFO
		{
			get { return RC.GetStr ("FRMLA_GRF2_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_GRFW_DESC
		{
			get { return RC.GetStr ("FRMLA_GRFW_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_GRFW_INFO
		{
			get { return RC.GetStr ("FRMLA_GRFW_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_HFR_DESC
		{
			get { return RC.GetStr ("FRMLA_HFR_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HFR_INFO
		{
			get { return RC.GetStr ("FRMLA_HFR_INFO"); }
		}
		
		/// <summary>
		/// HFRT and HFTR use the same letters in a different order and map to separate keys. When
		/// editing, check each literal letter by letter against its property name, since a swap
		/// still compiles.
		/// </summary>
		[NotNull]
		public static string FRMLA_HFRT_DESC
		{
			get { return RC.GetStr ("FRMLA_HFRT_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HFRT_INFO
		{
			get { return RC.GetStr ("FRMLA_HFRT_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_HFTR_DESC
		{
			get { return RC.GetStr ("FRMLA_HFTR_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HFTR_INFO
		{
			get { return RC.GetStr ("FRMLA_HFTR_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_HRF_DESC
		{
			get { return RC.GetStr ("FRMLA_HRF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HRF_INFO
		{
			get { return RC.GetStr ("FRMLA_HRF_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_HRF2_DESC
		{
			get { return RC.GetStr ("FRMLA_HRF2_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HRF2_INFO
		{
			get { return RC.GetStr ("FRMLA_HRF2_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_HRFW_DESC
		{
			get { return RC.GetStr ("FRMLA_HRFW_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_HRFW_INFO
		{
			get { return RC.GetStr ("FRMLA_HRFW_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_JSTBF_DESC
		{
			get { return RC.GetStr ("FRMLA_JSTBF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_JSTBF_INFO
		{
			get { return RC.GetStr ("FRMLA_JSTBF_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_JSTLF_DESC
		{
			get { return RC.GetStr ("FRMLA_JSTLF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_JSTLF_INFO
		{
			get { return RC.GetStr ("FRMLA_JSTLF_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_MANS_DESC
		{
			get { return RC.GetStr ("FRMLA_MANS_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_MANS_INFO
		{
			get { return RC.GetStr ("FRMLA_MANS_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_MASWALL_DESC
		{
			get { return RC.GetStr ("FRMLA_MASWALL_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_MASWALL_INFO
		{
			get { return RC.GetStr ("FRMLA_MASWALL_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_MONO_DESC
		{
			get { return RC.GetStr ("FRMLA_MONO_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_MONO_INFO
		{
			get { return RC.GetStr ("FRMLA_MONO_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_RCIR_DESC
		{
			get { return RC.GetStr ("FRMLA_RCIR_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_RCIR_INFO
		{
			get { return RC.GetStr ("FRMLA_RCIR_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_RCON_DESC
		{
			get { return RC.GetStr ("FRMLA_RCON_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_RCON_INFO
		{
			get { return RC.GetStr ("FRMLA_RCON_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_SL_DESC
		{
			get { return RC.GetStr ("FRMLA_SL_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_SL_INFO
		{
			get { return RC.GetStr ("FRMLA_SL_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_STB_DESC
		{
			get { return RC.GetStr ("FRMLA_STB_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_STB_INFO
		{
			get { return RC.GetStr ("FRMLA_STB_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_STN_DESC
		{
			get { return RC.GetStr ("FRMLA_STN_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_STN_INFO
		{
			get { return RC.GetStr ("FRMLA_STN_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_STP_DESC
		{
			get { return RC.GetStr ("FRMLA_STP_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_STP_INFO
		{
			get { return RC.GetStr ("FRMLA_STP_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_TR_DESC
		{
			get { return RC.GetStr ("FRMLA_TR_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_TR_INFO
		{
			get { return RC.GetStr ("FRMLA_TR_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_TRAY_DESC
		{
			get { return RC.GetStr ("FRMLA_TRAY_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_TRAY_INFO
		{
			get { return RC.GetStr ("FRMLA_TRAY_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_TRCNCWAL_DESC
		{
			get { return RC.GetStr ("FRMLA_TRCNCWAL_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_TRCNCWAL_INFO
		{
			get { return RC.GetStr ("FRMLA_TRCNCWAL_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_TRMASWAL_DESC
		{
			get { return RC.GetStr ("FRMLA_TRMASWAL_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_TRMASWAL_INFO
		{
			get { return RC.GetStr ("FRMLA_TRMASWAL_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_VRF_DESC
		{
			get { return RC.GetStr ("FRMLA_VRF_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_VRF_INFO
		{
			get { return RC.GetStr ("FRMLA_VRF_INFO"); }
		}
		
		[NotNull]
		public static string FRMLA_VRFT_DESC
		{
			get { return RC.GetStr ("FRMLA_VRFT_DESC"); }
		}
		
		[NotNull]
		public static string FRMLA_VRFT_INFO
		{
			get { return RC.GetStr ("FRMLA_VRFT_INFO"); }
		}
		
		[NotNull]
		public static string FROM
		{
			get { return RC.GetStr ("FROM"); }
		}
		
		/// <summary>
		/// The FSM_PROP_INSP members share a base key plus suffixes such as _EXT, _INT and _RPT.
		/// FSM_PROP_INSP itself is a distinct key and does not combine the suffixed ones.
		/// </summary>
		[NotNull]
		public static string FSM_PROP_INSP
		{
			get { return RC.GetStr ("FSM_PROP_INSP"); }
		}
		
		[NotNull]
		public static string FSM_PROP_INSP_EXT
		{
			get { return RC.GetStr ("FSM_PROP_INSP_EXT"); }
		}
		
		[NotNull]
		public static string FSM_PROP_INSP_INFO
		{
			get { return RC.GetStr ("FSM_PROP_INSP_INFO"); }
		}
		
		[NotNull]
		public static string FSM_PROP_INSP_INT
		{
			get { return RC.GetStr ("FSM_PROP_INSP_INT"); }
		}
		
		[NotNull]
		public static string FSM_PROP_INSP_RPT
		{
			get { return RC.GetStr ("FSM_PROP_INSP_RPT"); }
		}
		
		[NotNull]
		public static string FSM_PROP_INSP_SAFETY
		{
			get { return RC.GetStr ("FSM_PROP_INSP_SAFETY"); }
		}
		
		[NotNull]
		public static string FULL_PARTIAL_DENIAL
		{
			get { return RC.GetStr ("FULL_PARTIAL_DENIAL"); }
		}
		
		/// <summary>
		/// The FWHS_ set covers EIGHT, TEN and TWELVE, while the FWSS_ set below adds FOUR and SIX.
		/// The sets are independent properties, so for example FWHS_TWO_X_SIX has no member here.
		/// </summary>
		[NotNull]
		public static string FWHS_TWO_X_EIGHT
		{
			get { return RC.GetStr ("FWHS_TWO_X_EIGHT"); }
		}
		
		[NotNull]
		public static string FWHS_TWO_X_TEN
		{
			get { return RC.GetStr ("FWHS_TWO_X_TEN"); }
		}
		
		[NotNull]
		public static string FWHS_TWO_X_TWELVE
		{
			get { return RC.GetStr ("FWHS_TWO_X_TWELVE"); }
		}
		
		[NotNull]
		public static string FWSS_TWO_X_EIGHT
		{
			get { return RC.GetStr ("FWSS_TWO_X_EIGHT"); }
		}
		
		[NotNull]
		public static string FWSS_TWO_X_FOUR
		{
			get { return RC.GetStr ("FWSS_TWO_X_FOUR"); }
		}
		
		[NotNull]
		public static string FWSS_TWO_X_SIX
		{
			get { return RC.GetStr ("FWSS_TWO_X_SIX"); }
		}
		
		[NotNull]
		public static string FWSS_TWO_X_TEN
		{
			get { return RC.GetStr ("FWSS_TWO_X_TEN"); }
		}
		
		[NotNull]
		public static string FWSS_TWO_X_TWELVE
		{
			get { return RC.GetStr ("FWSS_TWO_X_TWELVE"); }
		}
		
		[NotNull]
		public static string GABLE
		{
			get { return RC.GetStr ("GABLE"); }
		}
		
		/// <summary>
		/// GABLE and GABLE_LOWER_CASE request two keys. This class changes no letter case itself,
		/// so any case difference between the results comes from what RC.GetStr returns for each
		/// key.
		/// </summary>
		[NotNull]
		public static string GABLE_LOWER_CASE
		{
			get { return RC.GetStr ("GABLE_LOWER_CASE"); }
		}
		
		[NotNull]
		public static string GANTT_IMAGE_FILES
		{
			get { return RC.GetStr ("GANTT_IMAGE_FILES"); }
		}
		
		[NotNull]
		public static string GANTT_PRINT_PREVIEW_WINDOW
		{
			get { return RC.GetStr ("GANTT_PRINT_PREVIEW_WINDOW"); }
		}
		
		[NotNull]
		public static string GANTT_SINGLE_IMAGE
		{
			get { return RC.GetStr ("GANTT_SINGLE_IMAGE"); }
		}
		
		[NotNull]
		public static string GANTT_UPLOAD
		{
			get { return RC.GetStr ("GANTT_UPLOAD"); }
		}
		
		/// <summary>
		/// GC_OVERHEAD_DESC and the method GC_OVERHEAD_DESC_AND_PCT below use different keys. Their
		/// results are therefore independent, and editing one key's text does not affect the other.
		/// </summary>
		[NotNull]
		public static string GC_OVERHEAD_DESC
		{
			get { return RC.GetStr ("GC_OVERHEAD_DESC"); }
		}
		
		/// <summary>
		/// This method follows the same pattern as FILTERED_PRICE_LISTS: a const key equal to the
		/// name, a new one-slot array, and the two-argument RC.GetStr call.
		/// </summary>
		[NotNull]
		public static string GC_OVERHEAD_DESC_AND_PCT ([NotNull] object arg0)
		{
			const string _ = "GC_OVERHEAD_DESC_AND_PCT";
			var __ = new object[1];
			__[0] = arg0;
			return RC.GetStr (_, __);
		}

		[NotNull]
		public static string GC_PROFIT_DESC
		{
			get { return RC.GetStr ("GC_PROFIT_DESC"); }
		}
		
		/// <summary>
		/// The packing is the same as in the other one-argument methods. For a call such as
		/// GC_PROFIT_DESC_AND_PCT(10), the array holds the boxed int 10 at index 0, and the key
		/// "GC_PROFIT_DESC_AND_PCT" is passed alongside it.
		/// </summary>
		[NotNull]
		public static string GC_PROFIT_DESC_AND_PCT ([NotNull] object arg0)
		{
			const string _ = "GC_PROFIT_DESC_AND_PCT";
			var __ = new object[1];
			__[0] = arg0;
			return RC.GetStr (_, __);
		}

		[NotNull]
		public static string GEC_ACTION
		{
			get { return RC.GetStr ("GEC_ACTION"); }
		}
		
		[NotNull]
		public static string GEC_ACTIVITY
		{
			get { return RC.GetStr ("GEC_ACTIVITY"); }
		}
		
		[NotNull]
		public static string GEC_FAC
		{
			get { return RC.GetStr ("GEC_FAC"); }
		}
		
		[NotNull]
		public static string GENDER
		{
			get { return RC.GetStr ("GENDER"); }
		}
		
		[NotNull]
		public static string GENERAL_LOSS_REPORT
		{
			get { return RC.GetStr ("GENERAL_LOSS_REPORT"); }
		}
		
		[NotNull]
		public static string GENERAL_NOTE
		{
			get { return RC.GetStr ("GENERAL_NOTE"); }
		}
		
		[NotNull]
		public static string GENERAL_QUOTE_ITEMS
		{
			get { return RC.GetStr ("GENERAL_QUOTE_ITEMS"); }
		}
		
		[NotNull]
		public static string GENERAL_QUOTE_RESULTS
		{
			get { return RC.GetStr ("GENERAL_QUOTE_RESULTS"); }
		}
		
		[NotNull]
		public static string GENERATE_TRAINING_PL
		{
			get { return RC.GetStr ("GENERATE_TRAINING_PL"); }
		}
		
		[NotNull]
		public static string GENERATING_REPORT
		{
			get { return RC.GetStr ("GENERATING_REPORT"); }
		}
		
		/// <summary>
		/// Each GENERIC_..._BUTTON member requests its own key. For instance, GENERIC_OK_BUTTON
		/// asks only for "GENERIC_OK_BUTTON", and no two members in this block share a key.
		/// </summary>
		[NotNull]
		public static string GENERIC_ADD_BUTTON
		{
			get { return RC.GetStr ("GENERIC_ADD_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_CANCEL_BUTTON
		{
			get { return RC.GetStr ("GENERIC_CANCEL_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_CLOSE_BUTTON
		{
			get { return RC.GetStr ("GENERIC_CLOSE_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_COVERAGE_EXCEEDED
		{
			get { return RC.GetStr ("GENERIC_COVERAGE_EXCEEDED"); }
		}
		
		[NotNull]
		public static string GENERIC_FILE_BUTTON
		{
			get { return RC.GetStr ("GENERIC_FILE_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_HELP_BUTTON
		{
			get { return RC.GetStr ("GENERIC_HELP_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_OK_BUTTON
		{
			get { return RC.GetStr ("GENERIC_OK_BUTTON"); }
		}
		
		[NotNull]
		public static string GENERIC_SAVE_LOG_BUTTON
		{
			get { return RC.GetStr ("GENERIC_SAVE_LOG_BUTTON"); }
		}
		
		/// <summary>
		/// GENERIC_SUBMIT_BUTTON is the last member of this part. More RS members can sit in other
		/// parts of the partial class, but a member name repeated across parts would not compile.
		/// </summary>
		[NotNull]
		public static string GENERIC_SUBMIT_BUTTON
		{
			get { return RC.GetStr ("GENERIC_SUBMIT_BUTTON"); }
		}
	}
}
