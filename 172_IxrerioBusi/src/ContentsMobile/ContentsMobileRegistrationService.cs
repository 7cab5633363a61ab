/*
 * Registers, unregisters and lists mobile devices, and deletes users, through a remote
 * registration endpoint using JSON over HTTP, and reports each outcome through a callback the
 * caller supplies. Each public call builds a URL under the base address fixed in the constructor
 * and passes it to Get or Post. Those helpers first fetch credentials asynchronously, then set a
 * Basic Authorization header, and only after that start the asynchronous web request. Their
 * success and error callbacks are turned into RegistrationServiceStatus values, so callers see
 * Success or CommunicationError instead of exceptions.
 */
using Core.Busi;
using Core.Sys;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ContentsMobile
{
  public class ContentsMobileRegistrationService : IRegistrationService
  {
    #region Fields (1)

    private const Int32 TIMEOUT = 30000;

    private readonly string _serviceUrl;

    #endregion Fields

    #region Properties (1)

    /// <summary>
    /// Passed to ContentsMobileUtil.GetXnAddress when DeleteUsers turns user codes into addresses.
    /// </summary>
    public bool AlwaysIncludeUserInXnAddress => true;
    #endregion Properties

    #region Constructors (1)

    internal ContentsMobileRegistrationService(string serviceHostName)
    {
      if (serviceHostName.StartsWith("http:"))
      {
        serviceHostName = serviceHostName.Replace("http:", "https:");
      }

      _serviceUrl = string.Format("{0}/contentsmobile/api/registration", serviceHostName);
    }

    #endregion Constructors

    #region Methods (7)

    // Public Methods (5)

    public void RegisterDevice(string email, string xid, string xnAddr, Action<RegistrationServiceStatus> oncomplete)
    {
      // New registrations are always sent with IsOnline set to false. The response body is
      // ignored; only whether the request succeeded matters.
      var request = new DeviceRegistrationRequest { Email = email, Xid = xid, XnAddr = xnAddr, IsOnline = false };
      Post(string.Format("{0}/register", _serviceUrl), request, delegate
        {
          SysAction.RunAction(oncomplete, RegistrationServiceStatus.Success);
        }, delegate
          {
            SysAction.RunAction(oncomplete, RegistrationServiceStatus.CommunicationError);
          });
    }

    public void UnregisterDevice(DeviceInfo device, Action<RegistrationServiceStatus, string> oncomplete)
    {
      // The whole DeviceInfo is serialized as the body. Its DeviceId is passed back on both
      // outcomes so the caller can tell which device finished.
      Post(string.Format("{0}/Unregister", _serviceUrl), device, delegate
        {
          SysAction.RunAction(oncomplete, RegistrationServiceStatus.Success, device.DeviceId);
        }, delegate
          {
            SysAction.RunAction(oncomplete, RegistrationServiceStatus.CommunicationError, device.DeviceId);
          });
    }

    public void GetRegisteredDevices(string xnAddr, Action<IList<DeviceInfo>, RegistrationServiceStatus> onComplete)
    {
      var url = string.Format("{0}/GetDevices?XnAddr={1}", _serviceUrl, xnAddr);
      Get<List<DeviceInfo>>(url, delegate(List<DeviceInfo> devices)
        {
          SysAction.RunAction(onComplete, devices, RegistrationServiceStatus.Success);
        }, delegate
          {
            // On failure the callback still receives a list, an empty one, along with
            // CommunicationError.
            SysAction.RunAction(onComplete, new List<DeviceInfo>(), RegistrationServiceStatus.CommunicationError);
          });
    }

    public void DeleteUsers(IEnumerable<string> xnAddresses, Action oncomplete)
    {
      // Duplicates are removed before posting. oncomplete runs whether the request succeeds or
      // fails, and it gets no status.
      var post = xnAddresses.Distinct().ToArray();
      Post(string.Format("{0}/UnregisterUser", _serviceUrl), post, oncomplete, delegate
        {
          SysAction.RunAction(oncomplete);
        });
    }

    // Private Methods (2)

    private static void Get<TResponse>(string url, Action<TResponse> success = null, Action<Exception> error = null)
      where TResponse : new()
    {
      HttpWebRequest request = HttpUtils.CreateWebRequest(url);

      request.Accept = "application/json";

      // Nothing is sent until the credentials arrive. The header is then set on the same request
      // object inside the callback.
      ContentsMobileUtil.GetCredentialsAsync(credentials =>
        {
          SetAuthHeader(request, credentials);
          var asyncReq = new AsyncWebRequest<object>(request, TIMEOUT, null,
            (response, obj) =>
              {
                // This default instance is kept as the result if reading or deserializing throws,
                // which is why TResponse needs a parameterless constructor.
                var jsonContent = new TResponse();

                try
                {
                  using (var stream = response.GetResponseStream() ?? new MemoryStream())
                  using (var reader = new StreamReader(stream))
                  {
                    var content = reader.ReadToEnd();
                    jsonContent = JsonConvert.DeserializeObject<TResponse>(content);
                  }
                }
                catch
                {
                  // Don't let parsing errors crash the app. We'll simply pass back an empty class.
                  // This will result in the caller code getting an empty result set; which is acceptable
                  // because they have to deal with this anyways in cases of overage, no sharing allowed, etc.
                }

                SysAction.RunAction(success, jsonContent);
              },
            (exception, o) => SysAction.RunAction(error, exception));

          asyncReq.BeginGetResponse();
        });
    }

    private static void Post<TPostBody>(string url, TPostBody postBody, Action success = null,
      Action<Exception> error = null)
    {
      HttpWebRequest request = HttpUtils.CreateWebRequest(url);

      request.Method = "POST";
      request.ContentType = "application/json";

      ContentsMobileUtil.GetCredentialsAsync(credentials =>
        {
          SetAuthHeader(request, credentials);
          var asyncReq = new AsyncWebRequest<object>(request, TIMEOUT, null,
            (response, obj) => SysAction.RunAction(success),
            (exception, o) => SysAction.RunAction(error, exception));

          // The body is postBody serialized to UTF-8 JSON and handed to BeginGetResponse.
          asyncReq.BeginGetResponse(GetPostData(postBody));
        });
    }
    private static void SetAuthHeader(HttpWebRequest request, NetworkCredential credentials)
    {
      // Builds the Basic scheme value, which is base64 of the UTF-8 bytes of "user:password".
      string svcCredentials = string.Format("{0}:{1}", credentials.UserName, credentials.Password);
      var byte1 = System.Text.Encoding.UTF8.GetBytes(svcCredentials);
      request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(byte1);
    }

    private static Byte[] GetPostData<TPostBody>(TPostBody obj) 
    {
      var stuffer = JsonConvert.SerializeObject(obj);
      return System.Text.Encoding.UTF8.GetBytes(stuffer);
    }

    public void DeleteUsers(string[] userCodes, IXm8State state, Action oncomplete)
    {
      // A null code array or a null state completes at once, without any request.
      if (userCodes == null || state == null)
      {
        SysAction.RunAction(oncomplete);
        return;
      }

      var xnAddresses = new string[userCodes.Length];
      for (var i = 0; i < userCodes.Length; i++)
      {
        // Each user code becomes an address at the same index. The overload above then removes
        // duplicates before posting.
        xnAddresses[i] = ContentsMobileUtil.GetXnAddress(userCodes[i], state, AlwaysIncludeUserInXnAddress);
      }

      DeleteUsers(xnAddresses, oncomplete);
    }

    #endregion Methods
  }
}
