/*
 * Background service that loads the cloud project list from the server into the shared
 * CloudProjectsListModel, either all pages or the next page. Callers start it through a Factory
 * that stores the paging mode and an error-hiding flag as parameters. Run reads these back,
 * configures the model's paging, announces the start with a broadcast, waits for the server call
 * and writes the outcome into the result intent. The static Running and DisplayStatus report the
 * state tracked under this service's name.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

using Shared;
using Shared.IoC;
using Shared.Logging;
using Shared.Models;
using Shared.Networking;
using Shared.Res;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists.CloudProjects
{
    [Service(Label = "ServerScopeListService")]
    public class CloudProjectListService : XactService
    {
        /// <summary>
        /// The constructor is private, so requests are built only through the static creators. Each
        /// creator sets both parameters that Run reads.
        /// </summary>
        public class Factory : XactServiceFactory<CloudProjectListService>
        {
            private Factory() : base(ServiceNameId)
            {
            }

            public static Factory CreateRefresh(bool hideNetworkErrorMessages = false)
            {
                var result = new Factory();

                result.AddParameter(QueryParamsSetupKey, (int)PagedQueryParamsSetup.RefreshAllPages);
                result.AddParameter(HideNetworkErrorMessagesKey, hideNetworkErrorMessages);

                return result;
            }

            /// <summary>
            /// Loading the next page never hides network error messages.
            /// </summary>
            public static Factory CreateGetNextPage()
            {
                var result = new Factory();

                result.AddParameter(QueryParamsSetupKey, (int)PagedQueryParamsSetup.GetNextPage);
                result.AddParameter(HideNetworkErrorMessagesKey, false);

                return result;
            }

            public static Factory CreateRefreshAllPages(bool hideNetworkErrorMessages = false)
            {
                var result = new Factory();

                result.AddParameter(QueryParamsSetupKey, (int)PagedQueryParamsSetup.RefreshAllPages);
                result.AddParameter(HideNetworkErrorMessagesKey, hideNetworkErrorMessages);

                return result;
            }
        }

        /// <summary>
        /// Name passed to the base classes, and the key that DisplayStatus and Running look up.
        /// </summary>
        public const string ServiceNameId = "CloudProjectListService";

        public const string DataListRetrievedKey = "CloudProjectListService.ListRetrieved";
        public const string DataErrorMessageKey = "CloudProjectListService.ErrorMessage";
        public const string DownloadStartedAction = "CloudProjectListService.DownloadStartedAction";
        public const string QueryParamsSetupKey = "CloudProjectListService.QueryParamsSetup";
        public const string HideNetworkErrorMessagesKey = "CloudProjectListService.HideNetworkErrorMessages";

        private CloudProjectsListModel _model;

        private IMobileLogger _logger;

        public CloudProjectListService() : base(ServiceNameId)
        {
            _model = ModelManager.CloudProjectsListModel;
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
        }

        protected CloudProjectListService(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer)
        {
        }

        /// <summary>
        /// When the extras are missing, Run defaults to showing errors and refreshing all pages.
        /// </summary>
        protected override bool Run(Intent inputIntent, Intent resultIntent)
        {
            var hideNetworkErrorMessages = inputIntent.GetBooleanExtra(HideNetworkErrorMessagesKey, false);

            var queryParamsSetup = (PagedQueryParamsSetup)inputIntent.GetIntExtra(QueryParamsSetupKey, (int)PagedQueryParamsSetup.RefreshAllPages);

            // Configures the model's paging before the fetch below.
            _model.SetupPagedQueryParams(queryParamsSetup);

            // The broadcast carries the paging mode, so receivers can tell a full refresh from
            // loading the next page.
            Application.Context.SendBroadcast(new Intent(DownloadStartedAction).PutExtra(QueryParamsSetupKey, (int)queryParamsSetup));

            WebServiceResponse response = null;

            try
            {
                // Run is synchronous, so it blocks on the task. Any exception leaves response
                // null, which is reported below as an unknown error.
                response = _model.GetPagedProjectsFromServerAsync().Result;
            }
            catch (Exception)
            {
            }

            if (response != null && response.success)
            {
                resultIntent.PutExtra(DataListRetrievedKey, true);
            }
            else if (!hideNetworkErrorMessages && response != null && response.authenticationError)
            {
                BroadcastUtil.SendAuthenticationErrorBroadcast();
            }
            else
            {
                resultIntent.PutExtra(DataListRetrievedKey, false);

                // Uses the response data as the message when it is a non-empty string, and the
                // generic unknown-error text otherwise.
                var errorMessage = response?.data as string;

                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR;
                }

                resultIntent.PutExtra(DataErrorMessageKey, errorMessage);
                // The hide flag is passed back with the error so the receiver can see it; the
                // error is logged in both cases.
                resultIntent.PutExtra(HideNetworkErrorMessagesKey, hideNetworkErrorMessages);

                _logger.Log(MessageLevel.Error, MessageSensitivity.None, errorMessage);
            }

            // Returns true on every path, failures included; the outcome itself is carried in the
            // result intent.
            return true;
        }

        public static string DisplayStatus => GetDisplayStatus(ServiceNameId);

        public static bool Running => IsRunning(ServiceNameId);
    }
}
