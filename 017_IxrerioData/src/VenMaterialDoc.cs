using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	/// <summary>
	/// Class attribute declares that this document stores totals without computing them; in the
	/// schema it is the container for VenCompDoc items.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	[SchemaElement( AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenCompDoc" )]
	public class VenMaterialDoc : XactDoc
	{
		#region Constructors
		public VenMaterialDoc()
			: base( TAG_NAME )
		{
		}

		public VenMaterialDoc( VenMaterialDoc peer )
			: base( peer )
		{
		}

		public VenMaterialDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Element name comes from the static tag, so every instance serializes as the Material
		/// element.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// ReadOnly Property
		/// </summary>
		public int Count
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return GetChildCount(); }
		}

		/// <summary>
		/// Total material components
		/// </summary>
		public double Total
		{
			// Schema limits: monetary, two fraction digits, no negatives, at most 999999999.99,
			// and the attribute is required.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "The total for materials.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDoubleLocalized( ATTR_MAT_TOTAL ); }
			// Written with WriteLocalizedEmptyIsSig, unlike the equipment total's WriteLocalized.
			set { WriteLocalizedEmptyIsSig( ATTR_MAT_TOTAL, value ); }
		}
		#endregion

		#region Public methods
		public void Append( VenCompDoc compItem )
		{
			// Children are appended in call order, and Count reflects the number appended.
			AppendChild( compItem );
		}

		/// <summary>
		/// Assign the values from the peer to the material summary tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenMaterialDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for material summary element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "Material" );

		/// <summary>
		/// Total material for components
		/// </summary>
		private static readonly XMLTag ATTR_MAT_TOTAL = XMLTagStrings.GetTag( "materialTotal" );
		#endregion
	}
}
