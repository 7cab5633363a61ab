/*
 * Downloads a batch of project attachment files that are not yet on disk. Process builds the
 * project's Attachments folder under the data path and keeps only GUIDs with a usable name and no
 * existing file. It requests those GUIDs in one API call and writes each returned entry into that
 * folder. Any failure publishes a ProjectErrorMessage on the messenger and returns
 * FailWithExponentialBackoff, so the queue can retry the batch. Files saved before a failure are
 * skipped by the existence check on the next attempt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Core.Interface.ITables;

using Newtonsoft.Json;

using Shared.Interfaces;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;

using TinyMessenger;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class DownloadThumbnailQueueItem : IGlobalQueueTask
    {
        private readonly string _dataPath;
        private readonly ITinyMessengerHub _messenger;
        
        [JsonProperty] public EstimateKeyPlus EstKey { get; set; }
        [JsonProperty] public IEnumerable<string> AttachmentGuids { get; set; }
        [JsonProperty] public GlobalQueueTaskType Type { get; }
        [JsonProperty] public string UserCode { get; set; }
        [JsonProperty] public long UserXid { get; set; }
        /// <summary>
        /// Settable and serialized; the factory gives each batch a fresh GUID here, so batches for
        /// the same estimate are never treated as duplicates.
        /// </summary>
        [JsonProperty] public string Identifier { get; set; }
        [JsonIgnore] public int InstanceId => EstKey.Instance;

        public DownloadThumbnailQueueItem(ITinyMessengerHub messenger, string dataPath)
        {
            _dataPath = dataPath;
            _messenger = messenger;
        }

        /// <summary>
        /// Takes the data directory from a newly created preferences object and the messenger from
        /// the IoC container, instead of from arguments.
        /// </summary>
        public DownloadThumbnailQueueItem()
        {
            var pref = FactoryManager.PreferenceFactory.Create();
            _dataPath = pref.DataDir;
            _messenger = IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        }

        public async Task<BasicQueueTaskResponse> Process()
        {
            try
            {
                var attachmentsPath = Path.Combine(_dataPath, EstKey.GetProjectIDFolder(), "Attachments");

                // "_TN" is removed only for the emptiness test. A null, empty or exactly "_TN"
                // entry is dropped, while "abc_TN" is kept and checked on disk under its full
                // name. The query is lazy and runs once, at ToList below.
                var unprocessed = AttachmentGuids.Where(guid =>
                    !string.IsNullOrEmpty(guid?.Replace("_TN", "")) &&
                    !File.Exists(Path.Combine(attachmentsPath, guid)));

                var network = NetworkApi.Resolve<IAttachmentApi>();
                var body = new AttachmentsDownloadRequest
                {
                    ProfileCode = EstKey.ProfileCode,
                    ProjectId = EstKey.ProjectID,
                    AttachmentXssFilenames = unprocessed.ToList()
                };
                var response =
                    await network.Execute(api => api.GetProjectAttachments(body, InstanceId));
                // A null or empty result still counts as success, so the item is not retried even
                // if some requested files did not come back.
                if (response.Attachments == null || response.Attachments.Count == 0)
                {
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
                }

                foreach (var attachment in response.Attachments)
                {
                    // Each returned key and value are handed to FileUtil.SaveFileToPath along with
                    // the attachments folder.
                    FileUtil.SaveFileToPath(attachmentsPath, attachment.Key, attachment.Value);
                }

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
            }
            catch (NetworkTaskException ex)
            {
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(ex.Error);
                // PublishAsync is not awaited, so the failure response is returned without waiting
                // for the message to be delivered.
                _messenger.PublishAsync(
                    new ProjectErrorMessage(this, errorMessage, EstKey)
                );
                return new BasicQueueTaskResponse
                    { Response = BasicQueueResponse.FailWithExponentialBackoff, Exception = ex };
            }
            catch (Exception ex)
            {
                // Non-network exceptions, such as file or null-reference errors, are reported with
                // the message for the Server error type.
                var exceptionMessage = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Server);
                _messenger.PublishAsync(
                    new ProjectErrorMessage(this, exceptionMessage, EstKey)
                );
                return new BasicQueueTaskResponse
                    { Response = BasicQueueResponse.FailWithExponentialBackoff, Exception = ex };
            }
        }
    }
}
