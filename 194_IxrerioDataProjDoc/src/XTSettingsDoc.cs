using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XTSettingsDoc : XactDoc, IUserPreferenceData
    {
        #region - Constants -
        public const int XTSettingsCurrentVersion = 1;

        private static readonly XMLTag TAG_SETTINGS = XMLTagStrings.GetTag("XT_SETTINGS");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        private static readonly XMLTag TAG_ARCHITECT_FEES = XMLTagStrings.GetTag("XT_ARCHITECT_FEES");
        private static readonly XMLTag TAG_ARCHITECT_FEE = XMLTagStrings.GetTag("XT_ARCHITECT_FEE");
        private static readonly XMLTag TAG_OVERHEAD_AND_PROFITS = XMLTagStrings.GetTag("XT_OVERHEAD_AND_PROFITS");
        private static readonly XMLTag TAG_OVERHEAD_AND_PROFIT = XMLTagStrings.GetTag("XT_OVERHEAD_AND_PROFIT");
        private static readonly XMLTag TAG_PERMITS = XMLTagStrings.GetTag("XT_PERMITS");
        private static readonly XMLTag TAG_PERMIT = XMLTagStrings.GetTag("XT_PERMIT");
        private static readonly XMLTag ATTR_PRICING_SCHEDULE_BEGINNING = XMLTagStrings.GetTag("beginningAmount");
        private static readonly XMLTag ATTR_PRICING_SCHEDULE_ENDING = XMLTagStrings.GetTag("endAmount");
        private static readonly XMLTag ATTR_PRICING_SCHEDULE_RATE = XMLTagStrings.GetTag("percentageRate");
        private static readonly XMLTag TAG_PRICING_DOC = XMLTagStrings.GetTag("XT_PRICING_DOC");
        private static readonly XMLTag TAG_PRICINGS_DOC = XMLTagStrings.GetTag("XT_PRICINGS_DOC");
        private static readonly XMLTag ATTR_VAL_TYPE = XMLTagStrings.GetTag("valType");

        private static readonly XMLTag RES_USE_ARCHITECT_FEES = XMLTagStrings.GetTag("resUseArchitectFees");
        private static readonly XMLTag RES_USE_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("resUseFlatDollarAmount");
        private static readonly XMLTag RES_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("resFlatDollarAmount");
        private static readonly XMLTag RES_USE_PERCENTAGE_RATE = XMLTagStrings.GetTag("resUsePercentageRate");
        private static readonly XMLTag RES_PERCENTAGE_RATE = XMLTagStrings.GetTag("resPercentageRate");
        private static readonly XMLTag RES_USE_SF_RATE = XMLTagStrings.GetTag("resUseSFRate");
        private static readonly XMLTag RES_SF_RATE = XMLTagStrings.GetTag("resSFRate");
        private static readonly XMLTag RES_PERMIT_USE_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("resPermitUseFlatDollarAmount");
        private static readonly XMLTag RES_PERMIT_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("resPermitFlatDollarAmount");
        private static readonly XMLTag RES_PERMIT_USE_PERCENTAGE_RATE = XMLTagStrings.GetTag("resPermitUsePercentageRate");
        private static readonly XMLTag RES_PERMIT_PERCENTAGE_RATE = XMLTagStrings.GetTag("resPermitPercentageRate");
        private static readonly XMLTag RES_PERMIT_USE_SF_RATE = XMLTagStrings.GetTag("resPermitUseSFRate");
        private static readonly XMLTag RES_PERMIT_SF_RATE = XMLTagStrings.GetTag("resPermitSFRate");
        private static readonly XMLTag RES_INCLUDE_OP = XMLTagStrings.GetTag("resIncludeOP");
        private static readonly XMLTag RES_INCLUDE_PERMITS = XMLTagStrings.GetTag("resIncludePermits");
        private static readonly XMLTag RES_INCLUDE_ADDITIONAL_FEATURES = XMLTagStrings.GetTag("resIncludeAdditionalFeatures");
        private static readonly XMLTag RES_USE_OLD_HOME_ASSUMPTIONS = XMLTagStrings.GetTag("resUseOldHomeAssumptions");
        private static readonly XMLTag RES_ALLOW_USER_DEFINED_OVERALL_QUALITY = XMLTagStrings.GetTag("resAllowUserDefinedOverallQuality");
        private static readonly XMLTag RES_ALLOW_NEGATIVE_USER_DEFINED_FEATURES = XMLTagStrings.GetTag("resAllowNegativeUserDefinedFeatures");
        private static readonly XMLTag RES_INCLUDE_FOUNDATION_VALUE = XMLTagStrings.GetTag("resIncludeFoundationValue");
        private static readonly XMLTag RES_INCLUDE_UNDERGROUND_FOOTINGS_VALUE = XMLTagStrings.GetTag("resIncludeUndergroundFootingsValue");
        private static readonly XMLTag RES_USE_DEFAULTS = XMLTagStrings.GetTag("resUseDefaults");
        private static readonly XMLTag RES_STARTUP_MODE_INTERVIEW = XMLTagStrings.GetTag("resStartupModeInterview");
        private static readonly XMLTag RES_STARTUP_MODE_WORKSHEET = XMLTagStrings.GetTag("resStartupModeWorksheet");
        private static readonly XMLTag RES_CONVERT = XMLTagStrings.GetTag("resConvert");
        private static readonly XMLTag RES_HIDE_MULTIPLEX = XMLTagStrings.GetTag("resHideMultiplex");
        private static readonly XMLTag RES_USE_ACV = XMLTagStrings.GetTag("resUseACV");
        private static readonly XMLTag RES_USE_COMPONENT_BASED = XMLTagStrings.GetTag("resUseComponentBased");
        private static readonly XMLTag RES_USE_STRAIGHT_LINE = XMLTagStrings.GetTag("resUseStraightLine");
        private static readonly XMLTag RES_USE_EFFECTIVE_AGE = XMLTagStrings.GetTag("resUseEffectiveAge");
        private static readonly XMLTag RES_USE_CONDITION = XMLTagStrings.GetTag("resUseCondition");
        private static readonly XMLTag RES_USE_PERCENTAGE_ACV = XMLTagStrings.GetTag("resUsePercentageACV");
        private static readonly XMLTag RES_MAX_DEPR_PERCENTAGE = XMLTagStrings.GetTag("resMaxDeprPer");
        private static readonly XMLTag RES_INCLUDE_DEBRIS_REMOVAL = XMLTagStrings.GetTag("resIncludeDebrisRemoval");

        private static readonly XMLTag CMC_USE_ARCHITECT_FEES = XMLTagStrings.GetTag("cmcUseArchitectFees");
        private static readonly XMLTag CMC_INCLUDE_OP = XMLTagStrings.GetTag("cmcIncludeOP");
        private static readonly XMLTag CMC_INCLUDE_PERMITS = XMLTagStrings.GetTag("cmcIncludePermits");
        private static readonly XMLTag CMC_INCLUDE_ADDITIONAL_FEATURES = XMLTagStrings.GetTag("cmcIncludeAdditionalFeatures");
        private static readonly XMLTag CMC_USE_OVERHEAD_AND_PROFIT = XMLTagStrings.GetTag("cmcUseOverheadAndProfit");
        private static readonly XMLTag CMC_USE_PERMITS = XMLTagStrings.GetTag("cmcUsePermits");
        private static readonly XMLTag CMC_USE_ARCHITECT_FEES_DEFAULTS = XMLTagStrings.GetTag("cmcUseArchitectFeesDefaults");
        private static readonly XMLTag CMC_USE_OVERHEAD_AND_PROFIT_DEFAULTS = XMLTagStrings.GetTag("cmcUseOverheadAndProfitDefaults");
        private static readonly XMLTag CMC_USE_PERMIT_DEFAULTS = XMLTagStrings.GetTag("cmcUsePermitDefaults");
        private static readonly XMLTag CMC_ARCHITECT_FEES_PERCENT = XMLTagStrings.GetTag("cmcArchitectFeesPercent");
        private static readonly XMLTag CMC_OVERHEAD_AND_PROFIT_PERCENT = XMLTagStrings.GetTag("cmcOverheadAndProfitPercent");
        private static readonly XMLTag CMC_PERMIT_PERCENT = XMLTagStrings.GetTag("cmcPermitPercent");
        private static readonly XMLTag CMC_ALLOW_NEGATIVE_USER_DEFINED_FEATURES = XMLTagStrings.GetTag("cmcAllowNegativeUserDefinedFeatures");
        private static readonly XMLTag CMC_USE_DEFAULTS = XMLTagStrings.GetTag("cmcUseDefaults");
        private static readonly XMLTag CMC_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("cmcArchitectFeesFlatDollarAmount");
        private static readonly XMLTag CMC_ARCHITECT_FEES_PERCENTAGE_RATE = XMLTagStrings.GetTag("cmcArchitectFeesPercentageRate");
        private static readonly XMLTag CMC_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("cmcOverheadAndProfitFlatDollarAmount");
        private static readonly XMLTag CMC_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE = XMLTagStrings.GetTag("cmcOverheadAndProfitPercentageRate");
        private static readonly XMLTag CMC_PERMITS_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("cmcPermitsFlatDollarAmount");
        private static readonly XMLTag CMC_PERMITS_PERCENTAGE_RATE = XMLTagStrings.GetTag("cmcPermitsPercentageRate");
        private static readonly XMLTag CMC_USE_ACV = XMLTagStrings.GetTag("cmcUseACV");
        private static readonly XMLTag CMC_USE_COMPONENT_BASED = XMLTagStrings.GetTag("cmcUseComponentBased");
        private static readonly XMLTag CMC_USE_STRAIGHT_LINE = XMLTagStrings.GetTag("cmcUseStraightLine");
        private static readonly XMLTag CMC_USE_EFFECTIVE_AGE = XMLTagStrings.GetTag("cmcUseEffectiveAge");
        private static readonly XMLTag CMC_USE_CONDITION = XMLTagStrings.GetTag("cmcUseCondition");
        private static readonly XMLTag CMC_USE_PERCENTAGE_ACV = XMLTagStrings.GetTag("cmcUsePercentageACV");
        private static readonly XMLTag CMC_MAX_DEPR_PERCENTAGE = XMLTagStrings.GetTag("cmcMaxDeprPer");
        private static readonly XMLTag CMC_USE_DEBRIS_REMOVAL = XMLTagStrings.GetTag("cmcUseDebrisRemoval");
        private static readonly XMLTag CMC_DEBRIS_REMOVAL_PCT = XMLTagStrings.GetTag("cmcDebrisRemovalPct");

        private static readonly XMLTag AGR_USE_ARCHITECT_FEES = XMLTagStrings.GetTag("agrUseArchitectFees");
        private static readonly XMLTag AGR_INCLUDE_OP = XMLTagStrings.GetTag("agrIncludeOP");
        private static readonly XMLTag AGR_INCLUDE_PERMITS = XMLTagStrings.GetTag("agrIncludePermits");
        private static readonly XMLTag AGR_INCLUDE_ADDITIONAL_FEATURES = XMLTagStrings.GetTag("agrIncludeAdditionalFeatures");
        private static readonly XMLTag AGR_USE_OVERHEAD_AND_PROFIT = XMLTagStrings.GetTag("agrUseOverheadAndProfit");
        private static readonly XMLTag AGR_USE_PERMITS = XMLTagStrings.GetTag("agrUsePermits");
        private static readonly XMLTag AGR_USE_ARCHITECT_FEES_DEFAULTS = XMLTagStrings.GetTag("agrUseArchitectFeesDefaults");
        private static readonly XMLTag AGR_USE_OVERHEAD_AND_PROFIT_DEFAULTS = XMLTagStrings.GetTag("agrUseOverheadAndProfitDefaults");
        private static readonly XMLTag AGR_USE_PERMIT_DEFAULTS = XMLTagStrings.GetTag("agrUsePermitDefaults");
        private static readonly XMLTag AGR_ARCHITECT_FEES_PERCENT = XMLTagStrings.GetTag("agrArchitectFeesPercent");
        private static readonly XMLTag AGR_OVERHEAD_AND_PROFIT_PERCENT = XMLTagStrings.GetTag("agrOverheadAndProfitPercent");
        private static readonly XMLTag AGR_PERMIT_PERCENT = XMLTagStrings.GetTag("agrPermitPercent");
        private static readonly XMLTag AGR_ALLOW_NEGATIVE_USER_DEFINED_FEATURES = XMLTagStrings.GetTag("agrAllowNegativeUserDefinedFeatures");
        private static readonly XMLTag AGR_USE_DEFAULTS = XMLTagStrings.GetTag("agrUseDefaults");
        private static readonly XMLTag AGR_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("agrArchitectFeesFlatDollarAmount");
        private static readonly XMLTag AGR_ARCHITECT_FEES_PERCENTAGE_RATE = XMLTagStrings.GetTag("agrArchitectFeesPercentageRate");
        private static readonly XMLTag AGR_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("agrOverheadAndProfitFlatDollarAmount");
        private static readonly XMLTag AGR_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE = XMLTagStrings.GetTag("agrOverheadAndProfitPercentageRate");
        private static readonly XMLTag AGR_PERMITS_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("agrPermitsFlatDollarAmount");
        private static readonly XMLTag AGR_PERMITS_PERCENTAGE_RATE = XMLTagStrings.GetTag("agrPermitsPercentageRate");
        private static readonly XMLTag AGR_USE_ACV = XMLTagStrings.GetTag("agrUseACV");
        private static readonly XMLTag AGR_USE_COMPONENT_BASED = XMLTagStrings.GetTag("agrUseComponentBased");
        private static readonly XMLTag AGR_USE_STRAIGHT_LINE = XMLTagStrings.GetTag("agrUseStraightLine");
        private static readonly XMLTag AGR_USE_EFFECTIVE_AGE = XMLTagStrings.GetTag("agrUseEffectiveAge");
        private static readonly XMLTag AGR_USE_CONDITION = XMLTagStrings.GetTag("agrUseCondition");
        private static readonly XMLTag AGR_USE_PERCENTAGE_ACV = XMLTagStrings.GetTag("agrUsePercentageACV");
        private static readonly XMLTag AGR_MAX_DEPR_PERCENTAGE = XMLTagStrings.GetTag("agrMaxDeprPer");
        private static readonly XMLTag AGR_USE_DEBRIS_REMOVAL = XMLTagStrings.GetTag("agrUseDebrisRemoval");
        private static readonly XMLTag AGR_DEBRIS_REMOVAL_PCT = XMLTagStrings.GetTag("agrDebrisRemovalPct");

        private static readonly XMLTag CND_USE_DEFAULTS = XMLTagStrings.GetTag("cndUseDefaults");
        private static readonly XMLTag CND_INCLUDE_EXTERIOR_DOORS = XMLTagStrings.GetTag("cndIncludeExtDoors");
        private static readonly XMLTag CND_INCLUDE_WINDOWS = XMLTagStrings.GetTag("cndIncludeWindows");
        private static readonly XMLTag CND_INCLUDE_INTERIOR_WALL_MATERIAL = XMLTagStrings.GetTag("cndIncludeIWM");
        private static readonly XMLTag CND_INCLUDE_LIGHT_FIXTURES = XMLTagStrings.GetTag("cndIncludeLightFix");
        private static readonly XMLTag CND_INCLUDE_DOORS_AND_MOLDING = XMLTagStrings.GetTag("cndIncludeDoorsAndMolding");
        private static readonly XMLTag CND_INCLUDE_APPLIANCES = XMLTagStrings.GetTag("cndIncludeAppliances");
        private static readonly XMLTag CND_INCLUDE_CABINETS_AND_COUNTERTOPS = XMLTagStrings.GetTag("cndIncludeCandC");
        private static readonly XMLTag CND_INCLUDE_PLUMBING_FIXTURES = XMLTagStrings.GetTag("cndIncludePlmFix");
        private static readonly XMLTag CND_INCLUDE_INTERIOR_FINISHES_FOR_GARAGES = XMLTagStrings.GetTag("cndIncludeIFFOrGarages");
        private static readonly XMLTag CND_INCLUDE_INTERIOR_FINISHES_FOR_PATIOS_AND_DECKS = XMLTagStrings.GetTag("cndIncludeIFForPatios");
        private static readonly XMLTag CND_INCLUDE_ELECTRICAL_ROUGH = XMLTagStrings.GetTag("cndIncludeEleRough");
        private static readonly XMLTag CND_INCLUDE_PLUMBING_ROUGH = XMLTagStrings.GetTag("cndIncludePlmRough");
        private static readonly XMLTag CND_INCLUDE_HEATING_AND_COOLING_ROUGH = XMLTagStrings.GetTag("cndIncludeHCRough");
        private static readonly XMLTag CND_STARTUP_MODE_INTERVIEW = XMLTagStrings.GetTag("cndStartupModeInterview");
        private static readonly XMLTag CND_STARTUP_MODE_WORKSHEET = XMLTagStrings.GetTag("cndStartupModeWorksheet");
        private static readonly XMLTag CND_ALLOW_NEGATIVE_USER_DEFINED_FEATURES = XMLTagStrings.GetTag("cndAllowNegUDF");
        private static readonly XMLTag CND_USE_ACV = XMLTagStrings.GetTag("cndUseACV");
        private static readonly XMLTag CND_USE_COMPONENT_BASED = XMLTagStrings.GetTag("cndUseComponentBased");
        private static readonly XMLTag CND_USE_STRAIGHT_LINE = XMLTagStrings.GetTag("cndUseStraightLine");
        private static readonly XMLTag CND_USE_EFFECTIVE_AGE = XMLTagStrings.GetTag("cndUseEffectiveAge");
        private static readonly XMLTag CND_USE_CONDITION = XMLTagStrings.GetTag("cndUseCondition");
        private static readonly XMLTag CND_USE_PERCENTAGE_ACV = XMLTagStrings.GetTag("cndUsePercentageACV");
        private static readonly XMLTag CND_MAX_DEPR_PERCENTAGE = XMLTagStrings.GetTag("cndMaxDeprPer");

        private static readonly XMLTag MAN_HOME_USE_ACV = XMLTagStrings.GetTag("manHomeUseACV");
        private static readonly XMLTag MAN_HOME_USE_COMPONENT_BASED = XMLTagStrings.GetTag("manHomeUseComponentBased");
        private static readonly XMLTag MAN_HOME_USE_STRAIGHT_LINE = XMLTagStrings.GetTag("manHomeUseStraightLine");
        private static readonly XMLTag MAN_HOME_USE_EFFECTIVE_AGE = XMLTagStrings.GetTag("manHomeUseEffectiveAge");
        private static readonly XMLTag MAN_HOME_USE_CONDITION = XMLTagStrings.GetTag("manHomeUseCondition");
        private static readonly XMLTag MAN_HOME_USE_PERCENTAGE_ACV = XMLTagStrings.GetTag("manHomeUsePercentageACV");
        private static readonly XMLTag MAN_HOME_MAX_DEPR_PERCENTAGE = XMLTagStrings.GetTag("manHomeMaxDeprPer");

        private static readonly XMLTag MAN_USE_ARCHITECT_FEES = XMLTagStrings.GetTag("manHomeUseArchitectFees");
        private static readonly XMLTag MAN_USE_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("manHomeUseFlatDollarAmount");
        private static readonly XMLTag MAN_FLAT_DOLLAR_AMOUNT = XMLTagStrings.GetTag("manHomeFlatDollarAmount");
        private static readonly XMLTag MAN_USE_PERCENTAGE_RATE = XMLTagStrings.GetTag("manHomeUsePercentageRate");
        private static readonly XMLTag MAN_PERCENTAGE_RATE = XMLTagStrings.GetTag("manHomePercentageRate");
        private static readonly XMLTag MAN_USE_SF_RATE = XMLTagStrings.GetTag("manHomeUseSFRate");
        private static readonly XMLTag MAN_SF_RATE = XMLTagStrings.GetTag("manHomeSFRate");

        private const string TAG_NAME_XT_SETTINGS = "XT_SETTINGS";
        #endregion
        #region - Initialization -
        public XTSettingsDoc()
      : base(TAG_SETTINGS)
        {
            Version = XTSettingsCurrentVersion;
        }
        public XTSettingsDoc(XTSettingsDoc peer)
          : base(peer)
        {
        }
        public XTSettingsDoc(XactDoc parent)
          : base(parent, TAG_SETTINGS)
        {
            TestConvert();
        }
        private XTPricingsDoc _pricingsDoc = null;
        public static void AddArchitectFeeToList(List<XTPricingScheduleDoc> schedule, double beginning, double ending,
                                               double percentageRate)
        {
            var feeDoc = new XTArchitectFeeDoc();
            feeDoc.BeginningAmount = beginning;
            feeDoc.EndAmount = ending;
            feeDoc.PercentageRate = percentageRate;
            schedule.Add(feeDoc);
        }
        public static void AddOverheadAndProfitToList(List<XTPricingScheduleDoc> schedule, double beginning, double ending,
                                                    double percentageRate)
        {
            var feeDoc = new XTOverheadAndProfitDoc();
            feeDoc.BeginningAmount = beginning;
            feeDoc.EndAmount = ending;
            feeDoc.PercentageRate = percentageRate;
            schedule.Add(feeDoc);
        }
        public static void AddPermitToList(List<XTPricingScheduleDoc> schedule, double beginning, double ending,
                                         double percentageRate)
        {
            var feeDoc = new XTPermitDoc();
            feeDoc.BeginningAmount = beginning;
            feeDoc.EndAmount = ending;
            feeDoc.PercentageRate = percentageRate;
            schedule.Add(feeDoc);
        }
        public void Assign(XTSettingsDoc peer)
        {
            base.Assign(peer);
        }
        protected override void DestroySubElements()
        {
            _pricingsDoc = null;
            base.DestroySubElements();
        }
        public bool Get(int n, XTArchitectFeesDoc doc)
        {
            return base.GetNthChild(n, doc);
        }
        [NotNull]
        public XTArchitectFeesDoc GetArchitectFees(int valTypeIndex)
        {
            return PricingsDoc.GetPricingByValType(valTypeIndex).ArchitectFees;
        }
        [NotNull]
        public XTOverheadAndProfitsDoc GetOverheadAndProfits(int valTypeIndex)
        {
            return PricingsDoc.GetPricingByValType(valTypeIndex).OP;
        }
        [NotNull]
        public XTPermitsDoc GetPermitsDoc(int valTypeIndex)
        {
            return PricingsDoc.GetPricingByValType(valTypeIndex).PermitsDoc;
        }
        public int GetCount()
        {
            return base.GetChildCount();
        }
        public bool GetFirst(XTArchitectFeesDoc doc)
        {
            return base.GetFirstChild(doc);
        }
        public bool GetNext(XTArchitectFeesDoc doc, XTArchitectFeesDoc nextDoc)
        {
            return base.GetNextChild(doc, nextDoc);
        }
        public bool GetPrev(XTArchitectFeesDoc doc, XTArchitectFeesDoc prevDoc)
        {
            return base.GetPrevChild(doc, prevDoc);
        }
        private static void InitializeAgrArchitectFeesArray(List<XTPricingScheduleDoc> schedule)
        {
            AddArchitectFeeToList(schedule, 0, 250000, 3);
            AddArchitectFeeToList(schedule, 250000.01, 500000, 3);
            AddArchitectFeeToList(schedule, 500000.01, 750000, 3);
            AddArchitectFeeToList(schedule, 750000.01, 1000000, 3);
            AddArchitectFeeToList(schedule, 1000000.01, 1250000, 3.88);
            AddArchitectFeeToList(schedule, 1250000.01, 1500000, 3.86);
            AddArchitectFeeToList(schedule, 1500000.01, 1750000, 3.85);
            AddArchitectFeeToList(schedule, 1750000.01, 2000000, 3.83);
            AddArchitectFeeToList(schedule, 2000000.01, 2250000, 3.79);
            AddArchitectFeeToList(schedule, 2250000.01, 2500000, 3.77);
            AddArchitectFeeToList(schedule, 2500000.01, 2750000, 3.75);
            AddArchitectFeeToList(schedule, 2750000.01, 3000000, 3.73);
            AddArchitectFeeToList(schedule, 3000000.01, 3250000, 3.71);
            AddArchitectFeeToList(schedule, 3250000.01, 3500000, 3.70);
            AddArchitectFeeToList(schedule, 3500000.01, 3750000, 3.68);
            AddArchitectFeeToList(schedule, 3750000.01, 4000000, 3.65);
            AddArchitectFeeToList(schedule, 4000000.01, 4250000, 3.64);
            AddArchitectFeeToList(schedule, 4250000.01, 4500000, 3.63);
            AddArchitectFeeToList(schedule, 4500000.01, 4750000, 3.62);
            AddArchitectFeeToList(schedule, 4750000.01, 5000000, 3.60);
            AddArchitectFeeToList(schedule, 5000000.01, 5250000, 3.57);
            AddArchitectFeeToList(schedule, 5250000.01, 5500000, 3.56);
            AddArchitectFeeToList(schedule, 5500000.01, 5750000, 3.55);
            AddArchitectFeeToList(schedule, 5750000.01, 6000000, 3.53);
            AddArchitectFeeToList(schedule, 6000000.01, 6250000, 3.52);
            AddArchitectFeeToList(schedule, 6250000.01, 6500000, 3.50);
            AddArchitectFeeToList(schedule, 6500000.01, 6750000, 3.49);
            AddArchitectFeeToList(schedule, 6750000.01, 7000000, 3.47);
            AddArchitectFeeToList(schedule, 7000000.01, 7250000, 3.46);
            AddArchitectFeeToList(schedule, 7250000.01, 7500000, 3.44);
            AddArchitectFeeToList(schedule, 7500000.01, 7750000, 3.43);
            AddArchitectFeeToList(schedule, 7750000.01, 8000000, 3.41);
            AddArchitectFeeToList(schedule, 8000000.01, 8250000, 3.40);
            AddArchitectFeeToList(schedule, 8250000.01, 8500000, 3.38);
            AddArchitectFeeToList(schedule, 8500000.01, 8750000, 3.37);
            AddArchitectFeeToList(schedule, 8750000.01, 9000000, 3.36);
            AddArchitectFeeToList(schedule, 9000000.01, 9250000, 3.34);
            AddArchitectFeeToList(schedule, 9250000.01, 9500000, 3.33);
            AddArchitectFeeToList(schedule, 9500000.01, 9750000, 3.31);
            AddArchitectFeeToList(schedule, 9750000.01, 10000000, 3.30);
            AddArchitectFeeToList(schedule, 10000000.01, 100000000000, 3.30);
        }
        private static void InitializeAgrOverheadAndProfitsList(List<XTPricingScheduleDoc> schedule)
        {
            AddOverheadAndProfitToList(schedule, 0, 1000000, 8);
            AddOverheadAndProfitToList(schedule, 1000000.01, 2000000, 7);
            AddOverheadAndProfitToList(schedule, 2000000.01, 8000000, 6);
            AddOverheadAndProfitToList(schedule, 8000000.01, 100000000000, 5);
        }
        private static void InitializeAgrPermitsList(List<XTPricingScheduleDoc> schedule)
        {
            AddPermitToList(schedule, 0, 1000000, 2);
            AddPermitToList(schedule, 1000000.01, 2000000, 1.4);
            AddPermitToList(schedule, 2000000.01, 8000000, 1);
            AddPermitToList(schedule, 8000000.01, 100000000000, 0.8);
        }
        private static void InitializeCmcArchitectFeesList(List<XTPricingScheduleDoc> schedule)
        {
            AddArchitectFeeToList(schedule, 0, 250000, 3);
            AddArchitectFeeToList(schedule, 250000.01, 500000, 3);
            AddArchitectFeeToList(schedule, 500000.01, 750000, 3);
            AddArchitectFeeToList(schedule, 750000.01, 1000000, 3);
            AddArchitectFeeToList(schedule, 1000000.01, 1250000, 6.47);
            AddArchitectFeeToList(schedule, 1250000.01, 1500000, 6.44);
            AddArchitectFeeToList(schedule, 1500000.01, 1750000, 6.41);
            AddArchitectFeeToList(schedule, 1750000.01, 2000000, 6.38);
            AddArchitectFeeToList(schedule, 2000000.01, 2250000, 6.31);
            AddArchitectFeeToList(schedule, 2250000.01, 2500000, 6.28);
            AddArchitectFeeToList(schedule, 2500000.01, 2750000, 6.25);
            AddArchitectFeeToList(schedule, 2750000.01, 3000000, 6.22);
            AddArchitectFeeToList(schedule, 3000000.01, 3250000, 6.19);
            AddArchitectFeeToList(schedule, 3250000.01, 3500000, 6.16);
            AddArchitectFeeToList(schedule, 3500000.01, 3750000, 6.13);
            AddArchitectFeeToList(schedule, 3750000.01, 4000000, 6.09);
            AddArchitectFeeToList(schedule, 4000000.01, 4250000, 6.06);
            AddArchitectFeeToList(schedule, 4250000.01, 4500000, 6.05);
            AddArchitectFeeToList(schedule, 4500000.01, 4750000, 6.03);
            AddArchitectFeeToList(schedule, 4750000.01, 5000000, 6.00);
            AddArchitectFeeToList(schedule, 5000000.01, 5250000, 5.95);
            AddArchitectFeeToList(schedule, 5250000.01, 5500000, 5.93);
            AddArchitectFeeToList(schedule, 5500000.01, 5750000, 5.91);
            AddArchitectFeeToList(schedule, 5750000.01, 6000000, 5.88);
            AddArchitectFeeToList(schedule, 6000000.01, 6250000, 5.86);
            AddArchitectFeeToList(schedule, 6250000.01, 6500000, 5.83);
            AddArchitectFeeToList(schedule, 6500000.01, 6750000, 5.81);
            AddArchitectFeeToList(schedule, 6750000.01, 7000000, 5.79);
            AddArchitectFeeToList(schedule, 7000000.01, 7250000, 5.76);
            AddArchitectFeeToList(schedule, 7250000.01, 7500000, 5.74);
            AddArchitectFeeToList(schedule, 7500000.01, 7750000, 5.71);
            AddArchitectFeeToList(schedule, 7750000.01, 8000000, 5.69);
            AddArchitectFeeToList(schedule, 8000000.01, 8250000, 5.67);
            AddArchitectFeeToList(schedule, 8250000.01, 8500000, 5.64);
            AddArchitectFeeToList(schedule, 8500000.01, 8750000, 5.62);
            AddArchitectFeeToList(schedule, 8750000.01, 9000000, 5.60);
            AddArchitectFeeToList(schedule, 9000000.01, 9250000, 5.57);
            AddArchitectFeeToList(schedule, 9250000.01, 9500000, 5.55);
            AddArchitectFeeToList(schedule, 9500000.01, 9750000, 5.52);
            AddArchitectFeeToList(schedule, 9750000.01, 10000000, 5.50);
            AddArchitectFeeToList(schedule, 10000000.01, 100000000000, 5.50);
        }
        private static void InitializeCmcOverheadAndProfitsList(List<XTPricingScheduleDoc> schedule)
        {
            AddOverheadAndProfitToList(schedule, 0, 1000000, 8);
            AddOverheadAndProfitToList(schedule, 1000000.01, 2000000, 7);
            AddOverheadAndProfitToList(schedule, 2000000.01, 8000000, 6);
            AddOverheadAndProfitToList(schedule, 8000000.01, 100000000000, 5);
        }
        private static void InitializeCmcPermitsList(List<XTPricingScheduleDoc> schedule)
        {
            AddPermitToList(schedule, 0, 1000000, 2);
            AddPermitToList(schedule, 1000000.01, 2000000, 1.4);
            AddPermitToList(schedule, 2000000.01, 8000000, 1);
            AddPermitToList(schedule, 8000000.01, 100000000000, 0.8);
        }
        public void SetDefaults(string profileCode, double depreciationMax)
        {
            // for Res
            ResUseArchitectFees = false;
            ResUsePercentageRate = true;
            ResIncludeOP = true;
            ResIncludePermits = true;
            ResIncludeAdditionalFeatures = true;
            ResUseOldHomeAssumptions = profileCode == "2T" ? false : true;
            ResAllowUserDefinedOverallQuality = true;
            ResAllowNegativeUserDefinedFeatures = true;
            ResIncludeFoundationValue = profileCode == "AP" ? false : true;
            ResIncludeUndergroundFootingsValue = true;
            ResIncludeDebrisRemoval = false;
            ResUseDefaults = true;
            ResStartupModeInterview = true;
            ResStartupModeWorksheet = false;
            ResHideMultiplexAlert = false;
            ResUseACV = profileCode == "2T" ? false : true;
            ResUseComponentBased = true;
            ResUseStraightLine = false;
            ResUseEffectiveAge = true;
            ResUseCondition = false;
            ResUsePercentageACV = true;
            ResMaximumDepreciationPercentage = depreciationMax;
            // for Cmc
            CmcUseArchitectFees = false;
            CmcUseArchitectFeesDefaults = true;
            CmcIncludeOP = true;
            CmcIncludePermits = true;
            CmcArchitectFeesFlatDollarAmount = 0.00;
            CmcIncludeAdditionalFeatures = true;
            var archFeeList = new List<XTPricingScheduleDoc>();
            InitializeCmcArchitectFeesList(archFeeList);
            CmcArchitectFeesSchedule = archFeeList;
            CmcArchitectFeesPercent = 0.00;
            CmcUseOverheadAndProfit = true;
            CmcUseOverheadAndProfitDefaults = true;
            var opList = new List<XTPricingScheduleDoc>();
            InitializeCmcOverheadAndProfitsList(opList);
            CmcOverheadAndProfitsSchedule = opList;
            CmcOverheadAndProfitPercent = 0.00;
            CmcOverheadAndProfitFlatDollarAmount = 0.00;
            CmcUsePermits = true;
            CmcUsePermitDefaults = true;
            var permitsList = new List<XTPricingScheduleDoc>();
            InitializeCmcPermitsList(permitsList);
            CmcPermitsSchedule = permitsList;
            CmcPermitPercent = 0.00;
            CmcPermitsFlatDollarAmount = 0.00;
            CmcAllowNegativeUserDefinedFeatures = true;
            CmcUseDefaults = true;
            CmcUseACV = true;
            CmcUseComponentBased = true;
            CmcUseStraightLine = false;
            CmcUseEffectiveAge = true;
            CmcUseCondition = false;
            CmcUsePercentageACV = true;
            CmcMaximumDepreciationPercentage = depreciationMax;
            // for Agr
            AgrUseArchitectFees = false;
            AgrUseArchitectFeesDefaults = true;
            AgrIncludeOP = true;
            AgrIncludePermits = true;
            AgrArchitectFeesFlatDollarAmount = 0.00;
            AgrIncludeAdditionalFeatures = true;
            var archFeeList2 = new List<XTPricingScheduleDoc>();
            InitializeAgrArchitectFeesArray(archFeeList2);
            AgrArchitectFeesSchedule = archFeeList2;
            AgrArchitectFeesPercent = 0.00;
            AgrUseOverheadAndProfit = true;
            AgrUseOverheadAndProfitDefaults = true;
            var opList2 = new List<XTPricingScheduleDoc>();
            InitializeAgrOverheadAndProfitsList(opList2);
            AgrOverheadAndProfitsSchedule = opList2;
            AgrOverheadAndProfitPercent = 0.00;
            AgrOverheadAndProfitFlatDollarAmount = 0.00;
            AgrUsePermits = true;
            AgrUsePermitDefaults = true;
            var permitsList2 = new List<XTPricingScheduleDoc>();
            InitializeAgrPermitsList(permitsList2);
            AgrPermitsSchedule = permitsList2;
            AgrPermitPercent = 0.00;
            AgrPermitsFlatDollarAmount = 0.00;
            AgrAllowNegativeUserDefinedFeatures = true;
            AgrUseDefaults = true;
            AgrUseACV = true;
            AgrUseComponentBased = true;
            AgrUseStraightLine = false;
            AgrUseEffectiveAge = true;
            AgrUseCondition = false;
            AgrUsePercentageACV = true;
            AgrMaximumDepreciationPercentage = depreciationMax;
            // for Cnd
            CndUseDefaults = true;
            CndIncludeExteriorDoors = false;
            CndIncludeWindows = true;
            CndIncludeIWM = true;
            CndIncludeLightFixtures = true;
            CndIncludeDoorsAndMolding = true;
            CndIncludeAppliances = true;
            CndIncludeCabinetsAndCountertops = true;
            CndIncludePlumbingFixtures = true;
            CndIncludeIFForGarages = true;
            CndIncludeIFForPatiosAndDecks = false;
            CndIncludeElectricalRough = false;
            CndIncludePlumbingRough = false;
            CndIncludeHeatingAndCoolingRough = false;
            CndInterview = true;
            CndWorksheet = false;
            CndAllowNegativeUserDefinedFeatures = true;
            CndUseACV = true;
            CndUseComponentBased = true;
            CndUseStraightLine = false;
            CndUseEffectiveAge = true;
            CndUseCondition = false;
            CndUsePercentageACV = true;
            CndMaximumDepreciationPercentage = depreciationMax;
            // for Manufactured Home
            ManHomeUseACV = true;
            ManHomeUseComponentBased = true;
            ManHomeUseStraightLine = false;
            ManHomeUseEffectiveAge = true;
            ManHomeUseCondition = false;
            ManHomeUsePercentageACV = true;
            ManHomeMaximumDepreciationPercentage = depreciationMax;
        }
        #endregion
        #region - Custom Properties -
        protected override XMLTag EleTag { get { return TAG_SETTINGS; } }
        public int Version
        {
            get { return (base.ReadInt(ATTR_VERSION)); }
            set { Write(ATTR_VERSION, value); }
        }
        [NotNull]
        public XTPricingsDoc PricingsDoc 
        {
            get { return _pricingsDoc ?? (_pricingsDoc = new XTPricingsDoc(this)); }
        }
        // for Res
        public bool ResUseArchitectFees
        {
            get { return base.ReadBool(RES_USE_ARCHITECT_FEES); }
            set { Write(RES_USE_ARCHITECT_FEES, value); }
        }
        public bool ResUseFlatDollarAmount
        {
            get { return base.ReadBool(RES_USE_FLAT_DOLLAR_AMOUNT); }
            set { Write(RES_USE_FLAT_DOLLAR_AMOUNT, value); }
        }
        public double ResFlatDollarAmount
        {
            get { return base.ReadDouble(RES_FLAT_DOLLAR_AMOUNT); }
            set { Write(RES_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool ResUsePercentageRate
        {
            get { return base.ReadBool(RES_USE_PERCENTAGE_RATE); }
            set { Write(RES_USE_PERCENTAGE_RATE, value); }
        }
        public double ResPercentageRate
        {
            get { return base.ReadDouble(RES_PERCENTAGE_RATE); }
            set { Write(RES_PERCENTAGE_RATE, value); }
        }
        public bool ResUseSFRate
        {
            get { return base.ReadBool(RES_USE_SF_RATE); }
            set { Write(RES_USE_SF_RATE, value); }
        }
        public double ResSFRate
        {
            get { return base.ReadDouble(RES_SF_RATE); }
            set { Write(RES_SF_RATE, value); }
        }
        public bool ResPermitUseFlatDollarAmount
        {
            get { return base.ReadBool(RES_PERMIT_USE_FLAT_DOLLAR_AMOUNT); }
            set { Write(RES_PERMIT_USE_FLAT_DOLLAR_AMOUNT, value); }
        }
        public double ResPermitFlatDollarAmount
        {
            get { return base.ReadDouble(RES_PERMIT_FLAT_DOLLAR_AMOUNT); }
            set { Write(RES_PERMIT_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool ResPermitUsePercentageRate
        {
            get { return base.ReadBool(RES_PERMIT_USE_PERCENTAGE_RATE); }
            set { Write(RES_PERMIT_USE_PERCENTAGE_RATE, value); }
        }
        public double ResPermitPercentageRate
        {
            get { return base.ReadDouble(RES_PERMIT_PERCENTAGE_RATE); }
            set { Write(RES_PERMIT_PERCENTAGE_RATE, value); }
        }
        public bool ResPermitUseSFRate
        {
            get { return base.ReadBool(RES_PERMIT_USE_SF_RATE); }
            set { Write(RES_PERMIT_USE_SF_RATE, value); }
        }
        public double ResPermitSFRate
        {
            get { return base.ReadDouble(RES_PERMIT_SF_RATE); }
            set { Write(RES_PERMIT_SF_RATE, value); }
        }
        public bool ResIncludeOP
        {
            get { return base.ReadBool(RES_INCLUDE_OP); }
            set { Write(RES_INCLUDE_OP, value); }
        }
        public bool ResIncludePermits
        {
            get { return base.ReadBool(RES_INCLUDE_PERMITS); }
            set { Write(RES_INCLUDE_PERMITS, value); }
        }
        public bool ResIncludeAdditionalFeatures
        {
            get { return base.ReadBool(RES_INCLUDE_ADDITIONAL_FEATURES); }
            set { Write(RES_INCLUDE_ADDITIONAL_FEATURES, value); }
        }
        public bool ResUseOldHomeAssumptions
        {
            get { return base.ReadBool(RES_USE_OLD_HOME_ASSUMPTIONS); }
            set { Write(RES_USE_OLD_HOME_ASSUMPTIONS, value); }
        }
        public bool ResAllowUserDefinedOverallQuality
        {
            get { return base.ReadBool(RES_ALLOW_USER_DEFINED_OVERALL_QUALITY); }
            set { Write(RES_ALLOW_USER_DEFINED_OVERALL_QUALITY, value); }
        }
        public bool ResAllowNegativeUserDefinedFeatures
        {
            get { return base.ReadBool(RES_ALLOW_NEGATIVE_USER_DEFINED_FEATURES); }
            set { Write(RES_ALLOW_NEGATIVE_USER_DEFINED_FEATURES, value); }
        }
        public bool ResIncludeFoundationValue
        {
            get { return base.ReadBool(RES_INCLUDE_FOUNDATION_VALUE); }
            set { Write(RES_INCLUDE_FOUNDATION_VALUE, value); }
        }
        public bool ResIncludeUndergroundFootingsValue
        {
            get { return base.ReadBool(RES_INCLUDE_UNDERGROUND_FOOTINGS_VALUE); }
            set { Write(RES_INCLUDE_UNDERGROUND_FOOTINGS_VALUE, value); }
        }
        public bool ResUseDefaults
        {
            get { return base.ReadBool(RES_USE_DEFAULTS); }
            set { Write(RES_USE_DEFAULTS, value); }
        }
        public bool ResStartupModeInterview
        {
            get { return base.ReadBool(RES_STARTUP_MODE_INTERVIEW); }
            set { Write(RES_STARTUP_MODE_INTERVIEW, value); }
        }
        public bool ResStartupModeWorksheet
        {
            get { return base.ReadBool(RES_STARTUP_MODE_WORKSHEET); }
            set { Write(RES_STARTUP_MODE_WORKSHEET, value); }
        }
        public bool ResIncludeDebrisRemoval
        {
            get { return base.ReadBool(RES_INCLUDE_DEBRIS_REMOVAL); }
            set { Write(RES_INCLUDE_DEBRIS_REMOVAL, value); }
        }
        public bool ResConvert
        {
            get { return base.ReadBool(RES_CONVERT); }
            set { Write(RES_CONVERT, value); }
        }
        public bool ResHideMultiplexAlert
        {
            get { return base.ReadBool(RES_HIDE_MULTIPLEX); }
            set { Write(RES_HIDE_MULTIPLEX, value); }
        }
        public bool ResUseACV
        {
            get { return base.ReadBool(RES_USE_ACV); }
            set { Write(RES_USE_ACV, value); }
        }
        public bool ResUseComponentBased
        {
            get { return base.ReadBool(RES_USE_COMPONENT_BASED); }
            set { Write(RES_USE_COMPONENT_BASED, value); }
        }
        public bool ResUseStraightLine
        {
            get { return base.ReadBool(RES_USE_STRAIGHT_LINE); }
            set { Write(RES_USE_STRAIGHT_LINE, value); }
        }
        public bool ResUseEffectiveAge
        {
            get { return base.ReadBool(RES_USE_EFFECTIVE_AGE); }
            set { Write(RES_USE_EFFECTIVE_AGE, value); }
        }
        public bool ResUseCondition
        {
            get { return base.ReadBool(RES_USE_CONDITION); }
            set { Write(RES_USE_CONDITION, value); }
        }
        public bool ResUsePercentageACV
        {
            get { return base.ReadBool(RES_USE_PERCENTAGE_ACV); }
            set { Write(RES_USE_PERCENTAGE_ACV, value); }
        }
        public double ResMaximumDepreciationPercentage
        {
            get { return base.ReadDouble(RES_MAX_DEPR_PERCENTAGE); }
            set { Write(RES_MAX_DEPR_PERCENTAGE, value); }
        }
        // for Cmc
        public bool CmcUseArchitectFees
        {
            get { return base.ReadBool(CMC_USE_ARCHITECT_FEES); }
            set { Write(CMC_USE_ARCHITECT_FEES, value); }
        }
        public bool CmcUseArchitectFeesDefaults
        {
            get { return base.ReadBool(CMC_USE_ARCHITECT_FEES_DEFAULTS); }
            set { Write(CMC_USE_ARCHITECT_FEES_DEFAULTS, value); }
        }

        public double CmcArchitectFeesPercent
        {
            get { return base.ReadDouble(CMC_ARCHITECT_FEES_PERCENT); }
            set { Write(CMC_ARCHITECT_FEES_PERCENT, value); }
        }
        public bool CmcUseOverheadAndProfit
        {
            get { return base.ReadBool(CMC_USE_OVERHEAD_AND_PROFIT); }
            set { Write(CMC_USE_OVERHEAD_AND_PROFIT, value); }
        }
        public bool CmcUseOverheadAndProfitDefaults
        {
            get { return base.ReadBool(CMC_USE_OVERHEAD_AND_PROFIT_DEFAULTS); }
            set { Write(CMC_USE_OVERHEAD_AND_PROFIT_DEFAULTS, value); }
        }
        public double CmcOverheadAndProfitPercent
        {
            get { return base.ReadDouble(CMC_OVERHEAD_AND_PROFIT_PERCENT); }
            set { Write(CMC_OVERHEAD_AND_PROFIT_PERCENT, value); }
        }
        public double CmcOverheadAndProfitFlatDollarAmount
        {
            get { return base.ReadDouble(CMC_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT); }
            set { Write(CMC_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool CmcUsePermits
        {
            get { return base.ReadBool(CMC_USE_PERMITS); }
            set { Write(CMC_USE_PERMITS, value); }
        }
        public bool CmcUsePermitDefaults
        {
            get { return base.ReadBool(CMC_USE_PERMIT_DEFAULTS); }
            set { Write(CMC_USE_PERMIT_DEFAULTS, value); }
        }
        public double CmcPermitPercent
        {
            get { return base.ReadDouble(CMC_PERMIT_PERCENT); }
            set { Write(CMC_PERMIT_PERCENT, value); }
        }
        public double CmcPermitsFlatDollarAmount
        {
            get { return base.ReadDouble(CMC_PERMITS_FLAT_DOLLAR_AMOUNT); }
            set { Write(CMC_PERMITS_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool CmcIncludeOP
        {
            get { return base.ReadBool(CMC_INCLUDE_OP); }
            set { Write(CMC_INCLUDE_OP, value); }
        }
        public bool CmcIncludePermits
        {
            get { return base.ReadBool(CMC_INCLUDE_PERMITS); }
            set { Write(CMC_INCLUDE_PERMITS, value); }
        }
        public bool CmcIncludeAdditionalFeatures
        {
            get { return base.ReadBool(CMC_INCLUDE_ADDITIONAL_FEATURES); }
            set { Write(CMC_INCLUDE_ADDITIONAL_FEATURES, value); }
        }
        public List<XTPricingScheduleDoc> CmcArchitectFeesSchedule
        {
            get
            {
                var doc = GetArchitectFees(1);
                return GetXTArchitectFeeDocs(doc);
            }
            set
            {
                var doc = GetArchitectFees(1);

                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTArchitectFeeDoc();
                    var v = (XTArchitectFeeDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        private static List<XTPricingScheduleDoc> GetXTArchitectFeeDocs([NotNull] XTArchitectFeesDoc feesDoc)
        {
            var subDoc = new XTArchitectFeeDoc();
            var schedule = new List<XTPricingScheduleDoc>();
            // add the first one
            if (feesDoc.GetFirst(subDoc))
            {
                do
                {
                    var beginning = subDoc.BeginningAmount;
                    var ending = subDoc.EndAmount;
                    var percentageRate = subDoc.PercentageRate;
                    var feeDoc = new XTArchitectFeeDoc();
                    feeDoc.BeginningAmount = beginning;
                    feeDoc.EndAmount = ending;
                    feeDoc.PercentageRate = percentageRate;
                    schedule.Add(feeDoc);
                } while (feesDoc.GetNext(subDoc, subDoc));
            }

            return schedule;
        }
        public List<XTPricingScheduleDoc> CmcOverheadAndProfitsSchedule
        {
            get
            {
                var doc = GetOverheadAndProfits(1);
                return GetXTOverheadAndProfitDocs(doc);
            }
            set
            {
                var doc = GetOverheadAndProfits(1);
                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTOverheadAndProfitDoc();
                    var v = (XTOverheadAndProfitDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        private static List<XTPricingScheduleDoc> GetXTOverheadAndProfitDocs([NotNull] XTOverheadAndProfitsDoc opsDoc)
        {
            var subDoc = new XTOverheadAndProfitDoc();
            var schedule = new List<XTPricingScheduleDoc>();
            // add the first one
            if (opsDoc.GetFirst(subDoc))
            {
                do
                {
                    var beginning = subDoc.BeginningAmount;
                    var ending = subDoc.EndAmount;
                    var percentageRate = subDoc.PercentageRate;
                    var feeDoc = new XTOverheadAndProfitDoc();
                    feeDoc.BeginningAmount = beginning;
                    feeDoc.EndAmount = ending;
                    feeDoc.PercentageRate = percentageRate;
                    schedule.Add(feeDoc);
                } while (opsDoc.GetNext(subDoc, subDoc));
            }

            return schedule;
        }
        public List<XTPricingScheduleDoc> CmcPermitsSchedule
        {
            get
            {
                var doc = GetPermitsDoc(1);
                return GetXTPermitDocs(doc);

            }
            set
            {
                var doc = GetPermitsDoc(1);
                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTPermitDoc();
                    var v = (XTPermitDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        private static List<XTPricingScheduleDoc> GetXTPermitDocs([NotNull] XTPermitsDoc permitsDoc)
        {
            var subDoc = new XTPermitDoc();
            var schedule = new List<XTPricingScheduleDoc>();
            // add the first one
            if (permitsDoc.GetFirst(subDoc))
            {
                do
                {
                    var beginning = subDoc.BeginningAmount;
                    var ending = subDoc.EndAmount;
                    var percentageRate = subDoc.PercentageRate;
                    var feeDoc = new XTPermitDoc();
                    feeDoc.BeginningAmount = beginning;
                    feeDoc.EndAmount = ending;
                    feeDoc.PercentageRate = percentageRate;
                    schedule.Add(feeDoc);
                } while (permitsDoc.GetNext(subDoc, subDoc));
            }
            return schedule;
        }
        public bool CmcAllowNegativeUserDefinedFeatures
        {
            get { return base.ReadBool(CMC_ALLOW_NEGATIVE_USER_DEFINED_FEATURES); }
            set { Write(CMC_ALLOW_NEGATIVE_USER_DEFINED_FEATURES, value); }
        }
        public bool CmcUseDefaults
        {
            get { return base.ReadBool(CMC_USE_DEFAULTS); }
            set { Write(CMC_USE_DEFAULTS, value); }
        }
        public double CmcArchitectFeesFlatDollarAmount
        {
            get { return base.ReadDouble(CMC_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT); }
            set { Write(CMC_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT, value); }
        }
        public double CmcArchitectFeesPercentageRate
        {
            get { return base.ReadDouble(CMC_ARCHITECT_FEES_PERCENTAGE_RATE); }
            set { Write(CMC_ARCHITECT_FEES_PERCENTAGE_RATE, value); }
        }
        public double CmcOverheadAndProfitPercentageRate
        {
            get { return base.ReadDouble(CMC_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE); }
            set { Write(CMC_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE, value); }
        }
        public double CmcPermitsPercentageRate
        {
            get { return base.ReadDouble(CMC_PERMITS_PERCENTAGE_RATE); }
            set { Write(CMC_PERMITS_PERCENTAGE_RATE, value); }
        }
        public bool CmcUseACV
        {
            get { return base.ReadBool(CMC_USE_ACV); }
            set { Write(CMC_USE_ACV, value); }
        }
        public bool CmcUseComponentBased
        {
            get { return base.ReadBool(CMC_USE_COMPONENT_BASED); }
            set { Write(CMC_USE_COMPONENT_BASED, value); }
        }
        public bool CmcUseStraightLine
        {
            get { return base.ReadBool(CMC_USE_STRAIGHT_LINE); }
            set { Write(CMC_USE_STRAIGHT_LINE, value); }
        }
        public bool CmcUseEffectiveAge
        {
            get { return base.ReadBool(CMC_USE_EFFECTIVE_AGE); }
            set { Write(CMC_USE_EFFECTIVE_AGE, value); }
        }
        public bool CmcUseCondition
        {
            get { return base.ReadBool(CMC_USE_CONDITION); }
            set { Write(CMC_USE_CONDITION, value); }
        }
        public bool CmcUsePercentageACV
        {
            get { return base.ReadBool(CMC_USE_PERCENTAGE_ACV); }
            set { Write(CMC_USE_PERCENTAGE_ACV, value); }
        }
        public double CmcMaximumDepreciationPercentage
        {
            get { return base.ReadDouble(CMC_MAX_DEPR_PERCENTAGE); }
            set { Write(CMC_MAX_DEPR_PERCENTAGE, value); }
        }
        public bool CmcUseDebrisRemoval
        {
            get { return base.ReadBool(CMC_USE_DEBRIS_REMOVAL); }
            set { Write(CMC_USE_DEBRIS_REMOVAL, value); }
        }
        public double CmcDebrisRemovalPct
        {
            get { return base.ReadDouble(CMC_DEBRIS_REMOVAL_PCT); }
            set { Write(CMC_DEBRIS_REMOVAL_PCT, value); }
        }
        // for Agr
        public bool AgrUseArchitectFees
        {
            get { return base.ReadBool(AGR_USE_ARCHITECT_FEES); }
            set { Write(AGR_USE_ARCHITECT_FEES, value); }
        }
        public bool AgrUseArchitectFeesDefaults
        {
            get { return base.ReadBool(AGR_USE_ARCHITECT_FEES_DEFAULTS); }
            set { Write(AGR_USE_ARCHITECT_FEES_DEFAULTS, value); }
        }
        public double AgrArchitectFeesPercent
        {
            get { return base.ReadDouble(AGR_ARCHITECT_FEES_PERCENT); }
            set { Write(AGR_ARCHITECT_FEES_PERCENT, value); }
        }
        public bool AgrUseOverheadAndProfit
        {
            get { return base.ReadBool(AGR_USE_OVERHEAD_AND_PROFIT); }
            set { Write(AGR_USE_OVERHEAD_AND_PROFIT, value); }
        }
        public bool AgrUseOverheadAndProfitDefaults
        {
            get { return base.ReadBool(AGR_USE_OVERHEAD_AND_PROFIT_DEFAULTS); }
            set { Write(AGR_USE_OVERHEAD_AND_PROFIT_DEFAULTS, value); }
        }
        public double AgrOverheadAndProfitPercent
        {
            get { return base.ReadDouble(AGR_OVERHEAD_AND_PROFIT_PERCENT); }
            set { Write(AGR_OVERHEAD_AND_PROFIT_PERCENT, value); }
        }
        public double AgrOverheadAndProfitFlatDollarAmount
        {
            get { return base.ReadDouble(AGR_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT); }
            set { Write(AGR_OVERHEAD_AND_PROFIT_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool AgrUsePermits
        {
            get { return base.ReadBool(AGR_USE_PERMITS); }
            set { Write(AGR_USE_PERMITS, value); }
        }
        public bool AgrUsePermitDefaults
        {
            get { return base.ReadBool(AGR_USE_PERMIT_DEFAULTS); }
            set { Write(AGR_USE_PERMIT_DEFAULTS, value); }
        }
        public double AgrPermitPercent
        {
            get { return base.ReadDouble(AGR_PERMIT_PERCENT); }
            set { Write(AGR_PERMIT_PERCENT, value); }
        }
        public double AgrPermitsFlatDollarAmount
        {
            get { return base.ReadDouble(AGR_PERMITS_FLAT_DOLLAR_AMOUNT); }
            set { Write(AGR_PERMITS_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool AgrIncludeOP
        {
            get { return base.ReadBool(AGR_INCLUDE_OP); }
            set { Write(AGR_INCLUDE_OP, value); }
        }
        public bool AgrIncludePermits
        {
            get { return base.ReadBool(AGR_INCLUDE_PERMITS); }
            set { Write(AGR_INCLUDE_PERMITS, value); }
        }
        public bool AgrIncludeAdditionalFeatures
        {
            get { return base.ReadBool(AGR_INCLUDE_ADDITIONAL_FEATURES); }
            set { Write(AGR_INCLUDE_ADDITIONAL_FEATURES, value); }
        }
        public List<XTPricingScheduleDoc> AgrArchitectFeesSchedule
        {
            get
            {
                var doc = GetArchitectFees(2);
                return GetXTArchitectFeeDocs(doc);
            }
            set
            {
                var doc = GetArchitectFees(2);
                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTArchitectFeeDoc();
                    var v = (XTArchitectFeeDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        public List<XTPricingScheduleDoc> AgrOverheadAndProfitsSchedule
        {
            get
            {
                var doc = GetOverheadAndProfits(2);
                return GetXTOverheadAndProfitDocs(doc);
            }
            set
            {
                var doc = GetOverheadAndProfits(2);
                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTOverheadAndProfitDoc();
                    var v = (XTOverheadAndProfitDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        public List<XTPricingScheduleDoc> AgrPermitsSchedule
        {
            get
            {
                var doc = GetPermitsDoc(2);
                return GetXTPermitDocs(doc);
            }
            set
            {
                var doc = GetPermitsDoc(2);

                doc.RemoveAll();
                for (int i = 0, loopTo = value.Count; i < loopTo; i++)
                {
                    var element = new XTPermitDoc();
                    var v = (XTPermitDoc)value[i];
                    element.BeginningAmount = v.BeginningAmount;
                    element.EndAmount = v.EndAmount;
                    element.PercentageRate = v.PercentageRate;
                    doc.Add(element);
                }
            }
        }
        public bool AgrAllowNegativeUserDefinedFeatures
        {
            get { return base.ReadBool(AGR_ALLOW_NEGATIVE_USER_DEFINED_FEATURES); }
            set { Write(AGR_ALLOW_NEGATIVE_USER_DEFINED_FEATURES, value); }
        }
        public bool AgrUseDefaults
        {
            get { return base.ReadBool(AGR_USE_DEFAULTS); }
            set { Write(AGR_USE_DEFAULTS, value); }
        }
        public double AgrArchitectFeesFlatDollarAmount
        {
            get { return base.ReadDouble(AGR_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT); }
            set { Write(AGR_ARCHITECT_FEES_FLAT_DOLLAR_AMOUNT, value); }
        }
        public double AgrArchitectFeesPercentageRate
        {
            get { return base.ReadDouble(AGR_ARCHITECT_FEES_PERCENTAGE_RATE); }
            set { Write(AGR_ARCHITECT_FEES_PERCENTAGE_RATE, value); }
        }
        public double AgrOverheadAndProfitPercentageRate
        {
            get { return base.ReadDouble(AGR_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE); }
            set { Write(AGR_OVERHEAD_AND_PROFIT_PERCENTAGE_RATE, value); }
        }
        public double AgrPermitsPercentageRate
        {
            get { return base.ReadDouble(AGR_PERMITS_PERCENTAGE_RATE); }
            set { Write(AGR_PERMITS_PERCENTAGE_RATE, value); }
        }
        public bool AgrUseACV
        {
            get { return base.ReadBool(AGR_USE_ACV); }
            set { Write(AGR_USE_ACV, value); }
        }
        public bool AgrUseComponentBased
        {
            get { return base.ReadBool(AGR_USE_COMPONENT_BASED); }
            set { Write(AGR_USE_COMPONENT_BASED, value); }
        }
        public bool AgrUseStraightLine
        {
            get { return base.ReadBool(AGR_USE_STRAIGHT_LINE); }
            set { Write(AGR_USE_STRAIGHT_LINE, value); }
        }
        public bool AgrUseEffectiveAge
        {
            get { return base.ReadBool(AGR_USE_EFFECTIVE_AGE); }
            set { Write(AGR_USE_EFFECTIVE_AGE, value); }
        }
        public bool AgrUseCondition
        {
            get { return base.ReadBool(AGR_USE_CONDITION); }
            set { Write(AGR_USE_CONDITION, value); }
        }
        public bool AgrUsePercentageACV
        {
            get { return base.ReadBool(AGR_USE_PERCENTAGE_ACV); }
            set { Write(AGR_USE_PERCENTAGE_ACV, value); }
        }
        public double AgrMaximumDepreciationPercentage
        {
            get { return base.ReadDouble(AGR_MAX_DEPR_PERCENTAGE); }
            set { Write(AGR_MAX_DEPR_PERCENTAGE, value); }
        }
        public bool AgrUseDebrisRemoval
        {
            get { return base.ReadBool(AGR_USE_DEBRIS_REMOVAL); }
            set { Write(AGR_USE_DEBRIS_REMOVAL, value); }
        }
        public double AgrDebrisRemovalPct
        {
            get { return base.ReadDouble(AGR_DEBRIS_REMOVAL_PCT); }
            set { Write(AGR_DEBRIS_REMOVAL_PCT, value); }
        }
        // for Cnd
        public bool CndUseDefaults
        {
            get { return base.ReadBool(CND_USE_DEFAULTS); }
            set { Write(CND_USE_DEFAULTS, value); }
        }
        public bool CndIncludeExteriorDoors
        {
            get { return base.ReadBool(CND_INCLUDE_EXTERIOR_DOORS); }
            set { Write(CND_INCLUDE_EXTERIOR_DOORS, value); }
        }
        public bool CndIncludeWindows
        {
            get { return base.ReadBool(CND_INCLUDE_WINDOWS); }
            set { Write(CND_INCLUDE_WINDOWS, value); }
        }
        public bool CndIncludeIWM
        {
            get { return base.ReadBool(CND_INCLUDE_INTERIOR_WALL_MATERIAL); }
            set { Write(CND_INCLUDE_INTERIOR_WALL_MATERIAL, value); }
        }
        public bool CndIncludeLightFixtures
        {
            get { return base.ReadBool(CND_INCLUDE_LIGHT_FIXTURES); }
            set { Write(CND_INCLUDE_LIGHT_FIXTURES, value); }
        }
        public bool CndIncludeDoorsAndMolding
        {
            get { return base.ReadBool(CND_INCLUDE_DOORS_AND_MOLDING); }
            set { Write(CND_INCLUDE_DOORS_AND_MOLDING, value); }
        }
        public bool CndIncludeAppliances
        {
            get { return base.ReadBool(CND_INCLUDE_APPLIANCES); }
            set { Write(CND_INCLUDE_APPLIANCES, value); }
        }
        public bool CndIncludeCabinetsAndCountertops
        {
            get { return base.ReadBool(CND_INCLUDE_CABINETS_AND_COUNTERTOPS); }
            set { Write(CND_INCLUDE_CABINETS_AND_COUNTERTOPS, value); }
        }
        public bool CndIncludePlumbingFixtures
        {
            get { return base.ReadBool(CND_INCLUDE_PLUMBING_FIXTURES); }
            set { Write(CND_INCLUDE_PLUMBING_FIXTURES, value); }
        }
        public bool CndIncludeIFForGarages
        {
            get { return base.ReadBool(CND_INCLUDE_INTERIOR_FINISHES_FOR_GARAGES); }
            set { Write(CND_INCLUDE_INTERIOR_FINISHES_FOR_GARAGES, value); }
        }
        public bool CndIncludeIFForPatiosAndDecks
        {
            get { return base.ReadBool(CND_INCLUDE_INTERIOR_FINISHES_FOR_PATIOS_AND_DECKS); }
            set { Write(CND_INCLUDE_INTERIOR_FINISHES_FOR_PATIOS_AND_DECKS, value); }
        }
        public bool CndIncludeElectricalRough
        {
            get { return base.ReadBool(CND_INCLUDE_ELECTRICAL_ROUGH); }
            set { Write(CND_INCLUDE_ELECTRICAL_ROUGH, value); }
        }
        public bool CndIncludePlumbingRough
        {
            get { return base.ReadBool(CND_INCLUDE_PLUMBING_ROUGH); }
            set { Write(CND_INCLUDE_PLUMBING_ROUGH, value); }
        }
        public bool CndIncludeHeatingAndCoolingRough
        {
            get { return base.ReadBool(CND_INCLUDE_HEATING_AND_COOLING_ROUGH); }
            set { Write(CND_INCLUDE_HEATING_AND_COOLING_ROUGH, value); }
        }
        public bool CndInterview
        {
            get { return base.ReadBool(CND_STARTUP_MODE_INTERVIEW); }
            set { Write(CND_STARTUP_MODE_INTERVIEW, value); }
        }
        public bool CndWorksheet
        {
            get { return base.ReadBool(CND_STARTUP_MODE_WORKSHEET); }
            set { Write(CND_STARTUP_MODE_WORKSHEET, value); }
        }
        public bool CndAllowNegativeUserDefinedFeatures
        {
            get { return base.ReadBool(CND_ALLOW_NEGATIVE_USER_DEFINED_FEATURES); }
            set { Write(CND_ALLOW_NEGATIVE_USER_DEFINED_FEATURES, value); }
        }
        public bool CndUseACV
        {
            get { return base.ReadBool(CND_USE_ACV); }
            set { Write(CND_USE_ACV, value); }
        }
        public bool CndUseComponentBased
        {
            get { return base.ReadBool(CND_USE_COMPONENT_BASED); }
            set { Write(CND_USE_COMPONENT_BASED, value); }
        }
        public bool CndUseStraightLine
        {
            get { return base.ReadBool(CND_USE_STRAIGHT_LINE); }
            set { Write(CND_USE_STRAIGHT_LINE, value); }
        }
        public bool CndUseEffectiveAge
        {
            get { return base.ReadBool(CND_USE_EFFECTIVE_AGE); }
            set { Write(CND_USE_EFFECTIVE_AGE, value); }
        }
        public bool CndUseCondition
        {
            get { return base.ReadBool(CND_USE_CONDITION); }
            set { Write(CND_USE_CONDITION, value); }
        }
        public bool CndUsePercentageACV
        {
            get { return base.ReadBool(CND_USE_PERCENTAGE_ACV); }
            set { Write(CND_USE_PERCENTAGE_ACV, value); }
        }
        public double CndMaximumDepreciationPercentage
        {
            get { return base.ReadDouble(CND_MAX_DEPR_PERCENTAGE); }
            set { Write(CND_MAX_DEPR_PERCENTAGE, value); }
        }
        // for Manufactured Home
        public bool ManHomeUseACV
        {
            get { return base.ReadBool(MAN_HOME_USE_ACV); }
            set { Write(MAN_HOME_USE_ACV, value); }
        }
        public bool ManHomeUseComponentBased
        {
            get { return base.ReadBool(MAN_HOME_USE_COMPONENT_BASED); }
            set { Write(MAN_HOME_USE_COMPONENT_BASED, value); }
        }
        public bool ManHomeUseStraightLine
        {
            get { return base.ReadBool(MAN_HOME_USE_STRAIGHT_LINE); }
            set { Write(MAN_HOME_USE_STRAIGHT_LINE, value); }
        }
        public bool ManHomeUseEffectiveAge
        {
            get { return base.ReadBool(MAN_HOME_USE_EFFECTIVE_AGE); }
            set { Write(MAN_HOME_USE_EFFECTIVE_AGE, value); }
        }
        public bool ManHomeUseCondition
        {
            get { return base.ReadBool(MAN_HOME_USE_CONDITION); }
            set { Write(MAN_HOME_USE_CONDITION, value); }
        }
        public bool ManHomeUsePercentageACV
        {
            get { return base.ReadBool(MAN_HOME_USE_PERCENTAGE_ACV); }
            set { Write(MAN_HOME_USE_PERCENTAGE_ACV, value); }
        }
        public double ManHomeMaximumDepreciationPercentage
        {
            get { return base.ReadDouble(MAN_HOME_MAX_DEPR_PERCENTAGE); }
            set { Write(MAN_HOME_MAX_DEPR_PERCENTAGE, value); }
        }

        public bool ManHomeUseArchitectFees
        {
            get { return base.ReadBool(MAN_USE_ARCHITECT_FEES); }
            set { Write(MAN_USE_ARCHITECT_FEES, value); }
        }
        public bool ManHomeUseFlatDollarAmount
        {
            get { return base.ReadBool(MAN_USE_FLAT_DOLLAR_AMOUNT); }
            set { Write(MAN_USE_FLAT_DOLLAR_AMOUNT, value); }
        }
        public double ManHomeFlatDollarAmount
        {
            get { return base.ReadDouble(MAN_FLAT_DOLLAR_AMOUNT); }
            set { Write(MAN_FLAT_DOLLAR_AMOUNT, value); }
        }
        public bool ManHomeUsePercentageRate
        {
            get { return base.ReadBool(MAN_USE_PERCENTAGE_RATE); }
            set { Write(MAN_USE_PERCENTAGE_RATE, value); }
        }
        public double ManHomePercentageRate
        {
            get { return base.ReadDouble(MAN_PERCENTAGE_RATE); }
            set { Write(MAN_PERCENTAGE_RATE, value); }
        }
        public bool ManHomeUseSFRate
        {
            get { return base.ReadBool(MAN_USE_SF_RATE); }
            set { Write(MAN_USE_SF_RATE, value); }
        }
        public double ManHomeSFRate
        {
            get { return base.ReadDouble(MAN_SF_RATE); }
            set { Write(MAN_SF_RATE, value); }
        }
        #endregion
        #region - Sub-Routines and Functions -
        public bool RemoveMatching(IUserPreferenceData original)
        {
            var preferences = original as XTSettingsDoc;
            if (preferences == null)
            {
                return false;
            }
            int[] types = {2, 1};
            foreach (int type in types)
                RemoveType(preferences, type);
            base.RemoveMatchingAttributes(preferences, null);
            base.RemoveEmpties();
            preferences.RemoveEmpties();
            return true;
        }
        private void RemoveType(XTSettingsDoc origDoc, int type)
        {
            if (GetArchitectFees(type).Equals(origDoc.GetArchitectFees(type)))
            {
                GetArchitectFees(type).RemoveAll();
                origDoc.GetArchitectFees(type).RemoveAll();
            }
            if (GetOverheadAndProfits(type).Equals(origDoc.GetOverheadAndProfits(type)))
            {
                GetOverheadAndProfits(type).RemoveAll();
                origDoc.GetOverheadAndProfits(type).RemoveAll();
            }
            if (GetPermitsDoc(type).Equals(origDoc.GetPermitsDoc(type)))
            {
                GetPermitsDoc(type).RemoveAll();
                origDoc.GetPermitsDoc(type).RemoveAll();
            }
        }
        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target)
        {
            XTSettingsDoc originalPreferences;
            XTSettingsDoc targetPreferences;

            if (((originalPreferences = original as XTSettingsDoc) == null) ||
                ((targetPreferences = target as XTSettingsDoc) == null))
            {
                return false;
            }

            int[] types = { 2, 1 };
            foreach (int type in types)
                PropogateType(originalPreferences, targetPreferences, type);
            base.PropagateAttributeChanges(originalPreferences, targetPreferences);
            return true;
        }
        private void PropogateType([NotNull] XTSettingsDoc origDoc, [NotNull] XTSettingsDoc targetDoc, int type)
        {
            if (!GetArchitectFees(type).Equals(origDoc.GetArchitectFees(type)))
                targetDoc.GetArchitectFees(type).Assign(GetArchitectFees(type));

            if (!GetOverheadAndProfits(type).Equals(origDoc.GetOverheadAndProfits(type)))
                targetDoc.GetOverheadAndProfits(type).Assign(GetOverheadAndProfits(type));

            if (!GetPermitsDoc(type).Equals(origDoc.GetPermitsDoc(type)))
                targetDoc.GetPermitsDoc(type).Assign(GetPermitsDoc(type));
        }

        protected override bool CheckConvert()
        {
            int version = Version;

            if (version == XTSettingsCurrentVersion)
            {
                return true;
            }

            for (; version != XTSettingsCurrentVersion; )
            {
                if (DoConversion(ref version) == false)
                {
                    return (false);
                }
            }

            Version = XTSettingsCurrentVersion;
            return true;
        }

        private bool DoConversion(ref int version)
        {
            switch (version)
            {
                case 0:
                    if (ConvertToVersionOne() == false)
                    {
                        return (false);
                    }
                    version = 1;
                    return (true);
                case 1:
                    return (true);
                default:
                    return (false);
            }
        }

        private bool ConvertToVersionOne()
        {
            // - combine 3 separate sub-elements into a list in new parent element
            //   - combine those 3 separate sub-elements in that list by Subject type

            var doc = GetDOM();

            var rootElem = doc.HeadElement;

            if (rootElem.Name != TAG_NAME_XT_SETTINGS)
            {
                rootElem = rootElem.GetFirstChildByTag(TAG_SETTINGS);
                if (rootElem == null)
                {
                    return false; // something is wrong ... bail
                }

                if (rootElem.Name != TAG_NAME_XT_SETTINGS)
                {
                    do
                    {
                        rootElem = rootElem.GetNextSibByTag(TAG_SETTINGS);
                        if (rootElem == null)
                        {
                            return false; // something is wrong ... bail
                        }
                    } while (rootElem.Name != TAG_NAME_XT_SETTINGS);
                }
            }

            // get the three sub-elements
            var archFeesEle = rootElem.GetFirstChildByTag(TAG_ARCHITECT_FEES);
            if (archFeesEle == null) return false;
            if (!GetPricingScheduleDocs(archFeesEle, TAG_ARCHITECT_FEE, out var archFeesList)) return false;

            var opEle = rootElem.GetFirstChildByTag(TAG_OVERHEAD_AND_PROFITS);
            if (opEle == null) return false;
            if (!GetPricingScheduleDocs(opEle, TAG_OVERHEAD_AND_PROFIT, out var opList)) return false;

            var permitsEle = rootElem.GetFirstChildByTag(TAG_PERMITS);
            if (permitsEle == null) return false;
            if (!GetPricingScheduleDocs(permitsEle, TAG_PERMIT, out var permitsList)) return false;

            // remove the three elements from root element
            rootElem.RemoveChild(archFeesEle);
            rootElem.RemoveChild(opEle);
            rootElem.RemoveChild(permitsEle);

            // now create the new root level list element and add to root element of doc
            var pricingsElem = doc.CreateElement(TAG_PRICINGS_DOC);

            // now we need to create two new structures, one for Valuator (type 2) and one for CompCalc (type 1)
            var p1Elem = doc.CreateElement(TAG_PRICING_DOC);
            p1Elem.SetAttributeValue(ATTR_VAL_TYPE, 2.ToString());

            var afs1Elem = CreateNewFeesElement(doc, TAG_ARCHITECT_FEES, TAG_ARCHITECT_FEE, archFeesList);
            p1Elem.AppendChild(afs1Elem);

            var op1SElem = CreateNewFeesElement(doc, TAG_OVERHEAD_AND_PROFITS, TAG_OVERHEAD_AND_PROFIT, opList);
            p1Elem.AppendChild(op1SElem);

            var ps1SElem = CreateNewFeesElement(doc, TAG_PERMITS, TAG_PERMIT, permitsList);
            p1Elem.AppendChild(ps1SElem);

            pricingsElem.AppendChild(p1Elem);

            // comp calc structure element version
            var p2Elem = doc.CreateElement(TAG_PRICING_DOC);
            p2Elem.SetAttributeValue(ATTR_VAL_TYPE, 1.ToString());

            var afs2Elem = CreateNewFeesElement(doc, TAG_ARCHITECT_FEES, TAG_ARCHITECT_FEE, archFeesList);
            p2Elem.AppendChild(afs2Elem);

            var op2SElem = CreateNewFeesElement(doc, TAG_OVERHEAD_AND_PROFITS, TAG_OVERHEAD_AND_PROFIT, opList);
            p2Elem.AppendChild(op2SElem);

            var ps2SElem = CreateNewFeesElement(doc, TAG_PERMITS, TAG_PERMIT, permitsList);
            p2Elem.AppendChild(ps2SElem);

            pricingsElem.AppendChild(p2Elem);

            // now add the parent element to the root element
            rootElem.AppendChild(pricingsElem);

            return true;
        }

        private static bool GetPricingScheduleDocs(Element element, XMLTag xmlTag, out List<XTPricingScheduleDoc> pricingScheduleDocs)
        {
            pricingScheduleDocs = new List<XTPricingScheduleDoc>();

            var childElem = element.GetFirstChildByTag(xmlTag);
            if (childElem == null) return false;

            XTPricingScheduleDoc psDoc;
            string beginStr, endStr, rateStr;
            double beginningAmount = 0, endingAmount = 0, rate = 0;

            do
            {
                psDoc = new XTPricingScheduleDoc();

                beginStr = childElem.GetAttributeValue(ATTR_PRICING_SCHEDULE_BEGINNING);
                endStr = childElem.GetAttributeValue(ATTR_PRICING_SCHEDULE_ENDING);
                rateStr = childElem.GetAttributeValue(ATTR_PRICING_SCHEDULE_RATE);

                if (!string.IsNullOrEmpty(beginStr))
                {
                    if (!SysConvert.StringToDouble(beginStr, out beginningAmount))
                    {
                        return false;
                    }
                    psDoc.BeginningAmount = beginningAmount;
                }

                if (!string.IsNullOrEmpty(endStr))
                {
                    if (!SysConvert.StringToDouble(endStr, out endingAmount))
                    {
                        return false;
                    }
                    psDoc.EndAmount = endingAmount;
                }

                if (!string.IsNullOrEmpty(rateStr))
                {
                    if (!SysConvert.StringToDouble(rateStr, out rate))
                    {
                        return false;
                    }
                    psDoc.PercentageRate = rate;
                }

                pricingScheduleDocs.Add(psDoc);

                childElem = childElem.GetNextSibByTag(xmlTag);
            } while (childElem != null);

            return true;
        }

        private static Element CreateNewFeesElement(Document doc, XMLTag feesTag, XMLTag feeTag, 
            List<XTPricingScheduleDoc> pricingScheduleDocs)
        {
            var feesElement = doc.CreateElement(feesTag);

            Element feeElement;
            foreach (var psDoc in pricingScheduleDocs)
            {
                feeElement = doc.CreateElement(feeTag);
                feeElement.SetAttributeValue(ATTR_PRICING_SCHEDULE_BEGINNING, psDoc.BeginningAmount.ToString());
                feeElement.SetAttributeValue(ATTR_PRICING_SCHEDULE_ENDING, psDoc.EndAmount.ToString());
                feeElement.SetAttributeValue(ATTR_PRICING_SCHEDULE_RATE, psDoc.PercentageRate.ToString());
                feesElement.AppendChild(feeElement);
            }

            return feesElement;
        }

        #endregion
    }
}
