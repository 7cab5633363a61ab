/*
 * Column positions for a payment tracker, numbered from 0 by declaration order.
 */
namespace Core.Busi
{
    public enum PaymentTrackerColumns
    {
        ItemNumber,
        Description,
        Sublimit,
        Qty,
        Base,
        Tax,
        ReplacementCost,
        RecoverableDepreciation,
        NonRecoverableDepreciation,
        ACV,
        SalvageRetainedByInsured,
        AdjustedTotal,
        PreviousQtyReplaced,
        PreviousPrice,
        QtyReplaced,
        Price,
        Notes,
        ID,
        /// <summary>
        /// Count must stay last: it equals the number of columns before it, 18, so adding a column
        /// above raises it by one.
        /// </summary>
        Count
    }
}
