/*
 * An image view that records finger strokes as one path and draws it over its image, and exports
 * what is shown as PNG bytes. A touch-down starts a new subpath, and move and up events extend it
 * with straight segments. On save, the exported bytes are stored beside the base view state in a
 * bundle. On restore, they are decoded into a bitmap that becomes the image, with its scale type
 * chosen from where its black pixels reach. Export reads the view's drawing cache, so the restored
 * image and new strokes come out together.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Utilities
{
    public class Signature : ImageView
    {
        private const string SavedInstanceStateKey = "SavedInstanceState";
        private const string SignatureBytesKey = "SignatureBytes";

        /// <summary>
        /// Set only when saved state is restored; strokes drawn by touch live in _path.
        /// </summary>
        private Bitmap _bitmap;
        private Paint _paint = new Paint();
        private Android.Graphics.Path _path = new Android.Graphics.Path();

        public Signature(Context context) : base(context)
        {
            Initialize();
        }

        public Signature(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public Signature(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        protected override void OnDraw(Canvas canvas)
        {
            // The base class draws the restored bitmap first, so strokes appear on top of it.
            base.OnDraw(canvas);
            canvas.DrawPath(_path, _paint);
        }

        protected override IParcelable OnSaveInstanceState()
        {
            var state = base.OnSaveInstanceState();

            var bundle = new Bundle();
            // The base state is nested under its own key so restore can unwrap it for the base
            // class.
            bundle.PutParcelable(SavedInstanceStateKey, state);
            bundle.PutByteArray(SignatureBytesKey, GetSignatureBytes());

            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            var bundle = state as Bundle;
            if (bundle != null)
            {
                // The base class must get back its own state object. Passing the wrapping bundle
                // would fail its state-type check.
                state = (IParcelable)bundle.GetParcelable(SavedInstanceStateKey);

                var sigBytes = bundle.GetByteArray(SignatureBytesKey);
                if (sigBytes != null)
                {
                    _bitmap = BitmapFactory.DecodeByteArray(sigBytes, 0, sigBytes.Length);
                    // Posted so the sizing runs after layout, when Width and Height hold real
                    // values instead of possibly zero at restore time.
                    Post(UpdateSignatureSize);
                }
            }

            base.OnRestoreInstanceState(state);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The base result is ignored, and this view consumes every down, move and up event
            // itself.
            base.OnTouchEvent(e);

            var x = e.GetX();
            var y = e.GetY();

            switch (e.Action)
            {
                case (MotionEventActions.Down):
                    // Each down event starts a separate subpath, so lifting the finger does not
                    // join strokes.
                    _path.MoveTo(x, y);
                    break;

                case (MotionEventActions.Move):
                case (MotionEventActions.Up):
                    _path.LineTo(x, y);
                    break;

                default:
                    // Any other action, such as cancel, leaves the path as it is and skips the
                    // redraw.
                    return false;
            }
        
            Invalidate();
            return true;
        }

        public byte[] GetSignatureBytes()
        {
            // Either a restored bitmap or at least one stroke is enough for export.
            if (_bitmap == null && _path.IsEmpty)
            {
                // We don't have a bitmap from the restored state and nothing has been drawn
                // so return null to indicate that there is no signature content
                return null;
            }

            // The drawing cache renders the whole view at its current size, including the image
            // and the strokes.
            DrawingCacheEnabled = true;
            using (MemoryStream memStream = new MemoryStream())
            {
                // PNG is lossless, so the quality argument of 0 is ignored.
                DrawingCache.Compress(Bitmap.CompressFormat.Png, 0, memStream);
                return memStream.ToArray();
            }
        }

        #region Private methods
        private void Initialize()
        {
            _paint.Color = Color.Black;
            // Width is in pixels; round joins and antialiasing keep corners and curves smooth.
            _paint.StrokeWidth = 5;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeJoin = Paint.Join.Round;
            _paint.AntiAlias = true;
        }

        private void UpdateSignatureSize()
        {
            var edges = FindOutermostEdgesOfSignature();
            // If any black pixel sits beyond the view's width or height, CenterInside shrinks the
            // image to fit. Otherwise Matrix shows it unscaled from the top-left. For example, a
            // black pixel at x = 900 in a view 800 wide selects CenterInside.
            var scaleType =
                (edges.RightEdge > Width || edges.BottomEdge > Height)
                    ? ImageView.ScaleType.CenterInside
                    : ImageView.ScaleType.Matrix;

            SetScaleType(scaleType);
            SetImageBitmap(_bitmap);
        }

        /// <summary>
        /// Reads all pixels into one array and scans them row by row, mapping index i to x = i %
        /// width and y = i / width. For example, with width 100, i = 250 gives x 50 and y 2. Only
        /// exact opaque black counts, so antialiased gray pixels are ignored. With no bitmap or no
        /// black pixel, both edges stay 0.
        /// </summary>
        private Edges FindOutermostEdgesOfSignature()
        {
            var rightEdge = 0;
            var bottomEdge = 0;

            if (_bitmap != null && _bitmap.Width > 0 && _bitmap.Height > 0)
            {
                var width = _bitmap.Width;
                var height = _bitmap.Height;
                var numPixels = width * height;
                var pixels = new int[numPixels];

                _bitmap.GetPixels(pixels, 0, width, 0, 0, width, height);

                for (var i = 0; i < numPixels; i++)
                {
                    if (pixels[i] == (int)Color.Black)
                    {
                        var x = i % width;
                        var y = i / width;
                        if (x > rightEdge)
                        {
                            rightEdge = x;
                        }
                        if (y > bottomEdge)
                        {
                            bottomEdge = y;
                        }
                    }
                }
            }

            return new Edges()
            {
                RightEdge = rightEdge,
                BottomEdge = bottomEdge,
            };
        }

        private struct Edges
        {
            public int RightEdge { get; set; }
            public int BottomEdge { get; set; }
        }
        #endregion
    }
}
