using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for metal weight entries. Each child is a METAL_WEIGHT element holding a
	/// stored code and its display label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataMetalWeightItemsDoc : XactDoc
	{
		public JewelryDataMetalWeightItemsDoc() : base( TAG_NAME ) {}
		public JewelryDataMetalWeightItemsDoc(JewelryDataMetalWeightItemsDoc peer) : base( peer ) {}
		public JewelryDataMetalWeightItemsDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("METAL_WEIGHTS" );

		public void Assign(JewelryDataMetalWeightItemsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataMetalWeightItemDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataMetalWeightItemDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Fills the caller's doc with the first child. Returns false when the list is empty, and
		/// the doc should then not be read.
		/// </summary>
		public bool GetFirst(JewelryDataMetalWeightItemDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Each step builds a new doc rather than reusing the one passed in, so a held reference
		/// still points at its own entry. On the last entry, nextDoc is set to null and the method
		/// returns false.
		/// </summary>
		public bool GetNext(JewelryDataMetalWeightItemDoc doc, out JewelryDataMetalWeightItemDoc nextDoc)
		{
			JewelryDataMetalWeightItemDoc localDoc = new JewelryDataMetalWeightItemDoc();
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
	public class JewelryDataMetalWeightItemDoc : XactDoc
	{
		public JewelryDataMetalWeightItemDoc() : base( TAG_NAME ) {}
		public JewelryDataMetalWeightItemDoc(JewelryDataMetalWeightItemDoc peer) : base( peer ) {}
		public JewelryDataMetalWeightItemDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("METAL_WEIGHT" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataMetalWeightItemDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The code matched by lookups. The label shown to users is kept apart in DisplayValue.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }

	}
}
