/*
 * Shows the user's notifications either as a full page with its own toolbar on small screens, or
 * as a dim-free popup dialog in the top-right corner, pushed down by the action bar height on
 * larger ones. Initialize builds the toolbar, pull-to-refresh, a swipeable RecyclerView and a
 * shared NotificationViewModel. OnStart and OnStop attach and detach observers that feed
 * notifications, progress, refresh state and errors from the view model into the views. Button
 * taps, swipes and "clear all" go through the view model and then open a URL, open or check out a
 * project, or ask for a rejection reason. New notifications are marked read when the small-screen
 * view is destroyed or when the dialog is dismissed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Shared.Data;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Notifications;
using Shared.Project;
using Shared.Xm8Operations;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using EldeRex.ProjectLists;
using Res = Shared.Res;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using IMessage = Ixrerio.Data.NetworkingModels.IMessage;

namespace EldeRex.Notifications
{
    public class NotificationsFragment : XactDialogFragment, Toolbar.IOnMenuItemClickListener, IOnNotificationDismissedListener, NotificationViewHolder.INotificationClickListener, SwipeRefreshLayout.IOnRefreshListener
    {
        internal const string FragmentTag = "elderex.notifications.NotificationsFragment";
        /// <summary>
        /// These keys and FragmentTag are internal for use elsewhere in the assembly; this class
        /// does not read them itself.
        /// </summary>
        internal const string PushNotificationArrival = "PushNotificationArrival";
        internal const string PushNotificationIdKey = "PushNotificationId";
        internal const string CreatedDateTimeKey = "CreatedDateTime";

        /// <summary>
        /// Tags passed to Show so the FragmentManager can identify these child dialogs.
        /// </summary>
        private const string RejectionReasonFragmentTag = "RejectReasonDialog";
        private const string NoConnectionMessageDlgTag = "NoConnectionMessageDlgTag";

        private Toolbar _toolbar;
        private NotificationAdapter _adapter;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private RecyclerView _notificationsList;
        private TextView _emptyView;

        /// <summary>
        /// Both listeners are cast from the host in OnAttach and cleared in OnDetach. They are null
        /// when the host does not implement the interface or the fragment is detached, which is why
        /// every call uses ?.
        /// </summary>
        private IDialogInterfaceOnDismissListener _dismissListener;
        private IOnNotificationActionListener _actionListener;

        /// <summary>
        /// Obtained through GetViewModel, so it may already be initialized by an earlier instance
        /// of this fragment.
        /// </summary>
        private NotificationViewModel _viewModel;

        public NotificationsFragment() : base(Resource.Layout.NotificationsFragment)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Small screens inflate and initialize the view here. Other sizes defer to the base
            // class, which was given the same layout in the constructor.
            if (AndroidShared.Preferences.Instance.SmallScreen)
            {
                var view = inflater.Inflate(Resource.Layout.NotificationsFragment, container, false);
                Initialize(savedInstanceState, view);

                return view;
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Dialog mode and options menu are mutually exclusive. Only small screens get an
            // options menu, because only there does the toolbar become the support action bar in
            // OnActivityCreated.
            ShowsDialog = !AndroidShared.Preferences.Instance.SmallScreen;

            HasOptionsMenu = AndroidShared.Preferences.Instance.SmallScreen;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first keeps items from being duplicated, since this method is also called
            // directly from OnActivityCreated with the toolbar's menu.
            menu.Clear();
            inflater.Inflate(Resource.Menu.notifications_items, menu);

            var clearAll = menu.FindItem(Resource.Id.mnu_clear_all_notifications);
            clearAll?.SetTitle(Res.RS.CLEAR_ALL);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.mnu_clear_all_notifications)
            {
                // The view model dismisses everything first. The list is reloaded only after the
                // slide-out animation of the last visible row ends, so rows leave the screen
                // before the adapter drops them.
                _viewModel.DismissAllNotifications();
                AnimateDismissedAll();
                return true;
            }
            else if (item.ItemId == Android.Resource.Id.Home)
            {
                // The up arrow shown on small screens behaves like the back button.
                Activity?.OnBackPressed();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            _toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbar.SetTitleTextAppearance(Activity, Resource.Style.XactTextAppearance_Toolbar_Title);
            _toolbar.Title = Res.RS.LBL_NOTIFICATIONS;
            _toolbar.SetOnMenuItemClickListener(this);

            _swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.fragment_message_inbox_refresh);
            _swipeRefreshLayout.SetColorSchemeResources(Resource.Color.primary);
            _swipeRefreshLayout.SetOnRefreshListener(this);

            _notificationsList = view.FindViewById<RecyclerView>(Resource.Id.notification_list);
            _notificationsList.SetLayoutManager(new LinearLayoutManager(Activity));

            _adapter = new NotificationAdapter(this);
            _notificationsList.SetAdapter(_adapter);

            _emptyView = view.FindViewById<TextView>(Resource.Id.empty_view);
            _emptyView.Text = Res.RS.NOTIFICATIONS_EMPTY;

            // Swiping a row ends in OnNotificationDismissed on this fragment, which is passed as
            // the dismissal listener.
            var helper = new ItemTouchHelper(new SwipeNotificationCallback(view.FindViewById<CoordinatorLayout>(Resource.Id.layout), _adapter, this));
            helper.AttachToRecyclerView(_notificationsList);

            _viewModel = this.GetViewModel<NotificationViewModel>();
            // The guard builds the model and operations from the global Xm8 state only once per
            // view model, not on every recreation of the fragment.
            if (_viewModel.NeedsInitializing)
            {
                var operations = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
                var notificationModel = new NotificationModel(operations.Xm8State, new NotificationQueueHandler());
                _viewModel.Init(notificationModel, operations);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dlg = base.OnCreateDialog(savedInstanceState);
            // Touching outside closes the popup. A zero dim amount keeps the screen behind fully
            // visible.
            dlg.SetCanceledOnTouchOutside(true);

            dlg.Window.SetDimAmount(0);
            dlg.Window.SetGravity(GravityFlags.Right | GravityFlags.Top);
            var typedValue = new TypedValue();
            // Pushes the popup below the action bar. For example, a 56dp actionBarSize at density
            // 3 resolves to 168 px, which is added to Y. If the attribute does not resolve, no
            // offset is applied.
            if (Activity.Theme.ResolveAttribute(Resource.Attribute.actionBarSize, typedValue, true))
            {
                int actionBarHeight =
                    TypedValue.ComplexToDimensionPixelSize(typedValue.Data, Resources.DisplayMetrics);
                dlg.Window.Attributes.Y = dlg.Window.Attributes.Y + actionBarHeight;
            }

            var content = GetContentView();
            // Dimension values are floats in pixels; the cast truncates them to whole pixels.
            content.LayoutParameters.Width = (int) Resources.GetDimension(Resource.Dimension.notifications_width);
            content.LayoutParameters.Height = (int) Resources.GetDimension(Resource.Dimension.notifications_height);

            return dlg;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Fills the toolbar's own menu. On larger screens the toolbar is not the action bar,
            // so its items reach OnOptionsItemSelected through OnMenuItemClick instead.
            OnCreateOptionsMenu(_toolbar?.Menu, Activity?.MenuInflater);

            if (AndroidShared.Preferences.Instance.SmallScreen)
            {
                (Activity as AppCompatActivity)?.SetSupportActionBar(_toolbar);
                var actionBar = (Activity as AppCompatActivity)?.SupportActionBar; 
                actionBar?.SetDisplayHomeAsUpEnabled(true);
                actionBar?.SetHomeButtonEnabled(true);
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // An as-cast yields null rather than throwing when the host lacks the interface.
            _dismissListener = context as IDialogInterfaceOnDismissListener;
            _actionListener = context as IOnNotificationActionListener;
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _dismissListener = null;
            _actionListener = null;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Each observer registered here has a matching RemoveObservers call in OnStop, so
            // updates reach the views only while the fragment is started. The page-enter log is
            // likewise paired with LeftPage.
            _viewModel.Notifications.Observe(this, OnNotificationsChanged);
            _viewModel.CheckoutError.Observe(this, OnCheckoutError);
            _viewModel.ProgressPositions.Observe(this, OnProgressUpdated);
            _viewModel.AssignmentRejectionError.Observe(this, OnAssignmentRejectionError);
            _viewModel.IsRefreshing.Observe(this, OnIsRefreshingChanged);
            NavigationLogger.EnteredPage(NavigationPage.Notifications);
        }

        public override void OnStop()
        {
            base.OnStop();
            _viewModel.Notifications.RemoveObservers(this);
            _viewModel.CheckoutError.RemoveObservers(this);
            _viewModel.ProgressPositions.RemoveObservers(this);
            _viewModel.AssignmentRejectionError.RemoveObservers(this);
            _viewModel.IsRefreshing.RemoveObservers(this);
            NavigationLogger.LeftPage(NavigationPage.Notifications);
        }

        public override void OnDestroyView()
        {
            // Small screens have no dialog dismissal, so new notifications are marked read when
            // the view goes away. Dialog mode does this in OnDismiss instead.
            if (AndroidShared.Preferences.Instance.SmallScreen)
            { 
                MarkNewAsRead();
            }
            base.OnDestroyView();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            MarkNewAsRead();
            // The host is told only after the notifications are marked read.
            _dismissListener?.OnDismiss(dialog);
        }

        private void AnimateDismissedAll()
        {
            // With no rows, nothing animates and no refresh is triggered from here.
            if (_adapter.ItemCount == 0)
                return;

            if (_notificationsList.GetLayoutManager() is LinearLayoutManager linearLayoutManager)
            {
                // Only visible rows animate. Each slides right by its own width over 400 ms,
                // starting 75 ms after the previous one. For example, with rows 3 to 6 visible the
                // offsets are 0, 75, 150 and 225 ms, so the last row finishes at 625 ms.
                var firstPos = linearLayoutManager.FindFirstVisibleItemPosition();
                var lastPos = linearLayoutManager.FindLastVisibleItemPosition();
                for (var i = firstPos; i <= lastPos; i++)
                {
                    var viewHolder = _notificationsList.FindViewHolderForLayoutPosition(i);
                    var animatingView = viewHolder.ItemView;
                    var deleteAnimation = new TranslateAnimation(0, animatingView.Width, 0, 0);
                    animatingView.PostOnAnimation(new Java.Lang.Runnable(() => animatingView.Visibility = ViewStates.Invisible));
                    deleteAnimation.Duration = 400;
                    deleteAnimation.StartOffset = (i - firstPos) * 75;
                    if (i == lastPos)
                    {
                        // Only the last visible row reloads the list, so the reload happens once,
                        // after the most-delayed row finishes.
                        deleteAnimation.AnimationEnd += (sender, e) => { RefreshNotificationList(); };
                    }

                    animatingView.StartAnimation(deleteAnimation);
                }
            }
        }

        private void RefreshNotificationList()
        {
            _viewModel.RefreshNotificationsFromModel();
        }

        private void MarkNewAsRead()
        {
            _viewModel.MarkNewNotificationsAsRead();
        }

        private void OnNotificationsChanged(List<INotificationView> items)
        {
            _adapter.SetItems(items);
            RefreshEmptyViewVisibility();
        }

        private void RefreshEmptyViewVisibility()
        {
            // A null adapter compares unequal to 0 and hides the empty view.
            if (_adapter?.ItemCount == 0)
            {
                // The fade-in runs only when going from Gone to visible, so repeated empty updates
                // do not restart it. AlphaBy(1) from 0 ends fully opaque.
                if (_emptyView.Visibility == ViewStates.Gone)
                {
                    _emptyView.Alpha = 0;
                    _emptyView.Animate().AlphaBy(1);
                }
                _emptyView.Visibility = ViewStates.Visible;
            }
            else
            {
                _emptyView.Visibility = ViewStates.Gone;
            }
        }

        private void ExecutePositiveNotificationAction(IMessage message, EstimateKeyPlus estimateKeyPlus)
        {
            // A URL on the message takes precedence: it is launched and no project action runs,
            // even if the key is null.
            var actionUrl = message?.GetUrl();
            if (!string.IsNullOrEmpty(actionUrl))
            {
                LaunchUrlIntent(actionUrl);
                return;
            }

            if (message == null || estimateKeyPlus == null)
                return;

            var helper = new ProjectDownloadHelper(new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State));
            // States not listed here do nothing. With no internet the checkout is still requested
            // from the view model, and the warning is shown afterwards.
            switch (helper.CheckProjectDownloadReadyState(estimateKeyPlus))
            {
                case ProjectDownloadyReadyState.ProjectAlreadyDownloaded:
                    OpenProject(estimateKeyPlus);
                    break;
                case ProjectDownloadyReadyState.ExceedsProjectCount:
                    ShowLocalLimitExceededMessage(estimateKeyPlus.ProfileCode);
                    break;
                case ProjectDownloadyReadyState.NoInternet:
                    _viewModel.CheckoutProject(estimateKeyPlus);
                    ShowNoInternetMessage();
                    break;
                case ProjectDownloadyReadyState.ReadyToDownload:
                    _viewModel.CheckoutProject(estimateKeyPlus);
                    break;
            }
        }

        private void ExecuteNegativeNotificationAction(IMessage message, EstimateKeyPlus estimateKeyPlus)
        {
            // Only assignment messages have a negative action, which asks for a rejection reason
            // before rejecting.
            if (message == null || estimateKeyPlus == null)
                return;

            if (message?.GetSmartObjectType() == Core.Sys.SmartObjectTypeEnum.Assignment)
            {
                var rejectDlg = RejectProjectReasonDialog.Create(estimateKeyPlus.ProjectName, estimateKeyPlus);
                // The handler is removed again in HandleDeleteAssignmentConfirmed after any
                // button, so a dialog never keeps a reference to this fragment.
                rejectDlg.OnXactDialogButton += HandleDeleteAssignmentConfirmed;
                rejectDlg.Show(FragmentManager, RejectionReasonFragmentTag);
            }
        }

        private void OnAssignmentRejectionError(string message)
        {
            UiDisplayUtil.MakeCenteredToast(Context, message, ToastLength.Long).Show();
        }

        private void ShowNoInternetMessage()
        {
            // The message is registered with DialogGate, and the warning dialog is shown only when
            // the gate reports it may be displayed.
            DialogGate.Instance.RegisterDialogMessage(Res.RS.ERROR_NO_NETWORK);
            if (DialogGate.Instance.OKToDisplay(Res.RS.ERROR_NO_NETWORK))
            {
                var dlg = XactMessageDialogFragment.CreateDismissing(Res.RS.WARNING, Res.RS.ERROR_NO_NETWORK, Res.RS.OK);
                dlg.Show(FragmentManager, NoConnectionMessageDlgTag);
            }
        }

        private void ShowLocalLimitExceededMessage(string profileCode)
        {
            var message = ProjectLimitUtil.GetExceededProjectCountMessage(profileCode);
            // Posts the toast to the UI thread, so this method can be called from any thread.
            Activity.RunOnUiThread(() => UiDisplayUtil.MakeCenteredToast(Context, message, ToastLength.Long).Show());
        }

        private void HandleDeleteAssignmentConfirmed(XactDialogFragment sender, int eventId)
        {
            // Only the positive button rejects. The reason is null unless the sender is a
            // TextInputDialog. The estimate key is read back from the dialog's arguments under the
            // fixed key string.
            if (eventId == DialogEventPositiveButton)
            {
                var txt = (sender as TextInputDialog)?.TextValue;
                var estKey = EstimateKeyUtil.GetEstimateKey(sender.Arguments, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
                _viewModel.RejectAssignment(estKey, txt);
            }

            // Every button closes the dialog and unsubscribes this handler.
            sender.Dismiss();
            sender.OnXactDialogButton -= HandleDeleteAssignmentConfirmed;
        }

        private void LaunchUrlIntent(string url)
        {
            // Does nothing when the URL is empty or the fragment is detached.
            if (string.IsNullOrEmpty(url) || Activity == null) return;

            var intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(url));
            var resolvedActivities = Activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.Activities);
            // The activity is started only when some app resolves the intent, because
            // StartActivity throws ActivityNotFoundException otherwise.
            if (resolvedActivities?.Count() > 0)
            {
                StartActivity(intent);
            }
        }

        private void OpenProject(EstimateKeyPlus estKey)
        {
            _actionListener?.OnProjectMessageAction(estKey);
        }

        private void OnCheckoutError(ProjectException projException)
        {
            // An authentication failure clears the logged-in flag and opens the login wizard.
            // Otherwise a generic download error naming the project is shown when the exception
            // has no message, and the exception's own message when it does.
            var isLoginRequiredError = projException.InnerException is NetworkTaskException networkTaskException && networkTaskException.Error == NetworkTaskException.ErrorType.AuthenticationRequired;
            if (isLoginRequiredError)
            {
                AndroidShared.Preferences.Instance.IsLoggedIn = false;
                UiDisplayUtil.MakeCenteredToast(Activity, Res.RS.LOGIN_REQUIRED, ToastLength.Short).Show();
                StartActivity(new Intent(Activity, typeof(LoginWizardActivity)));
            }
            else if (string.IsNullOrEmpty(projException?.Message))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, Res.RS.ERROR_SCOPE_DOWNLOAD(projException?.ProjectName), ToastLength.Short).Show();
            }
            else
            {
                UiDisplayUtil.MakeCenteredToast(Activity, projException?.Message, ToastLength.Short).Show();
            }
        }

        private void OnProgressUpdated(List<NotificationProgressPosition> progressPositions)
        {
            // The progress value is passed as the change payload, so RecyclerView can rebind just
            // the affected row with that payload instead of a full rebind.
            progressPositions?.ForEach(progressPosition =>
            {
                _adapter.NotifyItemChanged(progressPosition.Position, progressPosition.Progress);
            });
        }

        private void OnIsRefreshingChanged(bool isRefreshing)
        {
            _swipeRefreshLayout.Refreshing = isRefreshing;
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Toolbar item clicks share the same handling as options menu items.
            return OnOptionsItemSelected(item);
        }

        public void OnNotificationDismissed(string notificationId)
        {
            // Called by the swipe callback once a row has been swiped away.
            _viewModel.MarkNotificationAsDismissed(notificationId);
        }

        public void OnPositiveActionClicked(string notificationId, int position)
        {
            // The notification is marked read before the action runs, whether or not the action
            // succeeds. The tuple holds the message and its estimate key, and either may be null.
            _viewModel.MarkNotificationAsRead(notificationId);
            var messageAndKey = _viewModel.GetMessageAndKeyFromNotification(notificationId);
            ExecutePositiveNotificationAction(messageAndKey.Item1, messageAndKey.Item2);
        }

        public void OnNegativeActionClicked(string notificationId, int position)
        {
            // Same lookup as the positive action. The negative path then requires both the message
            // and the key.
            _viewModel.MarkNotificationAsRead(notificationId);
            var messageAndKey = _viewModel.GetMessageAndKeyFromNotification(notificationId);
            ExecuteNegativeNotificationAction(messageAndKey.Item1, messageAndKey.Item2);
        }

        public void OnRefresh()
        {
            // With a network, the spinner is left running and later stopped by the IsRefreshing
            // observer. Without one, the spinner started by the pull is stopped immediately and a
            // toast explains why.
            if (NetworkConnectionState.Instance.IsNetworkAvailable)
            {
                _viewModel.RefreshNotificationsFromServer();
                return;
            }

            _swipeRefreshLayout.Refreshing = false;
            UiDisplayUtil.MakeBottomToast(Context, Res.RS.ERROR_NO_NETWORK, ToastLength.Long).Show();
        }
    }
}
