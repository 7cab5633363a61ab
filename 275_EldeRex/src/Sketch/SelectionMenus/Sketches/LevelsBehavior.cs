/*
 * Builds the floor-level section of the sketch drop-down menu and turns taps on it into calls on
 * the level helper, then has the level menu redraw. The section is a header, a "view all" entry
 * when the helper allows it, one entry per level with edit, copy and delete overflow options, and
 * a closing entry for adding a level. Adding, editing and deleting go through the level menu,
 * which opens dialogs; those dialogs call back into SaveNewLevel, SaveEditedLevel or
 * OnConfirmDeleteLevel. After a change the menu's selections and list are refreshed, selections
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Res;
using Sketch.Interface;
using Jalterel.Core.ResourceStrings.Data;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using Ixdalor.Helpers.SketchHelpers;
using Vertex = OpenTK.Vector3;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
	public class LevelsBehavior : ISketchSelectionBehavior, ISketchLevelEditDialogListener
	{
		private readonly ISketchLevelHelper _levelHelper;
		private readonly ILevelMenu _levelMenu;

		public LevelsBehavior(ISketchLevelHelper levelHelper, ILevelMenu levelMenu)
		{
			_levelHelper = levelHelper;
			_levelMenu = levelMenu;
		}

		public List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem = false)
		{
			var sketchMenuDatas = new List<ISketchDropDownMenuData>();
			sketchMenuDatas.Add(new HeaderItemData
			{
				Text = RS.FLOOR_LEVEL
			});
			if (_levelHelper.IsAllLevelsAvailable)
			{
				sketchMenuDatas.Add(new AllLevelsMenuItemData
				{
					Selected = _levelHelper.IsAllLevelsSelected,
					Text = Ixrerio.Data.Res.RS.VIEW_ALL
				});
			}

			var levels = _levelHelper.Levels;
			var currentLevel = _levelHelper.SelectedLevelID;

			for (int i = 0; i < levels.Count; i++)
			{
				var level = levels[i];
				// A level is marked only if it is the selected one and "view all" is off, so the
				// view-all entry and a level entry are never both marked.
				bool isCurrentLevel = (level.ID == currentLevel) && !_levelHelper.IsAllLevelsSelected;
				sketchMenuDatas.Add(new LevelsMenuItemData
				{
					GroupId = level.ID,
					Selected = isCurrentLevel,
					Text = level.Name,
					OverflowOptions = new List<string> { RS.BTN_SCOPE_EDIT, Ixrerio.Data.Res.RS.COPY, RS.DELETE }
				});
			}
			sketchMenuDatas.Add(new AddLevelItemData
			{
				ShowDividerSeparator = dividerOnLastItem,
				Text = RS.NEW_LEVEL,
				ImageRes = Jalterel.Resource.Drawable.c_icon_small_plus_homescreen
			});
			return sketchMenuDatas;
		}

		public void OnItemClicked(ISketchDropDownMenuData menuData)
		{
			switch (menuData)
			{
				case LevelsMenuItemData itemData:
					_levelHelper.SelectLevel(itemData.GroupId);
					break;

				case AddLevelItemData _:
					AddLevel();
					break;

				case AllLevelsMenuItemData _:
					_levelHelper.SelectAllLevels();
					break;
			}
			_levelMenu.RefreshList();
		}

		public void OverflowItemSelected(string option, MenuItemData menuData) 
		{
			// The cast expects a level entry; SketchesAndLevelBehavior forwards only
			// LevelsMenuItemData here.
			var menuItem = (LevelsMenuItemData)menuData;
			if (option == RS.BTN_SCOPE_EDIT)
			{
				_levelMenu.ShowEditLevel(menuItem.GroupId);
			} 
			else if (option == Ixrerio.Data.Res.RS.COPY)
			{
				CopyLevel(menuItem.GroupId);
			}
			else if (option == RS.DELETE)
			{
				DeleteLevel(menuItem.GroupId);
			}
		}

		public string GenUniqueLevelCodeFromName(string name, long id)
		{
			// The helper takes a list position, not an id; FindIndex gives -1 when no level has
			// the id, and that -1 is passed on unchanged.
			int index = _levelHelper.Levels.FindIndex(level => level.ID == id);
			return _levelHelper.GenUniqueLevelCodeFromName(name, index);
		}

		public LevelPropData GetLevelPropData(long id)
		{
			// Returns null when no level has the id.
			return _levelHelper.Levels.FirstOrDefault(level => level.ID == id);
		}

		public void SaveNewLevel(LevelPropData levelData, bool addAbove)
		{
			_levelHelper.AddLevelToDoc(levelData, addAbove);
			// Selections are pushed before the list is rebuilt, so the host and the list both
			// reflect the newly added level.
			_levelMenu.UpdateSelections();
			_levelMenu.RefreshList();
		}

		public void SaveEditedLevel(LevelPropData levelData)
		{
			_levelHelper.UpdateLevel(levelData.ID, levelData);
			_levelMenu.RefreshList();
		}

		public void OnConfirmDeleteLevel(long id)
		{
			// When the helper reports failure, an error toast is shown and the level list is not
			// reloaded or redrawn.
			if (!_levelHelper.DeleteLevel(id))
			{
				_levelMenu.ShowError(RS.ERROR_UNABLE_TO_REMOVE_LEVEL);
				return;
			}
			_levelHelper.RefreshLevelList();
			_levelMenu.UpdateSelections();
			_levelMenu.RefreshList();
		}

		public void RefreshLevels()
		{
			_levelHelper.RefreshLevelList();
			// After the reload, the first level in the list becomes the selected one.
			_levelHelper.SelectLevel(_levelHelper.Levels.FirstOrDefault().ID);
			_levelMenu.UpdateSelections();
			_levelMenu.RefreshList();
		}

		private void AddLevel()
		{
			var currentLevel = _levelHelper.GetCurrentLevel();
			if (currentLevel == null)
				currentLevel = _levelHelper.Levels.FirstOrDefault();
			_levelMenu.ShowAddLevel(currentLevel);
		}

		private void CopyLevel(long id)
		{
			_levelHelper.CopyLevel(id);
			_levelHelper.RefreshLevelList();
			_levelMenu.UpdateSelections();
			_levelMenu.RefreshList();
		}

		private void DeleteLevel(long id)
		{
			// The last remaining level cannot be removed. Otherwise a confirm dialog opens, and
			// its positive button ends in OnConfirmDeleteLevel.
			if (_levelHelper.Levels.Count == 1)
			{
				_levelMenu.ShowError(RS.ERROR_CANT_REMOVE_ONLY_LEVEL);
				return;
			}
			_levelMenu.ShowLevelDeleteConfirmation(id);
		}
	}
}
