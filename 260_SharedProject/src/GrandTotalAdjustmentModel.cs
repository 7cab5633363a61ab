/*
 * Wraps GrandTotalAdjustments for an editing model, passing the totals straight through and
 * tracking whether anything has been changed. Each successful add, update or removal of a
 * comparable estimate is saved through SaveGTAComparableEstimates and raises
 * ComparableAverageChanged. Adjusted grand total edits only mark the model as changed.
 * SaveGrandTotalValues and ClearGrandTotalValues both reset the two change flags.
 * ClearComparableEstimates and SetComparableEstimates replace the list without saving it or
 * raising the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

namespace Shared.Project
{
	public class GrandTotalAdjustmentModel
	{
        private GrandTotalAdjustments _grandTotalAdjustment;
        /// <summary>
        /// Kept as two separate flags so that IsChanged reports either kind of edit, and so
        /// ClearComparableEstimates can reset one flag without the other.
        /// </summary>
        private bool _comparableEstimatesChanged;
        private bool _adjustedGrandTotalChanged;

        /// <summary>
        /// Raised after every successful add, update or removal of a comparable, once the list has
        /// been saved. ClearComparableEstimates and SetComparableEstimates do not raise it.
        /// </summary>
        public Action ComparableAverageChanged;

        public GrandTotalAdjustmentModel( EstData estData )
		{
            _grandTotalAdjustment = new GrandTotalAdjustments( estData );
		}

        public int MaxComparables => 4;
        /// <summary>
        /// Fetches the comparables array again on each read.
        /// </summary>
        public int ComparableEstimatesCount => _grandTotalAdjustment.GetComparableEstimates().Length;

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
        public bool IsChanged => _comparableEstimatesChanged || _adjustedGrandTotalChanged;


        public List<ComparableEstimate> GetComparableEstimates()
        {
            // Each key/value pair becomes a ComparableEstimate of name and amount. The returned
            // list is a new one, so adding to or removing from it does not change the stored
            // comparables.
            return _grandTotalAdjustment.GetComparableEstimates()
                .Select( keyPair => new ComparableEstimate( keyPair.Key, keyPair.Value ) ).ToList();
        }

        public bool AddComparableEstimate( string name, double amount )
        {
            bool success = _grandTotalAdjustment.AddComparableEstimate( name, amount );

            // A failed add leaves the flag, the saved list and the listeners untouched.
            if( success )
            {
                _comparableEstimatesChanged = true;

                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }

            return success;
        }

        public bool UpdateComparableEstimate( int index, string name, double amount )
        {
            bool success = _grandTotalAdjustment.UpdateComparableEstimate( index, name, amount );

            if( success )
            {
                _comparableEstimatesChanged = true;

                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }

            return success;
        }

        public bool RemoveEstimateAt( int index )
        {
            bool success = _grandTotalAdjustment.RemoveEstimateAt( index );

            if( success )
            {
                _comparableEstimatesChanged = true;

                _grandTotalAdjustment.SaveGTAComparableEstimates();
                ComparableAverageChanged?.Invoke();
            }

            return success;
        }

        public bool SetAdjustedGrandTotalAmt( double amount )
        {
            // Setting the same amount again counts as no change and does not call the setter. A
            // later failed or equal set leaves the flag as it was.
            bool changed = !_grandTotalAdjustment.AdjustedGTAmt.Equals( amount ) &&
                           _grandTotalAdjustment.SetAdjustedGrandTotalAmt( amount );
            _adjustedGrandTotalChanged |= changed;
            return changed;
        }

        public bool SetAdjustedGrandTotalPercent( double percent )
        {
            // Same rule as for the amount: an equal percent counts as no change and does not call
            // the setter.
            bool changed = !_grandTotalAdjustment.AdjustedGTPercent.Equals( percent ) &&
                           _grandTotalAdjustment.SetAdjustedGrandTotalPercent( percent );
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
            var numEstimates = _grandTotalAdjustment.GetComparableEstimates().Length;

            // Each removal shifts the rest down, so removing index 0 once per entry empties the
            // list. With 3 entries, index 0 is removed three times.
            for( var i = 0; i < numEstimates; i++ )
            {
                _grandTotalAdjustment.RemoveEstimateAt( 0 );
            }

            // Clearing counts as no comparable change, and nothing is saved or announced here.
            _comparableEstimatesChanged = false;
        }

        public void SetComparableEstimates(List<ComparableEstimate> newEstimates)
        {
            ClearComparableEstimates();

            foreach( var estimate in newEstimates )
            {
                // Entries are added in list order, after all the old ones have been removed.
                _grandTotalAdjustment.AddComparableEstimate( estimate.EstimateName, estimate.EstimateAmount );
            }

            // Set even when newEstimates is empty, so replacing the list with an empty one still
            // reports a change. A null list throws NullReferenceException in the loop above.
            _comparableEstimatesChanged = true;
        }
	}
}
