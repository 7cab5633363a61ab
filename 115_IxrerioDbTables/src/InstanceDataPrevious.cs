using System;
using System.Data;
using Core.Db.Database;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the instance_data table</summary>
  public class InstanceDataPrevious : SimpleInstanceTypeTable
  {
    #region Constants ----------------------------------------------------------------

    // Column indexes
    private const int colInstance = 0;
    /// <summary>
    /// These indexes must match the positions in the column array in GetLayout.
    /// </summary>
    private const int colType = 1;
    private const int colCode = 2;
    private const int colDesc = 3;
    private const int colData = 4;
    #endregion
    #region Constructor & Destructor -------------------------------------------------
    #endregion

    /// <summary>
    /// Type string values are stored in rows, so renaming one orphans existing data.
    /// </summary>
    public class TYPES
    {
      #region Types - these type strings must be the same in all instances of Ixrerio products, do not arbitrarily change any of these!

      /// <summary>Timer settings file name</summary>
      public const string TYPE_TIMER_SETTINGS = "TimerSettings";

      /// <summary>Temporary store last letter to contractor</summary>
      public const string TYPE_CONTACT_LETTER_RTF_TEMP = "ContactLetterRtfTemp";

      /// <summary>Narrative XREF section text</summary>
      public const string TYPE_NARRATIVE_SECTION_TEXT = "NarrativeSectionText";

      /// <summary>Backup properties, e.g. timestamp</summary>
      public const string TYPE_BACKUP_PROPERTIES = "BackupProperties";

      /// <summary>MIL download blocked key</summary>
      public const string TYPE_MIL_DOWNLOAD_BLOCKED = "MILDownloadBlocked";

      /// <summary>MIL Carrier Discounts key</summary>
      public const string TYPE_MIL_CARRIER_DISCOUNTS = "MILCarrierDiscounts";

      /// <summary>
      /// No summary exists for this type; it is still listed in AllTypes.
      /// </summary>
      public const string TYPE_TRANSLATION_DOCUMENT = "TranslationDocument";

      public const string TYPE_DATA_TRANSLATION_DOCUMENT = "DataTranslationDocument";

      /// <summary>Number of times various features were used</summary>
      public const string TYPE_USAGE_COUNTS = "UsageCounts";

      /// <summary>Inspection settings document</summary>
      public const string TYPE_INSPECTION_SETTINGS = "InspectionSettings";

      /// <summary>Saves the project filters</summary>
      public const string TYPE_PROJECT_FILTER = "ProjectFilters";

      /// <summary>70/11 Records major feature flags in first instance after (re)install to detect when the feature was added to a profile previously not having it</summary>
      public const string TYPE_ORIGINAL_FEATURE_FLAGS = "OriginalFeatureFlags";

      /// <summary>Mail time zones document</summary>
      public const string TYPE_POSTAL_TIME_ZONES = "PostalTimeZones";

      /// <summary>Remarks to be included in General loss doc</summary>
      public const string TYPE_GENERAL_LOSS_REMARKS = "GLRemarks";

      /// <summary>XactNet Project ID</summary>
      public const string TYPE_XACTNET_CONNECT_ID = "XactNetConnectID";

      /// <summary>XCNet upgrade - the original instance folder path where the instance was copied from</summary>
      public const string TYPE_DATA_COPIED_FROM = "CopiedDataFrom";

      /// <summary>76/1 Optional instance-specific settings</summary>
      public const string TYPE_INSTANCE_SETTINGS = "InstanceSettings";

      /// <summary>77/1 XCComponent options</summary>
      public const string TYPE_XC_OPTIONS = "XCOptions";

      /// <summary>TagData</summary>
      public const string TYPE_TAG_DATA = "TagData";

      /// <summary>XCS Number of schedulable days setting</summary>
      public const string TYPE_SCHEDULABLE_DAYS = "SchedulableDays";

      /// <summary>XCS InappropriateWords module</summary>
      public const string TYPE_INAPPROPRIATE_WORDS = "InappropriateWords";

      /// <summary>XCS Resources Hidden on Users Schedule, Document</summary>
      public const string TYPE_SCHEDULABLE_RESOURCES = "SchedulableResources";

      /// <summary>XCS Hidden schedules for users, TransmittingPath (source id), ArchiveChildFolders (checked) </summary>
      public const string TYPE_HIDDEN_SCHEDULES = "HiddenSchedules";

      /// <summary>XCS Schdeules document</summary>
      public const string TYPE_SCHEDULE = "Schedule";

      /// <summary>XCS Schdeule Phases document</summary>
      public const string TYPE_SCHEDULE_PHASES = "SchedulePhases";

      /// <summary>XCS Schdeule Tasks document</summary>
      public const string TYPE_SCHEDULE_TASKS = "ScheduleTasks";

      /// <summary>XCS Schdeule Template document</summary>
      public const string TYPE_SCHEDULE_TEMPLATE = "ScheduleTemplate";

      /// <summary>XCS Recycle Bin document</summary>
      public const string TYPE_RECYCLE_BIN = "RecycleBin";

      /// <summary>CurrencyInfo document</summary>
      public const string TYPE_CURRENCY_INFO = "CurrencyInfo";

      /// <summary>Archive Settings</summary>
      public const string TYPE_ARCHIVE_SETTINGS = "ArchiveSettings";

      /// <summary>XV 4.1.0 - Type to save last works stored zip code file type (ended up being 4.0.11)</summary>
      public const string TYPE_ZIP_CODE_XV = "ZipCodeXV";

      /// <summary>XE - Type to save last works stored zip code file type (ended up being 4.0.11)</summary>
      public const string TYPE_ZIP_CODE_XE = "ZipCodeXE";

      /// <summary>XE - Type to save Help path when using another language build</summary>
      public const string TYPE_ALTERNATE_HELP_PATH = "AlternateHelpPath";

      /// <summary>XE/CxAPI - type to save claim profile settings</summary>
      public const string TYPE_PROFILE_SETTINGS = "ProfileSettings";

      /// <summary>XE - type to save the current Roof Measurement Xactnet address in XE</summary>
      public const string TYPE_ROOF_MEASUREMENT_XN_ADDR = "RoofMeasurementXNAddr";

      /// <summary>XE - type to save QueueRoute rules XML document</summary>
      public const string TYPE_QR_RULES = "QRRules";

      /// <summary>XE - type to hold an IH Exception doc for constructing the UI.</summary>
      public const string TYPE_IH_EXCEPTION = "IHException";

      /// <summary>XE/Rec - type to save on-line underwriting checklists for claims</summary>
      public const string TYPE_UNDERWRITING_CHECKLIST = "UnderwritingChecklist";

      /// <summary>XE - type to store temporary resource slot DTO</summary>
      public const string TYPE_TEMPORARY_SLOT = "TemporarySlot";
      /// <summary>XE - Type to save last version of data</summary>
      public const string TYPE_DATA_VERSION  = "DataVersion";

      /// <summary>URL for aerial sketch info</summary>
      public const string TYPE_AERIAL_SKETCH_INFO_URL = "AerialSketchInfoUrl";

      /// <summary>Netaddress group information - see the Ixrerio.Busi.PL.netaddress class</summary>
      public const string TYPE_NET_ADDRESS_GROUP = "NetAddressGroup";
      /// <summary>XE - Type to Transient ECS Download information</summary>
      public const string TYPE_ECS_DOWNLOAD = "ECSDownload";

      /// <summary>XCMIL Update Control (since 10.1.0.0)</summary>
      public const string TYPE_XCMIL_UPDATE_CONTROL = "XCMilUpdateControl";
      #endregion

      /// <summary>
      /// Lazily built; a race only builds equal arrays twice.
      /// </summary>
      private static string[]? _allTypes;
      [NotNull]
      public static string[] AllTypes
      {
        get
        {
          var localAllTypes = _allTypes;
          if (localAllTypes == null)
          {
            // Must list every TYPE_ constant, since this is the allowed type list passed to the
            // base table.
            localAllTypes = new[]
              {
                TYPE_TIMER_SETTINGS,
                TYPE_CONTACT_LETTER_RTF_TEMP,
                TYPE_NARRATIVE_SECTION_TEXT,
                TYPE_BACKUP_PROPERTIES,
                TYPE_MIL_DOWNLOAD_BLOCKED,
                TYPE_MIL_CARRIER_DISCOUNTS,
                TYPE_TRANSLATION_DOCUMENT,
                TYPE_USAGE_COUNTS,
                TYPE_PROJECT_FILTER,
                TYPE_ORIGINAL_FEATURE_FLAGS,
                TYPE_POSTAL_TIME_ZONES,
                TYPE_GENERAL_LOSS_REMARKS,
                TYPE_XACTNET_CONNECT_ID,
                TYPE_DATA_COPIED_FROM,
                TYPE_INSTANCE_SETTINGS,
                TYPE_XC_OPTIONS,
                TYPE_TAG_DATA,
                TYPE_SCHEDULABLE_DAYS,
                TYPE_INAPPROPRIATE_WORDS,
                TYPE_SCHEDULABLE_RESOURCES,
                TYPE_HIDDEN_SCHEDULES,
                TYPE_SCHEDULE,
                TYPE_SCHEDULE_PHASES,
                TYPE_SCHEDULE_TASKS,
                TYPE_SCHEDULE_TEMPLATE,
                TYPE_CURRENCY_INFO,
                TYPE_ARCHIVE_SETTINGS,
                TYPE_ZIP_CODE_XV,
                TYPE_ZIP_CODE_XE,
                TYPE_DATA_TRANSLATION_DOCUMENT,
                TYPE_INSPECTION_SETTINGS,
                TYPE_RECYCLE_BIN,
                TYPE_ALTERNATE_HELP_PATH,
                TYPE_PROFILE_SETTINGS,
                TYPE_ROOF_MEASUREMENT_XN_ADDR,
                TYPE_QR_RULES,
                TYPE_IH_EXCEPTION,
                TYPE_UNDERWRITING_CHECKLIST,
                TYPE_TEMPORARY_SLOT,
                TYPE_DATA_VERSION,
                TYPE_AERIAL_SKETCH_INFO_URL,
                TYPE_NET_ADDRESS_GROUP,
                TYPE_ECS_DOWNLOAD,
                TYPE_XCMIL_UPDATE_CONTROL,
              };
            _allTypes = localAllTypes;
          }
          return localAllTypes;
        }
      }
    }
    #region Public Properties and Methods --------------------------------------------

    [NotNull]
    internal static TableLayout GetLayout()
    {
      // Data blobs are compressed and capped at 2097152 bytes (2 MiB), much smaller than the
      // global_data limit.
      var c = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),                             // 0
          new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Upper), // 1
          new Column("code", Column.DataTypeEnum.String, false, 64, 0),                                   // 2
          new Column("description", Column.DataTypeEnum.String, true, 256, 0),                            // 3
          Column.BlobColumn("data", true, 2097152, ".zip", true),                                       // 4
        };

      // Unique key is (instance, type, code); Exists and Get rely on it to return at most one row.
      var indexCols = new[] {c[colInstance], c[colType], c[colCode],};

      const int found = 0;
      var indexes = new[] {new Index("i" + found, indexCols, true, true)};

      return new TableLayout("instance_data", c, indexes);
    }

    /// <summary>Returns WhereConditions with instance, type and, if code is not null, code</summary>
    [NotNull]
    protected WhereConditions GetWhereConditions([NotNull] string type, [CanBeNull] string code)
    {
      // Fails fast because the type condition is required for every lookup.
      if (type == null)
       throw new Exception("May not pass null for type");
      // Filters on Instance directly rather than through GetFilterConditions, so the Types
      // restriction is not applied.
      var where = new WhereConditions(new WhereCondition(colInstance, Instance));
      where.And(new WhereCondition(colType, type));
      // A null code matches all codes of the type; an empty string matches only rows whose code is
      // empty.
      if (code != null)
        where.And(new WhereCondition(colCode, code));
      return where;
    }

    internal InstanceDataPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database, TYPES.AllTypes)
    {
    }

    /// <summary>Gets one InstanceData XactDoc, returns false on error</summary>
    private bool GetDocFromDataRow([NotNull] DataRow row, out XactDoc? doc)
    {
      // A corrupted blob gives a null doc, but the decompression result is still returned
      // unchanged.
      doc = new XactDoc();
      var result = GetDecompressedDocFromRow(colData, row, doc, out var corrupted);
      if (corrupted)
        doc = null;
      return result;
    }

    /// <summary>Returns true if row exists defined by type and code (code is optional)</summary>
    private bool Exists([NotNull] string type, [CanBeNull] string? code)
    {
      // Count stops at 1, which is enough for an existence test.
      return Count(GetWhereConditions(type, code), 1) > 0;
    }
    #endregion  // public
    #region Internal Methods --------------------------------------------------------

    /// <summary>Get instance_data, returns false on error or if not found and resets doc</summary>
    internal bool Get([NotNull] string type, out XactDoc? doc)
    {
      // The single-argument form always uses an empty code, matching the rows written by the
      // three-argument AddOrUpdate.
      return Get(type, "", out string? _, out doc);
    }

    /// <summary>Get instance_data, returns false on error or if not found and resets doc</summary>
    private bool Get([NotNull] string type, [NotNull] string code, out string? desc, out XactDoc? doc)
    {
      // Outputs are cleared first so every failure path leaves them null.
      desc = null;
      doc = null;
      int[] cols =       {colDesc, colData};
      bool result = false;
      // Only the first row is read; the unique key allows at most one for a type and code.
      if (GetDataRows(cols, GetWhereConditions(type, code), null, out DataRowCollection dataRows) && dataRows.Count > 0)
      {
        DataRow dataRow = dataRows[0];
        if (dataRow != null)
        {
          desc = GetColumnAsString(colDesc, dataRow);
          result = GetDocFromDataRow(dataRow, out doc);
        }
      }
      // Ensures a failed decode returns no partial document.
      if (!result)
        doc = null;
      return result;
    }

    /// <summary>Add instance_data, returns false on error</summary>
    internal bool Add([NotNull] string type, [NotNull] string code, [CanBeNull] string? desc, [CanBeNull] XactDoc? doc)
    {
      // Compress doc if not null
      if (!CompressDoc(doc, colData, out var zipData))
        return false;

      // Adding a duplicate instance, type and code breaks the unique index, so callers use
      // AddOrUpdate when unsure.
      var values = new[]
        {
          new ColumnValue(colInstance, Instance),
          new ColumnValue(colType, type),
          new ColumnValue(colCode, code),
          new ColumnValue(colDesc, desc),
          new ColumnValue(colData, zipData),
        };
      // Insert errors are reported as false.
      return Insert(values);
    }

    /// <summary>Updates instance_data, returns false on error</summary>
    private bool Update([NotNull] string type, [NotNull] string code, [CanBeNull] string? desc, [CanBeNull] XactDoc? doc)
    {
      // Compress doc if not null
      if (!CompressDoc(doc, colData, out var zipData))
        return false;

      // Only description and data change; the key columns stay as they are.
      var values = new[] {new ColumnValue(colDesc, desc), new ColumnValue(colData, zipData),};
      // Returns false when no row matched, so updating a missing row counts as a failure.
      return Update(values, GetWhereConditions(type, code)) > 0;
    }

    /// <summary>Adds or updates instance_data, returns false on error - if exists is null, tests to see if type/code already exists</summary>
    internal bool AddOrUpdate(bool? exists, [NotNull] string type, [NotNull] string code, [CanBeNull] string? desc, [CanBeNull] XactDoc? doc)
    {
      // A caller that already knows the row exists can pass true or false to skip the extra Count
      // query.
      if (!exists.HasValue)
        exists = Exists(type, code);
      // Check then write is not atomic; a row inserted in between makes Add fail on the unique
      // index.
      return exists.Value ? Update(type, code, desc, doc) : Add(type, code, desc, doc);
    }

    /// <summary>Adds or updates instance_data, returns false on error - if exists is null, tests to see if type already exists</summary>
    internal bool AddOrUpdate(bool? exists, [NotNull] string type, [CanBeNull] XactDoc? doc)
    {
      // Uses an empty code and an empty, not null, description.
      return AddOrUpdate(exists, type, "", "", doc);
    }
    #endregion
  }
}
