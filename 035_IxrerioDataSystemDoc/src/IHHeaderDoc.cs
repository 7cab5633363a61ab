/*
 * A heading node of the item hierarchy that reports type Header. It keeps a DisplayString
 * attribute separate from its Description, and its mask accepts more child types than any other
 * node type here.
 */
namespace Ixrerio.Data.SystemDoc
{

	using Core.Sys;

	//=========================================
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHHeaderDoc : IHBaseDoc
	{
		internal static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag ( "IHHEADER" );
		internal static readonly XMLTag ATTR_DISPLAY_STRING	= XMLTagStrings.GetTag ( "dispString" );

		/// <summary>
		/// Through the inherited CanAttach, headers take nested headers, images, data and item
		/// nodes, and anything typed ItemQuality. Hot spots are not in this mask; image nodes
		/// accept them instead.
		/// </summary>
		private const IHDocTypes		ATTACHABLE_TYPES		= IHDocTypes.Header
																 |IHDocTypes.Image
																 |IHDocTypes.ItemQuality
																 |IHDocTypes.Data
																 |IHDocTypes.PLItem;

		#region ==================================== PUBLIC METHODS =============================

		//==============================
		public IHHeaderDoc() : base( TAG_NAME )
		{
		}
		//==============================
		public IHHeaderDoc( IHHeaderDoc peer ) : base( peer ) {	}

		//==============================
		public IHHeaderDoc( XactDoc parent ) : base( parent, TAG_NAME ) {	}

		//==============================
		public void Assign(IHHeaderDoc peer)
		{
			base.Assign(peer);
		}

		//==============================

		#endregion // PUBLIC METHODS

		#region PROPERTIES

		//==============================
		public override IHDocTypes AttachableTypes
		{
			get
			{
				return ATTACHABLE_TYPES;
			}
		}
		//==============================
		public override IHDocTypes Type
		{
			get
			{
				return IHDocTypes.Header;
			}
		}

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

		#endregion


		//==============================
		public string DisplayString
		{
			get
			{
				// Independent of Description, which holds the element's text value.
				return ReadString( ATTR_DISPLAY_STRING );
			}
			set
			{
				Write( ATTR_DISPLAY_STRING, value );
			}		}


		#endregion // PROPERTIES

	}
}
