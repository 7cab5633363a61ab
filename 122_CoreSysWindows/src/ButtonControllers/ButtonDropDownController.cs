/*
 * A concrete drop-down button that passes its arguments unchanged to ButtonDropDownBase, which
 * wires the menu tree and closes the drop-down when a leaf command runs.
 */
using System;
using System.Collections.ObjectModel;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ButtonDropDownController : ButtonDropDownBase
    {
        public ButtonDropDownController(bool isVisible, string name, Action buttonCommand, ObservableCollection<ContextMenuController> menuItems, string automationID)
            : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
        }
    }
}
