/*
 * Shows a signature on an ink canvas over a background image and keeps it in sync with a two-way
 * bound list of JPEG bytes. When the bound bytes change, a non-empty list is decoded and used as
 * the canvas background, while null or empty restores the blank image loaded from an embedded
 * resource and erases the strokes. When the mouse leaves the canvas, the canvas with its
 * background and strokes is rendered to a JPEG and written back into ByteArray, which runs the
 * same change handler. Mouse input on the canvas raises DataChanged and runs the CanvasChanged
 * command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.Proj
{
    public partial class SignatureCaptureBoxView
    {
        private static readonly Type _thisType = typeof(SignatureCaptureBoxView);

        /// <summary>
        /// Binds two-way by default, so the bytes produced on mouse leave flow back to the bound
        /// source.
        /// </summary>
        public static readonly DependencyProperty ByteArrayProperty = DependencyProperty.Register(
            "ByteArray",
            typeof(List<byte>),
            _thisType,
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnByteArrayChanged));

        private static readonly DependencyProperty CanvasChangedProperty = DependencyProperty.Register(
            "CanvasChanged", typeof(ICommand), _thisType,
            new UIPropertyMetadata(null));

        /// <summary>
        /// Each instance loads its own blank image in the constructor, and CleanUpControl disposes
        /// and nulls only that instance's image.
        /// </summary>
        private BitmapImage _blankBitmapImage;

        public SignatureCaptureBoxView()
        {
            InitializeComponent();
            _blankBitmapImage = new BitmapImage();
            var myAssembly = Assembly.GetExecutingAssembly();
            _blankBitmapImage.BeginInit();
            // The resource name must match the embedded file exactly, or the stream is null.
            _blankBitmapImage.StreamSource = myAssembly.GetManifestResourceStream("Ixrerio.UI.Proj.Images._whiteBackground.Image.jpg");
            _blankBitmapImage.EndInit();
            // Applied here rather than in the change handler because ByteArray starts as null and
            // no change callback runs for the default value.
            SignatureCaptureCanvas.Background = new ImageBrush(_blankBitmapImage);
        }

        public override void CleanUpControl()
        {
            if (_blankBitmapImage != null)
            {
                // Disposing the resource stream ends this instance's blank image; a later empty
                // ByteArray would then build a brush from a null image.
                _blankBitmapImage.StreamSource?.Dispose();
                _blankBitmapImage = null;
            }
            base.CleanUpControl();
        }

        public List<byte> ByteArray
        {
            get => (List<byte>)GetValue(ByteArrayProperty);
            set => SetValue(ByteArrayProperty, value);
        }

        public ICommand CanvasChanged
        {
            get => (ICommand)GetValue(CanvasChangedProperty);
            set => SetValue(CanvasChangedProperty, value);
        }

        /// <summary>
        /// Static callback for every ByteArray change, including the write-back from
        /// OnCanvasMouseLeave, so a flattened snapshot becomes the new background.
        /// </summary>
        private static void OnByteArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as SignatureCaptureBoxView) is { } view)
            {
                var imageSource = new BitmapImage();
                var byteList = (List<byte>)e.NewValue;
                // Strokes are not cleared in this branch, so after a snapshot the live strokes
                // stay drawn over an image that already contains them.
                if (byteList is { Count: > 0 })
                {
                    imageSource.BeginInit();
                    // The bytes are copied into a new array; BitmapImage decodes them at EndInit.
                    imageSource.StreamSource = new MemoryStream(byteList.ToArray());
                    imageSource.EndInit();
                    view.SignatureCaptureCanvas.Background = new ImageBrush(imageSource);
                }
                else
                {
                    view.SignatureCaptureCanvas.Background = new ImageBrush(view._blankBitmapImage);
                    view.SignatureCaptureCanvas.Strokes.Clear();
                }
            }
        }

        public event Action DataChanged;

        /// <summary>
        /// Returns the canvas as JPEG bytes, sized by its declared Width and Height, not by its
        /// on-screen size.
        /// </summary>
        private byte[] GetByteArrayFromInkCanvas()
        {
            var canvasSize = new Size(SignatureCaptureCanvas.Width, SignatureCaptureCanvas.Height);
            // The canvas is laid out at the origin at its own size so RenderTargetBitmap captures
            // it without offset or scaling from its parent.
            MeasureAndArrange(SignatureCaptureCanvas, canvasSize);
            // At 96 DPI one pixel equals one device-independent unit, so a 400 by 150 canvas gives
            // a 400 by 150 pixel image.
            var renderTargetBitmap = new RenderTargetBitmap((int)canvasSize.Width, (int)canvasSize.Height, 96d, 96d, PixelFormats.Default);
            renderTargetBitmap.Render(SignatureCaptureCanvas);
            var jpegEncoder = new JpegBitmapEncoder();
            jpegEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));

            if ((SignatureCaptureCanvas.Parent as FrameworkElement) is { } frameworkElement)
            {
                // Lays the parent out again at its current actual size, undoing the forced arrange
                // of the canvas for the on-screen view.
                MeasureAndArrange(frameworkElement, new Size(frameworkElement.ActualWidth, frameworkElement.ActualHeight));
            }

            using var memoryStream = new MemoryStream();
            jpegEncoder.Save(memoryStream);
            return memoryStream.ToArray();
        }

        private void MeasureAndArrange(FrameworkElement frameworkElement, Size size)
        {
            // The layout transform is removed during Measure and Arrange so the given size is used
            // as is, then put back.
            var renderTransform = frameworkElement.LayoutTransform;
            frameworkElement.LayoutTransform = null;
            frameworkElement.Measure(size);
            frameworkElement.Arrange(new Rect(size));
            frameworkElement.LayoutTransform = renderTransform;
        }

        public void ClearStrokes()
        {
            if (SignatureCaptureCanvas.Strokes != null)
            {
                SignatureCaptureCanvas.Strokes.Clear();
            }
        }

        private void OnDataChanged(object sender, MouseEventArgs e)
        {
            // DataChanged is run through SysAction.RunAction; the command gets this view as its
            // parameter and is executed without a CanExecute check.
            SysAction.RunAction(DataChanged);
            CanvasChanged?.Execute(this);
        }

        private void OnCanvasMouseLeave(object sender, MouseEventArgs e)
        {
            var result = GetByteArrayFromInkCanvas();
            ByteArray = result?.ToList();
        }
    }
}
