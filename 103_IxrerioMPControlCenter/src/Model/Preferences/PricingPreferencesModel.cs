/*
 * Backs a pricing preferences page by editing a working copy of the project defaults and tracking
 * what differs from a snapshot. _currDoc holds what Xm8State.ProjDefaults returns, and _origDoc is
 * a new ProjDefaultsDoc built from it. Each setter writes to _currDoc and then sets its change
 * flag by comparing against _origDoc, so a flag clears again when a value is set back to its
 * original. The constructor loads the docs, builds the choice lists, reads availability, aligns
 * the depreciation selections and starts building the fees model. PerformSave writes everything
 * back and persists it, resetting the snapshot and flags only when the disk save succeeds.
 */
using Core.Analytics.Windows;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Low.Menu;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LCMChoice = Ixrerio.Data.LCMChoice;
using LaborEfficienciesParamType = Ixrerio.Data.LaborEfficienciesParamType;
using SysMath = Jalterel.Core.Calculations.SysMath;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;
using DeprecType = Core.Data.Estimation.DeprecType;

namespace Ixrerio.MP.ControlCenter.Model.Preferences
{
    public class PricingPreferencesModel : PreferencesModelBase<PricingPreferencesChanged>
    {
        /// <summary>
        /// Working copy that every getter reads and every setter writes.
        /// </summary>
        private ProjDefaultsDoc _currDoc;
        /// <summary>
        /// Baseline the change flags compare against; it is rebuilt only by InitializeDocs and
        /// after a successful save.
        /// </summary>
        private ProjDefaultsDoc _origDoc;

        /// <summary>
        /// Optional callback run at the end of Refresh, after the docs and availability settings
        /// are reloaded.
        /// </summary>
        internal Action RefreshAll;

        /// <summary>
        /// Legal activities that are not estimate-only, built in the constructor; the activity
        /// setters take element 0 as a fallback, so they need this list to be non-empty.
        /// </summary>
        internal List<ActivityInfo> ActivityChoices { get; private set; }
        /// <summary>
        /// Stored inverted: true here means ZipCodeMatching is false on the document.
        /// </summary>
        internal bool HasDefaultPriceList
        {
            get { return !_currDoc.ZipCodeMatching; }
            set
            {
                _currDoc.ZipCodeMatching = !(value);
                ChangeFlags.HasDefaultPriceListChanged = !(_currDoc.ZipCodeMatching == _origDoc.ZipCodeMatching);
            }
        }

        /// <summary>
        /// Reads an empty or null stored activity as null, which stands for using the price list
        /// defaults.
        /// </summary>
        [CanBeNull]
        internal string SelectedActivity
        {
            get
            {
                return string.IsNullOrEmpty(_currDoc.Activity) ? null : _currDoc.Activity;
            }
            set
            {
                //If this is a null, let's set our activity to "None"
                if (value == null)
                {
                    // Only this branch leaves HasBeenSet unchanged; both other branches set it.
                    _currDoc.Activity = string.Empty;
                }
                else
                {
                    //If it's blank, let's give it the first selectable activity, otherwise send the selected activity
                    _currDoc.Activity = string.IsNullOrEmpty(value) ? ActivityChoices[0].Act : value;
                    _currDoc.HasBeenSet = true;
                }
                ChangeFlags.DefaultActivityChanged = _origDoc.Activity != _currDoc.Activity;
            }
        }
        /// <summary>
        /// Shares the stored Activity and the DefaultActivityChanged flag with SelectedActivity.
        /// Setting true clears the activity. Setting false keeps the current activity, or picks
        /// ActivityChoices[0] when none is stored.
        /// </summary>
        internal bool UsePriceListDefaults
        {
            get { return _currDoc.Activity.IsNullOrEmpty(); }
            set
            {
                _currDoc.Activity = value ? string.Empty : !string.IsNullOrEmpty(_currDoc.Activity) ? _currDoc.Activity : ActivityChoices[0].Act;
                ChangeFlags.DefaultActivityChanged = _origDoc.Activity != _currDoc.Activity;
            }
        }

        internal string PriceList
        {
            get
            {
                return _currDoc.PriceList;
            }
            set
            {
                _currDoc.PriceList = value;
                // HasDefaultPriceListChanged is also written by HasDefaultPriceList, so the flag
                // holds whatever the later of the two setters computed.
                ChangeFlags.HasDefaultPriceListChanged = _origDoc.PriceList != value;
            }
        }
        internal string PriceListFilter
        {
            get
            {
                // The document stores an exact code, and the translator converts it to and from
                // the text the page shows; the flag compares the stored codes.
                return Xm8State.Translator.PLFilterExactCodeToDisplay(_currDoc.PriceListFilter);
            }
            set
            {
                var selected = Xm8State.Translator.PLFilterExactCodeFromDisplay(value);
                _currDoc.PriceListFilter = selected;
                ChangeFlags.PriceListFilterChanged = _origDoc.PriceListFilter != selected;
            }
        }
        internal string TaxJurisdiction
        {
            get
            {
                // Same pattern as PriceListFilter: display text goes through the translator, and
                // the comparison uses the stored jurisdiction value.
                return Xm8State.Translator.SalesTaxDescToDisplay(_currDoc.PriceListJurisdiction);
            }
            set
            {
                var selected = Xm8State.Translator.SalesTaxDescFromDisplay(value);
                _currDoc.PriceListJurisdiction = selected;
                ChangeFlags.TaxJurisdictionChanged = _origDoc.PriceListJurisdiction != selected;
            }
        }

        /// <summary>
        /// Three entries keyed by DeprecType in the fixed order ACVValue, Age, YearBuilt;
        /// SelectedDepreciateBy passes positions in this list.
        /// </summary>
        internal ObservableCollection<DictionaryEntry> DepreciateByChoices { get; private set; }

        /// <summary>
        /// The setter does not write the document directly: it finds the entry whose key matches
        /// and goes through SelectedDepreciateBy, which writes the document and sets the flag. If
        /// the list has not been built yet, the setter does nothing.
        /// </summary>
        private Core.Data.Estimation.DeprecType DeprecTypeComboValue
        {
            get { return _currDoc.DepreciateBy; }
            set
            {
                if (DepreciateByChoices != null)
                {
                    var selected = DepreciateByChoices.FirstOrDefault((choice) => ((Core.Data.Estimation.DeprecType)choice.Key == value));
                    // A type not among the three entries gives IndexOf -1, and
                    // SelectedDepreciateBy then throws on DepreciateByChoices[-1].
                    SelectedDepreciateBy = DepreciateByChoices.IndexOf(selected);
                }
            }
        }
        internal ObservableCollection<string> DepreciationChoices { get; private set; }

        internal int SelectedDepreciateBy
        {
            get
            {
                // Reports 0 until PopulateDepreciateByChoices has run, and -1 when the stored type
                // has no entry.
                if (DepreciateByChoices == null)
                    return 0;

                //Get the selected item
                DictionaryEntry selected = DepreciateByChoices.FirstOrDefault((choice) => ((Core.Data.Estimation.DeprecType)choice.Key == DeprecTypeComboValue));

                //Return the index of the selected value in the choice list
                return DepreciateByChoices.IndexOf(selected);
            }
            set
            {
                // value must be 0 to 2. For example, 1 stores DeprecType.Age.
                _currDoc.DepreciateBy = (Core.Data.Estimation.DeprecType)DepreciateByChoices[value].Key;
                ChangeFlags.DepreciateByChanged = (_origDoc.DepreciateBy != _currDoc.DepreciateBy);
            }
        }
        internal int SelectedDepreciation
        {
            get
            {
                // Position in DepreciationChoices: 0 is recoverable and 1 is non-recoverable,
                // matching the order in PopulateDepreciationChoices.
                return 
                    _currDoc.DepreciateRecover 
                    ? 0 
                    : 1;
            }
            set
            {
                _currDoc.DepreciateRecover = value == 0; //Recoverable is current
                ChangeFlags.DepreciateRecoverChanged = (_origDoc.DepreciateRecover != _currDoc.DepreciateRecover);
            }
        }

        /// <summary>
        /// These three values are filled by LoadAvailSettings from Xm8State availability, in the
        /// constructor and again on Refresh.
        /// </summary>
        internal bool AvailOpDefault { get; private set; }
        internal bool AvailOpDefaultModification { get; private set; }
        internal bool AvailOverheadAndProfit { get; private set; }

        /// <summary>
        /// Overhead and profit editing needs both the default and the general overhead-and-profit
        /// availability.
        /// </summary>
        private bool CanEditOandP
        {
            get
            {
                return (AvailOpDefault && AvailOverheadAndProfit);
            }
        }

        internal bool CumulativeOp
        {
            get
            {
                // Reads false when editing is unavailable, even if the stored value is true.
                return (AvailOpDefault && AvailOverheadAndProfit && _currDoc.CumulativeOP);
            }
            set
            {
                // While editing is unavailable, a write is dropped and the flag is not touched.
                if (AvailOpDefault && AvailOverheadAndProfit)
                {
                    _currDoc.CumulativeOP = value;
                    ChangeFlags.CumulativeOpChanged = (_origDoc.CumulativeOP != value);
                }
            }
        }
        internal double OverheadPercent
        {
            get
            {
                // Shows 0 while unavailable, but the stored overhead is left unchanged, so it
                // reappears once availability returns.
                return CanEditOandP ? _currDoc.Overhead : 0;
            }
            set
            {
                if(!CanEditOandP)
                {
                    return;
                }
                _currDoc.Overhead = value;
                // The flag is set only when SysMath.AreEqual reports that the new value differs
                // from the snapshot.
                ChangeFlags.OverheadPercentChanged = !(SysMath.AreEqual(_origDoc.Overhead, value));
            }
        }
        internal double ProfitPercent
        {
            get
            {
                // Same gating as OverheadPercent: reads 0 while unavailable and ignores writes.
                return CanEditOandP ? _currDoc.Profit : 0;
            }
            set
            {
                if(!CanEditOandP)
                {
                    return;
                }
                _currDoc.Profit = value;
                ChangeFlags.ProfitPercentChanged = !(SysMath.AreEqual(_origDoc.Profit, value));
            }
        }

        /// <summary>
        /// Each of the three payment tracker grouping options mirrors one document boolean and its
        /// own change flag.
        /// </summary>
        internal bool PaymentTrackerGroupByContentsCategory
        {
            get
            {
                return _currDoc.PaymentTrackerGroupByContentsCategory;
            }
            set
            {
                _currDoc.PaymentTrackerGroupByContentsCategory = value;
                ChangeFlags.PaymentTrackerGroupByContentsCategoryChanged = !(_origDoc.PaymentTrackerGroupByContentsCategory == value);
            }
        }
        internal bool PaymentTrackerGroupByOtherStructuresCategory
        {
            get
            {
                return _currDoc.PaymentTrackerGroupByOtherStructuresCategory;
            }
            set
            {
                _currDoc.PaymentTrackerGroupByOtherStructuresCategory = value;
                ChangeFlags.PaymentTrackerGroupByOtherStructuresCategoryChanged = !(_origDoc.PaymentTrackerGroupByOtherStructuresCategory == value);
            }
        }
        internal bool PaymentTrackerGroupByStructuralCategory
        {
            get
            {
                return _currDoc.PaymentTrackerGroupByStructuralCategory;
            }
            set
            {
                _currDoc.PaymentTrackerGroupByStructuralCategory = value;
                ChangeFlags.PaymentTrackerGroupByStructuralCategoryChanged = !(_origDoc.PaymentTrackerGroupByStructuralCategory == value);
            }
        }

        internal bool XCOriginalItemDescriptionOnNewLine
        {
            get
            {
                return _currDoc.XCOriginalItemDescriptionOnNewLine;
            }
            set
            {
                _currDoc.XCOriginalItemDescriptionOnNewLine = value;
                ChangeFlags.XCOriginalItemDescriptionOnNewLineChanged = !(_origDoc.XCOriginalItemDescriptionOnNewLine == value);
            }
        }

        internal bool ApplyLaborMinimums
        {
            get
            {
                return _currDoc.ApplyLaborMinimums;
            }
            set
            {
                _currDoc.ApplyLaborMinimums = value;
                ChangeFlags.ApplyLaborMinimumsChanged = !(_origDoc.ApplyLaborMinimums == value);
            }
        }
        internal bool DistributeMarketConditions
        {
            get
            {
                // Maps to the document's ApportionSoftCosts field, although the flag has its own
                // name.
                return _currDoc.ApportionSoftCosts;
            }
            set
            {
                _currDoc.ApportionSoftCosts = value;
                ChangeFlags.DistributeMarketConditionsChanged = !(_origDoc.ApportionSoftCosts == value);
            }
        }
        internal bool IncludeAdvancePayments
        {
            get
            {
                return _currDoc.IncludeAdvancePayments;
            }
            set
            {
                _currDoc.IncludeAdvancePayments = value;
                ChangeFlags.IncludeAdvancePaymentsChanged = !(_origDoc.IncludeAdvancePayments == value);
            }
        }
        internal bool IsNewConstructionLaborEfficiency
        {
            get
            {
                // The document holds the standard type, and LaborEfficienciesParam converts it.
                // Any stored type that does not convert to New reads as false.
                return Ixrerio.Busi.PL.LaborEfficienciesParam.ConvertStdToParam(_currDoc.LaborEfficienciesType) == LaborEfficienciesParamType.New;
            }
            set
            {
                // Only two values can be written: New for true and RSR for false. Each is
                // converted back to the standard type before it is stored and compared.
                _currDoc.LaborEfficienciesType = Ixrerio.Busi.PL.LaborEfficienciesParam.ConvertParamToStd(
                    value
                    ? LaborEfficienciesParamType.New
                    : LaborEfficienciesParamType.RSR);
                ChangeFlags.SelectedLaborEfficiencyChanged = !(_origDoc.LaborEfficienciesType == _currDoc.LaborEfficienciesType);
            }
        }
        internal LCMChoice LaborCostModel
        {
            get
            {
                // Read-only here, and it has no change flag.
                return _currDoc.LaborCostModel;
            }
        }

        internal bool PromptPayAcvOnComplete
        {
            get
            {
                return _currDoc.PromptPayAcvOnComplete;
            }
            set
            {
                _currDoc.PromptPayAcvOnComplete = value;
                ChangeFlags.PromptPayAcvOnCompleteChanged = !(_origDoc.PromptPayAcvOnComplete == value);
            }
        }

        /// <summary>
        /// Assigned in the callback passed to CreateCoverageListAsync, so it stays null until that
        /// callback runs. PerformSave calls FeesModel.Save without a null check.
        /// </summary>
        internal FeesContainerModel FeesModel { get; set; }

        //Constructor
        public PricingPreferencesModel(MenuItem menu) : base(menu)
        {
            // InitializeDocs has to come first, because every later step reads _currDoc.
            InitializeDocs();
            PopulateActivityChoices();
            PopulateDepreciationChoices();
            // DepreciateByChoices must exist before DeprecTypeComboValue is assigned below;
            // otherwise that setter does nothing.
            PopulateDepreciateByChoices();
            LoadAvailSettings();

            // Writes back the value just read, so the document keeps its value and
            // DepreciateRecoverChanged evaluates to false.
            SelectedDepreciation = _currDoc.DepreciateRecover ? 0 : 1;
            // Passes through SelectedDepreciateBy, which sets DepreciateByChanged to false because
            // the document and the snapshot agree. It throws if the stored type has no entry.
            DeprecTypeComboValue = _currDoc.DepreciateBy;

            SetupFeesModel();
        }

        private void InitializeDocs()
        {
            _currDoc = Xm8State.ProjDefaults;
            // A separate ProjDefaultsDoc is built from the current defaults so the working copy
            // has something to be compared against.
            _origDoc = new ProjDefaultsDoc(Xm8State.ProjDefaults);
        }

        internal void SetupFeesModel()
        {
            //Permit defaults
            FeesContainerModel.CreateCoverageListAsync(Xm8State, list =>
            {

                // The fees model is given this page's additional-charges change flags, so fee
                // edits are recorded in this model's flags.
                FeesModel = new FeesContainerModel(false, Xm8State, Xm8State.PermitsFeesDefaults, true, list)
                {
                    ChangeFlags = this.ChangeFlags._additionalChargesChangeFlags,
                };
            });
        }

        protected override void PerformSave()
        {
            // Analytics are logged only when this option changed, and they record its new value.
            if (ChangeFlags.XCOriginalItemDescriptionOnNewLineChanged)
            {
                DesktopAnalytics.LogFeatureUsedWithBool(AnalyticsString.ControlCenter.PreferencesPage.PreferencesPricing, AnalyticsString.ControlCenter.PricingDescriptions.ContentsOriginalDescriptionOnNewLineToggled, XCOriginalItemDescriptionOnNewLine);
            }
            bool _;
            // Fees are saved before the defaults are written back, and the out result is
            // discarded.
            FeesModel.Save(true, out _);
            Xm8State.ProjDefaults = _currDoc;
            //Save to disk
            string errorMessage;
            // When the save fails, the flags and the snapshot stay as they are, so the edits still
            // count as pending.
            if (Xm8State.Save(out errorMessage))
            {
                ChangeFlags.ResetFlags();
                // A fresh copy is taken so that later edits to _currDoc do not alter the new
                // baseline.
                _origDoc = new ProjDefaultsDoc(_currDoc);
            }
        }
        public override void Refresh()
        {
            // Only the docs and availability are reloaded. The choice lists, the fees model and
            // the change flags are left as they are.
            InitializeDocs();
            LoadAvailSettings();
            RefreshAll?.Invoke();
        }
        internal bool IsAvail(AvailableEnum avail)
        {
            return Xm8State.IsAvailable(avail);
        }

        private void LoadAvailSettings()
        {
            AvailOpDefaultModification = IsAvail(AvailableEnum.OverheadProfitModification);
            AvailOpDefault = IsAvail(AvailableEnum.OverheadProfitDefault);
            AvailOverheadAndProfit = IsAvail(AvailableEnum.OverheadAndProfit);
        }
        private void PopulateActivityChoices()
        {
            // The legal-activity order is kept, so ActivityChoices[0] is the first legal activity
            // that is not estimate-only.
            ActivityInfo[] infos = ActivityInfo.LegalActivityList;
            var infosLength = infos.Length;

            ActivityChoices = new List<ActivityInfo>();

            for (int i = 0; i < infosLength; i++)
            {
                var info = infos[i];

                //Omit estimate only activities
                if (!info.EstimateOnly)
                {
                    ActivityChoices.Add(info);
                }
            }
        }
        private void PopulateDepreciateByChoices()
        {
            // A new ProjDefaultsDoc is created only to get the display text for each depreciation
            // type from its DeprecTypeList.
            ProjDefaultsDoc projDefaults = new ProjDefaultsDoc();
            Core.Sys.EnumDbUIList<DeprecType> list = projDefaults.DeprecTypeList;
            DepreciateByChoices =
                new ObservableCollection<DictionaryEntry>
                {
                    new DictionaryEntry(DeprecType.ACVValue, list.GetDisplayText(DeprecType.ACVValue)),
                    new DictionaryEntry(DeprecType.Age, list.GetDisplayText(DeprecType.Age)),
                    new DictionaryEntry(DeprecType.YearBuilt, list.GetDisplayText(DeprecType.YearBuilt))
                };
        }

        private void PopulateDepreciationChoices()
        {
            // This order is what SelectedDepreciation's indices 0 and 1 depend on.
            DepreciationChoices =
                new ObservableCollection<string>
                {
                    RS.DEPR_RECOVERABLE,
                    RS.DEPR_NON_RECOVERABLE
                };
        }
    }
}
