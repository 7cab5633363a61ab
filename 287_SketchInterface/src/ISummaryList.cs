/*
 * Extends IItemList with disposal, row-selector and delete events, and grouping and summary ID
 * arrays, of which only the selected summary IDs are read-only.
 */
using System;


namespace Sketch.Interface
{

	public interface ISummaryList : IItemList, IDisposable
	{
		event EventHandler RowSelectorClick;

		event EventHandler OnItemDelete;
		int[] CurrentGroupingIDs { get; set; }

		int[] CurrentSelectedSumIDs { get; }

		void ShowRowHeader();
	}
}
