using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Locations;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using Jalterel.Core.Project;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;
using Shared.Models;
using Shared.Util;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Shared.Xm8Operations;
using Shared.Data;
using Shared.Res;
using Shared.IoC;
using Shared.Networking;
using Shared.Project;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Estimate;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch;

namespace EldeRex.ProjectLists.CloudProjects
{
    public class CloudProjectItemView : BaseProjectListItemView, IProjectItemView
    {
        protected override Shared.Models.BaseProjectListModel ListModel { get { return AndroidShared.ModelManager.CloudProjectsListModel; } }

        // keys for view-specific dialog types
        private const string ViewKey = "CloudProjectItemView";

        // the tag for the confirmation download
        // dialog displayed in processing a Completed
        // Scope
        private const string ConfirmDownloadDlgTag = ViewKey + "ConfirmDownloadCompletedScopeDialog";

        // the tag for the confirmation break lock
        // dialog displayed when the user wants to break a
        // lock on a cloud project
        private const string ConfirmBreakLockDlgTag = ViewKey + "ConfirmBreakLockDialog";

        private const string ConfirmAlreadyOwnerDlgTag = ViewKey + "ConfirmAlreadyOwnerDialog";

        // message dialog re cloud update project notification
        private const string UpdateNotificationDlgTag = ViewKey + ".CloudUpdateNoticationDialog";

        private const string HelpFragmentTag = ViewKey + ".HelpFragmentTag";

        // keys for projectcode and profilecode used when
        // storing data in a bundle
        private const string ProjectCodeKey = ViewKey + "ProjectCode";
        private const string ProfileCodeKey = ViewKey + "ProfileCode";

        public ProjectDeleteDelegate OnDeleteClicked { get; set; }

        public CheckWifiBypassViewDelegate OnCheckWifiForDownloadBypass { get; set; }

        public CheckWifiBypassViewDelegate OnCheckWifiForBreaklockBypass { get; set; }

        public IOnInitializeListener OnInitializeListener { get; set; }

        private bool IsDeleteVisible { get; set; }

        /// <summary>
        /// Upper bound shown in the attempt counter and used to wrap AttemptsCount.
        /// </summary>
        const int MaxAttempts = 5;

        IQueueManager<IGlobalQueueTask> _queueManager;

        #region Constructors

        public CloudProjectItemView() : base((Context)null) { }

        public CloudProjectItemView(Context context) : base(context) { }

        public CloudProjectItemView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CloudProjectItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected CloudProjectItemView(IntPtr doNotUse, JniHandleOwnership owner) : base(doNotUse, owner) { }

        protected override void Init(Context context, IAttributeSet attrs)
        {
            base.Init(context, attrs);

            // Delete is offered until UpdateDeleteButtonVisibility has checked rights and lock
            // state.
            IsDeleteVisible = true;

            _queueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();

        }

        #endregion Constructors

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            // detach from events attached to dialogs
            // in OnAttachedToWindow

            var transferConfirm = ((ProjectListActivity)Context).SupportFragmentManager.FindFragmentByTag(ConfirmBreakLockDlgTag) as MessageIconDialog;

            // Unhook only when the dialog belongs to this row's project. After recycling, another
            // row may own the dialog, and removing a handler this view never added does nothing.
            if ((transferConfirm != null) && IsMatchingEstimate(transferConfirm))
            {
                transferConfirm.OnXactDialogButton -= HandleConfirmBreakLock;
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // one of the dialogs may be displayed after this
            // view was destroyed, need to attach a handler if
            // we find the dialog
            var fm = ((ProjectListActivity)Context).SupportFragmentManager;

            var downloadConfirm = fm.FindFragmentByTag(ConfirmDownloadDlgTag) as XactMessageDialogFragment;
            if (downloadConfirm != null)
            {
                if (IsMatchingEstimate(downloadConfirm))
                {
                    // The listener was lost when this view was destroyed, so the surviving dialog
                    // is re-pointed at this view. Because a recycled view may now show a different
                    // project, IsMatchingEstimate must pass first; otherwise the wrong project
                    // would be downloaded.
                    downloadConfirm.OnPositiveButton = (Bundle bundle) =>
                    {
                        DownloadSingleScope();
                    };
                }
            }

            var transferConfirm = fm.FindFragmentByTag(ConfirmBreakLockDlgTag) as MessageIconDialog;

            if (transferConfirm != null)
            {
                if (IsMatchingEstimate(transferConfirm))
                {
                    transferConfirm.OnXactDialogButton += HandleConfirmBreakLock;
                }
            }
        }

        /// <summary>
        /// Matches a dialog to this row by the profile and project codes stored in its Arguments.
        /// The break-lock and completed-download dialogs have these codes written by this class; a
        /// dialog without them returns null from GetString and does not match.
        /// </summary>
        private bool IsMatchingEstimate(Android.Support.V4.App.Fragment dlg)
        {
            return (ScopeInfoItem.ProfileCode == dlg.Arguments.GetString(ProfileCodeKey)) &&
                   (ScopeInfoItem.ProjectCode == dlg.Arguments.GetString(ProjectCodeKey));
        }


        #region Public Methods

        public override void UpdateDisplay()
        {
            base.UpdateDisplay();

            OnInitializeListener?.OnInitialize(this);

            var info = ScopeInfoItem;
            var estKey = info.ToKeyPlus();
            var catalog = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State).GetProfileName(info.ProfileCode);

            // Progress is shown both while this project downloads and while the server deletes it.
            bool serverDeleting = ProjectProperties.GetIsServerDeleting(estKey);
            bool projectDownloading = ProjectDownloadHelper.IsProjectDownloading(estKey);

            // project is either downloading or waiting for the server to delete project
            ProgressShowing = (projectDownloading || serverDeleting);

            // don't show retry button for now
            IsRetryShowing = false;


            // Only DownloadEstimate tasks for this project count, so other task types queued for
            // the same identifier do not mark the row as queued.
            var queuedJobs = _queueManager
                .QueuedItemsSnapshot
                .Where(item => 
                    item.Identifier == estKey.ToQueueIdentifier()
                    && item.Type == GlobalQueueTaskType.CheckoutProject
                );

            // An item that is already processing takes priority over one that is only queued. If
            // neither holds, the status text is left as base.UpdateDisplay set it.
            if (projectDownloading)
            {
                UpdateProcessingItemText(catalog);
            } 
            else if (queuedJobs.Any()) 
            {
                UpdateQueuedItemText(catalog);
            }


            if (Selected)
            {
                var selectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.list_item_selected));
                SetBackgroundColor(selectedColor);
            }
            else
            {
                SetBackgroundColor(Color.White);
            }

            UpdateDeleteButtonVisibility();
        }


        void UpdateProcessingItemText(string profileName)
        {
            SetStatusText(RS.MOBILE_ACTION_DOWNLOAD_PENDING, profileName);

#if false // The built queue (181's) keeps no per-item attempt statistics, so only the pending text shows.
            var estKey = ScopeInfoItem.ToKeyPlus();
            // Unlike the queued lookup, this search does not filter on task type, so any task
            // being processed for this project identifier supplies the attempt statistics.
            var job = _queueManager
                .ItemsProcessing
                .FirstOrDefault(x => x.Identifier == estKey.ToQueueIdentifier());
            
            if (job != null) 
            {
                var stats = _queueManager.Statistics.GetItemStatistics(job);
            
                // AttemptsCount is taken modulo MaxAttempts, so the displayed number wraps within
                // 1..5. For example, 0 attempts shows 1 and 4 shows 5, while 5 shows 1 again and 7
                // shows 3. Only values above 1 change the text, so a first attempt keeps the
                // pending status.
                var attempts = (stats.AttemptsCount % MaxAttempts) + 1;

                if (attempts > 1) 
                {
                    SetStatusText(RS.DOWNLOAD_ATTEMPT(attempts, MaxAttempts), profileName);
                }
            }
#endif
        }

        void UpdateQueuedItemText(string profileName) 
        {
            SetStatusText(RS.MOBILE_ACTION_DOWNLOAD_PENDING, profileName);

            var estKey = ScopeInfoItem.ToKeyPlus();
            var job = _queueManager
                .QueuedItemsSnapshot
                .FirstOrDefault(item => 
                    item.Identifier == estKey.ToQueueIdentifier()
                    && item.Type == GlobalQueueTaskType.CheckoutProject
                );

            // A failed queued download replaces the pending text and shows the retry button. This
            // is the only place IsRetryShowing becomes true after UpdateDisplay clears it.
            // The built queue keeps no failure statistics; an item it holds back is paused.
            if (job != null && _queueManager.IsQueueItemPaused(job.Identifier)) {
                SetStatusText(RS.DOWNLOAD_FAILED, profileName);
                IsRetryShowing = true;
            }
        }

        public override void SetStatusPending()
        {
            var info = ScopeInfoItem;
            var catalog = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State).GetProfileName(info.ProfileCode);

            SetStatusText(RS.MOBILE_ACTION_DOWNLOAD_PENDING, catalog);
        }

        protected override void LoadPopupMenu(IconPopupMenu popup)
        {
            // locked projects offer taking ownership instead of download
            if (ScopeInfoItem.IsLocked)
            {
                // Take ownership is enabled only when the status is exactly Exported (the locked status of
                // 281's IsLocked; a closed project locked by the setting cannot be taken over). An item that
                // is locked for another reason shows the option disabled, and download stays
                // disabled either way.
                SetPopupMenuOptions(popup, RS.TAKE_OWNERSHIP, Resource.Drawable.iReconLogo, ScopeInfoItem.ProjectStatus == ProjectStatus.Exported);
                SetPopupMenuOptions(popup, RS.DOWNLOAD, Resource.Drawable.menu_download, false);
            }
            else
            {
                SetPopupMenuOptions(popup, RS.DOWNLOAD, Resource.Drawable.menu_download, true);
                SetPopupMenuOptions(popup, RS.TAKE_OWNERSHIP, Resource.Drawable.iReconLogo, false);
            }
            SetPopupMenuOptions(popup, RS.DUPLICATE, Resource.Drawable.menu_duplicate, UserRightsUtil.CanDuplicateProject(ScopeInfoItem.EstimateItem));
            // IsDeleteVisible is set on the UI thread by UpdateDeleteButtonVisibility, so it
            // reflects the last UpdateDisplay call rather than being computed here.
            SetPopupMenuOptions(popup, RS.DELETE, Resource.Drawable.menu_delete, IsDeleteVisible);
        }

        public void HelpIconClicked(Android.Support.V4.App.DialogFragment dlg)
        {
            dlg.Dismiss();
        (( ProjectListActivity ) Context).HelpClicked();
        }

        #endregion Public Methods

        #region Private Methods

        private void HandleConfirmBreakLock(XactDialogFragment sender, int eventId)
        {
            // The handler removes itself before acting, so a dialog that fires more than once can
            // never trigger a second break-lock request. OnDetachedFromWindow removes it as well,
            // and removing a handler that is no longer attached is harmless in C#.
            sender.OnXactDialogButton -= HandleConfirmBreakLock;

            if (eventId == XactDialogFragment.DialogEventPositiveButton)
            {
                if (OnCheckWifiForBreaklockBypass != null)
                    OnCheckWifiForBreaklockBypass(ScopeInfoItem.ToKeyPlus());
            }
            return;
        }

        private void RequestEstimate(EstimateProjectListDisplayItem sender)
        {
            RequestEstimate(sender.EstimateItem);
        }

        private void RequestEstimate(ProjectListItem item)
        {
            if (UserRightsUtil.CanOpenOrRequestProject(item.User))
                DownloadSingleScope();
            else
                UiDisplayUtil.MakeCenteredToast(Context, RS.MOBILE_INSUF_PRIV, ToastLength.Long).Show();
        }

        private void DownloadSingleScope()
        {
            if (OnCheckWifiForDownloadBypass != null)
                OnCheckWifiForDownloadBypass(ScopeInfoItem.ToKeyPlus());
        }

        private void HandleProjectNotification(UpdateEventArgs args)
        {
            // marshall to main thread
            (( Activity ) Context).RunOnUiThread(() =>
            {
                if (args.Action == "Error")
                {
                    var dlg = XactMessageDialogFragment.CreateDismissing(null, args.Message, RS.OK, null, null, null, true);

                    // hide progress bar and display error
                    ProgressShowing = false;

                    var fm = (( ProjectListActivity ) Context).SupportFragmentManager;
                    dlg.Show(fm, UpdateNotificationDlgTag);
                }
            });
        }

        #endregion Private Methods

        #region Event Handlers

        public void DownloadButtonClicked(EstimateProjectListDisplayItem info)
        {
            // add event handler to display any error encountered by
            // this item
            ModelManager.ProjectStatusModel.RequestProjectHandler = RequestEstimate;
            ModelManager.ProjectStatusModel.NotificationHandler = HandleProjectNotification;

            if (UserRightsUtil.CanOpenOrRequestProject(info.EstimateItem))
                DownloadSingleScope();
            else
                UiDisplayUtil.MakeCenteredToast(Context, RS.MOBILE_INSUF_PRIV, ToastLength.Long).Show();
        }

        public void DuplicateButtonClicked(EstimateProjectListDisplayItem info)
        {
            DuplicateProjectFragment.Create(info, false)
                .Show(((ProjectListActivity)Context).SupportFragmentManager, "EldeRex.ProjectLists.CreateProjectFragment");
        }

        public void OwnershipButtonClicked(EstimateProjectListDisplayItem info)
        {
            var activity = (( ProjectListActivity ) Context);

            // add event handler to display any error encountered by
            // this item
            ModelManager.ProjectStatusModel.RequestProjectHandler = RequestEstimate;
            ModelManager.ProjectStatusModel.NotificationHandler = HandleProjectNotification;

            var fm = activity.SupportFragmentManager;

            if (ScopeInfoItem.IsLocked)
            {
                string message;

                // When the status cannot be broken, the model supplies the explanation in message,
                // and it is shown in a plain OK dialog instead of the confirmation.
                if (ModelManager.ProjectStatusModel.CanBreakProjectStatus(info, out message))
                {
                    var breakLockQuestionMessage = ProjectStatusModel.GetBreakProjectStatusQuestionMessage(info, true);

                    //Create alert to confirm break lock
                    var breakProjectStatusLockDlg = MessageIconDialog.Create(
                        null, breakLockQuestionMessage, Resource.Drawable.menu_help, HelpIconClicked,
                        ProjectStatusModel.GetBreakProjectStatusQuestionConfirmationText(info), RS.CANCEL, null);

                    // attach handler, IMPORTANT! we need to unregister this
                    // when the view is detached as view is recycled by ListView
                    breakProjectStatusLockDlg.OnXactDialogButton += HandleConfirmBreakLock;
                    // These codes let IsMatchingEstimate reconnect the handler after the view is
                    // recycled or recreated. They must be written before Show so the arguments
                    // travel with the fragment.
                    breakProjectStatusLockDlg.Arguments.PutString(ProjectCodeKey, info.ProjectCode);
                    breakProjectStatusLockDlg.Arguments.PutString(ProfileCodeKey, info.ProfileCode);

                    breakProjectStatusLockDlg.Show(fm, ConfirmBreakLockDlgTag);
                }
                else
                {
                    var confirmationAlreadyOwnerDlg = XactMessageDialogFragment.CreateDismissing(null, message, RS.OK, null, null, null, true);
                    confirmationAlreadyOwnerDlg.Show(fm, ConfirmAlreadyOwnerDlgTag);
                }
            }
            else if (info.ProjectStatus == ProjectStatus.Completed)
            {
                if (UserRightsUtil.CanOpenOrRequestProject(info.EstimateItem.User))
                {
                    //Create alert to confirm download of completed scope
                    var confirmationCompleteDlg = XactMessageDialogFragment.CreateDismissing(null, RS.CONFIRM_OPEN_COMPLETED, RS.OK, RS.CANCEL, null, null, true);
                    confirmationCompleteDlg.OnPositiveButton = (Bundle bundle) =>
                    {
                        DownloadSingleScope();
                    };
                    confirmationCompleteDlg.Arguments.PutString(ProjectCodeKey, info.ProjectCode);
                    confirmationCompleteDlg.Arguments.PutString(ProfileCodeKey, info.ProfileCode);
                    confirmationCompleteDlg.Show(fm, ConfirmDownloadDlgTag);
                }
                else
                {
                    UiDisplayUtil.MakeCenteredToast(Context, RS.MOBILE_INSUF_PRIV, ToastLength.Long).Show();
                }
            }
        }

        protected override void HandlePopupMenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            // Menu items are identified by their displayed title text, so these comparisons must
            // use the same RS strings that LoadPopupMenu passes to SetPopupMenuOptions. An
            // unmatched title throws an exception.
            if (e.Item.TitleFormatted.ToString() == RS.DOWNLOAD)
            {
                DownloadButtonClicked(ScopeInfoItem);
            }
            else if (e.Item.TitleFormatted.ToString() == RS.TAKE_OWNERSHIP)
            {
                OwnershipButtonClicked(ScopeInfoItem);
            }
            else if (e.Item.TitleFormatted.ToString() == RS.DELETE)
            {
                if (OnDeleteClicked != null)
                {
                    OnDeleteClicked(ScopeInfoItem.ToKeyPlus());
                }
            }
            else if (e.Item.TitleFormatted.ToString() == RS.DUPLICATE)
            {
                DuplicateButtonClicked(ScopeInfoItem);
            }
            else
            {
                throw new Exception("Invalid Menu Option");
            }
        }

        public void UpdateDeleteButtonVisibility()
        {
            // read values from the current item now, as items are recycled
            // by the ListView and are stale by the time the RunOnUIThread
            // is executed
            bool userCanDeleteProject = UserRightsUtil.CanDeleteProject(ScopeInfoItem.EstimateItem);
            bool projectLocked = ScopeInfoItem.IsLocked;

            (( Activity ) Context).RunOnUiThread(() =>
            {
                IsDeleteVisible = userCanDeleteProject;
    
                if (userCanDeleteProject && projectLocked)
                {
                    // locked projects cannot be deleted, so the menu item should not
                    // be displayed
                    IsDeleteVisible = false;
                }
            });
        }
        #endregion

        #region IProjectItemView Implementation

        public void SetDataItem(EstimateProjectListDisplayItem dataItem)
        {
            // A null item is ignored, and the view keeps showing its previous data.
            if (dataItem == null)
            {
                return;
            }

            DataItem = dataItem;
        }

        public void LoadData()
        {
            UpdateDisplay();
        }

        public void SetOnInitializeListener(IOnInitializeListener listener)
        {
            OnInitializeListener = listener;
        }

        #endregion
    }
}
