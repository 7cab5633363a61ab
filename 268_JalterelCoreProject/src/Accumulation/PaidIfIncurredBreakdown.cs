/*
 * Splits replacement-services breakdowns by whether the item is paid if incurred, keeping a
 * PaidIfIncurred and a NotPaidIfIncurred part, each null while empty. FillFromTransferItem clears
 * both and fills exactly one part from the transfer item's PaidIfIncurred flag. Add and Subtract
 * merge another breakdown part by part, creating a missing part when the peer has one.
 * CalculateSum and GetExtPriceData read the parts chosen by piiType in the passed values and
 * combine them.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class PaidIfIncurredBreakdown
    {
        /// <summary>
        /// All reads both parts, Yes only PaidIfIncurred, No only NotPaidIfIncurred.
        /// </summary>
        public enum Type
        {
            All,
            Yes,
            No
        }

        public PaidIfIncurredBreakdown() { }

        public PaidIfIncurredBreakdown(PaidIfIncurredBreakdown peer)
        {
            Assign(peer);
        }

        public void Assign(PaidIfIncurredBreakdown peer)
        {
            // Non-null parts are rebuilt with the ReplServicesBreakdown constructor taking the
            // peer's part; a null part in peer clears the matching part here.
            PaidIfIncurred = (peer.PaidIfIncurred != null) ? new ReplServicesBreakdown(peer.PaidIfIncurred) : null;
            NotPaidIfIncurred = (peer.NotPaidIfIncurred != null) ? new ReplServicesBreakdown(peer.NotPaidIfIncurred) : null;
        }

        public void Add(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                // When this side is empty it is built from the peer's part; otherwise the peer's
                // amounts go through ReplServicesBreakdown.Add.
                if (PaidIfIncurred == null)
                    PaidIfIncurred = new ReplServicesBreakdown(peer.PaidIfIncurred);
                else
                    PaidIfIncurred.Add(peer.PaidIfIncurred);
            }

            if (peer.NotPaidIfIncurred != null)
            {
                if (NotPaidIfIncurred == null)
                    NotPaidIfIncurred = new ReplServicesBreakdown(peer.NotPaidIfIncurred);
                else
                    NotPaidIfIncurred.Add(peer.NotPaidIfIncurred);
            }
        }

        public void Subtract(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                // Unlike OPBreakdown, a missing part starts from the parameterless
                // ReplServicesBreakdown constructor before the peer's part is subtracted.
                if (PaidIfIncurred == null)
                    PaidIfIncurred = new ReplServicesBreakdown();
                PaidIfIncurred.Subtract(peer.PaidIfIncurred);
            }

            if (peer.NotPaidIfIncurred != null)
            {
                if (NotPaidIfIncurred == null)
                    NotPaidIfIncurred = new ReplServicesBreakdown();
                NotPaidIfIncurred.Subtract(peer.NotPaidIfIncurred);
            }
        }

        #region Properties
        public ReplServicesBreakdown PaidIfIncurred { get; private set; }
        public ReplServicesBreakdown NotPaidIfIncurred { get; private set; }

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // Clearing first means a refill replaces, rather than adds to, the previous item's
            // values.
            PaidIfIncurred = null;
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
        #endregion

        #region Methods
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            double result = 0.0;
            // Only parts that are both selected and non-null add to the result; with none, 0.0 is
            // returned.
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

        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            // The Yes part is read first; the No part's result is added through the
            // ExtendedPriceData + operator only when both are non-null, and either one alone is
            // returned as it is.
            ExtendedPriceData epd = null;
            if (cValues.piiType == Type.All || cValues.piiType == Type.Yes)
            {
                if (PaidIfIncurred != null)
                {
                    epd = PaidIfIncurred.GetExtPriceData(cValues);
                }
            }

            if (cValues.piiType == Type.All || cValues.piiType == Type.No)
            {
                if (NotPaidIfIncurred != null)
                {
                    // If the Yes part gave nothing, the No part's result, which may itself be
                    // null, becomes the return value.
                    if (epd == null)
                    {
                        epd = NotPaidIfIncurred.GetExtPriceData(cValues);
                    }
                    else
                    {
                        ExtendedPriceData epdNotPII = NotPaidIfIncurred.GetExtPriceData(cValues);
                        if (epdNotPII != null)
                        {
                            epd = epd + epdNotPII;
                        }
                    }
                }
            }
            return epd;
        }

        #endregion
    }
}
