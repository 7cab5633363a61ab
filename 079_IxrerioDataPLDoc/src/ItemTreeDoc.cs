/*
 * Represents an item tree element whose taxable, OP-able, coverage and noBSC values and default
 * activity are stored as optional XML attributes. Each value property reads its attribute and
 * falls back to a fixed default when the attribute is absent. Its companion IsDefault property
 * reports that absence and, when set to true, removes the attribute so the default applies again.
 * The nested Items list is created lazily on first access and cached until DestroySubElements
 * clears the cache.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified( NoMonetaryCalculations = true )]
    public class ItemTreeDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_TREE" );

        public ItemTreeDoc()
            : base( TAG_NAME )
        {
        }

        public ItemTreeDoc( [NotNull] ItemTreeDoc peer )
            : base( peer )
        {
        }

        public ItemTreeDoc( [NotNull] XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( [NotNull] ItemTreeDoc peer )
        {
            base.Assign( peer );
        }

        private static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "tax" );
        private static readonly XMLTag ATTR_OPABLE = XMLTagStrings.GetTag( "op" );
        private static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag( "cv" );
        private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag( "act" );
        private static readonly XMLTag ATTR_DONT_APPLY_BSC = XMLTagStrings.GetTag( "noBSC" );

        /// <summary>
        /// Example: with no "act" attribute the getter returns "+"; after writing "-" and then
        /// setting DefaultActivityIsDefault to true, the attribute is removed and "+" is returned
        /// again.
        /// </summary>
        public string DefaultActivity
        {
            get
            {
                if( ReadString( ATTR_ACT, out String retVal ) )
                {
                    return retVal;
                }

                return DefaultActivityDefault;
            }
            set => WriteEmptyIsSig( ATTR_ACT, value );
        }

        public string DefaultActivityDefault => "+";

        public bool DefaultActivityIsDefault
        {
            get => !AttributeExists( ATTR_ACT );
            // Only true is accepted: removing the attribute is the one way back to the default,
            // and false throws because there is no value to store for it.
            set
            {
                if( !value )
                {
                    throw new Exception( "DefaultActivityIsDefault can't be directly set to false" );
                }
                RemoveAttribute( ATTR_ACT );
            }
        }

        public bool Taxable
        {
            get
            {
                if( ReadBool( ATTR_TAXABLE, out Boolean retVal ) )
                {
                    return retVal;
                }

                return TaxableDefault;
            }
            set => WriteEmptyIsSig( ATTR_TAXABLE, value );
        }

        public bool TaxableDefault => true;

        public bool TaxableIsDefault
        {
            get => !AttributeExists( ATTR_TAXABLE );
            set
            {
                if( !value )
                {
                    throw new Exception( "TaxableIsDefault can't be directly set to false" );
                }
                RemoveAttribute( ATTR_TAXABLE );
            }
        }

        public bool OPable
        {
            get
            {
                if( ReadBool( ATTR_OPABLE, out Boolean retVal ) )
                {
                    return retVal;
                }

                return OPableDefault;
            }
            set => WriteEmptyIsSig( ATTR_OPABLE, value );
        }

        public bool OPableDefault => true;

        public bool OPableIsDefault
        {
            get => !AttributeExists( ATTR_OPABLE );
            set
            {
                if( !value )
                {
                    throw new Exception( "OPableIsDefault can't be directly set to false" );
                }
                RemoveAttribute( ATTR_OPABLE );
            }
        }

        /// <summary>
        /// Stored as the enum's integer value; the int read back is cast without a range check, so
        /// an unknown number comes back as an undefined CovBaseType rather than the default.
        /// </summary>
        public CovBaseType Coverage
        {
            get
            {
                if( ReadInt( ATTR_COVERAGE, out Int32 retVal ) )
                {
                    return (CovBaseType)retVal;
                }

                return CoverageDefault;
            }
            // Written with plain Write, unlike the other attributes here, which use
            // WriteEmptyIsSig.
            set => Write( ATTR_COVERAGE, (int)value );
        }

        public CovBaseType CoverageDefault => CovBaseType.Structural;

        public bool CoverageIsDefault
        {
            get => !AttributeExists( ATTR_COVERAGE );
            set
            {
                if( !value )
                {
                    throw new Exception( "CoverageIsDefault can't be directly set to false" );
                }
                RemoveAttribute( ATTR_COVERAGE );
            }
        }

        public bool DontApplyBSC
        {
            get
            {
                if( ReadBool( ATTR_DONT_APPLY_BSC, out Boolean retVal ) )
                {
                    return retVal;
                }

                return DontApplyBSCDefault;
            }
            set => WriteEmptyIsSig( ATTR_DONT_APPLY_BSC, value );
        }

        public bool DontApplyBSCDefault => false;

        public bool DontApplyBSCIsDefault
        {
            get => !AttributeExists( ATTR_DONT_APPLY_BSC );
            set
            {
                if( !value )
                {
                    throw new Exception( "DontApplyBSCIsDefault can't be directly set to false" );
                }
                RemoveAttribute( ATTR_DONT_APPLY_BSC );
            }
        }

        /// <summary>
        /// Cached wrapper for the Items child; DestroySubElements resets it so the next Items
        /// access builds a new wrapper.
        /// </summary>
        private ItemsDoc _items;

        public delegate void FilterProgressInfo( int processedCount );

        protected override void DestroySubElements()
        {
            _items = null;
        }

        [NotNull]
        public ItemsDoc Items
        {
            get => _items ?? ( _items = new ItemsDoc( this ) );
            // Assigning copies value into the existing (or newly created) child through Assign
            // rather than replacing the cached reference.
            set => Items.Assign( value );
        }

        /// <summary>
        /// Delegates to the items list; the tree itself has no other child handled here.
        /// </summary>
        internal void StripEmptyElements()
        {
            Items.StripEmptyElements();
        }
    }
}
