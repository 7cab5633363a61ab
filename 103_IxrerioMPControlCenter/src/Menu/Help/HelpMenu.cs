/*
 * Help menu entry with an icon and no children; its landing presenter and model are built on the
 * first GetDataContext call and reused afterwards.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.ControlCenter.Menu.Help
{
    public class HelpMenu : MenuItem
    {
        private const string ResourceKey = "HELP_MENU";
        private const string ImageKey = "Mhelp";
        private const string AutomationId = "help";
        private HelpLandingPresenter _presenter;

        public HelpMenu(MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnActivated, ImageKey, true)
        {
        }

        public override object GetDataContext()
        {
            // Later calls return the cached presenter, so any state it holds lasts between visits
            // to the page.
            return _presenter ?? (_presenter = new HelpLandingPresenter(new HelpLandingModel(Xm8State)));
        }

        public override void InitializeMenu()
        {
        }
    }

}
