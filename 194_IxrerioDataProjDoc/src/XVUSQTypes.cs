/*
 * Defines one pair of document types, an item info doc and a collection doc, each fixed to its own
 * static XML tag. The collection's CreateItemInfoDoc override returns the matching item class, so
 * items it creates carry the paired tag.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	// ***********************************************************************
	// SignalView Item Further Info Items
	// ***********************************************************************

	// XVUsItemInfoDoc **********************************************************

	public class XVUsItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVUsItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		public XVUsItemInfoDoc([NotNull] XVUsItemInfoDoc peer) :
			base( peer )
		{
		}

		/// <summary>
		/// TAG_NAME is already set here, since static initializers run before any instance
		/// constructor.
		/// </summary>
		public XVUsItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVUsItemInfoDoc peer )
		{
			// The cast to the base type selects the base Assign; the uncast call would bind to
			// this method and recurse without end.
			Assign( ( XVQuestionSectionItemInfoDoc )peer );
		}

		///////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			get	{ return TAG_NAME; }
		}

		///////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_US_ITEM_INFO" );
	}

	// XVUsItemsInfoDoc *******************************************************

	public class XVUsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVUsItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		public XVUsItemsInfoDoc( [NotNull] XVUsItemsInfoDoc peer ) :
			base( peer )
		{
		}

		public XVUsItemsInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}


		//////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			get	{ return TAG_NAME; }
		}

		public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
		{
			// Returns a new item doc built with the parameterless constructor, so it has no parent
			// and the XV_US_ITEM_INFO tag.
			return new XVUsItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_US_ITEMS_INFO" );
	}
}
