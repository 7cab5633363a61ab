/*
 * Performs binary dilation and erosion on jagged integer images with a square structuring element,
 * and chains them into repeated dilate-then-erode passes. MorphImage treats any nonzero pixel as
 * set. Dilation stamps 255 (or -255) around set pixels onto an all-zero result, while erosion
 * copies the image and clears cells around each zero pixel. DilateErodeNTimes feeds each result
 * into the next call, using the default 3x3 element.
 */
namespace Sketch.Sys
{
    public class ImageMorphing
    {
        public enum MorphType
        {
            Dilate,
            Erode,
        }

        public static int[][] MorphImage(int[][] image, int[][] structuringElement, MorphType morphType, bool negate)
        {
            if (image == null)
            {
                return null;
            }

            // A null element becomes a 3x3 block of ones, so every neighbour within one pixel is
            // affected.
            if (structuringElement == null)
            {
                structuringElement = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(3, 3);

                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        structuringElement[i][j] = 1;
                    }
                }
            }

            var iRows = image.Length;
            // The column count comes from the first row, so the image needs at least one row, and
            // all rows must be the same length.
            var iCols = image[0].Length;

            var seRows = structuringElement.Length;
            var seCols = structuringElement[0].Length;

            // Only square elements with an odd side have a centre; any other shape returns the
            // input array itself, unprocessed.
            if (seRows != seCols || seRows % 2 == 0)
            {
                return image;
            }

            var resultImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(iCols, iRows);
            
            // Erosion starts from a copy and only clears pixels, whereas dilation starts from
            // zeros and only sets them.
            if (morphType == MorphType.Erode)
            {
                for (int i = 0; i < iRows; i++)
                {
                    image[i].CopyTo(resultImage[i], 0);
                }
            }

            // This is half the side, rounded down: 1 for a 3x3 element, giving a window one pixel
            // each way.
            var colStart = seCols / 2;

            for (int row = 0; row < iRows; row++)
            {
                for (int col = 0; col < iCols; col++)
                {
                    var value = image[row][col];

                    switch (morphType)
                    {
                        case MorphType.Dilate:
                            if (value == 0)
                            {
                                continue;
                            }

                            break;
                        case MorphType.Erode:
                            if (value != 0)
                            {
                                continue;
                            }

                            break;
                    }

                    // The window is clipped to the image; at row 0, col 5 of a 10x10 image with a
                    // 3x3 element, it spans rows 0..1 and cols 4..6.
                    var iRowIndex1 = row - colStart;
                    if (iRowIndex1 < 0)
                    {
                        iRowIndex1 = 0;
                    }

                    var iRowIndex2 = row + colStart;
                    if (iRowIndex2 >= iRows)
                    {
                        iRowIndex2 = iRows - 1;
                    }

                    var iColIndex1 = col - colStart;
                    if (iColIndex1 < 0)
                    {
                        iColIndex1 = 0;
                    }

                    var iColIndex2 = col + colStart;
                    if (iColIndex2 >= iCols)
                    {
                        iColIndex2 = iCols - 1;
                    }

                    for (int i = iRowIndex1; i <= iRowIndex2; i++)
                    {
                        for (int j = iColIndex1; j <= iColIndex2; j++)
                        {
                            // Element indices are measured from the clipped window's top-left, so
                            // at an edge the element is read from [0][0] rather than from its
                            // centre-aligned offset.
                            var seValue = structuringElement[i - iRowIndex1][j - iColIndex1];

                            switch (morphType)
                            {
                                case MorphType.Dilate:
                                    if (seValue > 0)
                                    {
                                        // negate only changes the value dilation writes; erosion
                                        // always writes 0.
                                        resultImage[i][j] = negate ? -255 : 255;
                                    }

                                    break;
                                case MorphType.Erode:
                                    if (seValue > 0)
                                    {
                                        resultImage[i][j] = 0;
                                    }

                                    break;
                            }
                        }
                    }
                }
            }

            return resultImage;
        }

        public static int[][] DilateErodeNTimes(int[][] image, int numberOfIterations, bool negate)
        {
            for (int i = 0; i < numberOfIterations; i++)
            {
                // A null image stays null through every call, and zero iterations return the input
                // unchanged.
                image = MorphImage(image, null, MorphType.Dilate, negate);
            }

            for (int i = 0; i < numberOfIterations; i++)
            {
                image = MorphImage(image, null, MorphType.Erode, negate);
            }

            return image;
        }
    }
}
