/*
 * Carries out the actions offered on the project smart list: opening, viewing, printing activity
 * reports, merging, transferring, adding, deleting and editing project info. Most actions read the
 * shared SelectedRows collection. They take the profile code, name (used as the project code),
 * type, ID (used as the user) and valuation data from each ProjectSLRow and pass them to the
 * estimate manager held by ControlCenterSingleton. Results come back through callbacks that show
 * warnings, broadcast list refreshes through JalterelMessage, or restore EditCommand's enabled
 * state. ShowProjectInfo stores the first selected row in _selectedProject, and ProjectInfoClosed
 * later writes dialog results back into it, so the two must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Win32;

using GalaSoft.MvvmLight.Messaging;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Model.Messages;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.MergeWizard;

namespace Ixrerio.MP.Global.ViewModel
{
	public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider
	{
        /// <summary>
        /// Call from external code only.
        /// </summary>
        public void DraggingOverBlankArea()
        {
            // Dragging over empty space offers to create a project from a scope. Clearing
            // CurrentRow and replacing SelectedRows with a new empty collection means no existing
            // row is treated as the drop target.
            DragActionContent = RS.CREATE_PROJ_FROM_SCOPE;
            IsDroppingPossible = true;
            CurrentRow = null;
            SelectedRows = new ObservableCollection<IPagedSmartListRow>();
        }

        /// <summary>
        /// Opens each selected row in turn. Nothing happens when OpenCommand is disabled or no
        /// estimate manager is registered.
        /// </summary>
        public void OpenProject(ObservableCollection<IPagedSmartListRow> selectedRows, bool openModal)
        {
            if (!OpenCommand.IsEnabled)
            {
                return;
            }

            {
                if (ControlCenterSingleton.Instance.EstimateManager != null)
                {
                    // The foreach casts every row to ProjectSLRow. The row's Name is passed as the
                    // project code and its ID as the user.
                    foreach (ProjectSLRow projectRow in selectedRows)
                    {
                        string profileCode = projectRow.ProfileCode;
                        string projCode = projectRow.Name;
                        ProjectType projectType = (ProjectType)projectRow.ProjectType;
                        string user = projectRow.ID;
                        ValuationType valType = projectRow.ValuationType;
                        string valId = projectRow.ValuationId;

                        // Because each open is wrapped separately, an exception for one row is
                        // logged and shown as a message, and the loop then continues with the next
                        // row.
                        try
                        {
                            OpenProject(profileCode, projCode, projectType, valType, valId, user, openModal);
                        }
                        catch (System.Exception ex)
                        {
                            Log.LogException(ex);
                            DisplayInfoMessage(ex.Message, string.Empty, string.Empty, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both OpenCommand and ProjectTypeEnabled for this profile and code must pass before the
        /// estimate manager is asked to open the project asynchronously. The call returns before
        /// the open completes.
        /// </summary>
        public void OpenProject(string profileCode, string projCode, ProjectType projectType, ValuationType valuationType, string valuationId, string user, bool openModal)
        {
            if (!OpenCommand.IsEnabled)
            {
                return;
            }
                if (!ProjectTypeEnabled(profileCode, projCode))
                {
                    return;
                }

            var estMgr = ControlCenterSingleton.Instance.EstimateManager;
            estMgr.OpenProjectAsync(profileCode, projCode, projectType, valuationType, valuationId, user, false, openModal, EWDestination.None, (wasAdded, reason) =>
                {
                    // The callback reacts only to failures. A failure with an empty reason stays
                    // silent, while a non-empty reason is both written to the log and shown as a
                    // warning.
                    if (!wasAdded)
                    {
                        if (!string.IsNullOrEmpty(reason))
                        {
                            Log.WriteLog("Failed to Open Project:" + reason);

                            DisplayWarningMessage(reason);
                        }
                    }
                });
        }

		/// <summary>
		/// Lazily keeps only the rows that implement ISmartListRow and skips the others without
		/// error. Because it uses yield, the filtering happens when the transfer enumerates the
		/// result, not when this method is called.
		/// </summary>
		private IEnumerable<ISmartListRow> CastEnumerableToISmartListRow(IEnumerable<IPagedSmartListRow> rows)
		{
			foreach(var row in rows)
			{
				var sl = row as ISmartListRow;
				if (sl != null)
				{
					yield return sl;
				}
			}
		}
        /// <summary>
        /// Called when Transferring starts from process FMX file.
        /// </summary>
        public void DataTransfer()
        {
            // When no communication object is registered, the transfer is skipped.
            IXnetCommunication xnetComm = ControlCenterSingleton.Instance.XnetCommunication;
            if (xnetComm != null)
            {
                IEnumerable<IPagedSmartListRow> selectedRows = SelectedRows;
                // Only the Project entry is supplied to the transfer. The final false is the one
                // argument that differs from TransferToOnline, which passes true.
                xnetComm.DataTransfer(this.Xm8State,
					new Dictionary<XfrDataType, IEnumerable<ISmartListRow>>()
					{
						{XfrDataType.Project, CastEnumerableToISmartListRow(selectedRows)},
					}, TransferSelectionEnum.None, null, false);
            }
        }

        //. called when need to update from online
        private void TransferToOnline()
        {
            IXnetCommunication xnetComm = ControlCenterSingleton.Instance.XnetCommunication;
            if (xnetComm != null)
            {
                IEnumerable<IPagedSmartListRow> selectedRows = SelectedRows;

                // Same call as DataTransfer, but with true as the last argument.
                xnetComm.DataTransfer(this.Xm8State,
					new Dictionary<XfrDataType, IEnumerable<ISmartListRow>>()
					{
						{XfrDataType.Project, CastEnumerableToISmartListRow(selectedRows)},
					}, TransferSelectionEnum.None, 
					null, true);
            }
        }

        /// <summary>
        /// Sends a signal to the control center to start the merge project command.
        /// </summary>
        public void MergeProjects()
        {
            // The merge goes through three checks before the wizard opens: every row has a
            // mergeable type, all rows have the same type, and the LCM types are compatible. Any
            // failed check shows a warning and stops.
            var selObjs = SelectedRows;
            if (selObjs == null)
            {
                return;
            }
            int numEstimates = 0, numFloodEstimates = 0;
            // A row that is neither Standard nor FemaFlood stops the merge. The warning mentions
            // flood projects only when the FEMA flood availability flag is set.
            foreach (ProjectSLRow project in selObjs)
            {
                if (project.ProjectType != (int)ProjectType.Standard && project.ProjectType != (int)ProjectType.FemaFlood)
                {
					if (Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AVAIL_FEMA_FLOODS))
					{
						DisplayWarningMessage(RS.MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS(Core.Data.ApplicationData.GetApplicationForDisplay()));
						return;
					}
					DisplayWarningMessage(RS.MERGE_ONLY_ESTIMATES(Core.Data.ApplicationData.GetApplicationForDisplay()));
                    return;
                }
                // The earlier check guarantees the type is one of these two cases, so every row is
                // counted exactly once.
                switch (project.ProjectType)
                {
                    case (int)ProjectType.Standard:
                        numEstimates++;
                        break;
                    case (int)ProjectType.FemaFlood:
                        numFloodEstimates++;
                        break;
                }
            }
            // For example, two Standard rows and one FemaFlood row give counts of 2 and 1, so the
            // merge is refused as mixing types.
            if (numEstimates > 0 && numFloodEstimates > 0)
            {
                DisplayWarningMessage(RS.MERGE_ONLY_ON_PROJECTS_SAME_TYPE(Core.Data.ApplicationData.GetApplicationForDisplay()));
                return;
            }

            // Each row's LCM type is compared with the first row's using
            // EstData.IsLaborMinimumValidForPaste, and any incompatible row cancels the merge. An
            // empty selection also returns here.
            if (SelectedRows.Count > 0)
            {
                LCMChoice lcm = (LCMChoice)((ProjectSLRow)SelectedRows[0]).LCMType;
                bool hasDifferentLCM = (from ProjectSLRow project in SelectedRows.Cast<ProjectSLRow>() where !EstData.IsLaborMinimumValidForPaste(lcm, (LCMChoice)project.LCMType) select project).Any();
                if (hasDifferentLCM)
                {
                    DisplayWarningMessage(RS.LCM_DIFFERENT_CANNOT_MERGE);
                    return;
                }                
            }
            else
            {
                return;
            }

            // MergeFema is true only when flood estimates were counted. Since mixed selections
            // were already rejected, that means every row is FemaFlood.
            var mergeInfo = new MergeInfo
                                {
                                    MergeFema = numFloodEstimates > 0
                                };
            EstNameProfName[] selectedEstimates;
            // The name, profile display name and profile code of each selected row become the list
            // of estimates handed to the wizard.
            GetSelectedProjNamesAndProfileNames(selObjs, out selectedEstimates);
            if (selectedEstimates != null && selectedEstimates.Length > 0)
            {
                mergeInfo.MergeEstimates.AddRange(selectedEstimates);
            }

            MergeWizardModel model = new MergeWizardModel(this.Xm8State, mergeInfo);

            MergeWizardPresenter presenter =
                    new MergeWizardPresenter(model);
            // The wizard is shown only when a view handler is attached. The project lists are
            // refreshed with AddItem after this step whether or not a handler ran.
            if (ShowMergeWizardView != null)
            {
                ShowMergeWizardView(presenter);
            }
            RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.AddItem, null);
        }

        #region Helper Methods

        private void RestorePreviousVersion()
        {
        }

        #endregion

        private void OnExportProject()
		{
		}

        private void ShowActivityReport()
        {
            // Requests a print-destination open for each selected project, so the report comes
            // from the normal open path. A failure with a non-empty reason is shown as a warning.
            var selObjs = SelectedRows;
            if (selObjs == null)
            {
                return;
            }
            if (ControlCenterSingleton.Instance.EstimateManager != null && selObjs.Count > 0)
            {
                foreach (ProjectSLRow projectRow in selObjs)
                {
                    string profileCode = projectRow.ProfileCode;
                    string projCode = projectRow.Name;
                    ProjectType projectType = (ProjectType)projectRow.ProjectType;
                    string user = projectRow.ID;

                    ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(profileCode, projCode, projectType, projectRow.ValuationType, projectRow.ValuationId, user, false, false, EWDestination.Print, 
                        (wasAdded, reason) =>
                            {
                                if (!wasAdded)
                                {
                                    if (!string.IsNullOrEmpty(reason))
                                    {
                                        DisplayWarningMessage(reason);
                                    }
                                }
                            });
                    // After each request, the loop checks the manager's shutdown flag and stops
                    // issuing further opens once shutdown has begun.
                    if (ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.ShuttingDown)
                    {
                        return;
                    }
                }
            }
        }

        private void GetSelectedProjNamesAndProfileNames(ObservableCollection<IPagedSmartListRow> selectedRows, out EstNameProfName[] estimates)
        {
            // A null selection yields a null array. Otherwise the array matches the selection's
            // size, and any position whose row is not a ProjectSLRow is left null.
            estimates = null;
            if (selectedRows != null)
            {
                estimates = new EstNameProfName[selectedRows.Count];
                for (int i = 0; i < selectedRows.Count; i++)
                {
                    var project = selectedRows[i] as ProjectSLRow;
                    if (project != null)
                    {
                        estimates[i] = new EstNameProfName(project.Name, project.ProfileDisplay,
                                                           project.ProfileCode);
                    }

                }
            }
        }

        private void ShowProjectInfo()
		{
			// Disable the edit command while gathering data in order to view the notes.
			// It could take a second or so to load up.
			EditCommand.IsEnabled = false;

			// Only the first selected row is used. It is kept in _selectedProject so
			// ProjectInfoClosed can update that same row after the dialog. Any path that does not
			// lead to a dialog sets EditCommand back to EditCommandShouldBeEnabled.
			var items = SelectedRows;
			if (items != null && items.Count > 0)
			{
                _selectedProject = items[0] as ProjectSLRow;
                if (_selectedProject == null)
				{
					EditCommand.IsEnabled = EditCommandShouldBeEnabled;
					return;
				}

                string profile = _selectedProject.ProfileCode;
                string projName = _selectedProject.Name;

                EstData estData = new EstData(this.Xm8State);
				// The record loads asynchronously. If its project type is disabled, the edit
				// command is restored right away. Otherwise EditProjectInfo takes over, and the
				// command is re-enabled when the dialog closes or when no display handler exists.
				Xm8State.Xm8Tables.Estimate.GetRecordExAsync(this.Xm8State, estData, profile, projName, estimateRecord =>
					                                     {
						                                     if (ProjectTypeEnabled(estimateRecord))
						                                     {
                                                                 EditProjectInfo(estimateRecord, this.Xm8State);
						                                     }
						                                     else
						                                     {
							                                     EditCommand.IsEnabled = EditCommandShouldBeEnabled;
						                                     }
					                                     });
			}
		}
        /// <summary>
        /// Returns true when the filtered lookup does not find the profile and code. estRec
        /// receives whatever FilteredGet outputs.
        /// </summary>
        public bool CodeNotInSmartList(string profileCode, string projCode, out EstimateRecord estRec)
        {
            return !Xm8State.Xm8Tables.Estimate.FilteredGet(profileCode, projCode, out estRec);
        }
        /// <summary>
        /// The callback is passed straight to FilteredGetAsync and receives that method's result as
        /// is.
        /// </summary>
        public void CodeNotInSmartListAsyc([NotNull] string profileCode, [NotNull] string projCode, [NotNull] Action<bool, EstimateRecord> onComplete)
        {
            Xm8State.Xm8Tables.Estimate.FilteredGetAsync(profileCode, projCode, onComplete);
        }

        public bool PrintBlankWorderIsAvailable()
        {
            // Returns true only for exactly one selected row that is a Standard ProjectSLRow. Two
            // rows, a Valuation row or a non-ProjectSLRow row all give false.
            var selObjs = SelectedRows;
            if (selObjs == null)
            {
                return false;
            }
            bool selRowIsEstOnly = false;
            bool selRowsIsOneRow = selObjs.Count == 1;
            if (selRowsIsOneRow)
            {
                var project = selObjs[0] as ProjectSLRow;
                if (project != null)
                {
                    selRowIsEstOnly = project.ProjectType == (int)ProjectType.Standard;
                }
            }
            return selRowsIsOneRow && selRowIsEstOnly;
        }
        public void GetSelectedProjInfo(out string projCode, out string profile, out string user)
        {
            GetSelectedProjInfo(SelectedRows, out projCode, out profile, out user);
        }
        public void GetSelectedProjInfo(ObservableCollection<IPagedSmartListRow> selectedRows, out string projCode, out string profile, out string user)
        {
            // All three outputs start empty and stay empty unless the first selected row is a
            // ProjectSLRow. Rows after the first are ignored.
            projCode = string.Empty;
            profile = string.Empty;
            user = string.Empty;
            if (selectedRows != null && selectedRows.Count > 0)
            {
                var project = selectedRows[0] as ProjectSLRow;

                if (project != null)
                {
                    profile = project.ProfileCode;
                    projCode = project.Name;
                    user = project.ID;
                }
            }
        }

        private void EditProjectInfo(EstimateRecordEx record, IXm8State xm8State)
        {
            // Switches to a copy of the state for the record's profile before building the dialog.
            // A non-empty reason is shown as a warning, but the dialog still opens afterwards.
            xm8State.ChangeProfileAsCopyAsync(record.Profile, (stateCopy, reason) =>
                {
                    if (reason.Length > 0)
                    {
                        DisplayWarningMessage(reason);
                    }
                    IXm8State xm8StateCopy = stateCopy as IXm8State;

                    // The dialog is read-only when the status, progress lock or sent flag says so,
                    // or when the estimate manager currently has this project open.
                    var isReadOnly = EstData.IsReadOnlyStatus(record.ProjectStatus, record.ProgressLock, record.SentToAltaBex) ||
                                     (ControlCenterSingleton.Instance.EstimateManager != null &&
                                      ControlCenterSingleton.Instance.EstimateManager.IsProjectOpen(record.Profile, record.Name));

                    var model = new EstimateInfoDialogModel(xm8StateCopy, record, isReadOnly);

                    var presenter = new EstimateInfoDialogPresenter(model);
                    // This subscription is what makes closing the dialog update the row and
                    // re-enable the edit command.
                    presenter.WindowClosedEvent += ProjectInfoClosed;

					if (DisplayProjectInfo != null)
                    {
                        DisplayProjectInfo(presenter);
                    }
                    else
                    {
                        // With no display handler, no dialog will ever close, so the edit command
                        // has to be restored here.
                        EditCommand.IsEnabled = EditCommandShouldBeEnabled;
                    }

			    });
        }

		private void ProjectInfoClosed(EstimateInfoDialogModel model)
		{
			// Only an accepted dialog updates anything. The recent projects list is moved from the
			// old code to the new one, and then refresh and rename messages are broadcast. A
			// cancel only restores the edit command.
			if (model.DialogAccepted)
			{
                string profileCode = model.EstRec.Profile;

                //update the recent projects list
                Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, model.OldProjCode, model.ProjectCode);

                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().ProjectRenamed(model.OldProjCode, model.ProjectCode);

                // If there is anything on the window that is not databound then make sure you update that in the row.

                EstimateRecord rec = model.EstRec;
                // Copies the edited fields back into the row stored by ShowProjectInfo, so the
                // visible row matches the record without waiting for the refresh.
                _selectedProject.Name = rec.Name;
                _selectedProject.Label = (int) rec.LabelColor;
                _selectedProject.ID = rec.User;
                _selectedProject.CreationDate = rec.Created;
                _selectedProject.LastModified = rec.Modified;
			}

		    EditCommand.IsEnabled = EditCommandShouldBeEnabled;
		}

        public void GetEstimate(SmartListRow projectRow, [NotNull] Action<EstData> onComplete)
        {
            // The result is null for a row that is not a ProjectSLRow, for a missing record, or
            // for a disabled project type. Otherwise it is a project copy carrying the dialog
            // model's notes. Each path ends in a single call to onComplete.
            ProjectSLRow psRow = projectRow as ProjectSLRow;
            if (psRow == null)
            {
                onComplete(null);
                return;
            }

            string profile = psRow.ProfileCode;
            string projName = psRow.Name;

            EstData estData = new EstData(this.Xm8State);

            Xm8State.Xm8Tables.Estimate.GetRecordExAsync(this.Xm8State, estData, profile, projName, 
                record =>
                {
                    if (record == null || !ProjectTypeEnabled(record))
                    {
                        onComplete(null);
                        return;
                    }

                    // Here read-only depends only on whether the project is open, unlike
                    // EditProjectInfo, which also checks status flags.
                    bool isReadOnly = ControlCenterSingleton.Instance.EstimateManager != null&&
                                   ControlCenterSingleton.Instance.EstimateManager.IsProjectOpen(record.Profile, record.Name);

                    var infoModel = new EstimateInfoDialogModel(this.Xm8State, record, isReadOnly);
                    onComplete(infoModel.GetProjectCopyWithNewNotes(infoModel.Notes));
                });
        }

        private void RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason reason, [CanBeNull] IEnumerable<ProjectSLRow> relevantRowData)
        {
            // Copies the rows into a list of the interface type the message expects. A null
            // argument sends null, so the refresh names no specific rows.
            List<IPagedSmartListRow> rowList = null;
            if (relevantRowData != null)
            {
                rowList = new List<IPagedSmartListRow>();
                rowList.AddRange(relevantRowData);
            }
            JalterelMessage.Instance().RefreshProjectSL(reason, rowList);
        }
        public void RefreshLocalList()
        {
            RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.List);
        }
        public void RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason reason)
        {
            // Refreshes only this view's data handler, while RefreshAllProjectLists broadcasts to
            // every list through JalterelMessage.
            _projectSmartListDataHandler.Refresh(reason);
        }
        public void SaveSettings()
        {
            // Saves the current item's profile and name as the last used project. This is skipped
            // in the RecentProjects view, for non-project items, and when there is no state.
            if (_projectSmartListDataHandler.ViewType != ProjectSmartListViewType.RecentProjects)
            {
                if (CurrentItem != null)
                {
                    ProjectSLRow project = CurrentItem as ProjectSLRow;
                    if (project != null && Xm8State != null)
                    {
                        UserLastUsedDoc lastUsed = Xm8State.UserLastUsed;

                        lastUsed.ProjectProfile = project.ProfileCode;
                        lastUsed.Project = project.Name;
                    }
                }
            }
        }
        public void OnAdd()
        {
            OnAdd(false, false, null);
        }
		public void OnAdd(bool valOnly, bool openModal, EstData estData)
		{
            AddProject(valOnly, openModal, estData);
        }

        #region modeless version
		private void AddProject(bool valOnly, bool openModal, EstData estData)
		{
			if (ControlCenterSingleton.Instance.EstimateManager != null)
			{
				// In value-only mode the profile comes from estData, so estData must not be null
				// when valOnly is true. The project code is always passed empty, and a
				// ValuationType cast from -1 means no valuation.
				string valProfile = valOnly ? estData.Info.ProfileCode : string.Empty;
				string valProject = string.Empty;
                ControlCenterSingleton.Instance.EstimateManager.AddProjectAsync(valProfile, valProject, valOnly, ProjectType.Standard, (ValuationType)(-1), true, openModal, estData, (newProfile, newProject, valutionType, valuationId, success) =>
                {
					bool shuttingDown = ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.ShuttingDown;
                    if (success)
                    {
	                    // The returned valuation type sets the row type: -1 gives Standard, and
	                    // any other value gives Valuation.
	                    var projectType = (int) valutionType == -1
		                                  ? ProjectType.Standard
		                                  : ProjectType.Valuation;
                        // Only on success is a single row describing the new project broadcast as
                        // AddItem, so lists can insert it without a full reload.
                        RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.AddItem,
                                               new List<ProjectSLRow>
                                               {
                                                   new ProjectSLRow
                                                   {
                                                       ProfileCode = newProfile, 
                                                       Name = newProject,
                                                       ProjectType = (int)projectType,
                                                       ProjectTypeDisplay = ProjectSmartListModel.GetTypeDisplay(projectType, valutionType),
                                                       ValuationType = valutionType,
                                                       ValuationId = valuationId,
                                                   }
                                               });
                    }
				});
			}
		}
        #endregion

        public void OnDelete()
        {
            // Counts the rows with a non-empty AsgnName whose type is Standard, FemaFlood or
            // Valuation. For example, three rows where two have assignment names, one Standard and
            // one Valuation, give 2, and the question text then includes 2.
            int numAssignments = (from row in SelectedRows.Cast<ProjectSLRow>()
                                  select new { row, type = (ProjectType)row.ProjectType }).Select(a => a.row.AsgnName.Length > 0 && (a.type == ProjectType.Standard ||
                                                                                                                                     a.type == ProjectType.FemaFlood ||
                                                                                                                                     a.type == ProjectType.Valuation)).Count(isAssignment => isAssignment);
            string msg = numAssignments > 0 ? RS.GLOBAL_PROJ_SL_DELETE_INCL_ASSIGN(numAssignments.ToString()) :
                                              RS.GLOBAL_PROJ_SL_DELETE_ITEMS;

            // Without a question handler, nothing is deleted.
            if (DisplayYesNoQuestion != null)
            {
                DisplayYesNoQuestion(msg, (result) =>
                {
                    if (result == Result.Yes)
                    {
                        // SelectedRows is read when the answer arrives, not when the question was
                        // asked.
                        OnConfirmDelete(SelectedRows);
                    }
                });
            }
        }

        private void OnConfirmDelete([NotNull] ObservableCollection<IPagedSmartListRow> selectedRows)
        {
            if (ControlCenterSingleton.Instance.EstimateManager != null)
            {
                // The busy indicator is raised before any delete starts and is cleared in
                // OnItemsRemoved.
                Messenger.Default.Send(new ControlCenterBusyMessage {IsBusy = true, DisplayMessage = "Deleting..."});                

                List<ProjectSLRow> deletedProjectInfo = new List<ProjectSLRow>();
                // The rows are copied into a new list, so later changes to the selection do not
                // change which projects are deleted.
                AsyncTask.Begin().ForEach(new List<ProjectSLRow>(selectedRows.Cast<ProjectSLRow>()),
                    (row, completer) =>
                        {
                            string profile = row.ProfileCode;
                            string name = row.Name;
                            ControlCenterSingleton.Instance.EstimateManager.DeleteProjectAsync(profile, name, false,
                                                                                               result =>
                                                                                                   {
                                                                                                       // Only successful deletions are collected. Continue
                                                                                                       // is called whether or not this delete succeeded.
                                                                                                       if (result)
                                                                                                       {
                                                                                                           deletedProjectInfo.Add(row);
                                                                                                       }
                                                                                                       completer.Continue();
                                                                                                   });
                        }).Next(completer =>
                                    {
                                        // Runs after the per-row step to report the collected
                                        // rows, then completes the task.
                                        OnItemsRemoved(deletedProjectInfo);
                                        completer.CompleteTask();
                                    }).Start();                
            }    
        }        

        private void OnItemsRemoved(List<ProjectSLRow> deletedProjectInfo)
        {
            // The busy indicator is cleared even when nothing was deleted. The lists are refreshed
            // only when at least one row was removed.
            Messenger.Default.Send(new ControlCenterBusyMessage {IsBusy = false});

            if (deletedProjectInfo != null && deletedProjectInfo.Count > 0)
            {
                RefreshAllProjectLists(RefreshPagedDataEventArgs.RefreshReason.DeleteItem, deletedProjectInfo);
            }
        }
        public void OnView()
        {
            ViewProject();
        }
		private void ViewProject()
		{
			// Views only the first selected row, and only when an estimate manager exists, the row
			// is a ProjectSLRow and its project type is enabled.
			var selObjs = SelectedRows;
			if (selObjs != null && selObjs.Count > 0)
			{
				ProjectSLRow row = selObjs[0] as ProjectSLRow;
                if (ControlCenterSingleton.Instance.EstimateManager != null && row != null)
				{
					
					string profile = row.ProfileCode;
					string projCode = row.Name;
					ProjectType projectType = (ProjectType)row.ProjectType;
					string user = row.ID;
					if (ProjectTypeEnabled(profile, projCode))
					{
						// Unlike OpenProject, this passes true in the argument after the user. A
						// failure with a non-empty reason is shown as a warning.
						ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(profile, projCode, projectType, row.ValuationType, row.ValuationId, user, true, false, EWDestination.None, 
							(wasAdded, reason) =>
						{
							if (!wasAdded)
							{
								if (!string.IsNullOrEmpty(reason))
								{
									DisplayWarningMessage(reason);
								}
							}
						});
						// The shutdown flag is checked after the request, as in
						// ShowActivityReport.
						if (ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.ShuttingDown)
						{
							return;
						}
					}
				}
			}

		}
	}
}
