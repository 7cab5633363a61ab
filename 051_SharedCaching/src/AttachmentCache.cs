/*
 * Serves attachment files from two folders: a separate attachments folder that is checked first,
 * then the download cache inherited from FileCache. Download fetches bytes through the attachment
 * API and records which GUID is in flight while the request runs. It publishes progress through
 * the messenger hub and writes successful results into the cache folder, where the lookups then
 * find them.
 */
namespace Shared.Caching
{
    using System;
    using System.IO.Abstractions;
    using System.Threading.Tasks;
    using Networking.Api;
    using Networking.Errors;
    using IoC;
    using Logging;
    using TinyMessenger;
    using Ixrerio.Data.NetworkingModels;

    public class AttachmentCache : FileCache
    {
        /// <summary>
        /// Folder that GetAttachmentPath and BytesFor check before the cache path.
        /// </summary>
        private readonly string _attachmentsPath;

        /// <summary>
        /// Set to the requested GUID before the request starts and cleared to an empty string once
        /// the request returns.
        /// </summary>
        public string CurrentDownloadAttachmentGuid { get; private set; }

        public AttachmentCache(IFileSystem fileSystem, string attachmentsPath, string cachePath)
            : base(fileSystem, cachePath)
        {
            _attachmentsPath = attachmentsPath;
        }

        /// <summary>
        /// Builds a fresh instance over the same file system and both folders, so
        /// CurrentDownloadAttachmentGuid starts out null in the copy.
        /// </summary>
        public AttachmentCache AttachmentCacheCopy()
        {
            return new AttachmentCache(FileSystem, _attachmentsPath, Path);
        }

        /// <summary>
        /// A file counts only if it exists and is non-empty in one of the two folders.
        /// </summary>
        public bool IsAttachmentAvailable(string attachmentGUID)
        {
            return IsCached(attachmentGUID) || IsCached(attachmentGUID, _attachmentsPath);
        }

        /// <summary>
        /// If both folders hold a non-empty copy, the attachments-folder path wins; an empty or
        /// missing copy in both folders leads to the exception.
        /// </summary>
        public string GetAttachmentPath(string attachmentGUID)
        {
            string attachmentsPath = FileSystem.Path.Combine(_attachmentsPath, attachmentGUID);
            if (IsCached(attachmentGUID, _attachmentsPath))
            {
                return attachmentsPath;
            }

            string cachePath = FileSystem.Path.Combine(Path, attachmentGUID);
            if (IsCached(attachmentGUID))
            {
                return cachePath;
            }

            throw new InvalidOperationException(string.Format("Attachment {0} could not be found by the cache.", attachmentGUID));
        }

        /// <summary>
        /// Checks only that the file exists, not its length, so an empty file in the attachments
        /// folder comes back as an empty array instead of falling back to the cache.
        /// </summary>
        public override byte[] BytesFor(string fileName)
        {
            // prefer our own attachments bundle
            string attachmentPath = FileSystem.Path.Combine(_attachmentsPath, fileName);
            if (FileSystem.File.Exists(attachmentPath))
            {
                return FileSystem.File.ReadAllBytes(attachmentPath);
            }

            // otherwise load from the cache
            return base.BytesFor(fileName);
        }

        public async Task<bool> Download(string projectGUID, string attachmentGUID)
        {
            try
            {
                CurrentDownloadAttachmentGuid = attachmentGUID;
                // While the request is awaited, each progress value goes to
                // AttachmentProgressReporter.
                var response = await NetworkApi.Resolve<IAttachmentApi>().Execute(t => t.DownloadAttachment(projectGUID, attachmentGUID), AttachmentProgressReporter);
                CurrentDownloadAttachmentGuid = string.Empty;
                // A null response or any non-empty error message counts as failure, and nothing is
                // written to the cache.
                if (response == null || !string.IsNullOrEmpty(response.ErrorMessage))
                {
                    return false;
                }

                SaveToCache(attachmentGUID, response.AttachmentBytes);
                return true;
            }
            catch (NetworkTaskException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.Error, MessageSensitivity.None, "Error while downloading attachment and writing to file");
                logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends each progress value as a float message with this cache as the sender; if no hub
        /// resolves, the value is dropped.
        /// </summary>
        private void AttachmentProgressReporter(float progress)
        {
            var notify = new GenericTinyMessage<float>(this, progress);
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            hub?.PublishAsync(notify);
        }
    }
}
