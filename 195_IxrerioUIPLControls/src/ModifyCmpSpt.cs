/*
 * Presents a dialog about changing or deleting a component price or a support-event percentage,
 * listing the price list items tied to that code and asking whether unit prices change or market
 * conditions adjust. The caller constructs it, then calls Initialize with the data object, then
 * SetCmpSpt, which in turn sets button enabling, captions, the item grid and the current and
 * proposed values. Every button closes the form with its designer-assigned DialogResult, and the
 * closing handler may veto a cancelled modification. The caller reads KeepPrices and
 * RememberChoice afterwards. Grid selection is saved before a sort and restored after it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Data;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Displays database objects to express the impact of a change.
	/// </summary>
	public class ModifyCmpSpt : Ixrerio.UI.Low.Xm8Form
	{
		/// <summary>
		/// Rows appended by BuildItmList and bound as the grid's data source.
		/// </summary>
		List<Ixrerio.Data.ProjPLShared.SmItem> _itemList = new List<Ixrerio.Data.ProjPLShared.SmItem>();

		/// <summary>
		/// Selected row handles captured in GridView_BeforeSort and reapplied in
		/// GridView_EndSorting, which then resets this and the focus row.
		/// </summary>
		int []_sortSelRows;
		int _sortFocusRow;
		/// <summary>
		/// Data access object from Initialize; BuildItmList and SetVal open their cursors through
		/// it, so Initialize must run before SetCmpSpt.
		/// </summary>
		PL_Data2 _plDataMod;
		/// <summary>
		/// Result of the latest data call; SetVal treats null as success, and BuildItmList keeps
		/// looping on a NotFound result.
		/// </summary>
		ContextResult _lastRes;
		string _code;
		/// <summary>
		/// When true, OK to All and Cancel All are enabled, but only for the two delete kinds (see
		/// SetEnable).
		/// </summary>
		bool _more;
		DivTypeEnum _div;
	    ModCmpSptType _type;
        private System.Windows.Forms.Label _explanation;
        private Core.UI.NoFlickerGroupBox _keepPriceGrp;
        private System.Windows.Forms.RadioButton _chgUnitPrices;
        private System.Windows.Forms.RadioButton _keepPrices;
        private System.Windows.Forms.CheckBox _remember;
        private System.Windows.Forms.Label _itemLbl;
        private System.Windows.Forms.Label _cmpLbl;
        private Core.UI.Extended.CalcBox _cmpCost;
        private System.Windows.Forms.Label _sptLbl;
        private Core.UI.Extended.CalcBox _sptPer;
        private DevExpress.XtraGrid.GridControl _itemTable;
        private DevExpress.XtraGrid.Views.Grid.GridView _itemView;
        private DevExpress.XtraGrid.Columns.GridColumn _itemCode;
        private DevExpress.XtraGrid.Columns.GridColumn _itemAct;
        private DevExpress.XtraGrid.Columns.GridColumn _itemDesc;
        private DevExpress.XtraGrid.Columns.GridColumn _itemPrice;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Button _okAll;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _cancelAll;
        private DevExpress.XtraEditors.Repository.PersistentRepository _plRepository;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _textEdit;
        private System.Windows.Forms.Label _propPerLbl;
        private System.Windows.Forms.Label _propCostLbl;
        private Core.UI.Extended.CalcBox _propSpt;
        private Core.UI.Extended.CalcBox _propCost;
        private Container components;

		public ModifyCmpSpt()
		{
			InitializeComponent();

            ReplaceLanguage();
		}

		/// <summary>
		/// Runs the base initialization first, then localizes the grid captions, then keeps the
		/// data object for later loads.
		/// </summary>
		public void Initialize(PL_Data2 plDataMod, IXm8State xm8State)
		{
			base.Initialize(xm8State);

            SetColumnHeadings();

            _plDataMod = plDataMod;
		}

        private void SetColumnHeadings()
        {
            this._itemCode.Caption = Ixrerio.Data.Res.RS.PLC_CH_CODE;
            this._itemAct.Caption = Ixrerio.Data.Res.RS.PLC_CH_ACT;
            this._itemDesc.Caption = Ixrerio.Data.Res.RS.PLC_CH_DESC;
            this._itemPrice.Caption = Ixrerio.Data.Res.RS.PLC_CH_UNIT_PRICE;
        }

        /// <summary>
        /// Passes more as false, so the All buttons stay disabled.
        /// </summary>
        internal void SetCmpSpt(string code, DivTypeEnum div, ModCmpSptType type, IXm8State xm8State, double propVal)
        {
            SetCmpSpt(code, div, type, xm8State, propVal, false);
        }

        /// <summary>
        /// The proposed value goes into both proposed boxes; SetVal later shows only the box
        /// matching the change kind. BuildItmList and SetVal both return early on a null or empty
        /// code, leaving the grid and values untouched.
        /// </summary>
        internal void SetCmpSpt(string code, DivTypeEnum div, ModCmpSptType type, IXm8State xm8State, double propVal, bool more)
        {
            _code = code;
            _div = div;
            _type = type;
            _more = more;

            _propSpt.DoubleVal = propVal;
            _propCost.DoubleVal = propVal;

            SetEnable();
            SetText();
            BuildItmList();
            SetVal();
        }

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
		/// <summary>
		/// The component and support-event boxes and labels share positions (for example both
		/// current boxes sit at 104,169), so SetVal toggles visibility to show only one set.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyCmpSpt));
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo4 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            this._explanation = new System.Windows.Forms.Label();
            this._keepPriceGrp = new Core.UI.NoFlickerGroupBox();
            this._remember = new System.Windows.Forms.CheckBox();
            this._keepPrices = new System.Windows.Forms.RadioButton();
            this._chgUnitPrices = new System.Windows.Forms.RadioButton();
            this._itemTable = new DevExpress.XtraGrid.GridControl();
            this._plRepository = new DevExpress.XtraEditors.Repository.PersistentRepository();
            this._textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this._cmpCost = new Core.UI.Extended.CalcBox();
            this._itemLbl = new System.Windows.Forms.Label();
            this._cmpLbl = new System.Windows.Forms.Label();
            this._ok = new System.Windows.Forms.Button();
            this._okAll = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._cancelAll = new System.Windows.Forms.Button();
            this._sptLbl = new System.Windows.Forms.Label();
            this._sptPer = new Core.UI.Extended.CalcBox();
            this._propPerLbl = new System.Windows.Forms.Label();
            this._propCostLbl = new System.Windows.Forms.Label();
            this._propSpt = new Core.UI.Extended.CalcBox();
            this._propCost = new Core.UI.Extended.CalcBox();
            this._keepPriceGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
            this.SuspendLayout();
            // 
            // _explanation
            // 
            this._explanation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._explanation.Location = new System.Drawing.Point(15, 10);
            this._explanation.Name = "_explanation";
            this._explanation.Size = new System.Drawing.Size(394, 66);
            this._explanation.TabIndex = 0;
            // 
            // _keepPriceGrp
            // 
            this._keepPriceGrp.Controls.Add(this._remember);
            this._keepPriceGrp.Controls.Add(this._keepPrices);
            this._keepPriceGrp.Controls.Add(this._chgUnitPrices);
            this._keepPriceGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._keepPriceGrp.Location = new System.Drawing.Point(7, 72);
            this._keepPriceGrp.Name = "_keepPriceGrp";
            this._keepPriceGrp.Size = new System.Drawing.Size(410, 92);
            this._keepPriceGrp.TabIndex = 1;
            this._keepPriceGrp.TabStop = false;
            // 
            // _remember
            // 
            this._remember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._remember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._remember.Location = new System.Drawing.Point(47, 64);
            this._remember.Name = "_remember";
            this._remember.Size = new System.Drawing.Size(355, 24);
            this._remember.TabIndex = 2;
            this._remember.Text = "Always perform the selected action";
            // 
            // _keepPrices
            // 
            this._keepPrices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._keepPrices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._keepPrices.Location = new System.Drawing.Point(16, 39);
            this._keepPrices.Name = "_keepPrices";
            this._keepPrices.Size = new System.Drawing.Size(385, 24);
            this._keepPrices.TabIndex = 1;
            this._keepPrices.Text = "&Adjust the Market Conditions to keep the Unit Prices constant";
            // 
            // _chgUnitPrices
            // 
            this._chgUnitPrices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._chgUnitPrices.Checked = true;
            this._chgUnitPrices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._chgUnitPrices.Location = new System.Drawing.Point(16, 14);
            this._chgUnitPrices.Name = "_chgUnitPrices";
            this._chgUnitPrices.Size = new System.Drawing.Size(385, 24);
            this._chgUnitPrices.TabIndex = 0;
            this._chgUnitPrices.TabStop = true;
            this._chgUnitPrices.Text = "&Change the Unit Prices";
            // 
            // _itemTable
            // 
            this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._itemTable.EditorsRepository = this._plRepository;
            this._itemTable.Location = new System.Drawing.Point(7, 220);
            this._itemTable.MainView = this._itemView;
            this._itemTable.Name = "_itemTable";
            this._itemTable.Size = new System.Drawing.Size(410, 142);
            this._itemTable.TabIndex = 7;
            this._itemTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Enable;
            this._plRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._textEdit});
            // 
            // _textEdit
            // 
            this._textEdit.Name = "_textEdit";
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.AutoHeight = false;
            this._textEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textEdit.Properties.ContextMenuStrip = null;
            this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            // 
            // _itemView
            // 
            this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DoNotMoveFocusedRowOnLostFocus | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DisplayRowIndicatorsOnlyOnView)));
            this._itemView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.Office2003;
            this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemAct,
            this._itemDesc,
            this._itemPrice});
            this._itemView.DefaultEdit = this._textEdit;
            this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._itemView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
            this._itemView.GroupPanelText = "";
            this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._itemView.MenuOptions = 0;
            this._itemView.Name = "_itemView";
            this._itemView.SelectionAnchorRowHandle = -999999;
            this._itemView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this._itemView.UseDisabledBackColor = true;
            this._itemView.VertScrollTipFieldName = null;
            this._itemView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
            this._itemView.EndSorting += new System.EventHandler(this.GridView_EndSorting);
            this._itemView.BeforeSort += new System.EventHandler(this.GridView_BeforeSort);
            // 
            // _itemCode
            // 
            this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style586", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemCode.Caption = "Code";
            this._itemCode.FieldName = "ItemCode";
            this._itemCode.FilterInfo = columnFilterInfo1;
            this._itemCode.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this._itemCode.Name = "_itemCode";
            this._itemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemCode.SortIndex = 0;
            this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._itemCode.VisibleIndex = 0;
            this._itemCode.Width = 80;
            // 
            // _itemAct
            // 
            this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style587", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemAct.Caption = "Act";
            this._itemAct.FieldName = "Activity";
            this._itemAct.FilterInfo = columnFilterInfo2;
            this._itemAct.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this._itemAct.Name = "_itemAct";
            this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemAct.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._itemAct.StyleName = "Style2";
            this._itemAct.VisibleIndex = 1;
            this._itemAct.Width = 30;
            // 
            // _itemDesc
            // 
            this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style588", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemDesc.Caption = "Description";
            this._itemDesc.FieldName = "Description";
            this._itemDesc.FilterInfo = columnFilterInfo3;
            this._itemDesc.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this._itemDesc.Name = "_itemDesc";
            this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(24));
            this._itemDesc.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._itemDesc.VisibleIndex = 2;
            this._itemDesc.Width = 218;
            // 
            // _itemPrice
            // 
            this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style589", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._itemPrice.Caption = "Unit Price";
            this._itemPrice.FieldName = "Price";
            this._itemPrice.FilterInfo = columnFilterInfo4;
            this._itemPrice.FormatString = "0.00";
            this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._itemPrice.Name = "_itemPrice";
            this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
            this._itemPrice.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._itemPrice.StyleName = "Style1";
            this._itemPrice.VisibleIndex = 3;
            this._itemPrice.Width = 100;
            // 
            // _cmpCost
            // 
            this._cmpCost.CalcColor = System.Drawing.SystemColors.Control;
            this._cmpCost.EvaluationHandler = null;
            this._cmpCost.Formulas = null;
            this._cmpCost.Functions = null;
            this._cmpCost.ListData = null;
            this._cmpCost.Location = new System.Drawing.Point(104, 169);
            this._cmpCost.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._cmpCost.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._cmpCost.Name = "_cmpCost";
            this._cmpCost.NoParensOnFunctions = false;
            this._cmpCost.NumDecPlaces = 2;
            this._cmpCost.NumDigits = 10;
            this._cmpCost.ReadOnly = true;
            this._cmpCost.SelectionLength = 0;
            this._cmpCost.SelectionStart = 0;
            this._cmpCost.ShowBorder = false;
            this._cmpCost.ShowCalcButton = false;
            this._cmpCost.Size = new System.Drawing.Size(80, 24);
            this._cmpCost.TabIndex = 18;
            this._cmpCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._cmpCost.VarButtons = null;
            this._cmpCost.Visible = false;
            // 
            // _itemLbl
            // 
            this._itemLbl.AutoSize = true;
            this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._itemLbl.Location = new System.Drawing.Point(8, 201);
            this._itemLbl.Name = "_itemLbl";
            this._itemLbl.Size = new System.Drawing.Size(81, 13);
            this._itemLbl.TabIndex = 6;
            this._itemLbl.Text = "Price List Items:";
            // 
            // _cmpLbl
            // 
            this._cmpLbl.AutoSize = true;
            this._cmpLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cmpLbl.Location = new System.Drawing.Point(8, 175);
            this._cmpLbl.Name = "_cmpLbl";
            this._cmpLbl.Size = new System.Drawing.Size(71, 13);
            this._cmpLbl.TabIndex = 17;
            this._cmpLbl.Text = "Current Price:";
            this._cmpLbl.Visible = false;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.Location = new System.Drawing.Point(44, 368);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(86, 23);
            this._ok.TabIndex = 8;
            this._ok.Text = "&OK";
            this._ok.Click += new System.EventHandler(this.Button_Click);
            // 
            // _okAll
            // 
            this._okAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okAll.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this._okAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okAll.Location = new System.Drawing.Point(137, 368);
            this._okAll.Name = "_okAll";
            this._okAll.Size = new System.Drawing.Size(86, 23);
            this._okAll.TabIndex = 9;
            this._okAll.Text = "OK to &All";
            this._okAll.Click += new System.EventHandler(this.Button_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.Location = new System.Drawing.Point(230, 368);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(86, 23);
            this._cancel.TabIndex = 10;
            this._cancel.Text = "&Cancel";
            this._cancel.Click += new System.EventHandler(this.Button_Click);
            // 
            // _cancelAll
            // 
            this._cancelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this._cancelAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelAll.Location = new System.Drawing.Point(323, 368);
            this._cancelAll.Name = "_cancelAll";
            this._cancelAll.Size = new System.Drawing.Size(86, 23);
            this._cancelAll.TabIndex = 11;
            this._cancelAll.Text = "Cancel All";
            this._cancelAll.Click += new System.EventHandler(this.Button_Click);
            // 
            // _sptLbl
            // 
            this._sptLbl.AutoSize = true;
            this._sptLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sptLbl.Location = new System.Drawing.Point(8, 175);
            this._sptLbl.Name = "_sptLbl";
            this._sptLbl.Size = new System.Drawing.Size(101, 13);
            this._sptLbl.TabIndex = 2;
            this._sptLbl.Text = "Current percentage:";
            this._sptLbl.Visible = false;
            // 
            // _sptPer
            // 
            this._sptPer.CalcColor = System.Drawing.SystemColors.Control;
            this._sptPer.EvaluationHandler = null;
            this._sptPer.Format = Core.MP.Model.CalcBoxFormat.Rate;
            this._sptPer.Formulas = null;
            this._sptPer.Functions = null;
            this._sptPer.ListData = null;
            this._sptPer.Location = new System.Drawing.Point(104, 169);
            this._sptPer.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._sptPer.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._sptPer.Name = "_sptPer";
            this._sptPer.NoParensOnFunctions = false;
            this._sptPer.NumDecPlaces = 3;
            this._sptPer.NumDigits = 3;
            this._sptPer.ReadOnly = true;
            this._sptPer.SelectionLength = 0;
            this._sptPer.SelectionStart = 0;
            this._sptPer.ShowBorder = false;
            this._sptPer.ShowCalcButton = false;
            this._sptPer.Size = new System.Drawing.Size(80, 24);
            this._sptPer.TabIndex = 3;
            this._sptPer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._sptPer.VarButtons = null;
            this._sptPer.Visible = false;
            // 
            // _propPerLbl
            // 
            this._propPerLbl.AutoSize = true;
            this._propPerLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._propPerLbl.Location = new System.Drawing.Point(229, 175);
            this._propPerLbl.Name = "_propPerLbl";
            this._propPerLbl.Size = new System.Drawing.Size(112, 13);
            this._propPerLbl.TabIndex = 4;
            this._propPerLbl.Text = "Proposed percentage:";
            this._propPerLbl.Visible = false;
            // 
            // _propCostLbl
            // 
            this._propCostLbl.AutoSize = true;
            this._propCostLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._propCostLbl.Location = new System.Drawing.Point(229, 175);
            this._propCostLbl.Name = "_propCostLbl";
            this._propCostLbl.Size = new System.Drawing.Size(82, 13);
            this._propCostLbl.TabIndex = 26;
            this._propCostLbl.Text = "Proposed Price:";
            this._propCostLbl.Visible = false;
            // 
            // _propSpt
            // 
            this._propSpt.CalcColor = System.Drawing.SystemColors.Control;
            this._propSpt.EvaluationHandler = null;
            this._propSpt.Format = Core.MP.Model.CalcBoxFormat.Rate;
            this._propSpt.Formulas = null;
            this._propSpt.Functions = null;
            this._propSpt.ListData = null;
            this._propSpt.Location = new System.Drawing.Point(336, 169);
            this._propSpt.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._propSpt.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._propSpt.Name = "_propSpt";
            this._propSpt.NoParensOnFunctions = false;
            this._propSpt.NumDecPlaces = 3;
            this._propSpt.NumDigits = 3;
            this._propSpt.ReadOnly = true;
            this._propSpt.SelectionLength = 0;
            this._propSpt.SelectionStart = 0;
            this._propSpt.ShowBorder = false;
            this._propSpt.ShowCalcButton = false;
            this._propSpt.Size = new System.Drawing.Size(80, 24);
            this._propSpt.TabIndex = 5;
            this._propSpt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._propSpt.VarButtons = null;
            this._propSpt.Visible = false;
            // 
            // _propCost
            // 
            this._propCost.CalcColor = System.Drawing.SystemColors.Control;
            this._propCost.EvaluationHandler = null;
            this._propCost.Formulas = null;
            this._propCost.Functions = null;
            this._propCost.ListData = null;
            this._propCost.Location = new System.Drawing.Point(336, 169);
            this._propCost.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._propCost.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._propCost.Name = "_propCost";
            this._propCost.NoParensOnFunctions = false;
            this._propCost.NumDecPlaces = 2;
            this._propCost.NumDigits = 10;
            this._propCost.ReadOnly = true;
            this._propCost.SelectionLength = 0;
            this._propCost.SelectionStart = 0;
            this._propCost.ShowBorder = false;
            this._propCost.ShowCalcButton = false;
            this._propCost.Size = new System.Drawing.Size(80, 24);
            this._propCost.TabIndex = 28;
            this._propCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._propCost.VarButtons = null;
            this._propCost.Visible = false;
            // 
            // ModifyCmpSpt
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(424, 398);
            this.Controls.Add(this._propSpt);
            this.Controls.Add(this._propCost);
            this.Controls.Add(this._propPerLbl);
            this.Controls.Add(this._propCostLbl);
            this.Controls.Add(this._sptLbl);
            this.Controls.Add(this._cmpLbl);
            this.Controls.Add(this._itemLbl);
            this.Controls.Add(this._itemTable);
            this.Controls.Add(this._sptPer);
            this.Controls.Add(this._cancelAll);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._okAll);
            this.Controls.Add(this._ok);
            this.Controls.Add(this._cmpCost);
            this.Controls.Add(this._keepPriceGrp);
            this.Controls.Add(this._explanation);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 1200);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(432, 432);
            this.Name = "ModifyCmpSpt";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ModifyCmpSpt_Closing);
            this._keepPriceGrp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Properties
		/// <summary>
		/// False unless the user switched away from the default, since "Change the Unit Prices"
		/// starts checked.
		/// </summary>
		public bool KeepPrices
		{
			get {return _keepPrices.Checked;}
		}

		public bool RememberChoice
		{
			get {return _remember.Checked;}
		}
		#endregion

		#region Support Functions

		/// <summary>
		/// The title shows the code in display form through the translator. The cancel button reads
		/// Skip for deletions and Cancel for modifications, which matches the closing handler
		/// questioning only modifications.
		/// </summary>
		private void SetText()
		{
			switch(_type)
			{
				case ModCmpSptType.DelCmp:
                    this.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_COMP_DELETION(Xm8State.Translator.CmpCodeToDisplay(Core.Data.DivType.GetDivTypeCode(_div), _code));
                    _explanation.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_CMP_DELETE;
                    _cancel.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_SKIP;
				break;

				case ModCmpSptType.ModCmp:
                    this.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_COMP_PRICE_CHANGE(Xm8State.Translator.CmpCodeToDisplay(Core.Data.DivType.GetDivTypeCode(_div), _code));
                    _explanation.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_COMP_CHANGE;
                    _cancel.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_CANCEL;
				break;

				case ModCmpSptType.DelSpt:
                    this.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_SUP_EVENT_DELETE(Xm8State.Translator.SptCodeToDisplay(Core.Data.DivType.GetDivTypeCode(_div), _code));
					_explanation.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_SUP_DELETE;
                    _cancel.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_SKIP;
				break;

				case ModCmpSptType.ModSpt:
					this.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_SUP_EVENT_PRICE_CHANGE(Xm8State.Translator.SptCodeToDisplay(Core.Data.DivType.GetDivTypeCode(_div), _code));
                    _explanation.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_CHANGE_SUP_EVENT_PCTG;
                    _cancel.Text = Ixrerio.Data.Res.RS.PL_CONTROLS_CANCEL;
				break;
			}
		}

		/// <summary>
		/// The All buttons exist for batches of deletions; price modifications never enable them.
		/// </summary>
		private void SetEnable()
		{
			if (_type == ModCmpSptType.DelCmp || _type == ModCmpSptType.DelSpt)
			{
				_okAll.Enabled = _more;
				_cancelAll.Enabled = _more;	
			}
			else
			{
				_okAll.Enabled = false;
				_cancelAll.Enabled = false;
			}
		}

		/// <summary>
		/// Fills the grid with the items linked to the component or support event. The code is
		/// turned into display form for each column, and prices are kept raw so the column's
		/// numeric format applies.
		/// </summary>
		private void BuildItmList()
		{
			if(_code == null || _code.Length == 0)
				return;

			int handle = -1;
			ItmAct_Filter filter;

            // Clears the grid before the cursor is opened so stale rows are not shown.
            PLCommon.ClearGridNData(_itemView);

			if (_type == ModCmpSptType.DelCmp || _type == ModCmpSptType.ModCmp)
			{
			    _lastRes = _plDataMod.OpenCmpItmAct(out handle, null, null, out filter, DivType.GetDivTypeCode(_div), _code);
			}
			else
			{
				_lastRes = _plDataMod.OpenSptItmAct(out handle, null, null, out filter, DivType.GetDivTypeCode(_div), _code);
			}
    
			// The loop runs while a record handle is open or the last call reported NotFound; a
			// NotFound step with no handle advances the cursor without adding a row.
			while (handle != -1 || _lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.NotFound)
			{
				if (handle != -1)
				{
					ItmAct_Context itmActCtxt = _plDataMod.GetItmAct(handle);
						
					string itemCode = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(itmActCtxt.Cat, itmActCtxt.Sel));

					_itemList.Add(new Ixrerio.Data.ProjPLShared.SmItem(itemCode,
						Xm8State.Translator.ActCodeToDisplay(itmActCtxt.Act), 
						Xm8State.Translator.ItemDescToDisplay(itmActCtxt.Cat, itmActCtxt.Sel, itmActCtxt.Desc),
						itmActCtxt.Price));
				}

				// Advances the cursor through the same filter; a handle of -1 with a non-NotFound
				// result ends the loop.
				_lastRes = _plDataMod.OpenNextItmAct(ref handle, filter);
			}

			// Releases the cursor if the loop ended with a handle still open.
			if(handle != -1)
				_plDataMod.Close(ref handle);

			// The list is bound only when it has rows; the refresh below runs either way.
			if (_itemList.Count > 0)
			{
				// bind grid to data source
				_itemTable.DataSource = _itemList;
				_itemTable.RefreshDataSource();
			}
		
			_itemTable.RefreshDataSource();
		}

		/// <summary>
		/// Fills the read-only current-value box and decides which boxes are visible. Support
		/// events show a percentage and components show a price; the proposed box appears only for
		/// modifications. If the record cannot be opened, both current and proposed boxes are
		/// hidden and zeroed.
		/// </summary>
		private void SetVal()
		{
			if(_code == null || _code.Length == 0)
				return;

			// One handle variable serves both the support-event and the component lookups, and it
			// is closed once at the end.
			int spt_handle = -1;

			if(_type == ModCmpSptType.DelSpt || _type == ModCmpSptType.ModSpt)
			{
				_cmpLbl.Visible = false;
				_cmpCost.Visible = false;
				_propCostLbl.Visible = false;
				_propCost.Visible = false;

				_sptPer.Visible = true;
				_sptLbl.Visible = true;

				if(_type == ModCmpSptType.DelSpt)
				{
					_propSpt.Visible = false;
					_propPerLbl.Visible = false;
				}
				else
				{
					_propSpt.Visible = true;
					_propPerLbl.Visible = true;
				}

				switch (_div)
				{
					case DivTypeEnum.Material:
                        _lastRes = _plDataMod.OpenSptMat(out spt_handle, null, _code);

						if (_lastRes == null && spt_handle != -1)
							_sptPer.DoubleVal = _plDataMod.GetSptMat(spt_handle).Rate;
						else
						{
							_sptLbl.Visible = false;
							_sptPer.Visible = false;
							_sptPer.DoubleVal = 0.0;

							_propPerLbl.Visible = false;
							_propSpt.Visible = false;
							_propSpt.DoubleVal = 0.0;							
						}
					break;

					case DivTypeEnum.Labor:
						_lastRes = _plDataMod.OpenSptLab(out spt_handle, null, _code);

						if (_lastRes == null && spt_handle != -1)
						{
							// The labor percentage depends on the price list's labor efficiency
							// type: factor uses Rate, breakout uses RestRate, new construction
							// uses TotalRate. Any other type leaves the box at its previous value.
							LaborEfficienciesType type = _plDataMod.GetPL().LaborEfficienciesType;

							switch(type)
							{
								case LaborEfficienciesType.RSRWithFactor:
									_sptPer.DoubleVal = _plDataMod.GetSptLab(spt_handle).Rate;
								break;

								case LaborEfficienciesType.RSRWithBreakout:
									_sptPer.DoubleVal = _plDataMod.GetSptLab(spt_handle).RestRate;
								break;

								case LaborEfficienciesType.NewConstruction:
									_sptPer.DoubleVal = _plDataMod.GetSptLab(spt_handle).TotalRate;
								break;
							}
						}
						else
						{
							_sptLbl.Visible = false;
							_sptPer.Visible = false;
							_sptPer.DoubleVal = 0.0;

							_propPerLbl.Visible = false;
							_propSpt.Visible = false;
							_propSpt.DoubleVal = 0.0;
						}
					break;

					case DivTypeEnum.Equipment:
						_lastRes = _plDataMod.OpenSptEqu(out spt_handle, null, _code);

						if(_lastRes == null && spt_handle != -1)
							_sptPer.DoubleVal = _plDataMod.GetSptEqu(spt_handle).Rate;
						else
						{
							_sptLbl.Visible = false;
							_sptPer.Visible = false;
							_sptPer.DoubleVal = 0.0;

							_propPerLbl.Visible = false;
							_propSpt.Visible = false;
							_propSpt.DoubleVal = 0.0;
						}
					break;
				}			
			}
			else
			{
				_cmpCost.Visible = true;
				_cmpLbl.Visible = true;
				_sptLbl.Visible = false;
				_sptPer.Visible = false;
				_propPerLbl.Visible = false;
				_propSpt.Visible = false;

				if (_type == ModCmpSptType.DelCmp)
				{
					_propCost.Visible = false;
					_propCostLbl.Visible = false;
				}
				else
				{
					_propCost.Visible = true;
					_propCostLbl.Visible = true;
				}

				switch(_div)
				{
					case DivTypeEnum.Material:
						_lastRes = _plDataMod.OpenCmpMat(out spt_handle, null, _code);
                
						if(_lastRes == null && spt_handle != -1)
							_cmpCost.DoubleVal = _plDataMod.GetCmpMat(spt_handle).UnitPrice;
						else
						{
							_cmpLbl.Visible = false;
							_cmpCost.Visible = false;
							_cmpCost.DoubleVal = 0.0;

							_propCostLbl.Visible = false;
							_propCost.Visible = false;
							_propCost.DoubleVal = 0.0;
						}
					break;

					case DivTypeEnum.Labor:
						_lastRes = _plDataMod.OpenCmpLab(out spt_handle, null, _code);
                
						// The labor price is the sum of its parts, for example base 20 + burden 5
						// + markup 2.5 = 27.5.
						if(_lastRes == null && spt_handle != -1)
							_cmpCost.DoubleVal = 
								_plDataMod.GetCmpLab(spt_handle).Base
								+ _plDataMod.GetCmpLab(spt_handle).Burden
								+ _plDataMod.GetCmpLab(spt_handle).Markup;
						else
						{
							_cmpLbl.Visible = false;
							_cmpCost.Visible = false;
							_cmpCost.DoubleVal = 0.0;

							_propCostLbl.Visible = false;
							_propCost.Visible = false;
							_propCost.DoubleVal = 0.0;
						}
					break;

					case DivTypeEnum.Equipment:
						_lastRes = _plDataMod.OpenCmpEqu(out spt_handle, null, _code);
                
						if(_lastRes == null && spt_handle != -1)
							_cmpCost.DoubleVal = _plDataMod.GetCmpEqu(spt_handle).UnitPrice;
						else
						{
							_cmpLbl.Visible = false;
							_cmpCost.Visible = false;
							_cmpCost.DoubleVal = 0.0;

							_propCostLbl.Visible = false;
							_propCost.Visible = false;
							_propCost.DoubleVal = 0.0;
						}
					break;
				}			
			}

			// Closes whichever single record was opened above.
			if(spt_handle != -1)
				_plDataMod.Close(ref spt_handle);
		}

		#endregion

		#region Event Handlers
	
		/// <summary>
		/// Closing is enough, because each button's DialogResult (OK, Yes, Cancel, Abort) is
		/// already set in the designer.
		/// </summary>
		private void Button_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Saves the selection because sorting reorders rows and would otherwise lose it.
		/// </summary>
		private void GridView_BeforeSort(object sender, System.EventArgs e)
		{
			GridView view = sender as GridView;

			if (view != null)
			{
				// get the selection
				PLCommon.GetSelNFocus(view, out _sortSelRows, out _sortFocusRow);
			}
		}

		private void GridView_EndSorting(object sender, System.EventArgs e)
		{
			GridView view = sender as GridView;

			if (view != null)
			{
				// restore the selection
				PLCommon.SetSelNFocus(view, _sortSelRows, _sortFocusRow);
			}

			// release it
			this._sortSelRows = null;
			this._sortFocusRow = 0;
		}

		/// <summary>
		/// Only a modification closed with Cancel is questioned. Answering No keeps the dialog
		/// open, while deletions and other results close without asking.
		/// </summary>
		private void ModifyCmpSpt_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_type == ModCmpSptType.ModCmp || _type == ModCmpSptType.ModSpt)
			{
				if (DialogResult == DialogResult.Cancel)
				{
					DialogResult result = MessageBoxOld.YesNoQuestion(this,
						_type == ModCmpSptType.ModCmp ? 
						RS.PL_CONTROLS_CONTINUE_COMP_MESSAGE:
						RS.PL_CONTROLS_CONTINUE_SUP_EVENT_MESSAGE);

					if (result == DialogResult.No)
					{
						e.Cancel = true;
					}
				}
			}
		}

		#endregion
	}
}
