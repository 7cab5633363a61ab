/*
 * Acts as the base view model for editing one estimate line item. It covers the activity, labor
 * minimum, coverage and sub-limit, depreciation and sales-tax choices. Picker-style index and
 * description properties turn list positions into values held by abstract properties that
 * subclasses implement. Display lists for activities, depreciation types, conditions and tax
 * labels are built lazily through the translator and cached. Coverage and sub-limit lists are
 * rebuilt on each read from the coverages captured in the constructor. The sub-limit list puts a
 * NONE entry first, so its indices sit one above the sub-limit documents they stand for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Xm8Operations;
using RS = Shared.Res.RS;
using Core.Interface.ITables;
using Shared.Project.ItemEntry;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

namespace Shared.Project.ItemEntry
{
    public abstract class AbstractItemDetailModel
    {
        public const int FactorValueDefault = 100;
        protected ISelectedGroupsNotifier _selectedGroupsNotifier;

        protected IXm8ItemEntryOperations _xm8ItemEntryOps;
        protected IXm8EstimateOperations _xm8EstOps;
        protected TransferItemHelper _transferItemHelper;
        protected Translator _translator;
        protected IAddedItemsManager _addedItemsManager;

        public IXm8ItemEntryOperations Xm8ItemEntryOps => _xm8ItemEntryOps;
        /// <summary>
        /// Raised only by the SelectedActivityIndex setter, after ActivityCode has been updated, so
        /// handlers read the new code.
        /// </summary>
        public Action ActivityChanged;

        public int SelectedActivityIndex
        {
            // Reading AvailableActivityCodes triggers the lazy list build; IndexOf yields -1 when
            // the current ActivityCode is not among the legal activities.
            get => AvailableActivityCodes.IndexOf(ActivityCode);
            set
            {
                // Negative indices are ignored without raising ActivityChanged; callers must keep
                // non-negative values within AvailableActivityCodes, because the list indexer is
                // not range-checked here.
                if (value >= 0)
                {
                    ActivityCode = AvailableActivityCodes[value];
                    ActivityChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Lazily filled caches; each is built on first read and reused for the life of the model.
        /// </summary>
        private Dictionary<DeprecType, string> _availableDepreciationTypes;
        private Dictionary<DeprecCondition, string> _depreciationConditionDict;
        private List<ICoverageDoc> _coverages;
        private string[] _multipleJobTaxTypeLabels;

        private List<string> _availableActivityDescriptions;
        /// <summary>
        /// Parallel to AvailableActivityCodes: the entry at index i describes the code at index i,
        /// so one picker index serves both lists.
        /// </summary>
        public virtual List<string> AvailableActivityDescriptions
        {
            get
            {
                SetupActivityArraysIfNeeded();
                return _availableActivityDescriptions;
            }
        }

        private List<string> _availableActivityCodes;
        public virtual List<string> AvailableActivityCodes
        {
            get
            {
                SetupActivityArraysIfNeeded();
                return _availableActivityCodes;
            }
        }

        public Action<TransferItemDoc> ItemAdded;

        /// <summary>
        /// Combines the translated description with the translated code, e.g. a description
        /// "Demolish" and a code shown as "DEM" give "Demolish (DEM)".
        /// </summary>
        private string GetActivityDescription(string activityCode)
        {
            string strippedActivity = activityCode;
            string translatedActivityCode = _translator.ActCodeToDisplay(strippedActivity);
            string activityDescription = ActivityInfo.GetActivityDescription(strippedActivity);
            string translatedActivityDescription = _translator.ActDescToDisplay(strippedActivity, activityDescription);
            return string.Format("{0} ({1})", translatedActivityDescription, translatedActivityCode);
        }
        
        /// <summary>
        /// Builds both activity lists together on first use; later reads return the cached lists,
        /// so GetLegalActivities is consulted only once per model.
        /// </summary>
        private void SetupActivityArraysIfNeeded()
        {
            if (_availableActivityDescriptions != null && _availableActivityCodes != null)
            {
                return;
            }

            _availableActivityDescriptions = new List<string>();
            // The legal activities are materialised into a list so that indexing and IndexOf work
            // and the codes stay aligned with the descriptions added below.
            _availableActivityCodes = GetLegalActivities().ToList();

            foreach (string activityCode in _availableActivityCodes)
            {
                string activityDescription = GetActivityDescription(activityCode);
                _availableActivityDescriptions.Add(activityDescription);
            }
        }

        public bool IsAddMode { get; private set; }

        public List<int> SelectedGroups { get; set; }

        public abstract bool ShowRemoveReplace { get; }

        public abstract bool ShowApplyFactor { get; }

        public abstract bool ShowApplyFactorPercent { get; set; }

        public abstract bool IsFlooringItem { get; }

        public abstract string ActivityCode { get; set; }

        public abstract string ActivityDescription { get; }

        public abstract string Cat { get; }

        /// <summary>
        /// Credit items never show depreciation, even when the estimate makes depreciation
        /// available.
        /// </summary>
        public virtual bool ShowDepreciation => _xm8EstOps.IsAvailable(AvailableEnum.Depreciation) && !CreditItem;

        public AddItemModel AddItemModel { get; set; }

        public virtual bool ShowLaborMinimums => _xm8ItemEntryOps.ShowLaborMinimums && !CreditItem;

        /// <summary>
        /// Overhead and profit is offered when any add-on is non-zero or the estimate makes
        /// line-item O&amp;P available.
        /// </summary>
        public bool ShowOverheadAndProfitItem => !_xm8ItemEntryOps.IsAddonsAllZero || _xm8EstOps.IsAvailable(AvailableEnum.AVAIL_INCLUDES_LINE_ITEM_OH_AND_P);

        public bool IsMetric => _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Info.IsMetric;

        /// <summary>
        /// Calls GetLaborMinimums on every read and exposes only the keys;
        /// SelectedLaborMinimumIndex indexes into this key list.
        /// </summary>
        public List<string> LaborMinimums => GetLaborMinimums().Keys.ToList();

        protected abstract Dictionary<string, string> GetLaborMinimums();
        
        protected abstract Tuple<string, string> GetSelectedLaborMinimum();

        protected abstract bool GetMinimumFromSelectedCode(string selectedCode, TransferMinimumDoc defaultMin, out TransferMinimumDoc result);

        public abstract int SelectedLaborMinimumIndex { get; set; }

        public virtual string LaborMinimumDescription
        {
            get
            {
                // Returns null when there are no labor minimums instead of indexing an empty list.
                if (LaborMinimums != null && LaborMinimums.Count > 0)
                    return LaborMinimums[SelectedLaborMinimumIndex];

                return null;
            }
        }

        /// <summary>
        /// Rebuilt on each read in the same order as _coverages, which is what lets
        /// SelectedCoverageIndex index both.
        /// </summary>
        public List<string> Coverages => _coverages.Select(c => _translator.CoverageDescToDisplay(c.Name)).ToList();

        public int SelectedCoverageIndex
        {
            // An unknown KnownCoverageID gives FindIndex -1, which is clamped to 0, so the first
            // coverage appears selected.
            get { return Math.Max(0, _coverages.FindIndex(c => c.ID == KnownCoverageID)); }
            set
            {
                // Out-of-range values are ignored and leave both the coverage and the sub-limit
                // unchanged.
                if (value < 0 || value >= Coverages.Count) //out of bounds
                    return;

                // Switching to a different coverage clears the sub-limit to 0, which reads back as
                // the NONE entry. Without this, a sub-limit ID from the old coverage would remain
                // selected.
                if (KnownCoverageID != _coverages.ElementAt(value).ID)
                {
                    KnownSubLimitCoverageID = 0;
                }

                KnownCoverageID = _coverages.ElementAt(value).ID;
            }
        }

        public virtual string SelectedCoverageDescription
        {
            get
            {
                if (Coverages != null && Coverages.Count > 0)
                    return Coverages[SelectedCoverageIndex];

                return null;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current KnownCoverageID, so it follows coverage
        /// changes without any cache to invalidate.
        /// </summary>
        private List<SubLimitDoc> SublimitDocs => GetCoverageSubLimitsDoc(KnownCoverageID);

        /// <summary>
        /// True only when the coverage has sub-limit documents, because NONE is added only to a
        /// non-empty list.
        /// </summary>
        public bool CoverageHasSubLimits => Sublimits.Count != 0;

        public List<string> Sublimits
        {
            get
            {
                List<string> coverageDescriptions =
                    SublimitDocs.Select(s => _translator.CoverageDescToDisplay(s.Feature)).ToList();

                // NONE is prepended only when sub-limits exist; a coverage without any yields an
                // empty list rather than a lone NONE.
                if (coverageDescriptions.Count != 0) {
                    coverageDescriptions.Insert(0, RS.NONE);
                }

                return coverageDescriptions;
            }
        }
        
        public int SelectedSubLimitCoverageIndex
        {
            get
            {
                // -1 signals that the current coverage has no sub-limits to pick from.
                if (SublimitDocs.Count == 0)
                    return -1;
                
                //Add one after adding NONE to the list of Sublimits
                return SublimitDocs.FindIndex(c => c.ID == KnownSubLimitCoverageID) + 1;
            }
            // Example: sub-limits A (ID 7) and B (ID 9) give Sublimits [NONE, A, B]; setting 2
            // stores ID 9, and the getter finds 9 at position 1 and returns 2. Setting 0 stores ID
            // 0, which matches no document, so FindIndex returns -1 and the getter returns 0, the
            // NONE entry.
            set
            {
                if (value < 0 || value >= Sublimits.Count) //out of bounds
                    return;
                
                //Need to add one to the index value because NONE is the first value in the list
                KnownSubLimitCoverageID = value == 0 ? 0 : SublimitDocs.ElementAt(value - 1).ID;
            }
        }
        
        public virtual string SelectedSubLimitCoverageDescription
        {
            get
            {
                if (Sublimits != null && Sublimits.Count > 0)
                {
                    // Guards the -1 index so that a -1 is never used to index the list.
                    if (SelectedSubLimitCoverageIndex == -1)
                        return null;
                    
                    return Sublimits[SelectedSubLimitCoverageIndex];
                }

                return null;
            }
        }

        public virtual string DepreciationTypeDescription
        {
            get
            {
                string depreciationType;
                // Returns null when DepreciationType is not one of the three mapped types.
                if (DepreciationTypesDict.TryGetValue(
                        DepreciationType, out depreciationType))
                {
                    return depreciationType;
                }

                return null;
            }
        }

        /// <summary>
        /// Values of this dictionary and its Keys enumerate in matching order, which keeps these
        /// display strings aligned with the types used by SelectedDepreciationTypeIndex.
        /// </summary>
        public List<string> AvailableDepreciationTypes => DepreciationTypesDict.Values.ToList();

        protected Dictionary<DeprecType, string> DepreciationTypesDict
        {
            get
            {
                if (_availableDepreciationTypes == null)
                {
                    // Maps each supported depreciation type (percent, age and amount) to its
                    // resource label.
                    _availableDepreciationTypes = new Dictionary<DeprecType, string>
                    {
                        {DeprecType.Percent, Ixrerio.Data.Res.RS.DEPRECIATE_BY_PERCENT},
                        {DeprecType.Age, Ixrerio.Data.Res.RS.DEPRECIATE_BY_AGE},
                        {DeprecType.Amount, Ixrerio.Data.Res.RS.DEPRECIATE_BY_AMOUNT},
                    };
                }
                return _availableDepreciationTypes;
            }
        }

        public int SelectedDepreciationTypeIndex
        {
            get
            {
                string depreciationDescription;
                // An unmapped type reads as index 0, the first entry, rather than -1.
                if (!DepreciationTypesDict.TryGetValue(DepreciationType, out depreciationDescription))
                {
                    return 0;
                }

                // The index is found by looking up the type's label in the value list, so it
                // matches the position the setter resolves through Keys.
                return AvailableDepreciationTypes.IndexOf(depreciationDescription);
            }
            set
            {
                // The index is mapped through the key list so that it points to the same position
                // as the label at that index in AvailableDepreciationTypes.
                List<DeprecType> types = DepreciationTypesDict.Keys.ToList();
                if (value < 0 || value >= types.Count) //out of bounds
                    return;

                DepreciationType = types[value];
            }
        }

        /// <summary>
        /// Write-only: the percentage is converted by CalculateDeprecPercent and stored in
        /// DepreciationAmount; the percentage itself is not kept.
        /// </summary>
        public double DepreciationPercentageAmount
        {
            set
            {
                DepreciationAmount = _xm8ItemEntryOps.CalculateDeprecPercent(value);
            }
        }

        public double MaxDepreciationPercent => _xm8ItemEntryOps.MaxDepreciationPercent;

        public List<string> AvailableDepreciationConditions => DepreciationConditionDict.Values.ToList();

        public int SelectedDepreciationConditionIndex
        {
            get
            {
                // Unlike the depreciation type index, an unmapped condition reads as -1 here, not
                // 0.
                return DepreciationConditionDict.Keys.ToList().IndexOf(DepreciationCondition);
            }
            set
            {
                List<DeprecCondition> conditions = DepreciationConditionDict.Keys.ToList();
                if (value < 0 || value >= conditions.Count) //out of bounds
                    return;

                DepreciationCondition = conditions[value];
            }
        }
        
        public virtual string DepreciationConditionDescription
        {
            get {
                string depreciationCondition;
                if (DepreciationConditionDict.TryGetValue(
                    DepreciationCondition, out depreciationCondition)) {
                    return depreciationCondition;
                }
                
                return null;
            }
        }

        private Dictionary<DeprecCondition, string> DepreciationConditionDict
        {
            get
            {
                if (_depreciationConditionDict == null)
                {
                    // Covers five conditions, each labelled by DeprecConditionMethods.GetName.
                    _depreciationConditionDict = new Dictionary<DeprecCondition, string>()
                    {
                        {DeprecCondition.Average, DeprecConditionMethods.GetName(DeprecCondition.Average)},
                        {DeprecCondition.AboveAverage, DeprecConditionMethods.GetName(DeprecCondition.AboveAverage)},
                        {
                            DeprecCondition.BelowAverage,
                            DeprecConditionMethods.GetName(DeprecCondition.BelowAverage)
                        },
                        {
                            DeprecCondition.New, DeprecConditionMethods.GetName(
                                DeprecCondition.New)
                        },
                        {
                            DeprecCondition.InsReplaced,
                            DeprecConditionMethods.GetName(DeprecCondition.InsReplaced)
                        },
                    };
                }

                return _depreciationConditionDict;
            }
        }

        /// <summary>
        /// A new list on each read; position 0 is recoverable and position 1 is non-recoverable,
        /// matching SelectedDepreciationOptionIndex.
        /// </summary>
        public List<string> AvailableDepreciationOptions => new List<string>()
        {
            Ixrerio.Data.Res.RS.DEPRECIATE_RECOVERABLE,
            Ixrerio.Data.Res.RS.DEPRECIATE_NON_RECOVERABLE,
        };

        public int SelectedDepreciationOptionIndex
        {
            get { return Recoverable ? 0 : 1; }
            // Only 0 means recoverable; any other value, including negative or out-of-range ones,
            // sets non-recoverable.
            set { Recoverable = (value == 0); }
        }

        public virtual string DepreciationOptionDescription
        {
            get { return AvailableDepreciationOptions[SelectedDepreciationOptionIndex]; }
        }

        public bool ContainsMultipleTaxJobTypes => _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Prm.SalesTaxes.ContainsMultTaxJobTypes();

        public string[] MultipleJobTaxTypeLabels
        {
            get
            {
                // Both sales-tax labels are read once and cached, so later changes to the
                // estimate's sales-tax labels are not reflected here.
                if (_multipleJobTaxTypeLabels == null)
                {
                    SalesTaxesDoc salesTaxesDoc = _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Prm.SalesTaxes;
                    _multipleJobTaxTypeLabels = new[]
                    {
                        salesTaxesDoc.TaxLabel1,
                        salesTaxesDoc.TaxLabel2
                    };
                }

                return _multipleJobTaxTypeLabels;
            }
        }

        /// <summary>
        /// Supplies the activity codes for SetupActivityArraysIfNeeded, which reads them only once
        /// per model.
        /// </summary>
        protected abstract IEnumerable<string> GetLegalActivities();

        public abstract TransferMinimumDoc Minimum { get; set; }
        protected abstract int KnownCoverageID {get; set; }
        protected abstract int KnownSubLimitCoverageID { get; set; }

        public abstract bool OPable { get; set; }
        public abstract bool Taxable { get; set; }
        public abstract int TaxJobType { get; set; }
        public abstract bool Homeowner { get; set; }
        public abstract bool CreditItem { get; set; }
        public abstract DeprecType DepreciationType { get; set; }
        public abstract double DepreciationAmount { get; set; }
        public abstract double Age { get; set; }
        public abstract DeprecCondition DepreciationCondition { get; set; }
        public abstract bool Recoverable { get; set; }

        /// <summary>
        /// Requires estimateOps to supply a non-null Translator; without one an ArgumentException
        /// is thrown. The coverages list is taken from itemEntryOps once here, and every coverage
        /// and sub-limit lookup uses it.
        /// </summary>
        public AbstractItemDetailModel(
            AddItemModel addItemModel, 
            IXm8ItemEntryOperations itemEntryOps, 
            IXm8EstimateOperations estimateOps, 
            bool isAddMode, 
            ISelectedGroupsNotifier selectionNotifier, 
            IAddedItemsManager addedItemsManager)
        {
            _xm8ItemEntryOps = itemEntryOps;
            _xm8EstOps = estimateOps;
            // Read before the null check, so a null estimateOps fails here with a
            // NullReferenceException rather than the ArgumentException below.
            _translator = _xm8EstOps.Translator;
            _addedItemsManager = addedItemsManager;
            if (_translator == null)
            {
                throw new ArgumentException("IXm8EstimateOperations.Xm8State.Translator cannot be null");
            }

            IsAddMode = isAddMode;
            AddItemModel = addItemModel;
            _transferItemHelper = new TransferItemHelper(_xm8ItemEntryOps);
            _coverages = _xm8ItemEntryOps.Coverages;
            _selectedGroupsNotifier = selectionNotifier;
        }

        /// <summary>
        /// Builds the key "Category~Selector", e.g. category "A" and selector "B" give "A~B"; a
        /// null document gives an empty string.
        /// </summary>
        public static string GetMinimumCode(MinimumDoc minDoc)
        {
            if (minDoc != null)
            {
                return minDoc.Category + "~" + minDoc.Selector;
            }
            else
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// Uses the same format as the MinimumDoc overload, so codes built from either document
        /// type for the same category and selector compare equal.
        /// </summary>
        public static string GetMinimumCode(TransferMinimumDoc transMinDoc)
        {
            if (transMinDoc != null)
            {
                return transMinDoc.Category + "~" + transMinDoc.Selector;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Translates the item's code for display, passing whether the embedded pricelist is
        /// non-English based.
        /// </summary>
        protected string GetCatSel(TransferItemDoc transferItem)
        {
            return _translator.ItemCodeToDisplay(transferItem.GetCode(),
                Xm8ItemEntryOps.EDPL.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
        }

        /// <summary>
        /// Copies the sub-limits of the coverage with the given ID into a new list; an ID that
        /// matches no coverage yields an empty list, which hides the sub-limit choices.
        /// </summary>
        private List<SubLimitDoc> GetCoverageSubLimitsDoc(int covID)
        {
            List<SubLimitDoc> availableCoverageSubLimits = new List<SubLimitDoc>();
            var selectedCov = _coverages.FirstOrDefault(c => c.ID == covID);
            if (selectedCov != null)
            {
                foreach (SubLimitDoc subLimit in selectedCov.SubLimits.Items)
                {
                    availableCoverageSubLimits.Add(subLimit);
                }
            }

            return availableCoverageSubLimits;
        }

        /// <summary>
        /// Passes the current SelectedGroups, which stays null until set, together with the
        /// manual-adjustment flag to the transfer helper's calculation.
        /// </summary>
        public string EvaluateCalc(TransferItemDoc item, bool isManuallyAdjusted)
        {
            return _transferItemHelper.EvaluateCalc(item, SelectedGroups, isManuallyAdjusted);
        }
    }
}
