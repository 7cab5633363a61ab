/*
 * Shows one photo inside the media editor, keeping its album and photo ids in the fragment
 * arguments and resolving everything else through the albums view model. Two view model streams
 * drive it: the album media list updates the display data and redraws the image, and the download
 * stream completes pending full-image requests. Actions that need the full-resolution image
 * (showing annotations, annotating, crop/rotate) go through TryDownloadingFullImage. That method
 * either continues at once or shows progress and waits for the download result. Tool and menu
 * actions are forwarded to the hosting activity through IPhotoEditListener.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Glide;
using EldeRex.AndroidShared.Utilities;
using Shared.Logging;
using Shared.Res;

namespace EldeRex.Photos.MediaEdit
{
    public class PhotoEditFragment : Fragment, View.IOnClickListener, IMediaEditFragment
    {
        public const string FragmentTag = nameof(PhotoEditFragment);

        private const string PhotoAlbumKey = nameof(PhotoEditFragment) + ".PhotoAlbum";
        private const string PhotoIdKey = nameof(PhotoEditFragment) + "." + nameof(PhotoId);
        private const string ShowAnnotationKey = nameof(PhotoEditFragment) + ".ShowAnnotation";

        private ImageView _photoThumbnail;
        private ProgressBar _progressBar;
        private Photos.ViewModels.DisplayData.IPhotoDisplayData _mediaDisplayData;
        private IPhotoEditListener _listener;
        private Photos.ViewModels.AlbumsViewModel _albumsViewModel;
        private Action<bool> _onDownloadFullImageComplete;

        /// <summary>
        /// Recomputed from the id on each read, so it follows reordering within the album; it is -1
        /// until the view model exists.
        /// </summary>
        public int PhotoIndex => _albumsViewModel?.GetMediaPositionInAlbumFromId(AlbumId, PhotoId) ?? -1;

        /// <summary>
        /// Backed by the arguments bundle, so the ids survive fragment recreation without separate
        /// saving.
        /// </summary>
        private string AlbumId
        {
            get => Arguments.GetString(PhotoAlbumKey);
            set => Arguments.PutString(PhotoAlbumKey, value);
        }

        private string PhotoId
        {
            get => Arguments.GetString(PhotoIdKey);
            set => Arguments.PutString(PhotoIdKey, value);
        }

        public string PhotoAlbumId => Arguments.GetString(PhotoAlbumKey);
        public bool ShouldShowAnnotation { get; private set; }

        public static PhotoEditFragment NewInstance(string albumId, string photoId)
        {
            var instance = new PhotoEditFragment();

            var bundle = new Bundle();
            bundle.PutString(PhotoAlbumKey, albumId);
            bundle.PutString(PhotoIdKey, photoId);
            instance.Arguments = bundle;

            return instance;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _albumsViewModel = Activity.GetViewModel<Photos.ViewModels.AlbumsViewModel>();
            // Both observers are tied to this fragment's lifecycle. Media changes go to
            // OnPhotoModelChange and download results go to OnGetMultipleAttachmentsCompleted.
            _albumsViewModel.GetMediaLiveData(AlbumId).Observe(this, OnPhotoModelChange);
            _albumsViewModel.GetPhotoDownloadLiveData(AlbumId, PhotoId).Observe(this, OnGetMultipleAttachmentsCompleted);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentPhotoEdit, container, false);

            _photoThumbnail = view.FindViewById<ImageView>(Resource.Id.photoThumbnail);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // The annotation toggle is the only state kept in the instance bundle; a fresh view
            // starts with annotations off.
            if (savedInstanceState == null)
            {
                ShouldShowAnnotation = false;
            }
            else
            {
                ShouldShowAnnotation = savedInstanceState.GetBoolean(ShowAnnotationKey, false);
            }

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The listener is null if the host does not implement IPhotoEditListener, which is why
            // every use is null-conditional.
            _listener = context as IPhotoEditListener;
        }

        public override void OnDetach()
        {
            _listener = null;

            base.OnDetach();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(ShowAnnotationKey, ShouldShowAnnotation);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            var showAnnotationItem = menu.FindItem(Resource.Id.menu_show_annotation);
            var hideAnnotationItem = menu.FindItem(Resource.Id.menu_hide_annotation);

            // A menu that lacks either annotation item is left untouched.
            if (showAnnotationItem == null || hideAnnotationItem == null)
            {
                return;
            }

            var hasAnnotation = _mediaDisplayData?.HasAvailableAnnotation ?? false;

            showAnnotationItem.SetTitle(RS.SHOW_ANNOTATIONS);
            hideAnnotationItem.SetTitle(RS.SHOW_ANNOTATIONS);

            // Both items stay hidden when the photo has no annotation. Otherwise exactly one is
            // visible: the show item while annotations are on, and the hide item while they are
            // off.
            showAnnotationItem.SetVisible(ShouldShowAnnotation && hasAnnotation);
            hideAnnotationItem.SetVisible(!ShouldShowAnnotation && hasAnnotation);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // While the annotation screen is up, returning false leaves the home press to
                    // other handlers instead of finishing.
                    if (_listener?.IsAnnotationShowing ?? false)
                    {
                        return false;
                    }

                    _listener?.OnFinished(PhotoIndex);
                    return true;

                case Resource.Id.menu_hide_annotation:
                case Resource.Id.menu_show_annotation:
                    // Selecting the item that is visible while annotations are off
                    // (menu_hide_annotation) turns them on, and the other item turns them off. The
                    // menu is then rebuilt so the opposite item appears.
                    bool shouldShowAnnotation = (item.ItemId == Resource.Id.menu_hide_annotation);
                    SetShowAnnotation(shouldShowAnnotation);

                    Activity?.InvalidateOptionsMenu();
                    MediaLogger.ShowAnnotationToggled(shouldShowAnnotation);
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public void SetShowAnnotation(bool show)
        {
            ShouldShowAnnotation = show;

            // Showing requires the full image first. The flag is already set at this point, so a
            // later redraw, such as one from a media list change, uses the annotation path even if
            // this download fails.
            if (show)
            {
                TryDownloadingFullImage(success =>
                {
                    if (success)
                    {
                        UpdatePhotoImage();
                        Activity?.InvalidateOptionsMenu();
                    }
                });
            }
            else
            {
                UpdatePhotoImage();
            }
        }

        public void TryDownloadingFullImage(Action<bool> onDownloadComplete)
        {
            // Only one callback is kept. A second call before a download finishes replaces the
            // first, so only the latest caller is notified.
            _onDownloadFullImageComplete = onDownloadComplete;

            // When the full images are already present, the callback runs synchronously with true
            // and no download starts.
            if (_albumsViewModel.HasFullImages(AlbumId, PhotoId))
            {
                _onDownloadFullImageComplete?.Invoke(true);
            }
            else
            {
                EnableProgressBar(true);
                _albumsViewModel.DownloadFullImages(AlbumId, PhotoId);
            }
        }

        public void UpdatePhotoImage()
        {
            if (_mediaDisplayData?.PhotoPath != null)
            {
                // The thumbnail is clickable only while full images are missing, so a tap can
                // start the download. Once they are present, the listener is removed.
                var onClickListener = _albumsViewModel.HasFullImages(AlbumId, PhotoId) ? null : this;
                _photoThumbnail.SetOnClickListener(onClickListener);

                // The annotation path is loaded while annotations are shown; otherwise the plain
                // photo path is loaded.
                GlideLoadHelper.LoadImage(Context, ShouldShowAnnotation ? _mediaDisplayData.AnnotationPath : _mediaDisplayData.PhotoPath, _photoThumbnail);
            }
        }

        private void OnPhotoModelChange(System.Collections.Generic.IList<Photos.ViewModels.DisplayData.IMediaDisplayData> albumMedia)
        {
            // Display data that is missing, or is not a photo, leaves _mediaDisplayData null.
            // UpdatePhotoImage then draws nothing and the annotation menu items stay hidden.
            var displayData = albumMedia.FirstOrDefault(m => m.MediaGuid == PhotoId);
            _mediaDisplayData = displayData as Photos.ViewModels.DisplayData.IPhotoDisplayData;

            UpdatePhotoImage();

            Activity?.InvalidateOptionsMenu();
        }

        private void OnGetMultipleAttachmentsCompleted(Photos.ViewModels.DisplayData.PhotoDownloadResult photoDownloadResult)
        {
            // The toast appears if either part failed, but the callback reports only the photo's
            // result. For example, if the photo succeeds and the annotation fails, the toast shows
            // and the callback still gets true.
            if (!photoDownloadResult.PhotoSuccess || !photoDownloadResult.AnnotationSuccess)
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.ERROR_DOWNLOADING_FULL_IMAGE, ToastLength.Short).Show();
            }

            EnableProgressBar(false);

            _onDownloadFullImageComplete?.Invoke(photoDownloadResult.PhotoSuccess);
        }

        private void EnableProgressBar(bool enable)
        {
            _progressBar.Visibility = enable ? ViewStates.Visible : ViewStates.Gone;
            // The thumbnail is disabled while downloading so taps cannot start another download.
            _photoThumbnail.Enabled = !enable;
        }

        public void OnClick(View v)
        {
            if (v == _photoThumbnail)
            {
                // A tap only fetches the full image; its empty callback replaces any pending one.
                TryDownloadingFullImage(success => { });
            }
        }

        public void OnToolClicked(int toolId)
        {
            switch (toolId)
            {
                case Resource.Id.bottomToolAnnotate:
                    // Annotate and crop/rotate both wait for the full image and go ahead only on
                    // success. Delete and move are forwarded at once.
                    TryDownloadingFullImage(success =>
                    {
                        if (success)
                        {
                            _listener?.NotifyAnnotate(PhotoAlbumId, PhotoIndex);
                        }
                    });
                    break;

                case Resource.Id.bottomToolDelete:
                    MediaLogger.PhotoDeleted();
                    _listener?.NotifyDelete(PhotoIndex);
                    break;

                case Resource.Id.bottomToolMove:
                    _listener?.NotifyMoveToAlbum();
                    break;

                case Resource.Id.bottomToolRotate:
                    TryDownloadingFullImage(success =>
                    {
                        if (success)
                        {
                            _listener?.NotifyCropRotate();
                        }
                    });
                    break;
            }
        }

        public void SetupBottomToolbar(MediaEditToolbar bottomToolbar)
        {
        }
    }
}
