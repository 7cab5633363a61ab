/*
 * Converts between images and byte arrays. Decoding tries reading from byte 78 onward when the
 * array is longer than that, then from the start, and copies the result into a new Bitmap.
 * Encoding saves to memory in the requested format and retries as JPEG if that fails.
 */
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace DevExpress.XtraEditors.Controls {
	public class ImageConverter {
		protected static Image FromByteArray(byte[] b, int offset) {
			if (b == null) return null;
			Image img = null;
			MemoryStream stream = new MemoryStream(b, offset, b.Length - offset);
			try {
				// Copying into a new Bitmap keeps the result usable after the decoded image is
				// disposed; any decode failure is swallowed and yields null.
				using(Image temp = Image.FromStream(stream)) {
					img = new Bitmap(temp);
				}
			}
			catch {
			}
			stream.Close();
			return img;
		}
		public static Image FromByteArray(byte[] b) {
			if (b == null) return null;
			Image img = null;
			if (b.Length > 78) img = FromByteArray(b, 78);
			if (img == null) img = FromByteArray(b, 0);
			return img;
		}
		public static byte[] ToByteArray(Image image, ImageFormat imageFormat) {
			if (image == null) return null;
			MemoryStream stream = new MemoryStream();
			try {
				image.Save(stream, imageFormat);
			}
			catch {
				try {
					image.Save(stream, ImageFormat.Jpeg);
				}
				catch {
					return null;
				}
			}
			byte[] ret = stream.ToArray();
			stream.Close();
			return ret;
		}
		public static byte[] ToByteArray(object obj) {
			try {
				return (byte[])obj;
			} catch {
				return null;
			}
		}
	}
}
