using System;
using System.Linq;
using System.Windows.Controls;
using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.Data;

namespace Ixrerio.MP.Low.Menu.MenuItemBases
{
  /// <summary>
  /// Base for sketch menu items, which can be found by tab name and which push their quick-access
  /// toolbar on refresh.
  /// </summary>
  public abstract class SketchMenuItemBase : EstimateMenuItemBase
  {
    protected SketchMenuItemBase(MenuItemData data) : base(data)
    {
    }

    public abstract string SketchTabName { get; }

    public Action<object> SetQuickAccessToolBar { get; set; }

    public Panel QuickAccessToolBar { get; set; }

    /// <summary>
    /// This method is used by the SOB to pass a TabName back to the 'Root' of the Dashboard Navigation.
    /// If you ever need a downstream reference of this, this is how you get it.
    /// </summary>
    /// <param name="tabName">Name of the tab.</param>
    /// <returns>MenuItemBase.</returns>
    public SketchMenuItemBase GetMenuItemByTabName(string tabName)
    {
      // Depth-first search that checks this item before any child. The first match found wins if
      // tab names repeat.
      if (SketchTabName.Equals(tabName)) return this;

      // Only children that are sketch items are searched, so a non-sketch child cuts off the
      // sketch items below it.
      foreach (var item in MenuItems.Where(i => i is SketchMenuItemBase))
      {
        var menuItemByTabName = ((SketchMenuItemBase) item).GetMenuItemByTabName(tabName);

        if (menuItemByTabName != null)
          return menuItemByTabName;
      }

      return null;
    }

    public override void RefreshAsync()
    {
      base.RefreshAsync();
      // Runs right after base.RefreshAsync, which is a blocking UI-thread Invoke, so the toolbar
      // is set after the refresh.
      SetQuickAccessToolBar?.Invoke(QuickAccessToolBar);
    }
  }
}
