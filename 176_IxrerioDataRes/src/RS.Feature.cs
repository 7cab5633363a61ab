/*
 * Exposes a flat set of text entries on the static class RS, each a read-only property or static
 * method that hands a fixed key string, plus any caller-supplied arguments, to RC.GetStr and
 * returns that call's result unchanged. RS keeps no field or cache, so every read repeats the call
 * and all state sits on the RC side. Properties serve entries with no arguments, and methods serve
 * entries that carry one or two objects, passed through in parameter order. Except for one method,
 * each key is spelled exactly as its member name.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The [NotNull] marking declares the returned string non-null, but the getter makes no
		/// check of its own, so that promise depends entirely on what RC.GetStr returns for this
		/// key.
		/// </summary>
		[NotNull]
		public static string REPRICE_ATTR_OP
		{
			// The key literal repeats the property name exactly. Renaming the property does not
			// rename the key, so editing one without the other makes the member read an entry its
			// name no longer describes.
			get { return RC.GetStr("REPRICE_ATTR_OP"); }
		}

		[NotNull]
		public static string REPRICE_BSC_AFTER_HOURS
		{
			get { return RC.GetStr("REPRICE_BSC_AFTER_HOURS"); }
		}

		[NotNull]
		public static string REPRICE_BSC_BEFORE_HOURS
		{
			get { return RC.GetStr("REPRICE_BSC_BEFORE_HOURS"); }
		}

		[NotNull]
		public static string REPRICE_BSC_LINK_TEXT
		{
			get { return RC.GetStr("REPRICE_BSC_LINK_TEXT"); }
		}

		[NotNull]
		public static string REPRICE_BSC_NOTE
		{
			get { return RC.GetStr("REPRICE_BSC_NOTE"); }
		}

		/// <summary>
		/// This entry is a method rather than a property because it forwards an argument with the
		/// key. The parameter is typed object, so any value fits, and a value type such as an int
		/// is boxed on the way in.
		/// </summary>
		[NotNull]
		public static string REPRICE_NO_COMPLETE([NotNull] object arg0)
		{
			// Example: REPRICE_NO_COMPLETE(3) becomes RC.GetStr("REPRICE_NO_COMPLETE", 3), and how
			// the 3 is worked into the text is decided inside GetStr. The [NotNull] on arg0 is
			// only a marking: the body does not test it, so a null argument is forwarded as is.
			return RC.GetStr("REPRICE_NO_COMPLETE", arg0);
		}

		/// <summary>
		/// Like every property here, this one computes nothing locally. Two reads in a row make two
		/// separate calls, so any change on the RC side between them shows up in the second result.
		/// </summary>
		[NotNull]
		public static string REPRICE_NO_MIX_TYPES
		{
			get { return RC.GetStr("REPRICE_NO_MIX_TYPES"); }
		}

		[NotNull]
		public static string REPRICE_NO_XACTINFO
		{
			get { return RC.GetStr("REPRICE_NO_XACTINFO"); }
		}

		[NotNull]
		public static string REPRICE_NOT_SET
		{
			get { return RC.GetStr("REPRICE_NOT_SET"); }
		}

		/// <summary>
		/// The title text takes one argument, arg0, which is forwarded unchanged after the key.
		/// Callers cannot read this entry without supplying a value, unlike REPRICE_TITLE below,
		/// which is a separate argument-free key.
		/// </summary>
		[NotNull]
		public static string REPRICE_PROG_TITLE([NotNull] object arg0)
		{
			// The key and arg0 travel as two separate arguments, so the key string stays constant
			// whatever arg0 holds.
			return RC.GetStr("REPRICE_PROG_TITLE", arg0);
		}

		[NotNull]
		public static string REPRICE_TITLE
		{
			get { return RC.GetStr("REPRICE_TITLE"); }
		}

		[NotNull]
		public static string REPRICE_USE_CURRENT
		{
			get { return RC.GetStr("REPRICE_USE_CURRENT"); }
		}

		[NotNull]
		public static string REPUDIATED
		{
			get { return RC.GetStr("REPUDIATED"); }
		}

		/// <summary>
		/// The member name is used as the key exactly as written. A caller passes arg0, and the
		/// result is whatever RC.GetStr builds from that key and value.
		/// </summary>
		[NotNull]
		public static string REQ_WATER_CLASS([NotNull] object arg0)
		{
			// Example: REQ_WATER_CLASS("2") calls RC.GetStr("REQ_WATER_CLASS", "2"). A number
			// passed instead would arrive boxed, not converted to text here.
			return RC.GetStr("REQ_WATER_CLASS", arg0);
		}

		[NotNull]
		public static string REQUEST_CREATED
		{
			get { return RC.GetStr("REQUEST_CREATED"); }
		}

		[NotNull]
		public static string REQUEST_DATA
		{
			get { return RC.GetStr("REQUEST_DATA"); }
		}

		/// <summary>
		/// An argument-free property: callers that need to insert a field name must do so
		/// themselves, since this member forwards only its key.
		/// </summary>
		[NotNull]
		public static string REQUEST_DATA_CANNOT_BE_EMPTY
		{
			get { return RC.GetStr("REQUEST_DATA_CANNOT_BE_EMPTY"); }
		}

		[NotNull]
		public static string REQUEST_NOT_AVAILABLE
		{
			get { return RC.GetStr("REQUEST_NOT_AVAILABLE"); }
		}

		[NotNull]
		public static string REQUEST_PL_AND_PLS
		{
			get { return RC.GetStr("REQUEST_PL_AND_PLS"); }
		}

		[NotNull]
		public static string REQUEST_PL_CUSTOM_MENU
		{
			get { return RC.GetStr("REQUEST_PL_CUSTOM_MENU"); }
		}

		[NotNull]
		public static string REQUEST_PL_MENU
		{
			get { return RC.GetStr("REQUEST_PL_MENU"); }
		}

		[NotNull]
		public static string REQUEST_PL_XW_MENU
		{
			get { return RC.GetStr("REQUEST_PL_XW_MENU"); }
		}
		/// <summary>
		/// Each REQUEST_ entry is independent. No shared prefix handling exists, so adding a new
		/// request message means adding a new member with its own literal key.
		/// </summary>
		[NotNull]
		public static string REQUEST_SENT
		{
			get { return RC.GetStr("REQUEST_SENT"); }
		}

		/// <summary>
		/// The three REQUESTED_LABOR_RATE_ members differ only in their final suffix, and each has
		/// its own key. No method builds the key from a unit code, so a caller choosing by unit
		/// must pick the matching property itself.
		/// </summary>
		[NotNull]
		public static string REQUESTED_LABOR_RATE_SF
		{
			get { return RC.GetStr("REQUESTED_LABOR_RATE_SF"); }
		}

		[NotNull]
		public static string REQUESTED_LABOR_RATE_SQ
		{
			get { return RC.GetStr("REQUESTED_LABOR_RATE_SQ"); }
		}

		[NotNull]
		public static string REQUESTED_LABOR_RATE_SY
		{
			get { return RC.GetStr("REQUESTED_LABOR_RATE_SY"); }
		}

		[NotNull]
		public static string REQUESTED_NOT_EXIST_LORDEVEX
		{
			get { return RC.GetStr("REQUESTED_NOT_EXIST_LORDEVEX"); }
		}

		/// <summary>
		/// An argument-free entry. Whatever the text says about rules, this member neither
		/// validates nor formats anything and only returns what GetStr yields.
		/// </summary>
		[NotNull]
		public static string REQUIRED_FIELD_RULES
		{
			get { return RC.GetStr("REQUIRED_FIELD_RULES"); }
		}

		[NotNull]
		public static string RESEND_COLLABORATION
		{
			get { return RC.GetStr("RESEND_COLLABORATION"); }
		}

		[NotNull]
		public static string RESEQUENCE_DONE
		{
			get { return RC.GetStr("RESEQUENCE_DONE"); }
		}

		[NotNull]
		public static string RESEQUENCE_LINE_NUMBERS
		{
			get { return RC.GetStr("RESEQUENCE_LINE_NUMBERS"); }
		}

		[NotNull]
		public static string RESERVATION_OF_RIGHTS
		{
			get { return RC.GetStr("RESERVATION_OF_RIGHTS"); }
		}

		[NotNull]
		public static string RESERVE
		{
			get { return RC.GetStr("RESERVE"); }
		}

		/// <summary>
		/// The RESET_ members from here on are all argument-free properties, so each read is a
		/// plain key lookup through RC.GetStr with nothing supplied by the caller.
		/// </summary>
		[NotNull]
		public static string RESET_BUTTON
		{
			get { return RC.GetStr("RESET_BUTTON"); }
		}

		[NotNull]
		public static string RESET_QR
		{
			get { return RC.GetStr("RESET_QR"); }
		}

		/// <summary>
		/// The key is spelled exactly as the member name, including its spelling. Correcting one
		/// without the other would point this member at a different key.
		/// </summary>
		[NotNull]
		public static string RESET_QR_CONTIUNE_MSG
		{
			get { return RC.GetStr("RESET_QR_CONTIUNE_MSG"); }
		}

		[NotNull]
		public static string RESET_SUMMARY_VIEW_LOW_RES
		{
			get { return RC.GetStr("RESET_SUMMARY_VIEW_LOW_RES"); }
		}

		[NotNull]
		public static string RESET_SUMMARY_VIEW_STANDARD
		{
			get { return RC.GetStr("RESET_SUMMARY_VIEW_STANDARD"); }
		}

		[NotNull]
		public static string RESET_SUMMARY_VIEWS
		{
			get { return RC.GetStr("RESET_SUMMARY_VIEWS"); }
		}

		[NotNull]
		public static string RESET_TO_DEFAULTS
		{
			get { return RC.GetStr("RESET_TO_DEFAULTS"); }
		}

		[NotNull]
		public static string RESET_VIEW_TO_DEFAULTS
		{
			get { return RC.GetStr("RESET_VIEW_TO_DEFAULTS"); }
		}

		[NotNull]
		public static string RESET_WINDOWS_MENU
		{
			get { return RC.GetStr("RESET_WINDOWS_MENU"); }
		}

		[NotNull]
		public static string RESIDENTIAL
		{
			get { return RC.GetStr("RESIDENTIAL"); }
		}

		[NotNull]
		public static string RESOURCE_DOESNT_EXIST
		{
			get { return RC.GetStr("RESOURCE_DOESNT_EXIST"); }
		}

		[NotNull]
		public static string RESOURCE_IS_OVERSCHEDULED
		{
			get { return RC.GetStr("RESOURCE_IS_OVERSCHEDULED"); }
		}

		/// <summary>
		/// A method because the print title carries one argument, which is forwarded after the key
		/// without inspection or conversion.
		/// </summary>
		[NotNull]
		public static string RESOURCE_LIST_PRINT_TITLE([NotNull] object arg0)
		{
			// Example: RESOURCE_LIST_PRINT_TITLE(name) calls
			// RC.GetStr("RESOURCE_LIST_PRINT_TITLE", name), and the result is returned as is.
			return RC.GetStr("RESOURCE_LIST_PRINT_TITLE", arg0);
		}

		[NotNull]
		public static string RESOURCE_MUST_HAVE_VALUE
		{
			get { return RC.GetStr("RESOURCE_MUST_HAVE_VALUE"); }
		}

		[NotNull]
		public static string RESOURCE_ON_VACATION
		{
			get { return RC.GetStr("RESOURCE_ON_VACATION"); }
		}

		/// <summary>
		/// Of the three RESOURCE_SELECTED_ confirmation entries, this one and the qualify entry
		/// take one argument. The vacation confirmation is a property and takes none, so call sites
		/// for the three are not interchangeable.
		/// </summary>
		[NotNull]
		public static string RESOURCE_SELECTED_DISQUALIFY_CONFIRM([NotNull] object arg0)
		{
			return RC.GetStr("RESOURCE_SELECTED_DISQUALIFY_CONFIRM", arg0);
		}

		[NotNull]
		public static string RESOURCE_SELECTED_NOT_QUALIFIED
		{
			get { return RC.GetStr("RESOURCE_SELECTED_NOT_QUALIFIED"); }
		}

		/// <summary>
		/// A property, so unlike its qualify and disqualify neighbours it cannot receive a value
		/// from the caller. Any detail needed in the text must already be part of what GetStr
		/// returns for the bare key.
		/// </summary>
		[NotNull]
		public static string RESOURCE_SELECTED_ON_VACATION_CONFIRM
		{
			get { return RC.GetStr("RESOURCE_SELECTED_ON_VACATION_CONFIRM"); }
		}

		/// <summary>
		/// The mirror of RESOURCE_SELECTED_DISQUALIFY_CONFIRM: same single object argument,
		/// different key. The two bodies differ only in the literal passed.
		/// </summary>
		[NotNull]
		public static string RESOURCE_SELECTED_QUALIFY_CONFIRM([NotNull] object arg0)
		{
			return RC.GetStr("RESOURCE_SELECTED_QUALIFY_CONFIRM", arg0);
		}

		[NotNull]
		public static string RESTARTING_ESTIMATE
		{
			get { return RC.GetStr("RESTARTING_ESTIMATE"); }
		}

		[NotNull]
		public static string RESTORE_DATA
		{
			get { return RC.GetStr("RESTORE_DATA"); }
		}

		[NotNull]
		public static string RESTORE_DATABASE
		{
			get { return RC.GetStr("RESTORE_DATABASE"); }
		}

		/// <summary>
		/// RESTORE_FAILED and RESTORE_SUCCESSFUL are separate keys. The class has no member that
		/// picks between them by outcome, so callers must choose.
		/// </summary>
		[NotNull]
		public static string RESTORE_FAILED
		{
			get { return RC.GetStr("RESTORE_FAILED"); }
		}

		[NotNull]
		public static string RESTORE_SUCCESSFUL
		{
			get { return RC.GetStr("RESTORE_SUCCESSFUL"); }
		}

		[NotNull]
		public static string RESTORED_MATERIAL
		{
			get { return RC.GetStr("RESTORED_MATERIAL"); }
		}

		/// <summary>
		/// The RESTORED_MATERIAL_ entries form a family by naming only. Each is its own property
		/// with its own key, and nothing here maps a material value to the matching member.
		/// </summary>
		[NotNull]
		public static string RESTORED_MATERIAL_CARPET
		{
			get { return RC.GetStr("RESTORED_MATERIAL_CARPET"); }
		}

		[NotNull]
		public static string RESTORED_MATERIAL_CERAMIC_TILE
		{
			get { return RC.GetStr("RESTORED_MATERIAL_CERAMIC_TILE"); }
		}

		[NotNull]
		public static string RESTORED_MATERIAL_CONCRETE
		{
			get { return RC.GetStr("RESTORED_MATERIAL_CONCRETE"); }
		}

		[NotNull]
		public static string RESTORED_MATERIAL_VINYL
		{
			get { return RC.GetStr("RESTORED_MATERIAL_VINYL"); }
		}

		[NotNull]
		public static string RESTORED_MATERIAL_WOOD
		{
			get { return RC.GetStr("RESTORED_MATERIAL_WOOD"); }
		}

		[NotNull]
		public static string RESTORING_TABLES
		{
			get { return RC.GetStr("RESTORING_TABLES"); }
		}

		[NotNull]
		public static string RESULTS_COMBINED_ITEMS
		{
			get { return RC.GetStr("RESULTS_COMBINED_ITEMS"); }
		}

		[NotNull]
		public static string RESULTS_NOT_YET_CALCULATED
		{
			get { return RC.GetStr("RESULTS_NOT_YET_CALCULATED"); }
		}

		[NotNull]
		public static string RESULTS_VENDOR_ITEMS
		{
			get { return RC.GetStr("RESULTS_VENDOR_ITEMS"); }
		}

		/// <summary>
		/// An argument-free entry whose key is taken verbatim from the member name. The service
		/// named in it plays no part in this code, which only returns text.
		/// </summary>
		[NotNull]
		public static string RETRIEVE_FROM_JALTEREL_ONLINE
		{
			get { return RC.GetStr("RETRIEVE_FROM_JALTEREL_ONLINE"); }
		}

		[NotNull]
		public static string RETRIEVING
		{
			get { return RC.GetStr("RETRIEVING"); }
		}

		[NotNull]
		public static string RETRIEVING_TEMPLATES
		{
			get { return RC.GetStr("RETRIEVING_TEMPLATES"); }
		}

		[NotNull]
		public static string RETRY
		{
			get { return RC.GetStr("RETRY"); }
		}

		[NotNull]
		public static string RETURN_LICENSES_TO_XACTNET
		{
			get { return RC.GetStr("RETURN_LICENSES_TO_XACTNET"); }
		}

		[NotNull]
		public static string REVIEW_AND_UPDATE
		{
			get { return RC.GetStr("REVIEW_AND_UPDATE"); }
		}

		[NotNull]
		public static string RIDGE_LENGTH_LABEL
		{
			get { return RC.GetStr("RIDGE_LENGTH_LABEL"); }
		}

		[NotNull]
		public static string RIF_EXPORT_PATH_BAD
		{
			get { return RC.GetStr("RIF_EXPORT_PATH_BAD"); }
		}

		[NotNull]
		public static string RISE
		{
			get { return RC.GetStr("RISE"); }
		}

		[NotNull]
		public static string RISE_LABEL
		{
			get { return RC.GetStr("RISE_LABEL"); }
		}

		/// <summary>
		/// Each RISK_CAT_ entry from here down is a separate argument-free property. No collection
		/// or enumeration ties them together here, so code listing categories must name each one,
		/// and adding a category means adding both a member and its key literal.
		/// </summary>
		[NotNull]
		public static string RISK_CAT_AGGRESSIVE_DOG
		{
			get { return RC.GetStr("RISK_CAT_AGGRESSIVE_DOG"); }
		}

		[NotNull]
		public static string RISK_CAT_AKITA
		{
			get { return RC.GetStr("RISK_CAT_AKITA"); }
		}

		[NotNull]
		public static string RISK_CAT_AREAS_OF_DISREPAIR
		{
			get { return RC.GetStr("RISK_CAT_AREAS_OF_DISREPAIR"); }
		}

		[NotNull]
		public static string RISK_CAT_BROKEN_STEPS_SIDEWALKS
		{
			get { return RC.GetStr("RISK_CAT_BROKEN_STEPS_SIDEWALKS"); }
		}

		[NotNull]
		public static string RISK_CAT_BUSINESS_ON_PREMISES
		{
			get { return RC.GetStr("RISK_CAT_BUSINESS_ON_PREMISES"); }
		}

		[NotNull]
		public static string RISK_CAT_CHOW
		{
			get { return RC.GetStr("RISK_CAT_CHOW"); }
		}

		[NotNull]
		public static string RISK_CAT_CONDITION_OF_OUTBUILDINGS
		{
			get { return RC.GetStr("RISK_CAT_CONDITION_OF_OUTBUILDINGS"); }
		}

		[NotNull]
		public static string RISK_CAT_DEBRIS_ON_PREMISES
		{
			get { return RC.GetStr("RISK_CAT_DEBRIS_ON_PREMISES"); }
		}

		[NotNull]
		public static string RISK_CAT_DETERIORATED_CONDITION
		{
			get { return RC.GetStr("RISK_CAT_DETERIORATED_CONDITION"); }
		}

		[NotNull]
		public static string RISK_CAT_DETERIORATED_SHINGLES
		{
			get { return RC.GetStr("RISK_CAT_DETERIORATED_SHINGLES"); }
		}

		[NotNull]
		public static string RISK_CAT_DETERIORATED_SIDING
		{
			get { return RC.GetStr("RISK_CAT_DETERIORATED_SIDING"); }
		}

		[NotNull]
		public static string RISK_CAT_DOG_BITE
		{
			get { return RC.GetStr("RISK_CAT_DOG_BITE"); }
		}

		[NotNull]
		public static string RISK_CAT_FARM_OUTBUILDING
		{
			get { return RC.GetStr("RISK_CAT_FARM_OUTBUILDING"); }
		}

		[NotNull]
		public static string RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL
		{
			get { return RC.GetStr("RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL"); }
		}

		[NotNull]
		public static string RISK_CAT_IMPROPER_SHINGLE_INSTALLATION
		{
			get { return RC.GetStr("RISK_CAT_IMPROPER_SHINGLE_INSTALLATION"); }
		}

		[NotNull]
		public static string RISK_CAT_IMPROPER_STOVE_INSTALLATION
		{
			get { return RC.GetStr("RISK_CAT_IMPROPER_STOVE_INSTALLATION"); }
		}

		[NotNull]
		public static string RISK_CAT_IMPROPER_WIRING_INSTALLATION
		{
			get { return RC.GetStr("RISK_CAT_IMPROPER_WIRING_INSTALLATION"); }
		}

		[NotNull]
		public static string RISK_CAT_IN_GARAGE_OUTBUILDING
		{
			get { return RC.GetStr("RISK_CAT_IN_GARAGE_OUTBUILDING"); }
		}

		[NotNull]
		public static string RISK_CAT_INELIGIBLE_ANIMALS
		{
			get { return RC.GetStr("RISK_CAT_INELIGIBLE_ANIMALS"); }
		}

		[NotNull]
		public static string RISK_CAT_INSURED_NOT_ON_PREMISES
		{
			get { return RC.GetStr("RISK_CAT_INSURED_NOT_ON_PREMISES"); }
		}

		[NotNull]
		public static string RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY
		{
			get { return RC.GetStr("RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY"); }
		}

		[NotNull]
		public static string RISK_CAT_KNOB_AND_TUBE
		{
			get { return RC.GetStr("RISK_CAT_KNOB_AND_TUBE"); }
		}

		/// <summary>
		/// The digits are part of the key text only. No number is passed as an argument, and
		/// nothing here compares against that value.
		/// </summary>
		[NotNull]
		public static string RISK_CAT_LESS_THAN_100_AMP
		{
			get { return RC.GetStr("RISK_CAT_LESS_THAN_100_AMP"); }
		}

		[NotNull]
		public static string RISK_CAT_LIABILITY_EXPOSURE
		{
			get { return RC.GetStr("RISK_CAT_LIABILITY_EXPOSURE"); }
		}

		[NotNull]
		public static string RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY
		{
			get { return RC.GetStr("RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY"); }
		}

		[NotNull]
		public static string RISK_CAT_MISSING_SHINGLES
		{
			get { return RC.GetStr("RISK_CAT_MISSING_SHINGLES"); }
		}

		[NotNull]
		public static string RISK_CAT_MIXTURE_OF_LISTED_BREEDS
		{
			get { return RC.GetStr("RISK_CAT_MIXTURE_OF_LISTED_BREEDS"); }
		}

		[NotNull]
		public static string RISK_CAT_NO_HANDRAILS
		{
			get { return RC.GetStr("RISK_CAT_NO_HANDRAILS"); }
		}

		[NotNull]
		public static string RISK_CAT_OVERINSURED
		{
			get { return RC.GetStr("RISK_CAT_OVERINSURED"); }
		}

		[NotNull]
		public static string RISK_CAT_PEELING_PAINT
		{
			get { return RC.GetStr("RISK_CAT_PEELING_PAINT"); }
		}

		[NotNull]
		public static string RISK_CAT_PIT_BULL
		{
			get { return RC.GetStr("RISK_CAT_PIT_BULL"); }
		}

		[NotNull]
		public static string RISK_CAT_POLICY_TYPE_COVERAGE
		{
			get { return RC.GetStr("RISK_CAT_POLICY_TYPE_COVERAGE"); }
		}

		[NotNull]
		public static string RISK_CAT_POOL_NO_FENCE
		{
			get { return RC.GetStr("RISK_CAT_POOL_NO_FENCE"); }
		}

		[NotNull]
		public static string RISK_CAT_PRIMARY_HEAT_SOURCE
		{
			get { return RC.GetStr("RISK_CAT_PRIMARY_HEAT_SOURCE"); }
		}

		[NotNull]
		public static string RISK_CAT_PROPERTY_MAINTENANCE
		{
			get { return RC.GetStr("RISK_CAT_PROPERTY_MAINTENANCE"); }
		}

		[NotNull]
		public static string RISK_CAT_REPTILE
		{
			get { return RC.GetStr("RISK_CAT_REPTILE"); }
		}

		[NotNull]
		public static string RISK_CAT_ROOFING
		{
			get { return RC.GetStr("RISK_CAT_ROOFING"); }
		}

		[NotNull]
		public static string RISK_CAT_ROT_MOLD
		{
			get { return RC.GetStr("RISK_CAT_ROT_MOLD"); }
		}

		[NotNull]
		public static string RISK_CAT_ROTTWEILER
		{
			get { return RC.GetStr("RISK_CAT_ROTTWEILER"); }
		}

		[NotNull]
		public static string RISK_CAT_SOFFIT_CONDITION
		{
			get { return RC.GetStr("RISK_CAT_SOFFIT_CONDITION"); }
		}

		[NotNull]
		public static string RISK_CAT_STRUCTURAL
		{
			get { return RC.GetStr("RISK_CAT_STRUCTURAL"); }
		}

		[NotNull]
		public static string RISK_CAT_TOTAL_STRUCTURAL_LOSS
		{
			get { return RC.GetStr("RISK_CAT_TOTAL_STRUCTURAL_LOSS"); }
		}

		[NotNull]
		public static string RISK_CAT_TRAINED_GUARD_DOG
		{
			get { return RC.GetStr("RISK_CAT_TRAINED_GUARD_DOG"); }
		}

		[NotNull]
		public static string RISK_CAT_UNDERINSURED
		{
			get { return RC.GetStr("RISK_CAT_UNDERINSURED"); }
		}

		[NotNull]
		public static string RISK_CAT_UNLISTED_SITUATION
		{
			get { return RC.GetStr("RISK_CAT_UNLISTED_SITUATION"); }
		}

		[NotNull]
		public static string RISK_CAT_VACANT
		{
			get { return RC.GetStr("RISK_CAT_VACANT"); }
		}

		[NotNull]
		public static string RISK_CAT_WIRING
		{
			get { return RC.GetStr("RISK_CAT_WIRING"); }
		}

		[NotNull]
		public static string RISK_CAT_WOLF
		{
			get { return RC.GetStr("RISK_CAT_WOLF"); }
		}

		[NotNull]
		public static string RISK_CAT_WOOD_BURNER_STOVE
		{
			get { return RC.GetStr("RISK_CAT_WOOD_BURNER_STOVE"); }
		}

		[NotNull]
		public static string ROK
		{
			get { return RC.GetStr("ROK"); }
		}

		/// <summary>
		/// An argument-free property distinct from ROK above. The two keys share a prefix but
		/// nothing else, and each read is its own GetStr call.
		/// </summary>
		[NotNull]
		public static string ROK_REFERENCE_REQUIRED
		{
			get { return RC.GetStr("ROK_REFERENCE_REQUIRED"); }
		}

		[NotNull]
		public static string ROLES_COLUMN
		{
			get { return RC.GetStr("ROLES_COLUMN"); }
		}

		[NotNull]
		public static string ROOF_ANNOTATIONS_SECTION_DESC
		{
			get { return RC.GetStr("ROOF_ANNOTATIONS_SECTION_DESC"); }
		}

		[NotNull]
		public static string ROOF_INSPECTION_REQUIRED
		{
			get { return RC.GetStr("ROOF_INSPECTION_REQUIRED"); }
		}

		[NotNull]
		public static string ROOF_LENGTH
		{
			get { return RC.GetStr("ROOF_LENGTH"); }
		}

		[NotNull]
		public static string ROOF_LENGTH_LABEL
		{
			get { return RC.GetStr("ROOF_LENGTH_LABEL"); }
		}

		[NotNull]
		public static string ROOF_MEASURE_SL_TITLE
		{
			get { return RC.GetStr("ROOF_MEASURE_SL_TITLE"); }
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_MISSING_INFO
		{
			get { return RC.GetStr("ROOF_MEASUREMENT_MISSING_INFO"); }
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_OTHER_PROVIDERS
		{
			get { return RC.GetStr("ROOF_MEASUREMENT_OTHER_PROVIDERS"); }
		}

		/// <summary>
		/// Takes one argument that is forwarded unchanged after the key, so the outbox text can
		/// differ per call while the key stays fixed.
		/// </summary>
		[NotNull]
		public static string ROOF_MEASUREMENT_OUTBOX([NotNull] object arg0)
		{
			return RC.GetStr("ROOF_MEASUREMENT_OUTBOX", arg0);
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_PROVIDER_ORDER
		{
			get { return RC.GetStr("ROOF_MEASUREMENT_PROVIDER_ORDER"); }
		}

		/// <summary>
		/// Takes two arguments, passed to GetStr as arg0 then arg1. Both are typed object, so
		/// swapping them at a call site compiles without complaint and simply swaps their positions
		/// in the call.
		/// </summary>
		[NotNull]
		public static string ROOF_MEASUREMENT_REJECTION([NotNull] object arg0, [NotNull] object arg1)
		{
			// Example: ROOF_MEASUREMENT_REJECTION(id, reason) calls
			// RC.GetStr("ROOF_MEASUREMENT_REJECTION", id, reason), and the [NotNull] markings do
			// not stop a null from reaching that call.
			return RC.GetStr("ROOF_MEASUREMENT_REJECTION", arg0, arg1);
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_REQUEST
		{
			get { return RC.GetStr("ROOF_MEASUREMENT_REQUEST"); }
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_REQUEST_TITLE
		{
			get { return RC.GetStr("ROOF_MEASUREMENT_REQUEST_TITLE"); }
		}

		[NotNull]
		public static string ROOF_MEASUREMENTS
		{
			get { return RC.GetStr("ROOF_MEASUREMENTS"); }
		}

		/// <summary>
		/// This member sits among the ROOF_ entries though its key begins differently. Member order
		/// has no effect on lookup, since each getter names its key directly.
		/// </summary>
		[NotNull]
		public static string PROPERTY_MEASUREMENTS
		{
			get { return RC.GetStr("PROPERTY_MEASUREMENTS"); }
		}
		/// <summary>
		/// Like its neighbour above, placed here by the file's layout only. The key literal alone
		/// decides which entry is read.
		/// </summary>
		[NotNull]
		public static string ROOF_AND_PROPERTY_DATA
		{
			get { return RC.GetStr("ROOF_AND_PROPERTY_DATA"); }
		}

		/// <summary>
		/// The member name and the key differ here: the key passed is the literal text
		/// ROOF_NAME_{0}, braces included, while arg0 travels as a separate argument. Searching for
		/// the member name will not find the key.
		/// </summary>
		[NotNull]
		public static string ROOF_NAME_0([NotNull] object arg0)
		{
			// Example: ROOF_NAME_0(2) calls RC.GetStr("ROOF_NAME_{0}", 2). The key stays the same
			// for every argument, so only GetStr can make the result vary with the value.
			return RC.GetStr("ROOF_NAME_{0}", arg0);
		}

		[NotNull]
		public static string ROOF_PARTIAL_REPLACEMENT
		{
			get { return RC.GetStr("ROOF_PARTIAL_REPLACEMENT"); }
		}

		[NotNull]
		public static string ROOF_TOTAL_REPLACEMENT
		{
			get { return RC.GetStr("ROOF_TOTAL_REPLACEMENT"); }
		}

		[NotNull]
		public static string ROOF_VENDOR
		{
			get { return RC.GetStr("ROOF_VENDOR"); }
		}

		[NotNull]
		public static string ROOF_WALL
		{
			get { return RC.GetStr("ROOF_WALL"); }
		}

		[NotNull]
		public static string ROOF_WIDTH
		{
			get { return RC.GetStr("ROOF_WIDTH"); }
		}

		[NotNull]
		public static string ROOF_WIDTH_LABEL
		{
			get { return RC.GetStr("ROOF_WIDTH_LABEL"); }
		}

		[NotNull]
		public static string ROOFING_ASSEMBLY_WIZARD
		{
			get { return RC.GetStr("ROOFING_ASSEMBLY_WIZARD"); }
		}

		/// <summary>
		/// ROOFING_REMOVE_SQ and ROOFING_REPLACE_SQ are paired by naming, but each is read
		/// independently through its own key.
		/// </summary>
		[NotNull]
		public static string ROOFING_REMOVE_SQ
		{
			get { return RC.GetStr("ROOFING_REMOVE_SQ"); }
		}

		[NotNull]
		public static string ROOFING_REPLACE_SQ
		{
			get { return RC.GetStr("ROOFING_REPLACE_SQ"); }
		}

		[NotNull]
		public static string ROOMS
		{
			get { return RC.GetStr("ROOMS"); }
		}

		/// <summary>
		/// ROTATE_IMAGE_CCW and ROTATE_IMAGE_CW only supply text. No rotation happens here, and the
		/// two differ solely in the key they pass.
		/// </summary>
		[NotNull]
		public static string ROTATE_IMAGE_CCW
		{
			get { return RC.GetStr("ROTATE_IMAGE_CCW"); }
		}

		[NotNull]
		public static string ROTATE_IMAGE_CW
		{
			get { return RC.GetStr("ROTATE_IMAGE_CW"); }
		}
	}
}
