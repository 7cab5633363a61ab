using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc {
    // ************************************************************************
    public partial class PrelimDmgAssessmentLocationDoc : IPrelimDmgAssessmentLocationDoc {
        // ************************************************************************
        // ************************************************************************
        // * PUBLIC
        // ************************************************************************
        public string Key { get { return ((IPrelimDmgAssessmentLocationDoc)this).Key(); } }
        // ************************************************************************
        // ************************************************************************
        // * PROTECTED
        // ************************************************************************
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        // ************************************************************************
        // ************************************************************************
        // * INTERNAL
        // ************************************************************************
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRELIM_DMG_ASSESSMENT_LOCATION");
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        internal static readonly XMLTag ATTR_INSURED = XMLTagStrings.GetTag("insured");
        internal static readonly XMLTag ATTR_POLICY_NO = XMLTagStrings.GetTag("policyNo");
        internal static readonly XMLTag ATTR_REPAIR_COST = XMLTagStrings.GetTag("repairCost");
        internal static readonly XMLTag ATTR_REPAIR_COST_CONTENTS = XMLTagStrings.GetTag("contentsRepairCost");
        internal static readonly XMLTag ATTR_ACV_CONTENTS = XMLTagStrings.GetTag("acvContents");
        internal static readonly XMLTag ATTR_REPAIR_COST_OTHER_CONTENTS = XMLTagStrings.GetTag("otherStructuresContentsRepairCost");
        internal static readonly XMLTag ATTR_REPAIR_COST_OTHER_STRUCTURES = XMLTagStrings.GetTag("repairCostOtherStructures");
        internal static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
        internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
        internal static readonly XMLTag ATTR_RCV_OTHER_STRUCTURES = XMLTagStrings.GetTag("rcvOtherStructures");
        internal static readonly XMLTag ATTR_ACV_OTHER_STRUCTURES = XMLTagStrings.GetTag("acvOtherStructures");
        internal static readonly XMLTag ATTR_ACV_OTHER_STRUCTURES_CONTENTS = XMLTagStrings.GetTag("acvOtherStructuresContents");
        // ************************************************************************
    }
}
