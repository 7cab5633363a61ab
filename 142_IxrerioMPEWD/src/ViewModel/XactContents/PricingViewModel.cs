/*
 * Pricing-screen view model that links the inherited catalog and price-list search panel to a
 * PricingInventoryViewModel wrapped around the inventory grid. The constructor creates the wrapper
 * and attaches its callbacks. Refresh wires the description-edit, selection and GoToItemMessage
 * hooks, and CleanUpActions takes them down again, with both gated by the inherited _actionsAdded
 * flag. Search-result and price-list actions are forwarded to the wrapper, usually along with the
 * current search text and the refine panel's OriginalItem. Selection and read-only changes both
 * raise a change notification for ItemSelectedAndNotReadOnly.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;
using GalaSoft.MvvmLight.Messaging;
using Core.Sys;
using Sketch.MP;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using SearchResultItem = Core.Data.SearchResultItem;
using System.Windows.Threading;  

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class PricingViewModel : SearchableViewModelBase
    {
        #region Public Properties

        [NotNull]
        public PricingInventoryViewModel PricingInventoryViewModel { get; set; }

        #endregion

        #region Public Methods & Constructor

        public PricingViewModel([NotNull] Ixrerio.Busi.EDPL.EDPL EdPl, [NotNull]InventoryGridViewModel igvm,
                          [NotNull]SearchItemDescriptionViewModel sdvm, Dispatcher dispatcher): 
            base(EdPl, sdvm, dispatcher)
        {
            // The wrapper receives the dispatcher field held by the base class. Its callbacks
            // route back here: a UI refresh request, a pre-selection-change flush of pending
            // description edits, and an item replacement that clears ItemUpdated.
            PricingInventoryViewModel = new PricingInventoryViewModel(igvm, _dispatcher);
            PricingInventoryViewModel.RefreshUIStuff = RefreshItemSelected;
            PricingInventoryViewModel.OnSelectedItemChanging = SelectionChanging;
            PricingInventoryViewModel.OnItemReplaced = ItemReplaced;

            // This must come after PricingInventoryViewModel is assigned, because
            // SelectedItemProvider returns that property and would be null before this point.
            SelectedItemProviderInitialized();
        }

        private void ItemReplaced()
        {
            SearchItemDescriptionViewModel.ItemUpdated = false;
        }

        private void SelectionChanging()
        {
            SearchItemDescriptionViewModel.UpdateTransferItem();
        }

        private void SelectionChanged([CanBeNull] List<CatSelDescription> searchTerms, [CanBeNull] InventoryGridRow selectedItem)
        {
            // Each selection change starts a new search from the row's search terms; either
            // argument may be null.
            BeginSearch(searchTerms, selectedItem, true);
        }

        protected override VelroFenContentsSelectedItemProvider SelectedItemProvider
        {
            get { return PricingInventoryViewModel; }
        }

        public override void Refresh()
        {
            // The wiring below runs only while _actionsAdded is false. CleanUpActions removes the
            // same hooks only when it is true, so the flag pairs the two methods.
            if (!_actionsAdded)
            {
                SearchItemDescriptionViewModel.UpdateItem = UpdateItem;
                base.Refresh();
                // The selection hook is attached between the base refresh and the wrapper refresh,
                // and CleanUpActions detaches it whatever the flag's value.
                PricingInventoryViewModel.SelectionChanged = SelectionChanged;
                PricingInventoryViewModel.Refresh();
     
                this.RefineSearchViewModel.IsReadOnly = EdPl.ED.IsReadOnlyStatus(); //refreshing readonly status

                //if nothing is selected, than during search the refining criteria won't be used
                if(PricingInventoryViewModel.SelectedItem == null && string.IsNullOrEmpty(SearchItemDescriptionViewModel.SearchText))
                {
                    // With no selected row and an empty search text, the refine criteria are reset
                    // so they don't narrow the next search.
                    this.RefineSearchViewModel.ResetAsync(true);//MP2-901
                }


                // The wrapper is the recipient, and the Unregister call in CleanUpActions uses the
                // same recipient and handler on the same estimate's messenger.
                EstimateMessenger.GetMessenger(EdPl.ED).Register<GoToItemMessage>(PricingInventoryViewModel, PricingInventoryViewModel.HandleGoToItemMessage);                  
            }
        }

        public override void CleanUpActions()
        {
            // These four steps run on every cleanup, even when no actions were added. They flush
            // pending description edits and detach the wrapper's callbacks.
            SearchItemDescriptionViewModel.UpdateTransferItem();
            PricingInventoryViewModel.OnItemReplaced = null;
            PricingInventoryViewModel.SkipSearchingUntilDataLoadedEvent = true;
            PricingInventoryViewModel.SelectionChanged = null;

            // The removals below undo what Refresh added when _actionsAdded was false.
            if (_actionsAdded)
            {
                SearchItemDescriptionViewModel.UpdateItem = null;
                PricingInventoryViewModel.CleanUpActions();
                EstimateMessenger.GetMessenger(EdPl.ED).Unregister<GoToItemMessage>(PricingInventoryViewModel, PricingInventoryViewModel.HandleGoToItemMessage);
                
                base.CleanUpActions();
            }
        }

        public override void AfterVerifyPrice()
        {
            PricingInventoryViewModel.AfterVefifyPrice();
        }

        #endregion

        #region "Icarose processing"

        /// <summary>
        /// Handled when the user double clicked on a catalog search result
        /// </summary>
        /// <param name="item"></param>
        public override void SearchResultItemDoubleClicked([NotNull]SearchResultItem item)
        {
            // The callback may run after the result is known asynchronously; both branches
            // marshal onto the UI thread through ThreadSafeEnvoke before touching the view models.
            item.HasRequiredFeaturesAsync(hasRequired =>
            {
                //Drill Icarose Url? Note: isInStock = false for Icarose item
                if(item.DrillDownType == SearchResultItem.DrillDownEnum.Url || (hasRequired && !item.IsInStock)) //MP2-904 : 'hasRequired' fixed expression order 
                {
                    string result;
                    // Only the ICAROSE_XCENTRIC mode triggers a like-kind search; in every other
                    // mode this branch does nothing. The out string is not read here.
                    if(Core.Busi.GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out result) == Core.Busi.MILSearchManager.MILSearchMode.ICAROSE_XCENTRIC)
                    {
                      ThreadSafeEnvoke(() =>
                      {
                        RefineSearchViewModel.FindItemsOfLikeKindAndQuality(item);                    
                        // When the combined pane is active, a message asks for a switch to the
                        // vendor tab, where the vendor results appear.
                        if(ActivePane == SearchPane.CombinedItems)
                        {
                            //vendor child would be created async.
                            _messenger.Send(new SwitchToTabMessage(SearchPane.VendorItems));

                        }
                      });
                    }
                    
                }
                else
                {
                    // Items that don't drill down are added through the wrapper, together with the
                    // search text and the refine panel's original item so the added row can
                    // reference them.
                    ThreadSafeEnvoke(() => PricingInventoryViewModel.SearchResultItemDoubleClicked(
                        SearchItemDescriptionViewModel.SearchText, item, RefineSearchViewModel.OriginalItem));
                }
            });
            
        }

        public override void AddSearchResultToEstimate([NotNull] List<SearchResultItem> item)
        {
            // The whole selection is passed in one call instead of adding the items one at a time.
            PricingInventoryViewModel.AddSearchResultItem(SearchItemDescriptionViewModel.SearchText, item, RefineSearchViewModel.OriginalItem);
        }

        public override void ReplaceSelectedItemWithSearchResult([NotNull]SearchResultItem item)
        {
            PricingInventoryViewModel.ReplaceWithSearchResultItem(SearchItemDescriptionViewModel.SearchText, item, RefineSearchViewModel.OriginalItem);
        }

        public override void PLSearchResultItemDoubleClicked(string code)
        {
            PricingInventoryViewModel.PriceListItemDoubleClicked(code);
        }

        public override void AddPLItemsToEstimate([NotNull] List<string> codes)
        {
            PricingInventoryViewModel.AddPriceListItems(codes);
        }

        public override void ReplaceSelectedItemWithPLItem(string code)
        {
            PricingInventoryViewModel.ReplaceWithPriceListItem(code);
        }

        /// <summary>
        /// Whether Replace is enabled depends entirely on the wrapper's ReplaceEnabled.
        /// </summary>
        public override bool ShouldReplaceBeEnabled()
        {
            return PricingInventoryViewModel.ReplaceEnabled;
        }

        public void UpdateItem(string description, CoverageDataRow coverage, double reportedCost, double unitPrice, double quantity, double age)
        {
            System.Uri imageUrl = null;
            // An image URL is attached only from the external source pane and only when it has a
            // page URL. Uri(string) throws UriFormatException for a relative or malformed address.
            if (ActivePane == SearchPane.ExternalItemsSource && !string.IsNullOrEmpty(ExternalItemSourceViewModel.WebPageUrl))
            {
                imageUrl = new Uri(ExternalItemSourceViewModel.WebPageUrl);
            }

            PricingInventoryViewModel.DoUpdateItem(description, coverage, reportedCost, unitPrice, quantity, imageUrl, age); 
        }

        #endregion

        public bool ItemSelectedAndNotReadOnly
        {
            // For example, a selected row in a read-only estimate gives false, and so does no
            // selection in an editable one.
            get { return PricingInventoryViewModel.SelectedItem != null && !IsReadOnly; } 
        }

        protected override void RefreshReadOnly()
        {
            base.RefreshReadOnly();
            // A read-only change alters the derived property, so its listeners must be notified
            // alongside the base update.
            OnChange(() => ItemSelectedAndNotReadOnly);
        }

        /// <summary>
        /// The wrapper invokes this through RefreshUIStuff when its selection state changes.
        /// </summary>
        public void RefreshItemSelected()
        {
            OnChange(() => ItemSelectedAndNotReadOnly);
        }

    }
}
