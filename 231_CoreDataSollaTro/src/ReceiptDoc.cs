using Core.Sys;

namespace Core.Data.SollaTro {
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class ReceiptDoc : BaseDocumentDoc {
		public ReceiptDoc() : base(TAG_NAME) {
			// The receipt file type is fixed to Image for every new receipt.
			_fileType = ExtFileType.Image;
		}
		public ReceiptDoc(ReceiptDoc peer) : base(peer) {
			// The copy constructor also resets the file type to Image, whatever the peer held.
			_fileType = ExtFileType.Image;
		}
		#region Names
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPT");
		#endregion
		readonly static XMLTag ATTR_DATE_PURCHASED = XMLTagStrings.GetTag("datePurchased");
		#region Properties
		public XWDateTime DatePurchased {
			[SchemaMethod(
				SchemaType = SchemaType.Attribute, 
				TypeOfData = TypeOfData.type_XWDateTime, 
				Use = SchemaUsage.optional, 
				RequiresReview = true
				)]
			get { return ReadDateTime(ATTR_DATE_PURCHASED); }
			set { Write(ATTR_DATE_PURCHASED, value); }
		}
		#endregion
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#region Assign
		/// <summary>
		/// Copy 'peer' to this object.
		/// </summary>
		/// <param name="peer">The object to be copied (source).</param>
		public void Assign(ReceiptDoc peer) {
			// The cast routes the copy to the base XactDoc overload instead of this method
			// recursing into itself.
			base.Assign((XactDoc)peer);
		}
		#endregion
	}
	public partial class ReceiptsDoc : XactDocContainer<ReceiptDoc> {
		public ReceiptsDoc() : base(TAG_NAME) { }
		public ReceiptsDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		public ReceiptsDoc(ReceiptsDoc peer) : base(peer) { }
		#region Names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPTS");
		#endregion
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#region Assign
		/// <summary>
		/// Copy 'peer' to this object.
		/// </summary>
		/// <param name="peer">The object to be copied (source).</param>
		public void Assign(ReceiptsDoc peer) {
			// The cast selects the generic container copy, which avoids calling this overload
			// again.
			base.Assign((XactDocContainer<ReceiptDoc>)peer);
		}
		#endregion
	}
	public enum MethodEnum { None, Check, Charge, Cash, Gift }
}
