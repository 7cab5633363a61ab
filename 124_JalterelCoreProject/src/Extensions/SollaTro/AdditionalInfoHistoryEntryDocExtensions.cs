/*
 * Copies one additional-info history entry onto another. The rooms and the item field map are
 * rebuilt through their own CopyTo methods, which clear and refill the destination's existing
 * collections; every other value is assigned directly.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class AdditionalInfoHistoryEntryDocExtensions
    {
        public static void CopyTo(this IAdditionalInfoHistoryEntryDoc source, IAdditionalInfoHistoryEntryDoc dest)
        {
            dest.GeneralNote = source.GeneralNote;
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
