using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using System.Linq;
using Android.Views.Animations;
using Shared.ProjectDuplicator;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Ixrerio;
using Shared.Data;
using Shared.IoC;
using Shared.Models;
using Shared.Res;
using Shared.Xm8Operations;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Shared.Util;
using EldeRex.AndroidShared.Services;
using Java.Lang;
using Exception = System.Exception;
using Android.Support.V4.App;
using Ixrerio.Data;

namespace EldeRex.ProjectLists.LocalProjects
{
    public class LocalProjectItemView : BaseProjectListItemView, IProjectItemView, VelroFenBroadcastReceiverListener
    {
        /// <summary>
        /// This is the number of upload attempts shown to the user, and the value the attempt count
        /// is wrapped by.
        /// </summary>
        private const int MaxAttempts = 5;

        /// <summary>
        /// Only permission results carrying this code trigger the phone call.
        /// </summary>
        private const int PermissionRequestCode = 200;

        public enum MarkerColor
        {
            Red,
            Green,
            Yellow
        }

        private bool _isMapPinToggled = true;
        private ProjectUploadDelegate _uploadDelegate;
        private ProjectDeleteDelegate _deleteDelegate;
        private ProjectInfoDelegate _infoDelegate;

        private XactBroadcastReceiver _receiver;

        private IQueueManager<IEstimateQueueItem> _queueManager;
        private XactPermissionGranter _permissionGranter;
        private bool _isCallPending;

        public LocalProjectItemView() : base((Context) null)
        {
        }

        public LocalProjectItemView(Context context) : base(context)
        {
        }

        public LocalProjectItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LocalProjectItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected LocalProjectItemView(System.IntPtr doNotUse, Android.Runtime.JniHandleOwnership owner) : base(doNotUse, owner)
        {
        }

        /// <summary>
        /// The finalizer releases the menu callbacks in case the view is collected without them
        /// being cleared first.
        /// </summary>
        ~LocalProjectItemView()
        {
            DeregisterAllDialogCallbacks();
        }

        public void SetDelegates(ProjectUploadDelegate uploadDel, ProjectDeleteDelegate deleteDel, ProjectInfoDelegate infoDel)
        {
            _uploadDelegate = uploadDel;
            _deleteDelegate = deleteDel;
            _infoDelegate = infoDel;
        }

        protected override void Init(Context context, IAttributeSet attrs)
        {
            base.Init(context, attrs);

            //widget info
            IsUploadVisible = true;
            IsDeleteVisible = true;

            _queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
        }

        public System.Action<EstimateProjectListDisplayItem> OnMapButtonToggled { get; set; }

        public IOnInitializeListener OnInitializeListener { get; set; }

        public int Position { get; set; }

        public bool IsDeleteVisible { private get; set; }
        public bool IsUploadVisible { private get; set; }

        protected override BaseProjectListModel ListModel => ModelManager.LocalProjectListModel;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The receiver is created on attach and unregistered on detach, so each attach/detach
            // cycle keeps exactly one registration.
            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            LocalBroadcastManager.GetInstance(Context).RegisterReceiver(_receiver, new IntentFilter("PermissionResultAction"));

            // A permission granter exists only while the view is attached and its context is an
            // IPermissionHost.
            RegisterPermissions(Context);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Dropping the granter on detach means a call request made while detached does
            // nothing.
            _permissionGranter = null;
            LocalBroadcastManager.GetInstance(Context).UnregisterReceiver(_receiver);
        }

        private void RegisterPermissions(Context context)
        {
            if (context is IPermissionHost)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost((IPermissionHost) context);
            }
        }

        public override void UpdateDisplay()
        {
            base.UpdateDisplay();

            OnInitializeListener?.OnInitialize(this);

            var scope = ScopeInfoItem;

            // Every queued item whose key matches this project adds its tasks. A sync task anywhere
            // among them takes precedence (update pending) over the other update action (upload pending).
            // The built queue (181's) keys its items by the project GUID.
            var project = _queueManager.QueuedItemsSnapshot
                .Where(item => item.Identifier == scope.ProjectGUID)
                .SelectMany(item => item.Tasks);

            if (project.Any())
            {
                bool isMobileUpdate = project.Any(task => task.Type == EstimateQueueTaskType.SyncProjectQueueTask);
                scope.EstimateItem.MobileUpdateAction = isMobileUpdate ? MobileUpdateAction.Update : MobileUpdateAction.Upload;
            }
            else
                scope.EstimateItem.MobileUpdateAction = MobileUpdateAction.None;

            UpdateStatusText();

            ViewStates showPin = string.IsNullOrEmpty(scope.PrimaryAddress) ? ViewStates.Gone : ViewStates.Visible;
            SetTopOption(GetMapToggleDrawable(), showPin);

            // When the row is neither selected nor opened, the background is left as it is,
            // whatever the base class or the previous bind set.
            if (Selected)
            {
                var selectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.cerulean_blue));
                SetBackgroundColor(selectedColor);
            }
            else if (scope.HasBeenOpened)
            {
                SetBackgroundColor(Color.White);
            }

            // This runs after UpdateStatusText, so the red colour overrides whatever colour the
            // status text was given there.
            if (ProjectStatusModel.HasOwnershipChanged(scope.ProjectStatus) || UploadFailedForItem(scope))
            {
                SetStatusTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.ownership_red)));
            }
        }

        private void UpdateStatusText()
        {
            string profileName = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State).GetProfileName(ScopeInfoItem.ProfileCode);
            IEnumerable<IEstimateQueueTask> tasks = new[] { _queueManager.CurrentItem }.Where(x => x != null && x.Identifier == ScopeInfoItem.ProjectGUID).SelectMany(item => item.Tasks);

            // Progress wins over any failure state: a project that is still processing locally, or
            // that has a task the queue is handling right now, never shows the retry hint.
            ProgressShowing = ProjectProperties.GetIsLocalProcessing(ScopeInfoItem.ToKeyPlus()) || tasks.Any();
            // This is reset on every refresh so a recycled row does not keep the retry state of
            // the project it showed before.
            IsRetryShowing = false;

            if (ProgressShowing)
            {
                UpdateProcessingItemText(profileName);
                return;
            }

            // A recorded upload failure only counts while no local processing is running, as
            // UploadFailedForItem requires.
            if (UploadFailedForItem(ScopeInfoItem))
            {
                SetStatusText(RS.UPLOAD_FAILED, profileName);
                IsRetryShowing = true;
                return;
            }

            UpdateQueuedItemText(profileName);
        }

        private void UpdateProcessingItemText(string profileName)
        {
            SetStatusText(RS.UPDATING_CLOUD_DATA, profileName);
#if false // The built queue (181's) keeps no per-item attempt statistics, so only the plain updating text shows.
            IEstimateQueueItem currentInQueue = _queueManager.ItemsProcessing.FirstOrDefault(x => ((EstimateProjIDKey) x.EstKey).CompareEstKeys(ScopeInfoItem.ToKey()) == 0);

            if (currentInQueue != null)
            {
                IQueueProcessorItemStatistics itemStatistics = _queueManager.Statistics.GetItemStatistics(currentInQueue);
                // AttemptsCount is folded into 1..MaxAttempts, so with 5 attempts a count of 7
                // shows as attempt 3 of 5. The count restarts at 1 after each multiple of five.
                int currAttemptCount = itemStatistics.AttemptsCount % MaxAttempts + 1;

                // The first attempt shows only the plain updating text. The attempt counter
                // appears from the second attempt on.
                if (currAttemptCount > 1)
                {
                    SetStatusText(RS.UPLOAD_ATTEMPT(currAttemptCount, MaxAttempts), profileName);
                }
            }
#endif
        }

        private void UpdateQueuedItemText(string profileName)
        {
            SetStatusText(ScopeInfoItem.ProjectStatusDescription, profileName);

            IEstimateQueueItem queuedItem = _queueManager.QueuedItemsSnapshot.FirstOrDefault(x =>
                x.Identifier == ScopeInfoItem.ProjectGUID);

            // The built queue pauses an item whose processing failed (its PauseEstimate result).
            if (queuedItem != null && _queueManager.IsQueueItemPaused(queuedItem.Identifier))
            {
                SetStatusText(RS.UPLOAD_FAILED, profileName);
                IsRetryShowing = true;
            }
        }

        public override void SetStatusPending()
        {
            string profileName = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State).GetProfileName(ScopeInfoItem.ProfileCode);
            SetStatusText(ScopeInfoItem.ProjectStatusDescription, profileName);
        }

        protected override void LoadPopupMenu(IconPopupMenu popup)
        {
            if (IntentUtils.HasTelephonyFeature(Context))
            {
                SetPopupMenuOptions(popup, RS.CALL_INSURED, Resource.Drawable.call_insured, true);
            }

            SetPopupMenuOptions(popup, RS.GET_DIRECTIONS, Resource.Drawable.get_directions, true);
            SetPopupMenuOptions(popup, RS.MORE_INFO, Resource.Drawable.moreinfo_vector, true);
            SetPopupMenuOptions(popup, RS.DELETE, Resource.Drawable.delete, IsDeleteVisible);
            SetPopupMenuOptions(popup, RS.UPLOAD, Resource.Drawable.download_vector, IsUploadVisible);

            var duplicationStateManager = new ProjectDuplicationStateManager();
            // Duplication is offered only if the user has the right and this project's GUID is not
            // already being duplicated, which keeps a second duplicate from starting on the same
            // project.
            bool canDuplicate = UserRightsUtil.CanDuplicateProject(ScopeInfoItem.EstimateItem) && !duplicationStateManager.IsProjectBeingDuplicated(ScopeInfoItem.ProjectGUID);
            if (canDuplicate)
            {
                SetPopupMenuOptions(popup, RS.DUPLICATE, Resource.Drawable.ic_content_copy_white_24dp, true);
            }

            // Callbacks are registered each time the menu loads, even for options that were
            // hidden. DUPLICATE is the exception and only gets a callback when its option was
            // added.
            RegisterDialogCallback(RS.CALL_INSURED, OnCallInsuredPressed);
            RegisterDialogCallback(RS.GET_DIRECTIONS, OnGetDirectionsPressed);
            RegisterDialogCallback(RS.UPLOAD, OnUploadPressed);
            RegisterDialogCallback(RS.DELETE, OnDeletePressed);
            RegisterDialogCallback(RS.MORE_INFO, OnMoreInfoPressed);
            if (canDuplicate)
            {
                RegisterDialogCallback(RS.DUPLICATE, OnDuplicatePressed);
            }
        }

        private Drawable GetMapToggleDrawable()
        {
            // Mutate gives this row its own drawable state, so the colour filter does not tint
            // other rows that share the same marker resource.
            Drawable drawable = ContextCompat.GetDrawable(Context, Resource.Drawable.custom_marker_black).Mutate();
            bool isShowingOnMap = ProjectProperties.GetIsShowingOnMap(ScopeInfoItem.ToKeyPlus());
            var color = new Color(ContextCompat.GetColor(Context, isShowingOnMap ? Resource.Color.cerulean_blue : Resource.Color.cerulean_50_percent));
            drawable.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            return drawable;
        }

        protected override void OnTopOptionButton(int resourceId)
        {
            if (resourceId == Resource.Id.TopLeftButton)
            {
                var item = ScopeInfoItem;
                // The stored property is read, rather than the item's IsMapToggleOn, so the toggle
                // flips the persisted state. The item is then updated to match it.
                bool isShowingOnMap = ProjectProperties.GetIsShowingOnMap(item.ToKeyPlus());
                item.IsMapToggleOn = !isShowingOnMap;
                ProjectProperties.SetIsShowingOnMap(item.ToKeyPlus(), !isShowingOnMap);
                // The pin is shown unconditionally here, because it can only be tapped when a
                // primary address made it visible.
                SetTopOption(GetMapToggleDrawable(), ViewStates.Visible);
                OnMapButtonToggled?.Invoke(ScopeInfoItem);
            }
        }

        private void OnCallInsuredPressed()
        {
            if (!string.IsNullOrEmpty(ScopeInfoItem.PrimaryPhoneNumber) && IntentUtils.HasTelephonyFeature(Context))
            {
                // No call is placed here. The call happens in HandlePhonePermission once the
                // broadcast reports that this request code was granted. Without a permission host
                // this does nothing.
                _isCallPending = _permissionGranter != null;
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.CallPhone, PermissionRequestCode);
            }
        }

        private void OnGetDirectionsPressed()
        {
            var project = ScopeInfoItem;
            if (string.IsNullOrEmpty(project.PrimaryAddress))
            {
                return;
            }
            // Spaces become '+' to form the query. No other characters are escaped.
            var strUri = "google.navigation:q=" + project.PrimaryAddress.Replace(' ', '+');
            var uri = Android.Net.Uri.Parse(strUri);
            var intent = new Intent(Intent.ActionView, uri);
            Context.StartActivity(intent);
        }

        private void OnUploadPressed()
        {
            var estKey = (EstimateKeyPlus) ScopeInfoItem.ToKeyPlus();
            bool isInProgress = ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);
            // Uploads that are already in progress for this local project are ignored, so repeated
            // taps do not queue duplicate uploads.
            if (_uploadDelegate != null && !isInProgress)
            {
                _uploadDelegate(estKey);
            }

        }

        private void OnDeletePressed()
        {
            var project = ScopeInfoItem;
            _deleteDelegate?.Invoke(project.ToKeyPlus());
        }

        private void OnMoreInfoPressed()
        {
            var project = ScopeInfoItem;
            _infoDelegate?.Invoke(project.ToKeyPlus());
        }

        private void OnDuplicatePressed()
        {
            DuplicateProjectFragment dialog = DuplicateProjectFragment.Create(ScopeInfoItem, true);
            // This cast requires the view's Context to be an AppCompatActivity.
            dialog.Show(((AppCompatActivity) Context).SupportFragmentManager, "EldeRex.ProjectLists.CreateProjectFragment");
        }

        private bool UploadFailedForItem(EstimateProjectListDisplayItem item) =>
            !ProjectProperties.GetIsLocalProcessing(item.ToKeyPlus()) && item.CurrentUploadFailed;

        public void SetDataItem(EstimateProjectListDisplayItem dataItem)
        {
            // A null item keeps the previous binding instead of clearing it.
            if (dataItem == null)
            {
                return;
            }
            ScopeInfoItem = dataItem;
        }

        public void LoadData()
        {
            UpdateDisplay();
        }

        public void SetOnInitializeListener(IOnInitializeListener listener)
        {
            OnInitializeListener = listener;
        }

        public void OnReceive(Context context, Intent intent)
        {
            // Every attached row receives this broadcast. The request code, the row's pending call
            // request and the current phone number decide whether the result applies to this row.
            if (intent.Action == "PermissionResultAction")
            {
                var permissionResults = (XactPermissionResults) intent.GetParcelableExtra("PermissionResult");

                HandlePhonePermission(permissionResults);
            }
        }

        private void HandlePhonePermission(XactPermissionResults permissionResults)
        {
            if (permissionResults.RequestCode == PermissionRequestCode && _isCallPending)
            {
                _isCallPending = false;
                foreach (XactPermissionResult result in permissionResults)
                {
                    // The phone number is checked again because the bound item may have changed
                    // while the permission prompt was open.
                    if (result.Permission == Android.Manifest.Permission.CallPhone && result.IsPermissionGranted
                                                                           && !string.IsNullOrEmpty(ScopeInfoItem.PrimaryPhoneNumber))
                    {
                        IntentUtils.PhoneCall(Context, ScopeInfoItem.PrimaryPhoneNumber);
                    }
                }
            }
        }
    }
}
