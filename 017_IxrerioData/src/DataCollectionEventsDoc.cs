/*
 * Keeps the day groups of a DCOL_EVENTS element sorted by day number, and finds or removes a group
 * by that number, using the same ID text the day group writes for itself.
 */
using Core.Sys;
using System;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)] 
	public class DataCollectionEventsDoc : XactDocContainer<DataCollectionDayEventsDoc>
	{
		public DataCollectionEventsDoc()
			: base(TAG_ID)
		{
		}

		public DataCollectionEventsDoc([NotNull]DataCollectionEventsDoc peer)
			: base(peer)
		{
		}

        protected override XMLTag EleTag { get { return TAG_ID; } }

		/// <summary>
		/// Hides the base Add so groups go in ascending DayOfWeek order. An equal day is not placed
		/// before its match, so it lands after any existing groups with that day and duplicates are
		/// kept. Example: days 1, 3 plus a new 3 give 1, 3, 3.
		/// </summary>
		new public void Add([NotNull] DataCollectionDayEventsDoc dcolDayEventsDoc)
		{
			// keep the list in numerical order
			DataCollectionDayEventsDoc tempEventsDoc = new DataCollectionDayEventsDoc();
			if (GetFirstChild(tempEventsDoc))
			{
				do
				{
					int cmp = dcolDayEventsDoc.DayOfWeek - tempEventsDoc.DayOfWeek;
					if (cmp < 0)
					{
						AddChildBefore(tempEventsDoc, dcolDayEventsDoc);
						return;
					}
				} while (GetNextChild(tempEventsDoc, tempEventsDoc));
			}
			AppendChild(dcolDayEventsDoc);
		}

		/// <summary>
		/// A day with no matching group is ignored.
		/// </summary>
		public void Remove(int dayOfWeek)
		{
			DataCollectionDayEventsDoc doc;
			if (GetFromID(dayOfWeek, out doc))
			{
				Remove(doc);
			}
		}

		/// <summary>
		/// Rebuilds the ID text from IDPrefix and the number, so day 2 is looked up as "DCOL_D2".
		/// doc is always a new object here.
		/// </summary>
		new public bool GetFromID(int dayOfWeek, out DataCollectionDayEventsDoc doc)
		{
			string ID = DataCollectionDayEventsDoc.IDPrefix + dayOfWeek;
			doc = new DataCollectionDayEventsDoc();
			return GetDocFromID(ID, doc);
		}

        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DCOL_EVENTS");
    }
}
