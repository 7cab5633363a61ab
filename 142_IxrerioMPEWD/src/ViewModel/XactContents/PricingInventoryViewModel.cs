/*
 * Keeps a list of the inventory grid's modify rows and drives single-item selection through it for
 * a pricing view. The grid view model owns the rows. Refresh rebuilds LineItems from them and
 * subscribes to the grid's collection changes, and CleanUpActions detaches again. Each selection
 * runs SelectedItemChangedExecute, which marks the row and collects its codes plus a few following
 * uncached rows for SelectionChanged. Replace, skip and verify actions move on through SelectNext,
 * while the item information, attachment and original-description commands act on the selected row
 * and hand presenters to event subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;

namespace Ixrerio.MP.EWD.ViewModel.XactContents {
		/// <summary>
		/// Exposes the current row to other components through GetSelectedItem.
		/// </summary>
		public class PricingInventoryViewModel : ViewModelBase, INotifyPropertyChangedHandler, VelroFenContentsSelectedItemProvider {
		[NotNull]
		private readonly InventoryGridViewModel _inventoryGridViewModel;
		/// <summary>
		/// Runs through ItemReplaced whenever the grid reports a replacement, using whatever value
		/// the field holds at that moment.
		/// </summary>
		public Action OnItemReplaced;
		private readonly Dispatcher _dispatcher;

		[NotNull]
		public Busi.EDPL.EDPL EdPl => _inventoryGridViewModel.EdPl;

		/// <summary>
		/// Ids whose codes have already gone out in a SelectionChanged list. Nothing in this class
		/// removes entries, so each row is sent at most once as a look-ahead row. The selected row
		/// itself is sent every time.
		/// </summary>
		[NotNull]
		private List<int> LineItemCache { get; set; }

		/// <summary>
		/// Index into LineItems of the row last marked IsSelected, or -1 until one is marked. It is
		/// checked against Count before use because rebuilds can shrink the list.
		/// </summary>
		private int _previousItem = -1;
		/// <summary>
		/// Makes the first SelectedItemChangedExecute call return without effect. After that the
		/// flag stays false.
		/// </summary>
		private bool _skipFirstSelectionChangedBecauseWPFIsStupid = true;

				/// <summary>
				/// Bold, Underline and LineItemAttachments reuse the grid's commands, and the
				/// others wrap handlers here. Assigning the grid's OnItemReplaced overwrites any
				/// earlier callback. No Rows subscription is made here, so Refresh must run before
				/// grid changes reach LineItems.
				/// </summary>
				public PricingInventoryViewModel([NotNull] InventoryGridViewModel igvm, Dispatcher dispatcher) {
			_dispatcher = dispatcher;
			_inventoryGridViewModel = igvm;
			LineItemCache = new List<int>();
			LineItems = new BatchObservableCollection<InventoryGridRow>();

			SelectedItemChanged = new RelayCommand(SelectedItemChangedExecute);
			SelectedItemChanging = new RelayCommand(SelectedItemChangingExecute);
			Bold = _inventoryGridViewModel.BoldCommand;
			Underline = _inventoryGridViewModel.UnderlineCommand;

			SkipPricing = new RelayCommand(SkipPricingHandler);
			LineItemAttachments = _inventoryGridViewModel.ShowLineItemAttachmentsCommand;

			_inventoryGridViewModel.OnItemReplaced = ItemReplaced;

			// These predicates read SelectedItem, so RefreshCommands must run before the UI sees
			// new enabled states.
			AttachItemInformationNoteCommand = new RelayCommand(AddItemInformationAsNote, CanAttachItemInformation);
			ShowItemInformationCommand = new RelayCommand(ShowItemInformation, HasItemInformation);

			ShowLineItemAttachmentsCommand = new RelayCommand(ShowLineItemAttachmentsHandler);
			RemoveOrigDescriptionCommand = new RelayCommand(RemoveOrigDescriptionHandler, HasOrigDescAndNotReadOnly);
			SearchOnOriginalDescriptionCommand = new RelayCommand(SearchOnOriginalDescriptionHandler, HasOrigDescAndNotReadOnly);
		}

		/// <summary>
		/// Needs a selected row with estimate data that is not read-only, and price-list info as
		/// checked by HasItemInformation.
		/// </summary>
		private bool CanAttachItemInformation() {
			if (SelectedItem == null || SelectedItem.EstData == null) {
				return false;
			}
			return !SelectedItem.EstData.IsReadOnly() && HasItemInformation();
		}

		/// <summary>
		/// Looks up the row's category, selector and activity in the price list with the info flag.
		/// The result is true only when the lookup returns ErrorStatus.Success.
		/// </summary>
		private bool HasItemInformation() {
			if (SelectedItem == null) {
				return false;
			}
			TransferItemDoc trItem = SelectedItem.TransferItem;
			return trItem.GetFromPriceList(
				EdPl.PL, trItem.Cat, trItem.Sel, trItem.Act, ItemFlags.Inf, LaborEfficienciesType.Pricelist) == ErrorStatus.Success;
		}

		private bool HasOrigDescAndNotReadOnly() {
			if (SelectedItem == null || SelectedItem.EstData == null) {
				return false;
			}
			return SelectedItem.OriginalDescription != null && !SelectedItem.EstData.IsReadOnly();
		}

		private void ItemReplaced() {
			SysAction.RunAction(OnItemReplaced);
		}

		/// <summary>
		/// A removal or a Reset rebuilds LineItems from the grid's rows.
		/// </summary>
		private void Rows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if (e == null) {
				return;
			}

			// Move and Replace actions change nothing here.
			switch (e.Action) {
				case NotifyCollectionChangedAction.Add:
					IList newRows = e.NewItems;
					if (newRows == null) {
						break;
					}

					foreach (object row in newRows) {
						var item = row as InventoryGridRow;
						if (item == null || !item.IsModifyRow) {
							continue;
						}

						// Appends at the end of LineItems whatever the row's position in the grid.
						LineItems.Add(item);						
						// A count of 1 means the list was empty before this row, so the row
						// becomes the selection. Adding two modify rows to an empty list selects
						// only the first.
						if (LineItems.Count == 1) {
							SelectedItem = LineItems.FirstOrDefault();
							SelectedItemChangedExecute();
						}

						this.OnChange(() => LineItems);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Reset:
					SetLineItems();
					break;
			}
		}

				/// <summary>
				/// Rebuilds the list and then subscribes to the grid rows. Repeated calls keep a
				/// single subscription, which CleanUpActions removes.
				/// </summary>
				public void Refresh() {
			SetLineItems();
			_inventoryGridViewModel.Rows.CollectionChanged -= Rows_CollectionChanged;
			_inventoryGridViewModel.Rows.CollectionChanged += Rows_CollectionChanged;
		}

				/// <summary>
				/// Clears the grid's OnItemReplaced unconditionally, even if another object set it
				/// later.
				/// </summary>
				public void CleanUpActions() {
			_inventoryGridViewModel.OnItemReplaced = null;
			_inventoryGridViewModel.Rows.CollectionChanged -= Rows_CollectionChanged;
		}

		[CanBeNull]
		public InventoryGridRow SelectedItem {
			get {
				return _selectedItem;
			}
			// There is no equality check, so assigning the same row still runs RefreshUIStuff and
			// raises the change. Marking, caching and SelectionChanged happen only in
			// SelectedItemChangedExecute, not here.
			set {
				_selectedItem = value;
				SysAction.RunAction(RefreshUIStuff);
				this.OnChange(() => SelectedItem);
			}
		}

				[CanBeNull]
		public InventoryGridRow GetSelectedItem() {
			return SelectedItem;
		}

		[CanBeNull]
		public Action RefreshUIStuff { get; set; }

		[CanBeNull]
		public Action ScrollIntoView { get; set; }

		[CanBeNull]
		public Action<string> Warning { get; set; }

		[NotNull]
		public BatchObservableCollection<InventoryGridRow> LineItems { get; private set; }

		[CanBeNull]
		private InventoryGridRow _selectedItem;

		public bool ReplaceEnabled {
			get { return _inventoryGridViewModel.CanReplaceSelectedItem(); }
		}

		/// <summary>
		/// While true, SelectedItemChangedExecute returns early. SetLineItems resets it to false.
		/// </summary>
		public bool SkipSearchingUntilDataLoadedEvent { private get; set; }

		public string ShowItemInfoHeader { get { return RS.EWD2_VIEW_ITEM_INFORMATION; } }

		public string AddItemInfoHeader { get { return RS.QUICK_ENTRY_MENU_ADD_ITEM_INFO_NOTE; } }

		public string LineItemAttachmentsHeader { get { return RS.QUICK_ENTRY_MENU_LINE_ITEM_ATTACH; } }

		public string RemoveOrigDescHeader { get { return RS.REMOVE_ORIGINAL_DESCRIPTION; } }

		public string SearchOrigDescHeader { get { return RS.SEARCH_ORIGINAL_DESCRIPTION; } }

				[NotNull]
		public ICommand SelectedItemChanged { get; private set; }

				[NotNull]
		public ICommand SelectedItemChanging { get; private set; }

				[CanBeNull]
		public ICommand Bold { get; private set; }

				[CanBeNull]
		public ICommand Underline { get; private set; }

				[CanBeNull]
		public ICommand SkipPricing { get; private set; }

				[CanBeNull]
		public ICommand LineItemAttachments { get; private set; }

				[CanBeNull]
		public ICommand OrigDescriptionOpenCommand {
			get { return _inventoryGridViewModel.OrigDescriptionOpenCommand; }
		}

				[CanBeNull]
		public ICommand GoToLineNumberCommand {
			get { return _inventoryGridViewModel.GoToLineNumberCommand; }
		}

		#region Quick Entry UI Element Commands
		public RelayCommand ShowItemInformationCommand { get; private set; }
		public RelayCommand AttachItemInformationNoteCommand { get; private set; }
		public RelayCommand ShowLineItemAttachmentsCommand { get; private set; }
		public RelayCommand RemoveOrigDescriptionCommand { get; private set; }
		public RelayCommand SearchOnOriginalDescriptionCommand { get; private set; }

		/// <summary>
		/// Raises CanExecuteChanged on the five quick-entry commands so their predicates are
		/// re-read against the current SelectedItem.
		/// </summary>
		public void RefreshCommands() {
			ShowItemInformationCommand.RaiseCanExecuteChanged();
			AttachItemInformationNoteCommand.RaiseCanExecuteChanged();
			ShowLineItemAttachmentsCommand.RaiseCanExecuteChanged();
			RemoveOrigDescriptionCommand.RaiseCanExecuteChanged();
			SearchOnOriginalDescriptionCommand.RaiseCanExecuteChanged();
		}
		#endregion

		#region Events

		/// <summary>
		/// The add and remove accessors combine handlers into private fields, which the handlers
		/// below invoke through SysAction.RunAction.
		/// </summary>
		private Action<ItemFeatureComparisonViewModel> _itemFeatureComparisonViewModelCreated;
		public event Action<ItemFeatureComparisonViewModel> ShowFeatureComparisonForm {
			add { _itemFeatureComparisonViewModelCreated = (Action<ItemFeatureComparisonViewModel>)Delegate.Combine(_itemFeatureComparisonViewModelCreated, value); }
			remove { _itemFeatureComparisonViewModelCreated = (Action<ItemFeatureComparisonViewModel>)Delegate.Remove(_itemFeatureComparisonViewModelCreated, value); }
		}

		private Action<ItemDefGraphicFormPresenter> _showItemDefinitionFeatureForm;
		public event Action<ItemDefGraphicFormPresenter> ShowItemDefinitionFeatureForm {
			add { _showItemDefinitionFeatureForm = (Action<ItemDefGraphicFormPresenter>)Delegate.Combine(_showItemDefinitionFeatureForm, value); }
			remove { _showItemDefinitionFeatureForm = (Action<ItemDefGraphicFormPresenter>)Delegate.Remove(_showItemDefinitionFeatureForm, value); }
		}

		private Action<NotesEditorPresenter> _showLineItemAttachments;
		public event Action<NotesEditorPresenter> ShowLineItemAttachments {
			add { _showLineItemAttachments = (Action<NotesEditorPresenter>)Delegate.Combine(_showLineItemAttachments, value); }
			remove { _showLineItemAttachments = (Action<NotesEditorPresenter>)Delegate.Remove(_showLineItemAttachments, value); }
		}

		#endregion

		/// <summary>
		/// Builds the note from the row's line item data and id, fills it with the given RTF text,
		/// marks it attached and copies the row's coverage. It then hands the note to
		/// PrepareForNoteInsertAndSave.
		/// </summary>
		private void AddNoteToItem(InventoryGridRow row, string noteText) {
			Note note = row.LineItemData.GetNoteForInsertion(row.Id);
			note.RtfDescription = noteText;
			note.IsAttached = true;
			note.Coverage = row.Coverage;

			row.LineItemData.PrepareForNoteInsertAndSave(note);
		}

		/// <summary>
		/// Toggles the highlight and saves the item without a price list check, then moves on to
		/// the next row. Does nothing when no item is selected.
		/// </summary>
		private void SkipPricingHandler() {
			InventoryGridRow row = SelectedItem;
			if (row == null) {
				return;
			}
			row.IsHighlighted = !row.IsHighlighted;
			EdPl.ED.LIN_ModifyItemNoPLCheck(row.Id, row.TransferItem, false, true);
			// At the last row SelectNext leaves the selection where it is.
			SelectNext();
		}

		/// <summary>
		/// Dereferences SelectedItem without a check and relies on HasItemInformation having gated
		/// the command. Items from MIL or one of the listed sources get a feature comparison. All
		/// other items get the item definition form.
		/// </summary>
		private void ShowItemInformation() {
			TransferItemDoc trItem = SelectedItem.TransferItem;
			var source = trItem.Source;

			if (trItem.IsFromMIL || source == SearchResultItem.SourceEnum.IC || source == SearchResultItem.SourceEnum.RP||
				source == SearchResultItem.SourceEnum.FP || source == SearchResultItem.SourceEnum.XO || source == SearchResultItem.SourceEnum.TP) {
				var item = trItem.SearchResultItem;
				// The comparison view model is built inside the callback, so
				// ShowFeatureComparisonForm subscribers hear about it when the features arrive,
				// not during this call.
				item.GetFeaturesAsync(
					EdPl.ED.Info.ProfileCode,
					features => {
						var itemFeatureComparisonViewModel = new ItemFeatureComparisonViewModel(EdPl.ED);
						itemFeatureComparisonViewModel.Init(
							trItem.MILRetiredInfo,
							new SearchResultItem[]{item},
							features,
							ItemComparisonAddReplaceLinkMode.None);
						SysAction.RunAction(_itemFeatureComparisonViewModelCreated, itemFeatureComparisonViewModel);
					});
			} else {
				var model = new ItemDefGraphicFormModel(SelectedItem.EstData.Xm8State, SelectedItem.LineItemData.EstDataPriceList, trItem);
				var presenter = new ItemDefGraphicFormPresenter(model);
				// Subscribes the current Warning delegate. If Warning is null nothing is added,
				// and reassigning Warning later does not reach this presenter.
				presenter.EventInitializationFailure += Warning;
				SysAction.RunAction(_showItemDefinitionFeatureForm, presenter);
			}
		}

		private void AddItemInformationAsNote() {
			InventoryGridRow row = SelectedItem;
			EstData est = row.EstData;
			TransferItemDoc trItem = row.TransferItem;

			var act = trItem.Act;
			// Component items skip the price-list info check. Other items stop here when no info
			// is available.
			if (!trItem.FromComponent && trItem.GetFromPriceList(EdPl.PL, trItem.Cat, trItem.Sel, act, ItemFlags.Inf, LaborEfficienciesType.Pricelist) != ErrorStatus.Success) {
				return;
			}

			TransferItemActivityDoc act1;
			// The "&" activity prefers "+" and otherwise takes the first activity, but act is set
			// to "+" either way.
			bool wildCard = act == "&";
			if (wildCard) {
				if (!trItem.ItemActivities.Get("+", out act1) && !trItem.ItemActivities.GetFirst(out act1)) {
					return;
				}
				act = "+";

			} else {
				if (!trItem.ItemActivities.Get(act, out act1)) {
					return;
				}
			}


			// For "&" with no "+" activity, act is now "+" so this lookup fails and "-" is tried.
			// For example, activities {R} with act "&" pass the first block through GetFirst, then
			// fail on "+" and "-" and return without a note. A non-wildcard act repeats the
			// earlier successful lookup.
			TransferItemActivitiesDoc actCol = trItem.ItemActivities;
			if (!actCol.Get(act, out act1)) {
				if (!wildCard) {
					return;
				}
				act = "-";
				if (!actCol.Get(act, out act1)) {
					return;
				}
			}

			// The note text is the item definition rendered with the estimate's translator.
			AddNoteToItem(row, trItem.GetItemDefinition(est.Xm8State.Translator));

			// Asks listeners on this estimate to refresh only this row's id.
			EstimateMessenger.GetMessenger(est).Send(new XCRefreshMessage(true, new List<int>() { row.Id }));
		}

		/// <summary>
		/// Dereferences SelectedItem without a check. It builds a notes editor model from the row's
		/// line item data, reference item id and notes, and gives the presenter this view model's
		/// dispatcher.
		/// </summary>
		private void ShowLineItemAttachmentsHandler() {
			var model = new NotesEditorModel(SelectedItem.LineItemData, SelectedItem.TransferItem.RefItemID, SelectedItem.NotesCollection, true);
			var presenter = new NotesEditorPresenter(model, _dispatcher);
			SysAction.RunAction(_showLineItemAttachments, presenter);
		}

		/// <summary>
		/// Acts only when the row has an original description and its id is found in the estimate.
		/// It then deletes the auto-created original-description note, clears the row's copy and
		/// rebuilds the list through Refresh.
		/// </summary>
		private void RemoveOrigDescriptionHandler() {
			InventoryGridRow row = SelectedItem;
			if (row == null) {
				return;
			}

			EstData est = row.EstData;
			ItemDoc itemDoc;
			if (row.OriginalDescription != null && est.Get(row.Id, out itemDoc)) {
				est.LIN_DeleteAttachedNote(itemDoc, ItemAutoCreatedType.OrigDescItemNote);
				row.OriginalDescription = null;
				Refresh();
			}
		}

		private void SearchOnOriginalDescriptionHandler() {
			InventoryGridRow row = SelectedItem;
			if (row == null) {
				return;
			}

			EstData est = row.EstData;
			// Formatting the resource with an empty string yields just its fixed text. That prefix
			// is stripped from the plain text when present, leaving the bare description to search
			// on.
			string pat = RS.ORIGINAL_DESC(string.Empty);
			// OriginalDescription is not null-checked here; HasOrigDescAndNotReadOnly gates the
			// command.
			string descWithoutPat = row.OriginalDescription.PlainText;
			string desc = descWithoutPat.StartsWith(pat) ? descWithoutPat.Remove(0, pat.Length) : descWithoutPat;
			EstimateMessenger.GetMessenger(est).Send(new KickOffSearchOnDescription(desc));
		}

		/// <summary>
		/// Linear search that takes the first row with the matching LineNumber. It only assigns
		/// SelectedItem, and when nothing matches the selection stays unchanged.
		/// </summary>
		public void HandleGoToItemMessage(GoToItemMessage message) {
			int lineItemNumber = message.LineNumber;
			foreach (InventoryGridRow item in LineItems) {
				if (item.LineNumber != lineItemNumber) {
					continue;
				}

				SelectedItem = item;
				return;
			}
		}

				public void SelectedItemChangedExecute() {
			if (_skipFirstSelectionChangedBecauseWPFIsStupid) {
				_skipFirstSelectionChangedBecauseWPFIsStupid = false;
				return;
			}

			if (SkipSearchingUntilDataLoadedEvent) {
				return;
			}

			int count = LineItems.Count;
			if (_previousItem > -1 && _previousItem < count) {
				LineItems[_previousItem].IsSelected = false;
			}
						List<CatSelDescription> codesList = new List<CatSelDescription>();
			int index;
			var row = SelectedItem;
			// Returns when nothing is selected or its Id is absent from LineItems. In that case
			// the previous row has already been unmarked and _previousItem keeps its old value.
			if (!IndexOfSelectedItem(out index)) {
				return;
			}

			AddToCacheIfNeeded(row.Id);
			codesList.Add(new CatSelDescription(row.Category, row.DisplaySelector, row.Description));

						// Looks at up to four rows after the selection (i from 1 to 4) and stops
						// at the end of the list. With 10 rows and index 7, only indices 8 and 9
						// are checked, and only uncached ids are added.
						for (int i = 1; index + i < count && i < 5; i++) {
				int idIndex = index + i;
				int id = LineItems[idIndex].Id;
				if (!LineItemCache.Contains(id)) {
					LineItemCache.Add(id);
					var r = LineItems[idIndex];
					codesList.Add(new CatSelDescription(r.Category, r.DisplaySelector, r.Description));
				}
			}

			_previousItem = index;
			LineItems[_previousItem].IsSelected = true;

			// Syncs the grid's selection, then passes the codes and row to SelectionChanged and
			// resets find state on the estimate's messenger.
			var selectedRows = new List<InventoryGridRow>() { SelectedItem };
			_inventoryGridViewModel.SetSelectedRows(selectedRows, false);
			SysAction.RunAction(SelectionChanged, codesList, SelectedItem);
			EstimateMessenger.GetMessenger(EdPl.ED).Send(new ResetFindMessage());
		}

				[CanBeNull]
		public Action<List<CatSelDescription>, InventoryGridRow> SelectionChanged;
		[CanBeNull]
		public Action OnSelectedItemChanging;

				public void SelectedItemChangingExecute() {
			SysAction.RunAction(OnSelectedItemChanging);
		}

		private void SetLineItems() {
			foreach (var row in LineItems) {
				row.IsSelected = false;
			}

			// Remembers the grid's first selected row id so the rebuild can restore the selection.
			InventoryGridRow selectedLineItem = _inventoryGridViewModel.SelectedRows.FirstOrDefault();
			int tempSelectedItemId = -1;
			if (selectedLineItem != null) {
				tempSelectedItemId = selectedLineItem.Id;
			}

			LineItems.SuppressNotifications();
			LineItems.Clear();
						BatchObservableCollection<InventoryGridRow> rows = _inventoryGridViewModel.Rows;
			int count = rows.Count;

						bool wasSelected = false;
						for (int i = 0; i < count; ++i) {
				InventoryGridRow row = rows[i];
				if (row.IsModifyRow) {
					LineItems.Add(row);
					// When several rows share the id, each match reassigns SelectedItem, so the
					// last one wins.
					if (row.Id == tempSelectedItemId) {
						wasSelected = true;
						SelectedItem = row;
						row.IsSelected = true;
					}
				}
			}
			LineItems.StopSuppressingNotifications();

			// An empty list clears the backing field directly, so RefreshUIStuff and the property
			// change are not raised. SelectionChanged receives nulls.
			if (LineItems.Count == 0) {
				_selectedItem = null;
				SkipSearchingUntilDataLoadedEvent = false;
				SysAction.RunAction(SelectionChanged, null, null);
				return;
			}

			// Falls back to the first row when the previous selection is gone.
			if (!wasSelected) {
				SelectedItem = LineItems[0];
			}

			// Clears the skip flag first so the rebuild runs the selection logic.
			SkipSearchingUntilDataLoadedEvent = false;
			SelectedItemChangedExecute();
			SysAction.RunAction(ScrollIntoView);
		}

		private void AddToCacheIfNeeded(int id) {
			if (!LineItemCache.Contains(id)) {
				LineItemCache.Add(id);
			}
		}

		/// <summary>
		/// Matches by Id, not by reference, and reports the first matching index.
		/// </summary>
		private bool IndexOfSelectedItem(out int index) {
			index = -1;
			if (SelectedItem != null) {
				for (int i = 0; i < LineItems.Count; i++) {
					if (SelectedItem.Id != LineItems[i].Id) {
						continue;
					}
					index = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Advances by one index. With 3 rows and index 2, ++index gives 3, which is not below
		/// Count, so nothing changes. It only assigns SelectedItem and scrolls.
		/// </summary>
		private void SelectNext() {
			if (SelectedItem == null) {
				return;
			}

			int index;
			if (IndexOfSelectedItem(out index) && ++index < LineItems.Count) {
				SelectedItem = LineItems[index];
				SysAction.RunAction(ScrollIntoView);
			}
		}

		/// <summary>
		/// With no selection and an empty list there is nothing to replace, so the code is added. A
		/// null selection in a non-empty list still takes the replace path.
		/// </summary>
		public void PriceListItemDoubleClicked([NotNull] string code) {
			if (SelectedItem == null && LineItems.Count == 0) {
				AddPriceListItems(new List<string>() { code });
			} else {
				ReplaceWithPriceListItem(code);
			}
		}

		public void AddPriceListItems([NotNull] List<string> codes) {
			// Adding requires exactly one group mark on the estimate; otherwise the user gets a
			// warning.
			if (EdPl.ED.EstItemsGroupMarks.Count == 1) {
				_inventoryGridViewModel.AddPriceListItems(codes);
			} else {
				SysAction.RunAction(Warning, RS.XC_SELECT_SINGLE_GROUP_TO_ADD);
			}
		}

		public void ReplaceWithPriceListItem([NotNull] string code) {
			_inventoryGridViewModel.ReplaceWithPriceListItem(code);
			SelectNext();
		}

		public void SearchResultItemDoubleClicked([CanBeNull] string searchText, [NotNull] SearchResultItem item, [CanBeNull] SearchResultItem retiredItem = null) {
			if (SelectedItem == null && LineItems.Count == 0) {
				AddSearchResultItem(searchText, new List<SearchResultItem>() { item }, retiredItem);
			} else {
				ReplaceWithSearchResultItem(searchText, item, retiredItem);
			}
		}

		public void AddSearchResultItem([CanBeNull] string searchText, [NotNull] List<SearchResultItem> item, [CanBeNull] SearchResultItem retiredItem = null) {
			if (EdPl.ED.EstItemsGroupMarks.Count == 1) {
				_inventoryGridViewModel.AddSearchResultItem(searchText, item, retiredItem);
			} else {
				SysAction.RunAction(Warning, RS.XC_SELECT_SINGLE_GROUP_TO_ADD);
			}
		}

		public void ReplaceWithSearchResultItem([CanBeNull] string searchText, [NotNull] SearchResultItem item, [CanBeNull] SearchResultItem retiredItem = null) {
			_inventoryGridViewModel.ReplaceWithSearchResultItem(searchText, item, retiredItem);
			SelectNext();
		}

		public void AfterVefifyPrice() {
			SelectNext();
		}

		/// <summary>
		/// All changes sit between BeginEdit and EndEdit on the grid. Cost, quantity and age are
		/// always written. The description changes only when it is non-empty and differs ordinally,
		/// and unit cost only when it differs exactly. Coverage changes only when it is non-null.
		/// </summary>
		public void DoUpdateItem(string description, CoverageDataRow coverage, double reportedCost, double unitPrice, double quantity, Uri externalItemSource, double age) {
			if (SelectedItem == null) { return; }

			bool needGam = false;
			bool updatedDescOrPrice = false;
			_inventoryGridViewModel.BeginEdit(SelectedItem);

			SelectedItem.ReportedCost = reportedCost;
			SelectedItem.Qty = quantity;
			SelectedItem.Age = age;

			if (!String.IsNullOrEmpty(description) && string.CompareOrdinal(SelectedItem.Description, description) != 0) {
				SelectedItem.Description = description;
				needGam = true;
			}
			if (SelectedItem.UnitCost != unitPrice) {
				SelectedItem.UnitCost = unitPrice;
				updatedDescOrPrice = true;
			}

			if (coverage != null) {
				SelectedItem.Coverage = coverage;
			}

			// The source is stored only alongside a description or price change. With an unchanged
			// description and price, a new externalItemSource is dropped.
			if (externalItemSource != null) {
				if (needGam || updatedDescOrPrice) {
					SelectedItem.ExternalItemSource = externalItemSource;
				}
			}

			_inventoryGridViewModel.EndEdit(SelectedItem, true);
		}

		/// <summary>
		/// Raises PropertyChanged for the given property name.
		/// </summary>
		public void OnChange(string propertyName) {
			RaisePropertyChanged(propertyName);
		}
	}
}
