/*
 * Wraps an XML element that holds a collection of ItemReceiptInfoDoc children, plus two optional
 * attributes for a previous purchase price and a previous quantity replaced. The constructors
 * create a standalone element, attach one under a parent document, or copy a peer. Both attribute
 * getters fall back to 0 when the attribute is absent.
 */
using System;
using Core.Sys;

namespace Core.Data.SollaTro
{
    public partial class ItemReceiptInfosDoc : XactDocContainer<ItemReceiptInfoDoc>
    {
        /// <summary>
        /// Internal rather than private, so other types in the assembly can refer to this element's
        /// tag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_RECEIPT_INFOS" );
        private static readonly XMLTag ATTR_PREVIOUS_QUANTITY_REPLACED = XMLTagStrings.GetTag( "prevQtyReplaced" );
        private static readonly XMLTag ATTR_PREVIOUS_PURCHASE_PRICE = XMLTagStrings.GetTag( "prevPurchasePrice" );

        public ItemReceiptInfosDoc()
            : base( TAG_NAME )
        {
        }

        public ItemReceiptInfosDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        public ItemReceiptInfosDoc( ItemReceiptInfosDoc peer )
            : base( peer )
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public double PreviousPuchasePrice
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get
            {
                // Checking existence first means a missing attribute reads as 0, so callers cannot
                // tell an absent value from an explicit 0.
                if( !AttributeExists( ATTR_PREVIOUS_PURCHASE_PRICE ) ) {
                    return 0;
                }
                else {
                    return ReadDouble( ATTR_PREVIOUS_PURCHASE_PRICE );
                }
            }
            set
            {
                // Any value, including 0, writes the attribute, after which the existence check
                // passes and ReadDouble is used.
                Write( ATTR_PREVIOUS_PURCHASE_PRICE, value );
            }
        }

        public int PreviousQuantityReplaced
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get
            {
                // Same fallback as the price: an absent attribute gives 0 without calling ReadInt.
                if( !AttributeExists( ATTR_PREVIOUS_QUANTITY_REPLACED ) ) {
                    return 0;
                }
                else {
                    return ReadInt( ATTR_PREVIOUS_QUANTITY_REPLACED );
                }
            }
            set
            {
                Write( ATTR_PREVIOUS_QUANTITY_REPLACED, value );
            }
        }

        public void Assign( ItemReceiptInfosDoc peer )
        {
            base.Assign( peer );
        }
    }
}
