/*
 * Removes small white specks from a black-and-white threshold image inside the grab-cut rectangle.
 * The constructor copies that rectangle out of the full image into Cropped and into a second
 * bitmap. Nothing else happens until ImprovedThreshold is first read: it then runs a flood fill
 * over the full-size image and, in the copy, paints each 4-connected non-black region smaller than
 * MinCount pixels. RestoreBlackBorder is a separate static helper that puts a cropped image back
 * at its rectangle's offset in a canvas of the original size.
 */
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// This class fills in with black any small white pocket of the threshold image.
    /// </summary>
    public class ASV2Threshold
    {
        /// <summary>
        /// Full-size source image; it is only read, never written.
        /// </summary>
        private Bitmap _threshold;
        /// <summary>
        /// Cropped-size copy that DoSearch paints into; coordinates into it are offset by _rect's
        /// Left and Top.
        /// </summary>
        private Bitmap _improvedThreshold;
        private IntRectangle _rect;
        /// <summary>
        /// Full-image size, used to size the visited-pixel grid in InitializeClosed.
        /// </summary>
        private int _width;
        private int _height;
        /// <summary>
        /// Set after the first DoSearch so the search runs once.
        /// </summary>
        private bool _isInitialized;

        public ASV2Threshold(Bitmap threshold, IntRectangle grabCutRect)
        {
            // With a null image nothing is set up, and Cropped stays null.
            if (threshold == null)
            {
                return;
            }
            _threshold = threshold;
            _rect = grabCutRect;
            _width = _threshold.Width;
            _height = _threshold.Height;
            // With the default of 10, regions of 9 pixels or fewer are filled: a 3×3 pocket (9) is
            // filled, a 2×5 one (10) is kept. Changing MinCount has an effect only before
            // ImprovedThreshold is first read.
            MinCount = 10;
            InitializeImagesRemoveBlackBorder();
        }

        /// <summary>
        /// Use this for debugging.
        /// </summary>
        private void InitializeImagesKeepBlackBorder()
        {
            Cropped = new Bitmap(_width, _height);
            byte r = 0, g = 0, b = 0, a = 0;
            for (int i = _rect.Left; i < _rect.Right; i++)
            {
                for (int j = _rect.Top; j < _rect.Bottom; j++)
                {
                    _threshold.GetPixel(i, j, out r, out g, out b, out a);
                    Cropped.SetPixel(i, j, r, g, b, a);
                }
            }
            _improvedThreshold = new Bitmap(Cropped);
        }

        private void InitializeImagesRemoveBlackBorder()
        {
            // i runs over rows (y) and j over columns (x); each pixel moves by (-Left, -Top) so
            // the rectangle's corner lands at (0, 0). The rectangle must lie inside the threshold
            // image.
            Cropped = new Bitmap(_rect.Width, _rect.Height);
            byte r = 0, g = 0, b = 0, a = 0;
            for (int i = _rect.Top; i < _rect.Bottom; i++)
            {
                for (int j = _rect.Left; j < _rect.Right; j++)
                {
                    _threshold.GetPixel(j, i, out r, out g, out b, out a);
                    Cropped.SetPixel(j - _rect.Left, i - _rect.Top, r, g, b, a);
                }
            }
            // The improved image starts as a copy of Cropped and only receives filled pockets.
            _improvedThreshold = new Bitmap(Cropped);
        }

        /// <summary>
        /// After ASV2GrabCutThreshold there are small white pockets.
        /// The smallest pocket is MinCount - 1.
        /// </summary>
        public int MinCount { get; set; }

        /// <summary>
        /// Gets the improved threshold. The first call to this property is what ultimately does the work.
        /// </summary>
        public Bitmap ImprovedThreshold
        {
            get
            {
                if (!_isInitialized)
                {
                    DoSearch();
                    _isInitialized = true;
                }
                return _improvedThreshold;
            }
        }

        /// <summary>
        /// Gets the Cropped portion of the threshold, which could be used as input to ASV2RoofLines for faster computation.
        /// </summary>
        public Bitmap Cropped { get; private set; }

        private void DoSearch()
        {
            // closed is indexed [x][y] over the full image and marks visited pixels, so each pixel
            // joins at most one region.
            bool[][] closed = InitializeClosed();
            byte r = 0, g = 0, b = 0, a = 0;
            for (int i = _rect.Left; i < _rect.Right; i++)
            {
                for (int j = _rect.Top; j < _rect.Bottom; j++)
                {
                    if (closed[i][j])
                    {
                        continue;
                    }
                    // The flood runs over the rectangle of the full-size _threshold, and writes
                    // offset coordinates into _improvedThreshold, which is cropped to the rectangle.
                    _threshold.GetPixel(i, j, out r, out g, out b, out a);
                    // Black seeds are marked and skipped; only non-black pixels start a fill.
                    if (IsBlack(r, g, b, a))
                    {
                        closed[i][j] = true;
                        continue;
                    }
                    int count = 0;
                    int minX = int.MaxValue;
                    int maxX = int.MinValue;
                    int minY = int.MaxValue;
                    int maxY = int.MinValue;
                    List<int> blackList = new List<int>();
                    // Breadth-first fill over the four side neighbours; blackList keeps the x, y
                    // pairs of the region's non-black pixels so they can be repainted if the
                    // region is small.
                    Queue<int> queue = new Queue<int>();
                    queue.Enqueue(i);
                    queue.Enqueue(j);
                    while (queue.Count > 0)
                    {
                        // Coordinates are queued as x, y pairs. Neighbours are queued without
                        // bounds checks and skipped here when outside the rectangle.
                        int x = queue.Dequeue();
                        int y = queue.Dequeue();
                        if (x < _rect.Left || x >= _rect.Right || y < _rect.Top || y >= _rect.Bottom)
                        {
                            continue;
                        }
                        // A pixel can be queued up to four times, once from each neighbour; this
                        // check turns the later copies into no-ops.
                        if (closed[x][y])
                        {
                            continue;
                        }
                        closed[x][y] = true;
                        _threshold.GetPixel(x, y, out r, out g, out b, out a);
                        // Black neighbours are marked closed as well, so they never seed a fill
                        // later.
                        if (IsBlack(r, g, b, a))
                        {
                            continue;
                        }
                        count++;
                        minX = System.Math.Min(minX, x);
                        maxX = System.Math.Max(maxX, x);
                        minY = System.Math.Min(minY, y);
                        maxY = System.Math.Max(maxY, y);
                        blackList.Add(x);
                        blackList.Add(y);
                        queue.Enqueue(x + 1);
                        queue.Enqueue(y);
                        queue.Enqueue(x);
                        queue.Enqueue(y + 1);
                        queue.Enqueue(x - 1);
                        queue.Enqueue(y);
                        queue.Enqueue(x);
                        queue.Enqueue(y - 1);
                    }
                    // A region is counted only inside the rectangle, so a large area cut by the
                    // rectangle's edge can still fall under MinCount.
                    if (count < MinCount)
                    {
                        for (int c = 0; c < blackList.Count; c += 2)
                        {
                            // Writes, argument for argument, the values that IsBlack accepts as
                            // DoSearch calls it, shifted into the cropped bitmap's coordinates.
                            _improvedThreshold.SetPixel(blackList[c] - _rect.Left, blackList[c + 1] - _rect.Top, 255, 0, 0, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverse the cropping process.
        /// </summary>
        /// <param name="croppedImage"></param>
        /// <param name="originalWidth"></param>
        /// <param name="originalHeight"></param>
        /// <param name="cropRectangle"></param>
        /// <returns></returns>
        public static RgbPlanes RestoreBlackBorder(RgbPlanes croppedImage, int originalWidth, int originalHeight, IntRectangle cropRectangle)
        {
            // croppedImage must fit inside the original size at cropRectangle's offset; pixels
            // outside the rectangle keep the values a new RgbPlanes starts with.
            RgbPlanes result = new RgbPlanes(originalWidth, originalHeight);
            for (int y = 0; y < croppedImage.Height; y++)
            {
                for (int x = 0; x < croppedImage.Width; x++)
                {
                    FloatColor color = croppedImage.GetFloatColor(x, y);
                    result.SetFloatColor(x + cropRectangle.Left, y + cropRectangle.Top, color);
                }
            }
            return result;
        }

        private bool[][] InitializeClosed()
        {
            bool[][] closed = new bool[_width][];
            for (int i = 0; i < _width; i++)
            {
                closed[i] = new bool[_height];
            }
            return closed;
        }

        private static bool IsBlack(byte a, byte r, byte g, byte b)
        {
            return a == 255 && r == 0 && g == 0 && b == 0;
        }
    }
}
