/*
 * Declares the contract a grid uses for drag and drop: whether dropped data is allowed, whether
 * rows may be moved or newly attached, and moving or copying rows.
 */
using System.Windows.Forms;
using Xceed.Grid;

namespace Ixrerio.UI.Global
{
    public interface IGridDragDrop
    {
        bool IsMoveAllowed(Row dataRow, IDataObject data);
        bool IsNewAttachAllowed(Row dataRow, IDataObject data);
        void MoveRows(Row dataRow, IDataObject data);
        void CopyRows(DragEventArgs e);

        bool ReadOnly { get; }
        bool CanDrag { get; }
        Row DragRow { get; set; }

        DataObject GetDropObject();

        bool IsDataAllowed(IDataObject data);
        bool IsDropAllowed(IDataObject data);
    }
}
