/*
 * Describes one menu or toolbar entry: its message ID, text, icon, hotkey, tooltip and sub-menu
 * tag.
 */
using Sketch.Utils;
using System.Collections.Generic;

namespace Sketch.Interface
{
    public interface IMenuItem 
    {
	    MESSAGE_ID Msg { get; }

	    /// <summary>
	    /// Entries may nest: each sub-item is itself an IMenuItem.
	    /// </summary>
	    IReadOnlyList<IMenuItem> SubItems { get; }
	
	    string SubMenuText { get; }
	    string IconSource { get; }
        string MenuText { get; }
        string HotKeyText { get; set; }
        string ToolTip { get; }
        /// <summary>
        /// Picks how the entry renders, such as split, dropdown or radio.
        /// </summary>
        ButtonType BtnType { get; }
        bool IsDefault { get; set; }
        ISubMenuItemTag SubTag { get; }
    }
}
