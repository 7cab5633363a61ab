using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Ixrerio.MP.Low.Presenter;

namespace Ixrerio.UI.Low
{
    /// <summary>
    /// Signature import dialog: the user picks an image file, may turn it a quarter at a time, and saves it; the
    /// presenter then holds the image as PNG bytes (ImageImportPresenter.SaveImage). Written from its callers
    /// (Ixrerio.UI.PrintLib's InsuredSignatureCaptureView, Ixrerio.UI.Proj's signature views), which no part held.
    /// </summary>
    public partial class ImageImportView : ImageImportViewWrapper
    {
        private BitmapSource _bitmap;

        /// <summary>Raised when the dialog has closed, saved or not; the presenter's Save tells which.</summary>
        public event Action<ImageImportPresenter> OnClose;

        public ImageImportView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(ImageImportPresenter presenter)
        {
            DataContext = presenter;
        }

        /// <summary>Asks for an image file; false when the user cancels or the file is no image.</summary>
        public bool SetDefaults()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = Core.Data.Res.RS.IMAGE_FILES + " (*.PNG, *.JPG, *.JPEG, *.BMP, *.GIF, *.TIF)|*.PNG;*.JPG;*.JPEG;*.BMP;*.GIF;*.TIF;*.TIFF"
            };
            return dlg.ShowDialog() == true && SetImage(dlg.FileName);
        }

        /// <summary>Shows the image of the file; false when it cannot be read as one.</summary>
        public bool SetImage(string file)
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(Path.GetFullPath(file));
                bitmap.EndInit();
                ShowBitmap(bitmap);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is NotSupportedException || ex is UriFormatException || ex is ArgumentException)
            {
                return false;
            }
        }

        private void ShowBitmap(BitmapSource bitmap)
        {
            _bitmap = bitmap;
            _image.Source = bitmap;
        }

        private void OpenClicked(object sender, RoutedEventArgs e)
        {
            SetDefaults();
        }

        private void RotateClockwiseClicked(object sender, RoutedEventArgs e)
        {
            Rotate(90);
        }

        private void RotateCounterclockwiseClicked(object sender, RoutedEventArgs e)
        {
            Rotate(270);
        }

        private void Rotate(double angle)
        {
            if (_bitmap != null)
                ShowBitmap(new TransformedBitmap(_bitmap, new RotateTransform(angle)));
        }

        private void SaveClicked(object sender, RoutedEventArgs e)
        {
            if (_bitmap == null)
                return;
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(_bitmap));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                _presenter.SaveImage(stream.ToArray());
            }
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            var presenter = _presenter;
            base.OnClosed(e);
            OnClose?.Invoke(presenter);
        }
    }
}
