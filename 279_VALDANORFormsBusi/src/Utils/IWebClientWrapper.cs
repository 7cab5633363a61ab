using System;

namespace VALDANOR.Forms.Busi.Utils
{
    /// <summary>
    /// Downloads used for attachment thumbnails and files.
    /// </summary>
    public interface IWebClientWrapper : IDisposable
    {
        byte[] DownloadData(string url);
    }
}
