using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Builds an edge-strength image from a grey-scale plane of floats using Sobel kernels. It also
    /// has helpers for non-maximum suppression and threshold banding.
    /// </summary>
    public class CannyEdgeDetector
	{
		public enum EdgeOrientation { VERTICAL, HORIZONTAL, PLUS_45, MINUS_45 }
		private const float HIGH_THRESHOLD = 0.5f;
		private const float LOW_THRESHOLD = 0.15f;
		
		public delegate float ConvolveOperation(float operation);

		public delegate float OperateOnPixel(float lho, float rho);

		/*
		 * Math.Atan angles (in radians)
		 * 67.5 degrees --> 1.178097
		 * 22.5 degrees --> 0.392699
		 * 
		 * -22.5 degrees --> -0.392699
		 * -67.5 degrees --> -1.178097
		 */
		
		private static float getGradientMagnitude(float lh, float rh)
		{
			// Flat vector Gradient Vector (plane Z = 0) Mag = Sqrt(gx^2 + gy^2)
			float magnitude = (float)Math.Sqrt((double)((lh * lh) + (rh * rh)));
			// The magnitude is clamped to 1. For example, 0.3 and 0.4 give 0.5, while 0.6 and 0.8
			// give exactly 1, and so does anything larger.
			return (magnitude <= 1) ? magnitude : 1;
		}
		
		
		public static float[][] ExecuteCannys(float[][] originalImage)
		{
			// Detection is performed on a per-pixel basis, determining if that pixel is "alone" as compared to it's surroundings
			// Basic strategy is apply some matrix kernels (filters) to our pixel map to compute the derivatives in each
			// direction (leftToRight, topToBottom, upperLeftToBottomRight, upperRightToBottomLeft)
			// And from that computed value - produce what's called a gradient.
			
			float[][] leftToRight = GetGradient(originalImage, SobelKernals.LeftToRight);
			float[][] topToBottom = GetGradient(originalImage, SobelKernals.TopToBottom);
			float[][] upLeftToDownRight = GetGradient(originalImage, SobelKernals.UpperLeftToBottomRight);
			float[][] upRightToDownLeft = GetGradient(originalImage, SobelKernals.UpperRightToBottomLeft);
			
			// Merge in X
			float[][] mergedXGradientMagnitude = MergeGreatestValues(leftToRight, upLeftToDownRight);

			// Merge in Y
			float[][] mergedYGradientMagnitude = MergeGreatestValues(topToBottom, upRightToDownLeft);
			
			// Calculate the size of the vector (gradient magnitude)
			float[][] combinedGradientMagnitude = operateOnPixel(
															mergedXGradientMagnitude, 
															mergedYGradientMagnitude, 
															getGradientMagnitude);
			return combinedGradientMagnitude;				
		}
		
		/// <summary>
		/// A pixel of exactly 0.5 goes to high, and one of exactly 0.15 goes to low. Pixels below
		/// 0.15 stay 0 in both planes. Only the low band is returned.
		/// </summary>
		private static float[][] GetHysteresisThreshedImage(float[][] originalImage)
		{
			int numberOfRows = originalImage.Length;
			int numberOfCols = originalImage[0].Length;
			
			// image with only values >= HIGH_THRESH
			float[][] high = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(numberOfCols, numberOfRows);
			
			// image with only values < HIGH_THRESHOLD && >= LOW_THRESH
			float[][] low = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(numberOfCols, numberOfRows);
			
			for (int i = 0; i < numberOfRows; i++)
			{
				for (int j = 0; j < numberOfCols; j++)
				{
					float pixel = originalImage[i][j];
					if (pixel >= HIGH_THRESHOLD)
					{
						high[i][j] = pixel;
					}
					if (pixel >= LOW_THRESHOLD && pixel < HIGH_THRESHOLD)
					{
						low[i][j] = pixel;
					}
				}
			}
			return low;
		}
		
		private static float[][] MergeHighAndLowThresholdImages(float[][] lowThresholdImage, float[][] highThresholdImage)
		{
			// Any non-zero value on the left takes precedence. The right value is used only where
			// the left one is exactly 0.
			return operateOnPixel(
				            lowThresholdImage, 
				            highThresholdImage, 
				            (float lh, float rh) => ((lh == 0) ? rh : lh));
		}

		private static EdgeOrientation[][] GetEdgeOrientationMatrix(
									float[][] lhXGradientImage, float[][] lhYGradientImage,
									float[][] lhGradientMagnitudeImage,
									float[][] rhXGradientImage, float[][] rhYGradientImage,
									float[][] rhGradientMagnitudeImage)
		{
			// All six planes are indexed with this first plane's size, so they must all be at
			// least that size.
			int rows = lhXGradientImage.Length;
			int cols = lhXGradientImage[0].Length;
			
			EdgeOrientation[][] edgeOrientationMatrix = new EdgeOrientation[rows][];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					edgeOrientationMatrix[i] = new EdgeOrientation[cols];
				}
			}
			
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					// On a tie, the left pair's direction is used.
					if (lhGradientMagnitudeImage[i][j] >= rhGradientMagnitudeImage[i][j])
					{
						edgeOrientationMatrix[i][j] = getDiscreteOrientation(lhXGradientImage[i][j], lhYGradientImage[i][j]);
					}
					else
					{
						edgeOrientationMatrix[i][j] = getDiscreteOrientation(rhXGradientImage[i][j], rhYGradientImage[i][j]);
					}
				}
			}
			return edgeOrientationMatrix;
		}
		
		private static EdgeOrientation getDiscreteOrientation(float xVector, float yVector)
		{
			// Angle = incline of the perpendicular to the greatest gradient magnitude
			// = f1( f2(Magnitude(Gx, Gy)) )
			// = Discrete(Angle(Vector))
			EdgeOrientation returnOrientation;
			// When x is near zero, the division below is skipped. Zero in both gives HORIZONTAL,
			// and zero in x alone gives VERTICAL.
			if (FloatEQ(xVector, 0))
			{
				if (FloatEQ(yVector, 0)) returnOrientation = EdgeOrientation.HORIZONTAL;
				else returnOrientation = EdgeOrientation.VERTICAL;
			}
			else
			{
				// Atan of the ratio only spans -90 to 90 degrees, so flipping the signs of both x
				// and y gives the same bin. For example, x = 1 and y = 1 give about 0.785, which
				// falls into MINUS_45.
				float atan = (float)Math.Atan((double)(yVector / xVector));
				// this where the slope of the tangent is.
				/*
				 * Math.Atan angles (in radians)
				 * 67.5   degrees -->  1.178097
				 * 22.5   degrees -->  0.392699
				 * -22.5  degrees --> -0.392699
				 * -67.5  degrees --> -1.178097
				 * 
				 * And their meanings have been changed to
				 * EdgeOrientation.HORIZONTAL
				 * -22.5  degrees --> EdgeOrientation.MINUS_45
				 * 22.5   degrees --> EdgeOrientation.VERTICAL
				 * EdgeOrientation.PLUS_45
				 * 
				 */
				if (FloatGTEQ(atan, (float)1.178097)) returnOrientation = EdgeOrientation.HORIZONTAL;
				else if (FloatGTEQ(atan, (float)0.392699)) returnOrientation = EdgeOrientation.MINUS_45;
				else if (FloatGTEQ(atan, (float)-0.392699)) returnOrientation = EdgeOrientation.VERTICAL;
				else if (FloatGTEQ(atan, (float)-1.178097)) returnOrientation = EdgeOrientation.PLUS_45;
				else returnOrientation = EdgeOrientation.HORIZONTAL;
			}
			return returnOrientation;
		}
		
		public static bool FloatEQ(float lh, float rh)
		{
			float diff = Math.Abs(lh - rh);
			// The tolerance is absolute, so it only suits values near the 0 to 1 range.
			return ((diff <= 0.0000001f) ? true : false);
		}
		
		public static bool FloatGTEQ(float lh, float rh)
		{
			return (FloatEQ(lh, rh) || lh > rh);
		}
		
		private static float[][] MergeGreatestValues(float[][] lhImage, float[][] rhImage)
		{
			// Only the row count and the first row's length are compared.
			if (lhImage.Length != rhImage.Length ||
				rhImage[0].Length != lhImage[0].Length)
			{
				throw new ArgumentException
				   ("Exception caught in MergeGreatesValues. Images must be the same size");
			}
			
			int numberOfRows = lhImage.Length;
			int numberOfCols = lhImage[0].Length;
			
			// mergedImage is of the same size as lhImage and rhImage
			float[][] mergedImage = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(numberOfCols, numberOfRows);
			for (int i = 0; i < numberOfRows; i++)
			{
				for (int j=0; j < numberOfCols; j++)
				{
					// we know that the Images are the same size because we checked 
					// above, so we can put the greater value 
					float lhIndexIJ = lhImage[i][j];
					float rhIndextIJ = rhImage[i][j];
					mergedImage[i][j] = ((lhIndexIJ >= rhIndextIJ) ? lhIndexIJ : rhIndextIJ);
				}
			}
			
			return mergedImage;
		}
		
		private static float[][] GetEdgeDirectionImage(EdgeOrientation[][] edgeOrientationMatrix, float[][] gradientMagnitude)
		{
			// Non-maximum suppression: a pixel keeps its magnitude only if neither neighbour along
			// the chosen direction is larger.
			float[][] edgeDirectionImage = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(gradientMagnitude[0].Length, gradientMagnitude.Length);
			
			for (int i = 0; i < edgeOrientationMatrix.Length; i++)
			{
				for (int j = 0; j < edgeOrientationMatrix[0].Length; j++)
				{
					// get the "canny" discretized edge orientation for the pixel
					EdgeOrientation edgeOrientation = edgeOrientationMatrix[i][j];
					
					// per that edge orientation we need to look either up or down the image to see if the 
					// pixel is the greatest magnitude value
					int rowOffset1 = 0;
					int colOffset1 = 0;
					int rowOffset2 = 0;
					int colOffset2 = 0;
					
					if (edgeOrientation == EdgeOrientation.HORIZONTAL)
					{
						rowOffset1 = 0;
						colOffset1 = 1;
						rowOffset2 = 0;
						colOffset2 = -1;
					}
					else if (edgeOrientation == EdgeOrientation.MINUS_45)
					{
						rowOffset1 = -1;
						colOffset1 = -1;
						rowOffset2 = 1;
						colOffset2 = 1;
					}
					else if (edgeOrientation == EdgeOrientation.VERTICAL)
					{
						rowOffset1 = -1;
						colOffset1 = 0;
						rowOffset2 = 1;
						colOffset2 = 0;
					}
					else
					{
						rowOffset1 = -1;
						colOffset1 = 1;
						rowOffset2 = 1;
						colOffset2 = -1;
					}
					
					int absoluteRow1 = i + rowOffset1;
					int absoluteCol1 = j + colOffset1;
					int absoluteRow2 = i + rowOffset2;
					int absoluteCol2 = j + colOffset2;
					
					float pixelOfValueOne = 0;
					float pixelOfValueTwo = 0;
					
					// set the actual pixel values that we will be using to compare per the edgeOrientation direction
					float pixelToValue = gradientMagnitude[i][j];
					
					// A neighbour outside the image counts as 0, so border pixels are compared
					// only with their inside neighbour. Negative magnitudes at the border
					// therefore get suppressed.
					if (absoluteRow1 >= 0 && absoluteRow1 < gradientMagnitude.Length
						&& absoluteCol1 >= 0 && absoluteCol1 < gradientMagnitude[0].Length)
					{
						pixelOfValueOne = gradientMagnitude[i + rowOffset1][j + colOffset1];
					}
					
					if (absoluteRow2 >= 0 && absoluteRow2 < gradientMagnitude.Length
					   && absoluteCol2 >= 0 && absoluteCol2 < gradientMagnitude[0].Length)
					{
						pixelOfValueTwo = gradientMagnitude[i + rowOffset2][j + colOffset2];
					}
					
					// if the pixelToValue is smaller than either /or of the up and down values, then it is not the max therefore not an edge
					if (pixelToValue < pixelOfValueOne || pixelToValue < pixelOfValueTwo)
					{
						edgeDirectionImage[i][j] = 0;
					}
					else
					{
						// if it is not smaller than both it is at this point an emage edge, return it back..
						edgeDirectionImage[i][j] = pixelToValue;
					}
				}
			}
			return edgeDirectionImage;
		}
		
		private static float[][] GetGradient(float[][] originalImage, float[][] sobelKernal)
		{
			return Convolve(originalImage, sobelKernal, (pixel => pixel));
			
		}
		
		public static float[][] operateOnPixel(float[][] lho, float[][] rho, OperateOnPixel operation)
		{
			int numberOfRows = lho.Length;
			int numberOfCols = lho[0].Length;
			
			int rhNumberOfRows = rho.Length;
			int rhNumberOfCols = rho[0].Length;
			
			// Only the row count and the first row's length are checked, and a mismatch throws.
			bool areImagesTheSameSize = ((numberOfRows != rhNumberOfRows || numberOfCols != rhNumberOfCols) ? false : true);
			if (areImagesTheSameSize)
			{
				float[][] imageResult = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(numberOfCols, numberOfRows);

				for (int i = 0; i < numberOfRows; i++)
				{
					for (int j = 0; j < numberOfCols; j++)
					{
						imageResult[i][j] = operation(lho[i][j], rho[i][j]);
					}
				}
				return imageResult;
			}
			throw new ArgumentException("Images are not the same size. Cannot add images.");
		}
		
		
		public static float[][] Convolve(float[][] originalFloat, float[][] kernal, ConvolveOperation convolveOperation)
		{
			// returns a blank two dimensional array of floats dimensions [original.Length][original[0].Length]
			float[][] convolvedImage = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(originalFloat[0].Length, originalFloat.Length);
			// this is a single pixel of accumulation (it is "neighborhood" of the pixel in the kernal)
			float accumulatedPixel;
			int originalNumRows = originalFloat.Length;
			int originalNumCols = originalFloat[0].Length;

			int convNeighborCol, convNeighborRow;
			int originalNeighborCol, originalNeighborRow;
			
			// loop through pixels
			for (int i = 0; i < originalNumRows; i++)
			{
				for (int j = 0; j < originalNumCols; j++)
				{
					// reset it back to 0 here, on each convolution
					accumulatedPixel = (float)(0.0);
					
					// compute the neighborhood of the bitmap table, so that we can compute the convolution
					for (int rowOffset = -1; rowOffset < (kernal.Length - 1); rowOffset++)
					{
						for (int colOffset = -1; colOffset < (kernal.Length - 1); colOffset++)
						{
							// we may have pixels that don't exist, so we need a couple counters
							// for the bounded "neighbor pixel"
							convNeighborCol = (1 + colOffset);
							convNeighborRow = (1 + rowOffset);
							
							// never need to know the "base"
							// we just need to know the relative orientation
							// convolution
							// we need to know which direction we are going in and we need to make
							// sure the pixels exist
							originalNeighborCol = j + colOffset;
							originalNeighborRow = i + rowOffset;
							
							// we might be outside the bounds of the original Image, so we 
							// need to consider that if the pixel is OOB we will just ignore it.
							if ((originalNeighborCol >= 0 && originalNeighborCol < originalNumCols) &&
							   (originalNeighborRow >= 0 && originalNeighborRow < originalNumRows))
							{
								// at this point we have the values for the pixel
								accumulatedPixel += kernal[convNeighborRow][convNeighborCol]  // G
								                    	* originalFloat[originalNeighborRow][originalNeighborCol];  // X
								// i.e. G * X
							}
						}
					}
					// accumulated pixel will hold the value of the G*X (i.e. Gx, Gy)
					// so we compute it and then put it into a new float[][]
					float pixToSave = accumulatedPixel;
					convolvedImage[i][j] = convolveOperation(pixToSave);
				}
			}
			// convolvedImage holds the converted (G) value 
			return convolvedImage;
		}
    }
}
