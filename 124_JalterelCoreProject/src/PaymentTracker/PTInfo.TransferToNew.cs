/*
 * Moves payment-tracker state from an old worksheet's item actions onto the matching actions of
 * the new worksheet in _ws, and also voids and inspects ACV/RC-deferred payments. Old actions are
 * matched to new ones either by reference IDs (with a fallback through _optionalOldHeaderNames) or
 * by Cat/Sel and Act, choosing the closest adjusted total when several fit. For each match,
 * FillItemActInfoFromOld copies the carried state, then CompareAndSetItemActAmounts reconciles
 * amounts. _processedActIDs stops an old action from being transferred twice, and removing a new
 * action from _newItems stops it from being claimed twice. The _floating* differences run across
 * successive actions, so results depend on the order actions are visited.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
    using Jalterel.Core.Collections;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.ProjDoc;
    using Jalterel.Core.Calculations;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public partial class PTInfo
    {
        /// <summary>
        /// Voids the trailing run of unvoided ACV/RC-deferred payments that belong to the current
        /// supplement. It walks newest to oldest and stops at the first unvoided one from another
        /// supplement. Voided payments and other payment types are passed over and do not stop the
        /// walk.
        /// </summary>
        private void WipeACVPayments()
        {
            IPTPaymentsDoc payments = _estData.Estimate.PaymentTracker.Payments;
            int currentSupplementNum = _estData.Estimate.PaymentTracker.SupplementNum;
            foreach (IPTPaymentDoc payment in Enumerable.Reverse<IPTPaymentDoc>(payments.Items))
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    if (payment.SupplementNum != currentSupplementNum)
                    {
                        break;
                    }
                    VoidPayment(payment);
                }
            }
        }

        /// <summary>
        /// Reports whether every ACV/RC-deferred payment at or after the current supplement is
        /// voided. The newest-first walk stops at the first such payment from an earlier
        /// supplement, whether or not it is voided. With no qualifying payments both flags stay
        /// false and the result is false.
        /// </summary>
        public bool LastMergeWasCorrection()
        {
            IPTPaymentsDoc payments = _estData.Estimate.PaymentTracker.Payments;
            int currentSupplementNum = _estData.Estimate.PaymentTracker.SupplementNum;
            bool voided = false;
            bool notVoided = false;
            foreach (IPTPaymentDoc payment in Enumerable.Reverse<IPTPaymentDoc>(payments.Items))
            {
                if (payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    if (payment.SupplementNum < currentSupplementNum)
                    {
                        break;
                    }
                    if (payment.Voided)
                    {
                        voided = true;
                    }
                    else
                    {
                        notVoided = true;
                    }
                }
            }
            // Example: a voided and an unvoided payment, both on the current supplement, give true
            // && false, which is false.
            return voided && !notVoided;
        }

        /// <summary>
        /// Returns false if any action under any old header had no counterpart in the new
        /// worksheet.
        /// </summary>
        private bool TransferToNewUsingExactID(IPaymentTrackerDoc oldPT)
        {
            IPTWorksheetDoc oldWorksheet = oldPT.Worksheet;
            bool failedToFindExists = false;
            foreach (IPTHeaderDoc oldHeader in oldWorksheet.Items)
            {
                // The flag is passed by ref and only ever set to true, so one failure does not
                // stop the remaining headers from being transferred.
                TransferToNewUsingExactID(oldHeader, ref failedToFindExists);
            }
            return !failedToFindExists;
        }

        private void TransferToNewUsingExactID(IPTHeaderDoc oldHeader, ref bool failedToFindExists)
        {
            foreach (IPTItemDoc oldItem in oldHeader.Items)
            {
                foreach (IPTItemActDoc oldItemAct in oldItem.Items)
                {
                    if (!TransferToNewIfPossible(oldHeader.Name, oldItem, oldItemAct))
                    {
                        failedToFindExists = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the old action was transferred, or when there was nothing to do
        /// because it was already processed or is deleted. It returns false only when no new action
        /// matches, first under the same header name and then under any header.
        /// </summary>
        private bool TransferToNewIfPossible(string headerName, IPTItemDoc oldItem, IPTItemActDoc oldItemAct)
        {
            if (_processedActIDs.Contains(oldItemAct.ID) || oldItemAct.Deleted)
            {
                return true;
            }
            int refID = oldItem.RefID;
            int refLabMinId = oldItem.RefLabMinID;
            string cat = oldItem.Cat;
            string sel = oldItem.Sel;
            string act = oldItemAct.Act;
            int coverageID = oldItem.CoverageID;
            IPTItemActDoc newItemAct;
            if (!FindItemAct(headerName, refID, refLabMinId, cat, sel, act, coverageID, out newItemAct))
            {
                // A null header name matches every header and skips the renamed-header fallback
                // inside FindItemAct.
                if (!FindItemAct(null, refID, refLabMinId, cat, sel, act, coverageID, out newItemAct))
                {
                    return false;
                }
            }
            newItemAct.AddedOnSupplement = oldItemAct.AddedOnSupplement;
            // A history entry holding the old action's amounts is built here, but it is attached
            // only when the amounts differ.
            IPTHistoryInstanceDoc newHistory = newItemAct.History.CreateItem();
            oldItemAct.CopyToThisLevel((IPTItemActDoc)newHistory);
            newHistory.SingleLimitWarned = false;
            // The copied entry gets ID 0 and a cleared single-limit warning, and it keeps the old
            // action's supplement number.
            newHistory.ID = 0;
            newHistory.SupplementNum = oldItemAct.SupplementNum;
            FillItemActInfoFromOld(newItemAct, oldItemAct);
            // When the amounts match within the threshold, the new action takes the old supplement
            // number instead of getting a history entry.
            if (CompareAndSetItemActAmounts(oldItemAct, newItemAct))
            {
                newItemAct.SupplementNum = oldItemAct.SupplementNum;
            }
            else
            {
                newItemAct.History.Items.Add(newHistory);
            }
            _processedActIDs.Add(oldItemAct.ID);
            // Only ACV-paid actions are recorded as not new on this path. The item-key path
            // records every action it transfers.
            if (newItemAct.ACVPaid)
            {
                _notNewItemActIDs.AddIfNotExists(newItemAct.ID);
            }
            return true;
        }

        /// <summary>
        /// Copies the per-supplement snapshot values, payment flags, ARC data and any
        /// deferred-amount override from the old action. It also repoints ACV payment references
        /// from the old action's ID to the new one.
        /// </summary>
        private void FillItemActInfoFromOld(IPTItemActDoc newItemAct, IPTItemActDoc oldItemAct)
        {
            newItemAct.OldItemActID = oldItemAct.ID;
            newItemAct.ACVAtLastSupplement = oldItemAct.ACVAtLastSupplement;
            newItemAct.SalvageAtLastSupplement = oldItemAct.SalvageAtLastSupplement;
            newItemAct.ACVPaid = oldItemAct.ACVPaid;
            newItemAct.RCVAtLastSupplement = oldItemAct.RCVAtLastSupplement;
            // The old action's non-recoverable depreciation at the last supplement is carried over.
            newItemAct.NRDAtLastSupplement = oldItemAct.NRDAtLastSupplement;
            newItemAct.DRAtLastSupplement = oldItemAct.DRAtLastSupplement;
            newItemAct.QtyAtLastSupplement = oldItemAct.QtyAtLastSupplement;
            ReplaceIDsInPayments(oldItemAct.ID, newItemAct.ID);

            // ARC comes from one of three sources: receipts copied and recalculated, null kept as
            // null, or the old base, ARC and below-ACV flag copied as they are.
            if (oldItemAct.Receipts.Items.Count > 0)
            {
                oldItemAct.Receipts.CopyTo(newItemAct.Receipts);
                double newARC = newItemAct.GetActualReplacementCost(PaymentTracker, newItemAct.Receipts);
                newItemAct.ARC = newARC;
            }
            else if (oldItemAct.ARC == null)
            {
                newItemAct.ARC = null;
            }
            else
            {
                newItemAct.ARCBase = oldItemAct.ARCBase;
                newItemAct.ARC = oldItemAct.ARC;
                newItemAct.ARCAdjustedBelowACV = oldItemAct.ARCAdjustedBelowACV;
            }
            newItemAct.RCBPaid = oldItemAct.RCBPaid;
            newItemAct.IsPartial = oldItemAct.IsPartial;
            newItemAct.ARCLocked = oldItemAct.ARCLocked;
            newItemAct.ARCAtLastPayment = oldItemAct.ARCAtLastPayment;
            newItemAct.GroupReceiptID = oldItemAct.GroupReceiptID;
            // The override is reapplied through OverrideDeferredAmount so that its note and reason
            // travel with the amount.
            if (oldItemAct.RCBDeferredPaymentOverwritten)
            {
                newItemAct.OverrideDeferredAmount(oldItemAct.RCBDeferredPaymentOverwrittenAmount, oldItemAct.RCBDeferredNote, oldItemAct.RCBDeferredOverrideReason, oldItemAct.RCBDeferredOverrideReasonOther);
            }
        }

        /// <summary>
        /// Redirects references in ACV/RC-deferred payments from oldID to newID. Other payment
        /// types are left untouched.
        /// </summary>
        private void ReplaceIDsInPayments(int oldID, int newID)
        {
            foreach (IPTPaymentDoc payment in PaymentTracker.Payments.Items)
            {
                if (payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    foreach (IPTPaymentRefDoc paymentRef in payment.PTPaymentRefs.Items)
                    {
                        // Only the first matching reference in each payment is changed, and then
                        // the scan moves on to the next payment.
                        if (paymentRef.refID == oldID)
                        {
                            paymentRef.refID = newID;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Caps an overridden deferred amount at effective ARC minus ACV minus the RC already paid.
        /// It does nothing unless an override exists. When capping leaves zero or less, the
        /// override is cleared, but only if skipClear is false.
        /// </summary>
        private static void AdjustDeferredIfNecessary(IPTItemActDoc ptAct, bool skipClear)
        {
            if (ptAct.RCBDeferredPaymentOverwritten)
            {
                double deferredOverride = ptAct.RCBDeferredPaymentOverwrittenAmount;
                // Example: with ARC 1000, ACV 800 and RCBPaid 100 the calculated amount is 100, so
                // an override of 150 is lowered to 100 and reapplied.
                double calculatedDeferred = ptAct.GetEffectiveARC() - ptAct.GetACV() - ptAct.RCBPaid;
                bool wasGreaterThanCalculated = false;
                if (SysMath.CompareDoubles(deferredOverride, calculatedDeferred) > 0)
                {
                    deferredOverride = calculatedDeferred;
                    wasGreaterThanCalculated = true;
                }
                // An override that was already zero or negative and was not capped falls through
                // both branches unchanged.
                if (SysMath.CompareDoubles(deferredOverride, 0.0) > 0)
                {
                    ptAct.OverrideDeferredAmount(deferredOverride, ptAct.RCBDeferredNote, ptAct.RCBDeferredOverrideReason, ptAct.RCBDeferredOverrideReasonOther);
                }
                else if (!skipClear & wasGreaterThanCalculated)
                {
                    ptAct.ClearOverrideDeferredAmount();
                }
            }
        }

        /// <summary>
        /// Returns false only when one value is strictly positive and the other strictly negative,
        /// so zero matches either sign. For example, (1, 0) gives true and (1, -1) gives false. The
        /// callers pass CompareDoubles results here.
        /// </summary>
        private static bool SameSign(int val1, int val2)
        {
            return val1 == val2 || (val1 < 0) == (val2 < 0) || (val1 > 0) == (val2 > 0);
        }

        /// <summary>
        /// Returns true when the new action's amounts match the old ones within Threshold. In that
        /// case the old breakdown is copied over and the small differences are banked in the
        /// floating totals. Otherwise it returns false after the next eligible actions absorb the
        /// banked differences. Any change sets valueChanged, which triggers
        /// AdjustDeferredIfNecessary.
        /// </summary>
        private bool CompareAndSetItemActAmounts(IPTItemActDoc oldItemAct, IPTItemActDoc newItemAct)
        {
            // Removing the ID stops the item-key search from offering this new action again.
            _newItems.Remove(newItemAct.ID);
            IPTItemActDoc newAct = newItemAct;
            IPTItemActDoc oldAct = oldItemAct;
            bool valueChanged;
            // ResetBSC can restore the old BSC amount before the differences below are measured.
            ResetBSC(oldAct, newAct, out valueChanged);
            // The old ARC tax is kept unless sales taxes changed, ARC is unlocked and nothing was
            // paid against ARC.
            if (!_salesTaxesChanged || oldAct.ARCLocked || SysMath.CompareDoubles(oldAct.ARCAtLastPayment, 0.0) != 0)
            {
                newAct.ARCTax = oldAct.ARCTax;
            }
            double adjustedTotalDiff = newAct.AdjustedTotal() - oldAct.AdjustedTotal();
            bool matched = false;
            double bscDiff = newAct.BSCAmount - oldAct.BSCAmount;
            double addonsDiff = newAct.GetAddons() - oldAct.GetAddons();
            double salesTaxDiff = newAct.GetSalesTax() - oldAct.GetSalesTax();
            double recDepreciationDiff = newAct.RecDepreciation - oldAct.RecDepreciation;
            double nonRecDepreciationDiff = newAct.NonRecDepreciation - oldAct.NonRecDepreciation;
            // Every component must be within Threshold and the base amounts must compare equal. A
            // global change forces the unmatched path for every action.
            if (!_globalChange &&
                Math.Abs(adjustedTotalDiff) < Threshold &&
                SysMath.CompareDoubles(oldAct.BaseAmount, newAct.BaseAmount) == 0 &&
                Math.Abs(bscDiff) < Threshold && Math.Abs(addonsDiff) < Threshold &&
                Math.Abs(salesTaxDiff) < Threshold && Math.Abs(recDepreciationDiff) < Threshold &&
                Math.Abs(nonRecDepreciationDiff) < Threshold &&
                Math.Abs(oldAct.SalvageInsured - newAct.SalvageInsured) < Threshold)
            {
                newAct.BaseAddons = oldAct.BaseAddons;
                newAct.AddonsOnBSC = oldAct.AddonsOnBSC;
                newAct.BaseSalesTax = oldAct.BaseSalesTax;
                newAct.SalesTaxOnBSC = oldAct.SalesTaxOnBSC;
                // For PWI actions, recoverable depreciation is set to the replacement cost, and
                // both depreciation differences are zeroed so they are not banked.
                if (newAct.IsPWI)
                {
                    newAct.RecDepreciation = newAct.GetReplacementCost();
                    recDepreciationDiff = 0.0;
                    nonRecDepreciationDiff = 0.0;
                }
                else
                {
                    newAct.RecDepreciation = oldAct.RecDepreciation;
                    newAct.NonRecDepreciation = oldAct.NonRecDepreciation;
                }
                newAct.SalvageInsured = oldAct.SalvageInsured;
                newAct.ARCLocked = oldAct.ARCLocked;
                newAct.IsPartial = oldAct.IsPartial;
                // The differences are banked rather than dropped, so a later action that does not
                // match can absorb them. Each running total is rounded to two decimals after each
                // addition.
                _floatingAddonsDiff += addonsDiff;
                _floatingSalesTaxDiff += salesTaxDiff;
                _floatingRecDeprecDiff += recDepreciationDiff;
                _floatingNonRecDeprecDiff += nonRecDepreciationDiff;
                _floatingAddonsDiff = SysMath.Round(_floatingAddonsDiff, 2);
                _floatingSalesTaxDiff = SysMath.Round(_floatingSalesTaxDiff, 2);
                _floatingRecDeprecDiff = SysMath.Round(_floatingRecDeprecDiff, 2);
                _floatingNonRecDeprecDiff = SysMath.Round(_floatingNonRecDeprecDiff, 2);
                // PWI actions are never recorded as the last same action for any component.
                if (!newAct.IsPWI)
                {
                    _lastSameAddons = newAct;
                    _lastSameSalesTax = newAct;
                    _lastSameRecDeprec = newAct;
                    _lastSameNonRecDeprec = newAct;
                }
                matched = true;
            }
            if (!matched)
            {
                // Add-ons absorb the banked difference only while both the add-ons and the add-ons
                // plus the difference stay positive.
                if (SysMath.CompareDoubles(newAct.GetAddons(), 0.0) > 0 && SysMath.CompareDoubles(newAct.GetAddons() + _floatingAddonsDiff, 0.0) > 0)
                {
                    int acvSign = SysMath.CompareDoubles(newAct.GetACV(), 0.0);
                    bool valueSame = false;
                    if (SysMath.CompareDoubles(_floatingAddonsDiff, 0.0) != 0)
                    {
                        double oldBaseAddons = newAct.BaseAddons;
                        newAct.BaseAddons += _floatingAddonsDiff;
                        // If ACV keeps its sign after the difference is applied, the whole
                        // difference is used up.
                        if (SameSign(acvSign, SysMath.CompareDoubles(newAct.GetACV(), 0.0)))
                        {
                            _floatingAddonsDiff = 0.0;
                            valueSame = true;
                        }
                        else
                        {
                            // If ACV changed sign, the resulting ACV is taken back out of
                            // BaseAddons and carried forward as the new banked difference.
                            _floatingAddonsDiff = newAct.GetACV();
                            newAct.BaseAddons -= newAct.GetACV();
                            // Despite its name, valueSame is true when BaseAddons actually
                            // changed.
                            valueSame = SysMath.CompareDoubles(oldBaseAddons, newAct.BaseAddons) != 0;
                        }
                    }
                    else if (SysMath.CompareDoubles(addonsDiff, 0.0) != 0)
                    {
                        // With nothing banked, an add-on difference between the old and new
                        // actions still counts as a change.
                        valueSame = true;
                    }
                    if (valueSame)
                    {
                        _lastDiffAddons = newAct;
                        valueChanged = true;
                    }
                    else if (!newAct.IsPWI)
                    {
                        _lastSameAddons = newAct;
                    }
                }
                // Sales tax uses the same absorb-and-carry steps as add-ons, with BaseSalesTax as
                // the adjusted field.
                if (SysMath.CompareDoubles(newAct.GetSalesTax(), 0.0) > 0 && SysMath.CompareDoubles(newAct.GetSalesTax() + _floatingSalesTaxDiff, 0.0) > 0)
                {
                    int acvSign = SysMath.CompareDoubles(newAct.GetACV(), 0.0);
                    bool valueSame = false;
                    if (SysMath.CompareDoubles(_floatingSalesTaxDiff, 0.0) != 0)
                    {
                        double oldBaseSalesTax = newAct.BaseSalesTax;
                        newAct.BaseSalesTax += _floatingSalesTaxDiff;
                        if (SameSign(acvSign, SysMath.CompareDoubles(newAct.GetACV(), 0.0)))
                        {
                            _floatingSalesTaxDiff = 0.0;
                            valueSame = true;
                        }
                        else
                        {
                            _floatingSalesTaxDiff = newAct.GetACV();
                            newAct.BaseSalesTax -= newAct.GetACV();
                            valueSame = SysMath.CompareDoubles(oldBaseSalesTax, newAct.BaseSalesTax) != 0;
                        }
                    }
                    else if (SysMath.CompareDoubles(salesTaxDiff, 0.0) != 0)
                    {
                        valueSame = true;
                    }
                    if (valueSame)
                    {
                        _lastDiffSalesTax = newAct;
                        valueChanged = true;
                    }
                    else if (!newAct.IsPWI)
                    {
                        _lastSameSalesTax = newAct;
                    }
                }
                // Depreciation reduces ACV, so on a sign flip ACV is added back to the
                // depreciation and its negative is carried forward. PWI actions are excluded.
                if (SysMath.CompareDoubles(newAct.RecDepreciation, 0.0) > 0 && !newAct.IsPWI && SysMath.CompareDoubles(newAct.RecDepreciation + _floatingRecDeprecDiff, 0.0) > 0)
                {
                    int acvSign = SysMath.CompareDoubles(newAct.GetACV(), 0.0);
                    bool valueSame = false;
                    if (SysMath.CompareDoubles(_floatingRecDeprecDiff, 0.0) != 0)
                    {
                        double oldRecDepreciation = newAct.RecDepreciation;
                        newAct.RecDepreciation += _floatingRecDeprecDiff;
                        if (SameSign(acvSign, SysMath.CompareDoubles(newAct.GetACV(), 0.0)))
                        {
                            _floatingRecDeprecDiff = 0.0;
                            valueSame = true;
                        }
                        else
                        {
                            _floatingRecDeprecDiff = -newAct.GetACV();
                            newAct.RecDepreciation += newAct.GetACV();
                            valueSame = SysMath.CompareDoubles(oldRecDepreciation, newAct.RecDepreciation) != 0;
                        }
                    }
                    else if (SysMath.CompareDoubles(recDepreciationDiff, 0.0) != 0)
                    {
                        valueSame = true;
                    }
                    if (valueSame)
                    {
                        _lastDiffRecDeprec = newAct;
                        valueChanged = true;
                    }
                    else
                    {
                        _lastSameRecDeprec = newAct;
                    }
                }
                // Non-recoverable depreciation follows the same steps as recoverable depreciation.
                if (SysMath.CompareDoubles(newAct.NonRecDepreciation, 0.0) > 0 && !newAct.IsPWI && SysMath.CompareDoubles(newAct.NonRecDepreciation + _floatingNonRecDeprecDiff, 0.0) > 0)
                {
                    int acvSign = SysMath.CompareDoubles(newAct.GetACV(), 0.0);
                    bool valueSame = false;
                    if (SysMath.CompareDoubles(_floatingNonRecDeprecDiff, 0.0) != 0)
                    {
                        double oldNonRecDepreciation = newAct.NonRecDepreciation;
                        newAct.NonRecDepreciation += _floatingNonRecDeprecDiff;
                        if (SameSign(acvSign, SysMath.CompareDoubles(newAct.GetACV(), 0.0)))
                        {
                            _floatingNonRecDeprecDiff = 0.0;
                            valueSame = true;
                        }
                        else
                        {
                            _floatingNonRecDeprecDiff = -newAct.GetACV();
                            newAct.NonRecDepreciation += newAct.GetACV();
                            valueSame = SysMath.CompareDoubles(oldNonRecDepreciation, newAct.NonRecDepreciation) != 0;
                        }
                    }
                    else if (SysMath.CompareDoubles(nonRecDepreciationDiff, 0.0) != 0)
                    {
                        valueSame = true;
                    }
                    if (valueSame)
                    {
                        _lastDiffNonRecDeprec = newAct;
                        valueChanged = true;
                    }
                    else
                    {
                        _lastSameNonRecDeprec = newAct;
                    }
                }
                // For PWI actions, recoverable depreciation is reset to the replacement cost
                // whatever happened above.
                if (newAct.IsPWI)
                {
                    newAct.RecDepreciation = newAct.GetReplacementCost();
                }
                // valueChanged may already be true from ResetBSC even when no component absorbed
                // anything.
                if (valueChanged)
                {
                    AdjustDeferredIfNecessary(newAct, false);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the old BSC amount on the new action when it differs, for actions with payment
        /// history, and banks old minus new per BSC code in _bscDifferences. Add-ons and sales tax
        /// on the BSC are restored and banked only when the new action's values are nonzero.
        /// </summary>
        private void ResetBSC(IPTItemActDoc oldAct, IPTItemActDoc newAct, out bool valueChanged)
        {
            valueChanged = false;
            // An action with no ACV paid, no ARC, no RC paid and no ARC at last payment has
            // nothing to preserve.
            if (!oldAct.ACVPaid)
            {
                if (!newAct.ARC.HasValue && SysMath.CompareDoubles(newAct.RCBPaid, 0.0) == 0 && SysMath.CompareDoubles(newAct.ARCAtLastPayment, 0.0) == 0)
                {
                    return;
                }
            }
            // A changed BSC code means the amounts are not comparable.
            if (newAct.BSCCode != oldAct.BSCCode)
            {
                return;
            }
            double baseDiffs = oldAct.BSCAmount - newAct.BSCAmount;
            double addonDiffs = oldAct.AddonsOnBSC - newAct.AddonsOnBSC;
            double salesTaxDiffs = oldAct.SalesTaxOnBSC - newAct.SalesTaxOnBSC;
            if (SysMath.CompareDoubles(baseDiffs, 0.0) == 0)
            {
                return;
            }
            BscDiffs diffs;
            if (!_bscDifferences.TryGetValue(newAct.BSCCode, out diffs))
            {
                diffs = new BscDiffs();
                _bscDifferences.Add(newAct.BSCCode, diffs);
            }
            diffs.Base += baseDiffs;
            // Example: old BSC 200 and new BSC 180 add 20 to the code's base total and put 200
            // back on the new action.
            newAct.BSCAmount = oldAct.BSCAmount;
            valueChanged = true;
            if (SysMath.CompareDoubles(newAct.AddonsOnBSC, 0.0) != 0)
            {
                diffs.Addons += addonDiffs;
                newAct.AddonsOnBSC = oldAct.AddonsOnBSC;
            }
            if (SysMath.CompareDoubles(newAct.SalesTaxOnBSC, 0.0) != 0)
            {
                diffs.SalesTax += salesTaxDiffs;
                newAct.SalesTaxOnBSC = oldAct.SalesTaxOnBSC;
            }
        }

        /// <summary>
        /// Matches by reference ID and Act within the named header, or within any header when
        /// headerName is null. Cat, Sel and coverageID are used only by the renamed-header
        /// fallback.
        /// </summary>
        private bool FindItemAct(string headerName, int refID, int refLabMinId, string cat, string sel, string act, int coverageID, out IPTItemActDoc itemAct)
        {
            itemAct = null;
            foreach (IPTHeaderDoc header in _ws.Items)
            {
                if (FindItemAct(header, headerName, refID, refLabMinId, act, ref itemAct))
                {
                    return true;
                }
            }
            // With grouping by coverage, the grouping type comes from the item's coverage instead
            // of from the tracker as a whole.
            PaymentTrackerType type = PaymentTracker.GroupByCoverage
                ? PaymentTracker.GetGroupingTypeFromCoverageID(coverageID)
                : PaymentTracker.Type;
            // The fallback maps the old header name through ConvertOldGrouping and compares it
            // with each new header's recorded old name.
            if (headerName != null && type == PaymentTrackerType.ByRoom && _optionalOldHeaderNames.Count > 0)
            {
                headerName = ConvertOldGrouping(headerName);
                foreach (IPTHeaderDoc header in _ws.Items)
                {
                    if (FindItemAct(header, headerName, refID, cat, sel, act, ref itemAct))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Items with a positive RefLabMinID match on that value, and items with zero match on
        /// RefID. Negative values match nothing. The first non-deleted action with the same Act
        /// wins.
        /// </summary>
        private bool FindItemAct(IPTHeaderDoc header, string headerName, int refID, int refLabMinId, string act, ref IPTItemActDoc itemAct)
        {
            if (headerName == null || header.Name == headerName)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    int itemRefLabMinId = item.RefLabMinID;
                    if ((itemRefLabMinId == 0 && item.RefID == refID) || (itemRefLabMinId > 0 && itemRefLabMinId == refLabMinId))
                    {
                        foreach (IPTItemActDoc newAct in item.Items)
                        {
                            if (!newAct.Deleted && newAct.Act == act)
                            {
                                itemAct = newAct;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Searches only headers that have an entry in _optionalOldHeaderNames, requiring the
        /// recorded old name to equal headerName and RefID, Cat and Sel to match.
        /// </summary>
        private bool FindItemAct(IPTHeaderDoc header, string headerName, int refID, string cat, string sel, string act, ref IPTItemActDoc itemAct)
        {
            string oldName;
            if (!_optionalOldHeaderNames.TryGetValue(header.Name, out oldName))
            {
                return false;
            }
            if (oldName == headerName)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    string newCat = item.Cat;
                    string newSel = item.Sel;
                    if (item.RefID == refID && newCat == cat && newSel == sel)
                    {
                        foreach (IPTItemActDoc newAct in item.Items)
                        {
                            if (!newAct.Deleted && newAct.Act == act)
                            {
                                itemAct = newAct;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Transfers each old header by Cat/Sel key. Old actions that cannot be transferred may
        /// come back as deleted items.
        /// </summary>
        private void TransferToNewUsingItemKey(IPaymentTrackerDoc oldPT, bool isSupplement)
        {
            IPTWorksheetDoc oldWorksheet = oldPT.Worksheet;
            foreach (IPTHeaderDoc oldHeader in oldWorksheet.Items)
            {
                TransferToNewUsingItemKey(oldHeader, isSupplement);
            }
        }

        private void TransferToNewUsingItemKey(IPTHeaderDoc oldHeader, bool isSupplement)
        {
            // The order map is built lazily, at most once per old header, and only when a deleted
            // item has to be added.
            Dictionary<int, int> newOrderHash = null;
            IPTHeaderDoc newHeaderDeletedItems = null;
            foreach (IPTItemDoc oldItem in oldHeader.Items)
            {
                // The deleted-item holder is reset for each old item, while the header holder is
                // kept for the whole old header.
                IPTItemDoc newDeleteItem = null;
                foreach (IPTItemActDoc oldItemAct in oldItem.Items)
                {
                    string cat = oldItem.Cat;
                    string sel = oldItem.Sel;
                    if (!TransferToNew(oldHeader.Name, cat, sel, oldItemAct))
                    {
                        // An unmatched action is re-added only if this is a supplement or it had
                        // ACV paid, and it was added before the current supplement. Example: with
                        // supplement 3, an action added on supplement 3 is skipped.
                        if (!(isSupplement || oldItemAct.ACVPaid) || oldItemAct.AddedOnSupplement >= PaymentTracker.SupplementNum)
                        {
                            continue;
                        }
                        if (newOrderHash == null)
                        {
                            newOrderHash = GetNewOrderHash(oldHeader);
                        }
                        AddDeletedItem(oldHeader, oldItem, oldItemAct, ref newHeaderDeletedItems, ref newDeleteItem, true, newOrderHash);
                    }
                }
            }
        }

        /// <summary>
        /// Item-key transfer: unlike the exact-ID path it keeps no history entry and marks every
        /// transferred action as not new. When the amounts match, it caps the deferred override
        /// without clearing it.
        /// </summary>
        private bool TransferToNew(string headerName, string cat, string sel, IPTItemActDoc oldItemAct)
        {
            if (_processedActIDs.Contains(oldItemAct.ID) || oldItemAct.Deleted)
            {
                return true;
            }
            IPTItemActDoc newItemAct;
            if (!FindItemAct(headerName, cat, sel, oldItemAct, out newItemAct))
            {
                if (!FindItemAct(null, cat, sel, oldItemAct, out newItemAct))
                {
                    return false;
                }
            }
            newItemAct.AddedOnSupplement = oldItemAct.AddedOnSupplement;
            bool valueSame = true;
            FillItemActInfoFromOld(newItemAct, oldItemAct);
            if (!CompareAndSetItemActAmounts(oldItemAct, newItemAct))
            {
                valueSame = false;
            }
            if (valueSame)
            {
                newItemAct.SupplementNum = oldItemAct.SupplementNum;
                AdjustDeferredIfNecessary(newItemAct, true);
            }
            _processedActIDs.Add(oldItemAct.ID);
            _notNewItemActIDs.AddIfNotExists(newItemAct.ID);
            return true;
        }

        /// <summary>
        /// Collects every unclaimed, non-deleted new action with the same Cat, Sel and Act. A
        /// single candidate wins outright. Among several, the one whose adjusted total is closest
        /// to the old action's wins, and ties keep the earliest.
        /// </summary>
        private bool FindItemAct(string headerName, string cat, string sel, IPTItemActDoc oldItemAct, out IPTItemActDoc newItemAct)
        {
            string oldAct = oldItemAct.Act;
            List<IPTItemActDoc> matches = new List<IPTItemActDoc>();
            newItemAct = null;
            foreach (IPTHeaderDoc header in _ws.Items)
            {
                FindItemAct(header, headerName, cat, sel, ref newItemAct, oldAct, ref matches);
            }
            int matchesCount = matches.Count;
            if (matchesCount == 0)
            {
                return false;
            }
            if (matchesCount == 1)
            {
                newItemAct = matches[0];
                return true;
            }
            // Example: old total 100 with candidates at 90 and 104 gives differences 10 and 4, so
            // the second candidate is chosen.
            double oldAdjustedTotal = oldItemAct.AdjustedTotal();
            double closestDiff = double.MaxValue;
            int closestIndex = -1;
            for (int i = 0; i < matchesCount; i++)
            {
                double newAdjustedTotal = matches[i].AdjustedTotal();
                double diff = Math.Abs(oldAdjustedTotal - newAdjustedTotal);
                if (SysMath.CompareDoubles(diff, closestDiff) < 0)
                {
                    closestDiff = diff;
                    closestIndex = i;
                }
            }
            // The index stays -1 only if no difference compares below double.MaxValue.
            if (closestIndex < 0)
            {
                return false;
            }
            newItemAct = matches[closestIndex];
            return true;
        }

        /// <summary>
        /// newItemAct is set to every action visited, so afterwards it holds the last one examined.
        /// The caller replaces it from matches.
        /// </summary>
        private void FindItemAct(IPTHeaderDoc header, string headerName, string cat, string sel, ref IPTItemActDoc newItemAct, string act, ref List<IPTItemActDoc> matches)
        {
            if (headerName == null || header.Name == headerName)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    string compareCat = item.Cat;
                    string compareSel = item.Sel;
                    if (compareCat == cat && compareSel == sel)
                    {
                        foreach (IPTItemActDoc tmpItemAct in item.Items)
                        {
                            newItemAct = tmpItemAct;
                            // Requiring membership in _newItems excludes new actions already
                            // claimed by an earlier transfer.
                            if (!newItemAct.Deleted && newItemAct.Act == act && _newItems.Contains(newItemAct.ID))
                            {
                                matches.Add(newItemAct);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the order numbers of old actions no longer in the estimate to fresh order numbers
        /// that follow the highest order in the new header of the same name. Each distinct old
        /// order gets one number. It returns an empty map when no such header exists.
        /// </summary>
        private Dictionary<int, int> GetNewOrderHash(IPTHeaderDoc oldHeader)
        {
            Dictionary<int, int> newOrderHash = new Dictionary<int, int>();
            int newOrder = 0;
            bool foundSameNameHeader = false;
            string headerName = oldHeader.Name;
            // The created header is only a placeholder, and it is replaced when a header with the
            // same name is found.
            IPTHeaderDoc newHeaderDeletedItems = _ws.CreateItem();
            foreach (IPTHeaderDoc newHeader in _ws.Items)
            {
                if (newHeader.Name != headerName)
                {
                    continue;
                }
                foundSameNameHeader = true;
                newHeaderDeletedItems = newHeader;
                break;
            }
            if (!foundSameNameHeader)
            {
                return newOrderHash;
            }
            foreach (IPTItemDoc newItem in newHeaderDeletedItems.Items)
            {
                foreach (IPTItemActDoc checkNewItemAct in newItem.Items)
                {
                    if (checkNewItemAct.Order > newOrder)
                    {
                        newOrder = checkNewItemAct.Order;
                    }
                }
            }
            // Example: a highest new order of 7 with missing old actions at orders 2, 2 and 5
            // gives {2: 8, 5: 9}.
            newOrder++;
            foreach (IPTItemDoc oldItem in oldHeader.Items)
            {
                foreach (IPTItemActDoc oldItemAct in oldItem.Items)
                {
                    IPTItemActDoc existingItemAct;
                    // Only old actions whose ID the estimate no longer resolves are given a new
                    // order.
                    if (!((IProjectDoc)_estData.Estimate).Get(oldItemAct.ID, out existingItemAct))
                    {
                        if (!newOrderHash.ContainsKey(oldItemAct.Order))
                        {
                            newOrderHash.Add(oldItemAct.Order, newOrder);
                            newOrder++;
                        }
                    }
                }
            }
            return newOrderHash;
        }
    }
}
