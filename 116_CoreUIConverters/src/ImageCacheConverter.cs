/*
 * Turns an image address, given as a string or Uri, into a BitmapImage. Results are kept in a
 * public static LRUCache, created with 100, that every converter instance shares and that is keyed
 * by the address text. On a cache miss, Convert downloads the bytes synchronously on the calling
 * thread, shrinks large images before decoding, and adds the result to the cache. Empty input and
 * any exception yield a fresh placeholder image built from an application resource.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Net;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media.Imaging;

	using Core.Data;
	using Core.Sys.Drawing;

	/// <summary>
	/// value converter for storing image by url. When converting keeps
	/// them in LRUCache for 100 images in memory. The next time that 
	/// same image is queried no network round-trip will be made.
	/// </summary>
	[ValueConversion(typeof(string), typeof(BitmapImage))]
	public class ImageCacheConverter : IValueConverter
	{
		public static LRUCache<string, BitmapImage> Cache = new LRUCache<string, BitmapImage>(100);

		static Stream GetNoImageAvailableStream()
		{
			// Using the specified stream, we can access resources as needed.
			var resource = Application.GetResourceStream(new Uri("/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png", UriKind.Relative));
			return resource == null ? null : resource.Stream;
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				BitmapImage image;

				string url;
				if (value is Uri)
				{
					url = value.ToString();
				}
				else
				{
					url = value as string;
				}

				if (string.IsNullOrEmpty(url) == false)
				{
					// CheckAccess is false when the cached image belongs to another dispatcher
					// thread. Such an entry is not returned, and the image is downloaded again and
					// added under the same key.
					if (Cache.TryGetValue(url, out image)
					&& image.CheckAccess())
						return image;

					image = new BitmapImage();
					using (var downloader = new WebClient())
					{
						// A leading slash marks the address as relative. Any other address must be
						// absolute, or the Uri constructor throws and the placeholder is returned.
						var uri = new Uri(url, url.StartsWith("/") ? UriKind.Relative : UriKind.Absolute);
						var imageBytes = downloader.DownloadData(uri);

						// These options are set before SetImageSource runs BeginInit and EndInit,
						// where the image is initialized.
						image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile
						| BitmapCreateOptions.IgnoreImageCache;
						SetImageSource(image, imageBytes);
					}

					Cache.Add(url, image);
				}
				else image = GetNoImageAvailable();
				return image;
			}
			catch (Exception)
			{
				return GetNoImageAvailable();
			}
		}

		private static BitmapImage GetNoImageAvailable()
		{
			var image = new BitmapImage();
			image.BeginInit();
			image.StreamSource = GetNoImageAvailableStream();
			image.EndInit();
			return image;
		}

		private static void SetImageSource(BitmapImage image, byte[] imageBytes)
		{
			SetImageSourceDesktop(image, imageBytes);
		}

		private static void SetImageSourceDesktop(BitmapImage image, byte[] imageBytes)
		{
			var originalImage = XImage.GetImageFromByteArray(imageBytes);
			var imageStream = default(Stream);
			// A rescale is triggered when either dimension exceeds its limit. For example, 800 by
			// 400 goes through XImage.Scale, while 640 by 480 is kept as it is.
			if (originalImage.Width > 640 || originalImage.Height > 480)
			{
				var originalBitmap = new System.Drawing.Bitmap(new MemoryStream(imageBytes));
				var resizedImage = XImage.Scale(originalBitmap, 640, 480);
				var resizedBytes = XImage.GetByteArrayFromImage(resizedImage);
				imageStream = new MemoryStream(resizedBytes);
			}
			else
			{
				imageStream = new MemoryStream(imageBytes);
			}

			image.BeginInit();
			image.StreamSource = imageStream;
			image.EndInit();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Any two-way binding through this converter throws on write-back.
			throw new Exception("Cannot convert back from Image to URI");
		}
	}
}
