using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Rpt.DataReports;
using Ixrerio.MP.Contact;
using Ixrerio.Data;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Core.MP.Model;
using static Ixrerio.Busi.MioPtrXeoptr;
using Ixrerio.Busi.EDPL;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Global.ViewModel {
    /// <summary>
    /// Partial class for ProjectSmartListViewModel.
    /// In this partial class, we want to put together the decryption and encryption logic,
    /// as well as the utility (static) methods of project smart list.
    /// </summary>
    public partial class ProjectSmartListViewModel: INotifyPropertyChanged, IDataSelectionProvider {
        #region Delegates and enums
        public delegate void AskMappingQuestionDelegate(string message, int cvtType);

        public delegate void DecryptDelegate(string originalProfile, List<EstimateKeyItem> keys, OdtCpye odtCpye, IXm8State xm8State);

        public delegate void DisplayProjectInfoDelegate(EstimateInfoDialogPresenter estimateInfoDialogPresenter);

        public delegate void EncryptDelegate(IXm8State xm8State);

        public delegate void InfoMessageDelegate(string message, string detail, string showAgainText, MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed);

        public delegate void MessageDelegate(string message);

        public delegate void OpenProjectFilterSLDelegate(ProjFilterSLPresenter filterDialogPresenter);

        public enum ProjectSmartListViewType {
            ProjectsTab = 0,
            RecentProjects = 1,
            CopyFromProject = 2,
            SelectProject = 3,
            DataTransfer = 4,
            // Named by 002, which no version of the enum held; added at the end, no number moved.
            SendProjectEstimatesToOnline = 5,
        }

        public delegate void RefreshXactNetDelegate();

        public delegate void SaveEstimateAsDelegate(string initialProjCode, string profileCode, Action<bool, string> onComplete);

        public delegate void ShowMergeWizardDelegate(MergeInfo mergeInfo);

        public delegate void ShowPropertyMapSaveFormDelegate(ObservableCollection<IPagedSmartListRow> selectedProjects, int cvtType, string trgName, string trgPath);

        public delegate void YesNoQuestionDelegate(string message, Action<Result> Callback);
        #endregion

        private void ShowResult(string title, string subTitle, string msg) {
            var model = new MultAdmDLImportLogModel(title, subTitle) { Log = msg };
            var presenter = new MultAdmDLImportLogPresenter(model);
            SysAction.RunAction(ShowResultDialog, presenter);
        }
        #region PSA Export

        /// <summary>
        ///     As Projects Open/New Presenter is raising an Export event when it has had an estimate opened,
        ///     Moved the PSA Export function to a more central location.
        ///
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="warningHandler" type="Action">
        ///     <para>
        ///         maybe null
        ///         a handler(delegate or Action) for reporting warning messages about exporting,
        ///         for example, show a warning dialog
        ///     </para>
        /// </param>
        /// <param name="infoHandler" type="Action">
        ///     <para>
        ///         maybe null
        ///         a handler(delegate or Action) for reporting info messages about exporting,
        ///         for example, show a info dialog
        ///     </para>
        /// </param>
        /// <returns></returns>
        public static PSAExportResult DoPSAExport([NotNull] EstData estData, [CanBeNull] Action<string> warningHandler, [CanBeNull] Action<string> infoHandler) {
            // An empty path fails the check as well as one that does not exist, so nothing is
            // written and the result is FileOrDirectoryDoesNotExist.
            string path = estData.Xm8State.ThirdParty.PSAExportPath;
            if (!CheckPSAExportPath(path, warningHandler)) {
                return PSAExportResult.InvalidPath;
            }

            // get target file name
            string fileName = estData.Info.ProjCode + ".xml";
            // Probe for a free name so an earlier export is never overwritten: with P1.xml taken
            // the next try is P11.xml, then P12.xml.
            int count = 1;
            while (File.Exists(Path.Combine(path, fileName))) {
                fileName = string.Format("{0}{1}.xml", estData.Info.ProjCode, count);
                count++;
            }

            // The file is written straight into the export folder; on failure no audit entry is
            // made and the info handler is not called.
            var genXml = new GenRoughDraftXml(estData, true, false, null);
            if (genXml.Run(Path.Combine(path, fileName), true) == false) {
                SysAction.RunAction(warningHandler, RS.PSA_EXPORT_FAILED(estData.Info.ProjCode));
                return PSAExportResult.XMLGenerationFailed;
            }

            // The success message goes out before the audit entry is written, so it still shows
            // when logging fails.
            SysAction.RunAction(infoHandler, RS.PSA_EXPORT_SUCCESS);

            // Log to audit event table
            estData.ProjectAuditTrail(AuditType.ExportedToPsaRestorationContractor, RS.AUDIT_EXPORTED_TO_PSARC);

            return PSAExportResult.Success;
        }

        /// <summary>
        /// With showMessages false both handlers are null, so the export runs silently and the
        /// caller must act on the returned result alone.
        /// </summary>
        internal PSAExportResult DoPSAExport([NotNull] EstData estData, bool showMessages) {
            return showMessages
         ? DoPSAExport(estData, DisplayWarningMessage, DisplayInfoMessage)
         : DoPSAExport(estData, null, null);
        }

        /// <summary>
        ///     Check if export path exists.
        /// </summary>
        /// <param name="exportPath"></param>
        /// <param name="errorMessageHandler">
        ///     maybe null
        ///     a handler(delegate or Action) for capturing warning/error messages,
        ///     for example, show a warning message box when the button is on click
        /// </param>
        /// <returns></returns>
        static bool CheckPSAExportPath(string exportPath, [CanBeNull] Action<string> errorMessageHandler) {
            // Checked as Length rather than by string.IsNullOrEmpty, so a null path throws here
            // instead of reporting the bad-path message.
            if (exportPath.Length > 0 && Directory.Exists(exportPath))
                return true;

            SysAction.RunAction(errorMessageHandler, RS.PSA_EXPORT_PATH_BAD);
            return false;
        }

        #endregion PSA Export

        /// <summary>
        /// Encryption works on the whole state; the selection is not passed, so the handler has to
        /// read it itself.
        /// </summary>
        private void EncryptProjects() {
            if (Encrypt != null) {
                Encrypt(Xm8State);
            }
        }

        /// <summary>
        /// Only rows of type ProjectSLRow are expected; the Cast throws if the selection holds
        /// another row type.
        /// </summary>
        private void DecryptProject() {
            var projScope = SelectedRows;

            //check for a valid items

            if (projScope == null)
                return;
            if (projScope.Count() == 0)
                return;

            // The current profile is saved and its name handed to the handler, which can then
            // return to it after decrypting.
            string profileName = SaveProfile();

            //build list of projects to be decrypted 
            List<EstimateKeyItem> projList = projScope.Cast<ProjectSLRow>().Select(project => new EstimateKeyItem {
                Profile = project.ProfileCode,
                Name = project.Name
            }).ToList();

            // Nothing happens when no decrypt handler is attached, even though the profile was
            // already saved above.
            if (Decrypt != null) {
                // 12974 - OdtCpye default
                Decrypt(profileName, projList, default(OdtCpye), Xm8State);
            }
        }

        /// <summary>
        /// Only the first selected project is cleared; any other selected rows are ignored.
        /// </summary>
        private void KillPT() {
            var projScope = SelectedRows;

            //check for a valid items

            if (projScope == null || projScope.Count() == 0) {
                return;
            }

            var project = projScope.FirstOrDefault() as ProjectSLRow;

            if (project == null) {
                return;
            }

            var projCode = project.Name;
            var profile = project.ProfileCode;
            string reason;
            var estData = new EstData(Xm8State);
            // If the estimate cannot be loaded the method returns quietly and the reason is
            // discarded.
            var result = Xm8State.Xm8Tables.Estimate.SelectDoc(profile, projCode, estData, true, out reason);
            if (!result) {
                return;
            }

            // Assigning an empty PaymentTrackerDoc wipes all payment tracking on the estimate
            // before it is written back.
            estData.PaymentTracker.Assign(new PaymentTrackerDoc());
            Xm8State.Xm8Tables.Estimate.UpdateDoc(estData.Xm8State, profile, projCode, estData);
        }

        private void ArchiveProjects() {
            var projScope = SelectedRows;

            //check for a valid items
            if (projScope == null || projScope.Count() == 0)
                return;

            var succeeded = 0;
            foreach (ProjectSLRow project in projScope) {
                var profile = project.ProfileCode;
                var projCode = project.Name;
                // Reading and archiving run on the local state; the remote state, when it accepts
                // this user and profile, only supplies the archive table.
                var xm8StateBase = Xm8State;
                var xm8StateFromConnection = xm8StateBase;
                string reason;
                if (RemoteXm8State != null && RemoteXm8State.SetUserAndProfile(xm8StateBase.UserCode, profile, out reason)) {
                    xm8StateFromConnection = RemoteXm8State;
                }
                var estData = new EstData(xm8StateBase);
                // A failed archive is skipped without a message, and the loop goes on with the
                // next project.
                if (xm8StateBase.Xm8Tables.Estimate.ArchiveEstimate(profile,
                        projCode,
                        xm8StateFromConnection.Xm8Tables.ArchivedEstimate,
                        estData,
                        out reason)) {
                    succeeded++;
                }
            }

            //refresh the grid control
            if (succeeded > 0)
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.ArchiveSL);
        }

        private void OnPrintSmartList() {
            SafeDelegateCall(PrintMenuClick, EventArgs.Empty);
        }

        private void OnPrintSmartListPreview() {
            SafeDelegateCall(PrintPreviewMenuClick, EventArgs.Empty);
        }

        private void OnSmartListToExcel() {
            SafeDelegateCall(ExcelMenuClick, EventArgs.Empty);
        }

        /// <summary>
        /// Events left without a subscriber are skipped rather than raising a null reference.
        /// </summary>
        private void SafeDelegateCall(EventHandler handler, EventArgs e) {
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Gets the profile code for the profile passed in
        /// </summary>
        /// <param name="profileDisplayName"></param>
        /// <param name="coreTables"></param>
        /// <returns></returns>
        public String GetProfileCode(String profileDisplayName, ICoreTables coreTables) {
            // The null test is covered by IsNullOrWhiteSpace; blank or whitespace names give an
            // empty code without touching the tables.
            if (profileDisplayName == null || String.IsNullOrWhiteSpace(profileDisplayName)) {
                return String.Empty;
            }

            // The display name may be translated, so it is mapped back to the stored profile name
            // before the code lookup.
            string profile = Language.ProfileNameFromDisplay(profileDisplayName);

            return (coreTables.ProfileMethods.GetProfileCode(profile));
        }

        public static String GetProfileName(String profileCode, ICoreTables coreTables) {
            // A null profileCode throws here because Trim runs before the emptiness test.
            if (string.IsNullOrEmpty(profileCode.Trim())) {
                return String.Empty;
            }

            string profileName = coreTables.ProfileMethods.GetProfileName(profileCode);

            // The stored name is returned translated for display, the reverse of GetProfileCode.
            return Language.GetTranslatedProfileName(profileName);
        }
        #region IDataSelectionProvider Members

        public IEnumerable<Object> GetSelectedItems() {
            return GetSelectedRows();
        }

        ObservableCollection<IPagedSmartListRow> GetSelectedRows() {
            return SelectedRows;
        }

        #endregion

        /// <summary>
        /// Busy state is delegated to the data handler so the list shows its busy indicator while
        /// work runs.
        /// </summary>
        public void SetSmartlistBusy(Boolean isBusy) {
            _projectSmartListDataHandler.SetBusy(isBusy);
        }
    }
}
