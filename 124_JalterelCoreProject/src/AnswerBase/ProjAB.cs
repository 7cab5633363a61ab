using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.ProjDoc;
using Sketch.CoreInterface;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.AnswerBase
{
	/// <summary>
	/// This class provides answer base functionality for the answering the ABIDs, as described in ABTree3.xml. This class does not contain
	/// any context data when printing summaries/details reports and who is in what group at what time. This object is meant to represent a 
	/// context-free way of interpreting these ABIDs. Because it does not hold context data, it has the same information
	/// about the entire estimate, and the information does not change as the report gets printed.
	/// </summary>
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		/// <summary>
		/// Used over and over (multiple time) when formatting summary paths.
		/// </summary>
		private const string GROUPING_HIERARCHY_DESC_DELIMITER = " - ";

		/// <summary>
		/// The ABIDs (within question parentheses) to indicate we want to include the % (calculated coverage setting (in reports) / coverage setting (not in reports)).
		/// </summary>
		private const string MAX_DEPR_NOTATION = "M";
		/// <summary>
		/// For the completed M(...), what we want inside the parentheses, determines whether we use calculated coverage setting or not
		/// </summary>
		private const string MAX_DEPR_NOTATION_CONTENTS = "^";

		/// <summary>
		/// The ABIDs (within question parentheses) to indicate we want to generate data about the current answer (there's only one going through the pipeline)
		/// </summary>
		private const string CURRENT_ANSWER = "C";

		/// <summary>
		/// For summary report lines that are in coverages that are greater than (ID wise) the factored ones, prefix
		/// with this
		/// </summary>
		public const string FACTORED_COVERAGES = "F";
		
		/// <summary>
		/// For summary report lines that are in coverages that are less than (ID wise) the factored ones, prefix
		/// with this
		/// </summary>
		public const string UNFACTORED_COVERAGES = "U";

		/// <summary>
		/// Access to data from who we are rendering for.
		/// </summary>
		private readonly ICurrentCultureInfo _currentCultureInfo;

		/// <summary>
		/// what we are accumulating for /who we are rendering for
		/// </summary>
		private readonly EstDataBase _estData;
		
		/// <summary>
		/// Used by some important routines in this class and elsewhere in order to pick up some information off of the AB tree.
		/// </summary>
		private bool _isTorsarix;

		/// <summary>
		/// Cache and access to specialized settings beyond the original settings.
		/// </summary>
		private readonly Settings _settings;

		/// <summary>
		/// Primary settings class for accumulating everything deemed important to us for all items.
		/// </summary>
		private readonly VariationAmounts _variationAmounts;

		/// <summary>
		/// Accumulation of spending breakdowns by group ID (important when doing re-accumulation)
		/// </summary>
		private DiscountedItemAmounts _discountedAmounts;

		#region cached answerbase reference data

		/// <summary>
		/// Primary class that accumulates source data to produce totals, subtotals, and item totals for items flagged as in grouping. This object will hold all grouping totals, the
		/// estimate-wide totals and a list of weatherization info for flagged-in-grouping items.
		/// </summary>
		private readonly ProjAmounts _projAmounts;
		
		/// <summary>
		/// We look for coverages that are greater than 1 as actual covered items, This value holds the first covered ID
		/// and uses it for lookups external to this class. This value can never change at any time.
		/// </summary>
		private readonly int _firstCovID;
		
		/// <summary>
		/// We look for coverages that are greater than 1 as actual covered items, This value holds the first main covered ID
		/// and uses it for lookups external to this class. This value can never change at any time.
		/// </summary>
		private readonly int _firstMainCovID;
		
		/// <summary>
		/// Access to various fields and properties about the claim itself (e.g. CAT code, policy number, etc.)
		/// </summary>
		private ClaimAB _claimAB;

		/// <summary>
		/// Access to extra contact data that we may need for contact reports.
		/// </summary>
		private ContactAB.ContactAB _contactAB;

		/// <summary>
		/// Cache of flags to determine if any given coverage had a deductible reduction amount
		/// </summary>
		private Dictionary<int, bool> _deductibleReductionAmountUsed;

		/// <summary>
		/// Cache of PayTrack PTPaymentGrpReceipts object, Used in PTRG report and ABIDs 20015, 20016, 20017
		/// </summary>
		private PTPaymentGrpReceipts _cachedPTPmtGrpRcpts;

		/// <summary>
		/// Cache of PayTrack PTPaymentAdjustments object, Used in PTADJ report and ABIDs 20013 and 20012
		/// </summary>
		private PTPaymentAdjustments _cachedPTPmtAdj;

		/// <summary>
		/// Cache of PayTrack PTPaymentAdjustments object, Used in PTADJ report and ABIDs 20013 and 20012
		/// </summary>
		private PTPaymentAdjustments _cachedPTPmtAdjAllCovs;

		/// <summary>
		/// Cache of PayTrack Amounts object, Used in PTSUM report and ABIDs 20001-20011
		/// </summary>
		private PTAmounts _cachedPtAffdAmounts;

		/// <summary>
		/// as it says
		/// </summary>
		private ClientAB _client;
	
		/// <summary>
		/// as it says
		/// </summary>
		private ClaimRepAB _claimRep;

		/// <summary>
		/// as it says
		/// </summary>
		private ContactDocAB _claimant;

		/// <summary>
		/// as it says
		/// </summary>
		private EstimatorAB _salesRep;

		/// <summary>
		/// as it says
		/// </summary>
		private EstimatorAB _estimator;

		/// <summary>
		/// as it says
		/// </summary>
		private CompanyAB _reference;

		/// <summary>
		/// as it says
		/// </summary>
		private CompanyAB _contractor;

		/// <summary>
		/// as it says
		/// </summary>
		private PropertyContactAB _property;

		/// <summary>
		/// as it says
		/// </summary>
		private CompanyAB _agency;

		/// <summary>
		/// as it says
		/// </summary>
		private EstimateAB _estimateAB;

		#endregion

		/// <summary>
		/// Each line item gets a unique ID for each group it is in during the printing for PCA overview
		/// </summary>
		private int _grpLineItemCounter;

		/// <summary>
		/// Cache of currently computed SF trade item totals and amounts. Since the summary item GrpID and Label will both have
		/// already been checked before attempting to access, they do not need to be checked again.
		/// </summary>
		private SysSortedList<string, SFTradeSummaryInstance> _cachedSFTradeSummary;

		/// <summary>
		/// For ABIDs that drill to corrosion mitigation data
		/// </summary>
		private CorrosionMitigationInfo _corrosionMitInfo;

		/// <summary>
		/// All coverages CMS uses, not just those we need to print. In contrast, AllUsedCovIDList should only contain those we need to print.
		/// </summary>
		private CoverageIDList _allUsedCovIDList;

		/// <summary>
		/// Cache of categories that we are supposed to print or
		/// if it equals null, that means to print all categories
		/// </summary>
		private IReadOnlySet<string> _filteredCatList;

		/// <summary>
		/// To prevent calculating the list of categories for every single grouping line item in summary reports,
		/// we cache the summary item list since it will not change.
		/// </summary>
		private CategorySelectorList _cachedCatSelList;

		/// <summary>
		/// A flat list of indexes of filtered add-on categories
		/// </summary>
		private Dictionary<int, List<int>> _filteredAddlCovIDs;

		/// <summary>
		/// A flat list of tax type tax numbers
		/// Lazy loaded
		/// </summary>
		private List<int> _addonsOnTaxTypeTaxNums;

		/// <summary>
		/// Used to identify when we need to pull new values for the current grouping line item for ABIDs 10016 and below
		/// </summary>
		private int _cachedSumID;

		/// <summary>
		/// Used to identify when we need to pull new values for the current grouping line item by activity for ABIDs 10016 and below
		/// </summary>
		private string _cachedSumAct;

		/// <summary>
		/// Cached value for efficiency for ABIDs 10016 and below
		/// </summary>
		private ITransferContainerWithItem _cachedSumTrItemContainerWithItem;

		/// <summary>
		/// Cache of the only trio that we'll possibly need for ABIDs 10016 and below
		/// </summary>
		private ITransferItemDoc _cachedSumTrItem { get { return _cachedSumTrItemContainerWithItem.Item; } }
		/// <summary>
		/// Both cached-summary accessors dereference the container pair without a null check, so
		/// they must only be read after that pair has been assigned.
		/// </summary>
		private ITransferContainerDoc _cachedSumTrContainer { get { return _cachedSumTrItemContainerWithItem.Container; } }
		/// <summary>
		/// Last computed activity name (Repair, R&R, M or I) for ABIDs 10016 and below
		/// </summary>
		private string _cachedSumLastUnitAct = "";

		/// <summary>
		/// Current grouping being printed
		/// </summary>
		private int _currentGroupID = -1;

		/// <summary>
		/// Current coverage being printed
		/// </summary>
		private int _currentCoverage = -1;

		/// <summary>
		/// Cache of the only EPD we'll need for a grouping/leaf when ABIDs 10016 and below are asked for
		/// </summary>
		private ExtendedPriceData _cachedSumUnitExtPrice;

		/// <summary>
		/// when conditionalizing on whether we consider a summary item flagged in Sketch as Dwelling or Other Structure, we need this string
		/// into the summary items that won't possibly need to consider. When exclusion/inclusion of flag type is not necessary, pass null instead
		/// of a string. The string contains the concatenated LineIds that will need to be checked for "Other".
		/// </summary>
		private string _sumIDsConsiderDMOCat;

		/// <summary>
		/// list of LineID's to consider for "Other" category, lazy instantiated (caching)
		/// </summary>
		private List<string> _sumIDsConsiderDMOList;
		
		/// <summary>
		/// Used to identify when we need to pull new values for the current line item for line-level-only reports. Line-level-only reports are
		/// those that specify an ABID beyond 10010 and don't do any retrieval of summary-item-level info.
		/// </summary>
		private int _cachedLinID;

		/// <summary>
		/// Used to identify when we need to pull new values for the current line item activity breakdown
		/// </summary>
		private string _cachedLinAct;

		/// <summary>
		/// We need the estimate ID associated with the item we have requested, so if the ID in cache doesn't match, we don't re-pull out the estimate ID
		/// for the item in question.
		/// </summary>
		private Dictionary<int, int> _sessionIDtoChangeNum;

		/// <summary>
		/// When you request data about an item by its ID, the data should be returned as easily as possible. In order to do this, we need some extra
		/// data about items, This contains the data and other structures that helps the ABID routines return ABIDs for the specified item ID.
		/// </summary>
		private ActivityBreakdown _cachedLinActBD;

		/// <summary>
		/// For an item, a line in a grouping, determines whether or not the Sketch element associated with it (this includes whether
		/// or not this item exists in multiple rooms) is a Dwelling or is not a dwelling. This is a rewrite and possibly could be
		/// merged into FAEstProject. This is mostly a convenience thanks to the structure of the Sketch3 Dll.
		/// </summary>
		private ITransferContainerWithItem _cachedLinTrItemContainerWithItem;

		/// <summary>
		/// When you request data about an item by its ID, the data should be returned as easily as possible. In order to do this, we need some extra
		/// data about items, This contains the data and other structures that helps the ABID routines return ABIDs for the specified item ID.
		/// </summary>
		private ActivityBreakdown _cachedUpgradeLinActBD;

		/// <summary>
		///   Last computed activity name (Repair, R&R, M or I)
		/// </summary>
		private string _cachedLinLastUnitAct = "";

		/// <summary>
		/// Cache of the only trio that we'll possibly need
		/// </summary>
		private ITransferItemDoc _cachedLinTrItem { get { return _cachedLinTrItemContainerWithItem.Item; } }
		/// <summary>
		/// Like the summary accessors above, these throw if read before the line-level container
		/// pair has been assigned.
		/// </summary>
		private ITransferContainerDoc _cachedLinTrContainer { get { return _cachedLinTrItemContainerWithItem.Container; } }

		/// <summary>
		/// Cache of where "R&R" < "R" in AB tree order for specified data
		/// </summary>
		private string _lineNumberSuffix = "";

		/// <summary>
		/// Cache of the only EPD we'll need for a grouping/leaf
		/// </summary>
		private ExtendedPriceData _cachedLinUnitExtPrice;

		/// <summary>
		/// Cache of EPD we'll need for ABID 325 (iterated again in 319 and 320)
		/// </summary>
		private ExtendedPriceData _cachedAddonsByCatEPD;

		/// <summary>
		/// Cache of ComponentInfo when we are only printing specific categories
		/// </summary>
		private List<ComponentInfo> _cachedCompsByCatByDiv;

		/// <summary>
		/// Cached category these _cachedCompsByCatByDiv is for
		/// </summary>
		private string _cachedCompsByCatByDivCat;

		/// <summary>
		/// wrapper object for reports images
		/// </summary>
		private ReportImages _reportImages;

		/// <summary>
		/// To avoid calculating the group IDs for every query about aerial images (may be 10's of these for every report) perform this 
		/// check only once.
		/// </summary>
		private List<int> _aerialImageGroupIDs;

		/// <summary>
		/// To avoid doing lots of aerial image type checks, lazy initialize and un-check these values for every aerial image ABID lookup.
		/// </summary>
		private List<int> _aerialRoofImageIDs;

		/// <summary>
		/// cache of takeoff data
		/// </summary>
		private Takeoff _takeoff;

		/// <summary>
		/// keep track of if we've processed items for takeoff or not
		/// </summary>
		private bool _takeoffUpdated;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private int _cachedAuditNum = -1;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private int _cachedSessionNum = -1;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private int _cachedOwnershipNum = -1;

		/// <summary>
		/// The current item ID
		/// </summary>
		private int _currentItemID = -1;

		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private IAuditEntryDoc _cachedAuditDoc;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private ISessionDoc _cachedSessionDoc;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private ISessionDoc _cachedOwnershipStartDoc;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private ISessionDoc _cachedOwnershipEndDoc;
				
		/// <summary>
		/// For an item, a line in a grouping, determines whether or not the Sketch element associated with it (this includes whether
		/// or not this item exists in multiple rooms) is a Dwelling or is not a dwelling. This is a rewrite and possibly could be
		/// merged into FAEstProject. This is mostly a convenience thanks to the structure of the Sketch3 Dll.
		/// </summary>
		private GroupingElement _cachedSketchGrpWithDims;
				
		/// <summary>
		/// cached version of roof measurement data from Sketch
		/// </summary>
		private LevelRoofAnnotationInfo _cachedSktLevelRoofInfo;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private IVendorInvoiceDoc _cachedVInvDoc;
		
		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private QualityReviewAB _cachedQualityReviewAB;

		/// <summary>
		/// Additional items that help return the ABID when asked.
		/// </summary>
		private IUnderwritingChecklistDoc _cachedUwChklistDoc;

		/// <summary>
		/// Determines whether or not we are running as the online server build
		/// </summary>
		private readonly bool _isOnlineServer;

		/// <summary>
		/// this ProjAB is used to print PaymentTracker<para/>.
		/// In this case we will use this flag to know what data we should filter:<para/>
		/// 1. If this flag is true, we ignore "printing from EXRCM report" filter.<para/>
		/// 2. If this flag is not true, will check if the EST is a 'payment tracker EST' to determine if should we print from EXRCM or say "please print from Payment Tracker"
		/// </summary>
		private bool _printingFromPaymentTracker;

		/// <summary>
		/// as the property could be null, we need local private member to differ between nun answers and null answers
		/// allows data retrieval even after print
		/// </summary>
		private int? _currentCoverageID;

		private long _sketchStructureID;

		/// <summary>
		/// used to retrieve and instantiate the required custom forms information
		/// for the FormInfoGeneric.ToJsonReportSource
		/// </summary>
		private IFormsDataFactory _formsDataFactory;

		/// <summary>
		/// json form info obtained from the json id
		/// at the time FormInfogeneric GetGenericModel data
		/// </summary>
		private readonly Dictionary<string, IJsonFormTemplate> _cachedJsonFormTemplateByVersionId = new Dictionary<string, IJsonFormTemplate>();

		/// <summary>
		/// retrieved and stored information for custom forms , including
		/// title etc
		/// </summary>
		private List<CustomFormInfoGeneric> _cachedCustomForms;

		/// <summary>
		/// The custom forms used to populate the print dialog. We need to cache this list so that,
		/// after printing, the filter ABIDs can still be used to generate reports. The data gets too process 
		/// to calculate these filter ABIDs.
		/// </summary>
		private List<CustomFormInfoGeneric> _printableForms = new List<CustomFormInfoGeneric>();

		private bool _isFormsDataSet = false;

		/// <summary>
		/// Matches a carriage return that is not followed by a line feed, including one at the very
		/// end; for "a\rb\r\n" only the first \r matches, so pairing it with _windowsLineEnding
		/// turns lone returns into CRLF without doubling existing ones.
		/// </summary>
		private const string _carriageReturnPattern = "\\r(?=[^\\n]|$)";
		private const string _windowsLineEnding = "\r\n";

		/// <summary>
		/// cached value that holds the current coverage
		/// </summary>
		int _cachedCoverageID;
		/// <summary>
		/// cached value that holds the current sublimit
		/// </summary>
		int _cachedSublimitID;

		/// <summary>
		/// Only to be used for report control.
		/// </summary>
		public ProjAB(ICurrentCultureInfo currentCultureInfo, EstDataBase estData, ProjAmountsIgnore ignore, IFormsDataFactory formsDataFactory)
		{
			_currentCultureInfo = currentCultureInfo;

			_estData = estData;

			_settings = new Settings();

			_formsDataFactory = formsDataFactory;

			// The first ID is read twice from the same coverage list, differing only in the last
			// flag; both are fixed here so external lookups see the same value for the life of
			// this object.
			_firstCovID = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstID(null, true);
			_firstMainCovID = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);

			// Accumulated amounts are built once here and shared with the token serializer,
			// variation amounts and the lazily built estimate, claim and category helpers, so they
			// all answer from the same totals.
			_projAmounts = new ProjAmounts(_estData, _estData.GetGeneralDataProvider(), _estData.GetGeneralDataProvider().GetCompanyType(), ignore, null);

			// Must follow the creation of _projAmounts, because the serializer is handed that
			// instance and later supplies PayTrackInfo and AllCoverageIDList.
			TokenSerializer = new TokenSerializer(estData, _projAmounts);

			// Variation amounts are only constructed here; they hold no totals until
			// AccumulateVariationAmounts runs against the project amounts.
			_variationAmounts = new VariationAmounts(_estData, _estData.GetGeneralDataProvider());
			// True only when both the product is Core and the build is the online server; either
			// check failing leaves this false.
			_isOnlineServer = _estData.GetGeneralDataProvider().GetBuildTypeProduct() == BuildProductEnum.Jalterel && _estData.GetGeneralDataProvider().GetBuildType() == BuildOnlineEnum.OnlineServer;

			string profileCode = _estData.Estimate.Info.ProfileCode;
			// The profile code is read once at construction, so a later change to the estimate's
			// profile code is not reflected in this flag.
			_isTorsarix = profileCode == "71" || profileCode == "AR";

			// The filter callback is passed as a method group, so the image wrapper consults
			// IsItemInFilter on this instance each time it filters, not a snapshot taken now.
			_reportImages = new ReportImages (estData, IsItemInFilter);
		}

		/// <summary>
		/// Read-only low-level access to all gathered data from the estimate.
		/// </summary>
		public EstDataBase EstData
		{
			get
			{
				return _estData;
			}
		}

		EstDataBase IEstDataAB.EstData
		{
			get { return EstData; }
		}

		/// <summary>
		/// Default mark-up behavior based on our estimate, may need to be overridden based on user settings.
		/// </summary>
		public bool UseMarginMarkup
		{
			get
			{
				return this.EstimateAB.UseMarginMarkup;
			}
		}

		private Accumulation.Settings AccumSettings
		{
			get
			{
				return this.EstimateAB.AccumSettings;
			}
		}

		/// <summary>
		/// Convenience / speed. Adds a method call, but compiler may inline it. The estimate all by itself determines
		/// whether we are UK.
		/// </summary>
		public bool IsUK
		{
			get
			{
				return this.EstimateAB.IsUK;
			}
		}

		/// <summary>
		/// Convenience / speed. If set to use metric, we return this as true.
		/// </summary>
		public bool IsMetric
		{
			get
			{
				return this.EstimateAB.IsMetric;
			}
		}

		public static ISignatureDoc GetSignatureDoc(IGeneralDataProvider provider)
		{
			return provider.GetSignatureDoc() ;
		}

		/// <summary>
		/// Culture of the translator, or en-US when there is no translator
		/// </summary>
		public string TranslatorCulture
		{
			get
			{
				return _estData.GetGeneralDataProvider().GetTranslator() != null ? _estData.GetGeneralDataProvider().GetTranslator().Culture : "en-US";
			}
		}

		/// <summary>
		/// Sets the culture of the estimate data.
		/// </summary>
		public void SetTranslatorCultureAsync(string culture, Action onComplete)
		{
			_estData.SetCultureEDAsync(culture, onComplete);
		}

		public ProjAmounts ProjAmounts
		{
			get
			{
				return _projAmounts;
			}
		}

		/// <summary>
		/// Read-only access to important claim data.
		/// </summary>
		public ClaimAB ClaimAB
		{
			get
			{
				if (_claimAB == null)
				{
					_claimAB = new ClaimAB(EstData, ProjAmounts, _formsDataFactory);
				}
				return _claimAB;
			}
		}

		/// <summary>
		/// Access to translation service and translation in general of CAT codes, state codes, etc.
		/// </summary>
		public ITranslator Translator
		{
			get
			{
				return _estData.GetGeneralDataProvider().GetTranslator();
			}
		}

		public PTInfo PayTrackInfo
		{
			get
			{
				return TokenSerializer.PayTrackInfo;
			}
		}

		public PTAmounts PayTrackAffdAmounts
		{
			get
			{
				// Fetched on first use and reused afterwards; a null result from GetAFFDAmounts is
				// not cached and would be fetched again on the next read.
				return _cachedPtAffdAmounts == null ? _cachedPtAffdAmounts = PayTrackInfo.GetAFFDAmounts() : _cachedPtAffdAmounts;
			}
		}

		/// <summary>
		/// All coverages, currently in-use and not, regardless of whether we need to output them on a report for any context.
		/// </summary>
		public CoverageIDList AllCoverageIDList
		{
			get
			{
				return TokenSerializer.AllCoverageIDList;
			}
		}

		/// <summary>
		/// Primary property that accumulates source data at a home-wide level and group level.
		/// </summary>
		public VariationAmounts VariationAmounts
		{
			get
			{
				return _variationAmounts;
			}
		}

		private DiscountedItemAmounts DiscountedAmounts
		{
			get
			{
				if (_discountedAmounts == null)
				{
					_discountedAmounts = new DiscountedItemAmounts(_estData);
					// the only time we know that we need to accumulate is if the discounted items is requested
					_discountedAmounts.Accumulate(EstData.GetGeneralDataProvider().GetDiscountedItems());
				}
				return _discountedAmounts;
			}
		}

		/// <summary>
		/// To allow us to switch to a different printing mode without redoing our answer base tree and causing a redundant re-accumulation.
		/// A bit of a kludge, but decent compromise anyway.
		/// </summary>
		public int CurrentGroupdID
		{
			get
			{
				return _currentGroupID;
			}
		}

		/// <summary>
		/// To allow us to switch to a different printed coverage value, without redoing our answer base tree and causing a redundant re-accumulation.
		/// This is a semi-kludge, but a decent compromise anyway.
		/// </summary>
		public int CurrentCoverageID
		{
			get
			{
				return _currentCoverage;
			}
		}

		/// <summary>
		/// Prevent ever doing this needlessly.
		/// </summary>
		public EstimateAB EstimateAB
		{
			get
			{
				// Created on first use; UseMarginMarkup, AccumSettings, IsUK, IsMetric and the
				// coverage counts all route through this one instance.
				return _estimateAB ?? (_estimateAB = new EstimateAB(_currentCultureInfo, _estData, _projAmounts));
			}
		}

		/// <summary>
		/// Whether to print the language disclaimer on the details report
		/// </summary>
		public bool PrintSFLangDisclaimer
		{
			get
			{
				return EstimateAB.PrintSFLangDisclaimer;
			}
			set
			{
				EstimateAB.PrintSFLangDisclaimer = value;
			}
		}

		/// <summary>
		/// This ProjAB is used to create PaymentTracker<para/>.
		/// In this case, getting the PaymentTracker information from the estimate is the wrong data. This 
		/// flag decides whether or not we should be getting data from the estimate or not.
		/// </summary>
		public bool PrintingFromPaymentTracker
		{
			get { return _printingFromPaymentTracker; }
			set { _printingFromPaymentTracker = value; }
		}

		/// <summary>
		/// Serializes any estimate data into a form suitable for transferring over a token.
		/// </summary>
		public TokenSerializer TokenSerializer { get; private set; }

		/// <summary>
		/// Reused extensively in the DAT and CONTROL reports.
		/// </summary>
		public int NumCoveragesUsed
		{
			get
			{
				return EstimateAB.NumCoveragesUsed;
			}
		}

		/// <summary>
		/// Reused extensively in the DAT and CONTROL reports.
		/// </summary>
		public int NumFactoredCoveragesUsed
		{
			get
			{
				return EstimateAB.NumFactoredCoveragesUsed;
			}
		}

		/// <summary>
		/// Reused extensively in the DAT and CONTROL reports.
		/// </summary>
		public int NumUnfactoredCoveragesUsed
		{
			get
			{
				return EstimateAB.NumUnfactoredCoveragesUsed;
			}
		}

		private CoverageIDList AllUsedCoverageIDList
		{
			get
			{
				// Built once from every coverage the items use and never rebuilt, so
				// re-accumulating does not refresh this list.
				if (_allUsedCovIDList == null)
				{
					_allUsedCovIDList = new CoverageIDList ();
					foreach (int covID in AllCoverageIDList)
					{
						if (EstData.CoverageInUseByItems(covID, true, true, true, true))
						{
							_allUsedCovIDList.Add(covID);
						}
					}
				}
				return _allUsedCovIDList;
			}
		}

		/// <summary>
		/// Factored coverages in use which involves the bill-only selection/printing feature
		/// </summary>
		public CoverageAndSublimitCollection FactoredCoverages
		{
			get
			{
				return EstimateAB.FactoredCoverages;
			}
		}

		/// <summary>
		/// Unfactored coverages in use which involves the bill-only selection/printing feature
		/// </summary>
		public CoverageAndSublimitCollection UnfactoredCoverages
		{
			get
			{
				return EstimateAB.UnfactoredCoverages;
			}
		}

		/// <summary>
		/// To save cycles, we pre-gather an ordered list of coverages to process.
		/// </summary>
		public CoverageIDList FilteredOrderedCoverages
		{
			get
			{
				return EstimateAB.FilteredOrderedCoverages;
			}
		}

		/// <summary>
		/// All tax types that have AddsToHAndPTax set to true
		/// </summary>
		public List<int> AddonsOnTaxTypeTaxNums
		{
			get
			{
				return _addonsOnTaxTypeTaxNums ?? (_addonsOnTaxTypeTaxNums = _estData.Estimate.Prm.SalesTaxes.GetAddonsOnTaxTypeTaxes());
			}
		}

		/// <summary>
		/// <br>Gets a list of whatever categories the report is intending on printing. </br>
		/// <br>If the "Print All Categories" flag is false, this will always return the available 
		/// selected categories for this estimate regardless of the selected coverage.</br>
		/// <br>If the "Print all Categories" flag is true, this will always return an empty list.</br>
		/// </summary>
		/// <returns>A read-only set of filtered categories, or an empty set when all categories are printed</returns>
		public IReadOnlySet<string> FilteredCategoryList
		{
			get
			{
				if (_filteredCatList == null)
				{
					// When all categories are printed an empty set is cached, so callers must
					// treat an empty result as "no filter" rather than "print nothing".
					_filteredCatList = AccumSettings.AllCategories ? new ReadOnlySet<string>() : (IReadOnlySet<string>)EstData.Estimate.Setting.PrintCategories.SelectedCategories;
				}
				return _filteredCatList;
			}
		}

		/// <summary>
		/// For a given item's category, needing to decide a coverage to print, gets the filtered list of coverages for selecting a coverage to print
		/// that surmises the item total properly.
		/// </summary>
		private CategorySelectorList CatSelList
		{
			get
			{
				if (_cachedCatSelList == null)
				{
					// Built from the summary item list as it stands on first use; later
					// re-accumulation does not rebuild it.
					_cachedCatSelList = new CategorySelectorList(_projAmounts.SummaryItemList, LaborMinimumVirtualizor);
				}
				return _cachedCatSelList;
			}
		}

		/// <summary>
		/// Wrapper for Quality Review
		/// </summary>
		public QualityReviewAB QualityReviewAnswerBase
		{
			get
			{
				if (_cachedQualityReviewAB == null)
				{
					_cachedQualityReviewAB = new QualityReviewAB(EstData);
				}
				return _cachedQualityReviewAB;
			}
		}

		public bool QualityReviewHasBeenAccessed { get { return _cachedQualityReviewAB != null; } }

		/// <summary>
		/// Gets the underwriting checklist for the project type, or a new one when there is none
		/// </summary>
		private IUnderwritingChecklistDoc UwChecklistDoc
		{
			get
			{
				if (_cachedUwChklistDoc == null)
				{
					IUnderwritingChecklistDoc doc = EstData.GetGeneralDataProvider().GetUnderwritingChecklistDoc(EstData.Estimate.Info.ProjType);

					// If we can't get one, we'll generate an empty to avoid null exceptions
					if (doc != null)
					{
						_cachedUwChklistDoc = doc;
					}
					else
					{
						_cachedUwChklistDoc = EstData.GetGeneralDataProvider().GetNewUnderwritingChecklistDoc();
					}
				}
				return _cachedUwChklistDoc;
			}
		}

		/// <summary>
		/// lazy loaded helper - returns the group IDs of the aerial images
		/// </summary>
		private List<int> AerialImageGroupIDs
		{
			get {
				// Collected once from the estimate's aerial images; the roof image list below
				// depends on these IDs.
				if (_aerialImageGroupIDs == null) {
					_aerialImageGroupIDs = new List<int>();
					foreach (IAerialImageDoc imageDoc in EstData.Estimate.Info.AerialImages.Items) {
						_aerialImageGroupIDs.Add(imageDoc.GroupID);
					}
				}
				return _aerialImageGroupIDs;
			}
		}

		/// <summary>
		/// lazy loaded helper function - returns the IDs from _reportImages that are aerial roof sketches
		/// </summary>
		private List<int> AerialRoofImageIDs
		{
			get {
				if (_aerialRoofImageIDs == null) {
					_aerialRoofImageIDs = new List<int>();
					// Images excluded from reports are dropped here, so the cached IDs only cover
					// printable aerial roof images.
					foreach (IProjImageDoc projImageDoc in _reportImages.ProjImages.GetListOfRoofImages(AerialImageGroupIDs, false))
					{
						if (!projImageDoc.ExcludeFromReports)
						{
							_aerialRoofImageIDs.Add(projImageDoc.ID);
						}
					}
				}
				return _aerialRoofImageIDs;
			}
		}

		/// <summary>
		/// Labor minimum virtualizor of the accumulated project amounts.
		/// </summary>
		public LaborMinimumVirtualizor LaborMinimumVirtualizor
		{
			get
			{
				return _projAmounts.LaborMinimumVirtualizor;
			}
		}

		/// <summary>
		/// Access to extra contact data that we may need for contact reports.
		/// </summary>
		private ContactAB.ContactAB Contact
		{
			get
			{
				return _contactAB ?? (_contactAB = new ContactAB.ContactAB(_estData.GetGeneralDataProvider().GetTranslator(), _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), _estData.GetGeneralDataProvider().GetBuildTypeProduct()));
			}
		}

		/// <summary>
		/// Makes access to AccumulateProjAmounts (public) a little better by adding intellisense
		/// to allow us to deliberately (not by accident) re-accumulate totals.
		/// </summary>
		public void AccumulateProjAmounts()
		{
			_projAmounts.Accumulate();
		}

		/// <summary>
		/// Makes access to AccumulateVariationAmounts (public) a little better by adding intellisense
		/// to allow us to deliberately (not by accident) re-accumulate totals.
		/// </summary>
		public void AccumulateVariationAmounts()
		{
			// Blocks the calling thread until the asynchronous accumulation finishes; it relies on
			// project amounts already being accumulated.
			_variationAmounts.Accumulate(_projAmounts).Wait();
		}

		/// <summary>
		/// Filter is not completed, we require more constraints to know what we are trying to answer.
		/// </summary>
		protected override ABStatus GetValue(ABPair filter)
		{
			// early exit standard checks
			ABStatus checkStatus = TopLevelFilterCheck(filter);
			if (checkStatus != ABStatus.OK)
			{
				return checkStatus;
			}

			ABPair nextFilter = filter.Next;
			switch ((ABID) filter.AnswerID)
			{
			case ABID.LABEL:
				// The question text is split on "=>": the first part picks the label converter and
				// the optional second part is what it converts; with no question text the split
				// yields one empty string, so the converter gets "" for both.
				string[] parameters = Regex.Split(_question?.Question ?? "", "=>");
				IConvertLabelOrFailSilently labelConvertor = ReportLabel.MakeConverter (new AnswerBaseCache(_cachedCoverageID, this.EstData), parameters [0]);
				_answer = labelConvertor.ConvertLabel (parameters.Length > 1 ? parameters [1] : "");

				return ABStatus.OK;
			case ABID.ACCUM_PARAMS:
				return GetValueFromSettings(filter);
			case ABID.ESTIMATE:
				return GetValueFromEstimate(filter);
			case ABID.PERMIT:
			case ABID.FEES:
				return GetValueFromPermitsAndFees(filter);
			case ABID.SKETCH:		// limited recursion within
				return GetValueFromSketch(filter);
			case ABID.PRINT_SETTINGS:
				return GetValueFromPrintSettings(filter);
			case ABID.VARIATION_ITEM:
				return GetValueFromVariation(filter);
			case ABID.CLAIM_INFO:
				return ClaimAB.GetValueFromClaimInfo(filter, _question, out _answer);
			case ABID.PAYMENT_TRACKER:
				// Only the part after this ABID is passed on, and amounts come from the estimate's
				// own payment tracker data.
				return GetValueFromPaymentTracker(nextFilter, _estData.Estimate.PaymentTracker, PayTrackInfo.Amounts.WSAmounts, false);
			case ABID.CORROSION_MITIGATION:
				return GetValueFromCorrosionMitigation(filter);
			case ABID.FORTY8_HR_INSPECTION:
				return GetValueFrom48HrInspection(filter, _estData.Estimate.Forty8HrInspectionDoc);
			case ABID.CUSTOM_ITEMS:
				return GetValueFromCustomItems(filter);
			case ABID.DISCOUNTED_ITEMS:
				return GetValueFromDiscountedItems(filter);
			case ABID.APPRAISAL_FORM:
				return GetValueFromAppraisalForm(_estData.Estimate.AppraisalFormDoc, filter);
			case ABID.PC_EST1:
			case ABID.PC_EST2:
			case ABID.PC_TOTALS:
			case ABID.PC_ROOMS:
			case ABID.PC_BSC:
			case ABID.PC_SKETCH:
			case ABID.PC_SALES_TAX:
			case ABID.PC_ADDONS:
			case ABID.PC_CATEGORY:
				// These quality-review ABIDs are answered at this single level, while the
				// QUALITY_REVIEW ABID below passes only its next filter part.
				return QualityReviewAnswerBase.GetValue(filter, _question, out _answer);
			default:
				// early exit - make sure that any one level ABIDs are handled BEFORE this check
				if (nextFilter == null)
				{
					return ABStatus.IncompleteFilter;
				}

				switch ((ABID) filter.AnswerID)
				{
				case ABID.ITEM:
					return GetValueFromItem(nextFilter, null);
				case ABID.ITEM_NOTE:
					return GetValueFromItemNote(nextFilter);
				case ABID.GROUPING:
					return GetValueFromGrouping(nextFilter, null);
				case ABID.ACTIVITY:
					return GetValueFromActivity(nextFilter);
				case ABID.CATEGORY:
					return GetValueFromCategory(nextFilter);
				case ABID.PHASE:
					return GetValueFromPhase(nextFilter);
				case ABID.SUMMARY_ITEM:
					return GetValueFromSummary(nextFilter, null);
				case ABID.COMPONENT:
					return GetValueFromComponent(nextFilter);
				case ABID.STATS:
					return GetValueFromStats(nextFilter);
				case ABID.AUDIT_TRAIL:
					return GetValueFromAuditTrail(nextFilter, _estData.Estimate.AuditEntries);
				case ABID.PCA:
					return GetValueFromPCA (nextFilter);
				case ABID.IMAGE:
					return GetValueFromImage (nextFilter);
				case ABID.VENDOR_INVOICE:
					return GetValueFromVendorInvoice(nextFilter);
				case ABID.TAG:
					return GetValueFromTagItem(nextFilter);
				case ABID.ITEMS_BY_AGE:
					return GetValueFromItemsByAge(nextFilter);
				case ABID.QUALITY_REVIEW:
					return QualityReviewAnswerBase.GetValue(nextFilter, _question, out _answer);
				case ABID.BSC:
					return GetValueFromBSCTotals(nextFilter);
				default:
					return ABStatus.InvalidAnswer;
				}
			}
		}

		/// <summary>
		/// Valid when only the ABID is specified, used by some reports and forms.
		/// </summary>
		private ABStatus GetValueFromSettings(ABPair filter)
		{
			// Settings are only answered when the ABID stands alone; any deeper filter is reported
			// as NotHandled.
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
			case ABID.F_GROUPING:
				_answer = AccumSettings.GrpMarksOnly;
				return ABStatus.OK;
			case ABID.F_EXCLUDED:
				_answer = AccumSettings.Excluded;
				return ABStatus.OK;
			case ABID.F_PWI:
				_answer = AccumSettings.PWI;
				return ABStatus.OK;
			case ABID.F_ALL_COVERAGES:
				_answer = this.AccumSettings.AllCoverages;
				return ABStatus.OK;
			case ABID.F_ALL_CAT:
				_answer = AccumSettings.AllCategories;
				return ABStatus.OK;
			case ABID.DEP_REMOVE:
				_answer = AccumSettings.EstData.Estimate.Prm.IsDepreciateRemoval ;
				return ABStatus.OK;
			case ABID.DEP_MAT:
				_answer = AccumSettings.EstData.Estimate.Prm.IsDepreciateMaterial ;
				return ABStatus.OK;
			case ABID.DEP_NON_MAT:
				_answer = AccumSettings.EstData.Estimate.Prm.IsDepreciateNonMaterial ;
				return ABStatus.OK;
			case ABID.DEP_ADDONS:
				_answer = AccumSettings.EstData.Estimate.Prm.IsDepreciateAddOns ;
				return ABStatus.OK;
			case ABID.DEP_TAXES:
				_answer = AccumSettings.EstData.Estimate.Prm.IsDepreciateTaxes ;
				return ABStatus.OK;
			case ABID.EXCLUDE_DEP:
				_answer = AccumSettings.ExtPriceCalc.ExcludeDepreciation ;
				return ABStatus.OK;
			case ABID.PR_REPLACE:
				_answer = _settings.PrefixReplace;
				return ABStatus.OK;
			case ABID.PR_REMOVE:
				_answer = _settings.PrefixRemove;
				return ABStatus.OK;
			case ABID.PR_RESET:
				_answer = _settings.PrefixReset;
				return ABStatus.OK;
			case ABID.PR_R_R:
				_answer = _settings.PrefixR_R;
				return ABStatus.OK;
			case ABID.PR_REPAIR:
				_answer = _settings.PrefixRepair;
				return ABStatus.OK;
			case ABID.PR_MAT_ONLY:
				_answer = _settings.PrefixMaterialOnly;
				return ABStatus.OK;
			case ABID.PR_INST_ONLY:
				_answer = _settings.PrefixInstallOnly;
				return ABStatus.OK;
			case ABID.SPLIT_R_R:
				_answer = _settings.SplitR_R;
				return ABStatus.OK;
			case ABID.SHOW_LINE_NUMBERS:
				// Stored as an exclusion flag, so it is inverted to answer whether line numbers
				// are shown.
				_answer = !AccumSettings.ExcludeLineNumbers;
				return ABStatus.OK;
			case ABID.UNITS_PER_HOUR:
				_answer = AccumSettings.UnitsPerHour;
				return ABStatus.OK;
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Further gets answers based on data within this object.
		/// </summary>
		private ABStatus GetValueFromEstimate(ABPair filter)
		{
			ABPair nextFilter = filter.Next;

			// With no deeper filter the estimate-level answer comes from EstimateAB; otherwise the
			// next part picks a contact, totals or form source.
			return nextFilter != null ? GetValueFromEstimateNextLevel(nextFilter) : this.EstimateAB.GetValue(_question, out _answer);
		}

		/// <summary>
		/// Further gets answers based on data within this object.
		/// </summary>
		private ABStatus GetValueFromEstimateNextLevel(ABPair filter)
		{
			var questionID = (ABID) filter.Question.QuestionID;
			switch (questionID)
			{
			case ABID.CLIENT:
				return GetValue (Client, filter);
			case ABID.CLAIM_REP:
				return GetValue (ClaimRep, filter);
			case ABID.COV_INFO:
				return GetValueFromCoverageInfo(filter);
			case ABID.ESTIMATOR:
				return GetValue (Estimator, filter);
			case ABID.SALES_REP:
				return GetValue (SalesRep, filter);
			case ABID.REFERENCE:
				return GetValue (Reference, filter);
			case ABID.AGENCY:
				return GetValue (Agency, filter);
			case ABID.CLAIMANT:
				return GetValue (Claimant, filter);
			case ABID.CONTRACTOR:
				return GetValue (Contractor, filter);
			case ABID.PROPERTY_CONTACT:
				return GetValue (Property, filter);
			case ABID.REPORT_TOTALS:
				return GetValueFromReportTotals(filter);
			case ABID.SALES_TAX:
				return GetValueFromSalesTax(filter);
			case ABID.EST_IMAGE:
				return GetValueFromEstImage(filter);
			case ABID.ACT_ACCUM:
				return GetValueFromActivityBreakdown(_projAmounts.Totals, filter);
			case ABID.SF_PURCHASE_ORDER:
				return GetValueFromPurchaseOrder(_estData.Estimate.SFPurchaseOrder, filter);
			case ABID.UNDERWRITING_CHECKLIST:
				return GetValueFromUnderwritingChecklist(filter.Next);
			case ABID.CUSTOM_FORMS_FORM:
				return GetValueFromCustomFormsForm(filter);
			case ABID.STATEMENTOFLOSS:
				return GetValueFromStatementOfLoss(filter);
			case ABID.XPERT_VARS:
				ABPair xpQuestion = filter.Next;
				// Starts with an answer of 0 and is copied out only when the expert variables
				// report a match; otherwise the status is NotFound and _answer is left as it was.
				ABPair xpAnswer = new ABPair(_question, new ABAnswer(0));
				if (_estData.Estimate.Info.XpertVars.GetAnswer(xpQuestion, xpAnswer)) {
					_answer = xpAnswer.Answer.Answer;
					return ABStatus.OK;
				} else {
					return ABStatus.NotFound;
				}
			case ABID.KEY:
				// The key is taken from QuestionID, not from the filter part, so it is the asked
				// question that selects the key value.
				return GetValueFromEstimateKey(QuestionID);
			default:
				return ABStatus.NotHandled;
			}
		}

		private ABStatus GetValueFromEstimateKey(ABID keyValue)
		{
			ABStatus status = ABStatus.NotHandled;
	
			// the specified depreciation amount text uses the currency symbol of the current region
			if (keyValue == ABID.DEPR_SPECIFIED_AMOUNT)
			{
				// The text uses the currency symbol of the machine's current region, not of the
				// estimate, so the same estimate can print a different symbol on another machine.
				_answer = RS.RES_TOK_18615(System.Globalization.RegionInfo.CurrentRegion.CurrencySymbol);
				status = ABStatus.OK;
			}

			return status;
		}
	}
}
