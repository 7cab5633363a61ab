/*
 * A single tax jurisdiction element with a name, a price-list id, a primary flag and a lazily
 * created sales-taxes child. Renaming and setting the primary flag both reach up to the parent
 * JurisdictionsDoc. A rename is rejected when a sibling already uses the name, and marking one
 * jurisdiction primary first clears the flag on every sibling.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified( NoMonetaryCalculations = true )]
    public class JurisdictionDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "JURISDICTION" );
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag( "name" );
        private static readonly XMLTag ATTR_IS_PRIMARY = XMLTagStrings.GetTag( "isPrimary" );
        private static readonly XMLTag ATTR_PL_ID = XMLTagStrings.GetTag( "plID" );


        public JurisdictionDoc()
            : base( TAG_NAME )
        {
        }

        public JurisdictionDoc( JurisdictionDoc peer )
            : base( peer )
        {
        }

        public JurisdictionDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( JurisdictionDoc peer )
        {
            base.Assign( peer );
        }

        public string Name => ReadString( ATTR_NAME );

        /// <summary>
        /// The price list's id (named by Ixrerio.MP.Proj's tax jurisdiction list; read from "plID", as
        /// PLInfoDoc keeps it).
        /// </summary>
        public string PLId => ReadString( ATTR_PL_ID );

        /// <summary>
        /// This is a no-op when the name is unchanged, so renaming to the same name never throws.
        /// The duplicate check runs only when a parent exists, and the thrown exception carries the
        /// next free name from GetNextAvailJurisdictionName. After writing, the element is
        /// repositioned by its name attribute.
        /// </summary>
        public void SetJurisdictionNameRaw( String name )
        {
            if( Name == name )
                return;

            XactDoc parent = new XactDoc();
            if( GetParent( parent ) )
            {
                JurisdictionsDoc jd = new JurisdictionsDoc();
                jd.CloneReferenceFrom( parent );

                if( jd.Get( name, out JurisdictionDoc _ ) )
                {
                    String newName = jd.GetNextAvailJurisdictionName( name );
                    throw new DuplicateException( "", name, newName, DuplicateException.DuplicateType.Jurisdiction );
                }
            }

            Write( ATTR_NAME, name );
            ResortPositionFromStringAttribute( ATTR_NAME );
        }

        public bool IsPrimary
        {
            get => ReadBool( ATTR_IS_PRIMARY );

            // Clearing the flag on all siblings, this one included, before writing true keeps at
            // most one primary; setting false just writes false and leaves siblings alone.
            set
            {
                if( value )
                {
                    // wipe any 'isPrimary' flags on adjacent siblings
                    JurisdictionsDoc parent = new JurisdictionsDoc();
                    if( GetParent( parent ) )
                    {
                        parent.WipeAllPrimaryFlags();
                    }
                }

                Write( ATTR_IS_PRIMARY, value );
            }
        }


        private SalesTaxesDoc _salesTaxes;

        protected override void DestroySubElements()
        {
            _salesTaxes = null;
        }

        public SalesTaxesDoc SalesTaxes
        {
            get => _salesTaxes ?? ( _salesTaxes = new SalesTaxesDoc( this ) );
            set => SalesTaxes.Assign( value );
        }
    }
}
