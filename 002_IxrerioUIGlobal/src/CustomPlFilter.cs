using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.UI.Low;
using Core.Sys;
using Ixrerio.MP.Proj;
using Ixrerio.UI.PrintLib;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.Global
{
	/// <summary>
	/// Dialog for editing custom price list filters.
	/// </summary>
	public class CustomPlFilter : Xm8Form
	{
		// To make code more readable
		private const int			CSICODE_LEN = 2;

		private string				_plFilterName = "";
		private PLFilterData		_data;
		private PaletteDoc			_availablePhasesXML;
		private PLFilterDoc			_customPlFilterXML;
		private readonly string[]	ZENLELIX_DESC = {
											RS.GLOBAL_GENERAL_REQ, RS.GLOBAL_SITE_CONST, RS.GLOBAL_CONCRETE, 
											RS.GLOBAL_MASONRY, RS.GLOBAL_METALS, RS.GLOBAL_WOOD_PLASTICS, 
											RS.GLOBAL_THERMAL_MOISTURE, RS.GLOBAL_DOORS_WINDOWS, RS.GLOBAL_FINISHES, 
											RS.GLOBAL_SPECIALTIES, RS.GLOBAL_EQUIPMENT, RS.GLOBAL_FURNISHINGS, 
											RS.GLOBAL_SPECIAL_CONST, RS.GLOBAL_CONVEYING_SYS, RS.GLOBAL_MECHANICAL, 
											RS.GLOBAL_ELECTRICAL, "", "", "", RS.GLOBAL_ABC_MISC
                                           };
		private bool				_updateState;
		private bool				_treeLoaded;
		private bool				_viewMode;
		private bool				_viewByCat = true;
		private bool				_loaded;

		private Core.UI.NoFlickerTreeView PhaseTree;
		private System.Windows.Forms.Button SelectAll;
		private System.Windows.Forms.Button DeselectAll;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private Core.UI.ColumnEditor _nameEdit;
		private System.Windows.Forms.ImageList _imageList;
        private IContainer components;
        private Label _nameLbl;
        private CheckBox _sysPlFilterChk;
        private ComboBox _viewCbo;
        private Label _viewLbl;
        private Button _structural;
        private Button _contentsOnly;

		private enum NODE_STATE
		{
			CHECKED = 0,
			UNCHECKED = 1,
			PART_CHECKED = 2
		};

		public CustomPlFilter()
		{
			InitializeComponent();

			// Returns a char value that, when added to the end of
			// another mask, tells the control NOT to allow that char.
			char new_mask_char = Char.ToUpper(_nameEdit.NextAvailableMaskChar);

			_nameEdit.AddDynamicMaskChar(
				new_mask_char, 
				@"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}<>,_ ]", 
				MaskCharIndex.Literal);
			// The mask allows up to 30 of the dynamic mask char, which accepts letters, digits,
			// '<', '>', ',', '_' and space.
			_nameEdit.Mask = 30 + new_mask_char.ToString();

			ReplaceLanguage();
		}

		public void Initialize(PLFilterData data, IXm8State xm8State)
		{
			base.Initialize(xm8State);

			_data = data;
			_data.ContentsRemap				+= new ContentsRemap(_data_ContentsRemap);

			// The initial view comes from the availability of the category row format. Index 0 of
			// the combo box is Category and index 1 is Division.
			_viewByCat = ((ICoreState)xm8State).IsAvailable(AvailableEnum.PRICELISTGRID_FORMAT_ROW_CATEGORY);
			PlFilterNodeInfo.IsCategory = _viewByCat;

			_viewCbo.SelectedIndex = (_viewByCat) ? 0 : 1;
			_viewCbo.SelectedIndexChanged += new EventHandler(_viewCbo_SelectedIndexChanged);

			PaletteDoc phasesXML = (PaletteDoc)_data.GetPhasesXML(_viewByCat);
			if (phasesXML != null)
			{
				_availablePhasesXML = new PaletteDoc(phasesXML);
			}

			_customPlFilterXML = new PLFilterDoc();
			_plFilterName = "";
			_sysPlFilterChk.Enabled = false;
		}
		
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomPlFilter));
            this._nameEdit = new Core.UI.ColumnEditor();
            this._nameLbl = new System.Windows.Forms.Label();
            this.PhaseTree = new Core.UI.NoFlickerTreeView();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this.SelectAll = new System.Windows.Forms.Button();
            this.DeselectAll = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this._sysPlFilterChk = new System.Windows.Forms.CheckBox();
            this._viewCbo = new System.Windows.Forms.ComboBox();
            this._viewLbl = new System.Windows.Forms.Label();
            this._structural = new System.Windows.Forms.Button();
            this._contentsOnly = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _nameEdit
            // 
            this._nameEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._nameEdit.BackGroundImageBegin = null;
            this._nameEdit.BackGroundImageEnd = null;
            this._nameEdit.BorderAdjustX = 1;
            this._nameEdit.BorderAdjustY = 1;
            this._nameEdit.Location = new System.Drawing.Point(100, 440);
            this._nameEdit.MaskType = Core.Data.MaskType.Custom; // the filter-name mask Initialize sets
            this._nameEdit.Name = "_nameEdit";
            this._nameEdit.Size = new System.Drawing.Size(210, 20);
            this._nameEdit.TabIndex = 8;
            this._nameEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._nameEdit_KeyPress);
            // 
            // _nameLbl
            // 
            this._nameLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._nameLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nameLbl.Location = new System.Drawing.Point(5, 442);
            this._nameLbl.Name = "_nameLbl";
            this._nameLbl.Size = new System.Drawing.Size(95, 16);
            this._nameLbl.TabIndex = 7;
            this._nameLbl.Text = "Filter Name:";
            this._nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PhaseTree
            // 
            this.PhaseTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PhaseTree.FullRowSelect = true;
            this.PhaseTree.ImageIndex = 1;
            this.PhaseTree.ImageList = this._imageList;
            this.PhaseTree.Location = new System.Drawing.Point(5, 30);
            this.PhaseTree.Name = "PhaseTree";
            this.PhaseTree.SelectedImageIndex = 0;
            this.PhaseTree.Size = new System.Drawing.Size(381, 404);
            this.PhaseTree.Sorted = true;
            this.PhaseTree.TabIndex = 2;
            this.PhaseTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.PhaseTree_BeforeCollapse);
            this.PhaseTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.PhaseTree_BeforeExpand);
            this.PhaseTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PhaseTree_MouseDown);
            this.PhaseTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PhaseTree_MouseUp);
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "");
            this._imageList.Images.SetKeyName(1, "");
            this._imageList.Images.SetKeyName(2, "");
            // 
            // SelectAll
            // 
            this.SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SelectAll.Location = new System.Drawing.Point(390, 30);
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.Size = new System.Drawing.Size(93, 23);
            this.SelectAll.TabIndex = 3;
            this.SelectAll.Text = "&Select All";
            this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
            // 
            // DeselectAll
            // 
            this.DeselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DeselectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DeselectAll.Location = new System.Drawing.Point(390, 60);
            this.DeselectAll.Name = "DeselectAll";
            this.DeselectAll.Size = new System.Drawing.Size(93, 23);
            this.DeselectAll.TabIndex = 4;
            this.DeselectAll.Text = "&Deselect All";
            this.DeselectAll.Click += new System.EventHandler(this.DeselectAll_Click);
            // 
            // OK
            // 
            this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OK.Location = new System.Drawing.Point(335, 464);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(70, 23);
            this.OK.TabIndex = 10;
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Cancel.Location = new System.Drawing.Point(409, 464);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(70, 23);
            this.Cancel.TabIndex = 11;
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // _sysPlFilterChk
            // 
            this._sysPlFilterChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._sysPlFilterChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sysPlFilterChk.Location = new System.Drawing.Point(16, 468);
            this._sysPlFilterChk.Name = "_sysPlFilterChk";
            this._sysPlFilterChk.Size = new System.Drawing.Size(174, 16);
            this._sysPlFilterChk.TabIndex = 9;
            this._sysPlFilterChk.TabStop = false;
            this._sysPlFilterChk.Text = "System Filter";
            this._sysPlFilterChk.Visible = false;
            // 
            // _viewCbo
            // 
            this._viewCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._viewCbo.DropDownWidth = 120;
            this._viewCbo.Items.AddRange(new object[] {
            "Category",
            "Division"});
            this._viewCbo.Location = new System.Drawing.Point(62, 4);
            this._viewCbo.Name = "_viewCbo";
            this._viewCbo.Size = new System.Drawing.Size(128, 21);
            this._viewCbo.TabIndex = 1;
            // 
            // _viewLbl
            // 
            this._viewLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._viewLbl.Location = new System.Drawing.Point(6, 6);
            this._viewLbl.Name = "_viewLbl";
            this._viewLbl.Size = new System.Drawing.Size(52, 21);
            this._viewLbl.TabIndex = 0;
            this._viewLbl.Text = "View:";
            this._viewLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _structural
            // 
            this._structural.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._structural.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._structural.Location = new System.Drawing.Point(390, 120);
            this._structural.Name = "_structural";
            this._structural.Size = new System.Drawing.Size(93, 23);
            this._structural.TabIndex = 6;
            this._structural.Text = "Structural";
            this._structural.Visible = false;
            this._structural.Click += new System.EventHandler(this._structural_Click);
            // 
            // _contentsOnly
            // 
            this._contentsOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._contentsOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._contentsOnly.Location = new System.Drawing.Point(390, 90);
            this._contentsOnly.Name = "_contentsOnly";
            this._contentsOnly.Size = new System.Drawing.Size(93, 23);
            this._contentsOnly.TabIndex = 5;
            this._contentsOnly.Text = "Contents";
            this._contentsOnly.Visible = false;
            this._contentsOnly.Click += new System.EventHandler(this._contentsOnly_Click);
            // 
            // CustomPlFilter
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(487, 494);
            this.Controls.Add(this._contentsOnly);
            this.Controls.Add(this._structural);
            this.Controls.Add(this._viewLbl);
            this.Controls.Add(this._viewCbo);
            this.Controls.Add(this._sysPlFilterChk);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.DeselectAll);
            this.Controls.Add(this.SelectAll);
            this.Controls.Add(this.PhaseTree);
            this.Controls.Add(this._nameLbl);
            this.Controls.Add(this._nameEdit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 426);
            this.Name = "CustomPlFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Price List Filter Editor";
            this.Load += new System.EventHandler(this.CustomPlFilter_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void PhaseTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_viewMode)
			{
				return;
			}

			// MouseUp toggles a node only when this flag is set here. Expanding or collapsing
			// clears it between down and up, so a click on the +/- glyph does not also toggle the
			// node.
			_updateState = true;
		}

		private void SelectAll_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				CheckNode(PhaseTree.Nodes[i], NODE_STATE.CHECKED);
			}
			
			OK.Enabled = true;
		}

		private void DeselectAll_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				CheckNode(PhaseTree.Nodes[i], NODE_STATE.UNCHECKED);
			}

			OK.Enabled = false;
		}

		private void PhaseTree_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Reset check state on collapse so toggling checkboxes 
			// on collapsed nodes won't work.  User should expand first.
			_updateState = false;
		}

		private void PhaseTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			_updateState = false;
		}

		private void PhaseTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Return if in view mode or the tree control was expanded/collapsed
			if (_viewMode)
			{
				return;
			}

			TreeNode clickedNode = PhaseTree.GetNodeAt(e.X, e.Y);
			if (!_updateState || clickedNode == null)
			{
				return;
			}

			// If the node was unchecked before, check it, otherwise, uncheck it
			NODE_STATE state;
			// Any state other than UNCHECKED, partial included, toggles to UNCHECKED. Only a fully
			// unchecked node becomes checked.
			if (clickedNode.ImageIndex == (int)NODE_STATE.UNCHECKED)
			{
				state = NODE_STATE.CHECKED;
			}
			else
			{
				state = NODE_STATE.UNCHECKED;
			}

			// Update Node check state and images
			CheckNode(clickedNode, state);

			// Set the OK button to enabled if at least one node is checked
			SetOK_State();
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			string newPlFilterName = _nameEdit.Text.Trim();

			// If filter name is valid, then return OK, otherwise, let them change the name
			if (ValidateName(newPlFilterName))
			{
				// A rename removes the stored filter under its old code before the save under the
				// new name. A new filter has an empty old name, so nothing is deleted.
				if (_plFilterName != newPlFilterName && _plFilterName.Length > 0)
				{
					// Delete the old name and then save it with the new name
					_data.DeleteCustomPlFilter(Xm8State.Translator.PLFilterCodeFromDisplay(_plFilterName));
				}
				
				_plFilterName = newPlFilterName;
				
				// Save in table.
				SaveCustomPlFilter(true);

				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void CustomPlFilter_Load(object sender, System.EventArgs e)
		{
			// Load is also called again by the Show methods on reuse, so all control state is
			// rebuilt here instead of being kept from the previous showing.
			PhaseTree.BeginUpdate();
			_loaded = true;

			// Initialize the tree based on the ZENLELIX table
			_nameEdit.Text = "";
			ResetTree();
			_sysPlFilterChk.Checked = false;
			this.PhaseTree.Enabled	= true;
			this._nameEdit.Enabled	= true;
			this.SelectAll.Enabled	= !_viewMode;
			this.DeselectAll.Enabled = !_viewMode;

			// Put values in controls based on custom XML
			if (_customPlFilterXML != null && _customPlFilterXML.Count > 0)
			{
				// If it's a system filter, disable the controls, show and check the SYSTEM checkbox
				if (_customPlFilterXML.IsSystem)
				{
					_sysPlFilterChk.Checked = true;
	
					this.PhaseTree.Enabled	= false;
					this._nameEdit.Enabled	= false;
					this.SelectAll.Enabled	= false;
					this.DeselectAll.Enabled = false;
				}
				
				this._nameEdit.Text = _plFilterName;
				MapCustomPlFilter();
			}

			PhaseTree.EndUpdate();
			SetOK_State();
		}

		private void ResetTree()
		{
			PhaseTree.CollapseAll();

			// The tree is built only once for each palette. A view change or a remap clears
			// _treeLoaded first to force a rebuild. The check states are still reset on every
			// call.
			if (!_treeLoaded)		// Only initialize the tree once
			{
				if (_availablePhasesXML != null)
				{
					_treeLoaded = true;

					// An empty ZENLELIXCodes list sets _treeLoaded but adds no nodes, so later calls do
					// not retry the load.
					using (new WaitIndicator())
					{
						if (_availablePhasesXML.ZENLELIXCodes != null)
						{
							if (_viewByCat)
							{
								LoadCatTree();
							}
							else
							{
								LoadPhaseTree();
							}
						}
					}
				}
				else
				{
					MessageBoxOld.SeriousError(this, RS.GLOBAL_NO_PHASE_DATA);
				}
			}

			// always reset all state
			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				CheckNode(PhaseTree.Nodes[i], NODE_STATE.UNCHECKED);
			}
		}

		private void LoadPhaseTree()
		{
			ZENLELIXCodeDoc zenlelixCodeDoc; // Master structure is irrelevant here
			if (_availablePhasesXML.ZENLELIXCodes.GetFirst(out zenlelixCodeDoc))
			{
				do
				{
					PhaseDoc phaseDoc;	

					// Build the ZENLELIX code node
					PlFilterNodeInfo zenlelixInfo = new PlFilterNodeInfo();
					zenlelixInfo._type = PlFilterNodeType.ZENLELIX;
					zenlelixInfo._id = zenlelixCodeDoc.ID;
					try
					{
						// ZENLELIX ids are one-based: id "1" picks entry 0. A non-numeric or
						// out-of-range id lands in the catch and shows the generic error
						// description.
						zenlelixInfo._desc = ZENLELIX_DESC[Convert.ToInt32(zenlelixCodeDoc.ID) - 1]; // Index is one less than number
					}
					catch
					{
						zenlelixInfo._desc = RS.GLOBAL_ZENLELIX_ERR;
					}

					TreeNode zenlelixTreeNode = new TreeNode(zenlelixInfo.ToString());
					zenlelixTreeNode.Tag = zenlelixInfo;

					if (zenlelixCodeDoc.Phases != null)
					{
						if (zenlelixCodeDoc.Phases.GetFirst(out phaseDoc))
						{
							do
							{
								PlFilterNodeInfo phaseInfo = new PlFilterNodeInfo();
								phaseInfo._type = PlFilterNodeType.Phase;
								phaseInfo._id = phaseDoc.ID;
	
								string desc = phaseDoc.Desc;

                                desc = Xm8State.Translator.PhaseDescToDisplayStripID(int.Parse(phaseDoc.ID), desc);
	
								phaseInfo._desc = desc;

								// Add node to the ZENLELIX code node
								TreeNode phaseTreeNode = new TreeNode(phaseInfo.ToString());
								phaseTreeNode.Tag = phaseInfo;
								zenlelixTreeNode.Nodes.Add(phaseTreeNode);
								AddItemNodes(phaseTreeNode, phaseDoc);
							}
							while (zenlelixCodeDoc.Phases.GetNext(ref phaseDoc));
						}
					}

					PhaseTree.Nodes.Add(zenlelixTreeNode);
				}
				while (_availablePhasesXML.ZENLELIXCodes.GetNext(ref zenlelixCodeDoc));
			}
		}

		/// <summary>
		/// Category view uses only the first ZENLELIX code of the palette. Each of its phases becomes a
		/// root PHASE node that holds items directly, giving two levels instead of three.
		/// </summary>
		private void LoadCatTree()
		{
			ZENLELIXCodeDoc zenlelixCodeDoc; // Master structure is irrelevant here
			if (_availablePhasesXML.ZENLELIXCodes.GetFirst(out zenlelixCodeDoc))
			{
			
				PhaseDoc phaseDoc;
				if (zenlelixCodeDoc.Phases != null)
				{
					if (zenlelixCodeDoc.Phases.GetFirst(out phaseDoc))
					{
						do
						{
							// Build the category node
							PlFilterNodeInfo catInfo = new PlFilterNodeInfo();
							catInfo._type = PlFilterNodeType.Phase;
							catInfo._id = Xm8State.Translator.CatCodeToDisplay(phaseDoc.ID);
							catInfo._desc = Xm8State.Translator.CatDescToDisplay(phaseDoc.ID, phaseDoc.Desc); 

							TreeNode catTreeNode = new TreeNode(catInfo.ToString());
							catTreeNode.Tag = catInfo;
							AddItemNodes(catTreeNode, phaseDoc);
							PhaseTree.Nodes.Add(catTreeNode);
						}
						while (zenlelixCodeDoc.Phases.GetNext(ref phaseDoc));
					}
				}
			}
		}

		private void AddItemNodes(TreeNode phaseNode, PhaseDoc phaseDoc)
		{
			PaletteItemDoc itemDoc;	
			if (phaseDoc.PaletteItems.GetFirst(out itemDoc))
			{
				do
				{
					PlFilterNodeInfo itemInfo = new PlFilterNodeInfo();
					itemInfo._type = PlFilterNodeType.Item;
					string catSel = Item.BuildCode(itemDoc.Category, itemDoc.Selector);
					string catSelDisplay = Xm8State.Translator.ItemCodeToDisplay(catSel);
					itemInfo._catCode = catSelDisplay;

					string desc = itemDoc.Desc;
					string descDisplay = Xm8State.Translator.ItemDescToDisplay(itemDoc.Category, itemDoc.Selector, desc);
					itemInfo._desc = descDisplay;

					itemInfo._id = itemDoc.ID;

					TreeNode itemNode = new TreeNode(itemInfo.ToString());
					itemNode.Tag = itemInfo;

					// Add node to the phase node
					phaseNode.Nodes.Add(itemNode);
				}
				while (phaseDoc.PaletteItems.GetNext(ref itemDoc));
			}
		}

		private void MapCustomPlFilter()
		{
			// Walk the tree check the items from the custom price list
			using (new WaitIndicator())
			{
				// deselect all
				for (int i = 0; i < PhaseTree.Nodes.Count; i++)
				{
					CheckNode(PhaseTree.Nodes[i], NODE_STATE.UNCHECKED);
				}

				if (_customPlFilterXML != null)
				{
					if (_viewByCat)
					{
						MapByCat();
					}
					else
					{
						MapByPhase();
					}
				}
			}
		}

		private void MapByPhase()
		{
			PLFilterPhaseDoc pl_phaseDoc;
			PLFilterItemDoc pl_itemDoc;
			// Only the first phase document of a saved filter is read. Saves always write a single
			// ROOT document, so it holds every item.
			if (_customPlFilterXML.GetFirst(out pl_phaseDoc))
			{
				if (pl_phaseDoc.GetFirst(out pl_itemDoc))
				{
					do
					{
						string group;
						string item;
						ItemActivityDoc doc;
						// Get the obj name from the cat code
						Item.ExtractCodePieces(pl_itemDoc.CatCode, out group, out item);

						// Figure out the phase
						ItemDoc itemDoc;
						if (_data.PL.GetItem(group, item, out itemDoc))
						{
							// The activity is looked up in the order "+", "R", "-", and the first
							// one found supplies the phase.
							if (itemDoc.Get("+", out doc) || itemDoc.Get("R", out doc) || itemDoc.Get("-", out doc))
							{
								int phase = doc.PhaseID;

								PhaseItem		mappedPhase;
                                // A phase id missing from PhaseHash falls back to phase 112. If
                                // that is missing too, the item is skipped, and continue moves on
                                // to the GetNext condition of the do-while.
                                if (!(((ICoreState)Xm8State).PhaseHash.TryGetValue(phase, out mappedPhase)))
								{
                                    phase = 112;
                                    if (!(((ICoreState)Xm8State).PhaseHash.TryGetValue(phase, out mappedPhase)))
									{
										continue;
									}
								}
					
								// Display format: 00XX, description with phase id and cat/sel
								string mappedDesc	= mappedPhase.Desc;
								// Item node ids are the phase padded to four chars followed by the
								// cat/sel code. For example, phase 42 gives "42  " plus the code.
								string id			= phase.ToString().PadRight(4, ' ');

								id += Item.BuildCode(group, item);

								PlFilterNodeInfo zenlelixInfo;
								PlFilterNodeInfo phaseInfo;
								ParseXmlPhaseDesc(mappedDesc, out zenlelixInfo, out phaseInfo);

								phaseInfo._id = phase.ToString();

								TreeNode zenlelixNode = FindNode(PhaseTree.Nodes, zenlelixInfo._id);
								if (zenlelixNode != null)
								{
									TreeNode phaseNode = FindNode(zenlelixNode.Nodes, phaseInfo._id);
									if (phaseNode != null)
									{
										TreeNode itemNode = FindNode(phaseNode.Nodes, id);
										if (itemNode != null)
										{
											CheckNode(itemNode, NODE_STATE.CHECKED);
										}
									}
								}
							}
						}
					}
					while (pl_phaseDoc.GetNext(ref pl_itemDoc));
				}
			}
		}

		private void MapByCat()
		{
			PLFilterPhaseDoc	pl_zenlelixCodeDoc;
			PLFilterItemDoc		pl_itemDoc;
			if (_customPlFilterXML.GetFirst(out pl_zenlelixCodeDoc))
			{
				if (pl_zenlelixCodeDoc.GetFirst(out pl_itemDoc))
				{
					do
					{
						string group;
						string item;
						Item.ExtractCodePieces(pl_itemDoc.CatCode, out group, out item);
						
						PlFilterNodeInfo	catInfo = new PlFilterNodeInfo();
						catInfo._id = Xm8State.Translator.CatCodeToDisplay(group);

						TreeNode catNode = FindNode(PhaseTree.Nodes, catInfo._id);
						if (catNode != null)
						{
							// Items are matched by their stored CatCode, while the category node
							// is matched by its display code.
							TreeNode itemNode = FindNode(catNode.Nodes, pl_itemDoc.CatCode);
							if (itemNode != null)
							{
								CheckNode(itemNode, NODE_STATE.CHECKED);
							}
						}
					}
					while (pl_zenlelixCodeDoc.GetNext(ref pl_itemDoc));
				}
			}
		}

		private static void UpdateImageIndex(TreeNode node, NODE_STATE state)
		{
			node.ImageIndex = (int)state;
			node.SelectedImageIndex = (int)state;
		}

		private void CheckNode(TreeNode node, NODE_STATE state)
		{
			// Check to see if anything needs to be done.
			if (node.ImageIndex == (int)state || state == NODE_STATE.PART_CHECKED)
			{
				return;
			}

			PlFilterNodeInfo nodeInfo = (PlFilterNodeInfo)node.Tag;

			// Update Node State in all children if it's a item or phase node
			if (nodeInfo._type == PlFilterNodeType.Item)
			{
				// The parent is updated before the image changes, because UpdateParentNode needs
				// the old state read from ImageIndex to undo that state's count.
				UpdateParentNode(node.Parent, (NODE_STATE)node.ImageIndex, state);
				UpdateImageIndex(node, state);
			}
			else if (nodeInfo._type == PlFilterNodeType.Phase)
			{
				for (int j = 0; j < node.Nodes.Count; j++)
				{
					UpdateImageIndex(node.Nodes[j], state);
				}

				// In division view a phase has a ZENLELIX parent whose counters must follow. In
				// category view the phase is a root node with no parent, so this call must be
				// skipped.
				if (! _viewByCat)
				{
					UpdateParentNode(node.Parent, (NODE_STATE)node.ImageIndex, state);
				}

				if (state == NODE_STATE.CHECKED)
				{
					nodeInfo._checkedChildren = node.Nodes.Count;
				}
				else if (state == NODE_STATE.UNCHECKED)
				{
					nodeInfo._checkedChildren = 0;
				}

				node.Tag = nodeInfo;
				UpdateImageIndex(node, state);
			}
			// Update Node State in all children if it's a zenlelix node
			// and corresponding parent nodes
			else if (nodeInfo._type == PlFilterNodeType.ZENLELIX)
			{
				for (int j = 0; j < node.Nodes.Count; j++)
				{
					TreeNode currPhaseNode = node.Nodes[j];
					for (int k = 0; k < currPhaseNode.Nodes.Count; k++)
					{
						UpdateImageIndex(currPhaseNode.Nodes[k], state);
					}

					// Update Check count in the phase node
					PlFilterNodeInfo phaseInfo = (PlFilterNodeInfo)currPhaseNode.Tag;
					if (state == NODE_STATE.CHECKED)
					{
						phaseInfo._checkedChildren = currPhaseNode.Nodes.Count;
					}
					else if (state == NODE_STATE.UNCHECKED)
					{
						phaseInfo._checkedChildren = 0;
					}
					currPhaseNode.Tag = phaseInfo;

					UpdateImageIndex(currPhaseNode, state);
				}

				// Update the check count in the zenlelix parent node
				nodeInfo._partialChildren = 0;
				if (state == NODE_STATE.CHECKED)
				{
					nodeInfo._checkedChildren = node.Nodes.Count;
				}
				else if (state == NODE_STATE.UNCHECKED)
				{
					nodeInfo._checkedChildren = 0;
				}
				node.Tag = nodeInfo;

				UpdateImageIndex(node, state);
			}
		}

		/// <summary>
		/// Keeps the parent's _checkedChildren and _partialChildren matching its children: the
		/// child's old state is taken off and its new state added on. For example, a child going
		/// from PART_CHECKED to CHECKED gives partial -1 and checked +1.
		/// </summary>
		private void UpdateParentNode(TreeNode parentNode, NODE_STATE childBeforeState, NODE_STATE childAfterState)
		{
			// Check to see if anything needs to be done.
			if (childBeforeState == childAfterState)
			{
				return;
			}

			PlFilterNodeInfo parentInfo = (PlFilterNodeInfo)parentNode.Tag;
			if (childBeforeState == NODE_STATE.CHECKED)
			{
				parentInfo._checkedChildren--;
			}
			if (childBeforeState == NODE_STATE.PART_CHECKED)
			{
				parentInfo._partialChildren--;
			}

			if (childAfterState == NODE_STATE.CHECKED)
			{
				parentInfo._checkedChildren++;
			}
			if (childAfterState == NODE_STATE.PART_CHECKED)
			{
				parentInfo._partialChildren++;
			}

			parentNode.Tag = parentInfo;
			UpdateNodeState(parentNode);
		}

		// Update the given nodes state based on the state of it's children.
		// If it's a item node, then we know to toggle the parent node if our state has changed.
		private void UpdateNodeState(TreeNode node)
		{
			PlFilterNodeInfo nodeInfo = (PlFilterNodeInfo)node.Tag;
			if (nodeInfo._type == PlFilterNodeType.Phase)
			{
				// Because regular phases can be in more than one ZENLELIX code, the check state must be 
				// checked for, or else the parent node will be continue to toggle
				NODE_STATE beforeState = (NODE_STATE)node.ImageIndex;

				// Check to see how many child items were and set the state accordingly
				if (nodeInfo._checkedChildren == node.Nodes.Count)
				{
					UpdateImageIndex(node, NODE_STATE.CHECKED);
				}
				else if (nodeInfo._checkedChildren > 0 && 
						 nodeInfo._checkedChildren < node.Nodes.Count)
				{
					UpdateImageIndex(node, NODE_STATE.PART_CHECKED);
				}
				else 
				{
					UpdateImageIndex(node, NODE_STATE.UNCHECKED);
				}

				// The phase's state before and after is passed on, so the ZENLELIX parent counts move
				// only when the phase's displayed state really changed.
				if (! _viewByCat)
				{
					UpdateParentNode(node.Parent, beforeState, (NODE_STATE)node.ImageIndex);
				}
			}
			else if (nodeInfo._type == PlFilterNodeType.ZENLELIX)
			{
				// Check to see how many child items were and set the state accordingly
				if (nodeInfo._checkedChildren == node.Nodes.Count)
				{
					UpdateImageIndex(node, NODE_STATE.CHECKED);
				}
				else if (nodeInfo._checkedChildren > 0 || 
						 nodeInfo._partialChildren > 0)
				{
					UpdateImageIndex(node, NODE_STATE.PART_CHECKED);
				}
				else 
				{
					UpdateImageIndex(node, NODE_STATE.UNCHECKED);
				}
			}
		}
		
		private void SaveCustomPlFilter(bool toTable)
		{
			// A fresh doc is built on every save, so the saved filter holds exactly what is ticked
			// in the tree at this moment. Version 2 is written every time.
			_customPlFilterXML = new PLFilterDoc();
			_customPlFilterXML.Name = Xm8State.Translator.PLFilterExactCodeFromDisplay(_plFilterName);
			_customPlFilterXML.IsSystem = _sysPlFilterChk.Checked;
            _customPlFilterXML.Version = 2;

			if (_viewByCat)
			{
				SaveCategoryFilter();
			}
			else
			{
				SavePhaseFilter();
			}

			if (toTable)
			{
				_data.SaveCustomPlFilter(_customPlFilterXML);
			}
		}

		private void SaveCategoryFilter()
		{
			// Create a doc that has the ZENLELIX code as it's attribute.
			// Note: Set the ID attribute to ROOT a new PLFilterPhaseDoc object. 
			// That way if this is a system filter, we can not show the root ZENLELIX code in the 
			// UI, but still hold the tree structure for binary search and pl generation.
			PLFilterPhaseDoc pl_zenlelixCodeDoc = new PLFilterPhaseDoc();
			pl_zenlelixCodeDoc.ID		= "ROOT";
			pl_zenlelixCodeDoc.Desc		= "ROOT";
			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				TreeNode currZenlelixNode = PhaseTree.Nodes[i];
				// A parent that is UNCHECKED cannot have ticked children, so its whole subtree is
				// skipped. Partial parents are walked.
				if (currZenlelixNode.ImageIndex != (int)NODE_STATE.UNCHECKED)
				{
					for (int j = 0; j < currZenlelixNode.Nodes.Count; j++)
					{
						TreeNode currItemNode = currZenlelixNode.Nodes[j];
						if (currItemNode.ImageIndex != (int)NODE_STATE.UNCHECKED)
						{
							PLFilterItemDoc pl_itemDoc	= new PLFilterItemDoc();
							pl_itemDoc.ID				= Xm8State.Translator.ItemCodeFromDisplay(((PlFilterNodeInfo)currItemNode.Tag)._catCode);
							pl_itemDoc.CatCode			= Xm8State.Translator.ItemCodeFromDisplay(((PlFilterNodeInfo)currItemNode.Tag)._catCode);
							pl_zenlelixCodeDoc.Add(pl_itemDoc);
						}
					}
				}
			}

			_customPlFilterXML.Add(pl_zenlelixCodeDoc);
		}

		private void SavePhaseFilter()
		{
			// Create a doc that has the ZENLELIX code as it's attribute.
			// Note: Set the ID attribute to ROOT a new PLFilterPhaseDoc object. 
			// That way if this is a system filter, we can not show the root ZENLELIX code in the 
			// UI, but still hold the tree structure for binary search and pl generation.
			PLFilterPhaseDoc pl_zenlelixCodeDoc = new PLFilterPhaseDoc();
			pl_zenlelixCodeDoc.ID			= "ROOT";
			pl_zenlelixCodeDoc.Desc			= "ROOT";
			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				TreeNode currZenlelixNode = PhaseTree.Nodes[i];
				if (currZenlelixNode.ImageIndex != (int)NODE_STATE.UNCHECKED)
				{
					for (int j = 0; j < currZenlelixNode.Nodes.Count; j++)
					{
						TreeNode currPhaseNode = currZenlelixNode.Nodes[j];
						if (currPhaseNode.ImageIndex != (int)NODE_STATE.UNCHECKED)
						{
							for (int k = 0; k < currPhaseNode.Nodes.Count; k++)
							{
								TreeNode currItemNode = currPhaseNode.Nodes[k];
								if (currItemNode.ImageIndex != (int)NODE_STATE.UNCHECKED)
								{
									PLFilterItemDoc pl_itemDoc	= new PLFilterItemDoc();
									pl_itemDoc.ID				= Xm8State.Translator.ItemCodeFromDisplay(((PlFilterNodeInfo)currItemNode.Tag)._catCode);
									pl_itemDoc.CatCode			= Xm8State.Translator.ItemCodeFromDisplay(((PlFilterNodeInfo)currItemNode.Tag)._catCode);
									pl_zenlelixCodeDoc.Add(pl_itemDoc);
								}
							}
						}
					}
				}
			}

			_customPlFilterXML.Add(pl_zenlelixCodeDoc);
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, string nodeId)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				string id = ((PlFilterNodeInfo)nodes[i].Tag)._id;
				if (id.Equals(nodeId))
				{
					return nodes[i];
				}
			}

			return null;
		}

		private void ParseXmlPhaseDesc(string xmlDesc, out PlFilterNodeInfo zenlelixInfo, out PlFilterNodeInfo phaseInfo)
		{
			zenlelixInfo		= new PlFilterNodeInfo();
			phaseInfo	= new PlFilterNodeInfo();
			zenlelixInfo._type = PlFilterNodeType.ZENLELIX;
			phaseInfo._type = PlFilterNodeType.Phase;
			
			// Guard keeps both Substring calls inside the string: the desc must be longer than
			// CSICODE_LEN, and the phase text starts after a two-char ZENLELIX code plus one separator,
			// so "03 Concrete" gives id "03" and desc "Concrete". Shorter input resets both infos,
			// and their ids then match no tree node.
			if (xmlDesc.Length > CSICODE_LEN)
			{
				string idStr = xmlDesc.Substring(0, 2);
				phaseInfo._desc = xmlDesc.Substring(3, xmlDesc.Length - 3);

                zenlelixInfo._id = idStr.Trim();
				try
				{
                    int idInt;

                    // ZENLELIX_DESC is indexed by code minus one, so "03" maps to entry 2. A code of 0
                    // or above the table size throws, and the catch turns that into the error text
                    // instead of failing the load.
                    zenlelixInfo._desc = int.TryParse(idStr, out idInt) 
                        ? ZENLELIX_DESC[idInt - 1] // Index is one less than number
                        : RS.GLOBAL_ZENLELIX_ERR;
				}
				catch (IndexOutOfRangeException)
				{
					zenlelixInfo._desc = RS.GLOBAL_ZENLELIX_ERR;
				}
			}
			else
			{
				zenlelixInfo.Reset();
				phaseInfo.Reset();
			}
		}

		private bool ValidateName(string name)
		{
			string msg;
			if (name.Length == 0)
			{
				msg = RS.GLOBAL_FILTER_NAME_BLANK;
			}
			else if (name.Equals(_plFilterName))
			{
				return true;
			}
			else if (_data.IsNameAvailable(Xm8State.Translator.PLFilterCodeFromDisplay(name))) 
			{
				return true;
			}
			else
			{
				msg = RS.GLOBAL_FILTER_NAME_IN_USE(_nameEdit.Text.Trim());
			}

			MessageBoxOld.Warning(this, msg);
			_nameEdit.Focus();

			return false;
		}

		public DialogResult ShowAddPlFilter(IWin32Window owner)
		{
			_plFilterName = "";
			_nameEdit.Enabled = true;
			_customPlFilterXML = new PLFilterDoc();

			// On the first showing, the Load event does the initialization. After that, Load is
			// not raised again, so it is called directly.
			if (_loaded)
			{
				EventArgs e = new EventArgs();
				CustomPlFilter_Load(this, e);
			}

			return ShowDialog(owner);
		}

		public DialogResult ShowEditPlFilter(IWin32Window owner, string plFilterToEdit)
		{
			_plFilterName = plFilterToEdit;
			_customPlFilterXML = new PLFilterDoc(_data.GetCustomPlFilterXML(Xm8State.Translator.PLFilterExactCodeFromDisplay(_plFilterName)));

			if (_loaded)
			{
				EventArgs e = new EventArgs();
				CustomPlFilter_Load(this, e);
			}

			return ShowDialog(owner);
		}  
		  
		public DialogResult ShowViewPlFilter(IWin32Window owner, string plFilterToEdit)
		{
			// View mode stays set on this instance, and MouseDown and MouseUp ignore clicks from
			// then on.
			_viewMode = true;
			_nameEdit.ReadOnly = true;
			OK.Hide();
			Cancel.Text = RS.GLOBAL_CLOSE;
			SelectAll.Enabled = false;
			DeselectAll.Enabled = false;

			return ShowEditPlFilter(owner, plFilterToEdit);
		}

		private void _nameEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Commas are rejected as typed, even though the mask character class admits them.
			if (e.KeyChar == ',')
			{
				e.Handled = true;
				return;
			}

			e.Handled = false;
		}

		private void _viewCbo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool newViewByCat = _viewCbo.SelectedIndex == 0;
			if (newViewByCat == _viewByCat)
			{
				return;
			}

            // The current ticks are captured into _customPlFilterXML without writing to the table,
            // then re-applied by MapCustomPlFilter to the tree rebuilt for the new view.
            SaveCustomPlFilter(false);
			_viewByCat = newViewByCat;
			// The static IsCategory flag is set together with _viewByCat, so node text formatting
			// matches the current view.
			PlFilterNodeInfo.IsCategory = _viewByCat;

			// Load the price list default palette
			_availablePhasesXML = new PaletteDoc(_data.GetPhasesXML(_viewByCat));

			PhaseTree.BeginUpdate();
			PhaseTree.Nodes.Clear();
			_treeLoaded = false;

			ResetTree();

			MapCustomPlFilter();
			PhaseTree.EndUpdate();
		}

        private void _contentsOnly_Click(object sender, System.EventArgs e)
        {
			DoContentsRemap(true);
			SetOK_State();
		}

        private void _structural_Click(object sender, System.EventArgs e)
        {
			DoContentsRemap(false);
			SetOK_State();
		}

		private void DoContentsRemap(bool contentsOnly)
		{
			// The price list is reloaded before the palette is rebuilt, so the new tree matches
			// the current contents. The remap then ticks nodes through the _data_ContentsRemap
			// callback, which needs that tree already in place.
			_data.GetPricelist(true, null);

			// Load the price list default palette
			_availablePhasesXML = new PaletteDoc(_data.GetPhasesXML(_viewByCat));

			PhaseTree.BeginUpdate();
			PhaseTree.Nodes.Clear();
			_treeLoaded = false;

			ResetTree();

			_data.DoContentsRemap(contentsOnly, null, null, null);

			PhaseTree.EndUpdate();
		}

		private void SetOK_State()
		{
			bool enabled = false;

			for (int i = 0; i < PhaseTree.Nodes.Count; i++)
			{
				// Checking only the root nodes is enough, since any ticked item makes its root
				// partial or checked.
				if (PhaseTree.Nodes[i].ImageIndex != (int)NODE_STATE.UNCHECKED)
				{
					enabled = true;
					break;
				}
			}
			
			OK.Enabled = enabled;
		}

		public string SelectedPlFilter 
		{
			get
			{
				return _plFilterName;
			}
		}

		public string PlFilterName
		{
			get 
			{ 
				return _plFilterName; 
			}
			set
			{
				_plFilterName = value;

				if (_nameEdit != null)
				{
					_nameEdit.Text = _plFilterName;
				}
			}
		}

		private void _data_ContentsRemap(ItemDoc itemDoc, ItemActivityDoc actDoc, PLFilterPhaseDoc phaseDoc)
		{
			// The parent key is the category in category view and the phase id in division view,
			// matching the root node ids of each tree.
			string parent = _viewByCat ? itemDoc.Category : actDoc.PhaseID.ToString();
			TreeNode parentNode = FindNode(PhaseTree.Nodes, parent);
			TreeNode node;
			if (parentNode != null)
			{
				node = FindNode(parentNode.Nodes, Item.BuildCode(itemDoc.Category, itemDoc.Selector));
				if (node != null)
				{
					CheckNode(node, NODE_STATE.CHECKED);
				}
			}
		}
	}
}
