/*
 * Menu node whose data context comes from a caller-supplied presenter factory, called on each
 * GetDataContext; it returns null when no factory is set.
 */
using System;
using Ixrerio.Data;

namespace Ixrerio.MP.Low.Menu.MenuItemBases
{
    public abstract class EstimateMenuItemBase : MenuItem
    {       
        public Func<object> GetPresenter { get; set; }

        protected EstimateMenuItemBase(MenuItemData data) : base(data)
        {
        }

        public override object GetDataContext() => GetPresenter?.Invoke();
    }
}
