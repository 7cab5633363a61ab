using System;
using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for metal style entries. Besides walking the list, it can resolve a
	/// stored code to its label.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataMetalStylesDoc : XactDoc
	{
		public JewelryDataMetalStylesDoc() : base( TAG_NAME ) {}
		public JewelryDataMetalStylesDoc(JewelryDataMetalStylesDoc peer) : base( peer ) {}
		public JewelryDataMetalStylesDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("METAL_STYLES" );

		public void Assign(JewelryDataMetalStylesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataMetalStyleDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataMetalStyleDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		public bool GetFirst(JewelryDataMetalStyleDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Returns a fresh doc per step, or null together with false after the last entry.
		/// </summary>
		public bool GetNext(JewelryDataMetalStyleDoc doc, out JewelryDataMetalStyleDoc nextDoc)
		{
			JewelryDataMetalStyleDoc localDoc = new JewelryDataMetalStyleDoc();
			if(base.GetNextChild(doc, localDoc))
			{
				nextDoc = localDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}
		public int Count { get { return base.GetChildCount(); } }
		/// <summary>
		/// Linear search from the first child, with the first matching code winning if codes
		/// repeat. String.Compare here is case-sensitive, so "Gold" and "gold" do not match. On an
		/// empty list or no match, displayValue is "" and the result is false.
		/// </summary>
		public bool GetDisplayFromEnum(string enumValue, out string displayValue)
		{
			JewelryDataMetalStyleDoc doc = new JewelryDataMetalStyleDoc();
			if(GetFirst(doc))
			{
				// The out argument replaces doc with the next sibling. When GetNext fails doc
				// becomes null, but the loop exits before reading it.
				do
				{
					// Two null codes compare as equal, so a null enumValue matches an entry with
					// no code.
					if(String.Compare(doc.EnumValue, enumValue) == 0)
					{
						displayValue = doc.DisplayValue;
						return true;
					}
				}while(GetNext(doc, out doc));
			}
			displayValue = "";
			return false;
		}

	}
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataMetalStyleDoc : XactDoc
	{
		public JewelryDataMetalStyleDoc() : base( TAG_NAME ) {}
		public JewelryDataMetalStyleDoc(JewelryDataMetalStyleDoc peer) : base( peer ) {}
		public JewelryDataMetalStyleDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("METAL_STYLE" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataMetalStyleDoc peer)
		{
			base.Assign(peer);
		}

		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
	}
}
