/*
 * Preferences menu grouping the general, project, pricing, sketch and third-party pages at ids 0
 * to 4; it has no presenter and no default child. When it is left, the leave is passed down the
 * chain of selected submenus.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences
{
    public class PreferencesMenu : MenuItem
    {
        private const string ResourceKey = "PREFERENCES";
        private const string ImageKey = "Msettings";
        private const string AutomationId = "preferences";
        private GeneralPreferencesMenu _genPrefMenu;

        public PreferencesMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, automationId: AutomationId, resourceKey: ResourceKey,
                      xm8State: xm8State, initType: MenuItemInitType.OnActivated, imageSource: ImageKey)
        {
            Leave += (sender, args) => 
            {
                // Starts at the selected child; ExecuteLeave is not called on this menu itself.
                TryAndCallSelectedMenusLeave(SelectedMenu);
            };
        }

        public override object GetDataContext()
        {
            return null;
        }

        public override void InitializeMenu()
        {
            _genPrefMenu = new GeneralPreferencesMenu(this, 0, Xm8State);
            MenuItems.AddRange(new List<MenuItem>
            {
                _genPrefMenu,
                new ProjectMenu(this, 1, Xm8State),
                new PricingMenu(this, 2, Xm8State),
                new SketchMenu(this, 3, Xm8State),
                new ThirdPartyMenu(this, 4, Xm8State)             
            });
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Walks down the selection chain. For example, with Sketch selected here and ViewEdit
        /// selected inside Sketch, Sketch and then ViewEdit get ExecuteLeave. The recursion stops
        /// at a null selection or at an item that is not a MenuItem.
        /// </summary>
        private void TryAndCallSelectedMenusLeave([CanBeNull] MenuItemBase item)
        {
            if(item == null) return;

            item.ExecuteLeave(null, null);

            TryAndCallSelectedMenusLeave((item as MenuItem)?.SelectedMenu);
        }
    }
}
