/*
 * Splits a breakdown by whether the item is marked for replacement, holding an
 * ApplyFactorBreakdown for each case, either of which may be null. Filling from a transfer item
 * clears both and creates only the one that matches MarkedForReplacement, so a freshly filled
 * instance has exactly one side. Instances are then merged side by side with Add and Subtract, and
 * the replServType of the ActBDCalcSumValues chooses which sides CalculateSum and GetExtPriceData
 * include.
 */
using System;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;

using Jalterel.Core.Project.Model_Extensions.CommonExtensions;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calcs;

namespace Jalterel.Core.Project.Accumulation
{
    public class ReplServicesBreakdown
    {
        /// <summary>
        /// Both includes the replacement and non-replacement sides; ReplServ and NoReplServ each
        /// include only one.
        /// </summary>
        public enum Type
        {
            Both,
            ReplServ,
            NoReplServ
        }

        public ApplyFactorBreakdown ReplService { get; private set; }

        public ApplyFactorBreakdown NoReplService { get; private set; }

        public ReplServicesBreakdown()
        {
        }

        public ReplServicesBreakdown(ReplServicesBreakdown peer)
        {
            this.Assign(peer);
        }

        public void Assign(ReplServicesBreakdown peer)
        {
            // Present sides are rebuilt through the copy constructor; a null side in the peer
            // nulls the matching side here, discarding what was held.
            ReplService = peer.ReplService != null ? new ApplyFactorBreakdown(peer.ReplService) : null;

            NoReplService = peer.NoReplService != null ? new ApplyFactorBreakdown(peer.NoReplService) : null;
        }

        public void Add(ReplServicesBreakdown peer)
        {
            if (peer.ReplService != null)
            {
                // When this side is missing it becomes a copy of the peer's; otherwise the peer's
                // amounts are added into it. Null sides in the peer are skipped.
                if (ReplService == null)
                    ReplService = new ApplyFactorBreakdown(peer.ReplService);
                else
                    ReplService.Add(peer.ReplService);
            }

            if (peer.NoReplService != null)
            {
                if (NoReplService == null)
                    NoReplService = new ApplyFactorBreakdown(peer.NoReplService);
                else
                    NoReplService.Add(peer.NoReplService);
            }
        }

        public void Subtract(ReplServicesBreakdown peer)
        {
            if (peer.ReplService != null)
            {
                // An empty breakdown is created first so that subtracting into a missing side
                // still records the peer's amounts.
                if (ReplService == null)
                    ReplService = new ApplyFactorBreakdown();

                ReplService.Subtract(peer.ReplService);
            }

            if (peer.NoReplService != null)
            {
                if (NoReplService == null)
                    NoReplService = new ApplyFactorBreakdown();

                NoReplService.Subtract(peer.NoReplService);
            }
        }

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // Both sides are cleared first, so data from an earlier fill never survives alongside
            // the new side.
            ReplService = null;
            NoReplService = null;

            if (itemFillParams._trItem.MarkedForReplacement)
            {
                ReplService = new ApplyFactorBreakdown();
                ReplService.FillFromTransferItem(itemFillParams);
            }
            else
            {
                NoReplService = new ApplyFactorBreakdown();
                NoReplService.FillFromTransferItem(itemFillParams);
            }
        }

        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double retVal = 0;

            // Null sides add nothing. For example, ReplService 250 and NoReplService 75 give 325
            // for Both, 250 for ReplServ and 75 for NoReplServ.
            if(cValues.replServType == ReplServicesBreakdown.Type.Both || cValues.replServType == ReplServicesBreakdown.Type.ReplServ)
            {
                if (ReplService != null)
                    retVal += ReplService.CalculateSum(cValues);
            }

            if(cValues.replServType == ReplServicesBreakdown.Type.Both || cValues.replServType == ReplServicesBreakdown.Type.NoReplServ)
            {
                if (NoReplService != null)
                    retVal += NoReplService.CalculateSum(cValues);
            }

            return retVal;
        }

        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData retVal = null;

            if (cValues.replServType == ReplServicesBreakdown.Type.Both || cValues.replServType == ReplServicesBreakdown.Type.ReplServ)
            {
                if (ReplService != null)
                    retVal = ReplService.GetExtPriceData(cValues);
            }

            if (cValues.replServType == ReplServicesBreakdown.Type.Both || cValues.replServType == ReplServicesBreakdown.Type.NoReplServ)
            {
                if (NoReplService != null)
                {
                    // The first non-null result is taken as is and a later one is added with the
                    // ExtendedPriceData + operator; null is returned when neither selected side
                    // supplies data.
                    if (retVal == null)
                        retVal = NoReplService.GetExtPriceData(cValues);
                    else
                    {
                        ExtendedPriceData epd = NoReplService.GetExtPriceData(cValues);
                        if (epd != null)
                            retVal += epd;
                    }
                }
            }

            return retVal;
        }
    }
}
