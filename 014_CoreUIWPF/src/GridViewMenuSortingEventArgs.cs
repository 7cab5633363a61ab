/*
 * Header-menu sorting data; CustomSort skips the grid's own sort descriptors, and the column sort
 * indicators are then set directly.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Core.UI.WPF
{
  public class GridViewMenuSortingEventArgs : GridViewSortingEventArgs
  {
    public bool CustomSort { get; set; }

    public GridViewMenuSortingEventArgs(GridViewColumn column, SortingState oldSortingState, SortingState newSortingState)
      : base(column, oldSortingState, newSortingState) {}
  }
}
