using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	/// <summary>
	/// Container element whose schema child is VenDetNoteDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	[SchemaElement( AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenDetNoteDoc" )]
	public class VenDetNotesDoc : XactDoc
	{
		#region Constructors
		public VenDetNotesDoc()
			: base( TAG_NAME )
		{
		}

		public VenDetNotesDoc( VenDetNotesDoc peer )
			: base( peer )
		{
		}

		public VenDetNotesDoc( XactDoc parent )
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
		public void Append( VenDetNoteDoc noteItem )
		{
			// Notes keep the order in which they are appended; the Number values are not checked
			// here.
			AppendChild( noteItem );
		}

		/// <summary>
		/// Assign the values from the peer to the detached notes tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenDetNotesDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for detached notes element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DetachedNotes" );
		#endregion
	}
}
