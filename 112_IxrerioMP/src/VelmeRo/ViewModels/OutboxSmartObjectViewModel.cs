/*
 * Runs the outbox category of the list. The constructor wires a paged data handler that adds
 * nothing beyond its base and a fixed code, points the handler at the current filter, and creates
 * the commands. Counts are requested under the OUTBOX key and spread across three subcategories.
 * Downloading a price list opens a data transfer configured for price lists. Cleanup removes both
 * constructor subscriptions.
 */
using System.Collections.Generic;
using Core.Busi;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.XactNet.InterfaceModel;

namespace Ixrerio.MP.VelmeRo.ViewModels
{
    public class OutboxSmartObjectViewModel : SmartObjectBaseViewModel
    {
        #region Fields

            private const string OUTBOX_ICON = "XA-outbox-icon.png";

            private OutboxPagedDataHandler _pagedDataHandler;

        #endregion

        #region Constructor

            public OutboxSmartObjectViewModel(XactNetCommunicationsInterfaceModel interfaceModel, RelayCommand activateRegisterConnectCommand, RelayCommand requestAssignmentCommand)
                : base(RS.XC_UI_MSG_SL_OUTBOX, OUTBOX_ICON, LordeVexBoxType.Outbox, activateRegisterConnectCommand, requestAssignmentCommand, interfaceModel)
            {
                // With no interface model the handler and all commands stay unset, and DataHandler
                // returns null.
                if (_interfaceModel == null)
                {
                    return;
                }

                // Cleanup removes this subscription.
                ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText += ResetTheActivateRegisterConnectButtonText;

                _pagedDataHandler = new OutboxPagedDataHandler(_interfaceModel);
                _pagedDataHandler.GetPagedDataCompleted += HandleGetPagedDataCompleted;

                // Copies the current filter state into the new handler before the list is shown.
                SetFilterOnPagedDataHandler();

                DownloadPriceListCommand = new RelayCommand(OnDownloadPriceList);
                DumpSmartObjectsCommand = new RelayCommand(OnDumpSmartObjects);
                // Activating a row runs the same command passed in for requesting an assignment.
                RowActivatedCommand = RequestAssignmentCommand;
            }

        #endregion

        #region SmartObjectBaseViewModel Overrides

            public override PagedSmartListDataHandler DataHandler { get { return _pagedDataHandler; } }

            private void OnDownloadPriceList()
            {
                // Without an interface model the command does nothing. An unregistered company
                // gets a warning and no transfer.
                if (_interfaceModel == null)
                {
                    return;
                }
                if (!_interfaceModel.IsRegistered())
                {
                    SendWarning(RS.COMPANY_NOT_REGISTERED);
                    return;
                }
                // Builds a data transfer view model selected for price lists only, then hands it
                // to the shared communication object.
                var dataTransferVM = new DataTransferConfigViewModel(_interfaceModel.Xm8State, null, TransferSelectionEnum.PriceList, null, null, null, null, false);
                ControlCenterSingleton.Instance.XnetCommunication.DataTransfer(dataTransferVM);
            }

            public override void UpdateCountInformation()
            {
                // Asks for counts for the current user only when that user filter is selected. The
                // callback passes the result dictionary to SetCounts.
                _interfaceModel.GetCounts(SelectedUserFilter == LordeVexUserFilterType.Current, "OUTBOX", results => { SetCounts(results); });
            }

            public void SetCounts([CanBeNull] Dictionary<string, int> counts)
            {
                // A null result sets the category and all three subcategories to zero. The code
                // assumes subcategories exist at indexes 0 to 2.
                if (counts == null)
                {
                    Count = 0;
                    SubCategories[0].Count = 0;
                    SubCategories[1].Count = 0;
                    SubCategories[2].Count = 0;
                    return;
                }

                int intCount;
                // Indexes 0, 1 and 2 take the Projects, Price Lists and Messages counts, and each
                // missing key reads as 0.
                Count = counts.TryGetValue("OUTBOX", out intCount) ? intCount : 0;
                SubCategories[0].Count = counts.TryGetValue(@"OUTBOX\Projects", out intCount) ? intCount : 0;
                SubCategories[1].Count = counts.TryGetValue(@"OUTBOX\Price Lists", out intCount) ? intCount : 0;
                SubCategories[2].Count = counts.TryGetValue(@"OUTBOX\Messages", out intCount) ? intCount : 0;
            }

            public override void Cleanup()
            {
                // Null checks are needed because an early return in the constructor leaves the
                // handler unset.
                if (ControlCenterSingleton.Instance != null)
                {
                    ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText -= ResetTheActivateRegisterConnectButtonText;
                }

                if (_pagedDataHandler != null)
                {
                    _pagedDataHandler.GetPagedDataCompleted -= HandleGetPagedDataCompleted;
                }
            }

        #endregion

        #region Public Properties

            public RelayCommand DownloadPriceListCommand { get; private set; }

        #endregion

        #region OutboxPagedDataHandler

            /// <summary>
            /// Has no members besides the constructor. Paging behavior comes from the base handler,
            /// which receives the fixed code "O".
            /// </summary>
            private class OutboxPagedDataHandler : SmartObjectPagedDataHandler
            {
                public OutboxPagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel)
                    : base(interfaceModel, "O")
                {
                }
            }

        #endregion
    }
}
