using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// One phone entry, with the number, extension, type and primary flag held as attributes.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDPhoneDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		public static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "PHONE" );
		/// <summary>
		/// These attribute tags are internal while TAG_NAME is public, since RDPhonesDoc and other
		/// callers match on the element tag.
		/// </summary>
		internal static readonly Core.Sys.XMLTag 
			ATTR_PHONE = Core.Sys.XMLTagStrings.GetTag( "phone" ),
			ATTR_EXT = Core.Sys.XMLTagStrings.GetTag( "ext" ),
			ATTR_TYPE = Core.Sys.XMLTagStrings.GetTag( "type" ),
			ATTR_PRIMARY = Core.Sys.XMLTagStrings.GetTag( "primary" );
		
		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDPhoneDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDPhoneDoc()
			: base( TAG_NAME )
		{
		}

        public RDPhoneDoc( RDPhoneDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDPhoneDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDPhoneDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region properties
		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		
        
		/// <summary>
		/// Gets and sets the type of phone.
		/// </summary>
		public string Type
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
	            MaxLength=12, Documentation = "The type of phone number.(Example: Home, Cell, etc.)", RequiresReview=true)]
			get { return ReadString( ATTR_TYPE ); }
			set { Write( ATTR_TYPE, value ); }
		}

		/// <summary>
		/// Gets and sets the phone number.
		/// </summary>
		public string Phone
		{
			// The documented format is NNN-NNN-NNNN or NNN-NNNN, but no pattern enforces it; only
			// the 20-character limit applies.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength=20, Documentation = "The phone number.  It contains dashes between the numbers NNN-NNN-NNNN or NNN-NNNN.", RequiresReview=true)]
			get { return ReadString( ATTR_PHONE ); }
			set { Write( ATTR_PHONE, value ); }
		}

		/// <summary>
		/// Gets and sets the phone extension.
		/// </summary>
		public string Extension
		{
			// Digits only. The pattern also matches an empty string, so a blank extension passes
			// even though the attribute is required.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,Pattern=@"[0-9]*",
	            MaxLength = 20, Documentation = "The extension part of the phone number.", RequiresReview = true)]
			get { return ReadString( ATTR_EXT ); }
			set { Write( ATTR_EXT, value ); }
		}
		
		/// <summary>
		/// Gets and sets if this phone is the primary phone number or not.
		/// </summary>
		public bool Primary
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required,
				Documentation = "Is this phone the primary phone number?", RequiresReview=true)]
			get { return ReadBool( ATTR_PRIMARY ); }
			set
			{
				// Writes only on an actual change, so setting the same value again does not move
				// the element.
				if( Primary != value )
				{
					Write( ATTR_PRIMARY, value );
					// Becoming primary moves the element to the front of its siblings, so the
					// primary phone is listed first. Clearing the flag leaves the position
					// unchanged.
					if( value ) //Pretty much always reposition the element if the Phone has been saved as the primary.
						MoveToFront();
				}
			}
		}


		#endregion properties
		
	}
}
