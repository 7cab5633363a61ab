/*
 * Walks the user through choosing where imported property data goes, using one radio list and a
 * bottom button bar. It first offers two choices: into an existing project or into a new one.
 * Choosing existing hands off to the project-selection screen through the activity, while choosing
 * new runs the base pay-per-estimate check. PayPerEstimateFinishedHandler either creates the
 * project straight away or, when there is more than one synced profile, switches the same list to
 * a profile picker. _isNewProject records which list is showing, and SelectedOption holds the
 * chosen row and enables Next only while something is chosen.
 */
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Data;
using Shared.Res;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Project;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.AndroidShared.Utilities;
using System;
using Xm8Operations;
using Android.OS;

namespace EldeRex.Startup.PropertyInsight
{
    public class PropertyInsightImportFragment : XactProjectLoaderFragment, XactBottomButtonBar.VelroFenBottomButtonBarListener, IRadioItemSelectedListener
    {
        private RecyclerView _selectionOptions;
        private XactPageHeader _pageHeader;
        private XactBottomButtonBar _bottomBar;
        private RadioRecyclerAdapter _adapter;
        private bool _isNewProject;

        private string _selected;
        /// <summary>
        /// Setting this also updates the Next button, so _bottomBar must exist before the first
        /// assignment.
        /// </summary>
        private string SelectedOption {
            get { return _selected; }
            set { 
                _selected = value; 
                _bottomBar.ConfirmEnabled = !string.IsNullOrEmpty(_selected);
            }
        }

        public override void OnCreate (Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            // Refreshed here so the project-count check in GetProjectOptionsAdapter sees a
            // refreshed list.
            AndroidShared.ModelManager.LocalProjectListModel.RefreshList ();
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate (Resource.Layout.property_selection_fragment, container, false);

            _pageHeader = view.FindViewById<XactPageHeader> (Resource.Id.property_selection_header);
            _bottomBar = view.FindViewById<XactBottomButtonBar>(Resource.Id.BottomButtonBar);
            _selectionOptions = view.FindViewById<RecyclerView> (Resource.Id.property_selection_options_list);
            var layoutManager = new LinearLayoutManager(Activity);
            layoutManager.Orientation = LinearLayoutManager.Vertical;
            _selectionOptions.SetLayoutManager(layoutManager);

            // Comes after _bottomBar is found, because building the options list can assign
            // SelectedOption.
            SetSelectionOptions();

            _bottomBar.ConfirmEnabled = !string.IsNullOrEmpty(SelectedOption);
            _bottomBar.ConfirmText = RS.NEXT;
            _bottomBar.CancelText = RS.BACK;
            _bottomBar.SetListener(this);

            return view;
        }

        protected override async Task LoadAdditionalEstimateDataAsync ()
        {
            await ImportEstimateDataAsync (true);
        }

        // As in ProjectSelectionFragment, nothing to do once the project has been edited.
        protected override void OnProjectEdited()
        {
        }

        protected override void PayPerEstimateFinishedHandler()
        {
            var syncedProfileCodes = Preferences.Instance.SyncedProfileCodes;
            // With profiles "A" and "B" the user picks from a list. With only "A" the project is
            // created with A at once. With none, a fixed fallback code is used together with the
            // UNKNOWN name.
            if (syncedProfileCodes.Length > 1)
            {
                ShowNewProjectUI();
                return;
            }

            var profileCode = syncedProfileCodes.FirstOrDefault() ?? "5L";
            CreateNewProjectIfValidProfileSelected(profileCode, RS.UNKNOWN);
        }

        private void SetSelectionOptions()
        {
            var activity = Activity as PropertyInsightImportActivity;

            // Outside PropertyInsightImportActivity nothing is bound: there is no adapter and no
            // header text.
            if (activity == null)
                return;

            _adapter = _isNewProject ?
                GetProfileListAdapter()
                : GetProjectOptionsAdapter();
            // Marks the remembered choice again so it stays checked after the list is rebuilt.
            _adapter.SetItemSelected (SelectedOption);
            _selectionOptions.SetAdapter (_adapter);

            _pageHeader.Title = _isNewProject ?
                RS.SELECT_PROFILE_FOR : RS.IMPORT_PROPERTY_INSIGHTS_DATA_FOR;

            _pageHeader.Instruction = activity.Address ?? RS.NO_ADDRESS;
        }
 
        private RadioRecyclerAdapter GetProfileListAdapter()
        {
            var profileHelper = new Shared.Util.ProfileHelper(Preferences.Instance, GlobalXm8StateWrapper.Xm8State);
            var profileList = profileHelper.SyncedProfileNames.ToArray();

            return new RadioRecyclerAdapter(profileList, this);
        }

        private RadioRecyclerAdapter GetProjectOptionsAdapter()
        {
            var localProjectOptions = new[]
            {
                RS.INTO_EXISTING_PROJECT, 
                RS.INTO_NEW_PROJECT
            };

            // An empty choice defaults to the existing-project option.
            SelectedOption = string.IsNullOrEmpty(SelectedOption) ? RS.INTO_EXISTING_PROJECT : SelectedOption;

            // With no local projects, the existing-project row is disabled and the choice is
            // forced to a new project. A count of 0 gives disabledItems holding that one option
            // and sets SelectedOption to INTO_NEW_PROJECT, while a count of 3 keeps the default.
            var disabledItems = AndroidShared.ModelManager.LocalProjectListModel.Count > 0 ?
                null
                : new[]{ RS.INTO_EXISTING_PROJECT };

            SelectedOption = (disabledItems == null)
                ? SelectedOption : RS.INTO_NEW_PROJECT;

            return new RadioRecyclerAdapter(localProjectOptions, this, disabledItems);
        }

        private void OnProjectTypeSelected()
        {
            // Any other value, such as an empty one, does nothing.
            if (SelectedOption == RS.INTO_NEW_PROJECT) 
            {
                CheckForPayPerEstimate();
                return;
            }

            if (SelectedOption == RS.INTO_EXISTING_PROJECT) 
            {
                LaunchProjectSelection();
                return;
            }
        }

        private void ShowNewProjectUI()
        {
            // Clearing the choice disables Next until a profile is picked.
            _isNewProject = true;
            SelectedOption = string.Empty;
            SetSelectionOptions ();
        }

        private void LaunchProjectSelection()
        {
            (Activity as IPropertyInsightNavigation)?.LaunchProjectSelectionFragment ();
        }

        public void OnCancelButtonClicked ()
        {
            // Clearing the choice first disables Next. In profile mode, the list falls back to the
            // two project options, which choose their default again; otherwise the activity
            // handles Back.
            SelectedOption = string.Empty;

            if (_isNewProject) {
                _isNewProject = false;
                SetSelectionOptions ();
            } else {
                Activity?.OnBackPressed ();
            }
        }

        public void OnConfirmButtonClicked ()
        {
            if (_isNewProject) {
                // get profile code from profile name
                var profileHelper = new Shared.Util.ProfileHelper(Preferences.Instance, GlobalXm8StateWrapper.Xm8State);
                // Maps the chosen display name back to its synced profile code; the name is passed
                // along with the code.
                var profileCode = profileHelper.GetSyncedProfileCodeFromName(_selected);
                CreateNewProjectIfValidProfileSelected(profileCode, _selected);
            } else {
                // Outside profile mode, the choice is one of the two project options.
                OnProjectTypeSelected();
            }
        }

        public void OnItemSelected (string selectedItem, int position)
        {
            SelectedOption = selectedItem;
        }
    }
}
