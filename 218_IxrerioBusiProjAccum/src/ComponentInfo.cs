/*
 * Accumulates quantities and extended amounts for one component across many items, broken down by
 * covID, and spreads the component's BSC amount over those covIDs. ComponentInfoAmounts holds four
 * parallel per-covID breakdowns: quantity, unadjusted quantity, old-version adjusted quantity and
 * extended amount. It gives each item's values a sign from its nonCredit flag. ComponentInfo keeps
 * up to three such buckets (non-PWI, PWI and upgraded-not-used-for-settlement), created lazily by
 * the constructor and Add, plus flags that either latch true on any item or stay true only while
 * every item agrees. The BSC amount is stored as one total and split per covID on each request, in
 * proportion to old-version adjusted quantities.
 */
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// One bucket of signed amounts, each kept per covID so callers can ask for a single covID's
    /// value or, with covID -1, the total of all of them.
    /// </summary>
    internal class ComponentInfoAmounts
    {
        /// <summary>
        /// Starts every breakdown with the single covID of the first item. When nonCredit is false,
        /// all quantities are negated and the extended cost is computed from the negated quantity.
        /// For example, qty 3 at unit price 10 stores -3 and the extended cost of 10 at -3.
        /// </summary>
        public ComponentInfoAmounts(int covID, double qty, double unadjustedQty, double oldVerAdjustedQty, 
            double unitPrice, bool nonCredit)
        {
            _qty = new BreakdownByIdDoubleVal();
            _unadjustedQty = new BreakdownByIdDoubleVal();
            _oldVerAdjustedQty = new BreakdownByIdDoubleVal();
            _extAmount = new BreakdownByIdDoubleVal();

            if (nonCredit)
            {
                _extAmount.Set(covID, Calculate.ExtendedCost(unitPrice, qty, null));
                _qty.Set(covID, qty);
                _unadjustedQty.Set(covID, unadjustedQty);
                _oldVerAdjustedQty.Set(covID, oldVerAdjustedQty);
            }
            else
            {
                _extAmount.Set(covID, Calculate.ExtendedCost(unitPrice, -qty, null));
                _qty.Set(covID, -qty);
                _unadjustedQty.Set(covID, -unadjustedQty);
                _oldVerAdjustedQty.Set(covID, -oldVerAdjustedQty);
            }
        }

        /// <summary>
        /// Builds a copy by going through Assign, which creates each breakdown with the
        /// BreakdownByIdDoubleVal copy constructor rather than sharing peer's instances.
        /// </summary>
        public ComponentInfoAmounts([NotNull] ComponentInfoAmounts peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Accumulates another item into the existing breakdowns with the same sign rule as the
        /// constructor, so credit and non-credit items for one covID net against each other.
        /// </summary>
        public void Add(int covID, double qty, double unadjustedQty, double oldVerAdjustedQty,
            double unitPrice, bool nonCredit)
        {
            if (nonCredit)
            {
                _extAmount.Add(covID, Calculate.ExtendedCost(unitPrice, qty, null));
                _qty.Add(covID, qty);
                _unadjustedQty.Add(covID, unadjustedQty);
                _oldVerAdjustedQty.Add(covID, oldVerAdjustedQty);
            }
            else
            {
                _extAmount.Add(covID, Calculate.ExtendedCost(unitPrice, -qty, null));
                _qty.Add(covID, -qty);
                _unadjustedQty.Add(covID, -unadjustedQty);
                _oldVerAdjustedQty.Add(covID, -oldVerAdjustedQty);
            }
        }

        /// <summary>
        /// Merges peer breakdown by breakdown. A null peer is ignored, which lets ComponentInfo.Add
        /// pass a bucket the peer may not have.
        /// </summary>
        public void Add(ComponentInfoAmounts peer)
        {
            if (peer == null)
                return;

            _extAmount.Add(peer._extAmount);
            _qty.Add(peer._qty);
            _unadjustedQty.Add(peer._unadjustedQty);
            _oldVerAdjustedQty.Add(peer._oldVerAdjustedQty);
        }

        /// <summary>
        /// Replaces all four breakdowns with new instances built from peer's, so later Add calls on
        /// this object work on its own breakdown objects.
        /// </summary>
        public void Assign([NotNull] ComponentInfoAmounts peer)
        {
            _extAmount = new BreakdownByIdDoubleVal(peer._extAmount);
            _qty = new BreakdownByIdDoubleVal(peer._qty);
            _unadjustedQty = new BreakdownByIdDoubleVal(peer._unadjustedQty);
            _oldVerAdjustedQty = new BreakdownByIdDoubleVal(peer._oldVerAdjustedQty);
        }

        /// <summary>
        /// covID -1 asks for the total over all covIDs; any other value reads just that covID's
        /// entry.
        /// </summary>
        public double GetQty(int covID)
        {
            if (covID == -1)
                return _qty.GetTotal();
            else
                return _qty.GetAmountByID(covID);
        }

        public double GetQty()
        {
            return GetQty(-1);
        }

        public double GetUnadjustedQty(int covID)
        {
            if (covID == -1)
                return _unadjustedQty.GetTotal();
            else
                return _unadjustedQty.GetAmountByID(covID);
        }

        public double GetUnadjustedQty()
        {
            return GetUnadjustedQty(-1);
        }

        public double GetOldVerAdjustedQty(int covID)
        {
            if (covID == -1)
                return _oldVerAdjustedQty.GetTotal();
            else
                return _oldVerAdjustedQty.GetAmountByID(covID);
        }

        public double GetOldVerAdjustedQty()
        {
            return GetOldVerAdjustedQty(-1);
        }

        /// <summary>
        /// The getter totals every covID. The setter hands the new total to AdjustTotal, leaving
        /// the per-covID split to that breakdown type.
        /// </summary>
        public double ExtendedAmount
        {
            get
            {
                return _extAmount.GetTotal();
            }
            set
            {
                _extAmount.AdjustTotal(value);
            }
        }

        /// <summary>
        /// Reads only the entry for covID. Unlike the quantity getters, -1 gets no special total
        /// handling here.
        /// </summary>
        public double GetExtendedAmount(int covID)
        {
            return _extAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// Folds a non-PWI bucket into this PWI bucket. Entries whose covID already exists here
        /// move across as they are and are removed from nonPwiAmts. Any covIDs left over are
        /// absorbed by scaling this bucket's totals up. For example, PWI qty {A:4, B:6} and non-PWI
        /// {A:2, C:5} first give PWI {A:6, B:6}, then the leftover 5 from C raises the total from
        /// 12 to 17 across A and B.
        /// </summary>
        public void MakeNonPwiAmtsPwiAndShiftToPwiCovs(ComponentInfoAmounts nonPwiAmts)
        {
            if (nonPwiAmts == null)
                return;

            // Only the IDs in the non-PWI quantity breakdown are collected. They decide which
            // covIDs move in all four breakdowns.
            List<int> nonPwiCovIDs = new List<int>();

            int n = nonPwiAmts._qty.Count;
            for (int i = 0; i < n; ++i)
                nonPwiCovIDs.Add(nonPwiAmts._qty.GetNthID(i));

            // Walks this bucket's covIDs. Each one also present in the non-PWI list is moved, then
            // dropped from the list, so what remains afterwards are covIDs with no PWI
            // counterpart.
            n = _qty.Count;
            for (int i = 0; i < n; ++i)
            {
                int covID = _qty.GetNthID(i);
                if (nonPwiCovIDs.Contains(covID))
                {
                    AddToRemoveFrom(ref _qty, ref nonPwiAmts._qty, covID);
                    AddToRemoveFrom(ref _unadjustedQty, ref nonPwiAmts._unadjustedQty, covID);
                    AddToRemoveFrom(ref _oldVerAdjustedQty, ref nonPwiAmts._oldVerAdjustedQty, covID);
                    AddToRemoveFrom(ref _extAmount, ref nonPwiAmts._extAmount, covID);
                    nonPwiCovIDs.Remove(covID);
                }
            }

            // The shift only runs when some non-PWI covIDs had no match. Their amounts stay in
            // nonPwiAmts and are read there as totals.
            if (nonPwiCovIDs.Count > 0)
            {
                // Get rid of any leftover non-PWI amts by transferring them to the PWI amts
                // and adjusting the amts in proportion to maintain whatever proportions those
                // PWI amts had
                ShiftRemainingNonPwiAmts(_qty, nonPwiAmts._qty);
                ShiftRemainingNonPwiAmts(_unadjustedQty, nonPwiAmts._unadjustedQty);
                ShiftRemainingNonPwiAmts(_oldVerAdjustedQty, nonPwiAmts._oldVerAdjustedQty);
                ShiftRemainingNonPwiAmts(_extAmount, nonPwiAmts._extAmount);
            }
        }

        /// <summary>
        /// Adds removeFrom's amount for covID into addTo and then deletes that covID from
        /// removeFrom, so the amount is counted once.
        /// </summary>
        static private void AddToRemoveFrom([NotNull] ref BreakdownByIdDoubleVal addTo,
            [NotNull] ref BreakdownByIdDoubleVal removeFrom, int covID)
        {
            addTo.Add(covID, removeFrom.GetAmountByID(covID));
            removeFrom.Remove(covID);
        }

        /// <summary>
        /// Takes the total of what is left in nonPwiAmts and passes pwiAmts' total plus it to
        /// ProportionallyAdjustTotal. A zero remainder, as judged by SysMath.IsZero, leaves pwiAmts
        /// untouched.
        /// </summary>
        static private void ShiftRemainingNonPwiAmts([NotNull] BreakdownByIdDoubleVal pwiAmts,
            [NotNull] BreakdownByIdDoubleVal nonPwiAmts)
        {
            double nonPwiAmt = nonPwiAmts.GetTotal();
            if (!SysMath.IsZero(nonPwiAmt))
                pwiAmts.ProportionallyAdjustTotal(pwiAmts.GetTotal() + nonPwiAmt, null);
        }

        /// <summary>
        /// All four breakdowns are created by the constructors and are never set to null
        /// afterwards.
        /// </summary>
        [NotNull]
        BreakdownByIdDoubleVal _qty;
        [NotNull]
        BreakdownByIdDoubleVal _unadjustedQty;
        [NotNull]
        BreakdownByIdDoubleVal _oldVerAdjustedQty;
        [NotNull]
        BreakdownByIdDoubleVal _extAmount;
    }

    /// <summary>
    /// Per-component accumulator. Each item goes into one of three lazily created amount buckets,
    /// and its covID is remembered. It also carries the BSC total and the flags that decide how
    /// that total is split across covIDs.
    /// </summary>
    public class ComponentInfo
    {
        /// <summary>
        /// Starts from one item. Each "only" flag begins as that item's value so later items can
        /// clear it, and each "at least one" flag also begins as that item's value so later items
        /// can set it.
        /// </summary>
        public ComponentInfo(int cmpID, string div, double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice,
            bool applyBsc, int covID, bool taxable, bool nonCredit, bool pwi,
            bool bscIsAddlUpgrdCov, bool contSup,
            bool upgradedNotUsedForSettlement,
            bool upgradedUsedForSettlement,
            [CanBeNull]IDRefList upgradedByLinIDs)
        {
            CmpID = cmpID;
            Div = div;
            ApplyBsc = applyBsc;

            _bscPwiOnly = pwi;
            _atLeastOneItemIsAddlUpgrdCov = bscIsAddlUpgrdCov;
            _atLeastOneItemIsPwi = pwi;
            _bscIsAddlUpgrdCovOnly = bscIsAddlUpgrdCov;

            BscIsUpgradedUsedForSettlementOnly = upgradedUsedForSettlement;
            // Either upgraded flag makes the BSC count as upgraded-only. Only
            // upgradedUsedForSettlement sets the used-for-settlement variant.
            BscIsUpgradedOnly = upgradedUsedForSettlement ? true : upgradedNotUsedForSettlement;

            _atLeastOneItemTaxable = taxable;
            _atLeastOneItemNonCredit = nonCredit;
            ContractorSupplied = contSup;

            // The upgraded-by list is kept only for upgraded items. Otherwise it stays null until
            // a later upgraded item supplies one.
            if (upgradedUsedForSettlement || upgradedNotUsedForSettlement)
                UpgradedByLineItemIDs = new IDRefList(upgradedByLinIDs);

            // Routing rule: upgradedNotUsedForSettlement wins over pwi, so such an item lands only
            // in the upgraded bucket whatever its PWI flag. Every other item goes to the PWI or
            // non-PWI bucket.
            if (upgradedNotUsedForSettlement)
                _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
            else
                if (!pwi)
                    _nonPwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                else                
                    _pwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);

            // The covID is recorded for every item, including upgraded-not-used ones, and
            // GetBscCovBD later iterates this set.
            _covIDs = new SysDictionary<int>() { covID }; // value of key doesn't have any significance
        }

        /// <summary>
        /// Copy constructor. All three buckets start null here, so after Assign only the buckets
        /// that peer has will exist.
        /// </summary>
        public ComponentInfo([NotNull] ComponentInfo peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Adds one more item with the same bucket routing as the constructor, creating a bucket on
        /// first use. ContractorSupplied, CmpID and Div are not changed by items added later.
        /// </summary>
        public void Add(double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice,
            bool applyBsc, int covID, bool atLeastOneItemTaxable, bool nonCredit, bool isPwi, 
            bool isAddlUpgrdCov, bool upgradedNotUsedForSettlement, bool upgradedUsedForSettlement, 
            [CanBeNull]IDRefList upgradedByLinIDs)
        {
            if (upgradedNotUsedForSettlement)
            {
                if (_upgradedAmtsNotUsedForSettlement == null)
                    _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                else
                    _upgradedAmtsNotUsedForSettlement.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
            }
            else
            {
                if (!isPwi)
                {
                    if (_nonPwiAmts == null)
                        _nonPwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                    else
                        _nonPwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
                else
                {
                    if (_pwiAmts == null)
                        _pwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                    else
                        _pwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
            }

            // AddIfNotExists keeps each covID once, however many items share it.
            _covIDs.AddIfNotExists(covID); // value of key doesn't have any significance

            // ApplyBsc, taxable and non-credit are only ever switched on here. An item passing
            // false never clears a value set by an earlier item.
            if (applyBsc)
                ApplyBsc = applyBsc;
            if (atLeastOneItemTaxable)
                AtLeastOneItemTaxable = atLeastOneItemTaxable;
            if (nonCredit)
                AtLeastOneItemNonCredit = nonCredit;

            // "At least one" flags latch true, and "only" flags latch false. For example, a PWI
            // first item followed by a non-PWI item leaves _atLeastOneItemIsPwi true and
            // _bscPwiOnly false.
            _atLeastOneItemIsAddlUpgrdCov = _atLeastOneItemIsAddlUpgrdCov ? true : isAddlUpgrdCov;
            _atLeastOneItemIsPwi = _atLeastOneItemIsPwi ? true : isPwi;
            _bscPwiOnly = !_bscPwiOnly ? false : isPwi;
            _bscIsAddlUpgrdCovOnly = !_bscIsAddlUpgrdCovOnly ? false : isAddlUpgrdCov;
            BscIsUpgradedUsedForSettlementOnly = !BscIsUpgradedUsedForSettlementOnly ? false : upgradedUsedForSettlement;
            // Stays true only while every item is upgraded in either way. One item that is neither
            // turns it off for good.
            BscIsUpgradedOnly = BscIsUpgradedOnly && (upgradedUsedForSettlement ? true : upgradedNotUsedForSettlement);

            // Upgraded-by IDs are collected only from upgraded items with a non-empty list.
            // AddRange appends them, so an ID given by several items appears several times.
            if (upgradedUsedForSettlement || upgradedNotUsedForSettlement)
            {
                if (upgradedByLinIDs != null && upgradedByLinIDs.Count > 0)
                {
                    if (UpgradedByLineItemIDs == null)
                        UpgradedByLineItemIDs = new IDRefList(upgradedByLinIDs);
                    else
                        UpgradedByLineItemIDs.AddRange(upgradedByLinIDs);
                }
            }
        }

        /// <summary>
        /// Merges another accumulator into this one: BSC totals add, flags combine with the same OR
        /// and AND rules as Add, and buckets and covIDs are unioned. CmpID, Div and
        /// ContractorSupplied keep this object's values.
        /// </summary>
        public void Add(ComponentInfo peer)
        {
            if (peer == null)
                return;

            // BSC amounts are summed as plain totals. The per-covID split is always recomputed
            // from the merged quantities when it is asked for.
            _bscAmt += peer._bscAmt;

            _bscIsOP = _bscIsOP ? true : peer._bscIsOP;

            ApplyBsc = ApplyBsc ? true : peer.ApplyBsc;
            _bscPwiOnly = _bscPwiOnly && peer.BscIsPwiOnly;
            _atLeastOneItemIsAddlUpgrdCov = _atLeastOneItemIsAddlUpgrdCov ? true : peer._atLeastOneItemIsAddlUpgrdCov;
            _atLeastOneItemIsPwi = _atLeastOneItemIsPwi ? true : peer._atLeastOneItemIsPwi;
            _bscIsAddlUpgrdCovOnly = _bscIsAddlUpgrdCovOnly && peer._bscIsAddlUpgrdCovOnly;
            BscIsUpgradedUsedForSettlementOnly = BscIsUpgradedUsedForSettlementOnly && peer.BscIsUpgradedUsedForSettlementOnly;
            BscIsUpgradedOnly = BscIsUpgradedOnly && peer.BscIsUpgradedOnly;
            _atLeastOneItemTaxable = _atLeastOneItemTaxable ? true : peer._atLeastOneItemTaxable;
            _atLeastOneItemNonCredit = _atLeastOneItemNonCredit ? true : peer._atLeastOneItemNonCredit;

            // When only the peer has a bucket, it is copied through the copy constructor instead
            // of shared. When this has one, Add merges into it and ignores a null peer bucket.
            if (_upgradedAmtsNotUsedForSettlement == null && peer._upgradedAmtsNotUsedForSettlement != null)
                _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(peer._upgradedAmtsNotUsedForSettlement);
            else if (_upgradedAmtsNotUsedForSettlement != null)
                _upgradedAmtsNotUsedForSettlement.Add(peer._upgradedAmtsNotUsedForSettlement);

            if (_nonPwiAmts == null && peer._nonPwiAmts != null)
                _nonPwiAmts = new ComponentInfoAmounts(peer._nonPwiAmts);
            else if (_nonPwiAmts != null)
                _nonPwiAmts.Add(peer._nonPwiAmts);

            if (_pwiAmts == null && peer._pwiAmts != null)
                _pwiAmts = new ComponentInfoAmounts(peer._pwiAmts);
            else if (_pwiAmts != null)
                _pwiAmts.Add(peer._pwiAmts);

            foreach (int covID in peer._covIDs)
                _covIDs.AddIfNotExists(covID); // value of key doesn't have any significance

            // The upgraded-by list is copied when this has none. Otherwise the peer's IDs are
            // appended, duplicates included.
            if (UpgradedByLineItemIDs == null && peer.UpgradedByLineItemIDs != null)
                UpgradedByLineItemIDs = new IDRefList(peer.UpgradedByLineItemIDs);
            else
                if (UpgradedByLineItemIDs != null && peer.UpgradedByLineItemIDs != null)
                    UpgradedByLineItemIDs.AddRange(peer.UpgradedByLineItemIDs);
        }

        /// <summary>
        /// Overwrites this object's identity, flags, BSC amount, covIDs and buckets with peer's. A
        /// bucket that peer lacks is not touched here, and FakeCmpOrigID is not copied.
        /// </summary>
        public void Assign([NotNull] ComponentInfo peer)
        {
            CmpID = peer.CmpID;
            Div = peer.Div;
            ContractorSupplied = peer.ContractorSupplied;

            _bscAmt = peer._bscAmt;

            _bscIsOP = peer._bscIsOP;

            ApplyBsc = peer.ApplyBsc;
            _bscPwiOnly = peer._bscPwiOnly;
            _atLeastOneItemIsAddlUpgrdCov = peer._atLeastOneItemIsAddlUpgrdCov;
            _atLeastOneItemIsPwi = peer._atLeastOneItemIsPwi;
            _bscIsAddlUpgrdCovOnly = peer._bscIsAddlUpgrdCovOnly;
            BscIsUpgradedUsedForSettlementOnly = peer.BscIsUpgradedUsedForSettlementOnly;
            BscIsUpgradedOnly = peer.BscIsUpgradedOnly;
            _atLeastOneItemTaxable = peer._atLeastOneItemTaxable;
            _atLeastOneItemNonCredit = peer._atLeastOneItemNonCredit;

            // An existing bucket is reassigned in place, and a missing one is created from peer's.
            // Either way the breakdowns end up as new instances built from peer's.
            if (peer._upgradedAmtsNotUsedForSettlement != null)
            {
                if (_upgradedAmtsNotUsedForSettlement != null)
                    _upgradedAmtsNotUsedForSettlement.Assign(peer._upgradedAmtsNotUsedForSettlement);
                else
                    _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(peer._upgradedAmtsNotUsedForSettlement);
            }

            if (peer._nonPwiAmts != null)
            {
                if (_nonPwiAmts != null)
                    _nonPwiAmts.Assign(peer._nonPwiAmts);
                else
                    _nonPwiAmts = new ComponentInfoAmounts(peer._nonPwiAmts);
            }

            if (peer._pwiAmts != null)
            {
                if (_pwiAmts == null)
                    _pwiAmts = new ComponentInfoAmounts(peer._pwiAmts);
                else
                    _pwiAmts.Assign(peer._pwiAmts);
            }

            _covIDs = new SysDictionary<int>(peer._covIDs);
            UpgradedByLineItemIDs = new IDRefList(peer.UpgradedByLineItemIDs);
       }

        /// <summary>
        /// Sums the quantity for covID over the selected buckets, with -1 meaning all covIDs. An
        /// absent bucket adds nothing, so a component with no matching bucket returns 0.
        /// </summary>
        public double GetQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double qty = 0;

            if (includeNonPwi && _nonPwiAmts != null)
                qty += _nonPwiAmts.GetQty(covID);

            if (includePwi && _pwiAmts != null)
                qty += _pwiAmts.GetQty(covID);

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
                qty += _upgradedAmtsNotUsedForSettlement.GetQty(covID);

            return qty;
        }

        /// <summary>
        /// Total over all covIDs for the selected buckets.
        /// </summary>
        public double GetQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            return GetQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
        }

        /// <summary>
        /// Same bucket selection and summing as GetQty, applied to the unadjusted quantities.
        /// </summary>
        public double GetUnadjustedQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double qty = 0;

            if (includeNonPwi && _nonPwiAmts != null)
                qty += _nonPwiAmts.GetUnadjustedQty(covID);

            if (includePwi && _pwiAmts != null)
                qty += _pwiAmts.GetUnadjustedQty(covID);

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
                qty += _upgradedAmtsNotUsedForSettlement.GetUnadjustedQty(covID);

            return qty;
        }

        public double GetUnadjustedQty(bool includeNonPwi, bool includePwi,
            bool includeUpgradedAmtsNotUsedForSettlement)
        {
            return GetUnadjustedQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
        }

        /// <summary>
        /// Same bucket selection and summing as GetQty, applied to the old-version adjusted
        /// quantities. These are the weights used for the BSC split.
        /// </summary>
        public double GetOldVerAdjustedQty(int covID, bool includeNonPwi, bool includePwi, 
            bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double qty = 0;

            if (includeNonPwi && _nonPwiAmts != null)
                qty += _nonPwiAmts.GetOldVerAdjustedQty(covID);

            if (includePwi && _pwiAmts != null)
                qty += _pwiAmts.GetOldVerAdjustedQty(covID);

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
                qty += _upgradedAmtsNotUsedForSettlement.GetOldVerAdjustedQty(covID);

            return qty;
        }

        public double GetOldVerAdjustedQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            return GetOldVerAdjustedQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
        }

        /// <summary>
        /// Sums the selected buckets' extended amounts for covID. Each bucket reads only that
        /// covID's entry.
        /// </summary>
        public double GetExtendedAmount(int covID, bool includeNonPwi, bool includePwi, 
            bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double amt = 0;

            if (includeNonPwi && _nonPwiAmts != null)
                amt += _nonPwiAmts.GetExtendedAmount(covID);

            if (includePwi && _pwiAmts != null)
                amt += _pwiAmts.GetExtendedAmount(covID);

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
                amt += _upgradedAmtsNotUsedForSettlement.GetExtendedAmount(covID);

            return amt;
        }

        /// <summary>
        /// Replaces the non-PWI extended total. If there is no bucket and the amount is non-zero,
        /// one is made under covID 1 with quantities of 1 and unit price |amount|; the sign comes
        /// back through nonCredit. For example, -25 gives nonCredit false, so the stored qty is -1
        /// at price 25. The entry is keyed to covID 1, which this method does not add to _covIDs.
        /// </summary>
        public void SetNonPwiExtendedAmount(double amount)
        {
            if (_nonPwiAmts != null)
                _nonPwiAmts.ExtendedAmount = amount;
            else
                if (!SysMath.IsZero(amount))
                    _nonPwiAmts = new ComponentInfoAmounts(1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
        }

        /// <summary>
        /// PWI counterpart of SetNonPwiExtendedAmount, with the same creation rule for a missing
        /// bucket.
        /// </summary>
        public void SetPwiExtendedAmount(double amount)
        {
            if (_pwiAmts != null)
                _pwiAmts.ExtendedAmount = amount;
            else
                if (!SysMath.IsZero(amount))
                    _pwiAmts = new ComponentInfoAmounts(1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
        }

        /// <summary>
        /// Moves all non-PWI amounts into the PWI bucket and then drops the non-PWI bucket. The
        /// flags are left as they were.
        /// </summary>
        public void MakeNonPwiAmountsPwi()
        {
            if (_nonPwiAmts == null)
                return;

            // With no PWI bucket yet, the non-PWI bucket is copied whole. Otherwise matching
            // covIDs move across and leftovers are spread proportionally over the PWI covIDs.
            if (_pwiAmts == null)
                _pwiAmts = new ComponentInfoAmounts(_nonPwiAmts);
            else
                _pwiAmts.MakeNonPwiAmtsPwiAndShiftToPwiCovs(_nonPwiAmts);

            _nonPwiAmts = null;
        }

        /// <summary>
        /// covID -1, or a BSC total of exactly 0, returns the stored total without building the
        /// per-covID breakdown.
        /// </summary>
        public double GetBscAmt(int covID, [NotNull] Settings settings)
        {
            if (covID == -1 || _bscAmt == 0)
                return _bscAmt;
            else
            {
                BreakdownByIdDoubleVal covValByID = GetBscCovBD(settings);
                return covValByID.GetAmountByID(covID);
            }
        }

        /// <summary>
        /// Splits _bscAmt over _covIDs in proportion to each covID's old-version adjusted quantity
        /// across all three buckets. It skips covIDs excluded by the mixing rules, falls back to
        /// mixed PWI/non-PWI covIDs when nothing was kept, then passes _bscAmt as the target total
        /// to AdjustTotal, or to ProportionallyAdjustTotal with 2 when the 27_2 flag is set.
        /// </summary>
        [NotNull]
        BreakdownByIdDoubleVal GetBscCovBD([NotNull] Settings settings)
        {
            BreakdownByIdDoubleVal bscDataByCov = new BreakdownByIdDoubleVal();

            // A zero total quantity would make each share a division by zero, so an empty
            // breakdown is returned instead.
            double totQty = GetOldVerAdjustedQty(true, true, true);
            if (totQty == 0)
                return bscDataByCov;

            // Skipping applies only to mixed components. For example, when some but not all items
            // are on additional upgrade coverages, covIDs listed in settings.AdditionalUpgradeCovs
            // get nothing; when every item is, none are skipped.
            bool skipAddlUpgrdCovs = !_bscIsAddlUpgrdCovOnly && _atLeastOneItemIsAddlUpgrdCov;
            bool skipMixedPWIAndNonPWI = !_bscPwiOnly && _atLeastOneItemIsPwi;

            // The PWI skip needs both a mixed PWI component and the 27_4 flag on the project
            // document. It removes each covID that carries any PWI quantity.
            foreach (int covID in _covIDs)
            {
                // Setting 0 removes the coverage from the breakdown, so Count is 0 below when
                // every coverage was skipped or got a zero share.
                if ((skipAddlUpgrdCovs && settings.AdditionalUpgradeCovs.ContainsKey(covID)) ||
                    (skipMixedPWIAndNonPWI && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false)) &&
                        ((ProjectDoc)settings.EstData).IsDefect27_4ResetRepriceFlagSet()))
                    bscDataByCov.Set(covID, 0);
                else
                    SetBscCoverageAmt(ref bscDataByCov, covID, settings, totQty);
            }

            // The fallback only adds covIDs when skipMixedPWIAndNonPWI is true, choosing those
            // with both non-zero PWI and non-zero non-PWI quantity. Otherwise the breakdown stays
            // empty before the final total adjustment.
            if (bscDataByCov.Count == 0)
            {
                // There's supposed to be a BSC but it doesn't fit with what we said we'd do.
                // Apply to the non-additional upgrade coverages that contain both PWI and non-PWI amounts
                foreach (int covID in _covIDs)
                {
                    if (skipAddlUpgrdCovs && settings.AdditionalUpgradeCovs.ContainsKey(covID))
                        continue;

                    if (skipMixedPWIAndNonPWI && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false)) &&
                        !SysMath.IsZero(GetOldVerAdjustedQty(covID, true, false, false)))
                        SetBscCoverageAmt(ref bscDataByCov, covID, settings, totQty);
                }
            }

            // Rounding each share to 2 places can leave the sum off by cents. For example, 100
            // split over three equal quantities gives 33.33 three times, 99.99 in all, and this
            // step passes 100 as the target total.
            if (((ProjectDoc)settings.EstData).IsDefect27_2ResetRepriceFlagSet())
                bscDataByCov.ProportionallyAdjustTotal(_bscAmt, (int?)2);     
            else
                bscDataByCov.AdjustTotal(_bscAmt);

            return bscDataByCov;
        }

        /// <summary>
        /// Writes covID's share as _bscAmt × covQty ÷ totQty, rounded to 2 places. For example, 100
        /// × (1 ÷ 4) gives 25.00.
        /// </summary>
        private void SetBscCoverageAmt([NotNull]ref BreakdownByIdDoubleVal bscAmtByCov, int covID, 
            [NotNull]Settings settings, double totQty)
        {
            double covQty = GetOldVerAdjustedQty(covID, true, true, true);
            // Under the 27_2 flag a negative covID quantity gets a zero share instead of a
            // negative one. The total quantity used as the divisor is not changed.
            if (SysMath.IsNegative(covQty) && ((ProjectDoc)settings.EstData).IsDefect27_2ResetRepriceFlagSet())
                covQty = 0;

            bscAmtByCov.Set(covID, SysMath.Round(_bscAmt * (covQty / totQty), 2));
        }

        public double GetBscAmt([NotNull] Settings settings)
        {
            return GetBscAmt(-1, settings);
        }

        /// <summary>
        /// Builds the full breakdown and totals only the given covIDs.
        /// </summary>
        public double GetBscAmt([NotNull] IEnumerable<int> covIDs, [NotNull] Settings settings)
        {
            BreakdownByIdDoubleVal covValByID = GetBscCovBD(settings);
            return covValByID.GetTotal(covIDs);
        }

        /// <summary>
        /// True as soon as any recorded covID has a non-zero share. Each check rebuilds the
        /// breakdown, and with a zero _bscAmt every call returns 0, giving false.
        /// </summary>
        public bool ContainsNonZeroBscAmt([NotNull] Settings settings)
        {
            foreach (int covID in _covIDs)
                if (SysMath.CompareDoubles(GetBscAmt(covID, settings), 0) != 0)
                    return true;

            return false;
        }

        /// <summary>
        /// BSC counts as PWI only when every item was PWI. A mixed component returns 0 here even if
        /// some of its BSC sits on PWI covIDs.
        /// </summary>
        public double GetBscPWIAmt(int covID, [NotNull] Settings settings)
        {
            if (BscIsPwiOnly)
                return GetBscAmt(covID, settings);
            else
                return 0;
        }

        public double GetBscPWIAmt([NotNull] Settings settings)
        {
            return GetBscPWIAmt(-1, settings);
        }

        /// <summary>
        /// Returns a covID's fraction of the BSC: its share over the BSC total, or its quantity
        /// fraction when the BSC total is 0, and 0 when both are 0. For example, a share of 25 out
        /// of 100 gives 0.25. With covID -1 it returns the total old-version adjusted quantity, not
        /// a fraction.
        /// </summary>
        public double GetBscQtyFrac(int covID, [NotNull] Settings settings)
        {
            double totalQty = GetOldVerAdjustedQty(true, true, true);
            if (covID == -1)
                return totalQty;
            else
            {
                double totBscAmt = GetBscAmt(settings);
                // A zero BSC total has no shares to divide, so the covID's fraction of old-version
                // adjusted quantity is used instead.
                if (totBscAmt == 0)
                {
                    if (totalQty == 0)
                        return 0;

                    return GetOldVerAdjustedQty(covID, true, true, true) / totalQty;
                }
                else
                    return GetBscAmt(covID, settings) / totBscAmt;
            }
        }

        public double GetBscQtyFrac([NotNull] Settings settings)
        {
            return GetBscQtyFrac(-1, settings);
        }

        /// <summary>
        /// Sets only the total. Per-covID shares are derived from it on each later request.
        /// </summary>
        public void PutBscAmt(double amount)
        {
            _bscAmt = amount;
        }

        /// <summary>
        /// Recomputes the extended cost from a unit price rounded to 3 places and a total quantity
        /// rounded to 2, rounded to 2. It reports true when that differs from the stored extended
        /// amount for the selected buckets, also rounded to 2.
        /// </summary>
        public bool HasRoundingIssue(double unitPrice, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double calcValue = Calculate.ExtendedCost(SysMath.Round(unitPrice, 3),
                SysMath.Round(GetQty(includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement), 2), 2);

            return SysMath.CompareDoubles(SysMath.Round(
                GetExtendedAmount(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement), 2), calcValue) != 0;
        }

        // properties
        public int CmpID { get; private set; }
        public int FakeCmpOrigID { get; set; }
        public string Div { get; private set; }
        /// <summary>
        /// Covers only the non-PWI and PWI buckets. Amounts from upgraded items not used for
        /// settlement are left out of this total.
        /// </summary>
        public double ExtendedAmount
        {
            get
            {
                double amt = 0;
                if (_nonPwiAmts != null)
                    amt += _nonPwiAmts.ExtendedAmount;
                if (_pwiAmts != null)
                    amt += _pwiAmts.ExtendedAmount;
                return amt;
            }
        }
        /// <summary>
        /// BSC flags are exposed with setters so callers can override what the items implied.
        /// </summary>
        public bool BscIsOP { get { return _bscIsOP; } set { _bscIsOP = value; } }
        public bool BscIsPwiOnly { get { return _bscPwiOnly; } set { _bscPwiOnly = value; } }
        public bool BscIsAdditionalUpgradeCoverageOnly { get { return _bscIsAddlUpgrdCovOnly; } set { _bscIsAddlUpgrdCovOnly = value; } }
        /// <summary>
        /// Cleared by any item or merged peer that is not upgraded-used-for-settlement.
        /// </summary>
        public bool BscIsUpgradedUsedForSettlementOnly { get; private set; }
        /// <summary>
        /// True only while every item is upgraded, whether or not it is used for settlement.
        /// </summary>
        public bool BscIsUpgradedOnly { get; private set; }
        public bool ApplyBsc { get; private set; }
        public IDRefList UpgradedByLineItemIDs { get; private set; }
        public bool ContractorSupplied { get; private set; }

        public bool AtLeastOneItemTaxable { get { return _atLeastOneItemTaxable; } set { _atLeastOneItemTaxable = value; } }
        public bool AtLeastOneItemNonCredit { get { return _atLeastOneItemNonCredit; } set { _atLeastOneItemNonCredit = value; } }

        /// <summary>
        /// Each bucket stays null until an item routed to it arrives. Readers treat a null bucket
        /// as zero.
        /// </summary>
        ComponentInfoAmounts _upgradedAmtsNotUsedForSettlement;
        ComponentInfoAmounts _nonPwiAmts;
        ComponentInfoAmounts _pwiAmts;
        /// <summary>
        /// Set of every covID seen. It drives the BSC split, and the constructors always put at
        /// least one covID in it.
        /// </summary>
        [NotNull]
        SysDictionary<int> _covIDs;

        // BSC portion of the amount
        double _bscAmt;
        bool _bscIsOP;                          // apply the overhead and markup logic to the BSC?
        bool _bscPwiOnly;                       // BSC applied only to PWI items?
        bool _atLeastOneItemIsAddlUpgrdCov;     // at least 1 item is on an additional upgrade coverage?
        bool _atLeastOneItemIsPwi;              // BSC portion applied to at least 1 PWI item?
        bool _bscIsAddlUpgrdCovOnly;            // BSC portion applied only to additional upgrade coverages?
        bool _atLeastOneItemTaxable;
        bool _atLeastOneItemNonCredit;
    }
}
