/*
 * A concrete split button whose constructor only forwards to ButtonDropDownBase, so the main
 * action and the menu tree behave exactly as they do there.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class ButtonSplitController : ButtonDropDownBase
    {
        public ButtonSplitController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, [NotNull]ObservableCollection<ContextMenuController> menuItems, string automationID)
            : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
        }
    }
}
