/*
 * An Android ImageView that shows a photo and lets the user draw annotations over it by touch,
 * then flattens photo and annotations into one bitmap at the photo's own resolution. Touch events
 * drive one in-progress annotation: the current AnnotationFactory creates it on press, it is
 * updated on drag, and on release it goes to the AnnotationLayer and NotifyFinishedAnnotation
 * fires. The layer and its AnnotationLayerContext hold the finished annotations, the view and
 * bitmap sizes, and the rectangle where the scaled photo actually appears; that rectangle clips
 * drawing and bounds edits. Initialize must run before layout so the bitmap size is known when
 * OnSizeChanged computes the displayed rectangle, and Store and Retrieve carry this state through
 * a Bundle.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.IO;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Glide;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations
{
    public class AnnotateImageView : ImageView, IBundleStorage
    {
        /// <summary>
        /// Unlike the other keys written by Store, the keys for the tool and the colour are not
        /// prefixed with the uniqueId.
        /// </summary>
        private const string CurrentAnnotationFactoryKey = "CurrentAnnotationFactory";
        private const string CurrentColorKey = "CurrentColor";

        private AnnotationLayer _annotationLayer;
        /// <summary>
        /// This is the annotation being drawn right now. It is not in the layer until
        /// EndAnnotation, so OnDraw paints it separately on top of the finished ones.
        /// </summary>
        private IAnnotationDrawable _currentAnnotation;
        private readonly Context _context;
        private string _originalImagePath;
        /// <summary>
        /// When true, CanClear reports true even when there are no annotations to undo.
        /// </summary>
        private bool _isOriginalImageAnnotation;

        public IAnnotationFactory AnnotationFactory { get; set; }
        public Color AnnotationColor { get; set; }
        public bool EditEnabled { get; set; }
        public NotifyFinishedAnnotationDelegate NotifyFinishedAnnotation { get; set; }
        public NotifyBeginAnnotationDelegate NotifyBeginAnnotation { get; set; }
        /// <summary>
        /// Raised when the text tool is pressed, and nothing is created at that point; a text
        /// annotation is only built in AddTextAnnotation.
        /// </summary>
        public NotifyBeginAnnotationDelegate NotifyBeginTextAnnotation { get; set; }
        public NotifyOnSizeChangedDelegate NotifyOnSizeChanged { get; set; }

        public delegate void NotifyBeginAnnotationDelegate(float x, float y);
        public delegate void NotifyFinishedAnnotationDelegate();
        /// <summary>
        /// Receives the current text annotation's origin after it has been rescaled to a new view
        /// size.
        /// </summary>
        public delegate void NotifyOnSizeChangedDelegate(float newTextX, float newTextY);

        public Rect ImageBounds
        {
            get
            {
                // This is the rectangle, in view pixels, where the letterboxed photo is drawn. It
                // only has a useful value after OnSizeChanged has run CalcDisplayedSize.
                return _annotationLayer.LayerContext.DisplayedRect;
            }
        }

        /// <summary>
        /// The tool size is kept by the layer as a float. Annotation factories receive it truncated
        /// to int, and ShiftTextIntoImageBounds uses three times it as padding.
        /// </summary>
        public float LineWidth
        {
            get
            {
                return _annotationLayer.CurrentToolSize;
            }
            set
            {
                _annotationLayer.CurrentToolSize = value;
            }
        }

        public AnnotateImageView(Context context) : base(context)
        {
            _context = context;
        }

        public AnnotateImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
        }

        public AnnotateImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
        }

        protected AnnotateImageView(IntPtr javaRef, JniHandleOwnership transfer) : base(javaRef, transfer)
        {
        }

        protected override void OnFinishInflate()
        {
            // The layer is created here rather than in the constructors, so every member backed by
            // it (ImageBounds, LineWidth, touch and size handling) relies on the view having been
            // inflated.
            base.OnFinishInflate();

            // set the initial state for the modal
            _annotationLayer = new AnnotationLayer();
            EditEnabled = true;
            AnnotationFactory = new FreeformAnnotationFactory();
            SetAnnotationColor(Resource.Color.annotation_red);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Clipping to the displayed photo keeps strokes from painting over the letterbox
            // margins, including freeform strokes that are allowed to leave the bounds.
            canvas.ClipRect(ImageBounds);

            _annotationLayer.Draw(canvas);
            if (_currentAnnotation != null)
            {
                _currentAnnotation.Draw(canvas);
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            base.OnTouchEvent(e);

            // The method returns true even when editing is off, so the view keeps consuming the
            // gesture.
            if (! EditEnabled)
            {
                return true;
            }

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // While a text annotation is still current (added with endAnnotation false, or
                    // restored from a Bundle), a new press moves it instead of starting another
                    // annotation.
                    if (_currentAnnotation is TextAnnotation)
                    {
                        UpdateAnnotationAtPoint(new PointF(e.GetX(), e.GetY()));
                    }
                    else
                    {
                        BeginAnnotationAtPoint(new PointF(e.GetX(), e.GetY()));
                    }
                    break;
                case MotionEventActions.Move:
                    UpdateAnnotationAtPoint(new PointF(e.GetX(), e.GetY()));
                    break;
                case MotionEventActions.Up:
                    // Release commits the current annotation to the layer. For pending text, a tap
                    // commits it at the spot the press just moved it to.
                    EndAnnotation();
                    break;
            }

            // The view redraws after every handled event so the in-progress annotation follows the
            // finger.
            PostInvalidate();

            return true;
        }

        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            // Temporarily add the current annotation to the layer so it is scaled along with the others.
            // Afterwards, it is removed from the layer again.
            if (_currentAnnotation != null)
            {
                _annotationLayer.Add(_currentAnnotation);
            }

            // The new view size and the bitmap size set in Initialize together give the displayed
            // rectangle that ScaleOnContextChange compares against the previous one.
            _annotationLayer.LayerContext.ImageViewWidth = width;
            _annotationLayer.LayerContext.ImageViewHeight = height;
            _annotationLayer.LayerContext.CalcDisplayedSize();
            // Annotations only move here when the layer holds a previous context, which only
            // Retrieve sets.
            _annotationLayer.ScaleOnContextChange();
            if (_currentAnnotation != null)
            {
                // Undo removes the last entry in the list, which is the annotation added above, so
                // the current annotation leaves the layer again.
                _annotationLayer.Undo();
            }

            if (_currentAnnotation is TextAnnotation t)
            {
                NotifyOnSizeChanged?.Invoke(t.Origin.X, t.Origin.Y);
            }
        }

        public void Initialize(string originalImagePath, bool isOriginalImageAnnotation)
        {
            _originalImagePath = originalImagePath;
            _isOriginalImageAnnotation = isOriginalImageAnnotation;

            // The bitmap dimensions must be known before layout so that CalcDisplayedSize uses the
            // real aspect ratio; the context holds 1 for both until then.
            MediaUtils.GetDimensions(_originalImagePath, out var bitmapWidth, out var bitmapHeight);
            _annotationLayer.LayerContext.BitmapWidth = bitmapWidth;
            _annotationLayer.LayerContext.BitmapHeight = bitmapHeight;

            GlideLoadHelper.LoadImage(Context, _originalImagePath, this);
        }

        /// <summary>
        ///     Adds a text annotation.
        /// </summary>
        public void AddTextAnnotation(string text, float x, float y, bool endAnnotation = true)
        {
            var origin = new PointF(x, y);
            // The factory decides the type. If the current tool does not make a TextAnnotation,
            // the method returns at the check below without ending anything.
            _currentAnnotation = AnnotationFactory.CreateAnnotation(AnnotationColor, (int)_annotationLayer.CurrentToolSize, origin);
            var textAnnotation = _currentAnnotation as TextAnnotation;
            if (textAnnotation == null)
            {
                return;
            }

            // Text wraps at three quarters of the photo's displayed width, for example 600 px for
            // an 800 px wide image.
            textAnnotation.LineWidth = 0.75f * ImageBounds.Width();
            textAnnotation.Text = text;
            // Text that spills past the photo is moved back inside before it can be committed.
            if (!textAnnotation.IsTextWithinImageBounds(ImageBounds, origin))
            {
                var textBounds = textAnnotation.GetTextBounds(origin);
                ShiftTextIntoImageBounds(textBounds);
            }

            // With endAnnotation false the text stays current, so the next press moves it (see
            // OnTouchEvent) and the release that follows commits it.
            if (endAnnotation)
            {
                EndAnnotation();
            }
        }

        public void SetAnnotationColor(int colorId)
        {
            // Turns a colour resource id into the ARGB colour that new annotations receive.
            AnnotationColor = new Color(ContextCompat.GetColor(Context, colorId));
        }

        public void Undo()
        {
            if (_annotationLayer.Undo())
            {
                PostInvalidate();
            }
        }

        public bool CanUndo()
        {
            return _annotationLayer.CanUndo();
        }

        public bool CanClear()
        {
            // An annotation made on the original image can be cleared even when there is nothing
            // left to undo.
            return _annotationLayer.CanUndo() || _isOriginalImageAnnotation;
        }

        public void Clear()
        {
            _annotationLayer.Clear();
            PostInvalidate();
        }

        public bool IsImageModified()
        {
            // Here, modified only means that at least one annotation is in the layer; the
            // original-image flag plays no part.
            return CanUndo();
        }

        public Bitmap GetFlattenedAnnotation()
        {
            // The method returns null until Initialize has supplied a photo path.
            if (_originalImagePath == null)
            {
                return null;
            }
            var templatePath = ModelManager.CurrentProjectModel.PhotoAttachmentsCache;
            AnnotationLayerContext layerContext = _annotationLayer.LayerContext;

            // set up the output bitmap
            var outputWidth = layerContext.GetXScaleImageViewWidthFromBitmapWidth();
            // The output is the whole view scaled so that the displayed photo reaches its native
            // size. For example, a 1000x2000 view showing a 4000x3000 photo in a 1000x750
            // rectangle gives a width of ceil(1000*4000/1000)=4000 and a height of
            // ceil(2000*3000/750)=8000.
            var outputHeight = layerContext.GetYScaleImageViewHeightFromBitmapHeight();
            var outputStream =
                Bitmap.CreateBitmap(outputWidth, outputHeight, Bitmap.Config.Argb8888);
            var canvas = new Canvas(outputStream);

            // calculate where the original image should be drawn on the canvas, given the maximum size
            var imageLeft = (int)layerContext.GetLeftOfCenteredBitmapRelativeToSize(outputWidth);
            // Centring the native photo in that canvas matches the letterboxed layout; in the
            // example, (8000-3000)/2 gives a top of 2500 and the left is 0.
            var imageTop = (int)layerContext.GetTopOfCenteredBitmapRelativeToSize(outputHeight);

            // draw the original image
            var stream = File.ReadAllBytes(_originalImagePath);

            // The original file is decoded in full and recycled as soon as it has been drawn, to
            // release its pixel memory.
            var originalBitmap = MediaUtils.GetBitmap(stream);
            canvas.DrawBitmap(originalBitmap, imageLeft, imageTop, null);
            originalBitmap.Recycle();

            // scale annotations to current size
            _annotationLayer.Scale(layerContext.ImageViewWidth, layerContext.ImageViewHeight,
                outputWidth, outputHeight);

            // draw annotations
            _annotationLayer.Draw(canvas);

            // crop unnecessary parts of bitmap
            var finalOutputBitmap = Bitmap.CreateBitmap(outputStream, imageLeft, imageTop, layerContext.BitmapWidth,
                layerContext.BitmapHeight);
            // The crop is a separate bitmap, so the large full-view canvas can be recycled; the
            // caller receives only the photo-sized result.
            outputStream.Recycle();

            return finalOutputBitmap;
        }

        private void BeginAnnotationAtPoint(PointF point)
        {
            // For the text tool, a press only reports its point; the TextAnnotation itself is
            // created later by AddTextAnnotation.
            if(AnnotationFactory is TextAnnotationFactory)
            {
                NotifyBeginTextAnnotation?.Invoke(point.X, point.Y);
            }
            else
            {
                NotifyBeginAnnotation?.Invoke(point.X, point.Y);
                // The new annotation takes the current colour and the tool size truncated to int,
                // and it stays current until EndAnnotation.
                _currentAnnotation = AnnotationFactory.CreateAnnotation(AnnotationColor, (int)_annotationLayer.CurrentToolSize, point);
            }
        }

        private void UpdateAnnotationAtPoint(PointF point)
        {
            if (_currentAnnotation != null)
            {
                // Inside the photo every annotation follows the point. Outside it, only freeform
                // strokes keep extending (OnDraw clips them), while shapes and text stay at their
                // last position inside the bounds.
                if (PointWithinImageBounds(point))
                {
                    _currentAnnotation.Update(point);
                }
                else
                {
                    if (_currentAnnotation is FreeformAnnotation)
                    {
                        _currentAnnotation.Update(point);
                    }
                }
            }
            else
            {
                // A drag with no current annotation starts a freeform stroke at that point; the
                // other tools need a press to begin.
                if (AnnotationFactory is FreeformAnnotationFactory)
                {
                    BeginAnnotationAtPoint(point);
                }
            }
        }

        private void EndAnnotation()
        {
            if (_currentAnnotation != null)
            {
                // Committing pushes the annotation onto the end of the layer, so Undo removes
                // annotations in the reverse of the order they were finished.
                _annotationLayer.Add(_currentAnnotation);
                _currentAnnotation = null;
                NotifyFinishedAnnotation?.Invoke();
            }
        }

        private bool PointWithinImageBounds(PointF point)
        {
            // For text, the whole text box must fit at the point. For other annotations only the
            // point is tested, as a zero-size rectangle with truncated coordinates.
            var currentText = _currentAnnotation as TextAnnotation;
            if (currentText == null)
            {
                return ImageBounds.Contains(new Rect((int)point.X, (int)point.Y, (int)point.X, (int)point.Y));
            }

            return currentText.IsTextWithinImageBounds(ImageBounds, point);
        }

        private void ShiftTextIntoImageBounds(Rect textBounds)
        {
            var imageBounds = ImageBounds;
            var xAdjustment = 0;
            var yAdjustment = 0;
            // Padding is three times the tool size, for example 15 px at size 5. On each axis only
            // one side is corrected: left overflow is checked before right, and bottom overflow
            // before top.
            var padding = (int)_annotationLayer.CurrentToolSize * 3;
            if (textBounds.Left < imageBounds.Left)
            {
                // Example: a photo left edge of 100 and a text left edge of 80 give 100-80+15=35
                // px of shift to the right.
                xAdjustment = imageBounds.Left - textBounds.Left + padding;
            }
            else if (textBounds.Right > imageBounds.Right)
            {
                xAdjustment = imageBounds.Right - textBounds.Right - padding;
            }

            if (textBounds.Bottom > imageBounds.Bottom)
            {
                yAdjustment = imageBounds.Bottom - textBounds.Bottom - padding;
            }
            else if (textBounds.Top < imageBounds.Top)
            {
                yAdjustment = imageBounds.Top - textBounds.Top + padding;
            }

            textBounds.Offset(xAdjustment, yAdjustment);
            // The annotation is updated with the centre of the shifted box.
            _currentAnnotation.Update(new PointF(textBounds.CenterX(), textBounds.CenterY()));
        }

        public void Store(Bundle bundle, string uniqueId)
        {
            // Layer data goes under keys prefixed with uniqueId. An in-progress annotation is
            // saved only when it is text.
            bundle.PutBoolean(uniqueId + "EditEnabled", EditEnabled);

            _annotationLayer.Store(bundle, uniqueId + "AnnotationList");
            // The factory is written as a Parcelable, so any factory assigned to AnnotationFactory
            // must also implement IParcelable or this cast throws.
            bundle.PutParcelable(CurrentAnnotationFactoryKey, (IParcelable)AnnotationFactory);
            bundle.PutInt(CurrentColorKey, AnnotationColor.ToArgb());

            if (_currentAnnotation is TextAnnotation)
            {
                bundle.PutBoolean(uniqueId + "editingText", true);
                (_currentAnnotation as IBundleStorage)?.Store(bundle, uniqueId + "curannotation");
            }
        }

        public void Retrieve(Bundle bundle, string uniqueId)
        {
            EditEnabled = bundle.GetBoolean(uniqueId + "EditEnabled");

            _annotationLayer.Retrieve(bundle, uniqueId + "AnnotationList");
            // A stored object that is not an IAnnotationFactory leaves AnnotationFactory null.
            AnnotationFactory = bundle.GetParcelable(CurrentAnnotationFactoryKey) as IAnnotationFactory;
            AnnotationColor = new Color(bundle.GetInt(CurrentColorKey));
            bundle.PutInt(CurrentColorKey, AnnotationColor.ToArgb());

            // Text that was being edited is rebuilt as an empty TextAnnotation, filled from its
            // own prefixed keys and made current again, so the next press moves it.
            var editingText = bundle.GetBoolean(uniqueId + "editingText", false);
            if (editingText)
            {
                _currentAnnotation = new TextAnnotation();
                (_currentAnnotation as IBundleStorage)?.Retrieve(bundle, uniqueId + "curannotation");
            }
        }
    }
}
