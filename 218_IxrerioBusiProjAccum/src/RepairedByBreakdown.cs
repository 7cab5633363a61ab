/*
 * Splits amounts into a contractor side and a homeowner side, each a PaidIfIncurredBreakdown that
 * stays null until something is filled or added to it. FillFromTransferItem places one transfer
 * item on the side its Homeowner flag picks, and Add, Subtract and Assign combine two breakdowns
 * side by side. The query methods take a Type filter, forward the remaining filters to each
 * selected non-null side, and sum or merge what those sides return.
 */
using System;
using System.Linq;

using Core.Sys;
using Core.Data;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    public class RepairedByBreakdown
    {
        /// <summary>
        /// All selects both sides, and Contractor or Homeowner selects one. No and Yes match none
        /// of the tests in this class, so with them the sums are 0, the lists are empty and
        /// GetExtPriceData returns null.
        /// </summary>
        public enum Type
        {
            All,
            Contractor,
            Homeowner,
            // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
            No = 3,
            Yes = 4,
        }

        public RepairedByBreakdown()
        {
        }

        public RepairedByBreakdown(RepairedByBreakdown peer)
        {
            this.Assign(peer);
        }

        public void Assign(RepairedByBreakdown peer)
        {
            // Replaces both sides with new instances built from the peer's sides. A null side in
            // the peer becomes null here, dropping whatever this side held.
            this.Contractor = peer.Contractor != null
                ? new PaidIfIncurredBreakdown(peer.Contractor)
                : null;

            this.Homeowner = peer.Homeowner != null
                ? new PaidIfIncurredBreakdown(peer.Homeowner)
                : null;
        }

        /// <summary>
        /// A side missing here is started as a new instance built from the peer's side rather than
        /// as the peer's own object, so later changes here leave the peer alone. A null side in the
        /// peer leaves this side unchanged.
        /// </summary>
        public void Add(RepairedByBreakdown peer)
        {
            if (peer.Contractor != null)
            {
                if (this.Contractor == null)
                {
                    this.Contractor = new PaidIfIncurredBreakdown(peer.Contractor);
                }
                else
                {
                    this.Contractor.Add(peer.Contractor);
                }
            }

            if (peer.Homeowner != null)
            {
                if (this.Homeowner == null)
                {
                    this.Homeowner = new PaidIfIncurredBreakdown(peer.Homeowner);
                }
                else
                {
                    this.Homeowner.Add(peer.Homeowner);
                }
            }
        }

        public void Subtract(RepairedByBreakdown peer)
        {
            if (peer.Contractor != null)
            {
                if (this.Contractor == null)
                {
                    // A missing side starts from a freshly constructed breakdown, and the peer is
                    // then subtracted from it, where Add copies the peer's side instead.
                    this.Contractor = new PaidIfIncurredBreakdown();
                }

                this.Contractor.Subtract(peer.Contractor);
            }

            if (peer.Homeowner != null)
            {
                if (this.Homeowner == null)
                {
                    this.Homeowner = new PaidIfIncurredBreakdown();
                }

                this.Homeowner.Subtract(peer.Homeowner);
            }
        }

        public PaidIfIncurredBreakdown Contractor { get; private set; }
        public PaidIfIncurredBreakdown Homeowner { get; private set; }

        internal void FillFromTransferItem([NotNull] ItemFillParams itemFillParams)
        {
            TransferItemDoc trItem = itemFillParams._trItem;

            if (trItem.PriceNote.Length > 0)
            {
                return; /* Note items are never counted, they are just for user information about
                           some other item, or activity, item, etc... */
            }

            // Only the side picked by the Homeowner flag is built, replacing any earlier value
            // there; the other side is left as it was.
            if (trItem.Homeowner)
            {
                this.Homeowner = new PaidIfIncurredBreakdown();
                this.Homeowner.FillFromTransferItem(itemFillParams);
            }
            else
            {
                this.Contractor = new PaidIfIncurredBreakdown();
                this.Contractor.FillFromTransferItem(itemFillParams);
            }
        }

        public LaborComponentList GetLabCompList(
            Settings settings,
            RepairedByBreakdown.Type doRepairBy,
            PaidIfIncurredBreakdown.Type doPaidIfIncurredType,
            ReplServicesBreakdown.Type replServType,
            OPBreakdown.Type doOPType,
            int doCov)
        {
            // A new list is built on each call, with the contractor's components added before the
            // homeowner's.
            LaborComponentList labCompList = new LaborComponentList();

            // Contractor...
            if (doRepairBy == RepairedByBreakdown.Type.All ||
                doRepairBy == RepairedByBreakdown.Type.Contractor)
            {
                if (this.Contractor != null)
                {
                    labCompList.Add(this.Contractor.GetLabCompList(settings, doPaidIfIncurredType, replServType, doOPType, doCov));
                }
            }

            // Homeowner...
            if (doRepairBy == RepairedByBreakdown.Type.All ||
                doRepairBy == RepairedByBreakdown.Type.Homeowner)
            {
                if (this.Homeowner != null)
                {
                    labCompList.Add(this.Homeowner.GetLabCompList(settings, doPaidIfIncurredType, replServType, doOPType, doCov));
                }
            }

            return labCompList;
        }

        /// <summary>
        /// With All, a contractor sum of 100 and a homeowner sum of 25 give 125; a null or
        /// unselected side adds 0.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double result = 0.00;

            // Contractor...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Contractor))
            {
                if (this.Contractor != null)
                {
                    result += this.Contractor.CalculateSum(cValues);
                }
            }

            // Homeowner...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Homeowner))
            {
                if (this.Homeowner != null)
                {
                    result += this.Homeowner.CalculateSum(cValues);
                }
            }

            return result;
        }

        [CanBeNull]
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            // Stays null unless a selected side returns data. When both sides return data they are
            // combined with the ExtendedPriceData + operator, and a null from the homeowner side
            // keeps the contractor result.
            ExtendedPriceData retData = null;
            ExtendedPriceData epd;

            // Contractor...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Contractor))
            {
                if (this.Contractor != null)
                {
                    retData = this.Contractor.GetExtPriceData(cValues);
                }
            }

            // Homeowner...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Homeowner))
            {
                if (this.Homeowner != null)
                {
                    if (retData == null)
                    {
                        retData = this.Homeowner.GetExtPriceData(cValues);
                    }
                    else
                    {
                        epd = this.Homeowner.GetExtPriceData(cValues);

                        if (epd != null)
                        {
                            retData += epd;
                        }
                    }
                }
            }

            return retData;
        }

        /// <summary>
        /// Appends into the caller's list instead of building a new one as GetLabCompList does, so
        /// repeated calls keep adding to the same list.
        /// </summary>
        public void AccumLabCompList(
            [NotNull] ActBDCalcSumValues cValues,
            [NotNull] LaborComponentList labCompList)
        {
            // Contractor...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Contractor))
            {
                if (this.Contractor != null)
                {
                    this.Contractor.AccumLabCompList(cValues, labCompList);
                }
            }

            // Homeowner...
            if ((cValues.rbType == RepairedByBreakdown.Type.All) ||
                (cValues.rbType == RepairedByBreakdown.Type.Homeowner))
            {
                if (this.Homeowner != null)
                {
                    this.Homeowner.AccumLabCompList(cValues, labCompList);
                }
            }
        }
    }
}
