/*
 * Copies one receipts history entry. Its receipts, rooms and item field map are cleared and
 * rebuilt through their own CopyTo methods. The request text, request Guid, entry Guid,
 * timestamps, agreement date and Imported flag are assigned directly.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReceiptsHistoryEntryDocExtensions
    {
        public static void CopyTo(this IReceiptsHistoryEntryDoc source, IReceiptsHistoryEntryDoc dest)
        {
            source.Receipts.CopyTo(dest.Receipts);
            dest.Request = source.Request;
            dest.RequestGuid = source.RequestGuid;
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
