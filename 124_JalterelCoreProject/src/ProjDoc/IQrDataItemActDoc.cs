/*
 * One activity entry under a data item: three doubles (RCV, Depreciation, ACV), an activity
 * string, an int reason and an action type.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataItemActDoc
    {
        double RCV { get; set; }
        double Depreciation { get; set; }
        double ACV { get; set; }
        string Activity { get; set; }
        int Reason { get; set; }
        QRDataActionType DataActionType { get; set; }
    }
}
