/*
 * Builds and caches the controls shown for menu items in a side bar, as a base for derived
 * creators. Derived creators store each control they build in the shared item-to-control map.
 * GetNavHeader builds a header wired to the side bar and to the presenter's save, and
 * GetDataContext supplies the header's presenter. Cleanup detaches the hooks of every cached item,
 * empties the map and releases the side bar.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;

namespace Ixrerio.UI.EW.Menu.Creators
{
    public abstract class BaseMenuCreator
    {
        #region Protected Fields and Properties

        /// <summary>
        /// Set by the field initializer, so it is the dispatcher of the thread that constructed the
        /// creator.
        /// </summary>
        protected Dispatcher UiThread = Dispatcher.CurrentDispatcher;
        /// <summary>
        /// Filled by derived creators; Cleanup walks its keys to detach each item's hooks.
        /// </summary>
        protected Dictionary<MenuItemBase, NotifyControl> _menuControls = new Dictionary<MenuItemBase, NotifyControl>();

        // Note: Cleanup sets these to null
        private SideBarControl _sideBar;

        protected SideBarControl SideBar => _sideBar;

        #endregion Protected Fields and Properties

        #region Constructor

        protected BaseMenuCreator(SideBarControl sideBar)
        {
            _sideBar = sideBar;
        }

        #endregion Constructor

        #region Helper Functions

        internal DashboardNavHeader GetNavHeader(MenuItemBase item, EstimateWriterPresenter ewPres, NotifyControl selectedControl = null)
        {
            // Sketch and estimate items get a SketchNavHeader; every other item, including null,
            // gets the plain header.
            DashboardNavHeader header = item is SketchMenuItemBase || item is Ixrerio.MP.EW.Menu.Estimate.EstimateMenuItem ? 
                (DashboardNavHeader) new SketchNavHeader() : new DashboardNavHeader();
            header.ContentAreaMargin = new System.Windows.Thickness(0, 0, 13, 0);
            // Reads SideBar, so this must run before Cleanup sets the side bar to null.
            header.OnSelectionChanged = SideBar.OnSelectionChanged;
            header.SaveCommand = () =>
            {
                ewPres?.SaveCommand?.Execute(null);
                ewPres?.OnChange(string.Empty);
            };
            header.SelectedControl = selectedControl;
            if (item != null)
            {
                header.DataContext = GetDataContext(item);
            }

            return header;
        }

        internal static MenuPresenterBase GetDataContext(MenuItemBase item)
        {
            // When the item's data context is not a MenuPresenterBase, a temporary presenter over
            // a temporary model built from the item is returned instead.
            MenuPresenterBase result = item.GetDataContext() as MenuPresenterBase;
            // ReSharper disable once InvertIf
            if (result == null)
            {
                // NOTE: The IF should not be entered.
                result = new MP.EW.Presenter.Menu.Temporary.TemporaryPresenter(
                    new MP.EW.Model.Menu.Temporary.TemporaryModel( item as MenuItem), new MP.EW.Presenter.Menu.EstimateDashboardPresenter());
            }
            return result;
        }

        #endregion Helper Functions

        public virtual void Cleanup()
        {
            if (_menuControls != null)
            {
                // Hooks are cleared before the map is emptied, because afterwards these items can
                // no longer be reached from here.
                foreach (MenuItemBase item in _menuControls.Keys)
                {
                    item.Enter = null;
                    item.Leave = null;
                    item.FocusSearchBox = null;
                    item.RefreshUI = null;
                }
                _menuControls.Clear();
            }

            if (_sideBar != null)
            {
                _sideBar.CleanUpControl();
                _sideBar = null;
            }
        }
    }
}
