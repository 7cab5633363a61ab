// Stand-in for CefSharp's core library: the interfaces, enums and the default request handler that the single
// sign-on browser of Ixrerio.MP.Global (130) names. There is no Chromium here: nothing raises the handlers, so a
// sign-in through the embedded browser never completes (the default-browser sign-in does not use it).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace CefSharp
{
    public enum LogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Disable = 99 }

    public enum CefErrorCode { None = 0, Failed = -2, Aborted = -3, CertCommonNameInvalid = -200, CertDateInvalid = -201, CertAuthorityInvalid = -202 }

    public interface IWebBrowser
    {
        void Load(string url);
    }

    public interface IBrowser { }

    public interface IFrame { }

    public interface IPostDataElement
    {
        byte[] Bytes { get; }
    }

    public interface IPostData
    {
        IList<IPostDataElement> Elements { get; }
    }

    public interface IRequest
    {
        string Url { get; }
        IPostData PostData { get; }
        NameValueCollection Headers { get; }
    }

    public interface IResponse { }

    public interface ISslInfo { }

    public interface IRequestCallback
    {
        void Continue(bool allow);
    }

    public interface IAuthCallback
    {
        void Continue(string username, string password);
    }

    public interface IResourceHandler { }

    public interface IRequestHandler { }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    /// <summary>A resource answered with the given content.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public ResourceHandler(string mimeType, Stream stream)
        {
            MimeType = mimeType;
            Stream = stream;
        }

        public string MimeType { get; private set; }
        public Stream Stream { get; private set; }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public static class CefSharpSettings
    {
        public static bool ShutdownOnExit { get; set; } = true;
    }
}

namespace CefSharp.Handler
{
    /// <summary>The request handler whose answers let every request go on as it is.</summary>
    public class DefaultRequestHandler : IRequestHandler
    {
        public virtual bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy,
            string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            return false;
        }

        public virtual bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl,
            ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }

        public virtual bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return false;
        }
    }
}
