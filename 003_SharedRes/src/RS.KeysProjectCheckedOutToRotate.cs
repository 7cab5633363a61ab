/*
 * Provides named text values as static members, each fetching its text by passing RC.GetStr a
 * string key spelled the same as the member. Members that need no input are read-only properties.
 * Members whose text takes one value are methods that pass arg0 on as the second argument. Nothing
 * is cached or stored here, so every property read or method call makes a new RC.GetStr call. The
 * class therefore holds no state and needs no setup or call order of its own.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Collections;

namespace Shared.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The key literal and the method name match only by convention, and the compiler does not
		/// link them. Renaming this method leaves the fetched text unchanged. Editing only the
		/// literal changes which text every caller receives.
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT_WAS_RELEASED( [NotNull] object arg0 )
		{
			// arg0 is typed object, so a value type passed here, such as an int count, is boxed.
			// This method adds nothing of its own and passes the value to RC.GetStr unchanged
			// alongside the key.
			return RC.GetStr("PROJECT_CHECKED_OUT_WAS_RELEASED", arg0);
		}

		[NotNull]
		public static string PROJECT_CLOSED
		{
			get
			{
				// There is no backing field, so this getter runs on every read. Reading
				// PROJECT_CLOSED twice makes two RC.GetStr calls. A caller that needs one
				// consistent value across a long operation should read it once into a local.
				return RC.GetStr("PROJECT_CLOSED");
			}
		}

		/// <summary>
		/// This key is separate from the PROJECT_CLOSED property and takes one argument. The two
		/// texts are fetched independently, so changing one key's text does not affect the other.
		/// </summary>
		[NotNull]
		public static string PROJECT_HAS_BEEN_CLOSED( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_HAS_BEEN_CLOSED", arg0);
		}

		[NotNull]
		public static string PROJECT_HAS_BEEN_REASSIGNED( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_HAS_BEEN_REASSIGNED", arg0);
		}

		[NotNull]
		public static string PROJECT_LIST
		{
			get
			{
				return RC.GetStr("PROJECT_LIST");
			}
		}

		[NotNull]
		public static string PROJECT_LISTS
		{
			get
			{
				return RC.GetStr("PROJECT_LISTS");
			}
		}

		/// <summary>
		/// PROJECT_LOAD_FAILED and PROJECT_LOAD_FAILED_TRY_DOWNLOAD are separate keys. This one
		/// forwards arg0 and the other takes nothing. Neither calls the other, so a caller picks
		/// one explicitly rather than getting a fallback.
		/// </summary>
		[NotNull]
		public static string PROJECT_LOAD_FAILED( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_LOAD_FAILED", arg0);
		}

		[NotNull]
		public static string PROJECT_LOAD_FAILED_TRY_DOWNLOAD
		{
			get
			{
				return RC.GetStr("PROJECT_LOAD_FAILED_TRY_DOWNLOAD");
			}
		}

		/// <summary>
		/// PROJECT_LOCK_BROKEN and PROJECT_LOCKED differ in spelling as well as meaning (LOCK_
		/// versus LOCKED). Each forwards its own single argument, so a caller must use the exact
		/// member for the key it wants.
		/// </summary>
		[NotNull]
		public static string PROJECT_LOCK_BROKEN( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_LOCK_BROKEN", arg0);
		}

		[NotNull]
		public static string PROJECT_LOCKED( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_LOCKED", arg0);
		}

		[NotNull]
		public static string PROJECT_NAME_PARAM( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_NAME_PARAM", arg0);
		}

		[NotNull]
		public static string PROJECT_NOT_FOUND( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_NOT_FOUND", arg0);
		}

		[NotNull]
		public static string PROJECT_NOTES
		{
			get
			{
				return RC.GetStr("PROJECT_NOTES");
			}
		}

		[NotNull]
		public static string PROJECT_OPEN_IN_ONLINE
		{
			get
			{
				return RC.GetStr("PROJECT_OPEN_IN_ONLINE");
			}
		}

		[NotNull]
		public static string PROJECT_SAVE_FAILED
		{
			get
			{
				return RC.GetStr("PROJECT_SAVE_FAILED");
			}
		}

		[NotNull]
		public static string PROJECT_TOO_BIG_FOR_NON_WIFI( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_TOO_BIG_FOR_NON_WIFI", arg0);
		}

		[NotNull]
		public static string PROJECT_UPDATED
		{
			get
			{
				return RC.GetStr("PROJECT_UPDATED");
			}
		}

		/// <summary>
		/// PROJECT_WAS_NOT_CHECKED_OUT and PROJECT_CHECKED_OUT_WAS_RELEASED both take exactly one
		/// argument under their own key. A caller switching between them keeps the same call shape
		/// and passes a single value.
		/// </summary>
		[NotNull]
		public static string PROJECT_WAS_NOT_CHECKED_OUT( [NotNull] object arg0 )
		{
			return RC.GetStr("PROJECT_WAS_NOT_CHECKED_OUT", arg0);
		}

		[NotNull]
		public static string PROJECTS
		{
			get
			{
				return RC.GetStr("PROJECTS");
			}
		}

		[NotNull]
		public static string PROMOTIONAL_ALERT_MESSAGE
		{
			get
			{
				return RC.GetStr("PROMOTIONAL_ALERT_MESSAGE");
			}
		}

		[NotNull]
		public static string PROPERTIES
		{
			get
			{
				return RC.GetStr("PROPERTIES");
			}
		}

		[NotNull]
		public static string PROPERTY_IMPORT_ERROR_MESSAGE
		{
			get
			{
				return RC.GetStr("PROPERTY_IMPORT_ERROR_MESSAGE");
			}
		}

		[NotNull]
		public static string PROPERTY_INSIGHT_REQUEST
		{
			get
			{
				return RC.GetStr("PROPERTY_INSIGHT_REQUEST");
			}
		}

		[NotNull]
		public static string PROPERTY_INSIGHT_REQUEST_COMPLETE
		{
			get
			{
				return RC.GetStr("PROPERTY_INSIGHT_REQUEST_COMPLETE");
			}
		}

		[NotNull]
		public static string PROPERTY_INSIGHT_REQUEST_SUBMITTED
		{
			get
			{
				return RC.GetStr("PROPERTY_INSIGHT_REQUEST_SUBMITTED");
			}
		}

		[NotNull]
		public static string PROPERTY_LOCKED_PROMPT
		{
			get
			{
				return RC.GetStr("PROPERTY_LOCKED_PROMPT");
			}
		}

		[NotNull]
		public static string PROPERTY_MEASUREMENTS
		{
			get
			{
				return RC.GetStr("PROPERTY_MEASUREMENTS");
			}
		}

		[NotNull]
		public static string PROPERTY_REQ_FAILURE
		{
			get
			{
				return RC.GetStr("PROPERTY_REQ_FAILURE");
			}
		}

		[NotNull]
		public static string PROPERTY_REQ_SUCCESS
		{
			get
			{
				return RC.GetStr("PROPERTY_REQ_SUCCESS");
			}
		}

		/// <summary>
		/// Every PROPGROUPID_ member from here down to PROPGROUPID_VARIABLES is a parameterless
		/// getter that follows the same pattern. Adding another group means adding a property whose
		/// literal equals the intended key.
		/// </summary>
		[NotNull]
		public static string PROPGROUPID_ARC
		{
			get
			{
				return RC.GetStr("PROPGROUPID_ARC");
			}
		}

		[NotNull]
		public static string PROPGROUPID_BEAM_BLOCK
		{
			get
			{
				return RC.GetStr("PROPGROUPID_BEAM_BLOCK");
			}
		}

		[NotNull]
		public static string PROPGROUPID_BEHAVIOR
		{
			get
			{
				return RC.GetStr("PROPGROUPID_BEHAVIOR");
			}
		}

		[NotNull]
		public static string PROPGROUPID_CARPET_VINYL
		{
			get
			{
				return RC.GetStr("PROPGROUPID_CARPET_VINYL");
			}
		}

		[NotNull]
		public static string PROPGROUPID_CAVITY_WALL
		{
			get
			{
				return RC.GetStr("PROPGROUPID_CAVITY_WALL");
			}
		}

		[NotNull]
		public static string PROPGROUPID_CEILING
		{
			get
			{
				return RC.GetStr("PROPGROUPID_CEILING");
			}
		}

		[NotNull]
		public static string PROPGROUPID_CONCRETE
		{
			get
			{
				return RC.GetStr("PROPGROUPID_CONCRETE");
			}
		}

		[NotNull]
		public static string PROPGROUPID_CONSTRUCTION
		{
			get
			{
				return RC.GetStr("PROPGROUPID_CONSTRUCTION");
			}
		}

		[NotNull]
		public static string PROPGROUPID_DEBUG
		{
			get
			{
				return RC.GetStr("PROPGROUPID_DEBUG");
			}
		}

		[NotNull]
		public static string PROPGROUPID_DIMENSIONS
		{
			get
			{
				return RC.GetStr("PROPGROUPID_DIMENSIONS");
			}
		}

		[NotNull]
		public static string PROPGROUPID_DISPLAY
		{
			get
			{
				return RC.GetStr("PROPGROUPID_DISPLAY");
			}
		}

		[NotNull]
		public static string PROPGROUPID_FENCE
		{
			get
			{
				return RC.GetStr("PROPGROUPID_FENCE");
			}
		}

		[NotNull]
		public static string PROPGROUPID_FLOORING
		{
			get
			{
				return RC.GetStr("PROPGROUPID_FLOORING");
			}
		}

		[NotNull]
		public static string PROPGROUPID_FOOTINGS
		{
			get
			{
				return RC.GetStr("PROPGROUPID_FOOTINGS");
			}
		}

		[NotNull]
		public static string PROPGROUPID_FRAMING
		{
			get
			{
				return RC.GetStr("PROPGROUPID_FRAMING");
			}
		}

		[NotNull]
		public static string PROPGROUPID_GENERAL
		{
			get
			{
				return RC.GetStr("PROPGROUPID_GENERAL");
			}
		}

		[NotNull]
		public static string PROPGROUPID_PARAPET
		{
			get
			{
				return RC.GetStr("PROPGROUPID_PARAPET");
			}
		}

		[NotNull]
		public static string PROPGROUPID_RAILING
		{
			get
			{
				return RC.GetStr("PROPGROUPID_RAILING");
			}
		}

		[NotNull]
		public static string PROPGROUPID_STAIRCASE
		{
			get
			{
				return RC.GetStr("PROPGROUPID_STAIRCASE");
			}
		}

		[NotNull]
		public static string PROPGROUPID_TYPE_AND_STYLE
		{
			get
			{
				return RC.GetStr("PROPGROUPID_TYPE_AND_STYLE");
			}
		}

		[NotNull]
		public static string PROPGROUPID_VARIABLES
		{
			get
			{
				return RC.GetStr("PROPGROUPID_VARIABLES");
			}
		}

		[NotNull]
		public static string QUANTITY
		{
			get
			{
				return RC.GetStr("QUANTITY");
			}
		}

		[NotNull]
		public static string QUARTER
		{
			get
			{
				return RC.GetStr("QUARTER");
			}
		}

		[NotNull]
		public static string RAIL_ORIENT_HORIZ
		{
			get
			{
				return RC.GetStr("RAIL_ORIENT_HORIZ");
			}
		}

		[NotNull]
		public static string RAIL_ORIENT_VERT
		{
			get
			{
				return RC.GetStr("RAIL_ORIENT_VERT");
			}
		}

		[NotNull]
		public static string RAILING_BALUSTRADE
		{
			get
			{
				return RC.GetStr("RAILING_BALUSTRADE");
			}
		}

		[NotNull]
		public static string RANGE_VIOLATION
		{
			get
			{
				return RC.GetStr("RANGE_VIOLATION");
			}
		}

		[NotNull]
		public static string RATE
		{
			get
			{
				return RC.GetStr("RATE");
			}
		}

		[NotNull]
		public static string RATING_ALERT_MESSAGE
		{
			get
			{
				return RC.GetStr("RATING_ALERT_MESSAGE");
			}
		}

		/// <summary>
		/// No platform check happens in this class. RATING_ALERT_MESSAGE and
		/// RATING_ALERT_MESSAGE_ANDROID are two independent keys, and the calling code decides
		/// which one to read.
		/// </summary>
		[NotNull]
		public static string RATING_ALERT_MESSAGE_ANDROID
		{
			get
			{
				return RC.GetStr("RATING_ALERT_MESSAGE_ANDROID");
			}
		}

		[NotNull]
		public static string RCBAP
		{
			get
			{
				return RC.GetStr("RCBAP");
			}
		}

		[NotNull]
		public static string RCV
		{
			get
			{
				return RC.GetStr("RCV");
			}
		}

		[NotNull]
		public static string RE_INSPECT
		{
			get
			{
				return RC.GetStr("RE_INSPECT");
			}
		}

		[NotNull]
		public static string REASON_TO_REJECT_REQUIRED
		{
			get
			{
				return RC.GetStr("REASON_TO_REJECT_REQUIRED");
			}
		}

		[NotNull]
		public static string RECENTLY_USED
		{
			get
			{
				return RC.GetStr("RECENTLY_USED");
			}
		}

		[NotNull]
		public static string RECENTLY_USED_ITEMS
		{
			get
			{
				return RC.GetStr("RECENTLY_USED_ITEMS");
			}
		}

		[NotNull]
		public static string RECOVERABLE
		{
			get
			{
				return RC.GetStr("RECOVERABLE");
			}
		}

		[NotNull]
		public static string RECTANGLE
		{
			get
			{
				return RC.GetStr("RECTANGLE");
			}
		}

		/// <summary>
		/// REF_SEARCH, REFERENCE_SEARCH and REFERENCE_SEARCH_TAB are three separate keys with no
		/// link between them here. Changing the text behind one leaves the other two as they were.
		/// </summary>
		[NotNull]
		public static string REF_SEARCH
		{
			get
			{
				return RC.GetStr("REF_SEARCH");
			}
		}

		[NotNull]
		public static string REFERENCE
		{
			get
			{
				return RC.GetStr("REFERENCE");
			}
		}

		[NotNull]
		public static string REFERENCE_SEARCH
		{
			get
			{
				return RC.GetStr("REFERENCE_SEARCH");
			}
		}

		[NotNull]
		public static string REFERENCE_SEARCH_TAB
		{
			get
			{
				return RC.GetStr("REFERENCE_SEARCH_TAB");
			}
		}

		[NotNull]
		public static string REFRESHING_MAP
		{
			get
			{
				return RC.GetStr("REFRESHING_MAP");
			}
		}

		[NotNull]
		public static string REG_INSTRUCTIONS
		{
			get
			{
				return RC.GetStr("REG_INSTRUCTIONS");
			}
		}

		[NotNull]
		public static string REG_INSTRUCTIONS_TITLE
		{
			get
			{
				return RC.GetStr("REG_INSTRUCTIONS_TITLE");
			}
		}

		[NotNull]
		public static string REGION_AND_LANGUAGE
		{
			get
			{
				return RC.GetStr("REGION_AND_LANGUAGE");
			}
		}

		[NotNull]
		public static string REGION_LANG_FORMAT
		{
			get
			{
				return RC.GetStr("REGION_LANG_FORMAT");
			}
		}

		/// <summary>
		/// No case conversion happens in this class. Any capitalisation difference between this and
		/// REGION_LANG_FORMAT comes from the separate key, not from code here.
		/// </summary>
		[NotNull]
		public static string REGION_LANGUAGE_FORMAT_CAPS
		{
			get
			{
				return RC.GetStr("REGION_LANGUAGE_FORMAT_CAPS");
			}
		}

		[NotNull]
		public static string REGION_SELECTION
		{
			get
			{
				return RC.GetStr("REGION_SELECTION");
			}
		}

		[NotNull]
		public static string REGISTER
		{
			get
			{
				return RC.GetStr("REGISTER");
			}
		}

		[NotNull]
		public static string REGISTER_VELMERO_TO_DOWNLOAD_PRICELIST
		{
			get
			{
				return RC.GetStr("REGISTER_VELMERO_TO_DOWNLOAD_PRICELIST");
			}
		}

		[NotNull]
		public static string REGISTER_XID
		{
			get
			{
				return RC.GetStr("REGISTER_XID");
			}
		}

		[NotNull]
		public static string REGISTERED
		{
			get
			{
				return RC.GetStr("REGISTERED");
			}
		}

		[NotNull]
		public static string REGISTERING
		{
			get
			{
				return RC.GetStr("REGISTERING");
			}
		}

		[NotNull]
		public static string REGISTRATION
		{
			get
			{
				return RC.GetStr("REGISTRATION");
			}
		}

		/// <summary>
		/// REGISTRATION and REGISTRATION_CAPS are fetched under different keys, and nothing here
		/// derives one from the other. Upper-casing REGISTRATION at a call site is not the same as
		/// reading this member.
		/// </summary>
		[NotNull]
		public static string REGISTRATION_CAPS
		{
			get
			{
				return RC.GetStr("REGISTRATION_CAPS");
			}
		}

		[NotNull]
		public static string REGISTRATION_ERROR
		{
			get
			{
				return RC.GetStr("REGISTRATION_ERROR");
			}
		}

		[NotNull]
		public static string REGISTRATION_FAILED
		{
			get
			{
				return RC.GetStr("REGISTRATION_FAILED");
			}
		}

		[NotNull]
		public static string REGISTRATION_WAS_SUCCESSFUL
		{
			get
			{
				return RC.GetStr("REGISTRATION_WAS_SUCCESSFUL");
			}
		}

		[NotNull]
		public static string REJECT
		{
			get
			{
				return RC.GetStr("REJECT");
			}
		}

		[NotNull]
		public static string RELATED
		{
			get
			{
				return RC.GetStr("RELATED");
			}
		}

		/// <summary>
		/// RELATED is a parameterless property and RELATED_TO is a method taking arg0. Because
		/// properties cannot take parameters, any key whose text needs a value must be exposed as a
		/// method like this one.
		/// </summary>
		[NotNull]
		public static string RELATED_TO( [NotNull] object arg0 )
		{
			return RC.GetStr("RELATED_TO", arg0);
		}

		[NotNull]
		public static string REMOVE_PRICE
		{
			get
			{
				return RC.GetStr("REMOVE_PRICE");
			}
		}

		[NotNull]
		public static string REMOVING_PIN_FROM_MAP
		{
			get
			{
				return RC.GetStr("REMOVING_PIN_FROM_MAP");
			}
		}

		[NotNull]
		public static string RENAME_MACRO
		{
			get
			{
				return RC.GetStr("RENAME_MACRO");
			}
		}

		[NotNull]
		public static string RENAME_SKETCH
		{
			get
			{
				return RC.GetStr("RENAME_SKETCH");
			}
		}

		/// <summary>
		/// The single argument is forwarded as given. A caller wanting two values in the message
		/// must combine them into one object before calling, since only arg0 is accepted.
		/// </summary>
		[NotNull]
		public static string RENAMED_MSG( [NotNull] object arg0 )
		{
			return RC.GetStr("RENAMED_MSG", arg0);
		}

		[NotNull]
		public static string RENEW
		{
			get
			{
				return RC.GetStr("RENEW");
			}
		}

		[NotNull]
		public static string REOPEN
		{
			get
			{
				return RC.GetStr("REOPEN");
			}
		}

		[NotNull]
		public static string REOPEN_TASK
		{
			get
			{
				return RC.GetStr("REOPEN_TASK");
			}
		}

		/// <summary>
		/// REOPEN_TASK_DESCRIPTION is its own key with one argument, separate from the
		/// parameterless REOPEN_TASK. Updating one text does not update the other.
		/// </summary>
		[NotNull]
		public static string REOPEN_TASK_DESCRIPTION( [NotNull] object arg0 )
		{
			return RC.GetStr("REOPEN_TASK_DESCRIPTION", arg0);
		}

		[NotNull]
		public static string REPLACE_PRICE
		{
			get
			{
				return RC.GetStr("REPLACE_PRICE");
			}
		}

		[NotNull]
		public static string REPORT_FAILED
		{
			get
			{
				return RC.GetStr("REPORT_FAILED");
			}
		}

		[NotNull]
		public static string REPORT_TEXT
		{
			get
			{
				return RC.GetStr("REPORT_TEXT");
			}
		}

		[NotNull]
		public static string REPORT_UPLOADED
		{
			get
			{
				return RC.GetStr("REPORT_UPLOADED");
			}
		}

		[NotNull]
		public static string REPORTS
		{
			get
			{
				return RC.GetStr("REPORTS");
			}
		}

		[NotNull]
		public static string REPRICE_ITEMS
		{
			get
			{
				return RC.GetStr("REPRICE_ITEMS");
			}
		}

		[NotNull]
		public static string REPRICING
		{
			get
			{
				return RC.GetStr("REPRICING");
			}
		}

		[NotNull]
		public static string REQ_ROOF_INSIGHT
		{
			get
			{
				return RC.GetStr("REQ_ROOF_INSIGHT");
			}
		}

		[NotNull]
		public static string REQ_ROOF_INSIGHT_INSTRUCTIONS
		{
			get
			{
				return RC.GetStr("REQ_ROOF_INSIGHT_INSTRUCTIONS");
			}
		}

		[NotNull]
		public static string REQ_ROOF_INSIGHT_SUBMIT
		{
			get
			{
				return RC.GetStr("REQ_ROOF_INSIGHT_SUBMIT");
			}
		}

		/// <summary>
		/// This is one of the few members in this range that forwards an argument. The arg0 given
		/// here is handed to RC.GetStr untouched together with the key.
		/// </summary>
		[NotNull]
		public static string REQ_WATER_CLASS( [NotNull] object arg0 )
		{
			return RC.GetStr("REQ_WATER_CLASS", arg0);
		}

		[NotNull]
		public static string REQUEST
		{
			get
			{
				return RC.GetStr("REQUEST");
			}
		}

		[NotNull]
		public static string REQUEST_COMPLETE
		{
			get
			{
				return RC.GetStr("REQUEST_COMPLETE");
			}
		}

		[NotNull]
		public static string REQUEST_FAILED
		{
			get
			{
				return RC.GetStr("REQUEST_FAILED");
			}
		}

		[NotNull]
		public static string REQUEST_PRICE_LIST
		{
			get
			{
				return RC.GetStr("REQUEST_PRICE_LIST");
			}
		}

		[NotNull]
		public static string REQUEST_TIMED_OUT
		{
			get
			{
				return RC.GetStr("REQUEST_TIMED_OUT");
			}
		}

		[NotNull]
		public static string REQUESTING_LICENSE
		{
			get
			{
				return RC.GetStr("REQUESTING_LICENSE");
			}
		}

		[NotNull]
		public static string REQUESTING_PRICE_LIST
		{
			get
			{
				return RC.GetStr("REQUESTING_PRICE_LIST");
			}
		}

		[NotNull]
		public static string REQUIRED
		{
			get
			{
				return RC.GetStr("REQUIRED");
			}
		}

		[NotNull]
		public static string REQUIRED_FIELD_DEFAULT
		{
			get
			{
				return RC.GetStr("REQUIRED_FIELD_DEFAULT");
			}
		}

		[NotNull]
		public static string REQUIRED_FIELDS
		{
			get
			{
				return RC.GetStr("REQUIRED_FIELDS");
			}
		}

		[NotNull]
		public static string RESEQUENCE_LINE_ITEMS
		{
			get
			{
				return RC.GetStr("RESEQUENCE_LINE_ITEMS");
			}
		}

		[NotNull]
		public static string RESEQUENCE_LINE_ITEMS_PROMPT
		{
			get
			{
				return RC.GetStr("RESEQUENCE_LINE_ITEMS_PROMPT");
			}
		}

		[NotNull]
		public static string RESET
		{
			get
			{
				return RC.GetStr("RESET");
			}
		}

		[NotNull]
		public static string RESET_PASSWORD
		{
			get
			{
				return RC.GetStr("RESET_PASSWORD");
			}
		}

		/// <summary>
		/// RESET_PASSWORD, RESET_PASSWORD_LBL and RESETTING_PASSWORD are three distinct keys. The
		/// suffix and verb form are part of each literal, so a mistyped member name fails to
		/// compile, but a mistyped literal does not.
		/// </summary>
		[NotNull]
		public static string RESET_PASSWORD_LBL
		{
			get
			{
				return RC.GetStr("RESET_PASSWORD_LBL");
			}
		}

		[NotNull]
		public static string RESETTING_PASSWORD
		{
			get
			{
				return RC.GetStr("RESETTING_PASSWORD");
			}
		}

		[NotNull]
		public static string RESTART_SKETCHCAM
		{
			get
			{
				return RC.GetStr("RESTART_SKETCHCAM");
			}
		}

		[NotNull]
		public static string RESTORATION_SERVICE_REMODEL
		{
			get
			{
				return RC.GetStr("RESTORATION_SERVICE_REMODEL");
			}
		}

		[NotNull]
		public static string RETRIEVAL_FAILED
		{
			get
			{
				return RC.GetStr("RETRIEVAL_FAILED");
			}
		}

		[NotNull]
		public static string RETRIEVE_DATA_ERROR
		{
			get
			{
				return RC.GetStr("RETRIEVE_DATA_ERROR");
			}
		}

		[NotNull]
		public static string RETRIEVING
		{
			get
			{
				return RC.GetStr("RETRIEVING");
			}
		}

		[NotNull]
		public static string RETRY
		{
			get
			{
				return RC.GetStr("RETRY");
			}
		}

		[NotNull]
		public static string RETURN_TO_PROJECT_LIST
		{
			get
			{
				return RC.GetStr("RETURN_TO_PROJECT_LIST");
			}
		}

		[NotNull]
		public static string RETURN_TO_SKETCH
		{
			get
			{
				return RC.GetStr("RETURN_TO_SKETCH");
			}
		}

		[NotNull]
		public static string REVIEW_ACCEPT_LICENSE
		{
			get
			{
				return RC.GetStr("REVIEW_ACCEPT_LICENSE");
			}
		}

		[NotNull]
		public static string RIDGE
		{
			get
			{
				return RC.GetStr("RIDGE");
			}
		}

		[NotNull]
		public static string ROK_REFERENCE_REQUIRED
		{
			get
			{
				return RC.GetStr("ROK_REFERENCE_REQUIRED");
			}
		}

		[NotNull]
		public static string ROLE_INFO
		{
			get
			{
				return RC.GetStr("ROLE_INFO");
			}
		}

		[NotNull]
		public static string ROLES
		{
			get
			{
				return RC.GetStr("ROLES");
			}
		}

		[NotNull]
		public static string ROLL
		{
			get
			{
				return RC.GetStr("ROLL");
			}
		}

		[NotNull]
		public static string ROOF
		{
			get
			{
				return RC.GetStr("ROOF");
			}
		}

		[NotNull]
		public static string ROOF_DAMAGE
		{
			get
			{
				return RC.GetStr("ROOF_DAMAGE");
			}
		}

		[NotNull]
		public static string ROOF_DATA_UPDATED
		{
			get
			{
				return RC.GetStr("ROOF_DATA_UPDATED");
			}
		}

		[NotNull]
		public static string ROOF_IMPORT_ERROR
		{
			get
			{
				return RC.GetStr("ROOF_IMPORT_ERROR");
			}
		}

		[NotNull]
		public static string ROOF_IMPORT_ERROR_MESSAGE
		{
			get
			{
				return RC.GetStr("ROOF_IMPORT_ERROR_MESSAGE");
			}
		}

		[NotNull]
		public static string ROOF_INSIGHT_PRICING_TEXT
		{
			get
			{
				return RC.GetStr("ROOF_INSIGHT_PRICING_TEXT");
			}
		}

		[NotNull]
		public static string ROOF_INSIGHT_REQUEST
		{
			get
			{
				return RC.GetStr("ROOF_INSIGHT_REQUEST");
			}
		}

		[NotNull]
		public static string ROOF_INSIGHT_REQUEST_COMPLETE
		{
			get
			{
				return RC.GetStr("ROOF_INSIGHT_REQUEST_COMPLETE");
			}
		}

		[NotNull]
		public static string ROOF_INSIGHT_REQUEST_SUBMITTED
		{
			get
			{
				return RC.GetStr("ROOF_INSIGHT_REQUEST_SUBMITTED");
			}
		}

		[NotNull]
		public static string ROOF_MEASUREMENT_FAIL
		{
			get
			{
				return RC.GetStr("ROOF_MEASUREMENT_FAIL");
			}
		}

		[NotNull]
		public static string ROOF_MEASUREMENTS
		{
			get
			{
				return RC.GetStr("ROOF_MEASUREMENTS");
			}
		}

		[NotNull]
		public static string ROOF_PARTIAL_REPLACEMENT
		{
			get
			{
				return RC.GetStr("ROOF_PARTIAL_REPLACEMENT");
			}
		}

		[NotNull]
		public static string ROOF_PROPERTIES
		{
			get
			{
				return RC.GetStr("ROOF_PROPERTIES");
			}
		}

		/// <summary>
		/// ROOF_REQ_FAILURE and ROOF_REQ_SUCCESS mirror PROPERTY_REQ_FAILURE and
		/// PROPERTY_REQ_SUCCESS but use their own keys. The roof and property texts can therefore
		/// differ, and callers must choose the member matching their request kind.
		/// </summary>
		[NotNull]
		public static string ROOF_REQ_FAILURE
		{
			get
			{
				return RC.GetStr("ROOF_REQ_FAILURE");
			}
		}

		[NotNull]
		public static string ROOF_REQ_SUCCESS
		{
			get
			{
				return RC.GetStr("ROOF_REQ_SUCCESS");
			}
		}

		[NotNull]
		public static string ROOF_TOTAL_REPLACEMENT
		{
			get
			{
				return RC.GetStr("ROOF_TOTAL_REPLACEMENT");
			}
		}

		[NotNull]
		public static string ROOF_TYPE
		{
			get
			{
				return RC.GetStr("ROOF_TYPE");
			}
		}

		[NotNull]
		public static string ROOM
		{
			get
			{
				return RC.GetStr("ROOM");
			}
		}

		[NotNull]
		public static string ROOM_PROPERTIES
		{
			get
			{
				return RC.GetStr("ROOM_PROPERTIES");
			}
		}

		[NotNull]
		public static string ROOM_TYPE
		{
			get
			{
				return RC.GetStr("ROOM_TYPE");
			}
		}

		/// <summary>
		/// This getter, like its neighbours, takes no input, so its text cannot name a particular
		/// room. A caller needing that detail has to add it to the returned string itself.
		/// </summary>
		[NotNull]
		public static string ROOMS_REQUIRE_DESTINATION
		{
			get
			{
				return RC.GetStr("ROOMS_REQUIRE_DESTINATION");
			}
		}

		/// <summary>
		/// Callers should compare against the value this getter returns, not the literal "ROTATE".
		/// The text handed back is whatever RC.GetStr yields for that key, which need not equal the
		/// key.
		/// </summary>
		[NotNull]
		public static string ROTATE
		{
			get
			{
				return RC.GetStr("ROTATE");
			}
		}
	}
}
