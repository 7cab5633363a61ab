/*
 * Refit contract for reading notifications forward from a time or backward before a time with a
 * limit, and for moving one notification to a new status.
 */
using Refit;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface INotificationApi
    {
        [Get("/notification")]
        Task<List<Notification>> GetNotificationsSince([AliasAs("sinceDateTime")]DateTime? sinceDateTime, [AliasAs("includeRead")] bool includeRead);

        [Get("/notification/history")]
        Task<List<Notification>> GetNotificationsBefore([AliasAs("beforeDateTime")]DateTime? beforeDateTime, [AliasAs("limit")]int limit, [AliasAs("includeRead")]bool includeRead);

        /// <summary>
        /// Both identifiers travel in the route, and the body defaults to an empty string.
        /// </summary>
        [Put("/notification/{notificationId}/status/{toStatus}")]
        Task<bool> ChangeNotificationStatus([AliasAs("notificationId")]string notificationId, [AliasAs("toStatus")]int toStatus, [Body] string ignored = "");
    }
}
