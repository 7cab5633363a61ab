/*
 * Runs the inspection rules over an estimate and collects the resulting Violation entries.
 * ApplyItemsToRules has two modes, chosen by whether a grouping is given. With a grouping, it
 * loads that grouping's variables into a dictionary and runs a fixed series of per-group item
 * checks. Without one, it runs estimate-wide checks under a synthetic group: item checks only when
 * items exist, then header and required-field checks in every case. DoAsyncronousRules runs four
 * asynchronous estimate-wide checks one after another through callbacks and hands its own
 * violation list to the completion action.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Core.Busi;
using System.Windows.Documents;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.Contact;
using Core.Data.SollaTro;
using Core.Busi.SmartObjects;
using System.ServiceModel;
using Core.Busi.SollaTro;
using Core.Data.Res;
using Sketch.Interface;
using Core.Data.ContentsScope;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Interface;
using Ixrerio.Busi.Monetary;
using System.Xml.Serialization;
using System.ServiceModel.Configuration;
using System.CodeDom;
using Ixrerio.Busi.XssCache;

namespace Ixrerio.Busi
{
	public partial class ProjMasterInspectDataNew
	{
		/// <summary>
		/// Every check is passed the same rules list and the caller's violations list, so anything
		/// a check adds is left in the caller's list. The method returns nothing. A null grp
		/// selects the estimate-wide pass, and a non-null grp selects the per-group pass over
		/// itemList. For example, calling it once for each grouping and then once with null covers
		/// the groups first and the estimate as a whole last.
		/// </summary>
		internal void ApplyItemsToRules(GroupingDoc grp, [NotNull]List < EstItem>  itemList, List<string> rules, [NotNull]List<Violation> violations)
		{
			// The null test on grp is the only switch between the two modes. Code that needs both
			// kinds of result must make both calls.
			if (grp != null)
			{
				// A new dictionary is made on each call, so values loaded for one grouping are not
				// carried into the checks of the next grouping.
				var extra = new Dictionary<string, double>();
				// Fills extra from _estData for this grouping's ID. Only the checks that take
				// extra as their first argument receive these values. The rest work from grp and
				// itemList alone.
				LoadGrpVars(_estData, grp.ID, extra);

				// The per-group checks run in the order written and share one violations list.
				// Anything they add therefore appears in this order, and reordering these lines
				// changes the order of the output.
				InspectResetInteriorTrim(extra, grp, itemList, rules, violations);
				InspectRemoveSinkAndHardware(grp, itemList, rules, violations);
				InspectResetToiletAndSeat(grp, itemList, rules, violations);
				InspectRemoveToiletAndSeat(grp, itemList, rules, violations);
				InspectResetDoorsAndHardware(grp, itemList, rules, violations);
				InspectContents(grp, itemList, rules, violations);
				InspectDrywallPlaster(extra, grp, itemList, rules, violations);
				InspectExteriorLocksetAndDeadbolt(grp, itemList, rules, violations);
				InspectRoofingFeltOverlap(grp, itemList, rules, violations);
				InspectDrywallWallpaper(extra, grp, itemList, rules, violations);
				InspectResetSinkAndHardware(grp, itemList, rules, violations);
				InspectPocketDoorAndLockset(grp, itemList, rules, violations);
				InspectDoorHardwareHinges(grp, itemList, rules, violations);
				// InspectWallCover and InspectWallCover2 are separate calls with different
				// signatures. Only the first receives the loaded group variables.
				InspectWallCover(extra, grp, itemList, rules, violations);
				InspectWallCover2(grp, itemList, rules, violations);
				InspectDoorHardwareRemoval(grp, itemList, rules, violations);
				InspectFlooring(extra, grp, itemList, rules, violations);
				InspectSealAndPaint(extra, grp, itemList, rules, violations);
				InspectExteriorDoorAndLockset(grp, itemList, rules, violations);
				InspectResetLightFixtures(grp, itemList, rules, violations);
				InspectChairRail(extra, grp, itemList, rules, violations);
				InspectCrownMolding(extra, grp, itemList, rules, violations);
				InspectCabinetry(extra, grp, itemList, rules, violations);

				// The ceiling, base trim and baseboard checks all take extra, the same as the
				// other checks that depend on the dimension-type variables loaded above.
				InspectCeilingTile(extra, grp, itemList, rules, violations);
				InspectBaseTrim(extra, grp, itemList, rules, violations);

				InspectBaseboard(extra, grp, itemList, rules, violations);

				// InspectDrywallPlaster1 is a separate call from InspectDrywallPlaster earlier in
				// the series. Both run for every grouping, and each is passed extra.
				InspectDrywallPlaster1(extra, grp, itemList, rules, violations);

				InspectTopRail(grp, itemList, rules, violations);
				InspectInteriorDoorAndLockset(grp, itemList, rules, violations);
				InspectFloorRemoval(extra, grp, itemList, rules, violations);
				InspectBifoldDoors(grp, itemList, rules, violations);
				InspectFloorUnderlayment(extra, grp, itemList, rules, violations);
				InspectRewireRoughPlumbing(extra, grp, itemList, rules, violations);
				// The two "Restored ... Overlap" checks take only the grouping and its items, not
				// the loaded variables.
				InspectRestoredFlooringOverlap(grp, itemList, rules, violations);

				InspectRestoredDrywallOverlap(grp, itemList, rules, violations);
				// The sketch-based checks, for floor calculation and the three roof waste
				// variants, run for each grouping after the overlap checks. None of them is passed
				// extra.
				InspectSketchFloorCalc(grp, itemList, rules, violations);

				InspectSketchRoofNoWaste(grp, itemList, rules, violations);
				InspectSketchRoofGableWaste(grp, itemList, rules, violations);
				InspectSketchRoofHipWaste(grp, itemList, rules, violations);

				// InspectIceAndWaterShieldAndFelt is the last per-group check and the last
				// statement of the grouping branch.
				InspectIceAndWaterShieldAndFelt(extra, grp, itemList, rules, violations);
			}
			else
			{
				// A new GroupingDoc labelled "INSP_ESTIMATE_WIDE" stands in for the missing
				// grouping, so the checks below have a group to work with. Reassigning the
				// parameter grp changes only this method's copy of the reference. The caller's
				// null is left unchanged.
				grp = new GroupingDoc() { Desc = "INSP_ESTIMATE_WIDE" };
				// InspectEcsDownload runs before the item-count test, so it runs even for an
				// estimate with no items.
				InspectEcsDownload(grp, rules, violations);
				// An empty itemList skips every check in this block, from InspectCheckWaste down
				// to InspectCheckUpgradeItems. Only the checks after the block still run. Because
				// itemList is marked NotNull, a null list would fail on Count here.
				if (itemList.Count > 0)
				{

					// Most of the estimate-wide checks take no item list. Only InspectRoofing,
					// InspectLumpSumWithUnitCostModified,
					// InspectMinimumItemAndOtherItemWithSameCatCode,
					// InspectRoofingHaulOffAndDumpster and InspectInspectRoofingACVDepreciation
					// are given itemList.
					InspectCheckWaste(grp, rules, violations);
					InspectDuplicateMinimums(grp, rules, violations);
					InspectRoofing(grp, itemList, rules, violations);
					InspectExcessiveMinimumCharges(grp, rules, violations);
					InspectLumpSumWithUnitCostModified(grp, itemList, rules, violations);
					InspectMinimumItemAndOtherItemWithSameCatCode(grp, itemList, rules, violations);

					// InspectBestPractices and InspectOverheadAndProfitPerCatCode are still inside
					// the item-count guard, so they are skipped when the estimate has no items.
					InspectBestPractices(grp, rules, violations);
					InspectOverheadAndProfitPerCatCode(grp, rules, violations);

					InspectVendorInvoices(grp, rules, violations);
					InspectDeductibles(grp, rules, violations);
					InspectConfirmPtChangeReason(grp, rules, violations);
					InspectZeroQuantity(grp, rules, violations);
					InspectRoofingHaulOffAndDumpster(grp, itemList, rules, violations);
					InspectInspectRoofingACVDepreciation(grp, itemList, rules, violations);
					// The five contents sublimit checks each run as a separate call in a fixed
					// order, followed by the coverage-limit and policy-limit checks.
					InspectContentsLargeQuantity(grp, rules, violations);
					InspectContentsSublimitFirearms(grp, rules, violations);
					InspectContentsSublimitJewelry(grp, rules, violations);
					InspectContentsSublimitMoney(grp, rules, violations);
					InspectContentsSublimitDocuments(grp, rules, violations);
					InspectContentsSublimitProperty(grp, rules, violations);
					InspectCheckCoverageLimits(grp, rules, violations);
					InspectPolicyLimitAndDeductible(grp, rules, violations);
					InspectCheckUpgradeItems(grp, rules, violations);
				}
				// From here to the end of the branch the checks run whether or not the estimate
				// has items. They cover page visits, dates, loss factor, contractor overhead and
				// profit, tax, policy and coverage details.
				InspectBscPageVisited(grp, rules, violations);
				InspectInspectionAndContactedTime(grp, rules, violations);
				InspectFactorAndTypeOfLoss(grp, rules, violations);
				InspectGeneralContractorOP(grp, rules, violations);
				InspectTaxJurisdiction(grp, rules, violations);
				InspectPolicyType(grp, rules, violations);
				InspectCoverageName(grp, rules, violations);
				InspectCoverageSublimitValue(grp, rules, violations);
				// InspectDeductibleGreaterThanPolicyLimit runs for every estimate. By contrast,
				// InspectPolicyLimitAndDeductible above runs only when items exist.
				InspectDeductibleGreaterThanPolicyLimit(grp, rules, violations);
				// Each InspectRequiredField call takes the group, the shared lists, a boolean
				// flag, an INSPECT_ constant, a numeric code, a RequiredField value and the
				// ViolationEditor to report against. The numeric codes differ from call to call
				// and are not in ascending order, so a call's place in this list says nothing
				// about its code.
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_POLICY_NUM, 2001, RequiredField.LOSS_INFO_POLICY_NUM, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_ADJ_FILE_NO, 2003, RequiredField.LOSS_INFO_ADJ_FILE_NO, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ADDRESS, 2002, RequiredField.ADM_ADDRESS, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_OF_LOSS, 2004, RequiredField.ADM_DATE_OF_LOSS, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_FIRST_NAME, 2005, RequiredField.ADM_FIRST_NAME, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_PHONE, 2006, RequiredField.ADM_PHONE, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_EMAIL, 2007, RequiredField.ADM_EMAIL, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_CONTENTS_COMPLETED, 2008, RequiredField.ADM_DATE_CONTENTS_COMPLETED, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_CONTACTED, 2009, RequiredField.ADM_DATE_CONTACTED, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_RECEIVED, 2010, RequiredField.ADM_DATE_RECEIVED, ViolationEditor.AdminDates);
				// The personnel fields for claim rep, estimator, reference, contractor and agency
				// all report against ViolationEditor.AdminPersonnel.
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_CLAIM_REP, 2020, RequiredField.ADM_CLAIM_REP, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ESTIMATOR, 2021, RequiredField.ADM_ESTIMATOR, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_REFERENCE, 2022, RequiredField.ADM_REFERENCE, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_CONTRACTOR, 2023, RequiredField.ADM_CONTRACTOR, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_AGENCY, 2024, RequiredField.ADM_AGENCY, ViolationEditor.AdminPersonnel);
				// The editor is the only argument here that depends on the estimate. A project
				// whose _estData.Info.ProjType is Commercial gets
				// ViolationEditor.AdminDatesCommercial, and every other project type gets
				// ViolationEditor.AdminDates. This reads _estData.Info on every estimate-wide
				// pass.
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_ASSIGNED, 2011, RequiredField.ADM_DATE_ASSIGNED,  _estData.Info.ProjType == ProjectType.Commercial? ViolationEditor.AdminDatesCommercial: ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_INSPECTED, 2012, RequiredField.ADM_DATE_INSPECTED, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_ENTERED, 2013, RequiredField.ADM_DATE_ENTERED, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ONSITE, 2014, RequiredField.ADM_ONSITE, ViolationEditor.AdminOnsiteStatus);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ESTIMATED_ONSITE, 2015, RequiredField.ADM_ESTIMATED_ONSITE, ViolationEditor.AdminOnsiteStatus);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_PROJECTED_COMPLETE, 2016, RequiredField.ADM_DATE_PROJECTED_COMPLETE, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DATE_PROJECTED_START, 2017, RequiredField.ADM_DATE_PROJECTED_START, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_PRINTED_ONSITE, 2018, RequiredField.ADM_PRINTED_ONSITE, ViolationEditor.AdminOnsiteStatus);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ONSITE_PAYMENT, 2019, RequiredField.ADM_ONSITE_PAYMENT, ViolationEditor.AdminOnsiteStatus);
				// The claim number, policy dates and the following loss-info fields report against
				// ViolationEditor.LossInfo, as the policy number check does at the top of the
				// list.
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_CLAIM_NUM, 2025, RequiredField.LOSS_INFO_CLAIM_NUM, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_POLICY_DATES, 2026, RequiredField.LOSS_INFO_POLICY_DATES, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_TOL, 2027, RequiredField.LOSS_INFO_TOL, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_COL, 2028, RequiredField.LOSS_INFO_COL, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_CATASTROPHE, 2029, RequiredField.LOSS_INFO_CATASTROPHE, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_AFO, 2030, RequiredField.LOSS_INFO_AFO, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_WATER_LOSS_CAT, 2031, RequiredField.ADM_WATER_LOSS_CAT, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_LOSS_INFO_WATER_CLASS, 2032, RequiredField.LOSS_INFO_WATER_CLASS, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ROOMS_AFFECTED, 2034, RequiredField.ADM_ROOMS_AFFECTED, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DENIAL_NOTES, 2035, RequiredField.ADM_DENIAL_NOTES, ViolationEditor.CoverageLoss);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_DENIAL_OPTION, 2036, RequiredField.ADM_DENIAL_OPTION, ViolationEditor.CoverageLoss);
				InspectRequiredField(grp, rules, violations, false, INSPECT_PRM_ACT_SELECT, 2038, RequiredField.PRM_ACT_SELECT, ViolationEditor.ParamPricing);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_TYPE_OF_EST, 2040, RequiredField.ADM_TYPE_OF_EST,  ViolationEditor.AdminEstType);
				InspectRequiredField(grp, rules, violations, false, INSPECT_PRM_OVERHEAD, 2041, RequiredField.PRM_OVERHEAD, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_PRM_PROFIT, 2042, RequiredField.PRM_PROFIT, ViolationEditor.AdminDates);
				InspectRequiredField(grp, rules, violations, false, INSPECT_MANAGEMENT_INFORMATION_REVIEW, 2043, RequiredField.MANAGEMENT_INFORMATION_REVIEW, ViolationEditor.ManagementInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_30_WORKING_DAYS, 2044, RequiredField.ADM_30_WORKING_DAYS, ViolationEditor.AdminConstruction);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_500_PERSON_DAYS, 2045, RequiredField.ADM_500_PERSON_DAYS, ViolationEditor.AdminConstruction);
				// The five APP_ fields all report against ViolationEditor.App and pass false as
				// the flag, like every call above them.
				InspectRequiredField(grp, rules, violations, false, INSPECT_APP_REFERENCE, 2047, RequiredField.APP_REFERENCE, ViolationEditor.App);
				InspectRequiredField(grp, rules, violations, false, INSPECT_APP_CLAIM_VALIDITY, 2048, RequiredField.APP_CLAIM_VALIDITY, ViolationEditor.App);
				InspectRequiredField(grp, rules, violations, false, INSPECT_APP_METHOD_OF_SETTLEMENT, 2049, RequiredField.APP_METHOD_OF_SETTLEMENT, ViolationEditor.App);
				InspectRequiredField(grp, rules, violations, false, INSPECT_APP_TEST_FOR_ASBESTOS_REQUIRED, 2050, RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED, ViolationEditor.App);
				InspectRequiredField(grp, rules, violations, false, INSPECT_APP_INSPECTION_TYPE, 2051, RequiredField.APP_INSPECTION_TYPE, ViolationEditor.App);
				InspectRequiredField(grp, rules, violations, false, INSPECT_ADM_ROOF_REPLACEMENT, 2052, RequiredField.ADM_ROOF_REPLACEMENT, ViolationEditor.LossInfo);
				InspectRequiredField(grp, rules, violations, false, INSPECT_PRM_LIMIT, 2053, RequiredField.PRM_LIMIT, ViolationEditor.AdminDates);
				// From this call on, the boolean argument is true instead of false. Many of these
				// calls also pass a trailing integer. The values used are 0, 1, 2 and 3, and some
				// calls pass none.
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_ADM_DATE_CONSTRUCTED, 2054, RequiredField.FLD_ADM_DATE_CONSTRUCTED, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_ADM_INSURED_SINCE, 2055, RequiredField.FLD_ADM_INSURED_SINCE, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_DURATION_BLDG_NOT_HABITABLE, 2056, RequiredField.FLD_DURATION_BLDG_NOT_HABITABLE, ViolationEditor.FloodFinalReport, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_INSURED_QUALIFIES_FOR_RCV, 2057, RequiredField.FLD_INSURED_QUALIFIES_FOR_RCV, ViolationEditor.FloodFinalReport, 1);
				// The preliminary-report coverage and program fields pass 0 as the trailing
				// integer, while the risk fields around them mostly pass 1.
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_INSURANCE_COVERAGE_VERIFIED_FROM, 2061, RequiredField.FLD_INSURANCE_COVERAGE_VERIFIED_FROM, ViolationEditor.FloodPreliminaryReport, 0);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_INSURANCE_PROGRAM, 2062, RequiredField.FLD_INSURANCE_PROGRAM, ViolationEditor.FloodPreliminaryReport, 0);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_INSURANCE_FORM, 2063, RequiredField.FLD_INSURANCE_FORM, ViolationEditor.FloodPreliminaryReport, 0);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED, 2064, RequiredField.FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED, ViolationEditor.FloodPreliminaryReport, 0);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_TYPE_OF_BUILDING, 2065, RequiredField.FLD_RISK_TYPE_OF_BUILDING, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_MAKE, 2066, RequiredField.FLD_RISK_MAKE, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_MODEL, 2067, RequiredField.FLD_RISK_MODEL, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_SERIAL_NUMBER, 2068, RequiredField.FLD_RISK_SERIAL_NUMBER, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_OCCUPANCY, 2069, RequiredField.FLD_RISK_OCCUPANCY, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_RESIDENCY, 2070, RequiredField.FLD_RISK_RESIDENCY, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_TITLE_VERIFICATION, 2071, RequiredField.FLD_RISK_TITLE_VERIFICATION, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_NUMBER_OF_FLOORS, 2072, RequiredField.FLD_RISK_NUMBER_OF_FLOORS, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_TYPE_OF_BASEMENT, 2075, RequiredField.FLD_RISK_TYPE_OF_BASEMENT, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_FOUNDATION_AREA_ENCLOSURE, 2078, RequiredField.FLD_RISK_FOUNDATION_AREA_ENCLOSURE, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION, 2079, RequiredField.FLD_RISK_IS_RISK_UNDER_CONSTRUCTION, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_PRIOR_CONDITION_OF_BUILDING, 2080, RequiredField.FLD_RISK_PRIOR_CONDITION_OF_BUILDING, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS, 2081, RequiredField.FLD_RISK_PRIOR_CONDITION_OF_CONTENTS, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_FIRM_DATE, 2082, RequiredField.FLD_RISK_FIRM_DATE, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_PRE_FIRM_POST_FIRM, 2083, RequiredField.FLD_RISK_PRE_FIRM_POST_FIRM, ViolationEditor.FloodFormsAdmin, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_FLOOD_ZONE, 2085, RequiredField.FLD_RISK_FLOOD_ZONE, ViolationEditor.FloodFormsAdmin, 1);
				// The pile, pier and wall field passes 2. The exterior wall, contents and
				// nearest-water fields that follow pass 3.
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_PILES_PIERS_WALLS, 2086, RequiredField.FLD_RISK_PILES_PIERS_WALLS, ViolationEditor.FloodFormsAdmin, 2);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_EXTERIOR_WALL_STRUCTURE, 2087, RequiredField.FLD_RISK_EXTERIOR_WALL_STRUCTURE, ViolationEditor.FloodFormsAdmin, 3);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT, 2088, RequiredField.FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT, ViolationEditor.FloodFormsAdmin, 3);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_CONTENTS_ARE, 2089, RequiredField.FLD_RISK_CONTENTS_ARE, ViolationEditor.FloodFormsAdmin, 3);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_CONTENTS_LOCATED_IN, 2090, RequiredField.FLD_RISK_CONTENTS_LOCATED_IN, ViolationEditor.FloodFormsAdmin, 3);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_NEAREST_BODY_OF_WATER, 2091, RequiredField.FLD_RISK_NEAREST_BODY_OF_WATER, ViolationEditor.FloodFormsAdmin, 3);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_RISK_DISTANCE_FROM_RISK, 2092, RequiredField.FLD_RISK_DISTANCE_FROM_RISK, ViolationEditor.FloodFormsAdmin, 3);
				// The flooding-origin calls pass no trailing integer, so they use whatever default
				// the InspectRequiredField signature declares.
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING, 2093, RequiredField.FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING, ViolationEditor.FloodPreliminaryReport);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING, 2095, RequiredField.FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING, ViolationEditor.FloodPreliminaryReport);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION, 2097, RequiredField.FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION, ViolationEditor.FloodPreliminaryReport);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_PARTIAL_AMOUNT_CLAIMED, 2098, RequiredField.FLD_PARTIAL_AMOUNT_CLAIMED, ViolationEditor.FloodProofOfLossReport, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE, 2099, RequiredField.FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE, ViolationEditor.Coverage);
				// The adjusting company and adjuster details report against AdminPersonnel but,
				// unlike the personnel fields earlier, pass true as the flag.
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADJUSTING_COMPANY, 2100, RequiredField.ADJUSTING_COMPANY, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADJUSTER_ADDRESS, 2101, RequiredField.ADJUSTER_ADDRESS, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADJUSTER_PHONE_NUMBER, 2102, RequiredField.ADJUSTER_PHONE_NUMBER, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADJUSTER_FCN_NUMBER, 2104, RequiredField.ADJUSTER_FCN_NUMBER, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_PRELIM_RPT_DATE_OF_REPORT, 2105, RequiredField.PRELIM_RPT_DATE_OF_REPORT, ViolationEditor.FloodPreliminaryReport);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FINAL_RPT_DATE_OF_REPORT, 2106, RequiredField.FINAL_RPT_DATE_OF_REPORT, ViolationEditor.FloodFinalReport);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADM_MORTGAGEE, 2107, RequiredField.ADM_MORTGAGEE, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADM_LOSS_PAYEE, 2108, RequiredField.ADM_LOSS_PAYEE, ViolationEditor.AdminPersonnel);
				InspectRequiredField(grp, rules, violations, true, INSPECT_LOSS_RECAP_BLDG_OR_PERSONAL_PROP, 2109, RequiredField.LOSS_RECAP_BLDG_OR_PERSONAL_PROP, ViolationEditor.FloodLossRecap);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_HOME_ADDRESS, 2110, RequiredField.FLD_HOME_ADDRESS, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_PROPERTY_ADDRESS, 2111, RequiredField.FLD_PROPERTY_ADDRESS, ViolationEditor.AdminInsuredInfo);
				InspectRequiredField(grp, rules, violations, true, INSPECT_FLD_TYPE_OF_PROPERTY_INVOLVED, 2112, RequiredField.FLD_TYPE_OF_PROPERTY_INVOLVED, ViolationEditor.FloodProofOfLossReport, 2);
				// The three RCV/ACV fields report against ViolationEditor.FloodLossRecap and each
				// pass 1.
				InspectRequiredField(grp, rules, violations, true, INSPECT_RCV_ACV_DETACHED, 2113, RequiredField.RCV_ACV_DETACHED, ViolationEditor.FloodLossRecap, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_RCV_ACV_BUILDING, 2114, RequiredField.RCV_ACV_BUILDING, ViolationEditor.FloodLossRecap, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_RCV_ACV_PERSONAL_PROPERTY, 2115, RequiredField.RCV_ACV_PERSONAL_PROPERTY, ViolationEditor.FloodLossRecap, 1);
				InspectRequiredField(grp, rules, violations, true, INSPECT_ADVANCE_TO_RESERVE, 2116, RequiredField.ADVANCE_TO_RESERVE, ViolationEditor.FloodPreliminaryReport, 0);
				// InspectRequiredField for RESERVE_TO_ADVANCE is the last call of the
				// estimate-wide branch. It reports against ViolationEditor.Coverage and passes no
				// trailing integer.
				InspectRequiredField(grp, rules, violations, true, INSPECT_RESERVE_TO_ADVANCE, 2117, RequiredField.RESERVE_TO_ADVANCE, ViolationEditor.Coverage);
			}
		}

		/// <summary>
		/// Runs four estimate-wide checks in sequence: price list, price list check, checklist and
		/// adjustor signature. Each check starts the next one from its completion callback. The
		/// method returns as soon as the first call returns. Results reach the caller only through
		/// oncomplete, after the last check's callback, and never through a list the caller owns.
		/// If any check does not invoke its callback, the later checks and oncomplete are not
		/// reached.
		/// </summary>
		private void DoAsyncronousRules(List<string> rules, Action<List<Violation>> oncomplete)
		{
			// This makes its own "INSP_ESTIMATE_WIDE" group, separate from the one
			// ApplyItemsToRules creates, so the two passes share no GroupingDoc instance.
			GroupingDoc wideGrp = new GroupingDoc() { Desc = "INSP_ESTIMATE_WIDE" };
			// A fresh list is created for each run. All four asynchronous checks add to this same
			// list, which is the one handed to oncomplete.
			List<Violation> violations = new List<Violation>();
			// The nesting fixes the order: InspectPrmChkPriceListAsync starts only inside
			// InspectPrmPriceListAsync's callback, and so on down the chain. SysAction.RunAction
			// receives oncomplete and the filled list only at the innermost level.
			InspectPrmPriceListAsync(wideGrp, rules, violations, () => { InspectPrmChkPriceListAsync(wideGrp, rules, violations, () => { InspectChecklistAsync(wideGrp, rules, violations, () => { InspectAdjustorSignatureAsync(wideGrp, rules, violations, () => { SysAction.RunAction(oncomplete, violations); }); }); }); });
		}
	}
}
