/*
 * Defines the estimate-items tab and its sub-tabs; the parent tab builds the sub-tab list when
 * InitializeMenu runs. Each sub-tab passes its own automation id, resource key, menu type and the
 * OnSelect init type to the base constructor through data.Update, and sets its sidebar and search
 * flags. The parent tab always adds three sub-tabs, then adds labor and adjustment tabs depending
 * on Xm8State availability and the EstimateParameters it was given. Search is shared with the
 * parent menu: the hint, action and shortcut are read from it, and SearchText reads and writes the
 * parent's value.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Jalterel.Core.Project;

namespace Ixrerio.MP.EW.Menu.Estimate.EstimateItems
{
	public class BaseServiceChargeMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "EWD2_GRID_LIST_BSC";
		private const string AutomationId = "BaseServiceChargeTab";

		/// <summary>
		/// ShowSearch true here is what the containing EstimateItemsMenuItem shows while this tab
		/// is selected, through its SelectedMenuChanged handler.
		/// </summary>
		public BaseServiceChargeMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.BaseServiceCharge, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = true;
		}

		public override void InitializeMenu() { }
	}

	public class ComponentsSubMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "COMPONENTS";
		private const string AutomationId = "ComponentsTab";

		public ComponentsSubMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.ComponentsSub, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = false;
		}

		public override void InitializeMenu()
		{ }
	}

	public class PriceAdjustmentsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "EWD2_GRID_LIST_MARKUP";
		private const string AutomationId = "PriceAdjustmentsTab";

		public PriceAdjustmentsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.PriceAdjustments, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = true;
		}

		public override void InitializeMenu() { }
	}

	public class LaborSummaryMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "EWD2_GRID_LIST_LAB_SUM";
		private const string AutomationId = "LaborSummaryTab";

		public LaborSummaryMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.LaborSummary, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = false;
		}

		public override void InitializeMenu() { }
	}

	public class LaborMinimumsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "LABOR_MINIMUMS";
		private const string AutomationId = "LaborMinimumsTab";

		public LaborMinimumsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.LaborMinimums, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = false;
		}

		public override void InitializeMenu() { }
	}

	public class SupportingEventsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "SUPPORTING_EVENTS";
		private const string AutomationId = "SupportingEventsTab";

		public SupportingEventsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.SupportingEvents, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = false;
		}

		public override void InitializeMenu() { }
	}

	public class EstItemsSubMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "ITEMS";
		private const string AutomationId = "ItemsTab";

		public EstItemsSubMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.EstItemsSub, Low.Menu.MenuItemInitType.OnSelect))
		{
			AllowInSidebar = false;
			ShowSearch = true;
		}
	
		public override void InitializeMenu() { }
	}

	public class EstimateItemsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "PROJ_UI_NAVIGATOR_EST_ITEMS";
		private const string AutomationId = "EstimateItemsTab";

		/// <summary>
		/// Read only in InitializeMenu, where it decides which optional sub-tabs are added.
		/// </summary>
		private readonly EstimateParameters _estParams;

		public EstimateItemsMenuItem(MenuItemData data, EstimateParameters estParams) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.EstimateItems, Low.Menu.MenuItemInitType.Load))
		{
			_estParams = estParams;
			HeaderTitle = RS.PROJ_UI_NAVIGATOR_EST_ITEMS;
			// Keeps the container's search box in step with the selected sub-tab; for example,
			// selecting Items shows it, selecting Components hides it, and a null selection gives
			// false.
			SelectedMenuChanged = () => ShowSearch = SelectedMenu?.ShowSearch ?? false;

			// These three values are read from the parent once, at construction.
			SearchHintText = data.Parent.SearchHintText;
			ExecuteSearchAction = data.Parent.ExecuteSearchAction;
			SearchKeyShortcut = data.Parent.SearchKeyShortcut;
		}

		public override void InitializeMenu()
		{
			// The index rises only when a tab is actually added, so indices run 0, 1, 2… with no
			// gaps; for example, with LaborCost unavailable, no labor summary and price
			// adjustments on, the tabs are Items 0, Components 1, SupportingEvents 2,
			// PriceAdjustments 3.
			var index = 0;

			// These three are added unconditionally and always take indices 0 to 2 in this order.
			MenuItems.Add(new EstItemsSubMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
			MenuItems.Add(new ComponentsSubMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
			MenuItems.Add(new SupportingEventsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));

			// At most one labor tab is added: BSC or LaborMinimums by cost model. Any other
			// LaborCostModel value adds none, and neither is added when LaborCost is not
			// available.
			if (Xm8State.IsAvailable(AvailableEnum.LaborCost))
			{
				switch (_estParams.LaborCostModel)
				{
					case LCMChoice.BSC:
						MenuItems.Add(new BaseServiceChargeMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
						break;

					case LCMChoice.LaborMinimums:
						MenuItems.Add(new LaborMinimumsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
						break;
				}
			}

			// This check and the next one do not depend on LaborCost availability, so these tabs
			// can appear without a labor tab.
			if (_estParams.ShowLaborSummary)
			{
				MenuItems.Add(new LaborSummaryMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
			}

			if (_estParams.ShowPriceAdjustments)
			{
				MenuItems.Add(new PriceAdjustmentsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)));
			}
		}

		/// <summary>
		/// Nothing is stored here, so a search typed in this tab is the parent menu's search text.
		/// </summary>
		public override string SearchText
		{
			get => ParentMenu.SearchText;
			set => ParentMenu.SearchText = value;
		}
	}
}
