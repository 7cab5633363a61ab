/*
 * Downloads video thumbnails for a project from S3 into its Videos folder, one key at a time. Each
 * attachment guid becomes an S3AttachmentKey, keys whose thumbnail file already exists are
 * skipped, and the rest are fetched in sequence through one new S3Client. A failure on one key
 * does not stop the loop. It only turns the final response into Delete, with no exception
 * attached.
 */
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking.S3;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;

namespace Shared.SyncQueue
{
	public class DownloadVideoThumbnailsQueueItem : IGlobalQueueTask
	{
		private readonly string _dataPath;

		[JsonProperty]
		public string Identifier { get; set; }

		[JsonProperty]
		public string ProfileCode { get; set; }

		[JsonProperty]
		public string ProjectGuid { get; set; }

		[JsonProperty]
		public IEnumerable<string> AttachmentGuids { get; set; }

		/// <summary>
		/// Rebuilt on every access, so AttachmentGuids must be non-null when Process runs.
		/// </summary>
		private List<S3AttachmentKey> S3Keys => AttachmentGuids.Select(guid => new S3AttachmentKey(guid)).ToList();

		/// <summary>
		/// Chains to the parameterless constructor first, so passing a null dataPath keeps the
		/// directory taken from preferences.
		/// </summary>
		public DownloadVideoThumbnailsQueueItem(string dataPath) : this()
		{
			if (dataPath == null)
			{
				return;
			}

			_dataPath = dataPath;
		}

		[JsonProperty]
		public GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.DownloadVideoThumbnails;

		[JsonProperty]
		public int InstanceId { get; set; }

		[JsonProperty]
		public string UserCode { get; set; }

		[JsonProperty]
		public long UserXid { get; set; }

		[JsonConstructor]
		public DownloadVideoThumbnailsQueueItem()
		{
			IPreferences prefs = FactoryManager.PreferenceFactory.Create();
			_dataPath = prefs.DataDir;
		}

		private async Task DownloadVideoThumbnail(S3Client s3Client, S3AttachmentKey s3Key, string videosPath)
		{
			// The local file name comes from VideoModel's rule applied to the key's file name.
			// Process applies the same rule in its exists check, so the two stay in step.
			var filePath = Path.Combine(videosPath, VideoModel.DetermineThumbnailFileName(s3Key.FileName));
			await s3Client.DownloadThumbnailAsync(s3Key, filePath, InstanceId);
		}

		public async Task<BasicQueueTaskResponse> Process()
		{
			BasicQueueResponse response = BasicQueueResponse.Success;
			var videosPath = Path.Combine(_dataPath, ProjectGuid, "Videos");

			var s3Client = new S3Client(new FileSystem());

			var s3Attachments = S3Keys
				.Where(s3key => !File.Exists(Path.Combine(videosPath, VideoModel.DetermineThumbnailFileName(s3key.FileName))));

			foreach (var s3key in s3Attachments)
			{
				try
				{
					await DownloadVideoThumbnail(s3Client, s3key, videosPath);
				}
				catch
				{
					response = BasicQueueResponse.Delete;
				}
			}

			return new BasicQueueTaskResponse { Response = response };
		}
	}
}
