/*
 * Creates or edits one sublimit of a coverage: its name, single amount and aggregate amount.
 * Create packs the coverage id, sublimit id (CreateNew for a new one), names already in use,
 * read-only flag and new-coverage flag into Arguments. OnAttach takes a CoverageNavigator from the
 * host. OnViewCreated builds or looks up the SubLimitModel and sets up the controls. Save copies
 * the controls into the model, validates, and calls the model's Save. Its OnSaveComplete callback
 * then adds or updates the sublimit on the coverage and goes back to the list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.View.Menu;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using Ixrerio.Data.ProjDoc;
using Shared.Project;
using Shared.Res;
using Shared.Logging;
using EldeRex.AndroidShared.Dialogs;
using System.Linq;

namespace EldeRex.ClaimInfo.Coverages
{
    public class SublimitEditFragment : BaseEditProjectFragment,
                                        VelroFenEditTextWithButtonListener,
                                        VelroFenEditTextWithButtonFocusListener,
                                        IBackButtonListener
    {
        /// <summary>
        /// Returned by the Tag override.
        /// </summary>
        public const string FragmentTag = "EldeRex.CoverageLoss.EditSublimitFragment";
        /// <summary>
        /// Sublimit id meaning "create a new one". Title and IsNewSublimit compare against it, and
        /// SublimitFragment passes it from its add action.
        /// </summary>
        public static int CreateNew = -1;

        /// <summary>
        /// Keys for the Arguments bundle, written by Create and read throughout.
        /// </summary>
        const string CoverageIdKey = "CoverageId";
        const string SublimitIdKey = "SublimitId";
        const string UsedNamesKey = "UsedNames";
        /// <summary>
        /// Fragment tag for the name choice dialog.
        /// </summary>
        const string NameListTag = "NameList";
        const string ReadOnlyKey = "IsReadOnly";
        const string NewCoverageKey = "NewCoverage";

        XactEditTextWithButton _name;
        XactCurrencyControl _single;
        XactCurrencyControl _aggregate;
        SubLimitModel _subLimitModel;
        /// <summary>
        /// Names already taken, taken from Arguments. The current name is lowercased before lookup,
        /// so only lowercase entries can match in ValidateData.
        /// </summary>
        List<string> _usedNames;
        /// <summary>
        /// Set only for an existing sublimit, and used as its title.
        /// </summary>
        string _originalName;
        CoverageNavigator _coverageNavigator;

        public override string Title
        {
            get
            {
                // An existing sublimit shows the name it had when the screen opened, not the name
                // being edited.
                if (Arguments.GetInt(SublimitIdKey) != CreateNew)
                {
                    return _originalName;
                }
                return RS.CREATE_SUBLIMIT;
            }
        }

        public override int ContentDescriptionResId
        {
            get
            {
                return Resource.String.sublimit_detail;
            }
        }

        public override string Tag
        {
            get
            {
                return FragmentTag;
            }
        }

        bool IsNewSublimit
        {
            get
            {
                return Arguments.GetInt(SublimitIdKey) == CreateNew;
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The host must supply the navigator, or attaching throws.
            ICoverageNavigatorProvider navigatorProvider = context as ICoverageNavigatorProvider;

            if (navigatorProvider == null)
                throw new System.Exception("Host activity must implement ICoverageNavigatorProvider");

            _coverageNavigator = navigatorProvider.CoverageNavigator;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Needed so OnCreateOptionsMenu is called and the save item can appear.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.sublimit_detail, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            int coverageId = Arguments.GetInt(CoverageIdKey);

            // When the view is recreated on the same fragment instance, the model that already
            // exists is kept. Values written into it by OnSaveInstanceState or by focus loss are
            // therefore not replaced by a fresh load.
            if (_subLimitModel == null)
            {
                if (IsNewSublimit)
                {
                    // A new sublimit starts from an empty SubLimitDoc tied to the coverage id.
                    _subLimitModel = new SubLimitModel(coverageId, new SubLimitDoc(), ModelManager.CurrentProjectModel.EstimateData);
                }
                else
                {

                    // An existing sublimit is found through its coverage id and then its sublimit
                    // id.
                    CoverageModel coverageModel = ModelManager.CurrentProjectModel.Coverage.Coverages.Find(coverage => coverage.ID == coverageId);
                    int existingSubLimitId = Arguments.GetInt(SublimitIdKey);
                    _subLimitModel = coverageModel.GetSubLimitById(existingSubLimitId);
                    _originalName = _subLimitModel.Name;
                }
            }

            // ToList makes a separate list, so the removal below does not change the bundle's
            // array.
            _usedNames = Arguments.GetStringArray(UsedNamesKey).ToList();

            // Don't include this sublimit in its own list of used names!
            if (!IsNewSublimit)
                _usedNames.Remove(_subLimitModel.Name.ToLower());

            // Set again on each view creation, so a completed save always reaches OnSubLimitSaved.
            _subLimitModel.OnSaveComplete = OnSubLimitSaved;

            // Read-only disables the name text, the name picker button and both amount controls.
            var editable = !Arguments.GetBoolean(ReadOnlyKey);

            _name = view.FindViewById<XactEditTextWithButton>(Resource.Id.name);
            _name.Title = RS.NAME;
            _name.SetListener(this);
            _name.SetFocusListener(this);
            _name.TextEnabled = editable;
            _name.ButtonEnabled = editable;

            _single = view.FindViewById<XactCurrencyControl>(Resource.Id.single);
            _single.Title = RS.SINGLE;
            _single.Enabled = editable;

            _aggregate = view.FindViewById<XactCurrencyControl>(Resource.Id.aggregate);
            _aggregate.Title = RS.AGGREGATE;
            _aggregate.Enabled = editable;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.menu_save, menu);
            // Save is offered only for a new, editable sublimit. An existing one is saved through
            // the back button.
            menu.FindItem(Resource.Id.action_save).SetVisible(!Arguments.GetBoolean(ReadOnlyKey) && IsNewSublimit);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save)
            {
                Save();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Copies the control values into the model, which outlives the view, so the null check
            // in OnViewCreated keeps them.
            _subLimitModel.Name = _name.Text.Trim();
            _subLimitModel.SingleAmount = _single.CurrencyAmount;
            _subLimitModel.AggregateAmount = _aggregate.CurrencyAmount;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.SublimitDetail);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.SublimitDetail);
        }

        protected override void LoadData()
        {
            _name.Text = _subLimitModel.Name;
            _single.CurrencyAmount = _subLimitModel.SingleAmount;
            _aggregate.CurrencyAmount = _subLimitModel.AggregateAmount;
        }

        /// <summary>
        /// Left empty because all writes go through Save.
        /// </summary>
        public override void SaveData()
        {
        }

        /// <summary>
        /// A new sublimit is discarded by going straight back. An existing one goes through Save,
        /// which leaves only after validation passes and the model save completes, so invalid input
        /// keeps the user here with errors shown. Always returns true.
        /// </summary>
        public bool OnBackButton()
        {
            if (IsNewSublimit)
                ReturnToSublimit();
            else
                Save();

            return true;
        }

        public static SublimitEditFragment Create(int coverageId, int sublimitId, string[] usedSublimitNames, bool readOnly, bool isNewCoverage)
        {
            Bundle argsBundle = new Bundle();
            argsBundle.PutInt(CoverageIdKey, coverageId);
            argsBundle.PutInt(SublimitIdKey, sublimitId);
            argsBundle.PutStringArray(UsedNamesKey, usedSublimitNames);
            argsBundle.PutBoolean(ReadOnlyKey, readOnly);
            argsBundle.PutBoolean(NewCoverageKey, isNewCoverage);

            return new SublimitEditFragment
            {
                Arguments = argsBundle
            };
        }

        /// <summary>
        /// The handler unsubscribes first, so it runs for one choice only. An empty selection
        /// leaves the name as it is. A real one replaces the name and clears its error without
        /// validating again.
        /// </summary>
        private void HandleOnNameSelected(XactChoiceDialogFragment sender, int selectedIndex, string selectedValue)
        {
            sender.OnXactChoiceSelected -= HandleOnNameSelected;
            if (!string.IsNullOrEmpty(selectedValue))
            {
                _name.Text = selectedValue;
                _name.HideError();
            }
        }

        void SaveFieldsToModel()
        {
            // Trims the name, so "  Jewelry " is stored and validated as "Jewelry".
            _subLimitModel.Name = _name.Text.Trim();
            _subLimitModel.SingleAmount = _single.CurrencyAmount;
            _subLimitModel.AggregateAmount = _aggregate.CurrencyAmount;
        }

        /// <summary>
        /// Errors are cleared, and then all three checks run even after one fails, so several
        /// messages can show at once. Example: name "Jewelry" with used names ["jewelry"] shows
        /// ERROR_NAME_EXISTS.
        /// </summary>
        bool ValidateData()
        {
            bool valid = true;
            _name.HideError();
            _single.HideError();

            if (!_subLimitModel.IsNameValid)
            {
                _name.ShowError(RS.NAME_FIELD_REQUIRED);
                valid = false;
            }

            if (_usedNames.Contains(_subLimitModel.Name.ToLower()))
            {
                _name.ShowError(RS.ERROR_NAME_EXISTS);
                valid = false;
            }

            if (!_subLimitModel.IsSingleAmountValid)
            {
                _single.ShowError(RS.SINGLE_CANNOT_EXCEED_AGGREGATE);
                valid = false;
            }
            return valid;
        }

        void OnSubLimitSaved(bool saved)
        {
            // The coverage is found again by id in the current project model before the saved
            // sublimit is added to or updated on it.
            var projectModel = ModelManager.CurrentProjectModel.Coverage;
            int coverageId = Arguments.GetInt(CoverageIdKey);
            projectModel.Coverages.Find(coverage => coverage.ID == coverageId).AddOrUpdateSublimit(_subLimitModel);
            ReturnToSublimit();
        }

        /// <summary>
        /// The model is saved only after validation passes. Navigation happens later, in
        /// OnSubLimitSaved.
        /// </summary>
        void Save()
        {
            SaveFieldsToModel();
            if(ValidateData())
            {
                _subLimitModel.Save();
            }
        }

        void ReturnToSublimit()
        {
            int coverageId = Arguments.GetInt(CoverageIdKey);
            bool isNewCoverage = Arguments.GetBoolean(NewCoverageKey);

            // The same coverage id and new-coverage flag go back so the list screen opens in the
            // same context. A null navigator skips navigation.
            _coverageNavigator?.ReturnToSublimits(coverageId, isNewCoverage);
        }

        #region EditTextWithButton

        public void OnButtonClick(XactEditTextWithButton view)
        {
            // Opens a choice dialog of the name options not yet used, with index 0 passed as its
            // starting choice.
            XactChoiceDialogFragment fragment = XactChoiceDialogFragment.Create(null, GetFilteredSublimitNames(), 0);
            fragment.OnXactChoiceSelected += HandleOnNameSelected;
            fragment.Show(FragmentManager, NameListTag);
        }

        string[] GetFilteredSublimitNames()
        {
            // Each option is compared, exactly as given, against _usedNames.
            return _subLimitModel.GetNameOptions.Where(name => !_usedNames.Contains(name)).ToArray();
        }

        public void OnFocusChange(XactEditTextWithButton sender, bool hasFocus)
        {
            // Losing focus copies the fields and validates them so errors show at once. The result
            // is not used and nothing is saved here.
            if (!hasFocus)
            {
                SaveFieldsToModel();
                ValidateData();
            }
        }

        #endregion

    }
}
