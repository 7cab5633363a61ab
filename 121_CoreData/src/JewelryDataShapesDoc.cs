using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for shape entries. Children are SHAPE elements, each holding a code and a
	/// display label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataShapesDoc : XactDoc
	{
		public JewelryDataShapesDoc() : base( TAG_NAME ) {}
		public JewelryDataShapesDoc(JewelryDataShapesDoc peer) : base( peer ) {}
		public JewelryDataShapesDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SHAPES" );

		public void Assign(JewelryDataShapesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataShapeDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataShapeDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Loads the first shape into the caller's doc. False means there are no children.
		/// </summary>
		public bool GetFirst(JewelryDataShapeDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Hands back a freshly built doc for the following sibling. When no sibling exists, it
		/// sets nextDoc to null and returns false, so callers stop before touching it.
		/// </summary>
		public bool GetNext(JewelryDataShapeDoc doc, out JewelryDataShapeDoc nextDoc)
		{
			JewelryDataShapeDoc localDoc = new JewelryDataShapeDoc();
			if(base.GetNextChild(doc, localDoc))
			{
				nextDoc = localDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}
		public int Count { get { return base.GetChildCount(); } }
	}
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataShapeDoc : XactDoc
	{
		public JewelryDataShapeDoc() : base( TAG_NAME ) {}
		public JewelryDataShapeDoc(JewelryDataShapeDoc peer) : base( peer ) {}
		public JewelryDataShapeDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SHAPE" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataShapeDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The stored code. DisplayValue below carries the user-facing text for the same entry.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
