/*
 * Lets the user choose the sort property, the sort direction and grouping for the local or cloud
 * project list on a preference screen. OnCreatePreferences reads the list type from the arguments,
 * picks the matching list model and adds the radio options. It then loads the model's current
 * criteria into the controls with their listeners detached. Selection changes only adjust the
 * other controls and record whether the user has touched grouping or sort order. The model's
 * SortCriteria is written only on pause and on back, which also logs the sort and asks the model
 * to update its sort preferences. The two "modified" flags survive recreation through the
 * saved-instance bundle.
 */
using System;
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

    public class ProjectSortFragment : Android.Support.V7.Preferences.PreferenceFragmentCompat, IBackButtonListener, RadioButtonGroupPreference.IOnRadioButtonGroupChangedListener,
        Android.Support.V7.Preferences.Preference.IOnPreferenceChangeListener
	{
		public const string FragmentTag = nameof(ProjectSortFragment);

        /// <summary>
        /// Bundle keys for the two flags below, prefixed with the fragment tag.
        /// </summary>
        private const string UserModifiedGroupingKey = FragmentTag + ".UserModifiedGrouping";
        private const string UserModifiedSortOrderKey = FragmentTag + ".UserModifiedSortOrder";

        private RadioButtonGroupPreference _sortByGroup;
		private RadioButtonGroupPreference _sortOrderGroup;
		private Android.Support.V7.Preferences.SwitchPreferenceCompat _groupSwitch;

		private BaseProjectListModel _listModel;
		private SelectedListTypeIndex _listType;

        /// <summary>
        /// Set once the user flips the group switch. From then on, choosing a groupable property no
        /// longer forces the switch on.
        /// </summary>
        private bool _userModifiedGrouping;
        /// <summary>
        /// Set once the user checks a sort direction. From then on, choosing a groupable property
        /// no longer forces Descending.
        /// </summary>
        private bool _userModifiedSortOrder;

        void InitViewReferences()
		{
			// These keys must match the preference xml loaded in OnCreatePreferences. A preference
			// of another type would make the cast throw.
			_sortByGroup = (RadioButtonGroupPreference)this.PreferenceScreen.FindPreference("sort_by_group");
			_sortOrderGroup = (RadioButtonGroupPreference)this.PreferenceScreen.FindPreference("sort_order_group");
			_groupSwitch = (Android.Support.V7.Preferences.SwitchPreferenceCompat)this.PreferenceScreen.FindPreference("sort_group");
		}
		void InitViewDisplays()
		{
			_sortByGroup.Title = Shared.Res.RS.SORT_PROJECTS_BY;
			_sortByGroup.AddPreference(RS.LBL_SORT_BY_PROJECT_NAME);
			_sortByGroup.AddPreference(RS.LBL_SORT_BY_INSURED_LAST_NAME);
			_sortByGroup.AddPreference(RS.LBL_SORT_BY_CLAIM_NUMBER);
            _sortByGroup.AddPreference(RS.SORT_VIEW_DATE_CREATED);
			_sortByGroup.AddPreference(RS.SORT_VIEW_DATE_MODIFIED);
		    // The appointment date option is offered only for the local list.
		    if (_listType == SelectedListTypeIndex.LocalList)
                _sortByGroup.AddPreference(RS.LBL_SORT_BY_APPOINTMENT_DATE);
			_sortByGroup.RadioButtonGroupChangedListener = this;		// to display checkmark before selected radio button, and uncheck others 

			_sortOrderGroup.Title = RS.SORT_VIEW_SORT_ORDER;
			_sortOrderGroup.AddPreference(RS.ASCENDING);
			_sortOrderGroup.AddPreference(RS.DESCENDING);
			_sortOrderGroup.RadioButtonGroupChangedListener = this;     // to display checkmark before selected radio button, and uncheck others

			_groupSwitch.Title = RS.SORT_VIEW_GROUP;
			_groupSwitch.OnPreferenceChangeListener = this;       // to run its code depending on if checked or unchecked
		}

        void InitListModel()
        {
			// Only these two list types map to a model; any other value leaves _listModel unset.
			switch (_listType)
			{
				case SelectedListTypeIndex.CloudProjectList:
				_listModel = ModelManager.CloudProjectsListModel;
				break;

				case SelectedListTypeIndex.LocalList:
                _listModel = ModelManager.LocalProjectListModel;
				break;
			}
		}

        #region Implementation of Android.Support.V7.Preferences.PreferenceFragmentCompat

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
		{
			// The xml has to be loaded first, because InitViewReferences looks up preferences in
			// it.
			AddPreferencesFromResource(Resource.Xml.project_sort_preferences);

			_listType = (SelectedListTypeIndex)Arguments.GetInt(ProjectSortActivity.ListTypeKey);

            // Order matters: the model and the view references must both exist before
            // LoadDataFromListModel reads the one into the other. The flags are restored last, and
            // the loading step does not consult them.
            InitListModel();
			InitViewReferences();
			InitViewDisplays();
			LoadDataFromListModel();

            RestoreFromSavedInstanceState(savedInstanceState);
		}

        #endregion

        #region Life Cycle Functions

        public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Keeps this fragment object across configuration changes instead of creating a new
			// one, so its fields carry over.
			RetainInstance = true;
		}
		public override void OnPause()
		{
			base.OnPause();

            // Back also calls this through OnBackButton, so leaving by back can write the same
            // criteria and log the sort twice.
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

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean(UserModifiedGroupingKey, _userModifiedGrouping);
            outState.PutBoolean(UserModifiedSortOrderKey, _userModifiedSortOrder);
        }
        #endregion

        void SaveSortPrefsToModelManager()
        {
            // The activity notifies every tab on back, including one whose preferences were never
            // created. In that case the controls are still null and there is nothing to save.
            if (_sortByGroup == null || _sortOrderGroup == null || _listModel == null)
                return;

            // If no button is selected the title is null. The mapping methods then fall back to
            // InsuredNameOrProjectCode and Ascending.
            _listModel.SortCriteria.PropertyNameToSortOn = (DisplayNameToSortProperty(_sortByGroup.SelectedRadioButton?.Title));
            _listModel.SortCriteria.Direction = (DisplayNameToSortDirection(_sortOrderGroup.SelectedRadioButton?.Title));
            // For the cloud list, the field and direction are also persisted to
            // Preferences.Instance. The field is read from SortCriteria after the property name
            // was set above.
            if (_listModel is CloudProjectsListModel cpModel)
            {
                var preferences = Preferences.Instance;
                preferences.CloudProjectListOrderBy = (int) cpModel.SortCriteria.ProjectFieldToSortOn;
                preferences.CloudProjectListSortOrderIsAscending = _listModel.SortCriteria.Direction == SortDirection.Ascending;
            }
            _listModel.SortCriteria.GroupingIsOn = _groupSwitch.Checked;
            ProjectLogger.AppliedProjectListSort(ProjectListActivity.GetListTypeForLogging(_listType), _listModel.SortCriteria.Direction == SortDirection.Ascending, _listModel.SortCriteria.PropertyNameToSortOn, string.Empty);

            // Runs after every criteria field is written, so the model sees the complete new sort.
            UpdateSortInPreferences();
        }

        void LoadDataFromListModel()
        {
            // Maps model to title to radio button. An unrecognised property name shows as the
            // project name option.
            string sortPropDisplayName = SortPropertyToDisplayName(_listModel.SortCriteria.PropertyNameToSortOn);
            var rbToCheck = _sortByGroup.GetRadioButtonWithTitle(sortPropDisplayName);

            // Without detaching, this programmatic check would run OnRadioButtonGroupChanged. That
            // handler can force grouping on and Descending, overriding the model's stored values.
            _sortByGroup.RadioButtonGroupChangedListener = null;     // tell group we wish to programmatically check this radio button
            rbToCheck?.Toggle();
            _sortByGroup.RadioButtonGroupChangedListener = this;     // restore listener

            string sortDirDisplayName = SortDirectionToDisplayName(_listModel.SortCriteria.Direction);
            rbToCheck = _sortOrderGroup.GetRadioButtonWithTitle(sortDirDisplayName);

            _sortOrderGroup.RadioButtonGroupChangedListener = null;      // tell group we wish to programmatically check this radio button
            rbToCheck?.Toggle();
            _sortOrderGroup.RadioButtonGroupChangedListener = this;      // restore listener

            _groupSwitch.OnPreferenceChangeListener = null;  // don't want it to fire while setting up the switch
			// Grouping is only offered when the stored criteria say it is possible.
			_groupSwitch.Enabled = _listModel.SortCriteria.CanGroup; // enable if grouping possible
            _groupSwitch.Checked = _listModel.SortCriteria.GroupingIsOn;
            _groupSwitch.OnPreferenceChangeListener = this;        // restore listener
        }

        /// <summary>
        /// Maps each of the six option titles to a model property name; for example, the date
        /// created title gives CreationDate. Any other title, including null, gives
        /// InsuredNameOrProjectCode.
        /// </summary>
        string DisplayNameToSortProperty(string displayName)
        {
            if (displayName == RS.LBL_SORT_BY_PROJECT_NAME)
                return "InsuredNameOrProjectCode";
            if (displayName == RS.LBL_SORT_BY_INSURED_LAST_NAME)
                return "InsuredName";
            if (displayName == RS.LBL_SORT_BY_CLAIM_NUMBER)
                return "ClaimNumber";
            if (displayName == RS.SORT_VIEW_DATE_CREATED)
                return "CreationDate";
            if (displayName == RS.SORT_VIEW_DATE_MODIFIED)
                return "ProjectLastModified";
            if (displayName == RS.LBL_SORT_BY_APPOINTMENT_DATE)
                return "AppointmentDate";
            
            return "InsuredNameOrProjectCode";
        }

        /// <summary>
        /// Inverse of DisplayNameToSortProperty. An unknown property maps to the project name
        /// title, so a round trip always lands on an existing option.
        /// </summary>
        string SortPropertyToDisplayName(string selectedProperty)
        {
            switch (selectedProperty)
            {
                case "InsuredNameOrProjectCode":
                    return RS.LBL_SORT_BY_PROJECT_NAME;

                case "InsuredName":
                    return RS.LBL_SORT_BY_INSURED_LAST_NAME;

                case "ClaimNumber":
                    return RS.LBL_SORT_BY_CLAIM_NUMBER;

                case "CreationDate":
                    return RS.SORT_VIEW_DATE_CREATED;

                case "ProjectLastModified":
                    return RS.SORT_VIEW_DATE_MODIFIED;

                case "AppointmentDate":
                    return RS.LBL_SORT_BY_APPOINTMENT_DATE;

                default:
                    return RS.LBL_SORT_BY_PROJECT_NAME;
            }
        }

        /// <summary>
        /// Only the exact Descending title yields Descending; null or any other text yields
        /// Ascending.
        /// </summary>
        SortDirection DisplayNameToSortDirection(string selected)
        {
            return (selected == RS.DESCENDING)
                ? SortDirection.Descending
                : SortDirection.Ascending;
        }

        string SortDirectionToDisplayName(SortDirection direction)
        {
            return (direction == SortDirection.Descending)
                ? RS.DESCENDING
                : RS.ASCENDING;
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
        /// With no saved state, the flags keep their current values: false on a new instance, or
        /// the carried-over values on a retained one.
        /// </summary>
        void RestoreFromSavedInstanceState(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                _userModifiedGrouping = savedInstanceState.GetBoolean(UserModifiedGroupingKey);
                _userModifiedSortOrder = savedInstanceState.GetBoolean(UserModifiedSortOrderKey);
            }
        }

        #region Implementation of IBackButtonListener
        public bool OnBackButton()
        {
            SaveSortPrefsToModelManager();
            return true;
        }
        #endregion

        #region Implementation of IOnRadioButtonGroupChangedListener
        /// <summary>
        /// Choosing a property builds a throwaway criteria object just to ask whether that property
        /// can group. For example, if the user picks a groupable property before touching the
        /// switch or the direction, the switch turns on and Descending is checked. After the user
        /// flips the switch, later picks leave it as it is. Sort-by changes themselves never set a
        /// modified flag.
        /// </summary>
        public void OnRadioButtonGroupChanged(RadioButtonGroupPreference rbGroupPref, RadioButtonPreference rbPref)
        {
            if (rbGroupPref == _sortByGroup)
            {
                var criteria = new ProjectSortCriteria
                {
                    PropertyNameToSortOn = (DisplayNameToSortProperty(rbPref.Title))
                };

                // The switch is enabled only while the chosen button is checked and its property
                // supports grouping.
                _groupSwitch.Enabled = (rbPref.Checked && criteria.CanGroup);
                if (criteria.CanGroup)
                {
                    if (!_userModifiedGrouping)
                    {
                        // The listener is detached so this automatic change does not count as a
                        // user edit in OnPreferenceChange.
                        _groupSwitch.OnPreferenceChangeListener = null;
                        _groupSwitch.Checked = true;
                        _groupSwitch.OnPreferenceChangeListener = this;
                    }

                    if (!_userModifiedSortOrder)
                    {
                        // The listener is detached so checking Descending here does not set
                        // _userModifiedSortOrder.
                        _sortOrderGroup.RadioButtonGroupChangedListener = null;
                        _sortOrderGroup.GetRadioButtonWithTitle(RS.DESCENDING).Checked = true;
                        _sortOrderGroup.RadioButtonGroupChangedListener = this;
                    }
                }
            }
            else if (rbPref.Checked)
            {
                // Only a checked button in the sort order group marks the direction as chosen by
                // the user.
                if (rbGroupPref == _sortOrderGroup)
                {
                    _userModifiedSortOrder = true;
                }
            }
        }
        #endregion

        #region Implementation of Android.Support.V7.Preferences.Preference.IOnPreferenceChangeListener

        /// <summary>
        /// Any change to the group switch marks grouping as user-set. Returning true lets the new
        /// value take effect.
        /// </summary>
        public bool OnPreferenceChange(Android.Support.V7.Preferences.Preference preference, Java.Lang.Object newValue)
        {
            if (preference == _groupSwitch)
            {
                _userModifiedGrouping = true;
            }
            return true;
        }

        #endregion
    }
}
