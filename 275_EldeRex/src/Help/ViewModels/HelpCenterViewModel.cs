/*
 * Fetches help resources through the help API and publishes the results and download progress as
 * LiveData for views to observe. The two Open methods resolve a URL on a background task and post
 * it with quotes removed, or post an empty string on any failure. DownloadHelpFileAsync sends the
 * stored timestamp of the local file and reports progress as fractions through ProgressPercentage.
 * It posts the response only on success, but posts RequestedDownloadHelpFile as true after a
 * completed request or a network exception. GetHelpFilePath gives the per-culture path that
 * callers use to save and open the PDF.
 */
using System;
using System.Threading.Tasks;
using Android.Arch.Lifecycle;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using Shared.Networking.Api;
using Shared.Managers;
using Shared.Networking.Errors;
using System.IO;
using Ixrerio.Data.NetworkingModels;
using Shared.Logging;
using Shared.Models;
using Ixrerio.Data;
using Shared.Networking;

namespace EldeRex.Help.ViewModels
{
    public class HelpCenterViewModel : ViewModel
    {
        public ILiveData<bool> IsLoading => _isLoading;
        public ILiveData<string> Url => _url;
        public ILiveData<HelpFileResponse> HelpFileResponse => _helpFileResponse;
        public ILiveData<bool> MakeDownloadProgressDialog => _makeDownloadProgressDialog;
        public ILiveData<bool> RequestedDownloadHelpFile => _requestedDownloadHelpFile;
        public ILiveData<NetworkTaskException> NetworkTaskException => _networkTaskException;
        public ILiveData<HelpFileDocs> HelpType => _helpType;
        public ILiveData<float> ProgressPercentage => _progressPercentage;

        private readonly MutableLiveData<bool> _isLoading = new MutableLiveData<bool>();
        /// <summary>
        /// Url and HelpFileResponse are SingleLiveEvent; every other field here is a
        /// MutableLiveData.
        /// </summary>
        private readonly SingleLiveEvent<string> _url = new SingleLiveEvent<string>();
        private readonly SingleLiveEvent<HelpFileResponse> _helpFileResponse = new SingleLiveEvent<HelpFileResponse>();
        private readonly MutableLiveData<bool> _makeDownloadProgressDialog = new MutableLiveData<bool>();
        private readonly MutableLiveData<bool> _requestedDownloadHelpFile = new MutableLiveData<bool>();
        private readonly MutableLiveData<NetworkTaskException> _networkTaskException = new MutableLiveData<NetworkTaskException>();
        private readonly MutableLiveData<HelpFileDocs> _helpType = new MutableLiveData<HelpFileDocs>();
        private readonly MutableLiveData<float> _progressPercentage = new MutableLiveData<float>();

        /// <summary>
        /// The page enum is sent to the API as its integer value.
        /// </summary>
        public void OpenEServiceCenterPageAsync(SeamlessLoginPage page)
        {
            _isLoading.PostValue(true);

            Task.Run(async () =>
            {
                string url;

                try
                {
                    url = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetEServiceCenter((int)page));
                    // Every double quote is removed from the result, e.g. a value quoted as "x"
                    // becomes x.
                    url = url.Replace("\"", "");
                }
                catch
                {
                    // Any failure, including a null result hitting Replace, posts an empty string,
                    // so observers always receive a value.
                    url = string.Empty;
                }
                _url.PostValue(url);
            });

            _isLoading.PostValue(false);
        }

        public void OpenOnlineTrainingCenter()
        {
            _isLoading.PostValue(true);

            Task.Run(async () =>
            {
                string url;

                try
                {
                    url = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetOnlineTrainingCenter());
                    url = url.Replace("\"", "");
                }
                catch
                {
                    url = string.Empty;
                }

                _url.PostValue(url);
            });

            _isLoading.PostValue(false);
        }

        /// <summary>
        /// Posts in this order: the help type, then a request to show the progress dialog, then the
        /// request outcome.
        /// </summary>
        public async void DownloadHelpFileAsync(HelpFileDocs type)
        {
            var pdfPath = GetHelpFilePath(type);
            _helpType.PostValue(type);

            var preferences = Preferences.Instance;

            // A zero timestamp makes the server send the file whenever no local copy exists.
            if (!System.IO.File.Exists(pdfPath))
            { 
                // Force the fetch Http if the pdf does not exist
                preferences.SetHelpFileTimestamp(type, preferences.CultureCode, 0);
            }

            _makeDownloadProgressDialog.PostValue(true);

            try
            {
                // Get the Timestamp of where the local file is
                var timestamp = preferences.GetHelpFileTimestamp(type, preferences.CultureCode);

                // ProgressHandler is passed as the progress callback, so fractions reach
                // ProgressPercentage while the request runs.
                var response = await NetworkApi.Resolve<IHelpApi>().Execute(
                                    helpApi => helpApi.GetHelpFile(
                                        timestamp,
                                        3,
                                        (int)type),
                                        ProgressHandler);

                // Posted before Success is checked, so observers can dismiss the progress dialog
                // whether or not a file came back.
                _requestedDownloadHelpFile.PostValue(true);

                if (response.Success)
                {
                    _helpFileResponse.PostValue(response);
                }
            }
            catch (NetworkTaskException networkTaskException)
            {
                // The failure path also posts RequestedDownloadHelpFile, so the dialog is
                // dismissed before the error dialog is shown.
                _requestedDownloadHelpFile.PostValue(true);
                _networkTaskException.PostValue(networkTaskException);
            }
        }

        /// <summary>
        /// The culture code is prefixed directly onto the file name with no separator, so each
        /// culture keeps its own copy in HelpDir.
        /// </summary>
        public string GetHelpFilePath(HelpFileDocs helpType)
        {
            var helpPdfName = HelpFileModel.GetHelpFileNameByType(helpType);
            return Path.Combine(Preferences.Instance.HelpDir, Preferences.Instance.CultureCode + helpPdfName);
        }

        private void ProgressHandler(float percentage)
        {
            // PostValue lets the callback run on any thread.
            _progressPercentage.PostValue(percentage);
        }
    }
}
