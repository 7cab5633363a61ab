/*
 * A collection of data items that also carries a group reference ID and an action type; item
 * handling comes from ICollectionDoc.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataGroupDoc : ICollectionDoc<IQrDataItemDoc>
    {
        int GroupReferenceID { get; set; }
        QRDataActionType DataActionType { get; set; }
    }
}
