/*
 * Shows an image fitted to the view and lets the user pinch-zoom it. Zoom ranges from the fitted
 * scale up to five times that scale, and panning follows the pinch focus point. Measuring computes
 * the fitted base scale and centering offset and stores them in fields. The scale callbacks then
 * clamp every zoom and pan against those fields so that the enlarged image keeps covering its
 * fitted frame. Touch events go to the scale detector first and then to any listener set from
 * outside.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
    public class ZoomableImageView : ImageView, View.IOnTouchListener, ScaleGestureDetector.IOnScaleGestureListener
    {
        private const float MaxZoom = 5f;
        /// <summary>
        /// The image matrix is 3x3, so GetValues needs nine slots.
        /// </summary>
        private const int MatrixValuesCount = 9;

        private ScaleGestureDetector _scaleDetector;
        private IOnTouchListener _touchListener;

        private float _baseScale;
        private int _baseWidth, _baseHeight;
        private int _baseTranslationX, _baseTranslationY;
        private float _prevFocusX, _prevFocusY;

        public ZoomableImageView(Context context) : base(context)
        {
            Initialize();
        }

        public ZoomableImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ZoomableImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        protected ZoomableImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Goes through the override below, which registers this view as its own listener
            // without storing it as the external one.
            SetOnTouchListener(this);
            _scaleDetector = new ScaleGestureDetector(Context, this);
            SetScaleType(ScaleType.Matrix);
            SetBackgroundColor(Color.Transparent);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            _scaleDetector.OnTouchEvent(e);
            _touchListener?.OnTouch(v, e);
            // Every touch is reported as consumed, whatever the detector or external listener did
            // with it.
            return true;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (Drawable != null && MeasuredWidth != 0 && MeasuredHeight != 0)
            {
                int width;
                int height;

                // In portrait the image fills the width, and in landscape it fills the height; the
                // other side keeps the drawable's aspect ratio, using integer division. Worked
                // example: a 1080x1500 view with a 2000x1000 drawable in portrait gives width
                // 1080, height 540, base scale 0.54, X offset 0 and Y offset 480.
                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    width = MeasuredWidth;
                    height = (width * Drawable.IntrinsicHeight) / Drawable.IntrinsicWidth;
                }
                else
                {
                    height = MeasuredHeight;
                    width = (height * Drawable.IntrinsicWidth) / Drawable.IntrinsicHeight;
                }

                _baseHeight = height;
                _baseWidth = width;
                _baseScale = (float)_baseHeight / Drawable.IntrinsicHeight;
                _baseTranslationX = (MeasuredWidth - _baseWidth) / 2;
                _baseTranslationY = (MeasuredHeight - _baseHeight) / 2;

                Matrix m = new Matrix(ImageMatrix);
                // SetScale replaces any earlier zoom and pan, so each measure pass resets the
                // image to its fitted position.
                m.SetScale(_baseScale, _baseScale);
                m.PostTranslate(_baseTranslationX, _baseTranslationY);
                ImageMatrix = m;
            }
        }

        public override void SetOnTouchListener(IOnTouchListener l)
        {
            // This view is always the listener actually registered; an outside listener is only
            // stored and called from OnTouch.
            base.SetOnTouchListener(this);
            if (l != this)
            {
                _touchListener = l;
            }
        }

        public bool OnScale(ScaleGestureDetector detector)
        {
            float scaleFactor = GetBoundedScaleFactor(detector);

            Matrix m = new Matrix(ImageMatrix);
            m.PostScale(scaleFactor, scaleFactor, detector.FocusX, detector.FocusY);

            // Both bounds are computed from the just-scaled matrix with the previous focus still
            // stored. The focus fields are updated only after that, so the pan delta reflects the
            // focus movement since the last event.
            float dx = GetBoundedTranslationX(detector, m);
            float dy = GetBoundedTranslationY(detector, m);

            _prevFocusX = detector.FocusX;
            _prevFocusY = detector.FocusY;

            m.PostTranslate(dx, dy);
            ImageMatrix = m;

            return true;
        }

        private float GetBoundedScaleFactor(ScaleGestureDetector detector)
        {
            float[] values = new float[MatrixValuesCount];
            ImageMatrix.GetValues(values);
            float currentScale = values[Matrix.MscaleX];
            float targetScale = detector.ScaleFactor * currentScale;

            // Worked example: base scale 0.54 gives a cap of 2.7. With a current scale of 2.5 and
            // a gesture factor of 1.2, the target 3.0 is clamped to 2.7, and the method returns
            // 2.7 / 2.5 = 1.08. Dividing by the current scale turns the clamped absolute scale
            // into the relative factor that PostScale needs.
            return Math.Max(_baseScale, Math.Min(targetScale, _baseScale * MaxZoom)) / currentScale;
        }

        private float GetBoundedTranslationX(ScaleGestureDetector detector, Matrix matrix)
        {
            float[] values = new float[MatrixValuesCount];
            matrix.GetValues(values);

            float focusDelta = detector.FocusX - _prevFocusX;
            float translateX = values[Matrix.MtransX];
            float scale = values[Matrix.MscaleX];

            float nextTranslate = translateX + focusDelta;
            // The lower bound lets the image move left only by the extra width that zoom added.
            // Worked example: base width 1080, zoom twice the base, X offset 0 gives bounds -1080
            // to 0, so the 2160 px image always covers the fitted frame.
            float lowerBound = -(_baseWidth * (scale / _baseScale) - _baseWidth) + _baseTranslationX;
            float upperBound = _baseTranslationX;

            float boundAdjustedTranslate = Math.Max(lowerBound, Math.Min(nextTranslate, upperBound));

            // Returns the correction to post-translate, not the final position.
            return boundAdjustedTranslate - translateX;
        }

        private float GetBoundedTranslationY(ScaleGestureDetector detector, Matrix matrix)
        {
            float[] values = new float[MatrixValuesCount];
            matrix.GetValues(values);

            float focusDelta = detector.FocusY - _prevFocusY;
            float translateY = values[Matrix.MtransY];
            float scale = values[Matrix.MscaleY];

            float nextTranslate = translateY + focusDelta;
            // The same bound as for X, applied with the fitted height and the Y offset.
            float lowerBound = -(_baseHeight * (scale / _baseScale) - _baseHeight) + _baseTranslationY;
            float upperBound = _baseTranslationY;

            float boundAdjustedTranslate = Math.Max(lowerBound, Math.Min(nextTranslate, upperBound));

            return boundAdjustedTranslate - translateY;
        }

        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            // Resetting the stored focus at gesture start makes the first OnScale apply no pan
            // delta.
            _prevFocusX = detector.FocusX;
            _prevFocusY = detector.FocusY;
            return true;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
        }
    }
}
