/*
 * Lets the user choose whether the local or cloud project list shows projects by name or by claim
 * number. After loading the preference xml, it reads the list type from the arguments and assigns
 * the matching model through ListModel, whose setter checks the matching radio button. On pause or
 * back, the checked option is written to the model's SortCriteria.View and logged. The model is
 * then asked to update its sort preferences.
 */
using Android.OS;
using Android.Runtime;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.ProjectLists.FilterAndSort
{
	public class ProjectViewFragment : Android.Support.V7.Preferences.PreferenceFragmentCompat, IBackButtonListener
    {
        #region data members

        public const string FragmentTag = nameof(ProjectViewFragment);

		BaseProjectListModel _listModel;
        /// <summary>
        /// The setter reloads the radio selection every time, so _viewByGroup and its options must
        /// already exist when it is assigned.
        /// </summary>
        public BaseProjectListModel ListModel 
        { 
			get
            {
                return _listModel;
            }
			set
            {
                _listModel = value; LoadDataFromListModel(); 
            } 
        }

		SelectedListTypeIndex _listType;

		RadioButtonGroupPreference _viewByGroup;
        #endregion


        void InitViewReferences()
        {
            _viewByGroup = (RadioButtonGroupPreference) FindPreference("view_by_group");
        }
        void InitViewDisplays()
        {
            _viewByGroup.Title = RS.VIEW_PROJECTS_BY;
            _viewByGroup.AddPreference(RS.NAME);
            _viewByGroup.AddPreference(RS.CLAIM_NUMBER);
		}

        /// <summary>
        /// Only these two list types assign a model; any other value leaves ListModel unset and the
        /// setter is not run.
        /// </summary>
        public void InitListModel()
        {
			switch(_listType)
            {
				case SelectedListTypeIndex.CloudProjectList:
				ListModel = ModelManager.CloudProjectsListModel;
				break;
              
				case SelectedListTypeIndex.LocalList:
				ListModel = ModelManager.LocalProjectListModel;
				break;
			}
		}

        #region Implementation of Android.Support.V7.Preferences.PreferenceFragmentCompat

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            AddPreferencesFromResource(Resource.Xml.project_view_preferences);

			_listType = (SelectedListTypeIndex) Arguments.GetInt(ProjectSortActivity.ListTypeKey);

            // The references and the options are set up before InitListModel, because the
            // ListModel setter toggles one of those options.
            InitViewReferences();
            InitViewDisplays();
			InitListModel();
		}
		#endregion

		#region Life Cycle Functions

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate( savedInstanceState );
			// Keeps this fragment object across configuration changes instead of creating a new
			// one.
			RetainInstance = true;
		}

	    public override void OnPause()
		{
			base.OnPause();
			// Back also calls this through OnBackButton, so leaving by back can write and log the
			// view twice.
			SaveSortPrefsToModelManager();
		}

	    public override void OnStart()
	    {
	        base.OnStart();
	        // Log this page has been entered in navigation
	        NavigationLogger.EnteredPage(NavigationPage.SortProjects);
	    }

        public override void OnStop()
        {
            base.OnStop();
            // Log this page has been left in navigation
            NavigationLogger.LeftPage(NavigationPage.SortProjects);
        }

        #endregion

        void SaveSortPrefsToModelManager()
        {
            // Guards against a tab whose preferences were never created when the activity notifies
            // every tab on back.
            if (_viewByGroup == null || ListModel == null)
                return;

            // Any selection other than the claim number title is stored as Name.
            var claimNumSelected = (_viewByGroup?.SelectedRadioButton.Title == RS.CLAIM_NUMBER);
            ListModel.SortCriteria.View = claimNumSelected ? ProjectSortView.ClaimNumber : ProjectSortView.Name;
            ProjectLogger.AppliedProjectListView(ProjectListActivity.GetListTypeForLogging(_listType), ListModel.SortCriteria.View.ToString());
            UpdateSortInPreferences();
        }

        /// <summary>
        /// Falls back to Name when there is no model or no criteria; only a stored ClaimNumber view
        /// selects the claim number option.
        /// </summary>
        void LoadDataFromListModel()
        {
            // set some default
            string viewByText = RS.NAME;
            if (ListModel != null && ListModel.SortCriteria != null)
            { 
                // override from default
                if (ListModel.SortCriteria.View == ProjectSortView.ClaimNumber)
                    viewByText = RS.CLAIM_NUMBER;
            }
			_viewByGroup.GetRadioButtonWithTitle(viewByText)?.Toggle();
        }

		/// <summary>
		/// The cast must match the list type; if the model is of another type, nothing is updated.
		/// </summary>
		private void UpdateSortInPreferences()
		{
			switch (_listType)
			{
				case SelectedListTypeIndex.CloudProjectList:
				(_listModel as CloudProjectsListModel)?.UpdateSortPreferences();
				break;

				case SelectedListTypeIndex.LocalList:
				(_listModel as LocalProjectListModel)?.UpdateSortPreferences();
				break;
			}
		}

		/// <summary>
		/// Returns true, but the activity proceeds with back regardless of the result.
		/// </summary>
		public bool OnBackButton()
        {
            SaveSortPrefsToModelManager();
            return true;
        }
    }
}
