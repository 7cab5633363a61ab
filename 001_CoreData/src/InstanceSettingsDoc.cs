/*
 * Wraps the INSTANCE_SETTINGS_DOC XML element that holds per-instance options. The constructor
 * runs SetDefaults, so a new document already carries the closeXnetComm attribute set to false.
 * Most tag constants only name attribute keys; a few properties read or write them. The
 * Old-prefixed properties read values stored in earlier layouts and fall back to fixed defaults
 * when the attribute is absent.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
	public class InstanceSettingsDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INSTANCE_SETTINGS_DOC");
		private static readonly XMLTag ATTR_CLOSE_XNET_COMM = XMLTagStrings.GetTag("closeXnetComm");
		private static readonly XMLTag ATTR_DEFAULT_XNET_ADDRESS = XMLTagStrings.GetTag("defaultXnetAddress");
		private static readonly XMLTag ATTR_SUPRESS_CONNECTION_WARNING_UNTIL = XMLTagStrings.GetTag("supressConnectionWarningUntil");
		private static readonly XMLTag ATTR_REMOTE_SERVER_PATH = XMLTagStrings.GetTag("rmtSrvrPath");
		private static readonly XMLTag ATTR_UPLOAD_TIME_INTERVAL = XMLTagStrings.GetTag("uploadTimeInt");
		private static readonly XMLTag ATTR_DT_SYS_MODIFIED = XMLTagStrings.GetTag("sysModified");
		private static readonly XMLTag ATTR_DT_SYS_LOCKED = XMLTagStrings.GetTag("isSysDateLocked");
		private static readonly XMLTag ATTR_DT_SYS_MODIFIED_BY = XMLTagStrings.GetTag("sysModifiedBy");
		private static readonly XMLTag ATTR_DT_SYS_LOCKED_REASON = XMLTagStrings.GetTag("sysDateLockedReason");
		private static readonly XMLTag ATTR_SP_NOTIFICATIONS = XMLTagStrings.GetTag("spNotifications");
		private static readonly XMLTag ATTR_BASE_INSTANCE = XMLTagStrings.GetTag("baseInstance");
		private static readonly XMLTag ATTR_BUILD_PRODUCT = XMLTagStrings.GetTag("buildProduct");
		private static readonly XMLTag ATTR_INSTANCE_TYPE = XMLTagStrings.GetTag("instanceType");
		private static readonly XMLTag ATTR_XFER_BACKUP_PATH = XMLTagStrings.GetTag("xferBackupPath");
		private static readonly XMLTag ATTR_EST_ARCHIVE_WAIT = XMLTagStrings.GetTag("EstArchiveWait");
		private static readonly XMLTag ATTR_VAL_ARCHIVE_WAIT = XMLTagStrings.GetTag("ValArchiveWait");
		private static readonly XMLTag ATTR_DEL_ARCHIVE_WAIT = XMLTagStrings.GetTag("DelArchiveWait");
		private static readonly XMLTag ATTR_BACKUP_PL_WAIT = XMLTagStrings.GetTag("BackupPLWait");
		private static readonly XMLTag ATTR_SEND_ON_COMPLETE = XMLTagStrings.GetTag("SendOnComplete");
		private static readonly XMLTag ATTR_ACTIVITY_DUE_TODAY = XMLTagStrings.GetTag("ActivityDueToday");
		private static readonly XMLTag ATTR_PASSWORD_FOR_MOBILE_REQUIRED = XMLTagStrings.GetTag("passwordForMobileRequired");
		private static readonly XMLTag ATTR_IS_MESSAGING_ENABLED = XMLTagStrings.GetTag("IsMessagingEnabled");
		private static readonly XMLTag ATTR_IS_AUTOSAVE_POPUP_HIDDEN = XMLTagStrings.GetTag("IsAutosavePopupHidden");
		/// <summary>
		/// Child container for custom statuses; DestroySubElements clears it when the element's
		/// children are torn down.
		/// </summary>
		private CustomStatusDocContainer _customStatuses;

		public InstanceSettingsDoc() : base(TAG_ID)
		{
			SetDefaults();
		}

		/// <summary>
		/// Writes closeXnetComm as false; it is called from the constructor, so every new instance
		/// starts with that attribute present.
		/// </summary>
		public void SetDefaults()
		{
			CloseXactNetCommunicate = false;
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		/// <summary>
		/// Write-only: it sets the attribute, but there is no getter on this class.
		/// </summary>
		public bool CloseXactNetCommunicate
		{
			set { Write(ATTR_CLOSE_XNET_COMM, value); }
		}

		public string DefaultXactNetAddress
		{
			get { return ReadString(ATTR_DEFAULT_XNET_ADDRESS); }
		}

		public bool PasswordForMobileRequired
		{
			get { return ReadBool(ATTR_PASSWORD_FOR_MOBILE_REQUIRED); }
			set { Write(ATTR_PASSWORD_FOR_MOBILE_REQUIRED, value); }
		}

		/// <summary>
		/// Reads baseInstance with ReadInt without checking first whether the attribute exists,
		/// unlike the two properties below.
		/// </summary>
		public int OldBaseInstance
		{
			get { return ReadInt(ATTR_BASE_INSTANCE); }
		}
		/// <summary>
		/// Example: if the buildProduct attribute is missing, this returns Esx; if it is present,
		/// its integer is cast directly to the enum without range checking.
		/// </summary>
		public BuildProductEnum OldBuildProduct
		{
			get { return AttributeExists(ATTR_BUILD_PRODUCT) ? (BuildProductEnum)ReadInt(ATTR_BUILD_PRODUCT) : BuildProductEnum.Esx; }
		}
		/// <summary>
		/// Falls back to InstanceType.UNKNOWN when instanceType is absent; any stored integer is
		/// cast as is.
		/// </summary>
		public InstanceType OldInstanceType
		{
			get { return AttributeExists(ATTR_INSTANCE_TYPE) ? (InstanceType)ReadInt(ATTR_INSTANCE_TYPE) : InstanceType.UNKNOWN; }
		}

		protected override void DestroySubElements()
		{
			_customStatuses = null;
		}
	}
}
