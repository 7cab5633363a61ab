/*
 * Shows a copy of an estimate's phases as a tree under one root node and lets the user drag a
 * phase onto another node to make that node its predecessor. ResetData clones the estimate and
 * LoadData adds one child per phase, labelled with its labor hours. Each node is tagged with a
 * PhaseNodeData holding its phase and predecessor IDs, and SetupParentChildRelations then nests
 * each phase under its predecessor. The drag handlers refuse a move when ReadOnly is set, onto the
 * dragged node itself, or into its own subtree, and a drop records the target's phase ID as the
 * new predecessor. GetPhases walks the tree and rebuilds the phase list from the tags.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.Data;

namespace Ixrerio.UI.ThirdParty
{
	public class ProjectView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by ResetData from estData.Clone; LoadData reads the phases and labor hours from it.
		/// </summary>
		EstData _estDataCopy;
		private Core.UI.MultiSelectTreeView _treeView;
		bool _readOnly;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Payload stored in every node's Tag, with PhaseID -1 marking the root. Because it is a
		/// struct, a change must be read out, edited and written back to Tag, as the drop handler
		/// does.
		/// </summary>
		private struct PhaseNodeData
		{
			public int PhaseID;
			public int PredecessorID;
		}

		#region Public methods

		public ProjectView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Besides the flag, toggles AllowDrop on the tree; the drag handlers also check _readOnly
		/// themselves.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				_readOnly = value;
				_treeView.AllowDrop = !_readOnly;
			}
			get
			{
				return _readOnly;
			}
		}

		public MultiSelectTreeView TreeView
		{
			get{return _treeView;}
		}

		public Panel MainPanel
		{
			get{return panel1;}
		}

		public void ResetData(EstData estData, string rootNodeName)
		{
			string comments;
			estData.Clone(out _estDataCopy, out comments);
			// Load into tree-view
			_treeView.BeginUpdate();
			LoadData(rootNodeName);
			_treeView.ExpandAll();
			_treeView.EndUpdate();
		}

		public PhasesLevDoc GetPhases()
		{
			PhasesLevDoc phases = new PhasesLevDoc();
			TreeNodeCollection nodes = _treeView.Nodes;
			foreach (TreeNode node in nodes)
				ProcessNode(node, phases);
			return phases;
		}

		#region Private methods

		/// <summary>
		/// Emits parents before their children, so the list follows the tree depth first. The root
		/// (PhaseID -1) adds no entry, but its children are still visited.
		/// </summary>
		private void ProcessNode(TreeNode node, PhasesLevDoc phases)
		{
			PhaseNodeData data = (PhaseNodeData)node.Tag;
			if (data.PhaseID != -1)
			{
				PhaseLevDoc phase = new PhaseLevDoc();
				phase.ID = data.PhaseID;
				phase.PredID = data.PredecessorID;
				phases.Add(phase);
			}
			if (node.Nodes.Count > 0)
				GetPhases(node, phases);
		}

		private void GetPhases(TreeNode node, PhasesLevDoc phases)
		{
			TreeNodeCollection nodes = node.Nodes;
			foreach (TreeNode childNode in nodes)
				ProcessNode(childNode, phases);
		}

		/// <summary>
		/// Load use estDataCopy and rootNodeName created by Reset
		/// </summary>
		private void LoadData(string rootNodeName)
		{
			_treeView.Nodes.Clear();
			TreeNode projNode = _treeView.Nodes.Add(rootNodeName);
			PhaseNodeData nodeData = new PhaseNodeData();
			nodeData.PhaseID = -1;
			nodeData.PredecessorID = -1;
			projNode.Tag = nodeData;
			_estDataCopy.SetLaborEfficienciesType(LaborEfficienciesType.ProjDoc);
			PhaseLevelData tempPhaseData = _estDataCopy.GetPhaseLevelList(null, _estDataCopy.Phases, false);
			int n = tempPhaseData.Count;
			if (n > 0)
			{
				tempPhaseData.SortByKey();
				for (int i = 0; i < n; i++)
				{
					PhaseLevelItem item = tempPhaseData.GetItem(i);
					string desc = item.Desc;
					desc = _estDataCopy.Translator.PhaseDescToDisplay(item.PhaseID, desc);
					// For example, desc "Framing" with 12.3456 labor hours gives the label
					// "Framing - 12.35 hrs".
					string labelText = String.Format("{0} - {1} hrs", desc.Trim(), SysMath.Round(item.LaborHours, 2));
					TreeNode childNode = projNode.Nodes.Add(labelText);
					childNode.Text = labelText;
					PhaseNodeData childNodeData = new PhaseNodeData();
					childNodeData.PhaseID = item.PhaseID;
					childNodeData.PredecessorID = item.PredID;
					childNode.Tag = childNodeData;
				}
			}
			SetupParentChildRelations(projNode);
		}

		/// <summary>
		/// Loops over a snapshot array because matched nodes are removed from the root's collection
		/// during the loop. Only the root's direct children are searched for a node whose PhaseID
		/// equals the predecessor ID, and a negative ID means no predecessor. Moved nodes keep
		/// their own children, so chains form: B with predecessor A and C with predecessor B end as
		/// A &gt; B &gt; C. A predecessor ID that matches no phase leaves the node at the root.
		/// </summary>
		private static void SetupParentChildRelations(TreeNode rootNode)
		{
			TreeNode[] treeNodes = new TreeNode[rootNode.Nodes.Count];
			rootNode.Nodes.CopyTo(treeNodes, 0);
			foreach (TreeNode node in treeNodes)
			{
				PhaseNodeData nodeData = (PhaseNodeData)node.Tag;
				int predId = nodeData.PredecessorID;
				if (predId >= 0)
				{
					foreach (TreeNode treeNode in treeNodes)
					{
						PhaseNodeData childNodeData = (PhaseNodeData)treeNode.Tag;
						if (childNodeData.PhaseID == predId)
						{
							rootNode.Nodes.Remove(node);
							treeNode.Nodes.Add(node);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts before the first child whose text sorts after the moved node's text under
		/// CompareSortByKey, keeping the target's children in that order. If no child sorts after
		/// it, the node goes at the end.
		/// </summary>
		private static void MoveNode(TreeNode toMoveNode, TreeNode targetNode)
		{
			if (toMoveNode.Parent != null)
				toMoveNode.Remove();
			// Insert the sorted position
			CompareSortByKey cmpFunc = new CompareSortByKey();
			int i;
			for (i = 0; i < targetNode.Nodes.Count; i++)
			{
				TreeNode node = targetNode.Nodes[i];
				if (cmpFunc.Compare(toMoveNode.Text, node.Text) < 0)
					break;
			}
			targetNode.Nodes.Insert(i, toMoveNode);
			targetNode.Expand();
		}

		
		/// <summary>
		/// Walks up from the target towards the root and returns true if dropNode is the target or
		/// one of its ancestors, meaning the target lies inside the dragged subtree.
		/// </summary>
		private static bool IsTargetAChildNode(TreeNode dropNode, TreeNode targetNode)
		{
			TreeNode tempNode = targetNode;
			do
			{
				if (tempNode == dropNode) return true;
				// If dropNode is a child of the current ancestor without being on the path above
				// it, it cannot be an ancestor of the target, so the walk stops early.
				if (tempNode.Nodes.Contains(dropNode)) return false;
				tempNode = tempNode.Parent;
			}while (tempNode != null);
			return false;
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Shows Move only when all of these hold: the view is editable, the payload is a TreeNode
		/// tagged with PhaseNodeData, the source allows Move, and the pointer is over another node
		/// outside the dragged subtree. Every other case shows None.
		/// </summary>
		private void _treeView_DragOver(object sender, DragEventArgs e)
		{
			if (_readOnly || !e.Data.GetDataPresent(typeof(TreeNode)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			TreeNode dropNode = (TreeNode)(e.Data.GetData(typeof(TreeNode)));
			if (!(dropNode.Tag is PhaseNodeData))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
			{
				TreeNode targetNode = _treeView.GetNodeAt(_treeView.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null || targetNode == dropNode)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				e.Effect = IsTargetAChildNode(dropNode, targetNode) ? DragDropEffects.None : DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
				return;
			}
		}

		/// <summary>
		/// Does not repeat the subtree check. WinForms raises DragDrop only when DragOver last left
		/// a drop effect other than None.
		/// </summary>
		private void _treeView_DragDrop(object sender, DragEventArgs e)
		{
			if (_readOnly)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetDataPresent(typeof(TreeNode)) && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
			{
				TreeNode toMoveNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
				TreeNode targeNode = _treeView.GetNodeAt(_treeView.PointToClient(new Point(e.X, e.Y)));
				if (targeNode == null || targeNode == toMoveNode)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				if (toMoveNode.Tag is PhaseNodeData)
				{
					PhaseNodeData data = (PhaseNodeData)toMoveNode.Tag;
					// Dropping on the root sets the predecessor to the root's -1, meaning no
					// predecessor.
					data.PredecessorID = ((PhaseNodeData)targeNode.Tag).PhaseID;
					toMoveNode.Tag = data;
					MoveNode(toMoveNode, targeNode);
				}
			}
		}

		/// <summary>
		/// Starts a drag with only the first selected node.
		/// </summary>
		private void _treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			List<TreeNode> nodes = _treeView.GetSelectedNodes();
			if (!_readOnly && nodes != null && nodes.Count > 0)
				_treeView.DoDragDrop(nodes[0], DragDropEffects.Move);
		}
		#endregion

		private void InitializeComponent()
		{
			this._treeView = new Core.UI.MultiSelectTreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _treeView
			// 
			this._treeView.AllowDrop = true;
			this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._treeView.HideSelection = false;
			this._treeView.HighestLevelSelectionAllowed = 0;
			this._treeView.ImageIndex = -1;
			this._treeView.Location = new System.Drawing.Point(0, 0);
			this._treeView.MultiSelect = false;
			this._treeView.Name = "_treeView";
			this._treeView.ReadOnly = false;
			this._treeView.SelectedImageIndex = -1;
			this._treeView.Size = new System.Drawing.Size(312, 296);
			this._treeView.TabIndex = 0;
			this._treeView.DragOver += new System.Windows.Forms.DragEventHandler(this._treeView_DragOver);
			this._treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this._treeView_DragDrop);
			this._treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this._treeView_ItemDrag);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._treeView);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(312, 296);
			this.panel1.TabIndex = 1;
			// 
			// ProjectView
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ProjectView";
			this.Size = new System.Drawing.Size(312, 296);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
