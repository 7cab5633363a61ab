/*
 * Uses the same current, original and type pattern as the item row, but with int IDs, and holds
 * its mapped items as a collection.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataMappedRoomDoc : ICollectionDoc<IQrDataMappedItemDoc>
    {
        int CurrentID { get; set; }
        int OriginalID { get; set; }
        QRMappedType Type { get; set; }
    }
}
