/*
 * Defines two immutable progress event arguments: one reports bytes downloaded against the file
 * length, the other reports chunks uploaded against the total chunk count.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Web;

namespace Xss.Busi
{
    public class DownloadFileProgressEventArgs : EventArgs
    {
        public DownloadFileProgressEventArgs(long downloaded, long fileLength)
        {
            FileLength = fileLength;
            Downloaded = downloaded;
        }

        public long FileLength { get; private set; }
        public long Downloaded { get; private set; }
    }

    public class PutFileProgressEventArgs : EventArgs
    {
        /// <summary>
        /// The total comes first here, while the download constructor takes the done count first.
        /// </summary>
        public PutFileProgressEventArgs(int totalChunks, int uploadedChunks)
        {
            TotalChunks = totalChunks;
            UploadedChunks = uploadedChunks;
        }

        public int TotalChunks { get; private set; }
        public int UploadedChunks { get; private set; }
    }
}
