/*
 * Resets a ReportTotals instance to an empty state before totals are accumulated again. Empty
 * reads two counts first: the number of sales taxes from the estimate held in _projAmts, and the
 * addon count from an RCV-valued sum over the supplied ActivityBreakdown. It then replaces every
 * per-id (BreakdownByIdDoubleVal) and per-two-id (BreakdownByTwoIDs) breakdown field with a new
 * instance. It also replaces the trade, category and _MideViaTotals aggregates, sets
 * _rtByCovBaseType to null and zeroes the scalar no-fee tallies. Finally it sets two-decimal
 * rounding on the permit-and-fees totals and resets the optional _rtOpAsPwi helper in place, so
 * later accumulation starts from empty containers.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        #region AccumulateTotals

        /// <summary>
        /// Dereferences totals and the whole _projAmts.EstData.Estimate.Prm.SalesTaxes.Items chain
        /// without null checks, so a null anywhere along either path throws a
        /// NullReferenceException before any field has been reset. Empty returns nothing. Its
        /// effect is entirely on the instance fields of this partial class, which other
        /// accumulation code then fills.
        /// </summary>
        internal void Empty(ActivityBreakdown totals)
        {
            // The tax count is read from the estimate each time Empty runs, so it follows the
            // current SalesTaxes list rather than a value cached on an earlier pass. An estimate
            // with no sales taxes gives 0.
            _numTaxes = _projAmts.EstData.Estimate.Prm.SalesTaxes.Items.Count;

            // Only vType is set in the initializer; every other member of the query object keeps
            // its default value. Using ValueType.RCV means the sum below is taken over RCV values.
            ActBDCalcSumValues actBDCalcSumValues = new ActBDCalcSumValues {vType = ValueType.RCV};

            // GetSummedEPD computes a full summed result over totals, but only its AddonsCount is
            // kept. Everything else in that result is discarded here, and later code can see only
            // the count, through _numAddonCat.
            _numAddonCat = totals.GetSummedEPD(actBDCalcSumValues).AddonsCount;

            // Each field gets a new object rather than having its existing contents cleared. Any
            // reference to an old breakdown held elsewhere keeps its old values and is no longer
            // connected to this ReportTotals once Empty has run.
            _itemTotal = new BreakdownByIdDoubleVal();
            _labMins = new BreakdownByIdDoubleVal();
            _itemTotalPWI = new BreakdownByIdDoubleVal();
            _itemTotalNoPWI = new BreakdownByIdDoubleVal();
            // Factored variants are reset together with their unfactored counterparts, so both
            // start each pass from the same empty state.
            _factoredItemTotalNoPWI = new BreakdownByIdDoubleVal();
            _itemTotalWithAddonsOnTaxTaxesPwi = new BreakdownByIdDoubleVal();
            _itemTotalWithAddonsOnTaxTaxesNoPwi = new BreakdownByIdDoubleVal();
            _itemTotalReplServ = new BreakdownByIdDoubleVal();
            _itemTotalWithAddons = new BreakdownByIdDoubleVal();
            _itemTotalWithPermitFees = new BreakdownByIdDoubleVal();
            _itemTotalNoPwiWithPermitFees = new BreakdownByIdDoubleVal();
            // Like every breakdown reset in this method, this one is rebuilt even if the previous
            // pass never wrote to it, so no field can hold a stale value.
            _nonContSuppliedTotalWithTax = new BreakdownByIdDoubleVal();
            // The _bsc family uses the same single-id breakdown type as the item totals above. It
            // covers plain, PWI, addons-on-tax and addons-and-tax variants.
            _bsc = new BreakdownByIdDoubleVal();
            _bscPWI = new BreakdownByIdDoubleVal();
            _bscWithAddonsOnTaxTax = new BreakdownByIdDoubleVal();
            _bscWithAddonsOnTaxTaxPwi = new BreakdownByIdDoubleVal();
            _bscWithAddonsAndTax = new BreakdownByIdDoubleVal();
            // The subtotal breakdowns follow the same naming pattern of PWI, NoPWI, factored and
            // addon variants as the item totals. Each one is a separate container, so values are
            // never shared between variants.
            _subtotal = new BreakdownByIdDoubleVal();
            _subtotalPWI = new BreakdownByIdDoubleVal();
            _subtotalNoPWI = new BreakdownByIdDoubleVal();
            _factoredSubtotalNoPwi = new BreakdownByIdDoubleVal();
            _subtotalWithAddons = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxesNoPWI = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxesPWI = new BreakdownByIdDoubleVal();
            // From here the sales-tax fields use BreakdownByTwoIDs, which takes two ids per entry
            // instead of the single id used by the item totals. Code that writes to these fields
            // must supply both ids.
            _salesTaxLineItemAmount = new BreakdownByTwoIDs();
            _salesTaxItemReplServAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalPWIAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalNoPwiNoPfAmount = new BreakdownByTwoIDs();
            // The plain, NoPwi, factored NoPwi and PWI tax amounts are separate containers. A
            // value added to one is not reflected in the others unless the accumulation code
            // writes to each.
            _salesTaxAmount = new BreakdownByTwoIDs();
            _salesTaxNoPwiAmount = new BreakdownByTwoIDs();
            _factoredSalesTaxNoPwiAmount = new BreakdownByTwoIDs();
            _salesTaxPWIAmount = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoPf = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoAddlCharges = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountPwiOnlyNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountNoPfNoBsc = new BreakdownByTwoIDs();
            // The permit-fee, depreciation and material splits of the tax amount each get their
            // own two-id container, so every split can be read without recomputing it from the
            // others.
            _salesTaxPfAmount = new BreakdownByTwoIDs();
            _salesTaxWNonRecDeprAmount = new BreakdownByTwoIDs();
            _salesTaxNoPWIWNonRecDeprAmount = new BreakdownByTwoIDs();
            _salesTaxMaterialAmount = new BreakdownByTwoIDs();
            _salesTaxNonMaterialAmount = new BreakdownByTwoIDs();
            _salesTaxNonMaterialOnAddonsAmount = new BreakdownByTwoIDs();
            _salesTaxContSuppliedAmount = new BreakdownByTwoIDs();
            _salesTaxCSDivMatAmount = new BreakdownByTwoIDs();
            _salesTaxCSDivMatOnAddonsAmount = new BreakdownByTwoIDs();
            _salesTaxNonContSuppliedAmount = new BreakdownByTwoIDs();
            _salesTaxNCSDivMatAmount = new BreakdownByTwoIDs();
            _salesTaxNCSDivMatOnAddonsAmount = new BreakdownByTwoIDs();
            // The addon-related tax amounts get separate containers for no-PWI,
            // minus-NR-depreciation, ACV and depreciation splits.
            _salesTaxAddonsAmount = new BreakdownByTwoIDs();
            _salesTaxAddonsAmountNoPWI = new BreakdownByTwoIDs();
            _salesTaxAddonsMinusNRDeprAmount = new BreakdownByTwoIDs();
            _salesTaxAddonsACVAmount = new BreakdownByTwoIDs();
            _salesTaxAddonsRecDeprAmount = new BreakdownByTwoIDs();
            _salesTaxAddonsNonRecDeprAmount = new BreakdownByTwoIDs();
            _salesTaxAddonsDeprAmount = new BreakdownByTwoIDs();
            _salesTaxOnAddonsOnPWIAmount = new BreakdownByTwoIDs();
            _salesTaxOnDeprAmount = new BreakdownByTwoIDs();
            _salesTaxOnRecDeprAmount = new BreakdownByTwoIDs();
            _salesTaxOnNRecDeprAmount = new BreakdownByTwoIDs();
            // The Base fields mirror most of the Amount fields above, keeping the base each tax
            // was applied to apart from the tax itself. Several Amount splits, such as the
            // depreciation ones, have no matching Base field here.
            _salesTaxLineItemBase = new BreakdownByTwoIDs();
            _salesTaxSubtotalBase = new BreakdownByTwoIDs();
            _salesTaxSubtotalPWIBase = new BreakdownByTwoIDs();
            _salesTaxSubtotalNoPwiNoPfBase = new BreakdownByTwoIDs();
            _salesTaxBase = new BreakdownByTwoIDs();
            _salesTaxNoPwiBase = new BreakdownByTwoIDs();
            _salesTaxPWIBase = new BreakdownByTwoIDs();
            _salesTaxBaseNoPwiNoPf = new BreakdownByTwoIDs();
            _salesTaxPfBase = new BreakdownByTwoIDs();
            _salesTaxAddonsBase = new BreakdownByTwoIDs();
            _salesTaxAddonsBaseNoPWI = new BreakdownByTwoIDs();
            _salesTaxAddonsMinusNRDeprBase = new BreakdownByTwoIDs();
            _salesTaxAddonsACVBase = new BreakdownByTwoIDs();
            _salesTaxMaterialBase = new BreakdownByTwoIDs();
            _salesTaxNonMaterialBase = new BreakdownByTwoIDs();
            _salesTaxNonMaterialOnAddonsBase = new BreakdownByTwoIDs();
            _salesTaxContSuppliedBase = new BreakdownByTwoIDs();
            _salesTaxCSDivMatBase = new BreakdownByTwoIDs();
            _salesTaxCSDivMatOnAddonsBase = new BreakdownByTwoIDs();
            _salesTaxNonContSuppliedBase = new BreakdownByTwoIDs();
            _salesTaxNCSDivMatBase = new BreakdownByTwoIDs();
            _salesTaxNCSDivMatOnAddonsBase = new BreakdownByTwoIDs();
            // The fields return to single-id BreakdownByIdDoubleVal for totals that include taxes
            // and for the RCV family.
            _itemTotalWithTaxes = new BreakdownByIdDoubleVal();
            _itemTotalReplServWithTaxes = new BreakdownByIdDoubleVal();
            _rcvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
            _rcvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();
            _rcv = new BreakdownByIdDoubleVal();
            _rcvPWI = new BreakdownByIdDoubleVal();
            _rcvNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithTaxesAndAddonsNoPF = new BreakdownByIdDoubleVal();
            _rcvReplServ = new BreakdownByIdDoubleVal();
            _rcvReplServOwedByInsured = new BreakdownByIdDoubleVal();
            _rcvReplServOwedByInsuredSF = new BreakdownByIdDoubleVal();
            // The advance-payment family includes adjusted and residual variants for ACV, RC and
            // PWI. Each variant is a separate breakdown, so none is derived automatically from
            // another.
            _advancePmts = new BreakdownByIdDoubleVal();
            _advancePmtsAdjACV = new BreakdownByIdDoubleVal();
            _advancePmtsAdjRC = new BreakdownByIdDoubleVal();
            _advancePmtsResidual = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWIAdj = new BreakdownByIdDoubleVal();
            // _ptDeds is reset alongside the RCV-with-addons totals that follow. Like them, it
            // starts empty on every pass.
            _ptDeds = new BreakdownByIdDoubleVal();
            _rcvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
            _rcvWithAddonsNoBscPwi = new BreakdownByIdDoubleVal();
            _rcvWithAddonsNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithAddonsAndPlFeesNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithAddonsPWI = new BreakdownByIdDoubleVal();
            // Payment fees and _plFees each come in a plain form and a form with addons and tax,
            // so there are four separate fee breakdowns.
            _pmtFees = new BreakdownByIdDoubleVal();
            _pmtFeesWithAddonsAndTax = new BreakdownByIdDoubleVal();
            _plFees = new BreakdownByIdDoubleVal();
            _plFeesWithTaxAndAddons = new BreakdownByIdDoubleVal();
            _rcvWithPermitAndFees = new BreakdownByIdDoubleVal();
            _rcvWithPermitAndFeesNoPwi = new BreakdownByIdDoubleVal();
            _factoredRCVWithPermitAndFeesNoPwi = new BreakdownByIdDoubleVal();
            // The homeowner and contractor totals are reset like every other breakdown, so neither
            // keeps a value from a previous pass.
            _homeownerTotal = new BreakdownByIdDoubleVal();
            _contractorTotal = new BreakdownByIdDoubleVal();
            // The depreciation fields come in three tiers: without taxes, with addons-on-tax
            // taxes, and plain. Each tier has recoverable, non-recoverable and total breakdowns
            // kept separately, so a total is never recomputed here from its parts.
            _recDeprecNoTaxes = new BreakdownByIdDoubleVal();
            _nonRecDeprecNoTaxes = new BreakdownByIdDoubleVal();
            _totalDeprecNoTaxes = new BreakdownByIdDoubleVal();
            _recDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _nonRecDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _totalDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _recoverableDeprec = new BreakdownByIdDoubleVal();
            _nonRecoverableDeprec = new BreakdownByIdDoubleVal();
            _totalDeprec = new BreakdownByIdDoubleVal();
            // The with-addons depreciation tier adds factored, removal and actual variants.
            // _ebrcbRecDepr and _sfSummaryRecDeprec are reset in the same block.
            _recoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _factoredRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _nonRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _factoredNonRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _removalDeprecWithAddons = new BreakdownByIdDoubleVal();
            _totalDeprecWithAddons = new BreakdownByIdDoubleVal();
            _totalFactoredDeprecWithAddons = new BreakdownByIdDoubleVal();
            _actualRecDeprecWithAddons = new BreakdownByIdDoubleVal();
            _ebrcbRecDepr = new BreakdownByIdDoubleVal();
            _sfSummaryRecDeprec = new BreakdownByIdDoubleVal();
            // Each _addons1 field here is a single-id breakdown. Most come as a Base/Amount pair,
            // and the four ByCovAndCat fields below it use two ids.
            _addons1Base = new BreakdownByIdDoubleVal();
            _addons1Amount = new BreakdownByIdDoubleVal();
            // The ByCovAndCat base and amount fields take two ids per entry, unlike the other
            // _addons1 fields. They have no _addons2 counterparts.
            _addons1BaseByCovAndCat = new BreakdownByTwoIDs();
            _addons1BaseTotalByCovAndCat = new BreakdownByTwoIDs();
            _addons1AmountByCovAndCat = new BreakdownByTwoIDs();
            _addons1AmountTotalByCovAndCat = new BreakdownByTwoIDs();
            _addons1BSCBase = new BreakdownByIdDoubleVal();
            _addons1BSCAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIAmount = new BreakdownByIdDoubleVal();
            _addons1NoPwiWithPlFeesAmount = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesNoPwiBase = new BreakdownByIdDoubleVal();
            _addons1WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _factoredAddons1WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            // The factored _addons2 permit-and-fees NoPwi amount is created within this _addons1
            // block. It still gets two-decimal rounding at the end of the method with the other
            // permit-and-fees amounts.
            _factoredAddons2WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _addons1NoPwiNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1PwiOnlyNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1NoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1WithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1WithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1RecoverableBase = new BreakdownByIdDoubleVal();
            _addons1RecoverableAmount = new BreakdownByIdDoubleVal();
            _addons1NonRecoverableBase = new BreakdownByIdDoubleVal();
            _addons1NonRecoverableAmount = new BreakdownByIdDoubleVal();
            _addons1WithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons1WithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1OnDeprecBase = new BreakdownByIdDoubleVal();
            _addons1OnDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons1PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PWIBase = new BreakdownByIdDoubleVal();
            _addons1PWIAmount = new BreakdownByIdDoubleVal();
            // The _addons2 fields mirror the single-id _addons1 set, each with its own Base/Amount
            // pair. Changing one addons family here does not change the other.
            _addons2Base = new BreakdownByIdDoubleVal();
            _addons2Amount = new BreakdownByIdDoubleVal();
            _addons2BSCBase = new BreakdownByIdDoubleVal();
            _addons2BSCAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIAmount = new BreakdownByIdDoubleVal();
            _addons2NoPwiWithPlFeesAmount = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesNoPwiBase = new BreakdownByIdDoubleVal();
            _addons2WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _addons2NoPwiNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2PwiOnlyNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2NoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons2WithDeprecBase = new BreakdownByIdDoubleVal();
            _addons2WithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithDeprecBase = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2RecoverableBase = new BreakdownByIdDoubleVal();
            _addons2RecoverableAmount = new BreakdownByIdDoubleVal();
            _addons2NonRecoverableBase = new BreakdownByIdDoubleVal();
            _addons2NonRecoverableAmount = new BreakdownByIdDoubleVal();
            _addons2WithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons2WithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithNonRecoverableDeprecBase = new BreakdownByIdDoubleVal();
            _addons2NoPWIWithNonRecoverableDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2OnDeprecBase = new BreakdownByIdDoubleVal();
            _addons2OnDeprecAmount = new BreakdownByIdDoubleVal();
            _addons2PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons2PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PWIBase = new BreakdownByIdDoubleVal();
            _addons2PWIAmount = new BreakdownByIdDoubleVal();
            // The RCV and ACV totals with permit fees and addons include factored NoPwi variants.
            // Each is reset to a separate empty breakdown.
            _rcvWithPFAndAddons = new BreakdownByIdDoubleVal();
            _rcvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _factoredRCVWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _acvNRWithPFAndAddons = new BreakdownByIdDoubleVal();
            _acvNRWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _acvWithPFAndAddons = new BreakdownByIdDoubleVal();
            _acvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _factoredACVWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            // The ACV family covers combinations of addons, BSC, taxes and PWI. Each combination
            // has its own breakdown rather than being filtered out of a shared one.
            _acvWithAddons = new BreakdownByIdDoubleVal();
            _acvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
            _acvWithAddonsNoBscNoPwi = new BreakdownByIdDoubleVal();
            _acvNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _acvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
            _acvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();
            _acvNoBSC = new BreakdownByIdDoubleVal();
            _acvSubtotal = new BreakdownByIdDoubleVal();
            _acvSubtotalNoPWI = new BreakdownByIdDoubleVal();
            _acv = new BreakdownByIdDoubleVal();
            _acvNoPWI = new BreakdownByIdDoubleVal();
            // The _coins fields come in ACV and RC forms, each with adjusted and PWI variants,
            // giving eight separate breakdowns.
            _coinsACV = new BreakdownByIdDoubleVal();
            _coinsACVAdj = new BreakdownByIdDoubleVal();
            _coinsRC = new BreakdownByIdDoubleVal();
            _coinsRCAdj = new BreakdownByIdDoubleVal();
            _coinsRCPWI = new BreakdownByIdDoubleVal();
            _coinsRCAdjPWI = new BreakdownByIdDoubleVal();
            _coinsACVPWI = new BreakdownByIdDoubleVal();
            _coinsACVAdjPWI = new BreakdownByIdDoubleVal();
            // The _amtOverLimits family splits ACV, RC and residual amounts into adjusted,
            // factored and PWI forms. _amtOverLimitsRCDiff and _amtOverLimitsFullRC are kept as
            // separate containers.
            _amtOverLimitsACV = new BreakdownByIdDoubleVal();
            _amtOverLimitsACVAdj = new BreakdownByIdDoubleVal();
            _factoredAmtOverLimitsACVAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsFullRC = new BreakdownByIdDoubleVal();
            _amtOverLimitsRC = new BreakdownByIdDoubleVal();
            _amtOverLimitsRCAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsRes = new BreakdownByIdDoubleVal();
            _amtOverLimitsResAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsResACVPWI = new BreakdownByIdDoubleVal();
            _amtOverLimitsResACVPWIAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsResRCPWI = new BreakdownByIdDoubleVal();
            _amtOverLimitsResRCPWIAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsRCDiff = new BreakdownByIdDoubleVal();
            // The deductible and _sr families share the same residual, RC-PWI and ACV-PWI split.
            // Their structure stays parallel, although only _deduct has a plain base field and an
            // absorbed field.
            _deduct = new BreakdownByIdDoubleVal();
            _deductAdjACV = new BreakdownByIdDoubleVal();
            _deductAdjRC = new BreakdownByIdDoubleVal();
            _deductFullResidual = new BreakdownByIdDoubleVal();
            _deductResidualRCPWI = new BreakdownByIdDoubleVal();
            _deductResidual = new BreakdownByIdDoubleVal();
            _deductResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _deductResidualACVPWI = new BreakdownByIdDoubleVal();
            _deductResidualACVPWIAdj = new BreakdownByIdDoubleVal();
            _deductAbsorbed = new BreakdownByIdDoubleVal();
            _srAdjACV = new BreakdownByIdDoubleVal();
            _srAdjRC = new BreakdownByIdDoubleVal();
            _srFullResidual = new BreakdownByIdDoubleVal();
            _srResidualRCPWI = new BreakdownByIdDoubleVal();
            _srResidual = new BreakdownByIdDoubleVal();
            _srResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _srResidualACVPWI = new BreakdownByIdDoubleVal();
            _srResidualACVPWIAdj = new BreakdownByIdDoubleVal();
            // Salvage for the insured and for the salvor is tracked in separate breakdowns.
            _salvageInsured = new BreakdownByIdDoubleVal();
            _salvageSalvor = new BreakdownByIdDoubleVal();
            _pwiTotalWithRecDeprTotal = new BreakdownByIdDoubleVal();
            _acvtNoSalv = new BreakdownByIdDoubleVal();
            _acvSettlement = new BreakdownByIdDoubleVal();
            _acvtSettlement = new BreakdownByIdDoubleVal();
            _acvNoPWIWithAddonsNoDedNoSR = new BreakdownByIdDoubleVal();
            _acvtNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _nacvpNoPWIWithAddons = new BreakdownByIdDoubleVal();
            // The factored total and the factor deduction are reset together with the net claim
            // fields that follow.
            _factoredTotal = new BreakdownByIdDoubleVal();
            _factorDeduction = new BreakdownByIdDoubleVal();
            _netClaimACV = new BreakdownByIdDoubleVal();
            _netClaimRC = new BreakdownByIdDoubleVal();
            _netClaimWithRecoverable = new BreakdownByIdDoubleVal();
            _netClaimWithRecoverableAndPWI = new BreakdownByIdDoubleVal();
            _actualPWIAvailable = new BreakdownByIdDoubleVal();
            _netClaimRCSOL = new BreakdownByIdDoubleVal();
            // The _addlAmt fields and the _tmaaaii and _taocii fields each come in a plain and a
            // Canadian form, held as separate breakdowns.
            _addlAmt = new BreakdownByIdDoubleVal();
            _addlAmtSubtotalNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _addlAmtSubtotalNoPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
            _tmaaaiiPWIWithAddons = new BreakdownByIdDoubleVal();
            _tmaaaiiPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
            _taociiPWINeg = new BreakdownByIdDoubleVal();
            _taociiPWINegCanadian = new BreakdownByIdDoubleVal();
            _taociiPWI = new BreakdownByIdDoubleVal();
            _taociiPWICanadian = new BreakdownByIdDoubleVal();
            // The contractor cost and payment totals are single-id breakdowns that start empty,
            // like the rest.
            _totalContractorCosts = new BreakdownByIdDoubleVal();
            _netContractorPayment = new BreakdownByIdDoubleVal();
            // The labor totals come in adjusted, unadjusted, units and _hmOw forms, each with a
            // PWI variant. All are reset here.
            _laborHoursTotal = new BreakdownByIdDoubleVal();
            _laborHoursTotalPwi = new BreakdownByIdDoubleVal();
            _unadjLaborHoursTotal = new BreakdownByIdDoubleVal();
            _unadjLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
            _laborUnitsTotal = new BreakdownByIdDoubleVal();
            _laborUnitsTotalPwi = new BreakdownByIdDoubleVal();
            _hmOwLaborHoursTotal = new BreakdownByIdDoubleVal();
            _hmOwLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
            // These three aggregates are replaced with fresh instances, like the breakdowns. Any
            // outside reference to the previous objects no longer tracks this instance.
            _tradeSummaryTotals = new TradeSummaryTotals(); 
            _catTotals = new CategoryReportTotals();
            _MideViaTotals = new MideViaTotals();

            // Set to null instead of a new instance. Code that reads _rtByCovBaseType after Empty
            // must handle null or build the value before using it.
            _rtByCovBaseType = null;

            // These scalar tallies are plain numbers rather than breakdown objects, so they are
            // set to 0 and not reallocated. Otherwise values from the previous pass would remain
            // in them.
            _restoredMatExtracted = 0;
            _restoredMatRestored = 0;
            _labNoFees = 0;
            _labNoFeesNoPwi = 0;
            _matNoFees = 0;
            _matNoFeesNoPwi = 0;
            _eqpNoFees = 0;
            _eqpNoFeesNoPwi = 0;
            _softCostsNoFees = 0;
            _softCostsNoFeesNoPwi = 0;

            // Rounding is set only after every field above has been replaced, because a new
            // instance would not carry a setting made on the old one. Only these nine
            // permit-and-fees totals are set to 2 places; all other breakdowns keep the default of
            // their class.
            _rcvWithPermitAndFees.RoundingPlacesForTotals = 2;
            _rcvWithPermitAndFeesNoPwi.RoundingPlacesForTotals = 2;
            _factoredRCVWithPermitAndFeesNoPwi.RoundingPlacesForTotals = 2;
            _addons1WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons1WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _factoredAddons1WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _factoredAddons2WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;

            // _rtOpAsPwi is reset in place rather than replaced, so the same instance persists
            // across calls to Empty. When the field is null, the null-conditional call does
            // nothing.
            _rtOpAsPwi?.Reset();
        }

        #endregion ---------------------------------- AccumulateTotals ----------------------------------
    }
}
