/*
 * Wraps JPEG handling for Telerik imaging. Import is passed to an inner Telerik
 * JpegFormatProvider, which also supplies FilesDescription. Export hands the RadBitmap's
 * underlying bitmap to the XImage helpers. Both CanImport and CanExport report true.
 */
using System.IO;

using Core.Sys;
using Core.Sys.Drawing;

using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging.FormatProviders;

namespace Core.UI {
	public class Xm8JpegFormatProvider : IImageFormatProvider {
		/// <summary>
		/// Lower-case extensions with a leading dot, returned as they are by SupportedExtensions.
		/// </summary>
		private static readonly string[] SUPPORTED_EXTENSIONS = { ".jpg", ".jpeg" };
		
		/// <summary>
		/// Created once in the constructor and used for every Import call.
		/// </summary>
		private readonly JpegFormatProvider _internalJpegFormatProvider;

		public Xm8JpegFormatProvider() {
			_internalJpegFormatProvider = new JpegFormatProvider();
			Quality = 80;
		}

		[NotNull]
		public byte[] Export([NotNull] RadBitmap image) {
			return XImage.GetJpegByteArrayFromWritableBitmap(image.Bitmap);
		}

		/// <summary>
		/// Writes into the caller's stream; the stream is not closed here.
		/// </summary>
		public void Export([NotNull] RadBitmap image, [NotNull] Stream stream) {
			XImage.GetJpegStreamFromWritableBitmap(image.Bitmap, stream);
		}

		[NotNull]
		public RadBitmap Import([NotNull] byte[] bytes) {
			return _internalJpegFormatProvider.Import(bytes);
		}

		[NotNull]
		public RadBitmap Import([NotNull] Stream stream) {
			return _internalJpegFormatProvider.Import(stream);
		}

		public bool CanExport { get { return true; } }

		public bool CanImport { get { return true; } }

		public int Quality { get; set; }
		
		[NotNull]
		public string FilesDescription { get { return _internalJpegFormatProvider.FilesDescription; } }

		[NotNull]
		public System.Collections.Generic.IEnumerable<string> SupportedExtensions {
			get { return SUPPORTED_EXTENSIONS; }
		}
	}
}
