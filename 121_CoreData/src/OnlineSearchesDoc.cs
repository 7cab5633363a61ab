/*
 * Wraps the ONLINE_SEARCHES XML element, a list of OnlineSearchDoc children with a retrieval-date
 * attribute. Add appends a child. GetFirst and GetNext walk the children one at a time, and
 * GetAllSearchTypes uses them to collect every child into an array.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
	//!Serializable need for TransferEstimate() in the website
	[Serializable]
	public class OnlineSearchesDoc : XactDoc
	{
		#region Constants

		public static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCHES");
		private static readonly XMLTag ATTR_RETRIEVAL_DATE = XMLTagStrings.GetTag("retrievalDate");

		#endregion
		#region Construction

		public OnlineSearchesDoc()
			: base(TAG_ID)
		{ }

		public OnlineSearchesDoc(OnlineSearchesDoc peer)
			: base(peer)
		{ }

		public OnlineSearchesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{ }

		#endregion
		#region General methods

		public void Add(OnlineSearchDoc doc)
		{
			AppendChild(doc);
		}

		public bool GetFirst(out OnlineSearchDoc firstDoc)
		{
			// A new wrapper is made for each step, so docs handed out earlier keep their own child
			// instead of being moved along.
			OnlineSearchDoc tryDoc = new OnlineSearchDoc();

			if (GetFirstChild(tryDoc))
			{
				firstDoc = tryDoc;
				return true;
			}
			else
			{
				firstDoc = null;
				return false;
			}
		}

		public bool GetNext(OnlineSearchDoc doc, out OnlineSearchDoc nextDoc)
		{
			OnlineSearchDoc tryDoc = new OnlineSearchDoc();
			if (GetNextChild(doc, tryDoc))
			{
				nextDoc = tryDoc;
				return true;
			}
			else
			{
				nextDoc = null;
				return false;
			}
		}

		public bool GetNext(ref OnlineSearchDoc doc)
		{
			// doc is read as the starting point before the out parameter overwrites it; past the
			// last child, doc becomes null.
			return GetNext(doc, out doc);
		}

		public OnlineSearchDoc[] GetAllSearchTypes()
		{
			var allTypes = new List<OnlineSearchDoc>();
			OnlineSearchDoc doc;

			if (GetFirst(out doc))
			{
				// The do/while adds the first child before asking for the next one; an empty list
				// yields an empty array.
				do
				{
					allTypes.Add(doc);
				} while (GetNext(ref doc));
			}
			return allTypes.ToArray();
		}

		#endregion
		#region Overridden Properties

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion
		#region Properties

		public Int32 Count
		{
			get { return GetChildCount(); }
		}

		/// <summary>
		/// Gets or sets the retrival date of the web content.
		/// </summary>
		public XWDateTime RetrievalDate
		{
			get { return ReadDate(ATTR_RETRIEVAL_DATE); }
			set { Write(ATTR_RETRIEVAL_DATE, value); }
		}

		#endregion
	}
}
