/*
 * Wraps a VI_ROOFS element that holds VIRoofDoc children and a last-viewed date attribute. Add,
 * Remove and the navigation methods forward to the XactDoc child operations. Each lookup creates a
 * fresh VIRoofDoc, passes it to the base call, and returns it on success or null on failure. The
 * ref overloads of GetNext and GetPrev move a single variable through the list in place.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.VIRoofDoc" )]
    [ClassCertified( NoMonetaryCalculations = true )]
    public class VIRoofsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_ROOFS" );
        private static readonly XMLTag ATTR_LAST_VIEWED_DATE = XMLTagStrings.GetTag( "lastViewedDate" );

        public VIRoofsDoc()
            : base( TAG_NAME )
        {
        }

        public VIRoofsDoc( VIRoofsDoc peer )
            : base( peer )
        {
        }

        public VIRoofsDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public int Count
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return GetChildCount(); }
        }

        /// <summary>
        /// Read and written as an XWDateTime through the base date helpers, with no conversion
        /// here.
        /// </summary>
        public XWDateTime LastViewedDate
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDateTime( ATTR_LAST_VIEWED_DATE ); }
            set { Write( ATTR_LAST_VIEWED_DATE, value ); }
        }

        /// <summary>
        /// A null anchor appends the roof at the end; otherwise the roof is placed before the given
        /// sibling.
        /// </summary>
        public void Add( VIRoofDoc appendBeforeDoc, VIRoofDoc doc )
        {
            if ( appendBeforeDoc == null )
                AppendChild( doc );
            else
                AddChildBefore( appendBeforeDoc, doc );
        }

        public void Remove( VIRoofDoc doc )
        {
            RemoveChild( doc );
        }

        /// <summary>
        /// Returns false with a null doc when GetNthChild finds no child at n, so callers must
        /// check the result.
        /// </summary>
        public bool GetNth( int n, out VIRoofDoc doc )
        {
            VIRoofDoc aDoc = new VIRoofDoc();

            if ( GetNthChild( n, aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }

        public bool GetFirst( out VIRoofDoc doc )
        {
            VIRoofDoc aDoc = new VIRoofDoc();

            if ( GetFirstChild( aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }

        public bool GetNext( VIRoofDoc doc, out VIRoofDoc nextDoc )
        {
            VIRoofDoc aDoc = new VIRoofDoc();

            if ( GetNextChild( doc, aDoc ) ) {
                nextDoc = aDoc;
                return true;
            }
            else {
                nextDoc = null;
                return false;
            }
        }

        /// <summary>
        /// Replaces doc with the following roof, or with null and a false result after the last
        /// roof.
        /// </summary>
        public bool GetNext( ref VIRoofDoc doc )
        {
            return GetNext( doc, out doc );
        }

        public bool GetPrev( VIRoofDoc doc, out VIRoofDoc prevDoc )
        {
            VIRoofDoc aDoc = new VIRoofDoc();

            if ( GetPrevChild( doc, aDoc ) ) {
                prevDoc = aDoc;
                return true;
            }
            else {
                prevDoc = null;
                return false;
            }
        }

        public bool GetPrev( ref VIRoofDoc doc )
        {
            return GetPrev( doc, out doc );
        }

        /// <summary>
        /// A typed wrapper that forwards unchanged to the base position lookup.
        /// </summary>
        public int GetChildPos( VIRoofDoc childDoc )
        {
            return base.GetChildPos( childDoc );
        }
    }
}
