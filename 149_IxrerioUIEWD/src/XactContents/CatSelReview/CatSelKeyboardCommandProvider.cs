/*
 * Supplies keyboard commands for a Telerik grid on the category-selection review screen. With the
 * shortcut modifier held, G yields a command that sends a GoToShortcutMessage through the
 * messenger of the presenter's estimate. Delete yields an empty command list, and every other key
 * falls through to the default provider.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using Core.Sys;

using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.XactContents.Messages;

using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
	public class CatSelKeyboardCommandProvider : DefaultKeyboardCommandProvider
	{
		public CatSelKeyboardCommandProvider([NotNull] GridViewDataControl grid, [NotNull] CatSelReviewPresenter presenter) : base(grid) 
		{
			_presenter = presenter;
			GoToShortcutCommand = new RelayCommand(GoToShortcutCommandHandler);
		}

		CatSelReviewPresenter _presenter;
		ICommand GoToShortcutCommand;

		void GoToShortcutCommandHandler()
		{
			// The messenger is looked up on each invocation from the presenter's current EdPl.ED.
			EstimateMessenger.GetMessenger(_presenter.EdPl.ED).Send(new GoToShortcutMessage());
		}

		public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
		{
			var commands = new List<ICommand>();

			if (KeyboardModifiers.IsShortcutKeyDown && key == Key.G)
			{
				commands.Add(GoToShortcutCommand);
			}

			// Delete we want to disable . . .
			if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.None) &&  key == Key.Delete)
			{
				// return an empty list of commands . . . disables Delete
				return commands;
			}

			// Any command collected here replaces the default commands for the key instead of
			// being added to them.
			if (commands.Count > 0)
			{
				return commands;
			}

			return base.ProvideCommandsForKey(key);
		}
	}
}
