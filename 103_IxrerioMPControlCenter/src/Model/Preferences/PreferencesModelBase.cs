/*
 * Base class for preference page models. It gets its change flags from a SketchMenu parent or
 * creates fresh ones, and it saves when the menu item is left, before a refresh, and on Cleanup.
 * SaveChanges calls the derived class's PerformSave only when the flags report a change, so pages
 * with no edits write nothing.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Core.Data.Res;
using static Core.Data.PreferenceChanges;
using Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch;

namespace Ixrerio.MP.ControlCenter.Model.Preferences
{
    public abstract class PreferencesModelBase<T>: MenuModelBase
        where T: ChangeFlagsBase<T>, new()
    {
        public static readonly string MultString = RS.RSP_MULTIPLE;

        protected abstract void PerformSave();
        public abstract void Refresh();

        protected T ChangeFlags { get; }

        protected PreferencesModelBase(MenuItem menuItem):base(menuItem)
        {
            // Sketch submenus get their flags from the parent menu, which decides whether the flag
            // object is shared with sibling pages.
            if (menuItem.ParentMenu is SketchMenu sketchMenu)
            {
                ChangeFlags = sketchMenu.GetChangeFlagsForSketchSubMenu<T>(menuItem);
            }
            else
            {
                ChangeFlags = new T();
            }

            // Subscribing in the constructor means every model instance saves on leave for as long
            // as the menu item holds this handler.
            MenuItem.Leave += (sender, args) => MenuItemLeave();
            MenuItem.SaveBeforeRefreshAction = SaveChanges;
        }

        public void SaveChanges()
        {
            // check if changes need saving, then save them.
            if (ChangeFlags.AnyChanged())
                PerformSave();
        }

        private void MenuItemLeave()
        {
            SaveChanges();
        }

        public override void Cleanup()
        {
            // Pending changes are saved before the base class cleans up.
            MenuItemLeave();
            base.Cleanup();
        }
    }
}
