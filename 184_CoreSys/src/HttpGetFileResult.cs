namespace Core.Sys
{
    /// <summary>
    /// HTTP download result codes.
    /// </summary>
    public enum HttpGetFileResult
    {
        /// <summary>
        /// OK
        /// </summary>
        OK,
        /// <summary>
        /// Download error
        /// </summary>
        DownloadFailed,
        /// <summary>
        /// Terminated user
        /// </summary>
        Aborted,
        /// <summary>
        /// HTTP transmission error
        /// </summary>
        HttpFailed
    }
}
