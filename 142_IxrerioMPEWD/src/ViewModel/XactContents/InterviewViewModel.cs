/*
 * Drives the Interview tab of the contents search. InterviewViewModel links a searchable view
 * model base to an inventory grid, and InventorySelectedRowState turns the grid's selected rows
 * into enabled flags for row commands. On Refresh the view model installs callbacks on the grid,
 * so that selection changes, validation clicks and row edits start searches or update the
 * refine-search state. CleanUpActions clears those callbacks again. Double-clicking a search or
 * price list result either replaces the selected row or adds a new one, depending on the
 * Add/Replace choice and what the grid allows. InventorySelectedRowState scans the rows once, in
 * its constructor, into a flags value and a modify-row count that its properties combine.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using System.Linq;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;

using Core.Busi;

#endregion

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
	#region InterviewViewModel

	/// <summary>
	/// Search view model for the Interview tab, where the inventory grid is both the source of the
	/// selected item and the target that search results are added to or replaced into.
	/// </summary>
	public class InterviewViewModel : SearchableViewModelBase
	{
		#region Properties

		/// <summary>
		/// The grid this tab works against; Refresh and CleanUpActions attach and detach callbacks
		/// on it, so it outlives each refresh cycle.
		/// </summary>
		[NotNull]
		public InventoryGridViewModel InventoryGridViewModel { get; private set; }


		#endregion


		#region Construction

		/// <summary>
		/// Wires the Add/Replace commands and sets the starting mode from the grid's current state,
		/// before any callbacks are registered by Refresh.
		/// </summary>
		public InterviewViewModel([NotNull] EDPL EdPl, [NotNull] InventoryGridViewModel inventoryGridViewModel, [NotNull] SearchItemDescriptionViewModel sdvm, [CanBeNull] Dispatcher dispatcher)
			: base(EdPl, sdvm, dispatcher)
		{
			InventoryGridViewModel = inventoryGridViewModel;
			
			AddChecked = new RelayCommand(AddCheckedExecute);
			ReplaceChecked = new RelayCommand(ReplaceCheckedExecute);

			// The initial mode is Replace only if the grid can replace its selected item at
			// construction time; otherwise double-clicks start in Add mode.
			ReplaceOnDoubleClick = ReplaceEnabled;

			// Keeps the refine-search view in step with the double-click mode; the two command
			// handlers below update both values together for the same reason.
			RefineSearchViewModel.IsInReplaceMode = ReplaceOnDoubleClick;

			// The refine-search view is locked when the estimate is in a read-only status.
			RefineSearchViewModel.IsReadOnly = EdPl.ED.IsReadOnlyStatus();

			SelectedItemProviderInitialized();
		}

		#endregion

		#region IsReplaceEnabled

		/// <summary>
		/// Live query on the grid, not a cached value, so bindings see a change only after
		/// RefreshReplaceRadioButton raises a change notification.
		/// </summary>
		public bool ReplaceEnabled
		{
			get 
			{ 
				return InventoryGridViewModel.CanReplaceSelectedItem(); 
			}
		}

		/// <summary>
		/// Installed as the grid's CheckSelectionForInterview callback in Refresh, so selection
		/// checks re-evaluate the Replace option.
		/// </summary>
		public void RefreshReplaceRadioButton()
		{
			OnChange(() => ReplaceEnabled);
		}

		#endregion

		#region AddEnabled

		/// <summary>
		/// Asks the base rule with an empty row list, so the answer does not depend on the grid's
		/// current selection.
		/// </summary>
		public bool AddEnabled
		{
			get
			{
				return ShouldAddBeEnabled(new List<SmartListRow>());
			}
		}

		/// <summary>
		/// Called from Refresh and from GroupChanged when grouping is refreshed, since grouping
		/// changes can alter whether adding is allowed.
		/// </summary>
		public void RefreshAddRadioButton()
		{
			OnChange(() => AddEnabled);
		}

		#endregion

		#region ReplaceOnDoubleClick

		/// <summary>
		/// True means a double-clicked result replaces the selected row; false means it is added.
		/// Only the constructor and the two command handlers set it.
		/// </summary>
		public bool ReplaceOnDoubleClick { get; private set; }

		#endregion

		#region AddChecked

		public ICommand AddChecked { get; set; }

		#endregion

		#region ReplaceChecked

		public ICommand ReplaceChecked { get; set; }

		#endregion

		#region AddCheckedExecute

		/// <summary>
		/// Switches to Add mode; the flag here and the refine-search flag must stay equal.
		/// </summary>
		private void AddCheckedExecute()
		{
			ReplaceOnDoubleClick = false;
			RefineSearchViewModel.IsInReplaceMode = false;
		}

		#endregion

		#region ReplaceCheckedExecute

		/// <summary>
		/// Switches to Replace mode; whether a replace actually happens is still checked against
		/// ReplaceEnabled on each double-click.
		/// </summary>
		private void ReplaceCheckedExecute()
		{
			ReplaceOnDoubleClick = true;
			RefineSearchViewModel.IsInReplaceMode = true;
		}

		#endregion // ReplaceCheckedExecute

		#region GroupChanged

		/// <summary>
		/// Handler for the estimate's UI communication event; every message except one with the
		/// RefreshGrouping flag is ignored.
		/// </summary>
		private void GroupChanged(object sender, EstUICommunicateEventArgs e)
		{
			if (e != null && e.HasFlagsSet(CommunicateMessage.RefreshGrouping))
			{
				RefreshAddRadioButton();
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The grid view model doubles as the selected-item provider for the base class.
		/// </summary>
		protected override VelroFenContentsSelectedItemProvider SelectedItemProvider
		{
			get 
			{ 
				return InventoryGridViewModel;
			}
		}

		/// <summary>
		/// Undoes Refresh. The event handler is removed only when _actionsAdded is true, and all
		/// five grid callbacks are set to null so the grid no longer calls into this instance.
		/// </summary>
		public override void CleanUpActions()
		{
			if (_actionsAdded)
			{
				EdPl.ED.UIExchange.EstUICommunicate -= GroupChanged;
			}

			InventoryGridViewModel.CheckSelectionForInterview = null;
			InventoryGridViewModel.SearchItemsChanged = null;
			InventoryGridViewModel.SetSearchResultsOnInterviewTab = null;
			InventoryGridViewModel.RowBeginEdit = null;
			InventoryGridViewModel.RowEndEdit = null;
			base.CleanUpActions();
		}

		/// <summary>
		/// Registers grid callbacks and the grouping event, refreshes both radio buttons, then lets
		/// the base refresh before loading search results for the current selection.
		/// </summary>
		public override void Refresh()
		{
			InventoryGridViewModel.CheckSelectionForInterview = RefreshReplaceRadioButton;

			// register for validation click from grid
			InventoryGridViewModel.SearchItemsChanged = BeginSearch;

			// register for selection changed on grid, for getting right search results
			InventoryGridViewModel.SetSearchResultsOnInterviewTab = SetSearchResults;

			// register for begin and end edit on grid
			InventoryGridViewModel.RowBeginEdit = OnRowBeginEdit;
			InventoryGridViewModel.RowEndEdit = OnRowEndEdit;

			// The event handler is attached only while _actionsAdded is false, mirroring the check
			// in CleanUpActions.
			if (!_actionsAdded)
			{
				EdPl.ED.UIExchange.EstUICommunicate += GroupChanged;
			}
			
			RefreshAddRadioButton();
			RefreshReplaceRadioButton();

			base.Refresh();

			// Only the first selected row drives the search results; with no selection the empty
			// indicators are shown instead.
			if (InventoryGridViewModel.SelectedRows.Count > 0)
			{
				SetSearchResults(InventoryGridViewModel.SelectedRows[0]);
			}
			else
			{
				SetAllEmptySearches(null);
			}

			// In read-only mode the selection is treated as null, so the refine search is always
			// reset; an Add row also resets it.
			var selectedRow = IsReadOnly ? null : InventoryGridViewModel.SelectedRows.FirstOrDefault();

			if (selectedRow == null || selectedRow.IsAddRow)
			{
				RefineSearchViewModel.ResetAsync(true);
			}
		}

		/// <summary>
		/// After price verification the grid moves on to the next row.
		/// </summary>
		public override void AfterVerifyPrice()
		{
			InventoryGridViewModel.SelectNextRow();
		}

		/// <summary>
		/// Runs its logic in the callback of HasRequiredFeaturesAsync. Option-code items, and items
		/// that have required features but are not in stock, are never added or replaced here; they
		/// only open a like-kind search, and only in XactNet search mode. Other items are replaced
		/// when Replace mode is on and the grid allows it, or else added when AddEnabled is true.
		/// </summary>
		public override void SearchResultItemDoubleClicked([NotNull] SearchResultItem item)
		{
			item.HasRequiredFeaturesAsync(hasRequired =>
				{
					if (item.DrillDownType == SearchResultItem.DrillDownEnum.OptionCodes || (hasRequired && !item.IsInStock))
					{
						string searchMessage;
						var searchMode = GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out searchMessage);

						if (searchMode == MILSearchManager.MILSearchMode.XactNet)
						{
							// The refine-search update and tab switch are marshalled through
							// ThreadSafeEnvoke; when the combined pane is active, the view moves
							// to the vendor items tab so the like-kind results are visible.
							ThreadSafeEnvoke(() =>
							{
								RefineSearchViewModel.FindItemsOfLikeKindAndQuality(item);

								if (ActivePane == SearchPane.CombinedItems)
								{
									_messenger.Send(new SwitchToTabMessage(SearchPane.VendorItems));
								}
							});
						}

						return;
					}

					if (ReplaceOnDoubleClick && ReplaceEnabled)
					{
						ThreadSafeEnvoke(() => ReplaceSelectedItemWithSearchResult(item));

						return;
					}

					if (AddEnabled)
					{
						AddSearchResultToEstimate(new List<SearchResultItem>{item});
					}
				});
		}

		/// <summary>
		/// Adds using the current search text and the refine search's original item; the final true
		/// is passed straight to the grid.
		/// </summary>
		public override void AddSearchResultToEstimate([NotNull] List<SearchResultItem> item)
		{
			InventoryGridViewModel.AddSearchResultItem(SearchItemDescriptionViewModel.SearchText, item, RefineSearchViewModel.OriginalItem, true);
		}

		/// <summary>
		/// Replaces the selected row, then advances the grid selection so the next double-click
		/// acts on the following row.
		/// </summary>
		public override void ReplaceSelectedItemWithSearchResult([NotNull] SearchResultItem item)
		{
			InventoryGridViewModel.ReplaceWithSearchResultItem(SearchItemDescriptionViewModel.SearchText, item, RefineSearchViewModel.OriginalItem);
			InventoryGridViewModel.SelectNextRow();
		}

		/// <summary>
		/// The grid processes the results before the base class does.
		/// </summary>
		public override void SearchComplete(Core.Data.Search.SearchResultsSet resultsSet)
		{
			InventoryGridViewModel.DoSearchComplete(resultsSet);

			base.SearchComplete(resultsSet);
		}

		/// <summary>
		/// Same Replace-then-Add choice as for search results, but done synchronously and without
		/// the features check.
		/// </summary>
		public override void PLSearchResultItemDoubleClicked([NotNull] string code)
		{
			if (ReplaceOnDoubleClick && ReplaceEnabled)
			{
				ReplaceSelectedItemWithPLItem(code);
				return;
			}

			if (AddEnabled)
			{
				AddPLItemsToEstimate(new List<string>{code});
			}
		}

		public override void AddPLItemsToEstimate(List<string> codes)
		{
			InventoryGridViewModel.AddPriceListItems(codes, true);
		}

		public override void ReplaceSelectedItemWithPLItem(string code)
		{
			InventoryGridViewModel.ReplaceWithPriceListItem(code);
			InventoryGridViewModel.SelectNextRow();
		}

		#endregion

		/// <summary>
		/// Searches automatically only for a non-distributed modify row whose description passes
		/// the search processor's cache check; every other row, including null, falls through to
		/// the empty indicators.
		/// </summary>
		public void SetSearchResults([CanBeNull] InventoryGridRow row)
		{
			// if this is a distributed row, don't do anything
			// beginsearch does doubleclick check and then tries to
			// add the distributed row to the estimate and that doesn't work.
			if (row != null
				&& row.IsModifyRow
				&& !row.IsDistributed
				&& XactContentsSearchProcessor.CheckCache(row.Description, EdPl))
			{
				// check cache 
				BeginSearch(new List<CatSelDescription> { new CatSelDescription(row.Category, row.DisplaySelector, row.Description) }, row, true);
				// Skips SetAllEmptySearches, which would otherwise overwrite the results just
				// started.
				return;
			}

			SetAllEmptySearches(row);
		}

		/// <summary>
		/// Shows a prompt in place of results and turns off all four grouped-search flags. In
		/// read-only mode nothing changes, including the flags.
		/// </summary>
		private void SetAllEmptySearches([CanBeNull] InventoryGridRow row)
		{
			if (IsReadOnly) return;

			if (row != null && row.IsModifyRow)
			{
				// A modify row stays the selected description item, and the user is prompted to
				// click search rather than to begin one.
				DisplayEmptyIndicator(Ixrerio.Data.Res.RS.XC_SEARCH_CLICK_SEARCH);
				SearchItemDescriptionViewModel.SelectedItem = row;
			}
			else
			{
				DisplayEmptyIndicator(Ixrerio.Data.Res.RS.XC_SEARCH_BEGIN_A_SEARCH);
				SearchItemDescriptionViewModel.SelectedItem = null;
			}

			// An Add row also resets the refine search; a null row does not reset it here.
			if (row != null && row.IsAddRow)
			{
				RefineSearchViewModel.ResetAsync(true);
			}

			//turn off group searching
			IsSearchingCombined = IsSearchingExternal = IsSearchingGeneral = IsSearchingVendor = false;
		}

		/// <summary>
		/// Uses the same grid check as ReplaceEnabled.
		/// </summary>
		public override bool ShouldReplaceBeEnabled()
		{
			return InventoryGridViewModel.CanReplaceSelectedItem();
		}

		/// <summary>
		/// Read-only status affects Add, so its binding is notified after the base refresh.
		/// </summary>
		protected override void RefreshReadOnly()
		{ 
			base.RefreshReadOnly();
			OnChange(() => AddEnabled);
		}

		/// <summary>
		/// Watches a row's property changes only for the length of an edit; each begin must be
		/// matched by OnRowEndEdit, or the handler stays attached to the row.
		/// </summary>
		private void OnRowBeginEdit(InventoryGridRow row)
		{
			if (row != null)
			{
				row.PropertyChanged += row_PropertyChanged;
			}
		}

		private void OnRowEndEdit(InventoryGridRow row)
		{
			if (row != null)
			{
				row.PropertyChanged -= row_PropertyChanged;
			}
		}

		/// <summary>
		/// When a row's Description or UnitCost changes while the external source pane shows a
		/// page, the row records that page as its external source. The URL text must be an absolute
		/// URI, or the Uri constructor throws UriFormatException.
		/// </summary>
		void row_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var inventoryGridRow = sender as InventoryGridRow;
			if (inventoryGridRow != null)
			{
				if (e.PropertyName == "Description" || e.PropertyName == "UnitCost")
				{
					if (ActivePane == SearchPane.ExternalItemsSource && !string.IsNullOrEmpty(ExternalItemSourceViewModel.WebPageUrl))
					{
						inventoryGridRow.ExternalItemSource = new Uri(ExternalItemSourceViewModel.WebPageUrl);
					}
				}
			}
		}
	}
	#endregion

	#region InventorySelectedRowState
	
	/// <summary>
	/// Gathers state from the passed in selected rows using convenient Boolean properties and a flags enum.
	/// </summary>
	internal class InventorySelectedRowState
	{
		#region SelectedState enum
	
		/// <summary>
		/// Bits set by ProcessSelectedRows. Each bit is only ever added, never cleared, so the
		/// value reflects one scan of one selection.
		/// </summary>
		[Flags]
		private enum SelectedState
		{
			// attributes
			OnlyModifyRows = 0x0001,
			OnlyDistributedRows = 0x0002,
			AtLeastOneDistributedRow = 0x0004,
			OnlyPricingTaskRows = 0x0008,
			AtLeastOnePricingTaskRow = 0x0010,
			SingleRow = 0x0020,
			AtLeastOneItemNotInPl = 0x0040,
			AllAreBold = 0x0080,
			AllAreUnderlined = 0x0100,
			AllAreSkipped = 0x0200,
			AtLeastOneDetachedNote = 0x0400,
			AtLeastOneOrigDesc = 0x0800
		}

		#endregion
	
		#region Private Fields
	
		/// <summary>
		/// Combined flags from the scan; stays zero for a null or empty selection, which makes
		/// every HasFlag check false.
		/// </summary>
		private SelectedState _state;
		/// <summary>
		/// Counts every non-null modify row, distributed ones included.
		/// </summary>
		private int _modifyRowCount;
		[CanBeNull]
		private readonly IList<InventoryGridRow> _selectedRows;
		[CanBeNull]
		private readonly PriceList _pl;
		private readonly bool _isEstimateReadOnly;
		private readonly bool _multipleGroupingsSelected;
		private readonly bool _canSearch;
	
		#endregion
	
		#region Construction
	
		/// <summary>
		/// All inputs are fixed at construction and the rows are scanned once, so a changed
		/// selection needs a new instance.
		/// </summary>
		public InventorySelectedRowState([CanBeNull]IList<InventoryGridRow> selectedRows, PriceList pl, bool isEstimateReadonly, bool multipleGroupingsSelected, bool canSearch)
		{
			_selectedRows = selectedRows;
			_isEstimateReadOnly = isEstimateReadonly;
			_multipleGroupingsSelected = multipleGroupingsSelected;
			_canSearch = canSearch;
			_pl = pl;
	
			ProcessSelectedRows();
		}
	
		#endregion
	
		#region Public Properties
	
		/// <summary>
		/// Underline and skip pricing reuse this rule: a writable estimate, at least one modify
		/// row, and no distributed row.
		/// </summary>
		public bool IsBoldEnabled
		{ 
			get
			{ 
				return 
					!_isEstimateReadOnly &&
					_modifyRowCount > 0 &&
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow); 
			}
		}
	
		public bool IsUnderlineEnabled
		{ 
			get
			{ 
				return IsBoldEnabled; 
			}
		}
	
		public bool IsSkipPricingEnabled
		{ 
			get
			{ 
				return IsBoldEnabled; 
			}
		}
	
		/// <summary>
		/// Requires exactly one selected row, which must be a non-distributed modify row.
		/// </summary>
		public bool IsReplaceLineItemEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly &&
					_state.HasFlag(SelectedState.SingleRow) && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow) && 
					_state.HasFlag(SelectedState.OnlyModifyRows);
			}
		}
	
		/// <summary>
		/// Blocked when OnlyDistributedRows is set, i.e. when no non-distributed modify row and no
		/// non-modify row was seen.
		/// </summary>
		public bool IsSearchEnabled
		{
			get 
			{ 
				return 
					!_isEstimateReadOnly && 
					_canSearch && 
					!_state.HasFlag(SelectedState.OnlyDistributedRows); 
			}
		}
	
		public bool IsReclaimEnabled
		{ 
			get
			{ 
				return 
					!_isEstimateReadOnly && 
					_state.HasFlag(SelectedState.AtLeastOneDistributedRow); 
			}
		}
	
		/// <summary>
		/// &amp;&amp; binds tighter than ||, so a detached note enables this even when no modify
		/// row or a pricing task row is selected, as long as the estimate is writable and only one
		/// grouping is selected.
		/// </summary>
		public bool IsDuplicateAndModifyEnabled
		{ 
			get
			{
				return
					!_isEstimateReadOnly &&
					!_multipleGroupingsSelected &&
					(_modifyRowCount > 0 && !_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow) ||
					_state.HasFlag(SelectedState.AtLeastOneDetachedNote));
			}
		}
	
		public bool IsInsertEnabled
		{ 
			get
			{ 
				return
					!_isEstimateReadOnly &&
					!_multipleGroupingsSelected &&
					_modifyRowCount > 0 && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow) && 
					!_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow);
			}
		}
	
		/// <summary>
		/// A detached note enables delete on its own; otherwise all rows must be modify rows with
		/// no pricing task or distributed row.
		/// </summary>
		public bool IsDeleteEnabled
		{ 
			get
 			{
				return 
					!_isEstimateReadOnly &&
					((_state.HasFlag(SelectedState.OnlyModifyRows) && 
					!_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow) && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow)) ||
					_state.HasFlag(SelectedState.AtLeastOneDetachedNote));
			}
		}
	
		public bool IsCutEnabled
		{ 
			get
 			{
				return 
					!_isEstimateReadOnly &&
					!_multipleGroupingsSelected &&
					((_state.HasFlag(SelectedState.OnlyModifyRows) && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow) && 
					!_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow)) ||
					_state.HasFlag(SelectedState.AtLeastOneDetachedNote));
			}
		}
	
		public bool IsCopyEnabled
		{ 
			get
 			{
				return 
					!_isEstimateReadOnly &&
					!_multipleGroupingsSelected &&
					(_state.HasFlag(SelectedState.OnlyModifyRows) && 
					!_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow) ||
					_state.HasFlag(SelectedState.AtLeastOneDetachedNote));
			}
		}
	
		public bool IsPasteEnabled
		{
			get 
			{ 
				return 
					!_isEstimateReadOnly &&
					!_multipleGroupingsSelected &&
					!_state.HasFlag(SelectedState.AtLeastOnePricingTaskRow) && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow); 
			}
		}
	
		public bool IsGlobalChangesEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly && 
					_modifyRowCount >= 1; 
			}
		}
	
		public bool IsShowLineItemAttachmentsEnabled
		{ 
			get
			{
				return 
					!_isEstimateReadOnly &&
					_state.HasFlag(SelectedState.OnlyModifyRows) && 
					_state.HasFlag(SelectedState.SingleRow);
			}
		}

		public bool IsRemoveOrigDescEnabled
		{
			get
			{
				return
					!_isEstimateReadOnly &&
					_state.HasFlag(SelectedState.AtLeastOneOrigDesc);
			}
		}

		/// <summary>
		/// Unlike the others, this one ignores read-only status, so item information can be viewed
		/// on a locked estimate.
		/// </summary>
		public bool IsShowItemInformationEnabled
		{
			get
			{
				return
					_state.HasFlag(SelectedState.OnlyModifyRows) &&
					_state.HasFlag(SelectedState.SingleRow);
			}
		}

		public bool IsTagsEnabled
		{
			get
			{
				return
					!_isEstimateReadOnly &&
					_state.HasFlag(SelectedState.OnlyModifyRows) &&
					_state.HasFlag(SelectedState.SingleRow) &&
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow);
			}
		}
	
		/// <summary>
		/// Needs every checked modify row to be found in the price list and none to be distributed.
		/// </summary>
		public bool IsAttachItemInformationNoteEnabled
		{ 
			get
 			{
				return
					!_isEstimateReadOnly &&
					_modifyRowCount > 0 &&
					!_state.HasFlag(SelectedState.AtLeastOneItemNotInPl) && 
					!_state.HasFlag(SelectedState.AtLeastOneDistributedRow);
			}
		}
	
		public bool IsSaveMacroCommandEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly && 
					_modifyRowCount > 0; 
			}
		}
	
		public bool IsRetrieveMacroEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly; 
			}
		}
	
		public bool IsReorderRowsEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly; 
			}
		}
	
		public bool IsRetrieveScopeEnabled
		{ 
			get 
			{ 
				return 
					!_isEstimateReadOnly; 
			}
		}
	
		public bool IsDetachedNoteSelected
		{ 
			get 
			{ 
				return 
					_state.HasFlag(SelectedState.AtLeastOneDetachedNote); 
			}
		}
	
		public bool AreAllBold
		{
			get 
			{ 
				return _state.HasFlag(SelectedState.AllAreBold); 
			}
		}
	
		public bool AreAllUnderlined 
		{
			get 
			{ 
				return _state.HasFlag(SelectedState.AllAreUnderlined); 
			}
		}
	
		/// <summary>
		/// Derived from each row's IsHighlighted value during the scan.
		/// </summary>
		public bool AreAllSkipped
		{ 
			get 
			{ 
				return _state.HasFlag(SelectedState.AllAreSkipped); 
			} 
		}
	
		#endregion
	
		#region Private Methods
	
		/// <summary>
		/// Makes one pass over the rows. Null rows are skipped entirely, so a selection made only
		/// of nulls leaves every "seen" flag false and every "all" flag true. Any non-modify row
		/// marks all three "seen" flags and clears the three "all" flags. For example, two bold
		/// non-distributed modify rows give SingleRow unset, OnlyModifyRows and AllAreBold set, and
		/// a count of 2.
		/// </summary>
		private void ProcessSelectedRows()
		{
			if (_selectedRows == null || 
				_selectedRows.Count == 0)
				return;
	
			if (_selectedRows.Count == 1)
			{
				// SingleRow depends on the list count, including null entries.
				_state |= SelectedState.SingleRow;
			}
	
			bool hasModifyRowBeenSeen = false;
			bool hasDistributedRowBeenSeen = false;
			bool hasPricingTaskRowBeenSeen = false;
			bool allBold = true;
			bool allUnderlined = true;
			bool allSkipped = true;
			_modifyRowCount = 0;
	
			foreach (InventoryGridRow gridRow in _selectedRows)
			{
				if (gridRow == null) continue;
	
				if (gridRow.IsModifyRow)
				{
					_modifyRowCount++;
					var transferItem = gridRow.TransferItem;
	
					// A distributed modify row sets AtLeastOneDistributedRow and does not count
					// toward hasModifyRowBeenSeen.
					if (gridRow.IsDistributed)
					{
						_state |= SelectedState.AtLeastOneDistributedRow;
					}
					else
					{
						hasModifyRowBeenSeen = true;
					}
	
					if (gridRow.IsPricingTaskItem)
					{
						_state |= SelectedState.AtLeastOnePricingTaskRow;
					}
					else
					{
						// This flag is set by a modify row that is not a pricing task item, so
						// OnlyPricingTaskRows ends up set only if every checked row was a pricing
						// task modify row.
						hasPricingTaskRowBeenSeen = true;
					}

					// Any status other than Success from the price list lookup counts the row as
					// not in the price list.
					if (transferItem.GetFromPriceList(_pl, transferItem.Cat, transferItem.Sel, transferItem.Act, ItemFlags.IsInPriceList, LaborEfficienciesType.DontApply) != ErrorStatus.Success)
					{
						_state |= SelectedState.AtLeastOneItemNotInPl;
					}
					
					if (!gridRow.IsBold) 
						allBold = false;

					if (!gridRow.IsUnderline) 
						allUnderlined = false;

					if (!gridRow.IsHighlighted) 
						allSkipped = false;

					if (gridRow.OriginalDescription != null) 
						_state |= SelectedState.AtLeastOneOrigDesc;
				}
				else
				{
					// A non-modify row can never be part of an all-bold, all-underlined or
					// all-skipped selection, and it rules out all three "only" flags.
					allBold = allUnderlined = allSkipped = false;
					hasModifyRowBeenSeen = hasDistributedRowBeenSeen = hasPricingTaskRowBeenSeen = true;
				}
	
				// Checked for every non-null row, modify or not.
				if (gridRow.IsDetachedNote) 
				{ 
					_state |= SelectedState.AtLeastOneDetachedNote; 
				}
			}
	
			if (!hasModifyRowBeenSeen)
			{
				_state |= SelectedState.OnlyDistributedRows;
			}
	
			// hasDistributedRowBeenSeen is only set by a non-modify row, so OnlyModifyRows means
			// no non-modify row was present.
			if (!hasDistributedRowBeenSeen)
			{
				_state |= SelectedState.OnlyModifyRows;
			}
	
			if (!hasPricingTaskRowBeenSeen)
			{
				_state |= SelectedState.OnlyPricingTaskRows;
			}
	
			if (allBold)
			{
				_state |= SelectedState.AllAreBold;
			}
	
			if (allSkipped)
			{
				_state |= SelectedState.AllAreSkipped;
			}
	
			if (allUnderlined)
			{
				_state |= SelectedState.AllAreUnderlined;
			}
		}
	
		#endregion
	}
	#endregion
}
