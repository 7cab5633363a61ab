/*
 * Shows an image with an overlay inside a scroll viewer and hands all zoom, pan, click and render
 * logic to a ZoomImageBoxPresenter. The host sets dependency properties, which are checked and
 * copied into the presenter. The presenter's image, size and offset values are bound back onto the
 * inner images and the scroll viewer. Scroll offsets travel in a loop: a presenter offset reaches
 * the HorizontalOffset/VerticalOffset properties through two-way bindings and scrolls the viewer,
 * and user scrolling comes back to the presenter through the attached listener properties. Mouse
 * and key handlers reset the presenter's ImageClientRect to the current viewport size before each
 * presenter call.
 */
namespace Core.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Core.MP.Presenter.UI;
    using Core.Sys;

    using Point = System.Windows.Point;

    public partial class ZoomImageBoxView : ControlBase, IViewControl <
      ZoomImageBoxPresenter,
      Core.MP.Model.UI.ZoomImageBoxModel>
    {
        /// <summary>
        /// Set once by Initialize from the constructor; the input handlers check it for null, but
        /// OnRendering, OnZoomChanged and the forwarded events use it directly.
        /// </summary>
        private ZoomImageBoxPresenter _presenter;

        /// <summary>
        /// The main image; OnImageChanged rejects zero-sized bitmaps and resets zoom and position
        /// when a new image is accepted.
        /// </summary>
        public static readonly DependencyProperty ZoomImageProperty = DependencyProperty.Register(
          "ZoomImage",
          typeof(System.Windows.Media.Imaging.BitmapImage),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(null, OnImageChanged));

        /// <summary>
        /// Registered with BitmapSource as its value type; OnOverlayImageChanged applies the same
        /// size check before passing the value on.
        /// </summary>
        public static readonly DependencyProperty OverlayImageProperty = DependencyProperty.Register(
          "OverlayImage",
          typeof(System.Windows.Media.Imaging.BitmapSource),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(null, OnOverlayImageChanged));

        public static readonly DependencyProperty AllowPanProperty = DependencyProperty.Register(
          "AllowPan",
          typeof(Boolean),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(false, OnAllowPanChanged));

        public static readonly DependencyProperty ZoomImageToFillProperty = DependencyProperty.Register(
          "ZoomImageToFill",
          typeof(Boolean),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(false, OnZoomImageToFillChanged));

        /// <summary>
        /// Defaults to 1.0 (unscaled); OnZoomChanged keeps values within 0.1 to 100 before the
        /// presenter sees them.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
          "Zoom",
          typeof(double),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(1.0, OnZoomChanged));

        /// <summary>
        /// Has no change callback; its value is read each time the mouse wheel handler runs.
        /// </summary>
        public static readonly DependencyProperty AllowZoomProperty = DependencyProperty.Register(
          "AllowZoom",
          typeof(Boolean),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(true));

        /// <summary>
        /// Bound two-way to the presenter in InitBindings; its callback scrolls the inner scroll
        /// viewer to the new value.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(
         "HorizontalOffset",
         typeof(double),
         typeof(ZoomImageBoxView),
         new PropertyMetadata(0.0, OnInternalHorizontalOffsetChanged));

        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(
          "VerticalOffset",
          typeof(double),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(0.0, OnInternalVerticalOffsetChanged));

        /// <summary>
        /// Attached to the inner scroll viewer and bound to that viewer's own HorizontalOffset.
        /// ScrollViewer.HorizontalOffset is read-only, so this property is how a change callback
        /// learns that the user has scrolled.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetListenerProperty = DependencyProperty.RegisterAttached(
          "HorizontalOffsetListener",
          typeof(double),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(OnExternalHorizontalOffsetChanged));

        public static readonly DependencyProperty VerticalOffsetListenerProperty = DependencyProperty.RegisterAttached(
          "VerticalOffsetListener",
          typeof(double),
          typeof(ZoomImageBoxView),
          new PropertyMetadata(OnExternalVerticalOffsetChanged));

        public ZoomImageBoxView()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because Initialize reads the viewport size of
            // _scrollViewer and binds the named elements.
            Initialize(new ZoomImageBoxPresenter());
            // Subscribes to the global per-frame rendering event while the control is loaded, so
            // the presenter's render hook runs once for every frame WPF draws. Unloading removes
            // the subscription, so the static event no longer keeps a reference to this control.
            Loaded += delegate
            {
                // Removing the handler before adding it means that if Loaded is raised again (for
                // example when the control goes back into the tree), OnRendering is still
                // subscribed only once.
                System.Windows.Media.CompositionTarget.Rendering -= OnRendering;
                System.Windows.Media.CompositionTarget.Rendering += OnRendering;
            };
            Unloaded += delegate { System.Windows.Media.CompositionTarget.Rendering -= OnRendering; };
        }

        // Left mouse button pressed on the image
        public event MouseButtonEventHandler ZoomImageBox_LeftMouseButtonDown;

        // Mouse wheel has fired
        public event MouseEventHandler ZoomImageBox_MouseWheelFired;

        // The image has been clicked
        public event ZoomImageBoxPresenter.ImageClickedEventHandler ZoomImageBox_ImageClicked
        {
            // The handler list lives on the presenter, so a subscription through the view is the
            // same as subscribing to the presenter directly.
            add
            {
                _presenter.ZoomImageBox_ImageClicked += value;
            }

            remove
            {
                _presenter.ZoomImageBox_ImageClicked -= value;
            }
        }

        public event ZoomImageBoxPresenter.ZoomImageBoxRenderEventHandler ZoomImageBox_OnRender
        {
            add
            {
                // The presenter raises this from ZoomImageBox_Render, which OnRendering calls once
                // per frame while the control is loaded.
                _presenter.ZoomImageBox_OnRender += value;
            }

            remove
            {
                _presenter.ZoomImageBox_OnRender -= value;
            }
        }

        public void Initialize(ZoomImageBoxPresenter presenter)
        {
            _presenter = presenter;

            // Gives the presenter a first viewport rectangle; every input handler replaces it with
            // the viewport size current at that moment.
            _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);

            InitBindings();
        }

        /// <summary>
        /// One-time binding between the view and presenter
        /// displayable attributes.
        /// </summary>
        public void InitBindings()
        {
            // Bind the zoom image
            Binding binding = new Binding("ZoomImage");
            // The presenter is the binding source, so the background image shows whatever bitmap
            // the presenter holds. This includes the value OnImageChanged copied in.
            binding.Source = _presenter;
            binding.Mode = BindingMode.OneWay;
            _imageBg.SetBinding(Image.SourceProperty, binding);

            // Bind the zoom image overlay
            binding = new Binding("OverlayImage");
            binding.Source = _presenter;
            binding.Mode = BindingMode.OneWay;
            _overlayImage.SetBinding(Image.SourceProperty, binding);

            // Bind the zoom image height
            binding = new Binding("ZoomImageHeight");
            binding.Source = _presenter;
            binding.Mode = BindingMode.OneWay;
            _imageBg.SetBinding(FrameworkElement.HeightProperty, binding);
            // The same height binding drives both images, so the overlay always has the
            // background's size and stays aligned with it.
            _overlayImage.SetBinding(FrameworkElement.HeightProperty, binding);

            // Bind the zoom image width
            binding = new Binding("ZoomImageWidth");
            binding.Source = _presenter;
            binding.Mode = BindingMode.OneWay;
            _imageBg.SetBinding(FrameworkElement.WidthProperty, binding);
            _overlayImage.SetBinding(FrameworkElement.WidthProperty, binding);

            // Bind the horizontal offset
            // (we have to bind the presenter, because by the time
            // the renderer is being called, it is already too late
            // for the ScrollViewer to read the updated value from
            // the binding ... )
            binding = new Binding("HorizontalOffset");
            binding.Source = _presenter;
            binding.Mode = BindingMode.TwoWay;
            // Two-way, so a presenter offset change updates this control's property, and its
            // callback then scrolls the viewer.
            SetBinding(ZoomImageBoxView.HorizontalOffsetProperty, binding);

            // Bind the vertical offset
            binding = new Binding("VerticalOffset");
            binding.Source = _presenter;
            binding.Mode = BindingMode.TwoWay;
            SetBinding(ZoomImageBoxView.VerticalOffsetProperty, binding);

            // Bind the internal ScrollViewer to the control
            binding = new Binding("HorizontalOffset");
            binding.Source = _scrollViewer;
            // The source is the scroll viewer's own offset and the target is the attached listener
            // set on that same viewer, so OnExternalHorizontalOffsetChanged receives the scroll
            // viewer as its sender.
            _scrollViewer.SetBinding(ZoomImageBoxView.HorizontalOffsetListenerProperty, binding);
            binding = new Binding("VerticalOffset");
            binding.Source = _scrollViewer;
            _scrollViewer.SetBinding(ZoomImageBoxView.VerticalOffsetListenerProperty, binding);
        }

        /// <summary>
        /// The main image to display
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage ZoomImage
        {
            // The cast fails if a BitmapSource that is not a BitmapImage was stored through the
            // dependency property.
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(ZoomImageProperty); }
            set { SetValue(ZoomImageProperty, value); }
        }

        /// <summary>
        /// The overlay image
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage OverlayImage
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(OverlayImageProperty); }
            set { SetValue(OverlayImageProperty, value); }
        }

        public Boolean AllowPan
        {
            get { return (Boolean)GetValue(AllowPanProperty); }
            set { SetValue(AllowPanProperty, value); }
        }

        public Boolean ZoomImageToFill
        {
            get { return (Boolean)GetValue(ZoomImageToFillProperty); }
            set { SetValue(ZoomImageToFillProperty, value); }
        }

        /// <summary>
        /// Accepts null because both images are optional, and rejects a bitmap with zero width or
        /// height. For example, a 0x480 source returns false and a 640x480 source returns true. The
        /// value is cast to BitmapSource, so the check serves both the main and the overlay
        /// property.
        /// </summary>
        public static bool IsValidImage(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Optional value
            if (e.NewValue == null)
            {
                return (true);
            }

            if ((((System.Windows.Media.Imaging.BitmapSource)e.NewValue).PixelWidth == 0) ||
                (((System.Windows.Media.Imaging.BitmapSource)e.NewValue).PixelHeight == 0))
            {
                return (false);
            }

            return (true);
        }



        //
        // *PropertyChanged callbacks
        //

        public static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = (ZoomImageBoxView)d;

            if (control == null)
            {
                return;
            }
            if (!IsValidImage(d, e))
            {
                // SetCurrentValue puts the old value back without removing a binding, and
                // UpdateBinding then pushes it to the binding source. The callback fires again
                // with the old value, which was accepted before (or is null), so it passes the
                // check.
                control.SetCurrentValue(e.Property, e.OldValue);
                UpdateBinding(control.GetBindingExpression(ZoomImageProperty));
                return;
            }

            ZoomImageBoxPresenter presenter = control._presenter;
            // A null image is passed on too, but zoom and position are reset only when there is a
            // real image.
            presenter.ZoomImage = (System.Windows.Media.Imaging.BitmapImage)e.NewValue;

            if (presenter.ZoomImage != null)
            {
                // Every new image starts unscaled at the top-left corner, and is then fitted to
                // the window if fill mode is on.
                presenter.Zoom = 1.0;
                presenter.CurrPos = new Point(0, 0);

                if (presenter.ZoomImageToFill)
                {
                    presenter.ZoomImageToFillWindow(false);
                }
            }
        }

        public static void OnOverlayImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = (ZoomImageBoxView)d;

            if (control == null)
            {
                return;
            }
            if (!IsValidImage(d, e))
            {
                control.SetCurrentValue(e.Property, e.OldValue);
                UpdateBinding(control.GetBindingExpression(OverlayImageProperty));
                return;
            }

            ZoomImageBoxPresenter presenter = control._presenter;
            // The overlay does not reset zoom or position, so it can change while the user is
            // panning or zoomed in.
            presenter.OverlayImage = (System.Windows.Media.Imaging.BitmapSource)e.NewValue;
        }

        public static void OnAllowPanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = (ZoomImageBoxView)d;
            if (control != null)
            {
                ZoomImageBoxPresenter presenter = control._presenter;
                // Only forwards the flag once a presenter exists; a change made before that point
                // does not reach the presenter.
                if (presenter != null)
                {
                    presenter.AllowPan = (Boolean)e.NewValue;
                }
            }
        }

        public static void OnZoomImageToFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = (ZoomImageBoxView)d;
            if (control != null)
            {
                ZoomImageBoxPresenter presenter = control._presenter;
                if (presenter != null)
                {
                    presenter.ZoomImageToFill = (Boolean)e.NewValue;
                }
            }
        }

        public static void OnZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = (ZoomImageBoxView)d;

            ZoomImageBoxPresenter presenter = control._presenter;
            // Out-of-range values are clamped by setting the property again. For example, 0.05
            // becomes 0.1, which re-enters this callback and sets presenter.Zoom to 0.1.
            // UpdateBinding then pushes the clamped value to any bound source.
            if (((double)e.NewValue) < 0.1)
            {
                control.SetValue(e.Property, 0.1);
                UpdateBinding(control.GetBindingExpression(ZoomProperty));
                return;
            }

            if (((double)e.NewValue) > 100)
            {
                control.SetValue(e.Property, 100.0);
                UpdateBinding(control.GetBindingExpression(ZoomProperty));
                return;
            }

            // Update the zoom factor
            presenter.Zoom = (double)e.NewValue;
        }

        /// <summary>
        /// Zoom factor.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The zoom factor. Less than 1 to reduce. More than 1 to magnify.")]
        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        public Boolean AllowZoom
        {
            get { return (Boolean)GetValue(AllowZoomProperty); }
            set { SetValue(AllowZoomProperty, value); }
        }

        /// <summary>
        /// The current horizontal scroll offset.
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// Called whenever a horizontal offset change is triggered
        /// internally, i.e. by scrolling or zooming.
        /// This will cause the ScrollViewer's offset to be changed.
        /// </summary>
        public static void OnInternalHorizontalOffsetChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = d as ZoomImageBoxView;
            if (control == null)
            {
                return;
            }
            // Part of the offset loop: presenter offset, then the two-way binding, then this
            // property, then the scroll viewer. The viewer reports the new offset back through the
            // listener property.
            control._scrollViewer.ScrollToHorizontalOffset((double)e.NewValue);
        }

        public static void OnExternalHorizontalOffsetChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            ScrollViewer scrollViewer = d as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            // The static callback receives only the scroll viewer, so it finds the control by
            // walking up two parents, expecting a Grid inside this view. If the XAML nesting
            // changes, it returns quietly and user scrolling no longer reaches the presenter.
            Grid grid = scrollViewer.Parent as Grid;
            if (grid == null)
            {
                return;
            }
            ZoomImageBoxView control = grid.Parent as ZoomImageBoxView;
            if (control == null)
            {
                return;
            }
            // A write here flows back through the two-way binding into HorizontalOffset and then
            // into ScrollToHorizontalOffset, which is why it is guarded by a comparison with the
            // presenter's current value.
            if (!((double)e.NewValue).EQ(control._presenter.HorizontalOffset))
            {
                control._presenter.HorizontalOffset = (double)e.NewValue;
            }
        }

        /// <summary>
        /// The current vertical scroll offset.
        /// </summary>
        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Called whenever a vertical offset change is triggered
        /// internally, i.e. by scrolling or zooming.
        /// This will cause the ScrollViewer's offset to be changed.
        /// </summary>
        public static void OnInternalVerticalOffsetChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            ZoomImageBoxView control = d as ZoomImageBoxView;
            if (control == null)
            {
                return;
            }
            // Mirrors the horizontal case: a presenter vertical offset reaches the scroll viewer
            // through the two-way binding.
            control._scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }

        public static void OnExternalVerticalOffsetChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            ScrollViewer scrollViewer = d as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            // Same parent walk as the horizontal listener; the scroll viewer must sit directly in
            // a Grid that is the control's direct content.
            Grid grid = scrollViewer.Parent as Grid;
            if (grid == null)
            {
                return;
            }
            ZoomImageBoxView control = grid.Parent as ZoomImageBoxView;
            if (control == null)
            {
                return;
            }
            // Guarded like the horizontal case, because writing the presenter offset travels back
            // through the VerticalOffset binding.
            if (!((double)e.NewValue).EQ(control._presenter.VerticalOffset))
            {
                control._presenter.VerticalOffset = (double)e.NewValue;
            }
        }

        /// <summary>
        /// The zoom target height.
        /// </summary>
        public double ZoomImageHeight
        {
            // A plain getter with no change notification; the inner images bind to the presenter's
            // property instead of this one.
            get { return _presenter.ZoomImageHeight; }
        }

        /// <summary>
        /// The zoom target width.
        /// </summary>
        public double ZoomImageWidth
        {
            get { return _presenter.ZoomImageWidth; }
        }

        /// <summary>
        /// Returns the client rectangle of the image.
        /// </summary>
        public Rect ImageClientRect
        {
            // Holds the viewport rectangle last stored by the constructor or an input handler, not
            // a size measured when it is read.
            get { return _presenter.ImageClientRect; }
        }

        /// <summary>
        /// Property to get/set the original client rect of the
        /// image. This has the dimensions of the initial image.
        /// </summary>
        public Rect OrigClientRect
        {
            get { return _presenter.OrigClientRect; }
            // Read and written straight through to the presenter; the view keeps no copy of its
            // own.
            set { _presenter.OrigClientRect = value; }
        }

        /// <summary>
        /// Translates a point in the client coordinate space (pixels) into
        /// the image coordinate space. This is useful to map i.e. a mouse
        /// click back into the unzoomed original image.
        /// </summary>
        /// <param name="pt">The point to translate</param>
        /// <param name="toImagePt">Translate to image point or image vector</param>
        /// <returns>The translated point</returns>
        public Point TransformPoint(Point pt, bool toImagePt)
        {
            // The mapping is done by the presenter, so the result depends on the zoom and offsets
            // it holds at the time of the call.
            return _presenter.TransformPoint(pt, toImagePt);
        }

        /// <summary>
        /// Converts a point into either its corresponding image point or image vector.
        /// </summary>
        /// <param name="pt">The point to convert</param>
        /// <param name="toVec">Convert to image vector or image point</param>
        public Point TranslatePointToImageVec(Point pt, bool toVec)
        {
            return _presenter.TranslatePointToImageVec(pt, toVec);
        }

        public void RepositionImage(Rect clientRect)
        {
            // Hands the rectangle to the presenter unchanged; the view does not refresh
            // ImageClientRect first, unlike the input handlers.
            _presenter.RepositionImage(clientRect);
        }


        //
        // View event handlers
        //

        private static void UpdateBinding(System.Windows.Data.BindingExpression binding)
        {
            // GetBindingExpression returns null when the property is set locally instead of bound,
            // so there is then nothing to push.
            if (binding != null)
            {
                binding.UpdateSource();
            }
        }

        private void ZoomImageBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // AllowZoom only blocks the presenter's zoom; the MouseWheelFired event is still
            // raised and the event is still marked handled.
            if ((_presenter != null) && AllowZoom)
            {
                _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                // The position is taken relative to LayoutRoot, so the presenter gets client
                // coordinates it can map with the ImageClientRect set just before.
                _presenter.ZoomImageBox_MouseWheel(e.Delta, e.GetPosition(LayoutRoot));
            }

            if (ZoomImageBox_MouseWheelFired != null)
            {
                this.ZoomImageBox_MouseWheelFired(sender, e);
            }

            // Marking the routed event handled stops later handlers on its route from acting on
            // this wheel input.
            e.Handled = true;
        }

        private void ZoomImageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                // Runs on every move, even with no button pressed; the presenter decides whether a
                // pan is in progress.
                _presenter.ZoomImageBox_MouseMove(e.GetPosition(LayoutRoot));
            }
        }

        private void ZoomImageBox_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void ZoomImageBox_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_presenter != null)
            {
                // Leaving the control counts as releasing the left button, so a drag ends when the
                // pointer leaves instead of continuing on return.
                _presenter.ZoomImageBox_MouseLButtonUp(e.GetPosition(LayoutRoot));
            }
        }

        public void ZoomImageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (_presenter != null)
            {
                // Key handling also gets a fresh viewport size before the presenter acts on the
                // key.
                _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                _presenter.ZoomImageBox_KeyDown(e.Key);
            }
        }

        private void ZoomBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_presenter != null)
            {
                // The scroll viewer is sized to the new control size before the presenter is told,
                // so the viewport matches when the presenter recalculates.
                _scrollViewer.Width = e.NewSize.Width;
                _scrollViewer.Height = e.NewSize.Height;

                _presenter.SizeChanged(sender, e, e.NewSize.Width, e.NewSize.Height);
            }
        }

        private void ZoomImageBox_MouseLButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                _presenter.ZoomImageBox_MouseLButtonUp(e.GetPosition(LayoutRoot));
            }
        }

        private void ZoomImageBox_MouseLButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.ImageClientRect = new Rect(0, 0, _scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                _presenter.ZoomImageBox_MouseLButtonDown(e.GetPosition(LayoutRoot));

                // Copying the delegate to a local first means a subscriber removed between the
                // null check and the call cannot cause a null call. The event is raised only when
                // a presenter exists.
                MouseButtonEventHandler handler = ZoomImageBox_LeftMouseButtonDown;

                if (handler != null)
                {
                    handler(sender, e);
                }
            }
        }

        public ZoomImageBoxPresenter ZoomImageBoxPresenter
        {
            get { return _presenter; }
        }

        private void OnRendering(object sender, EventArgs e)
        {
            // Runs once for each frame WPF renders while the control is loaded, and passes this
            // view as the sender to the presenter's render event.
            _presenter.ZoomImageBox_Render(this, e);
        }
    }
}
