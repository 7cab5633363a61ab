using Refit;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API that handles notification operations
    /// </summary>
    public interface INotificationApi
    {
        /// <summary>
        /// Returns notification since the specified date time.
        /// </summary>
        /// <param name="sinceDateTime">The date and time to start from.</param>
        /// <param name="includeRead">Should include read notifications.</param>
        /// <returns></returns>
        [Get("/notification")]
        Task<List<Notification>> GetNotificationsSince([AliasAs("sinceDateTime")] DateTime? sinceDateTime, [AliasAs("includeRead")] bool includeRead);

        /// <summary>
        /// Returns previous notifications
        /// </summary>
        /// <param name="beforeDateTime">Not compatible with the since date time.</param>
        /// <param name="limit">Limit same behavior as LINQ.Take</param>
        /// <param name="includeRead">Should include read notifications.</param>
        /// <returns></returns>
        [Get("/notification/history")]
        Task<List<Notification>> GetNotificationsBefore([AliasAs("beforeDateTime")] DateTime? beforeDateTime,
            [AliasAs("limit")] int limit, [AliasAs("includeRead")] bool includeRead);

        /// <summary>
        /// Changes a notification to a new status.
        /// </summary>
        /// <param name="notificationId">Id to change.</param>
        /// <param name="toStatus">Notification.Status to change to.</param>
        /// <param name="ignored">Kind of dumb, but need a body to do a put without form encoding.</param>
        /// <returns></returns>
        [Put("/notification/{notificationId}/status/{toStatus}")]
        Task<bool> ChangeNotificationStatus([AliasAs("notificationId")] string notificationId, [AliasAs("toStatus")] int toStatus, [Body(BodySerializationMethod.Default)] string ignored = "");
    }
}
