/*
 * Keeps a list of jurisdictions in ordinal name order, next to three lazily created sub-lists for
 * sales-tax item lists, exception items and exceptions. The CheckTag child calls restrict
 * iteration, indexing and Count to JURISDICTION children, so the sub-list elements are skipped.
 * Add, Get, Primary and the enumerator all walk the same GetFirst/GetNext chain. Name conflicts
 * surface as a DuplicateException that suggests a free name, and Add and the IsPrimary setter
 * leave at most one jurisdiction marked primary.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.PLDoc
{
    [ClassCertified( NoMonetaryCalculations = true )]
    public class JurisdictionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "JURISDICTIONS" );

        public JurisdictionsDoc()
            : base( TAG_NAME )
        {
        }

        public JurisdictionsDoc( JurisdictionsDoc peer )
            : base( peer )
        {
        }

        public JurisdictionsDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( JurisdictionsDoc peer )
        {
            base.Assign( peer );
        }


        /// <summary>
        /// Cached wrappers for the three sub-lists; DestroySubElements drops them so later access
        /// rebuilds them.
        /// </summary>
        private SalesTaxItemListsDoc _salesTaxItemLists;
        private ExceptionItemsListDoc _exceptionItemsList;
        private ExceptionsListDoc _exeptionsList;

        protected override void DestroySubElements()
        {
            _salesTaxItemLists = null;
            _exceptionItemsList = null;
            _exeptionsList = null;
        }

        public SalesTaxItemListsDoc SalesTaxItemLists
        {
            get => _salesTaxItemLists ?? ( _salesTaxItemLists = new SalesTaxItemListsDoc( this ) );
            set => SalesTaxItemLists.Assign( value );
        }

        public ExceptionItemsListDoc ExceptionItemsList
        {
            get => _exceptionItemsList ?? ( _exceptionItemsList = new ExceptionItemsListDoc( this ) );
            set => ExceptionItemsList.Assign( value );
        }

        public ExceptionsListDoc ExceptionsList
        {
            get => _exeptionsList ?? ( _exeptionsList = new ExceptionsListDoc( this ) );
            set => ExceptionsList.Assign( value );
        }

        /// <summary>
        /// Keeps ordinal name order by inserting before the first child whose name sorts after the
        /// new one. Example: with A and C present, adding B passes A (compare &lt; 0) and goes
        /// before C; adding C throws DuplicateException with a suggested name; adding D passes both
        /// and is appended.
        /// </summary>
        public void Add( JurisdictionDoc jurisdictionDoc )
        {
            if( jurisdictionDoc.IsPrimary )
            {
                // wipe any 'isPrimary' flags on adjacent siblings
                WipeAllPrimaryFlags();
            }

            String name = jurisdictionDoc.Name;

            if( GetFirst( out JurisdictionDoc getDoc ) )
            {
                do
                {
                    int cr = String.CompareOrdinal( getDoc.Name, name );

                    if( cr == 0 )
                    {
                        String newName = GetNextAvailJurisdictionName( name );
                        throw new DuplicateException( "", name, newName, DuplicateException.DuplicateType.Jurisdiction );
                    }

                    if( cr > 0 )
                    {
                        AddChildBefore( getDoc, jurisdictionDoc );
                        return;
                    }

                } while( GetNext( ref getDoc ) );
            }

            AppendChild( jurisdictionDoc );
        }

        /// <summary>
        /// Increments the proposal with SysString.IncrementCode (passing 40) until no jurisdiction
        /// has that name, so the first candidate tried is already the incremented name, never name
        /// itself.
        /// </summary>
        public String GetNextAvailJurisdictionName( string name )
        {
            String proposalName = name;

            do
            {
                SysString.IncrementCode( ref proposalName, 40 );
            } while( Get( proposalName, out JurisdictionDoc _ ) );

            return proposalName;
        }

        /// <summary>
        /// Does nothing when no jurisdiction has that name.
        /// </summary>
        public void Remove( string name )
        {
            if( Get( name, out JurisdictionDoc getDoc ) )
                Remove( getDoc );
        }

        public void Remove( JurisdictionDoc doc )
        {
            RemoveChild( doc, null );
        }

        /// <summary>
        /// Linear search with ordinal ==. On false, doc is null, because both GetFirst and a failed
        /// GetNext set it to null.
        /// </summary>
        public bool Get( string name, out JurisdictionDoc doc )
        {
            if( GetFirst( out doc ) )
            {
                do
                {
                    if( doc.Name == name )
                        return true;

                } while( GetNext( ref doc ) );
            }

            return false;
        }

        /// <summary>
        /// Returns null when GetNthChildCheckTag finds no nth child.
        /// </summary>
        public JurisdictionDoc this[int n]
        {
            get
            {
                JurisdictionDoc retVal = new JurisdictionDoc();
                return GetNthChildCheckTag( n, retVal ) ? retVal : null;
            }
        }

        /// <summary>
        /// Fills a new JurisdictionDoc on every call; returns false with a null doc when there are
        /// no jurisdictions.
        /// </summary>
        public bool GetFirst( out JurisdictionDoc doc )
        {
            var dc = new JurisdictionDoc();
            if( GetFirstChildCheckTag( dc ) )
            {
                doc = dc;
                return true;
            }

            doc = null;
            return false;
        }

        public bool GetNext( JurisdictionDoc doc, out JurisdictionDoc nextDoc )
        {
            var dc = new JurisdictionDoc();
            if( GetNextChildCheckTag( doc, dc ) )
            {
                nextDoc = dc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        public bool GetNext( ref JurisdictionDoc doc )
        {
            return GetNext( doc, out doc );
        }

        /// <summary>
        /// The jurisdictions in document order, through GetFirst/GetNext (032's PriceList goes through them with
        /// foreach).
        /// </summary>
        public System.Collections.Generic.IEnumerator<JurisdictionDoc> GetEnumerator()
        {
            for( bool found = GetFirst( out JurisdictionDoc doc ); found; found = GetNext( ref doc ) )
            {
                yield return doc;
            }
        }

        public bool GetPrev( JurisdictionDoc doc, out JurisdictionDoc prevDoc )
        {
            var dc = new JurisdictionDoc();
            if( GetPrevChildCheckTag( doc, dc ) )
            {
                prevDoc = dc;
                return true;
            }

            prevDoc = null;
            return false;
        }

        public bool GetPrev( ref JurisdictionDoc doc )
        {
            return GetPrev( doc, out doc );
        }

        public int Count => GetChildCountCheckTag( JurisdictionDoc.TAG_NAME );

        /// <summary>
        /// Name of the first jurisdiction flagged primary, or null when none is.
        /// </summary>
        public String Primary
        {
            get
            {
                if( GetFirst( out JurisdictionDoc doc ) )
                {
                    do
                    {
                        if( doc.IsPrimary )
                        {
                            return doc.Name;
                        }
                    } while( GetNext( ref doc ) );
                }

                return null;
            }
        }

        /// <summary>
        /// Falls back to the sole jurisdiction when none is flagged. Example: a single unflagged X
        /// gives X; X and Y both unflagged give null; a flagged one is returned as soon as it is
        /// reached. The count is checked, so overflow throws instead of wrapping.
        /// </summary>
        public String PrimaryOrOnly
        {
            get
            {
                int count = 0;
                if( GetFirst( out JurisdictionDoc doc ) )
                {
                    String primary = doc.Name;

                    do
                    {
                        count = checked(count + 1);
                        if( doc.IsPrimary )
                        {
                            return doc.Name;
                        }

                    } while( GetNext( ref doc ) );

                    if( count == 1 )
                    {
                        return primary;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Writes false to every jurisdiction; the IsPrimary setter calls back here only for true,
        /// so this does not recurse.
        /// </summary>
        internal void WipeAllPrimaryFlags()
        {
            if( GetFirst( out JurisdictionDoc doc ) )
            {
                do
                {
                    doc.IsPrimary = false;
                } while( GetNext( ref doc ) );
            }
        }
    }
}
