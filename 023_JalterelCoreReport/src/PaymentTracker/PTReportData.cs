/*
 * Gathers everything a payment tracker report prints: project header details, one worksheet, a
 * list of payments and the summary amounts. The project, worksheet and summary objects are created
 * with the report and cannot be replaced, so fillers write into them through their internal
 * fields. The payment list field has no initializer, so PaymentList returns null until internal
 * code assigns _payments.
 */
using System;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportData
	{
		//--------------------------------------------------

		public Boolean? ShowLines { get; set; }

		//--------------------------------------------------
		// Project Data
		public PTReportProjectData Project { get { return _project; } }

		internal readonly PTReportProjectData _project = new PTReportProjectData();

		//--------------------------------------------------
		// Worksheet
		public PTReportWorksheetData Worksheet { get { return _worksheet; } }

		internal readonly PTReportWorksheetData _worksheet = new PTReportWorksheetData();

		//--------------------------------------------------
		// Payment List

		public PTReportPaymentListData PaymentList { get { return _payments; } }

		internal PTReportPaymentListData _payments;


		//--------------------------------------------------
		// Payment Info Data
		public PTReportSummaryAmounts SummaryAmounts { get { return _summaryAmounts; } }

		internal readonly PTReportSummaryAmounts _summaryAmounts = new PTReportSummaryAmounts();

		//--------------------------------------------------
	}

	//======================================================

}
