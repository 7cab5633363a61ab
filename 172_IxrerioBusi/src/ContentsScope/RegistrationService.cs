/*
 * Sends device registration calls to a remote HTTP service and turns each XML reply into a status
 * or device list for a caller's callback. Each call builds a POST request to a URL under the base
 * address fixed in the constructor. Each request carries the same header key and is wrapped in an
 * AsyncWebRequest with the same timeout, then its body bytes go to BeginGetResponse. Register,
 * unregister and device lookup send form-encoded fields, while bulk user deletion sends an
 * XML-serialized string array. The only shared state is the read-only base URL, so the calls need
 * no particular order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using ContentsScope;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ContentsScope
{
    public class RegistrationService : IRegistrationService
    {
        /// <summary>
        /// Sent as the XCSCOPE header value by both request factories, so every request made here
        /// carries it.
        /// </summary>
        private const string XCSCOPE_API_KEY = "YOUR_API_KEY";
        private const string XCSCOPE_HDR_KEY = "XCSCOPE";
        private const int TIMEOUT            = 30000;
        private readonly string _serviceUrl;

        public RegistrationService(string serviceHostName)
        {
            if (serviceHostName.StartsWith("http:"))
            {
                serviceHostName = serviceHostName.Replace("http:", "https:");
            }

            _serviceUrl = $"{serviceHostName}/contentsscope/api/Registration";
        }

        public void RegisterDevice(string email, string xnAddr, Action<RegistrationServiceStatus> oncomplete)
        {
            var request = GetRegisterRequest("Register", oncomplete);
            // URL-encoding keeps separators inside the values from splitting fields. For example,
            // "a@b" is sent as "a%40b".
            var data    = GetStringBytes($"Email={HttpUtility.UrlEncode(email)}&XnAddr={HttpUtility.UrlEncode(xnAddr)}");
            request.BeginGetResponse(data);
        }

        public void UnregisterDevice(string deviceId, Action<RegistrationServiceStatus, string> oncomplete)
        {
            // Wraps the caller's two-argument callback so the deviceId it asked to unregister is
            // handed back with the status. One handler can then tell several replies apart.
            var request = GetRegisterRequest("Unregister", status => SysAction.RunAction(oncomplete, status, deviceId));
            var data    = GetStringBytes($"DeviceId={HttpUtility.UrlEncode(deviceId)}");
            request.BeginGetResponse(data);
        }

        private AsyncWebRequest<object> GetRegisterRequest(string serviceAction, Action<RegistrationServiceStatus> oncomplete)
        {
            var request = CreateFormUrlEncodedRequest($"{_serviceUrl}/{serviceAction}");
            // The first handler parses the reply. The second handler reports CommunicationError
            // without reading any body.
            return new AsyncWebRequest<object>(request, TIMEOUT, null,
                (response, o) =>
                {
                    // Starting at UnknownError means the finally block always has a defined status
                    // to report, even when reading the stream throws.
                    var status = RegistrationServiceStatus.UnknownError;

                    try
                    {
                        var serializer = new DataContractSerializer(typeof (RegistrationServiceStatus));
                        using (var stream = response.GetResponseStream())
                        {
                            // The status comes from the server's XML reply, so Success is reported
                            // only when the server sends it.
                            status = (RegistrationServiceStatus) serializer.ReadObject(stream);
                        }
                    }
                    catch (Exception exception)
                    {
                        status = RegistrationServiceStatus.UnknownError;   
                        Log.WriteLog(LogLevel.Warning, exception.Message);
                    }
                    finally
                    {
                        // Running the callback in finally means the caller hears back whether or
                        // not parsing succeeded.
                        SysAction.RunAction(oncomplete, status);
                    }
                }, (exception, o)
                                                            => { SysAction.RunAction(oncomplete, RegistrationServiceStatus.CommunicationError); })
            ;
        }

        public void GetRegisteredDevices(string xnAddr, Action<IList<DeviceInfo>, RegistrationServiceStatus> oncomplete)
        {
            var request = CreateFormUrlEncodedRequest($"{_serviceUrl}/GetDevices");
            var webRequest = new AsyncWebRequest<object>(request, TIMEOUT, null,
                (response, o) =>
                {
                    var status = RegistrationServiceStatus.UnknownError;
                    IList<DeviceInfo> devices = null;

                    try
                    {
                        var serializer = new DataContractSerializer(typeof (IList<DeviceInfo>));
                        using (var stream = response.GetResponseStream())
                        {
                            devices = (IList<DeviceInfo>) serializer.ReadObject(stream);
                        }

                        // Success is set only after the list has been read, so any exception
                        // leaves UnknownError in place.
                        status = RegistrationServiceStatus.Success;
                    }
                    catch (Exception exception)
                    {
                        // If parsing fails, the callback gets an empty list rather than null,
                        // matching the communication-error path.
                        devices = new List<DeviceInfo>();
                        status  = RegistrationServiceStatus.UnknownError;
                        Log.WriteLog(exception.Message);                    
                    }
                    finally
                    {
                        SysAction.RunAction(oncomplete, devices, status);                        
                    }
                }, (exception, o) => 
                    SysAction.RunAction(oncomplete, (IList<DeviceInfo>) new List<DeviceInfo>(), RegistrationServiceStatus.CommunicationError));

            var data = GetStringBytes($"XnAddr={HttpUtility.UrlEncode(xnAddr)}");
            webRequest.BeginGetResponse(data);
        }

        public void DeleteUsers(string[] userCodes, IXm8State state, Action oncomplete)
        {
            // Offline builds make no network call at all and just signal completion.
            if (!ContentsScopeUtil.IsOnlineBuild())
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            // A null code array or state also completes at once, without sending a request.
            if (userCodes != null && state != null)
            {
                var xnAddresses = new string[userCodes.Length];
                for (var i = 0; i < userCodes.Length; i++)
                {
                    // Each user code is turned into an address through the given state. The array
                    // keeps the order of the codes.
                    xnAddresses[i] = ContentsScopeUtil.GetXnAddress(userCodes[i], state);
                }

                DeleteUsers(xnAddresses, oncomplete);
            }
            else
            {
                SysAction.RunAction(oncomplete);
            }
        }

        public void DeleteUsers(IEnumerable<string> xnAddresses, Action oncomplete)
        {
            var request = CreateXmlRequest($"{_serviceUrl}/UnregisterUsersDevices");
            // Both handlers call oncomplete with no argument, so the caller learns only that the
            // call ended, not whether deletion worked.
            var webRequest = new AsyncWebRequest<object>(request, TIMEOUT, null, (response, o) => SysAction.RunAction(oncomplete), (exception, o) => SysAction.RunAction(oncomplete));
            var ms = new MemoryStream();
            var serializer = new DataContractSerializer(typeof (string[]));
            // Duplicates are dropped before serializing, so {"a","a","b"} is sent as {"a","b"}. An
            // empty sequence still sends a request holding an empty array.
            var addresses = xnAddresses.Distinct().ToArray();
            serializer.WriteObject(ms, addresses);
            webRequest.BeginGetResponse(ms.ToArray());
        }

        private static HttpWebRequest CreateFormUrlEncodedRequest(string url)
        {
            var request = HttpUtils.CreateWebRequest(url);
            request.Method                            = "POST";
            request.ContentType                       = "application/x-www-form-urlencoded";
            // Asking for text/xml matches the DataContractSerializer parsing done in the response
            // handlers.
            request.Accept                            = "text/xml";
            request.Headers[XCSCOPE_HDR_KEY] = XCSCOPE_API_KEY;
            return request;
        }

        private static HttpWebRequest CreateXmlRequest(string url)
        {
            var request = HttpUtils.CreateWebRequest(url);
            request.Method                            = "POST";
            // No Accept header is set here because the only caller ignores the reply body.
            request.ContentType                       = "text/xml";
            request.Headers[XCSCOPE_HDR_KEY] = XCSCOPE_API_KEY;
            return request;
        }

        private static byte[] GetStringBytes(string parameters)
        {
            // The input is already URL-encoded apart from ASCII field names, so the UTF-8 bytes
            // are plain ASCII.
            return Encoding.UTF8.GetBytes(parameters);
        }
    }
}
