/*
 * Hosts a camera preview inside a ViewGroup whose single SurfaceView child fills the whole view.
 * Assigning PreviewCamera reads the camera's supported preview sizes and requests a layout, and
 * OnMeasure then picks the closest size for the view. SurfaceChanged applies that size and starts
 * the preview, and SurfaceDestroyed stops and releases the camera. SwitchCamera repeats the attach
 * and sizing steps for a new camera on an existing surface.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Camera = Android.Hardware.Camera;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.Sketch.SketchCam
{
	public class SketchCamPreview : ViewGroup, ISurfaceHolderCallback
	{
		private SurfaceView _surfaceView = null;
		private ISurfaceHolder _holder = null;
		private Android.Hardware.Camera.Size _previewSize;
        private System.Collections.Generic.IList<Android.Hardware.Camera.Size> _supportedPreviewSizes;
        private Android.Hardware.Camera _camera;

        public static Int32 WidthDifference { get; set; }
        public static Int32 HeightDifference { get; set; }

        public Camera PreviewCamera
        {
            get { return _camera; }
            set
            {
                _camera = value;
                // Only a non-null camera refreshes the supported sizes; assigning null keeps the
                // old list.
                if (_camera != null)
                {
                    _supportedPreviewSizes = PreviewCamera.GetParameters().SupportedPreviewSizes;
                    RequestLayout();
                }
            }
        }

        private String TAG = "SketchCamPreview";

		public SketchCamPreview(Context context) : base(context)
		{
			_surfaceView = new SurfaceView(context);
			AddView(_surfaceView);
			SetBackgroundColor(Color.Black);
			_holder = _surfaceView.Holder;
			_holder.AddCallback(this);
			_holder.SetType(SurfaceType.PushBuffers);
		}

        public void SwitchCamera(Camera camera)
        {
            // Goes through the property first so the supported sizes belong to the new camera
            // before a size is chosen below.
            PreviewCamera = camera;

            try
            {
                camera.SetPreviewDisplay(_holder);
            }
            catch (Java.IO.IOException exception)
            {
                // A failed attach is logged and the sizing steps still run.
                Log.Error(TAG, "IOException caused by setPreviewDisplay()", exception);
            }

            Camera.Parameters parameters = camera.GetParameters();
            // Pick a size this camera supports for the current view size.
            _previewSize = GetOptimalPreviewSize(_supportedPreviewSizes, Width, Height);
            // The size is written to a parameters object and only takes effect when passed back
            // through SetParameters.
            parameters.SetPreviewSize(_previewSize.Width, _previewSize.Height);
            RequestLayout();

            camera.SetParameters(parameters);
        }

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int width = ResolveSize(SuggestedMinimumWidth, widthMeasureSpec);
			int height = ResolveSize(SuggestedMinimumHeight, heightMeasureSpec);
			SetMeasuredDimension(width, height);


			// Before any camera is assigned there are no sizes, and _previewSize keeps its earlier
			// value.
			if (_supportedPreviewSizes != null)
			{
				_previewSize = GetOptimalPreviewSize(_supportedPreviewSizes, width, height);
			}
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			if (changed && ChildCount > 0)
			{
				View child = GetChildAt(0);

				int width = r - l;
				int height = b - t;

				int previewWidth = width;
				int previewHeight = height;

				if (_previewSize != null)
				{
					previewWidth = _previewSize.Width;
					previewHeight = _previewSize.Height;
				}

                // The child always fills this view's full bounds.
                child.Layout(0, 0, width, height);
			}
		}

		public void SurfaceCreated(ISurfaceHolder holder)
		{
			try
			{
				// With no camera assigned yet nothing is attached here; SwitchCamera attaches a
				// later camera to _holder.
				if (PreviewCamera != null)
				{
					PreviewCamera.SetPreviewDisplay(holder);
				}
			}
			catch (Java.IO.IOException exception)
			{
				Log.Error(TAG, "IOException caused by setPreviewDisplay()", exception);
			}
		}

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            if (PreviewCamera != null)
            {
                // Any exception from stopping or releasing is swallowed, and the camera is cleared
                // only if both calls succeed.
                try
                {
                    PreviewCamera.StopPreview();
                    PreviewCamera.Release();
                    PreviewCamera = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// Picks the size whose height is nearest h among those within 0.1 of the view's aspect
        /// ratio. For a 1920x1080 view with sizes 640x480, 1280x720 and 1920x1080, 640x480 is
        /// skipped and 1920x1080 wins with difference 0. An empty list returns null.
        /// </summary>
        private Android.Hardware.Camera.Size GetOptimalPreviewSize(System.Collections.Generic.IList<Android.Hardware.Camera.Size> sizes, int w, int h)
        {
            const double ASPECT_TOLERANCE = 0.1;
            double targetRatio = (double)w / h;

            if (sizes == null) return null;

            Android.Hardware.Camera.Size optimalSize = null;
            double minDiff = double.MaxValue;

            int targetHeight = h;

            // Try to find an size match aspect ratio and size
            foreach (Android.Hardware.Camera.Size size in sizes)
            {
                double ratio = (double)size.Width / size.Height;
                // 4:3 (1.333) against 16:9 (1.778) differs by 0.44, well past the 0.1 tolerance.
                if (Math.Abs(ratio - targetRatio) > ASPECT_TOLERANCE) continue;

                if (Math.Abs(size.Height - targetHeight) < minDiff)
                {
                    optimalSize = size;
                    minDiff = Math.Abs(size.Height - targetHeight);
                }
            }

            // Cannot find the one match the aspect ratio, ignore the requirement
            if (optimalSize == null)
            {
                // When no size matches the ratio, the nearest height is taken regardless of shape.
                minDiff = double.MaxValue;
                foreach (Android.Hardware.Camera.Size size in sizes)
                {
                    if (Math.Abs(size.Height - targetHeight) < minDiff)
                    {
                        optimalSize = size;
                        minDiff = Math.Abs(size.Height - targetHeight);
                    }
                }
            }
            return optimalSize;
        }

        /// <summary>
        /// Applies the size last chosen by OnMeasure or SwitchCamera, then starts the preview.
        /// </summary>
        public void SurfaceChanged(ISurfaceHolder holder, Format format, int w, int h)
        {
            Camera.Parameters parameters = PreviewCamera.GetParameters();
            parameters.SetPreviewSize(_previewSize.Width, _previewSize.Height);
            RequestLayout();

            PreviewCamera.SetParameters(parameters);
            PreviewCamera.StartPreview();
        }
	}
}
