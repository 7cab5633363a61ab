using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.IoC;
using System;
using System.Linq;
using Android.Util;
using Java.IO;
using Uri = Android.Net.Uri;
using Object = Java.Lang.Object;

namespace EldeRex.Photos.Video
{
    /// <summary>
    /// Activity for recording videos.
    /// </summary>
    /// <seealso cref="Android.Support.V7.App.AppCompatActivity" />
    /// <seealso cref="Android.Views.View.IOnClickListener" />
    /// <seealso cref="Android.Views.ISurfaceHolderCallback" />
    /// <seealso cref="Android.Media.MediaRecorder.IOnInfoListener" />
    [Android.App.Activity(Label = "VideoRecordingActivity", LaunchMode = LaunchMode.SingleTop)]
    public class VideoRecordingActivity : AppCompatActivity, View.IOnClickListener, ISurfaceHolderCallback, MediaRecorder.IOnInfoListener
    {
        /// <summary>
        /// The <see cref="Intent"/> extra key for used for the file path.
        /// </summary>
        public const string FilePath = "FilePathIntentExtra";

        /// <summary>
        /// Enforced by MediaRecorder through SetMaxDuration; the on-screen timer only displays the
        /// elapsed time.
        /// </summary>
        private const int VideoTimeLimitInMilliseconds = 120000;
        private const int OneSecondTimeDelay = 1000;
        private const double TargetVideoSizeWidth = 1280;
        private const double TargetVideoSizeHeight = 720;
        /// <summary>
        /// Sizes whose width/height ratio lies within 0.1 of 16:9 (about 1.778) count as
        /// candidates, so 1.68 to 1.88 passes and 4:3 (1.333) does not.
        /// </summary>
        private const double AcceptableAspectDivergence = 0.1;

        private ISurfaceHolder _surfaceHolder;
        private ImageView _recordButton;
        private View _overlayView;
        private ImageView _checkmark;
        private TextView _timeText;
        private MediaRecorder _recorder;
        private Camera _camera;
        private int _rotationDegrees;
        private string _filePath;
        private bool _isRecording;
        private Handler _handler;
        private double _videoTime;

        /// <summary>
        /// Called when the activity is starting.
        /// </summary>
        /// <param name="savedInstanceState">If the activity is being re-initialized after previously being shut down then this
        /// Bundle contains the data it most recently supplied in onSaveInstanceState(Bundle). Note: Otherwise it is null.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // If any one of the three permissions is missing, the layout is never set and the
            // screen closes immediately.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted
                && ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Permission.Granted
                && ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) == Permission.Granted)
            {
                SetupWindow();

                SetContentView(Resource.Layout.VideoCapture);

                PrepareFileForUse();
                PrepareViews();
            }
            else
            {
                OnBackPressed();
            }
        }

        /// <summary>
        /// Called when the user clicks on the back button.
        /// </summary>
        public override void OnBackPressed()
        {
            FreeResources();
            RemoveWindowSetup();
            base.OnBackPressed();
        }

        /// <summary>
        /// Sets up the window.
        /// </summary>
        private void SetupWindow()
        {
            // Must run before SetContentView, because window features cannot be requested after
            // content has been added.
            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            LockOrientation();
        }

        /// <summary>
        /// Removes the window setup.
        /// </summary>
        private void RemoveWindowSetup()
        {
            Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            RequestedOrientation = ScreenOrientation.Unspecified;
        }

        /// <summary>
        /// Locks the orientation.
        /// </summary>
        private void LockOrientation()
        {
            // Locks to the current physical orientation, including the reversed variants, so that
            // the rotation computed when the camera opens stays valid while recording.
            var orientation = Resources.Configuration.Orientation;
            var requestOrientation = ScreenOrientation.Landscape;
            var rotation = WindowManager.DefaultDisplay.Rotation;

            switch (orientation)
            {
                case global::Android.Content.Res.Orientation.Portrait:
                    if (rotation == SurfaceOrientation.Rotation180)
                    {
                        requestOrientation = ScreenOrientation.ReversePortrait;
                    }
                    else
                    {
                        requestOrientation = ScreenOrientation.Portrait;
                    }

                    break;
                case global::Android.Content.Res.Orientation.Landscape:
                    if (rotation == SurfaceOrientation.Rotation270)
                    {
                        requestOrientation = ScreenOrientation.ReverseLandscape;
                    }
                    else
                    {
                        requestOrientation = ScreenOrientation.Landscape;
                    }

                    break;
            }

            RequestedOrientation = requestOrientation;
        }

        /// <summary>
        /// Gets the screen rotation.
        /// </summary>
        /// <returns>The screen rotation in degrees.</returns>
        private int GetScreenRotation()
        {
            var screenSurfaceOrientation = WindowManager.DefaultDisplay.Rotation;
            switch (screenSurfaceOrientation)
            {
                default:
                case SurfaceOrientation.Rotation0:
                    return 0;
                case SurfaceOrientation.Rotation90:
                    return 90;
                case SurfaceOrientation.Rotation180:
                    return 180;
                case SurfaceOrientation.Rotation270:
                    return 270;
            }
        }

        /// <summary>
        /// Prepares the file for use.
        /// </summary>
        private void PrepareFileForUse()
        {
            // A new empty file in the app cache directory for each activity instance; every new
            // recording overwrites it.
            _filePath = File.CreateTempFile("TempVideoFile", ".mp4").AbsolutePath;
        }

        /// <summary>
        /// Prepares the views.
        /// </summary>
        private void PrepareViews()
        {
            PrepareSurfaceView();
            PrepareRecordView();
            PrepareOverlayView();
        }

        /// <summary>
        /// Prepares the record view.
        /// </summary>
        private void PrepareRecordView()
        {
            _recordButton = FindViewById<ImageView>(Resource.Id.recordButton);
            _recordButton.SetOnClickListener(this);
        }

        /// <summary>
        /// Prepares the surface view.
        /// </summary>
        private void PrepareSurfaceView()
        {
            var surfaceView = FindViewById<SurfaceView>(Resource.Id.surfaceView);
            _surfaceHolder = surfaceView.Holder;
            _surfaceHolder.AddCallback(this);
            _surfaceHolder.SetType(SurfaceType.PushBuffers);
        }

        /// <summary>
        /// Prepares the overlay view.
        /// </summary>
        private void PrepareOverlayView()
        {
            _overlayView = FindViewById(Resource.Id.overlayView);
            _checkmark = FindViewById<ImageView>(Resource.Id.checkmarkBtn);
            _checkmark.SetOnClickListener(this);
            _timeText = FindViewById<TextView>(Resource.Id.timer);
        }

        /// <summary>
        /// Initializes the recorder.
        /// </summary>
        private void InitRecorder()
        {
            // The order below matters: the preview is stopped and the camera unlocked before the
            // recorder takes it, and the MediaRecorder setters follow the required sequence of
            // sources, then format, then encoders and sizes, then Prepare.
            AcquireCameraLockIfNeeded();
            StopCameraPreview();
            var cameraSize = GetBestCameraSize(_camera);
            // Unlock hands the camera over to MediaRecorder; FreeCamera and StartCameraPreview
            // lock it again before the app itself uses it.
            _camera.Unlock();
            
            _recorder = new MediaRecorder();
            _recorder.SetCamera(_camera);

            _recorder.SetOrientationHint(_rotationDegrees);
            _recorder.SetAudioSource(AudioSource.Default);
            _recorder.SetVideoSource(VideoSource.Camera);
            _recorder.SetOutputFormat(OutputFormat.Mpeg4);
            _recorder.SetVideoEncoder(VideoEncoder.H264);
            _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
            _recorder.SetVideoSize(cameraSize.Width, cameraSize.Height);
            _recorder.SetVideoFrameRate(30);
            _recorder.SetVideoEncodingBitRate(4000000);
            _recorder.SetOutputFile(_filePath);
            _recorder.SetMaxDuration(VideoTimeLimitInMilliseconds);
            _recorder.SetOnInfoListener(this);
            PrepareRecorderWithSurface();
        }

        /// <summary>
        /// Starts the camera preview.
        /// </summary>
        private void StartCameraPreview()
        {
            try
            {
                // Lock reclaims the camera in case a recorder still holds it from a previous
                // recording.
                _camera.Lock();
                _camera.SetPreviewDisplay(_surfaceHolder);
                _camera.StartPreview();
            }
            catch (Java.Lang.IllegalStateException e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, e);
                OnBackPressed();
            }
            catch (IOException e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, e);
                OnBackPressed();
            }
        }

        /// <summary>
        /// Stops the camera preview.
        /// </summary>
        private void StopCameraPreview()
        {
            _camera?.StopPreview();
        }

        /// <summary>
        /// Prepares the recorder with surface.
        /// </summary>
        private void PrepareRecorderWithSurface()
        {
            try
            {
                _recorder.SetPreviewDisplay(_surfaceHolder.Surface);
                _recorder.Prepare();
            }
            catch (Java.Lang.IllegalStateException e)
            {
                e.PrintStackTrace();
                OnBackPressed();
            }
            catch (IOException e)
            {
                e.PrintStackTrace();
                OnBackPressed();
            }
        }

        /// <summary>
        /// Frees the resources.
        /// </summary>
        private void FreeResources()
        {
            if (_isRecording)
            {
                StopRecording();
            }

            FreeRecorder();
            FreeCamera();
        }

        /// <summary>
        /// Frees the recorder.
        /// </summary>
        private void FreeRecorder()
        {
            _recorder?.Release();
            _recorder = null;
        }

        /// <summary>
        /// Frees the camera.
        /// </summary>
        private void FreeCamera()
        {
            // The camera is locked back from the recorder before release so that Release acts on a
            // camera this process owns.
            _camera?.Lock();
            _camera?.Release();
            _camera = null;
        }

        /// <summary>
        /// Starts the recording.
        /// </summary>
        private void StartRecording()
        {
            try
            {
                _overlayView.Visibility = ViewStates.Visible;
                // With a null recorder nothing records, yet the UI still enters the recording
                // state.
                _recorder?.Start();
                _isRecording = true;
                _recordButton.SetImageResource(Resource.Drawable.toolbar_discard_frame);
                StartHandler();
            }
            catch (Java.Lang.Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, e);
                OnBackPressed();
            }
        }

        /// <summary>
        /// Stops the recording.
        /// </summary>
        private void StopRecording()
        {
            var hideOverlay = false;
            if (_isRecording)
            {
                try
                {
                    // Stop throws when no valid data was captured, for example after a very short
                    // recording; the overlay is then hidden and the preview restarted below.
                    _recorder?.Stop();
                }
                catch (Java.Lang.RuntimeException e)
                {
                    _overlayView.Visibility = ViewStates.Gone;
                    System.Console.WriteLine(e);
                    hideOverlay = true;
                }
            }

            // The camera is released after every recording; a new recording reopens it through
            // InitRecorder, and a failed stop reopens it for preview.
            FreeCamera();
            _isRecording = false;
            _recordButton.SetImageResource(Resource.Drawable.ic_record);
            StopHandler();
            if (hideOverlay)
            {
                SetupCameraPreview();
            }
        }

        /// <summary>
        /// Starts the handler.
        /// </summary>
        private void StartHandler()
        {
            // Clears any pending ticks first, so repeated starts never stack timers.
            StopHandler();

            _videoTime = 0;
            UpdateTimeText(_videoTime);
            _handler = new Handler();
            _handler.PostDelayed(UpdateTime, OneSecondTimeDelay);
        }

        /// <summary>
        /// Stops the handler.
        /// </summary>
        private void StopHandler()
        {
            _handler?.RemoveCallbacksAndMessages(null);
        }

        /// <summary>
        /// Updates the time.
        /// </summary>
        private void UpdateTime()
        {
            // Counts posted ticks rather than reading a clock, so the display can drift from the
            // real recording length.
            _videoTime += OneSecondTimeDelay;
            UpdateTimeText(_videoTime);
            _handler.PostDelayed(UpdateTime, OneSecondTimeDelay);
        }

        /// <summary>
        /// Updates the time text.
        /// </summary>
        private void UpdateTimeText(double time)
        {
            var maxTimeStamp = TimeSpan.FromMilliseconds(VideoTimeLimitInMilliseconds);
            var timeStamp = TimeSpan.FromMilliseconds(time);
            // Only the minutes and seconds fields are shown, which fits the 2:00 limit, for
            // example "00:45 / 02:00".
            _timeText.Text = $"{timeStamp.Minutes:D2}:{timeStamp.Seconds:D2} / {maxTimeStamp.Minutes:D2}:{maxTimeStamp.Seconds:D2}";
        }

        /// <summary>
        /// Acquires the camera lock if needed.
        /// </summary>
        private void AcquireCameraLockIfNeeded()
        {
            if (_camera == null)
            {
                AcquireCameraLock();
            }
        }

        /// <summary>
        /// Acquires the camera lock.
        /// </summary>
        private void AcquireCameraLock()
        {
            var cameraInfo = new Camera.CameraInfo();
            for (var i = 0; i < Camera.NumberOfCameras; ++i)
            {
                Camera.GetCameraInfo(i, cameraInfo);
                if (cameraInfo.Facing == CameraFacing.Back)
                {
                    _camera = Camera.Open(i);
                    // Back-camera formula: a sensor mounted at 90 degrees on a screen rotated 270
                    // gives (90 - 270 + 360) % 360 = 180.
                    _rotationDegrees = (cameraInfo.Orientation - GetScreenRotation() + 360) % 360;
                    _camera.SetDisplayOrientation(_rotationDegrees);
                    // Only the first back-facing camera is used; without one _camera stays null
                    // and SetupCameraPreview closes the screen.
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the best camera size for given camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        private Camera.Size GetBestCameraSize(Camera camera)
        {
            var cameraParams = camera.GetParameters();
            // Some devices report no separate video sizes, in which case preview sizes are used
            // instead.
            var cameraSizes = cameraParams.SupportedVideoSizes ?? cameraParams.SupportedPreviewSizes;
            var targetAspect = TargetVideoSizeWidth / TargetVideoSizeHeight;

            var targetDifference = double.MaxValue;
            Camera.Size targetSize = null;
            foreach (var cameraSize in cameraSizes)
            {
                if (cameraSize.Width == TargetVideoSizeWidth && cameraSize.Height == TargetVideoSizeHeight)
                {
                    // An exact 1280x720 size wins immediately; otherwise the close-aspect size
                    // whose height is nearest 720 is chosen.
                    return cameraSize;
                }

                if (Math.Abs((double) cameraSize.Width / cameraSize.Height - targetAspect) <= AcceptableAspectDivergence)
                {
                    var heightAbsoluteDifference = Math.Abs(cameraSize.Height - TargetVideoSizeHeight);
                    if (heightAbsoluteDifference < targetDifference)
                    {
                        targetSize = cameraSize;
                        targetDifference = heightAbsoluteDifference;
                    }
                }
            }

            // With no 16:9-like size this falls back to the first listed size, which is null only
            // when the list is empty.
            return targetSize ?? cameraSizes.FirstOrDefault();
        }

        /// <summary>
        /// Setups the camera preview.
        /// </summary>
        private void SetupCameraPreview()
        {
            AcquireCameraLockIfNeeded();

            if (_camera == null)
            {
                OnBackPressed();
                return;
            }

            StartCameraPreview();
        }

        /// <summary>
        /// Called when a view has been clicked.
        /// </summary>
        /// <param name="v">The view that was clicked.</param>
        public void OnClick(View v)
        {
            if (v == _checkmark)
            {
                AcceptButtonClicked();
            }
            else if (v == _recordButton)
            {
                RecordButtonClicked();
            }
        }

        /// <summary>
        /// Called when the record button is clicked.
        /// </summary>
        private void RecordButtonClicked()
        {
            if (_isRecording)
            {
                StopRecording();
            }
            else
            {
                // Any earlier recorder is released before a new one is built, because
                // MediaRecorder cannot be reused after Stop.
                FreeRecorder();
                InitRecorder();

                StartRecording();
            }
        }

        /// <summary>
        /// Called when the accept button is clicked.
        /// </summary>
        private void AcceptButtonClicked()
        {
            // StopRecording is skipped internally when nothing is recording, so accepting before
            // any recording returns the empty temp file path.
            StopRecording();
            FreeResources();

            RemoveWindowSetup();
            var intent = new Intent();
            intent.PutExtra(FilePath, _filePath);
            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Called when the surface has been created.
        /// </summary>
        /// <param name="holder">The surface in use.</param>
        public void SurfaceCreated(ISurfaceHolder holder)
        {
            SetupCameraPreview();
        }

        /// <summary>
        /// Called when the size of the surface has changed.
        /// </summary>
        /// <param name="holder">The surface in use.</param>
        /// <param name="format">The format of the surface.</param>
        /// <param name="width">The width of the surface.</param>
        /// <param name="height">The height of the surface.</param>
        public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
        {
        }

        /// <summary>
        /// Called when the surface has been destroyed.
        /// </summary>
        /// <param name="holder">The surface in use.</param>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            // Releasing the camera here is required because the preview surface is gone;
            // SurfaceCreated reacquires it.
            FreeResources();
        }

        /// <summary>
        /// Handles when an info event occurs on this instance.
        /// </summary>
        /// <param name="mr">The media recorder that signaled the event.</param>
        /// <param name="what">The tye of event that occurred.</param>
        /// <param name="extra">An extra parameter associated with this event.</param>
        public void OnInfo(MediaRecorder mr, [GeneratedEnum] MediaRecorderInfo what, int extra)
        {
            if (what == MediaRecorderInfo.MaxDurationReached)
            {
                StopRecording();
                // Forces the display to the full 02:00, because the tick counter may lag behind
                // the recorder's own limit.
                UpdateTimeText(VideoTimeLimitInMilliseconds);
            }
        }
    }
}
