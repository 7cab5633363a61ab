/*
 * Stores a list of receipts under a PT_RECEIPTS element; each receipt keeps quantity, date,
 * description, subtotal, tax, totals, a note, and check and image data. The collection sums
 * quantities across receipts. It also runs a conversion that turns each receipt's stored tax
 * amount into a percentage rate and a receipt total. Children are walked with GetFirst and
 * GetNext, and a receipt checks its parent list to learn whether it comes first. Only the HasImage
 * setter raises PropertyChanged; other property changes raise no event.
 */
using System;
using System.Collections;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc {
	public partial class PTReceiptsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PTReceiptDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_RECEIPTS");

		public PTReceiptsDoc()
			: base(TAG_NAME) {
		}

		public PTReceiptsDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		public PTReceiptsDoc([NotNull]PTReceiptsDoc peer)
			: base(peer) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public void Add([NotNull]PTReceiptDoc receipt) {
			AppendChild(receipt);
		}

		public void Remove(PTReceiptDoc receipt) {
			RemoveChild(receipt);
		}

		public void RemoveAll() {
			RemoveAllChildren();
		}

		public bool GetFirst(out PTReceiptDoc doc) {
			PTReceiptDoc d = new PTReceiptDoc();
			if (GetFirstChild(d)) {
				doc = d;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}

		public bool GetNext([NotNull]PTReceiptDoc doc, out PTReceiptDoc nextDoc) {
			PTReceiptDoc d = new PTReceiptDoc();
			if (GetNextChild(doc, d)) {
				nextDoc = d;
				return true;
			}
			else {
				nextDoc = null;
				return false;
			}
		}

		public bool GetNext(ref PTReceiptDoc doc) {
			return GetNext(doc, out doc);
		}

		public bool GetPrev([NotNull]PTReceiptDoc doc, out PTReceiptDoc prevDoc) {
			PTReceiptDoc d = new PTReceiptDoc();
			if (GetPrevChild(doc, d)) {
				prevDoc = d;
				return true;
			}
			else {
				prevDoc = null;
				return false;
			}
		}

		public bool GetPrev(ref PTReceiptDoc doc) {
			return GetPrev(doc, out doc);
		}

		public int Count {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		/// <summary>
		/// Adds Qty over every receipt in order, and an empty list returns 0. For example, receipts
		/// with Qty 2 and 3.5 give 5.5.
		/// </summary>
		public double GetTotalQuantity() {
			double qty = 0;
			PTReceiptDoc doc;
			if (GetFirst(out doc)) {
				do {
					qty += doc.Qty;
				} while (GetNext(ref doc));
			}
			return qty;
		}

		/// <summary>
		/// Applies the per-receipt conversion to every child. The two-argument GetNext reassigns
		/// recDoc to the next receipt, and to null after the last one, which ends the loop.
		/// </summary>
		internal void ConvertTaxDollarsToRate() {
			PTReceiptDoc recDoc;
			if (GetFirst(out recDoc)) {
				do {
					recDoc.ConvertTaxDollarsToRate();
				} while (GetNext(recDoc, out recDoc));
			}
		}
		public IEnumerator GetEnumerator() {
			return new XactDocGetFirstNextEnumerator<PTReceiptDoc>(this);
		}

		/// <summary>
		/// Appends blank receipts until position n exists, so a read past the end adds elements to
		/// the document.
		/// </summary>
		public PTReceiptDoc this[int n] {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				while (true) {
					PTReceiptDoc doc = new PTReceiptDoc();
					if (GetNthChild(n, doc)) {
						return doc;
					}
					AppendChild(doc);
				}
			}
		}
	}

	public partial class PTReceiptDoc : XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_RECEIPT");
		private static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
		private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_SUB_TOTAL = XMLTagStrings.GetTag("subTotal");
		private static readonly XMLTag ATTR_SALES_TAX = XMLTagStrings.GetTag("salesTax");
		private static readonly XMLTag ATTR_SALES_TAX_RATE = XMLTagStrings.GetTag("salesTaxRate");
		private static readonly XMLTag ATTR_RECEIPT_TOTAL = XMLTagStrings.GetTag("receiptTotal");
		private static readonly XMLTag ATTR_TOTAL_ALLOWED_OVERAGE = XMLTagStrings.GetTag("totalAllowedOverageUserEntered");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
		private static readonly XMLTag ATTR_PAID_BY_CHECK = XMLTagStrings.GetTag("paidByCheck");
		private static readonly XMLTag ATTR_HAS_IMAGE = XMLTagStrings.GetTag("hasImage");
		private static readonly XMLTag ATTR_IMAGE_ID = XMLTagStrings.GetTag("imageID");
		private static readonly XMLTag ATTR_PT_BENEFITS_WITHIN_COVERAGE = XMLTagStrings.GetTag("ptBenefitsWithinCoverage");

		public PTReceiptDoc()
			: base(TAG_NAME) {
		}

		public PTReceiptDoc([NotNull]PTReceiptDoc peer)
			: base(peer) {
		}

		public PTReceiptDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Accepts only another PTReceiptDoc; all copying is done by the base Assign.
		/// </summary>
		public void Assign([NotNull]PTReceiptDoc peer) {
			base.Assign(peer);
		}

		public double Qty {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_QTY); }
			set { Write(ATTR_QTY, value); }
		}

		public XWDateTime Date {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDate(ATTR_DATE); }
			set { Write(ATTR_DATE, value); }
		}

		public string Desc {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public double SubTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_SUB_TOTAL); }
			set { Write(ATTR_SUB_TOTAL, value); }
		}

		/// <summary>
		/// Holds the tax as an amount rather than a rate; ConvertTaxDollarsToRate reads it to
		/// derive SalesTaxRate and ReceiptTotal.
		/// </summary>
		public double SalesTaxDeprecated {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_SALES_TAX); }
			set { Write(ATTR_SALES_TAX, value); }
		}
		
		public double SalesTaxRate {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_SALES_TAX_RATE); }
			set { Write(ATTR_SALES_TAX_RATE, value); }
		}

		public double ReceiptTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_RECEIPT_TOTAL); }
			set { Write(ATTR_RECEIPT_TOTAL, value); }
		}

		public bool PTBenefitsWithinCoverage {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(ATTR_PT_BENEFITS_WITHIN_COVERAGE); }
			// Uses WriteEmptyIsSig rather than the plain Write used by HasImage, so the two
			// booleans are stored by different base routines.
			set { WriteEmptyIsSig(ATTR_PT_BENEFITS_WITHIN_COVERAGE, value); }
		}

		/// <summary>
		/// Divides ReceiptTotal by Qty and returns 0 when Qty is 0 instead of dividing by zero. For
		/// example, a total of 86 over a Qty of 4 gives 21.5.
		/// </summary>
		public double AverageCostPerItem {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				if (Qty == 0)
					return 0;

				return ReceiptTotal / Qty;
			}
		}

		public double TotalAllowedOverageUserEntered {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_TOTAL_ALLOWED_OVERAGE); }
			set {
				Write(ATTR_TOTAL_ALLOWED_OVERAGE, value);
			}
		}

		[NotNull]
		public string Note {
			// Unlike the surrounding attributes, the note goes through the editor-text routines,
			// and the schema lists it as an element that may appear zero or more times.
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
			get { return ReadEditorText(ATTR_NOTE); }
			set { WriteEditorText(ATTR_NOTE, value); }
		}

		public int PaidByCheck {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(ATTR_PAID_BY_CHECK); }
			set { Write(ATTR_PAID_BY_CHECK, value); }
		}

		/// <summary>
		/// True only when PaidByCheck is exactly 0; any other number, negatives included, makes the
		/// receipt not editable.
		/// </summary>
		public bool IsEditable {
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return PaidByCheck == 0; }
		}

		/// <summary>
		/// True only when the receipt has a parent that GetParent can load as a PTReceiptsDoc and
		/// GetPrev finds no earlier sibling. A receipt without a parent reports false, and the out
		/// value from GetPrev is discarded.
		/// </summary>
		public bool IsFirst {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				PTReceiptsDoc parent = new PTReceiptsDoc();
				PTReceiptDoc doc;
				if (GetParent(parent) && !parent.GetPrev(this, out doc)) {
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Reads both stored values before writing anything, so the new total and rate come from
		/// the same inputs. For example, SubTotal 80 and tax 6 give ReceiptTotal 86 and a rate of
		/// 6/80*100 = 7.5, rounded to three decimals. SalesTaxDeprecated itself is left unchanged.
		/// </summary>
		internal void ConvertTaxDollarsToRate() {
			double subTotal = SubTotal;
			double taxAmount = SalesTaxDeprecated;
			double receiptTotal = subTotal + taxAmount;
			ReceiptTotal = receiptTotal;
			// A zero SubTotal gives a rate of 0 rather than dividing by zero.
			double taxRate = subTotal == 0 ? 0 : SysMath.Round((taxAmount / subTotal) * 100, 3);
			SalesTaxRate = taxRate;
		}
		
		/// <summary>
		/// Raised only through OnPropertyChanged, which in this class is called by the HasImage
		/// setter alone.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public bool HasImage {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadBool(ATTR_HAS_IMAGE); }
			// Writes the attribute before raising the event, so handlers that read HasImage see
			// the new value.
			set {
				Write(ATTR_HAS_IMAGE, value);
				OnPropertyChanged("HasImage");
			}
		}

		public int ImageID {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(ATTR_IMAGE_ID); }
			set { Write(ATTR_IMAGE_ID, value); }
		}

		public void OnPropertyChanged([NotNull]string propertyName) {
			// Copies the delegate to a local before the null test, so a handler removed between
			// the test and the call cannot cause a null invocation; with no subscribers nothing
			// happens.
			System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

		}
	}

}
