/*
 * Builds display strings for one recorded queue task result. The constructor computes every text
 * property once, and FileSize is the only one that can change later. TryGetFilePath finds the
 * attachment in the photo or voice-note cache. When the file is not on disk, it starts a
 * background download. When that download ends, FileSize is recomputed on success and
 * OnDownloadAttachmentFinished receives the success flag. The callback is read only at completion,
 * so one assigned after construction is still invoked if the download hasn't finished.
 */
using System;
using System.IO;
using Shared.Extensions;
using Shared.IoC;
using System.IO.Abstractions;
using Shared.Caching;
using Shared.Cryptography;
using Shared.Networking.Errors;
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Ixrerio.Interface.ITables;
using Core.Busi;
using Shared.Res;
using Ixrerio.Busi;

namespace Shared.Project.Troubleshooting.ViewModels
{
    public class EstimateQueueTaskResultDetailsViewModel
    {
        /// <summary>
        /// Used only to pick this project's photo or voice-note attachment cache.
        /// </summary>
        private readonly EstimateKeyPlus _estKeyPlus;
        
        public IEstimateQueueTaskResultModel TaskResult { get; }
        public string Type { get; }
        public string DateTime { get; }
        public string Error { get;  }
        public string ErrorLog { get; }
        public string FileName { get; }
        public string FileSize { get; private set; }
        public string NetworkErrorType { get;  }
        public string NetworkStatusCode { get; }

        public Action<bool> OnDownloadAttachmentFinished { get; set; }
        
        public EstimateQueueTaskResultDetailsViewModel(EstimateKeyPlus estKeyPlus, IEstimateQueueTaskResultModel taskResult)
        {
            _estKeyPlus = estKeyPlus;
            TaskResult = taskResult;
            Type = EstimateQueueTaskTranslator.TranslateTaskType(TaskResult);
            // Date and time are both converted to local time and joined by a space, using the
            // current culture's long date and long time patterns.
            DateTime = TaskResult.DateTime.ToLocalTime().ToLongDateString() + " " + TaskResult.DateTime.ToLocalTime().ToLongTimeString();
            Error = TaskResult.ExceptionMessage;
            ErrorLog = TaskResult.ExceptionStackTrace;
            // The attachment GUID is used as the file name looked up in the caches.
            FileName = TaskResult.AttachmentGUID;
            // May start a download when the file is missing, in which case FileSize is null until
            // the download completes.
            FileSize = GetFileSizeDisplayString();
            NetworkErrorType = GetNetworkErrorTypeDisplayString();
            NetworkStatusCode = GetNetworkStatusCodeDisplayString();
        }

        /// <summary>
        /// Returns null for results that are neither image nor voice memo, or whose file isn't
        /// cached yet; in the latter case a download is started as a side effect.
        /// </summary>
        public byte[] GetImageBytes()
        {
            if (TryGetFilePath(out string attachmentPath))
            {
               IFileSystem fileSystem = new CryptoFileSystem();
               return fileSystem.File.ReadAllBytes(attachmentPath);
            }

            return null;
        }

        private string GetFileSizeDisplayString()
        {
            if (TryGetFilePath(out string attachmentPath))
            {
                FileInfo fileInfo = new FileInfo(attachmentPath);
                return string.Format(new FileSizeFormatProvider(), "{0:fs}", fileInfo.Length);
            }

            return null;
        }

        private string GetNetworkErrorTypeDisplayString()
        {
            if (TaskResult.NetworkErrorType.HasValue)
            {
                // Shows the enum name followed by its numeric value in parentheses.
                return $"{TaskResult.NetworkErrorType.Value} ({(int)TaskResult.NetworkErrorType.Value})";
            }

            return null;
        }

        private string GetNetworkStatusCodeDisplayString()
        {
            if (TaskResult.NetworkStatusCode.HasValue)
            {
                // For example, HttpStatusCode.NotFound is shown as "NotFound (404)".
                return $"{TaskResult.NetworkStatusCode.Value} ({(int)TaskResult.NetworkStatusCode.Value})";
            }

            return null;
        }
        
        /// <summary>
        /// Only images and voice memos have a cache here; any other or null attachment type returns
        /// false without starting a download.
        /// </summary>
        private bool TryGetFilePath(out string attachmentPath)
        {
            attachmentPath = null;
            IAttachmentCache attachmentCache;
            switch (TaskResult.AttachmentType)
            {
                case AttachmentTypeEnum.Image:
                    attachmentCache = ProjectModel.GetPhotoAttachmentCache(_estKeyPlus);
                    break;
                case AttachmentTypeEnum.VoiceMemo:
                    attachmentCache = ProjectModel.GetVoiceNotesAttachmentCache(_estKeyPlus);
                    break;
                default:
                    return false;
            }
            attachmentPath = attachmentCache.PathFor(FileName);
            // A missing file triggers a download and reports no path, so callers treat the
            // attachment as unavailable for now.
            if (!File.Exists(attachmentPath))
            {
                TryDownloadingAttachment(attachmentCache);
                attachmentPath = null;
                return false;
            }

            return true;
        }

        private void TryDownloadingAttachment(IAttachmentCache attachmentCache)
        {
            // Without a file name there is nothing to request.
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }
            
            // The null-conditional skips the download when the cache lookup returned null.
            attachmentCache?.Download(TaskResult.ProjectGuid, FileName).ContinueWith(downloadTask =>
            {
                // This runs as a continuation of the download; reading Result on a faulted task
                // throws, and then neither FileSize nor the callback is updated.
                bool downloadSucceed = downloadTask.Result;
                if (downloadSucceed && File.Exists(attachmentCache.PathFor(FileName)))
                {
                    // This is why FileSize has a private setter: it is refreshed here after
                    // construction.
                    FileSize = GetFileSizeDisplayString();
                }

                OnDownloadAttachmentFinished?.Invoke(downloadSucceed);
            });
        }
        
        /// <summary>
        /// Implement format provider for file sizes with unit labels.
        /// https://learn.microsoft.com/en-us/dotnet/standard/base-types/how-to-define-and-use-custom-numeric-format-providers
        /// </summary>
        private class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
        {
            /// <summary>
            /// Only format strings starting with "fs" are handled, and any characters after those
            /// two letters set the number of decimals.
            /// </summary>
            private const string fileSizeFormat = "fs";
            private static readonly decimal OneKiloByte = 1024;
            private static readonly decimal OneMegaByte = 1024 * 1024;
            private static readonly decimal OneGigaByte = 1024 * 1024 * 1024;

            public object GetFormat(Type formatType)
            {
                if (formatType == typeof(ICustomFormatter))
                {
                    return this;
                }

                return null;
            }

            public string Format(string format, object arg, IFormatProvider formatProvider)

            {
                // Null or other formats fall back to the argument's own formatting.
                if (format == null || !format.StartsWith(fileSizeFormat, StringComparison.Ordinal))
                {
                    return DefaultFormat(format, arg, formatProvider);
                }

                if (arg is string)
                {
                    return DefaultFormat(format, arg, formatProvider);
                }

                decimal size;

                try
                {
                    size = Convert.ToDecimal(arg);
                }
                catch (InvalidCastException)
                {
                    return DefaultFormat(format, arg, formatProvider);
                }

                string fileSizeUnit;

                // Thresholds are strict, so exactly 1024 bytes stays in bytes and prints as
                // "1,024.00 B" in an English culture. Zero goes to the kB branch and prints as
                // "0.00kB". For example, 1536 is above 1024, giving 1.5 and "1.50kB".
                if (size > OneGigaByte)
                {
                    size /= OneGigaByte;
                    fileSizeUnit = "GB";
                }
                else if (size > OneMegaByte)
                {
                    size /= OneMegaByte;
                    fileSizeUnit = "MB";
                }
                else if (size > OneKiloByte || (int)size == 0)
                {
                    size /= OneKiloByte;
                    fileSizeUnit = "kB";
                }
                else
                {
                    fileSizeUnit = " B";
                }

                // The constructor passes plain "fs", so the default of two decimals applies; "fs1"
                // would give N1.
                string sizeFormat = format.Substring(2);
                if (string.IsNullOrEmpty(sizeFormat))
                {
                    sizeFormat = "2"; // Default
                }

                // Only the bytes unit carries a leading space, giving "500.00 B" but "1.50kB".
                return string.Format("{0:N" + sizeFormat + "}{1}", size, fileSizeUnit);
            }

            private static string DefaultFormat(string format, object arg, IFormatProvider formatProvider)
            {
                // Non-formattable values fall back to ToString.
                if (arg is IFormattable formattableArg)
                {
                    return formattableArg.ToString(format, formatProvider);
                }

                return arg.ToString();
            }
        }
    }
}
