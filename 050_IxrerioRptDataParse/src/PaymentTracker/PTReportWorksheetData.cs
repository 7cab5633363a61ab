using System;
using System.Collections.Generic;
using System.Linq;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Worksheet data for the Payment Tracker Report.
	/// </summary>
	public class PTReportWorksheetData
	{
		/// <summary>
		/// Not readonly, so internal code can swap in a different amounts object. TotalAmounts
		/// returns whichever one is current.
		/// </summary>
		[NotNull]
		internal PTReportWorksheetLineAmounts _amounts = new PTReportWorksheetLineAmounts();

		[NotNull]
		internal readonly List<PTReportWorksheetHeaderData> _headers = new List<PTReportWorksheetHeaderData>();

		/// <summary>
		/// Each payment's instance is passed to PTReportWorksheetShowColumns.Union when the payment
		/// list is merged.
		/// </summary>
		[NotNull]
		internal readonly PTReportWorksheetShowColumns _showColumns = new PTReportWorksheetShowColumns();
		
		/// <summary>
		/// Keyed by coverage ID. A duplicate key added with Add throws.
		/// </summary>
		[NotNull]
		internal readonly Dictionary<Int32, PTReportWorksheetCoverageData> _coverages = new Dictionary<Int32, PTReportWorksheetCoverageData>();

		/// <summary>
		/// The amounts for the total of all visible items
		/// </summary>
		[NotNull]
		public PTReportWorksheetLineAmounts TotalAmounts
		{
			get { return _amounts; }
		}

		/// <summary>
		/// The count of worksheet headers
		/// </summary>
		public Int32 HeaderCount
		{
			get { return _headers.Count; }
		}

		/// <summary>
		/// A header from the worksheet with index zero based.
		/// </summary>
		public PTReportWorksheetHeaderData this[int n]
		{
			// Index from 0 to HeaderCount minus 1. Anything outside that range throws.
			get { return _headers[n]; }
		}

		/// <summary>
		/// Defines what columns to show for this worksheet.
		/// </summary>
		[NotNull]
		public PTReportWorksheetShowColumns ShowColumns
		{
			get { return _showColumns; }
		}

		/// <summary>
		/// The coverage items for the project.  NOTE:  only the coverages with items in the worksheet will be included
		/// </summary>
		[NotNull]
		public Dictionary<int, PTReportWorksheetCoverageData> Coverages
		{
			get
			{
				return _coverages;
			}
		}

	}
}
