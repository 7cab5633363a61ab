/*
 * Defines the progress tracker, the options object and the result types used by PLCompareMerge.
 * PLCompareMergeProgress counts processed steps against a total and calls the notify callback on
 * each new whole percentage, which is where a caller can set Abort. PLCompareMergeInfo holds the
 * two price lists, the compare and merge switches and the source-to-target ID maps. Each result
 * records where an entry exists, which fields differ and whether it is selected and merged; typed
 * result lists and grouped containers add counts, select-all and progress sizing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.PL
{
    // Merge process and results
    public class PLCompareMergeProgress
    {
        // Data
        internal int _processedCount;
        /// <summary>
        /// Total that percentages are measured against; the caller sets it before the first step.
        /// </summary>
        internal int _totalDataPointsToProcess;
        /// <summary>
        /// Highest percentage already reported; it starts at 0, so the first callback comes when
        /// the count reaches 1%.
        /// </summary>
        internal int _lastPercentageNotified;
        /// <summary>
        /// Tells the callback which phase is running; the gather and reset steps switch it for
        /// their duration and put it back.
        /// </summary>
        internal PLCompareMergeProcess _currentProcess;
        /// <summary>
        /// Results being filled, exposed to the callback as CurrentResults; typed as object so one
        /// tracker serves every section's result type.
        /// </summary>
        internal object _results;
        /// <summary>
        /// Set by the callback through Abort; once set, every later step that reaches the callback
        /// reports false.
        /// </summary>
        internal bool _abort;
        /// <summary>
        /// Optional; when null, steps are only counted and no abort can be reported.
        /// </summary>
        internal PLCompareMergeProgressNotify _notify;

        // Properties
        public int ProcessedCount { get { return _processedCount; } }
        public int TotalDataPointsToProcess { get { return _totalDataPointsToProcess; } }
        public PLCompareMergeProcess CurrentProcess { get { return _currentProcess; } }
        public object CurrentResults { get { return _results; } }
        public bool Abort { get { return _abort; } set { _abort = value; } }

        // Methods
        internal bool IncreaseProgressCount(int incr)
        {
            // Increase processed count
            _processedCount += incr;

            // Notify requester
            if (_notify != null)
            {
                // Truncated whole percentage. With a total of 200, 3 steps give 1 and 5 steps give
                // 2; the callback runs only when this rises above the last reported value, so a
                // step that adds several points still makes one call.
                int percentage = (int)((double)_processedCount / (double)_totalDataPointsToProcess * 100);
                if (percentage > _lastPercentageNotified)
                {
                    _notify(this);
                    // Returns false right after the callback sets Abort, leaving the last reported
                    // percentage unchanged; with no callback this method never reports an abort.
                    if (Abort) return false; // Abort
                    _lastPercentageNotified = percentage;
                }
            }

            return true;
        }

        /// <summary>
        /// Charges 2 steps for a result present in both lists and 1 otherwise, matching what
        /// ProgressBarCount budgets for the same result.
        /// </summary>
        internal bool IncreaseProgressCount(PLCompareResultBase result)
        {
            if (result.ExistsIn == PLCompareExistsIn.Both) return IncreaseProgressCount(2);
            else return IncreaseProgressCount(1);
        }
    }

    /// <summary>
    /// Options and shared state for one compare and merge run. Most compare and auto-merge switches
    /// default to on; AutoMergeAll, AutoMergeItems, ShowTargetItemsNotInSource and
    /// MergeAllCustomGraphics default to off and ItemDiffPercent to 0. The ID maps live here so
    /// that every section and every PLCompareMerge built on this object shares them.
    /// </summary>
    public class PLCompareMergeInfo
    {
        // Data
        private PriceList _source;
        private PriceList _target;
        /// <summary>
        /// Written into each price list's document when Source or Target is assigned, so it has to
        /// be set before them to reach those documents.
        /// </summary>
        private LaborEfficienciesType _laborEfficiencies;
        private bool _autoMergeAll;
        private bool _autoMergeItems;
        private int _itemDiffPercent;
        private bool _showTargetItemsNotInSource;
        private bool _compareBurden = true;
        private bool _autoMergeBurden = true;
        private bool _mergeBurdenUpdateLaborRates = true;
        private bool _compareComponents = true;
        private bool _autoMergeComponents = true;
        private bool _mergeComponentUpdateUnitPrices = true;
        private bool _compareSupportingEvents = true;
        private bool _autoMergeSupportingEvents = true;
        private bool _mergeSupportingEventsUpdateUnitPrices = true;
        private bool _compareSalesTaxes = true;
        private bool _compareItems = true;
        private bool _compareItemAll = true;
        private bool _compareItemCalc = true;
        private bool _compareItemAssemblies = true;
        private bool _compareItemDefaultActivity = true;
        private bool _compareItemDescription = true;
        private bool _compareItemUnitPrice = true;
        private bool _compareItemPriceAttributes = true;
        private bool _compareItemUnit = true;
        private bool _compareItemDefinitions = true;
        private bool _compareLaborMinimums = true;
        private bool _autoMergeLaborMinimums = true;

        // Properties
        public PriceList Source
        {
            get { return _source; }
            // Assigning null throws at the PLDoc access; the value written is whatever
            // LaborEfficiencies holds at that moment.
            set { _source = value; _source.PLDoc.LaborEfficienciesType = _laborEfficiencies; }
        }

        public PriceList Target
        {
            get { return _target; }
            set { _target = value; _target.PLDoc.LaborEfficienciesType = _laborEfficiencies; }
        }

        public LaborEfficienciesType LaborEfficiencies { get { return _laborEfficiencies; } set { _laborEfficiencies = value; } }
        public bool AutoMergeAll { get { return _autoMergeAll; } set { _autoMergeAll = value; } }
        public bool CompareBurden { get { return _compareBurden; } set { _compareBurden = value; } }
        /// <summary>
        /// Each AutoMerge getter ORs in AutoMergeAll, so turning that on forces every section's
        /// auto-merge whatever its own setting.
        /// </summary>
        public bool AutoMergeBurden { get { return _autoMergeBurden || _autoMergeAll; } set { _autoMergeBurden = value; } }
        public bool MergeBurdenUpdateLaborRates { get { return _mergeBurdenUpdateLaborRates; } set { _mergeBurdenUpdateLaborRates = value; } }
        public bool CompareComponents { get { return _compareComponents; } set { _compareComponents = value; } }
        public bool AutoMergeComponents { get { return _autoMergeComponents || _autoMergeAll; } set { _autoMergeComponents = value; } }
        public bool MergeComponentUpdateUnitPrices { get { return _mergeComponentUpdateUnitPrices; } set { _mergeComponentUpdateUnitPrices = value; } }
        public bool CompareSupportingEvents { get { return _compareSupportingEvents; } set { _compareSupportingEvents = value; } }
        public bool AutoMergeSupportingEvents { get { return _autoMergeSupportingEvents || _autoMergeAll; } set { _autoMergeSupportingEvents = value; } }
        public bool MergeSupportingEventsUpdateUnitPrices { get { return _mergeSupportingEventsUpdateUnitPrices; } set { _mergeSupportingEventsUpdateUnitPrices = value; } }
        public bool CompareSalesTaxes { get { return _compareSalesTaxes; } set { _compareSalesTaxes = value; } }
        public bool CompareItems { get { return _compareItems; } set { _compareItems = value; } }
        public bool AutoMergeItems { get { return _autoMergeItems || _autoMergeAll; } set { _autoMergeItems = value; } }

        /// <summary>
        /// CompareItemAll defaults to true and is ORed into every CompareItem getter below, so
        /// clearing one aspect has an effect only once CompareItemAll is cleared too.
        /// </summary>
        public bool CompareItemAll { get { return _compareItemAll; } set { _compareItemAll = value; } }
        public bool CompareItemCalc { get { return _compareItemCalc || _compareItemAll; } set { _compareItemCalc = value; } }
        public bool CompareItemAssemblies { get { return _compareItemAssemblies || _compareItemAll; } set { _compareItemAssemblies = value; } }
        public bool CompareItemDefaultActivity { get { return _compareItemDefaultActivity || _compareItemAll; } set { _compareItemDefaultActivity = value; } }
        public bool CompareItemDescription { get { return _compareItemDescription || _compareItemAll; } set { _compareItemDescription = value; } }
        public bool CompareItemUnitPrice { get { return _compareItemUnitPrice || _compareItemAll; } set { _compareItemUnitPrice = value; } }
        public bool CompareItemPriceAttributes { get { return _compareItemPriceAttributes || _compareItemAll; } set { _compareItemPriceAttributes = value; } }
        public bool CompareItemUnit { get { return _compareItemUnit || _compareItemAll; } set { _compareItemUnit = value; } }
        public bool CompareItemDefinitions { get { return _compareItemDefinitions || _compareItemAll; } set { _compareItemDefinitions = value; } }

        public bool CompareLaborMinimums { get { return _compareLaborMinimums; } set { _compareLaborMinimums = value; } }
        public bool AutoMergeLaborMinimums { get { return _autoMergeLaborMinimums || _autoMergeAll; } set { _autoMergeLaborMinimums = value; } }

        /// <summary>
        /// Whole-percent threshold for flagging activity price differences; 0 or less flags any
        /// positive difference.
        /// </summary>
        public int ItemDiffPercent { get { return _itemDiffPercent; } set { _itemDiffPercent = value; } }
        /// <summary>
        /// Target-only entries are added to results only when this is set, except in the labor
        /// burden walk, which records them whatever it says.
        /// </summary>
        public bool ShowTargetItemsNotInSource { get { return _showTargetItemsNotInSource; } set { _showTargetItemsNotInSource = value; } }
        /// <summary>
        /// When set, per-item graphic copying is skipped and graphics are left to
        /// PLCompareMerge.MergeAllCustomGraphics.
        /// </summary>
        public bool MergeAllCustomGraphics { get; set; }
        
        // Maps from source cmp/spt ids to target cmp/spt ids (internal)
        internal Dictionary<int, int> _labCmpIDMap = new Dictionary<int, int>();
        /// <summary>
        /// Filled by the compares, by merges that copy entries, and by FillInIDMaps; read when item
        /// assemblies are given target IDs.
        /// </summary>
        internal Dictionary<int, int> _matCmpIDMap = new Dictionary<int, int>();
        internal Dictionary<int, int> _equCmpIDMap = new Dictionary<int, int>();
        internal Dictionary<int, int> _labSptIDMap = new Dictionary<int, int>();
        internal Dictionary<int, int> _matSptIDMap = new Dictionary<int, int>();
        internal Dictionary<int, int> _equSptIDMap = new Dictionary<int, int>();
        /// <summary>
        /// Labor minimum IDs, keyed the same way as the maps above.
        /// </summary>
        internal Dictionary<int, int> _labMinIDMap = new Dictionary<int, int>();
    }

    /// <summary>
    /// State shared by every result: where the entry exists, whether it is selected for merge, and
    /// whether it has been merged.
    /// </summary>
    public class PLCompareResultBase
    {
        // Data
        private bool _selectedForMerge;
        /// <summary>
        /// SelectedForMerge reads false once this is set, so merged entries drop out of
        /// SelectedForMergeCount and ProgressBarCount, and a repeated merge skips them; no member
        /// of this class clears it.
        /// </summary>
        internal bool _merged;
        internal PLCompareExistsIn _existsIn;
        
        // Properties
        public bool SelectedForMerge { get { return (_selectedForMerge && !_merged); } set { _selectedForMerge = value; } }
        public bool Merged { get { return _merged; } }
        public PLCompareExistsIn ExistsIn { get { return _existsIn; } }
    }

    /// <summary>
    /// Untyped list behind every typed result list; the subclasses add a typed Add and hide the
    /// indexer with one that casts.
    /// </summary>
    public class PLCompareResultsBase
    {
        // Data
        protected List<PLCompareResultBase> _list = new List<PLCompareResultBase>();

        // Properties
        public PLCompareResultBase this[int n]
        {
            get { return _list[n]; }
        }

        public int Count { get { return _list.Count; } }

        /// <summary>
        /// Counts entries not yet merged, selected or not.
        /// </summary>
        public int NonMergedCount
        {
            get
            {
                int count = 0;

                foreach (PLCompareResultBase result in _list)
                    if (!result.Merged) ++count;

                return count;
            }
        }

        /// <summary>
        /// Counts entries that are selected and not yet merged; the merge entry points return early
        /// when it is 0.
        /// </summary>
        public int SelectedForMergeCount
        {
            get
            {
                int count = 0;

                foreach (PLCompareResultBase result in _list)
                    if (result.SelectedForMerge) ++count;

                return count;
            }
        }

        /// <summary>
        /// Sets the stored selection flag on every entry, merged or not; merged ones still read as
        /// unselected.
        /// </summary>
        public void SelectAllForMerge()
        {
            foreach (PLCompareResultBase result in _list)
                result.SelectedForMerge = true;
        }

        // Internal methods
        internal int ProgressBarCount
        {
            // Sizes a merge run: 2 steps per selected Both entry and 1 per other selected entry,
            // the same charges IncreaseProgressCount(result) makes. Example: two Both entries and
            // three Source entries selected give 7.
            get
            {
                int count = 0;

                foreach (PLCompareResultBase result in _list)
                {
                    if (result.SelectedForMerge)
                    {
                        if (result.ExistsIn == PLCompareExistsIn.Both) count += 2;
                        else ++count;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Lets a list be rebuilt from scratch, as the combined item list is.
        /// </summary>
        internal void Clear()
        {
            _list.Clear();
        }
    }

    // Results: Burden
    public class PLCompareLaborBurdenResult : PLCompareResultBase
    {
        // Data
        internal bool _rateDiffers;
        
        // Constructor
        public PLCompareLaborBurdenResult(string type, PLCompareExistsIn existsIn)
        {
            // Type is the burden tax key the merge uses to find the entry again on both sides; the
            // compare sets the rate flag through the internal field.
            Type = type;
            _existsIn = existsIn;
        }

        // Properties
        public string Type { get; private set; }
        public bool RateDiffers { get { return _rateDiffers; } }
    }

    /// <summary>
    /// Typed list of labor burden results; Add accepts only this result type, which keeps the
    /// casting indexer valid.
    /// </summary>
    public class PLCompareLaborBurdenResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareLaborBurdenResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareLaborBurdenResult this[int n] { get { return (PLCompareLaborBurdenResult)_list[n]; } }
    }

    /// <summary>
    /// Workers' comp result keyed by labor component Code, with separate type and amount flags, so
    /// a merge copies only the part that changed.
    /// </summary>
    public class PLCompareWorkersCompResult : PLCompareResultBase
    {
        // Data
        internal bool _typeDiffers;
        internal bool _amountDiffers;
        
        // Constructor
        public PLCompareWorkersCompResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool TypeDiffers { get { return _typeDiffers; } }
        public bool AmountDiffers { get { return _amountDiffers; } }
    }

    public class PLCompareWorkersCompResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareWorkersCompResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareWorkersCompResult this[int n] { get { return (PLCompareWorkersCompResult)_list[n]; } }
    }

    /// <summary>
    /// Fringe benefits result keyed by labor component Code, with separate amount and percent
    /// flags.
    /// </summary>
    public class PLCompareFringeBenefitsResult : PLCompareResultBase
    {
        // Data
        internal bool _amountDiffers;
        internal bool _rateDiffers;

        // Constructor
        public PLCompareFringeBenefitsResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool AmountDiffers { get { return _amountDiffers; } }
        public bool RateDiffers { get { return _rateDiffers; } }
    }

    public class PLCompareFringeBenefitsResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareFringeBenefitsResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareFringeBenefitsResult this[int n] { get { return (PLCompareFringeBenefitsResult)_list[n]; } }
    }

    /// <summary>
    /// General liability result keyed by labor component Code; the one flag covers the percent.
    /// </summary>
    public class PLCompareGeneralLiabilityResult : PLCompareResultBase
    {
        // Data
        internal bool _rateDiffers;

        // Constructor
        public PLCompareGeneralLiabilityResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool RateDiffers { get { return _rateDiffers; } }
    }

    public class PLCompareGeneralLiabilityResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareGeneralLiabilityResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareGeneralLiabilityResult this[int n] { get { return (PLCompareGeneralLiabilityResult)_list[n]; } }
    }

    // Results: Components
    public class PLCompareLaborComponentResult : PLCompareResultBase
    {
        // Data
        internal bool _descDiffers;
        internal bool _baseDiffers;
        internal bool _markupDiffers;
        internal bool _bscDescDiffers;
        internal bool _bscQtyDiffers;
        internal bool _taxableDiffers;

        // Constructor
        public PLCompareLaborComponentResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool DescDiffers { get { return _descDiffers; } }
        public bool BaseDiffers { get { return _baseDiffers; } }
        public bool MarkupDiffers { get { return _markupDiffers; } }
        public bool BSCDescDiffers { get { return _bscDescDiffers; } }
        public bool BSCQtyDiffers { get { return _bscQtyDiffers; } }
        public bool TaxableDiffers { get { return _taxableDiffers; } }
    }

    /// <summary>
    /// Typed list of labor component results; as in every typed list, only Add fills it.
    /// </summary>
    public class PLCompareLaborComponentResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareLaborComponentResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareLaborComponentResult this[int n] { get { return (PLCompareLaborComponentResult)_list[n]; } }
    }

    /// <summary>
    /// Material component result with one flag per compared field; ContractorSuppiedDiffers is the
    /// name the material merge reads for the contractor-supplied flag.
    /// </summary>
    public class PLCompareMaterialComponentResult : PLCompareResultBase
    {
        // Data
        internal bool _descDiffers;
        internal bool _unitDiffers;
        internal bool _unitPriceDiffers;
        internal bool _taxableDiffers;
        internal bool _contractorSuppliedDiffers;

        // Constructor
        public PLCompareMaterialComponentResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool DescDiffers { get { return _descDiffers; } }
        public bool UnitDiffers { get { return _unitDiffers; } }
        public bool UnitPriceDiffers { get { return _unitPriceDiffers; } }
        public bool TaxableDiffers { get { return _taxableDiffers; } }
        public bool ContractorSuppiedDiffers { get { return _contractorSuppliedDiffers; } }
    }

    public class PLCompareMaterialComponentResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareMaterialComponentResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareMaterialComponentResult this[int n] { get { return (PLCompareMaterialComponentResult)_list[n]; } }
    }

    /// <summary>
    /// Equipment component result; like the material result but without a contractor-supplied flag.
    /// </summary>
    public class PLCompareEquipmentComponentResult : PLCompareResultBase
    {
        // Data
        internal bool _descDiffers;
        internal bool _unitDiffers;
        internal bool _unitPriceDiffers;
        internal bool _taxableDiffers;

        // Constructor
        public PLCompareEquipmentComponentResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool DescDiffers { get { return _descDiffers; } }
        public bool UnitDiffers { get { return _unitDiffers; } }
        public bool UnitPriceDiffers { get { return _unitPriceDiffers; } }
        public bool TaxableDiffers { get { return _taxableDiffers; } }
    }

    public class PLCompareEquipmentComponentResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareEquipmentComponentResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareEquipmentComponentResult this[int n] { get { return (PLCompareEquipmentComponentResult)_list[n]; } }
    }

    // Results: Supporting Events
    public class PLCompareLaborSupportingEventResult : PLCompareResultBase
    {
        // Data
        internal bool _rate1Differs;
        internal bool _desc1Differs;
        internal bool _rate2Differs;
        internal bool _desc2Differs;
        internal bool _rate3Differs;
        internal bool _desc3Differs;

        // Constructor
        public PLCompareLaborSupportingEventResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool Rate1Differs { get { return _rate1Differs; } }
        public bool Desc1Differs { get { return _desc1Differs; } }
        public bool Rate2Differs { get { return _rate2Differs; } }
        public bool Desc2Differs { get { return _desc2Differs; } }
        public bool Rate3Differs { get { return _rate3Differs; } }
        public bool Desc3Differs { get { return _desc3Differs; } }
    }

    /// <summary>
    /// Typed list of labor supporting-event results.
    /// </summary>
    public class PLCompareLaborSupportingEventResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareLaborSupportingEventResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareLaborSupportingEventResult this[int n] { get { return (PLCompareLaborSupportingEventResult)_list[n]; } }
    }

    /// <summary>
    /// Material supporting-event result with separate rate and description flags.
    /// </summary>
    public class PLCompareMaterialSupportingEventResult : PLCompareResultBase
    {
        // Data
        internal bool _rateDiffers;
        internal bool _descDiffers;

        // Constructor
        public PLCompareMaterialSupportingEventResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool RateDiffers { get { return _rateDiffers; } }
        public bool DescDiffers { get { return _descDiffers; } }
    }

    public class PLCompareMaterialSupportingEventResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareMaterialSupportingEventResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareMaterialSupportingEventResult this[int n] { get { return (PLCompareMaterialSupportingEventResult)_list[n]; } }
    }

    /// <summary>
    /// Equipment supporting-event result with separate rate and description flags.
    /// </summary>
    public class PLCompareEquipmentSupportingEventResult : PLCompareResultBase
    {
        // Data
        internal bool _rateDiffers;
        internal bool _descDiffers;

        // Constructor
        public PLCompareEquipmentSupportingEventResult(string code, PLCompareExistsIn existsIn)
        {
            Code = code;
            _existsIn = existsIn;
        }

        // Properties
        public string Code { get; private set; }
        public bool RateDiffers { get { return _rateDiffers; } }
        public bool DescDiffers { get { return _descDiffers; } }
    }

    public class PLCompareEquipmentSupportingEventResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareEquipmentSupportingEventResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareEquipmentSupportingEventResult this[int n] { get { return (PLCompareEquipmentSupportingEventResult)_list[n]; } }
    }

    // Results: Items
    public class PLCompareItemResult : PLCompareResultBase
    {
        // Data
        internal bool _defaultActDiffers;
        internal bool _descDiffers;
        internal bool _unitDiffers;
        internal bool _calcDiffers;
        internal bool _priceAttributesDiffer;
        internal bool _definitionDiffers;

        // Constructor
        public PLCompareItemResult(string key, PLCompareExistsIn existsIn)
        {
            Key = key;
            _existsIn = existsIn;
        }

        // Properties
        public string Key { get; private set; }
        /// <summary>
        /// Cat and Sel split Key again with Item.ExtractCodePieces on every read.
        /// </summary>
        public string Cat { get { string cat, sel; Item.ExtractCodePieces(Key, out cat, out sel); return cat; } }
        public string Sel { get { string cat, sel; Item.ExtractCodePieces(Key, out cat, out sel); return sel; } }
        public bool DefaultActivityDiffers { get { return _defaultActDiffers; } }
        public bool DescDiffers { get { return _descDiffers; } }
        public bool UnitDiffers { get { return _unitDiffers; } }
        public bool CalcDiffers { get { return _calcDiffers; } }
        public bool PriceAttributesDiffer { get { return _priceAttributesDiffer; } }
        public bool DefinitionDiffers { get { return _definitionDiffers; } }
    }

    /// <summary>
    /// Typed list of item results, kept in key order by the item walk.
    /// </summary>
    public class PLCompareItemResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareItemResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareItemResult this[int n] { get { return (PLCompareItemResult)_list[n]; } }
    }

    /// <summary>
    /// Activity result whose Key holds category, selector and activity; Cat, Sel and Act split it
    /// with ItemActivityDoc.ExtractCodePieces on every read.
    /// </summary>
    public class PLCompareItemActResult : PLCompareResultBase
    {
        // Data
        internal bool _defnDiffers;
        internal bool _unitPriceDiffers;
        internal bool _assembliesDiffer;
        
        // Constructor
        public PLCompareItemActResult(string key, PLCompareExistsIn existsIn)
        {
            Key = key;
            _existsIn = existsIn;
        }

        // Properties
        public string Key { get; private set; }
        public string Cat { get { string cat, sel, act; Ixrerio.Data.PLDoc.ItemActivityDoc.ExtractCodePieces(Key, out cat, out sel, out act); return cat; } }
        public string Sel { get { string cat, sel, act; Ixrerio.Data.PLDoc.ItemActivityDoc.ExtractCodePieces(Key, out cat, out sel, out act); return sel; } }
        public string Act { get { string cat, sel, act; Ixrerio.Data.PLDoc.ItemActivityDoc.ExtractCodePieces(Key, out cat, out sel, out act); return act; } }
        public bool DefnDiffers { get { return _defnDiffers; } }
        public bool UnitPriceDiffers { get { return _unitPriceDiffers; } }
        public bool AssembliesDiffer { get { return _assembliesDiffer; } }
    }

    public class PLCompareItemActResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareItemActResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareItemActResult this[int n] { get { return (PLCompareItemActResult)_list[n]; } }
    }

    /// <summary>
    /// Wraps either an item result or an activity result; ItemResult and ItemActResult return
    /// whichever it holds and null for the other. An activity entry may also carry
    /// ReferenceItemResult, the item result with the same category and selector, or null when that
    /// item has no result of its own.
    /// </summary>
    public class PLCompareItemCombinedResult : PLCompareResultBase
    {
        // Data
        private object _result;
        
        // Constructor
        internal PLCompareItemCombinedResult(PLCompareItemResult result)
        {
            _result = result;
        }

        internal PLCompareItemCombinedResult(PLCompareItemActResult result, PLCompareItemResult refItemResult)
        {
            _result = result;
            ReferenceItemResult = refItemResult;
        }

        // Properties
        public PLCompareItemResult ItemResult { get { return _result as PLCompareItemResult; } }
        public PLCompareItemActResult ItemActResult { get { return _result as PLCompareItemActResult; } }
        public PLCompareItemResult ReferenceItemResult { get; private set; }
    }

    /// <summary>
    /// Its entries take their ExistsIn from the wrapped result when MakeCombinedItemList builds
    /// them, so selection and progress counts work on the combined list directly.
    /// </summary>
    public class PLCompareItemCombinedResults : PLCompareResultsBase
    {
        // Methods
        public void Add(PLCompareItemCombinedResult result)
        {
            _list.Add(result);
        }

        // Properties
        public new PLCompareItemCombinedResult this[int n] { get { return (PLCompareItemCombinedResult)_list[n]; } }
    }

    // Results: Labor Minimums
    public class PLCompareLaborMinimumResult : PLCompareResultBase
    {
        // Data
        internal bool _descDiffers;
        internal bool _amountDiffers;
        internal bool _taxableDiffers;
        internal bool _opableDiffer;
        internal bool _phaseIdDiffers;

        // Constructor
        public PLCompareLaborMinimumResult([NotNull] string key, PLCompareExistsIn existsIn)
        {
            Key = key;
            _existsIn = existsIn;
        }

        // Properties
        [NotNull]
        public string Key { get; private set; }

        /// <summary>
        /// Cat and Sel split the minimum's key with Item.ExtractCodePieces on every read.
        /// </summary>
        [NotNull]
        public string Cat { get { string cat, sel; Item.ExtractCodePieces(Key, out cat, out sel); return cat; } }

        [NotNull]
        public string Sel { get { string cat, sel; Item.ExtractCodePieces(Key, out cat, out sel); return sel; } }

        public bool DescDiffers { get { return _descDiffers; } }
        public bool AmountDiffers { get { return _amountDiffers; } }
        public bool TaxableDiffers { get { return _taxableDiffers; } }
        public bool OPableDiffer { get { return _opableDiffer; } }
        public bool PhaseIdDiffers { get { return _phaseIdDiffers; } }
    }

    /// <summary>
    /// Typed list of labor minimum results.
    /// </summary>
    public class PLCompareLaborMinimumResults : PLCompareResultsBase
    {
        // Methods
        public void Add([NotNull] PLCompareLaborMinimumResult result)
        {
            _list.Add(result);
        }

        // Properties
        [NotNull]
        public new PLCompareLaborMinimumResult this[int n] { get { return (PLCompareLaborMinimumResult)_list[n]; } }
    }

    // Combined Results: Burden
    public class PLCompareBurdenResults
    {
        // Data
        private PLCompareLaborBurdenResults _laborBurdenResults = new PLCompareLaborBurdenResults();
        private PLCompareWorkersCompResults _workersCompResults = new PLCompareWorkersCompResults();
        private PLCompareFringeBenefitsResults _fringeBenefitsResults = new PLCompareFringeBenefitsResults();
        private PLCompareGeneralLiabilityResults _generalLiabilityResults = new PLCompareGeneralLiabilityResults();

        // Child lists
        public PLCompareLaborBurdenResults LaborBurdenResults { get { return _laborBurdenResults; } }
        public PLCompareWorkersCompResults WorkersCompResults { get { return _workersCompResults; } }
        public PLCompareFringeBenefitsResults FringeBenefitsResults { get { return _fringeBenefitsResults; } }
        public PLCompareGeneralLiabilityResults GeneralLiabilityResults { get { return _generalLiabilityResults; } }

        // Methods
        internal void SelectAllForMerge()
        {
            // Selects every entry in all four burden lists, as the auto-merge path does.
            _laborBurdenResults.SelectAllForMerge();
            _workersCompResults.SelectAllForMerge();
            _fringeBenefitsResults.SelectAllForMerge();
            _generalLiabilityResults.SelectAllForMerge();
        }

        /// <summary>
        /// Totals over the four burden lists.
        /// </summary>
        public int NonMergedCount
        {
            get
            {
                return _laborBurdenResults.NonMergedCount +
                       _workersCompResults.NonMergedCount +
                       _fringeBenefitsResults.NonMergedCount +
                       _generalLiabilityResults.NonMergedCount;
            }
        }

        /// <summary>
        /// Totals over the four lists; the private MergeBurdens returns early when this is 0.
        /// </summary>
        public int SelectedForMergeCount
        {
            get
            {
                return _laborBurdenResults.SelectedForMergeCount +
                       _workersCompResults.SelectedForMergeCount +
                       _fringeBenefitsResults.SelectedForMergeCount +
                       _generalLiabilityResults.SelectedForMergeCount;
            }
        }

        // Internal methods
        internal int ProgressBarCount
        {
            // Sum of the four lists' ProgressBarCount, the base budget of a manual burden merge
            // before the gather and reset steps are added.
            get
            {
                return _laborBurdenResults.ProgressBarCount +
                       _workersCompResults.ProgressBarCount +
                       _fringeBenefitsResults.ProgressBarCount +
                       _generalLiabilityResults.ProgressBarCount;
            }
        }
    }

    // Combined Results: Components
    public class PLCompareComponentResults
    {
        // Data
        private PLCompareLaborComponentResults _laborComponentResults = new PLCompareLaborComponentResults();
        private PLCompareMaterialComponentResults _materialComponentResults = new PLCompareMaterialComponentResults();
        private PLCompareEquipmentComponentResults _equipmentComponentResults = new PLCompareEquipmentComponentResults();

        // Child lists
        public PLCompareLaborComponentResults LaborComponentResults { get { return _laborComponentResults; } }
        public PLCompareMaterialComponentResults MaterialComponentResults { get { return _materialComponentResults; } }
        public PLCompareEquipmentComponentResults EquipmentComponentResults { get { return _equipmentComponentResults; } }

        // Methods
        internal void SelectAllForMerge()
        {
            // Selects every entry in the labor, material and equipment component lists.
            _laborComponentResults.SelectAllForMerge();
            _materialComponentResults.SelectAllForMerge();
            _equipmentComponentResults.SelectAllForMerge();
        }

        public int NonMergedCount
        {
            get
            {
                return _laborComponentResults.NonMergedCount +
                       _materialComponentResults.NonMergedCount +
                       _equipmentComponentResults.NonMergedCount;
            }
        }

        /// <summary>
        /// Totals over the three component lists; the private MergeComponents returns early when
        /// this is 0.
        /// </summary>
        public int SelectedForMergeCount
        {
            get
            {
                return _laborComponentResults.SelectedForMergeCount +
                       _materialComponentResults.SelectedForMergeCount +
                       _equipmentComponentResults.SelectedForMergeCount;
            }
        }

        // Internal methods
        internal int ProgressBarCount
        {
            // Sum of the three lists' ProgressBarCount, the base budget of a manual component
            // merge.
            get
            {
                return _laborComponentResults.ProgressBarCount +
                       _materialComponentResults.ProgressBarCount +
                       _equipmentComponentResults.ProgressBarCount;
            }
        }
    }
}
