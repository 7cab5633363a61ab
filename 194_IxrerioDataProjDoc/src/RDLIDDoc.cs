using System.Collections.Generic;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class RDLIDDoc: XactDoc
	{
		#region Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public RDLIDDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDLIDDoc( RDLIDDoc peer ) : base( peer ) { }

		/// <summary>
		/// Constructor unattached to a parent.
		/// </summary>
		/// <param name="parent">Parent document.</param>
		public RDLIDDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		/// <summary>
		/// Clears the cached group, BSC items and breakdown; each getter rebuilds its wrapper on
		/// next access.
		/// </summary>
		protected override void DestroySubElements()
		{
			_group = null;
			_bscItems= null;
			_breakDown = null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Beginning of the group structure.  This contains multiple LineItemDoc's under
		/// multiple subgroups.
		/// </summary>
		public LIGroupDoc Group
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true,
				Documentation = "Root Group element.  This is the head element for the grouping structure." )]
			get
			{
				if( _group == null )
					_group = new LIGroupDoc( this );
				return _group;
			}
			// Copies the given group into the existing child through Assign instead of replacing
			// the reference.
			set { Group.Assign( value ); }
		}

		/// <summary>
		/// List of BSC Items.
		/// </summary>
		public LIBSCItemsDoc BSCItems
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if( _bscItems == null )
					_bscItems = new LIBSCItemsDoc( this );
				return _bscItems;
			}
			set { BSCItems.Assign( value ); }
		}

		/// <summary>
		/// Coverage breakdown for the line items.
		/// </summary>
		public LICovBrkDownDoc BreakDown
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if( _breakDown == null )
					_breakDown = new LICovBrkDownDoc( this );
				return _breakDown;
			}
			set { BreakDown.Assign( value ); }
		}
		#endregion

		#region Constants

		/// <summary>
		/// Element name in stored documents; changing it makes existing line item detail
		/// unreadable.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "LINE_ITEM_DETAIL" );

		#endregion

		#region Variables

		LIGroupDoc _group;
		LIBSCItemsDoc _bscItems;
		LICovBrkDownDoc _breakDown;

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		/// <summary>
		/// Typed overload for copying another line item detail document; all copying happens in the
		/// base Assign.
		/// </summary>
		public void Assign( RDLIDDoc peer ) { base.Assign( peer ); }

	}
}
