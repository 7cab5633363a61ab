/*
 * Indexes one level's objects in a square quadtree of axis-aligned boxes, so a point or rectangle
 * look-up returns a short list of candidate IDs instead of every object. BuildTree walks the
 * level's children recursively and stores each object's padded box keyed by ID. It sizes a square
 * root from the union of those boxes and splits it into quadrants while a quadrant is wide enough
 * and holds enough objects, and every kept node keeps the IDs overlapping it. Multi-line labels
 * stay out of the tree and are tested directly at each look-up. PlanDisplay and HoverSelect draw
 * the node outlines and highlight those under a point.
 */
using System.Collections;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /// <summary>
    /// QuadTree base class
    /// </summary>
    public partial class QuadTree
    {
        /// <summary>
        /// Holds an object's ID and its XY box after padding by 5000 on X and Y. Because bc is
        /// passed by ref, the caller's box receives the same padding, so the tree bounds include
        /// it.
        /// </summary>
        private class SketchObj
        {
            public SktID ID { get; }
            public Rect Bounds { get; }
            public SketchObj( SktID id, ref BoundingCube bc)
            {
                ID = id;
                bc = bc.Expand(new PointD(5000, 5000, 0));
                Bounds = bc.GetRectXY();
            }
        }
        /// <summary>
        /// ID-keyed set: adding an ID already present replaces the earlier entry, so each object is
        /// stored once.
        /// </summary>
        private class SketchObjSet : IEnumerable<SketchObj>
        {
            private Dictionary<SktID, SketchObj> _list = new Dictionary<SktID, SketchObj>();
            public void Add(SketchObj item)
            {
                SktID id = item.ID;
                _list[id] = item;
            }
            public SketchObj GetByID(SktID id)
            {
                SketchObj item;

                if (_list.TryGetValue(id, out item))
                    return item;

                return null;
            }

            public IEnumerator<SketchObj> GetEnumerator()
            {
                return _list.Values.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _list.Values.GetEnumerator();
            }
        }

        /// <summary>
        /// Public and mutable; a node is only split when it holds at least this many IDs.
        /// </summary>
        public static int MinNumberOfObjectsPerNode = 6;
        /// <summary>
        /// A node no wider than this is never split further.
        /// </summary>
        private const double _minimumNodeSize = 15240;

        private QuadTree.Node _root = new QuadTree.Node();
        private List<Lbl> _multiLineLabels = new List<Lbl>();

        public QuadTree( Document doc, SktID selID, DisplayParams dp)
        {
            BuildTree(doc, selID, dp);
        }

        /// <summary>
        /// Rebuilds from scratch and leaves the tree empty when the level is missing or nothing has
        /// bounds. The root is a square whose side is the larger of the box's width and height,
        /// anchored at the box's left and top edges. Example: a box 30000 wide and 12000 high gives
        /// a 30000 square root reaching 18000 below the box.
        /// </summary>
        public void BuildTree( Document doc, SktID levelID, DisplayParams dp)
        {
            Clear();

            var pLevel = doc.GetByID<Level>(levelID);

            if (pLevel == null)
                return;

            var allObjs = new SketchObjSet();
            var bc = GetAllObjects(pLevel, allObjs, dp, _multiLineLabels);

            if (bc.IsEmpty())
                return;

            QuadTreeBounds = bc;

            // now calc a Rectangle that contains all these points.
            // to keep it evenly spaced in both dimensions, 
            // find the larger length, and then for both X and Y,

            double maxLen = bc.DeltaX;

            if (bc.DeltaY > maxLen)
                maxLen = bc.DeltaY;

            _root = new Node();

            // lo is *really* LHS!
            _root.bounds = new Rect(bc.LoX, bc.HiY, maxLen, maxLen);


            // The first four quadrants are cut around the root's centre, with the full side as the
            // width to halve.
            var center = _root.bounds.GetPolygon().GetCenterPoint();

            CreateNodes(_root, allObjs, center, maxLen, null);
        }

        /// <summary>
        /// Empties the nodes in place; the root object and QuadTreeBounds keep their values.
        /// </summary>
        public void Clear()
        {
            Clear(_root);
            _multiLineLabels.Clear();
        }
        public bool IsEmpty()
        {
            // The root's own ID list is not filled by CreateNodes, so only its children and the
            // label list decide emptiness.
            return _root.children.Count == 0 && _multiLineLabels.Count == 0;
        }

        public BoundingCube QuadTreeBounds { get; set; }

        /// <summary>
        /// Returns the IDs of the leaf holding pt plus any multi-line labels under pt, or null when
        /// neither exists. Without a label hit the leaf's own list is returned, so changes made by
        /// the caller alter the tree.
        /// </summary>
        public SktIDs FindCandidates( PointD pt, DisplayParams dp)
        {
            var node = InternalGetNode(_root, pt);

            // maybe this is a moving label?
            var labelIDs = InternalGetLabels(_multiLineLabels, pt, dp);

            if (labelIDs != null)
            {
                if (node != null)
                    labelIDs.AddRange(node.ids);

                return labelIDs;
            }

            if (node == null)
                return null;
            else
                return node.ids;
        }

        /// <summary>
        /// Merges the IDs of every leaf the rectangle overlaps, dropping duplicates since one
        /// object can sit in several leaves, then appends overlapping labels; labels are not
        /// indexed in the tree, so they can't repeat a leaf ID. Returns null when nothing is found.
        /// </summary>
        public SktIDs FindCandidates( Rect rect, DisplayParams dp)
        {
            List<Node> nodes = new List<Node>();

            InternalGetNodes(_root, rect, nodes);

            var labelIDs = InternalGetLabels(_multiLineLabels, rect, dp);

            HashSet<SktID> idStore = new HashSet<SktID>();

            foreach (QuadTree.Node node in nodes)
            {
                foreach (var id in node.ids)
                    idStore.Add(id);
            }

            var resultIDs = new SktIDs(idStore);

            if (labelIDs?.Count > 0)
                resultIDs.AddRange(labelIDs);

            if (resultIDs.Count == 0)
                return null;

            return resultIDs;
        }

        /// <summary>
        /// Gathers every object below the level and returns the box around them all (empty when
        /// there is none). Assumed, as no version holds it: objects are widened by the view's
        /// selection distance, so a click that selects an object finds it in the tree.
        /// </summary>
        private static BoundingCube GetAllObjects(Level level, SketchObjSet allObjs, DisplayParams dp, List<Lbl> multiLineLabels)
        {
            BoundingCube bc = BoundingCube.Empty;
            // selDist is 0 when there is no view, so objects are then indexed at their plain
            // bounds.
            double selDist = dp?.view != null ? dp.view.GetSelectionDistance() : 0.0;
            GetObjects(level, allObjs, ref bc, dp, multiLineLabels, selDist);
            return bc;
        }

        /// <summary>
        /// A multi-line label is kept aside and tested by its own bounds at each look-up
        /// (FindCandidates), as its size follows the view; any other object with bounds is indexed
        /// by its box widened by selDist, and the box (as SketchObj pads it) is added to bc.
        /// Assumed, as no version holds it.
        /// </summary>
        private static void GetOneObject(Base obj, SketchObjSet allObjs, ref BoundingCube bc, DisplayParams dp, List<Lbl> multiLineLabels, double selDist)
        {
            if (obj is Lbl lbl && lbl.IsMultiLine)
            {
                multiLineLabels.Add(lbl);
                return;
            }

            BoundingCube objBc = obj.GetBoundingCube(dp);
            if (objBc.IsEmpty())
                return;

            objBc = objBc.Expand(new PointD(selDist, selDist, 0));
            allObjs.Add(new SketchObj(obj.ID, ref objBc));
            bc = bc + objBc;
        }

        /// <summary>
        /// Depth-first walk: each child is indexed, then its own children, so objects nested at any
        /// depth are included.
        /// </summary>
        private static void GetObjects(Base sktetchObj, SketchObjSet allObjs, ref BoundingCube bc, DisplayParams dp, List<Lbl> multiLineLabels, double selDist)
        {
            var children = sktetchObj.AllChildren();

            foreach (var child in children)
            {
                GetOneObject(child, allObjs, ref bc, dp, multiLineLabels, selDist);
                GetObjects(child, allObjs, ref bc, dp, multiLineLabels, selDist);
            }
        }

        /// <summary>
        /// Builds the four quadrants of a node. A quadrant is kept only if some object overlaps it,
        /// and split again only if it is wider than _minimumNodeSize and holds at least
        /// MinNumberOfObjectsPerNode IDs. Each quadrant tests only its parent's IDs, so lists
        /// shrink down the tree. Example: a 20000 quadrant with 8 IDs splits into 10000 quadrants,
        /// which are below the limit and become leaves.
        /// </summary>
        private static void CreateNodes( Node parentNode, SketchObjSet allObjs, PointD center, double width, SktIDs parentIDs)
        {
            for (int i = 0; i < (int)QuadLocation.Max; i++)
            {
                Node node = CreateNode(center, width, (QuadLocation)i);

                var ids = new SktIDs();
                bool isNodeNotEmpty = NodeHasData(node, allObjs, ids, parentIDs);

                if (node.bounds.Width > QuadTree._minimumNodeSize      // don't cut too small
                    && isNodeNotEmpty
                    && ids.Count >= QuadTree.MinNumberOfObjectsPerNode)  // should be based on screen DPI
                {
                    PointD nodeCenter = node.bounds.GetPolygon().GetCenterPoint();

                    CreateNodes(node, allObjs, nodeCenter, node.bounds.Width, ids);
                }

                if (isNodeNotEmpty)
                {
                    node.ids.AddRange(ids);
                    parentNode.children.Add(node);
                }
            }
        }

        /// <summary>
        /// Cuts one quarter of a square of side width centred on center; a Rect is given by its
        /// upper-left corner and size. Example: center (0,0) and width 100 give UpperLeft at (-50,
        /// 50) and BottomRight at (0, 0), each 50 wide.
        /// </summary>
        private static Node CreateNode( PointD center, double width, QuadLocation quad)
        {
            var node = new Node();

            double halfWidth = width * 0.5;

            switch (quad)
            {
                case QuadLocation.UpperLeft:
                    node.bounds = new Rect(center.X - halfWidth, center.Y + halfWidth, halfWidth, halfWidth);
                    break;
                case QuadLocation.UpperRight:
                    node.bounds = new Rect(center.X, center.Y + halfWidth, halfWidth, halfWidth);
                    break;
                case QuadLocation.BottomRight:
                    node.bounds = new Rect(center.X, center.Y, halfWidth, halfWidth);
                    break;
                case QuadLocation.BottomLeft:
                    node.bounds = new Rect(center.X - halfWidth, center.Y, halfWidth, halfWidth);
                    break;
            }

            return node;
        }

        /// <summary>
        /// Max is the quadrant count and bounds the loop in CreateNodes.
        /// </summary>
        private enum QuadLocation { UpperLeft, UpperRight, BottomRight, BottomLeft, Max }


        /// <summary>
        /// Nodes contain IDs only, due to size considerations.
        /// Two cases:
        /// 1. First call, root-level, where 'parentIDs' is null, indicating "all the objects in parentNode".
        /// 2. All subsequent calls, where we pass the IDs of the parent.
        /// </summary>
        /// <param name="parentIDs">null if at root node</param>
        private static bool NodeHasData(Node node, SketchObjSet allObjs, SktIDs ids, SktIDs parentIDs)
        {
            // Missing arguments make the node count as empty.
            if (node == null || allObjs == null || ids == null)
                return false;


            if (parentIDs == null)
            {
                foreach (var sketchObj in allObjs)
                {
                    if (node.bounds.Overlap(sketchObj.Bounds, 7.9375))
                    {
                        ids.Add(sketchObj.ID);
                    }
                }

                return ids.Count > 0;
            }

            foreach (SktID id in parentIDs)
            {
                // An ID that is not in the set is skipped.
                var sketchObj = allObjs.GetByID(id);

                if (sketchObj != null
                    && node.bounds.Overlap(sketchObj.Bounds, 7.9375))
                {
                    ids.Add(sketchObj.ID);
                }
            }

            return ids.Count > 0;
        }

        private class Node
        {
            /// <summary>
            /// Set by HoverSelect and read only when drawing.
            /// </summary>
            public bool selected;
            public Rect bounds = new Rect(0, 0, 0, 0);
            public List<Node> children = new List<Node>();
            public SktIDs ids = new SktIDs();
        }

        private static bool IsLeaf(Node node)
        {
            return node.children.Count == 0;
        }
        
        /// <summary>
        /// Descends through the first child containing pt down to a leaf. Returns null when no kept
        /// child on the path contains pt, as happens in a quadrant dropped for having no objects.
        /// </summary>
        private static Node InternalGetNode(Node node, PointD pt)
        {
            if (node.bounds.PointIn(pt) && IsLeaf(node))
            {
                return node;
            }

            for (int i = 0; i < node.children.Count; i++)
            {
                var child = node.children[i];

                if (child.bounds.PointIn(pt))
                {
                    return InternalGetNode(child, pt);
                }
            }

            return null;
        }
        
        /// <summary>
        /// Collects every leaf whose bounds overlap rect, descending only into children that
        /// overlap it.
        /// </summary>
        private static void InternalGetNodes(Node node, Rect rect, List<Node> nodes)
        {
            if (rect.Overlap(node.bounds) && IsLeaf(node))
            {
                nodes.Add(node);
            }

            foreach (Node child in node.children)
            {
                if (rect.Overlap(child.bounds))
                {
                    InternalGetNodes(child, rect, nodes);
                }
            }
        }
        
        /// <summary>
        /// Returns null rather than an empty list when no label is hit, which FindCandidates uses
        /// to tell the two cases apart.
        /// </summary>
        private static SktIDs InternalGetLabels(List<Lbl> labels, PointD pt, DisplayParams dp)
        {
            SktIDs ids = null;

            foreach (var lbl in labels)
            {
                if (lbl.IsPointIn(pt, dp))
                {
                    if (ids == null)
                        ids = new SktIDs();

                    ids.Add(lbl.ID);
                }
            }

            return ids;
        }

        private static SktIDs InternalGetLabels(List<Lbl> labels, Rect rect, DisplayParams dp)
        {
            SktIDs ids = null;

            foreach (var lbl in labels)
            {
                if (lbl.IsRectOverlap(rect, dp))
                {
                    if (ids == null)
                        ids = new SktIDs();

                    ids.Add(lbl.ID);
                }
            }

            return ids;
        }

        /// <summary>
        /// Recurses before clearing, so the lists of the whole subtree are emptied.
        /// </summary>
        private static void Clear( Node node)
        {
            foreach (Node child in node.children)
            {
                Clear(child);
            }

            node.children.Clear();

            node.ids.Clear();
        }

        public void PlanDisplay(DisplayParams dp)
        {
            InternalPlanDisplay(_root, dp);
        }

        /// <summary>
        /// Draws every node's square outline, selected ones solid red at width 2 and others dashed
        /// blue at width 1, recursing through all children.
        /// </summary>
        private static void InternalPlanDisplay( Node node, DisplayParams dp)
        {
            var poly = node.bounds.GetPolygon();

            dp.engine.SetZOrder(8);

            dp.engine.SetPenColor(node.selected ? SysCore.STDCOLOR_RED : SysCore.STDCOLOR_BLUE);
            dp.engine.SetLineWidth(node.selected ? 2 : 1);
            dp.engine.SetLineStyle(node.selected ? RenderLineStyle.RLS_SOLID : RenderLineStyle.RLS_DASH);

            dp.engine.Polygon(poly, RenderFillType.RFT_OUTLINE);

            // draw contents
            foreach (var child in node.children)
            {
                InternalPlanDisplay(child, dp);
            }
        }

        public void HoverSelect(DisplayParams dp, in UnProjectData ptData)
        {
            InternalHoverSelect(_root, dp, ptData);
        }

        /// <summary>
        /// Marks the node when pt is inside it and recurses only into children that contain pt, so
        /// the path down to the hovered leaf is highlighted.
        /// </summary>
        private static void InternalHoverSelect( Node node, DisplayParams dp, in UnProjectData ptData)
        {
            node.selected = false;

            if (node.bounds.PointIn(ptData.Pt))
            {
                node.selected = true;
            }

            foreach (var child in node.children)
            {
                if (child.bounds.PointIn(ptData.Pt))
                {
                    InternalHoverSelect(child, dp, ptData);
                }
            }
        }
    }
}
