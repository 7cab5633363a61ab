/*
 * Splits an item's activity breakdown into a paid-if-incurred and a not-paid-if-incurred
 * ReplServicesBreakdown, and either side may be null. FillFromTransferItem fills exactly one side,
 * chosen by the transfer item's PaidIfIncurred flag. Assign, Add and Subtract combine the sides
 * pairwise and create a side when only the peer has it. Queries take a Type filter from their
 * arguments or from ActBDCalcSumValues.piiType, visit the selected non-null sides and merge the
 * results. The other filters are passed on to ReplServicesBreakdown.
 */
using System;

using Core.Sys;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.Busi.ProjAccum
{
    // activity breakdown by paid if incurred available at item level
    public class PaidIfIncurredBreakdown
    {
        public enum Type // do paid if incurred
        {
            /// <summary>
            /// All selects both sides; Yes selects only PaidIfIncurred and No selects only
            /// NotPaidIfIncurred.
            /// </summary>
            All              = 0,
            Yes              = 1,
            No               = 2,
        }

        public PaidIfIncurredBreakdown()
        {
        }
        public PaidIfIncurredBreakdown(PaidIfIncurredBreakdown peer)
        {
            Assign(peer);
        }
        /// <summary>
        /// Deep-copies each side, so later changes to this object leave the peer unchanged; a side
        /// the peer lacks becomes null here.
        /// </summary>
        public void Assign(PaidIfIncurredBreakdown peer)
        {
            PaidIfIncurred    = peer.PaidIfIncurred    != null ? new ReplServicesBreakdown(peer.PaidIfIncurred)    : null;
            NotPaidIfIncurred = peer.NotPaidIfIncurred != null ? new ReplServicesBreakdown(peer.NotPaidIfIncurred) : null;
        }
        public void Add(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                if (PaidIfIncurred == null)
                {
                    // A copy is made so the two objects do not share the peer's breakdown.
                    PaidIfIncurred = new ReplServicesBreakdown(peer.PaidIfIncurred);
                }
                else
                {
                    PaidIfIncurred.Add(peer.PaidIfIncurred);
                }
            }
            if (peer.NotPaidIfIncurred != null)
            {
                if (NotPaidIfIncurred == null)
                {
                    NotPaidIfIncurred = new ReplServicesBreakdown(peer.NotPaidIfIncurred);
                }
                else
                {
                    NotPaidIfIncurred.Add(peer.NotPaidIfIncurred);
                }
            }
        }
        /// <summary>
        /// A side missing here is first created empty, so subtracting leaves the negated peer
        /// values. Unlike OPBreakdown, the new side uses the parameterless constructor and takes no
        /// data from the peer.
        /// </summary>
        public void Subtract(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                if (PaidIfIncurred == null)
                {
                    PaidIfIncurred = new ReplServicesBreakdown();
                }            
                PaidIfIncurred.Subtract(peer.PaidIfIncurred);
            }
            if (peer.NotPaidIfIncurred != null)
            {
                if (NotPaidIfIncurred == null)
                {
                    NotPaidIfIncurred = new ReplServicesBreakdown();
                }            
                NotPaidIfIncurred.Subtract(peer.NotPaidIfIncurred);
            }
        }

        public ReplServicesBreakdown PaidIfIncurred    { get; private set; }
        public ReplServicesBreakdown NotPaidIfIncurred { get; private set; }

        /// <summary>
        /// Both sides are cleared first, so refilling leaves only the side chosen by the
        /// PaidIfIncurred flag.
        /// </summary>
        internal void FillFromTransferItem([NotNull] ItemFillParams itemFillParams)
        {
            PaidIfIncurred    = null;
            NotPaidIfIncurred = null;
            if (itemFillParams._trItem.PaidIfIncurred)
            {
                PaidIfIncurred = new ReplServicesBreakdown();
                PaidIfIncurred.FillFromTransferItem(itemFillParams);
            }
            else
            {
                NotPaidIfIncurred = new ReplServicesBreakdown();
                NotPaidIfIncurred.FillFromTransferItem(itemFillParams);
            }
        }

        /// <summary>
        /// Returns a new list. replServType, doOPType and doCov go unchanged to each selected
        /// ReplServicesBreakdown, which applies those filters itself; the list is empty when no
        /// selected side exists.
        /// </summary>
        public LaborComponentList GetLabCompList(Settings settings, PaidIfIncurredBreakdown.Type doPaidIfIncurredType, ReplServicesBreakdown.Type replServType, OPBreakdown.Type doOPType, int doCov)
        {
            var genLabCompList = new LaborComponentList();
            if (doPaidIfIncurredType == PaidIfIncurredBreakdown.Type.All || doPaidIfIncurredType == PaidIfIncurredBreakdown.Type.Yes)
            {
                if (PaidIfIncurred != null)
                {
                    genLabCompList.Add(PaidIfIncurred.GetLabCompList(settings, replServType, doOPType, doCov));
                }
            }
            if (doPaidIfIncurredType == PaidIfIncurredBreakdown.Type.All || doPaidIfIncurredType == PaidIfIncurredBreakdown.Type.No)
            {
                if (NotPaidIfIncurred != null)
                {
                    genLabCompList.Add(NotPaidIfIncurred.GetLabCompList(settings, replServType, doOPType, doCov));
                }
            }
            return genLabCompList;
        }

        /// <summary>
        /// Only piiType is read here; cValues is passed on whole so the breakdowns below can read
        /// their own filters from it. Gives 0.0 when no selected side exists.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double result = 0.0;
            if (cValues.piiType == Type.All || cValues.piiType == Type.Yes)
            {
                if (PaidIfIncurred != null)
                {
                    result += PaidIfIncurred.CalculateSum(cValues);
                }
            }
            if (cValues.piiType == Type.All || cValues.piiType == Type.No)
            {
                if (NotPaidIfIncurred != null)
                {
                    result += NotPaidIfIncurred.CalculateSum(cValues);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns null when no selected side yields data. When only one side yields data, that
        /// object is returned as is; otherwise the two are combined with +.
        /// </summary>
        [CanBeNull]
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData result = null;
            if (cValues.piiType == Type.All || cValues.piiType == Type.Yes)
            {
                if (PaidIfIncurred != null)
                {
                    result = PaidIfIncurred.GetExtPriceData(cValues);
                }
            }
            if (cValues.piiType == Type.All || cValues.piiType == Type.No)
            {
                if (NotPaidIfIncurred != null)
                {
                    var data = NotPaidIfIncurred.GetExtPriceData(cValues);
                    if (result == null)
                    {
                        result = data;
                    }
                    else if (data != null)
                    {
                        result += data;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Adds into the caller's list instead of returning a new one, so hours from many items can
        /// be gathered in a single list.
        /// </summary>
        public void AccumLabCompList([NotNull] ActBDCalcSumValues cValues, [NotNull] LaborComponentList labCompList)
        {
            // accumulate the labor component hours
            if (cValues.piiType == Type.All || cValues.piiType == Type.Yes)
            {
                if (PaidIfIncurred != null)
                {
                    PaidIfIncurred.AccumLabCompList(cValues, labCompList);
                }
            }
            if (cValues.piiType == Type.All || cValues.piiType == Type.No)
            {
                if (NotPaidIfIncurred != null)
                {
                    NotPaidIfIncurred.AccumLabCompList(cValues, labCompList);
                }
            }
        }

    }
}
