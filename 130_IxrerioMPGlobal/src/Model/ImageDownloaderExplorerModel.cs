using Ixrerio.Busi;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// Model class used with the property changed subscription mechanism of the core architecture.
    /// </summary>
    public class ImageDownloaderExplorerModel : IModel
    {
        /// <summary>
        /// PinPoint is in grid or screen coordinates and is separate from Latitude and Longitude.
        /// Nothing here keeps the two in step.
        /// </summary>
        public Point PinPoint { get; set; } // Used for placing the front-end "pin" in the correct position on the map/image grid
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        private BitmapSource _zoomImageOverlay;
        [CanBeNull]
        public BitmapSource ZoomImageOverlay
        {
            get { return _zoomImageOverlay; }
            set { _zoomImageOverlay = value; }
        }

        private AerialImagePreviewData _previewData;
        [CanBeNull]
        public AerialImagePreviewData PreviewData
        {
            get { return _previewData; }
            set { _previewData = value; }
        }

        /// <summary>
        /// Only the preview data is replaced. The pin, the coordinates and the overlay keep their
        /// earlier values, and null is allowed.
        /// </summary>
        public void Initialize([CanBeNull] AerialImagePreviewData imageData)
        {
            _previewData = imageData;
        }
    }
}
