/*
 * The video flavour of the media list. It hides the annotation buttons in the floating menu and
 * makes the main button start video recording. A tap starts a chain of permission requests
 * (storage, then audio, then camera). Their results come back as broadcasts to OnReceive, and a
 * granted camera permission opens the recording activity. Recording returns a file path, which is
 * imported through the view model behind a progress dialog that is dismissed when
 * VideoImportCompleted fires. Editing opens the video edit activity, and returning from it
 * refreshes the album.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Res;
using System;
using System.Linq;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Permissions;
using EldeRex.Photos.MediaEdit;
using EldeRex.Photos.Video;

namespace EldeRex.Photos.MediaList
{
    public sealed class VideoListFragment : MediaListFragment
    {
        /// <summary>
        /// VideoIntentRequest tags both the permission requests and the recording activity, and
        /// OnActivityResult and OnReceive each check for it.
        /// </summary>
        internal const int VideoIntentRequest = 46;
        internal const int VideoEditRequest = 47;
        /// <summary>
        /// ImportVideo shows the dialog under this tag and OnImportCompleted finds it again with
        /// the same tag.
        /// </summary>
        internal const string ImportVideoDialogTag = "ImportVideoDialog";

        public override void OnActivityResult(
            int requestCode,
            int resultCode,
            Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case VideoIntentRequest:
                    // Only an OK result with data imports anything. The recorded path is read from
                    // the "FilePathIntentExtra" extra, and a cancelled recording is ignored.
                    if (resultCode == (int)Result.Ok && data != null)
                    {
                        ImportVideo(data.GetStringExtra("FilePathIntentExtra"));
                    }
                    break;
                case VideoEditRequest:
                    // The album is refreshed after editing whatever result code comes back.
                    _albumsViewModel.RefreshViewModel();
                    break;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _albumsViewModel.VideoImportCompleted.Observe(this, OnImportCompleted);
        }

        public override void OnClick(View view)
        {
            switch (view.Id)
            {
                case Resource.Id.xactMenuMainButton:
                    // Starts the permission chain with storage. Nothing happens when
                    // _permissionGranter is null.
                    _permissionGranter?.RequestPermission(Android.Manifest.Permission.ReadExternalStorage, VideoListFragment.VideoIntentRequest);
                    break;
            }
        }

        public override void OnClickTool(int toolId)
        {
            switch (toolId)
            {
                // Delete is the only tool handled; it acts on the adapter's current selection.
                case Resource.Id.fragmentMediaEditToolbarDeleteLayout:
                    HandleMediaDeletion(_adapter.SelectedIndexes);
                    break;
            }
        }

        public override void SetupFloatingActionMenu(XactFloatingActionMenu fam)
        {
            //Don't show floating action menu items for annotation
            fam.FindViewById<XactFloatingActionButton>(Resource.Id.xactMenuAnnotateButton).Visibility = ViewStates.Gone;
            fam.FindViewById<XactFloatingActionButton>(Resource.Id.xactMenuDrawButton).Visibility = ViewStates.Gone;
            fam.FindViewById<XactFloatingActionButton>(Resource.Id.xactMenuTextButton).Visibility = ViewStates.Gone;
            fam.FindViewById<XactFloatingActionButton>(Resource.Id.xactMenuEvalEstButton).Visibility = ViewStates.Gone;

            // Mutate keeps the white tint from changing other users of the same drawable.
            var drawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_video_white_36dp).Mutate();
            drawable.SetTint((int)Color.White);
            
            //Set main button to record video
            fam.MainButton.Fab.SetImageDrawable(drawable);
            fam.MainButton.SetOnClickListener(this);
        }

        public override void SetupBottomToolbar(MediaEditToolbar bottomToolbar)
        {
            //No annotations state to adjust on videos
            bottomToolbar.SetToolVisibleState(Resource.Id.fragmentMediaEditToolbarDeleteLayout, true);
            bottomToolbar.SetToolVisibleState(Resource.Id.fragmentMediaEditToolbarSelectLayout, false);
            bottomToolbar.SetToolVisibleState(Resource.Id.fragmentMediaEditToolbarShareLayout, false);
            bottomToolbar.SetToolVisibleState(Resource.Id.fragmentMediaEditToolbarCloseLayout, false);

            // The toolbar's current constraints are cloned. The delete tool's left edge is tied to
            // the parent's left (id 0) with a 0.5 bias, and the result is written back with
            // ApplyTo.
            var set = new ConstraintSet();
            set.Clone(bottomToolbar);

            set.Connect(Resource.Id.fragmentMediaEditToolbarDeleteLayout, ConstraintSet.Left, 0, ConstraintSet.Left);
            set.SetHorizontalBias(Resource.Id.fragmentMediaEditToolbarDeleteLayout, 0.5f);

            set.ApplyTo(bottomToolbar);
        }

        public override void UpdateToolbarToolsEnabledSates(MediaEditToolbar bottomToolbar, int numSelected)
        {
            // Delete is enabled when at least one item is selected and disabled at zero.
            bottomToolbar.SetToolEnabledState(Resource.Id.fragmentMediaEditToolbarDeleteLayout, numSelected > 0);
        }

        public override NavigationPage GetNavigationPage()
        {
            return NavigationPage.VideosAlbum;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            switch (intent.Action)
            {
                // Permission results arrive as a broadcast, and only those carrying
                // VideoIntentRequest are handled here.
                case "PermissionResultAction":
                    var results = intent.GetParcelableExtra("PermissionResult") as XactPermissionResults;
                    if(results.RequestCode == VideoIntentRequest)
                    {
                        HandlePermissionResult(results);
                    }
                    break;
            }
        }

        public override void OnMediaEdit(string thumbnailId)
        {
            var intent = new Intent(Context, typeof(VideoEditActivity));
            // The edit activity gets the thumbnail id and this fragment's album id as extras.
            intent.PutExtra("MediaThumbnailGuid", thumbnailId);
            intent.PutExtra("MediaAlbumKey", _albumId);
            StartActivityForResult(intent, VideoEditRequest);
        }

        public override string GetEmptyMediaListMessage()
        {
            return RS.LBL_VIDEOS_EMPTY;
        }

        public override string GetNumberOfMediaSelectedMessage(int countSelected)
        {
            // The text is chosen by count, so the wording can follow the number of selected
            // videos.
            return RS.X_VIDEOS(countSelected);
        }

        private void HandlePermissionResult(XactPermissionResults results)
        {
            // Each granted permission in this result set triggers the next step: storage leads to
            // an audio request, audio to a camera request, and camera starts recording. A denial
            // at any step ends the chain, and both requests go out under the original request
            // code.
            if (results.Any(result => result.IsPermissionGranted && result.Permission == Android.Manifest.Permission.ReadExternalStorage))
            {
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.RecordAudio, results.RequestCode);
            }

            if (results.Any(result => result.IsPermissionGranted && result.Permission == Android.Manifest.Permission.RecordAudio))
            {
                _permissionGranter?.RequestPermission(Android.Manifest.Permission.Camera, results.RequestCode);
            }

            if (results.Any(result => result.IsPermissionGranted && result.Permission == Android.Manifest.Permission.Camera))
            {
                StartRecordingVideo();
            }
        }

        private void StartRecordingVideo()
        {
            var intent = new Intent(Context, typeof(VideoRecordingActivity));
            // Uses VideoIntentRequest, so the recorded file comes back through OnActivityResult.
            StartActivityForResult(intent, VideoIntentRequest);
        }

        private void ImportVideo(string uri)
        {
            // The dialog stays up until the view model signals VideoImportCompleted.
            XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.IMPORTING_VIDEO_MSG).Show(FragmentManager, ImportVideoDialogTag);

            _albumsViewModel.ImportVideo(uri);
        }

        private void OnImportCompleted()
        {
            (FragmentManager.FindFragmentByTag(ImportVideoDialogTag) as XactProgressDialogFragment)?.Dismiss();
        }
    }
}
