using System;
using Shared.Res;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// A static class gathering the identifiers of the field states.
    /// </summary>
    public static class StateIdList
    {
        /// <summary>
        /// Key of the bundle value state id.
        /// </summary>
        public const string FieldStateIdKey = "FieldStateIdKey";

        /// <summary>
        /// Identifier of the project name field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ProjectNameField = "ProjectNameField";

        /// <summary>
        /// The id of Appointment Date field in Dates
        /// </summary>
        public const string DateAppointmentField = "DateAppointmentField";

        /// <summary>
        /// The id of Completion Date field in Dates
        /// </summary>
        public const string DateCompletedField = "DateCompletedField";

        /// <summary>
        /// Identifier of the date job complete field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DateJobCompleted = "DateJobCompleted";

        /// <summary>
        /// Identifier of the policy type field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PolicyTypeField = "PolicyTypeField";

        /// <summary>
        /// Identifier of the roof type field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string RoofTypeField = "RoofTypeField";

        /// <summary>
        /// Identifier of the roof age field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string RoofAgeField = "RoofAgeField";

        /// <summary>
        /// Identifier of the full roof replacement field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string FullRoofReplacementField = "FullRoofReplacementField";

        /// <summary>
        /// Identifier of the paid bill only field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PaidBillOnlyField = "PaidBillOnlyField";

        /// <summary>
        /// Identifier of the waiver field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string WaiverField = "WaiverField";

        /// <summary>
        /// Identifier of the contractor price field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ContractorPriceField = "ContractorPriceField";

        /// <summary>
        /// Identifier of the new construction field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string NewConstructionField = "NewConstructionField";

        /// <summary>
        /// Identifier of the apply deductible field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ApplyDeductibleField = "ApplyDeductibleField";

        /// <summary>
        /// Identifier of the deductible amount field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DeductibleAmountField = "DeductibleAmountField";

        /// <summary>
        /// Identifier of the apply limits field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ApplyLimitsField = "ApplyLimitsField";

        /// <summary>
        /// Identifier of the supplement field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string SupplementField = "SupplementField";

        /// <summary>
        /// Identifier of the coverage limits header while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string CoverageLimitsHeader = "CoverageLimitsHeader";

        /// <summary>
        /// The prefix of the identifier of the coverage field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string Coverage = "Coverage_";

        /// <summary>
        /// Prefix of the identifier of the coverage combined field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string CoverageCombined = "CoverageCombined_";

        /// <summary>
        /// The identifier of the claimant field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ClaimantField = "ClaimantField";

        /// <summary>
        /// The identifier of the keyholder field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string KeyholderField = "KeyholderField";

        /// <summary>
        /// The identifier of the required header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PersonnelRequiredHeader = "PersonnelRequiredHeader";

        /// <summary>
        /// The identifier of the additional header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PersonnelAdditionalHeader = "PersonnelAdditionalHeader";

        /// <summary>
        /// The identifier of the FEMA header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PersonnelFemaHeader = "PersonnelFemaHeader";

        /// <summary>
        /// The identifier of the deductible field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DeductibleField = "DeductibleField";

        /// <summary>
        /// The identifier of the file number field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string FileNumberField = "FileNumberField";

        /// <summary>
        /// The identifier of the depreciation options header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciationOptionsHeader = "DepreciationOptionsHeader";

        /// <summary>
        /// The identifier of the depreciate material field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateMaterialField = "DepreciateMaterialField";

        /// <summary>
        /// The identifier of the depreciate non material field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateNonMaterialField = "DepreciateNonMaterialField";

        /// <summary>
        /// The identifier of the depreciate removal field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateRemovalField = "DepreciateRemovalField";

        /// <summary>
        /// The identifier of the depreciate overhead and profit field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateOverheadAndProfitField = "DepreciateOverheadAndProfitField";

        /// <summary>
        /// The identifier of the depreciate sales tax field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateSalesTaxField = "DepreciateSalesTaxField";

        /// <summary>
        /// The identifier of the max depreciation field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string MaxDepreciationField = "MaxDepreciationField";

        /// <summary>
        /// The identifier of the ignore depreciation less than field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string IgnoreDepreciationLessThanField = "IgnoreDepreciationLessThanField";

        /// <summary>
        /// The identifier of the depreciation default header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciationDefaultHeader = "DepreciationDefaultHeader";

        /// <summary>
        /// The identifier of the depreciation field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciationField = "DepreciationField";

        /// <summary>
        /// The identifier of the depreciate by field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DepreciateByField = "DepreciateByField";

        /// <summary>
        /// The identifier of the overhead and profit header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string OverheadAndProfitHeader = "OverheadAndProfitHeader";

        /// <summary>
        /// The identifier of the cumulative overhead and profit field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string CumulativeOverheadAndProfitField = "CumulativeOverheadAndProfitField";

        /// <summary>
        /// The identifier of the other header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string OtherHeader = "OtherHeader";

        /// <summary>
        /// The identifier of the distribute market conditions field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DistributeMarketConditionsField = "DistributeMarketConditionsField";

        /// <summary>
        /// The identifier of the violation count field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ViolationCountField = "ViolationCountField";

        /// <summary>
        /// The identifier of the violations section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ViolationsSectionHeader = "ViolationsSectionHeader";

        /// <summary>
        /// The identifier of the info section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string InfoSectionHeader = "InfoSectionHeader";

        /// <summary>
        /// The identifier of the dates section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string DatesSectionHeader = "DatesSectionHeader";

        /// <summary>
        /// The identifier of the claim section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string ClaimSectionHeader = "ClaimSectionHeader";

        /// <summary>
        /// The identifier of the personnel section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string PersonnelSectionHeader = "PersonnelSectionHeader";

        /// <summary>
        /// The identifier of the status section header field while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public const string StatusSectionHeader = "StatusSectionHeader";

        /// <summary>
        /// The identifier of the insured states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] InsuredStates = new string[]
            {
                ProjectNameField,
                ProjMasterInspectDataNew.INSPECT_ADM_FIRST_NAME,
                ProjMasterInspectDataNew.INSPECT_ADM_EMAIL,
                ProjMasterInspectDataNew.INSPECT_ADM_PHONE,
                ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS,
                ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE
            };

        /// <summary>
        /// The identifier of the date states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] DatesStates = new string[]
            {
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_OF_LOSS,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_RECEIVED,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_ASSIGNED,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_ENTERED,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_CONTACTED,
                DateAppointmentField,
                DateCompletedField,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_INSPECTED,
                DateJobCompleted,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_CONTENTS_COMPLETED,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_PROJECTED_START,
                ProjMasterInspectDataNew.INSPECT_ADM_DATE_PROJECTED_COMPLETE,
                ProjMasterInspectDataNew.INSPECT_ADM_ONSITE,
                ProjMasterInspectDataNew.INSPECT_ADM_ESTIMATED_ONSITE,
                ProjMasterInspectDataNew.INSPECT_ADM_PRINTED_ONSITE,
                ProjMasterInspectDataNew.INSPECT_ADM_ONSITE_PAYMENT
            };

        /// <summary>
        /// The identifier of the loss states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] LossStates = new string[]
            {
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_CLAIM_NUM,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_POLICY_NUM,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_ADJ_FILE_NO,
                ProjMasterInspectDataNew.INSPECT_ADM_POLICY_INDEX,
                ProjMasterInspectDataNew.INSPECT_ADM_LOSS_DATE_INDEX,
                PolicyTypeField,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_CATASTROPHE,
                ProjMasterInspectDataNew.INSPECT_ADM_ROOMS_AFFECTED,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_TOL,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_COL,
                ProjMasterInspectDataNew.INSPECT_ADM_WATER_LOSS_CAT,
                ProjMasterInspectDataNew.INSPECT_LOSS_INFO_WATER_CLASS,
                ProjMasterInspectDataNew.INSPECT_ADM_DENIAL_OPTION,
                ProjMasterInspectDataNew.INSPECT_ADM_DENIAL_NOTES,
                ProjMasterInspectDataNew.INSPECT_SCOPE_TYPE,
                ProjMasterInspectDataNew.INSPECT_ADM_ROOF_REPLACEMENT,
                RoofTypeField,
                RoofAgeField,
                ProjMasterInspectDataNew.INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT,
                FullRoofReplacementField,
                PaidBillOnlyField,
                WaiverField,
                ProjMasterInspectDataNew.INSPECT_INCEPTION_DATE,
                ProjMasterInspectDataNew.INSPECT_EFFECTIVE_DATE,
                ProjMasterInspectDataNew.INSPECT_EXPIRATION_DATE
            };

        /// <summary>
        /// The identifier of the pricing states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] PricingStates = new string[]
            {
                ProjMasterInspectDataNew.INSPECT_PRM_PRICE_LIST,
                ProjMasterInspectDataNew.INSPECT_PRM_CHK_PRICE_LIST,
                ProjMasterInspectDataNew.INSPECT_CONTENTS_VALID_TAX_JURISDICTION,
                ContractorPriceField,
                NewConstructionField
            };

        /// <summary>
        /// The identifier of the coverage states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] CoverageStates = new string[]
            {
                ApplyDeductibleField,
                DeductibleAmountField,
                ApplyLimitsField,
                SupplementField,
                CoverageLimitsHeader
            };

        /// <summary>
        /// The identifier of the personnel states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] PersonnelStates = new string[]
            {
                PersonnelRequiredHeader,
                ProjMasterInspectDataNew.INSPECT_ADM_ESTIMATOR,
                ProjMasterInspectDataNew.INSPECT_ADM_CLAIM_REP,
                PersonnelAdditionalHeader,
                ProjMasterInspectDataNew.INSPECT_ADM_REFERENCE,
                ProjMasterInspectDataNew.INSPECT_ADM_CONTRACTOR,
                ProjMasterInspectDataNew.INSPECT_ADM_AGENCY,
                ClaimantField,
                KeyholderField,
                PersonnelFemaHeader,
                ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE,
                ProjMasterInspectDataNew.INSPECT_ADM_LOSS_PAYEE
            };

        /// <summary>
        /// The identifier of the Type of estimate states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] TypeOfEstimateStates = new string[]
            {
                ProjMasterInspectDataNew.INSPECT_ADM_TYPE_OF_EST,
                DeductibleField,
                FileNumberField,
            };

        /// <summary>
        /// The identifier of the CDM states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] CDMStates = new string[]
            {
                ProjMasterInspectDataNew.INSPECT_ADM_30_WORKING_DAYS,
                ProjMasterInspectDataNew.INSPECT_ADM_500_PERSON_DAYS
            };

        /// <summary>
        /// The identifier of the add-ons states while 'Ixrerio.Busi.IStateField' doesn't find it.
        /// </summary>
        public static string[] AddOnsStates = new string[]
            {
                DepreciationOptionsHeader,
                DepreciateMaterialField,
                DepreciateNonMaterialField,
                DepreciateRemovalField,
                DepreciateOverheadAndProfitField,
                DepreciateSalesTaxField,
                MaxDepreciationField,
                IgnoreDepreciationLessThanField,
                DepreciationDefaultHeader,
                DepreciationField,
                DepreciateByField,
                OverheadAndProfitHeader,
                ProjMasterInspectDataNew.INSPECT_PRM_OVERHEAD,
                ProjMasterInspectDataNew.INSPECT_PRM_PROFIT,
                CumulativeOverheadAndProfitField,
                OtherHeader,
                DistributeMarketConditionsField
            };

        /// <summary>
        /// Ids checked by RequiredStateFactory. These are the section headers, the violation count
        /// and the claim status. Each list in this class is public static and mutable, not
        /// readonly. Every factory calls Contains on it on each CanCreateState call, so replacing
        /// or editing an array changes which factory accepts an id. The same id can appear in more
        /// than one list: ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE is in both InsuredStates and PersonnelStates.
        /// Which factory then builds it depends on the order in which callers try the factories.
        /// The entries mix local constants with RS resource values, and both take part in plain
        /// string equality. A resource value that equals one of the constants here would therefore
        /// be routed the same way. Keep each list in step with the matching factory's switch, since
        /// an id in a list but missing from the switch makes CreateField throw.
        /// </summary>
        public static string[] RequiredStates = new string[]
            {
                ViolationCountField,
                ViolationsSectionHeader,
                InfoSectionHeader,
                DatesSectionHeader,
                ClaimSectionHeader,
                PersonnelSectionHeader,
                StatusSectionHeader,
                RS.CLAIM_STATUS
            };
    }
}
