/*
 * Declares the Refit contract for cloud sync. GetCloudSyncData and GetCloudSilentSyncData return
 * sync descriptors. The table calls then fetch each table as bytes, keyed by table name, data type
 * and lastSyncTicks. The silent variants also send platform and version and pass their own
 * Authorization header value on every call. The remaining calls fetch one project's sync data, the
 * user record and instance information.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISyncApi
    {
        [Get("/v2/CloudSync/GetSyncData")]
        Task<CloudSyncResponse> GetCloudSyncData([AliasAs("situation")] string situation, [AliasAs("profileCode")] string profile);

        [Get("/v2/CloudSync/GetSilentSyncData")]
        Task<List<SilentCloudSync>> GetCloudSilentSyncData([AliasAs("situation")] string situation,
                                                        [AliasAs("profileCode")] string profile,
                                                        [AliasAs("platform")] string platform,
                                                        [AliasAs("version")] string version,
                                                        [Header("Authorization")] string secret);

        // The return type of Task<stram> doesn't work - we need Task<byte[]>

        [Get("/v2/CloudSync/GetSyncTable")]
        Task<byte[]> GetCloudSyncTable([AliasAs("tableName")] string tableName,
                                       [AliasAs("dataType")] string dataType,
                                       [AliasAs("lastSyncTicks")] string lastSyncTicks,
                                       [AliasAs("situation")] string situation,
                                       [AliasAs("profileCode")] string profile);

        /// <summary>
        /// Takes the same query values as GetCloudSyncTable plus platform and version, and the
        /// secret argument becomes this request's Authorization header.
        /// </summary>
        [Get("/v2/CloudSync/GetSilentSyncTable")]
        Task<byte[]> GetCloudSilentSyncTable([AliasAs("tableName")] string tableName,
                                        [AliasAs("dataType")] string dataType,
                                        [AliasAs("lastSyncTicks")] string lastSyncTicks,
                                        [AliasAs("situation")] string situation,
                                        [AliasAs("profileCode")] string profile,
                                        [AliasAs("platform")] string platform,
                                        [AliasAs("version")] string version,
                                        [Header("Authorization")] string secret);


        /// <summary>
        /// The route is empty, so the request targets the client's base address itself with only
        /// lastSyncTicks added as a query parameter; the caller's base address must therefore
        /// already point at the resource.
        /// </summary>
        [Get("")]
        Task<byte[]> GetCloudSyncTableWithServerURL([AliasAs("lastSyncTicks")] string lastSyncTicks);

        /// <summary>
        /// clientEstimateStatus defaults to an empty string, so it is sent empty unless the caller
        /// provides a status.
        /// </summary>
        [Get("/Project/SyncProject")]
        Task<ProjectResponse> GetProjectSyncData([AliasAs("projectId")] string projectGUID, [Header("InstanceId")] int? instanceId = null, [AliasAs("clientEstimateStatus")]string projectStatus = "");

        [Get("/User")]
        Task<SyncUserRecordResponse> GetUserRecord();

        [Get("/v2/instance")]
        Task<List<InstanceInfo>> GetInstances();

        /// <summary>
        /// The id is taken as a string and fills the {instanceId} path segment.
        /// </summary>
        [Get("/v2/instance/{instanceId}")]
        Task<InstanceInfo> GetInstanceData([AliasAs("instanceId")]string instanceId);
    }
}
