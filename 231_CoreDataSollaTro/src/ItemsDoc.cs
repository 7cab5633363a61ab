/*
 * Holds ItemDoc children under one ITEMS element; an instance can be built empty, under a parent
 * document, or as a copy of a peer.
 */
using Core.Sys;
using Core.Data;


namespace Core.Data.SollaTro
{
	public partial class ItemsDoc : XactDocContainer<ItemDoc>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

		//====================================================================================

		public ItemsDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public ItemsDoc( [NotNull]XactDoc parent )
		: base( parent, TAG_NAME)
		{
		}

		//====================================================================================

		public ItemsDoc( [NotNull]ItemsDoc peer )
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

		public void Assign( [NotNull]ItemsDoc peer )
		{
			// Typed copy entry point that hands the whole item list to the base container's
			// Assign.
			base.Assign( peer );
		}
	}
}
