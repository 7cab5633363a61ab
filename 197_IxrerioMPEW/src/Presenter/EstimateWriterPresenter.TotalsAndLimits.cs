using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Project;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Rpt.DataParse;
using XSKETCH = Sketch.Interface;
namespace Ixrerio.MP.EW.Presenter
{
	public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
	{
		#region Toolbar selections

		public ClaimInfoChildType? SelectedClaimInfoButton
		{
			get
			{
				return _selectedClaimInfoButton;
			}
			set
			{
				// A null value leaves the stored selection unchanged. The change notification is
				// still raised, so bindings read the previous selection back.
				if(value.HasValue == false)
				{
					OnChange(() => SelectedClaimInfoButton);
					return;
				}
				_selectedClaimInfoButton = value.Value;
				OnChange(() => SelectedClaimInfoButton);
			}
		}

		public EstimateItemsView? SelectedEstimateItemsButton
		{
			get
			{
				return _selectedEstimateItemsButton;
			}
			set
			{
				if(value.HasValue == false)
				{
					OnChange(() => SelectedEstimateItemsButton);
					return;
				}
				_selectedEstimateItemsButton = value.Value;
				OnChange(() => SelectedEstimateItemsButton);
			}
		}

		public ContentsItemView? SelectedContentsButton
		{
			get
			{
				return _selectedContentsButton;
			}
			set
			{
				if(value.HasValue == false)
				{
					OnChange(() => SelectedContentsButton);
					return;
				}
				_selectedContentsButton = value.Value;
				OnChange(() => SelectedContentsButton);
			}
		}
		#endregion Toolbar selections

		/// <summary>
		/// Called when host window has closed
		/// </summary>
		public void OnClosed()
		{
            // Both the estimate lock and the price list lock are released when the host window
            // closes.
            _model.State.Xm8Tables.Estimate.UnlockAsync(_model.State.ProfileCode, _model.EstData.Info.ProjCode, null);
			EstData.Xm8Tables.PriceList.UnlockAsync(EstData.PLCode, null);
		}

		#region Sketch 2020

		public void SetSketchHostWorskpace([NotNull] XSKETCH.ISketchWorkspace workspace)
		{
			if (_model.EstData.SketchHost != null)
			{
				_model.EstData.SketchHost.Workspace = workspace;
			}
		}

		/// <summary>
		/// Request the View to select the Sketch tool tab.
		/// </summary>
		public void SelectSketchToolTab()
		{
			if (SelectSketchToolTabEvent != null)
				SelectSketchToolTabEvent();
		}
		#endregion  Sketch 2020 stuff

		public void SaveEstimateUIDocAsync([CanBeNull] Action<bool> OnComplete)
		{
			// First write settings to Claim so that they are saved properly.
			_model.EstData.SaveUserSettings();

			// Make a clone of the EstimateUIDoc so that you can pass it to the Async XmlStore method.
			EstimateUIDoc localEstimateUIDoc = new EstimateUIDoc(EstimateUIDoc);

			// Store the Claim XML file onto the byte array.
			byte[] estimateDocBytes;

			// If the claim document cannot be serialized, nothing is stored and the caller gets
			// false.
			if (XactDoc.Save(localEstimateUIDoc, out estimateDocBytes) == false)
			{
				if (OnComplete != null)
					OnComplete(false);
				return;
			}

			string userCode = _model.EstData.Xm8State.UserCode;
			EstimateUISettingsDoc userSettingsDoc = _model.EstData.UISettings;

			//  Store the UISettings XML file onto the byte array.
			byte[] UISettingsDocBytes;
			// If the UI settings fail to serialize, they are skipped. The claim UI state is still
			// written, and only its result reaches OnComplete.
			if (XactDoc.Save(userSettingsDoc, out UISettingsDocBytes))
			{
				// Store the UISettings XML file.
				_model.EstData.Xm8State.CoreTables.UserData.AddOrUpdateAsync(null,
						userCode, UserDataType.UserPreference,
						UISettingsDocBytes, null);
			}

			// Write the ClaimUIState XML file.
			_model.EstData.Xm8State.Xm8Tables.UserProfileData.AddOrUpdateAsync(null,
					userCode, UserProfileDataType.ClaimUIState,
					estimateDocBytes,
					(bool success) =>
					{
						if(OnComplete != null)
							OnComplete(success);
						return;
					});
		}

		#region Referrals
		[NotNull]
		public ReferralAssignmentPresenter CreateReferralPresenter()
		{
			ReferralAssignmentModel model = new ReferralAssignmentModel(EDPL);
			return new ReferralAssignmentPresenter(model);
		}
		#endregion Referrals

		public bool DoesReportManagementNavigationMenuBarHaveItems()
		{
			IXm8State state = EstData.Xm8State;
			if(state.IsAvailable(AvailableEnum.OpenPaymentsReport) &&
				state.IsAvailable(AvailableEnum.CreateAndEditXactnetDocuments))
			{
				//1st const condition. 
				//View/Print Payment Tracking open Button Scenario#1.
				return true;
			}

			if(state.IsAvailable(AvailableEnum.CreateAndEditXactnetDocuments) == true
				|| state.IsAvailable(AvailableEnum.OpenXactnetDocuments))
			{
				//2nd const condition.
				//Payment tracking open button Scenario#2 and #3.
				return true;
			}

			//3rd condition const.
			if(state.IsAvailable(AvailableEnum.OpenXactnetSearchRequest))
				return true;

			// The attachment merge menu needs an assignment that has a non-empty transaction ID.
			if(state.IsAvailable(AvailableEnum.AccessAttachmentTemplateViewFeatures) &&
				EstData.Info.IsAsgn  &&
				EstData.XNetInfo.TransactionID.Length > 0 &&
				state.IsAvailable(AvailableEnum.CanUseAttachmentMerge))
			{
				//4th condition
				return true;
			}
			return false;
		}

		public void RefreshAttTemDocsInMergeLists()
		{
			ReportManagementPresenter.RefreshAttTemDocsInMergeLists();
		}

		private void SetHelpPathAsync(Action onComplete)
		{
			_model.EstData.Xm8State.CoreTables.InstanceData.GetAsync(
				InstanceDataType.XM8HelpFilePath,
				string.Empty,
				(bool success, string desc, byte[] xactDoc) =>
				{
					// The help folder comes from instance data when it is available. If it is not,
					// the default data help path is used.
					if (success == true && !string.IsNullOrEmpty(desc))
					{
						_helpPath = Path.Combine(desc, "help");
					}

					if(String.IsNullOrEmpty(_helpPath))
					{
						_helpPath = Paths.DataXM8HelpPath;
					}
					SysAction.RunAction(onComplete);
				});
		}

		public void RefreshComponents()
		{
			if (EstimateViewPresenter != null)
				EstimateViewPresenter.RefreshComponents();
		}

		private void RefreshMacrosList()
		{
			if (EstimateViewPresenter != null)
				EstimateViewPresenter.RefreshMacroLists();
		}

        private void CopyFromProjectWindowClosed([NotNull] CopyFromProjectModel model)
        {
			// The follow-up action runs only when the copy was made (the copy presenter's OK). The
			// handlers are detached either way.
			if (model.DialogResult == Result.OK)
				SysAction.RunAction(EstimateCopiedFromProject);

			if (_copyFromProjectPresenter != null)
			{
				_copyFromProjectPresenter.RepriceEstimate -= OnReprice;
				_copyFromProjectPresenter.WindowClosedEvent -= CopyFromProjectWindowClosed;
				_copyFromProjectPresenter = null;
			}
		}

		private void CleanUpPrepareEstimateRepricePresenter(PrepareEstimateRepriceModel model)
		{
			// The completion callback runs before the presenter and the callback are cleared.
			SysAction.RunAction(model.OnRepriceComplete);
			if (_prepareEstimateRepricePresenter != null)
				_prepareEstimateRepricePresenter.WindowClosedEvent -= CleanUpPrepareEstimateRepricePresenter;
			model.OnRepriceComplete = null;
			_prepareEstimateRepricePresenter = null;
		}

		/// <summary>
		/// Double-check if GrandTotal needs to be recalculated and if so, do it.
		/// </summary>
		private void CheckGrandTotal()
		{
			if (GrandTotalNeedsToBeUpdate == true)
				ProjectUtils.CalculateAndSetGrandTotalAmounts(EstData, false);
		}

		private bool GrandTotalNeedsToBeUpdate => _model.EstData.UpdateGrandTotal;

		/// <summary>
		/// The check component minimum (CalculateGrandTotalProcess) method includes the following requirements:
		/// 1. Store the last Grand Total in the Project to indicate that it is not necessary to recalculate
		/// 2. Check Policy Limits
		/// 3. Check Component maximums
		/// </summary>
		private void CalculateGrandTotalProcess(bool runIspectionXpertAllTheTimeOption)
		{
			ProjAmounts projAmts;
			// Policy limits and component maximums are both checked against this one set of
			// amounts.
			ProjAccumUtils.CalculateProjAmounts(EstData, ProjAmountsIgnore.Jalterel7Style, out projAmts);
			CheckPolicyLimits(projAmts);
			CheckComponentMaximums(projAmts);
			// The inspection finishes asynchronously, so _violations may be set after this method
			// has returned.
			if (runIspectionXpertAllTheTimeOption)
			{
				RunInspectionXpertAllTheTimeOption();
			}

			// Grand totals are stored after the checks. The loss recap and statement of loss are
			// updated only for normal estimates and price summarizations, and only while not
			// locked by the loss recap.
			ProjectUtils.SetGrandTotalAmounts(EstData, projAmts);
			ProjectType projectType = EstData.Info.ProjType;
			if (ProjectUtils.LockedByLossRecap == false)
			{
				if (projectType == ProjectType.Standard || projectType == ProjectType.PriceSummarization)
				{
					StatementOfLossCalc.UpdateLossRecapAndSOL(EstData, projAmts);
				}
			}
		}

		private void RunInspectionXpertAllTheTimeOption()
		{
			if (ShouldDoInspect() == false)
			{
				// With real-time inspection turned off, earlier violations are discarded rather
				// than kept.
				_violations = null;
				return;
			}
			SetMasterInspectionXpertViolationsNoUi((List<Violation> violations) =>
			{
				_violations = violations;
			});
		}

		/// <summary>
		/// Runs the Master Inspection without UI and passes the Jalterel 7 Style violations gathered to oncomplete.
		/// </summary>
		[NotNull]
		private void SetMasterInspectionXpertViolationsNoUi(Action<List<Violation>> oncomplete)
		{
			ProjMasterInspectDataNew inspector = new ProjMasterInspectDataNew();
			inspector.Init(EDPL, false, PurchasedXactContents);
			inspector.InspectAsync(EDPL, InspSettingsEnum.RunRealTime, true, oncomplete);
		}

		private bool ShouldDoInspect()
		{
			return EstData.Xm8State.InspectionSettings.RunRealTimeEnabled;
		}

		private void CheckComponentMaximums([NotNull] ProjAmounts projAmts)
		{
			ComponentsMaxDoc maximums = EstData.Prm.ComponentsMax;

			// Entries from the previous run are cleared so that overages already corrected are not
			// reported again.
			if (_compsMaxInfo != null)
				_compsMaxInfo.Clear();

			Ixrerio.Data.ProjDoc.ComponentDoc componentDoc = default(Ixrerio.Data.ProjDoc.ComponentDoc);
			// When UseTotal is set, only the grand total is checked and the per-component maximums
			// are ignored.
			if (maximums.UseTotal == true)
			{
				// Check Grand Total
				double lastGrandTotal = projAmts.ReportTots.GrandTotal;

				// A total maximum of zero or less turns the grand-total check off. The entry is
				// recorded at 100 percent because the whole stored total is the limit.
				if (SysMath.CompareDoubles(maximums.Total, 0.0) > 0 && SysMath.CompareDoubles(lastGrandTotal, maximums.Total) > 0)
					AddToMaxList(string.Empty, maximums.Total, 100.0, lastGrandTotal, true);
			}
			else
			{
				// Check Component Maximums
				foreach (ComponentMaxDoc compMaxDoc in maximums)
				{
					ComponentInfo info;
					foreach (KeyValuePair<int, ComponentInfo> kvp in projAmts.ComponentList)
					{
						info = kvp.Value;
						// Only components whose division is "E" are compared against maximums.
						if (info.Div == "E")
						{
							if (EstData.EmbeddedPL.Components.EquComponents.GetFirstFromCode(compMaxDoc.Code, out componentDoc))
							{
								if (info.CmpID == componentDoc.ID && compMaxDoc.Code == componentDoc.Code)
								{
									// The threshold is a percentage of the stored amount. For
									// example, an amount of 10000 at 80 percent gives 10000 * 80 *
									// 0.01 = 8000.
									double amount = compMaxDoc.Amount * compMaxDoc.Percentage * 0.01;
									if (SysMath.CompareDoubles(info.ExtendedAmount, amount) <= 0)
										break;
									AddToMaxList(compMaxDoc.Code, compMaxDoc.Amount, compMaxDoc.Percentage, info.ExtendedAmount, false);
									break;
								}
							}
						}
					}
				}
			}
		}

		private void AddToMaxList([NotNull] string code, double amount, double percentage, double val, bool isTotal)
		{
			if (_compsMaxInfo == null)
				_compsMaxInfo = new List<CompMaxInfo>();

			CompMaxInfo info = new CompMaxInfo(code, amount, percentage, val, isTotal);
			_compsMaxInfo.Add(info);
		}

		private void CheckPolicyLimits([NotNull] ProjAmounts projAmts)
		{
			if (_covLimitInfo == null)
			{
				_covLimitInfo = new CoverageLimitInfo(EstData);
			}
			// The flag is reset before each check. When limits are not applied it stays false,
			// whatever the amounts are.
			_overLimit = false;
			if (EstData.Adm.CoverageLossInfo.Coverages.ApplyLimits == true)
			{
				_covLimitInfo.SetCoverageLimitInfo(projAmts);
				_overLimit = _covLimitInfo.OverLimit;
			}
		}

		private void RunBeforePrintXpert([NotNull] Action<bool> onComplete)
		{
			RunMasterInspectionXpert(false, InspSettingsEnum.RunOnPrint,
				(bool result) =>
				{
					// The stored callback is cleared before the caller's callback runs.
					_onInspectionComplete = null;
					SysAction.RunAction(onComplete, result);
				});
		}

		private void RunMasterInspectionXpert(bool suppressAllUi, InspSettingsEnum inspLaunchMode, [NotNull] Action<bool> onComplete)
		{
			// Without read-write access no inspection runs, and the caller is told to proceed with
			// true.
			if (GetAccess() == AccessType.READ_WRITE)
			{
				if (suppressAllUi == false)
					SaveRestorePoint();
				CalculateTotalOverage();
				_onInspectionComplete = onComplete;
				ShowInspection(inspLaunchMode);
			}
			else
			{
				SysAction.RunAction(onComplete, true);
			}
		}

		#region EstimateProperties

		private void DoLimitsClicked()
		{
			CovLimitsSubLimitChanged();
			CoverageLimitsModel model = new CoverageLimitsModel(EDPL,_covLimitInfo, false);
			// The dialog is editable only while changes are allowed. Otherwise it is forced to
			// read-only.
			if(AllowChanges == true)
			{
				model.Flags &= ~CoverageLimitsModel.SLFlags.SL_READ_ONLY;
			}
			else
			{
				model.Flags |= CoverageLimitsModel.SLFlags.SL_READ_ONLY;
			}
			_covLimitsPresenter = new CoverageLimitsPresenter(model);
			_covLimitsPresenter.SubLimitChanged += CovLimitsSubLimitChanged;
			_covLimitsPresenter.WindowClosedEvent += CovLimitsPresenterOnWindowClosedEvent;
			SysAction.RunAction(OpenCovLimits, _covLimitsPresenter);
		}

		private void CovLimitsPresenterOnWindowClosedEvent(CoverageLimitsModel model)
		{
			// Limits are recalculated and coverage loss data reloaded only when the dialog reports
			// changes. The handlers are always detached.
			if (_covLimitsPresenter.HasChanges == true)
			{
				CovLimitsSubLimitChanged();
				if (_coverageLossPresenter != null)
					_coverageLossPresenter.ReloadData();
			}

			_covLimitsPresenter.SubLimitChanged -= CovLimitsSubLimitChanged;
			_covLimitsPresenter.WindowClosedEvent -= CovLimitsPresenterOnWindowClosedEvent;
			_covLimitsPresenter.CleanUpMemory();
			_covLimitsPresenter = null;
		}

		[NotNull]
		public CoverageLimitInfo CovLimitsSubLimitChanged()
		{
			// Dropping the cached info forces RunCovLimitInfo to recalculate, so the returned info
			// always reflects the current sublimits.
			_covLimitInfo = null;
			ProjAmounts projAmts;
			RunCovLimitInfo(out projAmts);
			return _covLimitInfo;
		}

		/// <summary>
		/// The Run Method includes the following requirements:
		/// 1. Store the last Grand Total in the Project to indicate that it is not necessary to recalculate to speed up processing.
		/// 		Project Requirement: (making sure to update the grand total before prior to update limits)
		///			EstDataVersion - EstData.UpdateGrandTotal - Zero if recalc necessary / EstData.LastCalculatedGrandTotal.
		/// 2. Check Policy Limits.
		/// </summary>
		private void RunCovLimitInfo([CanBeNull] out ProjAmounts projAmts)
		{
			// Amounts are recalculated only when there is no cached limit info or the grand total
			// is flagged as stale. Otherwise projAmts comes back null, and callers must not rely
			// on it.
			if (_covLimitInfo == null || EstData.UpdateGrandTotal)
			{
				ProjAccumUtils.CalculateProjAmounts(EstData, ProjAmountsIgnore.Jalterel7Style, out projAmts);

				double localGrandTotal = projAmts.ReportTots.NetClaimWithRecoverableTotal;

				// The last grand total is never written back into a read-only estimate.
				if (!EstData.IsReadOnly())
					EstData.LastCalculatedGrandTotal = localGrandTotal;

				// Check Policy Limits
				CheckPolicyLimits(projAmts);
			}
			else
			{
				projAmts = null;
			}
		}

		#endregion



		// Check total
		private void CalculateTotalOverage()
		{
			// If _covLimitInfo is null then user had not opened coverage limits tab so we need to calculate coverage limit info
			if (_covLimitInfo == null)
			{
				// If limit info has never been built, a grand total calculation is forced first so
				// the inspection sees current totals.
				_statusModel.ForceCalculateGrandTotal();
			}
		}

		private void SaveRestorePoint()
		{
			/*
			 * This method is intentionally left blank.
			 * Jalterel assumes that the Estimate is saved prior to calling this method.
			 */
		}

		private AccessType GetAccess()
		{
			if (_model.EstData.IsReadOnly())
				return AccessType.READ_ONLY;
			return AccessLevel;
		}

		#region Line Items
		private void AskToResequenceLineNumbers(bool fromComplete)
		{
			EstData estData = _model.EstData;
			// The prompt appears only when its setting is on and the line numbers are actually out
			// of order.
			if (ResequenceLineNumbersPromptIsChecked(fromComplete) == false ||
				 estData.LineNumbersOutOfOrder() == false)
				return;
			AskYesNoQuestion(RS.ASK_RESEQUENCE_LINE_NUMBERS,
				 (bool result) =>
				 {
					 if (result == true)
					 {
						 estData.ResequenceLineNumbers();
						 RefreshLineItems();
					 }
				 });
		}

		/// <summary>
		/// React appropriately to the checkbox that confirms if line numbers should be prompted for resequencing.
		/// </summary>
		/// <param name="fromComplete">true if this is after a Complete</param>
		private bool ResequenceLineNumbersPromptIsChecked(bool fromComplete)
		{
			SystemSettingsDoc systemSettings = _model.EstData.Xm8State.SystemSettings;
			// Outside a Complete, the print-time prompt setting is used instead.
			if (fromComplete == false)
			{
				return systemSettings.ResequenceLineNumbersOnPrintPrompt;
			}
			return systemSettings.ResequenceLineNumbersPrompt;
		}
		#endregion Line Items
		#region EstData Change Notification

		/// <summary>
		/// We know the Estimate Set has changed. Set EstData.Changed to true.
		/// </summary>
		private void EstimateSetChanged()
		{
			_model.EstData.Changed = true;
		}
		#endregion

		private void ShowWarning(string message, MessageBoxModel.MessageBoxDialogClosed onClosedAction)
		{
			// The warning always continues with an OK result once it is dismissed.
			SendWarning(message, () =>
			{
				// Continue on with normal save
				onClosedAction(Result.OK, null);
			});
		}

		/// <summary>
		/// Mark the modified date in the EstimateDoc.
		/// </summary>
		protected void UpdateModified()
		{
			// The modification time is stamped together with the GMT offset derived from the
			// estimate's zip code.
			EstData.Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.Compressed);
			string gmtOffset;
			bool isNeg;
			EstData.GetZipGmtOffset(out gmtOffset, out isNeg);
			EstData.Info.GMTOffset = gmtOffset;
		}

		private void SaveMasterInfo()
		{
			FillMasterInfo();
			// The new-project and changed flags are cleared only after the master info has been
			// filled.
			EstData.NewProject = false;
			EstData.Changed = false;
		}

		private void FillMasterInfo()
		{
			Action fill = _requestRefresh;
			if(fill != null)
			{
				fill.Invoke();
			}
		}

		private void HandleGaltavexPreSaveAsync([NotNull] Action<bool, bool> onComplete)
		{
			// Only do the following for Galtavex users
			if(CoreStateBase.IsGaltavexCompanyType(EstData.Xm8State) == false)
			{
				SysAction.RunAction(onComplete, true, false);
				return;
			}

			DoPreSaveInspectCheck(onComplete);
		}

		private void DoPreSaveInspectCheck([NotNull] Action<bool, bool> onComplete)
		{
			InitInspector();
			List<string> names = new List<string> { "INSPECT_ADM_DATE_CONTACTED", "INSPECT_ADM_DATE_INSPECTED", "INSPECT_ADM_DATE_RECEIVED" };

			// A date with no matching violation counts as blank or zero.
			RequiredInputStatus contactedFieldStatus = RequiredInputStatus.EMPTY;
			RequiredInputStatus inspectedFieldStatus = RequiredInputStatus.EMPTY;
			RequiredInputStatus receivedFieldStatus = RequiredInputStatus.EMPTY;

			_inspector.InspectAsync(_model.EstDataPriceList, names, InspSettingsEnum.RunOnSave, false, (List<Violation> violations) =>
				{
					// Process results
					RequiredFieldStatus status;

					foreach(Violation violation in violations)
					{
						status = violation.RequiredFieldStatus;
						if(status == null)
							continue;

						switch(status.Field)
						{
							case RequiredField.ADM_DATE_CONTACTED:
								contactedFieldStatus = status.InputStatus;
								break;

							case RequiredField.ADM_DATE_INSPECTED:
								inspectedFieldStatus = status.InputStatus;
								break;

							case RequiredField.ADM_DATE_RECEIVED:
								receivedFieldStatus = status.InputStatus;
								break;
						}
					}

					// Once contacted and inspected are both filled in, the save continues no
					// matter what the received date's status is.
					if(contactedFieldStatus == RequiredInputStatus.OK &&
						inspectedFieldStatus == RequiredInputStatus.OK)
					{
						SysAction.RunAction(onComplete, true, false);
						return;
					}

					// If all are Alright or blank, we can exit
					if(receivedFieldStatus == RequiredInputStatus.EMPTY &&
						 contactedFieldStatus == RequiredInputStatus.EMPTY &&
						 inspectedFieldStatus == RequiredInputStatus.EMPTY)
					{
						SysAction.RunAction(onComplete, true, false);
						return;
					}

					// Construct warning message
					string conIns = "";
					if(inspectedFieldStatus != RequiredInputStatus.OK && inspectedFieldStatus != RequiredInputStatus.EMPTY)
						conIns = "ins";
					// This check runs after the inspected check, so a bad contacted date takes
					// precedence over a bad inspected date.
					if(contactedFieldStatus != RequiredInputStatus.OK && contactedFieldStatus != RequiredInputStatus.EMPTY)
						conIns = "con";

					if(conIns.Length > 0)
					{
						RequiredField field = (conIns == "con") ? RequiredField.ADM_DATE_CONTACTED : RequiredField.ADM_DATE_INSPECTED;
						// The save-options dialog decides how the save continues. Its
						// window-closed handler completes onComplete.
						DoSaveAnyway(field, onComplete);
						return;
					}
					SysAction.RunAction(onComplete, true, false);
				});

		}

		private void DoSaveAnyway(RequiredField field, [NotNull] Action<bool, bool> onComplete)
		{
			_onEstimateSaveOptionsComplete = onComplete;
			EstimateSaveOptionsModel estimateSaveOptionsModel = new EstimateSaveOptionsModel();
			_estimateSaveOptionsPresenter = new EstimateSaveOptionsPresenter(estimateSaveOptionsModel);
			_estimateSaveOptionsPresenter.WindowClosedEvent += EstimateSaveOptionsWindowClosed;
			Action<EstimateSaveOptionsPresenter> requestSaveOptions = _openEstimateSaveOptions;
			if (requestSaveOptions != null)
				requestSaveOptions(_estimateSaveOptionsPresenter);
		}

		private void EstimateSaveOptionsWindowClosed([NotNull] EstimateSaveOptionsModel estimateSaveOptionsModel)
		{
			if (estimateSaveOptionsModel == null)
				return;

			_estimateSaveOptionsPresenter.WindowClosedEvent -= EstimateSaveOptionsWindowClosed;

			// With the update box checked, the caller gets (false, false). Otherwise it gets
			// (true, true). The stored callback is cleared after either call so it cannot run
			// twice.
			if (estimateSaveOptionsModel.UpdateDateTimeChecked == true)
			{
				SysAction.RunAction(_onEstimateSaveOptionsComplete, false, false);
				_onEstimateSaveOptionsComplete = null;
			}
			else
			{
				SysAction.RunAction(_onEstimateSaveOptionsComplete, true, true);
				_onEstimateSaveOptionsComplete = null;
			}
		}

		/// <summary>
		/// Run any tests on project integrity / sanity
		/// </summary>
		private void RunIntegrityTests()
		{
			if(DebugMode.ProjIntegrityTests)
			{
				IntegrityTests integrityTests = new IntegrityTests(EstData);
				string message;
				if(integrityTests.RunTests(out message) == false)
					SendWarning(message);
			}
		}

		/// <summary>
		/// When the Postal Code has been edited, locks the price list and runs the region settings and zip code matching.
		/// </summary>
		public void DealWithPostalChangesAsync([CanBeNull] Action OnComplete)
		{
			MultiAddressModel model = AdminInfoPresenter.ContactNamePresenter.MultiAddressModel;
			if(model.PostalCodeEdited)
			{
				// Need to clear to disable the Pricing page, preventing the user from making changes
				// while we are waiting to lock the price list so we can check for changes.
				if(_parameterInformationPresenter != null)
				{
					// The Pricing page stays busy until both matching steps have finished.
					_parameterInformationPresenter.PricingPresenter.IsBusy = true;
				}
				Action OnAsyncOpsComplete = () =>
					{
						EDPL.UnLockPriceListChanging("EstimateWriterPresenter:DealWithPostalChangesAsync");
						StatusMessage = string.Empty;

						// OnComplete runs before the Pricing page is re-enabled.
						SysAction.RunAction(OnComplete);

						// Restore IsBusy to enable the Pricing page.
						if(_parameterInformationPresenter != null)
						{
							_parameterInformationPresenter.PricingPresenter.IsBusy =false;
						}
					};

				StatusMessage = RS.IXRERIO_PLEASE_WAIT;
				//Get a lock on the price list and release it when the zip code matching is finished.
				EDPL.LockPriceListChanging("EstimateWriterPresenter:DealWithPostalChangesAsync", null);
				// The edited flag is cleared up front, so a second call made while matching is
				// running does not start another pass.
				model.PostalCodeEdited=false;
				RegionSettingsZipCodeMatchingAsync(() =>
				{
					ZipCodeMatchingAsync(OnAsyncOpsComplete);
				});
			}
			else
				SysAction.RunAction(OnComplete);
		}
    }
}
