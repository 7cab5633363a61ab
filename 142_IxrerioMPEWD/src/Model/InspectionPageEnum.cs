/*
 * Inspection page and rule identifiers with explicit numbers from 100 to 135. The first region
 * (100 to 111) holds IDs with rules only, the second (112 to 134) IDs with pages and rules, and
 * V_SignatureCapture (135) sits outside both.
 */
namespace Ixrerio.MP.EWD.Model
{
    public enum InspectionPageEnum
    {
        #region Page IDs that contain only rules.
        /// <summary>
        /// Every value is given explicitly, so a new member needs an unused number, and moving a
        /// line does not renumber anything.
        /// </summary>
        DefaultViolation = 100,
        V_BPLabTrades = 101,
        V_BscPage = 102,
        V_ContentsSublimit = 103,
        V_GCOPWarning = 104,
        V_WasteMaster = 105,
        V_Invoice = 106,
        V_TOL = 107,
        V_DEDUCTABLES = 108,
        V_ValidTaxJurisdiction = 109,
        V_ValidPolicyType = 110,
        V_SF_SYSID = 111,
        #endregion
        #region Page IDs that have pages and rules
        V_Coverage = 112,
        V_CoverageLimits = 113,
        V_FemaFloodCoverage = 114,
        V_AdminInsuredInfo = 115,
        V_AdminOnsiteStatus = 116,
        V_AdminDates = 117,
        V_AdminPersonnel = 118,
        V_AdminEstType = 119,
        V_AdminConstruction = 120,
        V_LossInfo = 121,
        V_CoverageLoss = 122,
        V_ParamPricing = 123,
        V_ParamCover = 124,
        V_ParamAddOns = 125,
        V_Checklist = 126,
        V_ManagementInfo = 127,
        V_App = 128,
        V_FloodFormsAdmin = 129,
        V_FloodFinalReport = 130,
        V_FloodPreliminaryReport = 131,
        V_FloodProofOfLossReport = 132,
        /// <summary>
        /// This member is 134 and the one before it 132; no member holds 133.
        /// </summary>
        V_FloodLossRecap = 134,
        #endregion

        V_SignatureCapture = 135,
    }
}
