using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Core.Busi;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Core.Sys.MVVM;
using InternetConnection = Core.Busi.InternetConnection;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// Dialog view model for the jewelry referral grid. The view supplies the Action properties,
    /// and each is checked for null before use, so an unset one leaves that step undone.
    /// </summary>
    public class JewelryReferralViewModel : PresenterDialog<JewelryReferralModel>
    {
        private readonly EDPL _edpl;
        private readonly bool _isReadOnly;

        public Action CloseAction { get; set; }
        public Action RemoveStoneAction { get; set; }
        public Action<int> ScrollToItem { get; set; }
        public Action RemoveJewelryAction { get; set; }
        /// <summary>
        /// Marshals grid changes onto the UI thread. Until LoadGrid sets it, Dispatch drops every
        /// action, so items added before then never reach the grid.
        /// </summary>
        public Action<Action> DispatchAction { get; set; }
        public Action<JewelryReferralInvalidInformationViewModel> ShowErrorsAction { get; set; }
        public Action<JewelryImportViewModel> ImportItemsAction { get; set; }
        public Action<JewelryReferralResultViewModel> ShowQuoteResultsAction { get; set; }
        public RelayCommand CancelCommand { get; set; }
        public RelayCommand SubmitCommand { get; set; }
        public RelayCommand ImportCommand { get; set; }
        public RelayCommand AddStoneCommand { get; set; }
        public RelayCommand AddJewelryCommand { get; set; }
        public RelayCommand RemoveStoneCommand { get; set; }
        public RelayCommand ManualQuoteCommand { get; set; }

        private readonly JewelryDataCompanyDoc _quoteCompanyDoc;
        [NotNull] private readonly IJewelryInformationProvider _jewelryInfoProvider;

        public bool IsStoneGridEnabled { get; set; }

        public ObservableCollection<JewelryItemViewModel> JewelryReferralItems { get; set; }

        [NotNull]
        public JewelryReferralViewModelTranslations Translations { get; private set; }

        public JewelryReferralViewModel(
            [NotNull]IJewelryInformationProvider jewelryInfoProvider, 
            EDPL edpl, 
            JewelryDataDoc jewelryDataDoc,
            bool isReadOnly)
            : base(new JewelryReferralModel(jewelryInfoProvider))
        {
            _edpl = edpl;
            _jewelryInfoProvider = jewelryInfoProvider;
            _isReadOnly = isReadOnly;
            IsStoneGridEnabled = false;
            // Only the first company in the data doc is used for quoting. If the list is empty,
            // this stays a blank doc rather than null.
            _quoteCompanyDoc = new JewelryDataCompanyDoc(); 
            jewelryDataDoc.Companies.GetFirst(_quoteCompanyDoc);
            CancelCommand = new RelayCommand(Close);
            SubmitCommand = new RelayCommand(Submit);
            ImportCommand = new RelayCommand(Import);
            AddJewelryCommand = new RelayCommand(AddJewelry);
            ManualQuoteCommand = new RelayCommand(SendManualQuote);
            JewelryReferralItems = new ObservableCollection<JewelryItemViewModel>();
            Translations = new JewelryReferralViewModelTranslations();
        }

        /// <summary>
        /// Puts a jewelry item row into the referral grid and tries to populate the grid with saved data 
        /// if the user has been to referral before.
        /// </summary>
        /// <remarks>
        /// This is not part of the constructor because the dispatchAction expects
        /// a properly initialized object, not one that's still in the constructor.
        /// </remarks>
        public void LoadGrid(Action<Action> dispatchAction)
        {
            DispatchAction = dispatchAction;

            // A quote saved by an earlier visit, such as an offline submit or a failed send,
            // restores the grid. It is cleared right after so it is restored only once.
            if (_jewelryInfoProvider.JewelryQuoteDocExists() && _jewelryInfoProvider.JewelryQuote != null)
            {
                TryPopulateFromSave(_jewelryInfoProvider.JewelryQuote);
                _jewelryInfoProvider.SetJewelryQuoteDocToNull();
            }
            else
            {
                AddJewelry();
            }
        }

        /// <summary>
        /// Fill the Jewelry Referral grid with the data that was saved in the given JewelryQuoteDoc.
        /// </summary>
        /// <param name="jewelryQuoteDoc">The JewelryQuoteDoc with the data to use to populate the grid.</param>
        private void TryPopulateFromSave([NotNull]JewelryQuoteDoc jewelryQuoteDoc)
        {
            var itemsDoc = jewelryQuoteDoc.Items;
            var itemDoc = new JewelryItemDoc();
            // An empty saved quote leaves the grid with no rows, not even a blank one.
            if (!itemsDoc.GetFirst(itemDoc))
            {
                return;
            }

            do // there are items in the Jewelry Quote Doc that are referable to fill the grid with
            {
                // Items whose restore returns null are skipped, so the grid can hold fewer rows
                // than the saved doc.
                var itemViewModel = JewelryItemViewModel.RestoreFromSave(itemDoc, DispatchAction, RemoveJewelry, SingleImport);
                if (itemViewModel != null)
                {
                    AddJewelryItemToGrid(itemViewModel);
                }

            } while (itemsDoc.GetNext(itemDoc, out itemDoc));
        }

        /// <summary>
        /// Runs the action on the UI thread if a DispatchAction delegate is set.
        /// </summary>
        /// <param name="action">The action.</param>
        private void Dispatch(Action action)
        {
            if (DispatchAction != null)
            {
                DispatchAction(action);
            }
        }

        /// <summary>
        /// Passing false keeps the saved quote so the next visit can restore the user's work.
        /// </summary>
        private void Close(bool shouldClearJewelryDoc)
        {
            if (shouldClearJewelryDoc)
                _jewelryInfoProvider.SetJewelryQuoteDocToNull();

            if (CloseAction != null)
                CloseAction();
        }

        public void Close()
        {
            Close(true);
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Submits a jewelry quote to the appropriate company for pricing.
        /// </summary>
        private void Submit()
        {
            //Prevent the user from clicking submit a lot of times in quick succession; this would potentially
            //result in user sending several referrals in one go. This is only relevant if we are processing
            //their request. Once we exit due to user error, we are free again to re-run this function.
            if (!SubmitCommand.IsEnabled)
            {
                return;
            }
            // Stays disabled after a send is dispatched. Only validation errors and unpriceable
            // results enable it again, so an offline close or a failed send leaves it off.
            SubmitCommand.IsEnabled = false;

            var jrq = new JewelryQuoteDoc { GUID = Guid.NewGuid().ToString()};
            
            _jewelryInfoProvider.SaveJewelryAdminInfo(jrq, _quoteCompanyDoc.Name);
            
            //Retrieves data from the grid being displayed on the screen:
            SaveData(ref jrq);

            //Validate the data about to be sent off:
            string message;
            // Any non-empty message counts as failure. Submit is enabled again so the user can
            // correct the grid and retry.
            jrq.Validate(_quoteCompanyDoc, out message);
            if (!string.IsNullOrEmpty(message))
            {
                ShowErrors(message);
                SubmitCommand.IsEnabled = true;
                return;
            }

            // If the internet-connection feature is not available in this state, the check is
            // skipped and the request is treated as online.
            var hasInternet = !_jewelryInfoProvider.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.InternetConnection) 
                || InternetConnection.Current.HasConnection;

            if (!hasInternet || _quoteCompanyDoc == null)
            {
                // Offline, the filled quote is stored on the provider and the dialog closes
                // without clearing it, so LoadGrid restores it next time.
                _jewelryInfoProvider.JewelryQuote = jrq;
                SendWarning(RS.JEWELRY_REFERRAL_NO_INTERNET_CONNECTION);
                Close(false);
                return;
            }

            // Cleared before sending, so a later restore cannot resubmit this quote.
            // OnQuoteFailure does not store it again.
            _jewelryInfoProvider.SetJewelryQuoteDocToNull();

            SubmitToService(jrq, _quoteCompanyDoc);
        }

        /// <summary>
        /// Sends the specified jewelry quote to the web service of the data company chosen by the estimator.
        /// </summary>
        /// <param name="jrq">The JRQ.</param>
        /// <param name="selectedDoc">The selected document.</param>
        private void SubmitToService([NotNull]JewelryQuoteDoc jrq, [NotNull]JewelryDataCompanyDoc selectedDoc)
        {
            var webSampleLocation = selectedDoc.WebServiceAddress;
            jrq.WebServiceAddress = webSampleLocation;
            
            // The callbacks may run off the UI thread, so they use Dispatch for UI work.
            _model.SendJeweleryReferral(
                jrq, 
                OnQuoteSuccess, 
                OnQuoteFailure);
        }

        /// <summary>
        /// Shows the warning message that we cannot get an internet connection.
        /// All failures are currently treated as a missing internet connection.
        /// </summary>
        private void OnQuoteFailure(JewelryQuoteFailureReason reason)
        {
            Dispatch(() =>
                         {
                             SendWarning(RS.JEWELRY_REFERRAL_NO_INTERNET_CONNECTION);
                             Close(false);
                         });
        }

        /// <summary>
        /// Creates and shows the results window and sends warningMessages for unpriceable items.
        /// </summary>
        private void OnQuoteSuccess([NotNull]JewelryQuoteDoc returnDoc)
        {
            // Logs the returned quote before the saved quote is cleared and the results are built.
            _jewelryInfoProvider.SendJewelryLogInfo(returnDoc, SearchProcessor.SendJewelryReferralLog);
            _jewelryInfoProvider.SetJewelryQuoteDocToNull();

            var resultsViewModel = new JewelryReferralResultViewModel(_jewelryInfoProvider, _edpl, returnDoc, Dispatch);
            var unpriceableItems = resultsViewModel.UnpriceableItems;
    
            // Submit is re-enabled only when some items were unpriceable. With every item priced,
            // the results window takes over and this dialog is expected to close.
            if (unpriceableItems.Count > 0)
            {
                var unpriceableItemsWarning = UnpriceableJewelryResultsToWarning(unpriceableItems);
                Dispatch(
                    () =>
                    {
                        SendWarning(unpriceableItemsWarning);
                        SubmitCommand.IsEnabled = true;
                    });
            }

            if (resultsViewModel.JewelryResultItems.Count > 0)
            {
                Dispatch(() => ShowQuoteResults(resultsViewModel));
            }
        }

        /// <summary>
        /// Groups item descriptions under each distinct error message. Items with no message fall
        /// under RS.NONE. For example, two items with message A and one with B give one "Items:"
        /// block with two lines followed by "Reason: A", then one block for B.
        /// </summary>
        [NotNull]
        private static string UnpriceableJewelryResultsToWarning([NotNull] IEnumerable<JewelryResultItem> unpriceableItems)
        {
            var strBuilder = new StringBuilder();

            var itemsByErrorMessage = new Dictionary<string, List<JewelryResultItem>>();

            foreach (var jewelryResultItem in unpriceableItems)
            {
                var errMsg = jewelryResultItem.ERSErrorMessage ?? RS.NONE;

                List<JewelryResultItem> itemList;
                if (!itemsByErrorMessage.TryGetValue(errMsg, out itemList))
                {
                    itemList = new List<JewelryResultItem>();
                }

                itemList.Add(jewelryResultItem);
                // Written back on every pass, which also stores a newly created list the first
                // time a message appears.
                itemsByErrorMessage[errMsg] = itemList;
            }

            strBuilder.Append("The following items could not be priced:\n");
            foreach (var key in itemsByErrorMessage.Keys)
            {
                if (key != null)
                {
                    var itemList = itemsByErrorMessage[key];
                    strBuilder.AppendLine();
                    strBuilder.Append("Items:\n");
                    foreach (var unpriceableItem in itemList)
                    {
                        strBuilder.Append("\t\"");
                        strBuilder.Append(unpriceableItem.Description);
                        strBuilder.AppendLine("\"");
                    }
                    strBuilder.AppendLine();
                    strBuilder.Append("Reason:\n");
                    strBuilder.Append('\t');
                    strBuilder.Append(key);
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Shows a window containing the results provided by the jewelry pricing request, along with
        /// the list of unpriceable items (if any).
        /// </summary>
        private void ShowQuoteResults([NotNull]JewelryReferralResultViewModel resultsViewModel)
        {
            if (ShowQuoteResultsAction != null)
            {
                // Closing the results window also closes this dialog, which clears the saved
                // quote. The handler is detached when this dialog closes so the results view model
                // does not keep calling back into it.
                resultsViewModel.CloseAction += Close;
                CloseAction = CloseAction + (() =>
                    {
                        resultsViewModel.CloseAction -= Close;
                    });
                ShowQuoteResultsAction(resultsViewModel);
            }
        }

        /// <summary>
        /// Shows the message with reasons for why the referral might fail.
        /// </summary>
        /// <param name="message"></param>
        private void ShowErrors(string message)
        {
            var viewModel = new JewelryReferralInvalidInformationViewModel
            {
                Message = message
            };
            SysAction.RunAction(ShowErrorsAction, viewModel);
        }
       
        /// <summary>
        /// Copies the values in the screen into the doc for sending off to pricing.
        /// </summary>
        /// <param name="jrq">The JewelryQuoteDoc to save the data into.</param>
        private void SaveData(ref JewelryQuoteDoc jrq)
        {
            // Works on a copy so the grid collection is not enumerated while item saves run.
            var itemArray = new JewelryItemViewModel[JewelryReferralItems.Count];
            JewelryReferralItems.CopyTo(itemArray, 0);

            // Passed by ref through every item so the IDs given to added entries continue across
            // all items instead of restarting per item.
            int lastID = -1;
            foreach (JewelryItemViewModel itemVm in itemArray)
            {

                JewelryItemDoc jid = itemVm.SaveData(ref lastID);
                if (jrq != null)
                {
                    jrq.Items.Add(jid);
                }
            }
        }

        /// <summary>
        /// Imports selected items from Equity.
        /// </summary>
        public void Import()
        {
            var oldImportItems = _jewelryInfoProvider.FillJewelryImportItemList();
            var oldImportItemsCount = oldImportItems.Count;

            if (oldImportItemsCount == 0)
            {
                SendWarning(RS.NO_CONTENTS_ITEMS_IN_ESTIMATE);
                return;
            }

            // Items already imported, meaning those with an estimate ID above zero, are passed in
            // so the import window can leave them out. Rows typed by hand have no ID and are not
            // passed.
            var alreadyExistingItemsIDs = JewelryReferralItems.Where(item => item != null && item.EstimateID > 0).Select(item => item != null ? item.EstimateID : 0).ToList();

            var viewModelHolder = new JewelryImportModelStub();
            var viewModel = new JewelryImportViewModel(_jewelryInfoProvider, _isReadOnly, alreadyExistingItemsIDs, viewModelHolder, false);
            // The handler refers to itself through ActionReference so it can unsubscribe after its
            // first call. It fires once per opened window.
            var actionReference = new ActionReference<List<JewelryImportItem>>();
            actionReference.Action = importItems =>
                           {
                               if (importItems != null)
                               {
                                   RespondToImport(importItems);
                               }
                               viewModel.SelectedItemsAction -= actionReference.Action;
                           };
            viewModel.SelectedItemsAction += actionReference.Action;


            ImportItems(viewModel);
        }

        /// <summary>
        /// Import the Jewelry items associated with the given control.
        /// </summary>
        /// <param name="viewModel">The View model for the Jewelry import window.</param>
        private void ImportItems(JewelryImportViewModel viewModel)
        {           
            if (ImportItemsAction != null)
            {
                ImportItemsAction(viewModel);
            }
        }

        /// <summary>
        /// Import a single jewelry item using the callback function in JewelryItemViewModel.
        /// </summary>
        /// <param name="responseAction"></param>
        public void SingleImport(Action<JewelryImportItem> responseAction)
        {
            var oldImportItems = _jewelryInfoProvider.FillJewelryImportItemList();
            var oldImportItemsCount = oldImportItems.Count;

            if (oldImportItemsCount == 0)
            {
                SendWarning(RS.NO_CONTENTS_ITEMS_IN_ESTIMATE);
                return;
            }
            var alreadyExistingItemsIDs = JewelryReferralItems.Where(item => item != null && item.EstimateID > 0).Select(item => item != null ? item.EstimateID : 0).ToList();

            var viewModelHolder = new JewelryImportModelStub();
            // The true flag marks single-item import. The selection goes to the one row that asked
            // for it.
            var viewModel = new JewelryImportViewModel(_jewelryInfoProvider, _isReadOnly, alreadyExistingItemsIDs, viewModelHolder, true);
            var importAction = new ActionReference<List<JewelryImportItem>>();
            importAction.Action = responseList => 
            {
                if (responseList != null)
                {
                    RespondToSingleImport(responseList, responseAction);
                }
                viewModel.SelectedItemsAction -= importAction.Action;
            };
            viewModel.SelectedItemsAction += importAction.Action;

            ImportItems(viewModel);
        }

        /// <summary>
        /// Replaces the jewelry item on the referral grid with the item selected. If more than one item is selected,
        /// import the first selected item.
        /// </summary>
        /// <param name="itemsToImport"></param>
        /// <param name="responseAction"></param>
        public void RespondToSingleImport(List<JewelryImportItem> itemsToImport, Action<JewelryImportItem> responseAction)
        {
            // When several items are picked, only the first is used. An empty pick changes
            // nothing.
            if (itemsToImport.Count > 0 && responseAction != null)
            {
                responseAction(itemsToImport[0]);
            }
        }

        /// <summary>
        /// Imports all Jewelry items from Equity.
        /// </summary>        
        public void RespondToImport([NotNull]List<JewelryImportItem> itemsToImport)
        {
            // A lone untouched starter row, with no type and no description, is removed so an
            // import does not leave a blank item at the top.
            if (JewelryReferralItems.Count == 1 && JewelryReferralItems[0].Type == null && String.IsNullOrEmpty(JewelryReferralItems[0].Description))
            {
                Dispatch(() => JewelryReferralItems.Remove(JewelryReferralItems[0]));
            }
            foreach (JewelryImportItem item in itemsToImport)
            {
                if (item != null)
                {
                    ImportItem(item);
                }
            }
        }

        /// <summary>
        /// Imports a Jewelry item from Equity.
        /// </summary>
        /// <param name="itemToImport">The item to import</param>
        private void ImportItem([NotNull]JewelryImportItem itemToImport)
        {
            var jewelryItem = new JewelryItemViewModel(DispatchAction,
                RemoveJewelry,
                SingleImport) { Description = itemToImport.Description, EstimateID = itemToImport.ItemID };
            AddJewelryItemToGrid(jewelryItem);
        }

        public void AddJewelry()
        {
            var jewelryItem = new JewelryItemViewModel(DispatchAction, RemoveJewelry, SingleImport);
            AddJewelryItemToGrid(jewelryItem);
        }

        /// <summary>
        /// Adds the jewelry item to grid.
        /// </summary>
        /// <param name="jewelryItem">The jewelry item.</param>
        private void AddJewelryItemToGrid([NotNull]JewelryItemViewModel jewelryItem)
        {
            Dispatch(() =>
                         {
                             JewelryReferralItems.Add(jewelryItem);
                             // Scrolls to the new row and then renumbers. Both run inside the same
                             // dispatched action, after the add.
                             SysAction.RunAction(ScrollToItem, JewelryReferralItems.IndexOf(jewelryItem));
                             RenumerateJewelryItems();
                         });
        }

        public void RemoveJewelry([NotNull]JewelryItemViewModel jewelryItem)
        {
            Dispatch(() =>
                         {
                             JewelryReferralItems.Remove(jewelryItem);
                             RenumerateJewelryItems();
                         });
        }

        /// <summary>
        /// Renumerate the jewelry items after a jewelry item has been deleted or the items
        /// have been added/imported from Equity.
        /// </summary>
        private void RenumerateJewelryItems()
        {
            for (int i = 0; i < JewelryReferralItems.Count; i += 1)
            {
                // Item numbers are shown starting at one, in grid order. They are recomputed after
                // every add and remove.
                JewelryReferralItems[i].ItemNumber = i + 1;
            }
        }

        /// <summary>
        /// Sends the user to a mailto: link with the email of the company we are subscribing to. This does not
        /// save the estimate, and it will need to be priced manually.
        /// </summary>
        private void SendManualQuote()
        {
            // Opens the default mail client through the shell. The subject is fixed, and nothing
            // from the grid is sent.
            var p = new Process()
            {
                StartInfo =
                    {
                        FileName = String.Format("mailto:{0}?subject={1}", _quoteCompanyDoc.ManualQuoteAddress, "Manual Quote Request"),
                        UseShellExecute = true,
                        RedirectStandardOutput = false,
                    }
            };
            p.Start();
        }
    }
}
