/*
 * Orders selectable items by their Value text, using the culture-sensitive string.Compare.
 */
namespace Core.MP
{
  using System.Collections.Generic;

  public class SelectableComparer : IComparer<ISelectable>
  {
    public int Compare(ISelectable left, ISelectable right)
    {
      return string.Compare(left.Value, right.Value);
    }

  }
}
