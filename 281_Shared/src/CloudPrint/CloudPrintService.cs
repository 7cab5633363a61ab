/*
 * Talks to the Cloud Print web service over POST requests: it gets an auth token by ClientLogin
 * from Email and Password, or takes a token supplied from outside, then searches printers and
 * submits print jobs. QueryPrinters and Print each try once with the current token and, if that
 * fails, call Authorize and retry once. Every request is described by a RequestHelper and sent by
 * SubmitRequest, which adds the proxy and GoogleLogin authorization headers only for URLs under
 * the service root. Changing Email or Password clears the token, so the next call logs in again.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using Shared.Res;
using Newtonsoft.Json.Linq;

namespace Shared.CloudPrint
{
    public class CloudPrintService
    {
        private const string HOST = "www.google.com";
        private const string SERVICE = "cloudprint";

        // Request URLs
        private const string LOGIN_URL = "https://www.google.com/accounts/ClientLogin";

        private const string SOURCE = "example-printclient-v1";
        /// <summary>
        /// Credentials go into the query string through format slots {0} and {1}, each passed
        /// through UrlEncode first.
        /// </summary>
        private const string AUTH_URL = LOGIN_URL +
            "?accountType=HOSTED_OR_GOOGLE&Email={0}&Passwd={1}&" +
            "service=" + SERVICE + "&source=" + SOURCE;

        private const string SERVICE_URL = "https://www.google.com/cloudprint";
        private const string SEARCH_SERVICE_URL = SERVICE_URL + "/search";
        private const string SUBMIT_SERVICE_URL = SERVICE_URL + "/submit";
        private const string JOBS_SERVICE_URL = SERVICE_URL + "/jobs";
        private const string DELETE_JOB_SERVICE_URL = SERVICE_URL + "/deletejob";
        private const string PRINTER_SERVICE_URL = SERVICE_URL + "/printer";

        // Credentials
        private string _email;
        /// <summary>
        /// Setting either credential clears AuthToken, so Authorized turns false until Authorize
        /// succeeds with the new values.
        /// </summary>
        public string Email
        { 
            get { return _email; }
            set 
            {
                _email = value;
                AuthToken = "";
            }
        }
        
        private string _pword;
        public string Password 
        {
            get { return _pword; }
            set
            {
                _pword = value;
                AuthToken = "";
            }
        }

        public string AuthToken { get; set; }

        public bool Authorized { get { return !string.IsNullOrEmpty(AuthToken); } }
        /// <summary>
        /// True when either credential is null or empty; Authorize then makes no request and only
        /// reports whether a token is already set. The token-only constructor leaves both null, so
        /// it stays in this mode until both credentials are assigned.
        /// </summary>
        public bool UsingExternalAuth { get { return string.IsNullOrEmpty(_email) || string.IsNullOrEmpty(_pword); } }

        public CloudPrintService()
        {
            Email = "";
            Password = "";
        }

        public CloudPrintService(string email, string pass)
        {
            Email = email;
            Password = pass;
        }

        public CloudPrintService(string authToken)
        {
            AuthToken = authToken;
        }

        /// <summary>
        /// Searches with the current token if there is one. An unsuccessful result, including any
        /// exception that GetPrinters turns into an empty result, triggers Authorize and a second
        /// search, whose result is returned whether or not Authorize succeeded.
        /// </summary>
        public CloudPrinters QueryPrinters()
        {
            if (Authorized)
            {
                CloudPrinters printers = GetPrinters();
                if (printers.Success)
                    return printers;
            }

            Authorize();
            return GetPrinters();
        }

        /// <summary>
        /// Same retry shape as QueryPrinters: statusMsg comes from the last attempt made, so a
        /// failure after logging in again reports that second attempt's message.
        /// </summary>
        public bool Print(string printerID, string jobTitle, string filePath, string contentType, out String statusMsg)
        {
            if (Authorized && SubmitPrintJob(printerID, jobTitle, filePath, contentType, out statusMsg))
                return true;

            Authorize();
            return SubmitPrintJob(printerID, jobTitle, filePath, contentType, out statusMsg);
        }

        //////////////////////////////////////////////////////////////////////////

        public bool Authorize()
        {
            // With external auth there are no credentials to log in with, so the current token
            // decides the result.
            if (UsingExternalAuth)
                return Authorized;

            var authorized = false;
            // The token is cleared before the request so a failed login leaves Authorized false
            // instead of keeping the old token.
            this.AuthToken = "";

            var authRequestUrl = String.Format(AUTH_URL, UrlEncode(Email), UrlEncode(Password));
            var helper = new RequestHelper(authRequestUrl);

            // Read response and pick up the auth token.
            string response;
            try
            {
                response = this.SubmitRequest(helper);
            }
            catch (WebException)
            {
                // Only WebException, which GetResponse raises for error statuses and network
                // failures, maps to false; other exceptions propagate.
                return false;
            }

            // The reply is read as key=value lines. A line counts only if it splits into exactly
            // two parts with key Auth, so "Auth=xyz" sets the token to "xyz"; if several lines
            // match, the last one wins.
            foreach (String line in response.Split('\n'))
            {
                String[] parameters = line.Split('=');

                if (parameters.Length == 2 && parameters[0] == "Auth")
                {
                    this.AuthToken = parameters[1];
                    authorized = true;
                }
            }

            return authorized;
        }

        /// <summary>
        /// Any failure, network or JSON, is swallowed and reported as an empty CloudPrinters with
        /// Success false, which is what makes QueryPrinters re-authorize.
        /// </summary>
        private CloudPrinters GetPrinters()
        {
            try
            {
                var helper = new RequestHelper(SEARCH_SERVICE_URL + "?output=json");
                return CloudPrinters.FromJson(SubmitRequest(helper));
            }
            catch (Exception) { }

            return CloudPrinters.FromJson(null);
        }

        private bool SubmitPrintJob(string printerID, string jobTitle, string filePath, string contentType, out String errorMsg)
        {
            // A missing file ends the call before any request. GetFileBytes maps only
            // FileNotFoundException to null, so other I/O errors propagate out of Print.
            var binaryFile = GetFileBytes(filePath);

            if (binaryFile == null)
            {
                errorMsg = "File not found";
                return false;
            }

            bool success = false;
            errorMsg = "";

            // Set up the request helper.
            RequestHelper helper = new RequestHelper(SUBMIT_SERVICE_URL + "?output=json");

            // Set up the output parameters
            string output = "{0}={1}&{2}=dataUrl&{3}={4}&{5}=data:{6};base64,{7}";
            // Builds
            // printerid=...&contentType=dataUrl&title=...&content=data:<type>;base64,<bytes> with
            // each value UrlEncoded. For printer "p 1" and type "application/pdf" the body starts
            // printerid=p+1 and the data URL reads data:application%2Fpdf;base64,..., with any
            // '+', '/' and '=' in the base64 text percent-encoded.
            output = string.Format(output,
                "printerid", UrlEncode(printerID),
                "contentType",
                "title", UrlEncode(jobTitle),
                "content", UrlEncode(contentType), UrlEncode(Convert.ToBase64String(binaryFile)));

            helper.ContentData = output;


            // Read response and parse the JSON string.
            try
            {
                // The reply's success flag and message are read only if present, so a missing
                // success field leaves the result false. Any exception, network or parse, becomes
                // the generic cloud print error message.
                JObject root = JObject.Parse(SubmitRequest(helper));

                if(root.Property("success") != null)
                     success = root["success"].ToObject<Boolean>();
                if(root.Property("message") != null)
                     errorMsg = root["message"].ToString();

            }
            catch (Exception)
            {
                errorMsg = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CLOUD_PRINT;
            }

            return success;
        }

        //  private routines

        // Submits a request and helps to read basic exceptions.
        private string SubmitRequest(RequestHelper helper)
        {
            // Every request is a POST; the login request has no body and carries its data in the
            // query string.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(helper.RequestUrl);
            request.Method = "post";

            if (helper.RequestUrl.StartsWith(SERVICE_URL))
            {
                // This replaces the whole header collection, so service requests carry exactly the
                // proxy and authorization headers.
                request.Headers = GetServiceHeaders();
            }

            if (helper.ContentType != null)
            {
                request.ContentType = helper.ContentType;
            }

            // Set up the request content if applicable.
            byte[] data = helper.EncodedContentData;
            // ContentLength is set before the body is written; requests without content send an
            // explicit length of zero.
            if (data != null)
            {
                request.ContentLength = data.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(data, 0, data.Length);
                requestStream.Close();
            }
            else
            {
                request.ContentLength = 0;
            }

            // Read the response.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // GetResponse throws WebException for non-success status codes, so reaching this
                // point means a successful status; the body is read whole as text.
                StreamReader streamReader = new StreamReader(response.GetResponseStream());
                return streamReader.ReadToEnd();
            }
        }

        private WebHeaderCollection GetServiceHeaders()
        {
            WebHeaderCollection headers = new WebHeaderCollection();
            headers.Add("X-CloudPrint-Proxy", SOURCE);
            // The value has the form "GoogleLogin auth=<token>"; with an empty token it is still
            // sent, with nothing after auth=.
            headers.Add("Authorization", "GoogleLogin " +
                "auth=" + AuthToken);
            return headers;
        }

        // Simple method to encode the binary file to send to print service.
        private Byte[] GetFileBytes(string filePath)
        {
            try
            {
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                FileInfo fileInfo = new FileInfo(filePath);
                // A file longer than int.MaxValue bytes makes the checked cast throw
                // OverflowException, which is not caught here.
                int fileLength = checked((int)fileInfo.Length);
                Byte[] bytes = binaryReader.ReadBytes(fileLength);
                fileStream.Close();
                binaryReader.Close();
                return bytes;
            }
            catch (FileNotFoundException)
            {
                return (null);
            }
        }

        // This method provides a base64 encoding scheme.
        private string Base64Encode(string toEncode)
        {
            // UTF-8 round trip: Base64Encode("hi") gives "aGk=" and Base64Decode("aGk=") gives
            // "hi" back.
            byte[] encodedBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
            return (Convert.ToBase64String(encodedBytes));
        }

        // This method provides a base64 decoding scheme.
        private string Base64Decode(string toDecode)
        {
            byte[] decodedBytes = Convert.FromBase64String(toDecode);
            return System.Text.Encoding.UTF8.GetString(decodedBytes);
        }

        /// <summary>
        /// Percent-encodes the UTF-8 bytes of s. ASCII letters, digits, '-' and '_' stay as they
        /// are, a space becomes '+', and every other byte becomes %XX in upper-case hex, so "a.b é"
        /// becomes "a%2Eb+%C3%A9". A null s throws from GetBytes.
        /// </summary>
        private string UrlEncode(string s)
        {
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            StringBuilder builder = new StringBuilder();

            foreach (Byte b in utf8Encoding.GetBytes(s))
            {
                if ((b >= 65 && b <= 90) || (b >= 97 && b <= 122) || (b >= 48 && b <= 57) || b == 45 || b == 95)
                {
                    builder.Append((char)b);
                }
                else if (b == 32)
                {
                    builder.Append('+');
                }
                else
                {
                    builder.Append('%');
                    builder.Append(b.ToString("X2"));
                }
            }

            return builder.ToString();
        }


        //////////////////////////////////////////////////////////////////////////

        public class RequestHelper
        {
            /// <summary>
            /// Service URLs get a form-encoded content type; other URLs such as the login URL leave
            /// ContentType null, and SubmitRequest then leaves the request's type unset.
            /// </summary>
            public RequestHelper(String url)
            {
                this.RequestUrl = url;

                if (RequestUrl.StartsWith(SERVICE_URL))
                {
                    ContentType = "application/x-www-form-urlencoded";
                }
            }

            public String RequestUrl { get; set; }
            public String ContentType { get; set; }
            public String ContentData { get; set; }

            public Byte[] EncodedContentData
            {
                get
                {
                    // Content built from UrlEncoded values is pure ASCII, so this encoding changes
                    // no characters. Null content yields null, and SubmitRequest then sends a
                    // zero-length body.
                    return ContentData == null ? null : new ASCIIEncoding().GetBytes(ContentData);
                }
            }
        }
    }
}
