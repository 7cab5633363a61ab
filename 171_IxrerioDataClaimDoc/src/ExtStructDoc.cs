/*
 * Maps the exterior structure section of a claim document onto typed properties: six yes/no
 * construction flags and one free-text description. No values are held in fields of this class.
 * Each getter and setter passes one static tag to the inherited ReadBool, ReadString or Write, so
 * every value lives as an attribute of the underlying element. The constructors build a detached
 * element, build one from an existing peer, or create one under a parent document. The detached
 * and parent constructors use the same tag that EleTag reports.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class ExtStructDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IExtStructDoc
	{
		/// <summary>
		/// Element name passed to the base by the parameterless and parent constructors and
		/// returned by EleTag, so changing it renames the element on both the read path and the
		/// write path.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EXTSTRUCT" );

		/// <summary>
		/// Attribute keys for this element. Each property below reads and writes exactly one of
		/// these, and the trailing comment gives the type the property treats it as.
		/// </summary>
		internal static readonly XMLTag ATTR_BLOCK = XMLTagStrings.GetTag( "concBlock" );	// boolean
		internal static readonly XMLTag ATTR_BRICK = XMLTagStrings.GetTag( "brickStone" );	// boolean
		internal static readonly XMLTag ATTR_RCONC = XMLTagStrings.GetTag( "reinfConc" );	// boolean
		internal static readonly XMLTag ATTR_DESC  = XMLTagStrings.GetTag( "desc" );		// string
		internal static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag( "other" );		// boolean
		internal static readonly XMLTag ATTR_STEEL = XMLTagStrings.GetTag( "steelGlass" );	// boolean
		internal static readonly XMLTag ATTR_WOOD  = XMLTagStrings.GetTag( "woodStud" );	// boolean

		#region > ctor <
		public ExtStructDoc()
			: base( ExtStructDoc.TAG_NAME )
		{ }
		public ExtStructDoc( [ NotNull ] ExtStructDoc peer )
			: base( peer )
		{ }
		public ExtStructDoc( [ NotNull ] XactDoc parent )
			: base( parent, ExtStructDoc.TAG_NAME )
		{ }
		#endregion

		public bool BrickOrStone
		{
			// The schema attribute on the getter describes the value as a required boolean
			// attribute flagged for review. The setter writes to the same key the getter reads, so
			// a written value comes back through the getter.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_BRICK );
			}
			set
			{
				Write( ExtStructDoc.ATTR_BRICK, value );
			}
		}

		public bool ConcreteBlock
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_BLOCK );
			}
			set
			{
				Write( ExtStructDoc.ATTR_BLOCK, value );
			}
		}

		public string Description
		{
			// Unlike the flags, this property goes through ReadString and writes the "desc"
			// attribute as text.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( ExtStructDoc.ATTR_DESC );
			}
			set
			{
				Write( ExtStructDoc.ATTR_DESC, value );
			}
		}

		public bool Other
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_OTHER );
			}
			set
			{
				Write( ExtStructDoc.ATTR_OTHER, value );
			}
		}

		public bool ReinforcedConcrete
		{
			// Reads and writes the "reinfConc" key; the property name is longer than the stored
			// attribute name.
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_RCONC );
			}
			set
			{
				Write( ExtStructDoc.ATTR_RCONC, value );
			}
		}

		public bool SteelAndGlass
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_STEEL );
			}
			set
			{
				Write( ExtStructDoc.ATTR_STEEL, value );
			}
		}

		public bool WoodStud
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadBool( ExtStructDoc.ATTR_WOOD );
			}
			set
			{
				Write( ExtStructDoc.ATTR_WOOD, value );
			}
		}

		/// <summary>
		/// Returns the same tag the constructors hand to the base class, so the element name is
		/// defined once for this type.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return ExtStructDoc.TAG_NAME;
			}
		}
	}
}
