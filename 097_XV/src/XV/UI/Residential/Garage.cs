/*
 * Manages a vertical list of garage rows, each a GarageItem control stacked at GarageItemHeight
 * pixel intervals, and exposes their combo box values to callers by row position or by a numeric
 * key. The designer-built single row of controls is a template that is taken off the control when
 * the first GarageItem is attached through AddGarageItem(GarageItem). The first row attached acts
 * as the add row: its add/remove link appends a new row copying its choice lists, while the link
 * on a later row removes that row and shifts the rest up. Built-in storage choices come from a
 * QuestionSectionItemsInfo set through SetBuiltInStorageItemsInfo, and
 * PopulateBuiltInStorageComboBox must run before storage tags can be read, since it fills the
 * shared position-to-tag dictionary. Row additions and removals raise resize and add-row events
 * around the layout work, and any row change is forwarded as GarageChanged.
 */
namespace XV.UI.Residential
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Ixrerio.Data.XV;
    using Ixrerio.Data.XVRes;
    using Core.UI;

    /// <summary>
    /// Implements IPickListResizable by raising PicklistStartResize before and PicklistFinishResize
    /// after each row is added or removed through a row's link.
    /// </summary>
    public class Garage : UserControl, IPickListResizable
    {
        /// <summary>
        /// Default row height in pixels, also used as the designer height of the control so the
        /// template fills exactly one row.
        /// </summary>
        private const int DEFAULT_GARAGE_ITEM_HEIGHT = 28;
        public event GarageChangedEventHandler GarageChanged;
        public event GarageStartAddingRowEventHandler GarageStartAddingRow;
        public event GarageFinishAddingRowEventHandler GarageFinishAddingRow;
        public event PicklistStartResizeEventHandler PicklistStartResize;
        public event PicklistFinishResizeEventHandler PicklistFinishResize;

        /// <summary>
        /// Rows in display order; row i is placed at Top = i * GarageItemHeight and gets TabIndex i
        /// when a row is appended.
        /// </summary>
        public List<GarageItem> _garageItemArray = new List<GarageItem>();
        /// <summary>
        /// Maps a built-in storage combo position to its item tag, rebuilt with keys 0 to n-1 by
        /// PopulateBuiltInStorageComboBox and shared by every row, so all rows must list storage
        /// items in the same order.
        /// </summary>
        public Dictionary<int, string> _builtInStorageDict = new Dictionary<int, string>();
        /// <summary>
        /// Cached row settings, reapplied to each row created later so new rows match existing
        /// ones.
        /// </summary>
        private bool _hideLivingSpaceAbove = false;
        private bool _hideCarportOption = false;
        private string _carportOptionText;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.ComboBox _cmbGarageStyle;
        protected System.Windows.Forms.ComboBox _cmbCars;
		private System.Windows.Forms.LinkLabel _lblAddRemove;
        /// <summary>
        /// Source of storage descriptions for new rows and of tags for the dictionary; replaced
        /// through SetBuiltInStorageItemsInfo.
        /// </summary>
        QuestionSectionItemsInfo _builtInStorageItemsInfo = new QuestionSectionItemsInfo();
        public System.Windows.Forms.ComboBox _cmbLivingSpaceAbove;
        protected System.Windows.Forms.Label _lblPercentSign;
        protected System.Windows.Forms.Label _lblLivingSpaceAbove;
        protected System.Windows.Forms.Label _lblNumExtWalls;
        protected System.Windows.Forms.ComboBox _cmbNumExtWalls;
        protected System.Windows.Forms.Label _lblBuiltInStorage;
        protected System.Windows.Forms.ComboBox _cmbBuiltInStorage;

		private readonly System.ComponentModel.Container components;

        /// <summary>
        /// Turns on double buffering and full user painting to cut flicker when rows are recolored;
        /// LanguageReplacer runs after InitializeComponent so the template controls already exist
        /// when it receives this control.
        /// </summary>
        public Garage()
        {
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
            _firstTimeFlag = true;
            GarageItemHeight = DEFAULT_GARAGE_ITEM_HEIGHT;
            _updating = false;
        }

        /// <summary>
        /// Pixel height of one row, used both for row positions and for AdjustHeight.
        /// </summary>
        public int GarageItemHeight { get; set; }
        public int NumberOfItems { get; set; }

        /// <summary>
        /// Pushes the flag to every existing row and toggles the template's living-space label and
        /// combo; the template add/remove link moves onto the hidden label's left edge, or sits
        /// just right of the combo when shown.
        /// </summary>
        public bool HideLivingSpaceAbove
        {
            get
            {
                return _hideLivingSpaceAbove;
            }
            set
            {
                _hideLivingSpaceAbove = value;
                foreach (GarageItem garageItem in _garageItemArray)
                {
                    garageItem.HideLivingSpaceAbove = value;
                }
                _lblLivingSpaceAbove.Visible = !value;
                _cmbLivingSpaceAbove.Visible = !value;
                _lblAddRemove.Left = (value) ? _lblLivingSpaceAbove.Left : _cmbLivingSpaceAbove.Right;
            }
        }

        /// <summary>
        /// Pushes the flag to every existing row and caches it for rows created later by either
        /// AddGarageItem overload or AddNewGarageItem.
        /// </summary>
        public bool HideCarportOption
        {
            get
            {
                return _hideCarportOption;
            }
            set
            {
                _hideCarportOption = value;
                foreach (GarageItem garageItem in _garageItemArray)
                {
                    garageItem.HideCarportOption = value;
                }
            }
        }

        /// <summary>
        /// Write-only; the text is cached for later rows and copied to each current row.
        /// </summary>
        public string CarportOptionText
        {
            set
            {
                _carportOptionText = value;
                foreach (GarageItem garageItem in _garageItemArray)
                {
                    garageItem.CarportOptionText = value;
                }
            }
        }

        /// <summary>
        /// Sizes the control to fit its rows exactly, e.g. 3 rows at 28 pixels give a height of 84,
        /// and no rows give a height of 0.
        /// </summary>
        public void AdjustHeight()
        {
            Height = _garageItemArray.Count * GarageItemHeight;
        }

        /// <summary>
        /// Outside the designer, takes the parent's background and re-stripes the rows on each
        /// paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if ((!DesignMode) && (!_updating))
            {
                if (this.Parent != null)
                {
                    this.BackColor = this.Parent.BackColor;
                }
                ResetColors();
            }
        }

        /// <summary>
        /// Stripes rows by position: even rows take this control's background and odd rows the
        /// system Control color, so row 0 matches the parent and row 1 differs.
        /// </summary>
        private void ResetColors()
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem garageItem = _garageItemArray[i];
                garageItem.BackColor = (i%2 == 0) ? this.BackColor : Color.FromKnownColor(KnownColor.Control);
            }
        }

        /// <summary>
        /// Forwards the enabled state to each row; the template controls are not touched.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            int numGarages = _garageItemArray.Count;
            for (int itemIndex = 0; itemIndex < numGarages; itemIndex++)
            {
                GarageItem garageItem = _garageItemArray[itemIndex];
                garageItem.SetEnabled(enabled);
            }
        }

        /// <summary>
        /// Leaves the control height unchanged until AdjustHeight is called, and the template
        /// controls stay off since _firstTimeFlag is not reset.
        /// </summary>
        public void ClearGarage()
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem garageItem = _garageItemArray[i];
				Controls.Remove(garageItem);
            }
            _garageItemArray.Clear();
        }

        /// <summary>
        /// Loads one saved garage into a row: with first set it fills row 0, otherwise a row is
        /// appended through row 0 and the new last row is filled. Combo values are chosen by Text,
        /// so the row's combos must already hold the lists; the storage tag becomes a combo
        /// position through the shared dictionary, or -1 when the tag is unknown.
        /// </summary>
        public void AddGarageItem(string size, string type, int tag, string livingSpaceAbove, int numCarportWalls, string builtInStorageTag, bool first)
        {
            GarageItem garageItem;
            if (!first)
            {
                // Row 0 must be the add row here; when it is not, AddNewGarageIsPossible removes a
                // row instead.
                AddNewGarageIsPossible(0);
                garageItem = _garageItemArray[_garageItemArray.Count - 1];
            }
            else
            {
                garageItem = _garageItemArray[0];
            }
            // The saved key replaces the -1 given to new rows, letting the by-key getters find
            // this row.
            garageItem.Key = tag;
            garageItem._cmbCars.Text = size;
            garageItem._cmbGarageStyle.Text = type;
            garageItem._cmbLivingSpaceAbove.Text = livingSpaceAbove;
            garageItem.CarportOptionText = _carportOptionText;
            garageItem.HideCarportOption = _hideCarportOption;
            garageItem.NumberCarportWallsComboBoxSelectedIndex = numCarportWalls;
            garageItem.BuiltInStorageComboBoxSelectedIndex = FindBuiltInStorageIndex(builtInStorageTag);
            garageItem.AdjustControlSpacing();
        }

        /// <summary>
        /// Linear search for the dictionary key whose tag equals the given tag using a
        /// culture-sensitive, case-sensitive compare; it reads keys 0 to Count-1, which
        /// PopulateBuiltInStorageComboBox provides. With tags at keys 0 and 1, searching the second
        /// returns 1, and an absent tag returns -1.
        /// </summary>
        private int FindBuiltInStorageIndex(string builtInStorageTag)
        {
            int builtInStorageIndex = -1;
            if (_builtInStorageDict.ContainsValue(builtInStorageTag))
            {
                int count = _builtInStorageDict.Count;
                for (int i = 0; i < count; i++)
                {
                    string storageTag = _builtInStorageDict[i];
                    int compare = String.Compare(storageTag, builtInStorageTag);
                    if (compare == 0)
                    {
                        builtInStorageIndex = i;
                        break;
                    }
                }
            }
            return builtInStorageIndex;
        }

        /// <summary>
        /// Returns the car count text of the first row whose key matches, or an empty string when
        /// none does; rows not loaded from saved data all carry key -1, so asking for -1 returns
        /// the first of them.
        /// </summary>
        public string GetSizeByKey(int key)
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem item = _garageItemArray[i];
                if (item.Key == key)
                {
                    return item._cmbCars.Text;
                }
            }
			return "";
        }

        /// <summary>
        /// Same first-match key search as GetSizeByKey, reading the style combo text.
        /// </summary>
        public string GetTypeByKey(int key)
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem item = _garageItemArray[i];
                if (item.Key == key)
                {
                    return item._cmbGarageStyle.Text;
                }
            }
			return "";
        }

        /// <summary>
        /// Same first-match key search, reading the living-space-above combo text.
        /// </summary>
        public string GetLivingSpaceExistsAboveByKey(int key)
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem item = _garageItemArray[i];
                if (item.Key == key)
                {
                    return item._cmbLivingSpaceAbove.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// Same first-match key search, reading the exterior walls combo text.
        /// </summary>
        public string GetNumberOfCarportWallsByKey(int key)
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem item = _garageItemArray[i];
                if (item.Key == key)
                {
                    return item._cmbNumExtWalls.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// Bounds-checked, so an out-of-range index gives an empty string instead of an exception.
        /// </summary>
        public string GetNumberOfCarportWallsByIndex(int index)
        {            
            if ((index >= 0) && (index <= (_garageItemArray.Count - 1)))
            {
                GarageItem garageItem = _garageItemArray[index];
                return garageItem._cmbNumExtWalls.Text;
            }
            return "";
        }
        /// <summary>
        /// Returns the storage tag, not the displayed description, by mapping the row's selected
        /// position through the shared dictionary. A matching row with no selection (-1) or an
        /// unmapped position is passed over and the search goes on to later rows with the same key.
        /// </summary>
        public string GetBuiltInStorageByKey(int key)
        {
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem item = _garageItemArray[i];
                if (item.Key == key)
                {
                    int selectedIndex = item._cmbBuiltInStorage.SelectedIndex;
                    if (_builtInStorageDict.ContainsKey(selectedIndex))
                    {
                        return _builtInStorageDict[selectedIndex];
                    }                    
                }
            }
            return "";
        }

        /// <summary>
        /// Same mapping for the row at a position; an out-of-range index or unmapped selection
        /// gives an empty string.
        /// </summary>
        public string GetBuiltInStorageByIndex(int index)
        {
            if ((index >= 0) && (index <= (_garageItemArray.Count - 1)))
            {
                GarageItem garageItem = _garageItemArray[index];
                int selectedIndex = garageItem._cmbBuiltInStorage.SelectedIndex;
                if (_builtInStorageDict.ContainsKey(selectedIndex))
                {
                    return _builtInStorageDict[selectedIndex];
                }
            }
            return "";
        }

        /// <summary>
        /// Unlike the bounds-checked getters, an index outside the list makes the List indexer
        /// throw ArgumentOutOfRangeException; the null check only covers a null entry.
        /// </summary>
        public int GetKeyByIndex(int index)
        {
            GarageItem garageItem = _garageItemArray[index];
            if(garageItem != null)
            {
                return garageItem.Key;
            }
            return -1;
        }

        /// <summary>
        /// Indexes like GetKeyByIndex and returns the car count combo text.
        /// </summary>
        public string GetSizeByIndex(int index)
        {
            GarageItem garageItem = _garageItemArray[index];
            if (garageItem != null)
            {
                return garageItem._cmbCars.Text;
            }
            return "";
        }

        public string GetTypeByIndex(int index)
        {
            GarageItem garageItem = _garageItemArray[index];
            if(garageItem != null)
            {
                return garageItem._cmbGarageStyle.Text;
            }
            return "";
        }

        public string GetLivingSpaceExistsAboveByIndex(int index)
        {
            GarageItem garageItem = _garageItemArray[index];
            if(garageItem != null)
            {
                return garageItem._cmbLivingSpaceAbove.Text;
            }
            return "";
        }

        public int GetGarageCount()
        {
            return _garageItemArray.Count;
        }

        /// <summary>
        /// Attaches a caller-built row; the first call takes the template controls off this
        /// control. Every row gets key -1 until AddGarageItem with saved values sets it, and the
        /// row's Top is not set here, so callers attaching several rows this way place them
        /// themselves.
        /// </summary>
        public void AddGarageItem(GarageItem item)
        {
            if (_firstTimeFlag)
            {
				Controls.Remove(_cmbCars);
				Controls.Remove(label1);
				Controls.Remove(label2);
				Controls.Remove(_cmbGarageStyle);
				Controls.Remove(_lblLivingSpaceAbove);
				Controls.Remove(_cmbLivingSpaceAbove);
				Controls.Remove(_lblPercentSign);
				Controls.Remove(_lblAddRemove);
				Controls.Remove(_lblNumExtWalls);
				Controls.Remove(_lblBuiltInStorage);
				Controls.Remove(_cmbNumExtWalls);
				Controls.Remove(_cmbBuiltInStorage);
				// Cleared after the first removal so later rows leave the control set alone.
				_firstTimeFlag = false;
            }
            RegisterAddRemoveEvent(item);
            RegisterGarageChangedEvent(item);
            RegisterGarageItemGotFocusEvent(item);
			// Only a row attached to an empty list becomes the add row.
			item.IsAddItem = _garageItemArray.Count == 0;
            item.Key = -1;
            _garageItemArray.Add(item);
            item.AdjustControlSpacing();
			Controls.Add(item);
        }

        /// <summary>
        /// DisposeRemovedItem undoes this subscription and the two set up by the helpers below
        /// before a row is discarded.
        /// </summary>
        private void RegisterAddRemoveEvent(GarageItem item)
        {
            item.GarageAddRemoveClicked += new GarageItem.GarageAddRemoveClickedEventHandler(AddGarageResponse);
        }

        private void RegisterGarageChangedEvent(GarageItem item)
        {
            item.GarageItemChanged += new GarageItem.GarageItemChangedEventHandler(GarageChangedResponse);
        }

        private void RegisterGarageItemGotFocusEvent(Control item)
        {
            item.GotFocus += new EventHandler(MyGarageItemGotFocus);
        }

        /// <summary>
        /// Reports focus entering any row as focus on the whole control.
        /// </summary>
        private void MyGarageItemGotFocus(Object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        /// <summary>
        /// The sender's position decides add or remove and must be read before the list changes;
        /// GarageChanged follows either way.
        /// </summary>
        private void AddGarageResponse(Object sender, EventArgs e)
        {
            int index = _garageItemArray.IndexOf((GarageItem)sender);
            AddNewGarageIsPossible(index);
            OnGarageChanged();
        }

        /// <summary>
        /// Relays an edit within any row as one GarageChanged event for the whole control.
        /// </summary>
        private void GarageChangedResponse(Object sender, EventArgs e)
        {
            OnGarageChanged();
        }

        /// <summary>
        /// Copies the delegate to a local first so a handler unsubscribing between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnGarageChanged()
        {
            GarageChangedEventHandler handler = GarageChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        protected virtual void OnGarageStartAddingRow()
        {
            GarageStartAddingRowEventHandler handler = GarageStartAddingRow;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        protected virtual void OnGarageFinishAddingRow()
        {
            GarageFinishAddingRowEventHandler handler = GarageFinishAddingRow;
            if(handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        protected virtual void OnPicklistStartResize()
        {
            PicklistStartResizeEventHandler handler = PicklistStartResize;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// The finish event passes the row that receives focus as sender, not this control.
        /// </summary>
        protected virtual void OnPicklistFinishResize(object visibleCntrl)
        {
            PicklistFinishResizeEventHandler handler = PicklistFinishResize;
            if (handler != null)
            {
                handler(visibleCntrl, new EventArgs());
            }
        }

        /// <summary>
        /// Dispatches on the row's role: the add row appends a new row, any other row removes
        /// itself.
        /// </summary>
        public void AddNewGarageIsPossible(int index)
        {
            GarageItem garageItem = _garageItemArray[index];
            bool add = garageItem.IsAddItem;
            if (add)
            {
                AddNewGarageItem(index);
            }
            else
            {
                RemoveGarageItem(index);
            }
        }

        /// <summary>
        /// Appends a row configured like the clicked one: style, car and living-space choices are
        /// copied item by item from the row at index, storage choices come from
        /// _builtInStorageItemsInfo, and each combo starts at its first entry. Events fire as
        /// PicklistStartResize and GarageStartAddingRow first, then GarageFinishAddingRow and
        /// PicklistFinishResize after layout and focus.
        /// </summary>
        private void AddNewGarageItem(int index)
        {
            OnPicklistStartResize();
            OnGarageStartAddingRow();
            // New rows always go at the end, so the repositioning loop below places only the new
            // row.
            int indexForNewItem = _garageItemArray.Count;
            // IsAddItem is false whenever the list holds the clicked row, so the appended row
            // shows the Remove link.
            GarageItem parametersItem = new GarageItem()
                                   {
                                       CarportOptionText = _carportOptionText, 
                                       HideLivingSpaceAbove = _hideLivingSpaceAbove, 
                                       IsAddItem = (_garageItemArray.Count == 0)
                                   };
            GarageItem newItem = parametersItem;
            GarageItem item = _garageItemArray[index];

            for (int j = 0; j < item.StyleComboBoxItemCount; j++)
            {
                newItem.AddStyleComboBoxItem(item.GetStyleComboBoxItem(j));
            }
            newItem.HideCarportOption = _hideCarportOption;
            newItem.StyleComboBoxSelectedIndex = 0;

            // Preselects the entry whose text is "1"; with several such entries the last wins, and
            // with none the first entry is chosen, so entries 1, 2, 3 give position 0.
            int itemIndex = 0;
            for (int j = 0; j < item.CarsComboBoxItemCount; j++)
            {
                Object o = item.GetCarsComboBoxItem(j);
                if (String.Equals(o.ToString(), "1"))
                {
                    itemIndex = j;
                }
                newItem.AddCarsComboBoxItem(o);
            }
            newItem.CarsComboBoxSelectedIndex = itemIndex;

            for (int j = 0; j < item.LivingSpaceAboveComboBoxItemCount; j++)
            {
                newItem.AddLivingSpaceAboveComboBoxItem(item.GetLivingSpaceAboveComboBoxItem(j));
            }
            newItem.LivingSpaceAboveComboBoxSelectedIndex = 0;
            newItem.NumberCarportWallsComboBoxSelectedIndex = 0;

            // Descriptions are added in the same order PopulateBuiltInStorageComboBox used for the
            // dictionary, so selected positions map to matching tags.
            int numberOfBuiltInStorage = _builtInStorageItemsInfo.Count;
            for (int i = 0; i < numberOfBuiltInStorage; i++)
            {
                QuestionSectionItemInfo storage = _builtInStorageItemsInfo[i];
                newItem._cmbBuiltInStorage.Items.Add(storage.Desc);
            }
            if (newItem._cmbBuiltInStorage.Items.Count > 0)
            {
                newItem.BuiltInStorageComboBoxSelectedIndex = 0;
            }

            newItem.AddRemoveText = XVRS.REMOVE;
            newItem.Key = -1;
            _garageItemArray.Insert(indexForNewItem, newItem);
            RegisterAddRemoveEvent(_garageItemArray[indexForNewItem]);
            RegisterGarageChangedEvent(_garageItemArray[indexForNewItem]);
            RegisterGarageItemGotFocusEvent(_garageItemArray[indexForNewItem]);
            // Top = i * GarageItemHeight, e.g. a third row (index 2) at height 28 lands at 56.
            for (int i = indexForNewItem; i < _garageItemArray.Count; i++)
            {
                GarageItem movedItem = _garageItemArray[i];
                movedItem.Top = i*GarageItemHeight;
                _garageItemArray[i] = movedItem;
            }
            newItem.AdjustControlSpacing();
            Controls.Add(newItem);
            // Calls OnPaint directly with a fresh Graphics so the new row is striped at once
            // rather than on the next paint.
            OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));
            AdjustHeight();
            // Renumbers tab order to match display order after the append.
            for (int i = 0; i < _garageItemArray.Count; i++)
            {
                GarageItem resetIndexItem = _garageItemArray[i];
                resetIndexItem.TabIndex = i;
            }
            // Focus moves into the new row's style combo.
            newItem.SetStyleComboBoxFocus();
            newItem.Select();
            OnGarageFinishAddingRow();
            OnPicklistFinishResize(newItem);
        }

        /// <summary>
        /// Discards the row at index, moves every later row up one slot, resizes, re-stripes and
        /// focuses the row just above. When rows come through AddGarageItem(GarageItem), row 0 is
        /// the add row and takes the add path, so this path gets index 1 or more.
        /// </summary>
        private void RemoveGarageItem(int index)
        {
            OnPicklistStartResize();
            GarageItem dyingItem = _garageItemArray[index];
            DisposeRemovedItem(dyingItem);
            // Runs one step past the last row, where the move is skipped. Removing index 1 of 3
            // rows leaves 2: i=1 moves the old third row to Top 28, i=2 only resizes to 56.
            for (int i = index; i <= _garageItemArray.Count; i++)
            {
                if (i != _garageItemArray.Count)
                {
                    GarageItem movedItem = _garageItemArray[i];
                    movedItem.Top = i * GarageItemHeight;
                    _garageItemArray[i] = movedItem;
                }                
                AdjustHeight();
            }            
            OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));
            // After the shift, index - 1 is the row that sat just above the removed one.
            GarageItem prevItem = _garageItemArray[index - 1];
            prevItem.Focus();
            prevItem.Select();
            OnPicklistFinishResize(prevItem);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates to the same method on
        /// the same target compare equal; the row then leaves the list and the controls before
        /// being disposed.
        /// </summary>
        private void DisposeRemovedItem(GarageItem dyingItem)
        {
            dyingItem.GarageAddRemoveClicked -= new GarageItem.GarageAddRemoveClickedEventHandler(AddGarageResponse);
            dyingItem.GarageItemChanged -= new GarageItem.GarageItemChangedEventHandler(GarageChangedResponse);
            dyingItem.GotFocus -= new EventHandler(MyGarageItemGotFocus);
            _garageItemArray.Remove(dyingItem);
            Controls.Remove(dyingItem);
            dyingItem.Dispose();
        }

        /// <summary>
        /// Appends the names to the row's car count combo without clearing existing entries; the
        /// type and living-space variants below work the same way on their combos.
        /// </summary>
        public void PopulateSizeComboBox(int garageIndex, string[] garageSizeUINames)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            for (int i = 0; i < garageSizeUINames.Length; i++)
            {
                garageItem._cmbCars.Items.Add(garageSizeUINames[i]);
            }
        }

        public void PopulateTypeComboBox(int garageIndex, string[] garageTypeUINames)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            for (int i = 0; i < garageTypeUINames.Length; i++)
            {
                garageItem._cmbGarageStyle.Items.Add(garageTypeUINames[i]);
            }
        }

        public void PopulateLivingSpaceAboveComboBox(int garageIndex, string[] garageLivingSpaceAbovePercentUINames)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            for (int i = 0; i < garageLivingSpaceAbovePercentUINames.Length; i++)
            {
                garageItem._cmbLivingSpaceAbove.Items.Add(garageLivingSpaceAbovePercentUINames[i]);
            }
        }

        /// <summary>
        /// Rebuilds the shared dictionary with keys 0 to n-1 and appends each description to the
        /// given row's storage combo; keys match combo positions only when that combo starts empty.
        /// </summary>
        public void PopulateBuiltInStorageComboBox(int garageIndex)
        {
            _builtInStorageDict.Clear();
            GarageItem garageItem = _garageItemArray[garageIndex];
            int count = _builtInStorageItemsInfo.Count;
            for(int i = 0; i < count; i++)
            {
                QuestionSectionItemInfo storageItem = _builtInStorageItemsInfo[i];
                _builtInStorageDict.Add(i, storageItem.Tag);
                garageItem._cmbBuiltInStorage.Items.Add(storageItem.Desc);
            }
        }

        /// <summary>
        /// These setters find the row by position, so an index outside the list makes the List
        /// indexer throw.
        /// </summary>
        public void SetStyleComboBoxSelectedIndex(int garageIndex, int itemIndex)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.StyleComboBoxSelectedIndex = itemIndex;
        }

        public void SetCarsComboBoxSelectedIndex(int garageIndex, int itemIndex)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.CarsComboBoxSelectedIndex = itemIndex;
        }

        public void SetLivingSpaceAboveComboBoxSelectedIndex(int garageIndex, int itemIndex)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.LivingSpaceAboveComboBoxSelectedIndex = itemIndex;
        }

        public void SetNumberOfCarportWallsComboBoxSelectedIndex(int garageIndex, int itemIndex)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.NumberCarportWallsComboBoxSelectedIndex = itemIndex;
        }

        /// <summary>
        /// Rows added later and PopulateBuiltInStorageComboBox read from the new collection; rows
        /// already filled keep their storage entries.
        /// </summary>
        public void SetBuiltInStorageItemsInfo(QuestionSectionItemsInfo builtInStorageItemsInfo)
        {
            _builtInStorageItemsInfo.Clear();
            _builtInStorageItemsInfo = builtInStorageItemsInfo;
        }

        public void SetBuiltInStorageComboBoxSelectedIndex(int garageIndex, int itemIndex)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.BuiltInStorageComboBoxSelectedIndex = itemIndex;
        }

        public void SetStyleText(int garageIndex, string text)
        {
            GarageItem garageItem = _garageItemArray[garageIndex];
            garageItem.StyleComboBoxText = text;        
        }

        /// <summary>
        /// True until the first row is attached, meaning the template controls are still on the
        /// control.
        /// </summary>
        private bool _firstTimeFlag;

        /// <summary>
        /// When true, OnPaint skips recoloring; it is readonly and set only in the constructor.
        /// </summary>
        private readonly bool _updating;

		/// <summary>
		/// Disposes the component container when one exists; child controls, rows included, are
		/// disposed by the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
			if (disposing)
            {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds the template row: controls at y 4 to 8, the exterior-wall and storage controls
        /// hidden, and the control sized 912 wide by one row height. These controls come off the
        /// control when the first GarageItem is attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._cmbGarageStyle = new System.Windows.Forms.ComboBox();
            this._cmbCars = new System.Windows.Forms.ComboBox();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._cmbLivingSpaceAbove = new System.Windows.Forms.ComboBox();
            this._lblPercentSign = new System.Windows.Forms.Label();
            this._lblLivingSpaceAbove = new System.Windows.Forms.Label();
            this._lblNumExtWalls = new System.Windows.Forms.Label();
            this._cmbNumExtWalls = new System.Windows.Forms.ComboBox();
            this._lblBuiltInStorage = new System.Windows.Forms.Label();
            this._cmbBuiltInStorage = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(48, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "car";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(78, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Style:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cmbGarageStyle
            // 
            this._cmbGarageStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbGarageStyle.Location = new System.Drawing.Point(110, 4);
            this._cmbGarageStyle.Name = "_cmbGarageStyle";
            this._cmbGarageStyle.Size = new System.Drawing.Size(90, 21);
            this._cmbGarageStyle.TabIndex = 3;
            // 
            // _cmbCars
            // 
            this._cmbCars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbCars.Location = new System.Drawing.Point(2, 4);
            this._cmbCars.Name = "_cmbCars";
            this._cmbCars.Size = new System.Drawing.Size(42, 21);
            this._cmbCars.TabIndex = 0;
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.AutoSize = true;
            this._lblAddRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAddRemove.Location = new System.Drawing.Point(824, 8);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(26, 13);
            this._lblAddRemove.TabIndex = 11;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            // 
            // _cmbLivingSpaceAbove
            // 
            this._cmbLivingSpaceAbove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbLivingSpaceAbove.Location = new System.Drawing.Point(328, 4);
            this._cmbLivingSpaceAbove.Name = "_cmbLivingSpaceAbove";
            this._cmbLivingSpaceAbove.Size = new System.Drawing.Size(48, 21);
            this._cmbLivingSpaceAbove.TabIndex = 5;
            // 
            // _lblPercentSign
            // 
            this._lblPercentSign.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPercentSign.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPercentSign.Location = new System.Drawing.Point(378, 8);
            this._lblPercentSign.Name = "_lblPercentSign";
            this._lblPercentSign.Size = new System.Drawing.Size(16, 16);
            this._lblPercentSign.TabIndex = 6;
            this._lblPercentSign.Text = "%";
            // 
            // _lblLivingSpaceAbove
            // 
            this._lblLivingSpaceAbove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblLivingSpaceAbove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLivingSpaceAbove.Location = new System.Drawing.Point(218, 8);
            this._lblLivingSpaceAbove.Name = "_lblLivingSpaceAbove";
            this._lblLivingSpaceAbove.Size = new System.Drawing.Size(148, 16);
            this._lblLivingSpaceAbove.TabIndex = 4;
            this._lblLivingSpaceAbove.Text = "Living Space Above:";
            // 
            // _lblNumExtWalls
            // 
            this._lblNumExtWalls.AutoSize = true;
            this._lblNumExtWalls.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblNumExtWalls.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNumExtWalls.Location = new System.Drawing.Point(414, 8);
            this._lblNumExtWalls.Name = "_lblNumExtWalls";
            this._lblNumExtWalls.Size = new System.Drawing.Size(130, 13);
            this._lblNumExtWalls.TabIndex = 7;
            this._lblNumExtWalls.Text = "Number of Exterior Walls:";
            this._lblNumExtWalls.Visible = false;
            // 
            // _cmbNumExtWalls
            // 
            this._cmbNumExtWalls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbNumExtWalls.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this._cmbNumExtWalls.Location = new System.Drawing.Point(544, 4);
            this._cmbNumExtWalls.Name = "_cmbNumExtWalls";
            this._cmbNumExtWalls.Size = new System.Drawing.Size(48, 21);
            this._cmbNumExtWalls.TabIndex = 8;
            this._cmbNumExtWalls.Visible = false;
            // 
            // _lblBuiltInStorage
            // 
            this._lblBuiltInStorage.AutoSize = true;
            this._lblBuiltInStorage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblBuiltInStorage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBuiltInStorage.Location = new System.Drawing.Point(612, 8);
            this._lblBuiltInStorage.Name = "_lblBuiltInStorage";
            this._lblBuiltInStorage.Size = new System.Drawing.Size(86, 13);
            this._lblBuiltInStorage.TabIndex = 9;
            this._lblBuiltInStorage.Text = "Built-In Storage:";
            this._lblBuiltInStorage.Visible = false;
            // 
            // _cmbBuiltInStorage
            // 
            this._cmbBuiltInStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbBuiltInStorage.Location = new System.Drawing.Point(698, 4);
            this._cmbBuiltInStorage.Name = "_cmbBuiltInStorage";
            this._cmbBuiltInStorage.Size = new System.Drawing.Size(115, 21);
            this._cmbBuiltInStorage.TabIndex = 10;
            this._cmbBuiltInStorage.Visible = false;
            // 
            // Garage
            // 
            this.Controls.Add(this._cmbBuiltInStorage);
            this.Controls.Add(this._lblBuiltInStorage);
            this.Controls.Add(this._cmbNumExtWalls);
            this.Controls.Add(this._lblNumExtWalls);
            this.Controls.Add(this._cmbLivingSpaceAbove);
            this.Controls.Add(this._lblPercentSign);
            this.Controls.Add(this._lblLivingSpaceAbove);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._cmbCars);
            this.Controls.Add(this._cmbGarageStyle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Garage";
            this.Size = new System.Drawing.Size(912, DEFAULT_GARAGE_ITEM_HEIGHT);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
