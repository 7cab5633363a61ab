using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using static Ixrerio.Busi.PLData.BaseContext;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.UI.Global;
using Ixrerio.Busi.Transfer;
namespace Ixrerio.UI.PLControls {

    #region Labor Burden
	public class LaborBurden : PLScreen {
		//-------------------------------------------------------------------------
		#region Diminsions
		//-------------------------------------------------------------------------

		private const int LB_MAX_AMT_DIG = 3;
	
		private NoFlickerGroupBox _lbTaxes;
		private Button _delLBTax;
		private Button _addLBTax;
		private NoFlickerGroupBox _otherLB;
		private GridControl _lbTaxTable;
		private GridColumn _lbType;
		private GridColumn _lbRate;
		private GridView _lbTaxView;
		private GridColumn _laborType;
		private GridColumn _fringeRate;
		private GridColumn _fringeAmt;
		private GridColumn _workerRate;
		private GridColumn _workerAmt;
		private GridView _otherLBView;
		private System.ComponentModel.IContainer components = null;
		private List<LBTax> _lbTaxList;
		private GridControl _otherLBTable;
		private GridColumn _totalBurden;
		private string _div = "L";
		private List<Burden> _otherLBList;
		private Burden.GetLBTaxDelegate GetLBTax;
		private string _lastLBTax;
		private int _lastLBTaxSelLength;
		private Keys _lastLBTaxKey;
		private GridColumn _genLiab;
		private bool _updateLBTax;

		//-------------------------------------------------------------------------
		#endregion Diminsions
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region Constructor
		//-------------------------------------------------------------------------

		public LaborBurden() {
			this.InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		//-------------------------------------------------------------------------
		#endregion Constructor
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region SetInheritedEvents
		//-------------------------------------------------------------------------
		protected override void SetInheritedEvents() {
			// Associate event handlers with the labor burden Grids.
			_lbTaxView.EndSorting += new EventHandler(GridView_EndSorting);
			_lbTaxView.BeforeSort += new EventHandler(GridView_BeforeSort);
			_lbTaxView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
			_lbTaxTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
			_lbTaxTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
			_lbTaxTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
			_lbTaxTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
			
			_otherLBView.EndSorting += new EventHandler(GridView_EndSorting);
			_otherLBView.BeforeSort += new EventHandler(GridView_BeforeSort);
			_otherLBView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
			_otherLBTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
		}
		
		//-------------------------------------------------------------------------
		#endregion SetInheritedEvents
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region Initialize
		//-------------------------------------------------------------------------
		public void Initialize(PL_Data2 plDataMod, PLPath plPath,
			    PLDelegates plDelegates, IXm8State xm8State) {


			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			SetColumnHeadings();
			_lbTaxView.BehaviorOptions |= BehaviorOptionsFlags.AutoUpdateTotalSummary;
			_otherLBView.BehaviorOptions |= BehaviorOptionsFlags.AutoUpdateTotalSummary;

			// Initialize and setup objects and properties.
			this.GetLBTax = new Burden.GetLBTaxDelegate( GetLBTaxRate );
			this._lbTaxList = new List<LBTax>();
			this._otherLBList = new List<Burden>();
			// Tax names are limited to 40 characters.
			_textEdit.Properties.MaxLength = 40;
			this.SetReadOnly();

			// Fill in data fields
			FillLBTaxTable();
			FillOtherLBTable();


			// Selection is restored only after both grids are filled, so the saved keys can be
			// matched to rows.
			CheckRestoreScreenState();
		}

		private void SetColumnHeadings() {
			_lbType.Caption = Ixrerio.Data.Res.RS.PLC_CH_TYPE;
			_lbRate.Caption = Ixrerio.Data.Res.RS.PLC_CH_P_RATE;
		
			_laborType.Caption = Ixrerio.Data.Res.RS.PLC_CH_TYPE_LABOR;
			_genLiab.Caption = Ixrerio.Data.Res.RS.PLC_CH_LIAB_P_RATE;
			_fringeRate.Caption = Ixrerio.Data.Res.RS.PLC_CH_FB_P_RATE;
			_fringeAmt.Caption = Ixrerio.Data.Res.RS.PLC_CH_FB_D_AMT;
			_workerRate.Caption = Ixrerio.Data.Res.RS.PLC_CH_WC_P_RATE;
			_workerAmt.Caption = Ixrerio.Data.Res.RS.PLC_CH_WC_D_AMT;
			_totalBurden.Caption = Ixrerio.Data.Res.RS.PLC_CH_LB_TOTAL;
		}
		
		//-------------------------------------------------------------------------
		#endregion Initialize
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region SetReadOnly
		//-------------------------------------------------------------------------
		public override void SetReadOnly() {
			base.SetReadOnly();
			_addLBTax.Enabled = !_readOnly;
			_delLBTax.Enabled = !_readOnly;
			if (_readOnly) {
				// Editing is turned off on both grids as well as the buttons, so in-place cell
				// edits cannot bypass read-only mode.
				_lbTaxView.BehaviorOptions &= ~BehaviorOptionsFlags.Editable;
				_otherLBView.BehaviorOptions &= ~BehaviorOptionsFlags.Editable;
			} else {
				_lbTaxView.BehaviorOptions |= BehaviorOptionsFlags.Editable;
				_otherLBView.BehaviorOptions |= BehaviorOptionsFlags.Editable;
			}
		}
		//-------------------------------------------------------------------------
		#endregion SetReadOnly
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region Grid Operations
		//-------------------------------------------------------------------------
		protected override bool GridCanCopy(GridView view) {
			return base.GridCanCopy(view);
		}
		
		protected override bool GridCanCut(GridView view) {
			return base.GridCanCut(view);
		}

		protected override bool GridCanPaste(GridView view, XactDoc pasteDoc) {
			return base.GridCanPaste(view, pasteDoc);
		}

		protected override bool GridCanDelete(GridView view) {
			// Deletion in the tax grid is always offered here, and GridDelete handles it locally.
			if (view == _lbTaxView) {
				return true;
			}
			return base.GridCanDelete(view);
		}

        protected override TransferContainerDoc GridCopy(GridView view) {
            if (view == _otherLBView) {
                _plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_COPYING_COMPS);
                return this.CopyCmps(false);
            }
            return base.GridCopy(view);
        }
		
        protected override TransferContainerDoc GridCut(GridView view) {
            if (view == _otherLBView) {
                _plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_COPYING_COMPS);
                return this.CopyCmps(true);
            }
            return base.GridCut(view);
		}
		
		protected override bool GridDelete(GridView view) {
			if (view == _lbTaxView) {
				_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_DELETING_BURDEN);
				this.DelLBTax();
				return true;
			}
			return base.GridDelete(view);
		}


		protected override void GridAfterPaste(TransferContainerDoc pasteDoc) {
			FillLBTaxTable();
			FillOtherLBTable();

			// Both grids are refilled first so that the pasted components exist as rows before
			// selection is set.
			if (pasteDoc.Components.LaborComponents.Count > 0) {

				String columnFieldName = _laborType.FieldName;
				TransferLaborComponentsDoc comps = pasteDoc.Components.LaborComponents;
				int N = comps.Count;
				
				string[] rowKeys = new string[N];
				string primaryRowKey = "";
				TransferLaborComponentDoc comp = new TransferLaborComponentDoc();
				int cnt = 0;

				// Every pasted component is selected in the display form "code (desc)" that the
				// trade grid uses, and the first one gets focus.
				if (comps.GetFirst(comp)) {
					primaryRowKey = Xm8State.Translator.CmpCodeToDisplay(_div, comp.Code) + " (" + Xm8State.Translator.CmpDescToDisplay(_div, comp.Code, comp.Desc) + ")";
					do {
						rowKeys[cnt++] = Xm8State.Translator.CmpCodeToDisplay(_div, comp.Code) + " (" + Xm8State.Translator.CmpDescToDisplay(_div, comp.Code, comp.Desc) + ")";
					} while (comps.GetNext(comp));
				}

				PLCommon.SetSelNFocus(_otherLBView, columnFieldName, rowKeys, primaryRowKey);
			}
			
		}

		//-------------------------------------------------------------------------
		#endregion Grid Operations
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _dollarEdit_ValueChanging
		//-------------------------------------------------------------------------
		protected override void _dollarEdit_ValueChanging(object sender, ChangingEventArgs e) {
			// Perform mask validation on the value
			string str = e.NewValue.ToString();
			int strLen = str.Length;
			
            // An emptied cell stores zero instead of an empty value.
            if (strLen == 0) {
				e.NewValue = 0.0;
				return;
			}
			string sep = NumberFormats.NumFmt.CurrencyDecimalSeparator;
			
			// See if the string is too long or has more than one separator
			int firstIdx = str.IndexOf(sep);
			// Reject more than one separator, more than LB_MAX_AMT_DIG whole digits (with or
			// without a separator), or more than MAX_AMT_DEC decimals. Example: with 3 whole
			// digits, "1234" and "1000.5" are refused but "999.5" passes, as long as MAX_AMT_DEC
			// is at least 1.
			if ((firstIdx != str.LastIndexOf(sep)) ||
					((firstIdx < 0) && (strLen > LB_MAX_AMT_DIG)) ||
					((firstIdx > LB_MAX_AMT_DIG) ||
					((firstIdx >= 0) && 
					(strLen - firstIdx - 1 > MAX_AMT_DEC)))) {
				e.Cancel = true;
				return;
			}
			
			// Make sure there no non-digit characters
			for (int i=0; i<str.Length; i++) {
				// Allow only digits and the characters of the currency separator. Signs and group
				// separators are refused, so a negative amount cannot be entered.
				if (!(char.IsDigit(str[i])) && (0 > sep.IndexOf(str[i]))) {
					e.Cancel = true;
					return;
				}
			}
		}
		//-------------------------------------------------------------------------
		#endregion _dollarEdit_ValueChanging
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region Dispose
		//-------------------------------------------------------------------------
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
				this.GetLBTax = null;
				if (_lbTaxList != null) {
					_lbTaxList.Clear();
					_lbTaxList = null;
				}
				if (_otherLBList != null) {
					_otherLBList.Clear();
					_otherLBList = null;
				}
			}
			base.Dispose( disposing );
		}
		//-------------------------------------------------------------------------
		#endregion Dispose
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region Initialize Form UI Objects
		//-------------------------------------------------------------------------
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaborBurden));
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo4 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo5 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo6 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo7 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo8 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo9 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            this._lbTaxes = new Core.UI.NoFlickerGroupBox();
            this._addLBTax = new System.Windows.Forms.Button();
            this._delLBTax = new System.Windows.Forms.Button();
            this._lbTaxTable = new DevExpress.XtraGrid.GridControl();
            this._lbTaxView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._lbType = new DevExpress.XtraGrid.Columns.GridColumn();
            this._lbRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this._otherLB = new Core.UI.NoFlickerGroupBox();
            this._otherLBTable = new DevExpress.XtraGrid.GridControl();
            this._otherLBView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._laborType = new DevExpress.XtraGrid.Columns.GridColumn();
            this._genLiab = new DevExpress.XtraGrid.Columns.GridColumn();
            this._fringeRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this._fringeAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this._workerRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this._workerAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this._totalBurden = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this._lbTaxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._lbTaxTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lbTaxView)).BeginInit();
            this._otherLB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._otherLBTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._otherLBView)).BeginInit();
            this.SuspendLayout();
            // 
            // _textEdit.Properties
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textEdit.Properties.ContextMenu = null;
            this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            this._textEdit.ValueChanged += new System.EventHandler(this._textEdit_ValueChanged);
            this._textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textEdit_KeyDown);
            // 
            // _rateEdit.Properties
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._rateEdit.Properties.ContextMenu = null;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            // 
            // _dollarEdit.Properties
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._dollarEdit.Properties.ContextMenu = null;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            // 
            // _textROEdit.Properties
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textROEdit.Properties.ContextMenu = null;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textROEdit.Properties.ReadOnly = true;
            this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            // 
            // _checkEdit.Properties
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            this._checkEdit.Properties.ContextMenuStrip = null;
            this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(677, 431);
            // 
            // _lbTaxes
            // 
            this._lbTaxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbTaxes.ContextMenu = this._emptyMenu;
            this._lbTaxes.Controls.Add(this._addLBTax);
            this._lbTaxes.Controls.Add(this._delLBTax);
            this._lbTaxes.Controls.Add(this._lbTaxTable);
            this._lbTaxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbTaxes.Location = new System.Drawing.Point(4, 5);
            this._lbTaxes.Name = "_lbTaxes";
            this._lbTaxes.Size = new System.Drawing.Size(678, 155);
            this._lbTaxes.TabIndex = 0;
            this._lbTaxes.TabStop = false;
            this._lbTaxes.Text = "Global labor burden";
            // 
            // _addLBTax
            // 
            this._addLBTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._addLBTax.ContextMenu = this._emptyMenu;
            this._addLBTax.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._addLBTax.Location = new System.Drawing.Point(590, 42);
            this._addLBTax.Name = "_addLBTax";
            this._addLBTax.Size = new System.Drawing.Size(75, 23);
            this._addLBTax.TabIndex = 2;
            this._addLBTax.Text = "Add";
            this._addLBTax.Click += new System.EventHandler(this._AddLBTax_Click);
            // 
            // _delLBTax
            // 
            this._delLBTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._delLBTax.ContextMenu = this._emptyMenu;
            this._delLBTax.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._delLBTax.Location = new System.Drawing.Point(590, 71);
            this._delLBTax.Name = "_delLBTax";
            this._delLBTax.Size = new System.Drawing.Size(75, 23);
            this._delLBTax.TabIndex = 3;
            this._delLBTax.Text = "Delete";
            this._delLBTax.Click += new System.EventHandler(this._DelLBTax_Click);
            // 
            // _lbTaxTable
            // 
            this._lbTaxTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbTaxTable.ContextMenuStrip = this._gridMenu;
            this._lbTaxTable.EditorsRepository = _plRepository;
            this._lbTaxTable.Location = new System.Drawing.Point(5, 18);
            this._lbTaxTable.MainView = this._lbTaxView;
            this._lbTaxTable.Name = "_lbTaxTable";
            this._lbTaxTable.Size = new System.Drawing.Size(570, 130);
            this._lbTaxTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._lbTaxTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._lbTaxTable.TabIndex = 1;
            this._lbTaxTable.Text = "Global labor burden";
            this._lbTaxTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.System;
            // 
            // _lbTaxView
            // 
            this._lbTaxView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.VariableRowHeight | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.Editable) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.IntegralVScrolling) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DisplayLastRow)));
            this._lbTaxView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.Style3D;
            this._lbTaxView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._lbType,
            this._lbRate});
            this._lbTaxView.DefaultEdit = this._textEdit;
            this._lbTaxView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._lbTaxView.DoubleClickEdit = true;
            this._lbTaxView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._lbTaxView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
            this._lbTaxView.GroupPanelText = "";
            this._lbTaxView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._lbTaxView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
            this._lbTaxView.Name = "_lbTaxView";
            this._lbTaxView.SelectionAnchorRowHandle = -999999;
            this._lbTaxView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this._lbTaxView.UseDisabledBackColor = true;
            this._lbTaxView.VertScrollTipFieldName = null;
            this._lbTaxView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._lbTaxView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupedColumns)));
            this._lbTaxView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._LBTaxView_FocusedRowChanged);
            this._lbTaxView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._LBTaxView_CellValueChanged);
            // 
            // _lbType
            // 
            this._lbType.BorderStyle = new DevExpress.Utils.ViewStyle("Style1", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._lbType.Caption = "Type";
            this._lbType.ColumnEdit = this._textEdit;
            this._lbType.FieldName = "LBType";
            this._lbType.FilterInfo = columnFilterInfo1;
            this._lbType.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Default;
            this._lbType.Name = "_lbType";
            this._lbType.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._lbType.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._lbType.VisibleIndex = 0;
            this._lbType.Width = 360;
            // 
            // _lbRate
            // 
            this._lbRate.BorderStyle = new DevExpress.Utils.ViewStyle("Style2", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._lbRate.Caption = "Rate";
            this._lbRate.ColumnEdit = this._rateEdit;
            this._lbRate.FieldName = "LBRate";
            this._lbRate.FilterInfo = columnFilterInfo2;
            this._lbRate.FormatString = "0.000";
            this._lbRate.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._lbRate.Name = "_lbRate";
            this._lbRate.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._lbRate.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._lbRate.StyleName = "JustRight";
            this._lbRate.VisibleIndex = 1;
            this._lbRate.Width = 123;
            // 
            // _otherLB
            // 
            this._otherLB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._otherLB.ContextMenu = this._emptyMenu;
            this._otherLB.Controls.Add(this._otherLBTable);
            this._otherLB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._otherLB.Location = new System.Drawing.Point(4, 165);
            this._otherLB.Name = "_otherLB";
            this._otherLB.Size = new System.Drawing.Size(678, 270);
            this._otherLB.TabIndex = 4;
            this._otherLB.TabStop = false;
            this._otherLB.Text = "Trade specific burden";
            // 
            // _otherLBTable
            // 
            this._otherLBTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._otherLBTable.ContextMenuStrip = this._gridMenu;
            this._otherLBTable.EditorsRepository = _plRepository;
            this._otherLBTable.Location = new System.Drawing.Point(5, 18);
            this._otherLBTable.MainView = this._otherLBView;
            this._otherLBTable.Name = "_otherLBTable";
            this._otherLBTable.Size = new System.Drawing.Size(667, 246);
            this._otherLBTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._otherLBTable.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((((((DevExpress.Utils.StyleOptions.StyleMandatory | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, true, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Bottom, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
            this._otherLBTable.Styles.AddReplace("Bottom", new DevExpress.Utils.ViewStyle("Bottom", "", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", ((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Bottom, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._otherLBTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
            this._otherLBTable.TabIndex = 5;
            this._otherLBTable.Text = "Trade specific burden";
            this._otherLBTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.System;
            // 
            // _otherLBView
            // 
            this._otherLBView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.VariableRowHeight | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.Editable) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.IntegralVScrolling) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DisplayLastRow) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ResizingIncludesMargin)));
            this._otherLBView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.Style3D;
            this._otherLBView.ColumnPanelRowHeight = 40;
            this._otherLBView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._laborType,
            this._genLiab,
            this._fringeRate,
            this._fringeAmt,
            this._workerRate,
            this._workerAmt,
            this._totalBurden});
            this._otherLBView.CustomizationRowCount = 3;
            this._otherLBView.DefaultEdit = this._textEdit;
            this._otherLBView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._otherLBView.DoubleClickEdit = true;
            this._otherLBView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._otherLBView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
            this._otherLBView.GroupFormat = "{1}";
            this._otherLBView.GroupPanelText = "";
            this._otherLBView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._otherLBView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
            this._otherLBView.Name = "_otherLBView";
            this._otherLBView.SelectionAnchorRowHandle = -999999;
            this._otherLBView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this._otherLBView.UseDisabledBackColor = true;
            this._otherLBView.VertScrollTipFieldName = null;
            this._otherLBView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._otherLBView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupedColumns)));
            this._otherLBView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._otherLBView_FocusedRowChanged);
            this._otherLBView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this._otherLBView_CustomDrawColumnHeader);
            this._otherLBView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._otherLBView_CellValueChanged);
            // 
            // _laborType
            // 
            this._laborType.BorderStyle = new DevExpress.Utils.ViewStyle("Style3", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._laborType.Caption = "Type of Labor";
            this._laborType.FieldName = "LaborType";
            this._laborType.FilterInfo = columnFilterInfo3;
            this._laborType.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Default;
            this._laborType.MinWidth = 132;
            this._laborType.Name = "_laborType";
            this._laborType.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
            this._laborType.SortIndex = 0;
            this._laborType.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
            this._laborType.VisibleIndex = 0;
            this._laborType.Width = 132;
            // 
            // _genLiab
            // 
            this._genLiab.BorderStyle = new DevExpress.Utils.ViewStyle("Style67", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._genLiab.Caption = "Rate";
            this._genLiab.ColumnEdit = this._rateEdit;
            this._genLiab.FieldName = "GLRate";
            this._genLiab.FilterInfo = columnFilterInfo4;
            this._genLiab.FormatString = "0.000";
            this._genLiab.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._genLiab.MinWidth = 77;
            this._genLiab.Name = "_genLiab";
            this._genLiab.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._genLiab.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._genLiab.StyleName = "JustRight";
            this._genLiab.VisibleIndex = 1;
            this._genLiab.Width = 77;
            // 
            // _fringeRate
            // 
            this._fringeRate.BorderStyle = new DevExpress.Utils.ViewStyle("Style4", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._fringeRate.Caption = "Rate";
            this._fringeRate.ColumnEdit = this._rateEdit;
            this._fringeRate.FieldName = "FBRate";
            this._fringeRate.FilterInfo = columnFilterInfo5;
            this._fringeRate.FormatString = "0.000";
            this._fringeRate.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._fringeRate.MinWidth = 77;
            this._fringeRate.Name = "_fringeRate";
            this._fringeRate.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._fringeRate.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._fringeRate.StyleName = "JustRight";
            this._fringeRate.VisibleIndex = 2;
            this._fringeRate.Width = 77;
            // 
            // _fringeAmt
            // 
            this._fringeAmt.BorderStyle = new DevExpress.Utils.ViewStyle("Style5", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._fringeAmt.Caption = "Amount";
            this._fringeAmt.ColumnEdit = this._dollarEdit;
            this._fringeAmt.FieldName = "FBAmt";
            this._fringeAmt.FilterInfo = columnFilterInfo6;
            this._fringeAmt.FormatString = "c";
            this._fringeAmt.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._fringeAmt.MinWidth = 86;
            this._fringeAmt.Name = "_fringeAmt";
            this._fringeAmt.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._fringeAmt.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._fringeAmt.StyleName = "JustRight";
            this._fringeAmt.VisibleIndex = 3;
            this._fringeAmt.Width = 86;
            // 
            // _workerRate
            // 
            this._workerRate.BorderStyle = new DevExpress.Utils.ViewStyle("Style6", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._workerRate.Caption = "Rate";
            this._workerRate.ColumnEdit = this._rateEdit;
            this._workerRate.FieldName = "WCRate";
            this._workerRate.FilterInfo = columnFilterInfo7;
            this._workerRate.FormatString = "0.000";
            this._workerRate.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._workerRate.MinWidth = 77;
            this._workerRate.Name = "_workerRate";
            this._workerRate.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._workerRate.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._workerRate.StyleName = "JustRight";
            this._workerRate.VisibleIndex = 4;
            this._workerRate.Width = 77;
            // 
            // _workerAmt
            // 
            this._workerAmt.BorderStyle = new DevExpress.Utils.ViewStyle("Style7", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._workerAmt.Caption = "Amount";
            this._workerAmt.ColumnEdit = this._dollarEdit;
            this._workerAmt.FieldName = "WCAmt";
            this._workerAmt.FilterInfo = columnFilterInfo8;
            this._workerAmt.FormatString = "c";
            this._workerAmt.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._workerAmt.MinWidth = 86;
            this._workerAmt.Name = "_workerAmt";
            this._workerAmt.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanHorzMerge)));
            this._workerAmt.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._workerAmt.StyleName = "JustRight";
            this._workerAmt.VisibleIndex = 5;
            this._workerAmt.Width = 86;
            // 
            // _totalBurden
            // 
            this._totalBurden.BorderStyle = new DevExpress.Utils.ViewStyle("Style8", null, new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", (((((((DevExpress.Utils.StyleOptions.UseBorderSides | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseStringFormat)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._totalBurden.Caption = "Total (global & trade)";
            this._totalBurden.FieldName = "TotalBurden";
            this._totalBurden.FilterInfo = columnFilterInfo9;
            this._totalBurden.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Default;
            this._totalBurden.MinWidth = 135;
            this._totalBurden.Name = "_totalBurden";
            this._totalBurden.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
            this._totalBurden.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._totalBurden.StyleName = "JustRight";
            this._totalBurden.VisibleIndex = 6;
            this._totalBurden.Width = 110;
            // 
            // LaborBurden
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(3, 3);
            this.ContextMenu = this._emptyMenu;
            this.Controls.Add(this._otherLB);
            this.Controls.Add(this._lbTaxes);
            this.Name = "LaborBurden";
            this.Size = new System.Drawing.Size(686, 440);
            this.Controls.SetChildIndex(this._lbTaxes, 0);
            this.Controls.SetChildIndex(this._otherLB, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this._lbTaxes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._lbTaxTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lbTaxView)).EndInit();
            this._otherLB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._otherLBTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._otherLBView)).EndInit();
            this.ResumeLayout(false);

		}
		//-------------------------------------------------------------------------
		#endregion Initialize Form UI Objects
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region Copy
		//-------------------------------------------------------------------------
        private TransferContainerDoc CopyCmps(bool cut) {
			// Rows are handled from the highest handle down.
			int[] rows = _otherLBView.GetSelectedRows();
			Array.Sort(rows);
			Array.Reverse(rows);
			int N = rows.Length;

			PriceList pl = _plDataMod.PL;
			TransferContainerDoc transferDoc = new TransferContainerDoc();
			transferDoc.Currency = pl.PLDoc.PLInfo.Currency;
			TransferLaborComponentsDoc cmps = transferDoc.Components.LaborComponents;
			for (int i = 0; i < N; i++) {
				Burden comp = (Burden)_otherLBView.GetRow(rows[i]);
				cmps.Add(pl, Xm8State.Translator.CmpCodeFromDisplay(_div, comp.Code), LaborEfficiency);
			}
			// A cut copies the same way as a copy. Here it only triggers a layout refresh, and
			// only when the screen is editable.
			if (cut && !this._readOnly) { 
				_otherLBView.LayoutChanged();
			}
            return transferDoc;
		}
		//-------------------------------------------------------------------------
		#endregion Copy
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region GetFreshData
		//-------------------------------------------------------------------------
		public override void GetFreshData() {
			FillLBTaxTable();
			FillOtherLBTable();
			CheckRestoreScreenState();
		}
		//-------------------------------------------------------------------------
		#endregion GetFreshData
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region GetLBTaxRate
		//-------------------------------------------------------------------------
		private double GetLBTaxRate() {
			double totalRate = 0.0;
			// This walks every stored burden tax and sums the rates. Each Burden row calls it
			// through the delegate, so totals always reflect current taxes.
			_lastRes = _plDataMod.OpenBTax(out _ctxt._temp, null, null);
			while (TmpCtxt()) {
				totalRate += (_plDataMod.GetBTax(_ctxt._temp)).Rate;
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}
			return totalRate;
		}
		//-------------------------------------------------------------------------
		#endregion GetLBTaxRate
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region FillLBTaxTable
		//-------------------------------------------------------------------------
		private void FillLBTaxTable() {
			// The primary context is closed because the refill reuses the data cursors and the
			// open tax row is no longer valid.
			_ctxt.ClosePrimary();

			this._lbTaxList.Clear();
			this._lbTaxTable.RefreshDataSource();

			_lastRes = _plDataMod.OpenBTax(out _ctxt._temp, null, null);
			while (TmpCtxt()) {
				_lbTaxList.Add(new LBTax(
					Xm8State.Translator.BurdenTaxDescToDisplay((_plDataMod.GetBTax(_ctxt._temp)).Name),
					(_plDataMod.GetBTax(_ctxt._temp)).Rate
					));
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}

			// With no taxes, the data source is left unassigned and Delete is disabled.
			if (_lbTaxList.Count > 0) {
				this._lbTaxTable.DataSource = _lbTaxList;
				_delLBTax.Enabled = !this._readOnly;
			} else {
				_delLBTax.Enabled = false;
			}

			this._lbTaxTable.RefreshDataSource();
			/* Set the focus to the LB Name because the last edit is ALWAYS in
			   the LB Name column... regardless of the scroll bar position 
			 */
			this._lbTaxView.FocusedColumn = this._lbTaxView.Columns[0];
		}
		//-------------------------------------------------------------------------
		#endregion FillLBTaxTable
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region FillOtherLBTable
		//-------------------------------------------------------------------------
		private void FillOtherLBTable() {
			_ctxt.CloseSecondary();

			this._otherLBList.Clear();
			this._otherLBTable.RefreshDataSource();

            _plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_BUILDING_LABOR_LIST);
			_lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, null);
			while (TmpCtxt()) {
				CmpLab_Context cmpLab = _plDataMod.GetCmpLab(_ctxt._temp);
				_otherLBList.Add(
					new Burden(this.GetLBTax,
					Xm8State.Translator.CmpCodeToDisplay(_div, cmpLab.Cmp), Xm8State.Translator.CmpDescToDisplay(_div, cmpLab.Cmp, cmpLab.Desc),
					cmpLab.FringeBenefitsPercent,
					cmpLab.FringeBenefitsAmount,
					cmpLab.WorkersCompType == WorkersCompType.Percent ? cmpLab.WorkersCompAmount : 0.0,
					cmpLab.WorkersCompType == WorkersCompType.Amount ? cmpLab.WorkersCompAmount : 0.0,
					cmpLab.GeneralLiabilityPercent)
					);
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}

			if (_otherLBList.Count > 0) {
				this._otherLBTable.DataSource = _otherLBList;
			}

			this._otherLBTable.RefreshDataSource();
            _plDelegates.StatusMsg("");
		}
		//-------------------------------------------------------------------------
		#endregion FillOtherLBTable
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region AddLBTax
		//-------------------------------------------------------------------------
		private void AddLBTax() {
			PrepareUndo();
			string newLBTaxName = PLCommon.NEW_BTAX_STR;
		
			// Clean up any selected rows
			this._lbTaxView.ClearSelection();
			
			// Add the new labor burden
			_ctxt.ClosePrimary();
			_lastRes = _plDataMod.AddBTax(out _ctxt._primary, newLBTaxName);
	
			// Check for a duplicate name
			int tries = 0;
			// Each duplicate result proposes an alternative name, which is tried next. After 10
			// tries, or on any other error, the add fails with a warning.
			while (_lastRes != null && tries < 10 &&
				_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
			{
				newLBTaxName = ((DuplicateException)_lastRes._exception).AlternativeCode;
				_lastRes = _plDataMod.AddBTax(out _ctxt._primary, newLBTaxName);
				tries++;
			}
	
			// The local list gets a row only when the data layer accepted the name, so the grid
			// never shows a tax that was not stored.
			if (_lastRes == null) {
				this._lbTaxList.Add(new LBTax(newLBTaxName, 0.0));
			} else {
				MessageBoxOld.Warning(this.ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CANT_ADD_LABOR_TAX);
				return;
			}

			if (this._lbTaxList.Count > 0) {
				this._lbTaxTable.DataSource = this._lbTaxList;
				this._lbTaxTable.RefreshDataSource();
				this._delLBTax.Enabled = !this._readOnly;
				this._lbTaxTable.Focus();
				this._lbTaxView.FocusedColumn = this._lbTaxView.Columns[0];
                PLCommon.SetSelNFocus(_lbTaxView, _lbType.FieldName, new string[] { newLBTaxName }, newLBTaxName);
			}
			_lastLBTax = newLBTaxName;
		}
		//-------------------------------------------------------------------------
		#endregion AddLBTax
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region DelLBTax
		//-------------------------------------------------------------------------
		private void DelLBTax() {
			_ctxt.ClosePrimary();
			int[] rows;
			int nRows;
			int firstRow;
			if (!PLCommon.GetGridSel(_lbTaxView, out rows, out nRows, out firstRow)) {
				return;
			}
			List<int> delRows = new List<int>();

			// Prepare undo
			PrepareUndo();

			// Clean up any selected rows
			this._lbTaxView.ClearSelection();
			// Focus moves to row 0 before deleting so that FocusedRowChanged does not reopen a tax
			// that is about to be removed.
			this._lbTaxView.FocusedRowHandle = 0;

			// Begin undo group
			_plDataMod.UndoGroupBegin(false);

			for (int i=0; i < nRows; i++) {
				LBTax lbTax = (LBTax)_lbTaxView.GetRow(rows[i]);
				if (lbTax != null) {
					_lastRes = _plDataMod.OpenBTax(out _ctxt._temp, null,
						Xm8State.Translator.BurdenTaxDescFromDisplay(lbTax.LBType));
					// The row counts as deleted even when the lookup fails, so the grid selection
					// stays in step with the requested rows.
					if (TmpCtxt() && (_lastRes == null)) {
						_plDataMod.DeleteCurrent(ref _ctxt._temp);
					}
					// Account for the row being deleted
					delRows.Add(rows[i]);
				}
			}

			// End undo group
			_plDataMod.UndoGroupEnd();

			PLCommon.PostDelSel(_lbTaxView, firstRow, delRows);
			
			if (this._lbTaxView.RowCount == 0) {
				this._delLBTax.Enabled = false;
			}
			// Removing a tax changes every trade's total, so the trade list is rebuilt.
			this.FillOtherLBTable();
			this._lbTaxTable.Focus();
		}
		//-------------------------------------------------------------------------
		#endregion DelLBTax
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _AddLBTax_Click
		//-------------------------------------------------------------------------
		private void _AddLBTax_Click(object sender, EventArgs e) {
			AddLBTax();
		}
		//-------------------------------------------------------------------------
		#endregion _AddLBTax_Click
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _DelLBTax_Click
		//-------------------------------------------------------------------------
		private void _DelLBTax_Click(object sender, EventArgs e) {
			DelLBTax();
		}
		//-------------------------------------------------------------------------
		#endregion _DelLBTax_Click
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _LBTaxView_FocusedRowChanged
		//-------------------------------------------------------------------------
		private void _LBTaxView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			if (this._lbTaxView.RowCount == 0) {
				return;
			}
			LBTax currentLBTax = (LBTax)_lbTaxView.GetRow(_lbTaxView.FocusedRowHandle);
			if (currentLBTax == null) {
				return;
			}
			this._lbTaxView.ShowEditor();
		
			// Open the desired labor tax for editing
			_ctxt.ClosePrimary();
			_lastRes = _plDataMod.OpenBTax(out _ctxt._primary, null,
                    Xm8State.Translator.BurdenTaxDescFromDisplay(currentLBTax.LBType));
			// _lastLBTax is updated only when the tax was found and opened, and it serves as the
			// fallback name for empty edits.
			if (_lastRes == null && PrimCtxt()) {
				_lastLBTax = currentLBTax.LBType;
			}
		}
		//-------------------------------------------------------------------------
		#endregion _LBTaxView_FocusedRowChanged
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _LBTaxView_CellValueChanged
		//-------------------------------------------------------------------------
		private void _LBTaxView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
			if (!(PrimCtxt())) {
				return;
			}
			if (e.Column == this._lbType) {
				LBTax lbLst = (LBTax)_lbTaxView.GetRow(_lbTaxView.FocusedRowHandle);
				// An empty name reverts to the last accepted name instead of being stored.
				if (lbLst.LBType.Length == 0) {
					lbLst.LBType = this._lastLBTax;
					_lbTaxView.LayoutChanged();
					return;
				}
			} else {
				// Any column other than the name is the rate. It is written to the open tax, and
				// the trade totals are recomputed.
				this.PrepareUndo();
				_lastRes = _plDataMod.GetBTax(_ctxt._primary).SetRate(((double)_lbTaxView.FocusedValue));
				this.FillOtherLBTable();
			}
		}
		//-------------------------------------------------------------------------
		#endregion _LBTaxView_CellValueChanged
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _otherLBView_CustomDrawColumnHeader
		//-------------------------------------------------------------------------
		void _otherLBView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e) {
#if false // LaborBurdenSharedUI, the header painter this screen shares with the estimate's labor burden screen (074), is in no part: the headers draw the grid's own way.
			LaborBurdenSharedUI.OtherLaborBurdenViewCustomDrawColumnHeader(sender, e, this._otherLBView, this._otherLBTable, this._laborType, this._fringeAmt, this._workerAmt, this._genLiab);
#endif
		}
		
		//-------------------------------------------------------------------------
		#endregion _otherLBView_CustomDrawColumnHeader
		//-------------------------------------------------------------------------
															
		//-------------------------------------------------------------------------
		#region _otherLBView_CellValueChanged
		//-------------------------------------------------------------------------
		private void _otherLBView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
			if (!(SecCtxt())) {
				return;
			}
			PrepareUndo();
			Burden lbComp = (Burden)_otherLBView.GetRow(e.RowHandle);
			if (e.Column == _fringeRate) {
				_plDataMod.GetCmpLab(_ctxt._secondary).SetFringeBenefitsPercent(lbComp.FBRate);
			} else if (e.Column == _fringeAmt) {
				_plDataMod.GetCmpLab(_ctxt._secondary).SetFringeBenefitsAmount(lbComp.FBAmt);
			} else if (e.Column == _workerRate) {
				// Workers' compensation is held as either a percent or a dollar amount. Editing
				// one column switches the type, and the other value is cleared when the row is
				// reloaded below.
				_plDataMod.GetCmpLab(_ctxt._secondary).SetWorkersCompType(WorkersCompType.Percent);
				_plDataMod.GetCmpLab(_ctxt._secondary).SetWorkersCompAmount(lbComp.WCRate);
			} else if (e.Column == _workerAmt) {
				_plDataMod.GetCmpLab(_ctxt._secondary).SetWorkersCompType(WorkersCompType.Amount);
				_plDataMod.GetCmpLab(_ctxt._secondary).SetWorkersCompAmount(lbComp.WCAmt);
			} else if (e.Column == _genLiab) {
				_plDataMod.GetCmpLab(_ctxt._secondary).SetGeneralLiabilityPercent(lbComp.GLRate);
			}
			
			// Read back from the stored record, since setters may adjust the values or fail, so
			// the row shows what was actually saved.
			CmpLab_Context tmpCmp = _plDataMod.GetCmpLab(_ctxt._secondary);
			lbComp.FBRate = tmpCmp.FringeBenefitsPercent;
			lbComp.FBAmt = tmpCmp.FringeBenefitsAmount;
			lbComp.GLRate = tmpCmp.GeneralLiabilityPercent;
			
			if (tmpCmp.WorkersCompType == WorkersCompType.Percent) {
				lbComp.WCRate = tmpCmp.WorkersCompAmount;
				lbComp.WCAmt = 0.0;
			} else {
				lbComp.WCRate = 0.0;
				lbComp.WCAmt = tmpCmp.WorkersCompAmount;
			}
			_otherLBView.LayoutChanged();
		}

		//-------------------------------------------------------------------------
		#endregion _otherLBView_CellValueChanged
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		#region _otherLBView_FocusedRowChanged
		//-------------------------------------------------------------------------
		private void _otherLBView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			
			// Close first so that an empty grid or a missing row leaves no stale trade open for
			// edits.
			_ctxt.CloseSecondary();
			if (this._otherLBView.RowCount == 0) {
				return;
			}
			Burden lbComp = (Burden)_otherLBView.GetRow(_otherLBView.FocusedRowHandle);
			if (lbComp == null) {
				return;
			}
			
			_lastRes = _plDataMod.OpenCmpLab(out _ctxt._secondary, null, lbComp.Code);
		}
		//-------------------------------------------------------------------------
		#endregion _otherLBView_FocusedRowChanged
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _textEdit_ValueChanged
		//-------------------------------------------------------------------------
		private void _textEdit_ValueChanged(object sender, EventArgs e) {
			// Skip while this handler is rewriting the cell itself, or when no tax is open in the
			// primary context.
			if (_updateLBTax || !PrimCtxt()) {
				return;
			}
			TextEdit textEdit = (TextEdit)_lbTaxView.ActiveEditor;
			if ((textEdit == null) || (textEdit.Text.Length == 0)) {
				return;
			}
			PrepareUndo();
			string name;
			string oldName;
			string nameT = textEdit.Text.Trim();
			LBTax curLBInst = (LBTax)_lbTaxView.GetRow(_lbTaxView.FocusedRowHandle);
			_lastRes = _plDataMod.GetBTax(_ctxt._primary).SetName(Xm8State.Translator.BurdenTaxDescFromDisplay(nameT));
			if (_lastRes != null) {
				switch(_lastRes._errorNumber) {
					case ContextResult.ErrorNumber.Duplicate:
						name = Xm8State.Translator.BurdenTaxDescToDisplay(((DuplicateException)_lastRes._exception).AlternativeCode);
						oldName = Xm8State.Translator.BurdenTaxDescToDisplay(((DuplicateException)_lastRes._exception).OldCode);
						nameT = name;
						// A duplicate whose alternative or old code equals the last accepted name
						// means the edit came back around to the tax's existing name.
						if ((name == _lastLBTax) || (oldName == _lastLBTax)) {
							/* Labor Tax name changed back to its previous value.
							   Reset duplicate name to what was being entered */
							if (_lastLBTaxKey == Keys.Back) {
								// After a Backspace that only brought back a previous name, trim
								// the last (selection length + 1) characters so the text reverts
								// to what the user was typing. Example: "Tax 2" with a selection
								// length of 0 loses one character and becomes "Tax ".
								nameT = nameT.Remove(nameT.Length - (_lastLBTaxSelLength+1), _lastLBTaxSelLength+1);
							}
						}
						_lastRes = _plDataMod.GetBTax(_ctxt._primary).SetName(Xm8State.Translator.BurdenTaxDescFromDisplay(nameT));
						// The trimmed name can still collide with another tax. In that case the
						// alternative code is applied directly and then translated back for
						// display.
						if ((_lastRes != null) && (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)) {
							nameT = ((DuplicateException)_lastRes._exception).AlternativeCode;
							_lastRes = _plDataMod.GetBTax(_ctxt._primary).SetName(nameT);
							nameT = Xm8State.Translator.BurdenTaxDescToDisplay(nameT);
						}

						// Find the first character where the committed name differs from what was
						// typed. Example: typed "FICA" but committed "FICA1" gives selIndex 4,
						// which selects the "1".
						int selIndex = 0;
						for (; selIndex<nameT.Length; selIndex++) {
							if ((selIndex >= textEdit.Text.Length) || 
									(textEdit.Text[selIndex] != nameT[selIndex])) {
								break;
							}
						}
						// This flag blocks re-entry. LayoutChanged and ShowEditor below raise
						// ValueChanged again, and without the flag that would run the rename a
						// second time.
						_updateLBTax = true;
						curLBInst.LBType = nameT;
						_lbTaxView.LayoutChanged();
						_lbTaxView.ShowEditor();
						textEdit.SelectionStart = selIndex;
						textEdit.SelectionLength = textEdit.Text.Length - selIndex;
						_updateLBTax = false;
						break;
				}
			}
			// Remember the committed name and selection so the next keystroke can find a round
			// trip back to it.
			_lastLBTax = nameT;
			_lastLBTaxSelLength = textEdit.SelectionLength;
			// The trade totals include the global tax rates, so the trade grid is rebuilt after
			// every rename.
			this.FillOtherLBTable();
		}
		//-------------------------------------------------------------------------
		#endregion _textEdit_ValueChanged
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region _textEdit_KeyDown
		//-------------------------------------------------------------------------
		private void _textEdit_KeyDown(object sender, KeyEventArgs e) {
			_lastLBTaxKey = e.KeyCode;
		}
		//-------------------------------------------------------------------------
		#endregion _textEdit_KeyDown
		//-------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------
		#region SaveRestoreState
		//-------------------------------------------------------------------------
		public override void GetScreenState() {
			BurdenScrState scrState = new BurdenScrState();
			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;

			PLCommon.GetSelNFocus(_lbTaxView, _lbType.FieldName, out scrState.SelGlobals, out scrState.FocusGlobal);
			// If no column is focused, the state falls back to the name column.
			if (_lbTaxView.FocusedColumn != null) {
				scrState.GlobalCol = _lbTaxView.FocusedColumn.Name;
			} else {
				scrState.GlobalCol = _lbType.Name;
			}


			PLCommon.GetSelNFocus(_otherLBView, _laborType.FieldName, out scrState.SelTrades, out scrState.FocusTrade);
			if (_otherLBView.FocusedColumn != null) {
				scrState.TradeCol = _otherLBView.FocusedColumn.Name;
			} else {
				scrState.TradeCol = _laborType.Name;
			}


			_plPath.ScreenState = scrState;
		}
		

		public override void SetScreenState() {
			if (_plPath.ScreenState == null) {
				return;
			}
			// Saved states of another type are handed to the base class.
			if (!(_plPath.ScreenState is BurdenScrState)) {
				base.SetScreenState();
				return;
			}
			
			BurdenScrState scrState = (BurdenScrState)_plPath.ScreenState;

			string focus = scrState.FocusGlobal;
			string[] globalSel = scrState.SelGlobals;
			/* If the user said Undo to a global name change, check to see if
			   the change needs to be made here */
			if (scrState.RedoKey != null) {
				// A RedoKey replaces the focused tax name in the saved selection so that it still
				// points at a row after an undone rename.
				int nSel = globalSel.Length;
				for (int i=0; i<nSel; i++) {
					if (globalSel[i] == focus) {
						globalSel[i] = scrState.RedoKey;
					}
				}
				focus = scrState.RedoKey;
				scrState.RedoKey = null;
			}
			PLCommon.SetSelNFocus(_lbTaxView, _lbType.FieldName, globalSel, focus);
			if (scrState.GlobalCol != null) {
				_lbTaxView.FocusedColumn = _lbTaxView.Columns.ColumnByName(scrState.GlobalCol);
			}

			PLCommon.SetSelNFocus(_otherLBView, _laborType.FieldName, scrState.SelTrades, scrState.FocusTrade);
			if (scrState.TradeCol != null) {
				_otherLBView.FocusedColumn = _otherLBView.Columns.ColumnByName(scrState.TradeCol);
			}

			SetFocusControl(scrState.FocusCtl);
		}
		//-------------------------------------------------------------------------
		#endregion SaveRestoreState
		//-------------------------------------------------------------------------
		
	} // LaborBurden
    #endregion Labor Burden
}
