/*
 * Manages group receipts on the payment tracker and spreads receipt amounts over item acts. A
 * group receipt is built in stages: `GroupActIDs`, `_groupRecID` and `_origWS` hold the pending
 * state. `PostGroupReceipt` writes the receipt and links the acts, while `CancelGroupReceipt`
 * copies the saved worksheet back over the live one. Both then clear that state. `RemoveReceipts`
 * deletes unpaid receipts and resets ARC on the acts they touched. The distribution methods split
 * a total into fixed amounts for locked acts and a remainder for unlocked ones, which they hand to
 * ARC or override-deferred setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
    public partial class PTInfo
    {
        /// <summary>
        /// Looks for `receiptID` in every group. A found receipt whose `PaidOnCheck` is negative is
        /// updated in place. A found paid receipt is left alone, and a new receipt with a fresh ID
        /// is added to the same group. A missing ID or a negative one creates a new group holding
        /// one new receipt. `name` is used only for a new group, and dates are stored without their
        /// time part.
        /// </summary>
        private IPTGroupReceiptDoc GetOrAddGroupRec(int receiptID, string name, DateTime date, double receiptTotal, string note)
        {
            // A negative ID, such as the -1 that `_groupRecID` is reset to, skips the search and
            // always ends in a new group.
            if (receiptID >= 0)
            {
                foreach (IPTGroupReceiptGroupDoc groupRec in PaymentTracker.GroupReceipts.Items)
                {
                    foreach (IPTGroupReceiptDoc rec in groupRec.Items)
                    {
                        if (rec.ID == receiptID)
                        {
                            // A receipt already paid on a check keeps its values, so the new
                            // figures go into a sibling receipt instead.
                            if (rec.PaidOnCheck >= 0)
                            {
                                IPTGroupReceiptDoc newGRRCountDoc = groupRec.CreateItem();
                                newGRRCountDoc.ID = PaymentTracker.GetNextAvailPTID();
                                newGRRCountDoc.Date = date.Date;
                                newGRRCountDoc.Total = receiptTotal;
                                newGRRCountDoc.Note = note;
                                groupRec.Items.Add(newGRRCountDoc);
                                return newGRRCountDoc;
                            }
                            // An unpaid receipt is overwritten in place, and the group's name is
                            // not changed here.
                            rec.Date = date.Date;
                            rec.Total = receiptTotal;
                            rec.Note = note;
                            return rec;
                        }
                    }
                }
            }
            // Reached when the ID is negative or was not found in any group.
            IPTGroupReceiptGroupDoc newGRGroupDoc = PaymentTracker.GroupReceipts.CreateItem();
            newGRGroupDoc.Name = name;
            IPTGroupReceiptDoc newGRCountDoc2 = newGRGroupDoc.CreateItem();
            newGRCountDoc2.ID = PaymentTracker.GetNextAvailPTID();
            newGRCountDoc2.Date = date.Date;
            newGRCountDoc2.Total = receiptTotal;
            newGRCountDoc2.Note = note;
            newGRGroupDoc.Items.Add(newGRCountDoc2);
            // The receipt is filled in before its group is added to the collection.
            PaymentTracker.GroupReceipts.Items.Add(newGRGroupDoc);
            return newGRCountDoc2;
        }

        /// <summary>
        /// Gets the array of item act IDs involved in the group receipt.
        /// This must be set before PostGroupReceipt can be called.
        /// </summary>
        public ItemActIDList GroupActIDs { get; private set; }

        /// <summary>
        /// Used to finalize the addition of the group receipt that was started via calls to the Balance* functions in this class.
        /// </summary>
        public bool PostGroupReceipt(string name, DateTime date, double receiptTotal, string note)
        {
            // Without pending act IDs there is nothing to post, so nothing is written.
            if (GroupActIDs == null)
            {
                return false;
            }
            // `_groupRecID` decides whether an existing receipt is updated or a new one is added.
            IPTGroupReceiptDoc priorPT = GetOrAddGroupRec(_groupRecID, name, date, receiptTotal, note);
            foreach (int actID in GroupActIDs)
            {
                IPTItemActDoc priorAct;
                if (EstData.Estimate.Get(actID, out priorAct))
                {
                    // Only acts not yet linked to a receipt are linked. An act already on another
                    // receipt keeps that link, and IDs not found are skipped.
                    if (priorAct.GroupReceiptID < 0)
                    {
                        priorAct.GroupReceiptID = priorPT.ID;
                    }
                }
            }
            // Clearing the state makes a second post return false until `GroupActIDs` is set
            // again. `_origWS` is dropped without being copied back, so worksheet edits made while
            // balancing remain.
            GroupActIDs = null;
            _groupRecID = -1;
            _origWS = null;
            return true;
        }

        /// <summary>
        /// Discards the pending receipt and rolls the worksheet back to the copy saved in
        /// `_origWS`. Afterwards `_ws` points at the live worksheet.
        /// </summary>
        public void CancelGroupReceipt()
        {
            GroupActIDs = null;
            _groupRecID = -1;

            // This is a reference check: the copy is made only when a saved worksheet exists and
            // is a different object from the live one.
            if (_origWS != null && _origWS != PaymentTracker.Worksheet)
                _origWS.CopyTo(PaymentTracker.Worksheet);
            _ws = PaymentTracker.Worksheet;
            _origWS = null;
        }

        /// <summary>
        /// Groups that contain the receipt being edited are skipped, so a receipt does not clash
        /// with its own group's name. The comparison is an exact, case-sensitive `==`.
        /// </summary>
        public bool IsGroupReceiptNameUsed(string name)
        {
            foreach (IPTGroupReceiptGroupDoc groupRec in PaymentTracker.GroupReceipts.Items)
            {
                if (!groupRec.ContainsRecID(_groupRecID))
                {
                    if (groupRec.Name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works in two passes. The first pass removes each found, unpaid receipt from its group
        /// and drops a group once it is empty. For a group that still has receipts, it records
        /// their IDs. The second pass walks every act. Acts linked to a removed receipt are
        /// unlinked, and acts linked to a surviving receipt of a touched group keep their link. In
        /// both cases ARC is reset to `ARCAtLastPayment` when it differs. Receipts that are paid or
        /// not found are skipped without an error.
        /// </summary>
        public void RemoveReceipts(List<int> receiptIDs, out List<int> changedActIDs)
        {
            List<int> successfull = new List<int>();
            List<int> emptyRecs = new List<int>();
            changedActIDs = new List<int>();

            foreach (int recID in receiptIDs)
            {
                IPTGroupReceiptDoc rDoc;
                IPTGroupReceiptGroupDoc grcGroup;
                if (EstData.Estimate.Get(recID, out rDoc, out grcGroup))
                {
                    if (rDoc.PaidOnCheck < 0 && grcGroup != null) //Removing paid check is not allowed
                    {
                        grcGroup.Items.Remove(rDoc);
                        successfull.Add(recID);
                        if (grcGroup.Items.Count == 0)
                        {
                            PaymentTracker.GroupReceipts.Items.Remove(grcGroup);
                        }
                        else
                        {
                            // If a group holds 10, 11 and 12 and both 10 and 11 are removed, this
                            // list gathers 11 and 12. The `successfull` check below comes first,
                            // so the act on 11 is still unlinked.
                            emptyRecs.AddRange(grcGroup.Items.Select((IPTGroupReceiptDoc rDoc2) => { return rDoc2.ID; }));
                        }
                    }
                }
            }

            foreach (IPTHeaderDoc hDoc in PaymentTracker.Worksheet.Items)
            {
                foreach (IPTItemDoc iDoc in hDoc.Items)
                {
                    foreach (IPTItemActDoc actDoc in iDoc.Items)
                    {
                        if (successfull.Contains(actDoc.GroupReceiptID))
                        {
                            actDoc.GroupReceiptID = -1;
                            double? needed = actDoc.ARC;
                            // `SetARC` runs only when the value really differs, so `changedActIDs`
                            // lists just the acts that change, each one once.
                            if (needed != actDoc.ARCAtLastPayment)
                            {
                                SetARC(actDoc, actDoc.ARCAtLastPayment, true, false);
                                int actID = actDoc.ID;
                                if (!changedActIDs.Contains(actID))
                                {
                                    changedActIDs.Add(actID);
                                }
                            }
                        }
                        else if (emptyRecs.Contains(actDoc.GroupReceiptID))
                        {
                            double? needed = actDoc.ARC;
                            if (needed != actDoc.ARCAtLastPayment)
                            {
                                SetARC(actDoc, actDoc.ARCAtLastPayment, true, false);
                                int actID = actDoc.ID;
                                if (!changedActIDs.Contains(actID))
                                {
                                    changedActIDs.Add(actID);
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Allowed Budget Line/Receipt Balancing

        /// <summary>
        /// Every found act adds to the RC, `RCBPaid` and ACV totals. It also adds a recoverable
        /// amount of max(min(RC, effective ARC) - ACV - RCBPaid, 0). Locked acts that have an ARC
        /// add their deferred payment to `oldOverDefSum`, and the unlocked acts form `nonPaid`.
        /// Example: one unlocked act with RC 1000, ACV 600, `RCBPaid` 100 and effective ARC 900
        /// gives a recoverable amount of 200. With a total of 300, `totalPaid` is 100 + 300 + 0 +
        /// 600 + 200 = 1200.
        /// </summary>
        private void DistributeOverride(
            ItemActIDList actIDs,
            ItemActIDList lockedIDs,
            double total)
        {
            ItemActIDList nonPaid = new ItemActIDList();
            double oldOverDefSum = 0;
            double totalRC = 0;
            double paymentsTotal = 0;
            double acvTotal = 0;
            double rcbRecoverableAmt = 0;

            foreach (int actID in actIDs)
            {
                IPTItemActDoc actDoc;
                if (EstData.Estimate.Get(actID, out actDoc))
                {
                    totalRC += actDoc.GetReplacementCost();
                    paymentsTotal += actDoc.RCBPaid;
                    acvTotal += actDoc.GetACV();

                    rcbRecoverableAmt += Math.Max(Math.Min(actDoc.GetReplacementCost(), actDoc.GetEffectiveARC()) - actDoc.GetACV() - actDoc.RCBPaid, 0);

                    if (lockedIDs.Contains(actID))
                    {
                        if (actDoc.ARC != null)
                        {
                            oldOverDefSum += actDoc.GetRCBDeferredPayment(PaymentTracker);
                        }
                    }
                    else
                    {
                        nonPaid.Add(actID);
                    }
                }
            }

            // Returns early when every act is locked or none was found, so no act is changed.
            if (nonPaid.Count == 0)
            {
                return;
            }

            double totalPaid = paymentsTotal + total + oldOverDefSum + acvTotal + rcbRecoverableAmt;

            //Balance Act to Equal RC
            if (SysMath.CompareDoubles(totalPaid, totalRC) >= 0)
            {
                double maxToDistribute = GetMaxOverridePossible(nonPaid);
                // With the example above, 1200 - 1000 + 200 = 400, which is then capped by
                // `GetMaxOverridePossible` over the unlocked acts.
                double equalRCAmount = SysMath.Round(totalPaid - totalRC + rcbRecoverableAmt, 2);

                double overrideTotal = Math.Min(equalRCAmount, maxToDistribute);

                bool tooHigh = false;
                // A negative amount is clamped to 0 and `tooHigh` is set. Both are passed to the
                // over-RC setter.
                if (SysMath.CompareDoubles(overrideTotal, 0) < 0)
                {
                    overrideTotal = 0;
                    tooHigh = true;
                }

                SetOverrideDeferredAmountOverRC(nonPaid, overrideTotal, tooHigh);
            }
            else
            {
                // When the paid amounts stay below RC, the override is reset to 0. This happens
                // only on unlocked acts that are not deleted, not direct replacements and offer
                // the GT override option.
                foreach (int actID in nonPaid)
                {
                    IPTItemActDoc actDoc;
                    if (EstData.Estimate.Get(actID, out actDoc) && !actDoc.Deleted && !actDoc.IsDirectReplacement)
                    {
                        if (actDoc.IsOverrideDeferredOptionAvailableForGT())
                        {
                            actDoc.OverrideDeferredAmount(0, null, null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts only acts that are not deleted and not direct replacements. Here `totalRCBPaid`
        /// is the sum of ACV + `RCBPaid` for each act. Locked acts with an ARC add their deferred
        /// payment and their `RCBPaid`. The total then picks one of three cases: above RC, below
        /// ACV, or between the two.
        /// </summary>
        private void DistributeAllowed(
            ItemActIDList actIDs,
            ItemActIDList lockedIDs,
            double total)
        {
            ItemActIDList nonPaid = new ItemActIDList();

            double lockedOverDefSum = 0;
            double totalLockedRCBPaid = 0;
            double totalReplacementCost = 0;
            double totalACV = 0;
            double totalRCBPaid = 0;

            foreach (int actID in actIDs)
            {
                IPTItemActDoc actDoc;
                if (EstData.Estimate.Get(actID, out actDoc) && !actDoc.Deleted && !actDoc.IsDirectReplacement)
                {
                    totalReplacementCost += actDoc.GetReplacementCost();
                    totalACV += actDoc.GetACV();
                    totalRCBPaid += actDoc.GetACV() + actDoc.RCBPaid;

                    if (lockedIDs.Contains(actID))
                    {
                        if (actDoc.ARC != null)
                        {
                            lockedOverDefSum += actDoc.GetRCBDeferredPayment(PaymentTracker);
                            totalLockedRCBPaid += actDoc.RCBPaid;
                        }
                    }
                    else
                    {
                        nonPaid.Add(actID);
                    }
                }
            }

            if (nonPaid.Count == 0)
            {
                return;
            }

            // Above RC. Example: RC 1000, ACV 600, `RCBPaid` 100 and total 1200 give 1200 - 700 -
            // 0 = 500, capped by the override maximum.
            if (SysMath.CompareDoubles(total, totalReplacementCost) > 0)
            {
                double maxToDistribute = GetMaxOverridePossible(nonPaid);
                double overrideTotal = Math.Min(SysMath.Round(total - totalRCBPaid - lockedOverDefSum, 2), maxToDistribute);

                bool tooHigh = false;
                if (SysMath.CompareDoubles(overrideTotal, 0) < 0)
                {
                    overrideTotal = 0;
                    tooHigh = true;
                }

                SetOverrideDeferredAmountOverRC(nonPaid, overrideTotal, tooHigh);
                return;
            }
            // Below ACV, the override is reset to 0 on each eligible unlocked act, as in
            // `DistributeOverride`.
            if (SysMath.CompareDoubles(total, totalACV) < 0)
            {
                foreach (int actID in nonPaid)
                {
                    IPTItemActDoc actDoc;
                    if (EstData.Estimate.Get(actID, out actDoc) && !actDoc.Deleted && !actDoc.IsDirectReplacement)
                    {
                        if (actDoc.IsOverrideDeferredOptionAvailableForGT())
                        {
                            actDoc.OverrideDeferredAmount(0, null, null, null);
                        }
                    }
                }
                return;
            }
            else
            {
                // Between ACV and RC, capped by `GetMaxRCPossible`. Example: a total of 800 gives
                // 800 - 600 - 0 - 0 = 200.
                double maxToDistribute = GetMaxRCPossible(nonPaid);
                double rcTadd = Math.Min(SysMath.Round(total - totalACV - totalLockedRCBPaid - lockedOverDefSum, 2), maxToDistribute);

                bool tooHigh = false;
                if (SysMath.CompareDoubles(rcTadd, 0) < 0)
                {
                    rcTadd = 0;
                    tooHigh = true;
                }
                else if (SysMath.CompareDoubles(total - totalRCBPaid, 0) < 0)
                {
                    tooHigh = true;
                }

                SetOverrideDeferredAmountLessRC(nonPaid, rcTadd, tooHigh);
            }
        }

        /// <summary>
        /// The locked list comes first here, but second in `DistributeAllowed`.
        /// </summary>
        public void SetReceiptAllowedRC(ItemActIDList lockedActs, ItemActIDList itemActs, double allowed)
        {
            DistributeAllowed(itemActs, lockedActs, allowed);
        }

        /// <summary>
        /// The locked list comes first here, but second in `DistributeOverride`.
        /// </summary>
        public void SetReceiptRCOverride(ItemActIDList lockedActs, ItemActIDList itemActs, double overrideAmount)
        {
            DistributeOverride(itemActs, lockedActs, overrideAmount);
        }

        #endregion //Allowed Budget Line/Receipt Balancing

        /// <summary>
        /// Returns the IDs of every receipt in the first group that contains `recID`, including
        /// `recID` itself. Returns null when no group holds it, and callers must check for that.
        /// </summary>
        public static List<int> GetGroupRecIDsFromRecID(IPaymentTrackerDoc pt, int recID)
        {
            foreach (IPTGroupReceiptGroupDoc gr in pt.GroupReceipts.Items)
            {
                bool containsID = false;
                List<int> recIDs = new List<int>();
                foreach (IPTGroupReceiptDoc grr in gr.Items)
                {
                    recIDs.Add(grr.ID);
                    if (grr.ID == recID)
                    {
                        containsID = true;
                    }
                }
                if (containsID)
                {
                    return recIDs;
                }
            }
            return null;
        }

        /// <summary>
        /// Receipts in one group share their acts: an act linked to any sibling receipt is
        /// included.
        /// </summary>
        private ItemActIDList GetActsForReceipt(int receiptID)
        {
            // A receipt outside every group gives null here, and then no acts are returned.
            List<int> recIDs = GetGroupRecIDsFromRecID(PaymentTracker, receiptID);
            if (recIDs == null)
                return new ItemActIDList();

            ItemActIDList actIDs = new ItemActIDList();

            foreach (IPTHeaderDoc hDoc in PaymentTracker.Worksheet.Items)
            {
                foreach (IPTItemDoc iDoc in hDoc.Items)
                {
                    foreach (IPTItemActDoc actDoc in iDoc.Items)
                    {
                        if (recIDs.Contains(actDoc.GroupReceiptID))
                        {
                            actIDs.Add(actDoc.ID);
                        }
                    }
                }
            }

            return actIDs;
        }

        /// <summary>
        /// Skips direct-replacement acts. A locked act counts as fixed: its ARC, or ACV +
        /// `NonRecDepreciation` when it has no ARC. The rest, rounded to cents, goes to the
        /// unlocked acts through `SetActualReplacementCost`. Example: a total of 500 with one
        /// locked act at ARC 200 leaves 300.
        /// </summary>
        private bool DistributeARC(ItemActIDList actIDs, ItemActIDList lockedIDs, double arcTotal, out string reason, bool gtMode, out ItemActIDList changedActIDList)
        {
            reason = String.Empty;

            ItemActIDList nonLocked = new ItemActIDList();
            changedActIDList = new ItemActIDList();

            double lockedTotal = 0;
            foreach (int actID in actIDs)
            {
                IPTItemActDoc actDoc;
                if (EstData.Estimate.Get(actID, out actDoc))
                {
                    if (actDoc.IsDirectReplacement)
                    {
                        continue;
                    }
                    if (lockedIDs.Contains(actID))
                    {
                        if (actDoc.ARC == null)
                        {
                            lockedTotal += actDoc.GetACV() + actDoc.NonRecDepreciation;
                        }
                        else
                        {
                            lockedTotal += actDoc.ARC.HasValue ? actDoc.ARC.Value : 0;
                        }
                    }
                    else
                    {
                        nonLocked.Add(actID);
                    }
                }
            }

            double nonLockedTotal = SysMath.Round(arcTotal - lockedTotal, 2);

            // Fails when no act is unlocked or the locked amounts exceed the total. For example,
            // 150 - 200 gives -50. In GT mode the unlocked acts are first given 0.
            if (nonLocked.Count == 0 || SysMath.CompareDoubles(nonLockedTotal, 0) < 0)
            {
                if (gtMode && nonLocked.Count > 0)
                {
                    double roundOff;
                    // Only this call and the success path fill `changedActIDList`; otherwise it
                    // stays the empty list.
                    SetActualReplacementCost(nonLocked, 0, out roundOff, true, out changedActIDList);
                }
                reason = nonLocked.Count == 0 ? "All items are locked." : "The receipt total is less than the locked amount.";
                return false;
            }

            double roundingCent;
            bool success = SetActualReplacementCost(nonLocked, nonLockedTotal, out roundingCent, gtMode, out changedActIDList);
            if (!success)
            {
                reason = "Couldn't set actual replacement cost because the receipt total is too low.";
            }
            return success;
        }

        /// <summary>
        /// Splits `GroupActIDs` by coverage: acts on an additional-upgrade coverage go to
        /// `upgradeItems`, and the others go to `originalItems` with their RC summed. Acts whose
        /// item or coverage is not found go to neither list. `GroupActIDs` must be non-null, or the
        /// `foreach` throws. `allUpgradeLocked` stays true when there are no upgrade acts.
        /// </summary>
        public bool DistributeReceiptTotalWithUpgradeItems(ItemActIDList lockedActs, double receiptTotal, bool applyToOriginal, out string reason)
        {
            ItemActIDList originalItems = new ItemActIDList();
            ItemActIDList upgradeItems = new ItemActIDList();
            double totalOriginal = 0; // The combined RC of the original (without additional upgrades)
            double totalLockedUpgradeARC = 0;
            bool allUpgradeLocked = true;

            foreach (int actID in GroupActIDs)
            {
                IPTItemActDoc actDoc;
                IPTItemDoc iDoc;
                if (EstData.Estimate.Get(actID, out actDoc, out iDoc))
                {
                    ICoverageDoc coverageDoc;
                    int coverageID = iDoc.CoverageID;

                    if (EstData.Estimate.Get(coverageID, out coverageDoc))
                    {
                        if (!coverageDoc.IsAdditionalUpgradeCoverage())
                        {
                            // Not a covered upgrade item
                            originalItems.Add(actID);
                            totalOriginal += actDoc.GetReplacementCost();
                        }
                        else
                        {
                            upgradeItems.Add(actID);
                            if (lockedActs.Contains(actID))
                            {
                                totalLockedUpgradeARC += actDoc.ARC.HasValue ? actDoc.ARC.Value : 0;
                            }
                            else
                            {
                                allUpgradeLocked = false;
                            }
                        }
                    }
                }
            }

            // Originals get the total minus the ARC already fixed on locked upgrades. Upgrades
            // then get 0, or, when `applyToOriginal` is false, whatever the originals did not
            // take.
            if (receiptTotal <= totalOriginal)
            {
                if (applyToOriginal)
                {
                    ItemActIDList changedActIDList ;
                    bool success = DistributeARC(originalItems, lockedActs, receiptTotal - totalLockedUpgradeARC, out reason, true, out changedActIDList);
                    // The second call is on the left of `||`, so it always runs. The result is
                    // true if either call succeeds, and `reason` holds only the second call's
                    // message.
                    return DistributeARC(upgradeItems, lockedActs, 0, out reason, true, out changedActIDList) || success;
                }
                else
                {
                    ItemActIDList changedActIDList;
                    bool success = DistributeARC(originalItems, lockedActs, receiptTotal - totalLockedUpgradeARC, out reason, true, out changedActIDList);
                    // `TotalARCofActs` has to run after the first call so that it reads the ARC
                    // just set on the originals.
                    return DistributeARC(upgradeItems, lockedActs, receiptTotal - TotalARCofActs(originalItems), out reason, true, out changedActIDList) || success;
                }
            }
            else
            {
                // receiptTotal is greater than totalOriginal so we have a problem.
                // It's possible that some/all of the extra is OK (if any of the upgrades are locked), so we need
                // to figure out exacly how much we'll need to apply to the wrong coverage.

                if (allUpgradeLocked || applyToOriginal)
                {
                    ItemActIDList changedActIDList;
                    bool success = DistributeARC(originalItems, lockedActs, receiptTotal - totalLockedUpgradeARC, out reason, true, out changedActIDList);
                    return DistributeARC(upgradeItems, lockedActs, 0, out reason, true, out changedActIDList) || success;
                }
                else
                {
                    // Originals are capped at their RC. Example: RC 1000, a receipt of 1300 and
                    // nothing locked give the originals 1000, leaving 1300 - 1000 = 300 for
                    // upgrades.
                    double leftOverForOriginal;
                    if (receiptTotal - totalLockedUpgradeARC < totalOriginal)
                    {
                        leftOverForOriginal = receiptTotal - totalLockedUpgradeARC;
                    }
                    else
                    {
                        leftOverForOriginal = totalOriginal;
                    }
                    ItemActIDList changedActIDList;
                    bool success = DistributeARC(originalItems, lockedActs, leftOverForOriginal, out reason, true, out changedActIDList);
                    return DistributeARC(upgradeItems, lockedActs, receiptTotal - TotalARCofActs(originalItems), out reason, true, out changedActIDList) || success;
                }
            }
        }

        /// <summary>
        /// Adds up ARC without rounding, and an act with no ARC counts as 0.
        /// </summary>
        private double TotalARCofActs(ItemActIDList acts)
        {
            double total = 0;
            foreach (int actID in acts)
            {
                IPTItemActDoc actDoc;
                if (EstData.Estimate.Get(actID, out actDoc))
                {
                    total += actDoc.ARC.HasValue ? actDoc.ARC.Value : 0;
                }
            }
            return total;
        }

        /// <summary>
        /// Spreads the total over all pending acts without splitting them by coverage.
        /// </summary>
        public bool DistributeReceiptTotal(ItemActIDList lockedActs, double receiptTotal, out string reason)
        {
            ItemActIDList changedActIDList;
            return DistributeARC(GroupActIDs, lockedActs, receiptTotal, out reason, true, out changedActIDList);
        }

        /// <summary>
        /// Once `groupTotal` is placed on `groupActs`, those acts are added to the caller's
        /// `lockedActs` list. The full receipt pass then keeps their new ARC fixed. If the first
        /// step fails, the second is not run.
        /// </summary>
        public bool DistributeReceiptARCGroup(ItemActIDList lockedActs, double receiptTotal, ItemActIDList groupActs, double groupTotal, bool applyToOriginal, out string reason)
        {
            ItemActIDList changedActIDList;
            if (DistributeARC(groupActs, lockedActs, groupTotal, out reason, true, out changedActIDList))
            {
                lockedActs.AddRange(groupActs);
                return DistributeReceiptTotalWithUpgradeItems(lockedActs, receiptTotal, applyToOriginal, out reason);
            }
            return false;
        }

        /// <summary>
        /// No act is locked. `force` becomes the GT-mode flag, which makes a failed distribution
        /// pass 0 to the acts.
        /// </summary>
        public bool DistributeARCGroup(double arcTotal, ItemActIDList itemActs, bool force, out ItemActIDList changedActIDList)
        {
            string reason;
            return DistributeARC(itemActs, new ItemActIDList(), arcTotal, out reason, force, out changedActIDList);
        }

        #region Summation

        /// <summary>
        /// Like the other summation helpers below: IDs not found are skipped, and only the final
        /// sum is rounded to cents.
        /// </summary>
        public double GetACV(ItemActIDList itemActIDs)
        {
            double ret = 0;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    ret += itemAct.GetACV();
                }
            }
            return SysMath.Round(ret, 2);
        }

        public double GetReplacementCost(ItemActIDList itemActIDs)
        {
            double ret = 0;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    ret += itemAct.GetReplacementCost();
                }
            }
            return SysMath.Round(ret, 2);
        }

        public double GetActualReplacementCost(ItemActIDList itemActIDs)
        {
            double ret = 0;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    ret += itemAct.ARC.HasValue ? itemAct.ARC.Value : 0;
                }
            }
            return SysMath.Round(ret, 2);
        }

        public double GetARCBase(ItemActIDList itemActIDs)
        {
            double ret = 0;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    ret += itemAct.ARCBase;
                }
            }
            return SysMath.Round(ret, 2);
        }

        /// <summary>
        /// Returns the `ARCTax` shared by all found acts. It returns 0 when they differ or when
        /// none is found, so 0 does not tell these cases from a shared tax of 0.
        /// </summary>
        public double GetARCTax(ItemActIDList itemActIDs)
        {
            double? listTax = null;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    if (listTax == null)
                    {
                        listTax = itemAct.ARCTax;
                    }
                    else if (SysMath.CompareDoubles(listTax.Value, itemAct.ARCTax) != 0)
                    {
                        return 0;
                    }
                }
            }
            return listTax == null ? 0 : listTax.Value;
        }

        /// <summary>
        /// Takes each act's tax from its receipts when it has any, or from `ARCTax` otherwise. It
        /// returns `MiscStrings.MULTString` when the receipts have no single total percentage or
        /// when two acts differ. An empty list formats 0.
        /// </summary>
        public string GetARCTaxStr(ItemActIDList itemActIDs)
        {
            double listTax = 0;
            bool first = true;
            foreach (int actID in itemActIDs)
            {
                IPTItemActDoc itemAct;
                if (EstData.Estimate.Get(actID, out itemAct))
                {
                    double actTax;
                    if (itemAct.HasReceipts())
                    {
                        if (!itemAct.Receipts.GetTotalReceiptsTaxPct(out actTax))
                        {
                            return MiscStrings.MULTString;
                        }
                        // Receipts give a percentage, so 6 becomes 0.06 to be compared with
                        // `ARCTax` and formatted with "p3".
                        actTax *= 0.01;
                    }
                    else // No receipts, just use the ARCTax
                    {
                        actTax = itemAct.ARCTax;
                    }
                    if (first)
                    {
                        first = false;
                        listTax = actTax;
                    }
                    else if (SysMath.CompareDoubles(listTax, actTax) != 0)
                    {
                        return MiscStrings.MULTString;
                    }
                }
            }
            return listTax.ToString("p3"); // percentage with 3 decimal points (eg. 6.000% becomes 6.000 %)
        }

        #endregion //Summation
    }
}
