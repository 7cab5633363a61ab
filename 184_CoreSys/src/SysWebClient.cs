/*
 * Exposes a WebClient through the IWebClient interface. Each explicit member forwards to the
 * WebClient member of the same name, so a setting made through the interface is the one the client
 * uses.
 */
using System.Net;

namespace Core.Sys
{
    public class SysWebClient : WebClient, IWebClient
    {
        #region IWebClient Members
        WebHeaderCollection IWebClient.Headers
        {
            get { return Headers; }
            set { Headers = value; }
        }
		
        ICredentials IWebClient.Credentials
        {
            get { return Credentials; }
            set { Credentials = value; }
        }
		
        IWebProxy IWebClient.Proxy
        {
            get { return Proxy; }
            set { Proxy = value; }
        }


        byte[] IWebClient.UploadData(string address, string method, byte[] data)
        {
            return UploadData(address, method, data);
        }
        #endregion IWebClient Members
    }
}
