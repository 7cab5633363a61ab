/*
 * Runs the price-list category screen. The top grid lists categories, the edit pad below shows the
 * focused one's code, description, flags and distribution percentages, and the bottom grid lists
 * that category's items. Buttons, keys, double-clicks and row focus changes mostly set _allStop
 * and enqueue a QCmds value. Cat_Idle later calls DoCmds, which runs one command. Pad edits are
 * written straight through the primary context opened on the focused category and mirrored into
 * its Cat row, while _updateEdit stops that write-back whenever the code itself fills the
 * controls. Initialize must be called after construction, and no data loads until the queued
 * RefreshAll runs.
 */
namespace Ixrerio.UI.PLControls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Views.Grid;

	using Core.Sys;
	using Core.UI;
	using Core.UI.Extended;
	using Core.Interface.ITables;

	using Ixrerio.Data;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Interface.ITables;

	using Ixrerio.Busi.PLData;
	using Ixrerio.Busi.PL;
	using Ixrerio.Busi.Monetary;
	using Ixrerio.Busi.Transfer;

	public class Category : PLScreen
	{
		#region Fields

		/// <summary>
		/// Rows bound to the category grid. BuildCatList, AddCat and DuplicateCats append to it,
		/// and Dispose empties and drops it.
		/// </summary>
		private List<Cat> _catList;
		
		/// <summary>
		/// Rows bound to the item grid for the focused category, appended by FillItemTable and
		/// emptied by ClearFields.
		/// </summary>
		private List<CatItem> _itemList;

		/// <summary>
		/// Pending QCmds values. DoCmds runs only the oldest entry and discards the rest, so a
		/// burst of requests collapses to one.
		/// </summary>
		private Queue _cmdQueue;

		private System.Windows.Forms.TextBox _descEdit;
		private System.Windows.Forms.Label _descriptionLbl;
		private System.Windows.Forms.TextBox _codeEdit;
		private System.Windows.Forms.Label _codeLbl;
		private System.Windows.Forms.Button _editItem;
		private System.Windows.Forms.Label _itemLbl;
		private DevExpress.XtraGrid.GridControl _itemTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _itemView;
        private DevExpress.XtraGrid.Columns.GridColumn _itemSel;
		private DevExpress.XtraGrid.Columns.GridColumn _itemDesc;
		private DevExpress.XtraGrid.Columns.GridColumn _itemPrice;
		private DevExpress.XtraGrid.Columns.GridColumn _catCode;
		private DevExpress.XtraGrid.Columns.GridColumn _catDesc;
        private Core.UI.NoFlickerGroupBox _miscGrp;
        private CalcBox _labor;
        private CalcBox _material;
        private CalcBox _equipment;
        private CalcBox _market;
        private DevExpress.XtraGrid.GridControl _catTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _catView;
        private System.Windows.Forms.Button _deleteCat;
		private System.Windows.Forms.Button _addCat;
		private System.Windows.Forms.CheckBox _ignorePrint;
		private System.Windows.Forms.CheckBox _taxable;
		private System.Windows.Forms.CheckBox _op;
		private System.Windows.Forms.Label _distLbl;
		private System.Windows.Forms.Button _deleteItem;
        private System.Windows.Forms.Label _mcLbl;
        private System.Windows.Forms.Label _equLbl;
        private System.Windows.Forms.Label _matLbl;
        private System.Windows.Forms.Label _labLbl;
        private DevExpress.XtraGrid.Columns.GridColumn _itemUnit;
        
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// True while this code writes into the pad controls, so their TextChanged and
		/// CheckedChanged handlers return without writing the value back to the data.
		/// </summary>
		private bool _updateEdit;
		/// <summary>
		/// Rows that fit in each grid, recomputed on resize as height / 17 - 1, and passed to
		/// ProcessEPKey with the category view.
		/// </summary>
		private int _catPageRows;
		private int _itemPageRows;

		// The last key processed in the code edit, used to invert the selection on backspace.
		private Keys _lastCodeKey;
		/// <summary>
		/// Display code last accepted for the focused category. It is restored when an invalid name
		/// is typed, and ChangeCat receives it as the old code.
		/// </summary>
		private string _lastCode;
		/// <summary>
		/// Selection length left in the code edit after the last accepted change. The backspace
		/// path in _codeEdit_TextChanged uses it to trim a suggested code.
		/// </summary>
		private int _lastSelLength;

		/// <summary>
		/// Set by Misc_KeyDown to the check box that took the key, cleared by ResetFocus.
		/// </summary>
		private Control _focus;

		/// <summary>
		/// Cat row of the focused category, which the pad handlers update to match what they wrote
		/// to the data.
		/// </summary>
		private Cat _catRow;
        private GridSearchField _catGSearch;
        private GridSearchField _itemGSearch;
        /// <summary>
        /// Last state passed to EnableEdits, so SetEdits toggles the controls only when the state
        /// actually changes.
        /// </summary>
        private bool _editsEnabled;
		/// <summary>
		/// One-shot flag: the first completed full refresh puts focus in the category search box
		/// and then clears it.
		/// </summary>
		private bool _focusSearch;

		#endregion Fields

		#region Constructor / Initializers / Dispose

		/// <summary>
		/// Builds the controls; Initialize still has to be called before the screen holds any data.
		/// </summary>
		public Category ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    Core.UI.LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Routes both grids and the item view through the shared key and mouse handlers, so the
		/// Return override in Grid_ProcessGridKey sees item-grid keys. The category view's KeyDown
		/// is wired in InitializeComponent instead.
		/// </summary>
		protected override void SetInheritedEvents()
		{
            _itemView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
            _itemView.EndSorting += new EventHandler(GridView_EndSorting);
            _itemView.BeforeSort += new EventHandler(GridView_BeforeSort);

			_itemTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
            _itemTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
            _itemTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
            _itemTable.MouseDown += new MouseEventHandler(Grid_MouseDown);

            _catTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
            _catTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
            _catTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
            _catTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
		}

		/// <summary>
		/// Order matters: the base runs first, the lists and queue are created before anything can
		/// enqueue, and RefreshAll is queued last. Loading then happens on idle rather than here.
		/// </summary>
		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);
			SetColumnHeadings();

			_catList = new List<Cat>();
			_itemList = new List<CatItem>();

			_cmdQueue = new Queue();

			// Starts with a key other than Back, so the backspace trimming in
			// _codeEdit_TextChanged cannot fire before a real key is recorded.
			_lastCodeKey = Keys.KeyCode;
			_lastCode = String.Empty;
			_lastSelLength = 0;

			_editsEnabled = true;

			// for toggling O&P on category screens
			if (xm8State.IsAvailable(AvailableEnum.PL_EWD2_STYLE))
			{
				_op.Text = RS.EWD2_M_M;
			}

            SetMaxes();
			
			// handle readonly
			SetReadOnly();

			// The tags set here drive the switches in Dist_TextChanged and Misc_CheckedChanged,
			// which cast Tag to CatDist or CatCheck.
			TagEm();
			MiscUI.AlignControls(_labor, new Control[] { _labLbl }, AlignType.Below);
            MiscUI.AlignControls(_market, new Control[] { _mcLbl }, AlignType.Below);
			
			// The first pass of RefreshAll through GetFreshData only sets _allStop and queues
			// RefreshAll again; the second pass builds the list and, with this flag, focuses the
			// search box.
			_focusSearch = true;
			_cmdQueue.Enqueue(QCmds.RefreshAll);
		}

		private void SetColumnHeadings()
		{
			_catCode.Caption = RS.PLC_CH_CODE;
			_catDesc.Caption = RS.PLC_CH_DESC;
			_itemSel.Caption = RS.PLC_CH_CODE;
			_itemDesc.Caption = RS.PLC_CH_DESC;
            _itemUnit.Caption = RS.PLC_CH_UNIT;
			_itemPrice.Caption = RS.PLC_CH_UNIT_PRICE;
		}

		/// <summary>
		/// The code and description edits and the three distribution boxes stay enabled but become
		/// read-only. EnableEdits(true) disables the check boxes and the add and delete buttons
		/// when _readOnly is set.
		/// </summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();
			EnableEdits(true);

			_codeEdit.ReadOnly = _readOnly;
			_descEdit.ReadOnly = _readOnly;

			_labor.ReadOnly = _readOnly;
			_material.ReadOnly = _readOnly;
			_equipment.ReadOnly = _readOnly;
		
			// the check boxes are disabled for readonly inside of EnableEdits()
		}

	    /// <summary>
	    /// Copy, paste and delete are allowed on the category grid, duplicate is not, and the item
	    /// grid falls through to the base rules.
	    /// </summary>
	    protected override bool GridCanCopy(GridView view)
	    {
            if (view == _catView)
                return true;

            return base.GridCanCopy(view);
	    }

	    protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
	    {
            if (view == _catView)
                return true;

            return base.GridCanPaste(view, pasteDoc);
	    }

	    protected override bool GridCanDelete(GridView view)
	    {
            if (view == _catView)
                return true;

            return base.GridCanDelete(view);
	    }

	    protected override bool GridCanDuplicate(GridView view)
	    {
            if (view == _catView)
                return false;
			
            return base.GridCanDuplicate(view);
	    }

	    /// <summary>
	    /// Category copies become a TransferContainerDoc built by CopyCats; any other grid uses the
	    /// base behaviour.
	    /// </summary>
	    protected override TransferContainerDoc GridCopy(GridView view)
	    {
            if (view == _catView)
            {
				_plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_CAT);
                return CopyCats(false);
            }

            return base.GridCopy(view);
	    }

	    /// <summary>
	    /// Same as copy, except CopyCats deletes the selected categories after copying them, unless
	    /// the screen is read-only.
	    /// </summary>
	    protected override TransferContainerDoc GridCut(GridView view)
	    {
            if (view == _catView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_CAT);
				return CopyCats(true);
            }

            return base.GridCut(view);
	    }

	    /// <summary>
	    /// Category deletion runs DelCat at once instead of queueing DelPrimary.
	    /// </summary>
	    protected override bool GridDelete(GridView view)
	    {
            if (view == _catView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_CAT);
                DelCat();
                return true;
            }

            return base.GridDelete (view);
	    }

	    protected override bool GridDuplicate(GridView view)
	    {
            return base.GridDuplicate(view);
	    }

	    /// <summary>
	    /// Rebuilds the category grid from the data module so pasted categories show up, whichever
	    /// grid received the paste.
	    /// </summary>
	    protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
	    {
			BuildCatList();
	    }

		/// <summary>
		/// Idle is unhooked whether or not disposing is set, so Cat_Idle cannot start queued work
		/// on a control being torn down. The remaining detach calls mirror handlers wired in
		/// InitializeComponent and SetInheritedEvents.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Idle -= new EventHandler(Cat_Idle);
			
			if (disposing)
			{
				if (_equipment != null)
				    _equipment.TextChanged -= new EventHandler(Dist_TextChanged);
                if (_material != null)
                    _material.TextChanged -= new EventHandler(Dist_TextChanged);
                if (_labor != null)
					_labor.TextChanged -= new EventHandler(Dist_TextChanged);
                
                if (_ignorePrint != null)
				{
					_ignorePrint.KeyDown -= new KeyEventHandler(Misc_KeyDown);
					_ignorePrint.CheckedChanged -= new EventHandler(Misc_CheckedChanged);
				}
				if (_taxable != null)
				{
					_taxable.KeyDown -= new KeyEventHandler(Misc_KeyDown);
					_taxable.CheckedChanged -= new EventHandler(Misc_CheckedChanged);
				}
				if (_op != null)
				{
					_op.KeyDown -= new KeyEventHandler(Misc_KeyDown);
					_op.CheckedChanged -= new EventHandler(Misc_CheckedChanged);
				}

				if (_descEdit != null)
				{
					_descEdit.KeyDown -= new KeyEventHandler(_descEdit_KeyDown);
					_descEdit.TextChanged -= new EventHandler(_descEdit_TextChanged);
				}
				if (_codeEdit != null)
				{
					_codeEdit.KeyDown -= new KeyEventHandler(_codeEdit_KeyDown);
					_codeEdit.KeyPress -= new KeyPressEventHandler(_codeEdit_KeyPress);
					_codeEdit.TextChanged -= new EventHandler(_codeEdit_TextChanged);
				}
                
                if (_editItem != null)
				{
					_editItem.Click -= new EventHandler(_editItem_Click);
				}
				if (_itemTable != null)
				{
					_itemTable.Resize -= new EventHandler(_itemTable_Resize);
					_itemTable.ProcessGridKey -= new KeyEventHandler(Grid_ProcessGridKey);
				}
				if (_itemView != null)
				{
					_itemView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(_itemView_FocusedRowChanged);
					_itemView.KeyDown -= new KeyEventHandler(Grid_ProcessGridKey);
					_itemView.MouseDown -= new MouseEventHandler(_itemView_MouseDown);
					_itemView.EndSorting -= new EventHandler(GridView_EndSorting);
    				_itemView.BeforeSort -= new EventHandler(GridView_BeforeSort);
				    _itemView.SelectionChanged -= new DevExpress.XtraGrid.SelectionChangedEventHandler(_itemView_SelectionChanged);
				}

                if (_deleteCat != null)
				{
					_deleteCat.Click -= new EventHandler(_deleteCat_Click);
				}	
				if (_addCat != null)
				{
					_addCat.Click -= new EventHandler(_addCat_Click);
				}

				if (_catTable != null)
					_catTable.Resize -= new EventHandler(_catTable_Resize);
				if (_catView != null)
					_catView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(_catView_FocusedRowChanged);

				if (_deleteItem != null)
				{
					_deleteItem.Click -= new EventHandler(_deleteItem_Click);
				}

				if( components != null )
					components.Dispose();

				if (_catList != null) {
					_catList.Clear();
					_catList = null;
				}
				if (_itemList != null) {
					_itemList.Clear();
					_itemList = null;
				}
			}
            base.Dispose( disposing );
		}

		#endregion Constructor / Initializers / Dispose

		#region Designer

		/// <summary>
		/// Designer layout: creates the pad, both grids and their search fields. It also configures
		/// editors inherited from the base (_textEdit, _rateEdit, _dollarEdit, _textROEdit,
		/// _checkEdit) and wires the pad handlers and the Idle event. _market is created disabled
		/// because SetEdits and Dist_TextChanged compute its value rather than taking it from
		/// input. All four distribution boxes are limited to whole numbers from 0 to 100.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.Resources.ResourceManager(typeof(Category));
            this._miscGrp = new Core.UI.NoFlickerGroupBox();
            this._market = new CalcBox();
            this._equipment = new CalcBox();
            this._material = new CalcBox();
            this._labor = new CalcBox();
            this._mcLbl = new System.Windows.Forms.Label();
            this._equLbl = new System.Windows.Forms.Label();
            this._matLbl = new System.Windows.Forms.Label();
            this._labLbl = new System.Windows.Forms.Label();
            this._distLbl = new System.Windows.Forms.Label();
            this._ignorePrint = new System.Windows.Forms.CheckBox();
            this._taxable = new System.Windows.Forms.CheckBox();
            this._op = new System.Windows.Forms.CheckBox();
            this._descEdit = new System.Windows.Forms.TextBox();
            this._descriptionLbl = new System.Windows.Forms.Label();
            this._codeEdit = new System.Windows.Forms.TextBox();
            this._codeLbl = new System.Windows.Forms.Label();
            this._editItem = new System.Windows.Forms.Button();
            this._itemLbl = new System.Windows.Forms.Label();
            this._itemTable = new DevExpress.XtraGrid.GridControl();
            this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._itemSel = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this._deleteCat = new System.Windows.Forms.Button();
            this._addCat = new System.Windows.Forms.Button();
            this._catTable = new DevExpress.XtraGrid.GridControl();
            this._catView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._catCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this._catDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._deleteItem = new System.Windows.Forms.Button();
            this._catGSearch = new GridSearchField();
            this._itemGSearch = new GridSearchField();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this._miscGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._catTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._catView)).BeginInit();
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
            this._checkEdit.Properties.CheckAlign = ((DevExpress.XtraEditors.Controls.CheckAlignStyles)(1));
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(623, 431);
            this._placeHolder.Name = "_placeHolder";
            // 
            // _miscGrp
            // 
            this._miscGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
            this._miscGrp.ContextMenu = _emptyMenu;
            this._miscGrp.Controls.Add(this._market);
            this._miscGrp.Controls.Add(this._equipment);
            this._miscGrp.Controls.Add(this._material);
            this._miscGrp.Controls.Add(this._labor);
            this._miscGrp.Controls.Add(this._mcLbl);
            this._miscGrp.Controls.Add(this._equLbl);
            this._miscGrp.Controls.Add(this._matLbl);
            this._miscGrp.Controls.Add(this._labLbl);
            this._miscGrp.Controls.Add(this._distLbl);
            this._miscGrp.Controls.Add(this._ignorePrint);
            this._miscGrp.Controls.Add(this._taxable);
            this._miscGrp.Controls.Add(this._op);
            this._miscGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._miscGrp.Location = new System.Drawing.Point(7, 156);
            this._miscGrp.Name = "_miscGrp";
            this._miscGrp.Size = new System.Drawing.Size(617, 78);
            this._miscGrp.TabIndex = 8;
            this._miscGrp.TabStop = false;
            this._miscGrp.Text = "Miscellaneous Items";
            // 
            // _market
            // 
            this._market.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._market.ContextMenu = _emptyMenu;
            this._market.Enabled = false;
            this._market.EvaluationHandler = null;
            this._market.Format = Core.MP.Model.CalcBoxFormat.Number;
            this._market.Formulas = null;
            this._market.Functions = null;
            this._market.ListData = null;
            this._market.Location = new System.Drawing.Point(520, 48);
            this._market.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._market.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._market.Name = "_market";
            this._market.NoParensOnFunctions = false;
            this._market.NumDecPlaces = 0;
            this._market.NumDigits = 3;
            this._market.ShowCalcButton = false;
            this._market.Size = new System.Drawing.Size(62, 25);
            this._market.TabIndex = 11;
            this._market.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._market.VarButtons = null;
            // 
            // _equipment
            // 
            this._equipment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._equipment.ContextMenuStrip = _textBoxMenu;
            this._equipment.EvaluationHandler = null;
            this._equipment.Format = Core.MP.Model.CalcBoxFormat.Number;
            this._equipment.Formulas = null;
            this._equipment.Functions = null;
            this._equipment.ListData = null;
            this._equipment.Location = new System.Drawing.Point(412, 48);
            this._equipment.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._equipment.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._equipment.Name = "_equipment";
            this._equipment.NoParensOnFunctions = false;
            this._equipment.NumDecPlaces = 0;
            this._equipment.NumDigits = 3;
            this._equipment.ShowCalcButton = false;
            this._equipment.Size = new System.Drawing.Size(62, 25);
            this._equipment.TabIndex = 9;
            this._equipment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._equipment.VarButtons = null;
            this._equipment.TextChanged += new System.EventHandler(this.Dist_TextChanged);
            // 
            // _material
            // 
            this._material.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._material.ContextMenuStrip = _textBoxMenu;
            this._material.EvaluationHandler = null;
            this._material.Format = Core.MP.Model.CalcBoxFormat.Number;
            this._material.Formulas = null;
            this._material.Functions = null;
            this._material.ListData = null;
            this._material.Location = new System.Drawing.Point(304, 48);
            this._material.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._material.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._material.Name = "_material";
            this._material.NoParensOnFunctions = false;
            this._material.NumDecPlaces = 0;
            this._material.NumDigits = 3;
            this._material.ShowCalcButton = false;
            this._material.Size = new System.Drawing.Size(62, 25);
            this._material.TabIndex = 7;
            this._material.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._material.VarButtons = null;
            this._material.TextChanged += new System.EventHandler(this.Dist_TextChanged);
            // 
            // _labor
            // 
            this._labor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._labor.ContextMenuStrip = _textBoxMenu;
            this._labor.EvaluationHandler = null;
            this._labor.Format = Core.MP.Model.CalcBoxFormat.Number;
            this._labor.Formulas = null;
            this._labor.Functions = null;
            this._labor.ListData = null;
            this._labor.Location = new System.Drawing.Point(196, 48);
            this._labor.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._labor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._labor.Name = "_labor";
            this._labor.NoParensOnFunctions = false;
            this._labor.NumDecPlaces = 0;
            this._labor.NumDigits = 3;
            this._labor.ShowCalcButton = false;
            this._labor.Size = new System.Drawing.Size(62, 25);
            this._labor.TabIndex = 5;
            this._labor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._labor.VarButtons = null;
            this._labor.TextChanged += new System.EventHandler(this.Dist_TextChanged);
            // 
            // _mcLbl
            // 
            this._mcLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._mcLbl.AutoSize = true;
            this._mcLbl.ContextMenu = this._emptyMenu;
            this._mcLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mcLbl.Location = new System.Drawing.Point(505, 31);
            this._mcLbl.Name = "_mcLbl";
            this._mcLbl.Size = new System.Drawing.Size(99, 16);
            this._mcLbl.TabIndex = 10;
            this._mcLbl.Text = "Market Conditions:";
            this._mcLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _equLbl
            // 
            this._equLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._equLbl.AutoSize = true;
            this._equLbl.ContextMenu = this._emptyMenu;
            this._equLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._equLbl.Location = new System.Drawing.Point(414, 31);
            this._equLbl.Name = "_equLbl";
            this._equLbl.Size = new System.Drawing.Size(62, 16);
            this._equLbl.TabIndex = 8;
            this._equLbl.Text = "Equipment:";
            this._equLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _matLbl
            // 
            this._matLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._matLbl.AutoSize = true;
            this._matLbl.ContextMenu = this._emptyMenu;
            this._matLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._matLbl.Location = new System.Drawing.Point(312, 31);
            this._matLbl.Name = "_matLbl";
            this._matLbl.Size = new System.Drawing.Size(48, 16);
            this._matLbl.TabIndex = 6;
            this._matLbl.Text = "Material:";
            this._matLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labLbl
            // 
            this._labLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._labLbl.AutoSize = true;
            this._labLbl.ContextMenu = this._emptyMenu;
            this._labLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labLbl.Location = new System.Drawing.Point(209, 31);
            this._labLbl.Name = "_labLbl";
            this._labLbl.Size = new System.Drawing.Size(36, 16);
            this._labLbl.TabIndex = 4;
            this._labLbl.Text = "Labor:";
            this._labLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _distLbl
            // 
            this._distLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._distLbl.ContextMenu = this._emptyMenu;
            this._distLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._distLbl.Location = new System.Drawing.Point(336, 14);
            this._distLbl.Name = "_distLbl";
            this._distLbl.Size = new System.Drawing.Size(128, 15);
            this._distLbl.TabIndex = 3;
            this._distLbl.Text = "Unit Price Distribution";
            this._distLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ignorePrint
            // 
            this._ignorePrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
            this._ignorePrint.ContextMenu = this._emptyMenu;
            this._ignorePrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ignorePrint.Location = new System.Drawing.Point(8, 55);
            this._ignorePrint.Name = "_ignorePrint";
            this._ignorePrint.Size = new System.Drawing.Size(184, 16);
            this._ignorePrint.TabIndex = 2;
            this._ignorePrint.Text = "Ignore Print Act Prefix";
            this._ignorePrint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Misc_KeyDown);
            this._ignorePrint.CheckedChanged += new System.EventHandler(this.Misc_CheckedChanged);
            // 
            // _taxable
            // 
            this._taxable.ContextMenu = this._emptyMenu;
            this._taxable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._taxable.Location = new System.Drawing.Point(8, 35);
            this._taxable.Name = "_taxable";
            this._taxable.Size = new System.Drawing.Size(172, 16);
            this._taxable.TabIndex = 1;
            this._taxable.Text = "Taxable";
            this._taxable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Misc_KeyDown);
            this._taxable.CheckedChanged += new System.EventHandler(this.Misc_CheckedChanged);
            // 
            // _op
            // 
            this._op.ContextMenu = this._emptyMenu;
            this._op.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._op.Location = new System.Drawing.Point(8, 15);
            this._op.Name = "_op";
            this._op.Size = new System.Drawing.Size(172, 16);
            this._op.TabIndex = 0;
            this._op.Text = "O&&P";
            this._op.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Misc_KeyDown);
            this._op.CheckedChanged += new System.EventHandler(this.Misc_CheckedChanged);
            // 
            // _descEdit
            // 
            this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this._descEdit.ContextMenuStrip = this._textBoxMenu;
            this._descEdit.Location = new System.Drawing.Point(224, 133);
            this._descEdit.Name = "_descEdit";
            this._descEdit.Size = new System.Drawing.Size(400, 20);
            this._descEdit.TabIndex = 7;
            this._descEdit.Text = "";
            this._descEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._descEdit_KeyDown);
            this._descEdit.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
            // 
            // _descriptionLbl
            // 
            this._descriptionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._descriptionLbl.ContextMenu = this._emptyMenu;
            this._descriptionLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descriptionLbl.Location = new System.Drawing.Point(160, 136);
            this._descriptionLbl.Name = "_descriptionLbl";
            this._descriptionLbl.Size = new System.Drawing.Size(96, 15);
            this._descriptionLbl.TabIndex = 6;
            this._descriptionLbl.Text = "Description:";
            this._descriptionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _codeEdit
            // 
            this._codeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._codeEdit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._codeEdit.ContextMenuStrip = this._textBoxMenu;
            this._codeEdit.Location = new System.Drawing.Point(90, 133);
            this._codeEdit.Name = "_codeEdit";
            this._codeEdit.Size = new System.Drawing.Size(53, 20);
            this._codeEdit.TabIndex = 5;
            this._codeEdit.Text = "";
            this._codeEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._codeEdit_KeyDown);
            this._codeEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._codeEdit_KeyPress);
            this._codeEdit.TextChanged += new System.EventHandler(this._codeEdit_TextChanged);
            // 
            // _codeLbl
            // 
            this._codeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._codeLbl.ContextMenu = this._emptyMenu;
            this._codeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._codeLbl.Location = new System.Drawing.Point(10, 136);
            this._codeLbl.Name = "_codeLbl";
            this._codeLbl.Size = new System.Drawing.Size(100, 15);
            this._codeLbl.TabIndex = 4;
            this._codeLbl.Text = "Category Code:";
            // 
            // _editItem
            // 
            this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._editItem.ContextMenu = this._emptyMenu;
            this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._editItem.Location = new System.Drawing.Point(550, 299);
            this._editItem.Name = "_editItem";
            this._editItem.TabIndex = 12;
            this._editItem.Text = "Edit...";
            this._editItem.Click += new System.EventHandler(this._editItem_Click);
            // 
            // _itemLbl
            // 
            this._itemLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
            this._itemLbl.ContextMenu = this._emptyMenu;
            this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._itemLbl.Location = new System.Drawing.Point(12, 239);
            this._itemLbl.Name = "_itemLbl";
            this._itemLbl.Size = new System.Drawing.Size(340, 15);
            this._itemLbl.TabIndex = 9;
            this._itemLbl.Text = "Items in Category";
            // 
            // _itemTable
            // 
            this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
            this._itemTable.ContextMenuStrip = this._gridMenu;
            this._itemTable.EditorsRepository = this._plRepository;
            this._itemTable.Location = new System.Drawing.Point(5, 280);
            this._itemTable.MainView = this._itemView;
            this._itemTable.Name = "_itemTable";
            this._itemTable.Size = new System.Drawing.Size(535, 157);
            this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(187)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this._itemTable.TabIndex = 11;
            this._itemTable.Text = "Items in Category";
            this._itemTable.Resize += new System.EventHandler(this._itemTable_Resize);
            // 
            // _itemView
            // 
            this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(132352));
            this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemSel,
            this._itemDesc,
            this._itemUnit,
            this._itemPrice});
            this._itemView.DefaultEdit = this._textEdit;
            this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this._itemView.GroupPanelText = "";
            this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._itemView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
            this._itemView.Name = "_itemView";
            this._itemView.SelectionAnchorRowHandle = -999999;
            this._itemView.UseDisabledBackColor = true;
            this._itemView.VertScrollTipFieldName = null;
            this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
            this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
            this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
            this._itemView.SelectionChanged += new DevExpress.XtraGrid.SelectionChangedEventHandler(this._itemView_SelectionChanged);
            // 
            // _itemSel
            // 
            this._itemSel.BorderStyle = new DevExpress.Utils.ViewStyle("Style526", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemSel.Caption = "Code";
            this._itemSel.FieldName = "Selector";
            this._itemSel.Name = "_itemSel";
            this._itemSel.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemSel.SortIndex = 0;
            this._itemSel.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._itemSel.VisibleIndex = 0;
            this._itemSel.Width = 120;
            // 
            // _itemDesc
            // 
            this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style527", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemDesc.Caption = "Description";
            this._itemDesc.FieldName = "Description";
            this._itemDesc.Name = "_itemDesc";
            this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(24));
            this._itemDesc.VisibleIndex = 1;
            this._itemDesc.Width = 331;
            // 
            // _itemUnit
            // 
            this._itemUnit.BorderStyle = new DevExpress.Utils.ViewStyle("Style528", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemUnit.Caption = "Unit";
            this._itemUnit.FieldName = "Unit";
            this._itemUnit.Name = "_itemUnit";
            this._itemUnit.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemUnit.StyleName = "JustCenter";
            this._itemUnit.VisibleIndex = 2;
            this._itemUnit.Width = 50;
            // 
            // _itemPrice
            // 
            this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style529", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemPrice.Caption = "Unit Price";
            this._itemPrice.FieldName = "Price";
            this._itemPrice.FormatString = "c";
            this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._itemPrice.Name = "_itemPrice";
            this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemPrice.StyleName = "JustRight";
            this._itemPrice.VisibleIndex = 3;
            this._itemPrice.Width = 100;
            // 
            // _deleteCat
            // 
            this._deleteCat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteCat.ContextMenu = this._emptyMenu;
            this._deleteCat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._deleteCat.Location = new System.Drawing.Point(550, 78);
            this._deleteCat.Name = "_deleteCat";
            this._deleteCat.TabIndex = 3;
            this._deleteCat.Text = "Delete";
            this._deleteCat.Click += new System.EventHandler(this._deleteCat_Click);
            // 
            // _addCat
            // 
            this._addCat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._addCat.ContextMenu = this._emptyMenu;
            this._addCat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._addCat.Location = new System.Drawing.Point(550, 49);
            this._addCat.Name = "_addCat";
            this._addCat.TabIndex = 2;
            this._addCat.Text = "Add";
            this._addCat.Click += new System.EventHandler(this._addCat_Click);
            // 
            // _catTable
            // 
            this._catTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this._catTable.ContextMenuStrip = this._gridMenu;
            this._catTable.EditorsRepository = this._plRepository;
            this._catTable.Location = new System.Drawing.Point(5, 29);
            this._catTable.MainView = this._catView;
            this._catTable.Name = "_catTable";
            this._catTable.Size = new System.Drawing.Size(535, 99);
            this._catTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._catTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._catTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(187)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this._catTable.TabIndex = 1;
            this._catTable.Text = "Categories";
            this._catTable.Resize += new System.EventHandler(this._catTable_Resize);
            // 
            // _catView
            // 
            this._catView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(132352));
            this._catView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._catCode,
            this._catDesc});
            this._catView.DefaultEdit = this._textEdit;
            this._catView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._catView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this._catView.GroupPanelText = "";
            this._catView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._catView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
            this._catView.Name = "_catView";
            this._catView.SelectionAnchorRowHandle = -999999;
            this._catView.UseDisabledBackColor = true;
            this._catView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
            this._catView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._catView_FocusedRowChanged);
            this._catView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
            // 
            // _catCode
            // 
            this._catCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style530", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._catCode.Caption = "Code";
            this._catCode.FieldName = "CatCode";
            this._catCode.Name = "_catCode";
            this._catCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._catCode.SortIndex = 0;
            this._catCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._catCode.VisibleIndex = 0;
            this._catCode.Width = 100;
            // 
            // _catDesc
            // 
            this._catDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style531", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._catDesc.Caption = "Description";
            this._catDesc.FieldName = "Description";
            this._catDesc.Name = "_catDesc";
            this._catDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(24));
            this._catDesc.VisibleIndex = 1;
            this._catDesc.Width = 399;
            // 
            // _deleteItem
            // 
            this._deleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteItem.ContextMenu = this._emptyMenu;
            this._deleteItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._deleteItem.Location = new System.Drawing.Point(550, 328);
            this._deleteItem.Name = "_deleteItem";
            this._deleteItem.TabIndex = 13;
            this._deleteItem.Text = "Delete";
            this._deleteItem.Click += new System.EventHandler(this._deleteItem_Click);
            // 
            // _catGSearch
            // 
            this._catGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._catGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._catGSearch.GridView = this._catView;
            this._catGSearch.Location = new System.Drawing.Point(5, 3);
            this._catGSearch.Name = "_catGSearch";
            this._catGSearch.Size = new System.Drawing.Size(535, 23);
            this._catGSearch.TabIndex = 0;
            // 
            // _itemGSearch
            // 
            this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._itemGSearch.GridView = this._itemView;
            this._itemGSearch.Location = new System.Drawing.Point(5, 254);
            this._itemGSearch.Name = "_itemGSearch";
            this._itemGSearch.Size = new System.Drawing.Size(535, 23);
            this._itemGSearch.TabIndex = 10;
            // 
            // Category
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(3, 3);
            this.Controls.Add(this._itemGSearch);
            this.Controls.Add(this._catGSearch);
            this.Controls.Add(this._deleteItem);
            this.Controls.Add(this._miscGrp);
            this.Controls.Add(this._descEdit);
            this.Controls.Add(this._descriptionLbl);
            this.Controls.Add(this._codeEdit);
            this.Controls.Add(this._codeLbl);
            this.Controls.Add(this._editItem);
            this.Controls.Add(this._itemLbl);
            this.Controls.Add(this._itemTable);
            this.Controls.Add(this._deleteCat);
            this.Controls.Add(this._addCat);
            this.Controls.Add(this._catTable);
            this.DockPadding.All = 5;
            this.Name = "Category";
            this.Size = new System.Drawing.Size(632, 440);
            this.Idle += new System.EventHandler(this.Cat_Idle);
            this.Controls.SetChildIndex(this._catTable, 0);
            this.Controls.SetChildIndex(this._addCat, 0);
            this.Controls.SetChildIndex(this._deleteCat, 0);
            this.Controls.SetChildIndex(this._itemTable, 0);
            this.Controls.SetChildIndex(this._itemLbl, 0);
            this.Controls.SetChildIndex(this._editItem, 0);
            this.Controls.SetChildIndex(this._codeLbl, 0);
            this.Controls.SetChildIndex(this._codeEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLbl, 0);
            this.Controls.SetChildIndex(this._descEdit, 0);
            this.Controls.SetChildIndex(this._miscGrp, 0);
            this.Controls.SetChildIndex(this._deleteItem, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this.Controls.SetChildIndex(this._catGSearch, 0);
            this.Controls.SetChildIndex(this._itemGSearch, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this._miscGrp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._catTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._catView)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion Designer

		#region Processing

		/// <summary>
		/// Builds a transfer container holding every selected category in full, tagged with the
		/// price list's currency. Each display code is translated back to the stored code before
		/// the category document is fetched. When cut is true and the screen is writable, DelCat
		/// then removes the same selection.
		/// </summary>
		private TransferContainerDoc CopyCats(bool cut)
		{
			// Copy selected categories and their items and return container

			int[] arSel = _catView.GetSelectedRows();
			// Row handles are sorted, then reversed, to run from high to low, e.g. [2, 0, 5]
			// becomes [5, 2, 0].
			Array.Sort(arSel);
			Array.Reverse(arSel);

			int selCt = arSel.Length;
			
			var container = new TransferContainerDoc();
			PriceList plObj = _plDataMod.PL;
			container.Currency = plObj.PLDoc.PLInfo.Currency;

			var cats = new TransferCategoriesDoc();
			for (int i = 0; i < selCt; i++)
			{
                Cat catRow = (Cat)_catView.GetRow(arSel[i]);

				CategoryDoc catDoc;
                plObj.PLDoc.Categories.Get(Xm8State.Translator.CatCodeFromDisplay(catRow.CatCode), out catDoc);
				var cat = new TransferCategoryDoc();
				cat.FillFromPLCat(catDoc);
                cats.Add(cat);
			}

			// For 'Cut' function delete categories
			if (cut && !_readOnly)
				DelCat();

			container.Categories = cats;

			return container;
		}

		/// <summary>
		/// For each selected row, while _lastRes holds no error, appends a Cat to _catList. The
		/// copy takes the row's description, flags and distributions under the display form of
		/// defaultCatCode, and that code is recorded for reselection. Otherwise it shows a warning
		/// per row. The undo group is begun with true only for 20 or more rows. It returns true
		/// when at least one row was added, after refreshing the grid and selecting the added code.
		/// </summary>
		private bool DuplicateCats()
		{
			// Loop thru the Cat selectors, posting the catCode values, and re-puts the item list
			// with the new structure.
			bool 		newCode = false;
			string 		defaultCatCode = "";
			int[] 		ar = _catView.GetSelectedRows();
			int 		n = ar.Length;
			var 	arr = new List<string>();
			PrepareUndo();
			_plDataMod.UndoGroupBegin((n >= 20));
			_catView.ClearSelection();
			_ctxt.ClosePrimary();
			for (int i = 0; i < n; i++)
			{
                Cat tempCat = _catView.GetRow(ar[i]) as Cat;
				if (_lastRes == null)
				{
					arr.Add(defaultCatCode);
					_catList.Add(new Cat(Xm8State.Translator.CatCodeToDisplay(defaultCatCode), tempCat.Description, tempCat.OP, tempCat.Taxable, tempCat.Ignore, tempCat.Labor, tempCat.Material, tempCat.Equipment));
					newCode = true;
				}
				else
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_CAT(tempCat.CatCode));				
				}
			}
			_plDataMod.UndoGroupEnd();
						
			if (newCode)
			{
				_catTable.RefreshDataSource();
				_catView.LayoutChanged();
				PLCommon.SetSelNFocus(_catView, _catCode.FieldName, arr.ToArray(), defaultCatCode);
			}

			return newCode;
		}

        public override void GetFreshData()
        {
			// This function is non-blocking. 
			// It sets allStop=true to stop in-process functions, then 
			// puts QCmds on the queue. The DoCmds() function, called 
			// by OnIdle(), processes the queue while waiting for allStop=false.
            // allStop is set true at the end of processing; must set it false to
            // allow another call.
            // See BuildCatList().
			if (_allStop)
			{
                // Both contexts are closed before the rebuild, so no context stays open on a
                // category or item that the new list may not contain.
                _ctxt.ClosePrimary();
                _ctxt.CloseSecondary();
				BuildCatList();
				
				if (_focusSearch)
				{
					_catGSearch.Focus();
					_catGSearch.SelectAll();
					_focusSearch = false;
				}

				CheckRestoreScreenState();
			}
			else
			{
				// used by OnIdle()
				_allStop = true;

				// force a delay, we don't want to actually process this 
				// queue event, the DoCmds () function is called first
				_cmdQueue.Enqueue(QCmds.RefreshAll);
			}

        }

		private void SetMaxes()
		{
			_codeEdit.MaxLength = 3;
			_descEdit.MaxLength = 50;
		}

		private void TagEm()
		{
			_labor.Tag = CatDist.Labor;
			_material.Tag = CatDist.Material;
			_equipment.Tag = CatDist.Equipment;
			
			_op.Tag = CatCheck.OP;
			_taxable.Tag = CatCheck.Taxable;
			_ignorePrint.Tag = CatCheck.IgnorePrint;
		}
		
		/// <summary>
		/// Remembers the first sorted column (or the code column when nothing is sorted) and its
		/// order, reloads the grid, then restores that column as sort index 0 with the same order.
		/// That way the user's sort survives the reload.
		/// </summary>
		private void BuildCatList () 
		{
			// Writes a list of categories to catTable

			DevExpress.XtraGrid.Columns.GridColumn catCodeCol;
            DevExpress.XtraGrid.ColumnSortOrder origSortOrder;
			using (new WaitIndicator())
			{
                _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_CAT_LIST);
                // Save the sort order and then force a new sort
                catCodeCol = (_catView.SortedColumnCount == 0) ? _catCode : _catView.GetSortColumn(0);
			    origSortOrder = catCodeCol.SortOrder;

				PLCommon.ClearGridNData(_catView);

				_ctxt.ClosePrimary();

				// Walks the categories with the primary context. Each record becomes a Cat in
				// display form, and Ignore is stored as the inverse of ShowPrefix. The walk stops
				// at the first non-null result or once PrimCtxt() fails.
				_lastRes = _plDataMod.OpenCat(out _ctxt._primary, null, null);

				while ((_lastRes == null) && PrimCtxt())
				{
					Cat_Context plCatCtxt = _plDataMod.GetCat(_ctxt._primary);

					_catList.Add(
						new Cat(
						Xm8State.Translator.CatCodeToDisplay(plCatCtxt.Cat),
						Xm8State.Translator.CatDescToDisplay(plCatCtxt.Cat, plCatCtxt.Desc),
						plCatCtxt.OPable,
						plCatCtxt.Taxable,
						(!plCatCtxt.ShowPrefix),
						plCatCtxt.LabDist,
						plCatCtxt.MatDist,
						plCatCtxt.EquDist));
				
					_lastRes = _plDataMod.OpenNext(ref _ctxt._primary, null);
				}

				// With no categories, EnableEdits(false) also runs ClearFields, so the pad and
				// item grid are blanked rather than left showing stale values.
				if (_catList.Count > 0)
				{
					_catTable.DataSource = _catList;
					EnableEdits(true);
				}
				else
				{
					EnableEdits(false);
				}
				_catTable.RefreshDataSource();

				// hit first row
				if (_catView.RowCount > 0)
				{
					// The handler is called directly because the view raises FocusedRowChanged
					// only when focus actually moves, and focus may already be on row 0. Calling
					// it opens the primary context and queues RefreshEditPad.
					_catView_FocusedRowChanged(_catView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
					_catView.SelectRow(0);
				}

                //  Set back to original state
			    catCodeCol.SortIndex = 0;
			    catCodeCol.SortOrder = origSortOrder;
                
                _plDelegates.StatusMsg("");
			}
		}

		private void BuildItemList()
		{
			// Writes a list of items associated with the selected category to itemTable
			
			using (new WaitIndicator())
			{
                _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_ITEM_LIST);

				_ctxt.CloseSecondary();
				
				// _allStop is cleared just for the fill so FillItemTable's loop can run. It is
				// left true afterwards, the resting state that GetFreshData checks for.
				_allStop = false;
				FillItemTable();
				_allStop = true;

                _plDelegates.StatusMsg("");
			}
		}

		/// <summary>
		/// Fills the item grid for _catRow by walking its items with the temp context. Every 500 ms
		/// the partial list is bound, the grid refreshed and the message queue pumped, so the
		/// screen stays live. Any handler that sets _allStop during those DoEvents calls ends the
		/// loop early. The final binding and first-row focus happen only if the walk was neither
		/// stopped nor cut short by _die.
		/// </summary>
		private void FillItemTable()
		{
			// keeps the view up to date while excecuting the fetch in searches
			
			PLCommon.ClearGridNData(_itemView);
			
			// Without a focused category with a code, there is nothing to list, so the item
			// controls are disabled and the grid stays cleared.
			if (_catRow == null || string.IsNullOrEmpty(_catRow.CatCode))
			{
				EnableItemCtls(false);
				return;
			}

			DateTime stamp = DateTime.Now;
			TimeSpan ts = new TimeSpan(0, 0, 0, 0, 500);
			Itm_Filter itemFilter;
			_lastRes = _plDataMod.OpenCatItm(out _ctxt._temp, null, null, out itemFilter, Xm8State.Translator.CatCodeFromDisplay(_catRow.CatCode));
			Application.DoEvents();

			// A NotFound result with no valid temp context still counts as "keep going": nothing
			// is added for it, and OpenNextItm moves on to the next record.
			while ((TmpCtxt() || ((_lastRes != null) && (_lastRes._errorNumber == ContextResult.ErrorNumber.NotFound))) && !_allStop)
			{
				if (TmpCtxt())
				{
					Itm_Context itmCtxt = _plDataMod.GetItm(_ctxt._temp);
					string unitCode = itmCtxt.Unit;
				
					_itemList.Add(
						new CatItem(Xm8State.Translator.CatCodeToDisplay(itmCtxt.Cat),
						Xm8State.Translator.SelCodeToDisplay(itmCtxt.Cat, itmCtxt.Sel),
						Xm8State.Translator.ItemDescToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmCtxt.Desc),
						Xm8State.Translator.UnitCodeToDisplay(unitCode),
						Xm8State.Translator.ActCodeToDisplay(itmCtxt.DefAct),
						itmCtxt.Price));
				}
				_lastRes = _plDataMod.OpenNextItm(ref _ctxt._temp, itemFilter);

				DateTime tsp = DateTime.Now;
				TimeSpan elapseSpan = tsp - stamp;
				// E.g. a walk lasting 1.2 s redraws the grid roughly twice along the way, at about
				// 0.5 s and 1.0 s, before the final refresh below.
				if (elapseSpan > ts)
				{
					if (_itemList.Count > 0) {
						_itemTable.DataSource = _itemList;
					}
					_itemTable.RefreshDataSource();
					Application.DoEvents();
					stamp = tsp;
				}

			}
			_ctxt.CloseTemp();
			
			if (_allStop == false && _die == false)	
			{
				if (_itemList.Count > 0)
				{
					_itemTable.DataSource = _itemList;
					EnableItemCtls(true);
				}
				else
				{
					EnableItemCtls(false);
				}
				_itemTable.RefreshDataSource();
				if (_itemList.Count > 0)
				{
					// After MoveFirst, the handler is called by hand so the secondary context is
					// opened on the first item, which EditItem needs, even when focus did not
					// change.
					_itemView.MoveFirst();
					int rowHandle = _itemView.FocusedRowHandle;
					_itemView_FocusedRowChanged(this, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(rowHandle, rowHandle));
					_itemView.SelectRow(rowHandle);
				}
			}
		}

		protected override void DoCmds()
		{
			// non-blocking; commands are taken from the queue when the control is idle.
			// Setting allStop = true aborts long runners
			// and allows the handlers to escape gracefully. OnIdle is called
			// as soon as there are no more events, then it calls DoCmds to
			// process the next event on the queue.
			// allStop is set true at the end of processing; must set it false to
			// allow another call.
			// See also GetFreshData ();

			if (_cmdQueue == null)
				return;

			// Once the screen is dying, pending commands are dropped without running.
			if (_die ) 
			{
				_cmdQueue.Clear ();
				return;
			}

			if (_cmdQueue.Count > 0) 
			{
				// Only the oldest command runs; everything queued behind it is discarded. E.g. a
				// queue of [RefreshEditPad, CmdIEdit] runs RefreshEditPad and loses CmdIEdit.
				QCmds command = (QCmds) _cmdQueue.Dequeue ();
				_cmdQueue.Clear ();

				switch (command) 
				{
					case QCmds.AddPrimary:
						AddCat ();
						break;
					case QCmds.DelPrimary:
						DelCat ();
						break;
					case QCmds.CmdIEdit:
						EditItem ();
						break;
					case QCmds.RefreshPrimary:
						BuildCatList ();
						break;
					case QCmds.DelSecondary:
						DelItem ();
						break;
					case QCmds.RefreshSecondary:
						BuildItemList ();
				        break;
                    // A category focus change lands here: the pad is filled from the newly focused
                    // row first, so _catRow is current before the items are listed.
                    case QCmds.RefreshEditPad:
                        SetEdits ();
				        BuildItemList ();
				        break;
                    case QCmds.RefreshAll:
                        GetFreshData ();
					    break;
				}
			}
		}

		/// <summary>
		/// Each button sets _allStop to stop an item fill that is still running, then leaves the
		/// actual work to DoCmds on the next idle pass.
		/// </summary>
		private void _addCat_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.AddPrimary);
		}

		private void _deleteCat_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.DelPrimary);
		}

		private void _editItem_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.CmdIEdit);
		}

		/// <summary>
		/// Return in the item grid opens the focused item through the queue and marks the key
		/// handled. Every other key, including Return in the category grid, goes to the base
		/// handler.
		/// </summary>
		protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
		{
		    if (e.KeyCode == Keys.Return)
		    {
                if ((sender == _itemTable) || (sender == _itemView))
                {
					_allStop = true;
					_cmdQueue.Enqueue(QCmds.CmdIEdit);
                    e.Handled = true;

                    return;
                }
		    }

		    base.Grid_ProcessGridKey(sender, e);
		}

		/// <summary>
		/// Only multi-click presses that land on a data row open the item; clicks on headers or
		/// empty space are ignored.
		/// </summary>
		private void _itemView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Clicks > 1)
			{
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = _itemView.CalcHitInfo(new Point(e.X, e.Y));
				
				if (hitInfo.InRow)
				{
					_allStop = true;
					_cmdQueue.Enqueue(QCmds.CmdIEdit);
				}
			}
		}
		
		/// <summary>
		/// Item deletion from the button runs immediately rather than being queued like the other
		/// buttons.
		/// </summary>
		private void _deleteItem_Click(object sender, System.EventArgs e)
		{
			DelItem();
		}
		#endregion Processing

		#region Business

		/// <summary>
		/// The add starts with PLCommon.NEW_CAT_STR. On each Duplicate result it retries with the
		/// exception's AlternativeCode. The loop stops on success or after 10 passes, and other
		/// errors are not retried. If the final result is still an error, a warning is shown and
		/// nothing is added.
		/// </summary>
		private void AddCat ()
		{
			// adds a new catCode to the category list, associating the current items
			// clears the item selector
			
			PrepareUndo();
			string theCatCode = PLCommon.NEW_CAT_STR;
			
			_catView.ClearSelection();
			_ctxt.ClosePrimary();
			_lastRes = _plDataMod.AddCat(out _ctxt._primary, theCatCode);
			for (int i = 0; (_lastRes != null && i < 10); ++i)
			{
                switch (
					_lastRes._errorNumber
			        ) 
			    {
				    case ContextResult.ErrorNumber.Duplicate :
                        theCatCode = ((DuplicateException)(_lastRes._exception)).AlternativeCode;
					    _lastRes = _plDataMod.AddCat(out _ctxt._primary, theCatCode);
					    break;
                    default :
					    break;
                }
			}

			if (_lastRes == null)
			{
				Cat_Context tempRow = _plDataMod.GetCat(_ctxt._primary);
				_catList.Add(
					new Cat(theCatCode, tempRow.Desc, tempRow.OPable, tempRow.Taxable, (!tempRow.ShowPrefix), tempRow.LabDist, tempRow.MatDist, tempRow.EquDist)
					);
			}
			else
			{
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_CAT);
				return;
			}
						
			// The new row is selected and focused, then the code edit gets focus with its text
			// selected, so typing replaces the placeholder. _lastCode and _lastSelLength are
			// primed for _codeEdit_TextChanged.
			if (_catList.Count > 0) 
			{
				_catTable.DataSource = _catList;
				_catTable.RefreshDataSource();
                EnableEdits(true);
				PLCommon.SetSelNFocus(_catView, _catCode.FieldName, new[] {theCatCode}, theCatCode);
			}
			else
			{
				EnableEdits(false);
			}

			SetItemListText();
			
			_codeEdit.Focus();
			_codeEdit.SelectAll();

			// prepare for next modification
			_lastCode = theCatCode;
			_lastSelLength = _codeEdit.SelectionLength;
		}

		private void DelCat ()
		{
			// Deletes the currently selected category and all its items.
			// Selection is reset to the top row.
			_ctxt.ClosePrimary();
			int[]		selRows;
			int 		selCount,
						oldRow;
			// GetGridSel returning false means there is nothing to delete, so no undo or data work
			// happens.
			if(!PLCommon.GetGridSel(_catView, out selRows, out selCount, out oldRow))
				return;
			
			var 	delRows = new List<int>();
			using (new WaitIndicator())
			{
				PrepareUndo();
				_catView.ClearSelection();
				_catView.FocusedRowHandle = 0;

				// The undo group is begun with true when more than one category is selected or the
				// focused category shows items. Each category is reopened by its stored code and
				// deleted through the temp context.
				_plDataMod.UndoGroupBegin(((selCount > 1) || (_itemView.RowCount > 0)));
				for (int i = 0; i < selCount; i++)
				{
					var catRow = (Cat)_catView.GetRow(selRows[i]);
					string catCode = Xm8State.Translator.CatCodeFromDisplay(catRow.CatCode);

					_plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_CAT_(catCode));

					_lastRes = _plDataMod.OpenCat(out _ctxt._temp, null, catCode);
					_plDataMod.DeleteCurrent(ref _ctxt._temp);
					delRows.Add(selRows[i]);
					
					// no need to close the temp context - will happen on the next round
				}
				_plDataMod.UndoGroupEnd();

				// Post-delete refresh and reselect
				_plDelegates.StatusMsg(RS.PL_CONTROLS_REFRESHING);
				// After the deletes, the item nodes are refreshed and the selection moved near the
				// old row. If no categories remain, the pad is disabled and cleared and the items
				// label emptied.
				_plDelegates.RefreshNodes(RefNodes.AllItems);
				
				PLCommon.PostDelSel(_catView, oldRow, delRows);
				if (_catView.RowCount == 0)
				{
					EnableEdits(false);
					SetItemListText();
				}

                _plDelegates.StatusMsg("");
			}
			
		}

		/// <summary>
		/// Relies on the secondary context that _itemView_FocusedRowChanged opens on the focused
		/// item. Without it, the Edit button is turned off. Otherwise the item's data path is
		/// taken, Die() runs, and the screen navigates to the item screen for that path.
		/// </summary>
		private void EditItem()
		{
			// execute the edit item command

			// no primary or secondary record so return
			if(!SecCtxt())
			{
				_editItem.Enabled = false;
				return;
			}

			using (PL_DataPath dataPath = _plDataMod.GetItm(_ctxt._secondary).GetDataPath())
			{
				Die();
				_plDelegates.Navigate(new PLPath(_plDataMod, dataPath, ScreenType.Item));
			}
		}

		/// <summary>
		/// Every selected row is translated back to stored category and selector codes, reopened in
		/// the temp context and deleted. Before each delete, the display item code is shown in the
		/// status bar and its tree node removed. The undo group is begun with true only for more
		/// than 20 rows.
		/// </summary>
		private void DelItem ()
		{
			// Item Data record deletion
			// Delete the items selected in the item selector and remove from the itemList.
			// Resetting the selection and the focus.

			_ctxt.CloseSecondary();
			int[]	selRows;
			int 	selCount,
					oldRow;
			if(!PLCommon.GetGridSel(_itemView, out selRows, out selCount, out oldRow))
				return;
			
			var 	delRows = new List<int>();
			using (new WaitIndicator())
			{
				PrepareUndo();
				_itemView.ClearSelection();
				_itemView.FocusedRowHandle = 0;
				_plDataMod.UndoGroupBegin((selCount > 20));
				
				// for each selected row, delete the item
				for (int i = 0; i < selCount; i++)
				{
					var tempItem = (CatItem)_itemView.GetRow(selRows[i]);
					string catCode = Xm8State.Translator.CatCodeFromDisplay(tempItem.Category);//get code from display properties
					_lastRes = _plDataMod.OpenItm(out _ctxt._temp, catCode,
						Xm8State.Translator.SelCodeFromDisplay(catCode, tempItem.Selector));
					Itm_Context item = _plDataMod.GetItm(_ctxt._temp);

					// display code for status bar and item tree
					string itemCode = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(item.Cat, item.Sel));

                    _plDelegates.StatusMsg(RS.PL_CONTROLS_DEL_ITEM(itemCode));
					_plDelegates.DelItmNode(PLCommon.TranslateHdrChainToDisplay(item.GetHdrChain(), Xm8State), itemCode);
                    
					_plDataMod.DeleteCurrent(ref _ctxt._temp);

					delRows.Add(selRows[i]);
				}
				_plDataMod.UndoGroupEnd();

				PLCommon.PostDelSel(_itemView, oldRow, delRows);
				
				// If the grid is empty after the deletes, the item controls are switched off
				// directly.
				if (_itemView.RowCount == 0)
				{
					_itemGSearch.Enabled = false;
					_itemTable.Enabled = false;
					_editItem.Enabled = false;
					_deleteItem.Enabled = false;
				}
				
                _plDelegates.StatusMsg("");
			}
		}

		/// <summary>
		/// The code only clears _focus; nothing is refocused here.
		/// </summary>
		private void ResetFocus ()
		{
			// Resets the focus on the last up-down, needed because the list controls moves
			// the focus into another control when it is un-selected.  We want to be able to
			// up-down using the keyboard.
			if (_focus == null)
				return;

			_focus = null;
		}

		/// <summary>
		/// Runs with _updateEdit set, so blanking the code and description and zeroing the boxes is
		/// not written back to the data. The item list is emptied as well.
		/// </summary>
		private void ClearFields()
		{
			// clear all the fields, these fields are cleared when there are no available categories left
			_updateEdit = true;
			_codeEdit.Text = "";
			_descEdit.Text = "";

			_op.Checked = false;
			_taxable.Checked = false;
			_ignorePrint.Checked = false;
		    
            _labor.IntVal = 0;
            _material.IntVal = 0;
            _equipment.IntVal = 0;
            _market.IntVal = 0;
		    
			_itemList.Clear();
			_itemTable.RefreshDataSource();

			_updateEdit = false;
		}

		/// <summary>
		/// The check boxes and both delete buttons stay off whenever _readOnly is set. Add depends
		/// only on _readOnly, so a category can still be added to an empty list. Passing false also
		/// clears every field.
		/// </summary>
		private void EnableEdits(bool enable)
		{
			// enables all the controls on the category pane

			_codeEdit.Enabled = enable;
			_descEdit.Enabled = enable;

			_op.Enabled = _readOnly ? false : enable;
			_taxable.Enabled = _readOnly ? false : enable;
			_ignorePrint.Enabled = _readOnly ? false : enable;

			_labor.Enabled = enable;
			_material.Enabled = enable;
			_equipment.Enabled = enable;

			_addCat.Enabled = (_readOnly) ? false : true;
			_deleteCat.Enabled = _readOnly ? false : enable;

			_itemGSearch.Enabled = enable;
			_itemTable.Enabled = enable;
			_editItem.Enabled = enable;
			_deleteItem.Enabled = _readOnly ? false : enable;

			if (!enable)
			{
				ClearFields();
			}

			_editsEnabled = enable;
		}
		
        private void EnableItemCtls(bool enable)
        {
			// enable item controls (tabs broken up this way for refresh purposes)
            _itemGSearch.Enabled = enable;
			_itemTable.Enabled = enable;
            _editItem.Enabled = enable;
            _deleteItem.Enabled = _readOnly ? false : enable;
        }

		/// <summary>
		/// Fills the pad from the focused category row with _updateEdit set, so none of the pad
		/// handlers write back. With no categories or no primary context, _catRow is cleared and
		/// the pad disabled once. A null focused row leaves the pad as it is.
		/// </summary>
		private void SetEdits()
		{
			// Set the edit controls to the contents of the selected row.

			if (_catList.Count == 0 || !PrimCtxt())
			{
                _catRow = null;
				
                if (_editsEnabled)
					EnableEdits(false);

				// no primary record so return
				return;
			}

            _catRow = (Cat)_catView.GetRow(_catView.FocusedRowHandle);
			if (_catRow == null)
			{
				return;
			}

			if (_editsEnabled == false)
			    EnableEdits(true);
	
			_updateEdit = true;

			// The code text is assigned only when it differs, since assigning Text to a TextBox
			// resets its caret and selection.
			if (_codeEdit.Text != _catRow.CatCode)
			{
				_codeEdit.Text = _catRow.CatCode;
			}
			_descEdit.Text = _catRow.Description;
			_op.Checked = _catRow.OP;
			_taxable.Checked = _catRow.Taxable;
			_ignorePrint.Checked = _catRow.Ignore;

            _labor.IntVal = _catRow.Labor;
            _material.IntVal = _catRow.Material;
            _equipment.IntVal = _catRow.Equipment;
            // Market conditions are never entered; they are derived from the three distribution
            // values by Calculate.CatMktDistPercent.
            _market.IntVal = Calculate.CatMktDistPercent(_catRow.Labor, _catRow.Material, _catRow.Equipment);
            
            _updateEdit = false;

			SetItemListText();
			ResetFocus();
			
            if (_codeEdit.Focused) 
				    _codeEdit.SelectAll();
		}

		/// <summary>
		/// Sets _allStop so an item fill still running for the old category stops. It then reopens
		/// the primary context on the new row's category, translating the display code and using an
		/// empty string for a null cell. Finally it queues RefreshEditPad. With no valid row,
		/// _lastCode becomes empty, so the next code edit sends no ChangeCat.
		/// </summary>
		private void _catView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
            RestartWait();
			_allStop = true;		// interrupt BuildList
			_ctxt.ClosePrimary();
			if (_catView.RowCount > 0 && e.FocusedRowHandle >= 0)
			{
				_lastRes = _plDataMod.OpenCat(out _ctxt._primary, null, Xm8State.Translator.CatCodeFromDisplay(_catView.GetRowCellValue(e.FocusedRowHandle, _catCode) as string ?? string.Empty));
                _catRow = (Cat)_catView.GetRow(e.FocusedRowHandle);
    			_lastCode = _catRow.CatCode;

			}
			else
			{
				_lastCode = string.Empty;
			}
			_cmdQueue.Enqueue(QCmds.RefreshEditPad);
		}
		
		/// <summary>
		/// The label and the item grid's text both follow the code edit and are empty when it holds
		/// no code.
		/// </summary>
		private void SetItemListText()
		{
			if (_codeEdit.Text.Length == 0)
				_itemLbl.Text = string.Empty;
			else
				_itemLbl.Text = RS.PL_CONTROLS_ITEMS_IN_CAT_(_codeEdit.Text);

            _itemTable.Text = _itemLbl.Text;
		}

		/// <summary>
		/// Commands run one round at a time. When _doneWaiting is set, a DoCmds round runs and the
		/// flag is cleared; otherwise _timer is started, unless it is already running.
		/// </summary>
		private void Cat_Idle(object sender, System.EventArgs e)
		{
			if (_disposing)
				return;

			if (_timer.Enabled) return;
			if (_doneWaiting) 
			{
				DoCmds ();				// first process queue requests
				_doneWaiting = false;
				return;
			} 
			
			_timer.Start();
		}
		
		/// <summary>
		/// Writes a typed category code through the primary context. An invalid name puts _lastCode
		/// back. On a Duplicate, the exception's AlternativeCode replaces the typed code, and one
		/// more Duplicate takes the next alternative. After a Backspace onto a suggested code, the
		/// last _lastSelLength + 1 characters are cut, e.g. "AB1" with _lastSelLength 1 becomes
		/// "A". The part that differs from what was typed is left selected: typed "AB", final
		/// "ABC", selects "C".
		/// </summary>
		private void _codeEdit_TextChanged(object sender, System.EventArgs e)
		{
			if (_updateEdit || !PrimCtxt() || _codeEdit.Text.Length == 0)
				return;

			if (!ValidData.IsValidPLName(_codeEdit.Text)) {		// we've already got a bad one
				_updateEdit = true;
				_codeEdit.Text = _lastCode;
				_updateEdit = false;
				return;
			}
			
			string		theCatCode = _codeEdit.Text;
			int			i;
			
			// PrepareUndo runs before the first write, so even a change that ends up adjusted for
			// a duplicate is undoable.
			PrepareUndo();				// always for change if we got this far
			_lastRes = _plDataMod.GetCat(_ctxt._primary).SetCat(Xm8State.Translator.CatCodeFromDisplay(theCatCode));
			if (_lastRes != null)
			{
				switch (_lastRes._errorNumber) 
				{
					case ContextResult.ErrorNumber.Duplicate :
						var dup = (DuplicateException)_lastRes._exception;
						
						string	newBad = Xm8State.Translator.CatCodeToDisplay(dup.AlternativeCode),
								newGood = Xm8State.Translator.CatCodeToDisplay(dup.OldCode);	
						int		offset = 1;

						theCatCode = newBad;
						if (newBad == _lastCode || newGood == _lastCode) 
						{		// clean this up
							if (_lastCodeKey == Keys.Back)
								theCatCode = theCatCode.Remove (theCatCode.Length - (_lastSelLength+offset), _lastSelLength + offset);
						}
                        _lastRes = _plDataMod.GetCat(_ctxt._primary).SetCat(Xm8State.Translator.CatCodeFromDisplay(theCatCode));
						if (_lastRes != null)
						{
							if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
							{
                                theCatCode = Xm8State.Translator.CatCodeToDisplay(((DuplicateException)_lastRes._exception).AlternativeCode);
                                _lastRes = _plDataMod.GetCat(_ctxt._primary).SetCat(Xm8State.Translator.CatCodeFromDisplay(theCatCode));
							}
						}

						for (i = 0; i < theCatCode.Length; ++i) 
						{		// where did they chnage it?
							if (i >= _codeEdit.Text.Length || _codeEdit.Text[i] != theCatCode[i])
								break;
						}
						_updateEdit = true;
						_codeEdit.Text = theCatCode;
						_codeEdit.SelectionStart = i;
						_codeEdit.SelectionLength = _codeEdit.Text.Length - i;
						_updateEdit = false;

						break;
					
					default :
						break;
				}
			}
			// The row, grid, label and tree follow the code actually stored, not the typed text.
			// ChangeCat receives both the display and stored forms of the old and new codes, but
			// only when the code changed and an old code exists.
			_catRow.CatCode = theCatCode;	// good data
			_catView.LayoutChanged();
			SetItemListText();
			if (_lastCode != theCatCode && !String.IsNullOrEmpty (_lastCode))
                _plDelegates.ChangeCat(_lastCode, theCatCode,  Xm8State.Translator.CatCodeFromDisplay(_lastCode), Xm8State.Translator.CatCodeFromDisplay(theCatCode));

			_lastCode = theCatCode;			// set last good code
			_lastSelLength = _codeEdit.SelectionLength;
		}

		/// <summary>
		/// Stores the description translated for the current category, then mirrors the display
		/// text into the row and repaints the grid.
		/// </summary>
		private void _descEdit_TextChanged(object sender, System.EventArgs e)
		{
			if (_updateEdit || !PrimCtxt())
				return;
			
			PrepareUndo();
			var catCode = Xm8State.Translator.CatCodeFromDisplay(_catRow.CatCode);
			_lastRes = _plDataMod.GetCat(_ctxt._primary).SetDesc( Xm8State.Translator.CatDescFromDisplay(catCode, _descEdit.Text));
			_catRow.Description = _descEdit.Text;
			_catView.LayoutChanged();
		}

		/// <summary>
		/// The sender's Tag chooses which distribution the value goes to. All three values are then
		/// read back from the context rather than taken from the boxes. The boxes and the market
		/// value are refreshed under _updateEdit, so those assignments do not re-enter this
		/// handler.
		/// </summary>
		private void Dist_TextChanged(object sender, System.EventArgs e)
		{
			if (_updateEdit || !PrimCtxt())
				return;

			int i;
			if (sender is CalcBox)
			{
				var cb = (CalcBox)sender;
				i = cb.IntVal;
			}
			else
			{
				return;			// non calcbox?
			}

			PrepareUndo();
			Cat_Context cat = _plDataMod.GetCat(_ctxt._primary);
			switch ((CatDist)(((CalcBox)sender).Tag))
			{
				case CatDist.Labor :
					_lastRes = cat.SetLabDist(i);
					break;
				case CatDist.Material :
					_lastRes = cat.SetMatDist(i);
					break;
				case CatDist.Equipment :
					_lastRes = cat.SetEquDist(i);
					break;
			}
			_catRow.Labor = cat.LabDist;
			_catRow.Material = cat.MatDist;
			_catRow.Equipment = cat.EquDist;

            _updateEdit = true;
		    _labor.IntVal = _catRow.Labor;
            _material.IntVal = _catRow.Material;
            _equipment.IntVal = _catRow.Equipment;
            _market.IntVal = Calculate.CatMktDistPercent(_catRow.Labor, _catRow.Material, _catRow.Equipment);
			_updateEdit = false;
		}

		/// <summary>
		/// The Ignore box is stored inverted: checked means ShowPrefix false, the same inversion
		/// BuildCatList applies when reading.
		/// </summary>
		private void Misc_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_updateEdit || !PrimCtxt())
				return;

			PrepareUndo();
			bool b = ((CheckBox)sender).Checked;
			switch ((CatCheck)(((CheckBox)sender).Tag))
			{
				case CatCheck.OP :
					_lastRes = _plDataMod.GetCat(_ctxt._primary).SetOPable(b);
					_catRow.OP = b;
					break;
				case CatCheck.Taxable :
					_lastRes = _plDataMod.GetCat(_ctxt._primary).SetTaxable(b);
					_catRow.Taxable = b;
					break;
				case CatCheck.IgnorePrint :
					_lastRes = _plDataMod.GetCat(_ctxt._primary).SetShowPrefix(!b);
					_catRow.Ignore = b;
					break;
			}
		}

        /// <summary>
        /// Keeps the secondary context on the focused item for EditItem. A row without a category
        /// or selector leaves it closed.
        /// </summary>
        private void _itemView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			_ctxt.CloseSecondary();     // released in many places
            var itmRow = (CatItem)_itemView.GetRow(e.FocusedRowHandle);			
			if (itmRow == null || itmRow.Category == null || itmRow.Selector == null)
				return;
			string cat = Xm8State.Translator.CatCodeFromDisplay(itmRow.Category);
			_lastRes = _plDataMod.OpenItm(out _ctxt._secondary, cat, Xm8State.Translator.SelCodeFromDisplay(cat, itmRow.Selector));
		}

        private void _itemView_SelectionChanged(object sender, DevExpress.XtraGrid.SelectionChangedEventArgs e)
        {
			// Edit is offered only for exactly one selected item, and only while the pad is
			// enabled.
			if (_itemView.SelectedRowsCount == 1 && _editsEnabled)
				_editItem.Enabled = true;
			else
				_editItem.Enabled = false;
        }

		/// <summary>
		/// KeyDown fires before TextChanged, so the key recorded here is the one
		/// _codeEdit_TextChanged checks for Backspace.
		/// </summary>
		private void _codeEdit_KeyDown(object sender, KeyEventArgs e)
		{
            RestartWait();
			_lastCodeKey = e.KeyCode;
			PLCommon.ProcessEPKey(ref e, _catView, _catPageRows);
		}

		/// <summary>
		/// Characters rejected by ValidData.IsValidCharForPLCode are swallowed before they reach
		/// the text.
		/// </summary>
		private void _codeEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!ValidData.IsValidCharForPLCode(e.KeyChar)) 
			{
				e.Handled = true;
			}
		}

		private void _descEdit_KeyDown(object sender, KeyEventArgs e)
		{
            RestartWait();
			PLCommon.ProcessEPKey(ref e, _catView, _catPageRows);
		}

		/// <summary>
		/// Besides the shared key processing, records which check box took the key in _focus.
		/// </summary>
		private void Misc_KeyDown(object sender, KeyEventArgs e)
		{
            RestartWait();
			PLCommon.ProcessEPKey(ref e, _catView, _catPageRows);
			_focus = (Control) sender;
		}

		private void _catTable_Resize(object sender, System.EventArgs e)
		{
			// E.g. a grid 99 pixels tall gives 99 / 17 = 5, minus one, so 4 page rows.
			_catPageRows = (_catTable.Height / 17) - 1;
		}

		private void _itemTable_Resize(object sender, System.EventArgs e)
		{
			_itemPageRows = (_itemTable.Height / 17) - 1;
		}

		#endregion Business

		#region Navigation

		/// <summary>
		/// Saves the active control's name plus the selected and focused category codes and item
		/// selectors into a CatScrState on _plPath.
		/// </summary>
		public override void GetScreenState()
		{
			var scrState = new CatScrState();
			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			PLCommon.GetSelNFocus(_catView, "CatCode", out scrState.SelCats, out scrState.FocusCat);
			PLCommon.GetSelNFocus(_itemView, "Selector", out scrState.SelItms, out scrState.FocusItm);
			_plPath.ScreenState = scrState; 
		}

		/// <summary>
		/// Another PLScrState type restores only the focused control. A RedoKey replaces the
		/// focused code in both the selection and the focus, e.g. SelCats [A, B], FocusCat B,
		/// RedoKey C gives [A, C] focused on C. It is cleared afterwards so a reused state does not
		/// apply it twice.
		/// </summary>
		public override void SetScreenState()
		{
			if (_plPath.ScreenState == null)
				return;

			CatScrState scrState = _plPath.ScreenState as CatScrState;
			if (scrState == null)
			{
                var prevClassScrState = _plPath.ScreenState as PLScrState;
			    if (prevClassScrState != null)
                    SetFocusControl(prevClassScrState.FocusCtl);
                
                return;
			}
            
			// use code in screenState
			string tempFocusCat = scrState.FocusCat;
			string[] tempSelCats = scrState.SelCats;
			if (scrState.RedoKey != null)
			{
				int n = tempSelCats.Length;
				for (int i = 0; i < n; i++)
				{
					if (tempSelCats[i] == tempFocusCat)
						tempSelCats[i] = scrState.RedoKey;
				}
				tempFocusCat = scrState.RedoKey;

				scrState.RedoKey = null;	// to be sure
			}
			PLCommon.SetSelNFocus(_catView, "CatCode", tempSelCats, tempFocusCat);
			SetEdits();
			// Items are rebuilt synchronously so their selection can be restored. Clearing the
			// queue then drops work queued meanwhile, such as the RefreshEditPad a focus change
			// adds, which would rebuild the item grid and lose that selection.
			BuildItemList();
			PLCommon.SetSelNFocus(_itemView, "Selector", scrState.SelItms, scrState.FocusItm);
			SetFocusControl(scrState.FocusCtl);
			_cmdQueue.Clear();					
		}
		#endregion Navigation

	}
	
}
