/*
 * A rectangular hot spot on an image, stored as integer top, left, width and height attributes,
 * with an associated header string and a sketch tag. Its CanAttach overrides keep all its children
 * of one type: the first child's type decides what may follow. Only an empty hot spot consults the
 * Header | PLItem mask.
 */
namespace Ixrerio.Data.SystemDoc
{

	using Core.Sys;

	//=========================================
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHHotSpotDoc : IHBaseDoc
	{
		internal static XMLTag TAG_NAME			= XMLTagStrings.GetTag ( "IHHOTSPOT" );

		private static readonly XMLTag ATTR_TOP	= XMLTagStrings.GetTag ( "top" );
		private static readonly XMLTag ATTR_LEFT	= XMLTagStrings.GetTag ( "left" );
		private static readonly XMLTag ATTR_WIDTH	= XMLTagStrings.GetTag ( "width" );
		private static readonly XMLTag ATTR_HEIGHT	= XMLTagStrings.GetTag ( "height" );

		private static readonly XMLTag ATTR_ASSOC_HEADER	= XMLTagStrings.GetTag ( "assocHeader" );
		private static readonly XMLTag ATTR_SKETCH_TAG		= XMLTagStrings.GetTag ( "sketch_ih_tag" );

		private const IHDocTypes		ATTACHABLE_TYPES	= IHDocTypes.Header
																 |IHDocTypes.PLItem;

		//==============================
		public IHHotSpotDoc() : base ( TAG_NAME )
		{
		}
		//==============================
		public IHHotSpotDoc( IHHotSpotDoc peer ) : base ( peer ) {	}

		//==============================
		public override bool CanAttach( IHBaseDoc newDoc )
		{
			// The first child is read through CreateCorrectType, and once a child exists the mask
			// is ignored in favour of an exact Type match. Example: with an item node first,
			// another item attaches but a header is refused; while empty, either passes the mask
			// test.
			IHBaseDoc oldDoc;
			if( this.GetFirst( out oldDoc ) )
			{
				if( newDoc.Type == oldDoc.Type )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return base.CanAttach( newDoc );
		}
		//==============================
		public override bool CanAttach( IHDocTypes type )
		{
			// Applies the same first-child rule to a bare type value.
			IHBaseDoc oldDoc;
			if( this.GetFirst( out oldDoc ) )
			{
				if( oldDoc.Type == type )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return base.CanAttach( type );
		}
		//==============================
		public int Top
		{
			get
			{
				// IHImageDoc turns these values into right = Left + Width and bottom = Top +
				// Height.
				return this.ReadInt(ATTR_TOP);
			}
			set
			{
				this.Write(ATTR_TOP, value);
			}
		}
		//==============================
		public int Left
		{
			get
			{
				return this.ReadInt(ATTR_LEFT);
			}
			set
			{
				this.Write(ATTR_LEFT, value);
			}
		}
		//==============================
		public int Width
		{
			get
			{
				return this.ReadInt(ATTR_WIDTH);
			}
			set
			{
				this.Write(ATTR_WIDTH, value);
			}
		}
		//==============================
		public int Height
		{
			get
			{
				return this.ReadInt(ATTR_HEIGHT);
			}
			set
			{
				this.Write(ATTR_HEIGHT, value);
			}
		}

		//==============================
		public string AssociatedHeader
		{
			get
			{
				return ReadString( ATTR_ASSOC_HEADER );
			}
			set
			{
				Write( ATTR_ASSOC_HEADER, value );
			}
		}

		//==============================
		public string SketchTag
		{
			get
			{
				return ReadString( ATTR_SKETCH_TAG );
			}
			set
			{
				Write( ATTR_SKETCH_TAG, value );
			}
		}

		//==============================
		public override IHDocTypes AttachableTypes
		{
			get
			{
				return ATTACHABLE_TYPES;
			}
		}

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

		#endregion


		//==============================
		public override IHDocTypes Type
		{
			get
			{
				return IHDocTypes.HotSpot;
			}
		}
	}
}
