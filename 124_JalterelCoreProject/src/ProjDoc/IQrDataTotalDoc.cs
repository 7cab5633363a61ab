/*
 * One totals row keyed by a result-type enum, holding three doubles and an int reason.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataTotalDoc
    {
        QRDataResultType ID { get; set; }
        double RCV { get; set; }
        double Depreciation { get; set; }
        double ACV { get; set; }
        int Reason { get; set; }
    }
}
