/*
 * Represents the FOOD expense element. It adds cost and motel incurred/normal pairs to the
 * attributes inherited from ALExpenseDoc. Each property reads or writes one attribute through the
 * base methods, keyed by the tags declared at the bottom. EleTag reports the same tag that the
 * constructors pass down.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [SchemaElement]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ALFoodDoc : ALExpenseDoc, Jalterel.Core.Project.ClaimDoc.IALFoodDoc
    {
        /// <summary>
        /// Passes TAG_NAME to ALExpenseDoc, which gives the element its FOOD name.
        /// </summary>
        public ALFoodDoc()
            : base(TAG_NAME)
        {
        }

        public ALFoodDoc(ALFoodDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Parent form; it hands the parent and TAG_NAME to ALExpenseDoc.
        /// </summary>
        public ALFoodDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// The cost and motel pairs sit beside the inherited Incurred/Normal and Other pairs, and
        /// nothing here sums or compares them.
        /// </summary>
        public Double CostIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_COST_INC);
            }
            set
            {
                this.Write(ATTR_COST_INC, value);
            }
        }

        public Double CostNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_COST_NORM);
            }
            set
            {
                this.Write(ATTR_COST_NORM, value);
            }
        }

        public Double MotelIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_MOTEL_INC);
            }
            set
            {
                this.Write(ATTR_MOTEL_INC, value);
            }
        }

        public Double MotelNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_MOTEL_NORM);
            }
            set
            {
                this.Write(ATTR_MOTEL_NORM, value);
            }
        }

        /// <summary>
        /// Returns the same field that the constructors pass to the base, so the element name
        /// cannot drift between the two.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// Stored attribute names are short forms such as costInc and motelNorm, so renaming a
        /// property does not change the stored name, but changing a tag string does.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FOOD");
        internal static readonly XMLTag ATTR_COST_INC = XMLTagStrings.GetTag("costInc");
        internal static readonly XMLTag ATTR_COST_NORM = XMLTagStrings.GetTag("costNorm");
        internal static readonly XMLTag ATTR_MOTEL_INC = XMLTagStrings.GetTag("motelInc");
        internal static readonly XMLTag ATTR_MOTEL_NORM = XMLTagStrings.GetTag("motelNorm");
    }
}
