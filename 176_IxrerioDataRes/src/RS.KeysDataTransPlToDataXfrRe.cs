/*
 * Exposes string keys as static members of the partial class RS, each passing its own name as the
 * key string to RC.GetStr and returning that call's result. Keys that need no extra value are
 * read-only properties. Keys that take one value are methods that forward the key and arg0 to
 * RC.GetStr together. No field or shared state is held, so every read is a fresh call and no
 * member must be called before another. Entries are grouped by the DATA_TRANS, DATA_TRANSFER,
 * DATA_XFER and DATA_XFR prefixes.
 */
namespace Ixrerio.Data.Res
{
	using Core.Sys;

	public static partial class RS
	{
		/// <summary>
		/// The literal passed to RC.GetStr spells the property name exactly. Renaming the property
		/// alone leaves the key string unchanged, so the literal has to be edited with it to keep
		/// name and key in step.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PL_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PL_PLURAL" ); }
		}

		/// <summary>
		/// DATA_TRANS_PL_REQUEST_MSG and DATA_TRANS_REQUEST_PL further down are separate keys with
		/// separate literals. Swapping one for the other changes which string RC.GetStr is asked
		/// for.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PL_REQUEST_MSG
		{
			get { return RC.GetStr( "DATA_TRANS_PL_REQUEST_MSG" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PRICE_NOTE
		{
			get { return RC.GetStr( "DATA_TRANS_PRICE_NOTE" ); }
		}

		/// <summary>
		/// The _PLURAL suffix appears in both the member name and the key literal. Each singular
		/// and plural pair therefore reaches RC.GetStr as two distinct keys, and the pattern
		/// repeats for many entries below.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PRICE_NOTE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PRICE_NOTE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROCESS_ACTIVITY
		{
			// Nothing is cached in RS. Reading this property twice calls RC.GetStr twice with the
			// same key.
			get { return RC.GetStr( "DATA_TRANS_PROCESS_ACTIVITY" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROCESS_ACTIVITY_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROCESS_ACTIVITY_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROGRESS_LOCK_NOT_ALLOW
		{
			get { return RC.GetStr( "DATA_TRANS_PROGRESS_LOCK_NOT_ALLOW" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJECT
		{
			get { return RC.GetStr( "DATA_TRANS_PROJECT" ); }
		}

		/// <summary>
		/// This member is a method rather than a property because it hands RC.GetStr one extra
		/// value along with the key. Because arg0 is typed object, any value can be supplied, and
		/// it is passed on as given, with no conversion or check in this class.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PROJECT_CANNOT_UPDATE_DUE_STATUS( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANS_PROJECT_CANNOT_UPDATE_DUE_STATUS", arg0 );
		}

		[NotNull]
		public static string DATA_TRANS_PROJECT_DEFAULTS
		{
			get { return RC.GetStr( "DATA_TRANS_PROJECT_DEFAULTS" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJECT_DEFAULTS_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROJECT_DEFAULTS_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJECT_IN_USE( [NotNull] object arg0 )
		{
			// Same shape as DATA_TRANS_PROJECT_CANNOT_UPDATE_DUE_STATUS: the key literal comes
			// first and arg0 second in the RC.GetStr call.
			return RC.GetStr( "DATA_TRANS_PROJECT_IN_USE", arg0 );
		}

		[NotNull]
		public static string DATA_TRANS_PROJECT_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROJECT_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_RESOURCE
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_RESOURCE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_RESOURCE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_RESOURCE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_SCHEDULE
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_SCHEDULE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_SCHEDULE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_SCHEDULE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_TEMPLATE
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_PROJMGMT_TEMPLATE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_PROJMGMT_TEMPLATE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_QR_TO_XA_NOT_ALLOW
		{
			// The key literal copies the member name as it stands, including its abbreviated
			// segments.
			get { return RC.GetStr( "DATA_TRANS_QR_TO_XA_NOT_ALLOW" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REF
		{
			get { return RC.GetStr( "DATA_TRANS_REF" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REF_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_REF_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REMOTE
		{
			get { return RC.GetStr( "DATA_TRANS_REMOTE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REMOVE_MARKED_ASGN
		{
			get { return RC.GetStr( "DATA_TRANS_REMOVE_MARKED_ASGN" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REPORT_DEF
		{
			get { return RC.GetStr( "DATA_TRANS_REPORT_DEF" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REPORT_DEF_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_REPORT_DEF_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REPORT_TEMPLATE
		{
			get { return RC.GetStr( "DATA_TRANS_REPORT_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REPORT_TEMPLATE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_REPORT_TEMPLATE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REQUEST_PL
		{
			get { return RC.GetStr( "DATA_TRANS_REQUEST_PL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REROUTED_ESTIMATE
		{
			get { return RC.GetStr( "DATA_TRANS_REROUTED_ESTIMATE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_REROUTED_ESTIMATE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_REROUTED_ESTIMATE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SEL_WORK_ORDERS
		{
			get { return RC.GetStr( "DATA_TRANS_SEL_WORK_ORDERS" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SKETCH_OPTIONS
		{
			get { return RC.GetStr( "DATA_TRANS_SKETCH_OPTIONS" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SKETCH_OPTIONS_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_SKETCH_OPTIONS_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SKT_TEMPLATE
		{
			get { return RC.GetStr( "DATA_TRANS_SKT_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SKT_TEMPLATE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_SKT_TEMPLATE_PLURAL" ); }
		}

		/// <summary>
		/// The SYS_ segment is part of the key string, so DATA_TRANS_SYS_PROJECT_DEFAULTS and
		/// DATA_TRANS_PROJECT_DEFAULTS at the top of this group ask RC.GetStr for different keys.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_SYS_PROJECT_DEFAULTS
		{
			get { return RC.GetStr( "DATA_TRANS_SYS_PROJECT_DEFAULTS" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SYS_PROJECT_DEFAULTS_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_SYS_PROJECT_DEFAULTS_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SYS_SKETCH_OPTIONS
		{
			// The SYS_ variants of the sketch options entries follow the same rule: their own
			// keys, their own singular and plural pair.
			get { return RC.GetStr( "DATA_TRANS_SYS_SKETCH_OPTIONS" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SYS_SKETCH_OPTIONS_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_SYS_SKETCH_OPTIONS_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SYS_TABLES
		{
			get { return RC.GetStr( "DATA_TRANS_SYS_TABLES" ); }
		}

		[NotNull]
		public static string DATA_TRANS_SYS_TABLES_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_SYS_TABLES_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_TOL
		{
			get { return RC.GetStr( "DATA_TRANS_TOL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_TOL_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_TOL_PLURAL" ); }
		}

		/// <summary>
		/// Whether a key is reached as a property or a method is fixed here. Callers must use the
		/// form declared, since no argument-free property exists under this name.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_TRANSFER_RESULTS( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANS_TRANSFER_RESULTS", arg0 );
		}

		[NotNull]
		public static string DATA_TRANS_UNIT_TYPE
		{
			get { return RC.GetStr( "DATA_TRANS_UNIT_TYPE" ); }
		}

		[NotNull]
		public static string DATA_TRANS_UNIT_TYPE_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_UNIT_TYPE_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_WORK_ORDER
		{
			get { return RC.GetStr( "DATA_TRANS_WORK_ORDER" ); }
		}

		[NotNull]
		public static string DATA_TRANS_WORK_ORDER_PLURAL
		{
			get { return RC.GetStr( "DATA_TRANS_WORK_ORDER_PLURAL" ); }
		}

		[NotNull]
		public static string DATA_TRANS_XNET_MSG
		{
			get { return RC.GetStr( "DATA_TRANS_XNET_MSG" ); }
		}

		/// <summary>
		/// The DATA_TRANSFER_ group begins here. Its keys share no literal with the DATA_TRANS_
		/// entries above even where the remaining words match.
		/// </summary>
		[NotNull]
		public static string DATA_TRANSFER_ADDED_FILES
		{
			get { return RC.GetStr( "DATA_TRANSFER_ADDED_FILES" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_BACKUP_CONFIRM
		{
			get { return RC.GetStr( "DATA_TRANSFER_BACKUP_CONFIRM" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_BACKUP_MENU
		{
			get { return RC.GetStr( "DATA_TRANSFER_BACKUP_MENU" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_BACKUP_TO_FOLDER( [NotNull] object arg0 )
		{
			// The argument is forwarded to RC.GetStr unchanged, just as in every other
			// one-argument member of this class.
			return RC.GetStr( "DATA_TRANSFER_BACKUP_TO_FOLDER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_CANNOT_CONNECT_TO_ONLINE
		{
			get { return RC.GetStr( "DATA_TRANSFER_CANNOT_CONNECT_TO_ONLINE" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_CANT_CONVERT
		{
			get { return RC.GetStr( "DATA_TRANSFER_CANT_CONVERT" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_COMMUNICATE_ONLINE
		{
			get { return RC.GetStr( "DATA_TRANSFER_COMMUNICATE_ONLINE" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_CONFLICT_ACTION_TEXT
		{
			// The conflict entries here each have their own key. Adding a new choice means adding
			// a new member with a matching literal.
			get { return RC.GetStr( "DATA_TRANSFER_CONFLICT_ACTION_TEXT" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_CONFLICT_MERGE_OR_RENAME_DESCRIPTION
		{
			get { return RC.GetStr( "DATA_TRANSFER_CONFLICT_MERGE_OR_RENAME_DESCRIPTION" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_CONFLICT_OVERWRITE_DESCRIPTION
		{
			get { return RC.GetStr( "DATA_TRANSFER_CONFLICT_OVERWRITE_DESCRIPTION" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_CONFLICT_SKIP_DESCRIPTION
		{
			get { return RC.GetStr( "DATA_TRANSFER_CONFLICT_SKIP_DESCRIPTION" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_DELETE_FROM_FOLDER( [NotNull] object arg0 )
		{
			// The DELETE_FROM_FOLDER and DELETE_FROM_SERVER members differ only in the key string.
			// Both take a single object argument.
			return RC.GetStr( "DATA_TRANSFER_DELETE_FROM_FOLDER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_DELETE_FROM_SERVER( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_DELETE_FROM_SERVER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_INSTRUCTION_TEXT
		{
			get { return RC.GetStr( "DATA_TRANSFER_INSTRUCTION_TEXT" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_ITEM_RENAMED_TO
		{
			get { return RC.GetStr( "DATA_TRANSFER_ITEM_RENAMED_TO" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_LOADING_DATA
		{
			get { return RC.GetStr( "DATA_TRANSFER_LOADING_DATA" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_MUST_SELECT_CONFLICT_ACTION
		{
			get { return RC.GetStr( "DATA_TRANSFER_MUST_SELECT_CONFLICT_ACTION" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_PROFILE_ACTION_TEXT
		{
			get { return RC.GetStr( "DATA_TRANSFER_PROFILE_ACTION_TEXT" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_PROFILE_CHANGED_TO
		{
			get { return RC.GetStr( "DATA_TRANSFER_PROFILE_CHANGED_TO" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_RESTORE_CONFIRM
		{
			get { return RC.GetStr( "DATA_TRANSFER_RESTORE_CONFIRM" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_RESTORE_FROM_ARCHIVE( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_RESTORE_FROM_ARCHIVE", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_RESTORE_FROM_FOLDER( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_RESTORE_FROM_FOLDER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_RETRIEVE_FROM_FOLDER( [NotNull] object arg0 )
		{
			// The RETRIEVE_FROM_ members in this block all take arg0, except the one right after
			// DATA_TRANSFER_RETRIEVE_FROM_SERVER, which is a property.
			return RC.GetStr( "DATA_TRANSFER_RETRIEVE_FROM_FOLDER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_RETRIEVE_FROM_ONLINE( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_RETRIEVE_FROM_ONLINE", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_RETRIEVE_FROM_SERVER( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_RETRIEVE_FROM_SERVER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_RETRIEVE_FROM_XACTNET
		{
			// This retrieve entry takes no argument, while the SEND_TO member with the same suffix
			// further down is a method taking arg0.
			get { return RC.GetStr( "DATA_TRANSFER_RETRIEVE_FROM_XACTNET" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_SEND_TO_FOLDER( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_SEND_TO_FOLDER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_SEND_TO_ONLINE( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_SEND_TO_ONLINE", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_SEND_TO_ONLINE_NO_PARAM
		{
			// This is a separate key from DATA_TRANSFER_SEND_TO_ONLINE. The method just above
			// passes arg0 to RC.GetStr, while this property passes only its own key, so the two
			// ask for different strings.
			get { return RC.GetStr( "DATA_TRANSFER_SEND_TO_ONLINE_NO_PARAM" ); }
		}

		[NotNull]
		public static string DATA_TRANSFER_SEND_TO_SERVER( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_SEND_TO_SERVER", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_SEND_TO_XACTNET( [NotNull] object arg0 )
		{
			return RC.GetStr( "DATA_TRANSFER_SEND_TO_XACTNET", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_SINGLE_SIGNON_FAILED( [NotNull] object arg0 )
		{
			// Like the other methods in this class, it returns whatever RC.GetStr gives for the
			// key combined with arg0; no fallback is applied in RS.
			return RC.GetStr( "DATA_TRANSFER_SINGLE_SIGNON_FAILED", arg0 );
		}

		[NotNull]
		public static string DATA_TRANSFER_SKIP_BUTTON_TEXT
		{
			get { return RC.GetStr( "DATA_TRANSFER_SKIP_BUTTON_TEXT" ); }
		}

		[NotNull]
		public static string DATA_XFER_BACKUP
		{
			// The DATA_XFER_ prefix starts here and uses keys spelled with XFER, distinct from the
			// XFR keys later on.
			get { return RC.GetStr( "DATA_XFER_BACKUP" ); }
		}

		[NotNull]
		public static string DATA_XFER_EMPTY_XN_ADDR
		{
			// DATA_XFER_EMPTY_XN_ADDR and DATA_XFER_XN_ADDR further down are two separate keys;
			// the EMPTY_ segment belongs to the literal.
			get { return RC.GetStr( "DATA_XFER_EMPTY_XN_ADDR" ); }
		}

		[NotNull]
		public static string DATA_XFER_PATH
		{
			get { return RC.GetStr( "DATA_XFER_PATH" ); }
		}

		[NotNull]
		public static string DATA_XFER_PATH_TOO_LONG
		{
			get { return RC.GetStr( "DATA_XFER_PATH_TOO_LONG" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_AGENCY
		{
			// The DATA_XFER_REN_ block runs through DATA_XFER_REN_WORKORDER. Every member in it is
			// a property, so none of them passes an argument to RC.GetStr.
			get { return RC.GetStr( "DATA_XFER_REN_AGENCY" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_ARCHIVED_PRICELIST
		{
			get { return RC.GetStr( "DATA_XFER_REN_ARCHIVED_PRICELIST" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_ARCHIVED_PROJECT
		{
			get { return RC.GetStr( "DATA_XFER_REN_ARCHIVED_PROJECT" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_CLAIMREP
		{
			get { return RC.GetStr( "DATA_XFER_REN_CLAIMREP" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_COMP_HEADER
		{
			get { return RC.GetStr( "DATA_XFER_REN_COMP_HEADER" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_COMPANY
		{
			get { return RC.GetStr( "DATA_XFER_REN_COMPANY" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_CONTACT
		{
			get { return RC.GetStr( "DATA_XFER_REN_CONTACT" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_CONTRACTOR
		{
			get { return RC.GetStr( "DATA_XFER_REN_CONTRACTOR" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_DEFINITION
		{
			get { return RC.GetStr( "DATA_XFER_REN_DEFINITION" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_EMPTY_NAME
		{
			// This entry sits inside the REN_ block with the others, but it is keyed by its own
			// literal like every other member.
			get { return RC.GetStr( "DATA_XFER_REN_EMPTY_NAME" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_MACRO
		{
			get { return RC.GetStr( "DATA_XFER_REN_MACRO" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_MOD_OPEN_STATE
		{
			// DATA_XFER_REN_MOD_OPEN_STATE and DATA_XFER_REN_MOD_STATE are distinct keys. The
			// OPEN_ segment is the only difference between them.
			get { return RC.GetStr( "DATA_XFER_REN_MOD_OPEN_STATE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_MOD_STATE
		{
			get { return RC.GetStr( "DATA_XFER_REN_MOD_STATE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_NOTE_TEMPLATE
		{
			get { return RC.GetStr( "DATA_XFER_REN_NOTE_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PL
		{
			get { return RC.GetStr( "DATA_XFER_REN_PL" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PL_FILTER
		{
			get { return RC.GetStr( "DATA_XFER_REN_PL_FILTER" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PROCESS_ACTIVITY
		{
			get { return RC.GetStr( "DATA_XFER_REN_PROCESS_ACTIVITY" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PROJ_MGMT_RESOURCE
		{
			get { return RC.GetStr( "DATA_XFER_REN_PROJ_MGMT_RESOURCE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PROJ_MGMT_SCHEDULE
		{
			get { return RC.GetStr( "DATA_XFER_REN_PROJ_MGMT_SCHEDULE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PROJ_MGMT_TEMPLATE
		{
			get { return RC.GetStr( "DATA_XFER_REN_PROJ_MGMT_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_PROJECT
		{
			get { return RC.GetStr( "DATA_XFER_REN_PROJECT" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_REFERENCE
		{
			get { return RC.GetStr( "DATA_XFER_REN_REFERENCE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_TEMPLATE
		{
			get { return RC.GetStr( "DATA_XFER_REN_TEMPLATE" ); }
		}

		[NotNull]
		public static string DATA_XFER_REN_WORKORDER
		{
			get { return RC.GetStr( "DATA_XFER_REN_WORKORDER" ); }
		}

		[NotNull]
		public static string DATA_XFER_TYPE_NOT_AVAIL
		{
			// The last DATA_XFER_ entries follow the REN_ block. They are ordinary properties that
			// use their names as keys.
			get { return RC.GetStr( "DATA_XFER_TYPE_NOT_AVAIL" ); }
		}

		[NotNull]
		public static string DATA_XFER_XN_ADDR
		{
			get { return RC.GetStr( "DATA_XFER_XN_ADDR" ); }
		}

		[NotNull]
		public static string DATA_XFR_ABORTED
		{
			// The DATA_XFR_ group begins here. Its keys use XFR, so a lookup written with XFER or
			// TRANSFER will not match them.
			get { return RC.GetStr( "DATA_XFR_ABORTED" ); }
		}

		[NotNull]
		public static string DATA_XFR_ARCPROJECT_DESC
		{
			get { return RC.GetStr( "DATA_XFR_ARCPROJECT_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_ASSIGNMENT_PROFILE_DOES_NOT_EXIST( [NotNull] object arg0 )
		{
			// This is the only method in the DATA_XFR_ group before the final entry. It forwards
			// arg0 alongside its key.
			return RC.GetStr( "DATA_XFR_ASSIGNMENT_PROFILE_DOES_NOT_EXIST", arg0 );
		}

		[NotNull]
		public static string DATA_XFR_ASSOCIATED_PROJ
		{
			get { return RC.GetStr( "DATA_XFR_ASSOCIATED_PROJ" ); }
		}

		[NotNull]
		public static string DATA_XFR_CACHE_DESC
		{
			// The CACHE_ entries are a run of plain properties, one key per member, with no
			// arguments.
			get { return RC.GetStr( "DATA_XFR_CACHE_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_CACHE_NAME
		{
			get { return RC.GetStr( "DATA_XFR_CACHE_NAME" ); }
		}

		[NotNull]
		public static string DATA_XFR_CACHE_OLDDATA
		{
			get { return RC.GetStr( "DATA_XFR_CACHE_OLDDATA" ); }
		}

		[NotNull]
		public static string DATA_XFR_CACHE_PROFILE
		{
			get { return RC.GetStr( "DATA_XFR_CACHE_PROFILE" ); }
		}

		[NotNull]
		public static string DATA_XFR_CACHE_TYPE
		{
			get { return RC.GetStr( "DATA_XFR_CACHE_TYPE" ); }
		}

		[NotNull]
		public static string DATA_XFR_COMPANY_HEADER_DESC
		{
			get { return RC.GetStr( "DATA_XFR_COMPANY_HEADER_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_DEFINITION_DESC
		{
			get { return RC.GetStr( "DATA_XFR_DEFINITION_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_FAILED
		{
			get { return RC.GetStr( "DATA_XFR_FAILED" ); }
		}

		[NotNull]
		public static string DATA_XFR_FILE_DESC
		{
			get { return RC.GetStr( "DATA_XFR_FILE_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_FILE_SL_STATUS
		{
			get { return RC.GetStr( "DATA_XFR_FILE_SL_STATUS" ); }
		}

		[NotNull]
		public static string DATA_XFR_FILES_NOT_FOUND
		{
			get { return RC.GetStr( "DATA_XFR_FILES_NOT_FOUND" ); }
		}

		[NotNull]
		public static string DATA_XFR_LAST_ITEM_ABORTED_ON
		{
			get { return RC.GetStr( "DATA_XFR_LAST_ITEM_ABORTED_ON" ); }
		}

		[NotNull]
		public static string DATA_XFR_MACRO_DESC
		{
			get { return RC.GetStr( "DATA_XFR_MACRO_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_MOD_OPEN_STATE_DESC
		{
			get { return RC.GetStr( "DATA_XFR_MOD_OPEN_STATE_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_MOD_STATE_DESC
		{
			// The _DESC entries in this group each use their full name as the key, _DESC suffix
			// included.
			get { return RC.GetStr( "DATA_XFR_MOD_STATE_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_PL_DESC
		{
			get { return RC.GetStr( "DATA_XFR_PL_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_PROJECT_DESC
		{
			get { return RC.GetStr( "DATA_XFR_PROJECT_DESC" ); }
		}

		[NotNull]
		public static string DATA_XFR_RE_AFFECTS_PROFILES
		{
			get { return RC.GetStr( "DATA_XFR_RE_AFFECTS_PROFILES" ); }
		}

		[NotNull]
		public static string DATA_XFR_RE_FILE_NOT_FOUND( [NotNull] object arg0 )
		{
			// Keys added to RS can go in this file or in another part of the partial class,
			// because all parts compile into one type. Member names must therefore be unique
			// across every part.
			return RC.GetStr( "DATA_XFR_RE_FILE_NOT_FOUND", arg0 );
		}
	}
}
