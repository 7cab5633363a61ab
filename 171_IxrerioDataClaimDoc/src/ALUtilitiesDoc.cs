/*
 * Represents the UTILITIES expense element. It adds four incurred/normal pairs, for heat, gas,
 * phone and water, to the attributes inherited from ALExpenseDoc. Every property reads or writes
 * one Double attribute through the base methods, keyed by the tags declared at the bottom. No
 * property combines or checks another. EleTag returns the same tag that the constructors hand to
 * the base, so the element name is defined once.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [SchemaElement]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ALUtilitiesDoc : ALExpenseDoc, Jalterel.Core.Project.ClaimDoc.IALUtilitiesDoc
    {
        /// <summary>
        /// Passes TAG_NAME so the base names the element UTILITIES.
        /// </summary>
        public ALUtilitiesDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds from another UTILITIES document; what comes from the peer is decided by the
        /// XactDoc base.
        /// </summary>
        public ALUtilitiesDoc(ALUtilitiesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Parent form; it forwards the parent and TAG_NAME to ALExpenseDoc.
        /// </summary>
        public ALUtilitiesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Each utility keeps its incurred and normal amounts as two independent attributes, so
        /// writing one of them leaves the other as it was stored.
        /// </summary>
        public Double HeatIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_HEAT_INC);
            }
            set
            {
                this.Write(ATTR_HEAT_INC, value);
            }
        }

        public Double HeatNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_HEAT_NORM);
            }
            set
            {
                this.Write(ATTR_HEAT_NORM, value);
            }
        }

        /// <summary>
        /// Gas is stored apart from heat, so the two never share an attribute, even when both hold
        /// the same amount.
        /// </summary>
        public Double GasIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_GAS_INC);
            }
            set
            {
                this.Write(ATTR_GAS_INC, value);
            }
        }

        public Double GasNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_GAS_NORM);
            }
            set
            {
                this.Write(ATTR_GAS_NORM, value);
            }
        }

        /// <summary>
        /// Phone amounts use phoneInc and phoneNorm and follow the same read and write path as the
        /// other pairs.
        /// </summary>
        public Double PhoneIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_PHONE_INC);
            }
            set
            {
                this.Write(ATTR_PHONE_INC, value);
            }
        }

        public Double PhoneNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_PHONE_NORM);
            }
            set
            {
                this.Write(ATTR_PHONE_NORM, value);
            }
        }

        /// <summary>
        /// Water is the last of the four pairs; a new utility would need its own property pair and
        /// two tag fields below.
        /// </summary>
        public Double WaterIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_WATER_INC);
            }
            set
            {
                this.Write(ATTR_WATER_INC, value);
            }
        }

        public Double WaterNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_WATER_NORM);
            }
            set
            {
                this.Write(ATTR_WATER_NORM, value);
            }
        }

        /// <summary>
        /// Returns TAG_NAME, the field also handed to the base by the parameterless and parent
        /// constructors.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
        /// <summary>
        /// Each tag is created once through XMLTagStrings.GetTag, so every read and write here uses
        /// the same instances.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UTILITIES");
        internal static readonly XMLTag ATTR_HEAT_INC = XMLTagStrings.GetTag("heatInc");
        internal static readonly XMLTag ATTR_HEAT_NORM = XMLTagStrings.GetTag("heatNorm");
        internal static readonly XMLTag ATTR_GAS_INC = XMLTagStrings.GetTag("gasInc");
        internal static readonly XMLTag ATTR_GAS_NORM = XMLTagStrings.GetTag("gasNorm");
        internal static readonly XMLTag ATTR_PHONE_INC = XMLTagStrings.GetTag("phoneInc");
        internal static readonly XMLTag ATTR_PHONE_NORM = XMLTagStrings.GetTag("phoneNorm");
        internal static readonly XMLTag ATTR_WATER_INC = XMLTagStrings.GetTag("waterInc");
        internal static readonly XMLTag ATTR_WATER_NORM = XMLTagStrings.GetTag("waterNorm");
    }
}
