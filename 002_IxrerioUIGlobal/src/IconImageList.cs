using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Shows a vertical, scrollable list of icon images to the users.  The users can also delete
    /// icon images from this list.
    /// </summary>
    public class IconImageList : UserControl
    {
        #region Enums

        /// <param name="Previous">Value represents a selection of the image that is the previous to
        /// the current selected image (-1)</param>
        /// <param name="Next">Value represents a selection of the image that is the next to
        /// the current selected image (1)</param>
        public enum NextPrevious { Previous = -1, Next = 1 }

        #endregion // Enums
        #region Attributes & Properties

        /// <value>How many images have been exported so far</value>
        private int _exportCount;

        private List<IconImage> _iconImages;

        private System.ComponentModel.IContainer components;
        private ListView _photoList;
        private ColumnHeader _imageColumn;
        private ImageList _iconImageList;

        private readonly List<IconImage> _changedImages = new List<IconImage>();

        private SelectedIconChagedEventHandler SelectedIconChangedRef;

        public event SelectedIconChagedEventHandler SelectedIconChanged
        {
            add
            {
                SelectedIconChagedEventHandler prevHandler;
                SelectedIconChagedEventHandler newHandler;
                do
                {
                    // Lock-free add: if another thread replaced the delegate between this read and
                    // the swap, CompareExchange returns the other value and the loop retries with
                    // that one, so no subscription is lost.
                    prevHandler = this.SelectedIconChangedRef;
                    newHandler = (SelectedIconChagedEventHandler)Delegate.Combine(prevHandler, value);
                }
                while (prevHandler != System.Threading.Interlocked.CompareExchange(ref this.SelectedIconChangedRef, newHandler, prevHandler));
            }

            remove
            {
                SelectedIconChagedEventHandler prevHandler;
                SelectedIconChagedEventHandler newHandler;
                do
                {
                    // Same retry loop as add, so a concurrent add or remove is never overwritten.
                    prevHandler = this.SelectedIconChangedRef;
                    newHandler = (SelectedIconChagedEventHandler)Delegate.Remove(prevHandler, value);
                }
                while (prevHandler != System.Threading.Interlocked.CompareExchange(ref this.SelectedIconChangedRef, newHandler, prevHandler));
            }
        }

        /// <value>How many images are currently selected</value>
        public int SelectedCount
        {
            get { return _photoList.SelectedItems.Count; }
        }

        /// <value>How many photos are in the entire list.</value>
        public int Count
        {
            get { return _photoList.Items.Count; }
        }

        /// <value>Index of the first selected image in the list.</value>
        public int SelectedIndex
        {
            // Throws when nothing is selected. With several selected, this is the lowest shown
            // position, not the first one clicked.
            get { return _photoList.SelectedItems[0].Index; }
        }
 
        /// <value>Returns a list of selected IconImages.</value>
        public List<IconImage> SelectedItems
        {
            get { return GetSelectedIconImages(_photoList.SelectedItems); }
        }

        /// <value>True indicates there is another image to view.</value>
        public bool HasNext
        {
            get { return IsNextPreviousValid(NextPrevious.Next); }
        }

        /// <value>True indicates there is another image to view.</value>
        public bool HasPrevious
        {
            get { return IsNextPreviousValid(NextPrevious.Previous); }
        }

        /// <value>True indicates that the names of the icon images must be unique.</value>
        public bool UniqueNames { get; set; }

        /// <value>The maximum length of the names of the icon images.  Used to guarantee the
        /// uniqueness of the name.</value>
        public int NamesMaxLength { get; set; }

        #endregion // Attributes & Properties
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public IconImageList()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #endregion // Construction
        #region Next Previous Methods

        /// <summary>
        /// Determines if the image to that direction is a valid image for the list.
        /// </summary>
        /// <param name="direction">Looking for the next or previous image</param>
        private bool IsNextPreviousValid(NextPrevious direction)
        {
            // Needs at least one selected item, because SelectedIndices[0] throws on an empty
            // selection, so HasNext and HasPrevious must not be read with nothing selected. The
            // step is -1 or +1 from the enum value, so from index 0 Previous gives -1, which
            // IsIndexValid rejects.
            int newIndex = checked(_photoList.SelectedIndices[0] + (int)direction);
            return IsIndexValid(newIndex);
        }

        /// <summary>
        /// Determines if the index for the image is a valid index to update the icon selection.
        /// </summary>
        /// <param name="newIndex">Index to check if valid</param>
        private bool IsIndexValid(int newIndex)
        {
            if (newIndex >= 0 && newIndex < Count) return true;
            return false;
        }

        /// <summary>
        /// Deselects all current icons and selects those specified by the list of indices.
        /// </summary>
        /// <param name="selectedIndices">Indices of icons you want selected.  Note that
        /// the index of an image may change when you rotate it.</param>
        private void SelectListViewItems(IList<int> selectedIndices)
        {
            // An empty list keeps the current selection unchanged. Each index must be inside the
            // item range, or the indexer throws.
            if (selectedIndices.Count == 0) return;
            
            DeselectAllIcons();
            foreach (int index in selectedIndices) _photoList.Items[index].Selected = true;
            // Scrolls to the first index in the list, which is not necessarily the topmost row.
            _photoList.Items[selectedIndices[0]].EnsureVisible();
        }

        #endregion // Next Previous Methods
        #region Export Images Methods

        /// <summary>
        /// Gets a unique name for an image for exportting.  The name includes the export count plus
        /// the current name of the image.
        /// </summary>
        /// <param name="name">Current name of the image</param>
        private string GetExportFileName(string name)
        {
            // Post-increment, so the first file of an export is named "0_<name>.jpg", the next
            // "1_<name>.jpg", and so on.
            return string.Format("{0}_{1}.jpg", _exportCount++, name);
        }

        /// <summary>
        /// Exports an image to the specified directory.
        /// </summary>
        /// <param name="iconImage">Image to export</param>
        /// <param name="path">Parent directory for the export</param>
        private bool ExportIconImage(IconImage iconImage, string path)
        {
            string filename = Path.Combine(path, GetExportFileName(iconImage.Name));
            if (File.Exists(filename))
            {
                DialogResult res = MessageBoxOld.YesNoQuestionNoParent(
                    RS.SUITE_UI_IMAGE_VIEW_OVERWRITE(filename));
                if (res != DialogResult.Yes)
                {
                    // Gives back the number just taken, so the next image reuses it and the
                    // numbering has no gap for a declined overwrite.
                    --_exportCount;
                    return false;
                }
            }

            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    fs.Write(iconImage.ImageBytes, 0, iconImage.ImageBytes.Length);
                }
            }
            catch (Exception ex)
            {
                string msg = RS.SUITE_UI_IMAGE_VIEW_WRITE_ERROR(filename);
                if (ex.Message != null) MessageBoxOld.WarningNoParent(msg);
                return false;
            }
            return true;
        }

        #endregion // Export Images Methods
        #region Unique Names Methods

        /// <summary>
        /// Gets a unique name for an image it it does not already exist in the project.
        /// </summary>
        /// <param name="name">Current name of the image</param>
        private string GetUniqueName(string name)
        {
            string uniqueName = name;
            // VerifyUnique reads _iconImages, so the snapshot must be refreshed from the list
            // items before the loop, or names added since the last refresh would be missed.
            _iconImages = GetIconImages(_photoList.Items);
            while (!VerifyUnique(uniqueName)) SysString.IncrementCode(ref uniqueName, NamesMaxLength);
            return uniqueName;
        }

        /// <summary>
        /// Verifies that the name of the icon image is not already in use.
        /// </summary>
        ///<param name="name">Name to verify as unique in current icon images list</param>
        private bool VerifyUnique(string name)
        {
            foreach (IconImage image in _iconImages) if (image.Name == name) return false;
            return true;
        }

        #endregion // Unique Names Methods
        #region Edit Methods

        /// <summary>
        /// Adds the specified IconImage to the list.
        /// </summary>
        /// <param name="iconImage">IconImage to add to the list control.</param>
        /// <returns>The index of the added item.</returns>
        public int AddIconImage(IconImage iconImage)
        {
            if (UniqueNames)
            {
                iconImage.Name = GetUniqueName(iconImage.Name);
                // OldName is set to the name that is actually used, so a name changed only to make
                // it unique does not look like a rename.
                iconImage.OldName = iconImage.Name;
            }

            //Note: using "using" keyword around memory stream and image to ensure
            //object close MUCH faster.
            using (MemoryStream ms = new MemoryStream(iconImage.ImageBytes))
            using (Image icon = Image.FromStream(ms))
            {
                _iconImageList.Images.Add(icon);
            }

            // The thumbnail was just appended, so Count - 1 is its index in the ImageList. This
            // depends on the Add above running first.
            ListViewItem item = new ListViewItem(iconImage.Name, _iconImageList.Images.Count - 1)
                { Tag = iconImage };
            _photoList.Items.Add(item);

            // Adding makes the new item the only selection.
            SelectIcon(item.Index);
            // The list sorts ascending, so this is the item's sorted position after insertion, not
            // always the last row.
            return item.Index;
        }

        /// <summary>
        /// Deselects all current selected icons and then selects the icon with the specified index.
        /// </summary>
        /// <param name="index">Index to select</param>
        public void SelectIcon(int index)
        {
            DeselectAllIcons();
            // An invalid index leaves nothing selected, because everything has already been
            // deselected.
            if (IsIndexValid(index))
            {
                _photoList.EnsureVisible(index);
                _photoList.Items[index].Selected = true;
            }
        }

        /// <summary>
        /// Selects the icon in the specified direction (previous or next).
        /// </summary>
        /// <param name="direction">Next or Previous icon to select</param>
        public void SelectIcon(NextPrevious direction)
        {
            if (direction == NextPrevious.Next && HasNext) SelectIcon(SelectedIndex + 1);
            else if (direction == NextPrevious.Previous && HasPrevious) SelectIcon(SelectedIndex - 1);
        }

        /// <summary>
        /// Deselect all icons.
        /// </summary>
        public void DeselectAllIcons()
        {
            foreach (ListViewItem item in _photoList.Items) item.Selected = false;
        }

        /// <summary>
        /// Removes the currently selected icon image from the list and from the ImageList that
        /// holds the photos themselves.
        /// </summary>
        public void RemoveSelected()
        {
            if (SelectedCount == 0) return;

            using (WaitIndicator wi = new WaitIndicator())
            {
                // The first selected index is captured before removal. After removal the same
                // index points at the item that followed, which then gets selected.
                ListView.SelectedListViewItemCollection selectedItems = _photoList.SelectedItems;
                int index = selectedItems[0].Index;

                foreach (ListViewItem item in selectedItems)
                {
                    IconImage iconImage = (IconImage)item.Tag;
                    iconImage.Deleted = true;
                    // Removed items leave the list, so they are kept here to be reported by
                    // GetChangedImages with Deleted set.
                    _changedImages.Add(iconImage);
                    _iconImageList.Images.RemoveByKey(iconImage.Name);
                    _photoList.Items.Remove(item);
                }

                if (IsIndexValid(index)) SelectIcon(index);
                else SelectIcon(0);
                Refresh();
            }
        }

        /// <summary>
        /// Rotates the selected image.
        /// </summary>
        /// <param name="rft">Rotation direction.</param>
        /// <remarks>
        /// Though there is only really one rotable icon image (the one that's selected), the
        /// savy user might be expecting multiple images rotated when multiple are selected.
        /// </remarks>
        public void RotateSelected(System.Drawing.RotateFlipType rft)
        {
            if (SelectedCount == 0)
            {
                return;
            }

            using (WaitIndicator wi = new WaitIndicator())
            {
                List<int> selectedIndices = new List<int>(SelectedCount);
                // Taken before RemoveSelected, because removal drops the items and their
                // selection.
                List<IconImage> selecteds = SelectedItems;
                RemoveSelected();

                foreach (IconImage selected in selecteds)
                {
                    // Clearing Deleted also sets ChangeType to Delete, so it must come before the
                    // rotate, which sets ChangeType to Rotate.
                    selected.Deleted = false;
                    selected.RotateImage(rft);
                    // The item is re-added after rotating so that its thumbnail is rebuilt.
                    // Sorting can give it a new index, and each add selects only itself.
                    int index = AddIconImage(selected);
                    _changedImages.Remove(selected);
                    selectedIndices.Add(index);
                }
                // Restores the whole selection, because each AddIconImage call left only the last
                // added item selected.
                SelectListViewItems(selectedIndices);
            }
        }

        /// <summary>
        /// Exports the selected images to jpg at the specified location.
        /// </summary>
        /// <param name="path">Path to export images.</param>
        public void ExportSelected(string path)
        {
            if (SelectedCount == 0) return;

            if (!Directory.Exists(path))
            {
                MessageBoxOld.Warning(this, Ixrerio.Data.Res.RS.COULD_NOT_FIND_DIRECTORY(path));
                return;
            }

            // Numbering restarts at 0 for every export, so a second export into the same folder
            // produces the same names and hits the overwrite question.
            _exportCount = 0;
            int failCount = 0;

            foreach (IconImage selected in SelectedItems)
            {
                if (!ExportIconImage(selected, path)) ++failCount;
            }

            // Example: 5 selected and 2 failed gives a message built from 3 and 5. With no
            // failures the plain success text is shown instead.
            string msg = failCount > 0 ? RS.SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS_FORMAT(
                SelectedCount - failCount, SelectedCount) : RS.SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS;
            MessageBoxOld.InfoNoParent(msg);
        }

        /// <summary>
        /// Edits the name of the selectd item.
        /// </summary>
        /// <param name="name">New name for the icon item</param>
        public bool EditSelectedName(string name)
        {
            // Needs a selection, because SelectedItems[0] throws when nothing is selected.
            ListViewItem item = _photoList.SelectedItems[0];
            // An unchanged name returns early. Otherwise the item's own name would fail the
            // uniqueness check below.
            if (item.Text == name) return true;

            // Refreshes the snapshot that VerifyUnique reads. The check runs whether or not
            // UniqueNames is set.
            _iconImages = GetIconImages(_photoList.Items);
            if (!VerifyUnique(name)) return false;

            IconImage iconImage = (IconImage)item.Tag;
            iconImage.Name = name;
            item.Text = name;
            // The text is the sort key, so a rename can move the item, and EnsureVisible then
            // scrolls to its new row.
            _photoList.Sort();
            item.EnsureVisible();
            return true;
        }

        /// <summary>
        /// Gets a list of icon image instances that have changed in the list because they were
        /// added, or deleted.
        /// </summary>
        public IList<IconImage> GetChangedImages()
        {
            List<IconImage> changedImages = new List<IconImage>(_changedImages);
            foreach (ListViewItem item in _photoList.Items)
            {
                IconImage iconImage = (IconImage)item.Tag;
                // Items still in the list are added here by ChangeType, in addition to the deleted
                // ones collected by RemoveSelected.
                if (iconImage.ChangeType != ChangeType.None) changedImages.Add(iconImage);
            }
            return changedImages;
        }

        #endregion // Edit Methods
        #region Static Methods

        /// <summary>
        /// Creates a list of IconImage instances from the specified selected images in a list view.
        /// </summary>
        /// <param name="selectedlistViewItems">Items selected in the list view.</param>
        /// <returns>List of IconImages</returns>
        public static List<IconImage> GetSelectedIconImages(
            ListView.SelectedListViewItemCollection selectedlistViewItems)
        {
            List<IconImage> iconImages = new List<IconImage>(selectedlistViewItems.Count);
            foreach (ListViewItem item in selectedlistViewItems)
                iconImages.Add((IconImage)item.Tag);

            return iconImages;
        }

        /// <summary>
        /// Creates a list of IconImage instances from the specified images in a list view.
        /// </summary>
        /// <param name="listViewItems">Items in the list view.</param>
        /// <returns>List of IconImages</returns>
        public static List<IconImage> GetIconImages(ListView.ListViewItemCollection listViewItems)
        {
            List<IconImage> iconImages = new List<IconImage>(listViewItems.Count);
            foreach (ListViewItem item in listViewItems) iconImages.Add((IconImage)item.Tag);
            return iconImages;
        }

        #endregion // Static Methods
        #region Event Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void _photoList_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the single column as wide as the client area, so names are not cut at the
            // designer width.
            _photoList.Columns[0].Width = _photoList.ClientSize.Width;
        }

        private void _photoList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null when no handler is subscribed. The arguments take a copy of the selected images
            // at the time of the change.
            if (this.SelectedIconChangedRef != null)
                this.SelectedIconChangedRef(sender, new SelectedIconChangedEventArgs(_photoList.SelectedItems));
        }

        #endregion // Event Overrides
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._photoList = new System.Windows.Forms.ListView();
            this._imageColumn = new System.Windows.Forms.ColumnHeader();
            this._iconImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _photoList
            // 
            this._photoList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this._photoList.AllowDrop = true;
            this._photoList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._imageColumn});
            this._photoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._photoList.FullRowSelect = true;
            this._photoList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._photoList.HideSelection = false;
            this._photoList.Location = new System.Drawing.Point(0, 0);
            this._photoList.Name = "_photoList";
            this._photoList.Size = new System.Drawing.Size(207, 495);
            this._photoList.SmallImageList = this._iconImageList;
            this._photoList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._photoList.TabIndex = 2;
            this._photoList.UseCompatibleStateImageBehavior = false;
            this._photoList.View = System.Windows.Forms.View.Details;
            this._photoList.SelectedIndexChanged += new System.EventHandler(this._photoList_SelectedIndexChanged);
            this._photoList.SizeChanged += new System.EventHandler(this._photoList_SizeChanged);
            // 
            // _imageColumn
            // 
            this._imageColumn.Text = "Image";
            this._imageColumn.Width = 197;
            // 
            // _iconImageList
            // 
            this._iconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this._iconImageList.ImageSize = new System.Drawing.Size(65, 65);
            this._iconImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // IconImageList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._photoList);
            this.Name = "IconImageList";
            this.Size = new System.Drawing.Size(207, 495);
            this.ResumeLayout(false);
        }

        #endregion // Component Designer generated code
    }

    #region Supporting Classes

    /// <summary>
    /// Eventargs class to be sent to the user of this control.
    /// </summary>
    public class SelectedIconChangedEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedListViewItems">Items in the list view that are selected.</param>
        public SelectedIconChangedEventArgs(
            ListView.SelectedListViewItemCollection selectedListViewItems)
        {
            // Copies the IconImage tags into a new list, so the list does not follow later changes
            // to the selection.
            IconImages = IconImageList.GetSelectedIconImages(selectedListViewItems);
        }

        /// <value>List of selected IconImages</value>
        public List<IconImage> IconImages { get; private set; }
    }

    #endregion // Supporting Classes
}
