/*
 * Represents the piles part of the foundation: four yes/no material flags (concrete, steel, wood,
 * other) and an "other" description string. Each getter passes a static tag to the inherited
 * ReadBool or ReadString, and the matching setter passes the same tag to Write. The values
 * therefore live as attributes on the element. The constructors create the element alone, from a
 * peer, or under a parent.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class FoundationPilesDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFoundationPilesDoc
	{
		/// <summary>
		/// Element name shared by the parameterless and parent constructors and by EleTag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PILES" );

		/// <summary>
		/// Attribute keys. Each property uses exactly one key, and the trailing comment gives the
		/// stored type.
		/// </summary>
		internal static readonly XMLTag ATTR_CONC      = XMLTagStrings.GetTag( "concrete" );	// boolean
		internal static readonly XMLTag ATTR_STEEL     = XMLTagStrings.GetTag( "steel" );	// boolean
		internal static readonly XMLTag ATTR_WOOD      = XMLTagStrings.GetTag( "wood" );	// boolean
		internal static readonly XMLTag ATTR_OTHER     = XMLTagStrings.GetTag( "other" );	// boolean
		internal static readonly XMLTag ATTR_OTHER_DESC = XMLTagStrings.GetTag( "otherDesc" );	// string

		#region > ctor <
		public FoundationPilesDoc()
			: base( FoundationPilesDoc.TAG_NAME )
		{ }
		public FoundationPilesDoc( [ NotNull ] FoundationPilesDoc peer )
			: base( peer )
		{ }
		public FoundationPilesDoc( [ NotNull ] XactDoc parent )
			: base( parent, FoundationPilesDoc.TAG_NAME )
		{ }
		#endregion

		public bool Concrete
		{
			// Declared as a required boolean attribute flagged for review and stored under
			// "concrete".
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPilesDoc.ATTR_CONC );
			}
			set
			{
				Write( FoundationPilesDoc.ATTR_CONC, value );
			}
		}

		public bool Steel
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPilesDoc.ATTR_STEEL );
			}
			set
			{
				Write( FoundationPilesDoc.ATTR_STEEL, value );
			}
		}

		public bool Wood
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPilesDoc.ATTR_WOOD );
			}
			set
			{
				Write( FoundationPilesDoc.ATTR_WOOD, value );
			}
		}

		public bool Other
		{
			// Boolean flag stored under "other"; the accompanying text lives in the separate
			// "otherDesc" attribute.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPilesDoc.ATTR_OTHER );
			}
			set
			{
				Write( FoundationPilesDoc.ATTR_OTHER, value );
			}
		}

		public string OtherDesc
		{
			// Read and written as a string rather than a boolean, under the "otherDesc" key.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( FoundationPilesDoc.ATTR_OTHER_DESC );
			}
			set
			{
				Write( FoundationPilesDoc.ATTR_OTHER_DESC, value );
			}
		}

		/// <summary>
		/// Returns the "PILES" tag that the constructors also pass to the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return FoundationPilesDoc.TAG_NAME;
			}
		}
	}
}
