/*
 * Holds first-time setup answers as one in-memory "Setup" section and moves them to and from a
 * FirstTime.ini file in a given folder through IniFile. Named properties and Get/Set pairs read
 * and write fixed keys in that section. Getters return an empty string for a missing key, and the
 * path and server getters replace a placeholder with a local folder or the machine name. Database
 * keys are built from format strings plus a shared flag and a remote flag, which gives four
 * variants of each key. Load copies only the known keys from the file, and Save merges every
 * in-memory value into the file's Setup section before writing it once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Core.Data.Res;
using Core.Sys;
using XiWrapper.Res;

namespace xiwrapper
{
  internal class FirstTimeIni
  {
    /// <summary>
    /// File name, joined to the folder passed to Create, Load and Save.
    /// </summary>
    private const string FILENAME = "FirstTime.ini";
    /// <summary>
    /// The only section this class reads or writes.
    /// </summary>
    private const string SECTION_SETUP = "Setup";
    private const string KEY_LOCAL_DATA_PATH = "Local Data Path";
    private const string KEY_DATA_PATH = "Data Path";
    private const string KEY_COMMON_PATH = "Common Data Path";
    private const string KEY_OPTIONAL_PATH = "Optional Network Data Path";
    private const string KEY_COPY_CONFIGURATION = "Copy Previous Configuration";
    private const string KEY_COPY_DATA = "Copy Previous Data";
    private const string KEY_PREV_DATA_PATH = "Previous Install Data Path";
    private const string KEY_UNINSTALL_PREVIOUS = "Uninstall Previous";
    private const string KEY_XACTNET_ADDRESSES = "XactNet Addresses";
    private const string KEY_CONNECT_WHEN = "Connect When";
    private const string KEY_CD_KEY = "CD Key";
    private const string KEY_PROFILES = "Profiles";
    private const string KEY_NUMBER_OF_INSTALLS = "Number of Installs";
    private const string KEY_HAVE_REMOTE_DATABASE = "Have Remote Database";
    private const string KEY_LOGIN_AFTER_CONFIGURING = "Login After Configuring";
    private const string KEY_ACCEPT_WAIVER = "Accept Waiver";
    private const string KEY_UNZIP_HELPS = "Unzip Helps";
    private const string KEY_ALTERNATE_HELP_PATH = "Alternate Help Path";
    private const string KEY_ENABLE_QA_AGENT = "Enable QA Agent";
    private const string KEY_WEB_SERVICES_URL = "Web Services URL";
    private const string KEY_REGISTRATION_EMAIL = "Registration Email";
	private const string KEY_REGISTRATION_SECURITY_CODE = "Registration Security Code";

    /// <summary>
    /// GetDatabaseKey fills each {0} with an optional "Shared " prefix and an optional "Remote "
    /// prefix.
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
    /// Answer texts for callers to compare against or store; this class does not read them itself.
    /// </summary>
    internal const string ANSWER_YES = "Yes";
    internal const string ANSWER_NO = "No";
    internal const string ANSWER_NOW = "Now";
    internal const string ANSWER_LATER = "Later";
    internal const string ANSWER_DIRECT = "Direct";
    internal const string ANSWER_MODEM = "Modem";
    internal const string ANSWER_SQL_SERVER = "SQL Server";
    internal const string ANSWER_DB2 = "DB2";
    internal const string ANSWER_ORACLE = "Oracle";
    internal const string ANSWER_CUSTOM = "Custom";
    internal const string ANSWER_STANDARD = "Standard";
    internal const string ANSWER_RESET = "Reset";
    internal const string ANSWER_DELETE = "Delete";

    /// <summary>
    /// Host names returned by GetIPsAndPorts, chosen by region.
    /// </summary>
    private const String XNURL_UK1 = "comm.g1.regional.example";
    private const String XNURL_AU1 = "comm.g2.regional.example";
    private const String XNURL1 = "comm1.network.example";
    private const String XNURL2 = "comm2.network.example";
    private const String XNURL3 = "comm3.network.example";
    private const String XNURL4 = "comm4.network.example";
    private const String XNURL5 = "comm5.network.example";
    private const String XNURL6 = "comm6.network.example";

    /// <summary>
    /// The single port returned for every region.
    /// </summary>
    private const String XNPORT = "18710";

    /// <summary>
    /// Holds all values in memory, detached from any file. Load fills it and Save copies it out, so
    /// changes made through the setters reach disk only when Save is called.
    /// </summary>
    private readonly IniFile.Section _section = 
      new IniFile.Section(SECTION_SETUP);

    /// <summary>
    /// When false, getters return the stored text unchanged, with any placeholders left in place.
    /// </summary>
    private readonly bool _replaceVariables = true;

    internal FirstTimeIni()
    {
    }

    internal FirstTimeIni(bool replaceVariables)
    {
      _replaceVariables = replaceVariables;
    }

    /// <summary>
    /// The path getters expand &lt;common_application_data&gt; to the all-users application data
    /// folder. The setters store text as given, so a placeholder that is written back stays
    /// unexpanded in the file.
    /// </summary>
    internal string LocalDataPath
    {
      get
      {
        return GetPathValue(KEY_LOCAL_DATA_PATH);
      }
      set
      {
        SetValue(KEY_LOCAL_DATA_PATH, value);
      }
    }

    internal string DataPath
    {
      get
      {
        return GetPathValue(KEY_DATA_PATH);
      }
      set
      {
        SetValue(KEY_DATA_PATH, value);
      }
    }

    internal string CommonPath
    {
      get
      {
        return GetPathValue(KEY_COMMON_PATH);
      }
      set
      {
        SetValue(KEY_COMMON_PATH, value);
      }
    }

    /// <summary>
    /// Read without placeholder expansion, unlike the three path properties above.
    /// </summary>
    internal string OptionalNetworkDataPath
    {
      get
      {
        return GetValue(KEY_OPTIONAL_PATH);
      }
      set
      {
        SetValue(KEY_OPTIONAL_PATH, value);
      }
    }

    internal string CopyPreviousConfiguration
    {
      get
      {
        return GetValue(KEY_COPY_CONFIGURATION);
      }
      set
      {
        SetValue(KEY_COPY_CONFIGURATION, value);
      }
    }

    internal string CopyPreviousData
    {
      get
      {
        return GetValue(KEY_COPY_DATA);
      }
      set
      {
        SetValue(KEY_COPY_DATA, value);
      }
    }

    internal string PreviousInstallDataPath
    {
      get
      {
        return GetValue(KEY_PREV_DATA_PATH);
      }
      set
      {
        SetValue(KEY_PREV_DATA_PATH, value);
      }
    }

    internal string UninstallPrevious
    {
      get
      {
        return GetValue(KEY_UNINSTALL_PREVIOUS);
      }
      set
      {
        SetValue(KEY_UNINSTALL_PREVIOUS, value);
      }
    }

    internal string XactNetAddresses
    {
      get
      {
        return GetValue(KEY_XACTNET_ADDRESSES);
      }
      set
      {
        SetValue(KEY_XACTNET_ADDRESSES, value);
      }
    }

    internal string ConnectWhen
    {
      get
      {
        return GetValue(KEY_CONNECT_WHEN);
      }
      set
      {
        SetValue(KEY_CONNECT_WHEN, value);
      }
    }

    internal string CDKey
    {
      get
      {
        return GetValue(KEY_CD_KEY);
      }
      set
      {
        SetValue(KEY_CD_KEY, value);
      }
    }

    internal string Profiles
    {
      get
      {
        return GetValue(KEY_PROFILES);
      }
      set
      {
        SetValue(KEY_PROFILES, value);
      }
    }

    /// <summary>
    /// Kept as text; no number parsing happens here.
    /// </summary>
    internal string NumberofInstalls
    {
      get
      {
        return GetValue(KEY_NUMBER_OF_INSTALLS);
      }
      set
      {
        SetValue(KEY_NUMBER_OF_INSTALLS, value);
      }
    }

    internal string HaveRemoteDatabase
    {
      get
      {
        return GetValue(KEY_HAVE_REMOTE_DATABASE);
      }
      set
      {
        SetValue(KEY_HAVE_REMOTE_DATABASE, value);
      }
    }

    internal string LoginAfterConfiguring
    {
      get
      {
        return GetValue(KEY_LOGIN_AFTER_CONFIGURING);
      }
      set
      {
        SetValue(KEY_LOGIN_AFTER_CONFIGURING, value);
      }
    }

    internal string AcceptWaiver
    {
      get
      {
        return GetValue(KEY_ACCEPT_WAIVER);
      }
      set
      {
        SetValue(KEY_ACCEPT_WAIVER, value);
      }
    }

    internal string UnzipHelps
    {
      get
      {
        return GetValue(KEY_UNZIP_HELPS);
      }
      set
      {
        SetValue(KEY_UNZIP_HELPS, value);
      }
    }

    internal string AlternateHelpPath
    {
      get
      {
        return GetValue(KEY_ALTERNATE_HELP_PATH);
      }
      set
      {
        SetValue(KEY_ALTERNATE_HELP_PATH, value);
      }
    }

    internal string EnableQaAgent
    {
      get
      {
        return GetValue(KEY_ENABLE_QA_AGENT);
      }
      set
      {
        SetValue(KEY_ENABLE_QA_AGENT, value);
      }
    }

    internal string WebServicesURL
    {
      get
      {
        return GetValue(KEY_WEB_SERVICES_URL);
      }
      set
      {
        SetValue(KEY_WEB_SERVICES_URL, value);
      }
    }

    internal string RegistrationEmail
    {
      get
      {
        return GetValue(KEY_REGISTRATION_EMAIL);
      }
      set
      {
        SetValue(KEY_REGISTRATION_EMAIL, value);
      }
    }

    internal string RegistrationSecurityCode
    {
      get
      {
        return GetValue(KEY_REGISTRATION_SECURITY_CODE);
      }
      set
      {
        SetValue(KEY_REGISTRATION_SECURITY_CODE, value);
      }
    }

    // for replacing values.
    private string GetValueWithReplace(string key, string find, string replace)
    {
      // A missing key yields an empty string here, so the search below finds nothing and the empty
      // string is returned.
      string result = GetValue(key);
      if (_replaceVariables)
      {
        // The stored text is lowercased only for the search, so the placeholder matches in any
        // case while the rest of the text keeps its spelling; find must already be lowercase. Only
        // the first match is replaced: "<Common_Application_Data>\Data" becomes the folder path
        // followed by "\Data".
        int replaceIndex = result.ToLower().IndexOf(find);
        if (replaceIndex >= 0)
        {
          result = result.Substring(0, replaceIndex) +
                replace + result.Substring(replaceIndex + find.Length);
        }
      }
      return result;
    }

    /// <summary>
    /// Used by the LocalDataPath, DataPath and CommonPath getters.
    /// </summary>
    private string GetPathValue(string key)
    {
      return GetValueWithReplace(key, "<common_application_data>",
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
    }

    /// <summary>
    /// Returns false with a null result when the key is not in the in-memory section.
    /// </summary>
    internal bool GetValue(string key, out string result)
    {
      result = _section.GetValue(key);
      return result != null;
    }

    /// <summary>
    /// Turns missing and empty into the same String.Empty, so callers of this overload cannot tell
    /// them apart.
    /// </summary>
    internal string GetValue(string key)
    {
      string result;
      if (!GetValue(key, out result))
      {
        return String.Empty;
      }
      return result;
    }

    /// <summary>
    /// A null text removes the key from memory. Save writes only the values still present, so that
    /// key then stays in the file as it was.
    /// </summary>
    internal void SetValue(string key, string text)
    {
      _section.SetValue(key, text);
    }



    /// <summary>
    /// Builds a key name from a format. FORMAT_DATABASE_NAME with shared and remote gives "Shared
    /// Remote Database Name", and with neither flag gives "Database Name".
    /// FORMAT_IF_DATABASE_EXISTS with shared only gives "If Shared Database Exists".
    /// </summary>
    private static string GetDatabaseKey(string key, bool shared, bool remote)
    {
      string databaseFormat = shared ? "Shared " : String.Empty;
      databaseFormat += remote ? "Remote " : String.Empty;
      return String.Format(key, databaseFormat);
    }

    /// <summary>
    /// All ten database keys for one shared/remote combination. LoadDatabase walks this list, so a
    /// new database format must be added here to be loaded.
    /// </summary>
    private static string[] GetDatabaseKeys(bool shared, bool remote)
    {
      return new string[] {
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

    /// <summary>
    /// Every database accessor follows one pattern: build the key from the flags, then get or set
    /// that key in memory.
    /// </summary>
    internal string GetDatabaseDriver(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_DRIVER, shared, remote));
    }

    internal void SetDatabaseDriver(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_DRIVER, shared, remote), value);
    }

    internal string GetDatabaseName(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_NAME, shared, remote));
    }

    internal void SetDatabaseName(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_NAME, shared, remote), value);
    }

    internal string GetDatabaseSetupMethod(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_METHOD, shared, remote));
    }

    internal void SetDatabaseSetupMethod(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_METHOD, shared, remote), value);
    }

    internal string GetDatabaseOwner(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_OWNER, shared, remote));
    }

    internal void SetDatabaseOwner(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_OWNER, shared, remote), value);
    }

    internal string GetDatabasePassword(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_PASSWORD, shared, remote));
    }

    internal void SetDatabasePassword(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_PASSWORD, shared, remote), value);
    }

    internal string GetDatabaseEncryptedPassword(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_ENCRYPTED_PASSWORD, shared, remote));
    }

    internal void SetDatabaseEncryptedPassword(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_ENCRYPTED_PASSWORD, shared, remote), value);
    }

    /// <summary>
    /// The only database getter that expands a placeholder: "&lt;machine_name&gt;", in any case,
    /// becomes this computer's name, unless _replaceVariables is false.
    /// </summary>
    internal string GetDatabaseServer(bool shared, bool remote)
    {
      return GetValueWithReplace(
        GetDatabaseKey(FORMAT_DATABASE_SERVER, shared, remote), "<machine_name>", System.Environment.MachineName);
    }

    internal void SetDatabaseServer(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_SERVER, shared, remote), value);
    }

    internal string GetDatabaseMaxMemory(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_MAX_MEMORY, shared, remote));
    }

    internal void SetDatabaseMaxMemory(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_MAX_MEMORY, shared, remote), value);
    }

    internal string GetDatabaseUser(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_DATABASE_USER, shared, remote));
    }

    internal void SetDatabaseUser(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_DATABASE_USER, shared, remote), value);
    }

    internal string GetIfDatabaseExists(bool shared, bool remote)
    {
      return GetValue(GetDatabaseKey(FORMAT_IF_DATABASE_EXISTS, shared, remote));
    }

    internal void SetIfDatabaseExists(bool shared, bool remote, string value)
    {
      SetValue(GetDatabaseKey(FORMAT_IF_DATABASE_EXISTS, shared, remote), value);
    }

    /// <summary>
    /// Writes a FirstTime.ini with no sections under path, replacing any existing file; the
    /// in-memory values are not written.
    /// </summary>
    internal bool Create(string path, out string reason)
    {
      var file = new IniFile(Path.Combine(path, FILENAME));
      if (!file.LoadFromLines(new string[0], out reason))
      {
        return false;
      }
      return file.Save(out reason);
    }

    /// <summary>
    /// Copies one key from the file's Setup section into memory. A missing key or section is
    /// skipped silently, which leaves any value already in memory.
    /// </summary>
    private void LoadOne(IniFile iniFile, string key)
    {
      string result = null;
      string reason;
      // The caller has already loaded the file, so this lookup does not reread it.
      if (!iniFile.GetValue(
        SECTION_SETUP, key, ref result, out reason))
      {
        return;
      }
      SetValue(key, result);
    }

    /// <summary>
    /// Fails only when the file is missing or cannot be read. The in-memory section is not cleared
    /// first, so values set earlier survive for keys the file lacks, and keys in the file that are
    /// not listed here are ignored.
    /// </summary>
    internal bool Load(string path, out string reason)
    {
      IniFile file = new IniFile(Path.Combine(path, FILENAME));
      if (!file.Load(out reason))
      {
        return false;
      }

      LoadOne(file, KEY_LOCAL_DATA_PATH );
      LoadOne(file, KEY_DATA_PATH );
      LoadOne(file, KEY_COMMON_PATH );
      LoadOne(file, KEY_OPTIONAL_PATH );
      LoadOne(file, KEY_COPY_CONFIGURATION );
      LoadOne(file, KEY_COPY_DATA );
      LoadOne(file, KEY_PREV_DATA_PATH );
      LoadOne(file, KEY_UNINSTALL_PREVIOUS );
      LoadOne(file, KEY_XACTNET_ADDRESSES );
      LoadOne(file, KEY_CONNECT_WHEN );
      LoadOne(file, KEY_CD_KEY );
      LoadOne(file, KEY_PROFILES );
      LoadOne(file, KEY_NUMBER_OF_INSTALLS );
      LoadOne(file, KEY_HAVE_REMOTE_DATABASE );
      LoadOne(file, KEY_LOGIN_AFTER_CONFIGURING );
      LoadOne(file, KEY_ACCEPT_WAIVER );
      LoadOne(file, KEY_UNZIP_HELPS );
      LoadOne(file, KEY_ALTERNATE_HELP_PATH );
      LoadOne(file, KEY_ENABLE_QA_AGENT );
      LoadOne(file, KEY_WEB_SERVICES_URL );
      LoadOne(file, KEY_REGISTRATION_EMAIL );
      LoadOne(file, KEY_REGISTRATION_SECURITY_CODE);

      // Loads the ten database keys for each of the four shared/remote combinations.
      LoadDatabase(file, false, false);
      LoadDatabase(file, false, true);
      LoadDatabase(file, true, false);
      LoadDatabase(file, true, true);

      return true;
    }

    internal void LoadDatabase(IniFile iniFile, bool shared, bool remote)
    {
      foreach (string key in GetDatabaseKeys(shared, remote))
      {
        LoadOne(iniFile, key);
      }
    }

    /// <summary>
    /// Creates the file if it is missing, then writes each Setup key held in memory with flush
    /// false, so the file is written only once at the end. Other sections and other Setup keys
    /// already in the file are kept, but the rewrite sorts everything and drops comments and any
    /// other lines that are not key=value.
    /// </summary>
    internal bool Save(string path, out string reason)
    {
      var file = new IniFile(Path.Combine(path, FILENAME));

      if (!file.Load(out reason, true))
      {
        return false;
      }

      foreach (IniFile.SectionValue sectionValue in _section.SectionValues.Values)
      {
        // A key already in the file keeps its spelling there; only its text changes.
        if (!file.SetValue(SECTION_SETUP, sectionValue.Key, sectionValue.Text, false, out reason))
        {
          return false;
        }
      }
      if (!file.Save(out reason))
      {
        return false;
      }
      return true;
    }



    /// <summary>
    /// Europe and Australia each get one host, and every other region gets six. ports always holds
    /// one entry, the same port for every host.
    /// </summary>
    internal static void GetIPsAndPorts(
      Core.Data.ApplicationRegionEnum applicationRegion,
      out List<string> ips, out List<string> ports)
    {
      ips = new List<string>();
      ports = new List<string>();

      switch (applicationRegion)
      {
        case Core.Data.ApplicationRegionEnum.Europe:
          ips.AddRange(new String[] { XNURL_UK1 });
          ports.AddRange(new String[] { XNPORT });
          break;
        case Core.Data.ApplicationRegionEnum.Australia:
          ips.AddRange(new String[] { XNURL_AU1 });
          ports.AddRange(new String[] { XNPORT });
          break;
        default:
          ips.AddRange(new String[] { XNURL1,
                                    XNURL2,
                                    XNURL3,
                                    XNURL4,
                                    XNURL5,
                                    XNURL6,
                                    });
          ports.AddRange(new String[] { XNPORT });
          break;
      }

    }
  }
}
