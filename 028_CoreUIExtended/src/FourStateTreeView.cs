/*
 * Provides a user control that wraps a tree view and gives each node one of four check states,
 * stored as the node's image index into an icon list. A mouse press in the check area or the Space
 * key runs DoCheckClicked. It raises CheckClicked, picks the next state, and surrounds
 * UpdateNodeState with CheckedChanging and CheckedChanged. Unless IndependentTiers is set,
 * UpdateNodeState pushes light states down to descendants and recomputes ancestors from their
 * children, so a parent with mixed children becomes CheckedDark. Disabled nodes are kept in a
 * dictionary keyed by full path, keep their image and cannot be selected, while the remaining
 * handlers re-raise the inner tree's events with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Core.UI.Extended
{
	/// <summary>
	/// Summary description for FourStateTreeView.
	/// </summary>
	public partial class FourStateTreeView : System.Windows.Forms.UserControl
	{
		#region Delegates and Events

		/// <summary>
		/// Defines the handler for the checkClicked event.
		/// </summary>
		public delegate void CheckClickedHandler(object sender, CheckClickedEventArgs e);
		
		/// <summary>
		/// Defines the handler for the CheckedChanging event.
		/// </summary>
		public delegate void CheckedChangingHandler(object sender, CheckedChangingEventArgs e);

		/// <summary>
		/// Defines the handler for the CheckedChanged event.
		/// </summary>
		public delegate void CheckedChangedHandler(object sender, CheckedChangingEventArgs e);

		/// <summary>
		/// Types of events that can be bubbled around.
		/// </summary>
		public enum NodeState
		{
			/// <summary>
			/// Default matches the -1 a TreeNode reports when no image index has been set.
			/// GetNodeState reads it as NotCheckedLight, and DoCheckClicked treats it like an
			/// unchecked node. The other four values are used directly as image indexes, so their
			/// order must stay aligned with the image list keys set in InitializeComponent.
			/// </summary>
			Default = -1, 
			NotCheckedLight = 0, 
			CheckedLight = 1, 
			NotCheckedDark = 2, 
			CheckedDark = 3, 
		}
		
		/// <summary>
		/// Event argument holding the check clicked information.
		/// </summary>
		public class CheckClickedEventArgs : EventArgs
		{
			private TreeNode _node = null;
			private NodeState _oldState;
			/// <summary>
			/// A CheckClicked handler sets this to stop DoCheckClicked before any next state is
			/// chosen or applied.
			/// </summary>
			private bool _cancel = false;
			
			/// <summary>
			/// Default constructor.
			/// </summary>
			public CheckClickedEventArgs(TreeNode node, NodeState oldState)
			{
				this._node = node;
				this._oldState = oldState;
			}

			/// <summary>
			/// The node that is being checked (the tag of the node will describe what type of node this is.
			/// </summary>
			public TreeNode Node
			{
				get { return _node; }
			}

			/// <summary>
			/// The old state of the node.
			/// </summary>
			public NodeState OldState
			{
				get { return _oldState; }
			}

			/// <summary>
			/// Set to true if the event will be completely canceled.
			/// </summary>
			public bool Cancel
			{
				get { return _cancel; }
				set { _cancel = value; }
			}
		}

		/// <summary>
		/// Event argument holding the check changing information.
		/// </summary>
		public class CheckedChangingEventArgs : EventArgs
		{
			private TreeNode _node = null;
			private NodeState _newState;
			private NodeState _oldState;
			/// <summary>
			/// When a CheckedChanging handler sets this, SetNodeState returns false and
			/// DoCheckClicked returns, leaving the node unchanged. Setting it during CheckedChanged
			/// has no effect.
			/// </summary>
			private bool _cancel = false;
			
			/// <summary>
			/// Default constructor.
			/// </summary>
			public CheckedChangingEventArgs(TreeNode node, NodeState oldState, NodeState newState)
			{ 
				this._newState = newState;
				this._oldState = oldState;
				this._node = node;
			}

			/// <summary>
			/// The node that is being checked (the tag of the node will describe what type of node this is.
			/// </summary>
			public TreeNode Node
			{
				get { return _node; }
			}

			/// <summary>
			/// The new state of the node.  Allows the event handler to override the default behaviour.
			/// </summary>
			public NodeState NewState
			{
				get { return _newState; }
				// Only DoCheckClicked reads this back after CheckedChanging. SetNodeState applies
				// its own state argument whatever a handler writes here.
				set { _newState = value; }
			}

			/// <summary>
			/// The old state of the node.
			/// </summary>
			public NodeState OldState
			{
				get { return _oldState; }
			}

			/// <summary>
			/// Set to true if the event will be completely canceled.
			/// </summary>
			public bool Cancel
			{
				get { return _cancel; }
				set { _cancel = value; }
			}
		}
		#endregion

		/// <summary>
		/// InitializeComponent must run first: it creates the inner tree and image list that every
		/// property and method here uses, and it wires all the forwarding handlers.
		/// </summary>
		public FourStateTreeView()
		{
			InitializeComponent();
		}

  		#region Methods

  		/// <summary>
        /// Sets the state of the node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="state"></param>
        /// <returns></returns>
		public bool SetNodeState(TreeNode node, NodeState state)
		{
			// The old state comes from GetNodeState, so an unset image index is reported as
			// NotCheckedLight. The same args object goes to both events. Parents recomputed by
			// bubbling pass through here and raise both events, whereas descendants changed by
			// PropogateChangesDown do not. A false result stops PropogateChangesUp from climbing
			// further.
			CheckedChangingEventArgs e = new CheckedChangingEventArgs(node, GetNodeState(node), state);
			if (CheckedChanging != null)
			{
				CheckedChanging(this, e);
				if (e.Cancel) return false;
			}
			
			UpdateNodeState(node, state);
			
			if (CheckedChanged != null)
			{
				CheckedChanged(this, e);
			}

			return true;
		}

		/// <summary>
		/// Gets the state of the node.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public static NodeState GetNodeState(TreeNode node)
		{
			// A -1 index (no image assigned) reads as NotCheckedLight, and any other value is cast
			// as it is, with no range check.
			int state = node.ImageIndex;
			if (state == -1) state = (int) NodeState.NotCheckedLight;

			return (NodeState) state;
		}

		/// <summary>
		/// Enables the node and sets its Checked state based off the draw state.
		/// </summary>
		/// <param name="node"></param>
		public void EnableNode(TreeNode node)
		{
			// Enabling resets the node to unchecked whatever its state was before, does not touch
			// SelectedImageIndex, and does not propagate to relatives. Color.Empty lets the node
			// take the tree's ForeColor again.
			node.ImageIndex = (int) (NodeState.NotCheckedLight);
			node.ForeColor = Color.Empty;
			
			// FullPath joins the texts of the node and its ancestors with PathSeparator. A node
			// renamed or moved after being disabled is therefore no longer found under its old
			// key.
			string key = node.FullPath;
			if (_disabledNodes.ContainsKey(key))
				_disabledNodes.Remove(key);
		}
		
		/// <summary>
		/// Disables the node, which will change its drawing state and color.
		/// </summary>
		/// <param name="node"></param>
		public void DisableNode(TreeNode node)
		{
            // The dark unchecked image marks a disabled node. Because UpdateNodeState skips nodes
            // in _disabledNodes, this image stays until EnableNode runs.
            node.ImageIndex = (int) (NodeState.NotCheckedDark);
			node.ForeColor = _disabledColor;
			
			string key = node.FullPath;
			if (!_disabledNodes.ContainsKey(key))
				_disabledNodes.Add(key, node);
		}

        /// <summary>
        /// See the .NET framework documentation for TreeView.BeginUpdate Method.
        /// </summary>
        public void BeginUpdate()
        {
            this._treeView.BeginUpdate();
        }

        /// <summary>
        /// See the .NET framework documentation for TreeView.EndUpdate Method.
        /// </summary>
        public void EndUpdate()
        {
            this._treeView.EndUpdate();
        }

		/// <summary>
		/// Sets the state of all the notes in the TreeView and all the nodes children.
		/// </summary>
		/// <param name="state"></param>
		public void MarkAll(NodeState state)
		{
			// Each root goes through UpdateNodeState directly, without raising events for the root
			// itself. While siblings are updated one by one, a parent can be recomputed through
			// SetNodeState, raising events, before the last sibling has changed.
			foreach (TreeNode node in this._treeView.Nodes)
				MarkAll(state, node);
		}

		/// <summary>
		/// Sets the state of all the notes in the TreeView and all the nodes children.
		/// </summary>
		/// <param name="state"></param>
		public void MarkAll(NodeState state, TreeNode rootNode)
		{
			// Only rootNode is changed directly. Its subtree follows only through
			// UpdateNodeState's rules: IndependentTiers must be off and the state must be a light
			// one.
			UpdateNodeState(rootNode, state);
		}

		/// <summary>
		/// Auto-expands all the nodes in the tree (see MS documentation of the TreeView.ExpandAll() method).
		/// </summary>
		public void ExpandAll()
		{
			this._treeView.ExpandAll();
		}		
		
		/// <summary>
		/// Node.Bounds covers the label, and the state icon sits in the CHECKBOX_IMAGE_WIDTH pixels
		/// to its left. Only a lower bound is tested: with Bounds.Left at 40, any x from 24
		/// rightwards counts, including clicks on the label text.
		/// </summary>
		private static bool IsInCheckBox(int x, Rectangle nodeRect)
		{
			return x >= nodeRect.Left - CHECKBOX_IMAGE_WIDTH;
		}

		/// <summary>
		/// Performs a state change in response to a left click.
		/// </summary>
		/// <param name="node"></param>
		private void DoCheckClicked(TreeNode node)
		{
			// The raw image index is cast here rather than read through GetNodeState, so an unset
			// node reports Default as its old state.
			NodeState oldState = (NodeState) node.ImageIndex;
            NodeState newState = NodeState.Default;

			CheckClickedEventArgs e = new CheckClickedEventArgs(node, oldState);
			if (CheckClicked != null)
			{
				CheckClicked(this, e);
				if (e.Cancel) return;
			}

			// CheckedLight and CheckedDark both become NotCheckedLight. NotCheckedLight,
			// NotCheckedDark and Default become CheckedLight. A partly checked (dark) parent
			// therefore clears on click.
			switch(oldState)
			{
				case NodeState.CheckedLight: 
					newState = NodeState.NotCheckedLight; 
					break;
				case NodeState.NotCheckedDark: 
					newState = NodeState.CheckedLight; 
					break;
				case NodeState.CheckedDark: 
					newState = NodeState.NotCheckedLight; 
					break;
				default: 
					newState = NodeState.CheckedLight; 
					break;
			}			
			
			CheckedChangingEventArgs changingEvent;
			changingEvent = new CheckedChangingEventArgs(node, oldState, newState);
			if (CheckedChanging != null)
			{
				CheckedChanging(this, changingEvent);
				if (changingEvent.Cancel) return;
				// A CheckedChanging handler may replace the computed state. The replacement is
				// what gets applied and what CheckedChanged then sees.
				newState = changingEvent.NewState;
			}
			
			UpdateNodeState(node, newState);
			
			if (CheckedChanged != null)
			{
				CheckedChanged(this, changingEvent);
			}
		}

		private void UpdateNodeState(TreeNode node, NodeState state)
		{
			// Disabled nodes keep their image and Checked flag, but the propagation below still
			// runs from them.
			if (!_disabledNodes.ContainsKey(node.FullPath))
			{
				node.ImageIndex = (int) (state);
                node.SelectedImageIndex = (int) (state);
                // Checked mirrors CheckedLight only, so a CheckedDark parent with mixed children
                // reports unchecked.
                node.Checked = state == NodeState.CheckedLight;
			}

            // Only light states go down, so a dark state leaves the children as they are. The
            // upward pass runs for every state so that ancestors are recomputed.
            if (!_independentTiers)
            {
                if (state == NodeState.CheckedLight || state == NodeState.NotCheckedLight)
                    PropogateChangesDown(node, state);
                PropogateChangesUp(node, state);
            }
		}
		
		private void PropogateChangesDown(TreeNode node, NodeState newState)
		{
			// A disabled child is skipped, but the explicit recursive call below still reaches its
			// descendants. For an enabled child, UpdateNodeState also recurses downward and
			// bubbles up to this node again.
			for (TreeNode child = node.FirstNode; child != null; child = child.NextNode)
			{
				if (!_disabledNodes.ContainsKey(child.FullPath))
				{
					UpdateNodeState(child, newState);
				}
				PropogateChangesDown(child, newState);
			}
		}
		
		private void PropogateChangesUp(TreeNode node, NodeState newState)
		{
			TreeNode parent = node.Parent;
			// A root node has no parent to recompute.
			if (parent == null) return;
			
			NodeState state = GetNodeState(parent);
            NodeState newParentState = state;
			// NotCheckedDark has no case, so newParentState stays equal to state and nothing above
			// such a node changes.
			switch (newState)
			{
				case NodeState.NotCheckedLight: 
					newParentState = BubbleNotCheckedLight(parent); 
					break;
				case NodeState.CheckedLight: 
					newParentState = BubbleCheckedLight(parent); 
					break;
				case NodeState.CheckedDark: 
					newParentState = BubbleCheckedDark(); 
					break;
			}

			if (state != newParentState)
			{
				// Parent changes go through SetNodeState so handlers can see and veto them. A veto
				// leaves the parent and everything above it unchanged, and climbing continues only
				// when the change is accepted.
				if (SetNodeState(parent, newParentState))
				{
					PropogateChangesUp(parent, newParentState);					
				}
			}
		}
		
		/// <summary>
		/// Any checked child, light or dark, makes the parent CheckedDark, while a NotCheckedDark
		/// child counts as unchecked. Example: children NotCheckedLight and CheckedLight yield
		/// CheckedDark, and all NotCheckedLight yield NotCheckedLight.
		/// </summary>
		private static NodeState BubbleNotCheckedLight(TreeNode parent)
		{
			for (TreeNode node = parent.FirstNode; node != null; node = node.NextNode)
			{
				NodeState state = GetNodeState(node);
				if (state == NodeState.CheckedDark || state == NodeState.CheckedLight) 
					return NodeState.CheckedDark;
			}
			return NodeState.NotCheckedLight;
		}
		
		
		/// <summary>
		/// The parent is CheckedLight only when no child is NotCheckedLight or CheckedDark, so
		/// disabled NotCheckedDark children do not block it. Example: children CheckedLight,
		/// NotCheckedLight, CheckedLight give CheckedDark; clicking the middle one makes it
		/// CheckedLight and the parent CheckedLight.
		/// </summary>
		private static NodeState BubbleCheckedLight(TreeNode parent)
		{
			for (TreeNode node = parent.FirstNode; node != null; node = node.NextNode)
			{
				NodeState state = GetNodeState(node);
				if (state == NodeState.CheckedDark || state == NodeState.NotCheckedLight) 
					return NodeState.CheckedDark;
			}
			return NodeState.CheckedLight;
		}

		/// <summary>
		/// A CheckedDark child makes its parent CheckedDark without looking at siblings.
		/// </summary>
		private static NodeState BubbleCheckedDark()
		{
			return NodeState.CheckedDark;
		}	
		
		/// <summary>
		/// This handler and the similar ones below re-raise the inner tree's events with this
		/// control as sender, so subscribers receive this control and not the inner tree.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (DoubleClick != null)
				DoubleClick(this, e);
		}

		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (ItemDrag != null)
				ItemDrag(this, e);
		}

		private void OnAfterCollapse(object sender, TreeViewEventArgs e)
		{
			if (AfterCollapse != null)
				AfterCollapse(this, e);
		}

		private void OnAfterExpand(object sender, TreeViewEventArgs e)
		{
			if (AfterExpand != null)
				AfterExpand(this, e);
		}

		private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (AfterLabelEdit != null)
				AfterLabelEdit(this, e);
		}

		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (AfterSelect != null)
				AfterSelect(this, e);
		}

		private void OnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if (BeforeCollapse != null)
				BeforeCollapse(this, e);
		}

		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (BeforeExpand != null)
				BeforeExpand(this, e);
		}

		private void OnBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (BeforeLabelEdit != null)
				BeforeLabelEdit(this, e);
		}

		private void OnChangeUICues(object sender, UICuesEventArgs e)
		{
			if (ChangeUICues != null)
				ChangeUICues(this, e);
		}

		private void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Disabled nodes are vetoed before subscribers run, so BeforeSelect is not raised for
			// them.
			if (e.Node == null) return;

            string fullPath = e.Node.FullPath;
            if (_disabledNodes.ContainsKey(fullPath))
            {
                e.Cancel = true;
                return;
            }


			// Cancel is reset so each subscriber starts from an allowed selection.
			e.Cancel = false;
			if (BeforeSelect != null)
				BeforeSelect(this, e);
		}

		private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if (HelpRequested != null)
				HelpRequested(this, hlpevent);
		}

		private void OnImeModeChanged(object sender, EventArgs e)
		{
			if (ImeModeChanged != null)
				ImeModeChanged(this, e);
		}

		private void OnQueryAccessibilityHelp(object sender, QueryAccessibilityHelpEventArgs e)
		{
			if (QueryAccessibilityHelp != null)
				QueryAccessibilityHelp(this, e);
		}

		private void OnStyleChanged(object sender, EventArgs e)
		{
			if (StyleChanged != null)
				StyleChanged(this, e);
		}

		private void OnSystemColorsChanged(object sender, EventArgs e)
		{
			if (SystemColorsChanged != null)
				SystemColorsChanged(this, e);
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			if (DragDrop != null)
				DragDrop(this, e);
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			if (DragEnter != null)
				DragEnter(this, e);
		}

		private void OnDragLeave(object sender, EventArgs e)
		{
			if (DragLeave != null)
				DragLeave(this, e);
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			if (DragOver != null)
				DragOver(this, e);
		}

		private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			if (GiveFeedback != null)
				GiveFeedback(this, e);
		}

		private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (QueryContinueDrag != null)
				QueryContinueDrag(this, e);
		}

		private void OnEnter(object sender, EventArgs e)
		{
			if (Enter != null)
				Enter(this, e);
		}

		private void OnLeave(object sender, EventArgs e)
		{
			if (Leave != null)
				Leave(this, e);
		}

		private void OnValidated(object sender, EventArgs e)
		{
			if (Validated != null)
				Validated(this, e);
		}

		private void OnValidating(object sender, CancelEventArgs e)
		{
			if (Validating != null)
				Validating(this, e);
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (KeyDown != null)
				KeyDown(this, e);

            // Subscribers get KeyDown first. Space then toggles the selected node unless ReadOnly
            // is set, using the same DoCheckClicked path as a mouse press.
            if (e.KeyCode == System.Windows.Forms.Keys.Space && this._treeView.SelectedNode != null && !_readOnly)
                DoCheckClicked(this._treeView.SelectedNode);
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (KeyPress != null)
				KeyPress(this, e);
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (KeyUp != null)
				KeyUp(this, e);
		}

		private void OnLayout(object sender, LayoutEventArgs e)
		{
			if (Layout != null)
				Layout(this, e);
		}

		private void OnMove(object sender, EventArgs e)
		{
			if (Move != null)
				Move(this, e);
		}

		private void OnResize(object sender, EventArgs e)
		{
			if (Resize != null)
				Resize(this, e);
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);

            // Subscribers get MouseDown before the hit test. A press counts as a check click only
            // when it lands on a node, ReadOnly is off, the x position is within IsInCheckBox's
            // range, and the node is not in _disabledNodes.
            TreeNode node = this._treeView.GetNodeAt(e.X, e.Y);
			if (node == null || _readOnly) return;

	        Rectangle nodeRect = node.Bounds;

            if (!IsInCheckBox(e.X, nodeRect)) return;
				
            string key = node.FullPath;
            if (!_disabledNodes.ContainsKey(key))
                DoCheckClicked(node);
		}

		private void OnMouseEnter(object sender, EventArgs e)
		{
			if (MouseEnter != null)
				MouseEnter(this, e);
		}

		private void OnMouseHover(object sender, EventArgs e)
		{
			if (MouseHover != null)
				MouseHover(this, e);
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			if (MouseLeave != null)
				MouseLeave(this, e);
		}
		
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (MouseMove != null)
				MouseMove(this, e);
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}

		private void OnBackColorChanged(object sender, EventArgs e)
		{
			if (BackColorChanged != null)
				BackColorChanged(this, e);
		}

		private void OnBindingContextChanged(object sender, EventArgs e)
		{
			if (BindingContextChanged != null)
				BindingContextChanged(this, e);
		}

		private void OnCausesValidationChanged(object sender, EventArgs e)
		{
			if (CausesValidationChanged != null)
				CausesValidationChanged(this, e);
		}

		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (ContextMenuChanged != null)
				ContextMenuChanged(this, e);
		}

		private void OnCursorChanged(object sender, EventArgs e)
		{
			if (CursorChanged != null)
				CursorChanged(this, e);
		}

		private void OnDockChanged(object sender, EventArgs e)
		{
			if (DockChanged != null)
				DockChanged(this, e);
		}

		private void OnEnabledChanged(object sender, EventArgs e)
		{
			if (EnabledChanged != null)
				EnabledChanged(this, e);
		}

		private void OnFontChanged(object sender, EventArgs e)
		{
			if (FontChanged != null)
				FontChanged(this, e);
		}

		private void OnForeColorChanged(object sender, EventArgs e)
		{
			if (ForeColorChanged != null)
				ForeColorChanged(this, e);
		}

		private void OnLocationChanged(object sender, EventArgs e)
		{
			if (LocationChanged != null)
				LocationChanged(this, e);
		}

		private void OnParentChanged(object sender, EventArgs e)
		{
			if (ParentChanged != null)
				ParentChanged(this, e);
		}

		private void OnRightToLeftChanged(object sender, EventArgs e)
		{
			if (RightToLeftChanged != null)
				RightToLeftChanged(this, e);
		}

		private void OnSizeChanged(object sender, EventArgs e)
		{
			if (SizeChanged != null)
				SizeChanged(this, e);
		}

		private void OnTabIndexChanged(object sender, EventArgs e)
		{
			if (TabIndexChanged != null)
				TabIndexChanged(this, e);
		}

		private void OnTabStopChanged(object sender, EventArgs e)
		{
			if (TabStopChanged != null)
				TabStopChanged(this, e);
		}

		private void OnVisibleChanged(object sender, EventArgs e)
		{
			if (VisibleChanged != null)
				VisibleChanged(this, e);
		}

        #endregion

        #region Private
        /// <summary>
        /// Width in pixels of each state icon, which IsInCheckBox uses to extend a node's label
        /// bounds to the left.
        /// </summary>
        private const int CHECKBOX_IMAGE_WIDTH = 16;
        /// <summary>
        /// Disabled nodes keyed by FullPath. EnableNode and DisableNode both check for the key
        /// first, so a repeated call leaves one entry or none.
        /// </summary>
        private Dictionary<string, TreeNode> _disabledNodes = new Dictionary<string, TreeNode>();
        #endregion
    }
}
