/*
 * Edits the material or equipment components of a price list: a search field and grid list every
 * component, edit fields below change the focused one, and a lower grid lists the items whose
 * activities use it. Initialize picks material or equipment from the screen type and queues a full
 * refresh. Most UI events only set _allStop and enqueue a command, and DoCmds later runs the first
 * queued command and discards the rest. Moving focus in the component grid first closes the
 * previous component's context, settling any cost changes through the ModifyCmpSpt dialog or the
 * saved keep-prices choice. It then opens the new component and queues an edit-pad and item-list
 * refresh. Each edit-field handler writes to the open primary context and mirrors the value into
 * the grid row, with _updateEdit blocking those writes while code fills the fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PL;
using Ixrerio.MP.Global;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.UI.PrintLib;
using Ixrerio.Rpt.PLAB;




namespace Ixrerio.UI.PLControls
{
	public class CompMat : PLScreen
	{
    private System.Windows.Forms.TextBox _codeEdit;
    private System.Windows.Forms.Label _codeLbl;
    private System.Windows.Forms.Button _editItem;
    private DevExpress.XtraGrid.GridControl _itemTable;
    private DevExpress.XtraGrid.Views.Grid.GridView _itemView;
    private DevExpress.XtraGrid.Columns.GridColumn _itemCode;
    private DevExpress.XtraGrid.Columns.GridColumn _itemAct;
    private DevExpress.XtraGrid.Columns.GridColumn _itemDesc;
    private DevExpress.XtraGrid.Columns.GridColumn _itemPrice;
    private DevExpress.XtraGrid.Views.Grid.GridView _cmpView;
    private System.Windows.Forms.Label _descriptionLbl;
    private DevExpress.XtraEditors.LookUpEdit _unit;
    private System.Windows.Forms.LinkLabel _unitLbl;
    private System.Windows.Forms.ComboBox _tax;
    private System.Windows.Forms.Label _taxLbl;
    private System.Windows.Forms.Label _priceLbl;
    private CalcBox _priceEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _cmpCode;
    private DevExpress.XtraGrid.Columns.GridColumn _cmpDesc;
    private Button _deleteCmp;
    private Button _addCmp;
    private DevExpress.XtraGrid.GridControl _cmpTable;
    private System.Windows.Forms.TextBox _descEdit;
    private System.Windows.Forms.CheckBox _conSupplied;
    /// <summary>
    /// Control to refocus after a key in the edit pad moved the component grid; ResetFocus uses it
    /// once and then clears it.
    /// </summary>
    private Control _focus = null;
    /// <summary>
    /// Rows bound to _cmpTable. BuildCmpList rebuilds them, while AddCmp and DuplicateCmps append
    /// to them directly without a full rebuild.
    /// </summary>
    private List<Comp> _cmpList = new List<Comp>();
    /// <summary>
    /// Items using the focused component, filled by FillCmpSptItemTable. CloseCmpCtxt reads its
    /// count to decide whether cost changes can be committed without asking.
    /// </summary>
    private List<SmItem> _itemList = new List<SmItem>();
    /// <summary>
    /// Pending QCmds values. DoCmds takes one entry and clears the rest, so enqueuing several
    /// commands in a row runs only the first.
    /// </summary>
    private System.Collections.Queue _cmdQueue = new System.Collections.Queue();
    private DevExpress.XtraGrid.Columns.GridColumn _cmpPrice;
    /// <summary>
    /// Last key pressed in the code box; a Back key changes how a duplicate code is resolved in
    /// _codeEdit_TextChanged.
    /// </summary>
    private Keys _lastCodeKey = Keys.KeyCode;
    /// <summary>
    /// Last code accepted for the focused component. Text that fails ValidData.IsValidPLCode is
    /// replaced by this value.
    /// </summary>
    private string _lastCode = "";
    private System.Windows.Forms.Label _itemsLbl;
    private bool _isMatType = false;
    /// <summary>
    /// True while code itself writes the edit fields, so the TextChanged, ValueChanged and
    /// SelectedIndexChanged handlers return without writing back to the data module.
    /// </summary>
    private bool _updateEdit = false;
    /// <summary>
    /// Rows treated as one page when edit-pad keys page through the component grid; recomputed on
    /// every resize of the table.
    /// </summary>
    private int _cmpPageRows;
    /// <summary>
    /// Length of the code suffix that duplicate resolution appended and left selected; a Back key
    /// uses it to strip that suffix.
    /// </summary>
    private int _lastSelLength = 0;
    /// <summary>
    /// Row handle whose Comp receives the restored price when CloseCmpCtxt rolls back cost changes.
    /// </summary>
    private int _editRow = 0;
    private ModifyCmpSpt _modCmp = null;
    private bool _keepPrices = false;
    private CmpMat_Context _modCmpMatCtxt = null;
    private GridSearchField _itemGSearch;
    private GridSearchField _cmpGSearch;
    private CmpEqu_Context _modCmpEquCtxt = null;
    private bool _inAddMode;
    private string _divCode;
    /// <summary>
    /// Set by Initialize so that only the first refresh puts focus into the component search field.
    /// </summary>
    private bool _focusSearch = false;
    /// <summary>
    /// List handed by reference to the base DelCmp on every delete.
    /// </summary>
    private List<string> _cmps = new List<string>();
        public CompMat()
		{

            InitializeComponent();
            LanguageReplacer.Replace(this);

		}

        /// <summary>
        /// Attaches the base-class grid handlers for keys, mouse and sorting to both grids. The
        /// item table's ProcessGridKey is wired in InitializeComponent, and this class overrides
        /// Grid_ProcessGridKey so that Return in the item grid opens the item.
        /// </summary>
        protected override void SetInheritedEvents()
        {
            _cmpView.BeforeSort += new EventHandler(GridView_BeforeSort);
            _cmpView.BeforeSort += new EventHandler(GridView_BeforeSort);
            _cmpView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
            
            _cmpTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
            _cmpTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
            _cmpTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
            _cmpTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);

            _itemView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
            _itemView.EndSorting += new EventHandler(GridView_EndSorting);
            _itemView.BeforeSort += new EventHandler(GridView_BeforeSort);
        }


        /// <summary>
        /// Sets up the screen in a fixed order. The base receives the data module and state first,
        /// and _modCmp is then initialized with _plDataMod and Xm8State. The screen type is then
        /// fixed as material or equipment. That choice drives the division code, the captions,
        /// which controls are visible and which context types are opened. SetReadOnly runs last
        /// because it re-enables edits and then applies the read-only flags on top.
        /// </summary>
        public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
        {
            base.Initialize(plDataMod, plPath, plDelegates, xm8State);            
            SetColumnHeadings();
            _modCmp = new ModifyCmpSpt();
            _modCmp.Initialize(_plDataMod, Xm8State);
            _isMatType = (plPath.ScrType == ScreenType.CmpMat);

            // Division code handed to every translator call and to the item-activity query: "M" on
            // a material screen, "E" otherwise.
            _divCode = _isMatType ? "M" : "E";
            _cmpTable.Text = _isMatType ? RS.PL_CONTROLS_MAT_COMPS : RS.PL_CONTROLS_EQUIP_COMPS;

            SetMaxes();
            SetCombos();
            SetVis();
            SetReadOnly();

            // The first data load is deferred to the command queue rather than run here.
            // _focusSearch tells that first GetFreshData to focus the search box.
            _focusSearch = true;
            _cmdQueue.Enqueue(QCmds.RefreshAll);

        }

        /// <summary>
        /// Replaces the designer captions with resource text. The "Code" and "Desc" keys must match
        /// the ListFields names given to the unit lookup in InitializeComponent.
        /// </summary>
        private void SetColumnHeadings()
        {
            _cmpCode.Caption = RS.PLC_CH_CODE;
            _cmpDesc.Caption = RS.PLC_CH_DESC;
            _cmpPrice.Caption = RS.PLC_CH_PRICE;
            _itemCode.Caption = RS.PLC_CH_CODE;
            _itemAct.Caption = RS.PLC_CH_ACT;
            _itemDesc.Caption = RS.PLC_CH_DESC;
            _itemPrice.Caption = RS.PLC_CH_UNIT_PRICE;

            _unit.Properties.LookUpData.ListFields["Code"].Caption = RS.PLC_CH_CODE;
            _unit.Properties.LookUpData.ListFields["Desc"].Caption = RS.PLC_CH_DESC;
        }

        /// <summary>
        /// EnableEdits(true) switches every edit on but forces unit, tax, contractor-supplied and
        /// delete off in read-only mode. Code, description and price stay enabled and are only made
        /// read-only, so their text can still be selected.
        /// </summary>
        public override void SetReadOnly()
        {
            base.SetReadOnly();
            EnableEdits(true);

            _codeEdit.ReadOnly = _readOnly;
            _descEdit.ReadOnly = _readOnly;
            _priceEdit.ReadOnly = _readOnly;
        }

        /// <summary>
        /// This override and the four after it allow copy, cut, paste, delete and duplicate
        /// unconditionally on the component grid and defer to the base for any other view,
        /// including the item grid.
        /// </summary>
        protected override bool GridCanCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
                return true;

            return base.GridCanCopy(view);
        }

        protected override bool GridCanCut(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
                return true;

            return base.GridCanCut(view);
        }

        protected override bool GridCanPaste(DevExpress.XtraGrid.Views.Grid.GridView view, Core.Sys.XactDoc pasteDoc)
        {
            if (view == _cmpView)
                return true;

            return base.GridCanPaste(view, pasteDoc);
        }

        protected override bool GridCanDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
                return true;

            return base.GridCanDelete(view);
        }

        protected override bool GridCanDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
                return true;

            return base.GridCanDuplicate(view);
        }

        /// <summary>
        /// Posts a status message and builds a transfer document from the selected components
        /// without removing them.
        /// </summary>
        protected override TransferContainerDoc GridCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_COMPS);
                return CopyCmps(false);
            }

            return base.GridCopy(view);
        }

        /// <summary>
        /// Same as a copy, but CopyCmps also deletes the selected components afterwards, unless the
        /// screen is read-only.
        /// </summary>
        protected override TransferContainerDoc GridCut(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_COMPS);
                return CopyCmps(true);
            }

            return base.GridCut(view);
        }

        /// <summary>
        /// Deletes the selected components through DelCmp and reports the delete as handled.
        /// </summary>
        protected override bool GridDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_COMPS);
                DelCmp();
                return true;
            }

            return base.GridDelete(view);
        }

        /// <summary>
        /// Returns whether at least one selected component was duplicated.
        /// </summary>
        protected override bool GridDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == _cmpView)
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_COMPS);
                return DuplicateCmps();
            }

            return base.GridDuplicate(view);
        }

        /// <summary>
        /// Reloads the component list and then selects the pasted components by their display
        /// codes, focusing the first one. GetFreshData rebuilds at once only when _allStop is set;
        /// otherwise it just queues RefreshAll.
        /// </summary>
        protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
        {
            GetFreshData();

            // Only the collection matching this screen's type is read, so pasting equipment
            // components into a material screen changes no selection.
            if (_isMatType && (pasteDoc.Components.MaterialComponents.Count > 0))
            {
                TransferMaterialComponentsDoc compList = pasteDoc.Components.MaterialComponents;
                int numCmps = compList.Count;

                string focusField = _cmpCode.FieldName;
                // One slot per pasted component. GetFirst and GetNext refill the same reusable
                // item object, so each code is copied out as a display string before the next
                // call.
                string[] keysArray = new string[numCmps];
                string focusKey = "";
                TransferMaterialComponentDoc item = new TransferMaterialComponentDoc();
                int i = 0;

                if (compList.GetFirst(item))
                {
                    // The first pasted component gets the focus. For example, pasting stored codes
                    // A and B gives keysArray [A', B'] and focusKey A', where the prime marks the
                    // display form.
                    focusKey = Xm8State.Translator.CmpCodeToDisplay(_divCode, item.Code);

                    do
                    {
                        keysArray[i++] = Xm8State.Translator.CmpCodeToDisplay(_divCode, item.Code);
                    } while (compList.GetNext(item));
                }

                PLCommon.SetSelNFocus(_cmpView, focusField, keysArray, focusKey);
            }
            else if (!_isMatType && pasteDoc.Components.EquipmentComponents.Count > 0)
            {
                TransferEquipmentComponentsDoc compList = pasteDoc.Components.EquipmentComponents;
                int numCmps = compList.Count;

                string focusField = _cmpCode.FieldName;
                string[] keysArray = new string[numCmps];
                string focusKey = "";
                TransferEquipmentComponentDoc item = new TransferEquipmentComponentDoc();
                int i = 0;

                if (compList.GetFirst(item))
                {
                    focusKey = Xm8State.Translator.CmpCodeToDisplay(_divCode, item.Code);

                    do
                    {
                        keysArray[i++] = Xm8State.Translator.CmpCodeToDisplay(_divCode, item.Code);
                    } while (compList.GetNext(item));
                }

                PLCommon.SetSelNFocus(_cmpView, focusField, keysArray, focusKey);
            }
        }



		/// <summary>
		/// Unhooks the Idle handler before base disposal. The ModifyCmpSpt dialog is disposed only
		/// on an explicit dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            Idle -= new EventHandler(CmpSpt_Idle);

            if (disposing && (_modCmp != null))
                _modCmp.Dispose();   

			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds the layout. It also starts and ends initialization of the base-class editors and
		/// timer, and configures both grids: the component grid is sorted ascending by CmpCode and
		/// the item grid by ItemCode. Code and search boxes upper-case input, the edit-field events
		/// are attached, and Idle is routed to CmpSpt_Idle.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompMat));
            this._codeEdit = new System.Windows.Forms.TextBox();
            this._codeLbl = new System.Windows.Forms.Label();
            this._deleteCmp = new System.Windows.Forms.Button();
            this._addCmp = new System.Windows.Forms.Button();
            this._cmpTable = new DevExpress.XtraGrid.GridControl();
            this._cmpView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._cmpCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this._cmpDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._cmpPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this._descEdit = new System.Windows.Forms.TextBox();
            this._descriptionLbl = new System.Windows.Forms.Label();
            this._unit = new DevExpress.XtraEditors.LookUpEdit();
            this._unitLbl = new System.Windows.Forms.LinkLabel();
            this._tax = new System.Windows.Forms.ComboBox();
            this._taxLbl = new System.Windows.Forms.Label();
            this._priceEdit = new Core.UI.Extended.CalcBox();
            this._priceLbl = new System.Windows.Forms.Label();
            this._conSupplied = new System.Windows.Forms.CheckBox();
            this._itemGSearch = new Ixrerio.UI.PLControls.GridSearchField();
            this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this._editItem = new System.Windows.Forms.Button();
            this._itemTable = new DevExpress.XtraGrid.GridControl();
            this._cmpGSearch = new Ixrerio.UI.PLControls.GridSearchField();
            this._itemsLbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmpTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmpView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
            this.SuspendLayout();
            // 
            // _textEdit.Properties
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            // 
            // _rateEdit.Properties
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            // 
            // _dollarEdit.Properties
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            // 
            // _textROEdit.Properties
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.ReadOnly = true;
            // 
            // _checkEdit.Properties
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(591, 431);
            this._placeHolder.Name = "_placeHolder";
            // 
            // _codeEdit
            // 
            this._codeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._codeEdit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._codeEdit.ContextMenuStrip = this._textBoxMenu;
            this._codeEdit.Location = new System.Drawing.Point(56, 200);
            this._codeEdit.Name = "_codeEdit";
            this._codeEdit.Size = new System.Drawing.Size(92, 20);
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
            this._codeLbl.Location = new System.Drawing.Point(8, 203);
            this._codeLbl.Name = "_codeLbl";
            this._codeLbl.Size = new System.Drawing.Size(42, 15);
            this._codeLbl.TabIndex = 4;
            this._codeLbl.Text = "Code:";
            this._codeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _deleteCmp
            // 
            this._deleteCmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteCmp.ContextMenu = this._emptyMenu;
            this._deleteCmp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._deleteCmp.Location = new System.Drawing.Point(516, 78);
            this._deleteCmp.Name = "_deleteCmp";
            this._deleteCmp.TabIndex = 3;
            this._deleteCmp.Text = "Delete";
            this._deleteCmp.Click += new System.EventHandler(this._deleteCmp_Click);
            // 
            // _addCmp
            // 
            this._addCmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._addCmp.ContextMenu = this._emptyMenu;
            this._addCmp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._addCmp.Location = new System.Drawing.Point(516, 49);
            this._addCmp.Name = "_addCmp";
            this._addCmp.TabIndex = 2;
            this._addCmp.Text = "Add";
            this._addCmp.Click += new System.EventHandler(this._addCmp_Click);
            // 
            // _cmpTable
            // 
            this._cmpTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cmpTable.ContextMenuStrip = this._gridMenu;
            this._cmpTable.EditorsRepository = this._plRepository;
            this._cmpTable.Location = new System.Drawing.Point(5, 29);
            this._cmpTable.MainView = this._cmpView;
            this._cmpTable.Name = "_cmpTable";
            this._cmpTable.Size = new System.Drawing.Size(501, 162);
            this._cmpTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._cmpTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._cmpTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseImage), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this._cmpTable.TabIndex = 1;
            this._cmpTable.Resize += new System.EventHandler(this._cmpTable_Resize);
            // 
            // _cmpView
            // 
            this._cmpView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.HandleMouseEdit | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.BestFitMaxRowCount25) 
                        | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.CursorDisabled) 
                        | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.WantsFocusOnHover)));
            this._cmpView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._cmpCode,
            this._cmpDesc,
            this._cmpPrice});
            this._cmpView.DefaultEdit = this._textEdit;
            this._cmpView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._cmpView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._cmpView.GroupPanelText = "";
            this._cmpView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._cmpView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
            this._cmpView.Name = "_cmpView";
            this._cmpView.SelectionAnchorRowHandle = -999999;
            this._cmpView.UseDisabledBackColor = true;
            this._cmpView.VertScrollTipFieldName = null;
            this._cmpView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableAppearanceOddRow | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.DisableDisabledAppearance) 
                        | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AllowCopyPasteForEditingCells)));
            this._cmpView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._cmpView_FocusedRowChanged);
            this._cmpView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._cmpView_FocusedColumnChanged);            
            // 
            // _cmpCode
            // 
            this._cmpCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style228", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._cmpCode.Caption = "Code";
            this._cmpCode.FieldName = "CmpCode";
            this._cmpCode.Name = "_cmpCode";
            this._cmpCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted) 
                        | DevExpress.XtraGrid.Columns.ColumnOptions.AllowIncrementalSearch)));
            this._cmpCode.SortIndex = 0;
            this._cmpCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._cmpCode.VisibleIndex = 0;
            this._cmpCode.Width = 120;
            
            // 
            // _cmpDesc
            // 
            this._cmpDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style229", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._cmpDesc.Caption = "Description";
            this._cmpDesc.FieldName = "Description";
            this._cmpDesc.Name = "_cmpDesc";
            this._cmpDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted));
            this._cmpDesc.VisibleIndex = 1;
            this._cmpDesc.Width = 315;
            // 
            // _cmpPrice
            // 
            this._cmpPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style230", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._cmpPrice.Caption = "Price";
            this._cmpPrice.FieldName = "Price";
            this._cmpPrice.FormatString = "0.000";
            this._cmpPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._cmpPrice.Name = "_cmpPrice";
            this._cmpPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted) 
                        | DevExpress.XtraGrid.Columns.ColumnOptions.AllowIncrementalSearch)));
            this._cmpPrice.StyleName = "JustRight";
            this._cmpPrice.VisibleIndex = 2;
            this._cmpPrice.Width = 100;
            // 
            // _descEdit
            // 
            this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._descEdit.ContextMenuStrip = this._textBoxMenu;
            this._descEdit.Location = new System.Drawing.Point(235, 200);
            this._descEdit.Name = "_descEdit";
            this._descEdit.Size = new System.Drawing.Size(357, 20);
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
            this._descriptionLbl.Location = new System.Drawing.Point(160, 203);
            this._descriptionLbl.Name = "_descriptionLbl";
            this._descriptionLbl.Size = new System.Drawing.Size(64, 15);
            this._descriptionLbl.TabIndex = 6;
            this._descriptionLbl.Text = "Description:";
            this._descriptionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _unit
            // 
            this._unit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._unit.Location = new System.Drawing.Point(55, 223);
            this._unit.Name = "_unit";
            this._unit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._unit.Properties.DropDownRows = 12;
            this._unit.Properties.LookUpData.DisplayField = "Code";
            this._unit.Properties.LookUpData.KeyField = "Code";
            this._unit.Properties.LookUpData.ListFields.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Code", 50, "Code"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Desc", 100, "Description")});
            this._unit.Properties.NullString = "";
            this._unit.Properties.PopupWidth = 170;
            this._unit.Size = new System.Drawing.Size(94, 21);
            this._unit.TabIndex = 9;
            this._unit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this._unit_CloseUp);
            this._unit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._unit_KeyDown);
            this._unit.ValueChanged += new System.EventHandler(this._unit_ValueChanged);
            // 
            // _unitLbl
            // 
            this._unitLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._unitLbl.ContextMenu = this._emptyMenu;
            this._unitLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._unitLbl.Location = new System.Drawing.Point(3, 226);
            this._unitLbl.Name = "_unitLbl";
            this._unitLbl.Size = new System.Drawing.Size(52, 15);
            this._unitLbl.TabIndex = 8;
            this._unitLbl.TabStop = true;
            this._unitLbl.Text = "Unit:";
            this._unitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._unitLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._unitLbl_LinkClicked);
            // 
            // _tax
            // 
            this._tax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tax.ContextMenu = this._emptyMenu;
            this._tax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tax.Location = new System.Drawing.Point(235, 223);
            this._tax.Name = "_tax";
            this._tax.Size = new System.Drawing.Size(140, 21);
            this._tax.TabIndex = 11;
            this._tax.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tax_KeyDown);
            this._tax.SelectedIndexChanged += new System.EventHandler(this._tax_SelectedIndexChanged);
            // 
            // _taxLbl
            // 
            this._taxLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._taxLbl.ContextMenu = this._emptyMenu;
            this._taxLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._taxLbl.Location = new System.Drawing.Point(160, 226);
            this._taxLbl.Name = "_taxLbl";
            this._taxLbl.Size = new System.Drawing.Size(76, 15);
            this._taxLbl.TabIndex = 10;
            this._taxLbl.Text = "Tax Status:";
            this._taxLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _priceEdit
            // 
            this._priceEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._priceEdit.ContextMenuStrip = this._textBoxMenu;
            this._priceEdit.EvaluationHandler = null;
            this._priceEdit.Formulas = null;
            this._priceEdit.Functions = null;
            this._priceEdit.ListData = null;
            this._priceEdit.Location = new System.Drawing.Point(438, 222);
            this._priceEdit.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
            this._priceEdit.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._priceEdit.Name = "_priceEdit";
            this._priceEdit.NoParensOnFunctions = false;
            this._priceEdit.NumDecPlaces = 3;
            this._priceEdit.NumDigits = 10;
            this._priceEdit.Size = new System.Drawing.Size(154, 24);
            this._priceEdit.TabIndex = 13;
            this._priceEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._priceEdit.VarButtons = null;
            this._priceEdit.TextChanged += new System.EventHandler(this._priceEdit_TextChanged);
            this._priceEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._priceEdit_KeyDown);
            // 
            // _priceLbl
            // 
            this._priceLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._priceLbl.ContextMenu = this._emptyMenu;
            this._priceLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._priceLbl.Location = new System.Drawing.Point(400, 226);
            this._priceLbl.Name = "_priceLbl";
            this._priceLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._priceLbl.Size = new System.Drawing.Size(40, 15);
            this._priceLbl.TabIndex = 12;
            this._priceLbl.Text = "Price:";
            // 
            // _conSupplied
            // 
            this._conSupplied.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._conSupplied.ContextMenu = this._emptyMenu;
            this._conSupplied.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._conSupplied.Location = new System.Drawing.Point(438, 252);
            this._conSupplied.Name = "_conSupplied";
            this._conSupplied.Size = new System.Drawing.Size(154, 16);
            this._conSupplied.TabIndex = 14;
            this._conSupplied.Text = "Contractor Supplied";
            this._conSupplied.CheckedChanged += new System.EventHandler(this._conSupplied_CheckedChanged);
            // 
            // _itemGSearch
            // 
            this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._itemGSearch.GridView = this._itemView;
            this._itemGSearch.Location = new System.Drawing.Point(5, 286);
            this._itemGSearch.Name = "_itemGSearch";
            this._itemGSearch.Size = new System.Drawing.Size(501, 23);
            this._itemGSearch.TabIndex = 0;
            // 
            // _itemView
            // 
            this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.HandleMouseEdit | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.BestFitMaxRowCount25) 
                        | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.WantsFocusOnHover)));
            this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemAct,
            this._itemDesc,
            this._itemPrice});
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
            this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableAppearanceOddRow | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.DisableDisabledAppearance) 
                        | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AllowCopyPasteForEditingCells)));
            this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
            this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
            // 
            // _itemCode
            // 
            this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style231", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemCode.Caption = "Code";
            this._itemCode.FieldName = "ItemCode";
            this._itemCode.Name = "_itemCode";
            this._itemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted) 
                        | DevExpress.XtraGrid.Columns.ColumnOptions.AllowIncrementalSearch)));
            this._itemCode.SortIndex = 0;
            this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._itemCode.VisibleIndex = 0;
            this._itemCode.Width = 120;
            // 
            // _itemAct
            // 
            this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style232", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemAct.Caption = "Act";
            this._itemAct.FieldName = "Activity";
            this._itemAct.Name = "_itemAct";
            this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted) 
                        | DevExpress.XtraGrid.Columns.ColumnOptions.AllowIncrementalSearch)));
            this._itemAct.StyleName = "JustCenter";
            this._itemAct.VisibleIndex = 1;
            this._itemAct.Width = 50;
            // 
            // _itemDesc
            // 
            this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style233", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemDesc.Caption = "Description";
            this._itemDesc.Name = "_itemDesc";
            this._itemDesc.FieldName = "Description";
            this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted));
            this._itemDesc.VisibleIndex = 2;
            this._itemDesc.Width = 271;
            // 
            // _itemPrice
            // 
            this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style234", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseHorzAlignment
                        | DevExpress.Utils.StyleOptions.UseImage
                        | DevExpress.Utils.StyleOptions.UseWordWrap
                        | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemPrice.Caption = "Unit Price";
            this._itemPrice.FieldName = "Price";
            this._itemPrice.FormatString = "c";
            this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._itemPrice.Name = "_itemPrice";
            this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted) 
                        | DevExpress.XtraGrid.Columns.ColumnOptions.AllowIncrementalSearch)));
            this._itemPrice.StyleName = "JustRight";
            this._itemPrice.VisibleIndex = 3;
            this._itemPrice.Width = 100;
            // 
            // _editItem
            // 
            this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._editItem.ContextMenu = this._emptyMenu;
            this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._editItem.Location = new System.Drawing.Point(516, 331);
            this._editItem.Name = "_editItem";
            this._editItem.Size = new System.Drawing.Size(75, 23);
            this._editItem.TabIndex = 2;
            this._editItem.Text = "Edit...";
            this._editItem.Click += new System.EventHandler(this._editItem_Click);
            // 
            // _itemTable
            // 
            this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._itemTable.ContextMenuStrip = this._gridMenu;
            this._itemTable.EditorsRepository = this._plRepository;
            this._itemTable.Location = new System.Drawing.Point(5, 312);
            this._itemTable.MainView = this._itemView;
            this._itemTable.Name = "_itemTable";
            this._itemTable.Size = new System.Drawing.Size(501, 125);
            this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect
                        | DevExpress.Utils.StyleOptions.UseFont
                        | DevExpress.Utils.StyleOptions.UseForeColor
                        | DevExpress.Utils.StyleOptions.UseImage), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
            this._itemTable.TabIndex = 1;
            this._itemTable.Text = "Items Using Component";
            this._itemTable.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
            // 
            // _cmpGSearch
            // 
            this._cmpGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cmpGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._cmpGSearch.GridView = this._cmpView;
            this._cmpGSearch.Location = new System.Drawing.Point(5, 3);
            this._cmpGSearch.Name = "_cmpGSearch";
            this._cmpGSearch.Size = new System.Drawing.Size(501, 23);
            this._cmpGSearch.TabIndex = 0;
            // 
            // _itemsLbl
            // 
            this._itemsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._itemsLbl.AutoSize = true;
            this._itemsLbl.ContextMenu = this._emptyMenu;
            this._itemsLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._itemsLbl.Location = new System.Drawing.Point(5, 267);
            this._itemsLbl.Name = "_itemsLbl";
            this._itemsLbl.Size = new System.Drawing.Size(119, 13);
            this._itemsLbl.TabIndex = 47;
            this._itemsLbl.Text = "Items using component:";
            this._itemsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompMat
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(3, 3);
            this.Controls.Add(this._itemsLbl);
            this.Controls.Add(this._cmpGSearch);
            this.Controls.Add(this._conSupplied);
            this.Controls.Add(this._priceEdit);
            this.Controls.Add(this._tax);
            this.Controls.Add(this._taxLbl);
            this.Controls.Add(this._unit);
            this.Controls.Add(this._unitLbl);
            this.Controls.Add(this._descEdit);
            this.Controls.Add(this._descriptionLbl);
            this.Controls.Add(this._codeEdit);
            this.Controls.Add(this._codeLbl);
            this.Controls.Add(this._deleteCmp);
            this.Controls.Add(this._addCmp);
            this.Controls.Add(this._cmpTable);
            this.Controls.Add(this._priceLbl);
            this.Controls.Add(this._itemGSearch);
            this.Controls.Add(this._editItem);
            this.Controls.Add(this._itemTable);
            this.DockPadding.All = 5;
            this.Name = "CompMat";
            this.Idle += new System.EventHandler(this.CmpSpt_Idle);
            this.Controls.SetChildIndex(this._itemTable, 0);
            this.Controls.SetChildIndex(this._editItem, 0);
            this.Controls.SetChildIndex(this._itemGSearch, 0);
            this.Controls.SetChildIndex(this._priceLbl, 0);
            this.Controls.SetChildIndex(this._cmpTable, 0);
            this.Controls.SetChildIndex(this._addCmp, 0);
            this.Controls.SetChildIndex(this._deleteCmp, 0);
            this.Controls.SetChildIndex(this._codeLbl, 0);
            this.Controls.SetChildIndex(this._codeEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLbl, 0);
            this.Controls.SetChildIndex(this._descEdit, 0);
            this.Controls.SetChildIndex(this._unitLbl, 0);
            this.Controls.SetChildIndex(this._unit, 0);
            this.Controls.SetChildIndex(this._taxLbl, 0);
            this.Controls.SetChildIndex(this._tax, 0);
            this.Controls.SetChildIndex(this._priceEdit, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this.Controls.SetChildIndex(this._conSupplied, 0);
            this.Controls.SetChildIndex(this._cmpGSearch, 0);
            this.Controls.SetChildIndex(this._itemsLbl, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmpTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmpView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
            this.ResumeLayout(false);
        }

        #region Data
        /// <summary>
        /// Puts every selected component into a transfer document under the price list's currency.
        /// Display codes are converted back to stored codes before being added.
        /// </summary>
        private TransferContainerDoc CopyCmps(bool cut)
        {
            int[] rowsArray = _cmpView.GetSelectedRows();
            // Selected handles are sorted and reversed, so components are added from the highest
            // row handle down; a selection of {4, 1, 7} is visited as 7, 4, 1.
            Array.Sort(rowsArray);
            Array.Reverse(rowsArray);
            int numRows = rowsArray.Length;

            PriceList PL = _plDataMod.PL;
            TransferContainerDoc ret = new TransferContainerDoc();
            ret.Currency = PL.PLDoc.PLInfo.Currency;
            TransferMaterialComponentsDoc matComps = ret.Components.MaterialComponents;
            TransferEquipmentComponentsDoc equipComps = ret.Components.EquipmentComponents;

            for (int i = 0; i < numRows; ++i)
            {
                Comp cmp = _cmpView.GetRow(rowsArray[i]) as Comp;

                if (_isMatType)
                    matComps.Add(PL, Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode));
                else
                    equipComps.Add(PL, Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode));
            }

            // A cut in read-only mode behaves exactly like a copy, since nothing is deleted.
            if (cut && !_readOnly)
                DelCmp();

            return ret;
        }

        /// <summary>
        /// Duplicates each selected component inside one undo group, appends each copy to _cmpList
        /// directly and reselects the new codes. A failure shows a warning for that component and
        /// the loop goes on with the rest.
        /// </summary>
        private bool DuplicateCmps()
        {
            bool ret = false;
            string newCode = "";
            int[] rowsArray = _cmpView.GetSelectedRows();
            int numRows = rowsArray.Length;
            List<string> keysList = new List<string>();

            PrepareUndo();
            // The group flag passed is true when 20 or more rows are duplicated.
            _plDataMod.UndoGroupBegin(numRows >= 20);
            _cmpView.ClearSelection();
            // Selection is cleared and the open component context is closed before any duplicate
            // is made. Row handles were captured beforehand, so GetRow still reads the originals.
            _ctxt.ClosePrimary();

            for (int i = 0; i < numRows; ++i)
            {
                Comp cmp = _cmpView.GetRow(rowsArray[i]) as Comp;

                _lastRes = _isMatType
                    ? _plDataMod.DuplicateCmpMat(Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode), out newCode)
                    : _plDataMod.DuplicateCmpEqu(Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode), out newCode);

                if (_lastRes == null)
                {
                    newCode = Xm8State.Translator.CmpCodeToDisplay(_divCode, newCode);
                    keysList.Add(newCode);
                    // The copy takes the new display code with the source row's description and
                    // price; the grid is not rebuilt from the data module.
                    _cmpList.Add(new Comp(newCode, cmp.Description, cmp.Price));
                    ret = true;
                }
                else
                    MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_COMPS(cmp.CmpCode));
            }

            // The undo group is closed even when every duplication failed.
            _plDataMod.UndoGroupEnd();

            if (ret)
            {
                _cmpTable.RefreshDataSource();
                _cmpView.LayoutChanged();
                // Focus goes to newCode as left by the last duplication call, which is the last
                // copy when the final row succeeded.
                PLCommon.SetSelNFocus(_cmpView, _cmpCode.FieldName, keysList.ToArray(), newCode);
            }

            return ret;
        }

        /// <summary>
        /// Fixed input length caps for the code and description boxes.
        /// </summary>
        private void SetMaxes()
        {
            _codeEdit.MaxLength = 13;
            _descEdit.MaxLength = 256;
        }

        /// <summary>
        /// Rebuilds at once only when _allStop is already set. Otherwise it sets the flag and
        /// queues RefreshAll, so the real rebuild happens on the next DoCmds pass, where this
        /// method then takes the first branch.
        /// </summary>
        public override void GetFreshData()
        {
            if (_allStop)
            {
                // Pending cost changes on the open component are settled, and the item context
                // closed, before the list is rebuilt from the data module.
                CloseCmpCtxt(false);
                _ctxt.CloseSecondary();
                BuildCmpList();

                if (_focusSearch)
                {
                    _cmpGSearch.Focus();
                    _cmpGSearch.SelectAll();
                    _focusSearch = false;
                }

                CheckRestoreScreenState();
            }
            else
            {
                _allStop = true;
                _cmdQueue.Enqueue(QCmds.RefreshAll);
            }

        }

        /// <summary>
        /// Settles the open component's cost changes, possibly through a dialog, before the base
        /// decides whether the screen may close.
        /// </summary>
        public override bool WillClose()
        {
            CloseCmpCtxt(false);
            return base.WillClose();
        }

        /// <summary>
        /// Closes the component context, first deciding what happens to its cost changes. A cancel
        /// or an undo in progress rolls them back and restores the row's price. A component used by
        /// no items commits them without asking. Otherwise the keep-prices preference applies:
        /// NotSet asks through the ModifyCmpSpt dialog, KeepPrices keeps unit prices, and any other
        /// value does not. ClosePrimary runs on every path past the first check, and its result
        /// lands in _lastRes.
        /// </summary>
        protected override void CloseCmpCtxt(bool cancelChanges)
        {
            if (!PrimCtxt())
                return;

            // Both fields start null so only the one matching this screen's type is set.
            // ModProgress reads these fields, so they stay set through PrepProgress and
            // DoneProgress and are cleared after the decision.
            _modCmpMatCtxt = null;
            _modCmpEquCtxt = null;
            DivTypeEnum divType;
            string oldCode;

            if (_isMatType)
            {
                _modCmpMatCtxt = _plDataMod.GetCmpMat(_ctxt._primary);
                divType = DivTypeEnum.Material;
                oldCode = _modCmpMatCtxt.Cmp;
            }
            else
            {
                _modCmpEquCtxt = _plDataMod.GetCmpEqu(_ctxt._primary);
                divType = DivTypeEnum.Equipment;
                oldCode = _modCmpEquCtxt.Cmp;
            }

            if (((_modCmpMatCtxt != null) && _modCmpMatCtxt.HasCostChanges()) ||
                ((_modCmpEquCtxt != null) && _modCmpEquCtxt.HasCostChanges()))
            {
                bool doUndo;

                if (cancelChanges || _plDelegates.IsUndoing(out doUndo))
                {
                    // _cmpView_FocusedRowChanged sets _editRow to the row being left before
                    // calling here, so the rolled-back price lands on that row rather than on the
                    // newly focused one.
                    Comp cmp = _cmpView.GetRow(_editRow) as Comp;

                    if (_isMatType)
                    {
                        _modCmpMatCtxt.HandleCostChanges(false, EmptyCmpProg, false);
                        cmp.Price = _modCmpMatCtxt.UnitPrice;
                    }
                    else
                    {
                        _modCmpEquCtxt.HandleCostChanges(false, EmptyCmpProg, false);
                        cmp.Price = _modCmpEquCtxt.UnitPrice;
                    }

                    _cmpView.LayoutChanged();
                }
                else if (_itemList.Count == 0)
                {
                    if (_isMatType)
                        _modCmpMatCtxt.HandleCostChanges(true, EmptyCmpProg, false);
                    else
                        _modCmpEquCtxt.HandleCostChanges(true, EmptyCmpProg, false);
                }
                else
                {
                    switch (_plDelegates.GetKeepPrices())
                    {
                        case KeepUnitPrices.NotSet:
                            ClearDragIndices();
                            // The dialog receives the stored code, the division and the price
                            // currently in the price box.
                            _modCmp.SetCmpSpt(oldCode, divType, ModCmpSptType.ModCmp, Xm8State, _priceEdit.DoubleVal);
                            DialogResult result = _modCmp.ShowDialog(ParentForm);

                            if (result == DialogResult.OK)
                            {
                                // On OK, the remember flag and the keep choice are stored first,
                                // and the change is then run through the progress helpers with
                                // that choice.
                                RemChoice();
                                _keepPrices = _modCmp.KeepPrices;
                                PrepProgress(true, _divCode, oldCode, _keepPrices, false);
                                DoneProgress(_prog);
                            }
                            else
                            {
                                // Cancelling the dialog undoes the cost changes exactly as an undo
                                // would, restoring the context's price into the grid row.
                                Comp cmp = _cmpView.GetRow(_editRow) as Comp;

                                if (_isMatType)
                                {
                                    _modCmpMatCtxt.HandleCostChanges(false, EmptyCmpProg, false);
                                    cmp.Price = _modCmpMatCtxt.UnitPrice;
                                }
                                else
                                {
                                    _modCmpEquCtxt.HandleCostChanges(false, EmptyCmpProg, false);
                                    cmp.Price = _modCmpEquCtxt.UnitPrice;
                                }

                                _cmpView.LayoutChanged();
                            }
                            break;
                        case KeepUnitPrices.KeepPrices:
                            _keepPrices = true;
                            PrepProgress(true, _divCode, oldCode, _keepPrices, false);
                            DoneProgress(_prog);
                            break;
                        default:
                            _keepPrices = false;
                            PrepProgress(true, _divCode, oldCode, _keepPrices, false);
                            DoneProgress(_prog);
                            break;
                    }
                }
            }

            _modCmpMatCtxt = null;
            _modCmpEquCtxt = null;

            _lastRes = _ctxt.ClosePrimary();
        }


        /// <summary>
        /// Passes the dialog's remember flag and keep-prices choice to the base overload; does
        /// nothing when the dialog was never created.
        /// </summary>
        private void RemChoice()
        {
            if (_modCmp == null)
                return;

            RemChoice(_modCmp.RememberChoice, _modCmp.KeepPrices);
        }

        /// <summary>
        /// Called with the progress machinery: applies the cost changes of whichever component
        /// context is held, reporting through _prog.CmpProg, and honours keepPrices. The cmp, div
        /// and codes arguments are not read, and the result is always true.
        /// </summary>
        protected override bool ModProgress(bool cmp, string div, List<string> codes, bool keepPrices)
        {
            if (_isMatType)
            {
                if (_modCmpMatCtxt != null)
                    _modCmpMatCtxt.HandleCostChanges(true, _prog.CmpProg, keepPrices);
            }
            else if (_modCmpEquCtxt != null)
            {
                _modCmpEquCtxt.HandleCostChanges(true, _prog.CmpProg, keepPrices);
            }

            return true;
        }


        /// <summary>
        /// Rebuilds _cmpList from every component of this division. A temporary context steps
        /// through them with OpenNext until a call fails or no context is left. Each row holds
        /// display code, display description and unit price.
        /// </summary>
        private void BuildCmpList()
        {
            using (WaitIndicator wi = new WaitIndicator())
            {
                CmpMat_Context matCtxt;
                CmpEqu_Context equCtxt;

                _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_COMP_LIST);
                PLCommon.ClearGridNData(_cmpView);
                // The open component is settled and closed first, since the grid rows it refers to
                // are about to be replaced.
                CloseCmpCtxt(false);

                if (_isMatType)
                {
                    _lastRes = _plDataMod.OpenCmpMat(out _ctxt._temp, null, null);

                    while ((_lastRes == null) && TmpCtxt())
                    {
                        matCtxt = _plDataMod.GetCmpMat(_ctxt._temp);
                        _cmpList.Add(new Comp(Xm8State.Translator.CmpCodeToDisplay(_divCode, matCtxt.Cmp), 
                                                              Xm8State.Translator.CmpDescToDisplay(_divCode, matCtxt.Cmp, matCtxt.Desc), 
                                                              matCtxt.UnitPrice));
                        _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                    }
                }
                else
                {
                    _lastRes = _plDataMod.OpenCmpEqu(out _ctxt._temp, null, null);

                    while ((_lastRes == null) && TmpCtxt())
                    {
                        equCtxt = _plDataMod.GetCmpEqu(_ctxt._temp);
                        _cmpList.Add(new Comp(Xm8State.Translator.CmpCodeToDisplay(_divCode, equCtxt.Cmp), 
                                                              Xm8State.Translator.CmpDescToDisplay(_divCode, equCtxt.Cmp, equCtxt.Desc), 
                                                              equCtxt.UnitPrice));
                        _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                    }
                }

                _ctxt.CloseTemp();

                // An empty list leaves the grid unbound, clears the edit pad and disables it;
                // otherwise the list is bound and the edits enabled.
                if (_cmpList.Count > 0)
                {
                    _cmpTable.DataSource = _cmpList;
                    EnableEdits(true);
                }
                else
                {
                    ClearFields();
                    EnableEdits(false);
                }

                _cmpTable.RefreshDataSource();
                _plDelegates.StatusMsg("");
            }

            // Runs after the wait indicator is gone and calls the focus handler directly for row
            // 0. That opens the first component's context and queues an edit-pad refresh. The
            // context was already closed above, so the close inside the handler has nothing to
            // settle.
            if (_cmpView.RowCount > 0)
                _cmpView_FocusedRowChanged(_cmpView, new FocusedRowChangedEventArgs(0, 0));
        }

        /// <summary>
        /// Refills the item grid for the focused component. _allStop is cleared during the fill and
        /// set again afterwards, so a GetFreshData call made meanwhile only queues a refresh.
        /// </summary>
        private void BuildItemList()
        {
            using (new WaitIndicator())
            {
                _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_ITEM_LIST);
                _ctxt.CloseSecondary();
                _allStop = false;
                FillItemTable();
                _allStop = true;
                _plDelegates.StatusMsg("");
            }
        }

        /// <summary>
        /// Clears the item grid and, when a component with a non-empty code is focused, queries its
        /// item activities by division and stored code. The base FillCmpSptItemTable then fills the
        /// grid, _itemList and the Edit button.
        /// </summary>
        private void FillItemTable()
        {
            PLCommon.ClearGridNData(_itemView);

            if (_cmpView.RowCount == 0)
                return;

            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;

            if ((cmp == null) || string.IsNullOrEmpty(cmp.CmpCode))
                return;

            ItmAct_Filter filter;

            _lastRes = _plDataMod.OpenCmpItmAct(out _ctxt._temp, null, null, out filter, _divCode, 
                                                                Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode));
            FillCmpSptItemTable(_itemView, _itemTable, _editItem, _itemList, _divCode, filter);
        }


        /// <summary>
        /// Loads the unit lookup and the tax list. SetEdits indexes the tax entries with positions
        /// from LookupTaxTypeIndex, and _tax_SelectedIndexChanged maps the index back through
        /// LookupTaxTypeValues, so the entry order must stay as returned.
        /// </summary>
        private void SetCombos()
        {
            RefreshUnits();

            _tax.Items.Clear();
            string[] taxTypes = _plDataMod.GetTaxTypeChoices();

            if (taxTypes != null)
                _tax.Items.AddRange(taxTypes);
        }

        /// <summary>
        /// Each unit choice string is split into code and description, both translated for display,
        /// and bound to the lookup keyed by display code. KeyValue therefore always holds a display
        /// code. A null result leaves the previous source in place.
        /// </summary>
        private void RefreshUnits()
        {
            string[] choices = _plDataMod.GetUnitChoices(false, true);

            if (choices != null)
            {
                string code, desc;
                List<Unit> units = new List<Unit>();

                for (int i = 0, count = choices.Length; i < count; ++i)
                {
                    PLCommon.ParseUnit(choices[i], out code, out desc);
                    units.Add(new Unit(Xm8State.Translator.UnitCodeToDisplay(code),
                                                 Xm8State.Translator.UnitDescToDisplay(code, desc)));
                }

                _unit.Properties.LookUpData.DataSource = units;
            }
        }

        /// <summary>
        /// Only materials carry the contractor-supplied flag, so the check box is hidden on
        /// equipment screens.
        /// </summary>
        private void SetVis()
        {
            _conSupplied.Visible = _isMatType;
        }
        #endregion


        #region Controller Commands
        public override void DoScreenCmds()
        {
            DoCmds();
        }

        /// <summary>
        /// Runs a single queued command per call and drops whatever else was queued. A queue of
        /// [RefreshEditPad, RefreshAll] runs only RefreshEditPad. After Die the queue is emptied
        /// without running anything.
        /// </summary>
        protected override void DoCmds()
        {
            if (_cmdQueue == null)
                return;

            if (_die)
            {
                _cmdQueue.Clear();
                return;
            }

            if (_cmdQueue.Count > 0)
            {
                QCmds cmd = (QCmds)_cmdQueue.Dequeue();
                _cmdQueue.Clear();

                switch (cmd)
                {
                    // Secondary and tertiary add, delete and tertiary refresh have no meaning on
                    // this screen and are ignored.
                    case QCmds.AddSecondary:
                    case QCmds.DelSecondary:
                    case QCmds.AddTertiary:
                    case QCmds.DelTertiary:
                    case QCmds.RefreshTertiary:
                        break;
                    case QCmds.AddPrimary:
                        AddCmp();
                        break;
                    case QCmds.DelPrimary:
                        DelCmp();
                        break;
                    case QCmds.CmdIEdit:
                        EditItem();
                        break;
                    case QCmds.RefreshPrimary:
                        BuildCmpList();
                        break;
                    case QCmds.RefreshSecondary:
                        BuildItemList();
                        break;
                    // Fills the edit pad from the open component and selects the code text if a
                    // component was just added. The add flag is then cleared and the item list
                    // reloaded.
                    case QCmds.RefreshEditPad:
                        SetEdits();

                        if (_inAddMode)
                            SelectCodeEdit();

                        _inAddMode = false;
                        BuildItemList();
                        break;
                    case QCmds.RefreshAll:
                        GetFreshData();
                        break;
                }
            }
        }
        #endregion


        #region Handlers
        /// <summary>
        /// This handler and the next two only queue their command and set _allStop, so the work
        /// runs from DoCmds rather than inside the click.
        /// </summary>
        private void _addCmp_Click(object sender, EventArgs e)
        {
            _allStop = true;
            _cmdQueue.Enqueue(QCmds.AddPrimary);
        }

        private void _deleteCmp_Click(object sender, EventArgs e)
        {
            _allStop = true;
            _cmdQueue.Enqueue(QCmds.DelPrimary);
        }

        private void _editItem_Click(object sender, EventArgs e)
        {
            _allStop = true;
            _cmdQueue.Enqueue(QCmds.CmdIEdit);
        }

        /// <summary>
        /// Return in the item grid opens the focused item for editing; any other key, or Return in
        /// the component grid, goes to the base handling.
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
        /// A double click that lands on a row of the item grid opens that item, while double clicks
        /// on headers or empty space are ignored.
        /// </summary>
        private void _itemView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                GridHitInfo hitInfo = _itemView.CalcHitInfo(new Point(e.X, e.Y));

                if (hitInfo.InRow)
                {
                    _allStop = true;
                    _cmdQueue.Enqueue(QCmds.CmdIEdit);
                }
            }
        }
        #endregion


        #region Query
        /// <summary>
        /// Adds a component under PLCommon.NEW_CMP_STR. On a duplicate error it retries with the
        /// alternative code the error supplies, up to ten more times. Any other error ends the
        /// retries, and a final failure shows a warning and returns with nothing changed. On
        /// success the new row is built from the context's code, description and price and focused,
        /// and the code box gets focus for typing.
        /// </summary>
        private void AddCmp()
        {
            PrepareUndo();
            string newCode = PLCommon.NEW_CMP_STR;
            _cmpView.ClearSelection();
            CloseCmpCtxt(false);

            if (_isMatType)
            {
                _lastRes = _plDataMod.AddCmpMat(out _ctxt._primary, newCode);

                for (int i = 0; (_lastRes != null) && (i < 10); ++i)
                {
                    if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
                    {
                        newCode = (_lastRes._exception as DuplicateException).AlternativeCode;
                        _lastRes = _plDataMod.AddCmpMat(out _ctxt._primary, newCode);
                    }
                    else
                        break;
                }

                if ((_lastRes == null) && PrimCtxt())
                {
                    CmpMat_Context cmpMat = _plDataMod.GetCmpMat(_ctxt._primary);
                    _cmpList.Add(new Comp(cmpMat.Cmp, cmpMat.Desc, cmpMat.UnitPrice));
                }
                else
                {
                    MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_COMP);
                    return;
                }
            }
            else
            {
                _lastRes = _plDataMod.AddCmpEqu(out _ctxt._primary, newCode);

                for (int i = 0; (_lastRes != null) && (i < 10); ++i)
                {
                    if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
                    {
                        newCode = (_lastRes._exception as DuplicateException).AlternativeCode;
                        _lastRes = _plDataMod.AddCmpEqu(out _ctxt._primary, newCode);
                    }
                    else
                        break;
                }

                if ((_lastRes == null) && PrimCtxt())
                {
                    CmpEqu_Context cmpEqu = _plDataMod.GetCmpEqu(_ctxt._primary);
                    _cmpList.Add(new Comp(cmpEqu.Cmp, cmpEqu.Desc, cmpEqu.UnitPrice));
                }
                else
                {
                    MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_COMP);
                    return;
                }
            }

            if (_cmpList.Count > 0)
            {
                _cmpTable.DataSource = _cmpList;
                _cmpTable.RefreshDataSource();
                // Makes the next RefreshEditPad select the whole code text so typing replaces the
                // placeholder.
                _inAddMode = true;
                PLCommon.SetSelNFocus(_cmpView, _cmpCode.FieldName, new string[] { newCode }, newCode);
                EnableEdits(true);
            }
            else
            {
                ClearFields();
                EnableEdits(false);
            }

            SetItemListText();
            _codeEdit.Focus();
            _codeEdit.SelectAll();

            _lastCode = newCode;
            // Records how many characters duplicate resolution appended. If the alternative code
            // is one character longer than NEW_CMP_STR, this is 1, which _codeEdit_TextChanged
            // uses when the user backspaces.
            _lastSelLength = newCode.Length - PLCommon.NEW_CMP_STR.Length;
        }

        /// <summary>
        /// Delegates the delete to the base. When the base reports success and no components
        /// remain, the edit pad is cleared and disabled.
        /// </summary>
        private void DelCmp()
        {
            if (DelCmp(_cmpView, _divCode, _cmps, ref _keepPrices) && (_cmpView.RowCount == 0))
            {
                ClearFields();
                EnableEdits(false);
                SetItemListText();
            }
        }

        
        /// <summary>
        /// Needs an item context opened by focusing a row in the item grid. The screen is stopped
        /// with Die before navigating to the item screen, and the data path is disposed once
        /// Navigate returns.
        /// </summary>
        private void EditItem()
        {
            if (!SecCtxt())
                return;

            using (PL_DataPath editDP = _plDataMod.GetItm(_ctxt._secondary).GetDataPath())
            {
                Die();
                _plDelegates.Navigate(new PLPath(_plDataMod, editDP, ScreenType.Item));
            }
        }


        /// <summary>
        /// Returns focus to the control that handled the last edit-pad key. A TextBox gets its
        /// caret at the end, and other controls get SelectAll if their type has a public method of
        /// that name.
        /// </summary>
        private void ResetFocus()
        {
            if (_focus == null)
                return;

            _focus.Focus();

            if (_focus is TextBox)
                ((TextBox)_focus).SelectionStart = _focus.Text.Length;
            else
            {
                MethodInfo selectMethod = _focus.GetType().GetMethod("SelectAll");

                if (selectMethod != null)
                    selectMethod.Invoke(_focus, new object[0]);
            }

            _focus = null;
        }

        /// <summary>
        /// Blanks every edit field and empties the item list and grid; the Edit button is disabled
        /// because no item can be focused.
        /// </summary>
        private void ClearFields()
        {
            _codeEdit.Text = "";
            _descEdit.Text = "";

            _unit.Properties.LookUpData.KeyValue = null;
            _tax.SelectedIndex = -1;
            _priceEdit.DoubleVal = 0;
            _itemGSearch.Text = "";
            _itemList.Clear();
            _itemTable.RefreshDataSource();
            _editItem.Enabled = false;
        }

        /// <summary>
        /// The add button depends only on read-only mode, so a new component can be added even when
        /// the list is empty and the other edits are disabled.
        /// </summary>
        private void EnableEdits(bool enable)
        {
            _codeEdit.Enabled = enable;
            _descEdit.Enabled = enable;
            _unit.Enabled = _readOnly ? false : enable; 
            _tax.Enabled = _readOnly ? false : enable;
            _priceEdit.Enabled = enable;
            _conSupplied.Enabled = _readOnly ? false : enable;
            _itemGSearch.Enabled = enable;
            _deleteCmp.Enabled = _readOnly ? false : enable;
            _addCmp.Enabled = !_readOnly;
        }

        /// <summary>
        /// Fills the edit pad from the focused row and the open component context with _updateEdit
        /// set, so the change handlers do not write the same values back. Unit, tax and
        /// contractor-supplied need an open context; code, description and price come from the grid
        /// row.
        /// </summary>
        private void SetEdits()
        {
            if (_cmpView.RowCount == 0)
                return;

            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;

            if (cmp != null)
            {
                CmpMat_Context matCtxt = null;
                CmpEqu_Context equCtxt = null;

                if (_isMatType)
                    matCtxt = _plDataMod.GetCmpMat(_ctxt._primary);
                else
                    equCtxt = _plDataMod.GetCmpEqu(_ctxt._primary);

                _updateEdit = true;
                _codeEdit.Text = cmp.CmpCode;
                _descEdit.Text = cmp.Description;
                _priceEdit.DoubleVal = cmp.Price;

                if (PrimCtxt())
                {
                    int nTaxType, dTaxType;
                    string unitCode;

                    if (_isMatType)
                    {
                        unitCode = matCtxt.Unit;
                        unitCode = Xm8State.Translator.UnitCodeToDisplay(unitCode);
                    }
                    else
                    {
                        unitCode = equCtxt.Unit;
                        unitCode = Xm8State.Translator.UnitCodeToDisplay(unitCode);
                    }

                    _unit.Properties.LookUpData.KeyValue = unitCode;
                    // The first two lookups find the tax entry that the default resolves to and
                    // the entry standing for "use default". The second gets relabelled with
                    // PLConst.Def and the first entry's text. If they return 1 and 0, entry 0
                    // shows Def followed by entry 1's text.
                    _plDataMod.LookupTaxTypeIndex(false, _isMatType ? matCtxt.TaxableDefault : equCtxt.TaxableDefault, out nTaxType);
                    _plDataMod.LookupTaxTypeIndex( true, _isMatType ? matCtxt.TaxableDefault : equCtxt.TaxableDefault, out dTaxType);
                    _tax.Items[dTaxType] = PLConst.Def + (string)_tax.Items[nTaxType];
                    // The selected entry comes from whether the component follows the default and
                    // from its own taxable value.
                    _plDataMod.LookupTaxTypeIndex(_isMatType ? matCtxt.TaxableIsDefault : equCtxt.TaxableIsDefault, 
                                                                        _isMatType ? matCtxt.Taxable : equCtxt.Taxable, out nTaxType);
                    _tax.SelectedIndex = nTaxType;

                    if (_isMatType)
                        _conSupplied.Checked = matCtxt.ContractorSupplied;
                }

                _updateEdit = false;
            }

            // After filling, the item caption follows the new code and focus goes back to the
            // control that triggered the row change.
            SetItemListText();
            ResetFocus();
            ClearDragIndices();
        }

        private void SelectCodeEdit()
        {
            if (_codeEdit.Text.Length > 0)
                _codeEdit.SelectAll();
        }


        /// <summary>
        /// Closes the previous component with _editRow pointing at the row being left, then points
        /// _editRow at the new row. It opens the new component's context by stored code and queues
        /// RefreshEditPad to fill the pad and item list.
        /// </summary>
        private void _cmpView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            RestartWait();
            _allStop = true;
            _editRow = e.PrevFocusedRowHandle;
            CloseCmpCtxt(false);
            _editRow = e.FocusedRowHandle;
            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;

            if (cmp != null)
            {
                _lastRes = _isMatType
                    ? _plDataMod.OpenCmpMat(out _ctxt._primary, null, Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode))
                    : _plDataMod.OpenCmpEqu(out _ctxt._primary, null, Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode));
            }

            _cmdQueue.Enqueue(QCmds.RefreshEditPad);
        }

        private void _cmpView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
        }

        /// <summary>
        /// With no code the table caption is blank, but the label is always set from the resource
        /// text, even for an empty code.
        /// </summary>
        private void SetItemListText()
        {
            _itemTable.Text = _codeEdit.Text.Length == 0 ? string.Empty : RS.PL_CONTROLS_ITEMS_USING_COMP(_codeEdit.Text);
            _itemsLbl.Text = RS.PL_CONTROLS_ITEMS_USING_COMP(_codeEdit.Text);
        }

        /// <summary>
        /// Renames the open component as the user types. Input that fails validation reverts to
        /// _lastCode. A duplicate is replaced by the alternative code, with a second retry if that
        /// also clashes, and the appended part is left selected. Nothing is written while the pad
        /// is being filled, without a context, or when the box is empty.
        /// </summary>
        private void _codeEdit_TextChanged(object sender, EventArgs e)
        {
            if (_updateEdit || !PrimCtxt() || (_codeEdit.Text.Length == 0))
                return;

            if (!ValidData.IsValidPLCode(_codeEdit.Text))
            {
                _updateEdit = true;
                _codeEdit.Text = _lastCode;
                _updateEdit = false;
                return;
            }

            string procCode = _codeEdit.Text;

            PrepareUndo();

            _lastRes = _isMatType
                ? _plDataMod.GetCmpMat(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode))
                : _plDataMod.GetCmpEqu(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode));

            if (_lastRes != null)
            {
                if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
                {
                    string altCode = Xm8State.Translator.CmpCodeToDisplay(_divCode, (_lastRes._exception as DuplicateException).AlternativeCode);
                    string oldCode = Xm8State.Translator.CmpCodeToDisplay(_divCode, (_lastRes._exception as DuplicateException).OldCode);
                    procCode = altCode;

                    // Backspacing over a selected suffix would otherwise get the same suffix back.
                    // Say the last code was ABC1 with "1" selected, Back leaves ABC, and the clash
                    // offers ABC1 again. One more character is then dropped along with the suffix,
                    // giving AB.
                    if ((altCode == _lastCode) || (oldCode == _lastCode))
                    {
                        if (_lastCodeKey == Keys.Back)
                            procCode = procCode.Remove(procCode.Length - (_lastSelLength + 1), _lastSelLength + 1);
                    }

                    _lastRes = _isMatType
                        ? _plDataMod.GetCmpMat(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode))
                        : _plDataMod.GetCmpEqu(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode));

                    if ((_lastRes != null) && (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate))
                    {
                        procCode = Xm8State.Translator.CmpCodeToDisplay(_divCode, (_lastRes._exception as DuplicateException).AlternativeCode);
                        _lastRes = _isMatType
                            ? _plDataMod.GetCmpMat(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode))
                            : _plDataMod.GetCmpEqu(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_divCode, procCode));
                    }

                    int selPos;

                    // selPos is the first position where the final code differs from what was
                    // typed. Typed ABC resolved to ABC2 gives selPos 3, so only the added "2" is
                    // selected and further typing replaces it.
                    for (selPos = 0; selPos < procCode.Length; ++selPos)
                    {
                        if ((selPos >= _codeEdit.Text.Length) || (_codeEdit.Text[selPos] != procCode[selPos]))
                            break;
                    }

                    _updateEdit = true;
                    _codeEdit.Text = procCode;
                    _codeEdit.SelectionStart = selPos;
                    _codeEdit.SelectionLength = _codeEdit.Text.Length - selPos;
                    _updateEdit = false;
                }
            }

            SetItemListText();
            _lastCode = procCode;
            _lastSelLength = _codeEdit.SelectionLength;
            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;
            cmp.CmpCode = procCode;
            _cmpView.LayoutChanged();
        }

        /// <summary>
        /// Writes the description through the translator using the row's stored code, then shows
        /// the untranslated text in the grid row.
        /// </summary>
        private void _descEdit_TextChanged(object sender, EventArgs e)
        {
            if (_updateEdit || !PrimCtxt())
                return;

            PrepareUndo();
            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;
            string code = Xm8State.Translator.CmpCodeFromDisplay(_divCode, cmp.CmpCode);

            _lastRes = _isMatType 
                ? _plDataMod.GetCmpMat(_ctxt._primary).SetDesc(Xm8State.Translator.CmpDescFromDisplay(_divCode, code, _descEdit.Text))
                : _plDataMod.GetCmpEqu(_ctxt._primary).SetDesc(Xm8State.Translator.CmpDescFromDisplay(_divCode, code, _descEdit.Text));

            cmp.Description = _descEdit.Text;
            _cmpView.LayoutChanged();
        }

        /// <summary>
        /// Writes the unit price to the open context and mirrors it into the grid row; ranges are
        /// those configured on the price box.
        /// </summary>
        private void _priceEdit_TextChanged(object sender, EventArgs e)
        {
            if (_updateEdit || !PrimCtxt())
                return;

            PrepareUndo();

            _lastRes = _isMatType
                ? _plDataMod.GetCmpMat(_ctxt._primary).SetUnitPrice(_priceEdit.DoubleVal)
                : _plDataMod.GetCmpEqu(_ctxt._primary).SetUnitPrice(_priceEdit.DoubleVal);

            Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;
            cmp.Price = _priceEdit.DoubleVal;
            _cmpView.LayoutChanged();
        }

        /// <summary>
        /// Opens the focused item as the secondary context for EditItem. The displayed code is
        /// split into category and selection parts, and each is translated back to its stored form.
        /// Rows without a code are skipped.
        /// </summary>
        private void _itemView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            string dispCode = (string)_itemView.GetRowCellValue(e.FocusedRowHandle, _itemCode);

            if (string.IsNullOrEmpty(dispCode))
                return;

            string catCode, selCode;
            Core.Data.Item.ExtractCodePieces(dispCode, out catCode, out selCode);
            _ctxt.CloseSecondary();
            string code = Xm8State.Translator.CatCodeFromDisplay(catCode);

            _lastRes = _plDataMod.OpenItm(out _ctxt._secondary, code, Xm8State.Translator.SelCodeFromDisplay(code, selCode));
        }

        /// <summary>
        /// Remembers the key for duplicate handling, then lets the edit-pad key helper move the
        /// component grid, paging by _cmpPageRows. A handled key records this box so focus returns
        /// here after the pad refreshes.
        /// </summary>
        private void _codeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            RestartWait();
            _lastCodeKey = e.KeyCode;
            PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

            if (e.Handled)
                _focus = _codeEdit;
        }

        private void _descEdit_KeyDown(object sender, KeyEventArgs e)
        {
            RestartWait();
            PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

            if (e.Handled)
                _focus = _descEdit;
        }

        private void _priceEdit_KeyDown(object sender, KeyEventArgs e)
        {
            RestartWait();
            PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

            if (e.Handled)
                _focus = _priceEdit;
        }

        /// <summary>
        /// Only Ctrl combinations go to the grid navigation helper, leaving plain keys to the
        /// lookup; the tax handler below does the same.
        /// </summary>
        private void _unit_KeyDown(object sender, KeyEventArgs e)
        {
            RestartWait();

            if (e.Control)
            {
                PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

                if (e.Handled)
                    _focus = _unit;
            }
        }

        private void _tax_KeyDown(object sender, KeyEventArgs e)
        {
            RestartWait();

            if (e.Control)
            {
                PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

                if (e.Handled)
                    _focus = _tax;
            }
        }

        /// <summary>
        /// Integer division: a table 162 pixels high gives 162 / 17 = 9, minus 1, so 8 rows per
        /// page.
        /// </summary>
        private void _cmpTable_Resize(object sender, EventArgs e)
        {
            _cmpPageRows = (_cmpTable.Height / 17) - 1;
        }

        /// <summary>
        /// Maps the chosen entry back to a default flag and a taxable value. A default choice sets
        /// TaxableIsDefault; any other sets Taxable, for material and equipment alike.
        /// </summary>
        private void _tax_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updateEdit || !PrimCtxt())
                return;

            PrepareUndo();
            bool trueFalse, def;
            _plDataMod.LookupTaxTypeValues(_tax.SelectedIndex, out def, out trueFalse);

            if (_isMatType)
            {
                if (def)
                    _plDataMod.GetCmpMat(_ctxt._primary).SetTaxableIsDefault(true);
                else
                    _plDataMod.GetCmpMat(_ctxt._primary).SetTaxable(trueFalse);
            }
            else
            {
                if (def)
                    _plDataMod.GetCmpEqu(_ctxt._primary).SetTaxableIsDefault(true);
                else
                    _plDataMod.GetCmpEqu(_ctxt._primary).SetTaxable(trueFalse);
            }
        }

        /// <summary>
        /// Only material components store the contractor-supplied flag; on equipment screens the
        /// box is hidden and nothing is written.
        /// </summary>
        private void _conSupplied_CheckedChanged(object sender, EventArgs e)
        {
            if (_updateEdit || !PrimCtxt())
                return;

            PrepareUndo();

            if (_isMatType)
                _plDataMod.GetCmpMat(_ctxt._primary).SetContractorSupplied(_conSupplied.Checked);
        }

        /// <summary>
        /// Writes the chosen unit after translating the display code back to the stored one; a
        /// cleared lookup with a null key writes nothing.
        /// </summary>
        private void _unit_ValueChanged(object sender, EventArgs e)
        {
            string dispUnit = _unit.Properties.LookUpData.KeyValue as string;

            if (_updateEdit || !PrimCtxt() || (dispUnit == null))
                return;

            PrepareUndo();
            string unit = dispUnit;
            
            if (_isMatType)
            {
                unit = Xm8State.Translator.UnitCodeFromDisplay(unit);
                _plDataMod.GetCmpMat(_ctxt._primary).SetUnit(unit);
            }
            else
            {
                unit = Xm8State.Translator.UnitCodeFromDisplay(unit);
                _plDataMod.GetCmpEqu(_ctxt._primary).SetUnit(unit);
            }
        }

        /// <summary>
        /// Restores the lookup's read-only state from the screen's flag each time the drop-down
        /// closes.
        /// </summary>
        private void _unit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            _unit.Properties.ReadOnly = _readOnly;
        }
        #endregion


        #region State
        /// <summary>
        /// Saves the focused control's name, plus the selected and focused codes of both grids,
        /// into the path so the screen can be restored later.
        /// </summary>
        public override void GetScreenState()
        {
            CmpMatScrState scrState = new CmpMatScrState();

            scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
            PLCommon.GetSelNFocus(_cmpView, "CmpCode", out scrState.SelCmps, out scrState.FocusCmp);
            PLCommon.GetSelNFocus(_itemView, "ItemCode", out scrState.SelItms, out scrState.FocusItm);

            _plPath.ScreenState = scrState;
        }

        /// <summary>
        /// Restores a saved state. A state of another PLScrState type restores only the focused
        /// control. A RedoKey replaces the focused code both in the selection and as the focus, and
        /// is cleared so it applies once: selection [A, B] focused on B with RedoKey C becomes [A,
        /// C] focused on C. The queue is emptied at the end, so pending refreshes cannot undo the
        /// restored selection.
        /// </summary>
        public override void SetScreenState()
        {
            if (_plPath.ScreenState == null)
                return;
            else if (!(_plPath.ScreenState is CmpMatScrState))
            {
                if (_plPath.ScreenState is PLScrState)
                    SetFocusControl(((PLScrState)_plPath.ScreenState).FocusCtl);

                return;
            }

            CmpMatScrState scrState = (CmpMatScrState)_plPath.ScreenState;
            string focusCmp = scrState.FocusCmp;
            string[] selCmps = scrState.SelCmps;

            if (scrState.RedoKey != null)
            {
                for (int i = 0, count = selCmps.Length; i < count; ++i)
                {
                    if (selCmps[i] == focusCmp)
                        selCmps[i] = scrState.RedoKey;
                }

                focusCmp = scrState.RedoKey;
                scrState.RedoKey = null;
            }

            PLCommon.SetSelNFocus(_cmpView, "CmpCode", selCmps, focusCmp);
            SetEdits();
            BuildItemList();
            PLCommon.SetSelNFocus(_itemView, "ItemCode", scrState.SelItms, scrState.FocusItm);
            SetFocusControl(scrState.FocusCtl);
            _cmdQueue.Clear();
        }
        #endregion

        /// <summary>
        /// Swallows any character that ValidData rejects for a code, before it reaches the text
        /// box.
        /// </summary>
        private void _codeEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!ValidData.IsValidCharForPLCode(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Opens the unit list dialog on the current unit, read-only when the screen is. A new unit
        /// is applied only if the dialog was accepted, the screen is editable and the selection
        /// differs. Every other outcome writes the previous display code back into the lookup.
        /// </summary>
        private void _unitLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SmartListModel.SLFlags xmFlags = SmartListModel.SLFlags.SL_NONE;

            if (_readOnly)
                xmFlags |= SmartListModel.SLFlags.SL_READ_ONLY;

            string dispCode = _unit.Properties.LookUpData.KeyValue as string;
            string code = dispCode;
            code = Xm8State.Translator.UnitCodeFromDisplay(code);

            UnitOfMeasureSLModel model = new UnitOfMeasureSLModel(_plDataMod.Xm8State.CoreTables.Lists, code, xmFlags, Xm8State);
            UnitOfMeasureSLPresenter presenter = new UnitOfMeasureSLPresenter(model);
            UnitOfMeasureSLView view = new UnitOfMeasureSLView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
            bool result = model.DialogAccepted;

            if (result && !_readOnly && (dispCode != model.SelectedCode))
            {
                code = model.SelectedCode;
                    code = Xm8State.Translator.UnitCodeToDisplay(code);
                _unit.Properties.LookUpData.KeyValue = code;
            }
            else
                _unit.Properties.LookUpData.KeyValue = dispCode;
        }
	}
}
