/*
 * Sends requests to one server and turns each XML reply into a typed response; the application
 * number, server address and proxy are taken from the configuration once, at construction.
 */
using System;
using System.Net;
using System.Xml.Linq;
using Fendanex.Services.Models;
using System.IO;
using System.Xml;

namespace Fendanex.Services
{
    public class WebServiceContext : IDisposable
    {
        private readonly int _application;
        private readonly WebClient _webClient;
        private readonly Uri _wsServer;

        public WebServiceContext(IContextConfiguration contextConfiguration)
        {
            if (contextConfiguration != null)
            {
                _application = contextConfiguration.Application;
                _webClient = new WebClient
                {
                    Proxy = contextConfiguration.Proxy
                };
                _wsServer = contextConfiguration.ServerUrl;
            }
        }

        public void Dispose()
        {
            _webClient.Dispose();
        }

        public T SendRequest<T>(WebServiceRequest request) where T : WebServiceResponse
        {
            // The request is serialized together with the application number and uploaded
            // synchronously; the call blocks until the reply text arrives.
            var resp = _webClient.UploadString(_wsServer, request.ToString(_application));
			using(var strm = new StringReader( resp ))
			{
	            // With DTDs prohibited and no resolver, a reply containing a DTD raises an
	            // exception instead of being expanded.
	            var settings = new XmlReaderSettings
	            {
	                DtdProcessing = DtdProcessing.Prohibit,
	                XmlResolver = null
	            };
	            var reader = XmlReader.Create(strm, settings ) ;
	            var xDocument = XDocument.Load( reader );

                // The request itself builds the response object; the cast throws
                // InvalidCastException if it is not a T.
                return (T) request.GetResponse(xDocument);
			}
        }
    }
}
