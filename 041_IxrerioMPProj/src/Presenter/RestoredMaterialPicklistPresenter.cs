/*
 * Coordinates a group of restored-material rows made up of ParentItemPresenter, whose link adds
 * rows, and the model-held ItemPresenterList that the total covers. Clicking the parent's link
 * creates a child row prefilled with the leftover quantity and the first unused material type, and
 * a child's link removes that row again. Every quantity or percent change on a subscribed row
 * recalculates the quantity-weighted restored percentage in LabelTotalText. The view learns about
 * rows through AddChildControl and RemoveChildControl, and about the total label through
 * TotalsVisibilityChanged. For saved data, CreateItems builds the rows first and AttachViews then
 * hands their views over.
 */
using System;
using System.Collections.Generic;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class RestoredMaterialPicklistPresenter : PresenterDialog<RestoredMaterialPicklistModel>
    {

        private Double _maxQty;
        private Boolean _percentEnabled;
        private Int32 _parentItemCBItemsCount;
        private Boolean _itemsLinkLabelIsEnabled;
        private Boolean _parentItemRestoredMaterialTypeIsEnabled;
        private String _lblTotalText;
        /// <summary>
        /// Set by CreateItems and cleared by AttachViews, so AttachViews acts only once after each
        /// CreateItems call.
        /// </summary>
        private Boolean _hasSavedMaterials;
        private Boolean _lblsTotalVisible;


        #region CONSTRUCTORS DESTRUCTORS EVENTS


        public RestoredMaterialPicklistPresenter([NotNull] RestoredMaterialPicklistModel model) : base(model)
        {
            _hasSavedMaterials = false;

            // The parent's link is wired to adding, while child rows get RemoveClicked in
            // AddChildItem; both kinds send quantity and percent changes to the same
            // recalculation.
            ParentItemPresenter.AddRemoveClicked += AddClicked;
            ParentItemPresenter.QuantityChanged += QuantityChanged;
            ParentItemPresenter.PercentRestoredValueChanged += PercentChanged;
            ParentItemPresenter.LinkLabelEnabled = true;
        }

        /// <summary>
        /// Connect to view events
        /// </summary>
        public override void Initialized()
        {
        }

        public override bool OnClosing()
        {
            // Each row's three handlers are detached before the list is cleared; removing a
            // handler that was never attached does nothing, so rows without them pass through this
            // loop harmlessly.
            foreach (RestoredMaterialPicklistItemPresenter childItem in ItemPresenterList)
            {
                childItem.AddRemoveClicked -= RemoveClicked;
                childItem.QuantityChanged -= QuantityChanged;
                childItem.PercentRestoredValueChanged -= PercentChanged;
            }
            ItemPresenterList.Clear();

            ParentItemPresenter.AddRemoveClicked -= AddClicked;
            ParentItemPresenter.QuantityChanged -= QuantityChanged;
            ParentItemPresenter.PercentRestoredValueChanged -= PercentChanged;

            return base.OnClosing();
        }

        #endregion
        

        #region PROPERTIES

        public RestoredMaterialPicklistItemPresenter this[int n]
        {
            get { return ItemPresenterList[n]; }
        }

        public delegate void AddChildDelegate(RestoredMaterialPicklistItemPresenter view);

        public AddChildDelegate AddChildControl { get; set; }

        public delegate void RemoveChildDelegate(Int32 index);

        public RemoveChildDelegate RemoveChildControl { get; set; }
        public Action TotalsVisibilityChanged { get; set; }
        
        
        public RestoredMaterialPicklistItemPresenter ParentItemPresenter
        {
            get { return _model.ParentItemPresenter; }
        }

        public List<RestoredMaterialPicklistItemPresenter> ItemPresenterList
        {
            get { return _model.ItemPresenterList; }
        }

        public Double MaxQty
        {
            get { return _maxQty; }
            set
            {
                _maxQty = value;
                OnChange("MaxQty");
            }
        }

        /// <summary>
        /// Pushes the flag to the parent and to every current row without calling OnChange; rows
        /// created later copy it from the last row in AddChildItem.
        /// </summary>
        public bool PercentEnabled
        {
            get { return _percentEnabled; }
            set
            {
                _percentEnabled = value;

                ParentItemPresenter.PercentEnabled = _percentEnabled;
                for (Int32 i = 0; i < ItemPresenterList.Count; ++i)
                    ItemPresenterList[i].PercentEnabled = _percentEnabled;
            }
        }

        public Int32 ParentItemComboBoxItemsCount
        {
            get { return _parentItemCBItemsCount; }
            set
            {
                _parentItemCBItemsCount = value;
                OnChange("ParentItemComboBoxItemsCount");
            }
        }

        public Boolean ItemsLinkLabelIsEnabled
        {
            get { return _itemsLinkLabelIsEnabled; }
            set
            {
                _itemsLinkLabelIsEnabled = value;
                
                // Setting this to true re-enables the parent's add link as well, regardless of the
                // row cap that AddClicked enforces.
                ParentItemPresenter.LinkLabelEnabled = _itemsLinkLabelIsEnabled;
                for (Int32 i = 0; i < ItemPresenterList.Count; ++i)
                    ItemPresenterList[i].LinkLabelEnabled = _itemsLinkLabelIsEnabled;
            }
        }

        public Boolean ParentItemRestoredMaterialTypeIsEnabled
        {
            get { return _parentItemRestoredMaterialTypeIsEnabled; }
            set
            {
                _parentItemRestoredMaterialTypeIsEnabled = value;
                // Only the parent row is updated here; later child rows copy this flag from
                // whichever row was last in the list.
                ParentItemPresenter.EnableRestoredMaterialType = _parentItemRestoredMaterialTypeIsEnabled;
            }
        }

        public String LabelTotalText
        {
            get { return _lblTotalText; }
            set
            {
                _lblTotalText = value;
                OnChange("LabelTotalText");
            }
        }

        public Boolean TotalLabelsVisible
        {
            get { return _lblsTotalVisible; }
            set
            {
                _lblsTotalVisible = value;
                OnChange("TotalLabelsVisible");

                // The callback runs after OnChange, so the view already has the new value when it
                // reacts.
                var eh = TotalsVisibilityChanged;
                if (eh != null) eh();
            }
        }
        #endregion


        #region METHODS

        public void AttachViews()
        {
            // The rows already exist from CreateItems; the view gets every entry from index 1
            // onward, and the total labels are shown unconditionally.
            if (_hasSavedMaterials)
            {
                TotalLabelsVisible = true;
                for (Int32 i = 1; i < ItemPresenterList.Count; ++i)
                    if (AddChildControl != null) AddChildControl(ItemPresenterList[i]);
                _hasSavedMaterials = false;
            }
        }

        public void CreateItems(Int32 n)
        {
            _hasSavedMaterials = true;

            // Caps n at the number of material types. The loop below starts at 1, so it adds n - 1
            // rows: n = 8 with five types becomes 5 and makes four AddClicked calls, while n of 0
            // or 1 adds none.
            if (n > ParentItemPresenter.ComboBoxItemsCount)
                n = ParentItemPresenter.ComboBoxItemsCount;

            // Going through AddClicked keeps the parent's add link disabled once the row count
            // reaches the type count.
            for (Int32 i = 1; i < n; ++i)
                AddClicked(this, EventArgs.Empty);
        }


        public void UpdateTotalPercent()
        {
            // Computes a quantity-weighted average: rows of 10 at 40% and 30 at 100% give 4 + 30 =
            // 34 over a quantity of 40, which is 85%, formatted as a whole number "85%".
            double total = 0, totalQty = 0;

            for (Int32 i = 0; i < ItemPresenterList.Count; ++i)
            {
                RestoredMaterialPicklistItemPresenter itemP = ItemPresenterList[i];
                double qty = itemP.QuantityDoubleVal;
                totalQty += qty;
                total += qty * itemP.PercentRestoredValue / 100d;
            }
            // A zero total quantity, which includes an empty list, shows 0% instead of dividing by
            // zero.
            if (SysMath.CompareDoubles(totalQty, 0) == 0)
            {
                LabelTotalText = "0%";
            }
            else
            {
                double dQty = total/totalQty*100;
                LabelTotalText = String.Format("{0:F0}%", dQty);
            }
        }

        private void RemoveChildItem(RestoredMaterialPicklistItemPresenter oldItem)
        {
            // The search starts at index 1, so entry 0 is never found or removed here; index is
            // the row's position before removal, and RemoveChildControl receives it so the view
            // drops the matching slot.
            Int32 index = ItemPresenterList.IndexOf(oldItem, 1);

            // DialogClosed runs on the row before it leaves the list, and the total is
            // recalculated without that row before the view is told.
            ItemPresenterList[index].DialogClosed();
            ItemPresenterList.Remove(oldItem);

            UpdateTotalPercent();

            if (RemoveChildControl != null)
                RemoveChildControl(index);

            // With one row left the total labels are hidden again, mirroring AddChildItem showing
            // them at two.
            if (ItemPresenterList.Count == 1)
                TotalLabelsVisible = false;
        }

        private void AddChildItem()
        {
            // The last row, or the parent when the list is empty, supplies the three enable flags
            // the new row inherits.
            RestoredMaterialPicklistItemPresenter lastItem = (ItemPresenterList.Count != 0)
                                                                 ? ItemPresenterList[ItemPresenterList.Count - 1]
                                                                 : ParentItemPresenter;

            RestoredMaterialPicklistItemPresenter newItem = ParentItemPresenter.CreateChildItem();
            
            // The leftover quantity is computed before the new row joins the list, so it counts
            // only existing rows.
            newItem.QuantityDoubleVal = GetUnusedQuantity();
            newItem.TypeSelectedIndex = GetFirstUnusedMaterialType();

            newItem.AddRemoveClicked += RemoveClicked;
            newItem.QuantityChanged += QuantityChanged;
            newItem.PercentRestoredValueChanged += PercentChanged;

            newItem.LinkLabelEnabled = lastItem.LinkLabelEnabled;
            newItem.EnableRestoredMaterialType = lastItem.EnableRestoredMaterialType;
            newItem.PercentEnabled = lastItem.PercentEnabled;


            ItemPresenterList.Add(newItem);

            UpdateTotalPercent();

            if (AddChildControl != null)
                AddChildControl(newItem);

            // Only reaching exactly two rows shows the totals; later adds leave the visibility
            // alone.
            if (ItemPresenterList.Count > 1 && ItemPresenterList.Count == 2)
                TotalLabelsVisible = true;
        }

        private Double GetUnusedQuantity()
        {
            // Example: MaxQty 100 with rows at 60 and 30 leaves 10, and rows summing past 100 give
            // 0 rather than a negative quantity.
            Double unusedQty = _maxQty;

            foreach (RestoredMaterialPicklistItemPresenter item in ItemPresenterList)
                unusedQty -= item.QuantityDoubleVal;

            return Math.Max(0, unusedQty);
        }

        private Int32 GetFirstUnusedMaterialType()
        {
            var numberOfCBItems = ParentItemPresenter.ComboBoxItemsCount;
            // Returns the lowest type index that no row has selected, so rows on 0 and 2 give 1;
            // when every index is taken it falls back to 0, which repeats a used type.
            for (Int32 MatIndex = 0; MatIndex < numberOfCBItems; ++MatIndex)
            {
                Boolean materialTypeIsUsed = false;
                foreach (RestoredMaterialPicklistItemPresenter item in ItemPresenterList)
                {
                    if (item.TypeSelectedIndex == MatIndex)
                    {
                        materialTypeIsUsed = true;
                        break;
                    }
                }
                if (!materialTypeIsUsed)
                    return MatIndex;
            }
            return 0;
        }

        #endregion

        #region method and event pass throughs

        private void AddClicked(object sender, EventArgs e)
        {
            AddChildItem();

            // Once the rows reach the number of material types the parent's add link is disabled,
            // and RemoveClicked turns it back on.
            if (ItemPresenterList.Count >= ParentItemPresenter.ComboBoxItemsCount)
                ParentItemPresenter.LinkLabelEnabled = false;
        }

        private void PercentChanged(object sender, EventArgs e)
        {
            UpdateTotalPercent();
        }

        private void QuantityChanged(object sender, EventArgs e)
        {
            UpdateTotalPercent();
        }

        private void RemoveClicked(object sender, EventArgs e)
        {
            RemoveChildItem((RestoredMaterialPicklistItemPresenter)sender);

            // Re-enabled after every removal, whatever the remaining row count.
            ParentItemPresenter.LinkLabelEnabled = true;
        }
        #endregion
    }
}
