/*
 * Declares the Refit contract for cloud sync calls, which Refit turns into an HTTP client at
 * runtime. Each method maps to one GET route, and AliasAs sets the query parameter names. The
 * table calls return raw bytes, leaving the decoding to the caller. The silent variants take the
 * Authorization header as an argument instead of relying on headers set elsewhere.
 */
namespace Shared.Networking.Api
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Refit;

    using Ixrerio.Data.NetworkingModels;

    public interface ISyncApi
    {
        [Get("/v2/CloudSync/GetSyncData")]
        Task<CloudSyncResponse> GetCloudSyncData([AliasAs("situation")] string situation, [AliasAs("profileCode")] string profile);

        [Get("/v2/CloudSync/GetSilentSyncData")]
        Task<List<SilentCloudSync>> GetCloudSilentSyncData([AliasAs("situation")] string situation, [AliasAs("profileCode")] string profile, [Header("Authorization")] string secret);

        /// <summary>
        /// The timestamp goes as a string in the lastSyncTicks query parameter, so the caller
        /// controls its formatting.
        /// </summary>
        [Get("/v2/CloudSync/GetSyncTable")]
        Task<byte[]> GetCloudSyncTable([AliasAs("tableName")] string tableName,
            [AliasAs("dataType")] string dataType,
            [AliasAs("lastSyncTicks")] string lastSyncTicks,
            [AliasAs("situation")] string situation,
            [AliasAs("profileCode")] string profile);

        /// <summary>
        /// Uses the same route as GetCloudSyncTable, and also sets the Authorization header from
        /// the secret argument.
        /// </summary>
        [Get("/v2/CloudSync/GetSyncTable")]
        Task<byte[]> GetCloudSilentSyncTable(
            [AliasAs("tableName")] string tableName,
            [AliasAs("dataType")] string dataType,
            [AliasAs("lastSyncTicks")] string lastSyncTicks,
            [AliasAs("situation")] string situation,
            [AliasAs("profileCode")] string profile,
            [Header("Authorization")] string secret);

        /// <summary>
        /// The empty path targets the base address the client was built with, so the full table URL
        /// comes from whoever creates the client.
        /// </summary>
        [Get("")]
        Task<byte[]> GetCloudSyncTableWithServerURL([AliasAs("lastSyncTicks")] string lastSyncTicks);

        /// <summary>
        /// The projectGUID argument is sent under the query name projectId, and InstanceId goes in
        /// a header rather than the query.
        /// </summary>
        [Get("/Project/SyncProject")]
        Task<ProjectResponse> GetProjectSyncData([AliasAs("projectId")] string projectGUID, [Header("InstanceId")] int? instanceId = null);

        [Get("/User")]
        Task<SyncUserRecordResponse> GetUserRecord();

        [Get("/v2/instance")]
        Task<List<InstanceInfo>> GetInstances();
        
        [Get("/v2/instance/{instanceId}")]
        Task<InstanceInfo> GetInstanceData([AliasAs("instanceId")] string instanceId);
    }
}
