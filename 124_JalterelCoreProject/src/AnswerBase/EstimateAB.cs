/*
 * Answers questions about a single estimate, each identified by an ABID code, with flags, numbers,
 * strings, dates and images. The values come from the estimate's documents, the general data
 * provider and a ProjAmounts accumulation. The constructor captures the sub-documents and a few
 * flags once. GetValue maps each question ID to a property that reads the current document state
 * when asked. Coverage counts and coverage collections are worked out on first read and cached for
 * the life of the instance, and some of these caches build on one another. Several policy-related
 * strings block the calling thread until an asynchronous provider callback supplies the value.
 */
using System;
using System.Globalization;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Data = Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.AnswerBase
{
	/// <summary>
	/// Holds one estimate's data and gives answers by question ID. The only mutable state is a set
	/// of lazily filled caches and the disclaimer override flag, so an instance reflects coverage
	/// usage as it was when each cache was first read.
	/// </summary>
	public class EstimateAB
	{
		/// <summary>
		/// Root estimate data; the document fields below are all taken from it in the constructor.
		/// </summary>
		readonly Busi.EstDataBase _estData;
		readonly IAdmDoc _adm;
		readonly IProjInfoDoc _projInfoDoc;
		readonly IPrmDoc _prm;
		readonly ICovLossInfoDoc _coverageLossInfo;
		readonly ICoveragesDoc _coverages;
		readonly ProjAmounts _projAmounts;
		readonly Accumulation.Settings _accumSettings;
		readonly ICurrentCultureInfo _currentCultureInfo;
		/// <summary>
		/// Not readonly because SignatureDoc fills it on first access.
		/// </summary>
		ISignatureDoc _signatureDoc;
		/// <summary>
		/// Worked out once in the constructor; later changes to product, margin/markup availability
		/// or the estimate's metric setting are not seen by this instance.
		/// </summary>
		readonly bool _isUK, _isMetric, _useMarginMarkup;
		/// <summary>
		/// Cache for NumCoveragesUsed; null until first read.
		/// </summary>
		int? _numCovsUsed;
		/// <summary>
		/// Cache of coverage IDs from AllCoverageIDList that items actually use; built by
		/// AllUsedCoverageIDList.
		/// </summary>
		CoverageIDList _allUsedCovIDList;
		/// <summary>
		/// Override set through PrintSFLangDisclaimer; it can only force the disclaimer on, never
		/// suppress it.
		/// </summary>
		bool _printSFLangDisclaimer;
		/// <summary>
		/// Caches of coverage IDs used as key sets (values are null), built by FactoredCoverages
		/// and UnfactoredCoverages.
		/// </summary>
		CoverageAndSublimitCollection _factoredCoverages, _unfactoredCoverages;
		/// <summary>
		/// Top-level coverages that pass the print filter, each followed by its filtered additional
		/// coverages; built by FilteredOrderedCoverages.
		/// </summary>
		CoverageIDList _filteredOrderedCovIDs;
		/// <summary>
		/// Cache for NumFactoredCoveragesUsed.
		/// </summary>
		int? _numFacCovsUsed;
		/// <summary>
		/// Cache for NumUnfactoredCoveragesUsed, which is derived from the two counts above.
		/// </summary>
		int? _numUnfacCovsUsed;

		/// <summary>
		/// Builds a ProjAmounts from the estimate's own data provider and company type with
		/// ProjAmountsIgnore.IgnoreNone, so no amounts are left out of the accumulation, and then
		/// passes it to the main constructor.
		/// </summary>
		public EstimateAB(ICurrentCultureInfo currentCultureInfo, Busi.EstDataBase estData) 
			: this(currentCultureInfo, estData,
				new ProjAmounts(estData, estData.GetGeneralDataProvider(), estData.GetGeneralDataProvider().GetCompanyType(), ProjAmountsIgnore.IgnoreNone)) { }

		/// <summary>
		/// Takes a caller-supplied ProjAmounts so an already computed accumulation can be reused;
		/// its Settings decide coverage filtering for every coverage count in this class.
		/// </summary>
		public EstimateAB(ICurrentCultureInfo currentCultureInfo, Busi.EstDataBase estData, ProjAmounts projAmounts)
		{
			_currentCultureInfo = currentCultureInfo;
			_estData = estData;
			_adm = _estData.Estimate.Adm;
			_projInfoDoc = _estData.Estimate.Info;
			_prm = _estData.Estimate.Prm;
			_coverageLossInfo = _adm.CoverageLossInfo;
			_coverages = _coverageLossInfo.Coverages;
			_projAmounts = projAmounts;
			_accumSettings = _projAmounts.Settings;
			// These three flags are captured once here and never refreshed, unlike the properties
			// that read the documents on each call.
			_useMarginMarkup = _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup);
			_isUK = _estData.GetGeneralDataProvider().GetInstanceProduct() == BuildProductEnum.Global;
			_isMetric = _estData.Estimate.Info.IsMetric;
			// TokenSerializer supplies AllCoverageIDList, which the used, factored and unfactored
			// coverage sets all start from, so it must exist before any of them is read.
			TokenSerializer = new TokenSerializer(estData, _projAmounts);
		}

		/// <summary>
		/// Looks up the question ID and assigns the matching property to answer. Almost every case
		/// returns OK even when the value is null or empty. The two first-limit-string cases return
		/// NotFound when there is no such coverage, and any ID not listed sets answer to null and
		/// returns NotHandled so the caller can try another source.
		/// </summary>
		public ABStatus GetValue(ABQuestion question, out object answer)
		{
			switch ((ABID)question.QuestionID)
			{
				#region Question ID Constants

				// ---------------------------
				// Estimate Financial
				// ---------------------------
				case ABID.ADJUSTMENT:
					answer = Adjustment;
					return ABStatus.OK;
				case ABID.SIGN:
					answer = Sign;
					return ABStatus.OK;
				case ABID.PROJECT_TYPE:
					answer = ProjectType;
					return ABStatus.OK;
				// ---------------------------
				// Project Info Related 
				// ---------------------------
				case ABID.EST_NAME:
					answer = EstName;
					return ABStatus.OK;
				case ABID.CERT_COMPLETION:
					answer = CertCompletion;
					return ABStatus.OK;
				case ABID.CLIENT_NAME:
					answer = ClientName;
					return ABStatus.OK;

				case ABID.DATA_TYPE:
					answer = DataType;
					return ABStatus.OK;

				case ABID.PROFILE:
					answer = Profile;
					return ABStatus.OK;
				case ABID.PROFILE_NAME:
					answer = ProfileName;
					return ABStatus.OK;
				case ABID.PRODUCT:
					answer = Product;
					return ABStatus.OK;
				case ABID.IS_USA:
					answer = IsUSA;
					return ABStatus.OK;
				case ABID.REFERENCE_IS_INSURER:
					answer = ReferenceIsInsurer;
					return ABStatus.OK;
				case ABID.CLAIM_REP:
					answer = ClaimRep;
					return ABStatus.OK;
				case ABID.CLIENT:
					answer = Client;
					return ABStatus.OK;

				case ABID.IS_HRP:
					answer = IsHRP;
					return ABStatus.OK;
				case ABID.IS_UK:
					answer = IsUK;
					return ABStatus.OK;
				case ABID.ENGLISH:
					answer = English;
					return ABStatus.OK;
				case ABID.ES_MX:
					answer = EsMX;
					return ABStatus.OK;

				case ABID.USER_ID:
					answer = UserID;
					return ABStatus.OK;
				case ABID.USER_NAME:
					answer = UserName;
					return ABStatus.OK;

				case ABID.AGREEMENT:
					answer = Agreement;
					return ABStatus.OK;
				case ABID.SIGNATURE:
					answer = Signature;
					return ABStatus.OK;
				case ABID.SIGNATURE_DATE_TIME:
					answer = SignatureDateTime;
					return ABStatus.OK;
				case ABID.SIGNER:
					answer = Signer;
					return ABStatus.OK;
				case ABID.USER_SIGNATURE:
					answer = UserSignature;
					return ABStatus.OK;

				case ABID.STATUS:
					answer = Status;
					return ABStatus.OK;
				case ABID.IS_ASSIGN:
					answer = IsAssign;
					return ABStatus.OK;
				case ABID.IS_METRIC:
					answer = IsMetric;
					return ABStatus.OK;
				case ABID.VAL_ADDED_ITEMS:
					answer = ValAddedItems;
					return ABStatus.OK;
				case ABID.NOTES:
					answer = Notes;
					return ABStatus.OK;
				case ABID.DT_CREATE:
					answer = DateCreate;
					return ABStatus.OK;
				case ABID.DT_MODIFY:
					answer = DateModify;
					return ABStatus.OK;
				case ABID.DT_ARCHIVE:
					answer = DateArchive;
					return ABStatus.OK;
				case ABID.DT_FEEDBCK:
					answer = DateFeedback;
					return ABStatus.OK;
				case ABID.DT_DOWN:
					answer = DateDown;
					return ABStatus.OK;
				case ABID.DT_UP:
					answer = DateUp;
					return ABStatus.OK;
				case ABID.DT_REASSGN:
					answer = DateReassigned;
					return ABStatus.OK;

					// ---------------------------
					// Project Receive
					// ---------------------------
				case ABID.F_GROUPING:
					answer = FilterGrouping;
					return ABStatus.OK;
				case ABID.F_EXCLUDED:
					answer = FilterExcluded;
					return ABStatus.OK;
				case ABID.EST_DESC:
					answer = EstDescription;
					return ABStatus.OK;
				case ABID.D_ENTERED:
					answer = DateEntered;
					return ABStatus.OK;
				case ABID.D_COMPLETE:
					answer = DateComplete;
					return ABStatus.OK;

					// ---------------------------
					// PL Tie Related Information
					// ---------------------------
				case ABID.PL_CODE:
					answer = PriceListCode;
					return ABStatus.OK;
				case ABID.PL_DESC:
					answer = PriceListDescription;
					return ABStatus.OK;
				case ABID.PL_JURIS:
					// PL_JURIS answers with the same property as PL_DESC; PriceListJurisdiction is
					// not used by this switch.
					answer = PriceListDescription;
					return ABStatus.OK;
				case ABID.CHK_PL_CODE:
					answer = CheckPointPriceListCode;
					return ABStatus.OK;
				case ABID.CHK_PL_DESC:
					answer = CheckPointPriceListDescription;
					return ABStatus.OK;

				case ABID.DT_PL_MOD:
					answer = DatePriceListModified;
					return ABStatus.OK;


					// ---------------------------
					// Statements & Headers 
					// ---------------------------
				case ABID.OPN_STAT:
					answer = OpeningStatement;
					return ABStatus.OK;
				case ABID.CLOSING_STATEMENT:
					answer = ClosingStatement;
					return ABStatus.OK;
				case ABID.PRINT_CLOSING_STATEMENT:
					answer = PrintClosingStatement;
					return ABStatus.OK;
				case ABID.USE_12_PT_FONT:
					answer = Use12PTFont;
					return ABStatus.OK;

				case ABID.CH_CODE:
					answer = CompanyHeaderCode;
					return ABStatus.OK;
				case ABID.COMP_NAME:
					answer = CompanyName;
					return ABStatus.OK;
				case ABID.COMP_INFO:
					answer = CompanyInfo;
					return ABStatus.OK;
				case ABID.COMP_IMAGE:
					// These two cases read the company header image directly and duplicate the
					// CompanyImage and CompanyImageExists properties.
					answer = _prm.CompanyHeader.Image;
					return ABStatus.OK;
				case ABID.COMP_IMAGE_EXISTS:
					answer = _prm.CompanyHeader.Image != null;
					return ABStatus.OK;

				case ABID.PCA:
					answer = PCA;
					return ABStatus.OK;
				case ABID.POLICY_TYPE:
					answer = PolicyType;
					return ABStatus.OK;
				case ABID.FRAUD:
					answer = Fraud;
					return ABStatus.OK;
				case ABID.SDCP:
					answer = SDCP;
					return ABStatus.OK;
				case ABID.PCA_NAME:
					answer = PCAName;
					return ABStatus.OK;
				case ABID.PCA_STATE:
					answer = PCAState;
					return ABStatus.OK;
				case ABID.PCA_COUNTRY:
					answer = PCACountry;
					return ABStatus.OK;

				case ABID.ADDONS_METHOD:
					answer = AddonsMethod;
					return ABStatus.OK;
				case ABID.OVERHEAD:
					answer = Overhead;
					return ABStatus.OK;
				case ABID.PROFIT:
					answer = Profit;
					return ABStatus.OK;
				case ABID.OVERHEAD_DESC:
					answer = OverheadDescription;
					return ABStatus.OK;
				case ABID.OVERHEAD_DESC_W_PCT:
					answer = OverheadDescriptionWithPCT;
					return ABStatus.OK;

				case ABID.PROFIT_DESC:
					answer = ProfitDescription;
					return ABStatus.OK;
				case ABID.PROFIT_DESC_W_PCT:
					answer = ProfitDescriptionWithPCT;
					return ABStatus.OK;
				case ABID.OVERHEAD_AND_PROFIT_AVAILABLE:
					answer = OverheadAndProfitAvailable;
					return ABStatus.OK;
				case ABID.CUM_OP:
					answer = CumulativeOP;
					return ABStatus.OK;
				case ABID.IS_MARGIN:
					answer = IsMargin;
					return ABStatus.OK;
				case ABID.MARGIN:
					answer = Margin;
					return ABStatus.OK;
				case ABID.MARKUP:
					answer = Markup;
					return ABStatus.OK;
				case ABID.NUM_CATEGORY_ADDONS:
					answer = NumCategoryAddons;
					return ABStatus.OK;

				case ABID.LAB_MIN_TYPE:
					answer = LaborMinType;
					return ABStatus.OK;
				case ABID.LAB_EFF_SHORT:
					answer = LaborEfficienciesShort;
					return ABStatus.OK;
				case ABID.LAB_EFF_LONG:
					answer = LaborEfficienciesLong;
					return ABStatus.OK;

				case ABID.SALV_RET:
					answer = SalvageRetention;
					return ABStatus.OK;

				case ABID.DEPR_AVAILABLE:
					answer = DepreciationAvailable;
					return ABStatus.OK;
				case ABID.DEP_REMOVE:
					answer = DepreciationRemove;
					return ABStatus.OK;
				case ABID.DEP_ADDONS:
					answer = DepreciationAddons;
					return ABStatus.OK;
				case ABID.DEP_MAT:
					answer = DepreciationMaterial;
					return ABStatus.OK;
				case ABID.DEP_NON_MAT:
					answer = DepreciateNonMaterial;
					return ABStatus.OK;
				case ABID.DEP_TAXES:
					answer = DepreciateTaxes;
					return ABStatus.OK;

				case ABID.SUBLIMIT_USED:
					answer = SublimitUsed;
					return ABStatus.OK;
				case ABID.NUM_COVERAGES:
					answer = NumCoverages;
					return ABStatus.OK;
				case ABID.NUM_USED_COVS:
					answer = NumCoveragesUsed;
					return ABStatus.OK;
				case ABID.NUM_USED_FAC_COVS:
					answer = NumFactoredCoveragesUsed;
					return ABStatus.OK;
				case ABID.NUM_USED_UNFAC_COVS:
					answer = NumUnfactoredCoveragesUsed;
					return ABStatus.OK;


				case ABID.NUM_TAXES:
					answer = NumTaxes;
					return ABStatus.OK;
				case ABID.NUM_TAXES_W_OP_ON_TAX:
					answer = NumTaxesWithOPOnTax;
					return ABStatus.OK;
				case ABID.NUM_TAXES_WO_OP_ON_TAX:
					answer = NumTaxesWithoutOPOnTax;
					return ABStatus.OK;
				case ABID.GROSS:
					answer = Gross;
					return ABStatus.OK;

					// ---------------------------
					// ADM-Related Info and Timeline 
					// ---------------------------

				case ABID.D_LOSS:
					answer = DateLoss;
					return ABStatus.OK;
				case ABID.D_LOSS_TOL:
					answer = DateLossTol;
					return ABStatus.OK;
				case ABID.D_INSPECT:
					answer = DateInspect;
					return ABStatus.OK;
				case ABID.D_RECEIVE:
					answer = DateReceive;
					return ABStatus.OK;
				case ABID.D_CONTACT:
					answer = DateContact;
					return ABStatus.OK;
				case ABID.AGENT:
					answer = Agent;
					return ABStatus.OK;
				case ABID.GALTAVEX:
					answer = Galtavex;
					return ABStatus.OK;
				case ABID.PRUDENTIAL_COMP_CODE1:
					answer = Prudential_Company_Code1;
					return ABStatus.OK;
				case ABID.PRUDENTIAL_COMP_CODE2:
					answer = Prudential_Company_Code2;
					return ABStatus.OK;
				case ABID.D_ASSIGNED:
					answer = DateAssigned;
					return ABStatus.OK;
				case ABID.D_JOB_COM:
					answer = DateJobCompleted;
					return ABStatus.OK;
				case ABID.CONTACT:
					answer = Contact;
					return ABStatus.OK;
				case ABID.FILE_NO:
					answer = FileNumber;
					return ABStatus.OK;
				case ABID.BRANCH_NUMBER:
					answer = BranchNumber;
					return ABStatus.OK;
				case ABID.CLIENT_NUMBER:
					answer = ClientNumber;
					return ABStatus.OK;
				case ABID.BRANCH_DASH_FILE:
					answer = BranchDashFile;
					return ABStatus.OK;
				case ABID.SOLVELIO_STAFF:
					answer = SolveLioStaff;
					return ABStatus.OK;
				case ABID.DT_PROJECTED_START:
					answer = DateProjectedStart;
					return ABStatus.OK;
				case ABID.DT_PROJECTED_END:
					answer = DateProjectedEnd;
					return ABStatus.OK;

				case ABID.DISCLAIMER:
					answer = Disclaimer;
					return ABStatus.OK;

					// ---------------------------
					// ADM-Related Info
					// ---------------------------
				case ABID.DEDUCT:
					answer = Deduct;
					return ABStatus.OK;
				case ABID.POLICY_DEDUCTIBLE:
					answer = PolicyDeductible;
					return ABStatus.OK;
				case ABID.DEDUCTIBLE_CREDIT:
					answer = DeductibleCredit;
					return ABStatus.OK;
				case ABID.DEDUCTIBLE_REWARD_DISPLAY:
					answer = DeductibleRewardDisplay;
					return ABStatus.OK;
				case ABID.EFFECTIVE_DEDUCTIBLE_CREDIT:
					answer = EffectiveDeductibleCredit;
					return ABStatus.OK;
				case ABID.DEDUCT_ALL:
					answer = DeductAll;
					return ABStatus.OK;
				case ABID.CONSIDERING_DEDUCT:
					answer = ConsideringDeduct;
					return ABStatus.OK;
				case ABID.IMAGE_EXISTS:
					answer = ImageExists;
					return ABStatus.OK;
				case ABID.LIN_IMAGE_EXISTS:
					answer = LINImageExists;
					return ABStatus.OK;
				case ABID.GROUP_COUNT:
					answer = GroupCount;
					return ABStatus.OK;
				case ABID.NUM_SR:
					answer = SubRoomCount;
					return ABStatus.OK;

					// ---------------------------
					// PolicySpecific
					// ---------------------------
				case ABID.CLAIM_NUM:
					answer = ClaimNum;
					return ABStatus.OK;
				case ABID.MEMBER_NUM:
					answer = MemberNum;
					return ABStatus.OK;

				case ABID.LR_NUM:
					answer = LRNum;
					return ABStatus.OK;
				case ABID.POLICY_NUM:
					answer = PolicyNum;
					return ABStatus.OK;
				case ABID.CAT:
					answer = Catastrophe;
					return ABStatus.OK;
				case ABID.TOL_CODE:
					answer = TypeOfLossCode;
					return ABStatus.OK;
				case ABID.TOL_DESC:
					answer = TypeOfLossDescription;
					return ABStatus.OK;
				case ABID.CAUSE_LOSS:
					answer = CauseLoss;
					return ABStatus.OK;
				case ABID.OTHER_CAUSE:
					answer = OtherCause;
					return ABStatus.OK;
				case ABID.DT_POLICY_START:
					answer = DatePolicyStart;
					return ABStatus.OK;
				case ABID.DT_POLICY_END:
					answer = DatePolicyEnd;
					return ABStatus.OK;
				case ABID.D_COVERAGE:
					answer = DateCoverage;
					return ABStatus.OK;
				case ABID.FORM_NUMBER:
					answer = FormNumber;
					return ABStatus.OK;

					// ---------------------------
					// Coverage
					// ---------------------------
				case ABID.LOSS_OF_USE:
					answer = LossOfUse;
					return ABStatus.OK;
				case ABID.LOSS_OF_USE_CLAIM:
					answer = LossOfUseClaim;
					return ABStatus.OK;
				case ABID.LOSS_OF_USE_LIMIT:
					answer = LossOfUseLimit;
					return ABStatus.OK;
				case ABID.LOSS_OF_USE_LOSS:
					answer = LossOfUseLoss;
					return ABStatus.OK;
				case ABID.MORTGAGEE:
					answer = Mortgagee;
					return ABStatus.OK;
				case ABID.PAYEE:
					answer = Payee;
					return ABStatus.OK;
				case ABID.COMMERCIAL:
					answer = Commercial;
					return ABStatus.OK;
				case ABID.COMMERCIAL_CP:
					answer = CommercialCP;
					return ABStatus.OK;
				case ABID.RECOVERABLE:
					answer = Recoverable;
					return ABStatus.OK;
				case ABID.TOTAL_ACV_LOSS:
					answer = TotalACVLoss;
					return ABStatus.OK;
				case ABID.TOTAL_DED_APPLIED:
					answer = TotalDeductibleApplied;
					return ABStatus.OK;
				case ABID.TOTAL_RCL:
					answer = TotalRCL;
					return ABStatus.OK;
				case ABID.TOTAL_REC_DEPREC:
					answer = TotalRecoverableDepreciation;
					return ABStatus.OK;
				case ABID.TOTAL_NON_REC:
					answer = TotalNonRecoverable;
					return ABStatus.OK;
				case ABID.TOTAL_ACV_CLAIM:
					answer = TotalACVClaim;
					return ABStatus.OK;
				case ABID.TOTAL_RCV_CLAIM:
					answer = TotalRCVClaim;
					return ABStatus.OK;
				case ABID.TOTAL_POT_SUPP:
					answer = TotalPotSupp;
					return ABStatus.OK;
				case ABID.TOTAL_BETTER_DEPREC:
					answer = TotalBetterDepreciation;
					return ABStatus.OK;
				case ABID.TOTAL_VAL_ACV:
					answer = TotalValACV;
					return ABStatus.OK;
				case ABID.TOTAL_VAL_RCV:
					answer = TotalValRCV;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_ACV_VAL:
					answer = FirstStructuralACVVal;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_RCV_VAL:
					answer = FirstStructuralRCVVal;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_LIMIT:
					answer = FirstStructuralLimit;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_LIMIT_STR:
					answer = FirstStructuralLimitString;
					// FirstStructuralLimitString is null only when there is no first structural
					// coverage; a coverage without a limit string gives "" and OK.
					return answer == null ? ABStatus.NotFound : ABStatus.OK;
				case ABID.FIRST_STRUCT_RCL:
					answer = FirstStructuralRCL;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_VAL_DEPREC:
					answer = FirstStructuralValDepreciation;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_ACV_VAL:
					answer = FirstContentsACVVal;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_RCV_VAL:
					answer = FirstContentsRCVVal;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_LIMIT:
					answer = FirstContentsLimit;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_LIMIT_STR:
					answer = FirstContentsLimitString;
					return answer == null ? ABStatus.NotFound : ABStatus.OK;
				case ABID.FIRST_CONTENTS_RCL:
					answer = FirstContentsRCL;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_RESERVE:
					answer = FirstStructuralReserve;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_RESERVE:
					answer = FirstContentsReserve;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_DEDUCT:
					answer = FirstStructuralDeduct;
					return ABStatus.OK;
				case ABID.FIRST_CONTENTS_DEDUCT:
					answer = FirstContentsDeduct;
					return ABStatus.OK;
				case ABID.TOTAL_LIMIT:
					answer = TotalLimit;
					return ABStatus.OK;
				case ABID.TOTAL_DEDUCT:
					answer = TotalDeduct;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_TOTAL_DEPREC:
					answer = FirstStructuralTotalDepreciation;
					return ABStatus.OK;
				case ABID.FIRST_STRUCT_ACV_LOSS:
					answer = FirstStructuralACVLoss;
					return ABStatus.OK;
				case ABID.TOTAL_NET_CLAIM:
					answer = TotalNetClaim;
					return ABStatus.OK;
				case ABID.COVERAGE_DESC:
					answer = CoverageDescription;
					return ABStatus.OK;

				case ABID.TOTAL_SOL_CLAIM:
					answer = TotalStatementOfLossClaim;
					return ABStatus.OK;
				case ABID.TOTAL_SOL_LOSS:
					answer = StatementOfLossTotalLoss;
					return ABStatus.OK;
				case ABID.TOTAL_SOL_REC_DEPREC:
					answer = TotalStatementOfLossRecoverableDepreciation;
					return ABStatus.OK;

				case ABID.CASH_SETTLEMENT_VALID_PROVINCE:
					answer = CashSettlementValidProvince;
					return ABStatus.OK;

					// ---------------------------
					// Miscellaneous Conditionals
					// ---------------------------
				case ABID.OP:
					answer = OP;
					return ABStatus.OK;
				case ABID.MM:
					answer = MM;
					return ABStatus.OK;
				case ABID.GEN_CONTRACTOR_O_AND_P:
					answer = GeneralContractorOAndP;
					return ABStatus.OK;
				case ABID.IS_XCO:
					answer = IsXCO;
					return ABStatus.OK;

				case ABID.COVERAGE:
					answer = Coverage;
					return ABStatus.OK;
				case ABID.BSC:
					answer = BSC;
					return ABStatus.OK;

				case ABID.RESET:
					answer = Reset;
					return ABStatus.OK;
				case ABID.FACTORED_COVS:
					answer = HasFactoredCoverages;
					return ABStatus.OK;
				case ABID.UNFACTORED_COVS:
					answer = HasUnfactoredCoverages;
					return ABStatus.OK;
				case ABID.IS_DEDUCTIBLE_APPLIED_ACROSS_ALL_COVERAGES:
					// Computed directly by the coverages document rather than through a property
					// of this class.
					answer = _coverages.AllCoveragesShareDeductibleWithFirstCoverage();
					return ABStatus.OK;
				case ABID.JOB_NOT_SOLD_REASON:
					// Uses the UI culture name, whereas English, EsMX and the disclaimer check use
					// CurrentCulture.
					answer = _estData.GetGeneralDataProvider()
						.JobNotSoldReason(_currentCultureInfo.CurrentUICulture.Name,
							_estData.Estimate.XNetInfo.ProfileCompanyCode,
							_estData.Estimate.Info.JobNotSoldReasonID);
					return ABStatus.OK;
				case ABID.PT_BENEFITS_WITHIN_COVERAGE:
					answer = PTBenefitsWithinCoverage;
					return ABStatus.OK;
				case ABID.ROOF_DAMAGE:
					answer = RoofDamage;
					return ABStatus.OK;
				case ABID.EST_FILTERING_AVAILABLE:
					answer = EstimateFilteringAvailable;
					return ABStatus.OK;
				case ABID.MISC:
					answer = Misc;
					return ABStatus.OK;

					default:
					answer = null;
					return ABStatus.NotHandled;
				#endregion

			}
		}

		/// <summary>
		/// Loaded from ProjAB on first access and then kept, so later changes in the provider are
		/// not seen by this instance.
		/// </summary>
		public ISignatureDoc SignatureDoc
		{
			get { return _signatureDoc ?? (_signatureDoc = ProjAB.GetSignatureDoc(_estData.GetGeneralDataProvider())); }
		}

		/// <summary>
		/// Null when the estimate has no signature data; otherwise the washed image bytes from that
		/// data.
		/// </summary>
		public byte[] Signature
		{
			get
			{
				return _estData.SignatureData == null ? null : _estData.SignatureData.WashedSignatureImage;
			}
		}

		public bool ReferenceIsInsurer
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReferenceIsInsurer); }
		}

		public bool ClaimRep
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ClaimRep); }
		}

		public bool Client
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ClientInfoInsteadOfInsuredInfo); }
		}

		public bool IsHRP
		{
			// Read live from the XNet info on each call.
			get { return _estData.Estimate.XNetInfo.GetIsBraveBexHRP(); }
		}

		public bool IsUK
		{
			get { return _isUK; }
		}

		public Accumulation.Settings AccumSettings
		{
			get { return _accumSettings; }
		}
		
		public bool UseMarginMarkup
		{
			get { return _useMarginMarkup; }
		}

		public bool English
		{
			// Uses the injected culture's CurrentCulture name, not the thread culture that Sign
			// reads.
			get { return SysLang.IsEnglishUS(_currentCultureInfo.CurrentCulture.Name); }
		}
		
		public bool EsMX
		{
			// Exact, case-sensitive comparison with the culture name.
			get { return _currentCultureInfo.CurrentCulture.Name == "es-MX"; }
		}

		public byte[] UserSignature
		{
			// Null unless the signature document is marked to be used by default.
			get { return !SignatureDoc.UseByDefault ? null : SignatureDoc.Signature; }
		}

		public bool IsAssign
		{
			get { return _projInfoDoc.IsAsgn(); }
		}

		public bool IsMetric
		{
			get { return _isMetric; }
		}

		public bool ValAddedItems
		{
			get { return _projInfoDoc.ValuationAddedItems; }
		}
		
		public bool FilterGrouping
		{
			get { return _estData.Estimate.UI.FilterSumOnGrouping; }
		}

		public bool FilterExcluded
		{
			get { return _estData.Estimate.UI.ShowExcluded; }
		}

		public bool PrintClosingStatement
		{
			get
			{
				// Both must hold: the ClosingStatement feature is available and the stored
				// statement has at least one character.
				return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ClosingStatement) &&
					_prm.ClosingStatement.Length > 0;
			}
		}

		public bool Use12PTFont
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OpeningStmnt12PntFont); }
		}

		public byte[] CompanyImage
		{
			get { return _prm.CompanyHeader.Image; }
		}

		public bool CompanyImageExists
		{
			get { return _prm.CompanyHeader.Image != null; }
		}

		public string ProfitDescription
		{
			get
			{
				// The general contractor variant of the label is picked whenever that feature is
				// available.
				return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP)
					? Data.RS.GC_PROFIT_DESC
					: Data.RS.PROFIT_DESC;
			}
		}

		public string ProfitDescriptionWithPCT
		{
			get
			{
				// Formats the profit percentage from the estimate's Prm into the chosen label.
				return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP)
					? Data.RS.GC_PROFIT_DESC_AND_PCT(_estData.Estimate.Prm.Profit)
					: Data.RS.PROFIT_DESC_AND_PCT(_estData.Estimate.Prm.Profit);
			}
		}
		
		public bool OverheadAndProfitAvailable
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit); }
		}

		public bool CumulativeOP
		{
			get { return _prm.CumulativeOP; }
		}

		public bool IsMargin
		{
			get { return _prm.IsMargin; }
		}

		public bool DepreciationAvailable
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.Depreciation); }
		}

		public bool DepreciationRemove
		{
			get { return _prm.IsDepreciateRemoval; }
		}

		public bool DepreciationAddons
		{
			get { return _prm.IsDepreciateAddOns; }
		}

		public bool DepreciationMaterial
		{
			get { return _prm.IsDepreciateMaterial; }
		}

		public bool DepreciateNonMaterial
		{
			get { return _prm.IsDepreciateNonMaterial; }
		}

		public bool DepreciateTaxes
		{
			get { return _prm.IsDepreciateTaxes; }
		}
		
		public bool SublimitUsed
		{
			// Taken from the accumulation, so it reflects the item usage at the time ProjAmounts
			// was built.
			get { return _projAmounts.SublimitUsedByItem; }
		}

		/// <summary>
		/// Alias for NumCoveragesUsed and shares its cache.
		/// </summary>
		public int NumUsedCoverages
		{
			get
			{
				return NumCoveragesUsed;
			}
		}

		/// <summary>
		/// Alias for NumFactoredCoveragesUsed and shares its cache.
		/// </summary>
		public int NumUsedFACCoverages
		{
			get
			{
				return NumFactoredCoveragesUsed;
			}
		}

		/// <summary>
		/// Counts the coverages in FilteredOrderedCoverages that are both factored in ProjAmounts
		/// and used by at least one item. With a filtered list of A, A1, B, where A and B are
		/// factored but only A and A1 are used, the count is 1. Computed once and then cached.
		/// </summary>
		public int NumFactoredCoveragesUsed
		{
			get
			{
				if (!_numFacCovsUsed.HasValue)
				{
					_numFacCovsUsed = 0;
					foreach (var covID in FilteredOrderedCoverages)
					{
						if (_projAmounts.FactoredCoverages.Contains(covID)
							&& AllUsedCoverageIDList.Contains(covID))
							++_numFacCovsUsed;
					}
				}
				return _numFacCovsUsed.Value;
			}
		}

		/// <summary>
		/// Walks the top-level coverages in GetList(false) order. Each one that passes
		/// CoverageIsInFilter is added, followed right away by its additional coverages that also
		/// pass. Additional coverages of a parent that fails the filter are never added, even if
		/// they would pass on their own. Built once per instance.
		/// </summary>
		public CoverageIDList FilteredOrderedCoverages
		{
			get
			{
				if (_filteredOrderedCovIDs == null)
				{
					_filteredOrderedCovIDs = new CoverageIDList();
					var coverages = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
					foreach (var cov in coverages.GetList(false))
					{
						if (CoverageIsInFilter(cov))
						{
							var covID = cov.ID;
							_filteredOrderedCovIDs.Add(covID);
							// The true argument is passed through unchanged; the list is limited
							// to the additional coverages of covID.
							foreach (var addCov in coverages.GetListOfAdditionalCoverages(true, covID))
								if (CoverageIsInFilter(addCov))
									_filteredOrderedCovIDs.Add(addCov.ID);
						}
					}
				}
				return _filteredOrderedCovIDs;
			}
		}


		/// <summary>
		/// Alias for NumUnfactoredCoveragesUsed and shares its cache.
		/// </summary>
		public int NumUsedUNFACCoverages
		{
			get
			{
				return NumUnfactoredCoveragesUsed;
			}
		}

		/// <summary>
		/// Worked out by subtraction rather than by counting, e.g. 5 used coverages with 3 of them
		/// factored gives 2. Reading it fills both the NumCoveragesUsed and
		/// NumFactoredCoveragesUsed caches.
		/// </summary>
		public int NumUnfactoredCoveragesUsed
		{
			get
			{
				if (!_numUnfacCovsUsed.HasValue)
				{
					_numUnfacCovsUsed = NumCoveragesUsed - NumFactoredCoveragesUsed;
				}
				return _numUnfacCovsUsed.Value;
			}
		}
		
		public bool Commercial
		{
			get { return _coverageLossInfo.IsCommercialTypePolicy(); }
		}

		public bool CommercialCP
		{
			get { return _coverageLossInfo.IsCommercialCP(); }
		}
		
		public bool Recoverable
		{
			get { return _prm.DefaultRecoverable; }
		}
		
		public bool Galtavex
		{
			get
			{
				// Asks the provider whether the current company type and instance product together
				// count as the Galtavex type.
				return _estData.GetGeneralDataProvider().IsGaltavexCompanyType(_estData.GetGeneralDataProvider().GetCompanyType(),
					_estData.GetGeneralDataProvider().GetInstanceProduct());
			}
		}

		public bool SolveLioStaff
		{
			get
			{
				// True only for the "2T" profile together with the SolveLio company type.
				return _projInfoDoc.ProfileCode == "2T" && _estData.GetGeneralDataProvider().GetCompanyType() == CompanyTypeEnum.SolveLio;
			}
		}

		public bool DeductAll
		{
			// Asks the coverages document whether any coverage carries a deductible credit.
			get { return _estData.Estimate.Adm.CoverageLossInfo.Coverages.CheckAnyDeductibleCredits(); }
		}

		public bool CashSettlementValidProvince
		{
			// Inverts the missing-province flag of the cash settlement totals, so it is true when
			// a province code was found.
			get { return !_projAmounts.ReportTots.CashSettlementTotals.MissingProvinceCode; }
		}
		
		public bool OP
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit); }
		}

		public bool MM
		{
			// Same value as UseMarginMarkup, exposed under the question name.
			get { return _useMarginMarkup; }
		}

		public bool GeneralContractorOAndP
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP); }
		}

		public bool IsXCO
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.IsXactContentsInstance); }
		}

		public bool Coverage
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.Coverages); }
		}

		public bool BSC
		{
			// Requires both that the BSC feature is available and that the estimate's labor cost
			// model is set to BSC.
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.BSC) && _estData.Estimate.Prm.LaborCostModel == LCMChoice.BSC; }
		}

		public bool Reset
		{
			get { return _estData.ResetActivityUsedByItem(); }
		}

		/// <summary>
		/// Builds a key set from the factored coverage IDs of ProjAmounts, with null values, sized
		/// to their count. It ignores the print filter and item usage. Built on first read and
		/// cached.
		/// </summary>
		public CoverageAndSublimitCollection FactoredCoverages
		{
			get
			{
				if (_factoredCoverages == null)
				{
					var factoredCovIDs = _projAmounts.FactoredCoverages;
					_factoredCoverages = new CoverageAndSublimitCollection(factoredCovIDs.Count);
					foreach (var covID in factoredCovIDs)
						_factoredCoverages[covID] = null;
				}
				return _factoredCoverages;
			}
		}

		/// <summary>
		/// Holds every ID in AllCoverageIDList that is not a key of FactoredCoverages, so it builds
		/// FactoredCoverages first if needed. With 6 coverages of which 2 are factored, capacity
		/// and count are both 4. Like the factored set, it ignores item usage.
		/// </summary>
		public CoverageAndSublimitCollection UnfactoredCoverages
		{
			get
			{
				if (_unfactoredCoverages == null)
				{
					_unfactoredCoverages = new CoverageAndSublimitCollection(AllCoverageIDList.Count - FactoredCoverages.Count);
					foreach (var covID in AllCoverageIDList.Where(covID => !FactoredCoverages.ContainsKey(covID)))
						_unfactoredCoverages[covID] = null;
				}
				return _unfactoredCoverages;
			}
		}
		
		public bool HasFactoredCoverages
		{
			// True when ProjAmounts marks at least one coverage as factored, whether or not items
			// use it.
			get { return FactoredCoverages.Count > 0; }
		}

		public bool HasUnfactoredCoverages
		{
			get { return UnfactoredCoverages.Count > 0; }
		}
		
		public bool PTBenefitsWithinCoverage
		{
			get { return _projInfoDoc.PTBenefitsWithinCoverage; }
		}

		public int RoofDamage
		{
			// Enum value cast to int so templates receive a plain number.
			get { return (int)_coverageLossInfo.RoofDamageType; }
		}
		
		public bool EstimateFilteringAvailable
		{
			get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.EstimateFilteringAvailable); }
		}

		public bool Misc
		{
			get { return _projAmounts.AnyMiscItems; }
		}

		public bool Adjustment
		{
			// True when the permits-and-fees document holds an adjustment document.
			get { return _estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc() != null; }
		}

		public string Sign
		{
			// Reads the thread's current culture through the static CultureInfo.CurrentCulture,
			// not the injected _currentCultureInfo.
			get { return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol; }
		}

		public double ProjectType
		{
			// Enum value cast to int and returned as double, the numeric type used for answers in
			// this section.
			get { return (int)_projInfoDoc.ProjType; }
		}

		public double DataType
		{
			get { return (int)_projInfoDoc.ValuationType; }
		}
		
		public double AddonsMethod
		{
			// Returns 1 when margin/markup is in use and 0 for overhead and profit.
			get { return _useMarginMarkup ? 1 : 0; }
		}

		public double Overhead
		{
			get { return _prm.Overhead; }
		}

		public double Profit
		{
			get { return _prm.Profit; }
		}
		
		public double Margin
		{
			get { return _prm.Margin; }
		}

		public double Markup
		{
			get { return _prm.Markup; }
		}

		public double LaborMinType
		{
			// Numeric form of the labor efficiencies type; the Short and Long properties give its
			// label text.
			get { return (int)_prm.LaborEfficienciesTypeValue; }
		}

		public double SalvageRetention
		{
			get { return _prm.SalvageRetention; }
		}

		public double NumCoverages
		{
			// Read from the accumulation settings, not counted from the coverages document, so it
			// may differ from NumCoveragesUsed.
			get { return _accumSettings.NumCoverages; }
		}

		public double NumTaxes
		{
			get { return _accumSettings.NumTaxes; }
		}

		public double Gross
		{
			get { return _prm.GrossLivingArea; }
		}

		public double LossOfUse
		{
			// Same value as LossOfUseLimit; both read LossOfUseCovLimit.
			get { return _coverages.LossOfUseCovLimit; }
		}

		public double LossOfUseClaim
		{
			get { return _coverages.GetLossOfUseClaim(); }
		}

		public double LossOfUseLimit
		{
			get { return _coverages.LossOfUseCovLimit; }
		}

		public double LossOfUseLoss
		{
			get { return _coverages.LossOfUseTotal; }
		}

		public double TotalACVLoss
		{
			// The null argument is passed through to the loss recap total, as it is for the other
			// recap totals that take an argument.
			get { return _coverageLossInfo.GetLossRecapACVLossTotal(null); }
		}

		public double TotalDeductibleApplied
		{
			get { return _coverageLossInfo.GetLossRecapDeductibleTotal(null); }
		}

		public double TotalRCL
		{
			get { return _coverageLossInfo.GetLossRecapRCLTotal(null); }
		}
		
		public double TotalRecoverableDepreciation
		{
			get { return _coverageLossInfo.GetLossRecapRecoverableDepreciationTotal(); }
		}

		public double TotalNonRecoverable
		{
			get { return _coverageLossInfo.GetLossRecapNonRecoverableDeprecationTotal(); }
		}

		public double TotalACVClaim
		{
			get { return _coverageLossInfo.GetLossRecapACVClaimTotal(); }
		}

		public double TotalRCVClaim
		{
			get { return _coverageLossInfo.GetLossRecapRCClaimTotal(); }
		}

		public double TotalPotSupp
		{
			get { return _coverageLossInfo.GetLossRecapPotentialSupplementClaimTotal(null); }
		}

		public double TotalBetterDepreciation
		{
			get { return _coverageLossInfo.GetLossRecapBettermentTotal(null); }
		}

		public double TotalValACV
		{
			get { return _coverageLossInfo.GetLossRecapACVValuationTotal(); }
		}

		public double TotalValRCV
		{
			get { return _coverageLossInfo.GetLossRecapRCVValuationTotal(); }
		}

		public double FirstStructuralACVVal
		{
			get { return _coverages.GetFirstStructuralACVValuation(); }
		}

		public double FirstStructuralRCVVal
		{
			get { return _coverages.GetFirstStructuralRCVValuation(); }
		}

		public double FirstStructuralLimit
		{
			// Comes from the estimate data rather than from the coverages document, unlike the
			// valuation values around it.
			get { return _estData.GetFirstStructuralPolicyLimit(); }
		}

		public double FirstStructuralRCL
		{
			get { return _coverages.GetFirstStructuralRCL(); }
		}

		public double FirstStructuralValDepreciation
		{
			get { return _coverages.GetFirstStructuralValuationDeprec(); }
		}

		public double FirstContentsACVVal
		{
			get { return _coverages.GetFirstContentsACVValuation(); }
		}

		public double FirstContentsRCVVal
		{
			get { return _coverages.GetFirstContentsRCVValuation(); }
		}

		public double FirstContentsLimit
		{
			get { return _estData.GetFirstContentsPolicyLimit(); }
		}

		public double FirstContentsRCL
		{
			get { return _coverages.GetFirstContentsRCL(); }
		}

		public double FirstStructuralReserve
		{
			get { return _coverages.GetFirstStructuralReserve(); }
		}

		public double FirstContentsReserve
		{
			get { return _coverages.GetFirstContentReserve(); }
		}

		public double FirstStructuralDeduct
		{
			get { return _coverages.GetFirstStructuralDeduct(); }
		}

		public double FirstContentsDeduct
		{
			get { return _coverages.GetFirstContentDeduct(); }
		}

		public double TotalDeduct
		{
			// Passes every deductible in the coverages document to Calculate.DeductibleSum, which
			// combines them into one number.
			get { return Calculate.DeductibleSum(_coverages.GetDeductibles()); }
		}

		public double FirstStructuralTotalDepreciation
		{
			get { return _coverages.GetFirstStructuralBetterment(); }
		}

		public double FirstStructuralACVLoss
		{
			get { return _coverages.GetFirstStructuralACV(); }
		}

		public double TotalNetClaim
		{
			get { return _coverageLossInfo.GetLossRecapTotalNetClaimTotal(); }
		}

		public bool Disclaimer
		{
			// Same value as PrintSFLangDisclaimer.
			get { return PrintSFLangDisclaimer; }
		}

		public bool PrintSFLangDisclaimer
		{
			// True when the override has been set or when the culture is not US English, so
			// setting false has no effect for a non-English culture.
			get { return _printSFLangDisclaimer || !SysLang.IsEnglishUS(_currentCultureInfo.CurrentCulture.Name); }
			set { _printSFLangDisclaimer = value; }
		}
		
		public double Deduct
		{
			get { return _adm.GetDeductible(); }
		}
		
		public double PolicyDeductible
		{
			get { return _adm.GetPolicyDeductible(); }
		}
		
		public double DeductibleCredit
		{
			get { return _adm.GetDeductibleCredit(); }
		}
		
		public double GroupCount
		{
			// Counts groups recursively from the estimate's root group.
			get { return _estData.Estimate.RootGroup.GetRecursiveCount(); }
		}

		public double SubRoomCount
		{
			// Counts subrooms recursively from the estimate's root group.
			get { return _estData.Estimate.RootGroup.GetRecursiveCountSubrooms(); }
		}

		public double TotalStatementOfLossClaim
		{
			get { return _coverageLossInfo.StatementOfLossTotalClaim; }
		}

		public double StatementOfLossTotalLoss
		{
			get { return _coverageLossInfo.StatementOfLossTotalLoss; }
		}

		public double TotalStatementOfLossRecoverableDepreciation
		{
			get { return _coverageLossInfo.StatementOfLossTotalRecDeprec; }
		}

		public double EffectiveDeductibleCredit
		{
			get
			{
				// Policy deductible minus applied deductible, rounded to two places and floored at
				// zero. A policy deductible of 1000 and an applied deductible of 750.004 give
				// 249.996, which rounds to 250.00. An applied deductible of 1200 gives -200, which
				// becomes 0.
				return
					SysMath.AtLeastZero(
						SysMath.Round(
							_adm.GetPolicyDeductible() - _adm.GetDeductible(),
							2));
			}
		}

		public string ClosingStatement
		{
			get
			{
				// Converts the stored MLE/HTML text to RTF only when the ClosingStatement feature
				// is available; otherwise it returns an empty string without reading the
				// statement.
				return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ClosingStatement)
					? RtfConvert.MleAndHtmlToRtf(_prm.ClosingStatement)
					: "";
			}
		}
		
		/// <summary>
		/// Private shortcut to the client's loss payees; Payee reaches the same document through
		/// the full path.
		/// </summary>
		ILossPayeesDoc lossPayeesDoc
		{
			get { return _estData.Estimate.Contacts.Client.LossPayees; }
		}

		IMortgagesDoc mortgagesDoc
		{
			get { return _estData.Estimate.Contacts.Client.Mortgages; }
		}

		public string Profile
		{
			get { return _projInfoDoc.ProfileCode; }
		}
		
		public string ProfileName
		{
			get
			{
				// Looks up the profile's name by code in the provider and then translates it.
				return
					_estData.GetGeneralDataProvider()
						.GetTranslatedProfileName(_estData.GetGeneralDataProvider().GetProfileName(_projInfoDoc.ProfileCode));
			}
		}
		
		public string Product
		{
			get { return _estData.GetGeneralDataProvider().GetProductForDisplay(false); }
		}

		public string UserID
		{
			get { return _projInfoDoc.User; }
		}

		public string Agreement
		{
			// Null when no signature data exists, as for Signer and SignatureDateTime.
			get { return _estData.SignatureData != null ? _estData.SignatureData.AgreementRtf : null; }
		}

		public DateTime? SignatureDateTime
		{
			get { return _estData.SignatureData != null ? _estData.SignatureData.CommittedOn : (DateTime?)null; }
		}

		public string Signer
		{
			get { return _estData.SignatureData != null ? _estData.SignatureData.SignersName : null; }
		}

		public string EstName
		{
			get { return _projInfoDoc.ProjCode; }
		}

		public string CertCompletion
		{
			// Inserts the company header name into the certificate-of-completion resource string.
			get { return Data.RS.PRAB_CERT_COMPLETION(_prm.CompanyHeader.Name); }
		}

		public string ClientName
		{
			get { return _adm.AssignmentReferralClientName; }
		}

		public string PriceListDescription
		{
			// Pairs the price list code with its culture, because the provider's description
			// lookup is keyed on both.
			get { return GetPLDesc(new PLKey(_prm.PriceList, _prm.PriceListCulture)); }
		}
		
		public string Notes
		{
			get { return _projInfoDoc.Notes; }
		}
		
		public DateTime CurrentDateTime
		{
			// Date only; the time of day is zero.
			get { return DateTime.Today; }
		}

		public DateTime DateCreate
		{
			get { return _projInfoDoc.DateTimeCreated; }
		}

		public DateTime DateModify
		{
			get { return _projInfoDoc.DateTimeLastModified; }
		}

		public DateTime DateArchive
		{
			get { return _projInfoDoc.DateTimeLastArchived; }
		}

		public DateTime DateFeedback
		{
			get { return _projInfoDoc.DateTimeLastFeedback; }
		}

		public DateTime DateDown
		{
			get { return _projInfoDoc.DateTimeDownload; }
		}
		
		public DateTime DateUp
		{
			get { return _projInfoDoc.DateTimeUpload; }
		}

		public DateTime DateReassigned
		{
			get { return _projInfoDoc.DateTimeReassigned; }
		}
		
		public string EstDescription
		{
			// Returns the client contact's name rather than a description field of the estimate.
			get { return _estData.Estimate.Contacts.Client.Name; }
		}

		public DateTime DateEntered
		{
			get { return _adm.DateEntered; }
		}

		public DateTime DateComplete
		{
			get { return _adm.DateProjectCompleted; }
		}

		public string PriceListCode
		{
			get { return _prm.PriceList; }
		}

		public string PriceListJurisdiction
		{
			get { return _prm.Jurisdiction; }
		}
		
		public DateTime DatePriceListModified
		{
			get { return _prm.PriceListModified; }
		}
		
		public string OpeningStatement
		{
			// Always converted to RTF, with no feature check, unlike ClosingStatement.
			get { return RtfConvert.MleAndHtmlToRtf(_prm.OpeningStatement); }
		}
		
		public string CompanyHeaderCode
		{
			get { return _prm.CompanyHeader.Code; }
		}

		public string CompanyName
		{
			get { return _prm.CompanyHeader.Name; }
		}

		public string CompanyInfo
		{
			get { return _prm.CompanyHeader.Info; }
		}

		public string LaborEfficienciesShort
		{
			// The true argument requests the short label and false the long one; the same type
			// value feeds both.
			get { return LaborEfficienciesParam.GetLabelText(_prm.LaborEfficienciesTypeValue, true, _estData.GetGeneralDataProvider()); }
		}

		public string LaborEfficienciesLong
		{
			get { return LaborEfficienciesParam.GetLabelText(_prm.LaborEfficienciesTypeValue, false, _estData.GetGeneralDataProvider()); }
		}

		public DateTime DateLoss
		{
			get { return _adm.DateOfLoss; }
		}

		public DateTime DateInspect
		{
			get { return _adm.DateInspected; }
		}

		public DateTime DateReceive
		{
			get { return _adm.DateReceived; }
		}

		public DateTime DateContact
		{
			get { return _adm.DateContacted; }
		}

		public string Agent
		{
			get { return _adm.AgentCode; }
		}

		public string Prudential_Company_Code1
		{
			get { return _estData.Estimate.XNetInfo.Prudential.PrudentialCompanyCode; }
		}

		public string Prudential_Company_Code2
		{
			get { return _estData.Estimate.XNetInfo.Prudential.SecondaryCompanyCode; }
		}

		public DateTime DateAssigned
		{
			get { return _adm.DateAssigned; }
		}

		public DateTime DateJobCompleted
		{
			get { return _adm.DateJobCompleted; }
		}

		public string Contact
		{
			get { return _estData.Estimate.Contacts.Client.Company.PrimaryContact; }
		}

		public string FileNumber
		{
			get { return _adm.FileNumber; }
		}

		public string BranchNumber
		{
			get { return _adm.BranchNumber; }
		}

		public string ClientNumber
		{
			get { return _adm.ClientCode; }
		}

		public DateTime DateProjectedStart
		{
			get { return _adm.DateProjectedStart; }
		}

		public DateTime DateProjectedEnd
		{
			get { return _adm.DateProjectedComplete; }
		}

		public string DeductibleRewardDisplay
		{
			// The true argument is passed through to the label helper unchanged.
			get { return DeductibleLabel.GetDeductibleCreditLabel(_estData.GetGeneralDataProvider(), true); }
		}
		
		public string ConsideringDeduct
		{
			get
			{
				// Takes the first coverage in GetList(false) order; with no coverages the policy
				// deductible used in the explanation is 0.
				var covDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
				var polDeduct = covDoc != null ? covDoc.PolicyDeductible : 0;
				// Builds the explanation from the total effective credits of all coverages and
				// that first coverage's policy deductible.
				return
					DeductibleDiplomat.GetDeductibleCreditExplanation(
						_estData.GetGeneralDataProvider(), _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetTotalEffectiveCredits(),
						polDeduct, true);
			}
		}

		public string ClaimNum
		{
			get { return _coverageLossInfo.Claim; }
		}
		
		public string MemberNum
		{
			get { return _coverageLossInfo.GetClaimMemberNum(); }
		}

		public string LRNum
		{
			get { return _coverageLossInfo.GetClaimLRNum(); }
		}

		public string PolicyNum
		{
			get { return _coverageLossInfo.Policy; }
		}

		public string Catastrophe
		{
			get { return _coverageLossInfo.Catastrophe; }
		}

		public string CauseLoss
		{
			get { return _coverageLossInfo.TOL.CauseOfLossDoc.Desc; }
		}

		public string OtherCause
		{
			get { return _coverageLossInfo.TOL.CauseOfLossDoc.OtherDesc; }
		}

		public DateTime DatePolicyStart
		{
			get { return _coverageLossInfo.PolicyStart; }
		}

		public DateTime DatePolicyEnd
		{
			get { return _coverageLossInfo.PolicyEnd; }
		}

		public string PolicyTerm
		{
			get
			{
				// Joins the two short dates with " - ", formatted by the thread's current culture.
				return DatePolicyStart.ToShortDateString() + " - " + DatePolicyEnd.ToShortDateString();
			}
		}
		
		public DateTime DateCoverage
		{
			get { return _coverageLossInfo.DateInitCoverage; }
		}

		public string FormNumber
		{
			get { return _coverageLossInfo.Forms.FormWithOutDateList(); }
		}

		public string CoverageDescription
		{
			get { return _coverageLossInfo.CoverageNotes; }
		}
		
		public bool IsUSA
		{
			get
			{
				// True unless the project code starts with one of the three listed prefixes; an
				// empty code gives true, and a null code throws on StartsWith.
				var code = _estData.Estimate.Info.ProjCode;
				return !code.StartsWith("60") && !code.StartsWith("61") && !code.StartsWith("64");
			}
		}
		
		public string UserName
		{
			get { return _estData.GetGeneralDataProvider().GetUserRecordName(_projInfoDoc); }
		}

		public string Mortgagee
		{
			// Passes Data.RS.NONE to the list builder, as Payee does below.
			get { return _estData.Estimate.Contacts.Client.Mortgages.GetMortgageeList(Data.RS.NONE); }
		}

		public string Payee
		{
			get { return _estData.Estimate.Contacts.Client.LossPayees.GetLossPayeeList(Data.RS.NONE); }
		}

		/// <summary>
		/// When the settings cover all coverages, this is the count of used coverage IDs. Otherwise
		/// it walks GetList(true) and counts coverages that are both used and in the filter. For
		/// example, 4 coverages with 3 used, of which 2 pass the filter, give 2. The result is
		/// cached on first read.
		/// </summary>
		public int NumCoveragesUsed
		{
			get
			{
				if (!_numCovsUsed.HasValue)
				{
					if (_accumSettings.AllCoverages)
						_numCovsUsed = AllUsedCoverageIDList.Count;
					else
					{
						_numCovsUsed = 0;
						var coverages = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
						var usedIDs = AllUsedCoverageIDList;
						foreach (var cov in coverages.GetList(true))
							if (usedIDs.Contains(cov.ID) && CoverageIsInFilter(cov)) ++_numCovsUsed;
					}
				}
				return _numCovsUsed.Value;
			}
		}

		/// <summary>
		/// Every coverage passes when the settings select all coverages. Otherwise the filter is
		/// searched by coverage and additional type, using the enum's default type for a coverage
		/// that is not additional. The matched filter returned through out is discarded; only
		/// whether a match was found matters.
		/// </summary>
		bool CoverageIsInFilter(ICoverageDoc cov)
		{
			if (_accumSettings.AllCoverages)
				return true;
			ICoveragePrintFilter filter;
			AdditionalCovType addType = cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : default(AdditionalCovType);
			return _accumSettings.Coverages.Find(cov, addType, out filter);
		}
		
		/// <summary>
		/// Keeps each ID from AllCoverageIDList that CoverageInUseByItems reports as in use,
		/// passing the same four true flags for every ID. The list is built once and kept, so items
		/// added later are not counted.
		/// </summary>
		CoverageIDList AllUsedCoverageIDList
		{
			get
			{
				if (_allUsedCovIDList == null)
				{
					_allUsedCovIDList = new CoverageIDList();
					var covIDs = AllCoverageIDList;
					foreach (var covID in covIDs)
						if (_estData.CoverageInUseByItems(covID, true, true, true, true)) _allUsedCovIDList.Add(covID);
				}
				return _allUsedCovIDList;
			}
		}


		public CoverageIDList AllCoverageIDList
		{
			// Comes from the TokenSerializer built in the constructor, so every coverage set here
			// starts from the same ID list.
			get { return TokenSerializer.AllCoverageIDList; }
		}

		public TokenSerializer TokenSerializer { get; private set; }

		public ITranslator Translator
		{
			// Fetched from the provider on each access; the type-of-loss properties use it for
			// display text.
			get { return _estData.GetGeneralDataProvider().GetTranslator(); }
		}
   
		public double TotalLimit
		{
			get
			{
				// Adds every coverage's policy limit to the loss-of-use limit and rounds to two
				// places. Limits of 100000 and 50000 plus a loss-of-use limit of 20000.005 give
				// 170000.005, which rounds to 170000.01 or 170000 depending on SysMath.Round.
				return SysMath.Round(_coverages.Items.Sum(cov =>
					_estData.Estimate.GetPolicyLimitAmount(cov)) +
					_coverages.LossOfUseCovLimit, 2);
			}
		}

		public string FirstContentsLimitString
		{
			get
			{
				// Stays null when there is no first contents coverage, which GetValue turns into
				// NotFound; a coverage with no limit string gives "".
				string rc = null;
				var cov = _coverages.GetFirstContents();
				if (cov != null)
				{
					rc = _estData.GetPolicyLimitString(cov) ?? "";
				}

				return rc;
			}
		}

		public string FirstStructuralLimitString
		{
			get
			{
				// Null means there is no first structural coverage; "" means the coverage has no
				// limit string.
				string rc = null;
				var cov = _coverages.GetFirstStructural();
				if (cov != null)
				{
					rc = _estData.GetPolicyLimitString(cov) ?? "";
				}

				return rc;
			}
		}

		public string TypeOfLossDescription
		{
			get
			{
				// Translates the stored description first. Only if that comes back empty is the
				// code's display text used, so a type of loss with code "X" and no description
				// shows the translated code.
				var rc = _coverageLossInfo.TOL.Desc;
				var code = _coverageLossInfo.TOL.Code;

				rc = Translator.TOLDescToDisplay(code, rc);
				if (rc.Length == 0)
					rc = Translator.TOLCodeToDisplay(code, rc);

				return rc;
			}
		}

		public string TypeOfLossCode
		{
			get
			{
				var code = _coverageLossInfo.TOL.Code;
				var desc = _coverageLossInfo.TOL.Desc;

				// The description is passed along so the translator can pick a display code; the
				// raw code is never returned unchanged here.
				code = Translator.TOLCodeToDisplay(code, desc);

				return code;
			}
		}
		
		public bool ImageExists
		{
			// True when any line item has images or the estimate's own image collection is
			// non-empty; LINImageExists checks only the first.
			get { return _estData.Estimate.ItemImagesExist() || _estData.Estimate.Images.Items.Count > 0 ? true : false; }
		}

		public bool LINImageExists
		{
			get { return _estData.Estimate.ItemImagesExist(); }
		}

		public string BranchDashFile
		{
			get
			{
				string rc = "";

				// Adds the dash only when a branch number exists: branch "12" and file "345" give
				// "12-345", and an empty branch gives just "345".
				if (_adm.BranchNumber.Length > 0)
				{
					rc = _adm.BranchNumber + "-";
				}

				rc += _adm.FileNumber;

				return rc;
			}
		}

		public string DateLossTol
		{
			get
			{
				// Starts as " - " and puts the short date in front only when DateOfLoss has a
				// nonzero Ticks value. An unset default date therefore gives " - " followed by the
				// type-of-loss code, e.g. " - X".
				string rc = " - ";

				DateTime dt = _adm.DateOfLoss;
				if (dt.Ticks > 0)
				{
					rc = dt.ToShortDateString() + rc;
				}

				rc += _coverageLossInfo.TOL.Code;

				return rc;
			}
		}

		/// <summary>
		/// Every tax whose TaxOP is anything other than OPOnTax counts here, so this
		/// count and NumTaxesWithOPOnTax always add up to the total number of taxes.
		/// </summary>
		public int NumTaxesWithoutOPOnTax
		{
			get
			{
				int rc = 0;

				// Counted again on each read; nothing is cached.
				foreach (ISalesTaxDoc salesTaxDoc in _estData.Estimate.Prm.SalesTaxes.Items)
				{
					if (salesTaxDoc.TaxOP != TaxOPType.OPOnTax)
						rc++;
				}

				return rc;
			}
		}

		public int NumTaxesWithOPOnTax
		{
			get
			{
				int rc = 0;

				foreach (ISalesTaxDoc salesTaxDoc in _estData.Estimate.Prm.SalesTaxes.Items)
				{
					// Counts only taxes whose TaxOP is exactly OPOnTax.
					if (salesTaxDoc.TaxOP == TaxOPType.OPOnTax)
						rc++;
				}

				return rc;
			}
		}

		/// <summary>
		/// In margin mode it counts addons whose Addon1 is positive; otherwise it counts those
		/// whose Addon2 is positive. For three addons with Addon1 values 5, 0, 2 and Addon2 values
		/// 0, 3, 0, the count is 2 in margin mode and 1 otherwise. Zero or negative values are not
		/// counted.
		/// </summary>
		public int NumCategoryAddons
		{
			get
			{
				int rc = 0;

				foreach (ICategoryAddonDoc addon in _prm.CategoryAddons.Items)
				{
					if (_prm.IsMargin)
					{
						if (addon.Addon1 > 0)
							rc++;
					}
					else
					{
						if (addon.Addon2 > 0)
							rc++;
					}
				}

				return rc;
			}
		}
		
		public string OverheadDescriptionWithPCT
		{
			get
			{
				// Margin/markup takes precedence: when it is in use, the general contractor check
				// is never reached and the margin or markup percentage is shown instead of
				// overhead.
				if (_useMarginMarkup)
				{
					return
						_prm.IsMargin
							? Data.RS.MARGIN_DESC_AND_PCT(_estData.Estimate.Prm.Margin)
							: Data.RS.MARKUP_DESC_AND_PCT(_estData.Estimate.Prm.Markup);
				}

				return
					_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP)
						? Data.RS.GC_OVERHEAD_DESC_AND_PCT(_estData.Estimate.Prm.Overhead)
						: Data.RS.OVERHEAD_DESC_AND_PCT(_estData.Estimate.Prm.Overhead);
			}
		}

		public string OverheadDescription
		{
			get
			{
				// Same order of choice as OverheadDescriptionWithPCT, but without a percentage.
				if (_useMarginMarkup)
				{
					return
						_prm.IsMargin
							? Data.RS.MARGIN_DESC
							: Data.RS.MARKUP_DESC;
				}
				return
					_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP)
						? Data.RS.GC_OVERHEAD_DESC
						: Data.RS.OVERHEAD_DESC;
			}
		}

		public string PCA
		{
			get
			{
				var answer = "";
				// The provider replies through a callback, so the getter waits on an
				// AutoResetEvent until the callback stores the text and signals. The getter does
				// not return until the callback runs, and answer keeps "" only if the callback
				// never assigns it.
				var sem = new System.Threading.AutoResetEvent(false);

				// The policy type from Prm selects which document the provider returns.
				_estData.GetGeneralDataProvider().GetPCADocAsync(_estData.Estimate, _prm.PolicyType, result =>
				{
					answer = result;
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string PolicyType
		{
			get { return _estData.GetGeneralDataProvider().GetPolicyTypeDisplayCode(_prm.PolicyType); }
		}

		public string Fraud
		{
			get
			{
				var answer = "";
				var sem = new System.Threading.AutoResetEvent(false);
				// Same blocking wait as PCA, but asks for the document by the fixed name "Fraud
				// Language" instead of the policy type.
				_estData.GetGeneralDataProvider().GetPCADocAsync(_estData.Estimate, "Fraud Language", result =>
				{
					answer = result;
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string SDCP
		{
			get
			{
				var answer = "";
				var sem = new System.Threading.AutoResetEvent(false);
				// Same blocking pattern, asking for the fixed document name "SDCP".
				_estData.GetGeneralDataProvider().GetPCADocAsync(_estData.Estimate, "SDCP", result =>
				{
					answer = result;
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string PCAName
		{
			get
			{
				var answer = "";
				var sem = new System.Threading.AutoResetEvent(false);
				// Waits for the record callback and answers its Code, or an empty string when the
				// provider returns no record.
				_estData.GetGeneralDataProvider().GetEBRCBRecordAsync(_estData.Estimate, _prm.PolicyType, record =>
				{
					answer = record == null ? string.Empty : record.Code;
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string PCAState
		{
			get
			{
				var answer = "";
				var sem = new System.Threading.AutoResetEvent(false);
				// Same record lookup as PCAName, answering the record's State.
				_estData.GetGeneralDataProvider().GetEBRCBRecordAsync(_estData.Estimate, _prm.PolicyType, record =>
				{
					answer = record == null ? string.Empty : record.State;
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string PCACountry
		{
			get
			{
				var answer = "";
				var sem = new System.Threading.AutoResetEvent(false);
				_estData.GetGeneralDataProvider().GetEBRCBRecordAsync(_estData.Estimate, _prm.PolicyType, record =>
				{
					// Same record lookup, turning the stored country value into a name through
					// Busi.Country.GetName; an empty string when there is no record.
					answer = record == null ? string.Empty : Busi.Country.GetName(record.Country);
					sem.Set();
				});
				sem.WaitOne();
				return answer;
			}
		}

		public string CheckPointPriceListDescription
		{
			// Builds the lookup key from the checkpoint price list code and culture, as
			// PriceListDescription does for the main price list.
			get { return GetPLDesc(new PLKey(CheckPointPriceListCode, CheckPointPriceListCulture)); }
		}
		
		public string CheckPointPriceListCode
		{
			get { return _prm.CheckPointPriceList; }
		}

		public string CheckPointPriceListCulture
		{
			get { return _prm.CheckPointPriceListCulture; }
		}

		string GetPLDesc(PLKey plKey)
		{
			// Single point where price list descriptions are fetched from the provider.
			return _estData.GetGeneralDataProvider().GetPLDesc(plKey);
		}

		public string Status
		{
			get
			{
				// Any non-empty assignment code counts as an assignment, and exactly "QR" also
				// marks it as a referral. Both flags, with the collaborate and progress-lock flags
				// and a fixed false, go to the translator that builds the status text.
				var assignCode = _projInfoDoc.AsgnCode;
				var isAssign = assignCode.Length > 0;
				var isReferral = assignCode == "QR";
				var isCollab = _projInfoDoc.Collaborate;
				var isProgressLock = _projInfoDoc.ProgressLock;

				return Translations.ProjectStatusString(_projInfoDoc.Status, isAssign, false, isReferral, isCollab, isProgressLock);
			}
		}
	}
}
