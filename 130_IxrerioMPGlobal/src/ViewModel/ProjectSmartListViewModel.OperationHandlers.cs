/*
 * Handles the project smart list's per-project commands: valuation-module gating, opening projects
 * on the web, duplicating, printing, notes reports, resetting QR projects, creating valuations,
 * unopened flags, breaking checked-out status, filtering, and registry lookups for address
 * mapping. Most commands read SelectedRows or CurrentItem, call the estimate tables or the
 * estimate manager (often asynchronously), and finish by refreshing the project lists. Profile
 * switching goes through ChangeProfile on the shared Xm8State, so commands that touch other
 * profiles either switch that shared state or work on a copy of it. User feedback goes out through
 * the warning, error, info and yes/no delegates, so nothing is shown when no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Core.Busi;
using Core.Data;
using Urls = Core.Data.Urls;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using static Core.MP.Model.MessageBoxModel;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Win32;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact;
using Ixrerio.MP.Global.Model;
using Environment = System.Environment;

namespace Ixrerio.MP.Global.ViewModel
{
    public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider
    {
        /// <summary>
        /// Project being selected, SmartList double sides on a project or a menu item was clicked in the ProjectSmartList.
        /// </summary>
        /// <param name="projCode">The project being selected.</param>
        /// <param name="type">The project type of the project being selected</param>
        /// <returns>True means the project passes all validation, otherwise False.</returns>
        private bool CheckValuationAvailable(string projCode, ValuationType type)
        {
            // The profile's module flags decide which valuation types are usable; a non-null
            // string_info after the switch means a module is missing.
            var profile = Xm8State.CoreTables.ProfileMethods;
            string string_info = null;
            // Example: a Commercial valuation in a profile whose HasCommercialValuations is false
            // sets string_info to the commercial label, so the method warns and returns false.
            switch (type)
            {
                case ValuationType.Residential:
                    if (!profile.HasResidentialValuations)
                    {
                        string_info = RS.GLOBAL_ITV_RESIDENTIAL;
                    }
                    break;
                case ValuationType.Commercial:
                    if (!profile.HasCommercialValuations)
                    {
                        string_info = RS.GLOBAL_ITV_COMMERCIAL;
                    }
                    break;
                case ValuationType.Agricultural:
                    if (!profile.HasAgriculturalValuations)
                    {
                        string_info = RS.GLOBAL_ITV_AGRICULTURAL;
                    }
                    break;
                case ValuationType.CondoBareWallsIn:
                    if (!profile.HasCondoBWIValuations)
                    {
                        string_info = RS.GLOBAL_ITV_CONDO_BWI;
                    }
                    break;
                case ValuationType.CondoAsBuilt:
                    if (!profile.HasCondoABValuations)
                    {
                        string_info = RS.GLOBAL_ITV_CONDO_AB;
                    }
                    break;
                case ValuationType.ManufacturedHome:
                    if (!profile.HasManHomeValuations)
                    {
                        string_info = RS.GLOBAL_ITV_MAN_HOME;
                    }
                    break;
                // Types not listed here leave string_info null, so they always pass.
                default:
                    break;
            }
            if (string_info != null)
            {
                // The warning names the project and the missing module, and gives sales contact
                // details so the user can obtain it.
                string msg = RS.GLOBAL_NEED_VALUATIONS_MODULE(projCode, string_info, Core.Data.Res.RS.SALES_EMAIL, ApplicationData.SalesPhoneNumber);
                DisplayWarningMessage(msg);
                return false;
            }
            return true;
        }

        private bool ProjectTypeEnabled(EstimateRecordEx record)
        {
            // Non-valuation projects always pass; only valuations need a valuation module.
            return record.ProjectType != ProjectType.Valuation || CheckValuationAvailable(record.ProjectID, record.ValuationType);
        }
        /// <summary>
        /// Same check as the record overload, but it first loads the estimate record by profile and
        /// project code; the success result of Get is not examined.
        /// </summary>
        private bool ProjectTypeEnabled(string profile, string projCode)
        {
            EstimateRecord record;
            Xm8State.Xm8Tables.Estimate.Get(profile, projCode, out record);
            return record.ProjectType != ProjectType.Valuation || CheckValuationAvailable(projCode, record.ValuationType);
        }

        /// <summary>
        /// Only returns the current profile code and stores nothing; pair it with RestoreProfile to
        /// switch back after work in another profile.
        /// </summary>
        private string SaveProfile()
        {
            return Xm8State.ProfileCode;
        }

        /// <summary>
        /// Switches the shared state to the given profile before returning it, so every later user
        /// of Xm8State sees the new profile too.
        /// </summary>
        private IXm8State GetXm8State(string profile)
        {
            ChangeProfile(profile);
            return Xm8State;
        }

        private void ChangeProfile(string profileCode)
        {
            // Skips the switch when the profile is already current; the failure reason from
            // ChangeProfile is discarded.
            if (Xm8State.ProfileCode != profileCode)
            {
                string reason;
                Xm8State.ChangeProfile(profileCode, out reason);
            }
        }

        #region UpdateProjectsTabHandler

        /// <summary>
        /// Public entry point used to switch the shared state back to a profile code obtained
        /// earlier.
        /// </summary>
        public void RestoreProfile(string profileCode)
        {
            ChangeProfile(profileCode);
        }

        #endregion

        #region MessageDelegate

        protected void DisplayWarningMessage(string msg)
        {
            // The delegate is copied to a local first so an unsubscribe between the null check and
            // the call cannot cause a null invocation; with no subscriber the warning is silently
            // dropped.
            var handler = DisplayWarning;
            if (handler != null)
                handler(msg);
        }

        protected void DisplaySeriousErrorMessage(string errorMessage)
        {
            // Same copy-then-invoke pattern as the warning delegate; unsubscribed means no error
            // is shown.
            var handler = DisplaySeriousError;
            if (handler != null)
                handler(errorMessage);
        }

        protected void DisplayInfoMessage(string message)
        {
            // Short form with an empty detail, no "show again" text and no close callback.
            DisplayInfoMessage(message, string.Empty, string.Empty, null);
        }

        protected void DisplayInfoMessage(string message, string detail, string showAgainText, MessageBoxDialogClosed messageBoxDialogClosed)
        {
            // Forwards all four values unchanged to the InfoMessage subscriber, if any.
            var handler = InfoMessage;
            if (handler != null)
                handler(message, detail, showAgainText, messageBoxDialogClosed);
        }

        #endregion

        #region INotifyPropertyChanged Members
        protected void OnChange(string name)
        {
            // Raises PropertyChanged for the given property name using the copy-then-invoke
            // pattern.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region ProjectOperationHandler

        #region OpenInXA7

        protected void OnOpenInXA()
        {
            // Without an internet connection the command does nothing and shows no message.
            if (!InternetConnection.Current.HasConnection)
                return;
            XWDateTime now = new XWDateTime(true);
            // Elapsed time since the user's last recorded login decides whether the stored
            // seamless-login ticket can be reused.
            TimeSpan difference = now.Subtract(Xm8State.UserRecord.LastLogin);

            // A stored ticket is reused only if it is non-empty and the last login was under 11.9
            // hours ago; otherwise the user must re-enter a password.
            if (!string.IsNullOrEmpty(Xm8State.SeamlessLoginTicket) && difference.TotalHours < 11.9)
            {
                foreach (var prj in SelectedRows)
                {
                    LaunchXactNetWeb(Xm8State.SeamlessLoginTicket, (ProjectSLRow)prj);
                }
                return;
            }

            // The callback gets whether the dialog was confirmed and the entered password; a
            // cancelled dialog ends the command.
            SysAction.RunAction<Action<bool, string>>(LaunchPasswordDialog, (success, password) =>
            {
                if (!success)
                    return;
                // use a temporary XiD client as the token for the current user has not yet been created
                var client = new XidClient(Urls.Combine(Urls.GetURL(UrlEnum.Xid, UrlPrefixEnum.None, BuildProductEnum.Base), "/xid/external/doExtRequest"), Cultures.Current);
                // Authorizes with the user's XiD login and the typed password; on success the
                // ticket is kept in Xm8State so later launches within the time window skip the
                // dialog.
                AuthorizeUserResponse response = client.AuthorizeUser(Xm8State.UserRecord.XidLogin, password);
                if (response.Success)
                {
                    Xm8State.SeamlessLoginTicket = response.Ticket;
                    // Bug : CAT0208454
                    // The current item will be null if the open in xact net is displayed from the context menu.
                    foreach (var prj in SelectedRows)
                    {
                        // Launches one browser session per selected row, all with the same new
                        // ticket.
                        LaunchXactNetWeb(response.Ticket, (ProjectSLRow)prj);
                    }
                }
                else
                {
                    // A failed authorization is reported only with a plain message box; the ticket
                    // is left unchanged.
                    MessageBox.Show(RS.PASSWORD_INCORRECT);
                }
            });
        }

        private void LaunchXactNetWeb(string token, ProjectSLRow project)
        {
            EstimateRecord rec;
            // The estimate record supplies the XnID that identifies the project in the URL.
            Xm8State.Xm8Tables.Estimate.Get(project.ProfileCode, project.Name, out rec);

            string url = Urls.GetURL(UrlEnum.Exposure, UrlPrefixEnum.Exp, Xm8State.InstanceProduct);
            // The query string carries the user's XID, the login ticket and the record's XnID as
            // the mfn parameter.
            url += string.Format("?xid={0}&ticket={1}&mfn={2}", Xm8State.UserRecord.Xid, token, rec.XnID);

            string msg;
            // Opens the URL with the system handler; the out message is not examined.
            App.LaunchAppForFile(url, out msg);
        }
        #endregion

        #region DuplicateProject

        protected void OnDuplicate()
        {
            var row_list = SelectedRows;

            ProjectSLRow selected = null;
            // Only the first selected row is duplicated even when several are selected.
            if (row_list != null && row_list.Count > 0)
                selected = row_list[0] as ProjectSLRow;

            if (selected == null)
                return;

            // A project holding a modify lock is not duplicated; the user gets a warning instead.
            if (Xm8State.Xm8Tables.Estimate.IsLocked(selected.ProfileCode, selected.Name, LockTypeEnum.Modify))
            {
                DisplayWarningMessage(RS.PROJECT_DUPLICATION_WARNING);
                return;
            }
            
            string prof = selected.ProfileCode;
            string proj = selected.Name;
            // With no estimate manager the command silently does nothing.
            if (ControlCenterSingleton.Instance.EstimateManager != null)
                ControlCenterSingleton.Instance.EstimateManager.DuplicateProjectAsync(prof, proj, (success, newProfileCode, newProjectCode, projType, valType) =>
                {
                    // The recent-projects list is updated with the new codes before the null
                    // check, so it receives them even when they are null.
                    Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(newProfileCode, newProjectCode);
                    // When either new code is missing, the lists are refreshed without a row to
                    // select.
                    if (newProjectCode == null || newProfileCode == null)
                        RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.NewInformation, null);
                    else
                    {
                        // A minimal row for the duplicate is passed to the refresh so the new
                        // project can be located in the lists.
                        List<ProjectSLRow> newRow = new List<ProjectSLRow>()
                                                   {
                                                       new ProjectSLRow()
                                                       {
                                                           ProfileCode = newProfileCode,
                                                           Name = newProjectCode,
                                                           ProjectType = (int)projType,
                                                           ProjectTypeDisplay = ProjectSmartListModel.GetTypeDisplay(projType, valType),
                                                       },
                                                   };
                        RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.NewInformation, newRow);
                    }
                });
        }
        #endregion DuplicateProject

        internal void PrintProject()
        {
            ProjectSLRow selected = CurrentItem as ProjectSLRow;
            if (selected == null)
                return;

            var profileCode = selected.ProfileCode;
            var projCode = selected.Name;

            //Using a copy in case there is a profile change in the main profile.
            //E.g .When another printing happens on a project in another profile.
            Xm8State.ChangeProfileAsCopyAsync(profileCode, (stateCopy, reason) =>
            {
                // A non-empty reason from the profile copy is shown as a warning, but printing
                // still continues with the copy.
                if (reason.Length > 0)
                    DisplayWarningMessage(reason);
                IXm8State state = stateCopy as IXm8State;

                EstData xact = new EstData(state);
                // Loads the estimate document into xact through the copied state, so the shared
                // state's profile is not touched.
                state.Xm8Tables.Estimate.SelectEstimateDocAsync(xact, projCode, profileCode, false, (successful, newEstimate, reasonCode) =>
                    {
                        // A failed load or a null document ends printing with no message.
                        if (!successful || newEstimate == null) 
                            return;
                        // The loaded estimate's references are taken into xact, which is then used
                        // for the valuation check and for printing.
                        xact.CloneReferenceFrom(newEstimate);

                        // Valuation projects print only when the profile has the matching
                        // valuation module; otherwise CheckValuationAvailable has already warned.
                        if (xact.Info.ProjType != ProjectType.Valuation || CheckValuationAvailable(projCode, xact.Info.ValuationType))
                        {
                            // The bool passed to doPrint is ignored; every call prints the
                            // project.
                            Action<bool> doPrint = ( sucess => ControlCenterSingleton.Instance.EstimateManager.PrintProjectFromEstimate(xact));
                            var prm = xact.Prm;
                            var jurisdiction = prm.Jurisdiction;
                            // A jurisdiction that is set, is not the "none" value, and has no
                            // sales taxes loaded needs the price list restriction first, which
                            // then calls doPrint.
                            if (jurisdiction.Length != 0 && jurisdiction != Core.Data.Res.RS.GTNONELT && prm.SalesTaxes.Count == 0)
                            {
                                EDPL myEdpl = new EDPL(xact, null);
                                myEdpl.RestrictToPriceListAsync(doPrint);
                            }
                            else
                            {
                                // With no jurisdiction, the "none" jurisdiction, or taxes already
                                // present, printing runs directly.
                                SysAction.RunAction(doPrint, true);
                            }
                        }
                    });
            });
        }

        /// <summary>
        /// Print Blank Work Order.
        /// </summary>
        internal void PrintBlankWorkOrder()
        {
            var row_list = SelectedRows;
            if (row_list != null && row_list.Count > 0)
            {
                ProjectSLRow selected = row_list[0] as ProjectSLRow;
                // Only the first selected row is used, and only when the estimate manager exists
                // and the row is a ProjectSLRow.
                if (ControlCenterSingleton.Instance.EstimateManager != null && selected != null)
                    ControlCenterSingleton.Instance.EstimateManager.PrintBlankWO(selected.ProfileCode, selected.Name);
            }
        } // PrintBlankWorkOrder

        #endregion

        internal void PrintNotes()
        {
            // Stacking the selection means projects are popped and validated in reverse of
            // selection order.
            var notesStack = new Stack<ProjectSLRow>(SelectedRows.Cast<ProjectSLRow>());
            var validProjects = new ObservableCollection<SmartListRow>();
            var handler = ShowNotes;
            // Nothing happens when no rows are selected or no ShowNotes subscriber exists.
            if (notesStack.Count == 0 || handler == null)
                return;
            // Validation runs against a copy of the state, so profile changes during validation do
            // not affect the shared state.
            var xm8State = ((IBaseState)Xm8State).ConstructICopy() as IXm8State;
            // Once every project has been checked, ShowNotes receives only the projects that
            // passed, with the NOTES_REPORT value.
            ValidateCodesRecursive(notesStack, validProjects, xm8State, () => handler(validProjects, NOTES_REPORT));
        }

        /// <summary>
        /// Validates one project at a time: each validation's callback pops the next project, so
        /// calls are chained, not parallel.
        /// </summary>
        private static void ValidateCodesRecursive(Stack<ProjectSLRow> projects, ICollection<SmartListRow> validProjects, IXm8State xm8State, Action onComplete)
        {
            // An empty stack means all projects are done; onComplete runs exactly once at that
            // point.
            if (projects.Count == 0)
            {
                if (onComplete != null)
                    onComplete();
                return;
            }
            var project = projects.Pop();
            ValidateCode(project, xm8State, success =>
                {
                    // Failed projects are left out, but the chain continues with the rest.
                    if (success)
                        validProjects.Add(project);
                    ValidateCodesRecursive(projects, validProjects, xm8State, onComplete);
                });
        }

        private static void ValidateCode([NotNull] ProjectSLRow project, IXm8State xm8State, Action<bool> onComplete)
        {
            Action<bool> handler = onComplete;
            // Without a callback the result could not be reported, so nothing is validated.
            if (handler == null)
                return;
            // The first argument tells the validator whether the project is a valuation.
            ProjectNameValidation.ValidateProjectNameAsync(project.ProjectType == (int)ProjectType.Valuation, project.Name
                , project.ProfileCode, xm8State, (status, projCode, reason) => handler(status == ProjectNameStatusEnum.Ok || status == ProjectNameStatusEnum.Duplicate));
        }

        public void OnResetColumns()
        {
            // Column reset runs through SysAction rather than being called directly.
            SysAction.RunAction(ResetColumns);
        }

        private void ResetQRProject()
        {
            var selectedProj = SelectedRows;
            if (selectedProj == null)
                return;
            var project = selectedProj[0] as ProjectSLRow;
            // Only an unlocked, not-completed project whose AsgnName is "QR" can be reset; any
            // other selection ends the command silently.
            if (project == null || project.AsgnName != "QR" || ProjInfoDoc.IsStatusCompleted((ProjectStatus)project.Status) || project.ProgressLock)
                return;
            // The reset needs the user's yes/no answer; with no question handler nothing happens.
            var yesNoHandler = DisplayYesNoQuestion;
            if (yesNoHandler == null)
                return;
            yesNoHandler(RS.RESET_QR_CONTIUNE_MSG, result =>
            {
                if (result == Result.No) 
                    return;

                var profile = project.ProfileCode;
                var projCode = project.Name;
                var estimateMethods = Xm8State.Xm8Tables.Estimate;
                string[] conflictModules;
                // A modify lock is taken before reading; if it cannot be taken the reset stops
                // with no message.
                if (!estimateMethods.Lock(profile, projCode, LockTypeEnum.Modify, null, out conflictModules)) 
                    return;
                string reason;
                var current = new EstData(Xm8State);
                // If the document cannot be read, the code skips straight to unlocking and
                // refreshing.
                if (estimateMethods.SelectDoc(profile, projCode, current, true, out reason))
                {
                    var info = current.Info;
                    // Code, user and last-modified user are saved here because the rebuilt
                    // document must keep them.
                    var code = info.ProjCode;
                    var user = info.User;
                    var lastModifiedUser = info.LastModifiedUser;
                    // Every exit after the lock unlocks first so the project is never left locked.
                    if (!info.CanResetQR)
                    {
                        estimateMethods.Unlock(profile, projCode);
                        DisplayWarningMessage(RS.CANNOT_RESET_QR(RS.OLD_QR_ASSIGNMENT));
                        return;
                    }

                    // Rebuild the original doc together with its attached files.
                    var origDoc = info.OrigDoc;
                    var origAttachedFiles = info.OrigAttachedFiles;
                    // The original document and its attached files are packed into a new zip in
                    // memory to rebuild the estimate.
                    var zip = new XactZip();
                    if (origAttachedFiles != null)
                    {
                        var attachedZip = new XactZip();
                        // Attached files are themselves a zip; a load failure shows its reason and
                        // ends the reset.
                        if (!attachedZip.Load(origAttachedFiles, out reason))
                        {
                            estimateMethods.Unlock(profile, projCode);
                            DisplayWarningMessage(RS.CANNOT_RESET_QR(reason));
                            return;
                        }
                        // The attachments are copied into the new zip before the original document
                        // is added as XACTDOC.XML.
                        attachedZip.CopyTo(zip, null, true);
                    }
                    zip.AddFile("XACTDOC.XML", origDoc);
                    byte[] zipBytes;
                    zip.SaveToByteArray(false, out zipBytes);

                    // Use the estimate to restore the data by using its original doc.
                    var estimate = new EstimateDoc { DoubleZip = false };
                    // The in-memory zip bytes are loaded as an estimate, with DoubleZip off to
                    // match how they were saved.
                    estimate.Load(zipBytes, true);
                    EstData estNew;
                    // A conversion failure unlocks, warns with the reason and stops.
                    if (!EstData.LoadFromDoc(estimate, Xm8State, out estNew, out reason))
                    {
                        estimateMethods.Unlock(profile, projCode);
                        DisplayWarningMessage(RS.CANNOT_RESET_QR(reason));
                        return;
                    }
                    // The new info copies the current info but keeps the saved code and users, and
                    // still allows a later QR reset.
                    estNew.Info = new ProjInfoDoc(current.Info)
                    {
                        ProjCode = code,
                        User = user,
                        LastModifiedUser = lastModifiedUser,
                        CanResetQR = true,
                    };
                    var newInfo = estNew.Info;
                    // The original document and attachments are carried over so the project can be
                    // reset again.
                    newInfo.OrigDoc = origDoc;
                    newInfo.OrigAttachedFiles = origAttachedFiles;
                    // The reset project goes back to Received status with empty QR data.
                    newInfo.Status = ProjectStatus.Received;
                    estNew.QrData = new QrDataDoc();
                    estimateMethods.UpdateDoc(Xm8State, profile, projCode, estNew);
                }
                // Reached both after a successful update and after a failed document read.
                estimateMethods.Unlock(profile, projCode);
                // Refresh the smart list.
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.Updated);
            });
        }

        private void CreateValuationAsgn()
        {
            var rows = SelectedRows;
            if (rows == null)
                return;
            // Each selected row must be a ProjectSLRow or the foreach cast throws.
            foreach (ProjectSLRow selected in rows)
            {
                var profile = selected.ProfileCode;
                var projCode = selected.Name;
                
                var projName = projCode;
                var estData = new EstData(Xm8State);
                string reason;
                if (estData.Xm8State.Xm8Tables.Estimate.SelectDoc(profile, projCode, estData, true, out reason))
                {
                    // The first project that cannot be uploaded gets a warning and ends the loop,
                    // so later selected rows are not processed.
                    if (!estData.CanBeUploaded())
                    {
                        DisplayWarningMessage(RS.VALUATION_CANNOT_BE_CREATED(projCode));
                        return;
                    }
                    // Creates a valuation project in the same profile under the selected project's
                    // code; rows whose document cannot be read are skipped.
                    ControlCenterSingleton.Instance.EstimateManager.AddProjectAsync(profile, projName, true, ProjectType.Valuation, (ValuationType) (-1), false, false, null
                        , (profileCode, projectName, valuationType, info, uploaded) =>
                        {
                            // The new project is added to recent projects and passed to the
                            // refresh so it can be found in the lists.
                            Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, projectName);
                            var newRow = new ProjectSLRow
                                         {
                                             ProfileCode = profileCode,
                                             Name = projectName,
                                             ProjectType = (int)ProjectType.Valuation,
                                             ProjectTypeDisplay = ProjectSmartListModel.GetTypeDisplay(ProjectType.Valuation, valuationType),
                                         };
                            RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.NewInformation, new List<ProjectSLRow>() {newRow});
                        });
                }
            }
        }

        public void FilterProjectsInSmartList([NotNull] string textForFilter)
        {
            // Null and empty text both clear the filter, and the list is refreshed with the Filter
            // reason.
            string effectiveTextForFilter = string.IsNullOrEmpty(textForFilter) ? null : textForFilter;
            _projectSmartListDataHandler.SetFilter(effectiveTextForFilter);
            _projectSmartListDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Filter);
        }

        /// <summary>
        /// Converts query results into smart list rows and hands them, with the returned paging
        /// values, to the data handler.
        /// </summary>
        public void SetResultsInSmartlist(IEnumerable<EstimateSelectionItem> allSelectionItems, PagedQueryParams returnedParams)
        {
            ObservableCollection<IPagedSmartListRow> smartListRows = _projectSmartListDataHandler.GetRowsFromItems(allSelectionItems);
            _projectSmartListDataHandler.FillRetrievedInformation(smartListRows, returnedParams);
        }

        private void MarkProjectAsOpened()
        {
            SetUnOpenedFlag(false);
        }

        private void MarkProjectAsUnopened()
        {
            SetUnOpenedFlag(true);
        }

        private void SetUnOpenedFlag(bool unOpened)
        {
            // Copies the selection so the count used for completion stays fixed while callbacks
            // run.
            ObservableCollection<IPagedSmartListRow> selectedProjects = new ObservableCollection<IPagedSmartListRow>(SelectedRows);
            // _projectCount is shared by all callbacks; it counts finished updates so the list
            // refresh happens once.
            _projectCount = 0;
            foreach (IPagedSmartListRow item in selectedProjects)
            {
                ProjectSLRow innerRow = item as ProjectSLRow;
                // Switches the shared state to each row's profile before reading, so the state is
                // left on the last row's profile.
                var state = GetXm8State(innerRow.ProfileCode);
                state.Xm8Tables.Estimate.GetAsync(innerRow.Name, innerRow.ProfileCode, (wasRetrieved, estimateRecord) =>
                    {
                        // The retrieval result is not examined before the record is changed.
                        estimateRecord.Unopened = unOpened;
                        void CheckInCompleteMethod(bool wasUpdated)
                        {
                            _projectCount++;
                            // Refreshes only when the count reaches the selection size; if any
                            // update never calls back, no refresh happens.
                            if (_projectCount == selectedProjects.Count)
                            {
                                JalterelMessage.Instance().RefreshProjectSL();
                            }
                        }
                        // after the estimate record has been retrieved, we then update the record.
                        state.Xm8Tables.Estimate.UpdateRecordAsync(innerRow.ProfileCode, innerRow.Name, estimateRecord, CheckInCompleteMethod);
                    });
            }
        }

        private void BreakCheckedOutStatus()
        {
            var selectedProjects = new ObservableCollection<IPagedSmartListRow>(SelectedRows);
            // Acts only on exactly one selected project that is currently checked out.
            if (selectedProjects.Count != 1)
                return;
            var project = selectedProjects[0] as ProjectSLRow;
            if (project.Status != (int)ProjectStatus.CheckedOut)
                return;
            var estimate = Xm8State.Xm8Tables.Estimate;
            estimate.GetAsync(project.Name, project.ProfileCode, (success, estRec) =>
                {
                    void YesNoHandler(Result result)
                    {
                        if (result != Result.Yes)
                            return;
                        // The status goes back to what it was before checkout, the saved previous
                        // status becomes Opened, and the checkout user is cleared.
                        estRec.ProjectStatus = estRec.StatusBeforeCheckedOut;
                        estRec.StatusBeforeCheckedOut = ProjectStatus.Opened;
                        estRec.CheckedOutBy = string.Empty;
                        // The last sync time is set to a new XWDateTime before the record is
                        // saved.
                        estRec.LastTimeSynced = new XWDateTime();
                        Xm8State.Xm8Tables.Estimate.UpdateRecordAsync(project.ProfileCode, project.Name, estRec, save =>
                        {
                            if (save)
                                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.Updated);
                        });
                    }
                    if (!success)
                        return;
                    // Users without the checkout-override permission may break only their own
                    // checkouts.
                    if (!Xm8State.IsAvailable(AvailableEnum.CheckOutOverride) && Xm8State.UserCode != estRec.CheckedOutBy)
                        return;
                    // The question names the project, who checked it out and the last sync date
                    // and time.
                    var msg = RS.BREAK_CHECKED_OUT_STATUS_QUESTION(project.Name, estRec.CheckedOutBy, estRec.LastTimeSynced.ToShortDateString() + " " + estRec.LastTimeSynced.ToShortTimeString());
                    var handler = DisplayYesNoQuestion;
                    if (handler != null)
                        handler(msg, YesNoHandler);
                });
        }

        private ProjItem[] GetProjItems(ObservableCollection<IPagedSmartListRow> selectedProjects)
        {
            // One entry per selected row, in selection order; every row must be a ProjectSLRow or
            // the foreach cast throws.
            ProjItem[] retVal = new ProjItem[selectedProjects.Count];
            int index = 0;
            foreach (ProjectSLRow row in selectedProjects)
            {
                retVal[index++] = new ProjItem(row.ProfileCode, row.Name);
            }
            return retVal;
        }

        #region API

        #region Address Mapping Helper methods
        private void OpenStreetDialog()
        {
            // Passes conversion type 1; type 2 is the one GetDefaultFileLocation handles.
            CvtAddressMappingData(1);
        }
        private void OpenAtlasUSADialog()
        {
            // Passes conversion type 2, the type GetDefaultFileLocation resolves from the
            // registry.
            CvtAddressMappingData(2);
        }
        private static bool GetKeys([NotNull]string str, out string[] keys)
        {
            // Reads the subkey names under the given path in the local machine hive; null or zero
            // keys give false.
            keys = Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, str);
            return keys != null && keys.Length > 0;
        }

        private static bool GetRegistryValue(string str, string regEntryName, out string regEntryValue)
        {
            // A missing value comes back as null and gives false.
            regEntryValue = Registry.GetValue(RegistryRootEnum.LocalMachine, str, regEntryName);
            return regEntryValue != null;
        }

        private void CheckMapping()
        {
        }

        private static string GetDelormeVer(string key)
        {
            string delormeVer = string.Empty;
            // Keys without the ATLAS_USA_NAME_NEW prefix give an empty version; otherwise the
            // prefix and all spaces are removed, so the prefix followed by " 7 " gives "7".
            if (key.StartsWith(ATLAS_USA_NAME_NEW))
            {
                delormeVer = key.Replace(ATLAS_USA_NAME_NEW, "").Replace(" ", "");
            }
            return delormeVer;

        }



        private static string GetDefaultFileLocation(int cvtType)
        {
            string regEntryValue;
            string regSubKeyName;
            // Only type 2 is resolved; any other type, a missing key or a missing value gives an
            // empty string.
            if (cvtType == 2)
            {
                string[] keys;
                if (GetKeys(ATLAS_USA_BASE, out keys))
                {
                    string delormeVer = GetLatestDelVersion(keys);
                    // The subkey path is built from the base key, the prefix plus the latest
                    // version, and a fixed SysPaths\Docs\0 suffix.
                    regSubKeyName = ATLAS_USA_BASE + "\\" + ATLAS_USA_NAME_NEW + delormeVer + "\\SysPaths\\Docs\\0";
                    if (GetRegistryValue(regSubKeyName, ATLAS_USA_LOCATION, out regEntryValue))
                    {
                        // The result is the "Draw" folder under the registry location, for example
                        // a location of C:\Maps gives C:\Maps\Draw.
                        return Path.Combine(regEntryValue, "Draw");
                    }
                }

            }
            return string.Empty;
        }

        #endregion Address Mapping Helper methods


        #endregion API

    }
}
