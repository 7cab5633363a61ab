/*
 * Keeps a history list under a PT_TOL_HIST element whose children are PT_TOL_HI snapshots built on
 * PTItemActDoc. A snapshot is normally made with the peer-plus-supplement constructor and then
 * added with Add. That constructor copies only the source's top-level data, clears its warning
 * flag and stamps the supplement number. The list is walked with GetFirst and GetNext, which give
 * null and false past the last entry. The indexer appends blank entries when asked for a position
 * that does not yet exist.
 */
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
	[SchemaElement(RecursiveDefinition = true)]
	public partial class PTHistoryDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTHistoryInstanceDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_TOL_HIST");

		public PTHistoryDoc()
			: base(TAG_NAME) {
		}

		public PTHistoryDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		public PTHistoryDoc([NotNull]PTHistoryDoc peer)
			: base(peer) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public void Add([NotNull]PTHistoryInstanceDoc doc) {
			AppendChild(doc);
		}

		public void Remove(PTHistoryInstanceDoc doc) {
			RemoveChild(doc);
		}
		public void RemoveAll() {
			RemoveAllChildren();
		}

		public bool GetFirst(out PTHistoryInstanceDoc doc) {
			PTHistoryInstanceDoc d = new PTHistoryInstanceDoc();
			if (GetFirstChild(d)) {
				doc = d;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}

		public bool GetNext([NotNull]PTHistoryInstanceDoc doc, out PTHistoryInstanceDoc nextDoc) {
			PTHistoryInstanceDoc d = new PTHistoryInstanceDoc();
			if (GetNextChild(doc, d)) {
				nextDoc = d;
				return true;
			}
			else {
				nextDoc = null;
				return false;
			}
		}

		/// <summary>
		/// The caller's variable serves as both position and result; past the last entry it is set
		/// to null.
		/// </summary>
		public bool GetNext(ref PTHistoryInstanceDoc doc) {
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull]PTHistoryInstanceDoc doc, out PTHistoryInstanceDoc prevDoc) {
			PTHistoryInstanceDoc d = new PTHistoryInstanceDoc();
			if (GetPrevChild(doc, d)) {
				prevDoc = d;
				return true;
			}
			else {
				prevDoc = null;
				return false;
			}
		}

		public bool GetPrev(ref PTHistoryInstanceDoc doc) {
			return GetPrev(doc, out doc);
		}

		public int Count {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		public IEnumerator GetEnumerator() {
			return new XactDocGetFirstNextEnumerator<PTHistoryInstanceDoc>(this);
		}

		/// <summary>
		/// Appends blank history entries until position n exists, so reading the indexer can change
		/// the document.
		/// </summary>
		public PTHistoryInstanceDoc this[int n] {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				while (true) {
					PTHistoryInstanceDoc doc = new PTHistoryInstanceDoc();
					if (GetNthChild(n, doc)) {
						return doc;
					}
					AppendChild(doc);
				}
			}
		}

	}

	public partial class PTHistoryInstanceDoc : PTItemActDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_TOL_HI");

		public PTHistoryInstanceDoc()
			: base(TAG_NAME) {
		}

		public PTHistoryInstanceDoc([NotNull]PTHistoryInstanceDoc peer)
			: base(peer) {
		}

		/// <summary>
		/// Order matters here: the copy runs first, so the warning reset, the removal of child
		/// elements and the new supplement number are applied on top of it instead of being
		/// overwritten by the peer's values.
		/// </summary>
		public PTHistoryInstanceDoc([NotNull]PTItemActDoc peer, int supplementNum)
			: base(TAG_NAME) {
			AssignTopLevelOnly(peer);
			SingleLimitWarned = false;
			DestroySubElements(); // we don't need the old historial info
			SupplementNum = supplementNum;
		}

		public PTHistoryInstanceDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}


		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

	}
}
