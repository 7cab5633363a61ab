/*
 * Wraps three kinds of gemstone lookup lists as XML document classes built on XactDoc: stone
 * colors, clarities and qualities. Each kind comes as a pair: a collection doc whose element holds
 * child item docs, and an item doc that keeps an enum value and a display value as attributes.
 * Callers walk a collection by handing an item doc to GetFirst and then passing each result back
 * into GetNext until it returns false. All element and attribute names come from XMLTagStrings
 * lookups held in static fields, and the three pairs differ only in their tag names and item
 * types.
 */
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// This is the XML Document for a Gemstone Color Collection.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneColorsDoc : XactDoc
	{
		/// <summary>
		/// Element name for the collection; EleTag returns this same tag, and the parameterless and
		/// parent constructors pass it to the base.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_COLORS");

		public JewelryDataStoneColorsDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneColorsDoc(JewelryDataStoneColorsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Passes the parent document and the STONE_COLORS tag to the base, unlike the peer
		/// constructor, which passes only the peer.
		/// </summary>
		public JewelryDataStoneColorsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Typed wrapper so that only another color collection can be assigned; the work is done by
		/// the base Assign.
		/// </summary>
		public void Assign(JewelryDataStoneColorsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneColorDoc doc)
		{
			AppendChild(doc);
		}

		public void Remove(JewelryDataStoneColorDoc doc)
		{
			RemoveChild(doc);
		}

		/// <summary>
		/// Hands the caller's item doc to GetFirstChild and returns its result; that same doc is
		/// then the starting point for GetNext.
		/// </summary>
		public bool GetFirst(JewelryDataStoneColorDoc doc)
		{
			return GetFirstChild(doc);
		}

		/// <summary>
		/// Each call allocates a fresh item doc for GetNextChild, so the returned doc is a separate
		/// object from the one passed in. When there is no next child, nextDoc is set to null and
		/// false is returned, which is the stop signal for a GetFirst/GetNext loop.
		/// </summary>
		public bool GetNext(JewelryDataStoneColorDoc doc, out JewelryDataStoneColorDoc nextDoc)
		{
			JewelryDataStoneColorDoc next = new JewelryDataStoneColorDoc();
			if (GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}

			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Reads the child count from the base on every access; nothing is cached here.
		/// </summary>
		public int Count
		{
			get { return GetChildCount(); }
		}
	}


	/// <summary>
	/// This is the XML Document for a Gemstone Color.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneColorDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_COLOR");
		/// <summary>
		/// The attribute names enumValue and displayValue are shared by the color, clarity and
		/// quality item docs; only the element tag tells them apart.
		/// </summary>
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		public JewelryDataStoneColorDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneColorDoc(JewelryDataStoneColorDoc peer)
			: base(peer)
		{
		}

		public JewelryDataStoneColorDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(JewelryDataStoneColorDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Enumeration Value for this stone color.
		/// </summary>
		public string EnumValue
		{
			// Stored as an attribute of this element through the base ReadString and Write; there
			// is no backing field.
			get { return ReadString(ATTR_ENUM_VALUE); }
			set { Write(ATTR_ENUM_VALUE, value); }
		}

		/// <summary>
		/// Display Value for this stone color.
		/// </summary>
		public string DisplayValue
		{
			get { return ReadString(ATTR_DISPLAY_VALUE); }
			set { Write(ATTR_DISPLAY_VALUE, value); }
		}
	}

	/// <summary>
	/// This is the XML Document for a Gemstone Clarity Collection.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneClaritiesDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_CLARITIES");

		public JewelryDataStoneClaritiesDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneClaritiesDoc(JewelryDataStoneClaritiesDoc peer)
			: base(peer)
		{
		}

		public JewelryDataStoneClaritiesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(JewelryDataStoneClaritiesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneClarityDoc doc)
		{
			AppendChild(doc);
		}

		public void Remove(JewelryDataStoneClarityDoc doc)
		{
			RemoveChild(doc);
		}

		public bool GetFirst(JewelryDataStoneClarityDoc doc)
		{
			return GetFirstChild(doc);
		}

		/// <summary>
		/// Same pattern as the color collection: a new clarity doc per step, and null with false at
		/// the end.
		/// </summary>
		public bool GetNext(JewelryDataStoneClarityDoc doc, out JewelryDataStoneClarityDoc nextDoc)
		{
			JewelryDataStoneClarityDoc next = new JewelryDataStoneClarityDoc();
			if (GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}

			nextDoc = null;
			return false;
		}

		public int Count
		{
			get { return GetChildCount(); }
		}
	}


	/// <summary>
	/// This is the XML Document for a Gemstone Clarity.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneClarityDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_CLARITY");
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		public JewelryDataStoneClarityDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneClarityDoc(JewelryDataStoneClarityDoc peer)
			: base(peer)
		{
		}

		public JewelryDataStoneClarityDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(JewelryDataStoneClarityDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Enumeration Value for this stone clarity.
		/// </summary>
		public string EnumValue
		{
			get { return ReadString(ATTR_ENUM_VALUE); }
			set { Write(ATTR_ENUM_VALUE, value); }
		}

		/// <summary>
		/// Display Value for this stone clarity.
		/// </summary>
		public string DisplayValue
		{
			get { return ReadString(ATTR_DISPLAY_VALUE); }
			set { Write(ATTR_DISPLAY_VALUE, value); }
		}
	}

	/// <summary>
	/// This is the XML Document for a Stone Qualities Collection.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneQualitiesDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_QUALITIES");

		public JewelryDataStoneQualitiesDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneQualitiesDoc(JewelryDataStoneQualitiesDoc peer)
			: base(peer)
		{
		}

		public JewelryDataStoneQualitiesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(JewelryDataStoneQualitiesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataStoneQualityDoc doc)
		{
			AppendChild(doc);
		}

		public void Remove(JewelryDataStoneQualityDoc doc)
		{
			RemoveChild(doc);
		}

		public bool GetFirst(JewelryDataStoneQualityDoc doc)
		{
			return GetFirstChild(doc);
		}

		/// <summary>
		/// Works like the other two collections' GetNext, allocating a new quality doc per
		/// successful step.
		/// </summary>
		public bool GetNext(JewelryDataStoneQualityDoc doc, out JewelryDataStoneQualityDoc nextDoc)
		{
			JewelryDataStoneQualityDoc next = new JewelryDataStoneQualityDoc();
			if (GetNextChild(doc, next))
			{
				nextDoc = next;
				return true;
			}

			nextDoc = null;
			return false;
		}

		public int Count
		{
			get { return GetChildCount(); }
		}
	}


	/// <summary>
	/// This is the XML Document for a Stone Quality.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryDataStoneQualityDoc : XactDoc
	{
		/// <summary>
		/// STONE_QUALITY is the only name that sets this item apart from the color and clarity
		/// items in the XML.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STONE_QUALITY");
		private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag("enumValue");
		private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag("displayValue");

		public JewelryDataStoneQualityDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataStoneQualityDoc(JewelryDataStoneQualityDoc peer)
			: base(peer)
		{
		}

		public JewelryDataStoneQualityDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(JewelryDataStoneQualityDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Enumeration Value for this stone quality.
		/// </summary>
		public string EnumValue
		{
			get { return ReadString(ATTR_ENUM_VALUE); }
			set { Write(ATTR_ENUM_VALUE, value); }
		}

		/// <summary>
		/// Display Value for this stone quality.
		/// </summary>
		public string DisplayValue
		{
			// Kept as a separate attribute beside EnumValue, so the display text can differ from
			// the enum value it labels.
			get { return ReadString(ATTR_DISPLAY_VALUE); }
			set { Write(ATTR_DISPLAY_VALUE, value); }
		}
	}
}
