/*
 * Copies one reports history entry. The reports, rooms and item field map are rebuilt through
 * their own CopyTo methods; the Visited flag, Guid, timestamps, agreement date and Imported flag
 * are assigned directly.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReportsHistoryEntryDocExtensions
    {
        public static void CopyTo(this IReportsHistoryEntryDoc source, IReportsHistoryEntryDoc dest)
        {
            source.Reports.CopyTo(dest.Reports);
            dest.Visited = source.Visited;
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
