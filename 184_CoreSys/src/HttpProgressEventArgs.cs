using System;
using System.Net;

namespace Core.Sys
{
    /// <summary>
    /// Progress report for one HTTP download. It starts with NoContent and zero counters until the
    /// downloader fills them in. FileLength starts at 0.
    /// </summary>
    public class HttpProgressEventArgs : EventArgs
    {
        /// <param name="tag">User-specified data passed through.</param>
        /// <param name="url">The URL originally requested.</param>
        /// <param name="downloadStartOffset">The initial location in the file to start downloading</param>
        public HttpProgressEventArgs(object tag, string url, long downloadStartOffset)
        {
            StatusCode = HttpStatusCode.NoContent;
            Tag = tag;
            Url = url;
            NextDownloadOffset = downloadStartOffset;
            BytesToDownload = 0;
            BytesRead = 0;
            ElapsedMilliSeconds = 0;
        }

        /// <summary>
        /// User-specified data passed through.
        /// </summary>
        public object Tag { get; private set; }

        /// <summary>
        /// The URL originally requested.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Where the next request begins. It starts at downloadStartOffset, which is above zero for
        /// a resumed download.
        /// </summary>
        public long NextDownloadOffset { get; set; }

        /// <summary>
        /// How many bytes requested from the server for the current download.
        /// </summary>
        public long BytesToDownload { get; set; }

        /// <summary>
        /// How big the file is at the server.
        /// </summary>
        public long FileLength { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// BytesRead and ElapsedMilliSeconds are doubles, so rates can be computed without integer
        /// division.
        /// </summary>
        public double BytesRead { get; set; }

        public double ElapsedMilliSeconds { get; set; }
    }
}
