/*
 * A region quadtree for rectangle-bounded items: each item is stored in the deepest node whose
 * bounds fully contain its rectangle, so items straddling a split stay in the parent. Nodes split
 * into four equal quadrants lazily on their first add, unless their area is at most MinQuadArea.
 * Queries collect matching items from a node and descend only into non-empty children that overlap
 * the query, taking a whole subtree without tests when the query covers it.
 */
using Sketch.CoreInterface;
using System.Collections.Generic;

namespace Sketch.Sys
{
    public class SketchQuadTree<T> : IDumpableObject where T :IQuadTreeItem
    {
        private SketchQuadTreeNode<T> _root;

        private SketchRect _bounds;

        public double MinQuadArea { get; private set; }

        public SketchQuadTree(SketchRect rectangle, double minQuadArea)
        {
            // The minimum area is capped at the full area, so a rectangle smaller than minQuadArea
            // yields a root that never splits.
            if (rectangle.Width * rectangle.Height < minQuadArea)
                minQuadArea = rectangle.Width * rectangle.Height;
            MinQuadArea = minQuadArea;
            _bounds = rectangle;
            _root = new SketchQuadTreeNode<T>(_bounds, this);
        }

        public void Add(T item)
        {
            _root.Add(item);
        }

        public List<T> GetItems(SketchRect area)
        {
            return _root.GetItems(area);
        }

        public class SketchQuadTreeNode<T1> where T1 : IQuadTreeItem
        {
            /// <summary>
            /// Empty means a rectangle with both sides non-positive, or a node with no children and
            /// no items; a node that has split but holds nothing below still counts as non-empty.
            /// </summary>
            public bool IsEmpty { get { return IsEmptyRect(_bounds) || (_nodes.Count == 0 && _items.Count == 0); } }

            public SketchRect Bounds { get { return _bounds; } }

            public List<T1> SubTreeContents
            {
                get
                {
                    List<T1> contents = new List<T1>();
                    foreach (var node in _nodes)
                        contents.AddRange(node.SubTreeContents);
                    contents.AddRange(Items); //also get the leaf but not any parent
                    return contents;
                }
            }

            public List<T1> Items { get { return _items; } }

            private List<T1> _items = new List<T1>();

            private List<SketchQuadTreeNode<T1>> _nodes = new List<SketchQuadTreeNode<T1>>(4);

            private SketchRect _bounds;
            private SketchQuadTree<T1> _tree;

            public SketchQuadTreeNode(SketchRect bounds, SketchQuadTree<T1> tree)
            {
                _bounds = bounds;
                _tree = tree;
            }

            public List<T1> GetItems(SketchRect queryArea)
            {
                List<T1> values = new List<T1>();

                foreach (T1 item in Items)
                {
                    if (IntersectsWith(queryArea, item.QuadTreeRectangle))
                        values.Add(item);
                }

                foreach (var node in _nodes)
                {
                    if (!node.IsEmpty)
                    {
                        if (Contains(node.Bounds, queryArea))
                        {
                            values.AddRange(node.GetItems(queryArea));
                            // A query lying wholly inside one child ends the loop, so the
                            // remaining siblings are not examined.
                            break;
                        }
                        else if (Contains(queryArea, node.Bounds))
                            values.AddRange(node.SubTreeContents);
                        else if (IntersectsWith(node.Bounds, queryArea))
                            values.AddRange(node.GetItems(queryArea));
                    }
                }

                return values;
            }

            public void Add(T1 item)
            {
                // Items whose rectangle is not fully inside this node's bounds are dropped without
                // notice; at the root this means the item is never stored.
                if (!(Contains(_bounds, item.QuadTreeRectangle)))
                    return;

                // A node at or below the minimum area keeps no children, so the loop below finds
                // nothing and the item lands in Items; the split check repeats on each add to such
                // a node.
                if (_nodes.Count == 0)
                    CreateSubNodes();

                foreach (var node in _nodes)
                {
                    if (Contains(node.Bounds, item.QuadTreeRectangle))
                    {
                        node.Add(item);
                        return;
                    }
                }
                Items.Add(item);
            }

            private void CreateSubNodes()
            {
                if (_bounds.Height * _bounds.Width <= _tree.MinQuadArea)
                    return;

                double halfWidth = (_bounds.Width / 2.0);
                double halfHeight = (_bounds.Height / 2.0);
                _nodes.Add(new SketchQuadTreeNode<T1>(new SketchRect(_bounds.X, _bounds.Y, halfWidth, halfHeight), _tree));
                _nodes.Add(new SketchQuadTreeNode<T1>(new SketchRect(_bounds.X, _bounds.Y + halfHeight, halfWidth, halfHeight), _tree));
                _nodes.Add(new SketchQuadTreeNode<T1>(new SketchRect(_bounds.X + halfWidth, _bounds.Y, halfWidth, halfHeight), _tree));
                _nodes.Add(new SketchQuadTreeNode<T1>(new SketchRect(_bounds.X + halfWidth, _bounds.Y + halfHeight, halfWidth, halfHeight), _tree));
            }

            /// <summary>
            /// Strict comparisons: rectangles that only share an edge do not intersect, whereas
            /// Contains below is inclusive, so a rectangle contains itself.
            /// </summary>
            public static bool IntersectsWith(SketchRect rect, SketchRect other)
            {
                return (other.X < rect.X + rect.Width) &&
                       (rect.X < other.X + other.Width) &&
                       (other.Y < rect.Y + rect.Height) &&
                       (rect.Y < other.Y + other.Height);
            }
            public static bool Contains(SketchRect rect, SketchRect other)
            {
                return (rect.X <= other.X) &&
                       ((other.X + other.Width) <= (rect.X + rect.Width)) &&
                       (rect.Y <= other.Y) &&
                       ((other.Y + other.Height) <= (rect.Y + rect.Height));
            }
            public static bool IsEmptyRect(SketchRect rect)
            {
                return (rect.Width <= 0) && (rect.Height <= 0);
            }
        }
    }
}
