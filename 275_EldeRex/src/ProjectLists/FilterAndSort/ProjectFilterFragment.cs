/*
 * Shows an Android preference screen for editing a project list filter and writes the result back
 * to a filter model. OnCreatePreferences inflates the layout, looks up each preference, sets
 * titles, entries and listeners, then reads the list type from the fragment arguments and creates
 * or loads the model. While the screen is open, most choices live only in preference Values and
 * Summary strings: the change and click handlers update them, and SaveDataToFilterModel reads them
 * back into the model on pause and on back. On back, the model is turned into a filter document
 * and handed to the shared cloud or local list model. Date pickers are dialog fragments found
 * again by tag, so their save handlers are attached in OnResume and detached in OnPause.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Preferences;
using Android.Views;
using EldeRex.AndroidShared.Interfaces;
using Preference = Android.Support.V7.Preferences.Preference;
using Java.Lang;
using Core.Sys;
using Shared;
using Shared.Data;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using Shared.Util;
using System;
using System.Linq;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using Ixrerio.Data.ProjDoc;
using CurrencyUtil = Shared.Util.CurrencyUtil;

namespace EldeRex.ProjectLists.FilterAndSort
{
    public class ProjectFilterFragment : PreferenceFragmentCompat, IBackButtonListener,
        Preference.IOnPreferenceClickListener, Preference.IOnPreferenceChangeListener
    {
        public const string FragmentTag = "ProjectFilterFragment";
        private const string BeginDateDialogTag = "ProjectFilterFragment.BeginDateDialog";
        private const string EndDateDialogTag = "ProjectFilterFragment.EndDateDialog";
        /// <summary>
        /// Standard short-date pattern of the current culture. The date summaries are written with
        /// it and read back with DateTime.Parse, so the summary text is the only place the chosen
        /// dates are kept.
        /// </summary>
        const string DateToStringFormat = "d";

        private ListPreference _showUser;
        private CheckBoxPreference _showAssignments;
        private MultiSelectListPreference _projectType;
        private MultiSelectListPreference _statusFilter;
        private MultiSelectListPreference _profilesToFilter;
        private Preference _beginDate;
        private Preference _endDate;
        private Preference _removeDates;
        private PreferenceCategory _filtersCategory;
        private PreferenceCategory _filterDatesCategory;
        private PreferenceCategory _filterClaimAmountCategory;
        private EditTextPreference _minimumClaimAmount;
        private EditTextPreference _maximumClaimAmount;
        /// <summary>
        /// Backing field for Model. Every load and save goes through it; it may be a plain
        /// IFilterModel, in which case only the user choice is kept.
        /// </summary>
        private IFilterModel _filterModel;
        private SelectedListTypeIndex _listType;

        /// <summary>
        /// The keys must match those in the project_filter XML, so this has to run after
        /// AddPreferencesFromResource. A preference whose type differs from its cast throws here.
        /// </summary>
        private void InitViewReferences()
        {
            _showUser = (ListPreference)PreferenceScreen.FindPreference("filter_show_user");
            _profilesToFilter = (MultiSelectListPreference)PreferenceScreen.FindPreference("filter_profiles");
            _statusFilter = (MultiSelectListPreference)PreferenceScreen.FindPreference("filter_status");
            _showAssignments = (CheckBoxPreference)PreferenceScreen.FindPreference("filter_show_assignments");
            _beginDate = PreferenceScreen.FindPreference("filter_begin_date");
            _endDate = PreferenceScreen.FindPreference("filter_end_date");
            _removeDates = PreferenceScreen.FindPreference("filter_no_date");
            _filtersCategory = (PreferenceCategory)PreferenceScreen.FindPreference("filters_category");
            _filterDatesCategory = (PreferenceCategory)PreferenceScreen.FindPreference("filter_dates_category");

            _projectType = (MultiSelectListPreference)PreferenceScreen.FindPreference("filter_project_type");
            _filterClaimAmountCategory = (PreferenceCategory)PreferenceScreen.FindPreference("filter_claim_amount_category");
            _minimumClaimAmount = (EditTextPreference)PreferenceScreen.FindPreference("filter_min_claim_amount");
            _maximumClaimAmount = (EditTextPreference)PreferenceScreen.FindPreference("filter_max_claim_amount");
        }

        private void InitViewDisplays()
        {
            _filtersCategory.Title = RS.FILTER_VIEW_TITLE;
            _filterDatesCategory.Title = RS.DATES;

            // The same labels serve as entries and entry values, so the list's Value is the
            // visible label. SaveDataToFilterModel relies on this by comparing the summary to
            // RS.LBL_ALL_USERS. Index 0 means the current user and index 1 means all users, and
            // LoadDataFromFilterModel reads them by these indexes.
            string[] userVisibilityEntries = new[]
            {
                RS.LBL_CURRENT_USER,
                RS.LBL_ALL_USERS,
            };
            _showUser.Title = RS.LBL_USER;
            _showUser.SetEntries(userVisibilityEntries);
            _showUser.SetEntryValues(userVisibilityEntries);
            _showUser.OnPreferenceChangeListener = this;

            InitStatusFilter();
            InitProjectTypeFilter();
            InitClaimAmountSection();

            // Users without the right to view all projects keep whatever value was loaded but
            // cannot change it.
            if (!UserRightsUtil.CanViewProjectsAll)
            {
                _showUser.Enabled = false;
            }

            _showAssignments.Title = RS.LBL_ASSIGNMENTS;
            _profilesToFilter.Title = RS.PROFILES;
            // Placeholder text only; UpdateProfileFilterText replaces it with the selected profile
            // names, or hides the picker when there is nothing to choose.
            _profilesToFilter.Summary = RS.LBL_NO_PROFILES_FOR_FILTER;
            _profilesToFilter.OnPreferenceChangeListener = this;

            _beginDate.Title = RS.FROM_LABEL;
            _endDate.Title = RS.TO_LABEL;
            _beginDate.OnPreferenceClickListener = this;
            _endDate.OnPreferenceClickListener = this;

            _removeDates.Title = RS.LBL_DATE_NONE;
            _removeDates.OnPreferenceClickListener = this;
        }

        private void InitClaimAmountSection()
        {
            _filterClaimAmountCategory.Title = RS.FILTER_CLAIM_AMOUNT;

            // Both amount fields register for clicks and changes. A click loads the plain number
            // into the edit box, and a change stores the formatted currency in the summary.
            _minimumClaimAmount.Title = _minimumClaimAmount.DialogTitle = RS.FILTER_VIEW_MINIMUM;
            _minimumClaimAmount.OnPreferenceChangeListener = this;
            _minimumClaimAmount.OnPreferenceClickListener = this;
            _maximumClaimAmount.Title = _maximumClaimAmount.DialogTitle = RS.FILTER_VIEW_MAXIMUM;
            _maximumClaimAmount.OnPreferenceChangeListener = this;
            _maximumClaimAmount.OnPreferenceClickListener = this;
        }

        private void InitStatusFilter()
        {
            _statusFilter.Title = Ixrerio.Data.Res.RS.STATUS;
            _statusFilter.OnPreferenceChangeListener = this;

            // The localized status labels are both the entries and the stored values.
            // LoadStatusFromFilterModel and SaveStatusToFilterModel match these same RS constants
            // to the model's Show flags, so a status added here needs a matching line in both
            // methods.
            var availableStatuses = new[]
            {
                RS.PR_ST_CLOSED,
                RS.PR_ST_COMP,
                RS.PR_ST_PROG,
                RS.PR_ST_C_OUT,
                RS.PR_ST_NEW,
                RS.PR_ST_PEND,
                RS.PR_ST_REVIEW,
                RS.PR_ST_REASGN,
                RS.PR_ST_UP,
            };
            _statusFilter.SetEntryValues(availableStatuses);
            _statusFilter.SetEntries(availableStatuses);
        }

        private void InitProjectTypeFilter()
        {
            _projectType.Title = Ixrerio.Data.Res.RS.NEW_PROJECT_LABEL_PROJECT_TYPE;
            _projectType.OnPreferenceChangeListener = this;

            var projectTypes = new[]
            {
                RS.ESTIMATE,
                Ixrerio.Data.Res.RS.GLOBAL_FEMA_FLOOD
            };
            _projectType.SetEntryValues(projectTypes);
            _projectType.SetEntries(projectTypes);

            // The type filter is filled in but kept hidden on this screen.
            _projectType.Visible = false;
        }

        public void InitListType()
        {
            // The int argument is cast straight to SelectedListTypeIndex. It must be read before
            // the model is loaded, because the profile list offered depends on _listType.
            _listType = (SelectedListTypeIndex)Arguments.GetInt("com.fendanex.jalterel.ProjectFilterActivity.ListType");
            if (Model == null) // Model is not set externally
            {
                // Assigning through the Model setter also runs LoadDataFromFilterModel, so both
                // branches end with the screen filled from the model.
                Model = new ProjectFilterModel(_listType == SelectedListTypeIndex.LocalList
                    ? ProjectFilterType.Local
                    : ProjectFilterType.Server);
            }
            else
            {
                // A model set from outside is loaded again here, now that _listType is known and
                // the right profile codes can be offered.
                LoadDataFromFilterModel();
            }

            // For the local list, the user and status filters are hidden but still read on save,
            // so their loaded values pass through unchanged.
            if (_listType == SelectedListTypeIndex.LocalList) // Hide user and status filter
            {
                _showUser.Visible = false;
                _statusFilter.Visible = false;
            }
        }

        /// <summary>
        /// Each child preference is hidden along with its category.
        /// </summary>
        private void HideDatesSection()
        {
            _filterDatesCategory.Visible = false;
            _endDate.Visible = false;
            _beginDate.Visible = false;
            _removeDates.Visible = false;
        }

        private void HideClaimAmountSection()
        {
            _filterClaimAmountCategory.Visible = false;
            _minimumClaimAmount.Visible = false;
            _maximumClaimAmount.Visible = false;
        }

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // Order matters: references must exist before they are set up, and InitListType loads
            // values into the preferences that InitViewDisplays has just set up.
            AddPreferencesFromResource(Resource.Xml.project_filter);
            InitViewReferences();
            InitViewDisplays();
            InitListType();

            // Lets OnCreateOptionsMenu add the reset action.
            HasOptionsMenu = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance survives configuration changes, so the model and fields are
            // kept while the date dialogs are rebuilt by the FragmentManager.
            RetainInstance = true;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Refreshes the profile summary, or hides the picker, from the current model each time
            // the screen comes back.
            UpdateProfileFilterText();

            // A date dialog restored by the FragmentManager has no subscriber, so the handler is
            // attached again here by looking the dialog up by its tag.
            if (FragmentManager.FindFragmentByTag(BeginDateDialogTag)
                is ClaimInfo.Dates.DatePickerFragment
                beginDateFragment)
            {
                beginDateFragment.OnSave += OnBeginDateSave;
            }

            if (FragmentManager.FindFragmentByTag(EndDateDialogTag)
                is ClaimInfo.Dates.DatePickerFragment
                endDateFragment)
            {
                endDateFragment.OnSave += OnEndDateSave;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            // Pausing commits the on-screen choices into the model, so it already holds them even
            // if the back button is never pressed.
            SaveDataToFilterModel();

            if (FragmentManager.FindFragmentByTag(BeginDateDialogTag)
                is ClaimInfo.Dates.DatePickerFragment
                beginDateFragment)
            {
                // Detaching the handler keeps an open dialog from writing into this fragment while
                // it is paused. OnResume attaches it again.
                beginDateFragment.OnSave = null;
            }

            if (FragmentManager.FindFragmentByTag(EndDateDialogTag)
                is ClaimInfo.Dates.DatePickerFragment
                endDateFragment)
            {
                endDateFragment.OnSave = null;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.FilterProjects);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.FilterProjects);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears any items already in the menu so only the reset action is shown.
            menu.Clear();

            inflater.Inflate(Resource.Menu.reset_appbar_menu, menu);

            menu.FindItem(Resource.Id.item_reset).SetTitle(RS.RESET);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.item_reset)
            {
                ResetFilter();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The profile picker is shown only for a ProjectFilterModel with more than one profile to
        /// pick from. When shown, its Values and summary come from the model's Profiles, turned
        /// into names by ProfileHelper and joined with ", ".
        /// </summary>
        private void UpdateProfileFilterText()
        {
            if (!(_filterModel is ProjectFilterModel model) || _profilesToFilter.GetEntryValues().Length <= 1)
            {
                _profilesToFilter.Visible = false;

                return;
            }

            var profileHelper = new ProfileHelper(Preferences.Instance, Shared.Data.GlobalXm8StateWrapper.Xm8State);
            var profileCodes = model.Profiles;
            var translatedProfileNames = profileHelper.GetTranslatedProfileNames(profileCodes);

            _profilesToFilter.Values = profileCodes;
            _profilesToFilter.Summary = string.Join(", ", translatedProfileNames);
        }

        private void LoadDataFromFilterModel()
        {
            // Only a ProjectFilterModel carries profiles, statuses, amounts and dates. Any other
            // IFilterModel loads just the user choice at the end.
            var projectFilterModel = _filterModel as ProjectFilterModel;

            if (projectFilterModel != null)
            {
                var profileHelper = new ProfileHelper(Preferences.Instance, Shared.Data.GlobalXm8StateWrapper.Xm8State);
                // Pairs each profile code for this list type with its translated name, sorted by
                // name. The query runs once for each ToArray below, so the name and code arrays
                // line up by index as long as it gives the same sequence both times.
                var profileCodeToTranslations = from profileCode in profileHelper.GetProfileCodesForList(_listType)
                    let profileCodeTranslation = profileHelper.GetTranslatedProfileName(profileCode)
                    select new
                    {
                        ProfileCode = profileCode,
                        Name = profileCodeTranslation
                    };
                profileCodeToTranslations = profileCodeToTranslations.OrderBy(codeAndName => codeAndName.Name);

                _profilesToFilter.SetEntries(profileCodeToTranslations
                    .Select(codeAndName => codeAndName.Name).ToArray());

                _profilesToFilter.SetEntryValues(profileCodeToTranslations
                    .Select(codeAndName => codeAndName.ProfileCode).ToArray());

                UpdateProfileFilterText();

                // The checkbox is the inverse of ShowEstimates: checked means estimates are
                // hidden.
                _showAssignments.Checked = !projectFilterModel.ShowEstimates;

                LoadStatusFromFilterModel(projectFilterModel);

                LoadClaimAmountFromFilterModel(projectFilterModel);

                // A date is written only when the model has one, so an empty model date leaves the
                // old summary in place. ResetFilter clears the dates first for this reason.
                if (!projectFilterModel.FromDate.IsEmpty)
                {
                    _beginDate.Summary = projectFilterModel.FromDate.ToString(DateToStringFormat);
                }

                if (!projectFilterModel.ToDate.IsEmpty)
                {
                    _endDate.Summary = projectFilterModel.ToDate.ToString(DateToStringFormat);
                }
            }

            // Picks the label by index from the entries set in InitViewDisplays. For example,
            // ShowAllUsers true gives entry 1, RS.LBL_ALL_USERS, as both the value and the
            // summary.
            var userValue = _filterModel.ShowAllUsers ? _showUser.GetEntries()[1] : _showUser.GetEntries()[0];
            _showUser.Value = userValue;
            _showUser.Summary = userValue;
        }

        /// <summary>
        /// Builds the selected status labels from the model flags. For example, with only
        /// ShowInProgress and ShowNew set, Values becomes {PR_ST_PROG, PR_ST_NEW}, and the summary
        /// joins those two labels with ", ".
        /// </summary>
        private void LoadStatusFromFilterModel(ProjectFilterModel model)
        {
            var statuses = new List<string>();

            if (model.ShowInProgress)
            {
                statuses.Add(RS.PR_ST_PROG);
            }
            if (model.ShowCheckedOut)
            {
                statuses.Add(RS.PR_ST_C_OUT);
            }
            if (model.ShowCompleted)
            {
                statuses.Add(RS.PR_ST_COMP);
            }
            if (model.ShowPending)
            {
                statuses.Add(RS.PR_ST_PEND);
            }
            if (model.ShowClosed)
            {
                statuses.Add(RS.PR_ST_CLOSED);
            }
            if (model.ShowUploaded)
            {
                statuses.Add(RS.PR_ST_UP);
            }
            if (model.ShowReassigned)
            {
                statuses.Add(RS.PR_ST_REASGN);
            }
            if (model.ShowNew)
            {
                statuses.Add(RS.PR_ST_NEW);
            }
            if (model.ShowReview)
            {
                statuses.Add(RS.PR_ST_REVIEW);
            }

            _statusFilter.Values = statuses;
            _statusFilter.Summary = string.Join(", ", statuses);
        }

        /// <summary>
        /// When the stored all-unchecked flag is set, no type is shown as selected, even though the
        /// model then has both flags true, as SaveProjectTypeToFilterModel sets them.
        /// </summary>
        private void LoadProjectTypeFilters(ProjectFilterModel model)
        {
            bool allUnchecked = Preferences.Instance.ProjectTypeFilterAllUnchecked;

            var projectTypes = new List<string>();

            if (model.ShowEstimates && !allUnchecked)
            {
                projectTypes.Add(RS.ESTIMATE);
            }
            if (model.ShowFemaFloods && !allUnchecked)
            {
                projectTypes.Add(Ixrerio.Data.Res.RS.GLOBAL_FEMA_FLOOD);
            }

            _projectType.Values = projectTypes;
            _projectType.Summary = string.Join(", ", projectTypes);
        }

        private void SaveDataToFilterModel()
        {
            var filterModel = _filterModel as ProjectFilterModel;
            // Works out the list type label used by the two log calls below.
            var projectListType = ProjectListActivity.GetListTypeForLogging(_listType);

            // Reads the user choice from the summary, which OnPreferenceChange sets to the chosen
            // label.
            _filterModel.ShowAllUsers = _showUser.Summary == RS.LBL_ALL_USERS;

            if (filterModel != null)
            {
                // Status, amounts and dates are read back from the preferences; the profiles were
                // already written to the model when they were chosen.
                filterModel.ShowEstimates = !_showAssignments.Checked;
                filterModel.FromDate = GetDate(_beginDate);
                filterModel.ToDate = GetDate(_endDate);

                SaveStatusToFilterModel(filterModel);

                SaveClaimAmountToFilterModel(filterModel);

                // Logs the filter that was applied, including the inverted assignments flag.
                ProjectLogger.AppliedProjectListFilter(
                    projectListType,
                    _filterModel.ShowAllUsers,
                    !filterModel.ShowEstimates,
                    filterModel.ShowCompleted,
                    filterModel.ShowInProgress,
                    filterModel.ShowCheckedOut,
                    filterModel.ShowUploaded,
                    filterModel.ShowPending,
                    filterModel.ShowClosed,
                    filterModel.ShowReview);
            }
            else
            {
                ProjectLogger.AppliedProjectListFilter(
                    projectListType,
                    _filterModel.ShowAllUsers);
            }
        }

        /// <summary>
        /// Clears the amount and date summaries before reloading, because LoadDataFromFilterModel
        /// writes them only for non-null amounts and non-empty dates, and would otherwise leave the
        /// old text in place.
        /// </summary>
        private void ResetFilter()
        {
            if (_filterModel is ProjectFilterModel filterModel)
            {
                filterModel.ResetFilter();
                // Sets the stored project type flag to all unchecked as part of the reset.
                Preferences.Instance.ProjectTypeFilterAllUnchecked = true;
                _minimumClaimAmount.Summary = string.Empty;
                _maximumClaimAmount.Summary = string.Empty;
                ClearDates();
            }
            LoadDataFromFilterModel();
        }

        private void SaveStatusToFilterModel(ProjectFilterModel filterModel)
        {
            // Each Show flag becomes true only if its exact status label is among the selected
            // values. A label not in the list sets nothing.
            var statuses = _statusFilter.Values;
            filterModel.ShowInProgress = statuses.Contains(RS.PR_ST_PROG);
            filterModel.ShowCheckedOut = statuses.Contains(RS.PR_ST_C_OUT);
            filterModel.ShowClosed = statuses.Contains(RS.PR_ST_CLOSED);
            filterModel.ShowCompleted = statuses.Contains(RS.PR_ST_COMP);
            filterModel.ShowNew = statuses.Contains(RS.PR_ST_NEW);
            filterModel.ShowPending = statuses.Contains(RS.PR_ST_PEND);
            filterModel.ShowUploaded = statuses.Contains(RS.PR_ST_UP);
            filterModel.ShowReview = statuses.Contains(RS.PR_ST_REVIEW);
            filterModel.ShowReassigned = statuses.Contains(RS.PR_ST_REASGN);
        }

        /// <summary>
        /// Turns the type selection into model flags. Selecting nothing means show all types: with
        /// no boxes checked, allUnchecked is true and both flags become true, and the preference
        /// remembers that nothing was checked. With only ESTIMATE checked, ShowEstimates is true
        /// and ShowFemaFloods is false.
        /// </summary>
        private void SaveProjectTypeToFilterModel(ProjectFilterModel filterModel)
        {
            var types = _projectType.Values;
            bool showEstimates = types.Contains(RS.ESTIMATE);
            bool showFemaFloods = types.Contains(Ixrerio.Data.Res.RS.GLOBAL_FEMA_FLOOD);

            bool allUnchecked = !(showEstimates || showFemaFloods);

            Preferences.Instance.ProjectTypeFilterAllUnchecked = allUnchecked;
            filterModel.ShowEstimates = allUnchecked | showEstimates;
            filterModel.ShowFemaFloods = allUnchecked | showFemaFloods;

            filterModel.TurnOffUnsupportedFiltersForMobile();
        }

        /// <summary>
        /// Setting the model reloads every preference from it straight away, so the preference
        /// references must already exist when it is set.
        /// </summary>
        public IFilterModel Model
        {
            get => _filterModel;
            set
            {
                _filterModel = value;
                LoadDataFromFilterModel();
            }
        }

        public bool OnBackButton()
        {
            // Saves first so the filter document is built from the current screen. Only the local
            // and cloud lists get a document; other list types just keep the updated model.
            ProjFilterDoc filterDoc = null;
            SaveDataToFilterModel();
            if (_listType == SelectedListTypeIndex.LocalList || _listType == SelectedListTypeIndex.CloudProjectList)
            {
                (Model as ProjectFilterModel)?.SaveFilterDoc(out filterDoc);
                if (filterDoc != null)
                {
                    switch (_listType)
                    {
                        case SelectedListTypeIndex.CloudProjectList:
                            // The cloud list gets the document on both its list model and its
                            // filter model, which is marked dirty. The local list applies the
                            // filter directly.
                            AndroidShared.ModelManager.CloudProjectsListModel.ProjFilter = filterDoc;
                            var model = AndroidShared.ModelManager.CloudProjectFilterModel;
                            model.FilterDoc = filterDoc;
                            model.IsDirty = true;
                            break;
                        case SelectedListTypeIndex.LocalList:
                            AndroidShared.ModelManager.LocalProjectListModel.ApplyFilter(filterDoc);
                            break;
                    }
                }
            }

            // Returns true on every path, after the filter has been handed on.
            return true;
        }

        /// <summary>
        /// Unlike statuses, which wait for the save, profile choices go into the model as soon as
        /// they change, and the summary is rebuilt from it.
        /// </summary>
        public void OnProfileSelectionChanged(IEnumerable<string> selections)
        {
            if (_filterModel is ProjectFilterModel model)
            {
                model.Profiles = selections.ToArray();

                UpdateProfileFilterText();
            }
        }

        private void OnBeginDateSave(XWDateTime xwdt)
        {
            SetDate(_beginDate, xwdt);
        }

        private void OnEndDateSave(XWDateTime xwdt)
        {
            SetDate(_endDate, xwdt);
        }

        /// <summary>
        /// Stores the picked date as short-date text in the summary. GetDate parses it back, so
        /// both depend on the same culture.
        /// </summary>
        private void SetDate(Preference datePref, XWDateTime xwdt)
        {
            datePref.Summary = xwdt.Date.ToString(DateToStringFormat);
        }

        private XWDateTime GetDate(Preference datePref)
        {
            // An empty summary means no date and gives a default XWDateTime. Any other text is
            // parsed with DateTime.Parse in the current culture.
            var dateText = datePref.Summary;

            if (string.IsNullOrEmpty(dateText))
            {
                return new XWDateTime();
            }

            return new XWDateTime(DateTime.Parse(dateText), SaveFormat.DateTime);
        }

        private void ShowDatePickerDialog(Preference preference)
        {
            // The picker opens on today when no date is set, otherwise on the date in the summary.
            var currentDate = string.IsNullOrEmpty(preference.Summary)
                    ? new XWDateTime(DateTime.Now, SaveFormat.DateTime)
                    : GetDate(preference);

            var datePicker = ClaimInfo.Dates.DatePickerFragment.Create(currentDate);

            string datePickerTag;

            // Any preference other than _beginDate is treated as the end date. The tag lets
            // OnResume and OnPause find this dialog again.
            if (preference == _beginDate)
            {
                datePicker.OnSave += OnBeginDateSave;
                datePickerTag = BeginDateDialogTag;
            }
            else
            {
                datePicker.OnSave += OnEndDateSave;
                datePickerTag = EndDateDialogTag;
            }

            datePicker.Show(FragmentManager, datePickerTag);
        }

        private void ClearDates()
        {
            _beginDate.Summary = string.Empty;
            _endDate.Summary = string.Empty;
        }

        /// <summary>
        /// Null or empty text is returned unchanged. Other text is parsed by CurrencyUtil,
        /// truncated to a whole number and shown as rounded currency. For example, "1500.75"
        /// becomes 1500 before formatting, and anything that comes out as 0 becomes an empty
        /// string.
        /// </summary>
        private string GetFormattedClaimAmount(string unformattedClaimAmount)
        {
            string formattedClaimAmount;

            if (string.IsNullOrEmpty(unformattedClaimAmount))
            {
                formattedClaimAmount = unformattedClaimAmount;
            }
            else
            {
                var dblClaimAmount = (long)CurrencyUtil.DoubleValueOf(unformattedClaimAmount);

                formattedClaimAmount = dblClaimAmount == 0
                    ? string.Empty
                    : CurrencyUtil.GetRoundedFormattedCurrency(dblClaimAmount);
            }
            return formattedClaimAmount;
        }

        /// <summary>
        /// Does the reverse of GetFormattedClaimAmount for the edit box: the currency summary
        /// becomes plain digits, for example 1500 gives "1500", and zero gives an empty string.
        /// </summary>
        private string GetUnformattedClaimAmount(string formattedClaimAmount)
        {
            var dblClaimAmount = (long)CurrencyUtil.DoubleValueOf(formattedClaimAmount);

            return dblClaimAmount == 0
                ? string.Empty
                : dblClaimAmount.ToString();
        }

        private void SaveClaimAmountToFilterModel(ProjectFilterModel filterModel)
        {
            // The amounts are read from the formatted summaries and truncated to whole numbers,
            // and the raw summary text is logged.
            filterModel.MinTotal = (long)CurrencyUtil.DoubleValueOf(_minimumClaimAmount.Summary);
            filterModel.MaxTotal = (long)CurrencyUtil.DoubleValueOf(_maximumClaimAmount.Summary);

            ProjectLogger.AppliedProjectListClaimAmountFilter(
                ProjectListActivity.GetListTypeForLogging(_listType),
                _minimumClaimAmount.Summary, _maximumClaimAmount.Summary);
        }

        private void LoadClaimAmountFromFilterModel(ProjectFilterModel filterModel)
        {
            // An amount is written only when the model has one, so a null total leaves the summary
            // as it was.
            if (filterModel.MinTotal != null)
            {
                _minimumClaimAmount.Summary = GetFormattedClaimAmount(filterModel.MinTotal.ToString());
            }
            if (filterModel.MaxTotal != null)
            {
                _maximumClaimAmount.Summary = GetFormattedClaimAmount(filterModel.MaxTotal.ToString());
            }
        }

        public bool OnPreferenceClick(Preference preference)
        {
            if (preference == _removeDates)
            {
                ClearDates();
            }
            else if (preference == _beginDate || preference == _endDate)
            {
                ShowDatePickerDialog(preference);
            }
            else if (preference == _minimumClaimAmount || preference == _maximumClaimAmount)
            {
                // Before the amount is edited, the dialog text is set to the plain number taken
                // from the current summary.
                if (preference is EditTextPreference claimAmount)
                {
                    claimAmount.Text = GetUnformattedClaimAmount(claimAmount.Summary);
                }
            }
            return true;
        }

        /// <summary>
        /// Returning true lets each preference store the new value. Status and type changes only
        /// refresh the summary here; the model gets them on save.
        /// </summary>
        public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
        {
            if (preference == _profilesToFilter)
            {
                var profileValues = GetMultiSelectPreferenceSelections(newValue);

                OnProfileSelectionChanged(profileValues);
            }
            else if (preference == _statusFilter)
            {
                var values = GetMultiSelectPreferenceSelections(newValue);

                preference.Summary = string.Join(", ", values);
            }
            else if (preference == _showUser)
            {
                // This summary is what SaveDataToFilterModel compares with RS.LBL_ALL_USERS.
                preference.Summary = newValue.ToString();
            }
            else if (preference == _projectType)
            {
                var values = GetMultiSelectPreferenceSelections(newValue);

                preference.Summary = string.Join(", ", values);
            }
            else if (preference == _minimumClaimAmount || preference == _maximumClaimAmount)
            {
                preference.Summary = GetFormattedClaimAmount(newValue.ToString());
            }

            return true;
        }

        /// <summary>
        /// A MultiSelectListPreference passes its new value as a Java set of strings. It is copied
        /// into a .NET list so it can be joined or matched.
        /// </summary>
        private IEnumerable<string> GetMultiSelectPreferenceSelections(Java.Lang.Object values)
        {
            var javaSet = values.JavaCast<JavaSet>();
            var dotNetSet = new List<string>();

            foreach (var value in javaSet)
            {
                dotNetSet.Add(value.ToString());
            }

            return dotNetSet;
        }
    }
}
