using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// XVAdditionsDoc holds Xvera Additions
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true )]
    public class XVAdditionsDoc : XactDoc
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XVAdditionsDoc()
            : base( TAG_NAME )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">the doc to clone</param>
        public XVAdditionsDoc( XVAdditionsDoc peer )
            : base( peer )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public XVAdditionsDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        //
        // Constants
        //

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_ADDITIONS" );

        /// <summary>
        /// Get the element tag from the attributes
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Assign the Data from the other Doc to this Doc
        /// <param name="peer">the other doc</param>
        /// </summary>
        public void Assign(XVAdditionsDoc peer)
        {
            base.Assign( peer );
        }

        /// <summary>
        /// Add a Xv Addition to the collection
        /// </summary>
        /// <param name="xvAdditionDoc">the addition</param>
        public void Add( XVAdditionDoc xvAdditionDoc )
        {
            // The addition is appended after any existing children, so Get with an index follows
            // insertion order.
            AppendChild( xvAdditionDoc );
        }

        /// <summary>
        /// remove a Xv Addition from the collection
        /// </summary>
        /// <param name="doc">the addition</param>
        public void Remove(XVAdditionDoc doc)
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Remove all Xv Addition in the collection
        /// </summary>
        public void RemoveAllChildren( )
        {
            base.RemoveAllChildren();
        }

        /// <summary>
        /// get the nth Xv Addition in collection
        /// </summary>
        /// <param name="n">the nth Addition</param>
        /// <param name="doc">returned doc</param>
        /// <returns>true if found</returns>
        public bool Get( int n, out XVAdditionDoc doc )
        {
            // Each lookup fills a new instance, so the caller gets a separate copy, and doc is
            // null whenever the method returns false.
            XVAdditionDoc retDoc = new XVAdditionDoc();
            if( GetNthChild( n, retDoc ) )
            {
                doc = retDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Get the first Xv Addition in the collection
        /// </summary>
        /// <param name="doc">the first addition doc</param>
        /// <returns>true if there is an doc</returns>
        public bool GetFirst( out XVAdditionDoc doc )
        {
            XVAdditionDoc retDoc = new XVAdditionDoc();
            if( GetFirstChild( retDoc ) )
            {
                doc = retDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Get the next Xv Addition after doc
        /// </summary>
        /// <param name="doc">The addition to base search</param>
        /// <param name="nextDoc">returned addition</param>
        /// <returns>true if there is an doc</returns>
        public bool GetNext( XVAdditionDoc doc, out XVAdditionDoc nextDoc )
        {
            XVAdditionDoc retDoc = new XVAdditionDoc();
            if( GetNextChild( doc, retDoc ) )
            {
                nextDoc = retDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Get the next Xv Addition after doc
        /// </summary>
        /// <param name="doc">The addition to base search</param>
        /// <returns>true if there is an doc</returns>
        public bool GetNext( ref XVAdditionDoc doc )
        {
            // doc is passed in as the starting point and then overwritten with the result, so
            // after a false return the caller's variable is null and the walk cannot go on from
            // it.
            return GetNext( doc, out doc );
        }

        /// <summary>
        /// Get the Prev addition before doc
        /// </summary>
        /// <param name="doc">the doc to base search on</param>
        /// <param name="prevDoc">returned doc</param>
        /// <returns>true if found</returns>
        public bool GetPrev( XVAdditionDoc doc, out XVAdditionDoc prevDoc )
        {
            XVAdditionDoc retDoc = new XVAdditionDoc();
            if( GetPrevChild( doc, retDoc ) )
            {
                prevDoc = retDoc;
                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Get the Prev addition before doc
        /// </summary>
        /// <param name="doc">the doc to base search on</param>
        /// <returns>true if found</returns>
        public bool GetPrev( ref XVAdditionDoc doc )
        {
            return GetPrev(doc, out doc);
        }

        /// <summary>
        /// TotalSF
        /// </summary>
        public int TotalSF
        {
            get
            {
                // Walks every addition from first to last. An empty collection gives 0.
                XVAdditionDoc doc;
                int total = 0;
                if( GetFirst(out doc) )
                {
                    do
                    {
                        // The checked block throws OverflowException instead of wrapping when the
                        // sum goes past int.MaxValue; for example, additions of 1200 and 800
                        // square feet give 2000.
                        total = checked( total + doc.SF );
                    } while( GetNext(ref doc) );
                }

                return total;
            }
        }

        /// <summary>
        /// The Count of the Additions
        /// </summary>
        public int Count
        {
            get
            {
                // Counts the direct children, which are the additions appended through Add.
                return GetChildCount();
            }
        }
    }
}
