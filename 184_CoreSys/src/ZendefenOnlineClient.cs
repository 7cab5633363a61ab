/*
 * Sends XML requests over HTTP and reads typed XML replies. ExecuteRequest serializes the request
 * with GenerateXmlForRequest, uploads the text to the endpoint in _url, and turns the reply into
 * the response type with GetResponseObjectFromXml. GetKeycodeInfo and GetCompanyInfo each wrap one
 * query in a TELDAFEN envelope, run it, and return just the matching part of the ResponseTeldafen
 * reply, or null.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
    public class ZendefenOnlineClient : TeldafenServiceClient
    {
        // Constructors

        public ZendefenOnlineClient(string url, string culture, bool fromLocalServer = false, bool isSolveLioCall = false) 
            : base(url, culture, fromLocalServer)
        {
            _url = new Uri(url ?? "");
        }

        // Static Methods

        internal static string GenerateXmlForRequest<T>(T request)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var namespaces = new XmlSerializerNamespaces();
            // Registering an empty prefix and namespace stops the serializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            namespaces.Add("","");
            // The request goes out as a single unindented line with no XML declaration in front.
            var settings = new XmlWriterSettings { Encoding = new UnicodeEncoding(false, false), Indent = false, OmitXmlDeclaration = true };

            using (var stringWriter = new StringWriter())
            {
                // Disposing the XmlWriter here flushes it before stringWriter is read; reading
                // first could return cut-off text.
                using (var xmlTextWriter = XmlWriter.Create(stringWriter, settings))
                {
                    xmlSerializer.Serialize(xmlTextWriter, request, namespaces);
                }
                return stringWriter.ToString();
            }
        }

        internal static T GetResponseObjectFromXml<T>(string xml)
        {
			T responseObject = default(T);
            // An empty reply, as after a failed upload, gives default(T), which is null for the
            // class types used here.
            if (string.IsNullOrEmpty(xml))
            {
                return responseObject;
            }
            var serializer = new XmlSerializer(typeof(T));
            using (TextReader sr = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(sr))
                {
                    // Deserialize throws if the root element or its content does not fit T, and
                    // neither this method nor ExecuteRequest catches that.
                    var response = serializer.Deserialize(reader);
                    if (response is T)
                    {
                        responseObject = (T)response;
                    }
                }
            }
            return responseObject;
        }

        // Public

        public TR ExecuteRequest<T, TR>(T request)
        {
            var xmlRequest = GenerateXmlForRequest(request);
            XidClient.InitiateSSLTrust();
            var client = CreateWebClient();
            string xmlResponse = null;

            // Only the upload is guarded: a failure is logged and xmlResponse stays null, so the
            // call returns default(TR) instead of throwing.
            try
            {
                xmlResponse = client.UploadString(_url, xmlRequest);
            }
            catch (Exception ex)
            {
                HttpUtils.WriteExceptionToLog(ex);
            }

            var response = GetResponseObjectFromXml<TR>(xmlResponse);

            return response;
        }

        public KeycodeInfoResponse GetKeycodeInfo(string keycode)
        {
            var company = new ZendefenCompany
                {
                    Keycode = keycode
                };
            var request = new KeycodeInfoRequest
                {
                    Company = company
                };
            var xml = new TELDAFEN
                {
                    KeycodeInfoRequest = request
                };

            var response = ExecuteRequest<TELDAFEN, ResponseTeldafen>(xml);
            // Null here means the upload failed or the reply held no KeycodeInfoResponse element.
            if (response != null)
            {
                if (response.KeycodeInfoResponse != null)
                {
                    return response.KeycodeInfoResponse;
                }
            }
            return null;
        }

        public OrgQueryResponse GetCompanyInfo(string accountNumber)
        {
            // The account number travels as the clarion_id attribute of the Org element.
            var org = new Org
                {
                    ClarionId = accountNumber
                };
            var request = new OrgQueryRequest
                {
                    Org = org
                };

            var xml = new TELDAFEN
                {
                    OrgQueryRequest = request
                };

            // This query goes through a new client with a fixed endpoint and culture, so this
            // instance's own url and culture play no part in it.
            var client = new ZendefenOnlineClient("https://eservice.example/apps/xwsi/doRequest?source=x3p", "en-us", false, false);
            var response = client.ExecuteRequest<TELDAFEN, ResponseTeldafen>(xml);
            if (response != null)
            {
                if (response.OrgQueryResponse != null)
                {
                    return response.OrgQueryResponse;
                }
            }
            return null;
        }


    }
}
