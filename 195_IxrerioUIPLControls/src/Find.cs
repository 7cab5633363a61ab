/*
 * Runs a text search over a price list and lists the matches in a grid, with an optional side
 * panel for word-matching options and a checkbox tree choosing which areas to search. On load it
 * builds the tree, then restores the last criteria and results kept by _plDelegates, so the screen
 * reopens as it was left. Search (the button or Return) turns the controls into a SearchCriteria,
 * stores it back through _plDelegates, configures a SearchProcess and runs it on the UI thread,
 * with SearchProgress moving the progress bar and pumping messages between checks. Results are
 * stored through _plDelegates and wrapped as FoundRow objects bound to the grid. A double-click or
 * View/Edit builds a PLPath plus screen-specific focus state and navigates to the found element.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.UI.PLControls
{
	public class Find : PLScreen
	{
		/// <summary>
		/// Also the progress bar's starting Maximum in Search, until the first callback resets it
		/// from the result counts.
		/// </summary>
		const int NOTIFY_REPS = 100;			// how often to tell progress we are checking

		PriceList _pl;
		/// <summary>
		/// Cleared at the start of each Search and handed back to the running search on every
		/// progress callback as its abort flag.
		/// </summary>
		bool _abort;
		SearchResults _searchResults;
		/// <summary>
		/// Becomes the grid's DataSource once a search yields at least one result;
		/// ProcessSearchResults appends to it and Dispose clears it.
		/// </summary>
		System.Collections.Generic.List<FoundRow> _resultsList = new System.Collections.Generic.List<FoundRow>( );
		SearchProgressNotify _searchProg;
		/// <summary>
		/// Captions for _advanced: SIMPLE while the side panel is visible, ADVANCED while it is
		/// hidden.
		/// </summary>
		readonly string ADVANCED = RS.PL_CONTROLS_ADVANCED;
		readonly string SIMPLE = RS.PL_CONTROLS_SIMPLE;

		Panel _searchPnl;
		Panel _findPnl;
		DevExpress.XtraGrid.GridControl _itemTable;
		DevExpress.XtraGrid.Views.Grid.GridView _itemView;
		Button _edit;
		DevExpress.XtraGrid.Columns.GridColumn _elmCode;
		DevExpress.XtraGrid.Columns.GridColumn _elmDesc;
		Label _searchIn;
		DevExpress.XtraGrid.Columns.GridColumn _elmValue;
        private DevExpress.XtraEditors.Controls.XtraButton _minBottom;
        private DevExpress.XtraEditors.Controls.XtraButton _minTop;
        private DevExpress.XtraEditors.Controls.XtraButton _minMid;
		DevExpress.XtraGrid.Columns.GridColumn _elmType;

		/// <summary>
		/// Re-entrancy guard for _tree_AfterCheck: CheckEm sets Checked on other nodes, which
		/// raises AfterCheck again, and the flag makes those nested events return at once so the
		/// cascade runs only from the node that started it.
		/// </summary>
		bool _updating = false;

		Core.UI.NoFlickerTreeView _tree;
		CheckBox _matchWholeWord;
		Core.UI.NoFlickerGroupBox _containGrp;
		RadioButton _phrase;
		RadioButton _and;
		RadioButton _or;
		Button _go;
		ProgressBar _searchProgress;
		DevExpress.XtraEditors.ButtonEdit _searchFor;
		Button _advanced;
		Panel _treePnl;

		private System.ComponentModel.IContainer components = null;

		public Find( )
		{
			this.InitializeComponent();
			// Runs after InitializeComponent so every control it visits already exists.
			Core.UI.LanguageReplacer.Replace( this );
		}

		protected override void SetInheritedEvents( )
		{
			// The view's KeyDown and the grid control's ProcessGridKey both go to the same
			// inherited handler.
			_itemView.KeyDown += new KeyEventHandler(this.Grid_ProcessGridKey);
			_itemView.BeforeSort += new EventHandler( this.GridView_BeforeSort );
			_itemView.EndSorting += new EventHandler( this.GridView_EndSorting );
			_itemTable.ProcessGridKey += new KeyEventHandler( this.Grid_ProcessGridKey );
		}


		public void Initialize( PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State )
		{
			// Must run first: it sets _plDataMod, which the next lines read.
			base.Initialize( plDataMod, plPath, plDelegates, xm8State );

			SetColumnHeadings();

			_pl = _plDataMod.PL;

			// Search passes this delegate to SearchProcess.Execute, so Initialize has to run
			// before any search.
			_searchProg = new SearchProgressNotify(this.SearchProgress);

			SetReadOnly( );

			// Find_Load later resets this caption from the saved criteria.
			_advanced.Text = _searchPnl.Visible ? SIMPLE : ADVANCED;
		}

		void SetColumnHeadings()
		{
			_elmCode.Caption = RS.PLC_CH_CODE;
			_elmDesc.Caption = RS.PLC_CH_DESC;
			_elmType.Caption = RS.PLC_CH_TYPE;
			// The Value column takes the "found" heading, replacing its designer caption.
			_elmValue.Caption = RS.PLC_CH_FOUND;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing ) 
			{
				// Walks every node in pre-order through PLCommon.GetNextNode and drops its
				// SearchType tag before the tree is disposed.
				if (_tree != null && _tree.Nodes.Count > 0 )
				{
					for ( TreeNode node = _tree.Nodes[0]; node != null; node = PLCommon.GetNextNode ( node ) )
						node.Tag = null;
				}

				if (_tree != null )
					_tree.Dispose();

				if( components != null )
					components.Dispose();

				// Drops the references to the delegate and the shared results object; the results
				// stay reachable through _plDelegates.
				_searchProg = null;
				_searchResults = null;

				if ( _resultsList != null )
				{
					_resultsList.Clear();
					_resultsList = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Find));
			this._searchPnl = new System.Windows.Forms.Panel();
			this._treePnl = new System.Windows.Forms.Panel();
			this._tree = new Core.UI.NoFlickerTreeView();
			this._matchWholeWord = new System.Windows.Forms.CheckBox();
			this._searchIn = new System.Windows.Forms.Label();
			this._containGrp = new Core.UI.NoFlickerGroupBox();
			this._phrase = new System.Windows.Forms.RadioButton();
			this._and = new System.Windows.Forms.RadioButton();
			this._or = new System.Windows.Forms.RadioButton();
			this._findPnl = new System.Windows.Forms.Panel();
			this._searchProgress = new System.Windows.Forms.ProgressBar();
			this._go = new System.Windows.Forms.Button();
			this._advanced = new System.Windows.Forms.Button();
			this._edit = new System.Windows.Forms.Button();
			this._itemTable = new DevExpress.XtraGrid.GridControl();
			this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._elmType = new DevExpress.XtraGrid.Columns.GridColumn();
            this._elmCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this._elmDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._elmValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this._searchFor = new DevExpress.XtraEditors.ButtonEdit();
            this._minBottom = new DevExpress.XtraEditors.Controls.XtraButton();
            this._minTop = new DevExpress.XtraEditors.Controls.XtraButton();
            this._minMid = new DevExpress.XtraEditors.Controls.XtraButton();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			this._searchPnl.SuspendLayout();
			this._treePnl.SuspendLayout();
			this._containGrp.SuspendLayout();
			this._findPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._searchFor)).BeginInit();
			this.SuspendLayout();
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.ReadOnly = true;
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Center;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(618, 438);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _searchPnl
			// 
			this._searchPnl.ContextMenu = this._emptyMenu;
			this._searchPnl.Controls.Add(this._treePnl);
			this._searchPnl.Controls.Add(this._matchWholeWord);
			this._searchPnl.Controls.Add(this._searchIn);
			this._searchPnl.Controls.Add(this._containGrp);
			this._searchPnl.Dock = System.Windows.Forms.DockStyle.Left;
			this._searchPnl.Location = new System.Drawing.Point(1, 1);
			this._searchPnl.Name = "_searchPnl";
			this._searchPnl.Size = new System.Drawing.Size(184, 438);
			this._searchPnl.TabIndex = 51;
			this._searchPnl.Visible = false;
			// 
			// _treePnl
			// 
			this._treePnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._treePnl.Controls.Add(this._tree);
			this._treePnl.Location = new System.Drawing.Point(0, 128);
			this._treePnl.Name = "_treePnl";
			this._treePnl.Size = new System.Drawing.Size(178, 304);
			this._treePnl.TabIndex = 5;
			// 
			// _tree
			// 
			this._tree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tree.CheckBoxes = true;
			this._tree.ContextMenu = this._emptyMenu;
			this._tree.HideSelection = false;
			this._tree.ImageIndex = -1;
			this._tree.Location = new System.Drawing.Point(0, 0);
			this._tree.Name = "_tree";
			this._tree.SelectedImageIndex = -1;
			this._tree.ShowPlusMinus = false;
			this._tree.Size = new System.Drawing.Size(178, 304);
			this._tree.TabIndex = 4;
			this._toolTip.SetToolTip(this._tree, "Select the areas of the price list the search should include");
			this._tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this._tree_MouseDown);
			this._tree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._tree_AfterCheck);
			this._tree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this._tree_BeforeCollapse);
			this._tree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this._tree_BeforeCheck);
			// 
			// _matchWholeWord
			// 
			this._matchWholeWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._matchWholeWord.ContextMenu = this._emptyMenu;
			this._matchWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matchWholeWord.Location = new System.Drawing.Point(12, 82);
			this._matchWholeWord.Name = "_matchWholeWord";
			this._matchWholeWord.Size = new System.Drawing.Size(164, 17);
			this._matchWholeWord.TabIndex = 2;
			this._matchWholeWord.Text = "Match whole words only";
			// 
			// _searchIn
			// 
			this._searchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._searchIn.ContextMenu = this._emptyMenu;
			this._searchIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._searchIn.Location = new System.Drawing.Point(4, 112);
			this._searchIn.Name = "_searchIn";
			this._searchIn.Size = new System.Drawing.Size(164, 16);
			this._searchIn.TabIndex = 3;
			this._searchIn.Text = "Search In";
			// 
			// _containGrp
			// 
			this._containGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._containGrp.Controls.Add(this._phrase);
			this._containGrp.Controls.Add(this._and);
			this._containGrp.Controls.Add(this._or);
			this._containGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._containGrp.Location = new System.Drawing.Point(0, 0);
			this._containGrp.Name = "_containGrp";
			this._containGrp.Size = new System.Drawing.Size(178, 79);
			this._containGrp.TabIndex = 1;
			this._containGrp.TabStop = false;
			this._containGrp.Text = "Search for";
			// 
			// _phrase
			// 
			this._phrase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._phrase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._phrase.Location = new System.Drawing.Point(28, 58);
			this._phrase.Name = "_phrase";
			this._phrase.Size = new System.Drawing.Size(142, 17);
			this._phrase.TabIndex = 3;
			this._phrase.Text = "Exact phrase";
			// 
			// _and
			// 
			this._and.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._and.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._and.Location = new System.Drawing.Point(28, 39);
			this._and.Name = "_and";
			this._and.Size = new System.Drawing.Size(142, 17);
			this._and.TabIndex = 2;
			this._and.Text = "All of the words";
			// 
			// _or
			// 
			this._or.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._or.Checked = true;
			this._or.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._or.Location = new System.Drawing.Point(28, 20);
			this._or.Name = "_or";
			this._or.Size = new System.Drawing.Size(142, 17);
			this._or.TabIndex = 1;
			this._or.TabStop = true;
			this._or.Text = "Any of the words";
			// 
			// _findPnl
			// 
			this._findPnl.ContextMenu = this._emptyMenu;
			this._findPnl.Controls.Add(this._searchProgress);
			this._findPnl.Controls.Add(this._go);
			this._findPnl.Controls.Add(this._advanced);
			this._findPnl.Controls.Add(this._edit);
			this._findPnl.Controls.Add(this._itemTable);
			this._findPnl.Controls.Add(this._searchFor);
			this._findPnl.Controls.Add(this._minBottom);
			this._findPnl.Controls.Add(this._minTop);
			this._findPnl.Controls.Add(this._minMid);
			this._findPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._findPnl.Location = new System.Drawing.Point(185, 1);
			this._findPnl.Name = "_findPnl";
			this._findPnl.Size = new System.Drawing.Size(434, 438);
			this._findPnl.TabIndex = 53;
			// 
			// _searchProgress
			// 
			this._searchProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._searchProgress.Location = new System.Drawing.Point(120, 414);
			this._searchProgress.Name = "_searchProgress";
			this._searchProgress.Size = new System.Drawing.Size(178, 23);
			this._searchProgress.TabIndex = 58;
			this._searchProgress.Visible = false;
			// 
			// _go
			// 
			this._go.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._go.ContextMenu = this._emptyMenu;
			this._go.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._go.Location = new System.Drawing.Point(354, 3);
			this._go.Name = "_go";
			this._go.Size = new System.Drawing.Size(75, 22);
			this._go.TabIndex = 1;
			this._go.Text = "Search";
			this._go.Click += new System.EventHandler(this._go_Click);
			// 
			// _advanced
			// 
			this._advanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._advanced.ContextMenu = this._emptyMenu;
			this._advanced.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._advanced.Location = new System.Drawing.Point(0, 414);
			this._advanced.Name = "_advanced";
			this._advanced.Size = new System.Drawing.Size(96, 23);
			this._advanced.TabIndex = 3;
			this._advanced.Click += new System.EventHandler(this._advanced_Click);
			// 
			// _edit
			// 
			this._edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._edit.ContextMenu = this._emptyMenu;
			this._edit.Enabled = false;
			this._edit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._edit.Location = new System.Drawing.Point(297, 414);
			this._edit.Name = "_edit";
			this._edit.Size = new System.Drawing.Size(132, 22);
			this._edit.TabIndex = 5;
			this._edit.Text = "View/Edit...";
			this._toolTip.SetToolTip(this._edit, "View or Edit the selected element");
			this._edit.Click += new System.EventHandler(this._edit_Click);
			// 
			// _itemTable
			// 
			this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._itemTable.ContextMenuStrip = this._gridMenu;
			this._itemTable.EditorsRepository = this._plRepository;
			this._itemTable.Location = new System.Drawing.Point(0, 27);
			this._itemTable.MainView = this._itemView;
			this._itemTable.Name = "_itemTable";
			this._itemTable.Size = new System.Drawing.Size(428, 383);
			this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((DevExpress.Utils.StyleOptions.StyleMergeAll | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._itemTable.TabIndex = 2;
			this._itemTable.Text = "Search Results";
			// 
			// _itemView
			// 
			this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.OptionsBehavior | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.OptionsSorting)));
			this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                                                                                             this._elmType,
                                                                                             this._elmCode,
                                                                                             this._elmDesc,
                                                                                             this._elmValue});
			this._itemView.DefaultEdit = this._textEdit;
			this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._itemView.GroupPanelText = "";
			this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._itemView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
			this._itemView.Name = "_itemView";
			this._itemView.SelectionAnchorRowHandle = -999999;
			this._itemView.UseDisabledBackColor = true;
			this._itemView.VertScrollTipFieldName = null;
			this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowHorzLines | 
            (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableEditingFromClick | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel))));
			this._itemView.MouseDown += new MouseEventHandler(_itemView_MouseDown);
			this._itemView.MouseMove += new MouseEventHandler(this._itemView_MouseMove);
            // 
            // _elmType
            // 
            this._elmType.BorderStyle = new DevExpress.Utils.ViewStyle("Style1", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((DevExpress.Utils.StyleOptions.StyleMergeAll | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
                | DevExpress.Utils.StyleOptions.UseVertAlignment) 
                | DevExpress.Utils.StyleOptions.UseBorderStyle) 
                | DevExpress.Utils.StyleOptions.UseBorderColor) 
                | DevExpress.Utils.StyleOptions.UseBackColor) 
                | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._elmType.Caption = "Type";
            this._elmType.FieldName = "Type";
            this._elmType.Name = "_elmType";
            this._elmType.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth) 
                | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
            this._elmType.VisibleIndex = 0;
            this._elmType.Width = 100;
            // 
            // _elmCode
            // 
            this._elmCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style2", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((DevExpress.Utils.StyleOptions.StyleMergeAll | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
                | DevExpress.Utils.StyleOptions.UseVertAlignment) 
                | DevExpress.Utils.StyleOptions.UseBorderStyle) 
                | DevExpress.Utils.StyleOptions.UseBorderColor) 
                | DevExpress.Utils.StyleOptions.UseBackColor) 
                | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._elmCode.Caption = "Code";
            this._elmCode.FieldName = "Code";
            this._elmCode.Name = "_elmCode";
            this._elmCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth) 
                | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
            this._elmCode.VisibleIndex = 1;
            this._elmCode.Width = 120;
			// 
			// _elmDesc
			// 
			this._elmDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style3", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((DevExpress.Utils.StyleOptions.StyleMergeAll | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
                | DevExpress.Utils.StyleOptions.UseVertAlignment) 
                | DevExpress.Utils.StyleOptions.UseBorderStyle) 
                | DevExpress.Utils.StyleOptions.UseBorderColor) 
                | DevExpress.Utils.StyleOptions.UseBackColor) 
                | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._elmDesc.Caption = "Found";
			this._elmDesc.FieldName = "Desc";
			this._elmDesc.Name = "_elmDesc";
			this._elmDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._elmDesc.VisibleIndex = 2;
			this._elmDesc.Width = 204;
			// 
			// _elmValue
			// 
			this._elmValue.BorderStyle = new DevExpress.Utils.ViewStyle("Style4", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((DevExpress.Utils.StyleOptions.StyleMergeAll | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
                | DevExpress.Utils.StyleOptions.UseVertAlignment) 
                | DevExpress.Utils.StyleOptions.UseBorderStyle) 
                | DevExpress.Utils.StyleOptions.UseBorderColor) 
                | DevExpress.Utils.StyleOptions.UseBackColor) 
                | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._elmValue.Caption = "Value";
			this._elmValue.FieldName = "Value";
			this._elmValue.FormatString = "0.000";
			this._elmValue.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Custom;
			this._elmValue.Name = "_elmValue";
			this._elmValue.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._elmValue.StyleName = "JustRight";
			// 
			// _searchFor
			// 
			this._searchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._searchFor.Location = new System.Drawing.Point(0, 3);
			this._searchFor.Name = "_searchFor";
			this._searchFor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                               new DevExpress.XtraEditors.Controls.EditorButton("", true, DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, ((System.Drawing.Image)(resources.GetObject("resource"))), -1, System.Windows.Forms.HorizontalAlignment.Center, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Control, DevExpress.XtraEditors.Controls.BorderStyles.HotFlat)});
			this._searchFor.Properties.ContextMenu = this._emptyMenu;
			this._searchFor.Properties.MaxLength = 80;
			this._searchFor.Size = new System.Drawing.Size(337, 24);
			this._searchFor.TabIndex = 0;
			this._toolTip.SetToolTip(this._searchFor, "Enter words you would like to search for");
			this._searchFor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(this._searchFor_ButtonClick);
			this._searchFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this._itemSearch_KeyDown);
            // 
            // _minBottom
            // 
            this._minBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._minBottom.ContextMenu = this._emptyMenu;
            this._minBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._minBottom.Image = null;
            this._minBottom.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Left;
            this._minBottom.Location = new System.Drawing.Point(2, 421);
            this._minBottom.Name = "_minBottom";
            this._minBottom.Size = new System.Drawing.Size(17, 17);
            this._minBottom.TabIndex = 57;
            this._minBottom.Visible = false;
            this._minBottom.Click += new System.EventHandler(this._min_Click);
            // 
            // _minTop
            // 
            this._minTop.ContextMenu = this._emptyMenu;
            this._minTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._minTop.Image = null;
            this._minTop.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Left;
            this._minTop.Location = new System.Drawing.Point(2, 1);
            this._minTop.Name = "_minTop";
            this._minTop.Size = new System.Drawing.Size(17, 17);
            this._minTop.TabIndex = 56;
            this._minTop.Visible = false;
            this._minTop.Click += new System.EventHandler(this._min_Click);
            // 
            // _minMid
            // 
            this._minMid.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._minMid.ContextMenu = this._emptyMenu;
            this._minMid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._minMid.Image = null;
            this._minMid.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Left;
            this._minMid.Location = new System.Drawing.Point(2, 212);
            this._minMid.Name = "_minMid";
            this._minMid.Size = new System.Drawing.Size(17, 17);
            this._minMid.TabIndex = 55;
            this._minMid.Visible = false;
            this._minMid.Click += new System.EventHandler(this._min_Click);
            // 
            // Find
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.Controls.Add(this._findPnl);
            this.Controls.Add(this._searchPnl);
            this.DockPadding.All = 1;
            this.Name = "Find";
            this.Size = new System.Drawing.Size(620, 440);
            this.Load += new System.EventHandler(this.Find_Load);
            this.Controls.SetChildIndex(this._searchPnl, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this.Controls.SetChildIndex(this._findPnl, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			this._searchPnl.ResumeLayout(false);
			this._treePnl.ResumeLayout(false);
			this._containGrp.ResumeLayout(false);
			this._findPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._searchFor)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		void FillTree()
		{
			// Cleared first so building the tree again does not add a second copy of every node.
			_tree.Nodes.Clear();

			// Each entry is a label, a depth below the root and a SearchType whose first argument
			// marks a heading; headings only group their children, and "Information" is the
			// non-heading node that carries PLInstanceType.PL.
			SearchNodeInfo[] infos = new SearchNodeInfo[]
			{
				new SearchNodeInfo( RS.PL_CONTROLS_INFORMATION,			1, new SearchType(false,		PLInstanceType.PL			) ),
				new SearchNodeInfo( RS.PL_CONTROLS_COMPONENTS,			1, new SearchType(true,			PLInstanceType.PL			) ),
				new SearchNodeInfo( RS.PLWRITER_MAT,					2, new SearchType(false,		PLInstanceType.CmpMat		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_LABOR,				2, new SearchType(false,		PLInstanceType.CmpLab		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_EQUIPMENT,			2, new SearchType(false,		PLInstanceType.CmpEqu		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_SUPP_EVENTS,			1, new SearchType(true,			PLInstanceType.PL			) ),
				new SearchNodeInfo( RS.PLWRITER_MAT,					2, new SearchType(false,		PLInstanceType.SptMat		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_LABOR,				2, new SearchType(false,		PLInstanceType.SptLab		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_EQUIPMENT,			2, new SearchType(false,		PLInstanceType.SptEqu		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_TAXES,				1, new SearchType(true,			PLInstanceType.PL			) ),
				new SearchNodeInfo( RS.PL_CONTROLS_GLOBAL_BURDENS,		2, new SearchType(false,		PLInstanceType.BurdenTax	) ),
				new SearchNodeInfo( RS.PL_CONTROLS_TRADE_BURDENS,		2, new SearchType(false,		PLInstanceType.LaborComponentBurdens	) ),
				new SearchNodeInfo( RS.PL_CONTROLS_JURISDICTIONS,		2, new SearchType(false,		PLInstanceType.Juris	) ),
				new SearchNodeInfo( RS.PL_CONTROLS_SALES_TAXES,			2, new SearchType(false,		PLInstanceType.SalesTax		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_TAX_LISTS,			2, new SearchType(false,		PLInstanceType.SalesTaxItemList		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_CATEGORIES,			1, new SearchType(false,		PLInstanceType.Category ) ),
				new SearchNodeInfo( RS.PL_CONTROLS_HEADINGS,			1, new SearchType(false,		PLInstanceType.Header		) ),
				new SearchNodeInfo( RS.PL_CONTROLS_HEADING_ACTS,		1, new SearchType(false,		PLInstanceType.HeaderActivity ) ),
				new SearchNodeInfo( RS.PL_CONTROLS_ITEMS,				1, new SearchType(false,		PLInstanceType.Item			) ),
				new SearchNodeInfo( RS.PL_CONTROLS_ACTIVITIES,			1, new SearchType(false,		PLInstanceType.ItemActivity ) ),
			};

			_tree.Nodes.Add( RS.PL_CONTROLS_ALL );
			// The root is a heading too, so GetNode and ExportSearchCriteria never map it to a
			// single area.
			_tree.Nodes[0].Tag = new SearchType( true, 0);

			for ( int i = 0; i < infos.Length; ++i )
			{
				TreeNode node = _tree.Nodes[0];

				// Descends from the root through the most recently added child once per level
				// above 1: a level-2 entry such as Materials lands under the last level-1 node
				// added, here Components.
				for ( int j = 1; j < infos[i]._level; ++j )
					node = node.LastNode;

				node.Nodes.Add( infos[i]._label );
				node.LastNode.Tag = infos[i]._search;
			}

			// Together with _tree_BeforeCollapse cancelling every collapse and ShowPlusMinus off,
			// the tree always stays fully expanded.
			_tree.ExpandAll();
		}

		void _min_Click(object sender, EventArgs e)
		{
			// Toggles the side panel and points all three arrow buttons left while it is open and
			// right while it is closed.
			_searchPnl.Visible = !_searchPnl.Visible;

			if ( _searchPnl.Visible )
			{
                _minBottom.Kind = _minMid.Kind = _minTop.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Left;
			}
			else
			{
                _minBottom.Kind = _minMid.Kind = _minTop.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Right;
			}
		}

		void _itemSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Return ) 
				_go.PerformClick();
		}

		void SearchProgress( PLInstanceType current, SearchResults results, out bool abort )
		{
			// Copied out on every callback; the search reads it to decide whether to stop.
			abort = _abort;

			if ( results.ElementsChecked > results.TotalElementsToCheck )
			{
				Core.Data.Log.WriteLog( "Elements checked in price list search is greater than total elements to check" );
			}

			// Maximum is raised to the checked count when that overshoots the total, so Value
			// never exceeds Maximum, which ProgressBar rejects: total 500 with 520 checked gives
			// Maximum 520 and Value 520, and the line above writes a log entry.
			_searchProgress.Maximum = Math.Max( results.TotalElementsToCheck, results.ElementsChecked );
			_searchProgress.Value = results.ElementsChecked;

			// The search runs on the UI thread, so this pumps messages to repaint the bar and keep
			// the window responsive between checks.
			Application.DoEvents();
		}

		void Search()
		{
			_abort = false;

			_go.Enabled = false;
			_edit.Enabled = false;

			// Clears the old results before the run; Edit stays disabled until
			// ProcessSearchResults finds at least one result.
			PLCommon.ClearGridNData( _itemView );

			_searchProgress.Maximum = NOTIFY_REPS;
			_searchProgress.Value = 0;
			_searchProgress.Refresh();
			_searchProgress.Show();

			SearchProcess search; 

			using ( SearchCriteria sc = ExportSearchCriteria( ) )
			{
				// Stored before running, so Find_Load can restore these criteria the next time the
				// screen opens.
				_plDelegates.SetSearchCriteria( sc );

				search = new SearchProcess( _pl, NOTIFY_REPS, Xm8State.Translator );

				search.WordCriteria = sc.WordC;
				search.SearchStringCriteria = sc.StringC;

				// An empty search string switches to SearchStringCriteria.MatchAll, whatever
				// any/all/phrase option is chosen.
				if ( sc.SearchString.Length == 0 )
					search.SearchStringCriteria = SearchStringCriteria.MatchAll;

				// Each AllowSearch flag copies the matching area flag from the criteria built from
				// the tree.
				search.StringsToSearch = sc.SearchStrings;
				search.AllowSearchPL = sc.PL;
				search.AllowSearchBurdenTax = sc.GlobalBurdens;
				search.AllowSearchLaborComponentBurdens = sc.TradeBurdens;
				search.AllowSearchSalesTax = sc.SalesTax;
				search.AllowSearchSalesTaxItemList = sc.SalesTaxItemList;
				search.AllowSearchJuris = sc.Juris;
				search.AllowSearchCategory = sc.Category;
				search.AllowSearchCmpMat = sc.CmpMat;
				search.AllowSearchCmpLab = sc.CmpLab;
				search.AllowSearchCmpEqu = sc.CmpEqu;
				search.AllowSearchSptMat = sc.SptMat;
				search.AllowSearchSptLab = sc.SptLab;
				search.AllowSearchSptEqu = sc.SptEqu;
				search.AllowSearchHeader = sc.Header;
				search.AllowSearchHeaderActivity = sc.HeaderActivity;
				search.AllowSearchItem = sc.Item;
				search.AllowSearchItemActivity = sc.ItemActivity;
			}
			// Runs synchronously, calling SearchProgress as it goes; the criteria object was
			// already disposed at the end of the using block, after its values were copied into
			// the search.
			_searchResults = search.Execute( _searchProg );

			_plDelegates.SetSearchResults( _searchResults );
			ProcessSearchResults();

			// Go is enabled again here; Edit is only enabled by ProcessSearchResults when there is
			// a result.
			_searchProgress.Hide();
			_go.Enabled = true;
		}

		void ProcessSearchResults()
		{
			// A null result or a count of zero leaves the grid as Search cleared it and Edit
			// disabled.
			if ( _searchResults != null )
			{
				int count = _searchResults.ResultsCount;

				if ( count > 0 )
				{
					for ( int i = 0; i < count; ++i )
						_resultsList.Add( new FoundRow( _searchResults[i] ) );

					// Rebinds, refreshes and relayouts so the grid shows the newly appended rows.
					_itemTable.DataSource = _resultsList;
					_itemTable.RefreshDataSource();
					_itemView.LayoutChanged();
					_edit.Enabled = true;
				}
			}
		}

		void _go_Click(object sender, EventArgs e)
		{
			using ( new Core.Sys.WaitIndicator( ) )
			{
				Search();
				// The results caption uses the text box as it stands when the search finishes.
				_itemTable.Text = RS.PL_CONTROLS_SEARCH_RESULTS_FOR_( _searchFor.Text );

			}
		}

		void _tree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if ( _updating )
				return;

			_updating = true;

			// Runs with the guard set, so the Checked changes CheckEm makes do not cascade again.
			CheckEm( e.Node );

			_updating = false;
		}

		/// <summary>
		/// Pushes the state down to all descendants, then fixes ancestors: unchecking Materials
		/// under Components unchecks Components and then the root; checking the last unchecked
		/// child of Components checks Components, and the root too if all its children are now
		/// checked.
		/// </summary>
		static void CheckEm( TreeNode node )
		{
			CheckDown( node );
			CheckUp( node );
		}

		static void CheckDown( TreeNode node )
		{
			// Recursive, so every descendant ends with the same state as this node.
			foreach ( TreeNode childNode in node.Nodes )
			{
				childNode.Checked = node.Checked;

				CheckDown( childNode );
			}
		}

		static void CheckUp( TreeNode node )
		{
			TreeNode parentNode = node.Parent;

			if ( parentNode != null )
			{
				// A parent is checked only when every sibling is checked, while an unchecked child
				// always unchecks its parent.
				if ( node.Checked )
				{
					bool checkParent = true;

					foreach ( TreeNode childNode in parentNode.Nodes )
					{
						if ( ! childNode.Checked )
						{
							checkParent = false;
							break;
						}
					}

					if ( checkParent )
						parentNode.Checked = true;
				}
				else
					parentNode.Checked = false;

				// Recurses up to the root, so each ancestor is re-evaluated after its child
				// changes.
				CheckUp( parentNode );
			}
		}
		void _itemView_MouseMove (object sender, MouseEventArgs e)
		{
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = _itemView.CalcHitInfo( new System.Drawing.Point(e.X, e.Y));

			// Shows the hovered cell's display text as the grid tooltip, except in the Type
			// column, and clears the tip elsewhere.
			if ( hi.InRowCell && hi.Column != _elmType )
			{
				string msg = _itemView.GetRowCellDisplayText( hi.RowHandle, hi.Column );

				// The tip is only reassigned when its text changes, not on every mouse move.
				if ( _toolTip.GetToolTip( _itemTable ) != msg )
					_toolTip.SetToolTip( _itemTable, msg );
			}
			else
			{
				if ( _toolTip.GetToolTip(_itemTable).Length > 0 )
					_toolTip.SetToolTip( _itemTable, string.Empty );
			}
		}

		TreeNode GetNode( PLInstanceType type )
		{
			// Pre-order search from the root that returns the first non-heading node tagged with
			// the type, or null once GetNextNode runs out of nodes.
			return GetNode( type, _tree.Nodes[0] );
		}

		TreeNode GetNode( PLInstanceType type, TreeNode node )
		{
			if ( node == null )
				return null;
			else
			{
				// Every node FillTree adds has a SearchType tag.
				SearchType search = (SearchType)node.Tag;

				// Heading nodes are skipped even when their type matches: for PLInstanceType.PL,
				// Components, Supplementary Events and Taxes are headings, so only Information is
				// returned.
				if ( (! search._heading) && (search._instanceType == type) )
					return node;
				else
					return GetNode( type, PLCommon.GetNextNode( node ) );
			}
		}

		void SetNodeCriteria( SearchCriteria sc )
		{
			// Checking the root fires AfterCheck, whose cascade checks every node below it.
			if ( sc.All )
			{
				_tree.Nodes[0].Checked = true;
				return;
			}

			TreeNode node = null;

			// Each assignment fires AfterCheck, so a parent becomes checked once all its children
			// are set; a type with no node is skipped.
			node = GetNode( PLInstanceType.PL );
			if ( node != null )
				node.Checked = sc.PL;

			node = GetNode( PLInstanceType.BurdenTax );
			if ( node != null )
				node.Checked = sc.GlobalBurdens;

			node = GetNode( PLInstanceType.LaborComponentBurdens );
			if ( node != null )
				node.Checked = sc.TradeBurdens;

			node =  GetNode( PLInstanceType.SalesTax );
			if ( node != null )
				node.Checked = sc.SalesTax;

			node =  GetNode( PLInstanceType.SalesTaxItemList );
			if ( node != null )
				node.Checked = sc.SalesTaxItemList;

			node = GetNode( PLInstanceType.Juris );
			if ( node != null )
				node.Checked = sc.Juris;

			node = GetNode( PLInstanceType.Category );
			if ( node != null )
				node.Checked = sc.Category;

			node = GetNode( PLInstanceType.CmpMat );
			if ( node != null )
				node.Checked = sc.CmpMat;

			node = GetNode( PLInstanceType.CmpLab );
			if ( node != null )
				node.Checked = sc.CmpLab;

			node = GetNode( PLInstanceType.CmpEqu );
			if ( node != null )
				node.Checked = sc.CmpEqu;

			node = GetNode( PLInstanceType.SptMat );
			if ( node != null )
				node.Checked = sc.SptMat;

			node = GetNode( PLInstanceType.SptLab );
			if ( node != null )
				node.Checked = sc.SptLab;

			node = GetNode( PLInstanceType.SptEqu );
			if ( node != null )
				node.Checked = sc.SptEqu;

			node =  GetNode( PLInstanceType.Header );
			if ( node != null )
				node.Checked = sc.Header;

			node =  GetNode( PLInstanceType.HeaderActivity );
			if ( node != null )
				node.Checked = sc.HeaderActivity;

			node =  GetNode( PLInstanceType.Item );
			if ( node != null )
				node.Checked = sc.Item;

			node =  GetNode( PLInstanceType.ItemActivity );
			if ( node != null )
				node.Checked = sc.ItemActivity;
		}

		void ImportSearchCriteria( SearchCriteria sc )
		{
			// With no stored criteria the designer defaults remain: "Any of the words" chosen and
			// the side panel hidden.
			if ( sc == null )
				return;

			_matchWholeWord.Checked = ( sc.WordC == WordCriteria.Whole );

			// Exact phrase wins over And/Or, since both Export and the search record it apart from
			// StringC.
			if ( sc.ExactPhrase )
				_phrase.Checked = true;
			else if ( sc.StringC == SearchStringCriteria.And )
				_and.Checked = true;
			else
				_or.Checked = true;

			_searchPnl.Visible = sc.Advanced;
			_advanced.Text = (sc.Advanced) ? SIMPLE : ADVANCED;

			_searchFor.Text = sc.SearchString;

			SetNodeCriteria( sc );
		}

		SearchCriteria ExportSearchCriteria( )
		{
			// Reads the controls into a new criteria object; the tree flags are only filled when
			// the root is unchecked.
			SearchCriteria sc = new SearchCriteria();

			sc.WordC = _matchWholeWord.Checked ? WordCriteria.Whole : WordCriteria.Partial;
			// StringC is And only when "All of the words" is chosen; exact phrase records Or
			// alongside ExactPhrase true.
			sc.StringC = _and.Checked ? SearchStringCriteria.And : SearchStringCriteria.Or;
			sc.ExactPhrase = _phrase.Checked;
			sc.SearchString = _searchFor.Text;
			sc.Advanced = _searchPnl.Visible;

			TreeNode node = _tree.Nodes[0];

			// When the root is checked, the per-area flags are not set here and keep whatever
			// SearchCriteria's constructor gives them.
			if ( ! node.Checked )
			{
				node = PLCommon.GetNextNode( node );

				while ( node != null )
				{
					// Heading nodes are skipped, so each area flag comes from its single
					// non-heading node.
					SearchType search = (SearchType) node.Tag;

					if ( ! search._heading )
					{
						switch ( search._instanceType )
						{
							case PLInstanceType.PL:									sc.PL					= node.Checked; break;
							case PLInstanceType.BurdenTax:						sc.GlobalBurdens		= node.Checked; break;
							case PLInstanceType.LaborComponentBurdens:						sc.TradeBurdens			= node.Checked; break;
							case PLInstanceType.SalesTax:							sc.SalesTax				= node.Checked; break;
							case PLInstanceType.SalesTaxItemList:					sc.SalesTaxItemList		= node.Checked; break;
							case PLInstanceType.Juris:						sc.Juris				= node.Checked; break;
							case PLInstanceType.Category:							sc.Category				= node.Checked; break;
							case PLInstanceType.CmpMat:								sc.CmpMat				= node.Checked; break;
							case PLInstanceType.CmpLab:								sc.CmpLab				= node.Checked; break;
							case PLInstanceType.CmpEqu:								sc.CmpEqu				= node.Checked; break;
							case PLInstanceType.SptMat:								sc.SptMat				= node.Checked; break;
							case PLInstanceType.SptLab:								sc.SptLab				= node.Checked; break;
							case PLInstanceType.SptEqu:								sc.SptEqu				= node.Checked; break;
							case PLInstanceType.Header:								sc.Header				= node.Checked; break;
							case PLInstanceType.HeaderActivity:						sc.HeaderActivity		= node.Checked; break;
							case PLInstanceType.Item:								sc.Item					= node.Checked; break;
							case PLInstanceType.ItemActivity:						sc.ItemActivity			= node.Checked; break;
						}
					}

					node = PLCommon.GetNextNode( node );
				}
			}

			return sc;
		}

		void ImportSearchResults( SearchResults sr )
		{
			// Used on load to show results that _plDelegates kept from an earlier search.
			_searchResults = sr;

			ProcessSearchResults();
		}

		void _advanced_Click(object sender, EventArgs e)
		{
			if ( _searchPnl.Visible )
			{
				_searchPnl.Hide();
				_advanced.Text = ADVANCED;
			}
			else
			{
				_searchPnl.Show();

				// Filling the panel, with the width reset inside a suspended layout, makes the
				// tree take its size from _treePnl when the panel opens.
				_treePnl.SuspendLayout();
				_tree.Dock = DockStyle.Fill;
				_tree.Width = 0;
				_treePnl.ResumeLayout();

				_advanced.Text = SIMPLE;
			}

			// Writes straight into the stored criteria, so the panel choice persists without
			// running a new search.
			_plDelegates.GetSearchCriteria().Advanced = _searchPnl.Visible;
		}

		void EditItem()
		{
			// An empty grid gives no row to open; otherwise the focused row is used.
			if ( _itemView.RowCount == 0 )
				return;

			// Get the FoundRow
			FoundRow row = (FoundRow)_itemView.GetRow( _itemView.FocusedRowHandle );

			// Build a special DataPath to locate the element
			using ( Ixrerio.Busi.PLData.PL_DataPath dataPath = new Ixrerio.Busi.PLData.PL_DataPath() )
			{
				string parentName;
				// Fills the data path from the found element's document and returns the name of
				// its parent, which GetScrState uses for sales taxes.
				dataPath.LoadFromDoc( row.Doc, _pl.PLDoc, out parentName );

				// Build a pl screen path from a flat list in data path
				PLPath plPath = new PLPath( _plDataMod, dataPath, PLCommon.GetScrTypeFromDP( dataPath, row.Doc ) );
				// May replace plPath, which is why it is passed by ref, and attaches the state
				// that focuses the found element.
				GetScrState( row, ref plPath, parentName );

				// Execute the navigate
				_plDelegates.Navigate( plPath );
			}
		}

		void _edit_Click(object sender, EventArgs e)
		{
			EditItem();
		}

		void GetScrState( FoundRow row, ref PLPath path, string parentName )
		{
			object screenState = null;

			// Most screen types get a state naming the row's code as both the focused item and the
			// only selected one: a BurdenTax row with code X gives FocusGlobal X and SelGlobals
			// {X}.
			switch ( path.ScrType )
			{
				case ScreenType.PLInfo:
					screenState = new PLScrState();
					break;
				case ScreenType.BTax:
					BurdenScrState burdenScrState = new BurdenScrState();

					if ( row.PLType == PLInstanceType.BurdenTax )
					{
						burdenScrState.FocusGlobal = row.Code;
						burdenScrState.SelGlobals = new string[] { row.Code };
					}
					else if ( row.PLType == PLInstanceType.LaborComponentBurdens )
					{
						burdenScrState.FocusTrade = row.Code;
						burdenScrState.SelTrades = new string[] { row.Code };
					}
					screenState = burdenScrState;
					break;
				case ScreenType.STax:
					SalesTaxScrState salesTaxScrState = new SalesTaxScrState();

					if ( row.PLType == PLInstanceType.SalesTax )
					{
						// A sales tax is selected under its jurisdiction, named by parentName from
						// the data path.
						salesTaxScrState.FocusJuris = parentName;
						salesTaxScrState.SelJuris = new string[] { parentName };

						salesTaxScrState.FocusTax = row.Code;
						salesTaxScrState.SelTaxes = new string[] { row.Code };
					}
					else if ( row.PLType == PLInstanceType.Juris )
					{
						salesTaxScrState.FocusJuris = row.Code;
						salesTaxScrState.SelJuris = new string[] { row.Code };
					}
					screenState = salesTaxScrState;
					break;
				case ScreenType.STaxList:
				{
					TaxListScrState scrState = new TaxListScrState();
	
					scrState.FocusList = row.Code;
					scrState.SelLists = new string[] { row.Code };

					screenState = scrState;
					break;
				}
				case ScreenType.SptMat:
				case ScreenType.SptEqu:
				{
	
					SptMatScrState scrState = new SptMatScrState();

					scrState.FocusSpt = row.Code;
					scrState.SelSpts = new string[] { row.Code };

					screenState = scrState;
					break;
				}
				case ScreenType.SptLab:
				{
					SptLabScrState scrState = new SptLabScrState();
	
					scrState.FocusSpt = row.Code;
					scrState.SelSpts = new string[] { row.Code };

					screenState = scrState;
					break;
				}
				case ScreenType.CmpMat:
				case ScreenType.CmpEqu:
				{
					CmpMatScrState scrState = new CmpMatScrState();
	
					scrState.FocusCmp = row.Code;
					scrState.SelCmps = new string[] { row.Code };

					screenState = scrState;
					break;
				}
				case ScreenType.CmpLab:
					// This one is a bit trickier because it could be a spec. burden.
					if ( row.PLType == PLInstanceType.LaborComponentBurdens )
					{
						// Spec. labor burden
						string navPath = PLPath.GetTreePath( _plDataMod, ScreenType.BTax );
						// A labor component burden opens the burden screen instead, so the path is
						// replaced and the trade is worked out from the row's code and its
						// component description.
						path = new PLPath( _plDataMod, navPath, ScreenType.BTax );

						string focusTrade = Ixrerio.Data.ProjPLShared.Burden.GetLaborType( row.Code, ((Ixrerio.Data.PLDoc.ComponentDoc)row.Doc).Desc );
						screenState = new BurdenScrState() { FocusTrade = focusTrade, SelTrades = new string[] { focusTrade } };
					}
					else
					{
						// Just the lab 
						CmpLabScrState scrState = new CmpLabScrState();
	
						scrState.FocusCmp = row.Code;
						scrState.SelCmps = new string[] { row.Code };

						screenState = scrState;
					}
					break;
				case ScreenType.Cat:
				{
					// Categories
					CatScrState scrState = new CatScrState();
	
					scrState.FocusCat = row.Code;
					scrState.SelCats = new string[] { row.Code };

					screenState = scrState;
					break;
				}
				// screens with no state
				case ScreenType.AllItems:
				case ScreenType.Find:
				case ScreenType.TopItem:
				case ScreenType.Header:
				case ScreenType.Item:
				case ScreenType.ItemActivity:
				case ScreenType.Rates:
				case ScreenType.HeaderActivity:
					// These screens and any type not listed leave the state null, and no focus
					// control is set.
					break;
			}

			// See if we can get a focus control for field instance
			if ( screenState != null )
			{
				// The cast requires each state object built above to be a PLScrState; the first
				// matched field names the control to focus.
				if ( row.FieldInstances.Count > 0 )
					((PLScrState) screenState).FocusCtl = PLCommon.GetCtlNameFromField( row.FieldInstances[0].Field );
			}

			path.ScreenState = screenState;
		}

		void _tree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// Cancels every collapse so the tree stays fully expanded.
			e.Cancel = true;
		}

		private void _itemView_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a double-click that lands inside a row opens the element.
			if ( e.Clicks > 1 )
			{
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = _itemView.CalcHitInfo( new System.Drawing.Point(e.X, e.Y));

				if ( hi.InRow )
					EditItem();
			}
		}

		private void _searchFor_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonClickEventArgs e)
		{
            if ( e.Button == 0 )
				_searchFor.Text = "";
		}

		void Find_Load(object sender, EventArgs e)
		{
			// The tree must exist before the criteria are restored, because SetNodeCriteria looks
			// up its nodes; results are restored last.
			FillTree();
			ImportSearchCriteria(_plDelegates.GetSearchCriteria() );
			ImportSearchResults(_plDelegates.GetSearchResults() );

			_tree.ShowRootLines = false;

			// Same fill-and-resize step as _advanced_Click, for a panel restored as visible.
			if ( _searchPnl.Visible )
			{
				_treePnl.SuspendLayout();
				_tree.Dock = DockStyle.Fill;
				_tree.Width = 0;
				_treePnl.ResumeLayout();
			}
		}

		private void _tree_MouseDown(object sender, MouseEventArgs e)
		{
			TreeNode node = _tree.GetNodeAt( e.X, e.Y );

			if ( node != null )
			{
				// Any click on a node toggles its check, not only on the box; setting it from code
				// fires AfterCheck, so the cascade still runs.
				node.Checked = ! node.Checked;
				_tree.SelectedNode = node;
			}
		}

		private void _tree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// Cancels the checkbox's own mouse toggle, which would otherwise undo the toggle
			// MouseDown just made; changes set from code pass, since their action is not ByMouse.
			if ( e.Action == TreeViewAction.ByMouse )
				e.Cancel = true;
		}
	}

}
