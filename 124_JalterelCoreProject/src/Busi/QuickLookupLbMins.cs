/*
 * Tracks labor minimums for an estimate and keeps a running Total of how much each one still adds
 * after subtracting the labor of the items attached to it. Each entry starts at the minimum's full
 * amount and is lowered by each attached item's labor. Whenever an entry changes, the code first
 * reads the amount it was contributing, then changes it, then passes the old amount to
 * AdjustLaborMinimumsTotal so that Total moves only by the difference. The contributed amount
 * comes from the minimum document: it is zero when the minimum is not applied or is
 * filter-excluded, equals the locked amount when one is set, and otherwise is the adjusted amount
 * floored at zero.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    public class QuickLookupLbMins
    {
        private Dictionary<int, QuickLookupLbMin> _qlLbMins;
        private EstDataBase _estData;
        private double _total;

        public QuickLookupLbMins(EstDataBase estData)
        {
            _qlLbMins = new Dictionary<int, QuickLookupLbMin>();
            _estData = estData;
            _total = 0;
        }

        public QuickLookupLbMins(QuickLookupLbMins peer)
        {
            // The copy gets its own dictionary, so adding or removing keys in one instance does
            // not change the other.
            _qlLbMins = new Dictionary<int, QuickLookupLbMin>(peer._qlLbMins);
            _estData = peer._estData;
            _total = peer._total;
        }

        public double Total { get { return _total; } private set { _total = value; } }
        public void AddLaborMinimum(IMinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi, bool filterExcluded)
        {
            QuickLookupLbMin qlLbMin;
            int laborMin = minDoc.ID;
            double laborMinimumAmount = minDoc.GetAmount();
            // The estimate-wide exclusion setting overrides the caller's flag.
            filterExcluded = filterExcluded || _estData.AreLaborMinimumsFilterExcluded();
            if (!_qlLbMins.TryGetValue(laborMin, out qlLbMin))
            {

                qlLbMin = new QuickLookupLbMin { RefID = laborMin, AdjustedAmount = laborMinimumAmount, Apply = minDoc.Apply };
                _qlLbMins.Add(laborMin, qlLbMin);
                // The full minimum goes into Total once, the first time the entry is applied and
                // not excluded. BaseAmountInitialized stops a later call from adding it again.
                if (qlLbMin.Apply && filterExcluded == false)
                {
                    Total += laborMinimumAmount;
                    qlLbMin.BaseAmountInitialized = true;
                }
            }
            else if (qlLbMin.Apply && filterExcluded == false && qlLbMin.BaseAmountInitialized == false)
            {
                Total += laborMinimumAmount;
                qlLbMin.BaseAmountInitialized = true;
            }

            qlLbMin.AddItemUsingThisLaborMinimum(itemID, itemLaborAmount, pwi, filterExcluded);
            // The old amount must be read before AdjustedAmount changes. Example with the minimum
            // applied, not locked and no filter: minimum 100 and item labor 30 gives Total +100,
            // then old 100 and new 70, so Total ends at 70. A second item with labor 90 gives an
            // adjusted amount of -20, floored to 0, so Total drops by 70 to 0.
            var oldAmount = GetAdjustedAmount(laborMin);
            qlLbMin.AdjustedAmount = qlLbMin.AdjustedAmount - itemLaborAmount;
            AdjustLaborMinimumsTotal(oldAmount, laborMin);
        }

        /// <summary>
        /// Registers a minimum that has no items and adds its current contribution to Total. A
        /// refID that is already tracked is left as it is, and BaseAmountInitialized is not set.
        /// </summary>
        public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
        {
            QuickLookupLbMin qlLbMin;
            if (!_qlLbMins.TryGetValue(refID, out qlLbMin))
            {
                qlLbMin = new QuickLookupLbMin { RefID = refID, AdjustedAmount = laborMinimumAmount, Apply = apply };
                _qlLbMins.Add(refID, qlLbMin);
                AdjustLaborMinimumsTotal(0, refID);
            }
        }

        /// <summary>
        /// Returns true only when the entry was dropped. That happens when it is not locked and its
        /// last item is gone.
        /// </summary>
        public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
        {
            var explucedOrRemoved = false;
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(refID, out qlLbMin))
            {
                qlLbMin.RemoveItemUsingThisLaborMinimum(itemID);
                // Rebuilds the adjusted amount from the document and the remaining items, updating
                // Total before the entry may be dropped.
                RecalculateLaborMinimumAdjustedAmount(qlLbMin);
                if (!locked && qlLbMin.ItemIDsUsingThisLaborMinimum.Count == 0)
                {
                    // Passing twice the current amount makes Total change by A - 2A = -A. For
                    // example, with A = 40, Total falls by 40.
                    AdjustLaborMinimumsTotal(2 * GetAdjustedAmount(refID), refID); //cheap way to subtract labormin entirely if it is not locked
                    _qlLbMins.Remove(refID);
                    explucedOrRemoved = true;
                }
            }
            return explucedOrRemoved;
        }
        public void RemoveLaborMinimum(int refID)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(refID, out qlLbMin))
            {
                // The IDs are copied first because each removal changes the entry's item
                // dictionary.
                var itemsIds = new List<int>();
                foreach (var item in qlLbMin.ItemIDsUsingThisLaborMinimum)
                {
                    itemsIds.Add(item.Key);
                }
                // An entry with no items is still removed, by a single call with itemID 0.
                if (itemsIds.Count == 0)
                {
                    RemoveLaborMinimum(refID, 0, false);
                }
                foreach (var itemId in itemsIds)
                {
                    RemoveLaborMinimum(refID, itemId, false);
                }
            }
        }

        public bool GetLaborMinimumItems(int laborMinID, out Dictionary<int, QuickLookupLbMinItemInfo> items)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
            {
                // The caller gets the entry's own dictionary, not a copy, so changes to it affect
                // this lookup.
                items = qlLbMin.ItemIDsUsingThisLaborMinimum;
                return true;
            }
            items = null;
            return false;
        }

        public void RecalculateLaborMinimumAdjustedAmount(int laborMinID)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
            {
                RecalculateLaborMinimumAdjustedAmount(qlLbMin);
            }
        }

        public void RecalculateLaborMinimumAdjustedAmount(QuickLookupLbMin qlLbMin)
        {
            IMinimumDoc labMinDoc;
            // If the document is not found, nothing changes, including Total.
            if (_estData.Estimate.Get(qlLbMin.RefID, out labMinDoc))
            {
                var oldAmount = GetPreviousAdjustedAmount(labMinDoc.ID);
                qlLbMin.Apply = labMinDoc.Apply;
                qlLbMin.AdjustedAmount = labMinDoc.Amount;
                foreach (var item in qlLbMin.ItemIDsUsingThisLaborMinimum)
                {
                    // When the filter is active, labor from filter-excluded items does not lower
                    // the minimum.
                    if (_estData.Estimate.EstFilter.Active && item.Value.FilterExcluded)
                    {
                        continue;
                    }
                    qlLbMin.AdjustedAmount = qlLbMin.AdjustedAmount - item.Value.LaborAmount;
                }
                AdjustLaborMinimumsTotal(oldAmount, qlLbMin.RefID);
            }
        }

        public double GetAdjustedAmount(int laborMinimumID)
        {
            return GetAdjustedAmount(laborMinimumID, true);
        }

        public double GetAdjustedAmount(int laborMinimumID, bool useApply)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin))
            {

                IMinimumDoc labMinDoc;
                if (_estData.Estimate.Get(laborMinimumID, out labMinDoc))
                {
                    // When the filter is active, the minimum counts as excluded in two cases. The
                    // first is when the estimate's setting says so, falling back to the general
                    // data provider when that setting is null. The second is when every attached
                    // item is excluded.
                    var filterExcluded = _estData.Estimate.EstFilter.Active
                        && ((_estData.Estimate.EstFilter.ExcludeLaborMinimumsInFilter ?? _estData.GetGeneralDataProvider().ExcludeLaborMinimumsInFilter())
                        || IsLaborMinimumFilterExcluded(laborMinimumID));

                    // && binds tighter than ||, so filter exclusion returns zero even when
                    // useApply is false.
                    if (useApply && !labMinDoc.Apply || filterExcluded)
                    {
                        return 0.0;
                    }
                    if (labMinDoc.LockedAmount != null)
                    {
                        return labMinDoc.LockedAmount.Value;
                    }
                }
                // Also reached when the document is missing, in which case Apply, lock and filter
                // are not checked.
                return SysMath.AtLeastZero(qlLbMin.AdjustedAmount);
            }
            return 0.0;
        }


        /// <summary>
        /// Mirrors GetAdjustedAmount(id, true), except that Apply is taken from the cached entry
        /// rather than the document.
        /// </summary>
        private double GetPreviousAdjustedAmount(int laborMinimumID)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin))
            {

                IMinimumDoc labMinDoc;
                if (_estData.Estimate.Get(laborMinimumID, out labMinDoc))
                {
                    var filterExcluded = _estData.Estimate.EstFilter.Active
                        && ((_estData.Estimate.EstFilter.ExcludeLaborMinimumsInFilter ?? _estData.GetGeneralDataProvider().ExcludeLaborMinimumsInFilter())
                        || IsLaborMinimumFilterExcluded(laborMinimumID));

                    if (!qlLbMin.Apply || filterExcluded)
                    {
                        return 0.0;
                    }
                    if (labMinDoc.LockedAmount != null)
                    {
                        return labMinDoc.LockedAmount.Value;
                    }
                }
                return SysMath.AtLeastZero(qlLbMin.AdjustedAmount);
            }
            return 0.0;
        }

        public bool AreItemsAttachedToLaborMin(int laborMinID, out List<int> items)
        {
            items = new List<int>();
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
            {
                foreach (var item in qlLbMin.ItemIDsUsingThisLaborMinimum)
                {
                    items.Add(item.Key);
                }
            }
            return items.Count > 0;
        }

        /// <summary>
        /// An entry with no items returns true with an empty list. Items whose document is missing,
        /// or that are filter-excluded while the filter is active, are left out.
        /// </summary>
        public bool AreUnfilteredItemsAttachedToLaborMin(int laborMinId, out List<int> items)
        {
            items = new List<int>();
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(laborMinId, out qlLbMin))
            {
                if (qlLbMin.ItemIDsUsingThisLaborMinimum.Count == 0)
                {
                    return true;
                }
                var itemIds = qlLbMin.ItemIDsUsingThisLaborMinimum.Select(keyValuePair => keyValuePair.Key).ToList();
                foreach (var itemId in itemIds)
                {
                    IItemDoc itemDoc;
                    if (!_estData.Estimate.Get(itemId, out itemDoc))
                    {
                        continue;
                    }
                    if (_estData.Estimate.EstFilter.Active && itemDoc.FilterExcluded)
                    {
                        continue;
                    }
                    items.Add(itemId);
                }
            }
            return items.Count > 0;
        }

        public bool AreItemsAttachedToLaborMinAllPwi(int laborMinID)
        {
            QuickLookupLbMin qlLbMin;
            // Returns false for an unknown ID.
            return _qlLbMins.TryGetValue(laborMinID, out qlLbMin) && qlLbMin.AreItemsAttachedToLaborMinAllPwi();
        }

        public double GetItemLaborAmount(int laborMinimumID)
        {
            QuickLookupLbMin qlLbMin;
            // Sums the labor of all attached items, including filter-excluded ones.
            return !_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin) ? 0.0 : qlLbMin.ItemIDsUsingThisLaborMinimum.Sum(item => item.Value.LaborAmount);
        }

        /// <summary>
        /// Does nothing unless the minimum is tracked, its document exists and it is not locked.
        /// </summary>
        public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
        {

            QuickLookupLbMin qlLbMin;
            IMinimumDoc minDoc;
            if (_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin) && _estData.Estimate.Get(laborMinimumID, out minDoc))
            {
                if (minDoc.LockedAmount == null)
                {
                    var oldAmount = GetAdjustedAmount(laborMinimumID);
                    // Positive laborAmtDiff means more item labor, so the minimum shrinks. For
                    // example, an adjusted amount of 20 with a diff of 5 becomes 15 and Total
                    // falls by 5.
                    qlLbMin.AdjustedAmount = qlLbMin.AdjustedAmount - laborAmtDiff;
                    AdjustLaborMinimumsTotal(oldAmount, laborMinimumID);

                    QuickLookupLbMinItemInfo qlLbMinItemInfo;
                    if (qlLbMin.ItemIDsUsingThisLaborMinimum.TryGetValue(itemID, out qlLbMinItemInfo))
                    {
                        // The item's labor is floored at zero and the info is stored back under
                        // itemID. The minimum's AdjustedAmount is not floored here.
                        qlLbMinItemInfo.LaborAmount = SysMath.AtLeastZero(qlLbMinItemInfo.LaborAmount + laborAmtDiff);
                        qlLbMin.ItemIDsUsingThisLaborMinimum[itemID] = qlLbMinItemInfo;
                    }
                }
            }
        }
        /// <summary>
        /// Callers must capture previousAmount before changing the entry, or Total drifts by the
        /// uncounted change.
        /// </summary>
        private void AdjustLaborMinimumsTotal(double previousAmount, int laborMinimumID)
        {
            var adjustedAmount = GetAdjustedAmount(laborMinimumID);
            Total += adjustedAmount - previousAmount;
        }

        private bool IsLaborMinimumFilterExcluded(int lbMinId)
        {
            QuickLookupLbMin qlLbMin;
            if (_qlLbMins.TryGetValue(lbMinId, out qlLbMin))
            {
                // All returns true on an empty item set, so an entry with no items counts as
                // excluded. Untracked IDs return false.
                return qlLbMin.ItemIDsUsingThisLaborMinimum.All(item => item.Value.FilterExcluded);
            }
            return false;
        }
    }
}
