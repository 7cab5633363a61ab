using System;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    /// <summary>
    /// Class for holding RGB data in 3 separate 2d (floating point) planes.
    /// </summary>
    [Serializable]
    public class RgbPlanes
    {
        #region Accessors
        /// <summary>
        /// Returns the height of the image.
        /// </summary>
        public int Height => _image[0]?.Length ?? 0;

        /// <summary>
        /// Returns the width of the image.
        /// </summary>
        public int Width => _image[0].Length != 0 ? _image[0][0].Length : 0;
        #endregion

        #region Public methods
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public RgbPlanes(int width, int height)
        {
            // Planes are indexed channel first, then row (y), then column (x).
            _image = new float[3][][];
            _image[0] = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(width, height);
            _image[1] = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(width, height);
            _image[2] = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(width, height);
        }

        public FloatColor GetFloatColor(IntPoint point)
        {
            return GetFloatColor(point.X, point.Y);
        }

        public FloatColor GetFloatColor(int x, int y)
        {
            return GetFloatColor(x, y, true);
        }

        /// <summary>
        /// Gets the floatColor at the specified coordinates.
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="checkBounds">Will clamp the results if this flag is set.</param>
        public FloatColor GetFloatColor(int x, int y, bool checkBounds)
        {
            // Indexing is [y][x]; out-of-range coordinates throw rather than clamp. checkBounds
            // only clamps the channel values to 0..1.
            return new FloatColor(_image[0][y][x], _image[1][y][x], _image[2][y][x], checkBounds);
        }

        /// <summary>
        /// Sets the float color at the specified coodinates.
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="color">FloatColor</param>
        public void SetFloatColor(int x, int y, FloatColor color)
        {
            _image[0][y][x] = color.Red;
            _image[1][y][x] = color.Green;
            _image[2][y][x] = color.Blue;
        }

        /// <summary>
        /// Raw access to a plane by channel index 0 to 2, returned by reference so writes change
        /// this image.
        /// </summary>
        public float[][] this[int index] => _image[index];

        public static void ClearImage(int[][] image, int width, int height)
        {
            if (image == null)
                return;

            for (var h = 0; h < height; ++h)
            {
                for (var w = 0; w < width; ++w)
                {
                    image[h][w] = 0;
                }
            }
        }

        /// <summary>
        /// Repeatedly clears pixels equal to id that have fewer than two 4-connected neighbours
        /// with the same id, until a full pass clears nothing; this erodes lines and spurs down to
        /// closed shapes or blocks. Cells outside the grid count as 0.
        /// </summary>
        public static void CleanUpSlice(int[][] binarySlice, int id)
        {
            if (binarySlice == null)
                return;

            var height = binarySlice.Length;
            // Assumes a non-empty, rectangular array; width is taken from the first row.
            var width = binarySlice[0].Length;

            int numberOfCleanedPixels;
            do
            {
                numberOfCleanedPixels = 0;
                for (var h = 0; h < height; ++h)
                {
                    for (var w = 0; w < width; ++w)
                    {
                        if (binarySlice[h][w] == id)
                        {
                            var cleanCount = 0;

                            int northColor = ((h - 1) >= 0) ? binarySlice[h - 1][w] : 0;
                            int westColor = ((w - 1) >= 0) ? binarySlice[h][w - 1] : 0;
                            int eastColor = ((w + 1) < width) ? binarySlice[h][w + 1] : 0;
                            int southColor = ((h + 1) < height) ? binarySlice[h + 1][w] : 0;

                            if (northColor == id)
                                ++cleanCount;

                            if (westColor == id)
                                ++cleanCount;

                            if (eastColor == id)
                                ++cleanCount;

                            if (southColor == id)
                                ++cleanCount;

                            // Clearing happens in place during the scan, so a pixel removed
                            // earlier in a pass already counts as 0 for later neighbours in the
                            // same pass.
                            if ((cleanCount == 0) || (cleanCount == 1))
                            {
                                binarySlice[h][w] = 0;
                                ++numberOfCleanedPixels;
                            }
                        }
                    }
                }
            } while (numberOfCleanedPixels > 0);
        }


        /// <summary>
        /// Converts the current RgbPlane image to Grayscale.
        /// </summary>
        /// <returns>Grayscaled version of image.</returns>
        public Grayscale ToGrayscale()
        {
            var grayScale = new Grayscale(Width, Height);

            for (var row = 0; row < Height; ++row)
            {
                for (var col = 0; col < Width; ++col)
                {
                    var fColor = GetFloatColor(col, row);
                    // Weights sum to 1.0, so channels in 0..1 give an intensity in 0..1; e.g. pure
                    // green gives 0.7154.
                    var intensity = (fColor.Red * 0.2125f) + (fColor.Green * 0.7154f) + (fColor.Blue * 0.0721f);
                    grayScale.SetFloatIntensity(col, row, intensity);
                }
            }

            return grayScale;
        }

        /// <summary>
        /// Crops from the current RgbPlanes image and returns a new RgbPlanes image instance.
        /// </summary>
        /// <param name="rect">Rectangle to cop from.</param>
        /// <returns>New,smaller RgbPlanes image.</returns>
        public RgbPlanes Crop(IntRectangle rect)
        {
            var image = new RgbPlanes(rect.Width, rect.Height);

            var top = rect.Top;
            var bottom = rect.Top + rect.Height;
            var left = rect.Left;
            var right = rect.Left + rect.Width;

            for (var y = top; y < bottom; ++y)
            {
                for (var x = left; x < right; ++x)
                {
                    var fColor = GetFloatColor(x, y, false);
                    image.SetFloatColor(x - left, y - top, fColor);
                }
            }

            return image;
        }

        /// <summary>
        /// Binarizes the current image here and returns as an int[][] array.
        /// </summary>
        /// <param name="image">Image to be used.</param>
        /// <param name="binaryValue">Binarization value.</param>
        /// <param name="width">Width of resulting image.</param>
        /// <param name="height">Height of resulting image.</param>
        public static void Binarize(int[][] image, int binaryValue, int width, int height)
        {
            for (var row = 0; row < height; ++row)
            {
                for (var col = 0; col < width; ++col)
                {
                    if (image[row][col] != 0)
                        image[row][col] = binaryValue;
                }
            }
        }

        /// <summary>
        /// Rotates on int map image to the desired angle.  The angle should be a positive integer.  Positive angles
        /// will yield counter clockwise rotation, negative values will yield the opposite direction.
        /// </summary>
        /// <param name="image">The image to be rotated.</param>
        /// <param name="width">The width of the resulting image.</param>
        /// <param name="height">The height of the resulting image.</param>
        /// <param name="angle">The angle of rotation.</param>
        /// <param name="isRgb">True if this is a RGB image.</param>
        /// <returns>Rotated image.</returns>
        public static int[][] RotateImage(int[][] image,
                                          int width,
                                          int height,
                                          float angle,
                                          bool isRgb)
        {
            if (image == null)
                return null;

            var newImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(width, height);

            var srcMidX = (width - 1) / 2.0;
            var srcMidY = (height - 1) / 2.0;

            var dstWidth = width;
            var dstHeight = height;

            var destMidX = (dstWidth - 1) / 2.0;
            var destMidY = (dstHeight - 1) / 2.0;

            // convert from degrees to radians
            var radAngle = Angle.DegToRad(-angle);
            var cosAngle = Math.Cos(radAngle);
            var sinAngle = Math.Sin(radAngle);

            const byte oobColor = 0;

            var bottomRow = height - 1;
            var rightColumn = width - 1;

            var dstY = -destMidY;

            for (var row = 0; row < dstHeight; ++row, dstY += 1.0)
            {
                // Row-only terms of the inverse rotation, hoisted out of the column loop; adding
                // the source centre moves back from centred to array coordinates.
                var iyV = sinAngle * dstY + srcMidX;
                var iyH = cosAngle * dstY + srcMidY;

                var dstX = -destMidX;
                for (var col = 0; col < dstWidth; ++col, dstX += 1.0)
                {
                    // get the right pixels
                    var srcExact_X = iyV + cosAngle * dstX;
                    var srcExact_Y = iyH - sinAngle * dstX;

                    // convert to integer coordinates
                    var nearestX = (int)srcExact_X;
                    var nearestY = (int)srcExact_Y;

                    if ((nearestX < 0) || (nearestY < 0) || (nearestX >= width) || (nearestY >= height))
                    {
                        newImage[row][col] = oobColor;
                    }
                    else
                    {
                        // get the interpolation factors
                        var nearestX_next = nearestX == rightColumn ? nearestX : nearestX + 1;
                        var nearestY_next = nearestY == bottomRow ? nearestY : nearestY + 1;

                        double distX;
                        if ((distX = srcExact_X - nearestX) < 0.0)
                            distX = 0.0;

                        var distComplementX = 1.0 - distX;

                        double distY;
                        if ((distY = srcExact_Y - nearestY) < 0.0)
                            distY = 0.0;

                        var distComplementY = 1.0 - distY;

                        // bilinear interpolation
                        var nnColor = image[nearestY][nearestX];
                        var pnColor = image[nearestY][nearestX_next];
                        var npColor = image[nearestY_next][nearestX];
                        var ppColor = image[nearestY_next][nearestX_next];

                        Color.GetArgbFromColor(nnColor, out var nA, out var nR, out var nG, out var nB);
                        Color.GetArgbFromColor(pnColor, out var pnA, out var pnR, out var pnG, out var pnB);
                        Color.GetArgbFromColor(npColor, out var npA, out var npR, out var npG, out var npB);
                        Color.GetArgbFromColor(ppColor, out var ppA, out var ppR, out var ppG, out var ppB);

                        // Each ARGB channel is interpolated separately; the weights sum to 1, so
                        // the result stays within 0..255 before the byte cast truncates it.
                        var finalR = (byte)((distComplementY) * (distComplementX * nR + distX * pnR) + (distY) * (distComplementX * npR + distX * ppR));
                        var finalG = (byte)((distComplementY) * (distComplementX * nG + distX * pnG) + (distY) * (distComplementX * npG + distX * ppG));
                        var finalB = (byte)((distComplementY) * (distComplementX * nB + distX * pnB) + (distY) * (distComplementX * npB + distX * ppB));
                        var finalA = (byte)((distComplementY) * (distComplementX * nA + distX * pnA) + (distY) * (distComplementX * npA + distX * ppA));

                        newImage[row][col] = Color.GetColorFromArgb(finalA, finalR, finalG, finalB);
                    }
                }
            }

            return newImage;
        }

        /// <summary>
        /// Rotates on RgbPlanes image to the desired angle.  The angle should be a positive integer.  Positive angles
        /// will yield counter clockwise rotation, negative values will yield the opposite direction.
        /// </summary>
        /// <param name="angle">The angle of rotation.</param>
        /// <param name="isRgb">True if rgb image, false if lab image.</param>
        /// <returns>RgbPlanes image.</returns>
        public RgbPlanes Rotate(float angle, bool isRgb)
        {
            // Same inverse-mapping scheme as the int-map version, applied to float channels.
            var newImage = new RgbPlanes(Width, Height);

            var srcMidX = (Width - 1) / 2.0;
            var srcMidY = (Height - 1) / 2.0;

            var dstWidth = newImage.Width;
            var dstHeight = newImage.Height;

            var destMidX = (dstWidth - 1) / 2.0;
            var destMidY = (dstHeight - 1) / 2.0;

            // convert from degrees to radians
            var radAngle = Angle.DegToRad(-angle);
            var cosAngle = Math.Cos(radAngle);
            var sinAngle = Math.Sin(radAngle);

            // Uncovered pixels become 0,0,0 in whatever colour space the planes hold.
            var oobColor = new FloatColor(0, 0, 0, false);

            var bottomRow = Height - 1;
            var rightColumn = Width - 1;

            var dstY = -destMidY;

            for (var row = 0; row < dstHeight; ++row, dstY += 1.0)
            {
                var iyV = sinAngle * dstY + srcMidX;
                var iyH = cosAngle * dstY + srcMidY;

                var dstX = -destMidX;
                for (var col = 0; col < dstWidth; ++col, dstX += 1.0)
                {
                    // get the right pixels
                    var srcExact_X = iyV + cosAngle * dstX;
                    var srcExact_Y = iyH - sinAngle * dstX;

                    // convert to integer coordinates
                    var nearestX = (int)srcExact_X;
                    var nearestY = (int)srcExact_Y;

                    if ((nearestX < 0) || (nearestY < 0) || (nearestX >= Width) || (nearestY >= Height))
                    {
                        newImage.SetFloatColor(col, row, oobColor);
                    }
                    else
                    {
                        // get the interpolation factors
                        var nearestX_next = nearestX == rightColumn ? nearestX : nearestX + 1;
                        var nearestY_next = nearestY == bottomRow ? nearestY : nearestY + 1;

                        double distX;
                        if ((distX = srcExact_X - nearestX) < 0.0)
                            distX = 0.0;

                        var distComplementX = 1.0 - distX;

                        double distY;
                        if ((distY = srcExact_Y - nearestY) < 0.0)
                            distY = 0.0;

                        var distComplementY = 1.0 - distY;

                        // bilinear interpolation
                        var nnColor = GetFloatColor(nearestX, nearestY, false);
                        var pnColor = GetFloatColor(nearestX_next, nearestY, false);
                        var npColor = GetFloatColor(nearestX, nearestY_next, false);
                        var ppColor = GetFloatColor(nearestX_next, nearestY_next, false);

                        var finalR = (float)((distComplementY) * (distComplementX * nnColor.Red + distX * pnColor.Red) + (distY) * (distComplementX * npColor.Red + distX * ppColor.Red));
                        var finalG = (float)((distComplementY) * (distComplementX * nnColor.Green + distX * pnColor.Green) + (distY) * (distComplementX * npColor.Green + distX * ppColor.Green));
                        var finalB = (float)((distComplementY) * (distComplementX * nnColor.Blue + distX * pnColor.Blue) + (distY) * (distComplementX * npColor.Blue + distX * ppColor.Blue));

                        // RGB results are clamped to 0..1, Lab results to the Lab channel limits.
                        var bestColor = isRgb ? new FloatColor(finalR, finalG, finalB, true) : FloatColor.GetNewLabColor(finalR, finalG, finalB, true);
                        newImage.SetFloatColor(col, row, bestColor);
                    }
                }
            }

            return newImage;
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// True when the two colours lie within the threshold of each other, measured as the
        /// straight-line distance between them in RGB (the distance RgbScatterPlot sorts by).
        /// </summary>
        public static bool IsColorinRange(FloatColor color1, FloatColor color2, float threshold)
        {
            float dr = color1.Red - color2.Red;
            float dg = color1.Green - color2.Green;
            float db = color1.Blue - color2.Blue;
            return Math.Sqrt(dr * dr + dg * dg + db * db) <= threshold;
        }
        /// <summary>
        /// newSize is a scale factor, e.g. 100x50 at 0.5 gives 50x25. A factor that rounds a side
        /// to zero makes the ratio infinite or NaN.
        /// </summary>
        public static RgbPlanes ResizeNearestNeighbor(RgbPlanes image, double newSize)
        {
            if (image == null)
                return null;

            var imageHeight = image.Height;
            var imageWidth = image.Width;

            var nHeight = SktMath.RoundDoubleToInt(imageHeight * newSize);
            var nWidth = SktMath.RoundDoubleToInt(imageWidth * newSize);

            // Source pixel per output pixel is round(i * ratio); for width 10 scaled to 4 the
            // ratio is 2.5 and columns 0, 3, 5, 8 are taken (given round-half-away or half-even).
            // Rounding can reach the source size when upscaling by odd amounts, so the last index
            // may fall outside.
            var widthRatio = (double)imageWidth / nWidth;
            var heightRatio = (double)imageHeight / nHeight;

            var columnTable = new int[nWidth];
            for (var i = 0; i < nWidth; ++i)
            {
                columnTable[i] = SktMath.RoundDoubleToInt(i * widthRatio);
            }

            var rowTable = new int[nHeight];
            for (var i = 0; i < nHeight; ++i)
            {
                rowTable[i] = SktMath.RoundDoubleToInt(i * heightRatio);
            }

            var resizedImage = new RgbPlanes(nWidth, nHeight);

            for (var row = 0; row < nHeight; ++row)
            {
                var imageRowWidth = rowTable[row];

                for (var col = 0; col < nWidth; ++col)
                {
                    var imageColHeight = columnTable[col];
                    // Despite the variable names, columnTable gives the source x and rowTable the
                    // source y. This read clamps channel values to 0..1.
                    resizedImage.SetFloatColor(col, row, image.GetFloatColor(imageColHeight, imageRowWidth));
                }
            }

            return resizedImage;
        }

        /// <summary>
        /// Creates a deep copy of an int W/H array map.  Should be used when
        /// we want to calculate a new image map from the source *and* preserve
        /// the original one.
        /// </summary>
        /// <param name="image">Image to be copied.</param>
        /// <param name="width">Width of image.</param>
        /// <param name="height">Height of image</param>
        /// <returns>New copy of array.</returns>
        public static int[][] CopyIntImage(int[][] image, int width, int height)
        {
            var copyImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(width, height);

            // make sure we haven't been passed a zero length image.
            if ((image == null) || (image.Length == 0) || (image[0].Length == 0))
                return copyImage;

            for (var row = 0; row < height; ++row)
            {
                var source = image[row];
                var destination = copyImage[row];
                // CopyTo throws if a source row is longer than width; shorter rows leave the rest
                // as zero.
                source.CopyTo(destination, 0);
            }

            return copyImage;
        }
        #endregion

        #region Public methods
        public bool IsPointInImageBounds(IntPoint point)
        {
            return IsPointInImageBounds(point.X, point.Y);
        }

        public bool IsPointInImageBounds(int x, int y)
        {
            return (x >= 0) && (x < Width) && (y >= 0) && (y < Height);
        }

        #endregion

        #region Private fields
        readonly float[][][] _image;
        #endregion
    }
}
