// Written for this project: the video player that VideoEditFragment starts for a local video file or
// a project video in the cloud (extras IsLocalVideoExtra, VideoURIExtras, VideoApplicationIdExtra, VideoProjectIdExtra).
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Extensions;

namespace EldeRex.Photos.Video
{
    /// <summary>
    /// Plays a local video directly; a cloud video once VideoPlayerViewModel has fetched its stream link. An error
    /// is shown and the player closes.
    /// </summary>
    [Activity(Label = "VideoPlayerActivity")]
    public class VideoPlayerActivity : AppCompatActivity
    {
        public const string IsLocalVideoExtra = "IsLocalVideoExtra";
        public const string VideoUriExtra = "VideoURIExtras";
        public const string VideoApplicationIdExtra = "VideoApplicationIdExtra";
        public const string VideoProjectIdExtra = "VideoProjectIdExtra";

        VideoPlayerViewModel _viewModel;
        SurfaceView _surfaceView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_video_player);
            _surfaceView = FindViewById<SurfaceView>(Resource.Id.video_player_surface);

            _viewModel = this.GetViewModel<VideoPlayerViewModel>();
            _viewModel.ErrorMessage.Observe(this, message =>
            {
                Toast.MakeText(this, message, ToastLength.Long).Show();
                Finish();
            });

            string video = Intent.GetStringExtra(VideoUriExtra);
            if (Intent.GetBooleanExtra(IsLocalVideoExtra, true))
            {
                Play(video, null);
            }
            else
            {
                _viewModel.VideoStream.Observe(this, stream => Play(stream.StreamUrl, stream.StreamAuthorizationCookies));
                _viewModel.StartVideoStreamLinkDownload(Intent.GetStringExtra(VideoApplicationIdExtra), Intent.GetStringExtra(VideoProjectIdExtra), video);
            }
        }

        void Play(string videoUri, List<Dictionary<string, string>> cookies)
        {
            var player = _viewModel.InitPlayer(videoUri, cookies);
            player.SetVideoSurfaceView(_surfaceView);
            player.PlayWhenReady = true;
        }
    }
}
