/*
 * Copies one inventory history entry onto another. Its documents, rooms and item field map are
 * each cleared and rebuilt through their own CopyTo methods; the Guid, timestamps, agreement date
 * and Imported flag are assigned directly.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class InventoryHistoryEntryDocExtensions
    {
        public static void CopyTo(this IInventoryHistoryEntryDoc source, IInventoryHistoryEntryDoc dest)
        {
            source.Documents.CopyTo(dest.Documents);
            dest.Guid = source.Guid;
            dest.CreatedDateTime = source.CreatedDateTime;
            dest.AcceptedAgreementDate = source.AcceptedAgreementDate;

            source.Rooms.CopyTo(dest.Rooms);

            dest.Imported = source.Imported;
            dest.CompletedDateTime = source.CompletedDateTime;
            dest.ReceivedDateTime = source.ReceivedDateTime;

            source.ItemFieldMap.CopyTo(dest.ItemFieldMap);
        }
    }
}
