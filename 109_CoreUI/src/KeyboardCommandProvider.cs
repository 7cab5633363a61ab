/*
 * Lets a Telerik grid use custom commands for a key pressed with the modifier keys held at that
 * moment, and falls back to the base provider's default commands when no custom mapping matches.
 * AddKeyCommand registers or overwrites a mapping, and Remove deletes one only when the given
 * command is the one stored.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys;
using Telerik.Windows.Controls.GridView;

namespace Core.UI 
{
    public class KeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        [NotNull]
        readonly Dictionary<ModifierKeys, Dictionary<Key, ICommand>> _keyToCommands;

        public KeyboardCommandProvider(GridViewDataControl dataControl)
            : base(dataControl)
        {
            _keyToCommands = new Dictionary<ModifierKeys, Dictionary<Key, ICommand>>();
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            List<ICommand> commands = new List<ICommand>();
            // Keyboard.Modifiers is read when the grid asks, and the flag value must match
            // exactly: with Ctrl+Shift held, a mapping stored under Control alone does not match.
            if (_keyToCommands.ContainsKey(Keyboard.Modifiers) && _keyToCommands[Keyboard.Modifiers].ContainsKey(key))
            {
                commands.Add(_keyToCommands[Keyboard.Modifiers][key]);
                // Returning here replaces the base defaults for this key rather than merging with
                // them.
                return commands;
            }
            return base.ProvideCommandsForKey(key);
        }
        public void AddKeyCommand(ModifierKeys modifiers, Key key, ICommand command)
        {
            if (!_keyToCommands.ContainsKey(modifiers))
            {
                _keyToCommands.Add(modifiers, new Dictionary<Key, ICommand>());
            }

            // A second call for the same modifiers and key overwrites the earlier command, so each
            // pair holds at most one command.
            if (!_keyToCommands[modifiers].ContainsKey(key))
            {
                _keyToCommands[modifiers].Add(key, null);
            }
            _keyToCommands[modifiers][key] = command;
        }
        public void Remove(ModifierKeys modifiers, Key key, ICommand command)
        {
            // The != on an ICommand interface compares references, so if another command has since
            // overwritten the mapping, it stays in place.
            if (!_keyToCommands.ContainsKey(modifiers) || !_keyToCommands[modifiers].ContainsKey(key) ||
                _keyToCommands[modifiers][key] != command) return;

            _keyToCommands[modifiers].Remove(key);
        }
    }
}
