using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Core.Busi;
using Core.UI;
using Core.UI.Converters;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Drawing;
using Core.Sys.Windows;
using Microsoft.Expression.Interactivity.Layout;
using Jalterel.Core.Calculations;
using Jalterel.Core.Report.Imaging;
using Ixrerio.Busi;
using Core.Data.Res;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Microsoft.Win32;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.UI.Global;
using Annotation = Ixrerio.Busi.Annotation;
using RotateFlipType = System.Drawing.RotateFlipType;

namespace Ixrerio.UI.Proj
{
    public partial class AnnotationView
    {
        /// <summary>
        /// Grey square handles drawn on AddAnnotation's start and end points; both are null
        /// whenever no pair exists, which RenderResizeHandlesForSelectedAnnotation checks so it
        /// never draws a second pair.
        /// </summary>
        private FrameworkElement _topLeftHandle;
        private FrameworkElement _bottomRightHandle;
        /// <summary>
        /// The canvas element that belongs to AddAnnotation; UpdateAddElement reshapes it while the
        /// annotation is drawn or resized.
        /// </summary>
        private FrameworkElement _addElement;
        /// <summary>
        /// The drawing surface holding annotation elements and handles; SetupCanvas creates it in
        /// code, and each photo update adds it back to _mainCanvas after the image.
        /// </summary>
        private Canvas _addCanvas;
        /// <summary>
        /// The transform helpers for the drawing canvas, the photo image and the main canvas;
        /// InitilizeIZoomable and InitilizeMainCanvasZoomable rebuild them whenever the layout is
        /// reset.
        /// </summary>
        private TransformElement<Canvas, Canvas> _addCanvasTransform;
        private TransformElement<Image, Canvas> _annotationImageTransform;
        private SizeableCanvas _mainCanvasTransform;
        /// <summary>
        /// Minimum text box extent, in canvas units, used on mouse up when a text drag moved less
        /// than 20 units along an axis.
        /// </summary>
        private const int MIN_TB_WIDTH = 100;
        private const int MIN_TB_HEIGHT = 100;
        /// <summary>
        /// Zoom ceiling passed to every transform helper; UpdateZoomButtons disables zoom-in once
        /// the main canvas scale equals it.
        /// </summary>
        private const double MAXZOOM = 4;
        /// <summary>
        /// Size slack in canvas units for GetImageHasMargin: dimensions closer than this count as
        /// equal, and layers smaller than this in either dimension are ignored.
        /// </summary>
        private const double TOLERANCE = 3;
        /// <summary>
        /// Padding added on every side of the main canvas when layer and image sizes differ, so its
        /// width and height each grow by 150.
        /// </summary>
        public const double ANNOTATION_MARGIN = 75d;
        /// <summary>
        /// Handle side length; with integer division each handle reaches 5 units either side of its
        /// point.
        /// </summary>
        private const int HANDLE_WIDTH = 10;
        private AnnotationPresenter _presenter;
        /// <summary>
        /// Set by ElementOnMouseLeftButtonDown; the next Canvas_MouseLeftButtonDown call clears it
        /// and returns at once, so a click already handled on an element is not also treated as a
        /// click on empty canvas.
        /// </summary>
        private bool _didClickOnElement;
        /// <summary>
        /// Filled by DeleteCursor on first use and reused afterwards.
        /// </summary>
        private static Cursor _deleteCursor;
        private const int ARBITRARY_NUMBER_GREATER_THAN_ZERO = 100;

        #region Dependency Properties
        /// <summary>
        /// Every change runs OnPhotoObjectChanged, which ignores values that are not PhotoObject
        /// instances.
        /// </summary>
        public static readonly DependencyProperty PhotoObjectProperty = DependencyProperty.Register("PhotoObject",
            typeof(IPhotoObject), typeof(AnnotationView), new PropertyMetadata(null, OnPhotoObjectChanged));

        public static readonly DependencyProperty NextImageCommandProperty = DependencyProperty.Register("NextImageCommand",
            typeof(ICommand), typeof(AnnotationView), null);

        /// <summary>
        /// Registered under the name InSingleView, which is the name bindings have to use.
        /// </summary>
        public static readonly DependencyProperty InSingleImageViewProperty = DependencyProperty.Register("InSingleView",
            typeof(bool), typeof(AnnotationView), null);

        public static readonly DependencyProperty PrevImageCommandProperty = DependencyProperty.Register("PrevImageCommand",
            typeof(ICommand), typeof(AnnotationView), null);

        public static readonly DependencyProperty ExportWithAnnotationsProperty = DependencyProperty.Register("ExportWithAnnotations",
            typeof(bool), typeof(AnnotationView), null);

        /// <summary>
        /// Defaults to false; OnReadOnlyChanged forwards every new value to the presenter.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
            typeof(bool), typeof(AnnotationView), new PropertyMetadata(false, OnReadOnlyChanged));
        #endregion Dependency Properties

        #region Properties
        //Presenter properties
        private double Angle { get { return Presenter.Angle;} set { Presenter.Angle = value; } }
        /// <summary>
        /// The getter lazily creates a presenter over an empty AnnotationModel, so reads before
        /// Initialize don't throw. If the old presenter had a photo, the setter copies that photo,
        /// its image, its validity flag and the view's read-only state into the new presenter. In
        /// every case it hooks UpdateRenderedHandles into the new presenter.
        /// </summary>
        public AnnotationPresenter Presenter
        {
            get
            {
                return _presenter ?? (_presenter = new AnnotationPresenter(new AnnotationModel(null)));
            }  
            set
            {
                var photo = _presenter?.PhotoObject;
                var img = _presenter?.AnnotationImage;
                // Validity becomes true when there was no presenter or its IsValidImage was null.
                var isValid = _presenter != null ? _presenter.IsValidImage ?? true : true;
                _presenter = value;
                _presenter.UpdateRenderedHandles = UpdateRenderedHandles;
                if (photo != null)
                {
                    _presenter.PhotoObject = photo;
                    _presenter.AnnotationImage = img;
                    _presenter.IsValidImage = isValid;
                    _presenter.IsReadOnly = IsReadOnly;
                }
            }
        }

        /// <summary>
        /// Kept on the presenter rather than on the view, so the Presenter setter can carry it over
        /// to a new presenter.
        /// </summary>
        public Image AnnotationImage
        {
            get { return Presenter.AnnotationImage; }
            set { Presenter.AnnotationImage = value; }
        }

        public bool IsAddCanvasFlippedSideways { get; set; }
        /// <summary>
        /// Set when a resize handle, or an element in Select mode, is pressed;
        /// Canvas_MouseLeftButtonDown reads it to decide whether to drop the current annotation and
        /// its handles, then clears it.
        /// </summary>
        private bool ElementSelected { get; set; }
        public bool Rotating { get { return Presenter.Rotating; } set { Presenter.Rotating = value; } }
        /// <summary>
        /// True from a drawing mouse-down until mouse up; Canvas_MouseMove tracks the pointer only
        /// while it is set.
        /// </summary>
        public bool IsAddingAnnotations { get; set; }

        /// <summary>
        /// Loads the delete cursor resource once and caches it. When the resource stream isn't
        /// found, Cursors.Hand is cached instead and returned on later calls too.
        /// </summary>
        private static Cursor DeleteCursor
        {
            get
            {
                if (_deleteCursor != null)
                {
                    return _deleteCursor;
                }

                _deleteCursor = Cursors.Hand;
                var resourceInfo = Application.GetResourceStream(new Uri("/Ixrerio.UI.Proj;component/Images/delete.cur", UriKind.Relative));
                if (resourceInfo != null)
                {
                    _deleteCursor = new Cursor(resourceInfo.Stream);
                }
                return _deleteCursor;
            }
        }

        /// <summary>
        /// The annotation currently being drawn, dragged or resized; the handles and
        /// UpdateAddElement read its start and end points.
        /// </summary>
        private Annotation AddAnnotation { get; set; }

        //Dependency properties
        public PhotoObject PhotoObject
        {
            get { return (PhotoObject) GetValue(PhotoObjectProperty); }
            set { SetValue(PhotoObjectProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool) GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool InSingleView
        {
            get { return (bool) GetValue(InSingleImageViewProperty); }
            set { SetValue(InSingleImageViewProperty, value); }
        }

        public ICommand NextImageCommand
        {
            get { return (ICommand) GetValue(NextImageCommandProperty); }
            set { SetValue(NextImageCommandProperty, value); }
        }

        public ICommand PrevImageCommand
        {
            get { return (ICommand) GetValue(PrevImageCommandProperty); }
            set { SetValue(PrevImageCommandProperty, value); }
        }
        #endregion Properties

        #region ICleanupable
        /// <summary>
        /// Detaches the handlers that Initialize and SetupCanvas attached; it needs Initialize to
        /// have run first, since _addCanvas is created there.
        /// </summary>
        public void Cleanup()
        {
            Presenter.ShowSaveFileDialog -= ShowSaveFileDialog;
            Presenter.PropertyChanged -= PresenterOnPropertyChanged;
            Presenter.AnnotationCollection.CollectionChanged -= AnnotationCollectionOnCollectionChanged;
            _addCanvas.MouseLeftButtonDown -= Canvas_MouseLeftButtonDown;
            _addCanvas.MouseMove -= Canvas_MouseMove;
            _addCanvas.MouseLeftButtonUp -= Canvas_MouseUp;
            _addCanvas.MouseEnter -= Canvas_MouseEnter;
        }
        #endregion ICleanupable

        /// <summary>
        /// True only when the photo's layer holds at least one annotation; a null anywhere along
        /// the chain counts as zero.
        /// </summary>
        private bool HasAnnotations => (PhotoObject?.AnnotationLayer?.AnnotationCollection?.Count ?? 0) > 0;

        /// <summary>
        /// Rebuilds the whole view for the current photo. It optionally decodes a fresh image,
        /// sizes the layer and both canvases, refills both canvases, rebuilds the transforms and
        /// reapplies the saved rotation, zoom and offset. The drawing canvas is added after the
        /// image, so it sits above it. RotateImage passes newPhoto false to keep the decoded image
        /// and the angle it just set.
        /// </summary>
        private void UpdatePhotoObject(bool newPhoto = true)
        {
            if (PhotoObject == null || !PhotoObject.IsInitialized)
            {
                return;
            }

            //Check to see if the photo has annotations embedded in the overall annotated version.
            var hasAnnotations = HasAnnotations;
            // HasMobileAnnotated becomes true when the layer has no annotations but annotation
            // bytes exist; with no layer, the previous value is kept. Example: an empty collection
            // plus non-null AnnotationBytes gives true, and one annotation gives false.
            Presenter.HasMobileAnnotated = PhotoObject.AnnotationLayer != null ? (!hasAnnotations && PhotoObject.AnnotationBytes != null) : Presenter.HasMobileAnnotated;

            // Fresh image load needs a new image.
            if (newPhoto)
            {
                // Has to follow the HasMobileAnnotated update, because the decode picks the merged
                // image when that flag is set.
                ConvertImageBytesToImageThenSizeImage();

                //Reset rotation for new photo
                Angle = 0;
            }

            // SetupAnnotationLayer has to run before SizeCanvas, which reads the layer's width and
            // height.
            SetupAnnotationLayer();
            SizeCanvas(hasAnnotations);

            // Both canvases are emptied; _addCanvas is itself a child of _mainCanvas and is added
            // back further down.
            _mainCanvas.Children.Clear();
            _addCanvas.Children.Clear();

            _mainCanvas.Children.Add(AnnotationImage);
            // Recreates an element for every annotation, because the drawing canvas was just
            // cleared.
            SynchronizeCanvasWithAnnotationCollection();

            // The transforms are rebuilt once the image is in the main canvas and before the saved
            // angle, zoom and offset are reapplied.
            InitilizeIZoomable();
            RotateZoomOffset();

            _mainCanvas.Children.Add(_addCanvas);
            PositionItems(hasAnnotations);
            // Reapplies the current draw type's mode to the new elements, such as text boxes in
            // Text mode or drag behaviours in Select mode.
            OnSelectedDrawTypeChanged();

            UpdateZoomButtons();
        }

        /// <summary>
        /// Applies the view angle to the main canvas and the image, and the layer's saved angle,
        /// zoom and offset to the drawing canvas.
        /// </summary>
        private void RotateZoomOffset()
        {
            if(PhotoObject != null)
                RotateZoomOffset(Angle, PhotoObject.AnnotationLayer.AngleOfRotation, PhotoObject.AnnotationLayer.Zoom, new Point(PhotoObject.AnnotationLayer.OffsetX, PhotoObject.AnnotationLayer.OffsetY));
        }

        /// <summary>
        /// Rotates, then zooms, then offsets; a helper that is null is skipped. The image takes the
        /// drawing canvas helper's offset, read after that offset is set, plus the difference
        /// between the drawing canvas angle and the main canvas angle, so the two layers stay
        /// aligned.
        /// </summary>
        private void RotateZoomOffset(double angleMainCanvas, double angleAddCanvas, double zoom, Point offset)
        {
            _mainCanvasTransform?.Rotate(angleMainCanvas);
            _addCanvasTransform?.Rotate(angleAddCanvas);
            _annotationImageTransform?.Rotate(angleMainCanvas);

            _mainCanvasTransform?.Zoom(zoom);
            _addCanvasTransform?.Zoom(zoom);
            _addCanvasTransform?.SetOffset(offset.X, offset.Y);

            _annotationImageTransform?.Zoom(zoom);
            _annotationImageTransform?.SetOffset(_addCanvasTransform.OffsetX, _addCanvasTransform.OffsetY, angleAddCanvas - angleMainCanvas);
        }

        /// <summary>
        /// Runs only once the drawing canvas, main canvas and image all exist. Old render
        /// transforms are cleared first, so the new helpers start from an untransformed element.
        /// </summary>
        private void InitilizeIZoomable()
        {
            if (_addCanvas != null && _mainCanvas != null && AnnotationImage != null)
            {
                _addCanvas.RenderTransform = null;
                _mainCanvas.RenderTransform = null;
                AnnotationImage.RenderTransform = null;
                InitilizeMainCanvasZoomable();
                _annotationImageTransform = new TransformElement<Image, Canvas>(AnnotationImage, _mainCanvas, MAXZOOM);
                _addCanvasTransform = new TransformElement<Canvas, Canvas>(_addCanvas, _mainCanvas, MAXZOOM);
            }
        }

        /// <summary>
        /// Sizes the main canvas helper to the content row height minus the menu row height, and to
        /// the view's full width.
        /// </summary>
        private void InitilizeMainCanvasZoomable()
        {
            _mainCanvasTransform = new SizeableCanvas(_mainCanvas, _contentRow.ActualHeight - _menuRow.ActualHeight, ActualWidth, MAXZOOM);
        }

        /// <summary>
        /// Reports whether the saved layer size differs from the image size by at least TOLERANCE
        /// in either dimension, allowing for rotation. The image's width and height are swapped
        /// when the view angle is a quarter turn, and the pairs compared are swapped again when the
        /// layer's own angle is a quarter turn. Example: an 800×600 image at Angle 90 counts as
        /// 600×800, so a 600×800 layer at angle 0 gives no margin.
        /// </summary>
        private bool GetImageHasMargin()
        {
            var layer = PhotoObject?.AnnotationLayer;
            // No layer, no image, or a layer below TOLERANCE in either dimension means no margin.
            if (layer == null || AnnotationImage == null || layer.Width <= TOLERANCE || layer.Height <= TOLERANCE)
            {
                return false;
            }
            var annotatedLayerAngle = layer.AngleOfRotation;
            var imageWidth = AnnotationImage.Width;
            var imageHeight = AnnotationImage.Height;

            //Automatically updates for vertical images being side ways.
            if (SysMath.CompareDoubles(Math.Abs(Angle), 90) == 0 || SysMath.CompareDoubles(Math.Abs(Angle), 270) == 0 || SysMath.CompareDoubles(Math.Abs(Angle%360), 270) == 0 || SysMath.CompareDoubles(Math.Abs(Angle%360), 90) == 0)
            {
                imageWidth = AnnotationImage.Height;
                imageHeight = AnnotationImage.Width;
            }

            //Handle more of the switching.
            if (SysMath.CompareDoubles(Math.Abs(annotatedLayerAngle%360), 270) == 0 || SysMath.CompareDoubles(Math.Abs(annotatedLayerAngle%360), 90) == 0)
            {
                // With the layer at a quarter turn, its height is compared with the image width
                // and its width with the image height.
                return Math.Abs(layer.Height - imageWidth) >= TOLERANCE || Math.Abs(layer.Width - imageHeight) >= TOLERANCE;
            }
            return Math.Abs(layer.Width - imageWidth) >= TOLERANCE || Math.Abs(layer.Height - imageHeight) >= TOLERANCE;
        }
        /// <summary>
        /// Places the drawing canvas using the layer's saved angle, with a margin only when
        /// annotations exist. Places the image using the view angle, with a margin only when
        /// GetImageHasMargin finds a size difference.
        /// </summary>
        private void PositionItems(bool hasAnnotations)
        {
            var hasMargin = hasAnnotations;
            PositionItems(hasMargin, false,
                           PhotoObject?.AnnotationLayer?.AngleOfRotation ?? 0,
                           _addCanvas);

            PositionItems(hasAnnotations,
                GetImageHasMargin(),
                Angle,
                AnnotationImage);
        }

        /// <summary>
        /// Puts the element at the margin offset, then moves one or both edges for a quarter or
        /// half turn. Example: at 180 a 400×300 element gets Top 300 and Left 400; at 90 only Left
        /// changes, to 300; at 270 only Top changes, to 400. The moved edge replaces the margin
        /// that PositionImage set on it.
        /// </summary>
        private void PositionItems(bool hasAnnotations, bool hasMargins, double angle, [NotNull] FrameworkElement element)
        {
            PositionImage(hasMargins, element);

            // Matches both 90 and -270; 270 and -90 are handled by the last branch.
            if (SysMath.CompareDoubles(angle, 90) == 0 || SysMath.CompareDoubles(angle%360, -270) == 0)
            {
                Canvas.SetLeft(element, element.Height);
            }
            else if (SysMath.CompareDoubles(Math.Abs(angle), 180) == 0)
            {
                Canvas.SetTop(element, element.Height);
                Canvas.SetLeft(element, element.Width);
            }
            else if (SysMath.CompareDoubles(angle, 270) == 0 || SysMath.CompareDoubles(angle%360, -90) == 0)
            {
                Canvas.SetTop(element, element.Width);
            }
        }

        /// <summary>
        /// Top and left both get ANNOTATION_MARGIN (75) or 0.
        /// </summary>
        private void PositionImage(bool hasMargins, [NotNull] FrameworkElement element)
        {
            var margin = hasMargins ? ANNOTATION_MARGIN : 0d;
            Canvas.SetTop(element, margin);
            Canvas.SetLeft(element, margin);
        }

        /// <summary>
        /// Sizes the drawing canvas to the saved layer when annotations exist, and otherwise to the
        /// image. Sizes the main canvas to the image, plus 75 on each side when GetImageHasMargin
        /// is true. Example: a 1000×800 image with an 1100×800 layer makes the main canvas
        /// 1150×950. The main canvas helper is rebuilt after resizing.
        /// </summary>
        private void SizeCanvas(bool weHaveAnnotations)
        {
            if (weHaveAnnotations)
            {
                var layer = PhotoObject.AnnotationLayer;
                _addCanvas.Width = layer.Width;
                _addCanvas.Height = layer.Height;
            }
            else
            {
                _addCanvas.Width = AnnotationImage.Width;
                _addCanvas.Height = AnnotationImage.Height;
            }
            _mainCanvas.Width = AnnotationImage.Width;
            _mainCanvas.Height = AnnotationImage.Height;

            if (GetImageHasMargin())
            {
                _mainCanvas.Width += ANNOTATION_MARGIN*2;
                _mainCanvas.Height += ANNOTATION_MARGIN*2;
            }

            InitilizeMainCanvasZoomable();
        }

        /// <summary>
        /// Gives a layer with no annotations its size: the decoded annotation image's pixel size
        /// when the annotation bytes decode, otherwise the image's size. Layers that already hold
        /// annotations keep their stored size.
        /// </summary>
        private void SetupAnnotationLayer()
        {
            var layer = PhotoObject.AnnotationLayer;
            if (layer.AnnotationCollection.Count > 0)
                return;

            Image annotatedImage;
            if (TryGetAnnotatedImage(out annotatedImage))
            {
                layer.Width = annotatedImage.Width;
                layer.Height = annotatedImage.Height;
            }
            else
            {
                layer.Width = AnnotationImage.Width;
                layer.Height = AnnotationImage.Height;
            }
        }

        /// <summary>
        /// Decodes AnnotationBytes into a uniformly stretched Image sized in pixels. It returns
        /// false, with an empty Image, when the bytes are empty or any exception occurs during
        /// decoding, including a result that isn't a BitmapImage.
        /// </summary>
        private bool TryGetAnnotatedImage(out Image annotatedImage)
        {
            annotatedImage = new Image();

            if (PhotoObject.AnnotationBytesAreEmpty)
            {
                return false;
            }

            try
            {
                var converter = new BinaryImageConverter();
                var image = (BitmapImage)converter.Convert(PhotoObject.AnnotationBytes, typeof(BitmapSource), null, null);

                annotatedImage.Stretch = Stretch.Uniform;
                annotatedImage.Width = image.PixelWidth;
                annotatedImage.Height = image.PixelHeight;

                annotatedImage.SetValue(Image.SourceProperty, image);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Picks which bytes to show, decodes them, and stores an Image sized to the bitmap's
        /// pixels in AnnotationImage. The order of preference is: the merged image and annotation
        /// bytes when HasMobileAnnotated is set; the placeholder when image bytes are empty, which
        /// marks the image invalid; a standard-photo conversion for aerial photos; and otherwise
        /// the raw bytes.
        /// </summary>
        private void ConvertImageBytesToImageThenSizeImage()
        {
            var converter = new BinaryImageConverter();
            var image = new Image();

            // Treated as valid unless the empty-bytes branch below says otherwise.
            Presenter.IsValidImage = true;

            BitmapSource bitmapImage;
            if (Presenter.HasMobileAnnotated && !PhotoObject.AnnotationBytesAreEmpty)
            {
                // Without base image bytes, the annotation bytes alone are shown.
                var imageBytes = !PhotoObject.ImageBytesAreEmpty ? PhotoObject.ImageBytes.GetAnnotatedImageBytes(PhotoObject.AnnotationBytes) : PhotoObject.AnnotationBytes;
                bitmapImage = (BitmapImage)converter.Convert(imageBytes, typeof(BitmapSource), null, null);
            }
            else if (PhotoObject.ImageBytesAreEmpty)
            {
                bitmapImage = (BitmapImage)converter.Convert(ResourceCache.GetNoImageAvailableBytes(), typeof(BitmapSource), null, null);
                Presenter.IsValidImage = false;
            }
            else if (PhotoObject.IsAerial)
            {
                bitmapImage = (BitmapImage)converter.Convert(PhotoObject.ImageBytes.ConvertToStdPhoto(), typeof(BitmapSource), null, null);
            }
            else
            {
                bitmapImage = (BitmapImage)converter.Convert(PhotoObject.ImageBytes, typeof(BitmapSource), null, null);
                // A decoded DPI below 3 on either axis triggers a second decode through
                // ConvertToStdPhoto.
                if (bitmapImage.DpiX < 3 || bitmapImage.DpiY < 3)
                {
                    bitmapImage = (BitmapImage) converter.Convert(PhotoObject.ImageBytes.ConvertToStdPhoto(), typeof (BitmapSource), null, null);
                }
            }

            image.Stretch = Stretch.Uniform;
            // Width and height use the pixel counts, so one canvas unit equals one bitmap pixel.
            image.Width = bitmapImage.PixelWidth;
            image.Height = bitmapImage.PixelHeight;
            image.SetValue(Image.SourceProperty, bitmapImage);

            AnnotationImage = image;
            AnnotationImage.Cursor = null;
            _addCanvas.Cursor = null;
        }

        /// <summary>
        /// Turns the view by a quarter. Rotate90FlipNone adds 90 and anything else adds -90,
        /// applied to both the view angle and the layer's saved angle modulo 360. Zoom and offset
        /// reset, undo history is cleared, and the view rebuilds without re-decoding. The Rotating
        /// flag drops re-entrant calls. Example: a layer angle of 270 rotated right gives
        /// (90+270)%360 = 0, and 0 rotated left gives -90.
        /// </summary>
        private void RotateImage(RotateFlipType rotateFlipType)
        {
            if (Rotating) return;

            Rotating = true;

            PhotoObject.WasRotated = true;
            PhotoObject.WasAnnotated = true;

            var changeAngle = rotateFlipType == RotateFlipType.Rotate90FlipNone ? 90 : -90;
            PhotoObject.AnnotationLayer.AngleOfRotation = (changeAngle + PhotoObject.AnnotationLayer.AngleOfRotation) % 360;
            Angle = (changeAngle + Angle) % 360;
            PhotoObject.AnnotationLayer.Zoom = 1;
            PhotoObject.AnnotationLayer.OffsetX = 0;
            PhotoObject.AnnotationLayer.OffsetY = 0;

            Presenter.ResetUndoManager();
            UpdatePhotoObject(false);
            Rotating = false;
        }

        /// <summary>
        /// Builds the XAML, prepares the reusable text box and the delete action, and assigns an
        /// initialized PhotoObject. InitilizeIZoomable does nothing here because the drawing canvas
        /// is only created by Initialize.
        /// </summary>
        public AnnotationView()
        {
            InitializeComponent();

            SetupAddTextAnnotationTextBox();

            // Deletes the selected annotation through the presenter and resynchronizes the canvas;
            // does nothing when nothing is selected.
            DeleteCurrentAnnotation = () =>
            {
                if (Presenter.SelectedAnnotation == null) { return; }
                Presenter.DeleteAnnotation(Presenter.SelectedAnnotation);
                SynchronizeCanvasWithAnnotationCollection();
            };

            PhotoObject = new PhotoObject {IsInitialized = true};

            InitilizeIZoomable();
            SizeChanged += AnnotationView_SizeChanged;
        }

        private TextBox _addTextAnnotationTextBox;
        
        /// <summary>
        /// Creates the drawing canvas and its mouse handlers. The transparent background lets the
        /// whole canvas area receive mouse events, not just its children.
        /// </summary>
        private void SetupCanvas()
        {
            _addCanvas = new Canvas();
            _addCanvas.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;
            _addCanvas.MouseMove += Canvas_MouseMove;
            _addCanvas.MouseLeftButtonUp += Canvas_MouseUp;
            _addCanvas.MouseEnter += Canvas_MouseEnter;
            _addCanvas.Background = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Swaps in the presenter, makes it the data context, creates the drawing canvas, and wires
        /// the presenter's events, export callback, and rotate and zoom commands. Cleanup detaches
        /// the event handlers attached here.
        /// </summary>
        public void Initialize(AnnotationPresenter annotationPresenter)
        {
            Presenter = annotationPresenter;
            DataContext = _presenter;
            SetupCanvas();
            
            Presenter.ShowSaveFileDialog += ShowSaveFileDialog;
            Presenter.GetImageArrayWithAnnotations = GetAnnotatedImageArray;
            Presenter.PropertyChanged += PresenterOnPropertyChanged;
            Presenter.AnnotationCollection.CollectionChanged += AnnotationCollectionOnCollectionChanged;

            Presenter.RotateLeftCommand = new RelayCommand(() => RotateImage(RotateFlipType.Rotate270FlipNone));
            Presenter.RotateRightCommand = new RelayCommand(() => RotateImage(RotateFlipType.Rotate90FlipNone));

            // Each zoom command steps by 0.2 in either direction; MAXZOOM is passed to the
            // helpers, and UpdateZoomButtons reflects the limits.
            Presenter.ZoomInCommand = new RelayCommand(() => Zoom(.2));
            Presenter.ZoomOutCommand = new RelayCommand(() => Zoom(-.2));
        }

        /// <summary>
        /// On resize, sizes and positions the canvases again and rebuilds the transforms. It then
        /// rebuilds the main canvas helper from the new size and reapplies the saved rotation, zoom
        /// and offset.
        /// </summary>
        private void AnnotationView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (PhotoObject != null && AnnotationImage != null)
            {
                SizeCanvas(HasAnnotations);
                PositionItems(HasAnnotations);
                InitilizeIZoomable();
                // Uses the new height minus the menu row and the new width, in place of the
                // row-based size that InitilizeIZoomable used.
                _mainCanvasTransform = new SizeableCanvas(_mainCanvas, e.NewSize.Height - _menuRow.ActualHeight, e.NewSize.Width, MAXZOOM);
                RotateZoomOffset();
                UpdateZoomButtons();
            }
        }

        /// <summary>
        /// Applies the same step to all three helpers, then saves the image helper's scale and the
        /// drawing canvas offsets into the layer, so rotations and rebuilds reapply them. The
        /// helpers exist only after a photo update.
        /// </summary>
        private void Zoom(double zoom)
        {
            _mainCanvasTransform.ZoomIncremental(zoom);
            _addCanvasTransform.ZoomIncremental(zoom);
            _annotationImageTransform.ZoomIncremental(zoom);
            PhotoObject.AnnotationLayer.Zoom = _annotationImageTransform.Scale;
            PhotoObject.AnnotationLayer.SetOffsets(_addCanvasTransform.OffsetX, _addCanvasTransform.OffsetY);
            UpdateZoomButtons();
        }

        /// <summary>
        /// Zoom-out is disabled at scale 1 and zoom-in at MAXZOOM (4). The pan button is enabled
        /// only while the main canvas reports it is out of bounds. With no helper, the scale counts
        /// as 1.
        /// </summary>
        private void UpdateZoomButtons()
        {
            var zoom = _mainCanvasTransform?.Scale ?? 1.0;
            Presenter.HandButtonEnabled = _mainCanvasTransform?.OutOfBounds ?? false;
            Presenter.ZoomOutEnabled = SysMath.CompareDoubles(zoom, 1) != 0;
            Presenter.ZoomInEnabled = SysMath.CompareDoubles(zoom, MAXZOOM) != 0;
        }

        /// <summary>
        /// Matches the drawing canvas to the presenter's collection in three passes. First it
        /// removes children whose Tag is not in the collection, compared by reference; untagged
        /// children such as resize handles fail this test too, and only the image is spared. Then
        /// it adds an element for each annotation that has none. Finally it copies the current
        /// points into every tagged element.
        /// </summary>
        private void SynchronizeCanvasWithAnnotationCollection()
        {
            var elements = _addCanvas.Children.OfType<FrameworkElement>()
                                        .Select(e => new {e, tag = e.Tag as Annotation})
                                        .Select(a => new
                                                    {
                                                        a,
                                                        annotation = Presenter.AnnotationCollection.FirstOrDefault(t => ReferenceEquals(a.tag, t))
                                                    })
                                        .Where(a => a.annotation == null)
                                        .Select(a => a.a.e);

            // ToList takes a snapshot, because RemoveElement changes the children being
            // enumerated.
            foreach (var element in elements.ToList())
            {
                if (!ReferenceEquals(element, AnnotationImage))
                {
                    RemoveElement(element);
                }
            }

            var annotations = Presenter.AnnotationCollection
                                        .Select(a => new { a, e = _addCanvas.Children.OfType<FrameworkElement>().FirstOrDefault(e => e.Tag == a) })
                                        .Where(a => a.e == null)
                                        .Select(a => a.a);

            // True for every draw type except Text, so new text annotations are built as
            // TextBlocks unless Text mode is on; the flag matters only for text.
            var isText = Presenter.SelectedDrawType != AnnotationDrawType.Text;
            foreach (var annotation in annotations)
            {
                AddElement(GetElementFromAnnotation(annotation, isText), annotation);
            }

            foreach (var element in _addCanvas.Children.OfType<FrameworkElement>())
            {
                var annotation = element.Tag as Annotation;
                if (annotation == null)
                {
                    continue;
                }

                // Lines and arrows get their endpoints copied, and every other type gets its size
                // and position from HandleTranslateTransform; an element whose type doesn't match
                // its annotation is left alone.
                switch (annotation.DrawType)
                {
                    case AnnotationDrawType.Line:
                        var line = element as Line;
                        if (line == null)
                        {
                            continue;
                        }
                        line.X1 = annotation.StartPoint.X;
                        line.Y1 = annotation.StartPoint.Y;
                        line.X2 = annotation.EndPoint.X;
                        line.Y2 = annotation.EndPoint.Y;
                        break;
                    case AnnotationDrawType.Arrow:
                        var arrow = element as Ixrerio.UI.Global.Shapes.Arrow;
                        if (arrow == null)
                        {
                            continue;
                        }
                        arrow.ArrowTipPoint = annotation.EndPoint;
                        arrow.ArrowTailPoint = annotation.StartPoint;
                        break;
                    default:
                        AnnotationView.HandleTranslateTransform(element, annotation);
                        break;
                }
            }
        }
        /// <summary>
        /// Produces JPEG bytes of the main canvas with the annotations flattened in. It sets zoom
        /// to 1 and offset to zero while keeping both angles, renders at 96 DPI, and then restores
        /// the saved transform.
        /// </summary>
        private byte[] GetAnnotatedImageArray(IPhotoObject photo)
        {
            //Adjust the angle and zoom to render
            RotateZoomOffset(Angle, photo.AnnotationLayer.AngleOfRotation, 1, new Point(0,0));

            double width, height;
            // For an odd quarter turn, the bitmap uses the drawing canvas height as its width and
            // the canvas width as its height. Example: a 600×400 canvas at 90 degrees renders 400
            // wide by 600 high. The unchecked cast drops any fractional degrees.
            if (unchecked((int) photo.AnnotationLayer.AngleOfRotation)%180 != 0)
            {
                height = _addCanvas.Width;
                width = _addCanvas.Height;
            }
            else
            {
                height = _addCanvas.Height;
                width = _addCanvas.Width;
            }
            
            var renderBitmap = new RenderTargetBitmap(System.Convert.ToInt32(width),
                                                        System.Convert.ToInt32(height),
                                                        96, 96,
                                                        PixelFormats.Default);

            // When HasMobileAnnotated is set, the layer's collection is replaced with a new empty
            // one before rendering.
            if (Presenter.HasMobileAnnotated)
            {
                photo.AnnotationLayer.AnnotationCollection = new ObservableCollection<Annotation>();
            }

            // Renders the main canvas, with the image and drawing canvas, in its current
            // transformed state.
            renderBitmap.Render(_mainCanvas);
            var imageArray = XImage.GetJpegByteArrayFromWritableBitmap(renderBitmap);

            //Put back the original angle and zoom
            RotateZoomOffset();
            return imageArray;
        }

        /// <summary>
        /// Builds a fresh element for an annotation: a Line, an Arrow, a Rectangle or Ellipse sized
        /// by HandleTranslateTransform, or a Border wrapping a TextBlock or an editable TextBox.
        /// Colour, opacity, stroke and text properties are bound to the annotation rather than
        /// copied, so later edits show without a rebuild. Select, Remove and unknown types yield an
        /// empty Line. AddElement attaches the Tag and the click handler.
        /// </summary>
        [NotNull]
        public FrameworkElement GetElementFromAnnotation([NotNull] Annotation annotation, bool getTextBlockInsteadOfTextBox = false)
        {
            FrameworkElement element = null;

            var startPoint = annotation.StartPoint;
            var endPoint = annotation.EndPoint;
            switch (annotation.DrawType)
            {
                case AnnotationDrawType.Line:
                    element = new Line
                    {
                        X1 = startPoint.X,
                        Y1 = startPoint.Y,
                        X2 = endPoint.X,
                        Y2 = endPoint.Y,
                    };
                    break;
                case AnnotationDrawType.Arrow:
                    element = new Global.Shapes.Arrow
                    {
                        ArrowTipPoint = endPoint,
                        ArrowTailPoint = startPoint,
                    };
                    break;
                case AnnotationDrawType.Rectangle:
                    element = new Rectangle();
                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Circle:
                    element = new Ellipse();
                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Text:
                    TextBlock textBlock = null;
                    TextBox textBox = null;

                    // A TextBlock is built for display; otherwise a TextBox that accepts multiple
                    // lines is built for editing.
                    if (getTextBlockInsteadOfTextBox)
                    {
                        textBlock = new TextBlock
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            VerticalAlignment = VerticalAlignment.Top,
                            TextAlignment = TextAlignment.Left,
                            FontSize = 18,
                            TextWrapping = TextWrapping.Wrap
                        };
                    }
                    else
                    {
                        textBox = new TextBox
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            HorizontalContentAlignment = HorizontalAlignment.Left,
                            VerticalAlignment = VerticalAlignment.Top,
                            VerticalContentAlignment = VerticalAlignment.Top,
                            FontSize = 18,
                            TextAlignment = TextAlignment.Left,
                            TextWrapping = TextWrapping.Wrap,
                            AcceptsReturn = true
                        };
                    }

                    var textBlockBorder = new Border
                    {
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        Child = textBlock ?? (UIElement)textBox
                    };

                    element = textBlockBorder;

                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Select:
                case AnnotationDrawType.Remove:
                default:
                    break;
            }

            // Keeps the NotNull contract for draw types that have no shape.
            if (element == null)
            {
                return new Line();
            }

            var converter = new ColorToBrushConverter();

            var s = element as Shape;
            if (s != null)
            {
                // Shapes bind opacity, fill, stroke and stroke thickness one way to the
                // annotation, with colours converted to brushes.
                element.SetBinding(OpacityProperty, new Binding("Opacity") { Source = annotation });

                var fillBinding = converter.CreateOneWayBinding("Fill");
                fillBinding.Source = annotation;
                s.SetBinding(Shape.FillProperty, fillBinding);
                var strokeBinding = converter.CreateOneWayBinding("Stroke");
                strokeBinding.Source = annotation;
                s.SetBinding(Shape.StrokeProperty, strokeBinding);
                s.SetBinding(Shape.StrokeThicknessProperty, new Binding("StrokeThickness") { Source = annotation });
            }
            else
            {
                var border = element as Border;
                var textBlock = border.Child as TextBlock;
                var textBox = border.Child as TextBox;

                // Text annotations get a 1-unit grey border over a transparent background.
                border.BorderBrush = new SolidColorBrush(Colors.Gray);
                border.Background = new SolidColorBrush(Colors.Transparent);
                border.BorderThickness = new Thickness(1);

                var opacityBinding = new Binding("Opacity") { Source = annotation };
                var brush = new SolidColorBrush(Colors.Gray);
                BindingOperations.SetBinding(brush, Brush.OpacityProperty, opacityBinding);

                if (textBox != null)
                {
                    textBox.GotFocus += OnTextBoxGotFocus;
                    textBox.LostFocus += OnTextBoxLostFocus;
                    textBox.Background = new SolidColorBrush(Colors.Transparent);
                    textBox.BorderBrush = new SolidColorBrush(Colors.Transparent);

                    // Text is written back to the annotation on every keystroke.
                    var twoWayBinding = new Binding("Text")
                    {
                        Mode = BindingMode.TwoWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Source = annotation
                    };

                    textBox.SetBinding(TextBox.TextProperty, twoWayBinding);
                    var fontColorBinding = converter.CreateOneWayBinding("FontColor");
                    fontColorBinding.Source = annotation;
                    textBox.SetBinding(ForegroundProperty, fontColorBinding);
                    textBox.SetBinding(FontSizeProperty, new Binding("FontSize") { Source = annotation });
                    textBox.SetBinding(FontFamilyProperty, new Binding("FontName") { Source = annotation });

                    // The TextBox follows the border's actual size, which HandleTranslateTransform
                    // sets from the annotation's points.
                    textBox.SetBinding(WidthProperty, new Binding("ActualWidth") { Source = border });
                    textBox.SetBinding(HeightProperty, new Binding("ActualHeight") { Source = border });
                    textBox.Background = Brushes.Transparent;
                    textBox.BorderThickness = new Thickness();

                    // Focus is queued on the dispatcher, so it runs after the caller has added the
                    // element to the canvas.
                    Dispatcher.BeginInvoke(new Func<bool>(textBox.Focus));
                }
                else if (textBlock != null)
                {
                    textBlock.Background = new SolidColorBrush(Colors.Transparent);

                    var twoWayBinding = new Binding("Text") { Mode = BindingMode.TwoWay, Source = annotation };
                    textBlock.SetBinding(TextBlock.TextProperty, twoWayBinding);
                    var fontColorBinding = converter.CreateOneWayBinding("FontColor");
                    fontColorBinding.Source = annotation;
                    textBlock.SetBinding(TextBlock.ForegroundProperty, fontColorBinding);
                    textBlock.SetBinding(TextBlock.FontSizeProperty, new Binding("FontSize") { Source = annotation });
                    textBlock.SetBinding(TextBlock.FontFamilyProperty, new Binding("FontName") { Source = annotation });

                    Dispatcher.BeginInvoke(new Func<bool>(textBlock.Focus));
                }
            }

            return element;
        }
        
        /// <summary>
        /// On focus, makes the text box's annotation, taken from its Text binding's source, the
        /// presenter's selection.
        /// </summary>
        private void OnTextBoxGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);

            var annotation = bindingExpression.DataItem as Annotation;
            if (annotation != null)
            {
                var selectedAnnotation = annotation;
                Presenter.SelectedAnnotation = selectedAnnotation;
            }
        }

        /// <summary>
        /// Clears the presenter's selection when a bound text box loses focus.
        /// </summary>
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            var annotation = bindingExpression.DataItem as Annotation;
            if (annotation != null)
            {
                Presenter.SelectedAnnotation = null;
            }
        }

        /// <summary>
        /// Positions a box-shaped element by normalizing start and end into a top-left corner plus
        /// a positive width and height, and applying the corner as a new TranslateTransform rather
        /// than through Canvas.Left/Top. Example: start (50,80) and end (10,20) give width 40,
        /// height 60 and a translation to (10,20).
        /// </summary>
        internal static void HandleTranslateTransform(FrameworkElement element, Annotation annotation)
        {
            var startPoint = annotation.StartPoint;
            var endPoint = annotation.EndPoint;
            var width = Math.Abs(startPoint.X - endPoint.X);
            var height = Math.Abs(startPoint.Y - endPoint.Y);

            var x = startPoint.X;
            var y = startPoint.Y;
            if (startPoint.X > endPoint.X)
            {
                x -= width;
            }
            if (startPoint.Y > endPoint.Y)
            {
                y -= height;
            }

            element.Width = width;
            element.Height = height;
            element.RenderTransform = new TranslateTransform
            {
                X = x,
                Y = y
            };
        }

        /// <summary>
        /// Creates the single text box for typed entry, using the view's font size; Enter on key up
        /// and Tab on key down commit it through AddAndCloseAnnotionTextBlock.
        /// </summary>
        private void SetupAddTextAnnotationTextBox()
        {
            _addTextAnnotationTextBox = new TextBox
                                        {
                                            VerticalAlignment = VerticalAlignment.Top,
                                            VerticalContentAlignment = VerticalAlignment.Top,
                                            HorizontalAlignment = HorizontalAlignment.Left,
                                            FontSize = FontSize,
                                            TextAlignment = TextAlignment.Left,
                                            TextWrapping = TextWrapping.Wrap,
                                        };
            _addTextAnnotationTextBox.KeyUp += HandleEnter;
            _addTextAnnotationTextBox.KeyDown += HandleTab;
        }

        /// <summary>
        /// Copies the box's text into AddAnnotation, passes it to the presenter, clears the box,
        /// detaches its key handlers, and removes it from the drawing canvas. Does nothing without
        /// a pending annotation.
        /// </summary>
        private void AddAndCloseAnnotionTextBlock()
        {
            if (AddAnnotation == null || _addTextAnnotationTextBox == null)
            {
                return;
            }
            AddAnnotation.Text = _addTextAnnotationTextBox.Text;
            Presenter.AddAnnotation(AddAnnotation);

            _addTextAnnotationTextBox.Text = string.Empty;
            _addTextAnnotationTextBox.KeyUp -= HandleEnter;
            _addTextAnnotationTextBox.KeyDown -= HandleTab;

            //End Adding
            _addCanvas.Children.Remove(_addTextAnnotationTextBox);
        }

        /// <summary>
        /// Set while the left button is down in Pan mode; Canvas_MouseMove pans only while it is
        /// true, and mouse up or entering the canvas clears it.
        /// </summary>
        private bool CanvasLeftButtonDown { get; set; }

        /// <summary>
        /// Before anything else, drops the current annotation and its handles unless a handle or a
        /// selected element set ElementSelected, then draws handles for whatever annotation
        /// remains. Select and Remove stop there. Other modes start a new annotation at the
        /// pointer, and Pan mode also records a pan start.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_didClickOnElement)
            {
                _didClickOnElement = false;
                return;
            }

            if (!ElementSelected)
            {
                //Canvas was left down but element was not selected, something else is happening that conflicts somewhere, reset
                //stop watching resize handles because nothing was selected
                AddAnnotation = null;
                _addElement = null;
                RemoveResizeHandles();
            }

            //always reset
            ElementSelected = false;

            //everytime the canvas is left clicked we should render resize handles on demand
            RenderResizeHandlesForSelectedAnnotation();

            if (Presenter.SelectedDrawType == AnnotationDrawType.Remove || Presenter.SelectedDrawType == AnnotationDrawType.Select)
            {
                //if we are in remove type we should not be able to add elements to the canvas but we should be able to click elements
                //in the canvas to remove them
                return;
            }
            // Pan mode records the drag start for both transform helpers and then carries on into
            // the code below.
            if (Presenter.SelectedDrawType == AnnotationDrawType.Pan)
            {
                CanvasLeftButtonDown = true;
                _annotationImageTransform.UpdateStart(e);
                _addCanvasTransform.UpdateStart(e);
            }
            var canvas = sender as Canvas;
            if (canvas == null)
            {
                return;
            }

            IsAddingAnnotations = true;
            var startPoint = e.GetPosition(canvas);

            // The new annotation starts and ends at the pointer, and later mouse moves stretch its
            // end. The presenter's selection is set to a new Annotation built from it.
            AddAnnotation = Presenter.GetAnnotation(startPoint, startPoint);
            Presenter.SelectedAnnotation = new Annotation(AddAnnotation);

            _addElement = GetElementFromAnnotation(AddAnnotation);
            AddElement(_addElement, AddAnnotation); 
           
            // Text annotations get their position and size applied at once.
            if (AddAnnotation.IsText)
            {
                UpdateAddElement();
            }
        }

        /// <summary>
        /// Takes both handles off the canvas, detaches their drag and click handlers, clears their
        /// behaviours and nulls the fields, so that RenderResizeHandlesForSelectedAnnotation can
        /// draw a fresh pair later. Handles that are null are skipped.
        /// </summary>
        private void RemoveResizeHandles()
        {
            if (_topLeftHandle != null)
            {
                _addCanvas.Children.Remove(_topLeftHandle);

                var bc = Interaction.GetBehaviors(_topLeftHandle);
                //remove behaviors
                foreach (var behavior in bc.OfType<MouseDragElementBehavior>())
                {
                    behavior.Dragging -= DragTopLeftOnDragging;
                }
                bc.Clear();
                _topLeftHandle.MouseLeftButtonDown -= DragHandleOnMouseLeftButtonDown;
                _topLeftHandle = null;
            }

            if (_bottomRightHandle != null)
            {
                _addCanvas.Children.Remove(_bottomRightHandle);

                var bc = Interaction.GetBehaviors(_bottomRightHandle);
                //remove behaviors
                foreach (var behavior in bc.OfType<MouseDragElementBehavior>())
                {
                    behavior.Dragging -= DragBottomRightOnDragging;
                }
                bc.Clear();
                _bottomRightHandle.MouseLeftButtonDown -= DragHandleOnMouseLeftButtonDown;
                _bottomRightHandle = null;
            }
        }

        /// <summary>
        /// Called by the presenter. A handle is removed only when remove is true and it is on the
        /// canvas; in every other case a handle that is missing from the canvas is added back. The
        /// fields are kept, so the handles can be shown again.
        /// </summary>
        private void UpdateRenderedHandles(bool remove)
        {
            if (_topLeftHandle != null)
            {
                if (remove && _addCanvas.Children.Contains(_topLeftHandle))
                {
                    _addCanvas.Children.Remove(_topLeftHandle);   
                }
                else if (!_addCanvas.Children.Contains(_topLeftHandle))
                {
                    _addCanvas.Children.Add(_topLeftHandle);
                }
            }

            if (_bottomRightHandle != null)
            {
                if (remove && _addCanvas.Children.Contains(_bottomRightHandle))
                {
                    _addCanvas.Children.Remove(_bottomRightHandle);
                }
                else if (!_addCanvas.Children.Contains(_bottomRightHandle))
                {
                    _addCanvas.Children.Add(_bottomRightHandle);
                }
            }
        }

        /// <summary>
        /// Draws two 10×10 grey squares centred on AddAnnotation's start and end points, each with
        /// a drag behaviour that moves its point. Does nothing without an annotation or while
        /// either handle exists. Example: a start of (40,60) gives a square from (35,55) to
        /// (45,65).
        /// </summary>
        private void RenderResizeHandlesForSelectedAnnotation()
        {
            if (AddAnnotation == null || _topLeftHandle != null || _bottomRightHandle != null)
            {
                return;
            }

            var topLeftStartPoint = new Point(AddAnnotation.StartPoint.X - HANDLE_WIDTH / 2, AddAnnotation.StartPoint.Y - HANDLE_WIDTH / 2);
            var topLeftEndPoint = new Point(AddAnnotation.StartPoint.X + HANDLE_WIDTH / 2, AddAnnotation.StartPoint.Y + HANDLE_WIDTH / 2);

            var bottomRightStartPoint = new Point(AddAnnotation.EndPoint.X - HANDLE_WIDTH / 2, AddAnnotation.EndPoint.Y - HANDLE_WIDTH / 2);
            var bottomRightEndPoint = new Point(AddAnnotation.EndPoint.X + HANDLE_WIDTH / 2, AddAnnotation.EndPoint.Y + HANDLE_WIDTH / 2);

            var topLeftAnnotation = new Annotation
            {
                DrawType = AnnotationDrawType.Rectangle,
                StartPoint = topLeftStartPoint,
                EndPoint = topLeftEndPoint,
                Fill = Colors.Gray,
                Opacity = 1
            };

            var bottomRightAnnotation = new Annotation
            {
                DrawType = AnnotationDrawType.Rectangle,
                StartPoint = bottomRightStartPoint,
                EndPoint = bottomRightEndPoint,
                Fill = Colors.Gray,
                Opacity = 1
            };

            _topLeftHandle = GetElementFromAnnotation(topLeftAnnotation);
            _topLeftHandle.Cursor = Cursors.Hand;

            _topLeftHandle.MouseLeftButtonDown += DragHandleOnMouseLeftButtonDown;

            //adding to the top of the z-index
            _addCanvas.Children.Add(_topLeftHandle);
            // Has the same Z-index as annotation elements; being added later draws the handle
            // above them.
            Panel.SetZIndex(_topLeftHandle, 100);

            var mb1 = new MouseDragElementBehavior();
            mb1.Dragging += DragTopLeftOnDragging;
            Interaction.GetBehaviors(_topLeftHandle).Add(mb1);

            _bottomRightHandle = GetElementFromAnnotation(bottomRightAnnotation);
            _bottomRightHandle.Cursor = Cursors.Hand;

            _bottomRightHandle.MouseLeftButtonDown += DragHandleOnMouseLeftButtonDown;

            //adding to the top of the z-index
            _addCanvas.Children.Add(_bottomRightHandle);
            Panel.SetZIndex(_bottomRightHandle, 100);

            var mb2 = new MouseDragElementBehavior();
            mb2.Dragging += DragBottomRightOnDragging;
            Interaction.GetBehaviors(_bottomRightHandle).Add(mb2);

        }

        private void DragHandleOnMouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            //we don't really need to do anything here because it is just a flag
            // it is just possible that the mouse down event will drag up the canvas
            // and try to show more handles which will start a loop of dragging to the
            // end of the page which will be recorded in the undo queue
            ElementSelected = true;
        }

        /// <summary>
        /// Moves AddAnnotation's start point to the pointer and reshapes its element; the drag
        /// behaviour moves the handle square itself.
        /// </summary>
        private void DragTopLeftOnDragging(object sender, MouseEventArgs e)
        {
            var newPosition = e.GetPosition(_addCanvas);
            AddAnnotation.StartPoint = newPosition;
            UpdateAddElement();
        }

        /// <summary>
        /// Moves AddAnnotation's end point to the pointer position in the drawing canvas and
        /// reshapes its element.
        /// </summary>
        private void DragBottomRightOnDragging(object sender, MouseEventArgs e)
        {
            var newPosition = e.GetPosition(_addCanvas);
            AddAnnotation.EndPoint = newPosition;
            UpdateAddElement();
        }

        /// <summary>
        /// During a drawing gesture, pans the image and drawing canvas in Pan mode, then stretches
        /// AddAnnotation's end point to the pointer. A null AddAnnotation ends the gesture.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            var canvas = sender as Canvas;
            if (Presenter.SelectedDrawType == AnnotationDrawType.Remove
                || Presenter.SelectedDrawType == AnnotationDrawType.Select
                || canvas == null
                || !IsAddingAnnotations)
            {
                return;
            }

            if (Presenter.SelectedDrawType == AnnotationDrawType.Pan && CanvasLeftButtonDown)
            {
                _annotationImageTransform.Translate(e);
                _addCanvasTransform.Translate(e);
                // The transform has been changed, so update the values of the photo object.
                PhotoObject.AnnotationLayer.SetOffsets(_addCanvasTransform.OffsetX, _addCanvasTransform.OffsetY);
            }

            if (AddAnnotation == null)
            {
                IsAddingAnnotations = false;
                return;
            }
            AddAnnotation.EndPoint = e.GetPosition(canvas);

            UpdateAddElement();
        }

        /// <summary>
        /// Clears the pan flag, so a pan doesn't resume when the button was released outside the
        /// canvas.
        /// </summary>
        private void Canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            CanvasLeftButtonDown = false;
        }

        /// <summary>
        /// Ends any pan. For a drawing gesture, it sets the final end point and passes
        /// AddAnnotation to the presenter.
        /// </summary>
        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            CanvasLeftButtonDown = false;
            if (Presenter.SelectedDrawType == AnnotationDrawType.Remove || Presenter.SelectedDrawType == AnnotationDrawType.Select)
            {
                return;
            }
            var canvas = sender as Canvas;
            if (canvas == null)
            {
                return;
            }

            if (IsAddingAnnotations)
            {
                var mouseUpPos = e.GetPosition(canvas);

                // Text gets a minimum extent: a drag of under 20 units on an axis is replaced by a
                // fixed size. Example: start (100,100) and release (105,300) give an end of
                // (200,300), because the X distance of 5 becomes 100+100. For a short Y drag, the
                // 100 is added to the current end point's Y.
                if (AddAnnotation.IsText)
                {
                    var xDif = Math.Abs(AddAnnotation.StartPoint.X - mouseUpPos.X);
                    var yDif = Math.Abs(AddAnnotation.StartPoint.Y - mouseUpPos.Y);

                    var xMult = mouseUpPos.X < AddAnnotation.StartPoint.X ? -1 : 1;
                    var yMult = mouseUpPos.Y < AddAnnotation.StartPoint.Y ? -1 : 1;

                    var newX = Math.Abs(xDif) < 20
                        ? AddAnnotation.StartPoint.X + MIN_TB_WIDTH
                        : AddAnnotation.StartPoint.X + xDif * xMult;
                    var newY = Math.Abs(yDif) < 20
                        ? AddAnnotation.EndPoint.Y + MIN_TB_HEIGHT
                        : AddAnnotation.StartPoint.Y + yDif * yMult;

                    AddAnnotation.EndPoint = new Point(newX, newY);
                }
                else
                {
                    AddAnnotation.EndPoint = mouseUpPos;
                }

                Presenter.AddAnnotation(AddAnnotation);
            }
            IsAddingAnnotations = false;
            (_addElement as TextBox)?.Focus();
        }

        /// <summary>
        /// Routes a click on an annotation element by mode: Select makes it the current annotation
        /// and drops the old handles, Remove deletes it, and any other mode treats it as a canvas
        /// click.
        /// </summary>
        private void ElementOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }

            _didClickOnElement = true;

            switch (Presenter.SelectedDrawType)
            {
                case AnnotationDrawType.Select:
                    _addElement = element;
                    AddAnnotation = Presenter.SelectedAnnotation = element.Tag as Annotation;
                    
                    //stop watching resize handles because we picked one
                    RemoveResizeHandles();
                    ElementSelected = true;
                    break;
                case AnnotationDrawType.Remove:
                    RemoveAnnotation(element);
                    break;
                default:
                    // This direct call consumes the flag just set and returns at once; the same
                    // click then bubbles to the drawing canvas and runs the handler in full.
                    Canvas_MouseLeftButtonDown(_addCanvas, e);
                    break;
            }
        }
        
        /// <summary>
        /// Deletes through the presenter, then removes the element; an untagged element is ignored.
        /// </summary>
        private void RemoveAnnotation(FrameworkElement element)
        {
            var annotation = element.Tag as Annotation;
            if (annotation == null)
            {
                return;
            }
            Presenter.DeleteAnnotation(annotation);
            RemoveElement(element);
        }

        /// <summary>
        /// Detaches drag behaviours and the click handler, then removes the element from its parent
        /// Canvas; an element not in a Canvas is left untouched.
        /// </summary>
        private void RemoveElement(FrameworkElement element)
        {
            var parentCanvas = element.Parent as Canvas;
            if (parentCanvas == null)
            {
                return;
            }
            RemoveMouseDragElementBehaviors(element);

            element.MouseLeftButtonDown -= ElementOnMouseLeftButtonDown;
            parentCanvas.Children.Remove(element);
        }

        /// <summary>
        /// Tags the element with its annotation, which the sync and the handlers use to map back;
        /// sets its Z-index to 100 and wires the click handler.
        /// </summary>
        private void AddElement(FrameworkElement element, Annotation annotation)
        {
            element.Tag = annotation;
            Panel.SetZIndex(element, 100);
            _addCanvas.Children.Add(element);
            element.MouseLeftButtonDown += ElementOnMouseLeftButtonDown;
        }

        /// <summary>
        /// Applies a mode switch. It abandons the annotation in progress and its handles, rebuilds
        /// text annotations as editable boxes for Text or as blocks otherwise, adds drag behaviours
        /// only in Select mode, and sets delete cursors in Remove mode.
        /// </summary>
        private void OnSelectedDrawTypeChanged()
        {
            //Cancel out any existing state while in progress
            AddAnnotation = null;
            _addElement = null;
            RemoveResizeHandles();

            if (Presenter.SelectedDrawType == AnnotationDrawType.Text)
            {
                ReplaceTextBlocksWithTextBoxes();
            }
            else
            {
                ReplaceTextBoxesWithTextBlocks();
            }

            if (Presenter.SelectedDrawType == AnnotationDrawType.Select)
            {
                AddMouseDragElementBehaviors();
            }
            else
            {
                RemoveMouseDragElementBehaviors();
            }

            if (Presenter.SelectedDrawType == AnnotationDrawType.Remove)
            {
                SetCursorsForRemoveDrawType();
            }
        }

        private void ReplaceTextBlocksWithTextBoxes()
        {
            // Rebuilds every Border child as a TextBox version; ToList takes a snapshot because
            // the loop removes and adds children. A border with no annotation tag is removed and
            // not replaced.
            var elements = _addCanvas.Children.OfType<Border>().ToList();

            foreach (var border in elements)
            {
                var annotation = border.Tag as Annotation;
                RemoveElement(border);

                if (annotation == null)
                {
                    continue;
                }
                var textBoxBorder = GetElementFromAnnotation(annotation) as Border;
                if (textBoxBorder == null)
                {
                    continue;
                }
                var textBox = textBoxBorder.Child as TextBox;
                if (textBox != null)
                {
                    textBox.KeyUp += HandleEnter;
                    textBox.KeyDown += HandleTab;
                }
                AddElement(textBoxBorder, annotation);
            }
        }

        /// <summary>
        /// Removes every Border, detaches its text box's focus handlers, and adds a TextBlock
        /// version for each border that has an annotation tag.
        /// </summary>
        private void ReplaceTextBoxesWithTextBlocks()
        {
            var elements = _addCanvas.Children.OfType<Border>().ToList();

            foreach (var border in elements)
            {
                var annotation = border.Tag as Annotation;
                border.KeyUp -= HandleEnter;
                border.KeyDown -= HandleTab;

                RemoveElement(border);

                var textBox = border.Child;

                if (textBox != null)
                {
                    textBox.GotFocus -= OnTextBoxGotFocus;
                    textBox.LostFocus -= OnTextBoxLostFocus;
                }

                if (annotation == null)
                {
                    continue;
                }
                var textBlockBorder = GetElementFromAnnotation(annotation, true);
                AddElement(textBlockBorder, annotation);
            }
        }

        /// <summary>
        /// Every element except an Image gets the delete cursor.
        /// </summary>
        private void SetCursorsForRemoveDrawType()
        {
            foreach (var element in _addCanvas.Children.OfType<FrameworkElement>())
            {
                element.Cursor = element is Image ? Cursors.Arrow : DeleteCursor;
            }
        }

        private void RemoveMouseDragElementBehaviors()
        {
            foreach (var child in _addCanvas.Children.OfType<FrameworkElement>())
            {
                RemoveMouseDragElementBehaviors(child);
            }
        }

        /// <summary>
        /// Also resets the cursor to an arrow, which clears the delete cursor left from Remove
        /// mode.
        /// </summary>
        private void RemoveMouseDragElementBehaviors(FrameworkElement child)
        {
            var bc = Interaction.GetBehaviors(child);
            foreach (var behavior in bc.OfType<MouseDragElementBehavior>())
            {
                behavior.DragFinished -= DragBehaviorOnDragFinished;
                behavior.Dragging -= DragBehaviorOnDragging;
            }
            bc.Clear();
            child.Cursor = Cursors.Arrow;
        }

        private void AddMouseDragElementBehaviors()
        {
            foreach (var child in _addCanvas.Children.OfType<FrameworkElement>())
            {
                AddMouseDragElementBehavior(child);
            }
        }

        /// <summary>
        /// Gives each element at most one drag behaviour; an Image is never made draggable.
        /// </summary>
        private void AddMouseDragElementBehavior(FrameworkElement child)
        {
            if (child is Image)
            {
                return;
            }

            var bc = Interaction.GetBehaviors(child);
            if (bc.All(b => !(b is MouseDragElementBehavior)))
            {
                var behavior = new MouseDragElementBehavior();
                behavior.DragFinished += DragBehaviorOnDragFinished;
                behavior.Dragging += DragBehaviorOnDragging;
                Interaction.GetBehaviors(child).Add(behavior);
            }
            child.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Hides the resize handles while an element is dragged, since they no longer sit on its
        /// points.
        /// </summary>
        private void DragBehaviorOnDragging(object sender, MouseEventArgs e)
        {
            RemoveResizeHandles(); 
        }

        /// <summary>
        /// Writes a finished drag back into the annotation's points by applying the element's
        /// render transform to StartPoint and EndPoint, then rebuilds the element from them and
        /// makes it current. Rectangles, ellipses and text already hold their position in a
        /// TranslateTransform, so that position is subtracted first, leaving only the drag
        /// distance. Example: a rectangle at (10,20) with a translation of (40,70) is left with
        /// (30,50).
        /// </summary>
        private void DragBehaviorOnDragFinished(object sender, MouseEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;
            if (element == null)
            {
                return;
            }

            var annotation = element.Tag as Annotation;
            var transform = element.RenderTransform;

            if (annotation != null && transform != null)
            {
                if (annotation.DrawType == AnnotationDrawType.Circle || annotation.DrawType == AnnotationDrawType.Rectangle || annotation.DrawType == AnnotationDrawType.Text)
                {
                    //handle weird translates
                    if (transform is TranslateTransform)
                    {
                        var translateTransform = transform as TranslateTransform;
                        var startPoint = annotation.StartPoint;
                        var endPoint = annotation.EndPoint;
                        var width = Math.Abs(startPoint.X - endPoint.X);
                        var height = Math.Abs(startPoint.Y - endPoint.Y);

                        var x = startPoint.X;
                        var y = startPoint.Y;
                        if (startPoint.X > endPoint.X)
                        {
                            x -= width;
                        }

                        if (startPoint.Y > endPoint.Y)
                        {
                            y -= height;
                        }

                        translateTransform.X -= x;
                        translateTransform.Y -= y;
                    }
                }

                annotation.StartPoint = transform.Transform(annotation.StartPoint);
                annotation.EndPoint = transform.Transform(annotation.EndPoint);

                // Text is rebuilt as a TextBlock.
                var newElement = GetElementFromAnnotation(annotation, true);
                newElement.Cursor = Cursors.SizeNWSE;

                RemoveElement(element);
                AddElement(newElement, annotation);

                _addElement = newElement;
                AddMouseDragElementBehavior(newElement);
            }

            // Draws handles for AddAnnotation; this works because the dragging handler cleared the
            // old pair.
            RenderResizeHandlesForSelectedAnnotation();
        }

        /// <summary>
        /// Pushes AddAnnotation's current points into _addElement: endpoints for lines and arrows,
        /// and size plus translation for rectangles, ellipses and text. A mismatched element type
        /// is skipped, and other draw types do nothing.
        /// </summary>
        public void UpdateAddElement()
        {
            switch (AddAnnotation.DrawType)
            {
                case AnnotationDrawType.Line:
                    var line = _addElement as Line;
                    if (line != null)
                    {
                        line.X1 = AddAnnotation.StartPoint.X;
                        line.Y1 = AddAnnotation.StartPoint.Y;
                        line.X2 = AddAnnotation.EndPoint.X;
                        line.Y2 = AddAnnotation.EndPoint.Y;
                    }
                    break;
                case AnnotationDrawType.Arrow:
                    var arrow = _addElement as Ixrerio.UI.Global.Shapes.Arrow;
                    if (arrow != null)
                    {
                        arrow.ArrowTailPoint = AddAnnotation.StartPoint;
                        arrow.ArrowTipPoint = AddAnnotation.EndPoint;
                    }
                    break;
                case AnnotationDrawType.Rectangle:
                case AnnotationDrawType.Circle:
                case AnnotationDrawType.Text:
                    AnnotationView.HandleTranslateTransform(_addElement, AddAnnotation);
                    break;
            }
        }

        /// <summary>
        /// A draw type change reapplies the mode state. A new annotation layer subscribes to its
        /// collection and rebuilds the view with a fresh decode.
        /// </summary>
        private void PresenterOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedDrawType":
                    OnSelectedDrawTypeChanged();
                    break;
                case "AnnotationLayer":
                    Presenter.AnnotationCollection.CollectionChanged += AnnotationCollectionOnCollectionChanged;
                    UpdatePhotoObject(true);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Any change rebuilds the canvas elements and marks unsaved changes. Added annotations get
        /// a callback that marks unsaved changes when they change, and removed ones lose it.
        /// </summary>
        private void AnnotationCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SynchronizeCanvasWithAnnotationCollection();
            Presenter.HasUnsavedChanges = true;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Annotation a in e.NewItems)
                    {
                        a.AnnotationChanged = () => { Presenter.HasUnsavedChanges = true; };
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Annotation a in e.OldItems)
                    {
                        a.AnnotationChanged = null;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// DeleteCurrentAnnotation is set in the constructor; the other two callbacks are left for
        /// the host to supply.
        /// </summary>
        public Action DeleteCurrentAnnotation { get; set; }
        public Action CloseEditView { get; set; }
        public Action ShowSettingsView { get; set; }

        /// <summary>
        /// Saves pending changes before closing.
        /// </summary>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Presenter.SaveChangesToCurrentPhotoObject(true);
            if (CloseEditView != null)
            {
                CloseEditView();
            }
        }

        /// <summary>
        /// Asks the presenter to delete; the editor closes only when deletion succeeded and the
        /// view no longer has a photo.
        /// </summary>
        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            Presenter.Delete(wasDeleted =>
            {
                if (wasDeleted)
                {
                    if (CloseEditView != null && PhotoObject == null)
                    {
                        CloseEditView();
                    }
                }
            });
        }

        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            Presenter.SaveChangesToCurrentPhotoObject(true);
            if (ShowSettingsView != null)
            {
                ShowSettingsView();
            }
        }

        /// <summary>
        /// Enter is caught on key up and Tab on key down; both commit the pending text annotation.
        /// </summary>
        private void HandleEnter(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key)
            {
                AddAndCloseAnnotionTextBlock();
            }
        }

        private void HandleTab(object sender, KeyEventArgs e)
        {
            if (Key.Tab == e.Key)
            {
                AddAndCloseAnnotionTextBlock();
            }
        }

        /// <summary>
        /// Shows a JPG-only save dialog preset to fileName, and runs onComplete with the chosen
        /// path only when the user confirms; a cancelled dialog returns false or null.
        /// </summary>
        private static void ShowSaveFileDialog([CanBeNull] string fileName,
                                                [CanBeNull] Action<string> onComplete)
        {
            var dialog = new SaveFileDialog
            {
                Filter = RS.IMAGE_FILES + " (*.JPG)|*.JPG",
                FilterIndex = 1,
                FileName = fileName
            };

            var ok = dialog.ShowDialog();
            if (ok != null && ok.Value)
            {
                SysAction.RunAction(onComplete, dialog.FileName);
            }
        }

        /// <summary>
        /// For each new PhotoObject, saves the old photo's changes, cleans up the presenter and
        /// assigns the new photo. The collection handler is detached before the swap and attached
        /// again after it. For a non-zero ID, it then fetches annotation bytes and then image
        /// bytes, applying each result on the UI dispatcher, before rebuilding the view.
        /// </summary>
        private static void OnPhotoObjectChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            var view = d as AnnotationView;
            if (view == null || !(e.NewValue is PhotoObject)) return;

            view.Presenter.SaveChangesToCurrentPhotoObject(true);
            view.Presenter.AnnotationCollection.CollectionChanged -= view.AnnotationCollectionOnCollectionChanged;

            view.Presenter.Cleanup();
            view.Presenter.PhotoObject = e.NewValue as PhotoObject;

            view.Presenter.AnnotationCollection.CollectionChanged += view.AnnotationCollectionOnCollectionChanged;
            view.Presenter.SetupAnnotationActions();
            // A photo with ID 0 gets no fetch and no rebuild from here.
            if ((e.NewValue as PhotoObject).ID == 0)
                return;

            // Update the imageBytes and annotationBytes. It's necessary for the MSC scenario.
            view.PhotoObject.GetAttachmentBytes(view.PhotoObject, AttachmentType.Annotation, annotationBytes =>
            {
                view.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The view may have lost or switched its photo while the fetch ran; stale
                    // results are then dropped.
                    if (!ReferenceEquals(view.PhotoObject, e.NewValue))
                    {
                        return;
                    }
                    // Annotation bytes are stored before the image fetch starts, so
                    // UpdatePhotoObject sees both.
                    view.PhotoObject.AnnotationBytes = annotationBytes;
                    view.PhotoObject.GetAttachmentBytes(view.PhotoObject, AttachmentType.Image, imageBytes =>
                    {
                        view.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (!ReferenceEquals(view.PhotoObject, e.NewValue))
                            {
                                return;
                            }
                            view.PhotoObject.ImageBytes = imageBytes;
                            view.UpdatePhotoObject();
                        }));
                    });
                }));
            });
        }

        /// <summary>
        /// Forwards each boolean change to the presenter, if there is one.
        /// </summary>
        public static void OnReadOnlyChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            var view = d as AnnotationView;
            if (view == null || !(e.NewValue is bool) || view.Presenter == null) return;

            view.Presenter.IsReadOnly = (bool)e.NewValue;
        }
    }
}
