/*
 * Layers an attachments directory over the FileCache directory. Lookups, reads and deletes check
 * the attachments path first and fall back to the cache path, while SaveToCache writes only to the
 * attachments path. Download fetches an attachment through the networking API, publishes progress
 * to the message hub, and stores the bytes in the cache path. Network task exceptions reach the
 * caller; any other failure is logged and reported as false.
 */
using Shared.IoC;
using Shared.Networking.Api;
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using TinyMessenger;
namespace Shared.Caching
{
    public class AttachmentCache : FileCache, IAttachmentCache
    {
        private readonly string _attachmentsPath;
        private string CurrentDownloadAttachmentGuid { set; get; }
        public AttachmentCache(IFileSystem fileSystem, string attachmentsPath, string cachePath) : base(fileSystem, cachePath)
        {
            _attachmentsPath = attachmentsPath;
        }
        public override bool IsCached(string fileName)
        {
            // True when a non-empty file of that name exists in either directory, trying the
            // attachments path first.
            return (IsCached(fileName, _attachmentsPath) || base.IsCached(fileName));
        }
        public bool IsAttachmentAvailable(string attachmentGUID)
        {
            return IsCached(attachmentGUID);
        }
        public override byte[] BytesFor(string fileName)
        {
            // A file in the attachments directory wins over one of the same name in the cache
            // directory; null comes back when neither exists.
            var attachmentPath = GetFilePath(fileName, _attachmentsPath);
            return FileSystem.File.Exists(attachmentPath)
                ? FileSystem.File.ReadAllBytes(attachmentPath)
                : base.BytesFor(fileName);
        }
        public override string PathFor(string fileName)
        {
            var attachmentPath = GetFilePath(fileName, _attachmentsPath);
            return FileSystem.File.Exists(attachmentPath)
                ? attachmentPath
                : base.PathFor(fileName);
        }
        public override void SaveToCache(string fileName, byte[] data)
        {
            if (!FileSystem.Directory.Exists(_attachmentsPath))
            {
                FileSystem.Directory.CreateDirectory(_attachmentsPath);
            }
            var filePath = GetFilePath(fileName, _attachmentsPath);
            if (filePath != null)
            {
                FileSystem.File.WriteAllBytes(filePath, data);
            }
        }
        public override void Delete(string fileName)
        {
            // Removes the file from both directories, so a later read cannot fall back to a
            // leftover copy in the cache path.
            var attachmentPath = GetFilePath(fileName, _attachmentsPath);
            if (FileSystem.File.Exists(attachmentPath))
            {
                FileSystem.File.Delete(attachmentPath);
            }
            base.Delete(fileName);
        }
        public async Task<bool> Download(string projectGUID, string attachmentGUID)
        {
            try
            {
                CurrentDownloadAttachmentGuid = attachmentGUID;
                // AttachmentProgressReporter is the progress callback, so each progress value is
                // published while the request runs.
                var response = await NetworkApi.Resolve<IAttachmentApi>()
                    .Execute(attachmentApi => attachmentApi.DownloadAttachment(projectGUID, attachmentGUID), AttachmentProgressReporter);
                CurrentDownloadAttachmentGuid = string.Empty;
                // A null response or any non-empty ErrorMessage counts as a failed download, and
                // nothing is written.
                if (response == null || !string.IsNullOrEmpty(response.ErrorMessage))
                {
                    return false;
                }
                // base.SaveToCache puts the bytes in the cache path, not the attachments path;
                // IsCached, BytesFor and PathFor still find them through their fallback.
                base.SaveToCache(attachmentGUID, response.AttachmentBytes);
                return true;
            }
            catch (Networking.Errors.NetworkTaskException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                // Any other exception, including a failed file write, is logged and turned into
                // false.
                var logger = IoCContainer.Instance.Resolve<Logging.IMobileLogger>();
                logger.Log(Logging.MessageLevel.Error, Logging.MessageSensitivity.ContainsPII, "Error while downloading attachment and writing to file");
                logger.LogException(Logging.ExceptionLevel.Info, exception, null);
                return false;
            }
        }
        public AttachmentCache AttachmentCacheCopy()
        {
            return new AttachmentCache(FileSystem, _attachmentsPath, Path);
        }
        private void AttachmentProgressReporter(float progress)
        {
            // The message carries this cache as sender and the progress value as content; nothing
            // is published when no hub resolves.
            var m = new GenericTinyMessage<float>(this, progress);
            var tinyMessageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            tinyMessageHub?.PublishAsync(m);
        }
    }
}
