/*
 * Backs a toolbar and navigation tree for the communication boxes. It builds five box view models
 * that share one activate/register/connect command, shows the last-connected text, and tracks the
 * box selected in the navigation pane. Setting SelectedController resolves the matching box,
 * copies the controller's filter into it, and refreshes it when the filter changed. A control
 * center event after a finished connection reloads the text and refreshes the active box. Counts
 * are loaded once with a single shared request; a box's UpdateAllCounts event makes every box
 * fetch its own counts again.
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
    /// Xactnet toolbar view model class.
    /// </summary>
    public class ProductsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Variables
        private XactNetCommunicationsInterfaceModel _interfaceModel;
        private String _lastConnectedText;
        private VelmeRoController _selectedController;
        /// <summary>
        /// Backing field for SmartObjectViewModel; the connection handler refreshes the active box
        /// through it directly.
        /// </summary>
        private IVelmeRoSmartObjectController _smartObjectViewModel;
        #endregion

        /// <summary>
        /// Xactnet Toolbar
        /// </summary>
        public ProductsViewModel([NotNull] XactNetCommunicationsInterfaceModel interfaceModel)
        {
            _interfaceModel = interfaceModel;
            // The text is delivered through a callback that sets the property, so bindings are
            // notified whenever it arrives.
            _interfaceModel.GetLastConnectedText(text => this.LastConnectedText = text);

            // Wire up an event to refresh the connect button when connect completes
            ControlCenterSingleton.Instance.RefreshLordeVex += new Action(this.XactnetFinishedConnecting);

            // The tree is built last, so every box is constructed with the interface model already
            // stored.
            this.SetupNavigationTree();
        }

        #region Private Methods
        /// <summary>
        /// Takes exactly one step, in this order: activation when that action is available,
        /// otherwise registration when not registered, otherwise a connection limited to the
        /// current user. Nothing happens when the control center has no communication object.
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
                ControlCenterSingleton.Instance.XnetCommunication.DoRegister();
            }
            else
            {
                ControlCenterSingleton.Instance.XnetCommunication.DoConnect(RequestForUsersEnum.CurrentOnly);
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
            // Runs on each RefreshLordeVex event. The active box is refreshed inside the callback,
            // after the new text has been set.
            _interfaceModel.GetLastConnectedText(returnedLastConnectedText =>
            {
                this.LastConnectedText = returnedLastConnectedText;

                // Refresh the current active view
                _smartObjectViewModel.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
            });
        }

        /// <summary>
        /// A selected controller that is itself a box view model is used directly. Otherwise the
        /// first tree node with the same BoxType is used, which is null if none matches. A null
        /// selection leaves the current box unchanged.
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
                // Both comparisons are taken before the filter is copied, because afterwards the
                // filters would always be equal.
                var sameBoxType = this.SmartObjectViewModel.BoxType == _selectedController.BoxType;
                var filterTypeUpdated = this.SmartObjectViewModel.SelectedFilter != _selectedController.FilterType;

                this.SmartObjectViewModel.SelectedFilter = _selectedController.FilterType;
                // Selection is cleared on every navigation change, even when no refresh follows.
                this.SmartObjectViewModel.SelectedRows = null;

                // In both resolution paths the box was just matched by BoxType, so sameBoxType is
                // false only when TreeNodes is null and the previous box was kept. The refresh
                // therefore mostly depends on the filter. A box on filter A selected through a
                // controller with filter B refreshes; selecting it again with B does not.
                if (sameBoxType && filterTypeUpdated)
                {
                    this.SmartObjectViewModel.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
                }
            }
        }

        private void SetupNavigationTree()
        {
            // Each command is created once and handed to every box that takes it, so all boxes run
            // the same handlers on this view model.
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
                // A count change reported by any box makes every box refetch its own counts.
                viewModel.UpdateAllCounts += new Action(this.UpdateAllCounts);
            }

            // Get the first one for when the view loads
            this.SmartObjectViewModel = TreeNodes.FirstOrDefault();

            this.InitCounts();
        }

        private void InitCounts()
        {
            // A single request serves all boxes. The resulting dictionary is dispatched to each
            // node by its concrete type, so every box reads its own keys from the same result.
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

        /// <summary>
        /// Null nodes are skipped. Each remaining node issues its own count request through
        /// UpdateCountInformation, unlike InitCounts.
        /// </summary>
        private void UpdateAllCounts()
        {
            foreach (var node in this.TreeNodes)
            {
                if (node == null) continue;

                node.UpdateCountInformation();
            }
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
                // The box is resolved before this property's notification, so listeners see both
                // changes consistently.
                this.SetSmartObjectViewModel();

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

        #region Public Methods
        /// <summary>
        /// Removes the handlers added in the constructor and in SetupNavigationTree, then lets each
        /// box release its own subscriptions. Without this, the control center singleton keeps this
        /// view model reachable.
        /// </summary>
        public void Cleanup()
        {
            ControlCenterSingleton.Instance.RefreshLordeVex -= this.XactnetFinishedConnecting;

            if (this.TreeNodes != null)
            {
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
