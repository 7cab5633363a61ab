/*
 * Extends the shared history-entry type with the INVENTORY_ENTRY tag and an optional DocumentsDoc
 * child, which is created on first access and dropped when sub-elements are destroyed.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public partial class InventoryHistoryEntryDoc : BaseHistoryEntryDoc
	{

		//====================================================================================

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "INVENTORY_ENTRY" );

		/// <summary>
		/// Cache for the Documents child; null until Documents is first read.
		/// </summary>
		private DocumentsDoc _documents;

		//====================================================================================

		public InventoryHistoryEntryDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public InventoryHistoryEntryDoc( [NotNull] InventoryHistoryEntryDoc peer )
		: base( peer )
		{
		}

		//====================================================================================

		public DocumentsDoc Documents
		{
			[SchemaMethod( SchemaType = SchemaType.Element,
							Recurrance = Recurrance.ZeroToOne,
							RequiresReview = true)]
			get
			{
				// Builds the child with this entry as its parent the first time it is read, so the
				// getter never returns null.
				return ( _documents ?? ( _documents = new DocumentsDoc( this ) ) );
			}
			set
			{
				// Copies the given value into this entry's own child instead of replacing the
				// reference.
				Documents.Assign( value );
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
			base.DestroySubElements();
			// Clearing the cache makes the next Documents read build a fresh child.
			_documents = null;
		}

		//====================================================================================

		public void Assign( [NotNull] InventoryHistoryEntryDoc peer )
		{
			base.Assign( peer );
		}
	}
}
