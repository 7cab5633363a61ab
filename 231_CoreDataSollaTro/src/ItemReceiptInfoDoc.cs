/*
 * Records one receipt line for an item as an ITEM_RECEIPT_INFO element with four optional
 * attributes: a receipt identifier kept as text, the quantity replaced, the purchase price and a
 * note. It only stores values; nothing here computes with the price or quantity, and the class
 * offers no presence checks, copy constructor or Assign.
 */
using Core.Sys;
using Core.Data;

namespace Core.Data.SollaTro
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public partial class ItemReceiptInfoDoc : XactDocContained
	{

		//====================================================================================

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_RECEIPT_INFO");

        /// <summary>
        /// Attribute names in the XML; note has the same name as the item's own note attribute but
        /// lives on this separate element.
        /// </summary>
        private static readonly XMLTag ATTR_RECEIPT_GUID = XMLTagStrings.GetTag("receiptGuid");
        private static readonly XMLTag ATTR_QUANTITY_REPLACED = XMLTagStrings.GetTag("qtyReplaced");
		private static readonly XMLTag ATTR_PURCHASE_PRICE = XMLTagStrings.GetTag("purchasePrice");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");

		//====================================================================================

		public ItemReceiptInfoDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public string ReceiptGuid 
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// The identifier is kept as a string and is not parsed or checked as a GUID here.
				return ReadString( ATTR_RECEIPT_GUID );
			}
			set
			{
				Write( ATTR_RECEIPT_GUID, value );
			}
		}

		//====================================================================================

		public int QuantityReplaced
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadInt(  ATTR_QUANTITY_REPLACED );
			}
			set
			{
				Write(  ATTR_QUANTITY_REPLACED, value );
			}
		}

		//====================================================================================

		public double PurchasePrice
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Stored as a double; reading a price that was never written gives whatever
				// ReadDouble returns for a missing attribute.
				return ReadDouble(  ATTR_PURCHASE_PRICE );
			}
			set
			{
				Write(  ATTR_PURCHASE_PRICE, value );
			}
		}

		//====================================================================================

		public string Note
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				return ReadString(  ATTR_NOTE );
			}
			set
			{
				Write(  ATTR_NOTE, value );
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
	}
}
