using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	/// <summary>
	/// Container element whose schema child is VenAttNoteDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	[SchemaElement( AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenAttNoteDoc" )]
	public class VenAttNotesDoc : XactDoc
	{
		#region Constructors
		public VenAttNotesDoc()
			: base( TAG_NAME )
		{
		}

		public VenAttNotesDoc( VenAttNotesDoc peer )
			: base( peer )
		{
		}

		public VenAttNotesDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Counts the child elements; it is excluded from the schema and is not serialized.
		/// </summary>
		public int Count
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return GetChildCount(); }
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Public methods
		public void Append( VenAttNoteDoc noteItem )
		{
			// Notes keep the order in which they are appended; the Number values are not checked
			// here.
			AppendChild( noteItem );
		}

		/// <summary>
		/// Assign the values from the peer to the attached notes tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenAttNotesDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for attached notes element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "AttachedNotes" );
		#endregion
	}
}
