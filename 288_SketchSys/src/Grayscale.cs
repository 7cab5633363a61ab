/*
 * Holds a grayscale image as a jagged array of float intensities, indexed by row (y) and then by
 * column (x). Values stored through SetFloatIntensity are clamped to 0..1. The WithoutBoundsCheck
 * setters and the copy constructor store values unchanged.
 */
using System.Collections.Generic;
using Sketch.CoreInterface;

namespace Sketch.Sys
{
    public class Grayscale
    {
        private float[][] _image = null;

        /// <summary>
        /// Copies pixel by pixel through the unclamped setter, so intensities outside 0..1 in the
        /// source are kept in the copy.
        /// </summary>
        public Grayscale(Grayscale grayscale)
        {
            int w = grayscale.Width;
            int h = grayscale.Height;
            _image = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(w,h);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    IntPoint pt = new IntPoint(x,y);
                    float intensity = grayscale.GetFloatIntensity(pt);
                    SetFloatIntensityWithoutBoundsCheck(pt, intensity);
                }
            }
        }

        public Grayscale(int width, int height)
        {
            _image = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane( width, height);
        }

        /// <summary>
        /// Height is the number of rows, or 0 when no array exists.
        /// </summary>
        public int Height => _image?.Length ?? 0;

        /// <summary>
        /// Width is read from the first row only, so every row is taken to have that length.
        /// </summary>
        public int Width => _image[0]?.Length ?? 0;

        public float GetFloatIntensity(IntPoint point)
        {
            return _image[point.Y][point.X];
        }

        public float GetFloatIntensity(int x, int y)
        {
            return _image[y][x];
        }

        /// <summary>
        /// Clamps the value to 0..1 before storing it: 1.3 is stored as 1 and -0.2 as 0.
        /// </summary>
        public void SetFloatIntensity(int x, int y, float intensity)
        {
            float realIntensity = intensity;
            if (intensity < 0)
            {
                realIntensity = 0;
            }
            else if (intensity > 1)
            {
                realIntensity = 1;
            }

            _image[y][x] = realIntensity;
        }

        public void SetFloatIntensityWithoutBoundsCheck(IntPoint point, float intensity)
        {
            SetFloatIntensityWithoutBoundsCheck(point.X, point.Y, intensity);
        }

        /// <summary>
        /// Stores the intensity exactly as given, with no clamping.
        /// </summary>
        public void SetFloatIntensityWithoutBoundsCheck(int x, int y, float intensity)
        {
            _image[y][x] = intensity;
        }

        /// <summary>
        /// Returns one intensity per point, in the same order as the list. An empty list gives an
        /// empty array.
        /// </summary>
        public float[] CollectGrayscalePixelValues(List<IntPoint> points)
        {
            float[] pixels = new float[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                pixels[i] = GetFloatIntensity(points[i]);
            }

            return pixels;
        }
    }
}
