/*
 * Defines four pairs of document types, each pairing a single item info doc with a collection doc
 * for one kind of question section. Every class passes its own static XMLTag to its base
 * constructor and also returns it from the EleTag override, so a doc's element tag matches the one
 * it was built with. In each pair, the collection's CreateItemInfoDoc override returns a new
 * instance of the matching item class, and that override is the only code link between the two.
 * The copy constructors and Assign methods take a peer of exactly the same class, so through them
 * a doc of one pair cannot be filled from another pair.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	// ***********************************************************************
	// SignalView Item Further Info Items
	// ***********************************************************************

	// XVKitItemInfoDoc **********************************************************

	public class XVKitItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVKitItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// This class adds no instance fields, so the copy consists entirely of what the base
		/// constructor takes from peer.
		/// </summary>
		public XVKitItemInfoDoc([NotNull] XVKitItemInfoDoc peer) :
			base( peer )
		{
		}

		/// <summary>
		/// TAG_NAME can be used in this initializer because static field initializers run before
		/// the first instance constructor executes.
		/// </summary>
		public XVKitItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVKitItemInfoDoc peer )
		{
			// Without the cast, overload resolution would pick this method again and recurse
			// endlessly, rather than reaching the base Assign.
			Assign( ( XVQuestionSectionItemInfoDoc )peer );
		}

		///////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			// This must stay equal to the tag passed to the constructors; reading the same static
			// field keeps them in step.
			get	{ return TAG_NAME; }
		}

		///////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_KIT_ITEM_INFO" );
	}

	// XVKitItemsInfoDoc *******************************************************

	public class XVKitItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVKitItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// The peer must be the same collection class, not just any XVQuestionSectionItemsInfoDoc.
		/// </summary>
		public XVKitItemsInfoDoc( [NotNull] XVKitItemsInfoDoc peer ) :
			base( peer )
		{
		}

		/// <summary>
		/// Creates a collection attached to parent, tagged XV_KIT_ITEMS_INFO.
		/// </summary>
		public XVKitItemsInfoDoc( [NotNull] XactDoc parent ) :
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
			// Returns a new parentless item doc whose type and tag match this collection; changing
			// it to another item class would break the tag pairing.
			return new XVKitItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_KIT_ITEMS_INFO" );
	}

	// XVBthItemInfoDoc **********************************************************

	public class XVBthItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVBthItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// The copy takes a peer of this exact class, so a doc from another pair cannot be passed
		/// in.
		/// </summary>
		public XVBthItemInfoDoc([NotNull] XVBthItemInfoDoc peer) :
			base( peer )
		{
		}

		public XVBthItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVBthItemInfoDoc peer )
		{
			// The upcast sends the call to the base Assign; the plain call would resolve to this
			// overload and recurse.
			Assign( ( XVQuestionSectionItemInfoDoc )peer );
		}

		///////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			// This matches the XV_BTH_ITEM_INFO tag given to the base constructor.
			get	{ return TAG_NAME; }
		}

		///////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_BTH_ITEM_INFO" );
	}

	// XVBthItemsInfoDoc *******************************************************

	public class XVBthItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVBthItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// This relies on the base copy from peer, because the class holds only its static tag.
		/// </summary>
		public XVBthItemsInfoDoc( [NotNull] XVBthItemsInfoDoc peer ) :
			base( peer )
		{
		}

		public XVBthItemsInfoDoc( [NotNull] XactDoc parent ) :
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
			// It is the factory for this collection's items and yields an XVBthItemInfoDoc with
			// the parameterless constructor's tag.
			return new XVBthItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_BTH_ITEMS_INFO" );
	}

	// XVBelrinexItemInfoDoc **********************************************************

	public class XVBelrinexItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVBelrinexItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// The peer is handed to the base unchanged, and this class has no fields of its own to
		/// copy.
		/// </summary>
		public XVBelrinexItemInfoDoc([NotNull] XVBelrinexItemInfoDoc peer) :
			base( peer )
		{
		}

		public XVBelrinexItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVBelrinexItemInfoDoc peer )
		{
			// The cast is needed so the base Assign runs instead of this method calling itself
			// forever.
			Assign( ( XVQuestionSectionItemInfoDoc )peer );
		}

		///////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			// Returns the same static tag that the constructors passed to the base.
			get	{ return TAG_NAME; }
		}

		///////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_BELRINEX_ITEM_INFO" );
	}

	// XVBelrinexItemsInfoDoc *******************************************************

	public class XVBelrinexItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVBelrinexItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// The copy constructor accepts only an XVBelrinexItemsInfoDoc, which keeps collections of
		/// different pairs apart.
		/// </summary>
		public XVBelrinexItemsInfoDoc( [NotNull] XVBelrinexItemsInfoDoc peer ) :
			base( peer )
		{
		}

		public XVBelrinexItemsInfoDoc( [NotNull] XactDoc parent ) :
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
			// Each call returns a separate new item doc, with no parent and the
			// XV_BELRINEX_ITEM_INFO tag.
			return new XVBelrinexItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_BELRINEX_ITEMS_INFO" );
	}
	
	// XVCCItemInfoDoc **********************************************************

	public class XVCCItemInfoDoc : XVQuestionSectionItemInfoDoc
	{
		///////////////////////
		// Construction/Destruction

		public XVCCItemInfoDoc() : 
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// The base does the copying; this class adds no state.
		/// </summary>
		public XVCCItemInfoDoc([NotNull] XVCCItemInfoDoc peer) :
			base( peer )
		{
		}

		public XVCCItemInfoDoc( [NotNull] XactDoc parent ) :
			base( parent, TAG_NAME )
		{
		}

		public void Assign( [NotNull] XVCCItemInfoDoc peer )
		{
			// The base-typed cast stops the call from resolving back to this overload and
			// recursing endlessly.
			Assign( ( XVQuestionSectionItemInfoDoc )peer );
		}

		///////////////////////
		// Methods V.I.

		protected override XMLTag EleTag
		{
			// This tag is shared with the constructors through the one static field, so the two
			// cannot drift apart.
			get	{ return TAG_NAME; }
		}

		///////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_CC_ITEM_INFO" );
	}

	// XVCCItemsInfoDoc *******************************************************

	public class XVCCItemsInfoDoc : XVQuestionSectionItemsInfoDoc
	{
		/////////////////////
		// Construction/Destruction

		public XVCCItemsInfoDoc() :
			base( TAG_NAME )
		{
		}

		/// <summary>
		/// Copies from a peer of this exact collection class, through the base constructor.
		/// </summary>
		public XVCCItemsInfoDoc( [NotNull] XVCCItemsInfoDoc peer ) :
			base( peer )
		{
		}

		public XVCCItemsInfoDoc( [NotNull] XactDoc parent ) :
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
			// Returns the item class paired with XVCCItemsInfoDoc, built parentless with the
			// XV_CC_ITEM_INFO tag.
			return new XVCCItemInfoDoc();
		}

		//////////////////////
		// Data

		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_CC_ITEMS_INFO" );
	}
}
