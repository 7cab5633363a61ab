/*
 * Answers one report question from the loaded estimate. If the filter pair has a further level,
 * the question is handed to the next-level handler. Otherwise QuestionID selects a field or
 * derived value from the estimate's admin, info and parameter sections, its claim and coverages,
 * or from class state such as _accumSettings, _projAmounts and the margin/markup, UK and metric
 * flags. The result is written to the shared _answer field, and a status is returned: OK when the
 * question is handled, NotFound for an unknown ID, and Error when a requested first structural or
 * first contents coverage does not exist. A few questions fill _answer from a callback passed to
 * an asynchronous lookup, not by direct assignment.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Rpt.Print;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
		/// <summary>
		/// The caller reads _answer only after this returns OK; on NotFound or Error this level
		/// leaves _answer as it was.
		/// </summary>
		private ABStatus GetValueFromEstimate([NotNull] Core.Sys.ABPair filter)
		{
            // A chained filter is resolved entirely by the next-level handler, and the switch
            // below is skipped.
            ABPair next = filter.Next;
            if (next != null)
            {
                return GetValueFromEstimateNextLevel(next);
            }
            // These sections are read before the switch for every question, so adm and its
            // CoverageLossInfo must be non-null even for questions that never use the claim or
            // coverages.
            var adm = _estData.Adm;
            var info = _estData.Info;
            var prm = _estData.Prm;
            var claim = adm.CoverageLossInfo;
            var coverages = claim.Coverages;

			// Each case assigns _answer and breaks through to the OK return at the end of the
			// method.
			switch (QuestionID)
			{

				case ABID.PROJECT_TYPE:
					// Enum values are cast to int so the report receives a plain number rather
					// than the enum type.
					_answer = (int)info.ProjType;
					break;

				case ABID.EST_NAME:
					_answer = info.ProjCode;
					break;

				case ABID.CERT_COMPLETION:
					// The certificate text is a resource string with the company header name
					// inserted.
					_answer = Res.PRAB_CERT_COMPLETION(prm.CompanyHeader.Name);
					break;

				case ABID.CLIENT_NAME:
					_answer = adm.AssignmentReferralClientName;
					break;

				case ABID.DATA_TYPE:
					_answer = (int)info.ValuationType;
					break;

				case ABID.PROFILE:
					_answer = info.ProfileCode;
					break;

				case ABID.ReportAdmClientProfileCode:
					// The profile code is first resolved to a name through the core profile
					// tables, and that name is then translated.
					_answer = Language.GetTranslatedProfileName(_estData.Xm8State.CoreTables.ProfileMethods.GetProfileName(info.ProfileCode));
					break;

				case ABID.ReportAdmClientCompany:
					_answer = ApplicationData.GetProductForDisplay(false);
					break;

				case ABID.ReportAdmClientFuelSurcharge:
					// Defaults to true and is cleared only when the client has a primary address
					// and its country is Canada; with no primary address the answer stays true.
					_answer = true;
					if (_estData.Client.Addresses.GetPrimary(out AddressDoc adr) && adr.Country == CountryType.CANADA)
						_answer = false;
					break;

				case ABID.ReportAdmClientShowRecap:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_RECAP);
					break;

				case ABID.ReportAdmClientShowCoverageSummary:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_COVERAGE_SUMMARY);
					break;

				case ABID.ReportAdmClientShowDepreciationSummary:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_DEPRECIATION_SUMMARY);
					break;

				case ABID.ReportAdmClientIsBraveBexHRP:
					_answer = _estData.XNetInfo.IsBraveBexHRP;
					break;

				case ABID.ReportAdmClientIsUK:
					_answer = _isUK;
					break;

				case ABID.ReportAdmClientIsEnglishUS:
					_answer = Cultures.IsEnglishUS;
					break;

				case ABID.ReportAdmClientIsSpanishMX:
					// An exact comparison with the current culture name, so only "es-MX" matches.
					_answer = Cultures.Current == "es-MX";
					break;

				case ABID.USER_ID:
					_answer = info.User;
					break;

				case ABID.ReportAdmClientAcctRepCode:
					// Uses the name from the user table when the record for info.User is found,
					// and falls back to the name stored on the estimate info otherwise.
					_answer = (_estData.Xm8Tables.Core.User.Get(info.User, out UserRecord user) ?
						user.Name : info.UserName);
					break;

				case ABID.AGREEMENT:
					// These four signature questions each answer null when no signature data is
					// attached, instead of dereferencing SignatureData.
					_answer = _estData.SignatureData == null ? null : _estData.SignatureData.AgreementRtf;
					break;
				case ABID.SIGNATURE:
					_answer = _estData.SignatureData == null ? null : _estData.SignatureData.WashedSignatureImage;
					break;
				case ABID.SignatureDateDisplay:
					// The commit time is wrapped in XWDateTime before it is handed to the report.
					_answer = _estData.SignatureData == null ? null : new XWDateTime(_estData.SignatureData.CommittedOn);
					break;
				case ABID.SIGNER:
					_answer = _estData.SignatureData == null ? null : _estData.SignatureData.SignersName;
					break;	
					
				case ABID.ReportAdmClientAsgnProgStatus:
					// An assignment counts as existing when AsgnCode is non-empty, and only the
					// exact code "QR" sets the not-in flag. The third argument to
					// ProjectStatusString is always false here.
					var strAssignmentCode = info.AsgnCode;
					var blnAssignmentExists = strAssignmentCode.Length > 0;
					var blnIsNotIn = (strAssignmentCode == "QR");
					var blnCollaborate = info.Collaborate;
					var blnProgressLockProject = info.ProgressLock;

					string strStatus = Ixrerio.Data.ProjDoc.ProjInfoDoc.ProjectStatusString(
						info.Status, blnAssignmentExists, false, blnIsNotIn, 
						blnCollaborate, blnProgressLockProject);
					_answer = strStatus;
					break;

				case ABID.IS_ASSIGN:
					_answer = info.IsAsgn;
					break;
				case ABID.ReportAdmClientIsMetric:
					_answer = _isMetric;
					break;
				case ABID.VAL_ADDED_ITEMS:
                    _answer = info.ValuationAddedItems;
					break;
				case ABID.NOTES:
					_answer = info.Notes;
					break;
				case ABID.DT_CREATE:
					_answer = info.DateTimeCreated;
					break;
				case ABID.DT_MODIFY:
					_answer = info.DateTimeLastModified;
					break;
				case ABID.DT_ARCHIVE:
					_answer = info.DateTimeLastArchived;
					break;
				case ABID.DT_FEEDBCK:
					_answer = info.DateTimeLastFeedback;
					break;
				case ABID.DT_DOWN:
					_answer = info.DateTimeDownload;
					break;
				case ABID.DT_UP:
					_answer = info.DateTimeUpload;
					break;
				case ABID.DT_REASSGN:
					_answer = info.DateTimeReassigned;
					break;
				case ABID.F_GROUPING:
					_answer = _estData.UI.FilterSumOnGrouping;
					break;
				case ABID.F_EXCLUDED:
					_answer = _estData.UI.ShowExcluded;
					break;
				case ABID.ReportAdmClientName:
					_answer = _estData.Client.Name;
					break;
				case ABID.D_ENTERED:
					_answer = adm.DateEntered;
					break;
				case ABID.D_COMPLETE:
					_answer = adm.DateProjectCompleted;
					break;
				case ABID.PL_CODE:
					_answer = prm.PriceList;
					break;
				case ABID.ReportAdmClaimPriceListDesc:
					// GetPLDesc turns the price list code into its display description.
					_answer = GetPLDesc(prm.PriceList);
					break;
				case ABID.ReportAdmClaimJurisdiction:
					_answer = prm.Jurisdiction;
					break;
				case ABID.ReportAdmClaimCheckPointPriceListDesc:
				case ABID.ReportAdmClaimCheckPointPriceList:
					// The two checkpoint questions share one lookup: the bare ID answers the price
					// list code, and the Desc ID answers its description.
					var plName = prm.CheckPointPriceList;
					_answer = QuestionID == ABID.ReportAdmClaimCheckPointPriceList ?
						plName : GetPLDesc(plName);
					break;
				case ABID.DT_PL_MOD:
					_answer = prm.PriceListModified;
					break;
				case ABID.OPN_STAT:
					// The opening statement is converted from MLE/HTML text to RTF for printing.
					_answer = SysConvert.MleAndHtmlToRtf(prm.OpeningStatement);
					break;
				case ABID.ReportAdmClaimClosingStatement:
					// When the closing-statement feature is unavailable this answers an empty
					// string. The Use flag below also requires a non-empty statement, so it is
					// false when the text is empty.
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_ESTSMRY_CLOSING) ? 
						SysConvert.MleAndHtmlToRtf(prm.ClosingStatement) : "";
					break;
				case ABID.ReportAdmClaimClosingStatementUse:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_ESTSMRY_CLOSING) && 
						prm.ClosingStatement.Length > 0;
					break;
				case ABID.ReportAdmClaimScopeItems:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_ESTSMRY_SCOPE);
					break;
				case ABID.CH_CODE:
					_answer = prm.CompanyHeader.Code;
					break;
				case ABID.COMP_NAME:
					_answer = prm.CompanyHeader.Name;
					break;
				case ABID.COMP_INFO:
					_answer = prm.CompanyHeader.Info;
					break;
				case ABID.ReportAdmClaimHeaderImage:
					_answer = prm.CompanyHeader.Image;
					break;
				case ABID.ReportAdmClaimHeaderImageExists:
					// Only reports whether a header image is set; the image itself is returned by
					// the case above.
					_answer = prm.CompanyHeader.Image != null;
					break;
				case ABID.ReportAdmClaimPolicyTypeDisplay:
					// The lookup passes its result to a callback that assigns _answer. OK is
					// returned right after the call starts, so _answer holds whatever the callback
					// has written when it is read.
					_estData.GetPCADocAsync(prm.PolicyType, result => _answer = result);
					break;
				case ABID.ReportAdmClaimPolicyTypeDisplayCode:
					_answer = _estData.GetPolicyTypeDisplayCode(prm.PolicyType);
					break;
				case ABID.ReportAdmClaimFraudLanguage:
					_estData.GetPCADocAsync("Fraud Language", result => _answer = result);
					break;
				case ABID.ReportAdmClaimPolicyTypeState:
					// These three questions read the same record but different fields: the State
					// question gets Code, the Prov question gets State, and the Code question gets
					// the country name. A missing record gives an empty string.
					_estData.GetEBRCBRecordAsync(prm.PolicyType, record => 
						_answer = record == null ? string.Empty : record.Code);
					break;
				case ABID.ReportAdmClaimPolicyTypeProv:
					_estData.GetEBRCBRecordAsync(prm.PolicyType, record => 
						_answer = record == null ? string.Empty : record.State);
					break;
				case ABID.ReportAdmClaimPolicyTypeCode:
					_estData.GetEBRCBRecordAsync(prm.PolicyType, record => 
						_answer = record == null ? string.Empty : Country.GetName(record.Country));
					break;	
				case ABID.ReportAdmClaimUseMarginMarkup:
					// The margin/markup flag is reported as 1 or 0, not as a boolean.
					_answer = _useMarginMarkup ? 1 : 0;
					break;
				case ABID.OVERHEAD:
					_answer = prm.Overhead;
					break;
				case ABID.PROFIT:
					_answer = prm.Profit;
					break;
				case ABID.CUM_OP:
					_answer = prm.CumulativeOP;
					break;
				case ABID.IS_MARGIN:
					_answer = prm.IsMargin;
					break;
				case ABID.MARGIN:
					_answer = prm.Margin;
					break;
				case ABID.MARKUP:
					_answer = prm.Markup;
					break;
				case ABID.ReportAdmClaimCategoryAddon:
					// Counts the category addons with a positive rate. In margin mode Addon1 is
					// checked, otherwise Addon2. Example: addons (Addon1, Addon2) = (5, 0), (0,
					// 3), (2, 2) give 2 with IsMargin true and 2 with it false, but a lone (5, 0)
					// gives 1 or 0.
					var cnt = 0;
					foreach (CategoryAddonDoc item in prm.CategoryAddons)
					{
						if (prm.IsMargin)
						{
							if (item.Addon1 > 0.0) cnt++;
						}
						else
						{
							if (item.Addon2 > 0.0) cnt++;
						}
					}
					_answer = cnt;
					break;
				case ABID.LAB_MIN_TYPE:
					_answer = (int)prm.LaborEfficienciesTypeValue;
					break;
				case ABID.ReportAdmClaimLaborEfficiencyLabel:
					// The two label questions differ only in the boolean passed to GetLabelText.
					_answer = Busi.PL.LaborEfficienciesParam.GetLabelText(prm.LaborEfficienciesTypeValue, true, _estData.Xm8State);
					break;
				case ABID.ReportAdmClaimLaborEfficiencyLabelSummary:
					_answer = Busi.PL.LaborEfficienciesParam.GetLabelText(prm.LaborEfficienciesTypeValue, false, _estData.Xm8State);
					break;
				case ABID.SALV_RET:
					_answer = prm.SalvageRetention;
					break;
				case ABID.ReportAdmClaimCashSettlement:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.SHOW_CASH_SETTLEMENT);
					break;
				case ABID.DEP_REMOVE:
					_answer = prm.IsDepreciateRemoval;
					break;
				case ABID.DEP_ADDONS:
					_answer = prm.IsDepreciateAddOns;
					break;
				case ABID.DEP_MAT:
					_answer = prm.IsDepreciateMaterial;
					break;
				case ABID.DEP_NON_MAT:
					_answer = prm.IsDepreciateNonMaterial;
					break;
				case ABID.DEP_TAXES:
					_answer = prm.IsDepreciateTaxes;
					break;
				case ABID.SUBLIMIT_USED:
					// These answers come from totals and settings already computed on the class,
					// not from a computation made here.
					_answer = _projAmounts.SublimitUsedByItem;
					break;
				case ABID.NUM_COVERAGES:
					_answer = _accumSettings.NumCoverages;
					break;
				case ABID.ReportAdmClaimAccumSettingsCoveragesCount:
					_answer = NumCoveragesUsed;
					break;
				case ABID.ReportAdmClaimAccumSettingsCoverageFree:
					_answer = NumFactoredCoveragesUsed;
					break;
				case ABID.ReportAdmClaimAccumSettingsCoverageNoFree:
					_answer = NumUnfactoredCoveragesUsed;
					break;
				case ABID.NUM_TAXES:
					_answer = _accumSettings.NumTaxes;
					break;
				case ABID.ReportAdmClaimAccumSettingsTaxesIgnore:
					var ignoreCount = 0;
					// Only the first NumTaxes entries of SalesTaxes are examined, so the list must
					// hold at least that many. Example: NumTaxes 3 with one TaxExempt entry gives
					// 1 here and 2 in the count case below; the two always add up to NumTaxes.
					for (var i = 0; i < _accumSettings.NumTaxes; i++)
					{
						if (_estData.SalesTaxes[i].TaxOP == SalesTaxDoc.TaxOPType.TaxExempt)
							ignoreCount++;
					}
					_answer = ignoreCount;
					break;
				case ABID.ReportAdmClaimAccumSettingsTaxesCount:
					var taxCount = 0;
					for (var i = 0; i < _accumSettings.NumTaxes; i++)
					{
						if (_estData.SalesTaxes[i].TaxOP != SalesTaxDoc.TaxOPType.TaxExempt)
							taxCount++;
					}
					_answer = taxCount;
					break;
				case ABID.GROSS:
					_answer = prm.GrossLivingArea;
					break;
				case ABID.D_LOSS:
					_answer = adm.DateOfLoss;
					break;
				case ABID.ReportAdmClaimDateOfLossLabelCatAndCode:
					// Builds date, delimiter, then loss type code. An unset date (zero ticks)
					// drops the date part and leaves the delimiter in front of the code. Example:
					// the short date string "5/2/2021" and code "WTR" give "5/2/2021" + delimiter
					// + "WTR".
					var displayDate = GROUPING_HIERARCHY_DESC_DELIMITER;
					var dt = adm.DateOfLoss.DateTime;
					if (dt.Ticks > 0)
					{
						displayDate = dt.ToShortDateString() + displayDate;
					}
					_answer = displayDate + claim.TOLCode;
					break;
				case ABID.D_INSPECT:
					_answer = adm.DateInspected;
					break;
				case ABID.D_RECEIVE:
					_answer = adm.DateReceived;
					break;
				case ABID.D_CONTACT:
					_answer = adm.DateContacted;
					break;
				case ABID.AGENT:
					_answer = adm.AgentCode;
					break;
				case ABID.HasGaltavexCompanyType:
					_answer = CoreStateBase.IsGaltavexCompanyType(_estData.Xm8State);
					break;
				case ABID.PRUDENTIAL_COMP_CODE1:
					_answer = _estData.XNetInfo.Prudential.PrudentialCompanyCode;
					break;
				case ABID.PRUDENTIAL_COMP_CODE2:
					_answer = _estData.XNetInfo.Prudential.SecondaryCompanyCode;
					break;
				case ABID.D_ASSIGNED:
					_answer = adm.DateAssigned;
					break;
				case ABID.D_JOB_COM:
					_answer = adm.DateJobCompleted;
					break;
				case ABID.ReportAdmClaimContactName:
					_answer = _estData.Client.Company.PrimaryContact;
					break;
				case ABID.FILE_NO:
					_answer = adm.FileNumber;
					break;
				case ABID.BRANCH_NUMBER:
					_answer = adm.BranchNumber;
					break;
				case ABID.CLIENT_NUMBER:
					_answer = adm.ClientCode;
					break;
				case ABID.BRANCH_DASH_FILE:
					// Joins branch and file number with a dash. Branch "12" and file "345" give
					// "12-345"; an empty branch gives just "345" with no dash.
					_answer = "";
					if (adm.BranchNumber.Length > 0)
					{
						_answer = adm.BranchNumber + "-";
					}
					_answer += adm.FileNumber;
					break;
				case ABID.ReportAdmClaimWasterMaintained:
					// True only when the profile code is exactly "2T" and the company type is
					// vendor management.
					_answer = info.ProfileCode == "2T" && _estData.Xm8State.CompanyType ==
						CompanyTypeEnum.VENDOR_MANAGEMENT;
					break;
				case ABID.DT_PROJECTED_START:
					_answer = adm.DateProjectedStart;
					break;
				case ABID.DT_PROJECTED_END:
					_answer = adm.DateProjectedComplete;
					break;
				case ABID.ReportAdmClaimFraudDisclaimer:
					_answer = PrintSFLangDisclaimer;
					break;
				case ABID.ReportAdmClientDeductible:
					_answer = adm.Deductible;
					break;
				case ABID.ReportImagePrintedImagesExist:
					// Because && binds tighter than ||, item images alone are enough. Otherwise
					// GetProjImages must succeed and the estimate image collection must be
					// non-empty.
					if (_estData.ItemImagesExist() ||
						GetProjImages(out ProjImagesDoc images) && _estData.Images.Count > 0)
						_answer = true;
					else
						_answer = false;
					break;
				case ABID.LIN_IMAGE_EXISTS:
					_answer = _estData.ItemImagesExist();
					break;
				case ABID.ReportEstimateTotalItems:
					_answer = _estData.RootGroup.RecursiveCount;
					break;
				case ABID.ReportEstimateTotalItemsInGroups:
					_answer = _estData.RootGroup.RecursiveCountSubrooms;
					break;
				case ABID.CLAIM_NUM:
					_answer = claim.Claim;
					break;
				case ABID.ReportAdmClaimProgClaim:
					_answer = claim.ClaimMemberNum;
					break;
				case ABID.ReportAdmClaimProgClaimLR:
					_answer = claim.ClaimLRNum;
					break;
				case ABID.POLICY_NUM:
					_answer = claim.Policy;
					break;
				case ABID.CAT:
					_answer = claim.Catastrophe;
					break;
				case ABID.ReportAdmClaimTOLCode:
					var code = claim.TOLCode;
					var desc = claim.TOLDesc;
					// The stored code is converted for display, with the description passed along
					// to that conversion.
					code = Translator.TOLCodeToDisplay(code, desc);
					_answer = code;
					break;
				case ABID.ReportAdmClaimTOLDesc:
					var claim2 = claim;
					// The description is converted for display first. If that yields an empty
					// string, the code's display form is used instead, with the empty description
					// passed in.
					var display = claim2.TOLDesc;
					var code2 = claim2.TOLCode;
					display = Translator.TOLDescToDisplay(code2, display);
					if (display.Length == 0)
					{
						display = Translator.TOLCodeToDisplay(code2, display);
					}
					_answer = display;
					break;
				case ABID.ReportAdmClaimLossTypeOfLoss:
					_answer = claim.CauseOfLoss;
					break;
				case ABID.ReportAdmOtherCause:
					_answer = claim.OtherCause;
					break;
				case ABID.DT_POLICY_START:
					_answer = claim.PolicyStart;
					break;
				case ABID.DT_POLICY_END:
					_answer = claim.PolicyEnd;
					break;
				case ABID.D_COVERAGE:
					_answer = claim.DateInitCoverage;
					break;
				case ABID.FORM_NUMBER:
					_answer = claim.Forms.FormWithOutDateList();
					break;
				case ABID.ReportAdmClaimLossOfUseCovLimitValuation:
					_answer = coverages.LossOfUseCovLimit;
					break;
				case ABID.ReportAdmClaimLossOfUseClaim:
					_answer = coverages.LossOfUseClaim;
					break;
				case ABID.LossOfUseLimitRCLHeader:
					// This answers the same coverage limit as the LossOfUseCovLimitValuation case
					// above.
					_answer = coverages.LossOfUseCovLimit;
					break;
				case ABID.LOSS_OF_USE_LOSS:
					_answer = coverages.LossOfUseTotal;
					break;
				case ABID.ReportAdmCredMortessMortgageeNames:
					_answer = _estData.Client.Mortgages.GetMortgageeList();
					break;
				case ABID.ReportAdmCredLossPayeeLPayeeNames:
					_answer = _estData.Client.LossPayees.GetLossPayeeList();
					break;
				case ABID.COMMERCIAL:
					_answer = claim.IsCommercialTypePolicy;
					break;
				case ABID.COMMERCIAL_CP:
					_answer = claim.IsCommercialCP();
					break;
				case ABID.RECOVERABLE:
					_answer = prm.DefaultRecoverable;
					break;
				case ABID.ClaimRecapActualCashValueLoss:
					// Several recap totals take an argument, and these calls pass null for it.
					_answer = claim.Total_LossRecapACVLoss(null);
					break;
				case ABID.ClaimRecapAllCovInsuredAmount:
					_answer = claim.Total_LossRecapDeductible(null);
					break;
				case ABID.ClaimRecapAllCovPolicyLimit:
					_answer = claim.Total_LossRecapRCL(null);
					break;
				case ABID.ClaimRecapRecovDeprecLoss:
					_answer = claim.Total_LossRecapRecDeprec();
					break;
				case ABID.ClaimRecapNonRecovDeprecLoss:
					_answer = claim.Total_LossRecapNonRecDeprec();
					break;
				case ABID.ClaimRecapActualCashValueClaim:
					_answer = claim.Total_LossRecapACVClaim();
					break;
				case ABID.ClaimRecapReplacementCostClaim:
					_answer = claim.Total_LossRecapRCClaim();
					break;
				case ABID.ClaimRecapPotSuppClaim:
					_answer = claim.Total_LossRecapPotSuppClaim(null);
					break;
				case ABID.ClaimRecapBettermentClaim:
					_answer = claim.Total_LossRecapBetterment(null);
					break;
				case ABID.ClaimRecapActualCashValueValuation:
					_answer = claim.Total_LossRecapACVValuation();
					break;
				case ABID.ClaimRecapReplacementCostValuation:
					_answer = claim.Total_LossRecapRCVValuation();
					break;
				case ABID.FIRST_STRUCT_ACV_VAL:
					_answer = coverages.GetFirstStructuralACVValuation();
					break;
				case ABID.FIRST_STRUCT_RCV_VAL:
					_answer = coverages.GetFirstStructuralRCVValuation();
					break;
				case ABID.FIRST_STRUCT_LIMIT:
					_answer = _estData.GetFirstStructuralPolicyLimit();
					break;
				case ABID.FirstStructuralPolicyLimitString:
					// When no first structural coverage exists, Error is returned and _answer is
					// left unchanged.
					var first = coverages.GetFirstStructural();
					if (first != null)
					{
						_answer = _estData.GetPolicyLimitString(first);
					}
					else
					{
						return ABStatus.Error;
					}
					break;
				case ABID.FIRST_STRUCT_RCL:
					_answer = coverages.GetFirstStructuralRCL();
					break;
				case ABID.FIRST_STRUCT_VAL_DEPREC:
					_answer = coverages.GetFirstStructuralValuationDeprec();
					break;
				case ABID.FIRST_CONTENTS_ACV_VAL:
					_answer = coverages.GetFirstContentsACVValuation();
					break;
				case ABID.FIRST_CONTENTS_RCV_VAL:
					_answer = coverages.GetFirstContentsRCVValuation();
					break;
				case ABID.FIRST_CONTENTS_LIMIT:
					_answer = _estData.GetFirstContentsPolicyLimit();
					break;
				case ABID.FirstContentsPolicyLimitString:
					// Same rule as the structural case: a missing first contents coverage returns
					// Error.
					var first2 = coverages.GetFirstContents();
					if (first2 != null)
					{
						_answer = _estData.GetPolicyLimitString(first2);
					}
					else
					{
						return ABStatus.Error;
					}
					break;
				case ABID.FIRST_CONTENTS_RCL:
					_answer = coverages.GetFirstContentsRCL();
					break;
				case ABID.FIRST_STRUCT_RESERVE:
					_answer = coverages.GetFirstStructuralReserve();
					break;
				case ABID.FIRST_CONTENTS_RESERVE:
					_answer = coverages.GetFirstContentReserve();
					break;
				case ABID.FIRST_STRUCT_DEDUCT:
					_answer = coverages.GetFirstStructuralDeduct();
					break;
				case ABID.FIRST_CONTENTS_DEDUCT:
					_answer = coverages.GetFirstContentDeduct();
					break;
				case ABID.FirstStructuralLOULimit:
					// Sums the coverages' policy limits together with the loss-of-use limit
					// through Calculate.PolicyLimitSum.
					_answer = Calculate.PolicyLimitSum(coverages.GetPolicyLimits(), coverages.LossOfUseCovLimit);
					break;
				case ABID.TOTAL_DEDUCT:
					_answer = Calculate.DeductibleSum(coverages.GetDeductibles());
					break;
				case ABID.FIRST_STRUCT_TOTAL_DEPREC:
					_answer = coverages.GetFirstStructuralBetterment();
					break;
				case ABID.FIRST_STRUCT_ACV_LOSS:
					_answer = coverages.GetFirstStructuralACV();
					break;
				case ABID.ReportAdmClaim:
					_answer = claim.Total_LossRecapTotalNetClaim();
					break;
				case ABID.COVERAGE_DESC:
					_answer = claim.CoverageNotes;
					break;
				case ABID.TOTAL_SOL_CLAIM:
					_answer = claim.StatementOfLossTotalClaim;
					break;
				case ABID.TOTAL_SOL_LOSS:
					_answer = claim.StatementOfLossTotalLoss;
					break;
				case ABID.TOTAL_SOL_REC_DEPREC:
					_answer = claim.StatementOfLossTotalRecDeprec;
					break;
				case ABID.CASH_SETTLEMENT_VALID_PROVINCE:
					// Answers true when the cash settlement totals do not report a missing
					// province code.
					_answer = !_projAmounts.ReportTots.CashSettlementTotals.MissingProvinceCode;
					break;
				case ABID.ReportAdmClientProductEstimateDataCEDIS:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_CEDIS);
					break;
				case ABID.ReportAdmClientProductEstimateDataCEDIS_UsesMarkup:
					_answer = _useMarginMarkup;
					break;
				case ABID.ReportAdmClientProductEstimateDataCEDIS_MMAvailable:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_MARGIN_MARKUP);
					break;
				case ABID.ReportAdmClaimProductEstimateDataCEDIS_GCAvailable:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_OVERHEAD_POST_TAX);
					break;
				case ABID.ReportAdmClientProductEstimateDataCEDIS_TaxAvailable:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_SALES_TAX);
					break;
				case ABID.ReportAdmClientProductEstimateDataCEDIS_LaborCostModel:
					// Requires both the global labor rates feature and a Regional labor cost model
					// on the estimate parameters.
					_answer = (_estData.Xm8State.IsAvailable(AvailableEnum.GLOBAL_LABOR_RATES) && 
						_estData.Prm.LaborCostModel == LCMChoice.Regional);
					break;
				case ABID.RESET:
					_answer = _estData.ResetActivityUsedByItem();
					break;
				case ABID.ReportAdmClaimFactoredCoverage:
					// Only tests whether the class's factored or unfactored coverage collections
					// are non-empty.
					_answer = FactoredCoverages.Count > 0;
					break;
				case ABID.ReportAdmClaimNonFactoredCoverage:
					_answer = UnfactoredCoverages.Count > 0;
					break;
				case ABID.USER_SIGNATURE:
					// The saved user signature is supplied only when it is set to be used by
					// default; otherwise the answer is null.
					_answer = SignatureDoc.UseByDefault ? SignatureDoc.Signature : null;
					break;
				
				case ABID.ReportAdmClaimCovTOLAlteredSDCP:
					_estData.GetPCADocAsync("SDCP", 
						result => _answer = result);
					break;

				case ABID.ReportAdmClaimOverheadDesc:
					// In margin/markup mode the text depends on IsMargin. Otherwise the GC_
					// variant is chosen when post-tax overhead reporting is available, and the
					// plain overhead text is used when it is not.
					if (_useMarginMarkup)
					{
						_answer = prm.IsMargin ? Res.MARGIN_DESC : Res.MARKUP_DESC;
					}
					else
					{
						_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_OVERHEAD_POST_TAX) ?
							Res.GC_OVERHEAD_DESC : Res.OVERHEAD_DESC;
					}
					break;
				case ABID.ReportAdmClaimOverheadDescAndPct:
					if (_useMarginMarkup)
					{
						// Same choice as above, but the resource also receives the matching
						// percentage: Margin or Markup in margin/markup mode, and Overhead in both
						// overhead variants.
						_answer = prm.IsMargin ? Res.MARGIN_DESC_AND_PCT(prm.Margin) : Res.MARKUP_DESC_AND_PCT(prm.Markup);
					}
					else
					{
						_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_OVERHEAD_POST_TAX) ?
							Res.GC_OVERHEAD_DESC_AND_PCT(prm.Overhead) : Res.OVERHEAD_DESC_AND_PCT(prm.Overhead);
					}
					break;
				case ABID.ReportAdmClaimProfitDesc:
					// The profit text switches between its GC_ and plain forms on the same
					// post-tax overhead feature.
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_OVERHEAD_POST_TAX) ?
						Res.GC_PROFIT_DESC : Res.PROFIT_DESC;
					break;
				case ABID.ReportAdmClaimProfitDescAndPct:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_OVERHEAD_POST_TAX) ?
						Res.GC_PROFIT_DESC_AND_PCT(prm.Profit) : Res.PROFIT_DESC_AND_PCT(prm.Profit);
					break;
				case ABID.ReportAdmClaimCEDISAvailable:
					_answer = _estData.Xm8State.IsAvailable(AvailableEnum.RPT_CEDIS);
					break;
				case ABID.PT_BENEFITS_WITHIN_COVERAGE:
					_answer = info.PTBenefitsWithinCoverage;
					break;
				case ABID.ROOF_DAMAGE:
					// The roof damage enum is cast to int, like the other enum answers.
					_answer = (int)claim.RoofDamageType;
					break;

				// An unrecognized question returns NotFound without touching _answer, so the
				// caller can try another source.
				default: return ABStatus.NotFound;
			}

			return ABStatus.OK;
		}
    }
}
