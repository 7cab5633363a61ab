/*
 * Event arguments for a finished smart list, carrying the selected rows and a none-selected flag
 * that defaults to false.
 */
using System.Collections.Generic;
using Core.Sys.MVVM;

namespace Core.Data
{
	public class SmartListFinishedEventArgs<T> : ViewModelBaseEventArgs where T : ISmartListRow
	{
		public SmartListFinishedEventArgs(IEnumerable<T> selectedRows, bool wasNoneSelected = false)
		{
			SelectedRows = selectedRows;
			WasNoneSelected = wasNoneSelected;
		}

		public bool WasNoneSelected { get; private set; }
		public IEnumerable<T> SelectedRows { get; private set; }
	}
}
