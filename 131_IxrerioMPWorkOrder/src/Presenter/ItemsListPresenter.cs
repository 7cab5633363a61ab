using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    /// <summary>
    /// Used to manage the lump sum item list and its associated buttons.
    /// Model is presented as a workorder. However, unit prices, note prices, and addon can be
    /// modified. Quantities and item descriptions can't be.
    /// </summary>
    public class ItemsListPresenter : Presenter<ItemsListModel>, IWorkOrderPresenter
    {
        #region Fields

        private const int CURRENCY_DECIMAL_PLACES = 2;

        private const string PROPERTY_NAME_ORIGINAL_TOTAL = "OriginalTotal";
        private const string PROPERTY_NAME_ORIGINAL_TOTAL_FORMATTED = "OriginalTotalFormatted";
        private const string PROPERTY_NAME_NEW_TOTAL = "NewTotal";
        private const string PROPERTY_NAME_NEW_TOTAL_FORMATTED = "NewTotalFormatted";
        private const string PROPERTY_NAME_TOTAL_DIFFERENCE = "TotalDifference";
        private const string PROPERTY_NAME_TOTAL_DIFFERENCE_FORMATTED = "TotalDifferenceFormatted";

        private Action<string> mInfoAction;
        private Action<SelectPLViewModel> mShowSelectPlAction;

        #endregion

        #region Events

        /// <summary>
        /// Handlers are added and removed with a compare-and-swap loop. If another thread changes
        /// the delegate between the read and the write, the loop retries, so no subscription is
        /// lost.
        /// </summary>
        public event Action<string> Info
        {
            add
            {
                Action<string> oldValue;
                Action<string> newValue;

                do
                {
                    oldValue = this.mInfoAction;
                    newValue = (Action<string>)Delegate.Combine(oldValue, value);
                } while (oldValue != Interlocked.CompareExchange(ref this.mInfoAction, newValue, oldValue));
            }

            remove
            {
                Action<string> oldValue;
                Action<string> newValue;

                do
                {
                    oldValue = this.mInfoAction;
                    newValue = (Action<string>)Delegate.Remove(oldValue, value);
                } while (oldValue != Interlocked.CompareExchange(ref this.mInfoAction, newValue, oldValue));
            }
        }

        public event Action<SelectPLViewModel> ShowSelectPL
        {
            add
            {
                Action<SelectPLViewModel> oldValue;
                Action<SelectPLViewModel> newValue;

                do
                {
                    oldValue = this.mShowSelectPlAction;
                    newValue = (Action<SelectPLViewModel>)Delegate.Combine(oldValue, value);
                } while (oldValue != Interlocked.CompareExchange(ref this.mShowSelectPlAction, newValue, oldValue));
            }

            remove
            {
                Action<SelectPLViewModel> oldValue;
                Action<SelectPLViewModel> newValue;

                do
                {
                    oldValue = this.mShowSelectPlAction;
                    newValue = (Action<SelectPLViewModel>)Delegate.Remove(oldValue, value);
                } while (oldValue != Interlocked.CompareExchange(ref this.mShowSelectPlAction, newValue, oldValue));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get value indicating whether to display Addon column.
        /// </summary>
        /// <remarks>
        /// True if Est has add-on and false otherwise.
        /// </remarks>
        public bool DisplayAddonColumn
        {
            get
            {
                return this._model.DisplayAddonColumn;
            }
        }

        /// <summary>
        /// Get the column header for Addon. Empty string if no estimate add-ons are applied or in default terminology.
        /// </summary>
        /// <remarks>
        /// Get header of the Addon column.
        /// </remarks>
        public string AddonColumnHeader
        {
            get
            {
                return this._model.AddonColumnHeader;
            }
        }

        /// <summary>
        /// Get the collection of 'Items' in the 'Item List'.
        /// </summary>
        /// <remarks>
        /// Represents the lump sum items.
        /// </remarks>
        [NotNull]
        public ObservableCollection<ItemsListRow> RowCollection
        {
            get
            {
                return this._model.RowCollection;
            }
        }

        /// <summary>
        /// Get the collection currently being displayed - either items or groups.
        /// </summary>
        /// <remarks>
        /// The key of the dictionary is simply an integer represent the uniqueness of this 
        /// item. The value is the ItemsListRow itself.
        /// </remarks>
        [NotNull]
        private IDictionary<int, ItemsListRow> RowLookup
        {
            get
            {
                return this._model.RowLookup;
            }
        }

        /// <summary>
        /// Get lookup dictionary of the 'Groups' in this 'Item List'.
        /// </summary>
        /// <remarks>
        /// Represents the categories
        /// </remarks>
        [NotNull]
        private IDictionary<string, ItemsListGroup> GroupLookup
        {
            get
            {
                return this._model.GroupLookup;
            }
        }

        public double OriginalTotal
        {
            get
            {
                return this._model.OriginalTotal;
            }

            set
            {
                this._model.OriginalTotal = value;
                this.OnChange(PROPERTY_NAME_ORIGINAL_TOTAL);
                this.OnChange(PROPERTY_NAME_ORIGINAL_TOTAL_FORMATTED);
                this.OnChange(PROPERTY_NAME_TOTAL_DIFFERENCE);
                this.OnChange(PROPERTY_NAME_TOTAL_DIFFERENCE_FORMATTED);
            }
        }

        public string OriginalTotalFormatted
        {
            get
            {
                return SysString.FormatCurrency(this.OriginalTotal, CURRENCY_DECIMAL_PLACES);
            }
        }

        public double NewTotal
        {
            get
            {
                return this._model.NewTotal;
            }

            set
            {
                this._model.NewTotal = value;
                this.OnChange(PROPERTY_NAME_NEW_TOTAL);
                this.OnChange(PROPERTY_NAME_NEW_TOTAL_FORMATTED);
                this.OnChange(PROPERTY_NAME_TOTAL_DIFFERENCE);
                this.OnChange(PROPERTY_NAME_TOTAL_DIFFERENCE_FORMATTED);
            }
        }

        public string NewTotalFormatted
        {
            get
            {
                return SysString.FormatCurrency(this.NewTotal, CURRENCY_DECIMAL_PLACES);
            }
        }

        public double TotalDifference
        {
            get
            {
                return this.NewTotal - this.OriginalTotal;
            }
        }

        public string TotalDifferenceFormatted
        {
            get
            {
                return SysString.FormatCurrency(this.TotalDifference, CURRENCY_DECIMAL_PLACES);
            }
        }

        /// <summary>
        /// Get or set value indicating whether the presenter is state busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            set
            {
                this._isBusy = value;
                this.OnChange("IsBusy");
            }
        }

        [NotNull]
        public RelayCommand ResetPricesFromPriceListCommand { get; private set; }

        [NotNull]
        public RelayCommand AcceptBidPricesCommand { get; private set; }

        #endregion

        /// <summary>
        /// Initialize an instance of the <see cref="ItemsListPresenter"/> class.
        /// </summary>
        /// <param name="model">Items list model.</param>
        public ItemsListPresenter(ItemsListModel model) : base(model)
        {
            this.Refresh(true);

            this.ResetPricesFromPriceListCommand = new RelayCommand(this.OnResetPricesFromPriceListCommandExecuted);
            this.AcceptBidPricesCommand = new RelayCommand(this.OnAcceptBidPricesCommandExecuted);
        }

        private void OnResetPricesFromPriceListCommandExecuted()
        {
            this.ResetPricesFromPriceList();
        }

        private void OnAcceptBidPricesCommandExecuted()
        {
            this.AcceptBidPrices();
        }

        /// <summary>
        /// Nothing to do upon  initialization is needed in this presenter
        /// </summary>
        public override void Initialized()
        {
        }

        private void Refresh()
        {
            this.Refresh(false);
        }

        /// <summary>
        /// Handlers are detached while the list is rebuilt and attached again afterwards. Without
        /// this, rebuilding totals would raise TotalChanged, which calls Refresh again and marks
        /// categories as lump sum. Groups created during the rebuild also get their handler this
        /// way.
        /// </summary>
        private void Refresh(bool setOriginalTotal)
        {
            this.ModifyGroupEvents(false);

            this.RefreshItemCollection(setOriginalTotal);

            this.ModifyGroupEvents(true);
        }

        /// <summary>
        /// Register groupMarks lump sum raise event for the contained groups.
        /// Need to know when groupMarks total changes.
        /// </summary>
        private void ModifyGroupEvents(bool register)
        {
            foreach (KeyValuePair<string, ItemsListGroup> group in this.GroupLookup)
            {
                if (register)
                {
                    group.Value.TotalChanged += this.Group_TotalChanged;
                }
                else
                {
                    group.Value.TotalChanged -= this.Group_TotalChanged;
                }
            }
        }

        #region Methods

        private void ResetPricesFromPriceList()
        {
            //put up busy screen
            this.IsBusy = true;

            this._model.State.GetPriceListProfilesAsync(
                true,
                pricelistProfiles =>
                {
                    // it retrieved pricelist profiles
                    // fill SelectValues with PriceList/pricelistProfile name
                    // get the default pricelist/pricelistProfile as the initial selected value
                    SelectPLViewModel model = new SelectPLViewModel(
                        this._model.State,
                        SelectPLFlags.LockProfile,
                        null,
                        new List<string>(pricelistProfiles),
                        PLSelectionRestriction.None,
                        null,
                        false);
                    model.DialogClosing += this.SelectPLClosed;
                    SysAction.RunAction(this.mShowSelectPlAction, model);
                }
            );
        }

        private void SelectPLClosed(DialogSmartListViewModelBase<PriceListRow> model)
        {
            if (model.DialogResult)
            {
                string plName = string.Empty;
                IList<ISmartListRow> selectedPricelists = model.SelectedRows;
                if (selectedPricelists != null && selectedPricelists.Count > 0)
                {
                    plName = (selectedPricelists[0] as PriceListRow).Name;
                }

                // If no row was selected, plName stays empty and it is still passed on to
                // SelectDocAsync.
                this._model.State.Xm8Tables.PriceList.SelectDocAsync(
                    plName,
                    (plDoc, reason) =>
                    {
                        if (string.IsNullOrEmpty(reason))
                        {
                            // Congratulations!  You got a good price list document.

                            // double check the reset decision
                            Action<bool> resetToPLAction = (result) =>
                            {
                                // The list is emptied before repricing, so Refresh rebuilds every
                                // row from the new prices. OriginalTotal stays as it is, so the
                                // difference shows the effect of the new price list.
                                if (result)
                                {
                                    // clear list display
                                    this.RowCollection.Clear();
                                    this.RowLookup.Clear();
                                    this._model.Data.RepriceFromPL(new PriceList(plDoc));

                                    this.Refresh();
                                }
                            };
                            this.AskYesNoQuestion(RS.WO_UI_RESET_PRICES_FROM_PL_PROMPT, resetToPLAction);
                        }
                        else
                        {
                            // Unfortunately, the selected price list doc could not be loaded.
                            this.ShowWarning(RS.WO_UI_ITEM_LIST_PG_NOT_LOAD_PL(plName));
                        }

                        // This runs whether the load worked or failed. The busy state clears once
                        // the callback returns, even while the yes/no prompt may still be waiting.
                        this.IsBusy = false;
                    });
            }
            else
                this.IsBusy = false;
        }

        /// <summary>
        /// Updates this item list to a copy of bid data associated to the items.
        /// </summary>
        private void AcceptBidPrices()
        {
            // Check with user to accept bid prices
            WorkOrderData woData = this._model.Data;
            StringBuilder sb = new StringBuilder(RS.WO_UI_ACCEPT_BID_PRICES_PROMPT);
            // When market conditions are not selected, the user is warned before accepting.
            if (!woData.WorkOrderInfo.EstAttributes.SelectedDivisions.MarketCond)
                sb.Append(Environment.NewLine + Environment.NewLine + RS.WO_UI_ACCEPT_BID_PRICES_PROMPT_NO_MRKT_COND);
            sb.Append(Environment.NewLine + Environment.NewLine + RS.WO_UI_CONTINUE);

            if (!this.AskYesNoQ(sb.ToString()))
                return;

            // Accept bid prices for items
            WorkOrderData.UpdatePricesResultCounts resultCounts = woData.AcceptBidPrices();

            // Present results to user
            sb = new StringBuilder(RS.WO_UI_ACCEPT_BID_PRICES_COMPLETE);
            // The "not updated" header is written once, ahead of whichever skip reason appears
            // first, and every later reason is appended without it.
            bool notUpdatedHeaderDone = false;

            if (resultCounts.NoMatch > 0)
            {
                sb.Append(RS.WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER + RS.WO_UI_ACCEPT_BID_NOT_UPDATED_NO_MATCH(resultCounts.NoMatch));
                notUpdatedHeaderDone = true;
            }
            if (resultCounts.PriceNote > 0)
            {
                sb.Append((notUpdatedHeaderDone ? string.Empty : RS.WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER) + 
                    RS.WO_UI_ACCEPT_BID_NOT_UPDATED_PRICE_NOTE(resultCounts.PriceNote));
                notUpdatedHeaderDone = true;
            }
            if (resultCounts.LumpSum > 0)
            {
                sb.Append((notUpdatedHeaderDone ? string.Empty : RS.WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER) + 
                    RS.WO_UI_ACCEPT_BID_NOT_UPDATED_LUMP_SUM(resultCounts.LumpSum));
                notUpdatedHeaderDone = true;
            }
            if (resultCounts.RBChanged > 0)
            {
                sb.Append((notUpdatedHeaderDone ? string.Empty : RS.WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER) + 
                    RS.WO_UI_ACCEPT_BID_NOT_UPDATED_RB_CHANGED(resultCounts.RBChanged));
                notUpdatedHeaderDone = true;
            }
            if (resultCounts.InternalError > 0)
            {
                sb.Append((notUpdatedHeaderDone ? string.Empty : RS.WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER) +
                    RS.WO_UI_ACCEPT_BID_NOT_UPDATED_INTERNAL_ERROR(resultCounts.InternalError));
            }

            this.ShowInfo(sb.ToString());
        }

        private void Group_TotalChanged(object sender, EventArgs e)
        {
            ItemsListGroup group = sender as ItemsListGroup;
            if (group == null)
                return;

            WorkOrderCatDoc woCatDoc;
            WorkOrderCatsDoc woCatsDoc = this._model.Data.WorkOrderInfo.EstAttributes.Categories;
            if (woCatsDoc.Get(group.CategoryCode, out woCatDoc))
            {
                woCatDoc.Total = group.Total;
                woCatDoc.IsLumpSum = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Updates the OPable setting for the row.
        /// </summary>
        /// <param name="row"> The row to update. </param>
        /// <param name="value"> The value to set the OPable to. </param>
        public void UpdateRowAddon([NotNull]ItemsListRow row, bool value)
        {
            SumItemDoc sumItemDoc;
            WorkOrderCatDoc woCatDoc;
            WorkOrderSumItemDoc woSumItemDoc;
            if (this.GetRowData(row, out sumItemDoc, out woCatDoc)
                && woCatDoc.Get(sumItemDoc.ID, out woSumItemDoc))
            {
                if (value && !woSumItemDoc.OPable)
                {
                    woSumItemDoc.OPable = true;
                    row.IsAddonEnabled = true;
                }
                else if (!value && woSumItemDoc.OPable)
                {
                    woSumItemDoc.OPable = false;
                    row.IsAddonEnabled = false;
                }
            }
        }

        /// <summary>
        /// Updates the unit price value for the row.
        /// </summary>
        /// <param name="row"> The row to update. </param>
        /// <param name="value"> The value to set the unit price to. </param>
        public void UpdateRowUnitPrice(ItemsListRow row, double value)
        {
            if (null == row)
                return;

            // if rounded display value hasn't changed then value in udt file doesn't need to change
            if (row.UnitPriceDisplay == row.UnitPriceFormatted && SysMath.CompareDoubles(row.UnitPrice, value) == 0)
                return; // no change in unit price

            WorkOrderData eda = this._model.Data;

            SumItemDoc sumItemDoc;
            WorkOrderCatDoc woCatDoc;
            if (this.GetRowData(row, out sumItemDoc, out woCatDoc))
            {
                if (woCatDoc.IsLumpSum && !this.AskYesNoQ(RS.WO_UI_REMOVE_LUMP_SUM))
                    return; // user didn't want to remove lump sum

                // fill translator with old values
                TransferItemDoc trItemDoc = TransferItemDoc.Create();
                trItemDoc.GetFromSum(
                    eda.WorkOrderEDPL.ED,
                    sumItemDoc);

                // Credit items must be entered as zero or negative. The sign is then dropped,
                // because the credit flag itself carries the negative meaning. For example,
                // entering -25 stores 25.
                if (trItemDoc.CreditItem)
                {
                    // Credit item - the value must be set as negative, so user can't type a 
                    // - sign to make it a positive value
                    if (value > 0)
                    {
                        this.ShowWarning(RS.WO_UI_CREDIT_ITEM_NOT_NEG);
                        return;
                    }
                    value = Math.Abs(value); // price entered must be positive
                }

                WorkOrderSumItemDoc woSumItemDoc;
                // remove a note
                if (woCatDoc.Get(sumItemDoc.ID, out woSumItemDoc)
                    && woSumItemDoc.PriceNote.Length > 0)
                {
                    string remove = RS.WO_UI_PRICE_NOTE_REMOVE + RS.WO_UI_CONTINUE;
                    if (!this.AskYesNoQ(remove))
                        return;  // user doesn't want to remove note so bail

                    // clear note and allow unit price to change
                    woSumItemDoc.PriceNote = string.Empty;
                }

                // only one activity per item in a Work Order - there are no splits
                // in Work Order (single activity always)
                bool isHomeowner = trItemDoc.Homeowner;
                TransferItemActivitiesDoc activities = trItemDoc.ItemActivities;
                TransferItemActivityDoc itemActivity;
                activities.Get(eda.ConnectedEDPL.Translator.ActCodeFromDisplay(row.ActivityCode), out itemActivity);

                // Grab the old prices and get rid of old item (since we can't modify these)
                // Pay attention, to avoid double adjustments we have to pass to
                // GetExtendedSummaryInfo the option plainRates set to true
                double oldQuantity;
                int oldLaborMinutes;
                double oldExtPrice;
                this._model.Data.WorkOrderEDPL.ED.GetExtendedSummaryInfo(
                    sumItemDoc.ID,
                    itemActivity.Act,
                    null,
                    true,
                    false,
                    out oldLaborMinutes,
                    out oldQuantity,
                    out oldExtPrice,
                    trItemDoc);

                // get extended total value based on adjustment strategy - the number of decimals
                // for computation is derived from the ED correction factor unit price decimal places
                int unitPriceDecPlaces = eda.ConnectedEDPL.ED.QuickLookup.UnitPriceDecPlaces;
                oldExtPrice = trItemDoc.GetExtendedPrice(itemActivity.Act, oldQuantity, unitPriceDecPlaces);

                // set both home and market prices because unit price just built is either home or market.
                itemActivity.SetUnitPrice(value, isHomeowner, unitPriceDecPlaces);
                double priceAdjustment = (isHomeowner == true)
                                        ? itemActivity.HomeownerAdjustment
                                        : itemActivity.MarketConditions;

                // Check prices from upper limit
                if (value > 99999999.99 || priceAdjustment > 9999999.99)
                {
                        this.ShowWarning(RS.WO_UI_UNIT_PRICE_EXCEEDS_MAX);
                        return;
                }

                // Grab the new prices
                double newExtPrice = trItemDoc.GetExtendedPrice(
                    itemActivity.Act,
                    oldQuantity,
                    unitPriceDecPlaces);

                if (SysMath.CompareDoubles(Math.Abs(newExtPrice), 999999999.99) > 0)
                {
                     this.ShowWarning(RS.WO_UI_UNIT_PRICE_EXCEEDS_MAX);
                     return;
                }

                // Adjust and reapply
                double extPriceDeltaLumpSum = newExtPrice - oldExtPrice;
                double ED_LsTotal = this._model.Data.WorkOrderEDPL.ED.QuickLookup.Total + extPriceDeltaLumpSum;   // aggregate lumsum total prices

                if (SysMath.CompareDoubles(Math.Abs(ED_LsTotal), 999999999.99) > 0)
                {
                    this.ShowWarning(RS.WO_UI_UNIT_PRICE_EXCEEDS_MAX);
                    return;
                }

                // Create a new item doc based on list modification
                int newSumID;
                if (this.SumModify(sumItemDoc, trItemDoc, woCatDoc, out newSumID))
                {
                    // no longer lump sum
                    woCatDoc.IsLumpSum = false;
                    newSumID = CreateRowLookupKey(newSumID, itemActivity.Act);

                    // edit for LS tax
                    ItemsListRow rowDmo;
                    if (sumItemDoc.Act == "&" && this.RowLookup.TryGetValue(row.LookupKey * -1, out rowDmo))
                    {
                        this.RowLookup.Remove(rowDmo.LookupKey);
                        rowDmo.LookupKey = newSumID * -1;
                        this.RowLookup.Add(rowDmo.LookupKey, rowDmo);
                    }

                    // fix lookup dictionary
                    this.RowLookup.Remove(row.LookupKey);
                    row.LookupKey = newSumID;
                    this.RowLookup.Add(row.LookupKey, row);
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Modifies the specified sum item.
        /// </summary>	
        private bool SumModify([NotNull]SumItemDoc sumItemDoc, [NotNull]TransferItemDoc trItemDoc,
            [NotNull]WorkOrderCatDoc woCatDoc, out int newSumID)
        {
            WorkOrderData eda = this._model.Data;
            int sumItemDocID = sumItemDoc.ID;
            // On failure, newSumID holds whatever the call left in it and must not be used;
            // callers check the return value first.
            if (!eda.WorkOrderEDPL.SUM_ModifyIgnoreSplit(sumItemDocID, trItemDoc, out newSumID, false, null))
            {
                this.ShowWarning(RS.WO_UI_ERROR_MODIFYING_ITEM);
                return false;
            }

            // change to the new ID so that the lookup table sumItemDoc sounds to woAllocation
            woCatDoc.ChangeSumItemID(sumItemDocID, newSumID);

            // make sure the flags are in the right category
            if (sumItemDoc.Act == "&")
            {
                string nonDmoCat = (woCatDoc.Code == "DMO") ? sumItemDoc.Cat : "DMO";
                WorkOrderCatDoc nonDmoCatDoc;
                if (eda.WorkOrderInfo.EstAttributes.Categories.Get(nonDmoCat, out nonDmoCatDoc))
                {
                    nonDmoCatDoc.ChangeSumItemID(sumItemDocID, newSumID);
                }
            }
            return true;
        }

        /// <summary>
        /// Modifies the note for the row.
        /// </summary>
        /// <param name="row"> The row to modify. </param>
        /// <param name="value"> The value of the note to modify. </param>
        public void UpdateRowPriceNote(ItemsListRow row, string value)
        {
            // if value hasn't changed then there is nothing to modify 
            if (row == null || value == null || row.TotalDisplay == value)
                return;

            SumItemDoc sumItemDoc;
            WorkOrderCatDoc woCatDoc;
            if (!this.GetRowData(row, out sumItemDoc, out woCatDoc))
                return;

            double noteDouble;
            // a number is not accepted as a Note
            if (IsNumber(value, out noteDouble))
            {
                this.ShowWarning(RS.WO_UI_PRICE_NOTE_EDIT_AMOUNT_INVALID);
                return;
            }

            WorkOrderSumItemDoc woSumItemDoc;
            woCatDoc.Get(sumItemDoc.ID, out woSumItemDoc); // get doc allows setting of value

            string verify = null;
            bool isLumpSum = woCatDoc.IsLumpSum;
            if (isLumpSum)
                verify = RS.WO_UI_PRICE_NOTE_REMOVE_LUMP_SUM;

            // adding a Note for the first time
            if (woSumItemDoc.PriceNote.Length == 0)
            {
                // don't want to try to remove when it doesn't exist -- Note verification below
                if (value.Trim().Length == 0)
                    return;

                // Can't do lump sum and price note - this verification removes lump sum
                verify += ((isLumpSum) ? "\n\n" : "") + RS.WO_UI_PRICE_NOTE_EDIT;
            }
            else  // modifying or deleting a Note
            {
                if (isLumpSum)
                    verify += "\n\n" + RS.WO_UI_CONTINUE;
            }

            // verify note modification
            if (!string.IsNullOrEmpty(verify) && !this.AskYesNoQ(verify))
                return;

            // finally accept the Note modification -- look up item and set Note
            if (value.Trim().Length == 0)
                woSumItemDoc.PriceNote = ""; // Note removed
            else
                woSumItemDoc.PriceNote = value;

            // because list is designed to easily distinguish lump sum programatically
            // lum sum must be set false every time there is a note
            woCatDoc.IsLumpSum = false;

            this.Refresh();
        }

        /// <summary>
        /// Deletes the specified rows.
        /// </summary>
        /// <param name="rows"> The rows to delete. </param>
        public void DeleteRows(ICollection<ItemsListRow> rows)
        {
            // aks user to approve delete
            if (rows == null || rows.Count == 0)
                return;

            if (!this.AskYesNoQ(RS.WO_UI_DELETE_ITEMS_PROMPT))
                return;

            WorkOrderData eda = this._model.Data;
            Core.Interface.ITables.Translator translator = eda.ConnectedEDPL.Translator;

            SumItemDoc sumItemDoc;
            string act;
            int laborMinutes = 0;
            foreach (ItemsListRow row in rows)
            {
                if (row == null || !this.GetRowData(row, out sumItemDoc))
                    continue;

                act = translator.ActCodeFromDisplay(row.ActivityCode);
                // For "&" items only the selected activity is deleted. Other items are deleted
                // entirely.
                if (sumItemDoc.Act == "&")
                {
                    eda.SUM_WODeleteActivity(sumItemDoc, act, true, out laborMinutes);
                }
                else
                {
                    eda.SUM_WODeleteItem(sumItemDoc, true, null);
                }

                // Rows are taken out of the display and the lookup here. Refresh doesn't remove
                // rows, it only adds and updates them.
                this.RowCollection.Remove(row);
                this.RowLookup.Remove(row.LookupKey);
            }

            this.Refresh();
        }

        private void RefreshItemCollection(bool setOriginalTotal)
        {
            // clear the group total first
            foreach (KeyValuePair<string, ItemsListGroup> group in this.GroupLookup)
            {
                group.Value.Total = 0;
            }

            WorkOrderData woData = this._model.Data;
            Core.Interface.ITables.Translator translator = woData.ConnectedEDPL.Translator;
            SumItemsDoc sumItems = woData.WorkOrderDoc.SumItems;
            WorkOrderInfoDoc infoDoc = woData.WorkOrderInfo;
            WorkOrderCatsDoc woCats = infoDoc.EstAttributes.Categories;
            double lsTotal = 0;

            string category;
            List<ItemsListGroup> filledGroups = new List<ItemsListGroup>(this.GroupLookup.Count);

            double newLaborHours = 0;
            double newQuantity = 0;
            double newUnitPrice = 0;
            string newUnit = null;
            double newExtPrice = 0;

            // loop all items in list (ED)
            foreach (SumItemDoc item in sumItems)
            {
                SumActivitiesDoc sumActs = item.SumActivities;
                foreach (SumActivityDoc sumAct in sumActs)
                {
                    string act = sumAct.Act;
                    // A "-" activity always goes under the "DMO" category, whatever the item's own
                    // category is. That is why one sum item can feed two different groups.
                    category = (act == "-") ? "DMO" : item.Cat;

                    WorkOrderCatDoc woCatDoc;
                    woCats.Get(category, out woCatDoc);

                    WorkOrderSumItemDoc woSumItemDoc;
                    woCatDoc.Get(item.ID, out woSumItemDoc);

                    // exit if this category doesn't apply, or it is empty and
                    // doesn't apply to the user
                    if (SysMath.CompareDoubles(woCatDoc.Percent, 0.0) == 0
                        && !woCatDoc.Blank)
                        continue;

                    // exit if deleted or if this category doesn't apply in ED (should
                    // have caught it above just checking for safety reason)
                    if (woSumItemDoc.Deleted || woCatDoc.Code == null)
                        continue;

                    string categoryDisplay = $"{translator.CatCodeToDisplay(woCatDoc.Code)} - {translator.CatDescToDisplay(woCatDoc.Code, woCatDoc.Desc)}";
                    ItemsListGroup groupMarks;
                    if (!this.GroupLookup.TryGetValue(categoryDisplay, out groupMarks))
                    {
                        groupMarks = new ItemsListGroup();
                        groupMarks.LookupKey = categoryDisplay;
                        groupMarks.CategoryCode = category;
                        this.GroupLookup.Add(categoryDisplay, groupMarks);
                    }

                    groupMarks.IsLumpSum = woCatDoc.IsLumpSum;

                    // if the group was already processed, skip processing total being added.
                    if (!filledGroups.Contains(groupMarks))
                    {
                        if (groupMarks.IsLumpSum)
                        {
                            groupMarks.Total = woCatDoc.Total;
                            lsTotal = lsTotal + groupMarks.Total;
                        }

                        filledGroups.Add(groupMarks);
                    }

                    ItemsListRow row;
                    int lookupKey = CreateRowLookupKey(item.ID, act);
                    if (!RowLookup.TryGetValue(lookupKey, out row))
                    {
                        row = new ItemsListRow();
                        row.LookupKey = lookupKey;
                        row.Category = categoryDisplay;
                        row.CategoryCode = category;
                        row.Description = translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc);
                        row.Activity = translator.ActDescToDisplay(act, Act.GetActivityDescription(act));
                        row.ActivityCode = translator.ActCodeToDisplay(act);
                        RowLookup.Add(lookupKey, row);
                        RowCollection.Add(row);
                    }

                    // unitprice and extended cost NOT rounded to the correct number of decimal places
                    woData.GetSummaryItemInfo(item, act, out newLaborHours, out newQuantity,
                        out newUnitPrice, out newUnit, out newExtPrice);

                    row.LaborHours = newLaborHours;
                    row.Quantity = newQuantity;
                    row.QuantityUnits = translator.UnitCodeToDisplay(item.Unit);
                    row.UnitPrice = newUnitPrice;
                    row.Total = newExtPrice;
                    row.IsAddonEnabled = woSumItemDoc.OPable;
                    row.IsLumpSum = woCatDoc.IsLumpSum;
                    row.PriceNote = woSumItemDoc.PriceNote;

                    // The rows of a lump-sum group still show their own totals, but they are left
                    // out of the sums, because the group's stored total already covers them.
                    if (!row.IsLumpSum)
                    {
                        groupMarks.Total = groupMarks.Total + row.Total;
                        lsTotal = lsTotal + row.Total;
                    }
                }
            }

            if (setOriginalTotal)
                OriginalTotal = lsTotal;

            NewTotal = lsTotal;
        }

        /// <summary>
        /// Gets the <see cref="SumItemDoc"/> of the row.
        /// </summary>
        private bool GetRowData([NotNull]ItemsListRow row, out SumItemDoc sumItemDoc)
        {
            // Both the positive and the negative key of a row resolve to the same sum item here.
            return this._model.Data.WorkOrderEDPL.ED.Get(GetSumItemDocID(row), out sumItemDoc);
        }

        /// <summary>
        /// Gets the <see cref="SumItemDoc"/> of the row and its associated <see cref="WorkOrderCatDoc"/>.
        /// </summary>
        private bool GetRowData([NotNull]ItemsListRow row, out SumItemDoc sumItemDoc, out WorkOrderCatDoc woCatDoc)
        {
            woCatDoc = null;
            if (this.GetRowData(row, out sumItemDoc))
            {
                WorkOrderData eda = this._model.Data;
                string act = eda.ConnectedEDPL.Translator.ActCodeFromDisplay(row.ActivityCode);
                string category = (act == "-") ? "DMO" : sumItemDoc.Cat;
                return eda.WorkOrderInfo.EstAttributes.Categories.Get(category, out woCatDoc);
            }
            return false;
        }

        /// <summary>
        /// Gets the lookup key value of the row.
        /// </summary>
        private static int GetSumItemDocID([NotNull]ItemsListRow row)
        {
            return Math.Abs(row.LookupKey);
        }

        /// <summary>
        /// Creates the lookup key for the row.
        /// </summary>
        private static int CreateRowLookupKey(int id, string activity)
        {
            if (activity == "-")
                return 0 - id;
            else
                return id;
        }

        #region Util Methods

        private static bool IsNumber(string value, out double number)
        {
            number = 0;
            if (value == null)
                return false;

            value = value.Trim();
            // remove currencies and commas BEFORE converting, else the value is not parsed
            value = SysConvert.RemoveCurrenciesAndCommas(value);
            if (value.Length > 0 && SysConvert.UIStringToDouble(value, out number))
                return true;

            number = 0;
            return false;
        }

        /// <summary>
        /// This relies on AskYesNoQuestion calling back before it returns. A host that answers
        /// later would leave the result false, which reads as "no".
        /// </summary>
        private bool AskYesNoQ(string message)
        {
            bool result = false;
            this.AskYesNoQuestion(message, (ans) => result = ans);
            return result;
        }

        private void ShowWarning(string message)
        {
            this.SendWarning(message);
        }

        /// <summary>
        /// A private sending "informacion" messages to enclosed view model. Enclosed view model will invoke <see cref="Info"/>
        /// </summary>
        /// <param name="message">A string message</param>
        private void ShowInfo(string message)
        {
            // invoke the Info action; if no host registered, just do nothing
            SysAction.RunAction(this.mInfoAction, message);
        }

        public bool TryGetGroup([NotNull]string groupLookupKey, out ItemsListGroup group)
        {
            return this.GroupLookup.TryGetValue(groupLookupKey, out group);
        }

        #endregion

        #endregion

        /// <summary>
        /// Edits go straight into the work order data as they are made, so there is nothing left to
        /// save here.
        /// </summary>
        public void Save(Action onComplete)
        {
            // no op
            onComplete();
        }

        #region Fields

        public bool _isBusy;

        #endregion
    }
}
