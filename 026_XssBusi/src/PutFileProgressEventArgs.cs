using System;

namespace Xss.Busi
{
    /// <summary>
    /// Indicates progress of a put file operation.
    /// </summary>
    public class PutFileProgressEventArgs : EventArgs
    {
        public int TotalChunks { get; }
        public int UploadedChunks { get; }

        /// <summary>
        /// The argument order (total, uploaded) is the reverse of the download event's order.
        /// </summary>
        public PutFileProgressEventArgs(int totalChunks, int uploadedChunks)
        {
            TotalChunks = totalChunks;
            UploadedChunks = uploadedChunks;
        }
    }
}
