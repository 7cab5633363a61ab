/*
 * Builds the estimate writer's top-level side menu from a bundle of per-section parameters, in the
 * order claim info, estimate, photos, documents, required info and tools. The photos entry is
 * added only when that feature is available. The default item falls back to the first child.
 * Disposal releases the parameters, disposes each non-null child and then the base.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixrerio.MP.EW.Menu.Documents;
using Ixrerio.MP.EW.Menu.Estimate;
using Ixrerio.MP.EW.Menu.Photos;
using Ixrerio.MP.EW.Menu.Required;
using Ixrerio.MP.EW.Menu.Tools;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using EstimateMenuItem = Ixrerio.MP.EW.Menu.Estimate.EstimateMenuItem;
using Ixrerio.MP.EW.Menu.ClaimInfo;
using Shared.Res;

namespace Ixrerio.MP.EW.Menu
{
	public class EstimateSideMenu : MainMenu
	{
		private EstimateSidebarParameters _estParams;

		public EstimateSideMenu(MenuItemData data, EstimateSidebarParameters estParams, bool canCollapse = true) : base(data, canCollapse)
		{
			_estParams = estParams;
			SaveExitCommand = _estParams.SaveExitCommand;
		}

		public override object GetDataContext()
		{
			return null;
		}

		public override void InitializeMenu()
		{
			// The index advances as each child is built, so ids follow list order: with photos
			// available they run 0 to 5, and without it 0 to 4.
			var index = 0;
			// When photos is unavailable its slot holds null, so the list keeps a null entry at
			// position 2, which Dispose skips.
			MenuItems.AddRange(new List<MenuItemBase>
			{
				new ClaimInfoMenuItem(new MenuItemData(this, Xm8State, index++, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc), _estParams.ClaimInfoParameters),
				new EstimateMenuItem(new MenuItemData(this, Xm8State, index++, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc), _estParams.EstimateParameters) { SketchIsAvailable = !_estParams.EstimateParameters.IsXactContentsOnline },
				GetPhotosMenuItem(ref index),
				new DocumentsMenuItem(new MenuItemData(this, Xm8State, index++, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc)),
				new RequiredMenuItem(new MenuItemData(this, Xm8State, index++, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc), _estParams.RequiredParameters),
				new ToolsMenuItem(new MenuItemData(this, Xm8State, index++, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc), _estParams.ToolsParameters)
			});
		}

		/// <summary>
		/// The index is taken by ref so that it advances only when a photos item is actually made.
		/// </summary>
		private PhotosMenuItem GetPhotosMenuItem(ref int id)
		{
			if (!Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Photos)) return null;
			return MakePhotosMenuItem(id++);
		}

		private PhotosMenuItem MakePhotosMenuItem(int menuId)
		{
			return new PhotosMenuItem(new MenuItemData(this, Xm8State, menuId, "", "", default(MenuItemType), MenuItemInitType.ChHor, null, true, UiDoc), _estParams.PhotosParameters);
		}

		public override MenuItemBase GetDefaultMenuItem()
		{
			// Prefers the base's choice; otherwise it returns the first child (claim info), or
			// null when there are no children.
			return (base.GetDefaultMenuItem() ?? MenuItems.FirstOrDefault());
		}

		public override void Dispose()
		{
			SaveExitCommand = null;
			IsThisItemSelected = null;

			if (_estParams != null)
			{
				_estParams.CleanUp();
				_estParams = null;
			}

			if (MenuItems != null && MenuItems.Any())
			{
				// Count is read once, and entries are nulled in place rather than removed, so the
				// indexes stay valid during the loop.
				int count = MenuItems.Count;
				for (int i = 0; i < count; i++)
				{
					if (MenuItems[i] != null)
					{
						MenuItems[i].Dispose();
						MenuItems[i] = null;
					}
				}

				MenuItems.Clear();
			}
			base.Dispose();
		}
	}
}
