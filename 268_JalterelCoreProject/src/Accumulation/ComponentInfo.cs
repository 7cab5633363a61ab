/*
 * Accumulates one component's line-item quantities and amounts into three buckets: upgraded items
 * not used for settlement, non-PWI items and PWI items. Each bucket is a ComponentInfoAmounts
 * holding per-coverage breakdowns, and the class also keeps flag summaries and a BSC amount. The
 * constructor seeds it from the first item, Add folds in further items or whole peers, and Assign
 * or the copy constructor duplicate it. The quantity and amount getters sum whichever buckets the
 * caller selects, for one coverage or, with -1, for all. After PutBscAmt sets the BSC total,
 * GetBscAmt and GetBscQtyFrac split it across coverages in proportion to old-version adjusted
 * quantity, rebuilding that split on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Locations;
using Jalterel.Core.Items;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Settings;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Flags named Only start from the first item and are ANDed with each later item or peer, so
    /// they stay true only while every contribution matches. Flags named AtLeastOne, and ApplyBsc,
    /// are ORed, so one matching contribution sets them for good.
    /// </summary>
    public class ComponentInfo
    {
        /// <summary>
        /// The ID of the component that provides the labor minimum for this instance of
        /// a component.
        /// </summary>
        private int _fakeCmpOrigID;

        private bool _contractorSupplied;

        /// <summary>
        /// Each bucket stays null until an item routed to it arrives. The getters check for null
        /// and treat a missing bucket as contributing zero.
        /// </summary>
        private ComponentInfoAmounts _upgradedAmtsNotUsedForSettlement = null;
        private ComponentInfoAmounts _nonPwiAmts = null;
        private ComponentInfoAmounts _pwiAmts = null;

        /// <summary>
        /// Every coverage ID brought in by items or peers. GetBscCovBD iterates this set to decide
        /// which coverages get a BSC share.
        /// </summary>
        private HashSet<int> _covIDs = null;

        /// <summary>
        /// Set only by PutBscAmt, copied by Assign or summed from peers in Add(ComponentInfo); the
        /// item-level Add never changes it.
        /// </summary>
        private double _bscAmt = 0;
        private bool _bscIsOP = false;

        private bool _bscPwiOnly = false;
        private bool _atLeastOneItemIsAddlUpgrdCov = false;
        private bool _atLeastOneItemIsPwi = false;
        private bool _bscIsAddlUpgrdCovOnly = false;
        private bool _atLeastOneItemTaxable = false;
        private bool _atLeastOneItemNonCredit = false;

        #region Ctors

        /// <summary>
        /// Instantiate and initialize the new instance.
        /// </summary>
        public ComponentInfo(
            int cmpID,
            string div,
            double qty,
            double unadjustedQty,
            double oldVerAdjustedQty,
            double unitPrice,
            bool applyBsc,
            int covID,
            bool taxable,
            bool nonCredit,
            bool pwi,
            bool bscIsAddlUpgrdCov,
            bool contSup,
            bool upgradedNotUsedForSettlement,
            bool upgradedUsedForSettlement,
            IReadOnlySet<int> upgradedByLinIDs)
        {
            CmpID = cmpID;
            Div = div;

            ApplyBsc = applyBsc;
            _bscPwiOnly = pwi;
            _atLeastOneItemIsAddlUpgrdCov = bscIsAddlUpgrdCov;
            _atLeastOneItemIsPwi = pwi;
            _bscIsAddlUpgrdCovOnly = bscIsAddlUpgrdCov;
            BscIsUpgradedUsedForSettlementOnly = upgradedUsedForSettlement;
            BscIsUpgradedOnly = upgradedUsedForSettlement || upgradedNotUsedForSettlement;
            _atLeastOneItemTaxable = taxable;
            _atLeastOneItemNonCredit = nonCredit;
            ContractorSupplied = contSup;
            // The line-item ID set is created only for upgraded items, as an empty set when none
            // are given. For other items it stays null until an upgraded item or a peer brings
            // IDs.
            if (upgradedUsedForSettlement || upgradedNotUsedForSettlement)
            {
                UpgradedByLineItemIDs = (upgradedByLinIDs == null) ? new ReadOnlySet<int>() : new ReadOnlySet<int>(upgradedByLinIDs);
            }

            // Routing order matters: the upgraded-not-used-for-settlement check comes first, so
            // such an item lands in that bucket even when pwi is true. Only the remaining items
            // are split by pwi, and Add(item) uses the same order.
            if (upgradedNotUsedForSettlement)
            {
                _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(
                    covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
            }
            else if (!pwi)
            {
                _nonPwiAmts = new ComponentInfoAmounts(
                    covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
            }
            else
            {
                _pwiAmts = new ComponentInfoAmounts(
                    covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
            }

            _covIDs = new HashSet<int>(new[] { covID });
        }

        /// <summary>
        /// A copy-constructor.
        /// </summary>
        /// <param name="peer">One to copy.</param>
        public ComponentInfo(ComponentInfo peer)
        {
            Assign(peer);
        }

        #endregion Ctors

        #region Methods

        /// <summary>
        /// Folds one more line item into this instance. Its quantities go into the bucket chosen as
        /// in the constructor, creating that bucket if it is still null, and its flags are merged
        /// into the existing summaries.
        /// </summary>
        public void Add(
            double qty,
            double unadjustedQty,
            double oldVerAdjustedQty,
            double unitPrice,
            bool applyBsc,
            int covID,
            bool atLeastOneItemTaxable,
            bool nonCredit,
            bool isPwi,
            bool isAddlUpgrdCov,
            bool upgradedNotUsedForSettlement,
            bool upgradedUsedForSettlement,
            IReadOnlySet<int> upgradedByLinIDs)
        {
            if (upgradedNotUsedForSettlement)
            {
                if (_upgradedAmtsNotUsedForSettlement == null)
                {
                    _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(
                        covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
                else
                {
                    _upgradedAmtsNotUsedForSettlement.Add(
                        covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
            }
            else if (!isPwi)
            {
                if (_nonPwiAmts == null)
                {
                    _nonPwiAmts = new ComponentInfoAmounts(
                        covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
                else
                {
                    _nonPwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
            }
            else
            {
                if (_pwiAmts == null)
                {
                    _pwiAmts = new ComponentInfoAmounts(
                        covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
                else
                {
                    _pwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
                }
            }

            if (!_covIDs.Contains(covID))
            {
                _covIDs.Add(covID);
            }

            // These updates only ever set flags: a false argument never clears ApplyBsc,
            // AtLeastOneItemTaxable or AtLeastOneItemNonCredit.
            if (applyBsc)
            {
                ApplyBsc = true;
            }
            if (atLeastOneItemTaxable)
            {
                AtLeastOneItemTaxable = true;
            }
            if (nonCredit)
            {
                AtLeastOneItemNonCredit = true;
            }

            _atLeastOneItemIsAddlUpgrdCov = _atLeastOneItemIsAddlUpgrdCov || isAddlUpgrdCov;
            _atLeastOneItemIsPwi = _atLeastOneItemIsPwi || isPwi;

            // Example: after a PWI item and a non-PWI item, _bscPwiOnly is false while
            // _atLeastOneItemIsPwi is true. That is the mixed case GetBscCovBD treats specially.
            _bscPwiOnly = _bscPwiOnly && isPwi;
            _bscIsAddlUpgrdCovOnly = _bscIsAddlUpgrdCovOnly && isAddlUpgrdCov;
            BscIsUpgradedUsedForSettlementOnly =
                BscIsUpgradedUsedForSettlementOnly && upgradedUsedForSettlement;
            BscIsUpgradedOnly =
                BscIsUpgradedOnly && (upgradedUsedForSettlement || upgradedNotUsedForSettlement);

            // Line-item IDs are merged only for upgraded items with a non-empty set. The union is
            // wrapped in a new ReadOnlySet instead of changing the existing one.
            if ((upgradedUsedForSettlement || upgradedNotUsedForSettlement) &&
                upgradedByLinIDs != null && upgradedByLinIDs.Count > 0)
            {
                if (UpgradedByLineItemIDs == null)
                {
                    UpgradedByLineItemIDs = new ReadOnlySet<int>(upgradedByLinIDs);
                }
                else
                {
                    UpgradedByLineItemIDs = new ReadOnlySet<int>(
                        UpgradedByLineItemIDs.Union(upgradedByLinIDs));
                }
            }
        }

        /// <summary>
        /// Merges a whole peer, such as another instance of the same component; a null peer is
        /// ignored. Unlike the item-level Add, BSC amounts are summed here, so peers holding 10 and
        /// 15 give 25.
        /// </summary>
        public void Add(ComponentInfo peer)
        {
            if (peer == null)
            {
                return;
            }

            _bscAmt += peer._bscAmt;
            _bscIsOP = _bscIsOP || peer._bscIsOP;
            ApplyBsc = ApplyBsc || peer.ApplyBsc;

            _bscPwiOnly = _bscPwiOnly && peer.BscIsPwiOnly;
            _atLeastOneItemIsAddlUpgrdCov =
                _atLeastOneItemIsAddlUpgrdCov || peer._atLeastOneItemIsAddlUpgrdCov;
            _atLeastOneItemIsPwi = _atLeastOneItemIsPwi || peer._atLeastOneItemIsPwi;
            _bscIsAddlUpgrdCovOnly =
                _bscIsAddlUpgrdCovOnly && peer._bscIsAddlUpgrdCovOnly;
            BscIsUpgradedUsedForSettlementOnly =
                BscIsUpgradedUsedForSettlementOnly && peer.BscIsUpgradedUsedForSettlementOnly;
            BscIsUpgradedOnly =
                BscIsUpgradedOnly && peer.BscIsUpgradedOnly;
            _atLeastOneItemTaxable = _atLeastOneItemTaxable || peer._atLeastOneItemTaxable;
            _atLeastOneItemNonCredit = _atLeastOneItemNonCredit || peer._atLeastOneItemNonCredit;

            // Add other values.
            if (_upgradedAmtsNotUsedForSettlement == null &&
                peer._upgradedAmtsNotUsedForSettlement != null)
            {
                // When only the peer has a bucket, it is duplicated through the
                // ComponentInfoAmounts copy constructor rather than sharing the peer's object.
                // When only this instance has one, ComponentInfoAmounts.Add returns at once for
                // the null peer bucket, leaving it unchanged.
                _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(
                    peer._upgradedAmtsNotUsedForSettlement);
            }
            else if (_upgradedAmtsNotUsedForSettlement != null)
            {
                _upgradedAmtsNotUsedForSettlement.Add(peer._upgradedAmtsNotUsedForSettlement);
            }

            if (_nonPwiAmts == null && peer._nonPwiAmts != null)
            {
                _nonPwiAmts = new ComponentInfoAmounts(
                    peer._nonPwiAmts);
            }
            else if (_nonPwiAmts != null)
            {
                _nonPwiAmts.Add(peer._nonPwiAmts);
            }

            if (_pwiAmts == null && peer._pwiAmts != null)
            {
                _pwiAmts = new ComponentInfoAmounts(
                    peer._pwiAmts);
            }
            else if (_pwiAmts != null)
            {
                _pwiAmts.Add(peer._pwiAmts);
            }

            foreach (int id in peer._covIDs)
            {
                if (!_covIDs.Contains(id))
                {
                    _covIDs.Add(id);
                }
            }

            // The line-item ID set follows the same copy-or-union pattern, and a null on the peer
            // side leaves this set as it is.
            if (UpgradedByLineItemIDs == null && peer.UpgradedByLineItemIDs != null)
            {
                UpgradedByLineItemIDs = new ReadOnlySet<int>(peer.UpgradedByLineItemIDs);
            }
            else if (UpgradedByLineItemIDs != null && peer.UpgradedByLineItemIDs != null)
            {
                UpgradedByLineItemIDs = new ReadOnlySet<int>(
                    UpgradedByLineItemIDs.Union(peer.UpgradedByLineItemIDs));
            }
        }

        /// <summary>
        /// Overwrites this instance with the peer's state; the copy constructor relies on it.
        /// Scalars, flags and _covIDs are replaced outright, while each bucket is reused through
        /// ComponentInfoAmounts.Assign or created when missing.
        /// </summary>
        public void Assign(ComponentInfo peer)
        {
            CmpID = peer.CmpID;
            Div = peer.Div;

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

            // A bucket that is null on the peer is skipped, so any bucket this instance already
            // holds keeps its amounts.
            if (peer._upgradedAmtsNotUsedForSettlement != null)
            {
                if (_upgradedAmtsNotUsedForSettlement != null)
                {
                    _upgradedAmtsNotUsedForSettlement.Assign(peer._upgradedAmtsNotUsedForSettlement);
                }
                else
                {
                    _upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(
                        peer._upgradedAmtsNotUsedForSettlement);
                }
            }

            if (peer._nonPwiAmts != null)
            {
                if (_nonPwiAmts != null)
                {
                    _nonPwiAmts.Assign(peer._nonPwiAmts);
                }
                else
                {
                    _nonPwiAmts = new ComponentInfoAmounts(peer._nonPwiAmts);
                }
            }

            if (peer._pwiAmts != null)
            {
                if (_pwiAmts == null)
                {
                    _pwiAmts = new ComponentInfoAmounts(peer._pwiAmts);
                }
                else
                {
                    _pwiAmts.Assign(peer._pwiAmts);
                }
            }

            _covIDs = new HashSet<int>(peer._covIDs);
            UpgradedByLineItemIDs = new ReadOnlySet<int>(peer.UpgradedByLineItemIDs);
        }

        /// <summary>
        /// Sums the quantity of the selected buckets for one coverage; a covID of -1 makes each
        /// bucket return its total over all coverages. Items added with nonCredit false are stored
        /// negated, so a nonCredit item of 5 and a credit item of 2 on one coverage give 3.
        /// </summary>
        public double GetQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double result = 0;

            if (includeNonPwi && _nonPwiAmts != null)
            {
                result = result + _nonPwiAmts.GetQty(covID);
            }

            if (includePwi && _pwiAmts != null)
            {
                result = result + _pwiAmts.GetQty(covID);
            }

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
            {
                result = result + _upgradedAmtsNotUsedForSettlement.GetQty(covID);
            }

            return result;
        }

        /// <summary>
        /// Convenience overload that totals over every coverage by passing -1.
        /// </summary>
        public double GetQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            return GetQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
        }

        /// <summary>
        /// Uses the same bucket selection and -1 handling as GetQty, over the unadjusted
        /// quantities.
        /// </summary>
        public double GetUnadjustedQty(
            int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double result = 0;

            if (includeNonPwi && _nonPwiAmts != null)
            {
                result = result + _nonPwiAmts.GetUnadjustedQty(covID);
            }

            if (includePwi && _pwiAmts != null)
            {
                result = result + _pwiAmts.GetUnadjustedQty(covID);
            }

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
            {
                result = result + _upgradedAmtsNotUsedForSettlement.GetUnadjustedQty(covID);
            }

            return result;
        }

        /// <summary>
        /// Gets the old version adjusted qty by coverage ID.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetOldVerAdjustedQty(
            int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double result = 0;

            if (includeNonPwi && _nonPwiAmts != null)
            {
                result = result + _nonPwiAmts.GetOldVerAdjustedQty(covID);
            }

            if (includePwi && _pwiAmts != null)
            {
                result = result + _pwiAmts.GetOldVerAdjustedQty(covID);
            }

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
            {
                result = result + _upgradedAmtsNotUsedForSettlement.GetOldVerAdjustedQty(covID);
            }

            return result;
        }

        /// <summary>
        /// Gets the old version adjusted qty.
        /// </summary>
        /// <returns></returns>
        public double GetOldVerAdjustedQty(
            bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            return GetOldVerAdjustedQty(
                -1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
        }

        /// <summary>
        /// Unlike the quantity getters, ComponentInfoAmounts.GetExtendedAmount has no -1 branch, so
        /// covID goes straight to GetAmountByID.
        /// </summary>
        public double GetExtendedAmount(
            int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
        {
            double result = 0;

            if (includeNonPwi && _nonPwiAmts != null)
            {
                result = result + _nonPwiAmts.GetExtendedAmount(covID);
            }

            if (includePwi && _pwiAmts != null)
            {
                result = result + _pwiAmts.GetExtendedAmount(covID);
            }

            if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
            {
                result = result + _upgradedAmtsNotUsedForSettlement.GetExtendedAmount(covID);
            }

            return result;
        }

        /// <summary>
        /// With an existing bucket, the ExtendedAmount setter calls AdjustTotal on its per-coverage
        /// breakdown. With no bucket, a zero amount is ignored. Any other amount creates a bucket
        /// under coverage ID 1 with quantity 1 and unit price |amount|, the sign travelling through
        /// the nonCredit flag, so -40 gives stored quantities of -1.
        /// </summary>
        public void SetNonPwiExtendedAmount(double amount)
        {
            if (_nonPwiAmts != null)
            {
                _nonPwiAmts.ExtendedAmount = amount;
            }
            else if (!SysMath.IsZero(amount))
            {
                _nonPwiAmts = new ComponentInfoAmounts(
                    1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
            }
        }

        /// <summary>
        /// Follows the same rules as SetNonPwiExtendedAmount, applied to the PWI bucket.
        /// </summary>
        public void SetPwiExtendedAmount(double amount)
        {
            if (_pwiAmts != null)
            {
                _pwiAmts.ExtendedAmount = amount;
            }
            else if (!SysMath.IsZero(amount))
            {
                _pwiAmts = new ComponentInfoAmounts(
                    1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
            }
        }

        /// <summary>
        /// Moves the amount from the non-PWI accumulation (if any) to the PWI
        /// accumulation and removes the non-PWI accumulation.
        /// </summary>
        public void MakeNonPwiAmountsPwi()
        {
            if (_nonPwiAmts == null)
            {
                return;
            }
            // With no PWI bucket, the non-PWI bucket is copied as is. Otherwise
            // MakeNonPwiAmtsPwiAndShiftToPwiCovs moves matching coverages across and scales the
            // PWI totals for the rest. Example: PWI qty {A:2} and non-PWI {A:1, B:3}: A's 1 moves
            // over to give A:3, then B's remaining 3 is applied through ProportionallyAdjustTotal
            // to reach a PWI total of 6.
            if (_pwiAmts == null)
            {
                _pwiAmts = new ComponentInfoAmounts(_nonPwiAmts);
            }
            else
            {
                _pwiAmts.MakeNonPwiAmtsPwiAndShiftToPwiCovs(_nonPwiAmts);
            }
            // Dropping the non-PWI bucket afterwards keeps the moved amounts from being counted
            // twice when callers include both buckets.
            _nonPwiAmts = null;
        }

        /// <summary>
        /// Gets the BSC amount for the specified coverage id.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetBscAmt(int covID, Settings.Settings settings)
        {
            // A covID of -1 returns the whole BSC total, and a zero total short-circuits so no
            // breakdown is built. Otherwise the split is recomputed from current quantities on
            // every call, so it reflects items added since PutBscAmt.
            if (covID == -1)
            {
                return _bscAmt;
            }

            if (_bscAmt == 0)
            {
                return _bscAmt;
            }

            BreakdownByIdDoubleVal bscCovBD = GetBscCovBD(settings);
            return bscCovBD.GetAmountByID(covID);
        }

        /// <summary>
        /// Splits _bscAmt across _covIDs in proportion to each coverage's old-version adjusted
        /// quantity summed over all three buckets. It leaves out special coverages when
        /// contributions are mixed, then reconciles the rounded shares to the total.
        /// </summary>
        private BreakdownByIdDoubleVal GetBscCovBD(Settings.Settings settings)
        {
            BreakdownByIdDoubleVal bscAmtByCov = new BreakdownByIdDoubleVal();

            // A zero total quantity would divide by zero in SetBscCoverageAmt, so an empty
            // breakdown is returned instead.
            double totQty = GetOldVerAdjustedQty(true, true, true);
            if (totQty == 0)
            {
                return bscAmtByCov;
            }

            // These are true only for a mixed component, where some contributions were additional
            // upgrade coverage or PWI but not all. When every contribution was PWI, _bscPwiOnly is
            // true and no coverage is left out for being PWI.
            bool atLeastOneItemAddlUpgrdCov = (!_bscIsAddlUpgrdCovOnly && _atLeastOneItemIsAddlUpgrdCov);
            bool atLeastOneItemPwi = (!_bscPwiOnly && _atLeastOneItemIsPwi);

            foreach (int covID in _covIDs)
            {
                // In the mixed case a coverage is left out when it appears in
                // settings.AdditionalUpgradeCovs. It is also left out when it holds a non-zero PWI
                // old-version quantity and the estimate reports the Defect27_4ResetReprice flag.
                if ((atLeastOneItemAddlUpgrdCov && settings.AdditionalUpgradeCovs.ContainsKey(covID))
                    || (atLeastOneItemPwi
                        && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false))
                        && settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_4ResetReprice)))
                {
                    // Set with 0 removes the coverage from the breakdown, so the fallback below
                    // runs when no coverage got a share.
                    bscAmtByCov.Set(covID, 0);
                    continue;
                }

                // Example: with _bscAmt 100 and totQty 10, coverage A at quantity 4 and B at 6 get
                // shares of 40 and 60.
                SetBscCoverageAmt(ref bscAmtByCov, covID, settings, totQty);
            }

            // If all coverages were additional upgrade coverages or
            // PWI coverages, get a proportional BSC amount across the
            // non-special coverages.
            if (bscAmtByCov.Count == 0)
            {
                foreach (int covID in _covIDs)
                {
                    // In the fallback, only coverages carrying both PWI and non-PWI quantity
                    // qualify, and only in the mixed-PWI case. With no such coverage the breakdown
                    // stays empty.
                    if ((!atLeastOneItemAddlUpgrdCov || !settings.AdditionalUpgradeCovs.ContainsKey(covID))
                        && atLeastOneItemPwi
                        && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false))
                        && !SysMath.IsZero(GetOldVerAdjustedQty(covID, true, false, false)))
                    {
                        SetBscCoverageAmt(ref bscAmtByCov, covID, settings, totQty);
                    }
                }
            }

            // Rounding each share to two places can leave the sum slightly off: 100 over three
            // equal coverages gives 33.33 each, 99.99 in all. This step reconciles the breakdown
            // to _bscAmt, choosing ProportionallyAdjustTotal or AdjustTotal by the
            // Defect27_2ResetReprice flag.
            if (settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
            {
                bscAmtByCov.ProportionallyAdjustTotal(_bscAmt, 2);
            }
            else
            {
                bscAmtByCov.AdjustTotal(_bscAmt);
            }

            return bscAmtByCov;
        }

        private void SetBscCoverageAmt(
            ref BreakdownByIdDoubleVal bscAmtByCov, int covID, Settings.Settings settings, double totQty)
        {
            // The share is _bscAmt × coverage quantity ÷ totQty, rounded to two decimals. totQty
            // is non-zero here because GetBscCovBD returns early on zero.
            double covQty = GetOldVerAdjustedQty(covID, true, true, true);
            // Under the Defect27_2ResetReprice flag, a coverage whose credits outweigh its items,
            // e.g. quantity -2, gets a zero share instead of a negative one.
            if (SysMath.IsNegative(covQty) && settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice)) covQty = 0;
            bscAmtByCov.Set(
                covID,
                SysMath.Round(_bscAmt * (covQty / totQty), 2));
        }

        /// <summary>
        /// Gets the BSC amount.
        /// </summary>
        /// <returns></returns>
        public double GetBscAmt(Settings.Settings settings)
        {
            return GetBscAmt(-1, settings);
        }

        /// <summary>
        /// Gets the BSC amount for the specified coverage id.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetBscPWIAmt(int covID, Settings.Settings settings)
        {
            // The PWI share is the coverage's full BSC share when every contribution was PWI, and
            // 0 otherwise, so mixed components get no PWI-specific split here.
            if (BscIsPwiOnly)
            {
                return GetBscAmt(covID, settings);
            }

            return 0;
        }

        /// <summary>
        /// Returns a coverage's BSC share divided by the BSC total, so 40 of 100 gives 0.4. Without
        /// a BSC amount it falls back to quantity share, so 4 of 10 gives 0.4, and to 0 when the
        /// total is zero. For -1 the total quantity itself is returned, not a ratio.
        /// </summary>
        public double GetBscQtyFrac(int covID, Settings.Settings settings)
        {
            double totQty = GetOldVerAdjustedQty(true, true, true);

            // All coverage IDs.
            if (covID == -1)
            {
                return totQty;
            }

            // There is no BSC amount.  The qty frac is based on coverage's percentage
            // of total qty.
            double bscAmt = GetBscAmt(settings);

            if (bscAmt == 0)
            {
                if (totQty == 0)
                {
                    return 0;
                }

                return GetOldVerAdjustedQty(covID, true, true, true) / totQty;
            }

            return GetBscAmt(covID, settings) / bscAmt;
        }

        /// <summary>
        /// Assign the BSC amount.
        /// </summary>
        /// <returns></returns>
        public void PutBscAmt(double amount)
        {
            // Replaces the amount rather than adding to it; Add(ComponentInfo) is where BSC
            // amounts are summed.
            _bscAmt = amount;
        }

        #endregion Methods

        #region Properties

        public int CmpID { get; private set; }
        public int FakeCmpOrigID { set => _fakeCmpOrigID = value; }

        public string Div { get; private set; }

        public bool BscIsOP { set =>  _bscIsOP = value; }

        /// <summary>
        /// Flag to indicate whether the BSC is for PWI items only.
        /// </summary>
        /// <value></value>
        public bool BscIsPwiOnly { get { return _bscPwiOnly; } set { _bscPwiOnly = value; } }

        /// <summary>
        /// Flag to indicate whether the BSC is for additional upgrade coverages only.
        /// </summary>
        /// <value></value>
        public bool BscIsAdditionalUpgradeCoverageOnly
        {
            // This setter, like the BscIsPwiOnly one, overrides the value built up by ANDing in
            // Add.
            get { return _bscIsAddlUpgrdCovOnly; } set { _bscIsAddlUpgrdCovOnly = value; }
        }

        /// <summary>
        /// Flag to indicate whether the BSC is for upgraded items that are used
        /// for settlement.
        /// </summary>
        /// <value></value>
        public bool BscIsUpgradedUsedForSettlementOnly { get; private set; }

        /// <summary>
        /// Flag to indicate whether the BSC is for upgraded items.
        /// </summary>
        /// <value></value>
        public bool BscIsUpgradedOnly { get; private set; }

        public bool ApplyBsc { get; private set; }

        /// <summary>
        /// IDs of items that created matches from the instance of a component.
        /// </summary>
        public IReadOnlySet<int> UpgradedByLineItemIDs { get; private set; }

        private bool ContractorSupplied { set => _contractorSupplied = value; }

        /// <summary>
        /// These public setters bypass the OR merging done in Add, so they can clear a flag that
        /// contributions have set.
        /// </summary>
        public bool AtLeastOneItemTaxable { get => _atLeastOneItemTaxable; set => _atLeastOneItemTaxable = value; }
        public bool AtLeastOneItemNonCredit { get => _atLeastOneItemNonCredit; set => _atLeastOneItemNonCredit = value; }
        #endregion Properties
    }
}
