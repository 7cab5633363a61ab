/*
 * Exposes what printing a data grid needs: its columns, items, header visibility, Telerik grouping
 * state, and lookup of ancestor elements.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Data;

namespace Core.UI
{
	public interface IDataGridPrintInfoProvider
	{
		IEnumerable<IDataGridColumnPrintInfoProvider> Columns { get; }

		IList Items { get; }

		bool ShowColumnHeaders { get; }

		GroupDescriptorCollection GroupDescriptors { get; }

		ReadOnlyObservableCollection<object> Groups { get; }

		T ParentOfType<T>() where T : DependencyObject;
	}
}
