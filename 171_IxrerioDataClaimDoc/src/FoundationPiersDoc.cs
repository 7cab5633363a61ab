/*
 * Represents the piers part of the foundation: five yes/no material flags and a text attribute for
 * an "other" description. Every property reads or writes one attribute of the element through the
 * inherited ReadBool, ReadString or Write, keyed by one of the static tags. No other state is
 * kept. The constructors create the element alone, copy it from a peer, or create it under a
 * parent document.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class FoundationPiersDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFoundationPiersDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PIERS" );

		/// <summary>
		/// Attribute keys. Note that ATTR_BLOCK ("block") is the key for UnreinforcedBlock, while
		/// ReinforcedBlock uses ATTR_RBLOCK ("reinfBlock").
		/// </summary>
		internal static readonly XMLTag ATTR_BLOCK      = XMLTagStrings.GetTag( "block" );		// boolean
		internal static readonly XMLTag ATTR_BRICK      = XMLTagStrings.GetTag( "brick" );		// boolean
		internal static readonly XMLTag ATTR_OTHER      = XMLTagStrings.GetTag( "other" );		// boolean
		internal static readonly XMLTag ATTR_RBLOCK     = XMLTagStrings.GetTag( "reinfBlock" );	// boolean
		internal static readonly XMLTag ATTR_RCONC      = XMLTagStrings.GetTag( "reinfConc" );	// boolean
		internal static readonly XMLTag ATTR_OTHER_DESC = XMLTagStrings.GetTag( "otherDesc" );	// string

		#region > ctor <
		/// <summary>
		/// The parameterless and parent forms create the element named "PIERS"; the peer form
		/// passes an existing piers document to the base.
		/// </summary>
		public FoundationPiersDoc()
			: base( FoundationPiersDoc.TAG_NAME )
		{ }
		public FoundationPiersDoc( [ NotNull ] FoundationPiersDoc peer )
			: base( peer )
		{ }
		public FoundationPiersDoc( [ NotNull ] XactDoc parent )
			: base( parent, FoundationPiersDoc.TAG_NAME )
		{ }
		#endregion

		public bool Brick
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPiersDoc.ATTR_BRICK );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_BRICK, value );
			}
		}

		public bool Other
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPiersDoc.ATTR_OTHER );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_OTHER, value );
			}
		}

		public bool ReinforcedBlock
		{
			// Stored under "reinfBlock", so this flag is independent of the "block" key read by
			// UnreinforcedBlock.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPiersDoc.ATTR_RBLOCK );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_RBLOCK, value );
			}
		}

		public bool ReinforcedConcrete
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPiersDoc.ATTR_RCONC );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_RCONC, value );
			}
		}

		/// <summary>
		/// This property reads and writes ATTR_BLOCK, whose stored name is "block". Renaming the
		/// property does not change the stored attribute name; only the tag string does.
		/// </summary>
		public bool UnreinforcedBlock
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationPiersDoc.ATTR_BLOCK );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_BLOCK, value );
			}
		}

		public string OtherDesc
		{
			// Declared to the schema as a required string attribute, unlike the boolean flags, and
			// stored under "otherDesc".
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( FoundationPiersDoc.ATTR_OTHER_DESC );
			}
			set
			{
				Write( FoundationPiersDoc.ATTR_OTHER_DESC, value );
			}
		}

		/// <summary>
		/// Reports the same "PIERS" tag the constructors use.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return FoundationPiersDoc.TAG_NAME;
			}
		}
	}
}
