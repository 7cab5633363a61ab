/*
 * Holds the ordered StartTime children under a StartTimes element, keyed by the pair of hour and
 * minute rather than by a single string. Lookups scan from first to last through GetFirst and
 * GetNext and create a new TimerStartTimeDoc wrapper at each step. Insert and Remove locate their
 * target with the same scan.
 */
using System.Collections;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	public class TimerStartTimesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<TimerStartTimeDoc>
	{
		//
		// Public element tag.
		//
        public static readonly XMLTag TAG_START_TIMES = XMLTagStrings.GetTag("StartTimes");

		//
		// Constructors.
		//

        public TimerStartTimesDoc()
            : base(TAG_START_TIMES)
		{
		}

        public TimerStartTimesDoc(TimerStartTimesDoc peer)
            : base(peer)
		{
		}

        public TimerStartTimesDoc(XactDoc parent)
            : base(parent, TAG_START_TIMES)
		{
		}

		//
		// Tag virtuals.
		//
		protected override XMLTag EleTag 
		{
            get { return TAG_START_TIMES; }
		}

		//
		// Public methods.
		//
        public void Assign(TimerStartTimesDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(TimerStartTimeDoc StartTimeDoc)
        {
            AppendChild(StartTimeDoc);
        }

        /// <summary>
        /// Anchors on the first child at hour:minute. With times 08:00 and 12:00 and anchor 08:00,
        /// insertBefore false puts the new doc between them. With anchor 12:00 it is appended. With
        /// no anchor and insertBefore true it becomes the first child.
        /// </summary>
        public void Insert(TimerStartTimeDoc StartTimeDoc, int hour, int minute, bool insertBefore)
        {
            TimerStartTimeDoc matchDoc;
			if (Get(hour, minute, out matchDoc))
			{
				if (insertBefore)
				{
                    AddChildBefore(matchDoc, StartTimeDoc);
					return;
				}
				// Overwrites matchDoc with the next sibling, so the insert lands after the match.
				if (GetNextChild(matchDoc, matchDoc))
				{
                    AddChildBefore(matchDoc, StartTimeDoc);
                    return;
				}
			}
			else if (insertBefore && GetFirst(out matchDoc))
			{
				AddChildBefore(matchDoc, StartTimeDoc);
				return;
			}
			AppendChild(StartTimeDoc);
		}

        /// <summary>
        /// Removes only the first child at that time; a repeated time keeps its later entries.
        /// </summary>
        public void Remove(int hour, int minute)
		{
            TimerStartTimeDoc doc;
            if (Get(hour, minute, out doc))
            {
                Remove(doc);
            }
		}

        public void Remove(TimerStartTimeDoc doc)
        {
			RemoveChild(doc);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}

        public bool Get(int hour, int minute, out TimerStartTimeDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
                    // Both fields must match, so 8:00 does not match 8:30.
                    if (doc.Hour == hour && doc.Minute == minute)
						return true;
				} while (GetNext(ref doc));
			}
			return false;
		}

        /// <summary>
        /// An empty list gives false and a null doc, which also ends Get before its loop runs.
        /// </summary>
        public bool GetFirst(out TimerStartTimeDoc doc)
		{
            TimerStartTimeDoc tmpDoc = new TimerStartTimeDoc();
			if (GetFirstChild(tmpDoc))
			{
				doc = tmpDoc;
				return true;
			}
			doc = null;
			return false;
		}

        public bool GetNext(TimerStartTimeDoc doc, out TimerStartTimeDoc nextDoc)
		{
            TimerStartTimeDoc tmpDoc = new TimerStartTimeDoc();
			if (GetNextChild(doc, tmpDoc))
			{
				nextDoc = tmpDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref TimerStartTimeDoc doc)
		{
			return GetNext(doc, out doc);
		}

        public bool GetPrev(TimerStartTimeDoc doc, out TimerStartTimeDoc prevDoc)
		{
            TimerStartTimeDoc tmpDoc = new TimerStartTimeDoc();
			if (GetPrevChild(doc, tmpDoc))
			{
				prevDoc = tmpDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

        public bool GetPrev(ref TimerStartTimeDoc doc)
		{
			return GetPrev(doc, out doc);
		}

        public int GetPosition(TimerStartTimeDoc doc)
		{
			return GetChildPos(doc);
		}

		public int Count
		{
			get
			{
                return GetChildCount();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<TimerStartTimeDoc>(this);
		}

		/// <summary>
		/// Returns null instead of throwing when GetNthChild finds nothing at n.
		/// </summary>
		public TimerStartTimeDoc this[int n]
		{
			get 
			{
				TimerStartTimeDoc doc = new TimerStartTimeDoc();
				if (this.GetNthChild(n, doc))
				{
					return doc;
				}
				return null;
			}
		}
	}
}
