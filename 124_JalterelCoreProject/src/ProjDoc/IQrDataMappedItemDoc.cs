/*
 * Pairs a current and an original string ID with a mapped type.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataMappedItemDoc
    {
        string CurrentID { get; set; }
        string OriginalID { get; set; }
        QRMappedType Type { get; set; }
    }
}
