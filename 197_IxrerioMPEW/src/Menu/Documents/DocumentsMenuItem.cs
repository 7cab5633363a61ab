using Core.Data;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Documents
{
	public class DocumentsMenuItem : MenuItem
	{
		private const string ResourceKey = "DOCUMENTS";
		private const string ImageKey = "Mlibrary_books";
		private const string AutomationId = "DocumentsTab";

		public override object GetDataContext()
		{
			return null;
		}

		public override void InitializeMenu()
		{
			// Reports is always present; the other document entries depend on platform and
			// permissions.
			MenuItems.Add(new ReportsMenuItem(new MenuItemData(this, Xm8State, 0, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc)));

			if (!Xm8State.IsXactContentsOnline)
			{
				// Any one of these permissions is enough to show report management.
				if (Xm8State.IsAvailable(AvailableEnum.ReportManagement)
				|| Xm8State.IsAvailable(AvailableEnum.ReportManagement_ViewSendHistory)
				|| Xm8State.IsAvailable(AvailableEnum.ReportManagement_CreateReport)
				|| Xm8State.IsAvailable(AvailableEnum.ReportManagement_ViewAllTabs))
				{
					MenuItems.Add(new ReportManagementMenuItem(new MenuItemData(this, Xm8State, 1, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc)));
				}
			}

			if (!Xm8State.IsXactContentsOnline)
			{
				var formsMenuItem = new FormsMenuItem(new MenuItemData(this, Xm8State, 2, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc));
				MenuItems.Add(formsMenuItem);
				// Added first, then removed when no custom forms exist for this profile, company
				// type, region and instance.
				RemoveFormsMenuItemIfNeeded(formsMenuItem);
			}
		}

		private void RemoveFormsMenuItemIfNeeded(MenuItem formsMenuItem)
		{
#if false // the custom forms table is not in this tree (115's Xm8Tables.CustomForms throws NotSupportedException), so the Forms entry stays.
			if (Xm8State.Xm8Tables.CustomForms.Count(Xm8State.ProfileCode, Xm8State.CompanyType, ApplicationRegion.GetApplicationRegion(), Xm8State.InstanceType) == 0)
			{
				MenuItems.Remove(formsMenuItem);
			}
#endif
		}

		public DocumentsMenuItem(MenuItemData data) : base(data.Update(AutomationId,ResourceKey,MenuItemType.Documents,initType:MenuItemInitType.ChHorMar,imageSource: ImageKey))
		{
		}
	}
}
