using System;
using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Collection element for stone type entries. Each entry also carries a flag for whether that
	/// type counts as diamond.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataStoneTypesDoc : XactDoc
	{
		public JewelryDataStoneTypesDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneTypesDoc(JewelryDataStoneTypesDoc peer) : base( peer ) {}
		public JewelryDataStoneTypesDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_TYPES" );

		public void Assign(JewelryDataStoneTypesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneTypeDoc doc)
		{
			base.AppendChild(doc);
		}
		public void Remove(JewelryDataStoneTypeDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		public bool GetFirst(JewelryDataStoneTypeDoc doc)
		{
			return base.GetFirstChild(doc);
		}
		/// <summary>
		/// Each step yields a fresh doc, or null with false at the end.
		/// </summary>
		public bool GetNext(JewelryDataStoneTypeDoc doc, out JewelryDataStoneTypeDoc nextDoc)
		{
			JewelryDataStoneTypeDoc localDoc = new JewelryDataStoneTypeDoc();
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
		/// Returns the flag of the first entry whose code equals stoneType, using case-sensitive
		/// comparison. An unknown code, or an empty list, yields false, so callers cannot tell "not
		/// diamond" from "not found".
		/// </summary>
		public bool IsDiamond(string stoneType)
		{
			JewelryDataStoneTypeDoc doc = new JewelryDataStoneTypeDoc();
			if(this.GetFirst(doc))
			{
				// doc is replaced by GetNext's out value. It becomes null only as the loop ends.
				do
				{
					if(String.Compare(stoneType, doc.EnumValue) == 0)
					{
						return doc.IsDiamond;
					}
				}while(this.GetNext(doc, out doc));
			}
			return false;
		}
	}
	[ClassCertified( NoMonetaryCalculations = true )]
	public class JewelryDataStoneTypeDoc : XactDoc
	{
		public JewelryDataStoneTypeDoc() : base( TAG_NAME ) {}
		public JewelryDataStoneTypeDoc(JewelryDataStoneTypeDoc peer) : base( peer ) {}
		public JewelryDataStoneTypeDoc(XactDoc parent) : base(parent, TAG_NAME ) {}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_TYPE" );
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");
		private static readonly XMLTag ATTR_IS_DIAMOND = XMLTagStrings.GetTag("isDiamond");

		protected override XMLTag EleTag{ get { return TAG_NAME; } }

		public void Assign(JewelryDataStoneTypeDoc peer)
		{
			base.Assign(peer);
		}

		public string EnumValue { get { return base.ReadString(ATTR_ENUM_VALUE); } set { base.Write(ATTR_ENUM_VALUE, value); } }
		public string DisplayValue { get { return base.ReadString(ATTR_DISPLAY_VALUE); } set { base.Write(ATTR_DISPLAY_VALUE, value); } }
		/// <summary>
		/// Read through ReadBool on the isDiamond attribute. This flag is what IsDiamond on the
		/// collection returns for a matching code.
		/// </summary>
		public bool IsDiamond { get { return base.ReadBool(ATTR_IS_DIAMOND); } set { base.Write(ATTR_IS_DIAMOND, value); } }
	}
}
