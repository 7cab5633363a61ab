/*
 * Splits an item's activity breakdown into an OP and a non-OP CovBreakdown, and either side may be
 * null. FillFromTransferItem sets exactly one side, chosen by the transfer item's OPable flag.
 * Assign, Add and Subtract combine the sides pairwise and create a side when only the peer has it.
 * Queries take a Type filter, visit the selected non-null sides and merge the results: sums are
 * added, price data is combined with +, and labor hours go into one list.
 */
using System;

using Core.Sys;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.Busi.ProjAccum
{
    // activity breakdown by op/non-op available at item level
    public class OPBreakdown
    {
        /// <summary>
        /// All selects both sides and OP or NonOP selects one. Labor and Service match none of this
        /// class's tests, so they select no side here.
        /// </summary>
        public enum Type
        {
            All    = 0,
            OP     = 1,
            NonOP  = 2,
            // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
            Labor = 3,
            Service = 4,
        }

        public OPBreakdown()
        {
        }
        public OPBreakdown(OPBreakdown peer)
        {
            Assign(peer);
        }
        /// <summary>
        /// Deep-copies each side, so a later Add or Subtract on this object leaves the peer
        /// unchanged; a side the peer lacks becomes null.
        /// </summary>
        public void Assign(OPBreakdown peer)
        {
            OP    = peer.OP    != null ? new CovBreakdown(peer.OP)    : null;
            NonOP = peer.NonOP != null ? new CovBreakdown(peer.NonOP) : null;
        }
        public void Add(OPBreakdown peer)
        {
            if (peer.OP != null)
            {
                if (OP == null)
                {
                    // A copy is made so the two objects do not share the peer's breakdown.
                    OP = new CovBreakdown(peer.OP);
                }
                else
                {
                    OP.Add(peer.OP);
                }
            }
            if (peer.NonOP != null)
            {
                if (NonOP == null)
                {
                    NonOP = new CovBreakdown(peer.NonOP);
                }
                else
                {
                    NonOP.Add(peer.NonOP);
                }
            }
        }
        /// <summary>
        /// A side missing here is first created empty with the peer's EstData, so subtracting
        /// leaves the negated peer values on that side.
        /// </summary>
        public void Subtract(OPBreakdown peer)
        {
            if (peer.OP != null)
            {
                if (OP == null)
                {
                    OP = new CovBreakdown(peer.OP.EstData);
                }            
                OP.Subtract(peer.OP);
            }
            if (peer.NonOP != null)
            {
                if (NonOP == null)
                {
                    NonOP = new CovBreakdown(peer.NonOP.EstData);
                }            
                NonOP.Subtract(peer.NonOP);
            }
        }

        public CovBreakdown OP    { get; private set; }
        public CovBreakdown NonOP { get; private set; }

        /// <summary>
        /// Both sides are cleared first, so refilling leaves only the side chosen by OPable.
        /// </summary>
        internal void FillFromTransferItem([NotNull] ItemFillParams itemFillParams)
        {
            OP    = null;
            NonOP = null;
            if (itemFillParams._trItem.OPable)
            {
                OP = new CovBreakdown(itemFillParams.Settings.EstData);
                OP.FillFromTransferItem(itemFillParams);
            }
            else
            {
                NonOP = new CovBreakdown(itemFillParams.Settings.EstData);
                NonOP.FillFromTransferItem(itemFillParams);
            }
        }

        /// <summary>
        /// Returns a new list that merges the labor components of the selected sides for coverage
        /// doCov; the list is empty when no selected side exists.
        /// </summary>
        public LaborComponentList GetLabCompList(Settings settings, OPBreakdown.Type doOPBreakdown, int doCov)
        {
            var genLabCompList = new LaborComponentList();
            if (doOPBreakdown == OPBreakdown.Type.All || doOPBreakdown == OPBreakdown.Type.OP)
            {
                if (OP != null)
                {
                    genLabCompList.Add(OP.GetLabCompList(settings, doCov));
                }
            }
            if (doOPBreakdown == OPBreakdown.Type.All || doOPBreakdown == OPBreakdown.Type.NonOP)
            {
                if (NonOP != null)
                {
                    genLabCompList.Add(NonOP.GetLabCompList(settings, doCov));
                }
            }
            return genLabCompList;
        }

        /// <summary>
        /// Gives 0.0 when no selected side exists; cValues is passed on whole so each CovBreakdown
        /// applies its own filters.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double result = 0.0;
            if (cValues.opType == Type.All || cValues.opType == Type.OP)
            {
                if (OP != null)
                {
                    result += OP.CalculateSum(cValues);
                }
            }
            if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
            {
                if (NonOP != null)
                {
                    result += NonOP.CalculateSum(cValues);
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
            if (cValues.opType == Type.All || cValues.opType == Type.OP)
            {
                if (OP != null)
                {
                    result = OP.GetExtPriceData(cValues);
                }
            }
            if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
            {
                if (NonOP != null)
                {
                    var data = NonOP.GetExtPriceData(cValues);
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
        /// Adds into the caller's list instead of building a new one, so hours from many breakdowns
        /// can be gathered in a single list.
        /// </summary>
        public void AccumLabCompList([NotNull] ActBDCalcSumValues cValues, [NotNull] LaborComponentList labCompList)
        {
            if (cValues.opType == Type.All || cValues.opType == Type.OP)
            {
                if (OP != null)
                {
                    OP.AccumLabCompList(cValues, labCompList);
                }
            }
            if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
            {
                if (NonOP != null)
                {
                    NonOP.AccumLabCompList(cValues, labCompList);
                }
            }
        }
    }
}
