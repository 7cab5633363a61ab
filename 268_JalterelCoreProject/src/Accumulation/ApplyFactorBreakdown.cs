/*
 * Splits one breakdown into a factored half and an unfactored half, and either half may be null.
 * FillFromTransferItem sets just one half, chosen by the transfer item's ApplyFactor flag. Add and
 * Subtract merge another instance half by half, and create a half here when this one lacks it.
 * CalculateSum and GetExtPriceData read back only the halves selected by cValues.applyFactorType.
 * A null half adds nothing to either result.
 */
using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Holds two instances of OPBreakdown.  The 2nd instance, Unfactored,
    /// is used when item.ApplyFactor is false
    /// </summary>
    public class ApplyFactorBreakdown
    {
        public OPBreakdown Factored { get; private set; }

        public OPBreakdown Unfactored { get; private set; }

        /// <summary>
        /// Chooses which halves CalculateSum and GetExtPriceData read: Both reads Factored and then
        /// Unfactored, and each other value reads only the half it names.
        /// </summary>
        public enum Type
        {
            Both,
            Factored,
            Unfactored
        }

        public ApplyFactorBreakdown() {}

        public ApplyFactorBreakdown(ApplyFactorBreakdown peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Replaces both halves, so a half that is null in peer also becomes null here. Each
        /// non-null half is rebuilt as a new OPBreakdown rather than sharing peer's reference. Peer
        /// itself must not be null.
        /// </summary>
        public void Assign(ApplyFactorBreakdown peer)
        {
            Factored = (peer.Factored == null) ? null : new OPBreakdown(peer.Factored);
            Unfactored = (peer.Unfactored == null) ? null : new OPBreakdown(peer.Unfactored);
        }

        /// <summary>
        /// For each half that peer has, a missing half here is built from peer's half and an
        /// existing one accumulates it. A half that is null in peer leaves this object's half
        /// unchanged.
        /// </summary>
        public void Add(ApplyFactorBreakdown peer)
            //---------------------------------------
        {
            if (peer.Factored != null)
            {
                if (Factored == null)
                {
                    Factored = new OPBreakdown(peer.Factored);
                }
                else
                {
                    Factored.Add(peer.Factored);
                }
            }
            if (peer.Unfactored != null)
            {
                if (Unfactored == null)
                {
                    Unfactored = new OPBreakdown(peer.Unfactored);
                }
                else
                {
                    Unfactored.Add(peer.Unfactored);
                }
            }
        }

        /// <summary>
        /// Unlike Add, a missing half is first created empty and peer's half is then subtracted
        /// from it, rather than being built from peer.
        /// </summary>
        public void Subtract(ApplyFactorBreakdown peer)
            //---------------------------------------
        {
            if (peer.Factored != null)
            {
                if (Factored == null)
                {
                    Factored = new OPBreakdown();
                }
                Factored.Subtract(peer.Factored);
            }
            if (peer.Unfactored != null)
            {
                if (Unfactored == null)
                {
                    Unfactored = new OPBreakdown();
                }
                Unfactored.Subtract(peer.Unfactored);
            }
        }

        /// <summary>
        /// Both halves are cleared first, so an instance that already held data ends with only the
        /// half that matches ApplyFactor. For example, ApplyFactor true leaves Unfactored null.
        /// </summary>
        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            Factored = null;
            Unfactored = null;
            if (itemFillParams._trItem.ApplyFactor)
            {
                Factored = new OPBreakdown();
                Factored.FillFromTransferItem(itemFillParams);
            }
            else
            {
                Unfactored = new OPBreakdown();
                Unfactored.FillFromTransferItem(itemFillParams);
            }
        }

        /// <summary>
        /// Example: Factored sums to 100 and Unfactored to 40. Type.Factored gives 100 and
        /// Type.Both gives 140. Type.Both with Factored null gives 40, and a selected half that is
        /// null gives 0.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
            //-----------------------------------------
        {
            double sum = 0;
            if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Factored)
            {
                if (Factored != null)
                {
                    sum += Factored.CalculateSum(cValues);
                }
            }
            if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Unfactored)
            {
                if (Unfactored != null)
                {
                    sum += Unfactored.CalculateSum(cValues);
                }
            }
            return sum;
        }

        /// <summary>
        /// Returns null when no selected half exists or every selected half yields null. With Both
        /// and both halves present, the factored data is combined with the unfactored data through
        /// ExtendedPriceData's + operator. If Factored is null or yields null, the unfactored
        /// result is used as it is.
        /// </summary>
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        //-----------------------------------------------
        {
            ExtendedPriceData result = null;
            if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Factored)
            {
                if (Factored != null)
                {
                    result = Factored.GetExtPriceData(cValues);
                }
            }
            if (cValues.applyFactorType == Type.Both || cValues.applyFactorType == Type.Unfactored)
            {
                // Get the Unfactored values
                if (Unfactored != null)
                {
                    // Add or assign
                    if (result == null)
                    {
                        result = Unfactored.GetExtPriceData(cValues);
                    }
                    else
                    {
                        var data = Unfactored.GetExtPriceData(cValues);
                        if (data != null)
                        {
                            result += data;
                        }
                    }
                }
            }
            return result;
        }

    }
}
