/*
 * Holds the ordered Operation children under an Operations element, keyed by each child's
 * operation name. Every lookup is a first-to-last scan through GetFirst and GetNext that hands out
 * fresh TimerOperationDoc wrappers. Insert uses a found entry as its anchor, and Remove by name
 * drops only the first match.
 */
using System.Collections;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	public class TimerOperationsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<TimerOperationDoc>
	{
        /// <summary>
        /// Operation names stored in the opr attribute and matched exactly by Get and Exists.
        /// </summary>
        public const string SEND = "Send";
        public const string RECEIVE = "Receive";
        public const string FEEDBACK = "Feedback";
        public const string ADM_COMPLETED = "AdmCompleted";
        public const string BACKUP = "Backup";

		//
		// Public element tag.
		//
        public static readonly XMLTag TAG_OPERATIONS = XMLTagStrings.GetTag("Operations");

		//
		// Constructors.
		//

        public TimerOperationsDoc()
            : base(TAG_OPERATIONS)
		{
		}

        public TimerOperationsDoc(TimerOperationsDoc peer)
            : base(peer)
		{
		}

        public TimerOperationsDoc(XactDoc parent)
            : base(parent, TAG_OPERATIONS)
		{
		}

		//
		// Tag virtuals.
		//
		protected override XMLTag EleTag 
		{
            get { return TAG_OPERATIONS; }
		}

		//
		// Public methods.
		//
        public void Assign(TimerOperationsDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(TimerOperationDoc OperationDoc)
        {
            AppendChild(OperationDoc);
        }

        /// <summary>
        /// Example: with children Send and Receive and code "Send", insertBefore false moves
        /// matchDoc to Receive and inserts there, giving Send, new, Receive. With an absent code
        /// and insertBefore true, the new doc goes first. With an absent code and insertBefore
        /// false, or when the match is the last child, the new doc is appended.
        /// </summary>
        public void Insert(TimerOperationDoc OperationDoc, string code, bool insertBefore)
        {
            TimerOperationDoc matchDoc;
			if (Get(code, out matchDoc))
			{
				if (insertBefore)
				{
                    AddChildBefore(matchDoc, OperationDoc);
					return;
				}
				// matchDoc is both the anchor and the output, so on success it now points at the
				// sibling after the match.
				if (GetNextChild(matchDoc, matchDoc))
				{
                    AddChildBefore(matchDoc, OperationDoc);
                    return;
				}
			}
            else if (insertBefore && GetFirst(out matchDoc))
			{
				AddChildBefore(matchDoc, OperationDoc);
				return;
			}
			AppendChild(OperationDoc);
		}

		/// <summary>
		/// Stops after the first match; a name listed twice keeps its second entry.
		/// </summary>
		public void Remove(string code)
		{
            TimerOperationDoc doc;
            if (Get(code, out doc))
            {
                Remove(doc);
            }
		}

        public void Remove(TimerOperationDoc doc)
        {
			RemoveChild(doc);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}

        public bool Exists(string operation)
        {
            TimerOperationDoc doc;
            return Get(operation, out doc);
        }

        /// <summary>
        /// Returns the first match in document order; when nothing matches, the last failed GetNext
        /// leaves doc null.
        /// </summary>
        public bool Get(string operation, out TimerOperationDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
                    if (doc.Operation == operation)
						return true;
				} while (GetNext(ref doc));
			}
			return false;
		}

        public bool GetFirst(out TimerOperationDoc doc)
		{
            TimerOperationDoc tmpDoc = new TimerOperationDoc();
			if (GetFirstChild(tmpDoc))
			{
				doc = tmpDoc;
				return true;
			}
			doc = null;
			return false;
		}

        public bool GetNext(TimerOperationDoc doc, out TimerOperationDoc nextDoc)
		{
			TimerOperationDoc tmpDoc = new TimerOperationDoc();
			if (GetNextChild(doc, tmpDoc))
			{
				nextDoc = tmpDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref TimerOperationDoc doc)
		{
			return GetNext(doc, out doc);
		}

        public bool GetPrev(TimerOperationDoc doc, out TimerOperationDoc prevDoc)
		{
			TimerOperationDoc tmpDoc = new TimerOperationDoc();
			if (GetPrevChild(doc, tmpDoc))
			{
				prevDoc = tmpDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref TimerOperationDoc doc)
		{
			return GetPrev(doc, out doc);
		}

		public int GetPosition(TimerOperationDoc doc)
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
			return new XactDocGetFirstNextEnumerator<TimerOperationDoc>(this);
		}

		/// <summary>
		/// Builds a new wrapper on each access and returns null when GetNthChild has no child at n.
		/// </summary>
		public TimerOperationDoc this[int n]
		{
			get 
			{
				TimerOperationDoc doc = new TimerOperationDoc();
				if (this.GetNthChild(n, doc))
				{
					return doc;
				}
				return null;
			}
		}
	}
}
