/*
 * Download contract: one GetFile call with range, timeout and retry settings plus abort and
 * progress callbacks, returning a result code.
 */
namespace Core.Sys
{
    /// <summary>
    /// HTTP download helpers.
    /// </summary>
    public interface IHttpUtils
    {
        HttpGetFileResult GetFile(string url, string destFilePath, long startOffset, long fileLength, int step, int timeout, int retryDelayMax, AbortCheckHandler abortCheck, HttpProgressEventHandler eventHandler, object eventParams);
    }
}
