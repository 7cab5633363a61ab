/*
 * Sketch preferences menu with view/edit, placement and calculations pages at ids 0 to 2, with
 * view/edit as the default. It owns the sketch presenter, and each child page can fetch its own
 * part of that presenter's combined change flags.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch
{
    public class SketchMenu : MenuItem
    {
        private const string ResourceKey = "SKETCH";
        private const string AutomationId = "sketch";
        private ViewEditMenu _viewEditMenu;
        private SketchPreferencesPresenter _presenter;

        public SketchMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, automationId: AutomationId, resourceKey: ResourceKey,
                xm8State: xm8State, initType: MenuItemInitType.OnSelect)
        {
        }

        public override object GetDataContext()
        {
            return _presenter ?? (_presenter = new SketchPreferencesPresenter(new SketchPreferencesModel(this)));
        }

        public override void InitializeMenu()
        {
            _viewEditMenu = new ViewEditMenu(this, 0, Xm8State);
            MenuItems.AddRange(new List<MenuItem>
            {
                _viewEditMenu,
                new PlacementMenu(this, 1, Xm8State),
                new CalculationsMenu(this, 2, Xm8State)
            });
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            return _viewEditMenu;  
        }

        /// <summary>
        /// Picks the flags by the submenu's runtime type and casts them to T with as. For example,
        /// a PlacementMenu gets PlacementChanged when T matches its type, and null otherwise. Any
        /// other submenu type gets the whole flags object.
        /// </summary>
        public T GetChangeFlagsForSketchSubMenu<T>(MenuItem sketchSubMenu) 
            where T : class
        {
            var changesInPrefs = GetSketchPreferenceChangeFlags();
            switch (sketchSubMenu)
            {
                case ViewEditMenu _:
                    return changesInPrefs.ViewEditChanged as T;
                case PlacementMenu _:
                    return changesInPrefs.PlacementChanged as T;                
                case CalculationsMenu _:
                    return changesInPrefs.CalculationsChanged as T;
                default:
                    return changesInPrefs as T;
            }
        }

        private SketchPreferencesDataChanged GetSketchPreferenceChangeFlags()
        {
            // GetDataContext always creates the presenter, so the fallback applies only when
            // PreferenceChangeFlags is null; then a new empty flags object is returned on each
            // call and is not kept.
            return ((SketchPreferencesPresenter)GetDataContext())?.PreferenceChangeFlags ?? new SketchPreferencesDataChanged();
        }
    }
}
