/*
 * Holds the options an accumulation pass reads: filter flags, marked categories and activities,
 * coverage print filters, tag and image filters, and values read once from the estimate, such as
 * the coverage and tax counts and the labor efficiency type. The internal constructor builds all
 * of this from an EstDataBase and creates a price calculator that computes material portions. The
 * copy constructor copies the readonly values, then calls Assign, and only then rebuilds the
 * coverage filters, because that step reads the EstData that Assign sets. Reset replaces only the
 * calculator and keeps every other setting.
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
namespace Jalterel.Core.Project.Accumulation {
    public class Settings {
        private bool _noFilter;
        private bool _excluded;
        private bool _suppressNotes;
        private bool _suppressEmptyGrps;
        private bool _grpMarksOnly;
        /// <summary>
        /// Assign deep-copies this through the GroupMarks copy constructor. When the peer's value
        /// is null, Assign leaves this field as it was.
        /// </summary>
        private GroupMarks _groupMarks;
        private ICoveragePrintFilters _coverages;
        private IReadOnlySet<string> _markedActs;
        /// <summary>
        /// These readonly values are set only by the constructors. Assign never changes them, so
        /// after Assign from a Settings built on another estimate, the counts still describe the
        /// first estimate.
        /// </summary>
        private readonly bool _minusAccumsWithCat;
        private readonly int _numCovs;
        private readonly int _numTaxes;
        private readonly LaborEfficienciesType _labEffType;
        private bool _excludeMILFromCatList;
        private bool _excludeMILFromPhaseList;
        private bool _excludeLineItemNote;
        private bool _excludeLineNumbers;
        private bool _excludeInternalNotes;
        private TagFilterCollection _filterTags;
        private bool _filterByTags;
        private bool _excludeRecDeprec;
        /// <summary>
        /// This stays null until AdditionalUpgradeCovs is first read, and it is then cached. Assign
        /// copies the reference, so two Settings can share and change one dictionary.
        /// </summary>
        private Dictionary<int, int> _addlUpGrdCovs;

        internal Settings(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignore) {
            this.ExtPriceCalc = new ProjExtendedPriceCalculator(estData);
            // Reset repeats this call, so a fresh calculator is configured the same way as one
            // made at construction.
            this.ExtPriceCalc.SetCalcMatPortions(true);
            this.EstData = estData;
            this.GeneralDataProvider = generalDataProvider;
            this.Ignore = ignore;
            // The coverage and tax counts are read once here. Later changes to the estimate are
            // not reflected in NumCoverages or NumTaxes.
            this._numCovs = this.EstData.GetNumberOfCoverages();
            this._coverages = this.EstData.CreateNewCoveragePrintFiltersDoc();
            this._numTaxes = this.ExtPriceCalc.NumTaxes;
            this._labEffType = this.EstData.Estimate.Prm.LaborEfficienciesTypeValue;
            this._minusAccumsWithCat = this.EstData.Estimate.Setting.AccumulateRemovalWithCategory;
            // This holds only for the SolveLio company type when the client's carrier contact is a
            // claimant. It is computed once here and does not change when the estimate's contacts
            // change later.
            this.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero = (companyType == CompanyTypeEnum.SolveLio && EstData.Estimate.Contacts.Client.CarrierContactType == ContactDocExtensions.CONTACT_TYPE_CLAIMANT);
            // Depreciation is excluded whenever the data provider reports it as not available.
            this.ExcludeDepreciation = !this.GeneralDataProvider.IsAvailable(AvailableEnum.Depreciation);
            this.Calculate28Su11Way = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su11ResetReprice);
            string profileCode = estData.Estimate.Info.ProfileCode;
            // Set once from the profile code, true for either of the two codes compared here. The
            // copy constructor copies it, and Assign does not.
            _isTorsarix = ((profileCode == "71" || profileCode == "AR"));

            // The delegate is bound to this estData instance. If Assign later points EstData at
            // another estimate, containers are still created by the estimate captured here.
            var trnfCreator = new Func<ITransferContainerWithItem>(estData.CreateNewTransferContainerWithItem);
            CreateNewTransferContainer = trnfCreator;
        }

        /// <summary>
        /// The copy constructor takes the readonly counts, the flags read from the estimate and the
        /// data provider, then goes through Assign, and starts with empty coverage filters. Other
        /// fields that Assign does not copy keep their declared defaults: activities, tag filters,
        /// the image filter and CreateNewTransferContainer.
        /// </summary>
        public Settings(Settings peer) {
            this._numCovs = peer._numCovs;
            this._numTaxes = peer._numTaxes;
            this._labEffType = peer._labEffType;
            this._minusAccumsWithCat = peer._minusAccumsWithCat;
            this.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero = peer.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero;
            this.ExcludeDepreciation = peer.ExcludeDepreciation;
            this.Calculate28Su11Way = peer.Calculate28Su11Way;
            this._isTorsarix = peer._isTorsarix;
            this.GeneralDataProvider = peer.GeneralDataProvider;
            // Assign must run before the next line, because it sets EstData and the coverage
            // filters are created from it. In the reverse order, EstData would still be null.
            this.Assign(peer);
            this._coverages = this.EstData.CreateNewCoveragePrintFiltersDoc();
        }

        /// <summary>
        /// Copies the estimate, the calculator, the filter flags, the group marks, the categories,
        /// units per hour and the upgrade coverages. It does not copy coverages, activities, the
        /// tag and image filters, the MIL, line number and note exclusions, ExcludeRecDeprec,
        /// IncludeQualityReviewNotes or the tag accumulation list.
        /// </summary>
        public void Assign(Settings peer) {
            // When a Settings is assigned to itself, nothing happens.
            if (this != peer) {
                this.EstData = peer.EstData;
                this._noFilter = peer._noFilter;
                this.Ignore = peer.Ignore;
                this._excluded = peer._excluded;
                this._pwi = peer._pwi;
                this._suppressNotes = peer._suppressNotes;
                this._suppressEmptyGrps = peer._suppressEmptyGrps;
                this._grpMarksOnly = peer._grpMarksOnly;
                if (peer._groupMarks != null) {
                    this._groupMarks = new GroupMarks(peer._groupMarks);
                }
                this._allCategories = peer._allCategories;
                // The marked categories are wrapped in a new ReadOnlySet built from the peer's
                // set, rather than sharing the peer's reference.
                this._markedCats = new ReadOnlySet<string>(peer._markedCats);
                // Each Settings gets its own calculator instance built from the peer's, rather
                // than holding the same object.
                this.ExtPriceCalc = new ProjExtendedPriceCalculator(peer.ExtPriceCalc);
                this._unitsPerHour = peer._unitsPerHour;
                // If the peer has not fetched the upgrade coverages yet, this copies null, and
                // this instance loads its own value on first read.
                this._addlUpGrdCovs = peer._addlUpGrdCovs;
            }
        }

        public void Reset() {
            // Discards any state in the current calculator by building a new one for the current
            // EstData.
            this.ExtPriceCalc = new ProjExtendedPriceCalculator(this.EstData);
            this.ExtPriceCalc.SetCalcMatPortions(true);
        }

        public bool IsTorsarix {
            get {
                return _isTorsarix;
            }
        }

        private bool _isTorsarix;

        public List<string> TagsToAccum {
            get {
                return this._tagsToAccum;
            }
        }

        public EstDataBase EstData {
            get;
            private set;
        }

        public IGeneralDataProvider GeneralDataProvider {
            get;
            private set;
        }

        public bool NoFilter {
            get { return this._noFilter; }
            set { this._noFilter = value; }
        }

        public ProjAmountsIgnore Ignore {
            get;
            private set;
        }
        /// <summary>
        /// PWI defaults to true and keeps that value unless it is set or copied by Assign.
        /// </summary>
        private bool _pwi = true;

        public int NumCoverages {
            get {
                return this._numCovs;
            }
        }

        public int NumTaxes {
            get {
                return this._numTaxes;
            }
        }

        public LaborEfficienciesType LabEffType {
            get {
                return this._labEffType;
            }
        }

        public bool Excluded {
            get {
                return this._excluded;
            }
            set {
                this._excluded = value;
            }
        }

        public bool PWI {
            get {
                return this._pwi;
            }
            set {
                this._pwi = value;
            }
        }

        public bool SuppressNotes {
            get {
                return this._suppressNotes;
            }
            set {
                this._suppressNotes = value;
            }
        }

        public bool SuppressEmptyGrps {
            get {
                return this._suppressEmptyGrps;
            }
            set {
                this._suppressEmptyGrps = value;
            }
        }

        public bool ExcludeRecDeprec {
            get {
                return this._excludeRecDeprec;
            }
            set {
                this._excludeRecDeprec = value;
            }
        }

        public bool TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero {
            get;
            private set;
        }

        public bool ExcludeDepreciation {
            get;
            private set;
        }

        public bool GrpMarksOnly {
            get {
                return this._grpMarksOnly;
            }
            set {
                this._grpMarksOnly = value;
            }
        }

        public GroupMarks GroupMarks {
            get {
                return this._groupMarks;
            }
            set {
                this._groupMarks = value;
            }
        }

        /// <summary>
        /// Every coverage is included by default. Assign does not copy this flag.
        /// </summary>
        private bool _allCoverages = true;

        public bool AllCoverages {
            get {
                return _allCoverages;
            }
            set {
                _allCoverages = value;
            }
        }

        public ICoveragePrintFilters Coverages {
            get {
                return _coverages;
            }
            set {
                _coverages = value;
            }
        }

        private bool _allCategories = true;

        public bool AllCategories {
            get {
                return _allCategories;
            }
            set {
                _allCategories = value;
            }
        }

        /// <summary>
        /// Starts as an empty set, so readers see no null unless a caller assigns one.
        /// </summary>
        private IReadOnlySet<string> _markedCats = new ReadOnlySet<string>();

        public IReadOnlySet<string> MarkedCats {
            get {
                return _markedCats;
            }
            set {
                _markedCats = value;
            }
        }

        private bool _allActivities = true;

        public bool AllActivities {
            get {
                return _allActivities;
            }
            set {
                _allActivities = value;
            }
        }

        public IReadOnlySet<string> MarkedActivities {
            get {
                // Created on demand, so the getter never returns null, even after null was
                // assigned through the setter.
                if(this._markedActs == null)
                    this._markedActs = new ReadOnlySet<string>();
                return this._markedActs;
            }
            set {
                this._markedActs = value;
            }
        }

        public bool MinusAccumsWithCat {
            get {
                return this._minusAccumsWithCat;
            }
        }

        public ProjExtendedPriceCalculator ExtPriceCalc {
            get;
            private set;
        }

        /// <summary>
        /// Defaults to 12 and is carried over by Assign.
        /// </summary>
        private int _unitsPerHour = 12;

        public int UnitsPerHour {
            get {
                return this._unitsPerHour;
            }
            set {
                this._unitsPerHour = value;
            }
        }

        public bool ExcludeMILFromCatList {
            get {
                return this._excludeMILFromCatList;
            }
            set {
                this._excludeMILFromCatList = value;
            }
        }

        public bool ExcludeMILFromPhaseList {
            get {
                return this._excludeMILFromPhaseList;
            }
            set {
                this._excludeMILFromPhaseList = value;
            }
        }

        public bool ExcludeLineItemSystemNotes {
            get {
                return this._excludeLineItemNote;
            }
            set {
                this._excludeLineItemNote = value;
            }
        }
        public bool ExcludeLineNumbers {
            get {
                return this._excludeLineNumbers;
            }
            set {
                this._excludeLineNumbers = value;
            }
        }
        public bool ExcludeInternalNotes {
            get {
                return this._excludeInternalNotes;
            }
            set {
                this._excludeInternalNotes = value;
            }
        }

        public bool IncludeQualityReviewNotes { get; set; }



        /// <summary>
        /// Starts with capacity 1. TagsToAccum returns this list itself, so callers fill it in
        /// place; there is no setter.
        /// </summary>
        private List<string> _tagsToAccum = new List<string>(1);

        public bool FilterByTags {
            get {
                return this._filterByTags;
            }
            set {
                this._filterByTags = value;
            }
        }

        public TagFilterCollection TagFilters {
            get {
                return this._filterTags;
            }
            set {
                this._filterTags = value;
            }
        }


        public Dictionary<int, int> AdditionalUpgradeCovs {
            get {
                // On first read, the IDs are fetched from the estimate's coverage loss info and
                // cached, so later changes to the estimate are not seen. EstData must already be
                // set at that point.
                if(this._addlUpGrdCovs == null)
                    this._addlUpGrdCovs = this.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetAdditionalUpgradeCoverageIDs();

                return this._addlUpGrdCovs;
            }
        }

        /// <summary>
        /// These are the image ids that are available to filter within this estimate. Set this collection to filter based on ids
        /// </summary>
        public System.Collections.Generic.HashSet<string> ImageFilterIDs { get; set; }
        /// <summary>
        /// An empty ImageFilterIDs counts the same as null, so every image is included.
        /// </summary>
        public bool AllImages {
            get {
                // Example: if ImageFilterIDs holds two IDs, AllImages is false; if it is cleared
                // to zero entries, AllImages becomes true again.
                return this.ImageFilterIDs == null || this.ImageFilterIDs.Count == 0;
            }
        }

        /// <summary>
        /// Computed once in the constructor from the estimate's fixed-code flag for this defect,
        /// and copied by the copy constructor.
        /// </summary>
        public bool Calculate28Su11Way { get; private set;}

        public readonly Func<ITransferContainerWithItem> CreateNewTransferContainer;
    }
}
