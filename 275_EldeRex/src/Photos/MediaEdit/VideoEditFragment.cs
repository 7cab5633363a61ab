/*
 * Shows one video's thumbnail in the media editor and launches a player when it is tapped, with
 * album and media ids stored in the fragment arguments. The albums view model's media list drives
 * the thumbnail and supplies the video display data that PlayVideo reads to choose between a local
 * file and a stream. The bottom toolbar is reduced to a centered delete tool, and the annotation
 * menu items are hidden. Delete and home presses go to the host through IVideoEditListener.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Java.IO;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.Video;
using Resource = EldeRex.Resource;
using Uri = Android.Net.Uri;
using Shared.Logging;
using Shared.Res;

namespace EldeRex.Photos.MediaEdit
{
    public class VideoEditFragment : Fragment, View.IOnClickListener, IMediaEditFragment
    {
        public const string FragmentTag = nameof(VideoEditFragment);

        private const string MediaIdKey = nameof(VideoEditFragment) + ".MediaId";
        private const string MediaAlbumKey = nameof(VideoEditFragment) + ".MediaAlbum";

        private ImageView _videoImage;
        private ImageButton _videoPlayButton;
        private ProgressBar _progressBar;
        private IVideoEditListener _listener;

        private Photos.ViewModels.DisplayData.IVideoDisplayData _videoDisplayData;

        private Photos.ViewModels.AlbumsViewModel _albumsViewModel;
        /// <summary>
        /// Read from the arguments bundle on each access, so the ids survive recreation without
        /// separate saving.
        /// </summary>
        private string _mediaId => Arguments.GetString(MediaIdKey);
        private string _albumId => Arguments.GetString(MediaAlbumKey);

        public static VideoEditFragment NewInstance(string albumId, string mediaId)
        {
            var instance = new VideoEditFragment();

            var bundle = new Bundle();
            bundle.PutString(MediaIdKey, mediaId);
            bundle.PutString(MediaAlbumKey, albumId);
            instance.Arguments = bundle;

            return instance;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _albumsViewModel = this.GetViewModel<Photos.ViewModels.AlbumsViewModel>();
            // Observed under this fragment's lifecycle; each media list update goes to
            // OnVideoChange.
            _albumsViewModel.GetMediaLiveData(_albumId).Observe(this, OnVideoChange);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentVideoEdit, container, false);
            _videoImage = view.FindViewById<ImageView>(Resource.Id.videoImage);
            // The thumbnail and the play button both start playback through OnClick.
            _videoImage.SetOnClickListener(this);
            _videoPlayButton = view.FindViewById<ImageButton>(Resource.Id.playButton);
            _videoPlayButton.SetOnClickListener(this);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Null if the host does not implement IVideoEditListener, which is why every use is
            // null-conditional.
            _listener = context as IVideoEditListener;
        }

        public override void OnDetach()
        {
            _listener = null;

            base.OnDetach();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            // Annotation is not available for videos
            menu.FindItem(Resource.Id.menu_show_annotation)?.SetVisible(false);
            menu.FindItem(Resource.Id.menu_hide_annotation)?.SetVisible(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Notifies the host with the current index and consumes the press.
                    _listener?.OnFinished(MediaIndex);
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public void OnClick(View v)
        {
            // Matches on view ids, so both clickable views share the same action.
            switch (v.Id)
            {
                case Resource.Id.playButton:
                case Resource.Id.videoImage:
                    PlayVideo();
                    break;
            }
        }

        public void OnToolClicked(int toolId)
        {
            switch (toolId)
            {
                case Resource.Id.bottomToolDelete:
                    MediaLogger.VideoDeleted();
                    _listener?.NotifyDelete(MediaIndex);
                    break;
            }
        }

        public int MediaIndex
        {
            // Looked up from the media id on each read, so it follows changes in album order; it
            // is -1 while the view model is null.
            get { return _albumsViewModel?.GetMediaPositionInAlbumFromId(_albumId, _mediaId) ?? -1; }
        }

        public void SetupBottomToolbar(MediaEditToolbar bottomToolbar)
        {
            // Only delete applies to videos, so annotate, move and rotate are hidden.
            bottomToolbar.SetToolVisibleState(Resource.Id.bottomToolAnnotate, false);
            bottomToolbar.SetToolVisibleState(Resource.Id.bottomToolDelete, true);
            bottomToolbar.SetToolVisibleState(Resource.Id.bottomToolMove, false);
            bottomToolbar.SetToolVisibleState(Resource.Id.bottomToolRotate, false);

            // Center delete tool at the bottom
            var set = new ConstraintSet();
            // Cloning the toolbar's current constraints keeps every other constraint. Only
            // delete's left edge is tied to the parent and its bias set to the middle before the
            // set is written back.
            set.Clone(bottomToolbar);
            set.Connect(Resource.Id.bottomToolDelete, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            set.SetHorizontalBias(Resource.Id.bottomToolDelete, 0.5f);
            set.ApplyTo(bottomToolbar);
        }

        private void PlayVideo()
        {
            // Nothing happens until display data for this media has arrived as video data.
            if (_videoDisplayData != null)
            {
                // A video file present on the device plays from its path. Otherwise its file name
                // and the application and project ids are handed to the player for streaming.
                if (_videoDisplayData.VideoFileExists)
                {
                    // Local File Exists
                    LaunchPlayVideoUri(_videoDisplayData.VideoPath);
                }
                else
                {
                    //Streaming
                    LaunchPlayVideoUri(_videoDisplayData.VideoFileName, _videoDisplayData.ApplicationId,
                        _videoDisplayData.ProjectId);
                }
            }
        }

        private void LaunchPlayVideoUri(string uri)
        {
            Intent intent = new Intent(Context, typeof(VideoPlayerActivity));
            // Local playback passes only the path, flagged as local.
            intent.PutExtra("IsLocalVideoExtra", true);
            intent.PutExtra("VideoURIExtras", uri);
            StartActivity(intent);
        }

        private void LaunchPlayVideoUri(string filePath, string applicationId, string projectId)
        {
            Intent intent = new Intent(Context, typeof(VideoPlayerActivity));
            intent.PutExtra("IsLocalVideoExtra", false);
            intent.PutExtra("VideoURIExtras", filePath);
            intent.PutExtra("VideoApplicationIdExtra", applicationId);
            intent.PutExtra("VideoProjectIdExtra", projectId);
            StartActivity(intent);
        }

        private void OnVideoChange(System.Collections.Generic.IList<Photos.ViewModels.DisplayData.IMediaDisplayData> medias)
        {
            var displayData = medias.FirstOrDefault(m => m.MediaGuid == _mediaId);

            // When display data or its thumbnail path is missing, the error drawable is shown
            // instead of loading an image.
            if (displayData != null && displayData.PhotoPath != null)
            {
                SetVideoImage(displayData.PhotoPath);
            }
            else
            {
                _videoImage.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.picture_error));
            }

            // Stored even when null or not a video, in which case PlayVideo does nothing.
            _videoDisplayData = displayData as Photos.ViewModels.DisplayData.IVideoDisplayData;
        }

        private void SetVideoImage(string imagePath)
        {
            // Caches everything Glide can on disk, shows the placeholder while loading, and shows
            // the error drawable if loading fails.
            var options = new RequestOptions()
                .InvokeDiskCacheStrategy(DiskCacheStrategy.All)
                .Placeholder(Resource.Drawable.picture_placeholder)
                .Error(Resource.Drawable.picture_error);

            // The image is loaded as a file URI, so imagePath must be a local file path.
            Glide.With(Activity)
                .Load(Uri.FromFile(new File(imagePath)))
                .Apply(options)
                .Into(_videoImage);
        }
    }
}
