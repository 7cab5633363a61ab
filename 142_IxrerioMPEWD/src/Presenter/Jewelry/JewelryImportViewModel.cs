/*
 * Shows the items from an estimate, lets the user tick which ones to import, and passes the ticked
 * ones to a listener. The constructor loads items from the information provider and drops any
 * whose document ID is already in the referral. It keeps the rest in AllEstimateItems, and
 * JewelryImportFromEstimateItems holds only the subset the current filter shows. Toggling the
 * filter rebuilds that subset through Dispatch, and Okay gathers ticked visible items and hands
 * them to SelectedItemsAction before calling CloseAction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// Import from estimate window, allows an RU to select items from their estimate
    public class JewelryImportViewModel : PresenterDialog<JewelryImportModelStub>
    {
        #region Diag
        public Action HelpAction { get; set; }
        /// <summary>
        /// The close, selection and dispatch hooks are assigned by the host and null-checked before
        /// use, so an unset hook makes its step do nothing.
        /// </summary>
        public Action CloseAction { get; set; }
        public Action<List<JewelryImportItem>> SelectedItemsAction { get; set; }
        /// <summary>
        /// Dispatch passes every later rebuild of JewelryImportFromEstimateItems through this
        /// delegate instead of running it directly.
        /// </summary>
        public Action<Action> DispatchAction { get; set; }

        #endregion

        #region Commands

        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand ToggleDisplayJewelryOnlyCommand { get; private set; }

        #endregion

        #region Properties
        /// <summary>
        /// Label for the filter toggle; it names what the toggle would do next, not the current
        /// state.
        /// </summary>
        public string JewelryOnlyFilterText { get; set; }

        [NotNull]
        public JewelryImportViewModelTranslations Translations { get; private set; }

        private bool _showOnlyJewelryItems;
        private bool ShowOnlyJewelryItems
        {
            get { return _showOnlyJewelryItems; }
            // Setting the flag rebuilds the visible list and relabels the toggle, so while only
            // jewelry is shown the label offers to show all items.
            set
            {
                _showOnlyJewelryItems = value;
                ReloadJewelryImportItems();

                JewelryOnlyFilterText = _showOnlyJewelryItems ? RS.SHOW_ALL_ITEMS : RS.HIDE_NON_JEWELRY_ITEMS;
                base.OnChange("JewelryOnlyFilterText");
            }
        }

        public RelayCommand OkayCommand { get; private set; }

        public ObservableCollection<JewelryImportItem> JewelryImportFromEstimateItems { get; private set; }

        private readonly bool _isReadOnly;
        private readonly Action _addToQuoteCheckedAction;
        /// <summary>
        /// Every importable estimate item, filtered or not; the displayed collection is drawn from
        /// this list.
        /// </summary>
        private readonly List<JewelryImportItem> AllEstimateItems;

        #endregion

        #region Constructor
        public JewelryImportViewModel([NotNull]IJewelryInformationProvider jewelryInfoProvider,
            bool isReadOnly, [NotNull]ICollection<int> idsOfEstimateItemsAlreadyInReferral, [NotNull]JewelryImportModelStub model, bool singleCheckAllowed)
            : base(model)
        {
            Translations = new JewelryImportViewModelTranslations();

            _isReadOnly = isReadOnly;
            OkayCommand = new RelayCommand(Okay);
            CancelCommand = new RelayCommand(Close);
            ToggleDisplayJewelryOnlyCommand = new RelayCommand(ToggleDisplayJewelryOnly);

            AllEstimateItems = new List<JewelryImportItem>();
            JewelryImportFromEstimateItems = new ObservableCollection<JewelryImportItem>();

            // Runs the setter before any items are loaded, so its reload has nothing to show and,
            // if DispatchAction is unset, dispatches nothing, but it still sets the initial filter
            // and label.
            ShowOnlyJewelryItems = true;

            // In single-check mode each item is given a callback that unchecks every item;
            // otherwise it is given a no-op.
            _addToQuoteCheckedAction = singleCheckAllowed ? new Action(UnCheckAllCheckBoxes) : new Action(() => {});

            List<OldJewelryImportItem> importFromEstimateList = jewelryInfoProvider.FillJewelryImportItemList();
            foreach (OldJewelryImportItem item in importFromEstimateList)
            {
                // Estimate items already in the referral, matched by ItemDocID, are not offered
                // again.
                if (!idsOfEstimateItemsAlreadyInReferral.Contains(item.ItemDocID))
                {
                    AllEstimateItems.Add(new JewelryImportItem(_addToQuoteCheckedAction, item.Room,
                        item.DispDesc, item.Cat, item.ItemDocID));
                }
            }

            // Without a dispatcher Dispatch would drop the reload, so the collection is filled
            // directly with jewelry items to match the filter set above.
            if (DispatchAction == null)
            {
                ThreadUnsafeReloadJewelryImportItems();
            }
            else
            {
                ReloadJewelryImportItems();
            }
        }

        #endregion

        private void UnCheckAllCheckBoxes()
        {
            // Unchecks every estimate item, including ones hidden by the filter, while iterating
            // over a copy of the list.
            List<JewelryImportItem> AllCurrentlyCheckedItems = new List<JewelryImportItem>(AllEstimateItems);

            foreach (JewelryImportItem currentlyCheckedItem in AllCurrentlyCheckedItems) 
            {
                currentlyCheckedItem.Uncheck();
            }
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Appends jewelry items without clearing first and without Dispatch; the constructor calls
        /// it only on the branch where the collection is still empty.
        /// </summary>
        private void ThreadUnsafeReloadJewelryImportItems()
        {
            IEnumerable<JewelryImportItem> jewelryItems = AllEstimateItems.Where(
                potentialJewelryItem => potentialJewelryItem != null && potentialJewelryItem.Cat == @"JWL");

            foreach (var item in jewelryItems)
            {
                JewelryImportFromEstimateItems.Add(item);
            }
        }

        private List<JewelryImportItem> GetSelectedItems()
        {
            IEnumerable<JewelryImportItem> itemsToDisplay = GetVisibleImportItems();
            // Only items the filter currently shows count, so with the jewelry filter on, a ticked
            // item of another category is not returned.
            IEnumerable<JewelryImportItem> selectedItems = itemsToDisplay.Where(
                potentialSelectedItem => potentialSelectedItem != null && potentialSelectedItem.AddToQuote);

            return selectedItems.ToList();
        }

        private void ReloadJewelryImportItems()
        {
            // The filter flag is read now, but the items are enumerated only when the dispatched
            // action runs.
            IEnumerable<JewelryImportItem> itemsToDisplay = GetVisibleImportItems();

            Dispatch(() =>
                {
                    JewelryImportFromEstimateItems.Clear();
                    foreach (var item in itemsToDisplay)
                    {
                        JewelryImportFromEstimateItems.Add(item);
                    }
                });
        }

        private IEnumerable<JewelryImportItem> GetVisibleImportItems()
        {
            if (!ShowOnlyJewelryItems)
            {
                return AllEstimateItems;
            }

            return GetJewelryEstimateItems();
        }

        private IEnumerable<JewelryImportItem> GetJewelryEstimateItems()
        {
            // Jewelry is recognised by an exact, case-sensitive match of Cat against JWL, and null
            // entries are skipped.
            return AllEstimateItems.Where(
                potentialJewelryItem => potentialJewelryItem != null && potentialJewelryItem.Cat == @"JWL");
        }

        public void Dispatch(Action action)
        {
            // Copying the delegate to a local keeps it from changing between the check and the
            // call; with no dispatcher the action is dropped.
            var localDispatchAction = DispatchAction;
            if (localDispatchAction != null)
            {
                localDispatchAction(action);
            }
        }

        public void Okay()
        {
            // A read-only dialog closes without reporting any selection.
            if (_isReadOnly)
            {
                Close();
                return;
            }
            List<JewelryImportItem> selectedItems = GetSelectedItems();
            // With nothing ticked the user is asked to confirm, and Close is not called here; the
            // answer goes to NoItemsResponseHandler.
            if (selectedItems.Count == 0)
            {
                base.AskYesNoQuestion(RS.EWD2_JIFE_OK_NOTHING_SELECTED, NoItemsResponseHandler);
                return;
            }
            SendResultsToListenerAndClose(selectedItems);
        }

        private void NoItemsResponseHandler(bool goBackToSelectingItems)
        {
            // A no answer re-reads the selection, which may be an empty list, reports it and
            // closes; a yes leaves the dialog open.
            if (!goBackToSelectingItems)
            {
                List<JewelryImportItem> selectedItems = GetSelectedItems();
                SendResultsToListenerAndClose(selectedItems);
            }
        }

        private void SendResultsToListenerAndClose(List<JewelryImportItem> selectedItems)
        {
            // The listener receives the items before CloseAction runs.
            var localSelectedItemsAction = SelectedItemsAction;
            if (localSelectedItemsAction != null)
            {
                localSelectedItemsAction(selectedItems);
            }
            Close();
        }

        public void ToggleDisplayJewelryOnly()
        {
            // Flipping the flag runs the setter, which rebuilds the list and updates
            // JewelryOnlyFilterText.
            ShowOnlyJewelryItems = !ShowOnlyJewelryItems;

            ReloadJewelryImportItems();
        }

        public void Close()
        {
            // Close runs for Cancel, for Okay in read-only mode and after results are sent; with
            // no CloseAction set it does nothing.
            var localCloseAction = CloseAction;
            if (localCloseAction != null)
            {
                localCloseAction();
            }
        }

    }
}
