/*
 * Packs and unpacks ARGB colours held in an int, with alpha in the top byte, and scales red, green
 * and blue with clamping while keeping alpha.
 */
using System;

namespace Sketch.Sys
{
	public static class Color
	{
		public static int GetScaledAndClamped(int color, double scale)
		{
			byte a, r, g, b;
			GetArgbFromColor(color, out a, out r, out g, out b);

			double tempR = r * scale;
			double tempG = g * scale;
			double tempB = b * scale;

			// Clamped to 0..255, then the byte cast drops the fraction: r 200 at scale 1.5 becomes
			// 255, and r 100 at 0.333 becomes 33.
			tempR = Math.Min(255, tempR);
			tempR = Math.Max(0, tempR);

			tempG = Math.Min(255, tempG);
			tempG = Math.Max(0, tempG);

			tempB = Math.Min(255, tempB);
			tempB = Math.Max(0, tempB);

			r = (byte)tempR;
			g = (byte)tempG;
			b = (byte)tempB;

			return GetColorFromArgb(a, r, g, b);
		}

		public static int GetScaledAndClamped(int color, double scalerR, double scalerG, double scalerB)
		{
			byte a, r, g, b;
			GetArgbFromColor(color, out a, out r, out g, out b);

			double tempR = r * scalerR;
			double tempG = g * scalerG;
			double tempB = b * scalerB;

			tempR = Math.Min(255, tempR);
			tempR = Math.Max(0, tempR);

			tempG = Math.Min(255, tempG);
			tempG = Math.Max(0, tempG);

			tempB = Math.Min(255, tempB);
			tempB = Math.Max(0, tempB);

			r = (byte)tempR;
			g = (byte)tempG;
			b = (byte)tempB;

			return GetColorFromArgb(a, r, g, b);
		}

		public static void GetArgbFromColor(int argb, out byte a, out byte r, out byte g, out byte b)
		{
			// The uint mask widens the expression to long, so the shift lands alpha in 0..255.
			a = (byte)((argb & 0xff000000) >> 24);
			r = (byte)((argb & 0x00ff0000) >> 16);
			g = (byte)((argb & 0x0000ff00) >> 8);
			b = (byte)(argb & 0x000000ff);
		}

		public static int GetColorFromArgb(byte a, byte r, byte g, byte b)
		{
			// The shifted parts never overlap, so adding equals OR-ing; an alpha of 128 or more
			// gives a negative int.
			return ((a << 24) + (r << 16) + (g << 8) + b);
		}
	}
}
