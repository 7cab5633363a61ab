/*
 * Android fragment that shows sketches and floor levels as one list and acts as the menu for both
 * behaviours. OnCreate wires a SketchesBehavior and a LevelsBehavior to the current project's
 * workspace and joins them in a SketchesAndLevelBehavior. The adapter passes taps and overflow
 * choices back to that combined behaviour, which calls this fragment to refresh the list, push
 * selections to the host, show toasts, or open edit and confirm dialogs. The dialogs are looked up
 * by tag so that duplicates are not opened. The id a dialog acts on travels in a Bundle and is
 * read back in the confirm handlers.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch.Interfaces;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using EldeRex.Sketch.SketchWorkspace;
using Ixdalor.Helpers.SketchHelpers;
using SketchesLevelsData = EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using Shared.Data;
using Ixrerio.Data;
using static Android.Support.V7.Widget.RecyclerView;
using Shared.Logging;
using Sketch.Interface;
using static Sketch.UI.Logic.WorkspaceController;
using static EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data.MenuItemData;
using Shared.Res;
using EldeRex.Sketch.Fragments;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
	public class SketchAndLevelsMenu : Android.Support.V4.App.Fragment, ISketchMenu, ILevelMenu, IItemClickListener, IOverflowItemClickListener, ISketchLevelEditDialogListener
	{
		public const string FragmentTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu";
		/// <summary>
		/// One key holds both sketch ids and level ids in confirm-dialog callback data.
		/// </summary>
		private const string OverflowDataItemBundleKey = "OverflowDataItemBundleKey";
		private const string EditSketchDialogTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenuEditSketchDialog";
		private const string ConfirmDeletbrimeRelDialogTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenuConfirmDeletbrimeRelDialog";
		private const string EditLevelDialogTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenuEditLevelDialog";
		private const string ConfirmRemoveLevelDialogTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu.ConfirmRemoveLevelDialog";
		private const string UnableToRemoveLevelErrorDialogTag = "EldeRex.Sketch.SelectionMenus.SketchAndLevelsMenu.UnableToRemoveLevelErrorDialog";
		private const string PositionToDeleteKey = "PositionToDelete";

		private SketchesAndLevelBehavior _sketchesAndLevelBehavior;

		private IOnSketchSelectionChangedListener _onSketchSelectionChangeListener;
		private IOnSketchDocumentChangedListener _onDocumentChangeListener;
		private RecyclerView _recyclerView;
		private XactDropdownListAdapter _adapter;

		public static SketchAndLevelsMenu Create()
		{
			return new SketchAndLevelsMenu();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Both behaviours share the controller and model of the project that is current when
			// the fragment is created.
			var workspaceController = AndroidShared.ModelManager.CurrentProjectModel.WorkspaceController;
			var workspaceModel = AndroidShared.ModelManager.CurrentProjectModel.WorkspaceModel;
			var sketchBehavior = new SketchesBehavior(this, workspaceController, workspaceModel);
			var levelBehavior = new LevelsBehavior(new SketchLevelHelper(workspaceController, workspaceModel), this);
			_sketchesAndLevelBehavior = new SketchesAndLevelBehavior(sketchBehavior, levelBehavior);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// The host activity gets callbacks only if it implements these interfaces; otherwise
			// the fields stay null and the ?. calls below skip them.
			_onSketchSelectionChangeListener = context as IOnSketchSelectionChangedListener;
			_onDocumentChangeListener = context as IOnSketchDocumentChangedListener;
		}

		public override void OnPause()
		{
			base.OnPause();
			// Closes any sub-dialogs that the level edit dialog may have open before the fragment
			// pauses.
			var fragment = FragmentManager.FindFragmentByTag(EditLevelDialogTag) as SketchLevelEditDialog;
			fragment?.CloseAnyOpenSubDialogs();
		}

		public override void OnResume()
		{
			base.OnResume();
			// Confirm dialogs that the fragment manager still holds get their positive-button
			// handlers set again here. When a level confirm dialog is found, the method returns
			// before the sketch confirm dialog is checked.
			var deleteLevelFrag = FragmentManager.FindFragmentByTag(ConfirmRemoveLevelDialogTag) as XactMessageDialogFragment;
			if (deleteLevelFrag != null)
			{
				deleteLevelFrag.OnPositiveButton = OnDeleteLevelConfirmed;
				return;
			}
			var deleteFrag = FragmentManager.FindFragmentByTag(ConfirmDeletbrimeRelDialogTag) as XactMessageDialogFragment;
			if (deleteFrag != null)
			{
				deleteFrag.OnPositiveButton = SketchConfirmDelete;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_onSketchSelectionChangeListener = null;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager adds the returned view to the
			// container.
			return inflater.Inflate(Jalterel.Resource.Layout.f_recyclerview, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			_recyclerView = view.FindViewById<RecyclerView>(Jalterel.Resource.Id.recyclerView);
			// The fragment serves as both the item click listener and the overflow listener, so
			// adapter events reach the Behavior Hookups region.
			_adapter = new XactDropdownListAdapter(this, this);
			var recyclerViewLayoutManager = new LinearLayoutManager(view.Context);
			_recyclerView.SetLayoutManager(recyclerViewLayoutManager);
			_recyclerView.SetItemAnimator(new Android.Support.V7.Widget.DefaultItemAnimator());
			_recyclerView.AddItemDecoration(new MenuDividerDecoration(view.Context));
			_recyclerView.SetAdapter(_adapter);
			// Fills the list as soon as the view exists.
			RefreshList();
		}

		public void RefreshList()
		{
			// Uses the default of no divider after the final add-level entry.
			_adapter.UpdateList(_sketchesAndLevelBehavior.GetSelectionItems());
		}

		public void DocumentChanged()
		{
			_onDocumentChangeListener?.OnSketchDocumentChanged();
		}

		public void UpdateSelections()
		{
			// Sends the project's currently selected groups to the host.
			_onSketchSelectionChangeListener?.OnSketchSelectionChanged(GetSelectedGroups());
		}

		public void ShowError(string error)
		{
			UiDisplayUtil.MakeCenteredToast(Activity, error, ToastLength.Short).Show();
		}

		public void ShowEditSketch(string name, long id)
		{
			// The tag check keeps a second edit-sketch dialog from opening while one is showing.
			if (FragmentManager.FindFragmentByTag(EditSketchDialogTag) == null)
				SketchDocEditDialog.CreateForEditing(id, name, _sketchesAndLevelBehavior.SketchBehavior.EditSketch).Show(FragmentManager, EditSketchDialogTag);
		}

		public void ShowDeleteConfirmation(long id)
		{
			if (FragmentManager.FindFragmentByTag(ConfirmDeletbrimeRelDialogTag) == null)
			{
				// The sketch delete string serves as both title and positive button label; the
				// sketch id goes along in the callback Bundle.
				var dialog = XactMessageDialogFragment.CreateDismissing(RS.SKETCH_DEL_SKETCH, RS.SKETCH_DEL_SKETCH_CONFIRM, RS.SKETCH_DEL_SKETCH, RS.CANCEL, CreateCallbackData(id));
				dialog.OnPositiveButton = SketchConfirmDelete;
				dialog.Show(FragmentManager, ConfirmDeletbrimeRelDialogTag);
			}
		}

		public void ShowEditLevel(long id)
		{
			// Only one level edit dialog may be open; adding and editing share this tag.
			if (FragmentManager.FindFragmentByTag(EditLevelDialogTag) is SketchLevelEditDialog)
				return;
			SketchLevelEditDialog.CreateForEditing(_sketchesAndLevelBehavior.LevelsBehavior.GetLevelPropData(id), _sketchesAndLevelBehavior.LevelsBehavior).Show(FragmentManager, EditLevelDialogTag);
		}

		public void ShowAddLevel(LevelPropData levelData)
		{
			if (FragmentManager.FindFragmentByTag(EditLevelDialogTag) is SketchLevelEditDialog)
				return;
			// The level behaviour is passed as the dialog's listener, so saving leads to
			// SaveNewLevel or SaveEditedLevel there.
			SketchLevelEditDialog.CreateForAdding(levelData, _sketchesAndLevelBehavior.LevelsBehavior).Show(FragmentManager, EditLevelDialogTag);
		}

		public void ShowLevelDeleteConfirmation(long id)
		{
			// The level's name becomes the dialog title. Unlike the other dialog methods, this one
			// does no tag check before showing.
			var dialog = XactMessageDialogFragment.CreateDismissing(_sketchesAndLevelBehavior.LevelsBehavior.GetLevelPropData(id).Name, Shared.Res.RS.CONFIRM_REMOVE_LEVEL, Shared.Res.RS.OK, Shared.Res.RS.CANCEL, CreateCallbackData(id));
			dialog.OnPositiveButton = OnDeleteLevelConfirmed;
			dialog.Show(FragmentManager, ConfirmRemoveLevelDialogTag);
		}

		public string GenUniqueLevelCodeFromName(string name, long id)
		{
			return _sketchesAndLevelBehavior.LevelsBehavior.GenUniqueLevelCodeFromName(name, id);
		}

		private void SketchConfirmDelete(Bundle callbackData)
		{
			// The sketch id is read back from the Bundle made by CreateCallbackData.
			var sketchId = callbackData.GetLong(OverflowDataItemBundleKey);
			_sketchesAndLevelBehavior.SketchBehavior.DeletbrimeRel(sketchId);
			// After a sketch is removed, the levels are reloaded and the first one is selected.
			_sketchesAndLevelBehavior.LevelsBehavior.RefreshLevels();
		}

		public void OnDeleteLevelConfirmed(Bundle callbackData)
		{
			var id = callbackData.GetLong(OverflowDataItemBundleKey);
			_sketchesAndLevelBehavior.LevelsBehavior.OnConfirmDeleteLevel(id);
		}

		private Bundle CreateCallbackData(long id)
		{
			var data = new Bundle();
			data.PutLong(OverflowDataItemBundleKey, id);
			return data;
		}

		private List<int> GetSelectedGroups()
		{
			return ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups();
		}

		#region Level Edit Dialog Interactions

		public void SaveNewLevel(LevelPropData levelData, bool addAbove)
		{
			_sketchesAndLevelBehavior.LevelsBehavior.SaveNewLevel(levelData, addAbove);
		}

		public void SaveEditedLevel(LevelPropData levelData)
		{
			// Besides saving, the render view is cleared and redrawn when the workspace is an
			// AndroidWorkspace whose view is a SketchRenderView; for any other type the cast gives
			// null and the redraw is skipped.
			_sketchesAndLevelBehavior.LevelsBehavior.SaveEditedLevel(levelData);
			((ModelManager.CurrentProjectModel.WorkspaceModel.Workspace as AndroidWorkspace)?.WorkspaceView as SketchRenderView)?.ClearAndInvalidate();
		}

		#endregion

		#region Behavior Hookups

		/// <summary>
		/// Passes adapter taps to the combined behaviour, which dispatches on the item's type.
		/// </summary>
		public void OnItemClicked(ISketchDropDownMenuData data)
		{
			_sketchesAndLevelBehavior.OnItemClicked(data);
		}

		/// <summary>
		/// Passes overflow choices on in the same way as item taps.
		/// </summary>
		public void OverflowItemClicked(string selectedOption, MenuItemData data)
		{
			_sketchesAndLevelBehavior.OverflowItemSelected(selectedOption, data);
		}


		#endregion
	}
}
