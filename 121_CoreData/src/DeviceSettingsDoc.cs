/*
 * Holds preferences and state as attributes of a DEVICE_PREFERENCES XactDoc element: project-list
 * sorting and grouping, culture and currency, login flags, stored URLs, override values and
 * timestamps. Most properties read through an inherited ReadBool, ReadInt, ReadString or
 * ReadDateTime and write through Write, each using a tag resolved once in the static fields, so
 * the values live in the base document rather than in fields. Two child documents are created
 * lazily on first access and cached until DestroySubElements drops them. The string-keyed Set and
 * Get methods reach any attribute by name, and GetInstanceDoc looks up one instance document by a
 * built ID.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	public class DeviceSettingsDoc : XactDoc
	{
		/// <summary>
		/// Element tag for documents built by the parameterless constructor.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEVICE_PREFERENCES");

		//Project List
		private static readonly XMLTag TAG_CLOUD_PROJECT_LIST_SORT_ORDER_IS_ASCENDING = XMLTagStrings.GetTag("cloudProjectListSortOrderIsAscending");
		private static readonly XMLTag TAG_LOCAL_PROJECT_LIST_SORT_ORDER_IS_ASCENDING = XMLTagStrings.GetTag("localProjectListSortOrderIsAscending");
		private static readonly XMLTag TAG_CLOUD_PROJECT_LIST_ORDER_BY = XMLTagStrings.GetTag("cloudProjectListOrderBy");
		private static readonly XMLTag TAG_LOCAL_PROJECT_LIST_ORDER_BY = XMLTagStrings.GetTag("localProjectListOrderBy");
		private static readonly XMLTag TAG_LOCAL_PROJECT_LIST_DISPLAY_PROJECT_BY = XMLTagStrings.GetTag("localProjectListDisplayProjectBy");
		private static readonly XMLTag TAG_CLOUD_PROJECT_LIST_DISPLAY_PROJECT_BY = XMLTagStrings.GetTag("cloudProjectListDisplayProjectBy");
		private static readonly XMLTag TAG_LOCAL_PROJECT_LIST_GROUPING_IS_ON = XMLTagStrings.GetTag("localProjectListGroupingIsOn");
		private static readonly XMLTag TAG_CLOUD_PROJECT_LIST_GROUPING_IS_ON = XMLTagStrings.GetTag("cloudProjectListGroupingIsOn");
		
		//Notification Settings
		private static readonly XMLTag TAG_NOTIFICATION_LEVEL = XMLTagStrings.GetTag("notificationLevel");
		
		//Other
		private static readonly XMLTag TAG_FENDANEX_ID = XMLTagStrings.GetTag("fendanexID");
		private static readonly XMLTag TAG_CONVERTED_VERSION = XMLTagStrings.GetTag("convertedVersion");
		private static readonly XMLTag TAG_REPORTS_CULTURE = XMLTagStrings.GetTag("reportsCulture");
		private static readonly XMLTag TAG_CURRENCY_SYMBOL = XMLTagStrings.GetTag("currencySymbol");
		private static readonly XMLTag TAG_CULTURE = XMLTagStrings.GetTag("culture");
		private static readonly XMLTag TAG_REQUEST_PL_BY_NAME = XMLTagStrings.GetTag("requestPLByName");

		private static readonly XMLTag TAG_LAST_LICENSE_CHECK = XMLTagStrings.GetTag("lastLicenseCheck");
		private static readonly XMLTag TAG_LAST_CONNECTED = XMLTagStrings.GetTag("lastConnected");
		private static readonly XMLTag TAG_LAST_SMART_OBJECT = XMLTagStrings.GetTag("lastSmartObject");
		private static readonly XMLTag TAG_USER_LOGGED_OUT = XMLTagStrings.GetTag("userLoggedOut");
		/// <summary>
		/// IsLoggedIn is stored under "userLoggedIn", a separate attribute from "userLoggedOut";
		/// the two flags are read and written independently, and nothing here keeps them opposite.
		/// </summary>
		private static readonly XMLTag TAG_IS_LOGGED_IN = XMLTagStrings.GetTag("userLoggedIn");
		private static readonly XMLTag TAG_LOGIN_REQUIRED = XMLTagStrings.GetTag("loginRequired");
		private static readonly XMLTag TAG_DEMO_TABLE_CLEARED = XMLTagStrings.GetTag("demoTableCleared");
		private static readonly XMLTag TAG_HAS_CARRIER_PROFILE = XMLTagStrings.GetTag("hasCarrierProfile");
		private static readonly XMLTag TAG_CREATE_URL = XMLTagStrings.GetTag("createUrl");
		private static readonly XMLTag TAG_RESET_URL = XMLTagStrings.GetTag("resetUrl");
		private static readonly XMLTag TAG_ENVIRONMENT_OVERRIDE = XMLTagStrings.GetTag("environmentOverride");
		private static readonly XMLTag TAG_REGION_OVERRIDE = XMLTagStrings.GetTag("regionOverride");
		private static readonly XMLTag TAG_ENVIRONMENT_CONFIG_XML_OVERRIDE = XMLTagStrings.GetTag("environmentConfigXmlOverride");
		private static readonly XMLTag TAG_STORED_URL = XMLTagStrings.GetTag("storedUrl");
		private static readonly XMLTag TAG_STORED_SSO_URL = XMLTagStrings.GetTag("storedSsoUrl");
		private static readonly XMLTag TAG_INSTANCE_ID = XMLTagStrings.GetTag("instanceID");
		private static readonly XMLTag TAG_INSTALL_ID = XMLTagStrings.GetTag("installID");
		private static readonly XMLTag TAG_HAS_PERFORMED_INITIAL_SYNC = XMLTagStrings.GetTag("hasPerformedInitialSync");
		private static readonly XMLTag TAG_HAS_CREATED_INSTANCE = XMLTagStrings.GetTag("hasCreatedInstance");

		/// <summary>
		/// Lazily created child document wrappers: null until first access, and null again after
		/// DestroySubElements.
		/// </summary>
		private InstancesDoc _instancesDoc;
		private UsersDeviceSettingsDoc _usersDeviceSettingsDoc;

		/// <summary>
		/// Creates an empty DEVICE_PREFERENCES element; unlike AuthenticationDoc, there is no
		/// constructor taking a parent.
		/// </summary>
		public DeviceSettingsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Builds from an existing DeviceSettingsDoc through the base peer constructor. The cached
		/// child wrappers start null here and are built for this instance on first access.
		/// </summary>
		public DeviceSettingsDoc([NotNull] DeviceSettingsDoc peer) : base(peer)
		{
		}

		#region General

		/// <summary>
		/// The getter carries the schema metadata for the attribute; every bool property in this
		/// class follows the same ReadBool/Write pattern, keyed by its own tag.
		/// </summary>
		public bool HasCreatedInstance
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_HAS_CREATED_INSTANCE); }
			set { Write(TAG_HAS_CREATED_INSTANCE, value); }
		}

		public bool HasPerformedInitialSync
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_HAS_PERFORMED_INITIAL_SYNC); }
			set { Write(TAG_HAS_PERFORMED_INITIAL_SYNC, value); }
		}

		#endregion

		#region Project List

		/// <summary>
		/// The property name omits "List", but the attribute is
		/// cloudProjectListSortOrderIsAscending, matching the naming of the local tag.
		/// </summary>
		public bool CloudProjectSortOrderIsAscending
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_CLOUD_PROJECT_LIST_SORT_ORDER_IS_ASCENDING); }
			set { Write(TAG_CLOUD_PROJECT_LIST_SORT_ORDER_IS_ASCENDING, value); }
		}

		public bool LocalProjectListSortOrderIsAscending
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_LOCAL_PROJECT_LIST_SORT_ORDER_IS_ASCENDING); }
			set { Write(TAG_LOCAL_PROJECT_LIST_SORT_ORDER_IS_ASCENDING, value); }
		}

		/// <summary>
		/// Stored as a plain integer; no range is enforced here, so callers decide what each number
		/// means.
		/// </summary>
		public int CloudProjectListOrderBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(TAG_CLOUD_PROJECT_LIST_ORDER_BY); }
			set { Write(TAG_CLOUD_PROJECT_LIST_ORDER_BY, value); }
		}

		public int LocalProjectListOrderBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(TAG_LOCAL_PROJECT_LIST_ORDER_BY); }
			set { Write(TAG_LOCAL_PROJECT_LIST_ORDER_BY, value); }
		}

		public int CloudProjectListDisplayProjectBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(TAG_CLOUD_PROJECT_LIST_DISPLAY_PROJECT_BY); }
			set { Write(TAG_CLOUD_PROJECT_LIST_DISPLAY_PROJECT_BY, value); }
		}

		public int LocalProjectListDisplayProjectBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(TAG_LOCAL_PROJECT_LIST_DISPLAY_PROJECT_BY); }
			set { Write(TAG_LOCAL_PROJECT_LIST_DISPLAY_PROJECT_BY, value); }
		}

		public bool CloudProjectListGroupingIsOn
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_CLOUD_PROJECT_LIST_GROUPING_IS_ON); }
			set { Write(TAG_CLOUD_PROJECT_LIST_GROUPING_IS_ON, value); }
		}

		public bool LocalProjectListGroupingIsOn
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_LOCAL_PROJECT_LIST_GROUPING_IS_ON); }
			set { Write(TAG_LOCAL_PROJECT_LIST_GROUPING_IS_ON, value); }
		}

		#endregion

		#region Notification Settings

		/// <summary>
		/// Sits in the Notification Settings region but uses a tag declared under Other in the
		/// field list.
		/// </summary>
		public string FendanexID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_FENDANEX_ID); }
			set { Write(TAG_FENDANEX_ID, value); }
		}

		public string NotificationLevel
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_NOTIFICATION_LEVEL); }
			set { Write(TAG_NOTIFICATION_LEVEL, value); }
		}

		#endregion

		public string ConvertedVersion
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_CONVERTED_VERSION); }
			set { Write(TAG_CONVERTED_VERSION, value); }
		}

		public string ReportsCulture
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_REPORTS_CULTURE); }
			set { Write(TAG_REPORTS_CULTURE, value); }
		}

		public string CurrencySymbol
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_CURRENCY_SYMBOL); }
			set { Write(TAG_CURRENCY_SYMBOL, value); }
		}

		public string Culture
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_CULTURE); }
			set { Write(TAG_CULTURE, value); }
		}

		/// <summary>
		/// Exposed as RequestPriceListByName while the attribute name is requestPLByName; stored
		/// documents depend on the tag string, not on the property name.
		/// </summary>
		public bool RequestPriceListByName
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_REQUEST_PL_BY_NAME); }
			set { Write(TAG_REQUEST_PL_BY_NAME, value); }
		}

		/// <summary>
		/// Timestamps go through ReadDateTime and are typed XWDateTime in both the accessors and
		/// the schema metadata.
		/// </summary>
		public XWDateTime LastLicenseCheck
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDateTime(TAG_LAST_LICENSE_CHECK); }
			set { Write(TAG_LAST_LICENSE_CHECK, value); }
		}

		public XWDateTime LastConnected
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDateTime(TAG_LAST_CONNECTED); }
			set { Write(TAG_LAST_CONNECTED, value); }
		}

		public XWDateTime LastSmartObjectTime
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDateTime(TAG_LAST_SMART_OBJECT); }
			set { Write(TAG_LAST_SMART_OBJECT, value); }
		}

		/// <summary>
		/// Created on first read with this document as its parent and cached in _instancesDoc;
		/// later reads return the same wrapper until DestroySubElements clears it.
		/// </summary>
		[NotNull]
		public InstancesDoc InstancesDoc => _instancesDoc ?? (_instancesDoc = new InstancesDoc(this));

		/// <summary>
		/// Same lazy pattern as InstancesDoc, cached in _usersDeviceSettingsDoc.
		/// </summary>
		[NotNull]
		public UsersDeviceSettingsDoc UsersDeviceSettingsDoc => _usersDeviceSettingsDoc ?? (_usersDeviceSettingsDoc = new UsersDeviceSettingsDoc(this));

		public bool UserLoggedOut
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_USER_LOGGED_OUT); }
			set { Write(TAG_USER_LOGGED_OUT, value); }
		}

		public bool IsLoggedIn
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_IS_LOGGED_IN); }
			set { Write(TAG_IS_LOGGED_IN, value); }
		}

		public bool LoginRequired
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_LOGIN_REQUIRED); }
			set { Write(TAG_LOGIN_REQUIRED, value); }
		}

		public bool DemoTableCleared
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_DEMO_TABLE_CLEARED); }
			set { Write(TAG_DEMO_TABLE_CLEARED, value); }
		}

		public bool HasCarrierProfile
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(TAG_HAS_CARRIER_PROFILE); }
			set { Write(TAG_HAS_CARRIER_PROFILE, value); }
		}

		public string CreateUrl
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_CREATE_URL); }
			set { Write(TAG_CREATE_URL, value); }
		}

		public string ResetUrl
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_RESET_URL); }
			set { Write(TAG_RESET_URL, value); }
		}

		/// <summary>
		/// Unlike the other int properties, the getter uses the ReadInt overload that reports
		/// success. When that call returns false the property yields -1, which is the same result a
		/// stored -1 would give, so callers cannot tell the two cases apart.
		/// </summary>
		public int RegionOverride
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return (ReadInt(TAG_REGION_OVERRIDE, out int regVal) ? regVal : -1); }
			set { Write(TAG_REGION_OVERRIDE, value);}
		}

		/// <summary>
		/// Reads like RegionOverride and returns -1 when ReadInt returns false. The setter,
		/// however, goes through WriteEmptyIsSig rather than Write, so the two overrides are not
		/// stored through the same call.
		/// </summary>
		public int EnvironmentOverride
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return (ReadInt(TAG_ENVIRONMENT_OVERRIDE, out int envOverride) ? envOverride : -1); }
			set { WriteEmptyIsSig(TAG_ENVIRONMENT_OVERRIDE, value); }
		}
		
		/// <summary>
		/// The whole override is kept as one string attribute; no parsing happens here.
		/// </summary>
		public string EnvironmentConfigXmlOverride
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_ENVIRONMENT_CONFIG_XML_OVERRIDE); }
			set { Write(TAG_ENVIRONMENT_CONFIG_XML_OVERRIDE, value); }
		}

		public string StoredUrl
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_STORED_URL); }
			set { Write(TAG_STORED_URL, value); }
		}

		public string StoredSSOUrl
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_STORED_SSO_URL); }
			set { Write(TAG_STORED_SSO_URL, value); }
		}
		
		/// <summary>
		/// Uses expression-bodied accessors but the same ReadString/Write pair as the other string
		/// properties; its schema metadata also carries a Documentation text.
		/// </summary>
		public string InstallId
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true, Documentation = "The installation ID used by services to identify a desktop installation of Jalterel")]
			get => ReadString(TAG_INSTALL_ID);
			set => Write(TAG_INSTALL_ID, value);
		}
		
		/// <summary>
		/// Returns false with a null out value when instance is 0. Otherwise it builds the ID from
		/// "INST" plus the number, so 12 gives "INST12".
		/// </summary>
		public bool GetInstanceDoc(int instance, out InstanceDoc instanceDoc)
		{
			if (instance == 0)
			{
				instanceDoc = null;
				return false;
			}
			// A fresh InstanceDoc is handed to GetDocFromID and returned only if that call returns
			// true; on failure it is dropped and null is returned, so callers must check the bool
			// before using the out value.
			instanceDoc = new InstanceDoc();
			if (GetDocFromID("INST" + instance, instanceDoc))
			{
				return true;
			}
			instanceDoc = null;
			return false;
		}

		/// <summary>
		/// Drops both cached child wrappers, so the next InstancesDoc or UsersDeviceSettingsDoc
		/// read creates fresh ones against this document.
		/// </summary>
		protected override void DestroySubElements()
		{
			_instancesDoc = null;
			_usersDeviceSettingsDoc = null;
		}

		/// <summary>
		/// A null or empty key is ignored without error. Any other key is resolved through
		/// XMLTagStrings.GetTag, so a key such as "culture" goes through the same lookup string as
		/// the Culture property.
		/// </summary>
		public void SetBoolValue(string key, bool value)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}
			var tag = XMLTagStrings.GetTag(key);
			Write(tag, value);
		}

		/// <summary>
		/// Same guard and tag lookup as SetBoolValue, but writes a string instead of a bool.
		/// </summary>
		public void SetString(string key, string value)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}
			var tag = XMLTagStrings.GetTag(key);
			Write(tag, value);
		}

		/// <summary>
		/// A null or empty key returns defaultValue. A stored empty string is treated as absent: if
		/// ReadString gives null or "" for "reportsCulture" and defaultValue is "en", the result is
		/// "en".
		/// </summary>
		public string GetString(string key, string defaultValue)
		{
			if (string.IsNullOrEmpty(key))
			{
				return defaultValue;
			}
			var tag = XMLTagStrings.GetTag(key);
			string strValue = ReadString(tag);
			if (!string.IsNullOrEmpty(strValue))
			{
				return strValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// defaultValue is returned only for a null or empty key; for any other key the result is
		/// whatever ReadBool returns for that tag.
		/// </summary>
		public bool GetBoolValue(string key, bool defaultValue)
		{
			if (string.IsNullOrEmpty(key))
			{
				return defaultValue;
			}
			var tag = XMLTagStrings.GetTag(key);
			return ReadBool(tag);
		}
	}
}
