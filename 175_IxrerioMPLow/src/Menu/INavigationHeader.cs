using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Menu
{
  public interface INavigationHeader
  {
    /// <summary>
    /// The navigation header's current menu item.
    /// </summary>
    MenuItem MenuItem { get; set; }

    /// <summary>
    /// Performs the Selection change associate to a <see cref="MenuItemBase"/>.
    /// </summary>
    /// <param name="menuItem">The menu item.</param>
    /// <returns>System.Object.</returns>
    /// <remarks>Typically this is the NavigationHeader.ButtonClick EventHandler</remarks>
    INotifyControl ChangeSelection(MenuItemBase menuItem);
  }
}
