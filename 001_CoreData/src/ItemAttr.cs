/*
 * Models a description/value attribute pair as an ITEM_ATTR XML element and collects such pairs
 * under an ITEM_ATTRS container. Each attribute is keyed by its description. The container exposes
 * its children through a list that is created on first access and dropped when sub-elements are
 * destroyed.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Data
{
	public class ItemAttr : XactDocContained, IItemAttr
	{
		/// <summary>
		/// Separator character placed between Desc and Val by ToString.
		/// </summary>
		private static readonly char DELIM = Convert.ToChar(251);
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_ATTR");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_VAL = XMLTagStrings.GetTag("val");

		public ItemAttr() : base(TAG_ID)
		{ }

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public string Desc
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData= TypeOfData.AlphaNumeric, Use = SchemaUsage.Optional, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public string Val
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.AlphaNumeric, Use = SchemaUsage.Optional, RequiresReview = true)]
			get { return ReadString(ATTR_VAL); }
			set { Write(ATTR_VAL, value); }
		}

		public override string ToString()
		{
			return Desc + DELIM + Val;
		}

		/// <summary>
		/// Keys by description, so two attributes with the same Desc share one key in the
		/// container.
		/// </summary>
		public override string GetKey()
		{
			return Desc;
		}
	}

	[SchemaElement(AsContainerInSchemaFor = "Core.Data.ItemAttr")]
	public class ItemAttrs : XactDocContainer<ItemAttr>, IItemAttrs
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_ATTRS");
		private XactDocList<IItemAttr, ItemAttr> _itemAttrs;

		public ItemAttrs(XactDoc parent) : base(parent, TAG_ID)
		{ }

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		/// <summary>
		/// Created lazily on first access; after DestroySubElements resets it, the next access
		/// builds a fresh wrapper over this container.
		/// </summary>
		public System.Collections.Generic.IList<IItemAttr> Items
		{
			get { return _itemAttrs ?? (_itemAttrs = new XactDocList<IItemAttr, ItemAttr>(this)); }
		}

		/// <summary>
		/// Returns a new, detached ItemAttr; it is not added to Items by this call.
		/// </summary>
		public IItemAttr CreateItem()
		{
			return new ItemAttr();
		}

		protected override void DestroySubElements()
		{
			_itemAttrs = null;
		}
	}
}
