/*
 * Exposes a PricingPreferencesModel to data binding. Most properties read and write straight
 * through to the model and raise a change notification. A few setters also change other state:
 * they clear the price list and tax jurisdiction, rebuild the jurisdiction list when the price
 * list changes, or reset the activity index. The constructor points the model's RefreshAll
 * callback at this presenter, builds the relay commands, fills the activity list and lookup
 * dictionaries, picks the starting activity index and builds the fees presenter. Cleanup clears
 * that callback again. Each Show command builds a dialog view model, hooks its close or selection
 * event, and raises the matching Open event; the chosen values come back through the PriceList,
 * PriceListFilter and TaxJurisdiction setters.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using static Ixrerio.MP.ControlCenter.Model.Preferences.PricingPreferencesModel;
using LCMChoice = Ixrerio.Data.LCMChoice;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public class PricingPreferencesPresenter : PreferencesPresenterParentBase<PricingPreferencesChanged>
    {
        #region Fields

        /// <summary>
        /// Marker value stored in PossiblePriceListFilters against a key made of several filter
        /// names joined by commas; ShowPriceListFilter compares against it to tell such combined
        /// entries from single filter names.
        /// </summary>
        static readonly string _multString = PreferencesModelBase<Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences.ProjectPreferencesChanged>.MultString;
        /// <summary>
        /// Starts true, so each Enable property depends only on its own condition until input is
        /// switched off.
        /// </summary>
        private bool _enableInputControls = true;
        private int? _selectedIndex;
        private Dictionary<string, string> _possiblePriceListFilters;
        private Dictionary<string, string> _possiblePriceLists;
        // [1.19.0.1] - Added to store the possible tax jurisdictions
        private Dictionary<string, string> _possibleTaxJurisdictions;
        // 1.19.0.0 - Added a field that will contain a list of price list profiles.
        private List<string> _priceListProfiles;
        #endregion

        #region Events

        /// <summary>
        /// Raised by ShowPriceListFilter with a freshly built presenter; with no handler attached,
        /// no dialog is opened.
        /// </summary>
        public event Action<PriceListFilterSLPresenter> OpenPriceListFilterSl;

        /// <summary>
        /// Raised by ShowPriceList with a new view model; the PriceListSelected subscription only
        /// lasts for the duration of this event's handlers.
        /// </summary>
        public event Action<SelectPriceListViewModel> OpenPriceListSl;

        /// <summary>
        /// Raised by ShowTaxJurisdiction; the view model's close handler writes the chosen
        /// jurisdiction back.
        /// </summary>
        public event Action<TaxJurisdictionViewModel> OpenTaxJurisdiction;
        #endregion

        #region Properties

        /// <summary>
        /// Each of the three Enable properties ANDs in this flag, so all of them are re-announced
        /// when it changes.
        /// </summary>
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set
            {
                _enableInputControls = value;
                OnChange(nameof(EnableInputControls));
                OnChange(nameof(EnableActivitySelection));
                OnChange(nameof(EnablePriceListSelection));
                OnChange(nameof(EnableTaxJurisdiction));
            }
        }

        private PricingPreferencesModel PricingModel
        {
            get { return _model as PricingPreferencesModel; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<LegalActivity> ActivityChoices { get; private set; }

        /// <summary>
        /// Unchecking clears the price list through PLKeyObj and empties the tax jurisdiction.
        /// EnablePriceListSelection is re-raised because it reads this flag.
        /// </summary>
        public bool HasDefaultPriceList
        {
            get { return PricingModel.HasDefaultPriceList; }
            set
            {
                PricingModel.HasDefaultPriceList = value;
                if (!value)
                {
                    PLKeyObj = null;
                    TaxJurisdiction = string.Empty;
                }

                OnChange();
                OnChange(nameof(EnablePriceListSelection));
            }
        }

        /// <summary>
        /// The setter returns early on an unchanged value, but if both values are empty it still
        /// clears TaxJurisdiction, so choosing no price list again keeps the jurisdiction empty. A
        /// real change rebuilds PossibleTaxJurisdictions, because GetTaxJurisViewModel builds its
        /// list from the current PriceList. EnableTaxJurisdiction is re-raised because it tests the
        /// model's price list.
        /// </summary>
        public string PriceList
        {
            get { return PricingModel.PriceList.Length == 0 ? string.Empty : PricingModel.PriceList; }
            set
            {
                if (Equals(PricingModel.PriceList, value))
                {
                    if (Equals(PricingModel.PriceList, string.Empty))
                    {
                        TaxJurisdiction = string.Empty;
                    }

                    return;
                }

                PricingModel.PriceList = value;
                PopulatePossibleTaxJurisdictions();

                OnChange();
                OnChange(nameof(EnableTaxJurisdiction));
            }
        }

        /// <summary>
        /// The getter builds a new key from the current name on each call. The setter keeps only
        /// the key's Name and hands it to PriceList, so a null key passes a null name.
        /// </summary>
        public PriceListKeyObject PLKeyObj
        {
            get
            {
                return new PriceListKeyObject(PriceList, null, Xm8State);
            }
            set { PriceList = value?.Name; }
        }

        /// <summary>
        /// Holds either a single filter name or several names joined by commas, as produced by
        /// ShowPriceListFilter.
        /// </summary>
        public string PriceListFilter
        {
            get { return PricingModel.PriceListFilter.IsNullOrEmpty() ? string.Empty : PricingModel.PriceListFilter; }
            set
            {
                if (Equals(PriceListFilter, value))
                {
                    return;
                }

                PricingModel.PriceListFilter = value;
                OnChange();
            }
        }

        /// <summary>
        /// Created empty on first read, so bindings never see null. Assigning a new dictionary
        /// raises a change notification; adding to or removing from the existing dictionary does
        /// not.
        /// </summary>
        public Dictionary<string, string> PossiblePriceListFilters
        {
            get { return _possiblePriceListFilters ?? (_possiblePriceListFilters = new Dictionary<string, string>()); }
            set { _possiblePriceListFilters = value; OnChange(); }
        }

        /// <summary>
        /// Maps each price list name to its Location, as filled by PopulatePossiblePriceLists.
        /// </summary>
        public Dictionary<string, string> PossiblePriceLists
        {
            get { return _possiblePriceLists ?? (_possiblePriceLists = new Dictionary<string, string>()); }
            set { _possiblePriceLists = value; OnChange(); }
        }

        // [1.19.0.1] - Added in support of tax jurisdictions
        public Dictionary<string, string> PossibleTaxJurisdictions
        {
            get { return _possibleTaxJurisdictions ?? (_possibleTaxJurisdictions = new Dictionary<string, string>()); }
            set { _possibleTaxJurisdictions = value; OnChange(); }
        }

        /// <summary>
        /// Raises no change notification itself. It is normally written through SelectedIndex or
        /// SetSelectedActivity.
        /// </summary>
        public string SelectedActivity
        {
            get { return PricingModel.SelectedActivity; }
            set { PricingModel.SelectedActivity = value; }
        }

        /// <summary>
        /// A non-null value must be a valid index into ActivityChoices; it is turned into that
        /// entry's Activity and stored in the model. Null clears the model's activity.
        /// </summary>
        public int? SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }

                _selectedIndex = value;
                SelectedActivity = _selectedIndex != null ? ActivityChoices[_selectedIndex.Value].Activity : null;
                OnChange();
            }
        }

        public string TaxJurisdiction
        {
            get { return PricingModel.TaxJurisdiction.Length == 0 ? string.Empty : PricingModel.TaxJurisdiction; }
            // Keep string in a non-null state
            set
            {
                if (Equals(TaxJurisdiction, value))
                {
                    return;
                }

                PricingModel.TaxJurisdiction = value;
                OnChange();
            }
        }

        /// <summary>
        /// Turning defaults on clears the index, and with it the model's activity. Turning them off
        /// selects the first activity, index 0. EnableActivitySelection is re-raised because it
        /// reads this flag.
        /// </summary>
        public bool UsePriceListDefaults
        {
            get { return PricingModel.UsePriceListDefaults; }
            set
            {
                if (PricingModel.UsePriceListDefaults == value)
                {
                    return;
                }

                PricingModel.UsePriceListDefaults = value;
                SelectedIndex = value ? null : (int?)0;

                OnChange();
                OnChange(nameof(EnableActivitySelection));
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Assigned once in SetupCommands from the constructor.
        /// </summary>
        public RelayCommand ShowPriceListFilterCommand { get; private set; }

        public RelayCommand ShowPriceListCommand { get; private set; }

        public RelayCommand ShowTaxJurisdictionCommand { get; private set; }

        public bool EnableActivitySelection
        {
            get { return !UsePriceListDefaults && EnableInputControls; }
        }

        public bool EnablePriceListSelection
        {
            get { return HasDefaultPriceList && EnableInputControls; }
        }

        public bool EnableTaxJurisdiction
        {
            // Tests the model's own value rather than the PriceList getter.
            get { return !PricingModel.PriceList.IsNullOrEmpty() && EnableInputControls; }
        }

        /// <summary>
        /// This and ShowTaxJurisdictionSelection are set once in the constructor from the same
        /// availability flag and raise no change notification.
        /// </summary>
        public bool ShowPriceListSelection { get; private set; }

        public bool ShowTaxJurisdictionSelection { get; private set; }

        public ObservableCollection<DictionaryEntry> DepreciateByChoices
        {
            get
            {
                return PricingModel.DepreciateByChoices;
            }
        }

        public ObservableCollection<string> DepreciationChoices
        {
            get
            {
                return PricingModel.DepreciationChoices;
            }
        }

        public bool DepreciationVisible
        {
            // Visible only when both depreciation availability flags are on.
            get { return IsAvail(AvailableEnum.AMP_SHOW_DEPRECIATION_BY_TYPE) && IsAvail(AvailableEnum.AMP_SHOW_DEPRECIATION_TYPE); }
        }

        /// <summary>
        /// This setter and SelectedDepreciation store the value and notify with no equality check,
        /// so the same value is announced again.
        /// </summary>
        public int SelectedDepreciateBy
        {
            get { return PricingModel.SelectedDepreciateBy; }
            set
            {
                PricingModel.SelectedDepreciateBy = value;
                OnChange();
            }
        }

        public int SelectedDepreciation
        {
            get { return PricingModel.SelectedDepreciation; }
            set
            {
                PricingModel.SelectedDepreciation = value;
                OnChange();
            }
        }

        public bool CumulativeOp
        {
            get { return PricingModel.CumulativeOp; }
            set
            {
                if (PricingModel.CumulativeOp == value)
                {
                    return;
                }

                PricingModel.CumulativeOp = value;
                OnChange();
            }
        }

        public bool DefaultOpVisible
        {
            get { return IsAvail(AvailableEnum.OverheadAndProfit); }
        }

        public bool OpDefaultEnabled
        {
            // Enabled only when all three model flags are true.
            get { return PricingModel.AvailOpDefaultModification && PricingModel.AvailOpDefault && PricingModel.AvailOverheadAndProfit; }
        }

        public double OverheadPercent
        {
            get { return PricingModel.OverheadPercent; }
            set
            {
                // When SysMath.AreEqual treats the old and new values as equal, nothing is stored
                // or announced.
                if (SysMath.AreEqual(PricingModel.OverheadPercent, value))
                {
                    return;
                }

                PricingModel.OverheadPercent = value;
                OnChange();
            }
        }

        public double ProfitPercent
        {
            get { return PricingModel.ProfitPercent; }
            set
            {
                if (SysMath.AreEqual(PricingModel.ProfitPercent, value))
                {
                    return;
                }

                PricingModel.ProfitPercent = value;
                OnChange();
            }
        }

        public bool PaymentTrackerGroupByContentsCategory
        {
            get { return PricingModel.PaymentTrackerGroupByContentsCategory; }
            set
            {
                // Compares through the getter, so setting the current value raises no
                // notification; the other boolean settings below follow the same pattern.
                if (PaymentTrackerGroupByContentsCategory == value)
                {
                    return;
                }

                PricingModel.PaymentTrackerGroupByContentsCategory = value;
                OnChange();
            }
        }


        public bool PaymentTrackerGroupByOtherStructuresCategory
        {
            get { return PricingModel.PaymentTrackerGroupByOtherStructuresCategory; }
            set
            {
                if (PaymentTrackerGroupByOtherStructuresCategory == value)
                {
                    return;
                }

                PricingModel.PaymentTrackerGroupByOtherStructuresCategory = value;
                OnChange();
            }
        }

        public bool PaymentTrackerGroupByStructuralCategory
        {
            get { return PricingModel.PaymentTrackerGroupByStructuralCategory; }
            set
            {
                if (PaymentTrackerGroupByStructuralCategory == value)
                {
                    return;
                }

                PricingModel.PaymentTrackerGroupByStructuralCategory = value;
                OnChange();
            }
        }

        public bool PaymentTrackerVisible
        {
            get { return IsAvail(AvailableEnum.PaymentTracker); }
        }

        public bool ApplyLaborMinimums
        {
            get { return PricingModel.ApplyLaborMinimums; }
            set
            {
                if (ApplyLaborMinimums == value)
                {
                    return;
                }

                PricingModel.ApplyLaborMinimums = value;
                OnChange();
            }
        }

        public bool ApplyLaborMinimumsVisible
        {
            // Shown only when the model's labor cost model is LCMChoice.None.
            get { return PricingModel.LaborCostModel == LCMChoice.None; }
        }

        public bool DistributeMarketConditions
        {
            get { return PricingModel.DistributeMarketConditions; }
            set
            {
                if (DistributeMarketConditions == value)
                {
                    return;
                }

                PricingModel.DistributeMarketConditions = value;
                OnChange();
            }
        }

        public bool IncludeAdvancePayments
        {
            get { return PricingModel.IncludeAdvancePayments; }
            set
            {
                if (IncludeAdvancePayments == value)
                {
                    return;
                }

                PricingModel.IncludeAdvancePayments = value;
                OnChange();
            }
        }

        public bool IncludeAdvancePaymentsVisible
        {
            get { return IsAvail(AvailableEnum.PaymentTracker); }
        }

        public bool IsNewConstructionLaborEfficiency
        {
            get { return PricingModel.IsNewConstructionLaborEfficiency; }
            set
            {
                if (IsNewConstructionLaborEfficiency == value)
                {
                    return;
                }

                PricingModel.IsNewConstructionLaborEfficiency = value;
                OnChange();
            }
        }

        public bool NewConstructionVisible
        {
            // Hidden when Xm8State reports IsXactContentsOnline.
            get { return !Xm8State.IsXactContentsOnline; }
        }

        public bool PromptPayAcvOnComplete
        {
            get { return PricingModel.PromptPayAcvOnComplete; }
            set
            {
                if (PromptPayAcvOnComplete == value)
                {
                    return;
                }

                PricingModel.PromptPayAcvOnComplete = value;
                OnChange();
            }
        }

        /// <summary>
        /// Replaced by SetFeesPresenter in the constructor and in Refresh. The auto setter raises
        /// no notification; Refresh covers that with its notification for all properties.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public FeesContainerPresenter FeesPresenter { get; set; }

        public bool XactContentsVisible
        {
            get { return IsAvail(AvailableEnum.CCW_SHOW_XACTCONTENTS); }
        }

        public bool XCOriginalItemDescriptionOnNewLine
        {
            get { return PricingModel.XCOriginalItemDescriptionOnNewLine; }
            set
            {
                if (XCOriginalItemDescriptionOnNewLine == value)
                {
                    return;
                }

                PricingModel.XCOriginalItemDescriptionOnNewLine = value;
                OnChange();
            }
        }
        #endregion

        #region Constructor

        public PricingPreferencesPresenter(PricingPreferencesModel model) : base(model)
        {
            // Lets the model call back into this presenter. Cleanup sets the callback to null
            // again.
            model.RefreshAll = RefreshAll;
            SetupCommands();
            // PopulateActivities must run before SetSelectedActivity, which scans ActivityChoices
            // for the stored activity.
            PopulateActivities();
            PopulatePossibles();
            SetSelectedActivity();

            // 1.19.0.0 - Update price list profiles.
            UpdatePriceListProfiles();

            // 1.19.0.1 - Setup article filter tax jurisdiction
            ShowPriceListSelection = ShowTaxJurisdictionSelection = IsAvail(AvailableEnum.COREXML_ENABLED);

            SetFeesPresenter();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates every availability check to the model.
        /// </summary>
        private bool IsAvail(AvailableEnum avail)
        {
            return PricingModel.IsAvail(avail);
        }

        /// <summary>
        /// Detaching the callback stops the model from calling RefreshAll on this presenter after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (PricingModel != null)
            {
                PricingModel.RefreshAll = null;
            }
        }

        /// <summary>
        /// Rebuilds the model's fees model and a new FeesPresenter over it. It then sends a
        /// notification with an empty property name, the usual way of marking every property as
        /// changed.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            (_model as PricingPreferencesModel).SetupFeesModel();
            SetFeesPresenter();
            OnChange(string.Empty);
        }

        /// <summary>
        /// Called by the model through its RefreshAll callback. It rebuilds the lookup dictionaries
        /// and announces every property.
        /// </summary>
        public void RefreshAll()
        {
            PopulatePossibles();
            OnChange(string.Empty);
        }

        #region Overrides

        private void SetupCommands()
        {
            ShowPriceListCommand = new RelayCommand(ShowPriceList);
            ShowPriceListFilterCommand = new RelayCommand(ShowPriceListFilter);
            ShowTaxJurisdictionCommand = new RelayCommand(ShowTaxJurisdiction);
        }

        /// <summary>
        /// Builds a new FeesContainerPresenter over the model's current FeesModel. Initialized is
        /// called only after the AddFee handler is attached.
        /// </summary>
        private void SetFeesPresenter()
        {
            var feesModel = (_model as PricingPreferencesModel)?.FeesModel;
            FeesPresenter = new FeesContainerPresenter(feesModel);
            FeesPresenter.AddFee += (mdl, index) => { };
            FeesPresenter.Initialized();
        }

        private PriceListFilterSLModel GetPlFilterModel()
        {
            // 1.17.0.0 - Retrieve the most recent price list if a price list is not set
            // We still need to take in consideration we may not have even a single price list in the database.
            var key = PLKeyObj;
            // With no price list set, the most recently modified one is used; if the database has
            // none, the key stays empty and so does the name.
            if (key.IsNullOrEmpty())
            {
                var data = Xm8State.Xm8Tables.PriceList.GetMostRecentlyModifiedPL(Xm8State.GetPriceListProfiles(false));
                if (data != null)
                {
                    key = new PriceListKeyObject(data, null, Xm8State);
                }
            }
            // get data (the filter data reads the price list by its name)
            return new PriceListFilterSLModel(new PLFilterData(Xm8State, key.Name), PriceListFilter, null, true, Xm8State);
        }

        /// <summary>
        /// Builds a new view model on each call; PopulatePossiblePriceLists reads its
        /// PriceListChoices.
        /// </summary>
        private SelectPriceListViewModel GetPlViewModel()
        {
            return new SelectPriceListViewModel(Xm8State);
        }

        private SelectPriceListViewModel GetSelectPriceListViewModel()
        {
            return new SelectPriceListViewModel(Xm8State);
        }

        /// <summary>
        /// Built from the current PriceList and TaxJurisdiction, so the jurisdictions it lists
        /// depend on which price list is set.
        /// </summary>
        private TaxJurisdictionViewModel GetTaxJurisViewModel()
        {
            return new TaxJurisdictionViewModel(null, Xm8State, PriceList, TaxJurisdiction, null);
        }

        /// <summary>
        /// Rebuilds the list from the model, skipping entries with a null Act and passing code and
        /// description through the translator. Indices in SelectedIndex therefore refer to this
        /// filtered list, not to the model's list.
        /// </summary>
        private void PopulateActivities()
        {
            ActivityChoices = new List<LegalActivity>();

            var activities = PricingModel.ActivityChoices;
            var translator = Xm8State.Translator;
            foreach (var activity in activities)
            {
                var act = activity.Act;
                if (act != null)
                {
                    ActivityChoices.Add(new LegalActivity(translator.ActCodeToDisplay(act), translator.ActDescToDisplay(act, activity.Desc)));
                }
            }
        }

        // 1.16.0.5 - Added optional parameter multItem to account for not refreshing multiple selections.
        private void PopulatePossiblePriceListFilters(string multItem = null, PriceListFilterSLModel model = null)
        {
            // A caller can pass the dialog's own model so its rows are reused instead of being
            // read again.
            if (model == null)
            {
                model = GetPlFilterModel();
            }

            var filters = from row in model.ListData.OfType<PLFilterSLRow>()
                          select row.Name;

            // Distinct is needed because ToDictionary throws on duplicate keys; each name maps to
            // itself.
            var dict = filters.Distinct().ToDictionary(rowName => rowName, rowName => rowName);

            // A combined selection is kept listed under its comma-joined key with the marker as
            // value, for example "A,B" mapped to _multString.
            if (!multItem.IsNullOrEmpty())
            {
                dict.Add(multItem, _multString);
            }

            // Assigning through the property raises the change notification.
            PossiblePriceListFilters = dict;
        }


        private void PopulatePossiblePriceLists(SelectPriceListViewModel viewModel = null)
        {
            if (viewModel == null)
            {
                viewModel = GetPlViewModel();
            }

            var list = viewModel.PriceListChoices;

            // ToDictionary throws if two price lists share a Name, so names must be unique here.
            var filters = list.ToDictionary(plr => plr.Name, plr => plr.Location);
            PossiblePriceLists = filters;
        }

        private void PopulatePossibles()
        {
            // A filter containing a comma is a combined selection, so it is passed on to be kept
            // in the new dictionary.
            PopulatePossiblePriceListFilters(PriceListFilter.Contains(",") ? PriceListFilter : null);
            PopulatePossiblePriceLists();

            // 1.19.0.1 - Split out a separate method to populate tax jurisdictions.
            PopulatePossibleTaxJurisdictions();
        }

        // 1.19.0.1 - Split out from PopulatePossibles to populate tax jurisdictions.
        private void PopulatePossibleTaxJurisdictions()
        {
            var viewModel = GetTaxJurisViewModel();
            var taxJurisdictionList = viewModel.TaxJurisdictionViewList;
            var taxJurisFilter = taxJurisdictionList.ToDictionary(jurisdiction => jurisdiction.Name, jurisdiction => jurisdiction.Name);

            // Drops the view model's "none" entry so it is not offered as a choice; Remove does
            // nothing if the key is absent.
            taxJurisFilter.Remove(TaxJurisdictionViewModel.TaxJurisdictionNoneString);
            PossibleTaxJurisdictions = taxJurisFilter;
        }

        /// <summary>
        /// Writes _selectedIndex directly, so the SelectedIndex setter is bypassed: nothing is
        /// written back to the model and no notification is raised. If a non-empty activity is not
        /// found, the index keeps its current value, null on first use. An empty activity selects
        /// index 0.
        /// </summary>
        private void SetSelectedActivity()
        {
            if (!UsePriceListDefaults)
            {
                for (var x = 0; x < ActivityChoices.Count; x++)
                {
                    if (ActivityChoices[x].Activity.Equals(SelectedActivity))
                    {
                        _selectedIndex = x;
                        break;
                    }
                }

                if (SelectedActivity.IsNullOrEmpty())
                {
                    _selectedIndex = 0;
                }
            }
            else { _selectedIndex = null; }
        }

        // [1.19.0.0] - Use this to get a list of the available price list profiles.
        private void UpdatePriceListProfiles()
        {
            // The callback stores a copy of the returned profiles when the fetch completes, which
            // may be after this method returns.
            Xm8State.GetPriceListProfilesAsync(true, (returnedProfiles) => { _priceListProfiles = new List<string>(returnedProfiles); });
        }
        #region
        /// <summary>
        /// A null row clears the price list to an empty string; through the PriceList setter this
        /// also empties an already empty jurisdiction.
        /// </summary>
        private void SelectPlViewModelOnDialogClosing(PriceListGridRow priceList)
        {
            if (priceList == null)
            {
                PriceList = "";
            }
            else
            {
                PriceList = priceList.Name;
            }
        }

        private void ShowPriceList()
        {
            // The dialog is built only after the profile fetch calls back.
            Xm8State.GetPriceListProfilesAsync(true, (returnedProfiles) =>
            {
                var viewModel = GetSelectPriceListViewModel();
                viewModel.PriceListSelected += SelectPlViewModelOnDialogClosing;
                // Selections only reach SelectPlViewModelOnDialogClosing while the Open handlers
                // run, because the subscription is removed right after.
                OpenPriceListSl?.RunAction(viewModel);
                // The price list dictionary is rebuilt after the dialog returns, so lists added or
                // removed in the dialog appear in the choices.
                PopulatePossiblePriceLists();
                viewModel.PriceListSelected -= SelectPlViewModelOnDialogClosing;
            });
        }

        private void ShowPriceListFilter()
        {
            var viewModel = new PriceListFilterSLPresenter(GetPlFilterModel());
            viewModel.WindowClosedEvent += (model) =>
            {
                // A cancelled dialog or a null model leaves the filter and its choices unchanged.
                if (model == null || !model.DialogAccepted)
                {
                    return;
                }

                // 1.16.0.5 - This is used to check for multiple items in the filter.
                var multItem = PossiblePriceListFilters.ContainsKey(PriceListFilter) && PossiblePriceListFilters[PriceListFilter] == _multString ? PriceListFilter : null;

                // The filters are repopulated every time: the smart list model here does not tell whether its
                // data changed (HasDataChanged).
                PopulatePossiblePriceListFilters(multItem, model);

                // No selection, or an explicit none, clears the filter.
                if (model.NoneSelected || model.Selections == null)
                {
                    PriceListFilter = string.Empty;
                    return;
                }
                // A single selection stores that row's name as-is, with no marker entry.
                if (model.Selections.Count == 1)
                {
                    PriceListFilter = model.Selections[0].Name;
                    return;
                }

                // Get the current selections!
                var selection = new StringBuilder();

                // Several selections are joined with commas: rows A, B and C give "A,B,C," before
                // the trailing comma is cut, leaving "A,B,C".
                foreach (var row in model.Selections)
                {
                    selection.Append(row.Name).Append(",");
                }

                if (selection.Length > 0)
                {
                    selection.Remove(selection.Length - 1, 1);
                }

                var newName = selection.ToString();

                // Removing first keeps Add from throwing when the same combination was chosen
                // before; the key is re-added with the marker as its value.
                if (PossiblePriceListFilters.ContainsKey(newName))
                {
                    PossiblePriceListFilters.Remove(newName);
                }

                PossiblePriceListFilters.Add(newName, _multString);
                // Set after the dictionary holds the key, so the new value is already among the
                // choices.
                PriceListFilter = newName;
            };

            OpenPriceListFilterSl?.RunAction(viewModel);
        }

        // 1.19.0.1 - Added to support showing the current tax jurisdiction.
        private void ShowTaxJurisdiction()
        {
            var viewModel = GetTaxJurisViewModel();

            viewModel.WindowClosedEvent += (jurisdictions) =>
            {
                if (jurisdictions != null)
                {
                    // Takes the dialog's SmartFieldText as the new jurisdiction; the setter
                    // ignores an unchanged value.
                    TaxJurisdiction = jurisdictions.SmartFieldText;
                }
                // Runs on every close, whether or not a jurisdiction was returned.
                viewModel.CleanUpMemory();
            };

            OpenTaxJurisdiction?.RunAction(viewModel);
        }

        public override void OnProfileChanged()
        {
            // Profiles are fetched again before the base class handles the profile change.
            UpdatePriceListProfiles();
            base.OnProfileChanged();
        }
        #endregion
        #endregion
    }
    #endregion
}
