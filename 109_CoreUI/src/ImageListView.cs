using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// This control builds a view that has an image list and a label.
    /// </summary>
    public class ImageListView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Every handler passes the clicked control's Name, which is the item Name, not its
        /// displayed text.
        /// </summary>
        public delegate void ItemTextClickHandler(string itemDescription);

        public event ItemTextClickHandler ItemTextClick;
        public event ItemTextClickHandler ItemImageClick;

        private bool CanSendClickEventForText   { get { return ItemTextClick != null; } }
        private bool CanSendClickEventForImage  { get { return ItemImageClick != null; } }

        public ImageListView()
        {
            InitializeComponent();
        }

        #region Init
        /// <summary>
        /// Initializes the <see cref="ImageListView"/>
        /// with new items and at the same time
        /// establishes this as the new display
        /// mechanism for the entire list.
        /// </summary>
        /// <param name="items">The <see cref="ImageListViewItem"/>s to draw.</param>
        /// <param name="images">The <see cref="ImageList"/> backing the items.</param>
        public void Init(ImageListViewItem[] items, ImageList images)
        {
            // The array is copied into a new list, so later changes to the caller's array do not
            // affect the view. A null array throws here.
            _items = new List<ImageListViewItem>(items);
            _images = images;
            // The old group labels go out with all the other controls, so their list is emptied
            // too. Otherwise labels no longer in Controls would be reused.
            Controls.Clear();
            _hashGroupNameToControls.Clear();
            _groupLabels.Clear();

            // Decided once for the whole list. If any item has a valid image index, every label is
            // sized and placed as if images are shown.
            bool imgExists = AreImagesUsed();

            this.SuspendLayout();

            int count = _items.Count;
            for (int i = 0; i < count; i++)
            {
                ImageListViewItem item = _items[i];

                // Can be null e.g. items have been removed
                if (item == null)
                    continue;

                // In image mode, an item with an out-of-range index gets no picture but still gets
                // a label, and that label takes its own grid cell.
                if (imgExists)
                {
                    AddImage(item.Name, item.ImageIndex, item.Text, item.GroupName);
                }
                
                AddLabel(item.Name, item.Text, item.GroupName, imgExists);
            }

            this.ResumeLayout(false);

            // Runs after ResumeLayout. Positioning needs the controls and groups that were just
            // built.
            PositionControls(imgExists);
        }
        
        /// <summary>
        /// Dispose method.
        /// PRECONDITIONS: Should be disposed by calling Dispose, and not from within Finalize.
        /// POSTCONDITIONS: Releases managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">Whether or not disposing is running.  If not, don't
        /// touch unmanaged *or* managed resources (resources that are NOT yours)</param>
        protected override void Dispose(bool disposing) 
        {
            if (disposing)
            {
                _items = null;
                // The view disposes the ImageList handed to Init, so the caller must not keep
                // using it afterwards.
                if (_images != null)
                    _images.Dispose();    
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks to see if the image list was set, and if any of the items in the list have images
        /// associated with them.
        /// </summary>
        /// <returns>Whether images will be used for this display.</returns>
        bool AreImagesUsed()
        {
            // True only when at least one item's index falls inside the image list.
            if (_images == null || _images.Images.Count < 1)
                return false;

            int count = _items.Count;
            for (int i = 0; i < count; i++)
            {
                ImageListViewItem item = _items[i];
                if (item == null)
                    continue;
                int imgIdx = item.ImageIndex;

                if (imgIdx >= 0 && imgIdx < _images.Images.Count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates an image to put on the screen.  Sets all
        /// associated properties and adds it to the control's
        /// list.
        /// </summary>
        /// <param name="text">Text to be set for the tag property.</param>
        /// <param name="imgIdx">Index of image to use.</param>
        void AddImage(
              string name
            , int imgIdx
            , string text
            , string groupName)
        {
            if (_images != null && imgIdx >= 0 
                && imgIdx < _images.Images.Count)
            {
                Image img = _images.Images[imgIdx];

                // Create a new picture control and set the correct properties.
                PictureBox pBox = new PictureBox();
                pBox.Image = img;
                pBox.Size = _images.ImageSize;
                // Tag keeps the display text, while Name carries the item name that the click
                // events report.
                pBox.Tag = (object)text;    //assoociate the image with its text
                pBox.Name = name;   //assoociate the image with its 'name'

                // Add user events
                pBox.Click += new EventHandler(pBox_Click);
                // The hover cursor only changes when something is subscribed to ItemImageClick.
                pBox.MouseEnter += new EventHandler(pBox_MouseEnter);
                pBox.MouseLeave += new EventHandler(pBox_MouseLeave);

                // Add this picture control to our control's list
                Controls.Add(pBox);

                // Add to control group, if any
                if (!string.IsNullOrEmpty(groupName))
                    AddToGroup(groupName, pBox);
            }
        }

        /// <summary>
        /// Add the label control
        /// </summary>
        /// <param name="text">Text of the label.</param>
        /// <param name="groupName"></param>
        void AddLabel(string name, [CanBeNull] string text, string groupName, bool hasImage)
        {
            if (_useLinkLabel)
            {
                LinkLabel lblItem = new LinkLabel();
                lblItem.Name = name;

                // When "-S" appears anywhere in the text and "-SOL" does not, the last two
                // characters are dropped, so "Pump-S" shows as "Pump". The plain Label branch
                // never strips text. A null text is shown as is.
                if (text != null && text.Contains(STRUCTURES_SUFFIX) && !text.Contains(STRUCTURES_SUFFIX_EXCEP_01))
                    lblItem.Text = text.Substring(0, text.Length - 2);
                else
                    lblItem.Text = text;

                lblItem.TextAlign = ContentAlignment.TopCenter;
                lblItem.Size      = new Size(
                                          GetSafeItemWidth(hasImage)
                                        , GetLabelHeight());
                lblItem.FlatStyle = FlatStyle.System;

                lblItem.LinkClicked += new LinkLabelLinkClickedEventHandler(label_LinkClicked);

                Controls.Add(lblItem);

                // Add to control group, if any
                if (!string.IsNullOrEmpty(groupName))
                    AddToGroup(groupName, lblItem);
            }
            else
            {
                Label lblItem = new Label();
                lblItem.Name = name;
                lblItem.Text = text;
                lblItem.TextAlign = ContentAlignment.TopCenter;
                lblItem.Size = new Size(
                      GetSafeItemWidth(hasImage)
                    , GetLabelHeight());
                lblItem.FlatStyle = FlatStyle.System;

                lblItem.Click += new EventHandler(label_Click);

                Controls.Add(lblItem);

                // Add to control group, if any
                if (!string.IsNullOrEmpty(groupName))
                    AddToGroup(groupName, lblItem);
            }
        }

        void AddToGroup(string groupName, Control c)
        {
            List<Control> lstControls;
            // Each group's list is created on first use. Its order follows the order in which
            // controls were added, which is always picture first, then label, for each item.
            if (!_hashGroupNameToControls.TryGetValue(groupName, out lstControls))
            {
                lstControls = new List<Control>();
                _hashGroupNameToControls.Add(groupName, lstControls);
            }
            lstControls.Add(c);
        }

        /// <summary>
        /// An explicit ItemWidth always wins. Otherwise the width is at least 115 and widens to the
        /// image width: a 32-px image gives 115, a 128-px image gives 128.
        /// </summary>
        int GetSafeItemWidth(bool hasImage)
        {
            if (_itemWidth > 0)
                return _itemWidth;
            else
            {
                if (hasImage)
                {
                    Size imgSize = _images.ImageSize;

                    if (imgSize.Width <= DEFAULT_LABEL_WIDTH)
                        return DEFAULT_LABEL_WIDTH;
                    else
                        return _images.ImageSize.Width;
                }
                else // we don't have images
                    return DEFAULT_LABEL_WIDTH;
            }
        }

        int GetLabelHeight()
        {
            // One line plus the extra wrap lines. For example, a Font.Height of 13 with 1 extra
            // line gives 26.
            int labelHeight = Font.Height * (_numWrapLines + 1); // this is how many lines they are;
            return labelHeight;
        }
        #endregion

        #region layout
        /// <summary>
        /// Positions the controls according to the properties of this 
        /// object (vertical space, etc).
        /// </summary>
        void PositionControls()
        {
            // Init's image flag is not stored, so the resize path works it out again by looking
            // for any PictureBox.
            bool imgExists = false;
            foreach (Control c in Controls)
            {
                if (c is PictureBox)
                {
                    imgExists = true;
                    break;
                }
            }

            PositionControls(imgExists);
        }

        /// <summary>
        /// Positions the controls according to the properties of this 
        /// object (vertical space, etc).
        /// </summary>
        void PositionControls(bool imgExists)
        {
            int curY = 0;
            int curTabIndex = 0;
            bool focusSet = false;

            // Make sure all group labels are hidden
            foreach (Label lbl in _groupLabels)
                lbl.Visible = false;

            // Calc how many fit across.  Since we don't know if there IS an image, we have to take the
            // image width and label width into account
            int itemWidth = imgExists ? Math.Max(_images.ImageSize.Width, GetSafeItemWidth(imgExists)) : GetSafeItemWidth(imgExists);
            itemWidth += _hSpace;
            // The cell width includes _hSpace. With a client width of 400, an item width of 115
            // and _hSpace 10, cells are 125 wide and 3 fit across.
            int numAcross = (int)Math.Floor((float)ClientSize.Width / (float)itemWidth);
            // Forcing at least one column keeps very narrow views laid out, and keeps the modulo
            // in LayoutControlGroup from dividing by zero.
            if (numAcross == 0) 
                numAcross = 1;
        
            // With no groups, every child control is laid out as one block starting at y 0.
            if (_hashGroupNameToControls.Count == 0)
            {
                List<Control> allControls = new List<Control>();
                foreach (Control c in Controls)
                    allControls.Add(c);

                LayoutControlGroup(allControls, 0, numAcross, itemWidth, imgExists, ref curTabIndex, ref focusSet);
            }
            else // Controls with groups
            {
                // Group labels are reused by position across layouts. Any left over from an
                // earlier layout stay hidden by the loop above. In this branch, only controls
                // registered to a group are positioned.
                int groupLabelIndex = 0;
                foreach (String key in _hashGroupNameToControls.Keys)
                {
                    List<Control> controls = _hashGroupNameToControls[key];
                    if (controls == null || controls.Count == 0)
                        continue;

                    //Make sure we have enough group labels
                    if (_groupLabels.Count <= groupLabelIndex)
                        AddNewGroupLabel();

                    // Set the current group label to visible
                    Label currentLbl = _groupLabels[groupLabelIndex];
                    currentLbl.Text = key;
                    // The label sits 4 px below the previous group, and the group's items start at
                    // its bottom edge.
                    currentLbl.Top = curY + 4; // offset just a little bit for the label
                    currentLbl.Visible = true;

                    curY = currentLbl.Bottom; // move y past the label, then call
                                               // the LayoutControlGroup function
                    
                    curY = LayoutControlGroup(controls, curY, numAcross, itemWidth, imgExists,
                        ref curTabIndex, ref focusSet);

                    ++groupLabelIndex;
                }
            }
        }

        void AddNewGroupLabel()
        {
            Label lblGroup = new Label();
            lblGroup.AutoSize = true;
            lblGroup.Font = new Font(Font, FontStyle.Bold | FontStyle.Underline);
            lblGroup.ForeColor = SystemColors.ControlText;
            lblGroup.BackColor = SystemColors.ControlLightLight;
            lblGroup.Width = Width - 8;
            lblGroup.Height = 16;
            lblGroup.Left = 4;              // offset a little bit
            lblGroup.TabStop = false;
            lblGroup.UseMnemonic = false;
            lblGroup.FlatStyle = FlatStyle.System;
            lblGroup.Visible = false;       // only show group labels that we need to

            Controls.Add(lblGroup);
            _groupLabels.Add(lblGroup);
        }

        /// <summary>
        /// curCount only advances on non-picture controls. A picture and the label added right
        /// after it therefore share one grid cell, and this depends on the picture-then-label
        /// order.
        /// </summary>
        int LayoutControlGroup(List<Control> controls, int curY, 
            int numAcross, int biggestWidth, 
            bool imgExists,
            ref int curTabIndex, ref bool controlFocusSet)
        {
            int newY = curY;
            int curCount = 0;
            // e.g. if this is the 5th item to display, and we can only display
            // 4 across then this var will be equal to 2 when it is displayed.
            // It's just a little bit closer to the way a human user would think about it.
            foreach (Control c in controls)
            {
                PictureBox pb = c as PictureBox;

                if (pb != null || c is Label || c is LinkLabel)
                {
                    Point pt = new Point();

                    int countAcross = (curCount % numAcross) + 1; // 1-based
                    int countDown = ((int)Math.Floor((float)curCount / (float)numAcross)) + 1;

                    if (pb != null)  // hasImage...
                    {
                        // This centres the picture in its cell. With a cell width of 125, _hSpace
                        // 10 and a 32-px picture, the extra space is 83. In column 2, X = 5*2 +
                        // 125 + 41 = 176, then 184 after the 8-px offset.
                        int additionalSpace = biggestWidth - _hSpace - pb.Width;
                        pt.X = (_hSpace / 2) * countAcross    // the space to the left of the image/label
                             + biggestWidth * (countAcross - 1) // the max width of items that we've accounted for
                             + (additionalSpace / 2);   // left pad the item
                        pt.Y = ((_vSpace / 2) * countDown)
                            + ((pb.Height + GetLabelHeight()) * (countDown - 1));
                    }
                    else
                    {
                        int additionalSpace = biggestWidth - _hSpace - GetSafeItemWidth(imgExists);
                        pt.X = (_hSpace / 2) * countAcross    // the space to the left of the image/label
                             + biggestWidth * (countAcross - 1) // the max width of items that we've accounted for
                             + (additionalSpace / 2);   // left pad the item
                        if (imgExists)
                        {
                            // The label is placed directly under its row's image, using
                            // ImageSize.Height. The PictureBox was given that same size.
                            pt.Y = ((_vSpace / 2) + _images.ImageSize.Height) * countDown
                                + GetLabelHeight() * (countDown - 1);
                        }
                        else
                        {
                            // Without images, the half vertical space is added once, not once per
                            // row.
                            pt.Y = (_vSpace / 2) + GetLabelHeight() * (countDown - 1);
                        }
                        ++curCount;
                    }

                    pt.Y += curY;   // Take into account our current y we're writing at
                    pt.X += 8;      // OFFSET<-- so we are not cut off as screen is scrolled  

                    // Set the control position and tab order
                    c.Location = pt;
                    // Tab order continues across groups through the ref counter, so it follows the
                    // on-screen order.
                    c.TabIndex = curTabIndex++;
                    if (!controlFocusSet)
                    {
                        controlFocusSet = true;
                        // Only the first control placed in each PositionControls call takes focus.
                        // Because focusSet starts false on every call, each resize gives focus
                        // back to the first item.
                        c.Focus();
                    }

                    // The value returned is the bottom of the last positioned control, never above
                    // curY. The caller starts the next group label from it.
                    newY = Math.Max(curY, c.Bottom);
                }
            }
            return newY;
        }
        #endregion

        #region designer_generated
        private void InitializeComponent()
        {
            this.AutoScroll = true;

            this.Name = "ImageListView";
            this.Size = new System.Drawing.Size(160, 150);
            this.Resize += new System.EventHandler(ImageListView_Resize);
        }
        #endregion

        /// <summary>
        /// None of these setters lay the view out again. Changes only show at the next Init or
        /// resize.
        /// </summary>
        [Description("Controls the width of the text displayed under the icon.  By default this is the width of the icon")]
        public int ItemWidth
        {
            get { return _itemWidth; }
            set { _itemWidth = value; }
        }
        [Description("The horizontal spacing between items, in pixels.")]
        public int HorizontalSpace
        {
            get { return _hSpace; }
            set { _hSpace = value; }
        }

        [Description("The vertical spacing between items, in pixels.")]
        public int VerticalSpace
        {
            get { return _vSpace; }
            set { _vSpace = value; }
        }

        [Description("Whether the text for each item should be shown as a link.")]
        public bool UseLinkLabel
        {
            get { return _useLinkLabel; }
            set { _useLinkLabel = value; }
        }

        [Description("The number of additional lines that the item text will be allowed to wrap.  The default is 0, meaning\n the text will not wrap.")]
        public int AdditionalWrappingLines
        {
            get { return _numWrapLines; }
            set { _numWrapLines = value; }
        }

        void label_Click(object sender, EventArgs e)
        {
            if (CanSendClickEventForText)
                ItemTextClick(((Label)sender).Name);
        }

        void label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (CanSendClickEventForText)
                ItemTextClick(((LinkLabel)sender).Name);
        }

        void pBox_Click(object sender, EventArgs e)
        {
            if (CanSendClickEventForImage)
                ItemImageClick(((PictureBox)sender).Name);
        }

        /// <summary>
        /// This sets the cursor for the whole view, not just the picture, and the MouseLeave
        /// handler resets it.
        /// </summary>
        void pBox_MouseEnter(object sender, EventArgs e)
        {
            if (CanSendClickEventForImage)
                Cursor = Cursors.Hand;
        }

        void pBox_MouseLeave(object sender, EventArgs e)
        {
            if (CanSendClickEventForImage)
                Cursor = Cursors.Default;
        }

        /// <summary>
        /// Keeps the layout correct when a user re-sizes
        /// </summary>
        private void ImageListView_Resize(object sender, System.EventArgs e)
        {
            // The AutoScrollPosition doesn't change with the right scoller, so chanted this.
            this.AutoScrollPosition = new Point(0, 0);
            // The layout is rebuilt from scratch on every resize, so the column count follows the
            // new width.
            PositionControls();
        }

        #region fields
        /// <summary>
        /// The default width of the label if a default one is not provided
        /// </summary>
        private const int DEFAULT_LABEL_WIDTH = 115;

        private const int LABEL_OFFSET = 4;
        private const int IMAGE_OFFSET_X = 8;

        private const string STRUCTURES_SUFFIX = "-S";
        private const string STRUCTURES_SUFFIX_EXCEP_01 = "-SOL";

        /// <summary>
        /// The list of items to be shown.
        /// </summary>
        private List<ImageListViewItem> _items;

        /// <summary>
        /// The list of images to be shown. 
        /// </summary>
        private ImageList _images;

        /// <summary>
        /// Track our controls grouped by a string group name
        /// </summary>
        private Dictionary<string, List<Control>> _hashGroupNameToControls = 
            new Dictionary<string, List<Control>>();

        /// <summary>
        /// A pool of heading labels, reused by index and hidden when not needed.
        /// </summary>
        private List<Label> _groupLabels = new List<Label>();

        /// <summary>
        /// Sets the width of the text displayed under the icon.  By default this is the width
        /// of the icon
        /// </summary>
        private int _itemWidth;

        /// <summary>
        /// The horizontal spacing (in pixels) between items.
        /// </summary>
        private int _hSpace;

        /// <summary>
        /// The vertical spacing (in pixels) between items.
        /// </summary>
        private int _vSpace;

        /// <summary>
        /// Uses a <see cref="LinkLabel"/> control instead of <see cref="Label"/>
        /// to show the text for items.
        /// </summary>
        private bool _useLinkLabel;

        /// <summary>
        /// Say 1, and controls will be have extra text
        /// </summary>
        private int _numWrapLines = 0;
        #endregion
    }

    /// <summary>
    /// Base data store object for use with an <see cref="ImageListView"/>
    /// </summary>
    /// <remarks>
    /// This class follows builder pattern semantics.
    /// </remarks>
    public class ImageListViewItem
    {
        /// <summary>
        /// Sets the first property of the item to be shown, which is the name of the item,
        /// if <see cref="ImageListView.UseLinkLabel"/> is true, this will show as a link on
        /// the screen.  If a user clicks it, the <see cref="ImageListView.ItemTextClick"/> event will
        /// fire.
        /// </summary>
        private string _name;

        /// <summary>
        /// The group that this item is in.  If empty, this item won't be put in a group
        /// when the list is layed out.
        /// </summary>
        private string _groupName;

        /// <summary>
        /// Sets the second property of the item, which is the text to show under the item.  If null or empty,
        /// we won't show any text.  
        /// </summary>
        private string _text;

        /// <summary>
        /// Sets the third property of the item, which is the image to show on the screen for this
        /// object.  This is an int index to the list of images.
        /// </summary>
        private int _imgIdx;
        #region ctor
        /// <summary>
        /// Initial constructor for <see cref="ImageListViewItem"/>, but
        /// no <see cref="Image"/> is set with this call.
        /// </summary>
        /// <param name="text">The text to display.</param>
        public ImageListViewItem(string name, string text, string groupName) :
            this(name, text, groupName, -1)
        {
        }

        /// <summary>
        /// An image index of -1 means no picture. Any index outside the image list is treated the
        /// same way.
        /// </summary>
        public ImageListViewItem(string name, string text, string groupName, int imgIdx)
        {
            _name = name;
            _groupName = groupName;
            _text = text;
            _imgIdx = imgIdx;
        }
        #endregion

        #region props
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int ImageIndex
        {
            get { return _imgIdx; }
            set { _imgIdx = value; }
        }
        #endregion
    }
}
