/*
 * Describes one entry of the backstage menu, with nested entries in Children. Its command wraps
 * the given handler together with a fixed parameter. Available has no field of its own: it reads
 * and writes the command's enabled state, so disabling the item and disabling its command are the
 * same thing.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.EW.Presenter
{
	/// <summary>
	/// An entry of the backstage menu.
	/// </summary>
	public class BackstageItem
	{
		public BackstageItem([CanBeNull] string header, [NotNull] Action<object> onCommand, [CanBeNull] object commandParameter)
		{
			Header = header;
			// The command always runs onCommand with commandParameter and ignores whatever
			// parameter the UI passes to Execute.
			Command = new BackstageRelayCommand<object>(onCommand, commandParameter);
			// Setting Available here enables the command, so every new item starts enabled.
			Available = true;
			AvailableVisibility = true;
			Children = new ObservableCollection<BackstageItem>();
		}

		public bool IsSelectable { get; set; }

		public bool IsDefault { get; set; }

		public bool IsGroupSeparator { get; set; }

		[CanBeNull]
		public string Icon { get; set; }

		public bool CloseOnClick { get; set; }

		public bool AvailableVisibility { get; set; }

		public bool Available
		{
			get
			{
				return Command.IsEnabled;
			}
			set
			{
				Command.IsEnabled = value;
			}
		}

		[CanBeNull]
		public string Header { get; set; }

		[NotNull]
		public RelayCommandBase Command { get; private set; }

		[NotNull]
		public ObservableCollection<BackstageItem> Children { get; set; }
	}
}
