/*
 * Holds inventory history entries as children of one INVENTORY_HISTORY element, and carries one
 * optional integer attribute on that element, read and written through LastItemNumber.
 * HasLastItemNumber lets callers tell an absent attribute from a stored one, which the int getter
 * alone cannot show.
 */
using Core.Sys;
using Core.Data;

namespace Core.Data.SollaTro
{
	public partial class InventoryHistoryDoc : XactDocContainer<InventoryHistoryEntryDoc>
	{

		//====================================================================================

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INVENTORY_HISTORY");

		/// <summary>
		/// Stored in the XML under the attribute name lastItemNum; LastItemNumber and
		/// HasLastItemNumber both key on this tag.
		/// </summary>
		private static readonly XMLTag ATTR_NEXT_ITEM_NUMBER = XMLTagStrings.GetTag( "lastItemNum" );

		//====================================================================================

		public InventoryHistoryDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public InventoryHistoryDoc( [NotNull]XactDoc parent )
		: base( parent, TAG_NAME)
		{
		}

		//====================================================================================

		public InventoryHistoryDoc( [NotNull] InventoryHistoryDoc peer )
		: base( peer )
		{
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

		public int LastItemNumber
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
				// Returns whatever ReadInt yields for the attribute; check HasLastItemNumber first
				// when an absent attribute must be told apart from a stored number.
				return ReadInt( ATTR_NEXT_ITEM_NUMBER );
			}
			set
			{
				Write( ATTR_NEXT_ITEM_NUMBER, value );
			}
		}

		//====================================================================================

		public bool HasLastItemNumber 
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				return this.AttributeExists( ATTR_NEXT_ITEM_NUMBER );
			}
		}

		//====================================================================================

		public void Assign( [NotNull] InventoryHistoryDoc peer )
		{
			base.Assign( peer );
		}

	}
}
