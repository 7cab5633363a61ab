/*
 * Second part of ImageViewerControl: removal of photos, the OK save entry point, drag-and-drop
 * reordering, button state and the edit-field and list event handlers. Removal keeps each item's
 * ImageIndex in step with _iconImageList through AdjustID, and keeps _allPhotoListItems and the
 * filter in step with the list. ToggleButtons recomputes enabled states from selection count,
 * read-only mode, aerial photos and export rules, and switches to the common-data view when
 * several items are selected. A reorder starts in ItemDrag with the photo title as text data;
 * DragEnter accepts it, DragOver draws the drop marker and scrolls, and DragDrop hands the
 * selection to DropPhotos.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.UI.Global;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Global
{
    public partial class ImageViewerControl
    {
        // DESCRIPTION:
        //	Removes the selected item(s).
        // RETURNS:
        //	void
        private void RemoveImage()
        {
            // Stops the selection handler from reacting to each removed row.
            _deleting = true;

            if (_photoList.SelectedItems.Count > 0)
            {
                // Rows are removed from the last selected to the first, so the remaining
                // SelectedIndices still point at the right rows.
                int i = _photoList.SelectedItems.Count - 1;
                // The first selected row decides which row is selected after removal.
                int idx = _photoList.SelectedIndices[0];

                _photoList.BeginUpdate();
                while (i >= 0)
                {
                    int selectedIndex = _photoList.SelectedIndices[i];
                    int imageIndex = _photoList.Items[selectedIndex].ImageIndex;

                    // remove from cache
                    _allPhotoListItems.Remove(_photoList.Items[selectedIndex]);
                    
                    // remove from photo list
                    _photoList.Items[selectedIndex].Remove();
                    // The column is resized after each removal because a scrollbar may have
                    // disappeared.
                    _photoList.Columns[0].Width = _photoList.ClientRectangle.Width;

                    // can't remove first entry in image list
                    if (imageIndex > 0)
                    {
                        // Icon 0 is never removed; above that, later rows are shifted down first,
                        // so removing icon 4 moves a row at icon 6 to 5.
                        AdjustID(imageIndex);

                        // The icon is taken out of the list and then disposed by the using block.
                        using (Image image = _iconImageList.Images[imageIndex])
                        {
                            _iconImageList.Images.RemoveAt(imageIndex);
                        }
                    }

                    HasChanged = true;
                    i--;
                }
                _photoList.EndUpdate();

                bool emptyList = false;
                // An empty list clears the preview and every field, then lets ToggleButtons
                // disable the buttons.
                if (_photoList.Items.Count == 0)
                {
                    emptyList = true;
                    _curPhotoObject = null;
                    _imageView.Image = null;
                    _descriptionEdit.RtfEditor.Text = "";
                    _imageTypeEdit.Text = "";
                    _dateTaken.Text = "";
                    _txtTakenBy.Text = "";
                    _cbExclude.Checked = false;

                    ToggleButtons();
                }
                else
                {
                    // Selects the row before the first removed one; removing rows 3 and 4 selects
                    // row 2, removing row 0 selects the new row 0.
                    if (idx > 0)
                    {
                        idx--;
                    }
                    _itemIndex = idx;
                    _imageIndex = _photoList.Items[_itemIndex].ImageIndex;
                    HighlightSelection(_itemIndex);
                }
                // The filter is rebuilt because a group may now be empty.
                UpdateFilter();

                // An empty list switches the filter to all images and refills from the cache,
                // showing any items hidden by the old filter.
                if (emptyList)
                {
                    _filterByCbx.SelectedIndex = 0;
                    FilterPhotoList((string)_filterByCbx.SelectedItem);
                }
            }

            _deleting = false;
            // Focus returns to the control itself.
            this.Focus();
        }
        
        // Occurs when the user clicks ok.
        public void OK()
        {
            // Nothing is written unless an edit set HasChanged.
            if(HasChanged)
            {
                SaveImages();
            }
        }

        // DESCRIPTION:
        //	Shifts down the image index of the items that follow the removed image.
        // RETURNS:
        //	void
        private void AdjustID(int imageIndex)
        {
            // Runs over every cached item, including ones hidden by the filter, since all share
            // the one icon list.
            List<ListViewItem> allItems = _allPhotoListItems.GetAllItems();
            foreach (ListViewItem listViewItem in allItems)
            {
                if (listViewItem.ImageIndex > imageIndex)
                {
                    listViewItem.ImageIndex--;
                }
            }
        }
        
        // DESCRIPTION:
        //	Draws the drag line on to the item list.
        // RETURNS:
        //	void
        private void DrawLine(ListViewItem dropItem, Position position)
        {
            // avoid double drawing
            if (_curTargetNode == dropItem && _curTargetPosition == position)
                return;

            // The marker is drawn straight onto the list's surface, so it is not kept and is
            // removed by repainting or by the erase below.
            using (Graphics g = _photoList.CreateGraphics())
            {
                // remove the old line
                if (_curTargetNode != null)
                {
                    // The old marker is erased by drawing a window-colored line over it at the
                    // same height.
                    using (Pen erasePen = new Pen(System.Drawing.SystemColors.Window, 2))
                    {
                        // erase back to 'normal' border line
                        int y = _curTargetNode.Bounds.Y;
                        // After places the line at the row's bottom edge, Before at its top edge.
                        if (_curTargetPosition == Position.After)
                            y = _curTargetNode.Bounds.Bottom; // move down one

                        g.DrawLine(erasePen, 0, y, this._photoList.Width, y);
                    }
                }

                // draw new line
                if (dropItem != null)
                {
                    // The new marker is a 2-pixel red line across the list; a null item only
                    // erases.
                    using (Pen markerPen = new Pen(System.Drawing.Color.Red, 2))
                    {
                        int y = dropItem.Bounds.Y;
                        if (position == Position.After)
                            y = dropItem.Bounds.Bottom; // move down one
                        g.DrawLine(markerPen, 0, y, this._photoList.Width, y);
                    }
                }
            }

            // Remembered so the next call can erase this line and skip drawing an unchanged one.
            _curTargetNode = dropItem;
            _curTargetPosition = position;
        }

        // DESCRIPTION:
        //	Updates whether various buttons are visible.
        // RETURNS:
        //	void
        private void ToggleButtons()
        {
            // Export, rotate and exclude availability are computed once from the current
            // selection.
            bool canExport = ExportAvailable();
            bool canRotate = RotateAvailable();
            bool canExclude = ExcludeFromReportAvailable();

            // Exactly one selected item enables editing and navigation; several selected items
            // switch to the common-data view at the end.
            bool matchedItemSelected = _photoList.SelectedItems.Count == 1;
            bool itemsSelected = _photoList.SelectedItems.Count > 0;
            bool multipleSelected = _photoList.SelectedItems.Count > 1;

            _imageTypeLabel.Enabled = true;
            
            // Previous needs a single selection that is not the first row, Next one that is not
            // the last.
            _previousButton.Enabled = matchedItemSelected && _photoList.SelectedItems[0].Index > 0;
            _nextButton.Enabled = matchedItemSelected && (_photoList.SelectedItems[0].Index != (_photoList.Items.Count - 1));
            _btnExport.Enabled = canExport;
            // Remove needs an editable control and a selection.
            _removeButton.Enabled = IsReadOnly ? false : itemsSelected;
            _rotateCWBtn.Enabled = canRotate;
            _rotateCCWBtn.Enabled = canRotate;

            // Editing fields need a single selection and an editable control.
            _descriptionEdit.Enabled = IsReadOnly ? false : matchedItemSelected;
            _imageTypeEdit.Enabled = IsReadOnly ? false : matchedItemSelected;
            _txtTakenBy.Enabled = IsReadOnly ? false : matchedItemSelected;
            _dateTaken.Enabled = IsReadOnly ? false : matchedItemSelected;
            // Exclude also depends on ExcludeFromReportAvailable.
            _cbExclude.Enabled = matchedItemSelected ? canExclude : false;
            // Enlarged view is unavailable with several photos selected.
            _btnFullView.Enabled = !multipleSelected;
            _annotationsBtn.Enabled = IsReadOnly ? false : matchedItemSelected;

            // Aerial photos keep name, taker and date locked.
            if (matchedItemSelected)
            {
                PhotoObject obj = (PhotoObject)_photoList.SelectedItems[0].Tag;

                if (obj.IsAerial)
                {
                    _imageTypeEdit.Enabled = false;
                    _txtTakenBy.Enabled = false;
                    _dateTaken.Enabled = false;
                }
            }

            // Fields are made visible again unless read-only, enlarged or hidden; the various
            // values links are hidden until DisplayCommonData shows them again.
            if (!IsReadOnly && !_isFull && !HideEditOptions)
            {
                _txtTakenBy.Visible = true;
                _descriptionEdit.Visible = true;
                _dateTaken.Visible = true;
                _cbExclude.Visible = true;
            }

            _takenByLink.Visible = false;
            _dateTakenLink.Visible = false;
            _descriptionEditLink.Visible = false;
            _cbExcludeLink.Visible = false;
            _cbExcludeLabel.Visible = false;

            if (matchedItemSelected)
            {                
                // With exactly one selected row this loop runs once; annotation and rotation
                // require the photo to hold image bytes.
                foreach (int index in _photoList.SelectedIndices)
                {
                    PhotoObject photoObject = (PhotoObject)_photoList.Items[index].Tag;
                    bool hasImageBytes = photoObject.ImageBytes != null && photoObject.ImageBytes.Length != 0;
                    _annotationsBtn.Enabled = IsReadOnly ? false : hasImageBytes;
                    _rotateCWBtn.Enabled = canRotate ? hasImageBytes : false;
                    _rotateCCWBtn.Enabled = canRotate ? hasImageBytes : false;
                }
            }

            // handle clear out the right part of the dialog
            if (!matchedItemSelected)
            {
                // Without a single selection the fields are emptied and the preview bitmap is
                // released.
                _descriptionEdit.RtfEditor.Text = "";
                _imageTypeEdit.Text = "";
                _dateTaken.Text = "";

                _txtTakenBy.Text = "";
                _cbExclude.Checked = false;

                if (_imageView.Image != null)
                {
                    _imageView.Image.Dispose();
                    _imageView.Image = null;
                }
            }

            // Several selected photos show the multiple selection label instead of the preview,
            // and the shared values unless edit options are hidden.
            if (multipleSelected)
            {
                _imageView.Visible = false;
                _lblMultipleSelected.Visible = true;
                if (!HideEditOptions)
                    DisplayCommonData();
            }
        }

        /// <summary>
        /// Determines whether export is available
        /// </summary>
        /// <returns>true if available, false otherwise</returns>
        private bool ExportAvailable()
        {
            // True only when something is selected, export is allowed and no selected photo must
            // be excluded from reports; an empty selection gives false.
            bool retVal = false;

            foreach (int index in _photoList.SelectedIndices)
            {
                PhotoObject photoObject = (PhotoObject)_photoList.Items[index].Tag;

                if (!_canExport)
                {
                    return false;
                }
                if (photoObject.MustExcludeFromReport())
                {
                    return false;
                }
                else
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Determines whether excluding from reports is available
        /// </summary>
        /// <returns>true if available, false otherwise</returns>
        private bool ExcludeFromReportAvailable()
        {
            // True when something is selected and no selected photo must be excluded from reports.
            bool retVal = false;

            foreach (int index in _photoList.SelectedIndices)
            {
                PhotoObject photoObject = (PhotoObject)_photoList.Items[index].Tag;

                if (photoObject.MustExcludeFromReport())
                {
                    return false;
                }
                else
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Determines if rotate is available
        /// </summary>
        /// <returns>true if available, false otherwise</returns>
        private bool RotateAvailable()
        {
            // Read-only mode never allows rotation.
            if (IsReadOnly)
                return false;

            bool retVal = false;
            foreach (int index in _photoList.SelectedIndices)
            {
                PhotoObject photoObject = (PhotoObject)_photoList.Items[index].Tag;

                // One selected photo holding image bytes is enough.
                if (photoObject.ImageBytes != null && photoObject.ImageBytes.Length > 0)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        private void ClearNonFocusedFields()
        {
            // Clears the name, taker, description and exclude fields; the date box is left as it
            // is.
            _descriptionEdit.RtfEditor.Text = "";
            _imageTypeEdit.Text = "";
            _txtTakenBy.Text = "";
            _cbExclude.Checked = false;
        }

       // Update any UI indications that want to talk to the _allPhotoListItems list.
        private ListViewItem AddToPhotoList(ListViewItem item, ListViewGroup group)
        {
            // The cache records the item under its group's header before the ListView sees it.
            _allPhotoListItems.AddItem(item, group.Header);
            
            ListView.ListViewItemCollection itemInGroup = group.Items;
            ListViewItem lastItemInGroup = null;
            if (itemInGroup != null &&
                itemInGroup.Count > 0)
                lastItemInGroup = itemInGroup[itemInGroup.Count - 1];

            ListViewItem curImage;
            // The item goes right after its group's last row when that row is before the
            // second-to-last row, otherwise at the end; with rows 0 to 5 and the group ending at
            // 2, it is inserted at 3.
            if (lastItemInGroup != null &&
                lastItemInGroup.Index < (_photoList.Items.Count - 2))
            {
                curImage = _photoList.Items.Insert(lastItemInGroup.Index + 1, item);
            }
            else
            {
                curImage = _photoList.Items.Add(item);
            }

            // The column is resized because a scrollbar may have appeared.
            _photoList.Columns[0].Width = _photoList.ClientRectangle.Width;

            // The group is assigned after insertion, and the filter is rebuilt in case this is the
            // group's first item.
            item.Group = group;

            UpdateFilter();

            return curImage;
        }

        // DESCRIPTION:
        //  Deselects all the items in the photo list view.
        // RETURNS:
        //  void
        public void DeselectEverything ()
        {
            // Clears selection and focus on every cached item, including ones hidden by the
            // filter.
            _photoList.BeginUpdate();
            List<ListViewItem> allItems = _allPhotoListItems.GetAllItems();
            for (int i = allItems.Count - 1; i >= 0; i--)
            {
                allItems[i].Focused = false;
                allItems[i].Selected = false;
            }
            _photoList.EndUpdate();
        }

        // Call OK if the user closes the dialog using ESC or the 'x'
        public void TriggerSave()
        {
            // Closing by Escape or the title bar close button saves the same way as OK.
            OK();
        }

        #region Events

        // DESCRIPTION:
        //	Saves any editing changes.
        // RETURNS:
        //	void
        private void _descriptionEdit_Leave(object sender, EventArgs e)
        {
            // The description is written to every selected photo, then the form's accept button is
            // restored.
            SaveImageDescriptions();
            RestoreParentAcceptButton();
            // Use UI clues for setting focus when moving between images
            _focusDescriptionEdit = _previousButton.ContainsFocus || _nextButton.ContainsFocus;
        }

        private void _descriptionEdit_TextChanged(object sender, EventArgs e)
        {
            // Writes the editor's content to the selected photos each time it changes.
            SaveImageDescriptions();
        }

        private void SaveImageDescriptions()
        {
            // Writes the RTF content to each selected photo that differs, flagging a change for
            // each one.
            if (_photoList.SelectedItems.Count >= 1 &&
                _photoList.Items.Count >= 1)
            {
                // Use the smaller of these values so we never access more items than exist
                int c = _photoList.Items.Count < _photoList.SelectedItems.Count ? _photoList.Items.Count : _photoList.SelectedItems.Count;
                for (int x = 0; x < c; x++)
                {
                    PhotoObject photo = (PhotoObject)_photoList.SelectedItems[x].Tag;
                    if (photo.Description != _descriptionEdit.RtfContent)
                    {
                        photo.Description = _descriptionEdit.RtfContent;
                        HasChanged = true;
                    }
                }
            }
        }

        // DESCRIPTION:
        //	Loads images from file.
        // RETURNS:
        //	void
        private void _loadImagesButton_Click(object sender, EventArgs e)
        {
            // Focus returns to the control after loading.
            LoadImages();
            this.Focus();
        }

        private void _nextButton_Click(object sender, EventArgs e)
        {
            // Moving focus to the button first makes the field being edited run its Leave handler
            // before the selection moves.
            _nextButton.Focus();
            SelectNextOrPrevious(IconImageList.NextPrevious.Next);
        }

        private void _previousButton_Click(object sender, EventArgs e)
        {
            _previousButton.Focus();
            SelectNextOrPrevious(IconImageList.NextPrevious.Previous);
        }

        private void _removeButton_Click(object sender, EventArgs e)
        {
			DialogResult dr;
			// The prompt wording depends on whether one or several items are selected.
			if (_photoList.SelectedItems.Count > 1)
			{
				dr = MessageBoxOld.YesNoQuestionNoParent(RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS);
			}
			else
			{
				dr = MessageBoxOld.YesNoQuestionNoParent(RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM);
			}
            if (dr == DialogResult.Yes)
            {
                RemoveImage();
            }
        }

        private void _photoList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete goes through the same confirmation as the Remove button and is ignored in
            // read-only mode.
            if (!IsReadOnly && e.KeyCode.Equals(Keys.Delete))
            {
                if (_photoList.Items.Count > 0)
                {
                    _removeButton_Click(_photoList, new EventArgs());
                    // After removing the last item the preview bitmap is also released.
                    if (_photoList.Items.Count == 0
                        && _imageView.Image != null)
                    {
                        _imageView.Image.Dispose();
                        _imageView.Image = null;
                    }
                }
            }
		}

		private void _photoList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
            // only drop one at a time for the moment
            if (IsReadOnly || _photoList.SelectedIndices.Count > 1)
            {
                // Drags are refused in read-only mode or when more than one item is selected.
                e.Effect = DragDropEffects.None;
                return;
            }

            // Only text data, which ItemDrag supplies as the photo title, is accepted; the date is
            // committed before the reorder starts.
            if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Move;
                SaveDate();
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void _photoList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
            Position position;
            // Drop coordinates are in screen space; GetTargetItem converts them.
            ListViewItem dropNode = GetTargetItem(new Point(e.X, e.Y), out position);

            // nothing to do if a target wasn't found
            if (dropNode == null)
            {
                return;
            }

            // drop selected items
            List<ListViewItem> moveItems = new List<ListViewItem>();
            // All selected items are moved, though DragEnter allows only one.
            foreach (ListViewItem moveNode in this._photoList.SelectedItems)
            {
                moveItems.Add(moveNode);
            }
            // DropPhotos reorders rows, restores groups and updates the cache order.
            DropPhotos(dropNode, position, moveItems);
		}

		private void _photoList_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
            // Read-only mode starts no drag.
            if (IsReadOnly)
                return;
            // set up the node to be dragged.
            string item = ((PhotoObject)_photoList.SelectedItems[0].Tag).Title;

            // The dragged row is tracked as the current item before the drag loop starts.
            _itemIndex = _photoList.SelectedIndices[0];
            _imageIndex = _photoList.Items[_itemIndex].ImageIndex;

            // DoDragDrop blocks until the drop or cancel.
            this.DoDragDrop(item, DragDropEffects.Move);
		}

		// DESCRIPTION:
		//	Called by the drag & drop events to get the item over which the mouse is hovering.
		//
		// NOTE: If the mouse is over an item it returns it with BEFORE set.  If the mouse is below
		//	the items it returns the item just above with AFTER set.
		// RETURNS:
		//	ListViewItem- the item over which the mouse is hovering.
        private ListViewItem GetTargetItem(Point screenPt, out Position position)
        {
            // The pointer is converted from screen to list client coordinates.
            Point point = this._photoList.PointToClient(new Point(screenPt.X, screenPt.Y));

            ListViewItem retVal = this._photoList.GetItemAt(point.X, point.Y);

            // A hit on a row drops before it; otherwise the point 18 pixels higher is probed and a
            // hit there drops after that row, so y 300 below the last row probes 282.
            position = Position.Before;

            // Check for the case when we've dragged below the last item
            if (retVal == null)
            {
                retVal = this._photoList.GetItemAt(point.X, (point.Y - 18));
                position = Position.After;
            }

            return retVal;
        }

		private void _photoList_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
            Point point = new Point(e.X, e.Y);
         
            Position position;
            // The drop target is found first, then the list may be scrolled toward the pointer.
            ListViewItem dropNode = GetTargetItem(point, out position);
            ScrollImageList(point);

            // A refused drop erases the marker and shows the no-drop cursor.
            if (CanDrop(sender, dropNode))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
                DrawLine(null, position);
                return;
            }

            // drop above item if in the top half of the item or below the item if in the bottom half.
            if (dropNode != null)
            {
                // An accepted target gets the red marker before or after it.
                DrawLine(dropNode, position);
            }
		}

        private void ScrollImageList(Point screenPt)
        {
            // Within 40 pixels of the top the list scrolls up; within 40 of the bottom, with a
            // 524-high list below 484, it scrolls down.
            Point point = this._photoList.PointToClient(screenPt);
            // scroll up (someone can still use the mouse wheel, of course)
            if (point.Y < 40)
            {
                _scrollDirection = 0;
                _scrollTimer.Enabled = true;
            }
            // scroll down (someone can still use the mouse wheel, of course)
            else if (point.Y > (this._photoList.Height - 40))
            {
                _scrollDirection = 1;
                _scrollTimer.Enabled = true;
            }
            else
            {
                // Between the edges the timer is stopped.
                _scrollTimer.Enabled = false;
            }
        }

        private void _scrollTimer_Tick(object sender, EventArgs e)
        {
            // Each tick scrolls one line and stops the timer; DragOver starts it again while the
            // pointer stays near an edge, giving one line about every 200 ms.
            _scrollTimer.Enabled = false;
            // WM_VSCROLL, one line up or down
            Core.Win32.User32.SendMessage(_photoList.Handle, 0x0115, new IntPtr(_scrollDirection), IntPtr.Zero);
        }

        /// <summary>
        /// Determines if the dropping is allowed
        /// </summary>
        /// <param name="sender">sender of the drag event</param>
        /// <param name="item">item being dragged</param>
        /// <returns>true, if the drag is permitted</returns>
        private bool CanDrop(object sender, ListViewItem item)
        {
            // Without a target row no drop is allowed.
            if (item == null)
            {
                return false;
            }

            ListView view = sender as ListView;

            if (item != null && view != null)
            {
                foreach (ListViewItem selectedItem in view.SelectedItems)
                {
                    // Every selected item must share the target's group name, so items never move
                    // between groups.
                    if (selectedItem.Group.Name != item.Group.Name)
                        return false;
                }
            }


            return true;
        }

        private void _photoList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The multiple selection label is hidden on every change; ToggleButtons shows it again
            // when several items are selected.
            _lblMultipleSelected.Visible = false;

            // resize column so scrollbars does not appear when they shouldn't
            this._photoList.Columns[0].Width = this._photoList.ClientRectangle.Width;

            // Removal, rotation and programmatic field loads change the selection in bulk and skip
            // this handler.
            if (_deleting || _suspendChanging)
            {
                return;
            }

            if (_photoList.SelectedItems.Count == 1)
            {
                // The date is committed to the previous item before _itemIndex moves to the new
                // one.
                if (_itemIndex != _photoList.SelectedIndices[0])
                    SaveDate();
                // only record itemIndex if one item is selected,
                // otherwise the date would be set on all selected items
                _itemIndex = -1;
                
                if (_photoList.SelectedIndices != null && 
                    _photoList.SelectedIndices.Count == 1)
                   _itemIndex = _photoList.SelectedIndices[0];

                // Displays the newly selected item and gives it focus.
                if(_itemIndex != -1 && 
                   _photoList.SelectedIndices != null && 
                   _photoList.SelectedIndices.Contains(_itemIndex))
                {
                    HighlightSelection(_itemIndex);
                    _photoList.Items[_itemIndex].Focused = true;
                }
            }
            else
            {
                // No single selection: the edit fields are cleared.
                ClearNonFocusedFields();
            }

            // ToggleButtons clears fields and may show common data, none of which should count as
            // an edit.
            _suspendChanging = true;
            ToggleButtons();
            _suspendChanging = false;
        }

		// DESCRIPTION:
		//	Called when the date has been changed and is validating itself.
		// RETURNS:
		//	void
        private void _dateTimeBox_DateTimeEditValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if( _updatingDate )
            {	// If we're refreshing the window, the date got fouled up!
                // Validation triggered while the code itself is changing selection is cancelled
                // without a message.
                e.Cancel = true;
                return;
            }

            // validate date
            if (_dateTaken.Enabled && 
                _doValidation && 
                !_dateTaken.ValidateDate(true, RS.DATE_TAKEN))
            {
                // clear any multiselection
                DeselectEverything();

                // set focus back on the last item
                if (_photoList.Items.Count > 0)
                {
                    // After a bad date, every selection is dropped and only the last tracked item
                    // is selected again, with _updateDateTimeBox off so it does not load its own
                    // date into the box.
                    _photoList.Items[_itemIndex].Focused = true;

                    _updatingDate = true;
                    _updateDateTimeBox = false;
                    _photoList.Items[_itemIndex].Selected = true;
                    _updateDateTimeBox = true;
                    _updatingDate = false;

                    // force a refresh when the item is selected while a dialog is displayed
                    _photoList.Invalidate();
                    _photoList.EnsureVisible(_itemIndex);
                }

                // The box is then set to the current date and focus stays in it because validation
                // is cancelled.
                _dateTaken.Date = new Core.Sys.XWDateTime(System.DateTime.Now);

                e.Cancel = true;
            }
        }

        private void _imageTypeEdit_TextChanged(object sender, EventArgs e)
        {
            // With exactly one selected photo, the name is written while typing and the list row's
            // text follows it.
            if (_photoList.SelectedItems.Count == 1 &&
                _photoList.Items.Count != 0)
            {
                PhotoObject photo = (PhotoObject)_photoList.SelectedItems[0].Tag;

                if (photo.Title != _imageTypeEdit.Text)
                {
                    photo.Title = _imageTypeEdit.Text;
                    _photoList.SelectedItems[0].Text = _imageTypeEdit.Text;
                    HasChanged = true;
                }
            }
        }
        
        private void _imageTypeEdit_Leave(object sender, System.EventArgs e)
        {
            // Records whether focus went to Previous or Next, so the name box can be focused again
            // on the new image.
            _focusImageTypeEdit = _previousButton.ContainsFocus || _nextButton.ContainsFocus;
        }

        private void _dateTimeBox_TextChanged(object sender, EventArgs e)
        {
            // Any date text change counts as an edit; while _suspendChanging is set the HasChanged
            // setter drops it.
            HasChanged = true;
        }

        #endregion

    }
}
