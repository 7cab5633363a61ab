/*
 * Wraps a navigation menu bar item with a value-type tag, exposed through ITypeProvider, that is
 * set once at construction.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Core.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.Presenter
{
  public class ClaimInfoMenuBarItem<T> : NavigationMenuBarItem, ITypeProvider<T> where T : struct
  {
    public T Type { get; private set; }

    public ClaimInfoMenuBarItem(T type, String header)
      : base(header)
    {
      Type = type;
    }
  }
}
