/*
 * Groups the material, equipment and labor summaries under one "ComponentSummary" element,
 * creating each child document lazily with this summary as its parent and caching it in a field.
 * Setting a child copies the given document into the cached one through Assign instead of
 * replacing the reference. DestroySubElements clears the cache so the next access builds a fresh
 * wrapper.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Data
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class VenCompSumDoc : XactDoc
	{
		#region Constructors
		public VenCompSumDoc()
			: base( TAG_NAME )
		{
		}

		public VenCompSumDoc( VenCompSumDoc peer )
			: base( peer )
		{
		}

		public VenCompSumDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		#region Public properties
		public VenMaterialDoc Material
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get { return _material ?? ( _material = new VenMaterialDoc( this ) ); }
			// Reads Material first, which creates the child if absent, then copies value into it,
			// so the cached child stays the one parented to this summary.
			set { Material.Assign( value ); }
		}

		public VenEquipmentDoc Equipment
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get { return _equipment ?? ( _equipment = new VenEquipmentDoc( this ) ); }
			set { Equipment.Assign( value ); }
		}

		public VenLaborDoc Labor
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get { return _labor ?? ( _labor = new VenLaborDoc( this ) ); }
			set { Labor.Assign( value ); }
		}
		#endregion

		#region Private methods
		protected override void DestroySubElements()
		{
			_material = null;
			_equipment = null;
			_labor = null;
		}
		#endregion

		#region Private variables
		/// <summary>
		/// The XMLTAG to use for the component summary element of this class
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ComponentSummary" );

		private VenMaterialDoc _material;
		private VenEquipmentDoc _equipment;
		private VenLaborDoc _labor;
		#endregion
	}
}
