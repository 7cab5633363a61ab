/*
 * Event data holding one untyped object, stored unchecked by the constructor, which handlers must
 * cast before use.
 */
#region Using Directives

using System;

#endregion

namespace Core.UI.WinForms
{
    public class DragLeaveItemEventArgs : EventArgs
    {
        public object DragContainer { get; set; }

        public DragLeaveItemEventArgs(object dragContainer)
        {
            DragContainer = dragContainer;
        }
    }


}
