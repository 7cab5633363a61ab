/*
 * Shows one project's customer, address, claim details, notes and a map in a dialog fragment,
 * placed beside an anchor view unless Preferences marks the screen as small. The item comes from
 * the fragment arguments in OnCreate. Whenever the view model sends metadata, notes or
 * coordinates, the item is updated and written back into the arguments, so a recreated fragment
 * starts from the latest values. View model observers and the local broadcast receiver are
 * attached in OnStart and removed in OnStop. Tapping the phone number asks a permission granter,
 * and the result returns as a local broadcast handled in OnReceive.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Shared.Util;
using System;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Maps;
using EldeRex.ProjectLists.ViewModels;
using Ixrerio.Interface.ITables;
using static Shared.Res.RS;

namespace EldeRex.ProjectLists
{
    /// <summary>
    /// Acts as its own click, global layout and broadcast listener, so one instance handles view
    /// taps, layout passes and permission results.
    /// </summary>
    public class ProjectInfoDialog : Android.Support.V4.App.DialogFragment, ViewTreeObserver.IOnGlobalLayoutListener, VelroFenBroadcastReceiverListener, View.IOnClickListener
    {
        public const string FragmentTag = "ProjectInfoDialogFragment";
        /// <summary>
        /// Keys for the argument bundle built in NewInstance; the item entry is rewritten each time
        /// the view model changes the item.
        /// </summary>
        const string BundleProjectItem = FragmentTag + ".ProjectItem", BundleItemPostion = FragmentTag + ".ItemPosition", BundleCloudProject = FragmentTag + ".IsCloudProject";
        /// <summary>
        /// Sent with the CALL_PHONE request and checked in HandlePhonePermission, so results
        /// carrying any other request code are ignored.
        /// </summary>
        const int PermissionRequestCode = 200;
        /// <summary>
        /// Action the receiver is registered for in OnStart; the results are read from the
        /// parcelable extra under PermissionResultExtra.
        /// </summary>
        const string PermissionResultAction = "PermissionResultAction";
        const string PermissionResultExtra = "PermissionResult";
        /// <summary>
        /// Lets AddMapFragment find a map child fragment that already exists, so repeated
        /// SetUpMapFragment calls reuse it.
        /// </summary>
        const string MapFragmentTag = "EldeRex_maps_map_with_street_view_fragment";

        XactPermissionGranter _permissionGranter;
        XactBroadcastReceiver _receiver;
        TextView _moreNotes;
        View _moreNotesProgress;
        MapWithStreetViewFragment _mapFragment;
        ProjectInfoViewModel _viewModel;
        /// <summary>
        /// Set only on the instance from NewInstance and never stored in the arguments, so every
        /// use goes through a null-conditional call.
        /// </summary>
        IProjectInfoListener ProjectDisplayListener { get; set; }
        /// <summary>
        /// Read from the arguments on each access rather than cached.
        /// </summary>
        int Position => Arguments.GetInt(BundleItemPostion);
        ProjectInfoDisplayItem Item { get; set; }
        View ContentView { get; set; }
        /// <summary>
        /// Stays null until OnGlobalLayout gets it from the listener; if it is still null when
        /// OnCreateDialog runs, AlignPopoverWithTarget returns without moving the window.
        /// </summary>
        View AnchorView { get; set; }

        /// <summary>
        /// Item, position and cloud flag go into the arguments so they survive recreation; the
        /// listener is only assigned to this instance.
        /// </summary>
        public static ProjectInfoDialog NewInstance(ProjectInfoDisplayItem item, int itemPosition, IProjectInfoListener projectDisplayListener, bool isCloudProject)
        {
            Bundle bundle = new Bundle();
            bundle.PutParcelable(BundleProjectItem, item);
            bundle.PutInt(BundleItemPostion, itemPosition);
            bundle.PutBoolean(BundleCloudProject, isCloudProject);

            return new ProjectInfoDialog()
            {
                Arguments = bundle,
                ProjectDisplayListener = projectDisplayListener
            };
        }

        /// <summary>
        /// Needs Item, which OnCreate has already read. The layout listener is added because
        /// GetBestX and GetBestY use ContentView's measured size, which exists only after layout.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ContentView = inflater.Inflate(Resource.Layout.project_info_dialog, container, false);
            SetCustomerViewData(ContentView);
            ShowItemMetadata();
            // showMore is true only here, so the More link appears with the initial notes and not
            // after the full notes load.
            SetNotesData(ContentView, Item.Notes, true);

            ContentView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            SetUpMapFragment();

            return ContentView;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);

            // The arguments hold the item as last updated by the observers, so a recreated
            // fragment gets those values here.
            Item = Arguments.GetParcelable(BundleProjectItem) as ProjectInfoDisplayItem;
        }
        public override void OnStart()
        {
            base.OnStart();

            // Observers are bound to this fragment in OnStart and removed in OnStop, so updates
            // only arrive while the dialog is started.
            _viewModel = this.GetViewModel<ProjectInfoViewModel>();
            _viewModel.ProjectMetadata.Observe(this, ProjectMetadataChanged);
            _viewModel.Notes.Observe(this, ProjectNotesChanged);
            _viewModel.LatLng.Observe(this, ProjectLatLngChanged);
            _viewModel.Error.Observe(this, ShowError);
            _viewModel.ShowProgress.Observe(this, ProgressChanged);

            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter(PermissionResultAction));

            // Metadata is fetched only for cloud projects when Constants.IsJalterelOne() is true;
            // otherwise the fields passed in stay as they are.
            if (Arguments.GetBoolean(BundleCloudProject) && Constants.IsJalterelOne())
            {
                _viewModel.GetProjectMetadata(Item.EstKey);
            }
        }
        /// <summary>
        /// Mirrors OnStart, removing every observer and the receiver it added.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            _viewModel.ProjectMetadata.RemoveObservers(this);
            _viewModel.Notes.RemoveObservers(this);
            _viewModel.LatLng.RemoveObservers(this);
            _viewModel.Error.RemoveObservers(this);
            _viewModel.ShowProgress.RemoveObservers(this);

            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The granter exists only while attached to a context that implements IPermissionHost;
            // otherwise it stays null and tapping the phone number requests nothing.
            RegisterPermissions(context);
        }
        public override void OnDetach()
        {
            base.OnDetach();
            _permissionGranter = null;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            // Tapping outside closes the dialog, and a dim amount of 0 leaves the screen behind it
            // undimmed.
            dialog.SetCanceledOnTouchOutside(true);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetDimAmount(0);

            // With the window origin at the top-left, the X and Y set by AlignPopoverWithTarget
            // are offsets from that corner.
            if (!Preferences.Instance.SmallScreen)
            {
                dialog.Window.SetGravity(GravityFlags.Left | GravityFlags.Top);
                AlignPopoverWithTarget(AnchorView, dialog);
            }

            return dialog;
        }
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Reports which list position closed, using the position stored in the arguments.
            ProjectDisplayListener?.DismissProjectInfo(Position);
        }
        /// <summary>
        /// Only asks for the permission; the call itself is placed in HandlePhonePermission once a
        /// granted result arrives by broadcast.
        /// </summary>
        void LaunchPhoneCallWithPermission()
        {
            if (!string.IsNullOrEmpty(Item.Phone) && IntentUtils.HasTelephonyFeature(Context))
            {
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.CallPhone, PermissionRequestCode);
            }
        }
        void LaunchEmailIntent()
        {
            if (!string.IsNullOrEmpty(Item?.Email))
            {
                IntentUtils.SendEmail(Context, Item.Email);
            }
        }
        void LaunchMapIntent()
        {
            if (!string.IsNullOrEmpty(Item?.Address))
            {
                IntentUtils.ShowMap(Context, Item.Address);
            }
        }
        /// <summary>
        /// The address is compared before it is overwritten, so coordinates are requested again
        /// only when it changed. Only these five fields are copied; name, phone, email and notes
        /// keep their values.
        /// </summary>
        void ProjectMetadataChanged(ProjectMetadata metadata)
        {
            var addressChanged = Item.Address != metadata.Address;

            Item.Address = metadata.Address;
            Item.ClaimNumber = metadata.ClaimNumber;
            Item.GrandTotal = metadata.GrandTotal;
            Item.JobType = metadata.JobType;
            Item.TypeOfLoss = metadata.TypeOfLoss;

            // Keeps the arguments in step with Item so recreation shows the updated values.
            Arguments.PutParcelable(BundleProjectItem, Item);

            ShowItemMetadata();

            if (addressChanged)
            {
                _viewModel.GetLatLng(Item.Address, Item.EstKey);
            }
        }
        /// <summary>
        /// Receives the full notes asked for in LoadFullNotes; passing false keeps the More link
        /// hidden.
        /// </summary>
        void ProjectNotesChanged(string notes)
        {
            Item.Notes = notes;

            Arguments.PutParcelable(BundleProjectItem, Item);

            SetNotesData(ContentView, notes, false);
        }
        void ProjectLatLngChanged(LatLng latLng)
        {
            // A null result leaves the stored coordinates and the map unchanged.
            if (latLng == null)
                return;

            Item.Latitude = latLng.Latitude;
            Item.Longitude = latLng.Longitude;

            Arguments.PutParcelable(BundleProjectItem, Item);

            // With coordinates now stored, SetUpMapFragment passes them to the map unless both are
            // 0.
            SetUpMapFragment();
        }
        void ShowError(string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, error, ToastLength.Long).Show();
            }
        }
        void ProgressChanged(bool visible)
        {
            // Driven by the view model's ShowProgress, shown while full notes load.
            _moreNotesProgress.SetVisibleOrGone(visible);
        }

        /// <summary>
        /// The address row uses the separate-view variant with a click handler so tapping it opens
        /// a map; each of the other four rows is hidden when its value is empty.
        /// </summary>
        void ShowItemMetadata()
        {
            SetViewData(ContentView, Resource.Id.project_info_location_title, Resource.Id.project_info_location_value, ADDRESS, Item.Address, Resource.Id.project_info_location_top_separator, true);

            SetViewData(ContentView, Resource.Id.project_info_type_of_loss_layout, TYPE_OF_LOSS, Item.TypeOfLoss);
            SetViewData(ContentView, Resource.Id.project_info_job_type_layout, JOB_TYPE, Item.JobType);
            SetViewData(ContentView, Resource.Id.project_info_claim_number_layout, CLAIM_NUMBER, Item.ClaimNumber);
            SetViewData(ContentView, Resource.Id.project_info_grand_total_layout, GTA_GRAND_TOTAL, Item.GrandTotal);
        }
        void SetCustomerViewData(View view)
        {
            var name = view.FindViewById<TextView>(Resource.Id.project_info_customer_name);
            var email = view.FindViewById<TextView>(Resource.Id.project_info_customer_email_value);
            var phone = view.FindViewById<TextView>(Resource.Id.project_info_customer_phone_value);

            // Falls back to the project name from EstKey when there is no insured name.
            name.Text = string.IsNullOrEmpty(Item.InsuredName) ?
                                    Item.EstKey.ProjectName :
                                    Item.InsuredName;

            email.Visibility = string.IsNullOrEmpty(Item.Email) ? ViewStates.Gone : ViewStates.Visible;
            email.Text = Item.Email;
            // Listeners are set even on hidden views; OnClick tells the views apart by id.
            email.SetOnClickListener(this);

            phone.Visibility = string.IsNullOrEmpty(Item.Phone) ? ViewStates.Gone : ViewStates.Visible;
            phone.Text = Item.Phone;
            phone.SetOnClickListener(this);
        }
        /// <summary>
        /// Each row layout contains title and value views with the same ids, so they are looked up
        /// inside the given row rather than in the whole view.
        /// </summary>
        void SetViewData(View view, int layoutId, string title, string data)
        {
            var layout = view.FindViewById<RelativeLayout>(layoutId);
            var titleView = layout.FindViewById<TextView>(Resource.Id.project_info_title);
            var dataView = layout.FindViewById<TextView>(Resource.Id.project_info_value);

            layout.SetVisibleOrGone(!string.IsNullOrEmpty(data));
            titleView.Text = title;
            dataView.Text = data;
        }
        /// <summary>
        /// Separator, title and value are shown or hidden together, so an empty value leaves no
        /// gap; the click listener is added only when the value is shown and addClickHandler is
        /// true.
        /// </summary>
        void SetViewData(View view, int titleId, int dataId, string title, string data, int separatorId, bool addClickHandler = false)
        {
            var separator = view.FindViewById(separatorId);
            var titleView = view.FindViewById<TextView>(titleId);
            var dataView = view.FindViewById<TextView>(dataId);

            bool show = !string.IsNullOrEmpty(data);

            separator.SetVisibleOrGone(show);
            titleView.SetVisibleOrGone(show);
            dataView.SetVisibleOrGone(show);

            titleView.Text = title;
            dataView.Text = data;

            if (show && addClickHandler)
            {
                dataView.SetOnClickListener(this);
            }
        }
        void SetNotesData(View view, string data, bool showMore)
        {
            // Notes use no click handler; expanding them goes through the separate More link.
            SetViewData(view, Resource.Id.project_info_notes_title, Resource.Id.project_info_notes_value, NOTES, data, Resource.Id.project_info_notes_top_separator);

            // Looks up from ContentView, not the view parameter, and refreshes both fields on each
            // call.
            _moreNotes = ContentView.FindViewById<TextView>(Resource.Id.project_info_more_notes);
            _moreNotesProgress = ContentView.FindViewById(Resource.Id.project_info_more_notes_progress);
            _moreNotes.SetVisibleOrGone(!string.IsNullOrEmpty(data) && showMore);
            _moreNotes.Text = MORE.ToUpper();
            _moreNotes.SetOnClickListener(this);
        }
        /// <summary>
        /// Hides the link at once so it can't be tapped again; progress and the loaded notes come
        /// back through the ShowProgress and Notes observers.
        /// </summary>
        void LoadFullNotes()
        {
            _moreNotes.Visibility = ViewStates.Gone;
            _viewModel.GetProjectNotes(Item.EstKey);
        }
        void AlignPopoverWithTarget(View anchor, Dialog dialog)
        {
            if (anchor == null || dialog == null || Preferences.Instance.SmallScreen)
                return;

            // Frame coordinates for the anchor view
            var anchorLocation = GetFrameForView(anchor);

            // Copies the current window attributes so only X and Y change.
            var params1 = new WindowManagerLayoutParams();
            params1.CopyFrom(dialog.Window.Attributes);
            params1.Y = GetBestY(anchorLocation, ContentView);
            params1.X = GetBestX(anchorLocation, ContentView);
            dialog.Window.Attributes = params1;
        }
        /// <summary>
        /// Starts with the dialog top at the anchor's top and moves it up by one twentieth of the
        /// space below the anchor until the content fits or that space is down to one step.
        /// Example: screen 2000, anchor top 1200, content 1000 gives space 800 and step 40; after 5
        /// steps the top is 1000 and 1000 + 1000 no longer exceeds 2000. Returns 0 when either
        /// argument is null.
        /// </summary>
        int GetBestY(Rect anchorLocation, View contentView)
        {
            if (anchorLocation != null && contentView != null)
            {
                var anchorTop = anchorLocation.Top;
                var screenHeight = UiDisplayUtil.GetScreenHeight();
                var height = screenHeight - anchorTop;
                // Math.Max keeps the step at 1 or more, so each loop pass lowers height.
                var step = Math.Max(1, height / 20);

                // try to show below the anchor, if not move it up until it fits
                while (contentView.MeasuredHeight + anchorTop > screenHeight && height > step)
                {
                    anchorTop -= step;
                    height -= step;
                }
                return anchorTop;
            }

            return 0;
        }
        /// <summary>
        /// Puts the dialog's right edge at the anchor's left edge; if that would start at or left
        /// of 0 it centres the dialog instead. Example: anchor left 900 and width 400 give 500;
        /// anchor left 300 gives -100, so a 1200-wide screen gives 600 - 200 = 400.
        /// </summary>
        int GetBestX(Rect anchorLocation, View contentView)
        {
            if (anchorLocation != null && contentView != null)
            {
                var locationX = anchorLocation.Left - contentView.MeasuredWidth;
                if (locationX <= 0)
                {
                    return UiDisplayUtil.GetScreenWidth() / 2 - contentView.MeasuredWidth / 2;
                }

                return locationX;
            }

            return 0;
        }
        /// <summary>
        /// Returns the view's window rect shifted up by the top of the android.R.id.content view,
        /// making it relative to the content area.
        /// </summary>
        Rect GetFrameForView(View v)
        {
            int[] location = new int[2];
            v.GetLocationInWindow(location);

            Rect rect = new Rect(location[0], location[1], location[0] + v.Width, location[1] + v.Height);

            // Reuses the same array for the content view's position once the rect has been built
            // from the first values.
            v.RootView.FindViewById(Android.Resource.Id.Content).GetLocationInWindow(location);
            int screenTop = location[1];

            rect.Offset(0, 0 - screenTop);

            return rect;
        }
        void RegisterPermissions(Context context)
        {
            if (context is IPermissionHost host)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(host);
            }
        }
        /// <summary>
        /// Called from OnCreateView and again after coordinates arrive. The map area is hidden when
        /// there is no address, no network, or the SDK level is above Q.
        /// </summary>
        void SetUpMapFragment()
        {
            var isOnline = NetworkConnectionState.Instance.IsNetworkConnectivityAvailable;
            if (string.IsNullOrEmpty(Item.Address) || !isOnline || Build.VERSION.SdkInt > BuildVersionCodes.Q)
            {
                ContentView.FindViewById(Resource.Id.google_maps_fragment_layout).Visibility = ViewStates.Gone;
                return;
            }

            ContentView.FindViewById(Resource.Id.google_maps_fragment_layout).Visibility = ViewStates.Visible;

            AddMapFragment();

            // 0,0 counts as no coordinates yet. The request is posted rather than made inline
            // because _viewModel is assigned in OnStart, which runs after OnCreateView;
            // ProjectLatLngChanged calls back here when the result arrives.
            if (Item.Latitude.Equals(0) && Item.Longitude.Equals(0))
            {
                ContentView.Post(() => _viewModel.GetLatLng(Item.Address, Item.EstKey));
                return;
            }

            _mapFragment?.SetLocation(new LatLng(Item.Latitude, Item.Longitude));
        }
        void AddMapFragment()
        {
            // Looks for an existing child fragment by tag so a second map fragment is not added.
            _mapFragment = ChildFragmentManager.FindFragmentByTag(MapFragmentTag) as MapWithStreetViewFragment;

            if (_mapFragment == null)
            {
                _mapFragment = new MapWithStreetViewFragment();
                ChildFragmentManager.BeginTransaction()
                                    .Add(Resource.Id.google_maps_fragment_layout, _mapFragment, MapFragmentTag)
                                    .Commit();
            }
        }

        /// <summary>
        /// Dispatches by view id; views with any other id are ignored.
        /// </summary>
        public void OnClick(View v)
        {
            switch(v.Id)
            {
                case Resource.Id.project_info_customer_email_value:
                    LaunchEmailIntent();
                    break;
                case Resource.Id.project_info_customer_phone_value:
                    LaunchPhoneCallWithPermission();
                    break;
                case Resource.Id.project_info_more_notes:
                    LoadFullNotes();
                    break;
                case Resource.Id.project_info_location_value:
                    LaunchMapIntent();
                    break;
            }
        }
        /// <summary>
        /// Runs on every layout pass of ContentView but only acts while AnchorView is null; if the
        /// listener returns null, the lookup repeats on later passes.
        /// </summary>
        public void OnGlobalLayout()
        {
            if(AnchorView == null)
            {
                AnchorView = ProjectDisplayListener?.BindAnchorView(Position);
                AlignPopoverWithTarget(AnchorView, Dialog);
            }
        }
        /// <summary>
        /// Receives the local broadcast registered in OnStart; other actions are ignored.
        /// </summary>
        public void OnReceive(Context context, Intent intent)
        {
            // we only handle the phone permission
            if (intent.Action == PermissionResultAction)
            {
                var permissionResult = (XactPermissionResults)intent.GetParcelableExtra(PermissionResultExtra);
                HandlePhonePermission(permissionResult);
            }
        }
        void HandlePhonePermission(XactPermissionResults permissionResults)
        {
            // Places the call only for this request code, only if CALL_PHONE was granted, and only
            // if a phone number is still present.
            if (permissionResults.RequestCode == PermissionRequestCode)
            {
                foreach (var result in permissionResults)
                {
                    if (result.Permission == Android.Manifest.Permission.CallPhone)
                    {
                        if (result.IsPermissionGranted && !string.IsNullOrEmpty(Item.Phone))
                        {
                            IntentUtils.PhoneCall(Context, Item.Phone);
                        }
                    }
                }
            }
        }
        void SetLocationForMap(LatLng latLng)
        {
            if (latLng != null)
            {
                _mapFragment?.SetLocation(latLng);

                Item.Latitude = latLng.Latitude;
                Item.Longitude = latLng.Longitude;

                Arguments.PutString(BundleProjectItem, Newtonsoft.Json.JsonConvert.SerializeObject(Item));
            }
            else
            {
                ContentView.FindViewById(Resource.Id.google_maps_fragment_layout).Visibility = ViewStates.Gone;
            }
        }
    }
}
