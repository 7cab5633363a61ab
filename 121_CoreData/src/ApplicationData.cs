/*
 * Holds process-wide application state as static members: which application and product type is
 * running, the computer name, the instance number, version and display strings, and flags read
 * lazily from the command line. SetApplicationInfo is meant to run first; it initialises the
 * global registry key, fills the shared ApplicationInfo behind ProductDataName, Application,
 * ApplicationID and RTTProductType, and logs the command line with two hashed password strings
 * masked. A machine ID is derived once and cached. It comes from a hardware ID taken through the
 * imports library when that library's file matches a CRC, and falls back to the Windows serial
 * number only when that check passed but the hardware call failed. Registry-backed settings cover
 * the startup configuration check and a pending service pack update, and switch tables turn
 * application and version enums into names and back.
 */
namespace Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using Core.Data.Imports;
    using Core.Data.Res;
    using Core.Sys;

    public class ApplicationData
    {
        /// <summary>
        /// True when UI automation peers are switched off (Core.Sys.Registry's DisableUIAutomation setting);
        /// Core.UI's controls and windows then create none.
        /// </summary>
        public static bool DisableUIAutomation { get { return Core.Sys.Registry.DisableUIAutomation; } }

        #region Fields

        /// <summary>
        /// Account name with its domain prefix removed; null until OSUser is first read.
        /// </summary>
        private static string _osUser;
        /// <summary>
        /// Null until IsXP first looks at the OS version; after that it holds the answer.
        /// </summary>
        private static bool? _isXP;
        /// <summary>
        /// Zero marks the cache as empty; ProcessID fills it from the current process on first
        /// read.
        /// </summary>
        private static int _processID;
        private static List<Thread> _criticalThreads;

        public static bool Restart;
        public static string RestartArgs;

        /// <summary>
        /// Cached results of GetMachineID, GetWindowsSerialNumber and GetHardwareID. Null means no
        /// ID has been found yet. A failed attempt leaves the field null, so the next call tries
        /// again.
        /// </summary>
        private static string _machineID;
        private static string _windowsSerialNumber;
        private static string _hardwareID;
        /// <summary>
        /// Null means the command line has not been read yet; ServicePackingVersion stores an empty
        /// string when the parameter is absent.
        /// </summary>
        private static string _servicePackingVersion = null;

        public static bool ServicePackingBackup;

        /// <summary>Window fading is off for the whole application (set once setting a form's opacity has failed); read by 042's image and property pop-ups.</summary>
        public static bool NoFade;

        public const string FendanexUSAddress1 = "100 Example Parkway";
        public const string FendanexUSAddress2 = "Sampletown, ST 00000";
        public const string FendanexUSAddress3 = "USA";
        public const string FendanexUKAddress1 = "2nd Floor, Sample House";
        public const string FendanexUKAddress2 = "1 Example Street";
        public const string FendanexUKAddress3 = "Sampleton";
        public const string FendanexUKAddress4 = "AB1 2CD";
        public const string FendanexUKAddress5 = "United Kingdom";

        /// <summary>
        /// Empty until SetApplicationInfo or the ComputerName setter supplies it; nothing here
        /// reads the name from the system.
        /// </summary>
        static string _computerName = string.Empty;

        /// <summary>
        /// Shared by the properties below and filled by SetApplicationInfo; before that call its
        /// product name is null and its other fields hold their defaults.
        /// </summary>
        static readonly ApplicationInfo _info = new ApplicationInfo();
        /// <summary>
        /// en-US with user overrides turned off, so number and date formats for data do not follow
        /// the user's regional settings.
        /// </summary>
        static readonly CultureInfo _dataCultureInfo = new CultureInfo("en-US", false);

        /// <summary>
        /// Tri-state caches for the four command-line flags; all are Unknown until CheckCommandLine
        /// sets them together.
        /// </summary>
        static BoolEnum _quiet = BoolEnum.Unknown;
        static BoolEnum _silent = BoolEnum.Unknown;
        static BoolEnum _sync = BoolEnum.Unknown;
        static BoolEnum _isStartedByXiWrapper = BoolEnum.Unknown;

        /// <summary>
        /// Evaluated once, when the type is initialised, as sortable text of the local time; later
        /// reads return that same string.
        /// </summary>
        public static readonly string StartupDateTime
            = SysFormat.DateTimeSortable(DateTime.Now);

        /// <summary>
        /// Default of a new field is Unknown (0), which the lazy flags treat as not yet read.
        /// </summary>
        public enum BoolEnum
        {
            Unknown = 0,
            Yes = 1,
            No = 2,
            // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
            None = Unknown,
        }

        /// <summary>
        /// Starts at Program; nothing in this class changes it.
        /// </summary>
        public static PatcherUISubStepEnum ServicePackingSubStep
            = PatcherUISubStepEnum.Program;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Null until SetApplicationInfo runs; it then holds the name of the application passed in,
        /// even when that application is mapped to another one.
        /// </summary>
        public static string ProductDataName
        {
            get
            {
                return _info.ProductName;
            }
        }

        /// <summary>
        /// After SetApplicationInfo, DataCollection and DataServer read back as Jalterel; before
        /// that call this is the field's default value.
        /// </summary>
        public static ApplicationEnum Application
        {
            get
            {
                return _info.Application;
            }
        }

        public static int ApplicationID
        {
            get
            {
                // The number of the mapped application, so DataCollection and DataServer report
                // Jalterel's number.
                return ApplicationToID(_info.Application);
            }
        }

        public static bool IsLicensedInstall
        {
            get;
            set;
        }

        public static string Version
        {
            get
            {
                return BuildNo.EXE_VERSION;
            }
        }

        public static string VersionControl
        {
            get
            {
                return BuildNo.REVISION_CONTROL;
            }
        }

        public static string XactNetVersion
        {
            get
            {
                return BuildNo.XNET_EXE_VERSION;
            }
        }

        /// <summary>Determines if licenses are computer,maintenance,feature based</summary>
        public static RTTProductTypeEnum RTTProductType
        {
            get
            {
                return _info.RttProductType;
            }
        }
        
        public static string OSUser
        {
            get
            {
                if (_osUser == null)
                {
                    using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                    {
                        _osUser = (identity == null) ? string.Empty : identity.Name;
                    }

                    int index = _osUser.LastIndexOf('\\');
                    if (0 <= index && index < (_osUser.Length - 1))
                        _osUser = _osUser.Substring(index + 1);
                }

                return _osUser;
            }
        }

        /// <summary>
        /// A plain stored value; SetApplicationInfo assigns it through this setter.
        /// </summary>
        public static string ComputerName
        {
            get 
            {
                return _computerName;
            }
            set
            {
                _computerName = value;
            }
        }

        /// <summary>
        /// Computed once: true for major version 5 with minor 1 or more, so 5.1 and 5.2 count while
        /// 5.0 and 6.x do not.
        /// </summary>
        public static bool IsXP
        {
            get
            {
                if (_isXP == null)
                {
                    _isXP = (Environment.OSVersion.Version.Major == 5)
                        && (Environment.OSVersion.Version.Minor >= 1);
                }

                return _isXP.Value;
            }
        }
        
        /// <summary>
        /// Left gets the larger half when the length is odd: for "abcde", iSplit is 2 and index is
        /// 3, so left is "abc" and right is "de". A one-character text leaves right empty. Null or
        /// empty text leaves both halves empty.
        /// </summary>
        internal static void SplitInHalf(string text, out string left,
            out string right)
        {
            left  = string.Empty;
            right = string.Empty;
            if (string.IsNullOrEmpty(text))
                return;

            int iSplit = text.Length / 2;
            int index  = text.Length - iSplit;

            left = text.Substring(0, index);
            if (text.Length > index)
                right = text.Substring(index);
        }

        /// <summary>
        /// Builds a 16-character ID from a text. Each half from SplitInHalf is converted to bytes
        /// and given its own CRC. The two values are then written side by side, left half first.
        /// </summary>
        internal static string GetIDFromText(string text)
        {
            string left;
            string right;
            SplitInHalf(text, out left, out right);

            byte[] bytesLeft  = SysConvert.StringToByteArray(left);
            byte[] bytesRight = SysConvert.StringToByteArray(right);

            uint crcLeft  = CRCClass.GetCRC(bytesLeft);
            uint crcRight = CRCClass.GetCRC(bytesRight);

            // Every uint is below 2^32, so the modulo leaves each CRC unchanged. X8 pads each
            // value to eight uppercase hex digits, so 0x1A2B becomes 00001A2B.
            return string.Format("{0:X8}{1:X8}", crcLeft % 4294967296,
                crcRight % 4294967296);
        }

        /// <summary>
        /// Returns the cached ID after the first success. Otherwise it asks GetHardwareID. When
        /// that fails and its flag is false (CRC mismatch, or reading the file threw), it returns
        /// false at once. The Windows serial number is tried only when the flag is true. Failures
        /// are not cached.
        /// </summary>
        public static bool GetMachineID(out string machineID, out string reason)
        {
            if (_machineID == null)
            {
                try
                {
                    bool isHD;
                    // For performance reasons, prefer to ask for the hardware ID.
                    if (!GetHardwareID(out machineID, out isHD, out reason))
                    {
                        // Flag false: no fallback; machineID is null and reason is what
                        // GetHardwareID wrote.
                        if (!isHD)
                            return false;

                        // 'reason' is preserved...

                        // If hardware ID could not be determined, try the
                        // Windows serial number.
                        if (!GetWindowsSerialNumber(out machineID, out reason))
                            return false;
                    }

                    // Cached only here, after one of the two sources succeeded.
                    _machineID = machineID;
                }
                catch (Exception ex)
                {
                    // Catches exceptions from either lookup; the message is appended to the
                    // standard reason text.
                    reason = string.Format("{0} ({1})",
                        RS.COULD_NOT_DETERMINE_MACHINE_ID, ex.Message);
                    machineID = null;
                    return false;
                }
            }

            // Catches a source that reported success but produced a null ID.
            if (_machineID == null)
            {
                reason = RS.COULD_NOT_DETERMINE_MACHINE_ID;
                machineID = null;
                return false;
            }

            machineID = _machineID;
            reason = null;
            return true;
        }

        /// <summary>
        /// Queries WMI's Win32_OperatingSystem and uses the first object with a non-empty
        /// SerialNumber, passing it through GetIDFromText; that result is cached. If no object
        /// carries a serial number, the field stays null and the method returns false with the
        /// generic reason. An exception also returns false, with its message, and leaves the cache
        /// empty so a later call retries.
        /// </summary>
        internal static bool GetWindowsSerialNumber(out string windowsSerialNumber,
            out string reason)
        {
            if (_windowsSerialNumber == null)
            {
                try
                {
                    using (ManagementObjectSearcher numberSearcher
                               = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                    {
                        foreach (ManagementObject numberObject in numberSearcher.Get())
                        {
                            string serialNumber = numberObject["SerialNumber"] as string;
                            if (string.IsNullOrEmpty(serialNumber))
                            {
                                // Skipped objects are disposed as well before moving on.
                                numberObject.Dispose();
                                continue;
                            }

                            _windowsSerialNumber = GetIDFromText(serialNumber);
                            numberObject.Dispose();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    reason = string.Format("{0} ({1})",
                        RS.COULD_NOT_DETERMINE_MACHINE_ID, ex.Message);
                    windowsSerialNumber = null;
                    return false;
                }
            }

            if (_windowsSerialNumber == null)
            {
                reason = RS.COULD_NOT_DETERMINE_MACHINE_ID;
                windowsSerialNumber = null;
                return false;
            }

            windowsSerialNumber = _windowsSerialNumber;
            reason = null;
            return true;
        }

        /// <summary>
        /// goodCRC tells the caller whether the imports library file matched the expected CRC; the
        /// hardware ID is requested only then. A cached ID returns true at once, with goodCRC left
        /// false. If the hardware call throws after the check passed, goodCRC stays true, so
        /// GetMachineID still falls back to the serial number.
        /// </summary>
        internal static bool GetHardwareID(out string hardwareID, out bool goodCRC, out string reason)
        {
            goodCRC = false;
            reason = null;

            if (_hardwareID != null)
            {
                hardwareID = _hardwareID;
                reason = null;
                return true;
            }

            try
            {
                // Determine if Core.Data.Imports.dll has been tampered with.
                string dll = Path.Combine(Paths.ExecutingAssemblyPath,
                     "Core.Data.Imports.dll");
                // Throws if the file is missing or unreadable; the catch turns that into a failure
                // with goodCRC still false.
                byte[] bytes = File.ReadAllBytes(dll);
                uint crc     = CRCClass.GetCRC(bytes);
                // Compared with one fixed value; any other CRC counts as a mismatch.
                goodCRC      = (crc == 0xDA6EC170);
                if (goodCRC)
                {
                    // The out argument writes straight into the cache field, so a true result also
                    // caches the ID.
                    bool result = ThirdPartyDLLFunctions.GetHardwareIDString(out _hardwareID,
                        out reason);
                    if (!result)
                    {
                        // Do not return garbage.
                        _hardwareID = null;
                    }
                    hardwareID = _hardwareID;
                    return result;
                }

                // Reached only on a CRC mismatch, with goodCRC false.
                reason = RS.COULD_NOT_DETERMINE_MACHINE_ID;
            }
            catch (Exception ex)
            {
                reason = string.Format("{0} ({1})",
                    RS.COULD_NOT_DETERMINE_MACHINE_ID, ex.Message);
            }

            hardwareID = null;
            return false;
        }

        public static CultureInfo DataCultureInfo
        {
            get
            {
                return _dataCultureInfo;
            }
        }

        /// <summary>
        /// On an online server build the value lives in XwCache under "XWC4" instead of this
        /// process's ApplicationInfo. Reads there return 0 until something has been inserted. Other
        /// builds keep the value in the shared _info.
        /// </summary>
        public static int Instance
        {
            get
            {
                if (BuildType.Online == BuildOnlineEnum.OnlineServer)
                    return (int)(XwCache.Get("XWC4") ?? 0);

                return _info.Instance;
            }
            set
            {
                if (BuildType.Online == BuildOnlineEnum.OnlineServer)
                    XwCache.Insert("XWC4", value);
                else
                    _info.Instance = value;
            }
        }

        /// <summary>
        /// Reads both paths on every call. The result is true only when neither path is null and
        /// PathComparision reports them as different, so a missing path means not a workstation.
        /// </summary>
        private static bool GetIsWorkStation()
        {
            string serverPath = Paths.GetDataPathFromRegistryOrCommandLine();
            string localPath  = Paths.GetLocalDataPath();

            return (serverPath != null) && (localPath != null) &&
                (Paths.PathComparision(serverPath, localPath) != 0);
        }

        public static bool IsWorkStation
        {
            get
            {
                return GetIsWorkStation();
            }
        }

        public static bool IsTerminalServices { get; set; }

        /// <summary>
        /// Looked up once from the running process and cached.
        /// </summary>
        public static int ProcessID
        {
            get
            {
                if (_processID == 0)
                    _processID = Process.GetCurrentProcess().Id;
                return _processID;
            }
        }

        /// <summary>
        /// True when the command line carries either the return-licenses or the drop-database
        /// parameter; checked again on each read.
        /// </summary>
        public static bool Uninstalling
        {
            get
            {
                return (XwCommandLine.Contains(ParameterID.ReturnLicenses)
                    || XwCommandLine.Contains(ParameterID.DropDatabase));
            }
        }

        /// <summary>
        /// On first read it takes the first value of the ServicePackingVersion command-line
        /// parameter, or an empty string when the parameter or its values are missing. The empty
        /// string is stored before the lookup, so an absent parameter is not looked up again.
        /// Setting null makes the next read go back to the command line.
        /// </summary>
        public static string ServicePackingVersion
        {
            get
            {
                if (_servicePackingVersion == null)
                {
                    _servicePackingVersion = string.Empty;
                    List<string> valueList;
                    if (XwCommandLine.Parameters.TryGetValue(
                        ParameterID.ServicePackingVersion, out valueList))
                    {
                        if ((valueList != null) && (valueList.Count > 0))
                            _servicePackingVersion = valueList[0];
                    }
                }

                return _servicePackingVersion;
            }
            set
            {
                _servicePackingVersion = value;
            }
        }

        public static bool Collect { get; set; }

        /// <summary>
        /// Created empty on first access and returned as the same list afterwards; this class only
        /// hands it out.
        /// </summary>
        public static List<Thread> CriticalThreads
        {
            get
            {
                if (_criticalThreads == null)
                    _criticalThreads = new List<Thread>();
                return _criticalThreads;
            }
        }

        public static string BillingPhoneNumber
        {
            get
            {
                return RS.BILLING_PHONE_NUMBER_JALTEREL;
            }
        }

        /// <summary>
        /// Chosen by build product alone: Remodelers builds get their own number, and every other
        /// product gets the default.
        /// </summary>
        public static string SalesPhoneNumber
        {
            get
            {
                switch (BuildType.Product)
                {
                    case BuildProductEnum.Remodelers:
                        return RS.SALES_PHONE_NUMBER_REMODELER;

                    default:
                        return RS.SALES_PHONE_NUMBER_JALTEREL;
                }
            }
        }

        public static string SupportPhoneNumber
        {
            get
            {
                return RS.SUPPORT_PHONE_NUMBER;
            }
        }

        /// <summary>
        /// Whether the configuration check runs at startup; kept in the registry, on until the user
        /// turns it off.
        /// </summary>
        public static bool CheckConfig
        {
            // Any stored value other than "0", including no value at all, reads as on; the setter
            // writes "1" or "0".
            get { return Registry.GetRegistryValue(String.Empty, "CheckConfig") != "0"; }
            set { Registry.SetRegistryValue(String.Empty, "CheckConfig", value ? "1" : "0"); }
        }

        /// <summary>
        /// The configuration check's counter of startups since it last passed (-1 after a failure,
        /// 0 when never checked); kept in the registry.
        /// </summary>
        public static int ConfigVerified
        {
            get
            {
                int value;
                // A missing or non-numeric value reads as 0.
                return int.TryParse(Registry.GetRegistryValue(String.Empty, "ConfigVerified"), out value) ? value : 0;
            }
            set { Registry.SetRegistryValue(String.Empty, "ConfigVerified", value.ToString()); }
        }

        /// <summary>
        /// Registry key holding the three values of a pending service pack update.
        /// </summary>
        private const string SERVICE_PACK_UPDATE_KEY = "ServicePackUpdate";

        /// <summary>
        /// The pending service pack update (its inventory slot, the version to launch after it and
        /// the file to delete); kept in the registry. False when none is recorded.
        /// </summary>
        public static bool GetServicePackUpdateInfo(out ServicePackUpdateInfo info)
        {
            // ID decides whether an update is recorded: if it is missing or not a number, the
            // method returns false and info stays null. A missing or bad DesiredVersion becomes 0,
            // the value TryParse leaves on failure, and a missing FileToDelete becomes an empty
            // string.
            info = null;
            int id, desiredVersion;
            if (!int.TryParse(Registry.GetRegistryValue(SERVICE_PACK_UPDATE_KEY, "ID"), out id)) return false;
            int.TryParse(Registry.GetRegistryValue(SERVICE_PACK_UPDATE_KEY, "DesiredVersion"), out desiredVersion);
            info = new ServicePackUpdateInfo
            {
                ID = id,
                DesiredVersion = desiredVersion,
                FileToDelete = Registry.GetRegistryValue(SERVICE_PACK_UPDATE_KEY, "FileToDelete") ?? String.Empty
            };
            return true;
        }

        /// <summary>
        /// Writes ID, DesiredVersion and FileToDelete in that order. The &amp;&amp; chain stops at
        /// the first failed write and returns false, leaving any values already written in place. A
        /// null FileToDelete is stored as empty, which is what the reader would return for it
        /// anyway.
        /// </summary>
        public static bool SetServicePackUpdateInfo([NotNull] ServicePackUpdateInfo info)
        {
            return Registry.SetRegistryValue(SERVICE_PACK_UPDATE_KEY, "ID", info.ID.ToString())
                && Registry.SetRegistryValue(SERVICE_PACK_UPDATE_KEY, "DesiredVersion", info.DesiredVersion.ToString())
                && Registry.SetRegistryValue(SERVICE_PACK_UPDATE_KEY, "FileToDelete", info.FileToDelete ?? String.Empty);
        }

        // Named by 107 (Xm8FirstTime: the pending service pack update is cleared before it is
        // relaunched, when none is in progress, and after a rollback): removes what
        // SetServicePackUpdateInfo records.
        public static void DeleteServicePackUpdateString()
        {
            // The key goes together with its values, so a later GetServicePackUpdateInfo finds no
            // ID and returns false.
            Registry.DeleteRegistryPath(String.Empty, SERVICE_PACK_UPDATE_KEY);
        }

        // From 001's copy (Shared's SilentSync asks it): the Sync command-line flag, read with the others.
        public static bool Sync
        {
            get
            {
                // Reading any of the four flags while its field is Unknown runs CheckCommandLine,
                // which sets all four at once. So reading Sync first replaces a value given
                // earlier to the Silent or Quiet setter with the command line's value.
                if (_sync == BoolEnum.Unknown)
                    CheckCommandLine();

                return (_sync == BoolEnum.Yes);
            }
        }

        public static bool Silent
        {
            get
            {
                if (_silent == BoolEnum.Unknown)
                    CheckCommandLine();

                return (_silent == BoolEnum.Yes);
            }
            // A value set here skips the command-line read only until another flag's first read
            // runs CheckCommandLine.
            set
            {
                _silent = value ? BoolEnum.Yes : BoolEnum.No;
            }
        }

        public static bool Quiet
        {
            get
            {
                if (_quiet == BoolEnum.Unknown)
                    CheckCommandLine();

                return (_quiet == BoolEnum.Yes);
            }
            set
            {
                _quiet = value ? BoolEnum.Yes : BoolEnum.No;
            }
        }

        public static bool IsStartedByXiWrapper
        {
            get
            {
                if (_isStartedByXiWrapper == BoolEnum.Unknown)
                    CheckCommandLine();

                return (_isStartedByXiWrapper == BoolEnum.Yes);
            }
        }

        /// <summary>
        /// A fixed MD5-derived string; SetApplicationInfo replaces it with a placeholder in the
        /// logged command line, as it does the archive scheduler one.
        /// </summary>
        public static string CommandLineTimerPassword
        {
            get
            {
                return EncryptedCommandLineParameter("TIMER_PASSWORD_PLACEHOLDER");
            }
        }

        public static string CommandLineArchiveSchedulerPassword
        {
            get
            {
                return EncryptedCommandLineParameter("ARCHIVE_PASSWORD_PLACEHOLDER");
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the text with MD5, then decodes the 16 hash bytes back as
        /// UTF-8 text. The result depends only on the input, so each call returns the same string
        /// for the same text.
        /// </summary>
        static string EncryptedCommandLineParameter(string text)
        {
            // The command-line password for the Timer application is
            // encrypted using the MD5 hash.

            byte[] bytes = Encoding.UTF8.GetBytes(text);

            using (MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider())
            {
                byte[] hash = provider.ComputeHash(bytes);
                return Encoding.UTF8.GetString(hash);
            }
        }

        /// <summary>
        /// Sets all four flags from the command line in one pass, overwriting anything set through
        /// the Silent or Quiet setters.
        /// </summary>
        private static void CheckCommandLine()
        {
            _quiet = XwCommandLine.Contains(ParameterID.Quiet) ? BoolEnum.Yes : BoolEnum.No;
            _silent = XwCommandLine.Contains(ParameterID.Silent) ? BoolEnum.Yes : BoolEnum.No;
            _isStartedByXiWrapper = XwCommandLine.IsStartedByXiWrapper() ? BoolEnum.Yes : BoolEnum.No;
            _sync = XwCommandLine.Contains(ParameterID.Sync) ? BoolEnum.Yes : BoolEnum.No;
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Replaces the product type that SetApplicationInfo derived from the build; a later
        /// SetApplicationInfo call sets it back.
        /// </summary>
        public static void UtilityApplicationOverrideRTTProductType(RTTProductTypeEnum type)
        {
            _info.RttProductType = type;
        }

        /// <summary>
        /// Logs the exit code. When a service pack process name is configured and a process of that
        /// name is running, it then launches the patcher UI unless a process named "patcherui"
        /// already exists. Any failure in that check or launch is swallowed, so exiting goes on.
        /// </summary>
        public static void Exit()
        {
            Log.WriteLog(LogLevel.Essential, "Exiting (exit code = " + Environment.ExitCode + ")");

            if (!string.IsNullOrEmpty(XWApplications.ServicePackProcessName))
            {
                // 8.0 force Patcher UI to close
                try
                {
                    Process[] processes
                        = Process.GetProcessesByName(XWApplications.ServicePackProcessName);

                    if (processes.Length != 0)
                    {
                        processes = Process.GetProcessesByName("patcherui");
                        if (processes.Length == 0)
                            XWApplications.LaunchPatcherUI();
                    }
                }
                catch
                {
                }
            }
        }

        public static bool SetApplicationInfo(ApplicationEnum app,
            string computerName, out string reason)
        {
            // Same as the overload below, with a null start-up path for the registry
            // initialisation.
            return SetApplicationInfo(null, app, computerName, out reason);
        }

        public static bool SetApplicationInfo(string startUpPath, ApplicationEnum app, 
            string computerName, out string reason)
        {
            // The result of this call is not checked; its reason is handed back, and the method
            // returns true on every path.
            Registry.InitGlobalRegistryKey(startUpPath, out reason);

            // The product name comes from the original application, taken before DataCollection
            // and DataServer are mapped to Jalterel below.
            _info.ProductName = ApplicationToDataName(app);
            ComputerName = computerName;
            _info.Application = app;
            switch (_info.Application)
            {
                case ApplicationEnum.DataCollection:
                case ApplicationEnum.DataServer:
                    _info.Application = ApplicationEnum.Jalterel;
                    break;
                default:
                    break;
            }

            // Product type follows the build product, not the application: Remodelers, Online and
            // SolveLio get their own types, and anything else gets Generic.
            switch (BuildType.Product)
            {
                case BuildProductEnum.Remodelers:
                    _info.RttProductType = RTTProductTypeEnum.Remodelers;
                    break;
                case BuildProductEnum.Online:
                    _info.RttProductType = RTTProductTypeEnum.Online;
                    break;
                case BuildProductEnum.SolveLio:
                    _info.RttProductType = RTTProductTypeEnum.SF;
                    break;
                default:
                    _info.RttProductType = RTTProductTypeEnum.Generic;
                    break;
            }

            // Only builds that are not online log the start-up line, with both hashed password
            // strings replaced by placeholders first.
            if (BuildOnlineEnum.NotOnline == BuildType.Online)
            {
                string commandLine = Environment.CommandLine;
                commandLine = commandLine.Replace(
                    CommandLineTimerPassword, "<timer_password>");
                commandLine = commandLine.Replace(
                    CommandLineArchiveSchedulerPassword, "<archive_scheduler_password>");

                Log.WriteLog(LogLevel.Essential, string.Format(
                    "Path: {0}  Version: {1}  Command-line: {2}", Paths.ExecutingAssemblyPath,
                    Version, commandLine));
            }

            return true;
        }

        public static int ApplicationToID(ApplicationEnum application)
        {
            return (int)application;
        }

        /// <summary>
        /// Has no range check: any int casts to ApplicationEnum, even one with no named member.
        /// </summary>
        public static ApplicationEnum IDToApplication(int id)
        {
            return (ApplicationEnum)id;
        }

        const string APP_NAME_JALTEREL            = "Jalterel";
        const string APP_NAME_XACTCONTENTS         = "XactContents";
        const string APP_NAME_XACTCENTRAL          = "XactCentral";
        const string APP_NAME_SKETCH               = "Sketch";
        const string APP_NAME_SOLDEFEN            = "SoldeFen";
        const string APP_NAME_MIL                  = "Master Item List";
        const string APP_NAME_VALUATION            = "Jalterel Total Valuation";
        const string APP_NAME_LANGUAGE             = "Language";
        const string APP_NAME_VERSION              = "Application Version";
        const string APP_NAME_PLTESTAPP            = "PLTestApp";
        const string APP_NAME_DBSETUPAPP           = "DBSetupApp";
        const string APP_NAME_REPORTDESIGNER       = "ReportDesigner";
        const string APP_NAME_BACKUP               = "Backup";
        const string APP_NAME_TIMER                = "Timer";
        const string APP_NAME_QA                   = "Quality Agent";
        const string APP_NAME_MIGRATE              = "Migrate";
        const string APP_NAME_DATACOLLECTION       = "Jalterel Data Collection";
        const string APP_NAME_DATASERVER           = "Fendanex DataServer";
        const string APP_NAME_MAINTENANCE          = "Jalterel Mainenance";
        const string APP_NAME_FEATURE              = "Feature";
        const string APP_NAME_HISTORICAL_VERSION   = "Jalterel Historical Version";
        const string APP_NAME_ALTABEX            = "AltaBex";

        /// <summary>
        /// Instance type wins over product: Contents and JalterelOnline instances get their own
        /// names whatever the product; otherwise only Remodelers differs from the default name.
        /// </summary>
        public static string GetProductBuildName(BuildProductEnum product,
            InstanceType instanceType)
        {
            if (instanceType == InstanceType.Contents)
                return APP_NAME_XACTCONTENTS;
            if (instanceType == InstanceType.JalterelOnline)
                return "Jalterel Online";

            switch (product)
            {
                case BuildProductEnum.Remodelers:
                    return "XactRemodel";
                default:
                    return APP_NAME_JALTEREL;
            }
        }

        /// <summary>
        /// Unlisted values give an empty string.
        /// </summary>
        public static string ApplicationToDataName(ApplicationEnum application)
        {
            switch (application)
            {
                case ApplicationEnum.Jalterel:
                    return APP_NAME_JALTEREL;

                case ApplicationEnum.XactContents:
                    return APP_NAME_XACTCONTENTS;

                case ApplicationEnum.XactCentral:
                    return APP_NAME_XACTCENTRAL;

                case ApplicationEnum.Sketch:
                    return APP_NAME_SKETCH;

                case ApplicationEnum.SoldeFen:
                    return APP_NAME_SOLDEFEN;

                case ApplicationEnum.MIL:
                    return APP_NAME_MIL;

                case ApplicationEnum.Valuation:
                    return APP_NAME_VALUATION;

                case ApplicationEnum.Language:
                    return APP_NAME_LANGUAGE;

                case ApplicationEnum.Version:
                    return APP_NAME_VERSION;

                case ApplicationEnum.PLTestApp:
                    return APP_NAME_PLTESTAPP;

                case ApplicationEnum.DBSetupApp:
                    return APP_NAME_DBSETUPAPP;

                case ApplicationEnum.ReportDesigner:
                    return APP_NAME_REPORTDESIGNER;

                case ApplicationEnum.Backup:
                    return APP_NAME_BACKUP;

                case ApplicationEnum.Timer:
                    return APP_NAME_TIMER;

                case ApplicationEnum.Migrate:
                    return APP_NAME_MIGRATE;

                case ApplicationEnum.DataCollection:
                    return APP_NAME_DATACOLLECTION;

                case ApplicationEnum.DataServer:
                    return APP_NAME_DATASERVER;

                case ApplicationEnum.QualityAgent:
                    return APP_NAME_QA;

                case ApplicationEnum.Maintenance:
                    return APP_NAME_MAINTENANCE;

                case ApplicationEnum.Feature:
                    return APP_NAME_FEATURE;

                case ApplicationEnum.HistoricalVersion:
                    return APP_NAME_HISTORICAL_VERSION;

                case ApplicationEnum.AltaBex:
                    return APP_NAME_ALTABEX;
                
                default:
                    return "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the names above. The names ApplicationToDataName gives
        /// XactContents and DataServer have no case here, so they come back as Unknown, as does any
        /// other text.
        /// </summary>
        public static ApplicationEnum DataNameToApplication(string name)
        {
            switch (name)
            {
                case APP_NAME_JALTEREL:
                    return ApplicationEnum.Jalterel;

                case APP_NAME_XACTCENTRAL:
                    return ApplicationEnum.XactCentral;

                case APP_NAME_SKETCH:
                    return ApplicationEnum.Sketch;

                case APP_NAME_SOLDEFEN:
                    return ApplicationEnum.SoldeFen;

                case APP_NAME_MIL:
                    return ApplicationEnum.MIL;

                case APP_NAME_VALUATION:
                    return ApplicationEnum.Valuation;

                case APP_NAME_LANGUAGE:
                    return ApplicationEnum.Language;

                case APP_NAME_VERSION:
                    return ApplicationEnum.Version;

                case APP_NAME_PLTESTAPP:
                    return ApplicationEnum.PLTestApp;

                case APP_NAME_DBSETUPAPP:
                    return ApplicationEnum.DBSetupApp;

                case APP_NAME_REPORTDESIGNER:
                    return ApplicationEnum.ReportDesigner;

                case APP_NAME_BACKUP:
                    return ApplicationEnum.Backup;

                case APP_NAME_TIMER:
                    return ApplicationEnum.Timer;

                case APP_NAME_MIGRATE:
                    return ApplicationEnum.Migrate;

                case APP_NAME_DATACOLLECTION:
                    return ApplicationEnum.DataCollection;

                case APP_NAME_QA:
                    return ApplicationEnum.QualityAgent;

                case APP_NAME_MAINTENANCE:
                    return ApplicationEnum.Maintenance;

                case APP_NAME_FEATURE:
                    return ApplicationEnum.Feature;

                case APP_NAME_HISTORICAL_VERSION:
                    return ApplicationEnum.HistoricalVersion;

                case APP_NAME_ALTABEX:
                    return ApplicationEnum.AltaBex;
                
                default:
                    return ApplicationEnum.Unknown;
            }
        }

        /// <summary>
        /// Online client builds pick a resource string by instance type. Other builds read the
        /// build's resource info, and an empty string is returned if that type fails to initialise,
        /// so the result is never null.
        /// </summary>
        [NotNull]
        public static string GetApplicationForDisplay()
        {
            if (BuildOnlineEnum.OnlineClient == BuildType.Online)
            {
                if (InstanceType.Contents == BuildType.InstanceType)
                    return RS.XACTCONTENTS;
                else
                    return RS.JALTEREL;
            }

            try
            {
                return BuildNo.ResourceBuildInfo.DisplayApplication;
            }
            catch (TypeInitializationException)
            {
                return "";
            }
        }

        /// <summary>
        /// Picks one of four resource strings, historical or current, each full or abbreviated.
        /// Unlike GetApplicationForDisplay, it does not catch a failing resource type.
        /// </summary>
        public static string GetProductForDisplay(bool abbreviated)
        {
            if (VersionData.IsHistoricalVersion)
            {
                if (abbreviated)
                {
                    return BuildNo.ResourceBuildInfo.DisplayProductHistoricalAbbreviated;
                }
                else
                {
                    return BuildNo.ResourceBuildInfo.DisplayProductHistorical;
                }
            }
            else
            {
                if (abbreviated)
                {
                    return BuildNo.ResourceBuildInfo.DisplayProductAbbreviated;
                }
                else
                {
                    return BuildNo.ResourceBuildInfo.DisplayProduct;
                }
            }
        }

        public static string GetProductCompanyName()
        {
            return RS.FENDANEX;
        }

        public const string APP_VERSION_2002  = "Jalterel 2002";
        public const string APP_VERSION_23    = "Jalterel 23";
        public const string APP_VERSION_23RM = "Remodeler 23";
        public const string APP_VERSION_23RM_1 = "Remodeler 23.1";
        public const string APP_VERSION_24    = "Jalterel 24";
        public const string APP_VERSION_24RM = "Remodeler 24";
        public const string APP_VERSION_25 = "Jalterel 25";
        public const string APP_VERSION_24I   = "Jalterel 24i";
        public const string APP_VERSION_25RM = "Remodeler 25";
        public const string APP_VERSION_SF6   = "SolveLio 6";
        public const string APP_VERSION_SF7   = "SolveLio 7";
        public const string APP_VERSION_SF8   = "SolveLio 8";
        public const string APP_VERSION_SF27  = "SolveLio 27";
        public const string APP_VERSION_27 = "Jalterel 27";
        public const string APP_VERSION_27RM = "Remodeler 27";
        public const string APP_VERSION_28 = "Jalterel 28";
        public const string APP_VERSION_28RM = "Remodeler 28";
        public const int REPORT_RES_MIN = 22000;

        /// <summary>
        /// Each version here is also matched by NameToAppVersion, so a listed version survives a
        /// round trip. Anything else gives "???", which NameToAppVersion turns into Unknown.
        /// </summary>
        public static string AppVersionToName(ApplicationVersionEnum appVersion)
        {
            switch (appVersion)
            {
                case ApplicationVersionEnum.Remodeler23:
                    return APP_VERSION_23RM;
                case ApplicationVersionEnum.Remodeler23_1:
                    return APP_VERSION_23RM_1;
                case ApplicationVersionEnum.Remodeler24:
                    return APP_VERSION_24RM;
                case ApplicationVersionEnum.Remodeler25:
                    return APP_VERSION_25RM;
                case ApplicationVersionEnum.Remodeler27:
                    return APP_VERSION_27RM;
                case ApplicationVersionEnum.Remodeler28:
                    return APP_VERSION_28RM;
                case ApplicationVersionEnum.SolveLio6:
                    return APP_VERSION_SF6;
                case ApplicationVersionEnum.SolveLio7:
                    return APP_VERSION_SF7;
                case ApplicationVersionEnum.SolveLio8:
                    return APP_VERSION_SF8;
                case ApplicationVersionEnum.SolveLio27:
                    return APP_VERSION_SF27;
                case ApplicationVersionEnum.Jalterel2002:
                    return APP_VERSION_2002;
                case ApplicationVersionEnum.Jalterel23:
                    return APP_VERSION_23;
                case ApplicationVersionEnum.Jalterel24:
                    return APP_VERSION_24;
                case ApplicationVersionEnum.Jalterel24i:
                    return APP_VERSION_24I;
                case ApplicationVersionEnum.Jalterel25:
                    return APP_VERSION_25;
                case ApplicationVersionEnum.Jalterel27:
                    return APP_VERSION_27;
                case ApplicationVersionEnum.Jalterel28:
                    return APP_VERSION_28;
                default:
                    return @"???";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match; unlisted names, null included, fall to the default and give
        /// Unknown.
        /// </summary>
        public static ApplicationVersionEnum NameToAppVersion(string name)
        {
            switch (name)
            {
                case APP_VERSION_23RM:
                    return ApplicationVersionEnum.Remodeler23;
                case APP_VERSION_23RM_1:
                    return ApplicationVersionEnum.Remodeler23_1;
                case APP_VERSION_24RM:
                    return ApplicationVersionEnum.Remodeler24;
                case APP_VERSION_25RM:
                    return ApplicationVersionEnum.Remodeler25;
                case APP_VERSION_27RM:
                    return ApplicationVersionEnum.Remodeler27;
                case APP_VERSION_28RM:
                    return ApplicationVersionEnum.Remodeler28;
                case APP_VERSION_SF6:
                    return ApplicationVersionEnum.SolveLio6;
                case APP_VERSION_SF7:
                    return ApplicationVersionEnum.SolveLio7;
                case APP_VERSION_SF8:
                    return ApplicationVersionEnum.SolveLio8;
                case APP_VERSION_SF27:
                    return ApplicationVersionEnum.SolveLio27;
                case APP_VERSION_2002:
                    return ApplicationVersionEnum.Jalterel2002;
                case APP_VERSION_23:
                    return ApplicationVersionEnum.Jalterel23;
                case APP_VERSION_24:
                    return ApplicationVersionEnum.Jalterel24;
                case APP_VERSION_24I:
                    return ApplicationVersionEnum.Jalterel24i;
                case APP_VERSION_25:
                    return ApplicationVersionEnum.Jalterel25;
                case APP_VERSION_27:
                    return ApplicationVersionEnum.Jalterel27;
                case APP_VERSION_28:
                    return ApplicationVersionEnum.Jalterel28;
                default:
                    return ApplicationVersionEnum.Unknown;
            }
        }

        /// <summary>
        /// Gets the app version for the current product.
        /// </summary>
        /// <value>
        /// The curr app version.
        /// </value>
        public static ApplicationVersionEnum CurrentAppVersion
        {
            // Picked by build product only: Remodelers builds get Remodeler28, every other product
            // Jalterel28.
            get 
            {
                switch (BuildType.Product)
                {
                    case BuildProductEnum.Remodelers:
                        return ApplicationVersionEnum.Remodeler28;
                    default:
                        return ApplicationVersionEnum.Jalterel28;
                }
            }
        }

        #endregion // Methods
    }
}
