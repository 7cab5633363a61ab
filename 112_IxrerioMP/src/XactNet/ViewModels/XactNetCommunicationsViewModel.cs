/*
 * Backs the main communications window. It builds the five-box navigation tree with shared
 * activate/register/connect and request-assignment commands, tracks the selected box, and shows
 * the last-connected text. Connecting requests updates for all users unless the active box filters
 * to the current user. Counts for every box come from one request whose dictionary is handed to
 * each box, and any box's UpdateAllCounts event repeats that request. Cleanup first raises
 * CleanupEvent, then removes subscriptions and cleans up each box.
 */
namespace Ixrerio.MP.XactNet.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Core.Busi;
    using Core.Busi.XactNet;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.MVVM;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data;
    using Ixrerio.MP.XactNet.InterfaceModel;

    /// <summary>
    /// XactNet Communciations view model class.
    /// </summary>
    public class XactNetCommunicationsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Variables
        private XactNetCommunicationsInterfaceModel _interfaceModel;
        private String _lastConnectedText;
        private VelmeRoController _selectedController;
        private IVelmeRoSmartObjectController _smartObjectViewModel;
        #endregion

        /// <summary>
        /// XactNet Communications Tool bar.
        /// </summary>
        /// <param name="interfaceModel">
        /// Interface model used to reach the communication data
        /// </param>
        public XactNetCommunicationsViewModel([NotNull] XactNetCommunicationsInterfaceModel interfaceModel)
        {
            _interfaceModel = interfaceModel;
            // The callback sets the property, which notifies bindings when the text arrives.
            _interfaceModel.GetLastConnectedText(text => this.LastConnectedText = text);

            // Wire up an event to refresh the connect button when connect completes
            ControlCenterSingleton.Instance.RefreshLordeVex += new Action(this.XactnetFinishedConnecting);

            this.SetupNavigationTree();
        }

        #region Private Methods
        /// <summary>
        /// Steps in order: activation when available. Otherwise, when not registered, registration
        /// only if that action is available, else nothing. Otherwise a connection. Nothing happens
        /// without a communication object.
        /// </summary>
        private void OnActivateRegisterConnect()
        {
            if (ControlCenterSingleton.Instance.XnetCommunication == null) return;

            if (_interfaceModel.IsAvailable(AvailableEnum.ACTIVATE))
            {
                ControlCenterSingleton.Instance.XnetCommunication.DoActivate();
            }
            else if (!_interfaceModel.IsRegistered())
            {
                if (_interfaceModel.IsAvailable(AvailableEnum.RegisterWithXactNet))
                {
                    ControlCenterSingleton.Instance.XnetCommunication.DoRegister();
                }
            }
            else
            {
                // Default connection type is for incoming and outgoing
                var requestForUsersEnum = RequestForUsersEnum.All;

                // Check if the user only wants their personal updates
                var smartList = this.SmartObjectViewModel as SmartObjectBaseViewModel;
                // Only a box that is a SmartObjectBaseViewModel carries a user filter. Any other
                // box, or none at all, keeps the All request.
                if (smartList != null && smartList.SelectedUserFilter == LordeVexUserFilterType.Current)
                {
                    // Connect with only personal updates
                    requestForUsersEnum = RequestForUsersEnum.CurrentOnly;
                }

                ControlCenterSingleton.Instance.XnetCommunication.DoConnect(requestForUsersEnum);
            }
        }

        private void OnRequestAssignment()
        {
            if (ControlCenterSingleton.Instance.XnetCommunication == null) return;

            ControlCenterSingleton.Instance.XnetCommunication.RequestAssignment();
        }

        /// <summary>
        /// This handler is called when xactnet finishes connecting.
        /// </summary>
        private void XactnetFinishedConnecting()
        {
            // Runs on each RefreshLordeVex event. The active box is refreshed only after the new
            // text has been set.
            _interfaceModel.GetLastConnectedText(returnedLastConnectedText =>
            {
                LastConnectedText = returnedLastConnectedText;

                // Refresh the current active view
                _smartObjectViewModel.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
            });
        }

        /// <summary>
        /// A selected controller that is itself a box view model is used as is. Otherwise the first
        /// tree node with the same BoxType is used, or null if none matches. A null selection
        /// changes nothing.
        /// </summary>
        private void SetSmartObjectViewModel()
        {
            if (_selectedController is IVelmeRoSmartObjectController)
            {
                this.SmartObjectViewModel = _selectedController as IVelmeRoSmartObjectController;
            }
            else if (this.TreeNodes != null && _selectedController != null)
            {
                this.SmartObjectViewModel = TreeNodes.Where(controller => controller.BoxType == _selectedController.BoxType).FirstOrDefault();
            }

            if (_selectedController != null && this.SmartObjectViewModel != null)
            {
                // Both comparisons are captured before the filter is overwritten.
                var sameBoxType = this.SmartObjectViewModel.BoxType == _selectedController.BoxType;          
                var filterTypeUpdated = this.SmartObjectViewModel.SelectedFilter != _selectedController.FilterType;
                
                this.SmartObjectViewModel.SelectedFilter = _selectedController.FilterType;
                // The selection is cleared on every navigation change.
                this.SmartObjectViewModel.SelectedRows = null;

                // Both resolution paths match by BoxType, so this usually reduces to a filter
                // change. A box on filter A reached through a controller with filter B refreshes;
                // choosing B again does not.
                if (sameBoxType && filterTypeUpdated)
                {
                    this.SmartObjectViewModel.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
                }
            }
        }

        private void SetupNavigationTree()
        {
            // Each command is created once and shared by every box that takes it.
            RelayCommand activateRegisterConnectCommand = new RelayCommand(this.OnActivateRegisterConnect);
            RelayCommand requestAssignmentCommand = new RelayCommand(this.OnRequestAssignment);

            this.TreeNodes = new ObservableCollection<IVelmeRoSmartObjectController>()
            {
                new InboxSmartObjectViewModel(_interfaceModel, activateRegisterConnectCommand, requestAssignmentCommand),
                new OutboxSmartObjectViewModel(_interfaceModel, activateRegisterConnectCommand, requestAssignmentCommand),
                new SentItemsSmartObjectViewModel(_interfaceModel, activateRegisterConnectCommand),
                new MessageSmartObjectViewModel(_interfaceModel, activateRegisterConnectCommand),
                new PendingUpdatesSmartObjectViewModel(_interfaceModel, activateRegisterConnectCommand)
            };

            // Handle updates
            foreach (var viewModel in this.TreeNodes)
            {
                // Any box reporting a change triggers one combined count request for all boxes.
                viewModel.UpdateAllCounts += new Action(this.UpdateAllCounts);
            }

            // Get the first one for when the view loads
            this.SmartObjectViewModel = TreeNodes.FirstOrDefault();
            // Runs after the tree and subscriptions exist, because the callback walks TreeNodes.
            this.UpdateAllCounts();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes only the box currently shown, with Sync as the reason instead of DataChanged.
        /// Does nothing when no box is set.
        /// </summary>
        public void UpdateCurrentSmartObjectBox()
        {
            if (_smartObjectViewModel != null)
            {
                _smartObjectViewModel.Refresh(RefreshPagedDataEventArgs.RefreshReason.Sync);
            }
        }

        /// <summary>
        /// One request returns all counts. Each node is matched to its concrete type so that its
        /// SetCounts reads its own keys from the shared dictionary; for example, the sent box takes
        /// SENT and its three subkeys. Nodes of any other type are skipped.
        /// </summary>
        public void UpdateAllCounts()
        {
            _interfaceModel.GetCounts(true, null, results =>
            {
                foreach (var node in this.TreeNodes)
                {
                    InboxSmartObjectViewModel incommingViewModel = node as InboxSmartObjectViewModel;
                    if (incommingViewModel != null)
                    {
                        incommingViewModel.SetCounts(results);
                        continue;
                    }

                    var outgoingViewModel = node as OutboxSmartObjectViewModel;
                    if (outgoingViewModel != null)
                    {
                        outgoingViewModel.SetCounts(results);
                        continue;
                    }

                    var sentViewModel = node as SentItemsSmartObjectViewModel;
                    if (sentViewModel != null)
                    {
                        sentViewModel.SetCounts(results);
                        continue;
                    }

                    var messagesViewModel = node as MessageSmartObjectViewModel;
                    if (messagesViewModel != null)
                    {
                        messagesViewModel.SetCounts(results);
                        continue;
                    }

                    var pendingUpdatesViewModel = node as PendingUpdatesSmartObjectViewModel;
                    if (pendingUpdatesViewModel != null)
                    {
                        pendingUpdatesViewModel.SetCounts(results);
                    }
                }
            });
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// String indicating when last XactNet communications was.
        /// </summary>
        public String LastConnectedText
        {
            get { return _lastConnectedText; }
            set
            {
                _lastConnectedText = value;
                OnChange(() => LastConnectedText);
            }
        }

        /// <summary>
        /// VelmeRoController that is currently selected in the navigation pane.
        /// </summary>
        public VelmeRoController SelectedController
        {
            get { return _selectedController; }
            set
            {
                _selectedController = value;
                // The box is resolved before this property's notification is raised.
                SetSmartObjectViewModel();

                OnChange(() => SelectedController);
            }
        }

        /// <summary>
        /// The viewmodel associated with the SmartObjectViewModel inside the SmartObject View
        /// </summary>
        public IVelmeRoSmartObjectController SmartObjectViewModel
        {
            get { return _smartObjectViewModel; }
            set
            {
                _smartObjectViewModel = value;
                OnChange(() => SmartObjectViewModel);
            }
        }

        /// <summary>
        /// Collection of VelmeRoController's that make up the navigation tree.
        /// </summary>
        public ObservableCollection<IVelmeRoSmartObjectController> TreeNodes { get; private set; }
        #endregion

        #region Cleanup Events
        /// <summary>
        /// Raised at the start of Cleanup with null event arguments, before any subscriptions are
        /// removed.
        /// </summary>
        public event EventHandler CleanupEvent;
        public void Cleanup()
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // handler is removed in between.
            var handler = this.CleanupEvent;
            if (handler != null)
            {
                handler(this, null);
            }

            // A method group creates a delegate equal to the one added in the constructor, so this
            // removes that subscription.
            ControlCenterSingleton.Instance.RefreshLordeVex -= this.XactnetFinishedConnecting;
            this.CleanUpMemory();

            if (this.TreeNodes != null)
            {
                // Each box is detached from this view model before it cleans up its own
                // subscriptions.
                foreach (var node in this.TreeNodes)
                {
                    if (node == null) continue;
                    node.UpdateAllCounts -= this.UpdateAllCounts;
                    node.Cleanup();
                }
            }
        }
        #endregion
    }
}
