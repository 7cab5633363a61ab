using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        #region Getters

        /// <summary>
        /// Gets the sales tax nonmaterial base total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialBaseTotalByFilter(string filter)
        {
            // The filter is resolved by GetSalesTaxValueByFilter against this tax base breakdown.
            // The ByTax variant instead looks up the total for a single tax number.
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialBase);
        }
        /// <summary>
        /// Gets the sales tax non material on addons base total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialOnAddonsBaseTotalByFilter(string filter)
        {
            // Uses the same filter lookup as the nonmaterial base, but against the on-addons
            // breakdown. The two are kept apart so addon-driven tax bases can be reported
            // separately.
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialOnAddonsBase);
        }
        /// <summary>
        /// Gets the sales tax nonmaterial base total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialBaseTotalByTax(int taxNum)
        {
            // The tax number is matched as the right-hand id of the breakdown. Totals for every
            // left-hand id under that tax are added together.
            return _salesTaxNonMaterialBase.GetTotalByRightID(taxNum);
        }
        /// <summary>
        /// Gets the sales tax non material on addons base total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialOnAddonsBaseTotalByTax(int taxNum)
        {
            // Same right-id lookup as the nonmaterial base, but on the on-addons breakdown.
            return _salesTaxNonMaterialOnAddonsBase.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Gets the total sales tax nonmaterial base for the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax nonmaterial base total.
        /// </value>
        public double SalesTaxNonMaterialBaseTotal { get { return _salesTaxNonMaterialBase.Total; } }
        /// <summary>
        /// Gets the total sales tax nonmaterial on addons base for the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax nonmaterial base total.
        /// </value>
        public double SalesTaxNonMaterialOnAddonsBaseTotal { get { return _salesTaxNonMaterialOnAddonsBase.Total; } }

        /// <summary>
        /// Gets the sales tax base for contractor supplied total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxContSuppliedBaseTotalByFilter(string filter)
        {
            // Filter lookup over the contractor-supplied tax base breakdown.
            return GetSalesTaxValueByFilter(filter, _salesTaxContSuppliedBase);
        }
        /// <summary>
        /// Gets the sales tax base for contractor supplied material (division) total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatBaseTotalByFilter(string filter)
        {
            // Filter lookup over the contractor-supplied division material base. This is kept
            // apart from the general contractor-supplied base.
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatBase);
        }
        /// <summary>
        /// Gets the sales tax base for contractor supplied (division) material on addons total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatOnAddonsBaseTotalByFilter(string filter)
        {
            // Filter lookup over the on-addons part of the contractor-supplied division material
            // base.
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatOnAddonsBase);
        }
        /// <summary>
        /// Gets the sales tax base for contractor supplied total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxContSuppliedBaseTotalByTax(int taxNum)
        {
            // Right-id lookup: the tax number selects the column and all rows under it are summed.
            return _salesTaxContSuppliedBase.GetTotalByRightID(taxNum);
        }
        /// <summary>
        /// Gets the sales tax base for contractor supplied (division) material total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatBaseTotalByTax(int taxNum)
        {
            // Right-id lookup on the contractor-supplied division material breakdown.
            return _salesTaxCSDivMatBase.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Gets the sales tax base for contractor supplied (division) material on addons total for the given tax number.
        /// </summary>
        public double GetSalesTaxCSDivMatOnAddonsBaseTotalByTax(int taxNum)
        {
            // Right-id lookup on the contractor-supplied division material on-addons breakdown.
            return _salesTaxCSDivMatOnAddonsBase.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Gets the total sales  tax base for contractor supplied accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax contractor supplied base total.
        /// </value>
        public double SalesTaxContSuppliedBaseTotal { get { return _salesTaxContSuppliedBase.Total; } }
        /// <summary>
        /// Gets the total sales  tax base for contractor supplied (divison) material accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax contractor supplied (division) material total.
        /// </value>
        public double SalesTaxCSDivMatBaseTotal { get { return _salesTaxCSDivMatBase.Total; } }
        /// <summary>
        /// Gets the total sales tax base for contractor supplied (division) material on addons accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax contractor supplied (division) material on addons total.
        /// </value>
        public double SalesTaxCSDivMatOnAddonsBaseTotal { get { return _salesTaxCSDivMatOnAddonsBase.Total; } }

        /// <summary>
        /// Gets the sales tax non contractor supplied base total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxNonContSuppliedBaseTotalByFilter(string filter)
        {
            // Filter lookup over the non contractor supplied tax base breakdown.
            return GetSalesTaxValueByFilter(filter, _salesTaxNonContSuppliedBase);
        }
        /// <summary>
        /// Gets the sales tax non contractor supplied division material base total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatBaseTotalByFilter(string filter)
        {
            // Filter lookup over the non contractor supplied division material base.
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatBase);
        }
        /// <summary>
        /// Gets the sales tax non contractor supplied division material on addons base total for the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatOnAddonsBaseTotalByFilter(string filter)
        {
            // Filter lookup over the non contractor supplied division material on-addons base.
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatOnAddonsBase);
        }
        /// <summary>
        /// Gets the sales tax non contractor supplied base total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxNonContSuppliedBaseTotalByTax(int taxNum)
        {
            // Right-id lookup: totals every entry recorded under this tax number.
            return _salesTaxNonContSuppliedBase.GetTotalByRightID(taxNum);
        }
        /// <summary>
        /// Gets the sales tax non contractor supplied division material base total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatBaseTotalByTax(int taxNum)
        {
            // Right-id lookup on the non contractor supplied division material breakdown.
            return _salesTaxNCSDivMatBase.GetTotalByRightID(taxNum);
        }
        /// <summary>
        /// Gets the sales tax non contractor supplied division material on addons base total for the given tax number.
        /// </summary>
        /// <param name="taxNum">The tax number.</param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatOnAddonsBaseTotalByTax(int taxNum)
        {
            // Right-id lookup on the non contractor supplied division material on-addons
            // breakdown.
            return _salesTaxNCSDivMatOnAddonsBase.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Gets the total sales base for non contractor supplied accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax non  contractor supplied base total.
        /// </value>
        public double SalesTaxNonContSuppliedBaseTotal { get { return _salesTaxNonContSuppliedBase.Total; } }
        /// <summary>
        /// Gets the total sales base for non contractor supplied (division) material accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax non contractor supplied (division) material total.
        /// </value>
        public double SalesTaxNCSDivMatBaseTotal { get { return _salesTaxNCSDivMatBase.Total; } }
        /// <summary>
        /// Gets the total sales tax base for non contractor supplied (division) material on addons accumulated from the group of selected taxes.
        /// </summary>
        /// <value>
        /// The sales tax non contractor supplied (division) material on addons total.
        /// </value>
        public double SalesTaxNCSDivMatOnAddonsBaseTotal { get { return _salesTaxNCSDivMatOnAddonsBase.Total; } }

        /// <summary>
        /// Gets the item total with taxes.
        /// </summary>
        public double ItemTotalWithTaxes { get { return _itemTotalWithTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the replacement service item total with taxes.
        /// </summary>
        public double ItemTotalReplServWithTaxes { get { return _itemTotalReplServWithTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with no taxes, and no addons total.
        /// </summary>
        public double RCVNoTaxesNoAddonsTotal { get { return _rcvNoTaxesNoAddons.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with no taxes, and no addons, but no PWI total.
        /// </summary>
        public double RCVNoTaxesNoAddonsNoPwiTotal { get { return _rcvNoTaxesNoAddonsNoPwi.GetTotal(); } }

        /// <summary>
        /// Gets the factored amount of the RCV no taxes, no addons, no PWI total.
        /// </summary>
        public double RCVNoTaxesNoAddonsNoPwiFactoredTotal { get { return GetFactoredOrUnfactoredTotal(_rcvNoTaxesNoAddonsNoPwi, true); } }
        /// <summary>
        /// Gets the unfactored amount of the RCV no taxes, no addons, no PWI total.
        /// </summary>
        public double RCVNoTaxesNoAddonsNoPwiUnfactoredTotal { get { return GetFactoredOrUnfactoredTotal(_rcvNoTaxesNoAddonsNoPwi, false); } }

        /// <summary>
        /// Gets the RCV total.
        /// </summary>
        public double RCVTotal { get { return _rcv.GetTotal(); } }
        /// <summary>
        /// Gets the RCV total PWI.
        /// </summary>
        public double RCVTotalPWI { get { return _rcvPWI.GetTotal(); } }
        /// <summary>
        /// Gets the RCV total no PWI.
        /// </summary>
        public double RCVTotalNoPWI { get { return _rcvNoPWI.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with taxes and addons no permit and fees total.
        /// </summary>
        public double RCVWithTaxesAndAddonsNoPFTotal { get { return _rcvWithTaxesAndAddonsNoPF.GetTotal(); } }
        /// <summary>
        /// Gets the RCV replacement service total.
        /// </summary>
        public double RCVReplServTotal { get { return _rcvReplServ.GetTotal(); } }
        /// <summary>
        /// Gets the total replacement service RCV owed by insured.
        /// </summary>
        public double RCVReplServOwedByInsuredTotal { get { return (_isSF)? _rcvReplServOwedByInsuredSF.GetTotal():_rcvReplServOwedByInsured.GetTotal(); } }
        /// <summary>
        /// Gets the advance payments total.
        /// </summary>
        public double AdvancePaymentsTotal { get { return _advancePmts.GetTotal(); } }
        /// <summary>
        /// Gets the advance payments total adjusted by ACV.
        /// </summary>
        public double AdvancePaymentsAcvAdjustedTotal { get { return _advancePmtsAdjACV.GetTotal(); } }
        /// <summary>
        /// Gets the advance payments total adjusted by RC.
        /// </summary>
        public double AdvancePaymentsRcAdjustedTotal { get { return _advancePmtsAdjRC.GetTotal(); } }

        /// <summary>
        /// Gets the advance payments total adjusted.
        /// </summary>
        public double AdvancePaymentsAdjustedTotal { get { return GetTotalAmountBasedOnApplyTo(_advancePmtsAdjACV, _advancePmtsAdjRC); } }
        /// <summary>
        /// Gets the advance payments residual total.
        /// </summary>
        public double AdvancePaymentsResidualTotal { get { return _advancePmtsResidual.GetTotal(); } }
        /// <summary>
        /// Gets the advance payments residual PWI total.
        /// </summary>
        public double AdvancePaymentsResidualPWITotal { get { return GetTotalAmountBasedOnApplyTo(_advancePmtsResidualACVPWI, _advancePmtsResidualRCPWI); } }
        /// <summary>
        /// Gets the advance payments residual adjusted total.
        /// </summary>
        public double AdvancePaymentsResidualAdjustedTotal { get { return _advancePmtsResidualAdj.GetTotal(); } }
        /// <summary>
        /// Gets the advance payments residual PWI adjusted total.
        /// </summary>
        public double AdvancePaymentsResidualPWIAdjTotal { get { return GetTotalAmountBasedOnApplyTo(_advancePmtsResidualACVPWIAdj, _advancePmtsResidualRCPWIAdj); } }

        /// <summary>
        /// Gets the RCV with addons (pwi and other depreciations) and no bundled or special charges (bsc) amounts total.
        /// </summary>
        public double RCVWithAddonsNoBSCTotal { get { return _rcvWithAddonsNoBSC.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with addons, pwi and no bundled or special charges (bsc) amounts total.
        /// </summary>
        public double RCVWithAddonsNoBscPwiTotal { get { return _rcvWithAddonsNoBscPwi.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with addons (other depreciations), no pwi, and no bundled or special charges (bsc) amounts total.
        /// </summary>
        public double RCVWithAddonsNoBscNoPwiTotal { get { return (RCVWithAddonsNoBSCTotal - RCVWithAddonsNoBscPwiTotal); } }
        /// <summary>
        /// Gets the RCV with addons (pwi and bsc depreciations) and no permit and fees amounts total.
        /// </summary>
        public double RCVWithAddonsNoPWITotal { get { return _rcvWithAddonsNoPWI.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with addons and permits & fees only amounts (bsc and pwi deps) total.
        /// </summary>
        public double RCVWithAddonsAndPriceListFeesNoPwiTotal { get { return _rcvWithAddonsAndPlFeesNoPWI.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with addons  (other depreciations) (bsc depreciations) and permit & fees amounts total.
        /// </summary>
        public double RCVWithAddonsPWITotal { get { return _rcvWithAddonsPWI.GetTotal(); } }
        /// <summary>
        /// Gets the permit and fees amounts total.
        /// </summary>
        public double PermitAndFeesTotal { get { return _pmtFees.GetTotal(); } }
        /// <summary>
        /// Gets the permit and fees with addons and taxes amounts total.
        /// </summary>
        public double PermitAndFeesWithAddonsAndTaxesTotal { get { return _pmtFeesWithAddonsAndTax.GetTotal(); } }
        /// <summary>
        /// Gets the price list fees amounts total.
        /// </summary>
        public double PriceListFeesTotal { get { return _plFees.GetTotal(); } }
        /// <summary>
        /// Gets the price list fees with addons and taxes amounts total.
        /// </summary>
        public double PriceListFeesWithTaxAndAddonsTotal { get { return _plFeesWithTaxAndAddons.GetTotal(); } }
        /// <summary>
        /// Gets the additional charges amounts total.
        /// </summary>
        public double AdditionalChargesTotal { get { return SysMath.Round(SysMath.Round(PermitAndFeesTotal, 2) - SysMath.Round(PriceListFeesTotal, 2), 2); } }
        /// <summary>
        /// Gets the additional charges with taxes and addons amounts total.
        /// </summary>
        public double AdditionalChargesWithTaxAndAddonsTotal { get { return SysMath.Round(SysMath.Round(PermitAndFeesWithAddonsAndTaxesTotal, 2) - SysMath.Round(PriceListFeesWithTaxAndAddonsTotal, 2), 2); } }
        /// <summary>
        /// Gets the RCV with permit and fees total.
        /// </summary>
        public double RCVWithPermitAndFeesTotal { get { return _rcvWithPermitAndFees.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with permit and fees but no pwi total.
        /// </summary>
        public double RCVWithPermitAndFeesNoPwiTotal { get { return _rcvWithPermitAndFeesNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the factored RCV with permit and fees but no pwi total.
        /// </summary>
        public double FactoredRCVWithPermitAndFeesNoPwiTotal { get { return _factoredRCVWithPermitAndFeesNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the homeowner total.
        /// </summary>
        public double HomeownerTotal { get { return _homeownerTotal.GetTotal(); } }
        /// <summary>
        /// Gets the contractor total.
        /// </summary>
        public double ContractorTotal { get { return _contractorTotal.GetTotal(); } }
        /// <summary>
        /// Gets the recoverable depreciation no taxes total.
        /// </summary>
        public double RecDeprecNoTaxesTotal { get { return _recDeprecNoTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the non recoverable depreciation no taxes total.
        /// </summary>
        public double NonRecDeprecNoTaxesTotal { get { return _nonRecDeprecNoTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the total depreciation no taxes total.
        /// </summary>
        public double TotalDeprecNoTaxesTotal { get { return _totalDeprecNoTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the recoverable depreciation with addons on taxes total.
        /// </summary>
        public double RecDeprecWithAddonsOnTaxTaxesTotal { get { return _recDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the non recoverable depreciation with addons on taxes total.
        /// </summary>
        public double NonRecDeprecWithAddonsOnTaxTaxesTotal { get { return _nonRecDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the total depreciation with addons on taxes total.
        /// </summary>
        public double TotalDeprecWithAddonsOnTaxTaxesTotal { get { return _totalDeprecWithAddonsOnTaxTaxes.GetTotal(); } }
        /// <summary>
        /// Gets the recoverabledepreciatios total.
        /// </summary>
        public double RecoverableDeprecTotal { get { return _recoverableDeprec.GetTotal(); } }
        /// <summary>
        /// Gets the non recoverable depreciation total.
        /// </summary>
        public double NonRecovererableDeprecTotal { get { return _nonRecoverableDeprec.GetTotal(); } }
        /// <summary>
        /// Gets the total depreciation total.
        /// </summary>
        public double TotalDeprecTotal { get { return _totalDeprec.GetTotal(); } }
        /// <summary>
        /// Gets the recoverable depreciation with addons total.
        /// </summary>
        public double RecovererableDeprecWithAddonsTotal { get { return _rtManualAdj.GetRecDeprecWithAddons(-1); } }
        /// <summary>
        /// Gets the non recoverable depreciation with addons total.
        /// </summary>
        public double NonRecovererableDeprecWithAddonsTotal { get { return _rtManualAdj.GetNonRecDeprecWithAddons(-1); } }
        /// <summary>
        /// Gets the removal depreciation with addons total.
        /// </summary>
        public double RemovalDeprecWithAddonsTotal { get { return _removalDeprecWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the total depreciation with addons total.
        /// </summary>
        public double TotalDeprecWithAddonsTotal { get { return _totalDeprecWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the total factored depreciation with addons total.
        /// </summary>
        public double TotalFactoredDeprecWithAddonsTotal { get { return _totalFactoredDeprecWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the actual recoverable depreciation with addons total.
        /// </summary>
        public double ActualRecDeprecWithAddonsTotal { get { return _actualRecDeprecWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the EB and RCB coverages' depreciation (Handling Only).
        /// </summary>
        public double GetEBRCBDepreciation()
        {
            // Sums the depreciation coverage by coverage, over every key in the coverage list.
            // With no coverages the result is 0. Unlike the recoverable figure below, this is
            // recomputed on every call and is not read from an accumulator.
            double rtrn = 0.0;
            // Indexed access to Keys walks the coverages in the collection's key order.
            for (int i = 0; i < _covs.Count; i++)
            {
                // Each coverage key is passed as is. Any filtering of coverage types happens
                // inside GetEBRCBDepreciationByCov.
                rtrn += GetEBRCBDepreciationByCov(_covs.Keys[i]);
            }
            // Plain double sum with no rounding. Rounding happens in the caller, if at all.
            return rtrn;
        }
        /// <summary>
        /// Gets the EB and RCB coverages' depreciation recoverable (Handling Only).
        /// </summary>
        public double GetEBRCBRecDepreciation()
        {
            // The recoverable part comes from a single accumulator rather than the per-coverage
            // loop used above. The two figures are gathered in different ways, so one cannot be
            // assumed to be derived from the other.
            return _ebrcbRecDepr.GetTotal();
        }
        /// <summary>
        /// Gets the RCV Addons 1 Total.
        /// </summary>
        public double Addons1BaseTotal { get { return _addons1Base.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 Amount Total.
        /// </summary>
        public double Addons1AmountTotal { get { return _addons1Amount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 BSC Base Total.
        /// </summary>
        public double Addons1BSCBaseTotal { get { return _addons1BSCBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 BSC Amount Total.
        /// </summary>
        public double Addons1BSCAmountTotal { get { return _addons1BSCAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 Amount Without PWI but With Permits and Fees Total.
        /// </summary>
        public double Addons1NoPWIAmountTotal { get { return _addons1NoPwiWithPlFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With Permits and Fees Total
        /// </summary>
        public double Addons1WithPermitAndFeesBaseTotal { get { return _addons1WithPermitAndFeesBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With Permits and Fees Amount Total
        /// </summary>
        public double Addons1WithPermitAndFeesAmountTotal { get { return _addons1WithPermitAndFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With Permits and Fees with No PWI Total
        /// </summary>
        public double Addons1WithPermitAndFeesNoPwiBaseTotal { get { return _addons1WithPermitAndFeesNoPwiBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With Permits and Fees with No PWI Amount Total
        /// </summary>
        public double Addons1WithPermitAndFeesNoPwiAmountTotal { get { return _addons1WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary>
        /// Gets the factored RCV Addons 1 With Permits and Fees with No PWI Amount Total
        /// </summary>
        public double FactoredAddons1WithPermitAndFeesNoPwiAmountTotal { get { return _factoredAddons1WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary>
        /// Gets the factored RCV Addons 2 With Permits and Fees with No PWI Amount Total
        /// </summary>
        public double FactoredAddons2WithPermitAndFeesNoPwiAmountTotal { get { return _factoredAddons2WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With No PWI, No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons1NoPwiNoPermitAndFeesNoBscAmountTotal { get { return _addons1NoPwiNoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 With PWI Only, No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons1PwiOnlyNoPermitAndFeesNoBscAmountTotal { get { return _addons1PwiOnlyNoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons1NoPermitAndFeesNoBscAmountTotal { get { return _addons1NoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 1) Base Total
        /// </summary>
        public double Addons1WithDeprecBaseTotal { get { return _addons1WithDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 1) Amount Total
        /// </summary>
        public double Addons1WithDeprecAmountTotal { get { return _addons1WithDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 1) No PWI Base Total
        /// </summary>
        public double Addons1NoPWIWithDeprecBaseTotal { get { return _addons1NoPWIWithDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec No PWI (Addons 1) Amount Total
        /// </summary>
        public double Addons1NoPWIWithDeprecAmountTotal { get { return _addons1NoPWIWithDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Recoverable Addons 1 Base Total
        /// </summary>
        public double Addons1RecoverableBaseTotal { get { return _addons1RecoverableBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Recoverable Addons 1 Amount Total
        /// </summary>
        public double Addons1RecoverableAmountTotal { get { return _addons1RecoverableAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons 1 Base Total
        /// </summary>
        public double Addons1NonRecoverableBaseTotal { get { return _addons1NonRecoverableBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons 1 Amount Total
        /// </summary>
        public double Addons1NonRecoverableAmountTotal { get { return _addons1NonRecoverableAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV With Non Recoverable Addons On Deprec (Addons 1) Base Total
        /// </summary>
        public double Addons1WithNonRecoverableDeprecBaseTotal { get { return _addons1WithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV With Non Recoverable Addons On Deprec (Addons 1) Amount Total
        /// </summary>
        public double Addons1WithNonRecoverableDeprecAmountTotal { get { return _addons1WithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons No PWI (Addons 1) On Deprec Base Total
        /// </summary>
        public double Addons1NoPWIWithNonRecoverableDeprecBaseTotal { get { return _addons1NoPWIWithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons No PWI (Addons 1) On Deprec Amount Total
        /// </summary>
        public double Addons1NoPWIWithNonRecoverableDeprecAmountTotal { get { return _addons1NoPWIWithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 PWI Base Total
        /// </summary>
        public double Addons1PWIBaseTotal { get { return _addons1PWIBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 PWI Amount Total
        /// </summary>
        public double Addons1PWIAmountTotal { get { return _addons1PWIAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 On Deprec Base Total
        /// </summary>
        public double Addons1OnDeprecBaseTotal { get { return _addons1OnDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 On Deprec Amount Total
        /// </summary>
        public double Addons1OnDeprecAmountTotal { get { return _addons1OnDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 On Permits and Fees Base Total
        /// </summary>
        public double Addons1PermitAndFeesBaseTotal { get { return _addons1PermitAndFeesBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 1 On Permits and Fees Amount Total
        /// </summary>
        public double Addons1PermitAndFeesAmountTotal { get { return _addons1PermitAndFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 Total
        /// </summary>
        public double Addons2BaseTotal { get { return _addons2Base.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 Amount Total
        /// </summary>
        public double Addons2AmountTotal { get { return _addons2Amount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 BSC Base Total
        /// </summary>
        public double Addons2BSCBaseTotal { get { return _addons2BSCBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 BSC Amount Total
        /// </summary>
        public double Addons2BSCAmountTotal { get { return _addons2BSCAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 Amount Without PWI but With Permits and Fees Total
        /// </summary>
        public double Addons2NoPWIAmountTotal { get { return _addons2NoPwiWithPlFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With Permits and Fees Total
        /// </summary>
        public double Addons2WithPermitAndFeesBaseTotal { get { return _addons2WithPermitAndFeesBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With Permits and Fees Amount Total
        /// </summary>
        public double Addons2WithPermitAndFeesAmountTotal { get { return _addons2WithPermitAndFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With Permits and Fees with No PWI Total
        /// </summary>
        public double Addons2WithPermitAndFeesNoPwiBaseTotal { get { return _addons2WithPermitAndFeesNoPwiBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With Permits and Fees with No PWI Amount Total
        /// </summary>
        public double Addons2WithPermitAndFeesNoPwiAmountTotal { get { return _addons2WithPermitAndFeesNoPwiAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With No PWI, No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons2NoPwiNoPermitAndFeesNoBscAmountTotal { get { return _addons2NoPwiNoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 With PWI Only, No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons2PwiOnlyNoPermitAndFeesNoBscAmountTotal { get { return _addons2PwiOnlyNoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 No Permits and Fees and No BSC Total
        /// </summary>
        public double Addons2NoPermitAndFeesNoBscAmountTotal { get { return _addons2NoPfNoBscAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 2) Base Total
        /// </summary>
        public double Addons2WithDeprecBaseTotal { get { return _addons2WithDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 2) Amount Total
        /// </summary>
        public double Addons2WithDeprecAmountTotal { get { return _addons2WithDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec (Addons 2) No PWI Base Total
        /// </summary>
        public double Addons2NoPWIWithDeprecBaseTotal { get { return _addons2NoPWIWithDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons On Deprec No PWI (Addons 2) Amount Total
        /// </summary>
        public double Addons2NoPWIWithDeprecAmountTotal { get { return _addons2NoPWIWithDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Recoverable Addons 2 Base Total
        /// </summary>
        public double Addons2RecoverableBaseTotal { get { return _addons2RecoverableBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Recoverable Addons 2 Amount Total
        /// </summary>
        public double Addons2RecoverableAmountTotal { get { return _addons2RecoverableAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons 2 Base Total
        /// </summary>
        public double Addons2NonRecoverableBaseTotal { get { return _addons2NonRecoverableBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons 2 Amount Total
        /// </summary>
        public double Addons2NonRecoverableAmountTotal { get { return _addons2NonRecoverableAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV With Non Recoverable Addons On Deprec (Addons 2) Base Total
        /// </summary>
        public double Addons2WithNonRecoverableDeprecBaseTotal { get { return _addons2WithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV With Non Recoverable Addons On Deprec (Addons 2) Amount Total
        /// </summary>
        public double Addons2WithNonRecoverableDeprecAmountTotal { get { return _addons2WithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons No PWI (Addons 2) On Deprec Base Total
        /// </summary>
        public double Addons2NoPWIWithNonRecoverableDeprecBaseTotal { get { return _addons2NoPWIWithNonRecoverableDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Non Recoverable Addons No PWI (Addons 2) On Deprec Amount Total
        /// </summary>
        public double Addons2NoPWIWithNonRecoverableDeprecAmountTotal { get { return _addons2NoPWIWithNonRecoverableDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 PWI Base Total
        /// </summary>
        public double Addons2PWIBaseTotal { get { return _addons2PWIBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 PWI Amount Total
        /// </summary>
        public double Addons2PWIAmountTotal { get { return _addons2PWIAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 On Deprec Base Total
        /// </summary>
        public double Addons2OnDeprecBaseTotal { get { return _addons2OnDeprecBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 On Deprec Amount Total
        /// </summary>
        public double Addons2OnDeprecAmountTotal { get { return _addons2OnDeprecAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 On Permits and Fees Base Total
        /// </summary>
        public double Addons2PermitAndFeesBaseTotal { get { return _addons2PermitAndFeesBase.GetTotal(); } }
        /// <summary>
        /// Gets the RCV Addons 2 On Permits and Fees Amount Total
        /// </summary>
        public double Addons2PermitAndFeesAmountTotal { get { return _addons2PermitAndFeesAmount.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with Permits and Fees and Addons Total.
        /// </summary>
        public double RCVWithPFAndAddonsTotal { get { return _rcvWithPFAndAddons.GetTotal(); } }
        /// <summary>
        /// Gets the RCV with Permits and Fees and Addons but with no PWI Total.
        /// </summary>
        public double RCVWithPFAndAddonsNoPwiTotal { get { return _rtManualAdj.GetRCVWithPFAndAddonsNoPwi(-1); } }
        /// <summary>
        /// Gets the ACV Non-Recoverable with Permits and Fees and Addons Total.
        /// </summary>
        public double ACVNonRecWithPFAndAddonsTotal { get { return _acvNRWithPFAndAddons.GetTotal(); } }
        /// <summary>
        /// Gets the ACV Non-Recoverable with Permits and Fees and Addons Not PWI Total.
        /// </summary>
        public double ACVNonRecWithPFAndAddonsNoPwiTotal { get { return _acvNRWithPFAndAddonsNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Permits and Fees and Addons Total.
        /// </summary>
        public double ACVWithPFAndAddonsTotal { get { return _acvWithPFAndAddons.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Permits and Fees and Addons Not PWI Total.
        /// </summary>
        public double ACVWithPFAndAddonsNoPwiTotal { get { return _acvWithPFAndAddonsNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the factored ACV with Permits and Fees and Addons Not PWI Total.
        /// </summary>
        public double FactoredACVWithPFAndAddonsNoPwiTotal { get { return _factoredACVWithPFAndAddonsNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Addons Total.
        /// </summary>
        public double ACVWithAddonsTotal { get { return _acvWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Addons No BSC Total.
        /// </summary>
        public double ACVWithAddonsNoBSCTotal { get { return _acvWithAddonsNoBSC.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Addons No BSC (Special) No PWI Total.
        /// </summary>
        public double ACVWithAddonsNoBscNoPwiTotal { get { return _acvWithAddonsNoBscNoPwi.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with Addons but no PWI Total.
        /// </summary>
        public double ACVNoPWIWithAddonsTotal { get { return _acvNoPWIWithAddons.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with No Taxes and No Addons Total (Total Items Only)
        /// </summary>
        public double ACVNoTaxesNoAddonsTotal { get { return _acvNoTaxesNoAddons.GetTotal(); } }
        /// <summary>
        /// Gets the ACV with No Taxes and No Addons and no PWI Total (Total Items Only)
        /// </summary>
        public double ACVNoTaxesNoAddonsNoPwiTotal { get { return _acvNoTaxesNoAddonsNoPwi.GetTotal(); } }

        /// <summary>
        /// Splits a breakdown into its factored or unfactored coverage part. A null breakdown gives
        /// 0 for both parts. The two parts are built differently: the factored part asks the
        /// breakdown for a total over the factored coverage set, while the unfactored part adds up
        /// one coverage at a time. So an id that is in the breakdown but not among the report's
        /// coverages never counts toward the unfactored part.
        /// </summary>
        private double GetFactoredOrUnfactoredTotal(BreakdownByIdDoubleVal bd, bool factored)
        {
            // Starts at 0, so an empty coverage list or a null breakdown returns 0.
            double rtrn = 0.0;
            // With no breakdown, the method skips both branches and returns 0.
            if (null != bd)
            {
                if (factored)
                {
                    // The factored set is passed as the set of ids to total. The unfactored branch
                    // does not use this call.
                    rtrn = bd.GetTotal(_projAmts.FactoredCoverages);
                }
                else
                {
                    // The factored set is read once before the loop instead of once for each
                    // coverage.
                    var factored_ids = _projAmts.FactoredCoverages;
                    // The count is cached in C, so the loop assumes the coverage list does not
                    // change while it runs.
                    for (int i = 0, C = _covs.Count; i < C; i++)
                    {
                        // The ids come from the report's own coverage keys, not from the
                        // breakdown. A coverage with no amount in the breakdown adds whatever
                        // GetAmountByID returns for a missing id.
                        var id = _covs.Keys[i];
                        // Only coverages missing from the factored set are added. For example,
                        // with coverages 1, 2 and 3 and factored set {2}, the result is amount(1)
                        // + amount(3).
                        if (!factored_ids.Contains(id))
                            rtrn += bd.GetAmountByID(id);
                    }
                }
            }

            // The result is not rounded here. Callers that compare it with rounded totals must
            // round it themselves.
            return rtrn;
        }

        /// <summary>
        /// Gets the factored part of the ACV with No Taxes, No Addons and no PWI Total (Total Items Only)
        /// </summary>
        public double ACVNoTaxesNoAddonsNoPwiFactoredTotal { get { return GetFactoredOrUnfactoredTotal(_acvNoTaxesNoAddonsNoPwi, true); } }
        /// <summary>
        /// Gets the non-factored part of the ACV with No Taxes, No Addons and no PWI Total (Total Items Only)
        /// </summary>
        public double ACVNoTaxesNoAddonsNoPwiUnfactoredTotal { get { return GetFactoredOrUnfactoredTotal(_acvNoTaxesNoAddonsNoPwi, false); } }
        #endregion
    }
}
