/*
 * Opens a project for editing off the UI thread and reports progress through two events. The
 * loading flag is posted true before the open and false after it. A result then pairs the estimate
 * key with whether the open succeeded.
 */
using System.Threading.Tasks;
using Android.Arch.Lifecycle;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Utilities;
using EldeRex.ClaimInfo.Pricing;

namespace EldeRex.ProjectLists.ViewModels
{
	public class EditProjectViewModel : ViewModel
	{
		private SingleLiveEvent<bool> _projectLoadingDialogShowing = new SingleLiveEvent<bool>();
		private SingleLiveEvent<OpenProjectResult> _projectLoadedSuccessfully = new SingleLiveEvent<OpenProjectResult>();

		public ILiveData<bool> ProjectLoadingDialogShowing => _projectLoadingDialogShowing;
		public ILiveData<OpenProjectResult> ProjectLoadedSuccessfully => _projectLoadedSuccessfully;

        public void OpenProject(Ixrerio.Interface.ITables.EstimateKeyPlus estKey, PriceListViewModel pricelistViewModel)
        {
            // Returns at once. The outcome arrives only through ProjectLoadedSuccessfully.
            Task.Run(async () => {
                await OpenProjectAsync(estKey, pricelistViewModel);
            });
        }

        private async Task OpenProjectAsync(Ixrerio.Interface.ITables.EstimateKeyPlus estKey, PriceListViewModel pricelistViewModel)
        {
            this._projectLoadingDialogShowing.PostValue(true);
            // If EditProjectAsync throws, neither the false flag nor a result is posted.
            var openProjectSuccessful = await ProjectUtil.EditProjectAsync(null, estKey, pricelistViewModel, false);
            this._projectLoadingDialogShowing.PostValue(false);

            this._projectLoadedSuccessfully.PostValue(new OpenProjectResult(estKey, openProjectSuccessful));
        }

        /// <summary>
        /// Carries the requested key together with the outcome, so observers know which project the
        /// success flag refers to.
        /// </summary>
        public class OpenProjectResult
        {
            public Ixrerio.Interface.ITables.EstimateKeyPlus EstimateKey { get; }
            public bool Success { get; }

            public OpenProjectResult(Ixrerio.Interface.ITables.EstimateKeyPlus estimateKey, bool success)
            {
                this.EstimateKey = estimateKey;
                this.Success = success;
            }
        }
    }
}
