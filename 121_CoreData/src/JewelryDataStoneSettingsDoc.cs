using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for stone setting entries. Children are STONE_SETTING elements, each
	/// pairing a code with a label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataStoneSettingsDoc : XactDoc
	{
		public JewelryDataStoneSettingsDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneSettingsDoc(JewelryDataStoneSettingsDoc peer) : base( peer ) {}
		public JewelryDataStoneSettingsDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_SETTINGS" );

		public void Assign(JewelryDataStoneSettingsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneSettingDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataStoneSettingDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Loads the first setting into the given doc. False means the list is empty and the doc
		/// holds nothing useful.
		/// </summary>
		public bool GetFirst(JewelryDataStoneSettingDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Builds a new doc for the next sibling rather than mutating the argument. Sets nextDoc to
		/// null and returns false once the list runs out.
		/// </summary>
		public bool GetNext(JewelryDataStoneSettingDoc doc, out JewelryDataStoneSettingDoc nextDoc)
		{
			JewelryDataStoneSettingDoc localDoc = new JewelryDataStoneSettingDoc();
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
	public class JewelryDataStoneSettingDoc : XactDoc
	{
		public JewelryDataStoneSettingDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneSettingDoc(JewelryDataStoneSettingDoc peer) : base( peer ) {}
		public JewelryDataStoneSettingDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_SETTING" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataStoneSettingDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The stored code. Lookups should compare against this, not against the label.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
