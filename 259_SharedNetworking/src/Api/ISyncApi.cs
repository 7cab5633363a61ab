/*
 * Declares Refit GETs used for cloud sync: summary data, per-table payloads returned as raw bytes,
 * project data, the user record and instance listings. The offline variants add platform, version
 * and secret query parameters next to situation and profile. None of these methods attach an
 * InstanceId header; where an instance is needed, it goes in the query string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISyncApi
    {
        [Get("/cloud/sync")]
        Task<CloudSyncResponse> GetCloudSyncData(string situation, string profile);

        [Get("/offline/cloud/sync/data")]
        Task<List<SilentCloudSync>> GetCloudSilentSyncData(string situation, string profile, string platform, string version, string secret);

        /// <summary>
        /// lastSyncTicks is typed as a string, so the caller decides how the tick value is
        /// formatted before it is placed in the query.
        /// </summary>
        [Get("/cloud/sync/table")]
        Task<byte[]> GetCloudSyncTable(string tableName, string dataType, string lastSyncTicks, string situation, string profile);

        [Get("/offline/cloud/sync/table/data")]
        Task<byte[]> GetCloudSilentSyncTable(string tableName, string dataType, string lastSyncTicks, string situation, string profile, string platform, string version, string secret);

        [Get("/cloud/sync/server")]
        Task<byte[]> GetCloudSyncTableWithServerURL(string lastSyncTicks);

        /// <summary>
        /// The optional instanceId here is a query value, not a header.
        /// </summary>
        [Get("/project")]
        Task<ProjectResponse> GetProjectSyncData(string projectGUID, int? instanceId, string projectStatus);

        [Get("/user/record")]
        Task<SyncUserRecordResponse> GetUserRecord();

        [Get("/instances")]
        Task<List<InstanceInfo>> GetInstances();

        [Get("/instance")]
        Task<InstanceInfo> GetInstanceData(string instanceId);
    }
}
