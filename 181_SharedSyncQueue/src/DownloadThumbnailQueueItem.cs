/*
 * Downloads a batch of project attachment files that are not yet on disk into the project's
 * Attachments folder under the data directory. Process drops guids whose files already exist, asks
 * the attachment API for the rest in one request, and writes each returned key and value as a
 * file. A failure publishes a ProjectErrorMessage for the project through the messenger and
 * returns Delete rather than Retry, with the exception attached.
 */
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue
{
	public class DownloadThumbnailQueueItem : IGlobalQueueTask
	{
		private readonly string _dataPath;
		private readonly ITinyMessengerHub _messenger;

		[JsonProperty]
		public string Identifier { get; set; }

		[JsonProperty]
		public string ProfileCode { get; set; }

		[JsonProperty]
		public string ProjectGuid { get; set; }

		[JsonProperty]
		public IEnumerable<string> AttachmentGuids { get; set; }

		[JsonProperty]
		public GlobalQueueTaskType Type { get; }

		[JsonProperty]
		public int InstanceId { get; set; }

		[JsonProperty]
		public string UserCode { get; set; }

		[JsonProperty]
		public long UserXid { get; set; }

		public DownloadThumbnailQueueItem(ITinyMessengerHub messenger, string dataPath)
		{
			_dataPath = dataPath;
			_messenger = messenger;
		}

		/// <summary>
		/// Takes the data directory from a new preferences object and the messenger from the IoC
		/// container; the factory uses the other constructor and passes both in.
		/// </summary>
		public DownloadThumbnailQueueItem()
		{
			var prefs = FactoryManager.PreferenceFactory.Create();
			_dataPath = prefs.DataDir;
			_messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		}

		public async Task<BasicQueueTaskResponse> Process()
		{
			try
			{
				string attachmentsPath = Path.Combine(_dataPath, ProjectGuid, "Attachments");
				// This is a deferred query, so the File.Exists checks run when ToList builds the
				// request. If every file already exists, the request still goes out with an empty
				// list.
				var attachmentsToDownload = AttachmentGuids.Where(guid => !File.Exists(Path.Combine(attachmentsPath, guid)));
				var attachmentsApi = NetworkApi.Resolve<IAttachmentApi>();
				var req = new AttachmentsDownloadRequest
				{
					ProfileCode = ProfileCode,
					ProjectId = ProjectGuid,
					AttachmentXssFilenames = attachmentsToDownload.ToList()
				};
				AttachmentsDownloadResponse downloadResponse = await attachmentsApi.Execute(
						api => api.GetProjectAttachments(req, InstanceId)
					);

				// A null or empty attachment map counts as success, and nothing is written.
				if (downloadResponse.Attachments == null || downloadResponse.Attachments.Count == 0)
				{
					return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
				}

				foreach (var attachment in downloadResponse.Attachments)
				{
					// Keys that resolve outside the attachments folder are skipped without failing
					// the task.
					if (!IsInsideFolder(attachmentsPath, attachment.Key))
					{
						continue;
					}

					FileUtil.SaveFileToPath(attachmentsPath, attachment.Key, attachment.Value);
				}

				return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
			}
			catch (NetworkTaskException ex)
			{
				// The error type from the API call chooses the message. PublishAsync is not
				// awaited, so the response returns without waiting for delivery.
				var msg = NetworkTaskException.GetMessageForNetworkError(ex.Error);
				_messenger.PublishAsync(new ProjectErrorMessage(this, msg, new Ixrerio.Interface.ITables.EstimateKeyPlus(InstanceId, null, null, ProjectGuid)));
				return new BasicQueueTaskResponse
				{
					Response = BasicQueueResponse.Delete,
					Exception = ex
				};
			}
			catch (Exception ex)
			{
				var msg = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown);
				_messenger.PublishAsync(new ProjectErrorMessage(this, msg, new Ixrerio.Interface.ITables.EstimateKeyPlus(InstanceId, null, null, ProjectGuid)));
				return new BasicQueueTaskResponse
				{
					Response = BasicQueueResponse.Delete,
					Exception = ex
				};
			}
		}

		/// <summary>
		/// Resolves both paths to absolute form and checks prefix containment, ignoring case. The
		/// base gets exactly one trailing separator. With folder /d/Attachments, the key a.jpg
		/// gives /d/Attachments/a.jpg and passes, ../f resolves to /d/f and fails, and a key
		/// resolving to /d/AttachmentsX/f also fails.
		/// </summary>
		private static bool IsInsideFolder(string folder, string fileName)
		{
			string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
	}
}
