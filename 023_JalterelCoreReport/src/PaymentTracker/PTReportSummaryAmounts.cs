/*
 * Collects the summary totals of a payment tracker report for a set of coverages. Most of them
 * come from worksheet amounts and the rest from the tracker document and the estimate.
 * FillFromPaymentTracker writes every field in one pass, and the public properties then only read
 * them back. Each amount has a companion Show flag that is true when the amount is not zero by
 * SysMath.CompareDoubles, and some flags combine others so a subtotal line appears only when a
 * line feeding it does. When a single payment is passed, its ACV, RC and total amounts are kept as
 * well and change which lines show.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportSummaryAmounts
	{
		public Int32 SupplementNum { get { return _supplementNum; } }

		public Double EstimateAmount { get { return _estimateAmount; } }
		/// <summary>
		/// The estimate amount line shows when any of BSC, addons or taxes is non-zero; the base
		/// amount itself is not tested.
		/// </summary>
		public Boolean ShowEstimateAmount { get { return ShowBSC || ShowAddons || ShowTaxes; } }

		public Double BSC { get { return _BSC; } }
		public Boolean ShowBSC { get { return SysMath.CompareDoubles(_BSC, 0) != 0; } }

		public Double Addons { get { return _addons; } }
		public Boolean ShowAddons { get { return SysMath.CompareDoubles(_addons, 0) != 0; } }

		public Double Taxes { get { return _taxes; } }
		public Boolean ShowTaxes { get { return SysMath.CompareDoubles(_taxes, 0) != 0; } }

		public Double ReplacementCost { get { return _replacementCost; } }

		public Double PermitsAndFees { get { return _permitsAndFees; } }
		public Boolean ShowPermitsAndFees { get { return SysMath.CompareDoubles(_permitsAndFees, 0) != 0; } }

		public Double RecDeprec { get { return _recDeprec; } }
		public Boolean ShowRecDeprec { get { return SysMath.CompareDoubles(_recDeprec, 0) != 0; } }

		public Double NonRecDeprec { get { return _nonRecDeprec; } }
		public Boolean ShowNonRecDeprec { get { return SysMath.CompareDoubles(_nonRecDeprec, 0) != 0; } }

		public Double ACV { get { return _ACV; } }
		/// <summary>
		/// ACV shows only when recoverable or non-recoverable depreciation is non-zero; its own
		/// value is not tested.
		/// </summary>
		public Boolean ShowACV { get { return ShowRecDeprec || ShowNonRecDeprec; } }

		public Double Deductible { get { return _deductible; } }
		public Boolean ShowDeductible { get { return SysMath.CompareDoubles(_deductible, 0) != 0; } }

		public Double DeductibleCreditApplied { get { return _deductibleCredit; } }

		public Double SalvageRetainedByInsured { get { return _salvageRetainedByInsured; } }
		public Boolean ShowSalvageRetainedByInsured { get { return SysMath.CompareDoubles(_salvageRetainedByInsured, 0) != 0; } }

		public Double SettlementFactor { get { return _settlementFactor; } }
		public Boolean ShowSettlementFactor { get { return !SysMath.IsZero(SettlementFactor); } }

		public Double AdjustedACVSettlement { get { return _adjustedACVSettlement; } }
		/// <summary>
		/// The adjusted settlement line appears only when one of its adjustments is present:
		/// deductible, retained salvage or settlement factor.
		/// </summary>
		public Boolean ShowAdjustedACVSettlement { get { return ShowDeductible || ShowSalvageRetainedByInsured || ShowSettlementFactor; } }

		public Double AdvancedPayments { get { return _advancedPayments; } }

		public Double ACVPaymentsMade { get { return _ACVPaymentsMade; } }

		public Double OutstandingACVSettlement { get { return _outstandingACVSettlement; } }

		public Double EstimatedTotalRCBenefits { get { return _estimatedTotalRCBenefits; } }

		public Double DeferredPaymentsMade { get { return _deferredPaymentsMade; } }

		public Double EstimatedRemainingRCBenefits { get { return _estimatedRemainingRCBenefits; } }

		public Double DeferredPaymentsPending { get { return _deferredPaymentsPending; } }

		public Double OverPayment { get { return _overPayment; } }
		/// <summary>
		/// Overpayment is hidden whenever a single payment's total is non-zero, so a payment report
		/// omits it even when it has a value.
		/// </summary>
		public Boolean ShowOverPayment { get { return SysMath.CompareDoubles(_overPayment, 0) != 0 && !ShowPaymentTotal; } }

		public Double ACVITV { get { return _acvITV; } }
		public Boolean ShowACVITV { get { return SysMath.CompareDoubles(_acvITV, 0) != 0; } }

		public Double RCITV { get { return _rcITV; } }
		public Boolean ShowRCITV { get { return SysMath.CompareDoubles(_rcITV, 0) != 0; } }

		public Double OverLimit { get { return _overLimits; } }
		public Boolean ShowOverLimit { get { return SysMath.CompareDoubles(_overLimits, 0) != 0; } }

		public Double DirectReplacement { get { return _directReplacement; } }
		public Boolean ShowDirectReplacement { get { return !SysMath.IsZero(_directReplacement); } }

		public Double RCOverLimits { get { return _rcOverLimits; } }

		public Double TotalPaymentsPending { get { return _totalPaymentsPending; } }
		public Boolean ShowTotalPaymentsPending
		{
			// This uses the same suppression as ShowOverPayment: a non-zero payment total hides
			// pending payments.
			get { return SysMath.CompareDoubles(_totalPaymentsPending, 0) != 0 && !ShowPaymentTotal; }
		}

		/// <summary>
		/// Clamps a negative payment ACV to zero, and the shortfall reads through
		/// PaymentBorrowedFromOverage. Example: a _paymentACV of -60 gives 0 here and 60 there.
		/// </summary>
		public Double PaymentACV
		{
			get
			{
				if (SysMath.CompareDoubles(_paymentACV, 0) < 0)
					return 0;

				return _paymentACV;
			}
		}

		/// <summary>
		/// Tests the raw field, so a negative payment ACV still shows this line, which then reads
		/// 0.
		/// </summary>
		public Boolean ShowPaymentACV { get { return SysMath.CompareDoubles(_paymentACV, 0) != 0; } }

		public Double PaymentRCB { get { return _paymentRCB; } }
		public Boolean ShowPaymentRCB { get { return SysMath.CompareDoubles(_paymentRCB, 0) != 0; } }

		public Double PaymentBorrowedFromOverage
		{
			get
			{
				if (SysMath.CompareDoubles(_paymentACV, 0) > 0)
					return 0;

				return -_paymentACV;
			}
		}
		/// <summary>
		/// Tests the clamped value, so it is false whenever the payment ACV is positive.
		/// </summary>
		public Boolean ShowPaymentBorrowedFromOverage { get { return SysMath.CompareDoubles(PaymentBorrowedFromOverage, 0) != 0; } }

		public Double PaymentTotal { get { return _paymentTotal; } }
		public Boolean ShowPaymentTotal { get { return SysMath.CompareDoubles(_paymentTotal, 0) != 0; } }

		/// <summary>
		/// True when the summary was filled with a payment carrying a non-zero ACV or RC deferred
		/// amount. A null payment leaves both fields at their prior values, which are zero on a
		/// fresh object.
		/// </summary>
		public Boolean IsFromPayment
		{
			get
			{
				if (SysMath.CompareDoubles(_paymentACV, 0) != 0 || SysMath.CompareDoubles(_paymentRCB, 0) != 0 )
					return true;
				return false;
			}
		}				
		

		
		public PTDiffs Diffs { get { return _diffs; } }
		
		public Double Additions { get { return _additions; } }
		
		public Double Deletions { get { return _deletions; } }
		
		public Double LossOfUsePayments { get { return _lossOfUsePayments; } }
		
		public Double NonLossOfUsePayments { get { return _nonLossOfUsePayments; } }
		
		public Double TotalSalvage { get { return _totalSalvage; } }
		
		public Double TotalIndemnity { get { return _totalIndemnity; } }
		
		public Double RCBOverpayment { get { return _rcbOverpayment; } }
		
		public String DeductibleCreditLabel { get { return _deductibleCreditLabel; } }
		
		public Boolean IsDRAAvailable { get { return _isDRAAvailable; } }
		
		public String DeductibleCreditExplanation { get { return _deductibleCreditExplanation; } }

        /// <summary>
        /// Filled by FillFromPaymentTracker and each read back through a property above;
        /// _paymentACV is read through two clamped views.
        /// </summary>
        internal double _BSC;
        internal double _addons;
        internal double _taxes;
        internal double _replacementCost;
        internal double _permitsAndFees;
        internal double _recDeprec;
        internal double _nonRecDeprec;
        internal double _ACV;
        internal double _deductible;
        internal double _deductibleCredit;
        internal double _salvageRetainedByInsured;
        internal double _settlementFactor;
        internal double _adjustedACVSettlement;
        internal double _advancedPayments;
        internal double _ACVPaymentsMade;
        internal double _outstandingACVSettlement;
        internal double _estimatedTotalRCBenefits;
        internal double _deferredPaymentsMade;
        internal double _estimatedRemainingRCBenefits;
        internal double _deferredPaymentsPending;
        internal double _overPayment;
        internal double _totalPaymentsPending;
        internal double _paymentACV;
        internal double _paymentRCB;
        internal double _paymentTotal;
        internal PTDiffs _diffs;
        internal double _additions;
        internal double _deletions;
        internal double _lossOfUsePayments;
        internal double _nonLossOfUsePayments;
        internal double _totalSalvage;
        internal double _totalIndemnity;
        internal double _rcbOverpayment;
        internal double _acvITV;
        internal double _rcITV;
        internal double _overLimits;
        internal double _rcOverLimits;
        internal double _directReplacement;
        internal string _deductibleCreditLabel;
        internal bool _isDRAAvailable;
        internal string _deductibleCreditExplanation;
        internal int _supplementNum;
        internal double _estimateAmount;

        //------------------------------------------------------

        internal void FillFromPaymentTracker(IPaymentTrackerDoc pt, PTInfo ptInfo, CoverageIDList covIDList, IPTPaymentDoc payment, WorksheetAmounts wsAmounts)
		{
			var paymentAmount = 0.0;
			if(payment != null)
			{ 
				paymentAmount = payment.ACVAmount;
            }

			_supplementNum = pt.SupplementNum;
			_estimateAmount = wsAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, covIDList);
			_BSC = wsAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, covIDList);
			_addons = wsAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, covIDList);
			_taxes = wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, covIDList);
			_replacementCost = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDList);
			_permitsAndFees = pt.GetPermitsAndFees(ptInfo.EstData.Estimate, covIDList);
			_recDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList);
			_nonRecDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList);
			_ACV = wsAmounts.GetACVTotal(covIDList);
			_acvITV = pt.GetACVITV(ptInfo.EstData.Estimate, covIDList);
			_deductible = pt.GetDeduct(covIDList);
			_deductibleCredit = ptInfo.EstData.Estimate.Adm.GetDeductibleCredit();
			_overLimits = pt.GetOverLimits(ptInfo.EstData.Estimate, covIDList);
			_salvageRetainedByInsured = wsAmounts.GetSalvageInsured(covIDList);
			_settlementFactor = pt.GetSettlementFactor(covIDList);
			_adjustedACVSettlement = wsAmounts.GetAdjACVSet(covIDList);
			_directReplacement = wsAmounts.GetDirectReplacement(covIDList);
			_advancedPayments = wsAmounts.GetAdvancesPaid(covIDList);
			// Subtracts the passed payment's ACV amount from the worksheet's ACV paid and rounds
			// to cents. For example, 1500.00 paid with a 400.00 payment gives 1100.00; with no
			// payment nothing is subtracted.
			_ACVPaymentsMade = SysMath.Round((wsAmounts.GetACVPaid(covIDList) - paymentAmount), 2);
			// The defect flag picks the formula. When it is set, the result is the reduced RC paid
			// on deleted items plus the total RC overpayment; otherwise it is the total RC paid on
			// deleted items. Both use the supplement number read above.
			_rcbOverpayment = ptInfo.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.EBRCBTotalDefect)
				? wsAmounts.GetReducedRCBPaidOfDeletedItems(covIDList, _supplementNum) + wsAmounts.GetTotalRCOverpayment(covIDList)
				: wsAmounts.GetTotalRCBPaidOfDeletedItems(covIDList, _supplementNum);
			_outstandingACVSettlement = GetOutstandingAcvSettlement(wsAmounts, covIDList);
			_deductibleCreditLabel = Jalterel.Core.Project.Busi.DeductibleLabel.GetDeductibleCreditLabel(ptInfo.EstData.GetGeneralDataProvider(), false);

			// The first coverage returned by GetList(false) supplies the policy deductible for the
			// explanation and the flag for showing available deductible credit. With no coverage,
			// the deductible is 0 and DRA is unavailable.
			var covForACV = ptInfo.EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
			var deductible = covForACV != null ? covForACV.PolicyDeductible : 0;
			_deductibleCreditExplanation = Jalterel.Core.Project.AnswerBase.DeductibleDiplomat.GetDeductibleCreditExplanation(ptInfo.EstData.GetGeneralDataProvider(), _deductibleCredit, deductible, true);
			_isDRAAvailable = covForACV != null && covForACV.ShowAvailableDeductibleCreditInUI && ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.DeductibleCredit);

			_estimatedTotalRCBenefits = wsAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList);
			_rcITV = pt.GetRCITV(ptInfo.EstData.Estimate, covIDList);
			_rcOverLimits = pt.GetRCOverLimits(ptInfo.EstData.Estimate, covIDList);
			_deferredPaymentsMade = wsAmounts.GetRCPaid(covIDList);
			_deferredPaymentsPending = GetRcBenefitsPending(wsAmounts, covIDList);
			_estimatedRemainingRCBenefits = wsAmounts.GetRCBEstRem(covIDList);
			_diffs = PTInfo.GetListOfDifferences(pt, ptInfo, covIDList, false, false, false, false);
			// Writes straight into _additions and _deletions through out parameters.
			_diffs.GetACVAdditionsAndDeletions(out _additions, out _deletions, true);
			_totalPaymentsPending = wsAmounts.GetTotalPaymentPending(covIDList);
			_lossOfUsePayments = wsAmounts.GetTotLOUPaid(covIDList);
			_nonLossOfUsePayments = wsAmounts.GetTotNonLOUPaid(covIDList);
			_totalIndemnity = wsAmounts.GetTotalIndemnityCosts(covIDList);
			_overPayment = wsAmounts.GetOverpayment(covIDList);

			// Without a payment these three fields keep their prior values, which are zero on a
			// fresh object, so the payment lines and IsFromPayment stay off.
			if (payment != null)
			{
				_paymentACV = paymentAmount;
				_paymentRCB = payment.RCDeferredAmount;
				_paymentTotal = payment.GetAmount();
			}

            // Salvage total is set to zero on every fill.
            _totalSalvage = 0;

			// else skip payment for completion report
		}

		/// <summary>
		/// Sums OutstandingACV over the requested coverage IDs that the worksheet's coverage list
		/// knows, skipping IDs for which it returns null; a missing list gives 0. Example: IDs 1
		/// and 2 with outstanding amounts of 300 and 200 give 500.
		/// </summary>
		private static double GetOutstandingAcvSettlement(WorksheetAmounts wsAmounts, IEnumerable<int> covIDs)
		{
			PTCoverageList coverageList = wsAmounts.GetCoverageList();
			if (coverageList != null)
			{
				return covIDs.Select(coverageList.GetFromCoverageID).Where((ptCovInfo) => ptCovInfo != null).Sum(ptCovInfo => ptCovInfo.OutstandingACV);
			}
		    return 0;
		}

		/// <summary>
		/// Walks the IDs the same way as GetOutstandingAcvSettlement but sums OutstandingDeferred
		/// instead; an empty ID list or no coverage list gives 0.
		/// </summary>
		private static double GetRcBenefitsPending(WorksheetAmounts wsAmounts, IEnumerable<int> covIDs)
		{
			PTCoverageList coverageList = wsAmounts.GetCoverageList();
			if (coverageList != null)
			{
				return covIDs.Select(coverageList.GetFromCoverageID).Where((ptCovInfo) => ptCovInfo != null).Sum(ptCovInfo => ptCovInfo.OutstandingDeferred);
			}
		    return 0;
		}

	}

	//======================================================

}
