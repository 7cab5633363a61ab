using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for weight unit entries. Children are WEIGHT_UNIT elements, each pairing
	/// a code with a label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataWeightUnitsDoc : XactDoc
	{
		public JewelryDataWeightUnitsDoc() : base( TAG_NAME ) {}
		public JewelryDataWeightUnitsDoc(JewelryDataWeightUnitsDoc peer) : base( peer ) {}
		public JewelryDataWeightUnitsDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WEIGHT_UNITS" );

		public void Assign(JewelryDataWeightUnitsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataWeightUnitDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataWeightUnitDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Returns false on an empty list. The passed doc then holds no entry to read.
		/// </summary>
		public bool GetFirst(JewelryDataWeightUnitDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Walk with GetFirst, then GetNext until it returns false. nextDoc is a newly built doc,
		/// or null once the list is exhausted, so it must not be used after false.
		/// </summary>
		public bool GetNext(JewelryDataWeightUnitDoc doc, out JewelryDataWeightUnitDoc nextDoc)
		{
			JewelryDataWeightUnitDoc localDoc = new JewelryDataWeightUnitDoc();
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
	public class JewelryDataWeightUnitDoc : XactDoc
	{
		public JewelryDataWeightUnitDoc() : base( TAG_NAME ) {}
		public JewelryDataWeightUnitDoc(JewelryDataWeightUnitDoc peer) : base( peer ) {}
		public JewelryDataWeightUnitDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WEIGHT_UNIT" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataWeightUnitDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Stored code for the unit. Comparisons elsewhere match on this value, not on the label.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
