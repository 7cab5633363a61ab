/*
 * Holds one report worksheet: total line amounts, an ordered list of headers each with its items,
 * column visibility flags, and coverages keyed by ID. Internal fillers populate the collections
 * through their fields. The public side reads headers by index and finds override items with
 * NextOverrideItem.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportWorksheetData
	{
		//--------------------------------------------------

		public PTReportWorksheetLineAmounts TotalAmounts { get { return _amounts; } }

		//--------------------------------------------------

		public Int32 HeaderCount { get { return _headers.Count; } }

		public PTReportWorksheetHeaderData this[int n]
		{
			get { return _headers[n]; }
		}

		//--------------------------------------------------

		public PTReportWorksheetShowColumns ShowColumns { get { return _showColumns; } }

		//--------------------------------------------------

		public Dictionary<int, PTReportWorksheetCoverageData> Coverages { get { return _coverages; } }

		/// <summary>
		/// Works as a lazy iterator that walks headers and their items in order each time it is
		/// enumerated, so it sees whatever the lists hold at that moment. It skips notes and yields
		/// items flagged for excess RC payment or for overridden deferred amounts.
		/// </summary>
		public IEnumerable<PTReportWorksheetItemData> NextOverrideItem()
		{
			for (var x = 0; x < HeaderCount; x++)
			{
				var header = this[x];

				for (var y = 0; y < header.ItemCount; y++)
				{
					var itemData = header[y];
					if(itemData.IsNote)
						continue;

					if (itemData.Amounts.ExcessRCPayment || itemData.OverrideDeferred)
						yield return itemData;
				}
			}
		}

		//--------------------------------------------------

		internal PTReportWorksheetLineAmounts _amounts = new PTReportWorksheetLineAmounts();
		internal readonly List<PTReportWorksheetHeaderData> _headers = new List<PTReportWorksheetHeaderData>();
		internal readonly PTReportWorksheetShowColumns _showColumns = new PTReportWorksheetShowColumns();
		internal readonly Dictionary<int, PTReportWorksheetCoverageData> _coverages = new Dictionary<int, PTReportWorksheetCoverageData>();
	}

	//======================================================

}
