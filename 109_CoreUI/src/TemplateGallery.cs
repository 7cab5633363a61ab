/*
 * Opens the gallery web page in an external app, first checking registration over HTTP when the
 * company type is Education. Launch saves the core state and the calling thread's dispatcher in
 * static fields, and CheckRegistered posts the "v" command. A non-OK answer asks the user to
 * register, which posts the "r" command. Each response handler detaches itself and shows dialogs
 * through the saved dispatcher. ContinueLaunch opens the URL, adding an encrypted key for
 * Education, then clears the static state that every call shares.
 */
using System;
using System.IO;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Interface.ITables;
using Core.MP.Model;
using System.Text;

namespace Core.UI
{
    public static class TemplateGallery
    {
        private const string c_cmdV = "v";
        private const string c_cmdR = "r";
        private static HttpUtils _httpUtils;
        private static ICoreState _coreState;
        private static Dispatcher _dispatcher;

        private static void CheckRegistered()
        {
            // Companies other than Education skip the registration request and open the page at
            // once, with no key in the URL.
            if (_coreState.CompanyType != CompanyTypeEnum.Education)
            {
                ContinueLaunch();
                return;
            }

            UrlHelper url = GetApiUrl(_coreState, c_cmdV);
            _httpUtils = new HttpUtils();

            _httpUtils.ResponseComplete += OnRetrieveIsRegistered;
            // If the post cannot be started, only an error box is shown, marshalled to the
            // dispatcher thread.
            if (!_httpUtils.PostAsync(url.ToString(), ""))
                InvokeIfNeeded(() =>
                {
                    MessageBoxNew.SeriousError(null, RS.APPLICATION_ERROR, delegate { });
                });
        }

        private static UrlHelper GetApiUrl(ICoreState state, string command)
        {
            string key = GetKey(state);
            string url = Core.Data.Urls.GetURL(UrlEnum.LTG, UrlPrefixEnum.Normal, state.InstanceProduct);
            // The query carries the encrypted key as k, the API version 1 as v and the command as
            // c.
            UrlHelper urlHandler = new UrlHelper(UrlScheme.Https, url, "/api", new { k = key, v = 1, c = command });
            return urlHandler;
        }

        private static void RegisterUser()
        {
            UrlHelper url = GetApiUrl(_coreState, c_cmdR);
            _httpUtils = new HttpUtils();

            _httpUtils.ResponseComplete += OnRegister;
            if (!_httpUtils.PostAsync(url.ToString(), ""))
                InvokeIfNeeded(() =>
                {
                    MessageBoxNew.SeriousError(null, RS.APPLICATION_ERROR, delegate { });
                });
        }

        // Run the action on the dispatcher that launched the gallery.
        private static void InvokeIfNeeded(Action action)
        {
            // On the saved dispatcher's thread the action runs at once; from any other thread,
            // such as an HTTP callback, it is queued with BeginInvoke.
            if (_dispatcher.CheckAccess())
            {
                SysAction.RunAction(action);
                return;
            }

            _dispatcher.BeginInvoke(action, new object[0]);
        }

        private static void OnRetrieveIsRegistered(HttpResponseCompleteEventArgs e)
        {
            // Detaching first means this handler runs once for this request.
            _httpUtils.ResponseComplete -= OnRetrieveIsRegistered;
            // OK means the user is already registered; any other status offers registration, and
            // answering No ends the launch without opening the page.
            if (e.StatusCode == System.Net.HttpStatusCode.OK)
                ContinueLaunch();
            else
                InvokeIfNeeded(() =>
                {
                    MessageBoxNew.YesNoQuestion(null, RS.MSG_GALLERY_LIKE_TO_REGISTER, (result, model) =>
                    {
                        if (result == Result.No)
                            return;

                        RegisterUser();
                    });
                });
        }

        private static void OnRegister(HttpResponseCompleteEventArgs e)
        {
            _httpUtils.ResponseComplete -= OnRegister;
            if (e.StatusCode == System.Net.HttpStatusCode.OK)
                ContinueLaunch();
            else
                InvokeIfNeeded(() =>
                {
                    MessageBoxNew.Info(null, RS.MSG_GALLERY_UNABLE_TO_REGISTER, (result1, closedEvent) => { });
                });
        }

        public static void Launch(ICoreState state)
        {
            _coreState = state;
            // The dispatcher is captured here so later HTTP callbacks can show dialogs on the
            // calling thread.
            _dispatcher = Dispatcher.CurrentDispatcher;
            CheckRegistered();
        }

        private static void ContinueLaunch()
        {
            string baseUrl = Core.Data.Urls.GetURL(UrlEnum.LTG, UrlPrefixEnum.Normal, _coreState.InstanceProduct);
            UrlHelper urlHelper = new UrlHelper(UrlScheme.Https, baseUrl);

            if (_coreState.CompanyType == CompanyTypeEnum.Education)
            {
                string key = GetKey(_coreState);
                urlHelper.Params["k"] = key; 
            }

            string errorMessage;
            App.LaunchAppForFile(urlHelper.ToString(), out errorMessage);

            // After this, a new Launch call is needed to set the state and dispatcher again.
            _coreState = null;
            _dispatcher = null;
        }

        public static string GetKey(ICoreState state)
        {
            // The plaintext is "<UTC file time>|<user code>" in UTF-8, so the key differs on each
            // call as the time changes.
            string now = DateTime.UtcNow.ToFileTime().ToString();
            string s = string.Format("{0}|{1}", now, state.UserCode);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(s);
                        
            MemoryStream inStream = new MemoryStream(data);
            MemoryStream outStream = new MemoryStream();
            
            IEncryptor encryptor = EncryptionManager.GetEncryptor(EncryptionType.Default);
            encryptor.Encrypt(inStream, outStream);
            data = outStream.ToArray();

            StringBuilder builder = new StringBuilder();
            // Each encrypted byte becomes two lowercase hex digits, so the key is twice as long as
            // the ciphertext.
            foreach (byte c in data)
                builder.Append(c.ToString("x2").ToLower());

            return builder.ToString();
        }
    }
}
