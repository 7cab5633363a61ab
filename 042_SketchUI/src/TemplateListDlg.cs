/*
 * Lists the host's templates in a sorted, multi-select list box, shows a preview of the selected
 * one and lets the user load, rename, delete or upload templates. Initialize must be called after
 * construction and before the dialog is used, since it stores the controller every handler relies
 * on and fills the list. Each selection change runs SelectionChanged, which sets the button states
 * and the count label and requests the preview. Previews arrive through a callback and are cached
 * by template ID. Load, rename and delete also update the user's recent-templates array, moving,
 * renaming or removing the affected ID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using Core.UI;
using Core.Sys;
using Core.Data;
using Core.Busi;
using Sketch.Sys;
using Sketch.UI.Logic;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.UI
{
    public class TemplateListDlg : FormBase
    {
        private WorkspaceController _controller;
        private Button _btnLoad;
        private Button _btnClose;
        private Button _btnRename;
        private Button _btnDelete;
        private Label _lblItemsInList;
        private ListBox _listBox;
        private Button _btnUpload;
        private PictureBox _picBox;
        /// <summary>
        /// Decoded previews keyed by template ID; LoadImageCallback adds entries, and Dispose
        /// disposes them.
        /// </summary>
        private Dictionary<string, Image> _imageCache;
        private LinkLabel _galleryLink;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Pairs the ID the host knows a template by with its display text; the list box shows and
        /// sorts entries by ToString, so by display name.
        /// </summary>
        private class TemplateListItem
        {
            public string DisplayName;
            public string ID = "";

            public TemplateListItem(String id, String displayName)
            {
                ID = id;
                DisplayName = displayName;
            }

            public override String ToString()
            {
                return DisplayName;
            }
        };

        public TemplateListDlg()
        {
            InitializeComponent();

            ReplaceLanguage("Sketch.UI.TemplateListDlg");

            _imageCache = new Dictionary<string, Image>();
        }

        /// <summary>
        /// Fills the list and selects the first item, then calls SelectionChanged once directly so
        /// buttons and the label are also set when the list is empty.
        /// </summary>
        public void Initialize(WorkspaceController controller)
        {
            _controller = controller;

            InitTemplateList();

            SelectionChanged();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            IHost host = _controller.IHost;
            if(host != null)
            {
                // Feature checks run only when a host exists; without one both controls keep their
                // designer visibility.
                _btnUpload.Visible = host.HasFeature(ClientFeature.Templates);
                _galleryLink.Visible = host.HasFeature(ClientFeature.GalleryTemplates);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The picture box is detached first so it holds no cached image while those images
                // are disposed.
                _picBox.Image = null;
                foreach (KeyValuePair<string, Image> kvp in _imageCache)
                {
                    kvp.Value.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateListDlg));
            this._btnLoad = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnRename = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this._lblItemsInList = new System.Windows.Forms.Label();
            this._listBox = new System.Windows.Forms.ListBox();
            this._btnUpload = new System.Windows.Forms.Button();
            this._picBox = new System.Windows.Forms.PictureBox();
            this._galleryLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnLoad
            // 
            this._btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnLoad.Location = new System.Drawing.Point(520, 274);
            this._btnLoad.Name = "_btnLoad";
            this._btnLoad.Size = new System.Drawing.Size(95, 23);
            this._btnLoad.TabIndex = 0;
            this._btnLoad.Text = "OK";
            this._btnLoad.Click += new System.EventHandler(this._btnLoad_Click);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnClose.Location = new System.Drawing.Point(621, 274);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(95, 23);
            this._btnClose.TabIndex = 1;
            this._btnClose.Text = "Cancel";
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _btnRename
            // 
            this._btnRename.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnRename.Location = new System.Drawing.Point(318, 13);
            this._btnRename.Name = "_btnRename";
            this._btnRename.Size = new System.Drawing.Size(95, 23);
            this._btnRename.TabIndex = 4;
            this._btnRename.Text = "&Rename...";
            this._btnRename.Click += new System.EventHandler(this._btnRename_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDelete.Location = new System.Drawing.Point(318, 42);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(95, 23);
            this._btnDelete.TabIndex = 6;
            this._btnDelete.Text = "&Delete";
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _lblItemsInList
            // 
            this._lblItemsInList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblItemsInList.Location = new System.Drawing.Point(12, 274);
            this._lblItemsInList.Name = "_lblItemsInList";
            this._lblItemsInList.Size = new System.Drawing.Size(172, 23);
            this._lblItemsInList.TabIndex = 8;
            this._lblItemsInList.Text = "0 items in list";
            // 
            // _listBox
            // 
            this._listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._listBox.HorizontalScrollbar = true;
            this._listBox.Location = new System.Drawing.Point(12, 12);
            this._listBox.Name = "_listBox";
            this._listBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._listBox.Size = new System.Drawing.Size(296, 251);
            this._listBox.Sorted = true;
            this._listBox.TabIndex = 3;
            this._listBox.SelectedIndexChanged += new System.EventHandler(this._listBox_SelectedIndexChanged);
            this._listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._listBox_KeyDown);
            this._listBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._listBox_MouseDoubleClick);
            // 
            // _btnUpload
            // 
            this._btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnUpload.Location = new System.Drawing.Point(318, 71);
            this._btnUpload.Name = "_btnUpload";
            this._btnUpload.Size = new System.Drawing.Size(95, 23);
            this._btnUpload.TabIndex = 7;
            this._btnUpload.Text = "&Upload...";
            this._btnUpload.Click += new System.EventHandler(this._btnUpload_Click);
            // 
            // _picBox
            // 
            this._picBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._picBox.Location = new System.Drawing.Point(422, 12);
            this._picBox.Name = "_picBox";
            this._picBox.Size = new System.Drawing.Size(294, 251);
            this._picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._picBox.TabIndex = 9;
            this._picBox.TabStop = false;
            // 
            // _galleryLink
            // 
            this._galleryLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._galleryLink.AutoSize = true;
            this._galleryLink.Location = new System.Drawing.Point(190, 274);
            this._galleryLink.Name = "_galleryLink";
            this._galleryLink.Size = new System.Drawing.Size(118, 13);
            this._galleryLink.TabIndex = 9;
            this._galleryLink.TabStop = true;
            this._galleryLink.Text = "Online Sketch Gallery...";
            this._galleryLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._galleryLink_LinkClicked);
            // 
            // TemplateListDlg
            // 
            this.AcceptButton = this._btnLoad;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnClose;
            this.ClientSize = new System.Drawing.Size(728, 309);
            this.Controls.Add(this._galleryLink);
            this.Controls.Add(this._picBox);
            this.Controls.Add(this._btnUpload);
            this.Controls.Add(this._listBox);
            this.Controls.Add(this._lblItemsInList);
            this.Controls.Add(this._btnDelete);
            this.Controls.Add(this._btnRename);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateListDlg";
            this.Text = "Template List";
            ((System.ComponentModel.ISupportInitialize)(this._picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void _btnLoad_Click(object sender, EventArgs e)
        {
            // With no selection nothing is loaded, but the dialog still closes with OK.
            if(_listBox.SelectedIndex >= 0)
            {
                Template template = new Template();
                TemplateListItem item = (TemplateListItem)_listBox.SelectedItem;
                template.SetCode(item.ID);
                template.Load(_controller, false, null);

                //update recent list
                UserPreferences userPrefs = SysCore.GetUserPrefs(_controller.StateVars);
                if (userPrefs != null)
                {
                    string[] recentTemplates = userPrefs.RecentTemplates;
                    // Assumes the array has at least one slot. This moves the loaded ID to the
                    // front, e.g. [A,B,C,D] with C loaded: the left shift gives [A,B,D,""], the
                    // right shift gives [A,A,B,D], and the front slot becomes C, giving [C,A,B,D].
                    // An ID not in the list pushes the last entry out: [A,B,C,D] with E loaded
                    // becomes [E,A,B,C].
                    int listLen = recentTemplates.Length;
                    int templateIndex = System.Array.IndexOf(recentTemplates, item.ID);
                    if (templateIndex >= 0)
                    {
                        for (int i = templateIndex; i < listLen - 1; ++i)
                        {
                            recentTemplates[i] = recentTemplates[i + 1];
                        }
                        recentTemplates[listLen - 1] = string.Empty;
                    }
                    for (int i = listLen - 1; i > 0; --i)
                    {
                        recentTemplates[i] = recentTemplates[i - 1];
                    }
                    recentTemplates[0] = item.ID;
                }



            }
            Close();
            DialogResult = DialogResult.OK;
        }

        private void _btnRename_Click(object sender, EventArgs e)
        {
            Rename();
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectionChanged();
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _listBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return goes through the Load button, so it only acts when that button is enabled.
            // Delete calls the handler directly, and Delete() does its own checks.
            if (e.KeyCode == Keys.Return)
            {
                _btnLoad.PerformClick();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                _btnDelete_Click(null, null);
            }
        }

        private void _listBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _btnLoad.PerformClick();
        }

        private void _btnUpload_Click(object sender, EventArgs e)
        {
            // Assumes exactly one selected item; SelectionChanged enables this button only in that
            // case.
            Template template = new Template();
            TemplateListItem item = (TemplateListItem)_listBox.SelectedItem;
            string name = item.ID;

            template.SetCode(name);

            TemplateUploadDlg dlg = new TemplateUploadDlg(_controller, template);

            dlg.ShowDialog(this);
        }

        private void InitTemplateList()
        {
            IHost host = _controller.IHost;
            if (host != null)
            {
                // The host yields template names one at a time until it returns null or an empty
                // string.
                String templateEntry = host.GetFirstTemplate();
                while (!String.IsNullOrEmpty(templateEntry))
                {
                    // The raw name is saved as the ID before the call below overwrites
                    // templateEntry with its display form.
                    string actualName = templateEntry;
                    host.TranslatbrimeRelTemplateToDisplay(templateEntry, out templateEntry);

                    TemplateListItem item = new TemplateListItem(actualName, templateEntry);
                    _listBox.Items.Add(item);

                    templateEntry = host.GetNextTemplate();
                }
            }
            // Setting the index raises SelectedIndexChanged, which refreshes buttons and preview.
            _listBox.ClearSelected();
            if (_listBox.Items.Count > 0)
            {
                _listBox.SelectedIndex = 0;
            }
        }

        private void SelectionChanged()
        {
            String itemsInListText;
            int selectedItemCount = _listBox.SelectedIndices.Count;

            // Load, rename and upload need exactly one selected item, while delete accepts any
            // nonzero count.
            _btnLoad.Enabled = (selectedItemCount == 1);
            _btnRename.Enabled = (selectedItemCount == 1);
            _btnDelete.Enabled = (selectedItemCount > 0);
            _btnUpload.Enabled = (selectedItemCount == 1);

            if (!CanDeleteSelections())
            {
                _btnRename.Enabled = false;
                _btnDelete.Enabled = false;
                _btnUpload.Enabled = false;
            }

            // With zero or one item selected, the label shows the total count, using the singular
            // text when the list has exactly one item. With two or more selected, it shows how
            // many are selected. The "{0}" placeholder is replaced by the number.
            if (selectedItemCount < 2)
            {
                itemsInListText = (_listBox.Items.Count == 1) ? RC.GetStr("ITEM_IN_LIST") : RC.GetStr("ITEMS_IN_LIST");
                itemsInListText = itemsInListText.Replace("{0}", _listBox.Items.Count.ToString());
            }
            else
            {
                itemsInListText = RC.GetStr("ITEMS_SELECTED");
                itemsInListText = itemsInListText.Replace("{0}", selectedItemCount.ToString());
            }
            _lblItemsInList.Text = itemsInListText;

            LoadImage();
        }

        private void Rename()
        {
            if (_listBox.SelectedIndex >= 0)
            {
                // Both templates start with the selected ID. The dialog writes the new name into
                // newTemplate only, so origTemplate keeps the old name for the host rename.
                Template origTemplate = new Template();
                Template newTemplate = new Template();
                TemplateListItem item = (TemplateListItem)_listBox.SelectedItem;
                string name = item.ID;

                origTemplate.SetCode(name);
                newTemplate.SetCode(name);

                TemplateDlg dlg = new TemplateDlg(_controller, newTemplate, RC.GetStr("RENAME_TEMPLATE"));
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    IHost host = _controller.IHost;
                    string newName = newTemplate.GetCode();

                    if (host != null)
                    {
                        host.RenameTemplate(origTemplate.GetCode(), newName);
                        // The renamed entry is removed by index before the loop below, while
                        // SelectedIndex still points at it.
                        _listBox.Items.RemoveAt(_listBox.SelectedIndex);

                        //remove any item of the same name that was in list
                        for (int i = 0; i < _listBox.Items.Count; ++i)
                        {
                            TemplateListItem itemCheck = (TemplateListItem)_listBox.Items[i];
                            if (itemCheck.DisplayName.Equals(newName))
                            {
                                _listBox.Items.RemoveAt(i);
                                break;
                            }
                        }
                        // The new entry uses the new name as both ID and display text.
                        TemplateListItem itemNew = new TemplateListItem(newName, newName);
                        _listBox.Items.Add(itemNew);
                        _listBox.ClearSelected();
                        _listBox.SelectedItem = itemNew;
                    }

                    // Runs even when there is no host, so the recent list follows the name the
                    // user chose.
                    UpdateRecentListAfterRename(name, newName);
                }
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Keeps the position in the recent list: [A,B,C] with B renamed to X becomes [A,X,C].
        /// Nothing changes when the old name is absent.
        /// </summary>
        private void UpdateRecentListAfterRename(string origName, string newName)
        {
            UserPreferences userPrefs = SysCore.GetUserPrefs(_controller.StateVars);
            if (userPrefs != null)
            {
                string[] recentTemplates = userPrefs.RecentTemplates;
                int index = System.Array.IndexOf(recentTemplates, origName);
                if (index != -1) //-1 means can't find
                {
                    recentTemplates[index] = newName;
                    userPrefs.RecentTemplates = recentTemplates;
                }
            }
        }
        private void Delete()
        {
            if (!CanDeleteSelections())
            {
                return;
            }

            string confirm = "";
            int itemsSelected = _listBox.SelectedIndices.Count;
            Base.BuildMessageStr(ref confirm, "TEMPLATE", itemsSelected);
            if (MessageBoxOld.OKCancelQuestion(this, confirm) == DialogResult.OK)
            {
                // SelectedIndex is the lowest selected index. The loop lowers it once for each
                // selected index at or below it, so the item just before the first deleted one
                // gets selected. Example: in [a,b,c,d,e] with indices 1 and 3 selected, it goes
                // from 1 to 0 and then stays, and 0 selects a in the remaining [a,c,e]. If index 0
                // was selected, the value reaches -1 and is clamped to 0 below.
                int selectedIndex = _listBox.SelectedIndex;
                TemplateListItem item = new TemplateListItem("", "");
                TemplateListItem[] items = new TemplateListItem[itemsSelected];
                int i;

                //get rid of all the templates
                for (i = 0; i < itemsSelected; i++)
                {
                    item = (TemplateListItem)_listBox.SelectedItems[i];
                    items[i] = item;
                    _controller.IHost.DeleteTemplate(item.ID);

                    if (_listBox.SelectedIndices[i] <= selectedIndex)
                    {
                        --selectedIndex;
                    }
                }

                //delete all the templates from the list box
                for (i = 0; i < itemsSelected; i++)
                {
                    _listBox.Items.Remove(items[i]);
                    RemoveFromRecentList(items[i].ID);
                }

                //select the next item
                _listBox.ClearSelected();
                if (_listBox.Items.Count > 0)
                {
                    _listBox.SelectedIndex = Math.Max(selectedIndex, 0);
                }

                // Called explicitly because when the list has become empty, no selection is set
                // and no change event fires.
                SelectionChanged();
            }
        }

        private static bool CanDeleteSelections()
        {
            return true;
        }

        /// <summary>
        /// Removes the ID and shifts later entries left, padding the end: [A,B,C] with A removed
        /// becomes [B,C,""].
        /// </summary>
        private void RemoveFromRecentList(string templateName)
        {
            UserPreferences userPrefs = SysCore.GetUserPrefs(_controller.StateVars);
            if (userPrefs != null)
            {
                string[] recentTemplates = userPrefs.RecentTemplates;
                int listLen = recentTemplates.Length;
                int templateIndex = System.Array.IndexOf(recentTemplates, templateName);
                if (templateIndex != -1) //-1 means can't find
                {
                    for (int i = templateIndex; i < listLen - 1; ++i)
                    {
                        recentTemplates[i] = recentTemplates[i + 1];
                    }
                    recentTemplates[listLen - 1] = string.Empty;
                    userPrefs.RecentTemplates = recentTemplates;
                }
            }
        }

        /// <summary>
        /// State shared between LoadImage and its callback: the item whose preview was requested
        /// and the image to show.
        /// </summary>
        private TemplateListItem _loadImageItem;
        private Image _loadImage;
        private void LoadImage()
        {
            if (_listBox.SelectedItem == null)
            {
                return;
            }
            Template template = new Template();
            _loadImageItem = (TemplateListItem)_listBox.SelectedItem;

            // On a cache hit the image is shown at once. On a miss, TryGetValue leaves _loadImage
            // null and the template is asked for a preview sized to the picture box's client area,
            // delivered to LoadImageCallback.
            if (!_imageCache.TryGetValue(_loadImageItem.ID, out _loadImage))
            {
                template.SetCode(_loadImageItem.ID);
                template.GetPreviewImage(_controller, new Rect(_picBox.ClientRectangle.X, _picBox.ClientRectangle.Y, _picBox.ClientRectangle.Width, _picBox.ClientRectangle.Height), LoadImageCallback);
            }
            else
            {
                _picBox.Image = _loadImage;
            }
        }

        private void LoadImageCallback(object image)
        {
            // Null or empty data leaves _loadImage as LoadImage set it, null on a cache miss, so
            // the picture box is cleared.
            byte[] imageBytes = image as byte[];
            if (imageBytes != null)
            {
                if (imageBytes.Length > 0)
                {
                    using (Stream mem = new MemoryStream(imageBytes))
                    {
                        using (Image decoded = Image.FromStream(mem))
                        {
                            // Copying into a new Bitmap lets the decoded image and its stream be
                            // released, because an image from Image.FromStream needs its stream
                            // kept open.
                            _loadImage = new Bitmap(decoded);
                        }
                        // Cached under the ID of the item that requested the preview. Adding the
                        // same ID a second time would throw.
                        _imageCache.Add(_loadImageItem.ID, _loadImage);
                    }
                }
            }

            _picBox.Image = _loadImage;
            _picBox.Invalidate();
        }

        private void _galleryLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The gallery opens only when state variables are available; otherwise the click does
            // nothing.
            if (_controller.StateVars != null)
            {
                TemplateGallery.Launch(_controller.StateVars.CoreState);
            }
        }
    }
}
