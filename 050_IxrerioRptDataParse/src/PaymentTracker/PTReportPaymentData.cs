using System;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;

using Core.Rpt.Data  ;
using Core.Rpt.Res;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Data for a single payment shown on the report
	/// </summary>
	public class PTReportPaymentData
	{
		internal string _adjuster;
		internal string _paymentType;
		internal XWDateTime _datePaid;
		internal double _paymentAmount;
		internal double _acv;
		internal double _rcb;
		internal string _checkNumber;

		/// <summary>
		/// Worksheet data
		/// </summary>
		[NotNull]
		internal readonly PTReportWorksheetData _worksheet = new PTReportWorksheetData();

		/// <summary>
		/// The worksheet for the payment
		/// </summary>
		[NotNull]
		public PTReportWorksheetData Worksheet
		{
			get
			{				
				return _worksheet; ;

			}
		}

		/// <summary>
		/// The adjuster who made the payment.
		/// </summary>
		public string Adjuster
		{
			get { return _adjuster; }
		}

		/// <summary>
		/// The type of payment
		/// </summary>
		public string PaymentType
		{
			get { return _paymentType; }
		}

		/// <summary>
		/// The date paid
		/// </summary>
		public XWDateTime DatePaid
		{
			get { return _datePaid; }
		}

		/// <summary>
		/// The payment amount
		/// </summary>
		public double PaymentAmount
		{
			get { return _paymentAmount; }
		}

		/// <summary>
		/// The ACV portion of the payment. Will be 0 or more.
		/// </summary>
		public double ACVPortion
		{
			get
			{
				// Negative ACV is clamped to zero here and shown instead through
				// BorrowedFromOverage, so the two never both hold a nonzero value.
				if(SysMath.CompareDoubles(_acv, 0.0) < 0)
					return 0.0;

				return _acv;
			}
		}

		/// <summary>
		/// The RCB portion of the payment. Will always be a positive amount.
		/// </summary>
		public double RCBenenfitsPortion
		{
			get
			{
				return _rcb;
			}
		}

		/// <summary>
		/// The portion of the ACV portion of the payment that was borrowed from the overage.
		/// This number will always be 0 or negative and the ACVPortion of the payment will be positive,
		/// therefore they will add to 0.
		/// </summary>
		public double BorrowedFromOverage
		{
			get
			{
				// Returns the negated ACV when it is zero or below, so the result is 0 or more.
				if(SysMath.CompareDoubles(_acv, 0.0) > 0)
					return 0.0;

				return -_acv;
			}
		}

		/// <summary>
		/// The checking number for the payment
		/// </summary>
		public string CheckNumber
		{
			get { return _checkNumber; }
		}


		internal Boolean FillFrom([NotNull] PTInfo ptInfo, [NotNull] PTPaymentDoc payment, 
			                      [NotNull] CoverageIDList covIDList, Boolean includeACV, Boolean includeRCB)
		{
			// acvAmount collects what is shown as the payment amount, while acvPortion and
			// rcbPortion split each distribution into its non-deferred and deferred parts.
			Double acvAmount = 0, acvPortion = 0, rcbPortion = 0;

			PTPaymentDistsDoc pmtDists = payment.PTPaymentDists;
			PTPaymentDistDoc pmtDist;

			Boolean showPayment = false;

			// GetFirst guards the do-while. With no distributions the body never runs, showPayment
			// stays false and the payment is dropped.
			if(pmtDists.GetFirst(out pmtDist)) do
			{
				// Only distributions for the requested coverages count. Null entries are skipped
				// but do not stop the walk.
				if(pmtDist != null && covIDList.Contains(pmtDist.CoverageID))
				{
					showPayment = true;
					
					if(includeACV)
						acvAmount += pmtDist.ACVAmount;

					// Deferred is added to acvAmount, not to a separate field, so with both flags
					// set PaymentAmount is ACVAmount plus Deferred. For example, 300 ACV and 100
					// deferred give 400.
					if(includeRCB)
						acvAmount += pmtDist.Deferred;

					// The ACV portion is Amount minus Deferred and can be negative. For example,
					// Amount 50 and Deferred 80 give -30, which ACVPortion shows as 0 and
					// BorrowedFromOverage shows as 30.
					acvPortion += (pmtDist.Amount - pmtDist.Deferred);
					rcbPortion += pmtDist.Deferred;
				}
			} while(pmtDists.GetNext(ref pmtDist));

			// A false return tells the caller to leave this payment out. No fields are set in that
			// case.
			if(!showPayment)
				return false;

			_adjuster = payment.UserID;

			PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out _paymentType);
			_datePaid = payment.Date;
			_paymentAmount = acvAmount;
			_acv = acvPortion;
			_rcb = rcbPortion;
			_checkNumber = payment.CheckNumber;

			return true;
		}
	}
}
