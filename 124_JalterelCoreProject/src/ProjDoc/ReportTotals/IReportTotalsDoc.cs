#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// Root of the report totals document; each sub-document maps to one totals element and is
    /// read-only, edited in place. RCV is the overall replacement cost value.
    /// </summary>
    public interface IReportTotalsDoc
    {
        /// <summary>
        /// This object reveals the rest of the data for this document
        /// </summary>
        IRTDetailsDoc Details { get; }

        /// <summary>
        /// This object reveals the line item permit total and amount
        /// </summary>
        IRTPermitDoc Permit { get; }

        /// <summary>
        /// This object reveals the line item fees total and amount
        /// </summary>
        IRTFeesDoc Fees { get; }

        /// <summary>
        /// This object reveals the amounts in addon 1
        /// </summary>
        IRTAddon1Doc Addon1 { get; }

        /// <summary>
        /// This object reveals the amounts in addon 2
        /// </summary>
        IRTAddon2Doc Addon2 { get; }        

        /// <summary>
        /// This object reveals the amounts in sales taxes
        /// </summary>
        IRTSalesTaxesDoc SalesTax { get; }

        /// <summary>
        /// This object reveals the amounts in BSCs
        /// </summary>
        IRTBSCsDoc BSCs { get; }

        /// <summary>
        /// The total RCV in the assignment
        /// </summary>
        double RCV { get; set; }
    }
}
