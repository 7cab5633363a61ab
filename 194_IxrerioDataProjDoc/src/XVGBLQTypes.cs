/*
 * Defines one pair of document types for a kind of question section item info: a single item doc
 * and a collection doc. Each class binds to a fixed XML tag held in a static field, and the
 * collection's CreateItemInfoDoc override yields the matching item class, so the pair stays linked
 * by both tag and type.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	// ***********************************************************************
	// SignalView Item Further Info Items
	// ***********************************************************************

	// XVGBLItemInfoDoc **********************************************************

	public class XVGBLItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVGBLItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		public XVGBLItemInfoDoc([NotNull] XVGBLItemInfoDoc peer) :
			base( peer )
		{
		}

		public XVGBLItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVGBLItemInfoDoc peer )
		{
			// The cast makes overload resolution choose the base-class Assign; without it the call
			// would bind to this same method and recurse until the stack overflows.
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

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_GBL_ITEM_INFO" );
	}

	// XVGBLItemsInfoDoc *******************************************************

	public class XVGBLItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVGBLItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		public XVGBLItemsInfoDoc( [NotNull] XVGBLItemsInfoDoc peer ) :
			base( peer )
		{
		}

		public XVGBLItemsInfoDoc( [NotNull] XactDoc parent ) :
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
			// Returns a new item doc built with the parameterless constructor, with no parent and
			// the XV_GBL_ITEM_INFO tag.
			return new XVGBLItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_GBL_ITEMS_INFO" );
	}

}
