/*
 * Holds static debugging and diagnostics switches. Each starts at a built-in default and can be
 * overridden from string values under the "Debugging" registry path. Initialize rebuilds the whole
 * set from scratch in this order: ResetToDefaults, a reflection snapshot of those defaults into
 * Defaults, the non-critical overrides, and then the critical overrides, which are read only when
 * a stored CRC matches one computed from the current date. The static constructor runs this once
 * and subscribes it to registry-root changes, so every change rereads the whole set. Callers read
 * the settings through the properties or the public fields directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;

namespace Core.Data
{
    public static class DebugMode
    {
        /// <summary>
        /// Assigned only in the static constructor, always to false; its one use is as the default
        /// for _DisableAnalytics.
        /// </summary>
        internal static readonly bool IS_DEBUG;
        /// <summary>
        /// True only after Initialize has passed the CRC check and read the critical flags; every
        /// reset clears it.
        /// </summary>
        public static bool IsInitialized;

        /// <summary>
        /// LoadDefaults snapshots every static field whose name begins with an underscore, so a new
        /// setting gets a Defaults entry automatically. To be reset and overridden, it also needs
        /// its own line in ResetToDefaults and a GetRegValue call in one of the Test methods.
        /// </summary>
        public static bool _AllowSQLite;
        public static bool _AllowSQL;
        public static bool _AllowDB2;
        public static bool _AllowOracle;
        public static bool _AllowPostgreSQL;
        /// <summary>
        /// ResetToDefaults reassigns this and most other fields during type initialization, so for
        /// those fields the reset value, not this initializer, is what callers first see.
        /// </summary>
        public static bool _AllowProfilesInXactRemodel = true;
        public static bool _AllowSketchRegressionTest;
        public static bool _AllowRoofImport;
        public static bool _ShowAerialRoofResults;
        public static bool _AlwaysGenPTReports;
        public static int _AppLogLevel = 2;
        public static string _AppLogPath;
        public static bool _ApportionSCButton;
        public static int _AutoBackupOverride;
        public static bool _BuildMaster;
        public static BuildProductEnum _BuildType;
        /// <summary>
        /// Null means no override; the int? overload of GetRegValue sets it only when the registry
        /// text parses as an int.
        /// </summary>
        public static int? _CodeVersionOverride;
        public static int _ConnectionInterval;
        public static CompanyTypeEnum _CompanyType;
        public static bool _CreateSystemSetupUpdate;
        public static bool _DecryptOption;
        public static bool _DisposeSafety = true;
        public static bool _DownloadAllPriceLists;
        public static bool _DontCreateRoofWalls;
        public static bool _DontFindRidgeToRidgeMeasurement;
        public static bool _DumpReports;
        public static bool _DumpSmartObjects;
        public static bool _EditVendorExclusions;
        public static bool _ShowVendorExclusions;
        public static bool _ShowVendorTestOptions;
        public static bool _EditFeatureFlags;
        public static bool _ECSTest;
        public static string _ForceProfileOnDataTransfer = string.Empty;
        public static bool _GCCollect;
        public static bool _GenerateRoughDraftXML;
        public static int? _FormCompatibilityVersionOverride;
        public static bool _HideControlCenterUser;
        public static bool _IgnoreCheckpointPLRequired;
        public static int _ImageMemoryReset;
        public static bool _LogDatabase;
        public static bool _LogLoginSettings;
        public static bool _LogSQL;
        public static bool _LogXVCalc;
        public static bool _ModifyPermanentReports;
        public static bool _NoDebugErrors;
        public static bool _NoEstUndos;
        public static bool _OpenCloseAll;
        public static bool _ProjIntegrityTests;
        public static string _RegionalOverrides;
        public static bool _RemovePaymentTracker;
        public static bool _RoofSingleLevelIntersect;
        public static bool _RoofImportIgnorePrimitives;
        public static bool _SaveIteration;
        public static bool _SetAvail;
        public static bool _ShouldLogAllRequests;
        public static bool _ShowDebugCompleteButton;
        public static bool _ShowDebugMenuInVal;
        public static bool _AllowLMTDebug;
        public static bool _DisableAnalytics;
        public static bool _ShowLinIDs;
        public static bool _ShowSketchDebugMenu;
        public static bool _ShowPLInlineDeprec;
        public static bool _ShowUserTimeStamp;
        public static bool _SketchDebugOption;
        public static bool _TestingSnapShot;
        public static bool _TranslationEndingIndicator;
        public static bool _TranslationPendingIndicator;
        public static bool _TreatStandardAsFemaFlood;
        public static bool _ViewEstimateXml;
        public static bool _ShowValbenixViewerButton;
        public static bool _ShowControlCenterPathNavigation;
        /// <summary>
        /// A double rather than a flag, read through the double overload of GetRegValue and reset
        /// to 0.0.
        /// </summary>
        public static double _ShowSQL;
        public static bool _SendAnalyticsImmediately;

        /// <summary>
        /// Keyed by field name, including the leading underscore, and filled by LoadDefaults with
        /// the values in effect before any registry override is applied.
        /// </summary>
        public static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>();

        /// <summary>
        /// When the registry root is not yet available, only the defaults are applied. The event
        /// subscription makes Initialize run again, starting with a fresh reset, each time the root
        /// changes.
        /// </summary>
        static DebugMode()
        {
            IS_DEBUG = false;
            if (Registry.GlobalBaseRegistryKey != null)
            {
                Initialize(null, null);
            }
            else
            {
                ResetToDefaults();
            }
            // Subscribed once here; Initialize ignores the event's sender and arguments.
            Registry.GlobalBaseRegistyChanged += Initialize;
        }

        /// <summary>
        /// Clears IsInitialized and returns settings to their built-in values. Initialize calls it
        /// first so that overrides read from a previous registry root do not carry over.
        /// </summary>
        private static void ResetToDefaults()
        {
            IsInitialized = false;
            _AllowSQLite = false;
            _AllowSQL = false;
            _AllowDB2 = false;
            _AllowOracle = false;
            _AllowPostgreSQL = false;
            _AllowProfilesInXactRemodel = true;
            _AllowRoofImport = false;
            _ShowAerialRoofResults = false;
            _AlwaysGenPTReports = false;
            _AppLogLevel = 2;
            // Left empty so that the AppLogPath getter recomputes the default path on its next
            // read.
            _AppLogPath = string.Empty;
            _ApportionSCButton = false;
            _AutoBackupOverride = 0;
            _BuildMaster = false;
            _BuildType = BuildProductEnum.Jalterel;
            _CodeVersionOverride = null;
            _ConnectionInterval = 0;
            _CompanyType = CompanyTypeEnum.Personal;
            _CreateSystemSetupUpdate = false;
            _DecryptOption = false;
            // IS_DEBUG is false, so analytics start enabled unless the critical DisableAnalytics
            // override says otherwise.
            _DisableAnalytics = IS_DEBUG;
            _DisposeSafety = true;
            _DownloadAllPriceLists = false;
            _DontCreateRoofWalls = false;
            _DontFindRidgeToRidgeMeasurement = false;
            _DumpReports = false;
            _DumpSmartObjects = false;
            _ECSTest = false;
            _EditVendorExclusions = false;
            _ShowVendorExclusions = false;
            _EditFeatureFlags = false;
            _ForceProfileOnDataTransfer = string.Empty;
            _GCCollect = false;
            _GenerateRoughDraftXML = false;
            _HideControlCenterUser = false;
            _FormCompatibilityVersionOverride = null;
            _IgnoreCheckpointPLRequired = false;
            _ImageMemoryReset = 0;
            _LogDatabase = false;
            _LogLoginSettings = false;
            _LogSQL = false;
            _LogXVCalc = false;
            _ModifyPermanentReports = false;
            _NoDebugErrors = false;
            _NoEstUndos = false;
            _OpenCloseAll = false;
            _ProjIntegrityTests = false;
            _RegionalOverrides = string.Empty;
            _RemovePaymentTracker = false;
            _RoofSingleLevelIntersect = false;
            _RoofImportIgnorePrimitives = false;
            _SaveIteration = false;
            _SetAvail = false;
            _ShowDebugCompleteButton = false;
            _ShowDebugMenuInVal = false;
            _AllowLMTDebug = false;
            _ShowLinIDs = false;
            _ShowPLInlineDeprec = false;
            _ShowSketchDebugMenu = false;
            _ShowSQL = 0.0;
            _ShowUserTimeStamp = false;
            _SketchDebugOption = false;
            _TestingSnapShot = false;
            _TranslationEndingIndicator = false;
            _TranslationPendingIndicator = false;
            _TreatStandardAsFemaFlood = false;
            _ShowValbenixViewerButton = false;
            _ShowVendorTestOptions = false;
            _ShowControlCenterPathNavigation = false;
            _ShouldLogAllRequests = false;
            _SendAnalyticsImmediately = false;
        }

        public static bool AllowProfilesInXactRemodel => _AllowProfilesInXactRemodel;

        public static int AppLogLevel => _AppLogLevel;

        /// <summary>
        /// Falls back to InProcLogger.DefaultLogPath when no usable override was read. That result
        /// is cached in the field until the next reset empties it.
        /// </summary>
        public static string AppLogPath
        {
            get
            {
                if (string.IsNullOrEmpty(_AppLogPath))
                {
                    _AppLogPath = InProcLogger.DefaultLogPath();
                }
                return _AppLogPath;
            }
        }

        public static bool BuildMaster => _BuildMaster;

        public static int? CodeVersion => _CodeVersionOverride;

        public static CompanyTypeEnum CompanyType => _CompanyType;

        /// <summary>
        /// Read from the registry on every access rather than cached, and outside the CRC gate. It
        /// is false when the value is missing or not an integer, and true for any integer above
        /// zero.
        /// </summary>
        public static bool IsForcedOffline
        {
            get
            {
                var value = false;
                GetRegValue(ref value, "IsForcedOffline");
                return value;
            }
        }

        public static int? FormCompatibilityVersionOverride => _FormCompatibilityVersionOverride;

        public static bool TranslationPendingIndicator => _TranslationPendingIndicator;

        public static bool TreatStandardAsFemaFlood => _TreatStandardAsFemaFlood;

        public static bool LogDatabase => _LogDatabase;

        public static bool LogSQL => _LogSQL;

        public static bool NoDebugErrors => _NoDebugErrors;

        public static bool NoEstUndos => _NoEstUndos;

        public static bool SaveIteration => _SaveIteration;

        public static bool AllowRoofImport => _AllowRoofImport;

        public static bool SketchDebugOption => _SketchDebugOption;

        /// <summary>
        /// Every exception is caught and discarded. A failure part-way therefore leaves the values
        /// already applied in place and IsInitialized false.
        /// </summary>
        public static void Initialize(object obj, EventArgs args)
        {
            try
            {
                ResetToDefaults();

                // Without the Debugging path the method stops with pure defaults, and Defaults is
                // not refreshed, keeping whatever it held before.
                if (!Registry.DoesRegistryPathExist("Debugging"))
                {
                    return;
                }

                // Clear must come before LoadDefaults because Dictionary.Add throws on a repeated
                // key. The snapshot is taken after the reset and before any override.
                Defaults.Clear();
                LoadDefaults();

                // Non-critical flags are applied whether or not a CRC is present or valid.
                TestNonCriticalFlags();

                // When no CRC value exists the method returns right after this read, so critical
                // flags stay at their defaults and IsInitialized stays false.
                var crcOfFile = Registry.GetRegistryValue("Debugging", "CRC");
                //The crc is optional.. but if it exists we will verify it.
                if (crcOfFile == null) return;

                // The expected CRC is computed over the current local date formatted as MMddyyyy,
                // so a stored value matches only on the day it was produced for. A mismatch, or a
                // stored value that Convert.ToUInt32 cannot parse, throws into the catch below,
                // which skips the critical flags.
                var calcedCrc = CRCClass.GetCRC(DateTime.Now.ToString("MMddyyyy"), 0u);
                if (Convert.ToUInt32(crcOfFile) != calcedCrc)
                {
                    throw new Exception("Debugging CRC has expired.");
                }

                // Reached only with a matching CRC; the NoDebugErrors value read here is then
                // passed on to XDebug.
                TestCriticalFlags();
                XDebug.NoDebugOnlyErrors = NoDebugErrors;
                IsInitialized = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reflects over all static fields, public and non-public; the name filter leaves out
        /// IS_DEBUG, IsInitialized and Defaults itself. GetValue returns a boxed copy for value
        /// types, so later assignments to a field do not change its entry.
        /// </summary>
        private static void LoadDefaults()
        {
            foreach (var info in typeof(DebugMode).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (info.Name.StartsWith("_"))
                {
                    Defaults.Add(info.Name, info.GetValue(null));
                }
            }
        }

        /// <summary>
        /// Applies overrides that need no CRC. Each GetRegValue call leaves its field unchanged
        /// when the registry value is missing or does not parse.
        /// </summary>
        private static void TestNonCriticalFlags()
        {
            GetRegValue(ref _AllowProfilesInXactRemodel, "AllowProfilesInXactRemodel");
            GetRegValue(ref _AppLogLevel, "AppLogLevel");
            GetRegValue(ref _ApportionSCButton, "ApportionSCButton");
            GetRegValue(ref _BuildMaster, "BuildMaster");
            GetRegValue(ref _CreateSystemSetupUpdate, "CreateSystemSetupUpdate");
            GetRegValue(ref _DownloadAllPriceLists, "DownloadAllPriceLists");
            GetRegValue(ref _HideControlCenterUser, "HideControlCenterUser");
            GetRegValue(ref _ImageMemoryReset, "ImageMemoryReset");
            GetRegValue(ref _LogDatabase, "LogDatabase");
            GetRegValue(ref _LogLoginSettings, "LogLoginSettings");
            GetRegValue(ref _LogSQL, "LogSQL");
            GetRegValue(ref _LogXVCalc, "LogXVCalc");
            GetRegValue(ref _NoEstUndos, "NoEstUndos");
            GetRegValue(ref _OpenCloseAll, "OpenCloseAll");
            GetRegValue(ref _ProjIntegrityTests, "ProjIntegrityTests");
            GetRegValue(ref _RoofImportIgnorePrimitives, "RoofImportIgnorePrimitives");
            GetRegValue(ref _ShowLinIDs, "ShowLinIDs");
            GetRegValue(ref _ShowPLInlineDeprec, "ShowPLInlineDeprec");
            GetRegValue(ref _ShowSQL, "ShowSQL");
            GetRegValue(ref _ShowUserTimeStamp, "ShowUserTimeStamp");
            GetRegValue(ref _TranslationEndingIndicator, "TranslationEndingIndicator");
            GetRegValue(ref _CodeVersionOverride, "CodeVersionOverride");

            // The registry log path is accepted only if that directory already exists; otherwise
            // the getter's default path is used.
            string appLogPath = Registry.GetRegistryValue("Debugging", "AppLogPath");
            if ((appLogPath != null) && Directory.Exists(appLogPath))
            {
                _AppLogPath = appLogPath;
            }

            // The resource flag is copied before the XTE check, so for an XTE build only this
            // class's field is cleared and ResourceBase keeps the registry value.
            GetRegValue(ref _TranslationPendingIndicator, "TranslationPendingIndicator");
            ResourceBase.ShowTranslationPendingIndicator = _TranslationPendingIndicator;

            if (BuildType.Product == BuildProductEnum.XTE)
            {
                _TranslationPendingIndicator = false;
            }
        }

        /// <summary>
        /// Applies the overrides gated by the date CRC; only Initialize calls it, and only after
        /// the check passes.
        /// </summary>
        private static void TestCriticalFlags()
        {
            GetRegValue(ref _AllowSQLite, "AllowSQLite");
            GetRegValue(ref _AllowSQL, "AllowSQL");
            GetRegValue(ref _AllowDB2, "AllowDB2");
            GetRegValue(ref _AllowOracle, "AllowOracle");
            GetRegValue(ref _AllowPostgreSQL, "AllowPostgreSQL");
            GetRegValue(ref _AllowSketchRegressionTest, "AllowSketchRegressionTest");
            GetRegValue(ref _AllowRoofImport, "AllowRoofImport");
            GetRegValue(ref _ShowAerialRoofResults, "ShowAerialRoofResults");
            GetRegValue(ref _AlwaysGenPTReports, "AlwaysGenPTReports");
            GetRegValue(ref _AutoBackupOverride, "AutoBackupOverride");
            GetRegValue(ref _ConnectionInterval, "ConnectionInterval");
            GetRegValue(ref _DecryptOption, "DecryptOption");
            GetRegValue(ref _DisableAnalytics, "DisableAnalytics");
            GetRegValue(ref _DisposeSafety, "DisposeSafety");
            GetRegValue(ref _DontCreateRoofWalls, "DontCreateRoofWalls");
            GetRegValue(ref _DontFindRidgeToRidgeMeasurement, "DontFindRidgeToRidgeMeasurement");
            GetRegValue(ref _DumpReports, "DumpReports");
            GetRegValue(ref _DumpSmartObjects, "DumpSmartObjects");
            GetRegValue(ref _EditVendorExclusions, "EditVendorExclusions");
            GetRegValue(ref _ShowVendorExclusions, "ShowVendorExclusions");
            GetRegValue(ref _ShowVendorTestOptions, "ShowVendorTestOptions");
            GetRegValue(ref _EditFeatureFlags, "EditFeatureFlags");
            GetRegValue(ref _ECSTest, "ECSTest");
            GetRegValue(ref _ForceProfileOnDataTransfer, "ForceProfileOnDataTransfer");
            GetRegValue(ref _GCCollect, "GCCollect");
            GetRegValue(ref _GenerateRoughDraftXML, "GenerateRoughDraftXML");
            GetRegValue(ref _FormCompatibilityVersionOverride, "FormCompatibilityVersionOverride");
            GetRegValue(ref _IgnoreCheckpointPLRequired, "IgnoreCheckpointPLRequired");
            GetRegValue(ref _ModifyPermanentReports, "ModifyPermanentReports");
            GetRegValue(ref _NoDebugErrors, "NoDebugErrors");
            GetRegValue(ref _RegionalOverrides, "RegionalOverrides");
            GetRegValue(ref _RemovePaymentTracker, "RemovePaymentTracker");
            GetRegValue(ref _RoofSingleLevelIntersect, "RoofSingleLevelIntersect");
            GetRegValue(ref _SaveIteration, "SaveIteration");
            GetRegValue(ref _SetAvail, "SetAvail");
            GetRegValue(ref _ShowDebugCompleteButton, "ShowDebugCompleteButton");
            GetRegValue(ref _ShowDebugMenuInVal, "ShowDebugMenuInVal");
            GetRegValue(ref _AllowLMTDebug, "AllowLMTDebug");
            GetRegValue(ref _SketchDebugOption, "SketchDebugOption");
            GetRegValue(ref _TestingSnapShot, "TestingSnapShot");
            GetRegValue(ref _ShowSketchDebugMenu, "ShowSketchDebugMenu");
            GetRegValue(ref _TreatStandardAsFemaFlood, "TreatStandardAsFemaFlood");
            GetRegValue(ref _ViewEstimateXml, "ViewEstimateXml");
            GetRegValue(ref _ShowValbenixViewerButton, "ShowValbenixViewerButton");
            GetRegValue(ref _ShowControlCenterPathNavigation, "ShowControlCenterPathNavigation");
            GetRegValue(ref _ShouldLogAllRequests, "ShouldLogAllRequests");
            GetRegValue(ref _SendAnalyticsImmediately, "SendAnalyticsImmediately");

            // BuildType and CompanyType have no enum overload of GetRegValue, so they are parsed
            // to int here and cast without checking for a defined member. For example, text "7"
            // yields (BuildProductEnum)7 even if no member has that value.
            int tempIntValue;
            var tempStringValue = Registry.GetRegistryValue("Debugging", "BuildType");
            if ((tempStringValue != null) && Core.Sys.SysConvert.StringToInt(tempStringValue, out tempIntValue))
            {
                _BuildType = unchecked((BuildProductEnum) tempIntValue);
            }

            tempStringValue = Registry.GetRegistryValue("Debugging", "CompanyType");
            if ((tempStringValue != null) && Core.Sys.SysConvert.StringToInt(tempStringValue, out tempIntValue))
            {
                _CompanyType = unchecked((CompanyTypeEnum) tempIntValue);
            }
        }

        /// <summary>
        /// Any integer above zero means true, and zero or a negative number means false: "2" gives
        /// true, "-1" gives false. Missing or unparseable text leaves the current value, usually
        /// the reset default.
        /// </summary>
        private static void GetRegValue(ref bool value, string key)
        {
            int intValue;
            var tempStringValue = Registry.GetRegistryValue("Debugging", key);
            if ((tempStringValue != null) && Core.Sys.SysConvert.StringToInt(tempStringValue, out intValue))
            {
                value = intValue > 0;
            }
        }

        /// <summary>
        /// Follows the same missing-or-unparseable rule as the bool overload, assigning the parsed
        /// integer unchanged.
        /// </summary>
        private static void GetRegValue(ref int value, string key)
        {
            int intValue;
            var tempStringValue = Registry.GetRegistryValue("Debugging", key);
            if ((tempStringValue != null) && Core.Sys.SysConvert.StringToInt(tempStringValue, out intValue))
            {
                value = intValue;
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one skips empty text explicitly and parses with
        /// int.TryParse. An empty or non-numeric registry value therefore leaves the override as it
        /// was, normally null.
        /// </summary>
        private static void GetRegValue(ref int? value, string key)
        {
            int intValue;
            var tempStringValue = Registry.GetRegistryValue("Debugging", key);
            if (!string.IsNullOrEmpty(tempStringValue) && int.TryParse(tempStringValue, out intValue))
            {
                value = intValue;
            }
        }


        /// <summary>
        /// Parses with SysConvert.StringToDouble; on failure the field keeps its value.
        /// </summary>
        private static void GetRegValue(ref double value, string key)
        {
            double doubleValue;
            var tempStringValue = Registry.GetRegistryValue("Debugging", key);
            if ((tempStringValue != null) && Core.Sys.SysConvert.StringToDouble(tempStringValue, out doubleValue))
            {
                value = doubleValue;
            }
        }

        /// <summary>
        /// Any non-null text, including an empty string, replaces the current value.
        /// </summary>
        private static void GetRegValue(ref string value, string key)
        {
            var tempStringValue = Registry.GetRegistryValue("Debugging", key);
            if (tempStringValue != null)
            {
                value = tempStringValue;
            }
        }
    }
}
