/*
 * Maps the exterior walls section of a claim document onto seven yes/no finish flags and one
 * free-text description. Each property is a thin wrapper: the getter calls the inherited ReadBool
 * or ReadString with a static attribute tag, and the setter calls Write with that same tag. The
 * class keeps no state of its own beyond these static tags. The constructors create the element on
 * its own, from a peer, or under a parent. EleTag reports the element name to the base.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class ExtWallsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IExtWallsDoc
	{
		/// <summary>
		/// Element name used by the parameterless and parent constructors and by EleTag; both
		/// reading and writing depend on it.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EXTWALLS" );

		/// <summary>
		/// Attribute keys. Several property names differ from the stored names; for example,
		/// MetalSiding uses "metal", StoneBrickVeneer uses "stoneBrick" and Unfinished uses
		/// "unfinished".
		/// </summary>
		internal static readonly XMLTag ATTR_DESC   = XMLTagStrings.GetTag( "desc" );		// string
		internal static readonly XMLTag ATTR_METAL  = XMLTagStrings.GetTag( "metal" );		// boolean
		internal static readonly XMLTag ATTR_OTHER  = XMLTagStrings.GetTag( "other" );		// boolean
		internal static readonly XMLTag ATTR_STONE  = XMLTagStrings.GetTag( "stoneBrick" );	// boolean
		internal static readonly XMLTag ATTR_STUCCO = XMLTagStrings.GetTag( "stucco" );		// boolean
		internal static readonly XMLTag ATTR_UNFIN  = XMLTagStrings.GetTag( "unfinished" );	// boolean
		internal static readonly XMLTag ATTR_VINYL  = XMLTagStrings.GetTag( "vinyl" );		// boolean
		internal static readonly XMLTag ATTR_WOOD   = XMLTagStrings.GetTag( "wood" );		// boolean

		#region > ctor <
		/// <summary>
		/// The parameterless form creates an element with this tag and no parent, the peer form
		/// hands an existing walls document to the base, and the parent form creates the element
		/// under the given document.
		/// </summary>
		public ExtWallsDoc()
			: base( ExtWallsDoc.TAG_NAME )
		{ }
		public ExtWallsDoc( [ NotNull ] ExtWallsDoc peer )
			: base( peer )
		{ }
		public ExtWallsDoc( [ NotNull ] XactDoc parent )
			: base( parent, ExtWallsDoc.TAG_NAME )
		{ }
		#endregion

		public string Description
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( ExtWallsDoc.ATTR_DESC );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_DESC, value );
			}
		}

		public bool MetalSiding
		{
			// Declared to the schema as a required boolean attribute flagged for review. The
			// getter and setter both use the "metal" key.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_METAL );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_METAL, value );
			}
		}

		public bool Other
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_OTHER );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_OTHER, value );
			}
		}

		public bool StoneBrickVeneer
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_STONE );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_STONE, value );
			}
		}

		public bool Stucco
		{
			// Maps directly onto the "stucco" attribute; the getter and setter share the key.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_STUCCO );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_STUCCO, value );
			}
		}

		public bool Unfinished
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_UNFIN );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_UNFIN, value );
			}
		}

		public bool VinylSiding
		{
			// Stored under "vinyl" even though the property is named VinylSiding.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_VINYL );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_VINYL, value );
			}
		}

		public bool WoodSiding
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtWallsDoc.ATTR_WOOD );
			}
			set
			{
				Write( ExtWallsDoc.ATTR_WOOD, value );
			}
		}

		/// <summary>
		/// Gives the base the same tag the constructors use, so the element name is defined once.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return ExtWallsDoc.TAG_NAME;
			}
		}
	}
}
