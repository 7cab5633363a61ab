/*
 * Presents a loss-recap report as a typed view over an XML element named LOSS_RECAP. It covers
 * enclosure flags, free-text fields, a narrative child element, two invoice amounts and two
 * optional deductible amounts. Each invoice amount has a string property holding the stored text
 * and a double property that writes the same attribute and parses it on read. ConsideringDeduct
 * and InsuredParticipation each have a Get method with a bool result and a SetEmpty method that
 * removes the attribute. The explicit interface members combine these into nullable doubles. All
 * storage goes through the XactDoc base helpers keyed by the static tags.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>Statements Of Loss / Cause Of Loss Report Document</summary>
	[SchemaElement]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AppraisalLossRecap : XactDoc, Jalterel.Core.Project.ClaimDoc.IAppraisalLossRecap
    {
        /// <summary>
        /// A null value removes the attribute through SetEmptyConsideringDeductible, and any other
        /// value goes through the ConsideringDeduct setter. On read, v is returned when
        /// GetConsideringDeductible returns true and null otherwise.
        /// </summary>
        double? Jalterel.Core.Project.ClaimDoc.IAppraisalLossRecap.ConsideringDeduct { get { double v; return GetConsideringDeductible(out v) ? v : (double?)null; } set { if (value.HasValue) ConsideringDeduct = value.Value; else SetEmptyConsideringDeductible(); } }
        /// <summary>
        /// Same nullable mapping as the line above, applied to the insuredPart attribute through
        /// GetInsuredParticipation and SetEmptyInsuredParticipation.
        /// </summary>
        double? Jalterel.Core.Project.ClaimDoc.IAppraisalLossRecap.InsuredParticipation { get { double v; return GetInsuredParticipation(out v) ? v : (double?)null; } set { if (value.HasValue) InsuredParticipation = value.Value; else SetEmptyInsuredParticipation(); } }

        /// <summary>
        /// Fixed element name. It is used by the default and positional constructors and returned
        /// by the EleTag override.
        /// </summary>
        internal static readonly XMLTag TAG_NAME            = XMLTagStrings.GetTag("LOSS_RECAP");
        internal static readonly XMLTag ATTR_ADJ_EST        = XMLTagStrings.GetTag("adjEstimate");
        internal static readonly XMLTag ATTR_PHOTOS         = XMLTagStrings.GetTag("photos");
        internal static readonly XMLTag ATTR_LOSS_USE       = XMLTagStrings.GetTag("lossUseWksheet");
        internal static readonly XMLTag ATTR_ADDL_EST       = XMLTagStrings.GetTag("addlEstimates");
        internal static readonly XMLTag ATTR_VAL_WKST       = XMLTagStrings.GetTag("valuationWkst");
        internal static readonly XMLTag ATTR_SERV_INV       = XMLTagStrings.GetTag("serviceInvoice");
        internal static readonly XMLTag ATTR_INVENTORY      = XMLTagStrings.GetTag("inventory");
        internal static readonly XMLTag ATTR_SOL            = XMLTagStrings.GetTag("statementofloss");
        /// <summary>
        /// The ISOCS property is stored under the attribute name "pilr". The property name and the
        /// tag text differ.
        /// </summary>
        internal static readonly XMLTag ATTR_ISOCS      	= XMLTagStrings.GetTag("pilr");
        internal static readonly XMLTag ATTR_DIAGRAM        = XMLTagStrings.GetTag("diagram");
        internal static readonly XMLTag ATTR_OTHER          = XMLTagStrings.GetTag("other");
        /// <summary>
        /// Shared by Initial and InitialString, so the numeric and text properties read and write
        /// one attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_INITIAL        = XMLTagStrings.GetTag("initial");
        /// <summary>
        /// Used by the ConsideringDeduct property and by the Get and SetEmpty pair, so all three
        /// act on the same attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_CONSIDERING_DED= XMLTagStrings.GetTag("considering");
        internal static readonly XMLTag ATTR_INSURED_PART   = XMLTagStrings.GetTag("insuredPart");
        /// <summary>
        /// Shared by UponCompletion and UponCompletionString in the same way as ATTR_INITIAL.
        /// </summary>
        internal static readonly XMLTag ATTR_UPON_COMP      = XMLTagStrings.GetTag("uponCompletion");
        internal static readonly XMLTag ATTR_TO             = XMLTagStrings.GetTag("to");
        /// <summary>
        /// Names a child element rather than an attribute. The Narrative property accesses it as
        /// editor text.
        /// </summary>
        internal static readonly XMLTag ELE_NARRATIVE       = XMLTagStrings.GetTag("NARRATIVE");

        /// <summary>Constructor / Default.</summary>
        public AppraisalLossRecap() :
            base(TAG_NAME)
        {
        }

        /// <summary>Constructor / Copy.</summary>
        public AppraisalLossRecap([NotNull]AppraisalLossRecap peer) :
            base(peer)
        {
        }

        /// <summary>Constructor / Positional.</summary>
        public AppraisalLossRecap([NotNull]XactDoc parent) :
            base(parent, TAG_NAME)
        {
        }
        
        /// <summary>Considering deductible amount.</summary>
        public double ConsideringDeduct 
        {
            // Optional double attribute. A missing value has to be detected through
            // GetConsideringDeductible, because this getter only yields a double.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_CONSIDERING_DED); }
            // Written with WriteEmptyIsSig instead of the plain Write used by the other setters.
            // Clearing the value is done separately by SetEmptyConsideringDeductible.
            set { base.WriteEmptyIsSig(ATTR_CONSIDERING_DED, value);      }
        }

        /// <summary>Insured participation.</summary>
        public double InsuredParticipation 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadDouble(ATTR_INSURED_PART); }
            // Uses the same WriteEmptyIsSig call as ConsideringDeduct, and
            // SetEmptyInsuredParticipation is the way to clear it.
            set { base.WriteEmptyIsSig(ATTR_INSURED_PART, value);      }
        }

        /// <summary>Adjuster Estimate.</summary>
        public bool AdjustersEstimate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ADJ_EST); }
            set { base.Write(ATTR_ADJ_EST, value);    }
        }

        /// <summary>Photos</summary>
        public bool Photos
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_PHOTOS); }
            set { base.Write(ATTR_PHOTOS, value);    }
        }

        /// <summary>Loss of use worksheet.</summary>
        public bool LossOfUseWksheet
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_LOSS_USE); }
            set { base.Write(ATTR_LOSS_USE, value);    }
        }

        /// <summary>Additional estimates supporting appraisal.</summary>
        public bool AdditionalEstimates
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ADDL_EST); }
            set { base.Write(ATTR_ADDL_EST, value);    }
        }

        /// <summary>Valuation worksheet.</summary>
        public bool ValuationWksheet
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_VAL_WKST); }
            set { base.Write(ATTR_VAL_WKST, value);    }
        }

        /// <summary>Service invoice.</summary>
        /// <remarks>Incl. services/supplies by technician or other vendor</remarks>
        public bool ServiceInvoice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_SERV_INV); }
            set { base.Write(ATTR_SERV_INV, value);    }
        }

        /// <summary>Personal property inventory.</summary>
        public bool Inventory
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_INVENTORY); }
            set { base.Write(ATTR_INVENTORY, value);    }
        }

        /// <summary>Physical inventory.</summary>
        public bool ISOCS
        {
            // Flag stored under "pilr". Its schema entry is the same optional boolean as the other
            // enclosure flags.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_ISOCS); }
            set { base.Write(ATTR_ISOCS, value);    }
        }

        /// <summary>Diagram</summary>
        public bool Diagram
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_DIAGRAM); }
            set { base.Write(ATTR_DIAGRAM, value);    }
        }

        /// <summary>Other</summary>
        [NotNull]
        public string Other
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_OTHER); }
            set { base.Write(ATTR_OTHER, value);      }
        }

        /// <summary>Amount of envoice.</summary>
        public double Initial
        {
            // Left out of the schema because InitialString already describes this attribute as a
            // string.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Parsing starts from the stored text, so a value written through InitialString is
                // also visible here.
                var tmpStr = InitialString;

                double value = 0;
                // SysConvert.StringToDouble is tried first. If it succeeds, its result is returned
                // and the currency parse is skipped.
                if (SysConvert.StringToDouble(tmpStr, out value)) return value;
                // Fallback that parses with currency style in US English. For example, a string
                // such as "$1,234.50" that the first parser rejects comes back as 1234.5.
                if (Double.TryParse(tmpStr, System.Globalization.NumberStyles.Currency, SysLang.CULTURE_INFO_ENGLISH_US, out value)) return value;

                // Empty or unparseable text gives 0, so a zero here cannot be told apart from a
                // missing or invalid value.
                return 0;
            }
            // Writes the double to the same attribute that InitialString exposes. The next
            // InitialString read returns the text form of this number.
            set { base.Write(ATTR_INITIAL, value); }
        }
        
        /// <summary>Initial invoice.</summary>
        [NotNull]
        public string InitialString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_INITIAL) ; }
            set { base.Write(ATTR_INITIAL, value);   }
        }

        /// <summary>Upon completion invoice.</summary>
        public double UponCompletion
        {
            // Excluded from the schema for the same reason as Initial: UponCompletionString
            // describes the attribute.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                var tmpStr = UponCompletionString;

                double value = 0;
                // Same two-step parse as Initial. SysConvert is tried first, then the en-US
                // currency parse.
                if (SysConvert.StringToDouble(tmpStr, out value)) return value;
                if (Double.TryParse(tmpStr, System.Globalization.NumberStyles.Currency, SysLang.CULTURE_INFO_ENGLISH_US, out value)) return value;

                // Falls back to 0 when both parsers fail, including when the attribute is empty.
                return 0;
            }
            // Shares the uponCompletion attribute with UponCompletionString, so setting either one
            // replaces the other.
            set { base.Write(ATTR_UPON_COMP, value); }
        }

        /// <summary>Upon completion Amount String</summary>
        [NotNull]
        public string UponCompletionString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_UPON_COMP) ; }
            set { base.Write(ATTR_UPON_COMP, value);   }
        }

        /// <summary>Addressed to.</summary>
        [NotNull]
        public string To
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadString(ATTR_TO); }
            set { base.Write(ATTR_TO, value);      }
        }

        /// <summary>Narrative</summary>
        [NotNull]
        public string Narrative
        {
            // Optional child element, read and written as editor text in the same way as the
            // narrative in other report documents.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return base.ReadEditorText(ELE_NARRATIVE); }
            set { base.WriteEditorText(ELE_NARRATIVE, value);      }
        }

        /// <summary>Statement of loss attached.</summary>
        public bool SOL
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return base.ReadBool(ATTR_SOL); }
            set { base.Write(ATTR_SOL, value);      }
        }

        /// <summary>Tag name.</summary>
        protected override XMLTag EleTag
        {
            get
            {
                // Always returns the fixed LOSS_RECAP tag, whichever constructor built the
                // instance.
                return TAG_NAME;
            }
        }

        /// <summary>Retrieve considering deductible amount.</summary>
        /// <param name="retVal">return value</param>
        /// <returns>True, if value is legitimately empty.</returns>
        /// <remarks>
        /// Due to customer requirement to not send default value, 
        /// when no considering amount exists on their AppraisalLossRecap document.
        /// </remarks>
        public bool GetConsideringDeductible(out double retVal)
        {
            // The out parameter is preset to 0 and then overwritten by the out argument of
            // ReadDouble.
            retVal = 0;
            // The bool from ReadDouble is passed back unchanged. The interface getter returns
            // retVal when it is true and null when it is false.
            return base.ReadDouble(ATTR_CONSIDERING_DED, out retVal);
        }

        /// <summary>Permits schema definition to contain empty representation for Considering Deductible Amount</summary>
        public void SetEmptyConsideringDeductible()
        {
            // Removing the attribute is how the empty state is stored. The interface setter calls
            // this when it is given null.
            base.RemoveAttribute(ATTR_CONSIDERING_DED);
        }

        /// <summary>Retrieve insured participation amount.</summary>
        /// <param name="retVal">return value</param>
        /// <returns>True, if value is legitimately empty.</returns>
        /// <remarks>
        /// Due to customer requirement to not send default value, 
        /// when no including amount exists on their AppraisalLossRecap document.
        /// </remarks>
        public bool GetInsuredParticipation(out double retVal)
        {
            retVal = 0;
            // Passes the ReadDouble result through in the same way as GetConsideringDeductible,
            // keyed by insuredPart.
            return base.ReadDouble(ATTR_INSURED_PART, out retVal);
        }

        /// <summary>Permits schema definition to contain empty representation for Insured Participation Amount.</summary>
        public void SetEmptyInsuredParticipation()
        {
            // Removes insuredPart so that it reads back as empty through GetInsuredParticipation
            // and the nullable interface property.
            base.RemoveAttribute(ATTR_INSURED_PART);
        }
    }
}
