/*
 * Holds one roof's inspection settings as attributes on a VI_ROOF element and owns two child
 * collections: depreciation items and roof slopes. The collection wrappers are created on first
 * access with this element as parent and cached in fields. DestroySubElements drops those cached
 * wrappers, so the next access builds new ones. The collection setters go through the getters, so
 * a wrapper exists before Assign receives the incoming value. Scalar properties read and write
 * attributes by tag with no range checks.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = true )]
    public class VIRoofDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_ROOF" );
        private static readonly XMLTag ATTR_ROOF_NAME = XMLTagStrings.GetTag( "roofName" );
        private static readonly XMLTag ATTR_SHINGLE_TYPE = XMLTagStrings.GetTag( "shingleType" );
        private static readonly XMLTag ATTR_LAYERS = XMLTagStrings.GetTag( "layers" );
        private static readonly XMLTag ATTR_PITCH = XMLTagStrings.GetTag( "pitch" );
        private static readonly XMLTag ATTR_WASTE = XMLTagStrings.GetTag( "waste" );
        private static readonly XMLTag ATTR_FELT = XMLTagStrings.GetTag( "felt" );
        private static readonly XMLTag ATTR_DRIP_EDGE = XMLTagStrings.GetTag( "dripEdge" );
        private static readonly XMLTag ATTR_SPACED_DECKING = XMLTagStrings.GetTag( "spacedDecking" );
        private static readonly XMLTag ATTR_HEIGHT_ALLOWANCE = XMLTagStrings.GetTag( "heightAllowance" );

        /// <summary>
        /// Cache for the depreciation items wrapper; it is null until DeprItems is first read, and
        /// again after DestroySubElements.
        /// </summary>
        private VIDeprItemsDoc _deprItems;
        /// <summary>
        /// Cache for the roof slopes wrapper, with the same lifetime as _deprItems.
        /// </summary>
        private VIRoofSlopesDoc _roofSlopes;

        public VIRoofDoc()
            : base( TAG_NAME )
        {
        }

        public VIRoofDoc( VIRoofDoc peer )
            : base( peer )
        {
        }

        public VIRoofDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        /// <summary>
        /// Clearing both caches forces DeprItems and RoofSlopes to build new wrappers on their next
        /// read instead of reusing the old ones.
        /// </summary>
        protected override void DestroySubElements()
        {
            _deprItems = null;
            _roofSlopes = null;
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Counts direct child elements of this roof through the base, not the slopes inside
        /// RoofSlopes; RoofSlopes.Count gives those.
        /// </summary>
        public int Count
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return GetChildCount(); }
        }

        public VIDeprItemsDoc DeprItems
        {
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
            get {
                // Because creation is lazy, reading the property never returns null; the wrapper
                // is created with this roof as its parent.
                if ( _deprItems == null )
                    _deprItems = new VIDeprItemsDoc( this );

                return _deprItems;
            }
            // The getter runs first, so the existing or newly created wrapper takes the value
            // through Assign and the cached reference stays the same object.
            set { DeprItems.Assign( value ); }
        }

        [NotNull()]
        public VIRoofSlopesDoc RoofSlopes
        {
            [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
            get {
                if ( _roofSlopes == null )
                    _roofSlopes = new VIRoofSlopesDoc( this );

                return _roofSlopes;
            }
            // As with DeprItems, the cached wrapper is kept and the value is handed to its Assign.
            set { RoofSlopes.Assign( value ); }
        }

        public string RoofName
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_ROOF_NAME ); }
            set { Write( ATTR_ROOF_NAME, value ); }
        }

        public string ShingleType
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_SHINGLE_TYPE ); }
            set { Write( ATTR_SHINGLE_TYPE, value ); }
        }

        /// <summary>
        /// Layers and Pitch are stored as free strings, so no numeric parsing or validation happens
        /// here.
        /// </summary>
        public string Layers
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_LAYERS ); }
            set { Write( ATTR_LAYERS, value ); }
        }

        public string Pitch
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_PITCH ); }
            set { Write( ATTR_PITCH, value ); }
        }

        public double Waste
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_WASTE ); }
            set { Write( ATTR_WASTE, value ); }
        }

        /// <summary>
        /// Flags are written with the xbool schema type and read back through ReadBool.
        /// </summary>
        public bool Felt
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_FELT ); }
            set { Write( ATTR_FELT, value ); }
        }

        public bool DripEdge
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_DRIP_EDGE ); }
            set { Write( ATTR_DRIP_EDGE, value ); }
        }

        public bool SpacedDecking
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_SPACED_DECKING ); }
            set { Write( ATTR_SPACED_DECKING, value ); }
        }

        public bool HeightAllowance
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_HEIGHT_ALLOWANCE ); }
            set { Write( ATTR_HEIGHT_ALLOWANCE, value ); }
        }
    }
}
