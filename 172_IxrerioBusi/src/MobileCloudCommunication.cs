/*
 * Talks to a mobile cloud web service for an XS source. A generated stub (_stub) makes the service
 * calls for registration, device lists, project lists, status and deletion. Estimate and
 * smart-object uploads and project downloads go through WebClient to a V1FileMethods.ashx handler
 * under the web service URL. Every request carries an auth token that AuthToken builds from the
 * server's time and reuses for up to four hours. The address is a static UrlHelper shared by all
 * instances and reloaded when the application URL changes. CleanUp drops that event subscription,
 * and Dispose releases the stub.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Sys;
using Core.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

using MobileService;
using Ixrerio.Data.Res;
using System.Web;

using Ixrerio.Interface.ITables;
using Urls = Core.Data.Urls;

namespace Ixrerio.Busi
{
  public class MobileCloudCommunication : XsSource, IDisposable
  {
    /// <summary>
    /// Raised with a progress text, such as the uploading message, before each smart object that
    /// has a filename is uploaded.
    /// </summary>
    public event Action<string> CommunicationItemChanged;

    /// <summary>
    /// A cached token older than this many hours, counted from the parsed server time, is rebuilt
    /// on the next AuthToken read.
    /// </summary>
    private const int AUTH_HOURS_BEFORE_REFRESH = 4;
    /// <summary>
    /// Static, so a value set through the Url setter or the URL change handler is seen by every
    /// instance.
    /// </summary>
    private static UrlHelper _url = Urls.GetUrlHelper(UrlEnum.MobileURL);

    /// <summary>
    /// This string is part of the language for the public cloud and should not be
    /// changed.  The person's key code exists but they are not associated with
    /// the cell phone number.
    /// </summary>
    public const string USER_NOT_EXIST = "User does not exist.";
    
    /// <summary>
    /// Created per instance and released only in Dispose(true); every call except the WebClient
    /// uploads and downloads goes through it.
    /// </summary>
    private readonly V1 _stub;
    /// <summary>
    /// With _auth this is the token cache read by AuthValid; it holds the server time the token was
    /// built from, not the local time it was fetched.
    /// </summary>
    private DateTime _authTime;
    private string _auth;
    private readonly string _keyCode;

    public MobileCloudCommunication(string keyCode, string xnAddress) : base( xnAddress)
    {
      // The static AppUrlChanged event keeps a reference to this instance until CleanUp removes
      // the handler; Dispose does not remove it.
      this._keyCode = keyCode;
      this._stub = V1.CreateInstance();
      Urls.AppUrlChanged += ApplicationData_AppUrlChanged;
    }

    public string Url
    {
      get
      {
        // note: this is a hack needed because the Mobile test server runs on a non standard port and we have to remove the :port information out
        // so: http://theurl:1234 
        //  will just return http://theurl
        return  string.Format("{0}://{1}", _url.Scheme.ToString().ToLower(), _url.Host);
      }

      // An unparsable value is ignored and the old URL kept. A parsed one replaces the shared
      // _url, gets the web service path, and is passed to the stub.
      set
      {
        UrlHelper url;
        if(UrlHelper.TryParse(value, out url))
        {          
          _url = url;
          SetStubUrl();
        }
      }
    }
    private string AuthToken
    {
      // Rebuilt lazily when the token is empty or stale: the server time is fetched, parsed with
      // en-US rules, and the token is derived from that time text. If parsing fails, TryParse
      // leaves _authTime at DateTime.MinValue and _auth unchanged, so the previous token (or null)
      // is returned and the next read tries again.
      get
      {
        if(!AuthValid())
        {
          string serverTime = Mobile.GetXSServerTime(_stub);

          if(DateTime.TryParse(serverTime, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), System.Globalization.DateTimeStyles.None, out _authTime))
          {
            _auth = Mobile.GetXSAuth(serverTime);            
          }        
        }

        return _auth;
      }
    }

    public string XactNetAddress
    {
      set { _xnAddr = value; }
    }

    /// <summary>
    /// Call before dropping the instance so the static URL-change event no longer refers to it.
    /// </summary>
    public void CleanUp()
    {
      Urls.AppUrlChanged -= ApplicationData_AppUrlChanged;
    }

    /// <summary>
    /// Each smart object is zipped on its own and posted as a separate request to one
    /// UploadSmartObject URL. The loop stops at the first object that cannot be saved to bytes and
    /// returns false, with the earlier objects already uploaded. Any exception returns false with
    /// the full exception text as the reason.
    /// </summary>
    public override bool SendSmartObjects([NotNull] List<SmartObject> smartObjects, [CanBeNull] out string reason)
    {
      byte[] content = null;
      reason = String.Empty;

      if(smartObjects == null)
      {
        throw new ArgumentException("Argument cannot be null", "smartObjects");
      }

      UriBuilder builder = new UriBuilder(Mobile.GetWebServiceUrl());
      builder.Path = Path.Combine(Mobile.GetAlias(builder.Host), Path.Combine("ws", Path.Combine("V1FileMethods.ashx", "UploadSmartObject")));
      // ParseQueryString on an empty string gives a collection whose ToString URL-encodes each
      // value, so the values need no manual encoding.
      var nameValueCollection = HttpUtility.ParseQueryString(string.Empty);
      nameValueCollection["auth"]      = AuthToken;
      nameValueCollection["deviceId"]  = this.DeviceId;
      nameValueCollection["xnAddr"]    = this._xnAddr;
      nameValueCollection["strProductType"] = Mobile.GetProductType().ToString() ;
      
      builder.Query = nameValueCollection.ToString();

      try
      {
        var webClient = new WebClient();

        foreach (SmartObject smartObject in smartObjects)
        {
          //this check was added because we need to show the messages when we are zipping the UDC files
          //and they do not have filenames, but they might for others.
          if(!(String.IsNullOrEmpty(smartObject.Filename)))
          {
            OnCommunicationItemChange(String.Format("{0} {1}...", RS.MAINWIN_UPLOADING, smartObject.Filename));
          }

          var zip = SmartObject.CreateZip(new List<SmartObject> { smartObject });
          if (!zip.SaveToByteArray(false, out content))
          {
            reason = "Unable to save zip file.";
            return false;
          }

          webClient.UploadData(builder.Uri, content);
        }
      }
      catch (Exception e)
      {
        reason = e.ToString();
        return false;
      }

      return true;
    }

    /// <summary>
    /// DeviceId becomes UserId. Assignment is true only when the text parses as a boolean true,
    /// such as "True"; null, "yes" or "1" give false.
    /// </summary>
    private static MobileProject GetMobileProject(Project project)
    {
      var mobileProject = new MobileProject
        {
          Assignment = bool.TryParse(project.Assignment, out var assignment) && assignment, // the service sends the flag as text
          ClaimNumber = project.ClaimNumber,
          Code = project.ProjectCode,
          Insured = project.ClientName,
          ProfileCode = project.ProfileCode,
          ProfileName = project.ProfileName,
          ProjectGuid = project.ProjectGuid,
          Status = project.Status,
          UserId = project.DeviceId
        };
      return mobileProject;
    }

    /// <summary>
    /// Names are dictionary keys, so a repeated name throws in Add. The catch then returns false,
    /// with users holding the entries added before it and companyName null.
    /// </summary>
    public bool GetAssociatedUsers(out Dictionary<string, string> users, out string companyName, out string reason)
    {
      users = new Dictionary<string, string>();

      try
      {
        var response = _stub.GetAssociatedDevices(AuthToken, _xnAddr);
        reason = response.Message;
        companyName = response.CompanyName;

        foreach (var user in response.Users)
        {
          users.Add(user.Name, user.PhoneId);
        }

        return true;
      }
      catch (Exception e)
      {
        companyName = null;
        reason = e.Message;
        return false;
      }
    }

    public bool UnRegister(string email, string keycode, out string reason)
    {
      try
      {
        var response = _stub.UnRegister(AuthToken, email, _xnAddr, Mobile.GetProductType(), true, keycode);
        reason = response.Message;
        return response.Status;
      }
      catch (Exception e)
      {
        reason = e.Message;
        return false;
      }
    }

    /// <summary>
    /// DeviceId is taken from the response before its status is checked, so it changes even when
    /// the service reports failure.
    /// </summary>
    public bool Register(string name, string email, string password, [NotNull] UserDoc userDoc, string keyCode, string fromCompany, int licencesCount, out string reason)
    {
      try
      {
        Byte[] uploadData;
        userDoc.Save(out uploadData, true);

        var isQA = BuildType.Product == BuildProductEnum.QA;
        
        var resp = _stub.Register(AuthToken, email, name, password, keyCode, _xnAddr, uploadData, fromCompany, licencesCount, true, Mobile.GetProductType(), true, isQA, true);
        DeviceId = resp.DeviceId;
        reason = resp.Message;
        return resp.Status;
      }
      catch (Exception e)
      {
        reason = e.Message;
        return false;
      }
    }

    /// <summary>
    /// Returns false only when the call throws; the service response is not inspected.
    /// </summary>
    public override bool SetProjectStatus(string projectCode, string profileCode, MobileEstimateStatusEnum status, string phoneId)
    {
      try
      {
        _stub.SetProjectStatus(AuthToken, phoneId, projectCode, profileCode, _xnAddr, status, true, Mobile.GetProductType(), true);
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    public bool GetStorageUsage(string keyCode, out UsageInfo usageInfo, out string reason)
    {
      try
      {
        usageInfo = new UsageInfo();
        reason = null;
        return true;
      }
      catch (Exception e)
      {
        usageInfo = null;
        reason = e.ToString();
        return false;
      }
    }
    
    /// <summary>
    /// The delegate is copied to a local so a handler removed on another thread between the check
    /// and the call cannot cause a null dereference.
    /// </summary>
    private void OnCommunicationItemChange(string itemDesc)
    {
      var handler = CommunicationItemChanged;
      if(handler != null)
      {
        handler(itemDesc);
      }
    }

    private bool AuthValid()
    {
      return !String.IsNullOrEmpty(_auth) && AuthIsCurrent();
    }

    /// <summary>
    /// Example: a token built from server time 10:00 is still current at local time 13:59 (3.98
    /// hours) and is rebuilt at 14:01. A future _authTime gives a negative age and counts as
    /// current.
    /// </summary>
    private bool AuthIsCurrent()
    {
      if(DateTime.Now.Subtract(this._authTime).TotalHours <= AUTH_HOURS_BEFORE_REFRESH)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Changes the path of the shared static _url in place, then gives its full text to the stub.
    /// </summary>
    private void SetStubUrl()
    {
      _url.Path = Mobile.GetWebServicePath();
      _stub.Url = _url.ToString();
    }

    /// <summary>
    /// Checks run in this order: progress lock, read-only status, then CanSendToAltaBex. Only
    /// after all three pass is the estimate prepared and sent.
    /// </summary>
    protected override bool SendEsxFile(EstData estData, bool force, out string reason)
    {
      ProjInfoDoc projInfo = estData.Info;
      if(projInfo.ProgressLock)
      {
        reason = RS.XS_SEND_PROJECT_IS_LOCKED;
        return false;
      }

      if(estData.IsReadOnlyStatus())
      {
        reason = RS.XS_SEND_READONLY_ESTIMATE;
        return false;
      }

      SEND_TO_ALTABEX_STATUS altaBexStatus;
      if(!estData.CanSendToAltaBex(out altaBexStatus))
      {
        reason = EstData.GenerateAltaBexErrorStringFromStatus(altaBexStatus);
        return false;
      }

      estData.PrepareForSendingToMobileCloud();

      //save to array in case adjuster has the estimate open and makes changes
      //between the time we start to upload and the time when we are done
      Byte[] estDataBytes;
      estData.Save(out estDataBytes, true);

      // The query is built by hand, so each text value is encoded explicitly; force and fromPhone
      // format as "True" or "False" and the product type as its integer.
      UriBuilder builder = new UriBuilder(Mobile.GetWebServiceUrl());
      builder.Path = Mobile.GetAlias(builder.Host) + "/ws/V1FileMethods.ashx/UploadProject";
      builder.Query = String.Format("auth={0}&deviceId={1}&projectCode={2}&profileCode={3}&xnAddr={4}&force={5}&fromPhone={6}&product={7}&newStatus={8}",
        HttpUtility.UrlEncode(AuthToken),
        HttpUtility.UrlEncode(DeviceId),
        HttpUtility.UrlEncode(projInfo.ProjCode),
        HttpUtility.UrlEncode(projInfo.ProfileCode),
        HttpUtility.UrlEncode(_xnAddr),
        force,
        false,
        (int)Mobile.GetProductType(),
        1);

      try
      {
        var webClient = new WebClient();

        var uploadResult = webClient.UploadData(builder.Uri, estDataBytes);
        // Any response body is taken as an error message from the service and decoded as ASCII
        // into reason; an empty body means success.
        if(uploadResult.Length > 0)
        {
          string uploadResultString = System.Text.Encoding.ASCII.GetString(uploadResult);
          reason = uploadResultString;

          return false;
        }

        reason = "";

        IXm8State state = estData.Xm8State;
        string profCode = projInfo.ProfileCode;
        string projCode = projInfo.ProjCode;
        IEstimate table = state.Xm8Tables.Estimate;

        EstimateRecord rec;
        // The progress lock and sent flag are set and written back only if the estimate's record
        // is found. After that, a later send of the same estimate stops at the ProgressLock check.
        if(table.Get(profCode, projCode, out rec))
        {
          projInfo.ProgressLock = true;
          projInfo.SentToAltaBex = true;
          //update the progress lock column
          table.UpdateDoc(estData.Xm8State, profCode, projCode, estData);
        }

        return true;
      }
      catch (Exception e)
      {
        reason = e.ToString();

        return false;
      }
    }

    /// <summary>
    /// Reloads the shared _url from the application settings and points the stub at the full web
    /// service URL.
    /// </summary>
    void ApplicationData_AppUrlChanged(object sender, Urls.AppUrlChangedEventArgs e)
    {
      _url = Urls.GetUrlHelper(UrlEnum.MobileURL);
      _stub.Url = Mobile.GetWebServiceUrl();
    }
    public override bool Authenticate(string phoneId, out string reason)
    {
      reason = null;
      return true;
    }

    /// <summary>
    /// Gets the scopes accociated with Device.
    /// </summary>
    /// <param name="projects"></param>
    /// <param name="reason"></param>
    /// <returns>True if succesful and false if not</returns>
    public override bool GetScopes(out IList<MobileProject> projects, out string reason)
    {
      // Queries only this device. The private overload records errors only under "All", so the
      // reason is that entry's message.
      var errorDict = GetScopes(new List<string> { DeviceId }, out projects);
      reason = null;

      if(errorDict.Count > 0)
      {
        var enumerator = errorDict.GetEnumerator();
        enumerator.MoveNext();
        reason = enumerator.Current.Value;
        return false;
      }

      return true;
    }

    /// <summary>
    /// On any exception, the detail is dropped and a fixed failure message is returned with null
    /// bytes.
    /// </summary>
    protected override bool GetScope(string projCode, string profCode, string phoneId, out byte[] estimateBytes, out string msg)
    {
      UriBuilder builder = new UriBuilder(Mobile.GetWebServiceUrl());
      builder.Path = Mobile.GetAlias(builder.Host) + "/ws/V1FileMethods.ashx/DownloadProject";

      builder.Query = String.Format("auth={0}&deviceId={1}&projectCode={2}&profileCode={3}&xnAddr={4}&fromPhone={5}&product={6}",
        HttpUtility.UrlEncode(AuthToken),
        HttpUtility.UrlEncode(phoneId),
        HttpUtility.UrlEncode(projCode),
        HttpUtility.UrlEncode(profCode),
        HttpUtility.UrlEncode(_xnAddr),
        false,
        (int)Mobile.GetProductType());

      try
      {
        var webClient = new WebClient();
        estimateBytes = webClient.DownloadData(builder.Uri);
      }
      catch (Exception)
      {
        estimateBytes = null;
        msg = RS.XS_FAILED_TO_DOWNLOAD;
        return false;
      }

      msg = "";
      return true;
    }

    public override Dictionary<string, string> GetScopes(out IList<MobileProject> projects)
    {
      return GetScopes(this.PhoneIds, out projects);
    }

    /// <summary>
    /// Gets a dictionary of errors and errors messages if the call to the webservice is not sucesfull, 
    /// the out variable has a list of projects resulting from the call. 
    /// </summary>
    /// <param name="projects"></param>
    /// <returns></returns>
    private Dictionary<string, string> GetScopes(ICollection<string> phoneIds, out IList<MobileProject> projects)
    {
      // Returns an empty dictionary on success; otherwise its single "All" entry holds the service
      // message or the exception message. When the service reports failure, projects is an empty
      // list.
      Dictionary<string, string> errorDict = new Dictionary<string, string>();
      projects = null;
      try
      {
        projects = new List<MobileProject>();

        var projectsResponse = _stub.GetProjects(this.AuthToken, phoneIds.ToArray(), _xnAddr, Mobile.GetProductType(), true);
        // ElementAt(0) throws on an empty phoneIds. The catch reports that under the key "All",
        // with projects empty, so the caller sees the error.
        UpdatePhoneNumberIfNeeded(projectsResponse, phoneIds.ElementAt(0));

        if (projectsResponse.Status)
        {
          var result = projectsResponse.Projects.Select(project => GetMobileProject( project));

          foreach (var mobileProject in result)
          {
            projects.Add(mobileProject);
          }
        }
        else
        {
          errorDict.Add("All", projectsResponse.Message);
        }

        return errorDict;
      }
      catch (Exception e)
      {
        errorDict["All"] = e.Message;
        return errorDict;
      }
    }

    /// <summary>
    /// When SpaceAvailable is the text "-1", only the used amount is shown; otherwise it shows used
    /// of available. Both are given to two decimals, so SpaceUsed "3.456" gives "3.46". A failed
    /// usage lookup gives a null status and false.
    /// </summary>
    public override bool GetStatus(string phoneId, out string status, out string reason)
    {
      UsageInfo usage;
      if (!this.GetStorageUsage(this._keyCode, out usage, out reason) == true)
      {
        status = null;
        return false;
      }

      var used = Convert.ToDouble(usage.SpaceUsed);
      var used2 = used.ToString("#0.00");

      if(usage.SpaceAvailable == "-1")
      {
        status = RS.XS_USING_Xx(used2, usage.SpaceUnit);
      }
      else
      {
        var avail = Convert.ToDouble(usage.SpaceAvailable);
        var avail2 = avail.ToString("0.00");
        
        status = RS.XS_USING_Xx_OF_Yy(used2, usage.SpaceUnit, avail2, usage.SpaceUnit);
      }

      

      return true;
    }
    public override bool DeleteScope(string projectCode, string profileCode, string phoneId, out string reason)
    {
      try
      {
        var response = _stub.DeleteProject(this.AuthToken, phoneId,projectCode, profileCode, this._xnAddr, Mobile.GetProductType(), true);
        reason = response.Message;
        return response.Status;
      }
      catch (Exception e)
      {
        reason = e.Message;
        return false;
      }
    }

    public event Action<string, string> UpdatePhone;

    /// <summary>
    /// Fires only when the response carries a new number and a handler is attached; the first phone
    /// id queried is passed as the old number.
    /// </summary>
    private void UpdatePhoneNumberIfNeeded(Response response, string oldPhoneNumber)
    {
      if (!String.IsNullOrEmpty(response.NewPhoneNumber) && UpdatePhone != null)
      {
        UpdatePhone(oldPhoneNumber, response.NewPhoneNumber);
      }
    }

    ~MobileCloudCommunication()
    {
      this.Dispose(false);
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path releases the stub, because managed objects must not be touched from
    /// a finalizer; a call from the finalizer does nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_stub != null)
        {
          _stub.Dispose();
        }
      }
    }
  }
}
