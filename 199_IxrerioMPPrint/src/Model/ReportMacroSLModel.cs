/*
 * Lists the report macros stored in the current profile's data as smart-list rows, grouped by a
 * hidden shared column, and deletes selected macros from that profile data. Refresh reads the
 * profile's report-macro selection items and builds one row per item through GetReportMacroRow.
 * That method loads the macro document, checks each referenced report template for images and for
 * IncludbrimeRel, and saves the macro as text on the row. Deletion goes through AgDeleteRows,
 * which asks for confirmation and then calls OnDelete; OnDelete deletes asynchronously and
 * refreshes once its callback runs. Shared rows block editing and deleting unless the state makes
 * ApplySharedData available.
 */
using System;
using Core.Data;
using Core.Data.SmartListRows;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows.ButtonControllers;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using RS = Core.Data.Res.RS;

namespace Ixrerio.MP.Print.Model {
    /// <summary>
    /// Profile data and report templates are both reached through the EstData passed in at
    /// construction.
    /// </summary>
    public class ReportMacroSLModel: SmartListModel {
        private readonly EstData _estData;

        public ReportMacroSLModel(EstData estData) {
            _estData = estData;
            // The Cancel, OK and Open buttons and the cut, copy, paste and duplicate actions are
            // removed. Edit, View and Delete stay, and RowSelectionChanged switches them.
            RemoveButtons(new[] { CancelButton, OkButton, OpenButton });
            RemoveCutCopyPasteDuplicate();
            ShowButtonsPanel = true;
            ShowGroupPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = true;
            ShowComboBox = false;
            // Rows are grouped by this column's value from the start and sorted ascending, but the
            // column itself is never shown.
            ColumnsList.Add(new SmartListColumn("IsSharedString", RS.SHARED, typeof(string), false, true, false, false, false, true) {
                IsGroupedInitially = true,
                AlwaysHidden = true,
                SortState = SmartListColumn.SortingState.Ascending
            });
            // Name and description each take a fill proportion of 1, so they split the spare width
            // equally, and both can be resized.
            ColumnsList.Add(new SmartListColumn("MacroName", Ixrerio.Data.Res.RS.IXRERIO_MACRO_NAME, typeof(string), true, false, false, false, true, true) {
                FillWidthProportion = 1,
                IsResizable = true
            });
            ColumnsList.Add(new SmartListColumn("Description", Ixrerio.Data.Res.RS.IXRERIO_DESC, typeof(string), true, false, false, false, true, true) {
                FillWidthProportion = 1,
                IsResizable = true
            });
            // configure flags
            Flags |= SLFlags.PreserveRowSelectionOnSort;
            // GetData builds the rows on the calling thread and hands them to RefreshList before
            // the constructor returns.
            Refresh();
        }


        #region staff
        /// <summary>
        /// If the macro document cannot be read, or is null, the row carries only the code and
        /// description, with no image or sketch flags and no macro text.
        /// </summary>
        private ReportMacroRow GetReportMacroRow(ProfileDataSelectionItem item) {
            // Ixrerio.Interface.ITables' profile data holds a macro by type and code in the profile (no instance or
            // user key).
            XactDoc reportMacroData;
            if (!_estData.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.ReportMacro, item.Code, out _, out reportMacroData) || reportMacroData == null) {
                return new ReportMacroRow(item.Code, item.Desc);
            }
            ReportMacroDocs reportMacroDocs = new ReportMacroDocs();
            // The loaded document is cloned by reference into one macro collection and then into a
            // second one; the second is the one walked and saved.
            reportMacroDocs.CloneReferenceFrom(reportMacroData);

            ReportMacroDocs reportMacroCopyDocs = new ReportMacroDocs();
            reportMacroCopyDocs.CloneReferenceFrom(reportMacroDocs);
            bool hasImages = false;
            bool hasSketch = false;

            // Each entry names a report template, and entries whose template is not found are
            // skipped. The loop stops once both flags are set: if the first template includes
            // images and the second IncludbrimeRel, it breaks at the second.
            foreach (ReportMacroDoc rep in reportMacroCopyDocs) {
                ReportTemplateRec rec;
                if (_estData.Xm8State.CoreTables.ReportTemplate.Get(rep.ReportName, out rec)) {
                    ReportDoc reportDoc = rec.DocRec.Doc;
                    if (reportDoc.IncludeImages()) {
                        hasImages = true;
                        if (hasSketch) break;
                    }
                    if (reportDoc.IncludbrimeRel()) {
                        hasSketch = true;
                        if (hasImages) break;
                    }
                }
            }

            // The macro text is saved with the flag true and stored on the row together with both
            // flags.
            reportMacroCopyDocs.SaveToString(out string reportMacroText, true);
            return new ReportMacroRow(item.Code, item.Desc, hasImages, hasSketch, reportMacroText);
        }
        #endregion

        #region overrides

        /// <summary>
        /// Used below to check whether ApplySharedData is available.
        /// </summary>
        public IXm8State State {
            get { return _estData.Xm8State; }
        }

        public void Refresh() {
            GetData(RefreshList);
        }

        /// <summary>
        /// Rows are built one GetReportMacroRow call per selection item, in the order the profile
        /// returns them, and the full list goes to the callback. With a null callback the rows are
        /// built and dropped.
        /// </summary>
        protected override void GetData([CanBeNull] Action<IEnumerable<SmartListRow>> onGetDataComplete) {
            WaitingForData = true;
            IProfileData profileData = _estData.Xm8Tables.ProfileData;
            // The report macro entries of the current profile.
            var list = profileData.GetSelectionItems(ProfileDataTypes.ReportMacro)
                .Select(GetReportMacroRow)
                .ToList();
            onGetDataComplete?.Invoke(list);
        }

        /// <summary>
        /// A null list returns before WaitingForData is raised.
        /// </summary>
        protected override void OnDelete(List<SmartListRow> rows) {
            if (rows == null) return;

            WaitingForData = true;

            string profile = _estData.Xm8Tables.Profile;
            // Each ReportMacroRow becomes a key made of the current profile, the ReportMacro type
            // and the row's MacroName; rows of any other type are dropped by OfType.
            List<ProfileDataKey> listKeys = rows.OfType<ReportMacroRow>()
                .Select(macro => new ProfileDataKey(
                    profile, ProfileDataTypes.ReportMacro, macro.MacroName)).ToList();
            // WaitingForData is cleared and the list reloaded whatever the done value is, so the
            // list refreshes even when a delete fails.
            _estData.Xm8Tables.ProfileData.DeleteListAsync(listKeys, (done, list) => {
                WaitingForData = false;
                Refresh();
            });
        }

        public override void AgDeleteRows<T>([NotNull] IEnumerable<T> toDelete) {

            // With shared data not applicable and any shared row selected, the method returns
            // without asking the user anything.
            if (!State.IsAvailable(AvailableEnum.ApplySharedData)
                && SharedOrPersonalSmartlistRow.ContainsSharedRow(GetSelectedRows())) return;

            // The rows are copied into a list before the confirmation, so the answer callback
            // works on a fixed set.
            List<SmartListRow> selectedRows = new List<SmartListRow>(toDelete);

            // OnDelete runs only on a yes answer.
            CanDelete(selectedRows.Count, canDeleteAnswer => {
                if (canDeleteAnswer)
                    OnDelete(selectedRows);
            });
        }

        /// <summary>
        /// The buttons start out as Edit shown and enabled, View hidden and Delete enabled. A
        /// selection holding any shared row, with ApplySharedData unavailable, switches to View
        /// only and disables Delete.
        /// </summary>
        public override void RowSelectionChanged() {
            base.RowSelectionChanged();
            EditButton.IsEnabled = true;
            EditButton.IsVisible = true;
            ViewButton.IsVisible = false;
            DeleteButton.IsEnabled = true;

            // Shared rows are those SharedOrPersonalSmartlistRow marks (Xid 0), as for delete; Ixrerio's report
            // macro rows carry no Xid.
            if ( SharedOrPersonalSmartlistRow.ContainsSharedRow(GetSelectedRows()) 
                && !State.IsAvailable(AvailableEnum.ApplySharedData) ) {
                EditButton.IsEnabled = false;
                EditButton.IsVisible = false;
                ViewButton.IsVisible = true;
                DeleteButton.IsEnabled = false;
                return;
            }
        }

        #endregion
    }
}
