/*
 * Reinitializes all running totals held by a ReportTotals instance. Empty first stores two counts:
 * the number of sales taxes in the estimate's parameters, and the addon count that the supplied
 * ActivityBreakdown reports for its summed RCV values. It then replaces each total field with a
 * newly constructed container, BreakdownByIdDoubleVal for most amounts and BreakdownByTwoIDs for
 * the sales tax figures and some addon breakdowns. It also builds new trade, category and MideVia
 * total objects, sets the by-coverage-base-type reference to null and zeroes the scalar sums.
 * Last, it sets two rounding places on ten of the new containers.
 */
using System;
using Jalterel.Core.Calculations.Accumulation;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Estimating;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {

        /// <summary>
        /// Initializes all total bt pricelist objects...
        /// </summary>
        internal void Empty( ActivityBreakdown totals )
        {
            // _numTaxes is the number of entries in the estimate's sales tax collection, so an
            // estimate listing three sales taxes gives 3 and one with none gives 0. A null link
            // anywhere in the _projAmts chain throws here, before any container has been replaced,
            // so the previous totals stay as they were.
            _numTaxes =
                _projAmts.EstData.Estimate.Prm.SalesTaxes.Items.Count;
            //Only adjusted RCV can really be accumulated...
            ActBDCalcSumValues summedEPD = new ActBDCalcSumValues();
            // The summed values are requested for the RCV value type only. The same object is
            // passed to GetSummedEPD on the next line, so the type has to be set before that call.
            summedEPD.vType = Calculations.ValueType.RCV;
            // _numAddonCat is read from the object that GetSummedEPD returns. A null totals
            // argument throws at this call after _numTaxes has already been updated but before any
            // total container is recreated, so the two counts and the containers can then
            // disagree.
            _numAddonCat =
                totals.GetSummedEPD( summedEPD ).AddonsCount;

            //Item prices...
            _itemTotal = new BreakdownByIdDoubleVal();
            // Each assignment drops the field's reference to its previous container and installs a
            // new one. Code that still holds an old container keeps its values, while this object
            // starts again from the new containers.
            _labMins = new BreakdownByIdDoubleVal();
            _itemTotalPWI = new BreakdownByIdDoubleVal();
            // The PWI and NoPWI variants each have their own container, so each one has to be
            // recreated here. Leaving either out would keep whatever it held from an earlier use
            // of this object.
            _itemTotalNoPWI = new BreakdownByIdDoubleVal();
            // _factoredItemTotalNoPWI is the only factored item price in this group. There is no
            // factored counterpart for the PWI or unsplit item totals.
            _factoredItemTotalNoPWI = new BreakdownByIdDoubleVal();
            _itemTotalWithAddonsOnTaxTaxesPwi = new BreakdownByIdDoubleVal();
            _itemTotalWithAddonsOnTaxTaxesNoPwi = new BreakdownByIdDoubleVal();
            _itemTotalReplServ = new BreakdownByIdDoubleVal();

            // Item totals with addons and with permit fees are recreated like the plain item
            // totals. None of these containers gets the rounding setting applied at the end of the
            // method.
            _itemTotalWithAddons = new BreakdownByIdDoubleVal();
            _itemTotalWithPermitFees = new BreakdownByIdDoubleVal();
            _itemTotalNoPwiWithPermitFees = new BreakdownByIdDoubleVal();
            _nonContSuppliedTotalWithTax = new BreakdownByIdDoubleVal();

            // The _bsc group has its own plain, PWI, addons-on-tax and addons-with-tax containers,
            // which are reset separately from the item totals.
            _bsc = new BreakdownByIdDoubleVal();
            _bscPWI = new BreakdownByIdDoubleVal();
            _bscWithAddonsOnTaxTax = new BreakdownByIdDoubleVal();
            _bscWithAddonsOnTaxTaxPwi = new BreakdownByIdDoubleVal();
            _bscWithAddonsAndTax = new BreakdownByIdDoubleVal();

            //Subtotals by cov type
            _subtotal = new BreakdownByIdDoubleVal();
            // Subtotals follow the same PWI, NoPWI and factored split as the item totals.
            // _factoredSubtotalNoPwi is the only factored subtotal reset here.
            _subtotalPWI = new BreakdownByIdDoubleVal();
            _subtotalNoPWI = new BreakdownByIdDoubleVal();
            _factoredSubtotalNoPwi = new BreakdownByIdDoubleVal();
            _subtotalWithAddons = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxesNoPWI = new BreakdownByIdDoubleVal();
            _subtotalWithAddonsOnTaxTaxesPWI = new BreakdownByIdDoubleVal();

            //Sales taxes by id...Amount
            _salesTaxLineItemAmount = new BreakdownByTwoIDs();
            // The sales tax amounts use the BreakdownByTwoIDs container type instead of
            // BreakdownByIdDoubleVal, which the item and subtotal amounts above use.
            _salesTaxItemReplServAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalPWIAmount = new BreakdownByTwoIDs();
            _salesTaxSubtotalNoPwiNoPfAmount = new BreakdownByTwoIDs();
            _salesTaxAmount = new BreakdownByTwoIDs();
            _salesTaxNoPwiAmount = new BreakdownByTwoIDs();
            // _factoredSalesTaxNoPwiAmount is the only factored sales tax amount. No factored
            // sales tax base is created further down.
            _factoredSalesTaxNoPwiAmount = new BreakdownByTwoIDs();
            _salesTaxPWIAmount = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoPf = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoAddlCharges = new BreakdownByTwoIDs();
            _salesTaxAmountNoPwiNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountPwiOnlyNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxAmountNoPfNoBsc = new BreakdownByTwoIDs();
            _salesTaxPfAmount = new BreakdownByTwoIDs();
            // The depreciation-related tax amounts start here. They have no matching base
            // containers in the block that follows.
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
            // Sales tax on addons is divided into plain, NoPWI, minus NR depreciation, ACV,
            // recoverable, non-recoverable and total depreciation forms, each in its own
            // container.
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

            //Sales taxes by id...Base
            _salesTaxLineItemBase = new BreakdownByTwoIDs();
            // There are fewer base containers than amount containers. The ItemReplServ,
            // NoPwiNoAddlCharges, NoPwiNoPfNoBsc, PwiOnlyNoPfNoBsc, NoPfNoBsc and
            // depreciation-related amounts have no base recreated alongside them.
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
            // This is the last base container. The base block mirrors the material,
            // contractor-supplied and non-contractor-supplied amount split, including their
            // OnAddons forms.
            _salesTaxNCSDivMatOnAddonsBase = new BreakdownByTwoIDs();
            
            //Item totals with taxes
            _itemTotalWithTaxes = new BreakdownByIdDoubleVal();
            // Replacement-service figures appear in three places: the item total, the item total
            // with taxes, and the RCV totals further down. Each of these is recreated separately.
            _itemTotalReplServWithTaxes = new BreakdownByIdDoubleVal();

            //Remove and replace, labor and material adjusted RC
            _rcvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
            // The no-taxes, no-addons RCV total has a NoPwi variant but no PWI-only one.
            _rcvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();

            //Total (including addons and all taxes), Category and Covtype..
            _rcv = new BreakdownByIdDoubleVal();
            // _rcv is reset together with its PWI and NoPWI variants and the with-taxes-and-addons
            // total that excludes PF.
            _rcvPWI = new BreakdownByIdDoubleVal();
            _rcvNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithTaxesAndAddonsNoPF = new BreakdownByIdDoubleVal();

            _rcvReplServ = new BreakdownByIdDoubleVal();
            // Both owed-by-insured replacement-service totals, including the SF one, are grouped
            // with _rcvReplServ.
            _rcvReplServOwedByInsured = new BreakdownByIdDoubleVal();
            _rcvReplServOwedByInsuredSF = new BreakdownByIdDoubleVal();

            // Advance payments have a plain amount, ACV- and RC-adjusted amounts, and residual
            // forms with RC PWI and ACV PWI variants. All nine containers are recreated.
            _advancePmts = new BreakdownByIdDoubleVal();
            _advancePmtsAdjACV = new BreakdownByIdDoubleVal();
            _advancePmtsAdjRC = new BreakdownByIdDoubleVal();
            _advancePmtsResidual = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWI = new BreakdownByIdDoubleVal();
            _advancePmtsResidualACVPWIAdj = new BreakdownByIdDoubleVal();

            _ptDeds = new BreakdownByIdDoubleVal();

            // The RCV-with-addons totals come in NoBSC, NoBscPwi, NoPWI, with-PL-fees NoPWI, and
            // PWI forms.
            _rcvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
            _rcvWithAddonsNoBscPwi = new BreakdownByIdDoubleVal();
            _rcvWithAddonsNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithAddonsAndPlFeesNoPWI = new BreakdownByIdDoubleVal();
            _rcvWithAddonsPWI = new BreakdownByIdDoubleVal();

            // Payment fees and PL fees are each kept both raw and with addons and tax. The three
            // with-permit-and-fees RCV totals that follow are among the containers given two
            // rounding places at the end of the method.
            _pmtFees = new BreakdownByIdDoubleVal();
            _factoredPmtFees = new BreakdownByIdDoubleVal();
            _pmtFeesWithAddonsAndTax = new BreakdownByIdDoubleVal();
            _plFees = new BreakdownByIdDoubleVal();
            _plFeesWithTaxAndAddons = new BreakdownByIdDoubleVal();
            _rcvWithPermitAndFees = new BreakdownByIdDoubleVal();
            _rcvWithPermitAndFeesNoPwi = new BreakdownByIdDoubleVal();
            _factoredRCVWithPermitAndFeesNoPwi = new BreakdownByIdDoubleVal();

            // The homeowner and contractor totals are recreated as a pair.
            _homeownerTotal = new BreakdownByIdDoubleVal();
            _contractorTotal = new BreakdownByIdDoubleVal();

            //Deprec and non-deprec totals w/o addons, no addons taxes, w/ addons taxes...
            _recDeprecNoTaxes = new BreakdownByIdDoubleVal();
            // Depreciation is reset in two layers. The first holds totals without taxes and with
            // addons-on-tax taxes; the second, below, holds the combined totals, including
            // factored and removal forms.
            _nonRecDeprecNoTaxes = new BreakdownByIdDoubleVal();
            _totalDeprecNoTaxes = new BreakdownByIdDoubleVal();
            _recDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _nonRecDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();
            _totalDeprecWithAddonsOnTaxTaxes = new BreakdownByIdDoubleVal();

            //Add up the above amounts
            _recoverableDeprec = new BreakdownByIdDoubleVal();
            _nonRecoverableDeprec = new BreakdownByIdDoubleVal();
            _totalDeprec = new BreakdownByIdDoubleVal();
            _recoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            // _factoredRecoverableDeprecWithAddons and _factoredNonRecoverableDeprecWithAddons are
            // placed right after their unfactored versions, and _totalFactoredDeprecWithAddons
            // comes after _totalDeprecWithAddons.
            _factoredRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _nonRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _factoredNonRecoverableDeprecWithAddons = new BreakdownByIdDoubleVal();
            _removalDeprecWithAddons = new BreakdownByIdDoubleVal();
            _totalDeprecWithAddons = new BreakdownByIdDoubleVal();
            _totalFactoredDeprecWithAddons = new BreakdownByIdDoubleVal();
            _actualRecDeprecWithAddons = new BreakdownByIdDoubleVal();
            _ebrcbRecDepr = new BreakdownByIdDoubleVal();
            _sfSummaryRecDeprec = new BreakdownByIdDoubleVal();

            //Addons.....
            _addons1Base = new BreakdownByIdDoubleVal();
            // There are two parallel addon sets, addons1 and addons2. Both use the same base and
            // amount cuts, including BSC, PWI, permit-and-fees and depreciation forms.
            _addons1Amount = new BreakdownByIdDoubleVal();
            // The four by-coverage-and-category addon breakdowns use BreakdownByTwoIDs and exist
            // only for addons1. The addons2 block has no counterpart to them.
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
            // The factored with-permit-and-fees NoPwi amounts for both addons1 and addons2 are
            // created in this block. The addons2 block below therefore has no factored member of
            // its own.
            _factoredAddons1WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _factoredAddons2WithPermitAndFeesNoPwiAmount = new BreakdownByIdDoubleVal();
            _addons1NoPwiNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1PwiOnlyNoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1NoPfNoBscAmount = new BreakdownByIdDoubleVal();
            _addons1WithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1WithDeprecAmount = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecBase = new BreakdownByIdDoubleVal();
            _addons1NoPWIWithDeprecAmount = new BreakdownByIdDoubleVal();
            // Recoverable and non-recoverable addon figures each come as a base and amount pair,
            // followed by with-non-recoverable-depreciation pairs in plain and NoPWI forms.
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

            // The permit-and-fees, PL-fees and PWI addon figures close the addons1 set. Only
            // PlFees has an amount without a matching base.
            _addons1PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons1PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons1PWIBase = new BreakdownByIdDoubleVal();
            _addons1PWIAmount = new BreakdownByIdDoubleVal();

            // The addons2 set matches the addons1 containers one for one, except for the
            // by-coverage-and-category breakdowns and the factored amounts noted above.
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

            // This block has the same permit-and-fees, PL-fees and PWI containers as its addons1
            // counterpart.
            _addons2PermitAndFeesBase = new BreakdownByIdDoubleVal();
            _addons2PermitAndFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PlFeesAmount = new BreakdownByIdDoubleVal();
            _addons2PWIBase = new BreakdownByIdDoubleVal();
            _addons2PWIAmount = new BreakdownByIdDoubleVal();

            // RCV with PF and addons is kept plain, NoPwi and factored NoPwi.
            _rcvWithPFAndAddons = new BreakdownByIdDoubleVal();
            _rcvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _factoredRCVWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();

            //Adjusted ACV by Coverage and Category with all taxes and holdbacks
            _acvNRWithPFAndAddons = new BreakdownByIdDoubleVal();
            // ACV with PF and addons has NR variants in plain and NoPwi forms, plus a factored
            // NoPwi total.
            _acvNRWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _acvWithPFAndAddons = new BreakdownByIdDoubleVal();
            _acvWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();
            _factoredACVWithPFAndAddonsNoPwi = new BreakdownByIdDoubleVal();

            // The ACV-with-addons totals have NoBSC and NoBscNoPwi forms. _acvNoPWIWithAddons is
            // the NoPWI counterpart of _acvWithAddons.
            _acvWithAddons = new BreakdownByIdDoubleVal();
            _acvWithAddonsNoBSC = new BreakdownByIdDoubleVal();
            _acvWithAddonsNoBscNoPwi = new BreakdownByIdDoubleVal();
            _acvNoPWIWithAddons = new BreakdownByIdDoubleVal();

            _acvNoTaxesNoAddons = new BreakdownByIdDoubleVal();
            _acvNoTaxesNoAddonsNoPwi = new BreakdownByIdDoubleVal();

            // _coins containers come in ACV and RC forms, each plain, adjusted, PWI and adjusted
            // PWI, giving eight in all.
            _acvNoBSC = new BreakdownByIdDoubleVal();
            _acvSubtotal = new BreakdownByIdDoubleVal();
            _acvSubtotalNoPWI = new BreakdownByIdDoubleVal();
            _acv = new BreakdownByIdDoubleVal();
            _acvNoPWI = new BreakdownByIdDoubleVal();
            _coinsACV = new BreakdownByIdDoubleVal();
            _coinsACVAdj = new BreakdownByIdDoubleVal();
            _coinsRC = new BreakdownByIdDoubleVal();
            _coinsRCAdj = new BreakdownByIdDoubleVal();
            _coinsRCPWI = new BreakdownByIdDoubleVal();
            _coinsRCAdjPWI = new BreakdownByIdDoubleVal();
            _coinsACVPWI = new BreakdownByIdDoubleVal();
            _coinsACVAdjPWI = new BreakdownByIdDoubleVal();

            // Amounts over limits are split into ACV, full RC, RC, residual and RC-difference
            // forms. The ACV, full RC, RC and RC-difference forms each have a factored twin.
            _amtOverLimitsACV = new BreakdownByIdDoubleVal();
            _factoredAmtOverLimitsAcv = new BreakdownByIdDoubleVal();
            _amtOverLimitsACVAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsFullRC = new BreakdownByIdDoubleVal();
            _factoredAmtOverLimitsFullRc = new BreakdownByIdDoubleVal();


            _amtOverLimitsRC = new BreakdownByIdDoubleVal();
            _factoredAmtOverLimitsRc = new BreakdownByIdDoubleVal();
            _amtOverLimitsRCAdj = new BreakdownByIdDoubleVal();
            // The residual amounts over limits each have plain, ACV PWI and RC PWI forms, and each
            // of these has an adjusted version.
            _amtOverLimitsRes = new BreakdownByIdDoubleVal();
            _amtOverLimitsResAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsResACVPWI = new BreakdownByIdDoubleVal();
            _amtOverLimitsResACVPWIAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsResRCPWI = new BreakdownByIdDoubleVal();
            _amtOverLimitsResRCPWIAdj = new BreakdownByIdDoubleVal();
            _amtOverLimitsRCDiff = new BreakdownByIdDoubleVal();
            _factoredAmtOverLimitsRcDiff = new BreakdownByIdDoubleVal();
            // The deductible containers follow a layout close to the advance payments: adjusted
            // ACV and RC amounts, a full residual, and residual forms with RC PWI and ACV PWI
            // variants.
            _deduct = new BreakdownByIdDoubleVal();
            _deductAdjACV = new BreakdownByIdDoubleVal();
            _deductAdjRC = new BreakdownByIdDoubleVal();
            _deductFullResidual = new BreakdownByIdDoubleVal();
            _deductResidualRCPWI = new BreakdownByIdDoubleVal();
            _deductResidual = new BreakdownByIdDoubleVal();
            _deductResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _deductResidualACVPWI = new BreakdownByIdDoubleVal();
            _deductResidualACVPWIAdj = new BreakdownByIdDoubleVal();

            // _deductAbsorbed has no adjusted or residual variants. The _sr set repeats the
            // deductible's adjusted and residual forms but has no plain total of its own.
            _deductAbsorbed = new BreakdownByIdDoubleVal();
            _srAdjACV = new BreakdownByIdDoubleVal();
            _srAdjRC = new BreakdownByIdDoubleVal();
            _srFullResidual = new BreakdownByIdDoubleVal();
            _srResidualRCPWI = new BreakdownByIdDoubleVal();
            _srResidual = new BreakdownByIdDoubleVal();
            _srResidualRCPWIAdj = new BreakdownByIdDoubleVal();
            _srResidualACVPWI = new BreakdownByIdDoubleVal();
            _srResidualACVPWIAdj = new BreakdownByIdDoubleVal();

            //Adjuster's gross and insurers net
            _salvageInsured = new BreakdownByIdDoubleVal();
            // Salvage is held in two containers, one for the insured and one for the salvor.
            _salvageSalvor = new BreakdownByIdDoubleVal();

            _pwiTotalWithRecDeprTotal = new BreakdownByIdDoubleVal();

            // The ACV settlement totals include a no-salvage form and two separate settlement
            // containers.
            _acvtNoSalv = new BreakdownByIdDoubleVal();
            _acvSettlement = new BreakdownByIdDoubleVal();
            _acvtSettlement = new BreakdownByIdDoubleVal();

            // Each ACV NoPWI total in this block has a factored twin, except
            // _acvWithFactoredInsurancePortion, which has none.
            _acvNoPWIWithAddonsNoDedNoSR = new BreakdownByIdDoubleVal();
            _factoredAcvNoPwiWithAddonsNoDedNoSr = new BreakdownByIdDoubleVal();
            _acvtNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _factoredAcvtNoPwiWithAddons = new BreakdownByIdDoubleVal();
            _acvWithFactoredInsurancePortion = new BreakdownByIdDoubleVal();
            _nacvpNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _factoredNacvpNoPwiWithAddons = new BreakdownByIdDoubleVal();

            // The factored total and the factor deduction are reset as a pair.
            _factoredTotal = new BreakdownByIdDoubleVal();
            _factorDeduction = new BreakdownByIdDoubleVal();

            //Claim net
            _netClaimACV = new BreakdownByIdDoubleVal();
            // There are several net claim totals: ACV, RC, RCSOL, with recoverable amounts, with
            // recoverable amounts and PWI, and factored forms. The actual PWI available is kept
            // between them.
            _netClaimRC = new BreakdownByIdDoubleVal();
            _netClaimWithRecoverable = new BreakdownByIdDoubleVal();
            _netClaimWithRecoverableAndPWI = new BreakdownByIdDoubleVal();
            _actualPWIAvailable = new BreakdownByIdDoubleVal();
            _netClaimRCSOL = new BreakdownByIdDoubleVal();
            _netClaimWithFactored = new BreakdownByIdDoubleVal();
            _netClaimWithFactoredAndRecoverableDepreciation = new BreakdownByIdDoubleVal();

            // Each additional-amount total after _addlAmt has a Canadian twin, and both members of
            // every pair are recreated. _addlAmt itself has no Canadian form.
            _addlAmt = new BreakdownByIdDoubleVal();
            _addlAmtSubtotalNoPWIWithAddons = new BreakdownByIdDoubleVal();
            _addlAmtSubtotalNoPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
            _tmaaaiiPWIWithAddons = new BreakdownByIdDoubleVal();
            _tmaaaiiPWIWithAddonsCanadian = new BreakdownByIdDoubleVal();
            _taociiPWINeg = new BreakdownByIdDoubleVal();
            _taociiPWINegCanadian = new BreakdownByIdDoubleVal();

            _taociiPWI = new BreakdownByIdDoubleVal();
            _taociiPWICanadian = new BreakdownByIdDoubleVal();

            // Contractor costs and net contractor payment are followed by labor hours and units,
            // each with a Pwi variant, including unadjusted hours.
            _totalContractorCosts = new BreakdownByIdDoubleVal();
            _netContractorPayment = new BreakdownByIdDoubleVal();
            _laborHoursTotal = new BreakdownByIdDoubleVal();
            _laborHoursTotalPwi = new BreakdownByIdDoubleVal();
            _unadjLaborHoursTotal = new BreakdownByIdDoubleVal();
            _unadjLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
            _laborUnitsTotal = new BreakdownByIdDoubleVal();
            _laborUnitsTotalPwi = new BreakdownByIdDoubleVal();
            _hmOwLaborHoursTotal = new BreakdownByIdDoubleVal();
            _hmOwLaborHoursTotalPwi = new BreakdownByIdDoubleVal();
            // _rcvWithPermitAndFeesNoPwiWithAllTaxTypes is created apart from the other fee
            // totals, but it also gets two rounding places at the end of the method.
            _rcvWithPermitAndFeesNoPwiWithAllTaxTypes = new BreakdownByIdDoubleVal();

            //Now for new calcs
            _tradeSummaryTotals = new TradeSummaryTotals();
            // The trade, category and MideVia totals are object types of their own rather than
            // breakdown containers, and each is replaced with a new instance.
            _catTotals = new CategoryReportTotals();

            _MideViaTotals = new MideViaTotals();

            // _rtByCovBaseType is set to null instead of to a new object. After Empty it holds no
            // instance until other code assigns one.
            _rtByCovBaseType = null;

            //Restored material extracted and restored
            _restoredMatExtracted = 0.0;
            // The restored-material figures are plain doubles, so they are reset by assigning 0.0
            // rather than by creating a new object.
            _restoredMatRestored = 0.0;

            // Labor/mat/eqp/softcosts totals no pfs
            _labNoFees = 0.0;
            // The eight labor, material, equipment and soft-cost sums without fees are also
            // doubles, each with a NoPwi variant, and each is set to 0.0.
            _labNoFeesNoPwi = 0.0;
            _matNoFees = 0.0;
            _matNoFeesNoPwi = 0.0;
            _eqpNoFees = 0.0;
            _eqpNoFeesNoPwi = 0.0;
            _softCostsNoFees = 0.0;
            _softCostsNoFeesNoPwi = 0.0;

            //Mark the total objects that need back-calculation to avoid rounding errors like .01 cents
            // difference in the total to what the client expects.
            _rcvWithPermitAndFees.RoundingPlacesForTotals = 2;
            // These assignments have to come after the containers are created. Settings made on
            // the previous containers do not carry over to the new objects.
            _rcvWithPermitAndFeesNoPwi.RoundingPlacesForTotals = 2;
            _factoredRCVWithPermitAndFeesNoPwi.RoundingPlacesForTotals = 2;
            // The addon containers given two places are the with-permit-and-fees amounts for both
            // sets, plain and NoPwi, and their factored NoPwi forms. None of the matching Base
            // containers gets this setting.
            _addons1WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesAmount.RoundingPlacesForTotals = 2;
            _addons1WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _factoredAddons1WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _addons2WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            _factoredAddons2WithPermitAndFeesNoPwiAmount.RoundingPlacesForTotals = 2;
            // This container is the last of the ten given two rounding places. The other nine are
            // the three with-permit-and-fees RCV totals and the six addon amounts above.
            _rcvWithPermitAndFeesNoPwiWithAllTaxTypes.RoundingPlacesForTotals = 2;
        }
    }
}
