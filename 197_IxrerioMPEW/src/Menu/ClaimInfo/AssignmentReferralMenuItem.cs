/*
 * Declares the claim info menu's assignment referral entry, a leaf item that stamps its own key,
 * automation id, type and ChHorMar init onto the menu data and stays out of the sidebar.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Shared.Res;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
	public class AssignmentReferralMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "ASSIGNMENT_REFERRAL";
		private const string AutomationId = "AssignmentReferralTab";

		public override void InitializeMenu() {}

		public AssignmentReferralMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.AssignmentReferral, MenuItemInitType.ChHorMar))
		{
			AllowInSidebar = false;
		}
	}
}
