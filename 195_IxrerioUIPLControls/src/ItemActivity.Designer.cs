using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.UI.Extended;
using DevExpress.XtraEditors;

namespace Ixrerio.UI.PLControls
{
	partial class ItemActivity
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemActivity));
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo4 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo5 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo6 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo7 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraEditors.Controls.EditorButton editorButton1 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.EditorButton editorButton2 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo1 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo2 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo3 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.EditorButton editorButton3 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.EditorButton editorButton4 = new DevExpress.XtraEditors.Controls.EditorButton();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo4 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo5 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo6 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo8 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo9 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo10 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo11 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            this._title = new System.Windows.Forms.Label();
            this._activityLbl = new System.Windows.Forms.Label();
            this._activity = new System.Windows.Forms.Label();
            this._typeLbl = new System.Windows.Forms.Label();
            this._type = new System.Windows.Forms.ComboBox();
            this._phaseLbl = new System.Windows.Forms.Label();
            this._phase = new System.Windows.Forms.ComboBox();
            this._assemblyGrp = new Core.UI.NoFlickerGroupBox();
            this._inheritedMsg = new System.Windows.Forms.Label();
            this._deleteAsm = new System.Windows.Forms.Button();
            this._addAsm = new System.Windows.Forms.Button();
            this._asmTable = new DevExpress.XtraGrid.GridControl();
            this._asmView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.AsmType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CompCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CompPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DirectYield = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SptEvent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Yield = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PPU = new DevExpress.XtraGrid.Columns.GridColumn();
            this._actTabs = new System.Windows.Forms.TabControl();
            this._definition = new System.Windows.Forms.TabPage();
            this._definitionFieldTableWrapper = new System.Windows.Forms.Panel();
            this._definitionFieldTable = new System.Windows.Forms.TableLayoutPanel();
            this._notesLbl = new System.Windows.Forms.Label();
            this._includesLbl = new System.Windows.Forms.Label();
            this._includes = new System.Windows.Forms.TextBox();
            this._excludesLbl = new System.Windows.Forms.Label();
            this._excludes = new System.Windows.Forms.TextBox();
            this._qualityLbl = new System.Windows.Forms.Label();
            this._quality = new System.Windows.Forms.TextBox();
            this._referenceLbl = new System.Windows.Forms.Label();
            this._reference = new System.Windows.Forms.TextBox();
            this._greenLbl = new System.Windows.Forms.Label();
            this._green = new System.Windows.Forms.TextBox();
            this._notes = new System.Windows.Forms.TextBox();
            this._xm8Graphic = new global::Ixrerio.UI.PLControls.GraphicBox();
            this._sptEvents = new System.Windows.Forms.TabPage();
            this._supportEvents = new System.Windows.Forms.TextBox();
            this._asmInfo = new System.Windows.Forms.TabPage();
            this._compCodeLbl = new System.Windows.Forms.LinkLabel();
            this._supEventLbl = new System.Windows.Forms.LinkLabel();
            this._compUnit = new System.Windows.Forms.Label();
            this._compPrc = new Core.UI.Extended.CalcBox();
            this._yield = new Core.UI.Extended.CalcBox();
            this._ppu = new Core.UI.Extended.CalcBox();
            this._cmp = new DevExpress.XtraEditors.LookUpEdit();
            this._spt = new DevExpress.XtraEditors.LookUpEdit();
            this._PPULbl = new System.Windows.Forms.Label();
            this._supEventPer = new System.Windows.Forms.Label();
            this._ppuDef = new System.Windows.Forms.Label();
            this._directYield = new Core.UI.Extended.CalcBox();
            this._desc = new System.Windows.Forms.Label();
            this._yieldDef = new System.Windows.Forms.Label();
            this._yieldLbl = new System.Windows.Forms.Label();
            this._directYieldLbl = new System.Windows.Forms.Label();
            this._descLbl = new System.Windows.Forms.Label();
            this._compPrcLbl = new System.Windows.Forms.Label();
            this._asmType = new System.Windows.Forms.ComboBox();
            this._asmTypeLbl = new System.Windows.Forms.Label();
            this._salesTaxes = new System.Windows.Forms.TabPage();
            this._jobType = new System.Windows.Forms.ComboBox();
            this._jobTypeLbl = new System.Windows.Forms.Label();
            this._taxedPrice = new Core.UI.Extended.CalcBox();
            this._untaxedPrice = new Core.UI.Extended.CalcBox();
            this._salesTax = new Core.UI.Extended.CalcBox();
            this._unUnitLbl = new System.Windows.Forms.Label();
            this._taxedPriceLbl = new System.Windows.Forms.Label();
            this._totSTLbl = new System.Windows.Forms.Label();
            this._taxTable = new DevExpress.XtraGrid.GridControl();
            this._taxView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._taxName = new DevExpress.XtraGrid.Columns.GridColumn();
            this._taxBase = new DevExpress.XtraGrid.Columns.GridColumn();
            this._taxRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this._taxAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this._juris = new System.Windows.Forms.ComboBox();
            this._jurisLbl = new System.Windows.Forms.Label();
            this._materialLbl = new System.Windows.Forms.Label();
            this._equipmentLbl = new System.Windows.Forms.Label();
            this._retailLaborLbl = new System.Windows.Forms.Label();
            this._marketConditionsLbl = new System.Windows.Forms.Label();
            this._replacePriceLbl = new System.Windows.Forms.Label();
            this._marketConditions = new Core.UI.Extended.CalcBox();
            this._equipment = new Core.UI.Extended.CalcBox();
            this._replacePrice = new Core.UI.Extended.CalcBox();
            this._matExp = new Core.UI.NoFlickerGroupBox();
            this._contractor = new Core.UI.Extended.CalcBox();
            this._nonContractor = new Core.UI.Extended.CalcBox();
            this._nonContractorLbl = new System.Windows.Forms.Label();
            this._contractorLbl = new System.Windows.Forms.Label();
            this._matPlus = new System.Windows.Forms.Label();
            this._laborExp = new Core.UI.NoFlickerGroupBox();
            this._overhead = new Core.UI.Extended.CalcBox();
            this._burden = new Core.UI.Extended.CalcBox();
            this._wage = new Core.UI.Extended.CalcBox();
            this._overheadLbl = new System.Windows.Forms.Label();
            this._burdenLbl = new System.Windows.Forms.Label();
            this._wageLbl = new System.Windows.Forms.Label();
            this._laborPlus2 = new System.Windows.Forms.Label();
            this._laborPlus1 = new System.Windows.Forms.Label();
            this._equalsLine = new Core.UI.Line();
            this._matArrow = new Arrow();
            this._labArrow = new Arrow();
            this._mat = new Core.UI.Extended.CalcBox();
            this._retailLab = new Core.UI.Extended.CalcBox();
            this._print = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this._assemblyGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._asmTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._asmView)).BeginInit();
            this._actTabs.SuspendLayout();
            this._definition.SuspendLayout();
            this._definitionFieldTableWrapper.SuspendLayout();
            this._definitionFieldTable.SuspendLayout();
            this._sptEvents.SuspendLayout();
            this._asmInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spt)).BeginInit();
            this._salesTaxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._taxTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxView)).BeginInit();
            this._matExp.SuspendLayout();
            this._laborExp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textEdit
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textEdit.Properties.ContextMenu = null;
            this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            // 
            // _rateEdit
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._rateEdit.Properties.ContextMenu = null;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            // 
            // _dollarEdit
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._dollarEdit.Properties.ContextMenu = null;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            // 
            // _textROEdit
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textROEdit.Properties.ContextMenu = null;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textROEdit.Properties.ReadOnly = true;
            this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            // 
            // _checkEdit
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Far;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            this._checkEdit.Properties.ContextMenuStrip = null;
            this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(636, 508);
            // 
            // _title
            // 
            this._title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._title.ContextMenu = this._emptyMenu;
            this._title.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._title.Location = new System.Drawing.Point(5, 6);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(634, 19);
            this._title.TabIndex = 0;
            this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._title.UseMnemonic = false;
            // 
            // _activityLbl
            // 
            this._activityLbl.ContextMenu = this._emptyMenu;
            this._activityLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._activityLbl.Location = new System.Drawing.Point(8, 35);
            this._activityLbl.Name = "_activityLbl";
            this._activityLbl.Size = new System.Drawing.Size(60, 15);
            this._activityLbl.TabIndex = 1;
            this._activityLbl.Text = "Activity:";
            // 
            // _activity
            // 
            this._activity.ContextMenu = this._emptyMenu;
            this._activity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._activity.Location = new System.Drawing.Point(56, 35);
            this._activity.Name = "_activity";
            this._activity.Size = new System.Drawing.Size(120, 15);
            this._activity.TabIndex = 2;
            this._activity.Text = "+ (Replace)";
            // 
            // _typeLbl
            // 
            this._typeLbl.ContextMenu = this._emptyMenu;
            this._typeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._typeLbl.Location = new System.Drawing.Point(192, 35);
            this._typeLbl.Name = "_typeLbl";
            this._typeLbl.Size = new System.Drawing.Size(32, 15);
            this._typeLbl.TabIndex = 3;
            this._typeLbl.Text = "Type:";
            this._typeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _type
            // 
            this._type.ContextMenu = this._emptyMenu;
            this._type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._type.Location = new System.Drawing.Point(224, 32);
            this._type.Name = "_type";
            this._type.Size = new System.Drawing.Size(121, 21);
            this._type.TabIndex = 4;
            this._type.SelectedIndexChanged += new System.EventHandler(this._Type_SelectedIndexChanged);
            // 
            // _phaseLbl
            // 
            this._phaseLbl.ContextMenu = this._emptyMenu;
            this._phaseLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._phaseLbl.Location = new System.Drawing.Point(376, 35);
            this._phaseLbl.Name = "_phaseLbl";
            this._phaseLbl.Size = new System.Drawing.Size(40, 15);
            this._phaseLbl.TabIndex = 5;
            this._phaseLbl.Text = "Phase:";
            this._phaseLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _phase
            // 
            this._phase.ContextMenu = this._emptyMenu;
            this._phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._phase.Location = new System.Drawing.Point(418, 32);
            this._phase.Name = "_phase";
            this._phase.Size = new System.Drawing.Size(218, 21);
            this._phase.TabIndex = 6;
            this._phase.SelectedIndexChanged += new System.EventHandler(this._phase_SelectedIndexChanged);
            // 
            // _assemblyGrp
            // 
            this._assemblyGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._assemblyGrp.ContextMenu = this._emptyMenu;
            this._assemblyGrp.Controls.Add(this._inheritedMsg);
            this._assemblyGrp.Controls.Add(this._deleteAsm);
            this._assemblyGrp.Controls.Add(this._addAsm);
            this._assemblyGrp.Controls.Add(this._asmTable);
            this._assemblyGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._assemblyGrp.Location = new System.Drawing.Point(4, 54);
            this._assemblyGrp.Name = "_assemblyGrp";
            this._assemblyGrp.Size = new System.Drawing.Size(636, 110);
            this._assemblyGrp.TabIndex = 7;
            this._assemblyGrp.TabStop = false;
            this._assemblyGrp.Text = "Assembly Item Table";
            // 
            // _inheritedMsg
            // 
            this._inheritedMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._inheritedMsg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._inheritedMsg.Location = new System.Drawing.Point(320, 80);
            this._inheritedMsg.Name = "_inheritedMsg";
            this._inheritedMsg.Size = new System.Drawing.Size(308, 28);
            this._inheritedMsg.TabIndex = 21;
            this._inheritedMsg.Text = "This assembly item is read-only because it was defined at a higher level";
            this._inheritedMsg.Visible = false;
            // 
            // _deleteAsm
            // 
            this._deleteAsm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._deleteAsm.ContextMenu = this._emptyMenu;
            this._deleteAsm.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._deleteAsm.Location = new System.Drawing.Point(111, 81);
            this._deleteAsm.Name = "_deleteAsm";
            this._deleteAsm.Size = new System.Drawing.Size(75, 23);
            this._deleteAsm.TabIndex = 11;
            this._deleteAsm.Text = "Delete";
            this._deleteAsm.Click += new System.EventHandler(this._deleteAsm_Click);
            // 
            // _addAsm
            // 
            this._addAsm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addAsm.ContextMenu = this._emptyMenu;
            this._addAsm.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._addAsm.Location = new System.Drawing.Point(22, 81);
            this._addAsm.Name = "_addAsm";
            this._addAsm.Size = new System.Drawing.Size(75, 23);
            this._addAsm.TabIndex = 9;
            this._addAsm.Text = "Add";
            this._addAsm.Click += new System.EventHandler(this._addAsm_Click);
            // 
            // _asmTable
            // 
            this._asmTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._asmTable.ContextMenuStrip = this._gridMenu;
            this._asmTable.EditorsRepository = this._plRepository;
            this._asmTable.Location = new System.Drawing.Point(5, 18);
            this._asmTable.MainView = this._asmView;
            this._asmTable.Name = "_asmTable";
            this._asmTable.Size = new System.Drawing.Size(626, 59);
            this._asmTable.TabIndex = 8;
            this._asmTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            // 
            // _asmView
            // 
            this._asmView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DontAllowCancelUpdateOnNewRowNavigation 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowCutRows) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowPasteRows)));
            this._asmView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.ThinFlat;
            this._asmView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.AsmType,
            this.CompCode,
            this.CompPrice,
            this.DirectYield,
            this.SptEvent,
            this.Yield,
            this.PPU});
            this._asmView.DefaultEdit = this._textEdit;
            this._asmView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._asmView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._asmView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this._asmView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._asmView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
            this._asmView.Name = "_asmView";
            this._asmView.SelectionAnchorRowHandle = -999999;
            this._asmView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this._asmView.UseDisabledBackColor = true;
            this._asmView.VertScrollTipFieldName = null;
            this._asmView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._asmView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowHorzLines)));
            this._asmView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._asmView_FocusedRowChanged);
            this._asmView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._asmTable_ProcessGridKey);
            this._asmView.MouseDown += new MouseEventHandler(this._asmView_MouseDown);
            // 
            // AsmType
            // 
            this.AsmType.BorderStyle = new DevExpress.Utils.ViewStyle("Style1191", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.AsmType.Caption = "Type";
            this.AsmType.FieldName = "AsmTypeUI";
            this.AsmType.FilterInfo = columnFilterInfo1;
            this.AsmType.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this.AsmType.Name = "AsmType";
            this.AsmType.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.AsmType.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.AsmType.VisibleIndex = 0;
            this.AsmType.Width = 41;
            // 
            // CompCode
            // 
            this.CompCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style1192", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.CompCode.Caption = "Component";
            this.CompCode.FieldName = "CmpCode";
            this.CompCode.FilterInfo = columnFilterInfo2;
            this.CompCode.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this.CompCode.Name = "CompCode";
            this.CompCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.CompCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.CompCode.VisibleIndex = 1;
            this.CompCode.Width = 84;
            // 
            // CompPrice
            // 
            this.CompPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style1193", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.CompPrice.Caption = "Component Price";
            this.CompPrice.FieldName = "CmpPrice";
            this.CompPrice.FilterInfo = columnFilterInfo3;
            this.CompPrice.FormatString = "0.000";
            this.CompPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this.CompPrice.Name = "CompPrice";
            this.CompPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.CompPrice.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.CompPrice.StyleName = "Right";
            this.CompPrice.VisibleIndex = 2;
            // 
            // DirectYield
            // 
            this.DirectYield.BorderStyle = new DevExpress.Utils.ViewStyle("Style1194", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.DirectYield.Caption = "Direct Yield";
            this.DirectYield.FieldName = "DirectYield";
            this.DirectYield.FilterInfo = columnFilterInfo4;
            this.DirectYield.FormatString = "0.000";
            this.DirectYield.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this.DirectYield.Name = "DirectYield";
            this.DirectYield.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.DirectYield.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.DirectYield.StyleName = "Right";
            this.DirectYield.VisibleIndex = 3;
            this.DirectYield.Width = 91;
            // 
            // SptEvent
            // 
            this.SptEvent.BorderStyle = new DevExpress.Utils.ViewStyle("Style1195", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.SptEvent.Caption = "Spt Event (%)";
            this.SptEvent.FieldName = "FullSpt";
            this.SptEvent.FilterInfo = columnFilterInfo5;
            this.SptEvent.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this.SptEvent.Name = "SptEvent";
            this.SptEvent.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.SptEvent.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.SptEvent.StyleName = "Right";
            this.SptEvent.VisibleIndex = 4;
            this.SptEvent.Width = 137;
            // 
            // Yield
            // 
            this.Yield.BorderStyle = new DevExpress.Utils.ViewStyle("Style1196", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.Yield.Caption = "Yield";
            this.Yield.FieldName = "Yield";
            this.Yield.FilterInfo = columnFilterInfo6;
            this.Yield.FormatString = "0.000";
            this.Yield.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this.Yield.Name = "Yield";
            this.Yield.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.Yield.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.Yield.StyleName = "Right";
            this.Yield.VisibleIndex = 5;
            this.Yield.Width = 61;
            // 
            // PPU
            // 
            this.PPU.BorderStyle = new DevExpress.Utils.ViewStyle("Style1197", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this.PPU.Caption = "Price Per Unit";
            this.PPU.FieldName = "PPU";
            this.PPU.FilterInfo = columnFilterInfo7;
            this.PPU.FormatString = "0.000";
            this.PPU.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this.PPU.Name = "PPU";
            this.PPU.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanGrouped) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused)));
            this.PPU.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this.PPU.StyleName = "Right";
            this.PPU.VisibleIndex = 6;
            this.PPU.Width = 86;
            // 
            // _actTabs
            // 
            this._actTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._actTabs.ContextMenu = this._emptyMenu;
            this._actTabs.Controls.Add(this._definition);
            this._actTabs.Controls.Add(this._sptEvents);
            this._actTabs.Controls.Add(this._asmInfo);
            this._actTabs.Controls.Add(this._salesTaxes);
            this._actTabs.Location = new System.Drawing.Point(4, 170);
            this._actTabs.Name = "_actTabs";
            this._actTabs.SelectedIndex = 0;
            this._actTabs.Size = new System.Drawing.Size(636, 211);
            this._actTabs.TabIndex = 12;
            this._actTabs.SelectedIndexChanged += new System.EventHandler(this._actTabs_SelectedIndexChanged);
            // 
            // _definition
            // 
            this._definition.AutoScroll = true;
            this._definition.ContextMenu = this._emptyMenu;
            this._definition.Controls.Add(this._definitionFieldTableWrapper);
            this._definition.Controls.Add(this._xm8Graphic);
            this._definition.Location = new System.Drawing.Point(4, 22);
            this._definition.Name = "_definition";
            this._definition.Size = new System.Drawing.Size(628, 185);
            this._definition.TabIndex = 0;
            this._definition.Text = "Definition";
            // 
            // _definitionFieldTableWrapper
            // 
            this._definitionFieldTableWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._definitionFieldTableWrapper.Controls.Add(this._definitionFieldTable);
            this._definitionFieldTableWrapper.Location = new System.Drawing.Point(3, 0);
            this._definitionFieldTableWrapper.Name = "_definitionFieldTableWrapper";
            this._definitionFieldTableWrapper.Size = new System.Drawing.Size(386, 292);
            this._definitionFieldTableWrapper.TabIndex = 14;
            // 
            // _definitionFieldTable
            // 
            this._definitionFieldTable.AutoSize = true;
            this._definitionFieldTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._definitionFieldTable.ColumnCount = 2;
            this._definitionFieldTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._definitionFieldTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._definitionFieldTable.Controls.Add(this._notesLbl, 0, 5);
            this._definitionFieldTable.Controls.Add(this._includesLbl, 0, 0);
            this._definitionFieldTable.Controls.Add(this._includes, 1, 0);
            this._definitionFieldTable.Controls.Add(this._excludesLbl, 0, 1);
            this._definitionFieldTable.Controls.Add(this._excludes, 1, 1);
            this._definitionFieldTable.Controls.Add(this._qualityLbl, 0, 2);
            this._definitionFieldTable.Controls.Add(this._quality, 1, 2);
            this._definitionFieldTable.Controls.Add(this._referenceLbl, 0, 3);
            this._definitionFieldTable.Controls.Add(this._reference, 1, 3);
            this._definitionFieldTable.Controls.Add(this._greenLbl, 0, 4);
            this._definitionFieldTable.Controls.Add(this._green, 1, 4);
            this._definitionFieldTable.Controls.Add(this._notes, 1, 5);
            this._definitionFieldTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._definitionFieldTable.Location = new System.Drawing.Point(0, 0);
            this._definitionFieldTable.Name = "_definitionFieldTable";
            this._definitionFieldTable.RowCount = 7;
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._definitionFieldTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._definitionFieldTable.Size = new System.Drawing.Size(386, 292);
            this._definitionFieldTable.TabIndex = 13;
            // 
            // _notesLbl
            // 
            this._notesLbl.ContextMenu = this._emptyMenu;
            this._notesLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._notesLbl.Location = new System.Drawing.Point(3, 205);
            this._notesLbl.Name = "_notesLbl";
            this._notesLbl.Size = new System.Drawing.Size(59, 15);
            this._notesLbl.TabIndex = 13;
            this._notesLbl.Text = "Notes:";
            this._notesLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _includesLbl
            // 
            this._includesLbl.ContextMenu = this._emptyMenu;
            this._includesLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._includesLbl.Location = new System.Drawing.Point(3, 0);
            this._includesLbl.Name = "_includesLbl";
            this._includesLbl.Size = new System.Drawing.Size(59, 35);
            this._includesLbl.TabIndex = 2;
            this._includesLbl.Text = "Includes:";
            this._includesLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _includes
            // 
            this._includes.ContextMenuStrip = this._textBoxMenu;
            this._includes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._includes.Location = new System.Drawing.Point(68, 3);
            this._includes.Multiline = true;
            this._includes.Name = "_includes";
            this._includes.Size = new System.Drawing.Size(383, 35);
            this._includes.TabIndex = 4;
            this._includes.TextChanged += new System.EventHandler(this._includes_TextChanged);
            // 
            // _excludesLbl
            // 
            this._excludesLbl.ContextMenu = this._emptyMenu;
            this._excludesLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._excludesLbl.Location = new System.Drawing.Point(3, 41);
            this._excludesLbl.Name = "_excludesLbl";
            this._excludesLbl.Size = new System.Drawing.Size(59, 15);
            this._excludesLbl.TabIndex = 5;
            this._excludesLbl.Text = "Excludes:";
            this._excludesLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _excludes
            // 
            this._excludes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._excludes.ContextMenuStrip = this._textBoxMenu;
            this._excludes.Location = new System.Drawing.Point(68, 44);
            this._excludes.Multiline = true;
            this._excludes.Name = "_excludes";
            this._excludes.Size = new System.Drawing.Size(383, 35);
            this._excludes.TabIndex = 6;
            this._excludes.TextChanged += new System.EventHandler(this._excludes_TextChanged);
            // 
            // _qualityLbl
            // 
            this._qualityLbl.ContextMenu = this._emptyMenu;
            this._qualityLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._qualityLbl.Location = new System.Drawing.Point(3, 82);
            this._qualityLbl.Name = "_qualityLbl";
            this._qualityLbl.Size = new System.Drawing.Size(59, 15);
            this._qualityLbl.TabIndex = 7;
            this._qualityLbl.Text = "Quality:";
            this._qualityLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _quality
            // 
            this._quality.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._quality.ContextMenuStrip = this._textBoxMenu;
            this._quality.Location = new System.Drawing.Point(68, 85);
            this._quality.Multiline = true;
            this._quality.Name = "_quality";
            this._quality.Size = new System.Drawing.Size(383, 35);
            this._quality.TabIndex = 8;
            this._quality.TextChanged += new System.EventHandler(this._quality_TextChanged);
            // 
            // _referenceLbl
            // 
            this._referenceLbl.ContextMenu = this._emptyMenu;
            this._referenceLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._referenceLbl.Location = new System.Drawing.Point(3, 123);
            this._referenceLbl.Name = "_referenceLbl";
            this._referenceLbl.Size = new System.Drawing.Size(59, 15);
            this._referenceLbl.TabIndex = 9;
            this._referenceLbl.Text = "Reference:";
            this._referenceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _reference
            // 
            this._reference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._reference.ContextMenuStrip = this._textBoxMenu;
            this._reference.Location = new System.Drawing.Point(68, 126);
            this._reference.Multiline = true;
            this._reference.Name = "_reference";
            this._reference.Size = new System.Drawing.Size(383, 35);
            this._reference.TabIndex = 10;
            this._reference.TextChanged += new System.EventHandler(this._reference_TextChanged);
            // 
            // _greenLbl
            // 
            this._greenLbl.ContextMenu = this._emptyMenu;
            this._greenLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._greenLbl.Location = new System.Drawing.Point(3, 164);
            this._greenLbl.Name = "_greenLbl";
            this._greenLbl.Size = new System.Drawing.Size(59, 15);
            this._greenLbl.TabIndex = 11;
            this._greenLbl.Text = "Green:";
            this._greenLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _green
            // 
            this._green.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._green.ContextMenuStrip = this._textBoxMenu;
            this._green.Location = new System.Drawing.Point(68, 167);
            this._green.Multiline = true;
            this._green.Name = "_green";
            this._green.Size = new System.Drawing.Size(383, 35);
            this._green.TabIndex = 12;
            this._green.TextChanged += new System.EventHandler(this._green_TextChanged);
            // 
            // _notes
            // 
            this._notes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._notes.ContextMenuStrip = this._textBoxMenu;
            this._notes.Location = new System.Drawing.Point(68, 208);
            this._notes.Multiline = true;
            this._notes.Name = "_notes";
            this._notes.Size = new System.Drawing.Size(383, 35);
            this._notes.TabIndex = 14;
            this._notes.TextChanged += new System.EventHandler(this._notes_TextChanged);
            // 
            // _xm8Graphic
            // 
            this._xm8Graphic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._xm8Graphic.ContextMenu = this._emptyMenu;
            this._xm8Graphic.Location = new System.Drawing.Point(389, 0);
            this._xm8Graphic.Name = "_xm8Graphic";
            this._xm8Graphic.ReadOnly = true;
            this._xm8Graphic.Size = new System.Drawing.Size(152, 173);
            this._xm8Graphic.TabIndex = 11;
            // 
            // _sptEvents
            // 
            this._sptEvents.Controls.Add(this._supportEvents);
            this._sptEvents.Location = new System.Drawing.Point(4, 22);
            this._sptEvents.Name = "_sptEvents";
            this._sptEvents.Padding = new System.Windows.Forms.Padding(8);
            this._sptEvents.Size = new System.Drawing.Size(628, 185);
            this._sptEvents.TabIndex = 1;
            this._sptEvents.Text = "Supporting Events";
            // 
            // _supportEvents
            // 
            this._supportEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._supportEvents.ContextMenu = this._emptyMenu;
            this._supportEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this._supportEvents.Location = new System.Drawing.Point(8, 8);
            this._supportEvents.Multiline = true;
            this._supportEvents.Name = "_supportEvents";
            this._supportEvents.ReadOnly = true;
            this._supportEvents.Size = new System.Drawing.Size(612, 169);
            this._supportEvents.TabIndex = 0;
            this._supportEvents.TabStop = false;
            // 
            // _asmInfo
            // 
            this._asmInfo.ContextMenu = this._emptyMenu;
            this._asmInfo.Controls.Add(this._compCodeLbl);
            this._asmInfo.Controls.Add(this._supEventLbl);
            this._asmInfo.Controls.Add(this._compUnit);
            this._asmInfo.Controls.Add(this._compPrc);
            this._asmInfo.Controls.Add(this._yield);
            this._asmInfo.Controls.Add(this._ppu);
            this._asmInfo.Controls.Add(this._cmp);
            this._asmInfo.Controls.Add(this._spt);
            this._asmInfo.Controls.Add(this._PPULbl);
            this._asmInfo.Controls.Add(this._supEventPer);
            this._asmInfo.Controls.Add(this._ppuDef);
            this._asmInfo.Controls.Add(this._directYield);
            this._asmInfo.Controls.Add(this._desc);
            this._asmInfo.Controls.Add(this._yieldDef);
            this._asmInfo.Controls.Add(this._yieldLbl);
            this._asmInfo.Controls.Add(this._directYieldLbl);
            this._asmInfo.Controls.Add(this._descLbl);
            this._asmInfo.Controls.Add(this._compPrcLbl);
            this._asmInfo.Controls.Add(this._asmType);
            this._asmInfo.Controls.Add(this._asmTypeLbl);
            this._asmInfo.Location = new System.Drawing.Point(4, 22);
            this._asmInfo.Name = "_asmInfo";
            this._asmInfo.Size = new System.Drawing.Size(628, 185);
            this._asmInfo.TabIndex = 2;
            this._asmInfo.Text = "Assembly Info";
            // 
            // _compCodeLbl
            // 
            this._compCodeLbl.ActiveLinkColor = System.Drawing.Color.Red;
            this._compCodeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._compCodeLbl.Location = new System.Drawing.Point(352, 8);
            this._compCodeLbl.Name = "_compCodeLbl";
            this._compCodeLbl.Size = new System.Drawing.Size(132, 16);
            this._compCodeLbl.TabIndex = 21;
            this._compCodeLbl.TabStop = true;
            this._compCodeLbl.Text = "Component Code:";
            this._compCodeLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._compCodeLbl_LinkClicked);
            // 
            // _supEventLbl
            // 
            this._supEventLbl.ActiveLinkColor = System.Drawing.Color.Red;
            this._supEventLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._supEventLbl.Location = new System.Drawing.Point(352, 60);
            this._supEventLbl.Name = "_supEventLbl";
            this._supEventLbl.Size = new System.Drawing.Size(132, 16);
            this._supEventLbl.TabIndex = 20;
            this._supEventLbl.TabStop = true;
            this._supEventLbl.Text = "Supporting Events:";
            this._supEventLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._supEventLbl_LinkClicked);
            // 
            // _compUnit
            // 
            this._compUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._compUnit.Location = new System.Drawing.Point(228, 66);
            this._compUnit.Name = "_compUnit";
            this._compUnit.Size = new System.Drawing.Size(56, 17);
            this._compUnit.TabIndex = 9;
            // 
            // _compPrc
            // 
            this._compPrc.CalcColor = System.Drawing.SystemColors.Control;
            this._compPrc.ContextMenuStrip = this._textBoxMenu;
            this._compPrc.Location = new System.Drawing.Point(126, 60);
            this._compPrc.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._compPrc.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._compPrc.Name = "_compPrc";
            this._compPrc.NumDecPlaces = 3;
            this._compPrc.NumDigits = 10;
            this._compPrc.ReadOnly = true;
            this._compPrc.ShowBorder = false;
            this._compPrc.ShowCalcButton = false;
            this._compPrc.Size = new System.Drawing.Size(106, 22);
            this._compPrc.TabIndex = 8;
            this._compPrc.TabStop = false;
            this._compPrc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _yield
            // 
            this._yield.CalcColor = System.Drawing.SystemColors.Control;
            this._yield.ContextMenuStrip = this._textBoxMenu;
            this._yield.Format = Core.MP.Model.CalcBoxFormat.Rate;
            this._yield.Location = new System.Drawing.Point(121, 116);
            this._yield.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._yield.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._yield.Name = "_yield";
            this._yield.NumDecPlaces = 3;
            this._yield.NumDigits = 10;
            this._yield.ReadOnly = true;
            this._yield.ShowBorder = false;
            this._yield.ShowCalcButton = false;
            this._yield.Size = new System.Drawing.Size(112, 22);
            this._yield.TabIndex = 15;
            this._yield.TabStop = false;
            this._yield.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _ppu
            // 
            this._ppu.CalcColor = System.Drawing.SystemColors.Control;
            this._ppu.ContextMenuStrip = this._textBoxMenu;
            this._ppu.Location = new System.Drawing.Point(496, 116);
            this._ppu.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._ppu.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._ppu.Name = "_ppu";
            this._ppu.NumDecPlaces = 3;
            this._ppu.NumDigits = 10;
            this._ppu.ReadOnly = true;
            this._ppu.ShowBorder = false;
            this._ppu.ShowCalcButton = false;
            this._ppu.Size = new System.Drawing.Size(124, 22);
            this._ppu.TabIndex = 17;
            this._ppu.TabStop = false;
            this._ppu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _cmp
            // 
            this._cmp.Enabled = true;
            this._cmp.Location = new System.Drawing.Point(484, 4);
            this._cmp.Name = "_cmp";
            this._cmp.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._cmp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton1.Caption = "";
            editorButton1.Image = null;
            editorButton1.Kind = ((DevExpress.XtraEditors.Controls.ButtonPredefines)(-1));
            editorButton2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton2.Caption = "";
            editorButton2.Image = null;
            editorButton2.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            editorButton2.Width = 0;
            this._cmp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            editorButton1,
            editorButton2});
            this._cmp.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this._cmp.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._cmp.Properties.CloseUpKey = System.Windows.Forms.Keys.Enter;
            this._cmp.Properties.ContextMenuStrip = null;
            this._cmp.Properties.DropDownRows = 24;
            this._cmp.Properties.HideSelection = false;
            this._cmp.Properties.LookUpData.DisplayField = "CmpCode";
            this._cmp.Properties.LookUpData.KeyField = "CmpCode";
            lookUpColumnInfo1.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo1.Caption = "Cmp";
            lookUpColumnInfo1.FieldName = "CmpCode";
            lookUpColumnInfo1.FormatString = "";
            lookUpColumnInfo1.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo1.Visible = true;
            lookUpColumnInfo1.Width = 100;
            lookUpColumnInfo2.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo2.Caption = "Description";
            lookUpColumnInfo2.FieldName = "Description";
            lookUpColumnInfo2.FormatString = "";
            lookUpColumnInfo2.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo2.Visible = true;
            lookUpColumnInfo2.Width = 400;
            lookUpColumnInfo3.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo3.Caption = "Price";
            lookUpColumnInfo3.FieldName = "Price";
            lookUpColumnInfo3.FormatString = "0.00";
            lookUpColumnInfo3.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.Numeric;
            lookUpColumnInfo3.Visible = true;
            lookUpColumnInfo3.Width = 100;
            this._cmp.Properties.LookUpData.ListFields.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            lookUpColumnInfo1,
            lookUpColumnInfo2,
            lookUpColumnInfo3});
            this._cmp.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._cmp.Properties.NullString = "";
            this._cmp.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this._cmp.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this._cmp.Properties.PopupWidth = 700;
            this._cmp.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            this._cmp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this._cmp.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            this._cmp.Size = new System.Drawing.Size(136, 22);
            this._cmp.TabIndex = 4;
            this._cmp.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this._cmp_CloseUp);
            this._cmp.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(this._cmp_ButtonClick);
            this._cmp.ValueChanged += new System.EventHandler(this._cmp_ValueChanged);
            // 
            // _spt
            // 
            this._spt.Enabled = true;
            this._spt.Location = new System.Drawing.Point(484, 56);
            this._spt.Name = "_spt";
            this._spt.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
            this._spt.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton3.Caption = "";
            editorButton3.Image = null;
            editorButton3.Kind = ((DevExpress.XtraEditors.Controls.ButtonPredefines)(-1));
            editorButton4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            editorButton4.Caption = "";
            editorButton4.Image = null;
            editorButton4.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            editorButton4.Width = 0;
            this._spt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            editorButton3,
            editorButton4});
            this._spt.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this._spt.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._spt.Properties.CloseUpKey = System.Windows.Forms.Keys.Enter;
            this._spt.Properties.ContextMenuStrip = null;
            this._spt.Properties.DropDownRows = 24;
            this._spt.Properties.HideSelection = false;
            this._spt.Properties.LookUpData.DisplayField = "SptCode";
            this._spt.Properties.LookUpData.KeyField = "SptCode";
            lookUpColumnInfo4.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo4.Caption = "Spt";
            lookUpColumnInfo4.FieldName = "SptCode";
            lookUpColumnInfo4.FormatString = "";
            lookUpColumnInfo4.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo4.Visible = true;
            lookUpColumnInfo4.Width = 100;
            lookUpColumnInfo5.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo5.Caption = "Description";
            lookUpColumnInfo5.FieldName = "Description";
            lookUpColumnInfo5.FormatString = "";
            lookUpColumnInfo5.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
            lookUpColumnInfo5.Visible = true;
            lookUpColumnInfo5.Width = 300;
            lookUpColumnInfo6.Alignment = System.Drawing.StringAlignment.Near;
            lookUpColumnInfo6.Caption = "Rate";
            lookUpColumnInfo6.FieldName = "Percent";
            lookUpColumnInfo6.FormatString = "0.000";
            lookUpColumnInfo6.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.Numeric;
            lookUpColumnInfo6.Visible = true;
            lookUpColumnInfo6.Width = 100;
            this._spt.Properties.LookUpData.ListFields.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            lookUpColumnInfo4,
            lookUpColumnInfo5,
            lookUpColumnInfo6});
            this._spt.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._spt.Properties.NullString = "";
            this._spt.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this._spt.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this._spt.Properties.PopupWidth = 500;
            this._spt.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            this._spt.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this._spt.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.PaintBorderOnly;
            this._spt.Size = new System.Drawing.Size(136, 22);
            this._spt.TabIndex = 11;
            this._spt.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this._spt_CloseUp);
            this._spt.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(this._spt_ButtonClick);
            this._spt.ValueChanged += new System.EventHandler(this._spt_ValueChanged);
            // 
            // _PPULbl
            // 
            this._PPULbl.ContextMenu = this._emptyMenu;
            this._PPULbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._PPULbl.Location = new System.Drawing.Point(352, 122);
            this._PPULbl.Name = "_PPULbl";
            this._PPULbl.Size = new System.Drawing.Size(132, 15);
            this._PPULbl.TabIndex = 16;
            this._PPULbl.Text = "Price Per Unit:";
            this._PPULbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _supEventPer
            // 
            this._supEventPer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._supEventPer.Location = new System.Drawing.Point(484, 92);
            this._supEventPer.Name = "_supEventPer";
            this._supEventPer.Size = new System.Drawing.Size(136, 15);
            this._supEventPer.TabIndex = 14;
            this._supEventPer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ppuDef
            // 
            this._ppuDef.ContextMenu = this._emptyMenu;
            this._ppuDef.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ppuDef.Location = new System.Drawing.Point(352, 149);
            this._ppuDef.Name = "_ppuDef";
            this._ppuDef.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ppuDef.Size = new System.Drawing.Size(272, 32);
            this._ppuDef.TabIndex = 19;
            this._ppuDef.Text = "Price Per Unit = Component Price / Yield";
            this._ppuDef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _directYield
            // 
            this._directYield.ContextMenuStrip = this._textBoxMenu;
            this._directYield.Format = Core.MP.Model.CalcBoxFormat.Rate;
            this._directYield.Location = new System.Drawing.Point(116, 87);
            this._directYield.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this._directYield.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._directYield.Name = "_directYield";
            this._directYield.NumDecPlaces = 3;
            this._directYield.NumDigits = 10;
            this._directYield.Size = new System.Drawing.Size(136, 24);
            this._directYield.TabIndex = 13;
            this._directYield.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._directYield.TextChanged += new System.EventHandler(this._directYield_TextChanged);
            // 
            // _desc
            // 
            this._desc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._desc.ContextMenu = this._emptyMenu;
            this._desc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._desc.Location = new System.Drawing.Point(116, 36);
            this._desc.Name = "_desc";
            this._desc.Size = new System.Drawing.Size(500, 15);
            this._desc.TabIndex = 6;
            this._desc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _yieldDef
            // 
            this._yieldDef.ContextMenu = this._emptyMenu;
            this._yieldDef.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._yieldDef.Location = new System.Drawing.Point(8, 149);
            this._yieldDef.Name = "_yieldDef";
            this._yieldDef.Size = new System.Drawing.Size(330, 32);
            this._yieldDef.TabIndex = 18;
            this._yieldDef.Text = "Yield = Direct Yield * (1 - (Supporting Events / 100))";
            this._yieldDef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _yieldLbl
            // 
            this._yieldLbl.ContextMenu = this._emptyMenu;
            this._yieldLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._yieldLbl.Location = new System.Drawing.Point(8, 122);
            this._yieldLbl.Name = "_yieldLbl";
            this._yieldLbl.Size = new System.Drawing.Size(100, 15);
            this._yieldLbl.TabIndex = 14;
            this._yieldLbl.Text = "Yield:";
            this._yieldLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _directYieldLbl
            // 
            this._directYieldLbl.ContextMenu = this._emptyMenu;
            this._directYieldLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._directYieldLbl.Location = new System.Drawing.Point(8, 93);
            this._directYieldLbl.Name = "_directYieldLbl";
            this._directYieldLbl.Size = new System.Drawing.Size(100, 15);
            this._directYieldLbl.TabIndex = 12;
            this._directYieldLbl.Text = "Direct Yield:";
            this._directYieldLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _descLbl
            // 
            this._descLbl.ContextMenu = this._emptyMenu;
            this._descLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descLbl.Location = new System.Drawing.Point(8, 36);
            this._descLbl.Name = "_descLbl";
            this._descLbl.Size = new System.Drawing.Size(100, 15);
            this._descLbl.TabIndex = 5;
            this._descLbl.Text = "Description:";
            this._descLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _compPrcLbl
            // 
            this._compPrcLbl.ContextMenu = this._emptyMenu;
            this._compPrcLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._compPrcLbl.Location = new System.Drawing.Point(8, 66);
            this._compPrcLbl.Name = "_compPrcLbl";
            this._compPrcLbl.Size = new System.Drawing.Size(100, 15);
            this._compPrcLbl.TabIndex = 7;
            this._compPrcLbl.Text = "Component Price:";
            this._compPrcLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _asmType
            // 
            this._asmType.ContextMenu = this._emptyMenu;
            this._asmType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._asmType.Enabled = false;
            this._asmType.Location = new System.Drawing.Point(116, 5);
            this._asmType.Name = "_asmType";
            this._asmType.Size = new System.Drawing.Size(136, 21);
            this._asmType.TabIndex = 2;
            this._asmType.SelectedIndexChanged += new System.EventHandler(this._asmType_SelectedIndexChanged);
            // 
            // _asmTypeLbl
            // 
            this._asmTypeLbl.ContextMenu = this._emptyMenu;
            this._asmTypeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._asmTypeLbl.Location = new System.Drawing.Point(8, 8);
            this._asmTypeLbl.Name = "_asmTypeLbl";
            this._asmTypeLbl.Size = new System.Drawing.Size(100, 15);
            this._asmTypeLbl.TabIndex = 1;
            this._asmTypeLbl.Text = "Type:";
            this._asmTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _salesTaxes
            // 
            this._salesTaxes.ContextMenu = this._emptyMenu;
            this._salesTaxes.Controls.Add(this._jobType);
            this._salesTaxes.Controls.Add(this._jobTypeLbl);
            this._salesTaxes.Controls.Add(this._taxedPrice);
            this._salesTaxes.Controls.Add(this._untaxedPrice);
            this._salesTaxes.Controls.Add(this._salesTax);
            this._salesTaxes.Controls.Add(this._unUnitLbl);
            this._salesTaxes.Controls.Add(this._taxedPriceLbl);
            this._salesTaxes.Controls.Add(this._totSTLbl);
            this._salesTaxes.Controls.Add(this._taxTable);
            this._salesTaxes.Controls.Add(this._juris);
            this._salesTaxes.Controls.Add(this._jurisLbl);
            this._salesTaxes.Location = new System.Drawing.Point(4, 22);
            this._salesTaxes.Name = "_salesTaxes";
            this._salesTaxes.Size = new System.Drawing.Size(628, 185);
            this._salesTaxes.TabIndex = 3;
            this._salesTaxes.Text = "Sales Taxes";
            // 
            // _jobType
            // 
            this._jobType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._jobType.ContextMenu = this._emptyMenu;
            this._jobType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._jobType.Location = new System.Drawing.Point(440, 5);
            this._jobType.Name = "_jobType";
            this._jobType.Size = new System.Drawing.Size(139, 21);
            this._jobType.TabIndex = 24;
            this._jobType.SelectedIndexChanged += new System.EventHandler(this._jobType_SelectedIndexChanged);
            // 
            // _jobTypeLbl
            // 
            this._jobTypeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._jobTypeLbl.AutoSize = true;
            this._jobTypeLbl.ContextMenu = this._emptyMenu;
            this._jobTypeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._jobTypeLbl.Location = new System.Drawing.Point(378, 9);
            this._jobTypeLbl.Name = "_jobTypeLbl";
            this._jobTypeLbl.Size = new System.Drawing.Size(54, 13);
            this._jobTypeLbl.TabIndex = 23;
            this._jobTypeLbl.Text = "Job Type:";
            this._jobTypeLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _taxedPrice
            // 
            this._taxedPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._taxedPrice.CalcColor = System.Drawing.SystemColors.Control;
            this._taxedPrice.ContextMenu = this._emptyMenu;
            this._taxedPrice.Location = new System.Drawing.Point(528, 146);
            this._taxedPrice.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            131072});
            this._taxedPrice.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._taxedPrice.Name = "_taxedPrice";
            this._taxedPrice.NumDecPlaces = 2;
            this._taxedPrice.NumDigits = 10;
            this._taxedPrice.ReadOnly = true;
            this._taxedPrice.ShowBorder = false;
            this._taxedPrice.ShowCalcButton = false;
            this._taxedPrice.Size = new System.Drawing.Size(96, 23);
            this._taxedPrice.TabIndex = 9;
            this._taxedPrice.TabStop = false;
            this._taxedPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _untaxedPrice
            // 
            this._untaxedPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._untaxedPrice.CalcColor = System.Drawing.SystemColors.Control;
            this._untaxedPrice.ContextMenu = this._emptyMenu;
            this._untaxedPrice.Location = new System.Drawing.Point(528, 114);
            this._untaxedPrice.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            131072});
            this._untaxedPrice.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._untaxedPrice.Name = "_untaxedPrice";
            this._untaxedPrice.NumDecPlaces = 2;
            this._untaxedPrice.NumDigits = 10;
            this._untaxedPrice.ReadOnly = true;
            this._untaxedPrice.ShowBorder = false;
            this._untaxedPrice.ShowCalcButton = false;
            this._untaxedPrice.Size = new System.Drawing.Size(96, 23);
            this._untaxedPrice.TabIndex = 7;
            this._untaxedPrice.TabStop = false;
            this._untaxedPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _salesTax
            // 
            this._salesTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._salesTax.CalcColor = System.Drawing.SystemColors.Control;
            this._salesTax.ContextMenu = this._emptyMenu;
            this._salesTax.Location = new System.Drawing.Point(528, 82);
            this._salesTax.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            131072});
            this._salesTax.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._salesTax.Name = "_salesTax";
            this._salesTax.NumDecPlaces = 2;
            this._salesTax.NumDigits = 10;
            this._salesTax.ReadOnly = true;
            this._salesTax.ShowBorder = false;
            this._salesTax.ShowCalcButton = false;
            this._salesTax.Size = new System.Drawing.Size(96, 23);
            this._salesTax.TabIndex = 5;
            this._salesTax.TabStop = false;
            this._salesTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _unUnitLbl
            // 
            this._unUnitLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._unUnitLbl.AutoSize = true;
            this._unUnitLbl.ContextMenu = this._emptyMenu;
            this._unUnitLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._unUnitLbl.Location = new System.Drawing.Point(396, 120);
            this._unUnitLbl.Name = "_unUnitLbl";
            this._unUnitLbl.Size = new System.Drawing.Size(99, 13);
            this._unUnitLbl.TabIndex = 6;
            this._unUnitLbl.Text = "Untaxed Unit Price:";
            this._unUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _taxedPriceLbl
            // 
            this._taxedPriceLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._taxedPriceLbl.AutoSize = true;
            this._taxedPriceLbl.ContextMenu = this._emptyMenu;
            this._taxedPriceLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._taxedPriceLbl.Location = new System.Drawing.Point(396, 152);
            this._taxedPriceLbl.Name = "_taxedPriceLbl";
            this._taxedPriceLbl.Size = new System.Drawing.Size(89, 13);
            this._taxedPriceLbl.TabIndex = 8;
            this._taxedPriceLbl.Text = "Taxed Unit Price:";
            this._taxedPriceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _totSTLbl
            // 
            this._totSTLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._totSTLbl.AutoSize = true;
            this._totSTLbl.ContextMenu = this._emptyMenu;
            this._totSTLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._totSTLbl.Location = new System.Drawing.Point(396, 88);
            this._totSTLbl.Name = "_totSTLbl";
            this._totSTLbl.Size = new System.Drawing.Size(84, 13);
            this._totSTLbl.TabIndex = 4;
            this._totSTLbl.Text = "Total Sales Tax:";
            this._totSTLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _taxTable
            // 
            this._taxTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._taxTable.ContextMenuStrip = this._gridMenu;
            this._taxTable.EditorsRepository = this._plRepository;
            this._taxTable.Location = new System.Drawing.Point(6, 32);
            this._taxTable.MainView = this._taxView;
            this._taxTable.Name = "_taxTable";
            this._taxTable.Size = new System.Drawing.Size(381, 148);
            this._taxTable.TabIndex = 3;
            this._taxTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            // 
            // _taxView
            // 
            this._taxView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DontAllowCancelUpdateOnNewRowNavigation 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowPasteRows)));
            this._taxView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.ThinFlat;
            this._taxView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._taxName,
            this._taxBase,
            this._taxRate,
            this._taxAmt});
            this._taxView.DefaultEdit = this._textEdit;
            this._taxView.DisabledBackColor = System.Drawing.SystemColors.Control;
            this._taxView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this._taxView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this._taxView.GroupPanelText = "";
            this._taxView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._taxView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
            this._taxView.Name = "_taxView";
            this._taxView.SelectionAnchorRowHandle = -999999;
            this._taxView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this._taxView.UseDisabledBackColor = true;
            this._taxView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._taxView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator)));
            // 
            // _taxName
            // 
            this._taxName.BorderStyle = new DevExpress.Utils.ViewStyle("Style1198", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._taxName.Caption = "Type";
            this._taxName.FieldName = "Name";
            this._taxName.FilterInfo = columnFilterInfo8;
            this._taxName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
            this._taxName.Name = "_taxName";
            this._taxName.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized)));
            this._taxName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._taxName.VisibleIndex = 0;
            this._taxName.Width = 148;
            // 
            // _taxBase
            // 
            this._taxBase.BorderStyle = new DevExpress.Utils.ViewStyle("Style1199", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._taxBase.Caption = "Tax Base";
            this._taxBase.FieldName = "Base";
            this._taxBase.FilterInfo = columnFilterInfo9;
            this._taxBase.FormatString = "0.00000";
            this._taxBase.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._taxBase.Name = "_taxBase";
            this._taxBase.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized)));
            this._taxBase.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._taxBase.StyleName = "JustRight";
            this._taxBase.VisibleIndex = 1;
            this._taxBase.Width = 70;
            // 
            // _taxRate
            // 
            this._taxRate.BorderStyle = new DevExpress.Utils.ViewStyle("Style1200", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._taxRate.Caption = "% Rate";
            this._taxRate.FieldName = "Rate";
            this._taxRate.FilterInfo = columnFilterInfo10;
            this._taxRate.FormatString = "0.000";
            this._taxRate.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._taxRate.Name = "_taxRate";
            this._taxRate.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized)));
            this._taxRate.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._taxRate.StyleName = "JustRight";
            this._taxRate.VisibleIndex = 2;
            this._taxRate.Width = 70;
            // 
            // _taxAmt
            // 
            this._taxAmt.BorderStyle = new DevExpress.Utils.ViewStyle("Style1201", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
            this._taxAmt.Caption = "Tax Amount";
            this._taxAmt.FieldName = "Amount";
            this._taxAmt.FilterInfo = columnFilterInfo11;
            this._taxAmt.FormatString = "0.00000";
            this._taxAmt.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
            this._taxAmt.Name = "_taxAmt";
            this._taxAmt.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized)));
            this._taxAmt.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
            this._taxAmt.StyleName = "JustRight";
            this._taxAmt.VisibleIndex = 3;
            this._taxAmt.Width = 70;
            // 
            // _juris
            // 
            this._juris.ContextMenu = this._emptyMenu;
            this._juris.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._juris.Location = new System.Drawing.Point(72, 5);
            this._juris.Name = "_juris";
            this._juris.Size = new System.Drawing.Size(240, 21);
            this._juris.TabIndex = 2;
            this._juris.SelectedIndexChanged += new System.EventHandler(this._juris_SelectedIndexChanged);
            // 
            // _jurisLbl
            // 
            this._jurisLbl.AutoSize = true;
            this._jurisLbl.ContextMenu = this._emptyMenu;
            this._jurisLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._jurisLbl.Location = new System.Drawing.Point(8, 8);
            this._jurisLbl.Name = "_jurisLbl";
            this._jurisLbl.Size = new System.Drawing.Size(62, 13);
            this._jurisLbl.TabIndex = 1;
            this._jurisLbl.Text = "Jurisdiction:";
            this._jurisLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _materialLbl
            // 
            this._materialLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._materialLbl.ContextMenu = this._emptyMenu;
            this._materialLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._materialLbl.Location = new System.Drawing.Point(8, 388);
            this._materialLbl.Name = "_materialLbl";
            this._materialLbl.Size = new System.Drawing.Size(116, 16);
            this._materialLbl.TabIndex = 13;
            this._materialLbl.Text = "Material:";
            this._materialLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _equipmentLbl
            // 
            this._equipmentLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._equipmentLbl.ContextMenu = this._emptyMenu;
            this._equipmentLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._equipmentLbl.Location = new System.Drawing.Point(8, 413);
            this._equipmentLbl.Name = "_equipmentLbl";
            this._equipmentLbl.Size = new System.Drawing.Size(116, 16);
            this._equipmentLbl.TabIndex = 20;
            this._equipmentLbl.Text = "Equipment:";
            this._equipmentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _retailLaborLbl
            // 
            this._retailLaborLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._retailLaborLbl.ContextMenu = this._emptyMenu;
            this._retailLaborLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._retailLaborLbl.Location = new System.Drawing.Point(8, 438);
            this._retailLaborLbl.Name = "_retailLaborLbl";
            this._retailLaborLbl.Size = new System.Drawing.Size(116, 16);
            this._retailLaborLbl.TabIndex = 22;
            this._retailLaborLbl.Text = "Retail Labor:";
            this._retailLaborLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _marketConditionsLbl
            // 
            this._marketConditionsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._marketConditionsLbl.ContextMenu = this._emptyMenu;
            this._marketConditionsLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._marketConditionsLbl.Location = new System.Drawing.Point(8, 463);
            this._marketConditionsLbl.Name = "_marketConditionsLbl";
            this._marketConditionsLbl.Size = new System.Drawing.Size(116, 32);
            this._marketConditionsLbl.TabIndex = 31;
            this._marketConditionsLbl.Text = "Market Conditions:";
            this._marketConditionsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _replacePriceLbl
            // 
            this._replacePriceLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._replacePriceLbl.ContextMenu = this._emptyMenu;
            this._replacePriceLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._replacePriceLbl.Location = new System.Drawing.Point(8, 496);
            this._replacePriceLbl.Name = "_replacePriceLbl";
            this._replacePriceLbl.Size = new System.Drawing.Size(116, 16);
            this._replacePriceLbl.TabIndex = 33;
            this._replacePriceLbl.Text = "Replace Price:";
            this._replacePriceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _marketConditions
            // 
            this._marketConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._marketConditions.ContextMenuStrip = this._textBoxMenu;
            this._marketConditions.Location = new System.Drawing.Point(128, 457);
            this._marketConditions.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
            this._marketConditions.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147352576});
            this._marketConditions.Name = "_marketConditions";
            this._marketConditions.NumDecPlaces = 2;
            this._marketConditions.NumDigits = 10;
            this._marketConditions.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._marketConditions.Size = new System.Drawing.Size(128, 24);
            this._marketConditions.TabIndex = 32;
            this._marketConditions.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._marketConditions.ValueChanged += new System.EventHandler(this._marketConditions_ValueChanged);
            // 
            // _equipment
            // 
            this._equipment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._equipment.ContextMenuStrip = this._textBoxMenu;
            this._equipment.Location = new System.Drawing.Point(128, 407);
            this._equipment.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
            this._equipment.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._equipment.Name = "_equipment";
            this._equipment.NumDecPlaces = 2;
            this._equipment.NumDigits = 10;
            this._equipment.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._equipment.Size = new System.Drawing.Size(128, 24);
            this._equipment.TabIndex = 21;
            this._equipment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._equipment.ValueChanged += new System.EventHandler(this._equipment_ValueChanged);
            // 
            // _replacePrice
            // 
            this._replacePrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._replacePrice.ContextMenuStrip = this._textBoxMenu;
            this._replacePrice.Location = new System.Drawing.Point(128, 490);
            this._replacePrice.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            this._replacePrice.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._replacePrice.Name = "_replacePrice";
            this._replacePrice.NumDecPlaces = 2;
            this._replacePrice.NumDigits = 10;
            this._replacePrice.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._replacePrice.Size = new System.Drawing.Size(128, 24);
            this._replacePrice.TabIndex = 34;
            this._replacePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._replacePrice.ValueChanged += new System.EventHandler(this._replacePrice_ValueChanged);
            this._replacePrice.Leave += new System.EventHandler(this._replacePrice_Leave);
            // 
            // _matExp
            // 
            this._matExp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._matExp.ContextMenu = this._emptyMenu;
            this._matExp.Controls.Add(this._contractor);
            this._matExp.Controls.Add(this._nonContractor);
            this._matExp.Controls.Add(this._nonContractorLbl);
            this._matExp.Controls.Add(this._contractorLbl);
            this._matExp.Controls.Add(this._matPlus);
            this._matExp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._matExp.Location = new System.Drawing.Point(281, 378);
            this._matExp.Name = "_matExp";
            this._matExp.Size = new System.Drawing.Size(357, 50);
            this._matExp.TabIndex = 15;
            this._matExp.TabStop = false;
            // 
            // _contractor
            // 
            this._contractor.ContextMenuStrip = this._textBoxMenu;
            this._contractor.Location = new System.Drawing.Point(20, 24);
            this._contractor.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
            this._contractor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._contractor.Name = "_contractor";
            this._contractor.NumDecPlaces = 2;
            this._contractor.NumDigits = 10;
            this._contractor.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._contractor.Size = new System.Drawing.Size(118, 23);
            this._contractor.TabIndex = 17;
            this._contractor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._contractor.ValueChanged += new System.EventHandler(this._contractor_ValueChanged);
            // 
            // _nonContractor
            // 
            this._nonContractor.ContextMenuStrip = this._textBoxMenu;
            this._nonContractor.Location = new System.Drawing.Point(211, 24);
            this._nonContractor.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
            this._nonContractor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._nonContractor.Name = "_nonContractor";
            this._nonContractor.NumDecPlaces = 2;
            this._nonContractor.NumDigits = 10;
            this._nonContractor.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._nonContractor.Size = new System.Drawing.Size(118, 23);
            this._nonContractor.TabIndex = 19;
            this._nonContractor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._nonContractor.ValueChanged += new System.EventHandler(this._nonContractor_ValueChanged);
            // 
            // _nonContractorLbl
            // 
            this._nonContractorLbl.AutoSize = true;
            this._nonContractorLbl.ContextMenu = this._emptyMenu;
            this._nonContractorLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nonContractorLbl.Location = new System.Drawing.Point(207, 10);
            this._nonContractorLbl.Name = "_nonContractorLbl";
            this._nonContractorLbl.Size = new System.Drawing.Size(122, 13);
            this._nonContractorLbl.TabIndex = 18;
            this._nonContractorLbl.Text = "Non-contractor Supplied";
            this._nonContractorLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _contractorLbl
            // 
            this._contractorLbl.AutoSize = true;
            this._contractorLbl.ContextMenu = this._emptyMenu;
            this._contractorLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._contractorLbl.Location = new System.Drawing.Point(27, 10);
            this._contractorLbl.Name = "_contractorLbl";
            this._contractorLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._contractorLbl.Size = new System.Drawing.Size(100, 13);
            this._contractorLbl.TabIndex = 16;
            this._contractorLbl.Text = "Contractor Supplied";
            // 
            // _matPlus
            // 
            this._matPlus.AutoSize = true;
            this._matPlus.ContextMenu = this._emptyMenu;
            this._matPlus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._matPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._matPlus.Location = new System.Drawing.Point(166, 17);
            this._matPlus.Name = "_matPlus";
            this._matPlus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._matPlus.Size = new System.Drawing.Size(18, 18);
            this._matPlus.TabIndex = 20;
            this._matPlus.Text = "+";
            this._matPlus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _laborExp
            // 
            this._laborExp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._laborExp.ContextMenu = this._emptyMenu;
            this._laborExp.Controls.Add(this._overhead);
            this._laborExp.Controls.Add(this._burden);
            this._laborExp.Controls.Add(this._wage);
            this._laborExp.Controls.Add(this._overheadLbl);
            this._laborExp.Controls.Add(this._burdenLbl);
            this._laborExp.Controls.Add(this._wageLbl);
            this._laborExp.Controls.Add(this._laborPlus2);
            this._laborExp.Controls.Add(this._laborPlus1);
            this._laborExp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._laborExp.Location = new System.Drawing.Point(281, 426);
            this._laborExp.Name = "_laborExp";
            this._laborExp.Size = new System.Drawing.Size(357, 50);
            this._laborExp.TabIndex = 23;
            this._laborExp.TabStop = false;
            // 
            // _overhead
            // 
            this._overhead.ContextMenuStrip = this._textBoxMenu;
            this._overhead.Location = new System.Drawing.Point(242, 24);
            this._overhead.MaxValue = new decimal(new int[] {
            1999999999,
            0,
            0,
            131072});
            this._overhead.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._overhead.Name = "_overhead";
            this._overhead.NumDecPlaces = 2;
            this._overhead.NumDigits = 6;
            this._overhead.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._overhead.Size = new System.Drawing.Size(107, 23);
            this._overhead.TabIndex = 30;
            this._overhead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._overhead.ValueChanged += new System.EventHandler(this._overhead_ValueChanged);
            // 
            // _burden
            // 
            this._burden.CalcColor = System.Drawing.SystemColors.Control;
            this._burden.ContextMenuStrip = this._textBoxMenu;
            this._burden.Location = new System.Drawing.Point(131, 24);
            this._burden.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            this._burden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._burden.Name = "_burden";
            this._burden.NumDecPlaces = 2;
            this._burden.NumDigits = 10;
            this._burden.ReadOnly = true;
            this._burden.ShowBorder = false;
            this._burden.ShowCalcButton = false;
            this._burden.Size = new System.Drawing.Size(82, 23);
            this._burden.TabIndex = 28;
            this._burden.TabStop = false;
            this._burden.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _wage
            // 
            this._wage.ContextMenuStrip = this._textBoxMenu;
            this._wage.Location = new System.Drawing.Point(6, 24);
            this._wage.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            131072});
            this._wage.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._wage.Name = "_wage";
            this._wage.NumDecPlaces = 2;
            this._wage.NumDigits = 6;
            this._wage.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._wage.Size = new System.Drawing.Size(99, 23);
            this._wage.TabIndex = 26;
            this._wage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._wage.ValueChanged += new System.EventHandler(this._wage_ValueChanged);
            // 
            // _overheadLbl
            // 
            this._overheadLbl.AutoSize = true;
            this._overheadLbl.ContextMenu = this._emptyMenu;
            this._overheadLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._overheadLbl.Location = new System.Drawing.Point(252, 10);
            this._overheadLbl.Name = "_overheadLbl";
            this._overheadLbl.Size = new System.Drawing.Size(84, 13);
            this._overheadLbl.TabIndex = 29;
            this._overheadLbl.Text = "Labor Overhead";
            this._overheadLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _burdenLbl
            // 
            this._burdenLbl.AutoSize = true;
            this._burdenLbl.ContextMenu = this._emptyMenu;
            this._burdenLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._burdenLbl.Location = new System.Drawing.Point(136, 10);
            this._burdenLbl.Name = "_burdenLbl";
            this._burdenLbl.Size = new System.Drawing.Size(71, 13);
            this._burdenLbl.TabIndex = 27;
            this._burdenLbl.Text = "Labor Burden";
            this._burdenLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _wageLbl
            // 
            this._wageLbl.AutoSize = true;
            this._wageLbl.ContextMenu = this._emptyMenu;
            this._wageLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._wageLbl.Location = new System.Drawing.Point(15, 10);
            this._wageLbl.Name = "_wageLbl";
            this._wageLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._wageLbl.Size = new System.Drawing.Size(81, 13);
            this._wageLbl.TabIndex = 25;
            this._wageLbl.Text = "Worker\'s Wage";
            this._wageLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _laborPlus2
            // 
            this._laborPlus2.AutoSize = true;
            this._laborPlus2.ContextMenu = this._emptyMenu;
            this._laborPlus2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._laborPlus2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._laborPlus2.Location = new System.Drawing.Point(223, 17);
            this._laborPlus2.Name = "_laborPlus2";
            this._laborPlus2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._laborPlus2.Size = new System.Drawing.Size(18, 18);
            this._laborPlus2.TabIndex = 25;
            this._laborPlus2.Text = "+";
            this._laborPlus2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _laborPlus1
            // 
            this._laborPlus1.AutoSize = true;
            this._laborPlus1.ContextMenu = this._emptyMenu;
            this._laborPlus1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._laborPlus1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._laborPlus1.Location = new System.Drawing.Point(107, 17);
            this._laborPlus1.Name = "_laborPlus1";
            this._laborPlus1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._laborPlus1.Size = new System.Drawing.Size(18, 18);
            this._laborPlus1.TabIndex = 20;
            this._laborPlus1.Text = "+";
            this._laborPlus1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _equalsLine
            // 
            this._equalsLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._equalsLine.ContextMenu = this._emptyMenu;
            this._equalsLine.LineColor = System.Drawing.SystemColors.ControlText;
            this._equalsLine.Location = new System.Drawing.Point(130, 485);
            this._equalsLine.Name = "_equalsLine";
            this._equalsLine.Size = new System.Drawing.Size(104, 2);
            this._equalsLine.TabIndex = 33;
            this._equalsLine.TabStop = false;
            // 
            // _matArrow
            // 
            this._matArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._matArrow.Color = System.Drawing.Color.Black;
            this._matArrow.ContextMenu = this._emptyMenu;
            this._matArrow.Horiz = true;
            this._matArrow.Location = new System.Drawing.Point(258, 389);
            this._matArrow.Name = "_matArrow";
            this._matArrow.Rotate = false;
            this._matArrow.Size = new System.Drawing.Size(22, 12);
            this._matArrow.TabIndex = 50;
            this._matArrow.TabStop = false;
            this._matArrow.Thickness = 2F;
            // 
            // _labArrow
            // 
            this._labArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labArrow.Color = System.Drawing.Color.Black;
            this._labArrow.ContextMenu = this._emptyMenu;
            this._labArrow.Horiz = true;
            this._labArrow.Location = new System.Drawing.Point(258, 437);
            this._labArrow.Name = "_labArrow";
            this._labArrow.Rotate = false;
            this._labArrow.Size = new System.Drawing.Size(22, 12);
            this._labArrow.TabIndex = 51;
            this._labArrow.TabStop = false;
            this._labArrow.Thickness = 2F;
            // 
            // _mat
            // 
            this._mat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._mat.ContextMenuStrip = this._textBoxMenu;
            this._mat.Location = new System.Drawing.Point(128, 382);
            this._mat.MaxValue = new decimal(new int[] {
            1999999998,
            0,
            0,
            131072});
            this._mat.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._mat.Name = "_mat";
            this._mat.NumDecPlaces = 2;
            this._mat.NumDigits = 10;
            this._mat.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._mat.Size = new System.Drawing.Size(128, 24);
            this._mat.TabIndex = 14;
            this._mat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._mat.ValueChanged += new System.EventHandler(this._mat_ValueChanged);
            // 
            // _retailLab
            // 
            this._retailLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._retailLab.ContextMenuStrip = this._textBoxMenu;
            this._retailLab.Location = new System.Drawing.Point(128, 432);
            this._retailLab.MaxValue = new decimal(new int[] {
            1999999999,
            0,
            0,
            131072});
            this._retailLab.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._retailLab.Name = "_retailLab";
            this._retailLab.NumDecPlaces = 2;
            this._retailLab.NumDigits = 10;
            this._retailLab.ReadOnlyStyle = Core.UI.Extended.CalcBoxReadOnlyStyle.Window;
            this._retailLab.Size = new System.Drawing.Size(128, 24);
            this._retailLab.TabIndex = 22;
            this._retailLab.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._retailLab.ValueChanged += new System.EventHandler(this._retailLab_ValueChanged);
            this._retailLab.Leave += new System.EventHandler(this._retailLab_Leave);
            // 
            // _print
            // 
            this._print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._print.ContextMenu = this._emptyMenu;
            this._print.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._print.Location = new System.Drawing.Point(564, 491);
            this._print.Name = "_print";
            this._print.Size = new System.Drawing.Size(75, 23);
            this._print.TabIndex = 35;
            this._print.Text = "Print...";
            this._print.Click += new System.EventHandler(this._print_Click);
            // 
            // ItemActivity
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(1, 1);
            this.ContextMenu = this._emptyMenu;
            this.Controls.Add(this._print);
            this.Controls.Add(this._retailLab);
            this.Controls.Add(this._mat);
            this.Controls.Add(this._labArrow);
            this.Controls.Add(this._matArrow);
            this.Controls.Add(this._actTabs);
            this.Controls.Add(this._equalsLine);
            this.Controls.Add(this._matExp);
            this.Controls.Add(this._laborExp);
            this.Controls.Add(this._replacePrice);
            this.Controls.Add(this._equipment);
            this.Controls.Add(this._marketConditions);
            this.Controls.Add(this._replacePriceLbl);
            this.Controls.Add(this._marketConditionsLbl);
            this.Controls.Add(this._retailLaborLbl);
            this.Controls.Add(this._equipmentLbl);
            this.Controls.Add(this._materialLbl);
            this.Controls.Add(this._assemblyGrp);
            this.Controls.Add(this._phase);
            this.Controls.Add(this._phaseLbl);
            this.Controls.Add(this._type);
            this.Controls.Add(this._typeLbl);
            this.Controls.Add(this._activity);
            this.Controls.Add(this._activityLbl);
            this.Controls.Add(this._title);
            this.Name = "ItemActivity";
            this.Size = new System.Drawing.Size(644, 516);
            this.Controls.SetChildIndex(this._title, 0);
            this.Controls.SetChildIndex(this._activityLbl, 0);
            this.Controls.SetChildIndex(this._activity, 0);
            this.Controls.SetChildIndex(this._typeLbl, 0);
            this.Controls.SetChildIndex(this._type, 0);
            this.Controls.SetChildIndex(this._phaseLbl, 0);
            this.Controls.SetChildIndex(this._phase, 0);
            this.Controls.SetChildIndex(this._assemblyGrp, 0);
            this.Controls.SetChildIndex(this._materialLbl, 0);
            this.Controls.SetChildIndex(this._equipmentLbl, 0);
            this.Controls.SetChildIndex(this._retailLaborLbl, 0);
            this.Controls.SetChildIndex(this._marketConditionsLbl, 0);
            this.Controls.SetChildIndex(this._replacePriceLbl, 0);
            this.Controls.SetChildIndex(this._marketConditions, 0);
            this.Controls.SetChildIndex(this._equipment, 0);
            this.Controls.SetChildIndex(this._replacePrice, 0);
            this.Controls.SetChildIndex(this._laborExp, 0);
            this.Controls.SetChildIndex(this._matExp, 0);
            this.Controls.SetChildIndex(this._equalsLine, 0);
            this.Controls.SetChildIndex(this._actTabs, 0);
            this.Controls.SetChildIndex(this._matArrow, 0);
            this.Controls.SetChildIndex(this._labArrow, 0);
            this.Controls.SetChildIndex(this._mat, 0);
            this.Controls.SetChildIndex(this._retailLab, 0);
            this.Controls.SetChildIndex(this._print, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this._assemblyGrp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._asmTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._asmView)).EndInit();
            this._actTabs.ResumeLayout(false);
            this._definition.ResumeLayout(false);
            this._definitionFieldTableWrapper.ResumeLayout(false);
            this._definitionFieldTableWrapper.PerformLayout();
            this._definitionFieldTable.ResumeLayout(false);
            this._definitionFieldTable.PerformLayout();
            this._sptEvents.ResumeLayout(false);
            this._sptEvents.PerformLayout();
            this._asmInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cmp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spt)).EndInit();
            this._salesTaxes.ResumeLayout(false);
            this._salesTaxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._taxTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._taxView)).EndInit();
            this._matExp.ResumeLayout(false);
            this._matExp.PerformLayout();
            this._laborExp.ResumeLayout(false);
            this._laborExp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
