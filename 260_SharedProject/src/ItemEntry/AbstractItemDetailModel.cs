/*
 * Abstract base for an item detail editor that turns pick-lists (activities, coverages, sublimits,
 * depreciation types, conditions and options, labor minimums) into display strings, with index
 * properties that map a list position to and from a value held in an abstract property that a
 * subclass implements. The activity lists, depreciation dictionaries and tax labels are built on
 * first read and cached. Coverages are taken from the item-entry operations once, in the
 * constructor. Every display string goes through the translator from the estimate operations, and
 * the constructor throws if that translator is null. The sublimit list gets a leading "none"
 * entry, so sublimit indexes run one ahead of the sublimit docs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreInterface;
using Sketch.Utils;
using Shared.Data;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.SyncQueue.Interfaces;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Xm8Operations;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

namespace Shared.Project.ItemEntry
{
    public abstract class AbstractItemDetailModel
    {
        protected ISelectedGroupsNotifier _selectedGroupsNotifier;
        public const int FactorValueDefault = 100;

        /// <summary>
        /// Lazily built caches where null means not built yet; only the members below write them
        /// and none resets them, so once built they keep their first contents for the life of the
        /// model.
        /// </summary>
        private Dictionary<DeprecType, string> _availableDepreciationTypes;
        private Dictionary<DeprecCondition, string> _depreciationConditionDict;
        private List<ICoverageDoc> _coverages;
        private string[] _multipleJobTaxTypeLabels;
        private List<string> _availableActivityDescriptions;
        private List<string> _availableActivityCodes;
        protected IXm8ItemEntryOperations _xm8ItemEntryOps;
        protected IXm8EstimateOperations _xm8EstOps;
        protected ISketchOperations _sketchOperations;
        protected TransferItemHelper _transferItemHelper;
        protected Core.Interface.ITables.Translator _translator;
        protected IAddedItemsManager _addedItemsManager;
        public IXm8ItemEntryOperations Xm8ItemEntryOps { get { return _xm8ItemEntryOps; } }

        /// <summary>
        /// Raised only by the SelectedActivityIndex setter after ActivityCode is assigned;
        /// assigning ActivityCode directly does not raise it.
        /// </summary>
        public Action ActivityChanged;

        public abstract string ActivityCode { get; set; }
        public int SelectedActivityIndex
        {
            // List.IndexOf returns -1 when the current ActivityCode is not among the legal
            // activities.
            get { return AvailableActivityCodes.IndexOf(ActivityCode); }
            set
            {
                // Negative indexes are ignored, but an index past the end throws from the list
                // indexer before the event fires.
                if (value >= 0)
                {
                    ActivityCode = AvailableActivityCodes[value];
                    //fire an event to notify the view that the activity has changed.
                    ActivityChanged?.Invoke();
                }
            }
        }
        public abstract string ActivityDescription { get; }
        public virtual List<string> AvailableActivityDescriptions
        {
            get
            {
                SetupActivityArraysIfNeeded();
                return _availableActivityDescriptions;
            }
        }

        public virtual List<string> AvailableActivityCodes
        {
            get
            {
                SetupActivityArraysIfNeeded();
                return _availableActivityCodes;
            }
        }
        /// <summary>
        /// Enumerated once, on the first read of either activity list, and its order fixes the
        /// order of both lists.
        /// </summary>
        protected abstract IEnumerable<string> GetLegalActivities();

        //return a description like: "Demolition (DEMO)"
        private string GetActivityDescription(string activityCode)
        {
            string actCode = activityCode;
            // Both the code and the description are converted to display form separately before
            // they are combined.
            string actCodeToDisplay = _translator.ActCodeToDisplay(actCode);
            string actDesc = ActivityInfo.GetActivityDescription(actCode);
            string actDescToDisplay = _translator.ActDescToDisplay(actCode, actDesc);
            return $"{actDescToDisplay} ({actCodeToDisplay})";
        }

        //poppulate the arrays if needed.
        private void SetupActivityArraysIfNeeded()
        {
            //notice we check for null or the list might be equal zero.
            if (_availableActivityDescriptions != null && _availableActivityCodes != null)
                return;

            // Descriptions are added in the same order as the codes, so one index picks the same
            // activity in both lists.
            _availableActivityDescriptions = new List<string>();
            _availableActivityCodes = GetLegalActivities().ToList();

            foreach (var actCode in _availableActivityCodes)
            {
                string actDescr = GetActivityDescription(actCode);
                _availableActivityDescriptions.Add(actDescr);
            }
        }
        #region General
        public bool IsAddMode { get; private set; }
        public List<int> SelectedGroups { get; set; }
        public AddItemModel AddItemModel { get; set; }
        #endregion
        #region Settings
        /// <summary>
        /// Credit items never show depreciation, even when the feature is available.
        /// </summary>
        public virtual bool ShowDepreciation { get { return _xm8EstOps.IsAvailable(AvailableEnum.Depreciation) && !CreditItem; } }
        public abstract bool ShowRemoveReplace { get; }
        public abstract bool ShowApplyFactor { get; }
        public abstract bool ShowApplyFactorPercent { get; set; }
        public virtual bool ShowLaborMinimums { get { return _xm8ItemEntryOps.ShowLaborMinimums && !CreditItem; } }
        public abstract bool IsFlooringItem { get; }
        /// <summary>
        /// Shown when any addon is non-zero or when per-item overhead and profit is available.
        /// </summary>
        public bool ShowOverheadAndProfitItem { get { return !_xm8ItemEntryOps.AreAddonsAllZero || _xm8EstOps.IsAvailable(AvailableEnum.PER_ITEM_OP); } }
        public abstract string Cat { get; }
        #endregion
        #region Measurement

        public bool IsMetric
        {
            get { return _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Info.IsMetric; }
        }

        protected abstract Dictionary<string, string> GetLaborMinimums();
        public List<string> LaborMinimums
        {
            // GetLaborMinimums is called again on each read, and only its keys are listed, in the
            // dictionary's enumeration order.
            get { return GetLaborMinimums().Keys.ToList(); }
        }
        public virtual string LaborMinimumDescription
        {
            // An empty or null list gives null; otherwise the subclass index must be within range
            // or the indexer throws.
            get { return LaborMinimums?.Count > 0 ? LaborMinimums[SelectedLaborMinimumIndex] : null; }
        }

        protected abstract Tuple<string, string> GetSelectedLaborMinimum();
        protected abstract bool GetMinimumFromSelectedCode(
            string selectedCode,
            TransferMinimumDoc defaultMin,
            out TransferMinimumDoc result);

        public List<string> Coverages
        {
            // Rebuilt on every read; position i is always the translated name of _coverages[i],
            // which the coverage index properties rely on.
            get { return _coverages.Select(c => _translator.CoverageDescToDisplay(c.Name)).ToList(); }
        }

        protected abstract int KnownCoverageID { get; set; }

        private List<SubLimitDoc> SublimitDocs
        {
            // Rebuilt on each read from the coverage whose ID equals KnownCoverageID, and empty
            // when no coverage matches.
            get { return GetCoverageSubLimitsDoc(KnownCoverageID); }
        }

        protected abstract int KnownSubLimitCoverageID { get; set; }

        public List<string> Sublimits
        {
            get
            {
                var subLimits = SublimitDocs.Select(s => _translator.CoverageDescToDisplay(s.Feature)).ToList();
                // "None" is inserted only when there is at least one sublimit, so for sublimit
                // docs A and B the list is ["None", A, B], and a coverage without sublimits gives
                // an empty list.
                if (subLimits.Count != 0)
                {
                    subLimits.Insert(0, Shared.Res.RS.NONE);
                }
                return subLimits;
            }
        }

        public abstract int SelectedLaborMinimumIndex { get; set; }

        public abstract TransferMinimumDoc Minimum { get; set; }

        public abstract bool OPable { get; set; }
        public abstract bool Taxable { get; set; }
        public abstract int TaxJobType { get; set; }
        public bool ContainsMultipleTaxJobTypes
        {
            get
            {
                return _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Prm.SalesTaxes.ContainsMultTaxJobTypes();
            }
        }
        public string[] MultipleJobTaxTypeLabels
        {
            get
            {
                // Built on first read and cached, always with exactly two entries, the first and
                // second tax labels.
                if (_multipleJobTaxTypeLabels == null)
                {
                    var taxes = _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Prm.SalesTaxes;
                    _multipleJobTaxTypeLabels = new[]
                    {
                        taxes.TaxLabel1, taxes.TaxLabel2
                    };
                }
                return _multipleJobTaxTypeLabels;
            }
        }

        public int SelectedCoverageIndex
        {
            get
            {
                // FindIndex gives -1 when no coverage matches KnownCoverageID, and Math.Max turns
                // that into 0, so the first coverage is reported even though the stored ID
                // differs.
                return Math.Max(0, _coverages.FindIndex(c => c.ID == KnownCoverageID));
            }
            set
            {
                // Out-of-range indexes are ignored silently and leave both IDs unchanged.
                if (value < 0 || value >= Coverages.Count)
                {
                    return;
                }
                // Picking a different coverage resets the sublimit to 0 ("None"), because the old
                // sublimit belongs to the old coverage. This comparison must run before
                // KnownCoverageID is overwritten.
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
                return Coverages?.Count > 0 ? Coverages[SelectedCoverageIndex] : null;
            }
        }

        public bool CoverageHasSubLimits
        {
            get { return Sublimits.Count != 0; }
        }

        public int SelectedSubLimitCoverageIndex
        {
            get
            {
                // -1 signals that the current coverage has no sublimits.
                if (SublimitDocs.Count == 0)
                {
                    return -1;
                }
                // The +1 skips the leading "None" entry. For sublimit IDs [7, 9] and a known ID of
                // 9, the result is 2, which is Sublimits[2]. A known ID of 0, or one that is not
                // found, gives -1 + 1 = 0, which is "None".
                return SublimitDocs.FindIndex(c => c.ID == KnownSubLimitCoverageID) + 1;
            }
            set
            {
                if (value < 0 || value >= Sublimits.Count)
                {
                    return;
                }
                // Index 0 stores 0 ("None"); any other index n stores the ID of SublimitDocs[n -
                // 1], so index 2 with IDs [7, 9] stores 9.
                KnownSubLimitCoverageID = value == 0 ? 0 : SublimitDocs.ElementAt(value - 1).ID;
            }
        }

        public virtual string SelectedSubLimitCoverageDescription
        {
            get
            {
                if (Sublimits?.Count > 0)
                {
                    if (SelectedSubLimitCoverageIndex == -1)
                    {
                        //this means that the sub limit coverage ID for this item doesn't exist in the coverage collection.
                        return null;
                    }
                    return Sublimits[SelectedSubLimitCoverageIndex];
                }
                return null;
            }
        }

        public virtual string DepreciationTypeDescription
        {
            get
            {
                string type;
                // Null when the subclass's type is not one of the three listed.
                return DepreciationTypesDict.TryGetValue(DepreciationType, out type) ? type : null;
            }
        }

        public List<string> AvailableDepreciationTypes
        {
            get { return DepreciationTypesDict.Values.ToList(); }
        }

        protected Dictionary<DeprecType, string> DepreciationTypesDict
        {
            get
            {
                // Built once. For a single Dictionary, Keys and Values enumerate in matching
                // order, which the index properties depend on to pair a position with a type.
                return _availableDepreciationTypes ?? (_availableDepreciationTypes = new Dictionary<DeprecType, string>
                {
                    {DeprecType.Percent, RS.DEPRECIATE_BY_PERCENT},
                    {DeprecType.Age, RS.DEPRECIATE_BY_AGE},
                    {DeprecType.Amount, RS.DEPRECIATE_BY_AMOUNT},
                });
            }
        }
        public abstract DeprecType DepreciationType { get; set; }
        public int SelectedDepreciationTypeIndex
        {
            get
            {
                string typeName;
                // Maps the type to its name and then to that name's position among the values; a
                // type that is not listed reports 0.
                return DepreciationTypesDict.TryGetValue(DepreciationType, out typeName)
                    ? AvailableDepreciationTypes.IndexOf(typeName)
                    : 0;
            }
            set
            {
                var validTypeArray = DepreciationTypesDict.Keys.ToList();
                if (value < 0 || value >= validTypeArray.Count)
                {
                    return;
                }
                DepreciationType = validTypeArray[value];
            }
        }

        public double DepreciationPercentageAmount
        {
            // Write-only: the percentage is converted by CalculateDeprecPercent and stored as
            // DepreciationAmount, so the percentage itself is not kept.
            set { DepreciationAmount = _xm8ItemEntryOps.CalculateDeprecPercent(value); }
        }

        public double MaxDepreciationPercent
        {
            get { return _xm8ItemEntryOps.MaxDepreciationPercent; }
        }
        public List<string> AvailableDepreciationConditions
        {
            get { return DepreciationConditionDict.Values.ToList(); }
        }

        public abstract double DepreciationAmount { get; set; }
        public abstract double Age { get; set; }
        public int SelectedDepreciationConditionIndex
        {
            // -1 when the current condition is not one of the five listed.
            get { return DepreciationConditionDict.Keys.ToList().IndexOf(DepreciationCondition); }
            set
            {
                var validConditionArray = DepreciationConditionDict.Keys.ToList();
                if (value < 0 || value >= validConditionArray.Count)
                {
                    return;
                }
                DepreciationCondition = validConditionArray[value];
            }
        }

        public virtual string DepreciationConditionDescription
        {
            get
            {
                string condition;
                return DepreciationConditionDict.TryGetValue(DepreciationCondition, out condition) ? condition : null;
            }
        }

        public abstract DeprecCondition DepreciationCondition { get; set; }
        private Dictionary<DeprecCondition, string> DepreciationConditionDict
        {
            get
            {
                return _depreciationConditionDict ?? (_depreciationConditionDict = new Dictionary<DeprecCondition, string>
                {
                    { DeprecCondition.Average, DeprecConditionMethods.GetName(DeprecCondition.Average) },
                    { DeprecCondition.AboveAverage, DeprecConditionMethods.GetName(DeprecCondition.AboveAverage) },
                    { DeprecCondition.BelowAverage, DeprecConditionMethods.GetName(DeprecCondition.BelowAverage) },
                    { DeprecCondition.New, DeprecConditionMethods.GetName(DeprecCondition.New) },
                    { DeprecCondition.InsReplaced, DeprecConditionMethods.GetName(DeprecCondition.InsReplaced) },
                });
            }
        }

        public List<string> AvailableDepreciationOptions
        {
            get
            {
                // A new list on each read; position 0 is recoverable and 1 is non-recoverable,
                // matching SelectedDepreciationOptionIndex.
                return new List<string>
                {
                    RS.DEPRECIATE_RECOVERABLE,
                    RS.DEPRECIATE_NON_RECOVERABLE,
                };
            }
        }

        public int SelectedDepreciationOptionIndex
        {
            get { return Recoverable ? 0 : 1; }
            set
            {
                // Only 0 means recoverable; any other value, including negative or large ones,
                // sets non-recoverable.
                Recoverable = value == 0;
            }
        }

        public virtual string DepreciationOptionDescription
        {
            get { return AvailableDepreciationOptions[SelectedDepreciationOptionIndex]; }
        }

        public abstract bool Recoverable { get; set; }

        public abstract bool Homeowner { get; set; }

        public abstract bool CreditItem { get; set; }
        #endregion

        public static string GetMinimumCode(MinimumDoc minDoc)
        {
            // Builds "Category~Selector" (category A and selector B give "A~B"), and gives an
            // empty string for a null doc.
            return minDoc != null ? minDoc.Category + "~" + minDoc.Selector : string.Empty;
        }

        public static string GetMinimumCode(TransferMinimumDoc transMinDoc)
        {
            return transMinDoc != null ? transMinDoc.Category + "~" + transMinDoc.Selector : string.Empty;
        }

        public AbstractItemDetailModel(AddItemModel addItemModel, IXm8ItemEntryOperations itemEntryOps,
            IXm8EstimateOperations estimateOps, ISketchOperations sketchOperations, bool isAddMode,
            ISelectedGroupsNotifier selectionNotifier, IAddedItemsManager addedItemsManager,
            TransferItemHelper transferItemHelper)
        {
            _xm8ItemEntryOps = itemEntryOps;
            _xm8EstOps = estimateOps;
            _sketchOperations = sketchOperations;
            // The translator is read before the null check, and the fields assigned above stay set
            // even when the check throws.
            _translator = _xm8EstOps.Translator;
            _addedItemsManager = addedItemsManager;
            if (_translator == null)
            {
                throw new ArgumentException("IXm8EstimateOperations.Xm8State.Translator cannot be null");
            }
            IsAddMode = isAddMode;
            AddItemModel = addItemModel;
            _transferItemHelper = transferItemHelper;
            // This list is what every coverage and sublimit member reads.
            _coverages = _xm8ItemEntryOps.Coverages;
            _selectedGroupsNotifier = selectionNotifier;
        }

        /// <summary>
        /// Returns the display code of a transfer item.
        /// </summary>
        protected string GetCatSel(TransferItemDoc transferItem)
        {
            // The embedded pricelist's NonEnglishBased flag tells the translator how to render the
            // item code.
            return _translator.ItemCodeToDisplay(transferItem.GetCode(), Xm8ItemEntryOps.EDPL.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
        }

        private List<SubLimitDoc> GetCoverageSubLimitsDoc(int covID)
        {
            var subLimitDoc = new List<SubLimitDoc>();
            // No matching coverage yields an empty list; the typed foreach casts each SubLimits
            // item to SubLimitDoc.
            var covoerage = _coverages.FirstOrDefault(c => c.ID == covID);
            if (covoerage != null)
            {
                foreach (SubLimitDoc sub in covoerage.SubLimits.Items)
                {
                    subLimitDoc.Add(sub);
                }
            }
            return subLimitDoc;
        }

        public string EvaluateCalc(TransferItemDoc item, bool isManuallyAdjusted = false)
        {
            // Evaluates using whichever groups are in SelectedGroups when it is called.
            return _transferItemHelper.EvaluateCalc(item, SelectedGroups, isManuallyAdjusted);
        }
    }
}
