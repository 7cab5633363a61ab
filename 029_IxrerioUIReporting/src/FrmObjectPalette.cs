/*
 * Lets the user pick a profile and a report definition type, loads the matching definition
 * document from a report-definition table, and shows its sections in a tree and the selected
 * section's tokens in a list. Selecting a tree node or list item stores it in shared fields
 * (_currentSection, _currentToken, _oldTokNode) and raises ObjectSelected so a host can show its
 * properties; UpdateProperty later writes the edited object back into the document. Context menus
 * add, insert, delete, copy and paste sections and tokens. Mouse-down on tree or list records a
 * drag object that CanAccept judges against a drop target. Text search and the breadcrumb trail
 * both navigate back to a section or token through LocateObjectSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Core.Data;
using Core.Rpt.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Code associated with the Reporting Definitions component of the UI.
	/// </summary>
	internal class FrmObjectPalette : Xm8UserControl
	{
		/// <summary>
		/// Placeholder text that Initialize puts at index 0 of comboBox2; it is compared against
		/// the selected item's text and removed on the first user change or mouse-down in that
		/// combo.
		/// </summary>
		[NotNull] private readonly string _selectRptTypeTxt = RS.REPORTING_UI_REPORT_TYPE;
		/// <summary>
		/// Key of the placeholder entry inserted at index 0 of the profile list; its three
		/// characters keep comboBox1_SelectedValueChanged from treating it as a profile code.
		/// </summary>
		[NotNull] private const string _selectProfileKey = "000";

		/// <summary>
		/// Becomes true once the placeholder entry has been taken out of the profile data source,
		/// so the removal runs only once.
		/// </summary>
		private bool _selectProfileTxtWasRemoved;

		#region Event Handling

		/// <summary>
		/// Event used to get notified when a profile/language/definition was selected from this
		/// Definition palette.
		/// </summary>
		public event ReportObjectSelectedEventHandler ObjectSelected;

		/// <summary>
		/// Event used to get notified when a the user invoked the search dialog, which indicates
		/// that the actual search has started.
		/// </summary>
		public event SearchStartedEventHandler SearchStarted;

		/// <summary>
		/// Raised after comboBox2 successfully loads a different definition type; the event data
		/// carries the loaded type.
		/// </summary>
		public event DefinitionChangedEventHandler DefinitionChanged;

		/// <summary>
		/// Raises the ObjectSelected event.
		/// </summary>
		/// <param name="e">ReportObjectSelectedEventArgs that contains the event data.</param>
		private void OnObjectSelected(ReportObjectSelectedEventArgs e)
		{
			// No handlers may be attached, in which case selecting an object only updates this
			// control's own state.
			if (ObjectSelected != null)
			{
				ObjectSelected(this, e);
			}
		}

		private void OnDefinitionChanged(DefinitionChangedEventArgs e)
		{
			if (DefinitionChanged != null)
			{
				DefinitionChanged(this, e);
			}
			// The flag is cleared after the handlers run, so they still read the value
			// DefinitionContentChanged had before the new definition loaded.
			_definitionContentChanged = false;
		}

		#endregion

		#region New Component Designer generated code

		/// <summary>
		/// Table passed to LoadDefinitionDoc; LoadDefinition reads from it for every type except
		/// None, so it has to be set before comboBox2 selects a real type.
		/// </summary>
		private IReportDefinition _defTbl;
		/// <summary>
		/// 0 while a section is the property target (InvokeSectionProperty), 1 while a token is
		/// (InvokeTokenProperty); UpdateProperty picks its write-back branch from this.
		/// </summary>
		private int _currentOpr;
		/// <summary>
		/// comboBox2 index of the loaded definition; used to revert the combo when a change is
		/// cancelled or fails, and cast to DefinitionTypeEnum by SaveDefinition.
		/// </summary>
		private int _curDefinitionIdx;
		/// <summary>
		/// Section shown in the property grid; new sections take their node path from it and
		/// searches start from it.
		/// </summary>
		private Section _currentSection;
		/// <summary>
		/// Snapshot of the section as it was when selected; its NodePath still locates the XML node
		/// after the name or description has been edited.
		/// </summary>
		private Section _secBeforeChange;
		/// <summary>
		/// Wrapper around the loaded definition document; LoadDefinition replaces it with a new
		/// instance on each successful load.
		/// </summary>
		private ReportDocExt _definitionDocExt = new ReportDocExt();
		/// <summary>
		/// Token shown in the property grid, or null when a section is the target; menu handlers
		/// act on it.
		/// </summary>
		private TokenBase _currentToken;
		/// <summary>
		/// Token stored by the list's Copy command; Paste is enabled only while this is non-null.
		/// </summary>
		private TokenBase _copiedToken;
		/// <summary>
		/// XML element backing _currentToken; UpdateProperty writes the edited token into this
		/// element.
		/// </summary>
		private Element _oldTokNode;
		/// <summary>
		/// Set by every edit made here and cleared when a definition loads or is saved.
		/// </summary>
		private bool _definitionContentChanged;
		/// <summary>
		/// Icons are added in Initialize; the list view items use image index 1.
		/// </summary>
		private ImageList _imageList = new ImageList();
		/// <summary>
		/// While true, comboBox2 and the profile combo ignore programmatic selection changes
		/// instead of removing placeholders.
		/// </summary>
		private bool _initializing;
		/// <summary>
		/// Code of the profile last applied by SwitchProfileDefinition; exposed through Profile and
		/// used for deep copies and searches.
		/// </summary>
		private string _curProfileCode = "";
		/// <summary>
		/// Supplied by the host; shows token help, search progress and the section being searched.
		/// </summary>
		private StatusBarPanel _statusBarPanel;
		/// <summary>
		/// Tree node whose tokens the list view currently shows; _reportTree_AfterSelect reloads
		/// the list only when the newly selected node differs from it.
		/// </summary>
		private TreeNode _nodeSelected = null;
		/// <summary>
		/// Section or token captured on a left mouse-down in the tree or list; CanAccept reads it
		/// when judging a drop.
		/// </summary>
		private TokenBase _dragObject = null;
		/// <summary>
		/// Set just before a list drag begins so the next SelectedIndexChanged is swallowed once
		/// and the property grid isn't refreshed twice.
		/// </summary>
		private bool _suppressListViewIdxChanged;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu _treeViewMenu;
		private System.Windows.Forms.ContextMenu _listViewMenu;
		private System.Windows.Forms.MenuItem _treeMenuItemDelete;
		private System.Windows.Forms.MenuItem _treemenuItemChildAppend;
		private System.Windows.Forms.MenuItem _treemenuItemSiblingAppend;
		private System.Windows.Forms.MenuItem _listMenuItemAdd;
		private System.Windows.Forms.MenuItem _listMenuItemDelete;
		private System.Windows.Forms.MenuItem _menuItemText;
		private System.Windows.Forms.MenuItem _menuItemNumeric;
		private System.Windows.Forms.MenuItem _menuItemDate;
		private System.Windows.Forms.MenuItem _menuItemTime;
		private System.Windows.Forms.MenuItem _menuItemDateTime;
		private System.Windows.Forms.MenuItem _menuItemCheck;
		private System.Windows.Forms.MenuItem _menuItemLine;
		private System.Windows.Forms.MenuItem _menuItemLabel;
		private System.Windows.Forms.MenuItem _menuItemGraphic;
		private System.Windows.Forms.MenuItem _menuItemSketch;
		private ReportTreeView _reportTreeView;
		private System.Windows.Forms.ListView _listView;
		private System.Windows.Forms.MenuItem _listMenuItemCopy;
		private System.Windows.Forms.MenuItem _listMenuItemPaste;
		private System.Windows.Forms.MenuItem _listMenuItemDataPath;
		/// <summary>
		/// Bound to key/value pairs: Key is the profile code (ValueMember) and Value the displayed
		/// text.
		/// </summary>
		private System.Windows.Forms.ComboBox _cboProfiles;
		private System.Windows.Forms.MenuItem _listMenuItemInsert;
		private System.Windows.Forms.MenuItem _menuItemTextI;
		private System.Windows.Forms.MenuItem _menuItemNumericI;
		private System.Windows.Forms.MenuItem _menuItemDateI;
		private System.Windows.Forms.MenuItem _menuItemTimeI;
		private System.Windows.Forms.MenuItem _menuItemDateTimeI;
		private System.Windows.Forms.MenuItem _menuItemCheckI;
		private System.Windows.Forms.MenuItem _menuItemLineI;
		private System.Windows.Forms.MenuItem _menuItemLabelI;
		private System.Windows.Forms.MenuItem _menuItemGraphicI;
		private System.Windows.Forms.MenuItem _menuItemSketchI;
		private System.Windows.Forms.MenuItem _lstViewSearchTokenMenuItem;
		/// <summary>
		/// Holds the placeholder and the definition type descriptions; its SelectedItem text is
		/// mapped to DefinitionTypeEnum throughout.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBox2;
		/// <summary>
		/// Breadcrumb showing the path to the selected object; its links index into _pathLinks.
		/// </summary>
		private BreadCrumbTrail _bcObjectPath;
		private System.Windows.Forms.Button _btnSearch;
		private System.Windows.Forms.TextBox _txtSearch;
		private System.Windows.Forms.MenuItem _lvMenuInspectDataPath;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Parameterless constructor for this class.
		/// </summary>
		public FrmObjectPalette()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Replace all the text in this UserControl by their respective translations.
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Initializes this control with the application state.
		/// </summary>
		public override void Initialize(IXm8State xm8State)
		{
			// Base initialization comes first, since the lines below read Xm8State.
			base.Initialize(xm8State);

			// The tree view gets the same application state so it can read the document and
			// culture.
			_reportTreeView.Initialize(xm8State);

			//Adding images in the image list
			try
			{
				// Icons are loaded from file names relative to the working directory; if a file is
				// missing the empty catch lets initialization carry on without images.
				_imageList.Images.Add(new System.Drawing.Icon("group.ico"));
				_imageList.Images.Add(new System.Drawing.Icon("synlst.ico"));
			}
			catch{}

			// The placeholder goes in first so it sits at index 0, ahead of every definition type.
			comboBox2.Items.Insert(0, _selectRptTypeTxt);
			// The offered definition types depend on whether the user may modify permanent
			// templates.
			comboBox2.Items.AddRange(DefinitionType.GetDefinitionTypes(FrmMain.CanModifyPermanentTemplates));
			// Raising the flag keeps comboBox2_SelectedIndexChanged from removing the placeholder
			// when SelectedIndex is set a few lines below.
			_initializing = true;
			if(!FrmMain.CanModifyPermanentTemplates)
				_lvMenuInspectDataPath.Visible = false;
			//If it's not an Estimate system, remove claim manager as an option
			if (!Xm8State.IsAvailable(AvailableEnum.ESTIMATE))
			{
				// The item is removed by its text, so this only takes effect if a type description
				// matches that text exactly.
				comboBox2.Items.Remove("Claim Manager");
			}
			// Shows the placeholder until the user chooses a type.
			comboBox2.SelectedIndex = 0;
			_initializing = false;
			// The palette fills its parent container.
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Lays out the profile and type combos and the search row along the top, the breadcrumb
		/// under them, and panel1 holding the tree above the list. It also wires every handler
		/// below; the Add submenu appends tokens, while the Insert submenu with the same entries
		/// inserts them before the current token.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._listView = new System.Windows.Forms.ListView();
			this._listViewMenu = new System.Windows.Forms.ContextMenu();
			this._listMenuItemAdd = new System.Windows.Forms.MenuItem();
			this._menuItemText = new System.Windows.Forms.MenuItem();
			this._menuItemNumeric = new System.Windows.Forms.MenuItem();
			this._menuItemDate = new System.Windows.Forms.MenuItem();
			this._menuItemTime = new System.Windows.Forms.MenuItem();
			this._menuItemDateTime = new System.Windows.Forms.MenuItem();
			this._menuItemCheck = new System.Windows.Forms.MenuItem();
			this._menuItemLine = new System.Windows.Forms.MenuItem();
			this._menuItemLabel = new System.Windows.Forms.MenuItem();
			this._menuItemGraphic = new System.Windows.Forms.MenuItem();
			this._menuItemSketch = new System.Windows.Forms.MenuItem();
			this._listMenuItemDelete = new System.Windows.Forms.MenuItem();
			this._listMenuItemCopy = new System.Windows.Forms.MenuItem();
			this._listMenuItemPaste = new System.Windows.Forms.MenuItem();
			this._listMenuItemDataPath = new System.Windows.Forms.MenuItem();
			this._listMenuItemInsert = new System.Windows.Forms.MenuItem();
			this._menuItemTextI = new System.Windows.Forms.MenuItem();
			this._menuItemNumericI = new System.Windows.Forms.MenuItem();
			this._menuItemDateI = new System.Windows.Forms.MenuItem();
			this._menuItemTimeI = new System.Windows.Forms.MenuItem();
			this._menuItemDateTimeI = new System.Windows.Forms.MenuItem();
			this._menuItemCheckI = new System.Windows.Forms.MenuItem();
			this._menuItemLineI = new System.Windows.Forms.MenuItem();
			this._menuItemLabelI = new System.Windows.Forms.MenuItem();
			this._menuItemGraphicI = new System.Windows.Forms.MenuItem();
			this._menuItemSketchI = new System.Windows.Forms.MenuItem();
			this._lstViewSearchTokenMenuItem = new System.Windows.Forms.MenuItem();
			this._lvMenuInspectDataPath = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._reportTreeView = new ReportTreeView();
			this._treeViewMenu = new System.Windows.Forms.ContextMenu();
			this._treemenuItemChildAppend = new System.Windows.Forms.MenuItem();
			this._treeMenuItemDelete = new System.Windows.Forms.MenuItem();
			this._treemenuItemSiblingAppend = new System.Windows.Forms.MenuItem();
			this._cboProfiles = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this._bcObjectPath = new BreadCrumbTrail();
			this._txtSearch = new System.Windows.Forms.TextBox();
			this._btnSearch = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this._listView);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this._reportTreeView);
			this.panel1.Location = new System.Drawing.Point(4, 93);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(220, 411);
			this.panel1.TabIndex = 8;
			// 
			// _listView
			// 
			this._listView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._listView.ContextMenu = this._listViewMenu;
			this._listView.HideSelection = false;
			this._listView.Location = new System.Drawing.Point(8, 204);
			this._listView.MultiSelect = false;
			this._listView.Name = "_listView";
			this._listView.Size = new System.Drawing.Size(181, 200);
			this._listView.TabIndex = 1;
			this._listView.UseCompatibleStateImageBehavior = false;
			this._listView.View = System.Windows.Forms.View.List;
			this._listView.SelectedIndexChanged += new System.EventHandler(this._listView_SelectedIndexChanged);
			this._listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._listView_MouseDown);
			this._listView.Click += new System.EventHandler(this._listView_Click);
			// 
			// _listViewMenu
			// 
			this._listViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._listMenuItemAdd,
				this._listMenuItemDelete,
				this._listMenuItemCopy,
				this._listMenuItemPaste,
				this._listMenuItemDataPath,
				this._listMenuItemInsert,
				this._lstViewSearchTokenMenuItem,
				this._lvMenuInspectDataPath});
			this._listViewMenu.Popup += new System.EventHandler(this._listViewMenu_Popup);
			// 
			// _listMenuItemAdd
			// 
			this._listMenuItemAdd.Index = 0;
			this._listMenuItemAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._menuItemText,
				this._menuItemNumeric,
				this._menuItemDate,
				this._menuItemTime,
				this._menuItemDateTime,
				this._menuItemCheck,
				this._menuItemLine,
				this._menuItemLabel,
				this._menuItemGraphic,
				this._menuItemSketch});
			this._listMenuItemAdd.Text = "Add";
			// 
			// _menuItemText
			// 
			this._menuItemText.Index = 0;
			this._menuItemText.Text = "Text";
			this._menuItemText.Click += new System.EventHandler(this._listMenuAddText);
			// 
			// _menuItemNumeric
			// 
			this._menuItemNumeric.Index = 1;
			this._menuItemNumeric.Text = "Numeric";
			this._menuItemNumeric.Click += new System.EventHandler(this._listMenuAddNumeric);
			// 
			// _menuItemDate
			// 
			this._menuItemDate.Index = 2;
			this._menuItemDate.Text = "Date";
			this._menuItemDate.Click += new System.EventHandler(this._listMenuAddDate);
			// 
			// _menuItemTime
			// 
			this._menuItemTime.Index = 3;
			this._menuItemTime.Text = "Time";
			this._menuItemTime.Click += new System.EventHandler(this._listMenuAddTime);
			// 
			// _menuItemDateTime
			// 
			this._menuItemDateTime.Index = 4;
			this._menuItemDateTime.Text = "DateTime";
			this._menuItemDateTime.Click += new System.EventHandler(this._listMenuAddDateTime);
			// 
			// _menuItemCheck
			// 
			this._menuItemCheck.Index = 5;
			this._menuItemCheck.Text = "Check";
			this._menuItemCheck.Click += new System.EventHandler(this._listMenuAddCheck);
			// 
			// _menuItemLine
			// 
			this._menuItemLine.Index = 6;
			this._menuItemLine.Text = "Line";
			this._menuItemLine.Click += new System.EventHandler(this._listMenuAddLine);
			// 
			// _menuItemLabel
			// 
			this._menuItemLabel.Index = 7;
			this._menuItemLabel.Text = "Label";
			this._menuItemLabel.Click += new System.EventHandler(this._listMenuAddLabel);
			// 
			// _menuItemGraphic
			// 
			this._menuItemGraphic.Index = 8;
			this._menuItemGraphic.Text = "Graphic";
			this._menuItemGraphic.Click += new System.EventHandler(this._listMenuAddGraphic);
			// 
			// _menuItemSketch
			// 
			this._menuItemSketch.Index = 9;
			this._menuItemSketch.Text = "Sketch";
			this._menuItemSketch.Click += new System.EventHandler(this._listMenuAddSketch);
			// 
			// _listMenuItemDelete
			// 
			this._listMenuItemDelete.Index = 1;
			this._listMenuItemDelete.Text = "Delete";
			this._listMenuItemDelete.Click += new System.EventHandler(this._listMenuDeleteClick);
			// 
			// _listMenuItemCopy
			// 
			this._listMenuItemCopy.Index = 2;
			this._listMenuItemCopy.Text = "Copy";
			this._listMenuItemCopy.Click += new System.EventHandler(this._listMenuCopyClick);
			// 
			// _listMenuItemPaste
			// 
			this._listMenuItemPaste.Index = 3;
			this._listMenuItemPaste.Text = "Paste";
			this._listMenuItemPaste.Click += new System.EventHandler(this._listMenuCopyPaste);
			// 
			// _listMenuItemDataPath
			// 
			this._listMenuItemDataPath.Index = 4;
			this._listMenuItemDataPath.Text = "GetDataPath";
			this._listMenuItemDataPath.Click += new System.EventHandler(this._listMenuCopyDataPath);
			// 
			// _listMenuItemInsert
			// 
			this._listMenuItemInsert.Index = 5;
			this._listMenuItemInsert.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._menuItemTextI,
				this._menuItemNumericI,
				this._menuItemDateI,
				this._menuItemTimeI,
				this._menuItemDateTimeI,
				this._menuItemCheckI,
				this._menuItemLineI,
				this._menuItemLabelI,
				this._menuItemGraphicI,
				this._menuItemSketchI});
			this._listMenuItemInsert.Text = "Insert";
			// 
			// _menuItemTextI
			// 
			this._menuItemTextI.Index = 0;
			this._menuItemTextI.Text = "Text";
			this._menuItemTextI.Click += new System.EventHandler(this._listMenuAddTextI);
			// 
			// _menuItemNumericI
			// 
			this._menuItemNumericI.Index = 1;
			this._menuItemNumericI.Text = "Numeric";
			this._menuItemNumericI.Click += new System.EventHandler(this._listMenuAddNumericI);
			// 
			// _menuItemDateI
			// 
			this._menuItemDateI.Index = 2;
			this._menuItemDateI.Text = "Date";
			this._menuItemDateI.Click += new System.EventHandler(this._listMenuAddDateI);
			// 
			// _menuItemTimeI
			// 
			this._menuItemTimeI.Index = 3;
			this._menuItemTimeI.Text = "Time";
			this._menuItemTimeI.Click += new System.EventHandler(this._listMenuAddTimeI);
			// 
			// _menuItemDateTimeI
			// 
			this._menuItemDateTimeI.Index = 4;
			this._menuItemDateTimeI.Text = "DateTime";
			this._menuItemDateTimeI.Click += new System.EventHandler(this._listMenuAddDateTimeI);
			// 
			// _menuItemCheckI
			// 
			this._menuItemCheckI.Index = 5;
			this._menuItemCheckI.Text = "Check";
			this._menuItemCheckI.Click += new System.EventHandler(this._listMenuAddCheckI);
			// 
			// _menuItemLineI
			// 
			this._menuItemLineI.Index = 6;
			this._menuItemLineI.Text = "Line";
			this._menuItemLineI.Click += new System.EventHandler(this._listMenuAddLineI);
			// 
			// _menuItemLabelI
			// 
			this._menuItemLabelI.Index = 7;
			this._menuItemLabelI.Text = "Label";
			this._menuItemLabelI.Click += new System.EventHandler(this._listMenuAddLabelI);
			// 
			// _menuItemGraphicI
			// 
			this._menuItemGraphicI.Index = 8;
			this._menuItemGraphicI.Text = "Graphic";
			this._menuItemGraphicI.Click += new System.EventHandler(this._listMenuAddGraphicI);
			// 
			// _menuItemSketchI
			// 
			this._menuItemSketchI.Index = 9;
			this._menuItemSketchI.Text = "Sketch";
			this._menuItemSketchI.Click += new System.EventHandler(this._listMenuAddSketchI);
			// 
			// _lstViewSearchTokenMenuItem
			// 
			this._lstViewSearchTokenMenuItem.Index = 6;
			this._lstViewSearchTokenMenuItem.Text = "Search Data Token";
			this._lstViewSearchTokenMenuItem.Click += new System.EventHandler(this._lstViewSearchTokenMenuItem_Click);
			// 
			// _lvMenuInspectDataPath
			// 
			this._lvMenuInspectDataPath.Index = 7;
			this._lvMenuInspectDataPath.Text = "Inspect DataPath with ABID Browser";
			this._lvMenuInspectDataPath.Click += new System.EventHandler(this._lvMenuInspectDataPath_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(220, 1);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
			// 
			// _reportTreeView
			// 
			this._reportTreeView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._reportTreeView.BackColor = System.Drawing.SystemColors.Window;
			this._reportTreeView.ContextMenu = this._treeViewMenu;
			this._reportTreeView.HideSelection = false;
			this._reportTreeView.Location = new System.Drawing.Point(8, 8);
			this._reportTreeView.Name = "_reportTreeView";
			this._reportTreeView.Size = new System.Drawing.Size(181, 192);
			this._reportTreeView.TabIndex = 0;
			this._reportTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._reportTree_AfterSelect);
			this._reportTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.reportTreeView_MouseDown);
			this._reportTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.reportTreeView_ItemDrag);
			// 
			// _treeViewMenu
			// 
			this._treeViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._treemenuItemChildAppend,
				this._treeMenuItemDelete,
				this._treemenuItemSiblingAppend});
			this._treeViewMenu.Popup += new System.EventHandler(this._treeViewMenu_Popup);
			// 
			// _treemenuItemChildAppend
			// 
			this._treemenuItemChildAppend.Index = 0;
			this._treemenuItemChildAppend.Text = "Child Append";
			this._treemenuItemChildAppend.Click += new System.EventHandler(this._treeMenuChildAppendClick);
			// 
			// _treeMenuItemDelete
			// 
			this._treeMenuItemDelete.Index = 1;
			this._treeMenuItemDelete.Text = "Delete";
			this._treeMenuItemDelete.Click += new System.EventHandler(this._treeMenuDeleteClick);
			// 
			// _treemenuItemSiblingAppend
			// 
			this._treemenuItemSiblingAppend.Index = 2;
			this._treemenuItemSiblingAppend.Text = "Sibling Append";
			this._treemenuItemSiblingAppend.Click += new System.EventHandler(this._treeMenuSiblingAppendClick);
			// 
			// _cboProfiles
			// 
			this._cboProfiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._cboProfiles.DisplayMember = "Value";
			this._cboProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboProfiles.DropDownWidth = 200;
			this._cboProfiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cboProfiles.Location = new System.Drawing.Point(4, 8);
			this._cboProfiles.MaxDropDownItems = 30;
			this._cboProfiles.Name = "_cboProfiles";
			this._cboProfiles.Size = new System.Drawing.Size(112, 21);
			this._cboProfiles.TabIndex = 0;
			this._cboProfiles.ValueMember = "Key";
			this._cboProfiles.DropDown += new System.EventHandler(this.comboBox1_DropDown);
			this._cboProfiles.SelectedValueChanged += new System.EventHandler(this.comboBox1_SelectedValueChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.DropDownWidth = 175;
			this.comboBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.comboBox2.ItemHeight = 13;
			this.comboBox2.Location = new System.Drawing.Point(120, 8);
			this.comboBox2.MaxDropDownItems = 12;
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(95, 21);
			this.comboBox2.TabIndex = 1;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			this.comboBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox2_MouseDown);
			// 
			// _bcObjectPath
			// 
			this._bcObjectPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._bcObjectPath.BackColor = System.Drawing.SystemColors.Window;
			this._bcObjectPath.ForeColor = System.Drawing.Color.White;
			this._bcObjectPath.HandleEndLinkClick = true;
			this._bcObjectPath.LinkColor = System.Drawing.SystemColors.HotTrack;
			this._bcObjectPath.Location = new System.Drawing.Point(8, 68);
			this._bcObjectPath.MouseOverLinkColor = System.Drawing.Color.Firebrick;
			this._bcObjectPath.Name = "_bcObjectPath";
			this._bcObjectPath.Size = new System.Drawing.Size(208, 0);
			this._bcObjectPath.TabIndex = 5;
			this._bcObjectPath.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this._bcObjectPath.NavigateTo += new System.EventHandler(this._bcObjectPath_NavigateTo);
			// 
			// _txtSearch
			// 
			this._txtSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this._txtSearch.Location = new System.Drawing.Point(4, 38);
			this._txtSearch.MaxLength = 128;
			this._txtSearch.Name = "_txtSearch";
			this._txtSearch.Size = new System.Drawing.Size(131, 20);
			this._txtSearch.TabIndex = 3;
			this._txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this._txtSearchKeyUp);
			// 
			// _btnSearch
			// 
			this._btnSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnSearch.Location = new System.Drawing.Point(141, 38);
			this._btnSearch.Name = "_btnSearch";
			this._btnSearch.Size = new System.Drawing.Size(75, 20);
			this._btnSearch.TabIndex = 4;
			this._btnSearch.Text = "&Search";
			this._btnSearch.Click += new System.EventHandler(this._searchButtonClick);
			// 
			// FrmObjectPalette
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._btnSearch);
			this.Controls.Add(this._txtSearch);
			this.Controls.Add(this._bcObjectPath);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this._cboProfiles);
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(224, 150);
			this.Name = "FrmObjectPalette";
			this.Size = new System.Drawing.Size(224, 507);
			this.Leave += new System.EventHandler(this.FrmObjectPalette_Leave);
			this.Resize += new System.EventHandler(this.FrmObjectPalette_Resize);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the document with which this object is working.
		/// </summary>
		public ReportDocExt DefinitionDocExt
		{
			// The same instance stays in use until LoadDefinition swaps in a new one.
			get { return _definitionDocExt; }
		}

		/// <summary>
		/// Gets the currently selected profile.
		/// </summary>
		public string Profile
		{
			// Empty until SwitchProfileDefinition first runs.
			get { return _curProfileCode; }
		}

		/// <summary>
		/// Gets and sets the DefinitionContentChanged property.
		/// </summary>
		public bool DefinitionContentChanged
		{
			// Hosts can read this to prompt for saving and can reset it themselves.
			get { return _definitionContentChanged; }
			set { _definitionContentChanged = value; }
		}

		/// <summary>
		/// Sets the status bar panel used to display messages.
		/// </summary>
		public StatusBarPanel StatusBarPanel
		{
			// Write-only; stays null until a host assigns it.
			set { _statusBarPanel = value; }
		}

		/// <summary>
		/// Gets the type of the currently selected definition.
		/// </summary>
		public DefinitionTypeEnum SelectedType
		{
			// Maps the current combo text to its enum through the definition type descriptions.
			get { return DefinitionType.DescToEnum(comboBox2.SelectedItem.ToString()); }
		}

		/// <summary>
		/// Loads and shows the definition document contained in the database.
		/// </summary>
		/// <param name="tbl">Report Definition table.</param>
		/// <param name="defType">Definition type.</param>
		/// <returns>Whether or not the definition document was found in the database.</returns>
		public bool LoadDefinitionDoc(IReportDefinition tbl, DefinitionTypeEnum defType, bool initializing)
		{
			// Stored before loading because LoadDefinition reads the document from this table.
			_defTbl = tbl;
			// The caller's flag applies only for this load; the previous value is put back
			// afterwards.
			bool prevInitializing = _initializing;
			_initializing = initializing;
			// With initializing true and the placeholder still showing, LoadDefinition leaves the
			// combo on the placeholder instead of selecting the loaded type.
			bool res = LoadDefinition(defType);
			_initializing = prevInitializing;
			return res;
		}

		/// <summary>
		/// Loads the combobox with the installed profiles.
		/// </summary>
		/// <param name="profileCode">
		/// Profile code to initially display in the combobox. May be blank, in which case the
		/// first profile of the database is displayed. May be null, in which case the profile
		/// combobox is left empty.
		/// </param>
		public void LoadInstalledProfiles([CanBeNull] string profileCode)
		{
			// Keeps comboBox1_SelectedValueChanged from removing the placeholder while the data
			// source is bound and its value set.
			_initializing = true;

			// The profile list depends on whether the user may modify permanent templates.
			List<KeyValuePair<string, string>> list = FrmMain.GetProfiles(Xm8State,
				FrmMain.CanModifyPermanentTemplates);
			// Add default selection option to list.
			list.Insert(0, new KeyValuePair<string, string
				>(_selectProfileKey, RS.REPORTING_UI_SELECT_PROFILE));
			// Binding fires SelectedValueChanged, but the raised flag suppresses placeholder
			// removal and the three-character key matches no profile code, so no profile switch
			// happens.
			_cboProfiles.DataSource = list;
			// Add default selection option to combo box.
			_cboProfiles.SelectedValue = _selectProfileKey;

			// Lowered before SelectProfile so a real selection goes through the normal handler
			// path.
			_initializing = false;

			// A non-empty code selects that profile, which removes the placeholder and switches
			// profile when the code has two characters; a null or empty code leaves the
			// placeholder selected.
			SelectProfile(profileCode);
		}

		#endregion

		/// <summary>
		/// Reloads the definition contained in this type of report if it uses the definition with
		/// the passed name.
		/// </summary>
		/// <param name="name">Name of the definition.</param>
		public void ReloadDefinitionIfNeeded(string name)
		{
			// Looks up the definition name for the type currently shown in comboBox2.
			string defName, defDesc;
			ReportDocExt.GetDefinitionAttributes(
				DefinitionType.DescToEnum(comboBox2.SelectedItem.ToString()),
				out defName, out defDesc);
			// Only a definition whose name matches the one passed in is reloaded.
			if (defName == name)
			{
				// The list is cleared after a successful reload because its items point into the
				// previous document.
				if (LoadDefinition(DefinitionType.DescToEnum(comboBox2.SelectedItem.ToString())))
					_listView.Clear();
			}
		}

		/// <summary>
		/// Replaces _definitionDocExt with the document for defType, rebuilds the tree from its
		/// BODY view and resets the current section. When the user may modify permanent templates,
		/// it also checks for badly named tokens. Returns false only when the database has no
		/// document for the type.
		/// </summary>
		private bool LoadDefinition(DefinitionTypeEnum defType)
		{		
			// The None type reads nothing from the database; it resets the current document in the
			// else branch.
			if(defType != DefinitionTypeEnum.None)
			{
				string schemaVer = "";
				// Kept so that a failed lookup leaves the current document in use.
				ReportDocExt tmpDefinitionDocExt = _definitionDocExt;

				ReportDoc doc;
				string _defName, _defDesc;
				
				// BL_DEBIT_WO loads the BL_DEBIT document, while DefinitionDocType set below still
				// records BL_DEBIT_WO.
				if(defType == DefinitionTypeEnum.BL_DEBIT_WO)
				{
					ReportDocExt.GetDefinitionAttributes(DefinitionTypeEnum.BL_DEBIT,
					                                     out _defName, out _defDesc);
					doc = _defTbl.GetReportDoc(_defName, ref schemaVer);
				}
				else
				{
					ReportDocExt.GetDefinitionAttributes(defType, out _defName, out _defDesc);
					doc = _defTbl.GetReportDoc(_defName, ref schemaVer);
				}
									
				// Not found: the user is told, the earlier document stays, and false lets callers
				// put the combo back.
				if(doc == null)
				{
					string message = RS.REP_UI_OP_DEF_NOT_FOUND(_defName);
					MessageBoxOld.Info(this, message);
					_definitionDocExt = tmpDefinitionDocExt;
					_definitionDocExt.SearchingNewSection += new SearchingNewSectionEventHandler(_definitionDoc_SearchingNewSection);
					return false;
				}
				// A new wrapper around the loaded document; its search-progress event feeds the
				// status bar.
				_definitionDocExt = new ReportDocExt(doc);
				_definitionDocExt.SearchingNewSection += new SearchingNewSectionEventHandler(_definitionDoc_SearchingNewSection);
			}
			else 
				_definitionDocExt.Doc.CreateDefinitionDoc(defType);

			// The type is recorded on the document wrapper before the tree reads it.
			_definitionDocExt.DefinitionDocType = defType;
			// During initialization with the placeholder still shown, the combo is left alone;
			// otherwise it is synchronised to the loaded type's description.
			if (!_initializing || comboBox2.SelectedItem.ToString() != _selectRptTypeTxt)
				comboBox2.SelectedItem = DefinitionType.EnumToDesc(defType);
			// Remembered so later combo changes can be compared against it and reverted to it.
			_curDefinitionIdx = comboBox2.SelectedIndex;
			// The tree is rebuilt from the BODY view of the new document.
			_reportTreeView.DefinitionDocExt = _definitionDocExt;
			_reportTreeView.View = "BODY";
			_reportTreeView.GetInitialTreeNodes();
			Element node = _reportTreeView.StartNode;
			_currentSection = new Section();
			_secBeforeChange = new Section();
			// The start node becomes the current section; the snapshot is taken only when a
			// section could be built.
			_currentSection = ReportDocExt.FillSectionFromNode(node, false);
			if (_currentSection != null)
				_secBeforeChange = (Section)_currentSection.Copy();

			// The duplicate-name check runs only for users allowed to modify permanent templates
			// and only for a real type, since None has no head element.
			if(_definitionDocExt != null)
			{
				if(FrmMain.CanModifyPermanentTemplates == true)
				{
					if(_definitionDocExt.DefinitionDocType != DefinitionTypeEnum.None)//If it is NONE then the head element does not exist yet.
					{
						//Before working on this definition, first check whether it has mal-formed names of data tokens. For example,
						//cases where they are empty or where they are duplicated.
						using (WaitIndicator wi = new WaitIndicator())
						{
							// Collects a pair for each non-token element whose Name and DataPath
							// appear more than once, or whose name ends in a digit.
							List<PathPair> duplicates = SearchForDuplicates(_definitionDocExt.Doc.HeadElement);
							if(duplicates.Count > 0)
							{
								// Contains depends on PathPair equality to keep repeated pairs out
								// of the message.
								List<PathPair> previousDupes = new List<PathPair>();
								StringBuilder names = new StringBuilder();
								foreach(PathPair pair in duplicates)
								{
									if(!previousDupes.Contains(pair))
									{
										previousDupes.Add(pair);
										// Builds a comma-separated list without a leading
										// separator.
										if(names.Length == 0)
											names.Append(pair.ToString());
										else
											names.Append(", " + pair.ToString());
									}
								}
								// The listed names are shown first, then the user is asked whether
								// to rename them.
								MessageBoxOld.SeriousError(this, RS.REP_UI_OP_TOK_DUPLICATE_NAMES(names.ToString()));
								DialogResult res = MessageBoxOld.YesNoQuestion(this, RS.REP_UI_OP_FIX_TOK_NAMES);
								// On Yes, the renaming pass below runs over the whole document
								// from its head element.
								if(res == DialogResult.Yes)
									FixNames(_definitionDocExt.Doc.HeadElement);
							}
						}
					}
				}
			}
			// Turns off the control's repaint on resize.
			base.ResizeRedraw = false;
			// A successful load, including the None type, returns true.
			return true;
		}

		/// <summary>
		/// Walks the subtree post-order (children before the node itself) and renames every token
		/// whose Name and DataPath pair occurs more than once in the document, or whose name ends
		/// in a digit. Example: two nodes named Amount with the same DataPath: the first one
		/// visited counts 2 and is renamed, then the second counts only itself and keeps its name.
		/// </summary>
		private void FixNames(Element node)
		{
			Element child = node.FirstChild;
			while(child != null)
			{
				FixNames(child);
				child = child.NextSib;
			}
			// Name and DataPath are read from the node's attributes.
			string name = node.GetStringAttribute(ATTR_NAME);
			string dataPath = node.GetStringAttribute(ATTR_DATA_PATH);
			// Both values must be longer than one character; otherwise the node is not checked.
			if(name.Length > 1 && dataPath.Length > 1) //If the token does actually specify a DataPath. Otherwise it is a standalone token and we can ignore it.
			{
				List<PathPair> paths = SearchForDuplicates(_definitionDocExt.Doc.HeadElement, name, dataPath);
				// Each check rescans the whole document, so renames made earlier in this walk
				// already count.
				if(paths.Count > 1 || char.IsNumber(name[name.Length - 1]))
				{
					//This is a duplicate. Change the name on this one.
					string newName = ReportDocExt.GetUniqueTokenName(node);
					node.WriteAttribute(ATTR_NAME, newName);
				}
			}
		}

		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("Name");
		private static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag("DataPath");
		private static readonly XMLTag ATTR_ITERATIVE = XMLTagStrings.GetTag("Iterative");
		/// <summary>
		/// Returns a pair for this node, and recursively for its non-token descendants, when its
		/// Name and DataPath occur more than once in the whole document or its name ends in a
		/// digit. Elements tagged T are not visited by this recursion. Each qualifying node rescans
		/// the document from HeadElement, so work grows with the square of the node count.
		/// </summary>
		private List<PathPair> SearchForDuplicates(Element node)
		{
			List<PathPair> ret = new List<PathPair>();
			string name = node.GetStringAttribute(ATTR_NAME);
			string dataPath = node.GetStringAttribute(ATTR_DATA_PATH);
			if(name.Length > 1 && dataPath.Length > 1) //If the token does actually specify a DataPath. Otherwise it is a standalone token and we can ignore it.
			{
				List<PathPair> paths = SearchForDuplicates(_definitionDocExt.Doc.HeadElement, name, dataPath);
				// Count above 1 means another node shares both values; a trailing digit is flagged
				// even with no duplicate.
				if(paths.Count > 1 || char.IsNumber(name[name.Length - 1]))
					ret.Add(new PathPair(name, dataPath));
			}
			Element child = node.FirstChild;
			while(child != null)
			{
				// Child elements with the token tag are skipped here, unlike in the three-argument
				// overload, which visits every element.
				if(child.Tag != ELE_TOKEN)
					ret.AddRange(SearchForDuplicates(child));
				child = child.NextSib;
			}
			return ret;
		}

		/// <summary>
		/// Element tag compared against in SearchForDuplicates.
		/// </summary>
		private static readonly XMLTag ELE_TOKEN = XMLTagStrings.GetTag("T");

		/// <summary>
		/// Returns one pair for every element in the subtree, of any tag, whose Name and DataPath
		/// both equal the given values and are longer than one character; the caller only uses the
		/// count.
		/// </summary>
		private static List<PathPair> SearchForDuplicates(Element node, string name, string dataPath)
		{
			List<PathPair> nodes = new List<PathPair>();
			string nodeName = node.GetStringAttribute(ATTR_NAME);
			string nodePath = node.GetStringAttribute(ATTR_DATA_PATH);
			if(nodeName.Length > 1 && nodePath.Length > 1 && nodeName == name && nodePath == dataPath)
				nodes.Add(new PathPair(name, dataPath));
			Element child = node.FirstChild;
			while(child != null)
			{
				nodes.AddRange(SearchForDuplicates(child, name, dataPath));
				child = child.NextSib;
			}
			return nodes;
		}

		/// <summary>
		/// Updates the property with the current values of the currently visible object.
		/// </summary>
		public void UpdateProperty()
		{
			// Section branch: runs only in section mode with a tree selection and a current
			// section.
			if (_reportTreeView.SelectedNode != null && _currentOpr == 0 && _currentSection != null)
			{
				// The tree label follows the edited description in the current culture.
				_reportTreeView.SelectedNode.Text = _currentSection.GetDescription(Xm8State.CultureCode);
				// The pre-edit path is used, so the node is still found after its Name was changed
				// in the grid.
				Element secNode = _definitionDocExt.Doc.SelectSingleNode(_secBeforeChange.NodePath);

				_reportTreeView.SelectedNode.Text = _currentSection.GetDescription(Xm8State.CultureCode);
				// When the path no longer resolves, the node is found by the tree's description
				// path instead, and both section objects take the path of the node found.
				if (secNode == null)
				{
					secNode =_definitionDocExt.Doc.FindNodeByDescriptionPath(_secBeforeChange.NodePath,
						_reportTreeView.SelectedNode.FullPath);
					_secBeforeChange.NodePath = ReportDocExt.GetNodePath(secNode);
					_currentSection.NodePath = _secBeforeChange.NodePath;
				}

				// Writes the edited section properties into its XML node.
				ReportDocExt.FillNodeFromSection(secNode, _currentSection);
				// The stored path is rebuilt from the node and qualified with the section's
				// current Name, so later lookups address this named node.
				_currentSection.NodePath = ReportDocExt.GetNodePath(secNode);
				_currentSection.NodePath = ReportDoc.AddPathAttrib(_currentSection.NodePath,
					"Name", _currentSection.Name);

				// The tree node now carries the updated section object.
				_reportTreeView.SelectedNode.Tag = _currentSection;

				// A new snapshot makes the written state the baseline for the next edit.
				_secBeforeChange = (Section)_currentSection.Copy();
			}
			else if (_currentOpr == 1 && _currentToken != null)
			{
				// Token branch: writes the token into its element, then rebuilds the list from the
				// selected node so the changed text appears.
				_definitionDocExt.FillNodeFromToken(_oldTokNode, _currentToken);
				_listView.Clear();
				ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));
			}
		}

		/// <summary>
		/// Saves the current definition on the database.
		/// </summary>
		/// <param name="tbl">Report Definition table.</param>
		public void SaveDefinition(IReportDefinition tbl)
		{
			// The combo index of the loaded definition is cast straight to DefinitionTypeEnum to
			// get the report name and title.
			int tabName = _curDefinitionIdx;
			string reportName;
			string reportTitle;
			ReportDocExt.GetDefinitionAttributes((DefinitionTypeEnum)tabName, out reportName, out reportTitle);
			// Cleared before saving; only a failed Add sets it back to true.
			_definitionContentChanged = false;
			// The name NONE means no real definition is loaded, so nothing is saved.
			if (reportName.CompareTo("NONE") == 0)
			{
				MessageBoxOld.Info(this, RS.REP_UI_OP_SAVE_NON_DEF);
				return;
			}
			ReportDefinitionRec item = new ReportDefinitionRec();
			item.Doc = DefinitionDocExt.Doc;
			item.Name = reportName;
			item.Desc = reportTitle;

			bool success = false;
			string err = "";

			// A new record is added; an existing one is updated under the same name.
			if (!tbl.Exists(reportName))
			{
				if (!tbl.Add(item, ref success, ref err))
				{
					_definitionContentChanged = true;
					MessageBoxOld.SeriousError(this, err);
				}
			}
			else
				tbl.Update(reportName, item);
		}

		/// <summary>
		/// determines if drop is allowed.
		/// </summary>
		public CanAcceptEnum CanAccept(Section destination)
		{
			// Kept because the walk below moves destination up to an iterative ancestor, while the
			// last branch needs to know whether any destination was given.
			Section origDestination = destination;

			// Project comparison objects may be dropped only when the report type is an estimate
			// comparison report.
			if(_dragObject.IsProjectComparison == true && Core.Data.TemplateType.IsEstimateComparisonReport(FrmReportEditor.ReportType) == false)
				return CanAcceptEnum.EstimateComparison; //In an estimate comparison report, the project comparison fields are private.

			// Only a dragged section can trip the one-per-header or one-per-footer rules below.
			Section dragObject = _dragObject as Section;
			if(dragObject != null && destination != null)
			{
				// A FOOTER may hold at most one first page footer and one report footer.
				if(destination.Name == "FOOTER")
				{
					if(dragObject.Name == "FIRST_PAGE_FOOTER" && destination.GetSection("FIRST_PAGE_FOOTER") != null)
						return CanAcceptEnum.OneFirstPageFooter;//Can only have one first page footer.
					if(dragObject.Name == "REPORT_FOOTER" && destination.GetSection("REPORT_FOOTER") != null)
						return CanAcceptEnum.OneReportFooter;//Can only have one report footer.
				}

				// A HEADER may hold at most one first page header and one report header.
				if(destination.Name == "HEADER")
				{
					if(dragObject.Name == "FIRST_PAGE_HEADER" && destination.GetSection("FIRST_PAGE_HEADER") != null)
						return CanAcceptEnum.OneFirstPageHeader;//Can only have one first page header.
					if(dragObject.Name == "REPORT_HEADER" && destination.GetSection("REPORT_HEADER") != null)
						return CanAcceptEnum.OneReportHeader;//Can only have one report header.
				}
			}

			//We need to check if drag object is same type as parent object.
			if(destination == null || destination.IsIterative == false)
			{
				if(destination != null && destination.CustomSection == true)
				{
					return CanAcceptEnum.DropIntoCustom;
				}
				else
				{
					if(destination == null && _dragObject is Token)
						return CanAcceptEnum.EmptyDestination;
					else if(_dragObject is Token && destination != null && (destination.Name == "HEADER" || destination.Name == "FOOTER"))
						return CanAcceptEnum.EmptyDestination;
				}
				// Climbs to the nearest iterative ancestor, or null when there is none, so the
				// data path comparison below uses the enclosing iteration.
				while(destination != null && destination.IsIterative == false)
				{
					destination = destination.Parent;
				}
			}
			//We need a loop here because it could be that the origObject is not a section, and the section it
			//is within is also not the same where it is being dragged towards, so we need to find the section
			//that this section that we want to drop is within and then check whether it is iterative and the datapath
			//matches.
			Element node = _definitionDocExt.GetNodeFromObject(_dragObject);
			bool isBody, isIterative;
			string dataPath;

			GetAttributes(node, out isBody, out isIterative, out dataPath);
			// Iterative drag: a section whose DataPath has no '?' is accepted anywhere; otherwise
			// the drop needs an iterative destination with the same data path as the dragged
			// object's enclosing iteration.
			if(isIterative == true)
			{
				if(_dragObject is Section && ((Section)_dragObject).DataPath.IndexOf('?') == -1)
					return CanAcceptEnum.Accept;
				if(destination != null && destination.IsIterative == true)
				{
					// Reset so the loop climbs at least once, starting from the parent; it stops
					// at the first iterative ancestor or at BODY.
					isIterative = false;
					while(isIterative == false && isBody == false)
					{
						node = node.Parent;
						GetAttributes(node, out isBody, out isIterative, out dataPath);
					}
				
					// Example: a token inside an iterative section with DataPath P is accepted on
					// a target whose nearest iterative ancestor also has P; reaching BODY first,
					// or a different path, gives IterativeDoesntMatch.
					if(isIterative == true && dataPath == destination.DataPath)
						return CanAcceptEnum.Accept;
				}
				return CanAcceptEnum.IterativeDoesntMatch;
			}
			else
			{
				// Non-iterative objects go anywhere a destination exists; with none given the
				// result is EmptyDestination.
				if(origDestination == null) //ZERO parameters
					return CanAcceptEnum.EmptyDestination;
				else	
					return CanAcceptEnum.Accept;
			}
		}

		/// <summary>
		/// A node named BODY reports only isBody; otherwise Iterative is read, and DataPath is read
		/// only for iterative nodes. Missing attributes leave the false and empty defaults.
		/// </summary>
		private static void GetAttributes(Element node, out bool isBody, out bool isIterative, out string dataPath)
		{
			isIterative = false;
			isBody = false;
			dataPath = "";
			string name;
			if(node.GetStringAttribute(ATTR_NAME, out name))
				isBody = name == "BODY";
			if(!isBody)
			{
				bool val;
				if(node.GetBoolAttribute(ATTR_ITERATIVE, out val))
					isIterative = val;

				string daPath;
				if(isIterative && node.GetStringAttribute(ATTR_DATA_PATH, out daPath))
					dataPath = daPath;
			}
		}

		/// <summary>
		/// Selects the tree node for a section path and, when a token part follows, the list entry
		/// with that token's name. Example: a path with a "/T..." part splits at the first "/T"
		/// into a section part before it and a token part; the token name is the text between the
		/// first and last double quote of the token part.
		/// </summary>
		public void LocateObjectSelected(string nodePath)
		{
			// If the node path has an object token path appended to it, remove it.
			int j = nodePath.IndexOf("/T");
			string objPath = "";
			if (j != -1)
			{
				objPath = nodePath.Substring(j, nodePath.Length - j);	// Extracting the Token path.
				nodePath = nodePath.Remove(j, nodePath.Length-j);	// Extracting the Section path.
			}
			else
			{
				// clear the selected token so that we aren't adding text tokens to the section.
				_currentToken = null;
			}
			// The tree is searched for the section path, with the current section passed along.
			_nodeSelected = _reportTreeView.FindTreeLocation(_reportTreeView.Nodes, nodePath, _currentSection);

			// The item is chosen by position in the node's token list; the list view is not
			// reloaded here.
			if (objPath.Length != 0 && _nodeSelected != null)
			{
				int start = objPath.IndexOf('"') + 1;
				int end = objPath.LastIndexOf('"');
				string itemName = objPath.Substring(start, end - start);
				TokenBaseList objList = _reportTreeView.GetNodeTokens(_nodeSelected);
				SetSelectedItem(objList, itemName);
			}
		}

		/// <summary>
		/// Locates and marks the indicated object.
		/// </summary>
		/// <param name="name">Name of the object.</param>
		/// <param name="dataPath">DataPath of the object.</param>
		public void LocateObjectSelected(string name, string dataPath)
		{
			// Here the tree is searched by name and data path rather than by node path.
			_nodeSelected = _reportTreeView.FindTreeLocation(_reportTreeView.Nodes, name, dataPath,
				_currentSection);
			if(_nodeSelected != null)
			{
				//If this node is a section node, show its descendants anyway!
				TokenBaseList objList = _reportTreeView.GetNodeTokens(_nodeSelected);
				// The list is rebuilt from the found node's tokens before the matching item is
				// selected.
				_listView.Clear();
				ReloadListView(objList);
				SetSelectedItem(name, dataPath);
			}
		}

		/// <summary>
		/// Switches the definition based on the Report Definition selected in the Report Definition dialog.
		/// </summary>
		/// <param name="toGroup">Name of the new report definition selected.</param>
		public void SwitchDefinitionGroup(string toGroup)
		{
			// Shows the named group of the document in the tree and drops the old section and
			// token selection.
			_reportTreeView.View = toGroup;
			_reportTreeView.GetInitialTreeNodes();
			Element node = _reportTreeView.StartNode;
			_currentSection = ReportDocExt.FillSectionFromNode(node, false);
			// The copy becomes the baseline for UpdateProperty's lookup of the section's node.
			_secBeforeChange = (Section)_currentSection.Copy();
			_currentToken = null;
			_oldTokNode = null;
			_listView.Clear();
		}

		/// <summary>
		/// Sets a group to be excluded when showing the definition group in the Definition dialog.
		/// </summary>
		public void ExcludeDefinitionGroup(string excludeGroup)
		{
			// Rebuilds the tree with the given group skipped, then resets selection the same way
			// SwitchDefinitionGroup does.
			_reportTreeView.SkipView = excludeGroup;
			_reportTreeView.GetInitialTreeNodes();
			Element node = _reportTreeView.StartNode;
			_currentSection = ReportDocExt.FillSectionFromNode(node, false);
			_secBeforeChange = (Section)_currentSection.Copy();
			_currentToken = null;
			_oldTokNode = null;
			_listView.Clear();
		}

		/// <summary>
		/// Selects the indicated profile in the profile list, if it is in there.
		/// </summary>
		/// <param name="profileCode">Code of profile to select. This may be null or empty, in
		/// which case the list is not changed.</param>
		private void SelectProfile([CanBeNull] string profileCode)
		{
			// Setting SelectedValue raises comboBox1_SelectedValueChanged, which performs the
			// actual switch.
			if (!string.IsNullOrEmpty(profileCode))
				_cboProfiles.SelectedValue = profileCode;
		}

		/// <summary>
		/// Applies a profile to the application state, the document and the tree, then rebuilds the
		/// tree and clears the section and token selection.
		/// </summary>
		public void SwitchProfileDefinition(string profileCode)
		{
			// Without application state there is no profile to change.
			if(Xm8State == null)
			{
				MessageBoxOld.Info(this, RS.REP_UI_APP_DB_ERR);
				return;
			}

			// CultureCode is read before and written back after each ChangeProfile call, so the UI
			// culture stays as it was across the switch.
			string isAvailable="";
			string culture = Xm8State.CultureCode;
			Xm8State.ChangeProfile(profileCode, out isAvailable);
			Xm8State.CultureCode = culture;

			// All three holders get the new code before the tree is rebuilt.
			_curProfileCode = profileCode;
			_definitionDocExt.Profile = profileCode;
			_reportTreeView.Profile = profileCode;

			// The tree is rebuilt with the new profile and the start node becomes the current
			// section.
			_reportTreeView.GetInitialTreeNodes();
			Element node = _reportTreeView.StartNode;
			_currentSection = ReportDocExt.FillSectionFromNode(node, false);
			if (_currentSection != null)
				_secBeforeChange = (Section)_currentSection.Copy();

			_currentToken = null;
			_oldTokNode = null;
			_listView.Clear();

			string changed;
			// ChangeProfile is called a second time with the same code after the rebuild, again
			// keeping the culture.
			Xm8State.ChangeProfile(_curProfileCode,out changed);
			Xm8State.CultureCode = culture;
		}

		/// <summary>
		/// Adds a new Section.
		/// </summary>
		/// <param name="addChild">Whether to add a child section or a sibling.</param>
		private void AddSectionNode(bool addChild)
		{
			// Builds a new section at the current section's path, one level deeper ("/S") for a
			// child, with the first free numbered name.
			Section newSection = new Section();
			newSection.NodePath = _currentSection.NodePath;
			if (addChild)
				newSection.NodePath += "/S";
			// Tries NEW_SECTION 1, 2, ... until no node at the path carries that name. Example: if
			// 1 and 2 exist, the section becomes NEW_SECTION 3 with description New Section 3.
			int addCnt = 0;
			Element secXml;
			do
			{
				addCnt++;
				newSection.Name = "NEW_SECTION " + addCnt;
				newSection.SetDescription(Xm8State.CultureCode, "New Section " + addCnt);
				secXml = _definitionDocExt.Doc.GetSingleNodeByAttribute(newSection.NodePath, "Name", newSection.Name);
			}
			while(secXml != null);
			
			// The path is qualified with the chosen name so it addresses this section.
			newSection.NodePath = ReportDoc.AddPathAttrib(newSection.NodePath, "Name", newSection.Name);

			TreeNode newNode = new TreeNode(newSection.GetDescription(Xm8State.CultureCode));
			newNode.Tag = newSection;
			// A child goes under the selected tree node, or to the root when nothing is selected.
			if (addChild)
			{
				if (_reportTreeView.SelectedNode == null)
				{
					_reportTreeView.Nodes.Add(newNode);
				}
				else
				{
					_reportTreeView.SelectedNode.Nodes.Add(newNode);
				}
			}
			else //Sibling
			{
				// A sibling needs a selected node; it is inserted right after it, at root level or
				// under the same parent.
				if (_reportTreeView.SelectedNode.Parent == null) // As a root node
				{
					_reportTreeView.Nodes.Insert(_reportTreeView.SelectedNode.Index + 1, newNode);
				}
				else
				{
					_reportTreeView.SelectedNode.Parent.Nodes.Insert(_reportTreeView.SelectedNode.Index + 1, newNode);
				}
			}
			// The document receives the section relative to _secBeforeChange, the section selected
			// before this add.
			_definitionDocExt.AddSectionNodesToDoc(addChild, newSection, _secBeforeChange.NodePath,
				_secBeforeChange.Name);
			// Assigning SelectedNode can raise AfterSelect, so _reportTree_AfterSelect may run
			// before the lines that follow.
			_nodeSelected = _reportTreeView.SelectedNode = newNode;
			_currentSection = newSection;
			_currentToken = null;

			// The new section appears in the property grid and the definition is marked changed.
			InvokeSectionProperty();
			_definitionContentChanged = true;
		}

		/// <summary>
		/// Adds the new token
		/// </summary>
		/// <param name="type">Type of token to be added.</param>
		/// <param name="insertBefore">Whether to insert the token before or not.</param>
		private void AddTokenNode(TokenType type, bool insertBefore)
		{
			// A token needs a section to belong to, so a tree selection is required.
			if (_reportTreeView.SelectedNode == null)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_OP_NO_FOCUS_TV);
				return;
			}
	
			// Each tree node's Tag holds its Section.
			Section curSection = (Section)_reportTreeView.SelectedNode.Tag;
			string nodePath = curSection.NodePath;
			Element newNode = default(Element);
			// _currentToken is passed by reference, so the document helper can replace it;
			// insertBefore chooses between inserting and appending.
			_definitionDocExt.AddTokenNodeToDoc(ref _currentToken, out newNode, type, nodePath, curSection.Name,
				insertBefore);

			// The new element becomes the target for UpdateProperty's token write-back.
			_oldTokNode = newNode;
			// The list is cleared and refilled so the new token appears with the others.
			_listView.Clear();
			_nodeSelected = _reportTreeView.SelectedNode;
			ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));
			
			InvokeTokenProperty();
			_definitionContentChanged = true;
		}

		/// <summary>
		/// Pastes the copied object
		/// </summary>
		private void PasteObjectToken(object tok)
		{
			// As with adding, pasting requires a tree selection.
			if (_reportTreeView.SelectedNode == null)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_OP_NO_FOCUS_TV);
				return;
			}
			Section curSection = (Section)_reportTreeView.SelectedNode.Tag;
			string nodePath = curSection.NodePath + "/T";
			// A new element is built from the token object, so the same copied token can be pasted
			// more than once.
			Element newXmlMaroon = _definitionDocExt.CreateNodeFromObject(tok, nodePath);
			// With no current token the element is appended to the current section's node;
			// otherwise it goes into the current token's parent, with that token's next sibling as
			// the reference position.
			if (_currentToken == null)
			{
				Element sectionNodeMaroon = _definitionDocExt.Doc.GetSingleNodeByAttribute(
					_currentSection.NodePath, "Name", _currentSection.Name);
				sectionNodeMaroon.AppendChild(newXmlMaroon);
			}
			else
			{
				Element currentToken = _definitionDocExt.GetNodeFromObject(_currentToken);
				currentToken.Parent.InsertChild(currentToken.NextSib, newXmlMaroon);
			}
			// The pasted element is read back as the current token so its properties can be shown
			// and edited.
			_currentToken = _definitionDocExt.FillTokenFromNode(newXmlMaroon, false);
			_oldTokNode = newXmlMaroon;
			_listView.Clear();
			_nodeSelected = _reportTreeView.SelectedNode;
			ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));

			InvokeTokenProperty();
			_definitionContentChanged = true;
		}

		/// <summary>
		/// Invokes the section properties.
		/// </summary>
		private void InvokeSectionProperty()
		{
			// Switches UpdateProperty to section mode and snapshots the section before editing.
			_currentOpr = 0;
			_secBeforeChange = (Section)_currentSection.Copy();
			List<TokenBase> rep = new List<TokenBase>();
			// Users without permission to modify permanent templates get a read-only grid.
			if(FrmMain.CanModifyPermanentTemplates == false)
				_currentSection.PropertyReadOnly = true;
			_currentSection.IsOnDefinition = true;
			rep.Add(_currentSection);

			// Handlers receive a one-item list containing the section.
			OnObjectSelected(new ReportObjectSelectedEventArgs(rep));
		}

		/// <summary>
		/// Displays the Property Grid for the selected token.
		/// </summary>
		private void InvokeTokenProperty()
		{
			// Nothing happens when no token is selected.
			if (_currentToken != null) 
			{
				_currentOpr = 1;
				// Label tokens, and numeric tokens with no DataPath, are given the names of the
				// other tokens in the current section before display. The type is recognised by
				// class name.
				if(_currentToken is Token && _currentToken.GetType().Name == "LabelToken")
				{
					LabelToken token = (LabelToken)_currentToken;
					_definitionDocExt.GetTokenNamesInCurrentSection(token);
				}
				else if(_currentToken.GetType().Name == "NumericToken"
					&& ((Token)_currentToken).DataPath.Length == 0)
				{
					NumericToken token = (NumericToken)_currentToken;
					_definitionDocExt.GetTokenNamesInCurrentSection(token);
				}
				List<TokenBase> rep = new List<TokenBase>();
				// Read-only for users without permission, and marked as being on the definition.
				if(FrmMain.CanModifyPermanentTemplates == false)
					((Token)_currentToken).PropertyReadOnly = true;
				((Token)_currentToken).IsOnDefinition = true;
				rep.Add(_currentToken);
				OnObjectSelected(new ReportObjectSelectedEventArgs(rep));
			}
		}

		/// <summary>
		/// Reloads the Listview.
		/// </summary>
		/// <param name="objList">Tokens to display.</param>
		private void ReloadListView(TokenBaseList objList)
		{
			// Appends only; callers clear the list first so item indexes match objList indexes.
			for (int i = 0; i < objList.Count; i++) 
			{
				// Labels display their localized text, other tokens their localized description.
				if (objList[i].GetType().Name.CompareTo("LabelToken") == 0) 
				{
					LabelToken l = (LabelToken)objList[i];
					_listView.Items.Add(l.GetText(Xm8State.CultureCode), 1);
				} 
				else 
				{
					Token t = (Token)objList[i];
					_listView.Items.Add(Report.GetDisplayString(
						t.Description, Xm8State.CultureCode), 1);
				}
				// The Tag links each list item back to its token, which the selection and menu
				// handlers read.
				_listView.Items[i].Tag = objList[i];
			}
		}

		/// <summary>
		/// Selects every list item whose token has this Name and DataPath and deselects the rest;
		/// the last match becomes the current token, and the status bar shows its help text or, if
		/// empty, its description.
		/// </summary>
		private void SetSelectedItem(string name, string dataPath)
		{
			_listView.Sort();
			for (int i = 0; i < _listView.Items.Count; i++) 
			{
				Token token = _listView.Items[i].Tag as Token;
				if(token != null && token.Name == name && token.DataPath == dataPath)
				{
					_listView.Items[i].Selected = true;
					_currentToken = (Token)_listView.Items[i].Tag;
					if(_statusBarPanel != null)
					{
						Token tok = (Token)_currentToken;
						if(tok.YourHelp.Length > 0)
							_statusBarPanel.Text = tok.YourHelp;
						else
							_statusBarPanel.Text = tok.Description;
					}
				}
				else
					_listView.Items[i].Selected = false;
			}
		}

		/// <summary>
		/// Finds the first token in objList with this name and selects the list item at the same
		/// index, if the list has that many items; it then stops without deselecting other items.
		/// </summary>
		private void SetSelectedItem(TokenBaseList objList, string itemName)
		{
			bool found = false;
			_listView.Sort();
			for (int i = 0; i < objList.Count; i++) 
			{
				if (objList[i].GetType().Name.CompareTo("LabelToken") == 0) 
				{
					LabelToken l = (LabelToken)objList[i];
					if (l.Name == itemName) 
					{
						found = true;
					}
				} 
				else 
				{
					Token t = (Token)objList[i];
					if (t.Name == itemName) 
					{
						found = true;
					}
				}
				if (found) 
				{
					if(i < _listView.Items.Count)
					{
						ListViewItem item = _listView.Items[i];
						item.Selected = true;
						_currentToken = (TokenBase)item.Tag;
						if(_statusBarPanel != null)
						{
							Token tok = (Token)_currentToken;
							if(tok.YourHelp.Length > 0)
								_statusBarPanel.Text = tok.YourHelp;
							else
								_statusBarPanel.Text = tok.Description;
						}
					}
					break;
				}
			}
		}

		#region Breadcrumb trail methods

		/// <summary>
		/// Links shown by the breadcrumb, outermost first; NavigateTo uses the clicked link number
		/// as an index here.
		/// </summary>
		private List<PathPair> _pathLinks = new List<PathPair>();

		/// <summary>
		/// returns the path from a token.
		/// </summary>
		public List<PathPair> GetPath(object item)
		{
			// Builds the breadcrumb path from the object up through its parent sections and
			// reverses it so it reads outermost first.
			List<PathPair> paths = new List<PathPair>();
			Section currentSec = null;

			if(item != null)
			{ 
				Token curToken = item as Token;
				// Only objects with a DataPath start a path; otherwise the result is empty,
				// parents included.
				if(curToken != null && curToken.DataPath.Length > 0)
				{
					currentSec = curToken.Parent;
					string desc = curToken.Description;
					if(desc.Length == 0)
						desc = curToken.Name;
					
					paths.Add(new PathPair(curToken.Name, desc, curToken.DataPath));
				}
				else 
				{
					Section curSection = item as Section;
					if(curSection != null && curSection.DataPath.Length > 0)
					{
						currentSec = curSection.Parent;
						string desc = curSection.GetDescription(Xm8State.CultureCode);
						if(desc.Length == 0)
							desc = curSection.Name;
					
						paths.Add(new PathPair(curSection.Name, desc, curSection.DataPath));
					}
				}
			}
			// The climb stops after adding a special section, or when the top is reached. Example:
			// token T in section B inside special section A collects T, B, A, which is reversed to
			// A, B, T.
			while(currentSec != null)
			{
				string desc = currentSec.GetDescription(Xm8State.CultureCode);
				if(desc.Length == 0)
					desc = currentSec.Name;
				paths.Add(new PathPair(currentSec.Name, desc, currentSec.DataPath));

				if(!SpecialSectionNames.IsSpecialSection(currentSec.Name))
					currentSec = currentSec.Parent;
				else
					currentSec = null;
			}
			paths.Reverse();
			return paths;
		}

		/// <summary>
		/// Updates the breadcrumb control.
		/// </summary>
		public void UpdatePathLink(object item)
		{
			// Clears the trail and sets it from the object's path; an empty path leaves the trail
			// blank.
			_bcObjectPath.ClearPath();
			_pathLinks = GetPath(item);
			string[] links = new string[_pathLinks.Count];
			for(int i = 0; i < _pathLinks.Count; i++)
			{
				links[i] = _pathLinks[i]._desc;
			}
			if(links.Length > 0)
				_bcObjectPath.SetCurrentPath(links);
			// panel1 moves to just under the breadcrumb and changes height by the same amount, so
			// its bottom edge stays put. Example: top 93 with an empty trail at 68 moves up to 68
			// and grows by 25.
			int prevTop = panel1.Top;
			panel1.Top = _bcObjectPath.Top + _bcObjectPath.Height;
			panel1.Height -= panel1.Top - prevTop;
			// The tree and list are re-split for the new panel height.
			FrmObjectPalette_Resize(this, EventArgs.Empty);
		}
		#endregion

		#region Local events

		/// <summary>
		/// Disposes designer components when called with disposing true.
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
		/// This event is raised whenever a new section which is not in the loaded definition is searched for.
		/// </summary>
		/// <param name="sender">Object that originated the event.</param>
		/// <param name="e">Event Arguments.</param>
		private void _definitionDoc_SearchingNewSection(object sender, SearchingNewSectionEventArgs e)
		{
			// Shows the name of the section currently being searched.
			_statusBarPanel.Text = RS.REP_UI_OP_CURRENT_SEARCH(e.SectionName);
		}

		#region Event Handling

		//********** UI Events *************

		private void _treeMenuDeleteClick(object sender, EventArgs e)
		{
			// Deletes the current section from the document by its path, removes its tree node,
			// and reloads the list for whatever node the tree now selects.
			TreeNode node = _reportTreeView.SelectedNode;
			if (node != null)
			{
				_definitionDocExt.DeleteNode(_currentSection.NodePath);
				_reportTreeView.Nodes.Remove(node);
				_currentSection = null;
				_currentToken = null;
				_listView.Clear();
				_nodeSelected = _reportTreeView.SelectedNode;
				if (_nodeSelected != null)
				{
					ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));
				}
				_definitionContentChanged = true;
			}
		}

		/// <summary>
		/// Adds a child section under the selection.
		/// </summary>
		private void _treeMenuChildAppendClick(object sender, EventArgs e)
		{
			AddSectionNode(true);
		}

		/// <summary>
		/// Adds a sibling after the selection.
		/// </summary>
		private void _treeMenuSiblingAppendClick(object sender, EventArgs e)
		{
			AddSectionNode(false);
		}

		private void _reportTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			//Once the tree node is selected it shows the details for tree node and 
			//display the values in text boxes that belongs to selected node.
			TreeNode selectedNode = _reportTreeView.SelectedNode;
			// Takes the section from the node's Tag and clears its Children collection before
			// using it as the current section.
			Section curSect = (Section)selectedNode.Tag;
			curSect.Children.Clear();
			_currentSection = curSect;
			_currentToken = null;
			InvokeSectionProperty();
			_listView.Clear();
			// The list is reloaded only when e.Node differs from _nodeSelected.
			if(_nodeSelected != e.Node)
			{
				_nodeSelected = e.Node;
				ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));
			}
		}

		private void _listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Deselection also fires this event; an empty selection is ignored.
			if (_listView.SelectedItems.Count == 0)
			{
				return;
			}
			// Swallows the single event that follows a drag started in _listView_MouseDown.
			if(_suppressListViewIdxChanged)
			{
				_suppressListViewIdxChanged = false;
				return;
			}

			ChangeSelection(_listView.SelectedItems[0], true);
		}
		
		private void _treeViewMenu_Popup(object sender, EventArgs e)
		{
			// Users without permission see an empty tree menu.
			if (FrmMain.CanModifyPermanentTemplates == false)
			{
				_treeViewMenu.MenuItems.Clear();
			} 

		}

		private void _listMenuDeleteClick(object sender, EventArgs e)
		{
			// Deletes the node of the selected list item's token and rebuilds the list from the
			// tree selection.
			_definitionDocExt.DeleteNode(_listView.SelectedItems[0].Tag);
			_currentToken = null;
				
			_listView.Clear();
			_nodeSelected = _reportTreeView.SelectedNode;
			ReloadListView(_reportTreeView.GetNodeTokens(_nodeSelected));
		}

		private void _listViewMenu_Popup(object sender, EventArgs e)
		{
			// Search Data Token is enabled only for a current token that has a DataPath.
			if(_currentToken != null)
			{
				Token currentToken = (Token)_currentToken;
				if(currentToken.DataPath.Length == 0)
					_lstViewSearchTokenMenuItem.Enabled = false;
				else
					_lstViewSearchTokenMenuItem.Enabled = true;
			}
			else
				_lstViewSearchTokenMenuItem.Enabled = false;

			// Users without permission lose all list menu items, then the search item is added
			// back so it remains available.
			if(FrmMain.CanModifyPermanentTemplates == false)
				_listViewMenu.MenuItems.Clear();
			if(!_listViewMenu.MenuItems.Contains(_lstViewSearchTokenMenuItem))
				_listViewMenu.MenuItems.Add(_lstViewSearchTokenMenuItem);
		}
		
		/// <summary>
		/// The Add submenu handlers pass insertBefore false; the Insert submenu handlers further
		/// down pass true.
		/// </summary>
		private void _listMenuAddText(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Text, false);
		}
		
		private void _listMenuAddNumeric(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Numeric, false);
		}
		
		private void _listMenuAddDate(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Date, false);
		}
		
		private void _listMenuAddTime(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Time, false);
		}
		
		private void _listMenuAddDateTime(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.DateTime, false);
		}
		
		private void _listMenuAddCheck(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Check, false);
		}
		
		private void _listMenuAddLine(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Line, false);
		}
		
		private void _listMenuAddLabel(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Label, false);
		}		
		
		private void _listMenuAddGraphic(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Graphic, false);
		}
		
		private void _listMenuAddSketch(object sender, EventArgs e)
		{
			AddTokenNode(TokenType.Sketch, false);
		}
		
		private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
		{}

		private void _listView_Click(object sender, EventArgs e)
		{
		}

		private void _listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{		
			//Once the list is down it shows the details for ListView and 
			//display the values in text boxes that belongs to selected ListView.
			ListView obj = (ListView)sender;
			// Paste is enabled only after something has been copied.
			if(_copiedToken == null)
				_listMenuItemPaste.Enabled = false;
			else _listMenuItemPaste.Enabled = true;
			// An empty list allows neither delete nor copy.
			if(obj.Items.Count == 0)
			{
				_listMenuItemDelete.Enabled = false;
				_listMenuItemCopy.Enabled = false;
				return;
			}
			// A click on empty space falls back to the first item for selection but keeps delete
			// and copy disabled.
			var item = obj.GetItemAt(e.X, e.Y);
			if(item == null)
			{		
				_listMenuItemDelete.Enabled = false;
				_listMenuItemCopy.Enabled = false;
				item = obj.Items[0];
			}
			else
			{
				_listMenuItemDelete.Enabled = true;
				_listMenuItemCopy.Enabled = true;
			}

			//Since an item was selected, change the selection to the item that the mouse was over,
			//even if there is another item already selected.
			if(ChangeSelection(item, false))	//Do not make a property grid refresh because we want to allow the user to access ALL items within the list without a loss of performance.
			{
				// A left press starts dragging a copy of the token; DoDragDrop returns only when
				// the drag ends, and a click released without dropping returns None, which then
				// runs the skipped property refresh.
				if(e.Button == MouseButtons.Left) //We prepare for dragging
				{
					_suppressListViewIdxChanged = true;
					Token objPallette = _currentToken as Token;
					if(objPallette != null)
					{
						_dragObject = objPallette;
						DragDropEffects dropEffects = _listView.DoDragDrop(objPallette.Copy(), DragDropEffects.Copy);
						if(dropEffects == DragDropEffects.None)
							RefreshTokenPropertiesAndSetFocus();
					}
				}
			}
		}
		
		/// <summary>
		/// Selects the specified content created from the specified view within the list.
		/// </summary>
		/// <param name="item">View item which is connected to content created from the report.</param>
		/// <param name="refreshProperties">Whether to refresh the property grid to display information about the selected item.</param>
		private bool ChangeSelection(ListViewItem item, bool refreshProperties)
		{
			// Returns whether the item carries a token; the current token changes only when the
			// name differs, so two tokens with the same name count as the same selection.
			TokenBase newToken = (TokenBase)item.Tag;
			if (newToken != null)
			{
				if (_currentToken == null || newToken.Name != _currentToken.Name) 
				{
					_currentToken = newToken;
					// The token's element is looked up so UpdateProperty can write into it.
					_oldTokNode = _definitionDocExt.GetNodeFromObject(_currentToken);
					if(_statusBarPanel != null)
						_statusBarPanel.Text = RS.REP_UI_OP_DEF_TOKEN(
							((Token) _currentToken).YourHelp);
				}
				if(refreshProperties)
					RefreshTokenPropertiesAndSetFocus();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shows the current token's properties, then returns focus to the list and its selected
		/// item.
		/// </summary>
		private void RefreshTokenPropertiesAndSetFocus()
		{
			if(_currentToken != null)
				InvokeTokenProperty();
			_listView.Focus();
			if(_listView.SelectedItems.Count > 0)
				_listView.SelectedItems[0].Focused = true;
		}
		#endregion

		/// <summary>
		/// MouseDown event for the ReportTreeView control.
		/// </summary>
		/// <param name="sender">The object firing this event</param>
		/// <param name="e">The MouseEventArgs for this event</param>
		private void reportTreeView_MouseDown(object sender, MouseEventArgs e)
		{
			//This particular treeview seems to accept the focus differently than the others
			//in this project. So I added this statement to get the treeview focused when the
			//mouse goes down over it
			if(_statusBarPanel != null)
				_statusBarPanel.Text = "";
			
			// The sender is the tree; it is given focus on mouse-down.
			ReportTreeView node = (ReportTreeView) sender;
			if(!node.Focused) node.Focus();

			// Uses the node under the cursor, or the existing selection; with neither, sibling
			// append and delete are disabled and nothing else changes.
			TreeNode selectedNode = node.GetNodeAt(e.X, e.Y);
			if (selectedNode == null)
			{
				if(node.SelectedNode == null)
				{
					_treemenuItemSiblingAppend.Enabled = false;			
					_treeMenuItemDelete.Enabled = false;
					return;					
				}
				else
					selectedNode = node.SelectedNode;
			}
			
			_treemenuItemSiblingAppend.Enabled = true;			
			_treeMenuItemDelete.Enabled = true;
			// Selecting now makes the context menu act on the node under the cursor.
			node.SelectedNode = selectedNode;
			Section curSec = (Section)selectedNode.Tag;
			// Top group nodes can neither get siblings nor be deleted.
			if(ReportDocExt.IsTopGroupNode(curSec.NodePath))
			{
				_treemenuItemSiblingAppend.Enabled = false;			
				_treeMenuItemDelete.Enabled = false;
			}
					
			curSec.Children.Clear();
			_currentSection = curSec;
			_currentToken = null;
			// The section is remembered as the drag object for CanAccept.
			if(e.Button == MouseButtons.Left) //We prepare for dragging
			{
				_dragObject = curSec;
			}
		}

		/// <summary>
		/// A Windows-Style drag operation has begun.
		/// </summary>
		/// <param name="sender">The object firing this event.</param>
		/// <param name="e">The ItemDragEventArgs for this event.</param>
		private void reportTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			//This is Where we drag the object.
			//If any error is coming while dragging, there may be a logical problem.
			_definitionDocExt.GetSectionDeepCopy(_currentSection, _curProfileCode,true,false);
			//will have to do a deep copy of the section to allow adding to the Import file.
			_reportTreeView.DoDragDrop(_currentSection.Copy(), DragDropEffects.Copy); 
		}
		#region ClipBoard Actions

		/// <summary>
		/// The stored copy is what Paste inserts.
		/// </summary>
		private void _listMenuCopyClick(object sender, EventArgs e)
		{
			//***** copy begins for the listView *****
			_copiedToken = ReportDocExt.CopyObjectToken(_currentToken);
		}

		/// <summary>
		/// Pastes the stored token next to the current token or at the end of the section.
		/// </summary>
		private void _listMenuCopyPaste(object sender, EventArgs e)
		{
			PasteObjectToken(_copiedToken);
		}

		#endregion

		#region outsearch

		private void _searchButtonClick(object sender, System.EventArgs e)
		{
			// Searching requires a loaded definition and a selected section.
			if(_definitionDocExt == null || _definitionDocExt.DefinitionDocType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_TOK_LST_SELECT_DEF_FIRST);
				return;
			}
			else if(_reportTreeView.SelectedNode == null)
			{
				MessageBoxOld.Info(this, RS.REP_UI_TOK_LST_SELECT_SEC_FIRST);
				return;
			}
			string newNodePath = "";
			// The search starts at the selected token's path if a token is selected, otherwise at
			// the section's path; that start path is excluded from the results.
			_currentSection = (Section)_reportTreeView.SelectedNode.Tag;
			string nodePath = "";
			if(_currentSection != null)
				nodePath = _currentSection.NodePath;
			if(_currentToken != null)
				nodePath = ((Token)_currentToken).NodePath;
			List<string> nodePathsToExclude = new List<string>(new string[]{nodePath});
			//Must use the definition doc that we are currently doing the search on!

			//If this reportDocExt object is shared among other Reporting clients, it means that the SearchStarted event handler is not null. Do not invoke
			//The other mechanism because it will show two dialogs. Otherwise, if it is *not* being shared with other clients, then the SearchStarted event
			//handler would be null, and so we have to use the old mechanism which is a loop of message boxes one after the other. This is the old mechanism
			//which is used for the Report Definition and Template Designer.
			if(SearchStarted != null)
			{
				List<string> searchResults = _definitionDocExt.SearchText(nodePath, _txtSearch.Text, Profile);
				if(searchResults.Count > 0)
				{
					SearchResults secResults = new SearchResults();
					secResults.SearchItemClicked += new SearchItemClickedEventHandler(SearchItemClicked);
					foreach(string sPath in searchResults)
					{
						Element node = _definitionDocExt.Doc.SelectSingleNode(sPath);
						Token tok = _definitionDocExt.FillTokenFromNode(node, false);
						// Display text is the localized description, followed by tabs and the help
						// text in parentheses when there is any.
						string dispName = Report.GetDisplayString(tok.Description, Xm8State.CultureCode);
						if(tok.YourHelp.Length > 0)
							dispName += "\t\t(" + Report.GetDisplayString(tok.YourHelp, Xm8State.CultureCode) + ")";//YourHelp may not be localized
						//Create the search result entry and add it to the list
						SearchResult sr = new SearchResult(dispName, sPath);
						secResults.AddResult(sr);
					}
					// The delegate is copied to a local before the null check.
					var evt = SearchStarted;
					if(evt != null)
						evt(secResults, EventArgs.Empty); //The search results dialog will be displayed modelessly.
				}
				else
					MessageBoxOld.InfoNoParent(RS.REP_UI_OP_SEARCH_TEXT_NOT_FOUND);
			}
			else //The dialogs are displayed nonmodally for the CTOR and the TPRT but modally for the RPRT.
			{
				// Without a handler, each hit is added to the exclusions so the next call finds a
				// different one; the loop ends when nothing more is found or the user answers No.
				bool cont = true;
				while (cont == true)
				{
					newNodePath = _definitionDocExt.SearchText(nodePath, _txtSearch.Text, Profile, nodePathsToExclude);
					if (newNodePath.Length == 0 || newNodePath == "End of Search")
					{
						break;
					}
					nodePathsToExclude.Add(newNodePath);
					LocateObjectSelected(newNodePath);
					if(_statusBarPanel != null && _currentToken != null)
						_statusBarPanel.Text = RS.REP_UI_OP_DEF_TOKEN(
							((Token) _currentToken).YourHelp);
					if (DialogResult.No == MessageBoxOld.YesNoQuestionNoParent(RS.REP_UI_TOK_LST_KEEP_SEARCHING))
					{
						cont = false;
						break;
					}
				}
				// The not-found message also appears after earlier hits once the search runs out.
				// Example: two hits, then the third call returns End of Search.
				if (newNodePath.Length == 0 || newNodePath == "End of Search")
				{
					if(_statusBarPanel != null)
						_statusBarPanel.Text = "";
					MessageBoxOld.InfoNoParent(RS.REP_UI_OP_SEARCH_TEXT_NOT_FOUND);
				}
			}
		}

		/// <summary>
		/// Handles the event of clicking on the search dialog's results.
		/// </summary>
		/// <param name="sender">The object firing the event.</param>
		/// <param name="e">The SearchItemClickedEventArgs for this event.</param>
		private void SearchItemClicked(object sender, SearchItemClickedEventArgs e)
		{
			// Selects the section and token behind the clicked result path.
			LocateObjectSelected(e.NodePath);
		}

		private void _txtSearchKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Pressing Enter in the search box runs the same search as the button.
			if (e.KeyCode == Keys.Return)
			{
				_searchButtonClick(sender, e);
			}
		}

		#endregion
		/// <summary>
		/// this method copies the datapath of selected token to the clipboard.
		/// </summary>
		private void _listMenuCopyDataPath(object sender, System.EventArgs e)
		{
			// The data path is taken from the document at the token's node path rather than from
			// the token object.
			if(_currentToken != null)
			{
				Token curToken = (Token)_currentToken;
				string dataPath = _definitionDocExt.Doc.GetDataPath(curToken.NodePath);
				try 
				{
					// If the clipboard can't be opened it throws ExternalException; the copy is
					// then skipped silently.
					Clipboard.SetDataObject(dataPath);
				} 
				catch (ExternalException) 
				{
				}
			}
			else
				MessageBoxOld.Warning(this, RS.REP_UI_OP_NO_FOCUS);
		}

		private void comboBox1_SelectedValueChanged(object sender, EventArgs e)
		{			
			// On the first real change, the placeholder entry is removed from the bound list.
			if(_initializing == false && _selectProfileTxtWasRemoved == false)
			{
				//Remove <Select a Profile> option of the combo box items.
				List<KeyValuePair<string, string>> list = _cboProfiles.DataSource as List<KeyValuePair<string, string>>;
				if(list != null)
				{
					object selValue = _cboProfiles.SelectedValue;
					// A List gives no change notice, so the data source is cleared and rebound;
					// DisplayMember is saved and reapplied because clearing DataSource resets it,
					// and the flag stops this handler from nesting.
					list.RemoveAt(0);
					string displayMember = _cboProfiles.DisplayMember;
					_initializing = true;
					_cboProfiles.DataSource = null;
					_cboProfiles.DisplayMember = displayMember;
					_cboProfiles.DataSource = list;
					// The value chosen before the rebind is restored.
					_cboProfiles.SelectedValue = selValue;
					_initializing = false;
				}
				_selectProfileTxtWasRemoved = true;
			}

			// Only codes of two characters (or empty) switch profile; the three-character
			// placeholder key never does.
			string profileCode = _cboProfiles.SelectedValue == null ? null : _cboProfiles.SelectedValue.ToString();
			if (profileCode != null && (profileCode.Length == 2 || profileCode.Length == 0))
				SwitchProfileDefinition(profileCode);
		}

		private void comboBox1_DropDown(object sender, EventArgs e)
		{
			// Opening the list while the placeholder is shown jumps to index 1, the first real
			// profile, which triggers the switch and removes the placeholder.
			if(_cboProfiles.SelectedValue != null && _cboProfiles.SelectedValue.ToString() == _selectProfileKey)
				_cboProfiles.SelectedIndex = 1;
		}

		private void _listMenuAddTextI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Text, true);
		}

		private void _listMenuAddNumericI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Numeric, true);
		}

		private void _listMenuAddDateI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Date, true);
		}

		private void _listMenuAddTimeI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Time, true);
		}

		private void _listMenuAddDateTimeI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.DateTime, true);
		}

		private void _listMenuAddCheckI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Check, true);
		}

		private void _listMenuAddLineI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Line, true);
		}

		private void _listMenuAddLabelI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Label, true);
		}

		private void _listMenuAddGraphicI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Graphic, true);
		}

		private void _listMenuAddSketchI(object sender, System.EventArgs e)
		{
			AddTokenNode(TokenType.Sketch, true);
		}

		private void _lstViewSearchTokenMenuItem_Click(object sender, System.EventArgs e)
		{
			// Asks the main form to find the current token's DataPath; nothing happens when the
			// parent form isn't FrmMain.
			if(_currentToken != null)
			{
				Token currentToken = (Token)_currentToken;
				string dataPath = currentToken.DataPath;
				FrmMain mdiParent = ParentForm as FrmMain;
				if(mdiParent != null)
				{
					bool result = mdiParent.SearchDataToken(dataPath);
					if(result == false)
						MessageBoxOld.Warning(ParentForm, RS.REP_UI_OP_TOK_NOT_FOUND);
				}
			}
			else
				MessageBoxOld.Warning(this, RS.REP_UI_OP_NO_FOCUS);
		}

		private void FrmObjectPalette_Leave(object sender, System.EventArgs e)
		{
			// Leaving the palette clears the status bar.
			if (_statusBarPanel != null)
				_statusBarPanel.Text = "";
		}

		/// <summary>
		/// Gives the tree half the panel height and the list the rest below it, each at least 150.
		/// Example: panel 400 gives tree 200 at top 8, list top 208 and height 192; panel 250 gives
		/// tree 150 and list 150, reaching past the panel, which scrolls.
		/// </summary>
		private void FrmObjectPalette_Resize(object sender, System.EventArgs e)
		{
			//Adjust tree height and listview height:
			int convertedHeight = SysMath.RoundDoubleToInt(panel1.Height/2.0);
			if(convertedHeight < 150)
				convertedHeight = 150;
			_reportTreeView.Height = convertedHeight;
			_listView.Top = _reportTreeView.Top + _reportTreeView.Height;
			int tmpSize = panel1.Height - _listView.Top;
			if(tmpSize < 150)
				tmpSize = 150;
			_listView.Height = tmpSize;
		}

		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			// The placeholder is dropped on the first user change; initialization keeps it.
			if(!_initializing)
			{
				comboBox2.Items.Remove(_selectRptTypeTxt);
			}
			// Only a real change from the loaded definition is acted upon.
			if(_curDefinitionIdx != comboBox2.SelectedIndex)
			{
				// An unsaved open report needs confirmation; any answer but Yes puts the old index
				// back, which re-enters this handler with no change.
				if(FrmReportEditor.ReportName.Length > 0 && FrmMain.ReportSaved == false)
				{
					DialogResult res = MessageBoxOld.YesNoCancelQuestion(this,
						RS.REPORTING_UI_CHANGE_DEF_TEMPLATE,MessageBoxDefaultButton.Button1);
					if(res != DialogResult.Yes)
					{
						comboBox2.SelectedIndex = _curDefinitionIdx;
						return;
					}
					FrmMain.ReportSaved = true;
				}
				// On success listeners are told, the selection is reset and the top tree node is
				// selected; on failure the combo reverts.
				if (LoadDefinition(DefinitionType.DescToEnum(comboBox2.SelectedItem.ToString())))
				{
					OnDefinitionChanged(new DefinitionChangedEventArgs(_definitionDocExt.DefinitionDocType));
					_currentOpr = 0;
					_currentSection = null;
					_currentToken = null;
					// With the section and token cleared, neither branch of UpdateProperty writes
					// anything.
					UpdateProperty();
					_nodeSelected = _reportTreeView.SetTopNodeSelected();
				}
				else
					comboBox2.SelectedIndex = _curDefinitionIdx;
			}
		}

		private void comboBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicking while the placeholder shows removes it and selects index 0, which raises
			// SelectedIndexChanged for the type now at that index.
			if(comboBox2.SelectedItem.ToString() == _selectRptTypeTxt)
			{
				comboBox2.Items.Remove(_selectRptTypeTxt);
				comboBox2.SelectedIndex = 0;
			}
		}

		private void _bcObjectPath_NavigateTo(object sender, EventArgs e)
		{
			// The link number must index into _pathLinks; other event data is ignored.
			int linkNumber = -1;
			BreadCrumbTrailNavigateEventArgs args = e as BreadCrumbTrailNavigateEventArgs;
			if(args != null)
				linkNumber = args.LinkNumber;
			if(linkNumber > -1 && linkNumber < _pathLinks.Count)
			{
				string name = _pathLinks[linkNumber]._name;
				// Trailing digits are stripped before the lookup. Example: Total12 becomes Total.
				while(char.IsNumber(name[name.Length - 1]))
					name = name.Substring(0, name.Length - 1); //Remove any numbers that may have been appended to it by the UniqueName generators.
				string dataPath = _pathLinks[linkNumber]._dataPath;
				LocateObjectSelected(name, dataPath);
			}
		}

		private void _lvMenuInspectDataPath_Click(object sender, EventArgs e)
		{
			// Opens the browser modally at the current token's DataPath and disposes it when
			// closed; a missing token or empty path only shows a warning.
			Token currentToken = _currentToken as Token;
			if(currentToken != null)
			{
				string path = currentToken.DataPath;
				if(path.Length > 0)
				{
					FrmABIDBrowser dlg = new FrmABIDBrowser();
					dlg.InitialDataPath = path;
					dlg.ShowDialog(this);
					dlg.Dispose();
				}
				else
					MessageBoxOld.Warning(this, RS.REP_UI_OP_NO_FOCUS);
			}
			else
				MessageBoxOld.Warning(this, RS.REP_UI_OP_NO_FOCUS);
		}
	}
}
