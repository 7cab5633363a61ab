/*
 * Plain record of one grid column's name, position, visibility and width, kept for restoring
 * later.
 */
using Telerik.Windows.Controls;

namespace Core.UI.WPF
{
  public class ColumnProxy
  {
    public string UniqueName { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsVisible { get; set; }
    public GridViewLength Width { get; set; }
  }
}
