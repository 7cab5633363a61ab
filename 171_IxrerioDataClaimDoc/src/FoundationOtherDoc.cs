/*
 * Represents the "other" foundation child element: three yes/no flags, one each for concrete slab,
 * wood posts and other. Each getter and setter reads or writes one attribute through the inherited
 * ReadBool and Write, keyed by a static tag. The constructors create the element alone, from a
 * peer, or under a parent.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class FoundationOtherDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFoundationOtherDoc
	{
		/// <summary>
		/// TAG_NAME names the element, while ATTR_OTHER names a boolean attribute on that element;
		/// the two are separate fields.
		/// </summary>
		internal static readonly XMLTag TAG_NAME  = XMLTagStrings.GetTag( "OTHER" );
		internal static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag( "other" );		// boolean

		internal static readonly XMLTag ATTR_SLAB  = XMLTagStrings.GetTag( "concSlab" );	// boolean
		internal static readonly XMLTag ATTR_WOOD  = XMLTagStrings.GetTag( "woodPosts" );	// boolean

		#region > ctor <
		public FoundationOtherDoc()
			: base( FoundationOtherDoc.TAG_NAME )
		{ }
		public FoundationOtherDoc( [ NotNull ] FoundationOtherDoc peer )
			: base( peer )
		{ }
		public FoundationOtherDoc( [ NotNull ] XactDoc parent )
			: base( parent, FoundationOtherDoc.TAG_NAME )
		{ }
		#endregion

		public bool ConcreteSlab
		{
			// Declared as a required boolean attribute flagged for review and stored under
			// "concSlab".
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationOtherDoc.ATTR_SLAB );
			}
			set
			{
				Write( FoundationOtherDoc.ATTR_SLAB, value );
			}
		}

		public bool Other
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationOtherDoc.ATTR_OTHER );
			}
			set
			{
				Write( FoundationOtherDoc.ATTR_OTHER, value );
			}
		}

		public bool WoodPosts
		{
			// Stored under "woodPosts"; the getter and setter share the key.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( FoundationOtherDoc.ATTR_WOOD );
			}
			set
			{
				Write( FoundationOtherDoc.ATTR_WOOD, value );
			}
		}

		/// <summary>
		/// Returns the element tag the constructors use, so the element name is defined once.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return FoundationOtherDoc.TAG_NAME;
			}
		}
	}
}
