/*
 * Leaf cell of the color octree. It keeps the colors dropped into its box in a HashSet, so colors
 * that are equal by Equals are stored once. It answers every lookup, concentration and count query
 * about itself.
 */
using System.Collections.Generic;

namespace Sketch.Sys
{
    internal class Octant : IRgbCubeComponent
    {
        #region Public methods
        public Octant(ref int totalCount, double xMin, double xMax, double yMin, double yMax, double zMin, double zMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
            ZMax = zMax;
            ZMin = zMin;
            // The shared ref counter counts leaves. Octants creates them eight at a time, so the
            // counter grows by 8 per split.
            ++totalCount;
        }

        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }

        public void AddColor(ref float cc1, ref float cc2, ref float cc3, ref int totalCount, int stopDepth)
        {
            // This only stores the color, because the parent Octants has already matched the
            // bounds. totalCount and stopDepth are not used here.
            _colors.Add(new FloatColor(cc1, cc2, cc3, false));
        }

        public HashSet<FloatColor> GetColors()
        {
            return _colors;
        }

        public List<IRgbCubeComponent> GetConcentrations(int concentrationCountThreshold)
        {
            // A leaf counts as a concentration once it holds at least the threshold number of
            // colors. With a threshold of 5, four colors give an empty list.
            if (_colors.Count < concentrationCountThreshold)
                return new List<IRgbCubeComponent>(0);

            return new List<IRgbCubeComponent>() { this };
        }

        public IRgbCubeComponent GetComponentAt(int index)
        {
            return this;
        }

        public string OctantId {
            get { return $"{XMin}{YMin}{ZMin}{XMax}{YMax}{ZMax}"; }
        }

        public List<double> GetOctantCounts()
        {
            if (_colors.Count == 0)
                return new List<double>(0);

            return new List<double>() { _colors.Count };
        }

        public IRgbCubeComponent LookupOctantContainingColor(ref float labL, ref float labA, ref float labB)
        {
            return this;
        }
        #endregion

        #region Private fields
        private readonly HashSet<FloatColor> _colors = new HashSet<FloatColor>();
        #endregion
    }
}
