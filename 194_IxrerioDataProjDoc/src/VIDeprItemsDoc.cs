/*
 * Wraps a VI_DEPR_ITEMS element whose children are VIDeprItemDoc elements, giving typed insert,
 * remove and navigation over the base XactDoc child operations. Each lookup creates a fresh
 * VIDeprItemDoc and passes it to the base call. It returns that object only when the call
 * succeeds, and null otherwise.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.VIDeprItemDoc" )]
    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class VIDeprItemsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_DEPR_ITEMS" );

        public VIDeprItemsDoc()
            : base( TAG_NAME )
        {
        }

        public VIDeprItemsDoc( VIDeprItemsDoc peer )
            : base( peer )
        {
        }

        public VIDeprItemsDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public int Count
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return GetChildCount();
            }
        }

        public void Add( VIDeprItemDoc appendBeforeDoc, VIDeprItemDoc doc )
        {
            // A null anchor appends doc at the end; otherwise doc is inserted ahead of the given
            // sibling.
            if ( appendBeforeDoc == null )
                AppendChild( doc );
            else
                AddChildBefore( appendBeforeDoc, doc );
        }

        public void Remove( VIDeprItemDoc doc )
        {
            RemoveChild( doc );
        }

        public bool GetFirst( out VIDeprItemDoc doc )
        {
            // A new wrapper is made on every call, and it is handed out only if the base call
            // reports a first child.
            VIDeprItemDoc aDoc = new VIDeprItemDoc();

            if ( GetFirstChild( aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }

        public bool GetNext( VIDeprItemDoc doc, out VIDeprItemDoc nextDoc )
        {
            VIDeprItemDoc aDoc = new VIDeprItemDoc();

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
        /// Passes the current item in and writes the result back into the same variable, so loops
        /// can advance in place; after the last item the variable becomes null and the call returns
        /// false.
        /// </summary>
        public bool GetNext( ref VIDeprItemDoc doc )
        {
            return GetNext( doc, out doc );
        }

        public bool GetPrev( VIDeprItemDoc doc, out VIDeprItemDoc prevDoc )
        {
            VIDeprItemDoc aDoc = new VIDeprItemDoc();

            if ( GetPrevChild( doc, aDoc ) ) {
                prevDoc = aDoc;
                return true;
            }
            else {
                prevDoc = null;
                return false;
            }
        }

        /// <summary>
        /// The same in-place pattern run backwards; the variable becomes null when there is no
        /// earlier child.
        /// </summary>
        public bool GetPrev( ref VIDeprItemDoc doc )
        {
            return GetPrev( doc, out doc );
        }

        public int GetChildPos( VIDeprItemDoc childDoc )
        {
            return base.GetChildPos( childDoc );
        }

        /// <summary>
        /// On failure doc is null, so callers must test the return value before using it.
        /// </summary>
        public bool GetNth( int n, out VIDeprItemDoc doc )
        {
            VIDeprItemDoc aDoc = new VIDeprItemDoc();

            if ( GetNthChild( n, aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }
    }
}
