/*
 * Describes one grid column for printing: its layout, visibility, header, display order and each
 * row's value.
 */
using System.Windows;

namespace Core.UI
{
	public interface IDataGridColumnPrintInfoProvider
	{
		string UniqueName { get; }

		bool IsResizable { get; }

		bool IsVisible { get; }

		double ActualWidth { get; }

		double MinWidth { get; }

		TextAlignment TextAlignment { get; }

		object Header { get; }

		int DisplayIndex { get; }

		object GetValueForItem(object item);
	}
}
