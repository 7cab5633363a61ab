using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	/// <summary>
	/// Container element whose schema child is VenCatDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	[SchemaElement( AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenCatDoc" )]
	public class VenCatSumDoc : XactDoc
	{
		#region Constructors
		public VenCatSumDoc()
			: base( TAG_NAME )
		{
		}

		public VenCatSumDoc( VenCatSumDoc peer )
			: base( peer )
		{
		}

		public VenCatSumDoc( XactDoc parent )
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
		public void Append( VenCatDoc catItem )
		{
			// Categories keep the order in which they are appended.
			AppendChild( catItem );
		}

		/// <summary>
		/// Assign the values from the peer to the category summary tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenCatSumDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for category summary element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CategorySummary" );
		#endregion
	}
}
