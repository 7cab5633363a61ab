// RequiredPresenter's constructor, which no version held: written from its caller (RequiredMenuItem passes the model,
// a dashboard presenter, the estimate writer presenter and the task that loads the claim status choices) and from the
// members that need it set: the estimate presenter, StatusChanger (the estimate's change-status presenter), the
// claim status choices (empty until the task answers) and the three commands over this class's own handlers.
using System.Threading.Tasks;
using Core.Sys.Windows;
using Ixrerio.Data;
using Ixrerio.MP.EW.Model.Menu.Required;

namespace Ixrerio.MP.EW.Presenter.Menu.Required
{
	public partial class RequiredPresenter
	{
		public RequiredPresenter(RequiredModel model, EstimateDashboardPresenter dashboardPresenter,
			EstimateWriterPresenter estimatePresenter, Task<ReasonList> claimStatusChoicesTask)
			: base(model, dashboardPresenter)
		{
			_estimatePresenter = estimatePresenter;
			StatusChanger = estimatePresenter?.ChangeStatusPresenter;
			ClaimStatusChoices = new ReasonList();
			claimStatusChoicesTask.ContinueWith(task =>
			{
				if (task.Status == TaskStatus.RanToCompletion && task.Result != null)
				{
					ClaimStatusChoices = task.Result;
					OnChange(nameof(ClaimStatusChoices));
					OnChange(nameof(ClaimStatus));
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
			BeginQualityReviewCommand = new RelayCommand(BeginQualityReview);
			OpenQrWizardCommand = new RelayCommand(CompleteQualityReview);
			MarkProjectInProgressCommand = new RelayCommand(MarkProjectInProgress);
		}
	}
}
