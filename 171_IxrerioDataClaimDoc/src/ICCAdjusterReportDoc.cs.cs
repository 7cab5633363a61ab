/*
 * Wraps the ICC_ADJ_REPORT element of a claim document as a child of another XactDoc and exposes
 * its flood zone as a read-only string property. A static constructor resolves the element tag and
 * thirty-one attribute tags through XMLTagStrings. It runs once, before any instance is built, so
 * the base constructor and the property getter can rely on them. The class keeps no per-instance
 * state of its own. Each read goes to the document through the base class's ReadString.
 */
using Jalterel.Core.Project;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public class ICCAdjusterReportDoc : XactDoc
    {
        /// <summary>
        /// Attaches the report under parent and names its element with TAG_NAME. TAG_NAME is
        /// already set when this runs, because C# runs a type's static constructor before its first
        /// instance is created.
        /// </summary>
        public ICCAdjusterReportDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        /// <summary>
        /// Reads the attribute resolved from iccAdjFloodZone as a string on every access. There is
        /// no setter, so this class cannot change the stored value.
        /// </summary>
        public string FloodZone
        {
            get
            {
                return ReadString(ATTR_FOOD_ZONE);
            }
        }
        /// <summary>
        /// Tells the base class which element this document stands for. It returns the same static
        /// tag that the constructor passed to the base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Every tag is static, shared by all instances and assigned once in the static
        /// constructor. Before that constructor runs, each field holds null.
        /// </summary>
        private static XMLTag TAG_NAME;
        private static XMLTag ATTR_ACV_DAMAGES;
        private static XMLTag ATTR_AMOUNT_PAID_UNDER_ICC;
        private static XMLTag ATTR_BLDG_PAYMENT;
        private static XMLTag ATTR_COMMUNITY_NAME;
        private static XMLTag ATTR_CURRENT_VAL_BY_OFFICIAL;
        private static XMLTag ATTR_DATE_OF_VAL;
        private static XMLTag ATTR_DATE_PRIOR_CLAIM;
        private static XMLTag ATTR_DATE_PRIOR_VAL;
        private static XMLTag ATTR_DATE_OF_DECLARATION;
        private static XMLTag ATTR_FOOD_ZONE;
        private static XMLTag ATTR_FULL_COST_NOT_LIMITED;
        private static XMLTag ATTR_INSURER;
        private static XMLTag ATTR_LOCAL_OFFICIAL;
        private static XMLTag ATTR_LOCAL_OFFICIAL_PHONE;
        private static XMLTag ATTR_MIT_DEMO_ELEV_FP;
        private static XMLTag ATTR_MIT_DEMOLITION;
        private static XMLTag ATTR_MIT_ELEVATION;
        private static XMLTag ATTR_MIT_FLOODPROOFING;
        private static XMLTag ATTR_MIT_RELOC_ELEV_FP;
        private static XMLTag ATTR_MIT_RELOCATION;
        private static XMLTag ATTR_NFIPACC_REQUIREMENT;
        private static XMLTag ATTR_NEW_ADDR;
        private static XMLTag ATTR_NEW_FLOOD_RISK_ZONE;
        private static XMLTag ATTR_OCCUPANCY_TYPE;
        private static XMLTag ATTR_POLICY_NUMBER;
        private static XMLTag ATTR_PRIOR_VAL_BASIS;
        private static XMLTag ATTR_ICC_PROVISION;
        private static XMLTag ATTR_RCV_DAMAGES;
        private static XMLTag ATTR_TOLD_BY_OFFICIAL;
        private static XMLTag ATTR_VAL_BASIS;
        private static XMLTag ATTR_VAL_OF_STRUCT_PRIOR;

        /// <summary>
        /// Resolves each XML name through XMLTagStrings.GetTag. Changing one of these strings
        /// changes which element or attribute the matching field refers to, so the strings have to
        /// match the names in stored documents.
        /// </summary>
        static ICCAdjusterReportDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("ICC_ADJ_REPORT");
            ATTR_ACV_DAMAGES = XMLTagStrings.GetTag("iccAdjACVDamages");
            ATTR_AMOUNT_PAID_UNDER_ICC = XMLTagStrings.GetTag("iccAdjAmountPaidUnderICC");
            ATTR_BLDG_PAYMENT = XMLTagStrings.GetTag("iccAdjBldgPayment");
            ATTR_COMMUNITY_NAME = XMLTagStrings.GetTag("iccAdjCommunityName");
            ATTR_CURRENT_VAL_BY_OFFICIAL = XMLTagStrings.GetTag("iccAdjCurrentValByOfficial");
            ATTR_DATE_OF_VAL = XMLTagStrings.GetTag("iccAdjDateOfVal");
            ATTR_DATE_PRIOR_CLAIM = XMLTagStrings.GetTag("iccAdjDatePriorClaim");
            ATTR_DATE_PRIOR_VAL = XMLTagStrings.GetTag("iccAdjDatePriorVal");
            // Unlike the other attribute names assigned here, this one has no iccAdj prefix.
            ATTR_DATE_OF_DECLARATION = XMLTagStrings.GetTag("dataOfDeclaration");
            ATTR_FOOD_ZONE = XMLTagStrings.GetTag("iccAdjFloodZone");
            ATTR_FULL_COST_NOT_LIMITED = XMLTagStrings.GetTag("iccAdjFullCostNotLimited");
            ATTR_INSURER = XMLTagStrings.GetTag("iccAdjInsurer");
            ATTR_LOCAL_OFFICIAL = XMLTagStrings.GetTag("iccAdjLocalOfficial");
            ATTR_LOCAL_OFFICIAL_PHONE = XMLTagStrings.GetTag("iccAdjLocalOfficialPhone");
            ATTR_MIT_DEMO_ELEV_FP = XMLTagStrings.GetTag("iccAdjMitDemoElevFP");
            ATTR_MIT_DEMOLITION = XMLTagStrings.GetTag("iccAdjMitDemolition");
            ATTR_MIT_ELEVATION = XMLTagStrings.GetTag("iccAdjMitElevation");
            ATTR_MIT_FLOODPROOFING = XMLTagStrings.GetTag("iccAdjMitFloodProofing");
            ATTR_MIT_RELOC_ELEV_FP = XMLTagStrings.GetTag("iccAdjMitRelocElevFP");
            ATTR_MIT_RELOCATION = XMLTagStrings.GetTag("iccAdjMitRelocation");
            ATTR_NFIPACC_REQUIREMENT = XMLTagStrings.GetTag("iccAdjNFIPACCRequirement");
            ATTR_NEW_ADDR = XMLTagStrings.GetTag("iccAdjNewAddr");
            ATTR_NEW_FLOOD_RISK_ZONE = XMLTagStrings.GetTag("iccAdjNewFloodRiskZone");
            ATTR_OCCUPANCY_TYPE = XMLTagStrings.GetTag("iccAdjOccupancyType");
            ATTR_POLICY_NUMBER = XMLTagStrings.GetTag("iccAdjPolicyNumber");
            ATTR_PRIOR_VAL_BASIS = XMLTagStrings.GetTag("iccAdjPriorValBasis");
            ATTR_ICC_PROVISION = XMLTagStrings.GetTag("iccAdjProvision");
            ATTR_RCV_DAMAGES = XMLTagStrings.GetTag("iccAdjRCVDamages");
            ATTR_TOLD_BY_OFFICIAL = XMLTagStrings.GetTag("iccAdjToldByOfficial");
            ATTR_VAL_BASIS = XMLTagStrings.GetTag("iccAdjValBasis");
            ATTR_VAL_OF_STRUCT_PRIOR = XMLTagStrings.GetTag("iccAdjValOfStructPrior");
        }
    }
}
