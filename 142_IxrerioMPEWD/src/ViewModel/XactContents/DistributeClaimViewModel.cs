/*
 * Backs a screen that hands contents line items of an estimate out to users and shows who owns and
 * who priced them. The constructor walks the estimate's group tree once into a master item list,
 * tallies per-user counts and values for three charts, and fills the visible Items list through
 * the current filters. The view reports item and user selections back, which drive the enabled
 * state of the commands. Sending, dividing or reclaiming creates pricing tasks or reclaims items
 * through PricingTaskManager, broadcasts a refresh message, and then either reloads the data or
 * finishes the view model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Core.Data.Estimation;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.MVVM;
using System.Windows.Documents;

using Ixrerio.Busi;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.DataTransfer;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;


using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.XactContents.Messages;

using GalaSoft.MvvmLight.Messaging;

using GlobalModel = Ixrerio.MP.Global.Model;
using GlobalViewModel = Ixrerio.MP.Global.ViewModel;
using Ixrerio.Data;
using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    /// Items holds only what passes the active filter or chart selection, while _allItems keeps
    /// every contents line found by the last load, so filters can be switched without reading the
    /// estimate again.
    /// </summary>
    public class DistributeClaimViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Fields

        /// <summary>
        /// Master list of every contents line from the last load; FilterItems and LoadChartGrid
        /// rebuild Items from it.
        /// </summary>
        readonly List<DistributeClaimItem> _allItems = new List<DistributeClaimItem>();
        /// <summary>
        /// Users picked in the view, kept in selection order; OnDivideEvenlyExecute hands out item
        /// ranges by position in this list.
        /// </summary>
        readonly List<GlobalModel.UserRow> _selectedUsers = new List<GlobalModel.UserRow>();
        /// <summary>
        /// Items picked in the view; duplicates are kept out in SelectedItemsChanged.
        /// </summary>
        readonly List<DistributeClaimItem> _selectedItems = new List<DistributeClaimItem>();
        /// <summary>
        /// One calculator and price buffer are passed to every DistributeClaimItem this instance
        /// creates.
        /// </summary>
        readonly ProjExtendedPriceCalculator _epc;
        readonly ProjExtendedPriceData _extPrice;
        /// <summary>
        /// Palette that AssignColors cycles through to give each chart user a fill brush.
        /// </summary>
        readonly Color[] _colors ={Color.FromArgb(255, 22, 126, 211),
                                  Color.FromArgb(255, 24, 170, 45),
                                  Color.FromArgb(255, 158, 190, 21),
                                  Color.FromArgb(255, 215, 182, 27),
                                  Color.FromArgb(255, 217, 148, 43),
                                  Color.FromArgb(255, 214, 100, 65),
                                  Color.FromArgb(255, 186, 24, 82),
                                  Color.FromArgb(255, 194, 42, 159),
                                  Color.FromArgb(255, 145, 21, 153),
                                  Color.FromArgb(255, 96, 39, 138),
                                  Color.FromArgb(255, 65, 81, 197),
                                  Color.FromArgb(255, 53, 162, 216),
                                  Color.FromArgb(255,22, 131, 120)};

        /// <summary>
        /// Chart selection: whether the chart grid lists lines owned by or priced by _user.
        /// </summary>
        FilterType _filter;
        EstimatePricedByItem _user;
        readonly EDPL _edpl;
        /// <summary>
        /// Filter flags toggled by the show-distributed and hide-under commands; ApplyFilters reads
        /// both together.
        /// </summary>
        bool _showAll;
        bool _hideUnder;

        GlobalModel.UserRow _selectedUser;

        bool _divideAll;
        bool _isBusy;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The order of steps matters: the texts are set before Items exists, which works because
        /// the per-user text reads Items only when users are selected. The collections must then be
        /// created before GetDistributeClaimItems clears and fills them.
        /// </summary>
        public DistributeClaimViewModel([NotNull] EDPL edpl)
        {
            _edpl = edpl;
            EstimateData = edpl.ED;

            _epc = new ProjExtendedPriceCalculator(EstimateData);
            _extPrice = new ProjExtendedPriceData();

            SetShowDistributedText();
            SetEachUserWillReceiveText();

            Items = new ObservableCollection<DistributeClaimItem>();
            ChartClaimOwnership = new BatchObservableCollection<EstimatePricedByItem>();
            ChartPricedByLines = new BatchObservableCollection<EstimatePricedByItem>();
            ChartPricedByValue = new BatchObservableCollection<EstimatePricedByItem>();

            SetUpRelayCommands();
            GetDistributeClaimItems();
        }

        #endregion Constructor

        #region Public Properties

        public EstData EstimateData { get; private set; }

        public ObservableCollection<DistributeClaimItem> Items { get; private set; }
        public BatchObservableCollection<EstimatePricedByItem> ChartClaimOwnership { get; private set; }
        public BatchObservableCollection<EstimatePricedByItem> ChartPricedByLines { get; private set; }
        public BatchObservableCollection<EstimatePricedByItem> ChartPricedByValue { get; private set; }

        public GlobalModel.UserRow SelectedUser
        {
            get { return _selectedUser; }
            // Recomputes command states first, so SendCommand already reflects the new user when
            // the change is raised.
            set
            {
                _selectedUser = value;
                SetCommandsEnabled();
                OnChange(() => SelectedUser);
            }
        }

        public ICommand OpenUsersSmartList { get; private set; }
        public RelayCommand<IEnumerable<object>> SendCommand { get; private set; }
        public RelayCommand DivideEvenlyCommand { get; private set; }
        public RelayCommand ShowDistributedCommand { get; private set; }
        public RelayCommand HideUnderCommand { get; private set; }
        public RelayCommand ReclaimCommand { get; private set; }


        public Action<GlobalViewModel.UserResourceViewModel> OnOpenUsersSmartList { get; set; }

        public bool EstimateHasItems
        {
            // Asks the estimate on every read instead of caching, so it stays current after
            // reloads.
            get { return _edpl.ED.HasAnyItems(); }
        }

        public String ShowDistributedText { get; private set; }
        public String EachUserWillReceiveText { get; private set; }
        public String ItemsPricedBy { get; private set; }
        public String ItemTotalCost { get; private set; }

        public int ItemCount { get; private set; }

        public bool IsItemSelected { get; set; }

        /// <summary>
        /// The setter refreshes the per-user estimate text, because switching between all visible
        /// items and only the selected items changes the count being divided.
        /// </summary>
        public bool DivideAll
        {
            get { return _divideAll; }
            set
            {
                _divideAll = value;
                SetEachUserWillReceiveText();
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        public double HideUnderAmount { get; set; }

        public Action Finished { get; set; }
        #endregion Public Properties

        #region Public Methods
        public void OpenUsersSmartListExecute()
        {
        }

        public GlobalViewModel.UserResourceViewModel GetUserResourceViewModel()
        {
            GlobalViewModel.UserResourceViewModel resourceViewModel = null;
            return resourceViewModel;
        }

        /// <summary>
        /// Each added object is cast to DistributeClaimItem, so the view must pass only such items.
        /// An item is added only if it is not already present, and a removal drops its first match.
        /// IsItemSelected is then recomputed before command states, because SendCommand depends on
        /// it.
        /// </summary>
        public void SelectedItemsChanged(IEnumerable<object> added, IEnumerable<object> removed)
        {
            if (added != null)
            {
                foreach (DistributeClaimItem item in added)
                {
                    if (!_selectedItems.Contains(item))
                    {
                        _selectedItems.Add(item);
                    }
                }
            }

            if (removed != null)
            {
                foreach (DistributeClaimItem item in removed)
                {
                    _selectedItems.Remove(item);
                }
            }

            IsItemSelected = _selectedItems.Any();

            SetCommandsEnabled();
        }

        /// <summary>
        /// Added users are appended as given. Removed users are matched by Code rather than by
        /// reference, and each removed row takes out only the first entry with that code.
        /// </summary>
        public void SelectedUsersChanged(IEnumerable<object> added, IEnumerable<object> removed)
        {
            if (added != null)
            {
                foreach (GlobalModel.UserRow selection in added)
                {
                    _selectedUsers.Add(selection);
                }
            }

            if (removed != null)
            {
                foreach (GlobalModel.UserRow selection in removed)
                {
                    // If the selection is removed use a for to find and remove
                    for (int i = 0; i < _selectedUsers.Count; i++)
                    {
                        if (selection.Code == _selectedUsers[i].Code)
                        {
                            _selectedUsers.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            SetEachUserWillReceiveText();
            SetCommandsEnabled();
        }

        /// <summary>
        /// Matches by user code, the same key used when removing selections.
        /// </summary>
        public bool IsSelected(string user)
        {
            return _selectedUsers.Any(row => user == row.Code);
        }

        public void ResetSelectedUsers()
        {
            _selectedUsers.Clear();
            SetEachUserWillReceiveText();
            SetCommandsEnabled();
        }

        public void ClearItems()
        {
            Items.Clear();
        }

        /// <summary>
        /// Runs the Finished callback and then drops it, so a second cleanup of this instance does
        /// not invoke it again.
        /// </summary>
        public override void CleanUpMemory()
        {
            SysAction.RunAction(Finished);
            Finished = null;

            base.CleanUpMemory();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Send, divide and reclaim start disabled; SetCommandsEnabled turns them on once the
        /// selections allow it.
        /// </summary>
        private void SetUpRelayCommands()
        {
            OpenUsersSmartList = new RelayCommand(OpenUsersSmartListExecute);
            SendCommand = new RelayCommand<IEnumerable<object>>(OnSendExecute) { IsEnabled = false };
            DivideEvenlyCommand = new RelayCommand(OnDivideEvenlyExecute) { IsEnabled = false };
            ShowDistributedCommand = new RelayCommand(OnShowDistributedExecute);
            HideUnderCommand = new RelayCommand(OnHideUnderExecute);
            ReclaimCommand = new RelayCommand(OnReclaimExecute) { IsEnabled = false };
        }

        [NotNull]
        private DistributeClaimItem GetDistributeClaimItem([NotNull]TransferItemDoc trItem, [NotNull] string groupDesc, [NotNull] int id)
        {
            return new DistributeClaimItem(EstimateData, _epc, _extPrice, trItem, groupDesc, id);
        }

        /// <summary>
        /// The selector wraps back to zero before it reaches the final palette entry. For example,
        /// with 13 colors the selector runs 0 to 11 and then restarts, so the thirteenth brush is
        /// not used. Colors follow the list's creation order, not the sorted chart order, so a user
        /// keeps the same brush in all three charts.
        /// </summary>
        private void AssignColors([NotNull] IEnumerable<EstimatePricedByItem> items)
        {
            int selector = 0;

            foreach (EstimatePricedByItem item in items)
            {
                if (selector == _colors.Length - 1) selector = 0;
                item.FillColor = new SolidColorBrush(_colors[selector++]);
            }
        }

        /// <summary>
        /// Clears all lists and the item count, then visits groups breadth-first using a queue that
        /// starts at the root group. Within each group, items are read before its subgroups are
        /// queued. Each qualifying line is added to _allItems, passed through ApplyFilters, and
        /// tallied per user. The charts are filled only when at least one user was tallied.
        /// </summary>
        private void GetDistributeClaimItems()
        {
            IsBusy = true;
            Items.Clear();
            _allItems.Clear();
            ItemCount = 0;

            ChartClaimOwnership.Clear();
            ChartPricedByLines.Clear();
            ChartPricedByValue.Clear();

            var pricedByList = new List<EstimatePricedByItem>();
            var queue = new Queue<GroupingDoc>();
            queue.Enqueue(EstimateData.RootGroup);
            string projCode = EstimateData.Info.ProjCode;

            while (queue.Count > 0)
            {
                GroupingDoc group = queue.Dequeue();
                ItemsDoc items = group.Items;
                ItemDoc item;
                if (items.GetFirst(out item))
                {
                    do
                    {
                        // Every item is converted to a transfer item first, because the type and
                        // contents checks below are made on the transfer item.
                        TransferItemDoc transferItem = TransferItemDoc.Create();
                        transferItem.GetFromLinObj(EstimateData, item, null, ItemFlags.Basic);

                        // Path assumes any item that is not a line item is an equpment or a material item. Since we only need line items, move on.

                        string groupDescription = string.IsNullOrEmpty(group.Desc) ? group.Code : group.Desc;
                        if (string.IsNullOrEmpty(groupDescription) && group.ID == EstimateData.RootGroup.ID) groupDescription = projCode;

                        if (transferItem.Type == Jalterel.Core.Project.TransferItemType.Item && transferItem.IsContentsItem(EstimateData.Xm8State))
                        {
                            DistributeClaimItem distItem = GetDistributeClaimItem(transferItem, groupDescription, item.ID);
                            _allItems.Add(distItem);

                            ApplyFilters(distItem);

                            string owner = transferItem.Owner;
                            string lastPriced = transferItem.LastPriceModifiedUser;

                            // An entry is created for the owner and, when present, for the last
                            // pricing user, so both lookups with First below always find a match.
                            if (pricedByList.All(itm => itm.UserID != owner))
                            {
                                var itm = new EstimatePricedByItem { UserID = owner };
                                pricedByList.Add(itm);
                            }

                            if (!string.IsNullOrEmpty(lastPriced))
                            {
                                if (pricedByList.All(itm => itm.UserID != lastPriced))
                                {
                                    var itm = new EstimatePricedByItem { UserID = lastPriced };
                                    pricedByList.Add(itm);
                                }
                            }

                            // Ownership always counts for the owner. Lines-priced and value go to
                            // the last pricing user, or to the owner if nobody has priced the
                            // line. For example, a 50.00 line owned by A and last priced by B
                            // gives A one owned line and B one priced line worth 50.00.
                            EstimatePricedByItem priced = pricedByList.First(itm => itm.UserID == owner);
                            priced.ClaimOwnershipNum++;

                            if (string.IsNullOrEmpty(lastPriced))
                            {
                                priced.NumLinesPriced++;
                                priced.TotalValuePriced += distItem.GetRCV();
                            }
                            else
                            {
                                priced = pricedByList.First(itm => itm.UserID == lastPriced);
                                priced.NumLinesPriced++;
                                priced.TotalValuePriced += distItem.GetRCV();
                            }
                        }

                    } while (items.GetNext(ref item));
                }

                GroupingDoc subGroup;
                if (group.GetFirst(out subGroup))
                {
                    do
                    {
                        queue.Enqueue(subGroup);
                    } while (group.GetNext(ref subGroup));

                }
            }

            // Each chart keeps only users with a positive figure for its measure and sorts them
            // descending. A user who only priced lines therefore appears in the priced charts but
            // not in the ownership chart.
            if (pricedByList.Any())
            {
                // Chart data lists
                var pricedByOwner = new List<EstimatePricedByItem>();
                var pricedByUser = new List<EstimatePricedByItem>();
                var pricedByValue = new List<EstimatePricedByItem>();

                double itemCost = default(double);
                foreach (EstimatePricedByItem pricedByItem in pricedByList)
                {
                    if (pricedByItem.ClaimOwnershipNum > 0)
                    {
                        pricedByOwner.Add(pricedByItem);
                        // ItemCount sums the ownership counts, which gives one per contents line,
                        // because each line has exactly one owner.
                        ItemCount += pricedByItem.ClaimOwnershipNum;
                    }

                    if (pricedByItem.NumLinesPriced > 0)
                        pricedByUser.Add(pricedByItem);

                    if (pricedByItem.TotalValuePriced > 0)
                        pricedByValue.Add(pricedByItem);

                    // The total cost adds every user's priced value. Since each line's value is
                    // credited to exactly one user, this equals the sum of all line values.
                    itemCost += pricedByItem.TotalValuePriced;
                }

                ItemTotalCost = SysString.FormatCurrency(itemCost, 2);
                ChartClaimOwnership.AddRange(pricedByOwner.OrderByDescending(item => item.ClaimOwnershipNum));
                ChartPricedByLines.AddRange(pricedByUser.OrderByDescending(item => item.NumLinesPriced));
                ChartPricedByValue.AddRange(pricedByValue.OrderByDescending(item => item.TotalValuePriced));

                AssignColors(pricedByList);
            }

            IsBusy = false;
        }

        private void SetShowDistributedText()
        {
            ShowDistributedText = _showAll ? RS.EWD2_HIDE_DISTRIBUTED_ITEMS : RS.EWD2_SHOW_DISTRIBUTED_ITEMS;
            OnChange(() => ShowDistributedText);
        }

        /// <summary>
        /// With no users selected the text shows 0. Otherwise it uses integer division of the
        /// visible item count (when DivideAll is on) or the selected item count by the number of
        /// users, raised to at least 1. For example, 7 items over 3 users shows 2, and 2 items over
        /// 3 users shows 1.
        /// </summary>
        private void SetEachUserWillReceiveText()
        {
            int eachUserWillReceive = 0;

            if (_selectedUsers.Count != 0)
            {
                if (DivideAll)
                    eachUserWillReceive = Items.Count / _selectedUsers.Count;
                else
                    eachUserWillReceive = _selectedItems.Count / _selectedUsers.Count;

                if (eachUserWillReceive == 0) eachUserWillReceive = 1;
            }

            EachUserWillReceiveText = RS.EWD2_EACH_USER_WILL_RECEIVE_APPROXIMATELY_0_ITEMS(eachUserWillReceive);
            OnChange(() => EachUserWillReceiveText);
        }

        /// <summary>
        /// After the task is created, the other views of the estimate are told to refresh. With
        /// close set, control passes to FinishWithViewModel. Otherwise the data is reloaded so that
        /// ownership changes show up, and the busy flag is cleared.
        /// </summary>
        private void DoCreatePricingTask(PricingTaskRequest request, bool close)
        {
            IsBusy = true;
            PricingTaskManager.CreatePricingTask(_edpl, request);

            EstimateMessenger.GetMessenger(EstimateData).Send(new XCRefreshMessage(true));

            if (close)
            {
                FinishWithViewModel(null);
            }
            else
            {
                GetDistributeClaimItems();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Send needs at least one item and a single target user. Divide needs at least one
        /// selected user. Reclaim has its own rule in IsReclaimEnabled.
        /// </summary>
        private void SetCommandsEnabled()
        {
            SendCommand.IsEnabled = IsItemSelected && SelectedUser != null;
            DivideEvenlyCommand.IsEnabled = _selectedUsers.Any();
            ReclaimCommand.IsEnabled = IsReclaimEnabled();
        }

        private bool IsReclaimEnabled()
        {
            // Reclaim is allowed only when some selected item is owned by someone other than the
            // current user and the estimate is not in a read-only state.
            return _selectedItems.Any(item => item.Owner != EstimateData.Info.User) && !EstimateData.IsReadOnlyStatus();
        }

        #endregion Private Methods

        #region Command Handlers

        /// <summary>
        /// All selected item ids go to SelectedUser in one task. If every selected item is already
        /// owned by that user, a warning is sent and no task is created. An empty selection also
        /// reaches the warning, because the flag stays true when the loop does not run.
        /// </summary>
        private void OnSendExecute(IEnumerable<object> selections)
        {
            var request = new PricingTask
                {
                    User = SelectedUser.Code,
                    UserEmail = SelectedUser.Email
                };
            var itemIds = new List<int>();
            bool allItemsAlreadyAssignedToUser = true;

            foreach (DistributeClaimItem item in _selectedItems)
            {
                itemIds.Add(item.ID);

                if (item.Owner != request.User)
                    allItemsAlreadyAssignedToUser = false;
            }

            request.ItemIds = itemIds.ToArray();

            if (allItemsAlreadyAssignedToUser)
            {
                SendWarning(RS.EWD2_ALL_ITEMS_ALREADY_DISTRIBUTED_TO_SELECTED_USER);
                return;
            }

            var req = PricingTaskRequest.CreateDistributionTask(EstimateData.Info.ProfileCode, EstimateData.Info.ProjCode, EstimateData.Xm8State.CompanyType);
            req.AddPricingTask(request);

            DoCreatePricingTask(req, false);
        }

        /// <summary>
        /// Items are taken from the visible list when DivideAll is set, otherwise from the
        /// selection. The screen is closed afterwards, unlike a single send.
        /// </summary>
        private void OnDivideEvenlyExecute()
        {
            if (_selectedUsers.Any())
            {
                int numUsers = _selectedUsers.Count;
                int numItems = DivideAll ? Items.Count : _selectedItems.Count;
                if (numItems == 0) return;

                var req = PricingTaskRequest.CreateDistributionTask(EstimateData.Info.ProfileCode, EstimateData.Info.ProjCode, EstimateData.Xm8State.CompanyType);

                // With more users than items, item i goes to user i, and the users past the item
                // count receive no task.
                if (numUsers > numItems)
                {
                    for (int i = 0; i < numItems; i++)
                    {
                        var request = new PricingTask
                            {
                                ItemIds = DivideAll ? new[] { Items[i].ID } : new[] { _selectedItems[i].ID },
                                User = _selectedUsers[i].Code,
                                UserEmail = _selectedUsers[i].Email
                            };

                        req.AddPricingTask(request);
                    }
                }
                else if (numUsers > 0)
                {
                    // Consecutive blocks go to each user in selection order, and the remainder is
                    // added to the last user only. For example, 7 items over 3 users gives
                    // itemsPerUser 2 and extraItems 1, so ranges 0-1, 2-3 and 4-6. The start index
                    // is computed before the remainder is added, so the last block still begins
                    // right after the previous one.
                    int itemsPerUser = numItems / numUsers;
                    int extraItems = numItems % numUsers;

                    for (int i = 0; i < _selectedUsers.Count; i++)
                    {
                        var itemIds = new List<int>();
                        int start = i * itemsPerUser;

                        if (i + 1 == _selectedUsers.Count)
                            itemsPerUser += extraItems;

                        int iMax = start + itemsPerUser;
                        for (int j = start; j < iMax; j++)
                        {
                            if (DivideAll)
                                itemIds.Add(Items[j].ID);
                            else
                                itemIds.Add(_selectedItems[j].ID);
                        }

                        var request = new PricingTask
                            {
                                User = _selectedUsers[i].Code,
                                UserEmail = _selectedUsers[i].Email,
                                ItemIds = itemIds.ToArray()
                            };

                        req.AddPricingTask(request);
                    }
                }

                DoCreatePricingTask(req, true);
            }
        }

        /// <summary>
        /// Toggles between showing every line and only undistributed ones, then rebuilds Items and
        /// updates the button text to the opposite action.
        /// </summary>
        private void OnShowDistributedExecute()
        {
            _showAll = !_showAll;

            FilterItems();
            SetShowDistributedText();
        }

        /// <summary>
        /// Toggles the amount filter; the threshold is whatever HideUnderAmount holds when
        /// FilterItems runs.
        /// </summary>
        private void OnHideUnderExecute()
        {
            _hideUnder = !_hideUnder;
            FilterItems();
        }

        /// <summary>
        /// On success the estimate is reloaded and then LoadChartGrid runs. If a chart user is
        /// still chosen, Items shows that user's lines rather than the filtered list. The busy flag
        /// is cleared whether or not the reclaim succeeds.
        /// </summary>
        private void OnReclaimExecute()
        {
            IsBusy = true;
            List<int> ids = _selectedItems.Select(item => item.ID).ToList();

            if (PricingTaskManager.ReclaimItems(_edpl, ids))
            {
                EstimateMessenger.GetMessenger(EstimateData).Send(new XCRefreshMessage(true));
                GetDistributeClaimItems();
                LoadChartGrid();
            }

            IsBusy = false;
        }

        #endregion Command Handlers

        #region Filter Data

        /// <summary>
        /// Items is rebuilt from _allItems in load order, so changing a filter never needs the
        /// estimate again.
        /// </summary>
        public void FilterItems()
        {
            Items.Clear();
            foreach (DistributeClaimItem item in _allItems)
            {
                ApplyFilters(item);
            }
        }

        /// <summary>
        /// The two flags give four views: all lines; all lines passing the amount test;
        /// undistributed lines; undistributed lines passing the amount test. The final branch is
        /// reached only when _showAll is off and _hideUnder is on. A failed amount test in the
        /// second case adds nothing, because the else-if chain is then skipped.
        /// </summary>
        private void ApplyFilters(DistributeClaimItem item)
        {
            // All Or All <$100
            if (_showAll && !_hideUnder)
            {
                Items.Add(item);
                return;
            }

            // All <$100
            if (_showAll && _hideUnder)
            {
                if (AmountFilter(item))
                {
                    Items.Add(item);
                    return;
                }
            }
            // Show Non-Distributed
            else if (!_showAll && !_hideUnder)
            {
                if (DistributedFilter(item))
                {
                    Items.Add(item);
                    return;
                }
            }

            // Show Non-Distributed <$100
            else if (DistributedFilter(item) && AmountFilter(item))
            {
                Items.Add(item);
            }
        }

        private bool DistributedFilter(DistributeClaimItem item)
        {
            return !item.Distributed;
        }

        /// <summary>
        /// The item passes only when CompareDoubles places HideUnderAmount below the item's RCV.
        /// </summary>
        private bool AmountFilter(DistributeClaimItem item)
        {
            return SysMath.CompareDoubles(HideUnderAmount, item.GetRCV()) < 0;
        }

        #endregion Filter Data

        #region Chart Data

        private enum FilterType
        {
            All,
            OwnedBy,
            PricedBy
        }

        private void SetChartFilter(bool ownership)
        {
            _filter = ownership ? FilterType.OwnedBy : FilterType.PricedBy;
        }

        private void SetChartUser(EstimatePricedByItem user)
        {
            _user = user;
        }

        /// <summary>
        /// Does nothing until a chart user has been chosen. The priced-by test mirrors the tally in
        /// GetDistributeClaimItems, where a line nobody priced counts for its owner. After this
        /// runs, Items replaces the filtered list until FilterItems runs again.
        /// </summary>
        private void LoadChartGrid()
        {
            if (_user != null)
            {
                string user = _user.UserID;
                Items.Clear();

                foreach (DistributeClaimItem item in _allItems)
                {
                    switch (_filter)
                    {
                        case FilterType.OwnedBy:
                            if (item.Owner == user)
                                Items.Add(item);

                            break;
                        case FilterType.PricedBy:
                            if (item.PricedBy == user || (string.IsNullOrEmpty(item.PricedBy) && item.Owner == user))
                                Items.Add(item);

                            break;
                    }
                }

                ItemsPricedBy = _filter == FilterType.OwnedBy ? RS.ITEMS_OWNED_BY_0(user) : RS.ITEMS_PRICED_BY_0(user);
                OnChange(() => ItemsPricedBy);
            }
        }

        /// <summary>
        /// Only the first element of the added list is used, cast to EstimatePricedByItem. The
        /// ownership flag selects which chart the click came from.
        /// </summary>
        public void SetChartGrid(IList added, bool ownership)
        {
            if (added != null)
            {
                SetChartFilter(ownership);
                SetChartUser((EstimatePricedByItem)added[0]);
                LoadChartGrid();
            }
        }

        #endregion Chart Data
    }
}
