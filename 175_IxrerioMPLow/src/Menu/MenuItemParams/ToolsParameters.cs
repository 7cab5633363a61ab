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
        public PresenterBase EstWriterPresenter { get; set; }
        public Action<MenuItemBase> LaunchWorkOrder { get; set; }
        public Action<MenuItemBase> LaunchGrandTotalAdjustment { get; set; }
        public Action<MenuItemBase> LaunchReferralAssignment { get; set; }
    }
}
