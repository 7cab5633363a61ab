/*
 * Presents the quick-entry line-item grid. It keeps a row collection in step with the estimate
 * data, exposes menu-enable flags and commands, and raises events so the view can open dialogs. In
 * item mode, SetTransferItems rebuilds the rows from the first marked group; in summary mode it
 * rebuilds them from the summaries. After that, ItemsUpdated patches rows in place when the add
 * row or a properties dialog saves. Replacing the selection goes through the
 * SelectedTransferItemRows setter, which recomputes cached selection flags before raising change
 * notifications for the menu properties. Estimate edits usually save a restore point first and
 * detach UIExchange so the view refreshes once at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;
using System.Windows.Threading;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.Presenter {
	/// <summary>
	/// The model owns the row collection, the line-item editing data and the read-only flag. This
	/// class holds the selection, the insertion index of the add row and the cached selection flags
	/// that most Menu*Enabled getters read.
	/// </summary>
	public class QuickEntryPresenter : Core.Sys.Presenter<QuickEntryModel> {
		// Constants (labels)
		public const string PROPERTY_CONTENTS_MENUS_VISIBLE = "ContentsMenusVisible";

		/// <summary>
		/// Each constant is a property name passed to OnChange. Many of the named properties
		/// compute their value on every get, so raising the change is the only way a binding learns
		/// the value has moved. The string value, not the constant's name, is what has to match the
		/// property.
		/// </summary>
		public const string PROPERTY_MENU_SEARCH_ENABLED = "MenuSearchEnabled";
		public const string PROPERTY_SEARCH_COMMAND = "SearchCommand";
		public const string PROPERTY_MENU_DELETE_ENABLED = "MenuDeleteEnabled";
		public const string PROPERTY_DELETE_COMMAND = "DeleteCommand";
		public const string PROPERTY_MENU_FIND_ENABLED = "MenuFindEnabled";
		public const string PROPERTY_FIND_COMMAND = "FindCommand";
		/// <summary>
		/// The value names the MarkGroupingContainingItemCommand property; the constant's own name
		/// is not what binding uses.
		/// </summary>
		public const string PROPERTY_MARK_ROOMS_CONTAININGH_ITEM_COMMAND = "MarkGroupingContainingItemCommand";
		public const string PROPERTY_UNDO_DISPLAY_STRING = "UndoMenuItemDisplayString";
		public const string PROPERTY_UNDO_ENABLED = "UndoEnabled";
		public const string PROPERTY_UNDO_COMMAND = "UndoCommand";
		public const string PROPERTY_MENU_CUT_ENABLED = "MenuCutEnabled";
		public const string PROPERTY_CUT_COMMAND = "CutCommand";
		public const string PROPERTY_MENU_COPY_ENABLED = "MenuCopyEnabled";
		public const string PROPERTY_COPY_COMMAND = "CopyCommand";
		public const string PROPERTY_MENU_PASTE_ENABLED = "MenuPasteEnabled";
		public const string PROPERTY_PASTE_COMMAND = "PasteCommand";
		public const string PROPERTY_MENU_BOLD_ENABLED = "MenuBoldEnabled";
		public const string PROPERTY_BOLD_COMMAND = "BoldCommand";
		public const string PROPERTY_BOLD_HEADER = "BoldHeader";
		public const string PROPERTY_MENU_UNDERLINE_ENABLED = "MenuUnderlineEnabled";
		public const string PROPERTY_UNDERLINE_COMMAND = "UnderlineCommand";
		public const string PROPERTY_UNDERLINE_HEADER = "UnderlineHeader";
		public const string PROPERTY_MENU_SKIP_PRICING_ENABLED = "MenuSkipPricingEnabled";
		public const string PROPERTY_SKIP_PRICING_COMMAND = "SkipPricingCommand";
		public const string PROPERTY_SKIP_PRICING_HEADER = "SkipPricingHeader";
		public const string PROPERTY_MENU_ITEM_SCENARIO_ENABLED = "MenuItemScenarioEnabled";
		public const string PROPERTY_ITEM_SCENARIO_COMMAND = "ItemScenarioCommand";
		public const string PROPERTY_MENU_ITEM_INFO_ENABLED = "MenuItemInformationEnabled";
		public const string PROPERTY_ITEM_INFO_COMMAND = "ItemInformationCommand";
		public const string PROPERTY_MENU_ITEM_INFO_NOTE_ENABLED = "MenuAddItemInfoNoteEnabled";
		public const string PROPERTY_ITEM_INFO_NOTE_COMMAND = "ItemInfoNoteCommand";
		public const string PROPERTY_MENU_LINE_ITEM_ATTACHMENTS_ENABLED = "MenuLineItemAttachmentsEnabled";
		public const string PROPERTY_LINE_ITEM_ATTACHMENTS_COMMAND = "LineItemAttachmentsCommand";
		public const string PROPERTY_MENU_SAVE_MACRO_ENABLED = "MenuSaveMacroEnabled";
		public const string PROPERTY_SAVE_MACRO_COMMAND = "SaveMacroCommand";
		public const string PROPERTY_MENU_RETRIEVE_MACRO_ENABLED = "MenuRetrieveMacroEnabled";
		public const string PROPERTY_RETRIEVE_MACRO_COMMAND = "RetrieveMacroCommand";
		public const string PROPERTY_MENU_INSERT_ENABLED = "MenuInsertEnabled";
		public const string PROPERTY_INSERT_COMMAND = "InsertCommand";
		public const string PROPERTY_MENU_APPEND_ENABLED = "MenuAppendEnabled";
		public const string PROPERTY_APPEND_COMMAND = "AppendCommand";
		public const string PROPERTY_MENU_SORT_BY_ENABLED = "MenuSortByEnabled";
		public const string PROPERTY_SORT_BY_COMMAND = "SortByCommand";
		/// <summary>
		/// These five values match the Category, Division, LineNumber, Total and Trade properties
		/// that return SortType values for the sort menu. PROPERTY_CATEGORY is also used as a
		/// SortDescription property name inside SortBy.
		/// </summary>
		public const string PROPERTY_CATEGORY = "Category";
		public const string PROPERTY_DIVISION = "Division";
		public const string PROPERTY_LINE_NUMBER = "LineNumber";
		public const string PROPERTY_TOTAL = "Total";
		public const string PROPERTY_TRADE = "Trade";
		public const string PROPERTY_SORT_BY_TAGS_SOURCE = "SortByTagItems";
		public const string PROPERTY_MENU_GLOBAL_CHANGES_ENABLED = "MenuGlobalChangesEnabled";
		public const string PROPERTY_GLOBAL_CHANGES_COMMAND = "GlobalChangesCommand";
		public const string PROPERTY_MENU_DUPLICATE_MODIFY_ENABLED = "MenuDuplicateAndModifyEnabled";
		public const string PROPERTY_DUPLICATE_MODIFY_COMMAND = "DuplicateAndModifyCommand";
		public const string PROPERTY_SUMMARY_EDIT_ENABLED = "SummaryEditEnabled";
		public const string PROPERTY_SUMMARY_EDIT_COMMAND = "SummaryEditCommand";
		public const string PROPERTY_MENU_OTHER_OPTIONS_ENABLED = "MenuOtherOptionsEnabled";
		public const string PROPERTY_OTHER_OPTIONS_COMMAND = "OtherOptionsCommand";
		public const string PROPERTY_SELECT_ALL_COMMAND = "SelectAllCommand";
		public const string PROPERTY_RETRIEVE_SCOPE_ENABLED = "MenuRetrieveScopeEnabled";
		public const string PROPERTY_RETRIEVE_SCOPE_COMMAND = "RetrieveScopeCommand";
		public const string PROPERTY_VIEW_FILTERS_COMMAND = "ViewFiltersCommand";
		public const string PROPERTY_REMOVE_VIEW_FILTERS_COMMAND = "RemoveViewFiltersCommand";
		public const string PROPERTY_REMOVE_VIEW_FILTERS_VISIBLE = "IsRemoveViewFiltersVisible";
		public const string PROPERTY_IS_LINE_PAD_VISIBLE = "IsLinePadVisible";
		public const string PROPERTY_TICK_SHEET_ENABLED = "IsTickSheetEnabled";
		public const string PROPERTY_TICK_SHEET_COMMAND = "TickSheetCommand";
		public const string PROPERTY_TICK_SHEET_ISVISIBLE = "IsTickSheetVIsible";
		public const string PROPERTY_SUMMARY_OPTION_ENABLED = "IsSummaryOptionEnabled";

		// Action Events
		public event Action<LinPadFindPresenter> ShowFindView;
		public event Action<GlobalChangesPresenter> ShowGlobalChangesView;
		public event EventHandler<QuickEntrySelectedRowsChangedEventArgs> SelectedRowsChanged;
		public event EventHandler<QuickEntryRowsDeletedEventArgs> RowsDeleted;
		public event Action<LinDupPresenter> ShowLinDupView;
		public event Action<ItemDefGraphicFormPresenter> ShowItemDefGraphic;
		public event Action<ItemFeatureComparisonViewModel> ShowFeatureComparisonForm;
		public event Action<ItemTypePresenter> ShowItemScenario;
		public event Action<ObservableCollection<IQuickEntryRow>> SaveLineItemsMacro;
		public event Action RetrieveMacro;
		/// <summary>
		/// The arguments are the text to search for, the handler to call when a search finishes,
		/// and a callback that receives the new search's id. DoSearch uses that callback to
		/// register a pending SearchRowItem.
		/// </summary>
		public event Action<string, SearchCompletedHandler, Action<string>> Search;
		public event Action<SearchCompletedHandler> UnHookSearchCompletedHandler;
		public event Action<GroupingTreePresenter> ShowGroupingTree;
		public event Action<SummaryEditPresenter> ShowSummaryEdit;
		public event Action<ViewFiltersViewModel> ShowViewFiltersView;
		public event Action<TicksheetDlgPresenter> ShowTickSheet;
		/// <summary>
		/// Raised with this presenter and the category and selector of the single selected row.
		/// </summary>
		public event MarkFromSumItemHandler MarkFromSumItem;
		public event Action ShowNotesWindow;
		public event Action<ChooseItemFromRoomSLPresenter> OpenChooseItemFromRoomSLView;

		public event Action FieldChangeCommitted;
		public event Action<string, string, MessageBoxModel.MessageBoxDialogClosed> ShowShowWarningMessageWithShowAgainText;
		public event Action ClearSelection;
		public event Action DeselectBlankRow;
		public event Action<List<Tag>> TagsModified;
		public event Action<bool> UpdateIsSummary;

		/// <summary>
		/// Assigned to LinUtil.ShowLinPadDialog before each paste, drop or scope insert. CleanUp
		/// sets it to null.
		/// </summary>
		internal Action<TransferItemDoc, EditMode, Action<TransferItemDoc>> ShowLineItemDialogView;

		// Methods to Invoke Events
		protected void OnSelectedRowsChanged() {
			// Only a single selection looks for neighbours; a multiple selection reports 0 for
			// both. The loop walks upward from the selected row. It stops at the first modify row
			// and records the nearest note row passed on the way. Example: rows [modify 5, note 7,
			// note 8, selected 9] record note 8, skip note 7 because a note is already set, then
			// stop at item 5. When the selected row is not in the collection, IndexOf returns -1
			// and the loop does not run.
			var handler = this.SelectedRowsChanged;

			// Nothing below runs without a subscriber, so with no handler the PreviousItemID,
			// PreviousAttachmentID and SelectedItemID values are left as they were.
			if (handler != null && this.SelectedTransferItemRows != null && this.SelectedTransferItemRows.Count > 0 && this.SelectedTransferItemRows[0] != null) {
				var previousItemID = 0;
				var previousNoteID = 0;

				if (this.SelectedTransferItemRows.Count == 1) {
					var index = this.TransferItemCollection.IndexOf(this.SelectedTransferItemRows[0]);

					while (index > 0) {
						index--;
						IQuickEntryRow curRow = this.TransferItemCollection[index];
						if (previousItemID == 0 && curRow as QuickEntryModifyRow != null) {
							previousItemID = curRow.ID;
							break;
						} else if (previousNoteID == 0 && curRow as QuickEntryNoteRow != null) {
							previousNoteID = curRow.ID;
						}
					}
				}
				// notify menu of selected items changing
				IEnumerable<int> selectedItems = this.SelectedTransferItemRows.Select((IQuickEntryRow row, int index) => {
					return row.ID;
				});
				var eventArgs = new QuickEntrySelectedRowsChangedEventArgs(selectedItems, previousItemID);
				// Stored before the handler runs, so subscribers reading LineItemData see the
				// neighbours of the new selection.
				this._model.LineItemData.PreviousItemID = previousItemID;
				this._model.LineItemData.PreviousAttachmentID = previousNoteID;
				handler(this, eventArgs);

				// Set EstData.SelectedItemID (Used by other views to determine selected item) (Case 910577)
				this.EstData.SelectedItemID = this.SelectedTransferItemRows[0].ID;
			}
		}//OnSelectedRowsChanged

		/// <summary>
		/// Attached to RowSaved of every modify and summary row this class creates. CleanUp and the
		/// delete paths detach it again.
		/// </summary>
		protected void OnFieldChangeCommitted() {
			var handler = this.FieldChangeCommitted;
			if (handler != null) {
				handler();
			}
		}//OnFieldChangeCommitted

		[NotNull]
		internal Dispatcher Dispatcher { get; private set; }

		#region Contents

		/// <summary>
		/// Keeps one column layout per label filter on the estimate's UI data, plus a custom-column
		/// layout for each. In summary mode only viewDoc is stored and custColsDoc is dropped.
		/// GetCurrentState reads the same slots back.
		/// </summary>
		public void SetCurrentState(ViewDoc viewDoc, ViewDoc custColsDoc, bool isSummary) {
			var estimateUIDoc = EstData.UI;

			if (isSummary) {
				estimateUIDoc.QuickEntrySummary = viewDoc;
			} else {
				switch (EstData.UI.LINLabelFilter) {
					case LabelFilters.Labor:
						estimateUIDoc.QuickEntryLaborInfo = viewDoc;
						estimateUIDoc.QuickEntryCustomLaborInfo = custColsDoc;
						break;
					case LabelFilters.Materials:
						estimateUIDoc.QuickEntryMaterialsInfo = viewDoc;
						estimateUIDoc.QuickEntryCustomMaterialsInfo = custColsDoc;
						break;
					case LabelFilters.Equipment:
						estimateUIDoc.QuickEntryEquipmentInfo = viewDoc;
						estimateUIDoc.QuickEntryCustomEquipmentInfo = custColsDoc;
						break;
					case LabelFilters.Other:
						estimateUIDoc.QuickEntryOtherInfo = viewDoc;
						estimateUIDoc.QuickEntryCustomOtherInfo = custColsDoc;
						break;
					default:
						estimateUIDoc.QuickEntryInfo = viewDoc;
						estimateUIDoc.QuickEntryCustomInfo = custColsDoc;
						break;
				}
			}
		}

		/// <summary>
		/// Mirrors SetCurrentState. The summary layout has no custom-column layout, so custColsView
		/// comes back null in summary mode.
		/// </summary>
		public void GetCurrentState(out ViewDoc quickEntryView, out ViewDoc custColsView, bool isSummary) {
			var estimateUIDoc = EstData.UI;

			if (isSummary) {
				quickEntryView = estimateUIDoc.QuickEntrySummary;
				custColsView = null;
			} else {
				switch (estimateUIDoc.LINLabelFilter) {
					case LabelFilters.Labor:
						quickEntryView = estimateUIDoc.QuickEntryLaborInfo;
						custColsView = estimateUIDoc.QuickEntryCustomLaborInfo;
						break;
					case LabelFilters.Materials:
						quickEntryView = estimateUIDoc.QuickEntryMaterialsInfo;
						custColsView = estimateUIDoc.QuickEntryCustomMaterialsInfo;
						break;
					case LabelFilters.Equipment:
						quickEntryView = estimateUIDoc.QuickEntryEquipmentInfo;
						custColsView = estimateUIDoc.QuickEntryCustomEquipmentInfo;
						break;
					case LabelFilters.Other:
						quickEntryView = estimateUIDoc.QuickEntryOtherInfo;
						custColsView = estimateUIDoc.QuickEntryCustomOtherInfo;
						break;
					default:
						quickEntryView = estimateUIDoc.QuickEntryInfo;
						custColsView = estimateUIDoc.QuickEntryCustomInfo;
						break;
				}
			}
		}

		#endregion

		#region QuickEntry Properties

		/// <summary>
		/// The value lives on the model, and most menu getters read _model.IsReadOnly directly.
		/// Only the two RelayCommands below carry their own enabled state, so the setter pushes the
		/// flag into them. This relies on the constructor having already created those commands.
		/// </summary>
		public bool IsReadOnly {
			get { return _model.IsReadOnly; }
			set {
				_model.IsReadOnly = value;
				UpdateCommandsThatWantToKnowIfReadOnly(value);
				this.OnChange("IsReadOnly");
			}
		}

		private void UpdateCommandsThatWantToKnowIfReadOnly(bool isReadOnly) {
			// Both commands are enabled exactly when the grid is editable; one value is assigned
			// to both.
			this.GlobalChangesCommand.IsEnabled = this.DuplicateAndModifyCommand.IsEnabled = !isReadOnly;
		}

		private bool _isLinePadVisible = false;
		public bool IsLinePadVisible {
			get { return _isLinePadVisible; }
			set {
				_isLinePadVisible = value;
				this.OnChange(PROPERTY_IS_LINE_PAD_VISIBLE);
			}
		}

		/// <summary>
		/// Set only by the Initialized override; nothing here resets it.
		/// </summary>
		public bool IsInitialized { get; private set; }

		/// <summary>
		/// The price list and estimate are read through the model on every access; this class keeps
		/// no copy of either.
		/// </summary>
		private EDPL EstDataPriceList { get { return this._model.EstDataPriceList; } }
		public EstData EstData { get { return this.EstDataPriceList.ED; } }

		public BatchObservableCollection<IQuickEntryRow> TransferItemCollection { get { return this._model.TransferItemCollection; } }
		public ObservableCollection<CategoryInfo> CategoryCollection { get { return _model.CategoryCollection; } }

		private ObservableCollection<QuickEntryContextMenuController> _sortByTagItems;
		public ObservableCollection<QuickEntryContextMenuController> SortByTagItems {
			get {
				return this._sortByTagItems;
			}
			private set {
				this._sortByTagItems = value;
				this.OnChange(PROPERTY_SORT_BY_TAGS_SOURCE);
			}
		}

		/// <summary>
		/// Coverage availability is asked on each read. DepreciationAvailable, below, is captured
		/// once in the constructor.
		/// </summary>
		public bool CoverageColumnAvailable {
			get {
				return this.EstData.Xm8State.IsAvailable(AvailableEnum.CoverageFeature);
			}
		}

		public bool DepreciationAvailable { get; private set; }
		
		/// <summary>
		/// Builds a new list on each call. Profile code "68" adds the "Owner" and "User" columns;
		/// any other code returns an empty list.
		/// </summary>
		public List<string> GetProfileSpecificHiddenColumnNames() {
			var list = new List<string>();
			switch (this.GetProfileCode) {
				case "68":
					list.Add("Owner");
					list.Add("User");
					break;
			}
			return list;
		}

		public string GetProfileCode {
			get { return this.EstData.Xm8State.ProfileCode; }
		}

		/// <summary>
		/// Recomputed on each read from the current label filter. It is true only for the Materials
		/// and Equipment filters, and UpdateContextMenu raises its change.
		/// </summary>
		public bool IsTickSheetEnabled {
			get {
				return this.EstData.UI.LINLabelFilter == LabelFilters.Materials ||
					   this.EstData.UI.LINLabelFilter == LabelFilters.Equipment;
			}
		}

		public bool IsTickSheetAvailable {
			get {
				return this.EstData.IsTAM;
			}
		}

		public RelayCommandBase TickSheetCommand { get; private set; }
		/// <summary>
		/// Builds the tick-sheet model on the first marked group of the estimate, with the current
		/// label filter, and hands the presenter to the view.
		/// </summary>
		private void OnTickSheetCommand() {
			var tsModel = new TicksheetModel(this.EstDataPriceList, this.EstData.EstItemsGroupMarks[0]);
			var tsPresenter = new TicksheetDlgPresenter(tsModel, this.EstData.UI.LINLabelFilter);
			this.ShowTickSheet.RunAction(tsPresenter);
		}

		public string SkipPricingHeader {
			get { return this._skipPricingHeader; }
			set {
				this._skipPricingHeader = value;
				this.OnChange(PROPERTY_SKIP_PRICING_HEADER);
			}
		}
		private string _skipPricingHeader;

		public string BoldHeader {
			get { return _boldHeader; }
			set {
				_boldHeader = value;
				this.OnChange(PROPERTY_BOLD_HEADER);
			}
		}
		private string _boldHeader;

		public string UnderlineHeader {
			get { return _underlineHeader; }
			set {
				_underlineHeader = value;
				this.OnChange(PROPERTY_UNDERLINE_HEADER);
			}
		}
		private string _underlineHeader;

		/// <summary>
		/// Set from the IsAvailableAsync callback in SetupContextMenu once the feature check
		/// answers. Until then it stays false.
		/// </summary>
		private bool _contentsMenusVisible;
		public bool ContentsMenusVisible {
			get { return _contentsMenusVisible; }
			private set {
				_contentsMenusVisible = value;
				this.OnChange(PROPERTY_CONTENTS_MENUS_VISIBLE);
			}
		}

		private bool _addNotesHintVisible;
		public bool AddNotesHintVisible {
			get {
				return this._addNotesHintVisible;
			}
			set {
				this._addNotesHintVisible = value;
				// Uses the expression-based OnChange overload; the other properties here pass a
				// string constant.
				this.OnChange(() => this.AddNotesHintVisible);
			}

		}
		#endregion

		#region construction
		/// <summary>
		/// Searches started by DoSearch that have not yet finished. The list is cleared only once
		/// every entry is complete.
		/// </summary>
		private List<SearchRowItem> _searchItems = new List<SearchRowItem>();
		/// <summary>
		/// Starts as an empty collection so that Count-based getters work before any selection is
		/// made.
		/// </summary>
		private ObservableCollection<IQuickEntryRow> _selectedTransferItemRows = new ObservableCollection<IQuickEntryRow>();

		/// <summary>
		/// The dispatcher is stored first because every row built later receives it. LinGet is
		/// assigned on QuickEntryRowBase itself, so all rows share one LinGetPresenter.
		/// SetupContextMenu runs before the commands exist, so it must not touch any command.
		/// </summary>
		public QuickEntryPresenter([NotNull] Dispatcher dispatcher, [NotNull] QuickEntryModel model)
			: base(model) {

			this.Dispatcher = dispatcher;

			DepreciationAvailable = this.EstData.Xm8State.IsAvailable((AvailableEnum.DepreciatedCost));

			var linGetPresenter = new LinGetPresenter();
			QuickEntryRowBase.LinGet = linGetPresenter;
			QuickEntryRowBase.LinGet = linGetPresenter;
			QuickEntryRowBase.LinGet = linGetPresenter;
			QuickEntryRowBase.LinGet = linGetPresenter;

			this.SetupContextMenu();
			this.SetupCommandHandlers();
		}

		/// <summary>
		/// Detaches the handlers this class attached, so a discarded presenter is no longer called
		/// back by its rows. Note rows never had RowSaved attached, so only modify and summary rows
		/// are handled.
		/// </summary>
		public void CleanUp() {
			ShowLineItemDialogView = null;
			//Clean up from Add Row events if they are not null.
			if (AddRow != null) {
				AddRow.LineItemSaved -= HandleItemUpdatesFromAddRow;
			}

			//Clean up from RowSaved events if they are not null.
			foreach (IQuickEntryRow curRow in this.TransferItemCollection) {
				var modifyRow = curRow as QuickEntryModifyRow;
				if (modifyRow != null) {
					modifyRow.RowSaved -= this.OnFieldChangeCommitted;
				} else {
					var summaryRow = curRow as QuickEntrySummaryRow;
					if (summaryRow != null) {
						summaryRow.RowSaved -= this.OnFieldChangeCommitted;
					}
				}
			}
		}

		#endregion

		#region methods
		/// <summary>
		/// Same as the two-list form with no previous ids, so every saved id is treated as new.
		/// </summary>
		internal void ItemsUpdated(List<int> itemIds) {
			this.ItemsUpdated(itemIds, null);
		}

		/// <summary>
		/// itemIds are the ids just saved; oldIds are ids the grid showed before. An id in both is
		/// updated in place, an id only in itemIds gets a new row, and an id only in oldIds has its
		/// row removed. Example: itemIds [10,11] and oldIds [10,12] update row 10, add 11 and
		/// remove row 12. oldIds is emptied of matched ids, so the caller's list is changed.
		/// </summary>
		internal void ItemsUpdated(List<int> itemIds, List<int> oldIds) {
			// Special case of nothing changed
			if (itemIds == null || itemIds.Count == 0) {
				this.RefreshQuickEntry();
				return;
			}

			// Create dictionary of existing rows [item id -> its row]
			var oldRows = new Dictionary<int, IQuickEntryRow>();
			// When two rows share an id, only the first one seen is kept for lookup.
			foreach (IQuickEntryRow row in this.TransferItemCollection) {
				if (!oldRows.ContainsKey(row.ID)) {
					oldRows.Add(row.ID, row);
				}
			}

			var addIDs = new List<int>();
			var updateIDs = new List<int>();
			//correct the add and update lists
			foreach (int id in itemIds) {
				if (oldIds != null && oldIds.Contains(id)) {
					updateIDs.Add(id);
					oldIds.Remove(id);
				} else {
					addIDs.Add(id);
				}
			}

			// Wipe out old rows not included in the update set -- happens when a modify item impossible to find or
			// when you revert using undo
			IQuickEntryRow existingRow;
			if (oldIds != null) {
				foreach (int id in oldIds) {
					if (oldRows.TryGetValue(id, out existingRow)) {
						this.TransferItemCollection.Remove(existingRow);
					}
				}
			}

			// Get ready for inserting new items
			var priceCalculator = new ProjExtendedPriceCalculator(this.EstData);

			// Refresh rows of changed items -- still in same position 
			IQuickEntryRow quickEntryRow;
			foreach (int id in updateIDs) {
				if (!oldRows.TryGetValue(id, out quickEntryRow)) {
					continue;
				}
				if (this._model.LineItemData.IsSummary) {
					this.UpdateSummaryRow(id, quickEntryRow);
				} else {
					this.UpdateModifyRow(quickEntryRow);
				}
			}

			// Figure out where to start inserting new rows
			var oldInsertionIndex = this.InsertionIndex;
			// New rows go where the add row sits. If the add row is not in the collection, they go
			// at InsertionIndex, or at 0 when that is negative.
			var addIndex = this.TransferItemCollection.IndexOf(this.AddRow);
			if (addIndex < 0) {
				addIndex = (oldInsertionIndex >= 0) ? oldInsertionIndex : 0;
			}

			// Now insert new rows including brand new item rows starting at insert position
			foreach (int id in addIDs) {
				// In item mode each added row is followed by a full rebuild from the estimate, so
				// the final order comes from the estimate data rather than from addIndex.
				if (this._model.LineItemData.IsSummary) {
					this.AddSummaryRow(id);
				} else {
					this.AddModifyRow(id, addIndex, priceCalculator);
					this.RefreshQuickEntry();
				}
			}
		}

		/// <summary>
		/// Note rows and any other non-modify rows are left alone. A modify row is reloaded from
		/// the estimate by its id, gets its attached notes again from the referenced item, and only
		/// then takes the fresh transfer item.
		/// </summary>
		private void UpdateModifyRow(IQuickEntryRow row) {
			var modifyRow = row as QuickEntryModifyRow;
			if (modifyRow == null) {
				return;
			}
			var trItem = TransferItemDoc.Create();
			trItem.GetFromLinObj(this.EstData, row.ID);
			ItemDoc itemDoc;
			if (this.EstData.Get(trItem.RefItemID, out itemDoc)) {
				modifyRow.AttachNotes(itemDoc);
			}
			modifyRow.UpdateTransferItem(trItem);
		}

		/// <summary>
		/// An id with no ItemDoc adds nothing. The new row gets the same hooks as rows built by a
		/// full rebuild: RowSaved, the description-focus delegate and attached notes.
		/// </summary>
		private void AddModifyRow(int itemId, int addIndex, ProjExtendedPriceCalculator priceCalculator) {
			ItemDoc itemDoc;
			if (!this.EstData.Get(itemId, out itemDoc)) {
				return;
			}
			var trItem = this.EstData.GetDisplayLinItemCheckForError(itemDoc);
			var newRow = new QuickEntryModifyRow(_model.LineItemData, this.CategoryCollection, priceCalculator, trItem, this.Dispatcher);
			newRow.RowSaved += this.OnFieldChangeCommitted;
			newRow.DoesDescriptionHaveFocus = DescHasFocus;
			newRow.AttachNotes(itemDoc);
			this.TransferItemCollection.Insert(addIndex, newRow);
		}

		/// <summary>
		/// Returns without change when the row is not a summary row or the summary id no longer
		/// exists; otherwise the row is refreshed from the current SumItemDoc.
		/// </summary>
		private void UpdateSummaryRow(int itemId, IQuickEntryRow row) {
			var sumRow = row as QuickEntrySummaryRow;
			SumItemDoc sumDoc;
			if (sumRow == null || !this.EstData.SumItems.GetFromID(itemId, out sumDoc)) {
				return;
			}

			var transferSummaryItem = TransferItemDoc.Create();
			transferSummaryItem.GetFromLinObj(this.EstData, row.ID);
			sumRow.UpdateRowFromSumItem(sumDoc);
		}

		/// <summary>
		/// Places a new summary after its previous sibling when that sibling is shown; otherwise it
		/// goes before the last row. Example with 4 rows and no shown sibling: pos 3, so the new
		/// row takes index 3 and the old last row moves to 4. With the sibling at index 1, pos is
		/// min(3, 2) = 2. An empty collection uses 0.
		/// </summary>
		private void AddSummaryRow(int itemId) {
			// Do not show this summary unless it is reachable
			SumItemDoc sumDoc;
			if (!this.EstData.SumItems.GetFromID(itemId, out sumDoc) ||
			    !this.EstData.IsSumInFilter(sumDoc, this.EstData.EstItemsGroupMarks)) {
				return;
			}

			// Default to the end
			var pos = this.TransferItemCollection.Count == 0 ? 0 : this.TransferItemCollection.Count - 1;

			// Try inserting after intended previous item
			SumItemDoc prev;
			if (sumDoc.GetPrevSibling(out prev)) {
				var sum = this.TransferItemCollection.FirstOrDefault(tr => tr.ID == prev.ID);
				if (sum != null) {
					pos = Math.Min(this.TransferItemCollection.Count - 1, this.TransferItemCollection.IndexOf(sum) + 1);
				}
			}
			var transferSummaryItem = new QuickEntrySummaryRow(_model.LineItemData, sumDoc, this.Dispatcher);
			transferSummaryItem.RowSaved += this.OnFieldChangeCommitted;
			this._model.TransferItemCollection.Insert(pos, transferSummaryItem);
		}

		public override void Initialized() {
			this.IsInitialized = true;
		}

		/// <summary>
		/// Needs at least one selected row, because it reads index 0. The dialog receives the
		/// item's sketch options, activity, SKU and read-only state. Closing it with a true result
		/// writes the options and SKU back, flags ChangedSketchOptions and accepts the item.
		/// Closing with a null or false result does nothing.
		/// </summary>
		public ItemPropertiesPresenter GetItemPropertiesPresenter() {
			TransferItemDoc transferItem = SelectedTransferItemRows[0].TransferItemDoc;

			var options = new List<string> {
				transferItem.SketchOptions
			};

			var activity = transferItem.Act;
			var sku = transferItem.SKU;
			var isQuickLinEntry = SelectedTransferItemRows[0] is QuickEntryAddRow;
			// For an "&" activity on an item whose editable options exclude remove options, the
			// add row is shown with "+" instead, as the inline note explains.
			if (activity == "&") {
				if (transferItem.ItemDef.HasItemEditableOptions && transferItem.ItemDef.ExcludeRemoveActOptions) {
					// Override to add othewise edit option does not get set properly
					if (isQuickLinEntry) {
						activity = "+";
					}
				}
			}

			var xm8State = this._model.EstDataPriceList.ED.Xm8State;

			var itemPropertiesModel = new ItemPropertiesModel(options, transferItem.ItemDef.ItemOptionsData, activity, sku, this._model.IsReadOnly, xm8State.IsGlobalVersion, xm8State.Translator);
			var presenter = new ItemPropertiesPresenter(itemPropertiesModel);
			presenter.EventCloseWindow += () => {
				if (presenter.DialogResult == null) {
					return;
				}
				if (!presenter.DialogResult.Value) {
					return;
				}
				// The values are set on the captured transfer item, then again on
				// LineItemData.TransferItem after ModifyItem, and the local variable is then
				// pointed at LineItemData's object.
				transferItem.SketchOptions = presenter.ItemOptions[0];
				transferItem.SKU = presenter.SKU;
				this._model.LineItemData.ChangedSketchOptions = true;
				this._model.LineItemData.TransferItem = transferItem;
				this._model.LineItemData.ModifyItem(transferItem.RefItemID);
				this._model.LineItemData.TransferItem.SketchOptions = presenter.ItemOptions[0];
				this._model.LineItemData.TransferItem.SKU = presenter.SKU;
				transferItem = this._model.LineItemData.TransferItem;

				// Captured before AcceptItem so ItemsUpdated sees the pre-save id as old. If the
				// same id comes back, its row is updated in place; if a different id comes back,
				// the old row is removed and a new one added.
				int oldID = transferItem.RefItemID;

				this._model.LineItemData.AcceptItem(true, newIds => this.ItemsUpdated(newIds, new List<int>(){oldID}));
			};

			return presenter;
		}

		/// <summary>
		/// The cached selection flags must be recomputed first, because most of the getters
		/// announced below read them. The header labels are refreshed last.
		/// </summary>
		private void UpdateContextMenu() {
			this.UpdatePropertiesOfSelectedItems();
			this.OnChange(PROPERTY_MENU_SEARCH_ENABLED);
			this.OnChange(PROPERTY_MENU_DELETE_ENABLED);
			this.OnChange(PROPERTY_MENU_FIND_ENABLED);

			this.OnChange(PROPERTY_UNDO_DISPLAY_STRING);
			this.OnChange(PROPERTY_UNDO_ENABLED);
			this.OnChange(PROPERTY_MENU_CUT_ENABLED);
			this.OnChange(PROPERTY_MENU_COPY_ENABLED);
			this.OnChange(PROPERTY_MENU_PASTE_ENABLED);
			this.OnChange(PROPERTY_MENU_BOLD_ENABLED);
			this.OnChange(PROPERTY_MENU_UNDERLINE_ENABLED);
			this.OnChange(PROPERTY_MENU_SKIP_PRICING_ENABLED);
			this.OnChange(PROPERTY_MENU_ITEM_SCENARIO_ENABLED);
			this.OnChange(PROPERTY_MENU_ITEM_INFO_ENABLED);
			this.OnChange(PROPERTY_MENU_ITEM_INFO_NOTE_ENABLED);
			this.OnChange(PROPERTY_MENU_LINE_ITEM_ATTACHMENTS_ENABLED);
			this.OnChange(PROPERTY_MENU_SAVE_MACRO_ENABLED);
			this.OnChange(PROPERTY_MENU_RETRIEVE_MACRO_ENABLED);
			this.OnChange(PROPERTY_MENU_INSERT_ENABLED);
			this.OnChange(PROPERTY_MENU_APPEND_ENABLED);
			this.OnChange(PROPERTY_MENU_SORT_BY_ENABLED);
			this.OnChange(PROPERTY_MENU_GLOBAL_CHANGES_ENABLED);
			this.OnChange(PROPERTY_MENU_DUPLICATE_MODIFY_ENABLED);
			this.OnChange(PROPERTY_MENU_OTHER_OPTIONS_ENABLED);
			this.OnChange(PROPERTY_TICK_SHEET_ENABLED);
			this.SetHeaderValues();
		}

		/// <summary>
		/// Each label switches to its undo form when every selected item already has the attribute.
		/// The '&amp;' characters are stripped from the text. With an empty selection the tests
		/// return true, so the undo forms are shown.
		/// </summary>
		private void SetHeaderValues() {
			if (AllMarkedItemsAreSkipped()) {
				this.SkipPricingHeader = RS.LIN_LIST_MENU_MARK_AS_PRICED.Replace("&", "");
			} else {
				this.SkipPricingHeader = RS.LIN_LIST_MENU_SKIP_PRICING.Replace("&", "");
			}
			if (AllMarkedItemsAreBold()) {
				this.BoldHeader = RS.LIN_LIST_MENU_REMOVE_BOLD.Replace("&", "");
			} else {
				this.BoldHeader = RS.LIN_LIST_MENU_BOLD.Replace("&", "");
			}
			if (AllMarkedItemsAreUnderlined()) {
				this.UnderlineHeader = RS.LIN_LIST_MENU_REMOVE_UNDERLINE.Replace("&", "");
			} else {
				this.UnderlineHeader = RS.LIN_LIST_MENU_UNDERLINE.Replace("&", "");
			}
		}

		/// <summary>
		/// Called once from the constructor, before any selection exists. The contents-menu flag
		/// arrives later through an asynchronous availability check.
		/// </summary>
		private void SetupContextMenu() {
			this.SetHeaderValues();
			this.UpdatePropertiesOfSelectedItems();

			this._model.EstDataPriceList.ED.Xm8State.IsAvailableAsync(AvailableEnum.ContentsItemInfoFeature,
																				hasPurchased => {
					this.ContentsMenusVisible = hasPurchased;
					this.OnChange(PROPERTY_CONTENTS_MENUS_VISIBLE);
				});

			this.SetupSortByTagMenuItems();
		}

		/// <summary>
		/// Builds a new collection on each call, and the setter raises the change. One menu entry
		/// is made per unique non-null tag name in the estimate, and the tag name is also the
		/// parameter handed to SortByTag. When the tag feature is unavailable, the list stays empty
		/// and the submenu is hidden.
		/// </summary>
		private void SetupSortByTagMenuItems() {
			this.SortByTagItems = new ObservableCollection<QuickEntryContextMenuController>();

			if (this._model.EstDataPriceList.ED.Xm8State.IsAvailable(AvailableEnum.TagFeature)) {
				this.IsSortByTagVisible = true;
				List<string> tagNames = this._model.EstDataPriceList.ED.GetUniqueTagNames();
				foreach (string tagName in tagNames) {
					if (tagName != null) {
						var controller = new QuickEntryContextMenuController(tagName, tagName, SortByTag, tagName);
						SortByTagItems.Add(controller);
					}
				}
			} else {
				this.IsSortByTagVisible = false;
			}

		}
		#endregion methods

		#region event handling
		private void SetupCommandHandlers() {
			SetUpContextMenuCommands();
		}

		/// <summary>
		/// Creates every command once. Only SortByCommand takes a parameter, a SortType supplied by
		/// the Category, Division, LineNumber, Total and Trade properties.
		/// </summary>
		private void SetUpContextMenuCommands() {
			SearchCommand = new RelayCommand(SearchCommandHandler);

			FindCommand = new RelayCommand(FindCommandHandler);

			MarkGroupingContainingItemCommand = new RelayCommand(MarkGroupingContainingItemCommandHandler);

			UndoCommand = new RelayCommand(UndoCommandHandler);

			CopyCommand = new RelayCommand(CopyCommandHandler);

			BoldCommand = new RelayCommand(BoldCommandHandler);

			UnderlineCommand = new RelayCommand(UnderlineCommandHandler);

			SkipPricingCommand = new RelayCommand(SkipPricingCommandHandler);

			ItemScenarioCommand = new RelayCommand(ItemScenarioCommandHandler);

			ItemInformationCommand = new RelayCommand(ItemInformationCommandHandler);

			ItemInfoNoteCommand = new RelayCommand(ItemInfoNoteCommandHandler);

			LineItemAttachmentsCommand = new RelayCommand(LineItemAttachmentsCommandHandler);

			SaveMacroCommand = new RelayCommand(SaveMacroCommandHandler);

			SortByCommand = new RelayCommand<SortType>(SortBy);

			SelectAllCommand = new RelayCommand(OnSelectAll);

			RetrieveScopeCommand = new RelayCommand(RetrieveScopeCommandHandler);

			SummaryEditCommand = new RelayCommand(SummaryEditCommandHandler);

			ViewFiltersCommand = new RelayCommand(ViewFiltersCommandHandler);

			RemoveViewFiltersCommand = new RelayCommand(RemoveViewFiltersCommandHandler);

			TickSheetCommand = new RelayCommand(OnTickSheetCommand);

			GlobalChangesCommand = new RelayCommand(GlobalChangesCommandHandler);

			DuplicateAndModifyCommand = new RelayCommand(DuplicateAndModifyCommandHandler);

			RetrieveMacroCommand = new RelayCommand(RetrieveMacroCommandHandler);

			InsertCommand = new RelayCommand(InsertCommandHandler);

			AppendCommand = new RelayCommand(AppendCommandHandler);

			CutCommand = new RelayCommand(CutCommandHandler);

			DeleteCommand = new RelayCommand(DeleteCommandHandler);

			PasteCommand = new RelayCommand(PasteCommandHandler);
		}

		/// <summary>
		/// Reads the cached _itemsMarked flag, so it is current only after
		/// UpdatePropertiesOfSelectedItems has run for the present selection.
		/// </summary>
		private bool NotReadOnlyAndItemsSelected() {
			return !this._model.IsReadOnly && this._itemsMarked;
		}

		/// <summary>
		/// Treats a null selection as empty. Ids with no ItemDoc are skipped, so a selection made
		/// only of such rows leaves _allMarkedSketchAlgorithmItems true and _nonAttachedItemMarked
		/// false.
		/// </summary>
		private void UpdatePropertiesOfSelectedItems() {
			var countSelected = this._selectedTransferItemRows == null ? 0 : this._selectedTransferItemRows.Count;
			this._itemsMarked = countSelected > 0;
			this._oneSelected = countSelected == 1;
			this._nonAttachedItemMarked = false;
			//Get information set for selected items, where any one valid instance sets the flag for them all
			if (countSelected == 0) {
				this._allMarkedSketchAlgorithmItems = false;
				return;
			}

			this._allMarkedSketchAlgorithmItems = true;
			// The loop continues while either answer could still change. Example: if the first of
			// three items has NoSketch and is not attached, both flags are settled after one pass
			// and the loop stops.
			for (var index = 0; index < countSelected && (_allMarkedSketchAlgorithmItems || !_nonAttachedItemMarked); index++) {
				var itemID = this._selectedTransferItemRows[index].ID;
				ItemDoc itemDoc;
				if (!this._model.EstDataPriceList.ED.Get(itemID, out itemDoc)) {
					continue;
				}
				if (itemDoc.SketchAlgorithmType == (int)AlgorithmType.NoSketch) {
					this._allMarkedSketchAlgorithmItems = false;
				}
				if (!itemDoc.Attached) {
					this._nonAttachedItemMarked = true;
				}
			}
		}

		[NotNull]
		protected IDRefList GetSelectedItemIDs() {
			var idList = new IDRefList();
			foreach (IQuickEntryRow curRow in _selectedTransferItemRows) {
				idList.Add(curRow.ID);
			}
			return idList;
		}

		/// <summary>
		/// True only when exactly one row is selected and it is not the add row.
		/// </summary>
		public bool MenuSearchEnabled {
			get {
				return this._selectedTransferItemRows.Count == 1 && !(this._selectedTransferItemRows[0] is QuickEntryAddRow);
			}
		}

		[NotNull]
		public ICommand SearchCommand { get; private set; }

		private void SearchCommandHandler() {
			// DoSearch will take care of search for the item that caused it to open
			DoSearch();
		}

		/// <summary>
		/// An explicit row wins; otherwise the single selected modify row is used. With neither,
		/// nothing happens. The row shows a busy image until SearchResultsSetCompleted swaps in the
		/// results image, and the id callback records the pending search so its completion can be
		/// matched.
		/// </summary>
		public void DoSearch([CanBeNull] QuickEntryModifyRow row = null) {
			if (Search == null) {
				return;
			}

			var selectedItem = row;
			if (selectedItem == null && this._selectedTransferItemRows.Count == 1) {
				selectedItem = this._selectedTransferItemRows[0] as QuickEntryModifyRow;
			}

			if (selectedItem == null) {
				return;
			}
			selectedItem.RefreshImageSource = "/Core.UI;component/Resources/busy_indicator.png";
			Search(selectedItem.Description, SearchResultsSetCompleted, (id) => {
				this._searchItems.Add(new SearchRowItem {SearchID = id, Item = selectedItem, SearchComplete = false});
			});
		}

		/// <summary>
		/// Marks the first pending entry with a matching id as complete. Once every entry is
		/// complete, the list is cleared and the view is asked to detach this handler. An empty
		/// list counts as all complete.
		/// </summary>
		private void SearchResultsSetCompleted(string id, int resultCount) {
			foreach (SearchRowItem curRow in this._searchItems) {
				if (curRow.SearchID == id) {
					curRow.Item.RefreshImageSource = "/Ixrerio.UI.EWD;component/Resources/results_fnd.png";
					curRow.SearchComplete = true;
					break;
				}
			}

			if (this._searchItems.All(searchItem => searchItem.SearchComplete)) {
				this._searchItems.Clear();
				if (UnHookSearchCompletedHandler != null) {
					UnHookSearchCompletedHandler(SearchResultsSetCompleted);
				}
			}
		}

		public bool MenuDeleteEnabled {
			get {
				return this.NotReadOnlyAndItemsSelected();
			}
		}

		public RelayCommand DeleteCommand { get; private set; }

		/// <summary>
		/// The blank row is deselected before the deletion reads the selection.
		/// </summary>
		private void DeleteCommandHandler() {
			System.Action handler = DeselectBlankRow;
			handler();

			DeleteItems();
		}

		/// <summary>
		/// UIExchange is detached for the whole batch so that per-item changes do not each refresh
		/// the views, and it is put back on both exit paths. A restore point is saved before
		/// anything is deleted, so one undo restores the whole batch.
		/// </summary>
		private void DeleteItems() {
			var	uiExchange = this.EstData.UIExchange;
			this.EstData.UIExchange = null;

			var marks = GetSelectedItemIDs();
			var countToDelete = marks.Count;

			if (countToDelete == 0 || this._model.IsReadOnly) {
				this.EstData.UIExchange = uiExchange;
				return;
			}

			this.EstDataPriceList.SaveRestorePoint(RS.LIN_LIST_UNTO_DELETE);

			var sketchHost = this.EstData.SketchHost;

			if (sketchHost != null) {
				sketchHost.ItemModificationInProgress = true;
			}

			// Passed by ref into ItemOKToDelete so each kind of refusal warns at most once per
			// delete.
			bool xpertItemDeleteWarned = false;
			bool sketchAlgorithmItemDeleteWarned = false;
			bool availabilityUpgradeNoteDeleteWarned = false;

			var triggerUpgradeRefresh = false;
			// A snapshot of the selection is iterated. selectedIndex remembers where the first
			// selected row sat so a neighbour can be selected afterwards.
			var selectedItems = new ObservableCollection<IQuickEntryRow>(SelectedTransferItemRows);
			var selectedIndex = this.SelectedTransferItemRows.Count > 0 ? this.TransferItemCollection.IndexOf(this.SelectedTransferItemRows[0]) : 0;

			if (selectedIndex < 0) {
				selectedIndex = 0;
			}
			var undeletedItems = new ObservableCollection<IQuickEntryRow>();
			var groupMarks = new GroupMarks();
			var noItemsLeftInGroup = false;

			// Collection-change notifications are held until the loop ends, so the grid updates
			// once for all removed rows.
			TransferItemCollection.SuppressNotifications();
			// Iterate through selected items checking to see if we can delete them.
			foreach (IQuickEntryRow curRow in selectedItems) {
				var itemID = curRow.ID;

				//Delete a Line Item
				if (!curRow.IsSummary) {
					ItemDoc itemDoc;
					if (!this.EstData.Get(itemID, out itemDoc)) {
						continue;
					}

					if (!ItemOKToDelete(itemDoc, marks, ref xpertItemDeleteWarned, ref sketchAlgorithmItemDeleteWarned, ref availabilityUpgradeNoteDeleteWarned)) {
						continue;
					}

					if (!triggerUpgradeRefresh) {
						// Checked only until the first upgrade-related item is found. A true
						// result forces a full rebuild after the loop.
						triggerUpgradeRefresh = this.EstData.LIN_IsAnyItemsUpgradeOrUpgraded(new IDRefList {itemDoc.ID});
					}
					// When the estimate refuses a deletion, the row is kept and is selected again
					// after the loop.
					if (this.EstDataPriceList.LIN_DeleteItem(itemDoc.ID, false, false)) {
						groupMarks.Mark(curRow.TransferItemDoc.RefGrpID);
						// Delete the underlying data...
						TransferItemCollection.Remove(curRow);
						var modifyRow = curRow as QuickEntryModifyRow;
						if (modifyRow != null) {
							modifyRow.RowSaved -= this.OnFieldChangeCommitted;
						}

						if (itemDoc.SketchAlgorithmType == (int)AlgorithmType.FromPriceList) {
							noItemsLeftInGroup = true;
						}
						this.EstData.Changed = true;
					} else {
						// ...or keep the row from being deleted
						undeletedItems.Add(curRow);
					}
				} else {
					// Summary Rows
					groupMarks = this.EstData.EstItemsGroupMarks;

					// Take care of triggering an update assoc for items that summaries point to
					SumItemDoc sumItem;
					if (!this.EstData.Get(itemID, out sumItem)) {
						continue;
					}

					var sktItemDocs = this.ItemDocsFromSummaryID(itemID);

					var sktItemIDs = new List<int>((from item in sktItemDocs select item.ID));
					// A summary is skipped if any of its linked items may not be deleted.
					if (sktItemDocs.Any(itemDoc => !ItemOKToDelete(itemDoc, sktItemIDs, ref xpertItemDeleteWarned, ref sketchAlgorithmItemDeleteWarned, ref availabilityUpgradeNoteDeleteWarned))) {
						continue;
					}

					if (!triggerUpgradeRefresh) {
						triggerUpgradeRefresh = this.EstData.IsSummaryItemUpgradedOrUpgrade(groupMarks, itemID, true);
					}

					if (this.EstDataPriceList.SUM_DeleteItem(itemID, groupMarks) == false) {
						undeletedItems.Add(curRow);
						continue;
					}
					// Delete the underlying data...
					TransferItemCollection.Remove(curRow);
					var sumRow = curRow as QuickEntrySummaryRow;
					if (sumRow != null) {
						sumRow.RowSaved -= this.OnFieldChangeCommitted;
					}

					noItemsLeftInGroup = sktItemDocs.Any(item => item.SketchAlgorithmType == (int) AlgorithmType.FromPriceList);

					this.EstData.Changed = true;

					// Select no rows
					var selEvent = SelectedRowsChanged;
					if (selEvent != null) {
						selEvent(this, new QuickEntrySelectedRowsChangedEventArgs(new List<int>(), 0));
					}
				}
			}
			TransferItemCollection.StopSuppressingNotifications();

			if (sketchHost != null) {
				sketchHost.ItemModificationInProgress = false; // clear indication if it wasn't already cleared.
				if (noItemsLeftInGroup) {
					this.EstData.SketchDocument.UpdateFlooring();
				}
			}

			if (uiExchange != null) {
				uiExchange.Refresh(CommunicateMessage.EstDataModified);
			}
			// Counts the rows actually removed. Example: 5 requested with 2 refused gives 3.
			var availableChanged = undeletedItems.Count == 0 ? countToDelete : countToDelete - undeletedItems.Count;

			// When nothing was refused, the row now at the old first-selected index is selected,
			// clamped to the end. Example: index 4 with 3 rows left selects index 2. Otherwise the
			// refused rows, or an empty set, become the selection.
			if (TransferItemCollection.Count > 0 && undeletedItems.Count == 0) {
				selectedIndex = Math.Min(selectedIndex, TransferItemCollection.Count - 1);
				SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>(new List<IQuickEntryRow> { TransferItemCollection[selectedIndex] });
			} else {
				// selection is restored to the items that could not be deleted
				availableChanged = countToDelete - undeletedItems.Count;
				SelectedTransferItemRows = undeletedItems;
			}

			var @event = this.RowsDeleted;
			// Raised only when at least one row went; the args carry the number of rows originally
			// marked.
			if (@event != null && availableChanged > 0) {
				var e = new QuickEntryRowsDeletedEventArgs(countToDelete);
				@event(this, e);
			}

			this.EstData.UIExchange = uiExchange;

			if (triggerUpgradeRefresh) {
				this.RefreshQuickEntry();
			}
		}

		/// <summary>
		/// Evaluates whether or not an item can be deleted by determining its item type via the sketch algorithm and whether it is an availability upgrade note.
		/// </summary>
		/// <param name="itemDoc">The item the user is attempting to delete</param>
		/// <param name="refIds">List of ids of the items being deleted together with this item.</param>
		/// <param name="sketchAlgorithmItemDeleteWarned">Is the warning for sketch sketch algorithm already warned and displayed? (ignored and allows multiple item deletions)</param>
		/// <param name="availabilityUpgradeNoteDeleteWarned">Is the warning a user cannot delete availability upgrade note (item that depends on its parent ) (ignored and allows multiple item deletions)</param>
		/// <returns>returns a bool (TRUE / FALSE) that indicates if it item can be deleted</returns>
		private bool ItemOKToDelete(ItemDoc itemDoc, IEnumerable<int> refIds, ref bool xpertItemDeleteWarned, ref bool sketchAlgorithmItemDeleteWarned, ref bool availabilityUpgradeNoteDeleteWarned) {
			if (!EnumMethods.CanDeleteItem((AlgorithmType)itemDoc.SketchAlgorithmType)) {
				if (!sketchAlgorithmItemDeleteWarned) {
					base.SendWarning(RS.EWD2_CANT_DELETE_SKETCH_PREFS);
					sketchAlgorithmItemDeleteWarned = true;
				}
				return false;
			}

			if (itemDoc.ItemAutoCreated == ItemAutoCreatedType.Notation) {
				if (!availabilityUpgradeNoteDeleteWarned) {
					ItemDoc parent;
					if (!this.EstData.LIN_GetParentItemOfAttachment(itemDoc, out parent) || !refIds.Contains(parent.ID)) {
						base.SendWarning(RS.CANNOT_DELETE_UPGRADE_NOTE);
						availabilityUpgradeNoteDeleteWarned = true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Follows the summary's linked items from the first one until the next lookup yields null.
		/// A summary with no linked items gives an empty list.
		/// </summary>
		private List<ItemDoc> ItemDocsFromSummaryID(int sumID) {
			var docs = new List<ItemDoc>();
			ItemDoc itemDoc;
			this.EstData.GetFirstItemForSum(sumID, out itemDoc);
			while (itemDoc != null) {
				docs.Add(itemDoc);
				this.EstData.GetNextItemForSum(sumID, itemDoc, out itemDoc);
			}

			return docs;
		}

		/*********   FIND COMMAND HANDLERING   *************/

		public bool MenuFindEnabled {
			get {
				return true;
			}
		}

		public ICommand FindCommand { get; private set; }
		public ICommand MarkGroupingContainingItemCommand { get; private set; }

		/// <summary>
		/// The find dialog gets the live row collection and OnSelectRow, which takes a position in
		/// that collection rather than an item id.
		/// </summary>
		private void FindCommandHandler() {
			var lpfModel = new LinPadFindModel(this._model.TransferItemCollection, this.OnSelectRow);

			//Create the presenter and raise a StartDialogEvent
			if (ShowFindView != null) ShowFindView(new LinPadFindPresenter(lpfModel));
		}

		/// <summary>
		/// Acts only with exactly one selected row and passes that row's category and selector to
		/// the subscriber.
		/// </summary>
		private void MarkGroupingContainingItemCommandHandler() {
			if (this.SelectedTransferItemRows.Count != 1) {
				return;
			}
			if (this.MarkFromSumItem != null) {
				MarkFromSumItem(this, this.SelectedTransferItemRows[0].Category, this.SelectedTransferItemRows[0].Selector);
			}
		}

		/// <summary>
		/// rowID is a position in the collection. Values outside 0 to Count-1 are ignored.
		/// </summary>
		private void OnSelectRow(int rowID) {
			if ((rowID >= 0) && (rowID < this.TransferItemCollection.Count)) {
				SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>(new [] { this.TransferItemCollection[rowID] });
			}
		}

		/// <summary>
		/// Rows hold the DescHasFocus delegate rather than a copy of the flag, so they read the
		/// current value whenever they ask.
		/// </summary>
		public void DescGotFocus(bool hasFocus) {
			this._descHasFocus = hasFocus;
			OnChange("Description");
		}

		private bool DescHasFocus() {
			return this._descHasFocus;
		}

		/// <summary>
		/// Acts only when the first selected row is the add row and it has no category code yet.
		/// The default category is looked up asynchronously from the first group mark (0 when none)
		/// and the previous item id. When no CategoryInfo matches the returned code, Category is
		/// set to null.
		/// </summary>
		public void SelectorGotFocus(bool hasFocus) {
			if (!hasFocus || this.SelectedTransferItemRows.Count <= 0) {
				return;
			}
			var idx = this.TransferItemCollection.IndexOf(this.SelectedTransferItemRows[0]);
			if (idx < 0) {
				return;
			}
			var quickEntryRow = this.TransferItemCollection[idx] as QuickEntryAddRow;
			if (quickEntryRow == null) {
				return;
			}
			if (quickEntryRow.Category != null && !string.IsNullOrEmpty(quickEntryRow.Category.Code)) {
				return;
			}
			var model = this._model.LineItemData.GroupMarks;
			var previousItemID = this._model.LineItemData.PreviousItemID;
			this.EstDataPriceList.GetDefaultCatCodeAsync((model.Count == 0 ? 0 : model[0]), previousItemID, this.EstData.UI.LINLabelFilter, (success, realCatCode, covID) => {
				if (success) {
					CategoryInfo catInfo = this.CategoryCollection.FirstOrDefault(ci => ci.Code == realCatCode);
					quickEntryRow.Category = catInfo;
				}
			});
		}

		/*********   FIND COMMAND HANDLERING   *************/

		/*********   GLOBAL CHANGES COMMAND HANDLERING   *************/
		public bool MenuGlobalChangesEnabled {
			get {
				// Also needs at least one selected item that is not attached.
				return this.NotReadOnlyAndItemsSelected() && this._nonAttachedItemMarked;
			}
		}

		public RelayCommand GlobalChangesCommand { get; private set; }
		/// <summary>
		/// The enabled state before the dialog opened. The command is disabled while the dialog is
		/// open and put back to this value in OnGCWClosed.
		/// </summary>
		private bool _globalChangeCommandEnabledBeforeRun;
		public Action GlobalChangesFinished;

		private void GlobalChangesCommandHandler() {
			var command = this.GlobalChangesCommand;
			if (command != null) {
				this._globalChangeCommandEnabledBeforeRun = this.GlobalChangesCommand.IsEnabled;
				command.IsEnabled = false;
			}

			var groupList = new GroupMarks();

			// Default to all items selected in a given wizard
			IDRefList itemIDsList;

			// Changed this section so that when you revisit summary options you get back
			// the exact same options you selected in the summary options window on last visit. 136318
			if (this._model.LineItemData.IsSummary) {
				groupList = this._model.EstDataPriceList.ED.EstItemsGroupMarks;
				itemIDsList = new IDRefList();
				var quickLookup = this._model.EstDataPriceList.ED.QuickLookup;
				foreach (IQuickEntryRow curImg in this._selectedTransferItemRows) {
					var sumID = curImg.ID;
					var numRefItems = quickLookup.GetSumNumLinLinks(sumID);
					for (var index = 0; index < numRefItems; index++) {
						itemIDsList.Add(quickLookup.GetSumNthLinLink(sumID, index).LinID);
					}
				}
			} else {
				// In item mode only the first marked group is used. With nothing selected, every
				// item in that group is sent to the dialog.
				if (this._model.EstDataPriceList.ED.EstItemsGroupMarks.Count > 0) {
					groupList.Mark(this._model.EstDataPriceList.ED.EstItemsGroupMarks[0]);
				}
				itemIDsList = GetSelectedItemIDs();
				if (itemIDsList.Count <= 0) {
					itemIDsList = this._model.EstDataPriceList.ED.GetLINIdsForMarkedGroups(groupList);
				}
			}

			var ewdReturn = new GlobalEstChangesReturn();
			var gcwModel = new GlobalChangesModel(this._model.EstDataPriceList, ewdReturn, itemIDsList, groupList, false, true);

			// The presenter is built and shown only after the model finishes its asynchronous
			// setup.
			gcwModel.InitAsync(() => {
				GlobalChangesPresenter globalChangesPresenter = new GlobalChangesPresenter(gcwModel);
				globalChangesPresenter.Closed += OnGCWClosed;
				this.ShowGlobalChangesView.RunAction(globalChangesPresenter);
			});
		}

		/// <summary>
		/// Restores the command's earlier enabled state, raises GlobalChangesFinished, and detaches
		/// itself so a closed presenter no longer calls back.
		/// </summary>
		public void OnGCWClosed(object sender, EventArgs e) {
			var command = this.GlobalChangesCommand;
			if (command != null) {
				command.IsEnabled = this._globalChangeCommandEnabledBeforeRun;
			}

			GlobalChangesFinished.RunAction();

			var globalChangesPresenter = sender as GlobalChangesPresenter;
			if (globalChangesPresenter != null) {
				globalChangesPresenter.Closed -= OnGCWClosed;
			}
		}

		/*********   GLOBAL CHANGES COMMAND HANDLERING   *************/

		/*********   DUPLICATE AND MODIFY COMMAND HANDLERING   *************/
		public bool MenuDuplicateAndModifyEnabled {
			get {
				// Needs more than one selected row, so a single row leaves it disabled.
				return this.NotReadOnlyAndItemsSelected() && this._nonAttachedItemMarked && _selectedTransferItemRows.Count > 1;
			}
		}

		public RelayCommand DuplicateAndModifyCommand { get; private set; }

		/// <summary>
		/// Copies the selected items of the first marked group and appends the copies to the end of
		/// that group. The rows are then rebuilt and the copies selected. Selecting them runs the
		/// selection setter, which recomputes the flags behind MenuGlobalChangesEnabled, so the
		/// global changes dialog opens on the copies only when they qualify.
		/// </summary>
		private void DuplicateAndModifyCommandHandler() {
			var marks = GetSelectedItemIDs();
			var estData = this.EstData;
			var insertionParentID = estData.EstItemsGroupMarks[0];

			TransferContainerDoc container;
			bool hasUpgradeItems;
			if (estData.LIN_GetContainerOfItemsToCopy(insertionParentID, marks, out container, out hasUpgradeItems)) {
				var groupMarks = new GroupMarks();
				groupMarks.Mark(insertionParentID);
				var insertData = new LinUtilInsertData {
					Container = container,
					Edpl = this._model.EstDataPriceList,
					InsertSource = LinInsertSource.Other,
					ParentWin = IntPtr.Zero,
					PLinDupChk = null,
					SetEditPadToLast = true
				};

				LinUtil.AppendTransferableItemsAsync(groupMarks, insertData, (count, newItems) => {
					// dont refresh the page here. appendTransferableItemsAsync hides progress page while possibly shows duplicate dlg and refreshes page
					SetTransferItems();
					SelectItems(newItems);
					//Perform the Global Changes logic to fulfill the mockup for this feature. 
					if (this.MenuGlobalChangesEnabled) {
						//Perform Global Changes logic here
						this.GlobalChangesCommand.Execute(null);
					}
				});
			}
		}

		/*********   DUPLICATE AND MODIFY COMMAND HANDLERING   *************/

		public bool UndoEnabled {
			// Both undo properties ask the price list on every read; nothing is cached.
			get {
				string action;
				return EstDataPriceList.GetNextUndoAction(out action);
			}
		}

		public string UndoMenuItemDisplayString {
			get {
				string action;
				EstDataPriceList.GetNextUndoAction(out action);

				return RS.EW2_UNDO_ACTION(action);
			}
		}

		public bool MenuCutEnabled {
			get {
				// Cut needs the grid to be editable. Both cut and copy are refused when every
				// selected item found uses a sketch algorithm.
				return NotReadOnlyAndItemsSelected() && !this._allMarkedSketchAlgorithmItems;
			}
		}

		public bool MenuCopyEnabled {
			get {
				return this._itemsMarked && !this._allMarkedSketchAlgorithmItems;
			}
		}

		public bool MenuPasteEnabled {
			get {
				var container = new XactDoc();
				// Reads the clipboard into a scratch document on each evaluation.
				return !this._model.IsReadOnly && XactClipboard.LoadXactDocFromClipboard(container, true);
			}
		}

		public bool IsSummaryOptionEnabled {
			get {
				// True only when exactly one group is marked; SummaryEditCommandHandler uses this
				// to decide whether the row id is an item id.
				return this.EstData.EstItemsGroupMarks.Count == 1;
			}
		}

		// Commands
		public ICommand UndoCommand { get; private set; }

		public RelayCommand CutCommand { get; private set; }

		public ICommand CopyCommand { get; private set; }

		public RelayCommand PasteCommand { get; private set; }
		/// <summary>
		/// After undo the rows are rebuilt here, and the other views are told through UIExchange
		/// when it is attached.
		/// </summary>
		private void UndoCommandHandler() {
			EstDataPriceList.Undo();

			// Reset all view filters and price lists (undo will do this anyway but we don't refresh the view)
			SetTransferItems();

			if (this.EstData.UIExchange != null) {
				this.EstData.UIExchange.Refresh(CommunicateMessage.RefreshLineItems);
			}
		}

		/// <summary>
		/// The restore point is saved before any row is removed, so undo brings cut items back.
		/// </summary>
		private void CutCommandHandler() {
			var handler = this.DeselectBlankRow;
			if (handler != null) {
				handler();
			}
			EstDataPriceList.SaveRestorePoint(RS.LIN_LIST_UNDO_CUT);
			TransferLineItemsToClipboard(true);
		}

		private void CopyCommandHandler() {
			TransferLineItemsToClipboard(false);
		}

		/// <summary>
		/// Builds a copy container from the selected items of the first marked group before
		/// deleting anything, so a cut still carries the items. In read-only mode a cut becomes a
		/// plain copy. Selections with upgrade items are refused with a warning. The container goes
		/// to the clipboard only after ConvertAwayFromXSSAsync completes.
		/// </summary>
		private void TransferLineItemsToClipboard(bool deleteOnTransfer) {
			var edpl = this._model.EstDataPriceList;
			var estData = edpl.ED;
			var uiExchange = estData.UIExchange;
			estData.UIExchange = null;

			var marks = this.GetSelectedItemIDs();
			TransferContainerDoc container;
			bool hasUpgradeItems;
			if (!estData.LIN_GetContainerOfItemsToCopy(estData.EstItemsGroupMarks[0], marks, out container, out hasUpgradeItems)) {
				estData.UIExchange = uiExchange;
				return;
			}

			if (this._model.IsReadOnly) {
				deleteOnTransfer = false;
			}
			if (hasUpgradeItems) {
				estData.UIExchange = uiExchange;
				base.SendWarning(deleteOnTransfer ? RS.CANNOT_DELETE_UPGRADE_NOTE : RS.CANNOT_COPY_UPGRADE_NOTE);
				return;
			}
			if (deleteOnTransfer) {
				// Each cut item also loses its search-id entry. Items the estimate refuses to
				// delete keep their rows.
				foreach (int itemID in marks) {
					if (edpl.SearchIDHash.ContainsKey(itemID)) {
						edpl.SearchIDHash.Remove(itemID);
					}
					if (!edpl.LIN_DeleteItem(itemID, false, false)) {
						continue;
					}
					// Delete the underlying data...
					var row = TransferItemCollection.FirstOrDefault(r => r.ID == itemID);
					if (row != null) {
						this._model.TransferItemCollection.Remove(row);
						var modifyRow = row as QuickEntryModifyRow;
						if (modifyRow != null) {
							modifyRow.RowSaved -= this.OnFieldChangeCommitted;
						}
					}
				}
			}

			// still have to dirty up the screen if we are transfering to convert any item deleted
			if (deleteOnTransfer && uiExchange != null) {
				uiExchange.Refresh(CommunicateMessage.EstDataModified);
			}

			estData.UIExchange = uiExchange;

			estData.ConvertAwayFromXSSAsync(container, () => {
				XactClipboard.SaveXactDocToClipboard(container, true, this.Dispatcher);
			});
		}

		/// <summary>
		/// With a selection, the paste is placed relative to the first selected row. Without one,
		/// the index is Count and the id -1, which never equals the last index, so the append
		/// question is asked.
		/// </summary>
		private void PasteCommandHandler() {
			if (this.SelectedTransferItemRows.Count > 0) {
				var itemIndex = this.TransferItemCollection.IndexOf(this.SelectedTransferItemRows[0]);
				var itemId = this.SelectedTransferItemRows[0].ID;

				DoPaste(itemIndex, itemId);
			} else {
				DoPaste(this._model.TransferItemCollection.Count, -1);
			}
		}

		/// <summary>
		/// The clipboard, the currency and the labor cost model must all pass before anything is
		/// pasted. Pasting at the last index appends without asking; elsewhere the user is asked,
		/// where yes appends to the bottom and no inserts at the row. Example: with 6 rows, index 5
		/// appends directly and index 2 asks.
		/// </summary>
		private void DoPaste(int index, int id) {
			var container = new TransferContainerDoc();

			//Double Check to ensure Container contains data that is pasteable.
			if (!XactClipboard.LoadXactDocFromClipboard(container, true)) {
				base.SendWarning(RS.LIN_LIST_WARN_PASTE_FAILED);
				return;
			}

			string msgFP;
			//Check to ensure container currency is permited to be pasted into estimate.
			if (!XactClipboard.IsCurrencyValidForPaste(EstData.Xm8State.CurrencyInfo.Currencies, container.Currency, EstData.Info.Currency, out msgFP)) {
				base.SendWarning(msgFP);
				return;
			}

			// A container with no price list code must already have compatible minimums. Otherwise
			// its conflicting labor data is stripped to fit the estimate.
			if (string.IsNullOrEmpty(container.PLCode)) {
				//Check minimums validity (not being checked in the wizard in this case).
				if (!XactClipboard.IsLaborMinimumValidForPaste(container.LaborCostModel, EstData.Prm.LaborCostModel, out msgFP, null, null)) {
					base.SendWarning(RS.LCM_DIFFERENT_CANNOT_COPY_ITEMS);
					return;
				}
			} else {
				RemoveLCMConflictsFromItems(container, EstData.Prm.LaborCostModel);
			}

			PromptPasteWarningIfNeeded(container);

			string msg;
			if (index == this._model.TransferItemCollection.Count - 1) {
				PasteLineItemFromClipboard(container, id, true);
			} else {
				if (container.Items.ItemCount > 1) {
					msg = RS.LIN_LIST_APPEND_LINE_ITEMS;
				} else {
					msg = RS.LIN_LIST_APPEND_LINE_ITEM;
				}
				msg = String.Format("{0}  {1}", msg, RS.LIN_LIST_APPEND_NO_TO_PASTE);

				base.AskYesNoQuestion(msg, yesOrNo => PasteLineItemFromClipboard(container, id, yesOrNo));
			}
		}

		/// <summary>
		/// None and Prefer clear the description and quantity of every labor component. Write and
		/// Prefer clear every item's Minimum and drop empty minimum entries, so Prefer does both.
		/// The container is then stamped with the estimate's model, so later checks see no
		/// mismatch.
		/// </summary>
		private static void RemoveLCMConflictsFromItems([NotNull] TransferContainerDoc container, LCMChoice lcm) {
			if (lcm == LCMChoice.None || lcm == LCMChoice.Prefer) {
				var tLCListDoc = container.Components.LaborComponents;
				var tLCDoc = new TransferLaborComponentDoc();
				if (tLCListDoc.GetFirst(tLCDoc)) {
					do {
						tLCDoc.BSCDesc = "";
						tLCDoc.BSCQty = 0;
					} while (tLCListDoc.GetNext(tLCDoc));
				}
			}

			if (lcm == LCMChoice.Write || lcm == LCMChoice.Prefer) {
				TransferItemsDoc itemDocCollection = container.Items;
				TransferItemDoc itemDoc;
				if (itemDocCollection.GetFirstItem(out itemDoc)) {
					do { itemDoc.Minimum = null; } while (itemDocCollection.GetNextItem(ref itemDoc));
				}
				TransferMinimumsDoc minimumListDoc = container.Minimums;
				TransferMinimumDoc minimumDoc = null;
				for (; minimumListDoc.GetFirst(out minimumDoc); minimumDoc = null) {
				}

				minimumListDoc.RemoveEmpties();
			}

			container.LaborCostModel = lcm;
		}

		/// <summary>
		/// The restore point and audit entry are written before insertion. The target id is
		/// replaced by the nearest visible earlier sibling, or 0, which becomes the preceding item.
		/// SetInsertPosition is attached to LinUtil here and detached in OnPasteComplete.
		/// </summary>
		private void PasteLineItemFromClipboard(TransferContainerDoc container, int itemID, bool pasteBottom) {
			// Convert item doc to XSS
			EstData.ConvertToXSS(container);

			var linDupCheck = new LinDuplicateCheck(IntPtr.Zero, this._model.EstDataPriceList, Options.LIN_DC_LIN_OPTIONS) {ShowLinDupView = ShowLinDupView};

			this._model.EstDataPriceList.SaveRestorePoint(RS.LIN_LIST_UNDO_PASTE);
			EstDataPriceList.ED.ProjectAuditTrail(AuditType.EW2_PASTE, string.Empty);


			itemID = GetItemPreceedingItem(itemID);

			var groupMarks = new GroupMarks();
			// LinUtil has to put pasted results under a group so we grab the first grp the estimate knows about
			// and make sure anyone else relying on EstItemGroupMarks is happy as well
			groupMarks = this._model.EstDataPriceList.ED.EstItemsGroupMarks;

			//Inject our custom style LinPad Dlg exchange method
			LinUtil.ShowLinPadDialog = ShowLineItemDialogView;
			LinUtil.SetInsertPosition += SetInsertPosition;
			var linUtilInsertData = new LinUtilInsertData {
				Container = container,
				Edpl = this._model.EstDataPriceList,
				InsertSource = LinInsertSource.Other,
				ParentWin = IntPtr.Zero,
				PLinDupChk = linDupCheck,
				PreceedingItemID = itemID,
				SetEditPadToLast = true
		};
			if (pasteBottom) {
				LinUtil.AppendTransferableItemsAsync(groupMarks, linUtilInsertData, OnPasteComplete);
			} else {
				LinUtil.InsertTransferableItemsAsync(groupMarks, linUtilInsertData, OnPasteComplete);
			}
		}

		/// <summary>
		/// Detaches SetInsertPosition first, then selects the pasted rows, then audits the pasted
		/// count with the container's estimate name and user name.
		/// </summary>
		private void OnPasteComplete(TransferContainerDoc container, IDRefList newItems) {
			LinUtil.SetInsertPosition -= SetInsertPosition;

			SelectItems(newItems);

			EstData.ProjectAuditTrail(AuditType.EW2_PASTE, RS.AUDIT_PASTE_ITEMS(newItems.Count, container.EstName, container.UserName), container.Items.ItemCount.ToString(), container.EstName, container.UserName);
		}

		/// <summary>
		/// Keeps the selection in grid order, not in the order of newItems. Example: newItems [30,
		/// 20] with row 20 above row 30 selects [20, 30]. Ids without a row are ignored.
		/// </summary>
		private void SelectItems(IDRefList newItems) {
			var itemLookup = new Dictionary<int, bool>();
			foreach (int itemID in newItems) {
				itemLookup.Add(itemID, true);
			}
			var itemsForNewSelection = new ObservableCollection<IQuickEntryRow>();
			foreach (IQuickEntryRow curRow in this.TransferItemCollection) {
				if (itemLookup.ContainsKey(curRow.ID)) {
					itemsForNewSelection.Add(curRow);
				}
			}
			SelectedTransferItemRows = itemsForNewSelection;
		}

		/// <summary>
		/// Walks earlier siblings and returns the first one inside the group filter, or 0 when the
		/// item is missing or none qualify. Example: for siblings A (filtered out), B (visible) and
		/// C, starting at C returns B's id.
		/// </summary>
		private int GetItemPreceedingItem(int itemID) {
			ItemDoc itemDoc;
			if (!this._model.EstDataPriceList.ED.Get(itemID, out itemDoc)) {
				return 0;
			}
			while (itemDoc.GetPrevSibling(out itemDoc)) {
				if (_model.EstDataPriceList.ED.IsLinInFilter(itemDoc)) {
					return itemDoc.ID;
				}
			}
			return 0;
		}

		private void PromptPasteWarningIfNeeded(TransferContainerDoc container) {
		}

		#region Bold

		public bool MenuBoldEnabled {
			get {
				return this.NotReadOnlyAndItemsSelected();
			}
		}

		public bool MenuUnderlineEnabled {
			get {
				return this.NotReadOnlyAndItemsSelected();
			}
		}

		public ICommand BoldCommand { get; private set; }
		public ICommand UnderlineCommand { get; private set; }

		/// <summary>
		/// The new value is the opposite of "all bold", so a mixed selection becomes all bold.
		/// Example: two rows with one bold gives true. Note rows are recognised by their runtime
		/// type name. Summary rows and the add row are skipped because neither cast succeeds.
		/// </summary>
		private void BoldCommandHandler() {
			var newBoldValue = !AllMarkedItemsAreBold();
			foreach (IQuickEntryRow curRow in SelectedTransferItemRows) {
				if (curRow.GetType().Name == "QuickEntryNoteRow") {
					var noteRow = curRow as QuickEntryNoteRow;
					if (noteRow == null) {
						continue;
					}
					var transferItemDoc = this._model.SetCurrentTransferItem(noteRow.TransferItemDoc, EditMode.Modify);
					transferItemDoc.Bold = newBoldValue;
					noteRow.IsBold = newBoldValue;
					this._model.SaveItem(noteRow.TransferItemDoc);
				} else {
					var modifyRow = curRow as QuickEntryModifyRow;
					if (modifyRow == null) {
						continue;
					}
					var transferItemDoc = this._model.SetCurrentTransferItem(modifyRow.TransferItemDoc, EditMode.Modify);
					modifyRow.UpdateTransferItem(transferItemDoc);
					modifyRow.IsBold = newBoldValue;
					this._model.SaveItem(modifyRow.TransferItemDoc);
				}
			}
			this.SetHeaderValues();
		}

		/// <summary>
		/// Same toggle and row handling as bold, applied to the underline attribute.
		/// </summary>
		private void UnderlineCommandHandler() {
			var newUnderlineValue = !AllMarkedItemsAreUnderlined();
			foreach (IQuickEntryRow curRow in SelectedTransferItemRows) {
				if (curRow.GetType().Name == "QuickEntryNoteRow") {
					var noteRow = curRow as QuickEntryNoteRow;
					if (noteRow == null) {
						continue;
					}
					var transferItemDoc = this._model.SetCurrentTransferItem(noteRow.TransferItemDoc, EditMode.Modify);
					transferItemDoc.Underline = newUnderlineValue;
					noteRow.IsUnderline = newUnderlineValue;
					this._model.SaveItem(noteRow.TransferItemDoc);
				} else {
					var modifyRow = curRow as QuickEntryModifyRow;
					if (modifyRow == null) {
						continue;
					}
					var transferItemDoc = this._model.SetCurrentTransferItem(modifyRow.TransferItemDoc, EditMode.Modify);
					modifyRow.UpdateTransferItem(transferItemDoc);
					modifyRow.IsUnderline = newUnderlineValue;
					this._model.SaveItem(modifyRow.TransferItemDoc);
				}
			}
			this.SetHeaderValues();
		}

		/// <summary>
		/// An empty selection returns true. An id of -1 returns false at once. Ids with no ItemDoc
		/// do not count either way. Example: ids [4, 9] where only item 4 is bold returns false.
		/// </summary>
		protected bool TestAllMarkedItems([NotNull] Func<ItemDoc, bool> action) {
			var marks = GetSelectedItemIDs();
			var markCount = marks.Count;
			for (var i = 0; i < markCount; ++i) {
				var itemID = marks[i];
				if (itemID == -1) {
					return false;
				}
				ItemDoc itemDoc;
				if (this.EstData.Get(itemID, out itemDoc) && !action(itemDoc)) {
					return false;
				}
			}
			return true;
		}

		private bool AllMarkedItemsAreBold() {
			return TestAllMarkedItems(item => item.Bold);
		}

		private bool AllMarkedItemsAreUnderlined() {
			return TestAllMarkedItems(item => item.Underline);
		}

		/// <summary>
		/// An attached item never counts as skipped, so any attached item in the selection makes
		/// this false.
		/// </summary>
		private bool AllMarkedItemsAreSkipped() {
			return TestAllMarkedItems(item => item.Attached == false && item.Skipped == true);
		}

		#endregion

		public bool MenuSkipPricingEnabled {
			get {
				// Only not-attached items can have pricing skipped.
				return !this._model.IsReadOnly && this._nonAttachedItemMarked;
			}
		}


		#region SkipPricing

		public ICommand SkipPricingCommand { get; private set; }

		/// <summary>
		/// The restore point comes first, so one undo reverses the whole toggle. Only modify rows
		/// change. The skipping user is recorded when skipping and cleared when pricing again.
		/// </summary>
		private void SkipPricingCommandHandler() {
			EstDataPriceList.SaveRestorePoint(RS.LIN_LIST_UNDO_SKIP_PRICING);

			var newSkippedValue = !AllMarkedItemsAreSkipped();
			foreach (IQuickEntryRow curRow in SelectedTransferItemRows) {
				var modifyRow = curRow as QuickEntryModifyRow;
				if (modifyRow == null) {
					continue;
				}
				var transferItemDoc = this._model.SetCurrentTransferItem(modifyRow.TransferItemDoc, EditMode.Modify);
				modifyRow.UpdateTransferItem(transferItemDoc);
				transferItemDoc.Skipped = newSkippedValue;
				transferItemDoc.SkippedUser = transferItemDoc.Skipped ? this._model.EstDataPriceList.ED.Info.LastModifiedUser : "";

				this._model.SaveItem(transferItemDoc);
			}
			this.SetHeaderValues();
		}

		#endregion

		/// <summary>
		/// False when any selected item is an upgrade or upgraded item. It is also false as soon as
		/// any item loads with a known Type, so it is true only when every selected id fails to
		/// load or has an Unknown type.
		/// </summary>
		private bool IsItemScenarioEnabled() {
			var itemIds = GetSelectedItemIDs();

			// Cannot change Item Scenario of Upgrade Or Upgraded Items.
			if (this._model.EstDataPriceList.ED.LIN_IsAnyItemsUpgradeOrUpgraded(itemIds)) {
				return false;
			}

			foreach (int itemId in itemIds) {
				var trItem = TransferItemDoc.Create();
				if (trItem.GetFromLinObj(this._model.EstDataPriceList.ED, itemId) == ErrorStatus.Success &&
				    trItem.Type != Jalterel.Core.Project.TransferItemType.Unknown) {
					return false;
				}
			}
			return true;
		}

		public bool MenuItemScenarioEnabled {
			get {
				// Evaluated on every read, and each read loads every selected item through
				// IsItemScenarioEnabled.
				return this.NotReadOnlyAndItemsSelected() && !this._allMarkedSketchAlgorithmItems && IsItemScenarioEnabled();
			}
		}

		public ICommand ItemScenarioCommand { get; private set; }

		/// <summary>
		/// The model receives the selected ids and the read-only flag. The view shows the presenter
		/// only when it subscribes.
		/// </summary>
		private void ItemScenarioCommandHandler() {
			var model = new ItemTypeModel(this._model.EstDataPriceList, GetSelectedItemIDs(), this._model.IsReadOnly);
			var presenter = new ItemTypePresenter(model);
			presenter.WindowClosedEvent += returnedModel => {};
			if (ShowItemScenario != null) ShowItemScenario(presenter);
		}

		/// <summary>
		/// Uses the cached single-selection flag. It also needs the selected id to have an ItemDoc
		/// of Line type.
		/// </summary>
		private bool LinInfoOptionAvailable([NotNull] IDRefList selectedItems) {
			if (!this._oneSelected) {
				return false;
			}
			var itemId = selectedItems[0];
			ItemDoc itemDoc;
			if (!this._model.EstDataPriceList.ED.Get(itemId, out itemDoc)) {
				return false;
			}
			return (itemDoc.Type == ItemType.Line);
		}

		public bool MenuItemInformationEnabled {
			get {
				return LinInfoOptionAvailable(GetSelectedItemIDs());
			}
		}

		public bool MenuAddItemInfoNoteEnabled {
			get {
				return !this._model.IsReadOnly && LinInfoOptionAvailable(GetSelectedItemIDs());
			}
		}

		public ICommand ItemInformationCommand { get; private set; }

		public ICommand ItemInfoNoteCommand { get; private set; }

		/// <summary>
		/// Items from MIL and the listed search sources open the feature comparison with no other
		/// items to compare. All other items open the graphic form, which reports setup failures as
		/// warnings.
		/// </summary>
		private void ItemInformationCommandHandler() {
			var transferItem =	this._selectedTransferItemRows[0].TransferItemDoc;

			if (transferItem.IsFromMIL || 
				transferItem.Source == SearchResultItem.SourceEnum.PriceMedia || 
				transferItem.Source == SearchResultItem.SourceEnum.priceListItem || 
				transferItem.Source == SearchResultItem.SourceEnum.Custom ||
				transferItem.Source == SearchResultItem.SourceEnum.Catalog) {
				var viewModel = new ItemFeatureComparisonViewModel(this.EstData);
				viewModel.Init(transferItem.SearchResultItem, new SearchResultItem[] 
				{ }, null, ItemComparisonAddReplaceLinkMode.None);
				this.ShowFeatureComparisonForm.RunAction(viewModel);
				return;
			}

			var model = new ItemDefGraphicFormModel(this._model.EstDataPriceList.ED.Xm8State, this._model.EstDataPriceList, transferItem);
			var presenter = new ItemDefGraphicFormPresenter(model);
			presenter.EventInitializationFailure += SendWarning;
			this.ShowItemDefGraphic.RunAction(presenter);
		}

		private void ItemInfoNoteCommandHandler() {
			var displayItem = this._selectedTransferItemRows[0].TransferItemDoc;

			// we can't use menuactions.item_actions because sometimes, we want to force info note for items that are in price but which 
			// are not in the estimate. (as can happen from items that were global changed to a different activity from the one on the price page).
			// in that case, instead of invoking the 'add' type of the action, we will want to force both the 'add' and the 'dellete'; but only 
			// the 'add' is shown.
			var activity = displayItem.Act;
			// Example: Act "&" looks for "+" first and, failing that, for "-". Any other Act needs
			// its own entry, or no note is made.
			var doAddItemInfo = activity == "&";
			if (doAddItemInfo) {
				activity = "+";
			}

			if (!displayItem.FromComponent) {
				// when setting up editor behavior, we need to do a possible get from PL, but we do it with initial catcode and initial activity, not the current,
				// which may have been global changed from under. (this means we effectively revert back to initial values for the line item.)
				if (displayItem.GetFromPriceList(this._model.EstDataPriceList.PL, displayItem.Cat, displayItem.Sel, displayItem.Act, ItemFlags.ForItemInfo, LaborEfficienciesType.BaseLabor) != ErrorStatus.Success) {
					return;
				}
			}

			// there's no need to use _model.LineItemData.XXX for all this stuff, since we fully expect to leave the editor right away.  (this was done to factor out preloads like bid amounts and multipliers)
			var activityItems = displayItem.ItemActivities;
			TransferItemActivityDoc trItemAct;
			if (!activityItems.Get(activity, out trItemAct)) {
				if (!doAddItemInfo) {
					return;
				}
				activity = "-";
				if (!activityItems.Get(activity, out trItemAct)) {
					return;
				}
			}

			// determine the proper activity to use when checking info notes for availability.
			TransferItemActivityDoc trItemActOrder;
			// A second lookup checks the displayed activity itself. "&" accepts "+" or any first
			// activity, and a miss ends the command without a note.
			string actCode = displayItem.Act;
			if (actCode == "&") {
				if (!displayItem.ItemActivities.Get("+", out trItemActOrder) && !displayItem.ItemActivities.GetFirst(out trItemActOrder)) {
					return;
				}
			} else if (!displayItem.ItemActivities.Get(actCode, out trItemActOrder)) {
				return;
			}

			// The note is created for the selected item's referenced id, attached to it, and given
			// the item definition text and the coverage of the first selected row.
			var theNote = _model.LineItemData.GetNoteForInsertion(displayItem.RefItemID);

			theNote.IsAttached = true;
			theNote.RtfDescription = displayItem.GetItemDefinition(EstDataPriceList.ED.Xm8State.Translator);
			theNote.Coverage = SelectedQuickEntryModifyRow.Coverage;

			// "prepareForNoteInsertAndSave()" is the magic call: it expects that the editor/uilogic has been setup so that all of
			// the line item info is filled out at this point, including fields that might not be filled out from getFromPriceList
			// (if this is a quick entry line item, for instance, then the quantity is needed for the takeoff note, and the quantity is already
			// filled in.  the user might also have a material bid amount selected already, in which case we should use this material bid amount
			// for the takeoff note and a subsequent labor item.)

			// Note that prepareForNoteInsertAndSave may actually change the state of the line editor!  If we're being invoked from the
			// quick entry line item page, for instance, it will invoke InsertXXX methods on that other line item editor, which will
			// cause the quick entry line item editor data to be replaced with the takeoff or labor item.

			// This should not be a problem in this caller; we don't care about the state of the line item editing uilogic at this point.
			_model.LineItemData.PrepareForNoteInsertAndSave(theNote);

			EstData.UIExchange.Refresh(CommunicateMessage.RefreshLineItems);
		}

		public bool MenuLineItemAttachmentsEnabled {
			get {
				return true;
			}
		}

		public ICommand LineItemAttachmentsCommand { get; private set; }

		/// <summary>
		/// The view decides what to show; the presenter only raises the event.
		/// </summary>
		private void LineItemAttachmentsCommandHandler() {
			ShowNotesWindow.RunAction();
		}

		public bool MenuSaveMacroEnabled {
			get {
				// Saving a macro follows the same rule as cut.
				return MenuCutEnabled;
			}
		}


		public bool MenuRetrieveMacroEnabled {
			get {
				return !this._model.IsReadOnly;
			}
		}



		public ICommand SaveMacroCommand { get; private set; }
		public RelayCommand RetrieveMacroCommand { get; private set; }

		/// <summary>
		/// Passes the live selection collection, not a copy.
		/// </summary>
		private void SaveMacroCommandHandler() {
			SaveLineItemsMacro.RunAction(SelectedTransferItemRows);
		}

		private void RetrieveMacroCommandHandler() {
			var handler = RetrieveMacro;
			if (handler != null) {
				handler();
			}
		}

		/// <summary>
		/// Insert and append apply only to item mode. Insert also needs a selection.
		/// </summary>
		public bool MenuInsertEnabled {
			get {
				return NotReadOnlyAndItemsSelected() && !this._model.LineItemData.IsSummary;
			}
		}

		public bool MenuAppendEnabled {
			get {
				return !this._model.IsReadOnly && !this._model.LineItemData.IsSummary;
			}
		}

		public RelayCommand InsertCommand { get; private set; }

		public RelayCommand AppendCommand { get; private set; }

		/// <summary>
		/// Uses the last selected row and moves the add row to that row's index. SetInsertPosition
		/// removes the add row first, so the result depends on where it was. Example: rows [A, Add,
		/// B, C] with C selected (index 3) become [A, B, C], then [A, B, Add, C].
		/// </summary>
		private void InsertCommandHandler() {
			var curRow = SelectedTransferItemRows.LastOrDefault();

			if (curRow != null && !curRow.IsSummary) {
				int index = this.TransferItemCollection.IndexOf(curRow);
				SetInsertPosition(index, this.EstData.EstItemsGroupMarks[0]);
				SelectRowFromID(-42);
			}
		}

		/// <summary>
		/// Count-1 is the end of the list once the add row has been removed. Example: 5 rows
		/// including the add row leave 4, and inserting at 4 appends it.
		/// </summary>
		private void AppendCommandHandler() {
			SetInsertPosition(this.TransferItemCollection.Count - 1, this.EstData.EstItemsGroupMarks[0]);
			SelectRowFromID(-42);
		}

		public bool MenuSortByEnabled {
			get {
				return !this._model.IsReadOnly && this.TransferItemCollection.Count > 0;
			}
		}

		private bool _isSortByTagVisible;
		/// <summary>
		/// Set by SetupSortByTagMenuItems from tag-feature availability.
		/// </summary>
		public bool IsSortByTagVisible {
			get {
				return this._isSortByTagVisible;
			}
			set {
				_isSortByTagVisible = value;
				this.OnChange("IsSortByTagVisible");
			}
		}

		public ICommand SortByCommand { get; private set; }

		//SortType enum
		public enum SortType { Category, Division, LineNumber, Total, Trade };

		/// <summary>
		/// These getters let the sort menu bind each entry to a SortType value used as the command
		/// parameter.
		/// </summary>
		public SortType Category {
			get {
				return SortType.Category;
			}
		}

		public SortType Division {
			get {
				return SortType.Division;
			}
		}

		public SortType LineNumber {
			get {
				return SortType.LineNumber;
			}
		}

		public SortType Total {
			get {
				return SortType.Total;
			}
		}

		public SortType Trade {
			get {
				return SortType.Trade;
			}
		}

		/// <summary>
		/// Sorts the items of the first marked group in the estimate. The estimate is marked
		/// changed, and line items and grouping structure are refreshed, only when the sort reports
		/// that it did something.
		/// </summary>
		private void SortBy(SortType type) {
			bool sortOperationDone = false;
			EstData estData = this._model.EstDataPriceList.ED;
			var s = new SortDescription { Direction = ListSortDirection.Ascending };
			int curGrp = estData.EstItemsGroupMarks[0];

			switch (type) {
				case SortType.Category:
					sortOperationDone = estData.SortItemsByCategory(curGrp);
					s.PropertyName = PROPERTY_CATEGORY;
					break;
				case SortType.Division:
					sortOperationDone = estData.SortItemsByDivision(curGrp);
					break;
				case SortType.LineNumber:
					sortOperationDone = estData.SortItemsByLine(curGrp);
					break;
				case SortType.Total:
					sortOperationDone = estData.SortItemsByTotal(curGrp);
					break;
				case SortType.Trade:
					sortOperationDone = estData.SortItemsByTrade(curGrp);
					break;
			}

			if (sortOperationDone) {
				estData.Changed = true;
				estData.UIExchange.Refresh(CommunicateMessage.RefreshLineItems |
										   CommunicateMessage.GroupingStructureModified);
			}
		}

		/// <summary>
		/// The parameter is the tag name stored in the menu controller; it is converted with
		/// ToString before sorting the first marked group.
		/// </summary>
		private void SortByTag(object tagName) {
			var tagNameString = tagName.ToString();
			EstData.SortItemsByTag(this.EstData.EstItemsGroupMarks[0], tagNameString);
			EstData.UIExchange.Refresh(CommunicateMessage.GroupingStructureModified);
		}

		public bool MenuOtherOptionsEnabled {
			get {
				return !this._model.IsReadOnly && this.TransferItemCollection.Count > 0;
			}
		}

		public ICommand SelectAllCommand { get; private set; }

		/// <summary>
		/// Selects every row, the add row included, by its id, then refreshes the header labels.
		/// </summary>
		private void OnSelectAll() {
			var itemsForNewSelection = new IDRefList();
			foreach (IQuickEntryRow curRow in this.TransferItemCollection) {
				itemsForNewSelection.Add(curRow.ID);
			}
			this.SelectItems(itemsForNewSelection);
			this.SetHeaderValues();
		}

		public ICommand RetrieveScopeCommand { get; private set; }

		private void RetrieveScopeCommandHandler() {
			this.RetrieveScope();
		}

		/// <summary>
		/// The grouping tree disables the currently marked groups and every group without items. On
		/// OK with a group chosen, that group's items are copied, run through the duplicate check,
		/// and inserted into the first marked group. The new ids are then sent with a line-item
		/// refresh.
		/// </summary>
		private void RetrieveScope() {
			var estData = this._model.EstDataPriceList.ED;
			var disabledMarks = GetDisabledMarks(new GroupMarks(estData.EstItemsGroupMarks), estData.RootGroup);
			var groupTreeModel = new GroupingTreeModel(estData.RootGroup, disabledMarks, estData.Xm8State, estData.Info.ProjCode, false);
			var groupTreePresenter = new GroupingTreePresenter(groupTreeModel);
			groupTreePresenter.WindowClosedEvent += returnedModel => {
				if (returnedModel.DialogResult == Result.OK && returnedModel.GroupTreeModel.SelectedGroup != null) {
					var idSelectedGroup = returnedModel.GroupTreeModel.SelectedGroup.ID;

					// Get a copy of the items that we are going to append
					var container = new TransferContainerDoc();
					container.FillFromGrp(estData, idSelectedGroup);

					// Now call into the Line Utilities to perform the duplicate checking first, followed by the appending of the items in the container to the current selected grp 
					var linDupCheck = new LinDuplicateCheck(IntPtr.Zero, this._model.EstDataPriceList, Options.LIN_DC_LIN_OPTIONS);
					linDupCheck.ShowLinDupView = ShowLinDupView;

					var groupMarks = new GroupMarks();
					groupMarks.Mark(this._model.EstDataPriceList.ED.EstItemsGroupMarks[0]);

					LinUtil.ShowLinPadDialog = ShowLineItemDialogView;
					LinUtil.SetInsertPosition += SetInsertPosition;
					var linUtilInsertData = new LinUtilInsertData {
						Container = container,
						Edpl = this._model.EstDataPriceList,
						InsertSource = LinInsertSource.Other,
						SetEditPadToLast = true,
						PLinDupChk = linDupCheck
					};

					LinUtil.InsertTransferableItemsAsync(groupMarks, linUtilInsertData, (count, newItems) => {
						this._model.EstDataPriceList.ED.UIExchange.Refresh(CommunicateMessage.RefreshLineItems, newItems.Select(id => (object)id).ToArray());
					});
				}
			};
			this.ShowGroupingTree.RunAction(groupTreePresenter);
		}

		/// <summary>
		/// Return disabled marks. essentially all those marks with no items and no sketch rooms under them (and specifically those marks (and the nearest parentagewith item)
		/// on which the level 0 entry was editable.  Specifically, we do not want to return marks which do not have contents as a technical
		/// requirement (sketch stations which have no items will not be editable until at least one item is created) but which are free-floating
		/// on the main page.)
		/// </summary>
		/// <param name="marks"></param>
		/// <param name="grp"></param>
		/// <returns></returns>
		private static GroupMarks GetDisabledMarks([NotNull] GroupMarks marks, [NotNull] GroupingDoc grp) {
			if (grp.Items.Count == 0) {
				marks.Mark(grp.ID);
			}
			GroupingDoc subGroup;
			if (grp.GetFirst(out subGroup)) {
				do {
					GetDisabledMarks(marks, subGroup);
				} while (grp.GetNext(ref subGroup));
			}
			return marks;
		}

		/// <summary>
		/// Mirrors the command's own enabled state.
		/// </summary>
		public bool SummaryEditEnabled {
			get { return this.SummaryEditCommand.IsEnabled; }
		}

		public RelayCommandBase SummaryEditCommand { get; private set; }

		/// <summary>
		/// With exactly one marked group, the row id is used as an item id. Otherwise the row is
		/// treated as a summary and its first linked item is used, and a summary with no items
		/// stops here. Nothing is shown without a subscriber, or when the item or its summary
		/// reference is missing.
		/// </summary>
		private void SummaryEditCommandHandler() {
			// Command shows a modal dialog over the line pad
			IQuickEntryRow row = null;
			if (this.SelectedTransferItemRows.Count > 0) {
				row = this.SelectedTransferItemRows[0];
			}
			if (row == null) {
				return;
			}
			var id = row.ID;
			if (!this.IsSummaryOptionEnabled) {
				// Get first skeit item
				var items = this.ItemDocsFromSummaryID(id);
				if (items == null || items.Count == 0) {
					return;
				}
				id = items[0].ID;
			}

			if (this.ShowSummaryEdit != null) {
				ItemDoc itemDoc;
				if (!this.EstDataPriceList.ED.Get(id, out itemDoc)) {
					return;
				}
				ItemSummaryRefDoc summaryRefDoc;
				if (!itemDoc.GetSummaryRef(out summaryRefDoc)) {
					return;
				}
				var model = new SummaryInfoModel(this.Dispatcher, this.EstDataPriceList, this._model.LineItemData, summaryRefDoc.SumRef, this._model.IsReadOnly, this._model.IsExpressView) {SimpleContextMenu = true};
				var presenter = new SummaryEditPresenter(model);
				// Create SummaryInfoModel and then EventAction with presenter
				this.ShowSummaryEdit(presenter);
			}
		}

		#region ViewFilters

		[NotNull]
		public ICommand ViewFiltersCommand { get; private set; }
		/// <summary>
		/// Kept in a field so the close handler can detach itself from the same instance.
		/// </summary>
		private void ViewFiltersCommandHandler() {
			this._viewFiltersViewModel = new ViewFiltersViewModel(this.EstDataPriceList);
			this._viewFiltersViewModel.ViewModelFinished += this.OnViewFiltersViewClosed;
			this.ShowViewFiltersView.RunAction(this._viewFiltersViewModel);
		}

		/// <summary>
		/// The filter listeners are told first, then the rows are rebuilt under the new filters.
		/// </summary>
		private void OnViewFiltersViewClosed(object sender, ViewModelBaseEventArgs args) {
			this._viewFiltersViewModel.ViewModelFinished -= this.OnViewFiltersViewClosed;
			if (this.EstDataPriceList.OnFiltersChanged != null) {
				this.EstDataPriceList.OnFiltersChanged();
			}
			this.RefreshQuickEntry();
		}

		public bool IsRemoveViewFiltersVisible {
			get {
				return true;
			}
		}

		[NotNull]
		public ICommand RemoveViewFiltersCommand { get; private set; }
		/// <summary>
		/// Does nothing when there are no filter options. Otherwise the filters are disabled, the
		/// rows are rebuilt, and then listeners are told.
		/// </summary>
		private void RemoveViewFiltersCommandHandler() {
			if (this.EstDataPriceList.ItemViewFilterOptions != null) {
				this.EstDataPriceList.ItemViewFilterOptions.Enabled = false;
				this.RefreshQuickEntry();
				if (this.EstDataPriceList.OnFiltersChanged != null) {
					this.EstDataPriceList.OnFiltersChanged();
				}
			}
		}
		#endregion
		/// <summary>
		/// Applies only to upgrade items while a group is marked. The dialog offers the upgradable
		/// items in the first group of the row's data. An illegal set only produces a warning and
		/// saves nothing; a legal one may warn about an activity change, stores the ids on the row
		/// and rebuilds.
		/// </summary>
		public void LineItemAssociations(IQuickEntryRow row) {
			var trItem = row.TransferItemDoc;
			if (ItemDoc.IsUpgradeItem(trItem.Availability) && this.EstData.EstItemsGroupMarks.Count > 0) {
				var data = row.LineItemData;
				var estData = data.EstDataPriceList.ED;
				var insertionParentID = data.GroupMarks[0];
				var replacesIDs = data.GetReplacesIDs(estData);
				var upgradableIds = estData.LIN_GetUpgradableItems(insertionParentID, trItem.KnownCoverageID, trItem.RefItemID, trItem.RefSumItemID);
				var model = new ChooseItemFromRoomSLModel(estData, replacesIDs, true, data.IsReadOnly, true, upgradableIds, false);
				var presenter = new ChooseItemFromRoomSLPresenter(model);
				presenter.WindowClosedEvent += returnedModel => {
					if (returnedModel.DialogResult == Result.OK) {
						var replacesIDs2 = returnedModel.GetSelectedIDs();
						if (!estData.LIN_IsLegalSetoOfAssociatedUpgradeItems(trItem.RefItemID, replacesIDs2)) {
							//send a warning that  we are going to a mult to mult and nothing was saved
							var projInfo = this._model.EstDataPriceList.ED.Info;
							var profileCode = projInfo.ProfileCode;
							var projCode = projInfo.ProjCode;
							EstimateDialogs.GetInstance(profileCode, projCode).SendWarning(RS.MULT_TO_MULT_UPGRADES);
						} else {
							CheckForAmpersandUpgradeItem(replacesIDs2);
							row.SetAssociationReplacesIDs(replacesIDs2);
							RefreshQuickEntry();
						}
					}
				};
				OpenChooseItemFromRoomSLView.RunAction(presenter);
			}
		}

		/// <summary>
		/// The summary form of LineItemAssociations. The chosen ids are sorted per group first, and
		/// an illegal set names the offending group's path in the warning. A legal set is stored on
		/// both the line-item data and the row before the rebuild.
		/// </summary>
		public void SummaryAssociations(QuickEntrySummaryRow row) {
			var trItem = row.TransferItemDoc;
			if (ItemDoc.IsUpgradeItem(trItem.Availability) && this.EstData.EstItemsGroupMarks.Count > 0) {
				var data = row.LineItemData;
				var estData = data.EstDataPriceList.ED;
				var grpMarks = data.GroupMarks;
				var replacesIDs = data.GetReplacesIDs(estData);

				var upgradableIds = estData.SUM_GetUpgradableItems(grpMarks, trItem.KnownCoverageID, trItem.RefSumItemID);
				var model = new ChooseItemFromRoomSLModel(estData, replacesIDs, true, data.IsReadOnly, true, upgradableIds, false);
				var presenter = new ChooseItemFromRoomSLPresenter(model);
				presenter.WindowClosedEvent += returnedModel => {
					if (returnedModel.DialogResult == Result.OK) {
						var replacesIDs2 = returnedModel.GetSelectedIDs();
						var sortedList = estData.SUM_GetReplacesIDs(grpMarks, trItem.RefSumItemID, replacesIDs2);

						int prohibitedGrpID;
						if (!estData.SUM_IsLegalSetoOfAssociatedUpgradeItems(trItem.RefSumItemID, sortedList, out prohibitedGrpID)) {
							//send a warning that  we are going to a mult to mult and nothing was saved	
							var groupPath = estData.BuildGroupPath(prohibitedGrpID, true, false);
							var view = this._model.EstDataPriceList.ED.Info;
							var profileCode = view.ProfileCode;
							var projCode = view.ProjCode;
							EstimateDialogs.GetInstance(profileCode, projCode).SendWarning(RS.MULT_TO_MULT_UPGRADES_SUM(groupPath));
						} else {
							CheckForAmpersandUpgradeItem(sortedList);
							data.SummaryReplacesSortedList = sortedList;
							row.SetSummaryAssociationReplacesIDs(sortedList);
							RefreshQuickEntry();
						}
					}
				};
				OpenChooseItemFromRoomSLView.RunAction(presenter);
			}
		}

		/// <summary>
		/// Works on a clone, so the live transfer item's Replaces list is not changed by the check.
		/// </summary>
		private void CheckForAmpersandUpgradeItem(IDRefList replacesIDs) {
			var trItemClone = this._model.LineItemData.TransferItem.Clone();
			trItemClone.Replaces = replacesIDs;
			this.CheckForAmpersandUpgradeItem(trItemClone, replacesIDs);
		}
		/// <summary>
		/// Flattens the per-group replaces lists into one id list before the same check runs on a
		/// clone.
		/// </summary>
		private void CheckForAmpersandUpgradeItem(SysSortedList<int, IDRefList> replacesIDs) {
			var trItemClone = this._model.LineItemData.TransferItem.Clone();
			var listIds = this.EstData.SUM_GetItemIDListFromReplacesIDs(replacesIDs);
			trItemClone.Replaces = listIds;
			this.CheckForAmpersandUpgradeItem(trItemClone, listIds);
		}

		/// <summary>
		/// Warns only when the upgrade would reduce the activity and the user has not turned the
		/// message off. Ticking the checkbox sets the flag on the estimate, so later checks skip
		/// the message.
		/// </summary>
		private void CheckForAmpersandUpgradeItem(TransferItemDoc trItemClone, IDRefList replacesIDs) {
			if (this.EstData.LIN_ShouldReduceUpgradeActivity(trItemClone, replacesIDs) &&
				!this.EstData.DontShowChangeActDueToUpgradeMsg) {
				var translator = this.EstData.Xm8State.Translator;
				ShowShowWarningMessageWithShowAgainText.RunAction(RS.EWD_LIN_ITEM_PAD_ACT_CHANGE_ON_UPGRADE(translator.ActCodeToDisplay("+"), translator.CatCodeToDisplay("DMO")), RS.DONT_SHOW_AGAIN_SESSION, (result, messageBoxModel) => {
					if (messageBoxModel.IsShowAgainChecked) {
						this.EstData.DontShowChangeActDueToUpgradeMsg = true;
					}
				});
			}
		}

		/// <summary>
		/// Gathers the current item and every item it replaces or is replaced by. A copy is passed
		/// as oldIds, so every id appears in both lists and each row is updated in place. Example:
		/// current 12 replacing [3, 4] refreshes rows 3, 4 and 12. Nothing runs when there is no
		/// current item or no association.
		/// </summary>
		public void UpdateAssociatedRows() {
			var rowsToRefresh = new List<int>();
			var itemCurrentID = this._model.LineItemData.TransferItem.RefItemID;
			if (itemCurrentID == 0) {
				return;
			}
			var replacesIDs = this._model.LineItemData.GetReplacesIDs(this.EstData);
			rowsToRefresh.AddUniqueRange(replacesIDs);

			IDRefList replacedByIDs;
			ItemReplacedByType replacedByType;

			if (this.EstData.QuickLookup.GetReplacedBy(itemCurrentID, out replacedByIDs, out replacedByType)) {
				rowsToRefresh.AddUniqueRange(replacedByIDs);
			}

			if (rowsToRefresh.Count == 0) {
				return;
			}
			rowsToRefresh.AddUnique(itemCurrentID);

			this.ItemsUpdated(rowsToRefresh, new List<int>(rowsToRefresh));
		}

		/// <summary>
		/// Dragging only the add row just moves the insertion point. Other drags count moved rows
		/// above and below the add row, move the items in the estimate, and rebuild the rows. The
		/// add row is then put back at addIndex. Example with InsertionIndex 2: moving C from [A,
		/// B, Add, C, D] onto A gives addIndex 3, so the rebuilt [C, A, B, D, Add] becomes [C, A,
		/// B, Add, D].
		/// </summary>
		public void MoveRows(IQuickEntryRow rowOver, [NotNull]ObservableCollection<IQuickEntryRow> rowsToMove) {
			if (rowsToMove.Count == 1 && rowsToMove[0] is QuickEntryAddRow) {
				SetInsertOver(rowOver);
				return;
			}

			if (rowsToMove.Count <= 0) {
				return;
			}

			var addIndex = this.TransferItemCollection.IndexOf(this.AddRow);
			var nullInsertionOver = false;

			// A drop on empty space puts the add row last first and then treats the drop as over
			// the last row.
			if (rowOver == null) {
				//Needed to override default payload that gets bypassed on drag complete
				var insertIndex = this.TransferItemCollection.Count - 1;
				SetInsertPosition(insertIndex, this.EstData.EstItemsGroupMarks[0]);
				rowOver = this.TransferItemCollection.Last();
				nullInsertionOver = true;
			}
			var rowIdsMove = new IDRefList();
			var overIndex = this.TransferItemCollection.IndexOf(rowOver);

			// dropping over the addrow row indicates over the last row
			var overId = rowOver is QuickEntryAddRow && overIndex < this.TransferItemCollection.Count - 1 ? this.TransferItemCollection[overIndex + 1].ID : rowOver.ID;

			var addRowPos = 0;
			var addRow = false;
			// point to move to and move items there
			var movesAfter = 0;
			var movesBefore = 0;

			// The add row never moves in the estimate; its place in rowsToMove only shifts where
			// the add row ends up.
			for (var ix = 0; ix < rowsToMove.Count; ix++) {
				var row = rowsToMove[ix];

				// any other type is not a static row
				if (row is QuickEntryAddRow) {
					//record which was add row
					addRowPos = ix;
					addRow = true;
				} else {
					var rowIndex = this.TransferItemCollection.IndexOf(row);

					// when the current item is above the add row moving something down to or past the add row point
					// then both it and the insertion point will have to be adjusted
					if (rowIndex < addIndex) {
						movesAfter++;
					} else if (rowIndex > addIndex) {
						movesBefore++;
					}
					rowIdsMove.Add(row.ID);
				}
			}

			// figure out the current add row position
			// if any item currently above addrow row (which by definition will not move) moves, then addrow row 
			// position will shift
			// if any item currently above the add row is able to move (must compare to original position above since
			// we are removing some rows while we iterate forward), then the addrow drags it
			var dodgedItems = this.TransferItemCollection.IndexOf(rowsToMove[0]);
			var overIndexPos = overIndex;
			if (dodgedItems < overIndex) {
				// location of add row excludes the items we are moving
				overIndexPos -= rowIdsMove.Count;
			}
			// when moving add row to before the insertion point, it needs to account for the shift itself
			// if the items we are moving are ending up directly above the add row, this will be over adjusted
			// and we need to back it off a row (below the items we are moving)
			if (InsertionIndex <= overIndexPos) {
				overIndexPos--;
			}

			if (addRow) {
				// leave the add row alone, it was formerly the insertion point, but not it is no longer, but
				// because we are about to move items, it must be incremented
				addIndex = overIndexPos + addRowPos;
			} else if (overIndex > addIndex || nullInsertionOver) {
				// below the addrow is increased above so only items above need to adjust
				addIndex -= movesAfter;
			} else if (overIndex <= addIndex) {
				// due to the adjustment above, items we drop on directly are be over adjusted
				// so this brings its back into proper alignment
				addIndex += movesBefore;
			}

			// A drop on the first row shifts the items to the top. A drop past the end, on id -1,
			// or on a trailing add row shifts them to the bottom. Any other drop moves them before
			// the target id.
			var hasAddRow = this.TransferItemCollection.Last() is QuickEntryAddRow;
			if (overIndex == 0) {
				this.EstData.ShiftSelectedItems(rowIdsMove, ItemShiftType.Top);
			} else if (overIndex == this.TransferItemCollection.Count || overId == -1 || (hasAddRow && overIndex == this.TransferItemCollection.Count - 1)) {
				this.EstData.ShiftSelectedItems(rowIdsMove, ItemShiftType.Bottom);
			} else {
				this.EstData.MoveItemsBefore(rowIdsMove, overId);
			}

			var estDataItemDoc = default(ItemDoc);
			// A moved attached item whose parent can no longer be found becomes a standalone
			// standard item; otherwise it takes its parent's availability.
			for (var i = 0; i < rowIdsMove.Count; ++i) {
				if (this.EstData.Get(rowIdsMove[i], out estDataItemDoc) && estDataItemDoc.Attached) {
					ItemDoc upgradedItemDoc = null;
					estDataItemDoc.GetItemAttachedTo(out upgradedItemDoc);
					if (upgradedItemDoc == null) {
						estDataItemDoc.Attached = false;
						estDataItemDoc.Availability = ItemAvailabilityType.Standard;
					} else {
						estDataItemDoc.Availability = upgradedItemDoc.Availability;
					}
				}

			}
			this.SetTransferItems();
			this.SetInsertPosition(addIndex, this.EstData.EstItemsGroupMarks[0]);
		}

		/// <summary>
		/// A drop below the add row is moved back one place, because removing the add row shifts
		/// the later rows up. Example: with the add row at 2, a drop on index 5 uses 4, which is
		/// where that row sits after the removal.
		/// </summary>
		public void SetInsertOver(IQuickEntryRow rowOver) {
			var dropPosition = this.TransferItemCollection.IndexOf(rowOver);

			if (InsertionIndex <= dropPosition && dropPosition > 0) {
				// when moving add row to before the insertion point, it needs to account for the shift itself
				// if the items we are moving are ending up directly above the add row, this will be over adjusted
				// and we need to back it off a row (below the items we are moving)
				dropPosition--;
			}

			SetInsertPosition(dropPosition, this.EstData.EstItemsGroupMarks[0]);
		}

		/// <summary>
		/// The add row is removed before it is reinserted. Index -1, or one past the shortened
		/// list, appends it. PreviousItemID is set from the row now above it, or to 0 at the top,
		/// so the next entry follows that row.
		/// </summary>
		private void SetInsertPosition(int indexOver, int groupID) {
			this.TransferItemCollection.Remove(this.AddRow);
			if (indexOver == -1) {
				this.TransferItemCollection.Add(this.AddRow);
				indexOver = this.TransferItemCollection.Count - 1;
			} else if (indexOver > this.TransferItemCollection.Count) {
				this.TransferItemCollection.Add(this.AddRow);
				indexOver = this.TransferItemCollection.Count - 1;
			} else {
				this.TransferItemCollection.Insert(indexOver, this.AddRow);
			}

			this.InsertionIndex = indexOver;
			if (this.InsertionIndex == 0) {
				this._model.LineItemData.PreviousItemID = 0;
			} else {
				this._model.LineItemData.PreviousItemID = this.TransferItemCollection[InsertionIndex - 1].ID;
			}
		}

		private void SetInsertPositionFromItemID(int itemID, int groupID) {
		}

		/// <summary>
		/// Each dropped code is split into category and description parts and looked up in the
		/// price list; codes not found are skipped. The rest become estimate items in the first
		/// marked group with the item's default activity, and all of them are appended together.
		/// </summary>
		public void HandleDroppedResults(IEnumerable<PriceListSearchResultRow> itemsToAdd) {
			var container = CreateTransferContainerDoc();
			foreach (var row in itemsToAdd) {
				var trItemDoc = TransferItemDoc.Create();
				string sUdesc, sUcat;
				Item.ExtractCodePieces(row.Code, out sUcat, out sUdesc);
				Ixrerio.Data.PLDoc.ItemDoc itemDoc;
				if (!EstDataPriceList.PL.GetItem(sUcat, sUdesc, out itemDoc)) {
					continue;
				}
				trItemDoc = this.EstData.GetFromPLAsUsedInEstimate(EstDataPriceList.PL, this.EstData.EstItemsGroupMarks[0], itemDoc, this.EstDataPriceList.GetDefaultActivity(itemDoc), ItemFlags.CreatingFloater);
				container.AddItem(trItemDoc);
			}

			this.AppendContainerItems(container);
		}

		/// <summary>
		/// Waits for the estimate's depreciation list before converting. Results that do not
		/// convert are skipped.
		/// </summary>
		public void HandleDroppedResults(IEnumerable<SearchResultItem> itemsToAdd) {
			this.EstData.EnsureDeprListAsync(() => {
				var container = this.CreateTransferContainerDoc();
				foreach (var row in itemsToAdd) {
					var trItemDoc = SearchPadUtils.ToTransferItemDoc(row, this.EstData);
					if (trItemDoc != null) {
						container.AddItem(trItemDoc);
					}
				}

				this.AppendContainerItems(container);
			});
		}

		[NotNull]
		private TransferContainerDoc CreateTransferContainerDoc() {
			var container = new TransferContainerDoc();
			var ed = this._model.EstDataPriceList.ED;
			container.Currency = ed.Info.Currency;
			container.LaborCostModel = ed.Prm.LaborCostModel;
			container.EstName = ed.Info.ProjCode;
			return container;
		}

		/// <summary>
		/// Appends into the first marked group, or group 0 when none is marked. It uses the
		/// duplicate check and the Searching source, and detaches SetInsertPosition in its
		/// completion handler.
		/// </summary>
		private void AppendContainerItems(TransferContainerDoc container) {
			var linDupCheck = new LinDuplicateCheck(IntPtr.Zero, this._model.EstDataPriceList, Options.LIN_DC_LIN_OPTIONS) { ShowLinDupView = ShowLinDupView };

			var groupMarks = new GroupMarks();
			var estMarks = this._model.EstDataPriceList.ED.EstItemsGroupMarks;
			groupMarks.Mark(estMarks.Count > 0 ? estMarks[0] : 0);

			LinUtil.ShowLinPadDialog = ShowLineItemDialogView;
			LinUtil.SetInsertPosition += SetInsertPosition;
			var linUtilInsertData = new LinUtilInsertData {
				Container = container,
				Edpl = this._model.EstDataPriceList,
				InsertSource = LinInsertSource.Searching,
				ParentWin = IntPtr.Zero,
				PLinDupChk = linDupCheck,
				PreceedingItemID = 0,
				SetEditPadToLast = true
			};
			LinUtil.AppendTransferableItemsAsync(groupMarks, linUtilInsertData, this.OnAppendContainerItemsComplete);
		}

		private void OnAppendContainerItemsComplete(TransferContainerDoc container, IDRefList newItems) {
			LinUtil.SetInsertPosition -= SetInsertPosition;

			SelectItems(newItems);
		}

		#region selection handling
		[NotNull]
		public ObservableCollection<IQuickEntryRow> SelectedTransferItemRows {
			get {
				return this._selectedTransferItemRows;
			}
			set {
				this._selectedTransferItemRows = value;
				this.UpdateContextMenu();
				this.OnSelectedRowsChanged();
				this.OnChange("SelectedTransferItemRows");
			}
		}

		/// <summary>
		/// Selects the first row with that id. When no row has it, the selection is left unchanged.
		/// </summary>
		public void SelectRowFromID(int itemID) {
			foreach (IQuickEntryRow curRow in this.TransferItemCollection) {
				if (curRow.ID == itemID) {
					SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>(new [] { curRow });
					return;
				}
			}
		}

		/// <summary>
		/// Returns the first selected row of any type, or null when nothing is selected.
		/// </summary>
		public IQuickEntryRow SelectedQuickEntryModifyRow {
			get {
				if (this._selectedTransferItemRows.Count > 0) {
					return this._selectedTransferItemRows[0];
				}
				return null;
			}
		}

		#endregion

		#region view management

		/// <summary>
		/// Selects the add row when it is shown; otherwise the view is asked to clear its
		/// selection.
		/// </summary>
		public void SetNoSelection() {
			var initialRows = new ObservableCollection<IQuickEntryRow>(this.TransferItemCollection.Where(r => r is QuickEntryAddRow));
			if (initialRows.Count > 0) {
				SelectedTransferItemRows = initialRows;
			} else {
				var handler = this.ClearSelection;
				if (handler != null) {
					handler();
				}
			}
		}

		private void SaveRowChanges() {
		}

		/// <summary>
		/// A summary inside the marked groups is shown when any linked item passes the view filter.
		/// Links that fail to load replace the summary's description with an error text and leave
		/// the flag as it was. Example: a summary with no links, or whose only link fails, is still
		/// shown. One whose links all load but fail the filter is hidden.
		/// </summary>
		internal void SetTransferItemsForSummary() {
			this._model.TransferItemCollection.Clear();

			SumItemsDoc sumItems = this.EstData.SumItems;
			SumItemDoc sumItemDoc;
			var marks = this.EstData.EstItemsGroupMarks;
			if (sumItems.GetFirst(out sumItemDoc)) {
				do {
					if (EstData.IsSumInFilter(sumItemDoc, marks)) {
						var lookup = this.EstData.QuickLookup;
						var numLinLinks = lookup.GetSumNumLinLinks(sumItemDoc.ID);
						var showInFilter = true;
						for (var ix = 0; ix < numLinLinks; ++ix) {
							var linLink = lookup.GetSumNthLinLink(sumItemDoc.ID, ix);

							var lin = linLink.LinID;
							var displayTransferItem = TransferItemDoc.Create();
							var status = displayTransferItem.GetFromLinObj(this.EstData, lin);
							if (status == ErrorStatus.Success) {
								showInFilter = this.EstDataPriceList.IsItemInViewFilter(displayTransferItem);
								if (showInFilter) {
									break;
								}
							} else {
								var desc = this.EstData.GetDislinkedItemErrorMessage(status, sumItemDoc);
								sumItemDoc.Desc = desc;
							}
						}
						if (showInFilter) {
							// Only calculate extended price when necessary for filter
							var transferSummaryItem =
								new QuickEntrySummaryRow(this._model.LineItemData, sumItemDoc, this.Dispatcher);
							transferSummaryItem.RowSaved += this.OnFieldChangeCommitted;
							this._model.TransferItemCollection.Add(transferSummaryItem);
						}
					}
				} while (sumItems.GetNext(ref sumItemDoc));
			}
		}

		public QuickEntryAddRow AddRow { get; private set; }

		public int InsertionIndex { get; private set; }

		/// <summary>
		/// Reading this can change InsertionIndex, pulling it back to the last row when it has run
		/// past the end. It returns the id of the row above the insertion point, or 0 at the top.
		/// Example: InsertionIndex 3 returns the id of row 2.
		/// </summary>
		public int CurrentIDBeforeInsertion {
			get {
				if (this.InsertionIndex > this.TransferItemCollection.Count) {
					this.InsertionIndex = this.TransferItemCollection.Count - 1;
				}
				if (this.InsertionIndex <= 0) {
					return 0;
				}
				return this.TransferItemCollection[InsertionIndex - 1].ID;
			}
		}

		public bool IsSummaryShowing { get; set; }
		public bool InSketchTab { get; set; }

		/// <summary>
		/// Rebuilds the rows from the first marked group only. Items outside the group filter or
		/// the view filter are left out. Notes, images and sketches become note rows; other items
		/// become modify rows with their notes attached. A new add row replaces the old one, with
		/// its save handler moved over, and is selected when it is shown.
		/// </summary>
		internal void SetTransferItemsForItemEntry() {
			this._model.TransferItemCollection.Clear();
			this.InsertionIndex = 0;
			var marks = this.EstData.EstItemsGroupMarks;
			if (marks.Count > 0) {
				GroupingDoc groupDoc;
				if (!this.EstData.Get(marks[0], out groupDoc)) groupDoc = null;

				if (groupDoc != null) {
					Dictionary<int, List<NoteDoc>> attachments = null;

					ItemsDoc itemCollection = groupDoc.Items;
					ItemDoc itemDoc;
					if (itemCollection.GetFirst(out itemDoc)) {
						ProjExtendedPriceCalculator extendedPriceCalculator = new ProjExtendedPriceCalculator(this.EstData);
						do {
							var trItem = this.EstData.GetDisplayLinItemCheckForError(itemDoc);
							// In a do-while, continue still runs the GetNext condition, so a
							// filtered-out item simply advances the walk.
							if (!this.EstData.IsLinInFilter(itemDoc) ||
								!this._model.EstDataPriceList.IsItemInViewFilter(itemDoc, trItem, this.EstData.UI.LINLabelFilter))
								continue;
							if (itemDoc.Type == ItemType.Note || itemDoc.Type == ItemType.Image ||itemDoc.Type == ItemType.Sketch) {
								var transferItem = new QuickEntryNoteRow(this._model.LineItemData, trItem, this.Dispatcher);
								this._model.TransferItemCollection.Add(transferItem);
							} else {
								this.AddItemAsRow(trItem, extendedPriceCalculator);
								var qeru = this._model.TransferItemCollection.Last() as QuickEntryModifyRow;
								if (qeru != null) {
									// The walk resumes from the ItemDoc that AttachNotes returns,
									// so the next item visited is the one after that document.
									itemDoc = qeru.AttachNotes(itemDoc);
								}
							}
						} while (itemCollection.GetNext(ref itemDoc));
					}
				}
			}
			if (this.AddRow != null) {
				this.AddRow.LineItemSaved -= this.HandleItemUpdatesFromAddRow;
			}

			this.AddRow = new QuickEntryAddRow(this._model.LineItemData, _model.CategoryCollection);
			this.AddRow.LineItemSaved += HandleItemUpdatesFromAddRow;
			// table display shows this row but tab strip mode does not
			if (!this.IsSummaryShowing) {
				this._model.TransferItemCollection.Add(this.AddRow);
			}
			// Points at the add row when it was appended, or at the last row when the add row is
			// hidden.
			this.InsertionIndex = this._model.TransferItemCollection.Count - 1;

			// when switching to summary page from no selection, the saved row is displayed
			// but the selection changes back to the no selection
			if (!this.IsSummaryShowing) {
				this.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>(new [] {this.AddRow});
			}
		}

		/// <summary>
		/// Each save from the add row patches the grid through ItemsUpdated, using the saved ids
		/// and the summary ids they replaced.
		/// </summary>
		private void HandleItemUpdatesFromAddRow(object sender, LineItemSavedEventArgs e) {
			this.ItemsUpdated(e.SavedIds, e.OldSummaryIds);
		}

		private void AddItemAsRow([NotNull] ItemDoc itemDoc, [NotNull] ProjExtendedPriceCalculator extendedPriceCalculator) {
			this.AddItemAsRow(this.EstData.GetDisplayLinItemCheckForError(itemDoc), extendedPriceCalculator);
		}

		/// <summary>
		/// The modify row gets the same hooks as in AddModifyRow, but it is appended at the end
		/// rather than inserted.
		/// </summary>
		private void AddItemAsRow([NotNull] TransferItemDoc transferItemDoc, [NotNull] ProjExtendedPriceCalculator extendedPriceCalculator) {
			// Only calculate extended price when necessary for filter
			var row = new QuickEntryModifyRow(this._model.LineItemData, this.CategoryCollection, extendedPriceCalculator, transferItemDoc, this.Dispatcher);
			row.RowSaved += this.OnFieldChangeCommitted;
			row.DoesDescriptionHaveFocus = this.DescHasFocus;
			this._model.TransferItemCollection.Add(row);
		}
		#endregion

		/// <summary>
		/// Every full refresh passes through here. After the rebuild, IsSummaryOptionEnabled is
		/// announced again and TagsModified is raised with null.
		/// </summary>
		private void SetTransferItems() {
			if (this._model.LineItemData.IsSummary) {
				this.SetTransferItemsForSummary();
			} else {
				this.SetTransferItemsForItemEntry();
			}
			this.OnChange(PROPERTY_SUMMARY_OPTION_ENABLED);
			this.UpdateTags();
		}

		public void UpdateTags([CanBeNull] List<Tag> tags = null) {
			var handler = this.TagsModified;
			if (handler != null) {
				handler(tags);
			}
		}

		public void RefreshQuickEntry() {
			this.SetTransferItems();
		}

		/// <summary>
		/// Returns the tags found on the current rows straight away. Other tag codes from the
		/// instance data arrive later through the callback, leaving out empty codes, codes already
		/// returned and "Date". The returned dictionary is a copy.
		/// </summary>
		public Dictionary<string, string> GetTagNames(Action<Dictionary<string, string>> callbackForAsyncCustomColumns) {
			var knownTags = this.GetKnownTagDisplayNames();
			this.EstData.Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, selectionItems => {
				var dict = new Dictionary<string, string>();
				var t = this.EstData.Xm8State.Translator;

				foreach (var selectionItem in selectionItems) {
					var rawTagText = selectionItem.Code;
					if (!string.IsNullOrEmpty(rawTagText) && !knownTags.ContainsKey(rawTagText) && !rawTagText.Equals("Date")) {
						var tagDisplay = t.TagTypeDescToDisplay(rawTagText);
						dict.Add(rawTagText, tagDisplay);
					}
				}
				callbackForAsyncCustomColumns.RunAction(dict);
			});
			// order doesn't matter here, so to avoid the cost of a sorted dictionary or list, we'll hand
			// the caller an 'unsorted' dictionary
			return new Dictionary<string, string>(knownTags);
		}

		public string TranslateTagColumnName(string colName) {
			var t = this.EstData.Xm8State.Translator;
			return t.TagTypeDescToDisplay(colName);
		}

		[NotNull]
		private Dictionary<string, string> GetKnownTagDisplayNames() {
			var t = this.EstData.Xm8State.Translator;
			var knownTags = new Dictionary<string, string>();
			// this loop is pretty fast in testing, we may need to track tags down as user changes as its pretty
			// wasteful to look up tags here when its not always needed
			this.TransferItemCollection.ForEach(row => {
				row.TransferItemDoc.Tags.ForEach(tag => {
					var raw = tag.Name;
					if (!knownTags.ContainsKey(raw)) {
						knownTags.Add(raw, t.TagTypeDescToDisplay(raw));
					}
				});
			});
			return knownTags;
		}

		/// <summary>
		/// Raises UpdateIsSummary with the given mode.
		/// </summary>
		public void ForceIsSummaryChangedUpdate(bool isSummary) {
			this.UpdateIsSummary(isSummary);
		}

		private bool _nonAttachedItemMarked;
		private bool _descHasFocus;

		/// <summary>
		/// Ties a search id to the row waiting for its results. SearchComplete is set when the
		/// matching completion arrives.
		/// </summary>
		public class SearchRowItem {
			public QuickEntryModifyRow Item;
			public string SearchID;
			public bool SearchComplete;
		}
		#region privateMembers
		/// <summary>
		/// Computed together by UpdatePropertiesOfSelectedItems; the menu getters read them instead
		/// of rescanning the selection.
		/// </summary>
		private bool _itemsMarked;
		private bool _oneSelected;
		private bool _allMarkedSketchAlgorithmItems;
		private ViewFiltersViewModel _viewFiltersViewModel;
		#endregion
		#endregion
	}
}
