using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Helper class for more accurate image rotation.
    /// </summary>
    /// <remarks>
    /// Written from its one caller (CropOp.DoAutoRotate in Sketch.UI.Logic), which no version of this
    /// class served: it builds the object from the grab-cut image, starts at the heaviest of
    /// <see cref="Weights"/>, steps through <see cref="Angles"/> and draws <see cref="GetLinesAtAngle"/>.
    /// Assumed here: the edge pixels of the grab-cut image (Sobel) are gathered into straight lines for
    /// every whole degree in (-45, 45] and at right angles to it (a building's sides run at right
    /// angles), each pixel to the one of the two directions nearer its own edge direction; an angle
    /// weighs the more, the more pixels share a line (sum of the squared pixel counts per line). The
    /// candidate angles are the angles that weigh more than their neighbours and at least a quarter of
    /// the heaviest. An angle is measured counter-clockwise as the image is seen.
    /// </remarks>
    public class ASV2RotateImage
    {
        // An angle weighing less than this share of the heaviest is no candidate.
        private const double MinPeakShare = 0.25;
        // An edge pixel weaker than this share of the strongest edge is not counted.
        private const double MinEdgeShare = 0.2;
        // Only this many lines are returned per angle, longest first.
        private const int MaxLinesPerAngle = 8;

        private readonly AerialSketchInterface _aerialSketch;
        private readonly double _minLinePixels;
        // Edge pixels of the grab-cut image: x, y and the edge's direction in degrees [0, 180).
        private readonly List<double[]> _edgePixels = new List<double[]>();

        /// <summary>
        /// The candidate rotation angles in degrees, in (-45, 45], in ascending order.
        /// </summary>
        public List<double> Angles { get; } = new List<double>();

        /// <summary>
        /// The weight of each angle of <see cref="Angles"/>, by index.
        /// </summary>
        public List<double> Weights { get; } = new List<double>();

        /// <summary>
        /// Finds the candidate angles of the grab-cut image of <paramref name="aerialSketch"/>.
        /// </summary>
        /// <param name="aerialSketch">Holds the grab-cut image and the image rectangle it was cut from.</param>
        /// <param name="skuPerPixel">Sketch units per image pixel; a line shorter than the default perimeter
        /// kink (3 feet) is not shown.</param>
        public ASV2RotateImage(AerialSketchInterface aerialSketch, double skuPerPixel)
        {
            _aerialSketch = aerialSketch;
            _minLinePixels = AerialSketchInterface.DefaultKinkInFeet * SkConstants.SKU_PER_FOOT / skuPerPixel;

            Grayscale gray = aerialSketch.GrabCutField.ToGrayscale();
            int width = gray.Width;
            int height = gray.Height;
            var gradients = new List<double[]>();
            double maxMagnitude = 0;
            for (int y = 1; y < height - 1; y++)
            {
                for (int x = 1; x < width - 1; x++)
                {
                    double gx = (gray.GetFloatIntensity(x + 1, y - 1) + 2 * gray.GetFloatIntensity(x + 1, y) + gray.GetFloatIntensity(x + 1, y + 1))
                              - (gray.GetFloatIntensity(x - 1, y - 1) + 2 * gray.GetFloatIntensity(x - 1, y) + gray.GetFloatIntensity(x - 1, y + 1));
                    double gy = (gray.GetFloatIntensity(x - 1, y + 1) + 2 * gray.GetFloatIntensity(x, y + 1) + gray.GetFloatIntensity(x + 1, y + 1))
                              - (gray.GetFloatIntensity(x - 1, y - 1) + 2 * gray.GetFloatIntensity(x, y - 1) + gray.GetFloatIntensity(x + 1, y - 1));
                    double magnitude = Math.Sqrt(gx * gx + gy * gy);
                    if (magnitude > 0)
                    {
                        gradients.Add(new[] { x, y, gx, gy, magnitude });
                        maxMagnitude = Math.Max(maxMagnitude, magnitude);
                    }
                }
            }
            foreach (double[] g in gradients)
            {
                if (g[4] >= maxMagnitude * MinEdgeShare)
                {
                    // The edge runs across the gradient; image y points down, so it is negated.
                    double direction = Angle.RadToDeg(Math.Atan2(-g[3], g[2])) + 90.0;
                    _edgePixels.Add(new[] { g[0], g[1], ((direction % 180.0) + 180.0) % 180.0 });
                }
            }

            // One weight per whole degree: index 0 holds -44, index 89 holds 45.
            var weights = new double[90];
            for (int i = 0; i < weights.Length; i++)
            {
                foreach (double[] run in GetRuns(i - 44).Values)
                {
                    weights[i] += run[0] * run[0];
                }
            }
            double maxWeight = weights.Max();
            for (int i = 0; i < weights.Length; i++)
            {
                double before = weights[(i + weights.Length - 1) % weights.Length];
                double after = weights[(i + 1) % weights.Length];
                if (weights[i] > 0 && weights[i] >= maxWeight * MinPeakShare && weights[i] >= before && weights[i] > after)
                {
                    Angles.Add(i - 44);
                    Weights.Add(weights[i]);
                }
            }
            // No edges: the one angle 0, which the caller takes as "no rotation needed".
            if (Angles.Count == 0)
            {
                Angles.Add(0.0);
                Weights.Add(0.0);
            }
        }

        /// <summary>
        /// Returns the longest lines of the grab-cut image that run at the angle of index
        /// <paramref name="angleIndex"/> in <see cref="Angles"/> or at right angles to it.
        /// </summary>
        /// <param name="angleIndex">Index into <see cref="Angles"/>.</param>
        /// <param name="toWorld">True: world points of the underlay's AnnoRect (for drawing);
        /// false: pixel points of the grab-cut image.</param>
        public List<LineSeg> GetLinesAtAngle(int angleIndex, bool toWorld)
        {
            var lines = new List<KeyValuePair<double, LineSeg>>();
            foreach (KeyValuePair<Tuple<double, int>, double[]> run in GetRuns(Angles[angleIndex]))
            {
                if (run.Value[0] < _minLinePixels)
                {
                    continue;
                }
                GetAxes(run.Key.Item1, out double ux, out double uy, out double nx, out double ny);
                int across = run.Key.Item2;
                var p0 = new PointD(across * nx + run.Value[1] * ux, across * ny + run.Value[1] * uy);
                var p1 = new PointD(across * nx + run.Value[2] * ux, across * ny + run.Value[2] * uy);
                lines.Add(new KeyValuePair<double, LineSeg>(run.Value[0], new LineSeg(p0, p1)));
            }
            lines.Sort((a, b) => b.Key.CompareTo(a.Key));

            var result = new List<LineSeg>();
            for (int i = 0; i < lines.Count && i < MaxLinesPerAngle; i++)
            {
                LineSeg line = lines[i].Value;
                result.Add(toWorld ? new LineSeg(ToWorld(line.P0), ToWorld(line.P1)) : line);
            }
            return result;
        }

        // Gathers the edge pixels into lines at the angle and at right angles to it: per direction and
        // whole-pixel distance across it, the pixel count and the first and last position along it.
        private Dictionary<Tuple<double, int>, double[]> GetRuns(double angle)
        {
            var runs = new Dictionary<Tuple<double, int>, double[]>();
            foreach (double[] p in _edgePixels)
            {
                double diff = Math.Abs(p[2] - (((angle % 180.0) + 180.0) % 180.0)) % 180.0;
                double lineAngle = Math.Min(diff, 180.0 - diff) <= 45.0 ? angle : angle + 90.0;
                GetAxes(lineAngle, out double ux, out double uy, out double nx, out double ny);
                var key = Tuple.Create(lineAngle, (int)Math.Round(p[0] * nx + p[1] * ny));
                double along = p[0] * ux + p[1] * uy;
                if (runs.TryGetValue(key, out double[] run))
                {
                    run[0]++;
                    run[1] = Math.Min(run[1], along);
                    run[2] = Math.Max(run[2], along);
                }
                else
                {
                    runs[key] = new[] { 1.0, along, along };
                }
            }
            return runs;
        }

        // Unit vectors along a line at the angle and across it, in image pixels (y down).
        private static void GetAxes(double angle, out double ux, out double uy, out double nx, out double ny)
        {
            double rad = Angle.DegToRad(angle);
            ux = Math.Cos(rad);
            uy = -Math.Sin(rad);
            nx = -uy;
            ny = ux;
        }

        // The grab-cut image was cut from GrabCutRect of the underlay and resized by ResizedImageScale.
        private PointD ToWorld(PointD cutPoint)
        {
            double scale = _aerialSketch.AnnoRect.ResizedImageScale;
            int x = _aerialSketch.GrabCutRect.Left + (int)(cutPoint.X / scale);
            int y = _aerialSketch.GrabCutRect.Top + (int)(cutPoint.Y / scale);
            return _aerialSketch.AnnoRect.ImagePtToWorldPt(x, y);
        }
    }
}
