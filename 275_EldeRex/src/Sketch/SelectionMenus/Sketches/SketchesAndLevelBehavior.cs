/*
 * Joins the sketch and level menu behaviours into one list and one dispatcher. The list is made of
 * the sketch entries followed by the level entries. A tap or overflow choice is routed by the type
 * of its item data. Choosing or adding a sketch also reloads the levels and selects the first one.
 */
using System.Collections.Generic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using SketchesLevelsData = EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
	public class SketchesAndLevelBehavior : ISketchSelectionBehavior
	{
		public SketchesBehavior SketchBehavior { get; private set; }
		public LevelsBehavior LevelsBehavior { get; private set; }

		public SketchesAndLevelBehavior(SketchesBehavior sketches, LevelsBehavior levels)
		{
			SketchBehavior = sketches;
			LevelsBehavior = levels;
		}

		public List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem = false)
		{
			// Passing true ends the sketch section with a divider that separates it from the level
			// header; the caller's flag applies only to the last level entry.
			var rtn = SketchBehavior.GetSelectionItems(true);
			rtn.AddRange(LevelsBehavior.GetSelectionItems(dividerOnLastItem));
			return rtn;
		}

		public void OnItemClicked(ISketchDropDownMenuData menuData)
		{
			switch (menuData)
			{
				case AddSketchItemData sketchAdd:
					SketchBehavior.OnItemClicked(sketchAdd);
					// A sketch change can leave a stale level list, so levels are reloaded and the
					// first is selected.
					LevelsBehavior.RefreshLevels();
					break;

				case SketchesLevelsData.SketchesMenuItemData sketchItem:
					SketchBehavior.OnItemClicked(sketchItem);
					LevelsBehavior.RefreshLevels();
					break;

				case AddLevelItemData levelAdd:
					LevelsBehavior.OnItemClicked(levelAdd);
					break;

				case LevelsMenuItemData levelItem:
					LevelsBehavior.OnItemClicked(levelItem);
					break;

				case AllLevelsMenuItemData allLevelsMenuData:
					LevelsBehavior.OnItemClicked(allLevelsMenuData);
					break;
			}
		}

		public void OverflowItemSelected(string option, MenuItemData menuData)
		{
			// Item types other than sketch and level entries have no overflow handling and are
			// ignored.
			switch (menuData)
			{
				case SketchesLevelsData.SketchesMenuItemData sketchItem:
					SketchBehavior.OverflowItemSelected(option, sketchItem);
					break;

				case LevelsMenuItemData levelItem:
					LevelsBehavior.OverflowItemSelected(option, levelItem);
					break;
			}
		}
	}
}
