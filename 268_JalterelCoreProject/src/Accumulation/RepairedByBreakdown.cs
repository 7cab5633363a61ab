/*
 * Keeps a money breakdown split into a contractor part and a homeowner part, each a
 * PaidIfIncurredBreakdown that stays null while nothing was recorded for that side. A transfer
 * item fills one side, chosen by its Homeowner flag, and instances are then combined side by side
 * with Add and Subtract. CalculateSum and GetExtPriceData read back only the sides picked by the
 * rbType of the ActBDCalcSumValues passed in, and skip null sides.
 */
using System;

using Jalterel.Core.Project.Model_Extensions.CommonExtensions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    public class RepairedByBreakdown
    {
        /// <summary>
        /// Selects which sides CalculateSum and GetExtPriceData read: All takes both, the other two
        /// take only the named side.
        /// </summary>
        public enum Type
        {
            All,
            Contractor,
            Homeowner
        }

        public PaidIfIncurredBreakdown Contractor { get; private set; }

        public PaidIfIncurredBreakdown Homeowner { get; private set; }

        public RepairedByBreakdown()
        {
        }

        public RepairedByBreakdown(RepairedByBreakdown peer)
        {
            this.Assign(peer);
        }

        public void Assign(RepairedByBreakdown peer)
        {
            // Each present side is rebuilt through the copy constructor so this object holds its
            // own instances; a side missing in the peer becomes null here, discarding what was
            // held.
            Contractor = peer.Contractor != null ? new PaidIfIncurredBreakdown(peer.Contractor) : null;

            Homeowner = peer.Homeowner != null ? new PaidIfIncurredBreakdown(peer.Homeowner) : null;
        }

        public void Add(RepairedByBreakdown peer)
        {
            // A side absent in the peer is skipped; a side absent here becomes a copy of the
            // peer's, since there is nothing yet to add into.
            if (peer.Contractor != null)
            {
                if (Contractor == null)
                    Contractor = new PaidIfIncurredBreakdown(peer.Contractor);
                else
                    Contractor.Add(peer.Contractor);
            }

            if (peer.Homeowner != null)
            {
                if (Homeowner == null)
                    Homeowner = new PaidIfIncurredBreakdown(peer.Homeowner);
                else
                    Homeowner.Add(peer.Homeowner);
            }
        }

        public void Subtract(RepairedByBreakdown peer)
        {
            if (peer.Contractor != null)
            {
                // A missing side starts as an empty breakdown so the peer's amounts are still
                // subtracted instead of being dropped.
                if (Contractor == null)
                    Contractor = new PaidIfIncurredBreakdown();

                Contractor.Subtract(peer.Contractor);
            }

            if (peer.Homeowner != null)
            {
                if (Homeowner == null)
                    Homeowner = new PaidIfIncurredBreakdown();

                Homeowner.Subtract(peer.Homeowner);
            }
        }

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // Items carrying a price note add nothing; the method returns before touching either
            // side.
            if (itemFillParams._trItem.PriceNote.Length > 0)
                return;

            // Only the chosen side is replaced with a fresh breakdown; the other keeps whatever it
            // held.
            if (itemFillParams._trItem.Homeowner)
            {
                Homeowner = new PaidIfIncurredBreakdown();
                Homeowner.FillFromTransferItem(itemFillParams);
            }
            else
            {
                Contractor = new PaidIfIncurredBreakdown();
                Contractor.FillFromTransferItem(itemFillParams);
            }
        }

        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double retVal = 0;

            // For example, with contractor 100 and homeowner 40, All gives 140, Contractor gives
            // 100 and Homeowner gives 40; with both sides null the result is 0.
            if (cValues.rbType == RepairedByBreakdown.Type.All || cValues.rbType == RepairedByBreakdown.Type.Contractor)
            {
                if (Contractor != null)
                    retVal += Contractor.CalculateSum(cValues);
            }

            if (cValues.rbType == RepairedByBreakdown.Type.All || cValues.rbType == RepairedByBreakdown.Type.Homeowner)
            {
                if (Homeowner != null)
                    retVal += Homeowner.CalculateSum(cValues);
            }

            return retVal;
        }

        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData retVal = null;

            if (cValues.rbType == RepairedByBreakdown.Type.All || cValues.rbType == RepairedByBreakdown.Type.Contractor)
            {
                if (Contractor != null)
                    retVal = Contractor.GetExtPriceData(cValues);
            }

            if (cValues.rbType == RepairedByBreakdown.Type.All || cValues.rbType == RepairedByBreakdown.Type.Homeowner)
            {
                if (Homeowner != null)
                {
                    // The first non-null result is used as is and a second is merged through the
                    // ExtendedPriceData + operator; null comes back when no selected side is
                    // present or yields data.
                    if (retVal == null)
                        retVal = Homeowner.GetExtPriceData(cValues);
                    else
                    {
                        ExtendedPriceData epd = Homeowner.GetExtPriceData(cValues);
                        if (epd != null)
                            retVal += epd;
                    }
                }
            }

            return retVal;
        }
    }
}
