/*
 * Inner node of a color octree that splits its box at the midpoints of its three ranges into eight
 * child boxes. The children are created on the first AddColor: Octant leaves when this node has
 * reached stopDepth, otherwise Octants one level deeper. Colors therefore descend until they land
 * in a leaf. The query methods recurse through the same array, collecting colors, leaves over a
 * count threshold, per-leaf counts, or the leaf whose range holds a given color.
 */
using System.Collections.Generic;
using System.Reflection;
using Sketch.Sys;

namespace Sketch.Sys
{
    [DefaultMember("Item")]
    internal class Octants : IRgbCubeComponent
    {
        #region Public methods
        public Octants(int currentDepth, double xMin, double xMax, double yMin, double yMax, double zMin, double zMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
            ZMin = zMin;
            ZMax = zMax;

            // The split points are computed once here from RgbCube.GetRangeMid. Later changes to
            // the bound properties do not move them.
            _xMid = RgbCube.GetRangeMid(XMin, XMax);
            _yMid = RgbCube.GetRangeMid(YMin, YMax);
            _zMid = RgbCube.GetRangeMid(ZMin, ZMax);
            _depth = currentDepth;
        }

        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }

        public void AddColor(ref float cc1, ref float cc2, ref float cc3, ref int totalCount, int stopDepth)
        {
            if (_subcubes == null)
            {
                // Children are built lazily, when the first color reaches this node, so branches
                // that no color reaches are never allocated.
                _subcubes = new IRgbCubeComponent[8];

                // Example with stopDepth 1: the root at depth 0 creates eight depth-1 Octants. The
                // one receiving the color is at depth 1, so it creates eight Octant leaves and
                // totalCount rises by 8.
                if (_depth >= stopDepth)
                {
                    // Index value 1 adds the upper x half, 2 the upper z half and 4 the upper y
                    // half. The leaf and inner layouts match, so a GetComponentAt index means the
                    // same box at every level.
                    _subcubes[0] = new Octant(ref totalCount, XMin, _xMid, YMin, _yMid, ZMin, _zMid);
                    _subcubes[1] = new Octant(ref totalCount, _xMid, XMax, YMin, _yMid, ZMin, _zMid);
                    _subcubes[2] = new Octant(ref totalCount, XMin, _xMid, YMin, _yMid, _zMid, ZMax);
                    _subcubes[3] = new Octant(ref totalCount, _xMid, XMax, YMin, _yMid, _zMid, ZMax);
                    _subcubes[4] = new Octant(ref totalCount, XMin, _xMid, _yMid, YMax, ZMin, _zMid);
                    _subcubes[5] = new Octant(ref totalCount, _xMid, XMax, _yMid, YMax, ZMin, _zMid);
                    _subcubes[6] = new Octant(ref totalCount, XMin, _xMid, _yMid, YMax, _zMid, ZMax);
                    _subcubes[7] = new Octant(ref totalCount, _xMid, XMax, _yMid, YMax, _zMid, ZMax);
                }
                else
                {
                    var newDepth = _depth + 1;

                    _subcubes[0] = new Octants(newDepth, XMin, _xMid, YMin, _yMid, ZMin, _zMid);
                    _subcubes[1] = new Octants(newDepth, _xMid, XMax, YMin, _yMid, ZMin, _zMid);
                    _subcubes[2] = new Octants(newDepth, XMin, _xMid, YMin, _yMid, _zMid, ZMax);
                    _subcubes[3] = new Octants(newDepth, _xMid, XMax, YMin, _yMid, _zMid, ZMax);
                    _subcubes[4] = new Octants(newDepth, XMin, _xMid, _yMid, YMax, ZMin, _zMid);
                    _subcubes[5] = new Octants(newDepth, _xMid, XMax, _yMid, YMax, ZMin, _zMid);
                    _subcubes[6] = new Octants(newDepth, XMin, _xMid, _yMid, YMax, _zMid, ZMax);
                    _subcubes[7] = new Octants(newDepth, _xMid, XMax, _yMid, YMax, _zMid, ZMax);
                }
            }

            // Ranges are inclusive at both ends, so a coordinate equal to a midpoint goes to the
            // first matching child in array order, which is the lower half. A color outside every
            // child's range is not stored.
            foreach (var octant in _subcubes)
            {
                if (IsColorWithinRange(ref cc1, ref cc2, ref cc3, octant))
                {
                    octant.AddColor(ref cc1, ref cc2, ref cc3, ref totalCount, stopDepth);
                    break;
                }
            }
        }

        public HashSet<FloatColor> GetColors()
        {
            var colorSet = new HashSet<FloatColor>();

            foreach (var subcube in _subcubes)
            {
                foreach (var color in subcube.GetColors())
                    colorSet.Add(color);
            }

            return colorSet;
        }

        public List<IRgbCubeComponent> GetConcentrations(int concentrationCountThreshold)
        {
            var concentrationList = new List<IRgbCubeComponent>();

            // A node that never received a color has no children and yields no concentrations.
            if (_subcubes == null)
                return new List<IRgbCubeComponent>(0);

            foreach (var sc in _subcubes)
            {
                concentrationList.AddRange(sc.GetConcentrations(concentrationCountThreshold));
            }

            return concentrationList;
        }

        public IRgbCubeComponent LookupOctantContainingColor(ref float labL, ref float labA, ref float labB)
        {
            // Returns null when nothing was ever added here or when no child range holds the
            // color. Otherwise it descends to the leaf, which returns itself.
            if (_subcubes == null)
                return null;

            foreach (var subcube in _subcubes)
            {
                if (IsColorWithinRange(ref labL, ref labA, ref labB, subcube))
                {
                    return subcube.LookupOctantContainingColor(ref labL, ref labA, ref labB);
                }
            }

            return null;
        }
        #endregion

        #region Private methods
        private static bool IsColorWithinRange(ref float cc1, ref float cc2, ref float cc3, IRgbCubeComponent rgbCubeComponent)
        {
            var inL = (cc1 >= rgbCubeComponent.XMin) && (cc1 <= rgbCubeComponent.XMax);
            var inA = (cc2 >= rgbCubeComponent.YMin) && (cc2 <= rgbCubeComponent.YMax);
            var inB = (cc3 >= rgbCubeComponent.ZMin) && (cc3 <= rgbCubeComponent.ZMax);

            return (inL && inA && inB);
        }

        public IRgbCubeComponent GetComponentAt(int index)
        {
            // Only indices 0 to 7 exist. The returned element is null until the first AddColor.
            if (index < 0 || index >= 8)
                throw new System.IndexOutOfRangeException();

            return _subcubes[index];
        }

        public string OctantId
        {
            get { return $"{XMin}{YMin}{ZMin}{XMax}{YMax}{ZMax}"; }
        }

        public List<double> GetOctantCounts()
        {
            var octantCounts = new List<double>();

            for (var i = 0; i < 8; ++i)
            {
                // A node with no children reports a single zero count, whereas an empty leaf
                // reports nothing.
                if (this._subcubes == null)
                    return new List<double>() {0};

                octantCounts.AddRange(this._subcubes[i].GetOctantCounts());
            }

            return octantCounts;
        }
        #endregion

        #region Private fields

        private IRgbCubeComponent[] _subcubes;
        private readonly int _depth;

        private readonly double _xMid;
        private readonly double _yMid;
        private readonly double _zMid;
        #endregion
    }
}
