using Core.Data.Estimation;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class provides methods and specific access to line item attributes
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LISFItemDoc : LIItemDoc
    {
        /// <summary>
        /// These attribute names add salvage, replacement and strikeout data on top of the base
        /// line item attributes.
        /// </summary>
        internal static readonly XMLTag ATTR_SALVAGE_TYPE = XMLTagStrings.GetTag("salvageType");
        internal static readonly XMLTag ATTR_SALVAGE_AMOUNT = XMLTagStrings.GetTag("salvageAmt");
        internal static readonly XMLTag ATTR_MARKED_FOR_REPLACEMENT = XMLTagStrings.GetTag("markedForReplacement");
        internal static readonly XMLTag ATTR_STRIKEOUT = XMLTagStrings.GetTag("strikeout");

        /// <summary>
        /// The Class constructor.
        /// </summary>
        public LISFItemDoc()
        {
        }
        /// <summary>
        /// The Class Copy constructor.
        /// </summary>
        /// <param name="peer">
        /// The LISFItemDoc that should be copied.
        /// </param>
        public LISFItemDoc(LISFItemDoc peer)
            : base(peer)
        {
        }
        /// <summary>
        /// The Class Initialization when the parent is known.
        /// </summary>
        /// <param name="parent">The parent for the new element.</param>
        public LISFItemDoc(XactDoc parent) : base(parent)
        {
        }

        /// <summary>
        /// The line item number.
        /// </summary>
        public int LineItemNumber
        {
            // ATTR_LINE_NUM is inherited from LIItemDoc. This property exposes it as a whole
            // number up to 999999999.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, MaxInclusive = 999999999, Use = SchemaUsage.required, Documentation = "The line item number.", RequiresReview = true)]
            get { return base.ReadInt(ATTR_LINE_NUM); }
            set { Write(ATTR_LINE_NUM, value); }
        }

        /// <summary>
        /// The salvage type.  Possible values are 0 (None), 1 (Insured), 2 
        /// (Salvor), 3 (Abandoned), 4 (Restored), 5 (NotRestored)
        /// </summary>
        public SalvageType SalvageType
        {
            // The enum is stored as its integer value. Reading an integer with no matching
            // SalvageType member still casts without error and yields an unnamed enum value.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, Documentation = "The salvage type.  Possible values are 0 (None), 1 (Insured), 2 (Salvor), 3 (Abandoned), 4 (Restored), 5 (NotRestored)", RequiresReview = true)]
            get { return (SalvageType)base.ReadInt(ATTR_SALVAGE_TYPE); }
            set { Write(ATTR_SALVAGE_TYPE, (int)value); }
        }

        /// <summary>
        /// The salvage amount.
        /// </summary>
        public double SalvageAmount
        {
            // This amount omits AllowNeg and FractionDigits, unlike the totals elsewhere.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, MaxInclusive = 999999999.99, Use = SchemaUsage.required, Documentation = "The salvage amount.", RequiresReview = true)]
            get { return base.ReadDouble(ATTR_SALVAGE_AMOUNT); }
            set { Write(ATTR_SALVAGE_AMOUNT, value); }
        }

        /// <summary>
        /// Is item is to be replaced.
        /// </summary>
        public bool MarkedForReplacement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "Is item is to be replaced.", RequiresReview = true)]
            get { return base.ReadBool(ATTR_MARKED_FOR_REPLACEMENT); }
            set { Write(ATTR_MARKED_FOR_REPLACEMENT, value); }
        }

        /// <summary>
        /// Does the line item use strikout font in the PDF version of the report?  
        /// This would be true when
        /// the item itself is not used for initial settlement, but it has upgrade 
        /// item(s) that are.
        /// </summary>
        public bool Strikeout
        {
            // Strikeout only affects how the PDF report renders the item. The stored amounts are
            // unchanged.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Documentation = "Does the line item use strikout font in the PDF version of the report? This would be true whenthe item itself is not used for initial settlement, but it has upgrade item(s) that are.", Use = SchemaUsage.required, RequiresReview = true)]
            get { return base.ReadBool(ATTR_STRIKEOUT); }
            set { Write(ATTR_STRIKEOUT, value); }
        }
    }
}
