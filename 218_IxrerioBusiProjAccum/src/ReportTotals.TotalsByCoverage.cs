/*
 * Returns per-coverage report totals for ReportTotals by reading breakdown fields that the class
 * fills elsewhere; no method in this file writes to a field. Single-key totals (item, BSC,
 * subtotal) are looked up by coverage ID. Sales tax amounts and bases sit in two-key breakdowns
 * keyed by coverage and by tax position, and each comes in three forms: one cell by tax position
 * (ByTax), the whole coverage row (ByCov), or a filtered, two-place-rounded sum (ByFilter). The
 * filtered form walks the estimate's sales tax documents in order through
 * GetSalesTaxValueByCovByFilter, so the tax positions in the breakdowns must follow that same
 * document order. Two BSC getters derive a no-PWI figure by subtracting the PWI breakdown from a
 * combined one, and one of them also checks the set of factored coverages.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        #region Interface

        #region ItemTotal

        /// <summary>
        /// Returns the PWI item total for one coverage straight from its breakdown. Like every
        /// single-key getter in this region, it does no rounding or filtering, and the result for
        /// an unknown covID depends on GetAmountByID.
        /// </summary>
        public double GetItemTotalPWIByCov(int covID)
        {
            return _itemTotalPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// The no-PWI item total has its own breakdown and is not derived by subtraction, unlike
        /// the BSC no-PWI getters further down. The two item figures agree only as far as the code
        /// that fills both breakdowns keeps them in step.
        /// </summary>
        public double GetItemTotalNoPWIByCov(int covID)
        {
            return _itemTotalNoPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// The "with addons on tax taxes" item total comes in PWI and no-PWI forms, each held in a
        /// separate breakdown; neither is computed from the other here.
        /// </summary>
        public double GetItemTotalWithAddonsOnTaxTaxesPwiByCov(int covID)
        {
            return _itemTotalWithAddonsOnTaxTaxesPwi.GetAmountByID(covID);
        }

        public double GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(int covID)
        {
            return _itemTotalWithAddonsOnTaxTaxesNoPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// Replacement-service item total per coverage; its per-tax counterpart is
        /// _salesTaxItemReplServAmount in the sales tax region.
        /// </summary>
        public double GetItemTotalReplServByCov(int covID)
        {
            return _itemTotalReplServ.GetAmountByID(covID);
        }

        public double GetItemTotalWithAddonsByCov(int covID)
        {
            return _itemTotalWithAddons.GetAmountByID(covID);
        }

        /// <summary>
        /// Reads _itemTotalWithPermitFees. The method says "PermitsAndFees" where the field says
        /// "PermitFees", so search for both spellings when tracing this value.
        /// </summary>
        public double GetItemTotalWithPermitsAndFeesByCov(int covID)
        {
            return _itemTotalWithPermitFees.GetAmountByID(covID);
        }

        /// <summary>
        /// The no-PWI permits-and-fees total also has its own breakdown, so it is not the PWI
        /// version minus anything.
        /// </summary>
        public double GetItemTotalNoPwiWithPermitsAndFeesByCov(int covID)
        {
            return _itemTotalNoPwiWithPermitFees.GetAmountByID(covID);
        }

        #endregion ItemTotal

        #region Non Contents Supplied

        /// <summary>
        /// Takes only a coverage ID, so callers get one figure per coverage and cannot narrow it by
        /// tax position or filter as they can with the sales tax getters below.
        /// </summary>
        public double GetNonContSuppliedTotalWithTaxByCov(int covID)
        {
            return _nonContSuppliedTotalWithTax.GetAmountByID(covID);
        }

        #endregion Non Contents Supplied

        #region BSC

        /// <summary>
        /// Full BSC for a coverage. The no-PWI getters below subtract _bscPWI from this same
        /// breakdown, so a change to how _bsc is filled shifts them as well.
        /// </summary>
        public double GetBSCByCov(int covID)
        {
            return _bsc.GetAmountByID(covID);
        }

        /// <summary>
        /// The PWI portion on its own; it is the amount subtracted in GetBSCNoPWIByCov and
        /// GetBSCNoPWIFactoredOrUnfactoredByCov.
        /// </summary>
        public double GetBSCPWIByCov(int covID)
        {
            return _bscPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// Derives the no-PWI value instead of reading a stored one: the combined breakdown minus
        /// the PWI getter below. Example: combined 500.00 and PWI 120.00 for a coverage give
        /// 380.00. No rounding is applied, so floating-point residues can show in the difference.
        /// </summary>
        public double GetBscWithAddonsOnTaxTaxNoPwiByCov(int covID)
        {
            return _bscWithAddonsOnTaxTax.GetAmountByID(covID) - GetBscWithAddonsOnTaxTaxPwiByCov(covID);
        }

        /// <summary>
        /// Also supplies the amount subtracted in GetBscWithAddonsOnTaxTaxNoPwiByCov, so changing
        /// what this returns changes that no-PWI figure too.
        /// </summary>
        public double GetBscWithAddonsOnTaxTaxPwiByCov(int covID)
        {
            return _bscWithAddonsOnTaxTaxPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// BSC with addons and tax, from a single breakdown lookup; no PWI split of this value is
        /// offered.
        /// </summary>
        public double GetBSCWithAddonsAndTaxByCov(int covID)
        {
            return _bscWithAddonsAndTax.GetAmountByID(covID);
        }

        /// <summary>
        /// Example: _bsc holds 1,000.00 for coverage 4 and _bscPWI holds 250.00, giving 750.00. The
        /// same expression is repeated in the factored/unfactored variant, so the two must change
        /// together.
        /// </summary>
        public double GetBSCNoPWIByCov(int covID)
        {
            return _bsc.GetAmountByID(covID) - _bscPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// Splits the no-PWI BSC by whether the coverage is in _projAmts.FactoredCoverages. A
        /// coverage is either in the set or not, so exactly one of the calls with factored true and
        /// false returns the difference and the other returns 0.0, and the two calls together sum
        /// to GetBSCNoPWIByCov. Example: coverage 7 in the set with BSC 900 and PWI 100 gives 800
        /// for true and 0 for false.
        /// </summary>
        public double GetBSCNoPWIFactoredOrUnfactoredByCov(int covID, bool factored)
        {
            // if the coverage's factored state doesn't match the request, return 0
            if (_projAmts.FactoredCoverages.Contains(covID) != factored)
                return 0.0;

            // The same subtraction as GetBSCNoPWIByCov, reached only when the coverage's factored
            // state matches the flag.
            return _bsc.GetAmountByID(covID) - _bscPWI.GetAmountByID(covID);
        }

        #endregion BSC

        #region Subtotal
        // Subtotals are a pass-through, this clarifies value and names

        public double GetSubtotalByCov(int covID)
        {
            return _subtotal.GetAmountByID(covID);
        }

        public double GetSubtotalPWIByCov(int covID)
        {
            return _subtotalPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// Unlike GetBSCNoPWIByCov, the no-PWI subtotal has its own breakdown and is not the full
        /// subtotal minus the PWI one.
        /// </summary>
        public double GetSubtotalNoPWIByCov(int covID)
        {
            return _subtotalNoPWI.GetAmountByID(covID);
        }

        public double GetSubtotalWithAddonsByCov(int covID)
        {
            return _subtotalWithAddons.GetAmountByID(covID);
        }

        /// <summary>
        /// The addons-on-tax-taxes subtotal and its no-PWI and PWI versions are three separate
        /// breakdowns; the code does not derive any one of them from the others.
        /// </summary>
        public double GetSubtotalWithAddonsOnTaxTaxesByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxes.GetAmountByID(covID);
        }

        public double GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxesNoPWI.GetAmountByID(covID);
        }

        public double GetSubtotalWithAddonsOnTaxTaxesPWIByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxesPWI.GetAmountByID(covID);
        }

        #endregion Subtotal


        #region Sales Tax

        /// <summary>
        /// Sums one sales tax breakdown over the taxes whose operation type the filter selects. 'A'
        /// selects OPOnTax taxes, 'T' selects TaxOnOP and 'N' selects Neither, so "AT" takes the
        /// first two kinds. IndexOf(char) matches ordinally, so lower-case letters select nothing
        /// and other characters are ignored. A covID of -1 requests the tax total over all
        /// coverages instead of one coverage. Every ByFilter wrapper below routes through here.
        /// </summary>
        public double GetSalesTaxValueByCovByFilter(string filter, int covID, BreakdownByTwoIDs values)
        {
            // A null filter selects no tax, so the method returns 0.0 instead of failing on
            // IndexOf.
            if (filter == null)
                return 0.0;

            var salesTax = 0d;
            // The position of the current document in the container, which is also the tax key of
            // the breakdown; the first document is 0.
            var taxNum = 0;

            // The tax documents come from the estimate data held by _projAmts, and their iteration
            // order decides which taxNum each one gets.
            var container = _projAmts.EstData.SalesTaxes;

            SalesTaxDoc doc;
            // If GetFirst reports no document, the loop is skipped and the method returns 0.0.
            if (container.GetFirst(out doc))
            {
                do
                {
                    // Only the document's operation type is read here; no other property of the
                    // document affects which amounts are added.
                    var taxOp = doc.TaxOP;
                    // The three tests are alternatives, so a document counts once even when the
                    // filter repeats letters; for example, "AAT" still adds each OPOnTax tax once.
                    if ((taxOp == SalesTaxDoc.TaxOPType.OPOnTax && filter.IndexOf('A') > -1)
                        || (taxOp == SalesTaxDoc.TaxOPType.TaxOnOP && filter.IndexOf('T') > -1)
                        || (taxOp == SalesTaxDoc.TaxOPType.Neither && filter.IndexOf('N') > -1))
                    {
                        // With covID -1 the amount comes from GetTotalByRightID for this tax
                        // position, which is passed 2 as its second argument. Otherwise only the
                        // one coverage-and-tax cell is read and rounded on its own. Example: two
                        // matching taxes of 1.114 each sum to 1.11 + 1.11 = 2.22, where rounding
                        // only the sum would give 2.23.
                        if (covID == -1)
                            salesTax += values.GetTotalByRightID(taxNum, 2);
                        else
                        {
                            // tax has been rounded, so round this calc
                            salesTax += SysMath.Round(values.GetAmountByID(covID, taxNum), 2);
                        }
                    }

                    // Incremented for every document, matched or not, so taxNum stays equal to the
                    // document's position. Moving this inside the if would read later taxes from
                    // the wrong tax key.
                    taxNum++;
                }
                while (container.GetNext(ref doc));
            }

            // The sum is rounded to two places once more; in the -1 path this is the only rounding
            // the method itself applies.
            return SysMath.Round(salesTax, 2);
        }

        #region ItemTotal
        /// <summary>
        /// The ByFilter wrappers call GetSalesTaxValueByCovByFilter with filter, covID, breakdown,
        /// which is a different order from their own (covID, filter) parameters, so keep the order
        /// in mind when adding another wrapper. Each result is rounded to two places and accepts -1
        /// for all coverages.
        /// </summary>
        public double GetSalesTaxLineItemAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxLineItemAmount);
        }

        /// <summary>
        /// Replacement-service tax amounts, filtered the same way; _itemTotalReplServ above holds
        /// the matching single-key item total.
        /// </summary>
        public double GetSalesTaxItemReplServAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxItemReplServAmount);
        }
        #endregion

        // BSC
        public double GetSalesTaxSubtotalAmountByCovByFilter(int covID, string filter)
        {
            // This and the other ByFilter getters differ only in which two-key breakdown they pass
            // on. Each sales tax figure is exposed in three forms, ByFilter, ByTax and ByCov, that
            // read the same field.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalAmount);
        }

        public double GetSalesTaxSubtotalPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalPWIAmount);
        }

        /// <summary>
        /// NoPwiNoPf subtotal tax, from its own breakdown and not derived from the subtotal tax
        /// getters above.
        /// </summary>
        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalNoPwiNoPfAmount);
        }

        /// <summary>
        /// Tax amounts come in full, no-PWI and PWI forms. As with the subtotals, the no-PWI form
        /// has its own breakdown and is not the full amount minus PWI.
        /// </summary>
        public double GetSalesTaxAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmount);
        }

        public double GetSalesTaxNoPwiAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPwiAmount);
        }

        public double GetSalesTaxPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPWIAmount);
        }

        /// <summary>
        /// The NoAddlCharges variant is read from its own breakdown as well.
        /// </summary>
        public double GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPwiNoAddlCharges);
        }

        public double GetSalesTaxAmountNoPwiNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPwiNoPfNoBsc);
        }

        /// <summary>
        /// PwiOnlyNoPfNoBsc pairs with NoPwiNoPfNoBsc above; each is filtered and rounded
        /// separately.
        /// </summary>
        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountPwiOnlyNoPfNoBsc);
        }

        public double GetSalesTaxAmountNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPfNoBsc);
        }

        /// <summary>
        /// The Pf tax amount is held apart from the NoPf amounts such as _salesTaxAmountNoPfNoBsc;
        /// this code never adds them together.
        /// </summary>
        public double GetSalesTaxPfAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPfAmount);
        }

        /// <summary>
        /// The WNonRecDepr tax amounts come in full and no-PWI forms, each from its own breakdown.
        /// </summary>
        public double GetSalesTaxWNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxWNonRecDeprAmount);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPWIWNonRecDeprAmount);
        }

        // ItemTotal
        public double GetSalesTaxLineItemAmountByCovByTax(int covID, int taxNum)
        {
            // ByTax getters read one coverage-and-tax cell directly. taxNum is the zero-based
            // position of the tax document in the estimate's sales tax container, counted as in
            // GetSalesTaxValueByCovByFilter. No filter applies, no rounding is done, and -1 gets
            // no special handling here.
            return _salesTaxLineItemAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxItemReplServAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxItemReplServAmount.GetAmountByID(covID, taxNum);
        }

        // BSC
        public double GetSalesTaxSubtotalAmountByCovByTax(int covID, int taxNum)
        {
            // The same cell read for the BSC-area subtotal breakdown. Because the cells are
            // unrounded, adding several of them can differ by a cent from the filtered sum, which
            // rounds each tax first.
            return _salesTaxSubtotalAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxSubtotalPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalPWIAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNoPwiAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNoPwiAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPWIAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPwiNoAddlCharges.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAmountNoPwiNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAmountNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxPfAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPfAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxWNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxWNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        // ItemTotal

        public double GetSalesTaxLineItemAmountByCov(int covID)
        {
            // ByCov getters return GetTotalByLeftID for the coverage, the breakdown's total for
            // that coverage key with no tax filter. This code applies no two-place rounding here,
            // unlike the ByFilter form.
            return _salesTaxLineItemAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxItemReplServAmountByCov(int covID)
        {
            return _salesTaxItemReplServAmount.GetTotalByLeftID(covID);
        }

        // BSC

        public double GetSalesTaxSubtotalAmountByCov(int covID)
        {
            // For one breakdown the three forms relate like this: ByTax gives a single tax's cell,
            // ByFilter with all three filter letters rounds and sums the cells of every tax it
            // matches, and this ByCov form returns the breakdown's own total for the coverage.
            return _salesTaxSubtotalAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxSubtotalPWIAmountByCov(int covID)
        {
            return _salesTaxSubtotalPWIAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCov(int covID)
        {
            return _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAmountByCov(int covID)
        {
            return _salesTaxAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNoPwiAmountByCov(int covID)
        {
            return _salesTaxNoPwiAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxPWIAmountByCov(int covID)
        {
            return _salesTaxPWIAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAmountNoPwiNoAddlChargesByCov(int covID)
        {
            return _salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAmountNoPwiNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAmountNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountNoPfNoBsc.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxPfAmountByCov(int covID)
        {
            return _salesTaxPfAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxWNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxWNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        // material

        public double GetSalesTaxMaterialAmountByCovByFilter(int covID, string filter)
        {
            // Material and non-material tax amounts have separate breakdowns, each exposed in the
            // ByFilter, ByTax and ByCov forms.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxMaterialAmount);
        }

        public double GetSalesTaxMaterialAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxMaterialAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxMaterialAmountByCov(int covID)
        {
            return _salesTaxMaterialAmount.GetTotalByLeftID(covID);
        }

        // non material

        public double GetSalesTaxNonMaterialAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialAmount);
        }

        /// <summary>
        /// The OnAddons variant of non-material tax is a separate breakdown; no getter here adds it
        /// into _salesTaxNonMaterialAmount.
        /// </summary>
        public double GetSalesTaxNonMaterialOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialOnAddonsAmount);
        }

        public double GetSalesTaxNonMaterialAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonMaterialAmountByCov(int covID)
        {
            return _salesTaxNonMaterialAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNonMaterialOnAddonsAmountByCov(int covID)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetTotalByLeftID(covID);
        }

        // Contents supplied

        public double GetSalesTaxContSuppliedAmountByCovByFilter(int covID, string filter)
        {
            // Contents supplied tax, in the same three forms.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxContSuppliedAmount);
        }

        public double GetSalesTaxContSuppliedAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxContSuppliedAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxContSuppliedAmountByCov(int covID)
        {
            return _salesTaxContSuppliedAmount.GetTotalByLeftID(covID);
        }

        // Contents supplied divider material

        public double GetSalesTaxCSDivMatAmountByCovByFilter(int covID, string filter)
        {
            // CSDivMat and its OnAddons variant are paired the same way as the non-material
            // breakdowns.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatAmount);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxCSDivMatAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxCSDivMatAmountByCov(int covID)
        {
            return _salesTaxCSDivMatAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountByCov(int covID)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        }

        // non Contents supplied

        public double GetSalesTaxNonContSuppliedAmountByCovByFilter(int covID, string filter)
        {
            // The non contents supplied tax amount and its NCSDivMat variants mirror the contents
            // supplied group. Unlike _nonContSuppliedTotalWithTax above, they are split by tax
            // position.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonContSuppliedAmount);
        }

        // non Contents supplied divider material

        public double GetSalesTaxNCSDivMatAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatAmount);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxNonContSuppliedAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonContSuppliedAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNCSDivMatAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonContSuppliedAmountByCov(int covID)
        {
            return _salesTaxNonContSuppliedAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNCSDivMatAmountByCov(int covID)
        {
            return _salesTaxNCSDivMatAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountByCov(int covID)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        }

        // addons

        public double GetSalesTaxAddonsAmountByCovByFilter(int covID, string filter)
        {
            // Addon tax amounts come as full, no-PWI, MinusNRDepr and ACV, each its own breakdown.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsAmount);
        }

        public double GetSalesTaxAddonsAmountNoPWIByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsAmountNoPWI);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsMinusNRDeprAmount);
        }

        public double GetSalesTaxAddonsACVAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsACVAmount);
        }

        public double GetSalesTaxAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsAmountNoPWIByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsAmountNoPWI.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsACVAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsACVAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsAmountByCov(int covID)
        {
            return _salesTaxAddonsAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsAmountNoPWIByCov(int covID)
        {
            return _salesTaxAddonsAmountNoPWI.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsMinusNRDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsACVAmountByCov(int covID)
        {
            return _salesTaxAddonsACVAmount.GetTotalByLeftID(covID);
        }

        // Addons Sub values

        public double GetSalesTaxAddonsRecDeprAmountByCovByFilter(int covID, string filter)
        {
            // The addon sub values and the OnDepr, OnRecDepr and OnNonRecDepr taxes each have
            // their own breakdown. No getter here derives one from another; for example, Depr is
            // not computed as Rec plus NonRec.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsRecDeprAmount);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsNonRecDeprAmount);
        }

        public double GetSalesTaxAddonsDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsDeprAmount);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnAddonsOnPWIAmount);
        }

        public double GetSalesTaxOnDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnDeprAmount);
        }

        public double GetSalesTaxOnRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnRecDeprAmount);
        }

        public double GetSalesTaxOnNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            // Reads _salesTaxOnNRecDeprAmount; the field says NRec where the method says NonRec.
            // The ByTax and ByCov versions below read the same field.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnNRecDeprAmount);
        }

        public double GetSalesTaxAddonsRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxOnDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxOnRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxOnNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnNRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ByCov totals for the addon sub values, each the left-key total of its breakdown without
        /// rounding.
        /// </summary>
        public double GetSalesTaxAddonsRecDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCov(int covID)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnDeprAmountByCov(int covID)
        {
            return _salesTaxOnDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnRecDeprAmountByCov(int covID)
        {
            return _salesTaxOnRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxOnNRecDeprAmount.GetTotalByLeftID(covID);
        }

        #region BaseValues

        /// <summary>
        /// The base breakdowns are filtered the same way as the amounts, so a base and its tax for
        /// the same filter and coverage are both rounded to two places per tax before summing.
        /// </summary>
        public double GetSalesTaxLineItemBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxLineItemBase);
        }

        public double GetSalesTaxSubtotalBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalBase);
        }

        public double GetSalesTaxSubtotalPWIBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalPWIBase);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalNoPwiNoPfBase);
        }

        public double GetSalesTaxBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxBase);
        }

        public double GetSalesTaxNoPwiBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPwiBase);
        }

        public double GetSalesTaxPWIBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPWIBase);
        }

        public double GetSalesTaxBaseNoPwiNoPfByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxBaseNoPwiNoPf);
        }

        public double GetSalesTaxPfBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPfBase);
        }

        /// <summary>
        /// The addon bases (full, no-PWI, MinusNRDepr and ACV) mirror the addon amount breakdowns
        /// one for one.
        /// </summary>
        public double GetSalesTaxAddonsBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsBase);
        }

        public double GetSalesTaxAddonsBaseNoPWIByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsBaseNoPWI);
        }
        public double GetSalesTaxAddonsMinusNRDeprBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsMinusNRDeprBase);
        }

        public double GetSalesTaxAddonsACVBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsACVBase);
        }

        #region ItemTotal

        /// <summary>
        /// These ByTax base getters return one unrounded cell. For a base summed across taxes per
        /// coverage, use the ByFilter form, which rounds.
        /// </summary>
        public double GetSalesTaxLineItemBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxLineItemBase.GetAmountByID(covID, taxNum);
        }

        #endregion

        /// <summary>
        /// The subtotal-level bases in full, PWI and NoPwiNoPf forms each come from their own
        /// breakdown.
        /// </summary>
        public double GetSalesTaxSubtotalBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxSubtotalPWIBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalPWIBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNoPwiBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNoPwiBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxPWIBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPWIBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxBaseNoPwiNoPfByCovByTax(int covID, int taxNum)
        {
            return _salesTaxBaseNoPwiNoPf.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxPfBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPfBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsBase.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsBaseNoPWIByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsBaseNoPWI.GetAmountByID(covID, taxNum);
        }
        /// <summary>
        /// MinusNRDepr addon base for one coverage and tax position.
        /// </summary>
        public double GetSalesTaxAddonsMinusNRDeprBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprBase.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// Like the other ByTax base getters, passes covID and taxNum to GetAmountByID unchanged.
        /// </summary>
        public double GetSalesTaxAddonsACVBaseByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsACVBase.GetAmountByID(covID, taxNum);
        }

        #endregion BaseValues

        #endregion SalesTax

        #endregion Interface
    }
}
