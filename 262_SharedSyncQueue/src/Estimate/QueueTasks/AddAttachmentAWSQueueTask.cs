/*
 * Uploads one estimate attachment file from local storage to S3 as a sync queue task. Process
 * first checks that the attachment GUID and estimate key are set and that a progress reporter was
 * given. It then builds the local path through ItemURI and confirms the file exists. Finally it
 * hands the path to the S3 client under a key made from the application ID, project ID and GUID. A
 * missing file is reported as a permanent task error, while failures of the upload itself
 * propagate out of Process.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;

using Shared.Caching.Item;
using Shared.Interfaces;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Networking.Errors;
using Shared.Networking.Bridge;
using Shared.Networking.Api;
using Shared.Networking.S3;
using Shared.Managers;

using Ixrerio.Interface.ITables;
using Shared.Project;
using Shared.IoC;
using Core.Data;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class AddAttachmentAWSQueueTask : IEstimateQueueTask, IEstimateQueueTaskAttachmentData
	{
		#region Fields

		private IFileSystem _fileSystem;


		#endregion

		public EstimateKeyPlus EstKey { get; set; }
		public string AttachmentGUID { get; set; }
		public AttachmentTypeEnum AttachmentType { get; set; }
		public string ApplicationID { get; set; }
		public bool BypassWifiOnly { get; set; }

		public int InstanceId { get; set; }
		public string UserCode { get; set; }
		public long UserXid { get; set; }

        /// <summary>
        /// Built as DataDir/&lt;project ID folder&gt;/Videos/&lt;GUID&gt; for video attachments and
        /// as DataDir/&lt;project ID folder&gt;/Attachments/&lt;GUID&gt; for every other type; the
        /// preferences are created again on each read.
        /// </summary>
        private string ItemURI
        {
            get
            {

                return Path.Combine(Managers.FactoryManager.PreferenceFactory.Create().DataDir, EstKey.GetProjectIDFolder(), AttachmentType == AttachmentTypeEnum.Video ? "Videos" : "Attachments", AttachmentGUID);
            }
        }

        public EstimateQueueTaskType Type {
			get;
		} = EstimateQueueTaskType.UploadAttachmentAWS;

		private IS3Client _s3Client;
		public AddAttachmentAWSQueueTask(IFileSystem fileSystem, IS3Client s3Client)
		{
			_fileSystem = fileSystem;
			_s3Client = s3Client;
		}

		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			// Validation runs before ItemURI is first read, because Path.Combine throws on a null
			// AttachmentGUID.
			ValidateRequiredData();

			ValidateProgress(progress);

			ValidateFileExists(ItemURI);

			var s3AttachKey = new S3AttachmentKey(ApplicationID, EstKey?.ProjectID, AttachmentGUID);


            await _s3Client.UploadFileAsync(s3AttachKey, ItemURI, InstanceId);

            return new EstimateQueueTaskResult()
			{
				Type = EstimateQueueBridgeResult.Success
			};
		}

		/// <summary>
		/// Two tasks match when the other side carries attachment data with the same GUID and the
		/// same task type; the estimate key is not compared.
		/// </summary>
		public bool Equals(IEstimateQueueTaskData other)
		{
			return other is IEstimateQueueTaskAttachmentData data
				&& data.AttachmentGUID == AttachmentGUID
				&& Type == other.Type;
		}

		private void ValidateRequiredData()
		{
			if (string.IsNullOrWhiteSpace(AttachmentGUID))
			{
				throw new InvalidOperationException("AttachmentGUID cannot be null or empty.");
			}

			if (EstKey.IsNullOrEmpty())
			{
				throw new InvalidOperationException("EstKey cannot be null or empty.");
			}
		}

		private static void ValidateProgress(IProgress<float> progress)
		{
			if (progress is null)
			{
				throw new InvalidOperationException("Progress cannot be null.");
			}
		}

		private void ValidateFileExists(string uri)
		{
			if(!_fileSystem.File.Exists(uri))
			{
				var message = $"{uri} does not exist on the file system!";

				throw new SyncQueueTaskException(
					SyncQueueTaskException.ErrorType.PerminantError,
					message);
			}
		}
	}
}
