using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Busi.Transfer {

	/// <summary>
	/// Holds TransferCategoryDoc children, each one keyed by an element ID built from its code.
	/// </summary>
	public partial class TransferCategoriesDoc : XactDoc {
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CATEGORIES");

		public TransferCategoriesDoc()
			: base(TAG_ID) {
		}

		public TransferCategoriesDoc([NotNull] TransferCategoriesDoc peer)
			: base(peer) {
		}

		public TransferCategoriesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID) {
		}
	
		protected override XMLTag EleTag { get { return TAG_ID; } }

		public int Count { get { return GetChildCount(); } }
#region insert

		public void Assign([NotNull] TransferCategoriesDoc peer) {
			base.Assign(peer);
		}

		/// <summary>
		/// Add a category to the transfer doc only if it doesn't exist, don't change anything otherwise
		/// </summary>
		public void Add([NotNull] TransferCategoryDoc categoryDoc)
		{
			TransferCategoryDoc unused;
			// Codes stay unique: a doc whose code already exists is dropped, and the existing
			// entry is not updated.
			if (!Get(categoryDoc.Code, out unused))
				AppendChild(categoryDoc);
		}

		/// <summary>
		/// Remove this category from the transfer doc
		/// </summary>
		public void Remove([NotNull] string code) {
			TransferCategoryDoc doc;
			if (Get(code, out doc))
				Remove(doc);
		}

		/// <summary>
		/// Remove this doc from the cache doc
		/// </summary>
		public void Remove(TransferCategoryDoc doc) {
			RemoveChild(doc, null);
		}
		
#endregion

#region retrieve

		/// <summary>
		/// Get a transfer category by its code
		/// </summary>
		public bool Get([NotNull] string code, out TransferCategoryDoc doc) {
			string id = TransferCategoryCache.GetIDFromCode(code);
			// A plain XactDoc is used for the lookup, and the result is then cloned by reference
			// into a TransferCategoryDoc, so edits through it reach the same element.
			var tempDoc = new XactDoc();  // don't know the tag for this
			if (GetDocFromID(id, tempDoc)) {
				doc = new TransferCategoryDoc();
				doc.CloneReferenceFrom(tempDoc);
				return true;
			}

			doc = null;
			return false;
		}

		/// <summary>
		/// Always returns a new doc; GetNthChild's result is ignored, so an index outside the range
		/// gives an unattached doc and not null.
		/// </summary>
		public TransferCategoryDoc this[int n] {
			get {
				TransferCategoryDoc doc = new TransferCategoryDoc();
				GetNthChild(n, doc);
				return doc;
			}
		}

		public bool GetFirst(out TransferCategoryDoc doc) {
			TransferCategoryDoc tempDoc = new TransferCategoryDoc();
			if (GetFirstChild(tempDoc)) {
				doc = tempDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext([NotNull] TransferCategoryDoc doc, out TransferCategoryDoc nextDoc) {
			TransferCategoryDoc tempDoc = new TransferCategoryDoc();
			if (GetNextChild(doc, tempDoc)) {
				nextDoc = tempDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Advances doc in place and sets it to null at the end, which ends a loop of the form
		/// while (GetNext(ref doc)).
		/// </summary>
		public bool GetNext(ref TransferCategoryDoc doc) {
			return GetNext(doc, out doc);
		}
#endregion
	}

}
