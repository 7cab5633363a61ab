/*
 * Opens a stored estimate for editing. It loads the estimate into ModelManager's single current
 * project model off the calling thread, prepares that model, and marks the project locked. It then
 * starts a price-list download without waiting for it and can launch the edit screen.
 * EditProjectAsync chains the load and the open and returns false when loading fails. The load
 * drops the previous current project first, so opening one project through this path replaces any
 * other.
 */
namespace EldeRex.AndroidShared.Utilities
{
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.Support.V7.App;
    using ClaimInfo.Pricing;
    using Project;
    using Shared.Interfaces;
    using Shared.IoC;
    using Shared.Logging;
    using Shared.Models;
    using Shared.Project;
    using Jalterel.Core.Project;
    using Ixrerio.Interface.ITables;

    public static class ProjectUtil
    {
        public static async Task<bool> EditProjectAsync(Context context, EstimateKeyPlus estKey, PriceListViewModel viewModel, bool showEditProjectActivity = true)
        {
            // A null model means the load failed. Nothing is opened, but the previous current
            // project has already been removed.
            ProjectModel projModel = await GetProjectModelAsync(estKey);
            if (projModel != null)
            {                
                OpenProject(context, projModel, viewModel, showEditProjectActivity);
                return true;
            }
            return false;
        }

        public static async Task<ProjectModel> GetProjectModelAsync(EstimateKeyPlus estKey)
        {
            // Task.Run keeps the check-in removal and the estimate load off the caller's thread.
            return await Task.Run(async() =>
            {
                await ModelManager.LocalProjectListModel.RemoveAnyExistingCheckInTaskWhenOpeningEstimate(estKey.ProjectID);
                // The old current project is removed before CurrentProjectModel is read, so the
                // load goes into the model returned after removal.
                ModelManager.RemoveCurrentProject();
                ProjectModel projModel = ModelManager.CurrentProjectModel;
                return await projModel.LoadEstimateAsync(estKey.ProfileCode, estKey.ProjectName, estKey.ProjectID) ? projModel : null;
            });
        }

        public static void OpenProject(Context context, ProjectModel projModel, PriceListViewModel viewModel, bool showEditProjectActivity = true)
        {
            projModel.InitContactsDataSource(Preferences.Instance);
            projModel.HasBeenOpened = true;
            projModel.EstimateData.EstimateDoc.Info.MobileVersion = "1.4";
            projModel.Pricing.SetMissingSalesTaxes();

            // The lock uses the current project's key, so projModel is expected to be
            // ModelManager's current model, as GetProjectModelAsync returns.
            EstimateKeyPlus estKey = ModelManager.CurrentProjectModel.EstKey;
            IoCContainer.Instance.Resolve<LockedProjects>().Add(estKey.ProjectID);

            // Not awaited, so the edit screen can open before the price list arrives.
            DownloadMissingPricelistData(projModel, viewModel);

            // A false flag or a null context leaves the model prepared and locked without showing
            // a screen.
            if (showEditProjectActivity && context != null)
            {
                ShowEditProjectActivity(context, projModel);
            }

            ProjectLogger.OpenedProject(projModel.EstKey.ProfileCode);
        }

        public static void ShowEditProjectActivity(Context context, ProjectModel projModel)
        {
            var intent = new Intent(context, typeof(EditProjectActivity));
            // The estimate key is stored in the intent's extras for the started activity.
            EstimateKeyUtil.SetEstimateKey(intent, projModel.EstKey);
            context.StartActivity(intent);

            ((context as AppCompatActivity)as Activity)?.OverridePendingTransition(Resource.Animation.push_up_in, Resource.Animation.push_up_out);
        }

        private static async void DownloadMissingPricelistData(ProjectModel projModel, PriceListViewModel viewModel)
        {
            var project = ModelManager.LocalProjectListModel.GetProject(projModel.EstKey) as EstimateProjectListDisplayItem;
            // A download starts only when the project list holds this display-item type with a
            // non-empty price-list code. Otherwise the method returns without doing anything.
            var priceListCode = project?.EstimateItem.PriceListCode; if (!string.IsNullOrEmpty(priceListCode))
            {
                var priceListCulture = project?.EstimateItem.PriceListCulture;
                var priceListKey = new Ixrerio.Interface.ITables.PriceListKey(projModel.EDPL.ED.Xm8State.Instance, priceListCode, priceListCulture);
                await viewModel.DownloadPriceListAsync(priceListKey, null, projModel.EstKey.ProfileCode, CountryType.Unknown);
            }
        }
    }
}
