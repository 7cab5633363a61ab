/*
 * Shows the project's tax item lists in a grid bound to _taxListsList, where each row holds a list
 * name and its item text. Initialize must run after construction: it creates the bound list and
 * then loads it through GetFreshData, which calls BuildList to walk a primary-context cursor over
 * every tax item list in _plDataMod. Focusing a row opens that list in _ctxt._primary, and the
 * name and memo editors write their changes through that context. Add, delete, duplicate and cut
 * change records in _plDataMod and then update the bound list or rebuild it, inside undo groups
 * where several records change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.MP.PL;

namespace Ixrerio.UI.PLControls
{
	public class TaxLists : PLScreen
	{
		#region Constructors, Destructor, Initializer
		public TaxLists()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            LanguageReplacer.Replace(this);
		}

		// This is a global flag that the 1st time a TaxLists is created, we should
		// focus on it. Admittedly cryptic and dirty.
		internal static bool _focus = false;

		/// <summary>
		/// Sends the grid's sort, key and mouse events to the handlers that PLScreen provides, so
		/// the shared grid behaviour also works on this screen's grid.
		/// </summary>
		protected override void SetInheritedEvents()
		{
			_taxListView.EndSorting += new EventHandler(GridView_EndSorting);
			_taxListView.BeforeSort += new EventHandler(GridView_BeforeSort);
			_taxListView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
			_taxListTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
			
			_taxListTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
			_taxListTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
			_taxListTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
		}

		/// <summary>
		/// The base call comes first so that _plDataMod, _plPath and _plDelegates are set before
		/// anything uses them. The list must exist before GetFreshData, because BuildList appends
		/// rows to it. SetReadOnly runs before loading, so BuildList can then turn the Delete
		/// button off again when there are no rows.
		/// </summary>
		public void Initialize(Busi.PLData.PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			SetColumnHeadings();

			// The handler removes itself on its first call, so this hook lasts for one idle pass
			// only.
			Application.Idle += new System.EventHandler(Application_Idle);

			_taxListsList = new List<TaxList>();

			// Limits tax list names typed into the grid's name editor to 40 characters.
			_textEdit.Properties.MaxLength = 40;
			_lastTax = "";

			SetReadOnly();

			GetFreshData();
		}

		private void SetColumnHeadings()
		{
			_taxListName.Caption = RS.PLC_CH_TAX_LIST_NAME;
			_taxListItems.Caption = RS.PLC_CH_ITEMS;
		}
		#endregion

		#region Screen properties and methods
		/// <summary>
		/// In read-only mode Add and Delete are disabled and the drag-and-drop flag is removed from
		/// the view; otherwise both are turned back on.
		/// </summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();
			_addTaxList.Enabled = !_readOnly;
			_delTaxList.Enabled = !_readOnly;
			if (_readOnly)
				_taxListView.BehaviorOptions &= ~DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.CanUseDragAndDrop;
			else
				_taxListView.BehaviorOptions |= DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.CanUseDragAndDrop;
		}

		#region Cut/Copy/Delete/Paste/Duplicate (for now only in XXXX_Items screens)
		/// <summary>
		/// The tax list view accepts copy, cut, delete, paste and duplicate whatever its selection
		/// is; any other view is handed to the base class.
		/// </summary>
		protected override bool GridCanCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
				return true;
			else
				return base.GridCanCopy(view);
		}

		protected override bool GridCanCut(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
				return true;
			else
				return base.GridCanCut(view);
		}

		protected override bool GridCanDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
				return true;
			else
				return base.GridCanDelete(view);
		}

		protected override bool GridCanPaste(DevExpress.XtraGrid.Views.Grid.GridView view, XactDoc pasteDoc)
		{
			if (view == _taxListView)
				return true;
			else
				return base.GridCanPaste(view, pasteDoc);
		}

		protected override bool GridCanDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
				return true;
			else
				return base.GridCanDuplicate(view);
		}

		/// <summary>
		/// Returns the transfer document that CopyTaxLists fills; GridCut below takes the same path
		/// but passes true.
		/// </summary>
		protected override TransferContainerDoc GridCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_TAX_LISTS);

				return CopyTaxLists(false);
			}
			else
				return base.GridCopy(view);
		}

		protected override TransferContainerDoc GridCut(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_TAX_LISTS);

				return CopyTaxLists(true);
			}
			else
				return base.GridCut(view);
		}

		protected override bool GridDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_TAX_LISTS);

				DelTaxList();

				return true;
			}
			return base.GridDelete(view);
		}

		protected override bool GridDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _taxListView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_TAX_LISTS);

				return DuplicateTaxLists();
			}
			else
				return base.GridDuplicate(view);
		}

		/// <summary>
		/// A paste can add records in _plDataMod, so the whole list is rebuilt from the data
		/// module.
		/// </summary>
		protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
		{
			BuildList();
		}
		#endregion
		#endregion

		#region Code Added by DynaForm Designer: Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Empties and releases the bound list after the designer components are disposed.
				if (_taxListsList != null)
				{
					_taxListsList.Clear();
					_taxListsList = null;
				}
			}

			base.Dispose(disposing);	
		}
		#endregion
		#region Code Added by DynaForm Designer: Initialize Component 199-04-30 09:23:03
		void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaxLists));

			// Note: the Form Designer may need to override this method. It may not be possible to modify
			// this method's contents using the code editor.
			this._taxListTable = new DevExpress.XtraGrid.GridControl();
			this._taxListView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._taxListName = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxListItems = new DevExpress.XtraGrid.Columns.GridColumn();
			this._memoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this._memoExEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this._delTaxList = new System.Windows.Forms.Button();
			this._addTaxList = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._memoEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._memoExEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// _plRepository
			// 
			this._plRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																										 this._memoExEdit,
																										 this._memoEdit});
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.AutoHeight = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textEdit.Properties.HideSelection = false;
			this._textEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			this._textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textEdit_KeyDown);
			this._textEdit.ValueChanged += new System.EventHandler(this._textEdit_ValueChanged);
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
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.LeftCenter;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(584, 416);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _taxListTable
			// 
			this._taxListTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._taxListTable.ContextMenuStrip = this._gridMenu;
			this._taxListTable.EditorsRepository = this._plRepository;
			this._taxListTable.Location = new System.Drawing.Point(5, 5);
			this._taxListTable.MainView = this._taxListView;
			this._taxListTable.Name = "_taxListTable";
			this._taxListTable.Size = new System.Drawing.Size(500, 429);
			this._taxListTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._taxListTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._taxListTable.TabIndex = 1;
			this._taxListTable.Text = "Tax Item Lists";
			// 
			// _taxListView
			// 
			this._taxListView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(6434064));
			this._taxListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																								this._taxListName,
																								this._taxListItems});
			this._taxListView.DefaultEdit = this._textEdit;
			this._taxListView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._taxListView.DoubleClickEdit = true;
			this._taxListView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			this._taxListView.GroupPanelText = "";
			this._taxListView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._taxListView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
			this._taxListView.Name = "_taxListView";
			this._taxListView.RowHeight = 64;
			this._taxListView.SelectionAnchorRowHandle = -999999;
			this._taxListView.UseDisabledBackColor = true;
			this._taxListView.VertScrollTipFieldName = null;
			this._taxListView.ViewOptions = (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableAlphaCycling | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowColumns);
			this._taxListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._taxListView_FocusedRowChanged);
			this._taxListView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._taxListView_CellValueChanged);
			// 
			// _taxListName
			// 
			this._taxListName.BorderStyle = new DevExpress.Utils.ViewStyle("Style615", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxListName.Caption = "Tax List Name";
			this._taxListName.ColumnEdit = this._textEdit;
			this._taxListName.FieldName = "Name";
			this._taxListName.Name = "_taxListName";
			this._taxListName.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(216));
			this._taxListName.VisibleIndex = 0;
			this._taxListName.Width = 150;
			// 
			// _taxListItems
			// 
			this._taxListItems.BorderStyle = new DevExpress.Utils.ViewStyle("Style616", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxListItems.Caption = "Items";
			this._taxListItems.ColumnEdit = this._memoEdit;
			this._taxListItems.FieldName = "Items";
			this._taxListItems.Name = "_taxListItems";
			this._taxListItems.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._taxListItems.VisibleIndex = 1;
			this._taxListItems.Width = 443;
			// 
			// _memoEdit
			// 
			this._memoEdit.Name = "_memoEdit";
			this._memoEdit.Properties.AcceptsReturn = false;
			this._memoEdit.Properties.AllowFocused = false;
			this._memoEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._memoEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._memoEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._memoEdit.Properties.HideSelection = false;
			this._memoEdit.Properties.MaxLength = 10000;
			this._memoEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			this._memoEdit.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._memoEdit_ValueChanging);
			// 
			// _memoExEdit
			// 
			this._memoExEdit.Name = "_memoExEdit";
			this._memoExEdit.Properties.AcceptsReturn = false;
			this._memoExEdit.Properties.AcceptsTabs = false;
			this._memoExEdit.Properties.AllowFocused = false;
			this._memoExEdit.Properties.AutoHeight = false;
			this._memoExEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._memoExEdit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton());
			this._memoExEdit.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this._memoExEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._memoExEdit.Properties.CloseUpKey = System.Windows.Forms.Keys.Return;
			this._memoExEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._memoExEdit.Properties.ShowIcon = false;
			// 
			// _delTaxList
			// 
			this._delTaxList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._delTaxList.ContextMenu = this._emptyMenu;
			this._delTaxList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._delTaxList.Location = new System.Drawing.Point(515, 59);
			this._delTaxList.Name = "_delTaxList";
			this._delTaxList.TabIndex = 3;
			this._delTaxList.Text = "Delete";
			this._delTaxList.Click += new System.EventHandler(this._delTaxList_Click);
			// 
			// _addTaxList
			// 
			this._addTaxList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addTaxList.ContextMenu = this._emptyMenu;
			this._addTaxList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addTaxList.Location = new System.Drawing.Point(515, 30);
			this._addTaxList.Name = "_addTaxList";
			this._addTaxList.TabIndex = 2;
			this._addTaxList.Text = "Add...";
			this._addTaxList.Click += new System.EventHandler(this._addTaxList_Click);
			// 
			// TaxLists
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.ContextMenu = this._emptyMenu;
			this.Controls.Add(this._delTaxList);
			this.Controls.Add(this._addTaxList);
			this.Controls.Add(this._taxListTable);
			this.DockPadding.All = 5;
			this.Name = "TaxLists";
			this.Controls.SetChildIndex(this._taxListTable, 0);
			this.Controls.SetChildIndex(this._addTaxList, 0);
			this.Controls.SetChildIndex(this._delTaxList, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._memoEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._memoExEdit)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region WinForm Controls
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl _taxListTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _taxListView;
		private System.Windows.Forms.Button _addTaxList;
		private System.Windows.Forms.Button _delTaxList;
		private DevExpress.XtraGrid.Columns.GridColumn _taxListName;
		private DevExpress.XtraGrid.Columns.GridColumn _taxListItems;
		#endregion

		#region Data Member Declarations
		/// <summary>
		/// Rows bound to the grid: filled by BuildList, and extended by AddTaxList and
		/// DuplicateTaxLists.
		/// </summary>
		private List<TaxList> _taxListsList;
		/// <summary>
		/// Name last accepted for the focused row; used to restore a cleared name cell and to
		/// detect duplicate-name echoes while typing.
		/// </summary>
		private string _lastTax;
		private Keys _lastKey;
		/// <summary>
		/// Count of trailing characters added by an alternative name, removed again when Backspace
		/// meets a duplicate.
		/// </summary>
		private int _lastSelLength;
		/// <summary>
		/// Set while _textEdit_ValueChanged updates the row itself, so the editor events this
		/// causes are ignored.
		/// </summary>
		private bool _updateName;
		#endregion
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit _memoExEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit _memoEdit;

		/// <summary>
		/// Row handles are sorted in descending order before the names are read, so names are
		/// gathered from the bottom up; selected rows {2, 0, 5} become {5, 2, 0}. On a cut the grid
		/// is rebuilt from the data module so that it shows what CopyTaxList changed.
		/// </summary>
		private TransferContainerDoc CopyTaxLists(bool cut)
		{
			int[] selRows = _taxListView.GetSelectedRows();
			Array.Sort(selRows);
			Array.Reverse(selRows);

			int selCount = selRows.Length;
			string[] selLists = new string[selCount];
			for (int i = 0; i < selCount; i++)
			{
				TaxList tax = (TaxList)_taxListView.GetRow(selRows[i]);
				selLists[i] = tax.Name;
			}

			TransferContainerDoc doc;
			_plDataMod.CopyTaxList(selLists, out doc, cut);

			if (cut)
				BuildList();

			return doc;
		}

		/// <summary>
		/// Duplicates each selected list through _plDataMod and returns true when at least one copy
		/// was made. A failure shows a warning for that list and the loop carries on with the next
		/// one.
		/// </summary>
		private bool DuplicateTaxLists()
		{
			bool save = false;

			// Create a new Tax List's name.
			string newListName = "";

			// Process all rows selected.
			int[] selectedRows = _taxListView.GetSelectedRows();
			// Row handles are read before the selection is cleared below, so they still point at
			// the rows to copy.
			int selCount = selectedRows.Length;

			// Keep track of the created rows if any.
			List<string> selectedLists = new List<string>();

			// The undo group wraps every copy so they undo together; its argument is true once 20
			// or more rows are selected.
			PrepareUndo();

			// We can take a while, indicate so if it is the case.
			_plDataMod.UndoGroupBegin(selCount >= 20);
			// Must clear selection to avoid problems on cell editing
			_taxListView.ClearSelection();
			// Close previous if any.
			_ctxt.ClosePrimary();
			for (int i = 0; i < selCount; i++)
			{
				// Retrieve the item to duplicate.
				TaxList item = _taxListView.GetRow(selectedRows[i]) as TaxList;

				// A null result means success, and newListName then holds the name the data module
				// chose for the copy.
				_lastRes = _plDataMod.DuplicateSTaxItemList(item.Name, out newListName);
				if (_lastRes == null)					// OK.
				{
					selectedLists.Add(newListName);

					// The copy goes to the end of the bound list, not to its sorted position.
					_taxListsList.Add(new TaxList(newListName, item.Items));

					save = true;
				}
				else
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_TAX_LIST(item.Name));
				}
			}
			_plDataMod.UndoGroupEnd();

			// Display (refresh) and select.
			if (save == true)
			{
				// Done fetching rows, fill the list.
				_taxListTable.RefreshDataSource();
				_taxListView.LayoutChanged();

				// Selects every new copy and focuses the one created last.
				PLCommon.SetSelNFocus(_taxListView, _taxListName.FieldName, selectedLists.ToArray(), newListName);
			}
			return save;
		}

		/// <summary>
		/// Closing the editor first ends any cell edit in progress before the screen changes.
		/// </summary>
		public override void SwitchScreen(PLPath plPath)
		{
			_taxListView.CloseEditor();

			base.SwitchScreen(plPath);
		}

		public override void GetFreshData()
		{
			// Build the list with all found Taxes.
			BuildList();

			// See if we should try to restore the state.
			CheckRestoreScreenState();
		}

		/// <summary>
		/// Walks the data module's cursor over all tax item lists and adds one row per record. The
		/// grid is bound only when rows exist, and Delete stays disabled when the list is empty.
		/// </summary>
		private void BuildList()
		{
			using (new WaitIndicator())
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_TAX_LIST);
				PLCommon.ClearGridNData(_taxListView);

				// Close previous if any.
				_ctxt.ClosePrimary();
				// Null filters open the cursor on every tax item list; PrimCtxt then decides
				// whether the loop still has a current record.
				_lastRes = _plDataMod.OpenSTaxItemList(out _ctxt._primary, null, null);
				while (PrimCtxt())
				{
					_taxListsList.Add(new TaxList(_plDataMod.GetSTaxItemList(_ctxt._primary).Name, _plDataMod.GetSTaxItemList(_ctxt._primary).Contents));

					// Moves the same primary context to the next record, so after the loop no row
					// is left open in _ctxt._primary.
					_lastRes = _plDataMod.OpenNext(ref _ctxt._primary, null);
				}
				// Done fetching rows, fill the list.
				if (_taxListsList.Count > 0)
				{
					_taxListTable.DataSource = _taxListsList;
					_taxListTable.RefreshDataSource();
					_taxListView.LayoutChanged();

					_delTaxList.Enabled = !_readOnly;
				}
				else
				{
					_delTaxList.Enabled = false;
				}
				_plDelegates.StatusMsg("");
			}
		}

		/// <summary>
		/// Creates a record named NEW_TAX_LIST_STR. If that name is taken, it retries with the
		/// alternative that the DuplicateException suggests.
		/// </summary>
		private void AddTaxList()
		{
			PrepareUndo();

			string newListName = PLCommon.NEW_TAX_LIST_STR;

			// Must clear selection to avoid problems
			_taxListView.ClearSelection();

			// Close previous if any.
			_ctxt.ClosePrimary();

			_lastRes = _plDataMod.AddSTaxItemList(out _ctxt._primary, newListName);
			// Only Duplicate errors lead to another AddSTaxItemList call, and the loop runs at
			// most 10 times, so a name that keeps clashing ends as a failure with a warning.
			for (int i = 0; _lastRes != null && i < 10; i++)
			{
				switch (_lastRes._errorNumber)
				{
					case ContextResult.ErrorNumber.Duplicate/*NOT_UNIQUE_RC*/:
						newListName = ((DuplicateException)_lastRes._exception).AlternativeCode;
						_lastRes = _plDataMod.AddSTaxItemList(out _ctxt._primary, newListName);
						break;
				}
			}
			// Fetch the newly created tax row to see if it is added in AlphaOrder in the
			// resultset directly. Would be error-prone to do it ourselves.
			if (_lastRes == null && PrimCtxt())
			{
				STaxItemList_Context tax = _plDataMod.GetSTaxItemList(_ctxt._primary);
				_taxListsList.Add(new TaxList(tax.Name, tax.Contents));
			}
			else
			{
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_TAX_LIST);
			}

			// Done adding rows, fill the list.
			if (_taxListsList.Count > 0)
			{
				_taxListTable.DataSource = _taxListsList;
				_taxListTable.RefreshDataSource();

				PLCommon.SetSelNFocus(_taxListView, _taxListName.FieldName, new string[] {newListName}, newListName);
				// Force the editorName - somehow it doesn't want to follow SetSelNFocus despite
				// ShowEditorName and everything...
				_taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(_taxListName.Name);

				// Set focus and editable on that row.
				_taxListTable.Focus();
				_taxListView.ShowEditor();

				// Select all the lastTax so it can be edited without losing space/capital letters.
				_taxListView.ActiveEditor.SelectAll();

				_lastTax = newListName;
				// Length of the suffix that alternative naming added: if the constant has 8
				// characters and the accepted name has 10, this is 2.
				_lastSelLength = newListName.Length - PLCommon.NEW_TAX_LIST_STR.Length;

				_delTaxList.Enabled = !_readOnly;
			}
		}

		/// <summary>
		/// Deletes the selected lists that are not in use and names the skipped ones in one
		/// warning. Both contexts are closed first, because each row is opened in _ctxt._temp and
		/// deleting could clash with an open primary context.
		/// </summary>
		private void DelTaxList()
		{
			_ctxt.ClosePrimary();
			_ctxt.CloseTemp();

			int[] selRows;
			int selCount;
			int firstSelRow;
			// Returns early when the grid has no selection to delete.
			if (!PLCommon.GetGridSel(_taxListView, out selRows, out selCount, out firstSelRow))
				return;

			List<int> deletedRow = new List<int>();
			PrepareUndo();
			_taxListView.ClearSelection();
			_taxListView.FocusedRowHandle = 0;
			_plDataMod.UndoGroupBegin(false);
			List<string> nameList = new List<string>();
			for (int i = 0; i < selCount; i++)
			{
				// Only delete TaxItemLists not already in use.
				TaxList item = (TaxList)_taxListView.GetRow(selRows[i]);
				_lastRes = _plDataMod.OpenSTaxItemList(out _ctxt._temp, null, item.Name);
				if (_plDataMod.GetSTaxItemList(_ctxt._temp).IsInUse)
					nameList.Add(item.Name);
				else
				{
					_plDataMod.DeleteCurrent(ref _ctxt._temp);
					// Only handles of rows actually deleted are passed to PostDelSel, so it can
					// choose the next row to select.
					deletedRow.Add(selRows[i]);
				}
				_ctxt.CloseTemp();
			}
			_plDataMod.UndoGroupEnd();

			// Deleting done, re-select gracefully.
			PLCommon.PostDelSel(_taxListView, firstSelRow, deletedRow);
			if (_taxListView.RowCount == 0)
				_delTaxList.Enabled = false;

			if (nameList.Count > 0)
			{
				string names = string.Join("\n", nameList.ToArray());
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CUR_IN_USE(names));
			}
			// If we don't have a primary after refresh, balloon focus gets lost so it
			// doesn't end up on the grid. Only issue is with abort (though even there
			// only with F9's - I suppose some focus callback clobbers us). This is a tad
			// hackish, but hey.
			if (!PrimCtxt() && _taxListView.RowCount > 0)
				_taxListView.ResetFocusedRow();
		}

		private void _addTaxList_Click(object sender, System.EventArgs e)
		{
			AddTaxList();
		}

		private void _delTaxList_Click(object sender, System.EventArgs e)
		{
			DelTaxList();
		}

		/// <summary>
		/// Opens the newly focused list in the primary context, which the memo and name editors
		/// then write through. It also stores the list's name so that a cleared name can be put
		/// back.
		/// </summary>
		private void _taxListView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Close the context for the previously selected row.
			_ctxt.ClosePrimary();

			// Make sure rows exist.
			if (_taxListView.RowCount > 0)
			{
				TaxList item = (TaxList)_taxListView.GetRow(e.FocusedRowHandle);
				if (item != null)
				{
					// Open up context for the new entry.
					_lastTax = item.Name;
					_lastRes = _plDataMod.OpenSTaxItemList(out _ctxt._primary, null, item.Name);
				}
			}
		}
		
		/// <summary>
		/// Writes the item text into the open record on every edit, before the grid cell itself is
		/// updated.
		/// </summary>
		private void _memoEdit_ValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// Avoid processing if there is no context... or no data.
			if (!PrimCtxt() || e.NewValue == null)
				return;

			_plDataMod.GetSTaxItemList(_ctxt._primary).SetContents(e.NewValue.ToString());
		}

		/// <summary>
		/// Remembers the key so that a name change can tell when it came from Backspace.
		/// </summary>
		private void _textEdit_KeyDown(object sender, KeyEventArgs e)
		{
			_lastKey = e.KeyCode;
		}

		/// <summary>
		/// Renames the focused list as each character is typed. When SetName reports a duplicate,
		/// the data module's alternative name is used instead, Backspace is handled when the clash
		/// involves the previous name, and the part that differs is left selected.
		/// </summary>
		private void _textEdit_ValueChanged(object sender, EventArgs e)
		{
			if (_updateName || !PrimCtxt())
				return;

			TaxList tax = (TaxList)_taxListView.GetRow(_taxListView.FocusedRowHandle);
			DevExpress.XtraEditors.TextEdit taxName = (DevExpress.XtraEditors.TextEdit)sender;

			// An empty name is not sent to the data module; _taxListView_CellValueChanged puts the
			// previous name back.
			if (tax == null || taxName == null || taxName.Text.Length == 0)
				return;

			string taxN = taxName.Text;

			PrepareUndo();
			_lastRes = _plDataMod.GetSTaxItemList(_ctxt._primary).SetName(taxN);

			// On a name change directly in the textbox (not the grid) it is possible that it
			// will not be accepted - duplicate names are typical
			if (_lastRes != null)
			{
				switch (_lastRes._errorNumber)
				{
					case ContextResult.ErrorNumber.Duplicate/*NOT_UNIQUE_RC*/:
						string altTaxN = ((DuplicateException)_lastRes._exception).AlternativeCode;
						string oldTaxN = ((DuplicateException)_lastRes._exception).OldCode;

						taxN = altTaxN;
						// When the clash involves the previous name and Backspace was pressed,
						// characters are cut from the end of the alternative: with a length of 7
						// and _lastSelLength 1, Remove(5, 2) drops the last two characters.
						if (altTaxN == _lastTax || oldTaxN == _lastTax)
						{
							// Zap any deleted characters if needed.
							if (_lastKey == System.Windows.Forms.Keys.Back)
								taxN = taxN.Remove(taxN.Length - (_lastSelLength + 1), (_lastSelLength + 1));
						}

						// We stored an alternative, it can theoretically itself not be valid on
						// a subsequent SetName() (if it happens to be in use, say).
						if (taxN.Length > 0)
						{
							// If the shortened name also clashes, its own alternative is tried
							// once, with no further retry.
							_lastRes = _plDataMod.GetSTaxItemList(_ctxt._primary).SetName(taxN);
							if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate /*NOT_UNIQUE_RC*/)
							{
								taxN = ((DuplicateException)_lastRes._exception).AlternativeCode;

								_lastRes = _plDataMod.GetSTaxItemList(_ctxt._primary).SetName(taxN);
							}
						}
						else
						{
							_lastRes = _plDataMod.GetSTaxItemList(_ctxt._primary).SetName(altTaxN);
						}

						// Find cursorPos within the text.
						int j;
						// j becomes the length of the prefix shared by the typed text and the
						// accepted name; typed "TAX" against "TAX1" gives j = 3, so only "1" is
						// selected.
						for (j = 0; j < taxN.Length; j++)
						{
							if (j >= taxName.Text.Length || taxName.Text[j] != taxN[j])
								break;
						}

						// We get recursive/out of sync changes from this (direct SetName() calls work
						// fine, since the update lock is in the editor for this) so we lockout
						// ourselves during SetFocusedRowCellValue to get past it.
						_updateName = true;
						tax.Name = taxN;
						_taxListView.LayoutChanged();
						_taxListView.ShowEditor();
						taxName.SelectionStart = j;
						taxName.SelectionLength = taxN.Length - j;
						_updateName = false;
						break;
					default:
						break;
				}
			}

			// Stored so the next keystroke can compare against the name and selection as they are
			// now.
			_lastTax = taxN;
			_lastSelLength = taxName.SelectionLength;
		}

		/// <summary>
		/// Saves the focused control, the selected and focused list names, and the focused column,
		/// which defaults to the name column, into the path's screen state.
		/// </summary>
		public override void GetScreenState()
		{
			TaxListScrState scrState = new TaxListScrState();

			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			PLCommon.GetSelNFocus(_taxListView, _taxListName.FieldName, out scrState.SelLists, out scrState.FocusList);
			scrState.ListCol = _taxListView.FocusedColumn != null ? _taxListView.FocusedColumn.Name : _taxListName.Name;
			_plPath.ScreenState = scrState;
		}

		/// <summary>
		/// Restores the state saved by GetScreenState, and falls back to the base class when the
		/// stored state belongs to another screen.
		/// </summary>
		public override void SetScreenState()
		{
			var scr = _plPath.ScreenState as TaxListScrState;
			if (scr == null)
			{
				base.SetScreenState();
				return;
			}

			string focus = scr.FocusList;
			string[] sels = scr.SelLists;
			// A RedoKey replaces the focused name in the selection and becomes the new focus:
			// selection {"A", "B"} with focus "B" and RedoKey "C" becomes {"A", "C"} with focus
			// "C". The key is then cleared so it is applied only once.
			if (scr.RedoKey != null)
			{
				int count = sels.Length;
				for (int i = 0; i < count; i++)
				{
					if (sels[i] == focus)
						sels[i] = scr.RedoKey;
				}
				focus = scr.RedoKey;
				scr.RedoKey = null;
			}

			PLCommon.SetSelNFocus(_taxListView, _taxListName.FieldName, sels, focus);

			if (scr.ListCol != null)
				_taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(scr.ListCol);

			SetFocusControl(scr.FocusCtl);
		}

		/// <summary>
		/// A name cell that was left empty gets back the name stored in _lastTax.
		/// </summary>
		private void _taxListView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// handle clearing name in Edit cell and losing focus
			if (e.Column == _taxListName)
			{
				TaxList item = (TaxList)_taxListView.GetRow(e.RowHandle);
				if (item.Name.Length == 0)
				{
					item.Name = _lastTax;
					_taxListView.LayoutChanged();
				}
			}
		}

		/// <summary>
		/// Removes itself before checking _disposing, so a disposed screen does not keep the idle
		/// hook.
		/// </summary>
		private void Application_Idle(object sender, System.EventArgs e)
		{
			Application.Idle -= new System.EventHandler(this.Application_Idle); 

			if (_disposing)
				return;

			// _focus is static and shared by every instance; it is cleared after use, so only one
			// screen runs this block.
			if (_focus)
			{
				this.ActiveControl = _taxListTable;
				_taxListView.FocusedColumn = _taxListName;
				// Opens the name editor and selects all of its text, so typing replaces the whole
				// name.
				_taxListView.ShowEditor();
				var edit = _taxListView.ActiveEditor as DevExpress.XtraEditors.TextEdit;
				if (edit != null)
				{
					edit.Focus();
					edit.SelectAll();
				}
				_taxListTable.Focus();

				_focus = false;
			}
		}
	}
}
