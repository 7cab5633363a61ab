/*
 * Sends a measurement request for the current project's estimate and reports its progress and
 * outcome through three event fields. OnInsuredInsightRequest saves the estimate, posts false to
 * the completion event, and awaits the network call. It then posts either a success or failure
 * message, or a login error, and finally posts true. On success the response's estimate data is
 * loaded back into the current project.
 */
using System;
using Android.Arch.Lifecycle;
using Android.Content;
using Android.OS;
using Shared.Logging;
using Shared.Models;
using Shared.Networking;
using Shared.Networking.Errors;
using Shared.Res;
using EldeRex.AndroidShared.LiveData;

namespace EldeRex.ClaimInfo.Insured
{
    public class InsuredViewModel : ViewModel
    {
        internal const string InsightRequestAction = "insight_request";
        internal const string InsightRequestKeyNotes = "insight_request_notes";
        internal const string InsightRequestKeyIsProperty = "insight_request_is_property";

        internal const string InsightRequestCompletedAction = "insight_request_completed";

        public ILiveData<bool> InsightRequestCompleted
        {
            get { return _insightRequestCompleted; }
        }

        public ILiveData<string> InsightRequestMessageToDisplay
        {
            get { return _insightRequestMessageToDisplay; }
        }

        public ILiveData<string> LoginError
        {
            get { return _loginError; }
        }

        /// <summary>
        /// Holds the kind of the last request; it is set before the network call, so it changes
        /// even when the request fails.
        /// </summary>
        public bool IsProperty { get; private set; }
        
        public async void OnInsuredInsightRequest(string notes, bool isProperty)
        {
            AndroidShared.ModelManager.CurrentProjectModel.SaveEstimate();
            IsProperty = isProperty;
            var requestModel = new MeasurementRequestModel(AndroidShared.ModelManager.CurrentProjectModel.EstimateData)
            {
                IsProperty = isProperty, Notes = notes
            };

            // False marks the request as in flight; the true posted at the end marks it done.
            _insightRequestCompleted.PostValue(false);
                
            Ixrerio.Data.NetworkingModels.ProjectResponse response = null;
            bool success = false;
            bool loginNeeded = false;
            // Only NetworkTaskException is caught; any other exception still runs the finally
            // block with success false, so a failure message is posted, but the exception then
            // leaves the method and the completion event is never set to true.
            try
            {
                response = await requestModel.DoRoofRequestAsync();
                // A response that comes back without throwing still counts as a failure when it
                // carries an error message.
                success = string.IsNullOrEmpty(response.ErrorMessage);
            }
            catch(NetworkTaskException e)
            {
                success = false;
                // Only an authentication error leads to the login path; every other network error
                // gets the request failure message.
                if (e.Error == NetworkTaskException.ErrorType.AuthenticationRequired)
                    loginNeeded = true;
            }
            finally
            {
                if (success)
                {
                    var message = requestModel.IsProperty
                            ? RS.PROPERTY_REQ_SUCCESS
                            : RS.ROOF_REQ_SUCCESS;
                    _insightRequestMessageToDisplay.PostValue(message);
                    AndroidShared.ModelManager.CurrentProjectModel.EstimateData.EstimateDoc.Load(response.ProjectEstData, true);
                }
                else if(loginNeeded)
                {
                    // Marks the user as logged out before the UI is told to ask for a login.
                    AndroidShared.Preferences.Instance.IsLoggedIn = false;
                    _loginError.PostValue(RS.LOGIN_REQUIRED);
                }
                else
                {
                    var message = requestModel.IsProperty
                            ? RS.PROPERTY_REQ_FAILURE
                            : RS.ROOF_REQ_FAILURE;
                    _insightRequestMessageToDisplay.PostValue(message);
                }
            }

            _insightRequestCompleted.PostValue(true);
        }

        /// <summary>
        /// Private event sources; the public properties expose them only as ILiveData.
        /// </summary>
        SingleLiveEvent<bool> _insightRequestCompleted = new SingleLiveEvent<bool>();
        SingleLiveEvent<string> _insightRequestMessageToDisplay = new SingleLiveEvent<string>();
        SingleLiveEvent<string> _loginError = new SingleLiveEvent<string>();
    }
}
