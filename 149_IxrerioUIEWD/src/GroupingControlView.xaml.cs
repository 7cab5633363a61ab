using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Core.Sys;
using Core.UI;
using Core.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.UI.Low;
using Ixrerio.MP.EWD.ViewModel;
using System.Windows.Threading;
using System.Windows.Interactivity;
using Ixrerio.Data.Res;
using Ixrerio.UI.GlobalChanges;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.Interface;


namespace Ixrerio.UI.EWD
{
	public partial class GroupingControlView : EstimateChild, IViewControl<GroupingControlPresenter, GroupingControlModel>
	{
		/// <summary>
		/// Comment the member fields at this point, ahead of the first one.
		/// </summary>
		private GroupingControlPresenter _presenter;

		/// <summary>
		/// Keys for the drag payload: the list of dragged groups, and the drag-cue view model that
		/// OnDropQuery updates while hovering.
		/// </summary>
		private const string DRAGDROP_DRAG_DATA = "DRAG_DATA";
		private const string DRAGDROP_UI_DATACONTEXT = "UI_DATACONTEXT";
        /// <summary>
        /// UniqueName values that the edit, validate and end-edit handlers use to tell the calc and
        /// depreciation columns apart.
        /// </summary>
        private const string CALC_COL_UNIQUE_NAME = "Calc";
        private const string DEPRECIATION_COL_UNIQUE_NAME = "Depreciation";

		/// <summary>
		/// A one-shot flag. When set, the next SelectionChanging is cancelled and the flag is
		/// cleared. It is set when collapsing a row would drop a selection, when the dimension
		/// dialog opens, and when Space restores CurrentItem.
		/// </summary>
		private bool _cancelSelectionChangingEvent = false;
		/// <summary>
		/// A one-shot flag. The next SelectionChanged only re-marks the removed items and skips the
		/// normal handling.
		/// </summary>
		private bool _ignoreSelectionChangedEvent = false;
		/// <summary>
		/// Stays true until the first DataLoaded, so saved selections and expanded state are
		/// restored exactly once.
		/// </summary>
		private bool _initializing = true;
		/// <summary>
		/// While true, expand and collapse changes come from restoring state, not from the user.
		/// Selection handling and RowIsExpandedChanging treat them differently.
		/// </summary>
		private bool _restoringExpandedState = false;
		private GroupingPadFormView _groupingPadFormView;
		private DispatcherTimer _setAnchorTimer;
		/// <summary>
		/// Reentrancy guard so OnBeforeSelectionChanged and OnAfterSelectionChanged run only around
		/// the outermost SelectionChanged.
		/// </summary>
		private bool _changingSelection;

		public GroupingControlView()
		{
			InitializeComponent();
			_treeView.KeyboardCommandProvider = new GroupingControlKeyboardCommandProvider(_treeView);
			_initializing = true;

			_treeView.DataLoaded += treeView_DataLoaded;

			// handledEventsToo lets these handlers still run when the tree list view has already
			// marked the drag events handled.
			DragDropManager.AddDropHandler(_treeView, OnDragDrop, handledEventsToo: true);
			DragDropManager.AddDragInitializeHandler(_treeView, OnDragInitialize, handledEventsToo: true);
			DragDropManager.AddDragOverHandler(_treeView, OnDropQuery, handledEventsToo: true);
			DragDropManager.AddGiveFeedbackHandler(_treeView, OnDragDropFeedback, handledEventsToo: true);

		}

		/// <summary>
		/// Connects the presenter's callbacks to this view. CleanUpControl undoes these
		/// connections, so any callback added here should also be removed there.
		/// </summary>
		public void Initialize([NotNull] GroupingControlPresenter presenter)
		{
			_presenter = presenter;

			DataContext = _presenter;

			// Warning is removed before it is added, so this view holds exactly one subscription
			// whether or not the presenter is already initialized. CleanUpControl unsubscribes it
			// unconditionally.
			_presenter.Warning -= SendWarning;
			_presenter.Warning += SendWarning;

			_presenter.YesNoQuestion += AskYesNoQuestion;

			_presenter.PresentGroupingDeleteView = PresentGroupingDeleteView;
			_presenter.PresentEstGroupSLView = PresentEstGroupSLView;

			_presenter.ExpandGroupingItem = ExpandGroupingItem;
			_presenter.SelectGroupingItem = SelectGroupingItem;
			_presenter.RestoreExpandedState = RestoreExpandedState;
			_presenter.SetSelections += SetSelections;
			_presenter.OnGroup = ShowGroupingPadForm;
			_presenter.OnAdd = ShowGroupingPadForm;
			_presenter.OnDimension = ShowDimensionView;
			_presenter.PresentGlobalChanges = PresentGlobalChanges;
			_presenter.ShowFilterOptions = ShowFilterOptions;
			_presenter.OpenGroupingPasteDialog += OpenGroupingPasteDialog;
			_presenter.NavigateToSketch += NavigateToSketch;
			_presenter.CloseGroupingPadFormRequested += OnCloseGroupingPadFormViewRequested;
			_presenter.ShowLinDupView += ShowLinDupView;
			_presenter.ShowLineItemPadDialogView = ShowLineItemPadDialogView;

			_presenter.ShowBaseDimensionForm += ShowBaseDimensionForm;

			_presenter.CleanupEvent += CleanUpControl;

			// Columns are added once, on the first Loaded, and the handler then removes itself.
			// Loading again does not add duplicate columns.
			Loaded += WhenLoadedAdjustColumnsToDealWithTelerikProblem;

			_presenter.Initialized();

			_treeView.KeyUp += Canvas_KeyUp;
		}

		private void NavigateToSketch()
		{
			OnRequestNavigate(_presenter.ProfileCode, _presenter.ProjectCode, EWDestination.Sketch);
		}

		private void OpenGroupingPasteDialog(GroupingPasteOptionsViewModel viewModel)
		{
			GroupingPasteOptionsDialog dialog = new GroupingPasteOptionsDialog() { DataContext = viewModel };
			dialog.SetOwnerControl(this);
			dialog.ShowDialog();
		}

		/// <summary>
		/// Detaches every presenter callback, the key handler and the anchor timer, so the
		/// presenter no longer holds a reference to this view.
		/// </summary>
		public override void CleanUpControl()
		{
			if (_presenter != null)
			{
				_presenter.YesNoQuestion -= AskYesNoQuestion;
				_presenter.Warning -= SendWarning;
				_presenter.PresentGroupingDeleteView = null;
				_presenter.PresentEstGroupSLView = null;
				_presenter.ExpandGroupingItem = null;
				_presenter.SelectGroupingItem = null;
				_presenter.RestoreExpandedState = null;
				_presenter.SetSelections -= SetSelections;
				_presenter.OnGroup = null;
				_presenter.OnAdd = null;
				_presenter.OnDimension = null;
				_presenter.PresentGlobalChanges = null;
				_presenter.ShowFilterOptions = null;
				_presenter.OpenGroupingPasteDialog -= OpenGroupingPasteDialog;
				_presenter.NavigateToSketch -= NavigateToSketch;
				_presenter.CloseGroupingPadFormRequested -= OnCloseGroupingPadFormViewRequested;
				_presenter.ShowLinDupView -= ShowLinDupView;
				_presenter.ShowLineItemPadDialogView = null;
				_presenter.ShowBaseDimensionForm -= ShowBaseDimensionForm;
				_presenter.CleanupEvent -= CleanUpControl;
			}

			if (_treeView != null)
			{
				_treeView.KeyUp -= Canvas_KeyUp;
			}

			if (_setAnchorTimer != null)
			{
				_setAnchorTimer.Stop();
				_setAnchorTimer.Tick -= SetAnchorTick;
				_setAnchorTimer = null;
			}

			base.CleanUpControl();
		}

		private void WhenLoadedAdjustColumnsToDealWithTelerikProblem([CanBeNull] object s, [CanBeNull] object e)
		{
			Loaded -= WhenLoadedAdjustColumnsToDealWithTelerikProblem;
			AdjustColumns();
		}

		/// <summary>
		/// Adds only the optional columns the presenter asks for, then forces every column
		/// read-only when the presenter is read-only.
		/// </summary>
		private void AdjustColumns()
		{
			if (_presenter.ShowCalcColumn)
			{
                // Cell editing starts on a single click, on the current cell, or on F2, so calc
                // values can be typed directly.
                this._treeView.EditTriggers = GridViewEditTriggers.CellClick | GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.F2;

                GridViewDataColumn valueCol = new GridViewDataColumn
				{
					Header = RS.CALC_COL,
					TextAlignment = TextAlignment.Right,
					DataMemberBinding = new System.Windows.Data.Binding(CALC_COL_UNIQUE_NAME) { Mode = System.Windows.Data.BindingMode.TwoWay },
					IsReadOnlyBinding = new System.Windows.Data.Binding("IsCalcReadOnly"),
                    MinWidth = 60,
					HeaderTextAlignment = TextAlignment.Right,
                    UniqueName = CALC_COL_UNIQUE_NAME
				};
				_treeView.Columns.Add(valueCol);
			}

			if (_presenter.ShowSketchOptsColumn)
			{
				GridViewDataColumn sketchOpts = new GridViewDataColumn
				{
					Header = " ",
					TextAlignment = TextAlignment.Right,

					IsReadOnlyBinding = new System.Windows.Data.Binding("SketchOptionsReadOnly"),
					CellTemplate = this.Resources["_sketchOptsColumnDT"] as DataTemplate
				};
				_treeView.Columns.Add(sketchOpts);
			}

			if (_presenter.ShowQuantityColumn)
			{
				GridViewDataColumn quantityCol = new GridViewDataColumn
				{
					Header = RS.EWD2_QUANTITY,
					TextAlignment = TextAlignment.Right,
					DataMemberBinding = new System.Windows.Data.Binding("Quantity"),
					IsReadOnly = true,
					MinWidth = 60,
                    HeaderTextAlignment = TextAlignment.Right
				};

				_treeView.Columns.Add(quantityCol);
			}

            if (_presenter.ShowDepreciationColumn)
			{
				GridViewDataColumn deprecCol = new GridViewDataColumn
				{
					Header = RS.EWD2_DEPRECIATION,
					TextAlignment = TextAlignment.Right,
                    DataMemberBinding = new System.Windows.Data.Binding("DepreciationDisplay"),
					IsReadOnlyBinding = new System.Windows.Data.Binding("IsDepreciationReadOnly"),
					MinWidth = 70,
					HeaderTextAlignment = TextAlignment.Right,
					CellEditTemplate = this.Resources["_depreciationColumnDT"] as DataTemplate,
					UniqueName = DEPRECIATION_COL_UNIQUE_NAME
				};

				_treeView.Columns.Add(deprecCol);
			}

            // Each column is made current in turn, and the column that was current before is
            // restored afterwards. The loop only ORs in read-only, so a column that was already
            // read-only is never made editable.
            var oldCurrentColumn = _treeView.CurrentColumn;

            bool readOnly = _presenter.IsReadOnly;
            foreach (global::Telerik.Windows.Controls.GridViewColumn col in _treeView.Columns)
			{
				col.IsReadOnly |= readOnly;

				_treeView.CurrentColumn = col;
			}

            _treeView.CurrentColumn = oldCurrentColumn;
		}

		private void ShowBaseDimensionForm(Ixrerio.MP.Proj.Presenter.Dim.BaseDimensionFormPresenter presenter)
		{
			Dim.BaseDimensionFormView view = new Dim.BaseDimensionFormView();
			view.Initialize(presenter);
			view.ShowDialog();
		}

		private void ShowDimensionView([NotNull] EditGroupingPopupPresenter presenter)
		{
			EditGroupingPopupView v = new EditGroupingPopupView();
			v.Initialize(presenter);
			v.SetOwner(this);

			// Set before the modal dialog opens. Both the SelectionChanging and the
			// SelectionChanged that follow are then suppressed or specially handled.
			_cancelSelectionChangingEvent = true;
			_ignoreSelectionChangedEvent = true;

			v.ShowDialog();
		}

		public void ShowGroupingPadForm([NotNull] GroupingPadFormPresenter presenter)
		{
			_groupingPadFormView = new GroupingPadFormView();
			_groupingPadFormView.Initialize(presenter);
			_groupingPadFormView.SetOwner(this);
			_groupingPadFormView.ShowDialog();
		}

		/// <summary>
		/// Assumes the pad form is open. The reference is cleared so a later close request cannot
		/// reach a window that is already closed.
		/// </summary>
		private void OnCloseGroupingPadFormViewRequested(object sender, EventArgs e)
		{
			_groupingPadFormView.Close();
			_groupingPadFormView = null;
		}

		public void ShowLinDupView(LinDupPresenter presenter)
		{
			LinDupView view = new LinDupView();
			view.Initialize(presenter);
			view.SetOwnerControl(this);
			view.ShowDialog();
		}

		public void ShowLineItemPadDialogView(LineItemPadDialogPresenter presenter)
		{
			LineItemPadDialogView view = new LineItemPadDialogView();
			view.Initialize(presenter);
			view._lineItemPad._isDialogView = true;
			view.SetOwnerControl(this);
			view.ShowDialog();
		}

		private void ShowFilterOptions([NotNull] GroupingFilterOptionsPresenter presenter)
		{
			var view = new GroupingFilterOptionsView();
			view.Initialize(presenter);
			view.SetOwner(this);
			view.ShowDialog();
		}

		/// <summary>
		/// Runs only for the first data load and then unsubscribes. Selections are loaded before
		/// the expanded state is reapplied.
		/// </summary>
		private void treeView_DataLoaded([CanBeNull] object sender, [CanBeNull] EventArgs e)
		{
            if (_initializing)
            {
                _initializing = false;
                _presenter.LoadSelections();
                RestoreExpandedState();
                _treeView.DataLoaded -= treeView_DataLoaded;
            }
		}

		/// <summary>
		/// Drag is cancelled when the view is read-only, when nothing is selected, or when any
		/// dragged group may not move within its own parent.
		/// </summary>
		private void OnDragInitialize(object sender, DragInitializeEventArgs e)
		{
			if (_presenter.IsReadOnly)
			{
				e.Cancel = true;
				e.Handled = true;
				e.AllowedEffects = DragDropEffects.None;
				return;
			}

			var selection = e.Data as IList;
			List<GroupingFilterInfo> list = new List<GroupingFilterInfo>();
			if (selection != null)
			{
				list.AddRange(selection.OfType<GroupingFilterInfo>());
			}

			// Each item is tested alone, with its own ParentID as both destination and parent.
			// Items from different parents are therefore each judged against their own parent.
			bool canDrag = list.Count > 0 && list.All(item => _presenter.IsMoveAllowed(new Collection<GroupingFilterInfo>() { item }, item.ParentID, item.ParentID));
			if (!canDrag)
			{
				e.Cancel = true;
				e.Handled = true;
				e.AllowedEffects = DragDropEffects.None;
				return;
			}

			IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
			// SetData for under drag-cue
			// This allows the root Drag-Visual to make available properties to the attached Drag-Cue.
			TreeListViewDragCue dragCue = e.DragVisual as TreeListViewDragCue;
			if (dragCue != null)
			{
				TreeListDragCueViewModel dragCueViewModel = TreeListDragCueViewModel.CreateAndAttachViewModelFor(dragCue);
				DragDropPayloadManager.SetData(payload, DRAGDROP_UI_DATACONTEXT, dragCueViewModel);
			}

			// SetData for normal drag-drop operations.
			DragDropPayloadManager.SetData(payload, DRAGDROP_DRAG_DATA, list);
			e.Data = payload;
		}
        
		/// <summary>
		/// Sets the allowed effect and the drag-cue tooltip while hovering. A drop is refused onto
		/// one of the dragged items, when the presenter refuses the move, or next to a root group
		/// (ParentID -1); a root group accepts only Inside.
		/// </summary>
		private void OnDropQuery(object sender, global::Telerik.Windows.DragDrop.DragEventArgs e)
		{
			var destinationRow = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();

            var dataBeingDragged = DragDropPayloadManager.GetDataFromObject(e.Data, DRAGDROP_DRAG_DATA) as IList<GroupingFilterInfo>;

			DragDropEffects effects = DragDropEffects.None;
			string itemParentName = string.Empty;
			Collection<GroupingFilterInfo> draggedItems;
			GroupingFilterInfo destinationItem;
            TreeListViewDropPosition dropPosition;

			if (destinationRow != null && dataBeingDragged != null && GetDragDropInfo(destinationRow, dataBeingDragged, out draggedItems, out destinationItem, out dropPosition))
			{
				if (draggedItems.Contains(destinationItem)
					|| !_presenter.IsMoveAllowed(draggedItems, destinationItem.ID, destinationItem.ParentID)
                    || (destinationItem.ParentID == -1 && dropPosition != TreeListViewDropPosition.Inside))
				{
					effects = DragDropEffects.None;
				}
				else
				{
					itemParentName = _presenter.TranslateRoomName(destinationItem.RoomName);
					effects = DragDropEffects.Move;
				}
			}

			e.Effects = effects;
			
			var dragCueViewModel = DragDropPayloadManager.GetDataFromObject(e.Data, DRAGDROP_UI_DATACONTEXT) as TreeListDragCueViewModel;

			if (dragCueViewModel == null)
				return;

			if (effects == DragDropEffects.None)
			{
				dragCueViewModel.AllowDrop = false;
				dragCueViewModel.ToolTipContent = Core.Data.Res.RS.DROP_NOT_POSSIBLE;
			}
			else
			{
				dragCueViewModel.AllowDrop = true;
				dragCueViewModel.ToolTipContent = string.IsNullOrEmpty(itemParentName) ? string.Empty : Core.Data.Res.RS.DROP_INSIDE_(itemParentName);
			}
		}

		/// <summary>
		/// Acts only when the last drag-over left a non-None effect, so the checks in OnDropQuery
		/// also gate the actual move.
		/// </summary>
		private void OnDragDrop(object sender, global::Telerik.Windows.DragDrop.DragEventArgs e)
		{
			var destinationRow = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();

            var dataBeingDragged = DragDropPayloadManager.GetDataFromObject(e.Data, DRAGDROP_DRAG_DATA) as IList<GroupingFilterInfo>;

			Collection<GroupingFilterInfo> draggedItems;
			GroupingFilterInfo destinationItem;
            TreeListViewDropPosition dropPosition;
			if (dataBeingDragged != null && e.Effects != DragDropEffects.None && GetDragDropInfo(destinationRow, dataBeingDragged, out draggedItems, out destinationItem, out dropPosition))
			{
				MoveItems(draggedItems, destinationItem, dropPosition);
			}
		}

        private void OnDragDropFeedback(object sender, global::Telerik.Windows.DragDrop.GiveFeedbackEventArgs e)
        {
            var effects = e.Effects;
            if (effects == DragDropEffects.None)
            {
                e.SetCursor(Cursors.No);
            }
            else
            {
                e.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// A drop onto a dragged item, or onto a descendant of any dragged item, does nothing.
        /// Otherwise every item is moved and the moved IDs become the marked selection.
        /// </summary>
        private void MoveItems([NotNull] IEnumerable<GroupingFilterInfo> droppedItems, [NotNull] GroupingFilterInfo targetItem, TreeListViewDropPosition relativeDropPosition)
        {
			var draggedList = droppedItems as List<GroupingFilterInfo> ?? droppedItems.ToList();
			if (draggedList.Contains(targetItem) || draggedList.Any(droppedItem => IsSubItem(droppedItem.SubGroups, targetItem)))
			{
				return;
			}

			List<int> markIDs = new List<int>();
			foreach (var droppedItem in draggedList)
			{
				MoveItem(droppedItem, targetItem, relativeDropPosition);
				markIDs.Add(droppedItem.ID);
			}

			_presenter.MarkSelections(markIDs);
        }

		/// <summary>
		/// Inside makes the target the new parent, with previous sibling 0. Before and After go
		/// through DoDragDrop, which works out the parent and previous sibling from the target's
		/// position.
		/// </summary>
		private void MoveItem([NotNull] GroupingFilterInfo droppedItem, [NotNull] GroupingFilterInfo targetItem, TreeListViewDropPosition relativeDropPosition)
		{
			if (droppedItem == targetItem || IsSubItem(droppedItem.SubGroups, targetItem))
			{
				return;
			}

			ObservableCollection<GroupingFilterInfo> treeViewDataSource = (ObservableCollection<GroupingFilterInfo>)_treeView.ItemsSource;

			ObservableCollection<GroupingFilterInfo> parentCollection = GetParentCollection(treeViewDataSource, droppedItem);

            if (relativeDropPosition == TreeListViewDropPosition.Inside)
            {
				_presenter.MoveGroup(droppedItem.ID, targetItem.ID, 0);
                return;
            }
            else if (relativeDropPosition == TreeListViewDropPosition.Before)
            {
				DoDragDrop(treeViewDataSource, parentCollection, droppedItem, targetItem, relativeDropPosition);
            }
            else if (relativeDropPosition == TreeListViewDropPosition.After)
            {
				DoDragDrop(treeViewDataSource, parentCollection, droppedItem, targetItem, relativeDropPosition);
            }
		}

        /// <summary>
        /// Sends the presenter the new parent and the ID of the sibling the dropped item should
        /// follow, where 0 means first. Example: the target is at index 2 among its siblings. With
        /// After, indexToUse is 3 and the previous sibling is the target itself, siblings[2]. With
        /// Before, indexToUse is 2 and the previous sibling is siblings[1]. With Before at index 0
        /// the value is 0.
        /// </summary>
        private void DoDragDrop([NotNull] ObservableCollection<GroupingFilterInfo> sourceCollection, [NotNull] ObservableCollection<GroupingFilterInfo> parentCollection, [NotNull] GroupingFilterInfo droppedItem, [NotNull] GroupingFilterInfo targetItem, TreeListViewDropPosition relativeDropPosition)
        {
			int id = droppedItem.ID;
			int parentID = 0;
			int previousSiblingSortOrder = 0;

			var targetParentCollection = GetParentCollection(sourceCollection, targetItem);

            // If the target is not found in the tree, or lies under the dropped item, both values
            // stay 0.
            if (targetParentCollection != null && !IsSubItem(droppedItem.SubGroups, targetItem))
            {
                int targetIndex = targetParentCollection.IndexOf(targetItem);
                if (targetIndex != -1)
                {
                    parentID = targetItem.ParentID;

                    int indexToUse = relativeDropPosition == TreeListViewDropPosition.After ? checked(targetIndex + 1) : targetIndex;
					previousSiblingSortOrder = checked(indexToUse - 1) >= 0 ? targetParentCollection[checked(indexToUse - 1)].ID : 0;
                }
            }

            _presenter.MoveGroup(id, parentID, previousSiblingSortOrder);
        }


        /// <summary>
        /// Reads the drop position from the attached DropPositionProperty of the row under the
        /// pointer. Returns false only when there is no row.
        /// </summary>
        private bool GetDragDropInfo(GridViewRow destinationRow, IList<GroupingFilterInfo> dataBeingDragged, out Collection<GroupingFilterInfo> droppedItems, out GroupingFilterInfo targetItem, out TreeListViewDropPosition dropPosition)
        {
            droppedItems = null;
            targetItem = null;
            dropPosition = TreeListViewDropPosition.Inside;

            if (destinationRow != null)
            {
                droppedItems = new Collection<GroupingFilterInfo>(dataBeingDragged);
                targetItem = destinationRow.DataContext as GroupingFilterInfo;
                dropPosition = (TreeListViewDropPosition)destinationRow.GetValue(RadTreeListView.DropPositionProperty);
                return true;
            }

            return false;
        }

#if false // Written against Telerik's older RadDragAndDropManager (DragDropEventArgs.Options), which the stand-in lacks; nothing calls this overload.
        private bool GetDragDropInfo([NotNull] global::Telerik.Windows.Controls.DragDrop.DragDropEventArgs e, out Collection<GroupingFilterInfo> droppedItems, out GroupingFilterInfo targetItem, out TreeListViewDropPosition dropPosition)
        {
            droppedItems = null;
            targetItem = null;
            dropPosition = TreeListViewDropPosition.Inside;

            var destinationRow = e.Options.Destination as GridViewRow;
            if (destinationRow != null)
            {
                droppedItems = new Collection<GroupingFilterInfo>();

                var items = e.Options.Payload as Collection<object>;
                foreach (var item in items)
                {
                    droppedItems.Add(item as GroupingFilterInfo);
                }

                targetItem = destinationRow.DataContext as GroupingFilterInfo;
                dropPosition = (TreeListViewDropPosition)destinationRow.GetValue(RadTreeListView.DropPositionProperty);
                return true;
            }

            return false;
        }
#endif

		/// <summary>
		/// A depth-first search for the collection that directly contains the item. Returns null
		/// when the item is not in the tree.
		/// </summary>
		[CanBeNull]
		private ObservableCollection<GroupingFilterInfo> GetParentCollection([NotNull] ObservableCollection<GroupingFilterInfo> items, [NotNull] GroupingFilterInfo item)
		{
			if (items.Contains(item))
			{
				return items;
			}

			foreach (var treeItem in items)
			{
				var parentCollection = GetParentCollection(treeItem.SubGroups, item);

				if (parentCollection != null)
				{
					return parentCollection;
				}
			}

			return null;
		}

		/// <summary>
		/// Matches by reference or by equal ID at any depth below the given collection.
		/// </summary>
		private bool IsSubItem([NotNull] ObservableCollection<GroupingFilterInfo> items, [NotNull] GroupingFilterInfo item)
		{
			if (items.Contains(item) || items.Any(i => i.ID == item.ID))
			{
				return true;
			}

			foreach (var treeItem in items)
			{
				if (IsSubItem(treeItem.SubGroups, item))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Right-clicking an unselected row passes only that row's ID to MarkAllSelections, so the
		/// menu acts on it. Outside any row the menu stays closed and ClickedSelection is -1.
		/// </summary>
		private void _contextMenu_Opened(object sender, RoutedEventArgs e)
		{
			RadContextMenu menu = (RadContextMenu)sender;
			GridViewRow row = menu.GetClickedElement<GridViewRow>();
			if (row != null)
			{
				GroupingFilterInfo data = (GroupingFilterInfo)row.DataContext;
				var idsToMark = new List<int>() { data.ID };
				if (!data.IsSelected)
				{
					_presenter.MarkAllSelections(idsToMark);
				}
				_presenter.ClickedSelection = data.ID;

				menu.IsOpen = true;
			}
			else
			{
				menu.IsOpen = false;
				_presenter.ClickedSelection = -1;
			}
		}

		private void _contextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			_presenter.SetMenuState();
		}

		/// <summary>
		/// An empty sequence leaves the current selection untouched. Otherwise the tree's selection
		/// is rebuilt from the items flagged IsSelected.
		/// </summary>
		private void SetSelections([NotNull] IEnumerable<GroupingFilterInfo> selections)
		{
			if (!selections.Any())
			{
				return;
			}

			_treeView.SelectedItems.Clear();
			foreach (var selection in selections)
			{
				if (selection.IsSelected)
				{
					_treeView.SelectedItems.Add(selection);
				}
			}

			// The anchor is set 100 ms later, after the rows have had time to be generated. Tick
			// is added on every call and removed in SetAnchorTick, so each start fires the handler
			// once.
			if (_setAnchorTimer == null)
			{
                _setAnchorTimer = new DispatcherTimer()
                {
                    Interval = new TimeSpan(0, 0, 0, 0, 100)
                };
            }
			_setAnchorTimer.Tick += SetAnchorTick;

			_setAnchorTimer.Start();
		}

		/// <summary>
		/// Moves the anchor to the first selected item when there is no anchor or it lies outside
		/// the selection. This happens only if that item's row exists.
		/// </summary>
		private void SetAnchorTick(object sender, EventArgs e)
		{
			_setAnchorTimer.Stop();
			_setAnchorTimer.Tick -= SetAnchorTick;

			var item = _treeView.GetSelectionAnchorItem();
			if (_treeView.SelectedItems.Count > 0 && _treeView.GetRowForItem(_treeView.SelectedItems[0]) != null)
			{
				if (item != null)
				{
					if (!_treeView.SelectedItems.Contains(item))
					{
						_treeView.SetSelectionAnchor(_treeView.SelectedItems[0]);
					}
				}
				else
				{
					_treeView.SetSelectionAnchor(_treeView.SelectedItems[0]);
				}
			}
		}

		/// <summary>
		/// Expands everything and calls UpdateLayout so that the row containers exist. It then
		/// applies each group's saved IsExpanded, children before parents, with the flag set so
		/// these changes are not treated as user actions.
		/// </summary>
		private void RestoreExpandedState()
		{
			_restoringExpandedState = true;
			_treeView.ExpandAllHierarchyItems();
			UpdateLayout();
			SetExpandedState(_presenter.GroupingFilterInfoData);
			_restoringExpandedState = false;
		}

		private void SetExpandedState(IEnumerable<GroupingFilterInfo> data)
		{
			foreach (var item in data)
			{
				SetExpandedState(item.SubGroups);
				ExpandGroupingItem(item.IsExpanded, item.ID);
			}
		}

		/// <summary>
		/// Silently does nothing when the group has no generated row.
		/// </summary>
		private void ExpandGroupingItem(bool expand, int id)
		{
			GridViewRow row;
			GroupingFilterInfo data;
			if (GetRow(id, out row, out data))
			{
				if (row != null)
				{
					row.IsExpanded = expand;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Selecting or deselecting a group also applies to all its descendants. If the row is not
		/// found, an empty list is passed.
		/// </summary>
		private void SelectGroupingItem(bool select, int id)
		{
			GridViewRow row;
			GroupingFilterInfo data;
			var marked = new List<int>();
			if (GetRow(id, out row, out data))
			{
				if (row != null)
				{
					marked.Add(id);
					GetAllGrpItemIDs(marked, data);
				}
			}

			if (select)
			{
				_presenter.MarkSelections(marked);
			}
			else
			{
				_presenter.UnMarkSelections(marked);
			}

			_presenter.NotifySelectionChanged();
		}

		private void GetAllGrpItemIDs(List<int> marked, GroupingFilterInfo data)
		{
			foreach (var item in data.SubGroups)
			{
				marked.Add(item.ID);
				GetAllGrpItemIDs(marked, item);
			}
		}

		/// <summary>
		/// Searches only the flat Items list by index. The row is null when its container has not
		/// been generated.
		/// </summary>
		private bool GetRow(int id, out GridViewRow row, out GroupingFilterInfo data)
		{
			row = null;
			data = null;

			for (int i = 0; i < _treeView.Items.Count; i = checked(i + 1))
			{
				var item = (GroupingFilterInfo)_treeView.Items[i];

				if (item.ID == id)
				{
					object obj = _treeView.ItemContainerGenerator.ContainerFromIndex(i);
					row = obj as GridViewRow;
					data = item;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Records the new expanded state. If a collapse would hide selected children, or a
		/// selected item lies under a collapsed node, the next selection change is cancelled so the
		/// selection survives.
		/// </summary>
		private void _treeView_RowIsExpandedChanging(object sender, RowCancelEventArgs e)
		{
			if (_restoringExpandedState)
			{
				return;
			}

			_cancelSelectionChangingEvent = false;

			IList<GroupingFilterInfo> subgroupsYa = new List<GroupingFilterInfo>();

			if (e != null)
			{
				TreeListViewRow row = e.Row as TreeListViewRow;
				if (row != null)
				{
					GroupingFilterInfo data = row.Item as GroupingFilterInfo;

					// record expanded state so it can be restored and/or saved.
					if (data != null)
					{
						data.IsExpanded = row.IsExpanded;
					}

					if (row.Items != null)
					{
						subgroupsYa = row.Items.Cast<GroupingFilterInfo>().Where(item => item.IsSelected).ToList();
					}

					if (!row.IsExpanded && subgroupsYa.Count > 0)
					{
						_cancelSelectionChangingEvent = true;
						return;
					}
				}
			}

			foreach (var obj in _treeView.SelectedItems)
			{
				var selectedItem = obj as GroupingFilterInfo;
				if (selectedItem != null && !subgroupsYa.Contains(selectedItem))
				{
					if (_presenter.IsDescendentOfCollapsedNode(selectedItem))
					{
						_cancelSelectionChangingEvent = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The suppressed branch passes the removed IDs to MarkSelections, so items the control
		/// dropped stay marked in the presenter.
		/// </summary>
		private void _treeView_SelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			if (_ignoreSelectionChangedEvent)
			{
				_ignoreSelectionChangedEvent = false;

				if (e.RemovedItems != null && e.RemovedItems.Count > 0)
				{
                    List<int> idsToUnMark = e.RemovedItems.Cast<GroupingFilterInfo>().Select(item => item.ID).ToList();

                    _presenter.MarkSelections(idsToUnMark);
					_presenter.NotifySelectionChanged();
				}
				return;
			}

			// Summary presenters skip the rest of the handling.
			var summaryPresenter = _presenter as SummaryInfoPresenter;
			if (summaryPresenter != null)
			{
				return;
			}

			bool callEvents = false;
			if (!_changingSelection)
			{
				SysAction.RunAction(_presenter.OnBeforeSelectionChanged);
				_changingSelection = true;
				callEvents = true;
			}

			_presenter.SetSaveMacroCommandEnabled();

			if (e != null)
			{
				bool addRootItemSelected = false;
				bool removeRootItemSelected = false;

				if (e.RemovedItems != null)
				{
					foreach (var removedItem in e.RemovedItems)
					{
						GroupingFilterInfo removedGItem = removedItem as GroupingFilterInfo;
						if (removedGItem != null && removedGItem.ParentID == -1)
						{
							removeRootItemSelected = true;
						}
					}
				}

				if (e.AddedItems != null)
				{
					foreach (var addedItem in e.AddedItems)
					{
						GroupingFilterInfo addedGItem = addedItem as GroupingFilterInfo;
						if (addedGItem != null && addedGItem.ParentID == -1)
						{
							addRootItemSelected = true;
						}
					}
				}

				if (addRootItemSelected || removeRootItemSelected)
				{
					_presenter.SetRootSelected(addRootItemSelected);
				}

				// PRESENTER UPDATE THE ITEM SOURCES
				if (!_presenter.IsUpdatingSelections)
				{
					List<int> notAddedItems = e.RemovedItems.Cast<GroupingFilterInfo>().Select(item => item.ID).ToList();
					if (notAddedItems.Count > 0)
					{
						_presenter.UnMarkSelections(notAddedItems);
					}

					// During state restore nothing new is marked. An empty list is still passed to
					// the presenter.
					if (_restoringExpandedState)
					{
						_presenter.MarkSelections(new List<int>());
					}
					else
					{
						List<int> addedItems = e.AddedItems.Cast<GroupingFilterInfo>().Select(item => item.ID).ToList();
						if (addedItems.Count > 0)
						{
							_presenter.MarkSelections(addedItems);
						}
					}
					_presenter.NotifySelectionChanged();
				}

				// Filter is enabled only while something is selected.
				if (_treeView.SelectedItems.Count == 0 && _rmiFilter.IsEnabled)
				{
					_rmiFilter.IsEnabled = false;
				}
				else if (!_rmiFilter.IsEnabled)
				{
					_rmiFilter.IsEnabled = true;
				}
			}

			if (callEvents)
			{
				SysAction.RunAction(_presenter.OnAfterSelectionChanged);
				_changingSelection = false;
			}
		}

		/// <summary>
		/// Consumes the one-shot cancel flag.
		/// </summary>
		private void _treeView_SelectionChanging(object sender, SelectionChangingEventArgs e)
		{
			if (_cancelSelectionChangingEvent)
			{
				e.Cancel = true;
				_cancelSelectionChangingEvent = false;
			}
		}

		private void PresentGroupingDeleteView(GroupingDeleteViewPresenter presenter)
		{
			GroupingDeleteView v = new GroupingDeleteView();
			v.Initialize(presenter);
			v.SetOwner(this);
			v.ShowDialog();
		}

		private void PresentEstGroupSLView(Ixrerio.MP.Proj.Presenter.EstGroupSLPresenter presenter)
		{
			Proj.EstGroupSLView v = new Proj.EstGroupSLView();
			v.Initialize(presenter);
			v.ShowDialog();
		}

		private void PresentGlobalChanges(Ixrerio.MP.GlobalChanges.Presenter.GlobalChangesPresenter presenter)
		{
			var manager = new GlobalChangesViewManager(presenter, _presenter.GlobalChangesFinished, null);
			manager.Launch(this);
		}


		private void _sketchOptsButton_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as RadButton;
			var presenter = _presenter as SummaryInfoPresenter;
			if (button != null && presenter != null)
			{
				SummaryGroupingFilterInfo data = button.DataContext as SummaryGroupingFilterInfo;

				presenter.SketchOptsRequested(data);
			}
		}

		/// <summary>
		/// Each time a calc editor is prepared, a trigger is added that uppercases the text, and a
		/// default calc is pre-filled and selected when the presenter supplies one.
		/// </summary>
		private void _treeView_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
		{
			if (e.Column.UniqueName == CALC_COL_UNIQUE_NAME)
			{
				TextBox textBoxEditor = e.EditingElement as TextBox;
				if (textBoxEditor != null)
				{
					System.Windows.Interactivity.EventTrigger textChanged = new System.Windows.Interactivity.EventTrigger("TextChanged");
					textChanged.Actions.Add(new UppercaseActionTextBox());
					Interaction.GetTriggers(textBoxEditor).Add(textChanged);

					var data = e.Row.DataContext as SummaryGroupingFilterInfo;
					var presenter = _presenter as SummaryInfoPresenter;
					string defaultCalc;
					if (data != null && presenter != null && presenter.NeedsDefaultCalc(data, out defaultCalc))
					{
						textBoxEditor.Text = defaultCalc;
						textBoxEditor.SelectAll();
					}
				}
			}

			if (e.Column.UniqueName == DEPRECIATION_COL_UNIQUE_NAME)
			{
				var row = e.Row.DataContext as SummaryGroupingFilterInfo;
				var ddb = e.EditingElement as RadDropDownButton;

				if (row != null && ddb != null)
				{
					Action<bool> onEditFinished = null;
					// Closes the depreciation drop-down when edits are saved. The handler
					// unsubscribes itself, so it runs once per edit.
					onEditFinished = (bool b) =>
					{
						row.DepreciationEditController.SaveEdits -= onEditFinished;
						ddb.IsOpen = false;
					};
					row.DepreciationEditController.SaveEdits += onEditFinished;
				}
			}
		}

		private void _treeView_CellValidating(object sender, GridViewCellValidatingEventArgs e)
		{
			var presenter = _presenter as SummaryInfoPresenter;
			if (presenter != null)
			{
				var rowData = e.Cell.ParentRow.DataContext as SummaryGroupingFilterInfo;

				if (e.Cell.Column.UniqueName == CALC_COL_UNIQUE_NAME)
				{
					string errorMessage;
					if (!presenter.IsCalcValid(e.NewValue.ToString(), rowData, out errorMessage))
					{
						e.IsValid = false;
						e.ErrorMessage = errorMessage;
					}
				}
			}
		}

		private void _treeView_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
		{
			var presenter = _presenter as SummaryInfoPresenter;
			if (presenter != null)
			{
				var rowData = e.Cell.ParentRow.DataContext as SummaryGroupingFilterInfo;

				if (e.Cell.Column.UniqueName == CALC_COL_UNIQUE_NAME)
				{
					if (!presenter.CalcEditEnded(rowData))
					{
						return;
					}
				}
				else if (e.Cell.Column.UniqueName == DEPRECIATION_COL_UNIQUE_NAME)
				{
					presenter.DeprecEditEnded(rowData);
				}
			}
		}

		private void _treeView_KeyDown(object sender, KeyEventArgs e)
		{
			if (_presenter != null && e != null)
			{
				bool ctrl = PlatformHelpers.IsControlOrCommandPressed();

				// With Alt held, WPF reports Key.System, so the real key is taken from SystemKey.
				var key = e.Key == Key.System ? e.SystemKey : e.Key;

				if (key == Key.Space)
				{
					var item = _treeView.CurrentItem as GroupingFilterInfo;
					if (item != null)
					{
						bool wasSelected = item.IsSelected;
						_presenter.ToggleGroupSelect(item);

						var shouldBeTheSame = _treeView.CurrentItem as GroupingFilterInfo;
						if (shouldBeTheSame == null || shouldBeTheSame.ID != item.ID)
						{
							// TELERIK BUG
							// I want to set CurrentItem but the act is unreliable because of new handlers I have plugged into the container I am providing.
							// So I nullify and then set it so the act is repeated again, until the earlier handlers are removed
							item.IsSelected = !wasSelected;
							_cancelSelectionChangingEvent = true;
							_treeView.CurrentItem = item;
						}

						e.Handled = true;
						return;
					}
				}
				else if (key == Key.D && ctrl)
				{
					e.Handled = _presenter.HandleEvent("_cmcDeselectAll");
					return;
				}
				else if (key == Key.M && ctrl && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
				{
					e.Handled = _presenter.HandleEvent("_cmcSaveMacro");
					return;
				}
				else if (key == Key.M && ctrl)
				{
					e.Handled = _presenter.HandleEvent("_cmcRetrieveMacro");
					return;
				}
				else if (key == Key.X && ctrl)
				{
					e.Handled = _presenter.HandleEvent("_cmcCut");
					return;
				}
				else if (key == Key.A && ctrl)
				{
					e.Handled = _presenter.HandleEvent("_cmcSelectAll");
					return;
				}

				// Space is handled above or left alone; other keys fall through to the base
				// handling.
				if (key != Key.Space)
				{
					base.OnKeyDown(e);
				}
			}
		}

		/// <summary>
		/// Activating a row opens the dimension command, except for summary presenters.
		/// </summary>
		private void _treeView_RowActivated(object sender, RowEventArgs e)
		{
			var summaryPresenter = _presenter as SummaryInfoPresenter;
			if (_presenter != null && summaryPresenter == null)
			{
				bool handled = _presenter.HandleEvent("_cmcDimension");
				if (e != null && handled)
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// The grid's own delete, copy, paste and add actions are always cancelled, and the
		/// presenter command runs instead.
		/// </summary>
		private void _treeView_Deleting(object sender, GridViewDeletingEventArgs e)
		{
			if (_presenter != null)
			{
				if (e != null)
				{
					e.Cancel = true;
					e.Handled = true;
				}
				_presenter.HandleEvent("_cmcDelete");
			}
		}

		/// <summary>
		/// Non-summary presenters cancel inline editing and run the edit command. Summary
		/// presenters allow inline editing only in the calc and depreciation columns, matched by
		/// header text.
		/// </summary>
		private void _treeView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
		{
			if (_presenter != null)
			{
				bool cancelEdit = true;
				bool performEditingCommand = true;

				var summaryInfoPresenter = _presenter as SummaryInfoPresenter;
				if (summaryInfoPresenter != null)
				{
					performEditingCommand = false;
					cancelEdit = !e.Cell.Column.Header.Equals(RS.CALC_COL) && !e.Cell.Column.Header.Equals(RS.EWD2_DEPRECIATION);
				}

				if (e != null)
				{
					if (cancelEdit)
					{
						e.Cancel = true;
					}
				}

				if (performEditingCommand)
				{
					_presenter.HandleEvent("_cmcEdit");
				}
			}
		}

		private void _treeView_Copying(object sender, GridViewClipboardEventArgs e)
		{
			if (_presenter != null)
			{
				if (e != null)
				{
					e.Cancel = true;
				}
				_presenter.HandleEvent("_cmcCopy");
			}
		}

		private void _treeView_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			if (_presenter != null)
			{
				if (e != null)
				{
					e.Cancel = true;
				}
				_presenter.HandleEvent("_cmcPaste");
			}
		}

		private void _treeView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
		{
			if (_presenter != null)
			{
				if (e != null)
				{
					e.Cancel = true;
				}
				_presenter.HandleEvent("_cmcNew");
			}
		}

        public void SetTabNavigationToCycle()
        {
            KeyboardNavigation.SetTabNavigation(LayoutRoot, KeyboardNavigationMode.Cycle);
        }

        /// <summary>
        /// Ctrl+V is caught on key-up whichever key is released first: V while Ctrl is held, or
        /// Ctrl while V is still down.
        /// </summary>
        private void Canvas_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            
            if (e.Key == Key.V && PlatformHelpers.IsControlOrCommandPressed())
            {
                _presenter.HandleEvent("_cmcPaste");
                e.Handled = true;
            }
            else if (e.Key == Key.LeftCtrl && e.KeyboardDevice.IsKeyDown(Key.V))
            {
                _presenter.HandleEvent("_cmcPaste");
                e.Handled = true;
            }
        }
	}
}
