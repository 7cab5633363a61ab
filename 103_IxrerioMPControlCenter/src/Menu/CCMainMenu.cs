/*
 * Abstract base for root menus: the three presenters are static and shared by every instance, and
 * the constructor builds root item data with no parent, the given state and the path id.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu;

namespace Ixrerio.MP.ControlCenter.Menu
{
    public abstract class CCMainMenu : MainMenu
    {
        public static UserButtonPresenter UserButtonPresenter { get; set; }

        public static NotificationsPresenter NotificationsPresenter { get; set; }

        public static ProgressBannerPresenter ProgressBannerPresenter { get; set; }

        protected CCMainMenu(int pathId, IXm8State xm8State, bool canCollapse = true) : base(new MenuItemData(null, xm8State, pathId), canCollapse)
        {
        }
    }
}
