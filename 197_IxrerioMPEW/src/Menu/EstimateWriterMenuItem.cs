/*
 * Declares an abstract menu item base that forwards its parent, id, automation id, resource key,
 * state, init type, image and resource flag to MenuItem, and adds no behaviour of its own.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu
{
	public abstract class EstimateWriterMenuItem : MenuItem
	{
		protected EstimateWriterMenuItem(
			MenuItemBase parent,
			int id,
			string automationId,
			string resourceKey,
			IXm8State xm8State,
			MenuItemInitType initType = MenuItemInitType.None,
			string imageSource = null,
			bool useRes = true)
			: base(parent, id, automationId, resourceKey, xm8State, initType, imageSource, useRes)
		{
		}
	}
}
