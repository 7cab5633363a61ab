/*
 * Answers report questions about one estimate by routing each chain of answer filters to the
 * handler for its section. GetValue first runs the top-level filter check and then switches on the
 * first pair's answer ID. Settings, claim info and quality-review questions go to settings objects
 * or helper answer objects; item, grouping, summary and similar sections need a following pair.
 * Derived data such as coverage lists, counts, image IDs and helper objects is built on first
 * access and kept in private fields for the life of the instance. The constructor only builds the
 * amount holders; the Accumulate methods fill them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using EstimateData = Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ContactAB;
using Sketch.Interface;
using Core.Rpt.Print;

namespace Ixrerio.Rpt.ProjAB {
	public partial class ProjAB : AnswerBase, IEstDataAB {
		private const int NUM_FEET_PER_PAGE = 180;
		private const string GROUPING_HIERARCHY_DESC_DELIMITER = " - ";
		private const string MAX_DEPR_NOTATION = "M"; //Need not be translated
		private const string MAX_DEPR_NOTATION_CONTENTS = "^"; //Need not be translated
		private const string CURRENT_ANSWER = "C";
		internal const string FACTORED_COVERAGES = "F";
		internal const string UNFACTORED_COVERAGES = "U";

		[NotNull]
		private readonly EstData _estData;
		private readonly Settings _settings;
		private ClaimAB _claimAB;
		private Ixrerio.Rpt.ContactAB.ContactAB _contactAB;
		[NotNull]
		private readonly ProjAmounts _projAmounts;
		private readonly VariationAmounts _variationAmounts;
		private DiscountedItemAmounts _discountedAmounts;



		[NotNull]
		private readonly Ixrerio.Busi.ProjAccum.Settings _accumSettings;
		/// <summary>
		/// The two first-coverage IDs differ only in the boolean passed to GetFirstID; the same
		/// flag separates the flat walk in NumCoveragesUsed from the main-coverage walk in
		/// FilteredOrderedCoverages.
		/// </summary>
		private readonly int _firstCovID;
		private readonly int _firstMainCovID;
		private PTPaymentGrpReceipts _cachedPTPmtGrpRcpts;
		private PTPaymentAdjustments _cachedPTPmtAdj;
		private PTPaymentAdjustments _cachedPTPmtAdjAllCovs;
		private PTAmounts _cachedPtAffdAmounts;
		private int _grpLineItemCounter;
		private string _cachedSumLastUnitAct = ""; //Need not be translated
		private SysSortedList<string, SFTradeSummaryInstance> _cachedSFTradeSummary;
		private CorrosionMitigationInfo _corrosionMitInfo;
		private CoverageIDList _allUsedCovIDList;
		private EstimateData.CoverageAndSublimitCollection _factoredCoverages;
		private EstimateData.CoverageAndSublimitCollection _unfactoredCoverages;
		private KeyList _filteredCatList;
		/// <summary>
		/// A null count means it has not been computed yet; each count property fills its field
		/// once and returns the stored value afterwards.
		/// </summary>
		private int? _numCovsUsed, _numFacCovsUsed, _numUnfacCovsUsed;
		/// <summary>
		/// Starts at -1 and is read through CurrentGroupdID.
		/// </summary>
		private int _currentGroupID = -1;
		private CategorySelectorList _cachedCatSelList;
		private Dictionary<int, List<int>> _filteredAddlCovIDs;
		private CoverageIDList _filteredOrderedCovIDs;
		private List<int> _addonsOnTaxTypeTaxNums;
		private int _cachedSumID;
		private string _cachedSumAct;
		private TransferItemDoc _cachedSumTrItem;
		private ExtendedPriceData _cachedSumUnitExtPrice;
		private string _sumIDsConsiderDMOCat;
		private List<string> _sumIDsConsiderDMOList;
		private int _cachedLinID;
		private string _cachedLinAct;
		private string _cachedLinLastUnitAct = ""; //Need not be translated
		private string _lineNumberSuffix = ""; //Need not be translated
		private Dictionary<int, int> _sessionIDtoChangeNum;
		private ActivityBreakdown _cachedLinActBD;
		private TransferItemDoc _cachedLinTrItem;
		private ActivityBreakdown _cachedUpgradeLinActBD;
		private ExtendedPriceData _cachedLinUnitExtPrice;
		private ExtendedPriceData _cachedAddonsByCatEPD;
		private List<ComponentInfo> _cachedCompsByCatByDiv;
		private string _cachedCompsByCatByDivCat;  //Need not be translated
		private List<ImageDoc> _cachedImages;
		private List<int> _aerialImageGroupIDs;
		private List<int> _aerialRoofImageIDs;
		private Takeoff _takeoff;
		private bool _takeoffUpdated = false;
		private AuditEntryDoc _cachedAuditDoc;
		/// <summary>
		/// The -1 starting values mark the audit, session, ownership and item caches as not yet
		/// loaded.
		/// </summary>
		private int _cachedAuditNum = -1;
		private SessionDoc _cachedSessionDoc;
		private int _cachedSessionNum = -1;
		private SessionDoc _cachedOwnershipStartDoc;
		private SessionDoc _cachedOwnershipEndDoc;
		private int _cachedOwnershipNum = -1;
		private int _currentItemID = -1;
		private readonly bool _isUK;
		private readonly bool _isMetric;
		private GroupingElement _cachedSketchGrpWithDims;
		private LevelRoofAnnotationInfo _cachedSktLevelRoofInfo;
		private VendorInvoiceDoc _cachedVInvDoc;
		private readonly bool _useMarginMarkup;
		private QualityReviewAB _cachedQualityReviewAB;
		private UnderwritingChecklistDoc _cachedUwChklistDoc;
		private SignatureDoc _signatureDoc;

		private bool _printSFLangDisclaimer;
		private int? _currentCoverageID;
		private long _sketchStructureID;
		private int _cachedCoverageID;
		private int _cachedSublimitID;



		/// <summary>
		/// Order matters here: _projAmounts must exist before TokenSerializer and _accumSettings
		/// are set, because both read from it. The product, metric and margin-markup flags are read
		/// once and do not follow later changes to the estimate state.
		/// </summary>
		public ProjAB([NotNull] EstData estData, ProjAmountsIgnore ignore) {
			_estData = estData;
			_settings = new Settings();
			_firstCovID = _estData.Adm.CoverageLossInfo.Coverages.GetFirstID(null, true);
			_firstMainCovID = _estData.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
			_projAmounts = new ProjAmounts(_estData, ignore);
			TokenSerializer = new TokenSerializer(estData, _projAmounts);
			_accumSettings = _projAmounts.Settings;
			_variationAmounts = new VariationAmounts(_estData);
			_isUK = _estData.Xm8State.InstanceProduct == BuildProductEnum.EstimateUKTwo;
			_isMetric = _estData.Info.IsMetric;
			_useMarginMarkup = _estData.Xm8State.IsAvailable(AvailableEnum.MarginMarkup);
		}

		[NotNull]
		public EstData EstData {
			get { return _estData; }
		}

		/// <summary>
		/// Loads the signature document once, keyed by the current user's Xid as a string. The
		/// result is never null. When no stored document is found, or when UserFaked is true, an
		/// empty SignatureDoc is returned. A null UserFaked counts as false.
		/// </summary>
		public SignatureDoc SignatureDoc {
			get {
				if (_signatureDoc == null) {
					var xm8State = _estData.Xm8State;
					xm8State.CoreTables.GlobalData.Get(GlobalDataType.SignatureDocument, xm8State.UserRecord.Xid.ToString(),
						out _, out var doc);
					_signatureDoc = new SignatureDoc();
					if (doc != null && !(xm8State.UserFaked ?? false)) {
						_signatureDoc.CloneReferenceFrom(doc);
					}
				}

				return _signatureDoc;
			}
		}

		[NotNull]
		public string TranslatorCulture {
			get { return _estData.Translator.Culture; }
			// The setter changes the culture on the estimate's translator, which the Translator
			// property also exposes, so it affects every later translation through that estimate.
			set { _estData.Translator.SetCulture(value); }
		}

		[NotNull]
		public ProjAmounts ProjAmounts {
			get { return _projAmounts; }
		}

		[NotNull]
		public ClaimAB ClaimAB {
			get {
				if (_claimAB == null) {
					_claimAB = new ClaimAB(EstData, ProjAmounts);
				}
				return _claimAB;
			}
		}

		public Ixrerio.Interface.ITables.Translator Translator {
			get { return _estData.Translator; }
		}

		[NotNull]
		public PTInfo PayTrackInfo {
			get { return TokenSerializer.PayTrackInfo; }
		}

		[NotNull]
		public PTAmounts PayTrackAffdAmounts {
			// Computed from PayTrackInfo on first read and reused afterwards.
			get { return _cachedPtAffdAmounts ?? (_cachedPtAffdAmounts = PayTrackInfo.GetAFFDAmounts()); }
		}

		[NotNull]
		public CoverageIDList AllCoverageIDList {
			get { return TokenSerializer.AllCoverageIDList; }
		}

		public VariationAmounts VariationAmounts {
			get { return _variationAmounts; }
		}

		/// <summary>
		/// The item amounts are accumulated as soon as the object is created, so the first read
		/// pays the full accumulation cost.
		/// </summary>
		private DiscountedItemAmounts DiscountedAmounts {
			get {
				if (_discountedAmounts == null) {
					_discountedAmounts = new DiscountedItemAmounts(_estData);
					_discountedAmounts.Accumulate();
				}
				return _discountedAmounts;
			}
		}

		public int CurrentGroupdID {
			get { return _currentGroupID; }
		}

		/// <summary>
		/// The getter is true whenever the culture is not US English, whatever was set. Setting
		/// false therefore only takes effect under US English.
		/// </summary>
		public bool PrintSFLangDisclaimer {
			get { return _printSFLangDisclaimer || !Cultures.IsEnglishUS; }
			set { _printSFLangDisclaimer = value; }
		}

		public TokenSerializer TokenSerializer { get; private set; }

		/// <summary>
		/// With AllCoverages set, this counts every coverage that items use. Otherwise it walks
		/// coverages in GetFirst(true) order and counts those that are both used and pass
		/// CoverageIsInFilter. Example: used {1,2,3} with the filter accepting only 1 and 3 gives
		/// 2.
		/// </summary>
		public int NumCoveragesUsed {
			get {
				if (!_numCovsUsed.HasValue) {
					if (_accumSettings.AllCoverages) {
						_numCovsUsed = AllUsedCoverageIDList.Count;
					}
					else {
						_numCovsUsed = 0;
						CoveragesDoc covsDoc = _estData.Adm.CoverageLossInfo.Coverages;
						CoverageDoc cov;
						if (covsDoc.GetFirst(true, out cov)) {
							var allUsedCovIDs = AllUsedCoverageIDList;
							do {
								if (allUsedCovIDs.Contains(cov.ID) && CoverageIsInFilter(cov)) {
									_numCovsUsed = _numCovsUsed + 1;
								}
							} while (covsDoc.GetNext(true, ref cov));
						}
					}
				}
				return _numCovsUsed.Value;
			}
		}

		/// <summary>
		/// Counts the IDs in FilteredOrderedCoverages that are both in the project's factored set
		/// and used by items. The filtered order is applied here even when AllCoverages is set.
		/// </summary>
		public int NumFactoredCoveragesUsed {
			get {
				if (!_numFacCovsUsed.HasValue) {
					_numFacCovsUsed = 0;
					CoverageIDList orderedCovIDs = FilteredOrderedCoverages;
					foreach (int covID in orderedCovIDs) {
						if (_projAmounts.FactoredCoverages.Contains(covID) && AllUsedCoverageIDList.Contains(covID)) {
							_numFacCovsUsed = _numFacCovsUsed + 1;
						}
					}
				}
				return _numFacCovsUsed.Value;
			}
		}

		/// <summary>
		/// Derived as a difference rather than counted. Example: 5 coverages used and 2 factored
		/// gives 3.
		/// </summary>
		public int NumUnfactoredCoveragesUsed {
			get {
				if (!_numUnfacCovsUsed.HasValue) {
					_numUnfacCovsUsed = NumCoveragesUsed - NumFactoredCoveragesUsed;
				}
				return _numUnfacCovsUsed.Value;
			}
		}

		[NotNull]
		private CoverageIDList AllUsedCoverageIDList {
			get {
				if (_allUsedCovIDList == null) {
					_allUsedCovIDList = new CoverageIDList();
					CoverageIDList allCovIDs = AllCoverageIDList;
					foreach (int covID in allCovIDs) {
						// CoverageInUseByItems() includes the genl and open items as well as summaries.
						if (_estData.CoverageInUseByItems(covID, true, true, true, true)) {
							_allUsedCovIDList.Add(covID);
						}
					}
				}
				return _allUsedCovIDList;
			}
		}

		[NotNull]
		public EstimateData.CoverageAndSublimitCollection FactoredCoverages {
			get {
				if (_factoredCoverages == null) {
					SysDictionary<int> factoredIDs = _projAmounts.FactoredCoverages;
					_factoredCoverages = new EstimateData.CoverageAndSublimitCollection(factoredIDs.Count);
					foreach (int covID in factoredIDs) {
						_factoredCoverages.Add(covID, null);
					}
				}
				return _factoredCoverages;
			}
		}

		[NotNull]
		public EstimateData.CoverageAndSublimitCollection UnfactoredCoverages {
			get {
				if (_unfactoredCoverages == null) {
					_unfactoredCoverages = new EstimateData.CoverageAndSublimitCollection(AllCoverageIDList.Count - FactoredCoverages.Count);
					foreach (int covID in AllCoverageIDList.Where(covID => !FactoredCoverages.ContainsKey(covID))) {
						_unfactoredCoverages.Add(covID, null);
					}
				}
				return _unfactoredCoverages;
			}
		}

		[NotNull]
		internal CoverageIDList FilteredOrderedCoverages {
			get {
				if (_filteredOrderedCovIDs == null) {
					_filteredOrderedCovIDs = new CoverageIDList();
					CoveragesDoc covsDoc = _estData.Adm.CoverageLossInfo.Coverages;
					CoverageDoc cov;
					if (covsDoc.GetFirst(false, out cov) && cov != null) {
						do {
							if (CoverageIsInFilter(cov)) {
								int covID = cov.ID;
								_filteredOrderedCovIDs.Add(covID);
								CoverageDoc addCov;
								if (covsDoc.GetFirstAdditionalCoverage(covID, out addCov) && addCov != null) {
									do {
										if (CoverageIsInFilter(addCov)) {
											_filteredOrderedCovIDs.Add(addCov.ID);
										}
									} while (covsDoc.GetNextAdditionalCoverage(covID, ref addCov) && addCov != null);
								}
							}

						} while (covsDoc.GetNext(false, ref cov) && cov != null);
					}
				}
				return _filteredOrderedCovIDs;
			}
		}

		[NotNull]
		public List<int> AddonsOnTaxTypeTaxNums {
			get { return _addonsOnTaxTypeTaxNums ?? (_addonsOnTaxTypeTaxNums = _estData.SalesTaxes.GetAddonsOnTaxTypeTaxes()); }
		}

		[NotNull]
		public KeyList FilteredCategoryList {
			get {
				if (_filteredCatList == null) {
					// Stays empty when AllCategories is set; otherwise it holds the categories
					// selected for printing.
					_filteredCatList = _accumSettings.AllCategories ? new KeyList() : _estData.Setting.PrintCategories.GetCategoriesSelected();
				}
				return _filteredCatList;
			}
		}

		private CategorySelectorList CatSelList {
			// Built once from the summary item list together with the labor-minimum virtualizor.
			get { return _cachedCatSelList ?? (_cachedCatSelList = new CategorySelectorList(_projAmounts.SummaryItemList, LaborMinimumVirtualizor)); }
		}

		public QualityReviewAB QualityReviewAnswerBase {
			get {
				return _cachedQualityReviewAB ?? (_cachedQualityReviewAB = new QualityReviewAB(_estData));
			}
		}

		/// <summary>
		/// True only after QualityReviewAnswerBase has been read, because reading it is the only
		/// shown path that creates the object.
		/// </summary>
		public bool QualityReviewHasBeenAccessed {
			get {
				return _cachedQualityReviewAB != null;
			}
		}

		/// <summary>
		/// Falls back to a new empty checklist when the estimate has none. The result is cached
		/// either way, so the lookup runs only once.
		/// </summary>
		private UnderwritingChecklistDoc UwChecklistDoc {
			get {
				if (_cachedUwChklistDoc == null && _estData.GetUnderwritingChecklistDoc(out _cachedUwChklistDoc) == false) {
					_cachedUwChklistDoc = new UnderwritingChecklistDoc();
				}
				return _cachedUwChklistDoc;
			}
		}

		[NotNull]
		private List<int> AerialImageGroupIDs {
			get {
				if (_aerialImageGroupIDs == null) {
					_aerialImageGroupIDs = new List<int>();
					foreach (AerialImageDoc doc in _estData.Info.AerialImages) {
						_aerialImageGroupIDs.Add(doc.GroupID);
					}
				}
				return _aerialImageGroupIDs;
			}
		}

		[NotNull]
		private List<int> AerialRoofImageIDs {
			get {
				if (_aerialRoofImageIDs == null) {
					_aerialRoofImageIDs = new List<int>();
					ProjImagesDoc pid;
					ProjImageDoc image;
					if (GetProjImages(out pid) &&
						pid.GetFirstRoofImage(AerialImageGroupIDs, false, out image)) {
						do {
							if (!image.ExcludeFromReports) {
								_aerialRoofImageIDs.Add(image.ID);
							}
						} while (pid.GetNextRoofImage(AerialImageGroupIDs, false, ref image));
					}
				}
				return _aerialRoofImageIDs;
			}
		}

		[NotNull]
		public LaborMinimumVirtualizor LaborMinimumVirtualizor {
			get { return _projAmounts.LaborMinimumVirtualizor; }
		}

		private Ixrerio.Rpt.ContactAB.ContactAB ContactAB {
			get { return _contactAB ?? (_contactAB = new Ixrerio.Rpt.ContactAB.ContactAB(_estData.Xm8State)); }
		}

		public void AccumulateProjAmounts() {
			_projAmounts.Accumulate();
		}

		public void AccumulateVariationAmounts() {
			// Passes the project amounts into the variation accumulation, so the variation totals
			// are built from whatever _projAmounts holds at that moment.
			_variationAmounts.Accumulate(_projAmounts);
		}

		/// <summary>
		/// The first group of cases receives the whole filter and works without a following pair.
		/// Claim-info and quality-review answers are written straight into _answer through the out
		/// parameter. Any status other than OK from the top-level check is returned before any
		/// section is consulted.
		/// </summary>
		protected override ABStatus GetValue([NotNull] ABPair filter) {
			var status = TopLevelFilterCheck(filter);
			if (status != ABStatus.OK) return status;

			var sub = filter.Next;
			switch ((ABID)filter.AnswerID) {
				case ABID.ACCUM_PARAMS: return GetValueFromSettings(filter);
				case ABID.ESTIMATE: return GetValueFromEstimate(filter);
				case ABID.PERMIT:
				case ABID.FEES:
					return GetValueFromPermitsAndFees(filter);
				case ABID.SKETCH: return GetValueFromSketch(filter);
				case ABID.PRINT_SETTINGS: return GetValueFromPrintSettings(filter);
				case ABID.VARIATION_ITEM: return GetValueFromVariation(filter);
				case ABID.CLAIM_INFO: return ClaimAB.GetValueFromClaimInfo(filter, _question, out _answer);
				// Unlike its neighbours, this case receives the next pair rather than the filter,
				// together with the worksheet amounts from the payment-tracker info.
				case ABID.PAYMENT_TRACKER: return GetValueFromPaymentTracker(sub, _estData.PaymentTracker, PayTrackInfo.Amounts.WSAmounts, false);
				case ABID.CORROSION_MITIGATION: return GetValueFromCorrosionMitigation(filter);

				case ABID.FORTY8_HR_INSPECTION: return GetValueFrom48HrInspection(filter);
				case ABID.CUSTOM_ITEMS: return GetValueFromCustomItems(filter);
				case ABID.DISCOUNTED_ITEMS: return GetValueFromDiscountedItems(filter);
				case ABID.APPRAISAL_FORM: return GetValueFromAppraisalForm(filter);
				case ABID.Question_QualityReview_CanSeeSectionAtAll:
				case ABID.Question_QualityReview_ReviewableWhenRemoved:
				case ABID.Question_QualityReview_ReviewableWhenExcluded:
				case ABID.Question_QualityReview_Comment_ReviewableWhenRemoved:
				case ABID.Question_QualityReview_Comment_ReviewableWhenExcluded:
				case ABID.Question_QualityReview_Comment_AnsweredQuestionAsComment:
				case ABID.Question_QualityReview_Comment_AdditionalQuestionAsComment:
				case ABID.Question_QualityReview_Comment_NumHoursBeingEstimatedOn:
				case ABID.Question_QualityReview_Comment_NumDaysBeingEstimatedOn:
					return QualityReviewAnswerBase.GetValue(filter, _question, out _answer);
				default:
					// The sections in the inner switch address a child element through the next
					// pair. Without one they report NotHandled rather than IncompleteFilter.
					if (sub == null) return ABStatus.NotHandled;
					switch ((ABID)filter.AnswerID) {
						case ABID.ITEM: return GetValueFromItem(sub, null);
						case ABID.ITEM_NOTE: return GetValueFromItemNote(sub);
						case ABID.GROUPING: return GetValueFromGrouping(sub, null);
						case ABID.ACTIVITY: return GetValueFromActivity(sub);
						case ABID.CATEGORY: return GetValueFromCategory(sub);
						case ABID.PHASE: return GetValueFromPhase(sub);
						case ABID.SUMMARY_ITEM: return GetValueFromSummary(sub, null);
						case ABID.COMPONENT: return GetValueFromComponent(sub);
						case ABID.STATS: return GetValueFromStats(sub);
						case ABID.AUDIT_TRAIL: return GetValueFromAuditTrail(sub);
						case ABID.PCA: return GetValueFromPCA(sub);
						case ABID.IMAGE: return GetValueFromImage(sub);
						case ABID.VENDOR_INVOICE: return GetValueFromVendorInvoice(sub);
						case ABID.TAG: return GetValueFromTagItem(sub);
						case ABID.ITEMS_BY_AGE: return GetValueFromItemsByAge(sub);

						case ABID.Question_QualityReview_Comment: return QualityReviewAnswerBase.GetValue(sub, _question, out _answer);
						case ABID.BSC: return GetValueFromBSCTotals(sub);
						default: return ABStatus.NotHandled;
					}
			}
		}

		/// <summary>
		/// Answers only when the filter ends here; a further pair gives IncompleteFilter. Values
		/// come from three places: the accumulation settings, the estimate parameters reached
		/// through those settings, and this report's own prefix settings.
		/// </summary>
		private ABStatus GetValueFromSettings([NotNull] ABPair filter) {
			var sub = filter.Next;
			if (sub != null) return ABStatus.IncompleteFilter;

			switch (QuestionID) {
				case ABID.F_GROUPING: _answer = _accumSettings.GrpMarksOnly; return ABStatus.OK;
				case ABID.F_EXCLUDED: _answer = _accumSettings.Excluded; return ABStatus.OK;
				case ABID.F_PWI: _answer = _accumSettings.PWI; return ABStatus.OK;
				case ABID.F_ALL_COVERAGES: _answer = _accumSettings.AllCoverages; return ABStatus.OK;
				case ABID.F_ALL_CAT: _answer = _accumSettings.AllCategories; return ABStatus.OK;

				// The depreciation flags are read from the estimate's parameters, while
				// EXCLUDE_DEP comes from the extended-price calculator in the accumulation
				// settings.
				case ABID.DEP_REMOVE: _answer = _accumSettings.EstData.Prm.IsDepreciateRemoval; return ABStatus.OK;
				case ABID.DEP_MAT: _answer = _accumSettings.EstData.Prm.IsDepreciateMaterial; return ABStatus.OK;
				case ABID.DEP_NON_MAT: _answer = _accumSettings.EstData.Prm.IsDepreciateNonMaterial; return ABStatus.OK;
				case ABID.DEP_ADDONS: _answer = _accumSettings.EstData.Prm.IsDepreciateAddOns; return ABStatus.OK;
				case ABID.DEP_TAXES: _answer = _accumSettings.EstData.Prm.IsDepreciateTaxes; return ABStatus.OK;
				case ABID.EXCLUDE_DEP: _answer = _accumSettings.ExtPriceCalc.ExcludeDepreciation; return ABStatus.OK;

				case ABID.PR_REPLACE: _answer = _settings.PrefixReplace; return ABStatus.OK;
				case ABID.PR_REMOVE: _answer = _settings.PrefixRemove; return ABStatus.OK;
				case ABID.PR_RESET: _answer = _settings.PrefixReset; return ABStatus.OK;
				case ABID.PR_R_R: _answer = _settings.PrefixR_R; return ABStatus.OK;
				case ABID.PR_REPAIR: _answer = _settings.PrefixRepair; return ABStatus.OK;
				case ABID.PR_MAT_ONLY: _answer = _settings.PrefixMaterialOnly; return ABStatus.OK;
				case ABID.PR_INST_ONLY: _answer = _settings.PrefixInstallOnly; return ABStatus.OK;
				case ABID.SPLIT_R_R: _answer = _settings.SplitR_R; return ABStatus.OK;

				//this is here because SOP didn't have the answer id for showing line numbers.  We need it to be the opposite sense of what the condition would normally be, so we can have the option of either showing or hiding the line numbers.
				case ABID.SHOW_LINE_NUMBERS: _answer = !_accumSettings.ExcludeLineNumbers; return ABStatus.OK;

				case ABID.UNITS_PER_HOUR: _answer = _accumSettings.UnitsPerHour; return ABStatus.OK;

				// A question ID not listed here also returns IncompleteFilter, not NotHandled, so
				// callers cannot tell it apart from a filter with a further pair.
				default: return ABStatus.IncompleteFilter;
			}
		}



	}




}
