/*
 * Shows a new-project form, as a dialog or, on small screens, as an ordinary view, and turns the
 * user's choices into a CreateProjectArgs. The profile choice drives the rest: OnItemSelected maps
 * the shown name back to a code, then OnProfileCodeChanged re-masks the name field, reloads the
 * types-of-loss list and retitles that spinner. Setup order matters because the profile setup
 * directly touches the name field and the loss spinner, so those must already exist. On confirm,
 * GetValidatedCreateProjectArgs checks profile, name and project limit, and the result goes to the
 * closed listener or, through OnSaved, into a Bundle under CreateProjectArgsKey.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Util;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Shared.Project;
using Shared.Res;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Xm8Operations;
using Ixdalor.Helpers.States;
using AndroidContext = Android.Content.Context;
using AndroidTo = Android.Text;
using SharedPreferences = Shared.Interfaces.IPreferences;
using AcPreferences = EldeRex.AndroidShared.Preferences;
using XmRS = Ixrerio.Data.Res.RS;
using Android.Support.V7.App;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;

namespace EldeRex.ProjectLists.CreateProject
{
	public class CreateProjectFragment : XactDialogFragment, VelroFenSpinnerListener, ISaveCancelHandler
	{
		/// <summary>
		/// The bundle keys below are built from this tag; for example, ProjectNameKey is
		/// FragmentTag followed by ".ProjectName".
		/// </summary>
		public const string FragmentTag = "EldeRex.ProjectLists.CreateProjectFragment";

		/// <summary>
		/// Public so that code outside this class can read the parcelable that OnSaved stores under
		/// this key.
		/// </summary>
		public const string CreateProjectArgsKey = FragmentTag + ".CreateProjectArgsKey";
		private const string ProjectNameKey = FragmentTag + ".ProjectName";
		private const string SelectedProfileKey = FragmentTag + ".SelectedProfile";
		private const string SelectedTypeOfLossKey = FragmentTag + ".SelectedTypeOfLoss";
		private const string ProjectNameWasFocusedKey = FragmentTag + ".ProjectNameWasFocused";

		/// <summary>
		/// Compared with the selected profile's code in SetTypeOfLossTitle; when they are equal,
		/// the loss spinner is titled RS.TYPE instead of RS.TYPE_OF_LOSS.
		/// </summary>
		private const string ContractorProfileCode = "8D";

		private XactMaskedEditText _projectNameEditText;
		private XactSpinner _profileSpinner;
		private XactSegmentedControl _projectTypeControl;
		private XactSpinner _typeOfLossSpinner;

		private ProfileHelper _profileHelper;
		private ICreateProjectFragmentClosedListener _dialogClosedListener;
		private SharedPreferences _preferences;

		/// <summary>
		/// Holds the loss list for the current profile, indexed by spinner position in
		/// OnItemSelected; it stays null until a non-empty profile code has been loaded.
		/// </summary>
		private List<LossTypeData> _currentTypeOfLossList;
		private LossTypeData _selectedTypeOfLoss;

		private ISetActionBarTitle _titleSetter;

		/// <summary>
		/// Holds the mask applied last, which SanitizeProjectName compares against to decide
		/// whether to clear the typed name.
		/// </summary>
		private string _previousProjectNameMask;
		/// <summary>
		/// Holds a loss description restored from saved state until a profile's loss list exists to
		/// apply it to; it is cleared once the user picks a different value.
		/// </summary>
		private string _savedTypeOfLoss;
		private NewProjectModel _model;

		public CreateProjectFragment()
			: base(
				  Resource.Layout.DialogFragment_CreateEstimate, 
				  Resource.Style.ThemeOverlay_Dialog_XactDialogFragment, 
				  Resource.Style.Widget_MaterialComponents_Toolbar, 
				  RS.LBL_NEW_PROJECT, 
				  XmRS.CREATE.ToUpper(), 
				  RS.CANCEL.ToUpper())
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_preferences = AcPreferences.Instance;
			_profileHelper = new ProfileHelper(AcPreferences.Instance, GlobalXm8StateWrapper.Xm8State);
			_model = new NewProjectModel(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State), AcPreferences.Instance);

			// On small screens the fragment is shown as a plain view rather than a dialog, and
			// OnCreateView inflates the layout itself.
			ShowsDialog = !AcPreferences.Instance.SmallScreen;
		}

		public override void OnAttach(AndroidContext context)
		{
			base.OnAttach(context);
			// Null when the host does not implement ISetActionBarTitle; the small-screen path uses
			// ?. so in that case it just skips setting the title.
			_titleSetter = context as ISetActionBarTitle;
		}

		public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var dialog = base.OnCreateDialog(savedInstanceState);
			dialog.SetCanceledOnTouchOutside(false);

			// Keeps the dialog open after the positive button, so OnPositiveButton can leave it up
			// when validation fails and call Dismiss only on success.
			DismissOnPositiveButton = false;

			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (AcPreferences.Instance.SmallScreen)
			{
				// Inflates through a themed wrapper so the views get the toolbar style, and calls
				// Initialize directly because base.OnCreateView is skipped on this path.
				var contextThemeWrapper = new ContextThemeWrapper(Context, Resource.Style.Widget_MaterialComponents_Toolbar);
				var view = inflater
					.CloneInContext(contextThemeWrapper)
					.Inflate(Resource.Layout.DialogFragment_CreateEstimate, container, false);
				_titleSetter?.SetActionBarTitle(RS.LBL_NEW_PROJECT);

				Initialize(savedInstanceState, view);
				return view;
			}
			else
				return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			base.Initialize(savedInstanceState, view);

			// The name field and loss spinner are set up before the profile spinner, because
			// SetupProfileSpinner may call OnProfileCodeChanged, SanitizeProjectName or
			// LoadTypesOfLoss, which use both.
			SetupProjectNameEditText(view, savedInstanceState);
			SetupTypeOfLossSpinner(view, savedInstanceState);
			SetupProfileSpinner(view, savedInstanceState);
			SetupProjectTypeControl(view, savedInstanceState);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			// Saves display strings rather than codes: the profile is restored by its shown name
			// and the loss by its description.
			outState.PutString(ProjectNameKey, _projectNameEditText.Text);
			outState.PutString(SelectedProfileKey, _profileSpinner.GetSelectedItem());
			outState.PutString(SelectedTypeOfLossKey, _typeOfLossSpinner.GetSelectedItem());
			outState.PutBoolean(ProjectNameWasFocusedKey, _projectNameEditText.IsEditTextFocused);
		}

		public override void OnResume()
		{
			base.OnResume();
			// Retitles on every resume so the loss spinner's title follows whichever profile is
			// selected, including one restored from saved state.
			SetTypeOfLossTitle();
		}

		public override void OnPositiveButton()
		{
			// A null result means an error was already shown on a field or in a toast, so the
			// dialog stays open.
			var createProjectArgs = GetValidatedCreateProjectArgs();

			if (createProjectArgs == null)
				return;

			_dialogClosedListener?.OnCreate(createProjectArgs);

			Dismiss();
		}

		public override void OnNegativeButton()
		{
			_dialogClosedListener?.OnCancel();
		}

		/// <summary>
		/// Sets the listener for when the fragment dialog is closed
		/// </summary>
		public void SetDialogClosedListener(ICreateProjectFragmentClosedListener dialogClosedListener)
		{
			this._dialogClosedListener = dialogClosedListener;
		}

		#region Setup Views

		/// <summary>
		/// Initializes the project name edit text
		/// </summary>
		private void SetupProjectNameEditText(View parent, Bundle savedState)
		{
			_projectNameEditText = parent.FindViewById<XactMaskedEditText>(Resource.Id.Create_Estimate_Name);
			
			_projectNameEditText.Title = RS.LBL_SORT_BY_PROJECT_NAME;
			_projectNameEditText.Text = savedState?.GetString(ProjectNameKey) ?? string.Empty;
		}

		/// <summary>
		/// Prepares the type of loss spinner
		/// </summary>
		private void SetupTypeOfLossSpinner(View parent, Bundle savedState)
		{
			_typeOfLossSpinner = parent.FindViewById<XactSpinner>(Resource.Id.Create_Estimate_Type_Of_Loss);
			_typeOfLossSpinner.SetListener(this);

			// We can't set the actual typeOfLoss until we get the list from the profile code
			// But we can save the previous saved selection
			var savedTypeOfLoss = savedState?.GetString(SelectedTypeOfLossKey);
			if (!string.IsNullOrEmpty(savedTypeOfLoss))
				_savedTypeOfLoss = savedTypeOfLoss;
		}

		/// <summary>
		/// Prepares the profile spinner
		/// </summary>
		private void SetupProfileSpinner(View parent, Bundle savedState)
		{
			_profileSpinner = parent.FindViewById<XactSpinner>(Resource.Id.Create_Estimate_Profile);
			_profileSpinner.Title = RS.PROFILE;
			_profileSpinner.SetListener(this);

			// Names are sorted alphabetically for display; codes are recovered later from the
			// chosen name.
			var profileNames = _profileHelper.SyncedProfileNames.OrderBy(profileName => profileName).ToList();
			var lastSelectedProfileCode = _preferences.LastCreatedProjectProfileCode;

			// With a single synced profile, the spinner is hidden and the first synced code is
			// applied at once, with no user selection needed.
			if (profileNames.Count == 1)
			{
				_profileSpinner.Visibility = ViewStates.Gone;
				_profileSpinner.SetOptions(profileNames);
				OnProfileCodeChanged(_preferences.SyncedProfileCodes.First());
			}
			else
			{
				_profileSpinner.SetOptions(profileNames, 
					SpinnerSelectionState.HasInitialDeselectedOption,
					XactSpinner.NoSelectionString);

				// Selection priority is the saved instance state first, then the last profile used
				// for a created project if it is still synced; otherwise nothing is selected.
				var savedSelectedProfile = savedState?.GetString(SelectedProfileKey);
				if (!string.IsNullOrEmpty(savedSelectedProfile))
				{
					_profileSpinner.SetSelection(savedSelectedProfile);
				}
				else if (_preferences.SyncedProfileCodes.Contains(lastSelectedProfileCode))
				{
					_profileSpinner.SetSelection(_profileHelper.GetTranslatedProfileName(lastSelectedProfileCode));
				}
				else
				{
					// With no profile selected, the name field still gets the filters and mask for
					// a fixed code, and LoadTypesOfLoss(null) disables and empties the loss
					// spinner.
					SanitizeProjectName("5L");
					LoadTypesOfLoss(null);
				}
			}

			// Focus goes to the name field when IsSolveLio holds for the selected profile (which
			// makes an empty name a validation error) and no name is typed yet, or when the field
			// had focus before recreation.
			var lastSelectedProfileCodeIsSolveLio = _model.IsSolveLio(GetSelectedProfileCode());
			var savedProjectNameWasFocused = savedState?.GetBoolean(ProjectNameWasFocusedKey, false) ?? false;
			if ((lastSelectedProfileCodeIsSolveLio && string.IsNullOrEmpty(_projectNameEditText?.Text))
				|| savedProjectNameWasFocused)
			{
				_projectNameEditText?.RequestFocus();
			}
		}

		private void SetupProjectTypeControl(View parent, Bundle savedState)
		{
			_projectTypeControl = parent.FindViewById<XactSegmentedControl>(Resource.Id.Create_Estimate_Project_Type_Control);
			_projectTypeControl.LabelText = XmRS.NEW_PROJECT_LABEL_PROJECT_TYPE;
			_projectTypeControl.LeftButtonText = RS.ESTIMATE;
			_projectTypeControl.RightButtonText = XmRS.FEMA_FLOOD;
			_projectTypeControl.Visibility = _model.ShouldShowProjectType ? ViewStates.Visible : ViewStates.Gone;

			// The last-created type is applied only on a fresh start; an Unknown value or a
			// recreated fragment leaves the control's current selection alone.
			if (_preferences.LastCreatedProjectType != ProjectType.Unknown && savedState == null)
				_projectTypeControl.LeftButtonSelected = _preferences.LastCreatedProjectType == ProjectType.Standard;
		}

		#endregion

		/// <summary>
		/// Validates selected options and returns a CreateProjectArgs with the created values;
		/// returns null if invalid
		/// </summary>
		/// <returns>CreateProjectArgs with set options</returns>
		private CreateProjectArgs GetValidatedCreateProjectArgs()
		{
			//Get Selected Profile
			var profileCode = GetSelectedProfileCode();
			// Checks run in order (profile, then name, then project limit), and the first failure
			// shows its error and stops.
			if (string.IsNullOrEmpty(profileCode))
			{
				_profileSpinner.ShowError(RS.A_PROFILE_IS_REQUIRED);
				return null;
			}

			var projectCode = _projectNameEditText.Text;
			//Validate project name
			if (!string.IsNullOrEmpty(projectCode))
			{
				if (!IsSelectedProjectNameValid(profileCode))
				{
					_projectNameEditText.ShowError(XmRS.MAINWIN_INVALID_PROJ_NAME);
					return null;
				}
			}
			else if (_model.IsSolveLio(profileCode))
			{
				// An empty name is accepted unless IsSolveLio is true for this profile; a
				// non-empty name is always checked against the profile.
				_projectNameEditText.ShowError(RS.A_PROJECT_NAME_IS_REQUIRED);
				return null;
			}

			//Check project limit reached
			if (ProjectLimitUtil.ExceedsProjectCount(profileCode))
			{
				// When this profile has reached its project limit, a long centered toast explains
				// why and no args are returned.
				var exceededMessage = ProjectLimitUtil.GetExceededProjectCountMessage(profileCode);
				UiDisplayUtil.MakeCenteredToast(Activity, exceededMessage, ToastLength.Long)
					.Show();
				return null;
			}

			//Sanitize projectCode
			if(projectCode.Trim() == string.Empty)
				projectCode = null;

			// Log any selected type of loss
			if(_selectedTypeOfLoss?.UntranslatedDesc != null)
				ProjectLogger.TypeOfLossSelected(_selectedTypeOfLoss.UntranslatedDesc);

			// The left segment maps to Standard and the right to FemaFlood; the control is read
			// even when it is hidden.
			var selectedProjectType = _projectTypeControl.LeftButtonSelected ? ProjectType.Standard : ProjectType.FemaFlood;

			// LossCode and LossDesc are null when no type of loss was picked; ProjectType is
			// stored as its int value for parceling.
			return new CreateProjectArgs
			{
				ProfileCode = profileCode,
				ProjectCode = projectCode,
				ProjectType = (int)selectedProjectType,
				LossCode = _selectedTypeOfLoss?.Code,
				LossDesc = _selectedTypeOfLoss?.UntranslatedDesc
			};
		}

		/// <summary>
		/// Loads and initializes the Types of Loss spinner with profile related values
		/// </summary>
		/// <param name="profileCode">ProfileCode to load for</param>
		private void LoadTypesOfLoss(string profileCode)
		{
			// A null or empty code disables the spinner and gives it no options and an empty
			// placeholder.
			if (string.IsNullOrEmpty(profileCode))
			{
				_typeOfLossSpinner.Enabled = false;
				_typeOfLossSpinner.SetOptions(new string[]{}, SpinnerSelectionState.HasInitialDeselectedOption, string.Empty);
			}
			else
			{
				_typeOfLossSpinner.Enabled = true;
				// Clears the old pick because its index belonged to the previous profile's list.
				_selectedTypeOfLoss = null;

				_currentTypeOfLossList = _model.GetTypesOfLossForProfile(profileCode);
				_typeOfLossSpinner.SetOptions(_currentTypeOfLossList
					.Select(tol => tol.Desc)
					.ToList(),
					SpinnerSelectionState.HasInitialDeselectedOption,
					XactSpinner.NoSelectionString);

				// Only a description restored from saved state is reapplied here, since
				// OnItemSelected drops it once the user picks a different value.
				if (!string.IsNullOrEmpty(_savedTypeOfLoss))
				{
					_typeOfLossSpinner.SetSelection(_savedTypeOfLoss);
				}
			}
		}

		/// <summary>
		/// Update the mask and input filter for the project name edittext
		/// </summary>
		/// <param name="profileCode">profileCode to sanitize project name for</param>
		private void SanitizeProjectName(string profileCode)
		{
			// With an empty code, the current filters and mask are left unchanged.
			if (string.IsNullOrEmpty(profileCode))
				return;

			// Set the input filter
			var inputFilters = InputFilterUtils.GetProjectNameInputFilters(profileCode);
			_projectNameEditText.InputFilters = inputFilters;

			// Set the mask
			var currentProjectNameMask = _model.GetMaskForProfile(profileCode);
			// For example, switching from a profile with mask A to one with mask B clears the
			// typed name; setting the first mask, or keeping the same mask, leaves the name
			// intact.
			_projectNameEditText.Mask = currentProjectNameMask;

			// Clear field if profile and mask changed
			if (!string.IsNullOrEmpty(_previousProjectNameMask) && _previousProjectNameMask != currentProjectNameMask)
				_projectNameEditText.Text = string.Empty;

			// Save current mask
			_previousProjectNameMask = currentProjectNameMask;
		}

		/// <summary>
		/// Sets the TypeOfLoss title per current profile selection 
		/// </summary>
		private void SetTypeOfLossTitle()
		{
			_typeOfLossSpinner.Title = GetSelectedProfileCode() == ContractorProfileCode
				? RS.TYPE
				: RS.TYPE_OF_LOSS;
		}

		#region Helpers

		/// <summary>
		/// Gets the profileCode of the selected profileName
		/// </summary>
		private string GetSelectedProfileCode()
		{
			// Maps the shown, translated name back to a code; callers treat a null or empty result
			// as no profile selected.
			return GetProfileCodeFromProfileName(_profileSpinner.GetSelectedItem());
		}

		/// <summary>
		/// Gets the profileCode of the provided profileName
		/// </summary>
		private string GetProfileCodeFromProfileName(string profileName)
		{
			return _profileHelper.GetSyncedProfileCodeFromName(profileName);
		}

		/// <summary>
		/// Determines if the selected project name is valid
		/// </summary>
		private bool IsSelectedProjectNameValid(string profileCode)
		{
			return ProjectModel.IsCodeValidForNewEstimate(_projectNameEditText.Text, profileCode);
		}

		/// <summary>
		/// Convenience method to reload profile data with the current profileCode
		/// </summary>
		private void OnProfileCodeChanged(string profileCode)
		{
			SanitizeProjectName(profileCode);
			LoadTypesOfLoss(profileCode);
			SetTypeOfLossTitle();
		}
		#endregion

		#region VelroFenSpinnerListener override
		public void OnItemSelected(XactSpinner view, string value, int position)
		{
			if (view == _profileSpinner)
			{
				// Use profileCode since translated profile will change
				var profileCode = GetProfileCodeFromProfileName(value);
				OnProfileCodeChanged(profileCode);
			}
			else if (view == _typeOfLossSpinner)
			{
				// The position indexes _currentTypeOfLossList directly; ?. leaves the selection
				// null when no list has been loaded yet.
				_selectedTypeOfLoss = _currentTypeOfLossList?.ElementAt(position);
				// Forgets the restored description once the user chooses something else, so a
				// later profile change does not reapply it.
				if (_savedTypeOfLoss != value)
					_savedTypeOfLoss = null;
			}
		}

		public void OnDeselected(XactSpinner view)
		{
		}
		#endregion

		#region ISaveCancelHandler
		public bool OnSaved(Bundle bundle)
		{
			var createProjectArgs = GetValidatedCreateProjectArgs();
			if (createProjectArgs == null)
				return true; // Do not dismiss

			// On success, the args go into the bundle under CreateProjectArgsKey and false is
			// returned, the opposite of the failure case above.
			bundle.PutParcelable(CreateProjectArgsKey, createProjectArgs);
			return false;
		}

		public bool OnCancelled()
		{
			// Always returns false, which by OnSaved's convention does not hold the screen open.
			return false;
		}
		#endregion
	}
}
