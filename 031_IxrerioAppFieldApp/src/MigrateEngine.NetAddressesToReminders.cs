/*
 * Copies rows from older database tables into the new tables for net address groups, PCAs, policy
 * forms, price list filters, price lists, process activities, processes, profile data, profile
 * lists, regions and reminders. Each method looks up its source table and returns true at once if
 * there is none, casts the target table, collects the keys already in the target, and then walks
 * the source rows one at a time. For each row it decides whether to skip, builds or loads the
 * record or document, and adds it, updating instead when the add fails and the key already
 * existed. Every processed row, skipped or failed, goes to FinishOne with its key, flags and
 * reason. Each method's result is whether the shared stats object shows no failures.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Db.Tables;
using Core.Busi;
using Core.Data;
using Core.Data.Enums;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.Data.Res;
using Core.Db.Tables;

using Button = System.Windows.Forms.Button;

#endregion

//---------------------------------------------------------------------------

namespace Ixrerio.App.FieldApp
  {
  //---------------------------------------------------------------------------
  public partial class MigrateEngine : System.IDisposable
    {
    //---------------------------------------------------------------------------
    //
    // Public Methods
    //
    //---------------------------------------------------------------------------
    #region Public Methods

    //---------------------------------------------------------------------------

    #endregion

    //---------------------------------------------------------------------------
    //
    // Private Methods
    //
    //---------------------------------------------------------------------------
    #region Private Methods

    //---------------------------------------------------------------------------
    //
    // MigrateNetAddressGroups
    //
    //---------------------------------------------------------------------------
    private bool MigrateNetAddressGroups([NotNull] MigrateParams migrateParams,
                                         [NotNull] MigrateStats stats)
      {
      // A missing source table means there is nothing to migrate, so the method reports success
      // without touching the target or the stats.
      var srcTable = (NetAddressGroupsPrevious)GetSimpleTable(MigrateTableEnum.NetAddressGroups, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
         }

      var dstTable = (IInstanceData)GetTargetTable(MigrateTableEnum.NetAddressGroups, migrateParams.NewTables, false);

      // The second argument is the number of key parts, and it matches the single name later
      // passed to Contains.
      ExistingKeys existingKeys = GetExistingKeys(dstTable, 1);
      
      DataRowCollection rows;
      // When GetDataRows returns false the loop is skipped and the result depends only on failures
      // already in stats.
      if (srcTable.GetDataRows(out rows))
        {
        int count = rows.Count;
        for (int rowIndex = 0; rowIndex < count; rowIndex++)
          {
          // These per-row values start out as "not done, not skipped, no reason" so that any path
          // that leaves them untouched reaches FinishOne as a plain failure.
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          // A null row is passed over without calling FinishOne, so it shows up in the stats
          // neither as a success nor as a failure.
          if (row == null)
            {
            continue;
            }
          
          // The name is trimmed so that a stored value such as "Group A " matches the existing key
          // "Group A".
          string name = IDbUtils.ColumnAsString(row, "name").Trim();
          try
            {
            // Skipping is turned on by the engine's own _params field and not by the migrateParams
            // argument.
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(name);
              }

            if (!skipped)
              {
              var doc = new NetAddressGroupDoc();
            	byte[] bytes = IDbUtils.ColumnAsBlob(row, "data");
             	// The row's blob is loaded as a document, and on failure the document's own error
             	// message becomes the reason given to FinishOne.
             	success = doc.Load(bytes, true);
              if (!success)
                {
                failureReason = doc.LastErrorMsg;
                }

              if (success)
                {
                // The record is written under the name and description taken from the loaded
                // document, not under the trimmed row name that was used for the skip check.
                success = dstTable.AddOrUpdate(null, InstanceDataType.NetAddressGroup, doc.Name, doc.Description, doc);
                }
              }
            }
          catch (Exception excp)
            {
            // The catch wraps everything from the skip check to the write, so an exception on one
            // row is recorded as that row's failure and the loop moves on to the next row.
            failureReason = excp.Message;
            success = false;
            }

          // FinishOne is called for every non-null row whether it succeeded, failed or was
          // skipped, and it is the only place the outcome is reported.
          FinishOne(name, success, skipped, stats, failureReason, migrateParams);
          }
        }

      // Because stats is passed in, failures counted before this call also make the result false.
      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigratePCAs
    //
    //---------------------------------------------------------------------------
    private bool MigratePCAs([NotNull] MigrateParams migrateParams,
                             [NotNull] MigrateStats stats)
      {
      var srcTable = (PcasPrevious)GetSimpleTable(MigrateTableEnum.PCAs, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IPCA)GetTargetTable(MigrateTableEnum.PCAs, migrateParams.NewTables, false);

      ExistingKeys existingKeys = GetExistingKeys(dstTable, 1);

      // The outer try covers fetching the rows and the loop, while the inner try around each row
      // catches ordinary exceptions per row.
      try
      {
        DataRowCollection rows;
        if (srcTable.GetDataRows(out rows))
        {
          for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
            bool success = false;
            bool skipped = false;
            string failureReason = string.Empty;

            DataRow row = rows[rowIndex];
            if (row == null)
            {
              continue;
            }

            // PCAs are keyed by their trimmed code alone, matching the one-part existing keys.
            string code = IDbUtils.ColumnAsString(row, "code").Trim();

            try
            {
              if (_params.SkipExisting)
              {
                skipped = existingKeys.Contains(code);
              }

              if (!skipped)
              {
                // The record is filled from the code, the type column and the blob loaded into the
                // record's own Doc, and it is added only when that load succeeds.
                byte[] bytes = IDbUtils.ColumnAsBlob(row, "doc");
                PCADocRecord rec = new PCADocRecord();
                rec.Code = code;
                rec.Type = IDbUtils.ColumnAsString(row, "type");
                // When this load fails, no reason is set, so FinishOne receives an empty failure
                // reason.
                success = rec.Doc.Load(bytes, true);
                if (success)
                {
                  // PCAs use Add only, with no update path, so a row whose code already exists is
                  // not rewritten.
                  success = dstTable.Add(rec);
                }
              }
            }
            catch (Exception excp)
            {
              failureReason = excp.Message;
              success = false;
            }
            FinishOne(code, success, skipped, stats, failureReason, migrateParams);
          }
        }
      }
      catch (XDbException ex)
      {
        // If for some reason this fails stop migration on pc&PCA's
      }

      // After an XDbException the rows not yet reached are left unprocessed, and the result still
      // reflects only what stats recorded.
      return stats.Failed == 0;
    }

    //---------------------------------------------------------------------------
    //
    // MigratePolicyForms
    //
    //---------------------------------------------------------------------------
    private bool MigratePolicyForms([NotNull] MigrateParams migrateParams,
                                    [NotNull] MigrateStats stats)
      {
      var srcTable = (PolicyFormsPrevious)GetSimpleTable(MigrateTableEnum.PolicyForms, migrateParams.OldTables);
      if (srcTable == null)
      {
        return true;
      }

      var dstTable = (IPolicyForm)GetTargetTable(MigrateTableEnum.PolicyForms, migrateParams.NewTables, false);

      // Policy forms use a two-part key of code and edition, so the existing keys are built with
      // two parts.
      ExistingKeys existingKeys = GetExistingKeys(dstTable, 2);

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
      {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
        {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
          {
            continue;
          }

          string code = IDbUtils.ColumnAsString(row, "code").Trim();
          // The edition is trimmed like the code, because both take part in the key comparison.
          string edition = IDbUtils.ColumnAsString(row, "edition").Trim();

          try
          {
            if (_params.SkipExisting)
            {
              // A form is skipped only when that exact code and edition pair already exists; the
              // same code with another edition is still migrated.
              skipped = existingKeys.Contains(code, edition);
            }

            if (!skipped)
            {
              // Only the code and edition move across, with an empty description, and
              // AddIfNotExist leaves an existing pair as it is.
              success = dstTable.AddIfNotExist(code, edition, string.Empty);
              if (!success)
              {
                existingKeys.Contains(code, edition);
              }
            }
          }
          catch (Exception excp)
          {
            failureReason = excp.Message;
            success = false;
          }

          // TwoPartKey combines code and edition so that the reported key names the exact pair.
          FinishOne(TwoPartKey(code, edition), success, skipped, stats, failureReason, migrateParams);
        }
      }

      return stats.Failed == 0;
    }

    //---------------------------------------------------------------------------
    //
    // MigratePriceListFilters
    //
    //---------------------------------------------------------------------------
    private bool MigratePriceListFilters([NotNull] MigrateParams migrateParams,
                                         [NotNull] MigrateStats stats)
      {
      var srcTable = (PricelistFiltersPrevious)GetSimpleTable(MigrateTableEnum.PriceListFilters, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IPriceListFilter)GetTargetTable(MigrateTableEnum.PriceListFilters, migrateParams.NewTables, false);

      ExistingKeys existingKeys = GetExistingKeys(   dstTable,                       1);
    
      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string name = IDbUtils.ColumnAsString(row, "name").Trim();
          // The system flag is read before the try, so a row with a system filter is known before
          // any skip decision is made.
          bool system = IDbUtils.ColumnAsBoolean(row, "system");

          try
            {
            // With skipping on, a filter is skipped when its name already exists or when it is
            // marked as system; with skipping off, system filters are migrated like any other.
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(name);
              if (!skipped)
                {
                skipped = system;
              }
              }

            if (!skipped)
              {
            // The filter document is loaded from the "doc" blob, and the target's Add takes the
            // whole document.
            PLFilterDoc doc = new PLFilterDoc();
            	byte[] bytes = IDbUtils.ColumnAsBlob(row, "doc");
              success = doc.Load(bytes, true);
            if (!success)
              {
              failureReason = doc.LastErrorMsg;
              }

            if (success)
              {
              // If Add fails but the name was already in the target, the existing filter is
              // replaced through Update; if the name was not there, the failed Add stands.
              success = dstTable.Add(doc);
                if (!success)
                  {
                  if (existingKeys.Contains(name))
                    {
                success = dstTable.Update(name, doc);
                  }
                  }
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
          success = false;
            }

          FinishOne(name, success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigratePriceLists
    //
    //---------------------------------------------------------------------------
    private bool MigratePriceLists([NotNull] MigrateParams migrateParams,
                                   [NotNull] MigrateStats stats)
      {
      // Price lists are read straight from the Pricelists and PriceList properties instead of
      // through the generic table lookup that the other methods use.
      var srcTable = migrateParams.OldTables.Pricelists;
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IPriceList)migrateParams.NewTables.PriceList;

      ExistingKeys existingKeys = GetExistingKeys(   dstTable,                       1);

      DataRowCollection rows;
      // GetKeys supplies the rows to iterate, and the full row for each name is fetched later with
      // GetRow.
      if (srcTable.GetKeys(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string name = IDbUtils.ColumnAsString(row, "pl_name").Trim();
      // The training price list is never migrated: the name comparison ignores case, so "Training"
      // and "TRAINING" are both excluded.
      bool training = (string.Compare(name, "TRAINING", true) == 0);

          try
            {
            // The training flag also serves as the skip flag, so under SkipExisting an existing
            // name is marked here and FinishOne later reports it as skipped.
            if (_params.SkipExisting && !training)
              {
              training = existingKeys.Contains(name);
              }

            if (!training)
              {
              // The row variable is replaced by the full row for this name, because the rows from
              // GetKeys are used only to get the names.
              row = srcTable.GetRow(name);
              if (row == null)
                {
                failureReason = "pricelists row could not be retrieved";
                }
              else
                {
                byte[] bytes = IDbUtils.ColumnAsBlob(row, "doc");
                // An empty or missing blob is reported with a specific reason, for example
                // "pricelists.doc is 0 bytes long", and no load is tried.
                if (bytes == null || bytes.Length == 0)
                {
                  failureReason = string.Format("pricelists.doc is {0}", bytes == null ? "null" : "0 bytes long");
                }
                else
                {
                PLDoc doc = new PLDoc();
                  success = doc.Load(bytes, true);
                  if (!success)
                  {
                    failureReason = doc.LastErrorMsg;
                  }

                  if (success)
                  {
                    // The info part of the loaded document is changed in place before the document
                    // is saved, so the stamped profile code goes into the target along with it.
                    PLInfoDoc plInfo = doc.PLInfo;
                    // Take this opportunity to stamp profile code onto pricelist if it doesn't have one
                    // There could be a conflict if the same pricelist table is loaded into 2 system profiles.
                    // Accept that for now, because discovering the pricelist profile is a significant
                    // undertaking, given that we don't have any static data at this point to refer to.
                    if (!plInfo.HasProfileState)
                    {
                        // When the new state has the price list profile code feature, the state's
                        // profile code is stamped; otherwise the settings profile key is used.
                        if (migrateParams.NewXm8State.IsAvailable(AvailableEnum.fldApp_PriceListProfileCode))
                        {
                            plInfo.ProfileCode = migrateParams.NewXm8State.ProfileCode;
                        }
                        else
                        {
                            plInfo.ProfileCode = ProfileData_KeyString.SettingsProfile;
                        }
                    }
                    // The document is stored under the name from its info part, and AddOrUpdateDoc
                    // covers both new and existing price lists, so there is no separate update
                    // step.
                    success = dstTable.AddOrUpdateDoc(null, plInfo.Name, doc);
                  }
                }
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

          // The third argument is the training flag, so the training list and existing lists that
          // were passed over are both reported as skipped.
          FinishOne(name, success, training, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigrateProcessActivities
    //
    //---------------------------------------------------------------------------
    private bool MigrateProcessActivities([NotNull] MigrateParams migrateParams,
                                          [NotNull] MigrateStats stats)
      {
      var srcTable = (ProcessActivitiesPrevious)GetSimpleTable(MigrateTableEnum.ProcessActivities, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IProcessActivity)GetTargetTable(MigrateTableEnum.ProcessActivities, migrateParams.NewTables, false);

      // Process activities use a two-part key of process and activity, so the existing keys are
      // built with two parts.
      ExistingKeys existingKeys = GetExistingKeys(   dstTable,                       2);
    
      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string process = IDbUtils.ColumnAsString(row, "process").Trim();
          string activity = IDbUtils.ColumnAsString(row, "activity").Trim();

          try
            {
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(process, activity);
              }

            if (!skipped)
              {
              ProcessActivityRecord rec = new ProcessActivityRecord();
              rec.Process = process;
              rec.Activity = activity;
              // Description and text are copied without trimming, while the two key columns are
              // trimmed.
              rec.Description = IDbUtils.ColumnAsString(row, "description");
              rec.Text = IDbUtils.ColumnAsString(row, "text");

              // If this Add fails and the process and activity pair was already in the target, the
              // row is written again with Update; otherwise the failure stands.
              success = dstTable.Add(rec, false);
              if (!success && existingKeys.Contains(process, activity))
                {
                success = dstTable.Update(process, activity, rec);
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

          FinishOne(TwoPartKey(process, activity), success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigrateProcesses
    //
    //---------------------------------------------------------------------------
    private bool MigrateProcesses([NotNull] MigrateParams migrateParams,
                                  [NotNull] MigrateStats stats)
      {
      var srcTable = (ProcessesPrevious)GetSimpleTable(MigrateTableEnum.Processes, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IProcess)GetTargetTable(MigrateTableEnum.Processes, migrateParams.NewTables, false);

      // Processes have a single-part key, the trimmed process name.
      ExistingKeys existingKeys = GetExistingKeys(dstTable, 1);

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string process = IDbUtils.ColumnAsString(row, "process").Trim();

          try
            {
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(process);
              }

            if (!skipped)
              {
              ProcessRecord rec = new ProcessRecord();
              rec.Process = process;
              rec.Description = IDbUtils.ColumnAsString(row, "description");

              // A failed Add turns into an Update only when the process name already existed, so a
              // failure for any other reason is reported as is.
              success = dstTable.Add(rec);
              if (!success && existingKeys.Contains(process))
                {
                success = dstTable.Update(process, rec);
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

          FinishOne(process, success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    // 
    // GetXactDoc
    //
    //---------------------------------------------------------------------------
    static bool GetXactDoc(byte[] bytes, out XactDoc doc, out string reason)
    {
        // Starting with success true means a null blob counts as a successful load with a null
        // document.
        bool success = true;
        doc = null;
        reason = null;

        // For example, a null bytes argument gives success true, doc null and reason null, and the
        // caller then saves the row with a null document.
        if (bytes != null)
        {
            doc = new XactDoc();
            success = doc.Load(bytes, true);
            if (!success)
            {
                // The document's error message is returned so the caller can pass it on as the
                // row's failure reason.
                reason = doc.LastErrorMsg;
            }
        }

        return success;
    }

    //---------------------------------------------------------------------------
    //
    // MigrateProfileData
    //
    //---------------------------------------------------------------------------
    private bool MigrateProfileData([NotNull] MigrateParams migrateParams,
                                    [NotNull] MigrateStats stats)
      {
      var srcTable = (ProfileDataPrevious)GetSimpleTable(MigrateTableEnum.ProfileData, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IProfileData)GetTargetTable(MigrateTableEnum.ProfileData, migrateParams.NewTables, false);

      ExistingKeys existingKeys = GetExistingKeys(   dstTable,                       2);

      // Declared outside the loop, so every system settings row reads the new table's settings
      // into the same variable.
      XactDoc settingsDoc = null;

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string type = IDbUtils.ColumnAsString(row, "type").Trim();
          string code = IDbUtils.ColumnAsString(row, "code").Trim();
                    string profile = IDbUtils.ColumnAsString(row, "profile").Trim();

          try
            {
              // The raw type string is parsed, and rows whose type is unknown are neither skipped
              // nor written, so they reach FinishOne with success false and an empty reason.
              ProfileDataType pdt = new ProfileDataType(type);

              if (pdt.Type != ProfileDataTypeEnum.Unknown)
              {
                  //Check if this is for selective profile data exclusion.
                  if (pdt.Type == ProfileDataTypeEnum.ProdRates)
                  {
                      // Production rate rows for the profile codes listed here are always skipped,
                      // whatever SkipExisting says.
                      switch (profile)
                      {
                          case "72":
                          case "5N":
                              skipped = true;
                              break;
                          default:
                              break;
                      }

                  }

                  // The existing-key check runs when skipping is on, and also when
                  // ProfileDataTypeAllowsOverwrite says this type may not be overwritten, so those
                  // types never replace target data.
                  if (_params.SkipExisting || !(ProfileDataTypeAllowsOverwrite(pdt)))
                  {
                      if (!skipped)
                        skipped = existingKeys.Contains(pdt.Key, code);
                  }

                  // This check comes after the existing-key test, so sketch options for profile
                  // "6F" are skipped even when the key is new.
                  if (profile == "6F" && pdt.Type == ProfileDataTypeEnum.SketchOptions)
                  {
                      skipped = true;
                  }

                  if (!skipped)
                  {
            	        string description = IDbUtils.ColumnAsString(row, "description");
                      byte[] bytes = IDbUtils.ColumnAsBlob(row, "data");

                      XactDoc doc;
                      // A load failure fills failureReason through the out parameter, which then
                      // goes to FinishOne.
                      success = GetXactDoc(bytes, out doc, out failureReason);
                      if (success)
                      {
                          // Conversion runs only when a document was loaded; a null document, from
                          // a null blob, goes straight to Add.
                          if (doc != null)
                          {
                              //Do some conversion of the doc we got from the older database file, trimming and renaming nodes 
                              //on it to make it work for the new Profiles/Default file.
                              switch (pdt.Type)
                              {

                                  case ProfileDataTypeEnum.SystemSettings:
                                      {
                                          //The system settings is tricky, to prevent "Canada" from becoming the default, which was happening 
                                          //if we just migrated what was there without a little adjustment.
                                          SystemSettingsDoc newDoc = new SystemSettingsDoc();

                                          //NewTables.ProfileData is the "new" ProfileData table, which had the new defaults loaded into it.
                                          if (migrateParams.NewTables.ProfileData.Get(ProfileDataTypes.SystemSettings, out settingsDoc))
                                          {
                                              // The new settings document starts as a copy by
                                              // reference of the defaults already in the new
                                              // table; if Get fails it stays empty.
                                              newDoc.CloneReferenceFrom(settingsDoc);
                                          }

                                          // The old document's values are combined with the new
                                          // defaults through CopySystemSettingsDefaults, and its
                                          // result replaces the document that will be stored.
                                          doc = CopySystemSettingsDefaults((XactDoc)doc, newDoc);

                                      }
                                      break;
                                  case ProfileDataTypeEnum.ProjectDefaults:
                                      {
                                          // Project defaults are combined with the profile's
                                          // project defaults held in the new state rather than
                                          // with the new table's row.
                                          ProjDefaultsDoc projDefaultDoc = migrateParams.NewXm8State.ProfileProjDefaults;

                                          doc = CopyProjectDefaults((XactDoc)doc, projDefaultDoc);
                                      }
                                      break;
                                  case ProfileDataTypeEnum.SketchOptions:
                                      {
                                          SketchOptionsDoc sketchOptionsDoc = new SketchOptionsDoc();
                                          // Sketch options are moved into a SketchOptionsDoc so
                                          // that the stored document has the specific type.
                                          sketchOptionsDoc.CloneReferenceFrom((XactDoc)doc);
                                          doc = sketchOptionsDoc;
                                      }
                                      break;
                                  default:
                                      break;
                              }
                          }

                          // Add takes the parsed type, the code, the description and the converted
                          // document.
                          success = dstTable.Add(pdt, code, description, (XactDoc)doc);
                          if (!success)
                          {
                              if (existingKeys.Contains(pdt.Key, code))
                                {
                                  // The code is passed twice, as the key to find and as the key to
                                  // keep, so an update never renames the entry.
                                  success = dstTable.Update(pdt, code, code, description, (XactDoc)doc);
                                }
                          }
                        }
                    }
                }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

				  // The reported key is built from the raw type string, not from the parsed type's
				  // key.
				  FinishOne(TwoPartKey(type, code), success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }
 
    //---------------------------------------------------------------------------
    //
    // MigrateProfileLists
    //
    //---------------------------------------------------------------------------
    private bool MigrateProfileLists([NotNull] MigrateParams migrateParams,
                                     [NotNull] MigrateStats stats)
      {
      var srcTable = (ProfileListsPrevious)GetSimpleTable(MigrateTableEnum.ProfileLists, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IProfileLists)GetTargetTable(MigrateTableEnum.ProfileLists, migrateParams.NewTables, false);

      ExistingKeys existingKeys = GetExistingKeys(   dstTable,                       2);

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string type = IDbUtils.ColumnAsString(row, "type").Trim();
          string code = IDbUtils.ColumnAsString(row, "code").Trim();
                    string profile = IDbUtils.ColumnAsString(row, "profile").Trim();
                
          try
            {
            // The type string is turned into an enum, and rows with an unknown type do nothing and
            // reach FinishOne with success false.
            ProfileListType plType = ProfileListTypes.StringToEnum(type);
            if (plType != ProfileListType.Unknown)
              {
                  string profileCode = profile;
                  switch (profileCode)
                  {
                      case "68": //Since this item was for widgetWaterCategories->Category1 
                          // For profile "68" only Wtrcat1 items are skipped, and other list types
                          // under that profile are migrated.
                          skipped = (plType == ProfileListType.Wtrcat1);
                          break;
                      default:
                          break;
                  }

                  // The target table's Type must be set before AddItem or UpdateItem, since those
                  // calls take only a code and a description and the type selects the list they
                  // act on.
                  dstTable.Type = plType;
                  // The enum is turned back into its standard string so the existing-key lookup
                  // matches the form the target uses, whatever the spelling in the source row.
                  string typeStr = ProfileListTypes.EnumToString(plType);

                  if (_params.SkipExisting && !skipped)
                  {
                      // The skip flag from the profile "68" rule is kept and not replaced by the
                      // key check.
                      skipped = existingKeys.Contains(typeStr, code);
                  }

                  if (!skipped)
                  {
                      string description = IDbUtils.ColumnAsString(row, "description");

                      // If AddItem fails and the type and code pair already existed, UpdateItem
                      // rewrites the description and keeps the same code.
                      success = dstTable.AddItem(code, description);
                      if (!success)
                      {
                          if (existingKeys.Contains(typeStr, code))
                            {
                              success = dstTable.UpdateItem(code, code, description);
                            }
                      }
                  }
            }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

					FinishOne(TwoPartKey(type, code), success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigrateRegions
    //
    //---------------------------------------------------------------------------
    private bool MigrateRegions([NotNull] MigrateParams migrateParams,
                                [NotNull] MigrateStats stats)
      {
      var srcTable = (RegionsPrevious)GetSimpleTable(MigrateTableEnum.Regions, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IRegion)GetTargetTable(MigrateTableEnum.Regions, migrateParams.NewTables, false);

      // Regions are keyed by their trimmed code alone.
      ExistingKeys existingKeys = GetExistingKeys(dstTable, 1);

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          string code = IDbUtils.ColumnAsString(row, "code").Trim();

          try
            {
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(code);
              }

            if (!skipped)
              {
              RegionRecord rec = new RegionRecord();
              rec.Code = code;
              // Name and server are trimmed as well as the code before the record is built.
              rec.Name = IDbUtils.ColumnAsString(row, "name").Trim();
              rec.Server = IDbUtils.ColumnAsString(row, "server").Trim();

              success = dstTable.Add(rec);
              // A failed Add becomes an Update only when the code was already present in the
              // target.
              if (!success && existingKeys.Contains(code))
                {
                success = dstTable.Update(code, rec);
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }

          FinishOne(code, success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    //---------------------------------------------------------------------------
    //
    // MigrateReminders
    //
    //---------------------------------------------------------------------------
    private bool MigrateReminders([NotNull] MigrateParams migrateParams,
                                  [NotNull] MigrateStats stats)
      {
      var srcTable = (RemindersPrevious)GetSimpleTable(MigrateTableEnum.Reminders, migrateParams.OldTables);
      if (srcTable == null)
        {
        return true;
        }

      var dstTable = (IReminder)GetTargetTable(MigrateTableEnum.Reminders, migrateParams.NewTables, false);

      ExistingKeys existingKeys = GetExistingKeys(dstTable, 1);

      DataRowCollection rows;
      if (srcTable.GetDataRows(out rows))
        {
        for (int rowIndex = 0, count = rows.Count; rowIndex < count; rowIndex++)
          {
          bool success = false;
          bool skipped = false;
          string failureReason = string.Empty;

          DataRow row = rows[rowIndex];
          if (row == null)
            {
            continue;
            }

          // The key column is read as trimmed text for the existing-key check and for reporting.
          string key = IDbUtils.ColumnAsString(row, "key").Trim();

          try
            {
            if (_params.SkipExisting)
              {
              skipped = existingKeys.Contains(key);
              }

            if (!skipped)
              {
              ReminderRecord rec = new ReminderRecord();
              // The record's key and start are read as XDateTime values from the "key" and
              // "start_" columns, while the text form of the key is used only for matching and
              // reporting.
              rec.Key = IDbUtils.ColumnAsXDateTime(row, "key");
              rec.Description = IDbUtils.ColumnAsString(row, "description");
              rec.Start = IDbUtils.ColumnAsXDateTime(row, "start_");

              // Reminders use Add only, so when Add fails the row ends with success false even if
              // the key already existed.
              success = dstTable.Add(rec);
              if (!success)
                {
                existingKeys.Contains(key);
                }
              }
            }
          catch (Exception excp)
            {
            failureReason = excp.Message;
            success = false;
            }
          FinishOne(key, success, skipped, stats, failureReason, migrateParams);
          }
        }

      return stats.Failed == 0;
      }

    #endregion
    }
  }
