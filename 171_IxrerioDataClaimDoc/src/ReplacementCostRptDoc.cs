/*
 * Wraps the REPLACEMENT_COST_RPT element and resolves its attribute tags once in the static
 * constructor. The members here read the property type as text and set three boolean flags on the
 * element. Several other registered attributes, such as the agent address and deductible fields,
 * have no accessor here.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class ReplacementCostRptDoc : XactDoc
    {
        static ReplacementCostRptDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("REPLACEMENT_COST_RPT");

            ATTR_DAYS = XMLTagStrings.GetTag("days");
            ATTR_HIDE_FORM_NUM = XMLTagStrings.GetTag("hideFormNumber");
            ATTR_REPAIR = XMLTagStrings.GetTag("fullRepair");
            ATTR_TYPE = XMLTagStrings.GetTag("propType");
            ATTR_AGENT_NAME = XMLTagStrings.GetTag("agentName");
            ATTR_OLD_AGENT_STREET = XMLTagStrings.GetTag("oldAgentStreet");
            ATTR_OLD_AGENT_CSZ = XMLTagStrings.GetTag("oldAgentCSZ");
            ATTR_AGENT_STREET = XMLTagStrings.GetTag("agentStreet");
            ATTR_AGENT_CSZ = XMLTagStrings.GetTag("agentCSZ");
            ATTR_FILED_UNITS = XMLTagStrings.GetTag("filedUnits");
            ATTR_DEDUCTIBLES = XMLTagStrings.GetTag("deductibles");
            ATTR_DISCLAIMER = XMLTagStrings.GetTag("disclaimer");
            ATTR_INCLUDE_OTHER_STRUCT = XMLTagStrings.GetTag("includeOtherStructures");
            ATTR_ADDL_AMT_INS = XMLTagStrings.GetTag("addlAmtIns");
            ATTR_INCLUDE_CONTENTS = XMLTagStrings.GetTag("includeContents");
        }

        /// <summary>
        /// The tag is fixed to TAG_NAME, which EleTag also returns.
        /// </summary>
        public ReplacementCostRptDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Returns the raw propType text; no enum mapping is applied.
        /// </summary>
        public string PropertyType
        {
            get { return ReadString(ATTR_TYPE); }
        }

        /// <summary>
        /// Set-only flags: each setter writes a boolean attribute, and no getter is provided to
        /// read it back.
        /// </summary>
        public bool IncludeOtherStructures
        {
            set { Write(ATTR_INCLUDE_OTHER_STRUCT, value); }
        }

        public bool AddlAmountInsurance
        {
            set { Write(ATTR_ADDL_AMT_INS, value); }
        }

        public bool IncludeContents
        {
            set { Write(ATTR_INCLUDE_CONTENTS, value); }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
