/*
 * Exposes read-only totals for an estimate's grand total summary, mostly sales tax amounts and
 * taxable bases, by reading accumulator fields held elsewhere in this partial class. Almost every
 * member is a one-line pass-through. Item, subtotal and BSC figures call GetTotal on their
 * accumulator. Per-tax getters pass a tax number as the right-hand ID to GetTotalByRightID.
 * Per-filter getters go through GetSalesTaxValueByFilter, and the Total properties read the
 * breakdown's Total. A few members subtract one accumulator from another, GetMatTaxPercentTotal
 * reads the estimate's tax settings directly, and no member shown here assigns a field.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        #region sales tax associated with an estimate grand total summary

        /// <summary>
        /// Reads the PWI share of homeowner labor hours for one coverage directly from its per-ID
        /// accumulator. The no-PWI method below reuses this same accumulator as the subtrahend, so
        /// both always agree on what counts as PWI for a given covID.
        /// </summary>
        public double GetHomeOwnerLaborHoursTotalPwiByCov(int covID)
        {
            return _hmOwLaborHoursTotalPwi.GetAmountByID(covID);
        }

        public double GetHomeOwnerLaborHoursTotalNoPwiByCov(int covID)
        {
            // The no-PWI figure is not stored anywhere; it is derived as the coverage's total
            // homeowner labor hours minus its PWI hours, both looked up with the same covID. For
            // example, a total of 10 and PWI hours of 4 give 6.
            return _hmOwLaborHoursTotal.GetAmountByID(covID) - _hmOwLaborHoursTotalPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// Each expression-bodied property in this block calls GetTotal on its backing accumulator
        /// anew on every access, and no result is cached in this class. A caller that needs a
        /// stable snapshot while accumulators change must read the value once and keep it.
        /// </summary>
        public double ItemTotal => _itemTotal.GetTotal();
        public double LaborMinimumsTotal => _labMins.GetTotal();
        public double ItemTotalPWI => _itemTotalPWI.GetTotal();
        public double ItemTotalNoPWI => _itemTotalNoPWI.GetTotal();
        /// <summary>
        /// Reads a dedicated factored accumulator rather than applying a factor to ItemTotalNoPWI
        /// here, so any relation between the two values depends entirely on how their accumulators
        /// are filled.
        /// </summary>
        public double FactoredItemTotalNoPWI => _factoredItemTotalNoPWI.GetTotal();
        public double ItemTotalWithAddonsOnTaxTaxesPwi => _itemTotalWithAddonsOnTaxTaxesPwi.GetTotal();
        public double ItemTotalWithAddonsOnTaxTaxesNoPwi => _itemTotalWithAddonsOnTaxTaxesNoPwi.GetTotal();
        public double ItemTotalReplServ => _itemTotalReplServ.GetTotal();
        public double ItemTotalWithAddons => _itemTotalWithAddons.GetTotal();
        public double ItemTotalWithPermitsAndFees => _itemTotalWithPermitFees.GetTotal();
        public double ItemTotalNoPwiWithPermitsAndFees => _itemTotalNoPwiWithPermitFees.GetTotal();
        public double NonContSuppliedTotalWithTax => _nonContSuppliedTotalWithTax.GetTotal();
        /// <summary>
        /// BSCTotal and BSCPWITotal are the only BSC figures read straight from accumulators in
        /// this block. The no-PWI BSC values further down are derived from these same two fields by
        /// subtraction.
        /// </summary>
        public double BSCTotal => _bsc.GetTotal();
        public double BSCPWITotal => _bscPWI.GetTotal();

        /// <summary>
        /// Derived as the full BSC-with-addons-on-tax-tax total minus the PWI property declared on
        /// the next line. For example, 500 overall and 120 PWI give 380. The declaration order does
        /// not matter, because both are properties evaluated at access time.
        /// </summary>
        public double BscWithAddonsOnTaxTaxNoPwiTotal => _bscWithAddonsOnTaxTax.GetTotal() - BscWithAddonsOnTaxTaxPwiTotal;
        public double BscWithAddonsOnTaxTaxPwiTotal => _bscWithAddonsOnTaxTaxPwi.GetTotal();

        /// <summary>
        /// No separate no-PWI BSC accumulator is read here. The value is all BSC minus its PWI
        /// part, so 1,000 minus 250 gives 750.
        /// </summary>
        public double BSCNoPWITotal => _bsc.GetTotal() - _bscPWI.GetTotal();
        /// <summary>
        /// Same subtraction as BSCNoPWITotal, but each side goes through
        /// GetFactoredOrUnfactoredTotal with true, so both operands are taken on the same factored
        /// basis before subtracting. The next property repeats the computation with false for the
        /// unfactored basis. Changing the flag on only one side would mix the two bases in one
        /// difference.
        /// </summary>
        public double BSCNoPWIFactoredTotal => GetFactoredOrUnfactoredTotal(_bsc, true) - GetFactoredOrUnfactoredTotal(_bscPWI, true);
        public double BSCNoPWIUnfactoredTotal => GetFactoredOrUnfactoredTotal(_bsc, false) - GetFactoredOrUnfactoredTotal(_bscPWI, false);
        public double BSCWithAddonsAndTaxTotal => _bscWithAddonsAndTax.GetTotal();
        /// <summary>
        /// Unlike the BSC no-PWI value above, SubtotalNoPWITotal and its factored variant read
        /// their own accumulators instead of subtracting the PWI subtotal from the full subtotal.
        /// </summary>
        public double SubtotalTotal => _subtotal.GetTotal();
        public double SubtotalPWITotal => _subtotalPWI.GetTotal();
        public double SubtotalNoPWITotal => _subtotalNoPWI.GetTotal();
        public double FactoredSubtotalNoPWITotal => _factoredSubtotalNoPwi.GetTotal();
        public double SubtotalWithAddonsTotal => _subtotalWithAddons.GetTotal();
        public double SubtotalWithAddonsOnTaxTaxesTotal => _subtotalWithAddonsOnTaxTaxes.GetTotal();
        public double SubtotalWithAddonsOnTaxTaxesNoPWITotal => _subtotalWithAddonsOnTaxTaxesNoPWI.GetTotal();

        public double SubtotalWithAddonsOnTaxTaxesPWITotal =>
            _subtotalWithAddonsOnTaxTaxesPWI.GetTotal();

        /// <summary>
        /// Per-tax getters in this file pass the tax number as the right-hand ID of a two-ID
        /// breakdown and return the breakdown's total for that ID. The tax number is forwarded
        /// unchanged; what an unknown number yields is decided by GetTotalByRightID.
        /// </summary>
        public double GetSalesTaxLineItemAmountTotalByTax(int taxNum)
        {
            return _salesTaxLineItemAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Returns the combined rate of all material-only taxes on the estimate. It reads the
        /// configured tax list, not any accumulator, so the result follows the current settings
        /// even when the accumulators were filled from earlier ones.
        /// </summary>
        public double GetMatTaxPercentTotal()
        {
            // Walks the path to the tax settings on every call. A null link anywhere in this chain
            // throws NullReferenceException.
            ISalesTaxesDoc salesTaxes = _projAmts.EstData.Estimate.Prm.SalesTaxes;
            double matTaxPercentTotal = 0;
            // Only taxes for which IsMaterialOnlyTax is true contribute. Their Rate values are
            // added as stored, with no compounding. An empty list, or a list with no material-only
            // tax, returns 0. For example, material-only rates of 2.5 and 1.0 plus a non-material
            // rate of 4.0 give 3.5.
            foreach (var tax in salesTaxes.Items)
            {
                if (tax.IsMaterialOnlyTax())
                {
                    matTaxPercentTotal += tax.Rate;
                }
            }

            return matTaxPercentTotal;
        }

        public double GetSalesTaxItemReplServAmountTotalByTax(int taxNum)
        {
            return _salesTaxItemReplServAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalAmountTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalPWIAmountTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalPWIAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfAmountTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Each amount variant in this run, including the No-PWI, PWI, no-additional-charges, Pf
        /// and BSC-excluding ones, reads its own breakdown field. None is computed from another in
        /// this file, so, for instance, the full amount is not assembled here as no-PWI plus PWI.
        /// </summary>
        public double GetSalesTaxAmountTotalByTax(int taxNum)
        {
            return _salesTaxAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNoPwiAmountTotalByTax(int taxNum)
        {
            return _salesTaxNoPwiAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// The factored no-PWI tax amount has its own breakdown and is not derived by factoring the
        /// result of GetSalesTaxNoPwiAmountTotalByTax.
        /// </summary>
        public double GetFactoredSalesTaxNoPwiAmountTotalByTax(int taxNum)
        {
            return _factoredSalesTaxNoPwiAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPWIAmountTotalByTax(int taxNum)
        {
            return _salesTaxPWIAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAmountNoPwiNoAddlChargesTotalByTax(int taxNum)
        {
            return _salesTaxAmountNoPwiNoAddlCharges.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAmountNoPwiNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAmountNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPfAmountTotalByTax(int taxNum)
        {
            return _salesTaxPfAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// The WNonRecDepr amounts, overall and no-PWI, follow the same per-tax lookup pattern on
        /// their own breakdowns.
        /// </summary>
        public double GetSalesTaxWNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxWNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Each ByFilter getter hands its breakdown to GetSalesTaxValueByFilter. It is the filtered
        /// counterpart of the ByTax getter for the same field, and the filter string is passed
        /// through unchanged.
        /// </summary>
        public double GetSalesTaxLineItemAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxLineItemAmount);
        }

        public double GetSalesTaxItemReplServAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxItemReplServAmount);
        }

        public double GetSalesTaxSubtotalAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalAmount);
        }

        public double GetSalesTaxSubtotalPWIAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalPWIAmount);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalNoPwiNoPfAmount);
        }

        /// <summary>
        /// Uses the same _salesTaxAmount breakdown as GetSalesTaxAmountTotalByTax and
        /// SalesTaxAmountTotal, so all three views of that amount stay tied to one field.
        /// </summary>
        public double GetSalesTaxAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmount);
        }

        public double GetSalesTaxNoPwiAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPwiAmount);
        }

        public double GetSalesTaxPWIAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPWIAmount);
        }

        public double GetSalesTaxAmountNoPwiNoAddlChargesTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPwiNoAddlCharges);
        }

        public double GetSalesTaxAmountNoPwiNoPfNoBscTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPwiNoPfNoBsc);
        }

        public double GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountPwiOnlyNoPfNoBsc);
        }

        public double GetSalesTaxAmountNoPfNoBscTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPfNoBsc);
        }

        public double GetSalesTaxPfAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPfAmount);
        }

        public double GetSalesTaxWNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxWNonRecDeprAmount);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPWIWNonRecDeprAmount);
        }

        /// <summary>
        /// These grand totals read the breakdown's Total property rather than calling GetTotal as
        /// the item and subtotal figures above do. Each reads the same field that backs the ByTax
        /// and ByFilter getters of the same name.
        /// </summary>
        public double SalesTaxLineItemAmountTotal => _salesTaxLineItemAmount.Total;
        public double SalesTaxItemReplServAmountTotal => _salesTaxItemReplServAmount.Total;
        public double SalesTaxSubtotalAmountTotal => _salesTaxSubtotalAmount.Total;
        public double SalesTaxSubtotalPWIAmountTotal => _salesTaxSubtotalPWIAmount.Total;
        public double SalesTaxSubtotalNoPwiNoPfAmountTotal => _salesTaxSubtotalNoPwiNoPfAmount.Total;
        public double SalesTaxAmountTotal => _salesTaxAmount.Total;
        public double SalesTaxNoPwiAmountTotal => _salesTaxNoPwiAmount.Total;
        public double FactoredSalesTaxNoPwiAmountTotal => _factoredSalesTaxNoPwiAmount.Total;
        public double SalesTaxPWIAmountTotal => _salesTaxPWIAmount.Total;
        public double SalesTaxAmountNoPwiNoAddlChargesTotal => _salesTaxAmountNoPwiNoAddlCharges.Total;
        public double SalesTaxAmountNoPwiNoPfNoBscTotal => _salesTaxAmountNoPwiNoPfNoBsc.Total;
        public double SalesTaxAmountPwiOnlyNoPfNoBscTotal => _salesTaxAmountPwiOnlyNoPfNoBsc.Total;
        public double SalesTaxAmountNoPfNoBscTotal => _salesTaxAmountNoPfNoBsc.Total;
        public double SalesTaxPfAmountTotal => _salesTaxPfAmount.Total;
        public double SalesTaxWNonRecDeprAmountTotal => _salesTaxWNonRecDeprAmount.Total;
        public double SalesTaxNoPWIWNonRecDeprAmountTotal => _salesTaxNoPWIWNonRecDeprAmount.Total;

        /// <summary>
        /// Shared entry point for every ByFilter getter in this file. It fixes the coverage
        /// argument at -1 and delegates to GetSalesTaxValueByCovByFilter, so any change there
        /// changes every filtered total here at once. Because it is public and takes the breakdown
        /// as a parameter, callers can also pass a breakdown of their own.
        /// </summary>
        public double GetSalesTaxValueByFilter(string filter, BreakdownByTwoIDs values)
        {
            return GetSalesTaxValueByCovByFilter(filter, -1, values);
        }

        //Total Material Amount
        public double GetSalesTaxMaterialAmountTotalByFilter(string filter)
        {
            // Material amounts follow the same three-way pattern of ByFilter, ByTax and Total over
            // the single _salesTaxMaterialAmount breakdown.
            return GetSalesTaxValueByFilter(filter, _salesTaxMaterialAmount);
        }

        public double GetSalesTaxMaterialAmountTotalByTax(int taxNum)
        {
            return _salesTaxMaterialAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxMaterialAmountTotal => _salesTaxMaterialAmount.Total;

        public double GetSalesTaxNonMaterialAmountTotalByFilter(string filter)
        {
            // The non-material amount and the non-material-on-addons amount are separate
            // breakdowns. The on-addons figure is not derived from the plain one in this file.
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialAmount);
        }

        public double
            GetSalesTaxNonMaterialOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialOnAddonsAmount);
        }

        public double GetSalesTaxNonMaterialAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonMaterialAmountTotal => _salesTaxNonMaterialAmount.Total;

        public double SalesTaxNonMaterialOnAddonsAmountTotal =>
            _salesTaxNonMaterialOnAddonsAmount.Total;

        public double GetSalesTaxContSuppliedAmountTotalByFilter(string filter)
        {
            // The ContSupplied getters and the NonContSupplied getters further down read two
            // distinct breakdowns. No member here adds them together or checks one against the
            // other.
            return GetSalesTaxValueByFilter(filter, _salesTaxContSuppliedAmount);
        }

        public double GetSalesTaxContSuppliedAmountTotalByTax(int taxNum)
        {
            return _salesTaxContSuppliedAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxContSuppliedAmountTotal =>
            _salesTaxContSuppliedAmount.Total;

        public double GetSalesTaxCSDivMatAmountTotalByFilter(string filter)
        {
            // The CSDivMat amount and its on-addons variant each have their own breakdown,
            // mirroring the non-material pair above.
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatAmount);
        }

        public double
            GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxCSDivMatAmountTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxCSDivMatAmountTotal => _salesTaxCSDivMatAmount.Total;

        public double SalesTaxCSDivMatOnAddonsAmountTotal =>
            _salesTaxCSDivMatOnAddonsAmount.Total;

        public double GetSalesTaxNonContSuppliedAmountTotalByFilter(string filter)
        {
            // The NonContSupplied group mirrors the ContSupplied group, with plain and on-addons
            // NCSDivMat breakdowns as counterparts of the CSDivMat ones.
            return GetSalesTaxValueByFilter(filter, _salesTaxNonContSuppliedAmount);
        }

        public double GetSalesTaxNonContSuppliedAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonContSuppliedAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatAmount);
        }

        public double
            GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxNCSDivMatAmountTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonContSuppliedAmountTotal =>
            _salesTaxNonContSuppliedAmount.Total;

        public double SalesTaxNCSDivMatAmountTotal => _salesTaxNCSDivMatAmount.Total;

        public double SalesTaxNCSDivMatOnAddonsAmountTotal =>
            _salesTaxNCSDivMatOnAddonsAmount.Total;

        public double GetSalesTaxAddonsAmountTotalByTax(int taxNum)
        {
            // Addon tax amounts come in four separately accumulated forms: all addons, no-PWI
            // addons, addons minus NR depreciation, and ACV addons. Each has a ByTax getter, a
            // ByFilter getter and a Total property on the same field.
            return _salesTaxAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsAmountNoPWITotalByTax(int taxNum)
        {
            return _salesTaxAddonsAmountNoPWI.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountTotalByTax(int taxNum)
        {
            // Reads a stored breakdown rather than subtracting
            // GetSalesTaxAddonsNonRecDeprAmountTotalByTax from the addons amount.
            return _salesTaxAddonsMinusNRDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsACVAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsACVAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsAmount);
        }

        public double GetSalesTaxAddonsAmountNoPWITotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsAmountNoPWI);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsMinusNRDeprAmount);
        }

        public double GetSalesTaxAddonsACVAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsACVAmount);
        }

        public double SalesTaxAddonsAmountTotal => _salesTaxAddonsAmount.Total;
        public double SalesTaxAddonsAmountNoPWITotal => _salesTaxAddonsAmountNoPWI.Total;

        public double SalesTaxAddonsMinusNRDeprAmountTotal =>
            _salesTaxAddonsMinusNRDeprAmount.Total;

        public double SalesTaxAddonsACVAmountTotal => _salesTaxAddonsACVAmount.Total;

        public double GetSalesTaxAddonsRecDeprAmountTotalByTax(int taxNum)
        {
            // The recoverable, non-recoverable and combined depreciation amounts on addons are
            // three independent breakdowns. The combined figure is not computed here as the sum of
            // the other two.
            return _salesTaxAddonsRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnDeprAmountTotalByTax(int taxNum)
        {
            // Tax on depreciation is likewise split into overall, recoverable and non-recoverable
            // breakdowns, each read directly.
            return _salesTaxOnDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnNonRecDeprAmountTotalByTax(int taxNum)
        {
            // This getter, its ByFilter counterpart and SalesTaxOnNonRecDeprAmountTotal all read
            // _salesTaxOnNRecDeprAmount, whose field name shortens the word used in the method
            // names.
            return _salesTaxOnNRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsRecDeprAmount);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsNonRecDeprAmount);
        }

        public double GetSalesTaxAddonsDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsDeprAmount);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountTotalByFilter(string filter)
        {
            // Passes the on-addons-on-PWI breakdown, the same one
            // GetSalesTaxOnAddonsOnPWIAmountTotalByTax reads, to the shared filter lookup.
            return GetSalesTaxValueByFilter(filter, _salesTaxOnAddonsOnPWIAmount);
        }

        public double GetSalesTaxOnDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnDeprAmount);
        }

        public double GetSalesTaxOnRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnRecDeprAmount);
        }

        public double GetSalesTaxOnNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnNRecDeprAmount);
        }

        /// <summary>
        /// Depreciation and on-addons totals read Total on the same fields as the getters above,
        /// giving one unfiltered figure per breakdown.
        /// </summary>
        public double SalesTaxAddonsRecDeprAmountTotal => _salesTaxAddonsRecDeprAmount.Total;

        public double SalesTaxAddonsNonRecDeprAmountTotal =>
            _salesTaxAddonsNonRecDeprAmount.Total;

        public double SalesTaxAddonsDeprAmountTotal => _salesTaxAddonsDeprAmount.Total;

        public double SalesTaxOnAddonsOnPWIAmountTotal =>
            _salesTaxOnAddonsOnPWIAmount.Total;

        public double SalesTaxOnDeprAmountTotal => _salesTaxOnDeprAmount.Total;

        public double SalesTaxOnRecDeprAmountTotal => _salesTaxOnRecDeprAmount.Total;

        public double SalesTaxOnNonRecDeprAmountTotal => _salesTaxOnNRecDeprAmount.Total;

        /// <summary>
        /// Base getters repeat the naming scheme of the amount getters, but each reads a _…Base
        /// breakdown instead of an _…Amount one. A tax amount and its taxable base for the same
        /// variant, tax and filter can therefore be fetched side by side.
        /// </summary>
        public double GetSalesTaxLineItemBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxLineItemBase);
        }

        public double GetSalesTaxSubtotalBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalBase);
        }

        public double GetSalesTaxSubtotalPWIBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalPWIBase);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalNoPwiNoPfBase);
        }

        public double GetSalesTaxBaseTotalByFilter(string filter)
        {
            // The full base and its no-PWI, PWI, no-PWI-no-Pf and Pf variants are separate
            // breakdowns, just as their amount counterparts are.
            return GetSalesTaxValueByFilter(filter, _salesTaxBase);
        }

        public double GetSalesTaxNoPwiBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPwiBase);
        }

        public double GetSalesTaxPWIBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPWIBase);
        }

        public double GetSalesTaxBaseNoPwiNoPfTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxBaseNoPwiNoPf);
        }

        public double GetSalesTaxPfBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPfBase);
        }

        public double GetSalesTaxAddonsBaseTotalByFilter(string filter)
        {
            // Addon bases mirror the four addon amount forms, while the recoverable and
            // non-recoverable depreciation splits have no base counterparts here.
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsBase);
        }

        public double GetSalesTaxAddonsBaseNoPWITotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsBaseNoPWI);
        }

        public double GetSalesTaxAddonsMinusNRDeprBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsMinusNRDeprBase);
        }

        public double GetSalesTaxAddonsACVBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsACVBase);
        }


        /// <summary>
        /// Per-tax base lookups use the same right-hand-ID convention as the per-tax amount
        /// getters.
        /// </summary>
        public double GetSalesTaxLineItemBaseTotalByTax(int taxNum)
        {
            return _salesTaxLineItemBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalPWIBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalPWIBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxBaseTotalByTax(int taxNum)
        {
            return _salesTaxBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNoPwiBaseTotalByTax(int taxNum)
        {
            return _salesTaxNoPwiBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPWIBaseTotalByTax(int taxNum)
        {
            return _salesTaxPWIBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxBaseNoPwiNoPfTotalByTax(int taxNum)
        {
            return _salesTaxBaseNoPwiNoPf.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPfBaseTotalByTax(int taxNum)
        {
            return _salesTaxPfBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsBaseNoPWITotalByTax(int taxNum)
        {
            return _salesTaxAddonsBaseNoPWI.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsMinusNRDeprBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsACVBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsACVBase.GetTotalByRightID(taxNum);
        }


        /// <summary>
        /// Unfiltered base totals read Total on the same base breakdowns used by the ByFilter and
        /// ByTax base getters above.
        /// </summary>
        public double SalesTaxLineItemBaseTotal => _salesTaxLineItemBase.Total;
        public double SalesTaxSubtotalBaseTotal => _salesTaxSubtotalBase.Total;
        public double SalesTaxSubtotalPWIBaseTotal => _salesTaxSubtotalPWIBase.Total;

        public double SalesTaxSubtotalNoPwiNoPfBaseTotal => _salesTaxSubtotalNoPwiNoPfBase.Total;

        public double SalesTaxBaseTotal => _salesTaxBase.Total;
        public double SalesTaxNoPwiBaseTotal => _salesTaxNoPwiBase.Total;
        public double SalesTaxPWIBaseTotal => _salesTaxPWIBase.Total;

        public double SalesTaxBaseNoPwiNoPfTotal => _salesTaxBaseNoPwiNoPf.Total;

        public double SalesTaxPfBaseTotal => _salesTaxPfBase.Total;
        public double SalesTaxAddonsBaseTotal => _salesTaxAddonsBase.Total;
        public double SalesTaxAddonsBaseNoPWITotal => _salesTaxAddonsBaseNoPWI.Total;

        public double SalesTaxAddonsMinusNRDeprBaseTotal => _salesTaxAddonsMinusNRDeprBase.Total;
        public double SalesTaxAddonsACVBaseTotal => _salesTaxAddonsACVBase.Total;

        //Material
        public double GetSalesTaxMaterialBaseTotalByFilter(string filter)
        {
            // The material base closes the section with the same ByFilter, ByTax and Total trio
            // over one breakdown. It pairs with the material amount getters for the same tax or
            // filter.
            return GetSalesTaxValueByFilter(filter, _salesTaxMaterialBase);
        }

        public double GetSalesTaxMaterialBaseTotalByTax(int taxNum)
        {
            return _salesTaxMaterialBase.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Reads Total on _salesTaxMaterialBase, the field behind both material base getters.
        /// </summary>
        public double SalesTaxMaterialBaseTotal => _salesTaxMaterialBase.Total;
        #endregion

    }
}
