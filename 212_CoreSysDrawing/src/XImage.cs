/*
 * Static helpers for GDI+ images held as byte arrays, streams or Image objects: decoding, putting
 * an annotation layer over a photo, shrinking photos to fit size ceilings, re-encoding at a chosen
 * quality, thumbnails, and reading the capture date from image property items. The standard-photo
 * path runs ConvertToStdPhoto, then NeedsScaling, Scale and ScaleBy, then DecreaseQuality
 * re-encodes and the result is decoded again, with property items copied across and compression
 * and dimension tags stripped through SafeRemovePropertyItem. Byte-array inputs are wrapped in
 * MemoryStreams, and results are mostly copied into new Bitmaps so they outlive the disposed
 * streams. A separate path turns a WPF BitmapSource into JPEG bytes through the FluxJpeg encoder
 * by splitting its pixels into red, green and blue bands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Core.Sys;
using FluxJpeg.Core.Encoder;

namespace Core.Sys.Drawing
{
	public class XImage
	{
		/// <summary>
		/// Matches a colon; GetDateTakenFromStream uses it to rewrite the separators of the date
		/// property text.
		/// </summary>
		private static Regex r = new Regex(":");

		/// <summary>
		/// Size limits for the default ConvertToStdPhoto and ConvertToThumbnail overloads; an image
		/// is resized only when one side is strictly larger than its limit.
		/// </summary>
		public const int WIDTH_CEILING = 1280;

		public const int HEIGHT_CEILING = 958;

		/// <summary>
		/// Pixel offset from the canvas's top-left corner at which CombineImageWithAnnotation draws
		/// the base image, leaving this much margin to its left and above it.
		/// </summary>
		public const int ANNOTATION_BORDER_WHITE_SPACE = 100;

		/// <summary>
		/// Property ids checked by GetDefaultImageDate, with the first preferred over the second.
		/// </summary>
		private const int DATE_PICTURE_TAKEN_PROPERTY_ID = 36867;

		private const int DATE_PICTURE_DIGITIZED_PROPERTY_ID = 36868;

		/// <summary>
		/// Ids removed after re-encoding or resizing, so that the metadata copied onto the new
		/// image does not keep the old compression and size values.
		/// </summary>
		private const int TIFF_COMPRESSION = 259;

		private const int EXIF_COMPRESSION = 37122;

		private const int TIFF_WIDTH = 256;

		private const int TIFF_HEIGHT = 257;

		private const int TIFF_X_RES = 282;

		private const int TIFF_Y_RES = 283;

		private const int TIFF_RES_UNIT = 296;

		private const int EXIF_PIX_X_DIM = 40962;

		private const int EXIF_PIX_Y_DIM = 40963;

		/// <summary>
		/// Same value as DATE_PICTURE_TAKEN_PROPERTY_ID; GetDateTakenFromStream reads only this id
		/// and, unlike GetDefaultImageDate, does not fall back to the digitized date.
		/// </summary>
		private const int dateTakenID = 36867;

		/// <summary>
		/// Returns a new Bitmap the size of the annotation image: a white background, then the base
		/// image at the border offset, then the annotation drawn over everything, so the
		/// annotation's opaque pixels cover the photo. The caller owns and disposes the result.
		/// </summary>
		public static Bitmap CombineImageWithAnnotation(byte[] imageBytes, byte[] annotationImageBytes)
		{
			checked
			{
				using (MemoryStream ms = new MemoryStream(imageBytes, false))
				{
					using (Image image = Image.FromStream(ms, true))
					{
						// A copy is returned because the decoded image and its stream are disposed
						// when these using blocks exit.
						if (annotationImageBytes == (null)) return new Bitmap(image);

						using (MemoryStream annotationStream = new MemoryStream(annotationImageBytes, false))
						{
							Image annotationImage;
							using (annotationImage = Image.FromStream(annotationStream, true))
							{
								// The canvas takes the annotation's size, not the photo's, so any
								// part of the photo beyond the canvas edge after the 100-pixel
								// offset is cut off.
								Bitmap oBitMap = new Bitmap(annotationImage.Width, annotationImage.Height);
								using (Graphics oGraphics = Graphics.FromImage(oBitMap))
								{
									oGraphics.Clear(Color.White);
									System.Drawing.Rectangle border = new System.Drawing.Rectangle(ANNOTATION_BORDER_WHITE_SPACE, ANNOTATION_BORDER_WHITE_SPACE, image.Width, image.Height);
									// Drawn before the annotation so that the annotation layer
									// ends up on top; the rectangle both places the photo and
									// clips it to its own pixel size.
									oGraphics.DrawImageUnscaledAndClipped(image, border);
									oGraphics.DrawImageUnscaledAndClipped(annotationImage,new System.Drawing.Rectangle(0, 0, oBitMap.Width, oBitMap.Height));
									oGraphics.Flush();
								}
								return oBitMap;
							}
						}
					}
				}
			}
		}

		public static byte[] GetAnnotatedImageBytes(byte[] imageBytes, byte[] annotationImageBytes)
		{
			// Null or empty input gives null rather than an exception; a null annotation still
			// gives PNG bytes of the plain image.
			if (imageBytes == null || imageBytes.Length == 0) return null;
			using (Image img = CombineImageWithAnnotation(imageBytes, annotationImageBytes))
			{
				using (MemoryStream stream = new MemoryStream())
				{
					// PNG keeps the composite lossless, unlike the JPEG used by the other
					// byte-array helpers here.
					img.Save(stream, ImageFormat.Png);
					return stream.GetBuffer();
				}
			}
		}

		/// <summary>
		/// Makes a white width-by-height image with any text centred in bold 16-point monospace,
		/// e.g. at (100, 50) for 200 by 100, and returns it as JPEG bytes from
		/// GetByteArrayFromImage; null or empty text gives a blank image.
		/// </summary>
		public static byte[] CreateBlankImageWithText(int width, int height, string text)
		{
			var bitmap = new Bitmap(width, height);
			using (var graphics = Graphics.FromImage(bitmap))
			{
				using (var font = new Font(FontFamily.GenericMonospace, 16, FontStyle.Bold))
				{
					graphics.FillRectangle(Brushes.White, 0, 0, width, height);
					if (!string.IsNullOrEmpty(text))
					{
						var sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						graphics.DrawString(text, font, Brushes.Black, width/2f, height/2f, sf);
					}
				}
			}
			var imageBytes = GetByteArrayFromImage(bitmap);
			bitmap.Dispose();
			return imageBytes;
		}

		/// <summary>
		/// Reads the date-taken property as UTF-8 text and returns null when it is missing or
		/// empty; only the decoded image is disposed, and the stream is left for the caller.
		/// </summary>
		public static XWDateTime GetDateTakenFromStream(Stream stream)
		{
			string date = null;

			using (var image = Image.FromStream(stream))
			{
				var propItems = from propertyItem in image.PropertyItems where propertyItem.Id == dateTakenID select propertyItem;

				if (propItems.Any())
				{
					PropertyItem propItem = image.GetPropertyItem(dateTakenID);

					date = Encoding.UTF8.GetString(propItem.Value);
				}
			}

			if (string.IsNullOrEmpty(date)) return null;

			// A count of 2 turns only the first two colons into dashes, so the date part becomes
			// dash-separated while the time part keeps its colons before XWDateTime.Deserialize
			// parses it.
			return XWDateTime.Deserialize(r.Replace(date, "-", 2));
		}

		/// <summary>
		/// Decodes the stream, shrinks it to the default ceilings if needed, and returns it saved
		/// as JPEG; ToArray returns exactly the bytes written.
		/// </summary>
		public static byte[] ConvertToStdPhoto(System.IO.Stream input)
		{
			using (Image original = Image.FromStream(input, true))
			{
				using (var scaledImage = ConvertToStdPhoto(original))
				{
					using (var writeStream = new MemoryStream())
					{
						scaledImage.Save(writeStream, ImageFormat.Jpeg);
						return writeStream.ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the stream overload, with the byte array wrapped in a MemoryStream first.
		/// </summary>
		public static byte[] ConvertToStdPhoto(byte[] input)
		{
			using (MemoryStream readStream = new MemoryStream(input))
			{
				using (Image original = Image.FromStream(readStream, true))
				{
					using (var scaledImage = ConvertToStdPhoto(original))
					{
						using (var writeStream = new MemoryStream())
						{
							scaledImage.Save(writeStream, ImageFormat.Jpeg);
							return writeStream.ToArray();
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the default 1280 by 958 ceilings and quality 50.
		/// </summary>
		public static Image ConvertToStdPhoto(Image original)
		{
			return ConvertToStdPhoto(original, WIDTH_CEILING, HEIGHT_CEILING, 50);
		}

		public static Image ConvertToStdPhoto(Image original, int widthCeiling, int heightCeiling)
		{
			return ConvertToStdPhoto(original, widthCeiling, heightCeiling, 50);
		}

		/// <summary>
		/// Resizes only when a side exceeds its ceiling, then always re-encodes through
		/// DecreaseQuality and decodes the result again. Example: with the default ceilings a 3000
		/// by 1000 photo becomes 1280 by 426, while a 1000 by 800 photo keeps its size and is only
		/// re-encoded.
		/// </summary>
		public static Image ConvertToStdPhoto(Image original, int widthCeiling, int heightCeiling, int quality)
		{
			if (NeedsScaling(original, widthCeiling, heightCeiling))
			{
				// The resized copy replaces the local reference, and any compression and dimension
				// tags on it are removed.
				original = Scale(original, widthCeiling, heightCeiling);

				RemoveQualitySpecificPropertyItems(original);
				RemoveDimensionSpecificPropertyItems(original);
			}

			using (var scaledStream = DecreaseQuality(original, quality))
			{
				Image scaled = Image.FromStream(scaledStream, true);
				// Expected to pass after the resize above, so the property items are copied onto
				// the re-encoded image and its compression tags dropped; a new Bitmap copy is
				// returned because an Image from FromStream depends on scaledStream, which is
				// disposed when the using block exits.
				if (!NeedsScaling(scaled, widthCeiling, heightCeiling))
				{
					CopyImagePropertyItems(original, scaled);

					RemoveQualitySpecificPropertyItems(scaled);
					return new Bitmap(scaled);
				}

				return scaled;
			}
		}

		/// <summary>
		/// Despite the name, keeps the standard-photo size ceilings and only lowers the re-encoding
		/// quality to 20.
		/// </summary>
		public static Image ConvertToThumbnail(Image original)
		{
			return ConvertToStdPhoto(original, WIDTH_CEILING, HEIGHT_CEILING, 20);
		}

		/// <summary>
		/// Sets every property item of the source onto the destination, replacing any item with the
		/// same id that is already there.
		/// </summary>
		public static void CopyImagePropertyItems(Image source, Image destination)
		{
			foreach (var propertyItem in source.PropertyItems)
			{
				destination.SetPropertyItem(propertyItem);
			}
		}

		/// <summary>
		/// Checks the id list first because Image.RemovePropertyItem throws when the image lacks
		/// that property, so removing a missing tag does nothing here.
		/// </summary>
		private static void SafeRemovePropertyItem(Image image, int prop)
		{
			if (image.PropertyIdList.Contains(prop)) image.RemovePropertyItem(prop);
		}

		public static void RemoveQualitySpecificPropertyItems(Image image)
		{
			SafeRemovePropertyItem(image, TIFF_COMPRESSION);
			SafeRemovePropertyItem(image, EXIF_COMPRESSION);
		}

		public static void RemoveDimensionSpecificPropertyItems(Image image)
		{
			SafeRemovePropertyItem(image, TIFF_WIDTH);
			SafeRemovePropertyItem(image, TIFF_HEIGHT);
			SafeRemovePropertyItem(image, TIFF_X_RES);
			SafeRemovePropertyItem(image, TIFF_Y_RES);
			SafeRemovePropertyItem(image, TIFF_RES_UNIT);
			SafeRemovePropertyItem(image, EXIF_PIX_X_DIM);
			SafeRemovePropertyItem(image, EXIF_PIX_Y_DIM);
		}

		/// <summary>
		/// Redraws the image into a new Bitmap of the same size, saves it with the encoder at index
		/// 1 of GetImageEncoders and the given quality level, and returns the encoded data as a
		/// MemoryStream that the caller must dispose.
		/// </summary>
		public static MemoryStream DecreaseQuality(Image original, int quality)
		{
			var scaledImage = new Bitmap(original.Width, original.Height);

			using (var scaleGraphics = Graphics.FromImage(scaledImage))
			{
				scaleGraphics.DrawImage(original, 0, 0, scaledImage.Width, scaledImage.Height);
			}

			// Get a ImageCodecInfo of the JPEG codec
			var codecs = ImageCodecInfo.GetImageEncoders();

			var scaledStream = new MemoryStream();
			using (var encoderParameters = new EncoderParameters(1))
			{
				using (var encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality))
				{
					// Save the JPEG to the specified path using the JPEG Codec, passing
					// EncoderParameters as an argument
					encoderParameters.Param[0] = encoderParameter;
					scaledStream = new MemoryStream();
					scaledImage.Save(scaledStream, codecs[1], encoderParameters);
				}
			}

			// Rewinds to the start so that Image.FromStream in ConvertToStdPhoto reads the encoded
			// image from its first byte.
			scaledStream.Seek(0, SeekOrigin.Begin);

			return scaledStream;
		}

		/// <summary>
		/// percentage is a factor, not a percent: 0.5 on an 800 by 600 image asks Scale for 400 by
		/// 300, both factors come out as 2, and the result is 400 by 300.
		/// </summary>
		public static Image ChangeSize(Image original, double percentage)
		{
			var newWidth = original.Width * percentage;
			var newHeight = original.Height * percentage;

			return Scale(original, newWidth, newHeight);
		}

		/// <summary>
		/// Fits the image inside width by height while keeping its aspect ratio, because the larger
		/// shrink factor wins. For 3000 by 1000 into 1280 by 958 the factors are 2.34375 and about
		/// 1.04, so ScaleBy gets 1/2.34375 and returns 1280 by 426; a target larger than the image
		/// gives a factor below 1 and enlarges it.
		/// </summary>
		public static Image Scale(Image original, double width, double height)
		{
			double widthFactor = original.Width/width;
			double heightFactor = original.Height/height;
			double scale = Math.Max(widthFactor, heightFactor);
			return ScaleBy(original, 1/scale);
		}

		public static Image ScaleBy(Image original, double scale)
		{
			checked
			{
				// The cast truncates toward zero, so 426.67 becomes 426; in the checked context a
				// result out of int range throws OverflowException instead of wrapping.
				int scaledWidth = (int) (original.Width*scale);
				int scaledHeight = (int) (original.Height*scale);

				return new Bitmap(original, scaledWidth, scaledHeight);
			}
		}

		[NotNull]
		public static Image GetImageFromByteArray([NotNull] byte[] buffer)
		{
			// Copied into a new Bitmap because a Bitmap decoded from a stream needs that stream
			// for as long as it lives; the copy stays usable after the stream is disposed.
			using (var rawStream = new MemoryStream(buffer))
			{
				using (var tempImage = new Bitmap(rawStream))
				{
					return new Bitmap(tempImage);
				}
			}
		}

		/// <summary>
		/// Encodes with the default JPEG settings; ToArray returns exactly the bytes written.
		/// </summary>
		public static byte[] GetByteArrayFromImage(Image image)
		{
			using (var stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		public static BitmapImage GetBitmapImageFromByteArray(byte[] bytes)
		{
			using (var stream = new MemoryStream(bytes))
			{
				var src = new BitmapImage();
				src.BeginInit();
				// OnLoad makes EndInit decode all pixels at once, which lets the MemoryStream be
				// disposed before the BitmapImage is used.
				src.CacheOption = BitmapCacheOption.OnLoad;
				src.StreamSource = stream;
				src.EndInit();

				return src;
			}
		}

		/// <summary>
		/// Writes the bitmap as a JPEG into the caller's stream through the FluxJpeg encoder rather
		/// than GDI+, after splitting the pixels into three byte planes indexed [x, y].
		/// </summary>
		public static void GetJpegStreamFromWritableBitmap(System.Windows.Media.Imaging.BitmapSource bitmap, [NotNull] Stream stream)
		{
			checked
			{
				var pixelWidth = bitmap.PixelWidth;
				var pixelHeight = bitmap.PixelHeight;

				//separate the band arrays
				var bands = new byte[3][,];
				for (var band = 0; band < 3; band++)
				{
					bands[band] = new byte[pixelWidth,pixelHeight];
				}

				// Stride is the byte length of one row, e.g. 400 bytes for a 100-pixel-wide 32-bit
				// image.
				var stride = pixelWidth*(bitmap.Format.BitsPerPixel/8);
				var pixelArray = new int[stride*pixelHeight];
				bitmap.CopyPixels(pixelArray, stride, 0);

				for (var i1 = 0; i1 < pixelHeight; i1++)
				{
					for (var i2 = 0; i2 < pixelWidth; i2++)
					{
						// Each int is read as one whole pixel at row i1, column i2; for a 32-bit
						// BGRA pixel read as a little-endian int, bits 16-23 are red, 8-15 green
						// and 0-7 blue, in the RGB band order given to the encoder.
						var pixel = pixelArray[unchecked(pixelWidth*i1 + i2)];

						bands[0][i2, i1] = unchecked((byte) (pixel >> 16));
						bands[1][i2, i1] = unchecked((byte) (pixel >> 8));
						bands[2][i2, i1] = unchecked((byte) (pixel));
					}
				}
				var cm = new FluxJpeg.Core.ColorModel { colorspace = FluxJpeg.Core.ColorSpace.RGB };
				var jpegImage = new FluxJpeg.Core.Image(cm, bands);
				// 80 is passed as the quality argument; the encoder writes into the stream, which
				// stays with the caller.
				var encoder = new JpegEncoder(jpegImage, 80, stream);
				encoder.Encode();
			}
		}

		[NotNull]
		public static byte[] GetJpegByteArrayFromWritableBitmap(System.Windows.Media.Imaging.BitmapSource bitmap)
		{
			using (var fileStream = new MemoryStream())
			{
				GetJpegStreamFromWritableBitmap(bitmap, fileStream);
				return fileStream.ToArray();
			}
		}

		/// <summary>
		/// Uses a strict comparison, so with the default ceilings an image of exactly 1280 by 958
		/// keeps its size.
		/// </summary>
		private static bool NeedsScaling(Image original, int widthCeiling, int heightCeiling)
		{
			return original.Width > widthCeiling || original.Height > heightCeiling;
		}

		/// <summary>
		/// Prefers the date-taken property and falls back to the digitized one; returns null when
		/// neither exists or when any lookup, parse or DateTime construction throws.
		/// </summary>
		public static XWDateTime GetDefaultImageDate(Image img)
		{
			DateTime date;
			try
			{
				var properties = new List<int>(img.PropertyIdList);

				int dateTakenPropertyID = -1;
				if (properties.Contains(DATE_PICTURE_TAKEN_PROPERTY_ID))
				{
					dateTakenPropertyID = DATE_PICTURE_TAKEN_PROPERTY_ID;
				}
				else if (properties.Contains(DATE_PICTURE_DIGITIZED_PROPERTY_ID))
				{
					dateTakenPropertyID = DATE_PICTURE_DIGITIZED_PROPERTY_ID;
				}

				if (dateTakenPropertyID != -1)
				{
					PropertyItem dateTakenItem = img.GetPropertyItem(dateTakenPropertyID);

					// Fields are read at fixed offsets: a four-digit year at 0, then two-digit
					// month, day, hour, minute and second at 5, 8, 11, 14 and 17, and the
					// separator characters between them are never checked.
					string result = UnicodeEncoding.UTF8.GetString(dateTakenItem.Value, 0, dateTakenItem.Value.Length);
					int year = Convert.ToInt32(result.Substring(0, 4));
					int month = Convert.ToInt32(result.Substring(5, 2));
					int day = Convert.ToInt32(result.Substring(8, 2));
					int hour = Convert.ToInt32(result.Substring(11, 2));
					int minute = Convert.ToInt32(result.Substring(14, 2));
					int second = Convert.ToInt32(result.Substring(17, 2));
					//Convert the string into datetime then convert it to XWDateTime
					date = new DateTime(year, month, day, hour, minute, second);
					return new XWDateTime(date, SaveFormat.DateTime);
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Scales the image so its longer side becomes 128 pixels and returns JPEG bytes, e.g. 1024
		/// by 768 gives a factor of 8 and a 128 by 96 thumbnail; smaller images are enlarged the
		/// same way.
		/// </summary>
		public static byte[] CreateThumbnailImageBytes(byte[] imageBytes)
		{
			using (Image image = GetImageFromByteArray(imageBytes))
			{
				checked
				{
					var divideFactor = Math.Max(image.Width, image.Height)/128.0;
					var thumbNailWidth = (int) (image.Width/divideFactor);
					var thumbNailHeight = (int) (image.Height/divideFactor);

					Image thumbNail = image.GetThumbnailImage(thumbNailWidth, thumbNailHeight, null, IntPtr.Zero);
					using (MemoryStream stream = new MemoryStream())
					{
						thumbNail.Save(stream, ImageFormat.Jpeg);

						return stream.ToArray();
					}
				}
			}
		}
	}
}
