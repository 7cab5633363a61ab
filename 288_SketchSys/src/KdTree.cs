using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// A value found by KdTree.NearestNeighbor, with its distance from the point searched for.
    /// </summary>
    public class Entry<T>
    {
        public Entry(double distance, T value)
        {
            Distance = distance;
            Value = value;
        }

        public double Distance { get; }

        public T Value { get; }
    }

    /// <summary>
    /// A k-d tree of values at points of a given number of dimensions, with the distance measure
    /// left to the derived class (RgbScatterPlot's colour distance, Sketch.Busi's vertex map):
    /// PointDist between two points, PointRegionDist from a point to a box (zero inside it), which
    /// lets a search skip the subtrees that cannot hold a nearer point. With a size limit the
    /// oldest points are dropped once the tree holds more.
    /// </summary>
    public abstract class KdTree<T>
    {
        private class Node
        {
            public double[] Location;
            public T Value;
            public bool Removed;
            public Node Lower;
            public Node Upper;
            // The box holding this node's point and every point below it.
            public double[] Min;
            public double[] Max;
        }

        private readonly int _dimensions;
        private readonly int? _sizeLimit;
        private readonly Queue<Node> _order = new Queue<Node>();
        private Node _root;

        protected KdTree(int dimensions, int? sizeLimit)
        {
            _dimensions = dimensions;
            _sizeLimit = sizeLimit;
        }

        /// <summary>
        /// The number of points held.
        /// </summary>
        public int Size { get { return _order.Count; } }

        protected abstract double PointDist(double[] p1, double[] p2);

        protected abstract double PointRegionDist(double[] point, double[] min, double[] max);

        public void AddPoint(double[] location, T value)
        {
            var node = new Node
            {
                Location = (double[])location.Clone(),
                Value = value,
                Min = (double[])location.Clone(),
                Max = (double[])location.Clone()
            };
            if (_root == null)
            {
                _root = node;
            }
            else
            {
                Node cur = _root;
                int depth = 0;
                while (true)
                {
                    Widen(cur, location);
                    int d = depth % _dimensions;
                    if (location[d] < cur.Location[d])
                    {
                        if (cur.Lower == null) { cur.Lower = node; break; }
                        cur = cur.Lower;
                    }
                    else
                    {
                        if (cur.Upper == null) { cur.Upper = node; break; }
                        cur = cur.Upper;
                    }
                    depth++;
                }
            }
            _order.Enqueue(node);
            if (_sizeLimit.HasValue && _order.Count > _sizeLimit.Value)
            {
                // The oldest point stays in the tree's structure but is no longer found.
                _order.Dequeue().Removed = true;
            }
        }

        /// <summary>
        /// The count nearest values to location, nearest first (also when sequentialSorting is
        /// false); fewer when the tree holds fewer points.
        /// </summary>
        public List<Entry<T>> NearestNeighbor(double[] location, int count, bool sequentialSorting)
        {
            var found = new List<Entry<T>>(count);
            if (count > 0)
            {
                Search(_root, location, count, found);
            }
            return found;
        }

        private void Search(Node node, double[] location, int count, List<Entry<T>> found)
        {
            if (node == null)
                return;
            if (found.Count == count && PointRegionDist(location, node.Min, node.Max) > found[found.Count - 1].Distance)
                return;

            if (!node.Removed)
            {
                double dist = PointDist(location, node.Location);
                if (found.Count < count || dist < found[found.Count - 1].Distance)
                {
                    int at = found.Count;
                    while (at > 0 && found[at - 1].Distance > dist)
                        at--;
                    found.Insert(at, new Entry<T>(dist, node.Value));
                    if (found.Count > count)
                        found.RemoveAt(found.Count - 1);
                }
            }

            // The child on the point's side first, as it more likely holds the nearer points.
            Node first = node.Lower, second = node.Upper;
            if (first != null && second != null &&
                PointRegionDist(location, second.Min, second.Max) < PointRegionDist(location, first.Min, first.Max))
            {
                first = node.Upper;
                second = node.Lower;
            }
            Search(first, location, count, found);
            Search(second, location, count, found);
        }

        private static void Widen(Node node, double[] location)
        {
            for (int i = 0; i < location.Length; i++)
            {
                if (location[i] < node.Min[i]) node.Min[i] = location[i];
                if (location[i] > node.Max[i]) node.Max[i] = location[i];
            }
        }
    }
}
