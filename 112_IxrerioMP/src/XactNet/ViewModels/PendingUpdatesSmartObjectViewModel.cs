/*
 * Drives the pending-updates box in the communication navigation tree. The constructor connects a
 * private paged-data handler to the base class's completion handler, subscribes to the control
 * center's button-text reset, and builds the accept and info commands. Selecting rows enables
 * accept. Accepting sends the selected rows' slot numbers to the interface model, then refreshes
 * this list and the project and price lists when the callback arrives. Cleanup removes both event
 * subscriptions; until then the singleton's event keeps this instance reachable.
 */
namespace Ixrerio.MP.XactNet.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Core.Busi;
    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.XactNet.InterfaceModel;

    public class PendingUpdatesSmartObjectViewModel : SmartObjectBaseViewModel
    {
        #region Private Variables
        private const String PENDING_ICON = "XA-inbox-icon.png";
        private PendingUpdatesPagedDataHandler _pagedDataHandler;
        #endregion

        public PendingUpdatesSmartObjectViewModel(XactNetCommunicationsInterfaceModel interfaceModel, RelayCommand activateRegisterConnectCommand)
            : base(RS.XC_UI_MSG_SL_PENDING, PENDING_ICON, LordeVexBoxType.PendingUpdates, activateRegisterConnectCommand, interfaceModel: interfaceModel)
        {
            // When the base class holds no interface model, the constructor stops here. No
            // handler, subscriptions or commands are created, so DataHandler, AcceptCommand and
            // InfoCommand stay null.
            if (this._interfaceModel == null) return;

            // refresh the Activate/Register/Connect button text when requested
            ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText += new Action(this.ResetTheActivateRegisterConnectButtonText);

            _pagedDataHandler = new PendingUpdatesPagedDataHandler(_interfaceModel);
            _pagedDataHandler.GetPagedDataCompleted += new EventHandler<GetPagedDataCompletedEventArgs>(this.HandleGetPagedDataCompleted);
            this.SetFilterOnPagedDataHandler();

            // pending updates will have no child views, so clear this out
            this.SubCategories.Clear();

            // setup accept/info command
            this.AcceptCommand = new RelayCommand(this.OnAccept) { IsEnabled = false };
            this.InfoCommand = new RelayCommand(this.OnInfo) { IsEnabled = false };
            // Row activation reuses the same command object, so it accepts the current selection
            // and shares the command's enabled state.
            this.RowActivatedCommand = this.AcceptCommand;
        }

        #region Private Overrides
        protected override void OnSelectedRowsChanged()
        {
            base.OnSelectedRowsChanged();

            // Accept is enabled only with at least one selected row. OnAccept enumerates
            // SelectedRows without a null check.
            this.AcceptCommand.IsEnabled = this.SelectedRows != null && this.SelectedRows.Count > 0;
        }
        #endregion

        #region Private Methods
        private void OnAccept()
        {
            // IsBusy stays set until the accept callback clears it, after the refreshes, whatever
            // the outcome.
            this.IsBusy = true;

            // Each selected row is cast to the grid row type and contributes its Slot. For
            // example, rows with slots 4 and 9 give {4, 9}.
            Int32[] selectedItems = this.SelectedRows
                                        .Cast<XactNetSmartObjectGridRow>()
                                        .Select(row => row.Slot)
                                        .ToArray();

            _interfaceModel.AcceptInventoryItems(selectedItems, (success, error) =>
            {
                // The refreshes run whether or not the accept succeeded, so the lists show the
                // model's state after the attempt.
                this.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);

                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().RefreshPriceList();

                // A failure whose error text is null or blank produces no warning.
                if (!success && !String.IsNullOrWhiteSpace(error))
                {
                    this.SendWarning(error);
                }

                this.IsBusy = false;
            });
        }

        private void OnInfo()
        {
            if (this.SelectedRows == null || this.SelectedRows.Count <= 0) return;
        }
        #endregion

        #region Public Properties
        public RelayCommand AcceptCommand { get; private set; }
        public override PagedSmartListDataHandler DataHandler
        {
            get { return this._pagedDataHandler; }
        }
        public RelayCommand InfoCommand { get; private set; }
        #endregion

        #region Public Methods
        public override void UpdateCountInformation()
        {
            _interfaceModel.GetCounts(false, null, this.SetCounts);
        }

        /// <summary>
        /// A null dictionary resets Count to 0. Otherwise the PENDING_UPDATES entry is used, and a
        /// missing key also gives 0. For example, {PENDING_UPDATES: 3} sets Count to 3.
        /// </summary>
        public void SetCounts([CanBeNull] Dictionary<String, Int32> counts)
        {
            if (counts == null)
            {
                this.Count = 0;
                return;
            }

            int value;
            this.Count = counts.TryGetValue("PENDING_UPDATES", out value) ? value : 0;
        }

        public override void Cleanup()
        {
            if (ControlCenterSingleton.Instance != null)
            {
                // The new delegate has the same target and method as the one added in the
                // constructor, so removal matches the earlier subscription.
                ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText -= new Action(this.ResetTheActivateRegisterConnectButtonText);
            }

            if (_pagedDataHandler != null)
            {
                _pagedDataHandler.GetPagedDataCompleted -= new EventHandler<GetPagedDataCompletedEventArgs>(this.HandleGetPagedDataCompleted);
            }
        }
        #endregion

        #region Paged Data Handler
        /// <summary>
        /// Differs from the sent-items handler only in the code string it passes to the base paged
        /// handler.
        /// </summary>
        private class PendingUpdatesPagedDataHandler : SmartObjectPagedDataHandler
        {
            public PendingUpdatesPagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel)
                : base(interfaceModel, "P")
            {
            }
        }
        #endregion
    }
}
