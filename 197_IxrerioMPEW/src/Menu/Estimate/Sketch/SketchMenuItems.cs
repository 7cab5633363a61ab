/*
 * Defines the sketch area's tabs and the SketchMenuItem container that builds them. On
 * InitializeMenu the container creates seven tabs in a fixed order, each with the next index, and
 * appends them to MenuItems in one call. It keeps the tools, Valbenix and image tabs in
 * properties. Each tab reports a SketchTabName. Most names come from the sketch resource strings,
 * while the debug tab's name is a literal and the container's name comes from RS. The Valbenix and
 * image tabs start unavailable, and the debug tab's availability comes from a debug-mode flag.
 */
using System.Collections.Generic;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Estimate.Sketch
{
	public class SketchDebugMenuItem : SketchMenuItemBase
	{
		private const string ResourceKey = "DEBUG";
		private const string AutomationId = "SketchDebugTab";

		public SketchDebugMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.SketchDebug, Low.Menu.MenuItemInitType.OnSelect))
		{
			// IsAvailable is not set here; SketchMenuItem sets it from
			// DebugMode.ShowSketchDebugMenu when it creates this tab.
			AllowInSidebar = false;
		}

		public override void InitializeMenu() { }

		/// <summary>
		/// A fixed literal, not looked up through SktRC like the other sketch tab names.
		/// </summary>
		public override string SketchTabName => "Debug";
	}

	public class SketchOptionsMenuItem : SketchMenuItemBase
	{
		private const string ResourceKey = "OPTIONS";
		private const string AutomationId = "SketchOptionsTab";

		public SketchOptionsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.SketchOptions, Low.Menu.MenuItemInitType.OnSelect))
		{
		}

		public override void InitializeMenu() { }

		/// <summary>
		/// Uses the same key that was passed to Update, looked up through SktRC.
		/// </summary>
		public override string SketchTabName => global::Sketch.Interface.SktRC.GetString(ResourceKey);
	}

	public class ValbenixItemsMenuItem : SketchMenuItemBase
	{
		private const string AutomationId = "ValbenixItemsTab";

		/// <summary>
		/// Unlike the other tabs, this passes a string already resolved through SktRC to Update,
		/// not a resource key constant.
		/// </summary>
		public ValbenixItemsMenuItem(MenuItemData data) : base(data.Update(AutomationId, global::Sketch.Interface.SktRC.GetString("TAB_VALBENIX_ITEMS"), Low.Menu.MenuItemType.ValbenixItems, Low.Menu.MenuItemInitType.OnSelect))
		{
			// Starts hidden; nothing in this class turns it on.
			IsAvailable = false;
		}

		public override void InitializeMenu() { }

		public override string SketchTabName => global::Sketch.Interface.SktRC.GetString("TAB_VALBENIX_ITEMS");
	}

	public class SketchImageMenuItem : SketchMenuItemBase
	{
		private const string AutomationId = "SketchImageTab";

		/// <summary>
		/// Starts unavailable in the same way as the Valbenix tab. Something else must enable it
		/// before it shows.
		/// </summary>
		public SketchImageMenuItem(MenuItemData data) : base(data.Update(AutomationId, global::Sketch.Interface.SktRC.GetString("IMAGE"), Low.Menu.MenuItemType.SketchImage, Low.Menu.MenuItemInitType.OnSelect))
		{
			IsAvailable = false;
		}

		public override void InitializeMenu() { }

		public override string SketchTabName => global::Sketch.Interface.SktRC.GetString("IMAGE");
	}

	public class SketchToolsMenuItem : SketchMenuItemBase
	{
		private const string ResourceKey = "TOOLS";
		private const string AutomationId = "SketchToolsTab";

		public SketchToolsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.SketchTools, Low.Menu.MenuItemInitType.OnSelect))
		{ }

		public override void InitializeMenu() { }

		public override string SketchTabName => global::Sketch.Interface.SktRC.GetString(ResourceKey);
	}

	public class SketchMenuItem : SketchMenuItemBase
	{
		private const string ResourceKey = "SKETCH";
		private const string AutomationId = "SketchTab";

		/// <summary>
		/// These three are assigned only inside InitializeMenu, so they are null until it runs.
		/// </summary>
		public SketchToolsMenuItem SketchToolsMenuItem { get; private set; }
		public ValbenixItemsMenuItem ValbenixMenuItem { get; private set; }
		public SketchImageMenuItem ImageMenuItem { get; private set; }

		/// <summary>
		/// The container uses the Load init type while its child tabs use OnSelect.
		/// </summary>
		public SketchMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, Low.Menu.MenuItemType.Sketch, Low.Menu.MenuItemInitType.Load))
		{
			ShouldNavigateTo = true;
			HeaderTitle = RS.SKETCH;
			ShowSearch = false;
			UseBottomSubmenu = true;
		}

		public override void InitializeMenu()
		{
			// Read once per InitializeMenu call, so the debug tab's availability reflects the flag
			// at build time.
			bool isSketchDebugTabAvailable = Core.Data.DebugMode.ShowSketchDebugMenu;

			var index = 0;

			var menus = MenuItems;

			// The tools, Valbenix and image tabs are kept in properties as the list is built so
			// callers can reach them directly. The ones that are not captured can only be found
			// through MenuItems.
			var itemList = new List<MenuItemBase>
			{
				(SketchToolsMenuItem = new SketchToolsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc))),
				new SketchOptionsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)),
				new AerialSketchMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)),
				new SketchDebugMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)) {IsAvailable = isSketchDebugTabAvailable},
				(ValbenixMenuItem = new ValbenixItemsMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc))),
				(ImageMenuItem = new SketchImageMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc))),
				new SketchAnnotationMenuItem(new MenuItemData(this, Xm8State, index++, uiDoc: UiDoc)),
			};

			// The whole list is built before being appended, so the MenuItems order matches
			// indices 0 to 6.
			menus.AddRange(itemList);
		}

		/// <summary>
		/// The container's own name comes from RS, not from SktRC.
		/// </summary>
		public override string SketchTabName => RS.SKETCH;
	}
}
