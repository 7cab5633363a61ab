/*
 * Holds the options that steer project accumulation: which coverages, categories, activities, tags
 * and images to include, which notes and lines to leave out, and the price calculator used for
 * extended prices. The internal constructor derives the fixed values from the estimate data, such
 * as the coverage and tax counts, the labor efficiency type, removal-with-category and several
 * estimate-level flags. The copy constructor takes those fixed values from its peer and then calls
 * Assign for the changeable ones. The marked activity list and the additional upgrade coverage map
 * are filled lazily on first read.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Core.Interface.ITables;

namespace Ixrerio.Busi.ProjAccum
{
	public class Settings
	{
		private bool _noFilter;
		private bool _excluded;
		private bool _pwi = true;
		private bool _suppressNotes;
		private bool _suppressEmptyGrps;
		private bool _grpMarksOnly;
		private GroupMarks _groupMarks = null;
		private bool _allCoverages = true;
		[NotNull] private CoveragePrintFilters _coverages;
		private bool _allCategories = true;
		private KeyList _markedCats = new KeyList();
		private bool _allActivities = true;
		private KeyList _markedActs;
		private readonly bool _minusAccumsWithCat;
		private readonly int _numCovs;
		private readonly int _numTaxes;
		private readonly LaborEfficienciesType _labEffType;
		private int _unitsPerHour = 12;
		private bool _excludeMILFromCatList;
		private bool _excludeMILFromPhaseList;
		private bool _excludeLineItemNote;
		private bool _excludeLineNumbers;
		private bool _excludeInternalNotes;
		private TagFilterCollection _filterTags;
		private bool _filterByTags;
		private bool _excludeRecDeprec;
		private List<string> _tagsToAccum = new List<string>(1);
		private Dictionary<int, int> _addlUpGrdCovs = null;

		/// <summary>
		/// SetCalcMatPortions(true) is applied both here and in Reset, so every calculator built
		/// from the estimate starts with material portions on.
		/// </summary>
		internal Settings([NotNull] EstData estData, ProjAmountsIgnore ignore)
		{
			ExtPriceCalc = new ProjExtendedPriceCalculator(estData);
			ExtPriceCalc.SetCalcMatPortions(true);
			EstData = estData;
			Ignore = ignore;
			_numCovs = EstData.NumberOfCoverages;
			_coverages = new CoveragePrintFilters();
			// The tax count is read from the calculator, so the calculator has to be created
			// before this line.
			_numTaxes = ExtPriceCalc.NumTaxes;
			_labEffType = EstData.LaborEfficienciesType;
			_minusAccumsWithCat = EstData.Setting.AccumulateRemovalWithCategory;

			// Company type is PLUpAdjuster AND contact type is Claimant
			TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero =
				(EstData.Xm8State.CompanyType == CompanyTypeEnum.SolveLio) &&
				(EstData.Client.CarrierContactType == ContactDoc.CONTACT_TYPE_CLAIMANT);

			ExcludeDepreciation = !EstData.Xm8State.IsAvailable(AvailableEnum.Depreciation);

			// To support the 'SU-11 Way' requirements
			Calculate28Su11Way = EstData.IsDefect28Su11ResetRepriceFlagSet();
		}

		/// <summary>
		/// The readonly values and the three estimate-derived flags can only be set here, because
		/// Assign never changes them. _coverages starts as a new CoveragePrintFilters rather than
		/// the peer's.
		/// </summary>
		public Settings([NotNull] Settings peer)
		{
			_numCovs = peer._numCovs;
			_numTaxes = peer._numTaxes;
			_labEffType = peer._labEffType;
			_minusAccumsWithCat = peer._minusAccumsWithCat;
			_coverages = new CoveragePrintFilters();
			TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero = peer.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero;
			ExcludeDepreciation = peer.ExcludeDepreciation;
			Calculate28Su11Way = peer.Calculate28Su11Way;
			Assign(peer);
		}

		/// <summary>
		/// Self-assignment is skipped. This instance gets its own GroupMarks, marked-category
		/// KeyList and price calculator, built from the peer's. EstData, Ignore and the upgrade
		/// coverage map are shared by reference. If the peer has no GroupMarks, the current ones
		/// are kept. Coverage filters, activity marks, the Exclude flags, tag filters, TagsToAccum
		/// and ImageFilterIDs are left untouched.
		/// </summary>
		public void Assign([NotNull] Settings peer)
		{
			if (this != peer)
			{
				EstData = peer.EstData;
				_noFilter = peer._noFilter;
				Ignore = peer.Ignore;
				_excluded = peer._excluded;
				_pwi = peer._pwi;
				_suppressNotes = peer._suppressNotes;
				_suppressEmptyGrps = peer._suppressEmptyGrps;
				_grpMarksOnly = peer._grpMarksOnly;
				if (peer._groupMarks != null)
				{
					_groupMarks = new GroupMarks(peer._groupMarks);
				}
				_allCategories = peer._allCategories;
				_markedCats = new KeyList(peer._markedCats);
				ExtPriceCalc = new ProjExtendedPriceCalculator(peer.ExtPriceCalc);
				_unitsPerHour = peer._unitsPerHour;
			    _addlUpGrdCovs = peer._addlUpGrdCovs;
			}
		}

		/// <summary>
		/// Drops the current calculator, including one taken from a peer, and builds a new one from
		/// EstData with material portions on.
		/// </summary>
		public void Reset()
		{
			ExtPriceCalc = new ProjExtendedPriceCalculator(EstData);
			ExtPriceCalc.SetCalcMatPortions(true);
		}

		/// <summary>
		/// There is no setter, so callers fill the returned list in place.
		/// </summary>
		public List<string> TagsToAccum
		{
			get { return _tagsToAccum; }
		}

		[NotNull]
		public EstData EstData { get; private set; }

		public bool NoFilter
		//-----------------
		{
			get { return _noFilter; }
			set { _noFilter = value; }
		}

		public ProjAmountsIgnore Ignore { get; private set; }

		public int NumCoverages
		//---------------------
		{
			get { return _numCovs; }
		}

		public int NumTaxes
		//---------------
		{
			get { return _numTaxes; }
		}

		public LaborEfficienciesType LabEffType
		//---------------
		{
			get { return _labEffType; }
		}

		public bool Excluded
		//--------------
		{
			get { return _excluded; }
			set { _excluded = value; }
		}

		public bool PWI
		//-----
		{
			get { return _pwi; }
			set { _pwi = value; }
		}

		public bool SuppressNotes
		//-----------------------
		{
			get { return _suppressNotes; }
			set { _suppressNotes = value; }
		}

		public bool SuppressEmptyGrps
		//----------------------------
		{
			get { return _suppressEmptyGrps; }
			set { _suppressEmptyGrps = value; }
		}

		public bool ExcludeRecDeprec
		//--------------------------
		{
			get { return _excludeRecDeprec; }
			set { _excludeRecDeprec = value; }
		}

		public bool TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero { get; private set; }

		public bool ExcludeDepreciation { get; private set; }

		public bool GrpMarksOnly
		//----------------------
		{
			get { return _grpMarksOnly; }
			set { _grpMarksOnly = value; }
		}

		public GroupMarks GroupMarks
		//---------------
		{
			get { return _groupMarks; }
			set { _groupMarks = value; }
		}

		public bool AllCoverages
		//------------------
		{
			get { return _allCoverages; }
			set { _allCoverages = value; }
		}

		[NotNull]
		public CoveragePrintFilters Coverages
		//--------------------------------
		{
			get { return _coverages; }
			set { _coverages = value; }
		}

		public bool AllCategories
		//--------------------
		{
			get { return _allCategories; }
			set { _allCategories = value; }
		}

		public KeyList MarkedCats
		//---------------
		{
			get { return _markedCats; }
			set { _markedCats = value; }
		}

		public bool AllActivities
		//-------------------
		{
			get { return _allActivities; }
			set { _allActivities = value; }
		}

		[NotNull]
		public KeyList MarkedActivities
		//----------------------------
		{
			// Creates an empty list on first read. Because of this, the getter never returns null,
			// even after null has been assigned through the setter.
			get
			{
				if (_markedActs == null)
				{
					_markedActs = new KeyList();
				}

				return _markedActs;
			}
			set { _markedActs = value; }
		}

		public bool MinusAccumsWithCat
		//-----------------------------
		{
			get { return _minusAccumsWithCat; }
		}

		[NotNull]
		public ProjExtendedPriceCalculator ExtPriceCalc { get; private set; }

		public int UnitsPerHour
		//---------------------
		{
			get { return _unitsPerHour; }
			set { _unitsPerHour = value; }
		}

		public bool ExcludeMILFromCatList
		//------------------------------
		{
			get { return _excludeMILFromCatList; }
			set { _excludeMILFromCatList = value; }
		}

		public bool ExcludeMILFromPhaseList
		//------------------------------
		{
			get { return _excludeMILFromPhaseList; }
			set { _excludeMILFromPhaseList = value; }
		}

		public bool ExcludeLineItemSystemNotes
		//------------------------------
		{
			get { return _excludeLineItemNote; }
			set { _excludeLineItemNote = value; }
		}

		public bool ExcludeLineNumbers
		//------------------------------
		{
			get { return _excludeLineNumbers; }
			set { _excludeLineNumbers = value; }
		}

		public bool ExcludeInternalNotes
		//------------------------------
		{
			get { return _excludeInternalNotes; }
			set { _excludeInternalNotes = value; }
		}


		public bool FilterByTags
		//------------------
		{
			get { return _filterByTags; }
			set { _filterByTags = value; }
		}

		public TagFilterCollection TagFilters
		//------------------
		{
			get { return _filterTags; }
			set { _filterTags = value; }
		}

        public Dictionary<int, int> AdditionalUpgradeCovs
        {
			// Built from the estimate's coverage loss info on first read and cached after that. A
			// map taken over by Assign is used as it is, and it is rebuilt only if that map is
			// null.
			get
			{
			    if (_addlUpGrdCovs == null)
			    {
			        _addlUpGrdCovs = EstData.Adm.CoverageLossInfo.Coverages.GetAdditionalUpgradeCoverageIDs();
			    }
			    return _addlUpGrdCovs;
			}
		}

		[CanBeNull]
		public SysDictionary<string> ImageFilterIDs { get; set; }

		/// <summary>
		/// True when the image filter is null or empty, so both cases mean every image is included.
		/// </summary>
		public bool AllImages
		{
			get { return ImageFilterIDs == null || ImageFilterIDs.Count == 0; }
		}

		public bool Calculate28Su11Way { get; private set; }

	}
}
