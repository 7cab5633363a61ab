using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

using Core.Data.Estimation;
using static Core.Data.LabelColor;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using static Core.Interface.IDatabase.IDbUtils;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;


namespace Ixrerio.App.FieldApp {
    public partial class MigrateEngine : IDisposable {

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded</returns>
        bool MigrateEstimates([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            EstimatesPrevious oldTable = migrateParams.OldTables.Estimates;
            // A null old table means there is nothing to read; the routine returns true without
            // touching stats, so FinishOne is never called.
            if (oldTable == null) {
                return true; // success
            }
            // Unlike the other routines, the target comes straight from NewTables.Estimate instead
            // of through GetTargetTable.
            IEstimate newTable = migrateParams.NewTables.Estimate;

            DataRowCollection allOldRows;
            // Only the estimates between _estimateSliceInfo.Start and Stop are read. If GetKeys
            // returns false, no row is processed and the result depends only on failures already
            // in stats.
            if (oldTable.GetKeys(_estimateSliceInfo.Start, _estimateSliceInfo.Stop,
                    out allOldRows)) {

                // get list of all estimate names
                KeyList estimateNames = new KeyList();
                // The list of target names is built once, before the loop, and is never updated as
                // estimates are added. A name that appears twice in the slice therefore takes the
                // Add path both times.
                List<EstimateKeyItem> estimates;
                // If AllKeys fails, estimateNames stays empty. No row is then skipped as existing,
                // and every row goes through Add rather than UpdateDoc.
                if (newTable.AllKeys(out estimates, newTable.Profile)) {
                    foreach (EstimateKeyItem item in estimates) {
                        // The names are trimmed so they match the trimmed old names compared
                        // against them below.
                        estimateNames.Add(item.Name.Trim());
                    }
                }

                // The label colours read from the old profile data are looked up below by the
                // lower-cased estimate name; only a hit overrides the loaded label colour.
                Dictionary<string, ColorEnum> dict =
                    GetLabelColorDictionary(
                        migrateParams.OldTables.ProfileData);

                // ii holds the row count, read once before the loop starts.
                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    // success starts false, so a skipped row, or a row that stops early, reaches
                    // FinishOne as not successful, with skip telling the two cases apart.
                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    // A null row gets no FinishOne call, so it is never counted in stats.
                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {

                        // for the most part, interface:
                        //  does case-insensitive compares
                        //  agrees that '  ' IsWhiteSpace
                        //  returns NULL LONGVARBINARIES as 0 length arrays
                        string estimateName = ColumnAsString(dataRow, "name").Trim();
                        // The try is inside the loop, so an exception on one estimate is recorded
                        // for that row and the loop carries on with the next.
                        try {

                            // The existing-name skip applies only when Delete is off. With Delete
                            // on, a name already in the target is not skipped and is written
                            // through UpdateDoc below.
                            if ((!_params.Delete)
                                && _params.SkipExisting) {

                                // already exists
                                skip = estimateNames.Contains(estimateName);
                            }
                            // Skipped rows bypass all loading and writing and go straight to
                            // FinishOne with skip set to true.
                            if (!skip) {
                                /* actually two steps:
                                 * (1) put entire ixrerio_1 doc blob into Ixrerio.Data.ProjDoc.ProjectDoc
                                 *  which is what we need to then stuff into a single ixrerio_next
                                 *  ESTIMATES.DOC row.
                                 *  only need to set label color, though
                                 * (2) INSERT/UPDATE ixrerio_next database ESTIMATES.DOC
                                 */

                                dataRow = oldTable.GetRow(estimateName);
                                // The row is fetched again by its trimmed name, and the doc blob
                                // below is read from this re-fetched row. A null result fails the
                                // estimate with a fixed reason.
                                if (dataRow == null) {
                                    // This failure leaves success false, and the reason is passed
                                    // to FinishOne.
                                    reason = "estimates row could not be retrieved";
                                }
                                else {

                                    // An empty blob is treated the same as a missing one, because
                                    // neither gives anything for LoadEstimateData to parse.
                                    byte[] buf = ColumnAsBlob(dataRow, "doc");
                                    if ((buf == null) || (buf.Length == 0)) {
                                        // The reason says which case applied, for example
                                        // "estimates.doc is 0 bytes long" when the column holds an
                                        // empty array.
                                        reason = string.Format("estimates.doc is {0}",
                                            (buf == null) ? "null" : "0 bytes long");
                                    }
                                    else {

                                        // scope new est data object to try/catch
                                        EstData estData = new EstData(migrateParams.NewXm8State);
                                        // LoadEstimateData fills estData from the blob and the
                                        // row; on failure its detailed reason is added to the
                                        // logged message through FormatReason.
                                        success = LoadEstimateData(estData, buf, dataRow,
                                            out string detailedReason);
                                        if (!success) {
                                            // A load failure skips the write, so nothing reaches
                                            // the new table for this estimate.
                                            reason = "LoadEstimateData failed." +
                                                FormatReason(detailedReason);
                                        }
                                        else {

                                            // ixrerio_1 db estimates.name IS estimate code
                                            estData.Info.ProjCode = estimateName;

                                            //  update est database; update if estimate code
                                            //  already exists, else add
                                            if (dict.TryGetValue(estimateName.ToLower(),
                                                    out ColorEnum color)) {

                                                // The colour is set only when the dictionary has the
                                                // name, so an estimate without an entry keeps
                                                // whatever colour LoadEstimateData gave it.
                                                estData.Info.LabelColor = color;
                                            }
                                            // This inner try puts the message of a write exception
                                            // into reason, the same way the outer catch does, and
                                            // sets success to false.
                                            try {
                                                // The choice between update and insert uses the name
                                                // list taken before the loop, not a fresh lookup in
                                                // the target table.
                                                if (estimateNames.Contains(estimateName)) {

                                                    // UpdateDoc is keyed by the profile code in the
                                                    // estimate's state and by the estimate name; a false
                                                    // return is logged with a fixed reason.
                                                    success = newTable.UpdateDoc(
                                                        estData.Xm8State,
                                                        estData.Xm8State.ProfileCode,
                                                        estimateName, estData);
                                                    if (!success) {
                                                        reason = "UpdateDoc returned false";
                                                    }
                                                }
                                                else {

                                                    // Add takes only the state and the data; the
                                                    // estimate code set just above is part of
                                                    // estData.Info.
                                                    success = newTable.Add(estData.Xm8State,
                                                        estData);
                                                    if (!success) {
                                                        reason = "Add returned false";
                                                    }
                                                }
                                            }
                                            catch (Exception exc) {

                                                // The exception message becomes the logged reason
                                                // for this estimate.
                                                reason = exc.Message;
                                                success = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc) {

                            // This catches anything thrown before the write, for example by
                            // GetRow, ColumnAsBlob or the EstData constructor.
                            reason = exc.Message;
                            success = false;
                        }
                        // Every non-null row is reported: written, skipped or failed, along with
                        // its reason, which may be empty.
                        FinishOne(estimateName, success, skip, stats,
                            reason, migrateParams);
                    }
                }
            }
            // The result counts every failure in stats, including failures recorded before this
            // routine ran.
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all data migrations succeeded or none were required</returns>
        bool MigrateGlobalData([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            GlobalDataPrevious oldTable =
                (GlobalDataPrevious)GetSimpleTable(MigrateTableEnum.GlobalData,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // The target table is resolved through GetTargetTable and cast to the interface this
            // routine writes through.
            IGlobalData newTable = (IGlobalData)GetTargetTable(MigrateTableEnum.GlobalData,
                migrateParams.NewTables, false);

            // normalize keys to trimmed-type + lower-case-code strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 2);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // Type and code are trimmed once and used for the existence check, the
                        // write and the FinishOne label.
                        string type = ColumnAsString(dataRow, "type").Trim();
                        string code = ColumnAsString(dataRow, "code").Trim();
                        try {

                            // A type string that maps to Unknown skips the whole block. success
                            // stays false and reason stays empty, so FinishOne records a failure
                            // with no message.
                            GlobalDataType gdType =
                                Core.Interface.ITables.GlobalDataTypes.StringToEnum(type);
                            if (gdType != GlobalDataType.Unknown) {

                                // The canonical string from the enum is used for key lookups, so
                                // the stored key and the check agree however the old row spelled
                                // the type.
                                string gdTypeStr =
                                    Core.Interface.ITables.GlobalDataTypes.EnumToString(
                                        gdType);

                                // ref normalized-keys dictionary collection
                                if (_params.SkipExisting) {
                                    // With SkipExisting set, a type-and-code pair already in the
                                    // target is skipped; without it, the row is written and may be
                                    // updated.
                                    skip = existingKeys.Contains(gdTypeStr, code);
                                }
                                if (!skip) {

                                    // Core.Sys.XactDoc
                                    string descr = ColumnAsString(dataRow, "description");
                                    // A null blob leaves doc null, and the row is still added with
                                    // no document.
                                    byte[] buf = ColumnAsBlob(dataRow, "data");

                                    // might be null (but only for data types w/o docs)
                                    XactDoc doc = null;
                                    if (buf != null) {
                                        doc = new XactDoc();
                                        // A blob that fails to parse fails the row, with the
                                        // document's LastErrorMsg as the reason.
                                        success = doc.Load(buf, true);
                                        if (!success) {
                                            reason = doc.LastErrorMsg;
                                        }
                                    }
                                    else {
                                        // Rows without a blob count as loaded, so they go on to
                                        // the Add.
                                        success = true; // innocent
                                    }

                                    if (success) {

                                        // If Add returns false and the pair was already in the
                                        // target when the keys were gathered, the row is written
                                        // again with Update. Otherwise the false stands, with
                                        // reason left empty.
                                        success = newTable.Add(gdType, code, descr, doc);

                                        // if add returns false, it might actually have
                                        //  been successful, but it's a key violation
                                        if (!success && existingKeys.Contains(gdTypeStr, code)) {

                                            // The fallback uses the existing-keys snapshot taken
                                            // before the loop, so a duplicate pair added earlier
                                            // in this same loop gets no Update retry.
                                            success = newTable.Update(gdType, code, descr,
                                                doc);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label uses the trimmed raw type from the old row, not the canonical
                        // type string.
                        FinishOne(TwoPartKey(type, code), success, skip, stats,
                            reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all group codes were successfully migrated or none
        /// were required</returns>
        bool MigrateGroupCodes([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            GroupCodesPrevious oldTable =
                (GroupCodesPrevious)GetSimpleTable(MigrateTableEnum.GroupCodes,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // The target is addressed by description, with a one-part existing-keys set.
            IGroupCode newTable = (IGroupCode)GetTargetTable(MigrateTableEnum.GroupCodes,
                migrateParams.NewTables, false);

            // normalize keys to lower-case-description strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // descriptions added so far; testing the target table for each description
            //  proved to be to much of a drain (ie waaay to slow)
            SysDictionary<string> addedDescriptions = new SysDictionary<string>();

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The code is used only in the FinishOne label; the record is keyed and
                        // de-duplicated by description.
                        string code =
                            ColumnAsString(dataRow, "code").Trim();
                        // The trimmed description is what decides all three skip tests below.
                        string descr =
                            ColumnAsString(dataRow, "description").Trim();
                        try {
                            // Rows with an empty description are skipped, not failed.
                            if (string.IsNullOrEmpty(descr)) {
                                skip = true;
                            }
                            if (!skip) {

                                // Repeats within the old table are skipped by lower-cased
                                // description. For example, after "Roof" is added, a later "ROOF"
                                // row is skipped. Only successful Adds are remembered, so a row
                                // that went in through the Update fallback does not block later
                                // repeats.
                                skip = addedDescriptions.Contains(descr.ToLower());
                            }
                            // The existing-keys test runs only when SkipExisting is set and the
                            // row has not already been skipped.
                            if (!skip && _params.SkipExisting) {

                                skip = existingKeys.Contains(descr);
                            }
                            if (!skip) {

                                // The record holds only the description and the type; the old code
                                // column is not copied.
                                GroupCodeRecord record = new GroupCodeRecord();
                                record.Description = descr;
                                // The integer type column is cast directly to GroupingType.
                                record.Type = (GroupingType)ColumnAsInteger(dataRow, "type");

                                // A successful Add records the lower-cased description so that
                                // later repeats in this loop are skipped.
                                success = newTable.Add(record);
                                if (success) {
                                    addedDescriptions.Add(descr.ToLower());
                                }
                                // Update is tried only for descriptions that were already in the
                                // target when the keys were gathered.
                                if (!success && existingKeys.Contains(descr)) {

                                    success = newTable.Update(descr, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label combines both columns, for example 'Roof' [R1] for description
                        // Roof and code R1.
                        FinishOne(string.Format("'{0}' [{1}]", descr, code), success, skip,
                            stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all data migrations succeeded or none were required</returns>
        bool MigrateInstanceData([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            InstanceDataPrevious oldTable =
                (InstanceDataPrevious)GetSimpleTable(MigrateTableEnum.InstanceData,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Non-logo rows go to this instance-data target; company logo rows go to the user-data
            // target set up below instead.
            IInstanceData instanceDataXref = (IInstanceData)GetTargetTable(MigrateTableEnum.InstanceData, migrateParams.NewTables, false);

            // normalize keys to trimmed-trype + lower-case-code strings
            ExistingKeys existingKeys = GetExistingKeys(instanceDataXref, 2);

            // companion userdata table for company logos
            UsersPrevious oldUsers =
                (UsersPrevious)GetSimpleTable(MigrateTableEnum.Users, migrateParams.OldTables);
            // Company logo rows are written to this user-data target once for each user in the old
            // Users table.
            IUserData userDataXref = (IUserData)GetTargetTable(MigrateTableEnum.UserData, migrateParams.NewTables, false);
            // allUsers stays null when the old Users table is absent or GetDataRows does not fill
            // it. A logo row then writes nothing and keeps the success value from the load step.
            DataRowCollection allUsers = null;
            if (oldUsers != null) {
                oldUsers.GetDataRows(out allUsers);
            }

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        string type = ColumnAsString(dataRow, "type").Trim();
                        string code = ColumnAsString(dataRow, "code").Trim();
                        try {

                            // A type that maps to Unknown leaves success false with an empty
                            // reason, so FinishOne records a failure with no message.
                            InstanceDataType idtype =
                                Core.Interface.ITables.InstanceDataTypes.StringToEnum(type);
                            if (idtype != InstanceDataType.Unknown) {
                                string idtypeStr =
                                    Core.Interface.ITables.InstanceDataTypes.EnumToString(
                                        idtype);

                                // ref normalized-keys dictionary collection
                                if (_params.SkipExisting) {
                                    // The skip test uses the canonical type string plus the code,
                                    // and runs only when SkipExisting is set.
                                    skip = existingKeys.Contains(idtypeStr, code);
                                }
                                if (!skip) {

                                    // Core.Sys.XactDoc
                                    string descr = ColumnAsString(dataRow, "description");
                                    byte[] buf = ColumnAsBlob(dataRow, "data");

                                    // might be null (but only for data types w/o docs)
                                    XactDoc doc = null;
                                    // A null blob leaves doc null, and the row is still written
                                    // with no document.
                                    if (buf != null) {
                                        doc = new XactDoc();
                                        // A blob that fails to parse fails the row, with
                                        // LastErrorMsg as the reason.
                                        success = doc.Load(buf, true);
                                        if (!success) {
                                            reason = doc.LastErrorMsg;
                                        }
                                    }
                                    else {
                                        success = true; // innocent
                                    }

                                    if (success) {
                                        // Logo rows take a different path: they never go through
                                        // the instance-data Add or Update, or its existing-keys
                                        // fallback.
                                        if (idtype == InstanceDataType.CompanyLogo) {

                                            // add a copy to each target table (ie user_data)
                                            if (allUsers != null) {
                                                // success is overwritten on every pass, so the
                                                // reported outcome is the result of the Add for the
                                                // last user only.
                                                for (int kk = 0; kk < allUsers.Count; kk++) {
                                                    // Each copy is keyed by that user's trimmed code
                                                    // column, used as the profile.
                                                    string profile =
                                                        ColumnAsString(allUsers[kk],
                                                        "code").Trim();

                                                    // The logo keeps the instance-data row's code,
                                                    // description and document under the CompanyLogo
                                                    // user-data type.
                                                    success = userDataXref.Add(
                                                        profile,
                                                        UserDataType.CompanyLogo,
                                                        code, descr, doc);
                                                }
                                            }
                                        }
                                        else {
                                            // Non-logo rows use the Add-then-Update pattern
                                            // against the snapshot of existing keys.
                                            success = instanceDataXref.Add(idtype, code,
                                                descr, doc);

                                            // if add returns false, it might actually have
                                            //  been successful, but it's a key violation
                                            if (!success
                                                && existingKeys.Contains(idtypeStr, code)) {

                                                // Update is tried only when the pair was present
                                                // before the loop began.
                                                success = instanceDataXref.Update(idtype, code,
                                                    descr, doc);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label uses the trimmed raw type from the old row.
                        FinishOne(TwoPartKey(type, code), success, skip, stats,
                            reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateInventoryItems([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            InventoryItemsPrevious oldTable =
                (InventoryItemsPrevious)GetSimpleTable(MigrateTableEnum.InventoryItems,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Inventory items are keyed by name alone.
            IInventoryItem newTable = (IInventoryItem)GetTargetTable(MigrateTableEnum.InventoryItems, migrateParams.NewTables, false);

            // normalize keys to lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The trimmed name serves as the skip key, the record name and the
                        // FinishOne label.
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {
                            // Existing names are skipped only when SkipExisting is set; otherwise
                            // they fall through to the Update fallback.
                            if (_params.SkipExisting) {

                                // already exists
                                skip = existingKeys.Contains(name);
                            }
                            if (!skip) {

                                // Type and description are copied untrimmed; only the name is
                                // trimmed.
                                InventoryItemRecord record = new InventoryItemRecord();
                                record.Name = name;
                                record.TypeString = ColumnAsString(dataRow, "type");
                                record.Description = ColumnAsString(dataRow, "description");

                                // A false Add for a name not in the snapshot stays a failure, with
                                // an empty reason.
                                success = newTable.Add(record);

                                // if add returns false, it might actually have
                                //  been successful, but it's a key violation
                                if (!success && existingKeys.Contains(name)) {

                                    // Update is keyed by the same trimmed name that Add used.
                                    success = newTable.Update(name, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // Every non-null row is reported, with its skip flag and reason.
                        FinishOne(name, success, skip, stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateLists([NotNull]MigrateParams migrateParams, [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            ListsPrevious oldTable =
                (ListsPrevious)GetSimpleTable(MigrateTableEnum.Lists,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // List entries are keyed by type and code, as in the existing-keys set below.
            ILists newTable = (ILists)GetTargetTable(MigrateTableEnum.Lists,
                migrateParams.NewTables, false);

            // normalize keys to trimmed-type + lower-case-code strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 2);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The trimmed type and code drive the enum lookup, the key check and the
                        // label.
                        string type = ColumnAsString(dataRow, "type").Trim();
                        string code = ColumnAsString(dataRow, "code").Trim();
                        try {

                            // An unknown type leaves success false with an empty reason, and the
                            // row is reported as a failure.
                            ListsType ltype =
                                Core.Interface.ITables.ListsTypes.StringToEnum(type);
                            if (ltype != ListsType.Unknown) {
                                string ltypeStr =
                                    Core.Interface.ITables.ListsTypes.EnumToString(ltype);

                                // AddItem and UpdateItem take no type argument, so the table's
                                // Type is set for each row before writing. Old rows of different
                                // types may follow one another.
                                newTable.Type = ltype;

                                // ref normalized-keys dictionary collection
                                if (_params.SkipExisting ||
                                    !ListTypeAllowsOverwrite(ltype)) {

                                    skip = existingKeys.Contains(ltypeStr, code);
                                }
                                if (!skip) {

                                    string descr = ColumnAsString(dataRow, "description");

                                    // A false AddItem falls back to UpdateItem only when the
                                    // type-and-code pair was in the snapshot taken before the
                                    // loop.
                                    success = newTable.AddItem(code, descr);

                                    // if add returns false, it might actually have
                                    //  been successful, but it's a key violation
                                    if (!success && existingKeys.Contains(ltypeStr, code)) {

                                        // The same code is passed for both of UpdateItem's first
                                        // two arguments.
                                        success = newTable.UpdateItem(code, code, descr);
                                    }
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label uses the trimmed raw type from the old row.
                        FinishOne(TwoPartKey(type, code), success, skip, stats,
                            reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateMacros([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            MacrosPrevious oldTable =
                (MacrosPrevious)GetSimpleTable(MigrateTableEnum.Macros,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Macros are checked by a one-part key.
            IMacro newTable = (IMacro)GetTargetTable(MigrateTableEnum.Macros,
                migrateParams.NewTables, false);

            // normalize keys to lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The name column is used for the skip check and the label, while the
                        // Update fallback below uses the code stored inside the loaded macro
                        // document.
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {
                            // Existing names are skipped only when SkipExisting is set.
                            if (_params.SkipExisting) {

                                // already exists
                                skip = existingKeys.Contains(name);
                            }
                            if (!skip) {

                                // The macro blob is passed to Load as read; a load failure fails
                                // the row with LastErrorMsg as the reason.
                                byte[] buf = ColumnAsBlob(dataRow, "macro");
                                MacroDoc doc = new MacroDoc();
                                success = doc.Load(buf, true);
                                if (!success) {
                                    reason = doc.LastErrorMsg;
                                }

                                if (success) {

                                    // approp and msg are filled by Add but not used afterwards;
                                    // msg is not copied into reason.
                                    bool approp = false;
                                    string msg = "";
                                    success = newTable.Add(doc, ref approp, ref msg);

                                    // if add returns false, it might actually have
                                    //  been successful, but it's a key violation
                                    if (!success && existingKeys.Contains(doc.Code)) {
                                        // The fallback checks and updates by doc.Code, so it
                                        // applies when the document's code, not the row's name,
                                        // already exists.
                                        success = newTable.Update(doc.Code, doc);
                                    }
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label is the row's name column, which may differ from doc.Code.
                        FinishOne(name, success, skip, stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateManufacturers([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            ManufacturersPrevious oldTable =
                (ManufacturersPrevious)GetSimpleTable(MigrateTableEnum.Manufacturers,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Manufacturers are keyed by name alone.
            IManufacturer newTable = (IManufacturer)GetTargetTable(
                MigrateTableEnum.Manufacturers, migrateParams.NewTables, false);

            // normalize keys to lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The trimmed name serves as the key, the record name and the label.
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {
                            if (_params.SkipExisting) {

                                // already exists
                                skip = existingKeys.Contains(name);
                            }
                            if (!skip) {

                                // Address and website are copied untrimmed.
                                ManufacturerRecord record = new ManufacturerRecord();
                                record.Name = name;
                                record.Address = ColumnAsString(dataRow, "address");
                                record.Website = ColumnAsString(dataRow, "website");

                                // If Add returns false and the name was not in the snapshot, the
                                // row fails with an empty reason.
                                success = newTable.Add(record);

                                // if add returns false, it might actually have
                                //  been successful, but it's a key violation
                                if (!success && existingKeys.Contains(name)) {

                                    // Update is keyed by the trimmed name.
                                    success = newTable.Update(name, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // Every non-null row is reported, with its skip flag and reason.
                        FinishOne(name, success, skip, stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all data migrations succeeded or none were required</returns>
        bool MigrateMessages([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            MessagesPrevious oldTable =
                (MessagesPrevious)GetSimpleTable(MigrateTableEnum.Messages,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Messages are keyed by user id and name together.
            IMessage newTable = (IMessage)GetTargetTable(MigrateTableEnum.Messages,
                migrateParams.NewTables, false);

            // normalize keys to lower-case-user-id + lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 2);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // Both key parts are trimmed, and the pair is used for the skip check, the
                        // fallback check and the label.
                        string userID = ColumnAsString(dataRow, "userid").Trim();
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {
                            // Existing pairs are skipped only when SkipExisting is set.
                            if (_params.SkipExisting) {

                                // already exists
                                skip = existingKeys.Contains(userID, name);
                            }
                            if (!skip) {

                                MessageRecord record = new MessageRecord();
                                record.UserID = userID;
                                record.Name = name;
                                record.Attach = ColumnAsBlob(dataRow, "attach");
                                // The old date, from and to columns are read under their
                                // underscored names date_, from_ and to_.
                                record.Date = ColumnAsXDateTime(dataRow, "date_");
                                record.From = ColumnAsString(dataRow, "from_");
                                record.Inbox = ColumnAsBoolean(dataRow, "inbox");
                                record.Message = ColumnAsString(dataRow, "message");
                                // The integer status column is cast directly to MessageStatus.
                                record.Status = (MessageStatus)ColumnAsInteger(dataRow, "status");
                                record.Subject = ColumnAsString(dataRow, "subject");
                                record.To = ColumnAsString(dataRow, "to_");

                                // Add fills estimateName by reference, but the value is not used
                                // afterwards.
                                string estimateName = string.Empty;
                                success = newTable.Add(record, ref estimateName);

                                // if add returns false, it might actually have
                                //  been successful, but it's a key violation
                                if (!success && existingKeys.Contains(userID, name)) {

                                    // The existence check uses user id and name only, but Update
                                    // is also keyed by the record's Inbox flag.
                                    success = newTable.Update(record.UserID, record.Inbox,
                                        record.Name, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // The label joins user id and name through TwoPartKey.
                        FinishOne(TwoPartKey(userID, name), success, skip, stats,
                            reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateMessageTemplates([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            MessageTemplatesPrevious oldTable =
                (MessageTemplatesPrevious)GetSimpleTable(MigrateTableEnum.MessageTemplates,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Message templates are keyed by name alone.
            IMessageTemplate newTable = (IMessageTemplate)GetTargetTable(
                MigrateTableEnum.MessageTemplates, migrateParams.NewTables, false);

            // normalize keys to lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {
                        // The trimmed name serves as the key, the record name and the label.
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {
                            if (_params.SkipExisting) {

                                // already exists
                                skip = existingKeys.Contains(name);
                            }
                            if (!skip) {

                                // Description and text are copied untrimmed.
                                MessageTemplateRecord record = new MessageTemplateRecord();
                                record.Name = name;
                                record.Description = ColumnAsString(dataRow, "description");
                                record.Text = ColumnAsString(dataRow, "text");

                                // If Add returns false and the name was not in the snapshot, the
                                // row fails with an empty reason.
                                success = newTable.Add(record);

                                // if add returns false, it might actually have
                                //  been successful, but it's a key violation
                                if (!success && existingKeys.Contains(name)) {

                                    // Update is keyed by the trimmed name.
                                    success = newTable.Update(name, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        FinishOne(name, success, skip, stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateMOSs([NotNull]MigrateParams migrateParams, [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            ModelOpeningStmtsPrevious oldTable =
                (ModelOpeningStmtsPrevious)GetSimpleTable(MigrateTableEnum.MOSs,
                    migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // Model opening statements are keyed by name in the existing-keys set.
            IModelOpeningStatement newTable = (IModelOpeningStatement)GetTargetTable(
                MigrateTableEnum.MOSs, migrateParams.NewTables, false);

            // normalize keys to lower-case-name strings
            ExistingKeys existingKeys = GetExistingKeys(newTable, 1);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, no rows are processed and the result depends only on
            // failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    bool skip = false;
                    string reason = string.Empty;

                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {

                        string name = ColumnAsString(dataRow, "name").Trim();
                        // The old row's profile is used only for the exclusion test below; it is
                        // not where the record is written.
                        string profile = ColumnAsString(dataRow, "profile").Trim();
                        try {
                            if (_params.SkipExisting) {
                                // already exists
                                skip = existingKeys.Contains(name);
                            }
                            // Rows with these two profile values are always skipped, whatever
                            // SkipExisting is set to, and even if the name check above did not
                            // skip them.
                            if (profile == "6F" || profile == "92") {
                                skip = true;
                            }
                            if (!skip) {

                                // The initial value is replaced by the out argument of Decompress.
                                DateTime dateCreated = new DateTime();
                                // The text column is decompressed with the argument 3, which also
                                // yields the creation date stored on the record.
                                byte[] uncompressedMOS = oldTable.Decompress(
                                    ColumnAsBlob(dataRow, "text"),
                                    3,
                                    out dateCreated);

                                // The decompressed bytes are converted to a string through
                                // SysConvert before the record is built.
                                ModelOpeningStatementRecord record =
                                    new ModelOpeningStatementRecord(
                                        SysConvert.ByteArrayToString(uncompressedMOS),
                                        dateCreated);

                                // Both Add and Update use the target table's own Profile, not the
                                // profile from the old row.
                                success = newTable.Add(newTable.Profile, name, record);
                                if (!success && existingKeys.Contains(name)) {

                                    // Update runs only when Add failed and the name was in the
                                    // snapshot of existing keys.
                                    success = newTable.Update(newTable.Profile, name, record);
                                }
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // Every non-null row is reported under its trimmed name.
                        FinishOne(name, success, skip, stats, reason, migrateParams);
                    }
                }
            }
            return stats.Failed == 0;
        }

        /// <summary>exceptions are caught &amp; logged</summary>
        /// <returns>true if all migrations succeeded or none were required</returns>
        bool MigrateNarrativeSections([NotNull]MigrateParams migrateParams,
            [NotNull]MigrateStats stats) {

            // this table may be null if user told us not to create it, &
            //  and it couldn't be found
            NarrativeSectionsPrevious oldTable =
                (NarrativeSectionsPrevious)GetSimpleTable(
                    MigrateTableEnum.NarrativeSections, migrateParams.OldTables);
            // A null old table returns true without reading or reporting anything.
            if (oldTable == null) {
                return true; // success
            }
            // No existing keys are gathered and nothing is ever skipped here, because the target's
            // sections are replaced rather than merged.
            INarrativeSection newTable = (INarrativeSection)GetTargetTable(
                MigrateTableEnum.NarrativeSections, migrateParams.NewTables, false);

            // proceed
            DataRowCollection allOldRows;
            // If GetDataRows returns false, nothing is deleted or added, and the result depends
            // only on failures already in stats.
            if (oldTable.GetDataRows(out allOldRows)) {

                for (int ii = allOldRows.Count, index = 0; index < ii; index++) {

                    bool success = false; // innocent until proven guilty

                    string reason = string.Empty;

                    // If the first row is null, the index-zero branch never runs, so the existing
                    // sections are not deleted.
                    DataRow dataRow = allOldRows[index];
                    if (dataRow != null) {

                        // The trimmed name is used both as the section name and as the label.
                        string name = ColumnAsString(dataRow, "name").Trim();
                        try {

                            // first row? delete the target's existing sections
                            if (index == 0) {

                                // DeleteAll runs once, on the first row, before any section is
                                // added; a negative return fails that row. Later rows are still
                                // added even when the deletion failed.
                                success = newTable.DeleteAll() >= 0;
                                if (!success) {
                                    reason = "existing Narrative Sections could not be deleted";
                                }
                            }
                            else {
                                // Rows after the first start out successful, so they go straight
                                // on to AddSection.
                                success = true; // dummy check
                            }

                            if (success) {

                                // The section contents come from the old instructions column,
                                // untrimmed.
                                string contents = ColumnAsString(dataRow, "instructions");

                                // AddSection's result decides the outcome; a false return leaves
                                // reason empty.
                                success = newTable.AddSection(name, contents);
                            }
                        }
                        catch (Exception exc) {

                            reason = exc.Message;
                            success = false;
                        }
                        // skip is always false here, because every non-null row is either added or
                        // fails.
                        FinishOne(name, success, false, stats, reason, migrateParams);
                    }
                }
            }
            // The result counts every failure in stats, including failures recorded before this
            // routine ran.
            return stats.Failed == 0;
        }

    } // end MigrateEngine
} // end Ixrerio.App.FieldApp
