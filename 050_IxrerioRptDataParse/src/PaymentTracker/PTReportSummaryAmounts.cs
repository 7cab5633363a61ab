using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Core.Rpt.Data  ;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Summary amounts display for the Payment Tracker Report.
	/// </summary>
	public class PTReportSummaryAmounts
	{
		internal int _supplementNum;
		internal double _estimateAmount;
		internal double _BSC;
		internal double _addons;
		internal double _taxes;
		internal double _replacementCost;
		internal double _permitsAndFees;
		internal double _recDeprec;
		internal double _nonRecDeprec;
		internal double _ACV;
		internal double _deductible;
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

		/// <summary>
		/// The supplement this report is displaying
		/// </summary>
		public int SupplementNum
		{
			get { return _supplementNum; }
		}

		/// <summary>
		/// The original Jalterel estimate amount
		/// </summary>
		public double EstimateAmount
		{
			get { return _estimateAmount; }
		}

		/// <summary>
		/// Set to true to show the original Jalterel estimate amount
		/// </summary>
		public Boolean ShowEstimateAmount
		{
			// The estimate amount shows only when at least one of its parts, BSC, addons or taxes,
			// is nonzero, whatever its own value.
			get { return ShowBSC || ShowAddons || ShowTaxes; }
		}

		/// <summary>
		/// This indicates the Jalterel estimate amount excluding the added amounts including Addon (O&P) and Tax.
		/// </summary>
		public double BSC
		{
			get { return _BSC; }
		}

		/// <summary>
		/// 'True' will show the BSC amount.  Show BSC only if BSC <> '0'.
		/// </summary>
		public Boolean ShowBSC
		{
			get
			{
				return SysMath.CompareDoubles(_BSC, 0) != 0;
			}
		}
		
		/// <summary>
		/// This shows the addon (O & P) amount from the Jalterel estimate.
		/// </summary>
		public double Addons
		{
			get { return _addons; }
		}

		/// <summary>
		/// 'True' will show the Addons amount.  Show the Addons amount only if there is an Addons amount <> '0'.
		/// </summary>
		public Boolean ShowAddons
		{
			get
			{
				return SysMath.CompareDoubles(_addons, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the tax amount from the Jalterel estimate.
		/// </summary>
		public double Taxes
		{
			get { return _taxes; }
		}

		/// <summary>
		/// 'True' will show the Taxes amount. Show the Taxes amount only if there is a  Taxes amount <> '0'.
		/// </summary>
		public Boolean ShowTaxes
		{
			get
			{
				return SysMath.CompareDoubles(_taxes, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the replacement cost from the Jalterel estimate.
		/// </summary>
		public double ReplacementCost
		{
			get { return _replacementCost; }
		}

		/// <summary>
		/// This shows any permit and fees that are entered under Permits.
		/// </summary>
		public double PermitsAndFees
		{
			get { return _permitsAndFees; }
		}

		/// <summary>
		/// 'True' will show the PermitAndFees amount
		/// </summary>
		public Boolean ShowPermitsAndFees
		{
			get
			{
				return SysMath.CompareDoubles(_permitsAndFees, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the recoverable depreciation from the Jalterel estimate.
		/// </summary>
		public double RecDeprec
		{
			get { return _recDeprec; }
		}

		/// <summary>
		/// 'True' will show the RecDeprec amount.
		/// </summary>
		public Boolean ShowRecDeprec
		{
			get
			{
				return SysMath.CompareDoubles(_recDeprec, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the non-recoverable depreciation from the Jalterel estimate.
		/// </summary>
		public double NonRecDeprec
		{
			get { return _nonRecDeprec; }
		}

		/// <summary>
		/// 'True' will show the NonRecDeprec account.
		/// </summary>
		public Boolean ShowNonRecDeprec
		{
			get
			{
				return SysMath.CompareDoubles(_nonRecDeprec, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the ACV from the Jalterel estimate.
		/// </summary>
		public double ACV
		{
			get { return _ACV; }
		}

		/// <summary>
		/// 'True' will show the ACV total amount from the Xact estimate.
		/// </summary>
		public Boolean ShowACV
		{
			// ACV shows only when some depreciation is nonzero, because otherwise it equals the
			// replacement cost.
			get
			{
				return ShowRecDeprec || ShowNonRecDeprec;
			}
		}

		/// <summary>
		/// This shows the ACV - Deductible amount from the Jalterel estimate.
		/// </summary>
		public double Deductible
		{
			get { return _deductible; }
		}

		/// <summary>
		/// 'True' will show the Deductible amount.
		/// </summary>
		public Boolean ShowDeductible
		{
			get
			{
				return SysMath.CompareDoubles(_deductible, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the total amount of salvage. It is the sum of the Salvage Retained by Insured column on the Payment Tracker worksheet.
		/// </summary>
		public double SalvageRetainedByInsured
		{
			get { return _salvageRetainedByInsured; }
		}

		/// <summary>
		/// 'True' will show the SalvageRetainedByInsured amount (if not zero).
		/// </summary>
		public Boolean ShowSalvageRetainedByInsured
		{
			get
			{
				return SysMath.CompareDoubles(_salvageRetainedByInsured, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the total of the Settlement Factor column on the Payment Tracker worksheet.
		/// </summary>
		public double SettlementFactor
		{
			get { return _settlementFactor; }
		}

		/// <summary>
		/// 'True' will show the Settlement Factor amount (if not zero).
		/// </summary>
		public Boolean ShowSettlementFactor
		{
			get
			{
				return !SysMath.IsZero(SettlementFactor);
			}
		}

		/// <summary>
		/// This shows the ACV-Deductible-SalesTax+/-User Adjustment amount. The AdjACVSet is the sum of each values from the Adj ACV Set column found on the Payment Tracker worksheet.
		/// </summary>
		public double AdjustedACVSettlement
		{
			get { return _adjustedACVSettlement; }
		}

		/// <summary>
		/// 'True' will show the AdjustedACVSettlement.
		/// </summary>
		public Boolean ShowAdjustedACVSettlement
		{
			get
			{
				// Shown only when one of the adjustments behind it is nonzero.
				return ShowDeductible || ShowSalvageRetainedByInsured || ShowSettlementFactor;
			}
		}

		/// <summary>
		/// This shows the total of all ACV from ALE payments.
		/// </summary>
		public double AdvancedPayments
		{
			get { return _advancedPayments; }
		}

		/// <summary>
		/// This shows the total of all ACV payments that are positive. An adjustement entered as a 'credit' on the payment will reduce this amount by the adjustment amount.  Refunds will not be added in the PaymentMade column amount.
		/// </summary>
		public double ACVPaymentsMade
		{
			get { return _ACVPaymentsMade; }
		}

		/// <summary>
		/// The outstanding portion of the ACV settlement.
		/// </summary>
		public double OutstandingACVSettlement
		{
			get { return _outstandingACVSettlement; }
		}

		/// <summary>
		/// This shows the total RCB eligible amount minus the recoverable depreciation as listed on the Payment Tracker worksheet in the Estimated RC Benefits column.
		/// </summary>
		public double EstimatedTotalRCBenefits
		{
			get { return _estimatedTotalRCBenefits; }
		}

		/// <summary>
		/// This shows the total of all RCB payments that are positive. An adjustement entered as a 'credit' will reduce this number by the adjustment amount.  Refunds will not be added in the PaymentMade column amount.
		/// </summary>
		public double DeferredPaymentsMade
		{
			get { return _deferredPaymentsMade; }
		}

		/// <summary>
		/// This shows the total of estimated deferred replacement cost benefits minus payments made.
		/// </summary>
		public double EstimatedRemainingRCBenefits
		{
			get { return _estimatedRemainingRCBenefits; }
		}

		/// <summary>
		/// This shows the total of all RCB payments pending in the selected payments section minus the negatives. An adjustment entered as a 'credit' on the payment will reduce this amount by the adjustment amount.
		/// </summary>
		public double DeferredPaymentsPending
		{
			get { return _deferredPaymentsPending; }
		}

		/// <summary>
		/// This shows an over payment of ACV and indemnity to the insured.
		/// </summary>
		public double OverPayment
		{
			get { return _overPayment; }
		}

		/// <summary>
		/// 'True' will show the OverPayment.
		/// </summary>
		public Boolean ShowOverPayment
		{
			get
			{
				// When a payment total is shown, the overpayment line is hidden.
				return SysMath.CompareDoubles(_overPayment, 0) != 0 && !ShowPaymentTotal;
			}
		}

		/// <summary>
		/// This shows the ACV ITV total amount from the Xact estimate.
		/// </summary>
		public double ACVITV
		{
			get { return _acvITV; }
		}

		/// <summary>
		/// 'True' will show the ACV ITV total amount from the Xact estimate.
		/// </summary>
		public Boolean ShowACVITV
		{
			get
			{
				return SysMath.CompareDoubles(_acvITV, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the Replacement Cost ITV total amount from the Xact estimate.
		/// </summary>
		public double RCITV
		{
			get { return _rcITV; }
		}

		/// <summary>
		/// 'True' will show the Replacement Cost ITV total amount from the Xact estimate.
		/// </summary>
		public Boolean ShowRCITV
		{
			get
			{
				return SysMath.CompareDoubles(_rcITV, 0) != 0;
			}
		}

		/// <summary>
		/// This is the over limit amount from the Payment Tracker worksheet.
		/// </summary>
		public double OverLimit
		{
			get { return _overLimits; }
		}

		/// <summary>
		/// 'True' will show the ITEBC/OverLimits amount.
		/// </summary>
		public Boolean ShowOverLimit
		{
			get
			{
				return SysMath.CompareDoubles(_overLimits, 0) != 0;
			}
		}

		/// <summary>
		/// This is the total direct replacements.
		/// </summary>
		public double DirectReplacement
		{
			get { return _directReplacement; }
		}

		/// <summary>
		///' True' will show the DR amount.
		/// </summary>
		public Boolean ShowDirectReplacement
		{
			get
			{
				return !SysMath.IsZero(_directReplacement);
			}
		}

		/// <summary>
		/// This is the over limit RCB from the Payment Tracker worksheet.
		/// </summary>
		public double RCOverLimits
		{
			get { return _rcOverLimits; }
		}

		/// <summary>
		/// This shows the amount of payments you still need to make.
		/// 
		/// The amount shown is derived from the word:
		///    Outstanding ACV Settlement + Deferred Payments Pending = Total Payments Pending.
		///    
		/// The amount displayed by this tag can be equal to or greater than the Estimated ACV
		/// (and RCB) because this value does not take into account recoverable depreciation.
		/// </summary>
		public double TotalPaymentsPending
		{
			get { return _totalPaymentsPending; }
		}

		/// <summary>
		/// 'True' will show the total payments pending amount.
		/// </summary>
		public Boolean ShowTotalPaymentsPending
		{
			get
			{
				// Hidden in the same way as OverPayment whenever ShowPaymentTotal is true.
				return SysMath.CompareDoubles(_totalPaymentsPending, 0) != 0 && !ShowPaymentTotal;
			}
		}

		/// <summary>
		/// This is the ACV of any selected reports.
		/// </summary>
		public double PaymentACV
		{
			get
			{
				// Same clamp as PaymentACV: a negative ACV reads as 0 here and its size appears in
				// PaymentBorrowedFromOverage.
				if(SysMath.CompareDoubles(_paymentACV, 0.0) < 0)
					return 0.0;

				return _paymentACV;
			}
		}

		/// <summary>
		/// 'True' will show the Payment ACV amount.
		/// </summary>
		public Boolean ShowPaymentACV
		{
			get
			{
				// Tests the raw value, so a negative ACV still returns true even though PaymentACV
				// reads 0.
				return SysMath.CompareDoubles(_paymentACV, 0) != 0;
			}
		}
		
		/// <summary>
		/// This is the RCB of any selected reports.
		/// </summary>
		public double PaymentRCB
		{
			get { return _paymentRCB; }
		}

		/// <summary>
		/// 'True' will show the Payment RCB amount.
		/// </summary>
		public Boolean ShowPaymentRCB
		{
			get
			{
				return SysMath.CompareDoubles(_paymentRCB, 0) != 0;
			}
		}

		/// <summary>
		/// This is the portion of PaymentACV borrowed from the overage, if ACV is actually a negative number.
		/// </summary>
		public double PaymentBorrowedFromOverage
		{
			get
			{
				if(SysMath.CompareDoubles(_paymentACV, 0.0) > 0)
					return 0.0;

				return -_paymentACV;
			}
		}

		/// <summary>
		/// 'True' will show the borrowed from overage amount.
		/// </summary>
		public Boolean ShowPaymentBorrowedFromOverage
		{
			get
			{
				return SysMath.CompareDoubles(this.PaymentBorrowedFromOverage, 0) != 0;
			}
		}

		/// <summary>
		/// This shows the total amount of the payment that is made when balancing a report.
		/// This is the total amount that is recorded in the PaymentMade column on the Payment Tracker worksheet.
		/// </summary>
		public double PaymentTotal
		{
			get { return _paymentTotal; }
		}

		/// <summary>
		/// 'True' will show the PaymentTotal amount.
		/// </summary>
		public Boolean ShowPaymentTotal
		{
			get
			{
				return SysMath.CompareDoubles(_paymentTotal, 0) != 0;
			}
		}

		/// <summary>
		/// Will not display payment totals that have an adjustment equal to zero.
		/// Totals are checked for ACV and RCB (0.0).
		/// </summary>
		public Boolean IsFromPayment
		{
			get
			{
				// True when the current payment has a nonzero ACV or RCB part. Both stay 0 when no
				// payment is given.
				if(SysMath.CompareDoubles(_paymentACV, 0.0) != 0 || SysMath.CompareDoubles(_paymentRCB, 0.0) != 0)
					return true;

				return false;
			}
		}

		/// <summary>
		/// The diffs object (used to link with the Payment Diffs report
		/// </summary>
		public PTDiffs Diffs
		{
			get { return _diffs; }
		}

		/// <summary>
		/// The value for additions (used to link with the Payment Diffs report)
		/// </summary>
		public double Additions
		{
			get { return _additions; }
		}

		/// <summary>
		/// The value for deletions (used to link with the Payment Diffs report)
		/// </summary>
		public double Deletions
		{
			get { return _deletions; }
		}

		/// <summary>
		/// The value for Loss of use payments
		/// </summary>
		public double LossOfUsePayments
		{
			get { return _lossOfUsePayments; }
		}

		/// <summary>
		/// The value for non Loss of use payments
		/// </summary>
		public double NonLossOfUsePayments
		{
			get { return _nonLossOfUsePayments; }
		}

		/// <summary>
		/// The value of total salvage
		/// </summary>
		public double TotalSalvage
		{
			get { return _totalSalvage; }
		}

		/// <summary>
		/// The total amount of indemnity costs
		/// </summary>
		public double TotalIndemnity
		{
			get { return _totalIndemnity; }
		}

		/// <summary>
		/// The total amount of RCB Overpayment
		/// </summary>
		public double RCBOverpayment
		{
			get { return _rcbOverpayment; }
		}
		
		internal void FillFromPaymentTracker([NotNull] PaymentTrackerDoc pt, [NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, [CanBeNull] PTPaymentDoc payment, [NotNull] WorksheetAmounts wsAmounts)
		{
			// Stays 0 when payment is null, so ACV paid is not reduced and the payment fields stay
			// 0.
			var acvPaymentAmount = 0.0;

			if(payment != null)
				acvPaymentAmount = payment.ACVAmount;

			_supplementNum = pt.SupplementNum;
			_estimateAmount = wsAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, covIDList);
			_BSC = wsAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, covIDList);
			_addons = wsAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, covIDList);
			_taxes = wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, covIDList);
			_replacementCost = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDList);
			_permitsAndFees = pt.GetPermitsAndFees(ptInfo.EstData, covIDList);
			_recDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList);
			_nonRecDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList);
			_ACV = wsAmounts.GetACVTotal(covIDList);
			_acvITV = pt.GetACVITV(ptInfo.EstData, covIDList);
			_deductible = pt.GetDeduct(covIDList);
			_overLimits = pt.GetOverLimits(ptInfo.EstData, covIDList);
			_salvageRetainedByInsured = wsAmounts.GetSalvageInsured(covIDList);
			_settlementFactor = pt.GetSettlementFactor(covIDList);
			_adjustedACVSettlement = wsAmounts.GetAdjACVSet(covIDList);
			_directReplacement = wsAmounts.GetDirectReplacement(covIDList);
			_advancedPayments = wsAmounts.GetAdvancesPaid(covIDList);
			// The current payment's ACV is taken out of ACV paid so it is not counted twice with
			// PaymentACV. For example, 1000 paid including 250 from this payment gives 750.00.
			_ACVPaymentsMade = SysMath.Round(wsAmounts.GetACVPaid(covIDList) - acvPaymentAmount, 2);

			// The flag chooses between the reduced and the total RCB paid on deleted items for
			// this supplement.
			_rcbOverpayment = ptInfo.EstData.IsDefect50982FlagSet() ? 
				wsAmounts.GetReducedRCBPaidOfDeletedItems(covIDList, _supplementNum) :
				wsAmounts.GetTotalRCBPaidOfDeletedItems(covIDList, _supplementNum);

			// Sums OutstandingACV over the requested coverages from the coverage list, not from a
			// worksheet data piece.
			_outstandingACVSettlement = GetOutstandingAcvSettlement(wsAmounts, covIDList);
			_estimatedTotalRCBenefits = wsAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList);
			_rcITV = pt.GetRCITV(ptInfo.EstData, covIDList);
			_rcOverLimits = pt.GetRCOverLimits(ptInfo.EstData, covIDList);
			_deferredPaymentsMade = wsAmounts.GetRCPaid(covIDList);
			_deferredPaymentsPending = GetRcBenefitsPending(wsAmounts, covIDList);
			_estimatedRemainingRCBenefits = wsAmounts.GetRCBEstRem(covIDList);
			_diffs = PTInfo.GetListOfDifferences(pt, ptInfo, covIDList, false, false, false, false);
			// Passing false asks only for ACV additions and deletions. Both values are written
			// through ref into the fields.
			_diffs.GetACVAdditionsAndDeletions(out _additions, out _deletions, false); // Reports only care about ACV additions and deletions
			_totalPaymentsPending = wsAmounts.GetTotalPaymentPending(covIDList);
			_lossOfUsePayments = wsAmounts.GetTotLOUPaid(covIDList);
			_nonLossOfUsePayments = wsAmounts.GetTotNonLOUPaid(covIDList);
			_totalIndemnity = wsAmounts.GetTotalIndemnityCosts(covIDList);
			_overPayment = wsAmounts.GetOverpayment(covIDList);

			// Without a payment the payment fields keep their earlier values, which are 0 on a
			// fresh object.
			if(payment != null)
			{
				_paymentACV = acvPaymentAmount;
				_paymentRCB = payment.RCDeferredAmount;
				_paymentTotal = payment.Amount;
			}

			// Total salvage is always set to 0 here.
			_totalSalvage = 0.0;
		}

		private static double GetOutstandingAcvSettlement([NotNull] WorksheetAmounts wsAmounts, [NotNull] IEnumerable<int> covIDs)
		{
			var covList = wsAmounts.GetCoverageList();

			if(covList != null)
			{
				// Coverage IDs missing from the list are skipped. A null coverage list, or no IDs,
				// gives 0.
				return covIDs
					.Select(covList.GetFromCoverageID).Where(ptCovInfo => ptCovInfo != null)
					.Sum(ptCovInfo => ptCovInfo.OutstandingACV);
			}

			return 0;
		}

		private static double GetRcBenefitsPending([NotNull] WorksheetAmounts wsAmounts, [NotNull] IEnumerable<int> covIDs)
		{
			var covList = wsAmounts.GetCoverageList();

			if(covList != null)
			{
				// Same rules as GetOutstandingAcvSettlement, but sums OutstandingDeferred.
				return covIDs
					.Select(covList.GetFromCoverageID).Where(ptCovInfo => ptCovInfo != null)
					.Sum(ptCovInfo => ptCovInfo.OutstandingDeferred);
			}

			return 0;
		}

	}
}
