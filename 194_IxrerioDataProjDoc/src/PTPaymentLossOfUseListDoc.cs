/*
 * Holds the ordered loss-of-use expense lines of a payment as child elements of one XML element,
 * with adding, removing, counting, indexed access and first/next/previous walking. Each getter
 * passes a fresh empty PTPaymentLossOfUseDoc to a base-class child call and returns it only on
 * success, or null otherwise. PTPaymentDoc walks this list with GetFirst and GetNext(ref) to total
 * loss-of-use payments.
 */
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	//
	// PTPaymentLossOfUseListDoc class
	//
	public partial class PTPaymentLossOfUseListDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTPaymentLossOfUseDoc>
	{
		public PTPaymentLossOfUseListDoc()
			: base(TAG_NAME)
		{
		}

		public PTPaymentLossOfUseListDoc([NotNull] PTPaymentLossOfUseListDoc peer)
			: base(peer)
		{
		}

		public PTPaymentLossOfUseListDoc([NotNull] XactDoc parent)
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

		public void Assign([NotNull] PTPaymentLossOfUseListDoc peer)
		{
			base.Assign(peer);
		}

		public void Add([NotNull] PTPaymentLossOfUseDoc paymentLossOfUseDoc)
		{
			AppendChild(paymentLossOfUseDoc);
		}

		public void Remove(PTPaymentLossOfUseDoc doc)
		{
			RemoveChild(doc, null);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}
		public bool GetFirst(out PTPaymentLossOfUseDoc doc)
		{
			XactDoc tempDoc = new PTPaymentLossOfUseDoc();

			if (GetFirstChild(tempDoc))
			{
				doc = (PTPaymentLossOfUseDoc)tempDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext([NotNull] PTPaymentLossOfUseDoc doc, out PTPaymentLossOfUseDoc nextDoc)
		{
			XactDoc tempDoc = new PTPaymentLossOfUseDoc();

			if (GetNextChild(doc, tempDoc))
			{
				nextDoc = (PTPaymentLossOfUseDoc)tempDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// The current value is read before the out write, so a single variable can advance itself.
		/// It becomes null after the last child, which ends a do/while walk.
		/// </summary>
		public bool GetNext(ref PTPaymentLossOfUseDoc doc)
		{
			//allow the source and destination to be the same doc.
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull] PTPaymentLossOfUseDoc doc, out PTPaymentLossOfUseDoc prevDoc)
		{
			XactDoc tempDoc = new PTPaymentLossOfUseDoc();

			if (GetPrevChild(doc, tempDoc))
			{
				prevDoc = (PTPaymentLossOfUseDoc)tempDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref PTPaymentLossOfUseDoc doc)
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
		/// Uses the generic first/next enumerator over this list, so foreach visits children in
		/// document order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<PTPaymentLossOfUseDoc>(this);
		}
		/// <summary>
		/// An index with no child gives null instead of an exception.
		/// </summary>
		public PTPaymentLossOfUseDoc this[int n]
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				XactDoc doc = new PTPaymentLossOfUseDoc();

				if (GetNthChild(n, doc))
				{
					return (PTPaymentLossOfUseDoc)doc;
				}
				return null;
			}
		}

		// tag names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_LOSS_OF_USE_LIST");

	}
}
