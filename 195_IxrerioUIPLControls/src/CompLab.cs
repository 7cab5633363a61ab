/*
 * Runs the price-list screen for labor components. The top DevExpress grid lists each component
 * with its display code, description and retail price. The edit pad below writes changes to the
 * focused component straight into its primary data context. The lower grid lists the items that
 * use the focused component. Buttons, keys and focus changes set _allStop and queue a QCmds value;
 * DoCmds later runs only the head of _cmdQueue. Moving to another row first closes the old
 * context, which may ask whether to keep item prices, then opens the new one and queues
 * RefreshEditPad to refill the pad and the item grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using Core.UI;
using Core.UI.Reporting;
using Core.UI.Extended;
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.MP.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Ixrerio.UI.Global;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.PLControls
{
   public class CompLab : PLScreen
   {
      /// <summary>
      /// Division key passed to every translator call, to the item-activity lookup and to progress
      /// prep, so display codes and stored codes convert the same way in both directions.
      /// </summary>
      private const string _div = "L";
      private GridColumn _cmpCode;
      private GridColumn _cmpDesc;
      private ComboBox _tax;
      private Label _taxLbl;
      private Label _descriptionLbl;
      private TextBox _codeEdit;
      private Label _codeLbl;
      private GridColumn _itemPrice;
      private Button _editItem;
      private Label _itemLbl;
      private GridControl _itemTable;
      private GridView _itemView;
      private GridColumn _itemCode;
      private GridColumn _itemAct;
      private GridColumn _itemDesc;
      private Button _deleteCmp;
      private Button _addCmp;
      private GridControl _cmpTable;
      private Line _equalsLine;
      private CalcBox _retailLabor;
      private CalcBox _workersWage;
      private CalcBox _laborOverhead;
      private Label _retailLabLbl;
      private Label _labOvrhdLbl;
      private Label _laborBrdnLbl;
      private Label _wageLbl;
      private NoFlickerGroupBox _serviceChgGrp;
      private TextBox _bscDesc;
      private Label _bscDescLbl;
      private Label _hoursLbl;
      private GridView _cmpView;
      private TextBox _descEdit;
      /// <summary>
      /// Bound as the component grid's DataSource; rows are changed in place (code, description,
      /// price) and LayoutChanged is called to repaint them.
      /// </summary>
      private List<Comp> _cmpList;
      /// <summary>
      /// Items using the focused component; when it is empty, CloseCmpCtxt applies cost changes
      /// without asking about prices.
      /// </summary>
      private List<SmItem> _itemList;
      /// <summary>
      /// Pending QCmds values; DoCmds dequeues one and clears the rest, so only the oldest queued
      /// command runs per pass.
      /// </summary>
      private Queue _cmdQueue;
      /// <summary>
      /// Set while code writes into the edit controls so their change handlers return early and
      /// neither record undo nor write back to the context.
      /// </summary>
      private bool _updateEdit;
      /// <summary>
      /// Rows per page of the component grid, recomputed on resize and passed to ProcessEPKey for
      /// paging keys.
      /// </summary>
      private int _cmpPageRows;
      /// <summary>
      /// Last key pressed in the code box; only Keys.Back changes how a duplicate code is resolved.
      /// </summary>
      private Keys _lastCodeKey;
      /// <summary>
      /// Code shown before the latest edit; an invalid entry is reverted to it, and it is compared
      /// with the duplicate's codes.
      /// </summary>
      private string _lastCode;
      /// <summary>
      /// Length of the auto-selected tail of the code box, used to trim that tail plus one
      /// character after a backspace.
      /// </summary>
      private int _lastSelLength;
      private CalcBox _laborBurden;
      private CalcBox _bscHours;
      private Control _focus;
      /// <summary>
      /// Passed to the base DelCmp overload.
      /// </summary>
      private readonly List<string> _cmps = new List<string>();
      private GridColumn _cmpPrice;
      /// <summary>
      /// Row handle whose Comp price is recomputed when CloseCmpCtxt discards cost changes.
      /// </summary>
      private int _editRow;
      private ModifyCmpSpt _modCmp;
      private bool _keepPrices;
      /// <summary>
      /// Holds the primary context only while CloseCmpCtxt is applying cost changes, so ModProgress
      /// can reach it; null at other times.
      /// </summary>
      private CmpLab_Context _modCmpCtxt;
      private GridSearchField _itemGSearch;
      private GridSearchField _cmpGSearch;
      /// <summary>
      /// Set by AddCmp so the next RefreshEditPad selects the new code text, then cleared.
      /// </summary>
      private bool _inAddMode = false;
      /// <summary>
      /// True until the first item-list refresh moves focus to the component search field, so that
      /// happens only once.
      /// </summary>
      private bool _focusSearch;

      public CompLab()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();

         // Runs after InitializeComponent so every designer-created control already exists.
         LanguageReplacer.Replace(this);
      }


      /// <summary>
      /// Hooks the base class grid handlers for sorting, keys and mouse onto both grids; the item
      /// grid's ProcessGridKey is hooked in InitializeComponent instead.
      /// </summary>
      protected override void SetInheritedEvents()
      {
         _cmpView.EndSorting += new EventHandler(GridView_EndSorting);
         _cmpView.BeforeSort += new EventHandler(GridView_BeforeSort);
         _cmpView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);

         _itemView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
         _itemView.EndSorting += new EventHandler(GridView_EndSorting);
         _itemView.BeforeSort += new EventHandler(GridView_BeforeSort);

         _cmpTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
         _cmpTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
         _cmpTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
         _cmpTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
      }

      public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
      {
         // Must run first: _plDataMod, _plDelegates and Xm8State used below come from the base.
         base.Initialize(plDataMod, plPath, plDelegates, xm8State);

         SetColumnHeadings();

         _cmpList = new List<Comp>();
         _itemList = new List<SmItem>();
         _cmdQueue = new Queue();

         _modCmp = new ModifyCmpSpt();
         _modCmp.Initialize(_plDataMod, Xm8State);

         // Starts at a value other than Keys.Back, so the backspace trim in _codeEdit_TextChanged
         // cannot apply before a real key press.
         _lastCodeKey = Keys.KeyCode;
         _lastCode = "";
         _lastSelLength = 0;

         // The Tag on each amount box tells the shared Amt_ValueChanged handler which amount
         // changed.
         _workersWage.Tag = CmpLabAmts.WorkersWage;
         _laborOverhead.Tag = CmpLabAmts.Overhead;
         _retailLabor.Tag = CmpLabAmts.RetailLabor;

         SetMaxes();
         SetCombos();

         SetReadOnly();

         _focusSearch = true;

         // The first list build is queued rather than run here, so it happens in DoCmds after
         // initialization ends.
         _cmdQueue.Enqueue(QCmds.RefreshAll);

         //check if service charges are disabled
         if (!Xm8State.IsAvailable(AvailableEnum.BSC))
         {
            _serviceChgGrp.Hide();
         }
         // Visibility depends on the price list's LCM type: the group is shown unless that type is
         // MinimumsOnly.
         _serviceChgGrp.Visible = (_plDataMod.PL.PLDoc.PLInfo.LcmUsed != PLInfoDoc.LCMType.MinimumsOnly) ? true : false;
      }


      /// <summary>
      /// Replaces the designer captions with resource strings; the code and description headings
      /// are shared by both grids.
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
      }

      public override void SetReadOnly()
      {
         base.SetReadOnly();

         // EnableEdits(true) still leaves the tax combo and the Delete button disabled, and Add
         // disabled, when _readOnly is set.
         EnableEdits(true);

         _codeEdit.ReadOnly = _readOnly;
         _descEdit.ReadOnly = _readOnly;
         _bscDesc.ReadOnly = _readOnly;
         _bscHours.ReadOnly = _readOnly;
         _workersWage.ReadOnly = _readOnly;
         _laborOverhead.ReadOnly = _readOnly;
         _retailLabor.ReadOnly = _readOnly;
      }


      /// <summary>
      /// Copy, cut, paste, delete and duplicate are all allowed on the component grid; for the item
      /// grid each check defers to the base.
      /// </summary>
      protected override bool GridCanCopy(GridView view)
      {
         if (view == _cmpView)
         {
            return true;
         }
         return base.GridCanCopy(view);
      }

      protected override bool GridCanCut(GridView view)
      {
         if (view == _cmpView)
         {
            return true;
         }
         return base.GridCanCut(view);
      }

      protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
      {
         if (view == _cmpView)
         {
            return true;
         }
         return base.GridCanPaste(view, pasteDoc);
      }

      protected override bool GridCanDelete(GridView view)
      {
         if (view == _cmpView)
         {
            return true;
         }
         return base.GridCanDelete(view);
      }

      protected override bool GridCanDuplicate(GridView view)
      {
         if (view == _cmpView)
         {
            return true;
         }
         return base.GridCanDuplicate(view);
      }


      protected override TransferContainerDoc GridCopy(GridView view)
      {
         if (view == _cmpView)
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_COMP);
            // false means the selected components are copied but not deleted.
            return CopyCmps(false);
         }
         return base.GridCopy(view);
      }

      protected override TransferContainerDoc GridCut(GridView view)
      {
         if (view == _cmpView)
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_COMP);
            return CopyCmps(true);
         }
         return base.GridCut(view);
      }

      protected override bool GridDelete(GridView view)
      {
         if (view == _cmpView)
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_COMPS);
            DelCmp();
            return true;
         }
         return base.GridDelete(view);
      }

      protected override bool GridDuplicate(GridView view)
      {
         if (view == _cmpView)
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_COMP);
            return DuplicateCmps();
         }
         return base.GridDuplicate(view);
      }

      /// <summary>
      /// Rebuilds the component list, then selects every pasted labor component and focuses the
      /// first; with three pasted codes, sel holds their three display codes.
      /// </summary>
      protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
      {
         GetFreshData();

         if (pasteDoc.Components.LaborComponents.Count > 0)
         {
            TransferLaborComponentsDoc laborCmps = pasteDoc.Components.LaborComponents;

            int rows = laborCmps.Count;
            string col = _cmpCode.FieldName;
            string[] sel = new string[rows];
            string focus = "";

            TransferLaborComponentDoc cmpDoc = new TransferLaborComponentDoc();
            int i = 0;

            // GetFirst and GetNext refill the same cmpDoc, so each code is read before the next
            // call overwrites it.
            if (laborCmps.GetFirst(cmpDoc))
            {
               focus = Xm8State.Translator.CmpCodeToDisplay(_div, cmpDoc.Code);
               do
               {
                  sel[i++] = Xm8State.Translator.CmpCodeToDisplay(_div, cmpDoc.Code);
               }
               while (laborCmps.GetNext(cmpDoc));
            }

            PLCommon.SetSelNFocus(_cmpView, col, sel, focus);
         }
      }


      protected override void Dispose(bool disposing)
      {
         // Unhooked before disposing so a late Idle event cannot reach a disposed screen.
         Idle -= new EventHandler(CmpSpt_Idle);

         if (_modCmp != null)
         {
            _modCmp.Dispose();
            _modCmp = null;
         }
         
         base.Dispose(disposing);
      }

      #region Form Code

      private void InitializeComponent()
      {
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompLab));
         this._cmpView = new DevExpress.XtraGrid.Views.Grid.GridView();
         this._cmpCode = new DevExpress.XtraGrid.Columns.GridColumn();
         this._cmpDesc = new DevExpress.XtraGrid.Columns.GridColumn();
         this._cmpPrice = new DevExpress.XtraGrid.Columns.GridColumn();
         this._tax = new System.Windows.Forms.ComboBox();
         this._taxLbl = new System.Windows.Forms.Label();
         this._descEdit = new System.Windows.Forms.TextBox();
         this._descriptionLbl = new System.Windows.Forms.Label();
         this._codeEdit = new System.Windows.Forms.TextBox();
         this._codeLbl = new System.Windows.Forms.Label();
         this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
         this._editItem = new System.Windows.Forms.Button();
         this._itemLbl = new System.Windows.Forms.Label();
         this._itemTable = new DevExpress.XtraGrid.GridControl();
         this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
         this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
         this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
         this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
         this._deleteCmp = new System.Windows.Forms.Button();
         this._addCmp = new System.Windows.Forms.Button();
         this._cmpTable = new DevExpress.XtraGrid.GridControl();
         this._equalsLine = new Core.UI.Line();
         this._retailLabor = new Core.UI.Extended.CalcBox();
         this._workersWage = new Core.UI.Extended.CalcBox();
         this._laborOverhead = new Core.UI.Extended.CalcBox();
         this._retailLabLbl = new System.Windows.Forms.Label();
         this._labOvrhdLbl = new System.Windows.Forms.Label();
         this._laborBrdnLbl = new System.Windows.Forms.Label();
         this._wageLbl = new System.Windows.Forms.Label();
         this._serviceChgGrp = new Core.UI.NoFlickerGroupBox();
         this._bscHours = new Core.UI.Extended.CalcBox();
         this._hoursLbl = new System.Windows.Forms.Label();
         this._bscDesc = new System.Windows.Forms.TextBox();
         this._bscDescLbl = new System.Windows.Forms.Label();
         this._laborBurden = new Core.UI.Extended.CalcBox();
         this._itemGSearch = new GridSearchField();
         this._cmpGSearch = new GridSearchField();
         ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._cmpView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._cmpTable)).BeginInit();
         this._serviceChgGrp.SuspendLayout();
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
         this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.AlignRight;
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
         // _cmpView
         // 
         this._cmpView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(132352));
         this._cmpView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._cmpCode,
            this._cmpDesc,
            this._cmpPrice});
         this._cmpView.DefaultEdit = this._textEdit;
         this._cmpView.DisabledBackColor = System.Drawing.SystemColors.Control;
         this._cmpView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
         this._cmpView.GroupPanelText = "";
         this._cmpView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
         this._cmpView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
         this._cmpView.Name = "_cmpView";
         this._cmpView.SelectionAnchorRowHandle = -999999;
         this._cmpView.UseDisabledBackColor = true;
         this._cmpView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
         this._cmpView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._cmpView_FocusedRowChanged);
         this._cmpView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._cmpView_FocusedColumnChanged);
         // 
         // _cmpCode
         // 
         this._cmpCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style9", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._cmpCode.Caption = "Code";
         this._cmpCode.FieldName = "CmpCode";
         this._cmpCode.Name = "_cmpCode";
         this._cmpCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
         this._cmpCode.SortIndex = 0;
         this._cmpCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
         this._cmpCode.VisibleIndex = 0;
         this._cmpCode.Width = 120;
         // 
         // _cmpDesc
         // 
         this._cmpDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style10", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._cmpDesc.Caption = "Description";
         this._cmpDesc.FieldName = "Description";
         this._cmpDesc.Name = "_cmpDesc";
         this._cmpDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(24));
         this._cmpDesc.VisibleIndex = 1;
         this._cmpDesc.Width = 317;
         // 
         // _cmpPrice
         // 
         this._cmpPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style11", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._cmpPrice.Caption = "Price";
         this._cmpPrice.FieldName = "Price";
         this._cmpPrice.FormatString = "c";
         this._cmpPrice.FormatType = ((DevExpress.XtraGrid.Columns.FormatTypeEnum)(1));
         this._cmpPrice.Name = "_cmpPrice";
         this._cmpPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
         this._cmpPrice.StyleName = "JustRight";
         this._cmpPrice.VisibleIndex = 2;
         this._cmpPrice.Width = 100;
         // 
         // _tax
         // 
         this._tax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this._tax.ContextMenu = this._emptyMenu;
         this._tax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._tax.Location = new System.Drawing.Point(88, 157);
         this._tax.Name = "_tax";
         this._tax.Size = new System.Drawing.Size(127, 21);
         this._tax.TabIndex = 9;
         this._tax.SelectedIndexChanged += new System.EventHandler(this._tax_SelectedIndexChanged);
         // 
         // _taxLbl
         // 
         this._taxLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this._taxLbl.ContextMenu = this._emptyMenu;
         this._taxLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._taxLbl.Location = new System.Drawing.Point(10, 161);
         this._taxLbl.Name = "_taxLbl";
         this._taxLbl.Size = new System.Drawing.Size(77, 15);
         this._taxLbl.TabIndex = 8;
         this._taxLbl.Text = "Taxable:";
         this._taxLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _descEdit
         // 
         this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._descEdit.ContextMenuStrip = this._textBoxMenu;
         this._descEdit.Location = new System.Drawing.Point(224, 134);
         this._descEdit.Name = "_descEdit";
         this._descEdit.Size = new System.Drawing.Size(284, 20);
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
         this._descriptionLbl.Location = new System.Drawing.Point(160, 137);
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
         this._codeEdit.Location = new System.Drawing.Point(56, 134);
         this._codeEdit.Name = "_codeEdit";
         this._codeEdit.Size = new System.Drawing.Size(93, 20);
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
         this._codeLbl.Location = new System.Drawing.Point(10, 137);
         this._codeLbl.Name = "_codeLbl";
         this._codeLbl.Size = new System.Drawing.Size(100, 15);
         this._codeLbl.TabIndex = 4;
         this._codeLbl.Text = "Code:";
         // 
         // _itemPrice
         // 
         this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style12", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._itemPrice.Caption = "Unit Price";
         this._itemPrice.FieldName = "Price";
         this._itemPrice.FormatString = "c";
         this._itemPrice.FormatType = ((DevExpress.XtraGrid.Columns.FormatTypeEnum)(1));
         this._itemPrice.Name = "_itemPrice";
         this._itemPrice.StyleName = "JustRight";
         this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
         this._itemPrice.VisibleIndex = 3;
         this._itemPrice.Width = 100;
         // 
         // _editItem
         // 
         this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._editItem.ContextMenu = this._emptyMenu;
         this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._editItem.Location = new System.Drawing.Point(518, 329);
         this._editItem.Name = "_editItem";
         this._editItem.TabIndex = 22;
         this._editItem.Text = "Edit...";
         this._editItem.Click += new System.EventHandler(this._editItem_Click);
         // 
         // _itemLbl
         // 
         this._itemLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._itemLbl.ContextMenu = this._emptyMenu;
         this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._itemLbl.Location = new System.Drawing.Point(12, 269);
         this._itemLbl.Name = "_itemLbl";
         this._itemLbl.Size = new System.Drawing.Size(308, 15);
         this._itemLbl.TabIndex = 19;
         this._itemLbl.Text = "Items Using Component";
         // 
         // _itemTable
         // 
         this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._itemTable.ContextMenuStrip = this._gridMenu;
         this._itemTable.EditorsRepository = this._plRepository;
         this._itemTable.Location = new System.Drawing.Point(5, 310);
         this._itemTable.MainView = this._itemView;
         this._itemTable.Name = "_itemTable";
         this._itemTable.Size = new System.Drawing.Size(503, 127);
         this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
         this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
         this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(187)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
         this._itemTable.TabIndex = 21;
         this._itemTable.Text = "Items Using Component";
         this._itemTable.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
         // 
         // _itemView
         // 
         this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(131328));
         this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemAct,
            this._itemDesc,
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
         // 
         // _itemCode
         // 
         this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style13", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._itemCode.Caption = "Code";
         this._itemCode.FieldName = "ItemCode";
         this._itemCode.Name = "_itemCode";
         this._itemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
         this._itemCode.SortIndex = 0;
         this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
         this._itemCode.VisibleIndex = 0;
         this._itemCode.Width = 120;
         // 
         // _itemAct
         // 
         this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style14", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._itemAct.Caption = "Act";
         this._itemAct.FieldName = "Activity";
         this._itemAct.Name = "_itemAct";
         this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
         this._itemAct.StyleName = "JustCenter";
         this._itemAct.VisibleIndex = 1;
         this._itemAct.Width = 50;
         // 
         // _itemDesc
         // 
         this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style15", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
         this._itemDesc.Caption = "Description";
         this._itemDesc.FieldName = "Description";
         this._itemDesc.Name = "_itemDesc";
         this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(24));
         this._itemDesc.VisibleIndex = 2;
         this._itemDesc.Width = 271;
         // 
         // _deleteCmp
         // 
         this._deleteCmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._deleteCmp.ContextMenu = this._emptyMenu;
         this._deleteCmp.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._deleteCmp.Location = new System.Drawing.Point(518, 78);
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
         this._addCmp.Location = new System.Drawing.Point(518, 49);
         this._addCmp.Name = "_addCmp";
         this._addCmp.TabIndex = 2;
         this._addCmp.Text = "Add...";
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
         this._cmpTable.Size = new System.Drawing.Size(503, 99);
         this._cmpTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
         this._cmpTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(65)), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
         this._cmpTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(187)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
         this._cmpTable.TabIndex = 1;
         this._cmpTable.Text = "Labor Components";
         this._cmpTable.Resize += new System.EventHandler(this._cmpTable_Resize);
         // 
         // _equalsLine
         // 
         this._equalsLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._equalsLine.ContextMenu = this._emptyMenu;
         this._equalsLine.LineColor = System.Drawing.SystemColors.ControlText;
         this._equalsLine.Location = new System.Drawing.Point(375, 233);
         this._equalsLine.Name = "_equalsLine";
         this._equalsLine.Size = new System.Drawing.Size(112, 2);
         this._equalsLine.TabIndex = 68;
         // 
         // _retailLabor
         // 
         this._retailLabor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._retailLabor.ContextMenuStrip = this._textBoxMenu;
         this._retailLabor.EvaluationHandler = null;
         this._retailLabor.Formulas = null;
         this._retailLabor.Functions = null;
         this._retailLabor.ListData = null;
         this._retailLabor.Location = new System.Drawing.Point(372, 238);
         this._retailLabor.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
         this._retailLabor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._retailLabor.Name = "_retailLabor";
         this._retailLabor.NoParensOnFunctions = false;
         this._retailLabor.NumDecPlaces = 2;
         this._retailLabor.NumDigits = 10;
         this._retailLabor.Size = new System.Drawing.Size(136, 24);
         this._retailLabor.TabIndex = 18;
         this._retailLabor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this._retailLabor.VarButtons = null;
         this._retailLabor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Amt_KeyDown);
         this._retailLabor.ValueChanged += new System.EventHandler(this.Amt_ValueChanged);
         this._retailLabor.Leave += new System.EventHandler(this._retailLabor_Leave);
         // 
         // _workersWage
         // 
         this._workersWage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._workersWage.ContextMenuStrip = this._textBoxMenu;
         this._workersWage.EvaluationHandler = null;
         this._workersWage.Formulas = null;
         this._workersWage.Functions = null;
         this._workersWage.ListData = null;
         this._workersWage.Location = new System.Drawing.Point(372, 158);
         this._workersWage.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
         this._workersWage.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._workersWage.Name = "_workersWage";
         this._workersWage.NoParensOnFunctions = false;
         this._workersWage.NumDecPlaces = 2;
         this._workersWage.NumDigits = 6;
         this._workersWage.Size = new System.Drawing.Size(136, 24);
         this._workersWage.TabIndex = 12;
         this._workersWage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this._workersWage.VarButtons = null;
         this._workersWage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Amt_KeyDown);
         this._workersWage.ValueChanged += new System.EventHandler(this.Amt_ValueChanged);
         // 
         // _laborOverhead
         // 
         this._laborOverhead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._laborOverhead.ContextMenuStrip = this._textBoxMenu;
         this._laborOverhead.EvaluationHandler = null;
         this._laborOverhead.Formulas = null;
         this._laborOverhead.Functions = null;
         this._laborOverhead.ListData = null;
         this._laborOverhead.Location = new System.Drawing.Point(372, 205);
         this._laborOverhead.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
         this._laborOverhead.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._laborOverhead.Name = "_laborOverhead";
         this._laborOverhead.NoParensOnFunctions = false;
         this._laborOverhead.NumDecPlaces = 2;
         this._laborOverhead.NumDigits = 6;
         this._laborOverhead.Size = new System.Drawing.Size(136, 24);
         this._laborOverhead.TabIndex = 16;
         this._laborOverhead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this._laborOverhead.VarButtons = null;
         this._laborOverhead.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Amt_KeyDown);
         this._laborOverhead.ValueChanged += new System.EventHandler(this.Amt_ValueChanged);
         // 
         // _retailLabLbl
         // 
         this._retailLabLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._retailLabLbl.ContextMenu = this._emptyMenu;
         this._retailLabLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._retailLabLbl.Location = new System.Drawing.Point(240, 244);
         this._retailLabLbl.Name = "_retailLabLbl";
         this._retailLabLbl.Size = new System.Drawing.Size(131, 15);
         this._retailLabLbl.TabIndex = 17;
         this._retailLabLbl.Text = "Retail Labor:";
         this._retailLabLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _labOvrhdLbl
         // 
         this._labOvrhdLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._labOvrhdLbl.ContextMenu = this._emptyMenu;
         this._labOvrhdLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._labOvrhdLbl.Location = new System.Drawing.Point(240, 211);
         this._labOvrhdLbl.Name = "_labOvrhdLbl";
         this._labOvrhdLbl.Size = new System.Drawing.Size(131, 15);
         this._labOvrhdLbl.TabIndex = 15;
         this._labOvrhdLbl.Text = "Labor Overhead:";
         this._labOvrhdLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _laborBrdnLbl
         // 
         this._laborBrdnLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._laborBrdnLbl.ContextMenu = this._emptyMenu;
         this._laborBrdnLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._laborBrdnLbl.Location = new System.Drawing.Point(240, 188);
         this._laborBrdnLbl.Name = "_laborBrdnLbl";
         this._laborBrdnLbl.Size = new System.Drawing.Size(131, 15);
         this._laborBrdnLbl.TabIndex = 13;
         this._laborBrdnLbl.Text = "Labor Burden:";
         this._laborBrdnLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _wageLbl
         // 
         this._wageLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._wageLbl.ContextMenu = this._emptyMenu;
         this._wageLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._wageLbl.Location = new System.Drawing.Point(240, 164);
         this._wageLbl.Name = "_wageLbl";
         this._wageLbl.Size = new System.Drawing.Size(131, 15);
         this._wageLbl.TabIndex = 11;
         this._wageLbl.Text = "Worker\'s Wage:";
         this._wageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _serviceChgGrp
         // 
         this._serviceChgGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._serviceChgGrp.ContextMenu = this._emptyMenu;
         this._serviceChgGrp.Controls.Add(this._bscHours);
         this._serviceChgGrp.Controls.Add(this._hoursLbl);
         this._serviceChgGrp.Controls.Add(this._bscDesc);
         this._serviceChgGrp.Controls.Add(this._bscDescLbl);
         this._serviceChgGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._serviceChgGrp.Location = new System.Drawing.Point(7, 185);
         this._serviceChgGrp.Name = "_serviceChgGrp";
         this._serviceChgGrp.Size = new System.Drawing.Size(221, 77);
         this._serviceChgGrp.TabIndex = 10;
         this._serviceChgGrp.TabStop = false;
         this._serviceChgGrp.Text = "Base Service Charges";
         // 
         // _bscHours
         // 
         this._bscHours.ContextMenuStrip = this._textBoxMenu;
         this._bscHours.EvaluationHandler = null;
         this._bscHours.Format = Core.MP.Model.CalcBoxFormat.Number;
         this._bscHours.Formulas = null;
         this._bscHours.Functions = null;
         this._bscHours.ListData = null;
         this._bscHours.Location = new System.Drawing.Point(47, 14);
         this._bscHours.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
         this._bscHours.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._bscHours.Name = "_bscHours";
         this._bscHours.NoParensOnFunctions = false;
         this._bscHours.NumDecPlaces = 2;
         this._bscHours.NumDigits = 10;
         this._bscHours.ShowCalcButton = false;
         this._bscHours.Size = new System.Drawing.Size(93, 24);
         this._bscHours.TabIndex = 1;
         this._bscHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this._bscHours.VarButtons = null;
         this._bscHours.KeyDown += new System.Windows.Forms.KeyEventHandler(this._bscHours_KeyDown);
         this._bscHours.ValueChanged += new System.EventHandler(this._bscHours_ValueChanged);
         // 
         // _hoursLbl
         // 
         this._hoursLbl.AutoSize = true;
         this._hoursLbl.ContextMenu = this._emptyMenu;
         this._hoursLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._hoursLbl.Location = new System.Drawing.Point(6, 20);
         this._hoursLbl.Name = "_hoursLbl";
         this._hoursLbl.Size = new System.Drawing.Size(38, 16);
         this._hoursLbl.TabIndex = 0;
         this._hoursLbl.Text = "Hours:";
         // 
         // _bscDesc
         // 
         this._bscDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._bscDesc.ContextMenuStrip = this._textBoxMenu;
         this._bscDesc.Location = new System.Drawing.Point(48, 40);
         this._bscDesc.Multiline = true;
         this._bscDesc.Name = "_bscDesc";
         this._bscDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this._bscDesc.Size = new System.Drawing.Size(169, 33);
         this._bscDesc.TabIndex = 3;
         this._bscDesc.Text = "";
         this._bscDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this._bscDesc_KeyDown);
         this._bscDesc.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
         // 
         // _bscDescLbl
         // 
         this._bscDescLbl.AutoSize = true;
         this._bscDescLbl.ContextMenu = this._emptyMenu;
         this._bscDescLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._bscDescLbl.Location = new System.Drawing.Point(6, 42);
         this._bscDescLbl.Name = "_bscDescLbl";
         this._bscDescLbl.Size = new System.Drawing.Size(33, 16);
         this._bscDescLbl.TabIndex = 2;
         this._bscDescLbl.Text = "Desc:";
         // 
         // _laborBurden
         // 
         this._laborBurden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._laborBurden.CalcColor = System.Drawing.SystemColors.Control;
         this._laborBurden.ContextMenuStrip = this._textBoxMenu;
         this._laborBurden.EvaluationHandler = null;
         this._laborBurden.Formulas = null;
         this._laborBurden.Functions = null;
         this._laborBurden.ListData = null;
         this._laborBurden.Location = new System.Drawing.Point(372, 182);
         this._laborBurden.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
         this._laborBurden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this._laborBurden.Name = "_laborBurden";
         this._laborBurden.NoParensOnFunctions = false;
         this._laborBurden.NumDecPlaces = 2;
         this._laborBurden.NumDigits = 10;
         this._laborBurden.ReadOnly = true;
         this._laborBurden.ShowBorder = false;
         this._laborBurden.ShowCalcButton = false;
         this._laborBurden.Size = new System.Drawing.Size(116, 24);
         this._laborBurden.TabIndex = 14;
         this._laborBurden.TabStop = false;
         this._laborBurden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this._laborBurden.VarButtons = null;
         // 
         // _itemGSearch
         // 
         this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this._itemGSearch.GridView = this._itemView;
         this._itemGSearch.Location = new System.Drawing.Point(5, 284);
         this._itemGSearch.Name = "_itemGSearch";
         this._itemGSearch.Size = new System.Drawing.Size(503, 23);
         this._itemGSearch.TabIndex = 20;
         // 
         // _cmpGSearch
         // 
         this._cmpGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this._cmpGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this._cmpGSearch.GridView = this._cmpView;
         this._cmpGSearch.Location = new System.Drawing.Point(5, 3);
         this._cmpGSearch.Name = "_cmpGSearch";
         this._cmpGSearch.Size = new System.Drawing.Size(503, 23);
         this._cmpGSearch.TabIndex = 0;
         // 
         // CompLab
         // 
         this.AutoScroll = true;
         this.AutoScrollMargin = new System.Drawing.Size(3, 3);
         this.Controls.Add(this._cmpGSearch);
         this.Controls.Add(this._itemGSearch);
         this.Controls.Add(this._laborBurden);
         this.Controls.Add(this._serviceChgGrp);
         this.Controls.Add(this._equalsLine);
         this.Controls.Add(this._retailLabor);
         this.Controls.Add(this._workersWage);
         this.Controls.Add(this._laborOverhead);
         this.Controls.Add(this._retailLabLbl);
         this.Controls.Add(this._labOvrhdLbl);
         this.Controls.Add(this._laborBrdnLbl);
         this.Controls.Add(this._wageLbl);
         this.Controls.Add(this._tax);
         this.Controls.Add(this._taxLbl);
         this.Controls.Add(this._descEdit);
         this.Controls.Add(this._descriptionLbl);
         this.Controls.Add(this._codeEdit);
         this.Controls.Add(this._codeLbl);
         this.Controls.Add(this._editItem);
         this.Controls.Add(this._itemLbl);
         this.Controls.Add(this._itemTable);
         this.Controls.Add(this._deleteCmp);
         this.Controls.Add(this._addCmp);
         this.Controls.Add(this._cmpTable);
         this.DockPadding.All = 5;
         this.Name = "CompLab";
         this.Idle += new System.EventHandler(this.CmpSpt_Idle);
         this.Controls.SetChildIndex(this._cmpTable, 0);
         this.Controls.SetChildIndex(this._addCmp, 0);
         this.Controls.SetChildIndex(this._deleteCmp, 0);
         this.Controls.SetChildIndex(this._itemTable, 0);
         this.Controls.SetChildIndex(this._itemLbl, 0);
         this.Controls.SetChildIndex(this._editItem, 0);
         this.Controls.SetChildIndex(this._codeLbl, 0);
         this.Controls.SetChildIndex(this._codeEdit, 0);
         this.Controls.SetChildIndex(this._descriptionLbl, 0);
         this.Controls.SetChildIndex(this._descEdit, 0);
         this.Controls.SetChildIndex(this._taxLbl, 0);
         this.Controls.SetChildIndex(this._tax, 0);
         this.Controls.SetChildIndex(this._wageLbl, 0);
         this.Controls.SetChildIndex(this._laborBrdnLbl, 0);
         this.Controls.SetChildIndex(this._labOvrhdLbl, 0);
         this.Controls.SetChildIndex(this._retailLabLbl, 0);
         this.Controls.SetChildIndex(this._laborOverhead, 0);
         this.Controls.SetChildIndex(this._workersWage, 0);
         this.Controls.SetChildIndex(this._retailLabor, 0);
         this.Controls.SetChildIndex(this._equalsLine, 0);
         this.Controls.SetChildIndex(this._serviceChgGrp, 0);
         this.Controls.SetChildIndex(this._laborBurden, 0);
         this.Controls.SetChildIndex(this._placeHolder, 0);
         this.Controls.SetChildIndex(this._itemGSearch, 0);
         this.Controls.SetChildIndex(this._cmpGSearch, 0);
         ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._cmpView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._cmpTable)).EndInit();
         this._serviceChgGrp.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion Form Code

      /// <summary>
      /// Builds a transfer container in the price list's currency holding every selected labor
      /// component; the cut flag also deletes them unless the screen is read-only.
      /// </summary>
      private TransferContainerDoc CopyCmps(bool cut)
      {
         int[] rows = _cmpView.GetSelectedRows();

         // Sort then reverse puts row handles in descending order, so components are added last
         // row first.
         Array.Sort(rows);
         Array.Reverse(rows);

         int nRows = rows.Length;

         PriceList pl = _plDataMod.PL;

         TransferContainerDoc container = new TransferContainerDoc();
         container.Currency = pl.PLDoc.PLInfo.Currency;

         TransferLaborComponentsDoc cmpsDoc = container.Components.LaborComponents;

         for (int i = 0; i < nRows; i++)
         {
            Comp cmp = _cmpView.GetRow(rows[i]) as Comp;
            cmpsDoc.Add(pl, Xm8State.Translator.CmpCodeFromDisplay(_div, cmp.CmpCode), LaborEfficiency);
         }

         // In read-only mode a cut still returns the copied data but deletes nothing.
         if (cut && !_readOnly)
         {
            DelCmp();
         }

         return container;
      }


      /// <summary>
      /// Duplicates each selected component in one undo group, adds a grid row for each success,
      /// and warns per failure without stopping; returns whether any copy was made.
      /// </summary>
      private bool DuplicateCmps()
      {
         bool didDup = false;
         string newCode = "";

         // Selection is captured before ClearSelection below wipes it.
         int[] rows = _cmpView.GetSelectedRows();
         int nRows = rows.Length;

         List<string> selCodes = new List<string>();

         PrepareUndo();
         _plDataMod.UndoGroupBegin(nRows >= 20);
         _cmpView.ClearSelection();

         _ctxt.ClosePrimary();

         for (int i = 0; i < nRows; i++)
         {
            Comp cmp = _cmpView.GetRow(rows[i]) as Comp;
            if (cmp != null)
            {
               _lastRes = _plDataMod.DuplicateCmpLab(Xm8State.Translator.CmpCodeFromDisplay(_div, cmp.CmpCode), out newCode);
               if (_lastRes == null)
               {
                  newCode = Xm8State.Translator.CmpCodeToDisplay(_div, newCode);
                  selCodes.Add(newCode);

                  // The copy takes the source row's description and price; only the code is new.
                  _cmpList.Add(new Comp(newCode, cmp.Description, cmp.Price));

                  didDup = true;
               }
               else
               {
                  MessageBoxOld.Warning(
                     ParentForm as IWin32Window,
                     RS.PL_CONTROLS_CANT_DUP_COMP(cmp.CmpCode)
                     );
               }
            }
         }

         _plDataMod.UndoGroupEnd();

         if (didDup)
         {
            _cmpTable.RefreshDataSource();
            _cmpView.LayoutChanged();

            // Selects every new code and focuses newCode from the last pass.
            PLCommon.SetSelNFocus(_cmpView, _cmpCode.FieldName, selCodes.ToArray(), newCode);
         }

         return didDup;
      }


      private void SetMaxes()
      {
         _codeEdit.MaxLength = 13;
         _descEdit.MaxLength = 256;
         _bscDesc.MaxLength = 512;
      }


      /// <summary>
      /// Gets fresh data to ensure that the screen reflects that current state.
      /// Note: This is called every time we move to the screen.
      /// </summary>
      public override void GetFreshData()
      {
         // Rebuilds immediately when idle; otherwise it stops the running work and queues a
         // RefreshAll so the rebuild happens afterwards.
         if (_allStop)
         {
            // we're not doing anything and no cmds are queued

            CloseCmpCtxt(false);

            _ctxt.CloseSecondary();

            BuildCmpList();
         }
         else
         {
            // background task is running so AbortAll
            _allStop = true;

            // refresh after current background task is done
            _cmdQueue.Enqueue(QCmds.RefreshAll);
         }
      }


      public override bool WillClose()
      {
         CloseCmpCtxt(false);

         return base.WillClose();
      }


      /// <summary>
      /// Closes the primary context, first settling any cost changes: discarded when cancelling or
      /// undoing, applied silently when no items use the component, otherwise applied by the
      /// keep-prices setting or by the user's answer in the modify dialog.
      /// </summary>
      protected override void CloseCmpCtxt(bool cancelChanges)
      {
         if (!PrimCtxt())
         {
            return;
         }

         _modCmpCtxt = _plDataMod.GetCmpLab(_ctxt._primary);
         
         if (_modCmpCtxt != null && _modCmpCtxt.HasCostChanges())
         {
            bool isUndoing;

            if (cancelChanges || _plDelegates.IsUndoing(out isUndoing))
            {
               // Discarding changes reverts the context, so the grid row at _editRow gets its
               // price recomputed from the restored amounts.
               _modCmpCtxt.HandleCostChanges(false, EmptyCmpProg, false);

               Comp cmpListItem = _cmpView.GetRow(_editRow) as Comp;
               cmpListItem.Price = Calculate.Lab(
                  _modCmpCtxt.Base,
                  _modCmpCtxt.Burden,
                  _modCmpCtxt.Markup);

               _cmpView.LayoutChanged();
            }
            else if (_itemList.Count == 0)
            {
               // this CmpLab is not in use so pass _keepPrices as false and don't bother asking user
               // since we don't even know what the prices are in the final currency...this could mean
               // that we raise prices again upon conversion and charge taxes against incorrect prices!!

               _modCmpCtxt.HandleCostChanges(true, EmptyCmpProg, false);
            }
            else
            {
               // NotSet asks the user each time; KeepPrices and any other value apply changes
               // without asking, with or without keeping item prices.
               switch (_plDelegates.GetKeepPrices())
               {
                  case KeepUnitPrices.NotSet:
                     ClearDragIndices();
                     _modCmp.SetCmpSpt(((Cmp_Context)_modCmpCtxt).Cmp, DivTypeEnum.Labor, ModCmpSptType.ModCmp, Xm8State, _retailLabor.DoubleVal);

                     DialogResult res = _modCmp.ShowDialog(ParentForm as IWin32Window);

                     if (res == DialogResult.OK)
                     {
                        // Records the dialog's remember-choice and keep-prices answers before the
                        // change is applied.
                        RemChoice();
                        
                        _keepPrices = _modCmp.KeepPrices;
                        
                        PrepProgress(true, _div, ((Cmp_Context)_modCmpCtxt).Cmp, _keepPrices, false);

                        DoneProgress(_prog);
                     }
                     else
                     {
                        _modCmpCtxt.HandleCostChanges(false, EmptyCmpProg, false);

                        Comp cmpListItem = _cmpView.GetRow(_editRow) as Comp;
                        cmpListItem.Price = Calculate.Lab(
                           _modCmpCtxt.Base,
                           _modCmpCtxt.Burden,
                           _modCmpCtxt.Markup);

                        _cmpView.LayoutChanged();
                     }
                     break;
                  case KeepUnitPrices.KeepPrices:
                     _keepPrices = true;
                     PrepProgress(true, _div, ((Cmp_Context)_modCmpCtxt).Cmp, _keepPrices, false);
                     DoneProgress(_prog);
                     break;
                  default:
                     _keepPrices = false;
                     PrepProgress(true, _div, ((Cmp_Context)_modCmpCtxt).Cmp, _keepPrices, false);
                     DoneProgress(_prog); 
                     break;
               } // switch
            }
         }

         // Cleared before the context is closed so ModProgress cannot act on it afterwards.
         _modCmpCtxt = null;
         _lastRes = _ctxt.ClosePrimary();
      }

      private void RemChoice()
      {
         if (_modCmp == null)
         {
            return;
         }

         RemChoice(_modCmp.RememberChoice, _modCmp.KeepPrices);
      }

      /// <summary>
      /// Applies the held context's cost changes through the progress object's component progress;
      /// does nothing when no context is being closed and always returns true.
      /// </summary>
      protected override bool ModProgress(bool cmp, string div, List<string> codes, bool keepPrices)
      {
         if (_modCmpCtxt != null)
         {
            _modCmpCtxt.HandleCostChanges(true, _prog.CmpProg, keepPrices);
         }

         return true;
      }


      /// <summary>
      /// Clears the grid, walks every labor component with a temporary context to build Comp rows,
      /// then enables the pad or clears it when the list is empty.
      /// </summary>
      private void BuildCmpList()
      {
         CmpLab_Context cmpCtxt;
         double price;

         using (new WaitIndicator())
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_COMP_LIST);

            PLCommon.ClearGridNData(_cmpView);
            // The primary context is closed, settling its cost changes, before the temporary
            // context is opened.
            CloseCmpCtxt(false); // prep for open temp

            _lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, null);
            // Stops at the first non-null result from OpenCmpLab or OpenNext, so an error ends the
            // list early.
            while (_lastRes == null && TmpCtxt())
            {
               cmpCtxt = _plDataMod.GetCmpLab(_ctxt._temp);
                  
               price = Calculate.Lab(cmpCtxt.Base, cmpCtxt.Markup, cmpCtxt.Burden);

               _cmpList.Add(new Comp(
                  Xm8State.Translator.CmpCodeToDisplay(_div, cmpCtxt.Cmp),
                  Xm8State.Translator.CmpDescToDisplay(_div, cmpCtxt.Cmp, cmpCtxt.Desc),
                  price));

               _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
            }

            _ctxt.CloseTemp();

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

         if (_cmpView.RowCount > 0)
         {
            // Called directly so row 0's context opens and RefreshEditPad is queued even if the
            // grid raises no focus event on rebind.
            _cmpView_FocusedRowChanged(_cmpView, new FocusedRowChangedEventArgs(0, 0));
         }
      }

      private void BuildItemList()
      {
         using (new WaitIndicator())
         {
            _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_ITEM_LIST);

            _ctxt.CloseSecondary();

            // _allStop is cleared only while the item table fills and set again afterwards.
            _allStop = false;

            FillItemTable();

            _allStop = true;

            _plDelegates.StatusMsg("");
         }
      }


      /// <summary>
      /// Empties the item grid, then refills it with the item activities that use the focused
      /// component; an empty grid or a row without a code leaves it empty.
      /// </summary>
      private void FillItemTable()
      {
         PLCommon.ClearGridNData(_itemView);
         if (_cmpView.RowCount == 0)
         {
            return;
         }

         Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;
         if (cmp == null || string.IsNullOrEmpty(cmp.CmpCode))
         {
            return;
         }

         #region Filter
         ItmAct_Filter f = default(ItmAct_Filter);
         #endregion

         // f is filled as an out argument and passed to the shared fill routine.
         _lastRes = _plDataMod.OpenCmpItmAct(out _ctxt._temp, null, null, out f, _div, Xm8State.Translator.CmpCodeFromDisplay(_div, cmp.CmpCode));

         FillCmpSptItemTable(_itemView, _itemTable, _editItem, _itemList, _div, f);
      }


      /// <summary>
      /// Sets combos to current types.
      /// </summary>
      private void SetCombos()
      {
         // Cleared first so repeated calls don't duplicate the tax choices; a null choice list
         // leaves the combo empty.
         _tax.Items.Clear();

         string[] types = _plDataMod.GetTaxTypeChoices();

         if (types != null)
         {
            _tax.Items.AddRange(types);
         }
      }


      /// <summary>
      /// Executes any operations left in the command queue.
      /// </summary>
      protected override void DoCmds()
      {
         // Does nothing before Initialize has created the queue.
         if (_cmdQueue == null)
         {
            return;
         }

         if (_die)
         {
            _cmdQueue.Clear();
            return;
         }

         if (_cmdQueue.Count > 0)
         {
            QCmds cmd = (QCmds)_cmdQueue.Dequeue();
            // Example: with RefreshEditPad and CmdIEdit queued, only RefreshEditPad runs and
            // CmdIEdit is dropped.
            _cmdQueue.Clear();

            switch (cmd)
            {
               case QCmds.AddPrimary:
                  AddCmp();
                  break;
               case QCmds.DelPrimary:
                  DelCmp();
                  break;
               case QCmds.CmdIEdit:
                  EditItem();
                  break;
               case QCmds.AddSecondary:
               case QCmds.DelSecondary:
               case QCmds.AddTertiary:
               case QCmds.DelTertiary:
               case QCmds.RefreshTertiary:
                  break;
               case QCmds.RefreshPrimary:
                  BuildCmpList();
                  break;
               case QCmds.RefreshSecondary:
                  BuildItemList();
                  if (_focusSearch)
                  {
                     _cmpGSearch.Focus();
                     _cmpGSearch.SelectAll();
                     _focusSearch = false;
                  }
                  CheckRestoreScreenState();
                  break;
               // Fills the pad from the primary context opened on focus change, selects the code
               // after an add, then rebuilds the item list.
               case QCmds.RefreshEditPad:
                  SetEdits();
                  if (_inAddMode)
                  {
                     SelectCodeEdit();
                  }
                  _inAddMode = false;
                  BuildItemList();
                  if (_focusSearch)
                  {
                     _cmpGSearch.Focus();
                     _cmpGSearch.SelectAll();
                     _focusSearch = false;
                  }
                  CheckRestoreScreenState();
                  break;
               case QCmds.RefreshAll:
                  GetFreshData();
                  break;
            } // switch
         } // stuff in queue
      }


    #region Event Responses

      /// <summary>
      /// Each click only sets _allStop and queues a command; the work runs later in DoCmds.
      /// </summary>
      private void _addCmp_Click(object sender, EventArgs e)
      {
         _allStop = true;
         _cmdQueue.Enqueue(QCmds.AddPrimary);
      }


      private void _deleteCmp_Click(object sender, System.EventArgs e)
      {
         _allStop = true;
         _cmdQueue.Enqueue(QCmds.DelPrimary);
      }


      private void _editItem_Click(object sender, System.EventArgs e)
      {
         _allStop = true;
         _cmdQueue.Enqueue(QCmds.CmdIEdit);
      }


      protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
      {
         // Enter in the item grid opens the focused item; any other key, or Enter in the component
         // grid, goes to the base handling.
         if (e.KeyCode == Keys.Return)
         {
            if (sender == _itemTable || sender == _itemView)
            {
               _allStop = true;
               _cmdQueue.Enqueue(QCmds.CmdIEdit);

               e.Handled = true;
               return;
            }
         }

         base.Grid_ProcessGridKey(sender, e);
      }


      private void _itemView_MouseDown(object sender, MouseEventArgs e)
      {
         // Only a double click that lands on a row opens the item.
         if (e.Clicks > 1)
         {
            GridHitInfo info = _itemView.CalcHitInfo(new Point(e.X, e.Y));

            if (info.InRow)
            {
               _allStop = true;
               _cmdQueue.Enqueue(QCmds.CmdIEdit);
            }
         }
      }

      #endregion Event Responses
      

      /// <summary>
      /// Adds a new labor comp, refreshes the list and sets the focus.
      /// </summary>
      private void AddCmp()
      {
         // Adds a component under NEW_CMP_STR, trying up to ten alternative codes offered by
         // duplicate errors, then selects it and points focus at the code box.
         PrepareUndo();

         string cmpCode = PLCommon.NEW_CMP_STR;

         _cmpView.ClearSelection();

         CloseCmpCtxt(false);
         _lastRes = _plDataMod.AddCmpLab(out _ctxt._primary, cmpCode);

         for (int i = 0; _lastRes != null && i < 10; ++i)
         {
            if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
            {
               cmpCode = (_lastRes._exception as DuplicateException).AlternativeCode;
               _lastRes = _plDataMod.AddCmpLab(out _ctxt._primary, cmpCode);
            }
         }

         if (_lastRes == null)
         {
            CmpLab_Context newCmpCtxt = _plDataMod.GetCmpLab(_ctxt._primary);
            double price = Calculate.Lab(
               newCmpCtxt.Base,
               newCmpCtxt.Markup,
               newCmpCtxt.Burden);
            _cmpList.Add(new Comp(cmpCode, newCmpCtxt.Desc, price));
         }
         else
         {
            // Returns before the grid or the focus fields change, so the screen keeps its previous
            // state.
            MessageBoxOld.Warning(ParentForm as IWin32Window, RS.PL_CONTROLS_CANT_ADD_COMP);
            return;
         }

         if (_cmpList.Count > 0)
         {
            _cmpTable.DataSource = _cmpList;
            _cmpTable.RefreshDataSource();
            _inAddMode = true;
            PLCommon.SetSelNFocus(_cmpView, _cmpCode.FieldName, new string[] { cmpCode }, cmpCode);

            EnableEdits(true);
         }
         else
         {
            ClearFields();
            EnableEdits(false);
         }

         SetItemListText();
         _focus = _codeEdit;

         _lastCode = cmpCode;
         // Length of the part the data layer added to NEW_CMP_STR; a code three characters longer
         // than it gives 3.
         _lastSelLength = cmpCode.Length - PLCommon.NEW_CMP_STR.Length;
      }


      /// <summary>
      /// Deletes a bunch of cmps, refreshes the list and resets the focus.
      /// </summary>
      private void DelCmp()
      {
         // The base overload does the deleting; if it removes the last row, the pad is cleared and
         // disabled.
         if (DelCmp(_cmpView, _div, _cmps, ref _keepPrices))
         {
            // Cmp was deleted
            if (_cmpView.RowCount == 0)
            {
               ClearFields();
               EnableEdits(false);
               SetItemListText();
            }
         }
      }


      /// <summary>
      /// Opens the item held in the secondary context on its own screen; that context is opened
      /// when an item row gets focus.
      /// </summary>
      private void EditItem()
      {
         if (!SecCtxt())
         {
            return;
         }

         using (PL_DataPath dataPath = _plDataMod.GetItm(_ctxt._secondary).GetDataPath())
         {
            // Die stops this screen's queued work before navigating away; the data path is
            // disposed after Navigate returns.
            Die();

            // navigate away
            _plDelegates.Navigate(new PLPath(_plDataMod, dataPath, ScreenType.Item));
         }
      }


      /// <summary>
      /// Restores the control remembered by a key handler: caret at the end for text boxes,
      /// SelectAll by reflection for other controls that have it; then forgets it so it runs once.
      /// </summary>
      private void ResetFocus()
      {
         if (_focus == null)
         {
            return;
         }

         _focus.Focus();

         if (_focus is TextBox)
         {
            (_focus as TextBox).SelectionStart = _focus.Text.Length;
         }
         else
         {
            MethodInfo method = _focus.GetType().GetMethod("SelectAll");

            if (method != null)
            {
               method.Invoke(_focus, new object[0]);
            }
         }

         _focus = null;
      }


      /// <summary>
      /// Blanks every pad field and the item grid and disables Edit, used when no component is
      /// left.
      /// </summary>
      private void ClearFields()
      {
         _codeEdit.Text = "";
         _descEdit.Text = "";
         _tax.SelectedIndex = -1;
         _bscDesc.Text = "";
         _bscHours.DoubleVal = 0;
         _workersWage.DoubleVal = 0;
         _laborBurden.DoubleVal = 0;
         _laborOverhead.DoubleVal = 0;
         _retailLabor.DoubleVal = 0;
         _itemGSearch.Text = "";
         _itemList.Clear();
         _itemTable.RefreshDataSource();

         _editItem.Enabled = false;
      }


      /// <summary>
      /// Enables the edits to change the price list. 
      /// </summary>
      /// <param name="enable"></param>
      private void EnableEdits(bool enable)
      {
         // Add depends only on read-only; the tax combo and Delete are also off in read-only mode,
         // but other fields are only made read-only by SetReadOnly.
         _codeEdit.Enabled = enable;
         _descEdit.Enabled = enable;
         _tax.Enabled = _readOnly ? false : enable;
         _bscDesc.Enabled = enable;
         _bscHours.Enabled = enable;
         _workersWage.Enabled = enable;
         _laborOverhead.Enabled = enable;
         _retailLabor.Enabled = enable;

         _itemGSearch.Enabled = enable;

         _deleteCmp.Enabled = _readOnly ? false : enable;
         _addCmp.Enabled = !_readOnly;
         _editItem.Enabled = enable;
      }


      /// <summary>
      /// Copies the focused component and its primary context into the pad with _updateEdit set, so
      /// no handler writes the values back.
      /// </summary>
      private void SetEdits()
      {
         if (_cmpView.RowCount == 0)
         {
            return;
         }

         Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;

         if (cmp != null)
         {
            CmpLab_Context cmpCtxt = _plDataMod.GetCmpLab(_ctxt._primary);

            _updateEdit = true;

            _codeEdit.Text = cmp.CmpCode;
            _descEdit.Text = cmp.Description;

            if (PrimCtxt())
            {
               int index;
               int defIndex;

               // When both lookups succeed, the default entry is relabelled as PLConst.Def
               // followed by the text of the concrete tax choice it stands for.
               if (_plDataMod.LookupTaxTypeIndex(true, cmpCtxt.TaxableDefault, out defIndex) &&
                   _plDataMod.LookupTaxTypeIndex(false, cmpCtxt.TaxableDefault, out index)
               )
               {
                  _tax.Items[defIndex] = PLConst.Def + _tax.Items[index];
               }

               if (_plDataMod.LookupTaxTypeIndex(cmpCtxt.TaxableIsDefault, cmpCtxt.Taxable, out index))
               {
                  _tax.SelectedIndex = index;
               }
               else
               {
                  _tax.SelectedIndex = -1;
               }

               _workersWage.DoubleVal = cmpCtxt.Base;
               _laborBurden.DoubleVal = cmpCtxt.Burden;
               _laborOverhead.DoubleVal = cmpCtxt.Markup;
               // Retail labor shown is computed from the three stored amounts, not read from the
               // grid row.
               _retailLabor.DoubleVal = Calculate.Lab(cmpCtxt.Base, cmpCtxt.Markup, cmpCtxt.Burden);
               _bscHours.DoubleVal = cmpCtxt.BSCQty;
               _bscDesc.Text = Xm8State.Translator.CmpBSCDescToDisplay(cmpCtxt.Cmp, cmpCtxt.BSCDesc);
            }

            _updateEdit = false;
         }

         SetItemListText();
         ResetFocus();
      }

      private void SelectCodeEdit()
      {
         if (_codeEdit.Text.Length > 0)
         {
            _codeEdit.SelectAll();
         }
      }

    #region Grid

      /// <summary>
      /// Closes the old row's context, with _editRow still on that row so any price reset repaints
      /// it, then opens the new row's context and queues the pad refresh.
      /// </summary>
      private void _cmpView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
      {
         RestartWait();

         _allStop = true;

         _editRow = e.PrevFocusedRowHandle;
         CloseCmpCtxt(false);

         _editRow = e.FocusedRowHandle;
         Comp cmp = (_cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp);
         if (cmp != null)
         {
            _lastRes = _plDataMod.OpenCmpLab(out _ctxt._primary, null, Xm8State.Translator.CmpCodeFromDisplay(_div, cmp.CmpCode));
         }

         _cmdQueue.Enqueue(QCmds.RefreshEditPad);
      }


      private void _cmpView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
      {
      }

    #endregion Grid


      private void SetItemListText()
      {
         _itemLbl.Text =
            _codeEdit.Text.Length == 0
            ? string.Empty
            : RS.PL_CONTROLS_ITEMS_USING_COMP(_codeEdit.Text);
         _itemTable.Text = _itemLbl.Text;
      }


    #region New Edit Event Handlers

      /// <summary>
      /// Writes a typed code to the context; an empty code is ignored and an invalid one is
      /// reverted to _lastCode. On a duplicate it takes the data layer's alternative and selects
      /// the auto-supplied tail.
      /// </summary>
      private void _codeEdit_TextChanged(object sender, EventArgs e)
      {
         if (_updateEdit || !PrimCtxt())
         {
            return;
         }

         if (_codeEdit.Text.Length == 0)
         {
            // this will cause a duplicate condition and mess things up
            return;
         }

         if (!ValidData.IsValidPLCode(_codeEdit.Text))
         {
            _updateEdit = true;
            _codeEdit.Text = _lastCode;
            _updateEdit = false;

            return;
         }

         string cmpCode = _codeEdit.Text;

         PrepareUndo();
         _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_div, cmpCode));

         if (_lastRes != null)
         {
            if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
            {
               string newString = Xm8State.Translator.CmpCodeToDisplay(_div, (_lastRes._exception as DuplicateException).AlternativeCode);
               string oldString = Xm8State.Translator.CmpCodeToDisplay(_div, (_lastRes._exception as DuplicateException).OldCode);
               cmpCode = newString;

               // The clash is with the code being edited; after a backspace, the selected tail
               // plus one character is removed.
               if (newString == _lastCode || oldString == _lastCode)
               {
                  // this is a dup of the currently edited code; remove the char just entered
                  if (_lastCodeKey == Keys.Back)
                  {
                     // Example: cmpCode "XY12" with _lastSelLength 1 removes two characters from
                     // index 2, leaving "XY".
                     cmpCode = cmpCode.Remove(cmpCode.Length - (_lastSelLength + 1), _lastSelLength + 1);
                  }
               }

               _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetCmp(Xm8State.Translator.CmpCodeFromDisplay(_div, cmpCode));

               if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
               {
                  // the dup is a deleted code; set the alternative
                  cmpCode = (_lastRes._exception as DuplicateException).AlternativeCode;
                  // The alternative here is passed to SetCmp as given and converted to display
                  // form only after.
                  _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetCmp(cmpCode);

                  cmpCode = Xm8State.Translator.CmpCodeToDisplay(_div, cmpCode);
               }

               int i;
               // i ends at the length of the common prefix; typed "AB" with final code "AB1" gives
               // i = 2, selecting the trailing "1".
               for (i = 0; i < cmpCode.Length; ++i)
               {
                  if (i >= _codeEdit.Text.Length || _codeEdit.Text[i] != cmpCode[i])
                  {
                     break;
                  }
               }

               _updateEdit = true;
               _codeEdit.Text = cmpCode;
               _codeEdit.SelectionStart = i;
               _codeEdit.SelectionLength = _codeEdit.Text.Length - i;
               _updateEdit = false;
            }
         }

         SetItemListText();

         _lastCode = cmpCode;
         _lastSelLength = _codeEdit.SelectionLength;

         // Keeps the grid row's code in step with the context so sorting and later lookups by
         // display code find it.
         if (_cmpView.GetFocusedRow() is Comp)
         {
            (_cmpView.GetFocusedRow() as Comp).CmpCode = cmpCode;
            _cmpView.LayoutChanged();
         }
      }


      /// <summary>
      /// Shared by the description box and the service charge description box; sender decides which
      /// field is written, and only the description also updates the grid row.
      /// </summary>
      private void _descEdit_TextChanged(object sender, System.EventArgs e)
      {
         if (_updateEdit || !PrimCtxt())
         {
            return;
         }

         PrepareUndo();

         Comp cmp = (_cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp);
         string cmpCode = Xm8State.Translator.CmpCodeFromDisplay(_div, cmp.CmpCode);

         if (sender.Equals(_descEdit))
         {
            cmp.Description = _descEdit.Text;
            _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetDesc(Xm8State.Translator.CmpDescFromDisplay(_div, cmpCode, _descEdit.Text));
         }
         else
         {
            _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetBSCDesc(Xm8State.Translator.CmpBSCDescFromDisplay(cmpCode, _bscDesc.Text));
         }
         _cmpView.LayoutChanged();
      }


      private void _tax_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (_updateEdit || !PrimCtxt())
         {
            return;
         }

         PrepareUndo();    

         bool isDefault;
         bool code;

         // The combo index is mapped to a default flag and a taxable value; choosing the default
         // entry stores only the flag.
         _plDataMod.LookupTaxTypeValues(_tax.SelectedIndex, out isDefault, out code);

         _lastRes = isDefault 
            ? _plDataMod.GetCmpLab(_ctxt._primary).SetTaxableIsDefault(true)
            : _plDataMod.GetCmpLab(_ctxt._primary).SetTaxable(code);
      }


      /// <summary>
      /// Stores the changed amount and keeps retail labor equal to wage plus burden plus overhead;
      /// the RetailLabor box is tied to them by solving for overhead.
      /// </summary>
      private void Amt_ValueChanged(object sender, EventArgs e)
      {
         if (_updateEdit || !PrimCtxt())
         {
            return;
         }

         double newVal = (sender as CalcBox).DoubleVal;

         PrepareUndo();

         CmpLab_Context cmpCtxt = _plDataMod.GetCmpLab(_ctxt._primary);
         if (cmpCtxt == null)
         {
            return;
         }

         double wages;
         double overhead;
         double labor;

         switch ((CmpLabAmts)((sender as CalcBox).Tag))
         {
            case CmpLabAmts.WorkersWage:

               cmpCtxt.SetBase(newVal);
               _updateEdit = true;
               // Burden is derived from the new wage by the context, not entered.
               _laborBurden.DoubleVal = cmpCtxt.GetBurden(newVal);
               _retailLabor.DoubleVal = _workersWage.DoubleVal + _laborBurden.DoubleVal + _laborOverhead.DoubleVal;
               _updateEdit = false;

               break;
            case CmpLabAmts.Overhead:

               cmpCtxt.SetMarkup(newVal);
               _updateEdit = true;
               _retailLabor.DoubleVal = _workersWage.DoubleVal + _laborBurden.DoubleVal + _laborOverhead.DoubleVal;
               _updateEdit = false;

               break;
            case CmpLabAmts.RetailLabor:

               // Example: wage 20, burden 5, overhead 10 and retail entered as 40 give wages 35,
               // labor 5, overhead 15.
               wages = _workersWage.DoubleVal + _laborBurden.DoubleVal + _laborOverhead.DoubleVal;

               labor = newVal - wages;

               overhead = labor + _laborOverhead.DoubleVal;

               // Entering 20 instead gives overhead -5, stored as 0; _retailLabor_Leave then
               // resets the box to 25.
               overhead = SysMath.AtLeastZero(overhead);

               cmpCtxt.SetMarkup(overhead);
               _updateEdit = true;
               _laborOverhead.DoubleVal = overhead;
               _updateEdit = false;

               break;
         }

         Comp cmp = (_cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp);
         // In the RetailLabor case this is the value as typed until the box is left.
         cmp.Price = _retailLabor.DoubleVal;
         _cmpView.LayoutChanged();
      }


      private void _bscHours_ValueChanged(object sender, System.EventArgs e)
      {
         if (_updateEdit || !PrimCtxt())
         {
            return;
         }

         PrepareUndo();

         _lastRes = _plDataMod.GetCmpLab(_ctxt._primary).SetBSCQty(_bscHours.DoubleVal);
      }

    #endregion New Edit Event Handlers


      /// <summary>
      /// Splits the focused item code into category and selection parts, converts each from display
      /// form, and opens that item as the secondary context for EditItem.
      /// </summary>
      private void _itemView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
      {
         string itemCode = (string)_itemView.GetRowCellValue(e.FocusedRowHandle, _itemCode);

         if (string.IsNullOrEmpty(itemCode))
         {
            return;
         }

         string cat;
         string sel;
         Core.Data.Item.ExtractCodePieces(itemCode, out cat, out sel);

         _ctxt.CloseSecondary();

         string catCode = Xm8State.Translator.CatCodeFromDisplay(cat);
         _lastRes = _plDataMod.OpenItm(out _ctxt._secondary, catCode, Xm8State.Translator.SelCodeFromDisplay(catCode, sel));
      }


      private void _codeEdit_KeyDown(object sender, KeyEventArgs e)
      {
         RestartWait();

         // Recorded before the text changes so _codeEdit_TextChanged can tell a backspace.
         _lastCodeKey = e.KeyCode;

         // Navigation keys handled here move the component grid; the box is then remembered so
         // SetEdits' ResetFocus can return focus to it.
         PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

         if (e.Handled)
         {
            _focus = _codeEdit;
         }
      }


      private void _descEdit_KeyDown(object sender, KeyEventArgs e)
      {
         RestartWait();

         PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

         if (e.Handled)
         {
            _focus = _descEdit;
         }
      }


      private void _bscHours_KeyDown(object sender, KeyEventArgs e)
      {
         RestartWait();

         PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

         if (e.Handled)
         {
            _focus = _bscHours;
         }
      }


      private void _bscDesc_KeyDown(object sender, KeyEventArgs e)
      {
         RestartWait();

         // Only keys with Control are forwarded, so plain arrows and Enter stay with the
         // multi-line text.
         if (e.Control)
         {
            PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

            if (e.Handled)
            {
               _focus = _bscDesc;
            }
         }
      }


      private void Amt_KeyDown(object sender, KeyEventArgs e)
      {
         RestartWait();

         PLCommon.ProcessEPKey(ref e, _cmpView, _cmpPageRows);

         if (e.Handled)
         {
            _focus = (sender as CalcBox);
         }
      }


      private void _cmpTable_Resize(object sender, System.EventArgs e)
      {
         // Example: a height of 99 gives 99 / 17 = 5 in integer division, so 4 rows per page.
         _cmpPageRows = _cmpTable.Height / 17 - 1;
      }


      private void _retailLabor_Leave(object sender, EventArgs e)
      {
         // On leave the box snaps back to wage plus burden plus overhead, so a clamped retail
         // entry shows the real total and the grid price matches.
         _updateEdit = true;
         _retailLabor.DoubleVal = _workersWage.DoubleVal + _laborBurden.DoubleVal + _laborOverhead.DoubleVal;
         _updateEdit = false;

         Comp cmp = _cmpView.GetRow(_cmpView.FocusedRowHandle) as Comp;
         if (cmp != null)
         {
            cmp.Price = _retailLabor.DoubleVal;
         }
      }


      /// <summary>
      /// Saves the focused control name and the selection and focus of both grids into the path's
      /// screen state.
      /// </summary>
      public override void GetScreenState()
      {
         CmpLabScrState scrState = new CmpLabScrState();

         scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
         PLCommon.GetSelNFocus(_cmpView, _cmpCode.FieldName, out scrState.SelCmps, out scrState.FocusCmp);
         PLCommon.GetSelNFocus(_itemView, _itemCode.FieldName, out scrState.SelItms, out scrState.FocusItm);

         _plPath.ScreenState = scrState;
      }


      /// <summary>
      /// Restores a saved CmpLabScrState; for a plain PLScrState only the focused control is
      /// restored.
      /// </summary>
      public override void SetScreenState()
      {
         if (_plPath.ScreenState == null)
         {
            return;
         }

         if (_plPath.ScreenState as CmpLabScrState == null)
         {
            if (_plPath.ScreenState as PLScrState != null)
            {
               SetFocusControl((_plPath.ScreenState as PLScrState).FocusCtl);
            }

            return;
         }

         CmpLabScrState scrState = _plPath.ScreenState as CmpLabScrState;
         
         string cmp = scrState.FocusCmp;
         string[] cmps = scrState.SelCmps;

         // RedoKey replaces the focused code wherever it appears in the selection, and is then
         // cleared so it applies once.
         if (scrState.RedoKey != null)
         {
            for (int n = cmps.Length, i = 0; i < n; ++i)
            {
               if (cmps[i] == cmp)
               {
                  cmps[i] = scrState.RedoKey;
               }
            }
            cmp = scrState.RedoKey;
            scrState.RedoKey = null;
         }

         PLCommon.SetSelNFocus(_cmpView, _cmpCode.FieldName, cmps, cmp);
         PLCommon.SetSelNFocus(_itemView, _itemCode.FieldName, scrState.SelItms, scrState.FocusItm);

         SetFocusControl(scrState.FocusCtl);
      }

      private void _codeEdit_KeyPress(object sender, KeyPressEventArgs e)
      {
         // Characters that are not valid in a code are dropped before they reach the text box.
         if (!ValidData.IsValidCharForPLCode(e.KeyChar))
         {
            e.Handled = true;
         }
      }

   }
}
