/*
 * Searches a copy of the row list cyclically, in either direction, starting next to the last
 * match. A row matches when its category code, selector, description, unit price (plain or
 * currency format) or quantity contains the search text, ignoring case. A hit is remembered and
 * passed to OnRowSelect; a miss shows a warning and restarts the next search from the ends.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model
{
	public class LinPadFindModel : IModel
	{
		private ObservableCollection<IQuickEntryRow> _transferItems;
		public bool DialogAccepted { get; internal set; }
		public Action<string> AddToSearchTerms;
		public Action<string> ShowWarningMessage;
		public Action<int> OnRowSelect;

		public LinPadFindModel(ObservableCollection<IQuickEntryRow> transferItems, Action<int> onRowSelect)
		{
			// A copy, so rows later added to or removed from the source are not searched.
			_transferItems = new ObservableCollection<IQuickEntryRow>(transferItems);
			// -1 means no previous match: forward search then starts at row 0, backward at the
			// last row.
			_lastFindRow = -1;
			OnRowSelect = onRowSelect;
		}

		int _lastFindRow;
		public void Search(string str, bool forward)
		{
			string findstr = str.ToLower();
			if (null != AddToSearchTerms)
				AddToSearchTerms(findstr);

			bool found = false;

			//search the list, start at last found row + 1
			int row = _lastFindRow;

			// Visits each row at most once. Example: five rows, last match 3, forward visits 4, 0,
			// 1, 2, then 3 itself last. An empty list runs no loop and reports not found.
			for (int i = 0; i < _transferItems.Count; i++)
			{
				if (forward)
				{
					row += 1;
					if (row == _transferItems.Count) row = 0;
				}
				else
				{
					row -= 1;
					if (row < 0) row = _transferItems.Count - 1;
				}

				var item = _transferItems[row];
				if (item.Category != null &&
					item.Category.DisplayCode.IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) != -1)
				{
					_lastFindRow = row;
					found = true;
					break;
				}

				if (item.Selector != null &&
					item.Selector.DisplaySelector.IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) != -1)
				{
					_lastFindRow = row;
					found = true;
					break;
				}

				if (item.Description != null &&
					item.Description.IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) != -1)
				{
					_lastFindRow = row;
					found = true;
					break;
				}

				// The price is tried as plain text and in the current culture's currency format
				// before quantity is tried.
				if (item.UnitPrice.ToString().IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) == -1 
					&& string.Format("{0:c}", item.UnitPrice).IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) == -1)
				{
					if(item.Quantity.ToString().IndexOf(findstr, StringComparison.CurrentCultureIgnoreCase) == -1)
						continue;
				}
				_lastFindRow = row;
				found = true;
				break;
			}
			if (!found)
			{
				// Reset so the next search starts again from the first or last row.
				_lastFindRow = -1;
				if (null != ShowWarningMessage)
				ShowWarningMessage(RS._0_CANNOT_BE_FOUND(findstr));
			}
			else
			{
				if (null != OnRowSelect) OnRowSelect(_lastFindRow);
			}
		}
	}
}
