/*
 * Holds one day's data-collection events as child elements kept in time order, identified by a day
 * number stored in its ID attribute behind the DCOL_D prefix. Add walks the existing children to
 * find the insertion point, and refuses an event whose time equals one already present.
 */
using Core.Sys;
using System;

namespace Ixrerio.Data
{
	/// <summary>
	/// Group of activities for a date
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DataCollectionDayEventsDoc : XactDocContainer<DataCollectionEventDoc>
	{
		private const string ID_PREFIX = "DCOL_D";

        #region Construction

        public DataCollectionDayEventsDoc()
            : base(TAG_ID)
		{
		}

		public DataCollectionDayEventsDoc([NotNull]DataCollectionDayEventsDoc peer)
			: base(peer)
        {
        }

        public DataCollectionDayEventsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
        {
        }

        #endregion

        protected override XMLTag EleTag { get { return TAG_ID; } }

		[NotNull]
		public static string IDPrefix
		{
			get { return ID_PREFIX; }
		}

		/// <summary>
		/// Stored through the ID-attribute helpers with IDPrefix. DataCollectionEventsDoc.GetFromID
		/// builds the same prefix-plus-number text to find a day.
		/// </summary>
		public int DayOfWeek		// day number from week start
		{
			get { return ReadIDAttribute(IDPrefix); }
			set { WriteIDAttribute(IDPrefix, value); }
		}

		/// <summary>
		/// The cast makes the container's Assign run rather than this method calling itself,
		/// copying the peer's content.
		/// </summary>
		public void Assign([NotNull]DataCollectionDayEventsDoc peer)
		{
			(this as XactDocContainer<DataCollectionEventDoc>).Assign(peer);
		}

		/// <summary>
		/// Uses one scratch doc as a cursor over the children. Example: with events at 9:00 and
		/// 11:00, adding 10:00 inserts it before 11:00 and returns true. Adding 9:00 again returns
		/// false and adds nothing. Adding 12:00 runs off the end and is appended.
		/// </summary>
		public bool Add([NotNull] DataCollectionEventDoc dcolEventDoc)
		{
			// keep the list in time order
			DataCollectionEventDoc tempEventDoc = new DataCollectionEventDoc();
			if (GetFirstChild(tempEventDoc))
			{
				do
				{
                    if (dcolEventDoc.Time.Ticks < tempEventDoc.Time.Ticks)
					{
						AddChildBefore(tempEventDoc, dcolEventDoc);
						return true;
					}
                    else if (dcolEventDoc.Time.Ticks == tempEventDoc.Time.Ticks)
					{
						return false;
					}
				} while (GetNextChild(tempEventDoc, tempEventDoc));
			}
			AppendChild(dcolEventDoc);
			return true;
		}
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DCOL_DAY_EVENTS");

    }
}
