using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using Ixrerio.UI.Global;
using System.Windows.Ink;
using Ixrerio.Data.Res;
using Core.Sys.Drawing;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.Proj {
    public partial class SignatureCaptureBoxMaterial : ControlBase {
        static readonly Type _thisType = typeof(SignatureCaptureBoxMaterial);
        private static readonly SolidColorBrush _importBackground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1A999999");
        /// <summary>
        /// Each instance loads its own image in the constructor, and CleanUpControl disposes and
        /// clears only that instance's image.
        /// </summary>
        private BitmapImage _blankBitmapImage;
        private IDataObject _lastDataObject;
        /// <summary>
        /// Remembers whether the data object last seen in DragOver was accepted, so repeated
        /// DragOver calls for the same drag are not checked again.
        /// </summary>
        private bool _lastDragValid;
        /// <summary>
        /// Set when a stroke is collected and cleared once the canvas has been turned into bytes on
        /// mouse leave.
        /// </summary>
        private bool _hasChange;

        public event Action DataChanged;

        #region Properties

        /// <summary>
        /// List&lt;byte&gt; holding JPEG bytes; null or empty means no signature and shows the
        /// blank background.
        /// </summary>
        static readonly DependencyProperty _byteArrayProperty =
            DependencyProperty.Register("ByteArray", typeof(List<byte>),
            _thisType, new FrameworkPropertyMetadata(
               null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnByteArrayChanged));

        public List<byte> ByteArray {
            get { return (List<byte>)GetValue(_byteArrayProperty); }
            set { SetValue(_byteArrayProperty, value); }
        }

        static readonly DependencyProperty _importCommandProperty =
            DependencyProperty.Register("ImportCommand", typeof(ICommand), _thisType);

        public ICommand ImportCommand {
            get { return (ICommand)GetValue(_importCommandProperty); }
            set { SetValue(_importCommandProperty, value); }
        }

        static readonly DependencyProperty _dragCompletedCommandProperty =
            DependencyProperty.Register("DragCompletedCommand", typeof(ICommand), _thisType);

        public ICommand DragCompletedCommand {
            get { return (ICommand)GetValue(_dragCompletedCommandProperty); }
            set { SetValue(_dragCompletedCommandProperty, value); }
        }

        static readonly DependencyProperty _isDrawingProperty =
            DependencyProperty.Register("IsDrawing", typeof(Boolean),
            _thisType, new FrameworkPropertyMetadata(
               true, OnIsDrawingChanged));

        public bool IsDrawing {
            get { return (bool)GetValue(_isDrawingProperty); }
            set { SetValue(_isDrawingProperty, value); }
        }

        /// <summary>
        /// Run when strokes are cleared, so the host can disable its accept step.
        /// </summary>
        public Action DisableAcceptButton;
        #endregion Properties

        #region Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public SignatureCaptureBoxMaterial() {
            this.InitializeComponent();
            _importBorder.Background = _importBackground;
            _importGrid.Background = _importBackground;
            
            //load the blank canvas image from the embedded resource
            _blankBitmapImage = new BitmapImage();
            Assembly a = Assembly.GetExecutingAssembly();
            _blankBitmapImage.BeginInit();
            // The stream stays open after EndInit because the default cache option loads on
            // demand; CleanUpControl disposes it.
            _blankBitmapImage.StreamSource = a.GetManifestResourceStream("Ixrerio.UI.Proj.Images._whiteBackground.Image.jpg");
            _blankBitmapImage.EndInit();
            _signatureCaptureCanvas.Background =  new ImageBrush(_blankBitmapImage);
            _lbHeader.Content = RS.DRAW_YOUR_SIGNATURE;
        }

        public override void CleanUpControl() {
            if (_blankBitmapImage != null) {
                _blankBitmapImage?.StreamSource?.Dispose();
                _blankBitmapImage = null;
            }
            base.CleanUpControl();
        }
        #endregion Initialization
        #region Methods
        public void ClearStrokes() {
            _signatureCaptureCanvas.Strokes?.Clear();
            // Background is set to the blank image here, so it is shown even when ByteArray was
            // already null and no change fires.
            _signatureCaptureCanvas.Background = new ImageBrush(_blankBitmapImage);
            ByteArray = null;
            SysAction.RunAction(DataChanged);
            SysAction.RunAction(DisableAcceptButton);
        }

        /// <summary>
        /// Renders at 96 DPI using the XAML size of 400 by 150, which gives a 400 by 150 pixel
        /// JPEG.
        /// </summary>
        private byte[] GetByteArrayFromInkCanvas() {
            //We use 'RenderTargetBitmap' to render an InkCanvas (or any framework element)
            //into an image.  However, before we do that, we need to adjust the Width, Height & LayoutTransform 
            //of the InkCanvas to match those of the underlying Image to achieve correct orientation and position.

            var originalTransform = _signatureCaptureCanvas.LayoutTransform;
            // Measure and Arrange run without the layout transform, so the render uses the
            // canvas's own size and orientation.
            _signatureCaptureCanvas.LayoutTransform = null;

            //Set the size and make a measure to make sure the source array is up to date
            var drawingCanvasSize = new Size(_signatureCaptureCanvas.Width, _signatureCaptureCanvas.Height);
            _signatureCaptureCanvas.Measure(drawingCanvasSize);
            _signatureCaptureCanvas.Arrange(new Rect(drawingCanvasSize));

            //Now that the size is all set up, reset the transform
            _signatureCaptureCanvas.LayoutTransform = originalTransform;

            //It's now time to draw our underlying 'signatureCaptureCanvas' Ink Canvas into an image.
            var bmp = new System.Windows.Media.Imaging.RenderTargetBitmap((int)drawingCanvasSize.Width, (int)drawingCanvasSize.Height,
                96d, 96d, System.Windows.Media.PixelFormats.Default);

            bmp.Render(_signatureCaptureCanvas);

            //We then encode the 'bmp' image of the canvas into a jpeg
            var encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bmp));
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                encoder.Save(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Returns true with the full path only when exactly one file with an allowed extension is
        /// dropped; otherwise result holds a message to show, or is empty when the data has no file
        /// list.
        /// </summary>
        private bool GetFileFromDragData(DataObject data, out String result) {
            result = string.Empty;
            if (data == null || !data.GetDataPresent(DataFormats.FileDrop))
                return false;
            var files = (data.GetData(DataFormats.FileDrop) as string[])?.Select(s => new System.IO.FileInfo(s)).ToList();
            if (files == null)
                return false;
            if (files.Count() > 1) {
                result = RS.YOU_CAN_ONLY_UPLOAD_ONE_IMAGE;
                return false;
            }
            var file = files[0];
            // The comparison is on the lowercase extension, so ".JPG" passes too.
            if (!"*.jpg,*.jpeg,*.png,*.bmp".Split(',').Contains("*" + file.Extension.ToLower())) {
                result = RS.THIS_FILE_FORMAT_IS_NOT_SUPPORTED;
                return false;
            }
            result = file.FullName;
            return true;
        }
        #endregion Methods
        #region UI Events
        private void OnImportDrag(object sender, DragEventArgs e) {
            // DragOver fires repeatedly for one drag, so the file check and snackbar run only once
            // for each new data object.
            if (Equals(_lastDataObject, e.Data)) {
                if (!_lastDragValid) { // stop from flashing the control signature image if we are sending an million dragover calls.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
                return;
            }
            _lastDataObject = e.Data;
            string result;
            if (GetFileFromDragData((DataObject)e.Data, out result)) {
                _lastDragValid = true;
            }
            else {
                _lastDragValid = false;
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                Snackbar.ShowWithNoAction(ParentWindow, result);
            }
        }

        private void OnImportDrop(object sender, DragEventArgs e) {
            string result;
            // The file is checked again on drop, since drop can come without a DragOver that
            // passed.
            if (!GetFileFromDragData((DataObject)e.Data, out result) || result.IsNullOrEmpty())
                return;
        
            // Throws if no DragCompletedCommand is bound, unlike ImportCommand, which is called
            // with a null check.
            DragCompletedCommand.Execute(result);
        }
        
        private void OnImportMouseDown(object sender, MouseButtonEventArgs e) {
            ImportCommand?.Execute(this);
        }


        private void OnCanvasMouseLeave(object sender, MouseEventArgs e) {
            //If our Canvas Panel changes, then update our dependency value with the new one
            if (_hasChange) {
                // Leaving the canvas with no strokes does not clear _hasChange and keeps the old
                // ByteArray.
                if (_signatureCaptureCanvas.Strokes.Count == 0)
                    return;
                    byte[] temp = GetByteArrayFromInkCanvas();
                // Setting ByteArray raises OnByteArrayChanged, which loads the JPEG as the
                // background and clears the strokes, so the drawn signature becomes the background
                // image.
                this.ByteArray = temp?.ToList();
                _hasChange = false;
            }
        }


        /// <summary>
        /// Clear button click handler
        /// =========================================================================
        /// PURPOSE : Handles the Clicked event of _btnClear button control
        /// PARAMETERS: sender : Reference to the Control
        ///             e      : Routed event arguments
        /// =========================================================================
        /// </summary>
        private void OnClearButtonClick(object sender, RoutedEventArgs e) {
           ClearStrokes();
        }

        private void OnDataChanged(object sender, InkCanvasStrokeCollectedEventArgs e) {
            _hasChange = true;
            _btnClear.IsEnabled = true;
            SysAction.RunAction(DataChanged);
        }
        #endregion UI Events
        #region Static Methods

        /// <summary>
        /// ByteArray Dependency Property changed handler
        /// =========================================================================
        /// PURPOSE : Handles the changed event of ByteArray Dependency property
        /// PARAMETERS: d: Dependency property object
        ///             e: Dependency property change event arguments
        /// =========================================================================
        /// </summary>
        private static void OnByteArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var control = d as SignatureCaptureBoxMaterial;
            if (control == null)
                return;

            // Convert the byte array to an image on canvas
            var newByteArray = e.NewValue as List<Byte>;
            // A loaded image clears any strokes; in drawing mode it becomes the canvas background,
            // and in import mode it fills the import area and hides the instructions.
            if (newByteArray != null && newByteArray.Count != 0) {
                var imageBrush = new ImageBrush(newByteArray.ToArray().GetBitmapImageFromByteArray());
                control._signatureCaptureCanvas.Strokes?.Clear();
                SysAction.RunAction(control.DataChanged);
                if (control.IsDrawing) {
                    control._packIcon.Visibility = control._instructions.Visibility = Visibility.Visible;
                    control._signatureCaptureCanvas.Background = imageBrush;
                    control._importGrid.Background = _importBackground;
                } else {
                    control._packIcon.Visibility = control._instructions.Visibility = Visibility.Collapsed;
                    control._importGrid.Background = imageBrush;
                }
                control._btnClear.IsEnabled = true;
            }
            else {
                control._packIcon.Visibility = control._instructions.Visibility = Visibility.Visible;
                control._importGrid.Background = _importBackground;
                control._signatureCaptureCanvas.Background = new ImageBrush(control._blankBitmapImage);
                control._btnClear.IsEnabled = false;
                // Strokes are cleared here with no null check, unlike the other branch.
                control._signatureCaptureCanvas.Strokes.Clear();
            }
        }

        /// <summary>
        /// IsDrawing Dependency Property changed handler
        /// =========================================================================
        /// PURPOSE : Handles the changed event of IsDrawing Dependency property
        /// PARAMETERS: d: Dependency property object
        ///             e: Dependency property change event arguments
        /// =========================================================================
        /// </summary>
        private static void OnIsDrawingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var control = d as SignatureCaptureBoxMaterial;
            if (control == null)
                return;

            // Switches between the drawing canvas and the import area; only one of the two borders
            // is visible at a time.
            bool val = (bool)e.NewValue;
            control._lbHeader.Content = val ? RS.DRAW_YOUR_SIGNATURE : RS.IMPORT_SIGNATURE1;
            control._drawingBorder.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
            control._importBorder.Visibility = val ? Visibility.Collapsed : Visibility.Visible; 
        }
        #endregion Static Methods

    }
}
