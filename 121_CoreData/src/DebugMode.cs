/*
 * Holds process-wide debug and override settings read from registry values under the Debugging
 * path, and exposes them as read-only static properties. The static constructor resets the fields
 * to their defaults. Once a global registry key exists it runs Initialize, and it runs Initialize
 * again whenever that key changes. Initialize resets, snapshots the reset values into Defaults and
 * reads the non-critical flags. It reads the critical flags only when the stored CRC equals the
 * CRC of today's date string, and it swallows any exception, keeping whatever was already
 * assigned. A few properties skip the cached fields and query the registry on every access.
 */
using System;
using System.Collections.Generic;

using System.Reflection;

using Core.Sys;

namespace Core.Data
{
  public static class DebugMode
  {
    /// <summary>
    /// Registry path under which every value of this class is read; Initialize returns early with
    /// the reset defaults when this path does not exist.
    /// </summary>
    public const string DEBUG_MODE_PATH  = "Debugging";
    /// <summary>
    /// Name of the value holding the decimal CRC that unlocks the critical flags; Initialize
    /// compares it with the CRC of the current local date formatted as MMddyyyy.
    /// </summary>
    public const string DEBUG_CRC_CHECK  = "CRC";
    /// <summary>
    /// Value name of the SetAvail flag, which TestCriticalFlags reads, so it takes effect only
    /// after the CRC check passes.
    /// </summary>
    public const string DEBUG_SET_AVAIL  = "SetAvail";
    
    /// <summary>
    /// Fixed at false; ResetToDefaults uses it as the default of _DisableAnalytics, and IsDebug
    /// returns it.
    /// </summary>
    internal static readonly bool IS_DEBUG = false;
    
    #region Critical flags

    /// <summary>
    /// Each initializer here must match the value ResetToDefaults assigns, because Initialize
    /// always resets before reading the registry.
    /// </summary>
    /// <summary>
    /// True only after Initialize found a matching CRC and read the critical flags.
    /// </summary>
    public static bool IsInitialized;
    /// <summary>
    /// Null means no override; only the int? overload of GetRegValue sets it, and only inside
    /// TestCriticalFlags, so it stays null unless the CRC matched.
    /// </summary>
    private static int? _FormCompatibilityVersionOverride;
    /// <summary>
    /// Which Test method reads a field decides whether it needs the CRC, not the region it sits in:
    /// _AllowQAAgentToRun, _BuildMaster and several others here are read by TestNonCriticalFlags
    /// without it.
    /// </summary>
    private static bool _AllowSQLite               = false;
    private static bool _AllowDB2                  = false;
    private static bool _AllowOracle               = false;
    private static bool _AllowQAAgentToRun         = false;
    /// <summary>
    /// Defaults to true, so the registry value must be 0 or negative to turn it off; it is read
    /// without the CRC.
    /// </summary>
    private static bool _AllowProfilesInXactRemodel= true;
    private static bool _AllowSketchRegressionTest = false;
    private static bool _AllowReconfigure          = false;
    private static bool _AllowRoofImport           = false;
    private static bool _ArchiveEstimate           = false;
    private static bool _ShowAerialRoofResults     = false;
    private static bool _AlwaysGenPTReports        = false;    
    private static bool _ApportionSCButton         = false;
    private static bool _BuildMaster               = false;
    private static bool _CreateSystemSetupUpdate   = false;    
    private static bool _DecryptOption             = false;
    /// <summary>
    /// Also defaults to true; only a CRC-gated registry value of 0 or less clears it.
    /// </summary>
    private static bool _DisposeSafety             = true;
    private static bool _DownloadAllPriceLists     = false;
    private static bool _DontCreateRoofWalls       = false;
    private static bool _DontFindRidgeToRidgeMeasurement = false;
    private static bool _DumpReports               = false;
    private static bool _DumpSmartObjects          = false;
    private static bool _EditVendorExclusions      = false;
    private static bool _ShowVendorExclusions      = false;
    private static bool _ShowVendorTestOptions     = false;
    private static bool _EditFeatureFlags          = false;
    private static bool _ECSTest                   = false;
    // Named by 221 (Ixrerio.Busi.Windows: the report sync), read like the flags beside it; no version of the class held it.
    private static bool _ForceSyncAllReports       = false;
    private static bool _GCCollect                 = false;
    private static bool _GenerateRoughDraftXML     = false;
    private static bool _HideControlCenterUser     = false;
    // Named by 157 (Ixrerio.UI.Low's side bar: its path tester), as 001's copy of the class reads it.
    private static bool _ShowControlCenterPathNavigation = false;
    private static bool _IgnoreCheckpointPLRequired= false;
    private static bool _LogDatabase               = false;
    private static bool _LogSQL                    = false;
    private static bool _LogXVCalc                 = false;
    private static bool _ModifyPermanentReports    = false;
    private static bool _NoEstUndos                = false;
    private static bool _OpenCloseAll              = false;
    private static bool _ProjIntegrityTests        = false;
    private static bool _RemovePaymentTracker      = false;
    private static bool _RoofSingleLevelIntersect  = false;
    private static bool _RoofImportIgnorePrimitives= false;
    private static bool _SaveIteration             = false;
    private static bool _SetAvail                  = false;
    private static bool _ShowDebugCompleteButton   = false;
    private static bool _ShowDebugMenuInVal        = false;
    private static bool _AllowLMTDebug             = false;
    private static bool _ShowLinIDs                = false;
    private static bool _DisableAnalytics          = false;
    private static bool _SendAnalyticsImmediately  = false;
    private static bool _ShowSketchDebugMenu       = false;
    private static bool _ShowPLInlineDeprec        = false;
    private static bool _ShowUserTimeStamp         = false;
    private static bool _SketchDebugOption         = false;
    private static bool _TestingSnapShot           = false;
    private static bool _TranslationEndingIndicator= false;
    private static bool _TranslationPendingIndicator= false;
    private static bool _TreatStandardAsFemaFlood  = false;

    #endregion

    #region Non critical flags
    
    /// <summary>
    /// Has no initializer, but the static constructor always reaches ResetToDefaults, which sets it
    /// to 3 before any property can be read.
    /// </summary>
    private static int    _AppLogLevel; //Not a bool but non critical
    private static int    _AutoBackupOverride = 0;
    /// <summary>
    /// Stays 0 unless the CRC matched and the registry holds an integer for it.
    /// </summary>
    private static int    _ConnectionInterval = 0;
    private static int    _ImageMemoryReset   = 0;
    
    /// <summary>
    /// Empty after a reset; the AppLogPath getter then falls back to the logger's default path, and
    /// TestNonCriticalFlags replaces it only with a directory that exists.
    /// </summary>
    private static string _AppLogPath;
    /// <summary>
    /// Assigned straight from the registry read without the null check the other string reads use,
    /// so CodeVersion may return null.
    /// </summary>
    private static string _CodeVersionOverride;
    private static string _ForceProfileOnDataTransfer;

    /// <summary>
    /// Unknown is the no-override marker that SetBuildTypeIfOverwritten tests; a CRC-gated
    /// BuildType integer replaces it.
    /// </summary>
    private static BuildProductEnum _BuildType          = BuildProductEnum.Unknown;
    private static CompanyTypeEnum  _CompanyType        = CompanyTypeEnum.Unknown;

    /// <summary>
    /// Parsed by the double overload of GetRegValue and read without the CRC.
    /// </summary>
    private static double _ShowSQL              = 0.0;
    
    #endregion

    /// <summary>
    /// Refilled by LoadDefaults on each Initialize that finds the registry path; maps each static
    /// field name starting with an underscore to its boxed value just after ResetToDefaults, before
    /// any registry value is read.
    /// </summary>
    public static readonly Dictionary<string, object> Defaults = new Dictionary<string,object>();

    /// <summary>
    /// Runs once, on first use of the class; without a global key there is no registry to read, so
    /// it only resets, and the handler below runs Initialize once the key is set or changed.
    /// </summary>
    static DebugMode()
    {
      if (Sys.Registry.GlobalBaseRegistryKey != null)
      {
        Initialize(null, null);
      }
      else
      {
        ResetToDefaults();
      }

      // The subscription lasts for the process; each change re-runs Initialize, which resets
      // first, so values read from an earlier key are cleared before the new key is read.
      Sys.Registry.GlobalBaseRegistyChanged += new System.EventHandler(Initialize);
    }

    /// <summary>
    /// Restores the flag fields to their defaults and clears IsInitialized; Initialize calls it
    /// first on every run, so a flag whose registry value was removed since the last run reverts
    /// here.
    /// </summary>
    private static void ResetToDefaults()
    {
      IsInitialized = false;
      _FormCompatibilityVersionOverride = null;
      _AllowSQLite               = false;
       _AllowDB2                 = false;
       _AllowOracle              = false;
       _AllowQAAgentToRun        = false;
       _AllowProfilesInXactRemodel= true;
       _AllowReconfigure         = false;
       _AllowRoofImport          = false;
       _ArchiveEstimate          = false;
       _ShowAerialRoofResults    = false;
       _AlwaysGenPTReports       = false;
       // The log level default is 3, not the 0 the field would otherwise hold.
       _AppLogLevel              = 3;
       _AppLogPath               = string.Empty;
       _ApportionSCButton        = false;
       _AutoBackupOverride       = 0;
       _BuildMaster              = false;
       _BuildType                = BuildProductEnum.Unknown;
       _CodeVersionOverride      = string.Empty;
       _ConnectionInterval       = 0;
       _CompanyType              = CompanyTypeEnum.Unknown;
       _CreateSystemSetupUpdate  = false;
       _DecryptOption            = false;
       _DisposeSafety            = true;
       _DownloadAllPriceLists    = false;
       _DontCreateRoofWalls      = false;
       _DontFindRidgeToRidgeMeasurement = false;
       _DumpReports              = false;
       _DumpSmartObjects         = false;
       _ECSTest                  = false;
       _ForceSyncAllReports      = false;
       _EditVendorExclusions     = false;
       _ShowVendorExclusions     = false;
       _EditFeatureFlags         = false;
       _ForceProfileOnDataTransfer=string.Empty;
       _GCCollect                = false;
       _GenerateRoughDraftXML    = false;
       _HideControlCenterUser    = false;
       _ShowControlCenterPathNavigation = false;
       _IgnoreCheckpointPLRequired=false;
       _ImageMemoryReset         = 0;
       _LogDatabase              = false;
       _LogSQL                   = false;
       _LogXVCalc                = false;
       _ModifyPermanentReports   = false;
       _NoEstUndos               = false;
       _OpenCloseAll             = false;
       _ProjIntegrityTests       = false;
       _RemovePaymentTracker     = false;
       _RoofSingleLevelIntersect = false;
       _RoofImportIgnorePrimitives=false;
       _SaveIteration            = false;
       _SetAvail                 = false;
       _ShowDebugCompleteButton  = false;
       _ShowDebugMenuInVal       = false;
       _AllowLMTDebug            = false;
       _ShowLinIDs               = false;
       // Follows IS_DEBUG, which is false, so analytics stay enabled unless the registry
       // DisableAnalytics value parses to a positive integer.
       _DisableAnalytics         = IS_DEBUG;
       _SendAnalyticsImmediately = false;
       _ShowPLInlineDeprec       = false;
       _ShowSketchDebugMenu      = false;
       _ShowSQL                  = 0.0;
       _ShowUserTimeStamp        = false;
       _SketchDebugOption        = false;
       _TestingSnapShot          = false;
       _TranslationEndingIndicator=false;
       _TranslationPendingIndicator=false;
       _TreatStandardAsFemaFlood = false;
       _ShowVendorTestOptions = false;
    }

    /// <summary>
    /// Each property returns the field as last set by ResetToDefaults or Initialize; a registry key
    /// change re-runs Initialize, so these values can change while the process runs.
    /// </summary>
    public static bool  AllowProfilesInXactRemodel { get { return _AllowProfilesInXactRemodel; } }
    public static bool  AllowReconfigure           { get { return _AllowReconfigure; } }
    public static bool  AllowSQLite                { get { return _AllowSQLite; } }
    public static bool  AllowDB2                   { get { return _AllowDB2; } }
    public static bool  AllowOracle                { get { return _AllowOracle; } }
    public static int   AppLogLevel                { get { return _AppLogLevel; } }

    /// <summary>
    /// Falls back to the logger's default path when the field is null or empty, and caches that
    /// path in the field until the next reset empties it.
    /// </summary>
    public static string AppLogPath
    { 
      get
      {
        if (string.IsNullOrEmpty(_AppLogPath))
          _AppLogPath = InProcLogger.DefaultLogPath();

        return _AppLogPath;
      }
    }

    public static bool  ApportionSCButton          { get { return _ApportionSCButton; } }
    public static bool  ArchiveEstimate            { get { return _ArchiveEstimate; } }
    public static int   AutoBackupOverride         { get { return _AutoBackupOverride; } }
    public static bool  BuildMaster                { get { return _BuildMaster; } }
    public static string CodeVersion               { get { return _CodeVersionOverride; } }
    public static bool  CreateSystemSetupUpdate    { get { return _CreateSystemSetupUpdate; } }
    public static int ConnectionInterval           { get { return _ConnectionInterval; } }
    public static CompanyTypeEnum CompanyType      { get { return _CompanyType; } }
    public static bool  DecryptOption              { get { return _DecryptOption; } }
    public static bool  DisposeSafety              { get { return _DisposeSafety; } }
    public static bool  DumpSmartObjects           { get { return _DumpSmartObjects; } }
    public static bool  EditVendorExclusions       { get { return _EditVendorExclusions; } }
    public static bool ShowVendorExclusions {  get { return _ShowVendorExclusions; } }
    public static bool ShowVendorTestOptions { get { return _ShowVendorTestOptions; } }

    public static bool  EditFeatureFlags           { get { return _EditFeatureFlags; } }
    public static bool  ECSTest                    { get { return _ECSTest; } }
    public static bool  ForceSyncAllReports        { get { return _ForceSyncAllReports; } }
    public static string ForceProfileOnDataTransfer{ get { return _ForceProfileOnDataTransfer; } }
    public static bool  GCCollect                  { get { return _GCCollect; } }
    public static bool  GenerateRoughDraftXML      { get { return _GenerateRoughDraftXML; } }
    public static bool  HideControlCenterUser      { get { return _HideControlCenterUser; } }
    public static bool  ShowControlCenterPathNavigation { get { return _ShowControlCenterPathNavigation; } }
    public static bool IgnoreCheckpointPLRequired  { get { return _IgnoreCheckpointPLRequired; } }
    public static int ImageMemoryReset             { get { return _ImageMemoryReset; } }
    public static bool TranslationEndingIndicator  { get { return _TranslationEndingIndicator; } }
    public static bool TranslationPendingIndicator { get { return _TranslationPendingIndicator; } }
    public static bool TreatStandardAsFemaFlood    { get { return _TreatStandardAsFemaFlood; } }
    public static bool LogDatabase                 { get { return _LogDatabase; } }
    public static bool LogSQL                      { get { return _LogSQL; } }
    public static bool LogXVCalc                   { get { return _LogXVCalc; } }
    public static bool  ModifyPermanentReports     { get { return _ModifyPermanentReports; } }
    public static bool  NoEstUndos                 { get { return _NoEstUndos; } }
    public static bool  OpenCloseAll               { get { return _OpenCloseAll; } }
    public static bool ProjIntegrityTests          { get { return _ProjIntegrityTests; } }
    public static bool  SaveIteration              { get { return _SaveIteration; } }
    public static bool  SetAvail                   { get { return _SetAvail; } }
    public static bool  ShowDebugCompleteButton    { get { return _ShowDebugCompleteButton; } }
    public static bool  AlwaysGenPTReports         { get { return _AlwaysGenPTReports; } }
    public static bool  AllowLMTDebug              { get { return _AllowLMTDebug; } }
    public static bool  ShowDebugMenuInVal         { get { return _ShowDebugMenuInVal; } }
    public static double  ShowSQL                  { get { return _ShowSQL; } }
    public static bool  DumpReports                { get { return _DumpReports; } }
    public static bool  RemovePaymentTracker       { get { return _RemovePaymentTracker; } }
    public static bool  AllowQAAgentToRun          { get { return _AllowQAAgentToRun; } }
    
    public static bool  ShowUserTimeStamp          { get { return _ShowUserTimeStamp; } }
    public static bool  DownloadAllPriceLists      { get { return _DownloadAllPriceLists; } }
    public static bool TestingSnapShot             { get { return _TestingSnapShot; } }
    public static bool ShowLinIDs                  { get { return _ShowLinIDs; } }
    public static bool DisableAnalytics            { get { return _DisableAnalytics; } }
    public static bool SendAnalyticsImmediately    { get { return _SendAnalyticsImmediately; } }
    public static bool IsDebug                     { get { return IS_DEBUG; } }
    public static bool ShowPLInlineDeprec          { get { return _ShowPLInlineDeprec; } }

    public static bool AllowRoofImport             { get { return _AllowRoofImport; } }
    public static bool SketchDebugOption           { get { return _SketchDebugOption; } }
    public static bool ShowAerialRoofResults       { get { return _ShowAerialRoofResults; } }
    public static bool RoofSingleLevelIntersect    { get { return _RoofSingleLevelIntersect; } }
    public static bool RoofImportIgnorePrimitives  { get { return _RoofImportIgnorePrimitives; } }
    public static bool DontCreateRoofWalls         { get { return _DontCreateRoofWalls; } }
    public static bool DontFindRidgeToRidgeMeasurement { get { return _DontFindRidgeToRidgeMeasurement; } }
    public static bool AllowSketchRegressionTest   { get { return _AllowSketchRegressionTest; } }
    public static bool ShowSketchDebugMenu         { get { return _ShowSketchDebugMenu; } }


    /// <summary>
    /// Has the EventHandler signature so it can be called directly and also hooked to the registry
    /// change event; both arguments are ignored.
    /// </summary>
    public static void Initialize(object obj, EventArgs args)
    {
      try
      {
        // Starting from defaults on every run means a flag whose registry value was deleted
        // reverts instead of keeping its last value.
        ResetToDefaults();

        if (!Core.Sys.Registry.DoesRegistryPathExist(DEBUG_MODE_PATH))
          return;

        // Clearing first stops Add in LoadDefaults from throwing on names stored by an earlier
        // run.
        Defaults.Clear();
        LoadDefaults();
        // Non-critical flags are read before the CRC check, so they apply even when the CRC is
        // missing, stale or unparsable.
        TestNonCriticalFlags();

        string crcString = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, DEBUG_CRC_CHECK);
        // With no CRC value, the critical flags keep their defaults and IsInitialized stays false.
        if (crcString == null)
          return;

        // Built from the current local date as eight digits of month, day and year, so a stored
        // CRC matches on only one calendar day and must be rewritten to keep the critical flags
        // on.
        string buildDate = System.DateTime.Now.ToString("MMddyyyy");
        
        uint crcValue     = CRCClass.GetCRC(buildDate, 0);
        // A non-numeric value makes Convert.ToUInt32 throw; that exception and the mismatch
        // exception both end in the empty catch, so the critical flags stay at their defaults.
        if (System.Convert.ToUInt32(crcString) != crcValue)
          throw new Exception("Debugging CRC has expired.");

        // IsInitialized is set only after all critical reads finish; if one throws, it stays
        // false, and the fields read before the exception keep their registry values.
        TestCriticalFlags();
        IsInitialized = true;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Uses reflection over all static fields, public and private, and keeps those named with a
    /// leading underscore, so the constants, IS_DEBUG, IsInitialized and Defaults are left out, and
    /// any new underscore field appears here without further code.
    /// </summary>
    private static void LoadDefaults()
    {
      FieldInfo[] fields = typeof(DebugMode).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
      foreach (var field in fields)
      {
        if (field.Name.StartsWith("_"))
        {
          string name = field.Name;

          Defaults.Add(name, field.GetValue(null));
        }
      }
    }

    /// <summary>
    /// Reads the values that need no CRC; each GetRegValue call leaves its field unchanged when the
    /// value is missing or unparsable, so the reset defaults stand.
    /// </summary>
    private static void TestNonCriticalFlags()
    {
      GetRegValue(ref _AllowProfilesInXactRemodel,  "AllowProfilesInXactRemodel");
      GetRegValue(ref _AllowQAAgentToRun,           "AllowQAAgentToRun");
      GetRegValue(ref _AppLogLevel,                 "AppLogLevel");
      GetRegValue(ref _ApportionSCButton,           "ApportionSCButton");
      GetRegValue(ref _BuildMaster,                 "BuildMaster");
      GetRegValue(ref _CreateSystemSetupUpdate,     "CreateSystemSetupUpdate");
      GetRegValue(ref _DownloadAllPriceLists,       "DownloadAllPriceLists");
      GetRegValue(ref _HideControlCenterUser,       "HideControlCenterUser");
      GetRegValue(ref _ShowControlCenterPathNavigation, "ShowControlCenterPathNavigation");
      GetRegValue(ref _ImageMemoryReset,            "ImageMemoryReset");
      GetRegValue(ref _LogDatabase,                 "LogDatabase");
      GetRegValue(ref _LogSQL,                      "LogSQL");
      GetRegValue(ref _LogXVCalc,                   "LogXVCalc");
      GetRegValue(ref _NoEstUndos,                  "NoEstUndos");
      GetRegValue(ref _OpenCloseAll,                "OpenCloseAll");
      GetRegValue(ref _ProjIntegrityTests,          "ProjIntegrityTests");
      GetRegValue(ref _RoofImportIgnorePrimitives,  "RoofImportIgnorePrimitives");
      GetRegValue(ref _ShowLinIDs,                  "ShowLinIDs");
      GetRegValue(ref _DisableAnalytics,            "DisableAnalytics");
      GetRegValue(ref _SendAnalyticsImmediately,    "SendAnalyticsImmediately");
      GetRegValue(ref _ShowPLInlineDeprec,          "ShowPLInlineDeprec");
      GetRegValue(ref _ShowSQL,                     "ShowSQL");
      GetRegValue(ref _ShowUserTimeStamp,           "ShowUserTimeStamp");
      GetRegValue(ref _TranslationEndingIndicator,  "TranslationEndingIndicator");
      
      /* Get strings */
      _CodeVersionOverride = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, "CodeVersionOverride");

      string logPath = Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, "AppLogPath");
      // A logged path is accepted only if that directory already exists; otherwise the getter's
      // default path is used.
      if ((logPath != null) && System.IO.Directory.Exists(logPath))
        _AppLogPath = logPath;

      /* Load into the ResourceBase, which is where it really belongs */
      GetRegValue(ref _TranslationPendingIndicator, "TranslationPendingIndicator");
      ResourceBase.ShowTranslationPendingIndicator = _TranslationPendingIndicator;

      /* In case the registry has been tampered with, 
       *  this is set 'false' if the license is global.
       */
      if (BuildType.Product == BuildProductEnum.Global)
        _TranslationPendingIndicator = false;
    }

    public static int? FormCompatibilityVersionOverride { get { return _FormCompatibilityVersionOverride; } }

    /// <summary>
    /// Neither cached nor reset: every read queries the registry, needs no CRC, and gives false
    /// unless the value parses to a positive integer.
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

    // Named by Ixrerio.MP.Proj (041's login presenters: logging of the login settings and of every network
    // request, and the regional overrides easter egg); read like IsForcedOffline, on every access.
    public static bool LogLoginSettings
    {
      get
      {
        var value = false;
        GetRegValue(ref value, "LogLoginSettings");
        return value;
      }
    }

    /// <summary>
    /// Read fresh on every access; only a positive integer value gives true.
    /// </summary>
    public static bool ShouldLogAllRequests
    {
      get
      {
        var value = false;
        GetRegValue(ref value, "ShouldLogAllRequests");
        return value;
      }
    }

    /// <summary>
    /// Returns the stored string as is, including an empty one, or the empty string when the
    /// registry read gives null.
    /// </summary>
    public static string RegionalOverrides
    {
      get
      {
        var value = string.Empty;
        GetRegValue(ref value, "RegionalOverrides");
        return value;
      }
    }

    /// <summary>
    /// Reads the flags that Initialize applies only after the date CRC matched; a missing or
    /// unparsable value leaves the field as it is, as for the non-critical flags.
    /// </summary>
    private static void TestCriticalFlags()
    {
      GetRegValue(ref _FormCompatibilityVersionOverride, "FormCompatibilityVersionOverride");
      GetRegValue(ref _AllowSQLite,                   "AllowSQLite");
      GetRegValue(ref _AllowDB2,                      "AllowDB2");
      GetRegValue(ref _AllowOracle,                   "AllowOracle");
      GetRegValue(ref _AllowSketchRegressionTest,     "AllowSketchRegressionTest");
      GetRegValue(ref _AllowReconfigure,              "AllowReconfigure");
      GetRegValue(ref _AllowRoofImport,               "AllowRoofImport");
      GetRegValue(ref _ArchiveEstimate,               "ArchiveEstimate");
      GetRegValue(ref _ShowAerialRoofResults,         "ShowAerialRoofResults");
      GetRegValue(ref _AlwaysGenPTReports,            "AlwaysGenPTReports");
      GetRegValue(ref _AutoBackupOverride,            "AutoBackupOverride");
      GetRegValue(ref _ConnectionInterval,            "ConnectionInterval");
      GetRegValue(ref _DecryptOption,                 "DecryptOption");
      GetRegValue(ref _DisposeSafety,                 "DisposeSafety");
      GetRegValue(ref _DontCreateRoofWalls,           "DontCreateRoofWalls");
      GetRegValue(ref _DontFindRidgeToRidgeMeasurement, "DontFindRidgeToRidgeMeasurement");
      GetRegValue(ref _DumpReports,                   "DumpReports");
      GetRegValue(ref _DumpSmartObjects,              "DumpSmartObjects");
      GetRegValue(ref _EditVendorExclusions,          "EditVendorExclusions");
      GetRegValue(ref _ShowVendorExclusions,          "ShowVendorExclusions");
      GetRegValue(ref _ShowVendorTestOptions,         "ShowVendorTestOptions");
      GetRegValue(ref _EditFeatureFlags,              "EditFeatureFlags");
      GetRegValue(ref _ECSTest,                       "ECSTest");
      GetRegValue(ref _ForceSyncAllReports,           "ForceSyncAllReports");
      GetRegValue(ref _ForceProfileOnDataTransfer,    "ForceProfileOnDataTransfer");
      GetRegValue(ref _GCCollect,                     "GCCollect");
      GetRegValue(ref _GenerateRoughDraftXML,         "GenerateRoughDraftXML");
      GetRegValue(ref _IgnoreCheckpointPLRequired,    "IgnoreCheckpointPLRequired");
      GetRegValue(ref _ModifyPermanentReports,        "ModifyPermanentReports");
      GetRegValue(ref _RemovePaymentTracker,          "RemovePaymentTracker");
      GetRegValue(ref _RoofSingleLevelIntersect,      "RoofSingleLevelIntersect");
      GetRegValue(ref _SaveIteration,                 "SaveIteration");
      GetRegValue(ref _SetAvail,                      DebugMode.DEBUG_SET_AVAIL);
      GetRegValue(ref _ShowDebugCompleteButton,       "ShowDebugCompleteButton");
      GetRegValue(ref _ShowDebugMenuInVal,            "ShowDebugMenuInVal");
      GetRegValue(ref _AllowLMTDebug,                 "AllowLMTDebug");
      GetRegValue(ref _SketchDebugOption,             "SketchDebugOption");
      GetRegValue(ref _TestingSnapShot,               "TestingSnapShot");
      GetRegValue(ref _ShowSketchDebugMenu,           "ShowSketchDebugMenu");
      GetRegValue(ref _TreatStandardAsFemaFlood,      "TreatStandardAsFemaFlood");

      // BuildType and CompanyType are stored as integers and cast to their enums; the cast does
      // not check that the number names a defined member.
      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, "BuildType");
      int iBuildType;
      if (s != null && SysConvert.StringToInt(s, out iBuildType))
        _BuildType = (BuildProductEnum)iBuildType;

      s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, "CompanyType");
      // iBuildType is reused here to hold the company type integer.
      if (s != null && SysConvert.StringToInt(s, out iBuildType))
        _CompanyType = (CompanyTypeEnum)iBuildType;
    }

    /// <summary>
    /// Acts only when a CRC-gated BuildType value has set _BuildType; after a reset, or without a
    /// matching CRC, the field is Unknown and this returns without touching the product; Initialize
    /// never calls it.
    /// </summary>
    public static void SetBuildTypeIfOverwritten()
    {
      /* Build type is the unknown value. Do not adjust the original product. */
      if (_BuildType == BuildProductEnum.Unknown)
        return;

      /* The build type is being restricted to the global or EFlow version.
       *  The build type needs to be adjusted at the start of the program. 
       */
      BuildType.UtilityApplicationOverrideProduct(_BuildType);
    }

    /// <summary>
    /// Any integer above zero reads as true and zero or below as false, so "2" gives true and "-1"
    /// gives false; a missing or non-integer value leaves the field unchanged, which is why fields
    /// are reset first.
    /// </summary>
    private static void GetRegValue(ref bool value, string key)
    {
      int b;

      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, key);
      if (s != null && SysConvert.StringToInt(s, out b))
        value = (b > 0);
    }

    /// <summary>
    /// Assigns only when the registry string parses as an integer; otherwise the field keeps its
    /// current value.
    /// </summary>
    private static void GetRegValue(ref int value, string key)
    {
      int v;

      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, key);
      if (s != null && SysConvert.StringToInt(s, out v))
        value = v;
    }

    /// <summary>
    /// Unlike the other overloads, this uses int.TryParse and also skips empty strings, so a blank
    /// value leaves the field null.
    /// </summary>
    private static void GetRegValue(ref int? value, string key)
    {
      int v;

      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, key);
      if (!string.IsNullOrEmpty(s) && int.TryParse(s, out v))
        value = v;
    }

    /// <summary>
    /// Parses through SysConvert.StringToDouble; when that fails, the field is unchanged.
    /// </summary>
    private static void GetRegValue(ref double value, string key)
    {
      double v;

      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, key);
      if (s != null && SysConvert.StringToDouble(s, out v))
        value = v;
    }

    /// <summary>
    /// Takes any non-null string, including an empty one, so a blank registry value replaces a
    /// non-empty default.
    /// </summary>
    private static void GetRegValue(ref string value, string key)
    {
      string s = Core.Sys.Registry.GetRegistryValue(DEBUG_MODE_PATH, key);
      if (s != null)
        value = s;
    }

  }
}
