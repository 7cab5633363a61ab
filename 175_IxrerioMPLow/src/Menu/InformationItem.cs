/*
 * Information menu item with no title text and no data context, whose Details text can be filled
 * lazily by the UpdateDetails callback.
 */
using System;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Menu
{
	public class InformationItem : MenuItemBase
	{
		public Func<string> UpdateDetails;
		private const string AutomationId = "information";
		private string _details;

		public string Details
		{
			get
			{
				// The callback runs only while the stored text is null or empty, and its result is
				// cached; reading never raises a change notification, setting does.
				if (string.IsNullOrEmpty(_details) && UpdateDetails != null)
				{
					_details = UpdateDetails();
				}
				return _details;
			}
			set
			{
				_details = value;

				OnChange(() => Details);
			}
		}
		public InformationItem(MenuItemData data)
			: base(data.Update(AutomationId, null, MenuItemType.Information, MenuItemInitType.None))
		{
		}

		public override object GetDataContext()
		{
			return null;
		}
	}
}
