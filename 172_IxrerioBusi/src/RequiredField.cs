namespace Ixrerio.Busi {
    /// <summary>
    /// This is a strong typed list of info we use in our estimate flow check for required fields
    /// </summary>
    [System.Serializable]
    public enum RequiredField {
        /// <summary>
        /// The enum is marked serializable, so stored values depend on these numbers. Keep existing
        /// values fixed and add new ones at the end.
        /// </summary>
        UNKNOWN = 0,
        NOT_REQUIRED = 1,
        ADM_FIRST_NAME = 2,
        ADM_ADDRESS = 3,
        ADM_PHONE = 4,
        ADM_EMAIL = 5,
        ADM_DATE_CONTENTS_COMPLETED = 6,
        ADM_DATE_CONTACTED = 7,
        ADM_DATE_OF_LOSS = 8,
        ADM_DATE_RECEIVED = 9,
        ADM_DATE_ASSIGNED = 10,
        ADM_DATE_INSPECTED = 11,
        ADM_DATE_ENTERED = 12,
        ADM_ONSITE = 13,
        ADM_ESTIMATED_ONSITE = 14,
        ADM_DATE_PROJECTED_COMPLETE = 15,
        ADM_DATE_PROJECTED_START = 16,
        ADM_PRINTED_ONSITE = 17,
        ADM_ONSITE_PAYMENT = 18,
        ADM_CLAIM_REP = 19,
        ADM_ESTIMATOR = 20,
        ADM_REFERENCE = 21,
        ADM_CONTRACTOR = 22,
        ADM_AGENCY = 23,
        LOSS_INFO_CLAIM_NUM = 24,
        LOSS_INFO_POLICY_NUM = 25,
        LOSS_INFO_POLICY_DATES = 26,
        LOSS_INFO_TOL = 27,
        LOSS_INFO_COL = 28,
        LOSS_INFO_CATASTROPHE = 29,
        LOSS_INFO_AFO = 30,
        LOSS_INFO_ADJ_FILE_NO = 31,
        ADM_WATER_LOSS_CAT = 32,
        LOSS_INFO_WATER_CLASS = 33,
        ADM_ROOMS_AFFECTED = 34,
        ADM_DENIAL_NOTES = 35,
        ADM_DENIAL_OPTION = 36,
        PRM_PRICE_LIST = 37,
        PRM_ACT_SELECT = 38,
        /// <summary>
        /// No explicit value, so this takes 39, one past PRM_ACT_SELECT. It fills the gap before
        /// ADM_TYPE_OF_EST at 40.
        /// </summary>
        CHECKLIST, // 30-day and 500-PD business checkbox.  The Element property is set to the element whose name is referenced in the XTechChecklist.config
        ADM_TYPE_OF_EST = 40,
        PRM_OVERHEAD = 41,
        PRM_PROFIT = 42,
        MANAGEMENT_INFORMATION_REVIEW = 43,
        ADM_30_WORKING_DAYS = 44,		//e.g. tells us that checklist items ADM_30_WORKING_DAYS and ADM_500_PERSON_DAYS are unchecked
        ADM_500_PERSON_DAYS = 45,
        PRM_CHK_PRICE_LIST = 46,
        APP_REFERENCE = 47,
        APP_CLAIM_VALIDITY = 48,
        APP_METHOD_OF_SETTLEMENT = 49,
        APP_TEST_FOR_ASBESTOS_REQUIRED = 50,
        APP_INSPECTION_TYPE = 51,
        ADM_ROOF_REPLACEMENT = 52,
        PRM_LIMIT = 53,
		// Flood Insurance Requirements
		FLD_ADM_DATE_CONSTRUCTED = 54,
		FLD_ADM_INSURED_SINCE = 55,
		FLD_DURATION_BLDG_NOT_HABITABLE = 56,
		FLD_INSURED_QUALIFIES_FOR_RCV = 57,
		FLD_INSURANCE_COVERAGE_VERIFIED_FROM = 58,
		FLD_INSURANCE_PROGRAM = 59,
		FLD_INSURANCE_FORM = 60,
		FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED = 61,
		FLD_RISK_TYPE_OF_BUILDING = 62,
		FLD_RISK_MAKE = 63,
		FLD_RISK_MODEL = 64,
		FLD_RISK_SERIAL_NUMBER = 65,
		FLD_RISK_OCCUPANCY = 66,
		FLD_RISK_RESIDENCY = 67,
		FLD_RISK_TITLE_VERIFICATION = 68,
		FLD_RISK_NUMBER_OF_FLOORS = 69,
		FLD_RISK_TYPE_OF_BASEMENT = 70,
		FLD_RISK_FOUNDATION_AREA_ENCLOSURE = 71,
		FLD_RISK_IS_RISK_UNDER_CONSTRUCTION = 72,
		FLD_RISK_PRIOR_CONDITION_OF_BUILDING = 73,
		FLD_RISK_PRIOR_CONDITION_OF_CONTENTS = 74,
		FLD_RISK_FIRM_DATE = 75,
		FLD_RISK_PRE_FIRM_POST_FIRM = 76,
		FLD_RISK_FLOOD_ZONE = 77,
		FLD_RISK_PILES_PIERS_WALLS = 78,
		FLD_RISK_EXTERIOR_WALL_STRUCTURE = 79,
		FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT = 80,
		FLD_RISK_CONTENTS_ARE = 81,
		FLD_RISK_CONTENTS_LOCATED_IN = 82,
		FLD_RISK_NEAREST_BODY_OF_WATER = 83,
		FLD_RISK_DISTANCE_FROM_RISK = 84,
		FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING = 85,
		FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING = 86,
		FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION = 87,
		FLD_PARTIAL_AMOUNT_CLAIMED = 88,
		FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE = 89,
        ADJUSTING_COMPANY = 90,
        ADJUSTER_ADDRESS = 91,
        ADJUSTER_PHONE_NUMBER = 92,
        ADJUSTER_SIGNATURE = 93,
        ADJUSTER_FCN_NUMBER = 94,
		PRELIM_RPT_DATE_OF_REPORT = 95,
		FINAL_RPT_DATE_OF_REPORT = 96,
		ADM_MORTGAGEE = 97,
		ADM_LOSS_PAYEE = 98,
		LOSS_RECAP_BLDG_OR_PERSONAL_PROP = 99,
		FLD_HOME_ADDRESS = 100,
		FLD_PROPERTY_ADDRESS = 101,
		FLD_TYPE_OF_PROPERTY_INVOLVED = 102,
		//Project MEtro - Separate Categories RCV/ACV
		RCV_ACV_DETACHED,
		RCV_ACV_BUILDING,
		RCV_ACV_PERSONAL_PROPERTY,
		ADVANCE_TO_RESERVE,		// If there is an advance going TO reserve, it requires a denial note
		RESERVE_TO_ADVANCE,	// If there is an advance coming FROM reserve, it requires a denial note
		// Named by Shared (281's InspectionModel, which keeps it out of the required fields it lists), which no version of the enum held; added at the end, no number moved.
		NumberOfActiveAssignments

	}
}
