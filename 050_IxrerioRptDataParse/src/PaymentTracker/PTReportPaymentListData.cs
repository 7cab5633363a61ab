using System;
using System.Collections.Generic;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;

using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// A list of <see cref="PTReportPaymentData"/> objects
	/// </summary>
	public class PTReportPaymentListData
	{
		/// <summary>
		/// The list
		/// </summary>
		[NotNull]
		internal readonly List<PTReportPaymentData> _list = new List<PTReportPaymentData>();

		/// <summary>
		/// The count of payments
		/// </summary>
		public Int32 Count
		{
			get
			{
				return _list.Count;
			}
		}

		/// <summary>
		/// The payment at index n (zero based).
		/// </summary>
		public PTReportPaymentData this[int n]
		{
			get
			{
				return _list[n];
			}
		}

		internal void UnionPaymentColumns()
		{
			Int32 snCount = _list.Count;

			// With fewer than two payments there is nothing to merge.
			if(snCount < 2)
				return;

			// Null payments leave a null slot in the array, so Union receives the array with those
			// gaps.
			PTReportWorksheetShowColumns[] array = new PTReportWorksheetShowColumns[snCount];

			for(Int32 n = 0; n < snCount; ++n)
			{
				PTReportPaymentData pmtData = this[n];

				if(pmtData != null)
					array[n] = pmtData.Worksheet.ShowColumns;
			}

			// Union is given only the per-payment ShowColumns objects, so any shared column set
			// comes through those objects and not through a return value.
			PTReportWorksheetShowColumns.Union(array);
		}
	}
}
