/*
 * Enums picking a grid cell's editor and mask kind; CellEditorType is what
 * IBaseGridData.GetCellEditorType returns, with TextEdit at zero as its default.
 */
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace XV.UI {
    public enum CellEditorType {
        TextEdit,
        ComboBox,
        SpinButton,
        Custom,
        CheckBox,
        None
    }

    public enum EditorMaskType {
        None,
        Currency,
        Percentage,
        Other
    }

}
