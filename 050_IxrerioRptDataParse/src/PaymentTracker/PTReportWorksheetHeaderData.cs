using System;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;


using Core.Rpt.Data  ;
using Core.Rpt.Res;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Worksheet header data for Payment Tracker reports
	/// </summary>
	public class PTReportWorksheetHeaderData
	{
		internal string _desc;

		/// <summary>
		/// Not readonly, so the subtotal object can be replaced by internal code.
		/// </summary>
		[NotNull]
		internal PTReportWorksheetLineAmounts _amounts = new PTReportWorksheetLineAmounts();

		[NotNull]
		internal readonly List<PTReportWorksheetItemData> _items = new List<PTReportWorksheetItemData>();

		/// <summary>
		/// The description for the header
		/// </summary>
		public String Description
		{
			get { return _desc; }
		}

		/// <summary>
		/// The line amounts for the total of the header
		/// </summary>
		[NotNull]
		public PTReportWorksheetLineAmounts SubtotalAmounts
		{
			get { return _amounts; }
		}

		/// <summary>
		/// The item count for this header
		/// </summary>
		public Int32 ItemCount
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// The items, zero based.
		/// </summary>
		public PTReportWorksheetItemData this[int n]
		{
			// Index from 0 to ItemCount minus 1. Anything outside that range throws.
			get { return _items[n]; }
		}
	}
}
