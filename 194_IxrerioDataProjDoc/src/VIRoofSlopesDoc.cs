/*
 * Wraps a VI_ROOF_SLOPES element holding VIRoofSlopeDoc children plus the roof's total square
 * footage, with typed insert, remove and navigation built on the XactDoc child operations.
 * GetTotalPercent walks every slope with GetFirst and the in-place GetNext, asks each one for its
 * share of TotalSquareFootage, and sums the results. Lookups hand a fresh wrapper to the base call
 * and return null when it fails.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.VIRoofSlopeDoc" )]
    [ClassCertified( NoMonetaryCalculations = true )]
    public class VIRoofSlopesDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_ROOF_SLOPES" );
        private static readonly XMLTag ATTR_TOTAL_SQ_FOOTAGE = XMLTagStrings.GetTag( "totalSqFootage" );

        public VIRoofSlopesDoc()
            : base( TAG_NAME )
        {
        }

        public VIRoofSlopesDoc( VIRoofSlopesDoc peer )
            : base( peer )
        {
        }

        public VIRoofSlopesDoc( XactDoc parent )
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
        /// Stored as an integer and widened to double when passed to each slope, so the percentage
        /// math is done in floating point.
        /// </summary>
        public int TotalSquareFootage
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadInt( ATTR_TOTAL_SQ_FOOTAGE ); }
            set { Write( ATTR_TOTAL_SQ_FOOTAGE, value ); }
        }

        /// <summary>
        /// A null anchor appends doc at the end; otherwise doc goes ahead of the given sibling.
        /// </summary>
        public void Add( VIRoofSlopeDoc appendBeforeDoc, VIRoofSlopeDoc doc )
        {
            if ( appendBeforeDoc == null )
                AppendChild( doc );
            else
                AddChildBefore( appendBeforeDoc, doc );
        }

        public void Remove( VIRoofSlopeDoc doc )
        {
            RemoveChild( doc );
        }

        public bool GetFirst( out VIRoofSlopeDoc doc )
        {
            VIRoofSlopeDoc aDoc = new VIRoofSlopeDoc();

            if ( GetFirstChild( aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }

        public bool GetNext( VIRoofSlopeDoc doc, out VIRoofSlopeDoc nextDoc )
        {
            VIRoofSlopeDoc aDoc = new VIRoofSlopeDoc();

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
        /// Writes the next slope back into the same variable; after the last slope it becomes null
        /// and the call returns false, which ends loops like the one in GetTotalPercent.
        /// </summary>
        public bool GetNext( ref VIRoofSlopeDoc doc )
        {
            return GetNext( doc, out doc );
        }

        public bool GetPrev( VIRoofSlopeDoc doc, out VIRoofSlopeDoc prevDoc )
        {
            VIRoofSlopeDoc aDoc = new VIRoofSlopeDoc();

            if ( GetPrevChild( doc, aDoc ) ) {
                prevDoc = aDoc;
                return true;
            }
            else {
                prevDoc = null;
                return false;
            }
        }

        public bool GetPrev( ref VIRoofSlopeDoc doc )
        {
            return GetPrev( doc, out doc );
        }

        public int GetChildPos( VIRoofSlopeDoc childDoc )
        {
            return base.GetChildPos( childDoc );
        }

        public bool GetNth( int n, out VIRoofSlopeDoc doc )
        {
            VIRoofSlopeDoc aDoc = new VIRoofSlopeDoc();

            if ( GetNthChild( n, aDoc ) ) {
                doc = aDoc;
                return true;
            }
            else {
                doc = null;
                return false;
            }
        }

        /// <summary>
        /// Sums the shares of qualifying slopes only: with slopes of 600 and 400 square feet on a
        /// total of 2000, where only the first meets its threshold, the result is 30. An empty
        /// collection or a zero total yields 0.
        /// </summary>
        public double GetTotalPercent()
        {
            double percent = 0;
            VIRoofSlopeDoc doc;

            // The do-while runs only after GetFirst succeeds, so the loop body never sees a null
            // slope.
            if ( GetFirst( out doc ) ) {
                do {
                    percent += doc.GetPercentTotalRoof( TotalSquareFootage );
                }
                while ( GetNext( ref doc ) );
            }
            return percent;
        }
    }
}
