using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;

namespace Sketch.UI.Controls
{
	public partial class LevelsDrawer : LevelsDrawerViewWrapper
	{
		private bool allowSort;
		private bool allowSelectionChanged;
		private object _parent;

		///////////////////////////////////////////////////////////////////////////////////
		// Constructors & public methods
		///////////////////////////////////////////////////////////////////////////////////		
		// Constructor
		public LevelsDrawer()
		{
			InitializeComponent();
			WindowStyle = System.Windows.WindowStyle.ToolWindow;
			List.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ListSelectionChanged);
			List.DragDropStarted += new Action(DragDropStarted);
			List.DragDropCompleted += new Action(DragDropCompleted);
			SortListEnabled = false;
            Core.UI.LanguageReplacer.Replace(this); // Change lettering to new language	
		}

		public void SetParent(Object parent)
		{
			_parent = parent;
		}

		///<summary>Called after the window object is created but before it is shown...</summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			System.Windows.Interop.WindowInteropHelper windowInterop = new System.Windows.Interop.WindowInteropHelper(this);
			System.Windows.Interop.HwndSource windowsSource = System.Windows.Interop.HwndSource.FromHwnd(windowInterop.Handle);
			windowsSource.AddHook(WndProc);
		}

		private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
		{
			Int32 lo;
			const Int32 WM_SYSCOMMAND = 0x0112;
			const Int32 SC_MOVE = 0xF010;

			switch (msg) {
			case WM_SYSCOMMAND:
				// The low four bits of a WM_SYSCOMMAND wParam are used by the system, so they are
				// masked off before comparing with SC_MOVE; a keyboard or title-bar move request
				// both arrive as SC_MOVE.
				lo = (wParam.ToInt32() & 0xFFF0);
				switch (lo) {
				case SC_MOVE:
					// Marking the move command handled stops the default window procedure from
					// running it, so the drawer cannot be moved.
					handled = true;
					break;
				}
				break;
			}
			return (IntPtr.Zero);
		}

		public void Initialize(Sketch.UI.Logic.WorkspaceController wc, System.Collections.ObjectModel.ObservableCollection<LevelPropData> itemsSource)
		{
			allowSort = false;
			List.Items.Clear();
			LevelPropData exteriorLevel = null;
			foreach (LevelPropData levelPropData in itemsSource) {
				if (levelPropData.IsExteriorLevel) {
					exteriorLevel = levelPropData;
				} else {
					LevelEdit levelEdit = new LevelEdit();
					levelEdit.Initialize(this, levelPropData);
					LevelEditHook(levelEdit, true);
					// Inserting non-exterior levels at index 0 reverses the source order, so a
					// source ordered by rising elevation shows highest first.
					List.Items.Insert(0, levelEdit);
				}
			}
			if (exteriorLevel != null) {
				LevelEdit levelEdit = new LevelEdit();
				levelEdit.Initialize(this, exteriorLevel);
				LevelEditHook(levelEdit, true);
				// The exterior level is added after the loop so it is always last, whatever its
				// elevation or position in the source.
				List.Items.Add(levelEdit);
			}
			allowSort = true;
			// Selection events stay blocked until the list is built, so filling it never notifies
			// the owner.
			allowSelectionChanged = true;
		}

		public Boolean SortListEnabled { get; set; }

		public Boolean SkipDragDrop
		{
			get {return _listBox.SkipDragDrop;}
			set {_listBox.SkipDragDrop = value;}
		}

		public DragDropListBox List
		{
			get {return _listBox;}
		}

		public Int64 CurrentLevelID
		{
			get
			{
				LevelEdit levelEdit = List.SelectedItem as LevelEdit;
				// Zero means no selection; the setter ignores zero and negative IDs, so assigning
				// zero never clears the selection.
				if (levelEdit == null)
					return 0;
				return levelEdit.Level.ID;
			}
			set
			{
				// Only the first row with a matching ID is selected; an unknown ID leaves the
				// selection as it is.
				if (CurrentLevelID != value) {
					if (value > 0) {
						for (Int32 i = 0; i < List.Items.Count; ++i) {
							if (((LevelEdit)List.Items[i]).Level.ID == value) {
								List.SelectedIndex = i;
								break;
							}
						}
					}
				}
			}
		}

		public void SetDragDropBoxHeight(Double height)
		{
			_listBox.Height = height;
		}

		private void SortList()
		{
			if (allowSort) {
				// Clearing and refilling the list changes selection; blocking selection events
				// keeps the owner from seeing those transient changes, and the saved ID restores
				// the selection afterwards.
				allowSelectionChanged = false;
				Int64 id = CurrentLevelID;
				List<LevelEdit> items = List.Items.Cast<LevelEdit>().ToList();
				items.Sort(DescendingComparison);
				List.Items.Clear();
				LevelEdit exteriorLevel = null;

				foreach (LevelEdit levelEdit in items) {
					if (levelEdit.Level.IsExteriorLevel) {
						exteriorLevel = levelEdit;
					} else {
						List.Items.Add(levelEdit);
					}
				}
				if (exteriorLevel != null) {
					List.Items.Add(exteriorLevel);
				}
				CurrentLevelID = id;
				allowSelectionChanged = true;
			}
		}

		private static Int32 DescendingComparison(LevelEdit x, LevelEdit y)
		{
			// Equal elevations, compared by DoubleEQ, fall back to a descending name order so ties
			// get a stable position.
			if (Core.Sys.SysMath.DoubleEQ(x.Level.Elevation, y.Level.Elevation))
				return 0 - x.Name.CompareTo(y.Name);
			return 0 - x.Level.Elevation.CompareTo(y.Level.Elevation);
		}

		/// <summary>This function is used to make sure the drawer is closed properly.</summary>
		public void FinishClose()
		{
			// Make sure every level has a valid name
			foreach (Object item in List.Items) {
				LevelEdit levelEdit = item as LevelEdit;
				if (levelEdit != null)
					levelEdit.ValidateName();
			}

			// Unhook level event handlers
			foreach (LevelEdit levelEdit in List.Items) {
				// Every item is cast to LevelEdit here, so the list must hold only LevelEdit rows.
				LevelEditHook(levelEdit, false);
			}

			// Clear out the listbox
			List.Items.Clear();
		}

		// Create / Destroy event handlers
		public void LevelEditHook(LevelEdit levelEdit, Boolean hook)
		{
			if ((levelEdit != null) && hook) {
				// Create event handlers here
				levelEdit.DisplayAllVariablesDialog += new WkspLevelCallback(levelEdit_DisplayAllVariablesDialog);
				levelEdit.DeleteLevelCB += new LevelEdit.DeleteLevelCallback(levelEdit_DeleteLevelCB);
				levelEdit.AddLevelCB += new WkspAddLevelCallback(levelEdit_AddLevelCB);
				
				// Create level property change event handlers (link levelEdit to rest of it's data)
				levelEdit.Level.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Level_PropertyChanged);

				// Hook up control event handlers, so things will receive change events
				levelEdit.HookEvents(true);
			} else if ((levelEdit != null) && !hook) {
				// Destroy levelEdit event handlers
				levelEdit.DisplayAllVariablesDialog -= new WkspLevelCallback(levelEdit_DisplayAllVariablesDialog);
				levelEdit.DeleteLevelCB -= new LevelEdit.DeleteLevelCallback(levelEdit_DeleteLevelCB);
				levelEdit.AddLevelCB -= new WkspAddLevelCallback(levelEdit_AddLevelCB);
				
				// Destroy level property change event handlers (link levelEdit to rest of it's data)
				levelEdit.Level.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Level_PropertyChanged);

				// Unhook control event handlers, so things will receive change events
				levelEdit.HookEvents(false);
			}
		}

		private void Level_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("Editable")) {
				SetFocusOnCurrentLevel();
			} else if (SortListEnabled && e.PropertyName.Equals("Elevation")) {
				// Reorder elevation items if a new elevation was entered...
				LevelEdit levelEdit = (LevelEdit)List.SelectedItem;
				// The selected row is used, not the sender, so the selected row is assumed to be
				// the one whose elevation changed.
				if (!levelEdit.IsLoaded) // If levelEdit is not loaded, we cannot sort the list.
					return;
				SortList();
				if (EditLevelCallback != null)
					EditLevelCallback(levelEdit.Level.ID);
			}
		}

		/// <summary>Get whatever level the list has selected and set focus on it's textbox.</summary>
		public void SetFocusOnCurrentLevel()
		{
			LevelEdit levelEdit = (LevelEdit)List.SelectedItem;
			if ((levelEdit != null) && levelEdit.Level.Editable) {
				levelEdit._tbName.SelectAll();
				levelEdit._tbName.Focus();
			}
		}

		#region List event handlers
		private void ListSelectionChanged(Object sender, System.Windows.Controls.SelectionChangedEventArgs scea)
		{
			if (allowSelectionChanged) {
				if (SelectedLevelChanged != null)
					SelectedLevelChanged(this, scea);
				if (scea.RemovedItems.Count > 0) {
					// The level losing selection is reported to EditLevelCallback so pending edits
					// on it can be committed.
					LevelEdit levelEdit = (LevelEdit)scea.RemovedItems[0];
					if (levelEdit != null) {
						if (EditLevelCallback != null)
							EditLevelCallback(levelEdit.Level.ID);
					}
				}
			}
		}
		#endregion

		#region Interface Events & Delegates
		public delegate void WkspLevelCallback();
		public delegate void WkspAddLevelCallback(Sketch.Interface.MESSAGE_ID msg);
		public delegate void WkspEditLevelCallback(Int64 levelID);

		/// <summary>Subscribe to this event here to receive informaiton when a user changes it's level in this drawer.</summary>
		public event System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs> SelectedLevelChanged;
		public event WkspAddLevelCallback AddLevelCallback;
		public event WkspLevelCallback DeleteLevelCallback;
		public event WkspEditLevelCallback EditLevelCallback;
		public event WkspLevelCallback DisplayAllVariablesDialog;
		public event WkspLevelCallback CloseDrawerCallback;

		/// <summary>
		/// Updates the List based on the deletion of a selected level
		/// </summary>
		public void HandleLevelDeleted()
		{
			// Remove the current Level from the List
			allowSelectionChanged = false;
			Int32 index = List.SelectedIndex;
			// Assumes a row is selected; SelectedIndex is -1 with no selection, and RemoveAt
			// throws then.
			List.Items.RemoveAt(index);
			allowSelectionChanged = true;
		}

		/// <summary>
		/// Updates the LevelList based on the creation of a new level
		/// </summary>
		/// <param name="levelPropData"></param>
		public void HandleLevelAdded(LevelPropData levelPropData)
		{
			LevelEdit levelEdit = new LevelEdit();
			levelEdit.Initialize(this, levelPropData);
			LevelEditHook(levelEdit, true); // Hook the new LevelEdit into the event handlers
			Int32 levelIndex = List.Items.Count; // start at end of list
			
			// Search for the location in the list where the new level should go
			for (Int32 x = 0; x < List.Items.Count; ++x) {
				// The new level goes before the first row with a lower elevation; with none it is
				// appended, which can place it after the exterior level.
				if (levelPropData.Elevation > ((LevelEdit)List.Items[x]).Level.Elevation) {
					levelIndex = x;
					break;
				}
			}
			// Create the new element in place in the list
			List.Items.Insert(levelIndex, levelEdit);
		}
		#endregion

		#region LevelEdit Event Handlers
		private void levelEdit_AddLevelCB(Sketch.Interface.MESSAGE_ID msg)
		{
			if (AddLevelCallback != null)
				AddLevelCallback(msg);
		}

		private void levelEdit_DeleteLevelCB(Int64 levelID)
		{
			// Selecting the level first lets the DeleteLevelCallback handler, which takes no ID,
			// act on the current level.
			CurrentLevelID = levelID;
			if (DeleteLevelCallback != null)
				DeleteLevelCallback();
		}

		private void levelEdit_DisplayAllVariablesDialog()
		{
			if (DisplayAllVariablesDialog != null)
				DisplayAllVariablesDialog();
		}
		#endregion LevelEdit Event Handlers

		private void DragDropStarted()
		{
			LevelEdit levelEdit = (LevelEdit)List.SelectedItem;
			// Editing is switched off during the drag and back on for the selected row in
			// DragDropCompleted; turning it on raises "Editable", which refocuses the name box.
			levelEdit.Level.Editable = false;
		}

		private void DragDropCompleted()
		{
			// Elevations are collected, sorted descending and handed back by position, so after a
			// drag the top row gets the highest elevation; for example rows with 0, 10, 5 become
			// 10, 5, 0. The set of elevations never changes, only which level owns each.
			List <Double> elevations = List.Items.Cast<LevelEdit>().Select(levelEdit => levelEdit.Level.Elevation).ToList();
			elevations.Sort();
			elevations.Reverse();
			// Writing each Elevation raises PropertyChanged; with allowSort false, SortList does
			// nothing, so the dragged order is not undone halfway through.
			allowSort = false;
			for (Int32 i = 0; i < List.Items.Count; ++i)
			{
				((LevelEdit)List.Items[i]).Level.Elevation = elevations[i];
			}
			allowSort = true;

			LevelEdit selectedLevelEdit = (LevelEdit)List.SelectedItem;
			selectedLevelEdit.Level.Editable = true;
			if (EditLevelCallback != null)
				EditLevelCallback(selectedLevelEdit.Level.ID);
		}

		private void LayoutRoot_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			// Handling wheel and mouse-down events here stops them from reaching the owner window.
			e.Handled = true;
		}

		private void LayoutRoot_MouseButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			e.Handled = true;
		}

#region Events
		private void LevelDrawer_Closed(object sender, EventArgs e)
		{
			// Handlers are removed on close so the list no longer calls into a closed window.
			List.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(ListSelectionChanged);
			List.DragDropStarted -= new Action(DragDropStarted);
			List.DragDropCompleted -= new Action(DragDropCompleted);
			List.UnHookHandlers();
			if (CloseDrawerCallback != null)
				CloseDrawerCallback();
		}
#endregion
	}
}
