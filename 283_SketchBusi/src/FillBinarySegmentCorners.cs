/*
 * Closes small notches in a binary image by filling rectangles of pixels. FillCorners makes
 * repeated passes. Each pass compares against a frozen copy of the current result and runs
 * FillCornerInDirection for eight combinations of axis-aligned offsets. Writes go only to the
 * working copy, so every call in a pass sees the same input, and passes repeat until one of them
 * writes no pixel.
 */
namespace Sketch.Busi
{
	using Sketch.Interface;
	using Sketch.Sys;
	using Sketch.Utils;
	using Sketch.CoreInterface;

	public class FillBinarySegmentCorners
	{

		public static Grayscale FillCorners(Grayscale image, int maxFillLength)
		{
			var width = image.Width;
			var height = image.Height;

			var filledImage = new Grayscale(image);
			// The 999 only forces the first pass.
			int numberFilled = 999;
			while (numberFilled > 0)
			{
				numberFilled = 0;

				var orignalImage = new Grayscale(filledImage);
				IntPoint fillDirection;
				IntPoint searchDirectionOffset;
				IntPoint neighborOffset;

				fillDirection = new IntPoint(1, 0);
				searchDirectionOffset = new IntPoint(1, 0);
				neighborOffset = new IntPoint(0, 1);
				// Arguments bind by position: here searchDirectionOffset becomes the callee's
				// fillDirection, neighborOffset becomes its searchDirectionOffset, and
				// fillDirection becomes its neighborOffset.
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);
				neighborOffset = new IntPoint(0, -1);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);

				fillDirection = new IntPoint(-1, 0);
				searchDirectionOffset = new IntPoint(-1, 0);
				neighborOffset = new IntPoint(0, 1);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);
				neighborOffset = new IntPoint(0, -1);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);

				fillDirection = new IntPoint(0, 1);
				searchDirectionOffset = new IntPoint(0, 1);
				neighborOffset = new IntPoint(1, 0);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);
				neighborOffset = new IntPoint(-1, 0);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);

				fillDirection = new IntPoint(0, -1);
				searchDirectionOffset = new IntPoint(0, -1);
				neighborOffset = new IntPoint(1, 0);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);
				neighborOffset = new IntPoint(-1, 0);
				numberFilled += FillCornerInDirection(filledImage, orignalImage, maxFillLength, searchDirectionOffset, neighborOffset, height, width, fillDirection);
			}

			return filledImage;
		}

		/// <summary>
		/// Scans every pixel of originalImage for the start of a run, and for each start found
		/// fills at most one rectangle in filledImage. It returns the number of pixel writes, which
		/// includes pixels that were already on.
		/// </summary>
		static int FillCornerInDirection(Grayscale filledImage, Grayscale originalImage, int maxFillLength, IntPoint fillDirection, IntPoint searchDirectionOffset, int height, int width, IntPoint neighborOffset)
		{
			int numberFilled = 0;
			if (originalImage == null || filledImage == null)
				return numberFilled;
			for (int j = 0; j < height; j++)
			{
				for (int i = 0; i < width; i++)
				{
					IntPoint searchPoint = new IntPoint(i, j);
					// Values below 1 count as off for run pixels, while any value above 0 counts
					// as on in the neighbour tests, so partial intensities fail both checks.
					if (originalImage.GetFloatIntensity(searchPoint) < 1)
						continue;

					IntPoint searchPointNeigborOffset = IntPoint.Subtract(searchPoint, searchDirectionOffset);
					IntPoint opposingWallPointNeigborOffset = IntPoint.Add(searchPointNeigborOffset, neighborOffset);
					IntPoint opposingWallPoint = IntPoint.Add(searchPoint, neighborOffset);
					float p1 = originalImage.GetFloatIntensity(searchPointNeigborOffset);
					float p2 = originalImage.GetFloatIntensity(opposingWallPointNeigborOffset);
					float p3 = originalImage.GetFloatIntensity(opposingWallPoint);
					// A start needs the pixel behind it (against searchDirectionOffset), the pixel
					// beside it (along neighborOffset) and their diagonal all to be exactly 0.
					if (p1 > 0 || p2 > 0 || p3 > 0)
						continue;

					IntPoint searchAhead = new IntPoint(searchPoint.X, searchPoint.Y);
					IntPoint opposingAhead = new IntPoint(opposingWallPoint.X, opposingWallPoint.Y);
					// Walks at most maxFillLength - 1 steps along searchDirectionOffset, so a
					// value of 1 or less fills nothing. The walk stops if the run turns off before
					// the side column turns on.
					for (int k = 0; k < maxFillLength - 1; k++)
					{
						searchAhead = IntPoint.Add(searchAhead, searchDirectionOffset);
						opposingAhead = IntPoint.Add(opposingAhead, searchDirectionOffset);
						float p4 = originalImage.GetFloatIntensity(searchAhead);
						float p5 = originalImage.GetFloatIntensity(opposingAhead);
						if (p4 < 1)
						{
							//prematurely broke
							break;
						}

						// When the side column turns on, end2 is pushed along fillDirection while
						// pixels stay on and inside the width - 1 and height bounds. At the first
						// off pixel it steps back once by both offsets; if the bounds end the loop
						// instead, no step back happens.
						if (p5 > 0)
						{
							IntPoint end1 = new IntPoint(opposingWallPoint.X, opposingWallPoint.Y);
							IntPoint end2 = new IntPoint(opposingAhead.X, opposingAhead.Y);
							end2 = IntPoint.Add(end2, fillDirection);
							for (; end2.X >= 0 && end2.X < width - 1 && end2.Y >= 0 && end2.Y < height; end2 = IntPoint.Add(end2, fillDirection))
							{
								float p6 = originalImage.GetFloatIntensity(end2);
								if (p6 < 1)
								{
									end2 = IntPoint.Subtract(end2, searchDirectionOffset);
									end2 = IntPoint.Subtract(end2, neighborOffset);
									break;
								}
							}

							int unsortedMinX = end1.X;
							int unsortedMaxX = end2.X;
							if (unsortedMaxX < unsortedMinX)
							{
								int swap = unsortedMinX;
								unsortedMinX = unsortedMaxX;
								unsortedMaxX = swap;
							}
							int unsortedMinY = end1.Y;
							int unsortedMaxY = end2.Y;
							if (unsortedMaxY < unsortedMinY)
							{
								int swap = unsortedMinY;
								unsortedMinY = unsortedMaxY;
								unsortedMaxY = swap;
							}

							// The corners are sorted and the rectangle between them is filled
							// inclusively: end1 (5,2) and end2 (3,4) fill x 3..5 and y 2..4, nine
							// pixels.
							for (int y = unsortedMinY; y <= unsortedMaxY; y++)
							{
								for (int x = unsortedMinX; x <= unsortedMaxX; x++)
								{
									filledImage.SetFloatIntensity(x, y, 1);
									numberFilled++;
								}
							}
							break;
						}
					}
				}
			}

			return numberFilled;
		}
	}
}
