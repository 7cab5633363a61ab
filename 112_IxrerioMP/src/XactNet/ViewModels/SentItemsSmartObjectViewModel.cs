/*
 * Backs the sent-items box. A private paged handler feeds rows to the base class's completion
 * handler. Counts for the box and its three subcategories are read from a dictionary keyed by
 * path-like names, and Cleanup removes the handler subscription.
 */
namespace Ixrerio.MP.XactNet.ViewModels
{
    using System;
    using System.Collections.Generic;

    using Core.Busi;
    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.XactNet.InterfaceModel;

    public class SentItemsSmartObjectViewModel : SmartObjectBaseViewModel
    {
        #region Private Variables
        private const String SENT_ITEMS_ICON = "XA-arrow-folder-icon.png";
        private SentItemsPagedDataHandler _pagedDataHandler;
        #endregion

        public SentItemsSmartObjectViewModel(XactNetCommunicationsInterfaceModel interfaceModel, RelayCommand activateRegisterConnectCommand)
            : base(RS.XC_UI_MSG_SL_SENT_ITEMS, SENT_ITEMS_ICON, LordeVexBoxType.SentItems, activateRegisterConnectCommand, interfaceModel: interfaceModel)
        {
            // The handler is built from the constructor argument directly, without the null check
            // the pending box performs.
            _pagedDataHandler = new SentItemsPagedDataHandler(interfaceModel);
            _pagedDataHandler.GetPagedDataCompleted += new EventHandler<GetPagedDataCompletedEventArgs>(this.HandleGetPagedDataCompleted);
            this.SetFilterOnPagedDataHandler();
        }

        #region Public Properties
        public override PagedSmartListDataHandler DataHandler
        {
            get { return this._pagedDataHandler; }
        }
        #endregion

        #region Public Methods
        public override void UpdateCountInformation()
        {
            // The first argument is true only when the user filter is Current. The box name SENT
            // is passed together with SetCounts as the callback.
            _interfaceModel.GetCounts(SelectedUserFilter == LordeVexUserFilterType.Current, "SENT", this.SetCounts);
        }

        /// <summary>
        /// Expects at least three subcategories, ordered Projects, Price Lists and Messages; with
        /// fewer, the indexer throws. The total comes from the SENT key itself, not from a sum. For
        /// example, {SENT: 5, SENT\Projects: 2} gives a total of 5 and subcategory counts of 2, 0
        /// and 0.
        /// </summary>
        public void SetCounts([CanBeNull] Dictionary<String, Int32> counts) 
        {
            if (counts == null)
            {
                this.Count = 0;
                this.SubCategories[0].Count = 0;
                this.SubCategories[1].Count = 0;
                this.SubCategories[2].Count = 0;
                return;
            }

            int value;
            this.Count = counts.TryGetValue("SENT", out value) ? value : 0;
            this.SubCategories[0].Count = counts.TryGetValue(@"SENT\Projects", out value) ? value : 0;
            this.SubCategories[1].Count = counts.TryGetValue(@"SENT\Price Lists", out value) ? value : 0;
            this.SubCategories[2].Count = counts.TryGetValue(@"SENT\Messages", out value) ? value : 0;
        }

        public override void Cleanup()
        {
            if (_pagedDataHandler != null)
            {
                _pagedDataHandler.GetPagedDataCompleted -= new EventHandler<GetPagedDataCompletedEventArgs>(this.HandleGetPagedDataCompleted);
            }
        }
        #endregion

        #region Paged Data Handler
        /// <summary>
        /// Differs from the pending handler only in the code string passed to the base class.
        /// </summary>
        private class SentItemsPagedDataHandler : SmartObjectPagedDataHandler
        {
            public SentItemsPagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel)
                : base(interfaceModel, "S")
            {
            }
        }
        #endregion
    }
}
