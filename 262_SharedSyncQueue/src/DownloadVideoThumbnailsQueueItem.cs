/*
 * Downloads thumbnails for a project's videos from S3, skipping any already present in the
 * project's Videos folder. Each GUID becomes an S3AttachmentKey, and
 * VideoModel.DetermineThumbnailFileName gives its local file name. Downloads run one at a time. A
 * failing key does not stop the others; it only switches the final result to
 * FailWithExponentialBackoff. On a retry, thumbnails that were already saved are skipped by the
 * file check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;

using Core.Interface.ITables;

using Newtonsoft.Json;

using Shared.Interfaces;
using Shared.Managers;
using Shared.Networking.S3;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Shared;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class DownloadVideoThumbnailsQueueItem : IGlobalQueueTask
    {
        private readonly string _dataPath;
        
        [JsonProperty] public EstimateKeyPlus EstKey { get; set; }
        [JsonProperty] public IEnumerable<string> AttachmentGuids { get; set; }
        [JsonProperty] public GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.DownloadVideoThumbnails;
        [JsonProperty] public string UserCode { get; set; }
        [JsonProperty] public long UserXid { get; set; }
        [JsonProperty] public string Identifier { get; set; }
        [JsonIgnore] public int InstanceId => EstKey.Instance;
        
        /// <summary>
        /// Rebuilt on every access; Process reads it once, through the lazy filter.
        /// </summary>
        private List<S3AttachmentKey> S3Keys
        {
            get { return AttachmentGuids.Select(guid => new S3AttachmentKey(guid)).ToList(); } 
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so _dataPath already holds the preference
        /// DataDir. A null argument keeps that value rather than overwriting it.
        /// </summary>
        public DownloadVideoThumbnailsQueueItem(string dataPath) : this()
        {
            if (dataPath == null)
            {
                return;
            }
            
            _dataPath = dataPath;
        }

        /// <summary>
        /// Marked as the constructor Json.NET uses, so a deserialized item gets its data path from
        /// preferences.
        /// </summary>
        [JsonConstructor]
        public DownloadVideoThumbnailsQueueItem()
        {
            var pref = FactoryManager.PreferenceFactory.Create();
            _dataPath = pref.DataDir;
        }
        
        private async Task DownloadVideoThumbnail(S3Client s3Client, S3AttachmentKey s3Key, string videosPath)
        {
            var filePath = Path.Combine(videosPath, VideoModel.DetermineThumbnailFileName(s3Key.FileName));

            await s3Client.DownloadThumbnailAsync(s3Key, filePath, InstanceId);
        }

        public async Task<BasicQueueTaskResponse> Process()
        {
            var response = BasicQueueResponse.Success;
            
            var videosPath = Path.Combine(_dataPath, EstKey.GetProjectIDFolder(), "Videos");
            var s3Client = new S3Client(new FileSystem());
            // Lazy, so the existence check for each key runs only when the loop reaches it.
            var unprocessedKeys = S3Keys.Where((s3key) => !File.Exists(Path.Combine(videosPath, VideoModel.DetermineThumbnailFileName(s3key.FileName))));
            
            foreach (var s3key in unprocessedKeys)
            {
                try
                {
                    await DownloadVideoThumbnail(s3Client, s3key, videosPath);    
                }
                catch
                {
                    // Every exception is swallowed here, and its details are not put into the
                    // response.
                    response = BasicQueueResponse.FailWithExponentialBackoff;
                }
            }
            
            return new BasicQueueTaskResponse
            {
                Response = response
            };
        }
    }
}
