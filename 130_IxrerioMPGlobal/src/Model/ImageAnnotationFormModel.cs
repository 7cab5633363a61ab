/*
 * Holds the state behind an image annotation dialog: the image being annotated, placed on a padded
 * white canvas, plus an annotation layer of the same padded size, the current drawing settings,
 * and an undo/redo history kept in an AnnotationControlModel. Add, remove, undo, redo and clear
 * requests, and the three history events, are passed straight through to that inner control. Font
 * changes go out through the FontSettingsChanged callback. The finished layer is fetched through
 * GetMergedAnnotationsAsImageSource, and a view must assign both.
 */
namespace Ixrerio.MP.Global.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Core.Sys;

    using Ixrerio.Busi;

    public class ImageAnnotationFormModel : IModel
    {
        /// <summary>
        /// Owns the stroke list and the undo/redo history; every annotation operation here and the
        /// UndoRedoChanged, AnnotationAdded and AnnotationRemoved events all go to this one
        /// instance.
        /// </summary>
        private readonly AnnotationControlModel _annotationControl = new AnnotationControlModel();
        private BitmapSource _baseImage;

        private string _fontName = "Arial";
        private int _fontSize = 14;
        private bool _transparentTextBackground = true;

        private AnnotationDrawType _currentDrawMode;

        public ImageAnnotationFormModel([NotNull] BitmapSource baseImageSource)
        {
            CommonInit(baseImageSource, null);
        }

        /// <summary>
        /// Provide an ImageAnnotationFormModel from an image.
        /// </summary>
        /// <param name="baseImageSource">Image to annotate</param>
        /// <param name="annotationLayer">Existing annotations</param>
        public ImageAnnotationFormModel([NotNull] BitmapSource baseImageSource, ImageSource annotationLayer)
        {
            CommonInit(baseImageSource, annotationLayer);
        }

        /// <summary>
        /// Both constructors end here. Pen and fill defaults are set first, then the font list, and
        /// SetImage runs last because it stores the image that CalculateAnnotationLayerSize reads.
        /// </summary>
        private void CommonInit(BitmapSource baseImageSource, ImageSource annotationLayer)
        {
            LineColor =
                TextColor = EllipseBorderColor = RectBorderColor = Colors.Black;
            EllipseFillColor = RectFillColor = Colors.Transparent;
            EllipseBorderThickness =
                LineWidth = RectBorderThickness = 2;
            InitializeFontList();
            SetImage(baseImageSource, annotationLayer);
        }

        private void InitializeFontList()
        {
            AvailableFonts = new List<string>();

            foreach (var fontFamily in Fonts.SystemFontFamilies)
            {
                AvailableFonts.Add(fontFamily.Source);
            }
        }

        #region Public Methods

        /// <summary>
        /// Returns null when no view has assigned GetMergedAnnotationsAsImageSource; otherwise the
        /// merged layer comes entirely from that delegate.
        /// </summary>
        public BitmapSource GetNewAnnotatedImageLayer()
        {
            BitmapSource newImage = null;
            if (GetMergedAnnotationsAsImageSource != null)
                newImage = GetMergedAnnotationsAsImageSource();

            return newImage;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Pads the base image by 100 units on every side: an 800 by 600 image gives a 1000 by 800
        /// layer. Width and Height are device-independent sizes, and _baseImage must already be set
        /// by SetImage.
        /// </summary>
        internal Size CalculateAnnotationLayerSize()
        {
            var layerWidth = _baseImage.Width + 200;
            var layerHeight = _baseImage.Height + 200;

            return new Size(layerWidth, layerHeight);
        }

        internal void AddAnnotation(object annotationObj, AnnotationDrawType type)
        {
            var annotation = new DrawStrokeModel() { Annotation = annotationObj, AnnotationType = type };
            AddAnnotation(annotation);
        }

        internal void AddAnnotation(DrawStrokeModel annotation)
        {
            _annotationControl.Add(annotation);
        }

        /// <summary>
        /// The CanUndo check turns a call on an empty history into a no-op; Redo below is guarded
        /// the same way.
        /// </summary>
        internal void Undo()
        {
            if (_annotationControl.CanUndo) { _annotationControl.Undo(); }
        }

        internal void Redo()
        {
            if (_annotationControl.CanRedo) { _annotationControl.Redo(); }
        }

        /// <summary>
        /// Clearing is recorded as a Clear-type entry with a placeholder object. It goes through
        /// the same Add path as drawn annotations rather than emptying the list.
        /// </summary>
        internal void Clear()
        {
            AddAnnotation(new object(), AnnotationDrawType.Clear);
        }

        internal void RemoveAnnotation(object annotation)
        {
            _annotationControl.RemoveStrokeContent(annotation);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Filled once during construction with the family name of each installed system font; the
        /// default FontName is not checked against it.
        /// </summary>
        internal List<string> AvailableFonts { get; private set; }

        #endregion

        #region Public Properties

        public AnnotationDrawType CurrentDrawMode
        {
            get { return _currentDrawMode; }
            set { _currentDrawMode = value; }
        }

        public Color LineColor { get; set; }
        public Color TextColor { get; set; }
        public Color EllipseBorderColor { get; set; }
        public Color RectBorderColor { get; set; }
        public Color EllipseFillColor { get; set; }
        public Color RectFillColor { get; set; }

        public int LineWidth { get; set; }

        internal int RectBorderThickness { get; set; }
        internal int EllipseBorderThickness { get; set; }

        /// <summary>
        /// Each font setter raises FontSettingsChanged only when the value actually changes, and
        /// the callback always receives all three current font settings.
        /// </summary>
        public string FontName
        {
            get { return _fontName; }
            set
            {
                if (_fontName == value) return;
                _fontName = value;
                OnFontSettingsChanged();
            }
        }

        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value) return;
                _fontSize = value;
                OnFontSettingsChanged();
            }
        }

        public bool TransparentTextBackground
        {
            get { return _transparentTextBackground; }
            set
            {
                if (_transparentTextBackground == value) return;
                _transparentTextBackground = value;
                OnFontSettingsChanged();
            }
        }

        public bool CanUndo
        {
            get { return _annotationControl.CanUndo; }
        }

        public bool CanRedo
        {
            get { return _annotationControl.CanRedo; }
        }

        public bool DialogAccepted { get; set; }

        internal ImageSource BackgroundImage { get; private set; }
        internal ImageSource AnnotationLayer { get; private set; }

        internal IList<DrawStrokeModel> AnnotationList
        {
            get { return _annotationControl.Strokes; }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Handlers are attached to the inner control's event rather than stored here, and the two
        /// events below work the same way.
        /// </summary>
        internal event Action UndoRedoChanged
        {
            add { _annotationControl.UndoRedoChanged += value; }
            remove { _annotationControl.UndoRedoChanged -= value; }
        }

        public delegate void FontSettingsChangedDelegate(String font, int size, bool useTransparent);

        #endregion

        #region Internal Events

        internal event Action<DrawStrokeModel> AnnotationAdded
        {
            add { _annotationControl.AnnotationAdded += value; }
            remove { _annotationControl.AnnotationAdded -= value; }
        }

        internal event Action<DrawStrokeModel> AnnotationRemoved
        {
            add { _annotationControl.AnnotationRemoved += value; }
            remove { _annotationControl.AnnotationRemoved -= value; }
        }

        #endregion

        #region Internal EventHandlers

        /// <summary>
        /// Both fields are assigned from outside. While they are unset, font changes go unreported
        /// and GetNewAnnotatedImageLayer returns null.
        /// </summary>
        internal FontSettingsChangedDelegate FontSettingsChanged;
        internal Func<BitmapSource> GetMergedAnnotationsAsImageSource;

        #endregion

        #region Private Methods

        private void OnFontSettingsChanged()
        {
            if (FontSettingsChanged != null)
                FontSettingsChanged(_fontName, _fontSize, TransparentTextBackground);
        }

        /// <summary>
        /// With no existing layer, an empty RenderTargetBitmap of the padded size is created at 96
        /// dpi; Convert.ToInt32 rounds fractional sizes to the nearest integer, with halves going
        /// to even.
        /// </summary>
        private void SetImage(BitmapSource baseImage, ImageSource annotationLayerImage)
        {
            _baseImage = baseImage;

            var size = CalculateAnnotationLayerSize();
            if (annotationLayerImage == null)
                annotationLayerImage = new RenderTargetBitmap(Convert.ToInt32(size.Width), Convert.ToInt32(size.Height), 96, 96, PixelFormats.Default);

            AnnotationLayer = annotationLayerImage;

            CreateBackgroundImage();
        }

        /// <summary>
        /// Builds a white rectangle over the whole padded area and draws the base image on top at
        /// offset (100, 100), matching the margin from CalculateAnnotationLayerSize. For an 800 by
        /// 600 image, the image spans (100, 100) to (900, 700).
        /// </summary>
        private void CreateBackgroundImage()
        {
            var size = CalculateAnnotationLayerSize();
            var drawingGroup = new DrawingGroup();

            // Create white background frame
            var white_background = new GeometryDrawing(Brushes.White,
                                                       new Pen(Brushes.White, 0.0),
                                                       new RectangleGeometry(new Rect(size)));
            drawingGroup.Children.Add(white_background);

            // Create frame for adding image
            var contentArea = new Rect(100, 100, _baseImage.Width, _baseImage.Height);

            // add image to frame
            var imageDrawing = new ImageDrawing(_baseImage, contentArea);
            drawingGroup.Children.Add(imageDrawing);

            // create a image based on all previous drawings.
            var imageSource = new DrawingImage(drawingGroup);
            // Freezing makes the DrawingImage unmodifiable, so it can be shared across threads.
            imageSource.Freeze();
            BackgroundImage = imageSource;
        }

        #endregion
    }
}
