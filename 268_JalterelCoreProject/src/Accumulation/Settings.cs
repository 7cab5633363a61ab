/*
 * Builds the accumulation settings for one estimate: the internal constructor reads the estimate
 * data, the general data provider and the company type once, and stores the results as flags,
 * counts and helper objects for later reads. The extended price calculator is created first
 * because the tax count comes from it, and EstData must be assigned before the coverage count,
 * coverage filters and estimate flags are read through it. Most filter flags keep their field
 * defaults. NoFilter is the only one with a public setter. Two collections are filled lazily on
 * first access and then cached.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class Settings
    {
        readonly bool _minusAccumsWithCat;
        readonly int _numCovs;
        readonly int _numTaxes;
        readonly LaborEfficienciesType _labEffType;
        bool _noFilter;
        /// <summary>
        /// PWI starts out true.
        /// </summary>
        bool _pwi = true;
        readonly bool _excludeMILFromCatList;
        readonly bool _excludeMILFromPhaseList;
        bool _excludeLineItemNote;
        bool _excludeInternalNotes;
        bool _excluded;
        bool _suppressNotes;
        bool _grpMarksOnly;

        readonly bool _excludeRecDeprec;

        Dictionary<int, int> _addlUpGrdCovs = null;
        GroupMarks _groupMarks;

        ICoveragePrintFilters _coverages;
        /// <summary>
        /// Starts as an empty set, so MarkedCats does not return null by default.
        /// </summary>
        IReadOnlySet<string> _markedCats = new ReadOnlySet<string>();
        IReadOnlySet<string> _markedActs;

        //for MIL Factors (replacement cost) only
        readonly bool _allCoverages = true;
        readonly bool _allCategories = true;
        readonly bool _allActivities = true;

        readonly bool _filterByTags;
        TagFilterCollection _filterTags;

        readonly int _unitsPerHour = 12;

        readonly bool _isTorsarix;
        bool _includeQualityReviewNotes;

        //for Summary Report
        readonly List<string> _tagsToAccum = new List<string>(1);

        public readonly Func<ITransferContainerWithItem> CreateNewTransferContainer;

        /// <summary>
        /// The order of assignments matters here: ExtPriceCalc must exist before NumTaxes is read
        /// from it, and EstData must be set before the coverage, parameter and setting lookups
        /// below.
        /// </summary>
        internal Settings(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, 
            ProjAmountsIgnore ignore)
        {
            ExtPriceCalc = new ProjExtendedPriceCalculator(estData);
            // Material portions are turned on for this calculator, and Reset turns them on again
            // for its replacement so both calculators behave the same.
            ExtPriceCalc.SetCalcMatPortions(true);

            EstData = estData;
            GeneralDataProvider = generalDataProvider;

            //for MIL Factors
            Ignore = ignore;

            _numCovs = EstData.GetNumberOfCoverages();

            _coverages = EstData.CreateNewCoveragePrintFiltersDoc();

            _numTaxes = ExtPriceCalc.NumTaxes;

            _labEffType = EstData.Estimate.Prm.LaborEfficienciesTypeValue;

            _minusAccumsWithCat = EstData.Estimate.Setting.AccumulateRemovalWithCategory;

            // True only when both conditions hold: the company type is SolveLio and the client's
            // carrier contact type equals the claimant constant.
            TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero = companyType == CompanyTypeEnum.SolveLio
                && EstData.Estimate.Contacts.Client.CarrierContactType == ContactDocExtensions.CONTACT_TYPE_CLAIMANT;

            // Depreciation is excluded whenever the provider reports the Depreciation feature as
            // unavailable.
            ExcludeDepreciation = !GeneralDataProvider.IsAvailable(AvailableEnum.Depreciation);

            Calculate28Su11Way = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su8ResetReprice);

            string prof = estData.Estimate.Info.ProfileCode;
            // Any profile code other than these two literals, null included, gives false.
            _isTorsarix = (prof == "71" || prof == "AR");

            // Stores a delegate bound to this estData instance, so each call runs that object's
            // method at the time of the call.
            CreateNewTransferContainer = estData.CreateNewTransferContainerWithItem;
        }

        /// <summary>
        /// Only the price calculator is replaced; values read in the constructor and the cached
        /// AdditionalUpgradeCovs stay as they were.
        /// </summary>
        public void Reset()
        {
            ExtPriceCalc = new ProjExtendedPriceCalculator(EstData);
            ExtPriceCalc.SetCalcMatPortions(true);
        }

        //for Summary Report
        public List<string> TagsToAccum { get { return _tagsToAccum; } }

        #region Properties
        public EstDataBase EstData { get; private set; }

        public IGeneralDataProvider GeneralDataProvider { get; private set; }

        public bool NoFilter
        {
            get { return _noFilter; }
            set { _noFilter = value; }
        }

        public ProjAmountsIgnore Ignore { get; private set; } //for MIL Factors

        public bool Excluded { get { return _excluded; } }

        public bool PWI { get { return _pwi; } }
        public bool SuppressNotes { get { return _suppressNotes; } }
        public bool ExcludeRecDeprec { get { return _excludeRecDeprec; } }

        public bool TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero { get; private set; }
        public bool ExcludeDepreciation { get; private set; }

        public bool GrpMarksOnly { get { return _grpMarksOnly; } }
        public GroupMarks GroupMarks { get { return _groupMarks; } }

        public bool AllCoverages { get { return _allCoverages; } }
        public ICoveragePrintFilters Coverages { get { return _coverages; } }

        public bool AllCategories { get { return _allCategories; } }
        public IReadOnlySet<string> MarkedCats { get { return _markedCats; } }

        public bool AllActivities { get { return _allActivities; } }
        public IReadOnlySet<string> MarkedActivities
        {
            get
            {
                // The first read creates an empty set, and later reads return that same instance.
                if (_markedActs == null)
                    _markedActs = new ReadOnlySet<string>();
                return _markedActs;
            }
        }

        public bool MinusAccumsWithCat { get { return _minusAccumsWithCat; } }

        public ProjExtendedPriceCalculator ExtPriceCalc { get; private set; }

        public int UnitsPerHour { get { return _unitsPerHour; } }

        public bool ExcludeMILFromCatList { get { return _excludeMILFromCatList; } }
        public bool ExcludeMILFromPhaseList { get { return _excludeMILFromPhaseList; } }

        public bool ExcludeLineItemSystemNotes { get { return _excludeLineItemNote; } }
        public bool ExcludeInternalNotes { get { return _excludeInternalNotes; } }
        public bool IncludeQualityReviewNotes { get { return _includeQualityReviewNotes; } }

        public bool FilterByTags { get { return _filterByTags; } }
        public TagFilterCollection TagFilters { get { return _filterTags; } }

        public Dictionary<int, int> AdditionalUpgradeCovs
        {
            get
            {
                // Fetched from the estimate's coverage loss info on first access and cached; later
                // reads, including after Reset, return the cached dictionary.
                if (_addlUpGrdCovs == null)
                    _addlUpGrdCovs = EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalUpgradeCoverageIDs();
                return _addlUpGrdCovs;
            }
        }

        public bool Calculate28Su11Way { get; private set; }
        #endregion
    }
}
