using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Ixrerio.UI.Reporting
{
    partial class FrmProperty
    {
        private readonly ViewStyle GRID_COLUMN_BORDER_STYLE = new ViewStyle("Style14", null,
            new Font("Microsoft Sans Serif", 8f), "", (StyleOptions)1023, true, false, false,
            HorzAlignment.Default, VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);

        private TabPage _tabCustom;
        private TabPage _tabProperty;
        private TabControl _tabControl;

        private GridControl _propertyGrid2;
        private GridView gridView1;
        private GridColumn gridDescColumn;
        private GridColumn gridValueColumn;
        private GridColumn gridGroupColumn;

        private List<PropertyInfo> _valInfoArray = new List<PropertyInfo>();
        private List<PropertyInfo> _proInfoArray = new List<PropertyInfo>();

        private PersistentRepository persistentRepository1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private PersistentRepository persistentRepository3;
        private GridView gridView2;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private GridControl propertyGrid3;
        private GridColumn grid3DescColumn;
        private GridColumn grid3ValueColumn;
        private GridColumn grid3GroupColumn;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private GridColumn gridIdexColumn;
        private GridColumn grid3IndexColumn;

        private TabPage _tabAdv;
        private GridControl propertyGrid4;
        private PersistentRepository persistentRepository4;
        private GridView gridView3;
        private RepositoryItemTextEdit repositoryItemTextEdit3;
        private GridColumn grid4DescColumn;
        private GridColumn grid4ValueColumn;
        private GridColumn grid4GroupColumn;
        private GridColumn grid4IndexColumn;
        private RepositoryItemColorEdit repositoryItemColorEdit1;
        private RepositoryItemComboBox repositoryComboBox1;
        private const BehaviorOptionsFlags BEHAVIOR_OPTIONS = (BehaviorOptionsFlags)20361558;

        private System.Windows.Forms.ToolTip _toolTip;
        private string _toolTipStr;

        private void InitializeComponent()
        {
            _tabCustom = new TabPage();
            _propertyGrid2 = new GridControl();
            persistentRepository1 = new PersistentRepository();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            repositoryItemButtonEdit1 = new RepositoryItemButtonEdit();
            repositoryItemColorEdit1 = new RepositoryItemColorEdit();
            gridView1 = new GridView();
            gridDescColumn = new GridColumn();
            gridValueColumn = new GridColumn();
            gridGroupColumn = new GridColumn();
            gridIdexColumn = new GridColumn();
            repositoryComboBox1 = new RepositoryItemComboBox();
            _tabProperty = new TabPage();
            propertyGrid3 = new GridControl();
            persistentRepository3 = new PersistentRepository();
            repositoryItemTextEdit2 = new RepositoryItemTextEdit();
            gridView2 = new GridView();
            grid3DescColumn = new GridColumn();
            grid3ValueColumn = new GridColumn();
            grid3GroupColumn = new GridColumn();
            grid3IndexColumn = new GridColumn();
            _tabControl = new TabControl();
            _tabAdv = new TabPage();
            propertyGrid4 = new GridControl();
            persistentRepository4 = new PersistentRepository();
            repositoryItemTextEdit3 = new RepositoryItemTextEdit();
            gridView3 = new GridView();
            grid4DescColumn = new GridColumn();
            grid4ValueColumn = new GridColumn();
            grid4GroupColumn = new GridColumn();
            grid4IndexColumn = new GridColumn();
            _tabCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_propertyGrid2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemColorEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryComboBox1).BeginInit();
            _tabProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)propertyGrid3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
            _tabControl.SuspendLayout();
            _tabAdv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)propertyGrid4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView3).BeginInit();
            SuspendLayout();
            //
            // _tabCustom
            //
            _tabCustom.Controls.Add(_propertyGrid2);
            _tabCustom.Location = new Point(4, 22);
            _tabCustom.Name = "_tabCustom";
            _tabCustom.Size = new Size(168, 387);
            _tabCustom.TabIndex = 1;
            _tabCustom.Text = "Customize";
            _tabCustom.ToolTipText = "Customize";
            _tabCustom.Validating += new System.ComponentModel.CancelEventHandler(tabPage_Validating);
            //
            // _propertyGrid2
            //
            _propertyGrid2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _propertyGrid2.EditorsRepository = persistentRepository1;
            _propertyGrid2.Location = new Point(8, 2);
            _propertyGrid2.MainView = gridView1;
            _propertyGrid2.Name = "_propertyGrid2";
            _propertyGrid2.Size = new Size(163, 370);
            _propertyGrid2.TabIndex = 1;
            _propertyGrid2.MouseLeave += new System.EventHandler(grid_ResetToolTip);
            _propertyGrid2.MouseMove += new MouseEventHandler(grid_MouseMove);
            //
            // persistentRepository1
            //
            persistentRepository1.Items.AddRange(new RepositoryItem[] { repositoryItemTextEdit1, repositoryItemButtonEdit1, repositoryItemColorEdit1 });
            //
            // repositoryItemTextEdit1
            //
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            repositoryItemTextEdit1.Properties.AllowFocused = false;
            repositoryItemTextEdit1.Properties.AutoHeight = false;
            repositoryItemTextEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            //
            // repositoryItemButtonEdit1
            //
            repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            repositoryItemButtonEdit1.Properties.AllowFocused = false;
            repositoryItemButtonEdit1.Properties.AutoHeight = false;
            repositoryItemButtonEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            repositoryItemButtonEdit1.Properties.Buttons.Add(new EditorButton("", false, (ButtonPredefines)1, null, -1,
                HorizontalAlignment.Center, new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0),
                SystemColors.WindowText, Color.Empty, BorderStyles.Style3D));
            repositoryItemButtonEdit1.Properties.ButtonsBorderStyle = BorderStyles.Style3D;
            repositoryItemButtonEdit1.ButtonClick += new ButtonClickEventHandler(repositoryItemButtonEdit1_ButtonClick);
            //
            // repositoryItemColorEdit1
            //
            repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            repositoryItemColorEdit1.Properties.AllowFocused = false;
            repositoryItemColorEdit1.Properties.AutoHeight = false;
            repositoryItemColorEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            repositoryItemColorEdit1.Properties.Buttons.Add(new EditorButton("", false, (ButtonPredefines)(-1), null, -1,
                HorizontalAlignment.Center, new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0),
                SystemColors.WindowText, Color.Empty, BorderStyles.HotFlat));
            repositoryItemColorEdit1.Properties.ButtonsBorderStyle = BorderStyles.HotFlat;
            //
            // gridView1
            //
            gridView1.BehaviorOptions = BEHAVIOR_OPTIONS;
            gridView1.BorderStyle = (ViewBorderStyle)3;
            gridView1.Columns.AddRange(new GridColumn[] { gridDescColumn, gridValueColumn, gridGroupColumn, gridIdexColumn });
            gridView1.DefaultEdit = repositoryItemTextEdit1;
            gridView1.DisabledBackColor = SystemColors.Control;
            gridView1.GroupFormat = "{1}";
            gridView1.Name = "gridView1";
            gridView1.SelectionAnchorRowHandle = -999999;
            gridView1.ViewOptions = (ViewOptionsFlags)14470;
            gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            gridView1.InvalidValueException += new InvalidValueExceptionEventHandler(gridView_InvalidValueException);
            gridView1.ShowGridMenu += new GridMenuEventHandler(ShowGridMenu);
            gridView1.ShownEditor += new System.EventHandler(gridView_ShownEditor);
            gridView1.CustomRowCellEdit += new CustomRowCellEditEventHandler(CustomRowCellEdit);
            gridView1.CellValueChanged += new CellValueChangedEventHandler(cellValueChanged);
            //
            // gridDescColumn
            //
            gridDescColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            gridDescColumn.Caption = "Description";
            gridDescColumn.Name = "gridDescColumn";
            gridDescColumn.Options = (ColumnOptions)44;
            gridDescColumn.VisibleIndex = 0;
            //
            // gridValueColumn
            //
            gridValueColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            gridValueColumn.Caption = "Value";
            gridValueColumn.Name = "gridValueColumn";
            gridValueColumn.Options = (ColumnOptions)140;
            gridValueColumn.VisibleIndex = 1;
            //
            // gridGroupColumn
            //
            gridGroupColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            gridGroupColumn.Caption = "Category";
            gridGroupColumn.GroupIndex = 0;
            gridGroupColumn.Name = "gridGroupColumn";
            gridGroupColumn.Options = (ColumnOptions)157;
            //
            // gridIdexColumn
            //
            gridIdexColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            gridIdexColumn.Caption = "Index";
            gridIdexColumn.Name = "gridIdexColumn";
            gridIdexColumn.Options = (ColumnOptions)12;
            //
            // repositoryComboBox1
            //
            repositoryComboBox1.Name = "repositoryComboBox1";
            repositoryComboBox1.Properties.AllowFocused = false;
            repositoryComboBox1.Properties.Buttons.Add(new EditorButton((ButtonPredefines)(-1)));
            repositoryComboBox1.Properties.ButtonsBorderStyle = BorderStyles.HotFlat;
            repositoryComboBox1.Properties.UseCtrlScroll = true;
            //
            // _tabProperty
            //
            _tabProperty.Controls.Add(propertyGrid3);
            _tabProperty.Location = new Point(4, 22);
            _tabProperty.Name = "_tabProperty";
            _tabProperty.Size = new Size(168, 387);
            _tabProperty.TabIndex = 2;
            _tabProperty.Text = "Property";
            _tabProperty.ToolTipText = "Property";
            _tabProperty.Validating += new System.ComponentModel.CancelEventHandler(tabPage_Validating);
            //
            // propertyGrid3
            //
            propertyGrid3.Dock = DockStyle.Fill;
            propertyGrid3.EditorsRepository = persistentRepository3;
            propertyGrid3.Location = new Point(0, 0);
            propertyGrid3.MainView = gridView2;
            propertyGrid3.Name = "propertyGrid3";
            propertyGrid3.Size = new Size(168, 387);
            propertyGrid3.TabIndex = 2;
            propertyGrid3.MouseLeave += new System.EventHandler(grid_ResetToolTip);
            propertyGrid3.MouseMove += new MouseEventHandler(grid_MouseMove);
            //
            // persistentRepository3
            //
            persistentRepository3.Items.AddRange(new RepositoryItem[] { repositoryItemTextEdit2 });
            //
            // repositoryItemTextEdit2
            //
            repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            repositoryItemTextEdit2.Properties.AllowFocused = false;
            repositoryItemTextEdit2.Properties.AutoHeight = false;
            repositoryItemTextEdit2.Properties.BorderStyle = BorderStyles.NoBorder;
            //
            // gridView2
            //
            gridView2.BehaviorOptions = BEHAVIOR_OPTIONS;
            gridView2.BorderStyle = (ViewBorderStyle)3;
            gridView2.Columns.AddRange(new GridColumn[] { grid3DescColumn, grid3ValueColumn, grid3GroupColumn, grid3IndexColumn });
            gridView2.DefaultEdit = repositoryItemTextEdit2;
            gridView2.DisabledBackColor = SystemColors.Control;
            gridView2.GroupFormat = "{1}";
            gridView2.Name = "gridView2";
            gridView2.SelectionAnchorRowHandle = -999999;
            gridView2.VertScrollTipFieldName = null;
            gridView2.ViewOptions = (ViewOptionsFlags)14470;
            gridView2.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            gridView2.InvalidValueException += new InvalidValueExceptionEventHandler(gridView_InvalidValueException);
            gridView2.ShowGridMenu += new GridMenuEventHandler(ShowGridMenu);
            gridView2.ShownEditor += new System.EventHandler(gridView_ShownEditor);
            gridView2.CustomRowCellEdit += new CustomRowCellEditEventHandler(CustomRowCellEdit);
            gridView2.CellValueChanged += new CellValueChangedEventHandler(cellValueChanged);
            //
            // grid3DescColumn
            //
            grid3DescColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid3DescColumn.Caption = "Description";
            grid3DescColumn.Name = "grid3DescColumn";
            grid3DescColumn.Options = (ColumnOptions)44;
            grid3DescColumn.VisibleIndex = 0;
            //
            // grid3ValueColumn
            //
            grid3ValueColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid3ValueColumn.Caption = "Value";
            grid3ValueColumn.Name = "grid3ValueColumn";
            grid3ValueColumn.Options = (ColumnOptions)140;
            grid3ValueColumn.VisibleIndex = 1;
            //
            // grid3GroupColumn
            //
            grid3GroupColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid3GroupColumn.Caption = "Category";
            grid3GroupColumn.GroupIndex = 0;
            grid3GroupColumn.Name = "grid3GroupColumn";
            grid3GroupColumn.Options = (ColumnOptions)157;
            //
            // grid3IndexColumn
            //
            grid3IndexColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid3IndexColumn.Caption = "Index";
            grid3IndexColumn.Name = "grid3IndexColumn";
            grid3IndexColumn.Options = (ColumnOptions)12;
            //
            // _tabControl
            //
            _tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tabControl.Controls.Add(_tabProperty);
            _tabControl.Controls.Add(_tabAdv);
            _tabControl.ItemSize = new Size(64, 18);
            _tabControl.Location = new Point(0, 0);
            _tabControl.Name = "_tabControl";
            _tabControl.SelectedIndex = 0;
            _tabControl.ShowToolTips = true;
            _tabControl.Size = new Size(176, 413);
            _tabControl.TabIndex = 0;
            _tabControl.SelectedIndexChanged += new System.EventHandler(_tabControl_SelectedIndexChanged);
            //
            // _tabAdv
            //
            _tabAdv.Controls.Add(propertyGrid4);
            _tabAdv.Location = new Point(4, 22);
            _tabAdv.Name = "_tabAdv";
            _tabAdv.Size = new Size(168, 387);
            _tabAdv.TabIndex = 3;
            _tabAdv.Text = "Advanced";
            _tabAdv.ToolTipText = "Advanced";
            _tabAdv.Validating += new System.ComponentModel.CancelEventHandler(tabPage_Validating);
            //
            // propertyGrid4
            //
            propertyGrid4.Dock = DockStyle.Fill;
            propertyGrid4.EditorsRepository = persistentRepository4;
            propertyGrid4.Location = new Point(0, 0);
            propertyGrid4.MainView = gridView3;
            propertyGrid4.Name = "propertyGrid4";
            propertyGrid4.Size = new Size(168, 387);
            propertyGrid4.TabIndex = 3;
            propertyGrid4.MouseLeave += new System.EventHandler(grid_ResetToolTip);
            propertyGrid4.MouseMove += new MouseEventHandler(grid_MouseMove);
            //
            // persistentRepository4
            //
            persistentRepository4.Items.AddRange(new RepositoryItem[] { repositoryItemTextEdit3 });
            //
            // repositoryItemTextEdit3
            //
            repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            repositoryItemTextEdit3.Properties.AllowFocused = false;
            repositoryItemTextEdit3.Properties.AutoHeight = false;
            repositoryItemTextEdit3.Properties.BorderStyle = BorderStyles.NoBorder;
            //
            // gridView3
            //
            gridView3.BehaviorOptions = BEHAVIOR_OPTIONS;
            gridView3.BorderStyle = (ViewBorderStyle)3;
            gridView3.Columns.AddRange(new GridColumn[] { grid4DescColumn, grid4ValueColumn, grid4GroupColumn, grid4IndexColumn });
            gridView3.DefaultEdit = repositoryItemTextEdit3;
            gridView3.DisabledBackColor = SystemColors.Control;
            gridView3.GroupFormat = "{1}";
            gridView3.Name = "gridView3";
            gridView3.SelectionAnchorRowHandle = -999999;
            gridView3.ViewOptions = (ViewOptionsFlags)14982;
            gridView3.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            gridView3.InvalidValueException += new InvalidValueExceptionEventHandler(gridView_InvalidValueException);
            gridView3.ShowGridMenu += new GridMenuEventHandler(ShowGridMenu);
            gridView3.ShownEditor += new System.EventHandler(gridView_ShownEditor);
            gridView3.CustomRowCellEdit += new CustomRowCellEditEventHandler(CustomRowCellEdit);
            gridView3.CellValueChanged += new CellValueChangedEventHandler(cellValueChanged);
            //
            // grid4DescColumn
            //
            grid4DescColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid4DescColumn.Caption = "Description";
            grid4DescColumn.Name = "grid4DescColumn";
            grid4DescColumn.Options = (ColumnOptions)12;
            grid4DescColumn.VisibleIndex = 0;
            //
            // grid4ValueColumn
            //
            grid4ValueColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid4ValueColumn.Caption = "Value";
            grid4ValueColumn.Name = "grid4ValueColumn";
            grid4ValueColumn.Options = (ColumnOptions)140;
            grid4ValueColumn.VisibleIndex = 1;
            //
            // grid4GroupColumn
            //
            grid4GroupColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid4GroupColumn.Caption = "Category";
            grid4GroupColumn.GroupIndex = 0;
            grid4GroupColumn.Name = "grid4GroupColumn";
            grid4GroupColumn.Options = (ColumnOptions)157;
            //
            // grid4IndexColumn
            //
            grid4IndexColumn.BorderStyle = GRID_COLUMN_BORDER_STYLE;
            grid4IndexColumn.Caption = "Index";
            grid4IndexColumn.Name = "grid4IndexColumn";
            grid4IndexColumn.Options = (ColumnOptions)12;
            //
            // FrmProperty
            //
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(176, 413);
            this.Controls.Add(_tabControl);
            this.MinimumSize = new Size(184, 150);
            this.Name = "FrmProperty";
            this.Text = "Properties";
            this.Dock = DockStyle.Fill;
            _tabCustom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_propertyGrid2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemColorEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryComboBox1).EndInit();
            _tabProperty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)propertyGrid3).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
            _tabControl.ResumeLayout(false);
            _tabAdv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)propertyGrid4).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit3).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView3).EndInit();
            ResumeLayout(false);
        }
    }
}
