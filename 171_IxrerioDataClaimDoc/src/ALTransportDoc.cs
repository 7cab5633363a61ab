/*
 * Represents the TRANSPORT expense element. It adds auto and taxi incurred/normal pairs plus three
 * additional-mileage attributes to what ALExpenseDoc provides. Each property reads or writes one
 * attribute through the base methods, keyed by the tags at the bottom. The mileage attributes are
 * stored side by side, and none is computed from the others.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement]
    public class ALTransportDoc : ALExpenseDoc, Jalterel.Core.Project.ClaimDoc.IALTransportDoc
    {
        /// <summary>
        /// Passes TAG_NAME so the base names the element TRANSPORT.
        /// </summary>
        public ALTransportDoc()
            : base(TAG_NAME)
        {
        }

        public ALTransportDoc(ALTransportDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Parent form; it forwards the parent and TAG_NAME to ALExpenseDoc.
        /// </summary>
        public ALTransportDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Auto and taxi amounts follow the same incurred/normal pattern as the inherited pair.
        /// </summary>
        public Double AutoIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_AUTO_INC);
            }
            set
            {
                this.Write(ATTR_AUTO_INC, value);
            }
        }

        public Double AutoNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_AUTO_NORM);
            }
            set
            {
                this.Write(ATTR_AUTO_NORM, value);
            }
        }

        /// <summary>
        /// Miles is an Int32 read through ReadInt, so this property holds only whole miles.
        /// </summary>
        public Int32 AdditionalMileageMiles
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadInt(ATTR_ADDL_MILEAGE_MILES); }
            set { this.Write(ATTR_ADDL_MILEAGE_MILES, value); }
        }

        /// <summary>
        /// The rate is a Double, unlike the integer miles, so fractional per-mile amounts are kept.
        /// </summary>
        public Double AdditionalMileageRatePerMile
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadDouble(ATTR_ADDL_MILEAGE_RATE); }
            set { this.Write(ATTR_ADDL_MILEAGE_RATE, value); }
        }

        // Kept apart from miles times rate, as entered.
        public Double AdditionalMileageIncurred
        {
            // With 120 miles at 0.5 per mile, this still returns the stored addlMileageInc value
            // rather than 60, so a caller that wants the three values to agree must write all of
            // them.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return this.ReadDouble(ATTR_ADDL_MILEAGE_INC); }
            set { this.Write(ATTR_ADDL_MILEAGE_INC, value); }
        }

        public Double TaxiIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_TAXI_INC);
            }
            set
            {
                this.Write(ATTR_TAXI_INC, value);
            }
        }

        public Double TaxiNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_TAXI_NORM);
            }
            set
            {
                this.Write(ATTR_TAXI_NORM, value);
            }
        }

        /// <summary>
        /// Returns the same TAG_NAME the constructors pass down.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// The three addlMileage tags are declared after the taxi tags here, but the order of these
        /// static fields has no effect on which attribute a property uses.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TRANSPORT");
        internal static readonly XMLTag ATTR_AUTO_INC = XMLTagStrings.GetTag("autoInc");
        internal static readonly XMLTag ATTR_AUTO_NORM = XMLTagStrings.GetTag("autoNorm");
        internal static readonly XMLTag ATTR_TAXI_INC = XMLTagStrings.GetTag("taxiInc");
        internal static readonly XMLTag ATTR_TAXI_NORM = XMLTagStrings.GetTag("taxiNorm");
        internal static readonly XMLTag ATTR_ADDL_MILEAGE_MILES = XMLTagStrings.GetTag("addlMileageMiles");
        internal static readonly XMLTag ATTR_ADDL_MILEAGE_RATE = XMLTagStrings.GetTag("addlMileageRate");
        internal static readonly XMLTag ATTR_ADDL_MILEAGE_INC = XMLTagStrings.GetTag("addlMileageInc");
    }
}
