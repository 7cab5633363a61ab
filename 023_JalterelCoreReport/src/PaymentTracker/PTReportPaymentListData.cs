/*
 * Wraps the list of report payments with a count and an indexer, and lets the filler pass every
 * payment's worksheet column flags together to a single union call.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportPaymentListData
	{
		//------------------------------------------------------

		public int Count { get { return _list.Count; } }

		public PTReportPaymentData this[int n]
		{
			get { return _list[n]; }
		}

		//------------------------------------------------------

		internal readonly List<PTReportPaymentData> _list = new List<PTReportPaymentData>();

		//------------------------------------------------------

		internal void UnionPaymentColumns()
		{
			var count = _list.Count;
			if (count < 2)
				return; //nothing to do 

			var showCols = new PTReportWorksheetShowColumns[count];
			for(var n=0;n< count;n++)
			{
				var paymentInfo = this[n];
				if (paymentInfo != null)
				{ 
					showCols[n] = paymentInfo.Worksheet.ShowColumns;
				}
			}
			PTReportWorksheetShowColumns.Union(showCols);
		}
	}

	//======================================================

}
