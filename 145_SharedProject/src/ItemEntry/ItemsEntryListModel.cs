/*
 * Backs an item-entry list for an estimate. It deletes and reorders items through the item-entry
 * operations, and it formats prices, sales tax and overhead-and-profit amounts with the estimate's
 * currency symbol. It also tracks which groups are selected. The constructor reads the project
 * parameters and translator, builds the currency format once, and registers the instance with the
 * sketch selection notifier; Dispose ends that registration. Group selection runs through
 * SetSelectedGroups, which either publishes through the notifier or calls SelectedGroupsUpdated
 * directly; SelectedGroupsUpdated stores the list and publishes a reload message on the shared
 * messenger hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Shared.Data;
using Shared.Managers;
using Core.Sys;
using Xm8Operations;
using TinyMessenger;
using Ixrerio.Busi.Transfer;
using Shared.IoC;
using Shared.ItemSearch;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project;

namespace Shared.Project.ItemEntry
{
    public class ItemsEntryListModel : ISelectedGroupsObserver, IDisposable
    {
        private readonly string _currencySymbol;
        private readonly NumberFormatInfo _currencyFormat;
        private Ixrerio.Busi.EstimateData.EstData _estData;
        private readonly Ixrerio.Data.ProjDoc.PrmDoc _prm;
        private Ixrerio.Interface.ITables.Translator _translator;
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private Interfaces.IPreferences _preferences;
        private TransferItemHelper _transferItemHelper;
        private IDisposable _selectedGroupsUnsubscriber;
        private CopyPasteModel _copyPasteModel;
        /// <summary>
        /// Created on first use by GetExtendedPriceData and refilled for each item, so a value
        /// returned earlier is overwritten by the next call.
        /// </summary>
        private Jalterel.Core.Project.Busi.ProjExtendedPriceData _extendedPriceData;
        private Jalterel.Core.Project.Busi.ProjExtendedPriceCalculator _projExtendedPriceCalculator;
        /// <summary>
        /// Set by SetSelectedGroups when it is given an empty list and consumed by the next
        /// SelectedGroupsUpdated, which then stores an empty selection whatever list it receives.
        /// </summary>
        private bool _nothingIsReallySelected;

        public ISketchSelectionNotifier SketchSelectionNotifier { get; private set; }

        public List<TransferItemDoc> CopiedItems => _copyPasteModel.CopiedItems;

        public List<int> PastedItems => _copyPasteModel.PastedRefIds;

        public Ixrerio.Interface.ITables.Translator Translator => _translator;

        public bool NothingIsSelected
        {
            // Only the first id is checked; later ids in the list do not affect the result.
            get { return !SelectedGroups.Any() || SelectedGroups.First() == 1; }
        }

        public IEnumerable<int> SelectedGroups { get; private set; } = new List<int>();

        public ItemsEntryListModel(Ixrerio.Busi.EstimateData.EstData estData,
            ISketchSelectionNotifier sketchSelectionNotifier,
            IXm8ItemEntryOperations itemEntryOps,
            IXm8EstimateOperations estimateOps,
            CopyPasteModel copyPasteModel)
        {
            _estData = estData;
            // The cast throws InvalidCastException when the estimate document is not a ProjectDoc;
            // the parameters supply the overhead, profit and cumulative flag used by GetOAndP.
            _prm = ((Ixrerio.Data.ProjDoc.ProjectDoc)estData.EstimateDoc).Prm;
            _copyPasteModel = copyPasteModel;

            // Without an Xm8State the translator stays null and Translator returns null.
            if (estimateOps.Xm8State != null)
            {
                _translator = estimateOps.Xm8State.Translator;
            }

            _preferences = FactoryManager.PreferenceFactory.Create();
            _xm8ItemEntryOps = itemEntryOps;
            // use the estimate's currency symbol
            _currencySymbol = _xm8ItemEntryOps.GetCurrencySymbol(_preferences.DefaultCurrencySymbol);
            // Built once here, so later culture changes do not affect formatting by this instance.
            _currencyFormat = GetCurrencyFormat(_currencySymbol);
            _transferItemHelper = new TransferItemHelper(_xm8ItemEntryOps);
            SketchSelectionNotifier = sketchSelectionNotifier;
            // The returned handle is kept so Dispose can unregister this observer.
            _selectedGroupsUnsubscriber = sketchSelectionNotifier.RegisterSelectedGroupsObserver(this);
        }

        public bool DeleteItem(TransferItemDoc transferItem, bool saveImmediately, ItemModelFactory factory)
        {
            // Notes are removed first through the notes model built by the factory; with a null
            // factory this step does nothing.
            if (HasNote(transferItem.RefItemID))
            {
                DeleteNotes(transferItem, factory);
            }

            var success = _xm8ItemEntryOps.DeleteItem(transferItem.RefItemID);
            // The estimate is saved whether or not the delete succeeded; observers are notified
            // only on success.
            if (saveImmediately)
            {
                _xm8ItemEntryOps.SaveEstimate();
            }

            if (success)
            {
                SketchSelectionNotifier.UpdateAddedItems();
                SketchSelectionNotifier.DeletedItems();
            }

            return success;
        }

        public bool DeleteItems(IEnumerable<TransferItemDoc> transferItems, ItemModelFactory factory)
        {
            foreach (var transferItem in transferItems)
            {
                if (HasNote(transferItem.RefItemID))
                {
                    DeleteNotes(transferItem, factory);
                }
            }

            // The sequence is enumerated again here, after the note pass, and all reference ids
            // are deleted as one batch with a single save.
            return DeleteItems(transferItems.Select(tItem => tItem.RefItemID).ToArray());
        }

        public bool DeleteItems(int[] itemRefIds)
        {
            var success = true;
            foreach (var refItemId in itemRefIds)
            {
                // The &= keeps deleting the remaining ids after a failure; the result is true only
                // when every delete succeeded, and an empty array yields true.
                success &= _xm8ItemEntryOps.DeleteItem(refItemId);
            }
            // One save for the whole batch, made whether or not every delete succeeded.
            _xm8ItemEntryOps.SaveEstimate();

            if (success)
            {
                SketchSelectionNotifier.UpdateAddedItems();
                SketchSelectionNotifier.DeletedItems();
            }

            return success;
        }

        private void DeleteNotes(TransferItemDoc transferItem, ItemModelFactory factory)
        {
            // Each step short-circuits on null, so a null factory or a null notes model leaves the
            // notes in place.
            var model = factory?.CreateAddItemModel();
            var notesModel = factory?.CreateItemNotesModel(model, transferItem);
            notesModel?.NoteDocs.ForEach(notesModel.RemoveNote);
        }

        public void SaveEstimateItems()
        {
            _xm8ItemEntryOps.SaveEstimate();
        }

        public string GetFormattedCurrency(double amount)
        {
            // The "c" format uses the instance built by GetCurrencyFormat: the estimate's symbol
            // with the UI culture's patterns and digits, so 1234.5 in en-US with symbol $ renders
            // as $1,234.50.
            return amount.ToString("c", _currencyFormat);
        }

        public void SetCurrentLevel(int levelIndex)
        {
            _xm8ItemEntryOps.SetCurrentLevel(levelIndex);
            // no publish to all observers
        }

        public void SetCurrentLevel(string levelGroupCode)
        {
            // A null or empty code is ignored and the current level stays unchanged.
            if (!string.IsNullOrEmpty(levelGroupCode))
            {
                _xm8ItemEntryOps.SetCurrentLevel(levelGroupCode);
            }
            // no publish to all observers
        }

        /// <summary>
        /// With a default id, the default group is first published as the selection, and then the
        /// selection is cleared without publishing. For example, DeselectAllGroups(5) publishes [5]
        /// and then stores an empty selection locally. With -1, the empty selection is published
        /// directly.
        /// </summary>
        public void DeselectAllGroups(int defaultGroupId = -1)
        {
            if (defaultGroupId != -1)
            {
                SetSelectedGroups(new List<int> { defaultGroupId }, true);
            }

            SetSelectedGroups(new List<int>(), defaultGroupId == -1);
        }

        public void SetSelectedGroups(List<int> groupIds, bool publish = true)
        {
            // Recorded before the selection is applied, so SelectedGroupsUpdated can tell that the
            // caller asked for an empty selection.
            _nothingIsReallySelected = !groupIds.Any();
            _xm8ItemEntryOps.SelectGroups(groupIds);
            // Publishing hands the list to the notifier; otherwise SelectedGroupsUpdated is called
            // on this instance only.
            if (publish)
            {
                SketchSelectionNotifier.UpdateSelectedGroups(groupIds);
            }
            else
            {
                SelectedGroupsUpdated(groupIds);
            }
        }

        public void DeselectGroups(List<int> groupIds)
        {
            // Removes the given ids from the notifier's current selection and publishes what is
            // left; ids that are not selected are ignored.
            var newGroupIds = SketchSelectionNotifier.SelectedGroups.Except(groupIds).ToList();
            SetSelectedGroups(newGroupIds);
        }

        public string GetLevelPrice(ItemsGroup group)
        {
            return GetFormattedCurrency(group.GetTotalPriceForGroup());
        }

        public string GetGroupPrice(ItemsGroup group)
        {
            return GetFormattedCurrency(group.GetGroupPrice());
        }

        public string GetGroupSalesTax(ItemsGroup group)
        {
            var salesTax = 0.0;
            group.ItemsList.ForEach(item =>
            {
                // Items with a price note add nothing; the others add the full tax total of their
                // extended price. The shared price data is read straight after each refill, which
                // the reused object requires.
                salesTax += string.IsNullOrEmpty(item.PriceNote) ? GetExtendedPriceData((TransferItemDoc)item).GetTaxTotal() : 0; // Full tax amount
            });
            return GetFormattedCurrency(salesTax);
        }

        public string GetGroupOAndP(ItemsGroup group)
        {
            // stored non-rounded values
            var price = group.GetTotalPriceForGroup();

            return GetFormattedCurrency(GetOAndP(price));
        }

        public string GetItemSalesTax(TransferItemDoc transferItem)
        {
            var price = string.IsNullOrEmpty(transferItem.PriceNote) ? GetExtendedPriceData(transferItem).GetTaxTotal() : 0;

            return GetFormattedCurrency(price);
        }

        public string GetItemOAndP(Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc transferItem)
        {
            var numDecimalDigits = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
            // Extended price for one item, rounded to the UI culture's currency digits (2 for
            // en-US), whereas GetGroupOAndP works from unrounded group totals.
            var price = Jalterel.Core.Project.Busi.Transfer.TransferItemDocExtensions.GetExtendedPrice(transferItem, transferItem.Act, transferItem.Qty, numDecimalDigits);

            return GetFormattedCurrency(GetOAndP(price));
        }

        private double GetOAndP(double price)
        {
            // Overhead and profit are stored as percentages and passed as fractions, so 10 and 5
            // become 0.10 and 0.05; with the cumulative flag, Calculate turns them into one rate
            // that is then applied to the price.
            var opRate = Calculate.OPCombinedRate(_prm.Overhead / 100.0, _prm.Profit / 100.0, _prm.CumulativeOP);
            return Calculate.OP(price, opRate);
        }

        private Jalterel.Core.Project.Busi.ProjExtendedPriceData GetExtendedPriceData(TransferItemDoc transferItem)
        {
            // The calculator is built on first use with this estimate and kept for the lifetime of
            // the model.
            if (_extendedPriceData == null)
            {
                _extendedPriceData = new Jalterel.Core.Project.Busi.ProjExtendedPriceData();
                _projExtendedPriceCalculator = new Jalterel.Core.Project.Busi.ProjExtendedPriceCalculator(_estData);
            }

            // The message returned through the out parameter is discarded.
            string _;
            _extendedPriceData.GetFromTransferItem(_projExtendedPriceCalculator, new TransferContainerWithItem(transferItem, transferItem.Container), out _);
            return _extendedPriceData;
        }

        public void MoveGroupItem(int fromIndex, int toIndex, ItemsGroup group)
        {
            // Both items are read before anything moves, because the indexes refer to the list as
            // it was. The estimate is reordered first and the local group then mirrors it. Moving
            // from 1 to 3 places the item after the old item 3; after RemoveAt(1) that item sits
            // at 2, so inserting at 3 matches.
            TransferItemDoc tid1 = (TransferItemDoc)group.GetItemAt(fromIndex);
            TransferItemDoc tid2 = (TransferItemDoc)group.GetItemAt(toIndex);
            MoveItem(tid1.RefItemID, fromIndex, tid2.RefItemID, toIndex);
            group.RemoveItemAt(fromIndex);
            group.InsertItem(toIndex, tid1);
        }

        private void MoveItem(int fromRefId, int fromIndex, int toRefId, int toIndex)
        {
            // Moving up (3 to 1) places the item before the target and moving down places it
            // after, so the item lands at the target index either way. Equal indexes take the
            // after branch.
            if (fromIndex > toIndex)
            {
                _xm8ItemEntryOps.MoveItemBefore(fromRefId, toRefId);
            }
            else
            {
                _xm8ItemEntryOps.MoveItemAfter(fromRefId, toRefId);
            }
        }

        public bool HasNote(int refItemID)
        {
            var list = _transferItemHelper.FindAttachmentsOfType(Jalterel.Core.Project.TransferItemType.Note, refItemID);
            // A missing attachment list means no note.
            if (list == null)
            {
                return false;
            }

            // Only notes with non-empty text count, so blank note attachments do not cause
            // DeleteNotes to run.
            return list.Any(doc => !string.IsNullOrEmpty(doc.ItemNote.Text));
        }


        public bool HasSound(int refItemID)
        {
            var list = _transferItemHelper.FindAttachmentsOfType(Jalterel.Core.Project.TransferItemType.Sound, refItemID);
            // Any sound attachment counts; a null list means none.
            return list != null && list.Count > 0;
        }


        private static NumberFormatInfo GetCurrencyFormat(string currencySymbol)
        {
            // A CultureInfo constructed from the name has a writable NumberFormat, unlike the
            // shared current culture instance, so its symbol can be replaced.
            CultureInfo cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.Name);
            NumberFormatInfo numberFormatInfo = cultureInfo.NumberFormat;
            numberFormatInfo.CurrencySymbol = currencySymbol;
            numberFormatInfo.CurrencyNegativePattern = cultureInfo.NumberFormat.CurrencyNegativePattern;
            numberFormatInfo.CurrencyPositivePattern = cultureInfo.NumberFormat.CurrencyPositivePattern;

            return numberFormatInfo;
        }

        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            // The flag is read and cleared up front, so it applies to this one update only, even
            // when the method returns early.
            var nothingIsReallySelected = _nothingIsReallySelected;
            _nothingIsReallySelected = false;
            // If Selected Groups are the same, do not send the message to update anything
            if (SelectedGroups == newSelectedGroups)
            {
                return;
            }

            // A change of selection discards the recorded pasted item ids.
            PastedItems.Clear();
            SelectedGroups = nothingIsReallySelected ? new List<int>() : newSelectedGroups.ToList();
            // If no hub is registered, nothing is published, but the new selection is still
            // stored.
            var tinyMessengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            // publish a message to all viewmodels
            tinyMessengerHub?.Publish(new ItemsListSketchSelectionReloadFinished(this));
        }

        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Ends the registration made in the constructor, so the notifier stops calling
                // this instance.
                _selectedGroupsUnsubscriber?.Dispose();
            }
        }

        public void AddedItemsUpdated(IEnumerable<TransferItemDoc> addedItems)
        {
        }
    }
}
