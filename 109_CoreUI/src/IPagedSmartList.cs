using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;

namespace Core.UI
{
	/// <summary>
	/// A paged smart list (Core.UI.WPF's PagedSmartList) as LanguageReplacer sees it: its name, its
	/// grid columns and the buttons and menu items whose texts it translates.
	/// </summary>
	public interface IPagedSmartList
	{
		string Name { get; }
		ObservableCollection<GridViewColumn> Columns { get; }
		List<FrameworkElement> Buttons { get; }
		List<FrameworkElement> SearchBarButtons { get; }
		IList ContextMenuItems { get; }
	}
}
