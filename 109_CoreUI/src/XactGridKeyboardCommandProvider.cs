/*
 * Extends the grid's default keyboard command provider. When a key is pressed, it first runs the
 * Execute of that key's entry in the supplied map, if there is one, and then still returns the
 * default commands for the key.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Core.UI
{
	public class XactGridKeyboardCommandProvider : DefaultKeyboardCommandProvider
	{
		private XactGridView _element;
		private Dictionary<Key, CheckAndExecute> _commands;

		public XactGridKeyboardCommandProvider(XactGridView element, Dictionary<Key, CheckAndExecute> commands) : base(element)
		{
			_element = element;
			_commands = commands;
		}

		/// <summary>
		/// The mapped entry runs for its side effect only; it does not replace or suppress the base
		/// commands returned for the same key.
		/// </summary>
		public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
		{
			if (_commands.ContainsKey(key))
			{
				_commands[key].Execute();
			}

			return base.ProvideCommandsForKey(key);
		}
	}
}
