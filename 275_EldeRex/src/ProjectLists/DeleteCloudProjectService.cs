/*
 * Runs a cloud project deletion or an assignment rejection as a service job and reports the
 * outcome in a result intent. Factory builds the request parameters. Run reads them back from the
 * input intent, copies the identifying values into the result intent and then dispatches by method
 * type. The constructor subscribes to checkout complete and checkout error messages on the hub
 * resolved from the IoC container. Their handlers release _completionSemaphore, and Run disposes
 * both subscriptions once its work is done.
 */
using System;
using TinyMessenger;
using Android.App;
using Android.Content;
using Android.Runtime;
using Shared.IoC;
using Ixrerio.Interface.ITables;
using Shared.Models;
using Shared.Project;
using Shared.Project.Checkout;
using Shared.Networking.Errors;
using Xm8Operations;
using Shared.Xm8Operations;
using Shared.Data;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Services;

namespace EldeRex.ProjectLists {
    [Service(Label = "DeleteCloudProjectService")]
    public class DeleteCloudProjectService : XactService {
        /// <summary>
        /// Travels in intents as the enum member's name text, written by SetMethodType or the
        /// Factory and parsed back by GetMethodType.
        /// </summary>
        public enum MethodType { Delete, RejectAssignment }

        public const string ServiceNameId = "SingleServerScopeService";
        public const string ArgMethodTypeKey = "MethodType";
        public const string ArgRejectionReasonKey = "RejectionReason";
        public const string ArgProjectNameKey = "ProjectNameKey";
        public const string ArgRequesterKey = "RequesterKey";
        public const string DataSuccessKey = "Success";
        public const string DataErrorMessageKey = "ErrorMessage";

        /// <summary>
        /// Extra key under which the serialized estimate key travels in both the input intent and
        /// the result intent.
        /// </summary>
        const string EstimateKeyExtra = "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey";

        readonly TinyMessageSubscriptionToken _checkoutCompleteToken;
        readonly TinyMessageSubscriptionToken _checkoutErrorToken;

        /// <summary>
        /// Set by the checkout error handler from a ProjectException or MessageException message,
        /// and left unchanged on an authorization error.
        /// </summary>
        string _errorMessage;

        public static void SetMethodType(Intent intent, MethodType value) {
            intent.PutExtra(ArgMethodTypeKey, value.ToString());
        }

        public static MethodType GetMethodType(Intent intent) {
            // Enum.Parse throws when the extra is missing or is not a member name, so the intent
            // must have been filled by SetMethodType or the Factory.
            return  (MethodType)Enum.Parse(typeof(MethodType), intent.GetStringExtra(ArgMethodTypeKey));
        }


        /// <summary>
        /// The factory adds only the method type, the estimate key and, for a rejection, the
        /// reason. Project name and requester are not set here.
        /// </summary>
        public class Factory : EldeRex.AndroidShared.Services.XactServiceFactory<DeleteCloudProjectService> {
            public static Factory CreateForDelete(EstimateKeyPlus estKey) {
                return new Factory(MethodType.Delete, estKey);
            }

            public static Factory CreateForRejectAssignment(EstimateKeyPlus estKey, string rejectionReason) {
                var factory = new Factory(MethodType.RejectAssignment, estKey);
                factory.AddParameter(ArgRejectionReasonKey, rejectionReason);
                return factory;
            }

            private Factory(MethodType methodType, EstimateKeyPlus estKey) : base(ServiceNameId) {
                AddParameter(ArgMethodTypeKey, methodType.ToString());
                AddParameter(EstimateKeyExtra, EstimateKeyExtensions.SerializeEstKey(estKey));
            }
        }

        /// <summary>
        /// Starts at zero with a maximum count of one. Each checkout handler releases it once per
        /// message it receives.
        /// </summary>
        readonly System.Threading.SemaphoreSlim _completionSemaphore = new System.Threading.SemaphoreSlim(0, 1);

        public DeleteCloudProjectService() : base(ServiceNameId) {
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _checkoutErrorToken = hub.Subscribe<ErrorCheckingProjectOutMessage>(HandleCheckoutErrorMessage);
            _checkoutCompleteToken = hub.Subscribe<CheckoutCompleteMessage>(HandleCheckoutCompleteMessage);
        }

        protected DeleteCloudProjectService(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer) {
        }

        /// <summary>
        /// When absent, project name reads as null and requester as -1. Both are still copied to
        /// the result so the receiver can match the result to its request.
        /// </summary>
        protected override bool Run(Intent inputIntent, Intent resultIntent) {
            var methodType = GetMethodType(inputIntent);
            var estKey = EstimateKeyUtil.GetEstimateKey(inputIntent, EstimateKeyExtra);
            var projectName = inputIntent.GetStringExtra(ArgProjectNameKey);
            int requester = inputIntent.GetIntExtra(ArgRequesterKey, -1);

            // Store results
            SetMethodType(resultIntent, methodType);
            EstimateKeyUtil.SetEstimateKey(resultIntent, estKey, EstimateKeyExtra);
            resultIntent.PutExtra(ArgProjectNameKey, projectName);
            resultIntent.PutExtra(ArgRequesterKey, requester);

            switch (methodType) {
                case MethodType.Delete:
                    DoDeleteScope(estKey, resultIntent);
                    break;
                case MethodType.RejectAssignment:
                    var rejectionReason = inputIntent.GetStringExtra(ArgRejectionReasonKey);
                    DoDeleteAssignment(estKey, rejectionReason, resultIntent);
                    break;
            }

            // Disposing the tokens unsubscribes both handlers, so checkout messages sent after
            // this run no longer reach this instance.
            _checkoutCompleteToken.Dispose();
            _checkoutErrorToken.Dispose();

            // Returns true whatever the outcome. Success or failure is carried only in the
            // DataSuccessKey extra.
            return true;
        }

        void HandleCheckoutErrorMessage(GenericTinyMessage<Exception> message) {
            var exception = message.Content;

            if(exception is ProjectException projException){
                // An unauthorized network failure releases the semaphore and broadcasts an
                // authentication error, then returns before any error message is stored.
                if(projException.InnerException is NetworkTaskException networkException
                   && networkException.Error == NetworkTaskException.ErrorType.NotAuthorized) 
                {
                    // Server responded with invalid mime type, check login credentials
                    _completionSemaphore.Release();
                    BroadcastUtil.SendAuthenticationErrorBroadcast();
                    return;
                } else {
                    _errorMessage = projException.Message;
                }
            } else if(exception is MessageException msgException){
                _errorMessage = msgException.Message;
            }

            // Reached for every other exception, including types that store no message.
            _completionSemaphore.Release();
        }

        void HandleCheckoutCompleteMessage(CheckoutCompleteMessage message) {
            _completionSemaphore.Release();
        }

        static void DoDeleteScope(EstimatePrimaryKey estKey, Intent resultIntent) {
            var cpli = ModelManager.CloudProjectsListModel;
            // The key must match a project currently held by the cloud projects list model.
            var ProjectListDisplayItem = cpli.GetProject(estKey) as EstimateProjectListDisplayItem;

            // When no matching project is found, no DataSuccessKey extra is written at all.
            if (ProjectListDisplayItem != null) {
                var task = cpli.ConnectToDeleteProject(ProjectListDisplayItem, false);
                // Reading Result blocks this thread until the delete task finishes.
                if (task.Result.Successful) {
                    resultIntent.PutExtra(DataSuccessKey, true);
                } else {
                    resultIntent.PutExtra(DataSuccessKey, false);
                }
            }
        }

        static void DoDeleteAssignment(EstimateKeyPlus estKey, string rejectionReason, Intent resultIntent) {
            var cpli = ModelManager.CloudProjectsListModel;
            var xm8EstimateOps = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            // Whether the project already exists in local state is passed to the delete call as
            // its checked-out flag.
            var alreadyCheckedOut = xm8EstimateOps.ProjectExists(estKey);
            var task = cpli.ConnectToDeleteProject(estKey.ProjectID, rejectionReason, alreadyCheckedOut);

            if (task.Result.Successful) {
                resultIntent.PutExtra(DataSuccessKey, true);
            } else {
                resultIntent.PutExtra(DataSuccessKey, false);
            }
        }
    }
}
