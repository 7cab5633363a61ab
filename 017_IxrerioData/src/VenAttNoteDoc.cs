/*
 * Wraps one "Note" XML element and exposes its number, note text and internalNote flag as typed
 * properties that read and write attributes through the XactDoc base. Instances are built with no
 * arguments, from a peer note, or with a parent document, and the attached notes container appends
 * them as children.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class VenAttNoteDoc : XactDoc
	{
		#region Constructors
		public VenAttNoteDoc()
			: base( TAG_NAME )
		{
		}

		public VenAttNoteDoc( VenAttNoteDoc peer )
			: base( peer )
		{
		}

		public VenAttNoteDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public int Number
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "Number of the note.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadInt( ATTR_NUMBER ); }
			set { Write( ATTR_NUMBER, value ); }
		}

		public string Note
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Documentation = "The note.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadString( ATTR_NOTE ); }
			set { Write( ATTR_NOTE, value ); }
		}

		/// <summary>
		/// Backed by the attribute "internalNote", not "internal", so XML produced or read
		/// elsewhere must use that name. The schema lists it as optional, while Number and Note are
		/// required.
		/// </summary>
		public bool Internal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Documentation = "Is the note internal.", Use = SchemaUsage.optional, RequiresReview = true )]
			get { return ReadBool( ATTR_INTERNAL ); }
			set { Write( ATTR_INTERNAL, value ); }
		}

		/// <summary>
		/// The detached note class uses this same "Note" element name; the internalNote attribute
		/// is what this class adds over it.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "Note" );
		private static readonly XMLTag ATTR_NUMBER = XMLTagStrings.GetTag( "number" );
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag( "note" );
		private static readonly XMLTag ATTR_INTERNAL = XMLTagStrings.GetTag( "internalNote" );
		#endregion
	}
}
