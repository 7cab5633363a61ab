/*
 * Splits accumulated coverage breakdowns into an OP part and a non-OP part, either of which is
 * null while it holds nothing. FillFromTransferItem sets exactly one part from a single transfer
 * item according to whether it is OPable, and Add and Subtract combine breakdowns part by part.
 * CalculateSum and GetExtPriceData read one or both parts as chosen by the opType in the passed
 * values.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class OPBreakdown
    {
        /// <summary>
        /// Selects which parts CalculateSum and GetExtPriceData read: All reads both, OP or NonOP
        /// reads just one.
        /// </summary>
        public enum Type
        {
            All,
            OP,
            NonOP
        }

        public OPBreakdown() { }

        public OPBreakdown(OPBreakdown peer)
        {
            Assign(peer);
        }

        public void Assign(OPBreakdown peer)
        {
            // Each non-null part gets a new CovBreakdown built from the peer's part, and a null
            // part in peer becomes null here too, discarding what was held.
            OP = (peer.OP != null) ? new CovBreakdown(peer.OP) : null;
            NonOP = (peer.NonOP != null) ? new CovBreakdown(peer.NonOP) : null;
        }

        public void Add(OPBreakdown peer)
        {
            if (peer.OP != null)
            {
                // A part this object lacks is built from the peer's part; an existing part takes
                // the peer's amounts through CovBreakdown.Add.
                if (OP == null)
                    OP = new CovBreakdown(peer.OP);
                else
                    OP.Add(peer.OP);
            }

            if (peer.NonOP != null)
            {
                if (NonOP == null)
                    NonOP = new CovBreakdown(peer.NonOP);
                else
                    NonOP.Add(peer.NonOP);
            }
        }

        public void Subtract(OPBreakdown peer)
        {
            if (peer.OP != null)
            {
                // A part this object lacks starts as a new CovBreakdown on the peer's EstData
                // before the peer's part is subtracted from it.
                if (OP == null)
                    OP = new CovBreakdown(peer.OP.EstData);
                OP.Subtract(peer.OP);
            }

            if (peer.NonOP != null)
            {
                if (NonOP == null)
                    NonOP = new CovBreakdown(peer.NonOP.EstData);
                NonOP.Subtract(peer.NonOP);
            }
        }

        #region Properties
        public CovBreakdown OP { get; private set; }
        public CovBreakdown NonOP { get; private set; }
        #endregion

        #region Methods
        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // Both parts are cleared first, so refilling from another item leaves only that item's
            // part.
            OP = null;
            NonOP = null;
            if (itemFillParams._trItem.IsOPable())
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

        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double amount = 0.0;
            // A part that is null adds nothing to the sum.
            if (cValues.opType == Type.All || cValues.opType == Type.OP)
            {
                if (OP != null)
                {
                    amount += OP.CalculateSum(cValues);
                }
            }

            if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
            {
                if (NonOP != null)
                {
                    amount += NonOP.CalculateSum(cValues);
                }
            }
            return amount;
        }

        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData epd = null;
            // Returns null when neither selected part exists or both give null; with both present
            // the results are combined through the ExtendedPriceData + operator.
            if (cValues.opType == Type.All || cValues.opType == Type.OP)
            {
                if (OP != null)
                {
                    epd = OP.GetExtPriceData(cValues);
                }
            }

            if (cValues.opType == Type.All || cValues.opType == Type.NonOP)
            {
                if (NonOP != null)
                {
                    if (epd == null)
                    {
                        epd = NonOP.GetExtPriceData(cValues);
                    }
                    else
                    {
                        ExtendedPriceData epdNonOP = NonOP.GetExtPriceData(cValues);
                        if (epdNonOP != null)
                        {
                            epd = epd + epdNonOP;
                        }
                    }
                }
            }
            return epd;
        }

        #endregion
    }
}
