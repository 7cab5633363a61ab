/*
 * Wraps a flat byte array of four bytes per pixel, laid out row after row, with bounds-checked
 * pixel access.
 */
namespace Sketch.Sys
{
	public class Bitmap
	{
		public Bitmap(int width, int height)
			: this(new byte[width * height * 4], width, height)
		{
		}

		public Bitmap(byte[] colors, int width, int height)
		{
			Colors = colors;
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Shares the source's array, so writes through either Bitmap show in both.
		/// </summary>
		public Bitmap(Bitmap source)
		{
			Colors = source.Colors;
			_width = source._width;
			_height = source._height;
		}

		public int Width
		{
			get
			{
				return _width;
			}
		}

		public int Height
		{
			get
			{
				return _height;
			}
		}

		public byte[] Colors
		{
			get;
			set;
		}

		public void GetPixel(int x, int y, out byte a, out byte r, out byte g, out byte b)
		{
			// Out-of-range reads yield opaque black.
			if (x < 0 ||
				x >= Width ||
				y < 0 ||
				y >= Height)
			{
				a = 0xFF;
				r = 0;
				g = 0;
				b = 0;
				return;
			}

			// Bytes run blue, green, red, alpha; in a 10-wide bitmap, pixel (2, 1) starts at
			// (1*10+2)*4 = 48.
			int index = (y * _width + x) * 4;
			a = Colors[index + 3];
			r = Colors[index + 2];
			g = Colors[index + 1];
			b = Colors[index + 0];
		}

		public void SetPixel(int x, int y, byte a, byte r, byte g, byte b)
		{
			if (x < 0 ||
				x >= Width ||
				y < 0 ||
				y >= Height)
			{
				return;
			}

			int index = (y * _width + x) * 4;
			Colors[index + 3] = a;
			Colors[index + 2] = r;
			Colors[index + 1] = g;
			Colors[index + 0] = b;
		}

		readonly int _width;
		readonly int _height;
	}
}
