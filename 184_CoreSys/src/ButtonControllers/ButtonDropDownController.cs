/*
 * Public, concrete form of the drop-down button base. Both constructors pass straight through, and
 * the four-argument one uses a null automation id.
 */
namespace Core.Sys.ButtonControllers
{
    using System;
    using System.Collections.ObjectModel;

    public class ButtonDropDownController : ButtonDropDownBase
    {
        // The form without an automation id, as Core.MP's SmartListModel calls it.
        public ButtonDropDownController(bool isVisible, string name, Action buttonCommand, ObservableCollection<ContextMenuController> menuItems) : this(isVisible, name, buttonCommand, menuItems, null)
        {
        }

        /// <summary>
        /// An id, possibly null, is always passed on, so the base's default automation id never
        /// applies through this class.
        /// </summary>
        public ButtonDropDownController(bool isVisible, string name, Action buttonCommand, ObservableCollection<ContextMenuController> menuItems, string automationID) : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
        }
    }
}
