/*
 * Holds the state of an aerial image preview: a pin point, latitude and longitude, an optional
 * zoom overlay bitmap and the preview data that Initialize sets.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using Core.Sys;
using Ixrerio.Busi;

namespace Ixrerio.MP.Proj.Model.UI
{
	public class ImageDownloaderExplorerModel : IModel
	{
		public Point PinPoint { get; set; }

		public BitmapSource ZoomImageOverlay
		{
			[CanBeNull] get { return _zoomImageOverlay; }
			[CanBeNull] set { _zoomImageOverlay = value; }
		}
		
		public AerialImagePreviewData PreviewData
		{
			[CanBeNull] get
			{
				return _previewData;
			}
			[CanBeNull] set
			{
				_previewData = value;
			}
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }

		// ReSharper disable once InconsistentNaming
		private BitmapSource _zoomImageOverlay;

		// ReSharper disable once InconsistentNaming
		private AerialImagePreviewData _previewData;

		/// <summary>
		/// Replaces only PreviewData, and null is accepted; the pin point, coordinates and overlay
		/// keep their current values.
		/// </summary>
		public void Initialize([CanBeNull]AerialImagePreviewData imageData)
		{
			PreviewData = imageData;
		}
	}
}
