/*
 * Adjusts the Telerik grid's default keyboard handling by taking the command list the base
 * provider returns for a key and editing it. A Tab that would begin editing also commits the
 * current edit. Control or Command with A, F or G replaces the defaults with select-all, the
 * presenter's search dialog, or its go-to command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Core.Sys;

namespace Ixrerio.UI.PaymentTracker
{
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        GridViewDataControl _parentGrid;
        PaymentTrackerFormPresenter _presenter;

        public CustomKeyboardCommandProvider([NotNull] GridViewDataControl grid, PaymentTrackerFormPresenter presenter)
            : base(grid)
        {
            _parentGrid = grid;
            _presenter = presenter;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            var commands = base.ProvideCommandsForKey(key).ToList();
            bool isKeyModifierPressed = PlatformHelpers.IsControlOrCommandPressed();

            // Tab is tested first, so a modified Tab still takes this branch. Contains guarantees
            // at least one entry, so Insert at index 1 stays in range and places CommitEdit right
            // after the first default command.
            if (key == Key.Tab && commands.Contains(RadGridViewCommands.BeginEdit))
            {
                commands.Insert(1, RadGridViewCommands.CommitEdit);
            }
            else if (isKeyModifierPressed)
            {
                if (key == Key.A)
                {
                    // Selection happens here directly, and the empty list means no grid command
                    // runs for this key.
                    commands.Clear();
                    _parentGrid.SelectAll();
                }
                else if (key == Key.F)
                {
                    commands.Clear();
                    commands.Add(_presenter.SearchDialogCommand);
                }
                else if (key == Key.G)
                {
                    commands.Clear();
                    commands.Add(_presenter.GoToCommand);
                }
            }

            return commands;
        }
    }
}
