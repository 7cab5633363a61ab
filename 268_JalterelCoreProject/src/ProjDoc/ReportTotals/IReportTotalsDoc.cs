/*
 * Splits report totals into seven get-only sections: details, permit, fees, two add-ons, sales tax
 * and BSCs.
 */
namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    public interface IReportTotalsDoc
    {
        IRTDetailsDoc Details { get; }
        IRTPermitDoc Permit { get; }
        IRTFeesDoc Fees { get; }
        IRTAddon1Doc Addon1 { get; }
        IRTAddon2Doc Addon2 { get; }
        IRTSalesTaxesDoc SalesTax { get; }
        IRTBSCsDoc BSCs { get; }
    }
}
