using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Per-coverage quantities and extended cost for one bucket. The sign is chosen when the values
    /// are recorded, so all later totals are plain sums.
    /// </summary>
    internal class ComponentInfoAmounts
    {
        private BreakdownByIdDoubleVal _qty = null;
        private BreakdownByIdDoubleVal _unadjustedQty = null;
        private BreakdownByIdDoubleVal _oldVerAdjustedQty = null;
        private BreakdownByIdDoubleVal _extAmount = null;

        #region Ctors

        public ComponentInfoAmounts(
            int covID, double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice, bool nonCredit)
        {
            _qty = new BreakdownByIdDoubleVal();
            _unadjustedQty = new BreakdownByIdDoubleVal();
            _oldVerAdjustedQty = new BreakdownByIdDoubleVal();
            _extAmount = new BreakdownByIdDoubleVal();

            // Credit items are stored negated, both quantity and cost, so they net against regular
            // items in every total. Example: 5 added and 2 credited on one coverage give a
            // quantity of 3.
            if (nonCredit)
            {
                _extAmount.Set(
                    covID, Calculate.ExtendedCost(unitPrice, qty, null));
                _qty.Set(covID, qty);
                _unadjustedQty.Set(covID, unadjustedQty);
                _oldVerAdjustedQty.Set(covID, oldVerAdjustedQty);
            }
            else
            {
                _extAmount.Set(
                    covID, Calculate.ExtendedCost(unitPrice, -qty, null));
                _qty.Set(covID, -qty);
                _unadjustedQty.Set(covID, -unadjustedQty);
                _oldVerAdjustedQty.Set(covID, -oldVerAdjustedQty);
            }
        }

        public ComponentInfoAmounts(ComponentInfoAmounts peer)
        {
            Assign(peer);
        }

        #endregion Ctors

        #region Methods

        public void Add(
            int covID, double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice, bool nonCredit)
        {
            if (nonCredit)
            {
                _extAmount.Add(
                    covID, Calculate.ExtendedCost(unitPrice, qty, null));
                _qty.Add(covID, qty);
                _unadjustedQty.Add(covID, unadjustedQty);
                _oldVerAdjustedQty.Add(covID, oldVerAdjustedQty);
            }
            else
            {
                _extAmount.Add(
                    covID, Calculate.ExtendedCost(unitPrice, -qty, null));
                _qty.Add(covID, -qty);
                _unadjustedQty.Add(covID, -unadjustedQty);
                _oldVerAdjustedQty.Add(covID, -oldVerAdjustedQty);
            }
        }

        public void Add(ComponentInfoAmounts peer)
        {
            if (peer == null)
            {
                return;
            }

            _extAmount.Add(peer._extAmount);
            _qty.Add(peer._qty);
            _unadjustedQty.Add(peer._unadjustedQty);
            _oldVerAdjustedQty.Add(peer._oldVerAdjustedQty);
        }

        /// <summary>
        /// Builds new breakdowns from peer's, so the two instances share no storage. peer must not
        /// be null.
        /// </summary>
        public void Assign(ComponentInfoAmounts peer)
        {
            _extAmount = new BreakdownByIdDoubleVal(peer._extAmount);
            _qty = new BreakdownByIdDoubleVal(peer._qty);
            _unadjustedQty = new BreakdownByIdDoubleVal(peer._unadjustedQty);
            _oldVerAdjustedQty = new BreakdownByIdDoubleVal(peer._oldVerAdjustedQty);
        }

        /// <summary>
        /// Get the quantity by coverage ID.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetQty(int covID)
        {
            if (covID == -1)
            {
                return _qty.GetTotal();
            }

            return _qty.GetAmountByID(covID);
        }

        /// <summary>
        /// Get the quantity by coverage ID.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetUnadjustedQty(int covID)
        {
            if (covID == -1)
            {
                return _unadjustedQty.GetTotal();
            }

            return _unadjustedQty.GetAmountByID(covID);
        }

        /// <summary>
        /// Get the quantity by coverage ID.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetOldVerAdjustedQty(int covID)
        {
            if (covID == -1)
            {
                return _oldVerAdjustedQty.GetTotal();
            }

            return _oldVerAdjustedQty.GetAmountByID(covID);
        }

        /// <summary>
        /// Gets the extended amount, or sets it to the specified value.
        /// </summary>
        /// <value></value>
        public double ExtendedAmount
        {
            get { return _extAmount.GetTotal(); }
            // Setting this rescales the per-coverage amounts to a new total. It does not add a
            // value.
            set { _extAmount.AdjustTotal(value); }
        }

        /// <summary>
        /// Gets the extended amount for the specified coverage ID.
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetExtendedAmount(int covID)
        {
            return _extAmount.GetAmountByID(covID);
        }

        /// <summary>
        /// Moves the amounts to this instance and shifts them to the appropriate
        /// coverage totals as applicable.
        /// </summary>
        /// <param name="nonPwiAmts">Non-PWI amounts.</param>
        public void MakeNonPwiAmtsPwiAndShiftToPwiCovs(ComponentInfoAmounts nonPwiAmts)
        {
            // The non-PWI breakdowns passed in are emptied of matched coverages as a side effect,
            // so the caller must not use them afterwards.
            if (nonPwiAmts == null)
            {
                return;
            }

            // Determine if there are any PWI coverages for non-PWI values.
            List<int> nonPwiCovIDs = new List<int>();
            // The coverage IDs are collected first because the loop below removes entries from
            // nonPwiAmts._qty.
            int count = nonPwiAmts._qty.Count;
            for (int n = 0; n < count; n++)
            {
                nonPwiCovIDs.Add(nonPwiAmts._qty.GetNthID(n));
            }

            // Loop through the items in _qty, using _qty as the master list of
            // coverage IDs.
            count = _qty.Count;
            // Only coverages present in the PWI quantities are matched. Quantity and cost for a
            // matched coverage move together, keeping each coverage's cost paired with its
            // quantity.
            for (int n = 0; n < count; n++)
            {
                int covID = _qty.GetNthID(n);
                // Did we find a non-PWI coverage for this PWI value?
                if (nonPwiCovIDs.Contains(covID))
                {
                    // Yes, it's fine as we'll have the right adjust-to value
                    // on the coverage level.
                    AddToRemoveFrom(ref _qty, ref nonPwiAmts._qty, covID);
                    AddToRemoveFrom(ref _unadjustedQty, ref nonPwiAmts._unadjustedQty, covID);
                    AddToRemoveFrom(ref _oldVerAdjustedQty, ref nonPwiAmts._oldVerAdjustedQty, covID);
                    AddToRemoveFrom(ref _extAmount, ref nonPwiAmts._extAmount, covID);
                    nonPwiCovIDs.Remove(covID);
                }
            }

            // Non-PWI coverages with no PWI match are not added as new coverages. Their total is
            // spread over the existing PWI coverages.
            if (nonPwiCovIDs.Count > 0)
            {
                ShiftRemainingNonPwiAmts(_qty, nonPwiAmts._qty);
                ShiftRemainingNonPwiAmts(_unadjustedQty, nonPwiAmts._unadjustedQty);
                ShiftRemainingNonPwiAmts(_oldVerAdjustedQty, nonPwiAmts._oldVerAdjustedQty);
                ShiftRemainingNonPwiAmts(_extAmount, nonPwiAmts._extAmount);
            }
        }

        private static void AddToRemoveFrom(
            ref BreakdownByIdDoubleVal addTo, ref BreakdownByIdDoubleVal removeFrom, int covID)
        {
            addTo.Add(covID, removeFrom.GetAmountByID(covID));
            removeFrom.Remove(covID);
        }
        
        private static void ShiftRemainingNonPwiAmts(
            BreakdownByIdDoubleVal pwiAmts, BreakdownByIdDoubleVal nonPwiAmts)
        {
            // Example: PWI amounts of 6 and 4 with 5 left over become 9 and 6, a new total of 15
            // in the same 3:2 ratio. A leftover of zero leaves the amounts unchanged.
            double pwiAdjustToValue = nonPwiAmts.GetTotal();
            if (!SysMath.IsZero(pwiAdjustToValue))
            {
                // We have a new adjust-to value for the PWI.  All other
                // adjust-to values will be shifted proportionally to
                // maintain balance.
                pwiAmts.ProportionallyAdjustTotal(pwiAmts.GetTotal() + pwiAdjustToValue, null);
            }
        }
        #endregion Methods

    }
}
