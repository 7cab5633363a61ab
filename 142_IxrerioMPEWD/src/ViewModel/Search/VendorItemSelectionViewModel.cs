using System;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model.Search;
using System.Windows.Threading;


namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// Dialog that searches for items by item ID or component code and passes the one chosen result
    /// to ProcessSearchResult.
    /// </summary>
    public class VendorItemSelectionViewModel : PresenterDialog<VendorItemSelectionModel>
    {
        private decimal ItemID { get; set; }

        /// <summary>
        /// The selected departments
        /// </summary>
        [NotNull]
        private string Departments { get; set; }
        
        /// <summary>
        /// The chart code of the component to search for
        /// </summary>
        private string ComponentCode { get; set; }

        /// <summary>
        /// The viewmodel of the search results
        /// </summary>
        public ContentsSearchResultsViewModel ContentsViewModel { get; private set; }

        /// <summary>
        /// The command to execute if the user clicks on the 'OK' button
        /// </summary>
        public RelayCommand OKCommand { get; set; }

        /// <summary>
        /// The command to execute if the user clicks on the 'Cancel' button
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Callback to execute if the user selects one result
        /// </summary>
        public Action<SearchResultItem> ProcessSearchResult { get; set; }

        /// <summary>
        /// Construct the ViewModel of the SearchVendorItem window
        /// </summary>
        /// <param name="model">The model of the window</param>
        /// <param name="itemID">The id of the item to be searched for</param>
        /// <param name="departments">A comma separated string containing the departments to search in</param>
        /// <param name="componentCode">The chart code of the component to be searched for</param>
        public VendorItemSelectionViewModel([NotNull] VendorItemSelectionModel model,
                                                decimal itemID,
                                                [NotNull] string departments,
                                                string componentCode,
                                                Dispatcher dispatcher)
            : base(model)
        {
            this.ContentsViewModel = new ContentsSearchResultsViewModel(model.EDPL, dispatcher, true, true);
            this.ItemID = itemID;
            this.Departments = departments;
            this.ComponentCode = componentCode;

            this.OKCommand = new RelayCommand(DoOK);
            this.CancelCommand = new RelayCommand(CloseWindow);

            // Double-clicking a row acts like OK; the handler is removed again in OnClosing.
            this.ContentsViewModel.RowDoubleClicked += new Action<ContentsSearchResultRow>(SmartListPresenter_MouseDoubleClick);
        }

        /// <summary>
        /// Perform the OK callback when the user double clicks on the row
        /// </summary>
        private void SmartListPresenter_MouseDoubleClick(ContentsSearchResultRow row)
        {
            DoOK();
        }

        /// <summary>
        /// Perform the search, build the MIL query
        /// </summary>
        public override void Initialized()
        {
            // An ItemID of -1 means search by component code; with no code either, no search runs
            // and the results stay empty.
            if (this.ItemID != -1)
            {
                // Both searches are async and fill the results view through SetResultsRows.
                Core.Busi.GlobalXCMILSearch.MILSearch.GetItemsByIDAsync(ItemID, Departments, ((ProjectDoc)_model.EDPL.ED).Info.ProfileCode, ContentsViewModel.SetResultsRows, true);
            }
            else
            {
                if (this.ComponentCode != null)
                {
                    Core.Busi.GlobalXCMILSearch.MILSearch.GetItemsByComponentCodeAsync(ComponentCode, Departments, ((ProjectDoc)_model.EDPL.ED).Info.ProfileCode, ContentsViewModel.SetResultsRows);
                }
            }
        }

        public override bool OnClosing()
        {
            // Removing the handler requires an equal delegate, which a new delegate for the same
            // method and target gives.
            this.ContentsViewModel.RowDoubleClicked -= new Action<ContentsSearchResultRow>(SmartListPresenter_MouseDoubleClick);
            return base.OnClosing();
        }


        /// <summary>
        /// Handles the execution of the OK button
        /// Passes the selected result to the callback and closes the window
        /// </summary>
        public void DoOK()
        {
            // Only the first selected row is used.
            ContentsSearchResultRow result = ContentsViewModel.SelectedRows.FirstOrDefault();

            // With no usable selection the window stays open and the callback is not called.
            if (result != null && result.SearchResultItem != null)
            {
                SysAction.RunAction(ProcessSearchResult, result.SearchResultItem);
                CloseWindow();
            }
        }
    }
}
