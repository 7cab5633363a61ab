/*
 * Lets MenuItemsCreated handlers replace the menu items or set Cancel so the menu stays closed.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Core.UI.WPF
{
  public class GridViewMenuEventArgs : EventArgs
  {
    [CanBeNull]
    public List<RadMenuItem> MenuItems { get; set; }

    public bool HeaderMenu { get; internal set; }
    public bool Cancel { get; set; }
  }
}
