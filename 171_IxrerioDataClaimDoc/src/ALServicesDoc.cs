/*
 * Represents the SERVICES expense element. It adds laundry and dry-cleaning incurred/normal pairs
 * to the attributes inherited from ALExpenseDoc. Every property is a direct read or write of one
 * attribute through the base methods, keyed by the tags at the bottom. No amount is derived from
 * another.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement]
    public class ALServicesDoc : ALExpenseDoc, Jalterel.Core.Project.ClaimDoc.IALServicesDoc
    {
        /// <summary>
        /// Passes TAG_NAME so the base names the element SERVICES.
        /// </summary>
        public ALServicesDoc()
            : base(TAG_NAME)
        {
        }

        public ALServicesDoc(ALServicesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Parent form; it forwards the parent and TAG_NAME to ALExpenseDoc.
        /// </summary>
        public ALServicesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Laundry and dry-cleaning each keep incurred and normal as separate Double attributes,
        /// and nothing here computes the difference between them.
        /// </summary>
        public Double LaundryIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_LAUNDRY_INC);
            }
            set
            {
                this.Write(ATTR_LAUNDRY_INC, value);
            }
        }

        public Double LaundryNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_LAUNDRY_NORM);
            }
            set
            {
                this.Write(ATTR_LAUNDRY_NORM, value);
            }
        }

        /// <summary>
        /// Stored under the shortened tag dryClnInc, which is why the tag field name differs from
        /// the property name.
        /// </summary>
        public Double DryCleanIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_DRY_CLN_INC);
            }
            set
            {
                this.Write(ATTR_DRY_CLN_INC, value);
            }
        }

        public Double DryCleanNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_DRY_CLN_NORM);
            }
            set
            {
                this.Write(ATTR_DRY_CLN_NORM, value);
            }
        }

        /// <summary>
        /// Returns TAG_NAME, keeping EleTag in step with the constructors.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// Attribute tags are fetched once at static initialization and reused on every access.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SERVICES");
        internal static readonly XMLTag ATTR_LAUNDRY_INC = XMLTagStrings.GetTag("laundryInc");
        internal static readonly XMLTag ATTR_LAUNDRY_NORM = XMLTagStrings.GetTag("laundryNorm");
        internal static readonly XMLTag ATTR_DRY_CLN_INC = XMLTagStrings.GetTag("dryClnInc");
        internal static readonly XMLTag ATTR_DRY_CLN_NORM = XMLTagStrings.GetTag("dryClnNorm");
    }
}
