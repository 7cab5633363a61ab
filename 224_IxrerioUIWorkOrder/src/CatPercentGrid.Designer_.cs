/*
 * Builds the grid: a GridControl fills the user control, and its single GridView shows four
 * columns bound to the Checked, Code, Desc and Percent fields. A text editor is the view's default
 * editor, and a check editor serves the first column. Value changes and editor validation go to
 * the _textEdit_ValueChanging, _checkEdit_ValueChanging and _gridView_ValidatingEditor handlers.
 */
#region Using Directives
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
#endregion

namespace Ixrerio.UI.WorkOrder
{
    public partial class CatPercentGrid
    {
        #region Private Fields
        private GridControl _grid;
        private PersistentRepository _persistentRepository;
        private GridView _gridView;

        private RepositoryItemTextEdit _textEdit;
        private GridColumn _colCheck;
        private RepositoryItemCheckEdit _checkEdit;
        private GridColumn _colCode;
        private GridColumn _colDesc;
        private GridColumn _colPercent;
        #endregion

        #region Component Initialization

        /// <summary>
        /// Each component gets BeginInit before its properties are set and EndInit only after all
        /// wiring is done, so the grid applies the settings together.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CatPercentGrid));
            ColumnFilterInfo checkFilterInfo = new ColumnFilterInfo();
            ColumnFilterInfo codeFilterInfo = new ColumnFilterInfo();
            ColumnFilterInfo descFilterInfo = new ColumnFilterInfo();
            ColumnFilterInfo percentFilterInfo = new ColumnFilterInfo();
            _grid = new GridControl();
            _persistentRepository = new PersistentRepository();
            _textEdit = new RepositoryItemTextEdit();
            _checkEdit = new RepositoryItemCheckEdit();
            _gridView = new GridView();
            _colCheck = new GridColumn();
            _colCode = new GridColumn();
            _colDesc = new GridColumn();
            _colPercent = new GridColumn();
            ((ISupportInitialize)(_grid)).BeginInit();
            ((ISupportInitialize)(_textEdit)).BeginInit();
            ((ISupportInitialize)(_checkEdit)).BeginInit();
            ((ISupportInitialize)(_gridView)).BeginInit();
            SuspendLayout();

            // 
            // _grid
            // 
            _grid.Dock = DockStyle.Fill;
            _grid.EditorsRepository = _persistentRepository;
            _grid.Location = new Point(0, 0);
            _grid.MainView = _gridView;
            _grid.Name = "_grid";
            _grid.Size = new Size(435, 312);
            _grid.TabIndex = 0;
            _grid.XPThemeSupport = (XPThemeSupport)1;

            // 
            // _persistentRepository
            // 
            _persistentRepository.Items.AddRange(new RepositoryItem[] { _textEdit, _checkEdit });

            // 
            // _textEdit
            // 
            _textEdit.Name = "_textEdit";
            _textEdit.Properties.AllowFocused = false;
            _textEdit.Properties.AutoHeight = false;
            _textEdit.Properties.BorderSides = BorderSide.All;
            _textEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            _textEdit.Properties.CharacterCasing = CharacterCasing.Normal;
            _textEdit.Properties.MaskData.MaskType = MaskType.None;
            _textEdit.Properties.Style = new ViewStyle("ControlStyle", "BaseEdit", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText);
            _textEdit.Properties.TextEditStyle = TextEditStyles.Standard;
            _textEdit.Properties.XPThemeSupport = (XPThemeSupport)2;
            _textEdit.ValueChanging += new ChangingEventHandler(_textEdit_ValueChanging);

            // 
            // _checkEdit
            // 
            _checkEdit.Name = "_checkEdit";
            _checkEdit.Properties.AllowFocused = false;
            _checkEdit.Properties.AutoHeight = false;
            _checkEdit.Properties.BorderSides = BorderSide.All;
            _checkEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            _checkEdit.Properties.CheckAlign = (CheckAlignStyles)1;
            _checkEdit.Properties.CheckStyle = unchecked((CheckStyles)(-2));
            _checkEdit.Properties.NullStyle = StyleIndeterminate.Grayed;
            _checkEdit.Properties.Style = new ViewStyle("ControlStyle", "BaseEdit", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText);
            _checkEdit.Properties.XPThemeSupport = (XPThemeSupport)2;
            _checkEdit.ValueChanging += new ChangingEventHandler(_checkEdit_ValueChanging);

            // 
            // _gridView
            // 
            _gridView.BehaviorOptions = (BehaviorOptionsFlags)3554646;
            _gridView.BorderStyle = (ViewBorderStyle)4;
            _gridView.Columns.AddRange(new GridColumn[] { _colCheck, _colCode, _colDesc, _colPercent });
            _gridView.DefaultEdit = _textEdit;
            _gridView.DisabledBackColor = SystemColors.Control;
            _gridView.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            _gridView.GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
            _gridView.GroupRowHeight = 12;
            _gridView.HorzScrollVisibility = ScrollVisibility.Auto;
            _gridView.MenuOptions = MenuOptionsFlags.None;
            _gridView.Name = "_gridView";
            _gridView.SelectionAnchorRowHandle = -999999;
            _gridView.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedRow;
            _gridView.VertScrollVisibility = ScrollVisibility.Auto;
            _gridView.ViewOptions = (ViewOptionsFlags)14470;
            _gridView.ValidatingEditor += new ValidatingEditorEventHandler(_gridView_ValidatingEditor);

            // 
            // _colCheck
            //
            _colCheck.BorderStyle = new ViewStyle("Style26", null, new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            _colCheck.Caption = "Incl.";
            _colCheck.ColumnEdit = _checkEdit;
            _colCheck.FieldName = "Checked";
            _colCheck.FilterInfo = checkFilterInfo;
            _colCheck.FormatType = FormatTypeEnum.None;
            _colCheck.Name = "_colCheck";
            _colCheck.Options = (ColumnOptions)465;
            _colCheck.SortOrder = ColumnSortOrder.None;
            _colCheck.VisibleIndex = 0;
            _colCheck.Width = 40;

            // 
            // _colCode
            // 
            _colCode.BorderStyle = new ViewStyle("Style27", null, new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            _colCode.Caption = "Code";
            _colCode.FieldName = "Code";
            _colCode.FilterInfo = codeFilterInfo;
            _colCode.FormatType = FormatTypeEnum.None;
            _colCode.MinWidth = 30;
            _colCode.Name = "_colCode";
            _colCode.Options = (ColumnOptions)336;
            _colCode.SortOrder = ColumnSortOrder.None;
            _colCode.VisibleIndex = 1;
            _colCode.Width = 44;

            // 
            // _colDesc
            // 
            _colDesc.BorderStyle = new ViewStyle("Style28", null, new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            _colDesc.Caption = "Description";
            _colDesc.FieldName = "Desc";
            _colDesc.FilterInfo = descFilterInfo;
            _colDesc.FormatType = FormatTypeEnum.None;
            _colDesc.MinWidth = 35;
            _colDesc.Name = "_colDesc";
            _colDesc.Options = (ColumnOptions)280;
            _colDesc.SortOrder = ColumnSortOrder.None;
            _colDesc.VisibleIndex = 2;
            _colDesc.Width = 245;

            // 
            // _colPercent
            // 
            _colPercent.BorderStyle = new ViewStyle("Style29", null, new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", (StyleOptions)1023, true, false, false, HorzAlignment.Default, VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            _colPercent.Caption = "%";
            _colPercent.FieldName = "Percent";
            _colPercent.FilterInfo = percentFilterInfo;
            _colPercent.FormatType = FormatTypeEnum.None;
            _colPercent.MinWidth = 30;
            _colPercent.Name = "_colPercent";
            _colPercent.Options = (ColumnOptions)465;
            _colPercent.SortOrder = ColumnSortOrder.None;
            _colPercent.StyleName = "Style1";
            _colPercent.VisibleIndex = 3;
            _colPercent.Width = 30;

            // 
            // CatPercentGrid
            // 
            Controls.Add(_grid);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "CatPercentGrid";
            Size = new Size(435, 312);

            // End
            ((ISupportInitialize)(_grid)).EndInit();
            ((ISupportInitialize)(_textEdit)).EndInit();
            ((ISupportInitialize)(_checkEdit)).EndInit();
            ((ISupportInitialize)(_gridView)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
