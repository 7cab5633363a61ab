using System;
using System.Windows;
using Jalterel.Core.Project;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    /// <summary>
    /// Insured page, always first on the claim-information tab, offset 32 units from the entry
    /// above.
    /// </summary>
    public class InsuredInfoMenuItem : EstimateMenuItemBase
    {
        #region constants
        private readonly string ResourceKey;
        private const string AutomationId = "InsuredInfoTab";
        #endregion

        // No version held this constructor: written from its caller (ClaimInfoMenuItem passes the MenuItemData, as
        // for its siblings), with the resource key GetResourceKey picks and the siblings' init type.
        public InsuredInfoMenuItem(MenuItemData data)
            : base(data.Update(AutomationId, GetResourceKey(data.Xm8State.IsAvailable), MenuItemType.InsuredInfo, MenuItemInitType.OnActivated))
        {
            ResourceKey = data.ResourceKey;
        }

        public override void InitializeMenu()
        {
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        private static string GetResourceKey(Func<AvailableEnum, bool> isAvailable)
        {

            // Estimates with SetCicctcClaims available use the client label instead of the insured
            // label.
            return isAvailable(AvailableEnum.SetCicctcClaims) ? "CLIENT_INFO" : "INSURED_INFO";
        }
    }
}
