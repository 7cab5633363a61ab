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
	/// Encapsulated data for the Payment Tracker Report.
	/// </summary>
	public class PTReportData
	{
		/// <summary>
		/// The project data
		/// </summary>
		[NotNull]
		internal readonly PTReportProjectData _project = new PTReportProjectData();

		/// <summary>
		/// The worksheet data
		/// </summary>
		[NotNull]
		internal readonly PTReportWorksheetData _worksheet = new PTReportWorksheetData();

		/// <summary>
		/// Not readonly and never assigned in this class, so PaymentList stays null until internal
		/// code sets it. Check it for null before reading Count.
		/// </summary>
		internal PTReportPaymentListData _payments;

		/// <summary>
		/// The summary amounts
		/// </summary>
		[NotNull]
		internal readonly PTReportSummaryAmounts _summaryAmounts = new PTReportSummaryAmounts();

		/// <summary>
		/// Tells if we should show lines on the report
		/// </summary>
		public Boolean? ShowLines { get; set; }

		/// <summary>
		/// Access the project data
		/// </summary>
		public PTReportProjectData Project
		{
			// Returns the same instance every time, so callers that change its fields change the
			// report data.
			get
			{
				return _project;
			}
		}

		/// <summary>
		/// Access the worksheet data.
		/// </summary>
		[NotNull]
		public PTReportWorksheetData Worksheet
		{
			get
			{
				return _worksheet;
			}
		}

		/// <summary>
		/// Access the payments list
		/// </summary>
		public PTReportPaymentListData PaymentList
		{
			// May return null, unlike Project, Worksheet and SummaryAmounts, which are created
			// with the object.
			get
			{
				return _payments;
			}
		}

		/// <summary>
		/// Access the summary amounts
		/// </summary>
		public PTReportSummaryAmounts SummaryAmounts
		{
			get
			{
				return _summaryAmounts;
			}
		}
	}
}
