/*
 * Navigation menu bar item that carries a struct-typed value, set once at construction and exposed
 * through ITypeProvider<T> beside its header.
 */
using System;

using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter
{
    public class EstimateItemsMenuBarItem<T> : NavigationMenuBarItem, ITypeProvider<T> where T : struct
    {
        [NotNull]public T Type { get; private set; }

        public EstimateItemsMenuBarItem([NotNull]T type, [NotNull]string header) : base(header)
        {
            Type = type;
        }
    }
}
