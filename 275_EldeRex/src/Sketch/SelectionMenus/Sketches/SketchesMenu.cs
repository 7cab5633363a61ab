// Gap (no part held it): the drawings-only drop-down that SelectionMenuFragmentFactory creates (the factory is its
// only caller). Written as SketchAndLevelsMenu without the level rows: the existing SketchesBehavior builds the
// rows and handles clicks, and this fragment shows its edit and delete prompts.
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch.Fragments;
using EldeRex.Sketch.Interfaces;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using Shared.Res;

namespace EldeRex.Sketch.SelectionMenus.Sketches
{
	/// <summary>
	/// A fragment for the sketch drop-down that is both the ISketchMenu that SketchesBehavior calls
	/// back and the listener for its own adapter's clicks. User actions go into the behavior, and
	/// the behavior's answers come back here as list refreshes, toasts and dialogs.
	/// </summary>
	public class SketchesMenu : Android.Support.V4.App.Fragment, ISketchMenu, IItemClickListener, IOverflowItemClickListener
	{
		public const string FragmentTag = "EldeRex.Sketch.SelectionMenus.SketchesMenu";
		/// <summary>
		/// The sketch id travels in the delete dialog's bundle under this key, so it survives the
		/// dialog being recreated.
		/// </summary>
		private const string OverflowDataItemBundleKey = "OverflowDataItemBundleKey";
		private const string EditSketchDialogTag = "EldeRex.Sketch.SelectionMenus.SketchesMenuEditSketchDialog";
		private const string ConfirmDeleteDialogTag = "EldeRex.Sketch.SelectionMenus.SketchesMenuConfirmDeleteDialog";

		private SketchesBehavior _sketchesBehavior;
		private IOnSketchDocumentChangedListener _onDocumentChangeListener;
		private XactDropdownListAdapter _adapter;

		public static SketchesMenu Create()
		{
			return new SketchesMenu();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var projectModel = AndroidShared.ModelManager.CurrentProjectModel;
			// The behavior is created here, before OnViewCreated calls RefreshList, which uses it.
			_sketchesBehavior = new SketchesBehavior(this, projectModel.WorkspaceController, projectModel.WorkspaceModel);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// This is null when the host activity does not implement the listener; DocumentChanged
			// then does nothing.
			_onDocumentChangeListener = context as IOnSketchDocumentChangedListener;
		}

		public override void OnResume()
		{
			base.OnResume();
			// The confirmation's callback is a delegate, which a recreated dialog does not keep.
			if (FragmentManager.FindFragmentByTag(ConfirmDeleteDialogTag) is XactMessageDialogFragment deleteFrag)
				deleteFrag.OnPositiveButton = SketchConfirmDelete;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Jalterel.Resource.Layout.f_recyclerview, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			var recyclerView = view.FindViewById<RecyclerView>(Jalterel.Resource.Id.recyclerView);
			// The fragment is passed twice: once as the item-click listener and once as the
			// overflow listener.
			_adapter = new XactDropdownListAdapter(this, this);
			recyclerView.SetLayoutManager(new LinearLayoutManager(view.Context));
			recyclerView.AddItemDecoration(new MenuDividerDecoration(view.Context));
			recyclerView.SetAdapter(_adapter);
			RefreshList();
		}

		public void RefreshList()
		{
			// The ?. covers calls made before the view exists; OnViewCreated fills the list once
			// the adapter is set.
			_adapter?.UpdateList(_sketchesBehavior.GetSelectionItems());
		}

		public void DocumentChanged()
		{
			_onDocumentChangeListener?.OnSketchDocumentChanged();
		}

		public void ShowError(string error)
		{
			UiDisplayUtil.MakeCenteredToast(Activity, error, ToastLength.Short).Show();
		}

		public void ShowEditSketch(string name, long id)
		{
			// The tag check stops a second tap from stacking a duplicate dialog.
			if (FragmentManager.FindFragmentByTag(EditSketchDialogTag) == null)
				SketchDocEditDialog.CreateForEditing(id, name, _sketchesBehavior.EditSketch).Show(FragmentManager, EditSketchDialogTag);
		}

		public void ShowDeleteConfirmation(long id)
		{
			if (FragmentManager.FindFragmentByTag(ConfirmDeleteDialogTag) == null)
			{
				var data = new Bundle();
				// The id goes into the bundle rather than a captured variable, because the bundle
				// is what reaches SketchConfirmDelete after recreation.
				data.PutLong(OverflowDataItemBundleKey, id);
				var dialog = XactMessageDialogFragment.CreateDismissing(RS.SKETCH_DEL_SKETCH, RS.SKETCH_DEL_SKETCH_CONFIRM, RS.SKETCH_DEL_SKETCH, RS.CANCEL, data);
				// The callback is set here for a new dialog; OnResume sets it again on one the
				// FragmentManager restored.
				dialog.OnPositiveButton = SketchConfirmDelete;
				dialog.Show(FragmentManager, ConfirmDeleteDialogTag);
			}
		}

		private void SketchConfirmDelete(Bundle callbackData)
		{
			// This reads back the id stored by ShowDeleteConfirmation. DeletbrimeRel then removes
			// that sketch, moves the selection and refreshes the list.
			_sketchesBehavior.DeletbrimeRel(callbackData.GetLong(OverflowDataItemBundleKey));
		}

		public void OnItemClicked(ISketchDropDownMenuData data)
		{
			// Both the add row and the sketch rows land in the behavior, which refreshes the list
			// afterward.
			_sketchesBehavior.OnItemClicked(data);
		}

		public void OverflowItemClicked(string selectedOption, MenuItemData data)
		{
			// The data must be a sketch row, because the behavior casts it to
			// SketchesMenuItemData.
			_sketchesBehavior.OverflowItemSelected(selectedOption, data);
		}
	}
}
