/*
 * Holds the ITEMS list of ItemDoc children and offers two read-only checks that scan it for items
 * of a given type. Both checks are excluded from the schema and store nothing.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class ItemsDoc : XactDocContainer<ItemDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

		#region Constructors
		public ItemsDoc()
			: base(TAG_NAME)
		{
		}

		public ItemsDoc( [NotNull] ItemsDoc peer )
			: base( peer )
		{
		}

		public ItemsDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		internal ItemsDoc(int empty)
			: base(default(XMLTag))
		{
		}
		#endregion

		#region XactDoc

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign([NotNull]ItemsDoc peer)
		{
			base.Assign( peer );
		}

		#endregion

		
		// methods

		#region Data Items

		public bool ItemImagesExist
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				ItemDoc item;
				// Walks the children with GetFirst then GetNext and stops at the first Image; with
				// an empty list GetFirst fails, so the result is false without entering the loop.
				if ( GetFirst( out item ) )
				{
					do
					{
						if ( item.Type == ItemType.Image )
						{
							return true;
						}
					} while ( GetNext( ref item ) );
				}

				return false;
			}
		}

		public bool SummaryRefItemsExist
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				ItemDoc item;
				// Same scan as ItemImagesExist, looking for a SummaryRef item instead.
				if( GetFirst( out item ) )
				{
					do
					{
						if( item.Type == ItemType.SummaryRef )
						{
							return true;
						}
					} while( GetNext( ref item ) );
				}

				return false;
			}
		}
		#endregion
	}
}
