/*
 * Holds an ordered list of payment distribution child elements under one XML element, with adding,
 * removing, counting, indexed access and first/next/previous walking. Each getter hands a fresh
 * empty PTPaymentDistDoc to a base-class child call and returns that wrapper only when the call
 * succeeds, or null otherwise. GetByCov and GetCoverageIDList are built on the GetFirst and
 * GetNext(ref) pair, and the enumerator is given this list to walk the same way. PTPaymentDoc
 * reads this list to total indemnity payments and to check for ACV amounts.
 */
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	//
	// PTPaymentDistsDoc class
	//
	public partial class PTPaymentDistsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTPaymentDistDoc>
	{
		public PTPaymentDistsDoc()
			: base(TAG_NAME)
		{
		}

		public PTPaymentDistsDoc([NotNull] PTPaymentDistsDoc peer)
			: base(peer)
		{
		}

		public PTPaymentDistsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign([NotNull] PTPaymentDistsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add([NotNull] PTPaymentDistDoc paymentDistDoc)
		{
			AppendChild(paymentDistDoc);
		}

		public void Remove(PTPaymentDistDoc doc)
		{
			RemoveChild(doc, null);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}
		/// <summary>
		/// Scans from the first child and returns the first distribution whose CoverageID equals
		/// covID. If no child matches, or the list is empty, it returns false and sets doc to null.
		/// </summary>
		public bool GetByCov(int covID, out PTPaymentDistDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.CoverageID == covID)
						return true;
				}
				while (GetNext(ref doc));
			}
			doc = null;
			return false;
		}
		public bool GetFirst(out PTPaymentDistDoc doc)
		{
			XactDoc tempDoc = new PTPaymentDistDoc();

			if (GetFirstChild(tempDoc))
			{
				doc = (PTPaymentDistDoc)tempDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext([NotNull] PTPaymentDistDoc doc, out PTPaymentDistDoc nextDoc)
		{
			XactDoc tempDoc = new PTPaymentDistDoc();

			if (GetNextChild(doc, tempDoc))
			{
				nextDoc = (PTPaymentDistDoc)tempDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// The old doc value is passed in before the out write, so one variable can step through
		/// the list in place. At the end of the list the variable becomes null, which ends the
		/// do/while loops that call this.
		/// </summary>
		public bool GetNext(ref PTPaymentDistDoc doc)
		{
			//allow the source and destination to be the same doc.
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull] PTPaymentDistDoc doc, out PTPaymentDistDoc prevDoc)
		{
			XactDoc tempDoc = new PTPaymentDistDoc();

			if (GetPrevChild(doc, tempDoc))
			{
				prevDoc = (PTPaymentDistDoc)tempDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref PTPaymentDistDoc doc)
		{
			//allow the source and destination to be the same doc.
			return GetPrev(doc, out doc);
		}

		public int Count
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return GetChildCount();
			}
		}
		/// <summary>
		/// Collects the CoverageID of each child in document order. Duplicate IDs are added as
		/// often as they occur, and an empty list gives an empty, non-null result.
		/// </summary>
		[NotNull]
		public CoverageIDList GetCoverageIDList()
		{
			var covIDList = new CoverageIDList();
			PTPaymentDistDoc ptPaymentDistDoc;
			if (GetFirst(out ptPaymentDistDoc))
			{
				do
				{
					covIDList.Add(ptPaymentDistDoc.CoverageID);
				}
				while (GetNext(ref ptPaymentDistDoc));
			}
			return covIDList;
		}
		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<PTPaymentDistDoc>(this);
		}
		/// <summary>
		/// Returns null rather than throwing when GetNthChild finds no child at position n.
		/// </summary>
		public PTPaymentDistDoc this[int n]
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				XactDoc doc = new PTPaymentDistDoc();

				if (GetNthChild(n, doc))
				{
					return (PTPaymentDistDoc)doc;
				}
				return null;
			}
		}

		// tag names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT_DISTS");

	}
}
