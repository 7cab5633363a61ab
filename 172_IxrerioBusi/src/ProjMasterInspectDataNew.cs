/*
 * Holds the rule and field identifiers used by estimate inspection, the state one inspection run
 * needs, and the entry points that run it. Init binds an EDPL's estimate data and price list,
 * picks the unit system, and loads the dates and contacts the rules read. InspectAsync then
 * rebinds the estimate under a lock and rebuilds the item lists and grand total only when the
 * estimate changed since the last run. It applies item rules, then group rules, then asynchronous
 * rules into one list, and hands that list to a callback. Static members such as ContentsCodes,
 * the lookup tables and the unit system are shared by every instance.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Busi;
using Core.Data.SollaTro;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Search;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// From here through INSPECT_RESERVE_TO_ADVANCE, each constant's value is the same text as
        /// its name. The values can therefore be used as rule or field keys in stored settings and
        /// violations, and a key read back matches the constant of the same name.
        /// </summary>
        public const string Contents_Large_Quantity = "Contents_Large_Quantity";
        public const string Contents_Sublimits_Business_Property = "Contents_Sublimits_Business_Property";
        public const string Contents_Sublimits_Documents = "Contents_Sublimits_Documents";
        public const string Contents_Sublimits_Firearms = "Contents_Sublimits_Firearms";
        public const string Contents_Sublimits_Jewelry = "Contents_Sublimits_Jewelry";
        public const string Contents_Sublimits_Money = "Contents_Sublimits_Money";
        public const string Inspect_Baseboard = "Inspect_Baseboard";
        public const string Inspect_Basetrim = "Inspect_Basetrim";
        public const string Inspect_Best_Practices_1 = "Inspect_Best_Practices_1";
        public const string Inspect_Best_Practices_2 = "Inspect_Best_Practices_2";
        public const string Inspect_Best_Practices_3 = "Inspect_Best_Practices_3";
        public const string Inspect_Best_Practices_4 = "Inspect_Best_Practices_4";
        public const string Inspect_Bifold_Doors = "Inspect_Bifold_Doors";
        public const string Inspect_Bsc_Page_Visited = "Inspect_Bsc_Page_Visited";
        public const string Inspect_Cabinetry = "Inspect_Cabinetry";
        public const string Inspect_Ceiling_Tile = "Inspect_Ceiling_Tile";
        public const string Inspect_Chair_Rail = "Inspect_Chair_Rail";
        public const string Inspect_Check_Deductibles = "Inspect_Check_Deductibles";
        public const string Inspect_Contents = "Inspect_Contents";
        public const string Inspect_Crown_Molding = "Inspect_Crown_Molding";
        public const string Inspect_Door_Hardware_Hinges = "Inspect_Door_Hardware_Hinges";
        public const string Inspect_Door_Hardware_Removal = "Inspect_Door_Hardware_Removal";
        public const string Inspect_Drywall_Plaster = "Inspect_Drywall_Plaster";
        /// <summary>
        /// This and Inspect_Plaster1 are separate keys from Inspect_Drywall_Plaster and
        /// Inspect_Plaster, so each suffixed and unsuffixed pair names two distinct entries
        /// wherever keys are compared.
        /// </summary>
        public const string Inspect_Drywall_Plaster1 = "Inspect_Drywall_Plaster1";
        public const string Inspect_Drywall_Wallpaper = "Inspect_Drywall_Wallpaper";
        public const string Inspect_Duplicate_Minimums = "Inspect_Duplicate_Minimums";
        public const string Inspect_Excess_Min_Charges = "Inspect_Excess_Min_Charges";
        public const string Inspect_Ext_Door_And_Lockset = "Inspect_Ext_Door_And_Lockset";
        public const string Inspect_Ext_Lockset_And_Db = "Inspect_Ext_Lockset_And_Db";
        public const string Inspect_Factor_And_Type_Of_Loss = "Inspect_Factor_And_Type_Of_Loss";
        public const string Inspect_Floor_Removal = "Inspect_Floor_Removal";
        public const string Inspect_Floor_Underlayment = "Inspect_Floor_Underlayment";
        public const string Inspect_Flooring = "Inspect_Flooring";
        public const string Inspect_General_Contractor_OP = "Inspect_General_Contractor_OP";
        public const string Inspect_Int_Door_And_Lockset = "Inspect_Int_Door_And_Lockset";
        public const string Inspect_Invoice_Supplements = "Inspect_Invoice_Supplements";
        public const string Inspect_Lump_Sum = "Inspect_Lump_Sum";
        public const string Inspect_Master_Waste = "Inspect_Master_Waste";
        public const string Inspect_Min_Charge_Cat_Code = "Inspect_Min_Charge_Cat_Code";
        public const string Inspect_Overhead_And_Profit_Per_Cat_Code = "Inspect_Overhead_And_Profit_Per_Cat_Code";
        public const string Inspect_Plaster = "Inspect_Plaster";
        public const string Inspect_Plaster1 = "Inspect_Plaster1";
        public const string Inspect_Pocket_Door_And_Lckset = "Inspect_Pocket_Door_And_Lckset";
        public const string Inspect_Refit_Doors_And_Hw = "Inspect_Refit_Doors_And_Hw";
        public const string Inspect_Refit_Light_Fixtures = "Inspect_Refit_Light_Fixtures";
        public const string Inspect_Refit_Sink_And_Hw = "Inspect_Refit_Sink_And_Hw";
        public const string Inspect_Refit_Toilet_And_Seat = "Inspect_Refit_Toilet_And_Seat";
        public const string Inspect_Remove_Sink_And_Hdware = "Inspect_Remove_Sink_And_Hdware";
        public const string Inspect_Remove_Toilet_And_Seat = "Inspect_Remove_Toilet_And_Seat";
        public const string Inspect_Reset_Doors_And_Hw = "Inspect_Reset_Doors_And_Hw";
        public const string Inspect_Reset_Int_Trim = "Inspect_Reset_Int_Trim";
        public const string Inspect_Reset_Light_Fixtures = "Inspect_Reset_Light_Fixtures";
        public const string Inspect_Reset_Sink_And_Hw = "Inspect_Reset_Sink_And_Hw";
        public const string Inspect_Reset_Toilet_And_Seat = "Inspect_Reset_Toilet_And_Seat";
        public const string Inspect_Restore_Flooring_Overlap = "Inspect_Restore_Flooring_Overlap";
        public const string Inspect_Restored_Drywall_Overlap = "Inspect_Restored_Drywall_Overlap";
        public const string Inspect_Restored_Material = "Inspect_Restored_Material";
        public const string Inspect_Restored_Material_Quantity = "Inspect_Restored_Material_Quantity";
        public const string Inspect_Roofing = "Inspect_Roofing";
        public const string Inspect_Roofing_ACV_Depreciation = "Inspect_Roofing_ACV_Depreciation";
        public const string Inspect_Roofing_Felt_Overlap = "Inspect_Roofing_Felt_Overlap";
        public const string Inspect_Rewire_RoughPlumbing = "Inspect_Rewire_RoughPlumbing";
        public const string Inspect_Seal_And_Paint = "Inspect_Seal_And_Paint";
        public const string Inspect_Shield_Felt = "Inspect_Shield_Felt";
        public const string Inspect_Sketch_Floor_Calc = "Inspect_Sketch_Floor_Calc";
        public const string Inspect_Sketch_Roof_No_Waste = "Inspect_Sketch_Roof_No_Waste";
        public const string Inspect_Sketch_Roof_Gable_Waste = "Inspect_Sketch_Roof_Gable_Waste";
        public const string Inspect_Sketch_Roof_Hip_Waste = "Inspect_Sketch_Roof_Hip_Waste";
        public const string Inspect_TimeInspected_TimeContacted = "Inspect_TimeInspected_TimeContacted";
        public const string Inspect_Top_Rail = "Inspect_Top_Rail";
        public const string Inspect_Vendor_Invoices_1 = "Inspect_Vendor_Invoices_1";
        public const string Inspect_Vendor_Invoices_2 = "Inspect_Vendor_Invoices_2";
        public const string Inspect_Wall_Cover = "Inspect_Wall_Cover";
        public const string Inspect_Wall_Cover2 = "Inspect_Wall_Cover2";
        public const string Inspect_Wallboard_Wallpaper = "Inspect_Wallboard_Wallpaper";
        public const string Inspect_Zero_Quantity = "Inspect_Zero_Quantity";
        public const string Inspect_ValidTaxJurisdiction = "Inspect_ValidTaxJurisdiction";
        public const string Inspect_ValidPolicyType = "Inspect_ValidPolicyType";
        public const string Inspect_Ecs_Download = "Inspect_Ecs_Download";
        public const string Inspect_Coverage_Name = "Inspect_Coverage_Name";
        public const string Inspect_Coverage_Sublimit_Value = "Inspect_Coverage_Sublimit_Value";
        public const string Inspect_Roofing_Haul_Off_And_Dumpster = "Inspect_Roofing_Haul_Off_And_Dumpster";
        public const string Inspect_Coverage_Limit_Overage = "Inspect_Coverage_Limit_Overage";
        public const string Inspect_Upgrade_Items = "Inspect_Upgrade_Items";
        public const string Inspect_Deductible_Greater_Than_Policy_Limit = "Inspect_Deductible_Greater_Than_Policy_Limit";
        public const string Inspect_Fema_Flood_Policy_Limit_And_Deductible = "Inspect_Fema_Flood_Policy_Limit_And_Deductible";
        public const string Inspect_Fema_Flood_Basement_Items = "Inspect_Fema_Flood_Basement_Items";
        /// <summary>
        /// These upper-case ids are different strings from the mixed-case rule names above, so a
        /// case-sensitive key comparison never matches one against the other.
        /// </summary>
        public const string INSPECT_ADM_FIRST_NAME = "INSPECT_ADM_FIRST_NAME";
        public const string INSPECT_ADM_ADDRESS = "INSPECT_ADM_ADDRESS";
        public const string INSPECT_ADM_PHONE = "INSPECT_ADM_PHONE";
        public const string INSPECT_ADM_EMAIL = "INSPECT_ADM_EMAIL";
        public const string INSPECT_ADM_DATE_CONTENTS_COMPLETED = "INSPECT_ADM_DATE_CONTENTS_COMPLETED";
        public const string INSPECT_ADM_DATE_CONTACTED = "INSPECT_ADM_DATE_CONTACTED";
        public const string INSPECT_ADM_DATE_OF_LOSS = "INSPECT_ADM_DATE_OF_LOSS";
        public const string INSPECT_ADM_DATE_RECEIVED = "INSPECT_ADM_DATE_RECEIVED";
        public const string INSPECT_ADM_DATE_ASSIGNED = "INSPECT_ADM_DATE_ASSIGNED";
        public const string INSPECT_ADM_DATE_INSPECTED = "INSPECT_ADM_DATE_INSPECTED";
        public const string INSPECT_ADM_DATE_ENTERED = "INSPECT_ADM_DATE_ENTERED";
        public const string INSPECT_ADM_ONSITE = "INSPECT_ADM_ONSITE";
        public const string INSPECT_ADM_ESTIMATED_ONSITE = "INSPECT_ADM_ESTIMATED_ONSITE";
        public const string INSPECT_ADM_DATE_PROJECTED_COMPLETE = "INSPECT_ADM_DATE_PROJECTED_COMPLETE";
        public const string INSPECT_ADM_DATE_PROJECTED_START = "INSPECT_ADM_DATE_PROJECTED_START";
        public const string INSPECT_ADM_PRINTED_ONSITE = "INSPECT_ADM_PRINTED_ONSITE";
        public const string INSPECT_ADM_ONSITE_PAYMENT = "INSPECT_ADM_ONSITE_PAYMENT";
        public const string INSPECT_ADM_CLAIM_REP = "INSPECT_ADM_CLAIM_REP";
        public const string INSPECT_ADM_ESTIMATOR = "INSPECT_ADM_ESTIMATOR";
        public const string INSPECT_ADM_REFERENCE = "INSPECT_ADM_REFERENCE";
        public const string INSPECT_ADM_CONTRACTOR = "INSPECT_ADM_CONTRACTOR";
        public const string INSPECT_ADM_AGENCY = "INSPECT_ADM_AGENCY";
        public const string INSPECT_LOSS_INFO_CLAIM_NUM = "INSPECT_LOSS_INFO_CLAIM_NUM";
        public const string INSPECT_LOSS_INFO_POLICY_NUM = "INSPECT_LOSS_INFO_POLICY_NUM";
        public const string INSPECT_LOSS_INFO_POLICY_DATES = "INSPECT_LOSS_INFO_POLICY_DATES";
        public const string INSPECT_LOSS_INFO_TOL = "INSPECT_LOSS_INFO_TOL";
        public const string INSPECT_LOSS_INFO_COL = "INSPECT_LOSS_INFO_COL";
        public const string INSPECT_LOSS_INFO_CATASTROPHE = "INSPECT_LOSS_INFO_CATASTROPHE";
        public const string INSPECT_LOSS_INFO_AFO = "INSPECT_LOSS_INFO_AFO";
        public const string INSPECT_LOSS_INFO_ADJ_FILE_NO = "INSPECT_LOSS_INFO_ADJ_FILE_NO";
        public const string INSPECT_ADM_WATER_LOSS_CAT = "INSPECT_ADM_WATER_LOSS_CAT";
        public const string INSPECT_LOSS_INFO_WATER_CLASS = "INSPECT_LOSS_INFO_WATER_CLASS";
        public const string INSPECT_ADM_ROOMS_AFFECTED = "INSPECT_ADM_ROOMS_AFFECTED";
        public const string INSPECT_ADM_DENIAL_NOTES = "INSPECT_ADM_DENIAL_NOTES";
        public const string INSPECT_ADM_DENIAL_OPTION = "INSPECT_ADM_DENIAL_OPTION";
        public const string INSPECT_PRM_PRICE_LIST = "INSPECT_PRM_PRICE_LIST";
        public const string INSPECT_PRM_ACT_SELECT = "INSPECT_PRM_ACT_SELECT";
        public const string INSPECT_CHECKLIST = "INSPECT_CHECKLIST";
        public const string INSPECT_ADM_TYPE_OF_EST = "INSPECT_ADM_TYPE_OF_EST";
        public const string INSPECT_PRM_OVERHEAD = "INSPECT_PRM_OVERHEAD";
        public const string INSPECT_PRM_PROFIT = "INSPECT_PRM_PROFIT";
        public const string INSPECT_MANAGEMENT_INFORMATION_REVIEW = "INSPECT_MANAGEMENT_INFORMATION_REVIEW";
        public const string INSPECT_ADM_30_WORKING_DAYS = "INSPECT_ADM_30_WORKING_DAYS";
        public const string INSPECT_ADM_500_PERSON_DAYS = "INSPECT_ADM_500_PERSON_DAYS";
        public const string INSPECT_PRM_CHK_PRICE_LIST = "INSPECT_PRM_CHK_PRICE_LIST";
        public const string INSPECT_APP_REFERENCE = "INSPECT_APP_REFERENCE";
        public const string INSPECT_APP_CLAIM_VALIDITY = "INSPECT_APP_CLAIM_VALIDITY";
        public const string INSPECT_APP_METHOD_OF_SETTLEMENT = "INSPECT_APP_METHOD_OF_SETTLEMENT";
        public const string INSPECT_APP_TEST_FOR_ASBESTOS_REQUIRED = "INSPECT_APP_TEST_FOR_ASBESTOS_REQUIRED";
        public const string INSPECT_APP_INSPECTION_TYPE = "INSPECT_APP_INSPECTION_TYPE";
        public const string INSPECT_ADM_ROOF_REPLACEMENT = "INSPECT_ADM_ROOF_REPLACEMENT";
        public const string INSPECT_PRM_LIMIT = "INSPECT_PRM_LIMIT";
        public const string INSPECT_FLD_ADM_DATE_CONSTRUCTED = "INSPECT_FLD_ADM_DATE_CONSTRUCTED";
        public const string INSPECT_FLD_ADM_INSURED_SINCE = "INSPECT_FLD_ADM_INSURED_SINCE";
        public const string INSPECT_FLD_DURATION_BLDG_NOT_HABITABLE = "INSPECT_FLD_DURATION_BLDG_NOT_HABITABLE";
        public const string INSPECT_FLD_INSURED_QUALIFIES_FOR_RCV = "INSPECT_FLD_INSURED_QUALIFIES_FOR_RCV";
        public const string INSPECT_FLD_INSURANCE_COVERAGE_VERIFIED_FROM = "INSPECT_FLD_INSURANCE_COVERAGE_VERIFIED_FROM";
        public const string INSPECT_FLD_INSURANCE_PROGRAM = "INSPECT_FLD_INSURANCE_PROGRAM";
        public const string INSPECT_FLD_INSURANCE_FORM = "INSPECT_FLD_INSURANCE_FORM";
        public const string INSPECT_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED = "INSPECT_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED";
        public const string INSPECT_FLD_RISK_TYPE_OF_BUILDING = "INSPECT_FLD_RISK_TYPE_OF_BUILDING";
        public const string INSPECT_FLD_RISK_MAKE = "INSPECT_FLD_RISK_MAKE";
        public const string INSPECT_FLD_RISK_MODEL = "INSPECT_FLD_RISK_MODEL";
        public const string INSPECT_FLD_RISK_SERIAL_NUMBER = "INSPECT_FLD_RISK_SERIAL_NUMBER";
        public const string INSPECT_FLD_RISK_OCCUPANCY = "INSPECT_FLD_RISK_OCCUPANCY";
        public const string INSPECT_FLD_RISK_RESIDENCY = "INSPECT_FLD_RISK_RESIDENCY";
        public const string INSPECT_FLD_RISK_TITLE_VERIFICATION = "INSPECT_FLD_RISK_TITLE_VERIFICATION";
        public const string INSPECT_FLD_RISK_NUMBER_OF_FLOORS = "INSPECT_FLD_RISK_NUMBER_OF_FLOORS";
        public const string INSPECT_FLD_RISK_TYPE_OF_BASEMENT = "INSPECT_FLD_RISK_TYPE_OF_BASEMENT";
        public const string INSPECT_FLD_RISK_FOUNDATION_AREA_ENCLOSURE = "INSPECT_FLD_RISK_FOUNDATION_AREA_ENCLOSURE";
        public const string INSPECT_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION = "INSPECT_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION";
        public const string INSPECT_FLD_RISK_PRIOR_CONDITION_OF_BUILDING = "INSPECT_FLD_RISK_PRIOR_CONDITION_OF_BUILDING";
        public const string INSPECT_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS = "INSPECT_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS";
        public const string INSPECT_FLD_RISK_FIRM_DATE = "INSPECT_FLD_RISK_FIRM_DATE";
        public const string INSPECT_FLD_RISK_PRE_FIRM_POST_FIRM = "INSPECT_FLD_RISK_PRE_FIRM_POST_FIRM";
        public const string INSPECT_FLD_RISK_FLOOD_ZONE = "INSPECT_FLD_RISK_FLOOD_ZONE";
        public const string INSPECT_FLD_RISK_PILES_PIERS_WALLS = "INSPECT_FLD_RISK_PILES_PIERS_WALLS";
        public const string INSPECT_FLD_RISK_EXTERIOR_WALL_STRUCTURE = "INSPECT_FLD_RISK_EXTERIOR_WALL_STRUCTURE";
        public const string INSPECT_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT = "INSPECT_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT";
        public const string INSPECT_FLD_RISK_CONTENTS_ARE = "INSPECT_FLD_RISK_CONTENTS_ARE";
        public const string INSPECT_FLD_RISK_CONTENTS_LOCATED_IN = "INSPECT_FLD_RISK_CONTENTS_LOCATED_IN";
        public const string INSPECT_FLD_RISK_NEAREST_BODY_OF_WATER = "INSPECT_FLD_RISK_NEAREST_BODY_OF_WATER";
        public const string INSPECT_FLD_RISK_DISTANCE_FROM_RISK = "INSPECT_FLD_RISK_DISTANCE_FROM_RISK";
        public const string INSPECT_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING = "INSPECT_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING";
        public const string INSPECT_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING = "INSPECT_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING";
        public const string INSPECT_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION = "INSPECT_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION";
        public const string INSPECT_FLD_PARTIAL_AMOUNT_CLAIMED = "INSPECT_FLD_PARTIAL_AMOUNT_CLAIMED";
        public const string INSPECT_FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE = "INSPECT_FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE";
        public const string INSPECT_ADJUSTING_COMPANY = "INSPECT_ADJUSTING_COMPANY";
        public const string INSPECT_ADJUSTER_ADDRESS = "INSPECT_ADJUSTER_ADDRESS";
        public const string INSPECT_ADJUSTER_PHONE_NUMBER = "INSPECT_ADJUSTER_PHONE_NUMBER";
        public const string INSPECT_ADJUSTER_SIGNATURE = "INSPECT_ADJUSTER_SIGNATURE";
        public const string INSPECT_ADJUSTER_FCN_NUMBER = "INSPECT_ADJUSTER_FCN_NUMBER";
        public const string INSPECT_PRELIM_RPT_DATE_OF_REPORT = "INSPECT_PRELIM_RPT_DATE_OF_REPORT";
        public const string INSPECT_FINAL_RPT_DATE_OF_REPORT = "INSPECT_FINAL_RPT_DATE_OF_REPORT";
        public const string INSPECT_ADM_MORTGAGEE = "INSPECT_ADM_MORTGAGEE";
        public const string INSPECT_ADM_LOSS_PAYEE = "INSPECT_ADM_LOSS_PAYEE";
        public const string INSPECT_LOSS_RECAP_BLDG_OR_PERSONAL_PROP = "INSPECT_LOSS_RECAP_BLDG_OR_PERSONAL_PROP";
        public const string INSPECT_FLD_HOME_ADDRESS = "INSPECT_FLD_HOME_ADDRESS";
        public const string INSPECT_FLD_PROPERTY_ADDRESS = "INSPECT_FLD_PROPERTY_ADDRESS";
        public const string INSPECT_FLD_TYPE_OF_PROPERTY_INVOLVED = "INSPECT_FLD_TYPE_OF_PROPERTY_INVOLVED";
        public const string INSPECT_RCV_ACV_DETACHED = "INSPECT_RCV_ACV_DETACHED";
        public const string INSPECT_RCV_ACV_BUILDING = "INSPECT_RCV_ACV_BUILDING";
        public const string INSPECT_RCV_ACV_PERSONAL_PROPERTY = "INSPECT_RCV_ACV_PERSONAL_PROPERTY";
        public const string INSPECT_ADVANCE_TO_RESERVE = "INSPECT_ADVANCE_TO_RESERVE";
        public const string INSPECT_RESERVE_TO_ADVANCE = "INSPECT_RESERVE_TO_ADVANCE";
        // Field ids the Android app (275) names for the rules RequiredField holds at its end (PolicyIndex, LossDateIndex, ...),
        // which no version held; each is its own name, as the ids above, but the tax jurisdiction's: it is the rule
        // Inspect_ValidTaxJurisdiction (above), as the app's pricing page and 254's required-field rules name it.
        public const string INSPECT_ADM_LOSS_DATE_INDEX = "INSPECT_ADM_LOSS_DATE_INDEX";
        public const string INSPECT_ADM_POLICY_INDEX = "INSPECT_ADM_POLICY_INDEX";
        /// <summary>
        /// This is a const bound to another const, so the compiler copies the value into every use.
        /// Both names yield the identical string, and any dictionary or comparison keyed by rule
        /// name treats them as one entry.
        /// </summary>
        public const string INSPECT_CONTENTS_VALID_TAX_JURISDICTION = Inspect_ValidTaxJurisdiction;
        public const string INSPECT_EFFECTIVE_DATE = "INSPECT_EFFECTIVE_DATE";
        public const string INSPECT_EXPIRATION_DATE = "INSPECT_EXPIRATION_DATE";
        public const string INSPECT_INCEPTION_DATE = "INSPECT_INCEPTION_DATE";
        public const string INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT = "INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT";
        public const string INSPECT_SCOPE_TYPE = "INSPECT_SCOPE_TYPE";

        internal bool _doingProcessPostViolation;

        private const double Rounding = .005;
        /// <summary>
        /// The waste factor is stored as a fraction, not a percent. For example, 200 units of
        /// material times 0.15 gives 30 units of waste.
        /// </summary>
        private const double FifteenPercentWaste = .15;

        /// <summary>
        /// Marker text for a value that does not apply.
        /// </summary>
        private const string NotApplicable = "NA";

        /// <summary>
        /// Only this class can assign it, and callers can only read it. The attribute records a
        /// not-null contract for analysis tools.
        /// </summary>
        [NotNull]
        public Violation TempViolation { get; private set; }

        /// <summary>
        /// The estimate under inspection. Init and every InspectAsync call assign it from the EDPL
        /// passed in. Cleanup sets it to null, so members that read it, such as InspectionSettings,
        /// must not run after Cleanup until it is bound again.
        /// </summary>
        [NotNull]
        private EstData _estData;

        private PriceList _priceList;
        private EDPL.EDPL _edpl;
        private bool _hasContentsPurchased;

        private bool _validatingSignature;

        /// <summary>
        /// Static, so every instance shares one value and the most recent Init decides Metric or
        /// Imperial for all of them.
        /// </summary>
        private static UnitSystem _unitSystem;
        /// <summary>
        /// Set at the start of each InspectAsync, inside the lock, from the caller's launch mode.
        /// </summary>
        private InspSettingsEnum _inspLaunchMode;

        /// <summary>
        /// Shared by all instances. Because the field is public, outside code can replace it or set
        /// it to null, and the next read of ContentsCodes then builds a fresh instance.
        /// </summary>
        public static ContentsCodes _contentsCodes;
        public static ContentsCodes ContentsCodes
        {
            // Lazily created on first read and reused afterwards through the ?? check.
            get { return _contentsCodes ?? (_contentsCodes = new ContentsCodes()); }
        }

        /// <summary>
        /// Both lookups are static and share one type, so every instance and every inspection run
        /// sees the same two tables.
        /// </summary>
        public static InspectMinChargeCatCodeThing _minChargeCatCodeLookup;
        public static InspectMinChargeCatCodeThing _bestPractices3or4Lookup;

        public static InspectFemaBasementLookupTable _femaBasementLookupTable;

        /// <summary>
        /// Init overwrites this from its suppressWritingToXml argument, so a value set before Init
        /// does not survive it.
        /// </summary>
        public bool SuppressWritingToXml { get; set; }
        /// <summary>
        /// Use to pass a value to a special inspection
        /// </summary>
        public string RunSpecialValue { get; set; }
        /// <summary>
        /// The settings document is fetched from the estimate's Xm8State once and cached in
        /// _inspectionSettings. LoadRulesCache still runs on every read, with the product and
        /// company type passed as their integer values in text form plus the profile code. For
        /// example, a product enum value of 3 is passed as "3". Each read therefore reflects the
        /// current estimate's product, company type and profile.
        /// </summary>
        public InspectionSettingsDoc InspectionSettings
        {
            get
            {
                // This reads through _estData before the cache check, so the getter needs bound
                // estimate data even when settings are already cached.
                var xm8State = _estData.Xm8State;
                if (_inspectionSettings == null)
                    _inspectionSettings = _estData.Xm8State.InspectionSettings;
                _inspectionSettings.LoadRulesCache(((int)xm8State.InstanceProduct).ToString(), ((int)xm8State.CompanyType).ToString(), xm8State.ProfileCode);
                return _inspectionSettings;
            }
        }

        /// <summary>
        /// Recomputed only when InspectAsync rebuilds the item lists; otherwise the total from the
        /// previous rebuild is reused.
        /// </summary>
        private double _currentGrandTotal;

        /// <summary>
        /// Filled by Init. The first argument to GetDates is true only for an assignment that is
        /// not a field assignment.
        /// </summary>
        private List<DateIdent> _dates;

        private ContactIdent[] _contacts;

        /// <summary>
        /// Init sets this to true on every call.
        /// </summary>
        private bool _checkManagementReview;

        /// <summary>
        /// Init replaces both collections with empty ones, and the private setters mean only this
        /// class can swap them. The per-group dictionary is keyed by an integer group id.
        /// </summary>
        internal List<EstItem> EstimateItemList { get; private set; }
        internal Dictionary<int, List<EstItem>> EstimateItemsPerGroup { get; private set; }

        private InspectionSettingsDoc _inspectionSettings;

        private FinalReportAmounts _finalReportAmounts;

        private VoidDelegate ViolationChangedNotification;

        private Dictionary<string, List<string>> _contentsLargeQuantityExceptionList;

        /// <summary>
        /// Built on first read from the estimate data bound at that moment and cached for later
        /// reads. Cleanup does not clear it.
        /// </summary>
        private FinalReportAmounts FinalReportAmounts
        {
            get
            {
                return _finalReportAmounts ?? (_finalReportAmounts = new FinalReportAmounts(_estData));
            }
        }

        /// <summary>
        /// Must run before any member that reads _estData, _priceList or _edpl. It binds all three
        /// from the one EDPL, resets the item collections, and sets the shared unit system: Metric
        /// when the MetricMeasurements feature is available, Imperial otherwise. It then loads
        /// dates and contacts. The shown body has no failing path and always returns true.
        /// </summary>
        public bool Init([NotNull] EDPL.EDPL edpl, bool suppressWritingToXml, bool hasContentsPurchased)
        {
            _hasContentsPurchased = hasContentsPurchased;
            _estData = edpl.ED;
            _priceList = edpl.PL;
            _edpl = edpl;

            EstimateItemList = new List<EstItem>();
            EstimateItemsPerGroup = new Dictionary<int, List<EstItem>>();

            SuppressWritingToXml = suppressWritingToXml;

            _unitSystem = _estData.Xm8State.IsAvailable(AvailableEnum.MetricMeasurements) ? UnitSystem.Metric : UnitSystem.Imperial;

            _dates = DateLayout.GetDates(_estData.Info.IsAsgn && !_estData.Info.IsFieldAsgn, _estData.Xm8State);

            _contacts = ContactLayout.GetContacts(_estData);

            _checkManagementReview = true;

            return true;
        }

        /// <summary>
        /// Drops the references to the estimate, the price list and the cached settings.
        /// InspectAsync rebinds the estimate and price list itself, so an inspection can run again
        /// afterwards. The item lists, grand total, _edpl and FinalReportAmounts are left as they
        /// were.
        /// </summary>
        public void Cleanup()
        {
            _priceList = null;
            _estData = null;
            _inspectionSettings = null;
        }

        #region Public Methods
        /// <summary>
        /// Inspects asynchronously (Monitoring the Async methods to complete using callback functionality)
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="inspLaunchMode"></param>
        /// <param name="doLog"></param>
        /// <param name="oncomplete"></param>
        public void InspectAsync([NotNull]EDPL.EDPL edpl, InspSettingsEnum inspLaunchMode, bool doLog, Action<List<Violation>> oncomplete)
        {
            // Passes null for the rule list, which the overload's CanBeNull annotation allows.
            InspectAsync(edpl, null, inspLaunchMode, doLog, oncomplete);
        }
        /// <summary>
        /// The results of every phase go into one list, in order: item rules, group rules, then
        /// asynchronous rules. The caller receives that list only through oncomplete, not as a
        /// return value.
        /// </summary>
        public void InspectAsync([NotNull]EDPL.EDPL edpl, [CanBeNull]List<string> rules, InspSettingsEnum inspLaunchMode, bool doLog, Action<List<Violation>> oncomplete)
        {
            var violations = new List<Violation>();

            // Sketch projects are never inspected. The callback still fires, with an empty
            // list, so callers waiting on oncomplete are always released. This check runs before
            // the lock and before _estData is replaced.
            if (edpl.ED.Info.ProjType == ProjectType.Sketch)
            {
                SysAction.RunAction(oncomplete, violations);
                return;
            }

            // The lock serializes setup and rule application on this object's shared fields.
            // Whether the completion callback runs while the lock is still held depends on when
            // DoAsyncronousRules invokes it.
            lock (_inspectLock)
            {
                _inspLaunchMode = inspLaunchMode;

                // The estimate and price list come from this call's EDPL, not from the one given
                // to Init.
                _estData = edpl.ED;
                _priceList = edpl.PL;
                if (ShouldGenerateRequiredFieldList)
                    RequiredFieldsForProfile = NewRequiredFieldList();

                // The lists are rebuilt on the first run, or whenever the estimate changed at or
                // after the last run. For example, if the last run was at time T and
                // WhenLastChanged is later than T, the lists are rebuilt; if it is earlier than T,
                // the cached lists and total are reused. _lastRunTime is set only after both steps
                // finish, so if either throws, the next call rebuilds again.
                if (_lastRunTime == DateTime.MinValue || _lastRunTime <= _estData.WhenLastChanged)
                {
                    SetItemLists();
                    _currentGrandTotal = GetGrandTotal();
                    _lastRunTime = DateTime.Now;
                }

                // The first argument is null because the whole estimate item list is passed here
                // rather than one group's items.
                ApplyItemsToRules(null, EstimateItemList, rules, violations);

                // Runs after the item pass and adds group-level violations to the same list.
                SpinThroughGrp(rules, violations);

                // Asynchronous results are appended after the synchronous ones, and logging,
                // resolution and the callback all wait until they arrive.
                DoAsyncronousRules(rules, (asyncviolations) =>
                    {
                        violations.AddRange(asyncviolations);

                        if (doLog)
                        {
                            LogViolations(violations);

                            // HasFlag is true whenever the PreEstimate bit is set, even if other
                            // launch-mode bits are set too. Violations absent from this run's list
                            // are then marked resolved, but only when logging was requested.
                            if (inspLaunchMode.HasFlag(InspSettingsEnum.PreEstimate))
                                MarkAllViolationsNotInThisListResolved(violations);
                        }
                            
                        // Runs after logging and before the callback, so the caller receives every
                        // violation with an explanation looked up by its group id and rule name.
                        foreach (var v in violations)
                            v.IgnoredExplanationForViolation = GetExplanationFromViolation(v.GrpId, v.RuleName);

                        SysAction.RunAction(oncomplete, violations);
                        return;
                    });
            }
        }


        /// <summary>
        /// Inspects non-async (By calling all the Async methods in serial)
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="inspLaunchMode"></param>
        /// <param name="doLog"></param>
        /// <returns></returns>
        [NotNull]
        public List<Violation> InspectNonAsync([NotNull]EDPL.EDPL edpl, InspSettingsEnum inspLaunchMode, bool doLog)
        {
            // Forwards with a null rule list to the four-argument overload, which returns its
            // violations directly instead of through a callback.
            return InspectNonAsync(edpl, null, inspLaunchMode, doLog);
        }
        #endregion
    }
}
