/*
 * Abstract base for an album's media grid. NewInstance picks the video or photo subclass, and
 * subclasses supply the floating menu, the bottom tools, messages, navigation page and broadcast
 * handling. Thumbnails come from the activity's AlbumsViewModel live data and fill a PhotoAdapter.
 * Long press or the menu starts selection mode, and each selection change updates the action bar
 * title, the bottom edit toolbar and the host's details drawer. A selection change also tells the
 * view model which media details to observe. The broadcast receiver is registered only between
 * OnStart and OnStop, and the selected ids are saved so selection mode comes back after
 * recreation.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.SlidingBottomSheet;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EldeRex.Photos.MediaList
{
    public abstract class MediaListFragment : Fragment, PhotoAdapter.IPhotoClickListener, IMediaEditToolbarListener, VelroFenBroadcastReceiverListener, View.IOnClickListener, ISelectionStateHandlerProvider 
    {
        public const string Name = "MediaListFragment";
        public const string FragmentTag = Name;
        public const string AlbumIdKey = Name + ".AlbumId";
        public const string TitleKey = Name + ".Title";
        public const string SelectedMediaKey = Name + ".SelectedMedia";

        const string DeleteConfirmationDialogTag = Name + ".DeleteConfirmationDialogTag";

        /// <summary>
        /// Read from the arguments in OnCreate and shared with subclasses.
        /// </summary>
        protected string _albumId;
        protected string _title;

        protected PhotoAdapter _adapter;
        protected IPermissionGranter _permissionGranter;
        protected AlbumsViewModel _albumsViewModel;

        /// <summary>
        /// The host activity when it implements IDetailsDrawerHandler, otherwise null, which is why
        /// every use is null-conditional.
        /// </summary>
        private IDetailsDrawerHandler _detailsDrawerHandler;

        private XactBroadcastReceiver _receiver;
        private TextView _emptyView;
        private XactFloatingActionMenu _fam;
        private RecyclerView _recyclerView;
        private MediaEditToolbar _bottomToolbar;
        private CoordinatorLayout _snackbarLayout;

        public static MediaListFragment NewInstance(string albumId, string title)
        {
            MediaListFragment fragment;
            // An album id of "-2" gives a VideoListFragment, and every other id, null included,
            // gives a PhotoListFragment.
            if (albumId == "-2")
            {
                fragment = new VideoListFragment();
            }
            else
            {
                fragment = new PhotoListFragment();
            }

            // The values go in a Bundle, so they survive recreation and are read back in OnCreate.
            fragment.Arguments = new Bundle();
            fragment.Arguments.PutString(AlbumIdKey, albumId);
            fragment.Arguments.PutString(TitleKey, title);

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _albumId = Arguments.GetString(AlbumIdKey);
            _title = Arguments.GetString(TitleKey);
            HasOptionsMenu = true;

            if (savedInstanceState != null)
            {
                // After recreation the fragment manager restores the delete dialog, but not the
                // callback on it, so the callback is set again here.
                HookUpDialogEventListeners();
            }

            _albumsViewModel = this.Activity.GetViewModel<AlbumsViewModel>();
            // Observed with this fragment as lifecycle owner. Each update goes to OnMediaChanged.
            _albumsViewModel.GetThumbnailsLiveData(_albumId).Observe(this, OnMediaChanged);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // A permission granter is created only when the host implements IPermissionHost, so it
            // stays null otherwise.
            if (context is IPermissionHost permissionHost)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }

            _detailsDrawerHandler = context as IDetailsDrawerHandler;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.fragment_media_list, container, false);

            // The resource value is used as the grid column count, both here and for the
            // GridLayoutManager below. Items are square cells of screen width divided by columns,
            // e.g. 1080 / 3 = 360.
            int orientation = Resources.GetInteger(Resource.Integer.media_grid_orientation);
            int itemHeight = UiDisplayUtil.GetScreenWidth() / orientation;

            _adapter = new PhotoAdapter(this, itemHeight);

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);

            _emptyView = rootView.FindViewById<TextView>(Resource.Id.empty_grid_message);
            _emptyView.Text = GetEmptyMediaListMessage();

            _fam = rootView.FindViewById<XactFloatingActionMenu>(Resource.Id.fam);
            SetupFloatingActionMenu(_fam);

            _snackbarLayout = rootView.FindViewById<CoordinatorLayout>(Resource.Id.snackbar_layout);

            _recyclerView = rootView.FindViewById<RecyclerView>(Resource.Id.media_list_recycler_view);
            _recyclerView.HasFixedSize = true;
            _recyclerView.SetLayoutManager(new GridLayoutManager(Context, Resources.GetInteger(Resource.Integer.media_grid_orientation)));
            _recyclerView.SetItemAnimator(new PhotoSelectionItemAnimator());
            _recyclerView.SetAdapter(_adapter);

            _bottomToolbar = rootView.FindViewById<MediaEditToolbar>(Resource.Id.media_toolbar);
            _bottomToolbar.SetListener(this);
            SetupBottomToolbar(_bottomToolbar);

            // A saved id array means the fragment was in selection mode. Null, as
            // OnSaveInstanceState writes outside selection mode, brings back the normal grid.
            string[] selections = savedInstanceState != null ? savedInstanceState.GetStringArray(SelectedMediaKey) : null;

            if (selections != null)
            {
                // Enters selection mode before setting the ids, then updates the tools and shows
                // the toolbar, which also opens the details drawer.
                EnterSelectionMode();
                _adapter.SelectedPhotoIds = selections;
                UpdateToolbarToolsEnabledSates(_bottomToolbar, selections.Length);
                ShowMediaToolbar();
            }
            else
            {
                HideMediaToolbar();
            }

            return rootView;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Logged as entered here and as left in OnStop, so the log pairs with visibility.
            NavigationLogger.EnteredPage(GetNavigationPage());

            IntentFilter filter = new IntentFilter();
            filter.AddAction("PermissionResultAction");
            // Registered in OnStart and unregistered in OnStop, so subclass OnReceive only runs
            // while the fragment is started.
            LocalBroadcastManager.GetInstance(Context).RegisterReceiver(_receiver, filter);
        }

        public override void OnStop()
        {
            base.OnStop();

            NavigationLogger.LeftPage(GetNavigationPage());
            LocalBroadcastManager.GetInstance(Context).UnregisterReceiver(_receiver);
            // Resets the floating action menu whenever the fragment stops.
            _fam.Reset();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Writes null when not in selection mode. It also saves the drawer's pending edits to
            // the selected indexes.
            outState.PutStringArray(SelectedMediaKey, _adapter.InSelectionMode ? _adapter.SelectedPhotoIds : null);
            _detailsDrawerHandler?.SaveMediaDetails(_adapter.SelectedIndexes);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            Toolbar toolbar = (Activity).FindViewById<Toolbar>(Resource.Id.MediaToolbar);
            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;

            toolbar.SetTitleTextAppearance(Context, Resource.Style.TextApperance_ActionBar_Title);
            // The menu is cleared first because this runs again after every InvalidateOptionsMenu
            // call.
            menu.Clear();

            // Selection mode shows no menu items and a tinted close icon as home. Otherwise the
            // select items are inflated and the album title, background and back icon are put
            // back.
            if (_adapter.InSelectionMode)
            {
                //Change action bar color when in selection mode
                toolbar.SetTitleTextColor(ContextCompat.GetColor(Context, Resource.Color.tint_color));
                actionBar.SetBackgroundDrawable(new ColorDrawable(new Color(ContextCompat.GetColor(Context, Resource.Color.action_bar_selection))));
                Drawable backDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_close_24dp);
                backDrawable.SetTint(ContextCompat.GetColor(Context, Resource.Color.tint_color));
                actionBar.SetHomeAsUpIndicator(backDrawable);
                actionBar.SetHomeButtonEnabled(true);
                actionBar.SetDisplayHomeAsUpEnabled(true);
            }
            else
            {
                //Inflate menu with select/select all buttons
                inflater.Inflate(Resource.Menu.media_list_menu, menu);
                var selectItem = menu.FindItem(Resource.Id.select);
                var selectAllItem = menu.FindItem(Resource.Id.select_all);
                selectItem.SetTitle(RS.SELECT);
                selectAllItem.SetTitle(RS.SELECT_ALL);

                // Reset Action Bar
                actionBar.Title = RS.SPACER + _title;
                actionBar.SetBackgroundDrawable(new ColorDrawable(new Color(ContextCompat.GetColor(Context, Resource.Color.action_bar))));
                Drawable homeDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_back_24dp).Mutate();
                actionBar.SetHomeAsUpIndicator(homeDrawable);
                actionBar.SetHomeButtonEnabled(true);
                actionBar.SetDisplayHomeAsUpEnabled(true);
            }

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.select:
                    // Enters selection mode with nothing selected yet, so the tools are set for
                    // the current count, normally 0.
                    EnterSelectionMode(true);
                    UpdateToolbarToolsEnabledSates(_bottomToolbar, _adapter.SelectedPhotoIds.Length);
                    return true;
                case Resource.Id.select_all:
                    EnterSelectionMode(true);
                    _adapter.SelectAllPhotos();
                    return true;
                // Home leaves selection mode when it is on. Otherwise it asks the host, cast to
                // MediaListActivity, to finish with Ok.
                case Android.Resource.Id.Home:
                    if (_adapter.InSelectionMode)
                    {
                        ExitSelectionMode();
                    }
                    else
                    {
                        (Activity as MediaListActivity).OnFinish();
                    }
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected void ShowSnackBarMessage(string actionTitle, Action<View> action, string message)
        {
            UiDisplayUtil.ShowSnackBar(Context, _snackbarLayout, actionTitle, action, message);
        }

        /// <summary>
        /// Hides the floating menu and redraws the options menu in selection styling. autoExit is
        /// passed on to the adapter.
        /// </summary>
        protected void EnterSelectionMode(bool autoExit = true)
        {
            _fam.Hide();
            _adapter.EnterSelectionMode(true, autoExit);
            Activity.InvalidateOptionsMenu();
        }

        protected void ExitSelectionMode()
        {
            // When the drawer shows, its edits are saved and the sheet collapsed before
            // _adapter.ExitSelectionMode runs, so the save reads the selection as it still stands.
            if (_detailsDrawerHandler?.IsDetailsDrawerVisible ?? false)
            {
                _detailsDrawerHandler?.SaveMediaDetails(_adapter.SelectedIndexes);
                _detailsDrawerHandler?.UpdateBottomSheetBehaviorState(SlidingBottomSheetBehavior.StateCollapsed);
            }

            // Hiding the toolbar also hides the details drawer.
            HideMediaToolbar();
            _adapter.ExitSelectionMode();
            _fam.Show();
            Activity.InvalidateOptionsMenu();
        }

        protected void ShowMediaToolbar()
        {
            // If the toolbar is already showing there is no animation, and only the drawer is
            // shown.
            if (_bottomToolbar.Visibility == ViewStates.Gone)
            {
                Animation showToolbarAnim = AnimationUtils.LoadAnimation(Context, Resource.Animation.translate_from_bottom);
                // The toolbar becomes visible as the slide-in starts and the drawer opens only after
                // it ends, so the drawer does not appear before the toolbar.
                showToolbarAnim.AnimationEnd += (s, e) =>
                {
                    _bottomToolbar.Visibility = ViewStates.Visible;
                    _detailsDrawerHandler?.ShowMediaDetails();
                };
                _bottomToolbar.Visibility = ViewStates.Visible;
                _bottomToolbar?.StartAnimation(showToolbarAnim);
            }
            else
            {
                _detailsDrawerHandler?.ShowMediaDetails();
            }
        }

        protected void HideMediaToolbar()
        {
            if (_bottomToolbar.Visibility == ViewStates.Visible)
            {
                Animation hideToolbarAnim = AnimationUtils.LoadAnimation(Context, Resource.Animation.translate_slide_down);
                // The toolbar is set to Gone only when the slide-down ends, but the drawer below
                // is hidden at once.
                hideToolbarAnim.AnimationEnd += (sender, e) => { _bottomToolbar.Visibility = ViewStates.Gone; };
                _bottomToolbar?.StartAnimation(hideToolbarAnim);
            }

            _detailsDrawerHandler?.HideMediaDetails();
        }

        protected void ShowEmptyDataSet(bool dataSetEmpty)
        {
            _emptyView.Visibility = dataSetEmpty ? ViewStates.Visible : ViewStates.Gone;
        }

        protected void UpdateMediaInAdapter(string[] thumbnailGuids)
        {
            _adapter.NotifyItemsChangedByThumbnailIds(thumbnailGuids);
        }

        protected void RemoveMediaFromAdapter(string[] thumbnailGuids)
        {
            _adapter.RemoveDataByThumbnialIds(thumbnailGuids);
            Activity.InvalidateOptionsMenu();
            // Shows the empty message once the last item is removed.
            ShowEmptyDataSet(_adapter.ItemCount <= 0);
        }

        protected void HandleMediaDeletion(int[] mediaIndexes)
        {
            Bundle args = new Bundle();
            // The indexes are stored in the dialog's argument bundle and read back from it in the
            // callback. Because the bundle survives recreation, HookUpDialogEventListeners can
            // attach the same callback later.
            args.PutIntArray(SelectedMediaKey, mediaIndexes);
            XactMessageDialogFragment dialog = XactMessageDialogFragment.CreateDismissing(null, RS.CONFIRM_DELETE_SELECTED_MEDIA, RS.YES, RS.CANCEL, args, null, true);
            dialog.Show(FragmentManager, DeleteConfirmationDialogTag);
            dialog.OnPositiveButton = (bundle) =>
            {
                DeleteMedia(bundle.GetIntArray(SelectedMediaKey));
            };
        }

        //On Data Changed
        private void OnMediaChanged(System.Collections.Generic.IList<IThumbnailDisplayData> media)
        {
            // Replaces all adapter data and redraws the menu, which depends on the current state.
            _adapter.SetData(media);
            Activity.InvalidateOptionsMenu();
            bool dataSetEmpty = _adapter.ItemCount <= 0;
            ShowEmptyDataSet(dataSetEmpty);

            // With no indexes selected, every data update runs ExitSelectionMode, which hides the
            // toolbar and drawer and shows the floating menu again.
            if (!_adapter.SelectedIndexes.Any())
            {
                ExitSelectionMode();
            }
        }

        private void HookUpDialogEventListeners()
        {
            // The dialog is found by the tag given in HandleMediaDeletion. If it is not showing,
            // nothing is hooked up.
            var deleteConfirmation = FragmentManager.FindFragmentByTag(DeleteConfirmationDialogTag) as XactMessageDialogFragment;
            if (deleteConfirmation != null)
            {
                deleteConfirmation.OnPositiveButton = (bundle) =>
                {
                    DeleteMedia(bundle.GetIntArray(SelectedMediaKey));
                };
            }
        }

        private void DeleteMedia(int[] mediaIndexes)
        {
            // Deletes through the view model, which updates the live data and reaches
            // OnMediaChanged.
            _albumsViewModel.DeleteMediaAtIndexes(mediaIndexes, _albumId);
            ExitSelectionMode();
        }

        //MEDIA ADAPTER
        public void OnPhotoTapped(string thumbnailId)
        {
            // A tap always opens the subclass's edit action, even in selection mode.
            OnMediaEdit(thumbnailId);
        }

        public void OnPhotoLongPress(string thumbnailId)
        {
            // Long press only starts selection mode and selects the pressed item. While already
            // selecting it does nothing.
            if (!_adapter.InSelectionMode)
            {
                EnterSelectionMode();
                _adapter.SelectPhotoById(thumbnailId);
                UpdateToolbarToolsEnabledSates(_bottomToolbar, _adapter.SelectedPhotoIds.Length);
            }
        }
        public void OnSelectionsUpdated(int[] prevSelections, int[] currentSelection, int count)
        {
            // A count of 0 leaves selection mode. Otherwise the action bar title shows the
            // subclass's count message and the toolbar and drawer are shown.
            if (count == 0)
            {
                ExitSelectionMode();
                HideMediaToolbar();
            }
            else
            {
                if (Activity is AppCompatActivity appCompatActivity)
                {
                    appCompatActivity.SupportActionBar.Title = GetNumberOfMediaSelectedMessage(count);
                }
                ShowMediaToolbar();
            }

            UpdateToolbarToolsEnabledSates(_bottomToolbar, count);

            // Drawer edits are saved to the previous selection before observation switches, so
            // they stay with the media they were made for.
            if ((_detailsDrawerHandler?.IsDetailsDrawerVisible ?? false) && prevSelections.Any())
            {
                _detailsDrawerHandler?.SaveMediaDetails(prevSelections);
            }

            // Only the difference is sent to the view model. For previous [1, 2] and current [2,
            // 3], index 1 is removed and 3 is added, and 2 is left as is.
            foreach (int prevSel in prevSelections)
            {
                if (!currentSelection.Contains(prevSel))
                {
                    _albumsViewModel.RemoveMediaDetailsFromObserved(_albumId, prevSel);
                }
            }

            foreach (int sel in currentSelection)
            {
                if (!prevSelections.Contains(sel))
                {
                    _albumsViewModel.AddMediaDetailsToObserved(_albumId, sel);
                }
            }
        }

        public ISelectionStateHandler GetSelectionStateHandler()
        {
            // The adapter serves as the selection state, which the activity reads for saving
            // details and moving media.
            return _adapter;
        }

        //Abstract Methods
        public abstract void OnReceive(Context context, Intent intent);
        public abstract void SetupFloatingActionMenu(XactFloatingActionMenu fam);
        public abstract void SetupBottomToolbar(MediaEditToolbar bottomToolbar);
        public abstract void UpdateToolbarToolsEnabledSates(MediaEditToolbar bottomToolbar, int numSelected);
        public abstract void OnClick(View view);
        public abstract void OnClickTool(int toolId);
        public abstract NavigationPage GetNavigationPage();
        public abstract void OnMediaEdit(string thumbnailId);
        public abstract string GetEmptyMediaListMessage();
        public abstract string GetNumberOfMediaSelectedMessage(int countSelected);
    }
}
