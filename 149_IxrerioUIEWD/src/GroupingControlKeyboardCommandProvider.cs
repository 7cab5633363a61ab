using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;

namespace Ixrerio.UI.EWD {
    /// <summary>
    /// This class overrides the default behavior of CommandProvider for RadTreeListView
    /// </summary>
    public class GroupingControlKeyboardCommandProvider : TreeListViewKeyboardCommandProvider {
        public GroupingControlKeyboardCommandProvider([NotNull] RadTreeListView treeListView) : base(treeListView) { }

        /// <summary>
        /// Provide the commands for a pressed key(
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [NotNull]
        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key) {
            // A null result from the base provider is treated as an empty list, so the key
            // overrides below always work on a list.
            IEnumerable<ICommand> listBaseCommands = base.ProvideCommandsForKey(key);
            List<ICommand> commands = listBaseCommands != null ? listBaseCommands.ToList() : new List<ICommand>();
            // Clear the command list ot F3
            if (key == Key.F3) {
                commands.Clear();
                commands.Add(RadGridViewCommands.BeginEdit);
            }
            
            // Clear the command list ot Enter
            if (key == Key.Return) {
                commands.Clear();
                commands.Add(RadGridViewCommands.ActivateRow);
            }

            // Clear the command list ot F10
            if (key == Key.F10) {
                commands.Clear();
            }

            return commands;
        }
    }
}
