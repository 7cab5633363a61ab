/*
 * Event data for moving an item, built either from a target index or from a shift type.
 */
#region Using Directives

using System;
using Core.Data.Estimation;

#endregion

namespace Core.UI.WinForms
{


    public class DragMoveItemEventArgs : EventArgs
    {
        public int MoveToIndex;
        public ItemShiftType ShiftType;
        public bool Keyboard;

        public DragMoveItemEventArgs(int moveToIndex)
        {
            MoveToIndex = moveToIndex;
        }

        /// <summary>
        /// Only this constructor sets Keyboard, leaving MoveToIndex at 0; the index constructor
        /// leaves ShiftType at its default value.
        /// </summary>
        public DragMoveItemEventArgs(ItemShiftType type)
        {
            ShiftType = type;
            Keyboard = true;
        }
    }
}
