/*
 * Shows a dialog that asks for a new project name and profile, then duplicates an existing project
 * through a view model. Create packs the source project's GUID, code, profile code and a
 * local-or-cloud flag into the arguments. OnCreate picks a local or cloud duplicator from that
 * flag and initializes the view model with it. Observers registered in OnStart push names, masks,
 * input filters, profiles and errors from the view model into the views. OnStop removes them and
 * writes the typed name back. The positive button validates before duplicating, and the dialog
 * stays open on an invalid name.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Models;
using Xm8Operations;
using EldeRex.AndroidShared.Controls;
using Shared.Xm8Operations;
using Shared.Data;
using Shared.ProjectDuplicator;
using EldeRex.AndroidShared;
using System.Collections.Generic;
using Shared.Res;
using Android.Text;
using EldeRex.AndroidShared.Dialogs;

using EldeRex.ProjectLists.ViewModels;
using EldeRex.AndroidShared.Extensions;

namespace EldeRex.ProjectLists
{
    public class DuplicateProjectFragment : XactDialogFragment, VelroFenSpinnerListener
    {
        public const string FragmentTag = "DuplicateProjectFragment";

        private const string ProjectNameKey = "DuplicateProjectFragment.ProjectName";
        private const string ProjectGuidKey = "DuplicateProjectFragment.ProjectGuid";
        private const string ProfileCodeKey = "DuplicateProjectFragment.ProfileCode";

        /// <summary>
        /// Argument key for the flag that chooses LocalProjectDuplicator over
        /// CloudProjectDuplicator. It reads as false when absent.
        /// </summary>
        private const string DuplicateLocalListProject = "DuplicateProjectFragment.DuplicateLocalProj";

        private XactMaskedEditText _projectNameView;
        private XactSpinner _profileView;

        private DuplicateProjectViewModel _viewModel;

        public DuplicateProjectFragment() : base(
            Resource.Layout.dialog_duplicate_project,
            Resource.String.option_duplicateProject,
            Resource.String.btn_create,
            RS.DUPLICATE_PROJECT,
            Ixrerio.Data.Res.RS.CREATE.ToUpper(),
            RS.CANCEL.ToUpper())
        {
        }

        public static DuplicateProjectFragment Create(EstimateProjectListDisplayItem project, bool duplicateLocalListProject = false)
        {
            var bundle = new Bundle();
            bundle.PutBoolean(DuplicateLocalListProject, duplicateLocalListProject);
            bundle.PutString(ProjectGuidKey, project.ProjectGUID);
            // The project's code, not a display name, becomes the starting value of the name
            // argument.
            bundle.PutString(ProjectNameKey, project.ProjectCode);
            bundle.PutString(ProfileCodeKey, project.ProfileCode);

            return new DuplicateProjectFragment { Arguments = bundle };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Defaults to false, so a fragment created without this flag duplicates through the
            // cloud duplicator.
            var duplicateLocalListProject = Arguments.GetBoolean(DuplicateLocalListProject, false);

            var xm8Ops = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            var duplicateOperations = new DuplicateProjectOperations(GlobalXm8StateWrapper.Xm8State, xm8Ops, Preferences.Instance.DataDir);
            IProjectDuplicator duplicator = null;

            if (!duplicateLocalListProject)
            {
                duplicator = new CloudProjectDuplicator();
            }
            else
            {
                duplicator = new LocalProjectDuplicator(duplicateOperations);
            }


            // The view model is obtained through the hosting activity rather than created here.
            // Init receives the duplicator and the source project's values read from the
            // arguments.
            _viewModel = Activity.GetViewModel<DuplicateProjectViewModel>();
            _viewModel.Init(duplicator, xm8Ops, Arguments.GetString(ProjectGuidKey),
                                               Arguments.GetString(ProjectNameKey),
                                               Arguments.GetString(ProfileCodeKey));

        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            // Keeps the dialog open after the positive button is pressed so OnPositiveButton can
            // show a validation error. The dialog dismisses itself only on success.
            DismissOnPositiveButton = false;
            dialog.SetCanceledOnTouchOutside(false);

            return dialog;
        }

        public override void OnStart()
        {
            base.OnStart();

            // The observer callbacks write into _projectNameView and _profileView, so Initialize
            // must have found those views before these callbacks fire.
            _viewModel.Profiles.Observe(this, OnProfilesLoaded);
            _viewModel.SelectedProfile.Observe(this, OnSelectedProfileLoaded);
            _viewModel.ProjectName.Observe(this, OnProjectNameLoaded);
            _viewModel.ProjectMask.Observe(this, OnProjectMaskedLoaded);
            _viewModel.ProjectInputFilters.Observe(this, OnProjectInputFiltersLoaded);
            _viewModel.CriticalError.Observe(this, OnCriticalError);
        }

        public override void OnStop()
        {
            base.OnStop();

            _viewModel.Profiles.RemoveObservers(this);
            _viewModel.SelectedProfile.RemoveObservers(this);
            _viewModel.ProjectName.RemoveObservers(this);
            _viewModel.ProjectMask.RemoveObservers(this);
            _viewModel.ProjectInputFilters.RemoveObservers(this);
            _viewModel.CriticalError.RemoveObservers(this);

            // Storing the typed text lets the ProjectName observer restore it when the dialog
            // starts again, in place of the name loaded earlier.
            _viewModel.SetProjectName(_projectNameView.Text);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            SetupProjectNameView(view, savedInstanceState);
            SetupProfileView(view, savedInstanceState);
        }

        public override void OnPositiveButton()
        {
            base.OnPositiveButton();

            // A null result means the name is acceptable for the selected profile. Otherwise the
            // result is the message shown on the name field.
            var validationError = _viewModel.ValidateProjectName(_projectNameView.Text, _profileView.GetSelectedItem());
            if (validationError == null)
            {
                _viewModel.DuplicateProject(_projectNameView.Text, _profileView.GetSelectedItem());
                Dismiss();
            }
            else
            {
                _projectNameView.ShowError(validationError);
            }
        }

        private void SetupProjectNameView(View parent, Bundle savedState)
        {
            _projectNameView = parent.FindViewById<XactMaskedEditText>(Resource.Id.projNameField);
            _projectNameView.Title = RS.LBL_SORT_BY_PROJECT_NAME;
        }

        private void OnProjectNameLoaded(string projectName)
        {
            _projectNameView.Text = projectName;
        }

        private void OnProjectInputFiltersLoaded(IInputFilter[] filters)
        {
            _projectNameView.InputFilters = filters;
        }

        private void OnProjectMaskedLoaded(string mask)
        {
            _projectNameView.Mask = mask;
        }

        private void SetupProfileView(View parent, Bundle savedState)
        {
            _profileView = parent.FindViewById<XactSpinner>(Resource.Id.profileSpinner);
            _profileView.Title = RS.PROFILE;
            _profileView.SetListener(this);
        }

        void OnProfilesLoaded(IList<string> profiles)
        {
            _profileView.SetOptions(profiles);
        }

        void OnSelectedProfileLoaded(string profile)
        {
            _profileView.SetSelection(profile);
        }

        /// <summary>
        /// Each spinner choice is stored in the view model, while the positive button reads the
        /// spinner's selection directly.
        /// </summary>
        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            _viewModel.SetSelectedProfile(value);
        }

        public void OnDeselected(XactSpinner view)
        {
        }


        /// <summary>
        /// A critical error shows the message as a long toast and closes the dialog without
        /// duplicating anything.
        /// </summary>
        private void OnCriticalError(string criticalErrorMessage)
        {
            Toast.MakeText(Context, criticalErrorMessage, ToastLength.Long).Show();
            Dismiss();
        }
    }
}
