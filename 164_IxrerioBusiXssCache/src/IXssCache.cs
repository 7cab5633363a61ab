using System;
using System.IO;

namespace Ixrerio.Busi.XssCache
{
    /// <summary>
    /// This is the interface between X5 and the Xss Cache.  A "mode" and an "instance guid" is available to be placed
    /// in the path to the attachment in the cache -- use for storing inpuut txr files based on request or other access
    /// customizations, to prevent overwrite of deletion of the files.
    /// </summary>
    public interface IXssCache : IDisposable
    {
        /// <summary>
        /// Gets/sets whether the driver is open to receive attachment requests.  This must be true before
        /// attachment requests come in.  Operators are coded to open/close themselves for safety.  This setting
        /// is provided in the interface for special circumstances placed at other software levels.
        /// </summary>
        bool IsOpen { get; set; }

        /// <summary>
        /// Opens and initializes the cache for use.  A mode accepts a name to distinguish different types of attachments
        /// to the same profile.  Use this parameter to seperate input and output files.
        /// </summary>
        /// <param name="profileCode">data profile name including instance code</param>
        /// <param name="guid">instance guid for isolation and debugging</param>
        void Open(string profileCode, string guid);

        /// <summary>
        /// Open without invoking activation.  If the open causes the system to start a new XSS host
        /// </summary>
        /// <param name="profileCode">data profile name including instance code</param>
        /// <param name="guid">instance guid for isolation and debugging</param>
        void OpenSetup(string profileCode, string guid);

        /// <summary>
        /// Closes one attachment path.  The attachment will close automatically at the end of the execution
        /// </summary>
        void Close();

        /// <summary>
        /// Starts shutdown of the attachment.  Marks all pending files for delete.
        /// </summary>
        /// <remarks>
        /// This will mark all files pending theattachment mode and instance guid for delete.
        /// It must run on the host to inspect all files.
        /// </remarks>
        void CloseCleanup();
        
        /// <summary>
        /// Gets an attached stream result.  If it is not locally cached request it (both synhcnomus and async)
        /// from the host.
        /// </summary>
        /// <param name="attachmentName">name of the requestsed attachment</param>
        Stream GetStream(string attachmentName);

        /// <summary>
        /// Sends a stream to the parent process to cache.
        /// </summary>
        bool PutStream(string attachmentName, Stream input);
        
        /// <summary>
        /// Request an attachment the byte array form.
        /// </summary>
        byte[] GetByteArray(string attachmentName);

        /// <summary>
        /// Sends a byte array to the parent process to cache, the byte array counterpart of
        /// PutStream.
        /// </summary>
        bool PutByteArray(string attachmentName, byte[] buffer);
        
        /// <summary>
        /// Callback forms of the four get and put calls; each result is delivered through
        /// onComplete rather than returned.
        /// </summary>
        void GetStreamAsync(string attachmentName, Action<Stream> onComplete);
        void GetByteArrayAsync(string attachmentName, Action<byte[]> onComplete);
        void PutStreamAsync(string attachmentName, Stream input, Action<bool> onComplete);
        void PutByteArrayAsync(string attachmentName, byte[] buffer, Action<bool> onComplete);

        /// <summary>
        /// Reports whether the named attachment is already present in the cache.
        /// </summary>
        bool IsCached(string attachmentName);
        /// <summary>
        /// Runs the cleanup chosen by cleanupType and reports the outcome through onComplete;
        /// msTimeout defaults to -1, the common .NET convention for waiting without limit.
        /// </summary>
        void CacheCleanupAsync(XssCleanupType cleanupType, Action<bool> onComplete, int msTimeout = -1);

        /// <summary>
        /// Redeclared with new, so a call through IXssCache binds to this member while a call
        /// through IDisposable binds to IDisposable.Dispose; an implementation has to serve both.
        /// </summary>
        new void Dispose();
    }
}
