/*
 * A tree view with its own multiple selection on top of a flicker-reduced base tree. The native
 * single selection is used only as a cursor; the real selection is a node list whose members get
 * highlight colours. Clicks pass through OnBeforeSelect: plain, Ctrl (toggle) and Shift (range
 * from an anchor node). Dragging on empty space draws a dashed rubber band and selects every node
 * whose bounds it touches. Two one-shot flags let OnBeforeSelect tell its own SelectedNode changes
 * apart from user actions. After any change the list is rebuilt by walking the whole tree, and
 * AfterSelect is raised with a null node when colours changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Core.Sys;
using Core.Win32;

namespace Core.UI
{
    /// <summary>
    /// Windows Flicker free tree
    /// </summary>
    public class NoFlickerTreeView : TreeView
    {
        #region WndProc

        /// <summary>
        /// Dropping WM_ERASEBKGND keeps the background from being cleared before each paint, which
        /// is what causes the flicker.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Suppress WM_ERASEBKGND messages
            if (m.Msg == (int)Msgs.WM_ERASEBKGND) return;
            base.WndProc(ref m);
        }

        #endregion
    }//end of NoFlickerTreeView

    /// <summary>
    /// A TreeView with a custom Highlite of the Treeview items 
    /// and multiple selection
    /// </summary>
    public class MultiSelectTreeView : NoFlickerTreeView
    {
        /// <summary>
        /// Minimum tree depth, with roots at 0, that a rubber band may select; clicks do not check
        /// it.
        /// </summary>
        int _highestLevelSelectionAllowed;
        /// <summary>
        /// Only stored and returned; the base HideSelection stays false.
        /// </summary>
        bool _hideSelection;
        /// <summary>
        /// Anchor for Shift ranges; kept unchanged by a range selection, so repeated Shift clicks
        /// extend from the same node.
        /// </summary>
        TreeNode _lastSelectedNode;
        /// <summary>
        /// Held in screen coordinates, because reversible frames are drawn on the screen; drawing
        /// the same frame again erases it.
        /// </summary>
        Rectangle _prevRubberBandRect;
        bool _prevRubberBandDrawn;
        /// <summary>
        /// One-shot flag: the next OnBeforeSelect comes from this class setting SelectedNode and is
        /// let through unprocessed.
        /// </summary>
        bool _nextSelectedNodeIsInternal;
        /// <summary>
        /// One-shot flag: the next OnBeforeSelect is cancelled.
        /// </summary>
        bool _cancelNextSelectedNode;
        bool _multiSelect;
        bool _readOnly;
        /// <summary>
        /// Client coordinates where the left button went down; one corner of the rubber band.
        /// </summary>
        Point _initialMouseDownPoint;
        bool _mouseDown;

        // keep our own list because the build in one seems flakey
        List<TreeNode> _selectedNodes = new List<TreeNode>();

        public MultiSelectTreeView()
        {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            _selectedNodes.Clear();
            _lastSelectedNode = null;

            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for the designer support
        /// </summary>
        private void InitializeComponent()
        {
            base.HideSelection = false; // needs to be false for to properly highlite multiple nodes
        }
        #endregion

        public bool HideSelection
        {
            get { return _hideSelection; }
            set { _hideSelection = value; }
        }

        public bool MultiSelect
        {
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        public int HighestLevelSelectionAllowed
        {
            get { return _highestLevelSelectionAllowed; }
            set { _highestLevelSelectionAllowed = value; }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so changes a caller makes to it change the
        /// selection. Returns null when nothing is selected.
        /// </summary>
        public List<TreeNode> GetSelectedNodes()
        {
            if (_multiSelect && _selectedNodes.Count > 0)
                return _selectedNodes;

            if (SelectedNode != null)
                return new List<TreeNode>() { SelectedNode };

            return null;
        }

        public void SetSelectedNodes(TreeNode[] nodes)
        {
            // The list is cleared without updating colours; the full rebuild below then highlights
            // the given nodes and clears the rest in one pass.
            ClearSelectedNodes(false);

            if (!_multiSelect)
            {
                // In single-select mode only the first node is used.
                if (nodes == null || nodes.Length == 0)
                    SelectedNode = null;
                else
                    SelectedNode = nodes[0];
            }
            else
            {
                if (nodes != null)
                    foreach (TreeNode node in nodes)
                        if (node != null)
                            _selectedNodes.Add(node);

                // Nodes not found in the tree are dropped by the rebuild; AfterSelect fires only
                // if a colour changed.
                if (UpdateSelectedNodes())
                    OnAfterSelect(new TreeViewEventArgs(null));
            }
        }

        public void ClearSelectedNodes()
        {
            ClearSelectedNodes(true);
        }

        /// <summary>
        /// It they call this, then they removed some nodes on thier own. 
        /// So we need to make sure that tme internal list is updated.
        /// </summary>
        public void NodesRemoved()
        {
            // The rebuild keeps only nodes it can still reach from Nodes, so removed nodes leave
            // the list.
            if (UpdateSelectedNodes())
                OnAfterSelect(new TreeViewEventArgs(null));
        }

        /// <summary>
        /// Besides the background colour, ReadOnly cancels every selection change and disables the
        /// rubber band.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                BackColor = _readOnly ? SystemColors.Control : SystemColors.Window;
            }
        }

        #region override Events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool done = false;

            if (_multiSelect && !_readOnly)
            {
                // The button was released without a MouseUp reaching this control, so the band is
                // finished as if it had one.
                if (_mouseDown && e.Button == MouseButtons.None)
                    OnMouseUpActions(e);

                if (_mouseDown)
                {
                    int x = e.X;

                    // The point is clamped to the client area, for example X -15 becomes 0 and X
                    // 500 becomes 300 when Right is 300.
                    if (x < 0)
                        x = 0;
                    else if (x > ClientRectangle.Right)
                        x = ClientRectangle.Right;

                    int y = e.Y;

                    if (y < 0)
                        y = 0;
                    else if (y > ClientRectangle.Bottom)
                        y = ClientRectangle.Bottom;

                    // Negative when dragging up or left; FixRect normalises the copy used for hit
                    // testing.
                    Size size = new Size(x - _initialMouseDownPoint.X, y - _initialMouseDownPoint.Y);

                    Rectangle selRect = new Rectangle(_initialMouseDownPoint, size);

                    // The old frame is drawn again to erase it before the new one is drawn.
                    if (_prevRubberBandDrawn)
                        ControlPaint.DrawReversibleFrame(_prevRubberBandRect, BackColor, FrameStyle.Dashed);

                    _prevRubberBandRect = new Rectangle(PointToScreen(_initialMouseDownPoint), size);
                    
                    ControlPaint.DrawReversibleFrame(_prevRubberBandRect, BackColor, FrameStyle.Dashed);
                    
                    // When the selection changed, the frame is not recorded as drawn, so the next
                    // move will not draw it again to erase it.
                    if (DoSelection(FixRect(selRect)))
                    {
                        _prevRubberBandDrawn = false;
                        done = true;
                    }
                    else
                        _prevRubberBandDrawn = true;
                }
                else if (_prevRubberBandDrawn)
                {
                    _prevRubberBandDrawn = false;
                    ControlPaint.DrawReversibleFrame(_prevRubberBandRect, BackColor, FrameStyle.Dashed);
                }
            }

            base.OnMouseMove(e);

            // Raised after the base handler so subscribers see the control after normal mouse-move
            // processing.
            if (done)
                OnAfterSelect(new TreeViewEventArgs(null));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_multiSelect && !_readOnly && e.Button == MouseButtons.Left)
            {
                _initialMouseDownPoint.X = e.X;
                _initialMouseDownPoint.Y = e.Y;
                _mouseDown = true;
                // Capture keeps mouse events coming while the pointer is dragged outside the
                // control.
                Capture = true;
            }
            
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            OnMouseUpActions(e);
            base.OnMouseUp(e);
        }

        protected void OnMouseUpActions(MouseEventArgs e)
        {
            if (_multiSelect && !_readOnly)
            {
                // A plain click, with no band drawn, on the node that is already SelectedNode is
                // sent through OnBeforeSelect by hand so the toggle logic also runs for it.
                if (e.Button == MouseButtons.Left && !_prevRubberBandDrawn)
                {
                    TreeNode node = GetNodeAt(e.X, e.Y);

                    if (SelectedNode != null && node == SelectedNode)
                        OnBeforeSelect(new TreeViewCancelEventArgs(SelectedNode, false, TreeViewAction.ByMouse));
                }

                _mouseDown = false;
                Capture = false;

                if (_prevRubberBandDrawn)
                {
                    _prevRubberBandDrawn = false;
                    ControlPaint.DrawReversibleFrame(_prevRubberBandRect, BackColor, FrameStyle.Dashed);
                }
            }
        }

        /// <summary>
        /// Dragging a node ends any rubber band, so the band and a node drag never run at once.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (_multiSelect && !_readOnly)
            {
                _mouseDown = false;
                Capture = false;

                if (_prevRubberBandDrawn)
                {
                    _prevRubberBandDrawn = false;
                    ControlPaint.DrawReversibleFrame(_prevRubberBandRect, BackColor, FrameStyle.Dashed);
                }
            }

            base.OnItemDrag(e);
        }

        /// <summary>
        /// The checks run in a fixed order: read-only, single-select mode, the two one-shot flags,
        /// programmatic actions, and then subscribers through the base call. Only a user action
        /// that passes all of them changes the list.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (_readOnly)
            {
                e.Cancel = true;
                return;
            }

            if (!_multiSelect)
            {
                base.OnBeforeSelect(e);
                return;
            }

            // there cannot be a selected node when in MultiSelect mode
            // - since we are controling everything
            if (_cancelNextSelectedNode)
            {
                _cancelNextSelectedNode = false;
                e.Cancel = true;
                return;
            }

            // we need to know when xxx.SelectedNode is changed by internal software
            // - so that we can skip procesing this - this simplifies life.
            if (_nextSelectedNodeIsInternal)
            {
                _nextSelectedNodeIsInternal = false;
                return;
            }

            // if the node has no parent then reselecting it somehow mysteriously calls 
            // BeforeSelect for all nodes on the same level - so we need to ignore it
            if (e.Action == TreeViewAction.Unknown)
            {
                e.Cancel = true;
                return;
            }

            base.OnBeforeSelect(e);

            if (e.Cancel)
                return;

            // Without Ctrl the list is emptied first, so a plain click always falls into the add
            // branch below and leaves just that node selected.
            if ((Control.ModifierKeys & Keys.Control) == 0)
                ClearSelectedNodes();

            // shift & _lastSelectedNode & is not first selected node
            if ((Control.ModifierKeys & Keys.Shift) != 0 && _lastSelectedNode != e.Node && _lastSelectedNode != null)
            {
                // first search down from anchor to selected node
                List<TreeNode> selNodes1 = new List<TreeNode>();
                // The range includes both ends. For example, with root R holding A (with child A1)
                // and B, anchor A and a click on B give A, A1, B.
                if (!GetSelectedNodes(_lastSelectedNode, e.Node, selNodes1))
                {
                    // if not found search down from selected node to anchor
                    selNodes1.Clear();
                    GetSelectedNodes(e.Node, _lastSelectedNode, selNodes1);
                }

                // if either are found then use that list
                if (selNodes1.Count > 0)
                {
                    // The range replaces the whole list; e is not cancelled, so the native
                    // selection moves to the clicked node.
                    _selectedNodes = selNodes1;
                    UpdateSelectedNodes();
                }
            }
            else
            {
                // Toggle
                // see if already selected
                if (_selectedNodes.Contains(e.Node))
                {
                    int pos = _selectedNodes.IndexOf(e.Node);
                    _selectedNodes.RemoveAt(pos);

                    // if _lastSelectedNode was the one toggled then we have to move it
                    if (e.Node == _lastSelectedNode)
                    {
                        // The anchor moves to the node now at the removed position, else to the
                        // last one. From [A,B,C], removing B makes C the anchor; removing C makes
                        // B the anchor.
                        if (_selectedNodes.Count > pos)
                            _lastSelectedNode = _selectedNodes[pos];
                        else if (_selectedNodes.Count > 0)
                            _lastSelectedNode = _selectedNodes[_selectedNodes.Count - 1];
                        else
                            _lastSelectedNode = null;
                    }

                    // if SelectedNode was the one selected then we have to move it
                    // - so that selector knows that something is selected.
                    if (e.Node == SelectedNode)
                    {
                        if (_selectedNodes.Count > pos)
                        {
                            // The flag lets the BeforeSelect raised by this assignment pass
                            // straight through.
                            _nextSelectedNodeIsInternal = true;
                            SelectedNode = _selectedNodes[pos];
                        }
                        else if (_selectedNodes.Count > 0)
                        {
                            _nextSelectedNodeIsInternal = true;
                            SelectedNode = _selectedNodes[_selectedNodes.Count - 1];
                        }
                        else
                            SelectedNode = null;

                        // make sure that the base doesn't do the toggle;
                        _cancelNextSelectedNode = true;
                    }

                    // set highlite
                    UpdateSelectedNode(e.Node, false);

                    // this needs to be tge act that the normal TreeView would not handle
                    // this so spoil that plucker
                    e.Cancel = true;
                }
                else
                {
                    // A newly selected node is highlighted, becomes the Shift anchor and is
                    // appended; e is not cancelled, so the native selection follows it.
                    UpdateSelectedNode(e.Node, true);
                    _lastSelectedNode = e.Node;
                    _selectedNodes.Add(e.Node);
                }
            }
        }
        #endregion good

        #region help
        /// <summary>
        /// Flips a rectangle with negative width or height so it can be hit-tested. For example,
        /// (100,80) with size (-30,-20) becomes (70,60) with size (30,20).
        /// </summary>
        static Rectangle FixRect(Rectangle rect)
        {
            if (rect.Width < 0)
            {
                rect.Offset(rect.Width, 0);
                rect.Width *= -1;
            }

            if (rect.Height < 0)
            {
                rect.Offset(0, rect.Height);
                rect.Height *= -1;
            }

            return rect;
        }

        bool DoSelection(Rectangle selRect)
        {
            // A rubber band replaces the whole selection each time it moves; it does not add to
            // the earlier one.
            _selectedNodes.Clear();
            TreeNode node2 = null;

            foreach (TreeNode node in Nodes)
            {
                TreeNode node1 = DoSelection(selRect, node, 0, _selectedNodes);

                if (node2 == null)
                    node2 = node1;
            }

            // The first hit in tree order becomes SelectedNode. The flag is set only when that
            // assignment will really change the node. With no hit, SelectedNode is set to null
            // without the flag.
            if (node2 != null && node2 != SelectedNode)
                _nextSelectedNodeIsInternal = true;
            SelectedNode = node2;

            return UpdateSelectedNodes();
        }

        /// <summary>
        /// Visits nodes in pre-order at increasing depth and returns the first hit. Children are
        /// still searched when their parent's level is below the allowed minimum.
        /// </summary>
        TreeNode DoSelection(Rectangle selRect, TreeNode parentNode, int level, List<TreeNode> selectedNodes)
        {
            TreeNode ret = null;

            if (LevelSelectionAllowed(level))
            {
                if (parentNode.Bounds.IntersectsWith(selRect))
                {
                    selectedNodes.Add(parentNode);
                    ret = parentNode;
                }
            }

            ++level;

            foreach (TreeNode node in parentNode.Nodes)
            {
                TreeNode node2 = DoSelection(selRect, node, level, selectedNodes);

                if (ret == null)
                    ret = node2;
            }

            return ret;
        }

        bool LevelSelectionAllowed(int level)
        {
            // For example, with a value of 1, root nodes are skipped and their children can be
            // selected.
            return level >= HighestLevelSelectionAllowed;
        }

        /// <summary>
        /// Walks the tree in display order from topSelNode and records every node it passes: first
        /// its subtree, then its following siblings, then the following siblings of each ancestor.
        /// It stops at bottomNode. On false, the list holds everything after topSelNode and the
        /// caller discards it.
        /// </summary>
        static bool GetSelectedNodes(TreeNode topSelNode, TreeNode bottomNode, List<TreeNode> selectedNodes)
        {
            if (topSelNode == null)
                return false;

            selectedNodes.Add(topSelNode);

            if (GetSelectedSubNodes(topSelNode, bottomNode, selectedNodes))
                return true;

            if (GetSelectedSiblingNodes(topSelNode, bottomNode, selectedNodes))
                return true;

            // if we got to this point then search upward
            for (TreeNode node = topSelNode.Parent; node != null; node = node.Parent)
                if (GetSelectedSiblingNodes(node, bottomNode, selectedNodes))
                    return true;

            return false;
        }

        static bool GetSelectedSiblingNodes(TreeNode topSelNode, TreeNode bottomNode, List<TreeNode> selectedNodes)
        {
            // Each sibling is added before it is compared, so bottomNode ends up in the list; its
            // subtree is searched next.
            for (TreeNode node1 = topSelNode.NextNode; node1 != null; node1 = node1.NextNode)
            {
                selectedNodes.Add(node1);

                if (bottomNode != null && node1 == bottomNode)
                    return true;

                if (GetSelectedSubNodes(node1, bottomNode, selectedNodes))
                    return true;
            }

            return false;
        }

        static bool GetSelectedSubNodes(TreeNode topSelNode, TreeNode bottomNode, List<TreeNode> selectedNodes)
        {
            // Pre-order over all children, whether or not they are expanded.
            for (int x = 0; x < topSelNode.Nodes.Count; ++x)
            {
                TreeNode node = topSelNode.Nodes[x];

                selectedNodes.Add(node);

                if (bottomNode != null && node == bottomNode)
                    return true;

                if (GetSelectedSubNodes(node, bottomNode, selectedNodes))
                    return true;
            }

            return false;
        }

        void ClearSelectedNodes(bool update)
        {
            _selectedNodes.Clear();

            // With update, the rebuild runs on an empty list and removes the highlight from every
            // node.
            if (update)
                UpdateSelectedNodes();

            SelectedNode = null;
        }

        bool UpdateSelectedNodes()
        {
            // Rebuilding from a copy keeps the list in tree order, drops nodes no longer in the
            // tree and merges duplicates into one.
            List<TreeNode> knownSelectedNodes = new List<TreeNode>(_selectedNodes);
            _selectedNodes.Clear();

            return UpdateSelectedNodes(Nodes, knownSelectedNodes);
        }

        bool UpdateSelectedNodes(TreeNodeCollection nodes, List<TreeNode> selectedNodes)
        {
            bool updated = false;

            // This tests the whole tree, not the nodes passed in. An empty tree with a non-empty
            // known list counts as a change.
            if (Nodes == null || Nodes.Count == 0)
            {
                // an updated if the existing Selections are cleared
                if (selectedNodes.Count > 0)
                    updated = true;
            }

            foreach (TreeNode node in nodes)
            {
                // Contains is a linear search, so a full rebuild costs about nodes times selected
                // nodes.
                bool isSelected = selectedNodes.Contains(node);

                if (isSelected)
                    _selectedNodes.Add(node);

                if (UpdateSelectedNode(node, isSelected))
                    updated = true;

                if (UpdateSelectedNodes(node.Nodes, selectedNodes))
                    updated = true;
            }

            return updated;
        }

        // update the highlite
        bool UpdateSelectedNode(TreeNode node, bool isSelected)
        {
            bool updated = false;

            if (isSelected)
            {
                if (node.BackColor != SystemColors.Highlight)
                {
                    updated = true;
                    node.BackColor = SystemColors.Highlight;
                }

                if (node.ForeColor != SystemColors.HighlightText)
                {
                    updated = true;
                    node.ForeColor = SystemColors.HighlightText;
                }
            }
            else
            {
                if (node.BackColor != BackColor)
                {
                    updated = true;
                    node.BackColor = BackColor;
                }

            if (node.ForeColor != ForeColor)
                {
                    updated = true;
                    node.ForeColor = ForeColor;
                }
            }

            return updated;
        }
        #endregion
    }//end of MultiSelectTreeView
}
