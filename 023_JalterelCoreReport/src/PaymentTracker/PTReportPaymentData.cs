/*
 * Holds one payment as printed on the report. FillFrom builds it from only the distributions whose
 * coverage is in the requested list, and until FillFrom succeeds every property reads default
 * values.
 */
using System;

using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportPaymentData
	{
		public String Note { get { return _note; } }
		private String _note;

		public PTReportWorksheetData Worksheet { get { return _worksheet; } }

		public String Adjuster { get { return _adjuster; } }

		public String PaymentType { get { return _paymentType; } }

		public DateTime DatePaid { get { return _datePaid; } }

		public Double PaymentAmount { get { return _paymentAmount; } }

		/// <summary>
		/// Negative ACV reads as zero here and shows up in BorrowedFromOverage instead: an _acv of
		/// -25 gives 0 here and 25 there, while 40 gives 40 here and 0 there.
		/// </summary>
		public Double ACVPortion
		{
			get
			{
				if (SysMath.CompareDoubles(_acv, 0) < 0)
					return 0;

				return _acv;
			}
		}

		public Double RCBenenfitsPortion { get { return _rcb; } }

		public Double BorrowedFromOverage
		{
			get
			{
				if (SysMath.CompareDoubles(_acv, 0) > 0)
					return 0;

				return -_acv;
			}
		}

        public String CheckNumber { get { return _checkNumber; } }

		internal readonly PTReportWorksheetData _worksheet = new PTReportWorksheetData();

		internal String _adjuster;
		internal String _paymentType;
		internal DateTime _datePaid;
		internal Double _paymentAmount;
		internal Double _acv;
		internal Double _rcb;
        internal String _checkNumber;

		//------------------------------------------------------

		internal bool FillFrom(PTInfo ptInfo, IPTPaymentDoc payment, CoverageIDList covIDList, Boolean includeACV, Boolean includeRCB)
		{
			var paymentAmount = 0.0;
			var acv = 0.0;
			var rcb = 0.0;
            var isFromCovIDs = false;
			foreach(var dist in payment.PTPaymentDists.Items)
			{
				if (dist == null || !covIDList.Contains(dist.CoverageID))
					continue;

                isFromCovIDs = true;
				if(includeACV)
				{
					paymentAmount += dist.GetACVAmount();
				}
				if(includeRCB)
				{
					paymentAmount += dist.Deferred;
				}

				acv += dist.Amount - dist.Deferred;
				rcb += dist.Deferred;
			}

            if (!isFromCovIDs)
				return false;

			_adjuster = payment.UserID;
			// Fills _paymentType through the out parameter.
			PTInfo.GetPaymentFlags(ptInfo, covIDList, payment, out _paymentType);
			_datePaid = payment.Date;
			_paymentAmount = paymentAmount;
			_acv = acv;
			_rcb = rcb;
            _note = payment.Note;
            _checkNumber = payment.CheckNumber;
			return true;
		}
	}

	//======================================================

}
