/*
 * Represents the HOUSING expense element. It adds the TempIncurred/TempNormal pair to the
 * ALExpenseDoc attributes, and each property maps to one attribute tag declared at the bottom.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [SchemaElement]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ALHousingDoc : ALExpenseDoc, Jalterel.Core.Project.ClaimDoc.IALHousingDoc
    {
        public ALHousingDoc()
            : base(TAG_NAME)
        {
        }

        public ALHousingDoc(ALHousingDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Hands the parent together with TAG_NAME to the base.
        /// </summary>
        public ALHousingDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Stored under tempInc; the inherited Incurred and Normal are separate attributes with
        /// their own values.
        /// </summary>
        public Double TempIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_TEMP_INC);
            }
            set
            {
                this.Write(ATTR_TEMP_INC, value);
            }
        }

        public Double TempNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_TEMP_NORM);
            }
            set
            {
                this.Write(ATTR_TEMP_NORM, value);
            }
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// HOUSING element name, returned by EleTag and passed to the base by the parameterless and
        /// parent constructors.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HOUSING");
        internal static readonly XMLTag ATTR_TEMP_INC = XMLTagStrings.GetTag("tempInc");
        internal static readonly XMLTag ATTR_TEMP_NORM = XMLTagStrings.GetTag("tempNorm");
    }
}
