/*
 * EstimateManager opens, adds, deletes and closes projects for the user interface, and keeps two
 * sets of open writers: modal ones and threaded ones, each guarded by its own lock object. Most
 * public operations wrap their work in SaveProfile, ChangeProfile and then RestoreProfile in a
 * finally block, so the caller's active profile is back in place even when the work fails or
 * returns early. Adding a project is split across calls: AddProjectAsync stores the callback and
 * flags in fields and shows the dialog, then NewProjectWindowClosed reads those fields and
 * OnAddProjectComplete reports the result and clears the callback. Deleting goes through
 * DeleteProjectHelper, which locks the project, deletes it along a path chosen by project type,
 * and unlocks it; DeleteProjectAsync then burns the project's XSS cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using static Core.Data.LabelColor;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.XactNet.Presenter;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using NewProjectModel = Ixrerio.MP.Global.Model.NewProjectModel;
using NewProjectPresenter = Ixrerio.MP.Global.Presenter.NewProjectPresenter;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Contact;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Global;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WorkOrder;
using Ixrerio.UI.Writer;

namespace Ixrerio.UI
{
    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        /// <summary>
        /// Shared state that every operation goes through to reach the estimate and core tables,
        /// the translator, the company type and the availability checks.
        /// </summary>
        [NotNull]
        readonly IXm8State _xm8State;
        readonly XnetConnectResults _xnetConnectResults;
        readonly XfrDelegates _xfrDelegates;
        [NotNull]
        ObtainXnetCommunication _obtainXactNetCommunication;
        /// <summary>
        /// Destination passed to OpenProjectAsync, kept in a field for later use by the
        /// writer-opening code.
        /// </summary>
        EWDestination _estDestination;
        bool _opening;
        /// <summary>
        /// Add-project callback, held from AddProjectAsync until the dialog closes;
        /// OnAddProjectComplete invokes it at most once and then sets it to null.
        /// </summary>
        Action<string, string, ValuationType, string, bool> _onAddProjectComplete;
        /// <summary>
        /// Whether the project created in the dialog should also be opened; NewProjectWindowClosed
        /// sets it to false when the dialog is cancelled.
        /// </summary>
        bool _isOpenProject;
        /// <summary>
        /// Starts as the type passed to AddProjectAsync and is replaced by the type chosen in the
        /// dialog when the user confirms it.
        /// </summary>
        ProjectType _projType;
        DataTransferConfigViewModel _dataTransferMainViewModel;
        /// <summary>
        /// Modal and threaded writers are tracked in separate collections with separate lock
        /// objects, so Close and IsProjectOpen take each lock on its own rather than both at once.
        /// </summary>
        readonly object _openedModalWritersMutex = new object();
        readonly OpenedWriters _openedModalWriters = new OpenedWriters();
        readonly object _openedThreadWritersMutex = new object();
        readonly OpenedWriters _openedThreadWriters = new OpenedWriters();
        private EstimateManager.CleanUpEstimateManager OnCleanUpEstimateWriter;
        private static EstimateManager.ValidateConnectionParams _validateConnectionParams;

        private Ixrerio.Busi.PL.PriceList[] _cachedPriceLists = new Ixrerio.Busi.PL.PriceList[2];

        /// <summary>
        /// Because the XfrDelegates are read from xnetConnectResults right away, a null
        /// xnetConnectResults fails here with a NullReferenceException.
        /// </summary>
        public EstimateManager([NotNull] IXm8State xm8State, XnetConnectResults xnetConnectResults, [NotNull] ObtainXnetCommunication obtainXactNetCommunication)
        {
            _xm8State = xm8State;
            _xnetConnectResults = xnetConnectResults;
            _obtainXactNetCommunication = obtainXactNetCommunication;
            _xfrDelegates = xnetConnectResults.XfrDelegates;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// CleanUp runs only on the disposing path; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }

        /// <summary>
        /// Culture changes are passed straight to the shared translator, so they affect everything
        /// that uses _xm8State.
        /// </summary>
        public void SetCulture(string culture)
        {
            _xm8State.Translator.SetCulture(culture);
        }

        /// <summary>
        /// This closes the EstimateManager, making sure everything that has been opened has been checked for modified state,
        /// saved if necessary, etc.  Once this method has been called, this EstimateManager object is no longer usable.
        /// </summary>
        /// <param name="forceClose">if <c>true</c> do not ask to save when exiting otherwise ask save.</param>
        /// <returns>
        /// <c>true</c> if the EstimateManager was closed; otherwise <c>false</c>.
        /// </returns>
        public bool Close(bool forceClose)
        {
            // Each count is read under its own lock and copied into a local, so the locks are not
            // held while message boxes are shown below.
            bool modalWritersEmpty;
            lock (_openedModalWritersMutex)
            {
                modalWritersEmpty = _openedModalWriters.Count == 0;
            }

            bool threadWritersEmpty;
            lock (_openedThreadWritersMutex)
            {
                threadWritersEmpty = _openedThreadWriters.Count == 0;
            }

            // With no writers open there is nothing to save or ask about, so state is saved and
            // the close succeeds at once.
            if (modalWritersEmpty && threadWritersEmpty)
            {
                SaveState();
                return true;
            }

            // A running exclusive task blocks the close without any message; the manager stays
            // open and usable.
            if (IsExclusiveTaskRunning() == true)
            {
                return false;
            }
            string task;
            // An active task blocks the close too, but the user is warned and told the task's
            // name.
            if (IsTaskActive(out task) == true)
            {
                MessageBoxNew.Warning(Parent, RS.XM_UI_ESTWRITMAN_IXRERIO_NOT_SHUTDOWN(ApplicationData.GetApplicationForDisplay(), task));
                return false;
            }
            // When no open writer has unsaved changes, the writers close without saving and no
            // question is asked.
            if (IsSafeToClose() == true)
            {
                CloseWriters(false);
            }
            else
            {
                var msg = RS.XM_UI_ESTWRITMAN_SAVE_ALL_PROJ;
                // With forceClose the question offers only Yes or No, so the user cannot cancel;
                // otherwise Cancel takes the final branch and returns false, leaving every writer
                // open.
                var result = forceClose ? MessageBoxNew.YesNoQuestion(Parent, msg) : MessageBoxNew.YesNoCancelQuestion(Parent, msg);
                if (result == Result.Yes)
                {
                    CloseWriters(true);
                }
                else if (result == Result.No)
                {
                    CloseWriters(false);
                }
                else
                {
                    return false;
                }
            }
            // SaveState runs on every path that returns true, including the early one when no
            // writers were open.
            SaveState();
            return true;
        }

        public bool IsSafeToClose()
        {
            // Returns false as soon as any modal writer is modified; a null list counts as having
            // no modified writers.
            lock (_openedModalWriters)
            {
                var modals = _openedModalWriters.List;
                if (modals != null && modals.Any(curModal => curModal.IsModified))
                {
                    return false;
                }
            }

            lock (_openedThreadWritersMutex)
            {
                var threads = _openedThreadWriters.List;
                // For threaded writers, a null list or a list in which every writer is unmodified
                // counts as safe.
                return threads == null || threads.All(curWriter => (curWriter.IsModified == false));
            }
        }

        public bool OpenNewProject(int projectType, string profileCode, string projCode, string companyType, ValuationType valuationType)
        {
            // The caller's profile is restored in the finally block, even if opening the writer
            // throws.
            var curProfile = SaveProfile();
            try
            {
                ChangeProfile(profileCode);

                // An empty or null code is replaced with the next temporary name for the profile,
                // returned through the out parameter.
                if (string.IsNullOrEmpty(projCode))
                {
                    _xm8State.Xm8Tables.Estimate.GenerateNextTemporaryName(profileCode, out projCode);
                }

                // The integer type is compared with the Valuation enum value; valuations open with
                // no label color, not modal and with no estimate data, and every other value is
                // cast to ProjectType.
                if (projectType == (int)ProjectType.Valuation)
                {
                    return OpenNewXVWriter(profileCode, projCode, valuationType, companyType, LabelColor.ColorEnum.None, false, null);
                }

                return OpenNewEstimateWriter(profileCode, projCode, (ProjectType)projectType, companyType, LabelColor.ColorEnum.None);
            }
            finally
            {
                RestoreProfile(curProfile);
            }

        }

        private int OpenThreadCount
        {
            get { return _openedThreadWriters.Count; }
        }

        private int OpenModalsCount
        {
            get { return _openedModalWriters.Count; }
        }

        public int OpenEstimatesCount
        {
            // The sum is checked, so an overflow throws OverflowException rather than wrapping;
            // the two counts are read without taking the lock objects.
            get { return checked(OpenThreadCount + OpenModalsCount); }
        }

        /// <summary>
        /// The project code is compared without regard to case, but the profile must match exactly:
        /// "ab12" matches an open "AB12" only when the profiles are equal character for character.
        /// </summary>
        public bool IsProjectOpen(string profile, string projCode)
        {

            lock (_openedModalWritersMutex)
            {
                var openProjs = GetOpenWriterNames(true);
                if (openProjs.Any(t => string.Compare(projCode, t.ProjCode, true) == 0 && profile == t.Profile))
                {
                    return true;
                }
            }

            lock (_openedThreadWritersMutex)
            {
                var openProjs = GetOpenWriterNames(false);
                return openProjs.Any(t => string.Compare(projCode, t.ProjCode, true) == 0 && profile == t.Profile);
            }
            
        }

        public void OpenProjectAsync(string profileCode, string projectCode, ProjectType projectType, ValuationType valuationType, string valuationId, string user, bool forceReadOnly, bool openModal, EWDestination destination, Action<bool, string> onComplete)
        {
            // A ValuationOnly project is never opened here; the callback gets false and an empty
            // message at once.
            if (projectType == ProjectType.ValuationOnly)
            {
                onComplete.Invoke(false, string.Empty);
                return;
            }

            _estDestination = destination;

            var curProfile = SaveProfile();
            try
            {
                ChangeProfile(profileCode);

                bool readOnly;
                // The privilege check can both refuse the open and set readOnly; a refusal reports
                // the insufficient-privilege message through the callback.
                if (!CheckPrivilegeToOpen(user, _xm8State, out readOnly))
                {
                    onComplete(false, Core.Data.Res.RS.INSUF_PRIV);
                    return;
                }

                EstimateRecord rec;
                // A progress lock on an existing record forces read-only; if the record is not
                // found, readOnly stays as the privilege check left it.
                if (_xm8State.Xm8Tables.Estimate.Get(profileCode, projectCode, out rec) && rec.ProgressLock)
                {
                    readOnly = true;
                }

                using (new WaitIndicator())
                {
                    // forceReadOnly can only add the read-only restriction, never lift it. The
                    // wait indicator is disposed as soon as OpenWriterAsync returns.
                    OpenWriterAsync(profileCode, projectCode, readOnly || forceReadOnly, openModal, onComplete);
                }
            }
            finally
            {
                RestoreProfile(curProfile);
            }
        }

        public void AddProjectAsync(string profile, string newName, bool valOnly, ProjectType projectType, ValuationType valuationType, bool open, bool openModal, EstData estData, Action<string, string, ValuationType, string, bool> onComplete)
        {
            // Valuation Add Project happens in MyDesk Selection.
            if (projectType == ProjectType.ValuationOnly)
            {
                // The callback is called with ValuationType.Unknown and false, so the caller sees
                // that nothing was added.
                onComplete(profile, newName, ValuationType.Unknown, "", false);
                return;
            }

            // If profile = "", they are most likely adding a new Budget or Quick Rough.
            var curProfile = SaveProfile();
            try
            {
                // A non-empty profile is switched to before the dialog is shown; profile.Length
                // throws on a null profile.
                if (profile.Length > 0)
                {
                    ChangeProfile(profile);
                }

                // These fields must be set before the dialog is shown, because
                // NewProjectWindowClosed reads them when the window closes.
                _onAddProjectComplete = onComplete;
                _isOpenProject = open;
                _projType = projectType;

                var model = new NewProjectModel(_xm8State, openModal, valOnly, estData);

                NewProjectPresenter newProjectPresenter;
                // The name and profile are passed to the presenter only when both are non-empty;
                // otherwise it is built from the model alone.
                if (!string.IsNullOrEmpty(profile) && !string.IsNullOrEmpty(newName))
                {
                    newProjectPresenter = new NewProjectPresenter(model, newName, profile);
                }
                else
                {
                    newProjectPresenter = new NewProjectPresenter(model);
                }

                // The closed handler is attached before ShowDialog so that the dialog's result
                // reaches NewProjectWindowClosed.
                newProjectPresenter.WindowClosedEvent += NewProjectWindowClosed;
                
                var newProjectView = new NewProjectView();

                //If non Modal we want to set the Owner to the MyDesk Screen
                if (!openModal)
                {
                    // Only a non-modal dialog gets Parent as its owner.
                    newProjectView.SetOwner(Parent);
                }

                newProjectView.ShowDialog(newProjectPresenter);
            }
            finally
            {
                RestoreProfile(curProfile);
            }
        }

        /// <summary>
        /// On OK the dialog's selections are copied; the company type stays empty when none is
        /// selected, and the valuation type is read only for Valuation projects. A cancel clears
        /// _isOpenProject, so the callback receives empty strings, Unknown and false.
        /// </summary>
        private void NewProjectWindowClosed([NotNull] NewProjectModel newProjectModel)
        {
            var profCode = "";
            var projName = "";
            var companyType = "";
            ValuationType valuationType = ValuationType.Unknown;
            var labelColor = LabelColor.ColorEnum.None;

            if (newProjectModel.DialogResult == Result.OK)
            {
                profCode = newProjectModel.SelectedProfile.ProfileCode;
                projName = newProjectModel.Project;
                _projType = newProjectModel.SelectedProjectType.Type;
                if(newProjectModel.SelectedCompanyType != null)
                {
                    companyType = newProjectModel.SelectedCompanyType.Code;
                }

                if (_projType == ProjectType.Valuation)
                {
                    valuationType = newProjectModel.SelectedValuationType.Type;
                } 
                labelColor = newProjectModel.SelectedLabelColor;
                // When the project was only to be created, not opened, success is reported at once
                // with true.
                if (!_isOpenProject)
                {
                    OnAddProjectComplete(profCode, projName, valuationType, true);
                    return;
                }
            }
            else
            {
                _isOpenProject = false;
            }

            if (_isOpenProject)
            {
                bool openResult;
                using (new WaitIndicator())
                {
                    // Valuations open through OpenNewXVWriter, using the dialog's modal flag and
                    // estimate data; every other type opens through OpenNewEstimateWriter, and the
                    // callback receives that method's result.
                    openResult = (_projType == ProjectType.Valuation)
                        ? OpenNewXVWriter(profCode, projName, valuationType, companyType, labelColor, newProjectModel.OpenModal, newProjectModel.EstData)
                        : OpenNewEstimateWriter(profCode, projName, _projType, companyType, labelColor);
                    
                    OnAddProjectComplete(profCode, projName, valuationType, openResult);
                }
            }
            else
            {
                OnAddProjectComplete(profCode, projName, valuationType, false);
            }
        }

        /// <summary>
        /// The handler is copied into a local before it is invoked, and the field is then cleared,
        /// so a second call for the same add finds null and does nothing. The fourth argument is
        /// always an empty string.
        /// </summary>
        private void OnAddProjectComplete(string profileCode, string newProjName, ValuationType valuationType, bool result)
        {
            var onCompleteHandler = _onAddProjectComplete;
            if (onCompleteHandler != null)
            {
                onCompleteHandler(profileCode, newProjName, valuationType, "", result);
            }
            _onAddProjectComplete = null;
        }

        public void DeleteProjectAsync(string profile, [NotNull] string projCode, bool autoRefresh, Action<bool> onComplete)
        {
            EstData estData;
            // Cache cleanup needs both a successful delete and loaded project data; otherwise the
            // callback simply receives the delete result.
            bool result = DeleteProjectHelper(profile, projCode, autoRefresh, out estData);
            if (result && (estData != null))
            {
                IXssCache xssCache = EstData.MakeXSSCache(_xm8State, profile, estData.Info.ProjectGUID);
                // The callback runs when the burn cleanup finishes and receives the deletion
                // result, whatever cleanupSuccess was; Close is called right after the cleanup is
                // started.
                xssCache.CacheCleanupAsync(XssCleanupType.Burn, cleanupSuccess => SysAction.RunAction(onComplete, result));
                xssCache.Close();
            }
            else
            {
                SysAction.RunAction(onComplete, result);
            }
        }

        public bool DeleteProjectHelper(string profile, [NotNull] string projCode, bool autoRefresh, out EstData estData)
        {
            // The recycle bin is enabled for the estimate table here and disabled in the finally
            // block, together with the profile restore.
            var curProfile = SaveProfile();
            estData = null;

            try
            {
                ChangeProfile(profile);
                Core.Busi.Utils.EnableRecycleBin(_xm8State, _xm8State.Xm8Tables.Estimate);

                string user;
                // A failed lock means someone else has the project open; after this lock succeeds,
                // every early return unlocks the project first.
                if (!Lock(profile, projCode, LockTypeEnum.Zero, out user))
                {
                    MessageBoxNew.Warning(Parent, RS.GLOBAL_PROJ_CURRENTLY_IN_USE(projCode));
                    return false;
                }

                EstimateRecord estRec;
                // The Get result is not checked; estRec is used as returned.
                _xm8State.Xm8Tables.Estimate.Get(profile, projCode, out estRec);

                var isXV = (estRec.ProjectType == ProjectType.Valuation);

                if (!AllowDelete(estRec))
                {
                    Unlock(profile, projCode);
                    return false;
                }

                // Assignment handling applies only to records with an assignment name whose type
                // is Standard, Valuation or StormEstimate.
                var assignOverride
                    = !string.IsNullOrEmpty(estRec.AssignmentName) &&
                      (estRec.ProjectType == ProjectType.Standard
                       || estRec.ProjectType == ProjectType.Valuation
                       || estRec.ProjectType == ProjectType.StormEstimate);

                // Decide whether or not to remove XactNet Assignment Override information
                estData = GetProj(profile, projCode);
                if (estRec.ProjectType == ProjectType.Valuation || estRec.ProjectType == ProjectType.FieldEstimate)
                {
                    // This handles XV's and LAE's

                    if (TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, projCode) == false)
                    {
                        MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_PROJ(projCode));
                        Unlock(profile, projCode);
                        return false;
                    }

                    if (assignOverride)
                    {
                        // Nothing is sent for Rejected or AdjAppoint projects, for a missing or
                        // empty ValuationID, or for a ValuationID that starts with "FLD".
                        if (estRec.ProjectStatus != ProjectStatus.Rejected && estRec.ProjectStatus != ProjectStatus.AdjAppoint
                            && estData != null && estData.XNetInfo.ValuationID.Length > 0 && estData.XNetInfo.ValuationID.Substring(0, 3) != "FLD"
                        )
                        {
                            // For public companies whose project has a SystemID, the associated
                            // field smart object is deleted by claim number; all other cases
                            // create a reject smart object in the Pending directory.
                            if (_xm8State.CompanyType == CompanyTypeEnum.Public && estData.Info.SystemID.Length > 0)
                            {
                                //Delete associated SF PA SmartObject for XV type assignment
                                String sClaimNumber = estData.Adm.CoverageLossInfo.GetClaimUnformatted(_xm8State.IsAvailable(AvailableEnum.ClaimRegEx));
                                DeleteSFAssociatedFieldSmartObject(isXV, projCode, sClaimNumber);
                            }
                            else
                            {
                                //Original functionality
                                SmartObject rejectObject = CreateRejectSmartObject(estRec);
                                if (rejectObject != null)
                                {
                                    rejectObject.Create(DirectoryType.Pending, _xm8State.CoreTables);
                                }
                            }
                        }
                    }
                }
                else if (estRec.ProjectType == ProjectType.Standard || estRec.ProjectType == ProjectType.StormEstimate)
                {
                    // Do I have a valuation in this estimate?  If so, I need to delete that, too.
                    if (assignOverride)
                    {
                        // Delete the valuation portion of the estimate
                        string user2;
                        // The valuation and info codes are locked with LockTypeEnum.One before
                        // they are deleted; if either lock fails, the locks already taken are
                        // released and the delete stops.
                        if (estRec.ValuationCode.Length > 0 && !Lock(estRec.Profile, estRec.ValuationCode, LockTypeEnum.One, out user2))
                        {
                            MessageBoxNew.Warning(Parent, RS.GLOBAL_VAL_CURRENTLY_IN_USE(estRec.ValuationCode));
                            Unlock(profile, projCode);
                            return false;
                        }

                        // estimate I need to have an estimate lock here for the JviewPC flag to work properly
                        string user3;
                        if (estRec.XactInfoCode.Length > 0 && !Lock(estRec.Profile, estRec.XactInfoCode, LockTypeEnum.One, out user3))
                        {
                            MessageBoxNew.Warning(Parent, RS.GLOBAL_EST_CURRENTLY_IN_USE(estRec.XactInfoCode));
                            Unlock(profile, estRec.ValuationCode);
                            Unlock(profile, projCode);
                            return false;
                        }

                        // Note: the address shifting in the EstData is taken care of in MakeProjectWork by DeleteItem, so the estimate
                        // will be in agreement in EstData by the time of the projview_estimate writer close.
                        if (estRec.ValuationCode.Length > 0 && TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, estRec.ValuationCode) == false)
                        {
                            MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_VAL(estRec.ValuationCode, projCode));
                            Unlock(profile, estRec.ValuationCode);
                        }

                        if (estRec.XactInfoCode.Length > 0 && TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, estRec.XactInfoCode) == false)
                        {
                            MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_XINFO(estRec.XactInfoCode, projCode));
                            Unlock(profile, estRec.XactInfoCode);
                        }
                    }

                    // Set to true once the main project has been deleted inside a reject branch,
                    // so that the plain delete below is skipped.
                    bool transactionResult = false;
                    if (assignOverride && estRec.ProjectStatus != ProjectStatus.Rejected && estRec.ProjectStatus != ProjectStatus.AdjAppoint)
                    {
                        //Check to see if roof vendor estimate
                        if (estRec.RoofVendor)
                        {
                            SmartObject rejectEstSmartObject = RejectRoofVendorAssignment(estRec);
                            if (rejectEstSmartObject != null)
                            {
                                // The project is deleted before the reject object is created, so a
                                // reject is only created for a project that was actually removed;
                                // on failure the reject's attached files are deleted and the
                                // project is unlocked.
                                if (TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, projCode) == false)
                                {
                                    MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_PROJ(projCode));

                                    foreach (AttachedFile curAttachedFile in rejectEstSmartObject.Files)
                                    {
                                        File.Delete(curAttachedFile.FullName);
                                    }

                                    Unlock(profile, projCode);
                                    return false;
                                }
                                rejectEstSmartObject.Create(DirectoryType.Pending, _xm8State.CoreTables);
                                transactionResult = true;
                            }
                            else
                            {
                                Unlock(profile, projCode);
                                return false;           //Returning the reject smartobject failed, supporting data is missing: XML, EST, PDF, etc.
                            }
                        }
                        else if (_xm8State.CompanyType == CompanyTypeEnum.Public && (estData != null) && (estData.Info.SystemID.Length > 0))
                        {
                            //Delete associated SF PA SmartObject 
                            String sClaimNumber = estData.Adm.CoverageLossInfo.GetClaimUnformatted(_xm8State.IsAvailable(AvailableEnum.ClaimRegEx));
                            // This branch does not set transactionResult, so the main project is
                            // still deleted by the plain delete below.
                            DeleteSFAssociatedFieldSmartObject(isXV, projCode, sClaimNumber);
                        }
                        else    //Original functionality
                        {
                            // If no reject object could be made, transactionResult stays false and
                            // the project is deleted without one.
                            SmartObject rejectOverrideSmartObject = CreateRejectSmartObject(estRec);
                            if (rejectOverrideSmartObject != null)
                            {
                                if (TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, projCode) == false)
                                {
                                    MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_PROJ(projCode));

                                    foreach (AttachedFile curAttachedFile in rejectOverrideSmartObject.Files)
                                    {
                                        File.Delete(curAttachedFile.FullName);
                                    }

                                    Unlock(profile, projCode);
                                    return false;
                                }

                                rejectOverrideSmartObject.Create(DirectoryType.Pending, _xm8State.CoreTables);  //Always create reject in pending
                                
                                // The attached files are deleted after Create has been called with
                                // them.
                                foreach (AttachedFile curAttachedFile in rejectOverrideSmartObject.Files)
                                {
                                    File.Delete(curAttachedFile.FullName);
                                }

                                transactionResult = true;
                            }
                        }
                    }

                    // Reached by every Standard or StormEstimate project that no reject branch
                    // deleted.
                    if (transactionResult == false)
                    {
                        if (TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, projCode) == false)
                        {
                            MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_PROJ(projCode));
                            Unlock(profile, projCode);
                            return false;
                        }
                    }
                }
                else    // Source, Budget or Quick Rough
                {
                    // Source, Budget, Quick Rough and any other remaining type are deleted with no
                    // assignment handling.
                    if (TransactionalEstimateAdmin.DeleteEstimateWithTransaction(_xm8State, profile, projCode) == false)
                    {
                        MessageBoxNew.Warning(Parent, RS.EM_CANT_DELETE_PROJ(projCode));
                        Unlock(profile, projCode);
                        return false;
                    }
                }
                // The project lock is released only after the record is gone; the smart object
                // named on the record is then deleted if there is one.
                Unlock(profile, projCode);

                // Delete the smart object
                var smartObject = estRec.SmartObject;
                if (smartObject.Length > 0)
                {
                    _xm8State.CoreTables.SmartObject.Delete(smartObject);
                }

                // The recent-projects list is updated last, and autoRefresh is passed along to it.
                DeleteProjectFromRecentProjectsList(profile, projCode, autoRefresh);
                return true;
            }
            finally
            {
                RestoreProfile(curProfile);
                Core.Busi.Utils.DisableRecycleBin(_xm8State.Xm8Tables.Estimate);
            }
        }

        public void DeleteProjectsAsync(ObservableCollection<EstimateSelectionItem> items, Action<ObservableCollection<EstimateDescriptionObject>> onComplete)
        {
        }

        private void ContinueDuplicateProjectAsAsync([NotNull] string newProfile, [NotNull] string newProjectCode, [NotNull] Action<bool> onComplete)
        {
            // Loads the duplicate's record; a failed load reports false and leaves the record as
            // it was.
            _xm8State.Xm8Tables.Estimate.GetAsync(newProjectCode, newProfile, (success, pEstRec) =>
                                                            {
                                                                if (!success)
                                                                {
                                                                    onComplete(false);
                                                                    return;
                                                                }

                                                                // The reset defaults and the cleared label color are
                                                                // written back, and the callback receives true once
                                                                // the update completes, whatever value the update
                                                                // passed back.
                                                                SetEstRecordDefaultsFromDuplicate(pEstRec);
                                                                pEstRec.LabelColor = LabelColor.ColorEnum.None;
                                                                _xm8State.Xm8Tables.Estimate.UpdateRecordAsync(newProfile, newProjectCode, pEstRec, updated => onComplete(true));
                                                            });
        }

        /// <summary>
        /// Any record with an assignment name goes back to New; without one, only the five listed
        /// statuses become New, so a status such as Rejected is kept.
        /// </summary>
        private static void SetEstRecordDefaultsFromDuplicate([NotNull] EstimateRecord pEstRec)
        {
            if (!string.IsNullOrEmpty(pEstRec.AssignmentName))
            {
                pEstRec.ProjectStatus = ProjectStatus.New;
            }
            else
            {
                switch (pEstRec.ProjectStatus)
                {
                    case ProjectStatus.AdjRemote:
                    case ProjectStatus.AdjExamined:
                    case ProjectStatus.RepAppoint:
                    case ProjectStatus.RepComplete:
                    case ProjectStatus.AdjAppoint:
                        pEstRec.ProjectStatus = ProjectStatus.New;
                        break;
                }
            }

            // The assignment, correction count, network addresses, stamp and smart object link are
            // cleared so that the copy does not inherit the original's ties.
            pEstRec.AssignmentName = "";
            pEstRec.CorrectedCount = 0;
            pEstRec.XactNetAddresses = "";
            pEstRec.Stamp = "";
            pEstRec.SmartObject = "";

            // Created and Modified get the same single timestamp value.
            var now = new XWDateTime(true);
            pEstRec.Created = now;
            pEstRec.Modified = now;
        }
    }
}
