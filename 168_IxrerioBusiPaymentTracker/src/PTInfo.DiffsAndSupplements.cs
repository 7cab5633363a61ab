/*
 * Reconciles a newly merged payment worksheet with the prior one. Per-BSC-code differences in
 * base, add-on and sales-tax amounts, held in _bscDifferences, are first taken from acts outside
 * _notNewItemActIDs and then from the acts holding the largest amounts. Leftover floating
 * differences in add-ons, sales tax and the two kinds of depreciation are each placed whole on one
 * act chosen from the new items. Old acts are matched to new ones by header name, with a retry
 * that omits it, to carry over supplement numbers, history and paid state; the paid acts found
 * there are kept out of the first BSC pass. Worksheets can also be compared position by position,
 * and the current supplement's ACV_RCDeferred payments can be voided or inspected.
 */
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using EDPayment = Ixrerio.Data.ProjDoc.PTPaymentDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.SystemDoc;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Busi.PaymentTracker
{
    public partial class PTInfo
    {
        #region Floating diffs
        //When new payment sheet data comes in we need to spread the changes across all the 
        //line items. The floating diffs track the changes so they can be applied after all the line items are examined.

        void SetLastDiffCovsFromNew()
        {
            // Returns at once when all four acts are already set, so acts picked before this call
            // are never replaced.
            if (_lastDiffAddons != null && _lastDiffSalesTax != null && _lastDiffRecDeprec != null && _lastDiffNonRecDeprec != null)
                return;
            // First pass: walk _newItems from the end so the act nearest the end wins. Only acts
            // that are not PWI count, and each still-empty slot takes an act whose amount in that
            // category is above zero.
            for (int i = _newItems.Count - 1; i >= 0; i--)
            {
                PTItemActDoc itemAct;
                _estData.Get(_newItems[i], out itemAct);

                if (!itemAct.IsPWI)
                {
                    if (_lastDiffAddons == null && SysMath.CompareDoubles(itemAct.Addons, 0) > 0)
                        _lastDiffAddons = itemAct;
                    if (_lastDiffSalesTax == null && SysMath.CompareDoubles(itemAct.SalesTax, 0) > 0)
                        _lastDiffSalesTax = itemAct;
                    if (_lastDiffRecDeprec == null && SysMath.CompareDoubles(itemAct.RecDepreciation, 0) > 0)
                        _lastDiffRecDeprec = itemAct;
                    if (_lastDiffNonRecDeprec == null && SysMath.CompareDoubles(itemAct.NonRecDepreciation, 0) > 0)
                        _lastDiffNonRecDeprec = itemAct;
                }
            }
            // Second pass, reached only if some slot is still empty: the same backward walk, but
            // any act with a nonzero ACV qualifies, PWI or not. Slots filled by the first pass are
            // kept.
            if (_lastDiffAddons != null && _lastDiffSalesTax != null && _lastDiffRecDeprec != null && _lastDiffNonRecDeprec != null)
                return;
            for (int i = _newItems.Count - 1; i >= 0; i--)
            {
                PTItemActDoc itemAct;
                _estData.Get(_newItems[i], out itemAct);
                if (SysMath.CompareDoubles(itemAct.ACV, 0) != 0)
                {
                    if (_lastDiffAddons == null && SysMath.CompareDoubles(itemAct.Addons, 0) > 0)
                        _lastDiffAddons = itemAct;
                    if (_lastDiffSalesTax == null && SysMath.CompareDoubles(itemAct.SalesTax, 0) > 0)
                        _lastDiffSalesTax = itemAct;
                    if (_lastDiffRecDeprec == null && SysMath.CompareDoubles(itemAct.RecDepreciation, 0) > 0)
                        _lastDiffRecDeprec = itemAct;
                    if (_lastDiffNonRecDeprec == null && SysMath.CompareDoubles(itemAct.NonRecDepreciation, 0) > 0)
                        _lastDiffNonRecDeprec = itemAct;
                }
            }
            // Last pass accepts any new act with a positive amount. A category with no positive
            // amount in any new act stays null, and ApplyFloatingDiffs then falls back to the
            // matching _lastSame field.
            if (_lastDiffAddons != null && _lastDiffSalesTax != null && _lastDiffRecDeprec != null && _lastDiffNonRecDeprec != null)
                return;
            for (int i = _newItems.Count - 1; i >= 0; i--)
            {
                PTItemActDoc itemAct;
                _estData.Get(_newItems[i], out itemAct);
                if (_lastDiffAddons == null && SysMath.CompareDoubles(itemAct.Addons, 0) > 0)
                    _lastDiffAddons = itemAct;
                if (_lastDiffSalesTax == null && SysMath.CompareDoubles(itemAct.SalesTax, 0) > 0)
                    _lastDiffSalesTax = itemAct;
                if (_lastDiffRecDeprec == null && SysMath.CompareDoubles(itemAct.RecDepreciation, 0) > 0)
                    _lastDiffRecDeprec = itemAct;
                if (_lastDiffNonRecDeprec == null && SysMath.CompareDoubles(itemAct.NonRecDepreciation, 0) > 0)
                    _lastDiffNonRecDeprec = itemAct;
            }
        }

        #endregion

        /// <summary>
        /// Walks _bscDifferences by index, pairing Keys[i] with Values[i], and skips entries for
        /// which ContainsNonZero is false.
        /// </summary>
        void ApplyBscDiffs()
        {
            var count = _bscDifferences.Count;
            for (int i = 0; i < count; i++)
            {
                var bscDiff = _bscDifferences.Values[i];
                if (bscDiff.ContainsNonZero())
                    ApplyBscDiff(_bscDifferences.Keys[i], bscDiff);
            }
        }

        /// <summary>
        /// Applies one BSC code's differences. A positive Base is first taken from new acts, and
        /// whatever remains goes to the acts with the largest amounts. A zero or negative Base goes
        /// straight to the largest-amount pass. Example: Base -30 against a largest act of 100
        /// passes the &gt;= test there at once and leaves that act at 130.
        /// </summary>
        void ApplyBscDiff(string bscCode, [NotNull] BscDiffs bscDiffs)
        {
            if (SysMath.CompareDoubles(bscDiffs.Base, 0) > 0)
            {
                ApplyBscDiffSubtractFromNew(bscCode, bscDiffs);
                // Skips the largest-amount pass when the new acts absorbed every difference.
                if (!bscDiffs.ContainsNonZero())
                    return;
            }
            ApplyBscDiffToLargest(bscCode, bscDiffs);
        }

        /// <summary>
        /// Walks headers, items and acts in worksheet order through nested GetFirst/GetNext loops,
        /// reducing each qualifying act in turn until bscDiffs is used up. Acts in
        /// _notNewItemActIDs, which TransferToNewIfPossible fills with acts already paid, are left
        /// alone here.
        /// </summary>
        void ApplyBscDiffSubtractFromNew(string bscCode, [NotNull] BscDiffs bscDiffs)
        {
            PTHeaderDoc wsHeader;
            if (PaymentTracker.Worksheet.GetFirst(out wsHeader))
            {
                do
                {
                    PTItemDoc itemDoc;
                    if (wsHeader.GetFirst(out itemDoc))
                    {
                        do
                        {
                            PTItemActDoc itemAct;
                            if (itemDoc.GetFirst(out itemAct))
                            {
                                do
                                {
                                    // Only acts of this BSC code that are not deleted, not direct
                                    // replacements and not marked as not new take part.
                                    if (!itemAct.Deleted && !itemAct.IsDirectReplacement && !_notNewItemActIDs.Contains(itemAct.ID) && itemAct.BSCCode == bscCode)
                                    {
                                        // Saved before the cut because the add-on and sales-tax
                                        // ratios below are taken against the base as it was before
                                        // this reduction.
                                        double oldBasePay = itemAct.BSCAmount;
                                        // Either this act covers the rest of Base, or it is
                                        // emptied and the remainder carries to the next act.
                                        // Example: Base 250 against an act of 200 leaves the act
                                        // at 0 and Base at 50.
                                        if (SysMath.CompareDoubles(itemAct.BSCAmount, bscDiffs.Base) >= 0)
                                        {
                                            itemAct.BSCAmount -= bscDiffs.Base;
                                            bscDiffs.Base = 0;
                                        }
                                        else
                                        {
                                            bscDiffs.Base -= itemAct.BSCAmount;
                                            itemAct.BSCAmount = 0;
                                        }
                                        if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, 0) != 0 && SysMath.CompareDoubles(oldBasePay, 0) != 0)
                                        {
                                            // The ratio is taken against the base before it was
                                            // reduced, so add-ons shrink in proportion. Example:
                                            // base 200, add-ons 20, base cut to 150 gives pct 0.1
                                            // and new add-ons 15.00, a diff of 5. If oldBasePay is
                                            // zero, no ratio exists and this act is skipped here.
                                            double pct = itemAct.AddonsOnBSC / oldBasePay;
                                            double newAddons = SysMath.Round(pct * itemAct.BSCAmount, 2);
                                            double addonsDiff = itemAct.AddonsOnBSC - newAddons;
                                            // When the act's proportional drop covers the
                                            // remaining add-on difference, only that remainder is
                                            // taken. Otherwise the act falls to its proportional
                                            // value and the gap stays in bscDiffs.Addons for later
                                            // acts.
                                            if (SysMath.CompareDoubles(addonsDiff, bscDiffs.Addons) >= 0)
                                            {
                                                itemAct.AddonsOnBSC -= bscDiffs.Addons;
                                                bscDiffs.Addons = 0;
                                            }
                                            else
                                            {
                                                itemAct.AddonsOnBSC = newAddons;
                                                bscDiffs.Addons -= addonsDiff;
                                            }
                                        }
                                        // Sales tax follows the add-on rule. Example: old base
                                        // 200, tax 16, base now 150 gives pct 0.08, new tax 12 and
                                        // a drop of 4. With bscDiffs.SalesTax at 3 the act goes to
                                        // 13 and the difference to 0. With 10 the act goes to 12
                                        // and 6 remains.
                                        if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, 0) != 0 && SysMath.CompareDoubles(oldBasePay, 0) != 0)
                                        {
                                            double pct = itemAct.SalesTaxOnBSC / oldBasePay;
                                            double newSalesTax = SysMath.Round(pct * itemAct.BSCAmount, 2);
                                            double salesTaxDiff = itemAct.SalesTaxOnBSC - newSalesTax;
                                            if (SysMath.CompareDoubles(salesTaxDiff, bscDiffs.SalesTax) >= 0)
                                            {
                                                itemAct.SalesTaxOnBSC -= bscDiffs.SalesTax;
                                                bscDiffs.SalesTax = 0;
                                            }
                                            else
                                            {
                                                itemAct.SalesTaxOnBSC = newSalesTax;
                                                bscDiffs.SalesTax -= salesTaxDiff;
                                            }
                                        }
                                        // Stamps each touched act with the current supplement,
                                        // then ends the whole walk once all three differences
                                        // reach zero.
                                        itemAct.SupplementNum = PaymentTracker.SupplementNum;
                                        if (!bscDiffs.ContainsNonZero())
                                            return;
                                    }
                                } while (itemDoc.GetNext(ref itemAct));
                            }
                        } while (wsHeader.GetNext(ref itemDoc));
                    }
                } while (PaymentTracker.Worksheet.GetNext(ref wsHeader));
            }
        }

        /// <summary>
        /// note act must be non-deleted, must be matched on BSC and cannot be a direct replacement.
        /// </summary>
        int FindItemActWithLargestBSC(string bscCode, bool addons, bool salesTax)
        {
            // Starting at double.MinValue lets any value be taken, even a negative one. The strict
            // > keeps the first act found when two amounts tie.
            double isActLargest = double.MinValue;
            int actID = -1;

            foreach (PTHeaderDoc wsHeader in PaymentTracker.Worksheet)
            {
                foreach (PTItemDoc item in wsHeader)
                {
                    foreach (PTItemActDoc itemAct in item)
                    {
                        // Unlike ApplyBscDiffSubtractFromNew, this search also includes acts in
                        // _notNewItemActIDs.
                        if (!itemAct.Deleted && !itemAct.IsDirectReplacement && itemAct.BSCCode == bscCode)
                        {
                            // The addons flag wins over salesTax. With both flags false, the base
                            // BSCAmount is compared.
                            if (addons)
                            {
                                if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, isActLargest) > 0)
                                {
                                    isActLargest = itemAct.AddonsOnBSC;
                                    actID = itemAct.ID;
                                }
                            }
                            else if (salesTax)
                            {
                                if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, isActLargest) > 0)
                                {
                                    isActLargest = itemAct.SalesTaxOnBSC;
                                    actID = itemAct.ID;
                                }
                            }
                            else
                            {
                                if (SysMath.CompareDoubles(itemAct.BSCAmount, isActLargest) > 0)
                                {
                                    isActLargest = itemAct.BSCAmount;
                                    actID = itemAct.ID;
                                }
                            }
                        }
                    }
                }
            }

            // Returns -1 when no act with this BSC code qualified.
            return actID;
        }

        /// <summary>
        /// Three independent loops handle Base, Addons and SalesTax in that order. Each loop keeps
        /// taking from whichever act currently holds the largest amount of its kind.
        /// </summary>
        void ApplyBscDiffToLargest(string bscCode, [NotNull] BscDiffs bscDiffs)
        {
            while (true)
            {
                // Each pass searches the whole worksheet again, because the previous pass changed
                // the amounts.
                int actIDLargestBasePay = FindItemActWithLargestBSC(bscCode, false, false);

                if (actIDLargestBasePay < 0)
                    break;

                PTItemActDoc itemAct;
                _estData.Get(actIDLargestBasePay, out itemAct);

                // Example: Base 250 with acts of 200 and 100. The 200 act is zeroed, leaving 50;
                // the next search picks the 100 act, which covers it and ends at 50.
                if (SysMath.CompareDoubles(itemAct.BSCAmount, bscDiffs.Base) >= 0)
                {
                    itemAct.BSCAmount -= bscDiffs.Base;
                    bscDiffs.Base = 0;
                    itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    break;
                }
                else
                {
                    // When the largest amount is zero, no act has anything left to give. The rest
                    // of Base stays in bscDiffs and the loop ends.
                    if (SysMath.CompareDoubles(itemAct.BSCAmount, 0) == 0)
                        break;
                    else
                    {
                        // Zeroing this act lets the next search move to the next largest one.
                        bscDiffs.Base -= itemAct.BSCAmount;
                        itemAct.BSCAmount = 0;
                        itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    }
                }
            }
            while (true)
            {
                // Add-ons are searched and reduced the same way, separately from how Base was
                // spread.
                int actIDLargestAddons = FindItemActWithLargestBSC(bscCode, true, false);

                if (actIDLargestAddons < 0)
                    break;

                PTItemActDoc itemAct;
                _estData.Get(actIDLargestAddons, out itemAct);

                if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, bscDiffs.Addons) >= 0)
                {
                    itemAct.AddonsOnBSC -= bscDiffs.Addons;
                    bscDiffs.Addons = 0;
                    itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    break;
                }
                else
                {
                    if (SysMath.CompareDoubles(itemAct.AddonsOnBSC, 0) == 0)
                        break;
                    else
                    {
                        bscDiffs.Addons -= itemAct.AddonsOnBSC;
                        itemAct.AddonsOnBSC = 0;
                        itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    }
                }
            }
            while (true)
            {
                // Sales tax uses the same largest-first loop. Any remainder that no act can absorb
                // is left in bscDiffs.
                int actIDLargestSalesTax = FindItemActWithLargestBSC(bscCode, false, true);

                if (actIDLargestSalesTax < 0)
                    break;

                PTItemActDoc itemAct;
                _estData.Get(actIDLargestSalesTax, out itemAct);

                if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, bscDiffs.SalesTax) >= 0)
                {
                    itemAct.SalesTaxOnBSC -= bscDiffs.SalesTax;
                    bscDiffs.SalesTax = 0;
                    itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    break;
                }
                else
                {
                    if (SysMath.CompareDoubles(itemAct.SalesTaxOnBSC, 0) == 0)
                        break;
                    else
                    {
                        bscDiffs.SalesTax -= itemAct.SalesTaxOnBSC;
                        itemAct.SalesTaxOnBSC = 0;
                        itemAct.SupplementNum = PaymentTracker.SupplementNum;
                    }
                }
            }
        }
        
        /// <summary>
        /// Places each nonzero floating difference whole on a single act, then re-checks deferral
        /// and stamps the supplement on each act used.
        /// </summary>
        void ApplyFloatingDiffs()
        {
            // Must run first so the _lastDiff acts are chosen from the new items before they are
            // used below.
            SetLastDiffCovsFromNew();

            //Collect the changed item acts first and adjust them afterwards.

            List<PTItemActDoc> actItems = new List<PTItemActDoc>();

            // Candidates are tried in this order: the last-diff act, if its add-ons are positive
            // and stay positive after the change; the last-same act under the same test; then the
            // last-diff act and the last-same act with no test. Example: with diff -30, a
            // last-diff act holding 20 would reach -10 and is skipped, while a last-same act
            // holding 50 reaches 20 and takes the change.
            if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0)
            {
                if (_lastDiffAddons != null && SysMath.CompareDoubles(_lastDiffAddons.Addons, 0) > 0 && SysMath.CompareDoubles(_lastDiffAddons.Addons + _floatingAddonsDiff, 0) > 0)
                {
                    // The test reads Addons, but the change goes into BaseAddons.
                    _lastDiffAddons.BaseAddons += _floatingAddonsDiff;
                    actItems.Add(_lastDiffAddons);
                    _floatingAddonsDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastSameAddons != null && SysMath.CompareDoubles(_lastSameAddons.Addons, 0) > 0 && SysMath.CompareDoubles(_lastSameAddons.Addons + _floatingAddonsDiff, 0) > 0)
                {
                    _lastSameAddons.BaseAddons += _floatingAddonsDiff;
                    actItems.Add(_lastSameAddons);
                    _floatingAddonsDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastDiffAddons != null)
                {
                    _lastDiffAddons.BaseAddons += _floatingAddonsDiff;
                    actItems.Add(_lastDiffAddons);
                    _floatingAddonsDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingAddonsDiff, 0) != 0 && _lastSameAddons != null)
                {
                    _lastSameAddons.BaseAddons += _floatingAddonsDiff;
                    actItems.Add(_lastSameAddons);
                    _floatingAddonsDiff = 0;
                }
            }
            // Sales tax uses the same four-step order, testing SalesTax and changing BaseSalesTax.
            if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0)
            {
                if (_lastDiffSalesTax != null && SysMath.CompareDoubles(_lastDiffSalesTax.SalesTax, 0) > 0 && SysMath.CompareDoubles(_lastDiffSalesTax.SalesTax + _floatingSalesTaxDiff, 0) > 0)
                {
                    _lastDiffSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
                    actItems.Add(_lastDiffSalesTax);
                    _floatingSalesTaxDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastSameSalesTax != null && SysMath.CompareDoubles(_lastSameSalesTax.SalesTax, 0) > 0 && SysMath.CompareDoubles(_lastSameSalesTax.SalesTax + _floatingSalesTaxDiff, 0) > 0)
                {
                    _lastSameSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
                    actItems.Add(_lastSameSalesTax);
                    _floatingSalesTaxDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastDiffSalesTax != null)
                {
                    _lastDiffSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
                    actItems.Add(_lastDiffSalesTax);
                    _floatingSalesTaxDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0) != 0 && _lastSameSalesTax != null)
                {
                    _lastSameSalesTax.BaseSalesTax += _floatingSalesTaxDiff;
                    actItems.Add(_lastSameSalesTax);
                    _floatingSalesTaxDiff = 0;
                }
            }
            // Recoverable depreciation uses the same order, testing and changing the same field.
            if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0)
            {
                if (_lastDiffRecDeprec != null && SysMath.CompareDoubles(_lastDiffRecDeprec.RecDepreciation, 0) > 0 && SysMath.CompareDoubles(_lastDiffRecDeprec.RecDepreciation + _floatingRecDeprecDiff, 0) > 0)
                {
                    _lastDiffRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
                    actItems.Add(_lastDiffRecDeprec);
                    _floatingRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastSameRecDeprec != null && SysMath.CompareDoubles(_lastSameRecDeprec.RecDepreciation, 0) > 0 && SysMath.CompareDoubles(_lastSameRecDeprec.RecDepreciation + _floatingRecDeprecDiff, 0) > 0)
                {
                    _lastSameRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
                    actItems.Add(_lastSameRecDeprec);
                    _floatingRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastDiffRecDeprec != null)
                {
                    _lastDiffRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
                    actItems.Add(_lastDiffRecDeprec);
                    _floatingRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0) != 0 && _lastSameRecDeprec != null)
                {
                    _lastSameRecDeprec.RecDepreciation += _floatingRecDeprecDiff;
                    actItems.Add(_lastSameRecDeprec);
                    _floatingRecDeprecDiff = 0;
                }
            }
            // Non-recoverable depreciation follows the same order. If every candidate is null, the
            // difference stays in its field.
            if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0)
            {
                if (_lastDiffNonRecDeprec != null && SysMath.CompareDoubles(_lastDiffNonRecDeprec.NonRecDepreciation, 0) > 0 && SysMath.CompareDoubles(_lastDiffNonRecDeprec.NonRecDepreciation + _floatingNonRecDeprecDiff, 0) > 0)
                {
                    _lastDiffNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
                    actItems.Add(_lastDiffNonRecDeprec);
                    _floatingNonRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastSameNonRecDeprec != null && SysMath.CompareDoubles(_lastSameNonRecDeprec.NonRecDepreciation, 0) > 0 && SysMath.CompareDoubles(_lastSameNonRecDeprec.NonRecDepreciation + _floatingNonRecDeprecDiff, 0) > 0)
                {
                    _lastSameNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
                    actItems.Add(_lastSameNonRecDeprec);
                    _floatingNonRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastDiffNonRecDeprec != null)
                {
                    _lastDiffNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
                    actItems.Add(_lastDiffNonRecDeprec);
                    _floatingNonRecDeprecDiff = 0;
                }
                if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0) != 0 && _lastSameNonRecDeprec != null)
                {
                    _lastSameNonRecDeprec.NonRecDepreciation += _floatingNonRecDeprecDiff;
                    actItems.Add(_lastSameNonRecDeprec);
                    _floatingNonRecDeprecDiff = 0;
                }
            }
            // An act chosen for more than one category appears in the list once per category, so
            // it is adjusted and stamped each time.
            int actItemsCount = actItems.Count;
            for (int i = 0; i < actItemsCount; i++)
            {
                //We need to adjust the deferred if the itemAct was not deferred before.
                AdjustDeferredIfNecessary(actItems[i], true);
                actItems[i].SupplementNum = PaymentTracker.SupplementNum;
            }
        }

        /// <summary>
        /// Walks each act of the old worksheet and passes its header name and its item's Cat and
        /// Sel to the overload below.
        /// </summary>
        void ResetSupplementNumbers([NotNull] PaymentTrackerDoc oldPT)
        {
            foreach (PTHeaderDoc header in oldPT.Worksheet)
            {
                foreach (PTItemDoc item in header)
                {
                    foreach (PTItemActDoc oldItemAct in item)
                    {
                        ResetSupplementNumbers(header.Name, item.Cat, item.Sel, oldItemAct);
                    }
                }
            }
        }

        void ResetSupplementNumbers(string headerName, string cat, string sel, [NotNull] PTItemActDoc oldItemAct)
        {
            PTItemActDoc newItemAct;
            // If neither search finds a matching new act, nothing changes.
            if (!FindItemAct(headerName, cat, sel, oldItemAct, out newItemAct))
            {
                //This can happen if the name is different (for example, windshield name changes), in this case we need to
                //remove the header name from the search and try again.
                if (!FindItemAct(null, cat, sel, oldItemAct, out newItemAct))
                    return;
            }
            // An act whose direct-replacement flag and all listed amounts match keeps its old
            // supplement number, so only acts whose values changed carry the new one.
            if (newItemAct.SupplementNum != oldItemAct.SupplementNum && newItemAct.IsDirectReplacement == oldItemAct.IsDirectReplacement && SysMath.CompareDoubles(oldItemAct.AdjustedTotal, newItemAct.AdjustedTotal) == 0 && SysMath.CompareDoubles(oldItemAct.BaseAmount, newItemAct.BaseAmount) == 0 && SysMath.CompareDoubles(oldItemAct.BSCAmount, newItemAct.BSCAmount) == 0 && SysMath.CompareDoubles(oldItemAct.Addons, newItemAct.Addons) == 0 && SysMath.CompareDoubles(oldItemAct.SalesTax, newItemAct.SalesTax) == 0 && SysMath.CompareDoubles(oldItemAct.SalvageInsured, newItemAct.SalvageInsured) == 0 && SysMath.CompareDoubles(oldItemAct.RecDepreciation, newItemAct.RecDepreciation) == 0 && SysMath.CompareDoubles(oldItemAct.NonRecDepreciation, newItemAct.NonRecDepreciation) == 0)
                newItemAct.SupplementNum = oldItemAct.SupplementNum;
        }

        /// <summary>
        /// Compares two worksheets position by position: the counts at each level; each item's
        /// Desc, CoverageID and SubCoverage; then each act's Compare result, Deleted and
        /// IsDirectReplacement. Two empty worksheets compare equal.
        /// </summary>
        static bool ComparePaymentTrackerWorksheets([NotNull] PaymentTrackerDoc oldPT, [NotNull] PaymentTrackerDoc newPT)
        {
            PTWorksheetDoc oldWorksheet = oldPT.Worksheet;
            PTWorksheetDoc newWorksheet = newPT.Worksheet;
            if (oldWorksheet.Count != newWorksheet.Count)
                return false;
            PTHeaderDoc oldHeader;
            PTHeaderDoc newHeader;
            if (oldWorksheet.GetFirst(out oldHeader))
            {
                if (newWorksheet.GetFirst(out newHeader))
                {
                    do
                    {
                        // Counts are checked before each walk so the paired GetNext calls end
                        // together. The && stops the new side from advancing once the old side is
                        // exhausted.
                        if (oldHeader.Count != newHeader.Count)
                            return false;
                        PTItemDoc oldItem;
                        PTItemDoc newItem;
                        if (oldHeader.GetFirst(out oldItem))
                        {
                            if (newHeader.GetFirst(out newItem))
                            {
                                do
                                {
                                    if (oldItem.Count != newItem.Count)
                                        return false;

                                    // Items are matched by description and coverage at the same
                                    // position, not by any ID.
                                    if (oldItem.Desc != newItem.Desc || oldItem.CoverageID != newItem.CoverageID || oldItem.SubCoverage != newItem.SubCoverage)
                                        return false;

                                    PTItemActDoc oldItemAct;
                                    PTItemActDoc newItemAct;
                                    if (oldItem.GetFirst(out oldItemAct))
                                    {
                                        if (newItem.GetFirst(out newItemAct))
                                        {
                                            do
                                            {
                                                if (!oldItemAct.Compare(newItemAct))
                                                    return false;
                                                if (oldItemAct.Deleted != newItemAct.Deleted)
                                                    return false;
                                                if (oldItemAct.IsDirectReplacement != newItemAct.IsDirectReplacement)
                                                    return false;
                                            } while (oldItem.GetNext(ref oldItemAct) && newItem.GetNext(ref newItemAct));
                                        }
                                    }

                                } while (oldHeader.GetNext(ref oldItem) && newHeader.GetNext(ref newItem));
                            }
                        }
                    } while (oldWorksheet.GetNext(ref oldHeader) && newWorksheet.GetNext(ref newHeader));
                }
            }
            return true;
        }

        /// <summary>
        /// Walks payments from newest to oldest, voiding each live ACV_RCDeferred payment of the
        /// current supplement. The first live ACV_RCDeferred payment from another supplement ends
        /// the walk. Voided payments and other payment types are passed over.
        /// </summary>
        void WipeACVPayments()
        {
            PTPaymentsDoc payDocs = _estData.PaymentTracker.Payments;
            EDPayment payDoc;
            int supplementNum = _estData.PaymentTracker.SupplementNum;
            if (payDocs.GetLast(out payDoc))
            {
                do
                {
                    if (!payDoc.Voided && payDoc.PaymentType == PTPaymentType.ACV_RCDeferred)
                    {
                        if (payDoc.SupplementNum != supplementNum)
                            return;
                        VoidPayment(payDoc);

                    }
                } while (payDocs.GetPrev(ref payDoc));
            }
        }
        /// <summary>
        /// Reports whether the current supplement's ACV_RCDeferred payments were only voided.
        /// Walking newest first, it stops at the first such payment from an older supplement.
        /// Example: with current supplement 3, payments of s2 (live) then s3 (voided) give true;
        /// adding a live s3 payment makes it false.
        /// </summary>
        public bool LastMergeWasCorrection()
        {
            PTPaymentsDoc payDocs = _estData.PaymentTracker.Payments;
            EDPayment payDoc;
            int supplementNum = _estData.PaymentTracker.SupplementNum;
            bool someVoided = false;
            bool newPayment = false;
            if (payDocs.GetLast(out payDoc))
            {
                do
                {
                    if (payDoc.PaymentType == PTPaymentType.ACV_RCDeferred)
                    {
                        if (payDoc.SupplementNum < supplementNum)
                            break;
                        if (payDoc.Voided)
                            someVoided = true;
                        else
                            newPayment = true;
                    }
                } while (payDocs.GetPrev(ref payDoc));
            }
            return (someVoided && !newPayment);
        }
        /// <summary>
        /// Tries every old act without stopping at a failure, so all possible matches are
        /// transferred. Returns false if any live act found no counterpart.
        /// </summary>
        bool TransferToNewUsingExactID([NotNull] PaymentTrackerDoc oldPT)
        {
            PTWorksheetDoc oldWorksheet = oldPT.Worksheet;
            bool itemActsIgnored = false;
            PTHeaderDoc oldHeader;
            if (oldWorksheet.GetFirst(out oldHeader))
            {
                do
                {
                    PTItemDoc oldItem;
                    if (oldHeader.GetFirst(out oldItem))
                    {
                        do
                        {
                            PTItemActDoc oldItemAct;
                            if (oldItem.GetFirst(out oldItemAct))
                            {
                                do
                                {
                                    if (!TransferToNewIfPossible(oldHeader.Name, oldItem, oldItemAct))
                                        itemActsIgnored = true;
                                } while (oldItem.GetNext(ref oldItemAct));
                            }
                        } while (oldHeader.GetNext(ref oldItem));
                    }
                } while (oldWorksheet.GetNext(ref oldHeader));
            }
            return !itemActsIgnored;
        }

        /// <summary>
        /// Acts already processed and deleted acts count as success with no work.
        /// </summary>
        bool TransferToNewIfPossible(string headerName, [NotNull] PTItemDoc oldItem, [NotNull] PTItemActDoc oldItemAct)
        {
            if (_processedActIDs.Contains(oldItemAct.ID))
                return true;
            if (oldItemAct.Deleted)
                return true;
            int oldItemRefID = oldItem.RefID;
            int oldItemRefLabMinID = oldItem.RefLabMinID;
            string oldCat = oldItem.Cat;
            string oldSel = oldItem.Sel;
            string oldItemAct_Act = oldItemAct.Act;
            PTItemActDoc newItemAct;
            // Looks up the new act by header name, RefID, RefLabMinID, Cat, Sel and Act, then
            // again without the header name. Fails only when both searches miss.
            if (!FindItemAct(headerName, oldItemRefID, oldItemRefLabMinID, oldCat, oldSel, oldItemAct_Act, out newItemAct) && !FindItemAct(null, oldItemRefID, oldItemRefLabMinID, oldCat, oldSel, oldItemAct_Act, out newItemAct))
                return false;

            newItemAct.AddedOnSupplement = oldItemAct.AddedOnSupplement;
            // The snapshot is built from the old act and its supplement number. It is added to the
            // new act's history below only when the amounts did not carry over.
            PTHistoryInstanceDoc historyItem = new PTHistoryInstanceDoc(oldItemAct, oldItemAct.SupplementNum);
            FillItemActInfoFromOld(newItemAct, oldItemAct);
            //This will determine if a proper supplement number transfer was made, we don't want to loose amounts on an edit
            if (CompareAndSetItemActAmounts(oldItemAct, newItemAct))
                newItemAct.SupplementNum = oldItemAct.SupplementNum;
            else
                newItemAct.History.Add(historyItem);
            // Recording the ID makes any later call for the same old act return true at once. Acts
            // marked as not new here are skipped by ApplyBscDiffSubtractFromNew.
            _processedActIDs.Add(oldItemAct.ID);
            //An item act that was already paid is not new.
            if (newItemAct.ACVPaid)
                _notNewItemActIDs.AddIfNotExists(newItemAct.ID);
            return true;
        }
    }
}
