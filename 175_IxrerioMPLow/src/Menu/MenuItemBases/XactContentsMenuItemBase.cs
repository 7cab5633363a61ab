using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Low.Menu.MenuItemBases
{
  /// <summary>
  /// Base for the menu items of the contents area. These items are shown in the search.
  /// </summary>
  public abstract class XactContentsMenuItemBase : EstimateMenuItemBase
  {
    /// <summary>
    /// Every item in the contents area is turned on for search by default.
    /// </summary>
    protected XactContentsMenuItemBase(MenuItemData data) : base(data)
    {
      ShowSearch = true;
    }
  }
}
