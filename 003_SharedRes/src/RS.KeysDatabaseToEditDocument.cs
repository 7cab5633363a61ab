/*
 * Exposes one stretch of alphabetically ordered string-table keys as static members of the partial
 * class RS. Keys with no values are read-only properties, and keys that take one value are
 * methods. Every member hands its key, plus any argument, to RC.GetStr and returns that result
 * directly. No member keeps state or depends on another, so any member can be read at any time and
 * in any order. Member names must not repeat any name declared in RS's other parts.
 */
namespace Shared.Res
{
	using Core.Sys.NoRes;

	public static partial class RS
	{
		/// <summary>
		/// Each member maps one key in the translated string tables to a text. The key literal, not
		/// the member name, decides which entry is read, so renaming a member leaves the lookup
		/// unchanged. Editing the literal without matching the tables breaks the lookup for every
		/// caller.
		/// </summary>
		[NotNull]
		public static string DATABASE
		{
			// The getter calls RC.GetStr on every read and stores nothing here. Read the property
			// at the point of display rather than keeping the returned text.
			get { return RC.GetStr("DATABASE"); }
		}
		/// <summary>
		/// DATABASE_READ_LOCK and DATABASE_WRITE_LOCK are separate keys. A caller selects the
		/// wording by choosing the member; this class makes no choice between them.
		/// </summary>
		[NotNull]
		public static string DATABASE_READ_LOCK
		{
			get { return RC.GetStr("DATABASE_READ_LOCK"); }
		}
		[NotNull]
		public static string DATABASE_WRITE_LOCK
		{
			get { return RC.GetStr("DATABASE_WRITE_LOCK"); }
		}
		[NotNull]
		public static string DATE_CREATED
		{
			get { return RC.GetStr("DATE_CREATED"); }
		}
		[NotNull]
		public static string DATE_MODIFIED
		{
			get { return RC.GetStr("DATE_MODIFIED"); }
		}
		[NotNull]
		public static string DATE_RANGE
		{
			get { return RC.GetStr("DATE_RANGE"); }
		}
		/// <summary>
		/// Members in this part sort with an underscore before letters. That places DATE_RANGE
		/// ahead of DATES here, and the same rule applies to any new key added to this part.
		/// </summary>
		[NotNull]
		public static string DATES
		{
			get { return RC.GetStr("DATES"); }
		}
		[NotNull]
		public static string DATETIME
		{
			get { return RC.GetStr("DATETIME"); }
		}
		[NotNull]
		public static string DAYS
		{
			get { return RC.GetStr("DAYS"); }
		}
		[NotNull]
		public static string DEBUG
		{
			get { return RC.GetStr("DEBUG"); }
		}
		[NotNull]
		public static string DEBUG_INFO
		{
			get { return RC.GetStr("DEBUG_INFO"); }
		}
		[NotNull]
		public static string DEBUG_PLACE_HOLDER
		{
			get { return RC.GetStr("DEBUG_PLACE_HOLDER"); }
		}
		[NotNull]
		public static string DECEMBER
		{
			get { return RC.GetStr("DECEMBER"); }
		}
		[NotNull]
		public static string DECK
		{
			get { return RC.GetStr("DECK"); }
		}
		/// <summary>
		/// The DECK_* getters are independent lookups that share only a name prefix. Adding another
		/// one means adding both the member and a table entry under the same key.
		/// </summary>
		[NotNull]
		public static string DECK_BEAM_IN_JOISTS
		{
			get { return RC.GetStr("DECK_BEAM_IN_JOISTS"); }
		}
		[NotNull]
		public static string DECK_BEAM_UNDER_JOISTS
		{
			get { return RC.GetStr("DECK_BEAM_UNDER_JOISTS"); }
		}
		[NotNull]
		public static string DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING
		{
			get { return RC.GetStr("DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING"); }
		}
		[NotNull]
		public static string DECK_END_BOARD_BEAM
		{
			get { return RC.GetStr("DECK_END_BOARD_BEAM"); }
		}
		[NotNull]
		public static string DECK_END_BOARD_LEDGER
		{
			get { return RC.GetStr("DECK_END_BOARD_LEDGER"); }
		}
		[NotNull]
		public static string DECK_END_BOARD_RIM
		{
			get { return RC.GetStr("DECK_END_BOARD_RIM"); }
		}
		[NotNull]
		public static string DECK_FOOTING
		{
			get { return RC.GetStr("DECK_FOOTING"); }
		}
		/// <summary>
		/// The three DECK_HOLE_FRAMING_* keys are read one at a time. None of them combines or
		/// falls back to another.
		/// </summary>
		[NotNull]
		public static string DECK_HOLE_FRAMING_CROSS_BEAMS
		{
			get { return RC.GetStr("DECK_HOLE_FRAMING_CROSS_BEAMS"); }
		}
		[NotNull]
		public static string DECK_HOLE_FRAMING_FACE_BOARD_ONLY
		{
			get { return RC.GetStr("DECK_HOLE_FRAMING_FACE_BOARD_ONLY"); }
		}
		[NotNull]
		public static string DECK_HOLE_FRAMING_POST_AND_BEAM
		{
			get { return RC.GetStr("DECK_HOLE_FRAMING_POST_AND_BEAM"); }
		}
		/// <summary>
		/// This text takes one value to fill in, so it is a method, not a property. The argument is
		/// annotated NotNull, so callers must not pass null.
		/// </summary>
		[NotNull]
		public static string DEDUCT_AREA_MAX_AMOUNT_EXCEEDED([NotNull] object arg0)
		{
			// The single argument is handed to RC.GetStr with the key. The table entry for this
			// key must expect exactly one value; an entry with more or fewer placeholders no
			// longer matches this signature.
			return RC.GetStr("DEDUCT_AREA_MAX_AMOUNT_EXCEEDED", arg0);
		}
		/// <summary>
		/// From here the members return to plain properties, which pass the key alone to RC.GetStr.
		/// </summary>
		[NotNull]
		public static string DEDUCTIBLE
		{
			get { return RC.GetStr("DEDUCTIBLE"); }
		}
		[NotNull]
		public static string DEDUCTIBLE_CREDIT
		{
			get { return RC.GetStr("DEDUCTIBLE_CREDIT"); }
		}
		[NotNull]
		public static string DEFINITION
		{
			get { return RC.GetStr("DEFINITION"); }
		}
		/// <summary>
		/// DELETE and each DELETE_* confirmation below read their own key. Changing the text of one
		/// leaves the others untouched.
		/// </summary>
		[NotNull]
		public static string DELETE
		{
			get { return RC.GetStr("DELETE"); }
		}
		[NotNull]
		public static string DELETE_ADDRESS
		{
			get { return RC.GetStr("DELETE_ADDRESS"); }
		}
		[NotNull]
		public static string DELETE_AFTER_IMPORT
		{
			get { return RC.GetStr("DELETE_AFTER_IMPORT"); }
		}
		[NotNull]
		public static string DELETE_ALBUM_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_ALBUM_CONFIRMATION"); }
		}
		/// <summary>
		/// This text takes one value, so it is a method rather than a property. The [NotNull]
		/// contract on arg0 applies, as it does to the other methods here.
		/// </summary>
		[NotNull]
		public static string DELETE_ALBUM_TITLE([NotNull] object arg0)
		{
			// Adding a second value to this text means changing this signature and every caller
			// together with the table entry.
			return RC.GetStr("DELETE_ALBUM_TITLE", arg0);
		}
		/// <summary>
		/// DELETE_DATA and DELETE_USER_DATA_CONFIRMATION are different keys. The shared word in
		/// their names does not link their lookups.
		/// </summary>
		[NotNull]
		public static string DELETE_DATA
		{
			get { return RC.GetStr("DELETE_DATA"); }
		}
		[NotNull]
		public static string DELETE_DIMENSIONS_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_DIMENSIONS_CONFIRMATION"); }
		}
		[NotNull]
		public static string DELETE_FORM_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_FORM_CONFIRMATION"); }
		}
		[NotNull]
		public static string DELETE_FORM_SECTION_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_FORM_SECTION_CONFIRMATION"); }
		}
		[NotNull]
		public static string DELETE_LOSS_PAYEE
		{
			get { return RC.GetStr("DELETE_LOSS_PAYEE"); }
		}
		[NotNull]
		public static string DELETE_MACRO
		{
			get { return RC.GetStr("DELETE_MACRO"); }
		}
		[NotNull]
		public static string DELETE_MORTGAGEE
		{
			get { return RC.GetStr("DELETE_MORTGAGEE"); }
		}
		[NotNull]
		public static string DELETE_ROOM_FROM_SKETCH
		{
			get { return RC.GetStr("DELETE_ROOM_FROM_SKETCH"); }
		}
		[NotNull]
		public static string DELETE_SELECTED_FOLDERS
		{
			get { return RC.GetStr("DELETE_SELECTED_FOLDERS"); }
		}
		[NotNull]
		public static string DELETE_THESE_PHOTOS_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_THESE_PHOTOS_CONFIRMATION"); }
		}
		[NotNull]
		public static string DELETE_THIS_PHOTO_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_THIS_PHOTO_CONFIRMATION"); }
		}
		/// <summary>
		/// Because an underscore sorts before letters, this getter is placed ahead of
		/// DELETED_ITEMS_MSG and DELETED_MSG.
		/// </summary>
		[NotNull]
		public static string DELETE_USER_DATA_CONFIRMATION
		{
			get { return RC.GetStr("DELETE_USER_DATA_CONFIRMATION"); }
		}
		/// <summary>
		/// This method takes one value, like the other methods in this class. Keep the key, the
		/// argument count and the table entry's placeholders in step.
		/// </summary>
		[NotNull]
		public static string DELETED_ITEMS_MSG([NotNull] object arg0)
		{
			// A value type passed here is boxed to object. For example, RS.DELETED_ITEMS_MSG(3)
			// calls RC.GetStr("DELETED_ITEMS_MSG", 3).
			return RC.GetStr("DELETED_ITEMS_MSG", arg0);
		}
		/// <summary>
		/// This method takes one value, separate from DELETED_ITEMS_MSG above. The two use
		/// different keys, so their texts can differ even when given the same value.
		/// </summary>
		[NotNull]
		public static string DELETED_MSG([NotNull] object arg0)
		{
			// A string argument, for example RS.DELETED_MSG("Album 1"), is passed to RC.GetStr
			// unchanged, right after the key.
			return RC.GetStr("DELETED_MSG", arg0);
		}
		[NotNull]
		public static string DEMO
		{
			get { return RC.GetStr("DEMO"); }
		}
		[NotNull]
		public static string DEMO_DB_LOAD_ERROR
		{
			get { return RC.GetStr("DEMO_DB_LOAD_ERROR"); }
		}
		[NotNull]
		public static string DENIAL
		{
			get { return RC.GetStr("DENIAL"); }
		}
		/// <summary>
		/// DEPR_PERCENTAGE uses a different prefix from the DEPREC_* and DEPRECIATION_* keys. Each
		/// literal must match its table entry exactly, prefix included.
		/// </summary>
		[NotNull]
		public static string DEPR_PERCENTAGE
		{
			get { return RC.GetStr("DEPR_PERCENTAGE"); }
		}
		[NotNull]
		public static string DEPREC_USE_HEAVY
		{
			get { return RC.GetStr("DEPREC_USE_HEAVY"); }
		}
		[NotNull]
		public static string DEPREC_USE_INS_REPLACED
		{
			get { return RC.GetStr("DEPREC_USE_INS_REPLACED"); }
		}
		/// <summary>
		/// The _ABBR key is its own table entry. The getter reads it directly and does not derive
		/// it from DEPREC_USE_INS_REPLACED.
		/// </summary>
		[NotNull]
		public static string DEPREC_USE_INS_REPLACED_ABBR
		{
			get { return RC.GetStr("DEPREC_USE_INS_REPLACED_ABBR"); }
		}
		[NotNull]
		public static string DEPREC_USE_LIGHT
		{
			get { return RC.GetStr("DEPREC_USE_LIGHT"); }
		}
		[NotNull]
		public static string DEPREC_USE_NEW
		{
			get { return RC.GetStr("DEPREC_USE_NEW"); }
		}
		[NotNull]
		public static string DEPREC_USE_NORMAL
		{
			get { return RC.GetStr("DEPREC_USE_NORMAL"); }
		}
		[NotNull]
		public static string DEPRECIATE_BY
		{
			get { return RC.GetStr("DEPRECIATE_BY"); }
		}
		[NotNull]
		public static string DEPRECIATE_BY_AGE
		{
			get { return RC.GetStr("DEPRECIATE_BY_AGE"); }
		}
		[NotNull]
		public static string DEPRECIATE_BY_AMOUNT
		{
			get { return RC.GetStr("DEPRECIATE_BY_AMOUNT"); }
		}
		[NotNull]
		public static string DEPRECIATE_BY_PERCENT
		{
			get { return RC.GetStr("DEPRECIATE_BY_PERCENT"); }
		}
		[NotNull]
		public static string DEPRECIATE_NON_RECOVERABLE
		{
			get { return RC.GetStr("DEPRECIATE_NON_RECOVERABLE"); }
		}
		[NotNull]
		public static string DEPRECIATE_RECOVERABLE
		{
			get { return RC.GetStr("DEPRECIATE_RECOVERABLE"); }
		}
		/// <summary>
		/// DEPRECIATION_DEFAULT and DEPRECIATION_DEFAULTS differ only by a final S, yet they are
		/// separate lookups. A caller using the wrong member gets the other key's text.
		/// </summary>
		[NotNull]
		public static string DEPRECIATION_DEFAULT
		{
			get { return RC.GetStr("DEPRECIATION_DEFAULT"); }
		}
		[NotNull]
		public static string DEPRECIATION_DEFAULTS
		{
			get { return RC.GetStr("DEPRECIATION_DEFAULTS"); }
		}
		[NotNull]
		public static string DEPRECIATION_MATERIAL
		{
			get { return RC.GetStr("DEPRECIATION_MATERIAL"); }
		}
		[NotNull]
		public static string DEPRECIATION_NON_MATERIAL
		{
			get { return RC.GetStr("DEPRECIATION_NON_MATERIAL"); }
		}
		[NotNull]
		public static string DEPRECIATION_OP
		{
			get { return RC.GetStr("DEPRECIATION_OP"); }
		}
		[NotNull]
		public static string DEPRECIATION_OPTIONS
		{
			get { return RC.GetStr("DEPRECIATION_OPTIONS"); }
		}
		[NotNull]
		public static string DEPRECIATION_REMOVAL
		{
			get { return RC.GetStr("DEPRECIATION_REMOVAL"); }
		}
		[NotNull]
		public static string DEPRECIATION_SALES_TAX
		{
			get { return RC.GetStr("DEPRECIATION_SALES_TAX"); }
		}
		[NotNull]
		public static string DESCENDING
		{
			get { return RC.GetStr("DESCENDING"); }
		}
		[NotNull]
		public static string DESCRIPTION
		{
			get { return RC.GetStr("DESCRIPTION"); }
		}
		[NotNull]
		public static string DESCRIPTION_FORGOT_PASSWORD
		{
			get { return RC.GetStr("DESCRIPTION_FORGOT_PASSWORD"); }
		}
		[NotNull]
		public static string DESELECT_ALL
		{
			get { return RC.GetStr("DESELECT_ALL"); }
		}
		[NotNull]
		public static string DESELECT_NOTES
		{
			get { return RC.GetStr("DESELECT_NOTES"); }
		}
		[NotNull]
		public static string DESERIALIZATION_ERROR
		{
			get { return RC.GetStr("DESERIALIZATION_ERROR"); }
		}
		[NotNull]
		public static string DETAILS
		{
			get { return RC.GetStr("DETAILS"); }
		}
		/// <summary>
		/// DETAILS_CAPS is a separate key from DETAILS. The getter does not change case, so any
		/// difference in letter case comes from the table entry itself.
		/// </summary>
		[NotNull]
		public static string DETAILS_CAPS
		{
			get { return RC.GetStr("DETAILS_CAPS"); }
		}
		[NotNull]
		public static string DEVICE_INFO
		{
			get { return RC.GetStr("DEVICE_INFO"); }
		}
		[NotNull]
		public static string DEVICE_MANAGED
		{
			get { return RC.GetStr("DEVICE_MANAGED"); }
		}
		[NotNull]
		public static string DEVICE_MANAGED_DETAILS
		{
			get { return RC.GetStr("DEVICE_MANAGED_DETAILS"); }
		}
		/// <summary>
		/// The DIM_DESC_ keys end in short codes that are used here as they stand. Each code
		/// selects its own table entry, so adding one needs a matching table entry under the same
		/// key.
		/// </summary>
		[NotNull]
		public static string DIM_DESC_C
		{
			get { return RC.GetStr("DIM_DESC_C"); }
		}
		[NotNull]
		public static string DIM_DESC_EPW
		{
			get { return RC.GetStr("DIM_DESC_EPW"); }
		}
		[NotNull]
		public static string DIM_DESC_EW
		{
			get { return RC.GetStr("DIM_DESC_EW"); }
		}
		[NotNull]
		public static string DIM_DESC_F
		{
			get { return RC.GetStr("DIM_DESC_F"); }
		}
		[NotNull]
		public static string DIM_DESC_FLF
		{
			get { return RC.GetStr("DIM_DESC_FLF"); }
		}
		[NotNull]
		public static string DIM_DESC_FLM
		{
			get { return RC.GetStr("DIM_DESC_FLM"); }
		}
		[NotNull]
		public static string DIM_DESC_GLA
		{
			get { return RC.GetStr("DIM_DESC_GLA"); }
		}
		[NotNull]
		public static string DIM_DESC_HH
		{
			get { return RC.GetStr("DIM_DESC_HH"); }
		}
		[NotNull]
		public static string DIM_DESC_IW
		{
			get { return RC.GetStr("DIM_DESC_IW"); }
		}
		[NotNull]
		public static string DIM_DESC_LL
		{
			get { return RC.GetStr("DIM_DESC_LL"); }
		}
		[NotNull]
		public static string DIM_DESC_LW
		{
			get { return RC.GetStr("DIM_DESC_LW"); }
		}
		/// <summary>
		/// The digit in this code is part of the key literal and is passed as written.
		/// </summary>
		[NotNull]
		public static string DIM_DESC_M2
		{
			get { return RC.GetStr("DIM_DESC_M2"); }
		}
		[NotNull]
		public static string DIM_DESC_PC
		{
			get { return RC.GetStr("DIM_DESC_PC"); }
		}
		[NotNull]
		public static string DIM_DESC_PF
		{
			get { return RC.GetStr("DIM_DESC_PF"); }
		}
		[NotNull]
		public static string DIM_DESC_RSF
		{
			get { return RC.GetStr("DIM_DESC_RSF"); }
		}
		[NotNull]
		public static string DIM_DESC_RSM
		{
			get { return RC.GetStr("DIM_DESC_RSM"); }
		}
		[NotNull]
		public static string DIM_DESC_RSQ
		{
			get { return RC.GetStr("DIM_DESC_RSQ"); }
		}
		[NotNull]
		public static string DIM_DESC_SH
		{
			get { return RC.GetStr("DIM_DESC_SH"); }
		}
		[NotNull]
		public static string DIM_DESC_SW
		{
			get { return RC.GetStr("DIM_DESC_SW"); }
		}
		[NotNull]
		public static string DIM_DESC_SY
		{
			get { return RC.GetStr("DIM_DESC_SY"); }
		}
		[NotNull]
		public static string DIM_DESC_TSF
		{
			get { return RC.GetStr("DIM_DESC_TSF"); }
		}
		[NotNull]
		public static string DIM_DESC_TSM
		{
			get { return RC.GetStr("DIM_DESC_TSM"); }
		}
		[NotNull]
		public static string DIM_DESC_V
		{
			get { return RC.GetStr("DIM_DESC_V"); }
		}
		[NotNull]
		public static string DIM_DESC_W
		{
			get { return RC.GetStr("DIM_DESC_W"); }
		}
		[NotNull]
		public static string DIM_DESC_WC
		{
			get { return RC.GetStr("DIM_DESC_WC"); }
		}
		[NotNull]
		public static string DIM_DESC_WW
		{
			get { return RC.GetStr("DIM_DESC_WW"); }
		}
		/// <summary>
		/// Because an underscore sorts first, the DIM_DESC_* group comes before
		/// DIMENSION_DATA_WARNING and the other DIMENSION* members.
		/// </summary>
		[NotNull]
		public static string DIMENSION_DATA_WARNING
		{
			get { return RC.GetStr("DIMENSION_DATA_WARNING"); }
		}
		[NotNull]
		public static string DIMENSION_ROOF
		{
			get { return RC.GetStr("DIMENSION_ROOF"); }
		}
		[NotNull]
		public static string DIMENSION_ROOM
		{
			get { return RC.GetStr("DIMENSION_ROOM"); }
		}
		[NotNull]
		public static string DIMENSION_STAIR
		{
			get { return RC.GetStr("DIMENSION_STAIR"); }
		}
		/// <summary>
		/// DIMENSION_STAIR and DIMENSION_STAIRS are two keys. This class does not choose between
		/// singular and plural from a count; the caller picks the member.
		/// </summary>
		[NotNull]
		public static string DIMENSION_STAIRS
		{
			get { return RC.GetStr("DIMENSION_STAIRS"); }
		}
		[NotNull]
		public static string DIMENSIONED
		{
			get { return RC.GetStr("DIMENSIONED"); }
		}
		[NotNull]
		public static string DIMENSIONED_PARENTH
		{
			get { return RC.GetStr("DIMENSIONED_PARENTH"); }
		}
		[NotNull]
		public static string DIMENSIONS
		{
			get { return RC.GetStr("DIMENSIONS"); }
		}
		[NotNull]
		public static string DIRECTIONS
		{
			get { return RC.GetStr("DIRECTIONS"); }
		}
		[NotNull]
		public static string DISCARD
		{
			get { return RC.GetStr("DISCARD"); }
		}
		[NotNull]
		public static string DISCARD_CHANGES
		{
			get { return RC.GetStr("DISCARD_CHANGES"); }
		}
		/// <summary>
		/// DISCARD_CHANGES and DISCARD_CHANGES_QUESTION read different entries. The getter adds no
		/// punctuation of its own.
		/// </summary>
		[NotNull]
		public static string DISCARD_CHANGES_QUESTION
		{
			get { return RC.GetStr("DISCARD_CHANGES_QUESTION"); }
		}
		[NotNull]
		public static string DISPLAY
		{
			get { return RC.GetStr("DISPLAY"); }
		}
		[NotNull]
		public static string DISPLAY_QUANTITY_V_PRICE
		{
			get { return RC.GetStr("DISPLAY_QUANTITY_V_PRICE"); }
		}
		/// <summary>
		/// There are separate imperial and metric keys here. Choosing between them is left to the
		/// caller; this class reads whichever key is asked for.
		/// </summary>
		[NotNull]
		public static string DISTANCE_EXAMPLE_IMPERIAL
		{
			get { return RC.GetStr("DISTANCE_EXAMPLE_IMPERIAL"); }
		}
		[NotNull]
		public static string DISTANCE_EXAMPLE_METRIC
		{
			// This key pairs with DISTANCE_EXAMPLE_IMPERIAL above. Adding a third system would
			// need a new member and a new entry, because nothing here selects a key by unit.
			get { return RC.GetStr("DISTANCE_EXAMPLE_METRIC"); }
		}
		[NotNull]
		public static string DISTANCE_TO_CORNER
		{
			get { return RC.GetStr("DISTANCE_TO_CORNER"); }
		}
		[NotNull]
		public static string DISTANCE_TO_OPENING
		{
			get { return RC.GetStr("DISTANCE_TO_OPENING"); }
		}
		[NotNull]
		public static string DISTANCE_TO_PEAK
		{
			get { return RC.GetStr("DISTANCE_TO_PEAK"); }
		}
		[NotNull]
		public static string DISTANCE_TO_RECESS
		{
			get { return RC.GetStr("DISTANCE_TO_RECESS"); }
		}
		[NotNull]
		public static string DISTANCE_TO_WALL
		{
			get { return RC.GetStr("DISTANCE_TO_WALL"); }
		}
		/// <summary>
		/// The DISTO_ keys that follow are plain property lookups. None of them takes a value to
		/// fill in.
		/// </summary>
		[NotNull]
		public static string DISTO
		{
			get { return RC.GetStr("DISTO"); }
		}
		[NotNull]
		public static string DISTO_CONNECTED
		{
			get { return RC.GetStr("DISTO_CONNECTED"); }
		}
		[NotNull]
		public static string DISTO_DEVICES
		{
			get { return RC.GetStr("DISTO_DEVICES"); }
		}
		[NotNull]
		public static string DISTO_DEVICES_DETECTED
		{
			get { return RC.GetStr("DISTO_DEVICES_DETECTED"); }
		}
		[NotNull]
		public static string DISTO_DEVICES_TITLE
		{
			get { return RC.GetStr("DISTO_DEVICES_TITLE"); }
		}
		[NotNull]
		public static string DISTO_DEVICES_TURN_ON
		{
			get { return RC.GetStr("DISTO_DEVICES_TURN_ON"); }
		}
		[NotNull]
		public static string DISTO_DISCONNECTED
		{
			get { return RC.GetStr("DISTO_DISCONNECTED"); }
		}
		[NotNull]
		public static string DISTO_FAILED_TO_CONNECT
		{
			get { return RC.GetStr("DISTO_FAILED_TO_CONNECT"); }
		}
		[NotNull]
		public static string DISTO_LISTENING
		{
			get { return RC.GetStr("DISTO_LISTENING"); }
		}
		/// <summary>
		/// DISTRIBUTE_MARKET_CONDITIONS and DISTRIBUTING_MARKET_CONDITIONS are distinct keys, read
		/// separately.
		/// </summary>
		[NotNull]
		public static string DISTRIBUTE_MARKET_CONDITIONS
		{
			get { return RC.GetStr("DISTRIBUTE_MARKET_CONDITIONS"); }
		}
		[NotNull]
		public static string DISTRIBUTING_MARKET_CONDITIONS
		{
			get { return RC.GetStr("DISTRIBUTING_MARKET_CONDITIONS"); }
		}
		[NotNull]
		public static string DOCUMENTS
		{
			get { return RC.GetStr("DOCUMENTS"); }
		}
		[NotNull]
		public static string DONE
		{
			get { return RC.GetStr("DONE"); }
		}
		[NotNull]
		public static string DONT_SHOW_AGAIN
		{
			get { return RC.GetStr("DONT_SHOW_AGAIN"); }
		}
		/// <summary>
		/// This is a plain property like its neighbours. It returns a text only and holds no
		/// setting of its own.
		/// </summary>
		[NotNull]
		public static string DONT_SHOW_DOWNLOAD_PRICE_LIST_DIALOG
		{
			get { return RC.GetStr("DONT_SHOW_DOWNLOAD_PRICE_LIST_DIALOG"); }
		}
		[NotNull]
		public static string DOUBLE
		{
			get { return RC.GetStr("DOUBLE"); }
		}
		[NotNull]
		public static string DOWNLOAD
		{
			get { return RC.GetStr("DOWNLOAD"); }
		}
		[NotNull]
		public static string DOWNLOAD_ADDL_TEMPLATES_OFFLINE
		{
			get { return RC.GetStr("DOWNLOAD_ADDL_TEMPLATES_OFFLINE"); }
		}
		[NotNull]
		public static string DOWNLOAD_PRICE_LIST
		{
			get { return RC.GetStr("DOWNLOAD_PRICE_LIST"); }
		}
		[NotNull]
		public static string DOWNLOAD_TEMPLATE_OFFLINE
		{
			get { return RC.GetStr("DOWNLOAD_TEMPLATE_OFFLINE"); }
		}
		[NotNull]
		public static string DOWNLOADING
		{
			get { return RC.GetStr("DOWNLOADING"); }
		}
		[NotNull]
		public static string DOWNLOADING_DATA
		{
			get { return RC.GetStr("DOWNLOADING_DATA"); }
		}
		[NotNull]
		public static string DOWNLOADING_FULL_IMAGE
		{
			get { return RC.GetStr("DOWNLOADING_FULL_IMAGE"); }
		}
		[NotNull]
		public static string DOWNLOADING_HELP
		{
			get { return RC.GetStr("DOWNLOADING_HELP"); }
		}
		[NotNull]
		public static string DOWNLOADING_IMAGES
		{
			get { return RC.GetStr("DOWNLOADING_IMAGES"); }
		}
		[NotNull]
		public static string DOWNLOADING_PRICE_LIST
		{
			get { return RC.GetStr("DOWNLOADING_PRICE_LIST"); }
		}
		[NotNull]
		public static string DOWNLOADING_SEARCH_INDEX
		{
			get { return RC.GetStr("DOWNLOADING_SEARCH_INDEX"); }
		}
		[NotNull]
		public static string DRAG_COPY
		{
			get { return RC.GetStr("DRAG_COPY"); }
		}
		[NotNull]
		public static string DUPLICATE
		{
			get { return RC.GetStr("DUPLICATE"); }
		}
		[NotNull]
		public static string DUPLICATE_MACRO
		{
			get { return RC.GetStr("DUPLICATE_MACRO"); }
		}
		[NotNull]
		public static string DUPLICATE_PROJECT
		{
			get { return RC.GetStr("DUPLICATE_PROJECT"); }
		}
		[NotNull]
		public static string DUPLICATING_PROJECT
		{
			get { return RC.GetStr("DUPLICATING_PROJECT"); }
		}
		[NotNull]
		public static string DUTCH
		{
			get { return RC.GetStr("DUTCH"); }
		}
		[NotNull]
		public static string DUTCH_HIP
		{
			get { return RC.GetStr("DUTCH_HIP"); }
		}
		/// <summary>
		/// With underscores sorting first, E_SERVICE_CENTER is placed before EDGE and EDIT.
		/// </summary>
		[NotNull]
		public static string E_SERVICE_CENTER
		{
			get { return RC.GetStr("E_SERVICE_CENTER"); }
		}
		[NotNull]
		public static string EDGE
		{
			get { return RC.GetStr("EDGE"); }
		}
		[NotNull]
		public static string EDIT
		{
			get { return RC.GetStr("EDIT"); }
		}
		[NotNull]
		public static string EDIT_ADDRESS
		{
			get { return RC.GetStr("EDIT_ADDRESS"); }
		}
		[NotNull]
		public static string EDIT_CONTACT
		{
			get { return RC.GetStr("EDIT_CONTACT"); }
		}
		[NotNull]
		public static string EDIT_DOCUMENT
		{
			// EDIT_DOCUMENT closes this part. Other EDIT_* names, such as EDIT_FOLDER, are
			// declared in another part of RS, and the compiler rejects any name declared twice
			// across parts.
			get { return RC.GetStr("EDIT_DOCUMENT"); }
		}
	}
}
