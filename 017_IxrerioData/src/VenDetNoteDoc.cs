/*
 * Represents one detached note as a "Note" XML element with a required number and note text stored
 * in attributes. It matches the attached note class except that it has no internalNote flag, and
 * the detached notes container appends it as a child.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class VenDetNoteDoc : XactDoc
	{
		#region Constructors
		public VenDetNoteDoc()
			: base( TAG_NAME )
		{
		}

		public VenDetNoteDoc( VenDetNoteDoc peer )
			: base( peer )
		{
		}

		public VenDetNoteDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Read with ReadInt and written with the base Write; the schema metadata on the getter
		/// marks it required and non-negative.
		/// </summary>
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

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "Note" );
		private static readonly XMLTag ATTR_NUMBER = XMLTagStrings.GetTag( "number" );
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag( "note" );
		#endregion
	}
}
