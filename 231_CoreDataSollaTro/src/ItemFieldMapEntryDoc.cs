/*
 * Stores one mapping as an ITEM_FIELD_MAP_ENTRY element: the field name is an attribute, and the
 * mapped text is a LocalizedStringDoc child created lazily with this entry as parent.
 */
using Core.Sys;
using Core.Data;


namespace Core.Data.SollaTro
{
	public partial class ItemFieldMapEntryDoc : XactDocContained
    {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_FIELD_MAP_ENTRY" );
		private static readonly XMLTag ATTR_FIELD_NAME = XMLTagStrings.GetTag( "fieldName" );
	
		private LocalizedStringDoc _mappedValue;

		//====================================================================================

		public ItemFieldMapEntryDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public ItemFieldMapEntryDoc( [NotNull] RoomDoc peer )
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

		public string FieldName 
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true )]
			get
			{
                // Read and written as editor text; a null name is stored as an empty string.
                return ReadEditorText( ATTR_FIELD_NAME );
			}
			set
			{
				WriteEditorText( ATTR_FIELD_NAME, value ?? string.Empty );
			}
		}

		//====================================================================================

		[NotNull]
		public LocalizedStringDoc MappedValue
		{
			[SchemaMethod( SchemaType = SchemaType.Element,
							Recurrance = Recurrance.ZeroToOne,
							RequiresReview = true)]
			get
			{
				// Never returns null, because the child is built on first read; this is what lets
				// ItemFieldMapDoc assign into a freshly created entry.
				return ( _mappedValue ?? ( _mappedValue = new LocalizedStringDoc( this ) ) );
			}
			set
			{
				// Copies the given text into the owned child rather than replacing it.
				MappedValue.Assign( value );
			}
		}

		//====================================================================================

		public void Assign( [NotNull] ItemFieldMapEntryDoc peer )
		{
			base.Assign( peer );
		}

		//====================================================================================

		protected override void DestroySubElements()
		{
			// Dropping the cache makes the next MappedValue read create a new child.
			_mappedValue = null;
		}
	}
}
