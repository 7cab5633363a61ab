/*
 * Backs a multi-claim download list whose rows carry a claim number, project type and download
 * status. The constructor keeps the download handler and state, builds the three columns and trims
 * buttons and menu entries. It then creates a horizontal button list. Each selection change
 * recomputes which download buttons are enabled, and deleting only removes rows from the local
 * list. Two dictionary properties turn the current rows into claim-keyed maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model {
    public class MultAdmDLModel : SmartListModel {
        public MultAdmDLModel([NotNull]IXm8State xm8State, [NotNull]IAdminDownloadHandler adminDownloadHandler) {
            this.AdminDownloadHandler = adminDownloadHandler;
            this.Xm8State = xm8State;
            InitializeSmartList();
            this.DownloadButtonsModel = new ButtonListModel(){ListOrientation = Orientation.Horizontal};
        }

        private void InitializeSmartList() {
            // The column keys are the same strings as the MultAdmDLRow constants, and that row's
            // GetColVal throws on any other name.
            this.ClaimNumberCol = new SmartListColumn(
                "ClaimNum", RS.GLOBAL_CLAIM_NUMBER, typeof(string), true, false, false, true, true, true
            ) {AutoWidth = true, MinWidth = 200, Width = 200};
            ColumnsList.Add(this.ClaimNumberCol);
            
            this.ProjectTypeCol = new SmartListColumn(
                MultAdmDLRow.PROJECT_TYPE_COL, RS.GLOBAL_TYPE,
                typeof(string), true, false, false, true, true, true
            ) {AutoWidth = true, MinWidth = 150};
            ColumnsList.Add(this.ProjectTypeCol);

            this.DownLoadStatusCol = new SmartListColumn(
                "DownloadStatus", RS.GLOBAL_STATUS, typeof(string), true, false, false, true, true, true
            ) {AutoWidth = true, MinWidth = 150};
            ColumnsList.Add(this.DownLoadStatusCol);

            // Remove buttons
            RemoveButtons(
                buttonsToRemove: new List<ButtonController>() { 
                    this.OpenButton, 
                    this.OkButton, 
                    this.ViewButton,
                    this.CancelButton
                }
            );

            this.ShowSearchPanel = true;

            RemoveCutCopyPasteDuplicate();

            RemoveOptions(new List<ContextMenuController>() {this.RefreshMni});
        }

        /// <summary>
        /// Download is enabled when at least one selected row has a status other than succeeded.
        /// For example, selecting one succeeded row and one failed row enables it, while selecting
        /// only succeeded rows, or nothing, disables it. Download all depends only on the list
        /// having rows. Both buttons must be assigned before any selection change, and every row
        /// must be a MultAdmDLRow or the cast throws.
        /// </summary>
        internal void EnableDisableDownloadButton() {
            List<SmartListRow> rows = null;
            // GetSelectedRows is a delegate and may be unset; in that case rows stays null and
            // Download is disabled.
            if (this.GetSelectedRows != null) {
                rows = this.GetSelectedRows();
            }

            DownloadButton.IsEnabled = (
                    rows != null && 
                    rows.Cast<MultAdmDLRow>().Any(row => row.DownloadStatus != RS.ADMDL_DOWNLOAD_SUCCEEDED)
                );
            DownloadAllButton.IsEnabled = this.ListData.Count > 0;
        } // EnableDisableDownloadButton

        #region Overrides

        /// <summary>
        /// Removes rows from the local list only; nothing is passed to the download handler.
        /// </summary>
        protected override void OnDelete([NotNull]List<SmartListRow> rows) {
            foreach(var row in rows.Cast<MultAdmDLRow>()) {
                this.ListData.Remove(row);
            }
        }

        public override void RowSelectionChanged() {
            EnableDisableDownloadButton();
            base.RowSelectionChanged();
        }

        #endregion


        // Grid Columns
        #region Columns
        [NotNull] private SmartListColumn ClaimNumberCol { get; set; }
        [NotNull] private SmartListColumn DownLoadStatusCol { get; set; }
        [NotNull] private SmartListColumn ProjectTypeCol { get; set; }
        #endregion Columns

        [NotNull]internal ButtonController CloseButton { get; set; }
        [NotNull]internal ButtonController DownloadButton { get; set; }
        [NotNull]internal ButtonController DownloadAllButton { get; set; }
        [NotNull]internal ButtonController ImportButton { get; set; }

        [NotNull] internal string BusyContent { get; set; }

        [NotNull] internal ButtonListModel DownloadButtonsModel { get; set; }

        [NotNull]internal IAdminDownloadHandler AdminDownloadHandler { get; private set; }

        [NotNull] internal Dictionary<string, string> ListDataAsDictionary {
            get {
                // ToDictionary throws if two rows share a claim number, so the list must hold each
                // claim once.
                return this.ListData.Cast<MultAdmDLRow>().ToDictionary(row => row.ClaimNum, row => row.ProjectType);
            }
        }

        [NotNull]internal Dictionary<string, ECSProjDetails> ListDataAsECSDownloadDictionary {
            get {
                // Keys keep the claim number as shown, while the value's ClaimNumber drops dashes
                // and spaces, so a row shown as 12-34 5 becomes 12345.
                return this.ListData.Cast<MultAdmDLRow>().ToDictionary(
                    row => row.ClaimNum,
                    row => new ECSProjDetails() {
                        ClaimNumber = row.ClaimNum.Replace("-", "").Replace(" ", ""),
                        ProjectType = row.ProjectType
                    }
                );
            }
        }

        [NotNull]internal IXm8State Xm8State { get; private set; }

        internal bool IsBusy { get; set; }
    } // MultAdmDLModel 
} // ns
