/*
 * Holds the line items produced by sketch generation and decides which of them the grid shows.
 * Incoming items are kept in the model's source lists. One of three display modes rebuilds
 * LineItemsToDisplay from them: rows merged by sameness and sorted by Order, rows copied as
 * received, or the selection-only list. Hidden rows are then dropped. Until one of the DisplayMode
 * methods has run, no mode flag is set, so a refresh only prunes hidden rows. Adding to the
 * estimate and changes to highlight or selection are sent to the sketch workspace as messages, and
 * a single row can be opened in a read-only line item pad.
 */
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Sketch.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.UI;
using LabelFilters = Core.Data.LabelFilters;

namespace Ixrerio.MP.EWD.Presenter
{
    using System.Windows.Input;
    using System.Windows.Threading;
    using Core.Data.Res;
    using Core.MP.ExtensionMethods;
    using Core.Sys.NoRes;
    using Core.Sys.ScaledXML;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.MP.ClaimManager;
    using Ixrerio.MP.CovLoss.Presenter;
    using Ixrerio.MP.DataTransfer.Presenter;
    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Proj.Presenter;
    using Ixrerio.MP.ProjCalcFormula.Presenter;
    using CategoryInfo = Ixrerio.Data.ProjPLShared.CategoryInfo;
    using CovBaseType = Ixrerio.Data.CovBaseType;

    public class SketchValbenixItemsPresenter : Core.Sys.Windows.Presenter<SketchValbenixItemsModel>
    {
        /// <summary>
        /// Captured once from the estimate's sketch host in the constructor. AddItemsToEstimate
        /// requires it, and GetLinePadDlgPresenter uses it to build the transfer item.
        /// </summary>
        private IHost                               iHost;
        /// <summary>
        /// At most one of these three flags is true. Each DisplayMode method sets its own flag and
        /// clears the other two before refreshing.
        /// </summary>
        private bool                                _displayModeAllItemsSelected;
        private bool                                _displayModeAllItemsGroupedSelected;
        private bool                                _displayModeItemsFromSelectionSelected;

        public SketchValbenixItemsPresenter(Dispatcher dispatcher, [NotNull] SketchValbenixItemsModel model)
            : base(model)
        {
            iHost = _model.EstData.SketchHost;
            Dispatcher = dispatcher;
            // Only the combo index is reset here. No mode flag is set, so the display list is not
            // rebuilt.
            DisplayModeComboBoxSelIndex = 0;
        }

        public override void Initialized() {}

        public Dispatcher Dispatcher { get; private set; }
        
        public ObservableCollection<IValbenixItemsLineItem> ValbenixItemsLineItems => _model.LineItemsToDisplay;

        public bool GroupToggleBtnChecked
        {
            get { return _model.GroupToggleBtnChecked; }
            set
            {
                _model.GroupToggleBtnChecked = value;
                OnChange(nameof(GroupToggleBtnChecked));
            }
        }
  
        public int DisplayModeComboBoxSelIndex
        {
            get { return _model.DisplayModeComboBoxSelIndex; }
            set
            {
                _model.DisplayModeComboBoxSelIndex = value;
                OnChange(nameof(DisplayModeComboBoxSelIndex));
            }
        }
        
        /// <summary>
        /// Written by AddItemsToEstimate. Unlike the other properties, this setter raises no change
        /// notification.
        /// </summary>
        public int NumOfValbenixItemsGenerated
        {
            get { return _model.NumOfValbenixItemsGenerated; }
            set
            {
                _model.NumOfValbenixItemsGenerated = value;
            }
        }

        /// <summary>
        /// Replaces the full source list and then rebuilds the display in the current mode.
        /// </summary>
        public void SetValbenixItemsAllItems(IEnumerable<IValbenixItemsLineItem> items)
        {
            _model.LineItems.Clear();
            _model.LineItems.AddRange(items);

            FixUpItemsBasedOnGroupingToggle();
        }
        
        /// <summary>
        /// Only replaces the selection source. The display list keeps its old rows until the next
        /// FixUpItemsBasedOnGroupingToggle or DisplayMode call.
        /// </summary>
        public void SetValbenixItemsSelectionLineItems(IEnumerable<IValbenixItemsLineItem> items)
        {
            _model.ItemsFromSelection.Clear();
            _model.ItemsFromSelection.AddRange(items);
        }
        
        public void DisplayModeAllItemsSelected()
        {
            _displayModeAllItemsSelected = true;
            _displayModeAllItemsGroupedSelected = false;
            _displayModeItemsFromSelectionSelected = false;
            FixUpItemsBasedOnGroupingToggle();
        }

        public void DisplayModeAllItemsGroupedSelected()
        {
            _displayModeAllItemsSelected = false;
            _displayModeAllItemsGroupedSelected =  true;
            _displayModeItemsFromSelectionSelected = false;
            FixUpItemsBasedOnGroupingToggle();
        }

        public void DisplayModeItemsFromSelectionSelected()
        {
            _displayModeAllItemsSelected = false;
            _displayModeAllItemsGroupedSelected = false;
            _displayModeItemsFromSelectionSelected = true;
            FixUpItemsBasedOnGroupingToggle();
        }
        
        /// <summary>
        /// Rebuilds LineItemsToDisplay from the source chosen by the active flag, then prunes
        /// hidden rows. With no flag set, the existing rows stay and are only pruned.
        /// </summary>
        public void FixUpItemsBasedOnGroupingToggle()
        {
            if (_displayModeAllItemsSelected)
            {
                CombineLineItems();
            }

            else if (_displayModeAllItemsGroupedSelected)
            {
                SeperateLineItems();
            }

            else if (_displayModeItemsFromSelectionSelected)
            {
                DisplayItemsFromSelection();
            }
            
            RemoveHiddenItems();
        }

        private void CombineLineItems()
        {
            CombineLineItems(_model.LineItems, _model.LineItemsToDisplay);
        }

        /// <summary>
        /// Merges rows that IsTheSame reports as equal into the first such row, in place. For each
        /// CalcQty key, the formulas are joined with "+" and the quantities added, and the row's
        /// Qty grows by each merged quantity. Example: two matching rows whose key 1 holds Calc
        /// "10", Qty 10 and Calc "5", Qty 5 give one row with Calc "10+5", Qty 15, and its Qty
        /// rises by 5. Each source row is compared with every combined row built so far.
        /// </summary>
        private void CombineLineItems([NotNull] [ItemNotNull] List<IValbenixItemsLineItem> lineItems, [NotNull] ObservableCollection<IValbenixItemsLineItem> combinedItems)
        {
            combinedItems.Clear();
            
            foreach (IValbenixItemsLineItem lineItem in lineItems)
            {
                bool isSameSelCodeFoundAndCombined = false;
                    
                foreach (IValbenixItemsLineItem c in combinedItems)
                {
                    if (c.IsTheSame(lineItem))
                    {
                        foreach (KeyValuePair<int, ICalcQtyCombo> kvp in lineItem.CalcQty)
                        {
                            if (c.CalcQty.ContainsKey(kvp.Key))
                            {
                                // The combos are boxed structs shared with the source items, so a
                                // copy is changed and stored, never the shared box itself.
                                ICalcQtyCombo existingComboValues = (ICalcQtyCombo)System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(c.CalcQty[kvp.Key]);
                                ICalcQtyCombo lineItemComboValues = kvp.Value;
                                existingComboValues.Calc += $"+{lineItemComboValues.Calc}";
                                existingComboValues.Qty += lineItemComboValues.Qty;
                                // The changed copy is assigned back to this row's dictionary only.
                                c.CalcQty[kvp.Key] = existingComboValues;
                            }
                            else
                            {
                                // This adds the incoming combo object itself; it is shared with the
                                // source item, so a later join above changes a copy of it.
                                c.CalcQty.Add(kvp.Key, kvp.Value);
                            }
                            ((IValbenixItem)c).Qty += kvp.Value.Qty;
                        }

                        isSameSelCodeFoundAndCombined = true;
                        break;
                    }
                }

                if (!isSameSelCodeFoundAndCombined)
                {
                    // The first row of each group is stored as a clone, and later matches add
                    // their quantities to this clone's Qty.
                    combinedItems.Add(lineItem.Clone());
                }
            }

            // Final order is ascending by Order, via OrderComparer.
            combinedItems.SortObservableCollection(new OrderComparer());
        }

        private void RemoveHiddenItems()
        {
            // Walks backwards so that RemoveAt does not shift rows not yet checked. Rows leave
            // only the display list, never the source lists.
            for (int i = _model.LineItemsToDisplay.Count - 1 ; i >= 0 ; --i)
            {
                if (_model.LineItemsToDisplay[i].Hide)
                {
                    _model.LineItemsToDisplay.RemoveAt(i);
                }
            }
        }

        // Purely a display option.
        private void SeperateLineItems()
        {
            // Shows the source rows unmerged, in their received order, before hidden ones are
            // pruned.
            _model.LineItemsToDisplay.Clear();
            _model.LineItemsToDisplay.AddRange(_model.LineItems);
        }

        // Selected by end user.
        private void DisplayItemsFromSelection()
        {
            _model.LineItemsToDisplay.Clear();
            _model.LineItemsToDisplay.AddRange(_model.ItemsFromSelection);
        }

        // Sorts the observable collection of IValbenixItemsLineItems based on the attribute "Order".
        public class OrderComparer : IComparer<IValbenixItemsLineItem>
        {
            public int Compare(IValbenixItemsLineItem left, IValbenixItemsLineItem right)
            {
                if (left.Order < right.Order)
                {
                    return -1;
                }
                else if (left.Order > right.Order)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        // Action - Generate Valbenix Line Items
        public bool AddItemsToEstimate()
        {
            // Returns false without sending anything when the estimate data, its sketch host or
            // document, or the captured host is missing.
            if ((_model.EstData == null) ||(_model.EstData.SketchHost == null) || (_model.EstData.SketchDocument == null) || (iHost == null))
            {
                return false;
            }

            // The check walks only the displayed rows, so hidden rows and rows outside the current
            // mode never trigger the prompt. Cancel aborts before the sketch is told anything.
            if (SomeItemsNotInPl())
            {
                if (System.Windows.MessageBox.Show(_model.ItemNotFoundInPlDialogMsg, _model.ValbenixItems, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                {
                    return false;
                }
            }
            
            // Send a Sketch message requesting that the data we currently have in this dialog be added to the estimate.
            _model.SketchWorkspace.SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_COMPLETE, null);

            // The count walks every source row, not just the displayed ones, and counts those
            // found in the price list. For example, three source rows with two found store 2.
            int cnt = 0;
            foreach (IValbenixItemsLineItem returnedItem in _model.LineItems)
            {
                if (returnedItem.ItemWasFoundInPriceList)
                {
                    cnt += 1;
                }
            }
            NumOfValbenixItemsGenerated = cnt;
            SetFocusToWorkspace();

            return true;
        }

        private bool SomeItemsNotInPl()
        {
            // True as soon as one displayed row lacks a price list match. An empty display gives
            // false.
            foreach (IValbenixItemsLineItem lineItem in _model.LineItemsToDisplay)
            {
                if (!lineItem.ItemWasFoundInPriceList)
                {
                    return true;
                }
            }
             
            return false;
        }
        
        /// <summary>
        /// Does nothing without a workspace. The selected objects are passed on unchanged as the
        /// message data.
        /// </summary>
        public void NotifySketchOfHighlightChange(List<object> selected)
        {
            if (_model.SketchWorkspace == null)
            {
                return;
            }

            _model.SketchWorkspace.SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_UPDATE_HIGHLIGHT, selected);
        }

        /// <summary>
        /// Same as the highlight message, but also returns focus to the sketch workspace.
        /// </summary>
        public void NotifySketchOfSelectionChange(List<object> selected)
        {
            if (_model.SketchWorkspace == null)
            {
                return;
            }

            _model.SketchWorkspace.SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_UPDATE_SELECTION, selected);
            SetFocusToWorkspace();
        }

        /// <summary>
        /// Builds a read-only line item pad for one row. Categories are limited to those valid
        /// under the item and non-parenting item label filters. The quantity is the sum of every
        /// CalcQty entry: entries of 10 and 5 give 15, passed to the host both as text and as a
        /// number.
        /// </summary>
        public LinPadDlgPresenter GetLinePadDlgPresenter(IValbenixItemsLineItem item)
        {
            ObservableCollection<CategoryInfo> lst = new ObservableCollection<CategoryInfo>();
            foreach (CategoryInfo ci in _model.EDPL.GetValidCategoriesList( LabelFilters.ItemLabel | LabelFilters.NonParentingItemLabel ) )
            {
                lst.Add(ci);
            }
            LinPadDlgModel lpm = new LinPadDlgModel(false, _model.EDPL, lst);
            
            double quantity = 0d;
            foreach (int key in item.CalcQty.Keys)
            {
                ICalcQtyCombo s = item.CalcQty[key];
                quantity += s.Qty;
            }
            
            uint            primKeyTaxCodeID;
            Dictionary<string, List<uint>> componentsData = new Dictionary<string, List<uint>>();
            // Returns null when the host's result is not a TransferItemDoc. quantity.ToString uses
            // the current culture.
            if (! (iHost.CreateTransferItemFromValbenixItem(item, quantity.ToString(), quantity, componentsData, out primKeyTaxCodeID, global::Sketch.Interface.AlgorithmType.None) is TransferItemDoc titem)) return null;

            // The row's CovID is cast straight to the coverage base type, so its numbering must
            // line up with that enum.
            titem.CoverageBaseType = (CovBaseType)item.CovID;
            
            LinPadDlgPresenter pmp = new LinPadDlgPresenter(lpm, Dispatcher, titem, null, false);
            // The item is set for insert, and the pad is then made read-only with related items
            // hidden.
            pmp.LineItemPadPresenter.SetItemForInsert(titem, 0);
            pmp.LineItemPadPresenter.IsReadOnly = true;
            pmp.IsRelatedItemsVisible = false;
            
            return pmp;
        }

        public void SetFocusToWorkspace()
        {
            // Reaches the workspace through EDPL's ED rather than EstData. Any null link in the
            // chain makes this a no-op.
            _model?.EDPL?.ED?.SketchHost?.Workspace?.SetFocus();
        }
    }
}
