using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for stone cut entries. Children are STONE_CUT elements, each holding a
	/// code and a display label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataStoneCutsDoc : XactDoc
	{
		public JewelryDataStoneCutsDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneCutsDoc(JewelryDataStoneCutsDoc peer) : base( peer ) {}
		public JewelryDataStoneCutsDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_CUTS" );

		public void Assign(JewelryDataStoneCutsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneCutDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataStoneCutDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Fills the caller's doc with the first cut. Returns false when there are no children.
		/// </summary>
		public bool GetFirst(JewelryDataStoneCutDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// A separate doc is built per step, so earlier references stay on their own entries. At
		/// the end, nextDoc is null and false is returned.
		/// </summary>
		public bool GetNext(JewelryDataStoneCutDoc doc, out JewelryDataStoneCutDoc nextDoc)
		{
			JewelryDataStoneCutDoc localDoc = new JewelryDataStoneCutDoc();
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
	public class JewelryDataStoneCutDoc : XactDoc
	{
		public JewelryDataStoneCutDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneCutDoc(JewelryDataStoneCutDoc peer) : base( peer ) {}
		public JewelryDataStoneCutDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_CUT" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataStoneCutDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The stored code for the cut. DisplayValue holds the matching user-facing label.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
