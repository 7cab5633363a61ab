/*
 * Represents one item as an ITEM element. Most fields are XML attributes read and written through
 * typed helpers, while the image list and the receipt-info list are child wrapper documents
 * created lazily with this item as parent. Enum fields are stored as their integer value and cast
 * back on read. Many attributes have a matching Has property that tests whether the attribute
 * exists, because an int, double or bool getter cannot signal absence. DestroySubElements clears
 * the cached children so that later reads rebuild them.
 */
using System;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;

namespace Core.Data.SollaTro
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public partial class ItemDoc : XactDocContained
	{

		//====================================================================================

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM" );

		/// <summary>
		/// XML attribute names for the item fields; each tag is used by exactly one property, and
		/// also by the matching Has property where one exists.
		/// </summary>
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		private static readonly XMLTag ATTR_BRAND = XMLTagStrings.GetTag("brand");
		private static readonly XMLTag ATTR_MODEL_NUMBER = XMLTagStrings.GetTag("modelNum");
		private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_QUANTITY_LOST = XMLTagStrings.GetTag("qtyLost");
		private static readonly XMLTag ATTR_AGE_YEARS = XMLTagStrings.GetTag("ageY");
		private static readonly XMLTag ATTR_AGE_MONTHS = XMLTagStrings.GetTag("ageM");
		private static readonly XMLTag ATTR_ORIGINAL_COST = XMLTagStrings.GetTag("origCost");
		private static readonly XMLTag ATTR_COST_TO_REPLACE= XMLTagStrings.GetTag("costToReplace");
		private static readonly XMLTag ATTR_VALUE_AT_TIME_OF_LOSS= XMLTagStrings.GetTag("ValTOL");
		private static readonly XMLTag ATTR_PURCHASED_FROM = XMLTagStrings.GetTag("purchasedFrom");
		private static readonly XMLTag ATTR_METHOD = XMLTagStrings.GetTag("method");
		private static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("use");
		private static readonly XMLTag ATTR_BUSINESS_USE = XMLTagStrings.GetTag("businessUse");
		private static readonly XMLTag ATTR_CAT_CODE = XMLTagStrings.GetTag("catCode");
		private static readonly XMLTag ATTR_SEL_CODE = XMLTagStrings.GetTag("selCode");
		private static readonly XMLTag ATTR_ADJUSTER_NOTE = XMLTagStrings.GetTag("adjusterNote");
		private static readonly XMLTag ATTR_VENDOR_URL= XMLTagStrings.GetTag("vendorUrl");
		private static readonly XMLTag ATTR_REPLACEMENT_SOURCE = XMLTagStrings.GetTag("replSource");
		private static readonly XMLTag ATTR_IS_CHANGED = XMLTagStrings.GetTag("changed");
		private static readonly XMLTag ATTR_IS_ADDING = XMLTagStrings.GetTag("isAdding");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
		private static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag("depr");
	
		/// <summary>
		/// Caches for the two child wrappers; both stay null until their property is read and are
		/// reset by DestroySubElements.
		/// </summary>
		private ImagesDoc _images;
		private ItemReceiptInfosDoc _receiptInfos;

		//====================================================================================

		public ItemDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public ItemDoc(  [NotNull]ItemDoc peer )
		: base( peer )
		{
		}

		//====================================================================================

		public ImagesDoc Images
		{
			[SchemaMethod( SchemaType = SchemaType.Element,
							Recurrance = Recurrance.ZeroToOne,
							RequiresReview = true)]
			get
			{
				// Creates the image list on first read with this item as its parent, so callers
				// always get a list to add to.
				return ( _images ?? ( _images = new ImagesDoc( this ) ) );
			}
			set
			{
				// Copies the given images into the existing list through Assign rather than
				// swapping the reference; on the first set, the getter also creates the list.
				Images.Assign( value );
			}
		}

		//====================================================================================

		public bool HasReceiptInfos 
		{ 
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				// Checks without creating anything: true if the receipt list is already built in
				// memory or a child element with the receipt-list tag exists in the XML. Reading
				// ReceiptInfos builds the wrapper, so after one such read this returns true even
				// if the list was never filled.
				return ( _receiptInfos != null ||  ReadXMLElement( ItemReceiptInfosDoc.TAG_NAME ) != null );
			}
		}

		//====================================================================================

		[NotNull]
		public ItemReceiptInfosDoc ReceiptInfos
		{
			[SchemaMethod( SchemaType = SchemaType.Element,
							Recurrance = Recurrance.ZeroToOne,
							RequiresReview = true)]
			get
			{
				// Lazily creates the receipt list with this item as parent; code that only needs
				// to know whether receipts exist should use HasReceiptInfos, which avoids this
				// creation.
				return ( _receiptInfos ?? ( _receiptInfos = new ItemReceiptInfosDoc( this ) ) );
			}
			set
			{
				// Copies into the owned list, as the Images setter does.
				ReceiptInfos.Assign( value );
			}
		}

		//====================================================================================

		public int ID 
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// ID and LineNumber have no Has property, so this class gives no way to tell an
				// absent attribute from whatever ReadInt returns for it.
				return ReadInt( ATTR_ID );
			}
			set
			{
				Write( ATTR_ID, value );
			}
		}

		//====================================================================================


		public int LineNumber 
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Stored separately from ID; neither number is checked for uniqueness here.
				return ReadInt( ATTR_LINE_NUMBER );
			}
			set
			{
				Write( ATTR_LINE_NUMBER, value );
			}
		}

        //====================================================================================

		public string Brand 
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Brand, ModelNumber and Description are plain string attributes with no Has
				// property and no null handling, unlike AdjusterNote.
				return ReadString( ATTR_BRAND );
			}
			set
			{
				Write( ATTR_BRAND, value );
			}
		}

        //====================================================================================

		public string ModelNumber 
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(  ATTR_MODEL_NUMBER );
			}
			set
			{
				Write( ATTR_MODEL_NUMBER, value );
			}
		}

        //====================================================================================

		public string Description 
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString( ATTR_DESCRIPTION );
			}
			set
			{
				Write( ATTR_DESCRIPTION, value );
			}
		}

        //====================================================================================

		public int QuantityLost 
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// QuantityLost, AgeYears and AgeMonths each pair with a Has property for the same
				// tag.
				return ReadInt(  ATTR_QUANTITY_LOST );
			}
			set
			{
				Write(  ATTR_QUANTITY_LOST, value );
			}
		}

        //====================================================================================

		public int AgeYears 
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Age is kept as two separate integers; nothing here combines or normalizes them,
				// so 1 year and 14 months is stored just as given.
				return ReadInt(  ATTR_AGE_YEARS );
			}
			set
			{
				Write(  ATTR_AGE_YEARS, value );
			}
		}

        //====================================================================================

		public int AgeMonths
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadInt(  ATTR_AGE_MONTHS );
			}
			set
			{
				Write(  ATTR_AGE_MONTHS, value );
			}
		}

        //====================================================================================

		public double CostToReplace
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Money values are stored as doubles, with no rounding or arithmetic in this
				// class.
				return ReadDouble(  ATTR_COST_TO_REPLACE );
			}
			set
			{
				Write(  ATTR_COST_TO_REPLACE, value );
			}
		}

        //====================================================================================

		public string AdjusterNote
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Read through the editor-text helpers rather than ReadString, unlike the plain
				// Note attribute.
				return ReadEditorText(  ATTR_ADJUSTER_NOTE );
			}
			set
			{
				// A null value is written as an empty string, so the setter never passes null to
				// WriteEditorText.
				WriteEditorText(  ATTR_ADJUSTER_NOTE, value ?? "" );
			}
		}

		//====================================================================================

		public string VendorUrl
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Stored as a plain string; no format checking is done here.
				return ReadString( ATTR_VENDOR_URL );
			}
			set
			{
				Write(  ATTR_VENDOR_URL,  value);
			}
		}


		//====================================================================================

		public string ReplacementSource
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Paired with HasReplacementSource, while VendorUrl has no presence check.
				return ReadString( ATTR_REPLACEMENT_SOURCE );
			}
			set
			{
				Write(  ATTR_REPLACEMENT_SOURCE,  value);
			}
		}

        //====================================================================================

		public double OriginalCost
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// OriginalCost, CostToReplace and ValueAtTimeOfLoss are independent stored
				// numbers; none is derived from the others in this class, so changing one leaves
				// the rest as they were.
				return ReadDouble(  ATTR_ORIGINAL_COST );
			}
			set
			{
				Write(  ATTR_ORIGINAL_COST, value );
			}
		}

        //====================================================================================

		public double ValueAtTimeOfLoss
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadDouble(  ATTR_VALUE_AT_TIME_OF_LOSS );
			}
			set
			{
				Write(  ATTR_VALUE_AT_TIME_OF_LOSS, value );
			}
		}

        //====================================================================================

		public string PurchasedFrom
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(  ATTR_PURCHASED_FROM );
			}
			set
			{
				Write(  ATTR_PURCHASED_FROM, value );
			}
		}

        //====================================================================================

		public MethodEnum PurchaseMethod
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// The attribute holds the enum's integer value, and the cast turns any stored
				// integer into a MethodEnum, defined member or not; the setter writes (int)value
				// back.
				return (MethodEnum) ReadInt(ATTR_METHOD );
			}
			set
			{
				Write(  ATTR_METHOD, (int)value );
			}
		}

        //====================================================================================

		public DeprecUse Use
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Same integer round trip as PurchaseMethod, here for DeprecUse; HasUse tells
				// whether the attribute is present.
				return (DeprecUse) ReadInt(ATTR_USE );
			}
			set
			{
				Write(  ATTR_USE, (int)value );
			}
		}

        //====================================================================================

		public BusinessUseEnum BusinessUse
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Same integer round trip for BusinessUseEnum.
				return (BusinessUseEnum) ReadInt(ATTR_BUSINESS_USE );
			}
			set
			{
				Write(  ATTR_BUSINESS_USE, (int)value );
			}
		}

        //====================================================================================

		public string CatCode
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Codes are kept as opaque strings and are not validated here.
				return ReadString(  ATTR_CAT_CODE );
			}
			set
			{
				Write(  ATTR_CAT_CODE, value );
			}
		}

        //====================================================================================

		public string SelCode
		{
			[SchemaMethod ( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(  ATTR_SEL_CODE );
			}
			set
			{
				Write(  ATTR_SEL_CODE, value );
			}
		}

		//====================================================================================

		public bool IsChanged
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// IsChanged and IsAdding have no Has property, so this class cannot tell an unset
				// flag from whatever ReadBool yields for a missing attribute.
				return ReadBool( ATTR_IS_CHANGED );
			}
			set
			{
				Write( ATTR_IS_CHANGED, value );
			}
		}

		//====================================================================================

		public bool IsAdding
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_IS_ADDING );
			}
			set
			{
				Write( ATTR_IS_ADDING, value );
			}
		}


		//====================================================================================

		public string Note
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Separate from AdjusterNote and stored with the plain string helpers.
				return ReadString( ATTR_NOTE );
			}
			set
			{
				Write( ATTR_NOTE, value );
			}
		}

		//====================================================================================

		public double Depreciation
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_DEPR );
			}
			set
			{
				// Unlike every other numeric setter in this class, this one writes through
				// WriteEmptyIsSig rather than Write; HasDepreciation reports whether the attribute
				// is present.
				WriteEmptyIsSig( ATTR_DEPR, value );
			}
		}

		//====================================================================================

		public bool HasQuantityLost
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				// The Has properties below only test whether the attribute is present in the XML;
				// they neither read nor parse its value.
				return this.AttributeExists( ATTR_QUANTITY_LOST );
			}
		}

		//====================================================================================

		public bool HasAgeYears
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_AGE_YEARS );
			}
		}

		//====================================================================================

		public bool HasAgeMonths
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_AGE_MONTHS );
			}
		}

		//====================================================================================

		public bool HasCostToReplace
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_COST_TO_REPLACE );
			}
		}

		//====================================================================================

		public bool HasOriginalCost
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_ORIGINAL_COST );
			}
		}

		//====================================================================================

		public bool HasValueAtTimeOfLoss
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_VALUE_AT_TIME_OF_LOSS );
			}
		}

		//====================================================================================

		public bool HasPurchaseMethod
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				// Presence check for the method attribute; on an item without it, PurchaseMethod
				// still returns a MethodEnum cast from ReadInt's result.
				return this.AttributeExists( ATTR_METHOD );
			}
		}

		//====================================================================================

		public bool HasUse
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_USE );
			}
		}

		//====================================================================================

		public bool HasBusinessUse
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_BUSINESS_USE );
			}
		}

		//====================================================================================

		public bool HasPurchasedFrom
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_PURCHASED_FROM );
			}
		}

		//====================================================================================

		public bool HasReplacementSource
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_REPLACEMENT_SOURCE );
			}
		}
		//====================================================================================

		public bool HasCatCode
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_CAT_CODE );
			}
		}

		//====================================================================================

		public bool HasSelCode
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_SEL_CODE );
			}
		}

		//====================================================================================

		public bool HasDepreciation
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_DEPR );
			}
		}

		//====================================================================================

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		//====================================================================================

		protected override void DestroySubElements()
		{
			// Clears the base class's sub-elements first, then drops the cached image and receipt
			// wrappers so the next read builds them again.
			base.DestroySubElements();
			_images = null;
			_receiptInfos = null;
		}

	}
}
