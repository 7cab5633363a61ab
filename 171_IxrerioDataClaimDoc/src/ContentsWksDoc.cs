using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	#region Contents item

	/// <summary>
	/// Contents line item; inherits the building worksheet item fields and adds item age and loss
	/// amount.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsWksItemDoc : BuildingWksItemDoc
	{
		/// <summary>
		/// Same "ITEM" tag as other worksheet items, so the parent container decides which item
		/// type is meant.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");

		internal static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
		internal static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag("loss");

		#region Construction

		public ContentsWksItemDoc()
			: base(TAG_NAME) { }
		public ContentsWksItemDoc(ContentsWksItemDoc peer)
			: base(peer) { }

		#endregion

		#region Schema

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Integer,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public int Age
		{
			// Age is stored as a whole number; any fraction is lost on write.
			get { return this.ReadInt(ATTR_AGE); }
			set { this.Write(ATTR_AGE, value); }
		}
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Money,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public double LossOrDamage
		{
			// Money is held as a double, so amounts carry binary rounding and no currency rounding
			// happens here.
			get { return this.ReadDouble(ATTR_LOSS); }
			set { this.Write(ATTR_LOSS, value); }
		}

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

	}

	#endregion
	#region Contents item container

	/// <summary>
	/// Typed container for contents items, serialized under "ITEMS".
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsWksItemsDoc : XactDocContainer<ContentsWksItemDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

		#region Construction

		public ContentsWksItemsDoc()
			: base(TAG_NAME) { }
		public ContentsWksItemsDoc(ContentsWksItemsDoc peer)
			: base(peer) { }
		public ContentsWksItemsDoc(XactDoc parent)
			: base(parent, TAG_NAME) { }

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

	}

	#endregion
	#region Contents worksheet

	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsWksDoc : XactDoc
	{
		/// <summary>
		/// Worksheet element holding the report date attribute and one ITEMS child.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTENTS_WKS");

		internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");

		#region Construction

		public ContentsWksDoc()
			: base(TAG_NAME) { }
		public ContentsWksDoc(ContentsWksDoc peer)
			: base(peer) { }
		public ContentsWksDoc(XactDoc parent)
			: base(parent, TAG_NAME) { }

		#endregion

		#region Schema

		/// <summary>
		/// Cached items container; the setter copies into it through Assign so the worksheet keeps
		/// one items child.
		/// </summary>
		private ContentsWksItemsDoc _itemsDoc;
		[SchemaMethod(
			SchemaType = SchemaType.Element
		,	Recurrance = Recurrance.Standard
		,	RequiresReview = true
			)]
		public ContentsWksItemsDoc Items { get { if (this._itemsDoc == null) this._itemsDoc = new ContentsWksItemsDoc(this); return this._itemsDoc; } set { this.Items.Assign(value); } }

		[SchemaMethod(
			SchemaType = SchemaType.Attribute
		,	TypeOfData = TypeOfData.DateTime
		,	Use = SchemaUsage.REQUIRED
		,	RequiresReview = true
			)]
		public XWDateTime ReportDate { get { return this.ReadDate(ATTR_DATE); } set { this.WriteDate(ATTR_DATE, value); } }

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// Drops the cached items container so a reload does not keep a stale child.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._itemsDoc = null;
		}
		#endregion

	}
}
#endregion
