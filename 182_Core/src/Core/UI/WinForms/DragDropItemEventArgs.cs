/*
 * Event data pairing the dropped IDataObject with an integer index; the constructor stores both
 * unchecked in public, writable fields.
 */
#region Using Directives
using System;
using System.Windows.Forms;

#endregion

namespace Core.UI.WinForms
{
    public class DragDropItemEventArgs : EventArgs
    {
        public IDataObject  DragData;
        public int DragDropIndex;

        public DragDropItemEventArgs(IDataObject   dragData, int dragDropIndex)
        {
            DragData = dragData;
            DragDropIndex = dragDropIndex;
        }
    }


}
