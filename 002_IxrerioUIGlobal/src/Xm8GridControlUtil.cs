/*
 * Saves and restores the column layout of a Telerik RadGridView. GetColumnAttributes records each
 * column's visibility, rendered width and sort direction in ColumnAttributes entries, and
 * SetColumnAttributes applies such a list back. Columns are matched by integer IDs from caller
 * callbacks, so both calls need the same ID mapping.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
	public static class Xm8GridControlUtil
	{
		#region Save and Restore Column attribute

		public static List<ColumnAttributes> GetColumnAttributes(RadGridView grid, Func<GridViewColumn, int> GetColID)
		{
			List <ColumnAttributes>  ret = new List<ColumnAttributes>();
		    int colID;
			ColumnAttributes ca;
            foreach (GridViewColumn column in grid.Columns)
            {
                colID = GetColID.Invoke(column);
                // A negative ID leaves the column out of the saved list.
                if (colID >= 0)
                {
					#region Create class, add to list

					// ActualWidth is the rendered width, so an auto or star column is saved as a
					// fixed pixel value.
					ca = new ColumnAttributes(){ColumnID = colID, Visible = column.IsVisible, Width = column.ActualWidth};
					switch (column.SortingState)
                    {
                        case SortingState.Ascending:
                            ca.IsSorted = true;
							ca.SortAsc = true;
							break;
                        case SortingState.Descending:
							ca.IsSorted = true;
							ca.SortAsc = false;
							break;
						default:
							// SortAsc keeps its default value here; restore ignores it when
							// IsSorted is false.
							ca.IsSorted = false;
							break;
					}

					ret.Add(ca);

					#endregion
                }
            }
			return ret;
		}

		public static void SetColumnAttributes(List<ColumnAttributes> columnAttributeses, Func<int, GridViewColumn> GetColumn)
		{
			GridViewColumn col;
			foreach (ColumnAttributes attributes in columnAttributeses)
			{
				col = GetColumn.Invoke(attributes.ColumnID);
				// IDs that the callback cannot resolve are skipped.
				if (col != null)
				{
					col.IsVisible = attributes.Visible;
					// Restores the saved width as a fixed length.
					col.Width = new GridViewLength(attributes.Width);
					if (attributes.IsSorted)
					{
						col.SortingState = attributes.SortAsc ? SortingState.Ascending : SortingState.Descending;
					}
					else
					{
						col.SortingState = SortingState.None;
					}
				}
			}
		}

		#endregion
	}
}
