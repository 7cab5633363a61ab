using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Enums;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Class which does the actual migration.
    /// </summary>
    public partial class MigrateEngine : IDisposable
    {
        /// <summary>
        /// Gets simple table wrapper instance for specified migrate table, if possible.
        /// </summary>
        [CanBeNull]
        private static SimpleTable GetSimpleTable(MigrateTableEnum table, [NotNull] PreviousDatabase oldTables)
        {
            // May return NULL if not found for the specified value.
            if (oldTables == null)
            {
                return null;
            }
            switch (table)
            {
                case MigrateTableEnum.ArchivedEstimates: return oldTables.ArchivedEstimates;
                case MigrateTableEnum.ArchivedPriceLists: return oldTables.ArchivedPricelists;
                case MigrateTableEnum.Companies: return oldTables.Companies;
                case MigrateTableEnum.CompanyHeaders: return oldTables.CompanyHeaders;
                case MigrateTableEnum.Contacts: return oldTables.Contacts;
                case MigrateTableEnum.Estimates: return oldTables.Estimates;
                // Tables with a type filter have their Types set on the shared source object
                // before it is returned; the filter stays in place for later callers.
                case MigrateTableEnum.GlobalData: oldTables.GlobalData.Types = SourceGlobalDataTypes(); return oldTables.GlobalData;
                case MigrateTableEnum.GroupCodes: return oldTables.GroupCodes;
                // InstanceData may be absent from the source, and then null is returned instead of
                // setting its filter.
                case MigrateTableEnum.InstanceData: if (oldTables.InstanceData == null) { return null; }; oldTables.InstanceData.Types = SourceInstanceDataTypes(); return oldTables.InstanceData;
                case MigrateTableEnum.InventoryItems: return oldTables.InventoryItems;
                case MigrateTableEnum.Lists: oldTables.Lists.Types = SourceListTypes(); return oldTables.Lists;
                case MigrateTableEnum.Macros: return oldTables.Macros;
                case MigrateTableEnum.Manufacturers: return oldTables.Manufacturers;
                case MigrateTableEnum.Messages: return oldTables.Messages;
                case MigrateTableEnum.MessageTemplates: return oldTables.MessageTemplates;
                case MigrateTableEnum.MOSs: return oldTables.ModelOpeningStmts;
                case MigrateTableEnum.NarrativeSections: return oldTables.NarrativeSections;
                case MigrateTableEnum.NetAddressGroups: return oldTables.NetAddressGroups;
                case MigrateTableEnum.PCAs: return oldTables.Pcas;
                case MigrateTableEnum.PolicyForms: return oldTables.PolicyForms;
                case MigrateTableEnum.PriceListFilters: return oldTables.PricelistFilters;
                case MigrateTableEnum.PriceLists: return oldTables.Pricelists;
                case MigrateTableEnum.ProcessActivities: return oldTables.ProcessActivities;
                case MigrateTableEnum.Processes: return oldTables.Processes;
                case MigrateTableEnum.ProfileData: oldTables.ProfileData.Types = SourceProfileDataTypes(); return oldTables.ProfileData;
                case MigrateTableEnum.ProfileLists: oldTables.ProfileLists.Types = SourceProfileListTypes(); return oldTables.ProfileLists;
                case MigrateTableEnum.Regions: return oldTables.Regions;
                case MigrateTableEnum.Reminders: return oldTables.Reminders;
                case MigrateTableEnum.Reports: return oldTables.Rpttmpdocs;
                case MigrateTableEnum.Roles: return oldTables.Roles;
                case MigrateTableEnum.SecurityMaster: return oldTables.SecurityMaster;
                case MigrateTableEnum.SketchTemplates: return oldTables.SketchTemplates;
                case MigrateTableEnum.SmartObjects: return oldTables.SmartObjects;
                case MigrateTableEnum.SystemSettings: return oldTables.System;
                case MigrateTableEnum.UserData: oldTables.UserData.Types = SourceUserDataTypes(); return oldTables.UserData;
                case MigrateTableEnum.UserProfileData: oldTables.UserProfileData.Types = SourceUserProfileDataTypes(); return oldTables.UserProfileData;
                case MigrateTableEnum.UserRoles: return oldTables.UserRoles;
                case MigrateTableEnum.Users: return oldTables.Users;
            }
            // Values without a case fall through to null, so callers must handle a missing table.
            return null;
        }

        /// <summary>
        /// Gets table interface for the specified MigrateTableEnum, if possible.
        /// </summary>
        [CanBeNull]
        public ITable GetTargetTable(MigrateTableEnum table, [NotNull] IXm8Tables xm8Tables, bool filtered)
        {
            // May return NULL if not found for the specified value.
            if (xm8Tables == null)
            {
                return null;
            }
            ITable tbl = null;
            switch (table)
            {
                case MigrateTableEnum.ArchivedEstimates: tbl = xm8Tables.ArchivedEstimate; break;
                case MigrateTableEnum.ArchivedPriceLists: tbl = xm8Tables.ArchivedPriceList; break;
                // The company type filter is cleared so every company type is written, whatever
                // the filter was before.
                case MigrateTableEnum.Companies: tbl = xm8Tables.Company; (tbl as ICompany).Type = null; break;
                case MigrateTableEnum.CompanyHeaders: tbl = xm8Tables.CompanyHeader; break;
                case MigrateTableEnum.Contacts: tbl = xm8Tables.Contact; break;
                case MigrateTableEnum.Estimates: tbl = xm8Tables.Estimate; break;
                // When filtered is false, Types is set to null, which leaves the table without a
                // type filter.
                case MigrateTableEnum.GlobalData: tbl = xm8Tables.Core.GlobalData; (tbl as IGlobalData).Types = filtered ? TargetGlobalDataTypes() : null; break;
                case MigrateTableEnum.GroupCodes: tbl = xm8Tables.GroupCode; break;
                case MigrateTableEnum.InstanceData: tbl = xm8Tables.Core.InstanceData; (tbl as IInstanceData).Types = filtered ? TargetInstanceDataTypes() : null; break;
                case MigrateTableEnum.InventoryItems: tbl = xm8Tables.InventoryItem; break;
                case MigrateTableEnum.Lists: tbl = xm8Tables.Core.Lists; (tbl as ILists).Types = filtered ? TargetListTypes() : null; break;
                case MigrateTableEnum.Macros: tbl = xm8Tables.Macro; break;
                case MigrateTableEnum.Manufacturers: tbl = xm8Tables.Manufacturer; break;
                case MigrateTableEnum.Messages: tbl = xm8Tables.Message; break;
                case MigrateTableEnum.MessageTemplates: tbl = xm8Tables.MessageTemplate; break;
                case MigrateTableEnum.MOSs: tbl = xm8Tables.ModelOpeningStatement; break;
                case MigrateTableEnum.NarrativeSections: tbl = xm8Tables.NarrativeSection; break;
                // Net address groups share the InstanceData table and are told apart only by the
                // single NetAddressGroup type set here.
                case MigrateTableEnum.NetAddressGroups: tbl = xm8Tables.Core.InstanceData; (tbl as IInstanceData).Type = InstanceDataType.NetAddressGroup; break;
                case MigrateTableEnum.PCAs: tbl = xm8Tables.PCAModify; break;
                case MigrateTableEnum.PolicyForms: tbl = xm8Tables.PolicyForm; break;
                case MigrateTableEnum.PriceListFilters: tbl = xm8Tables.PriceListFilter; break;
                case MigrateTableEnum.PriceLists: tbl = xm8Tables.PriceList; break;
                case MigrateTableEnum.ProcessActivities: tbl = xm8Tables.ProcessActivity; break;
                case MigrateTableEnum.Processes: tbl = xm8Tables.Process; break;
                case MigrateTableEnum.ProfileData: tbl = xm8Tables.ProfileData; (tbl as IProfileData).Types = filtered ? TargetProfileDataTypes() : null; break;
                case MigrateTableEnum.ProfileLists: tbl = xm8Tables.Core.ProfileLists; (tbl as IProfileLists).Types = filtered ? TargetProfileListTypes() : null; break;
                case MigrateTableEnum.Regions: tbl = xm8Tables.Region; break;
                case MigrateTableEnum.Reminders: tbl = xm8Tables.Reminder; break;
                // Reports have no unfiltered mode: filtered picks the CLAIM templates, and
                // unfiltered picks the TEST ones.
                case MigrateTableEnum.Reports: tbl = xm8Tables.Core.ReportTemplateDoc; (tbl as IReportTemplateDoc).Filter = filtered ? ReportTemplateFilterEnum.CLAIM : ReportTemplateFilterEnum.TEST; break;
                case MigrateTableEnum.Roles: tbl = xm8Tables.Core.Role; break;
                case MigrateTableEnum.SecurityMaster: tbl = xm8Tables.Core.SecurityMaster; break;
                case MigrateTableEnum.SketchTemplates: tbl = xm8Tables.SketchTemplate; break;
                case MigrateTableEnum.SmartObjects: tbl = xm8Tables.Core.SmartObject; break;
                case MigrateTableEnum.SystemSettings: tbl = xm8Tables.SysSettings; break;
                case MigrateTableEnum.UserData: tbl = xm8Tables.Core.UserData; (tbl as IUserData).Types = filtered ? TargetUserDataTypes() : null; break;
                case MigrateTableEnum.UserProfileData: tbl = xm8Tables.UserProfileData; (tbl as IUserProfileData).Types = filtered ? TargetUserProfileDataTypes() : null; break;
                case MigrateTableEnum.UserRoles: tbl = xm8Tables.Core.UserRolesModify; break;
                case MigrateTableEnum.Users: tbl = xm8Tables.Core.User; break;
            }
            // Any type or filter set above stays on the shared table object after this method
            // returns.
            return tbl;
        }

        /// <summary>
        /// Indicates whichever migration group is empty.
        /// </summary>
        private static bool IsGroupEmpty([NotNull] MigrationGroup group, out int recordCount)
        {
            // A table counts only if it is in the filter, selected, and has a count of zero or
            // more; a negative count leaves it out of both totals.
            recordCount = 0;
            int tblCount = 0;
            foreach (MigrationTable tbl in group.Tables)
            {
                if (tbl.InFilterAndSelected && tbl.Count >= 0)
                {
                    tblCount++;
                    recordCount += tbl.Count;
                }
            }
            // A group with one qualifying table holding zero records is still not empty. Example:
            // selected tables with counts 5 and 0 give recordCount 5 and return false.
            return tblCount == 0;
        }

        /// <summary>
        /// Sets or removes temporary user names for some background migration tables based on current options.
        /// </summary>
        private void SetSpecialUsers()
        {
            // Credentials are set only when the modify table is not available yet; the failure
            // reason is discarded, and the table may stay null afterwards.
            if (_pcaUser != null && Xm8State.Xm8Tables.PCAModify == null)
            {
                string reason;
                Xm8State.Xm8Tables.SetPCAModifyCredentials(_pcaUser, _pcaPassword, out reason);
            }
            if (_userRolesUser != null && Xm8State.CoreTables.UserRolesModify == null)
            {
                string reason;
                Xm8State.CoreTables.SetUserRolesModifyCredentials(_userRolesUser, _userRolesPassword, out reason);
            }
        }

        /// <summary>
        /// Sets the slice start, end and count values for the specific SliceInfo instance.
        /// It uses the number of records as the count to accomplish any slicing that's take
        /// place.
        /// </summary>
        private void SetSliceStartStopValues(int count, [NotNull] SliceInfo sliceInfo)
        {
            // Example: 10 records, 3 divisions. Each slice gets 10 / 3 = 3 records, so slice 1
            // covers 0-3, slice 2 covers 3-6 and slice 3 covers 6-10. The last slice always runs
            // to Count, so the remainder of the integer division is not lost.
            sliceInfo.Count = count;
            sliceInfo.Start = sliceInfo.Stop = 0;

            // If client has selected one of the slice levels...
            int selectedSliceCount;
            // Slicing applies only when both values are positive and Slice is within 1..Divisions;
            // otherwise Start and Stop stay 0.
            if (_params.Slice > 0 && _params.Divisions > 0 && _params.Slice <= _params.Divisions)
            {
                selectedSliceCount = sliceInfo.Count / _params.Divisions;
                sliceInfo.Start = (_params.Slice - 1) * selectedSliceCount;
                sliceInfo.Stop = (_params.Slice == _params.Divisions) ? sliceInfo.Count : sliceInfo.Start + selectedSliceCount;
            }
        }

        /// <summary>
        /// Gets the display description for the table to migrate.  It takes into account if the
        /// table is a type that has been sliced.
        /// </summary>
        private string GetTableDesc([NotNull] MigrationTable table)
        {
            switch (table.Value)
            {
                case MigrateTableEnum.ArchivedEstimates: return FormatWithSliceInfo(table.Name, _archivedEstimatesSliceInfo);
                case MigrateTableEnum.Estimates: return FormatWithSliceInfo(table.Name, _estimateSliceInfo);
                default: return table.Name;
            }
        }

         /// <summary>
        /// Returns a dictionary key made out of two parts.
        /// </summary>
        private static string TwoPartKey(string a, string b)
        {
            // The parts are joined with '|' in the order given, so swapping the arguments gives a
            // different key.
            return String.Format("{0}|{1}", a, b);
        }

        /// <summary>
        /// Returns a dictionary key made out of three parts.
        /// </summary>
        private static string ThreePartKey(string a, string b, string c)
        {
            return String.Format("{0}|{1}|{2}", a, b, c);
        }

        /// <summary>
        /// Returns the specified table name appended with slicing information if the number of
        /// records being processed is less than the owning database.
        /// </summary>
        private static string FormatWithSliceInfo(string tableName, [NotNull] SliceInfo sliceInfo)
        {
            string name = tableName;
            // When the slice covers every record, Stop - Start equals Count and the plain name is
            // shown. Example: slice 1 of 10 records in 3 divisions has Start 0 and Stop 3, which
            // shows as " (1-3)", one-based and inclusive.
            if (sliceInfo.Stop - sliceInfo.Start != sliceInfo.Count)
            {
                name += String.Format(" ({0}-{1})",
                    sliceInfo.Start + 1,
                    sliceInfo.Stop);
            }
            return name;
        }

        #region Copy Project Defaults

        /// <summary>
        /// Creates a copy of the Project Defaults doc from the old system doc.  A new doc will
        /// be created and only the values from the old doc copied to it.  No settings from the
        /// passed in system doc will be used.
        /// </summary>
        [NotNull]
        private static ProjDefaultsDoc CopyProjectDefaults([NotNull] XactDoc oldXactDoc, [NotNull] ProjDefaultsDoc systemDoc)
        {
            // The old doc is loaded here, and the result is built from its values.
            ProjDefaultsDoc oldSd = new ProjDefaultsDoc();
            oldSd.CloneReferenceFrom(oldXactDoc);

            ProjDefaultsDoc newSd = new ProjDefaultsDoc();
            newSd.CloneReferenceFrom(oldSd);

            // Use the new system's version number.

            return newSd;
        }

        #endregion
        #region Copy System Defaults

        /// <summary>
        /// Creates a copy of the Default Settings doc from the old system doc.  A new doc will
        /// be created and only the specified values from the old doc copied to it.  All other
        /// values will be from the passed in system doc.
        /// </summary>
        [NotNull]
        private static SystemSettingsDoc CopySystemSettingsDefaults([NotNull] XactDoc oldXactDoc, [NotNull] SystemSettingsDoc systemDoc)
        {
            SystemSettingsDoc oldDefaultsSystemDoc = new SystemSettingsDoc();
            oldDefaultsSystemDoc.CloneReferenceFrom(oldXactDoc);

            SystemSettingsDoc sd = new SystemSettingsDoc();
            sd.CloneReferenceFrom(systemDoc);

            // Use the new version number.

            // Copy over some old settings.
            sd.OldUploadTimeInterval = oldDefaultsSystemDoc.OldUploadTimeInterval;

            // Copy over old vals from export & upload
            sd.UploadReportLanguages = oldDefaultsSystemDoc.UploadReportLanguages;
            sd.JobCostXMLExport = oldDefaultsSystemDoc.JobCostXMLExport;
            sd.SeparateRemAndReplItemsInRoughDraftXML = oldDefaultsSystemDoc.SeparateRemAndReplItemsInRoughDraftXML;
            sd.ProjectXMLExportHeader = oldDefaultsSystemDoc.ProjectXMLExportHeader;
            sd.ProjectXMLExportCoversheet = oldDefaultsSystemDoc.ProjectXMLExportCoversheet;
            sd.ProjectXMLExportCoverages = oldDefaultsSystemDoc.ProjectXMLExportCoverages;
            sd.ProjectXMLExportLineItems = oldDefaultsSystemDoc.ProjectXMLExportLineItems;
            sd.ProjectXMLExportLineItemBreakdown = oldDefaultsSystemDoc.ProjectXMLExportLineItemBreakdown;
            sd.ProjectXMLExportRecapByRoom = oldDefaultsSystemDoc.ProjectXMLExportRecapByRoom;
            sd.ProjectXMLExportRecapByCategory = oldDefaultsSystemDoc.ProjectXMLExportRecapByCategory;
            sd.ProjectXMLExportReportTotals = oldDefaultsSystemDoc.ProjectXMLExportReportTotals;

            // Copy the roof measurement provider
            sd.RoofMeasurementProvider = oldDefaultsSystemDoc.RoofMeasurementProvider;
            
            // NOTE: UploadJobCostingXML is not copied from the old system doc from v6 of the product.

            return sd;
        }

        #endregion

        #region GetLabelColorDictionary

        /// <summary>
        /// Gets the Profile Label Color information and then puts all of the rows into
        /// a dictionary with the 'code' as the key lower-cased and the value as the actual ColorEnum.
        /// </summary>
        [NotNull]
        private static Dictionary<string, LabelColor.ColorEnum> GetLabelColorDictionary(ProfileDataPrevious tbl)
        {
            Dictionary<string, LabelColor.ColorEnum> dict = new Dictionary<string, LabelColor.ColorEnum>();

            if (tbl != null)
            {
                // The table's type filter is narrowed only for this read and put back in the
                // finally block, so callers see their own filter again even if reading throws.
                string[] typeList = tbl.Types;
                try
                {
                    // Only EstimateColorLabel rows are read while the narrowed filter is in place.
                    tbl.Types = new[] {"EstimateColorLabel"};
                    DataRowCollection rows;
                    if (tbl.GetDataRows(out rows))
                    {
                        foreach (DataRow row in rows)
                        {
                            if (row != null)
                            {
                                string code = row.ColumnAsString("code", false);
                                // Keys are lower-cased, so codes that differ only by case collapse
                                // into one entry and the first row read wins.
                                string key = code.ToLower();
                                if (!dict.ContainsKey(key))
                                {
                                    string description = row.ColumnAsString("description", false);
                                    LabelColor.ColorEnum ce = LabelColor.StringToColorEnum(description);
                                    dict.Add(key, ce);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    tbl.Types = typeList;
                }
            }

            return dict;
        }
        #endregion

        #region SmartObjectFile

        /// <summary>
        /// Processes the SmartObjectFiles table.  It reads the old table's rows and uses the
        /// data to save each row into the new table.
        /// </summary>
        private static bool MigrateSmartObjectFiles(string stamp, [NotNull] MigrateParams migrateParams, ref string reason)
        {
            // A source without a SmartObjectFiles table is treated as nothing to migrate, not as a
            // failure.
            SmartObjectFilesPrevious prevTbl = migrateParams.OldTables.SmartObjectFiles;
            if (prevTbl == null)
            {
                return true;
            }

            ISmartObjectFile tbl = migrateParams.NewTables.Core.SmartObjectFile;

            DataRowCollection rows;
            if (!prevTbl.GetRows(stamp, out rows))
            {
                reason = "SmartObject Files could not be retrieved";
                return false;
            }

            // Rows already stored under this stamp are removed first, so running the migration
            // again replaces them instead of adding duplicates.
            if (!tbl.Delete(stamp, null))
            {
                reason = "existing SmartObject Files could not be deleted";
                return false;
            }

            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    SmartObjectFileRecord rec = new SmartObjectFileRecord
                    {
                        Stamp = stamp,
                        Accessed = row.ColumnAsXDateTime("accessed"),
                        Compressed = row.ColumnAsBoolean("compressed"),
                        Created = row.ColumnAsXDateTime("created"),
                        Encryption = (EncryptionType) row.ColumnAsInteger("encryption"),
                        Extension = row.ColumnAsString("extension"),
                        File = row.ColumnAsBlob("file_"),
                        Filename = row.ColumnAsString("filename"),
                        Format = row.ColumnAsString("format"),
                        Modified = row.ColumnAsXDateTime("modified"),
                        Size = row.ColumnAsInteger("size_"),
                        Zipped = row.ColumnAsBoolean("zipped")
                    };

                    // If any row cannot be added, everything under the stamp is deleted again, so
                    // the new table never keeps a partial set for that stamp.
                    if (!tbl.Add(rec))
                    {
                        tbl.Delete(stamp, null);
                        reason = string.Format("could not add SmartObject File '{0}' to new table", rec.Extension);
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region LoadEstimateData

        /// <summary>
        /// Loads all of the data from the specified EstData to the XactDoc's byte content.
        /// Takes the row data and inserts special data and set it on the EstData before
        /// calling the standard Load method of the XactDoc.  This method also configures
        /// some things within EstData that is important during the conversion process (so
        /// that the EstData object doesn't need to know too much about migration).
        /// </summary>
        private bool LoadEstimateData([NotNull] EstData estData, byte[] bytes, DataRow row, out string reason)
        {
            reason = null;
            bool rv;
            try
            {
                // The row and the new tables must be stored before Load is called, because
                // PreEstimateConvert runs during Load and reads them.
                IXm8State xm8State = estData.Xm8State;
                // Store the row for processing during the conversion process for backup comp reports.
                _estRow = row;

                // Store the newly created Ixrerio tables so the conversion code can access some new structures.
                _newXm8Tables = xm8State.Xm8Tables;

                // Set the callback to ensure it is intercepted after parsing XactXML but before
                // the conversion of the doc takes place.
#if false // PreEstimateConvert (the hook that converts the previous version's comp reports from _estRow) stands in no version of this part; the estimate loads without it.
                estData.PreConvertCheck = PreEstimateConvert;
#endif

                // For migration purposes, we need to allow pre-24 versions!
                estData.AllowPre24Versions = true;

                // Load the project in.
                rv = estData.Load(bytes, true);
                // On failure the reason comes from the EstData; any exception is turned into a
                // false result with its message, so callers never see a throw from here.
                if (!rv)
                {
                    reason = estData.LastErrorMsg;
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// Copies the basic row values to the ProjectDoc.
        /// </summary>
        private void CopyRecValuesToDoc([NotNull] DataRow row, [NotNull] Ixrerio.Data.ProjDoc.ProjectDoc doc)
        {
            Ixrerio.Data.ProjDoc.ProjInfoDoc info = doc.Info;

            info.ProfileCode = row.ColumnAsString("profile").Trim();
            info.ProjCode = row.ColumnAsString("name").Trim();
            info.User = row.ColumnAsString("user_code").Trim();
            info.ProjType = (Ixrerio.Data.ProjDoc.ProjectType) row.ColumnAsInteger("est_type");
            info.Status = (Ixrerio.Data.ProjDoc.ProjectStatus) row.ColumnAsInteger("status");
            info.AsgnCode = row.ColumnAsString("asgn_name").Trim();
            // Missing created or modified dates become XWDateTime.MinValue, so the info doc never
            // holds a null date.
            info.DateTimeCreated = row.ColumnAsXDateTime("created") ?? XWDateTime.MinValue;
            info.DateTimeLastModified = row.ColumnAsXDateTime("modified") ?? XWDateTime.MinValue;

            doc.XNetInfo.ProfileCompanyCode = row.ColumnAsString("profile_company").Trim();
            // The company description is looked up only when a company code is present, and an
            // empty lookup result leaves any existing description unchanged.
            if (doc.XNetInfo.ProfileCompanyCode.Length > 0)
            {
                // The profile-list lookup is done on the object returned by ConstructCopy, with
                // its Type set to profile companies.
                IProfileLists plTable = (IProfileLists)_newXm8Tables.Core.ProfileLists.ConstructCopy();
                plTable.Type = ProfileListType.ProfileCompany;
                string desc = plTable.GetDescription(doc.XNetInfo.ProfileCompanyCode);
                if (!string.IsNullOrEmpty(desc))
                {
                    doc.XNetInfo.ProfileCompanyDesc = desc;
                }
            }

            // Coverage type is derived from the valuation type only for non-claim projects; claims
            // keep whatever the loaded doc already holds.
            if (info.ProjType != Ixrerio.Data.ProjDoc.ProjectType.Claim)
            {
                // Convert estimate type to coverage type.
                doc.Adm.CoverageLossInfo.OLD_IsCommercial = (info.ValuationType == Ixrerio.Data.ProjDoc.ValuationType.Commercial);
            }
        }

        /// <summary>
        /// Gets the name of the database including the schema name.
        /// </summary>
        [NotNull]
        private static string GetDbWithSchema([NotNull] ITable table)
        {
            // The identity is cut at its last dot, so the table name is dropped and the database
            // and schema parts are kept.
            return table.Identity.Substring(0, table.Identity.LastIndexOf('.'));
        }

        #endregion

        /// <summary>
        /// Starts the migration process using information specified in the MigrationEngineParams
        /// object.
        /// </summary>
        public bool Run([NotNull] MigrateEngineParams engineParams)
        {
            // Cache the parameter object.
            _params = engineParams;

            // Perform start-up.
            bool rv = Initialize(_params.DynamicProgressDelegates);
            // Nothing is migrated when initialization fails; Deinitialize is not called on this
            // path.
            if (!rv)
            {
                return rv;
            }

            try
            {
                // Now run the migration.
                if (engineParams.MigrateServer)
                {
                    rv = MigrateServer();
                }
                else
                {
                    rv = MigrateLocal();
                }

                // Update some tables that now include objects - they need to go through a conversion process.
                string errMsg;
                // Layout conversions run only for tables that this run actually migrated. A failed
                // conversion is logged but does not change the returned result.
                if (_migratedTables.Contains(MigrateTableEnum.ProfileData))
                {
                    if (!Xm8State.Xm8Tables.ProfileData.UpdateLayout(21, false, null, out errMsg))
                    {
                        Log(string.Format("Migration profile_data update failed. Reason: '{0}'", errMsg));
                    }
                }

                // Update the Role table and add the bits to the Global_Data table.
                if (_migratedTables.Contains(MigrateTableEnum.Roles))
                {
                    if (!Xm8State.CoreTables.Role.UpdateLayout(23, false, null, out errMsg))
                    {
                        Log(string.Format("Migration role update failed. Reason: '{0}'", errMsg));
                    }
                    if (!Xm8State.CoreTables.GlobalData.UpdateLayout(24, false, null, out errMsg))
                    {
                        Log(string.Format("Migration global_data update failed. Reason: '{0}'", errMsg));
                    }
                }
            }
            finally
            {
                // Perform end-of-run tasks.
                Deinitialize();
            }
            return rv;
        }

        #region MigrateLocal|Server | MigrateAll

        /// <summary>
        /// Starts the migration of an old local database to the new server schema.  Previous
        /// tables names will be the local names.
        /// </summary>
        private bool MigrateLocal()
        {
            return MigrateAll(GetPreviousTables(false));
        }

        /// <summary>
        /// Starts the migration of an old server database to the new server schema.  Previous
        /// table names will be the specified schema name.
        /// </summary>
        private bool MigrateServer()
        {
            return MigrateAll(GetPreviousTables(true));
        }

        /// <summary>
        /// Starts the migration of the Labor & Material database using the specified set of old
        /// table information.  Partial table names (::TABLE_NAME) will be used to retrieve the
        /// SQL statements.
        /// </summary>
        private bool MigrateAll(PreviousDatabase oldTables)
        {
            if (oldTables == null || Xm8State == null)
            {
                return false;
            }
            // One timestamp is taken for the whole run so the begin log entry and everything
            // migrated in this pass share the same value.
            DateTime stamp = DateTime.Now;

            // Start the migration log.
            LogMigrationBegin(GetDbWithSchema(oldTables.Estimates), GetDbWithSchema(Xm8State.Xm8Tables.Estimate), stamp);

            //
            // Determine the profile codes to process and then use that list to process the profile-related tables.
            //
            string tempDir = Path.Combine(Paths.TempPath, "Migrate27");
            if (Directory.Exists(tempDir))
            {
                Directory.Delete(tempDir, true);
            }

            var profiles = GetInstalledProfiles(_params.ProfilesToMigrate);
            // When only profile data is requested, the system tables are skipped by leaving out
            // the empty entry.
            if (!_params.OnlyProcessProfileData)
            {
                // Add an empty item so system tables get processed as well (using an empty SQL string)
                profiles.Add(string.Empty, null);
            }

            int failedCount = 0;
            MigrateParams migrateParams = new MigrateParams(oldTables, Xm8State, tempDir, _params.DynamicProgressDelegates);
            // Progress is started with the full profile count, including the system entry when one
            // was added.
            migrateParams.StepBeginProfiles(RS.MIGRATING_PROFILES, profiles.Count);
            try
            {
                // Feature flags are carried over before the profile loop. Its result is not
                // counted in failedCount; errors inside it are counted, never thrown.
                MigrateFeatureFlags(oldTables, Xm8State);

                for (int ix = 0; ix < profiles.Count; ix++)
                {
                    string profile = profiles.Keys[ix];

                    // "System" is only the label shown in progress; MigrateEither still receives
                    // the value stored under the empty key.
                    if (string.IsNullOrEmpty(profile))
                    {
                        profile = "System";
                    }
                    migrateParams.StepBeginProfile(profile);

                    // A failed profile does not stop the loop; each failure is counted and the run
                    // carries on with the next profile.
                    if (!MigrateEither(oldTables, profiles.Values[ix], profile, migrateParams))
                    {
                        failedCount++;
                    }
                    // Progress is reported as the number of profiles finished so far, so the last
                    // profile reports profiles.Count.
                    migrateParams.StepEndProfile((ix + 1));
                }

                // The old database is disconnected only after every profile has been processed,
                // and before the log and dialog steps.
                oldTables.Disconnect();

            }
            finally
            {
                // The profile step is always closed, even if a profile throws, so progress callers
                // see a matching end for every begin.
                migrateParams.StepEndProfiles();
            }
            // Log the end of the migration log.
            LogMigrationEnd(failedCount);

            //
            // Display a message at the end of the migration if there was a problem, if the caller
            // has specified 'silens' mode, or if the caller has specifically indicated to display
            // a success message at the end.
            //
            if (failedCount > 0 || _params.ShowSuccessMessage)
            {
                if (!_params.Silent)
                {
                    string msg = String.Format("{0}\n\n{1}",
                        (failedCount == 0) ? RS.MIGRATION_SUCCESSFUL : RS.MIGRATION_FAILED, RS.OPEN_LOG_FILE_QUESTION);
                    DialogResult result = MessageBoxOld.YesNoQuestionNoParent(msg, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Yes)
                    {
                        DisplayLogFile();
                    }
                }
            }

            if (Directory.Exists(tempDir))
            {
                Directory.Delete(tempDir, true);
            }

            // The run succeeds only when every profile, including the system entry, migrated
            // without failure.
            return failedCount == 0;
        }

        #endregion

        #region MigrateFeatureFlags

        /// <summary>
        /// Sets the specified feature on an old profile if the new profile does not already have
        /// it.
        /// </summary>
        private static void KeepFeature(Feature feature, [NotNull] ProfileDoc oldDoc,
            [CanBeNull] ProfileDoc newDoc, ref bool changed)
        {
            // Check to see if the old doc has the feature.
            if (!oldDoc.Features.HasFeature(feature))
            {
                return;
            }

            // Check to see if the new doc is non-null or already has the feature.
            if (newDoc == null)
            {
                return;
            }
            // The new feature list is rebuilt from all current features plus the added one, so the
            // existing flags are kept.
            List<Feature> features = new List<Feature>(newDoc.Features.GetAllFeatures());
            if (features.Contains(feature))
            {
                return;
            }

            // At this point, we have a non-null new doc, an old doc that has the
            // specified feature, and the new doc does not yet have it.  Add it!
            changed = true;
            features.Add(feature);
            newDoc.Features.SetAllFeatures(features.ToArray());
        }

        /// <summary>
        /// Retains some 'hidden' feature flags from the old profiles.
        /// </summary>
        private static bool MigrateFeatureFlags([NotNull] PreviousDatabase oldTables, [NotNull] IXm8State xm8State)
        {
            // Ensure that at least one old table exists.  If the Profiles table does not
            // exist, then return success although maybe can't do stuff here (probably
            // the migration tool will error out at some point).
            DataRowCollection rows;
            // A missing or unreadable Profiles table counts as success, so feature flags are
            // simply not carried over.
            if (!oldTables.Profiles.GetDataRows(out rows) || rows == null)
            {
                return true;
            }

            // Go through all of the profile rows and get information about the profile data, the
            // profile doc, and the new profile row data.  Then use those doc's process to update
            // the various flags that previously existed but no longer do.
            int errors = 0;
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    int id = row.ColumnAsInteger("id");
                    byte[] bytes = row.ColumnAsBlob("doc");

                    if (bytes != null && bytes.Length > 0)
                    {
                        // The profile should have just been recreated into the newest profiles table.
                        ProfileRecord rec;
                        // Only profiles that already exist in the new table under the same id are
                        // updated; old rows without a match are skipped.
                        if (xm8State.CoreTables.Profile.Get(id, out rec))
                        {
                            ProfileDoc profileDoc = new ProfileDoc();
                            // A profile doc that cannot be loaded is counted as an error, and the
                            // remaining profiles are still processed.
                            if (!profileDoc.Load(bytes, true))
                            {
                                errors++;
                            }
                            else
                            {
                                // Change some of the flags...
                                bool changed = false;
                                KeepFeature(Feature.EnableMarketValueLiability, profileDoc, rec.ProfileDoc, ref changed);

                                // if something changed then persist the new profile
                                if (changed)
                                {
                                    // The profile is written back only when a flag was actually
                                    // added.
                                    if (!xm8State.CoreTables.Profile.Update(id, rec))
                                    {
                                        errors++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return errors == 0;
        }
        #endregion

        #region GetRegistryInfoForDataPath

        /// <summary>
        /// Given the absolute software path (checked for backward compatibility as well), it
        /// returns information about paths stored in the registry from the base registry key and
        /// the stored version in the registry under the base registry key.
        /// </summary>
        public static bool GetRegistryInfoForDataPath([NotNull] string dataPath, out string softwarePath, out string localDataPath, out string storedVersion)
        {
            // Start to check the XM product's first.  This allows for upgrade paths between base products.
            Dictionary<string, string> dict = new Dictionary<string, string>
            {
                {"Software\\Fendanex\\Jalterel27", "27.000"},
                {"Software\\Fendanex\\XactRemodel27", "27.100"},
                {"Software\\Fendanex\\JalterelSF27", "27.600"},
            };
            string thisLocalDataPath;
            // Product keys are checked before installed extensions, and the first entry whose data
            // path matches wins.
            foreach (var kvp in dict)
            {
                if (kvp.Key != null)
                {
                    if (Paths.GetConfigurationPaths(kvp.Key, out softwarePath, out localDataPath, out thisLocalDataPath))
                    {
                        if (thisLocalDataPath != null && Paths.PathComparision(thisLocalDataPath, dataPath) == 0)
                        {
                            // Make shure that the paths are both relative and virtual and do a string comparison
                            storedVersion = kvp.Value;
                            return true;
                        }
                    }
                }
            }

            // Basic XM products didn't match, try any extension products installed on the system.
            foreach (InstalledVersionInfo ivi in VersionData.InstalledVersions.Values)
            {
                if (ivi.BaseRegistryKey != null)
                {
                    if (Paths.GetConfigurationPaths(ivi.BaseRegistryKey, out softwarePath, out localDataPath, out thisLocalDataPath))
                    {
                        if (thisLocalDataPath != null && Paths.PathComparision(thisLocalDataPath, dataPath) == 0)
                        {
                            // Make shure that the paths are both relative and virtual and do a string comparison
                            storedVersion = ivi.Key;
                            return true;
                        }
                    }
                }
            }

            // No matches...
            softwarePath = null;
            localDataPath = null;
            storedVersion = null;
            return false;
        }

        #endregion

        #region FindXM8BackUpDataPath

        /// <summary>
        /// Find most recent backup data path for this installation.
        /// </summary>
        /// <returns>Returns the filtered path (version number appended) of the found backup data directory.</returns>
        private string GetBackupPath()
        {
            string version;
            string dummy1, dummy2;
            if (!GetRegistryInfoForDataPath(_params.OldDataPath, out dummy1, out dummy2, out version))
            {
                return null;
            }
            // A match with no version gives no backup path, just as no match does.
            if (version == null)
            {
                return null;
            }

            // The 'version' value returned is not the actual version we want.  We need the actual version
            // of the database.  This allows for potential (un-supported) upgrade paths where registry
            // values may not be 100% valid.  Right now, this is a factor because when us out upgrade prior
            // to the 'patch-only' versions, we don't keep window registry entries updated.
            //
            // The default value only becomes important as the last value here, used when we don't have
            // any other way to get the most up-to-date version.
            bool backup;
            // The version read from the database is preferred, and the registry value is used only
            // when it comes back null or empty.
            string actualVersionNumber = Xm8State.CoreTables.Shared.GetActualVersion(version, out backup);
            if (string.IsNullOrEmpty(actualVersionNumber))
            {
                actualVersionNumber = version;
            }

            // Using the actual version number, find the backup data path we want...
            string localDataPath;
            string setupLocation;
            if (!Paths.GetCommonDataBackupPath(out setupLocation, out localDataPath))
            {
                return null;
            }
            // The backup path is the common backup location followed by a folder named after the
            // version.
            return (setupLocation == null) ? null : Path.Combine(setupLocation, actualVersionNumber);
        }
        #endregion

        #region DoRemovedAssignmentsExistInLocation
        /// <summary>
        /// Get removed assignments in old profile xmlpath
        /// </summary>
        private bool DoRemovedAssignmentsExistInLocation([NotNull] string location, string profileCode)
        {
            bool ret = false;
            // A location that does not exist means no removed assignments.
            if (Directory.Exists(location))
            {
                // Only files with the XGX extension are checked for the profile.
                string[] files = Directory.GetFiles(location, "*.XGX");
                foreach (string f in files)
                {
                    if (f != null)
                    {
                        // The search stops at the first file that belongs to the profile, so the
                        // result is true as soon as one is found.
                        ret = IsAssignmentForProfile(f, profileCode);
                        // found one, this is all we need to check
                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}
