/*
 * Models a three-level XML structure of grouped receipts: a PT_GROUP_RECEIPTS collection holds
 * named PT_GROUP_RECEIPT_GROUP elements, each holding PT_GROUP_RECEIPT elements with an ID, date,
 * total, note and check number. Every wrapper derives from XactDoc and reads or writes its
 * element's attributes through the base class's typed Read and Write calls. Children are walked
 * with GetFirst and then repeated GetNext. Each of those calls builds a fresh empty wrapper and
 * returns it only when the base call reports success. GetEnumerator and ContainsRecID use the same
 * walk, and a receipt reaches back to its group through GetParent.
 */
using System;
using System.Collections;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc {
	public partial class PTGroupReceiptsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTGroupReceiptGroupDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_GROUP_RECEIPTS");

		/// <summary>
		/// There are three ways to build a wrapper: standalone with its own tag, created under a
		/// parent document, or from an existing peer of the same type.
		/// </summary>
		public PTGroupReceiptsDoc()
			: base(TAG_NAME) {
		}

		public PTGroupReceiptsDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		public PTGroupReceiptsDoc([NotNull]PTGroupReceiptsDoc peer)
			: base(peer) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public void Add([NotNull]PTGroupReceiptGroupDoc receipt) {
			AppendChild(receipt);
		}

		public void Remove(PTGroupReceiptGroupDoc receipt) {
			RemoveChild(receipt);
		}

		public void RemoveAll() {
			RemoveAllChildren();
		}

		/// <summary>
		/// Creates an empty wrapper and returns it through doc only when the base call finds a
		/// first child. On an empty collection doc is null and the result is false, so callers must
		/// test the bool before using doc.
		/// </summary>
		public bool GetFirst(out PTGroupReceiptGroupDoc doc) {
			PTGroupReceiptGroupDoc d = new PTGroupReceiptGroupDoc();
			if (GetFirstChild(d)) {
				doc = d;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}

		public bool GetNext([NotNull]PTGroupReceiptGroupDoc doc, out PTGroupReceiptGroupDoc nextDoc) {
			PTGroupReceiptGroupDoc d = new PTGroupReceiptGroupDoc();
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
		/// Passes doc both as the current position and as the out target. The old reference is
		/// copied into the parameter before the call, so the step still starts from it. After the
		/// last child the caller's variable becomes null, which is what ends do-while loops over
		/// the children.
		/// </summary>
		public bool GetNext(ref PTGroupReceiptGroupDoc doc) {
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull]PTGroupReceiptGroupDoc doc, out PTGroupReceiptGroupDoc prevDoc) {
			PTGroupReceiptGroupDoc d = new PTGroupReceiptGroupDoc();
			if (GetPrevChild(doc, d)) {
				prevDoc = d;
				return true;
			}
			else {
				prevDoc = null;
				return false;
			}
		}

		/// <summary>
		/// Works like the ref form of GetNext but steps backwards; before the first child the
		/// variable becomes null.
		/// </summary>
		public bool GetPrev(ref PTGroupReceiptGroupDoc doc) {
			return GetPrev(doc, out doc);
		}

		public int Count {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		public IEnumerator GetEnumerator() {
			return new XactDocGetFirstNextEnumerator<PTGroupReceiptGroupDoc>(this);
		}

		/// <summary>
		/// Reading this indexer can change the document. Whenever no child is found at position n,
		/// one blank child is appended and the lookup is retried. Reading past the end therefore
		/// grows the collection until position n exists, and returns that new empty element.
		/// </summary>
		public PTGroupReceiptGroupDoc this[int n] {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				while (true) {
					PTGroupReceiptGroupDoc doc = new PTGroupReceiptGroupDoc();
					if (GetNthChild(n, doc)) {
						return doc;
					}
					AppendChild(doc);
				}
			}
		}
	}

	public partial class PTGroupReceiptGroupDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTGroupReceiptDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_GROUP_RECEIPT_GROUP");
		private static readonly XMLTag ATTR_REC_NAME = XMLTagStrings.GetTag("receiptName");


		public PTGroupReceiptGroupDoc()
			: base(TAG_NAME) {
		}

		public PTGroupReceiptGroupDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		public PTGroupReceiptGroupDoc([NotNull]PTGroupReceiptGroupDoc peer)
			: base(peer) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public string Name {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_REC_NAME); }
			set { Write(ATTR_REC_NAME, value); }
		}

		/// <summary>
		/// Scans the group's receipts in order and stops at the first whose ID equals recID. An
		/// empty group or no match gives false, and duplicate IDs make no difference beyond the
		/// first hit.
		/// </summary>
		public bool ContainsRecID(int recID) {
			PTGroupReceiptDoc doc;
			if (GetFirst(out doc)) {
				do {
					if (doc.ID == recID) {
						return true;
					}
				} while (GetNext(ref doc));
			}
			return false;
		}

		public void Add([NotNull]PTGroupReceiptDoc receipt) {
			AppendChild(receipt);
		}

		public void Remove(PTGroupReceiptDoc receipt) {
			RemoveChild(receipt);
		}

		public void RemoveAll() {
			RemoveAllChildren();
		}

		public bool GetFirst(out PTGroupReceiptDoc doc) {
			PTGroupReceiptDoc d = new PTGroupReceiptDoc();
			if (GetFirstChild(d)) {
				doc = d;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}

		public bool GetNext([NotNull]PTGroupReceiptDoc doc, out PTGroupReceiptDoc nextDoc) {
			PTGroupReceiptDoc d = new PTGroupReceiptDoc();
			if (GetNextChild(doc, d)) {
				nextDoc = d;
				return true;
			}
			else {
				nextDoc = null;
				return false;
			}
		}

		public bool GetNext(ref PTGroupReceiptDoc doc) {
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull]PTGroupReceiptDoc doc, out PTGroupReceiptDoc prevDoc) {
			PTGroupReceiptDoc d = new PTGroupReceiptDoc();
			if (GetPrevChild(doc, d)) {
				prevDoc = d;
				return true;
			}
			else {
				prevDoc = null;
				return false;
			}
		}

		public bool GetPrev(ref PTGroupReceiptDoc doc) {
			return GetPrev(doc, out doc);
		}

		/// <summary>
		/// Unlike the other collections here, this one offers GetLast; it gives null and false when
		/// the group has no receipts.
		/// </summary>
		public bool GetLast(out PTGroupReceiptDoc doc) {
			PTGroupReceiptDoc d = new PTGroupReceiptDoc();
			if (GetLastChild(d)) {
				doc = d;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}

		public int Count {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		public IEnumerator GetEnumerator() {
			return new XactDocGetFirstNextEnumerator<PTGroupReceiptDoc>(this);
		}

		/// <summary>
		/// Grows the same way as the outer indexer: a missing position is filled by appending blank
		/// receipts one at a time until GetNthChild succeeds.
		/// </summary>
		public PTGroupReceiptDoc this[int n] {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				while (true) {
					PTGroupReceiptDoc doc = new PTGroupReceiptDoc();
					if (GetNthChild(n, doc)) {
						return doc;
					}
					AppendChild(doc);
				}
			}
		}
	}

	public partial class PTGroupReceiptDoc : XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_GROUP_RECEIPT");
		private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
		private static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
		private static readonly XMLTag ATTR_PAID_ON_CHECK = XMLTagStrings.GetTag("paidOnCheck");

		/// <summary>
		/// The same prefix is used when reading and writing the ID and inside the schema pattern,
		/// so changing it changes both the stored form and its validation.
		/// </summary>
		private const string ID_PREFIX = "PT";

		public PTGroupReceiptDoc()
			: base(TAG_NAME) {
		}

		public PTGroupReceiptDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		public PTGroupReceiptDoc([NotNull]PTGroupReceiptDoc peer)
			: base(peer) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Returns the enclosing element wrapped as a group, or null when GetParent reports no
		/// parent, as for a receipt not yet added anywhere.
		/// </summary>
		public PTGroupReceiptGroupDoc GetGroup() {
			PTGroupReceiptGroupDoc doc = new PTGroupReceiptGroupDoc();
			if (GetParent(doc))
				return doc;
			return null;
		}

		[NotNull]
		public static string IDPrefix {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return ID_PREFIX;
			}
		}
		
		[NotNull]
		public int ID {
			// The schema declares the stored value as a string of the prefix followed by digits,
			// while the property exposes an int; both accessors pass the same prefix to the base
			// ID routines.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = ID_PREFIX + "[0-9]+", Use = SchemaUsage.required, RequiresReview = true)]
			get {
				return ReadIDAttribute(IDPrefix);
			}
			set {
				WriteIDAttribute(IDPrefix, value);
			}
		}
		
		public XWDateTime Date {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDate(ATTR_DATE); }
			set { Write(ATTR_DATE, value); }
		}

		public double Total {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		}
		
		public string Note {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_NOTE); }
			set { Write(ATTR_NOTE, value); }
		}

		/// <summary>
		/// An absent attribute reads as -1, and any negative value written removes the attribute
		/// instead of storing it. Setting -5 and reading back therefore gives -1, while 0 is stored
		/// and read back as 0.
		/// </summary>
		public int PaidOnCheck {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get {
				if (AttributeExists(ATTR_PAID_ON_CHECK)) {
					return ReadInt(ATTR_PAID_ON_CHECK);
				}
				return -1;
			}
			set {
				if (value < 0) {
					RemoveAttribute(ATTR_PAID_ON_CHECK);
				}
				else {
					Write(ATTR_PAID_ON_CHECK, value);
				}
			}
		}
	}
}
