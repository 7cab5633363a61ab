using Core.Sys.Windows;
using System;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.Low.Menu.MenuItemParams
{
    /// <summary>
    /// Presenter and launch callbacks for the tools section. Each callback receives the menu entry
    /// that launched it.
    /// </summary>
    public class ToolsParameters
    {
        // Core.Sys.IPresenter: the estimate writer presenter (Ixrerio.MP.EW) derives from Core.Sys.Presenter, not from
        // Core.Sys.Windows.PresenterBase; both implement IPresenter, and the menu items cast it back.
        public Core.Sys.IPresenter EstWriterPresenter { get; set; }
        public Action<MenuItemBase> LaunchWorkOrder { get; set; }
        public Action<MenuItemBase> LaunchGrandTotalAdjustment { get; set; }
        public Action<MenuItemBase> LaunchReferralAssignment { get; set; }
    }
}
