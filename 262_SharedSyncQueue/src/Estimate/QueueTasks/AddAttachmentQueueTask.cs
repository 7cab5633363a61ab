/*
 * Uploads a photo or voice-note attachment for an estimate through the attachment API as a sync
 * queue task. Process validates the GUID, the estimate key and the progress reporter, and resolves
 * the local file from the attachment type. It reads the file fully into memory and sends the bytes
 * through the network error bridge, which also receives the progress reporter. A file that cannot
 * be read ends the task with a permanent-error result rather than an exception. A missing file
 * throws a permanent SyncQueueTaskException, and an upload the bridge reports as failed throws a
 * NetworkTaskException.
 */
using System;
using System.Collections.Generic;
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
using Shared.Managers;

using Ixrerio.Interface.ITables;
using Shared.Project;
using Shared.IoC;
using Core.Data;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class AddAttachmentQueueTask : IEstimateQueueTask, IEstimateQueueTaskAttachmentData
	{
		#region Fields

		private IFileSystem _fileSystem;
		private INetworkErrorBridge<IAttachmentApi> _bridge;


		#endregion

		public EstimateKeyPlus EstKey { get; set; }
		public string AttachmentGUID { get; set; }
		public AttachmentTypeEnum AttachmentType { get; set; }
		public bool BypassWifiOnly { get; set; }

		/// <summary>
		/// Photos resolve under the project's photos folder and notes under its voice-notes folder;
		/// for any other attachment type the base stays empty, so the result is the GUID alone, a
		/// relative path.
		/// </summary>
		public string ItemURI
		{
			get
			{
				var preferences = Managers.FactoryManager.PreferenceFactory.Create();

				string uri = "";

				if (AttachmentType == AttachmentTypeEnum.Photo)
				{
					uri = ProjectModel.GetFullPhotosPath(EstKey);
				}
				else if (AttachmentType == AttachmentTypeEnum.Note)
				{
					uri = ProjectModel.GetFullVoiceNotesPath(EstKey);
				}


				return Path.Combine(uri, AttachmentGUID);
			}
		}

		public int InstanceId { get; set; }
		public string UserCode { get; set; }
		public long UserXid { get; set; }

		public EstimateQueueTaskType Type {
			get;
		} = EstimateQueueTaskType.UploadFileAttachmentMultiPart;


		public AddAttachmentQueueTask(
			IFileSystem fileSystem,
			INetworkErrorBridge<IAttachmentApi> bridge)
		{
			_fileSystem = fileSystem;
			_bridge = bridge;
		}

		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			ValidateRequiredData();

			ValidateProgress(progress);


			ValidateFileExists(ItemURI);

			byte[] attachmentBytes;

			// Every read failure is caught, logged with the path and turned into a PermanentError
			// result, so the queue receives a result instead of an exception.
			try
			{
				attachmentBytes = _fileSystem.File.ReadAllBytes(ItemURI);
			}
			catch (Exception connectionError)
			{
				var dictionary = new Dictionary<string, string>()
				{
					{ Logging.AnalyticsStrings.LoggingKey.ItemURI, ItemURI}
				};
			
				LogError(connectionError, dictionary);
				// Only a CryptographicException also removes the file before returning; other read
				// errors leave it in place. Both cases return PermanentError with the caught
				// exception attached.
				if (connectionError is System.Security.Cryptography.CryptographicException innerEx)
				{
					DeleteBrokenFile();
					return new EstimateQueueTaskResult()
					{
						Type = EstimateQueueBridgeResult.PermanentError,
						InnerException = innerEx
					};
                } else
                {
					return new EstimateQueueTaskResult()
					{
						Type = EstimateQueueBridgeResult.PermanentError,
						InnerException = connectionError
					};
				}
			}

			var requestSucceeded = await _bridge
					.Execute
					(
						t => t.UploadAttachment(EstKey?.ProjectID, AttachmentGUID, EstKey?.ProfileCode, AttachmentType, attachmentBytes, InstanceId), 
						progress
					);

			// A false result from the bridge is raised as an InvalidRequest NetworkTaskException
			// instead of being returned as a result value.
			if (!requestSucceeded)
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.InvalidRequest,
					"An unhandled error occured while uploading an attachment.");
			}

			return new EstimateQueueTaskResult()
			{
				Type = EstimateQueueBridgeResult.Success,
				InnerException = null
			};
		}

		private void LogError(Exception e, Dictionary<string, string> dictionary)
		{
			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger.Log(MessageLevel.Debug, MessageSensitivity.None, "Attempted to process an attachment key: " + EstKey.ToKey() + " attachment id: " + AttachmentGUID);
			logger.LogException(ExceptionLevel.Handled, e, dictionary);
		}

		/// <summary>
		/// Deletion errors are logged and swallowed, so a failed delete never replaces the
		/// PermanentError result the caller is about to return.
		/// </summary>
		private void DeleteBrokenFile()
		{
			try
			{
				_fileSystem.File.Delete(ItemURI);
			}
			catch (Exception e)
			{
				var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
				logger.Log(MessageLevel.Debug, MessageSensitivity.None, "Failed to delete file");

				logger.LogException(ExceptionLevel.Handled, e, new Dictionary<string, string>
				{
					{ Logging.AnalyticsStrings.LoggingKey.ItemURI, ItemURI}
				});
			}
		}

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
				throw new InvalidOperationException("Estimate key cannot be null or empty.");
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
			if (!_fileSystem.File.Exists(uri))
			{
				var message = $"{uri} does not exist on the file system!";

				throw new SyncQueueTaskException(
					SyncQueueTaskException.ErrorType.PerminantError,
					message);
			}
		}
	}
}
