using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	/// <summary>
	/// Container element whose schema child is VenBscDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	[SchemaElement( AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenBscDoc" )]
	public class VenBscsDoc : XactDoc
	{
		#region Constructors
		public VenBscsDoc()
			: base( TAG_NAME )
		{
		}

		public VenBscsDoc( VenBscsDoc peer )
			: base( peer )
		{
		}

		public VenBscsDoc( XactDoc parent )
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
		public void Append( VenBscDoc bscItem )
		{
			// Items keep the order in which they are appended.
			AppendChild( bscItem );
		}

		/// <summary>
		/// Assign the values from the peer to the BSC summary tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenBscsDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for BSCs summary element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "BaseServiceCharges" );
		#endregion
	}
}
