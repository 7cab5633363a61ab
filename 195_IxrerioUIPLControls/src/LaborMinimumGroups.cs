/*
 * Edits the labor minimum groups of a price list. An upper grid lists the groups. An edit pad
 * changes the focused group's category, selector, amount, description, O&P, tax and phase. A lower
 * grid lists the items tied to that group. Click, key and focus handlers enqueue a command and set
 * _allStop, and the idle handler later runs the oldest queued command. Focusing a group opens the
 * primary data context that every pad handler writes through, and focusing an item opens the
 * secondary context used to navigate to it. Codes are shown in display form and translated to
 * internal form for each data call.
 */
namespace Ixrerio.UI.PLControls
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Core.Data;
	using static Core.Data.CalculatorData;
	using Core.Interface.ITables;
	using Core.Sys;
	using Core.UI;
	using Core.UI.Extended;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using Res = Ixrerio.Data.Res.RS;

	/// <summary>
	/// Relies on members of PLScreen such as _ctxt, _plDataMod, _allStop, _timer and _readOnly.
	/// </summary>
	public class LaborMinimumGroups : PLScreen
	{
		private Button _addLbr;
		private System.Windows.Forms.Label _amntLbl;
		private EditorButton _catEditBtn;
		private System.Windows.Forms.Label _catLbl;
		private Button _deleteLbr;
		private System.Windows.Forms.Label _descLbl;
		private Button _editItem;
		private System.Windows.Forms.Label _itemLbl;
		private System.Windows.Forms.Label _phaseLbl;
		private System.Windows.Forms.Label _selLbl;
		private LookUpColumnInfo _catEditLkUp1;
		private LookUpColumnInfo _catEditLkUp2;
		private CalcBox _amntEdit;
		private System.Windows.Forms.ComboBox _phase;
		private GridColumn _itemCode;
		private GridColumn _itemDesc;
		private GridColumn _itemPrice;
		private GridColumn _itemUnit;
		private GridColumn _lbrAmount;
		private GridColumn _lbrCode;
		private GridColumn _lbrDesc;
		private GridControl _itemTable;
		private GridControl _lbrTable;
		private GridSearchField _itemGSearch;
		private GridSearchField _lbrGSearch;
		private GridView _itemView;
		private GridView _lbrView;
		private LookUpEdit _catEdit;
		private NoFlickerGroupBox _opGrp;
		private NoFlickerGroupBox _taxGrp;
		private RadioButton _opNon;
		private RadioButton _opUse;
		private RadioButton _taxExempt;
		private RadioButton _taxTaxable;
		private TextBox _descEdit;
		private TextBox _selEdit;
		/// <summary>
		/// Edit-pad control that last handed a navigation key to the group grid; ResetFocus only
		/// clears it.
		/// </summary>
		private Control _focus;
		/// <summary>
		/// Amount given to each new group and the starting value of _lastAmount; the amount handler
		/// rejects any value not above zero.
		/// </summary>
		private const double MIN_AMOUNT = 0.01;
		/// <summary>
		/// Whether the edit pad is enabled, so SetEdits calls EnableEdits only when the state has
		/// to change.
		/// </summary>
		private bool _editsEnabled;
		/// <summary>
		/// True until the first full refresh moves focus to the group search field, so later
		/// refreshes leave focus where it is.
		/// </summary>
		private bool _focusSearch;
		/// <summary>
		/// Set around code that writes to edit-pad controls so their change handlers return without
		/// writing to the data module; each setter resets it right after.
		/// </summary>
		private bool _updateEdit;
		/// <summary>
		/// Last accepted amount, restored when the user enters zero or less.
		/// </summary>
		private double _lastAmount;
		/// <summary>
		/// Selection length in the selector box after the last accepted change; the backspace
		/// branch of the selector handler trims this many characters plus one.
		/// </summary>
		private int _lastSelSelLength;
		/// <summary>
		/// Rows per page of the group grid, recomputed on resize and passed with navigation keys so
		/// page keys move by this many rows.
		/// </summary>
		private int _lbrPageRows;
		/// <summary>
		/// Last key pressed in the selector box, kept because TextChanged does not report which key
		/// caused it.
		/// </summary>
		private Keys _lastSelKey;
		/// <summary>
		/// Grid row of the focused group; the description, O&amp;P and tax handlers update it in
		/// place so the grid shows edits without a reload.
		/// </summary>
		private Data.ProjPLShared.LabMin _lbrRow;
		/// <summary>
		/// List bound to the group grid, added to by BuildLbrMinList, AddLbr and DuplicateLabMins.
		/// </summary>
		private List<Data.ProjPLShared.LabMin> _lbrList;
		/// <summary>
		/// List bound to the item grid, filled by FillItemTable and emptied by ClearFields.
		/// </summary>
		private List<Data.ProjPLShared.LabMinItem> _itemList;
		/// <summary>
		/// Category rows bound to the category drop-down, in the order the data module returns
		/// them.
		/// </summary>
		private readonly List<Data.ProjPLShared.SmCat> _dsCats = new List<Data.ProjPLShared.SmCat>();
		/// <summary>
		/// The same categories keyed by internal code, used by GetCat for description lookups and
		/// as its fallback; values hold display forms.
		/// </summary>
		private readonly SysSortedList<string, Data.ProjPLShared.SmCat> _cats = new SysSortedList<string, Data.ProjPLShared.SmCat>();
		/// <summary>
		/// Pending QCmds values; DoCmds runs only the oldest and discards the rest.
		/// </summary>
		private Queue _cmdQueue;
		/// <summary>
		/// Category key before the latest change, used to ignore repeated value events and to roll
		/// back a duplicate.
		/// </summary>
		private string _lastCat;
		/// <summary>
		/// Last accepted selector text, restored when typed text is not a valid code.
		/// </summary>
		private string _lastSel;

		/// <summary>Public constructor.</summary>
		public LaborMinimumGroups()
		{
			// Language replacement runs once all designer controls exist.
			this.InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>Initialize the screen.  Also used for nav history.</summary>
		public void Initialize([NotNull] Busi.PLData.PL_Data2 plDataMod, [NotNull] PLPath plPath, [NotNull] PLDelegates plDelegates, [CanBeNull] Interface.ITables.IXm8State xm8State)
		{
			// Runs before the steps below, which read _plDataMod and Xm8State.
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);
			this.SetColumnHeadings();
			this._editsEnabled = true;
			this._focusSearch = true;
			this._lastAmount = LaborMinimumGroups.MIN_AMOUNT;
			this._lbrList = new List<Data.ProjPLShared.LabMin>();
			this._itemList = new List<Data.ProjPLShared.LabMinItem>();

			// Text limits, read-only state, categories and phase choices are set up before any row
			// is shown, so SetEdits can pick a category and a phase index.
			this.SetMaxes();
			this.SetReadOnly();
			this.RefreshCats();
			this.SetPhases();

			// The queue starts with RefreshAll, so the first idle pass after the wait loads the
			// group list through GetFreshData.
			this._cmdQueue = new Queue();
			this._cmdQueue.Enqueue(QCmds.RefreshAll);
			this._lastCat = "";
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			// Detached outside the disposing check so idle work stops on both dispose paths.
			this.Idle -= new EventHandler(this.Lbr_Idle);

			// Each block detaches handlers attached in InitializeComponent or SetInheritedEvents,
			// skipping controls that were never created.
			if (disposing)
			{
				if (_addLbr != null)
				{
					this._addLbr.Click -= new EventHandler(this._addLbr_Click);
				}

				if (_deleteLbr != null)
				{
					this._deleteLbr.Click -= new EventHandler(this._deleteLbr_Click);
				}

				if (_editItem != null)
				{
					this._editItem.Click -= new EventHandler(this._editItem_Click);
				}

				if (_amntEdit != null)
				{
					this._amntEdit.KeyDown -= new KeyEventHandler(this._amntEdit_KeyDown);
					this._amntEdit.TextChanged -= new EventHandler(this._amntEdit_TextChanged);
				}

				if (_itemTable != null)
				{
					_itemTable.MouseDown -= new MouseEventHandler(Grid_MouseDown);
					_itemTable.MouseMove -= new MouseEventHandler(Grid_MouseMove);
					_itemTable.MouseUp -= new MouseEventHandler(Grid_MouseUp);
					_itemTable.ProcessGridKey -= new KeyEventHandler(this.Grid_ProcessGridKey);
				}

				if (_lbrTable != null)
				{
					this._lbrTable.MouseDown -= new MouseEventHandler(Grid_MouseDown);
					this._lbrTable.MouseMove -= new MouseEventHandler(Grid_MouseMove);
					this._lbrTable.MouseUp -= new MouseEventHandler(Grid_MouseUp);
					this._lbrTable.ProcessGridKey -= new KeyEventHandler(this.Grid_ProcessGridKey);
					this._lbrTable.Resize -= new EventHandler(this._lbrTable_Resize);
				}

				if (_itemView != null)
				{
					this._itemView.BeforeSort -= new EventHandler(this.GridView_BeforeSort);
					this._itemView.EndSorting -= new EventHandler(this.GridView_EndSorting);
					this._itemView.FocusedRowChanged -= new FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
					this._itemView.KeyDown -= new KeyEventHandler(this.Grid_ProcessGridKey);
					this._itemView.MouseDown -= new MouseEventHandler(this._itemView_MouseDown);
				}

				if (_lbrView != null)
				{
					this._lbrView.FocusedRowChanged -= new FocusedRowChangedEventHandler(this._lbrView_FocusedRowChanged);
					this._lbrView.KeyDown -= new KeyEventHandler(this.Grid_ProcessGridKey);
				}

				if (_catEdit != null)
				{
					this._catEdit.CloseUp -= new CloseUpEventHandler(this._catEdit_CloseUp);
					this._catEdit.ValueChanged -= new EventHandler(this._catEdit_ValueChanged);
				}

				if (this._opNon != null)
				{
					this._opNon.CheckedChanged -= new EventHandler(this.OPTax_CheckedChanged);
				}

				if (this._opUse != null)
				{
					this._opUse.CheckedChanged -= new EventHandler(this.OPTax_CheckedChanged);
				}

				if (this._taxExempt != null)
				{
					this._taxExempt.CheckedChanged -= new EventHandler(this.OPTax_CheckedChanged);
				}

				if (this._taxTaxable != null)
				{
					this._taxTaxable.CheckedChanged -= new EventHandler(this.OPTax_CheckedChanged);
				}

				if (this._descEdit != null)
				{
					this._descEdit.KeyDown -= new KeyEventHandler(this._descEdit_KeyDown);
					this._descEdit.TextChanged -= new EventHandler(this._descEdit_TextChanged);
				}

				if (this._selEdit != null)
				{
					this._selEdit.KeyDown -= new KeyEventHandler(this._selEdit_KeyDown);
					this._selEdit.KeyPress -= new KeyPressEventHandler(this._selEdit_KeyPress);
					this._selEdit.TextChanged -= new EventHandler(this._selEdit_TextChanged);
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the controls, lays them out and wires the handlers that Dispose later detaches.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LaborMinimumGroups));
			this._addLbr = new System.Windows.Forms.Button();
			this._deleteLbr = new System.Windows.Forms.Button();
			this._editItem = new System.Windows.Forms.Button();
			this._amntEdit = new Core.UI.Extended.CalcBox();
			this._phase = new System.Windows.Forms.ComboBox();
			this._catEditBtn = new DevExpress.XtraEditors.Controls.EditorButton();
			this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemUnit = new DevExpress.XtraGrid.Columns.GridColumn();
			this._lbrCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._lbrDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this._lbrAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemTable = new DevExpress.XtraGrid.GridControl();
			this._lbrTable = new DevExpress.XtraGrid.GridControl();
			this._itemGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			this._lbrGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._lbrView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._amntLbl = new System.Windows.Forms.Label();
			this._catLbl = new System.Windows.Forms.Label();
			this._descLbl = new System.Windows.Forms.Label();
			this._itemLbl = new System.Windows.Forms.Label();
			this._phaseLbl = new System.Windows.Forms.Label();
			this._selLbl = new System.Windows.Forms.Label();
			this._catEditLkUp1 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
			this._catEditLkUp2 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
			this._catEdit = new DevExpress.XtraEditors.LookUpEdit();
			this._opGrp = new Core.UI.NoFlickerGroupBox();
			this._taxGrp = new Core.UI.NoFlickerGroupBox();
			this._opNon = new System.Windows.Forms.RadioButton();
			this._opUse = new System.Windows.Forms.RadioButton();
			this._taxExempt = new System.Windows.Forms.RadioButton();
			this._taxTaxable = new System.Windows.Forms.RadioButton();
			this._descEdit = new System.Windows.Forms.TextBox();
			this._selEdit = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lbrTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lbrView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._catEdit)).BeginInit();
			this._opGrp.SuspendLayout();
			this._taxGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.LeftCenter;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.ReadOnly = true;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(591, 431);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _addLbr
			// 
			this._addLbr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addLbr.ContextMenu = this._emptyMenu;
			this._addLbr.Enabled = false;
			this._addLbr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addLbr.Location = new System.Drawing.Point(518, 49);
			this._addLbr.Name = "_addLbr";
			this._addLbr.TabIndex = 2;
			this._addLbr.Text = "Add...";
			this._addLbr.Click += new System.EventHandler(this._addLbr_Click);
			// 
			// _deleteLbr
			// 
			this._deleteLbr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._deleteLbr.ContextMenu = this._emptyMenu;
			this._deleteLbr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._deleteLbr.Location = new System.Drawing.Point(518, 78);
			this._deleteLbr.Name = "_deleteLbr";
			this._deleteLbr.TabIndex = 3;
			this._deleteLbr.Text = "Delete";
			this._deleteLbr.Click += new System.EventHandler(this._deleteLbr_Click);
			// 
			// _editItem
			// 
			this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._editItem.ContextMenu = this._emptyMenu;
			this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._editItem.Location = new System.Drawing.Point(518, 315);
			this._editItem.Name = "_editItem";
			this._editItem.TabIndex = 13;
			this._editItem.Text = "Edit...";
			this._editItem.Click += new System.EventHandler(this._editItem_Click);
			// 
			// _amntEdit
			// 
			this._amntEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._amntEdit.ContextMenuStrip = this._textBoxMenu;
			this._amntEdit.EvaluationHandler = null;
			this._amntEdit.Formulas = null;
			this._amntEdit.Functions = null;
			this._amntEdit.ListData = null;
			this._amntEdit.Location = new System.Drawing.Point(394, 132);
			this._amntEdit.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
			this._amntEdit.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._amntEdit.Name = "_amntEdit";
			this._amntEdit.NoParensOnFunctions = false;
			this._amntEdit.NumDecPlaces = 2;
			this._amntEdit.NumDigits = 6;
			this._amntEdit.ShowCalcButton = false;
			this._amntEdit.Size = new System.Drawing.Size(120, 22);
			this._amntEdit.TabIndex = 6;
			this._amntEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._amntEdit.VarButtons = null;
			this._amntEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._amntEdit_KeyDown);
			this._amntEdit.TextChanged += new System.EventHandler(this._amntEdit_TextChanged);
			// 
			// _phase
			// 
			this._phase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._phase.ContextMenu = this._emptyMenu;
			this._phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._phase.Location = new System.Drawing.Point(382, 199);
			this._phase.Name = "_phase";
			this._phase.Size = new System.Drawing.Size(218, 21);
			this._phase.SelectedIndexChanged += new System.EventHandler(this._phase_SelectedIndexChanged);
			this._phase.TabIndex = 10;
			// 
			// _itemCode
			// 
			this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style13", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemCode.Caption = "Code";
			this._itemCode.FieldName = "Code";
			this._itemCode.Name = "_itemCode";
			this._itemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.Editable | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._itemCode.SortIndex = 0;
			this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._itemCode.VisibleIndex = 0;
			this._itemCode.Width = 120;
			// 
			// _itemDesc
			// 
			this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style15", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemDesc.Caption = "Description";
			this._itemDesc.FieldName = "Description";
			this._itemDesc.Name = "_itemDesc";
			this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly | DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._itemDesc.VisibleIndex = 2;
			this._itemDesc.Width = 271;
			// 
			// _itemPrice
			// 
			this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style12", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemPrice.Caption = "Unit Price";
			this._itemPrice.FieldName = "Price";
			this._itemPrice.FormatString = "c";
			this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._itemPrice.Name = "_itemPrice";
			this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.Editable | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._itemPrice.StyleName = "JustRight";
			this._itemPrice.VisibleIndex = 3;
			this._itemPrice.Width = 100;
			// 
			// _itemUnit
			// 
			this._itemUnit.BorderStyle = new DevExpress.Utils.ViewStyle("Style528", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemUnit.Caption = "Unit";
			this._itemUnit.FieldName = "Unit";
			this._itemUnit.Name = "_itemUnit";
			this._itemUnit.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.Editable | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._itemUnit.StyleName = "JustCenter";
			this._itemUnit.VisibleIndex = 2;
			this._itemUnit.Width = 50;
			// 
			// _lbrCode
			// 
			this._lbrCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style9", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._lbrCode.Caption = "Code";
			this._lbrCode.FieldName = "Key";
			this._lbrCode.Name = "_lbrCode";
			this._lbrCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._lbrCode.SortIndex = 0;
			this._lbrCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._lbrCode.VisibleIndex = 0;
			this._lbrCode.Width = 82;
			// 
			// _lbrDesc
			// 
			this._lbrDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style322", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._lbrDesc.Caption = "Description";
			this._lbrDesc.FieldName = "Description";
			this._lbrDesc.Name = "_lbrDesc";
			this._lbrDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._lbrDesc.VisibleIndex = 1;
			this._lbrDesc.Width = 427;
			// 
			// _lbrAmount
			// 
			this._lbrAmount.BorderStyle = new DevExpress.Utils.ViewStyle("Style323", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
									| DevExpress.Utils.StyleOptions.UseBackColor
									| DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
									| DevExpress.Utils.StyleOptions.UseDrawFocusRect
									| DevExpress.Utils.StyleOptions.UseFont
									| DevExpress.Utils.StyleOptions.UseForeColor
									| DevExpress.Utils.StyleOptions.UseHorzAlignment
									| DevExpress.Utils.StyleOptions.UseImage
									| DevExpress.Utils.StyleOptions.UseWordWrap
									| DevExpress.Utils.StyleOptions.UseVertAlignment)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._lbrAmount.Caption = "Labor Minimum Amount";
			this._lbrAmount.FieldName = "Amount";
			this._lbrAmount.FormatString = "c";
			this._lbrAmount.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._lbrAmount.Name = "_lbrAmount";
			this._lbrAmount.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved)
							| DevExpress.XtraGrid.Columns.ColumnOptions.AllowSort)));
			this._lbrAmount.StyleName = "JustRight";
			this._lbrAmount.VisibleIndex = 2;
			this._lbrAmount.Width = 107;
			// 
			// _itemTable
			// 
			this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._itemTable.ContextMenuStrip = this._gridMenu;
			this._itemTable.EditorsRepository = this._plRepository;
			this._itemTable.Location = new System.Drawing.Point(5, 296);
			this._itemTable.MainView = this._itemView;
			this._itemTable.Name = "_itemTable";
			this._itemTable.Size = new System.Drawing.Size(503, 127);
			this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
								| DevExpress.Utils.StyleOptions.UseBackColor
								| DevExpress.Utils.StyleOptions.UseDrawFocusRect
								| DevExpress.Utils.StyleOptions.UseFont
								| DevExpress.Utils.StyleOptions.UseForeColor
								| DevExpress.Utils.StyleOptions.UseImage)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._itemTable.TabIndex = 12;
			this._itemTable.Text = "Items in Labor Minimum Group";
			// 
			// _lbrTable
			// 
			this._lbrTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lbrTable.ContextMenuStrip = this._gridMenu;
			this._lbrTable.EditorsRepository = this._plRepository;
			this._lbrTable.Location = new System.Drawing.Point(5, 29);
			this._lbrTable.MainView = this._lbrView;
			this._lbrTable.Name = "_lbrTable";
			this._lbrTable.Size = new System.Drawing.Size(503, 99);
			this._lbrTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._lbrTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._lbrTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleEnabled
								| DevExpress.Utils.StyleOptions.UseBackColor
								| DevExpress.Utils.StyleOptions.UseDrawFocusRect
								| DevExpress.Utils.StyleOptions.UseFont
								| DevExpress.Utils.StyleOptions.UseForeColor
								| DevExpress.Utils.StyleOptions.UseImage)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._lbrTable.TabIndex = 1;
			this._lbrTable.Text = "Labor Minimum Groups";
			this._lbrTable.Resize += new System.EventHandler(this._lbrTable_Resize);
			// 
			// _itemGSearch
			// 
			this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._itemGSearch.GridView = this._itemView;
			this._itemGSearch.Location = new System.Drawing.Point(5, 270);
			this._itemGSearch.Name = "_itemGSearch";
			this._itemGSearch.Size = new System.Drawing.Size(503, 23);
			this._itemGSearch.TabIndex = 11;
			// 
			// _lbrGSearch
			// 
			this._lbrGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lbrGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._lbrGSearch.GridView = this._lbrView;
			this._lbrGSearch.Location = new System.Drawing.Point(5, 3);
			this._lbrGSearch.Name = "_lbrGSearch";
			this._lbrGSearch.Size = new System.Drawing.Size(503, 23);
			this._lbrGSearch.TabIndex = 0;
			// 
			// _itemView
			// 
			this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.EnableKeyboard
							| DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.KeepFocusedRowOnUpdate)));
			this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemDesc,
            this._itemUnit,
            this._itemPrice});
			this._itemView.DefaultEdit = this._textEdit;
			this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._itemView.GroupPanelText = "";
			this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._itemView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._itemView.Name = "_itemView";
			this._itemView.SelectionAnchorRowHandle = -999999;
			this._itemView.UseDisabledBackColor = true;
			this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth)
							| DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AllowCellMerge)));
			this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
			this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
			// 
			// _lbrView
			// 
			this._lbrView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowSelectionSave
							| DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.EnableKeyboard)
							| DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.KeepFocusedRowOnUpdate)));
			this._lbrView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._lbrCode,
            this._lbrDesc,
            this._lbrAmount});
			this._lbrView.DefaultEdit = this._textEdit;
			this._lbrView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._lbrView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._lbrView.GroupPanelText = "";
			this._lbrView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._lbrView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._lbrView.Name = "_lbrView";
			this._lbrView.SelectionAnchorRowHandle = -999999;
			this._lbrView.UseDisabledBackColor = true;
			this._lbrView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth)
							| DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AllowCellMerge)));
			this._lbrView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._lbrView_FocusedRowChanged);
			this._lbrView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
			// 
			// _amntLbl
			// 
			this._amntLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._amntLbl.AutoSize = true;
			this._amntLbl.ContextMenu = this._emptyMenu;
			this._amntLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._amntLbl.Location = new System.Drawing.Point(347, 137);
			this._amntLbl.Name = "_amntLbl";
			this._amntLbl.Size = new System.Drawing.Size(46, 13);
			this._amntLbl.Text = "Amount:";
			// 
			// _catLbl
			// 
			this._catLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._catLbl.AutoSize = true;
			this._catLbl.ContextMenu = this._emptyMenu;
			this._catLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._catLbl.Location = new System.Drawing.Point(10, 137);
			this._catLbl.Name = "_catLbl";
			this._catLbl.Size = new System.Drawing.Size(52, 13);
			this._catLbl.Text = "Category:";
			// 
			// _descLbl
			// 
			this._descLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._descLbl.AutoSize = true;
			this._descLbl.ContextMenu = this._emptyMenu;
			this._descLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._descLbl.Location = new System.Drawing.Point(8, 161);
			this._descLbl.Name = "_descLbl";
			this._descLbl.Size = new System.Drawing.Size(63, 13);
			this._descLbl.Text = "Description:";
			this._descLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _itemLbl
			// 
			this._itemLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._itemLbl.ContextMenu = this._emptyMenu;
			this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemLbl.Location = new System.Drawing.Point(9, 254);
			this._itemLbl.Name = "_itemLbl";
			this._itemLbl.Size = new System.Drawing.Size(583, 15);
			this._itemLbl.Text = "Items in Labor Minimum Group";
			// 
			// _phaseLbl
			// 
			this._phaseLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._phaseLbl.ContextMenu = this._emptyMenu;
			this._phaseLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._phaseLbl.Location = new System.Drawing.Point(340, 202);
			this._phaseLbl.Name = "_phaseLbl";
			this._phaseLbl.Size = new System.Drawing.Size(40, 15);
			this._phaseLbl.Text = "Phase";
			this._phaseLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _selLbl
			// 
			this._selLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._selLbl.AutoSize = true;
			this._selLbl.ContextMenu = this._emptyMenu;
			this._selLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._selLbl.Location = new System.Drawing.Point(173, 137);
			this._selLbl.Name = "_selLbl";
			this._selLbl.Size = new System.Drawing.Size(49, 13);
			this._selLbl.Text = "Selector:";
			this._selLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _catEdit
			// 
			this._catEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._catEdit.Enabled = true;
			this._catEdit.Location = new System.Drawing.Point(74, 134);
			this._catEdit.Name = "_catEdit";
			this._catEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Left) 
							| DevExpress.XtraEditors.Controls.BorderSide.Right)
							| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._catEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this._catEditBtn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this._catEditBtn.Caption = "";
			this._catEditBtn.Image = null;
			this._catEditBtn.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
			this._catEdit.Properties.Buttons.Add(this._catEditBtn);
			this._catEdit.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this._catEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._catEdit.Properties.CloseUpKey = System.Windows.Forms.Keys.F4;
			this._catEdit.Properties.ContextMenuStrip = null;
			this._catEdit.Properties.LookUpData.DisplayField = "CatCode";
			this._catEdit.Properties.LookUpData.KeyField = "CatCode";
			this._catEditLkUp1.Alignment = System.Drawing.StringAlignment.Near;
			this._catEditLkUp1.FormatString = "";
			this._catEditLkUp1.Caption = "Code";
			this._catEditLkUp1.FieldName = "CatCode";
			this._catEditLkUp1.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
			this._catEditLkUp1.Visible = true;
			this._catEditLkUp1.Width = 80;
			this._catEditLkUp2.Alignment = System.Drawing.StringAlignment.Near;
			this._catEditLkUp2.FormatString = "";
			this._catEditLkUp2.Caption = "Description";
			this._catEditLkUp2.FieldName = "Description";
			this._catEditLkUp2.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
			this._catEditLkUp2.Visible = true;
			this._catEditLkUp2.Width = 240;
			this._catEdit.Properties.LookUpData.ListFields.Add(this._catEditLkUp1);
			this._catEdit.Properties.LookUpData.ListFields.Add(this._catEditLkUp2);
			this._catEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._catEdit.Properties.NullString = "";
			this._catEdit.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
			this._catEdit.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this._catEdit.Properties.PopupWidth = 322;
			this._catEdit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this._catEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this._catEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.XPTemplated;
			this._catEdit.Size = new System.Drawing.Size(84, 20);
			this._catEdit.TabIndex = 4;
			this._catEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this._catEdit_CloseUp);
			this._catEdit.ValueChanged += new System.EventHandler(this._catEdit_ValueChanged);
			// 
			// _opGrp
			// 
			this._opGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._opGrp.ContextMenu = this._emptyMenu;
			this._opGrp.Controls.Add(this._opUse);
			this._opGrp.Controls.Add(this._opNon);
			this._opGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._opGrp.Location = new System.Drawing.Point(8, 183);
			this._opGrp.Name = "_opGrp";
			this._opGrp.Size = new System.Drawing.Size(144, 48);
			this._opGrp.TabIndex = 8;
			this._opGrp.TabStop = false;
			this._opGrp.Text = "O&&P";
			// 
			// _taxGrp
			// 
			this._taxGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._taxGrp.ContextMenu = this._emptyMenu;
			this._taxGrp.Controls.Add(this._taxTaxable);
			this._taxGrp.Controls.Add(this._taxExempt);
			this._taxGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxGrp.Location = new System.Drawing.Point(170, 183);
			this._taxGrp.Name = "_taxGrp";
			this._taxGrp.Size = new System.Drawing.Size(152, 48);
			this._taxGrp.TabIndex = 9;
			this._taxGrp.TabStop = false;
			this._taxGrp.Text = "Taxable";
			// 
			// _opNon
			// 
			this._opNon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._opNon.ContextMenu = this._emptyMenu;
			this._opNon.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._opNon.Location = new System.Drawing.Point(66, 19);
			this._opNon.Name = "_opNon";
			this._opNon.Size = new System.Drawing.Size(69, 17);
			this._opNon.TabIndex = 2;
			this._opNon.Tag = LbrRadio.OP;
			this._opNon.Text = "Non O&&P";
			this._opNon.CheckedChanged += new System.EventHandler(this.OPTax_CheckedChanged);
			// 
			// _opUse
			// 
			this._opUse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._opUse.ContextMenu = this._emptyMenu;
			this._opUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._opUse.Location = new System.Drawing.Point(6, 19);
			this._opUse.Name = "_opUse";
			this._opUse.Size = new System.Drawing.Size(46, 17);
			this._opUse.TabIndex = 1;
			this._opUse.Tag = LbrRadio.OP;
			this._opUse.Text = "O&&P";
			this._opUse.CheckedChanged += new System.EventHandler(this.OPTax_CheckedChanged);
			// 
			// _taxExempt
			// 
			this._taxExempt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._taxExempt.ContextMenu = this._emptyMenu;
			this._taxExempt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxExempt.Location = new System.Drawing.Point(83, 19);
			this._taxExempt.Name = "_taxExempt";
			this._taxExempt.Size = new System.Drawing.Size(60, 17);
			this._taxExempt.TabIndex = 2;
			this._taxExempt.Tag = LbrRadio.Taxable;
			this._taxExempt.Text = "Exempt";
			this._taxExempt.CheckedChanged += new System.EventHandler(this.OPTax_CheckedChanged);
			// 
			// _taxTaxable
			// 
			this._taxTaxable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._taxTaxable.ContextMenu = this._emptyMenu;
			this._taxTaxable.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxTaxable.Location = new System.Drawing.Point(6, 19);
			this._taxTaxable.Name = "_taxTaxable";
			this._taxTaxable.Size = new System.Drawing.Size(63, 17);
			this._taxTaxable.TabIndex = 1;
			this._taxTaxable.Tag = LbrRadio.Taxable;
			this._taxTaxable.Text = "Taxable";
			this._taxTaxable.CheckedChanged += new System.EventHandler(this.OPTax_CheckedChanged);
			// 
			// _descEdit
			// 
			this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._descEdit.ContextMenuStrip = this._textBoxMenu;
			this._descEdit.Location = new System.Drawing.Point(74, 157);
			this._descEdit.Name = "_descEdit";
			this._descEdit.Size = new System.Drawing.Size(434, 20);
			this._descEdit.TabIndex = 7;
			this._descEdit.Text = "";
			this._descEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._descEdit_KeyDown);
			this._descEdit.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
			// 
			// _selEdit
			// 
			this._selEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._selEdit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._selEdit.ContextMenuStrip = this._textBoxMenu;
			this._selEdit.Location = new System.Drawing.Point(228, 134);
			this._selEdit.Name = "_selEdit";
			this._selEdit.Size = new System.Drawing.Size(106, 20);
			this._selEdit.TabIndex = 5;
			this._selEdit.Text = "";
			this._selEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._selEdit_KeyDown);
			this._selEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._selEdit_KeyPress);
			this._selEdit.TextChanged += new System.EventHandler(this._selEdit_TextChanged);
			// 
			// LaborMinimumGroups
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.Controls.Add(this._addLbr);
			this.Controls.Add(this._deleteLbr);
			this.Controls.Add(this._editItem);
			this.Controls.Add(this._phase);
			this.Controls.Add(this._itemTable);
			this.Controls.Add(this._lbrTable);
			this.Controls.Add(this._itemGSearch);
			this.Controls.Add(this._lbrGSearch);
			this.Controls.Add(this._amntLbl);
			this.Controls.Add(this._catLbl);
			this.Controls.Add(this._descLbl);
			this.Controls.Add(this._itemLbl);
			this.Controls.Add(this._phaseLbl);
			this.Controls.Add(this._selLbl);
			this.Controls.Add(this._catEdit);
			this.Controls.Add(this._opGrp);
			this.Controls.Add(this._taxGrp);
			this.Controls.Add(this._amntEdit);
			this.Controls.Add(this._descEdit);
			this.Controls.Add(this._selEdit);
			this.DockPadding.All = 5;
			this.Name = "LaborMinimumGroups";
			this.Idle += new System.EventHandler(this.Lbr_Idle);
			this.Controls.SetChildIndex(this._addLbr, 0);
			this.Controls.SetChildIndex(this._deleteLbr, 0);
			this.Controls.SetChildIndex(this._editItem, 0);
			this.Controls.SetChildIndex(this._phase, 0);
			this.Controls.SetChildIndex(this._itemTable, 0);
			this.Controls.SetChildIndex(this._lbrTable, 0);
			this.Controls.SetChildIndex(this._itemGSearch, 0);
			this.Controls.SetChildIndex(this._lbrGSearch, 0);
			this.Controls.SetChildIndex(this._amntLbl, 0);
			this.Controls.SetChildIndex(this._catLbl, 0);
			this.Controls.SetChildIndex(this._descLbl, 0);
			this.Controls.SetChildIndex(this._itemLbl, 0);
			this.Controls.SetChildIndex(this._phaseLbl, 0);
			this.Controls.SetChildIndex(this._selLbl, 0);
			this.Controls.SetChildIndex(this._catEdit, 0);
			this.Controls.SetChildIndex(this._opGrp, 0);
			this.Controls.SetChildIndex(this._taxGrp, 0);
			this.Controls.SetChildIndex(this._amntEdit, 0);
			this.Controls.SetChildIndex(this._descEdit, 0);
			this.Controls.SetChildIndex(this._selEdit, 0);
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lbrTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._lbrView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._catEdit)).EndInit();
			this._opGrp.ResumeLayout(false);
			this._taxGrp.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Events

		private void _addLbr_Click(object sender, EventArgs e)
		{
			// Setting _allStop ends an item fill in progress, because FillItemTable pumps messages
			// and checks the flag on each record; the add itself runs later from DoCmds.
			this._allStop = true;
			this._cmdQueue.Enqueue(QCmds.AddPrimary);
		}

		private void _amntEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// Navigation keys typed in the pad go to the group grid with the page size, so Up,
			// Down or page keys change the focused group; a handled key records this box in
			// _focus.
			this.RestartWait();
			PLCommon.ProcessEPKey(ref e, this._lbrView, this._lbrPageRows);
			if (e.Handled)
			{
				this._focus = this._amntEdit;
			}
		}

		private void _amntEdit_TextChanged(object sender, EventArgs e)
		{
			// Skips programmatic updates and the case where no group context is open.
			if (this._updateEdit || !this.PrimCtxt())
			{
				return;
			}
			this.PrepareUndo();

			Data.ProjPLShared.LabMin selectedRow;
			
			// Only positive amounts are stored: first in the data context, then in the bound row,
			// and LayoutChanged redraws the grid.
			if (this._amntEdit.DoubleVal > 0)
			{
				// Set the current context.
				this._lastAmount = this._amntEdit.DoubleVal;
				this._lastRes = this._plDataMod.GetLbrMin(this._ctxt._primary).SetAmount(this._lastAmount);

				// Set the grid.
				selectedRow = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(this._lbrView.FocusedRowHandle);
				selectedRow.Amount = this._lastAmount;
				this._lbrView.LayoutChanged();
			}
			else
			{
				string msgTxt = Res.PL_CONTROLS_CANT_CHANGE_AMNT_LAB_MIN_GRP;
				MessageBoxOld.Warning(this.ParentForm, msgTxt);

				// Example: with _lastAmount 0.01 and the user entering 0, the warning shows and
				// the box returns to 0.01 while _updateEdit keeps this handler from running again.
				this._updateEdit = true;
				this._amntEdit.DoubleVal = this._lastAmount;
				this._updateEdit = false;
			}
		}

		private void _catEdit_CloseUp(object sender, CloseUpEventArgs e)
		{
			// Reapplies the read-only flag once the drop-down closes, so a read-only screen keeps
			// refusing picked values.
			this._catEdit.Properties.ReadOnly = this._readOnly;
		}

		private void _catEdit_ValueChanged(object sender, EventArgs e)
		{
			if (this._updateEdit)
			{
				// A programmatic change only records the new key as the baseline.
				this._lastCat = this._catEdit.Properties.LookUpData.KeyValue as string;
				return;
			}
			// Ignores events with no open group, no key, or the same key as before, so picking the
			// current category again does nothing.
			if (!this.PrimCtxt() || this._catEdit.Properties.LookUpData.KeyValue == null ||
				this._catEdit.Properties.LookUpData.KeyValue.ToString() == this._lastCat)
			{
				return;
			}

			// GetCat returns the internal code that SetCategory expects.
			string newCat = this.GetCat();
			this.PrepareUndo();
			this._lastRes = this._plDataMod.GetLbrMin(this._ctxt._primary).SetCategory(newCat);
			// A duplicate result means another group already has this category with the current
			// selector; the warning shows that code and the drop-down reverts to _lastCat.
			if (this._lastRes != null && this._lastRes._errorNumber == Busi.PLData.ContextResult.ErrorNumber.Duplicate)
			{
				string displayKey = Core.Data.Item.BuildCode(newCat, this.Xm8State.Translator.SelCodeFromDisplay(newCat, this._selEdit.Text));
				string msgText = Res.PL_CONTROLS_CANT_CHANGE_CAT_LAB_MIN_GRP + displayKey;
				MessageBoxOld.Warning(this.ParentForm, msgText);

				this._updateEdit = true;
				this._catEdit.Properties.LookUpData.KeyValue = this._lastCat;
				this._updateEdit = false;
				return;
			}

			// Update the grid.
			Data.ProjPLShared.LabMin row = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(this._lbrView.FocusedRowHandle);
			// The grid keeps display codes, so the internal code is translated back before
			// updating the row.
			row.LbrMinCat = this.Xm8State.Translator.CatCodeToDisplay(newCat);
			this._lbrView.LayoutChanged();
			this._lastCat = this._catEdit.Properties.LookUpData.KeyValue as string;
		}

		private void _deleteLbr_Click(object sender, EventArgs e)
		{
			this._allStop = true;
			// Queued like an add; DelLbr runs on a later idle pass.
			this._cmdQueue.Enqueue(QCmds.DelPrimary);
		}
		private void _descEdit_KeyDown(object sender, KeyEventArgs e)
		{
			this.RestartWait();
			// Same key routing to the group grid as the amount box.
			PLCommon.ProcessEPKey(ref e, this._lbrView, this._lbrPageRows);
			if (e.Handled)
			{
				this._focus = this._descEdit;
			}
		}
		private void _descEdit_TextChanged(object sender, EventArgs e)
		{
			if (this._updateEdit || !this.PrimCtxt())
			{
				return;
			}

			this.PrepareUndo();
			// Translating the description needs the internal category, taken from the focused
			// row's display category; the text then goes to both the data context and _lbrRow.
			string cat = this.Xm8State.Translator.CatCodeFromDisplay(this._lbrRow.LbrMinCat);
			this._lastRes = this._plDataMod.GetLbrMin(this._ctxt._primary).SetDescription(this.Xm8State.Translator.CatDescFromDisplay(cat, this._descEdit.Text));
			this._lbrRow.Description = this._descEdit.Text;
			this._lbrView.LayoutChanged();
		}
		private void _editItem_Click(object sender, EventArgs e)
		{
			this._allStop = true;
			// Queued; EditItem runs on a later idle pass.
			this._cmdQueue.Enqueue(QCmds.CmdIEdit);
		}

		protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
		{
			// Enter in the item grid opens the focused item instead of the base key handling;
			// other keys, and every key in the group grid, go to the base.
			if (e.KeyCode == Keys.Return && (sender == this._itemTable || sender == this._itemView))
			{
				this._allStop = true;
				this._cmdQueue.Enqueue(QCmds.CmdIEdit);
				e.Handled = true;
				return;
			}
			base.Grid_ProcessGridKey(sender, e);
		}
		private void _itemView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// The secondary context always follows the focused item; a row without category or
			// selector leaves it closed, and EditItem then disables its button.
			this._ctxt.CloseSecondary();
			Data.ProjPLShared.LabMinItem item = (Data.ProjPLShared.LabMinItem)this._itemView.GetRow(e.FocusedRowHandle);
			if (item == null || item.Category == null || item.Selector == null)
			{
				return;
			}
			string cat = this.Xm8State.Translator.CatCodeFromDisplay(item.Category);
			// The item row holds display codes, which are translated before opening.
			this._lastRes = this._plDataMod.OpenItm(out this._ctxt._secondary, cat, this.Xm8State.Translator.SelCodeFromDisplay(cat, item.Selector));
		}
		private void _itemView_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a double-click that lands on a row queues the edit; clicks on headers or empty
			// space do nothing.
			if (e.Clicks > 1)
			{
				GridHitInfo hi = _itemView.CalcHitInfo(new Point(e.X, e.Y));
				if (hi.InRow)
				{
					this._allStop = true;
					this._cmdQueue.Enqueue(QCmds.CmdIEdit);
				}
			}
		}
		private void Lbr_Idle(object sender, EventArgs e)
		{
			// Nothing runs while disposing or while the wait timer is counting.
			if (this._disposing || this._timer.Enabled)
			{
				return;
			}
			// Once the wait is marked done, one queued command runs and the flag clears; otherwise
			// the timer starts a new wait, so commands run only after input pauses.
			if (this._doneWaiting)
			{
				this.DoCmds();
				this._doneWaiting = false;
			}
			else
			{
				this._timer.Start();
			}
		}
		private void _lbrTable_Resize(object sender, EventArgs e)
		{
			// Example: at the designer height of 99, integer division gives 99 / 17 = 5, minus 1
			// gives 4 rows per page.
			this._lbrPageRows = (this._lbrTable.Height / 17) - 1;
		}

		private void _lbrView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Restarting the wait and setting _allStop end an item fill for the old group before
			// the primary context is replaced.
			this.RestartWait();
			this._allStop = true;
			this._ctxt.ClosePrimary();

			Data.ProjPLShared.LabMin row = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(this._lbrView.FocusedRowHandle);
			// Negative handles are not data rows, so no context opens; the primary stays closed
			// and SetEdits then disables the pad.
			if (this._lbrView.RowCount > 0 && e.FocusedRowHandle >= 0)
			{
				string cat;
				string sel;
				// The grid key is a display code; it is split, each part is translated, and the
				// parts are rebuilt into the internal code used to open the group.
				Core.Data.Item.ExtractCodePieces(row.Key, out cat, out sel);
				cat = this.Xm8State.Translator.CatCodeFromDisplay(cat);
				sel = this.Xm8State.Translator.SelCodeFromDisplay(cat, sel);
				this._lastRes = this._plDataMod.OpenLbrMin(out this._ctxt._primary, null, Core.Data.Item.BuildCode(cat, sel));
				this._lbrRow = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(e.FocusedRowHandle);
			}
			// Queued even when no row is focused, so SetEdits and BuildItemList always follow a
			// focus change.
			_cmdQueue.Enqueue(QCmds.RefreshEditPad);
		}
		private void OPTax_CheckedChanged(object sender, EventArgs e)
		{
			if (this._updateEdit || !this.PrimCtxt())
			{
				return;
			}

			this.PrepareUndo();
			// Both buttons of a pair raise the event when the selection moves, and the value is
			// read from the O&P or Taxable button, so either event stores the same result.
			if (sender == this._opUse || sender == this._opNon)
			{
				bool opable = this._opUse.Checked;
				this._lastRes = this._plDataMod.GetLbrMin(this._ctxt._primary).SetOPable(opable);
				this._lbrRow.OP = opable;
			}
			else if (sender == this._taxExempt || sender == this._taxTaxable)
			{
				bool taxable = this._taxTaxable.Checked;
				this._lastRes = this._plDataMod.GetLbrMin(this._ctxt._primary).SetTaxable(taxable);
				this._lbrRow.Taxable = taxable;
			}
		}
		private void _phase_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this._updateEdit || !this.PrimCtxt())
			{
				return;
			}

			this.PrepareUndo();
			int id;
			// The combo index is mapped to a phase ID; SetEdits does the reverse with
			// LookupPhaseIndex.
			this._plDataMod.LookupPhaseValues(this._phase.SelectedIndex, out id);
			this._plDataMod.GetLbrMin(this._ctxt._primary).SetPhase(id);
		}

		private void _selEdit_KeyDown(object sender, KeyEventArgs e)
		{
			this._lastSelKey = e.KeyCode;
		}
		private void _selEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keystrokes that cannot appear in a code are dropped before they reach the text.
			if (!Data.ValidData.IsValidCharForPLCode(e.KeyChar))
			{
				e.Handled = true;
			}
		}
		private void _selEdit_TextChanged(object sender, EventArgs e)
		{
			// Empty text is allowed while typing and is not sent to the data module.
			if (this._updateEdit || this._selEdit.Text.Length == 0 || !this.PrimCtxt())
			{
				return;
			}
			// Text that is not a valid code, such as a paste, reverts to the last accepted
			// selector.
			if (!Data.ValidData.IsValidPLCode(this._selEdit.Text))
			{
				this._updateEdit = true;
				this._selEdit.Text = this._lastSel;
				this._updateEdit = false;
				return;
			}

			string cat = this.GetCat();
			string txt = this._selEdit.Text;
			Interface.ITables.Translator t = this.Xm8State.Translator;
			Busi.PLData.LabMin_Context ctxt = this._plDataMod.GetLbrMin(this._ctxt._primary);

			this.PrepareUndo();
			// The display text is translated to an internal selector for the open group.
			this._lastRes = ctxt.SetSelector(t.SelCodeFromDisplay(cat, txt));

			// Check for duplicates.
			if (this._lastRes != null && this._lastRes._errorNumber == Busi.PLData.ContextResult.ErrorNumber.Duplicate)
			{
				string newKey;
				string oldKey;
				string newSel;
				string oldSel;

				// On a duplicate, the exception gives the suggested alternative code and the code
				// that clashed; both selectors are converted to display form, and cat is
				// overwritten with the category parsed from them.
				Core.Data.Item.ExtractCodePieces(((Data.PLDoc.DuplicateException)this._lastRes._exception).AlternativeCode, out cat, out newKey);
				Core.Data.Item.ExtractCodePieces(((Data.PLDoc.DuplicateException)this._lastRes._exception).OldCode, out cat, out oldKey);
				newSel = t.SelCodeToDisplay(cat, newKey);
				oldSel = t.SelCodeToDisplay(cat, oldKey);
				txt = newSel;

				// Accounts for when the incoing index or code is the same and
				// the backspace key is used.
				if ((txt == this._lastSel || oldSel == this._lastSel) &&
					this._lastSelKey == Keys.Back)
				{
					// Example: backspacing from "AB2" with _lastSelSelLength 1 yields the
					// alternative "AB2" again, so 2 characters are removed and "A" is tried,
					// letting backspace get past the suggested suffix.
					txt = txt.Remove(txt.Length - (this._lastSelSelLength + 1), this._lastSelSelLength + 1);
				}

				// Set the new selector to the alternative code.
				this._lastRes = ctxt.SetSelector(t.SelCodeFromDisplay(cat, txt));
				// If the retry also clashes, the next alternative is stored as returned and then
				// converted for display.
				if (this._lastRes != null && this._lastRes._errorNumber == Busi.PLData.ContextResult.ErrorNumber.Duplicate)
				{
					Core.Data.Item.ExtractCodePieces(((Data.PLDoc.DuplicateException)this._lastRes._exception).AlternativeCode, out cat, out txt);
					this._lastRes = ctxt.SetSelector(txt);
					txt = t.SelCodeToDisplay(cat, txt);
				}

				// Preserve the caret position.
				int i;
				// i ends as the length of the common prefix of the box text and the final text.
				int txtLen = txt.Length;
				for (i = 0; i < txtLen; i++)
				{
					if (i >= this._selEdit.Text.Length || this._selEdit.Text[i] != txt[i])
					{
						break;
					}
				}

				this._updateEdit = true;
				this._selEdit.Text = txt;
				// Example: the box holds "AB" and txt is "AB1", so i is 2, the caret stays after
				// "AB" and the added "1" is selected, ready to be overwritten by the next
				// keystroke.
				this._selEdit.SelectionStart = i;	// Must be before the next line.
				this._selEdit.SelectionLength = this._selEdit.Text.Length - i;	// Must be after the previous line.
				this._updateEdit = false;
			}
			// Kept for the backspace check and for the invalid-text rollback on the next change.
			this._lastSel = txt;
			this._lastSelSelLength = this._selEdit.SelectionLength;

			// Update the grid.
			Data.ProjPLShared.LabMin row = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(this._lbrView.FocusedRowHandle);
			row.Selector = txt;
			this._lbrView.LayoutChanged();
		}

		#endregion

		#region Access members

		/// <summary>Executes commands.</summary>
		protected override void DoCmds()
		{
			// A null queue means Initialize has not run yet.
			if (this._cmdQueue == null)
			{
				return;
			}
			// Once the screen is dying, pending commands are dropped so nothing runs against a
			// screen being left.
			if (this._die)
			{
				this._cmdQueue.Clear();
				return;
			}

			if (this._cmdQueue.Count > 0)
			{
				QCmds cmd = (QCmds)this._cmdQueue.Dequeue();
				// Clearing after the dequeue means only the oldest pending command runs. For
				// example, a RefreshEditPad queued behind AddPrimary is discarded, so a handler
				// must enqueue again if it needs more work.
				this._cmdQueue.Clear();

				switch (cmd)
				{
					case QCmds.AddPrimary:
						this.AddLbr();
						break;
					case QCmds.AddSecondary:
					case QCmds.AddTertiary:
						break;
					case QCmds.DelPrimary:
						this.DelLbr();
						break;
					case QCmds.DelSecondary:
					case QCmds.DelTertiary:
						break;
					case QCmds.CmdIEdit:
						this.EditItem();
						break;
					case QCmds.RefreshAll:
						this.GetFreshData();
						break;
					case QCmds.RefreshPrimary:
						this.BuildLbrMinList();
						break;
					case QCmds.RefreshSecondary:
						this.BuildItemList();
						break;
					// Refills the edit pad and then the item grid for the newly focused group.
					case QCmds.RefreshEditPad:
						this.SetEdits();
						this.BuildItemList();
						break;
					case QCmds.RefreshTertiary:
						break;
				}
			}
		}

		/// <summary>Populates the grid with fresh data.</summary>
		public override void GetFreshData()
		{
			// A refresh runs only when _allStop is already set, meaning no item fill is active.
			// Otherwise the flag is set and RefreshAll requeued, so the fill stops first and the
			// refresh runs on a later idle pass.
			if (this._allStop)
			{
				this._ctxt.ClosePrimary();
				this._ctxt.CloseSecondary();
				this.BuildLbrMinList();
				// Only the first refresh moves focus to the group search field.
				if (this._focusSearch)
				{
					this._lbrGSearch.Focus();
					this._lbrGSearch.SelectAll();
					this._focusSearch = false;
				}
				this.CheckRestoreScreenState();
			}
			else
			{
				this._allStop = true;
				this._cmdQueue.Enqueue(QCmds.RefreshAll);
			}
		}

		/// <summary>Saves the current state of the screen.</summary>
		public override void GetScreenState()
		{
			// Captures the focused control and the selected and focused rows of both grids so
			// SetScreenState can restore them on navigation back.
			LabMinScrState scrState = new LabMinScrState();

			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			PLCommon.GetSelNFocus(this._lbrView, "LbrMinCat", out scrState.SelLabMins, out scrState.FocusLabMin);
			PLCommon.GetSelNFocus(this._itemView, "ItemCode", out scrState.SelItms, out scrState.FocusItm);

			this._plPath.ScreenState = scrState;
		}

		/// <summary>Performs any special post-paste procedures.</summary>
		protected override void GridAfterPaste(Busi.Transfer.TransferContainerDoc pasteDoc)
		{
			// A paste can add groups, so the group list is rebuilt.
			this.BuildLbrMinList();
		}
		protected override bool GridCanCopy(GridView view)
		{
			// The group grid allows every clipboard action; other grids defer to the base.
			if (view == this._lbrView)
			{
				return true;
			}
			return base.GridCanCopy(view);
		}
		protected override bool GridCanCut(GridView view)
		{
			if (view == this._lbrView)
			{
				return true;
			}
			return base.GridCanCut(view);
		}
		protected override bool GridCanDelete(GridView view)
		{
			if (view == this._lbrView)
			{
				return true;
			}
			return base.GridCanDelete(view);
		}
		protected override bool GridCanDuplicate(GridView view)
		{
			if (view == this._lbrView)
			{
				return true;
			}
			return base.GridCanDuplicate(view);
		}
		protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
		{
			if (view == this._lbrView)
			{
				return true;
			}
			return base.GridCanPaste(view, pasteDoc);
		}
		protected override Busi.Transfer.TransferContainerDoc GridCopy(GridView view)
		{
			// Copy needs at least one selected row.
			if (view == this._lbrView && view.SelectedRowsCount > 0)
			{
				this._plDelegates.StatusMsg(Res.PL_CONTROLS_COPYING_LAB_MIN);
				return CopyLabMins(false);
			}
			return base.GridCopy(view);
		}
		protected override Busi.Transfer.TransferContainerDoc GridCut(GridView view)
		{
			if (view == this._lbrView)
			{
				this._plDelegates.StatusMsg(Res.PL_CONTROLS_CUTTING_LAB_MIN);
				// CopyLabMins copies the selection and then deletes it when the screen is
				// editable.
				return CopyLabMins(true);
			}
			return base.GridCut(view);
		}
		protected override bool GridDelete(GridView view)
		{
			if (view == this._lbrView)
			{
				this._plDelegates.StatusMsg(Res.PL_CONTROLS_DELETING_LAB_MIN);
				// Deletes directly through DelLbr rather than the queue and reports the action
				// handled.
				this.DelLbr();
				return true;
			}
			return base.GridDelete(view);
		}
		protected override bool GridDuplicate(GridView view)
		{
			if (view == this._lbrView)
			{
				this._plDelegates.StatusMsg(Res.PL_CONTROLS_DUPING_LAB_MIN);
				return DuplicateLabMins();
			}
			return base.GridDuplicate(view);
		}
		protected override void SetInheritedEvents()
		{
			// Attaches the base's sort, key and mouse handlers to both grids; the group view's
			// KeyDown is wired in the designer code instead.
			_itemView.BeforeSort += new EventHandler(GridView_BeforeSort);
			_itemView.EndSorting += new EventHandler(GridView_EndSorting);
			_itemView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);

			_itemTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
			_itemTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
			_itemTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
			_itemTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
			_lbrTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
			_lbrTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
			_lbrTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
			_lbrTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
		}

		/// <summary>Set the edit state.</summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();
			// The pad is enabled first and then each editor takes the read-only flag; EnableEdits
			// also disables add, delete and the radio buttons when read-only.
			this.EnableEdits(true);
			this._phase.Enabled = !this._readOnly;
			this._catEdit.Properties.ReadOnly = this._readOnly;
			this._catEdit.Properties.StyleController = this._readOnly ? _devROStyle : null;
			this._amntEdit.ReadOnly = this._readOnly;
			this._descEdit.ReadOnly = this._readOnly;
			this._selEdit.ReadOnly = this._readOnly;
		}

		/// <summary>Restores the previous screen state.</summary>
		public override void SetScreenState()
		{
			// A LabMinScrState restores grid selection, edit pad, items and focus; a plain
			// PLScrState restores only the focused control.
			if (this._plPath.ScreenState == null)
			{
				return;
			}
			if (this._plPath.ScreenState is LabMinScrState)
			{		
				LabMinScrState scrState = (LabMinScrState)this._plPath.ScreenState;

				string focusKey = scrState.FocusLabMin;
				string[] selKeys = scrState.SelLabMins;
				// A redo key replaces the focused key wherever it appears in the saved selection
				// and becomes the focus, then is cleared so it applies once.
				if (scrState.RedoKey != null && selKeys != null)
				{
					int len = selKeys.Length;
					for (int i = 0; i < len; i++)
					{
						if (selKeys[i] == focusKey)
						{
							selKeys[i] = scrState.RedoKey;
						}
					}
					focusKey = scrState.RedoKey;
					scrState.RedoKey = null;
				}
				PLCommon.SetSelNFocus(this._lbrView, "LbrMinCat", selKeys, focusKey);
				// Runs directly rather than queued, and the queue is cleared at the end to drop
				// work queued by the focus change.
				this.SetEdits();

				this.BuildItemList();
				PLCommon.SetSelNFocus(this._itemView, "ItemCode", scrState.SelItms, scrState.FocusItm);

				this.SetFocusControl(scrState.FocusCtl);
				this._cmdQueue.Clear();
			}
			else if (this._plPath.ScreenState is PLScrState)
			{
				PLScrState scrState = this._plPath.ScreenState as PLScrState;
				if (scrState != null)
				{
					this.SetFocusControl(scrState.FocusCtl);
				}
			}
		}

		/// <summary>Adds a new labor minimum group item.</summary>
		private void AddLbr()
		{
			// The new code starts as the current internal category plus "1"; for example category
			// "AB" gives "AB1".
			this.PrepareUndo();

			// Get the category.
			string code = this.GetCat() + "1";
			this._lbrView.ClearSelection();
			this._ctxt.ClosePrimary();
			this._lastRes = this._plDataMod.AddLbrMin(out this._ctxt._primary, code);

			// Check codes 1 through 10.
			for (int i = 0; this._lastRes != null && i < 10; i++)
			{
				// On each duplicate the data module's alternative code is tried next, up to ten
				// more tries after the first; for example, if "AB1" is taken, "AB2" might be
				// tried.
				if (this._lastRes._errorNumber == Busi.PLData.ContextResult.ErrorNumber.Duplicate)
				{
					code = ((Data.PLDoc.DuplicateException)this._lastRes._exception).AlternativeCode;
					this._lastRes = this._plDataMod.AddLbrMin(out this._ctxt._primary, code);
				}
			}

			// Add the new row.
			string cat;
			string sel;
			// A null result means the add succeeded; the group gets MIN_AMOUNT and a grid row
			// built from the pieces of the final code.
			if (this._lastRes == null)
			{
				Busi.PLData.LabMin_Context ctxt = this._plDataMod.GetLbrMin(this._ctxt._primary);
				ctxt.SetAmount(LaborMinimumGroups.MIN_AMOUNT);
				Core.Data.Item.ExtractCodePieces(code, out cat, out sel);
				this._lbrList.Add(
					new Data.ProjPLShared.LabMin(
						cat,
						sel,
						ctxt.Description,
						ctxt.Amount,
						true,	// Always assume the current labor minimum item is OP-able.
						true,	// Always assume the current labor minimum item is taxable.
						ctxt.ID));
			}
			else
			{
				string msgText = Res.PL_CONTROLS_CANT_ADD_LAB_MIN_GRP;
				MessageBoxOld.Warning(this.ParentForm, msgText);
				return;
			}
			// The list is rebound, the pad enabled and the new code selected and focused, then
			// focus moves to the category box for the next edit.
			if (this._lbrList.Count > 0)
			{
				this._lbrTable.DataSource = this._lbrList;
				this._lbrTable.RefreshDataSource();
				this.EnableEdits(true);
				PLCommon.SetSelNFocus(this._lbrView, this._lbrCode.FieldName, new string[1] {code}, code);
			}
			else
			{
				this.EnableEdits(false);
			}
			this.SetItemListText();
			this._catEdit.Focus();
			this._catEdit.SelectAll();
		}

		/// <summary>Fills the item list view.</summary>
		private void BuildItemList()
		{
			// _allStop is cleared only during the fill, so any handler that sets it ends the fill
			// early; it is set again afterwards.
			using (WaitIndicator wi = new WaitIndicator())
			{

				this._plDelegates.StatusMsg(Res.PL_CONTROLS_BUILDING_ITEM_LIST);
				this._ctxt.CloseSecondary();
				this._allStop = false;

				this.FillItemTable();

				this._allStop = true;
				this._plDelegates.StatusMsg("");
			}
		}

		private void BuildLbrMinList()
		{
			using (WaitIndicator wi = new WaitIndicator())
			{

				this._plDelegates.StatusMsg(Res.PL_CONTROLS_BUILDING_LAB_MIN_GROUP_LIST);
				// The current sort column, or the code column when none is sorted, is saved before
				// clearing and restored at the end so a reload keeps the user's sort.
				GridColumn col = (this._lbrView.SortedColumnCount == 0) ? this._lbrCode : this._lbrView.GetSortColumn(0);
				ColumnSortOrder sortOrder = col.SortOrder;
				PLCommon.ClearGridNData(this._lbrView);
				this._ctxt.ClosePrimary();

				// Sets _primary.
				this._lastRes = this._plDataMod.OpenLbrMin(out this._ctxt._primary, null, null);

				// Fill the _lbrList with current items.
				while (this._lastRes == null && this.PrimCtxt())
				{
					// Each group read from the data module is added with display codes and
					// description; the loop ends at the first non-null result.
					Busi.PLData.LabMin_Context ctxt = this._plDataMod.GetLbrMin(this._ctxt._primary);
					Interface.ITables.Translator t = this.Xm8State.Translator;
					string cat = ctxt.Category;
					this._lbrList.Add(new Data.ProjPLShared.LabMin(
						t.CatCodeToDisplay(cat),
						t.SelCodeToDisplay(cat, ctxt.Selector),
						t.ItemDescToDisplay(cat, ctxt.Selector, ctxt.Description),
						ctxt.Amount,
						ctxt.OPable,
						ctxt.Taxable,
						ctxt.ID));
					this._lastRes = this._plDataMod.OpenNext(ref this._ctxt._primary, null);
				}
				// An empty list disables the pad, which also clears its fields and the item grid.
				if (this._lbrList.Count > 0)
				{
					this._lbrTable.DataSource = this._lbrList;
					this.EnableEdits(true);
				}
				else
				{
					this.EnableEdits(false);
				}
				this._lbrTable.RefreshDataSource();

				// Set focus and select the first row if possible.
				if (this._lbrView.RowCount > 0)
				{
					// The focus handler is called directly for row 0 so the first group's context
					// opens and an edit-pad refresh is queued.
					this._lbrView_FocusedRowChanged(this._lbrView, new FocusedRowChangedEventArgs(0, 0));
					this._lbrView.SelectRow(0);
				}

				// Restore the previous sorted column.
				col.SortIndex = 0;
				col.SortOrder = sortOrder;
				this._plDelegates.StatusMsg("");
			}
		}
		private void ClearFields()
		{
			// Fields are blanked with _updateEdit set so no handler writes the empty values back.
			this._updateEdit = true;
			this._amntEdit.DoubleVal = 0;
			this._catEdit.Text = "";
			this._descEdit.Text = "";
			this._selEdit.Text = "";
			this._catEdit.Properties.LookUpData.KeyValue = null;
			this._itemList.Clear();
			this._itemTable.RefreshDataSource();
			this._updateEdit = false;
		}
		/// <summary>Copies selected rows from this screen.</summary>
		[NotNull]
		private Busi.Transfer.TransferContainerDoc CopyLabMins(bool cut)
		{
			// Rows are visited in descending handle order; each is translated to internal codes
			// and added to the transfer document, which carries the price list's currency.
			int[] rows = this._lbrView.GetSelectedRows();
			Array.Sort(rows);
			Array.Reverse(rows);
			int rowCount = rows.Length;

			Busi.Transfer.TransferContainerDoc pasteDoc = new Busi.Transfer.TransferContainerDoc();
			Busi.PL.PriceList pl = this._plDataMod.PL;
			pasteDoc.Currency = pl.PLDoc.PLInfo.Currency;
			Busi.Transfer.TransferMinimumsDoc mins = pasteDoc.Minimums;
			for (int i = 0; i < rowCount; i++)
			{
				Data.ProjPLShared.LabMin row = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(rows[i]);
				string cat = this.Xm8State.Translator.CatCodeFromDisplay(row.LbrMinCat);
				string sel = this.Xm8State.Translator.SelCodeFromDisplay(cat, row.Selector);
				mins.Add(pl, cat, sel);
			}
			// Deletes only when the screen is editable; the copy is returned either way.
			if (cut && !this._readOnly)
			{
				this.DelLbr();
			}
			return pasteDoc;
		}
		/// <summary>Deletes the selected labor minimum group.</summary>
		private void DelLbr()
		{
			this._ctxt.ClosePrimary();

			int[] selectedRows;
			int rowCount;
			int focusedRow;
			// Returns when there is no selection to delete.
			if (!PLCommon.GetGridSel(this._lbrView, out selectedRows, out rowCount, out focusedRow))
			{
				return;
			}		
			List<int> deletedRows = new List<int>();
			using (WaitIndicator wi = new WaitIndicator())
			{
				this.PrepareUndo();
				this._lbrView.ClearSelection();
				// Selection is cleared and focus moved to row 0 before deleting; the handles saved
				// above are still used to read each row.
				this._lbrView.FocusedRowHandle = 0;

				// Begin grouping transactions.
				this._plDataMod.UndoGroupBegin((rowCount > 1 || this._itemView.RowCount > 0));
				// The undo group flag is true when more than one group is deleted or the item grid
				// has rows; each group is reopened by internal code and then deleted through the
				// primary context.
				for (int i = 0; i < rowCount; i++)
				{
					Data.ProjPLShared.LabMin row = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(selectedRows[i]);

					string cat;
					string sel;
					Core.Data.Item.ExtractCodePieces(row.Key, out cat, out sel);
					cat = this.Xm8State.Translator.CatCodeFromDisplay(cat);
					sel = this.Xm8State.Translator.SelCodeFromDisplay(cat, sel);
					this._plDelegates.StatusMsg(Res.PL_CONTROLS_DELETING_LBR_MIN_GRP_(row.Key));
					this._lastRes = this._plDataMod.OpenLbrMin(out this._ctxt._primary, null, Core.Data.Item.BuildCode(cat, sel));
					this._plDataMod.DeleteCurrent(ref this._ctxt._primary);
					deletedRows.Add(selectedRows[i]);
				}
				this._plDataMod.UndoGroupEnd();
				this._plDelegates.StatusMsg(Res.PL_CONTROLS_REFRESHING);
				// After all deletions the navigation nodes refresh and PostDelSel adjusts the
				// selection from the saved focus and deleted handles; an empty grid disables the
				// pad.
				this._plDelegates.RefreshNodes(RefNodes.AllItems);
				PLCommon.PostDelSel(this._lbrView, focusedRow, deletedRows);
				if (this._lbrView.RowCount == 0)
				{
					this.EnableEdits(false);
					this.SetItemListText();
				}
				this._plDelegates.StatusMsg("");
			}
		}
		private bool DuplicateLabMins()
		{
			bool ret = false;
			string lastDup = "";
			int[] rows = this._lbrView.GetSelectedRows();
			int rowCount = rows.Length;

			List<string> keys = new List<string>();
			this.PrepareUndo();
			// The undo group flag is true for twenty or more rows; each new code is collected so
			// all copies end selected, with focus on the last.
			this._plDataMod.UndoGroupBegin(rowCount >= 20);
			this._lbrView.ClearSelection();
			this._ctxt.ClosePrimary();
			for (int i = 0; i < rowCount; i++)
			{
				Data.ProjPLShared.LabMin row = this._lbrView.GetRow(rows[i]) as Data.ProjPLShared.LabMin;
				if (row == null)
				{
					continue;
				}
				Interface.ITables.Translator t = this.Xm8State.Translator;
				string cat = t.CatCodeFromDisplay(row.LbrMinCat);
				string sel = t.SelCodeFromDisplay(cat, row.Selector);
				this._lastRes = this._plDataMod.DuplicateLbrMin(Core.Data.Item.BuildCode(cat, sel), out lastDup);
				// A null result means the copy exists, and its row reuses the source row's
				// description, amount, flags and ID under the new code; a failure warns and moves
				// on to the next row.
				if (this._lastRes == null)
				{
					keys.Add(lastDup);
					Core.Data.Item.ExtractCodePieces(lastDup, out cat, out sel);
					sel = t.SelCodeToDisplay(cat, sel);
					cat = t.CatCodeToDisplay(cat);
					this._lbrList.Add(new Data.ProjPLShared.LabMin(cat, sel, row.Description, row.Amount, row.OP, row.Taxable, row.ID));
					ret = true;
				}
				else
				{
					MessageBoxOld.Warning(this.ParentForm, Res.PL_CONTROLS_CANT_DUP_LAB_MIN(row.LbrMinCat));
				}
			}
			this._plDataMod.UndoGroupEnd();
			if (ret)
			{
				this._lbrTable.RefreshDataSource();
				this._lbrView.LayoutChanged();
				PLCommon.SetSelNFocus(this._lbrView, this._lbrCode.FieldName, keys.ToArray(), lastDup);
			}
			return ret;
		}
		/// <summary>Edit the focused item record.</summary>
		private void EditItem()
		{
			// Without an open item context there is nothing to open, so the button is disabled.
			if (!this.SecCtxt())
			{
				this._editItem.Enabled = false;
				return;
			}
			using (Busi.PLData.PL_DataPath dataPath = ((Busi.PLData.BaseContext)this._plDataMod.GetItm(this._ctxt._secondary)).GetDataPath())
			{
				// The screen is marked dying before navigating so queued commands are dropped; the
				// data path is disposed after Navigate returns.
				this.Die();
				this._plDelegates.Navigate(new PLPath(this._plDataMod, dataPath, ScreenType.Item));
			}
		}
		private void EnableEdits(bool enable)
		{
			// Pad editors follow enable directly; add depends only on read-only state; delete and
			// the radio buttons need both enable and an editable screen. Disabling also clears the
			// fields.
			this._amntEdit.Enabled = enable;
			this._catEdit.Enabled = enable;
			this._descEdit.Enabled = enable;
			this._selEdit.Enabled = enable;
			this._addLbr.Enabled = !this._readOnly;
			this._deleteLbr.Enabled = (this._readOnly) ? false : enable;
			this._opNon.Enabled = (this._readOnly) ? false : enable;
			this._opUse.Enabled = (this._readOnly) ? false : enable;
			this._taxExempt.Enabled = (this._readOnly) ? false : enable;
			this._taxTaxable.Enabled = (this._readOnly) ? false : enable;
			this._itemGSearch.Enabled = enable;
			this._itemTable.Enabled = enable;
			this._editItem.Enabled = enable;

			if (!enable)
			{
				this.ClearFields();
			}
			this._editsEnabled = enable;
		}
		private void EnableItemControls(bool enable)
		{
			// Touches only the item search, grid and edit button; FillItemTable sets these by
			// whether any items were found.
			this._itemGSearch.Enabled = enable;
			this._itemTable.Enabled = enable;
			this._editItem.Enabled = enable;
		}
		private void FillItemTable()
		{
			Interface.ITables.Translator t = this.Xm8State.Translator;
			PLCommon.ClearGridNData(this._itemView);
			// With no focused group or an empty category, the item controls are disabled and
			// nothing is read.
			if (this._lbrRow == null || string.IsNullOrEmpty(_lbrRow.LbrMinCat))
			{
				this.EnableItemControls(false);
				return;
			}

			DateTime prev = DateTime.Now;
			TimeSpan maxElapsed = new TimeSpan(0, 0, 0, 0, 500);
			Busi.PLData.Itm_Filter filter;
			// Opens the items that belong to the focused group's ID; the filter returned here goes
			// to each OpenNextItm call.
			this._lastRes = this._plDataMod.OpenLbrMinItm(out this._ctxt._temp, null, null, out filter, this._lbrRow.ID);
			System.Windows.Forms.Application.DoEvents();
			// NotFound results skip a record without ending the scan; any other result, or
			// _allStop, ends it.
			while ( (this.TmpCtxt() || (this._lastRes != null && this._lastRes._errorNumber == Busi.PLData.ContextResult.ErrorNumber.NotFound)) && !this._allStop)
			{
				// FOUND
				if (this.TmpCtxt())
				{
					Busi.PLData.Itm_Context row = this._plDataMod.GetItm(this._ctxt._temp);
					// Set record information based on the indexed item record.
					string cat = row.Cat;
					string unit = row.Unit;
					this._itemList.Add(
						new Data.ProjPLShared.LabMinItem(
							t.CatCodeToDisplay(cat),
							t.SelCodeToDisplay(cat, row.Sel),
							t.UnitCodeToDisplay(unit),
							t.ItemDescToDisplay(cat, row.Sel, row.Desc),
							row.Price));
				}

				// NEXT
				// Go to the next available item record.
				this._lastRes = this._plDataMod.OpenNextItm(ref this._ctxt._temp, filter);
				DateTime now = DateTime.Now;
				TimeSpan elapsed = now - prev;
				// Every half second of scanning, the partial list is bound and messages are pumped
				// so the grid shows progress and clicks can set _allStop.
				if (elapsed > maxElapsed)
				{
					if (this._itemList.Count > 0)
					{
						this._itemTable.DataSource = this._itemList;
					}
					this._itemTable.RefreshDataSource();
					System.Windows.Forms.Application.DoEvents();
					prev = now;
				}
			}
			this._ctxt.CloseTemp();

			// A stopped or dying scan leaves the item controls as they were and skips the focus
			// step.
			if (this._allStop || this._die)
			{
				return;
			}
			if (this._itemList.Count > 0)
			{
				this._itemTable.DataSource = this._itemList;
				this.EnableItemControls(true);
			}
			else
			{
				this.EnableItemControls(false);
			}
			this._itemTable.RefreshDataSource();
			if (this._itemList.Count > 0)
			{
				// The handler is called directly for the first row so its item context opens for
				// EditItem.
				this._itemView.MoveFirst();
				int handle = this._itemView.FocusedRowHandle;
				_itemView_FocusedRowChanged(this, new FocusedRowChangedEventArgs(handle, handle));
				this._itemView.SelectRow(handle);
			}
		}
		[NotNull]
		private string GetCat()
		{
			string desc;
			// Internal category code, with the description discarded.
			return this.GetCat(out desc, true);
		}
		[NotNull]
		private string GetCat([CanBeNull] out string desc, bool translate)
		{
			// KeyValue holds a display code; with none chosen, the first category in _cats is used
			// with an empty description.
			string cat = this._catEdit.Properties.LookUpData.KeyValue as string;
			if (cat == null)
			{
				Data.ProjPLShared.SmCat smCat;
				// The sorted list is keyed by internal code, while the stored SmCat holds the
				// display form, so this fallback also gives the display code, translated below
				// when requested.
				this._cats.GetByIndex(0, out smCat);
				cat = smCat.CatCode;
				desc = "";
			}
			else
			{
				string key = this.Xm8State.Translator.CatCodeFromDisplay(cat);
				// The lookup uses the internal code because _cats is keyed by it; an unknown code
				// gives an empty description.
				desc = (this._cats.ContainsKey(key) ? this._cats[key].Description : string.Empty);
			}
			if (translate)
			{
				cat = this.Xm8State.Translator.CatCodeFromDisplay(cat);
			}
			return cat;
		}
		private void RefreshCats()
		{
			// Both collections are rebuilt from the data module in read order, then the list is
			// bound to the drop-down.
			this._cats.Clear();
			this._dsCats.Clear();
			this._lastRes = this._plDataMod.OpenCat(out this._ctxt._temp, null, null);
			while (this._lastRes == null && this.TmpCtxt())
			{
				Busi.PLData.Cat_Context cat = this._plDataMod.GetCat(this._ctxt._temp);
				Data.ProjPLShared.SmCat smCat = new Data.ProjPLShared.SmCat(this.Xm8State.Translator.CatCodeToDisplay(cat.Cat), this.Xm8State.Translator.CatDescToDisplay(cat.Cat, cat.Desc));
				this._cats.Add(cat.Cat, smCat);
				this._dsCats.Add(smCat);
				this._lastRes = this._plDataMod.OpenNext(ref this._ctxt._temp, null);
			}
			this._catEdit.Properties.LookUpData.DataSource = this._dsCats;
		}
		private void ResetFocus()
		{
			if (this._focus == null)
			{
				return;
			}
			this._focus = null;
		}

		// Sets the column heading names.
		private void SetColumnHeadings()
		{
			// the PriceList grid headings
			this._itemCode.Caption = Res.PLC_CH_CODE;
			// Headings come from localized resources; the drop-down's list fields are found by
			// field name.
			this._itemDesc.Caption = Res.PLC_CH_DESC;
			this._itemUnit.Caption = Res.PLC_CH_UNIT;
			this._itemPrice.Caption = Res.PLC_CH_UNIT_PRICE;

			// the LbrMinGrp grid headings
			this._lbrAmount.Caption = Res.PLC_CH_LBR_MIN_AMNT;
			this._lbrCode.Caption = Res.PLC_CH_CODE;
			this._lbrDesc.Caption = Res.PLC_CH_DESC;
			this._catEdit.Properties.LookUpData.ListFields["CatCode"].Caption = Res.PLC_CH_CODE;
			this._catEdit.Properties.LookUpData.ListFields["Description"].Caption = Res.PLC_CH_DESC;
		}

		/// <summary>Fill the edit pad with the item data from the low level selected.</summary>
		private void SetEdits()
		{
			// With no groups or no open group, _lbrRow is cleared and the pad is disabled if it
			// was enabled.
			if (this._lbrList.Count == 0 || !this.PrimCtxt())
			{
				this._lbrRow = null;
				if (this._editsEnabled)
				{
					this.EnableEdits(false);
				}
				return;
			}
			this._lbrRow = (Data.ProjPLShared.LabMin)this._lbrView.GetRow(this._lbrView.FocusedRowHandle);
			if (this._lbrRow == null)
			{
				return;
			}
			if (!this._editsEnabled)
			{
				this.EnableEdits(true);
			}
			// All writes below run with _updateEdit set so filling the pad sends nothing back to
			// the data module; the amount is compared with CompareDoubles and written only when it
			// differs.
			this._updateEdit = true;

			if (Core.Sys.SysMath.CompareDoubles(this._amntEdit.DoubleVal, this._lbrRow.Amount) != 0)
			{
				this._amntEdit.DoubleVal = this._lbrRow.Amount;
			}
			if (this._catEdit.Text != null && this._catEdit.Text != this._lbrRow.LbrMinCat)
			{
				this._catEdit.Text = this._lbrRow.LbrMinCat;
			}
			if (_descEdit != null && _descEdit.Text != this._lbrRow.Description)
			{
				this._descEdit.Text = this._lbrRow.Description;
			}
			if (this._selEdit != null && this._selEdit.Text != this._lbrRow.Selector)
			{
				this._selEdit.Text = this._lbrRow.Selector;
			}
			this._descEdit.Text = this._lbrRow.Description;
			// Both buttons of each pair are set from the row's flags.
			this._opUse.Checked = this._lbrRow.OP;
			this._opNon.Checked = !this._lbrRow.OP;
			this._taxTaxable.Checked = this._lbrRow.Taxable;
			this._taxExempt.Checked = !this._lbrRow.Taxable;

			// Set the phase combo.
			Busi.PLData.LabMin_Context ctxt = this._plDataMod.GetLbrMin(this._ctxt._primary);
			if (ctxt != null)
			{
				int ind;
				// The group's stored phase ID is mapped to a combo index.
				this._plDataMod.LookupPhaseIndex(ctxt.Phase, out ind);
				this._phase.SelectedIndex = ind;
			}
			this._updateEdit = false;
			this.SetItemListText();
			this.ResetFocus();
		}

		/// <summary>Sets the description text for the item list table.</summary>
		private void SetItemListText()
		{
			// With no category chosen, both captions are empty; otherwise they name the focused
			// group's key.
			bool nullKey = this._catEdit.Properties.LookUpData.KeyValue == null ||
				this._catEdit.Properties.LookUpData.KeyValue.ToString().Length == 0;
			this._itemLbl.Text = (nullKey) ? string.Empty : Res.PL_CONTROLS_ITEMS_IN_LABOR_MIN_GROUP(this._lbrRow.Key);
			this._itemTable.Text = this._itemLbl.Text;
		}
		private void SetMaxes()
		{
			this._selEdit.MaxLength = 10;
			this._descEdit.MaxLength = 256;
		}

		/// <summary>Populates the phase combo.</summary>
		private void SetPhases()
		{
			this._phase.Items.Clear();
			// Choice 0 is kept as returned, and entries from index 1 on are translated with the
			// phase ID at the same index; with three choices, indexes 1 and 2 are translated.
			string[] ch = this._plDataMod.GetPhaseChoices(false);
			if (ch == null)
			{
				return;
			}
			int len = ch.Length;
			for (int i = 1; i < len; i++)
			{
				string c = ch[i];
				int[] ii = this._plDataMod.GetPhaseIDs(true);
				ch[i] = this.Xm8State.Translator.PhaseDescToDisplay(ii[i], c);
			}
			foreach (string s in ch)
			{
				this._phase.Items.Add(s);
			}
		}
		#endregion
	}
}
