/*
 * Concrete split button: the drop-down base with no added behaviour, taking an explicit automation
 * id and passing every argument through.
 */
namespace Core.Sys.ButtonControllers
{
    using JetBrains.Annotations;
    using System;
    using System.Collections.ObjectModel;

    public class ButtonSplitController : ButtonDropDownBase
    {
        public ButtonSplitController(bool isVisible, [NotNull] string name, [NotNull] Action buttonCommand, [NotNull] ObservableCollection<ContextMenuController> menuItems, string automationID) : base(isVisible, name, buttonCommand, menuItems, automationID)
        {
        }
    }
}
