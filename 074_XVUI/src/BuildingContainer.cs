/*
 * Arranges a vertical stack of BuildingItem controls. The first item has the add button and
 * ClearUses only clears it, never removes it. Each later item has a remove button, and the stack
 * holds at most 25 items. Whenever items are added or removed, they are restacked from the top,
 * the container height is set to the sum of their heights, and tab indexes follow list order;
 * adding, removing and IsAttached changes renumber attached-building labels from 1. The lists
 * given to SetUseDatas are kept so items created later get the same lists. Each item's
 * square-footage, use-combo and building-changed events are forwarded as the container's own
 * events. SetupBuildingItems must run first, because AddUseItems writes into item 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Core.UI;
using Core.Win32;
using System.Windows.Forms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Contact;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.SystemDoc;

namespace XV.UI
{
    public class BuildingContainer : UserControl
    {
        #region Fields

        #region constants
        /// <summary>
        /// Upper bound on building items; NumberOfBuildingsValid allows adding only while Count is
        /// below it, so at most 25 items exist.
        /// </summary>
        private const int MAX_BUILDING_ITEMS = 25;
        #endregion //constants

        #region modules
        /// <summary>
        /// List order is display order, and a position plus one is the building number used by
        /// SetFocus and the attached labels.
        /// </summary>
        private readonly List<BuildingItem> _buildingItems = new List<BuildingItem>();
        /// <summary>
        /// Last lists given to SetUseDatas; items created later receive these lists.
        /// </summary>
        private List<UseData> _useDatasIPUorIAU = new List<UseData>();
        private List<UseData> _useDatasIBU = new List<UseData>();
        #endregion //modules

        #region members
        private bool _isAttached;
        private bool _showErrorIcons;
        #endregion //members

        private Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;
        #endregion //Fields

        #region Events
        /// <summary>
        /// Parameters pass straight through from the item's BuildingItemChanged event.
        /// </summary>
        public delegate void BuildingContainerChangedEventHandler(bool purposeChanged, bool qualityChanged,
            XVSecondaryOccupancyDoc secondaryOccupancyDoc);
        public event BuildingContainerChangedEventHandler BuildingContainerChanged;

        public event EventHandler SquareFootageChanged;

        public delegate void UseComboBoxSelectedIndexChangedEventHandler();
        public event UseComboBoxSelectedIndexChangedEventHandler UseComboBoxSelectedIndexChanged;

        public delegate void AddBuildingItemClickedEventHandler();
        public event AddBuildingItemClickedEventHandler AddBuildingItemClicked;
        #endregion //Events

        #region Constructor
        /// <summary>
        /// Constructor for the BuildingContainer.
        /// </summary>
        public BuildingContainer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region Dispose

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion //Dispose
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Add Building Items Here";
            // 
            // BuildingContainer
            // 
            this.Controls.Add(this.label1);
            this.Name = "BuildingContainer";
            this.Size = new System.Drawing.Size(768, 72);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// IsAttached
        /// </summary>
        public bool IsAttached
        {
            // Setting relabels every existing item with its 1-based number, whatever the new
            // value.
            get { return _isAttached; }
            set 
            {
                _isAttached = value;
                SetupAttachedTexts();
            }
        }

        /// <summary>
        /// ShowErrorIcons property setter.
        /// </summary>
        public bool ShowErrorIcons
        {
            get { return _showErrorIcons; }
            set 
            { 
                // Pushes the flag to every existing item; items created later copy it when they
                // are built.
                _showErrorIcons = value;
                foreach (BuildingItem buildingItem in _buildingItems)
                {
                    buildingItem.ShowErrorIcons = _showErrorIcons;
                }
            }
        }

        private List<UseData> UseDatasIBU
        {
            get { return _useDatasIBU; }
            set { _useDatasIBU = value; }
        }
        private List<UseData> UseDatasIPUorIAU
        {
            get { return _useDatasIPUorIAU; }
            set { _useDatasIPUorIAU = value; }
        }
        /// <summary>
        /// Copied into each item only when the item is created, so changing it later does not reach
        /// existing items.
        /// </summary>
        public bool UseDimensions { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Add Use Items to the Building Container.
        /// </summary>
        public void AddUseItems(List<List<UseDataToSave>> useDatas)
        {
            // The first inner list fills the existing first item and each further list creates a
            // new item. At least one item must already exist, otherwise indexing item 0 throws. An
            // empty outer list only refreshes the add button.
            int index = 0;
            foreach (List<UseDataToSave> useData in useDatas)
            {
                if (index == 0)
                {
                    BuildingItem buildingItem = _buildingItems[index];

                    buildingItem.AddUseItems(useData);
                    SetupTabOrders();
                }
                else
                {
                    // Computed before the new item joins the list, so it is the bottom of the
                    // current stack.
                    int newItemTop = GetNewItemTop();

                    // Count is at least 1 here because item 0 already exists, so new items are
                    // never the add item.
                    BuildingItem buildingItem = new BuildingItem() 
                        { ShowErrorIcons = this.ShowErrorIcons, UseDimensions = this.UseDimensions, IsAddItem = (_buildingItems.Count == 0) };
                    buildingItem.AddUseContainer();
                    buildingItem.SetUseDatas(UseDatasIPUorIAU, UseDatasIBU, true);
                    this.Controls.Add(buildingItem);
                    _buildingItems.Add(buildingItem);
                    if (IsAttached)
                    {
                        // Numbers the label with the new count, e.g. the third item gets "3".
                        buildingItem.BuildingText = XVRS.ATTACHED_BUILDING_0(_buildingItems.Count.ToString());
                    }
                    buildingItem.AddRemoveText = XVRS.REMOVE;
                    buildingItem.Top = newItemTop;
                    // The new item sits last, so its bottom is the new container height.
                    this.Height = buildingItem.Bottom;
                    buildingItem.AddRemoveClicked += buildingItem_AddRemoveClicked;
                    buildingItem.SizeChanged += buildingItem_SizeChanged;
                    buildingItem.SquareFootageChanged += buildingItem_SquareFootageChanged;
                    buildingItem.UseComboBoxSelectedIndexChanged += buildingItem_UseComboBoxSelectedIndexChanged;
                    buildingItem.BuildingItemChanged += buildingItem_BuildingItemChanged;

                    buildingItem.AddUseItems(useData);
                    SetupTabOrders();
                }
                index++;
            }
            SetAddBuildingItemsEnabled();
        }
        /// <summary>
        /// Adjust the Building Item Locations and Height.
        /// </summary>
        private void AdjustBuildingItemLocationsAndHeight()
        {
            // Restacks from 0 with no gaps. For item heights 72 and 90 the tops become 0 and 72
            // and the container height 162.
            int top = 0;
            int height;
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                buildingItem.Top = top;
                height = buildingItem.Height;
                top += height;
            }
            this.Height = top;
        }
        /// <summary>
        /// AnySquareFootages Apply.
        /// </summary>
        public bool AnySquareFootagesApply()
        {
            // Returns true at the first item that reports an applicable square footage, without
            // asking the rest.
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                if (buildingItem.AnySquareFootagesApply())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Clear Uses on all Building Items.
        /// </summary>
        public void ClearUses()
        {
            // Walks backwards so removing an item does not shift the positions still to be
            // visited.
            for (int i = _buildingItems.Count - 1; i >= 0; i--)
            {
                BuildingItem buildingItem = _buildingItems[i];

                buildingItem.ClearUses();

                if (i > 0) // Cannot remove the first one. Only clear it.
                {
                    this.Controls.Remove(buildingItem);
                    _buildingItems.Remove(buildingItem);
                    // Removed items are disposed after leaving the Controls collection and the
                    // list.
                    buildingItem.Dispose();
                }

            }
            // Restacks after clearing because the surviving first item's height may have changed.
            AdjustBuildingItemLocationsAndHeight();
            SetAddBuildingItemsEnabled();
        }

        /// <summary>
        /// Get the New Item Top.
        /// </summary>
        private int GetNewItemTop()
        {
            // The sum of all item heights equals the y position just below the last item, given
            // the gap-free stacking done elsewhere.
            int top = 0;
            int height;
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                height = buildingItem.Height;
                top += height;
            }
            return top;
        }

        /// <summary>
        /// Get the Total Square Footage.
        /// </summary>
        public int GetTotalSquareFootage()
        {
            // Plain int sum of each item's TotalSquareFootage, in list order.
            int total = 0;
            int temp;
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                temp = buildingItem.TotalSquareFootage;
                total += temp;
            }
            return total;
        }
        /// <summary>
        /// Gets the Use Data to Save.
        /// </summary>
        public List<List<UseDataToSave>> GetUseDataToSave()
        {
            // One inner list per item in display order, the same shape AddUseItems accepts.
            List<List<UseDataToSave>> useDatasToSave = new List<List<UseDataToSave>>();
            List<UseDataToSave> useDataToSave;

            foreach (BuildingItem buildingItem in _buildingItems)
            {
                useDataToSave = buildingItem.GetUseDataToSave();
                useDatasToSave.Add(useDataToSave);
            }
            return useDatasToSave;
        }

        /// <summary>
        /// Call the BuilingContainerChanged Event.
        /// </summary>
        private void OnBuildingContainerChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
        {
            BuildingContainerChangedEventHandler ev = BuildingContainerChanged;
            if (ev != null)
            {
                ev(purposeChanged, qualityChanged, secondaryOccupancyDoc);
            }
        }

        /// <summary>
        /// On Building Item Square Footage Changed.
        /// </summary>
        private void OnBuildingItemSquareFootageChanged()
        {
            // Reuses the forwarding handler with the container itself as sender.
            buildingItem_SquareFootageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// On Add Building Item.
        /// </summary>
        private void OnAddBuildingItemClicked()
        {
            AddBuildingItemClickedEventHandler ev = AddBuildingItemClicked;
            if (ev != null)
            {
                ev();
            }
        }

        /// <summary>
        /// Set Focus on a Use Item Control on a Building Item.
        /// Set Focus on a Dimension Slider on a Building Item.
        /// </summary>
        public bool SetFocus(int buildingID, bool buildingDimension, int useID, int controlID)
        {
            // buildingID is 1-based: 0 or any value above Count returns false without touching
            // focus.
            if (buildingID == 0 || buildingID > _buildingItems.Count)
            {
                return false;
            }
            BuildingItem buildingItem = _buildingItems[buildingID - 1];

            // For a dimension, controlID picks the dimension control and useID is not used.
            if (buildingDimension)
            {
                return buildingItem.SetFocusToDimension(controlID);
            }
            return buildingItem.SetFocus(useID, controlID);
        }

        /// <summary>
        /// Setup Attached Texts.
        /// </summary>
        private void SetupAttachedTexts()
        {
            // Numbering starts at 1 in list order, so after a removal the items below move up one
            // number.
            int index = 1;
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                buildingItem.BuildingText = XVRS.ATTACHED_BUILDING_0(index.ToString());
                index++;
            }
        }

        /// <summary>
        /// Add Building Item.
        /// </summary>
        public void SetupBuildingItems()
        {
            // The placeholder label is removed once real items are shown.
            this.Controls.Remove(label1);
            // add the add item
            BuildingItem buildingItem = new BuildingItem();
            if (IsAttached)
            {
                buildingItem.BuildingText = XVRS.ATTACHED_BUILDING_0(1.ToString());
            }
            buildingItem.ShowErrorIcons = this.ShowErrorIcons;
            buildingItem.UseDimensions = this.UseDimensions;
            // True here when no item exists yet, which makes this the item with the add button.
            buildingItem.IsAddItem = (_buildingItems.Count == 0);
            buildingItem.AddUseContainer();
            this.Controls.Add(buildingItem);
            // Placed at the top, and the container height set below matches it alone, so this is
            // meant to be the only item when it is created.
            buildingItem.Top = 0;
            buildingItem.AddRemoveClicked += buildingItem_AddRemoveClicked;
            buildingItem.SizeChanged += buildingItem_SizeChanged;
            buildingItem.SquareFootageChanged += buildingItem_SquareFootageChanged;
            buildingItem.UseComboBoxSelectedIndexChanged += buildingItem_UseComboBoxSelectedIndexChanged;
            buildingItem.BuildingItemChanged += buildingItem_BuildingItemChanged;
            this.Height = buildingItem.Height;

            // The item joins the list after its handlers are wired, so SetupTabOrders gives it the
            // next index.
            _buildingItems.Add(buildingItem);
            SetupTabOrders();
        }

        /// <summary>
        /// Setup Tab Orders of the Building Items.
        /// </summary>
        private void SetupTabOrders()
        {
            // Tab index equals list position, so tabbing follows the visual top-to-bottom order.
            int i = 0;
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                buildingItem.TabIndex = i;
                i++;
            }

        }

        /// <summary>
        /// Set Use Datas on all Building Items.
        /// </summary>
        public void SetUseDatas(List<UseData> useDatasIPUorIAU, List<UseData> useDatasIBU)
        {
            // Updates existing items first, then stores the lists for items created later.
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                buildingItem.SetUseDatas(useDatasIPUorIAU, useDatasIBU, true);
            }
            UseDatasIPUorIAU = useDatasIPUorIAU;
            UseDatasIBU = useDatasIBU;
        }

        /// <summary>
        /// Set Secondary Occupancy Data For Squarefootage Detail.
        /// </summary>
        public void SetDataForSFDetail(bool isCommercial, bool isReadOnly, Dictionary<string, string> useInfo,
            Dictionary<string, int> aboveGradeLimits, int belowGradeLimit, List<string> belowGradeInclusions,
            List<string> belowGradeExclusions, int minAboveGradeLevelsRequired)
        {
            // These values are not stored, so items added after this call do not receive them.
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                buildingItem.SetDataForSFDetail(isCommercial, isReadOnly, useInfo, 
                    aboveGradeLimits, belowGradeLimit, 
                    belowGradeInclusions, belowGradeExclusions, minAboveGradeLevelsRequired);
            }
        }

        /// <summary>
        /// Show SF Edit Label on any Building Items.
        /// </summary>
        public bool ShowSFEditLabel()
        {
            foreach (BuildingItem buildingItem in _buildingItems)
            {
                // True as soon as any one item reports that its label should show.
                if (buildingItem.ShowSFEditLabel())
                    return true;
            }
            return false;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Building Item Add/Remove Buttons clicked event handler.
        /// </summary>
        private void buildingItem_AddRemoveClicked(object sender, EventArgs e)
        {
            // Adds only when the sender is the add item and the count is below the cap. Every
            // other click takes the removal branch, which removes the sender. At the cap,
            // SetAddBuildingItemsEnabled has already disabled the add button.
            if (((BuildingItem)sender).IsAddItem && NumberOfBuildingsValid())
            {
                // Taken before the new item joins the list, so it is the bottom of the existing
                // stack.
                int newItemTop = GetNewItemTop();

                BuildingItem buildingItem = new BuildingItem() 
                    { ShowErrorIcons = this.ShowErrorIcons, UseDimensions = this.UseDimensions,    
                    IsAddItem = (_buildingItems.Count == 0) };
                buildingItem.AddUseContainer();
                buildingItem.SetUseDatas(UseDatasIPUorIAU, UseDatasIBU, true);
                this.Controls.Add(buildingItem);
                _buildingItems.Add(buildingItem);
                if (IsAttached)
                {
                    buildingItem.BuildingText = XVRS.ATTACHED_BUILDING_0(_buildingItems.Count.ToString());
                }
                buildingItem.AddRemoveText = XVRS.REMOVE;
                buildingItem.Top = newItemTop;
                this.Height = buildingItem.Bottom;
                buildingItem.AddRemoveClicked += buildingItem_AddRemoveClicked;
                buildingItem.SizeChanged += buildingItem_SizeChanged;
                buildingItem.SquareFootageChanged += buildingItem_SquareFootageChanged;
                buildingItem.UseComboBoxSelectedIndexChanged += buildingItem_UseComboBoxSelectedIndexChanged;
                buildingItem.BuildingItemChanged += buildingItem_BuildingItemChanged;
                // A newly added item starts with primary use index 1 already selected.
                buildingItem.SetPrimaryUseSelectedIndex(1);
                SetupTabOrders();
                // Raised only after the new item is laid out, wired and placed in the tab order.
                OnAddBuildingItemClicked();
            }
            else
            {
                int count = _buildingItems.Count;

                for (int i = 0; i < count; i++)
                {
                    BuildingItem buildingItem = _buildingItems[i];

                    // Matches by reference and stops at the first match, so only the clicked item
                    // is removed.
                    if (buildingItem == sender)
                    {
                        _buildingItems.Remove(buildingItem);
                        this.Controls.Remove(buildingItem);
                        buildingItem.Dispose();
                        break;
                    }
                }

                // After a removal, items below close the gap, labels are renumbered, and tab order
                // is rebuilt before listeners are told.
                AdjustBuildingItemLocationsAndHeight();
                SetupAttachedTexts();
                SetupTabOrders();
                // Raised because the removed item's square footage no longer counts in
                // GetTotalSquareFootage.
                OnBuildingItemSquareFootageChanged();
            }
            // Runs after both branches so the add button reflects the new count.
            SetAddBuildingItemsEnabled();
        }
        /// <summary>
        /// Check the Number of Building Items.
        /// </summary>
        private bool NumberOfBuildingsValid()
        {
            // With 24 items this returns true and one more may be added; with 25 it returns false.
            return _buildingItems.Count < MAX_BUILDING_ITEMS;
        }
        /// <summary>
        /// Set Add Building Items Enabled.
        /// The Add/Remove Button is only enabled on the first Building Item.
        /// This method sets the button Enabled property to true or false.
        /// </summary>
        private void SetAddBuildingItemsEnabled()
        {
            // If no Building Item, exit.
            if(_buildingItems.Count == 0)
                return;

            // Get the First Building Item.
            BuildingItem buildingItem = _buildingItems[0];

            // Re-enables the add button after removals bring the count back below the cap.
            bool enabled = NumberOfBuildingsValid();

            // Enable or Disable the Add (+) Button.
            buildingItem.SetAddEnabled(enabled);
        }

        /// <summary>
        /// Building Item Building Changed event handler. 
        /// Passes on the Secondary Occupancy Doc.
        /// </summary>
        private void buildingItem_BuildingItemChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
        {
            // Forwards the item's change unchanged; the container adds no data of its own.
            this.OnBuildingContainerChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
        }

        /// <summary>
        /// Building Item Size changed event handler.
        /// </summary>
        private void buildingItem_SizeChanged(object sender, EventArgs e)
        {
            // This will cause the addition/removal of scrollbars on the parent.
            AdjustBuildingItemLocationsAndHeight();
        }

        /// <summary>
        /// Building Item Square Footage Changed event handler. Just pass on to Parent.
        /// </summary>
        private void buildingItem_SquareFootageChanged(object sender, EventArgs e)
        {
            // Passes the original sender and arguments through, so listeners see which item
            // changed.
            EventHandler ev = SquareFootageChanged;
            if (ev != null)
            {
                ev(sender, e);
            }
        }

        /// <summary>
        /// Building Item Use Combo Box Selected Index Changed event handler. Just pass on to Parent.
        /// </summary>
        private void buildingItem_UseComboBoxSelectedIndexChanged(bool isPrimaryUseUseItem, string imageName)
        {
            // The item's arguments are dropped; listeners only learn that some use combo changed.
            UseComboBoxSelectedIndexChangedEventHandler ev = UseComboBoxSelectedIndexChanged;
            if (ev != null)
            {
                ev();
            }
        }
        #endregion
    }
}
