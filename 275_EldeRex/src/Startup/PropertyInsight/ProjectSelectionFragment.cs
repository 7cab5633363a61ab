/*
 * Lists local projects so imported property data can go into one of them. OnCreateView sets up the
 * toolbar and list and starts a loader. LocalProjectsLoader refreshes the shared local project
 * model on a background thread and returns its estimate items, which OnLoadFinished places in a
 * fresh adapter. Tapping a row opens a confirmation dialog, and confirming starts the base class's
 * EditProjectAsync for that estimate key. LoadAdditionalEstimateDataAsync here passes false to
 * ImportEstimateDataAsync, where PropertyInsightImportFragment passes true. The Up button hands
 * control back to the property-insight screen through IPropertyInsightNavigation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Support.V7.Widget;
using Shared.Data;
using Shared.Models;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using Jalterel.SketchCam.Shared;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Startup.PropertyInsight
{
    public class ProjectSelectionFragment : XactProjectLoaderFragment, LoaderManager.ILoaderCallbacks
    {
        /// <summary>
        /// Identifies this fragment's only loader; InitLoader reuses an existing loader with this
        /// id instead of starting a new one.
        /// </summary>
        private const int ProjectLoaderId = 23;
        private const String ConfirmImportDialogTag = "ConfirmImportDialogTag";

        private RecyclerView _recyclerView;
        private ProjectSelectionListAdapter _adapter;

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.project_selection_fragment, container, false);
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this.Activity, Resource.Style.TextAppearance_ToolbarTitle);

            var actionBarActivity = Activity as AppCompatActivity;
            if (actionBarActivity != null) 
            {
                actionBarActivity.SetSupportActionBar(toolbar);
                actionBarActivity.SupportActionBar.SetHomeButtonEnabled(true);
                actionBarActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                actionBarActivity.SupportActionBar.Title = Ixrerio.Data.Res.RS.SELECT_PROJECT_SINGLE;
            }

            HasOptionsMenu = true;

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.project_selection_list);
            _recyclerView.SetLayoutManager (new LinearLayoutManager(Activity));
            _recyclerView.AddItemDecoration (new AndroidShared.Utilities.DividerItemDecoration(Activity));
            // Must run after _recyclerView is found, because OnLoadFinished writes to it.
            LoaderManager.GetInstance (this).InitLoader (ProjectLoaderId, savedInstanceState, this);
            return view;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // After navigating, the item still goes to the base handler, and the base handler's
            // result is returned.
            if (item.ItemId == Android.Resource.Id.Home)
                (Activity as IPropertyInsightNavigation)?.LaunchPropertyInsightFragment();

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnProjectEdited()
        {
        }

        protected override async Task LoadAdditionalEstimateDataAsync ()
        {
            await ImportEstimateDataAsync(false);
        }

        protected override void PayPerEstimateFinishedHandler ()
        {
        }

        Android.Support.V4.Content.Loader LoaderManager.ILoaderCallbacks.OnCreateLoader(int id, Bundle args)
        {
            return new LocalProjectsLoader(Activity);
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // Anything other than a JavaList of display items, including null, leaves the list as
            // it was.
            var projects = data as Android.Runtime.JavaList<EstimateProjectListDisplayItem>;
            if (projects == null)
                return;

            // A new adapter is created for every load result, so the list is rebuilt rather than
            // updated in place.
            _adapter = new ProjectSelectionListAdapter(OnProjectSelected);
            _recyclerView.SetAdapter(_adapter);
            _adapter.SetProjects(projects);
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
        }

        private class LocalProjectsLoader : AsyncTaskLoader
        {
            public LocalProjectsLoader(Android.Content.Context context) : base(context)
            {
            }

            /// <summary>
            /// ForceLoad makes each start of loading run LoadInBackground again instead of reusing
            /// an earlier result.
            /// </summary>
            protected override void OnStartLoading()
            {
                ForceLoad();
            }

            public override Java.Lang.Object LoadInBackground()
            {
                // Refreshes the shared model first, then copies its items; OfType drops any list
                // entry that is not an EstimateProjectListDisplayItem.
                AndroidShared.ModelManager.RefreshLocalProjectListModel(GlobalXm8StateWrapper.Xm8State);

                return new Android.Runtime.JavaList<EstimateProjectListDisplayItem>
                    (AndroidShared.ModelManager.LocalProjectListModel.ListItems.OfType<EstimateProjectListDisplayItem>());
            }
        }

        private void OnProjectSelected(Ixrerio.Interface.ITables.EstimateKeyPlus estKey, string projectName)
        {
            // The project name fills the dialog's message. The key is stored in the dialog's
            // arguments, while the positive callback uses the captured estKey.
            var dialog = XactMessageDialogFragment.CreateDismissing(null, RS.IMPORT_INTO_PARAMETER(projectName), RS.IMPORT, RS.CANCEL);
            dialog.Arguments.SetEstimateKey(estKey);

            dialog.OnPositiveButton = (bundle) => OnImportToProjectConfirmed(estKey);

            dialog.Show((Activity as AppCompatActivity)?.SupportFragmentManager, ConfirmImportDialogTag);
        }

        private void OnImportToProjectConfirmed(Ixrerio.Interface.ITables.EstimateKeyPlus estKey)
        {
            // The edit task starts without being awaited, and the empty continuation ignores its
            // outcome.
            EditProjectAsync(estKey).ContinueWith(task => { });
        }
    }
}
