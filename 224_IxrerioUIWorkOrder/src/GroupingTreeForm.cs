/*
 * Windows Forms dialog and tree control for picking groups from a GroupingDoc hierarchy.
 * GroupingTreeOld builds a fully expanded, non-collapsible tree when it loads, with one node per
 * group and the group ID stored in the node's Tag. It converts between the tree's selection and
 * GroupMarks in both directions. Selections or disabled marks assigned before loading are stored
 * and applied once ResetTreeData first builds the nodes. GroupingTreeForm hosts the tree with OK
 * and Cancel buttons, refuses OK while a selected group is also disabled, and in read-only mode
 * hides OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Data;
using Core.Data.Estimation;
using Core.UI;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.WorkOrder
{
	public class GroupingTreeForm : Xm8Form
	{
		private GroupingTreeOld _groupingTree;
		private Button _okBtn;
		private Button _cancelBtn;
		private bool _readOnly;
		private System.ComponentModel.Container components = null;

		public GroupingTreeForm()
		{
			InitializeComponent();
			this.ReplaceLanguage();
		}
    /// <summary>
    /// When readOnly is true, OK is hidden and Cancel is relabelled, which leaves Cancel as the
    /// only way to close, and the tree itself is made read-only.
    /// </summary>
    public void Initialize(IXm8State xm8State, bool readOnly)
    {
      base.Initialize(xm8State);

      _readOnly = readOnly;
      if (_readOnly)
      {
        _okBtn.Hide();
        _cancelBtn.Text = RS.GENERIC_CLOSE_BUTTON;
      }

      _groupingTree.ReadOnly = _readOnly;
    }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this._groupingTree = new Ixrerio.UI.WorkOrder.GroupingTreeOld();
      this._okBtn = new System.Windows.Forms.Button();
      this._cancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _groupingTree
      // 
      this._groupingTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._groupingTree.DisableMarks = null;
      this._groupingTree.Location = new System.Drawing.Point(0, 0);
      this._groupingTree.MultiSelect = true;
      this._groupingTree.Name = "_groupingTree";
      this._groupingTree.Size = new System.Drawing.Size(292, 182);
      this._groupingTree.TabIndex = 0;
      // 
      // _okBtn
      // 
      this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._okBtn.Location = new System.Drawing.Point(126, 188);
      this._okBtn.Name = "_okBtn";
      this._okBtn.Size = new System.Drawing.Size(75, 23);
      this._okBtn.TabIndex = 1;
      this._okBtn.Text = "OK";
      this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
      // 
      // _cancelBtn
      // 
      this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cancelBtn.Location = new System.Drawing.Point(207, 188);
      this._cancelBtn.Name = "_cancelBtn";
      this._cancelBtn.Size = new System.Drawing.Size(75, 23);
      this._cancelBtn.TabIndex = 2;
      this._cancelBtn.Text = "Cancel";
      // 
      // GroupingTreeForm
      // 
      this.AcceptButton = this._okBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this._cancelBtn;
      this.ClientSize = new System.Drawing.Size(292, 216);
      this.Controls.Add(this._cancelBtn);
      this.Controls.Add(this._okBtn);
      this.Controls.Add(this._groupingTree);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(200, 125);
      this.Name = "GroupingTreeForm";
      this.Text = "Room Selection";
      this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The designer gives OK a DialogResult of OK, so the form would close on its own. Setting
		/// None keeps it open. Example: if DisableMarks marks group 7 and group 7 is selected, the
		/// warning appears and the dialog stays open.
		/// </summary>
		private void _okBtn_Click(object sender, System.EventArgs e)
		{
			GroupMarks selectedGroups = _groupingTree.SelectedGroups;
			// With no disabled marks, any selection is accepted.
			if (_groupingTree.DisableMarks != null)
			{
				int[] disableGrps = _groupingTree.DisableMarks.GetMarkedGrpIDs();
				foreach (int grpID in disableGrps)
				{
					if (selectedGroups.IsMarked(grpID))
					{
						MessageBoxOld.Warning(this, RS.EWD2_SELECTED_GROUPING_NOT_VALID);
						this.DialogResult = DialogResult.None;
						return;
					}
				}
			}

			this.DialogResult = DialogResult.OK;
		}

		public GroupingTreeOld GroupingTree
		{
			get { return _groupingTree; }
		}
	}

  public class GroupingTreeOld : Xm8UserControl
  {
    #region Private member vars

    private Ixrerio.Data.ProjDoc.GroupingDoc _rootGroup = null;
    private string _rootGroupCode;
    /// <summary>
    /// Marks to select once the tree loads; the timer also reapplies them when they are empty.
    /// </summary>
    private GroupMarks _initialMarks = null;
    private GroupMarks _disabledMarks = null;
    private MultiSelectTreeView _tree;
    private System.Windows.Forms.ImageList _imageLst;
    /// <summary>
    /// False until ResetTreeData first builds nodes from a non-null root; setters check it to
    /// decide whether to apply now or defer.
    /// </summary>
    private bool _loaded;
    private System.Windows.Forms.Timer _noSelectionTmr;
    private System.ComponentModel.IContainer components;

    #endregion  // Private member vars

    #region Public events

    public event SelectionChangedEventHandler SelectionChanged;

    #endregion  // Public events

    #region Public delegates

    public delegate void SelectionChangedEventHandler(GroupMarks selectedNodes);

    #endregion  // Public delegates

    #region Construction


    public GroupingTreeOld()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only stores the root and the initial marks; the nodes are built later by the Load handler.
    /// </summary>
    public void Initialize(Ixrerio.Data.ProjDoc.GroupingDoc rootGrp, GroupMarks initialMarks, IXm8State xm8State)
    {
      base.Initialize(xm8State);

      _rootGroup = rootGrp;
      _initialMarks = initialMarks;
    }


    #endregion // Construction

    #region Component Designer generated code

    protected override void Dispose( bool disposing )
    {
      if (disposing)
      {
        if (_noSelectionTmr != null)
        {
          _noSelectionTmr.Stop();
          _noSelectionTmr.Dispose();
          _noSelectionTmr = null;
        }

        if (components != null)
        {
          components.Dispose();
        } 
      }

      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupingTreeOld));
      this._tree = new Core.UI.MultiSelectTreeView();
      this._imageLst = new System.Windows.Forms.ImageList(this.components);
      this._noSelectionTmr = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
      // 
      // _tree
      // 
      this._tree.BackColor = System.Drawing.SystemColors.Window;
      this._tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tree.HideSelection = false;
      this._tree.HighestLevelSelectionAllowed = 0;
      this._tree.ImageList = this._imageLst;
      this._tree.Location = new System.Drawing.Point(0, 0);
      this._tree.MultiSelect = true;
      this._tree.Name = "_tree";
      this._tree.ReadOnly = false;
      this._tree.ShowPlusMinus = false;
      this._tree.ShowRootLines = false;
      this._tree.Size = new System.Drawing.Size(504, 464);
      this._tree.TabIndex = 0;
      this._tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._tree_AfterSelect);
      this._tree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this._tree_BeforeCollapse);
      // 
      // _imageLst
      // 
      this._imageLst.ImageSize = new System.Drawing.Size(16, 16);
      this._imageLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageLst.ImageStream")));
      this._imageLst.TransparentColor = System.Drawing.Color.Fuchsia;
      // 
      // _noSelectionTmr
      // 
      this._noSelectionTmr.Tick += new System.EventHandler(this._noSelectionTmr_Tick);
      // 
      // GroupingTreeOld
      // 
      this.Controls.Add(this._tree);
      this.Name = "GroupingTreeOld";
      this.Size = new System.Drawing.Size(504, 464);
      this.Load += new System.EventHandler(this.GroupingTree_Load);
      this.ResumeLayout(false);

    }
    #endregion

    #region Properties

    [Browsable(false)]
    public Ixrerio.Data.ProjDoc.GroupingDoc RootGrp
    {
      // The tree is rebuilt at once only after it has loaded; before that, the Load handler builds
      // from this value.
      set
      {
        _rootGroup = value;

        if (_loaded)
          ResetTreeData();
      }
    }

    public string RootGroupCode      
    {
      // Read only in ResetTreeData, where a non-empty value replaces the root node's label; it
      // takes effect on the next rebuild.
      set { _rootGroupCode = value; }
    }
     

    public GroupMarks DisableMarks
    {
      get { return _disabledMarks; }
      set 
      { 
        _disabledMarks = value;
        // A null value is painted as an empty GroupMarks, so every node returns to the normal
        // colour. Before loading there are no nodes, and ResetTreeData reapplies non-null marks.
        SetDisableGroupsColors(_disabledMarks ?? new GroupMarks());
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public GroupMarks SelectedGroups
    {
      get
      {
        GroupMarks selectedGroups = new GroupMarks();
        System.Collections.Generic.List<TreeNode> selectedNodes = _tree.GetSelectedNodes();
        if (selectedNodes != null)
        {
          foreach (TreeNode node in selectedNodes)
          {
            // The cast relies on every node having been built by LoadGroup, which stores the int
            // group ID in Tag.
            selectedGroups.Mark((int)node.Tag);
          }
        }

        return selectedGroups;
      }

      set
      {
        // if we aren't loaded yet, then save the marks to select as soon as we load
        // this will happen if the client sets the selected groups before the tree gets drawn.
        if (!_loaded)
        {
          _initialMarks = value;
          return;
        }

        System.Collections.Generic.List<TreeNode> selectedNodes = new System.Collections.Generic.List<TreeNode>();
        // Collects the nodes at every depth whose ID is marked in value.
        GetNodes(_tree.Nodes, selectedNodes, value, true); // get selected nodes
        
        // check that we got something
        if( selectedNodes.Count > 0 )
        {
          TreeNode[] nodes = selectedNodes.ToArray();

          _tree.SetSelectedNodes(nodes);
        }
        else
        {
          // When no node matches, the selection is cleared.
          _tree.SetSelectedNodes(null);
        }
      }
    }

    public bool MultiSelect
    {
      get { return _tree.MultiSelect; }
      set { _tree.MultiSelect = value; }
    }

    public bool ReadOnly
    {
      set { _tree.ReadOnly = value; }
    }

    #endregion // Properties

    #region protected mathod

    private void OnTreeSelectionChanged()
    {
      if (SelectionChanged != null)
        SelectionChanged(this.SelectedGroups);
    }

    #endregion  // protected mathod

    #region Private methods

    /// <summary>
    /// Rebuilds the whole tree from _rootGroup. With a null root the tree is left empty and _loaded
    /// is not changed.
    /// </summary>
    private void ResetTreeData()
    {
      _tree.Nodes.Clear();

      if (_rootGroup != null)
      {
        TreeNode node = LoadGroup(_rootGroup);
        if (!string.IsNullOrEmpty(_rootGroupCode))
        {
          node.Text = _rootGroupCode;
        }
        _tree.Nodes.Add(node);
        _tree.ExpandAll();

        // _loaded is set first so that the SelectedGroups setter applies the marks instead of
        // storing them again. Only the first build uses _initialMarks; later rebuilds do not
        // reselect.
        if (!_loaded && _initialMarks != null)        
        {
          _loaded = true;
          this.SelectedGroups = _initialMarks;
        }

        _loaded = true;

        if (_disabledMarks != null)
          SetDisableGroupsColors(this.DisableMarks);
      }
    }

    /// <summary>
    /// Runs in two passes: marked nodes turn grey and every other node goes back to the tree's
    /// ForeColor. This restores nodes that were disabled under earlier marks.
    /// </summary>
    private void SetDisableGroupsColors(GroupMarks groupsToDisable)
    {
      System.Collections.Generic.List<TreeNode> markedNodes = new System.Collections.Generic.List<TreeNode>();
      GetNodes(_tree.Nodes, markedNodes, groupsToDisable, true); // get marked node 
      foreach (TreeNode node in markedNodes)
      {
        node.ForeColor = SystemColors.ControlDark;
      }

      markedNodes.Clear();
      GetNodes(_tree.Nodes, markedNodes, groupsToDisable, false); // get all but the marked node
      foreach (TreeNode node in markedNodes)
      {
        node.ForeColor = _tree.ForeColor;
      }
    }

    /// <summary>
    /// Builds nodes recursively. Sketch groups use LEVEL when Count &gt; 0, otherwise SKETCH.
    /// Imported (data-transfer) groups use LEVEL. Other groups use DIM when they have any Dim, otherwise LEVEL. A
    /// null translated description gives an empty label.
    /// </summary>
    private TreeNode LoadGroup(Ixrerio.Data.ProjDoc.GroupingDoc grpDoc)
    {
      string nodeName = grpDoc.Desc;
      nodeName = Xm8State.Translator.GrpDescToDisplay(nodeName);
      if (nodeName == null)
        nodeName = "";

      TreeNode node = new TreeNode(nodeName);
      node.Tag = grpDoc.ID;

      ImageEnum imageIndex;
      switch (grpDoc.Source)
      {
        case GroupingSource.Sketch:

          imageIndex = (grpDoc.Count > 0) ? ImageEnum.LEVEL : ImageEnum.SKETCH;
          break;

        case GroupingSource.FromDataTransfer:

          imageIndex = ImageEnum.LEVEL;
          break;

        default:

          imageIndex = (grpDoc.Dim.Count > 0) ? ImageEnum.DIM : ImageEnum.LEVEL;
          break;
      }

      node.ImageIndex = (int)imageIndex;
      node.SelectedImageIndex = (int)imageIndex;    

      // ok now spin through its children
      Ixrerio.Data.ProjDoc.GroupingDoc child;
      // GetFirst and GetNext walk the direct children in order, and each child recurses, so the
      // tree mirrors the whole hierarchy.
      if( grpDoc.GetFirst(out child) )
      {
        do
        {
          node.Nodes.Add(LoadGroup(child));
        }
        while( child.GetNext(ref child) );
      }

      // return node
      return node;
    }

		/// <summary>
		/// Depth-first walk that appends each node whose marked state equals getMarked. Children
		/// are always visited, so a marked child under an unmarked parent is still found.
		/// </summary>
		static private void GetNodes(TreeNodeCollection nodes, System.Collections.Generic.List<TreeNode> markedNodes, GroupMarks marks, bool getMarked)
		{
			foreach (TreeNode node in nodes)
			{
        if (getMarked == marks.IsMarked((int)node.Tag))
				{
					// add this node
					markedNodes.Add(node);
				}

				// check children
				GetNodes(node.Nodes, markedNodes, marks, getMarked);
			}
		}

    #endregion // Private methods

    #region Event Handlers

    private enum ImageEnum
    {
      /// <summary>
      /// Members are cast to int and used as indexes into _imageLst, so their order must match the
      /// images.
      /// </summary>
      LEVEL,
      DIM,
      SKETCH,
    }

    private void GroupingTree_Load(object sender, System.EventArgs e)
    {
      // Skipped at design time, where no GroupingDoc has been supplied.
      if( !DesignMode && !Design.DesignTime )
      {
        ResetTreeData();

        // An explicitly empty initial selection starts the timer. Its tick reapplies the empty
        // marks, which clears any selection the tree holds by then.
        if (_initialMarks != null && _initialMarks.Count == 0)
          _noSelectionTmr.Start();
      }
    }

    private void _tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      OnTreeSelectionChanged();
    }

    private void _tree_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      e.Cancel = true;// never collapse node from tree.
    }

    private void _noSelectionTmr_Tick(object sender, System.EventArgs e)
    {
      // Stopped first so the tick runs only once.
      _noSelectionTmr.Stop();
      this.SelectedGroups = _initialMarks;
    }

    #endregion // Event Handlers    
  }
}
