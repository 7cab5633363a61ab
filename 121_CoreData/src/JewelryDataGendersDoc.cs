using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for gender entries. Children are GENDER elements, each holding a code and
	/// a display label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataGendersDoc : XactDoc
	{
		public JewelryDataGendersDoc() : base( TAG_NAME ) {}
		public JewelryDataGendersDoc(JewelryDataGendersDoc peer) : base( peer ) {}
		public JewelryDataGendersDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GENDERS" );

		public void Assign(JewelryDataGendersDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataGenderDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataGenderDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		/// <summary>
		/// Fills the caller's doc with the first gender entry. Returns false when none exist.
		/// </summary>
		public bool GetFirst(JewelryDataGenderDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// A new doc is built for each step. On reaching the end, nextDoc is null and the result is
		/// false, so callers must check the return before use.
		/// </summary>
		public bool GetNext(JewelryDataGenderDoc doc, out JewelryDataGenderDoc nextDoc)
		{
			JewelryDataGenderDoc localDoc = new JewelryDataGenderDoc();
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
	public class JewelryDataGenderDoc : XactDoc
	{
		public JewelryDataGenderDoc() : base( TAG_NAME ) {}
		public JewelryDataGenderDoc(JewelryDataGenderDoc peer) : base( peer ) {}
		public JewelryDataGenderDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GENDER" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataGenderDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The stored code. The display label is read separately through DisplayValue.
		/// </summary>
		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
