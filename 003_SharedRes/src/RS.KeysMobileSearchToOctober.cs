/*
 * Gives the string resource keys MOBILE_SEARCH through OCTOBER as static members of RS. Each
 * member passes a key spelled the same as its own name to RC.GetStr and returns what comes back,
 * without changing it. Keys that need no values are read-only properties. Keys that take values
 * are methods, and their object arguments are passed on in the order they are declared. RS has no
 * fields, so members share no state, need no call order, and every access makes a new lookup.
 */
#region Auto-generated class by RSGenerator 1.19.502.1024 at 2/22/2019 8:36:41 PM
using Core.Sys.NoRes;

namespace Shared.Res
{
	/// <summary>
	/// Auto-generated class containing resource references.
	/// Environment and RSGeneratorVersion: .NETFramework,Version=v4.6.2 1.19.502.1024
	/// WARNING: DO NOT MODIFY! Changes will be lost if the code is regenerated.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// NotNull tells callers they may count on a string. The getter does no null check of its
		/// own, so the promise holds only as far as RC.GetStr keeps it.
		/// </summary>
		[NotNull]
		public static string MOBILE_SEARCH
		{
			// The literal key, not the property name, decides what is fetched. The compiler cannot
			// check it against the resource data. Like every member here, keep it spelled exactly
			// the same as the member name so the two stay easy to match.
			get { return RC.GetStr("MOBILE_SEARCH"); }
		}

		[NotNull]
		public static string MOBILE_STREET
		{
			get { return RC.GetStr("MOBILE_STREET"); }
		}

		[NotNull]
		public static string MOBILE_TO
		{
			// A get accessor runs its body on every access. Reading MOBILE_TO twice therefore
			// makes two RC.GetStr calls, and RS keeps neither result.
			get { return RC.GetStr("MOBILE_TO"); }
		}

		[NotNull]
		public static string MOBILE_USERNAME
		{
			get { return RC.GetStr("MOBILE_USERNAME"); }
		}

		[NotNull]
		public static string MOBILE_WINDOW
		{
			get { return RC.GetStr("MOBILE_WINDOW"); }
		}

		[NotNull]
		public static string MODEL_STATEMENTS
		{
			get { return RC.GetStr("MODEL_STATEMENTS"); }
		}

		[NotNull]
		public static string MONTHS
		{
			// MONTHS is fetched by its fixed key like any other member. No calendar lookup or
			// culture-based date formatting takes place in RS.
			get { return RC.GetStr("MONTHS"); }
		}

		[NotNull]
		public static string MORE
		{
			get { return RC.GetStr("MORE"); }
		}

		[NotNull]
		public static string MORE_INFO
		{
			get { return RC.GetStr("MORE_INFO"); }
		}

		[NotNull]
		public static string MORE_LOWER_CASE
		{
			// MORE_LOWER_CASE is a separate key, not MORE passed through ToLower. The two texts
			// are looked up independently, and nothing here links them.
			get { return RC.GetStr("MORE_LOWER_CASE"); }
		}

		[NotNull]
		public static string MORE_OPTIONS
		{
			get { return RC.GetStr("MORE_OPTIONS"); }
		}

		[NotNull]
		public static string MORTGAGEE
		{
			get { return RC.GetStr("MORTGAGEE"); }
		}

		[NotNull]
		public static string MORTGAGEES
		{
			// MORTGAGEES is a separate key from MORTGAGEE. RS has no plural logic, so the caller
			// must pick singular or plural from its own count.
			get { return RC.GetStr("MORTGAGEES"); }
		}

		[NotNull]
		public static string MORTGAGEES_NAME
		{
			get { return RC.GetStr("MORTGAGEES_NAME"); }
		}

		[NotNull]
		public static string MOVE_TO_ALBUM
		{
			get { return RC.GetStr("MOVE_TO_ALBUM"); }
		}

		[NotNull]
		public static string MSG_ADDED
		{
			get { return RC.GetStr("MSG_ADDED"); }
		}

		/// <summary>
		/// This key takes a value, so it is a method rather than a property. Callers write
		/// RS.MSG_APPLY_MACRO(x), and turning a member from one form into the other changes every
		/// call site.
		/// </summary>
		[NotNull]
		public static string MSG_APPLY_MACRO([NotNull] object arg0)
		{
			// arg0 is passed to RC.GetStr after the key as an object, so a value-type argument is
			// boxed. RS neither formats nor checks the argument, and the NotNull on it only states
			// an expectation.
			return RC.GetStr("MSG_APPLY_MACRO", arg0);
		}

		[NotNull]
		public static string MSG_CANT_ADD_SKETCH_MACROS
		{
			get { return RC.GetStr("MSG_CANT_ADD_SKETCH_MACROS"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_ADDR
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_ADDR"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_COMPANY
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_COMPANY"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_COMPANY_HEADER
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_COMPANY_HEADER"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_CONTACT
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_CONTACT"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_COVERAGE
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_COVERAGE"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_DATE
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_DATE"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_ITEM
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_ITEM"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_LABOR_MINIMUM
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_LABOR_MINIMUM"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_MODEL_STATEMENT
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_MODEL_STATEMENT"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_PHONE
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_PHONE"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_PHOTO
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_PHOTO"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_PRICELIST
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_PRICELIST"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_PROJECT
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_PROJECT"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_REMOVE_REPORT
		{
			get { return RC.GetStr("MSG_CONFIRM_REMOVE_REPORT"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_SWITCH_PRICE_LIST
		{
			get { return RC.GetStr("MSG_CONFIRM_SWITCH_PRICE_LIST"); }
		}

		[NotNull]
		public static string MSG_CONFIRM_UPLOAD_PROJECT
		{
			get { return RC.GetStr("MSG_CONFIRM_UPLOAD_PROJECT"); }
		}

		[NotNull]
		public static string MSG_DATE_IN_FUTURE
		{
			get { return RC.GetStr("MSG_DATE_IN_FUTURE"); }
		}

		[NotNull]
		public static string MSG_EMPTY_RSHEADER_LIST
		{
			get { return RC.GetStr("MSG_EMPTY_RSHEADER_LIST"); }
		}

		[NotNull]
		public static string MSG_EWD2_UPGRADE_ITEMS_MISSING_COVERAGE
		{
			get { return RC.GetStr("MSG_EWD2_UPGRADE_ITEMS_MISSING_COVERAGE"); }
		}

		[NotNull]
		public static string MSG_ITEM_ADD_FAILURE([NotNull] object arg0)
		{
			// Takes one value, the same way MSG_APPLY_MACRO does. The argument is handed on
			// untouched together with the "MSG_ITEM_ADD_FAILURE" key.
			return RC.GetStr("MSG_ITEM_ADD_FAILURE", arg0);
		}

		[NotNull]
		public static string MSG_ITEM_ADD_SUCCESS([NotNull] object arg0)
		{
			// Has the same one-argument shape as MSG_ITEM_ADD_FAILURE but a different key.
			// Choosing success or failure is up to the caller; nothing here decides it.
			return RC.GetStr("MSG_ITEM_ADD_SUCCESS", arg0);
		}

		[NotNull]
		public static string MSG_ITEMS_ADD_FAILURE([NotNull] object arg0)
		{
			// MSG_ITEMS_ADD_FAILURE differs from MSG_ITEM_ADD_FAILURE by one letter and is a
			// different key. Because both take a single object, calling the wrong one still
			// compiles.
			return RC.GetStr("MSG_ITEMS_ADD_FAILURE", arg0);
		}

		[NotNull]
		public static string MSG_MACROS_NOT_AVAILABLE
		{
			get { return RC.GetStr("MSG_MACROS_NOT_AVAILABLE"); }
		}

		[NotNull]
		public static string MSG_MUST_SUPPLY_POSTAL_CODE
		{
			get { return RC.GetStr("MSG_MUST_SUPPLY_POSTAL_CODE"); }
		}

		[NotNull]
		public static string MSG_MUST_SUPPLY_PRICE_LIST_NAME
		{
			get { return RC.GetStr("MSG_MUST_SUPPLY_PRICE_LIST_NAME"); }
		}

		[NotNull]
		public static string MSG_NO_ACCOUNTS
		{
			get { return RC.GetStr("MSG_NO_ACCOUNTS"); }
		}

		[NotNull]
		public static string MSG_NO_COMPATIBLE_ACCOUNTS_FOUND
		{
			get { return RC.GetStr("MSG_NO_COMPATIBLE_ACCOUNTS_FOUND"); }
		}

		[NotNull]
		public static string MSG_NO_ITEMS_ADDED([NotNull] object arg0)
		{
			// Has the same single-argument form as the neighbouring
			// MSG_NO_ITEMS_ADDED_SKETCH_MACRO. Each has its own key, and the value passed is
			// forwarded as given.
			return RC.GetStr("MSG_NO_ITEMS_ADDED", arg0);
		}

		[NotNull]
		public static string MSG_NO_ITEMS_ADDED_SKETCH_MACRO([NotNull] object arg0)
		{
			return RC.GetStr("MSG_NO_ITEMS_ADDED_SKETCH_MACRO", arg0);
		}

		[NotNull]
		public static string MSG_NO_PRINTER_SELECTED
		{
			get { return RC.GetStr("MSG_NO_PRINTER_SELECTED"); }
		}

		[NotNull]
		public static string MSG_PHOTO_ANNOTATION_EDIT_MISSING_BOX
		{
			get { return RC.GetStr("MSG_PHOTO_ANNOTATION_EDIT_MISSING_BOX"); }
		}

		[NotNull]
		public static string MSG_PL_CHANGED
		{
			get { return RC.GetStr("MSG_PL_CHANGED"); }
		}

		[NotNull]
		public static string MSG_PL_INDEX_FINISHED
		{
			get { return RC.GetStr("MSG_PL_INDEX_FINISHED"); }
		}

		[NotNull]
		public static string MSG_PL_INDEXING
		{
			get { return RC.GetStr("MSG_PL_INDEXING"); }
		}

		[NotNull]
		public static string MSG_REPRICE_FINISHED([NotNull] object arg0, [NotNull] object arg1)
		{
			// The only two-argument member in this range. arg0 and arg1 reach RC.GetStr in that
			// order after the key. Both are typed object, so if a call site swaps them, the
			// compiler cannot catch it.
			return RC.GetStr("MSG_REPRICE_FINISHED", arg0, arg1);
		}

		[NotNull]
		public static string MSG_SAVING
		{
			get { return RC.GetStr("MSG_SAVING"); }
		}

		[NotNull]
		public static string MSG_SEARCHING
		{
			get { return RC.GetStr("MSG_SEARCHING"); }
		}

		[NotNull]
		public static string MSG_SETTING_UP_SKETCH
		{
			get { return RC.GetStr("MSG_SETTING_UP_SKETCH"); }
		}

		[NotNull]
		public static string MSG_SWITCH_DEVICE
		{
			get { return RC.GetStr("MSG_SWITCH_DEVICE"); }
		}

		[NotNull]
		public static string MSG_XACTNET_REG_EMAIL
		{
			get { return RC.GetStr("MSG_XACTNET_REG_EMAIL"); }
		}

		[NotNull]
		public static string MSG_XACTNET_REG_NEW
		{
			get { return RC.GetStr("MSG_XACTNET_REG_NEW"); }
		}

		[NotNull]
		public static string MSG_XACTNET_REG_SECURITY
		{
			get { return RC.GetStr("MSG_XACTNET_REG_SECURITY"); }
		}

		[NotNull]
		public static string MSG_XACTNET_REGISTER_AGAIN
		{
			get { return RC.GetStr("MSG_XACTNET_REGISTER_AGAIN"); }
		}

		[NotNull]
		public static string MULTIPLE
		{
			// MULTIPLE is a plain property, while MULTIPLE_NUMBER below is a method that takes a
			// value. They use different keys, so one is not the other with a number filled in.
			get { return RC.GetStr("MULTIPLE"); }
		}

		[NotNull]
		public static string MULTIPLE_CONTROLLERS
		{
			get { return RC.GetStr("MULTIPLE_CONTROLLERS"); }
		}

		[NotNull]
		public static string MULTIPLE_NOTES_SELECTED_WARNING
		{
			get { return RC.GetStr("MULTIPLE_NOTES_SELECTED_WARNING"); }
		}

		[NotNull]
		public static string MULTIPLE_NOTES_SELECTED_WARNING_DESCRIPTION
		{
			get { return RC.GetStr("MULTIPLE_NOTES_SELECTED_WARNING_DESCRIPTION"); }
		}

		[NotNull]
		public static string MULTIPLE_NUMBER([NotNull] object arg0)
		{
			// The single argument is forwarded after the "MULTIPLE_NUMBER" key. Any number shown
			// comes from the caller's arg0, not from anything computed here.
			return RC.GetStr("MULTIPLE_NUMBER", arg0);
		}

		[NotNull]
		public static string MULTIPLE_VALUES
		{
			get { return RC.GetStr("MULTIPLE_VALUES"); }
		}

		[NotNull]
		public static string MULTIPLE_VALUES_LOWER_CASE
		{
			get { return RC.GetStr("MULTIPLE_VALUES_LOWER_CASE"); }
		}

		[NotNull]
		public static string MY_ACCOUNT
		{
			get { return RC.GetStr("MY_ACCOUNT"); }
		}

		[NotNull]
		public static string MY_PROJECTS
		{
			get { return RC.GetStr("MY_PROJECTS"); }
		}

		[NotNull]
		public static string NAME
		{
			get { return RC.GetStr("NAME"); }
		}

		[NotNull]
		public static string NAME_FIELD_REQUIRED
		{
			get { return RC.GetStr("NAME_FIELD_REQUIRED"); }
		}

		[NotNull]
		public static string NAME_LOWERCASE
		{
			// NAME_LOWERCASE has no underscore before CASE, unlike MORE_LOWER_CASE. The key must
			// match the resource data character for character, so changing the spelling in this
			// file alone would alter which key is looked up.
			get { return RC.GetStr("NAME_LOWERCASE"); }
		}

		[NotNull]
		public static string NAME_REQUIRED
		{
			get { return RC.GetStr("NAME_REQUIRED"); }
		}

		[NotNull]
		public static string NAMED_MACRO_ALREADY_EXISTS([NotNull] object arg0)
		{
			// Takes one value and passes it with the "NAMED_MACRO_ALREADY_EXISTS" key. RS does not
			// itself check whether any macro name is already in use.
			return RC.GetStr("NAMED_MACRO_ALREADY_EXISTS", arg0);
		}

		[NotNull]
		public static string NEED_HELP_GETTING_STARTED
		{
			get { return RC.GetStr("NEED_HELP_GETTING_STARTED"); }
		}

		[NotNull]
		public static string NEED_NEW_XN_ADDRESS
		{
			get { return RC.GetStr("NEED_NEW_XN_ADDRESS"); }
		}

		[NotNull]
		public static string NEED_TO_SYNC_TO_GET_FULL_IMAGE
		{
			get { return RC.GetStr("NEED_TO_SYNC_TO_GET_FULL_IMAGE"); }
		}

		[NotNull]
		public static string NEED_VALIDATE_FENDANEX_ID_EMAIL
		{
			get { return RC.GetStr("NEED_VALIDATE_FENDANEX_ID_EMAIL"); }
		}

		[NotNull]
		public static string NEITHER
		{
			get { return RC.GetStr("NEITHER"); }
		}

		[NotNull]
		public static string NETWORK
		{
			get { return RC.GetStr("NETWORK"); }
		}

		[NotNull]
		public static string NETWORK_CAPS
		{
			// NETWORK_CAPS is its own key beside NETWORK. As with the other case variants, no
			// upper-casing is done in code.
			get { return RC.GetStr("NETWORK_CAPS"); }
		}

		[NotNull]
		public static string NETWORK_COMM_ERROR
		{
			get { return RC.GetStr("NETWORK_COMM_ERROR"); }
		}

		[NotNull]
		public static string NEW_ASSIGNMENTS
		{
			get { return RC.GetStr("NEW_ASSIGNMENTS"); }
		}

		[NotNull]
		public static string NEW_CODE
		{
			get { return RC.GetStr("NEW_CODE"); }
		}

		[NotNull]
		public static string NEW_DOCUMENT
		{
			get { return RC.GetStr("NEW_DOCUMENT"); }
		}

		[NotNull]
		public static string NEW_LEVEL
		{
			get { return RC.GetStr("NEW_LEVEL"); }
		}

		[NotNull]
		public static string NEW_MACRO
		{
			get { return RC.GetStr("NEW_MACRO"); }
		}

		[NotNull]
		public static string NEW_NAME
		{
			get { return RC.GetStr("NEW_NAME"); }
		}

		[NotNull]
		public static string NEW_SKETCH
		{
			get { return RC.GetStr("NEW_SKETCH"); }
		}

		[NotNull]
		public static string NEW_TO_JALTEREL
		{
			get { return RC.GetStr("NEW_TO_JALTEREL"); }
		}

		[NotNull]
		public static string NEWER_VERSION
		{
			get { return RC.GetStr("NEWER_VERSION"); }
		}

		[NotNull]
		public static string NEWER_VERSION_MSG
		{
			get { return RC.GetStr("NEWER_VERSION_MSG"); }
		}

		[NotNull]
		public static string NEXT
		{
			get { return RC.GetStr("NEXT"); }
		}

		[NotNull]
		public static string NO
		{
			// The key is just "NO", so a search for this literal also matches many longer keys
			// that start with it. Search for the whole member name instead.
			get { return RC.GetStr("NO"); }
		}

		[NotNull]
		public static string NO_ACTIONS_AVAILABLE
		{
			get { return RC.GetStr("NO_ACTIONS_AVAILABLE"); }
		}

		[NotNull]
		public static string NO_ADDRESS
		{
			get { return RC.GetStr("NO_ADDRESS"); }
		}

		[NotNull]
		public static string NO_ANNOTATIONS_AVAILABLE
		{
			get { return RC.GetStr("NO_ANNOTATIONS_AVAILABLE"); }
		}

		[NotNull]
		public static string NO_ASSOCIATED_ITEMS
		{
			get { return RC.GetStr("NO_ASSOCIATED_ITEMS"); }
		}

		[NotNull]
		public static string NO_BASE_SERVICE_CHARGES
		{
			get { return RC.GetStr("NO_BASE_SERVICE_CHARGES"); }
		}

		[NotNull]
		public static string NO_DATE
		{
			get { return RC.GetStr("NO_DATE"); }
		}

		[NotNull]
		public static string NO_DEFAULT
		{
			get { return RC.GetStr("NO_DEFAULT"); }
		}

		[NotNull]
		public static string NO_EMAIL
		{
			get { return RC.GetStr("NO_EMAIL"); }
		}

		[NotNull]
		public static string NO_FOUNDATION_SILL
		{
			get { return RC.GetStr("NO_FOUNDATION_SILL"); }
		}

		[NotNull]
		public static string NO_GROUPS_SELECTED
		{
			get { return RC.GetStr("NO_GROUPS_SELECTED"); }
		}

		[NotNull]
		public static string NO_INPUT_DEVICE
		{
			get { return RC.GetStr("NO_INPUT_DEVICE"); }
		}

		[NotNull]
		public static string NO_INSPECTION_PERFORMED
		{
			get { return RC.GetStr("NO_INSPECTION_PERFORMED"); }
		}

		[NotNull]
		public static string NO_INSTANCES
		{
			get { return RC.GetStr("NO_INSTANCES"); }
		}

		[NotNull]
		public static string NO_INSTANCES_AVAILABLE
		{
			get { return RC.GetStr("NO_INSTANCES_AVAILABLE"); }
		}

		[NotNull]
		public static string NO_LABOR_MINIMUMS_AVAILABLE
		{
			get { return RC.GetStr("NO_LABOR_MINIMUMS_AVAILABLE"); }
		}

		[NotNull]
		public static string NO_LICENSES_ASSOCIATED
		{
			get { return RC.GetStr("NO_LICENSES_ASSOCIATED"); }
		}

		[NotNull]
		public static string NO_MINIMUMS_ASSIGNED
		{
			get { return RC.GetStr("NO_MINIMUMS_ASSIGNED"); }
		}

		[NotNull]
		public static string NO_MINIMUMS_AVAILABLE_IN_PRICE_LIST
		{
			get { return RC.GetStr("NO_MINIMUMS_AVAILABLE_IN_PRICE_LIST"); }
		}

		[NotNull]
		public static string NO_NOTIFICATIONS
		{
			get { return RC.GetStr("NO_NOTIFICATIONS"); }
		}

		[NotNull]
		public static string NO_OF_ROOMS_AFFECTED
		{
			get { return RC.GetStr("NO_OF_ROOMS_AFFECTED"); }
		}

		[NotNull]
		public static string NO_PERMISSION_ACCESS_CAMERA
		{
			get { return RC.GetStr("NO_PERMISSION_ACCESS_CAMERA"); }
		}

		[NotNull]
		public static string NO_PERMISSION_ACCESS_MICROPHONE
		{
			get { return RC.GetStr("NO_PERMISSION_ACCESS_MICROPHONE"); }
		}

		[NotNull]
		public static string NO_PERMISSION_ACCESS_PHOTOS
		{
			get { return RC.GetStr("NO_PERMISSION_ACCESS_PHOTOS"); }
		}

		[NotNull]
		public static string NO_PHOTOS_IN_ESTIMATE
		{
			get { return RC.GetStr("NO_PHOTOS_IN_ESTIMATE"); }
		}

		[NotNull]
		public static string NO_PRICE_LIST_ASSIGNED
		{
			get { return RC.GetStr("NO_PRICE_LIST_ASSIGNED"); }
		}

		[NotNull]
		public static string NO_PRICE_LIST_MSG
		{
			get { return RC.GetStr("NO_PRICE_LIST_MSG"); }
		}

		/// <summary>
		/// NO_PRICELIST runs PRICE and LIST together, while NO_PRICE_LIST_ASSIGNED above separates
		/// them. Each key is used exactly as written.
		/// </summary>
		[NotNull]
		public static string NO_PRICELIST
		{
			get { return RC.GetStr("NO_PRICELIST"); }
		}

		[NotNull]
		public static string NO_PROFILES_ERROR
		{
			get { return RC.GetStr("NO_PROFILES_ERROR"); }
		}

		[NotNull]
		public static string NO_REJECT_REASON_FILLED
		{
			get { return RC.GetStr("NO_REJECT_REASON_FILLED"); }
		}

		[NotNull]
		public static string NO_RELATED_ITEMS_FOUND
		{
			get { return RC.GetStr("NO_RELATED_ITEMS_FOUND"); }
		}

		[NotNull]
		public static string NO_SELECTION
		{
			get { return RC.GetStr("NO_SELECTION"); }
		}

		[NotNull]
		public static string NO_SIMULATOR
		{
			get { return RC.GetStr("NO_SIMULATOR"); }
		}

		[NotNull]
		public static string NO_TASKS
		{
			get { return RC.GetStr("NO_TASKS"); }
		}

		[NotNull]
		public static string NO_TEMPLATES_DETECTED
		{
			get { return RC.GetStr("NO_TEMPLATES_DETECTED"); }
		}

		[NotNull]
		public static string NO_TITLE_ADDED
		{
			get { return RC.GetStr("NO_TITLE_ADDED"); }
		}

		[NotNull]
		public static string NO_TRANSLATION_DOC([NotNull] object arg0)
		{
			// Takes one value, forwarded unchanged with the "NO_TRANSLATION_DOC" key.
			return RC.GetStr("NO_TRANSLATION_DOC", arg0);
		}

		[NotNull]
		public static string NO_USER_LOCATION
		{
			get { return RC.GetStr("NO_USER_LOCATION"); }
		}

		[NotNull]
		public static string NO_VIDEO_DEVICE
		{
			get { return RC.GetStr("NO_VIDEO_DEVICE"); }
		}

		[NotNull]
		public static string NON_DENIAL_LETTER
		{
			get { return RC.GetStr("NON_DENIAL_LETTER"); }
		}

		[NotNull]
		public static string NON_RECOVERABLE
		{
			get { return RC.GetStr("NON_RECOVERABLE"); }
		}

		[NotNull]
		public static string NONE
		{
			get { return RC.GetStr("NONE"); }
		}

		[NotNull]
		public static string NORMAL
		{
			get { return RC.GetStr("NORMAL"); }
		}

		[NotNull]
		public static string NORTH_AMERICA
		{
			get { return RC.GetStr("NORTH_AMERICA"); }
		}

		[NotNull]
		public static string NOT_AN_ASSIGNMENT
		{
			get { return RC.GetStr("NOT_AN_ASSIGNMENT"); }
		}

		[NotNull]
		public static string NOTE
		{
			get { return RC.GetStr("NOTE"); }
		}

		[NotNull]
		public static string NOTE_TITLE
		{
			get { return RC.GetStr("NOTE_TITLE"); }
		}

		[NotNull]
		public static string NOTES
		{
			get { return RC.GetStr("NOTES"); }
		}

		[NotNull]
		public static string NOTIFICATION_NEW_3P_DATA
		{
			get { return RC.GetStr("NOTIFICATION_NEW_3P_DATA"); }
		}

		[NotNull]
		public static string NOTIFICATION_NEW_ACTION_ITEMS
		{
			get { return RC.GetStr("NOTIFICATION_NEW_ACTION_ITEMS"); }
		}

		[NotNull]
		public static string NOTIFICATION_NEW_ASSIGNMENT
		{
			get { return RC.GetStr("NOTIFICATION_NEW_ASSIGNMENT"); }
		}

		[NotNull]
		public static string NOTIFICATION_NEW_CONTENTS_DATA
		{
			get { return RC.GetStr("NOTIFICATION_NEW_CONTENTS_DATA"); }
		}

		[NotNull]
		public static string NOTIFICATION_NEW_DATA
		{
			get { return RC.GetStr("NOTIFICATION_NEW_DATA"); }
		}

		[NotNull]
		public static string NOTIFICATIONS_EMPTY
		{
			get { return RC.GetStr("NOTIFICATIONS_EMPTY"); }
		}

		[NotNull]
		public static string NOVEMBER
		{
			// NOVEMBER, like OCTOBER, is a fixed key lookup. It does not depend on a DateTime or a
			// month number.
			get { return RC.GetStr("NOVEMBER"); }
		}

		[NotNull]
		public static string NUMBER_OF_SQUARES
		{
			get { return RC.GetStr("NUMBER_OF_SQUARES"); }
		}

		[NotNull]
		public static string NUMBER_ONE
		{
			// NUMBER_ONE is a key name, not an integer. Callers get whatever string RC.GetStr
			// returns for it.
			get { return RC.GetStr("NUMBER_ONE"); }
		}

		[NotNull]
		public static string NUMBER_TWO
		{
			get { return RC.GetStr("NUMBER_TWO"); }
		}

		[NotNull]
		public static string O_AND_P
		{
			get { return RC.GetStr("O_AND_P"); }
		}

		[NotNull]
		public static string OBJECT
		{
			get { return RC.GetStr("OBJECT"); }
		}

		[NotNull]
		public static string OBJECT_NOT_FOUND
		{
			get { return RC.GetStr("OBJECT_NOT_FOUND"); }
		}

		[NotNull]
		public static string OBTAINING_ADDRESS
		{
			get { return RC.GetStr("OBTAINING_ADDRESS"); }
		}

		[NotNull]
		public static string OCTAGON
		{
			get { return RC.GetStr("OCTAGON"); }
		}

		[NotNull]
		public static string OCTOBER
		{
			// The last member of this range. Members are ordered by key with an underscore sorting
			// ahead of letters, for example NAME_REQUIRED before NAMED_MACRO_ALREADY_EXISTS, so
			// place a new key by the same rule.
			get { return RC.GetStr("OCTOBER"); }
		}

	}
}
#endregion // Auto-generated class by RSGenerator
