/*
 * Routes thumbnail creation through a single function that is registered once and shared
 * statically.
 */
using System;

namespace Core.Sys
{
	public class ImageBytesUtil
	{
		private readonly Func<byte[], byte[]> _getThumbnailImageBytes;
		private static ImageBytesUtil _imageBytesUtil;
		public const int WIDTH_CEILING = 1280;
		public const int HEIGHT_CEILING = 958;

		private ImageBytesUtil(Func<byte[], byte[]> getThumbnailImageBytes)
		{
			this._getThumbnailImageBytes = getThumbnailImageBytes;
		}

		public static void SetImageBytesUtil(Func<byte[], byte[]> getThumbnailImageBytes)
		{
			// Only the first registration is kept, and a second call throws.
			if (_imageBytesUtil == null)
			{
				_imageBytesUtil = new ImageBytesUtil(getThumbnailImageBytes);
				return;
			}

			throw new Exception("ImageBytesUtil can only be set once");
		}

		public static byte[] CreateThumbnailImageBytes(byte[] bytes)
		{
			// With no function registered, or with one that returns null, the input bytes are
			// returned unchanged.
			var imageBytes = _imageBytesUtil?._getThumbnailImageBytes(bytes);
			if (imageBytes != null)
			{
				return imageBytes;
			}

			return bytes;
		}
	}
}
