/*
 * Holds a list of Telerik menu items for event handlers to fill; it starts as an empty list.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.DataGrid
{
    public class ContextMenuOpeningEventArgs : EventArgs
    {
        public ContextMenuOpeningEventArgs()
        {
            MenuItems = new List<RadMenuItem>();
        }

        public List<RadMenuItem> MenuItems { get; set; }
    }
}
