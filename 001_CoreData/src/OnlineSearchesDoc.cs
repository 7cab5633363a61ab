/*
 * Wraps the ONLINE_SEARCHES element, which carries a retrieval date and a run of OnlineSearchDoc
 * children. GetFirst and GetNext step through those children one at a time, and each call hands
 * back a new wrapper.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	#region OnlineSearchesDoc

    [Serializable]
	public class OnlineSearchesDoc : XactDoc
	{
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCHES");
        private static readonly XMLTag ATTR_RETRIEVAL_DATE = XMLTagStrings.GetTag("retrievalDate");

		#region Construction, Destruction
		
        public OnlineSearchesDoc() : base( TAG_ID )
		{
		}

		#endregion

		#region Get, Set

		/// <summary>
		/// Returns false and sets firstDoc to null when the element has no matching child.
		/// </summary>
		public bool GetFirst(out OnlineSearchDoc firstDoc)
		{
			OnlineSearchDoc doc = new OnlineSearchDoc();
			if (base.GetFirstChild(doc))
			{
				firstDoc = doc;
				return true;
			}
			else
			{
				firstDoc = null;
				return false;
			}
		}

		/// <summary>
		/// Pass the document from GetFirst or from an earlier GetNext. False with a null nextDoc
		/// marks the end of the sequence.
		/// </summary>
		public bool GetNext(OnlineSearchDoc doc, out OnlineSearchDoc nextDoc)
		{
			OnlineSearchDoc nextDoc1 = new OnlineSearchDoc();
			if (base.GetNextChild(doc, nextDoc1))
			{
				nextDoc = nextDoc1;
				return true;
			}
			else
			{
				nextDoc = null;
				return false;
			}
		}

		#endregion

		#region XactDoc Overrides

		protected override XMLTag EleTag
		{
            get { return TAG_ID; }
		}

		#endregion

		#region Attributes

        public XWDateTime RetrievalDate
        {
            get { return ReadDate(ATTR_RETRIEVAL_DATE); }
            set { Write(ATTR_RETRIEVAL_DATE, value); }
        }

		#endregion
    }

	#endregion
}
