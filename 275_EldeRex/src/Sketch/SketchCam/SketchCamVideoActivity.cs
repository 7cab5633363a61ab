/*
 * Landscape activity that streams a SketchCam tutorial video chosen by the user's culture code,
 * with a MediaController attached. Playback starts once the player is prepared. Completion, a
 * player error, or any options-menu item all end in Done. Done stops playback, reports Result.Ok,
 * records the video as shown in Preferences, and finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using Android.Support.V7.App;
using Jalterel.Core.Project;

namespace EldeRex.Sketch.SketchCam
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class SketchCamVideoActivity : AppCompatActivity, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener
    {
        public const string VIDEO_URL = "https://www.videos.example/other/video/SketchCam_Android-320p_{0}.mp4";

        MediaController _mediaController;
        VideoView _videoView;

        protected override void OnCreate(Bundle bundle)
        {
            // The saved bundle is passed on only when statics are ready. Otherwise base.OnCreate
            // gets null, so no saved state is restored before the activity cancels itself.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? bundle : null);

            if (!InitializationHelper.AreStaticsReady())
            {
                SetResult(Result.Canceled);
                Finish();
                return;
            }
            SetContentView(Resource.Layout.layout_sketch_cam_video_activity);

            _videoView = FindViewById<VideoView>(Resource.Id.video_player);

            // The culture code fills the {0} slot in the URL, so each culture streams its own
            // file.
            string url = string.Format(VIDEO_URL, Preferences.Instance.CultureCode);
            _videoView.SetVideoPath(url);

            _mediaController = new MediaController(this);

            _mediaController.SetAnchorView(_videoView);
            _videoView.SetMediaController(_mediaController);

            _videoView.SetOnPreparedListener(this); // To display the TrackBar
            _videoView.SetOnCompletionListener(this); // to know the player has completed playing the video
        }

        /// <summary>
        /// Every options item, including the Up button, ends the video the same way.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item) {
            Done();
            return true;
        }

        #region MediaPlayer.OnPreparedListener Methods

        public void OnPrepared(MediaPlayer mp)
        {
            _videoView.Start();
            // The timeout is in milliseconds, so the controls stay visible for 9 seconds after
            // playback starts.
            _mediaController.Show(9000);
        }

        #endregion

        #region MediaPlayer.OnCompletionListener Method
        public void OnCompletion(MediaPlayer mp)
        {
            Done();
        }

        #endregion

        #region MediaPlayer.OnError Method

        /// <summary>
        /// Returning true marks the error as handled. VideoView then shows no error dialog of its
        /// own, and the completion listener is not called as well.
        /// </summary>
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            Done();

            return true;
        }
        #endregion

        /// <summary>
        /// Result.Ok is set and SketchCamVideoShown becomes true even after an error or a skip.
        /// </summary>
        private void Done()
        {

            _videoView.StopPlayback();

            SetResult(Result.Ok);
            Preferences.Instance.SketchCamVideoShown = true;

            Finish();
        }
    }
}
