/*
 * Represents the walls part of the foundation: seven yes/no material flags and an "other"
 * description string. Each property reads or writes one attribute through the inherited ReadBool,
 * ReadString or Write, keyed by a static tag. There is no other state. Every attribute except
 * UnreinforcedBlock is declared required in its schema metadata; UnreinforcedBlock is declared
 * optional. The constructors create the element alone, from a peer, or under a parent.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class FoundationWallsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFoundationWallsDoc
	{
		/// <summary>
		/// Element name used by the parameterless and parent constructors and by EleTag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag( "WALLS" );

		/// <summary>
		/// Attribute keys. Block uses "block" and UnreinforcedBlock uses "unreinfBlock", so the two
		/// are separate attributes here.
		/// </summary>
		internal static readonly XMLTag ATTR_BLOCK      = XMLTagStrings.GetTag( "block" );		// boolean
		internal static readonly XMLTag ATTR_BRICK      = XMLTagStrings.GetTag( "brick" );		// boolean
		internal static readonly XMLTag ATTR_SHEAR      = XMLTagStrings.GetTag( "concShear" );	// boolean
		internal static readonly XMLTag ATTR_OTHER      = XMLTagStrings.GetTag( "other" );		// boolean
		internal static readonly XMLTag ATTR_PLYWOOD    = XMLTagStrings.GetTag( "plywood" );	// boolean
		internal static readonly XMLTag ATTR_RCONC      = XMLTagStrings.GetTag( "reinfConc" );	// boolean
		internal static readonly XMLTag ATTR_OTHER_DESC = XMLTagStrings.GetTag( "otherDesc" );	// string
		internal static readonly XMLTag ATTR_URBLOCK    = XMLTagStrings.GetTag( "unreinfBlock" );	// boolean

		#region > ctor <
		/// <summary>
		/// The parameterless and parent forms create the "WALLS" element; the peer form passes an
		/// existing walls document to the base.
		/// </summary>
		public FoundationWallsDoc()
			: base( FoundationWallsDoc.TAG_NAME )
		{ }
		public FoundationWallsDoc( [ NotNull ] FoundationWallsDoc peer )
			: base( peer )
		{ }
		public FoundationWallsDoc( [ NotNull ] XactDoc parent )
			: base( parent, FoundationWallsDoc.TAG_NAME )
		{ }
		#endregion

		public bool Block
		{
			// Declared as a required boolean attribute flagged for review and stored under
			// "block".
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_BLOCK );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_BLOCK, value );
			}
		}

		public bool Brick
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_BRICK );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_BRICK, value );
			}
		}

		public bool Other
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_OTHER );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_OTHER, value );
			}
		}

		public bool ReinforcedConcrete
		{
			// Stored under "reinfConc", which is separate from the "concShear" key used by
			// ReinforcedConcreteShear.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_RCONC );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_RCONC, value );
			}
		}

		public bool ReinforcedConcreteShear
		{
			// Stored under "concShear"; the getter and setter share the key.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_SHEAR );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_SHEAR, value );
			}
		}

		/// <summary>
		/// Marked optional in the schema, unlike the other attributes of this element. The
		/// unqualified ATTR_URBLOCK refers to the same static field as the qualified form used
		/// elsewhere.
		/// </summary>
		public bool UnreinforcedBlock
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool( ATTR_URBLOCK ); }
			set { Write( ATTR_URBLOCK, value ); }
		}

		public bool TreatedPlywood
		{
			// Stored under "plywood" even though the property is named TreatedPlywood.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationWallsDoc.ATTR_PLYWOOD );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_PLYWOOD, value );
			}
		}

		public string OtherDesc
		{
			// Declared as a required string attribute and stored under "otherDesc".
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( FoundationWallsDoc.ATTR_OTHER_DESC );
			}
			set
			{
				Write( FoundationWallsDoc.ATTR_OTHER_DESC, value );
			}
		}

		/// <summary>
		/// Returns the "WALLS" tag the constructors use, so the element name is defined once.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return FoundationWallsDoc.TAG_NAME;
			}
		}
	}
}
