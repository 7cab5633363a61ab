/*
 * Shows a project's photo albums in a grid and starts the flows that add media to them: camera
 * capture, gallery selection and video recording, plus album creation, renaming and deletion. Each
 * media flow first needs a permission request, whose answer comes back as a local broadcast.
 * AlbumsViewModel holds the album list and performs imports and album changes. The fragment
 * observes its album and import-completed streams to refill the adapter and to dismiss the shared
 * import progress dialog. Child activities report back through OnActivityResult, keyed by request
 * code, and the adapter's edit mode survives recreation through the saved instance state.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.MediaList;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using EldeRex.Photos.Video;
using Shared.Logging;
using Shared.Res;


namespace EldeRex.Photos
{
    public class PhotosEntryFragment : BaseEditProjectFragment, AlbumAdapter.IAlbumClickListener, View.IOnClickListener, VelroFenBroadcastReceiverListener, PhotosEntryFragment.AlbumDeleteDialog.IAlbumDeleteDialogListener
    {
        /// <summary>
        /// Returned by the Tag override.
        /// </summary>
        internal const string FragmentTag = "EldeRex.insuredinfo.PhotosEntryFragment";

        private const string AlbumNameDialogTag = "AlbumNameDialog";
        private const string AlbumDeleteDialogTag = "AlbumDeleteDialog";
        private const string IsEditingKey = "IsEditing";

        /// <summary>
        /// These request codes are distinct so that OnActivityResult can route each child
        /// activity's result. The literal 46 is the video code, used both for the permission chain
        /// and for VideoRecordingActivity.
        /// </summary>
        private const int PickImagesRequestCode = 41;
        public const int AlbumRequestCode = 42;
        private const int AlbumNameRequestCode = 43;
        private const int CaptureImagesRequestCode = 44;
        /// <summary>
        /// These codes come back in the permission broadcast, so HandlePermissionBroadcast knows
        /// which button started the request.
        /// </summary>
        private const int StoragePermissionRequestCodeGallery = 100;
        private const int StoragePermissionRequestCodeCamera = 101;

        /// <summary>
        /// Photo and video imports share this one tag, so whichever completion callback fires
        /// dismisses the dialog shown under it.
        /// </summary>
        private const string ImportMediaDialogTag = "ImportVideoDialogTag";

        private RecyclerView _recyclerView;
        private AlbumAdapter _adapter;
        private XactFloatingActionMenu _fam;
        private XactBroadcastReceiver _receiver;
        /// <summary>
        /// Stays null when the host context is not an IPermissionHost, and is cleared in OnDetach.
        /// In both cases every ?. request call below is skipped and no media flow starts.
        /// </summary>
        private IPermissionGranter _permissionGranter;
        private AlbumDeleteDialog _dlgAlbumDelete;

        private AlbumsViewModel _albumsViewModel;

        public override string Title
        {
            get
            {
                return RS.LBL_PHOTOS_TITLE;
            }
        }

        public override int ContentDescriptionResId
        {
            get { return Resource.String.acc_tabPhotos; }
        }

        public override string Tag
        {
            get { return FragmentTag; }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Only a host that implements IPermissionHost gets a granter; its results come back
            // through the local broadcast handled in OnReceive.
            if (context is IPermissionHost host)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(host);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The receiver forwards to this fragment's OnReceive. It is registered only between
            // OnStart and OnStop.
            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);

            _albumsViewModel = this.GetViewModel<AlbumsViewModel>();

            // Album list changes refill the adapter, and both import-completed signals dismiss the
            // progress dialog.
            _albumsViewModel.Albums.Observe(this, OnAlbumsChanged);
            _albumsViewModel.PhotoImportCompleted.Observe(this, OnImportCompleted);
            _albumsViewModel.VideoImportCompleted.Observe(this, OnVideoImported);

            // Needed so the Edit/Done menu is inflated and prepared for this fragment.
            HasOptionsMenu = true;
            RetainInstance = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            return inflater.Inflate(Resource.Layout.insured_info_photos_features_fragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var spanCount = Resources.GetInteger(Resource.Integer.photos_album_span_count);
            // Each cell gets an equal share of the screen width minus one folder margin. E.g. 1080
            // px over 3 spans with an 8 px margin gives 360 - 8 = 352 px.
            var itemWidth = (UiDisplayUtil.GetScreenWidth() / spanCount) - Resources.GetDimensionPixelSize(Resource.Dimension.photo_folder_margin);
            var itemHeight = Resources.GetDimensionPixelSize(Resource.Dimension.album_cell_height);

            _adapter = new AlbumAdapter(itemWidth)
            {
                AlbumClickListener = this,
                IsEditing = savedInstanceState != null && savedInstanceState.GetBoolean(IsEditingKey)
            };

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.media_list);
            // The adapter's IsHeader tells the layout manager which positions are section headers,
            // so those span the full row.
            _recyclerView.SetLayoutManager(new PhotosLayoutManager(Context, spanCount, _adapter.IsHeader));
            _recyclerView.SetAdapter(_adapter);

            _fam = (XactFloatingActionMenu) view.FindViewById(Resource.Id.fabtn_photo);

            var fabCamera = (XactFloatingActionButton) _fam.FindViewById(Resource.Id.fabtn_photo_camera);
            fabCamera.SetOnClickListener(this);
            fabCamera.Text = Shared.Res.RS.CAMERA;

            var fabGallery = (XactFloatingActionButton) _fam.FindViewById(Resource.Id.fabtn_photo_gallery);
            fabGallery.SetOnClickListener(this);
            fabGallery.Text = Shared.Res.RS.IMAGE_LIBRARY;

            var fabVideo = (XactFloatingActionButton)_fam.FindViewById(Resource.Id.fabtn_photo_video);
            fabVideo.SetOnClickListener(this);
            fabVideo.Text = Shared.Res.RS.VIDEO;

            // The video button shows only when the Xm8 state reports JalterelVideo as available.
            fabVideo.Visibility = new Shared.Xm8Operations.Xm8EstimateOperations(Shared.Data.GlobalXm8StateWrapper.Xm8State).IsAvailable(AvailableEnum.JalterelVideo) ? ViewStates.Visible : ViewStates.Gone;

            var fabName = (XactFloatingActionButton) _fam.FindViewById(Resource.Id.fabtn_photo_name);
            // The name button is always hidden, so OnClick never receives its id.
            fabName.Visibility = ViewStates.Gone;

            // The banner's visibility follows the view model's IsHidingIncompatibleFormAlbums
            // flag.
            view.FindViewById(Resource.Id.iv_media_banner).SetVisibility(_albumsViewModel.IsHidingIncompatibleFormAlbums);
        }

        public override void OnStart()
        {
            base.OnStart();

            NavigationLogger.EnteredPage(NavigationPage.Photos);

            // Only permission-result broadcasts are received, matching the action check in
            // OnReceive.
            var filter = new IntentFilter();
            filter.AddAction(XactPermissionResults.PermissionResultAction);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);
        }

        public override void OnStop()
        {
            base.OnStop();

            NavigationLogger.LeftPage(NavigationPage.Photos);
            // Pairs with the registration in OnStart, so a permission result broadcast while the
            // fragment is stopped is not handled here.
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);

            // The floating action menu is reset each time the fragment stops.
            _fam.Reset();
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // Requests made after detach are skipped by the ?. calls on the granter.
            _permissionGranter = null;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case PickImagesRequestCode:
                    HandlePickImagesResult(resultCode, data);
                    break;
                // Returning from an album may have changed its contents, so the list is reloaded
                // whatever the result code.
                case AlbumRequestCode:
                    _albumsViewModel.RefreshViewModel();
                    break;
                case AlbumNameRequestCode:
                    // The list is reloaded before the returned name is applied. Without data,
                    // nothing else happens.
                    _albumsViewModel.RefreshViewModel();
                    if (data != null)
                    {
                        var albumId = data.GetStringExtra(PhotoNameActivity.AlbumIdTag);
                        var name = data.GetStringExtra(PhotoNameActivity.NameTag);
                        // Reads back the edit flag that ShowAlbumNameActivity sent under the same
                        // key; the default of false means create mode.
                        var isEditing = data.GetBooleanExtra(IsEditingKey, false);
                        HandleCustomAlbum(albumId, name, isEditing);
                    }
                    break;
                case CaptureImagesRequestCode:
                    // The gallery opens after the camera returns, whatever the result code. Any
                    // pick made there comes back under PickImagesRequestCode.
                    ShowPhotoGalleryActivity();
                    break;
                case 46:
                    // Only a successful recording with data is imported, using the file path that
                    // the recording activity returned.
                    if (resultCode == (int)Result.Ok && data != null)
                    {
                        var uri = data.GetStringExtra(VideoRecordingActivity.FilePath);
                        ImportVideo(uri);
                    }
                    break;
            }

        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.photos_fragment_menu, menu);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            var editItem = menu.FindItem(Resource.Id.menu_item_edit);
            var doneItem = menu.FindItem(Resource.Id.menu_item_done);

            var hasCustomAlbums = _albumsViewModel.HasCustomAlbums;
            // Edit and Done are shown one at a time, and neither appears when there are no custom
            // albums.
            editItem.SetVisible(hasCustomAlbums && !_adapter.IsEditing);
            doneItem.SetVisible(hasCustomAlbums && _adapter.IsEditing);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_item_edit || item.ItemId == Resource.Id.menu_item_done)
            {
                // Both items toggle edit mode. The full rebind redraws every cell in the new mode,
                // and invalidating the menu reruns OnPrepareOptionsMenu to swap Edit and Done.
                _adapter.IsEditing = !_adapter.IsEditing;
                _adapter.NotifyDataSetChanged();
                Activity.InvalidateOptionsMenu();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Read back in OnViewCreated to restore edit mode.
            outState.PutBoolean(IsEditingKey, _adapter.IsEditing);
            base.OnSaveInstanceState(outState);
        }

        public override void SaveData()
        {
        }

        protected override void LoadData()
        {
        }

        private void ImportVideo(string uri)
        {
            // The indeterminate dialog stays up until OnVideoImported finds it by tag and
            // dismisses it.
            var progressDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.IMPORTING_VIDEO_MSG);
            progressDialog.Show(FragmentManager, ImportMediaDialogTag);

            _albumsViewModel.ImportVideo(uri);
        }

        private void OnVideoImported()
        {
            var progressDialog = FragmentManager.FindFragmentByTag(ImportMediaDialogTag) as XactProgressDialogFragment;
            // A dialog that is no longer found under the tag is simply ignored.
            progressDialog?.Dismiss();
        }

        private void OnAlbumsChanged(IList<IAlbumDisplayData> albums)
        {
            _adapter.SetSections(albums.ToArray());
            // The new list may add or remove custom albums, which changes whether Edit or Done is
            // shown.
            Activity.InvalidateOptionsMenu();
        }

        private void HandlePermissionBroadcast(Intent intent)
        {
            var permissionResults = (XactPermissionResults)intent.GetParcelableExtra(XactPermissionResults.PermissionResultsKey);

            // Routes by the request code that the button passed in OnClick. Any other code is
            // ignored.
            if(permissionResults.RequestCode == 46)
            {
                HandleVideoPermissions(permissionResults);
            }else if(permissionResults.RequestCode == StoragePermissionRequestCodeCamera)
            {
                HandleCameraPermissions(permissionResults);
            }
            else if(permissionResults.RequestCode == StoragePermissionRequestCodeGallery)
            {
                HandlePhotoGalleryPermissions(permissionResults);
            }
          
        }

        /// <summary>
        /// The video flow is a chain. Each granted permission triggers the next request with the
        /// same code 46, so this handler runs once per step and starts recording when Camera is
        /// granted.
        /// </summary>
        private void HandleVideoPermissions(XactPermissionResults permissionResults)
        {
            //When you get Read Storage permission request Record Audio permission.
            if (permissionResults.Any(result => result.IsPermissionGranted && result.Permission == Manifest.Permission.ReadExternalStorage))
            {
                _permissionGranter?.RequestPermission(Manifest.Permission.RecordAudio, permissionResults.RequestCode);
            }

            //When you get Record Audio permission request camera.
            if (permissionResults.Any(result => result.IsPermissionGranted && result.Permission == Manifest.Permission.RecordAudio))
            {
                _permissionGranter?.RequestPermission(Manifest.Permission.Camera, permissionResults.RequestCode);
            }

            //When you get camera permission, start recording.
            if (permissionResults.Any(result => result.IsPermissionGranted && result.Permission == Manifest.Permission.Camera))
            {
                StartRecordingVideo();
            }
        }

        private void HandleCameraPermissions(XactPermissionResults permissionResults)
        {
            if (permissionResults.Any(result => result.IsPermissionGranted && result.Permission == Manifest.Permission.ReadExternalStorage))
            {
                // The camera opens only if the results grant ReadExternalStorage.
                ShowExternalCameraForImageCapture();
            }
        }

        private void HandlePhotoGalleryPermissions(XactPermissionResults permissionResults)
        {
            if (permissionResults.Any(result => result.IsPermissionGranted && result.Permission == Manifest.Permission.ReadExternalStorage))
            {
                ShowPhotoGalleryActivity();
            }
        }

        private void StartRecordingVideo()
        {
            Intent videoRecordActivity = new Intent(Context, typeof(VideoRecordingActivity));
            StartActivityForResult(videoRecordActivity, 46);
        }

        private void ShowExternalCameraForImageCapture()
        {
            // Opens the system still-image camera. On return, OnActivityResult opens the photo
            // gallery.
            var intent = new Intent("android.media.action.STILL_IMAGE_CAMERA");
            intent.AddCategory("android.intent.category.DEFAULT");
            StartActivityForResult(intent, CaptureImagesRequestCode);
            MediaLogger.CameraOpened(NavigationPage.Photos);
        }

        private void HandlePickImagesResult(int result, Intent data)
        {
            // A cancelled pick does nothing. A successful pick with no ids, or an empty list,
            // imports nothing.
            if (result != (int)Result.Ok)
                return;

            var importedImageIds = data?.GetStringArrayExtra(PhotoSelectionActivity.SelectedImagesKey);
            if (importedImageIds != null && importedImageIds.Any())
            {
                ImportPhotos(importedImageIds);
            }
        }

        private void ImportPhotos(string[] imageIds)
        {
            var progressDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.IMPORTING_PHOTOS_MSG);
            // Shown under the shared tag so that OnImportCompleted can find and dismiss it.
            progressDialog.Show(FragmentManager, ImportMediaDialogTag);

            // The second argument is passed as null.
            _albumsViewModel.ImportPhotos(imageIds, null);
        }

        private void OnImportCompleted()
        {
            var progressDialog = FragmentManager.FindFragmentByTag(ImportMediaDialogTag) as XactProgressDialogFragment;
            progressDialog?.Dismiss();
        }

        private void OpenAlbum(string albumId, string albumTitle)
        {
            // Edit mode is switched off on the adapter before the album opens. The
            // AlbumRequestCode refresh follows when it closes.
            _adapter.IsEditing = false;
            var intent = new Intent(Context, typeof(MediaListActivity));
            // The title extra uses a literal key, while the album id uses
            // MediaListActivity.AlbumIdKey.
            intent.PutExtra("MediaListActivity.title", albumTitle);
            intent.PutExtra(MediaListActivity.AlbumIdKey, albumId);
            StartActivityForResult(intent,  AlbumRequestCode);
        }

        private void HandleCustomAlbum(string albumId, string name, bool isEditing)
        {
            // In edit mode an empty name changes nothing.
            if (isEditing)
            {
                //Do update
                if (!string.IsNullOrEmpty(name))
                {
                    _albumsViewModel.UpdateCustomAlbumName(albumId, name);
                }
            }
            else if(string.IsNullOrEmpty(albumId) && !string.IsNullOrEmpty(name))
            {
                var createdAlbumId = _albumsViewModel.CreateCustomAlbum(name);

                OpenAlbum(createdAlbumId, "");
            }
        }

        private void ShowAlbumNameActivity()
        {
            // A null id and name with editing set to false put the name activity in create mode.
            ShowAlbumNameActivity(null, null, false);
        }

        private void ShowAlbumNameActivity(string albumId, string name, bool isEditing)
        {
            var intent = new Intent(Activity, typeof(PhotoNameActivity));
            intent.PutExtra(PhotoNameActivity.AlbumIdTag, albumId);
            intent.PutExtra(PhotoNameActivity.NameTag, name);
            intent.PutExtra(IsEditingKey, isEditing);
            // The result arrives in OnActivityResult under AlbumNameRequestCode.
            StartActivityForResult(intent, AlbumNameRequestCode);
        }

        private void ShowPhotoGalleryActivity()
        {
            var intent = new Intent(Activity, typeof(PhotoSelectionActivity));
            // Multiple selection is allowed; the chosen ids come back under SelectedImagesKey.
            intent.PutExtra(PhotoSelectionActivity.AllowMultiSelectKey, true);
            StartActivityForResult(intent, PickImagesRequestCode);
        }

        private void ShowAlbumDeleteDialog(string albumId, string name)
        {
            // Any earlier delete dialog found under the tag is removed from the fragment list
            // before a new one takes its place.
            _dlgAlbumDelete = Activity.SupportFragmentManager.FindFragmentByTag(AlbumDeleteDialogTag) as AlbumDeleteDialog;
            if (_dlgAlbumDelete != null)
                Activity.SupportFragmentManager.Fragments.Remove(_dlgAlbumDelete);
            _dlgAlbumDelete = AlbumDeleteDialog.Create(albumId, name);
            _dlgAlbumDelete.Show(Activity.SupportFragmentManager, AlbumDeleteDialogTag);
            // The listener is set after Show and held only in the dialog's field. Its positive
            // button then calls OnDeleteCustomAlbum here.
            _dlgAlbumDelete.SetListener(this);
        }
        #region IClickListeners

        public void OnAlbumClick(IAlbumDisplayData model)
        {
            OpenAlbum(model.Id, model.Name);
        }

        public void OnEditAlbumClick(IAlbumDisplayData album)
        {
            ShowAlbumNameActivity(album.Id, album.Name, true);
        }

        public void OnDeleteAlbumClick(IAlbumDisplayData album)
        {
            ShowAlbumDeleteDialog(album.Id, album.Name);
        }

        public void OnAddCustomAlbumClick()
        {
            ShowAlbumNameActivity();
        }

        public void OnClick(View v)
        {
            // Every media button first asks for ReadExternalStorage with its own request code. The
            // flow continues in HandlePermissionBroadcast.
            if (v.Id == Resource.Id.fabtn_photo_camera || v.Id == Resource.Id.fabtn_photo_gallery || v.Id == Resource.Id.fabtn_photo_video)
            {
                _permissionGranter?.RequestPermission(Manifest.Permission.ReadExternalStorage, GetRequestForButton(v.Id));
            }
        }

        private int GetRequestForButton(int id)
        {
            switch (id)
            {
                case Resource.Id.fabtn_photo_camera:
                    return StoragePermissionRequestCodeCamera;
                case Resource.Id.fabtn_photo_gallery:
                    return StoragePermissionRequestCodeGallery;
                case Resource.Id.fabtn_photo_video:
                    return 46;
                // Unknown ids fall back to the gallery code.
                default:
                    return StoragePermissionRequestCodeGallery;
            }
        }
        #endregion

        public void OnReceive(Context context, Intent intent)
        {
            // Other actions are ignored.
            if (intent.Action == XactPermissionResults.PermissionResultAction)
            {
                HandlePermissionBroadcast(intent);
            }
        }

        public void OnDeleteCustomAlbum(string albumId)
        {
            // Called by AlbumDeleteDialog's positive button with the id that was given to its
            // Create.
            _albumsViewModel.DeleteCustomAlbum(albumId);
        }

        /// <summary>
        /// Confirms deletion of one custom album. The album id and title travel in Arguments, and a
        /// confirmation goes to the listener.
        /// </summary>
        public class AlbumDeleteDialog : XactDialogFragment
        {
            const string TitleTag = "Title";
            const string AlbumIdTag = "AlbumId";

            private string _albumId;
            private IAlbumDeleteDialogListener _listener;

            private AlbumDeleteDialog() : base(Resource.Layout.fragment_album_delete, Resource.String.delete, -1, null, RS.DELETE, RS.CANCEL, null)
            {
            }

            public static AlbumDeleteDialog Create()
            {
                // Builds a dialog with an empty album id and name.
                return Create(string.Empty, string.Empty);
            }

            public static AlbumDeleteDialog Create(string albumId, string albumName)
            {
                var dlg = new AlbumDeleteDialog();
                // Storing the title and id in Arguments lets them survive the dialog being
                // recreated.
                dlg.Arguments.PutString(TitleTag, RS.DELETE_ALBUM_TITLE(albumName));
                dlg.Arguments.PutString(AlbumIdTag, albumId);
                return dlg;
            }

            public override void Initialize(Bundle savedInstanceState, View view)
            {
                view.FindViewById<TextView>(Resource.Id.delete_message).Text = RS.DELETE_ALBUM_CONFIRMATION;
                // Reads the id back from Arguments when the view is set up, so OnPositiveButton
                // sends the id that was given to Create.
                _albumId = Arguments.GetString(AlbumIdTag);
            }

            public override void OnPositiveButton()
            {
                // With no listener set, confirming does nothing.
                _listener?.OnDeleteCustomAlbum(_albumId);
            }

            public void SetListener(IAlbumDeleteDialogListener listener)
            {
                _listener = listener;
            }

            public interface IAlbumDeleteDialogListener
            {
                void OnDeleteCustomAlbum(string albumId);
            }
        }
    }
}
