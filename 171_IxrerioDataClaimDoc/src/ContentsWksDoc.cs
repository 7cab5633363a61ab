/*
 * Describes a contents worksheet in three layers. ContentsWksDoc holds a report date and one items
 * container, ContentsWksItemsDoc holds ContentsWksItemDoc entries, and each item adds age and loss
 * fields to the building worksheet item it derives from. The worksheet creates its container under
 * itself on first access and caches it, and DestroySubElements clears that cache. The interface
 * members adapt these types to the outside ClaimDoc interfaces, including a date conversion for
 * ReportDate.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	#region Contents item

	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsWksItemDoc : BuildingWksItemDoc, Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc
	{
		/// <summary>
		/// Items are written as ITEM elements, and EleTag below reports the same tag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");

		internal static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
		internal static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag("loss");

		#region Construction

		/// <summary>
		/// Unlike the container and the worksheet, an item has no parent constructor; CreateItem on
		/// the container, for example, builds one with this default form.
		/// </summary>
		public ContentsWksItemDoc()
			: base(TAG_NAME) { }
		public ContentsWksItemDoc(ContentsWksItemDoc peer)
			: base(peer) { }

		#endregion

		#region Schema

		public int Age
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadInt(ATTR_AGE); }
			set { this.Write(ATTR_AGE, value); }
		}
		public double LossOrDamage
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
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

	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsWksItemsDoc : XactDocContainer<ContentsWksItemDoc>, Jalterel.Core.Project.ClaimDoc.IContentsWksItemsDoc
	{
		/// <summary>
		/// Each call wraps this container in a new XactDocList typed to the interface, rather than
		/// returning a stored list.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc, ContentsWksItemDoc>(this); } }
		/// <summary>
		/// Built with the default constructor, so no parent is passed to the new item.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IContentsWksItemDoc>.CreateItem() { return new ContentsWksItemDoc(); }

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
	public class ContentsWksDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IContentsWksDoc
	{
		Jalterel.Core.Project.ClaimDoc.IContentsWksItemsDoc Jalterel.Core.Project.ClaimDoc.IContentsWksDoc.Items { get { return Items; } }
		/// <summary>
		/// The getter unwraps the stored XWDateTime to a DateTime. The setter wraps the incoming
		/// DateTime with SaveFormat.Date before writing it through ReportDate.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IContentsWksDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }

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

		private ContentsWksItemsDoc _itemsDoc;
		/// <summary>
		/// A read creates the container under this worksheet on first access. A write goes through
		/// the getter and then hands value to the container's Assign.
		/// </summary>
		public ContentsWksItemsDoc Items { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { if (this._itemsDoc == null) this._itemsDoc = new ContentsWksItemsDoc(this); return this._itemsDoc; } set { this.Items.Assign(value); } }

		public XWDateTime ReportDate { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadDate(ATTR_DATE); } set { this.WriteDate(ATTR_DATE, value); } }

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// Only the container cache is cleared; the next Items read builds a new one.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._itemsDoc = null;
		}
		#endregion

	}
}
#endregion
