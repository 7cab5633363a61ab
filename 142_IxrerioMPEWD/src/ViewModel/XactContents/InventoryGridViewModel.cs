/*
 * Backs an editable grid of estimate line items. Refresh builds InventoryGridRow objects from the
 * estimate's marked groups, and the grid keeps an "add row" at the end or at an insert point.
 * Relay commands for clipboard, formatting, tags, notes, check boxes, search and replace all act
 * on SelectedRows. Edits go back to EstData through the EDPL, LIN_ and LinUtil calls, and then
 * only the affected IDs are refreshed. SetSelectedRows is the hub of the shared state: it replaces
 * SelectedRows, clears the cached selection values and recomputes which commands are enabled. Full
 * refreshes and sorts build rows on the default scheduler and finish on the UI scheduler captured
 * in the constructor, so the view model has to be constructed on the thread whose dispatcher later
 * updates should use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter;
using RS = Ixrerio.Data.Res.RS;
using CoreRS = Core.Data.Res.RS;
using ItemType = Core.Data.Estimation.ItemType;
using ProjItemType = Ixrerio.Data.ProjDoc.ItemType;
using PLItemDoc = Ixrerio.Data.PLDoc.ItemDoc;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    /// Dialogs, questions and warnings are never shown here. The class raises events or calls
    /// Action properties, and continues in the callbacks the view hands back.
    /// </summary>
    public class InventoryGridViewModel : ViewModelBase, VelroFenContentsSelectedItemProvider
    {
        /// <summary>
        /// Selection size above which bulk work is batched: deletes suppress Rows notifications and
        /// row modifications send a busy cursor message. For example, 11 selected rows trips it and
        /// 10 do not.
        /// </summary>
        private const int MODIFY_ITEM_THRESHOLD = 10;
        /// <summary>
        /// Negative marker for _addRowIndex meaning the add row is not in Rows. RemoveAddRow
        /// ignores it, and GetTotalItems then counts no add row.
        /// </summary>
        private const int ADD_ROW_DEFAULT = -2;

        /// <summary>
        /// Menu caption for the skip-pricing toggle. RefreshCommands sets it to the mark-as-priced
        /// text when every selected row is already skipped.
        /// </summary>
        [NotNull]
        private string _skipPricingHeader;
        [NotNull]
        private string _boldHeader;
        [NotNull]
        private string _underlineHeader;
        /// <summary>
        /// The three "all selected" flags are written by RefreshCommands from
        /// InventorySelectedRowState. The bold, underline and skip-pricing handlers invert them to
        /// choose between setting and clearing.
        /// </summary>
        private bool _allSelectedItemsAreBold;
        private bool _allSelectedItemsAreUnderlined;
        private bool _allSelectedItemsAreSkipped;
        /// <summary>
        /// Captured in the constructor. ExecuteOnUIThread and OnChange marshal to it, and it is
        /// handed to rows, the clipboard and presenters.
        /// </summary>
        private readonly Dispatcher _currentDispatcher;
        /// <summary>
        /// Background scheduler used to rebuild or re-sort Rows without blocking the UI.
        /// </summary>
        private readonly TaskScheduler _defaultTaskScheduler;
        /// <summary>
        /// UI scheduler that runs the continuations of Refresh, Sort and AddSearchResultItem.
        /// FromCurrentSynchronizationContext needs a synchronization context on the constructing
        /// thread.
        /// </summary>
        private readonly TaskScheduler _uiTaskScheduler;
        private bool _isReadOnly;
        /// <summary>
        /// Depreciation list for the category being edited. RefreshLifeExpectancyList replaces it
        /// asynchronously, and the getter creates an empty list on first read.
        /// </summary>
        private List<LifeExpectancyItem> _lifeExpectancyItems;
        private List<UseItem> _useItems;
        private bool _gridBusy;
        /// <summary>
        /// Single source of estimate state. EdPl and EstData are read through it, and edits and
        /// replacements use its OldTransferItem, TransferItem, GroupMarks and note helpers.
        /// </summary>
        [NotNull]
        private LineItemData _lineItemData;
        /// <summary>
        /// Shared by every row created afterwards. It is rebuilt on tax-rate or price-list
        /// messages, but existing rows keep the instance they were given until they are rebuilt by
        /// a refresh.
        /// </summary>
        [NotNull]
        private ProjExtendedPriceCalculator _priceCalculator;
        /// <summary>
        /// Position of the add row inside Rows, or ADD_ROW_DEFAULT. RemoveRow, RefreshLineItem,
        /// InsertAddRow, Refresh and Sort each adjust it so that it keeps pointing at the add row.
        /// </summary>
        private int _addRowIndex;
        /// <summary>
        /// True after Sort applies a direction, and cleared by a full Refresh. While set, drag-drop
        /// is off, paste goes to the bottom, and new items follow the group's last item instead of
        /// the row above the add row.
        /// </summary>
        private bool _isSorted;
        private SalvageRetentionPresenter _salvageRetentionPresenter;
        /// <summary>
        /// Dirty flags for the two cached selection values below. ClearSelectionCacheFlags sets
        /// both on every selection or read-only change.
        /// </summary>
        private bool _changedSelection;
        private bool _changedSelectedItemIDs;
        private bool _notReadOnlyAndItemsSelectedCache;
        private IDRefList _selectedItemIDsCache;
        /// <summary>
        /// Searches still running, as (cleaned search string, row ID) pairs. DoSearchComplete locks
        /// it while removing finished entries.
        /// </summary>
        [CanBeNull]
        private List<Tuple<string, int>> _searchComplete;
        [CanBeNull]
        private IPlAutoSuggest _plSuggest;
        [CanBeNull]
        private MILSuggest _milSuggest;
        private bool _enableSearch;
        /// <summary>
        /// Restore-point label used when a search result replaces a row. It is read from Xm8State
        /// in the constructor, and RS.XACTCONTENTS is used when it is null.
        /// </summary>
        private string _replaceMILText;

    #region menu logic properties

        [NotNull]
        public RelayCommand GoToLineNumberCommand { get; private set; }

        [NotNull]
        public RelayCommand DeleteCommand { get; private set; }

        [NotNull]
        public RelayCommand InsertCommand { get; private set; }

        [NotNull]
        public RelayCommand SelectAllCommand { get; private set; }

        [NotNull]
        public RelayCommand DeselectAllCommand { get; private set; }

        [NotNull]
        public RelayCommand FindCommand { get; private set; }

        /// <summary>
        /// Invoked by FindCommand, so the view decides how the find box appears.
        /// </summary>
        [CanBeNull]
        public Action ShowFind { get; set; }

        [NotNull]
        public RelayCommand CutCommand { get; private set; }

        [NotNull]
        public RelayCommand CopyCommand { get; private set; }

        [NotNull]
        public RelayCommand PasteCommand { get; private set; }

        [NotNull]
        public RelayCommand BoldCommand { get; private set; }

        [NotNull]
        public RelayCommand UnderlineCommand { get; private set; }

        [NotNull]
        public RelayCommand SkipPricingCommand { get; private set; }

        [NotNull]
        public RelayCommand ReclaimItemsCommand { get; private set; }

        [NotNull]
        public RelayCommand ShowItemInformationCommand { get; private set; }

        [NotNull]
        public RelayCommand AttachItemInformationNoteCommand { get; private set; }

        /// <summary>
        /// Takes the row as a parameter so a cell can open attachments for a row other than the
        /// selected one. A null parameter falls back to the first selected row.
        /// </summary>
        [NotNull]
        public RelayCommand<InventoryGridRow> ShowLineItemAttachmentsCommand { get; private set; }

        [NotNull]
        public RelayCommand RemoveOrigDescription { get; private set; }

        public event Action<ItemFeatureComparisonViewModel> ShowFeatureComparisonForm;
        public event Action<ItemDefGraphicFormPresenter> ShowItemDefinitionFeatureForm;

        public event Action<NotesEditorPresenter> ShowLineItemAttachments;

        [NotNull]
        public RelayCommand SaveMacroCommand { get; private set; }

        [NotNull]
        public RelayCommand RetrieveMacroCommand { get; private set; }

        [NotNull]
        public RelayCommand GlobalChangesCommand { get; private set; }

        [NotNull]
        public RelayCommand DuplicateAndModifyCommand { get; private set; }

        [NotNull]
        public RelayCommand RetrieveScopeCommand { get; private set; }

        [NotNull]
        public RelayCommand<StatusColorEnum> ToggleStatusIndicatorCommand { get; private set; }

        [NotNull]
        public RelayCommand TagsCommand { get; private set; }

        [NotNull]
        public RelayCommand SearchCommand { get; private set; }

    #endregion

    #region menu commands

    public event Action<List<int>> SaveMacro;
    public event Action RetrieveMacro;
    public event Action<GlobalChangesPresenter> ShowGlobalChangesView;
    public event Action<GroupingTreePresenter> ShowGroupingTree;

    /// <summary>
    /// Called by TagsCommand with the presenter built for the first selected row. When unset,
    /// TagsCommand does nothing.
    /// </summary>
    [NotNull]
    public Action<TagPaneDialogPresenter> PresentTagDialog { get; set; }

    #endregion

        public event Action ItemsReclaimed;

        public event Action SelectAllMenuItemClicked;

        /// <summary>
        /// Set by the view to record keyboard navigation. Nothing in this class reads it.
        /// </summary>
        public bool ArrowKeyUsedToNavigate { get; set; }

        [CanBeNull]
        public object HomeColumn { get; set; }

        /// <summary>
        /// Always assigned by RefreshCommands, which strips every '&amp;' from the resource text.
        /// </summary>
        [NotNull]
        public string SkipPricingHeader
        {
            get { return _skipPricingHeader; }
            set
            {
                _skipPricingHeader = value;
                OnChange(() => SkipPricingHeader);
            }
        }

        [NotNull]
        public string BoldHeader
        {
            get { return _boldHeader; }
            set
            {
                _boldHeader = value;
                OnChange(() => BoldHeader);
            }
        }

        [NotNull]
        public string UnderlineHeader
        {
            get { return _underlineHeader; }
            set
            {
                _underlineHeader = value;
                OnChange(() => UnderlineHeader);
            }
        }

        /// <summary>
        /// The change notification is raised only on an actual change. ChangedSelection raises it
        /// unconditionally after every selection change.
        /// </summary>
        public bool AllSelectedItemsAreBold
        {
            get { return _allSelectedItemsAreBold; }
            set
            {
                if (_allSelectedItemsAreBold != value)
                {
                    _allSelectedItemsAreBold = value;
                    OnChange(() => AllSelectedItemsAreBold);
                }
            }
        }

        public bool AllSelectedItemsAreUnderlined
        {
            get { return _allSelectedItemsAreUnderlined; }
            set
            {
                if (_allSelectedItemsAreUnderlined != value)
                {
                    _allSelectedItemsAreUnderlined = value;
                    OnChange(() => AllSelectedItemsAreUnderlined);
                }
            }
        }

        public bool AllSelectedItemsAreSkipped
        {
            get { return _allSelectedItemsAreSkipped; }
            set
            {
                if (_allSelectedItemsAreSkipped != value)
                {
                    _allSelectedItemsAreSkipped = value;
                    OnChange(() => AllSelectedItemsAreSkipped);
                }
            }
        }

        #region InventoryGridViewModel Column Collections
        [NotNull]
        public RelayCommand CheckSelectedItemsCommand { get; private set; }
        [NotNull]
        public RelayCommand CheckAllItemsInEstimateCommand { get; private set; }
        /// <summary>
        /// Tri-state header check box. Setting true or false pushes that value onto every modify
        /// row in Rows, and a null value is pushed as unchecked. SetCheckedOnRows then recounts, so
        /// the value read back can differ from the one set: for example, setting true when Rows has
        /// no modify rows reads back false.
        /// </summary>
        [CanBeNull]
        public bool? IsHeaderChecked
        {
            get => _isHeaderChecked;
            set
            {
                if (_isHeaderChecked != value)
                {
                    _isHeaderChecked = value;
                    // A null header state pushes false onto the rows.
                    bool isChecked = _isHeaderChecked != null && (bool)_isHeaderChecked;
                    SetCheckedOnRows(Rows, isChecked);
                    this.OnChange(() => IsHeaderChecked);
                }
            }
        }

        private bool? _isHeaderChecked = false;

        [NotNull]
        public string CheckSelectedItemsText
        {
            get
            {
                // the valid rows have IsChecked = true
                bool allRowsAreChecked = SelectedRows.Count > 0 && SelectedRows.All(row => row.IsChecked && row.IsModifyRow);
                return allRowsAreChecked ? RS.EWD2_UNCHECK_SELECTED_ITEMS : RS.EWD2_CHECK_SELECTED_ITEMS;
            }
        }
        [NotNull]
        public string CheckAllItemsInEstimateText => RS.EWD2_CHECK_ALL_ITEMS_IN_ESTIMATE;

        /// <summary>
        /// Adds the RefItemID of every TransferItemType.Item entry in the estimate to the list
        /// returned by EstData.SelectedEstimateItems. A full Refresh then rebuilds the rows so they
        /// reflect the list.
        /// </summary>
        private void CheckAllItemsInEstimate()
        {
            IDRefList checkedItems = EstData.SelectedEstimateItems;
            IEnumerable<TransferItemDoc> items = EstData.GetAllItems();
            foreach (TransferItemDoc item in items)
            {
                if (item.Type == Jalterel.Core.Project.TransferItemType.Item)
                {
                    checkedItems.Add(item.RefItemID);
                }
            }
            Refresh();
        }

        private void CheckSelectedItems()
        {
            // Unchecks when every selected row is a checked modify row, and otherwise checks them
            // all. With an empty selection All returns true, so isChecked is false, but no rows
            // change.
            bool isChecked = !SelectedRows.All(row => row.IsChecked && row.IsModifyRow);
            SetCheckedOnRows(SelectedRows, isChecked);
        }

        private void SetCheckedOnRows(IEnumerable<InventoryGridRow> rows, bool isChecked)
        {
            // Unsubscribes during the loop so CheckedItemMessage traffic raised while rows change
            // does not recount Rows once per row. The handler is re-registered afterwards and the
            // header is recounted once.
            Messenger.Unregister<CheckedItemMessage>(this, HandleCheckedItemMessage);
            // Rows that are not modify rows, such as the add row, never take the checked state.
            foreach (InventoryGridRow row in rows.Where(row => row.IsModifyRow))
            {
                row.IsChecked = isChecked;
            }
            Messenger.Register<CheckedItemMessage>(this, HandleCheckedItemMessage);
            RefreshIsHeaderChecked();
        }

        private void HandleCheckedItemMessage(CheckedItemMessage checkedItemMessage)
        {
            RefreshIsHeaderChecked();
        }

        /// <summary>
        /// Recomputes the header state from Rows without going through the IsHeaderChecked setter,
        /// so no values are pushed back onto rows.
        /// </summary>
        private void RefreshIsHeaderChecked()
        {
            int checkedCount = 0;
            int modifyRowCount = 0;
            foreach (InventoryGridRow row in Rows)
            {
                if (row.IsModifyRow)
                {
                    modifyRowCount++;
                }
                // Checked rows are counted whether or not they are modify rows, while the total
                // only counts modify rows.
                if (row.IsChecked)
                {
                    checkedCount++;
                }
            }

            // For example, 3 modify rows with 3 checked gives true, 0 checked gives false, and 2
            // of 3 gives null (indeterminate).
            if (checkedCount > 0 && checkedCount == modifyRowCount)
            {
                _isHeaderChecked = true;
            }
            else if (checkedCount == 0)
            {
                _isHeaderChecked = false;
            }
            else
            {
                _isHeaderChecked = null;
            }
            this.OnChange(() => IsHeaderChecked);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Recomputed when the menu opens because AddItemInformationNoteEnabled queries the price
        /// list for each selected row.
        /// </summary>
        public void BeforeOpenContextMenu()
        {
            // Handles the case where the the contents are actionable, however the ItemNotes has the attachment.
            AttachItemInformationNoteCommand.IsEnabled = AddItemInformationNoteEnabled();
        }

        /// <summary>
        /// Must run before the constructor's ChangedSelection, because RefreshCommands writes
        /// IsEnabled on these commands. TagsCommand starts disabled until the first
        /// RefreshCommands.
        /// </summary>
        private void SetUpMenuCommands()
        {
            OrigDescriptionOpenCommand = new RelayCommand<InventoryGridRow>(OrigDescriptionOpen);
            ReorderRowsCommand = new RelayCommand<RowReorderEventArgs>(OnRowReorder);
            DeleteCommand = new RelayCommand(DeleteCommandHandler);
            FindCommand = new RelayCommand(FindCommandHandler);
            CutCommand = new RelayCommand(CutCommandHandler);
            CopyCommand = new RelayCommand(CopyCommandHandler);
            PasteCommand = new RelayCommand(PasteCommandHandler);
            BoldCommand = new RelayCommand(BoldCommandHandler);
            UnderlineCommand = new RelayCommand(UnderlineCommandHandler);
            SkipPricingCommand = new RelayCommand(SkipPricingCommandHandler);
            TagsCommand = new RelayCommand(TagsCommandHandler) { IsEnabled = false };
            ShowItemInformationCommand = new RelayCommand(ShowItemInformation);
            AttachItemInformationNoteCommand = new RelayCommand(AddItemInformationAsNote);
            ShowLineItemAttachmentsCommand = new RelayCommand<InventoryGridRow>(ShowLineItemAttachmentsHandler);
            RemoveOrigDescription = new RelayCommand(RemoveOrigDescriptionHandler);
            SaveMacroCommand = new RelayCommand(SaveMacroCommandHandler);
            RetrieveMacroCommand = new RelayCommand(RetrieveMacroCommandHandler);
            DuplicateAndModifyCommand = new RelayCommand(DuplicateAndModifyCommandHandler);
            SelectAllCommand = new RelayCommand(OnSelectAll);
            DeselectAllCommand = new RelayCommand(OnDeselectAll);
            RetrieveScopeCommand = new RelayCommand(RetrieveScopeCommandHandler);
            ToggleStatusIndicatorCommand = new RelayCommand<StatusColorEnum>(ToggleStatusIndicator);
            SearchCommand = new RelayCommand(SearchCommandHandler);
            InsertCommand = new RelayCommand(InsertCommandHandler);
            ReclaimItemsCommand = new RelayCommand(ReclaimItemsHandler);
            GlobalChangesCommand = new RelayCommand(GlobalChangesHandler);
            GoToLineNumberCommand = new RelayCommand(GoToLineNumberCommandHandler);
        }

        private void GoToLineNumberCommandHandler()
        {
            // Only broadcasts GoToShortcutMessage on the estimate's messenger. Whoever handles it
            // may answer with a GoToItemMessage, which HandleGoToItemMessage consumes.
            EstimateMessenger.GetMessenger(EdPl.ED).Send(new GoToShortcutMessage());
        }
        /// <summary>
        /// Nothing is deleted until the question callback answers yes. With no YesNoQuestion
        /// subscriber, AskYesNoQuestion answers false, so the command does nothing.
        /// </summary>
        private void DeleteCommandHandler()
        {
            // Uses the cached ID list. The add row never contributes an ID, so a selection holding
            // only the add row returns here.
            var selectedIds = GetSelectedItemIDs();
            if (selectedIds.Count == 0 || IsReadOnly)
            {
                return;
            }

            var question = selectedIds.Count == 1
                               ? CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM
                               : CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;

            AskYesNoQuestion(question, confirmed =>
                                            {
                                                if (confirmed)
                                                {
                                                    OnDeleteConfirmed(selectedIds);
                                                }
                                            });
        }

        /// <summary>
        /// Deletes the confirmed rows one by one and then moves the selection. A restore point is
        /// saved first so the whole batch can be undone as one step.
        /// </summary>
        private void OnDeleteConfirmed(IDRefList selectedIds)
        {
            // Above MODIFY_ITEM_THRESHOLD the grid is not notified of each removal. Notifications
            // resume after the loop.
            bool suppressNotifications = SelectedRows.Count > MODIFY_ITEM_THRESHOLD;
            if (suppressNotifications)
            {
                Rows.SuppressNotifications();
            }

            EdPl.SaveRestorePoint(RS.LIN_LIST_UNTO_DELETE);

            bool sentError = false;
            EstData estData = EstData;
            Busi.EDPL.EDPL edPl = EdPl;
            // Index of the first selected row, taken before any removal, so the selection can land
            // on the row that slides into that position.
            int selectedIndex = Rows.IndexOf(SelectedRows.First());
            var failedDeletions = new List<InventoryGridRow>();
            ItemDoc item;
            // Iterates a snapshot of the selection while RemoveRow changes Rows.
            foreach (InventoryGridRow row in SelectedRows.ToArray())
            {
                if (estData.Get(row.Id, out item))
                {
                    // Upgrade-note rows never reach LIN_DeleteItem here. Only one warning is sent
                    // per delete, the first time such a note has no parent or a parent outside the
                    // selected IDs.
                    if (item.ItemAutoCreated == ItemAutoCreatedType.NoteForUpgradeItem)
                    {
                        // we have an upgrade note that was never attached to an item
                        // if its parent item was added, we will allow the deletion to happen
                        // otherwise, we need to throw a message
                        ItemDoc parentItem;
                        if (!sentError && (!estData.LIN_GetParentItemOfAttachment(item, out parentItem) || !selectedIds.Contains(parentItem.ID)))
                        {
                            SendWarning(RS.CANNOT_DELETE_UPGRADE_NOTE);
                            sentError = true;
                        }
                    }
                    else if (edPl.LIN_DeleteItem(item.ID, false, false))
                    {
                        edPl.ED.Changed = true;
                        RemoveRow(row);
                    }
                    else
                    {
                        failedDeletions.Add(row);
                    }
                }
            }

            if (suppressNotifications)
            {
                Rows.StopSuppressingNotifications();
            }

            // put the selection back on something
            if (Rows.Count > 0 && failedDeletions.Count == 0)
            {
                selectedIndex = Math.Min(selectedIndex, Rows.Count - 1);

                SetSelectedRows(new[] { Rows[selectedIndex] });
            }
            else
            {
                SetSelectedRows(failedDeletions);
            }
        }

        /// <summary>
        /// Moves the add row to the position of the first selected row, so it sits just above that
        /// row. The add row is then selected and the view's AfterInsertAddRow hook runs.
        /// </summary>
        private void InsertCommandHandler()
        {
            InventoryGridRow selectedRow = SelectedRows.FirstOrDefault();
            if (selectedRow != null)
            {
                int insertIndex = Rows.IndexOf(selectedRow);
                InsertAddRow(insertIndex);
                SelectAddRow();
                SysAction.RunAction(AfterInsertAddRow);
            }
        }

        private void OnDeselectAll()
        {
            SetSelectedRows(new List<InventoryGridRow>());
        }

        private void OnSelectAll()
        {
            SysAction.RunAction(SelectAllMenuItemClicked);
        }

        public Action AfterInsertAddRow { get; set; }

    #region Find Command

        public Func<string, object, bool> RowMatchEvaluator
        {
            get { return RowIsMatch; }
        }
        /// <summary>
        /// Static matcher for the find box. Description, the display selector and Category are
        /// matched with CurrentCultureIgnoreCase. Age, Qty, ReportedCost and UnitCost are matched
        /// by a case-sensitive Contains on ToString and, for the two costs, on the current
        /// culture's currency format. For example, a UnitCost of 12.5 matches "$12" under an en-US
        /// culture through "$12.50". The add row and non-row objects never match.
        /// </summary>
        public static bool RowIsMatch(string searchString, object rowItem)
        {
            var row = rowItem as InventoryGridRow;
            if (row == null || row.IsAddRow)
            {
                return false;
            }
            if (row.Description.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) > -1)
            {
                return true;
            }
            if (row.Selector.DisplaySelector.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) > -1)
            {
                return true;
            }
            if (row.Category.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) > -1)
            {
                return true;
            }
            if (row.Age.ToString().Contains(searchString))
            {
                return true;
            }
            if (row.Qty.ToString().Contains(searchString))
            {
                return true;
            }
            if (row.ReportedCost.ToString().Contains(searchString))
            {
                return true;
            }
            if (String.Format("{0:c}", row.ReportedCost).Contains(searchString))
            {
                return true;
            }
            if (row.UnitCost.ToString().Contains(searchString))
            {
                return true;
            }
            if (String.Format("{0:c}", row.UnitCost).Contains(searchString))
            {
                return true;
            }
            return false;
        }

        private void FindCommandHandler()
        {
            SysAction.RunAction(ShowFind);
        }

    #endregion

        /// <summary>
        /// Cut and copy share SetClipboardItems. Only cut removes the items from the estimate.
        /// </summary>
        private void CutCommandHandler()
        {
            SetClipboardItems(true);
        }

        private void CopyCommandHandler()
        {
            SetClipboardItems(false);
        }

        /// <summary>
        /// Places the selected item(s) on the clipboard.  Cut will delete the selected items after placing it on the clipboard
        /// </summary>
        /// <param name="cut"></param>
        private void SetClipboardItems(bool cut)
        {
            // Places the selected items on the clipboard from a container built from the first
            // marked group and the selected IDs. It returns silently when nothing is selected or
            // the container cannot be built, and with a warning when the container holds an
            // upgrade note.
            TransferContainerDoc container;
            IDRefList selectedIds = GetSelectedItemIDs();
            if (selectedIds.Count == 0)
            {
                return;
            }
            Busi.EDPL.EDPL edpl = EdPl;
            EstData data = edpl.ED;
            bool containsUpgradeNote;
            // Only the first marked group is used as the source group for the copied container.
            if (!data.LIN_GetContainerOfItemsToCopy(data.EstItemsGroupMarks[0], selectedIds, out container, out containsUpgradeNote))
            {
                return;
            }
            if (containsUpgradeNote)
            {
                // we can not delete or copy items that contain upgrade notes
                // the upgrade notes can be in a distributed parent.
                // deleting the top level items but not the distributed parent, breaks the upgrade process
                SendWarning(cut ? RS.CANNOT_DELETE_UPGRADE_NOTE : RS.CANNOT_COPY_UPGRADE_NOTE);
                return;
            }
            // GridBusy stays set until the asynchronous clipboard write below finishes.
            GridBusy = true;

            // A cut removes the items from the estimate and the grid right away, before the
            // clipboard write has completed.
            if (cut)
            {
                foreach (var row in SelectedRows.ToArray())
                {
                    if (row != null)
                    {
                        int itemId = row.Id;
                        // The ID is dropped from the EDPL search hash before the item is deleted.
                        if (edpl.SearchIDHash.ContainsKey(itemId))
                        {
                            edpl.SearchIDHash.Remove(itemId);
                        }
                        if (edpl.LIN_DeleteItem(itemId, false, false))
                        {
                            RemoveRow(row);
                            EstData.Changed = true;
                        }
                    }
                }
            }

            // The container is converted with ConvertAwayFromXSSAsync first. The clipboard write
            // and the end of GridBusy happen only in its completion callback.
            EstData.ConvertAwayFromXSSAsync(container, () =>
                {
                    XactClipboard.SaveXactDocToClipboard(container, true, _currentDispatcher);
                    GridBusy = false;
                });
        }

        /// <summary>
        /// Removes a row and keeps _addRowIndex pointing at the add row. For example, with the add
        /// row at 5, removing row 2 moves it to 4, while removing row 7 leaves it at 5.
        /// RowAddRemoved is raised afterwards.
        /// </summary>
        private void RemoveRow(InventoryGridRow row)
        {
            int index = Rows.IndexOf(row);
            if (index < _addRowIndex)
            {
                _addRowIndex--;
            }
            Rows.RemoveAt(index);
            if (RowAddRemoved != null)
            {
                RowAddRemoved();
            }
        }

        /// <summary>
        /// Pastes in stages. The clipboard container is loaded and its currency checked, and its
        /// labor cost model is checked only when it carries no PLCode. Any failure ends with a
        /// warning, and a labor model mismatch always shows the fixed LCM message rather than the
        /// returned text.
        /// </summary>
        private void PasteCommandHandler()
        {
            var container = new TransferContainerDoc();
            if (!XactClipboard.LoadXactDocFromClipboard(container, true))
            {
                SendWarning(RS.LIN_LIST_WARN_PASTE_FAILED);
                return;
            }

            EstData estData = EstData;

            string message;
            if (!XactClipboard.IsCurrencyValidForPaste(estData.Xm8State.CurrencyInfo.Currencies, container.Currency, estData.Info.Currency, out message))
            {
                SendWarning(message);
                return;
            }

            if (string.IsNullOrEmpty(container.PLCode))
            {
                if (!XactClipboard.IsLaborMinimumValidForPaste(container.LaborCostModel, estData.Prm.LaborCostModel, out message, null, null))
                {
                    SendWarning(RS.LCM_DIFFERENT_CANNOT_COPY_ITEMS);
                    return;
                }
            }

            int selectedId;
            int pasteIndex = GetPasteIndex(out selectedId);

            // GetPasteIndex returns Rows.Count - 1 when the grid is sorted or no non-add row is
            // selected, and then the items are appended without asking. For example, with 10 rows
            // (the add row last) and the row at index 4 selected, pasteIndex is 3 and the user is
            // asked.
            if (pasteIndex == Rows.Count - 1)
            {
                // paste at the bottom
                PasteLineItemFromClipboard(container, selectedId, true);
            }
            else
            {
                // paste should be above or below selected item, prompt user
                var pasteQuestion = container.Items.ItemCount > 1
                                        ? RS.LIN_LIST_APPEND_LINE_ITEMS
                                        : RS.LIN_LIST_APPEND_LINE_ITEM;
                pasteQuestion = string.Format("{0}  {1}", pasteQuestion, RS.LIN_LIST_APPEND_NO_TO_PASTE);

                AskYesNoQuestionWithDefaultButton(pasteQuestion, yesOrNo =>
                                                {
                                                    PasteLineItemFromClipboard(container, selectedId, yesOrNo);
                                                }, false);
            }
        }

        /// <summary>
        /// Returns the index of the row above the first selected non-add row, and that row's ID as
        /// the item to paste after. A selection at the top gives index -1 and ID 0. A sorted grid
        /// or a selection without a real row gives the bottom index and ID -1.
        /// </summary>
        private int GetPasteIndex(out int selectedId)
        {
            // assume bottom
            int pasteIndex = Rows.Count - 1;
            selectedId = -1;
            if (!_isSorted)
            {
                InventoryGridRow row = SelectedRows.FirstOrDefault(r => !r.IsAddRow);
                if (row != null)
                {
                    pasteIndex = Rows.IndexOf(row) - 1;
                    if (pasteIndex < 0)
                    {
                        selectedId = 0; // paste at the very top case
                    }
                    else
                    {
                        InventoryGridRow previousRow = Rows.ElementAtOrDefault(pasteIndex);
                        if (previousRow != null)
                        {
                            selectedId = previousRow.Id;
                        }
                    }
                }
            }
            return pasteIndex;
        }

        /// <summary>
        /// Converts the container with ConvertToXSS first, then inserts with duplicate checking on.
        /// The completion selects the new rows and records an audit entry with the pasted count and
        /// the container's source estimate and user.
        /// </summary>
        private void PasteLineItemFromClipboard(TransferContainerDoc container, int itemID, bool pasteBottom)
        {
            EstData.ConvertToXSS(container);

            var insertData = GetLinUtilInsertData(container, itemID, true, true); 
            AddTransferItems(insertData, pasteBottom, newItems =>
                                                            {
                                                                SetSelectedRowsAfterPaste(newItems);
                                                                EstData.ProjectAuditTrail(AuditType.General, RS.AUDIT_PASTE_ITEMS(newItems.Count, container.EstName, container.UserName), container.Items.ItemCount.ToString(), container.EstName, container.UserName);
                                                            });
        }

        /// <summary>
        /// Used to insert new items into the Inventory Grid from any source (transferring, pasting, the new Search and Replace panel, etc)
        /// </summary>
        /// <param name="insertData"></param>
        /// <param name="appendToBottom"></param>
        /// <param name="complete"></param>
        /// <param name="retiredItem">When used from the search and replace panel, this is used to instantiate their new user interface</param>
        /// <param name="grpMarks">allow the caller to specify the grpMarks with which to add the items</param>
        private void AddTransferItems(LinUtilInsertData insertData, bool appendToBottom, Action<IDRefList> complete = null, 
            SearchResultItem retiredItem = null, GroupMarks grpMarks = null)
        {
            EstData.ProjectAuditTrail(AuditType.Miscellaneous, string.Empty);
            // Add default values for the group marks info by default
            if (grpMarks == null)
            {
                grpMarks = new GroupMarks();
                GroupMarks estMarks = EstData.EstItemsGroupMarks;
                grpMarks.Mark(estMarks.Count > 0 ? estMarks[0] : 0);
            }

            // Runs when LinUtil finishes inserting: the estimate is marked changed, the new IDs
            // are refreshed one by one, and the caller's completion gets the new ID list.
            Action<TransferContainerDoc, IDRefList> onDone = (trContainer, newItems) =>
                                                        {
                                                            EstData.Changed = true;

                                                            // send the new items to the front of the list
                                                            List<int> itemList = newItems.ToList();
                                                            // Refresh order matters because RefreshLineItem puts
                                                            // a new row in front of its next unattached
                                                            // sibling's row only if that row already exists. For
                                                            // example, new items A, B, C ahead of existing D are
                                                            // refreshed as C (before D), B (before C), then A
                                                            // (before B), keeping their order.
                                                            itemList.Reverse();
                                                            Refresh(itemList);

                                                            SysAction.RunAction(complete, newItems);
                                                        };
            // Points LinUtil's line-item dialog hook at this view model before each insert, so a
            // dialog raised during the insert comes back through ShowLineItemDialogView.
            LinUtil.ShowLinPadDialog = ShowLineItemDialogView;
                
            if (appendToBottom)
            {
                LinUtil.AppendTransferableItemsAsync(grpMarks, insertData, onDone);
            }
            else
            {
                
                LinUtil.InsertTransferableItemsAsync(grpMarks, insertData, onDone);
            }
        }

        public Action<LinDupPresenter> ShowDuplicateLineItemDialog;

        /// <summary>
        /// Builds the LinUtil request. isCopy true marks the source as FromPaste and false as
        /// XactCopy. A duplicate checker with the LIN_DC_LIN_OPTIONS options and this class's
        /// dialog hook is attached only when checkDuplicates is set. The preceding item ID is
        /// passed through as given; callers here pass 0, -1 or a row ID.
        /// </summary>
        private LinUtilInsertData GetLinUtilInsertData(TransferContainerDoc container, int itemID, bool isCopy, bool checkDuplicates)
        {
            LinDuplicateCheck duplicateChecker = null;
            if (checkDuplicates)
            {
                duplicateChecker = new LinDuplicateCheck(IntPtr.Zero, EdPl, Options.LIN_DC_LIN_OPTIONS)
                {
                    ShowLinDupView = ShowDuplicateLineItemDialog
                };
            }

            var insertData = new LinUtilInsertData
                {
                    Container = container,
                    Edpl = EdPl,
                    InsertSource = isCopy ? LinInsertSource.FromPaste : LinInsertSource.XactCopy,
                    ParentWin = IntPtr.Zero,
                    PLinDupChk = duplicateChecker,
                    PreceedingItemID = itemID,
                    SetEditPadToLast = true
                };

            return insertData;
        }

        /// <summary>
        /// Opens the line-item pad for a transfer item that LinUtil needs edited. The pad is filled
        /// for insert or modify in _lineItemData, and when the window closes the affected item is
        /// refreshed and onComplete receives the edited transfer item.
        /// </summary>
        public void ShowLineItemDialogView(TransferItemDoc tdoc, EditMode mode, Action<TransferItemDoc> onComplete)
        {
            // the line item view model for a modify item doesn't contain any categories, only the selected category
            // Fill the category collection since we need it to search
            var categoryCollection = new ObservableCollection<CategoryInfo>();
            foreach (CategoryInfo info in EdPl.GetValidCategoriesList(LabelFilters.All))
            {
                categoryCollection.Add(info);
            }

            var lineItemPadModel = new LineItemPadModel(_lineItemData, categoryCollection, false)
                {
                    TransferItem = tdoc
                };

            // The item's own group, when RefGrpID is non-zero, takes priority over the
            // LineItemData's group marks.
            GroupMarks refGroupMark = null;
            if (tdoc.RefGrpID != 0)
            {
                refGroupMark = new GroupMarks();
                refGroupMark.Mark(tdoc.RefGrpID);
            }

            if (mode == EditMode.Insert)
            {
                // Inserts go after the row above the add row, or after the group's last item when
                // the grid is sorted.
                _lineItemData.PreviousItemID = GetPreviousIdForInsert();
                _lineItemData.InsertItem(refGroupMark ?? _lineItemData.GroupMarks, tdoc.RefItemID, tdoc);
            }
            else
            {
                _lineItemData.ModifyItem(tdoc.RefItemID, refGroupMark ?? _lineItemData.GroupMarks, false);
            }

            lineItemPadModel.SetSelectedCategory();

            var lineItemPadPresenter = new LineItemPadDialogPresenter(lineItemPadModel, LineItemPadDialogPresenter.LineItemPadMode.Edit, _currentDispatcher);

            lineItemPadPresenter.WindowClosedEvent += closedModel =>
            {
                // Before the refresh, the closed model's PreviousItemID is copied into the
                // transfer item's RefItemID. That ID is what gets refreshed and what onComplete
                // sees.
                closedModel.TransferItem.RefItemID = closedModel.PreviousItemID;
                RefreshIndividualItems(new[] { closedModel.TransferItem.RefItemID });
                SysAction.RunAction(onComplete, closedModel.TransferItem);
            };

            ShowLineItemPadDialogView(lineItemPadPresenter);
        }

        public Action<LineItemPadDialogPresenter> ShowLineItemPadDialogView;

        /// <summary>
        /// When every selected row is bold the command removes bold, and otherwise it bolds them
        /// all. Underline and skip pricing below follow the same rule, with skip pricing stored as
        /// IsHighlighted.
        /// </summary>
        private void BoldCommandHandler()
        {
            bool markBold = !AllSelectedItemsAreBold;
            ModifySelectedRows(row => row.IsBold = markBold);
        }

        private void UnderlineCommandHandler()
        {
            bool markUnderlined = !AllSelectedItemsAreUnderlined;
            ModifySelectedRows(row => row.IsUnderline = markUnderlined);
        }

        private void SkipPricingCommandHandler()
        {
            bool markSkipped = !AllSelectedItemsAreSkipped;
            ModifySelectedRows(row => row.IsHighlighted = markSkipped);
        }

        /// <summary>
        /// Applies rowAction to every selected modify row and writes each one back with
        /// LIN_ModifyItemNoPLCheck. Other rows, such as the add row, are skipped. RefreshCommands
        /// then recomputes the headers and "all selected" flags.
        /// </summary>
        private void ModifySelectedRows([NotNull]Action<InventoryGridRow> rowAction)
        {
            bool sendBusy = SelectedRows.Count > MODIFY_ITEM_THRESHOLD;
            // The busy cursor is turned on only above MODIFY_ITEM_THRESHOLD, but the off message
            // is sent in every case.
            if (sendBusy)
            {
                Messenger.Send(new BusyCursorMessage(true));
            }
            EstData estData = EstData;

            foreach (InventoryGridRow row in SelectedRows)
            {
                if (row.IsModifyRow)
                {
                    rowAction(row);
                    estData.LIN_ModifyItemNoPLCheck(row.Id, row.TransferItem, false, true);
                }
            }

            Messenger.Send(new BusyCursorMessage(false));

            RefreshCommands();
        }

        /// <summary>
        /// Runs synchronously while GridBusy is set. The rows are refreshed and ItemsReclaimed
        /// raised only when PricingTaskManager reports success.
        /// </summary>
        private void ReclaimItemsHandler()
        {
            GridBusy = true;
            var rows = SelectedRows.Where(row => row != null).Select(row => row.Id).ToList();
            if (PricingTaskManager.ReclaimItems(EdPl, rows))
            {
                Refresh(rows);
                SysAction.RunAction(ItemsReclaimed);
            }
            GridBusy = false;
        }

        /// <summary>
        /// Give the user information about the item
        /// For normal non-pricing task estimates, we open the ItemDefGraphicForm, which was the WM3 Item defition form
        /// For pricing task estimates, we open the ItemComparisonForm with no actions available
        /// </summary>
        private void ShowItemInformation()
        {
            var trItem = SelectedRows.FirstOrDefault().TransferItem;
            var source = trItem.Source;

            // Items that came from the MIL or from a search source open the feature comparison
            // form, built after the features arrive asynchronously and with no add or replace
            // link. Every other item opens the item definition form, and an initialization failure
            // of that form is shown as a warning.
            if (trItem.IsFromMIL || source == SearchResultItem.SourceEnum.DataAlerts || source == SearchResultItem.SourceEnum.RecentlyUsed ||
                source == SearchResultItem.SourceEnum.MasterFile || source == SearchResultItem.SourceEnum.MasterFileWithOverride ||
                source == SearchResultItem.SourceEnum.Magic)
            {
                SearchResultItem item = trItem.SearchResultItem;
                item.GetFeaturesAsync(EstData.Info.ProfileCode, features =>
                    {
                        var formVm = new ItemFeatureComparisonViewModel(EdPl.ED);
                        formVm.Init(trItem.MILRetiredInfo, new[] { item }, features, ItemComparisonAddReplaceLinkMode.None);

                        SysAction.RunAction(ShowFeatureComparisonForm, formVm);
                    });
                return;
            }

            var itemDefinitionFormVM = new ItemDefGraphicFormModel((ICoreState)EstData.Xm8State, EdPl, trItem);
            var presenter = new ItemDefGraphicFormPresenter(itemDefinitionFormVM);
            presenter.EventInitializationFailure += SendWarning;
            SysAction.RunAction(ShowItemDefinitionFeatureForm, presenter);
        }

        /// <summary>
        /// Returns true only when the grid is editable and every selected row is a non-distributed
        /// modify row whose price list lookup with GetIDPNotes succeeds. An empty selection passes
        /// All, so it counts as enabled whenever the grid is not read-only.
        /// </summary>
        private bool AddItemInformationNoteEnabled()
        {
            return !IsReadOnly && SelectedRows.All(row =>
                {
                    if (!row.IsModifyRow || row.IsDistributed)
                    {
                        return false;
                    }
                    var item = row.TransferItem;
                    return item.GetFromPriceList(EdPl.PL, item.Cat, item.Sel, item.Act, ItemFlags.GetIDPNotes, LaborEfficienciesType.Standard) == ErrorStatus.Success;
                });
        }

        /// <summary>
        /// For each selected row, the item definition text is attached as a note and the row's ID
        /// is queued for a single refresh. The method returns at the first row whose price list or
        /// activity lookup fails. Items built from a component skip the price list lookup.
        /// </summary>
        private void AddItemInformationAsNote()
        {
            List<InventoryGridRow> rows = SelectedRows;
            var refreshIds = new List<int>();
            foreach (InventoryGridRow selectedRow in rows)
            {
                TransferItemDoc trItem = selectedRow.TransferItem;
                string actCode = trItem.Act;
                if (!trItem.FromComponent &&
                    trItem.GetFromPriceList(EdPl.PL, trItem.Cat, trItem.Sel, actCode, ItemFlags.GetIDPNotes, LaborEfficienciesType.Standard) != ErrorStatus.Success)
                {
                    return;
                }

                // check activity
                TransferItemActivityDoc activity;
                // Activity code "&" is handled as a rules item. It needs a "+" activity, or any
                // first activity, to continue, and it then uses "+".
                bool isRules = actCode == "&";
                if (isRules)
                {
                    if (!trItem.ItemActivities.Get("+", out activity)
                        && !trItem.ItemActivities.GetFirst(out activity))
                    {
                        return;
                    }
                    actCode = "+";
                }
                else if (!trItem.ItemActivities.Get(actCode, out activity))
                {
                    return;
                }
                TransferItemActivitiesDoc tiaDoc = trItem.ItemActivities;
                // Second lookup on the activity list. For a rules item without "+", the "-"
                // activity is tried; for example, a rules item holding only "-" passes the earlier
                // GetFirst check, fails on "+", and succeeds on "-".
                if (!tiaDoc.Get(actCode, out activity))
                {
                    if (!isRules)
                    {
                        return;
                    }
                    actCode = "-";
                    if (!tiaDoc.Get(actCode, out activity))
                    {
                        return;
                    }
                }

                // The note text is the item definition rendered by the estimate's translator.
                string note = trItem.GetItemDefinition((Translator)EstData.Xm8State.Translator);
                AddNoteToItem(selectedRow, note);
                refreshIds.Add(trItem.RefItemID);
            }

            Refresh(refreshIds);
        }

        private void ShowLineItemAttachmentsHandler(InventoryGridRow row = null)
        {
            if (row == null)
            {
                row = SelectedRows.FirstOrDefault();
            }
            NotesEditorPresenter presenter = GetNotesPresenter(row);
            if (presenter != null)
            {
                SysAction.RunAction(ShowLineItemAttachments, presenter);
            }
        }

        /// <summary>
        /// Deletes the attached OrigDescItemNote of every selected row that shows an original
        /// description. Rows and commands are refreshed only when at least one note was removed.
        /// </summary>
        private void RemoveOrigDescriptionHandler()
        {
            List<InventoryGridRow> rows = SelectedRows;
            if (rows.Count == 0)
            {
                return;
            }
            EstData estData = EstData;
            ItemDoc item;
            var refreshIds = new List<int>();
            foreach (InventoryGridRow row in rows)
            {
                if (row.OriginalDescription != null && estData.Get(row.Id, out item))
                {
                    estData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.OrigDescItemNote);
                    refreshIds.Add(row.Id);
                }
            }
            if (refreshIds.Count > 0)
            {
                Refresh(refreshIds);
                RefreshCommands();
            }
        }

        private void SaveMacroCommandHandler()
        {
            // The IDs are handed to the SaveMacro subscriber only when at least one row is
            // selected.
            var itemsIds = SelectedRows.Select(row => row.Id).ToList();
            if (itemsIds.Count > 0)
            {
                SysAction.RunAction(SaveMacro, itemsIds);
            }
        }

        private void RetrieveMacroCommandHandler()
        {
            SysAction.RunAction(RetrieveMacro);
        }

        /// <summary>
        /// Opens global changes for the selected items, or for every item in the marked groups when
        /// nothing real is selected. The view is raised only after the model's asynchronous init
        /// completes.
        /// </summary>
        private void GlobalChangesHandler()
        {
            GroupMarks groupMarks = EstData.EstItemsGroupMarks;

            IDRefList selectedItemIDs = GetSelectedItemIDs();
            if (selectedItemIDs.Count <= 0)
            {
                selectedItemIDs = EstData.GetLINIdsForMarkedGroups(groupMarks);
            }

            var gcwModel = new GlobalChangesModel(
                EdPl,
                new GlobalEstChangesReturn(),
                selectedItemIDs,
                groupMarks,
                false,
                true);

            gcwModel.InitAsync(() => SysAction.RunAction(ShowGlobalChangesView, new GlobalChangesPresenter(gcwModel)));
        }

        public bool IsPricingTask
        {
            get { return EstData.Info.ProjType == ProjectType.PricingTask; }
        }
        /// <summary>
        /// Copies the selected items from the first marked group into a container and appends the
        /// copies at the bottom without duplicate checks. The new rows are selected, then global
        /// changes run on them if enabled. Because SetSelectedRows clears the cached IDs,
        /// GetSelectedItemIDs inside the global changes handler returns the new copies.
        /// </summary>
        private void DuplicateAndModifyCommandHandler()
        {
            IDRefList selectedItemIDs = GetSelectedItemIDs();
            TransferContainerDoc container;
            bool containsUpgradeNote;
            EstData estData = EstData;

            int groupID = estData.EstItemsGroupMarks[0];
            if (estData.LIN_GetContainerOfItemsToCopy(groupID, selectedItemIDs, out container, out containsUpgradeNote))
            {
                var grpMarks = new GroupMarks();
                grpMarks.Mark(groupID);
                var insertData = GetLinUtilInsertData(container, 0, true, false);
                AddTransferItems(insertData, true, newItemIds =>
                    {
                        SetSelectedRowsAfterPaste(newItemIds);
                        if (GlobalChangesCommand.CanExecute(null))
                        {
                            GlobalChangesCommand.Execute(null);
                        }
                    }, null, grpMarks);
            }
        }

        /// <summary>
        /// Selects the rows of newly inserted IDs. Each search resumes one past the previous match
        /// and wraps with the modulo, stopping after one full cycle. For example, with new rows at
        /// 50 and 51, the first search scans 0 to 50 and the second finds its row at the first
        /// step.
        /// </summary>
        private void SetSelectedRowsAfterPaste(IDRefList newItemIds)
        {
            var selectedRows = new List<InventoryGridRow>();

            int startIndex = 0;     // don't search entire collection, start at first one
            // this will help when searching gigantic estimates.  There can be thousands of rows, but we should 
            // find the new item fairly close to the front of the list.  If we ever search the entire list, quit
            int modArg = Rows.Count;

            for (int i = 0; i < newItemIds.Count; i++)
            {
                int startingSearchIndex = startIndex;

                do
                {
                    InventoryGridRow row = Rows[startIndex];
                    startIndex = (startIndex + 1) % modArg;     // modulo so we return to the beginning of the collection if we need to
                    if (row != null && row.Id == newItemIds[i])
                    {
                        selectedRows.Add(row);
                        break;
                    }

                } while (startingSearchIndex != startIndex);
            }

            SetSelectedRows(selectedRows);
        }

        private GroupingTreePresenter _currentGroupingTreePresenter;

        /// <summary>
        /// Starts the grouping tree with the current marked groups plus every empty group in the
        /// hierarchy. GroupingTreeClosed appends the items of the chosen group.
        /// </summary>
        private void RetrieveScopeCommandHandler()
        {
            EstData estData = EstData;
            GroupMarks refGroupMarks = GetEmptyGroups(new GroupMarks(estData.EstItemsGroupMarks), estData.RootGroup);
            var groupTreeModel = new GroupingTreeModel(estData.RootGroup, refGroupMarks, estData.Xm8State, estData.Info.ProjCode, false);
            _currentGroupingTreePresenter = new GroupingTreePresenter(groupTreeModel);
            _currentGroupingTreePresenter.WindowClosedEvent += GroupingTreeClosed;
            SysAction.RunAction(ShowGroupingTree, _currentGroupingTreePresenter);
        }

        /// <summary>
        /// The handler is detached before anything else, so the presenter reference is dropped even
        /// when the dialog was cancelled.
        /// </summary>
        private void GroupingTreeClosed(GroupingTreeModel model)
        {
            if (_currentGroupingTreePresenter != null)
            {
                _currentGroupingTreePresenter.WindowClosedEvent -= GroupingTreeClosed;
                _currentGroupingTreePresenter = null;
            }
            // Only an OK result with a selected group continues. The group's items are appended at
            // the bottom with duplicate checks.
            if (model != null && model.DialogResult == Result.OK && model.GroupTreeModel != null && model.GroupTreeModel.SelectedGroup != null)
            {
                int groupID = model.GroupTreeModel.SelectedGroup.ID;
                var container = new TransferContainerDoc();

                if (container.FillFromGrp(EstData, groupID) == ErrorStatus.Success)
                {
                    var insertData = GetLinUtilInsertData(container, 0, false, true);
                    AddTransferItems(insertData, true);
                }
            }
        }

        /// <summary>
        /// Returns a GroupMarks object with all of the groups that have no items in them in the project hierarchy.
        /// </summary>
        /// <returns></returns>
        private static GroupMarks GetEmptyGroups([NotNull]GroupMarks marks, [NotNull]GroupingDoc grp)
        {
            if (grp.Items.Count == 0)
                marks.Mark(grp.ID);

            GroupingDoc child;
            if (grp.GetFirst(out child))
                do
                    GetEmptyGroups(marks, child);
                while (grp.GetNext(ref child));

            return marks;
        }

        /// <summary>
        /// When status carries the None flag, setStatus stays false and the call clears. Otherwise
        /// the color is set on every selected modify row unless any selected row already has it, in
        /// which case it is cleared from all. For example, rows with Red and with none both lose
        /// Red when Red is toggled.
        /// </summary>
        private void ToggleStatusIndicator(StatusColorEnum status)
        {
            bool setStatus = !status.HasFlag(StatusColorEnum.None);
            if (setStatus)
            {
                StatusColorEnum colors = GetSelectedItemsStatusColors();
                setStatus = !colors.HasFlag(status);
            }
            ModifySelectedRows(row => row.SetStatusIndicator(status, setStatus));
        }

        /// <summary>
        /// OR of all selected rows' indicators, so the result shows which colors appear on at least
        /// one row.
        /// </summary>
        public StatusColorEnum GetSelectedItemsStatusColors()
        {
            StatusColorEnum color = StatusColorEnum.None;
            foreach (InventoryGridRow row in SelectedRows)
            {
                color |= row.StatusIndicator;
            }
            return color;
        }

        public bool ShowDistributedStatusMenu()
        {
            return Rows.Any(item => item.TransferItem.Distributed);
        }

        public bool ShowAdditionalInformationStatusMenu()
        {
            return Rows.Any(item => item.TransferItem.AdditionalInformationRequested());
        }

        private void TagsCommandHandler()
        {
            Action<TagPaneDialogPresenter> presentDialog = PresentTagDialog;
            if (presentDialog != null)
            {
                GetTagPaneDialogPresenter(presentDialog);
            }
        }

        /// <summary>
        /// The row is captured before the asynchronous tag load, so a selection change while
        /// loading does not change which row's tags are used.
        /// </summary>
        public void GetTagPaneDialogPresenter([CanBeNull]Action<TagPaneDialogPresenter> oncomplete)
        {
            InventoryGridRow row = SelectedRows.FirstOrDefault();
            IInstanceData instanceData = EstData.Xm8State.CoreTables.InstanceData;
            instanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, items => FinishGetTagItems(oncomplete, items, row));
        }

        /// <summary>
        /// Does nothing, and never calls oncomplete, when the tag list failed to load. Otherwise
        /// the active tags are the row's tags plus a clone of each loaded instance-data tag, and
        /// any previous tag dialog is detached before the new presenter replaces it.
        /// </summary>
        private void FinishGetTagItems([CanBeNull]Action<TagPaneDialogPresenter> oncomplete, [CanBeNull]ObservableCollection<InstanceDataSelectionItem> items, [NotNull]InventoryGridRow row)
        {
            if (items != null)
            {
                var activeTags = new ObservableCollection<Tag>(row.TransferItem.Tags);

                foreach (InstanceDataSelectionItem item in items)
                {
                    if (item.Doc != null)
                    {
                        TagDoc tag = new TagDoc();
                        tag.CloneReferenceFrom(item.Doc);
                        activeTags.Add(tag.Tag);
                    }
                }
                var tagPaneModel = new TagPaneModel(new TagItemSync(activeTags, new ObservableCollection<Tag>(row.TransferItem.Tags)), 
                    row.TransferItem.Tags, EstData.Xm8State) {Enabled = !IsReadOnly};
                DetachTagPaneDialogIfNeeded();
                _tagPaneDialogPresenter = new TagPaneDialogPresenter(tagPaneModel);
                _tagPaneDialogPresenter.IsReadOnly = IsReadOnly;
                _tagPaneDialogPresenter.WindowClosedEvent += _tagPaneDialogPresenter_WindowClosedEvent;
                SysAction.RunAction(oncomplete, _tagPaneDialogPresenter);
            }
        }

        private void DetachTagPaneDialogIfNeeded()
        {
            if (_tagPaneDialogPresenter != null)
            {
                _tagPaneDialogPresenter.WindowClosedEvent -= _tagPaneDialogPresenter_WindowClosedEvent;
                _tagPaneDialogPresenter = null;
            }
        }

        /// <summary>
        /// When the dialog is accepted, every editor's selected tag with a non-empty name is
        /// written to the row that is first selected at close time. That can differ from the row
        /// the dialog opened for.
        /// </summary>
        void _tagPaneDialogPresenter_WindowClosedEvent(TagPaneModel model)
        {
            DetachTagPaneDialogIfNeeded();
            if (model.DialogAccepted)
            {
                InventoryGridRow row = SelectedRows.FirstOrDefault();
                if (row != null)
                {
                    var selectedTags = new TagCollection();
                    foreach (TagEditorModel editor in model.Tags)
                    {
                        if (editor.SelectedTag != null && editor.SelectedTag.Name.Length > 0)
                        {
                            selectedTags.Add(editor.SelectedTag);
                        }
                    }

                    // Wrapping the assignment in BeginEdit and EndEdit commits the tag change
                    // through the normal row edit path.
                    BeginEdit(row);
                    row.TransferItem.TagsEdited = true;
                    row.TransferItem.Tags = selectedTags;
                    EndEdit(row);
                }
            }
        }
        private TagPaneDialogPresenter _tagPaneDialogPresenter;

        /// <summary>
        /// Distributed rows are left out of the search terms. The search item is the first
        /// non-distributed selected row, which is null when there is none.
        /// </summary>
        private void SearchCommandHandler()
        {
            var searchTerms = new List<CatSelDescription>();
            var searchTermIDs = new List<int>();
            foreach (InventoryGridRow row in SelectedRows)
            {
                if (!row.IsDistributed)
                {
                    searchTerms.Add(new CatSelDescription(row.Category, row.DisplaySelector, row.Description));
                    searchTermIDs.Add(row.Id);
                }
            }

            PerformSearch(searchTerms, searchTermIDs, SelectedRows.FirstOrDefault(row => !row.IsDistributed));
        }

        /// <summary>
        /// Counts real items, excluding the add row when it is present, and reports how many real
        /// rows are selected. For example, 11 rows including the add row, with 3 selected of which
        /// one is the add row, gives 10 and numSelectedItems 2.
        /// </summary>
        public int GetTotalItems(out int numSelectedItems)
        {
            int count = Rows.Count;
            int addRow = _addRowIndex < 0 ? 0 : 1;
            int numItems = count - addRow;

            var copiedSelectedRows = SelectedRows;
            numSelectedItems = copiedSelectedRows.Count;

            // ToArray takes a snapshot of the list before scanning it.
            if (copiedSelectedRows.ToArray().Any(item => item.IsAddRow))
                numSelectedItems--;

            return numItems;
        }

        private void RefreshCommandsIfNeeded([NotNull]TransferItemDoc oldTrItem, [NotNull]TransferItemDoc modifiedTrItem)
        {
            // different categories AND misc selector, we don't show price indicators, otherwise if the item selector hasn't changed, return
            bool miscCategory = oldTrItem.Cat != modifiedTrItem.Cat;
            // The whole condition is true exactly when the selector differs, so a category change
            // with the same selector does not refresh commands.
            if ((miscCategory && oldTrItem.Sel != modifiedTrItem.Sel && modifiedTrItem.Sel == "MISC") || 
                oldTrItem.Sel != modifiedTrItem.Sel)
            {
                RefreshCommands();
            }
        }

        /// <summary>
        /// One-shot switch: the next RefreshCommands only clears it and returns, leaving every
        /// command as it was.
        /// </summary>
        public bool SkipNextRefreshCommands { get; set; }

        [NotNull]
        private InventorySelectedRowState GetSelectedRowState()
        {
            // InventorySelectedRowState derives every enablement flag from the selection, the
            // price list, read-only state, multiple groupings and EnableSearch.
            return new InventorySelectedRowState(SelectedRows, EdPl.PL, IsReadOnly, MultipleGroupingsSelected, EnableSearch);
        }

        /// <summary>
        /// Rebuilds command enablement and menu captions after selection or row changes.
        /// FindCommand, SelectAll and DeselectAll, GoToLineNumber and the check commands are not
        /// touched here.
        /// </summary>
        internal void RefreshCommands()
        {
            if (SkipNextRefreshCommands)
            {
                SkipNextRefreshCommands = false;
                return;
            }
            InventorySelectedRowState rowState = GetSelectedRowState();

            BoldCommand.IsEnabled = rowState.IsBoldEnabled;
            UnderlineCommand.IsEnabled = rowState.IsUnderlineEnabled;
            SkipPricingCommand.IsEnabled = rowState.IsSkipPricingEnabled;
            SearchCommand.IsEnabled = rowState.IsSearchEnabled;
            ReclaimItemsCommand.IsEnabled = rowState.IsReclaimEnabled;
            DuplicateAndModifyCommand.IsEnabled = rowState.IsDuplicateAndModifyEnabled;
            InsertCommand.IsEnabled = rowState.IsInsertEnabled;
            DeleteCommand.IsEnabled = rowState.IsDeleteEnabled;
            CutCommand.IsEnabled = rowState.IsCutEnabled;
            CopyCommand.IsEnabled = rowState.IsCopyEnabled;
            PasteCommand.IsEnabled = rowState.IsPasteEnabled;
            GlobalChangesCommand.IsEnabled = rowState.IsGlobalChangesEnabled;
            ShowLineItemAttachmentsCommand.IsEnabled = rowState.IsShowLineItemAttachmentsEnabled;
            ShowItemInformationCommand.IsEnabled = rowState.IsShowItemInformationEnabled;
            RemoveOrigDescription.IsEnabled = rowState.IsRemoveOrigDescEnabled;
            // Tags also stay off when the estimate has tags turned off, whatever the row state
            // says.
            TagsCommand.IsEnabled = rowState.IsTagsEnabled && !EstData.Prm.TagsOffForEstimate;
            AttachItemInformationNoteCommand.IsEnabled = rowState.IsAttachItemInformationNoteEnabled;
            SaveMacroCommand.IsEnabled = rowState.IsSaveMacroCommandEnabled;
            RetrieveMacroCommand.IsEnabled = rowState.IsRetrieveMacroEnabled;
            ReorderRowsCommand.IsEnabled = rowState.IsReorderRowsEnabled;
            RetrieveScopeCommand.IsEnabled = rowState.IsRetrieveScopeEnabled;

            SkipPricingHeader = rowState.AreAllSkipped ? RS.LIN_LIST_MENU_MARK_AS_PRICED.Replace("&", "") : RS.LIN_LIST_MENU_SKIP_PRICING.Replace("&", ""); 

            BoldHeader = rowState.AreAllBold ? RS.LIN_LIST_MENU_REMOVE_BOLD.Replace("&", "") : RS.LIN_LIST_MENU_BOLD.Replace("&", "");
            UnderlineHeader = rowState.AreAllUnderlined ? RS.LIN_LIST_MENU_REMOVE_UNDERLINE.Replace("&", "") : RS.LIN_LIST_MENU_UNDERLINE.Replace("&", "");

            AllSelectedItemsAreSkipped = rowState.AreAllSkipped;
            AllSelectedItemsAreBold = rowState.AreAllBold;
            AllSelectedItemsAreUnderlined = rowState.AreAllUnderlined;
        }

        /// <summary>
        /// Turns off only the six editing commands listed. Everything else keeps its state until
        /// the next RefreshCommands.
        /// </summary>
        internal void DisableCommands()
        {
            ReorderRowsCommand.IsEnabled = false;
            BoldCommand.IsEnabled = false;
            UnderlineCommand.IsEnabled = false;
            SkipPricingCommand.IsEnabled = false;
            TagsCommand.IsEnabled = false;
            GlobalChangesCommand.IsEnabled = false;
        }

    #endregion

    #region Constructor

        [CanBeNull]
        public Action<InventoryGridRow> SetSearchResultsOnInterviewTab { get; set; }

        /// <summary>
        /// The order matters: the dispatcher and schedulers are captured from the constructing
        /// thread, and _lineItemData is stored before EstData is read for the MIL text. Rows and
        /// SelectedRows must exist before SetUpMenuCommands and ChangedSelection, because
        /// RefreshCommands reads the selection. The add row index is set to "none" afterwards, and
        /// GlobalXCMILSearch is initialized only once per process.
        /// </summary>
        public InventoryGridViewModel([NotNull]LineItemData lineItemData)
        {
            _defaultTaskScheduler = TaskScheduler.Default;
            _uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            _lineItemData = lineItemData;
            _currentDispatcher = Dispatcher.CurrentDispatcher;
            _replaceMILText = EstData.Xm8State.GenericMILText;

            _priceCalculator = new ProjExtendedPriceCalculator(_lineItemData.EstDataPriceList.ED);
            Rows = new BatchObservableCollection<InventoryGridRow>(_currentDispatcher);
            SelectedRows = new List<InventoryGridRow>();
            SetUpMenuCommands();
            ChangedSelection();
            _addRowIndex = ADD_ROW_DEFAULT;

            if (!GlobalXCMILSearch.IsInitialized)
            {
                GlobalXCMILSearch.Initialize(EstData.Xm8State);
            }
            CheckSelectedItemsCommand = new RelayCommand(CheckSelectedItems);
            CheckAllItemsInEstimateCommand = new RelayCommand(CheckAllItemsInEstimate);
            RegisterMessages();
        }

        /// <summary>
        /// The subscriptions go to the messenger resolved from the current EstData.
        /// UnRegisterMessages mirrors this list, and Cleanup calls it.
        /// </summary>
        private void RegisterMessages()
        {
            Messenger.Register<VerifyPriceNoteMessage>(this, ReceiveVerifyPriceNoteMsg);
            Messenger.Register<TaxRateChangedMessage>(this, TaxRateChanged);
            Messenger.Register<PriceListChangerMessage>(this, PriceListChanged);
            Messenger.Register<GoToItemMessage>(this, HandleGoToItemMessage);
            Messenger.Register<CheckedItemMessage>(this, HandleCheckedItemMessage);
            Messenger.Register<RefreshGridMessage>(this, HandleRefreshMessage);
        }
        
        private void UnRegisterMessages()
        {
            Messenger.Unregister<VerifyPriceNoteMessage>(this, ReceiveVerifyPriceNoteMsg);
            Messenger.Unregister<TaxRateChangedMessage>(this, TaxRateChanged);
            Messenger.Unregister<PriceListChangerMessage>(this, PriceListChanged);
            Messenger.Unregister<GoToItemMessage>(this, HandleGoToItemMessage);
            Messenger.Unregister<CheckedItemMessage>(this, HandleCheckedItemMessage);
            Messenger.Unregister<RefreshGridMessage>(this, HandleRefreshMessage);
        }

        /// <summary>
        /// The tax rate and price list handlers both rebuild the calculator for rows created later
        /// and broadcast XCRefreshMessage(false, null) so listeners can refresh.
        /// </summary>
        private void TaxRateChanged(TaxRateChangedMessage message)
        {
            _priceCalculator = new ProjExtendedPriceCalculator(_lineItemData.EstDataPriceList.ED);
            Messenger.Send(new XCRefreshMessage(false, null));
        }

        private void PriceListChanged(PriceListChangerMessage message)
        {
            _priceCalculator = new ProjExtendedPriceCalculator(_lineItemData.EstDataPriceList.ED);
            Messenger.Send(new XCRefreshMessage(false, null));
        }

        private void HandleRefreshMessage(RefreshGridMessage refreshGridMessage)
        {
            Refresh();
        }

        /// <summary>
        /// Drops the price calculator and the message subscriptions before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _priceCalculator = null;
            UnRegisterMessages();
            base.Cleanup();
        }

        /// <summary>
        /// Runs inline when already on the dispatcher thread. Otherwise the action is queued with
        /// BeginInvoke and the caller does not wait for it.
        /// </summary>
        private void ExecuteOnUIThread(Action action)
        {
            if (_currentDispatcher.CheckAccess())
            {
                action();
                return;
            }
            _currentDispatcher.BeginInvoke(action);
        }

        #endregion

    #region Properties

        /// <summary>
        /// Bound to the grid. Refresh, Sort and RefreshIndividualItems lock on this instance while
        /// rebuilding or updating it.
        /// </summary>
        [NotNull]
        public BatchObservableCollection<InventoryGridRow> Rows { get; private set; }

        /// <summary>
        /// The same list instance is cleared and refilled by SetSelectedRows, so anyone holding the
        /// reference sees later selections.
        /// </summary>
        [NotNull]
        public List<InventoryGridRow> SelectedRows { get; private set; }

        [NotNull]
        public BatchObservableCollection<CategoryInfo> CategoryCollection { get; internal set; }

        /// <summary>
        /// With more than one marked group, the add row is removed and drag targets and inserts use
        /// group-level behaviour.
        /// </summary>
        public bool MultipleGroupingsSelected
        {
            get { return EstData.EstItemsGroupMarks.Count > 1; }
        }

        [NotNull]
        public Busi.EDPL.EDPL EdPl
        {
            get
            {
                return _lineItemData.EstDataPriceList;
            }
        }

        [NotNull]
        private EstData EstData
        {
            get { return _lineItemData.EstDataPriceList.ED; }
        }

        /// <summary>
        /// A change clears the cached selection values and adds or removes the add row through
        /// ResetAddRow.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    ClearSelectionCacheFlags();
                    ResetAddRow();
                    OnChange(() => IsReadOnly);
                }
            }
        }

        public bool IsDragDropEnabled
        {
            get { return !_isReadOnly && !_isSorted; }
        }

        public bool IsXactContentsOnline
        {
            get { return EstData.Xm8State.IsXactContentsOnline; }
        }

        /// <summary>
        /// An unset loss date (DateTime.MinValue) is reported as the current time.
        /// </summary>
        public DateTime DateOfLoss
        {
            get
            {
                XWDateTime lossDate = EstData.Adm.DateOfLoss;
                return lossDate.DateTime == DateTime.MinValue ? DateTime.Now : lossDate.DateTime;
            }
        }
        
        public string MultipleItems { get { return RS.MULTIPLE_ITEMS; } }
        public bool IsDepreciationAvailable
        {
            get { return _lineItemData.EstDataPriceList.ED.Xm8State.IsAvailable(AvailableEnum.Depreciation); }
        }

        public bool IsCoverageAvailable
        {
            get { return _lineItemData.EstDataPriceList.ED.Xm8State.IsAvailable(AvailableEnum.Coverages); }
        }

        [NotNull]
        public List<LifeExpectancyItem> LifeExpectancyItems
        {
            get
            {
                if (_lifeExpectancyItems == null)
                {
                    _lifeExpectancyItems = new List<LifeExpectancyItem>();
                }
                return _lifeExpectancyItems;
            }
            set
            {
                _lifeExpectancyItems = value;
                RaisePropertyChanged("LifeExpectancyItems");
            }
        }

        /// <summary>
        /// Fixed set of five depreciation use options, created on first read and reused afterwards.
        /// </summary>
        [NotNull]
        public List<UseItem> UseItems
        {
            get
            {
                if (_useItems == null)
                {
                    _useItems = new List<UseItem>
                    {
                        new UseItem(DeprecUse.Apply),
                        new UseItem(DeprecUse.Age),
                        new UseItem(DeprecUse.Life),
                        new UseItem(DeprecUse.EstimatorEntry),
                        new UseItem(DeprecUse.None)
                    };
                }
                return _useItems;
            }
        }

        public bool GridBusy
        {
            get { return _gridBusy; }
            set
            {
                if (_gridBusy != value)
                {
                    _gridBusy = value;
                    OnChange(() => GridBusy);
                }
            }
        }

        /// <summary>
        /// Resolved from EstData on every access, so a different estimate gives a different
        /// messenger.
        /// </summary>
        public Messenger Messenger
        {
            get { return EstimateMessenger.GetMessenger(EstData); }
        }

    #endregion

    #region XC Row Data Management

    #region Add Row

        /// <summary>
        /// In read-only mode or with several groups the add row is removed and its index reset.
        /// Otherwise it is moved to the end, since InsertAddRow removes any existing add row first.
        /// </summary>
        public void ResetAddRow()
        {
            if (MultipleGroupingsSelected || IsReadOnly)
            {
                RemoveAddRow();
                _addRowIndex = ADD_ROW_DEFAULT;
            }
            else
            {
                InsertAddRow(Rows.Count);
            }
        }

        public void SelectAddRow()
        {
            // The IsAddRow check guards against a stale index pointing at an ordinary row.
            InventoryGridRow addRow = Rows.ElementAtOrDefault(_addRowIndex);
            if (addRow != null && addRow.IsAddRow)
            {
                SetSelectedRows(new object[] { addRow });
            }
        }

        /// <summary>
        /// Removes the current add row, then clamps the target. An index below 0 or past the end,
        /// such as -2, places it at the end.
        /// </summary>
        private void InsertAddRow(int insertIndex)
        {
            RemoveAddRow();
            int numRows = Rows.Count;
            if (insertIndex < 0 || insertIndex > numRows)
            {
                insertIndex = numRows;
            }
            _addRowIndex = insertIndex;
            Rows.Insert(insertIndex, CreateAddRow());
        }

        [NotNull]
        private InventoryGridRow CreateAddRow()
        {
            TransferItemDoc trItem = GetNewTransferItem();
            return new InventoryGridRow(trItem, _lineItemData, _priceCalculator, EstData.Xm8State.ProfileLastUsed.ShowStatusIndicator)
                { IsAddRow = true };
        }

        /// <summary>
        /// Builds a blank misc item in the first marked group for the add row. The description is
        /// empty and the last-price user is the owner. DateTimeStamp and RecievedStamp share one
        /// new stamp.
        /// </summary>
        private TransferItemDoc GetNewTransferItem()
        {
            TransferItemDoc doc = TransferItemDoc.Create();
            doc.GetFromMiscMIL(EstData.Xm8State, EstData, EstData.EstItemsGroupMarks[0]);
            doc.SetActList();
            EstData.FillMiscTransferItem(doc, EstData.EstItemsGroupMarks[0], false);
            doc.Desc = string.Empty;
            doc.LastPriceModifiedUser = doc.Owner;
            doc.DateTimeStamp = new XWDateTime(true);
            doc.RecievedStamp = doc.DateTimeStamp;
            return doc;
        }

        /// <summary>
        /// Leaves _addRowIndex unchanged. Callers either overwrite it or reset it to
        /// ADD_ROW_DEFAULT.
        /// </summary>
        private void RemoveAddRow()
        {
            if (_addRowIndex >= 0 && _addRowIndex < Rows.Count)
            {
                Rows.RemoveAt(_addRowIndex);
            }
        }

        public void BeginAdd([NotNull]InventoryGridRow row)
        {
            if (row.IsAddRow)
            {
                int previousId = GetPreviousIdForInsert();
                row.BeginAdd(previousId);
            }
        }

        /// <summary>
        /// The preceding item for a new line is the row above the add row, for example Rows[4].Id
        /// when the add row is at 5. In a sorted grid it is the last item of the first marked group
        /// instead. It is 0 when the add row is at the top or no previous row exists.
        /// </summary>
        private int GetPreviousIdForInsert()
        {
            int previousId = 0;
            int numRows = Rows.Count;
            if (_isSorted)
            {
                EstData estData = EstData;
                int lastItemInGrp;
                if (estData.GetLastItemInGrp(estData.EstItemsGroupMarks[0], out lastItemInGrp))
                {
                    previousId = lastItemInGrp;
                }
            }
            if (_addRowIndex > 0 && numRows > 0 && previousId == 0)
            {
                // usually we insert before the add row, get previous id from pre-inserted row
                InventoryGridRow row = Rows[_addRowIndex - 1];
                previousId = row.Id;
            }
            return previousId;
        }

        /// <summary>
        /// Copies the price list description onto the row before committing it as a new item.
        /// </summary>
        public void EndAddWithPLItem([NotNull]InventoryGridRow row)
        {
            // fill the description, in v9 we need to match them all exactly as is.
            string cat = row.TransferItem.Cat;
            string sel = row.TransferItem.Sel;
            var doc = SearchPadUtils.GetTransferItemDocFromPL(EdPl, cat, sel);
            if (doc != null)
            {
                row.Description = doc.Desc;
            }

            BeginAdd(row);
            EndAdd(row, true);
        }

        public event Action RowAddRemoved;

        /// <summary>
        /// Commits or cancels the add and refreshes the depreciation list for the row's category.
        /// </summary>
        public void EndAdd([NotNull]InventoryGridRow row, bool commitChanges)
        {
            RefreshLifeExpectancyList(row.Category);

            row.EndAdd(commitChanges, () =>
                {
                    if (commitChanges)
                    {
                        // When the row has stopped being the add row, meaning it became a real
                        // item, the index is cleared first so ResetAddRow does not remove that
                        // row. ResetAddRow then appends a fresh add row.
                        if (!row.IsAddRow)
                        {
                            _addRowIndex = ADD_ROW_DEFAULT;
                        }
                        ResetAddRow();
                        RefreshCommands();

                        SysAction.RunAction(CheckSelectionForInterview);
                        if (RowAddRemoved != null)
                        {
                            RowAddRemoved();
                        }
                    }
                });
        }

    #endregion

        /// <summary>
        /// Returns false while EndEdit waits for its row callback, so the view can refuse to start
        /// another edit.
        /// </summary>
        public bool CanBeginEdit()
        {
            return !_inEndEdit;
        }

        [CanBeNull]
        public Action<InventoryGridRow> RowBeginEdit;

        /// <summary>
        /// Side effects run only when the row accepts BeginEdit.
        /// </summary>
        public void BeginEdit([CanBeNull]InventoryGridRow row)
        {
            if (row != null && row.BeginEdit())
            {
                RefreshLifeExpectancyList(row.Category);
                SysAction.RunAction(RowBeginEdit, row);
            }
        }

        bool _inEndEdit;

        [CanBeNull]
        public Action<InventoryGridRow> RowEndEdit;

        /// <summary>
        /// Does nothing without an edit in progress in _lineItemData. The old transfer item is
        /// cloned before EndEdit, so the selector comparison sees the pre-edit values.
        /// </summary>
        public void EndEdit([CanBeNull]InventoryGridRow row, bool commitChanges = true)
        {
            if (row == null || _lineItemData.OldTransferItem == null)
            {
                return;
            }
            TransferItemDoc oldTrItem = _lineItemData.OldTransferItem.Clone();

            // Cleared only inside the row's completion callback, so CanBeginEdit stays false until
            // the commit finishes.
            _inEndEdit = true; // keep someone from changing the selection.

            row.EndEdit(sender =>
                {
                    SysAction.RunAction(RowEndEdit, row);
                    RefreshCommandsIfNeeded(oldTrItem, row.TransferItem);
                    RefreshOriginalDescription(row);
                    _inEndEdit = false;
                }, commitChanges);
        }

        private void RefreshOriginalDescription(InventoryGridRow row)
        {
            if (row == null)
            {
                return;
            }
            ItemDoc item;
            if (EstData.Get(row.Id, out item))
            {
                AddNotesToRow(row, item);
            }
        }

        /// <summary>
        /// An empty category skips the lookup. The resulting list is assigned on the UI thread.
        /// </summary>
        private void RefreshLifeExpectancyList([CanBeNull]string cat)
        {
            if (!string.IsNullOrEmpty(cat))
            {
                EstData.GetDeprListAsync(cat, list => ExecuteOnUIThread(() => LifeExpectancyItems = list));
            }
        }

        public event Action<IList<InventoryGridRow>> SelectedRowsChanged;

        /// <summary>
        /// Replaces the selection with the InventoryGridRow items among rows, so the view can pass
        /// its raw selection. The first row's ID becomes EstData.SelectedItemID.
        /// SelectedRowsChanged is skipped when the change came from the UI, since the view already
        /// shows it. The interview tab, caches and commands are then updated.
        /// </summary>
        public void SetSelectedRows([NotNull]IEnumerable<object> rows, bool updatedFromUI = false)
        {
            SelectedRows.Clear();
            SelectedRows.AddRange(rows.OfType<InventoryGridRow>());

            if (SelectedRows.Count >= 1)
            {
                EstData.SelectedItemID = SelectedRows[0].Id;
            }

            if (!updatedFromUI)
            {
                SysAction.RunAction(SelectedRowsChanged, SelectedRows);
            }
            InterviewSelectionChanged(SelectedRows.FirstOrDefault());
            ChangedSelection();
        }

        /// <summary>
        /// Currently (v9) we only allow one row to be seleted by the XL button.
        /// No need to check if more than one rows are selected
        /// </summary>
        /// <returns></returns>
        public InventoryGridRow GetSelectedItem()
        {
            return SelectedRows.FirstOrDefault();
        }

        /// <summary>
        /// Selects the first row with the requested line number. When none matches, the selection
        /// stays as it is.
        /// </summary>
        private void HandleGoToItemMessage(GoToItemMessage message)
        {
            int lineNumber = message.LineNumber;
            foreach (InventoryGridRow row in Rows)
            {
                if (row.LineNumber == lineNumber)
                {
                    SetSelectedRows(new[] { row });
                    return;
                }
            }
        }

        /// <summary>
        /// Updates just the listed items under the Rows lock. An attached item refreshes its parent
        /// row's notes only, once per parent. Items not found in EstData or whose parent is not
        /// shown are skipped, and other items go through RefreshLineItem.
        /// </summary>
        private void RefreshIndividualItems([CanBeNull]IEnumerable<int> items)
        {
            if (items == null)
            {
                return;
            }
            var processedItems = new List<int>();
            lock (Rows)
            {
                foreach (int itemId in items)
                {
                    ItemDoc item;
                    if (EstData.Get(itemId, out item))
                    {
                        if (item.Attached)
                        {
                            ItemDoc parent = null;
                            if (item.GetItemAttachedTo(out parent))
                            {
                                var row = Rows.FirstOrDefault(r => r.Id == parent.ID);
                                if (row == null || processedItems.Contains(row.Id))
                                {
                                    continue;
                                }
                                AddNotesToRow(row, parent);
                                processedItems.Add(row.Id);
                                continue;
                            }
                        }
                        RefreshLineItem(EstData, item);
                    }
                }
            }
        }

        /// <summary>
        /// Items that fail to load or fall outside the label filter are skipped. A new row goes in
        /// front of its next unattached sibling, or else in front of the add row (at the end when
        /// there is none); the add row index moves down by one when the row goes in front of it.
        /// </summary>
        private void RefreshLineItem([NotNull]EstData estData, [NotNull]ItemDoc item)
        {
            int itemId = item.ID;
            TransferItemDoc trItem = TransferItemDoc.Create();
            if (trItem.GetFromLinObj(estData, item) != ErrorStatus.Success)
            {
                return;
            }

            // check the filter first
            if (!EdPl.IsItemInViewFilter(item, trItem, estData.UI.LINLabelFilter))
            {
                return;
            }
            InventoryGridRow row = Rows.FirstOrDefault(r => r.Id == itemId);
            if (row == null)
            {
                // insert the new row 
                int itemIndex = _addRowIndex >= 0 ? _addRowIndex : Rows.Count;

                ItemDoc nextItem;
                if (item.GetNextSiblingNotAttached(out nextItem))
                {
                    int index = IndexOfId(nextItem.ID);
                    if (index != -1)
                    {
                        itemIndex = index;
                    }
                }

                row = new InventoryGridRow(trItem, _lineItemData, _priceCalculator, estData.Xm8State.ProfileLastUsed.ShowStatusIndicator);
                // insert before add row
                Rows.Insert(itemIndex, row);
                // Inserting at or before the add row pushes it one position down, for example from
                // 8 to 9.
                if (itemIndex <= _addRowIndex)
                {
                    _addRowIndex++;
                }
            }
            AddNotesToRow(row, item);
            row.Refresh(trItem);
        }

        private int IndexOfId(int id)
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                InventoryGridRow row = Rows[i];
                if (row.Id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public event Action FullRefreshFinished;

        /// <summary>
        /// It returns a Task which represents the loading and update of the grid view 
        /// </summary>
        /// <param name="itemIds"></param>
        [CanBeNull]
        public Task Refresh([CanBeNull]IEnumerable<int> itemIds = null)
        {
            if (itemIds != null)
            {
                var task = new TaskCompletionSource<object>();
                RefreshIndividualItems(itemIds);
                task.TrySetResult(null);
                return task.Task;
            }
            // A full refresh restores estimate order, so sorting and its drag-drop restriction end
            // here.
            _isSorted = false;
            OnChange(() => IsDragDropEnabled);
            GridBusy = true;

            Task task2 = Task.Factory.StartNew(() =>
                {
                    lock (Rows)
                    {
                        // Selected IDs are read before Rows is cleared so they can be matched
                        // against the new rows.
                        IDRefList selectedIDRefList = GetSelectedItemIDs();
                        EstData estData = EstData;
                        if (estData != null)
                        {
                            Rows.SuppressNotifications();
                            Rows.Clear();
                            GroupMarks groups = estData.EstItemsGroupMarks;
                            for (int i = 0; i < groups.Count; i++)
                            {
                                GroupingDoc grp;
                                if (estData.Get(groups[i], out grp))
                                {
                                    ItemsDoc itemsDoc = grp.Items;
                                    ItemDoc item;
                                    if (itemsDoc.GetFirst(out item))
                                        do
                                        {
                                            if (item != null)
                                            {
                                                TransferItemDoc trItem = estData.GetDisplayLinItemCheckForError(item);
                                                // Excluded items are shown when the product is
                                                // online or the UI asks for them, and the label
                                                // filter applies in every case.
                                                if ((estData.IsLinInFilter(item, estData.Xm8State.IsXactContentsOnline || estData.UI.ShowExcluded))
                                                    && EdPl.IsItemInViewFilter(item, trItem, estData.UI.LINLabelFilter))
                                                {
                                                    var row = new InventoryGridRow(trItem, _lineItemData, _priceCalculator, estData.Xm8State.ProfileLastUsed.ShowStatusIndicator);
                                                    Rows.Add(row);
                                                    // AddNotesToRow returns the last attachment it
                                                    // visited, so GetNext continues after the item's
                                                    // notes and they never become rows of their own.
                                                    item = AddNotesToRow(row, item);
                                                }
                                            }
                                        } while (itemsDoc.GetNext(ref item));
                                }
                            }
                            // The add row went away with Clear. ResetAddRow in the continuation
                            // puts it back.
                            _addRowIndex = ADD_ROW_DEFAULT;
                        }
                        var selectedRows = new List<InventoryGridRow>();
                        if (selectedIDRefList.Count > 0)
                        {
                            foreach (InventoryGridRow row in Rows)
                            {
                                if (selectedIDRefList.Contains(row.Id))
                                {
                                    selectedRows.Add(row);
                                    // Each ID is consumed at its first match, so an ID selects
                                    // only one row.
                                    selectedIDRefList.Remove(row.Id);
                                }
                            }
                        }
                        // Runs on the background thread. Its OnChange call marshals the
                        // notification to the UI thread.
                        RefreshIsHeaderChecked();
                        return selectedRows;
                    }
                }, CancellationToken.None, TaskCreationOptions.None, _defaultTaskScheduler)
                   .ContinueWith(task =>
                       {
                            SetSelectedRows(task.Result);

                           ResetAddRow();
                           Rows.StopSuppressingNotifications();
                           GridBusy = false;

                           SysAction.RunAction(FullRefreshFinished);
                       }, _uiTaskScheduler);
            return task2;
        }

        //Filling item's notes collection with original description and generic notes attached to the item
        [NotNull]
        private ItemDoc AddNotesToRow([NotNull]InventoryGridRow row, [NotNull]ItemDoc item)
        {
            row.NotesCollection.Clear();
            row.OriginalDescription = null;
            int numAttachments = item.GetNumAttachments();
            if (numAttachments > 0)
            {
                ItemDoc note = item;
                int noteNumberForDisplay = 1;
                for (; numAttachments > 0; numAttachments--)
                {
                    if (note.GetNextSibling(out note))
                    {
                        if (note.ItemAutoCreated != ItemAutoCreatedType.OrigDescItemNote || row.OriginalDescription != null)
                        {
                            //Regular notes
                            row.NotesCollection.Add(new QuickEntryNote(EstData)
                                   {
                                       ItemDoc = note,
                                       NoteNumberForDisplay = string.Format("{0}.  ", noteNumberForDisplay++)
                                   });
                        }
                        else
                        {
                            //Original Description
                            row.OriginalDescription = Busi.EstimateData.Note.CreateNote(null, note, note.ID, item.ID);
                        }
                    }
                }
                item = note;
            }
            row.RefreshNotesCount();
            return item;
        }

        /// <summary>
        /// Sorts rows by the named InventoryGridRow property, read through reflection and compared
        /// with the default ordering of the boxed values. An unknown property does nothing. A state
        /// other than Ascending or Descending falls back to a full Refresh in estimate order.
        /// </summary>
        public void Sort([NotNull]string propertyName, SmartListColumn.SortingState sortState)
        {
            IEnumerable<InventoryGridRow> sortedRows = null;
            var property = typeof(InventoryGridRow).GetProperty(propertyName);
            if (property == null)
                return;

            switch (sortState)
            {
                case SmartListColumn.SortingState.Ascending:
                    sortedRows = Rows.OrderBy(row => property.GetValue(row, null));
                    break;
                case SmartListColumn.SortingState.Descending:
                    sortedRows = Rows.OrderByDescending(row => property.GetValue(row, null));
                    break;
                default:
                    break;
            }
            if (sortedRows == null)
            {
                Refresh();
                return;
            }

            _isSorted = true;
            OnChange(() => IsDragDropEnabled);
            GridBusy = true;
            // Notifications are suppressed on the calling thread before the background reorder and
            // resume in the UI continuation.
            Rows.SuppressNotifications();
            Task.Factory.StartNew(() =>
                {
                    RemoveAddRow();
                    sortedRows = sortedRows.ToList(); // have to "realize" sortedRows before clearing Rows, which is the datasource for sortedRows.  Otherwise, we get an empty grid.
                    lock (Rows)
                    {
                        Rows.Clear();
                        Rows.AddRange(sortedRows);
                        // In read-only mode or with several groups the sorted grid gets no add
                        // row. Otherwise a fresh add row is appended at the end.
                        if (MultipleGroupingsSelected || IsReadOnly)
                        {
                            return;
                        }
                        _addRowIndex = Rows.Count;
                        Rows.Insert(_addRowIndex, CreateAddRow());
                    }
                }, CancellationToken.None, TaskCreationOptions.None, _defaultTaskScheduler)
                .ContinueWith(task =>
                    {
                        GridBusy = false;
                        Rows.StopSuppressingNotifications();
                    }, _uiTaskScheduler);
        }

        [NotNull]
        public RelayCommand<InventoryGridRow> OrigDescriptionOpenCommand { get; private set; }

        public event Action<InventoryGridRow> OriginalDescriptionOpen;

        private void OrigDescriptionOpen([CanBeNull] InventoryGridRow row)
        {
            if (row != null)
            {
                SysAction.RunAction(OriginalDescriptionOpen, row);
            }
        }

    #endregion

    #region Originial Description related code

        /// <summary>
        /// Returns null when the row has no original description. Otherwise the editor gets this
        /// grid's read-only state.
        /// </summary>
        [CanBeNull]
        public OrigDescriptionViewModel GetOrigDescViewModel([NotNull]InventoryGridRow row)
        {
            if (row.OriginalDescription == null)
            {
                return null;
            }
            return new OrigDescriptionViewModel(_lineItemData, row.OriginalDescription){IsReadOnly = IsReadOnly};
        }

    #endregion

    #region Salvage and Retention Methods

        /// <summary>
        /// Shows the retention presenter which shows the retention adjustment view
        /// </summary>
        public SalvageRetentionPresenter GetSalvageRetentionPresenter()
        {
            InventoryGridRow row = SelectedRows.FirstOrDefault();
            if (row == null)
            {
                return null;
            }
            BeginEdit(row);
            var getPresenter = new LinGetPresenter();
            _salvageRetentionPresenter =
                    getPresenter.GetPresenter(LinPresenters.SalvageRetention, _lineItemData, row.TransferItem, _currentDispatcher, -1) as SalvageRetentionPresenter;
            _salvageRetentionPresenter.WindowClosedEvent += SalvageRetentionViewClosed;
            return _salvageRetentionPresenter;
        }

        /// <summary>
        /// Handles the closing of the new salvage and retneiton form
        /// </summary>
        /// <param name="model"></param>
        private void SalvageRetentionViewClosed(SalvageRetentionModel model)
        {
            _salvageRetentionPresenter.WindowClosedEvent -= SalvageRetentionViewClosed;
            InventoryGridRow row = SelectedRows.FirstOrDefault();
            if (row == null) return;
            
            EndEdit(row);
        }

    #endregion

    #region Verify Price Notes

        /// <summary>
        /// Receives a verify price note from either the price list or price change window and adds it to the selected item
        /// </summary>
        /// <param name="verifyPriceNoteMessage"></param>
        private void ReceiveVerifyPriceNoteMsg(VerifyPriceNoteMessage verifyPriceNoteMessage)
        {

            // no need for multi - select, only the selected item
            InventoryGridRow row = GetSelectedItem();
            if (row != null && verifyPriceNoteMessage != null)
            {
                AddNoteToItem(row, verifyPriceNoteMessage.Note);

                if (row.IsHighlighted)
                {
                    ModifySelectedRows(r=>r.IsHighlighted = false);
                }

                Refresh(new[] {row.Id});
            }
        }

        /// <summary>
        /// Generic note used
        /// </summary>
        /// <param name="row"></param>
        /// <param name="noteText"></param>
        private void AddNoteToItem(InventoryGridRow row, string noteText)
        {
            Busi.EstimateData.Note note = _lineItemData.GetNoteForInsertion(row.Id);
            note.RtfDescription = noteText;
            note.IsAttached = true;
            note.Coverage = row.Coverage;
            _lineItemData.PrepareForNoteInsertAndSave(note);
        }

    #endregion

    #region Notes Related Methods

        [CanBeNull]
        public NotesEditorPresenter GetNotesPresenter([NotNull]InventoryGridRow row)
        {
            if (row.IsAddRow)
            {
                return null;
            }
            var getPresenter = new LinGetPresenter();
            var trItem = row.TransferItem;

            if (row.IsDetachedNote && !trItem.Attached)
            {
                ItemDoc item;
                object presenter = null;
                if (EstData.Get(trItem.RefItemID, out item))
                {
                    // walk back to the line item the note belongs to
                    ItemDoc previousItem = item;
                    // The empty loop body is intended: the condition itself steps back one sibling
                    // at a time until a SummaryRef or the first sibling is reached.
                    while (previousItem.GetPrevSibling(out previousItem) && previousItem.Type != ProjItemType.SummaryRef)
                    {
                    }

                    // don't use transfer item.  For this purpose we use above/below information.  no Cat Sel required
                    TransferItemDoc ti = TransferItemDoc.Create();
                    ti.RefItemID = previousItem == null ? 0 : previousItem.ID;
                    presenter = getPresenter.GetPresenter(LinPresenters.DistributedNote, _lineItemData, ti, _currentDispatcher, item.ID);

                    return presenter as NotesEditorPresenter;
                }
            }

            return getPresenter.GetPresenter(LinPresenters.NotesEditor, _lineItemData, trItem, _currentDispatcher, noteCollection: row.NotesCollection) as NotesEditorPresenter;
        }

        #endregion

    #region Message User Display Related Methods

        public event Action<string, Action> Warning;

        public void SendWarning([NotNull]string message)
        {
            SendWarning(message, null);
        }

        public void SendWarning([NotNull]string message, [CanBeNull]Action onClosed)
        {
           SysAction.RunAction(Warning, message, onClosed);
        }

        public event YesNoQuestionDelegate YesNoQuestion;
        public event YesNoQuestionWithDefaultButtonDelegate YesNoQuestionWithDefaultButton;
        public event YesNoQuestionWithShowAgainDelegate YesNoShowAgainQuestion;

        /// <summary>
        /// With no subscriber the answer is an immediate no, so confirm-gated actions do not run.
        /// </summary>
        private void AskYesNoQuestion([NotNull]string message, [NotNull]Action<bool> onQuestionAnswered)
        {
            YesNoQuestionDelegate question = YesNoQuestion;
            if (question != null)
            {
                question(message, onQuestionAnswered);
                return;
            }
            onQuestionAnswered(false);
        }

        /// <summary>
        /// Same fallback as AskYesNoQuestion. defaultButtonSelected is passed to the view, and
        /// paste passes false.
        /// </summary>
        private void AskYesNoQuestionWithDefaultButton([NotNull]string message, [NotNull]Action<bool> onQuestionAnswered,bool defaultButtonSelected = true)
        {
            YesNoQuestionWithDefaultButtonDelegate question = YesNoQuestionWithDefaultButton;
            if (question != null)
            {
                question(message, onQuestionAnswered,defaultButtonSelected);
                return;
            }
            onQuestionAnswered(false);
        }

        private void AskYesNoShowAgainQuestion([NotNull]string message, Action<bool,bool> onQuestionAnswered)
        {
            YesNoQuestionWithShowAgainDelegate question = YesNoShowAgainQuestion;
            if (question != null)
            {
                question(message, RS.DONT_ASK_AGAIN, onQuestionAnswered);
                return;
            }
            onQuestionAnswered(false, false);
        }

    #endregion

    #region General Helper Functions Selection and Categorization Functions

        [CanBeNull]
        public Action CheckSelectionForInterview { get; set; }

        private void ClearSelectionCacheFlags()
        {
            _changedSelection = true;
            _changedSelectedItemIDs = true;
        }

        /// <summary>
        /// Called on every selection change. The three "all selected" properties are raised even
        /// when RefreshCommands left their values unchanged.
        /// </summary>
        private void ChangedSelection()
        {
            ClearSelectionCacheFlags();
            SysAction.RunAction(CheckSelectionForInterview);
            RefreshCommands();
            OnChange(() => AllSelectedItemsAreBold);
            OnChange(() => AllSelectedItemsAreUnderlined);
            OnChange(() => AllSelectedItemsAreSkipped);
        }

        /// <summary>
        /// Cached until the selection or read-only state changes.
        /// </summary>
        public bool NotReadOnlyAndItemsSelected
        {
            get
            {
                if (_changedSelection)
                {
                    _notReadOnlyAndItemsSelectedCache = !IsReadOnly && SelectedRows.Count > 0;
                    _changedSelection = false;
                }
                return _notReadOnlyAndItemsSelectedCache;
            }
        }


        /// <summary>
        /// Returns the IDs for all of the items marked in the QuickDataEntryBox control
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public IDRefList GetSelectedItemIDs()
        {
            if (_changedSelectedItemIDs)
            {
                var ids = new IDRefList();
                foreach (InventoryGridRow row in SelectedRows)
                {
                    if (!row.IsAddRow)
                    {
                        ids.Add(row.Id);
                    }
                }
                _selectedItemIDsCache = ids;
                _changedSelectedItemIDs = false;
            }
            return _selectedItemIDsCache;
        }

        #endregion

    #region Swap and Replace

        public bool CanReplaceSelectedItem()
        {
            InventorySelectedRowState state = GetSelectedRowState();
            return state.IsReplaceLineItemEnabled;
        }

    #endregion

    #region Drag and Drop Functionality

        [NotNull]
        public RelayCommand<RowReorderEventArgs> ReorderRowsCommand { get; private set; }

        /// <summary>
        /// The drop index is clamped to the last row and the add row is never moved. If RowsToMove
        /// is null, nothing happens.
        /// </summary>
        private void OnRowReorder([NotNull]RowReorderEventArgs e)
        {
            IList rowsToMove = e.RowsToMove;
            if (rowsToMove == null)
            {
                return;
            }

            int maxIndex = Rows.Count - 1;
            int dropIndex = Math.Min(e.DropIndex, maxIndex);
            InventoryGridRow rowOver = Rows.ElementAtOrDefault(dropIndex);

            var rows = new List<InventoryGridRow>();
            foreach (InventoryGridRow row in rowsToMove)
            {
                if (!row.IsAddRow)
                {
                    rows.Add(row);
                }
            }

            MoveRows(rowOver, dropIndex, rows);
        }

        /// <summary>
        /// Moves the rows in the grid first, then in the estimate. Each moved row is taken out and
        /// reinserted just above rowOver, keeping the order of rowsToMove. For example, A B C D
        /// with [A,B] dropped on D becomes C A B D.
        /// </summary>
        private void MoveRows([NotNull]InventoryGridRow rowOver, int dropIndex, [NotNull]List<InventoryGridRow> rowsToMove)
        {
            // remove handled rows from the original location
            Rows.SuppressNotifications();
            for (int i = 0; i < rowsToMove.Count; i++)
            {
                InventoryGridRow rowMovingDown = rowsToMove[i];
                if (rowMovingDown != rowOver)
                {
                    Rows.Remove(rowMovingDown);
                    Rows.Insert(Rows.IndexOf(rowOver), rowMovingDown);
                }
            }
            Rows.StopSuppressingNotifications();

            var ids = new IDRefList();
            foreach (InventoryGridRow row in rowsToMove)
            {
                ids.Add(row.Id);
            }

            // The three branches choose how the estimate order changes to match the drop: shift to
            // the top, shift to the bottom, or MoveItemsBefore rowOver's item.
            if (dropIndex == 0)
            {
                // if we dropped in the very first row, move all rows to the top.  Best for user performance when grouped together.
                EstData.ShiftSelectedItems(ids, ItemShiftType.ShiftTopCycle);
            }
            else if ((dropIndex == Rows.Count - 1 && Rows[dropIndex].IsAddRow) || rowOver.Id == -1)
            {
                // if we dropped in the very bottom row, move all rows to the bottom.  Best for user performance when grouped together.
                EstData.ShiftSelectedItems(ids, ItemShiftType.ShiftBottomCycle);
            }
            else
            {
                EstData.MoveItemsBefore(ids, rowOver.Id);
            }

            // fix the attached notes if they are now out of sync
            ItemDoc parent = null;
            // After the move, each moved attached item whose parent cannot be found becomes
            // unattached with NotAssigned availability. Otherwise it takes its parent's
            // availability.
            for (int i = 0; i < ids.Count; i++)
            {
                ItemDoc item;
                if (EstData.Get(ids[i], out item) && item.Attached)
                {
                    item.GetItemAttachedTo(out parent);
                    if (parent == null)
                    {
                        // something is wrong put it back beneath the parent note
                        item.Attached = false;
                        item.Availability = ItemAvailabilityType.NotAssigned;
                    }
                    else
                    {
                        item.Availability = parent.Availability;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Takes the property name from a lambda such as () =&gt; GridBusy and raises
        /// PropertyChanged on the UI thread. The body must be a member access, or the cast throws.
        /// </summary>
        protected void OnChange<T>([NotNull]Expression<Func<T>> exp)
        {
            MemberExpression body = (MemberExpression)exp.Body;
            string propertyName = body.Member.Name;
            ExecuteOnUIThread(() =>
                {
                    RaisePropertyChanged(propertyName);
                });
        }

        #region Search

        [CanBeNull]
        public Action<List<CatSelDescription>, InventoryGridRow> SearchItemsChanged;

        public Action OnItemReplaced;

        /// <summary>
        /// Sends the newly selected row, which can be null, to the interview tab and resets the
        /// find box.
        /// </summary>
        public void InterviewSelectionChanged([NotNull]InventoryGridRow row)
        {
            SysAction.RunAction(SetSearchResultsOnInterviewTab, row);
            EstimateMessenger.GetMessenger(EdPl.ED).Send(new ResetFindMessage());
        }

        [NotNull]
        private List<Tuple<string, int>> SearchComplete
        {
            get { return _searchComplete ?? (_searchComplete = new List<Tuple<string, int>>()); }
        }

        /// <summary>
        /// A null result treats the most recently queued search as finished without results and
        /// puts its row back to "no search started". A result with options marks every queued entry
        /// with the same search string as complete.
        /// </summary>
        public void DoSearchComplete([CanBeNull]SearchResultsSet searchResultSet)
        {
            lock (SearchComplete)
            {
                if (searchResultSet == null)
                {
                    RemoveLastAddedFromSearchComplete();
                }
                else if (searchResultSet.SearchOptions != null)
                {
                    RemoveItemFromSearchComplete(searchResultSet.SearchOptions.SearchString);
                }
            }
        }

        private void RemoveLastAddedFromSearchComplete()
        {
            int lastIndex = SearchComplete.Count - 1;
            if (lastIndex >= 0)
            {
                SetRowSearchStatusNoSearchStarted(SearchComplete[lastIndex].Item2);
                SearchComplete.RemoveAt(lastIndex);
            }
        }

        private void RemoveItemFromSearchComplete(string searchString)
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = SearchComplete.Count - 1; i >= 0; i--)
            {
                if (SearchComplete[i].Item1 == searchString)
                {
                    SetRowSearchStatusSearchComplete(SearchComplete[i].Item2);
                    SearchComplete.RemoveAt(i);
                }
            }
        }

        private void SetRowSearchStatusNoSearchStarted(int id)
        {
            foreach (InventoryGridRow row in Rows)
            {
                if (row.Id == id)
                {
                    row.SearchStatus = SEARCH_STATUS.NO_SEARCH_STARTED;
                    break;
                }
            }
        }

        private void SetRowSearchStatusSearching(int id)
        {
            foreach (InventoryGridRow row in Rows)
            {
                if (row.Id == id)
                {
                    row.SearchStatus = SEARCH_STATUS.SEARCHING;
                    break;
                }
            }
        }

        private void SetRowSearchStatusSearchComplete(int id)
        {
            foreach (InventoryGridRow row in Rows)
            {
                if (row.Id == id)
                {
                    row.SearchStatus = SEARCH_STATUS.SEARCH_COMPLETED;
                    break;
                }
            }
        }

        /// <summary>
        /// Queues one search per term, keyed by SearchProcessor.CleanSearchString of the
        /// description and the row ID, and marks each row as searching. DoSearchComplete later
        /// compares that key with SearchOptions.SearchString using ordinal equality. Mismatched
        /// list lengths cancel the whole call.
        /// </summary>
        public void PerformSearch([NotNull]List<CatSelDescription> searchTerms, [NotNull]List<int> searchTermIDs, [NotNull]InventoryGridRow searchItem)
        {
            int count = searchTerms.Count;
            if (count != searchTermIDs.Count)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                SearchComplete.Add(new Tuple<string, int>(SearchProcessor.CleanSearchString(searchTerms[i].Description), searchTermIDs[i]));
                SetRowSearchStatusSearching(searchTermIDs[i]);
            }
            SysAction.RunAction(SearchItemsChanged, searchTerms, searchItem);
        }

        /// <summary>
        /// Single-row variant. The row is marked as searching after SearchItemsChanged has been
        /// raised.
        /// </summary>
        public void PerformSearch([NotNull]InventoryGridRow row)
        {
            var searchTerm = new CatSelDescription(row.Category, row.DisplaySelector, row.Description);
            SearchComplete.Add(new Tuple<string, int>(SearchProcessor.CleanSearchString(searchTerm.Description), row.Id));
            SysAction.RunAction(SearchItemsChanged, new List<CatSelDescription> { searchTerm }, row);
            row.SearchStatus = SEARCH_STATUS.SEARCHING;
        }

        [CanBeNull]
        public IPlAutoSuggest PlSuggest
        {
            get { return _plSuggest; }
            set
            {
                _plSuggest = value;
                OnChange(() => PlSuggest);
            }
        }

        [CanBeNull]
        public MILSuggest MILSuggest
        {
            get { return _milSuggest; }
            set
            {
                _milSuggest = value;
                OnChange(() => MILSuggest);
            }
        }

        public bool EnableSearch
        {
            get { return _enableSearch; }
            set
            {
                _enableSearch = value;
                RaisePropertyChanged("EnableSearch");
            }
        }

        /// <summary>
        /// A price list suggestion is appended by its category and selector code, and a MIL
        /// suggestion as a search result item. Neither selects the add row afterwards, and other
        /// result types are ignored.
        /// </summary>
        public void AddSuggestResult([CanBeNull]string searchText, [NotNull]ISuggestResult result, [CanBeNull]Action OnComplete)
        {
            if (result is PlSuggestResult)
            {
                AddPriceListItems(new List<string> { Item.BuildCode(result.Category, result.Selector) }, false, OnComplete);
                return;
            }
            var milResult = result as MILSuggestResult;
            if (milResult != null)
            {
                AddSearchResultItem(searchText, new List<SearchResultItem> { milResult.SearchResultItem }, null, false, OnComplete);
            }
        }

        /// <summary>
        /// Replaces only when exactly one modify row is selected.
        /// </summary>
        public void ReplaceWithSuggestResult([CanBeNull]string searchText, [NotNull]ISuggestResult result)
        {
            if (SelectedRows.Count == 1)
            {
                InventoryGridRow row = SelectedRows.FirstOrDefault();
                if (row != null && row.IsModifyRow)
                {
                    if (result is PlSuggestResult)
                    {
                        ReplaceWithPriceListItem(Item.BuildCode(result.Category, result.Selector), row);
                        return;
                    }
                    var milResult = result as MILSuggestResult;
                    if (milResult != null)
                    {
                        ReplaceWithSearchResultItem(searchText, milResult.SearchResultItem, null, row);
                    }
                }
            }
        }

        /// <summary>
        /// Each code is split into category and selector, and codes not found in the price list are
        /// dropped. When none resolve, nothing is inserted and OnComplete is not called. Otherwise
        /// the items are appended with duplicate checks, and the add row is selected afterwards by
        /// default.
        /// </summary>
        public void AddPriceListItems([NotNull]List<string> codes, bool selectAddRow = true, Action OnComplete = null)
        {
            var container = new TransferContainerDoc();
            foreach (string code in codes)
            {
                string cat, sel;
                Item.ExtractCodePieces(code, out cat, out sel);
                TransferItemDoc trItem = SearchPadUtils.GetTransferItemDocFromPL(EdPl, cat, sel);
                if (trItem != null)
                {
                    container.AddItem(trItem);
                }
            }

            if (container.Items.ItemCount > 0)
            {
                Action<IDRefList> complete;
                if (selectAddRow)
                {
                    complete = idRefList =>
                        {
                            SelectAddRow();
                            SysAction.RunAction(OnComplete);
                        };
                }
                else
                {
                    complete = idRefList => SysAction.RunAction(OnComplete);
                }
                var insertData = GetLinUtilInsertData(container, -1, false, true);
                AddTransferItems(insertData, true, complete);
            }
        }

        /// <summary>
        /// Distributed rows are never replaced. ModifyItem first loads the row into _lineItemData,
        /// so ReplaceWithItem copies attributes from that item. The new item is built in the first
        /// marked group with the price list's default activity.
        /// </summary>
        public void ReplaceWithPriceListItem([NotNull]string code, [CanBeNull]InventoryGridRow row = null)
        {
            if (row == null)
            {
                row = SelectedRows.FirstOrDefault();
                if (row == null)
                {
                    return;
                }
            }
            if (!row.IsDistributed)
            {
                _lineItemData.ModifyItem(row.TransferItem.RefItemID);
                string cat, sel;
                Item.ExtractCodePieces(code, out cat, out sel);
                PLItemDoc plItem;
                if (EdPl.PL.GetItem(cat, sel, out plItem))
                {
                    TransferItemDoc newItem = EstData.GetFromPLAsUsedInEstimate(EdPl.PL, EstData.EstItemsGroupMarks[0], plItem, EdPl.GetDefaultActivity(plItem), ItemFlags.ParentFirst);
                    ReplaceWithItem(newItem, null, row.Id, RS.EWD2_REPLACE_PL);
                    row.SearchStatus = SEARCH_STATUS.NO_SEARCH_STARTED;
                }
            }
        }

        public void AddSearchResultItem([CanBeNull]string searchText, [NotNull]SearchResultItem item, [CanBeNull]SearchResultItem retiredItem)
        {
            AddSearchResultItem(searchText, new List<SearchResultItem> { item }, retiredItem, true, null);
        }

        /// <summary>
        /// Waits for the depreciation list, then builds the container and inserts on the UI
        /// scheduler. Search feedback is recorded per item, and the item statistics below are
        /// logged straight away, before the asynchronous insert has finished.
        /// </summary>
        public void AddSearchResultItem([CanBeNull]string searchText, [NotNull]List<SearchResultItem> items, [CanBeNull]SearchResultItem retiredItem = null, bool selectAddRow = true, Action OnComplete = null)
        {
            EstData.EnsureDeprListAsync(() =>
                {
                    Task.Factory.StartNew(() =>
                        {
                            TransferContainerDoc container = CreateTransferContainerDoc();
                            EstData estData = EstData;
                            foreach (SearchResultItem searchItem in items)
                            {
                                TransferItemDoc trItem = SearchPadUtils.ToTransferItemDoc(searchItem, estData);
                                container.AddItem(trItem);
                                EstData.SearchFeedbackManager.Addition(trItem, searchText);
                            }

                            Action<IDRefList> complete;
                            if (selectAddRow)
                            {
                                complete = idRefList =>
                                    {
                                        SelectAddRow();
                                        SysAction.RunAction(OnComplete);
                                    };
                            }
                            else
                            {
                                complete = idRefList => SysAction.RunAction(OnComplete);
                            }
                            var insertData = GetLinUtilInsertData(container, -1, false, true);
                            AddTransferItems(insertData, true, complete, retiredItem);
                        }, CancellationToken.None, TaskCreationOptions.None, _uiTaskScheduler);
                });

            foreach (SearchResultItem addedItem in items)
            {
                LogMILItemAddedOrReplaced(addedItem, retiredItem, searchText, null);
            }
        }

        /// <summary>
        /// Stamps the container with this estimate's currency, labor cost model and project code.
        /// </summary>
        [NotNull]
        private TransferContainerDoc CreateTransferContainerDoc()
        {
            return new TransferContainerDoc
                {
                    Currency = EstData.Info.Currency,
                    LaborCostModel = EstData.Prm.LaborCostModel,
                    EstName = EstData.Info.ProjCode
                };
        }

        /// <summary>
        /// Falls back to the first selected row when none is given. When that row's RefItemID is 0,
        /// the item is also added as a new line. A non-distributed row is loaded for modification,
        /// and the replacement runs on the UI thread once the depreciation list is ready.
        /// </summary>
        public void ReplaceWithSearchResultItem(string searchText, [NotNull]SearchResultItem item, [CanBeNull]SearchResultItem retiredItem = null, [CanBeNull]InventoryGridRow row = null)
        {
            if (row == null)
            {
                row = SelectedRows.FirstOrDefault();
                if (row == null)
                {
                    return;
                }
                if (row.TransferItem.RefItemID == 0)
                {
                    AddSearchResultItem(searchText, item, retiredItem);
                }
            }
            if (!row.IsDistributed)
            {
                _lineItemData.ModifyItem(row.TransferItem.RefItemID, _lineItemData.GroupMarks, true);
                EstData.EnsureDeprListAsync(() =>
                    {
                        TransferItemDoc trItem = SearchPadUtils.ToTransferItemDoc(item, EdPl.ED);
                        string text = _replaceMILText ?? RS.XACTCONTENTS;
                        EstData.SearchFeedbackManager.Replacement(trItem, _lineItemData.TransferItem, searchText);
                        ExecuteOnUIThread(() =>
                            {
                                ReplaceWithItem(trItem, retiredItem, row.Id, text);
                                row.SearchStatus = SEARCH_STATUS.NO_SEARCH_STARTED;
                            });
                    });
                LogMILItemAddedOrReplaced(item, retiredItem, searchText, row.TransferItem);
            }
        }

        /// <summary>
        /// Replaces item id in place with newItem. The order is: cat and selector checked, restore
        /// point saved, the price-verified, item-definition and both MIL auto notes removed, the
        /// old item's attributes and Custom1 to Custom4 copied, the retired item recorded, then the
        /// item modified while ignoring splits. Expects _lineItemData.TransferItem to hold the item
        /// being replaced.
        /// </summary>
        private void ReplaceWithItem([NotNull]TransferItemDoc newItem, [CanBeNull]SearchResultItem retiredItem, int id, [NotNull]string SaveRestorePoint)
        {
            EstData estData = EstData;
            TransferItemDoc oldItem = _lineItemData.TransferItem;
            ItemDoc item;
            if (estData.Get(id, out item))
            {
                _lineItemData.CheckCatSelBeforeReplace(ref newItem);
                CSEstUIExchange uiExchange = estData.UIExchange;
                if (uiExchange != null)
                {
                    uiExchange.EDCommSaveRestorePoint(SaveRestorePoint);
                }
                estData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.PriceVerifiedNote);
                estData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.ItemDefinitionNote);
                estData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.MILReplacementNote);
                estData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.MILRetiredItemNote);
                EdPl.CopyItemAttributes(oldItem, newItem, true);
                newItem.Custom1 = oldItem.Custom1;
                newItem.Custom2 = oldItem.Custom2;
                newItem.Custom3 = oldItem.Custom3;
                newItem.Custom4 = oldItem.Custom4;
                newItem.MILRetiredInfo = retiredItem;
                EdPl.LIN_ModifyItemIgnoreSplit(item.ID, newItem, true);
                SysAction.RunAction(OnItemReplaced);
                estData.Changed = true;
                Refresh(new[] { item.ID });
                if (uiExchange != null)
                {
                    uiExchange.Refresh(CommunicateMessage.RefreshLineItems);
                }
            }
        }

        /// <summary>
        /// Logs only when core tables exist and search item statistics are available. For a
        /// replacement, the old category, selector, description, source and unit price, rounded to
        /// the estimate's price decimals, are recorded too.
        /// </summary>
        private void LogMILItemAddedOrReplaced([NotNull]SearchResultItem item, [CanBeNull]SearchResultItem retiredItem, [CanBeNull]string searchText, TransferItemDoc replacedItem)
        {
            if (EstData.Xm8State.CoreTables != null && EstData.Xm8State.IsAvailable(AvailableEnum.SearchItemStats))
            {
                var stat = new AddedItemStatDoc();
                stat.SearchedText = searchText;
                stat.CopyFromSearchResultItems(item, retiredItem);
                if (replacedItem != null)
                {
                    stat.IsReplacement = true;
                    stat.ReplacedItemCat = replacedItem.Cat;
                    stat.ReplacedItemDesc = replacedItem.Desc;
                    stat.ReplacedItemPrice = (decimal)(double)replacedItem.GetUnitPrice(replacedItem.Act, EstData.QuickLookup.UnitPriceDecPlaces);
                    stat.ReplacedItemSel = replacedItem.Sel;
                    stat.ReplacedItemSource = replacedItem.Source;
                }
                SearchProcessor.SendItemAddedStats(stat);
            }
        }

        /// <summary>
        /// Selects the row after the first selected one, matched by Id. For example, a match at
        /// index 3 of 10 selects 4. A selection that is not found, or the last row, leaves the
        /// selection unchanged.
        /// </summary>
        public void SelectNextRow()
        {
            InventoryGridRow selectedRow = SelectedRows.FirstOrDefault();
            if (selectedRow != null)
            {
                int count = Rows.Count;
                int nextIndex = -1;
                for (int i = 0; i < count; i++)
                {
                    if (selectedRow.Id == Rows[i].Id)
                    {
                        nextIndex = i;
                        break;
                    }
                }
                nextIndex++;
                if (nextIndex > 0 && nextIndex < count)
                {
                    SetSelectedRows(new List<InventoryGridRow> { Rows[nextIndex] });
                }
            }
        }

        #endregion
    }
}
