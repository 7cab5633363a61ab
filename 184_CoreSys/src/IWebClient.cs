namespace Core.Sys
{
    using System.Net;

    /// <summary>
    /// Web client abstraction used to upload data.
    /// </summary>
    public interface IWebClient
    {
        /// <summary>
        /// Mirrors the WebClient members used for upload so the client can be replaced in tests.
        /// </summary>
        WebHeaderCollection Headers { get; set; }

        ICredentials Credentials { get; set; }

        IWebProxy Proxy { get; set; }

        byte[] UploadData(string address, string method, byte[] data);

        string UploadString(System.Uri address, string data);
    }
}
