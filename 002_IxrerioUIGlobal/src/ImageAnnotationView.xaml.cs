/*
 * Lets a user draw line, arrow, rectangle, ellipse and text annotations over a photo in a WPF
 * dialog, then renders the photo and its annotations to JPEG bytes. When PhotoObject is set, the
 * photo bytes are decoded into an Image. The drawing canvas _addCanvas is then sized, the image is
 * placed on it, and the canvas is rotated by the layer's stored angle. Mouse handlers build an
 * Annotation while the user drags and hand it to the presenter. The presenter's
 * AnnotationCollection is the reference list: each CollectionChanged event re-syncs the canvas,
 * matching elements to annotations through each element's Tag by reference. Changing
 * SelectedDrawType swaps text elements between editable TextBoxes and read-only Border/TextBlock
 * pairs, and attaches or strips drag behaviours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Windows.Shapes;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using Core.UI.Converters;
using Microsoft.Expression.Interactivity.Layout;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Global.Shapes;
using Line = System.Windows.Shapes.Line;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for ImageAnnotationView.xaml
    /// </summary>
    public partial class ImageAnnotationView
    {
        /// <summary>
        /// Space added on every side of the image when there are no stored annotations and no
        /// mobile-annotated image; PositionImage also uses it as the image offset. Example: an
        /// 800x600 photo gets a 950x750 canvas.
        /// </summary>
        public const double ANNOTATION_MARGIN = 75.0;
        /// <summary>
        /// Z-index given to annotation elements and resize handles so they draw above the photo
        /// Image, which keeps the default index of 0.
        /// </summary>
        private const int ARBITRARY_NUMBER_GREATER_THAN_ZERO = 100;
        /// <summary>
        /// Photo element built by ConvertImageBytesToImageThenSizeImage and added as a child of
        /// _addCanvas; the sync pass explicitly never removes it.
        /// </summary>
        private Image _annotationImage;
        /// <summary>
        /// Set only in OnPhotoObjectChanged, and true when the truncated angle is not a multiple of
        /// 180 (for example 90 or 270); GetAnnotatedImageArray then swaps the output width and
        /// height.
        /// </summary>
        private bool _isAddCanvasFlippedSideways;
        /// <summary>
        /// True from the canvas mouse-down that starts a new annotation until the next mouse-up;
        /// while it is true, mouse moves stretch the new annotation.
        /// </summary>
        private bool _isAddingAnnotation;
        /// <summary>
        /// Reusable box for typed text; Enter or Tab copies its text into _addAnnotation and
        /// removes it from the canvas.
        /// </summary>
        private TextBox _addTextAnnotationTextBox;
        /// <summary>
        /// Annotation being drawn or currently selected; resize handles sit on its start and end
        /// points, and the handle drag handlers write into it.
        /// </summary>
        private Annotation _addAnnotation;
        /// <summary>
        /// Element that displays _addAnnotation; UpdateAddElement reshapes it whenever the
        /// annotation's points change.
        /// </summary>
        private FrameworkElement _addElement;
        private FrameworkElement _topLeftHandle;
        private FrameworkElement _bottomRightHandle;
        /// <summary>
        /// Set by a mouse-down on a resize handle or on an element in select mode. The canvas
        /// handler runs next because MouseLeftButtonDown bubbles up from the element, and it reads
        /// this flag to keep the selection instead of clearing it, then resets the flag.
        /// </summary>
        private bool _elementSelected;
        /// <summary>
        /// Cache behind DeleteCursor, shared by every instance of the view.
        /// </summary>
        private static System.Windows.Input.Cursor _deleteCursor;
        /// <summary>
        /// Setting this property runs OnPhotoObjectChanged, which rebuilds the canvas for the new
        /// photo.
        /// </summary>
        public static readonly DependencyProperty PhotoObjectProperty =
            DependencyProperty.Register("PhotoObject", typeof (IPhotoObject), typeof (ImageAnnotationView),
                                        new PropertyMetadata(null, OnPhotoObjectChanged));

        /// <summary>
        /// The order of calls matters here. The image must be decoded before SizeTheAddCanvas reads
        /// its size, and the canvas must be sized before its dimensions are copied to the layer and
        /// before PositionImage places the image relative to the canvas edges.
        /// </summary>
        private static void OnPhotoObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var annotationView = d as ImageAnnotationView;
            if (annotationView == null) return;
            // Only concrete PhotoObject values get past here; null and other IPhotoObject
            // implementations return before the presenter or the canvas are touched.
            if (e.NewValue is Ixrerio.Busi.PhotoObject == false) return;

            annotationView._presenter.PhotoObject = (IPhotoObject) e.NewValue;

            if (e.NewValue == null) return;
            var annotationLayer = annotationView.PhotoObject.AnnotationLayer;
            // Stays false when the layer is null, so SizeTheAddCanvas then falls back to the
            // mobile or margin case.
            bool weHaveAnnotations = false;
            if (annotationLayer != null)
            {
                var annotationCollection = annotationLayer.AnnotationCollection;
                weHaveAnnotations = annotationCollection != null && annotationCollection.Count > 0;
                // The photo counts as mobile-annotated only when the layer exists, has no
                // annotations of its own, and AnnotationBytes is present; in that case the mobile
                // image replaces the plain photo. With a null layer, HasMobileAnnotated keeps its
                // previous value.
                if (!weHaveAnnotations && annotationView.PhotoObject.AnnotationBytes != null)
                {
                    annotationView._presenter.HasMobileAnnotated = true;
                }
                else
                {
                    annotationView._presenter.HasMobileAnnotated = false;
                }
            }
            annotationView.ConvertImageBytesToImageThenSizeImage();
            annotationView.SizeTheAddCanvas(weHaveAnnotations);
           
            // A fresh layer is created so the width, height and angle reads below never
            // dereference null; its angle starts at the type's default.
            if (annotationLayer == null)
            {
                annotationView.PhotoObject.AnnotationLayer = new AnnotationLayer();
            }

            // This height and width can be different from the image annotation height and width found in the SizeTheAddCanvas method.
            // This width and height are used for storing the annotations to a collection.
            annotationView.PhotoObject.AnnotationLayer.Width = annotationView._addCanvas.Width;
            annotationView.PhotoObject.AnnotationLayer.Height = annotationView._addCanvas.Height;

            double angle = annotationView.PhotoObject.AnnotationLayer.AngleOfRotation;
            annotationView.PositionImage(angle);

            // Because the image is a child of the canvas, it is painted together with the
            // annotations when GetAnnotatedImageArray renders the canvas through a VisualBrush.
            annotationView._addCanvas.Children.Add(annotationView._annotationImage);
            // The cast truncates, so 89.9 becomes 89; the canvas is still rotated by the exact
            // angle.
            int rotation = (int) angle;
            if (rotation%360 != 0)
            {
                // The whole canvas, annotations included, rotates about its centre. PositionImage
                // gave the image a rotation of minus the angle, so the photo itself ends up with
                // no net rotation on screen.
                annotationView._addCanvas.RenderTransformOrigin = new Point(0.5, 0.5);
                annotationView._addCanvas.RenderTransform = new RotateTransform() { Angle = angle };
                // Example: 90 or 270 gives true (sideways); 180 gives false.
                annotationView._isAddCanvasFlippedSideways = ((rotation%180 == 0) == false);
            }
        }

        public IPhotoObject PhotoObject
        {
            get { return (IPhotoObject) GetValue(PhotoObjectProperty); }
            set { SetValue(PhotoObjectProperty, value); }
        }

        /// <summary>
        /// Picks the canvas size for one of three cases. With stored annotations, the saved layer
        /// size is reused so the saved coordinates land where they were drawn. With a
        /// mobile-annotated image, the canvas is exactly the image size because the old annotations
        /// are baked into the pixels. Otherwise, the margin is added around the image.
        /// </summary>
        private void SizeTheAddCanvas(bool weHaveAnnotations)
        {
            if (weHaveAnnotations)
            {
                AnnotationLayer annotationLayer = PhotoObject.AnnotationLayer;
                _addCanvas.Width = annotationLayer.Width;
                _addCanvas.Height = annotationLayer.Height;
            }
            else if (_presenter.HasMobileAnnotated)
            {
                _addCanvas.Width = _annotationImage.Width;
                _addCanvas.Height = _annotationImage.Height;
            }
            else
            {
                _addCanvas.Width = _annotationImage.Width + ANNOTATION_MARGIN * 2.0;
                _addCanvas.Height = _annotationImage.Height + ANNOTATION_MARGIN * 2.0;
            }
        }

        /// <summary>
        /// Decodes AnnotationBytes when the photo is mobile-annotated, otherwise ImageBytes.
        /// Stretch.None plus width and height equal to the pixel counts keeps one layout unit per
        /// source pixel, so canvas coordinates match image pixels.
        /// </summary>
        private void ConvertImageBytesToImageThenSizeImage()
        {
            var converter = new BinaryImageConverter();
            var image = new Image();
            BitmapImage bitmapImage;
            if (_presenter.HasMobileAnnotated)
            {
                bitmapImage = (BitmapImage)converter.Convert(PhotoObject.AnnotationBytes, typeof(BitmapSource), null, null);
            }
            else
            {
                bitmapImage = (BitmapImage) converter.Convert(PhotoObject.ImageBytes, typeof (BitmapSource), null, null);
            }
            image.Stretch = Stretch.None;
            image.Width = bitmapImage.PixelWidth;
            image.Height = bitmapImage.PixelHeight;
            image.SetValue(Image.SourceProperty, bitmapImage);
            _annotationImage = image;
        }

        /// <summary>
        /// Normalises the angle into the range 0 to 359 and counter-rotates the image. Examples:
        /// -90 becomes 270, and 450 becomes 90.
        /// </summary>
        private void PositionImage(double angleOfRotation)
        {
            //Clean up the angle
            int rotation = (int)angleOfRotation;
            if (rotation % 360 == 0)
            {
                rotation = 0;
            }
            while (rotation >= 360)
            {
                rotation -= 360;
            }
            while (rotation < 0)
            {
                rotation += 360;
            }

            if (rotation != 0)
            {
                // The rotation turns about the image's top-left corner, because
                // RenderTransformOrigin keeps its default of (0,0); the Canvas.SetTop and SetLeft
                // calls below compensate for where the image swings.
                _annotationImage.RenderTransform = new RotateTransform()
                                                   {
                                                       Angle = 0 - rotation
                                                   };
            }
            // A 3-degree tolerance, so 88 or 92 is placed like 90, though the image still rotates
            // by the exact truncated value.
            if (Math.Abs(rotation - 90) < 3)
            {
                // After a -90 turn the image extends upward from its anchor, so the anchor goes
                // near the bottom edge: top = canvas height - margin.
                Canvas.SetTop(_annotationImage, _addCanvas.Height - ANNOTATION_MARGIN);
                Canvas.SetLeft(_annotationImage, ANNOTATION_MARGIN);
            }
            else if (Math.Abs(rotation - 180) < 3)
            {
                // After a -180 turn the image extends up and to the left of its anchor, so the
                // anchor goes near the bottom-right corner.
                Canvas.SetTop(_annotationImage, _addCanvas.Height - ANNOTATION_MARGIN);
                Canvas.SetLeft(_annotationImage, _addCanvas.Width - ANNOTATION_MARGIN);
            }
            else if (Math.Abs(rotation - 270) < 3)
            {
                // After a -270 turn (a quarter turn clockwise) the image extends to the left of
                // its anchor, so the anchor goes near the top-right corner.
                Canvas.SetTop(_annotationImage, ANNOTATION_MARGIN);
                Canvas.SetLeft(_annotationImage, _addCanvas.Width - ANNOTATION_MARGIN);
            }
            else
            {
                // Unrotated case: the mobile canvas has no margin, so the image sits at the
                // origin; otherwise it is inset by the margin on both axes.
                if (_presenter.HasMobileAnnotated)
                {
                    Canvas.SetTop(_annotationImage, 0);
                    Canvas.SetLeft(_annotationImage, 0);
                }
                else
                {
                    Canvas.SetTop(_annotationImage, ANNOTATION_MARGIN);
                    Canvas.SetLeft(_annotationImage, ANNOTATION_MARGIN);
                }
            }
        }

        /// <summary>
        /// Setup the annotations dialog
        /// </summary>
        public ImageAnnotationView()
        {
            // InitializeComponent has to run first because it creates the named buttons and
            // _addCanvas that the next two calls use.
            InitializeComponent();
            SetupSelectionBindings();
            SetupAddTextAnnotationTextBox();

            // The presenter is given GetAnnotatedImageArray as the callback through which it
            // obtains the rendered image bytes.
            Initialize(new ImageAnnotationPresenter(new ImageAnnotationModel(), GetAnnotatedImageArray));

            // handling events here is more geared to the MVP design, the alternative is handle them in the view or the model and take the presenter out of the equation.
            _presenter.PropertyChanged += PresenterOnPropertyChanged;
            // Both subscriptions are undone in OnClosedCleanUp.
            _presenter.AnnotationCollection.CollectionChanged += AnnotationCollectionOnCollectionChanged;
        }

        /// <summary>
        /// Detaches the handlers added in the constructor, so the presenter's events no longer call
        /// into this view after it closes.
        /// </summary>
        protected override void  OnClosedCleanUp()
        {
            base.OnClosedCleanUp();
            _presenter.PropertyChanged -= PresenterOnPropertyChanged;
            _presenter.AnnotationCollection.CollectionChanged -= AnnotationCollectionOnCollectionChanged;
        }

        /// <summary>
        /// Any add, remove or reset of the collection re-runs the full sync rather than acting on
        /// the change details.
        /// </summary>
        private void AnnotationCollectionOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SynchronizeCanvasWithAnnotationCollection();
        }

        /// <summary>
        /// Runs in three passes: it removes canvas elements with no matching annotation, adds
        /// elements for annotations that have none, and then re-applies the geometry from each
        /// annotation to its element. Elements whose Tag is not an Annotation, such as resize
        /// handles or the text entry box, also count as unmatched and are removed; only the photo
        /// image is spared.
        /// </summary>
        private void SynchronizeCanvasWithAnnotationCollection()
        {
            // remove any children that were removed from the collection
            var removeElements = _addCanvas.Children
                                           .OfType<FrameworkElement>()
                                           .Select(e => new {element = e, annotation = e.Tag as Annotation})
                                           .Select(a => new { a.element, annotation = _presenter.AnnotationCollection.FirstOrDefault(an => ReferenceEquals(a.annotation, an)) })
                                           .Where(a => a.annotation == null)
                                           .Select(a => a.element);
            // ToList materialises the lazy query before removal, so Children is not modified while
            // it is being enumerated.
            foreach (var removeElement in removeElements.ToList())
            {
                if (removeElement == _annotationImage) continue;
                RemoveElement(removeElement);
            }

            // add any children from the collection that aren't there and update children from the collection
            var addElements = _presenter.AnnotationCollection
                                        .Select(a => new { annotation = a, element = _addCanvas.Children.OfType<FrameworkElement>().FirstOrDefault(e => ReferenceEquals(e.Tag, a)) })
                                        .Where(a => a.element == null)
                                        .Select(a => a.annotation);
            
            // In Text mode, text annotations come back as editable TextBoxes; in every other mode
            // they come back as Border/TextBlock displays.
            bool showTextAsText = _presenter.SelectedDrawType != AnnotationDrawType.Text;
            foreach (var addElement in addElements)
            {
                AddElement(GetElementFromAnnotation(addElement, showTextAsText), addElement);
            }

            // Pushes the current points from each annotation onto its element, so point changes
            // made to annotations already in the collection show up. Elements whose type does not
            // match their draw type are skipped.
            foreach (var el in _addCanvas.Children.OfType<FrameworkElement>())
            {
                var ann = el.Tag as Annotation;
                if (ann == null) continue;
                switch (ann.DrawType)
                {
                    case AnnotationDrawType.Line:
                        var line = el as Line;
                        if (line == null) continue;
                        line.X1 = ann.StartPoint.X;
                        line.Y1 = ann.StartPoint.Y;
                        line.X2 = ann.EndPoint.X;
                        line.Y2 = ann.EndPoint.Y;
                        break;
                    case AnnotationDrawType.Arrow:
                        var arrow = el as Arrow;
                        if (arrow == null) continue;
                        arrow.ArrowTipPoint = ann.EndPoint;
                        arrow.ArrowTailPoint = ann.StartPoint;
                        break;
                    default:
                        // Rectangles, ellipses, text and any other draw types are resized and
                        // moved through HandleTranslateTransform.
                        HandleTranslateTransform(el, ann);
                        break;
                }
            }
        }

        /// <summary>
        /// Only SelectedDrawType changes are acted on; all other presenter properties are ignored
        /// here.
        /// </summary>
        private void PresenterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedDrawType":
                    OnSelectedDrawTypeChanged();
                    break;
            }
        }

        /// <summary>
        /// Each toolbar toggle is bound two-way to the same SelectedDrawType property with its own
        /// enum value, so that one property decides which tool is active.
        /// </summary>
        private void SetupSelectionBindings()
        {
            var enumToBool = new EnumToBoolConverter<AnnotationDrawType>();
            DependencyProperty ip = ToggleButton.IsCheckedProperty;
            _selectButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.NoSelection));
            _deleteSelectedButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Delete));
            _lineButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Line));
            _arrowButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Arrow));
            _circleButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Ellipse));
            _rectangleButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Rectangle));
            _textButton.SetBinding(ip, enumToBool.CreateTwoWayBinding("SelectedDrawType", AnnotationDrawType.Text));
        }

        #region Public Properties
        /// <summary>
        /// Represents the Xceed Dialog Result when the dialog closes
        /// </summary>
        public bool? XDialogResult { get; private set; }
        #endregion

        #region Base Window Event Handlers
        /// <summary>
        /// The presenter's result is copied before the base close runs, so callers can read
        /// XDialogResult once the window has closed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            XDialogResult = _presenter.DialogResult;
            base.OnClosing(e);
        }
        #endregion

        #region Text Annotation Box Events
        /// <summary>
        /// Builds the text entry box once. KeyUp watches for Enter and KeyDown watches for Tab, and
        /// both commit the text.
        /// </summary>
        private void SetupAddTextAnnotationTextBox()
        {
            var textBox = new TextBox();
            textBox.KeyUp += HandleEnter;
            textBox.KeyDown += HandleTab;

            textBox.VerticalAlignment = VerticalAlignment.Top;
            textBox.VerticalContentAlignment = VerticalAlignment.Top;
            textBox.HorizontalAlignment = HorizontalAlignment.Left;
            textBox.HorizontalAlignment = HorizontalAlignment.Left;
            textBox.TextAlignment = TextAlignment.Left;
            // Takes the window's current font size when the box is built.
            textBox.FontSize = FontSize;
            textBox.TextWrapping = TextWrapping.Wrap;
            _addTextAnnotationTextBox = textBox;
        }
        /// <summary>
        /// Hitting enter while editing the added text adds the annotation and closes the text box.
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
        /// The typed text is copied into _addAnnotation before it goes to the presenter, so the
        /// presenter gets the final text; _addAnnotation must already be set. The box is cleared so
        /// it can be reused.
        /// </summary>
        private void AddAndCloseAnnotionTextBlock()
        {
            _addAnnotation.Text = _addTextAnnotationTextBox.Text;
            _presenter.AddAnnotation(_addAnnotation);

            _addTextAnnotationTextBox.Text = string.Empty;
            _addCanvas.Children.Remove(_addTextAnnotationTextBox);
        }
        #endregion



        #region Adding Annotations

        /// <summary>
        /// Unless a handle or an element already took this click, the selection and its handles are
        /// cleared first. The flag is then reset and handles are drawn for any kept selection. In
        /// select or delete mode nothing more happens; in any other mode a new annotation starts
        /// with start and end both at the mouse point.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_elementSelected == false)
            {
                _addAnnotation = null;
                _addElement = null;
                RemoveResizeHandles();
            }
            _elementSelected = false;

            RenderResizeHandlesForSelectedAnnotation();

            if (_presenter.SelectedDrawType == AnnotationDrawType.NoSelection || _presenter.SelectedDrawType == AnnotationDrawType.Delete) return;
            var canvas = sender as Canvas;
            if (canvas == null) return;

            Point mousePoint = e.GetPosition(canvas);
            _isAddingAnnotation = true;
            // The presenter builds the annotation from the zero-length start and end points; mouse
            // moves then stretch its end point.
            _addAnnotation = _presenter.GetAnnotation(mousePoint, mousePoint);
            _addElement = GetElementFromAnnotation(_addAnnotation);
            AddElement(_addElement, _addAnnotation);
        }

        /// <summary>
        /// Undoes everything RenderResizeHandlesForSelectedAnnotation attached, so removed handles
        /// keep no handlers. Nulling the fields allows the handles to be drawn again later.
        /// </summary>
        private void RemoveResizeHandles()
        {
            if (_topLeftHandle != null)
            {
                _addCanvas.Children.Remove(_topLeftHandle);

                var uiSets = Interaction.GetBehaviors(_topLeftHandle);
                foreach (var drag in uiSets.OfType<MouseDragElementBehavior>())
                {
                    drag.Dragging -= DragTopLeftOnDragging;
                }
                uiSets.Clear();

                _topLeftHandle.MouseLeftButtonDown -= DragHandleOnMouseLeftButtonDown;
                _topLeftHandle = null;
            }

            if (_bottomRightHandle != null)
            {
                _addCanvas.Children.Remove(_bottomRightHandle);
                
                var uiSets = Interaction.GetBehaviors(_bottomRightHandle);
                foreach (var drag in uiSets.OfType<MouseDragElementBehavior>())
                {
                    drag.Dragging -= DragBottomRightOnDragging;
                }
                uiSets.Clear();

                _bottomRightHandle.MouseLeftButtonDown -= DragHandleOnMouseLeftButtonDown;
                _bottomRightHandle = null;
            }
        }

        /// <summary>
        /// Draws two 6x6 grey squares centred on the selected annotation's start and end points;
        /// for example, a StartPoint of (100,50) gives a square from (97,47) to (103,53). The
        /// handles are not redrawn while either one still exists.
        /// </summary>
        private void RenderResizeHandlesForSelectedAnnotation()
        {
            if (_addAnnotation == null) return;
            if (_topLeftHandle != null || _bottomRightHandle != null) return;

            Point sp = new Point(_addAnnotation.StartPoint.X - 3, _addAnnotation.StartPoint.Y - 3);
            Point ep = new Point(_addAnnotation.StartPoint.X + 3, _addAnnotation.StartPoint.Y + 3);
            Point sp1 = new Point(_addAnnotation.EndPoint.X - 3, _addAnnotation.EndPoint.Y - 3);
            Point ep1 = new Point(_addAnnotation.EndPoint.X + 3, _addAnnotation.EndPoint.Y + 3);
            Annotation annotation = new Annotation()
            {
                DrawType = AnnotationDrawType.Rectangle,
                StartPoint = sp,
                EndPoint = ep,
                Fill = Colors.Gray,
                Opacity = 1.0,
            };
            Annotation annotation1 = new Annotation()
            {
                DrawType = AnnotationDrawType.Rectangle,
                StartPoint = sp1,
                EndPoint = ep1,
                Fill = Colors.Gray,
                Opacity = 1.0,
            };
            // The "top-left" handle always follows StartPoint, even when the start is not the
            // upper-left corner of the shape.
            _topLeftHandle = GetElementFromAnnotation(annotation);
            _topLeftHandle.Cursor = Cursors.Hand;
            _topLeftHandle.MouseLeftButtonDown += DragHandleOnMouseLeftButtonDown;
            _addCanvas.Children.Add(_topLeftHandle);
            Panel.SetZIndex(_topLeftHandle, ARBITRARY_NUMBER_GREATER_THAN_ZERO);

            // Dragging this handle moves the annotation's StartPoint through
            // DragTopLeftOnDragging.
            var dragTopLeftBehavior = new MouseDragElementBehavior();
            dragTopLeftBehavior.Dragging += DragTopLeftOnDragging;
            Interaction.GetBehaviors(_topLeftHandle).Add(dragTopLeftBehavior);
            
            _bottomRightHandle = GetElementFromAnnotation(annotation1);
            _bottomRightHandle.Cursor = Cursors.Hand;
            _bottomRightHandle.MouseLeftButtonDown += DragHandleOnMouseLeftButtonDown;
            _addCanvas.Children.Add(_bottomRightHandle);
            Panel.SetZIndex(_bottomRightHandle, ARBITRARY_NUMBER_GREATER_THAN_ZERO);
            
            var dragBottomRightBehavior = new MouseDragElementBehavior();
            dragBottomRightBehavior.Dragging += DragBottomRightOnDragging;
            Interaction.GetBehaviors(_bottomRightHandle).Add(dragBottomRightBehavior);
        }

        /// <summary>
        /// Marks that the click landed on a handle, so the canvas mouse-down that follows keeps the
        /// current selection.
        /// </summary>
        private void DragHandleOnMouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            _elementSelected = true;
        }

        /// <summary>
        /// The mouse position is taken relative to _addCanvas, so the new point is in the same
        /// coordinates the annotation was stored in.
        /// </summary>
        private void DragTopLeftOnDragging(object sender, MouseEventArgs e)
        {
           _addAnnotation.StartPoint = e.GetPosition(_addCanvas);
            UpdateAddElement();
        }

        private void DragBottomRightOnDragging(object sender, MouseEventArgs e)
        {
            _addAnnotation.EndPoint = e.GetPosition(_addCanvas);
            UpdateAddElement();
        }

        /// <summary>
        /// Only while a new annotation is being dragged out does the end point follow the pointer.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_presenter.SelectedDrawType == AnnotationDrawType.NoSelection || _presenter.SelectedDrawType == AnnotationDrawType.Delete) return;
            var canvas = sender as Canvas;
            if (canvas == null) return;

            if (_isAddingAnnotation)
            {
                _addAnnotation.EndPoint = e.GetPosition(canvas);
                UpdateAddElement();
            }
        }

        /// <summary>
        /// Commits the final end point and hands the annotation to the presenter. The adding flag
        /// is cleared even if no annotation was being added.
        /// </summary>
        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            if (_presenter.SelectedDrawType == AnnotationDrawType.NoSelection || _presenter.SelectedDrawType == AnnotationDrawType.Delete) return;
            var canvas = sender as Canvas;
            if (canvas == null) return;

            if (_isAddingAnnotation)
            {
                _addAnnotation.EndPoint = e.GetPosition(canvas);
                _presenter.AddAnnotation(_addAnnotation);
            }

            _isAddingAnnotation = false;

            // For a new text annotation, the new TextBox gets focus so typing goes straight into
            // it.
            var textBox = _addElement as TextBox;
            if (textBox != null)
            {
                textBox.Focus();
            }
        }

        /// <summary>
        /// In delete mode, clicking an element removes it and its annotation. In select mode the
        /// element becomes the selection, old handles are cleared, and the flag tells the canvas
        /// handler that runs next to draw handles for it. In drawing modes nothing happens here,
        /// and the canvas starts a new annotation.
        /// </summary>
        private void ElementOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null) return;
            
            if (_presenter.SelectedDrawType == AnnotationDrawType.Delete)
            {
                RemoveAnnotation(element);
                return;
            }

            if (_presenter.SelectedDrawType == AnnotationDrawType.NoSelection)
            {
                _addElement = element;
                _addAnnotation = element.Tag as Annotation;
                RemoveResizeHandles();
                _elementSelected = true;
                return;
            }
        }

        /// <summary>
        /// Deletes the annotation through the presenter, then takes the element off the canvas;
        /// elements without an Annotation Tag are left alone.
        /// </summary>
        private void RemoveAnnotation(FrameworkElement element)
        {
            var annotation = element.Tag as Annotation;
            if (annotation == null) return;

            _presenter.DeleteAnnotation(annotation);
            RemoveElement(element);
        }

        /// <summary>
        /// Strips the behaviours and the click handler before detaching the element, so a removed
        /// element stays unwired; elements whose parent is not a Canvas are ignored.
        /// </summary>
        private void RemoveElement(FrameworkElement element)
        {
            var canvas = element.Parent as Canvas;
            if (canvas == null) return;

            RemoveMouseDragElementBehaviors(element);
            element.MouseLeftButtonDown -= ElementOnMouseLeftButtonDown;
            canvas.Children.Remove(element);
        }

        /// <summary>
        /// The Tag reference is what the sync pass, drag-finish handling and text swapping use to
        /// find the annotation; the click handler added here is the one RemoveElement detaches.
        /// </summary>
        private void AddElement(FrameworkElement element, Annotation annotation)
        {
            element.Tag = annotation;
            Panel.SetZIndex(element, ARBITRARY_NUMBER_GREATER_THAN_ZERO);
            _addCanvas.Children.Add(element);
            element.MouseLeftButtonDown += ElementOnMouseLeftButtonDown;
        }

        #endregion

        /// <summary>
        /// A tool change clears the selection. The text swap runs before the drag behaviours are
        /// attached because RemoveElement strips behaviours, so the new text elements would
        /// otherwise end up with none. In delete mode every child, the photo included, gets the
        /// delete cursor.
        /// </summary>
        private void OnSelectedDrawTypeChanged()
        {
            _addAnnotation = null;
            _addElement = null;
            RemoveResizeHandles();

            if (_presenter.SelectedDrawType == AnnotationDrawType.Text)
            {
                ReplaceTextBlocksWithTextBoxes();
            }
            else
            {
                ReplaceTextBoxesWithTextBlocks();
            }

            if (_presenter.SelectedDrawType == AnnotationDrawType.NoSelection)
            {
                AddMouseDragElementBehaviors();
            }
            else
            {
                RemoveMouseDragElementBehaviors();
            }

            if (_presenter.SelectedDrawType == AnnotationDrawType.Delete)
            {
                SetCursorsForRemoveDrawType();
            }
        }

        /// <summary>
        /// ToList copies the list first because the loop replaces Children entries; each new
        /// TextBox binds two-way to the same annotation object.
        /// </summary>
        private void ReplaceTextBlocksWithTextBoxes()
        {
            var borders = _addCanvas.Children.OfType<Border>().ToList();
            foreach (Border border in borders)
            {
                var annotation = border.Tag as Annotation;
                RemoveElement(border);
                var textBox = GetElementFromAnnotation(annotation);
                AddElement(textBox, annotation);
            }
        }

        /// <summary>
        /// The reverse swap: editable boxes become read-only Border/TextBlock displays tied to the
        /// same annotation.
        /// </summary>
        private void ReplaceTextBoxesWithTextBlocks()
        {
            var textBoxes = _addCanvas.Children.OfType<TextBox>().ToList();
            foreach (var textBox in textBoxes)
            {
                var annotation = textBox.Tag as Annotation;
                RemoveElement(textBox);
                var block = GetElementFromAnnotation(annotation, true);
                AddElement(block, annotation);
            }
        }

        private void SetCursorsForRemoveDrawType()
        {
            foreach (var element in _addCanvas.Children.OfType<FrameworkElement>())
            {
                element.Cursor = DeleteCursor;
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
        /// Clears every behaviour on the element, not only the drag ones, and resets its cursor to
        /// Arrow.
        /// </summary>
        private void RemoveMouseDragElementBehaviors(FrameworkElement child)
        {
            var uiSets = Interaction.GetBehaviors(child);
            foreach (var drag in uiSets.OfType<MouseDragElementBehavior>())
            {
                drag.DragFinished -= DragBehaviorOnDragFinished;
                drag.Dragging -= DragBehaviorOnDragging;
            }
            uiSets.Clear();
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
        /// Adds at most one drag behaviour per element, so calling this again does not stack
        /// handlers; the cursor becomes Hand either way.
        /// </summary>
        private void AddMouseDragElementBehavior(FrameworkElement child)
        {
            var uiSets = Interaction.GetBehaviors(child);
            if (uiSets.Any(b => b is MouseDragElementBehavior) == false)
            {
                var dragBehavior = new MouseDragElementBehavior();
                dragBehavior.DragFinished += DragBehaviorOnDragFinished;
                dragBehavior.Dragging += DragBehaviorOnDragging;
                Interaction.GetBehaviors(child).Add(dragBehavior);
            }
            child.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Handles are hidden while an element moves, since they would mark its old position.
        /// </summary>
        private void DragBehaviorOnDragging(object sender, MouseEventArgs e)
        {
            RemoveResizeHandles();
        }

        private void DragBehaviorOnDragFinished(object sender, MouseEventArgs e)
        {
            // The element that finished the drag is the one the behaviour is attached to, so a
            // drag that starts on the TextBlock inside a text annotation's Border still finds the
            // Border and its annotation Tag.
            var attached = sender as IAttachedObject;
            // Falls back to the event's original source when the sender is not an attached
            // behaviour.
            var element = attached != null ? attached.AssociatedObject as FrameworkElement : e.OriginalSource as FrameworkElement;
            if (element == null) return;
            var annotation = element.Tag as Annotation;
            var transform = element.RenderTransform as Transform;
            if (annotation != null && transform != null)
            {
                // HandleTranslateTransform already put the shape's top-left corner into its
                // TranslateTransform. That offset is subtracted here so that transforming the
                // points below adds only the drag distance. Example: start (10,20), end (50,60),
                // transform (15,25) after a 5,5 drag: subtracting (10,20) leaves (5,5), and the
                // points become (15,25) and (55,65).
                if (annotation.DrawType == AnnotationDrawType.Ellipse
                    || annotation.DrawType == AnnotationDrawType.Rectangle
                    || annotation.DrawType == AnnotationDrawType.Text)
                {
                    if (transform is TranslateTransform)
                    {
                        var translateTransform = transform as TranslateTransform;
                        var start = annotation.StartPoint;
                        var end = annotation.EndPoint;
                        double x = Math.Abs(start.X - end.X);
                        double y = Math.Abs(start.Y - end.Y);
                        var startX = start.X;
                        var startY = start.Y;
                        if (start.X > end.X)
                        {
                            startX -= x;
                        }
                        if (start.Y > end.Y)
                        {
                            startY -= y;
                        }
                        translateTransform.X -= startX;
                        translateTransform.Y -= startY;
                    }
                }
                // The move is written into the annotation's coordinates, and the element is then
                // rebuilt with a fresh transform from those points.
                annotation.StartPoint = transform.Transform(annotation.StartPoint);
                annotation.EndPoint = transform.Transform(annotation.EndPoint);
                // The text form is a TextBlock because dragging only happens in select mode, where
                // text is shown read-only.
                var replaceElement = GetElementFromAnnotation(annotation, true);
                replaceElement.Cursor = Cursors.Hand;
                RemoveElement(element);
                AddElement(replaceElement, annotation);
                _addElement = replaceElement;
                AddMouseDragElementBehavior(replaceElement);
            }
            // Handles are drawn for the current selection, which the element's mouse-down set in
            // select mode.
            RenderResizeHandlesForSelectedAnnotation();
        }

        /// <summary>
        /// Reshapes _addElement from _addAnnotation; this runs while drawing and while dragging
        /// handles, and does nothing when the element type does not match the draw type.
        /// </summary>
        public void UpdateAddElement()
        {
            switch (_addAnnotation.DrawType)
            {
                case AnnotationDrawType.NoSelection:
                    break;
                case AnnotationDrawType.Line:
                    var line = _addElement as Line;
                    if (line != null)
                    {
                        line.X1 = _addAnnotation.StartPoint.X;
                        line.Y1 = _addAnnotation.StartPoint.Y;
                        line.X2 = _addAnnotation.EndPoint.X;
                        line.Y2 = _addAnnotation.EndPoint.Y;
                    }
                    break;
                case AnnotationDrawType.Arrow:
                    var arrow = _addElement as Arrow;
                    if (arrow != null)
                    {
                        arrow.ArrowTailPoint = _addAnnotation.StartPoint;
                        arrow.ArrowTipPoint = _addAnnotation.EndPoint;
                    }
                    break;
                case AnnotationDrawType.Rectangle:
                case AnnotationDrawType.Ellipse:
                case AnnotationDrawType.Text:
                    HandleTranslateTransform(_addElement, _addAnnotation);
                    break;
            }
        }

        /// <summary>
        /// Flip the image back to the correct orientation and render the canvas with its annotations
        /// to a jpeg byte array, using a RenderTargetBitmap.
        /// </summary>
        private byte[] GetAnnotatedImageArray(IPhotoObject photo)
        {
            // The output bitmap uses the canvas size, with width and height swapped when the
            // canvas is rotated sideways; for example, a 950x750 canvas rotated 90 degrees gives a
            // 750x950 bitmap.
            double width;
            double height;

            if (_isAddCanvasFlippedSideways)
            {
                width = _addCanvas.Height;
                height = _addCanvas.Width;
            }
            else
            {
                width = _addCanvas.Width;
                height = _addCanvas.Height;
            }

            if (_presenter.HasMobileAnnotated)
            {
                // don't save the old annotations that came from a mobile device
                PhotoObject.AnnotationLayer.AnnotationCollection = new System.Collections.ObjectModel.Collection<Annotation>();
            }

            // Create visual
            var drawingVisual = new DrawingVisual();
            // The canvas is painted through a VisualBrush into a rectangle at the origin; the
            // brush's default Fill stretch scales the canvas's rendered bounds into width by
            // height.
            using (var dc = drawingVisual.RenderOpen())
            {
                var vbrush = new VisualBrush(_addCanvas);
                dc.DrawRectangle(vbrush, null, new Rect(default(Point), new Size(width, height)));
            }

            // At 96 DPI, one layout unit is one pixel. Convert.ToInt32 rounds half to even, so
            // 950.5 becomes 950.
            var rtb = new RenderTargetBitmap(Convert.ToInt32(width), Convert.ToInt32(height), 96, 96, PixelFormats.Default);
            rtb.Render(drawingVisual);
            return XImage.GetJpegByteArrayFromWritableBitmap(new WriteableBitmap(rtb));
        }

        #region Static Methods
        /// <summary>
        /// Gets the proper element to represents an annotation
        /// </summary>
        [NotNull]
        public static FrameworkElement GetElementFromAnnotation([NotNull] Annotation annotation, bool getTextBlockInsteadOfTextBox = false)
        {
            // The element stays null for draw types without a visual (NoSelection, Insert, Undo
            // and any unlisted value such as Delete); an empty Line is returned instead, so
            // callers never receive null.
            FrameworkElement element = null;
            var sp = annotation.StartPoint;
            var ep = annotation.EndPoint;
            switch (annotation.DrawType)
            {
                case AnnotationDrawType.NoSelection:
                    break;
                case AnnotationDrawType.Line:
                    element = new Line
                    {
                        X1 = sp.X,
                        Y1 = sp.Y,
                        X2 = ep.X,
                        Y2 = ep.Y,
                    };
                    break;
                case AnnotationDrawType.Arrow:
                    // The tip sits at EndPoint, so the arrow points in the direction the user
                    // dragged.
                    element = new Arrow()
                    {
                        ArrowTipPoint = ep,
                        ArrowTailPoint = sp
                    };
                    break;
                case AnnotationDrawType.Rectangle:
                    element = new Rectangle();
                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Ellipse:
                    element = new Ellipse();
                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Text:
                    // Border plus TextBlock gives a read-only display with a fill background; the
                    // TextBox form is editable and accepts new lines. The FontSize of 18 is
                    // replaced by the font-size binding below.
                    if (getTextBlockInsteadOfTextBox)
                    {
                        var border = new Border();
                        var textBox = new TextBlock();

                        border.HorizontalAlignment = HorizontalAlignment.Left;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        textBox.HorizontalAlignment = HorizontalAlignment.Left;
                        textBox.VerticalAlignment = VerticalAlignment.Top;
                        textBox.TextAlignment = TextAlignment.Left;
                        textBox.FontSize = 18;
                        textBox.TextWrapping = TextWrapping.Wrap;
                        border.Child = textBox;
                        element = border;
                    }
                    else
                    {
                        element = new TextBox()
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            HorizontalContentAlignment = HorizontalAlignment.Left,
                            VerticalAlignment = VerticalAlignment.Top,
                            VerticalContentAlignment = VerticalAlignment.Top,
                            TextAlignment = TextAlignment.Left,
                            FontSize = 18,
                            TextWrapping = TextWrapping.Wrap,
                            AcceptsReturn = true
                        };
                    }
                    HandleTranslateTransform(element, annotation);
                    break;
                case AnnotationDrawType.Insert:
                    break;
                case AnnotationDrawType.Undo:
                    break;
            }
            // No bindings are set on the empty fallback Line.
            if (element == null) return new Line();

            // Styling comes from bindings on the annotation, so later colour, opacity, thickness
            // or font changes show up without rebuilding the element; Opacity applies to every
            // element type.
            var converter = new ColorToBrushConverter();
            Binding binding;
            {
                binding = new Binding("Opacity") {Source = annotation};
                element.SetBinding(UIElement.OpacityProperty, binding);

                var shape = element as Shape;
                if (shape != null)
                {
                    // The Fill and Stroke colours are converted to brushes for shapes;
                    // StrokeThickness binds directly.
                    binding = converter.CreateOneWayBinding("Fill");
                    binding.Source = annotation;
                    shape.SetBinding(Shape.FillProperty, binding);

                    binding = converter.CreateOneWayBinding("Stroke");
                    binding.Source = annotation;
                    shape.SetBinding(Shape.StrokeProperty, binding);

                    binding = new Binding("StrokeThickness") {Source = annotation};
                    shape.SetBinding(Shape.StrokeThicknessProperty, binding);
                }
                else
                {
                    var textBox = element as TextBox;
                    if (textBox != null)
                    {
                        // A two-way Text binding writes edits back to the annotation; WPF updates
                        // a TextBox Text source on lost focus by default.
                        binding = new Binding("Text") {Mode = BindingMode.TwoWay};
                        binding.Source = annotation;
                        binding.Mode = BindingMode.TwoWay;
                        textBox.SetBinding(TextBox.TextProperty, binding);

                        // For text boxes, Fill becomes the background and Stroke becomes the text
                        // colour.
                        binding = converter.CreateOneWayBinding("Fill");
                        binding.Source = annotation;
                        textBox.SetBinding(Control.BackgroundProperty, binding);

                        binding = converter.CreateOneWayBinding("Stroke");
                        binding.Source = annotation;
                        textBox.SetBinding(Control.ForegroundProperty, binding);

                        binding = new Binding("FontSize") {Source = annotation};
                        textBox.SetBinding(Control.FontSizeProperty, binding);

                        binding = new Binding("FontName") {Source = annotation};
                        textBox.SetBinding(Control.FontFamilyProperty, binding);
                    }

                    // The read-only text form: Fill colours the Border background and Stroke
                    // colours the TextBlock text.
                    var mixedControl = element as Border; // text
                    var textBlock = mixedControl != null ? mixedControl.Child as TextBlock : null;

                    if (mixedControl != null && textBlock != null)
                    {
                        binding = new Binding("Text") {Mode = BindingMode.TwoWay};
                        binding.Source = annotation;
                        binding.Mode = BindingMode.TwoWay;
                        textBlock.SetBinding(TextBlock.TextProperty, binding);

                        binding = converter.CreateOneWayBinding("Fill");
                        binding.Source = annotation;
                        mixedControl.SetBinding(Border.BackgroundProperty, binding);

                        binding = converter.CreateOneWayBinding("Stroke");
                        binding.Source = annotation;
                        textBlock.SetBinding(TextBlock.ForegroundProperty, binding);

                        binding = new Binding("FontSize") {Source = annotation};
                        textBlock.SetBinding(TextBlock.FontSizeProperty, binding);

                        binding = new Binding("FontName") {Source = annotation};
                        textBlock.SetBinding(TextBlock.FontFamilyProperty, binding);
                    }
                }
            }
            return element;
        }

        // since these element types (rect, ellipse) do not take a point in their constructor for width and height, we can only set width/height
        // setting negative width or height does not work, so we use RenderTransform and the TranslateTransform instead        
        internal static void HandleTranslateTransform(FrameworkElement element, Annotation annotation)
        {
            // Example: start (100,80) and end (40,20) give a 60x60 element moved to (40,20), the
            // upper-left corner, whichever direction the user dragged.
            var sp = annotation.StartPoint;
            var ep = annotation.EndPoint;
            double width = Math.Abs(sp.X - ep.X);
            double height = Math.Abs(sp.Y - ep.Y);
            var x = sp.X;
            var y = sp.Y;
            if (sp.X > ep.X)
            {
                x -= width;
            }
            if (sp.Y > ep.Y)
            {
                y -= height;
            }
            element.Width = width;
            element.Height = height;
            element.RenderTransform = new TranslateTransform()
            {
                X = x,
                Y = y,
            };
        }

        /// <summary>
        /// Loaded on first use from the assembly's resource cursor and cached for all instances; it
        /// falls back to the Hand cursor when GetResourceStream returns null.
        /// </summary>
        private static System.Windows.Input.Cursor DeleteCursor
        {
            get
            {
                if (_deleteCursor == null)
                {
                    StreamResourceInfo sri = System.Windows.Application.GetResourceStream(new Uri("/Ixrerio.UI.Global;component/Resources/delete.cur", UriKind.Relative));
                    if (sri == null)
                    {
                        _deleteCursor = System.Windows.Input.Cursors.Hand;
                    }
                    else
                    {
                        _deleteCursor = new System.Windows.Input.Cursor(sri.Stream);
                    }
                }
                return _deleteCursor;
            }
        }
        #endregion
    }
}
