/*
 * Maps the profile_data table of the previous database, whose rows are keyed by instance, profile,
 * type string and code, and moves some of that data elsewhere during layout upgrades. TYPES builds
 * the list of known type strings that the constructor passes to SimpleProfileTypeTable for
 * filtering. UpdateLayout sends versions 9, 12 and 16 to three data moves. Label colors go into
 * estimate records through PreviousDatabase.Estimates, and system settings and ECSDownload rows go
 * into InstanceData. The instance settings moves switch the shared InstanceData object between
 * instances and always restore its original instance afterwards.
 */
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
  public class ProfileDataPrevious : SimpleProfileTypeTable
  {
    #region Public Constants

    /// <summary>
    /// Type strings stored in the type column, which is 32 characters wide, so a new value must fit
    /// in that width.
    /// </summary>
    public class TYPES
    {
      #region Public Constants

      public const string TYPE_FREQUENTLY_USED = "FrequentlyUsed";
      public const string TYPE_MB_SETUP = "MBSetup";
      public const string TYPE_QB_SETUP = "QBSetup";
      public const string TYPE_THIRD_PARTY_SETTINGS = "3rdPartySettings";
      public const string TYPE_PROJECT_DEFAULTS = "ProjDefaults";
      public const string TYPE_PERMITS_FEES_DEFAULTS = "PermitsFeesDefaults";
      public const string TYPE_WORK_ORDER_JOB_NOTE = "WOJobNote";
      public const string TYPE_WORK_ORDER_CAT_NOTE = "WOCatNote";
      public const string TYPE_WORK_ORDER_ROOM_NOTE = "WORoomNote";
      public const string TYPE_SKETCH_OPTIONS = "SketchOptions";
      public const string TYPE_XT_SETTINGS = "XTSettings";
      public const string TYPE_SYSTEM_SETTINGS = "SystemSettings";
      public const string TYPE_TYPE_OF_LOSS = "TypeOfLoss";
      public const string TYPE_REFERRAL = "Referral";
      public const string TYPE_ONLINE_SEARCH = "OnlineSearch";
      public const string TYPE_ADJUSTER_FEE_SCHED = "AdjusterFeeSchedule";
      public const string TYPE_RISK_CATEGORIES = "RiskCategories";
      public const string TYPE_FEE_INFORMATION_PDF = "FeeInformationPDF";
      public const string TYPE_ADDONS_DEFINITION_PDF = "AddOnsDefinitionPDF";
      public const string TYPE_REFERRAL_FILTER = "ReferralFilter";
      public const string TYPE_REPORT_MACRO = "ReportMacro";
      public const string TYPE_ATTACHED_DOCUMENT = "AttachedDocument";
      public const string TYPE_CUSTOM_DOCUMENT = "CustomDocument";
      private const string CUSTOM_DOCUMENT = "CustomDocument";
      public const string TYPE_ADJUSTER_FEE_SCHED_INFO = "AdjusterFeeScheduleInfo";
      public const string TYPE_PRICING_TASK = "PricingTask";
      public const string TYPE_RETURNED_PRICING_TASK = "ReturnedPricingTask";
      public const string TYPE_UPDATED_PRICING_TASK = "UpdatedPricingTask";
      public const string TYPE_DISCOUNTED_ITEMS = "DiscountedItems";
      public const string TYPE_REGION_SETTINGS = "RegionSettings";
      public const string TYPE_DEFAULT_GROUP_SIZES = "DefaultGroupSizes";
      public const string TYPE_JEWELRY_REFERRAL = "JewelryReferral";
      public const string TYPE_UNDERWRITING_CHECKLIST = "UnderwritingChecklist";
      public const string TYPE_SIGNATURE_TEXT = "SignatureText";
      public const string TYPE_PRICE_ADJUSTMENTS = "PriceAdjustments";
      public const string TYPE_ROOFING_FACTORS = "RoofingFactors";

      #endregion

      #region Private Fields

      /// <summary>
      /// Cache for AllTypes, filled on the first read and then reused.
      /// </summary>
      private static string[] _allTypes;

      #endregion

      #region Public Properties

      [NotNull]
      public static string[] AllTypes
      {
        get
        {
          // Built only once, so the product and country set read below are fixed by the first
          // call.
          if (_allTypes == null)
          {
            var buildTypes = new List<string>();
            buildTypes.AddRange(new[] { 
              TYPE_FREQUENTLY_USED, 
              TYPE_MB_SETUP, 
              TYPE_QB_SETUP, 
              TYPE_THIRD_PARTY_SETTINGS, 
              TYPE_PROJECT_DEFAULTS, 
              TYPE_PERMITS_FEES_DEFAULTS, 
              TYPE_WORK_ORDER_JOB_NOTE, 
              TYPE_WORK_ORDER_CAT_NOTE, 
              TYPE_WORK_ORDER_ROOM_NOTE, 
              TYPE_SKETCH_OPTIONS, 
              TYPE_XT_SETTINGS, 
              TYPE_SYSTEM_SETTINGS, 
              TYPE_TYPE_OF_LOSS, 
              TYPE_REFERRAL, 
              TYPE_ONLINE_SEARCH, 
              TYPE_ADJUSTER_FEE_SCHED, 
              TYPE_RISK_CATEGORIES, 
              TYPE_FEE_INFORMATION_PDF, 
              TYPE_ADDONS_DEFINITION_PDF, 
              TYPE_REFERRAL_FILTER, 
              TYPE_REPORT_MACRO, 
              TYPE_ATTACHED_DOCUMENT, 
              CUSTOM_DOCUMENT,
              TYPE_PRICING_TASK,
              TYPE_RETURNED_PRICING_TASK,
              TYPE_UPDATED_PRICING_TASK,
              TYPE_DISCOUNTED_ITEMS,
              TYPE_REGION_SETTINGS,
              TYPE_DEFAULT_GROUP_SIZES,
              TYPE_JEWELRY_REFERRAL,
              TYPE_UNDERWRITING_CHECKLIST,
              TYPE_SIGNATURE_TEXT,
              TYPE_PRICE_ADJUSTMENTS,
              TYPE_ROOFING_FACTORS });
            // With an empty suffix, GetCustomDocType returns the CUSTOM_DOCUMENT value itself.
            buildTypes.Add(GetCustomDocType(string.Empty));
            // The UnitecPricing product uses the Global country set; every other product uses
            // USACAN.
            var format = BuildType.Product == BuildProductEnum.UnitecPricing
                           ? CountryProductType.Global
                           : CountryProductType.USACAN;
            var countries = State.GetCountries(format);
            foreach (var countryType in countries.Keys)
            {
              var country = countries[countryType];
              foreach (var state in country.Keys)
              {
                // Adds one custom document type for each state, using the country code followed by
                // the state. For example, a country code AB and a state CD give
                // "CustomDocumentabcd".
                buildTypes.Add(GetCustomDocType(CountryCode.GetCode(countryType) + state));
              }
            }
            _allTypes = buildTypes.ToArray();
          }

          // The fallback keeps the NotNull contract if the cache is still null.
          return _allTypes ?? new string[0];
        }
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Lowercases the suffix before appending it. With the 14-character prefix, a suffix longer
      /// than 18 characters would not fit the 32-character type column.
      /// </summary>
      private static string GetCustomDocType(string state) { return string.Format("{0}{1}", CUSTOM_DOCUMENT, state.ToLower()); }

      #endregion
    }

    #endregion

    #region Private Constants

    /// <summary>
    /// Positions in the column array built by GetLayout.
    /// </summary>
    private const int colInstance = 0;
    private const int colProfile = 1;
    private const int colType = 2;
    private const int colCode = 3;
    private const int colDesc = 4;
    private const int colData = 5;

    #endregion

    #region Private Fields

    [NotNull]
    private PreviousDatabase _previousDatabase;

    #endregion

    #region Interface

    #region Public Static Methods

    [NotNull]
    internal static TableLayout GetLayout()
    {
      Column[] columns = new[]
                         {
                           new Column("instance", Column.DataTypeEnum.Integer, false),
                           new Column("profile", Column.DataTypeEnum.String, false,
                             2, 0, true, true, null, StringCaseEnum.Upper),
                           new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Unknown),
                           new Column("code", Column.DataTypeEnum.String, false, 64),
                           new Column("description", Column.DataTypeEnum.String, true, 256),
                           Column.BlobColumn("data", true, 1048576, "", false)
                         };
      // Rows are unique per instance, profile, type and code under i0, and the move methods delete
      // or look up rows by these same four values.
      var index0Columns = new[] { columns[colInstance], columns[colProfile], columns[colType], columns[colCode] };
      Index[] indexes = new[]
                        {
                          new Index("i0", index0Columns, true, true)
                        };
      return new TableLayout("profile_data", columns, indexes);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Reading TYPES.AllTypes here builds the type cache on first construction.
    /// </summary>
    internal ProfileDataPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database, TYPES.AllTypes)
    {
      _previousDatabase = database;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Every case here is a data move and runs only when updateData is set; updateLayout has no
    /// effect. A failed move reports a fixed resource message, not a reason from the move itself.
    /// </summary>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      reason = null;

      switch (layoutVersion)
      {
        case 9:
          if ((updateData) && (!MoveLabelColorIntoEstimate()))
          {
            reason = Ixrerio.Data.Res.RS.COULD_NOT_MOVE_LABEL_COLOR;
            return false;
          }
          break;
        case 12:
          if ((updateData) && (!MoveSystemSettingsToInstanceSettings()))
          {
            reason = Ixrerio.Data.Res.RS.COULD_NOT_MOVE_PROFILE_DATA;
            return false;
          }
          break;
        case 16:
          if ((updateData) && (!MoveECSDownloadToInstanceData()))
          {
            reason = Ixrerio.Data.Res.RS.COULD_NOT_MOVE_PROFILE_DATA;
            return false;
          }
          break;
      }

      return true;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Reads EstimateColorLabel rows from every instance, not just the current one. It writes each
    /// parsed color into the matching estimate and deletes the profile_data row once the estimate
    /// is handled. A row whose description parses to None is deleted without touching any estimate.
    /// A row with a null profile or code is kept and not counted as an error. Rows that fail stay
    /// in the table, and the method returns false.
    /// </summary>
    private bool MoveLabelColorIntoEstimate()
    {
      const string type = "EstimateColorLabel";
      int[] cols = new[] { colInstance, colProfile, colCode, colDesc };

      var conds = new WhereConditions(new WhereCondition(colType, type));

      DataRowCollection rows;
      if (!GetDataRows(cols, conds, null, out rows))
      {
        return false;
      }

      int errorCount = 0;

      EstimatesPrevious estimatesPrevious = _previousDatabase.Estimates;

      foreach (DataRow row in rows)
      {
        int inst = GetColumnAsInteger(colInstance, row);
        string profile = GetColumnAsString(colProfile, row);
        string estCode = GetColumnAsString(colCode, row);
        string colorDesc = GetColumnAsString(colDesc, row);

        var color = LabelColor.StringToColorEnum(colorDesc);
        var updatedRec = true;
        if (color != LabelColor.ColorEnum.None)
        {
          if (profile == null || estCode == null)
          {
            continue;
          }
          EstimateRecord estRec;
          if (estimatesPrevious.Get(inst, profile, estCode, out estRec))
          {
            estRec.LabelColor = color;
            updatedRec = estimatesPrevious.UpdateRec(inst, profile, estCode, estRec);
          }
          else
          {
            // A missing estimate counts as handled only if Exists also reports it absent. If Get
            // fails for an estimate that exists, this yields an error and the row is kept.
            updatedRec = !estimatesPrevious.Exists(inst, profile, estCode);
          }
        }

        if (!updatedRec)
        {
          errorCount++;
        }
        else
        {
          // conds is replaced here, which is fine because the rows were already read; the new
          // conditions match exactly the row that was just processed.
          conds = new WhereConditions(new WhereCondition(colInstance, inst));
          conds.And(new WhereCondition(colProfile, profile));
          conds.And(new WhereCondition(colType, type));
          conds.And(new WhereCondition(colCode, estCode));
          Delete(conds);
        }
      }

      return errorCount == 0;
    }

    /// <summary>
    /// Copies the old fields of each SystemSettings document into the InstanceSettings document of
    /// the row's instance. Rows whose data cannot be read count as errors, and rows that report
    /// duplicateID are skipped. Source rows are left in the table. The upload intervals are
    /// gathered first and written in a second pass, one per instance.
    /// </summary>
    private bool MoveSystemSettingsToInstanceSettings()
    {
      int[] cols = new[] { colInstance, colProfile, colData };

      var conds = new WhereConditions(new WhereCondition(colType,
        ProfileDataTypes.Map.GetString(ProfileDataTypeEnum.SystemSettings)));

      DataRowCollection rows;
      if (!GetDataRows(cols, conds, null, out rows))
      {
        return false;
      }

      int errorCount = 0;
      // Maps each instance to the distinct positive upload intervals found in its rows.
      var profileUploadTimeMap = new Dictionary<int, SysSortedList<int>>();

      var instanceData = _previousDatabase.InstanceData;
      int saveInst = instanceData.Instance;
      try
      {
        foreach (DataRow row in rows)
        {
          var sysSettings = new SystemSettingsDoc();
          bool gotData = GetDecompressedDocFromRow(colData, row, sysSettings, out var duplicateID);
          if (!gotData)
          {
            errorCount++;
          }
          else if (!duplicateID)
          {
            // Despite the name profileType, this holds the row's instance value.
            var profileType = GetColumnAsInteger(colInstance, row);
            var profile = GetColumnAsString(colProfile, row);
            // Only rows with the literal profile "2T" have their wait and send settings copied;
            // upload intervals below are gathered for every profile.
            if (profile == "2T")
            {
              instanceData.Instance = profileType;
              bool found;
              XactDoc instSettingsFile;
              found = instanceData.Get("InstanceSettings", out instSettingsFile);
              var instSettings = new InstanceSettingsDoc();
              // The existing settings are cloned first so that fields not set here keep their
              // values. found tells AddOrUpdate whether to update or insert.
              if ((found) && (null != instSettingsFile))
              {
                instSettings.CloneReferenceFrom(instSettingsFile);
              }
              instSettings.BackupPLWait = sysSettings.OldBackupPLWait;
              instSettings.DelArchiveWait = sysSettings.OldDelArchiveWait;
              instSettings.EstArchiveWait = sysSettings.OldEstArchiveWait;
              instSettings.ValArchiveWait = sysSettings.OldValArchiveWait;
              instSettings.SendOnComplete = sysSettings.OldSendOnComplete;
              bool added = instanceData.AddOrUpdate(found, "InstanceSettings", instSettings);
              if (!added)
              {
                errorCount++;
              }
            }
            var uploadTime = sysSettings.OldUploadTimeInterval;
            // Zero or negative intervals are ignored. AddIfNotExists stores each value once, so
            // rows with 30, 15 and 30 give two entries for that instance.
            if (uploadTime > 0)
            {
              if (!profileUploadTimeMap.TryGetValue(profileType, out SysSortedList<int> uploadTimes))
              {
                uploadTimes = new SysSortedList<int>();
                profileUploadTimeMap.Add(profileType, uploadTimes);
              }
              uploadTimes.AddIfNotExists(uploadTime);
            }
          }
        }

        foreach (KeyValuePair<int, SysSortedList<int>> pair in profileUploadTimeMap)
        {
          instanceData.Instance = pair.Key;
          bool found = instanceData.Get("InstanceSettings", out XactDoc instSettingsFile);
          var instSettings = new InstanceSettingsDoc();
          if ((found) && (null != instSettingsFile))
          {
            instSettings.CloneReferenceFrom(instSettingsFile);
          }
          // Only the first element of the instance's list is written, even when several distinct
          // intervals were collected.
          instSettings.UploadTimeInterval = pair.Value[0];
          bool added = instanceData.AddOrUpdate(found, "InstanceSettings", instSettings);
          if (!added)
          {
            errorCount++;
          }
        }
      }
      finally
      {
        // Puts back the instance that InstanceData had on entry, even if an exception is thrown,
        // because callers share that object.
        instanceData.Instance = saveInst;
      }

      return errorCount == 0;
    }

    /// <summary>
    /// Copies ECSDownload rows with the literal profile "2T" and an empty code into InstanceData
    /// under the same type, code and description, for the row's instance. Other rows are skipped,
    /// and none are deleted. A row that fails to copy counts as an error, and the method then
    /// returns false.
    /// </summary>
    private bool MoveECSDownloadToInstanceData()
    {
      const string type = "ECSDownload";
      int[] cols = new[] {colInstance, colProfile, colCode, colDesc};

      var conds = new WhereConditions(new WhereCondition(colType, type));

      DataRowCollection rows;
      if (!GetDataRows(cols, conds, null, out rows))
      {
        return false;
      }

      int errorCount = 0;

      var instanceData = _previousDatabase.InstanceData;
      var saveInst = instanceData.Instance;
      try
      {
        foreach (DataRow row in rows)
        {
          var profile = GetColumnAsString(colProfile, row);
          if (profile != "2T")
          {
            continue;
          }

          var code = GetColumnAsString(colCode, row);

          // A null code and a non-empty code are both skipped, so only a code of exactly "" is
          // moved.
          if (code == null || code.Length != 0)
          {
            continue;
          }

          // ReSharper disable once PossibleNullReferenceException
          var desc = GetColumnAsString(colDesc, row);
          var profileType = GetColumnAsInteger(colInstance, row);

          instanceData.Instance = profileType;
          bool added = instanceData.AddOrUpdate(null, type, code, desc, null);
          if (!added)
          {
            errorCount++;
          }
        }
      }
      finally
      {
        instanceData.Instance = saveInst;
      }

      return errorCount == 0;
    }

    #endregion

    #endregion
  }
}
