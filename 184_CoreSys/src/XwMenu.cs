using System;
using System.Collections.Generic;

namespace Core.Sys
{
  /// <summary>
  ///XwMenu
  /// </summary>
  public class XwMenu
  {

    private System.Collections.Generic.List<XwMenuItem> _menuItems;

    /// <summary>
    /// Created on first access with capacity for 20 items.
    /// </summary>
    public System.Collections.Generic.List<XwMenuItem> Items
    {
      get
      {
        if (_menuItems == null)
          _menuItems = new System.Collections.Generic.List<XwMenuItem>(20);
        return _menuItems;
      }
    }

    public XwMenuItem this[int n]
    {
      get
      {
        // Out-of-range indexes at or past Count return null, but a negative index throws.
        if (n < Items.Count)
          return _menuItems[n];
        return null;
      }
    }

    public XwMenu() { }

    public XwMenu(System.Collections.Generic.List<XwMenuItem> items)
    {
      // Keeps the caller's list, so later changes through either reference are shared.
      _menuItems = items;
    }
    /// <summary>
    /// Adds control to Header
    /// </summary>
    public void Append(XwMenuItem itm)
    {
      Items.Add(itm);
    }

    public void Insert(int pos, XwMenuItem itm)
    {
      if (pos < Items.Count && pos >= 0)
      {
        _menuItems.Insert(pos, itm);
        return;
      }
      // if the pos is out of range, then we just stick it on the end.
      Append(itm);
    }
  };
}
