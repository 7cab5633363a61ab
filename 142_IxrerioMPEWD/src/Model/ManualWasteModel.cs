/*
 * Lets the user set new waste values on summary items and write them back to the estimate.
 * Initialize must run first. It builds the item list through WasteMasterData, using the maximum of
 * the "Inspect_Master_Waste" inspection rule, and sets each item's NewWaste to its OldWaste. Edits
 * in the Waste cell update NewWaste on the matching item. AddWastePressed gives invalid items the
 * default waste, then AddWasteToItems drops unchanged items, copies NewWaste into Waste, writes
 * the rest through WasteMasterData and raises AddFinished. Last, inspection is told its violations
 * may have changed.
 */
using System;
using System.Collections.ObjectModel;
using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.EWD.Model
{
    public class ManualWasteModel : SmartListModel, IInspectionModel
    {
        internal VoidDelegate ViewRefresh;
        public VoidDelegate AddFinished;

        private EstData _estData;
        private ObservableCollection<WasteXpertItem> _wasteXpertItems;

        internal EstData EstimateData
        {
            get { return _estData; }
        }

        public void Initialize(EstData estData)
        {
            _estData = estData;
            InitializeWasteItems();
        }

        private void InitializeWasteItems()
        {            
            // When the rule is missing, 0 is passed as the maximum to ProcessSummaryItems.
            var inspectionRule = _estData.Xm8State.InspectionSettings.GetRule("Inspect_Master_Waste");
            _wasteXpertItems = new WasteMasterData(_estData).ProcessSummaryItems(inspectionRule == null ? 0 : inspectionRule.Maximum);
            SetDisplayValues();
        }

        private void SetDisplayValues()
        {
            var translator = _estData.Translator;
            foreach (var wasteXpertItem in _wasteXpertItems)
            {
                var trItem = wasteXpertItem.TrItem;
                var calc = trItem.Calc;
                wasteXpertItem.DisplayDesc = translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, trItem.Desc);
                wasteXpertItem.DisplayCalc = translator.CalcToDisplay(calc);
                // NewWaste starts equal to OldWaste. An item the user never edits therefore
                // compares as unchanged and is dropped by AddWasteToItems.
                wasteXpertItem.NewWaste = wasteXpertItem.OldWaste;
            }
        }

        public void AddWastePressed()
        {
            // The setting is cast to int, which truncates toward zero, so a maximum of 12.9 gives
            // a default waste of 12.
            int defautWaste = (int)_estData.Xm8State.InspectionSettings.GetDoubleValue("Inspect_Master_Waste", Core.Data.InspSettingsEnum.Maximum);
            foreach (var wasteItem in _wasteXpertItems)
            {
                // Only items that report not valid are overwritten with the default. Valid items
                // keep whatever NewWaste the user entered.
                if (!wasteItem.IsValid)
                {
                    wasteItem.NewWaste = defautWaste;
                }
            }

            AddWasteToItems();
            // This runs whether or not AddWasteToItems wrote anything.
            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        /// <summary>
        /// Walks the list from the end so that RemoveAt does not shift items still to be visited.
        /// For example, with A (old 5, new 5) and B (old 5, new 8): at i=1, B gets Waste 8; at i=0,
        /// A is removed; the list is left as [B] and true is returned. It returns false when the
        /// list is null or every item is unchanged. Removed items are gone from WasteXpertItems
        /// afterwards.
        /// </summary>
        internal bool AddWasteToItems()
        {
            if (_wasteXpertItems != null)
            {
                int wasteItemsCount = _wasteXpertItems.Count;

                for (int i = wasteItemsCount - 1; i >= 0; --i)
                {
                    WasteXpertItem wasteXpertItem = _wasteXpertItems[i];
                    // A result of 0 means SysMath treats the two values as equal.
                    if (SysMath.CompareDoubles(wasteXpertItem.OldWaste, wasteXpertItem.NewWaste) == 0)
                    {
                        // If there is no waste being added then remove the item.
                        _wasteXpertItems.RemoveAt(i);
                    }
                    else
                    {
                        wasteXpertItem.Waste = wasteXpertItem.NewWaste;
                    }
                }

                if (_wasteXpertItems.Count > 0)
                {
                    // Add waste to the Wastemaster data.
                    new WasteMasterData(_estData).AddWasteToItems(_wasteXpertItems);

                    // Copies the delegate to a local first, so it cannot become null between the
                    // check and the call.
                    VoidDelegate addFinished = AddFinished;
                    if (addFinished != null)
                    {
                        addFinished();
                    }
                    return true;
                }
            }
            return false;
        }

        public ObservableCollection<WasteXpertItem> WasteXpertItems
        {
            get
            {
                return _wasteXpertItems;
            }
            set
            {
                // Replacing the list here skips SetDisplayValues, so the display fields are
                // whatever the new items already carry.
                _wasteXpertItems = value;
            }
        }

        public override void CellEdited(object cell, SmartListRow parentRow,
            object newValue, object oldValue, string cellName)
        {
            // The only cell that we are interested in is the Waste cell, since entering a value there means 
            // that we need to recalculate the waste item.
            if (cellName == "Waste")
            {
                // parentRow must be a WasteRow, or this cast throws InvalidCastException.
                WasteRow wRow = (WasteRow)parentRow;
                int itemID = wRow.ItemId;

                if (WasteXpertItems == null) { return; }
                foreach (WasteXpertItem waste in WasteXpertItems)
                {
                    // Only the first item with a matching ItemID is updated, and the method then
                    // returns.
                    if (itemID == waste.ItemID)
                    {
                        try
                        {
                            // Convert the New Value to double and 
                            // set new waste to it.
                            waste.NewWaste = (double)Convert.ToDouble(newValue);
                        }
                        catch { }

                        return;
                    }
                }
            }
        }

        internal delegate void OnChangeHandler(string property);
    }
}
