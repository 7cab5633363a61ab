/*
 * Subclass of the selectable dependency item that adds no members.
 */
namespace Core.MP
{
  public class SelectAllItem : SelectableDependencyItem
  {
  }
}
