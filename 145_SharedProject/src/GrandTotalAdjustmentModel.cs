/*
 * Wraps a GrandTotalAdjustments built from the estimate data and passes its computed totals
 * straight through. It also tracks whether the user changed the comparable estimates or the
 * adjusted grand total. Single-item comparable edits are saved to the wrapped object at once and
 * then raise ComparableAverageChanged. The adjusted grand total setters only mark the model as
 * changed. SaveGrandTotalValues and ClearGrandTotalValues both reset the two flags, so IsChanged
 * reports edits made since the last save or clear.
 */
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Project
{
    public class GrandTotalAdjustmentModel
    {
        private GrandTotalAdjustments _grandTotalAdjustment;

        private bool _comparableEstimatesChanged = false;
        private bool _adjustedGrandTotalChanged = false;

        /// <summary>
        /// Invoked after each successful add, update or removal of one comparable, once that change
        /// has been saved; SetComparableEstimates and ClearComparableEstimates never invoke it.
        /// </summary>
        public Action ComparableAverageChanged = null;

        public GrandTotalAdjustmentModel(EstData estData)
        {
            _grandTotalAdjustment = new GrandTotalAdjustments(estData);

        }

        /// <summary>
        /// Builds a new list on each call from the wrapped object's key/value pairs, passing key
        /// then value to ComparableEstimate, in the order they are returned.
        /// </summary>
        public List<ComparableEstimate> GetComparableEstimates()
        {
            var keyValuePairs = _grandTotalAdjustment.GetComparableEstimates();

            var comparableEstimates = keyValuePairs.Select( keyPair =>
            {
                return new ComparableEstimate(keyPair.Key, keyPair.Value);
            } ).ToList();

            return comparableEstimates;
        }

        /// <summary>
        /// Constant 4; AddComparableEstimate in this class does not compare against it.
        /// </summary>
        public int MaxComparables => 4;

        /// <summary>
        /// Asks the wrapped object for its comparables on every read, so the count follows
        /// additions and removals at once.
        /// </summary>
        public int ComparableEstimatesCount =>
            _grandTotalAdjustment.GetComparableEstimates().Length;

        public double Labor => _grandTotalAdjustment.Labor;

        public double Material => _grandTotalAdjustment.Material;

        public double Equipment => _grandTotalAdjustment.Equipment;

        public double Other => _grandTotalAdjustment.Other;

        public double Taxes => _grandTotalAdjustment.Taxes;

        public double TaxPercent => _grandTotalAdjustment.TaxPercent;

        public double OtherAdjustments => _grandTotalAdjustment.OtherAdjustments;

        public double Subtotal => _grandTotalAdjustment.Subtotal;

        public double Adjustment => _grandTotalAdjustment.Adjustment;

        public double SubtotalAfterAdjustment => _grandTotalAdjustment.SubtotalAfterAdjustment;

        public double Excess => _grandTotalAdjustment.Excess;

        public double ComparableAverage => _grandTotalAdjustment.ComparableAverage;

        public double BaseGrandTotal => _grandTotalAdjustment.BaseGrandTotal;

        public double HomeownerTotal => _grandTotalAdjustment.HomeownerTotal;

        public double ContractorTotal => _grandTotalAdjustment.ContractorTotal;

        public double AdjustedGrandTotal => _grandTotalAdjustment.AdjustedGTAmt;

        public double PercentAdjusted => _grandTotalAdjustment.AdjustedGTPercent;

        /// <summary>
        /// Only ClearGrandTotalValues and SaveGrandTotalValues clear both flags;
        /// ClearComparableEstimates clears only the comparable flag.
        /// </summary>
        public bool IsChanged => _comparableEstimatesChanged || _adjustedGrandTotalChanged;

        #region Setting

        /// <summary>
        /// The flag, the save and the event all happen only when the wrapped add returns true; a
        /// rejected add changes nothing here.
        /// </summary>
        public bool AddComparableEstimate(string name, double amount)
        {
            bool result = _grandTotalAdjustment.AddComparableEstimate(name, amount);
            if (result)
            {
                _comparableEstimatesChanged = true;
                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }
            return result;
        }
        public bool UpdateComparableEstimate(int index, string name, double amount)
        {
            bool result = _grandTotalAdjustment.UpdateComparableEstimate(index, name, amount);
            if (result)
            {
                _comparableEstimatesChanged = true;
                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }
            return result;
        }
        public bool RemoveEstimateAt(int index)
        {
            bool result = _grandTotalAdjustment.RemoveEstimateAt(index);
            if (result)
            {
                _comparableEstimatesChanged = true;
                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }
            return result;
        }

        /// <summary>
        /// Because of the &amp;&amp;, the wrapped setter is not called at all when the amount
        /// already equals AdjustedGTAmt; for example 500.0 against a stored 500.0 returns false
        /// without a call.
        /// </summary>
        public bool SetAdjustedGrandTotalAmt(double amount)
        {
            // An equal value, or a rejected set, leaves the changed flag as it was.
            bool changed = !_grandTotalAdjustment.AdjustedGTAmt.Equals(amount) && _grandTotalAdjustment.SetAdjustedGrandTotalAmt(amount);
            _adjustedGrandTotalChanged |= changed;
            return changed;
        }

        /// <summary>
        /// Same rule against AdjustedGTPercent: a percent equal to the stored one is neither passed
        /// on nor counted as a change, and the |= below never clears an earlier change.
        /// </summary>
        public bool SetAdjustedGrandTotalPercent(double percent)
        {
            bool changed = !_grandTotalAdjustment.AdjustedGTPercent.Equals(percent) && _grandTotalAdjustment.SetAdjustedGrandTotalPercent(percent);
            _adjustedGrandTotalChanged |= changed;
            return changed;
        }

        public void ClearGrandTotalValues()
        {
            _grandTotalAdjustment.ClearGrandTotalValues();

            _adjustedGrandTotalChanged = false;
            _comparableEstimatesChanged = false;
        }

        public void SaveGrandTotalValues()
        {
            _grandTotalAdjustment.SaveGrandTotalValues();
            _adjustedGrandTotalChanged = false;
            _comparableEstimatesChanged = false;
        }

        public void ClearComparableEstimates()
        {
            // The count is read once, then index 0 is removed that many times, emptying the list
            // from the front; removal results are ignored, nothing is saved, no event fires, and
            // the comparable flag is reset rather than set.
            int count = _grandTotalAdjustment.GetComparableEstimates().Length;
            for (int i = 0; i < count; i++)
            {
                _grandTotalAdjustment.RemoveEstimateAt(0);
            }
            _comparableEstimatesChanged = false;
        }

        public void SetComparableEstimates(List<ComparableEstimate> newEstimates)
        {

            // Replaces the whole list by clearing it and then adding each new estimate in order;
            // add results are ignored and SaveGTAComparableEstimates is not called, yet the flag
            // is set to true afterwards even for an empty input.
            ClearComparableEstimates();

            foreach (ComparableEstimate tcEstimates in newEstimates)
            {
                _grandTotalAdjustment.AddComparableEstimate(tcEstimates.EstimateName, tcEstimates.EstimateAmount);
            }

            _comparableEstimatesChanged = true;
        }


        #endregion Setting
    }
}
