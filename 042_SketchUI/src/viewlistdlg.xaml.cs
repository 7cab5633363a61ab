/*
 * Dialog listing the views that GetViews returns for 5, sorted by name, from which the user loads,
 * edits, copies or deletes them. Each list row is a ComboListEntry holding a display name and a
 * view ID. RetValID reads the ID of the selected row; it is what Load hands back and what Edit and
 * Copy act on. Edit and Copy open a child dialog held in a field, whose Closed handler updates the
 * list in place and then unhooks itself, while Delete asks a yes/no question first.
 * SelectionChanged recomputes the buttons and the count label after every change, and a read-only
 * document keeps Edit, Copy and Delete disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.Data.Res;
using Core.MP.Model;
using System.Diagnostics.CodeAnalysis;
using Core.UI;

namespace Sketch.UI
{
	public partial class ViewListDlg : UIWindowBase
	{
		/// <summary>
		/// This is the ID that's being returned from the dialog
		/// </summary>
		public long RetValID
		{
			get
			{
                // SelectedItem is the first item in the selection, so with several rows selected
                // this is that item's ID; with none selected it returns 0.
                if (_itemLbx.SelectedIndex >= 0)
                {
                    ComboListEntry entry = (ComboListEntry)_itemLbx.SelectedItem;
                    return entry.ValueMember;
                }
                return 0;
			}
		}

		Document _doc;
		ObservableCollection<Object> _lbItems;
        ViewPropDlg _editDlg;
        SaveViewDlg _copyDlg;

		#region Initialization

		/// <summary>
		/// Constructor
		/// </summary>
		public ViewListDlg()
		{
			// Required to initialize variables
			this.InitializeComponent();
		}

		public void Initialize(Document doc)
		{
			_doc = doc;

			_lbItems = new ObservableCollection<object>();
            InitViewList();
            SelectionChanged();

            if (_doc.IsReadOnly())
            {
                _editBtn.IsEnabled = false;
                _copyBtn.IsEnabled = false;
                _deleteBtn.IsEnabled = false;
            }
		}

		private void InitViewList()
		{
			List<View> viewList = new List<View>();
            _doc.GetViews(viewList, 5);
			// The list order is set once here; copies made later are appended at the end.
			viewList.Sort(View.CompareNames);

            foreach (View view in viewList)
            {
                string sViewName;
                MakeViewString(view, out sViewName);
                _lbItems.Add(new ComboListEntry(sViewName, view.ID));
            }
			_itemLbx.ItemsSource = _lbItems;

			if (viewList.Count > 0)
			{
				_itemLbx.DisplayMemberPath = "DisplayMember";
				_itemLbx.SelectedValuePath = "ValueMember";
			}
		}

		private void SelectionChanged()
		{
			string sMessage;

            // Stays true unless a selected row is the default level print view or the default
            // thumbnail print view.
            bool isSelectionOfSpecialViews = true;
            int selCount = _itemLbx.SelectedItems.Count;

            for (int idx = 0; idx < selCount; ++idx)
            {
                ComboListEntry cle = (ComboListEntry)_itemLbx.SelectedItems[idx];
                if (cle.ValueMember == _doc.GetDefaultLevelPrintView().ID ||
                    cle.ValueMember == _doc.GetDefaultThumbnailPrintView().ID)
                {
                    isSelectionOfSpecialViews = false;
                    break;
                }                
            }

			// Example: one ordinary view enables Load, Edit, Copy and Delete; the default level
			// print view alone enables only Edit; two ordinary views enable only Delete.
			_loadBtn.IsEnabled = (selCount == 1) && isSelectionOfSpecialViews;

            if (!_doc.IsReadOnly())
            {
                _editBtn.IsEnabled = (selCount == 1);
                _copyBtn.IsEnabled = (selCount == 1) && isSelectionOfSpecialViews;
                _deleteBtn.IsEnabled = (selCount > 0) && isSelectionOfSpecialViews;
            }

			// With fewer than two rows selected the label shows the list size, using the singular
			// text only for exactly one row; otherwise it shows how many rows are selected.
			if (selCount < 2)
			{
                sMessage = _itemLbx.Items.Count == 1 ? RC.GetStr("ITEM_IN_LIST") : RC.GetStr("ITEMS_IN_LIST");
                sMessage = sMessage.Replace("{0}", _itemLbx.Items.Count.ToString());
			}
            else
            {
                sMessage = RC.GetStr("ITEMS_SELECTED");
                sMessage = sMessage.Replace("{0}", selCount.ToString());
            }

            _itemsInlistLbl.Content = sMessage;
		}
		#endregion

		/// <summary>
		/// Edit a List Entry...bring up the view props dialog
		/// </summary>
		private void Edit()
		{
			View pView = _doc.GetView(RetValID);
            if (pView != null) 
            {
                IDs path = new IDs();
                // ViewPropDlg looks the view up by the last ID of this path.
                pView.GetPath(ref path);

                // Kept in a field so the Closed handler can read its result and unhook itself.
                _editDlg = new ViewPropDlg();
                _editDlg.SetOwner(this);
                _editDlg.Initialize(path, _doc, false, false);
                _editDlg.Closed += new EventHandler(ViewPropDlgClosed);
                _editDlg.ShowDialog();
            }
  
		}

		private void ViewPropDlgClosed(object sender, EventArgs e)
		{
          

            if (_editDlg == null)
            {
                return;
            }
			if (_editDlg.DialogResult == true)
			{
			    // Read before RemoveAt below, because removing the selected row clears the
			    // selection and RetValID would then return 0.
			    View pView = _doc.GetView(RetValID);
                
			    string sViewName;
			    MakeViewString(pView, out sViewName);
			    int index = _itemLbx.SelectedIndex;
			    _lbItems.RemoveAt(index);
			    // The row is rebuilt because editing may change the view's name, and it is then
			    // reselected by ID.
			    _lbItems.Insert(index, new ComboListEntry(sViewName, pView.ID));
			    _itemLbx.ItemsSource = _lbItems;
			    _itemLbx.DisplayMemberPath = "DisplayMember";
			    _itemLbx.SelectedValuePath = "ValueMember";
			    _itemLbx.SelectedValue = pView.ID;
			}
            _editDlg.Closed -= new EventHandler(ViewPropDlgClosed);
            _editDlg = null;

		}

        /// <summary>
        /// Copy a view
        /// </summary>
        private void Copy()
        {
            View pView = _doc.GetView(RetValID);
            if (pView == null)
            {
                return;
            }

            // This dialog only collects the new name; the copy itself is made when it closes with
            // OK.
            _copyDlg = new SaveViewDlg(_doc, true);
            _copyDlg.SetOwner(this);
            _copyDlg.Closed += new EventHandler(SaveViewDlgClosed);
            _copyDlg.ShowDialog();
 
        }

        private void SaveViewDlgClosed(object sender, EventArgs e)
        {
            if (_copyDlg == null)
            {
                return;
            }
            if (_copyDlg.DialogResult == true)
            {
                SaveViewDlg copyDlg = (SaveViewDlg)sender;

                View newView = new View(_doc.GetIsMetric());
                // CopyFrom runs after AddChild and before the name is set, so the copy keeps the
                // selected view's settings but takes the name typed in the dialog.
                _doc.AddChild(newView);
                newView.CopyFrom(_doc.GetView(RetValID));
                newView.Code = copyDlg.NewName;
                newView.IsWorkingView = false;

                string sViewName;
                MakeViewString(newView, out sViewName);
                _lbItems.Add(new ComboListEntry(sViewName, newView.ID));
                _itemLbx.ItemsSource = _lbItems;
                _itemLbx.DisplayMemberPath = "DisplayMember";
                _itemLbx.SelectedValuePath = "ValueMember";

                // enable delete? Since we changed the selection the make sure the
                // delete button is correctly kept in its proper state.
                SelectionChanged();
            }
            _copyDlg.Closed -= new EventHandler(SaveViewDlgClosed);
            _copyDlg = null;
        }

		/// <summary>
		/// Delete a List Entry
		/// </summary>
		private void Delete()
		{
			string sMessageLocal = "";
            int countOfSelectedItems = _itemLbx.SelectedItems.Count;
            // The question text carries the number of selected rows; DeleteDlgResult runs when the
            // question is answered.
            Busi.Base.BuildMessageStr(ref sMessageLocal, Busi.Base.GetUIName(Busi.TypeID.VIEW), countOfSelectedItems);
            MessageBoxNew.YesNoQuestion(this, sMessageLocal, new MessageBoxModel.MessageBoxDialogClosed(DeleteDlgResult));
		}

		private void DeleteDlgResult(Result result, MessageBoxModel messageBoxModel)
		{
			if (result == Result.Yes)
			{
			    int selCount = _itemLbx.SelectedItems.Count; 
			    // Starts from the first selected row and steps back once for each deleted row at
			    // or before it, so the new selection lands next to the removed rows.
			    int newItemIdx = _itemLbx.SelectedIndex;
                List<Object> itemsToDelete = new List<object>();

			    for (int idx = 0; idx < selCount; ++idx)
			    {
			        // Delete the item from the document and the listbox
			        ComboListEntry itemToDelete = (ComboListEntry)_itemLbx.SelectedItems[idx];
			        _doc.DeleteChildByID(itemToDelete.ValueMember);
			        itemsToDelete.Add(itemToDelete);

			        // Check if the item that is to be deleted has an index that is less 
				    // or equal than the item that should be selected after the delete.
			        if (_itemLbx.Items.IndexOf(_itemLbx.SelectedItems[idx]) <= newItemIdx)
			        {
				        // Example: with rows A B C D and only C selected, 2 becomes 1 and B is
				        // selected after C goes; with only A selected the index drops to -1 and is
				        // later clamped to 0, which picks B.
				        newItemIdx--;
				    }
			    }
			    // Needs to be a seperate loop from the above
			    for (int jdx = 0; jdx < selCount; ++jdx)
			    {
                    // Rows are removed only after the first loop, because removing a row also
                    // drops it from SelectedItems and would shift the indexes that loop reads.
                    _lbItems.Remove(itemsToDelete[jdx]);
			    }

				_itemLbx.ItemsSource = _lbItems;
				_itemLbx.DisplayMemberPath = "DisplayMember";
				_itemLbx.SelectedValuePath = "ValueMember";

			    if (_itemLbx.Items.Count > 0)
				{
                    // Max clamps an index of -1 to the first row.
                    _itemLbx.SelectedValue = ((ComboListEntry)_lbItems[System.Math.Max(newItemIdx, 0)]).ValueMember;
				}
                // enable / disable edit
                SelectionChanged();
			}
		}

		private static void MakeViewString(View pView, out string str)
		{
            str = pView.Code;
            // Codes equal to the two built-in print view names, ignoring case, are shown with
            // their localized text; any other code is shown as it is.
            if (0 == string.Compare("Default Print View", str, StringComparison.CurrentCultureIgnoreCase))
            {
                str = RC.GetStr("SKT_VIEW_DEFAULT_PRINT_VIEW");
            }
            else
            {
                if (0 == string.Compare("Thumbnail Print View", str, StringComparison.CurrentCultureIgnoreCase))
                {
                    str =  RC.GetStr("SKT_VIEW_THUMBNAIL_PRINT_VIEW");
                }
            }
		}

		#region Event Handlers
		/// <summary>
		/// Load button click event handler
		/// </summary>
		private void _loadBtn_Click(object sender, EventArgs e)
		{
			this.DialogResult = true;

			this.Close();
		}

		/// <summary>
		/// Close button click event handler
		/// </summary>
		private void _closeBtn_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;

			this.Close();
		}

		/// <summary>
		/// Edit button click event handler
		/// </summary>
		private void _editBtn_Click(object sender, EventArgs e)
		{
			Edit();
		}

		/// <summary>
		/// Copy button click event handler
		/// </summary>
		private void _copyBtn_Click(object sender, EventArgs e)
		{
			Copy();
		}

		/// <summary>
		/// Delete button click event handler
		/// </summary>
		private void _deleteBtn_Click(object sender, EventArgs e)
		{
			Delete();
		}

		/// <summary>
		/// Used when the item list selection changes
		/// </summary>
		private void _itemLbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SelectionChanged();
		}

        private void _itemLbx_KeyDown(object sender, KeyEventArgs e)
        {
            // Return loads only under the same rule that enables the Load button.
            if (e.Key == Key.Return)
            {
                if (_loadBtn.IsEnabled)
                {
                    _loadBtn_Click(sender, e);
                }
            }
            else if (e.Key == Key.Delete)
            {
                // Goes through the button handler, and only when the Delete button is enabled.
                if (_deleteBtn.IsEnabled)
                {
                    // The handler ignores its arguments, so nulls are passed.
                    _deleteBtn_Click(null, null);
                }
            }
        }

		#endregion
	}
}
