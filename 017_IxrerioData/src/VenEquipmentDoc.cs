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
	public class VenEquipmentDoc : XactDoc
	{
		#region Constructors
		public VenEquipmentDoc()
			: base( TAG_NAME )
		{
		}

		public VenEquipmentDoc( VenEquipmentDoc peer )
			: base( peer )
		{
		}

		public VenEquipmentDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Element name comes from the static tag, so every instance serializes as the Equipment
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
		/// Total equipment components
		/// </summary>
		public double Total
		{
			// Schema limits: monetary, two fraction digits, no negatives, at most 999999999.99,
			// and the attribute is required.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, FractionDigits = 2,
				MaxInclusive = 999999999.99, AllowNeg = false, Documentation = "The total for equipments.", Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDoubleLocalized( ATTR_EQUIP_TOTAL ); }
			// Uses WriteLocalized, while the material total uses WriteLocalizedEmptyIsSig; keep
			// the difference in mind before aligning them.
			set { WriteLocalized( ATTR_EQUIP_TOTAL, value ); }
		}
		#endregion

		#region Public methods
		public void Append( VenCompDoc compItem )
		{
			// Children are appended in call order, and Count reflects the number appended.
			AppendChild( compItem );
		}

		/// <summary>
		/// Assign the values from the peer to the equipment summary tag.
		/// </summary>
		/// <param name="peer">The item to assign from.</param>
		public void Assign( VenEquipmentDoc peer )
		{
			base.Assign( peer );
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for equipment summary element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "Equipment" );

		/// <summary>
		/// Total equipment components
		/// </summary>
		private static readonly XMLTag ATTR_EQUIP_TOTAL = XMLTagStrings.GetTag( "equipmentTotal" );
		#endregion
	}
}
