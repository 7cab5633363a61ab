/*
 * Holds the answers of a first-time setup INI file in memory. Load reads a fixed list of keys from
 * the file's Setup section, every shared/remote variant of each database key and every known URL
 * into two in-memory sections. The properties and Get/Set methods then read and change those
 * in-memory values, and Save writes all held values back onto the file. Reads return an empty
 * string rather than null for keys never set. Path and database-server reads can swap a
 * placeholder token for a machine value unless the instance was built with replacement turned off.
 * Static helpers build the default XactNet host list for a product's region.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Core.Sys;

using static Core.Data.ApplicationData;

namespace Core.Data
	{
	public class FirstTimeIni
		{
		/// <summary>
		/// Load and Save both combine this name with a folder the caller passes in, so they must be
		/// given the same folder for a save to be read back.
		/// </summary>
		private const string FILENAME = "FirstTime.ini";
		/// <summary>
		/// Load reads the plain and database keys from this section and Save writes them back to
		/// it; every value held in _section ends up here.
		/// </summary>
		private const string SECTION_SETUP = "Setup";
		/// <summary>
		/// This section holds one entry per UrlEnum value, keyed by UrlUtils.UrlEnumToKey, and is
		/// kept apart in _sectionUrls.
		/// </summary>
		private const string SECTION_URLS = "Urls";
		private const string KEY_LOCAL_DATA_PATH = "Local Data Path";
		private const string KEY_DATA_PATH = "Data Path";
		private const string KEY_COMMON_PATH = "Common Data Path";
		private const string KEY_OPTIONAL_PATH = "Optional Network Data Path";
		private const string KEY_IGNORE_BACKUP_FAILURE = "Ignore Backup Failure";
		private const string KEY_COPY_CONFIGURATION = "Copy Previous Configuration";
		private const string KEY_COPY_DATA = "Copy Previous Data";
		private const string KEY_PREV_DATA_PATH = "Previous Install Data Path";
		private const string KEY_UNINSTALL_PREVIOUS = "Uninstall Previous";
		private const string KEY_XACTNET_ADDRESSES = "XactNet Addresses";
		private const string KEY_DEFAULT_XACTNET_ADDRESS = "Default XactNet Address";
		private const string KEY_CD_KEY = "CD Key";
		private const string KEY_PROFILES = "Profiles";
		private const string KEY_NUMBER_OF_INSTALLS = "Number of Installs";
		private const string KEY_HAVE_REMOTE_DATABASE = "Have Remote Database";
		private const string KEY_LOGIN_AFTER_CONFIGURING = "Login After Configuring";
		private const string KEY_ACCEPT_WAIVER = "Accept Waiver";
		private const string KEY_UNZIP_HELPS = "Unzip Helps";
		private const string KEY_ALTERNATE_HELP_PATH = "Alternate Help Path";
		private const string KEY_ENABLE_QA_AGENT = "Enable QA Agent";
		private const string KEY_REGISTRATION_EMAIL = "Registration Email";
		private const string KEY_REGISTRATION_SECURITY_CODE = "Registration Security Code";
		private const string KEY_APPLICATION_REGION = "Application Region";
		private const string KEY_APPLICATION_ENVIRONMENT = "Application Environment";
		private const string KEY_CONTENTS_MOBILE_USERNAME = "Contents Mobile Username";
		private const string KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD = "Contents Mobile Encrypted Password";

		/// <summary>
		/// GetDatabaseKey fills the {0} in each database format with an optional "Shared " and/or
		/// "Remote " prefix, which gives four separate keys for each setting.
		/// </summary>
		private const string FORMAT_DATABASE_DRIVER = "{0}Database Driver";
		private const string FORMAT_DATABASE_NAME = "{0}Database Name";
		private const string FORMAT_DATABASE_METHOD = "{0}Database Setup Method";
		private const string FORMAT_DATABASE_OWNER = "{0}Database Owner";
		private const string FORMAT_DATABASE_PASSWORD = "{0}Database Password";
		private const string FORMAT_DATABASE_ENCRYPTED_PASSWORD = "{0}Database Encrypted Password";
		private const string FORMAT_DATABASE_SERVER = "{0}Database Server";
        private const string FORMAT_DATABASE_MAX_MEMORY = "{0}Max Server Memory";
		private const string FORMAT_DATABASE_USER = "{0}Database User";
		private const string FORMAT_IF_DATABASE_EXISTS = "If {0}Database Exists";

		/// <summary>
		/// These are the stored answer strings; within this class only ANSWER_YES and ANSWER_NO are
		/// read, by GetBoolEnum.
		/// </summary>
		public const string ANSWER_YES = "Yes";
		public const string ANSWER_NO = "No";
		public const string ANSWER_NOW = "Now";
		public const string ANSWER_LATER = "Later";
		public const string ANSWER_DIRECT = "Direct";
		public const string ANSWER_MODEM = "Modem";
		public const string ANSWER_SQL_SERVER = "SQL Server";
		public const string ANSWER_DB2 = "DB2";
		public const string ANSWER_ORACLE = "Oracle";
		public const string ANSWER_CUSTOM = "Custom";
		public const string ANSWER_STANDARD = "Standard";
		public const string ANSWER_RESET = "Reset";
		public const string ANSWER_USE = "Use";
		public const string ANSWER_DELETE = "Delete";

		// the strings used for the default Xactnet servers
		private const string XNURL_UK1 = "relay.eu.vendor.example";
		private const string XNURL_AU1 = "relay.au.vendor.example";
		private const string XNURL1 = "relay1.vendor.example";
		private const string XNURL2 = "relay2.vendor.example";
		private const string XNURL3 = "relay3.vendor.example";
		private const string XNURL4 = "relay4.vendor.example";
		private const string XNURL5 = "relay5.vendor.example";
		private const string XNURL6 = "relay6.vendor.example";		
		/// <summary>
		/// All default hosts share this one port, and GetURLsString pairs each host with it.
		/// </summary>
		private const string XNPORT = "18710";

		/// <summary>
		/// In-memory copy of the Setup section. Every property and every database accessor reads
		/// and writes here, and Save copies each entry it holds into the file.
		/// </summary>
		private readonly IniFile.Section _section = new IniFile.Section( SECTION_SETUP );
		private readonly IniFile.Section _sectionUrls = new IniFile.Section(SECTION_URLS);
		/// <summary>
		/// When true, the path getters and GetDatabaseServer replace their placeholder token with a
		/// real value; the default constructor leaves it true.
		/// </summary>
		private readonly bool _replaceVariables = true;

		#region Constructor(s)
		public FirstTimeIni()
			{}
		/// <summary>
		/// Passing false makes stored values come back with their placeholder tokens untouched.
		/// </summary>
		public FirstTimeIni( bool replaceVariables )
			{
			_replaceVariables = replaceVariables;
			}
		#endregion

		#region Public methods

		#region Properties
		/// <summary>
		/// LocalDataPath, DataPath and CommonPath read through GetPathValue, so a
		/// "&lt;common_application_data&gt;" token in the stored value is replaced by the machine's
		/// common application data folder; the setters store the text as given.
		/// </summary>
		public string LocalDataPath
			{
			get {	return	GetPathValue( KEY_LOCAL_DATA_PATH );		}
			set {	SetValue( KEY_LOCAL_DATA_PATH, value );		}
			}
		public string DataPath
			{
			get {	return	GetPathValue( KEY_DATA_PATH );		}
			set {	SetValue( KEY_DATA_PATH, value );		}
			}
		public string CommonPath
			{
			get {	return	GetPathValue( KEY_COMMON_PATH );		}
			set {	SetValue( KEY_COMMON_PATH, value );		}
			}
		/// <summary>
		/// This property and the remaining Setup properties return the stored text as it is, or an
		/// empty string when the key was never loaded or set.
		/// </summary>
		public string OptionalNetworkDataPath
			{
			get {	return	GetValue( KEY_OPTIONAL_PATH );		}
			set {	SetValue( KEY_OPTIONAL_PATH, value );		}
			}
		public string IgnoreBackupFailure
			{
			get {	return	GetValue( KEY_IGNORE_BACKUP_FAILURE );		}
			set {	SetValue( KEY_IGNORE_BACKUP_FAILURE, value );		}
			}
		public string CopyPreviousConfiguration
			{
			get {	return	GetValue( KEY_COPY_CONFIGURATION );		}
			set {	SetValue( KEY_COPY_CONFIGURATION, value );		}
			}
		public string CopyPreviousData
			{
			get {	return	GetValue( KEY_COPY_DATA );		}
			set {	SetValue( KEY_COPY_DATA, value );		}
			}
		public string PreviousInstallDataPath
			{
			get {	return	GetValue( KEY_PREV_DATA_PATH );		}
			set {	SetValue( KEY_PREV_DATA_PATH, value );		}
			}
		public string UninstallPrevious
			{
			get {	return	GetValue( KEY_UNINSTALL_PREVIOUS );		}
			set {	SetValue( KEY_UNINSTALL_PREVIOUS, value );		}
			}
		public string XactNetAddresses
			{
			get {	return	GetValue( KEY_XACTNET_ADDRESSES );		}
			set {	SetValue( KEY_XACTNET_ADDRESSES, value );		}
			}
		public string DefaultXactNetAddress
			{
			get {	return	GetValue( KEY_DEFAULT_XACTNET_ADDRESS );		}
			set {	SetValue( KEY_DEFAULT_XACTNET_ADDRESS, value );		}
			}
		/// <summary>
		/// The getter returns the stored key in upper case, or an empty string when it is absent,
		/// since GetValue never yields null; the setter stores whatever case it is given.
		/// </summary>
		public string CDKey
			{
			get 
				{ 
				string key	= GetValue(KEY_CD_KEY);
				if (key == null)
					{
					return null;
					} 
				return key.ToUpper(); 
				}
			set {	SetValue( KEY_CD_KEY, value );		}
			}
		public string Profiles
			{
			get {	return	GetValue( KEY_PROFILES );		}
			set {	SetValue( KEY_PROFILES, value );		}
			}
		public string NumberofInstalls
			{
			get {	return	GetValue( KEY_NUMBER_OF_INSTALLS );		}
			set {	SetValue( KEY_NUMBER_OF_INSTALLS, value );		}
			}
		public string HaveRemoteDatabase
			{
			get {	return	GetValue( KEY_HAVE_REMOTE_DATABASE );		}
			set {	SetValue( KEY_HAVE_REMOTE_DATABASE, value );		}
			}
		public string LoginAfterConfiguring
			{
			get {	return	GetValue( KEY_LOGIN_AFTER_CONFIGURING );		}
			set {	SetValue( KEY_LOGIN_AFTER_CONFIGURING, value );		}
			}
		public string AcceptWaiver
			{
			get {	return	GetValue( KEY_ACCEPT_WAIVER );		}
			set {	SetValue( KEY_ACCEPT_WAIVER, value );		}
			}
		public string UnzipHelps
			{
			get {	return	GetValue( KEY_UNZIP_HELPS );		}
			set {	SetValue( KEY_UNZIP_HELPS, value );		}
			}
		public string AlternateHelpPath
			{
			get {	return	GetValue( KEY_ALTERNATE_HELP_PATH );		}
			set {	SetValue( KEY_ALTERNATE_HELP_PATH, value );		}
			}
		public string EnableQaAgent
			{
			get {	return	GetValue( KEY_ENABLE_QA_AGENT );		}
			set {	SetValue( KEY_ENABLE_QA_AGENT, value );		}
			}

		/// <summary>
		/// The URL accessors use the separate Urls section, not Setup.
		/// </summary>
		public string GetUrl(UrlEnum urlType)
			{
			return GetUrlValue(urlType);
			}
		public void SetUrl(UrlEnum urlType, string url)
			{
			SetUrlValue(urlType, url);
			}
		public string RegistrationEmail
			{
			get { return GetValue(KEY_REGISTRATION_EMAIL); }
			set { SetValue(KEY_REGISTRATION_EMAIL, value); }
			}
		public string RegistrationSecurityCode
			{
			get { return GetValue(KEY_REGISTRATION_SECURITY_CODE); }
			set { SetValue(KEY_REGISTRATION_SECURITY_CODE, value); }
			}

		public string ApplicationRegion
			{
			get { return GetValue(KEY_APPLICATION_REGION); }
			set { SetValue(KEY_APPLICATION_REGION, value); }
			}
		public string ApplicationEnvironment
			{
			get { return GetValue(KEY_APPLICATION_ENVIRONMENT); }
			set { SetValue(KEY_APPLICATION_ENVIRONMENT, value); }
			}
		public string ContentsMobileUsername
			{
			get { return GetValue(KEY_CONTENTS_MOBILE_USERNAME); }
			set { SetValue(KEY_CONTENTS_MOBILE_USERNAME, value); }
			}
		public string ContentsMobileEncryptedPassword
			{
			get { return GetValue(KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD); }
			set { SetValue(KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD, value); }
			}

		#endregion

		/// <summary>
		/// Matches "Yes" and "No" ignoring case; any other text, including empty or null, gives
		/// Unknown. For example, "yes" gives Yes, and "Y" gives Unknown.
		/// </summary>
		public BoolEnum GetBoolEnum(string boolString)
			{
			if (String.Compare(boolString, ANSWER_YES, true) == 0)
				{
				return BoolEnum.Yes;
				}
			else if (String.Compare(boolString, ANSWER_NO, true) == 0)
				{
				return BoolEnum.No;
				}
			return BoolEnum.Unknown;
			}
		#endregion

		#region Public static methods
		/// <summary>
		/// Reads the key and, if replacement is on, replaces only the first occurrence of find. The
		/// search runs on the lower-cased value, so find must be lower case and then matches any
		/// casing. For example, "&lt;COMMON_APPLICATION_DATA&gt;\Data" with a common folder of
		/// C:\ProgramData gives "C:\ProgramData\Data".
		/// </summary>
		private string GetValueWithReplace(string key, string find, string replace)
			{
			string value = GetValue(key);
			if (_replaceVariables)
				{
				int index	= value.ToLower().IndexOf(find);
				if (index >= 0)
					{
					value	= value.Substring(0,index) + replace + value.Substring(index+find.Length);
					}
				}
			return value;
			}
		/// <summary>
		/// The three data-path properties use this to replace the common application data
		/// placeholder.
		/// </summary>
		private string GetPathValue(string key)
			{
			return GetValueWithReplace(key, "<common_application_data>", System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			}
		/// <summary>
		/// A missing URL key gives an empty string rather than null.
		/// </summary>
		public string GetUrlValue(UrlEnum urlType)
			{
			return _sectionUrls.GetValue(UrlUtils.UrlEnumToKey(urlType)) ?? string.Empty;
			}
		public void SetUrlValue(UrlEnum urlType, string text)
			{
			_sectionUrls.SetValue(UrlUtils.UrlEnumToKey(urlType), text);
			}
		/// <summary>
		/// Returns false, with result null, only when the Setup section has no value for the key.
		/// An empty stored value still returns true, which the one-argument overload cannot tell
		/// apart from a missing key.
		/// </summary>
		public bool GetValue(string key, out string result)
			{
			result = null;
			string svalue = _section.GetValue(key);
			if (svalue != null)
				{
				result = svalue;
				return true;
				}
			return false;
			}
		/// <summary>
		/// A missing key becomes an empty string, so callers and GetValueWithReplace never see
		/// null.
		/// </summary>
		public string GetValue(string key)
			{
			string result;
			if (GetValue(key, out result))
				{
				return result;
				}
			return string.Empty;
			}
		public void SetValue(string key, string text)
			{
			_section.SetValue(key, text );
			}
		/// <summary>
		/// With FORMAT_DATABASE_DRIVER, shared and remote both true give "Shared Remote Database
		/// Driver", only remote true gives "Remote Database Driver", and neither gives "Database
		/// Driver". The if-exists format gives, for example, "If Shared Database Exists".
		/// </summary>
		private static string GetDatabaseKey(string key, bool shared, bool remote)
			{
			string database	= shared ? "Shared " : string.Empty;
			database	+= remote ? "Remote " : string.Empty;
			return String.Format(key, database);
			}
		/// <summary>
		/// Returns all ten database keys for one shared/remote combination. LoadDatabase reads only
		/// the keys in this list, so a new database setting must be added here as well as given a
		/// format constant, or it will not be read from the file.
		/// </summary>
		private static string[] GetDatabaseKeys(bool shared, bool remote)
			{
			return new string[]
                {
 				    GetDatabaseKey(FORMAT_DATABASE_DRIVER, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_NAME, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_METHOD, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_OWNER, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_SERVER, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_MAX_MEMORY, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_USER, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_PASSWORD, shared, remote),
				    GetDatabaseKey(FORMAT_DATABASE_ENCRYPTED_PASSWORD, shared, remote),
                    GetDatabaseKey(FORMAT_IF_DATABASE_EXISTS, shared, remote)
                };
			}

		public string GetDatabaseDriver(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_DRIVER, shared, remote));
			}
		public void SetDatabaseDriver(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_DRIVER, shared, remote), value);
			}
		public string GetDatabaseName(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_NAME, shared, remote));
			}
		public void SetDatabaseName(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_NAME, shared, remote), value);
			}
		public string GetDatabaseSetupMethod(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_METHOD, shared, remote));
			}
		public void SetDatabaseSetupMethod(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_METHOD, shared, remote), value);
			}
		public string GetDatabaseOwner(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_OWNER, shared, remote));
			}
		public void SetDatabaseOwner(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_OWNER, shared, remote), value);
			}
		public string GetDatabasePassword(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_PASSWORD, shared, remote));
			}
		public void SetDatabasePassword(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_PASSWORD, shared, remote), value);
			}
		public string GetDatabaseEncryptedPassword(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_ENCRYPTED_PASSWORD, shared, remote));
			}
		public void SetDatabaseEncryptedPassword(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_ENCRYPTED_PASSWORD, shared, remote), value);
			}
		public string GetDatabaseServer(bool shared, bool remote)
			{
			// Replaces a "<machine_name>" token with this computer's name when replacement is on;
			// the setter stores the token unchanged.
			return GetValueWithReplace(GetDatabaseKey(FORMAT_DATABASE_SERVER, shared, remote), "<machine_name>", System.Environment.MachineName);
			}
		public void SetDatabaseServer(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_SERVER, shared, remote), value);
			}
		public string GetDatabaseMaxMemory(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_MAX_MEMORY, shared, remote));
			}
		public void SetDatabaseMaxMemory(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_MAX_MEMORY, shared, remote), value);
			}
		public string GetDatabaseUser(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_DATABASE_USER, shared, remote));
			}
		public void SetDatabaseUser(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_DATABASE_USER, shared, remote), value);
			}
		public string GetIfDatabaseExists(bool shared, bool remote)
			{
			return GetValue(GetDatabaseKey(FORMAT_IF_DATABASE_EXISTS, shared, remote));
			}
		public void SetIfDatabaseExists(bool shared, bool remote, string value)
			{
			SetValue(GetDatabaseKey(FORMAT_IF_DATABASE_EXISTS, shared, remote), value);
			}

		#endregion

		#region public bool Load()
		/// <summary>
		/// Loads from the default folder given by Paths.SoftwareCorePath.
		/// </summary>
		public bool Load( out string reason )
			{
			return Load(Paths.SoftwareCorePath, out reason);
			}
		/// <summary>
		/// If the file cannot be loaded, returns false with the IniFile's reason and changes no
		/// held values. Otherwise it copies every known key the file contains and returns true.
		/// Keys missing from the file keep whatever value this instance already held, because
		/// nothing is cleared first.
		/// </summary>
		public bool Load(string path, out string reason)
			{
            IniFile iniFile = new IniFile(Path.Combine(path, FILENAME));
			if( ! iniFile.Load( out reason ) )
				return false;
			LoadOne( iniFile, KEY_LOCAL_DATA_PATH );
			LoadOne( iniFile, KEY_DATA_PATH );
			LoadOne( iniFile, KEY_COMMON_PATH );
			LoadOne( iniFile, KEY_OPTIONAL_PATH );
			LoadOne( iniFile, KEY_IGNORE_BACKUP_FAILURE );
			LoadOne( iniFile, KEY_COPY_CONFIGURATION );
			LoadOne( iniFile, KEY_COPY_DATA );
			LoadOne( iniFile, KEY_PREV_DATA_PATH );
			LoadOne( iniFile, KEY_UNINSTALL_PREVIOUS );
			LoadOne( iniFile, KEY_XACTNET_ADDRESSES );
			LoadOne( iniFile, KEY_DEFAULT_XACTNET_ADDRESS );
			LoadOne( iniFile, KEY_CD_KEY );
			LoadOne( iniFile, KEY_PROFILES );
			LoadOne( iniFile, KEY_NUMBER_OF_INSTALLS );
			LoadOne( iniFile, KEY_HAVE_REMOTE_DATABASE );
			LoadOne( iniFile, KEY_LOGIN_AFTER_CONFIGURING );
			LoadOne( iniFile, KEY_ACCEPT_WAIVER );
			LoadOne( iniFile, KEY_UNZIP_HELPS );
			LoadOne( iniFile, KEY_ALTERNATE_HELP_PATH );
			LoadOne( iniFile, KEY_ENABLE_QA_AGENT );
			LoadOne(iniFile, KEY_REGISTRATION_EMAIL);
			LoadOne(iniFile, KEY_REGISTRATION_SECURITY_CODE);
			LoadOne(iniFile, KEY_APPLICATION_REGION);
			LoadOne(iniFile, KEY_APPLICATION_ENVIRONMENT);
			LoadOne(iniFile, KEY_CONTENTS_MOBILE_USERNAME);
			LoadOne(iniFile, KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD);

			// Covers all four shared/remote combinations, ten keys each.
			LoadDatabase( iniFile, false, false );
			LoadDatabase( iniFile, false, true );
			LoadDatabase( iniFile, true, false );
			LoadDatabase( iniFile, true, true );
			// Looks up every UrlEnum value except Unknown in the Urls section.
			foreach (UrlEnum url in Enum.GetValues(typeof(UrlEnum)))
				{
				if (url != UrlEnum.Unknown)
					{
					LoadOneUrl(iniFile, url);
					}
				}
		
			return true;
			}
		/// <summary>
		/// Copies one URL entry into _sectionUrls. A missing entry returns false and leaves the
		/// held value unchanged; Load ignores the result.
		/// </summary>
		private bool LoadOneUrl(IniFile iniFile, UrlEnum urlType)
			{
			string key = UrlUtils.UrlEnumToKey(urlType);

			string svalue = null;
			string reason;
			if (!iniFile.GetValue(SECTION_URLS, key, ref svalue, out reason))
				{
				return false;
				}
			SetUrlValue(urlType, svalue);

			return true;
			}
		/// <summary>
		/// Copies one Setup key the same way. The reason from IniFile is discarded, so a missing
		/// key is not treated as an error.
		/// </summary>
		private bool LoadOne(IniFile iniFile, string key)
			{
			string svalue = null;
			string reason;
			if( ! iniFile.GetValue( SECTION_SETUP, key, ref svalue, out reason ) )
				{
				return false;
				}
			SetValue( key, svalue );
			return true;
			}
		/// <summary>
		/// Reads the ten keys for one combination from an IniFile that is already loaded, skipping
		/// any keys the file lacks.
		/// </summary>
		public void LoadDatabase(IniFile iniFile, bool shared, bool remote)
			{
			string [] keys	= GetDatabaseKeys( shared, remote );
			foreach( string key in keys )
				{
				LoadOne( iniFile, key );
				}
			}
		#endregion

		#region Public bool Save()
		/// <summary>
		/// Loads the existing file, overlays every held Setup and URL value onto it, then writes
		/// it. Any failed step returns false with its reason; a failure before the final
		/// iniFile.Save means this method writes nothing to disk.
		/// </summary>
		public bool Save( string path, out string reason )
			{
            IniFile iniFile = new IniFile(Path.Combine(path, FILENAME));
			if( ! iniFile.Load( out reason, true, false ) )
				return false;

			// Writes every held key, including keys that were only set in memory and never read
			// from the file.
			foreach( IniFile.SectionValue sv in _section.SectionValues.Values )
				{
				if( ! iniFile.SetValue( SECTION_SETUP, sv.Key, sv.Text, false, out reason ))
					return false;
				}
			foreach (IniFile.SectionValue sv in _sectionUrls.SectionValues.Values)
				{
				if (!iniFile.SetValue(SECTION_URLS, sv.Key, sv.Text, false, out reason))
					return false;
				}
			if( ! iniFile.Save( out reason ) )
				return false;

			return true;
			}
		#endregion

        /// <summary>
        /// Chooses default hosts by the product's region: Europe and Australia get one host each
        /// and every other region gets six. In every case the port list has a single entry, XNPORT.
        /// </summary>
        public static void GetIPsAndPorts(BuildProductEnum product, out List<string> ips, out  List<string> ports)
        {
            ips = new List<string>();
            ports = new List<string>();
            switch (Core.Data.ApplicationRegion.GetApplicationRegion(product))
            {
                case ApplicationRegionEnum.Europe:
                    ips.AddRange(new []{ XNURL_UK1 });
                    ports.AddRange(new [] { XNPORT });
                    break;
                case ApplicationRegionEnum.Australia:
                    ips.AddRange(new[] { XNURL_AU1 });
                    ports.AddRange(new[] { XNPORT });
                    break;
                default:
                    ips.AddRange(new[] { XNURL1, XNURL2, XNURL3, XNURL4, XNURL5, XNURL6 });
                    ports.AddRange(new[] { XNPORT });
                    break;
            }
        }

        /// <summary>
        /// Joins the region's hosts into one string. For example, hosts h1 and h2 give
        /// "h1,18710;h2,18710" when includePort is true and "h1,h2" when it is false. Each entry
        /// ends with a separator, and the last separator is removed.
        /// </summary>
        public static string GetURLsString(BuildProductEnum product, bool includePort)
            {
            var field = new System.Text.StringBuilder();
            List<string> ips;
            List<string> ports;
            GetIPsAndPorts(product, out ips, out ports);
            
            for (int index = 0; index < ips.Count; index++)
                {
                if (includePort)
                    {
                    // The ports list is shorter than ips, so the modulo reuses its single entry
                    // for every host.
                    field.AppendFormat("{0},{1};", ips[index], ports[index % ports.Count]);
                    }
                else
                    {
                    field.AppendFormat("{0},", ips[index]);
                    }
                }
            // Drops the trailing ';' or ','. Every region adds at least one host, so there is
            // always a separator to drop.
            field = field.Remove(field.Length - 1, 1);
            return field.ToString();
            }

		}
	}
