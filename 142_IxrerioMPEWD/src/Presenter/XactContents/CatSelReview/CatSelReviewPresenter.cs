/*
 * Drives a review grid where each line item's category and selector are checked, suggested and
 * approved. Rows are loaded on a thread-pool thread through the model. The loader then waits until
 * the auto-suggest availability answer has arrived, adds the rows on the dispatcher and, when
 * suggestions are enabled, hands a copy of the rows to a search scheduler. A per-column filter
 * dialog reads and writes a FilteringModel that is swapped for each column and applies its result
 * through a predicate on the collection view. Bulk approval runs on a background thread that an
 * atomic flag limits to one at a time. View work goes through injected delegates such as Dispatch,
 * and messages are registered in Refresh and removed in CleanUp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Core.Interface.ITables;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	public class CatSelReviewPresenter : Presenter<CatSelReviewModel>, IInspectionPresenter
	{

		#region Properties
		// These color changes for auto-populated descriptions and units-of-measure values that reviewers can change
		[NotNull]
        private SolidColorBrush _grayBrush;
		/// <summary>
		/// Both brushes stay null until Initialized runs its dispatched block, and GetLineItems
		/// passes them to LoadRows as they are at that moment.
		/// </summary>
		[NotNull]
        private SolidColorBrush _blackBrush;
		/// <summary>
		/// ActivateFiltering installs FilterGrid as the predicate on this source's View, so the
		/// view must exist before filtering is activated.
		/// </summary>
		[NotNull]
        private CollectionViewSource _collectionView;

		/// <summary>
		/// Holds the last filtering state reported to SetFilteringPicture, so the picture callback
		/// fires only on a transition; OpenFilterDialog reloads it from the newly chosen column
		/// model.
		/// </summary>
		private bool _isFiltering;
		private Visibility _isFilterControlVisible;
		/// <summary>
		/// Starts as a StringFilteringModel and is replaced by OpenFilterDialog with the model for
		/// the chosen column; every filter dialog property reads and writes through it.
		/// </summary>
		private FilteringModel _filterModel;
		/// <summary>
		/// Stays unsignalled until DisableAutoSuggest receives the availability answer;
		/// GetLineItems blocks on it so CatSelAutoSuggestEnabled is final before rows reach the
		/// grid.
		/// </summary>
		private readonly ManualResetEvent _autoSuggestEnablingHasBeenDetermined;
		/// <summary>
		/// True between Refresh and CleanUp; loaded rows are added to the grid only while it is
		/// true.
		/// </summary>
		private bool _isVisible;
		[NotNull]
		private readonly CatSelSearchScheduler _scheduler;

		public CollectionViewSource CollectionView
		{
			get { return _collectionView; }
			set { _collectionView = value; }
		}

		[NotNull]
		public Action EnableDisableApproveAllAutoSuggested { get; set; }

		[NotNull]
		public Action<Action> Dispatch { get; set; }

		[NotNull]
		public Action Renumber { get; set; }

		[NotNull]
		public Action UpdateCatSelEnabled { get; set; }

		[NotNull]
		public Action<CatSelItemRow> SetSelectedRow { get; set; }

		[NotNull]
		public Action<CatSelItemRow> EnableDisableApproveSelected { get; set; }

		[NotNull]
		public Action PriceListRefresh { get; set; }

		[NotNull]
		public Action<GlobalCategorizationViewModel> ShowGlobalCategorizationWindow { get; set; }

        IPlAutoSuggest _plSuggest;

		[NotNull]
		public IPlAutoSuggest PlSuggest
		{
			get
			{
				// The first read creates the suggester and also gives it to the scheduler, so the
				// scheduler has none until this getter has been read once.
				if (_plSuggest == null)
				{
					_plSuggest = new PlAutoSuggest(EdPl, true);

					_scheduler.PlSuggest = _plSuggest;
				}
				return _plSuggest;
			}
		}

		/// <summary>
		/// Supplied by the column that opened the filter dialog and replaced on each
		/// OpenFilterDialog call; it receives true when that column's filter becomes active.
		/// </summary>
		private event Action<bool> SetFilteringPicture;
		
		public RelayCommand CloseCommand { get; set; }
		public RelayCommand ApplyFilterCommand { get; set; }
		public RelayCommand ClearFilterCommand { get; set; }

		private void CloseFilteringDialog()
		{
			IsFilterControlVisible = Visibility.Collapsed;
		}

		/// <summary>
		/// Predicate for the collection view: any item that is not a CatSelItemRow is hidden, and a
		/// row stays visible unless the model filters it out.
		/// </summary>
		public bool FilterGrid(object rowAsObj)
		{
			CatSelItemRow row = rowAsObj as CatSelItemRow;
			if (row == null)
			{
				return false;
			}
			return !IsRowFilteredOut(row);
		}

		/// <summary>
		/// Only closes the dialog, because each edit in the dialog has already been applied through
		/// OnFilterPropertyChange.
		/// </summary>
		private void ApplyFilter()
		{
			CloseFilteringDialog();
		}

		//clear filter values and apply empty filter
		private void ClearFilter()
		{
			_filterModel.ClearUserValues();
			ActivateFiltering();
			CloseFilteringDialog();
		}

		/// <summary>
		/// The flag flips only when it differs from the model, so the picture callback runs once
		/// per transition. Reassigning Filter makes the view re-evaluate every row even when the
		/// state is unchanged.
		/// </summary>
		public void ActivateFiltering()
		{
			if (_filterModel.IsFiltering() != _isFiltering)
			{
				_isFiltering = !_isFiltering;
				SetFilteringPicture(_isFiltering);
			}
			_collectionView.View.Filter = FilterGrid;
		}

		public bool IsRowFilteredOut(CatSelItemRow row)
		{
			return _model.IsRowFilteredOut(row);
		}

		/// <summary>
		/// Raises the change for the edited property and then reapplies the filter, so the grid
		/// follows every keystroke or selection in the dialog.
		/// </summary>
		public void OnFilterPropertyChange(string property)
		{
			OnChange(property);
			ActivateFiltering();
		}

		#region Combobox options

		public BatchObservableCollection<string> FilterConditions { get; set; }
		public BatchObservableCollection<string> FilterOperators { get; set; }

		#endregion
		#region Filter dialog properties

		public Visibility AreFilterCheckBoxesVisible
		{
			get { return _filterModel.AreFilterCheckBoxesVisible; }
			set
			{
				_filterModel.AreFilterCheckBoxesVisible = value;
				OnChange("AreFilterCheckBoxesVisible");
			}
		}

		/// <summary>
		/// A new condition can change whether a text value is required, so the matching
		/// IsFirstFilterStringNeeded change is raised as well.
		/// </summary>
		public int FirstFilteringConditionIndex
		{
			get { return _filterModel.FirstFilteringConditionIndex; }
			set
			{
				_filterModel.FirstFilteringConditionIndex = value;
				OnChange("IsFirstFilterStringNeeded");
				OnFilterPropertyChange("FirstFilteringConditionIndex");
			}
		}

		public int SecondFilteringConditionIndex
		{
			get { return _filterModel.SecondFilteringConditionIndex; }
			set
			{
				_filterModel.SecondFilteringConditionIndex = value;
				OnChange("IsSecondFilterStringNeeded");
				OnFilterPropertyChange("SecondFilteringConditionIndex");
			}
		}

		public int BooleanOperatorIndex
		{
			get { return _filterModel.BooleanOperatorIndex; }
			set
			{
				_filterModel.BooleanOperatorIndex = value;
				OnFilterPropertyChange("BooleanOperatorIndex");
			}
		}

		public string FirstFilterString
		{
			get { return _filterModel.FirstFilterString; }
			set
			{
				_filterModel.FirstFilterString = value;
				OnFilterPropertyChange("FirstFilterString");
			}
		}

		public string SecondFilterString
		{
			get { return _filterModel.SecondFilterString; }
			set
			{
				_filterModel.SecondFilterString = value;
				OnFilterPropertyChange("SecondFilterString");
			}
		}

		public bool IsFirstFilterStringNeeded
		{
			get { return _filterModel.IsFirstFilterStringNeeded; }
		}
		public bool IsSecondFilterStringNeeded
		{
			get { return _filterModel.IsSecondFilterStringNeeded; }
		}

		public bool IsFirstFilterStringCaseSensitive
		{
			get { return _filterModel.IsFirstFilterStringCaseSensitive; }
			set
			{
				_filterModel.IsFirstFilterStringCaseSensitive = value;
				OnFilterPropertyChange("IsFirstFilterStringCaseSensitive");
			}
		}

		public bool IsSecondFilterStringCaseSensitive
		{
			get { return _filterModel.IsSecondFilterStringCaseSensitive; }
			set
			{
				_filterModel.IsSecondFilterStringCaseSensitive = value;
				OnFilterPropertyChange("IsSecondFilterStringCaseSensitive");
			}
		}

		/// <summary>
		/// Returns null, the indeterminate state, whenever any box differs from the select-all
		/// value. The setter unhooks UpdateSelectAll around each box so these bulk changes are not
		/// counted, then resets the counter to zero; null is treated as false.
		/// </summary>
		public bool? IsSelectAllChecked
		{
			get
			{
				return _filterModel.CountOfListBoxesThatDontMatchSelectAll == 0 ? _filterModel.IsSelectAllChecked : (bool?) null;
			}
			set
			{
				foreach (FilterCheckBox cb in FilterCheckBoxes)
				{
					cb.PropertyChanged -= UpdateSelectAll;
					cb.IsChecked = value ?? false;
					cb.PropertyChanged += UpdateSelectAll;
				}
				_filterModel.CountOfListBoxesThatDontMatchSelectAll = 0;
				_filterModel.IsSelectAllChecked = value ?? false;
			}
		}

		public Visibility IsFilterControlVisible
		{
			get { return _isFilterControlVisible; }
			set
			{
				_isFilterControlVisible = value;
				OnChange("IsFilterControlVisible");
			}
		}

		/// <summary>
		/// The counter tracks how many boxes differ from select-all. For example, with select-all
		/// true and three boxes, unchecking all three raises the count to 3, which equals Count, so
		/// select-all flips to false and the setter resets the count to 0.
		/// </summary>
		private void UpdateSelectAll(object obj, PropertyChangedEventArgs args)
		{
			if (((FilterCheckBox) obj).IsChecked == _filterModel.IsSelectAllChecked)
			{
				_filterModel.CountOfListBoxesThatDontMatchSelectAll--;
			}
			else
			{
				_filterModel.CountOfListBoxesThatDontMatchSelectAll++;
			}
			if (_filterModel.CountOfListBoxesThatDontMatchSelectAll == FilterCheckBoxes.Count)
			{
				IsSelectAllChecked = !_filterModel.IsSelectAllChecked;
			}
			OnFilterPropertyChange("IsSelectAllChecked");
		}

		/// <summary>
		/// Order matters: handlers come off the previous column's boxes before the model is
		/// swapped, because FilterCheckBoxes reads from _filterModel. Otherwise the old boxes would
		/// keep changing the new model's counter. Every dialog property is then raised so the
		/// bindings reread the new model.
		/// </summary>
		public void OpenFilterDialog(CatSelColumnDataType columnDataType, CatSelColumnName colName,
			bool showCheckBoxes, Action<bool> setFilteringPicture)
		{
			DetachAllCheckBoxes();
			_model.GetFilterModelForCol(colName, columnDataType, out _filterModel);
			_isFiltering = _filterModel.IsFiltering();
			AttachAllCheckBoxes();
			AreFilterCheckBoxesVisible = showCheckBoxes ? Visibility.Visible : Visibility.Collapsed;
			IsFilterControlVisible = Visibility.Visible;

			OnChange("IsSelectAllChecked");
			OnChange("FilterCheckBoxes");
			OnChange("FirstFilterString");
			OnChange("SecondFilterString");
			OnChange("IsFirstFilterStringNeeded");
			OnChange("IsSecondFilterStringNeeded");
			OnChange("BooleanOperatorIndex");
			OnChange("FirstFilteringConditionIndex");
			OnChange("SecondFilteringConditionIndex");
			OnChange("IsFirstFilterStringCaseSensitive");
			OnChange("IsSecondFilterStringCaseSensitive");
			SetFilteringPicture = setFilteringPicture;
		}

		private void DetachAllCheckBoxes()
		{
			foreach (FilterCheckBox cb in FilterCheckBoxes)
			{
				cb.PropertyChanged -= UpdateSelectAll;
			}
		}

		private void AttachAllCheckBoxes()
		{
			foreach (FilterCheckBox cb in FilterCheckBoxes)
			{
				cb.PropertyChanged += UpdateSelectAll;
			}
		}

		/// <summary>
		/// The lists follow Enum.GetValues order with translated text, so a list index lines up
		/// with the enum value at that position.
		/// </summary>
		private void InitConditionsAndOperators()
		{
			FilterConditions = new BatchObservableCollection<string>();
			Array filteringConditionValues = Enum.GetValues(typeof(FilteringCondition));
			foreach (FilteringCondition value in filteringConditionValues)
			{
				FilterConditions.Add(EnumExtensions.ToTranslatedString(value));
			}

			FilterOperators = new BatchObservableCollection<string>();
			Array filterConditionBooleanOperatorValues = Enum.GetValues(typeof(FilterConditionBooleanOperator));
			foreach (FilterConditionBooleanOperator value in filterConditionBooleanOperatorValues)
			{
				FilterOperators.Add(EnumExtensions.ToTranslatedString(value));
			}
		}

		public BatchObservableCollection<FilterCheckBox> FilterCheckBoxes
		{
			get { return _filterModel.FilterCheckBoxes; }
			set { _filterModel.FilterCheckBoxes = value;}
		}

		#endregion
		#endregion

		#region Model Properties

		[NotNull]
		public IEnumerable<CatSelItemRow> SelectedItems { get; set; }

		[NotNull]
		public bool CatSelAutoSuggestEnabled { get; private set; }

		[NotNull]
		public string Title
		{
			get { return RS.CAT_SEL_REVIEW; }
		}

		[NotNull]
		public BatchObservableCollection<CatSelItemRow> CatSelItemRows { get; set; }

		[NotNull]
		public EDPL EdPl
		{
			get { return _model.EdPl; }
		}

		[NotNull]
		public BatchObservableCollection<CategoryInfo> CategoryCollection { get; internal set; }

		public string ApproveAllSelectedText
		{
			get { return RS.APPROVE_ALL_SELECTED; }
		}
		public string ApproveAllAutoSuggestedItemsText
		{
			get { return RS.APPROVE_ALL_AUTO_SUGGESTED_ITEMS; }
		}
		public string UpdateListText
		{
			get { return RS.UPDATE_LIST; }
		}
		#endregion

		bool _isReadOnly;

		/// <summary>
		/// When true, ReloadData clears the grid but starts no load.
		/// </summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set
			{
				if (_isReadOnly != value)
				{
					_isReadOnly = value;
					OnChange(() => IsReadOnly);
				}
			}
		}

		bool _isDropDownOpen;
		/// <summary>
		/// The setter stores the value without notifying; only CloseDropDown pushes a change, which
		/// sends false back to the view.
		/// </summary>
		public bool IsDropDownOpen
		{
			get { return _isDropDownOpen; }
			set
			{
				_isDropDownOpen = value;
			}
		}

		private void CloseDropDown()
		{
			_isDropDownOpen = false;
			OnChange(() => IsDropDownOpen);
		}

		#region Commands

		[NotNull]
		public RelayCommand UpdateList { get; private set; }

		[NotNull]
		public RelayCommand ApproveAllAutoSuggested { get; private set; }

		[NotNull]
		public RelayCommand ApproveAllSelected { get; private set; }

		[NotNull]
		public RelayCommand GlobalCategorizationCommand { get; private set; }
		#endregion

		#region Construction, Initialization and Cleanup

		public CatSelReviewPresenter([NotNull] CatSelReviewModel model)
			: base(model)
		{
            _collectionView = new CollectionViewSource();
			_isFilterControlVisible = Visibility.Collapsed;
			InitConditionsAndOperators();

			CategoryCollection = new BatchObservableCollection<CategoryInfo>();

			//Filtering commands
			CloseCommand = new RelayCommand(CloseFilteringDialog);
			ApplyFilterCommand = new RelayCommand(ApplyFilter);
			ClearFilterCommand = new RelayCommand(ClearFilter);
			_filterModel = new StringFilteringModel();
			
			_bulkApproveThreadRunning = new AtomicBoolean();

			CatSelItemRows = new BatchObservableCollection<CatSelItemRow>();


			///////Commands 
			GlobalCategorizationCommand = new RelayCommand(GlobalCategorizationCommandAction);
			UpdateList = new RelayCommand(ReloadDataCommand);
			ApproveAllSelected = new RelayCommand(ApproveAllSelectedItemsCommand);
			ApproveAllAutoSuggested = new RelayCommand(ApproveAutoSuggestedItemsCommand);

			ApproveAllSelected.IsEnabled = false;
			ApproveAllAutoSuggested.IsEnabled = false;

			CatSelAutoSuggestEnabled = false;

			OnChange(() => CatSelAutoSuggestEnabled);

			// Must exist before the availability request below, because its callback sets this
			// event.
			_autoSuggestEnablingHasBeenDetermined = new ManualResetEvent(false);

			// The answer arrives through DisableAutoSuggest, which releases any loader waiting on
			// the event.
			EdPl.ED.Xm8State.IsAvailableAsync(AvailableEnum.EMPLOYEE_CATSEL_SUGGESTIONS, DisableAutoSuggest);

			_scheduler = new CatSelSearchScheduler(_model.EdPl);
		}

		/// <summary>
		/// The argument is true when suggestions are disabled. Only enabling needs notifications,
		/// since the constructor already reported false. The event is set in both cases.
		/// </summary>
		private void DisableAutoSuggest(bool autoSuggestHasBeenDisabled)
		{
			CatSelAutoSuggestEnabled = !autoSuggestHasBeenDisabled;
			if (!autoSuggestHasBeenDisabled)
			{
				OnChange(() => CatSelAutoSuggestEnabled);
				SysAction.RunAction(UpdateCatSelEnabled);
			}

			_autoSuggestEnablingHasBeenDetermined.Set();
		}

		/// <summary>
		/// The brushes are created through Dispatch, so they belong to the UI thread that later
		/// uses them in the rows.
		/// </summary>
		public override void Initialized()
		{
			SysAction.RunAction(Dispatch, () =>
			{
				_grayBrush = new SolidColorBrush(Colors.Gray);
				_blackBrush = new SolidColorBrush(Colors.Black);
			});
		}

		public void Refresh()
		{
			RegisterForMessages();
			_isVisible = true;
		}

		/// <summary>
		/// The scheduler is stopped before rows are cleaned up and removed, and collection
		/// notifications are suppressed during the removal and then resumed. Check boxes are
		/// unhooked last.
		/// </summary>
		public void CleanUp()
		{
			UnRegisterForMessages();
			_scheduler.Stop();
			_scheduler.CleanUp();
			CatSelItemRows.SuppressNotifications();
			CatSelItemRows.ForEach(row => row.CleanUp());
			CatSelItemRows.Clear();
			CatSelItemRows.StopSuppressingNotifications();
			_isVisible = false;
			DetachAllCheckBoxes();
		}

		/// <summary>
		/// Disposing the event here makes a loader still waiting in GetLineItems get an
		/// ObjectDisposedException, which it treats as shutdown.
		/// </summary>
		public void FinalCleanUp()
		{
			CleanUp();
			_autoSuggestEnablingHasBeenDetermined.Dispose();
			_model.FinalCleanUp();
		}

		#endregion
		#region Message Handling

		public void RegisterForMessages()
		{
			Messenger.Register<GoToItemMessage>(this, HandleGoToItemMessage);
			Messenger.Register<PriceListChangerMessage>(this, PriceListChanged);
		}

		public void UnRegisterForMessages()
		{
			Messenger.Unregister<GoToItemMessage>(this, HandleGoToItemMessage);
			Messenger.Unregister<PriceListChangerMessage>(this, PriceListChanged);
		}

		/// <summary>
		/// The first row whose ItemNumber equals the message's line number is selected; if none
		/// matches, nothing happens.
		/// </summary>
		private void HandleGoToItemMessage(GoToItemMessage message)
		{
			if (message == null)
			{
				return;
			}

			int lineNumber = message.LineNumber;
			CatSelItemRow row = CatSelItemRows.FirstOrDefault(selRow => selRow != null && selRow.ItemNumber == lineNumber);
			if (row != null)
			{
				SysAction.RunAction(SetSelectedRow, row);
			}
		}

		#endregion
		#region Commands Implementation

		private void ReloadDataCommand()
		{
			CloseDropDown();
			ReloadData();
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		public bool ReloadData()
		{
			SysAction.RunAction(Dispatch, () => CatSelItemRows.Clear());

			if (!IsReadOnly)
			{
				BeginGetLineItems();
			}

			return true;
		}

		/// <summary>
		/// Runs the same load on the calling thread, including the wait on the auto-suggest event.
		/// </summary>
		internal bool SyncronouslyLoadData()
		{
			GetLineItems();

			return true;
		}

		#region Asynchronous Suggestions

		/// <summary>
		/// Nothing is scheduled when the grid is empty.
		/// </summary>
		public void BeginSearchSuggestions()
		{
			if (CatSelItemRows.Count > 0)
			{
				ThreadPool.QueueUserWorkItem(obj => SearchForSuggestions());
			}
		}

		/// <summary>
		/// The scheduler gets a copy of the rows, so later changes to the grid collection do not
		/// alter the batch it works on.
		/// </summary>
		public void SearchForSuggestions()
		{
			_scheduler.Schedule(
				new List<CatSelItemRow>(CatSelItemRows),
				_model.EdPl);
		}

		#endregion

		/// <summary>
		/// Each button's enabled state is compared with the item's IsSuggesting flag, and the
		/// dispatcher is used only when at least one differs.
		/// </summary>
		private void ItemApprovabilityChanged([NotNull] CatSelItemRow item)
		{
			var updateAll = item.IsSuggesting != ApproveAllAutoSuggested.IsEnabled;
			var updateSelected = item.IsSuggesting != ApproveAllSelected.IsEnabled;
			if (updateAll || updateSelected)
			{
				SysAction.RunAction(Dispatch, () =>
				{
					if (updateSelected)
					{
						SysAction.RunAction(EnableDisableApproveSelected, item);
					}
					if (updateAll)
					{
						SysAction.RunAction(EnableDisableApproveAllAutoSuggested);
					}
				});
			}
		}

		public void GlobalCategorizationCommandAction()
		{
			ShowGlobalCategorizationWindow.Invoke(new GlobalCategorizationViewModel(_model.EdPl,
				(cat, sel) => GlobalRecategorize(cat, sel, SelectedItems)));
		}

		/// <summary>
		/// The description comes from the price list item. Failing that, a "MISC" selector under a
		/// known category uses the category's display text. Otherwise it reports what is invalid:
		/// SEL when the category is known, CAT_AND_SEL when it is not, and no row is changed. On
		/// success each row keeps its own unit price, and a refresh message follows.
		/// </summary>
		private InvalidCatSel GlobalRecategorize(string cat, string sel, [NotNull] IEnumerable<CatSelItemRow> selectedRows)
		{
			ItemDoc item;
			string description;
			CategoryInfo catInfo = CategoryCollection.FirstOrDefault(catSel => ((catSel != null) && (catSel.Code == cat)));
			if (_model.EdPl.PL.GetItem(cat, sel, out item))
			{
				description = item.Description;
			}
			else if (sel == "MISC" && catInfo != null)
			{
				description = catInfo.DisplayDesc;
			}
			else
			{
				if (catInfo != null)
				{
					return InvalidCatSel.SEL;
				}
				return InvalidCatSel.CAT_AND_SEL;
			}


			foreach (CatSelItemRow row in selectedRows)
			{
				row.Selector = new SelectorInfo(cat, sel, description, row.CatSelItem.TrItem.GetUnitPrice("+", 2));
			}

			Messenger.Send(new XCRefreshMessage(true));

			return InvalidCatSel.NOTHING;
		}

		[NotNull]
		public bool AnyIncompleteItems()
		{
			return CatSelItemRows.Count > 0;
		}
		#endregion
		#region IInspectionPresenter Implementation
		public bool IsBusy
		{
			get
			{
				return _model.IsBusy;
			}
			set
			{
				_model.IsBusy = value;
				OnChange("IsBusy");
			}
		}

		public bool SaveData()
		{
			return true; // Ok to save and close
		}
		#endregion

		#region Asynchronous Data Loading

		/// <summary>
		/// The worker thread reapplies the caller's culture so that text resolved during loading
		/// uses the same language as the UI.
		/// </summary>
		private void BeginGetLineItems()
		{
			string mainCulture = Cultures.Current;
			ThreadPool.QueueUserWorkItem(obj =>
			{
				Cultures.Current = mainCulture;
				GetLineItems();
			});
		}

		private void GetLineItems()
		{
			_model.EdPl.ED.EnsureDeprListAsync(null);

			Dictionary<int, ManagementInformationReviewItem> misList;

			int estimatbrimeRelId;

			// If the review list cannot be built, the model gets an empty dictionary and loading
			// stops, with no rows and no warning.
			try
			{
					misList = _model.EdPl.ED.FillManagementInformationReviewList(out estimatbrimeRelId);

					_model.ManagementInformationReviewItems = misList;
			}
			catch (Exception)
			{
				_model.ManagementInformationReviewItems = new Dictionary<int, ManagementInformationReviewItem>();
				return;
			}


			// Null and the MIL category code both map to null, meaning there is no older category
			// to show.
			Func<string, string> getOlderCategory =
				oldCat =>
						oldCat == null || oldCat.Equals(MiscStrings.MILCategoryCode)
							? null
							: oldCat;

			List<CatSelItemRow> rowsForGrid = _model.LoadRows(CategoryCollection, ItemApprovabilityChanged, Dispatch, getOlderCategory, _grayBrush, _blackBrush);

			// With nothing left to review, a warning is sent and the wait on the auto-suggest
			// event is skipped.
			if (rowsForGrid.Count == 0)
			{
				string warningMessage = RS.ALL_ITEMS_ASSIGNED_A_CONTENTS_COVERAGE_HAVE_BEEN_REVIEWED;
				SendWarning(warningMessage);
				return;
			}

			try
			{
				// Blocks this worker until DisableAutoSuggest has run.
				_autoSuggestEnablingHasBeenDetermined.WaitOne();
			}
			catch (ObjectDisposedException) // This only happens when we are quitting out.
			{
				//Nothing needs to be done in this case, just return.
				return;
			}

			// Rows loaded after CleanUp are dropped.
			if (_isVisible)
			{
				SysAction.RunAction(Dispatch, () =>
				{
					// Both approve buttons start disabled; ItemApprovabilityChanged enables them
					// as rows start suggesting.
					ApproveAllSelected.IsEnabled = false;
					ApproveAllAutoSuggested.IsEnabled = false;
					CatSelItemRows.AddRange(rowsForGrid, true);
					SysAction.RunAction(Renumber);
					OnChange(string.Empty); //Notifying the GUI that we can now show the new items.
					if (CatSelAutoSuggestEnabled)
					{
						BeginSearchSuggestions();
					}
				});
			}
		}
		#region Bulk Approving
		private void ApproveAllSelectedItemsCommand()
		{
			CloseDropDown();
			// A deferred projection; BulkApproveItems turns it into a list before the worker
			// starts.
			IEnumerable<CatSelItemRow> itemsToApprove = SelectedItems.Select(it => it);
			BulkApproveItems(itemsToApprove);
		}

		private void ApproveAutoSuggestedItemsCommand()
		{
			CloseDropDown();
			IEnumerable<CatSelItemRow> itemsToApprove = 
				CatSelItemRows.Where(it => (it != null) && it.SearchState == CatSelSearchState.SUGGESTED);
			BulkApproveItems(itemsToApprove);
		}

		#region bulk approve thread control
		private readonly AtomicBoolean _bulkApproveThreadRunning;
		#endregion

		private void BulkApproveItems([NotNull] IEnumerable<CatSelItemRow> itemsToApprove)
		{
			// TestAndSet returns the previous value, so a request made while a bulk approval is
			// running is ignored, not queued.
			if (_bulkApproveThreadRunning.TestAndSet(true))
			{
				return;
			}

			IsBusy = true;

			// Built on the calling thread so that later selection or grid changes do not alter the
			// batch.
			List<CatSelItemRow> itemsToApproveList = itemsToApprove.ToList();

			ThreadPool.QueueUserWorkItem(
				delegate
				{
					foreach (CatSelItemRow row in itemsToApproveList)
					{
						row.ApproveCurrentSuggestion(true);
					}

					// Saved once, after every row has been approved.
					_model.BatchSaveMIRs(itemsToApproveList);

					Messenger.Send(new XCRefreshMessage(true));

					// Row refreshes and button updates run on the dispatcher after the save has
					// finished.
					SysAction.RunAction(Dispatch, () =>
					{
						IsBusy = false;
						foreach (CatSelItemRow row in itemsToApproveList)
						{
							row.Refresh();
						}
						ApproveAllAutoSuggested.IsEnabled = false;
						SysAction.RunAction(EnableDisableApproveAllAutoSuggested);
						SysAction.RunAction(EnableDisableApproveSelected, null);
					});
					// Cleared last, once the UI update has been handed to Dispatch, so that a new
					// bulk approval can start.
					_bulkApproveThreadRunning.Value = false;
				});
		}

		#endregion

		#endregion
		#region helper properties

		/// <summary>
		/// Looked up on each use from EdPl.ED, so registration and unregistration reach the same
		/// messenger while ED stays the same.
		/// </summary>
		private Messenger Messenger
		{
			get { return EstimateMessenger.GetMessenger(EdPl.ED); }
		}

		/// <summary>
		/// The message content is not used; only the injected refresh runs.
		/// </summary>
		private void PriceListChanged(PriceListChangerMessage message)
		{
			SysAction.RunAction(PriceListRefresh);
		}

		#endregion
	}
}
