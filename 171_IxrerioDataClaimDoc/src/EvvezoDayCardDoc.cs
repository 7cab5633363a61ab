/*
 * Holds an employee's day card: a container of DayCardExpenseDoc lines plus employee, branch and
 * start/finish date attributes. Add inserts each line in ascending order of its effective
 * CompletedDate. The four totals each walk the children from GetFirst through GetNext and skip
 * lines whose CompletedDate equals XWDateTime.MinValue. The totals are recomputed on every read
 * and excluded from the schema, so nothing cached can go stale. The interface members convert
 * between XWDateTime and System.DateTime and hand out a list view over the children.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    public class EvvezoDayCardDoc : XactDocContainer<DayCardExpenseDoc>, Jalterel.Core.Project.ClaimDoc.IEvvezoDayCardDoc
    {
        /// <summary>
        /// Each read builds a new XactDocList wrapping this container. CreateItem only constructs a
        /// DayCardExpenseDoc, and nothing here links it to this card.
        /// </summary>
        System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc, DayCardExpenseDoc>(this); } }
        Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc>.CreateItem() { return new DayCardExpenseDoc(); }

        /// <summary>
        /// Setters rewrap the System.DateTime with SaveFormat.Date, the same conversion
        /// DayCardExpenseDoc uses for its dates.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IEvvezoDayCardDoc.FinishDate { get { return FinishDate.DateTime; } set { FinishDate = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IEvvezoDayCardDoc.StartDate { get { return StartDate.DateTime; } set { StartDate = new XWDateTime(value, SaveFormat.Date); } }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EVVEZO_DAY_CARD" );
        internal static readonly XMLTag ATTR_EMPLOYEE_NAME = XMLTagStrings.GetTag( "employeeName" );
        internal static readonly XMLTag ATTR_EMPLOYEE_NUMBER = XMLTagStrings.GetTag( "employeeNumber" );
        internal static readonly XMLTag ATTR_BRANCH_NUMBER = XMLTagStrings.GetTag( "branchNumber" );
        internal static readonly XMLTag ATTR_D_START = XMLTagStrings.GetTag( "startDate" );
        internal static readonly XMLTag ATTR_D_FINISH = XMLTagStrings.GetTag( "finishDate" );

        public EvvezoDayCardDoc() : base (TAG_NAME) { }
        public EvvezoDayCardDoc(EvvezoDayCardDoc peer) : base(peer) { }
        public EvvezoDayCardDoc( XactDoc parent ) : base( parent, TAG_NAME ) {}

        public double TotalAmount
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get{ return GetTotalAmount(); }
        }

        public double TotalHours
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get{ return GetTotalHours(); }
        }

        public double TotalMiles
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get{ return GetTotalMiles(); }
        }
        public string EmployeeName
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_EMPLOYEE_NAME ));}
            set{ Write( ATTR_EMPLOYEE_NAME,value );}
        }

        public string EmployeeNumber
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_EMPLOYEE_NUMBER ));}
            set{ Write( ATTR_EMPLOYEE_NUMBER,value );}
        }

        public string BranchNumber
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_BRANCH_NUMBER ));}
            set{ Write( ATTR_BRANCH_NUMBER,value );}
        }

        public XWDateTime StartDate
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_D_START ));}
            set{ Write( ATTR_D_START,value );}
        }

        public XWDateTime FinishDate
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_D_FINISH ));}
            set{ Write( ATTR_D_FINISH,value );}
        }

        public double TotalHours_X_Rate
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get{ return GetTotalHours_X_Rate(); }
        }

        /// <summary>
        /// Places doc before the first existing line whose CompletedDate is strictly later, and
        /// appends it when there is none, including on an empty card. Ties go after the existing
        /// lines: with dates 1, 3, 3, 5, a new line dated 3 lands before 5. The scan assumes the
        /// children are already in order; if they are not, the new line goes before the first
        /// later-dated line it meets.
        /// </summary>
        public void Add( DayCardExpenseDoc doc )
        {
            DayCardExpenseDoc currentExpense = null;

            GetFirst( out currentExpense );
            bool added = false;
            // The added flag ends the loop right after insertion, so the scan never continues past
            // the newly placed line.
            while ( currentExpense != null && !added )
            {
                if( currentExpense.CompletedDate > doc.CompletedDate )
                {
                    AddChildBefore( currentExpense, doc );
                    added = true;
                }      
                else 
                    GetNext( ref currentExpense );
            }
            if( !added )
                AppendChild( doc );
        }
        
        /// <summary>
        /// Sums the inherited Amount of each counted line; an empty card yields 0.
        /// </summary>
        [MethodCertified(Review=MethodReview.ContainsMonetaryCalculation)]
        private double GetTotalAmount()
        {
            DayCardExpenseDoc currentExpense = null;

            GetFirst( out currentExpense );
            double totalAmount = 0;
            while ( currentExpense != null )
            {
                // A line counts only when its effective CompletedDate differs from
                // XWDateTime.MinValue; that date is the line's own date, or the day-card fallback.
                // The same test guards all four totals.
                if( currentExpense.CompletedDate != XWDateTime.MinValue )
                    totalAmount += currentExpense.Amount;
                GetNext( ref currentExpense );
            }

            return totalAmount;
        }

        /// <summary>
        /// Example: lines with Hours 8, 4 and 2, where the third has a CompletedDate of
        /// XWDateTime.MinValue, give 8 + 4 = 12.
        /// </summary>
        private double GetTotalHours()
        {
            DayCardExpenseDoc currentExpense = null;

            GetFirst( out currentExpense );
            double totalHours = 0;
            while ( currentExpense != null )
            {
                if( currentExpense.CompletedDate != XWDateTime.MinValue )
                    totalHours += Convert.ToDouble( currentExpense.Hours );
                GetNext( ref currentExpense );
            }

            return totalHours;
        }

        private double GetTotalMiles()
        {
            DayCardExpenseDoc currentExpense = null;

            GetFirst( out currentExpense );
            double totalMiles = 0;
            while ( currentExpense != null )
            {
                if( currentExpense.CompletedDate != XWDateTime.MinValue )
                    totalMiles  += Convert.ToDouble( currentExpense.Miles );
                GetNext( ref currentExpense );
            }

            return totalMiles;
        }

        /// <summary>
        /// Sums each line's own Hours_X_Rate rather than multiplying total hours by one rate, so
        /// lines may carry different rates: 8 hours at 50 and 2 hours at 40 give 400 + 80 = 480.
        /// </summary>
        [MethodCertified(Review=MethodReview.ContainsMonetaryCalculation)]
        private double GetTotalHours_X_Rate()
        {
            DayCardExpenseDoc currentExpense = null;

            GetFirst( out currentExpense );
            double totalHours_X_Rate = 0;
            while ( currentExpense != null )
            {
                if( currentExpense.CompletedDate != XWDateTime.MinValue )
                    totalHours_X_Rate += Convert.ToDouble( currentExpense.Hours_X_Rate );
                GetNext( ref currentExpense );
            }

            return totalHours_X_Rate;
        }

    }
}
