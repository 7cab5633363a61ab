namespace Ixrerio.UI
{
    using Busi;
    using Busi.DataTransfer;
    using Busi.EDPL;
    using Busi.EstimateData;

    using Core.Busi.SmartObjects;
    using Core.Data;
    using static Core.Data.LabelColor;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Sys.MVVM;
    using Core.UI;

    using Data;
    using Data.ProjDoc;
    using Data.Res;

    using DataTransfer;

    using Interface.ITables;

    using MP.DataTransfer.ViewModel;
    using MP.Global.Model;
    using MP.Global.Presenter;
    using MP.WorkOrder.Model;
    using MP.WorkOrder.Presenter;
    using MP.XactNet.Model;
    using MP.XactNet.Presenter;

    using Print;

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Windows;

    using UI.EW;
    using UI.Writer;

    using WorkOrder;

    using XV;

    /// <summary>
    /// This class contains all estimate operations that the containing exe needs to perform. 
    /// </summary>
    public partial class EstimateManager : IEstimateManager, IDisposable
    {
		public XnetConnectResults XnetConnectResults { get { return _xnetConnectResults; } }

        #region Duplicate XX/AB/PL

		void DuplicateProjectAsAsync([NotNull] EstimateRecord estRec, [NotNull] string newProfile, [NotNull] string newProjectCode, [NotNull] Action<bool> onComplete)
		{
			string profile = estRec.Profile;
			string projCode = estRec.Name;

			// if the selected project is open, the user has the option of saving the duplicated data as the current state
			// or discarding all changes.
			if (IsProjModified(profile, projCode))
			{
				// The yes and no answers both produce the copy; yes clones the in-memory open
				// project, no copies the stored data so unsaved edits are discarded.
				MessageBoxNew.YesNoQuestion(Parent, RS.DUPLICATE_OPEN_ESTIMATE, (result, model) =>
				{
					bool success = true;
					if (result == Result.Yes)
					{
						if (!CloneOpenProject(profile, projCode, newProfile, newProjectCode))
							success = false;
					}
					else
					{
						if (!DoProjectDuplication(newProfile, newProjectCode, projCode, profile))
							success = false;
					}

					// A failed clone or copy ends the operation here with false, and the
					// continuation is not started.
					if (!success)
					{
						onComplete(false);
						return;
					}

					// continue with the duplication.
					ContinueDuplicateProjectAsAsync(newProfile, newProjectCode, onComplete);
				});
			}
			else
			{
				// there are no open windows for this project just duplicate
				if (!DoProjectDuplication(newProfile, newProjectCode, projCode, profile))
				{
					onComplete(false);
					return;
				}

				// continue with the duplication.
				ContinueDuplicateProjectAsAsync(newProfile, newProjectCode, onComplete);
			}
		}

		/// <summary>
		/// Duplicating is a copy of the project: the user's own projects need CopyEstimatesUser, other users'
		/// CopyEstimatesAll (as deleting checks DeleteEstimatesUser/DeleteEstimatesAll).
		/// </summary>
		void CheckDuplicateRightsAsync([NotNull] string profile, [NotNull] string user, [NotNull] string projCode, [NotNull] Action<bool> onComplete)
		{
			bool allow = _xm8State.IsAvailable(user == _xm8State.UserCode ? AvailableEnum.CopyEstimatesUser : AvailableEnum.CopyEstimatesAll);
			if (!allow)
			{
				MessageBoxNew.Warning(Parent, RS.IXRERIO_INSUF_PRIV);
			}
			onComplete(allow);
		}

		void DuplicateProjectContinuedAsync([NotNull] EstimateRecord estRec, [NotNull] Action<bool, string, string, ProjectType, ValuationType> onComplete)
		{
			string profile = estRec.Profile;
			string projCode = estRec.Name;

			// check User rights to make sure thay can duplicate
			CheckDuplicateRightsAsync(profile, estRec.User, projCode,
				allow =>
					{
						// If the user isn't in the right role, don't let the duplicate happen.
						if (!allow)
						{
							onComplete(false, "", "", estRec.ProjectType, ValuationType.Unknown);
							return;
						}

						NewProjectModel model = new NewProjectModel(_xm8State, false, false, null);
						NewProjectPresenter presenter = new NewProjectPresenter(model, projCode, profile);

						presenter.WindowClosedEvent += modifiedModel =>
							{
								if (modifiedModel.DialogResult != Result.OK)
								{
									onComplete(false, "", "", estRec.ProjectType, ValuationType.Unknown);
									return;
								}

								// The duplication runs with the profile and project chosen in the
								// dialog, not the source ones.
								DuplicateProjectAsAsync(estRec, modifiedModel.SelectedProfile.ProfileCode, modifiedModel.Project, success =>
								{
									// The reported values are reread from the dialog model,
									// falling back to the source project type and NoneSelected
									// when nothing was chosen.
									string pro = modifiedModel.SelectedProfile != null ? modifiedModel.SelectedProfile.ProfileCode : null;
									string proj = string.IsNullOrEmpty(modifiedModel.Project) ? null : modifiedModel.Project;
									var projType = modifiedModel.SelectedProjectType == null ? estRec.ProjectType : modifiedModel.SelectedProjectType.Type;
									var valType = modifiedModel.SelectedValuationType == null ? ValuationType.Unknown : modifiedModel.SelectedValuationType.Type;
									SysAction.RunAction(onComplete, success, pro, proj, projType, valType);
								});
							};

						// show new project dialog
						var view = new Ixrerio.UI.Global.NewProjectView();
						view.Initialize(presenter);
						view.SetOwner(Parent);

						// Started before ShowDialog so the suggested name can fill the dialog
						// while it is open.
						CreateDuplicateProjectNameAsync(profile, estRec.Name, 1, name => presenter.Project = name);

						view.ShowDialog();
					});
		}

		void CreateDuplicateProjectNameAsync([NotNull] string profileCode, [NotNull] string projectCode, int count, Action<string> onComplete)
		{
			// Keeps "name-count" within 20 characters: for count 12 the suffix "-12" takes 3, so
			// at most 17 characters of the original code are kept.
			int cut = Math.Min(projectCode.Length, 20 - (count.ToString().Length + 1));

			projectCode = projectCode.Substring(0, cut);

			// create a project name that is not in the database.
			_xm8State.Xm8Tables.Estimate.ExistsAsync(projectCode + "-" + count, false, profileCode,
				exists =>
				{
					if (exists)
					{
						// Retries with the next counter on the already trimmed code, so a name
						// like "ROOF-1" taken leads to "ROOF-2", and so on until the database
						// reports no match.
						CreateDuplicateProjectNameAsync(profileCode, projectCode, ++count, onComplete);
						return;
					}

					onComplete(projectCode + "-" + count);
				});

		}
        /// <summary>
        /// Handles duplicating a Project
        /// </summary>
		public void DuplicateProjectAsync([NotNull] string profileCode, [NotNull] string projectCode, [NotNull] Action<bool, string, string, ProjectType, ValuationType> onComplete)
        {
	        // The current profile is saved so the finally action can switch back after the work
	        // runs under the source profile.
	        string origProfileCode = SaveProfile();

			ProjectType type = ProjectType.Standard;
			Action<bool, string, string, ProjectType, ValuationType> finallyAction = (success, newProfileCode, newProjectCode, projectType, valType) =>
				{
					RestoreProfile(origProfileCode);
					onComplete(success, newProfileCode, newProjectCode, projectType, valType);
				};

		    try
		    {
				ChangeProfile(profileCode);

				// find the estimate to be duplicated and fire off the routine to gather data from the new project dialog.
				_xm8State.Xm8Tables.Estimate.GetAsync(projectCode, profileCode,
					(success, estimateRecord) =>
					{
						if (!success)
						{
							// On a failed lookup estimateRecord may not hold a usable value, yet
							// its ProjectType is read here.
							finallyAction(false, null, null, estimateRecord.ProjectType, ValuationType.Unknown);
							return;
						}

						type = estimateRecord.ProjectType;
						DuplicateProjectContinuedAsync(estimateRecord, finallyAction);
					});
	        }
	        finally
	        {
		        // The finally runs as soon as the request is issued, before the lookup callback
		        // fires, so finallyAction runs here on every path and may run again from the
		        // callback; RestoreProfile and onComplete can therefore be reached more than once.
		        SysAction.RunAction(finallyAction, false, null, null, type, ValuationType.Unknown);
	        }
        }
        #endregion

		#region PrintProject
		/// <summary>
		/// Print an estimate from WP given an estimate identifier
		/// </summary>
		public bool PrintProjectFromEstimate(EstData estData)
		{
			string profileCode = estData.Info.ProfileCode;
			string projCode = estData.Info.ProjCode;

			TimeSpan tsEx = TimeSpan.Zero;
			bool daylightSavings = false;
			// The zip code's offset from GMT is stored on the estimate before printing so printed
			// times use the loss location's time zone.
			estData.GetZipGmtDiff(out tsEx, out daylightSavings);
			estData.Adm.ZipUTCDiff = tsEx;

			// Printing is refused while the project is open in a writer, so the print path never
			// competes with that writer's data.
			if (IsWriterOpen(profileCode, projCode))
			{
				MessageBoxNew.Info(Parent, RS.PROJ_OPEN_NO_PRINT);
				return false;
			}

			// Any existing lock makes this print read-only, and a read-only estimate is not saved
			// at the end.
			bool readOnly = estData.Xm8State.Xm8Tables.Estimate.IsLocked(profileCode, projCode, LockTypeEnum.Indeterminate);
			estData.SetReadOnly(readOnly);

			ForceEnglishCultureIfNecessary(estData);

			if (estData.Info.ProjType == ProjectType.Standard || estData.Info.ProjType == ProjectType.RoofVendor || estData.Info.ProjType == ProjectType.LordeVex)
			{
				IReportTemplate printTemplates = estData.Xm8State.CoreTables.ReportTemplate;
				printTemplates.Profile = profileCode;

#if false // 093's PrintForm (the older version's WinForms print window) is out of 093: its panes derive from PrintFormChild, which no part declares; its WPF PrintFormView over 199's PrintFormPresenter prints instead (#else).
				// Print the estimate.
				using (Ixrerio.UI.Print.PrintForm pf = new Ixrerio.UI.Print.PrintForm())
				{
					pf.Initialize(estData, printTemplates);
#else
				// Print the estimate (the presenter reads the profile's report templates itself).
				var pf = OpenPrintFormView(estData);
				{
#endif

					pf.RefreshXactnet += RefreshXactNet;
					pf.ShowDialog();

					// If the user has chosen to save changes due to changing paper source....
					if (pf.ForceSave && Lock(profileCode, projCode, LockTypeEnum.Print, out string _))
					{
						// Record the modified state of the estimate
						IEstimate proj = estData.Xm8Tables.Estimate;

						proj.UpdateDoc(estData.Xm8State, profileCode, projCode, estData);

						Unlock(profileCode, projCode);
					}

					// Detached before the form is disposed so the form does not keep this manager
					// alive.
					pf.RefreshXactnet -= RefreshXactNet;
				}
			}
			else
			{
				// Project types other than estimate, roof vendor and analysis are valuations,
				// whose data must be loaded into XVData before printing.
				XVData xvdata = GetXVData(estData);
				xvdata.ReadFromEstData();

				IReportTemplate printTemplates = estData.Xm8State.CoreTables.ReportTemplate;
				printTemplates.Profile = profileCode;

#if false // 093's PrintForm (the older version's WinForms print window) is out of 093: its panes derive from PrintFormChild, which no part declares; its WPF PrintFormView over 199's PrintFormPresenter prints instead (#else).
				// Print the estimate.
				using (Ixrerio.UI.Print.PrintForm pf = new Ixrerio.UI.Print.PrintForm())
				{
					pf.Initialize(estData, printTemplates);
#else
				// Print the valuation (199's presenter gives a valuation its valuation reports).
				var pf = OpenPrintFormView(estData);
				{
#endif

					pf.RefreshXactnet += RefreshXactNet;
					pf.ShowDialog();

					pf.RefreshXactnet -= RefreshXactNet;
				}
			}

			if (!readOnly)
			{
				estData.Xm8State.Save(false, out string _);
			}

			return true;
		}

		/// <summary>
		/// 093's WPF print window over the estimate (PrintFormView.InitializeForEstimate), owned by the manager's parent.
		/// </summary>
		private Ixrerio.UI.Print.PrintFormView OpenPrintFormView(EstData estData)
		{
			var view = new Ixrerio.UI.Print.PrintFormView();
			view.SetOwner(Parent);
			view.InitializeForEstimate(estData);
			return view;
		}

        /// <summary>
        /// Print a Blank WO form for a project. Suppress all other WO printing options.
        /// </summary>
        public bool PrintBlankWO(string profile, string projCode)
        {
            // The culture is captured first so the finally block can undo
            // ForceEnglishCultureIfNecessary even if the dialog throws.
            string currentCulture = Cultures.Current;

            try
            {
                EstData estData = GetProj(profile, projCode);

                if (estData != null)
                {
                    ForceEnglishCultureIfNecessary(estData);

                    // Print the estimate.
	                BlankWorkOrderModel model = new BlankWorkOrderModel(estData);
	                BlankWorkOrderPresenter presenter = new BlankWorkOrderPresenter(model);
                    BlankWorkOrderView view = new BlankWorkOrderView();

	                view.Initialize(presenter);
                    view.ShowDialog();

                    return true;
                }

                // False means the project could not be loaded and no form was shown.
                return false;
            }
            finally
            {
                RestoreCulture(currentCulture);
            }
        }
        #endregion

        #region DataTransfer

        public bool DataTransfer(List<SmartListRow> selectedRows)
        {
            Dictionary<XfrDataType, IEnumerable<ISmartListRow>> selectedItems = new Dictionary<XfrDataType, IEnumerable<ISmartListRow>> { { XfrDataType.Project, selectedRows } };

			_dataTransferMainViewModel = new DataTransferConfigViewModel(_xm8State, selectedItems);

            _dataTransferMainViewModel.ViewModelFinished += DataTransferMainViewModelOnViewModelFinished;

            DataTransferConfigView window = new DataTransferConfigView();

            window.Initialize(_dataTransferMainViewModel);
            window.SetOwner(Parent);

	        // Checked after the window is built but before it is shown, so nothing opens during
	        // shutdown.
	        if (_xfrDelegates.ShuttingDown)
		        return false;

	        bool? result = window.ShowDialog();

            return result.GetValueOrDefault();
        }

        /// <summary>
        /// Detaches and drops the view model once it finishes, so the manager holds no reference to
        /// a finished transfer.
        /// </summary>
        private void DataTransferMainViewModelOnViewModelFinished(object sender, ViewModelBaseEventArgs viewModelBaseEventArgs)
        {
            if (_dataTransferMainViewModel != null)
                _dataTransferMainViewModel.ViewModelFinished -= DataTransferMainViewModelOnViewModelFinished;

            _dataTransferMainViewModel = null;
        }
        #endregion

        public UIElement Parent { get; set; }

        #region Warning
        private void ShowWarning(string text)
		{
			MessageBoxNew.Warning(Parent, text);
		}
		#endregion

        /// <summary>
        /// Modal and threaded writers each have their own list and lock; the pair returned here
        /// must always match GetOpenedWriters for the same flag.
        /// </summary>
        object GetMutex(bool modal)
        {
            if (!modal)
                return _openedThreadWritersMutex;

            return _openedModalWritersMutex;
        }

        OpenedWriters GetOpenedWriters(bool modal)
        {
            if (!modal)
                return _openedThreadWriters;

            return _openedModalWriters;
        }

        #region XV

		/// <summary>
		/// Creates a new XV project and opens it in a writer.
		/// </summary>
		bool OpenNewXVWriter(string profile, string projCode, ValuationType valType, string profileCompany, ColorEnum lblColor, bool openModal, EstData estData)
		{
			// Attempt a lock
			string holder;
			// The writer lock must be held before the project is created; every later failure path
			// releases it with Unlock.
			if (!Lock(profile, projCode, LockTypeEnum.EstimateWriter, out holder))
			{
				string msg = RS.EM_CANT_OPEN_PROJ_REASON(projCode, holder);

				ShowWarning(msg);
				return false;
			}

			EDPL edplJob = CreateNewEDPL(profile, projCode, profileCompany, ProjectType.Valuation, valType, _xm8State, lblColor);

			if (edplJob == null)
			{
				Unlock(profile, projCode);
				return false;
			}

			// A new XV project shouldn't bring in the data from the new AB like AB does when AB creates a reconstruction.
			if (estData != null)
			{
				EstData.CopyInformationForNewValuation(estData, edplJob.ED, false);

				// Save the user last used.
				string interviewerCode = estData.Contacts.Estimator.QuickCode;

				if (!string.IsNullOrEmpty(interviewerCode))
				{
					estData.Xm8State.UserLastUsed.XVInterviewer = interviewerCode;
				}
			}

			string currentCulture = Cultures.Current;

			try
			{
				ForceEnglishCultureIfNecessary(edplJob.ED);

				// Can we get the licenses to open and print?
				if (CanOpenXV(edplJob, true, true, _xnetConnectResults, Parent))
				{

					OpenEstWriterParams openParams = new OpenEstWriterParams{EdPL = edplJob, IsNewEstimate = true, OpenModal = openModal};

					// Open XV window
					if (openModal)
						ShowXVWriter(openParams);
					else
						StartOpenWithEWDThread(ShowXVWriter, openParams);
				}
				else
				{
					return false;
				}
			}
			finally
			{
				RestoreCulture(currentCulture);
			}

			// Auto update main form, if new project
			JalterelMessage.Instance().UpdateProjectSL(profile, projCode, true);
			UpdateProjectsList(profile, projCode, true);

			return true;
		}
		#endregion

        #region Close

	    void CloseWriters(bool save)
		{
			bool lockEstimate = false;
			try
			{
				lockEstimate = false;
				// Each writer list is closed under its own lock, taken one after the other, never
				// both at once.
				Monitor.Enter(_openedModalWritersMutex, ref lockEstimate);
				CloseWriters(save, _openedModalWriters);
			}
			finally
			{
				if (lockEstimate)
				{
					Monitor.Exit(_openedModalWritersMutex);
				}
			}

			lockEstimate = false;
			try
			{
				lockEstimate = false;
				Monitor.Enter(_openedThreadWritersMutex, ref lockEstimate);
				CloseWriters(save, _openedThreadWriters);
			}
			finally
			{
				if (lockEstimate)
				{
					Monitor.Exit(_openedThreadWritersMutex);
				}
			}
		}

    	void CloseWriters(bool save, OpenedWriters openedWriters)
    	{
    		if (openedWriters.List == null)
    			return;

    		// A copy is walked so closing a writer can remove it from the list without disturbing
    		// the loop; the walk goes from newest to oldest.
    		List<IWriter> openedWritersCopy = new List<IWriter>(openedWriters.List);

    		for (int idx = openedWritersCopy.Count - 1; idx >= 0; --idx)
    		{
    			IWriter estWriter = openedWritersCopy[idx];
    			SetFocusToProjectAlreadyLocked(estWriter);

    			EstimateWriterWPF estWriterWPF = estWriter as EstimateWriterWPF;
    			if (estWriterWPF != null)
    			{
    				estWriterWPF.ResetEstimateWriterDelegate();
    				estWriterWPF.CloseFromJalterel(save);
    			}
    			else
    			{
    				Writer.Writer xvWriter = estWriter as Ixrerio.UI.Writer.Writer;
    				if (xvWriter != null)
    				{
    					// The WinForms writer is closed on its own UI thread.
    					XactUserControl.BeginInvokeIfNeeded(true, xvWriter,
    						() =>
    							{
    								xvWriter.ResetEstimateWriterDelegate();
    								xvWriter.Close(save);
    							});
    				}
    			}
    		}
    	}
	    #endregion

    	/// <summary>
        /// Returns whether any open writer is busy; nonActivePiece receives the name of the busy project.
        /// </summary>
        public bool IsTaskActive([NotNull] out string nonActivePiece)
        {
            nonActivePiece = "";

            lock (_openedModalWritersMutex)
            {
                // Both lists are checked under their locks; the first busy writer stops the search
                // and its project name is returned.
                for (int i = 0; i < _openedModalWriters.Count; ++i)
                {
                    if (IsTaskActive(i, true, out nonActivePiece))
                        return true;
                }
            }

            lock (_openedThreadWritersMutex)
            {
                for (int i = 0; i < _openedThreadWriters.Count; ++i)
                {
                    if (IsTaskActive(i, false, out nonActivePiece))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether a particular estimate is busy.  If so the name of the project
        /// is returned in nonActivePiece.
        /// </summary>
		public bool IsTaskActive(int estWriterIdx, bool modal, [NotNull] out string nonActivePiece)
        {
	        nonActivePiece = string.Empty;
	        object mutex = GetMutex(modal);
	        OpenedWriters openedWriters = GetOpenedWriters(modal);

	        lock (mutex)
	        {
		        try
		        {
			        IWriter estWriter = openedWriters.FindWriter(estWriterIdx);
			        if (estWriter != null)
			        {
				        if (estWriter.IsDisposed)
				        {
					        return false;
				        }

				        // A writer that is closing or being disposed counts as busy.
				        if (estWriter.IsClosing || estWriter.Disposing)
				        {
					        return true;
				        }

				        string tempStr = nonActivePiece;
				        bool retVal = false;
				        Ixrerio.UI.Writer.Writer winFormWriter = estWriter as Ixrerio.UI.Writer.Writer;

				        // The active-task check is posted to the writer's UI thread; tempStr and
				        // retVal are read right after the post, so they reflect the check only
				        // when it ran synchronously.
				        if (winFormWriter != null)
					        XactUserControl.BeginInvokeIfNeeded(true, winFormWriter, () =>
						    {
							    if (estWriter.HasActiveTask)
							    {
								    tempStr = winFormWriter.ProjName;
								    retVal = true;
							    }
						    });

				        nonActivePiece = tempStr;
				        return retVal;
			        }
		        }
		        catch
		        { //ignore
		        }

		        return false;
	        }
        }

	    /// <summary>
        /// Looks for open writers with exclusive tasks running.
        /// </summary>
        public bool IsExclusiveTaskRunning()
        {
            // These loops read both lists without taking their locks.
            for (int i = 0; i < _openedModalWriters.Count; ++i)
            {
                IWriter estWriter = _openedModalWriters.FindWriter(i);
                if (estWriter != null && estWriter.HasExclusiveTask)
                    return true;
            }

            for (int i = 0; i < _openedThreadWriters.Count; ++i)
            {
                IWriter estWriter = _openedThreadWriters.FindWriter(i);
                if (estWriter != null && estWriter.HasExclusiveTask)
                    return true;
            }

            return false;
        }

		public bool SaveState()
		{
			// With no state loaded there is nothing to save, so that counts as success.
			return _xm8State == null || _xm8State.Save(out string _);
		}

		void RefreshXactNet(object sender, EventArgs e)
		{
			JalterelMessage.Instance().RefreshXactNet();
		}

		/// <summary>
		/// Returns the Reject Roof Vendor Assignment smart object created by the user.
		/// </summary>
		SmartObject RejectRoofVendorAssignment(Ixrerio.Interface.ITables.EstimateRecord estRec)
		{
			// Create a model so we can pass in a owner.
			Ixrerio.MP.VelmeRo.Model.SmartObjectInfoModel mouseOverInfoModel = new Ixrerio.MP.VelmeRo.Model.SmartObjectInfoModel(_xm8State, new byte[0], false, Ixrerio.MP.VelmeRo.Model.OperationMode.Add, true);

			SmartObjectInfoPresenter presenter = new SmartObjectInfoPresenter(mouseOverInfoModel);

			SmartObjectInfoView view = new SmartObjectInfoView();

			view.SetOwner(Parent);

			// Display the form.
			view.Initialize(presenter);
			view.ShowDialog();

			// Null is returned when the dialog is cancelled.
			if (presenter.DialogResult == true)
			{
				string claim = string.Empty;
				string vendorAddress;

				EstData estData = new EstData(_xm8State);

				if (_xm8State.Xm8Tables.Estimate.SelectDoc(estRec.Profile, estRec.Name, estData, true, out string _))
				{
					claim = estData.Adm.CoverageLossInfo.GetClaimUnformatted(_xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
				}

				vendorAddress = estRec.XactNetAddresses;

				SmartObject xferObject;
				// Estimates and roof vendor projects send a reassign-acceptance object keyed by
				// project name; other types send a reject object keyed by the assignment name.
				if (estRec.ProjectType == ProjectType.Standard || estRec.ProjectType == ProjectType.RoofVendor)
				{
					xferObject = new SmartObject(Core.Interface.ITables.SmartObjectTypeEnum.ReassignXAVendorAcceptance, _xm8State);
					xferObject.Recipients.Add(estRec.XactNetAddresses);
					xferObject.Properties.SetValue(PropertyID.ClaimRefNumber, estRec.Name, true);
				}
				else
				{
					xferObject = new SmartObject(Core.Interface.ITables.SmartObjectTypeEnum.RejectVendorAssignment, _xm8State);
					xferObject.Recipients.Add(vendorAddress);
					xferObject.Properties.SetValue(PropertyID.ClaimRefNumber, estRec.AssignmentName, true);
				}

				xferObject.DestinationApplication = @"Jalterel";

				PropertyList properties = xferObject.Properties;

				string prof = _xm8State.ProfileCode + "-" + _xm8State.Xm8Tables.ProfileName;
				properties.SetValue(PropertyID.NtsSubject, prof, true);
				properties.SetValue(PropertyID.XnAddress1, estRec.XnID, false);
				properties.SetValue(PropertyID.XnAddress2, estRec.XnID2, false);
				properties.SetValue(PropertyID.Carrier, claim, false);
				// The status REJ marks the response as a rejection.
				properties.SetValue(PropertyID.Status, "REJ", true);
				properties.SetValue(PropertyID.AssignmentAccepted, "Yes", true);

				// Build the INI file.
				byte[] array = mouseOverInfoModel.Info.Length == 0 ? Encoding.UTF8.GetBytes(" ") : mouseOverInfoModel.Info;

				AttachedFile iniFile = new AttachedFile(array, "INF", "INF");

				xferObject.Files.Add(iniFile);

				return xferObject;
			}

			return null;
		}

    }
}
