using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for fitting entries. Children are FITTING elements, each pairing a stored
	/// code with a label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataFittingsDoc : XactDoc
	{
		public JewelryDataFittingsDoc() : base( TAG_NAME ) {}
		public JewelryDataFittingsDoc(JewelryDataFittingsDoc peer) : base( peer ) {}
		public JewelryDataFittingsDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTINGS" );

		public void Assign(JewelryDataFittingsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataFittingDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataFittingDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Populates the given doc with the first fitting. Returns false on an empty collection.
		/// </summary>
		public bool GetFirst(JewelryDataFittingDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Each advance produces a new doc instead of overwriting the argument. At the end, nextDoc
		/// becomes null and false is returned, and that is the loop's stop signal.
		/// </summary>
		public bool GetNext(JewelryDataFittingDoc doc, out JewelryDataFittingDoc nextDoc)
		{
			JewelryDataFittingDoc localDoc = new JewelryDataFittingDoc();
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
	public class JewelryDataFittingDoc : XactDoc
	{
		public JewelryDataFittingDoc() : base( TAG_NAME ) {}
		public JewelryDataFittingDoc(JewelryDataFittingDoc peer) : base( peer ) {}
		public JewelryDataFittingDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTING" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataFittingDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The code kept in data. The label in DisplayValue is what users see for the same entry.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
