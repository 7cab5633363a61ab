/*
 * Turns fixed resource keys into static string members of the partial RS class. Each read-only
 * property passes only its key literal to RC.GetStr. Each method passes its key plus its
 * arguments, packed into an object array in parameter order. Nothing is stored here, so every
 * property read or method call makes a new RC.GetStr call, and the result depends only on what
 * that call does with the key and array. Member names and key literals usually match, but several
 * keys hold characters an identifier cannot, so the literal, not the member name, has to stay in
 * step with the resource data.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// String resource function library
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// This member takes one argument, so it passes its key with a one-element array holding
		/// arg0. Keys that need no arguments are exposed as properties instead, and that split
		/// between methods and properties holds throughout this file.
		/// </summary>
		[NotNull]
		public static string SYSTEM_MACRO_CANNOT_BE_REPLACED(
			[NotNull] object arg0
		)
		{
			// The array is built anew on every call, so each call allocates, even when arg0 is the
			// same value each time. arg0 sits at index zero, so it is the first and only
			// positional value that goes with the key.
			return RC.GetStr( "SYSTEM_MACRO_CANNOT_BE_REPLACED", new object[] {arg0} );
		}

		/// <summary>
		/// A property getter like this holds no backing field. Reading SYSTEM_WIDTH_LABEL twice
		/// calls RC.GetStr twice, so a caller that reads it in a tight loop can keep the returned
		/// string itself.
		/// </summary>
		[NotNull]
		public static string SYSTEM_WIDTH_LABEL
		{
			get { return RC.GetStr( "SYSTEM_WIDTH_LABEL" ); }
		}

		[NotNull]
		public static string TAG
		{
			get { return RC.GetStr( "TAG" ); }
		}

		[NotNull]
		public static string TAG_ADD_TAG
		{
			get { return RC.GetStr( "TAG_ADD_TAG" ); }
		}

		[NotNull]
		public static string TAG_FILTERS_TITLE
		{
			get { return RC.GetStr( "TAG_FILTERS_TITLE" ); }
		}

		[NotNull]
		public static string TAG_FORM_DUPLICATE_NAME
		{
			get { return RC.GetStr( "TAG_FORM_DUPLICATE_NAME" ); }
		}

		[NotNull]
		public static string TAG_FORM_NAME_EMPTY
		{
			get { return RC.GetStr( "TAG_FORM_NAME_EMPTY" ); }
		}

		[NotNull]
		public static string TAG_MOD_TAG
		{
			get { return RC.GetStr( "TAG_MOD_TAG" ); }
		}

		[NotNull]
		public static string TAG_NAME_BAD_CHARS
		{
			get { return RC.GetStr( "TAG_NAME_BAD_CHARS" ); }
		}

		[NotNull]
		public static string TAG_REMOVE_TAG
		{
			get { return RC.GetStr( "TAG_REMOVE_TAG" ); }
		}

		[NotNull]
		public static string TAG_TYPE_PICKLIST
		{
			get { return RC.GetStr( "TAG_TYPE_PICKLIST" ); }
		}

		[NotNull]
		public static string TAG_TYPE_PICKLIST_INPUT_HINT
		{
			get { return RC.GetStr( "TAG_TYPE_PICKLIST_INPUT_HINT" ); }
		}

		[NotNull]
		public static string TAGS_OPTION
		{
			get { return RC.GetStr( "TAGS_OPTION" ); }
		}

		[NotNull]
		public static string TAKEOFF_SECTION_DESC
		{
			get { return RC.GetStr( "TAKEOFF_SECTION_DESC" ); }
		}

		/// <summary>
		/// The name differs from its key. The literal holds a hyphen, which an identifier cannot
		/// contain, so the property name uses an underscore there instead.
		/// </summary>
		[NotNull]
		public static string TAPER_SAWN_SHINGLES
		{
			// Keep the hyphen in this literal. Changing it to match the property name would pass a
			// different key, and a text search by property name will not find this key.
			get { return RC.GetStr( "TAPER-SAWN_SHINGLES" ); }
		}

		[NotNull]
		public static string TASK_NAME
		{
			get { return RC.GetStr( "TASK_NAME" ); }
		}

		[NotNull]
		public static string TASK_NUMBER
		{
			get { return RC.GetStr( "TASK_NUMBER" ); }
		}

		[NotNull]
		public static string TASK_PREDECESSORS
		{
			get { return RC.GetStr( "TASK_PREDECESSORS" ); }
		}

		[NotNull]
		public static string TASK_RESOURCES
		{
			get { return RC.GetStr( "TASK_RESOURCES" ); }
		}

		[NotNull]
		public static string TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE
		{
			get { return RC.GetStr( "TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE" ); }
		}

		[NotNull]
		public static string TASK_WORKHOURS
		{
			get { return RC.GetStr( "TASK_WORKHOURS" ); }
		}

		[NotNull]
		public static string TAX_AMOUNT
		{
			get { return RC.GetStr( "TAX_AMOUNT" ); }
		}

		[NotNull]
		public static string TAX_BASE
		{
			get { return RC.GetStr( "TAX_BASE" ); }
		}

		[NotNull]
		public static string TAX_RATE_PCT
		{
			get { return RC.GetStr( "TAX_RATE_PCT" ); }
		}

		[NotNull]
		public static string TAXABLE
		{
			get { return RC.GetStr( "TAXABLE" ); }
		}

		/// <summary>
		/// TAXABLE_ONLY_IF and TAXABLE_ONLY_IF_GREATER_THAN below are separate keys. The shorter
		/// one is a property with no arguments, not a shortcut to the two-argument method.
		/// </summary>
		[NotNull]
		public static string TAXABLE_ONLY_IF
		{
			get { return RC.GetStr( "TAXABLE_ONLY_IF" ); }
		}

		/// <summary>
		/// Two arguments go into the array in the order arg0, arg1. That array order is the only
		/// link between the caller's values and the resource, so swapping the parameters changes
		/// which value lands in which position.
		/// </summary>
		[NotNull]
		public static string TAXABLE_ONLY_IF_GREATER_THAN(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			return RC.GetStr( "TAXABLE_ONLY_IF_GREATER_THAN", new object[] {arg0, arg1} );
		}

		[NotNull]
		public static string TAXES_OP_REPAIRED_OPTION
		{
			get { return RC.GetStr( "TAXES_OP_REPAIRED_OPTION" ); }
		}

		[NotNull]
		public static string TAXES_OP_REPAIRED_PWI_OPTION
		{
			get { return RC.GetStr( "TAXES_OP_REPAIRED_PWI_OPTION" ); }
		}

		[NotNull]
		public static string TAXES_REPAIRED_OPTION
		{
			get { return RC.GetStr( "TAXES_REPAIRED_OPTION" ); }
		}

		[NotNull]
		public static string TAXES_REPAIRED_PWI_OPTION
		{
			get { return RC.GetStr( "TAXES_REPAIRED_PWI_OPTION" ); }
		}

		/// <summary>
		/// Each TBLMAC member from here down differs only in its key literal. Letter case inside
		/// the literal is kept exactly as written, such as the lower-case x in 1x4H, so keys must
		/// be copied as they stand and not normalized.
		/// </summary>
		[NotNull]
		public static string TBLMAC_1x4H_UINAME
		{
			get { return RC.GetStr( "TBLMAC_1x4H_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_1x6H_UINAME
		{
			get { return RC.GetStr( "TBLMAC_1x6H_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_1x6V_UINAME
		{
			get { return RC.GetStr( "TBLMAC_1x6V_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_1x6VI_UINAME
		{
			get { return RC.GetStr( "TBLMAC_1x6VI_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x10F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x10F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x10T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x10T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x12F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x12F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x12T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x12T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x4C_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x4C_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x4F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x4F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x4P_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x4P_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x4R_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x4R_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x4T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x4T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x6C_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x6C_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x6F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x6F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x6P_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x6P_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x6R_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x6R_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x6T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x6T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x8F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x8F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_2x8T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_2x8T_UINAME" ); }
		}

		/// <summary>
		/// This key and the next five use an upper-case X, unlike the lower-case x keys above and
		/// the 5_4x keys below. Each literal follows its own spelling, with no shared pattern that
		/// could generate it.
		/// </summary>
		[NotNull]
		public static string TBLMAC_4X4C_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X4C_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_4X4F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X4F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_4X4R_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X4R_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_4X4T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X4T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_4X6F_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X6F_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_4X6T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_4X6T_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_5_4x4H_UINAME
		{
			get { return RC.GetStr( "TBLMAC_5_4x4H_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_5_4x6H_UINAME
		{
			get { return RC.GetStr( "TBLMAC_5_4x6H_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_5_4x6P_UINAME
		{
			get { return RC.GetStr( "TBLMAC_5_4x6P_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_5_4x6T1_UINAME
		{
			get { return RC.GetStr( "TBLMAC_5_4x6T1_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_5_4x6T2_UINAME
		{
			get { return RC.GetStr( "TBLMAC_5_4x6T2_UINAME" ); }
		}

		/// <summary>
		/// The 6X6 keys return to the upper-case X, so the lower-case x appears only in the 1x, 2x
		/// and 5_4x groups of this file.
		/// </summary>
		[NotNull]
		public static string TBLMAC_6X6C_UINAME
		{
			get { return RC.GetStr( "TBLMAC_6X6C_UINAME" ); }
		}

		[NotNull]
		public static string TBLMAC_6X6T_UINAME
		{
			get { return RC.GetStr( "TBLMAC_6X6T_UINAME" ); }
		}

		[NotNull]
		public static string TEMPLATE_DOC_EDIT
		{
			get { return RC.GetStr( "TEMPLATE_DOC_EDIT" ); }
		}

		[NotNull]
		public static string TEMPLATE_DOC_VIEW
		{
			get { return RC.GetStr( "TEMPLATE_DOC_VIEW" ); }
		}

		[NotNull]
		public static string TEN
		{
			get { return RC.GetStr( "TEN" ); }
		}

		[NotNull]
		public static string TENTH_TO_NINETEENTH_YEAR
		{
			get { return RC.GetStr( "TENTH_TO_NINETEENTH_YEAR" ); }
		}

		[NotNull]
		public static string TEST
		{
			get { return RC.GetStr( "TEST" ); }
		}

		[NotNull]
		public static string TEST_FOR_ASBESTOS_REQUIRED
		{
			get { return RC.GetStr( "TEST_FOR_ASBESTOS_REQUIRED" ); }
		}

		[NotNull]
		public static string TEXT
		{
			get { return RC.GetStr( "TEXT" ); }
		}

		[NotNull]
		public static string TEXT_REQUIRED_MSG
		{
			get { return RC.GetStr( "TEXT_REQUIRED_MSG" ); }
		}

		[NotNull]
		public static string TEXTURE_PREVIEW
		{
			get { return RC.GetStr( "TEXTURE_PREVIEW" ); }
		}

		[NotNull]
		public static string TEXTURES
		{
			get { return RC.GetStr( "TEXTURES" ); }
		}

		/// <summary>
		/// An identifier cannot hold a period, so the property name spells each period in the key
		/// as DOT.
		/// </summary>
		[NotNull]
		public static string THE_BACKUP_YOU_ARE_TRYING_TO_RESTORE_IS_FROM_AN_OLDER_VERSION_OF_JALTERELDOT__THIS_UTILITY_CANNOT_RESTORE_BACKUPS_FROM_OLDER_VERSIONSDOT
		{
			// The literal keeps both periods and the double underscore after the first one.
			// Collapsing them, or writing DOT as in the name, would turn it into a different key.
			get { return RC.GetStr( "THE_BACKUP_YOU_ARE_TRYING_TO_RESTORE_IS_FROM_AN_OLDER_VERSION_OF_JALTEREL.__THIS_UTILITY_CANNOT_RESTORE_BACKUPS_FROM_OLDER_VERSIONS." ); }
		}

		[NotNull]
		public static string THE_JEWELRY_REFERRAL_FORM_HAS_CHANGED_ARE_YOU_SURE_YOU_WANT_TO_CANCEL
		{
			get { return RC.GetStr( "THE_JEWELRY_REFERRAL_FORM_HAS_CHANGED_ARE_YOU_SURE_YOU_WANT_TO_CANCEL" ); }
		}

		[NotNull]
		public static string THICK
		{
			get { return RC.GetStr( "THICK" ); }
		}

		[NotNull]
		public static string THICKNESS
		{
			get { return RC.GetStr( "THICKNESS" ); }
		}

		[NotNull]
		public static string THICKNESS_LABEL
		{
			get { return RC.GetStr( "THICKNESS_LABEL" ); }
		}

		[NotNull]
		public static string THIRD
		{
			get { return RC.GetStr( "THIRD" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_INTEGRATION
		{
			get { return RC.GetStr( "THIRD_PARTY_INTEGRATION" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_JOBVIEW_COMMUNICATE
		{
			get { return RC.GetStr( "THIRD_PARTY_JOBVIEW_COMMUNICATE" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_MS_PROJECT_COMMUNICATE
		{
			get { return RC.GetStr( "THIRD_PARTY_MS_PROJECT_COMMUNICATE" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_QUICKBOOKS_COMMUNICATE
		{
			get { return RC.GetStr( "THIRD_PARTY_QUICKBOOKS_COMMUNICATE" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_SEND_TO_PSA
		{
			get { return RC.GetStr( "THIRD_PARTY_SEND_TO_PSA" ); }
		}

		[NotNull]
		public static string THIRD_PARTY_SETUP
		{
			get { return RC.GetStr( "THIRD_PARTY_SETUP" ); }
		}

		[NotNull]
		public static string THIRD_YEAR
		{
			get { return RC.GetStr( "THIRD_YEAR" ); }
		}

		[NotNull]
		public static string THIRDPARTY_MSPROJECT
		{
			get { return RC.GetStr( "THIRDPARTY_MSPROJECT" ); }
		}

		[NotNull]
		public static string THIRDPARTY_PSA_REST_CONTRACTOR
		{
			get { return RC.GetStr( "THIRDPARTY_PSA_REST_CONTRACTOR" ); }
		}

		[NotNull]
		public static string THIRDPARTY_QUICKBOOKS
		{
			get { return RC.GetStr( "THIRDPARTY_QUICKBOOKS" ); }
		}

		[NotNull]
		public static string THIS_ITEM_DOES_NOT_CONTAIN_ANY_ATTACHED_NOTES
		{
			get { return RC.GetStr( "THIS_ITEM_DOES_NOT_CONTAIN_ANY_ATTACHED_NOTES" ); }
		}

		[NotNull]
		public static string THIS_MAY_TAKE_SEVERAL_MINUTES
		{
			get { return RC.GetStr( "THIS_MAY_TAKE_SEVERAL_MINUTES" ); }
		}

		[NotNull]
		public static string THREE
		{
			get { return RC.GetStr( "THREE" ); }
		}

		[NotNull]
		public static string THREE_16TH_EQ_1
		{
			get { return RC.GetStr( "THREE_16TH_EQ_1" ); }
		}

		[NotNull]
		public static string THREE_32TH_EQ_1
		{
			get { return RC.GetStr( "THREE_32TH_EQ_1" ); }
		}

		[NotNull]
		public static string THREE_4TH_EQ_1
		{
			get { return RC.GetStr( "THREE_4TH_EQ_1" ); }
		}

		[NotNull]
		public static string THREE_8TH_EQ_1
		{
			get { return RC.GetStr( "THREE_8TH_EQ_1" ); }
		}

		[NotNull]
		public static string THREE_OR_MORE_BASE_SERVICE
		{
			get { return RC.GetStr( "THREE_OR_MORE_BASE_SERVICE" ); }
		}

		[NotNull]
		public static string THREE_OR_MORE_TRADES
		{
			get { return RC.GetStr( "THREE_OR_MORE_TRADES" ); }
		}

		[NotNull]
		public static string THURSDAY
		{
			get { return RC.GetStr( "THURSDAY" ); }
		}

		[NotNull]
		public static string TIE_IN_DOUBLED_RAFTERS_LABEL
		{
			get { return RC.GetStr( "TIE_IN_DOUBLED_RAFTERS_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_FASCIA_LENGTH_LABEL
		{
			get { return RC.GetStr( "TIE_IN_FASCIA_LENGTH_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_RAFTER_CENTERS_LABEL
		{
			get { return RC.GetStr( "TIE_IN_RAFTER_CENTERS_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_RAFTER_LENGTH_LABEL
		{
			get { return RC.GetStr( "TIE_IN_RAFTER_LENGTH_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_RAFTER_WIDTH_LABEL
		{
			get { return RC.GetStr( "TIE_IN_RAFTER_WIDTH_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_RIDGE_LENGTH_LABEL
		{
			get { return RC.GetStr( "TIE_IN_RIDGE_LENGTH_LABEL" ); }
		}

		[NotNull]
		public static string TIE_IN_ROOF_LABEL
		{
			get { return RC.GetStr( "TIE_IN_ROOF_LABEL" ); }
		}

		[NotNull]
		public static string TILE
		{
			get { return RC.GetStr( "TILE" ); }
		}

		[NotNull]
		public static string TILE_CAPS_FIRST
		{
			get { return RC.GetStr( "TILE_CAPS_FIRST" ); }
		}

		[NotNull]
		public static string TIME
		{
			get { return RC.GetStr( "TIME" ); }
		}

		[NotNull]
		public static string TIME_DAY_S
		{
			get { return RC.GetStr( "TIME_DAY_S" ); }
		}

		[NotNull]
		public static string TIME_HR_S
		{
			get { return RC.GetStr( "TIME_HR_S" ); }
		}

		[NotNull]
		public static string TIME_MIN_S
		{
			get { return RC.GetStr( "TIME_MIN_S" ); }
		}

		/// <summary>
		/// One argument, typed as object. Any value can be passed, and a value type such as an int
		/// or a date is boxed when it goes into the array.
		/// </summary>
		[NotNull]
		public static string TIME_OFF(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TIME_OFF", new object[] {arg0} );
		}

		[NotNull]
		public static string TIMED_BAK_OPEN
		{
			get { return RC.GetStr( "TIMED_BAK_OPEN" ); }
		}

		[NotNull]
		public static string TIMED_BAK_RESTORED
		{
			get { return RC.GetStr( "TIMED_BAK_RESTORED" ); }
		}

		/// <summary>
		/// The key wraps TJI in single quotes, which the property name drops because an identifier
		/// cannot hold a quote character. The three underscores after it appear in both.
		/// </summary>
		[NotNull]
		public static string TJI___13INCH_TO_16INCH
		{
			get { return RC.GetStr( "'TJI'___13INCH_TO_16INCH" ); }
		}

		[NotNull]
		public static string TJI___UP_TO_12INCH
		{
			// Here the key has underscore, hyphen, underscore where the name has three
			// underscores. This name and the one above share a shape, but their keys differ in
			// that middle character, so the two literals must not be swapped or unified.
			get { return RC.GetStr( "'TJI'_-_UP_TO_12INCH" ); }
		}

		[NotNull]
		public static string TOGGLE_FILTER_OFF
		{
			get { return RC.GetStr( "TOGGLE_FILTER_OFF" ); }
		}

		[NotNull]
		public static string TOGGLE_FILTER_ON
		{
			get { return RC.GetStr( "TOGGLE_FILTER_ON" ); }
		}

		[NotNull]
		public static string TOKENS
		{
			get { return RC.GetStr( "TOKENS" ); }
		}

		/// <summary>
		/// The code value to report is passed in as arg0. This is the only member in the TOL group
		/// that takes an argument; the rest are properties.
		/// </summary>
		[NotNull]
		public static string TOL_CODE_EXISTS(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TOL_CODE_EXISTS", new object[] {arg0} );
		}

		[NotNull]
		public static string TOL_EMPTY_FIELD
		{
			get { return RC.GetStr( "TOL_EMPTY_FIELD" ); }
		}

		[NotNull]
		public static string TOL_TOE
		{
			get { return RC.GetStr( "TOL_TOE" ); }
		}

		[NotNull]
		public static string TOL_TOL
		{
			get { return RC.GetStr( "TOL_TOL" ); }
		}

		[NotNull]
		public static string TOP_PLATES_LABEL
		{
			get { return RC.GetStr( "TOP_PLATES_LABEL" ); }
		}

		/// <summary>
		/// The name writes the positions as 0 and 1. The key literal itself contains {0} and {1}
		/// with braces, and it must keep them to remain the same key.
		/// </summary>
		[NotNull]
		public static string TOTAL_0_MINUS_INCLUDED_1(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			// The two arguments still travel separately in the array as arg0 then arg1, apart from
			// the braces that are part of the key text. For example, calls with (5, 2) and (2, 5)
			// pass arrays in opposite order.
			return RC.GetStr( "TOTAL_{0}_MINUS_INCLUDED_{1}", new object[] {arg0, arg1} );
		}

		[NotNull]
		public static string TOTAL_AFTER
		{
			get { return RC.GetStr( "TOTAL_AFTER" ); }
		}

		[NotNull]
		public static string TOTAL_BEFORE
		{
			get { return RC.GetStr( "TOTAL_BEFORE" ); }
		}

		[NotNull]
		public static string TOTAL_HIP_LEN
		{
			get { return RC.GetStr( "TOTAL_HIP_LEN" ); }
		}

		[NotNull]
		public static string TOTAL_RIDGE_LEN
		{
			get { return RC.GetStr( "TOTAL_RIDGE_LEN" ); }
		}

		[NotNull]
		public static string TOTAL_VAL_LEN
		{
			get { return RC.GetStr( "TOTAL_VAL_LEN" ); }
		}

		[NotNull]
		public static string TP_ACCT_SETUP
		{
			get { return RC.GetStr( "TP_ACCT_SETUP" ); }
		}

		[NotNull]
		public static string TP_ADD_EST_ERROR
		{
			get { return RC.GetStr( "TP_ADD_EST_ERROR" ); }
		}

		/// <summary>
		/// The count of arguments passed with the key is not checked against anything here; the
		/// array goes to RC.GetStr exactly as built. Adding or dropping a parameter changes only
		/// what this method sends.
		/// </summary>
		[NotNull]
		public static string TP_ADD_INV_ERROR(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			return RC.GetStr( "TP_ADD_INV_ERROR", new object[] {arg0, arg1} );
		}

		/// <summary>
		/// Like the other two-argument members, this one passes its values in parameter order.
		/// Callers must keep the same order when the resource text expects them in a given
		/// position.
		/// </summary>
		[NotNull]
		public static string TP_ADJ_MC(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			return RC.GetStr( "TP_ADJ_MC", new object[] {arg0, arg1} );
		}

		[NotNull]
		public static string TP_API_CLOSED
		{
			get { return RC.GetStr( "TP_API_CLOSED" ); }
		}

		[NotNull]
		public static string TP_BSC_ALL_PHASES
		{
			get { return RC.GetStr( "TP_BSC_ALL_PHASES" ); }
		}

		/// <summary>
		/// TP_BSC_ALL_PHASES above is a property, while this member and TP_BSC_COST_CODE below take
		/// one argument each. Members with a shared prefix do not share a signature, so each must
		/// be read on its own.
		/// </summary>
		[NotNull]
		public static string TP_BSC_CMP(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_BSC_CMP", new object[] {arg0} );
		}

		[NotNull]
		public static string TP_BSC_COST_CODE(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_BSC_COST_CODE", new object[] {arg0} );
		}

		[NotNull]
		public static string TP_CANT_FIND_QB_ITM(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_CANT_FIND_QB_ITM", new object[] {arg0} );
		}

		[NotNull]
		public static string TP_CAT(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_CAT", new object[] {arg0} );
		}

		[NotNull]
		public static string TP_CAT_DESC(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			return RC.GetStr( "TP_CAT_DESC", new object[] {arg0, arg1} );
		}

		/// <summary>
		/// Three arguments fill positions zero through two. Passing null is not stopped by this
		/// method itself; the NotNull marks on the parameters are attributes only, and this body
		/// does not test them.
		/// </summary>
		[NotNull]
		public static string TP_CAT_NO_COST_CODE(
			[NotNull] object arg0, 
			[NotNull] object arg1, 
			[NotNull] object arg2
		)
		{
			return RC.GetStr( "TP_CAT_NO_COST_CODE", new object[] {arg0, arg1, arg2} );
		}

		[NotNull]
		public static string TP_CAT_PHASE_NOT_MAPPED(
			[NotNull] object arg0, 
			[NotNull] object arg1
		)
		{
			return RC.GetStr( "TP_CAT_PHASE_NOT_MAPPED", new object[] {arg0, arg1} );
		}

		/// <summary>
		/// Five arguments, the most of any member in this file. The array holds arg0 through arg4
		/// in order, and every one is required by the signature, so a caller must supply all five
		/// even if one is unused for a given key.
		/// </summary>
		[NotNull]
		public static string TP_CMP_ITM_NOT_TRANSFER(
			[NotNull] object arg0, 
			[NotNull] object arg1, 
			[NotNull] object arg2, 
			[NotNull] object arg3, 
			[NotNull] object arg4
		)
		{
			return RC.GetStr( "TP_CMP_ITM_NOT_TRANSFER", new object[] {arg0, arg1, arg2, arg3, arg4} );
		}

		[NotNull]
		public static string TP_CMP_NOT_CONT(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_CMP_NOT_CONT", new object[] {arg0} );
		}

		[NotNull]
		public static string TP_CMP_NOT_TRANSFER(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_CMP_NOT_TRANSFER", new object[] {arg0} );
		}

		/// <summary>
		/// This key has the same stem as TP_CMP_NOT_TRANSFER above, but that member takes one
		/// argument and this one takes three. A caller switching between the two must change the
		/// argument list, not just the method name.
		/// </summary>
		[NotNull]
		public static string TP_CMP_TRANSFER(
			[NotNull] object arg0, 
			[NotNull] object arg1, 
			[NotNull] object arg2
		)
		{
			return RC.GetStr( "TP_CMP_TRANSFER", new object[] {arg0, arg1, arg2} );
		}

		[NotNull]
		public static string TP_COL_DESC
		{
			get { return RC.GetStr( "TP_COL_DESC" ); }
		}

		/// <summary>
		/// The last member follows the one-argument pattern. Its key literal matches its name
		/// exactly, so renaming the method with a refactoring tool would leave the key string
		/// unchanged unless the literal is edited too.
		/// </summary>
		[NotNull]
		public static string TP_CONTENTS(
			[NotNull] object arg0
		)
		{
			return RC.GetStr( "TP_CONTENTS", new object[] {arg0} );
		}
	}
}
