using System.Collections.Generic;
using Shared.Data;
using Shared.Project.ItemEntry;
using Shared.Res;
using Sketch.UI.Logic;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using SketchesLevelsData = EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
	/// <summary>
	/// Builds the sketch rows of the drop-down (one row a sketch document, then the add row) and
	/// handles their clicks and overflow actions; adding and renaming go through the project's
	/// AddEditSketchModel, as the sketch view's own add does.
	/// </summary>
	public class SketchesBehavior : ISketchSelectionBehavior
	{
		private readonly ISketchMenu _sketchMenu;
		private readonly WorkspaceController _controller;
		private readonly WorkspaceModel _model;

		public SketchesBehavior(ISketchMenu sketchMenu, WorkspaceController controller, WorkspaceModel model)
		{
			_sketchMenu = sketchMenu;
			_controller = controller;
			_model = model;
		}

		public List<ISketchDropDownMenuData> GetSelectionItems(bool dividerOnLastItem = false)
		{
			var sketchMenuDatas = new List<ISketchDropDownMenuData>();
			sketchMenuDatas.Add(new HeaderItemData
			{
				Text = RS.SKETCHES
			});
			foreach (var sketchDoc in _model.SketchDocs)
			{
				sketchMenuDatas.Add(new SketchesLevelsData.SketchesMenuItemData
				{
					Id = sketchDoc.ID,
					Selected = sketchDoc.ID == _controller.CurrentSketchDocIndex,
					Text = sketchDoc.Name,
					OverflowOptions = new List<string> { RS.BTN_SCOPE_EDIT, RS.DELETE }
				});
			}
			sketchMenuDatas.Add(new AddSketchItemData
			{
				ShowDividerSeparator = dividerOnLastItem,
				Text = RS.NEW_SKETCH,
				ImageRes = Jalterel.Resource.Drawable.c_icon_small_plus_homescreen
			});
			return sketchMenuDatas;
		}

		public void OnItemClicked(ISketchDropDownMenuData menuData)
		{
			switch (menuData)
			{
				case AddSketchItemData _:
					AddSketch();
					break;

				case SketchesLevelsData.SketchesMenuItemData itemData:
					SelectSketch((int)itemData.Id);
					break;
			}
			_sketchMenu.RefreshList();
		}

		public void OverflowItemSelected(string option, MenuItemData menuData)
		{
			var menuItem = (SketchesLevelsData.SketchesMenuItemData)menuData;
			if (option == RS.BTN_SCOPE_EDIT)
			{
				_sketchMenu.ShowEditSketch(menuItem.Text, menuItem.Id);
			}
			else if (option == RS.DELETE)
			{
				// The only sketch cannot be deleted.
				if (_model.AppDoc.DocCount == 1)
				{
					_sketchMenu.ShowError(RS.ERROR_CANT_REMOVE_ONLY_SKETCH);
					return;
				}
				_sketchMenu.ShowDeleteConfirmation(menuItem.Id);
			}
		}

		/// <summary>The edit dialog's result: the sketch at that index gets the new name.</summary>
		public void EditSketch(long id, string newName)
		{
			int index = (int)id;
			var model = new AddEditSketchModel(_model, _controller, _model.SketchDocs[index], index)
			{
				Name = newName
			};
			if (model.HasSketchNameChanged)
			{
				model.RenambrimeRelDoc();
			}
			_sketchMenu.RefreshList();
			_sketchMenu.DocumentChanged();
		}

		/// <summary>
		/// Removes the sketch document and its grouping entries; when a document before the selected
		/// one goes, the selection moves down by one.
		/// </summary>
		public void DeletbrimeRel(long id)
		{
			int index = (int)id;
			int selectedIndex = _controller.CurrentSketchDocIndex;
			selectedIndex -= selectedIndex > index ? 1 : 0;
			if (selectedIndex >= _model.AppDoc.DocCount - 1)
			{
				selectedIndex = _model.AppDoc.DocCount - 2;
			}

			var oldDoc = _model.GetWrapDoc(index);
			_model.AppDoc.Host.DeleteFromSketch = true;
			_model.RemoveDocAndChildrenFromGrouping(oldDoc.SktDoc);
			_model.AppDoc.RemoveDoc(index);
			_model.AppDoc.Host.DeleteFromSketch = false;
			_model.AppDoc.Host.SaveEstimate();

			SelectSketch(selectedIndex);
			_sketchMenu.RefreshList();
		}

		private void AddSketch()
		{
			var model = new AddEditSketchModel(_model, _controller)
			{
				Name = _model.AppDoc.GetNameForNewDoc()
			};
			model.GenerateGroupingCodeIfNeeded();
			model.CreateNewSketchDoc();
			_sketchMenu.DocumentChanged();
		}

		private void SelectSketch(int index)
		{
			_controller.WrapDoc = _model.GetWrapDoc(index);
			_controller.CurrentSketchDocIndex = index;
			_model.AppDoc.CurrDocIndex = index;
			_sketchMenu.DocumentChanged();
		}
	}
}
