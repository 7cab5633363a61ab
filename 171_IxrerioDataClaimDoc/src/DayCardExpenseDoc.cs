/*
 * Represents one day-card expense line: an ExpenseDoc extended with activity, object, file-number,
 * rate and update attributes kept in its XML element. Hours_X_Rate derives a charge from Rate and
 * the inherited Hours. CompletedDate prefers the inherited date but falls back to the day-card
 * finish attribute. EvvezoDayCardDoc orders and totals these lines by that effective date, so both
 * members feed its sums.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// NoMonetaryCalculations is false because Hours_X_Rate multiplies a rate by hours; the
    /// matching MethodCertified flag sits on that property.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=false)]
    public class DayCardExpenseDoc : ExpenseDoc, Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc
    {
        /// <summary>
        /// The interface works in System.DateTime, so getters unwrap the stored XWDateTime and
        /// setters rewrap the value with SaveFormat.Date; dates written through the interface are
        /// always saved in that format.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc.DayCardCompletedDate { get { return DayCardCompletedDate.DateTime; } set { DayCardCompletedDate = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc.Updated { get { return Updated.DateTime; } set { Updated = new XWDateTime(value, SaveFormat.Date); } }
        /// <summary>
        /// A cast between two enum types maps by numeric value, so both enums must keep the same
        /// numbering for a value to round-trip.
        /// </summary>
        Jalterel.Core.Project.WorkTypeEnum Jalterel.Core.Project.ClaimDoc.IDayCardExpenseDoc.WorkType { get { return (Jalterel.Core.Project.WorkTypeEnum)WorkType; } set { WorkType = (WorkTypeEnum)value; } }

        /// <summary>
        /// Each tag string is the attribute name its property reads and writes; changing one stops
        /// the property from finding values saved under the old name.
        /// </summary>
        internal static readonly XMLTag ATTR_ACT_CODE = XMLTagStrings.GetTag( "actCode" );
        internal static readonly XMLTag ATTR_OBJ_CODE = XMLTagStrings.GetTag( "objCode" );
        internal static readonly XMLTag ATTR_UPDATE = XMLTagStrings.GetTag( "updated" );
        internal static readonly XMLTag ATTR_FILE_NO = XMLTagStrings.GetTag( "fileNumber" );
        internal static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag( "rate" );
        internal static readonly XMLTag ATTR_DAY_CARD_FINISH = XMLTagStrings.GetTag("dayCardFinish");

        public DayCardExpenseDoc()
        {
        }

        public string ActivityCode
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_ACT_CODE ));}
            set{ Write( ATTR_ACT_CODE,value );}
        }

        public string ObjectCode
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_OBJ_CODE ));}
            set{ Write( ATTR_OBJ_CODE,value );}
        }

        public XWDateTime Updated
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_UPDATE ));}
            set{ Write( ATTR_UPDATE,value );}
        }

        public string FileNumber
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadString( ATTR_FILE_NO ));}
            set{ Write( ATTR_FILE_NO,value );}
        }

        public double Rate
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDouble( ATTR_RATE ));}
            set{ Write( ATTR_RATE,value );}
        }
        
        /// <summary>
        /// Computed on every read and never stored, hence excluded from the schema. Example: Rate
        /// 45.5 and Hours 8 give 45.5 * 8 = 364.
        /// </summary>
        [MethodCertified(Review=MethodReview.ContainsMonetaryCalculation)]
        public double Hours_X_Rate
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                return Rate * Convert.ToDouble( Hours );
            }
        }
        /// <summary>
        /// Falls back to the day-card finish attribute when the base completed date has zero ticks,
        /// meaning it was never set. EvvezoDayCardDoc sorts and totals lines by this value, so a line
        /// keeps its place even when only the day-card date is filled in.
        /// </summary>
        public override XWDateTime CompletedDate
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                if ( base.CompletedDate.Ticks == 0 )
                    return DayCardCompletedDate;
                else
                    return base.CompletedDate;
            }
        }

        /// <summary>
        /// This is the value CompletedDate falls back to, so for a line whose own completed date is
        /// unset it decides where EvvezoDayCardDoc.Add places the line and whether the totals count
        /// it.
        /// </summary>
        public XWDateTime DayCardCompletedDate
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true )]
            get{ return( ReadDate( ATTR_DAY_CARD_FINISH ));}
            set{ WriteDate(ATTR_DAY_CARD_FINISH,value );}
        }
    }
}
