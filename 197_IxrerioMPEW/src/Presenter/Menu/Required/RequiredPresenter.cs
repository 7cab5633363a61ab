using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Shared.Res;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.EW.Menu.ClaimInfo;
using Ixrerio.MP.EW.Messages;
using Ixrerio.MP.EW.Model.Menu.Required;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Low.Menu;
using GalaSoft.MvvmLight.Messaging;
using TinyMessenger;
using Ixrerio.MP.DataTransfer;

namespace Ixrerio.MP.EW.Presenter.Menu.Required
{
	// EstData's project info and ChangeStatusPresenter take Ixrerio.Data.ProjDoc's ProjectStatus; Jalterel.Core.Project (imported
	// for its ProjInfoDoc extensions) holds one of the same name.
	using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

	public partial class RequiredPresenter : MenuPresenterBase
	{
		private readonly EstimateWriterPresenter _estimatePresenter;
		/// <summary>
		/// Unlike the status checks below, this reads the estimate through the writer presenter
		/// directly; both resolve to the same EstData.
		/// </summary>
		public bool IsQrAssignment => _estimatePresenter.EstData.EstimateDoc.Info.IsQRAsgn;
		public bool IsQrInReview => EstData.EstimateDoc.Info.Status == ProjectStatus.InQualityReview;
		public bool IsQrInProgress => EstData.EstimateDoc.Info.Status == ProjectStatus.InProgress;
		public bool IsQrComplete => EstData.EstimateDoc.Info.Status == ProjectStatus.QualityReviewComplete;
		public ChangeStatusPresenter StatusChanger { get; }
		public EstData EstData => _estimatePresenter.EstData;
		/// <summary>
		/// Close-and-upload is offered only for assignments, and never for the "2T" or "CP" profile
		/// codes.
		/// </summary>
		public bool AllowCloseAndUpload => EstData.EstimateDoc.Info.IsAsgn && 
					EstData.EstimateDoc.Info.ProfileCode != "2T" &&
					EstData.EstimateDoc.Info.ProfileCode != "CP";
		public Action UpdateStatus { get; set; }
		// The estimate's claim status as a reason: the choice whose OldReasonType is that claim status (as Shared's
		// ClaimStatusModel relates them). A choice is stored as the claim status its OldReasonType names (0 is None):
		// through the status changer's ClaimStatus (which 142's claim status dialog sets), or on the estimate's info when
		// there is no status changer.
		public Reason ClaimStatus
		{
			// Returns null when no choice matches the stored claim status, including before the
			// choices list is filled.
			get => ClaimStatusChoices.FirstOrDefault(claimStatus => claimStatus.OldReasonType == (int)EstData.EstimateDoc.Info.ClaimStatus);
			// Assigning null throws, because the setter reads value.OldReasonType without a check.
			set
			{
				var status = (Ixrerio.Data.ProjDoc.ClaimStatusEnum)value.OldReasonType;
				if (StatusChanger != null)
					StatusChanger.ClaimStatus = status;
				else
					EstData.EstimateDoc.Info.ClaimStatus = status;
			}
		}
		public ReasonList ClaimStatusChoices { get; private set; }
		public RelayCommand BeginQualityReviewCommand { get; set; }
		public RelayCommand OpenQrWizardCommand { get; set; }
		public RelayCommand MarkProjectInProgressCommand { get; set; }

		private void CompleteQualityReview()
		{
			StatusChanger?.QualityReviewCommand?.Execute(null);
		}

		/// <summary>
		/// Order matters: statuses are refreshed before the review step runs, so the review sees
		/// the in-review state.
		/// </summary>
		private void BeginQualityReview()
		{
			StatusChanger?.ChangeStatus(ProjectStatus.InQualityReview, () =>
			{
				UpdateStatuses();
				CompleteQualityReview();
			});
		}

		private void MarkProjectInProgress()
		{
			StatusChanger?.ChangeStatus(ProjectStatus.InProgress, UpdateStatuses);
		}

		/// <summary>
		/// Runs the external refresh first, then raises a change notification so bindings re-read
		/// every status property.
		/// </summary>
		private void UpdateStatuses()
		{
			UpdateStatus?.Invoke();
			OnChange(null);
		}

		public bool IsClaimStatusAvailable => EstData.Xm8State.IsAvailable(AvailableEnum.ClaimStatusDialog);

		public void GetRequiredInfoWizardPresenter(Action<int> onComplete)
		{
			// DisableWarnings (another version's launch mode) -> Required, the mode 142 runs its Submit Required Info
			// inspection with; the warnings are hidden by hideWarning. The completion runs only on a clean result, so the
			// number of invalid items it reports is 0.
			_estimatePresenter.ShowInspectionWithComplete(InspSettingsEnum.Required, true, () => onComplete?.Invoke(0));
		}

		public override void Cleanup()
		{
			// Detaches the handler so the status changer no longer holds this presenter after
			// cleanup.
			if (StatusChanger != null) StatusChanger.QualityReviewIsFinished -= UpdateStatuses;
			base.Cleanup();
		}
	}
}
