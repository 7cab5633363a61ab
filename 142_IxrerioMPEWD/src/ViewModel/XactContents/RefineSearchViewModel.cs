/*
 * Drives a refine-search panel. It holds the search options, price range, hierarchy breadcrumbs,
 * feature filters and results that a WPF view binds to, and it runs searches through an
 * IMILSearch. A search starts from a command or from the provider handler that RefreshActions
 * registers. It passes through PrepareSearchOptions, then runs on a thread-pool thread as chained
 * AsyncTask steps: fetch the result, copy brand data, set results and price groups, set features,
 * then finish. State the view binds to is changed through BeginInvoke. Hierarchy and feature
 * lookups use four static LRU caches that every instance shares. InitializeAsync must supply the
 * item and text providers before any search or reset uses them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using ViewModelBase = GalaSoft.MvvmLight.ViewModelBase;

namespace Ixrerio.MP.EWD.ViewModel.XactContents {
	public class RefineSearchViewModel : ViewModelBase {
		/// <summary>
		/// Raised by CancelFeatureFilterCommandExecute with the button that was pressed, so the
		/// view can close that dropdown.
		/// </summary>
		public event Action<RadButton> CloseFeatureFilterDropdown;
		/// <summary>
		/// Raised when a search finishes, with the element that was passed to the command that
		/// started it; OnFocusUIElement then forgets the element so focus is requested once per
		/// search.
		/// </summary>
		public event Action<UIElement> FocusUIElement;
		/// <summary>
		/// Raised on a thread-pool thread at the start of every run of SearchCommandExecuteAsync
		/// that gets past its guard.
		/// </summary>
		public event EventHandler SearchBeginning;
		/// <summary>
		/// Raised at the end of a search only when no SearchQuery was given; query-driven searches
		/// hand their results to the query's sub-group instead.
		/// </summary>
		public event EventHandler SearchComplete;

		#region 'design' constructor
		/// <summary>
		/// Exists for the designer only; outside design mode it throws, so runtime code must use
		/// one of the other constructors.
		/// </summary>
		public RefineSearchViewModel() {
			if (!IsInDesignMode) {
				throw new NotSupportedException("This constructor is only for the designer.");
			}
		}
		#endregion 'design' constructor
		#region constructor
		/// <summary>
		/// Uses the shared GlobalXCMILSearch.MILSearch as the searcher.
		/// </summary>
		public RefineSearchViewModel([NotNull] EstData estData, [CanBeNull] Dispatcher dispatcher)
			: this(estData, GlobalXCMILSearch.MILSearch, dispatcher) {}

		/// <summary>
		/// _estData must be assigned before SearchOptions is built, because CountryType and the
		/// other initializers below read it.
		/// </summary>
		public RefineSearchViewModel([NotNull] EstData estData, [NotNull] IMILSearch searcher, [CanBeNull] Dispatcher dispatcher) {
			this._searcher = searcher;
			this._estData = estData;

			Dispatcher = dispatcher;
			SearchOptions = new FeatureSearchOptions {
				CountryType = CountryType,
				ShowOnlyActive = _estData.Xm8State.UserSettings.ShowOnlyActiveItems,
				ProfileCode = _estData.Info.ProfileCode
			};

			// The commands wrap the *Execute methods in the nested RelayCommand types, which
			// always report CanExecute as true; overlapping searches are instead blocked inside
			// SearchCommandExecuteAsync.
			SearchCommand = new RelayCommand<UIElement>(SearchCommandExecute);
			ApplyPriceRangeCommand = new RelayCommand<UIElement>(ApplyPriceRangeCommandExecute);
			SetCategoryAndSelectorCommand = new RelayCommand<ItemTypeViewModel>(SetCategoryAndSelectorCommandExecute);
			SetPriceRangeCommand = new RelayCommand<PriceRangeViewModel>(SetPriceRangeCommandExecute);
			SetHierarchyCommand = new RelayCommand<MILHierarchyRecAdapter>(SetHierarchyCommandExecute);
			ApplyFeatureFilterCommand = new RelayCommand<FeatureInfoAdapter>(ApplyFeatureFilterCommandExecute);
			ResetFeatureFilterCommand = new RelayCommand<FeatureInfoAdapter>(ResetFeatureFilterCommandExecute);
			CancelFeatureFilterCommand = new RelayCommand<RadButton>(CancelFeatureFilterCommandExecute);
			ShowOriginalSearchCommand = new RelayCommand(ShowOriginalSearchCommandExecute);
			ClearModelNumberCommand = new RelayCommand<UIElement>(ClearModelNumberCommandExecute);
			ClearPriceRangeCommand = new RelayCommand<UIElement>(ClearPriceRangeCommandExecute);

			// Replace mode lets SetHierarchyCommandExecuteAsync re-classify the selected row and
			// lets BeginNewSearchAsync start from that row's hierarchy.
			IsInReplaceMode = true;
		}
		#endregion constructor

		#region internal members

		private SearchPane _selectedTab;

		/// <summary>
		/// Set by ResetAsync; BeginNewSearchAsync runs a reset first only while this is still
		/// false.
		/// </summary>
		private bool _initialResetHasBeenPerformed;

		private bool _isSearchInProgress;

		private PriceRangeViewModel _priceRange;

		/// <summary>
		/// The item whose replacements are being looked for. While it is non-null, searches go to
		/// the replacement or higher-score calls instead of the feature search, and the result
		/// cache is bypassed.
		/// </summary>
		private SearchResultItem _originalItem;

		private SearchResultItems _searchResults;

		private ObservableCollection<PriceRangeViewModel> _priceRanges;
		private ObservableCollection<ItemTypeViewModel> _topItemTypes;
		private ObservableCollection<MILHierarchyRecAdapter> _curHierarchy;
		private FeatureInfos _currentFeatureInfos;
		private ObservableCollection<FeatureInfoAdapter> _curFeatures;
		/// <summary>
		/// Path from the contents root down to the current level; the last entry decides
		/// CurrentType.
		/// </summary>
		private List<MILHierarchyRecAdapter> _hierarchyBreadCrumbs;
		private List<FeatureSearchOptions.FeatureFilterTuple> _featureFilters;
		/// <summary>
		/// Earlier (OriginalItem, SearchOptions) pairs. FindItemsOfLikeKindAndQuality pushes them
		/// and ShowOriginalSearchCommandExecuteAsync pops them, which gives a back step through
		/// nested like-kind searches.
		/// </summary>
		private Stack<Tuple<SearchResultItem, FeatureSearchOptions>> _stack = new Stack<Tuple<SearchResultItem, FeatureSearchOptions>>();

		private int _matchInactiveByBrandResultsCount;
		private int _matchExactBrandCount;

		private IMILSearch _searcher;
		private string _modelNumber;
		private bool _isReadOnly;
		private UIElement _focusElement;
		/// <summary>
		/// Guards RefreshActions and CleanUpActions so the handlers are added at most once and
		/// removed only when added.
		/// </summary>
		private bool _actionsAdded;

		private EstData _estData;

		/// <summary>
		/// Set by StartSearchFromSearchProcessor so the new search that comes back through the
		/// provider keeps OriginalItem; BeginNewSearchAsync reads it once and clears it.
		/// </summary>
		private bool _preserveOriginalItemOnSearch;

		/// <summary>
		/// Static, so every instance shares these caches. Each key includes the CountryType so
		/// lookups for different countries do not collide. They are created lazily with room for 50
		/// entries and dropped by ClearCaches.
		/// </summary>
		private static LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec> _hierarchyByIdCache;
		private static LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>> _hierarchyByParentIdCache;
		private static LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec> _hierarchyByCatSelCache;
		private static LRUCache<Tuple<string, string, CountryType>, FeatureInfos> _featureInfosByCatSelCache;
		#endregion internal members



		/// <summary>
		/// Produces " &gt; " followed by the resource text.
		/// </summary>
		public string StrShowingCurrentReplacements => string.Format(" > {0}", RS.RSP_SHOWING_CURRENT_REPLACEMENTS);

		public string StrNonContentsItem => RS.RSP_NON_CONTENTS_ITEM;


		#region public properties

		/// <summary>
		/// Read from the estimate's settings on every access, so a change there reaches the next
		/// cache key or options object that is built.
		/// </summary>
		public CountryType CountryType => _estData.Xm8State.XCSearchOptions.XCMILSearchCountry;

		public bool IsReadOnly {
			get {
				return _isReadOnly;
			}
			set {
				_isReadOnly = value;
				// Every change notification goes through BeginInvoke, so bindings see it on the
				// dispatcher thread even when a background callback sets the property.
				BeginInvokeRaisePropertyChanged("IsReadOnly");
			}
		}

		/// <summary>
		/// Only code outside the class can set this; internally it is only read.
		/// </summary>
		public bool IsInReplaceMode { private get; set; }

		[NotNull]
		private VelroFenContentsSelectedItemProvider SelectedItemProvider { get; set; }

		[NotNull]
		private ISearchTextProvider SearchTextProvider { get; set; }

		[CanBeNull]
		public Dispatcher Dispatcher { get; set; }

		[CanBeNull]
		public FeatureSearchOptions SearchOptions { get; set; }

		/// <summary>
		/// Writes both the current options and the persisted user setting, so options objects built
		/// later (reset, show original, constructor) pick up the same value.
		/// </summary>
		public bool ShowOnlyActive {
			get {
				return SearchOptions.ShowOnlyActive;
			}
			set {
				SearchOptions.ShowOnlyActive = value;
				_estData.Xm8State.UserSettings.ShowOnlyActiveItems = value;
				BeginInvokeRaisePropertyChanged("ShowOnlyActive");
			}
		}

		/// <summary>
		/// Null means brand matching is not decided. IsMatchByBrandFamilyEnabled depends on this
		/// value, so both are raised together.
		/// </summary>
		public bool? MatchByBrand {
			get {
				return SearchOptions.MatchByBrand;
			}
			set {
				SearchOptions.MatchByBrand = value;
				BeginInvokeRaisePropertyChanged("MatchByBrand");
				BeginInvokeRaisePropertyChanged("IsMatchByBrandFamilyEnabled");
			}
		}

		public bool IsMatchByBrandFamilyEnabled {
			get {
				// The family switch stays enabled when MatchByBrand is null or false; for example,
				// true disables it.
				return !(MatchByBrand ?? false);
			}
		}

		public bool MatchByBrandFamily {
			get {
				return SearchOptions.MatchByBrandFamily;
			}
			set {
				SearchOptions.MatchByBrandFamily = value;
				BeginInvokeRaisePropertyChanged("MatchByBrandFamily");
			}
		}

		public SearchPane SelectedTab {
			get {
				return _selectedTab;
			}
			set {
				_selectedTab = value;
				BeginInvokeRaisePropertyChanged("SelectedTab");
				// The tab feeds several Show* properties, so all of them are raised again.
				OnPropertyChangedForVisibilityProperties();
			}
		}

		public bool IsSearchInProgress {
			get {
				return _isSearchInProgress;
			}
			set {
				_isSearchInProgress = value;
				BeginInvokeRaisePropertyChanged("IsSearchInProgress");
			}
		}
		private void BeginInvokeRaisePropertyChanged(string propertyName) {
			BeginInvoke(() => RaisePropertyChanged(propertyName));
		}

		public bool ShowRefineBySearchUnavailable {
			get {
				// True only on the VendorItems tab when there is no internet connection or the
				// shared searcher is limited to the local MIL.
				return SelectedTab == SearchPane.VendorItems && (!InternetConnection.Current.HasConnection || GlobalXCMILSearch.MILSearch.UseOnlyLocalMIL);
			}
		}

		[NotNull]
		public SearchResultItems SearchResults {
			get {
				// Created lazily. A search sets this to null to empty the view, and the next read
				// returns a new empty collection.
				return _searchResults ?? (_searchResults = new SearchResultItems());
			}
			private set {
				_searchResults = value;
			}
		}

		[NotNull]
		public ObservableCollection<PriceRangeViewModel> PriceRanges {
			get {
				return _priceRanges ?? (_priceRanges = new ObservableCollection<PriceRangeViewModel>());
			}
		}

		[NotNull]
		public ObservableCollection<ItemTypeViewModel> TopItemTypes {
			get {
				return _topItemTypes ?? (_topItemTypes = new ObservableCollection<ItemTypeViewModel>());
			}
		}

		[NotNull]
		public List<MILHierarchyRecAdapter> HierarchyBreadCrumbs {
			get {
				return _hierarchyBreadCrumbs ?? (_hierarchyBreadCrumbs = new List<MILHierarchyRecAdapter>());
			}
		}

		[NotNull]
		public ObservableCollection<MILHierarchyRecAdapter> CurrentHierarchy {
			get {
				return _curHierarchy ?? (_curHierarchy = new ObservableCollection<MILHierarchyRecAdapter>());
			}
		}

		[CanBeNull]
		public MILHierarchyRecAdapter CurrentType {
			get {
				// Returns the last breadcrumb only when it is a Type level; for example, [root,
				// Dept, Type] gives the Type, while [root, Dept] gives null.
				if (HierarchyBreadCrumbs.Count > 0 && HierarchyBreadCrumbs[HierarchyBreadCrumbs.Count - 1].Type == MILHierarchyRecAdapter.HeirarchyType.Type) {
					return HierarchyBreadCrumbs[HierarchyBreadCrumbs.Count - 1];
				}
				else {
					return null;
				}
			}
		}

		[NotNull]
		public List<FeatureSearchOptions.FeatureFilterTuple> FeatureFilters {
			get {
				return _featureFilters ?? (_featureFilters = new List<FeatureSearchOptions.FeatureFilterTuple>());
			}
			set {
				_featureFilters = value;
			}
		}

		private bool SearchByFeatureSpecificItemsShouldBeShown {
			get {
				// Feature refinements need a connection and the VendorItems tab.
				return InternetConnection.Current.HasConnection && SelectedTab == SearchPane.VendorItems;
			}
		}

		public bool ShowDrillDown {
			get {
				// ShowDrillDown and ShowTopItems are opposites: top item types are shown when any
				// exist, and the hierarchy drill-down otherwise.
				return TopItemTypes.Count == 0;
			}
		}

		public bool ShowTopItems {
			get {
				return !ShowDrillDown;
			}
		}

		public bool ShowFeatureList {
			get {
				return CurrentFeatures.Count > 0 && SearchByFeatureSpecificItemsShouldBeShown;
			}
		}

		public bool ShowPriceRanges {
			get {
				// Price ranges are hidden only on the ExternalItemsSource tab.
				return !(SelectedTab == SearchPane.ExternalItemsSource);
			}
		}

		[NotNull]
		public PriceRangeViewModel PriceRange {
			get {
				return _priceRange ?? (_priceRange = new PriceRangeViewModel());
			}
			set
			{
				// The old range is cleaned up before it is replaced. Setting null (as Cleanup
				// does) releases it, and the next read creates a fresh one.
				if (_priceRange != null)
				{
					_priceRange.Cleanup();
				}
				_priceRange = value;
				BeginInvokeRaisePropertyChanged("PriceRange");
			}
		}

		[NotNull]
		public FeatureInfos CurrentFeatureInfos {
			get {
				return _currentFeatureInfos;
			}
			set {
				_currentFeatureInfos = value;
				BeginInvokeRaisePropertyChanged("CurrentFeatureInfos");
			}
		}

		[NotNull]
		public ObservableCollection<FeatureInfoAdapter> CurrentFeatures {
			get {
				return _curFeatures ?? (_curFeatures = new ObservableCollection<FeatureInfoAdapter>());
			}
		}

		[CanBeNull]
		public SearchResultItem OriginalItem {
			get {
				return _originalItem;
			}
			set {
				_originalItem = value;
				BeginInvokeRaisePropertyChanged("OriginalItem");
				BeginInvokeRaisePropertyChanged("HasOriginalItem");
				// Every set, including a set to null, resets brand matching to undecided with
				// brand family on, so a new original item starts with default matching.
				SearchOptions.MatchByBrand = null;
				SearchOptions.MatchByBrandFamily = true;
			}
		}

		public bool HasOriginalItem {
			get {
				return (OriginalItem != null);
			}
		}

		public bool HasCurrentType {
			get {
				return (CurrentType != null);
			}
		}

		public bool ShowMatchInactiveItemsByBrand {
			get {
				// The inactive-by-brand option needs both an original item and a visible feature
				// list.
				return HasOriginalItem && ShowFeatureList;
			}
		}

		public int MatchInactiveByBrandResultsCount {
			get {
				return _matchInactiveByBrandResultsCount;
			}
			set {
				_matchInactiveByBrandResultsCount = value;
				BeginInvokeRaisePropertyChanged("MatchInactiveByBrandResultsCount");
			}
		}

		public int MatchExactBrandCount {
			get {
				return _matchExactBrandCount;
			}
			set {
				_matchExactBrandCount = value;
				BeginInvokeRaisePropertyChanged("MatchExactBrandCount");
			}
		}

		[CanBeNull]
		public string ModelNumber {
			get {
				return _modelNumber;
			}
			set {
				_modelNumber = value;
				BeginInvokeRaisePropertyChanged("ModelNumber");
			}
		}

		public bool IsModelNumberSet {
			// Empty and null both count as not set.
			get { return !String.IsNullOrEmpty(ModelNumber); }
		}

		public bool IsPriceRangeSet {
			get {
				// Tests the text of the two bounds rather than the parsed LowPrice and HighPrice,
				// so typing either bound counts.
				return !String.IsNullOrEmpty(PriceRange.LowPriceText) || !String.IsNullOrEmpty(PriceRange.HighPriceText);
			}
		}
		#endregion public members
		#region public methods

		#region public commands
		#region SearchCommand, ApplyPriceRangeCommand
		[NotNull]
		public RelayCommand<UIElement> SearchCommand { get; private set; }

		[NotNull]
		public RelayCommand<UIElement> ApplyPriceRangeCommand { get; private set; }

		public void SearchCommandExecute(UIElement focusElement) {
			_focusElement = focusElement;

			// Top types are extracted again only when they are currently shown; in drill-down mode
			// the hierarchy stays in place.
			SearchCommandExecuteAsync(null, ShowTopItems, null);
		}

		public void ApplyPriceRangeCommandExecute(UIElement focusElement) {
			_focusElement = focusElement;

			// Goes through the search text provider instead of searching directly, so the search
			// comes back through the registered handler into BeginNewSearchAsync.
			StartSearchFromSearchProcessor();
		}

		public void StartSearchFromSearchProcessor() {
			PrepareSearchOptions();

			// Makes the new search that comes back keep the current OriginalItem instead of
			// clearing it.
			_preserveOriginalItemOnSearch = true;
			SearchTextProvider.RunPriceRefinedSearch(SearchOptions);
		}

		private void OnFocusUIElement() {
			// The handler is copied to a local before the null check. _focusElement is cleared
			// even when nothing was raised, so a stale element is never focused by a later search.
			var act = FocusUIElement;
			if (act != null && _focusElement != null) {
				act.RunAction(_focusElement);
			}
			_focusElement = null;
		}

		/// <summary>
		/// Runs one full search. It does nothing while another search is running or while the price
		/// range is invalid. The UI state is cleared on the dispatcher, the work moves to the
		/// thread pool, and AsyncTask then runs each step only after the previous completer fires.
		/// That order guarantees that result is assigned before the later steps read it. onComplete
		/// runs last, after the focus and completion handling.
		/// </summary>
		public void SearchCommandExecuteAsync([CanBeNull] SearchQuery searchQuery, bool extractTopTypes = false, [CanBeNull] Action onComplete = null) {
			if (IsSearchInProgress || !PriceRange.IsValid) {
				return;
			}
			
			BeginInvoke(() => {
				// Emptying the results and top types first lets the view clear while the search
				// runs; IsSearchInProgress then blocks new searches until the final step.
				SearchResults = null;
				TopItemTypes.Clear();
				IsSearchInProgress = true;
				RunOnBackgroundThread(() => {
					OnSearchBeginning();

					MILSearchResult result = null;
					// article says, to come from background thread, see 2nd example at
					// http://www.codeproject.com/Articles/29504/A-Generic-UI-free-Background-Tasking-Framework
					AsyncTask.Do(
							completer => {
								// Options are prepared right before the search so they carry the
								// latest price range and hierarchy breadcrumbs.
								PrepareSearchOptions();
								// With no original item this is a plain feature search. With one,
								// the search mode and the item's drill-down type choose which
								// replacement search to call.
								if (OriginalItem == null) {
									DoFeatureSearchAsync((res) => {
										result = res;
										completer.CompleteTask();
									});
								}
								else {
									string catsel;
									MILSearchManager.MILSearchMode mode = GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out catsel);
									// In bucket mode the replacement items are copied into a new
									// MILSearchResult in which only SearchResults is filled.
									if (mode == MILSearchManager.MILSearchMode.Bucket) {
										_searcher.GetReplacementItemsAsync(OriginalItem.ItemID, SearchOptions.SearchDepartments, _estData.Info.ProfileCode, res => {
											result = new MILSearchResult();
											foreach (SearchResultItem item in res) {
												result.SearchResults.Add(item);
											}
											completer.CompleteTask();
										});
									}
									else if (OriginalItem.DrillDownType == SearchResultItem.DrillDownEnum.NotRetired) {
										_searcher.DoSearchForHigherScoreRetiredItemAsync(OriginalItem.DrillDownItemID, SearchOptions, (res) => {
											result = res;
											completer.CompleteTask();
										});
									}
									else {
										_searcher.DoSearchForHigherScoreNormalItemAsync(OriginalItem.ItemID, SearchOptions, (res) => {
											result = res;
											completer.CompleteTask();
										});
									}
								}
							})
						.Next(completer => {
							// Copies the brand-match flags and counts from the result before the
							// results and features are shown.
							SetMatchByBrandInformationAsync(result, () =>
																		completer.CompleteTask());
						})
						.Next(completer => {
							SetSearchResultsAsync(result.SearchResults, extractTopTypes, () =>
																						 completer.CompleteTask());
						})
						.Next(completer => {
							// Features are shown without empty values.
							SetFeaturesAsync(result.FeatureResults, false, () =>
						   completer.CompleteTask());
						})
						.Next(completer => {
							// Final step: end the busy state and restore focus. Then, on the
							// thread pool, either feed the results to the query's sub-group or
							// raise SearchComplete.
							IsSearchInProgress = false;
							OnFocusUIElement();

							RunOnBackgroundThread(() => {
								if (searchQuery != null) {
									searchQuery.ResultsSubGroup.MILResultsCompleted(result.SearchResults);
								} else {
									OnSearchComplete();
								}
							});

							// The ModelNumber and PriceRange setters raise only their own names,
							// so the derived flags are raised here after every search.
							BeginInvokeRaisePropertyChanged("IsModelNumberSet");
							BeginInvokeRaisePropertyChanged("IsPriceRangeSet");

							onComplete.RunAction();
						})
						.Start();
				});
			});
		}
		#endregion SearchCommand, ApplyPriceRangeCommand

		#region Background feature search
		/// <summary>
		/// Handles queries that the UI does not show. It builds its own options from the query and
		/// never touches this view model's search state. The hierarchy record for the query's
		/// category and selector decides how far the search is narrowed. Results go straight to the
		/// query's sub-group, with at most 100 items and status GreaterThanOrEqualToSuspended.
		/// </summary>
		private void DoBackgroundFeatureSearch([NotNull] SearchQuery searchQuery) {
			SearchOptions queryOptions = searchQuery.SearchOptions;
			string searchString = GetSearchStringPlusModelNumber(queryOptions.SearchString);

			GetItemHierarchyByCatSelAsync(queryOptions.SearchCategory, queryOptions.SearchSelector, rec => {
				FeatureSearchOptions searchOptions = new FeatureSearchOptions
				{
					SearchString = searchString,
					SearchDepartments = queryOptions.SearchDepartments,
					MatchByBrandFamily = true,
					CountryType = CountryType,
					ProfileCode = _estData.Info.ProfileCode
				};
				// Without a matching record the search runs on the search string alone, with no
				// hierarchy level. Department sets only the level, Category adds the category, and
				// Type adds the category and selector.
				if (rec != null) {
					MILHierarchyRecAdapter hierarchy = new MILHierarchyRecAdapter(rec, CountryType);
					searchOptions.CurrentHierarchyLevel = rec.HierarchyID;
					switch (hierarchy.Type) {
						case MILHierarchyRecAdapter.HeirarchyType.Department:
							break;
						case MILHierarchyRecAdapter.HeirarchyType.Category:
							searchOptions.SearchCategory = queryOptions.SearchCategory;
							break;
						case MILHierarchyRecAdapter.HeirarchyType.Type:
							searchOptions.SearchCategory = queryOptions.SearchCategory;
							searchOptions.SearchSelector = queryOptions.SearchSelector;
							break;
					}
				}
				DoMILFeatureSearchAsync(searchOptions, null, (MILSearchResult result) => {
					searchQuery.ResultsSubGroup.MILResultsCompleted(result.SearchResults);
				}, 100, MILStatusEnum.GreaterThanOrEqualToSuspended);
			});
		}
		#endregion Background feature search

		/// <summary>
		/// Runs synchronously despite its name: it copies the brand values from the result into the
		/// bound properties and then calls onComplete.
		/// </summary>
		private void SetMatchByBrandInformationAsync([NotNull] MILSearchResult result, [NotNull] Action onComplete) {
			MatchByBrand = result.MatchByBrand;
			MatchByBrandFamily = result.MatchByBrandFamily;
			MatchInactiveByBrandResultsCount = result.MatchByBrandFamilyCount;
			MatchExactBrandCount = result.MatchByBrandCount;

			onComplete.RunAction();
		}
		#region prepare search options
		/// <summary>
		/// Copies the model number, price range and hierarchy into SearchOptions. It is called from
		/// the background search step and from StartSearchFromSearchProcessor.
		/// </summary>
		private void PrepareSearchOptions() {
			SearchOptions.SearchString = GetSearchStringPlusModelNumber(SearchOptions.SearchString);

			// A missing bound becomes 0. Bounds are swapped only when both are non-zero and
			// reversed. For example, low 500 and high 100 become a new range of 100 to 500, and
			// the options get 100 and 500. Low 500 with no high bound gives 500 and 0, which is
			// left alone.
			decimal lower = PriceRange.LowPrice.GetValueOrDefault();
			decimal high = PriceRange.HighPrice.GetValueOrDefault();
			if (lower != 0 && high != 0 && lower > high) {
				// The range is replaced so the view also shows the corrected order.
				PriceRange = new PriceRangeViewModel(high, lower);
				decimal temp = lower;
				lower = high;
				high = temp;
			}
			SearchOptions.BeginPriceRange = lower;
			SearchOptions.EndPriceRange = high;
			if (CurrentType != null) {
				// The category comes from the Department breadcrumb and the selector from the Type
				// breadcrumb's Cat. SingleOrDefault expects at most one breadcrumb of each level.
				string cat = HierarchyBreadCrumbs.Where(h => h.Type == MILHierarchyRecAdapter.HeirarchyType.Department).Select(h => h.MILHierarchyRec.Cat).SingleOrDefault();
				string sel = HierarchyBreadCrumbs.Where(h => h.Type == MILHierarchyRecAdapter.HeirarchyType.Type).Select(h => h.MILHierarchyRec.Cat).SingleOrDefault();
				SearchOptions.SearchCategory = cat;
				SearchOptions.SearchSelector = sel;
			}
			else {
				// With no type selected both are cleared, so a category left over from an earlier
				// search cannot narrow this one.
				SearchOptions.SearchCategory = null;
				SearchOptions.SearchSelector = null;
			}
		}
		#endregion prepare search options

		private void DoFeatureSearchAsync(Action<MILSearchResult> onComplete) {
			// The text comes fresh from the text provider, with null treated as empty. It is
			// cleaned, the model number is added, and the result replaces the search string that
			// PrepareSearchOptions set.
			string searchString = SearchProcessor.CleanSearchString(SearchTextProvider.SearchText ?? "");
			SearchOptions.SearchString = GetSearchStringPlusModelNumber(searchString);

			DoMILFeatureSearchAsync(SearchOptions, OriginalItem, onComplete);
		}
		private static bool ShouldCheckCache(FeatureSearchOptions searchOptions, SearchResultItem originalItem = null) {
			// The cache is used only when the options allow it and there is no original item,
			// because a replacement search depends on the item and not just on the search key.
			return searchOptions.CheckCache && originalItem == null;
		}
		#region top item / hierarchy / category-selector
		[NotNull]
		public RelayCommand<ItemTypeViewModel> SetCategoryAndSelectorCommand { get; private set; }

		[NotNull]
		public RelayCommand<PriceRangeViewModel> SetPriceRangeCommand { get; private set; }

		public void SetCategoryAndSelectorCommandExecute([NotNull] ItemTypeViewModel itemType) {
			SetCategoryAndSelectorCommandExecuteAsync(null, itemType);
		}

		/// <summary>
		/// Looks up the clicked type by its ID. When found, SetCurrentTypeAsync rebuilds the
		/// breadcrumbs up to the root and searches. When not found, only onComplete runs and no
		/// search happens.
		/// </summary>
		public void SetCategoryAndSelectorCommandExecuteAsync([CanBeNull] SearchQuery searchQuery, [NotNull] ItemTypeViewModel itemType, [CanBeNull] Action onComplete = null) {
			// get the current record for the clicked hierarchy type
			GetItemHierarchyByIDAsync(itemType.TypeID, rec => {
				if (rec != null) {
					SetCurrentTypeAsync(searchQuery, new MILHierarchyRecAdapter(rec, CountryType), onComplete);
				}
				else {
					onComplete.RunAction();
				}
			});
		}

		public void SetPriceRangeCommandExecute(PriceRangeViewModel range) {
			SetPriceRangeCommandExecuteAsync(range);
		}

		public void SetPriceRangeCommandExecuteAsync([NotNull] PriceRangeViewModel range, [CanBeNull] Action onComplete = null) {
			// Replaces the range, which cleans up the old one, then takes the same path as Apply,
			// so the search comes back through the provider.
			PriceRange = range;

			ApplyPriceRangeCommandExecute(null);
		}

		#region hierarchy & drill-down
		[NotNull]
		public RelayCommand<MILHierarchyRecAdapter> SetHierarchyCommand { get; private set; }

		public void SetHierarchyCommandExecute([NotNull] MILHierarchyRecAdapter record) {
			SetHierarchyCommandExecuteAsync(record);
		}
		public void SetHierarchyCommandExecuteAsync([NotNull] MILHierarchyRecAdapter record, [CanBeNull] Action onComplete = null) {
			SetHierarchyCommandExecuteAsync(null, record, onComplete);
		}

		/// <summary>
		/// Moves the breadcrumbs to the clicked record, lists its children under the path,
		/// re-classifies the selected row if needed, and then searches at that level without top
		/// types.
		/// </summary>
		public void SetHierarchyCommandExecuteAsync([CanBeNull] SearchQuery searchQuery, [NotNull] MILHierarchyRecAdapter record, [CanBeNull] Action onComplete = null) {
			BeginInvoke(() => {
				// index is -1 when the record is not already in the breadcrumbs.
				MILHierarchyRecAdapter targetHierarchy = HierarchyBreadCrumbs.FirstOrDefault(h => record.HierarchyID == h.HierarchyID);
				int index = HierarchyBreadCrumbs.IndexOf(targetHierarchy);
				// If the hierarchy level we're changing isn't the last one, that means we're backing
				// up to another level. In this case we have to clear our feature filters.
				if (index != (HierarchyBreadCrumbs.Count - 1)) {
					FeatureFilters.Clear();
				}
				if (index >= 0) {
					// Drops the clicked level and everything below it before the record is
					// appended again; for example, [A, B, C] with B clicked becomes [A] and then
					// [A, B]. A new record removes nothing and is added as a deeper level.
					HierarchyBreadCrumbs.RemoveRange(index, HierarchyBreadCrumbs.Count - index);
				}
				HierarchyBreadCrumbs.Add(record);

				CurrentHierarchy.Clear();
				// The contents-root entry is listed in the path except when the root itself was
				// clicked. Its children are shown below the path in either case.
				if (record.HierarchyID != SearchResultItem.GetContentsGroupId(CountryType)) {
					CurrentHierarchy.AddRange(HierarchyBreadCrumbs);
				}
				else {
					CurrentHierarchy.AddRange(HierarchyBreadCrumbs.Where(h => h.HierarchyID != SearchResultItem.GetContentsGroupId(CountryType)));
				}

				GetItemHierarchyByParentAsync(record.HierarchyID, children => {
					// The root ID is taken out of the children so the root is never offered as its
					// own child.
					children.RemoveAll(h => h.HierarchyID == SearchResultItem.GetContentsGroupId(CountryType));
					BeginInvoke(() => {
						CurrentHierarchy.AddRange(GetSortedHierarchy(children));
						ClearCurrentFeatures();
						OnPropertyChangedForVisibilityProperties();
						if (CurrentType != null) {
							// if the new description matches the search text (so that we know the user changed the category and didn't
							// change the description), and the new category, selector are different from the old, perform a "re-classify;"
							// which entails changing the Category, Selector of the selected item

							InventoryGridRow selectedItem = SelectedItemProvider.GetSelectedItem();
							if (IsInReplaceMode && selectedItem != null) {
								// Re-classifies only for a search with no query, or when the row's
								// description still equals the query text, which shows that the
								// user changed the type and not the description.
								if (searchQuery == null || selectedItem.Description == searchQuery.SearchOptions.SearchString) {
									// NOTE: we've got to preserve the dept of the setitem through the change of type
									string dept = HierarchyBreadCrumbs.Where(h => h.Type == MILHierarchyRecAdapter.HeirarchyType.Department).Select(h => h.MILHierarchyRec.Cat).SingleOrDefault();
									string type = CurrentType.MILHierarchyRec.Cat;

									selectedItem.BeginEdit();
									selectedItem.Category = dept; // include it because changing department causes current type to become ""
									// The new selector is built from the department, the type's
									// Cat, and the row's own description and unit cost.
									selectedItem.Selector = new SelectorInfo(dept, type, selectedItem.Description, selectedItem.UnitCost);
									selectedItem.EndEdit(null, true, true);
								}
							}
						}
						// The search runs at the clicked level. onComplete is passed on, so it
						// runs only after that search ends.
						SearchOptions.CurrentHierarchyLevel = record.HierarchyID;

						Action done = onComplete;

						SearchCommandExecuteAsync(searchQuery, false, done);
					});
				});
			});
		}

		private IEnumerable<MILHierarchyRecAdapter> GetSortedHierarchy([NotNull] IEnumerable<MILHierarchyRec> records) {
			// Sorted by hierarchy score, with ties broken by name.
			return records.Select(h => new MILHierarchyRecAdapter(h, CountryType))
				.OrderBy(h => h.HierarchySortScore)
				.ThenBy(h => h.Name);
		}
		#endregion hierarchy & drill-down

		#region feature filters
		[NotNull]
		public RelayCommand<FeatureInfoAdapter> ApplyFeatureFilterCommand { get; private set; }

		public void ApplyFeatureFilterCommandExecute([NotNull] FeatureInfoAdapter features) {
			ApplyFeatureFilterCommandExecuteAsync(features);
		}
		/// <summary>
		/// Replaces every filter of this feature with the values now selected in it. For example,
		/// Color had Red, and the user picks Blue and Green: the Color filters become Blue and
		/// Green. Picking nothing removes the feature's filters.
		/// </summary>
		public void ApplyFeatureFilterCommandExecuteAsync([NotNull] FeatureInfoAdapter features, [CanBeNull] Action onComplete = null) {
			FeatureFilters.RemoveAll(f => f.Description == features.Description);
			FeatureFilters.AddRange(features.SortedFeatures.Where(f => f.IsSelected).Select(f => new FeatureSearchOptions.FeatureFilterTuple(features.Description, f.Value)));

			SearchCommandExecuteAsync(null, ShowTopItems, onComplete);
		}

		[NotNull]
		public RelayCommand<FeatureInfoAdapter> ResetFeatureFilterCommand { get; private set; }

		public void ResetFeatureFilterCommandExecute([NotNull] FeatureInfoAdapter features) {
			ResetFeatureFilterCommandExecuteAsync(features);
		}
		public void ResetFeatureFilterCommandExecuteAsync([NotNull] FeatureInfoAdapter features, [CanBeNull] Action onComplete = null) {
			FeatureFilters.RemoveAll(f => f.Description == features.Description);

			// After removing the feature's filters, top types are extracted again only if some are
			// currently shown.
			SearchCommandExecuteAsync(null, TopItemTypes.Count > 0, onComplete);
		}

		[NotNull]
		public RelayCommand<RadButton> CancelFeatureFilterCommand { get; private set; }

		public void CancelFeatureFilterCommandExecute(RadButton sender) {
			// Resets the checkboxes to the filters already applied, which drops any ticks that
			// were not applied, then asks the view to close the dropdown.
			SynchronizeCurrentFeaturesIsCheckedWithFeatureFilters();
			OnCloseFeatureFilerDropdown(sender);
		}
		#endregion feature filters

		#region original search & manual search terms
		[NotNull]
		public RelayCommand ShowOriginalSearchCommand { get; private set; }

		public void ShowOriginalSearchCommandExecute() {
			ShowOriginalSearchCommandExecuteAsync();
		}

		[NotNull]
		public RelayCommand<UIElement> ClearModelNumberCommand { get; private set; }

		[NotNull]
		public RelayCommand<UIElement> ClearPriceRangeCommand { get; private set; }

		public void ClearModelNumberCommandExecute([CanBeNull] UIElement focusElement) {
			// Empty string, not null: GetSearchStringPlusModelNumber then uses "" in place of any
			// model found in the text and so adds no model, whereas null would let that model
			// through.
			ModelNumber = String.Empty;

			SearchCommandExecute(focusElement);
		}

		public void ClearPriceRangeCommandExecute([CanBeNull] UIElement focusElement) {
			// A new empty range; the apply that follows cleans up the old one through the setter.
			PriceRange = new PriceRangeViewModel();

			ApplyPriceRangeCommandExecute(focusElement);
		}

		public void ShowOriginalSearchCommandExecuteAsync([CanBeNull] Action onComplete = null) {
			// Steps back to the state saved by the last FindItemsOfLikeKindAndQuality. With
			// nothing saved, it clears the original item and starts from fresh options built from
			// the estimate settings.
			if (_stack.Count > 0) {
				Tuple<SearchResultItem, FeatureSearchOptions> tup = _stack.Pop();

				OriginalItem = tup.Item1;
				this.SearchOptions = tup.Item2;
			}
			else {
				OriginalItem = null;
				SearchOptions = new FeatureSearchOptions {
					CountryType = CountryType,
					ShowOnlyActive = _estData.Xm8State.UserSettings.ShowOnlyActiveItems,
					ProfileCode = _estData.Info.ProfileCode
				};
			}

			// Always extracts top types, since the restored state may have no current type.
			SearchCommandExecuteAsync(null, true, onComplete);
		}
		#endregion original search & manual search terms
		#region reset & complex search (all-or-nothing)
		/// <summary>
		/// Entry for searches that come through the provider. OriginalItem is cleared unless an
		/// Apply asked for it to be kept, and the first search also performs the one-time reset.
		/// The selected row may then set the starting hierarchy before the search runs.
		/// </summary>
		private void BeginNewSearchAsync([CanBeNull] SearchQuery searchQuery = null, [CanBeNull] Action onComplete = null) {
			if (!_preserveOriginalItemOnSearch) {
				OriginalItem = null;
			}
			_preserveOriginalItemOnSearch = false;

			AsyncTask.Begin()
				.If(() => !_initialResetHasBeenPerformed, completer => ResetAsync(false, completer.CompleteTask))
				.Next(completer => {
					// Starts at level 0 unless the selected row narrows it below.
					SearchOptions.CurrentHierarchyLevel = 0;

					InventoryGridRow selectedItem = SelectedItemProvider.GetSelectedItem();
					if (IsInReplaceMode && selectedItem != null) {
						string cat = selectedItem.Category;
						string sel = selectedItem.Selector.DisplaySelector;
						// The row's hierarchy is used only when its category and selector are not
						// USR and MISC and the search text still equals the row's description.
						if ((cat != "USR" || sel != "MISC") && SearchTextProvider.SearchText == selectedItem.Description) {
							// starting with a certain hierarchy
							GetItemHierarchyByCatSelOrDefaultAsync(cat, sel, rec => {
								// A record with HierarchyID 0 is treated the same as no record.
								if (rec != null && rec.HierarchyID != 0) {
									MILHierarchyRecAdapter type = new MILHierarchyRecAdapter(rec, CountryType);
									// A Type level goes through
									// SetCategoryAndSelectorCommandExecuteAsync, which builds the
									// breadcrumbs and searches. Department and category levels
									// only set the hierarchy level and search with top types.
									if (type.Type == MILHierarchyRecAdapter.HeirarchyType.Type) {
										ItemTypeViewModel itemType = new ItemTypeViewModel{
											Category = cat,
											Selector = sel,
											Description = rec.Name,
											TypeID = rec.HierarchyID
										};

										SetCategoryAndSelectorCommandExecuteAsync(searchQuery, itemType, onComplete);
									}
									else {
										// hierarchy or dept
										SearchOptions.CurrentHierarchyLevel = type.HierarchyID;

										SearchCommandExecuteAsync(searchQuery, true, onComplete);
									}
								}
								else {
									SearchCommandExecuteAsync(searchQuery, true, onComplete);
								}
							});
						}
						else {
							SearchCommandExecuteAsync(searchQuery, true, onComplete);
						}
					}
					else {
						// we should never get here because IsInReplaceMode should never be
						// false, but don't risk it, just in case
						SearchCommandExecuteAsync(searchQuery, true, onComplete);
					}
				})
				.Start();
		}

		/// <summary>
		/// Clears every refine choice and rebuilds the search options on the dispatcher thread.
		/// With fillHierarchy, it also loads the root and its children before calling onComplete;
		/// otherwise onComplete runs straight away.
		/// </summary>
		public void ResetAsync(bool fillHierarchy = false, [CanBeNull] Action onComplete = null) {
			BeginInvoke(() => {
				// After the null, the FeatureFilters getter creates a new empty list, and that
				// same list goes into the new SearchOptions below, so later edits to
				// FeatureFilters also change the options.
				FeatureFilters = null;
				OriginalItem = null;
				// With null this only prunes the breadcrumbs and raises the visibility properties;
				// it starts no search.
				SetCurrentTypeAsync((MILHierarchyRecAdapter)null, null);
				TopItemTypes.Clear();
				ClearCurrentFeatures();
				HierarchyBreadCrumbs.Clear();
				CurrentHierarchy.Clear();
				ModelNumber = null;
				PriceRange = new PriceRangeViewModel();
				PriceRanges.Clear();

				string searchText = SearchTextProvider.SearchText;

				SearchOptions = new FeatureSearchOptions {
					FeatureFilters = FeatureFilters,
					BeginPriceRange = PriceRange.LowPrice.GetValueOrDefault(),
					EndPriceRange = PriceRange.HighPrice.GetValueOrDefault(),
					MatchByBrand = null,
					MatchByBrandFamily = true,
					CountryType = CountryType,
					ShowOnlyActive = _estData.Xm8State.UserSettings.ShowOnlyActiveItems,
					ProfileCode = _estData.Info.ProfileCode
				};

				// Fills ModelNumber from the model split out of the current search text, when
				// there is one.
				if (!String.IsNullOrEmpty(searchText)) {
					string model;
					IDbUtils.SplitOutModel(searchText, out model);
					if (!String.IsNullOrEmpty(model)) {
						ModelNumber = model;
					}
				}

				// Marked before the hierarchy loads, so a BeginNewSearchAsync started meanwhile
				// does not reset again.
				_initialResetHasBeenPerformed = true;
				if (fillHierarchy) {
					decimal contentsId = SearchResultItem.GetContentsGroupId(CountryType);
					// Puts the root in the breadcrumbs and its sorted children, without the root
					// itself, into CurrentHierarchy. SetCurrentTypeAsync with null then prunes to
					// the root and calls onComplete.
					GetItemHierarchyByIDAsync(contentsId, rec => {
						if (rec != null) {
							HierarchyBreadCrumbs.Add(new MILHierarchyRecAdapter(rec, CountryType));
						}
						GetItemHierarchyByParentAsync(SearchResultItem.GetContentsGroupId(CountryType), recs => {
							BeginInvoke(() => {
								CurrentHierarchy.AddRange(GetSortedHierarchy(recs));
								MILHierarchyRecAdapter item = CurrentHierarchy.FirstOrDefault(h => h.HierarchyID == SearchResultItem.GetContentsGroupId(CountryType));
								if (item != null) {
									CurrentHierarchy.Remove(item);
								}
								SetCurrentTypeAsync(null, onComplete);
							});
						});
					});
				}
				else {
					onComplete.RunAction();
				}
			});
		}
		#endregion reset & complex search (all-or-nothing)

		#region extract top types
		private void ClearCurrentFeatures() {
			// Each adapter is cleaned up before the collection is emptied.
			foreach (FeatureInfoAdapter feature in CurrentFeatures) {
				feature.Cleanup();
			}
			CurrentFeatures.Clear();
		}

		/// <summary>
		/// Fills TopItemTypes from the results when no type is chosen; with a type chosen it only
		/// clears them. Distinct category and selector pairs are taken in result order, with the
		/// selector's '+' and '-' trimmed, up to 5. For example, (APL, REF+), (APL, REF-) and (TV,
		/// LCD) give "APL,REF" and "TV,LCD". Each pair is then looked up, and pairs with no named
		/// record are dropped.
		/// </summary>
		private void ExtractTopTypesAsync([NotNull] IEnumerable<SearchResultItem> searchResults, [CanBeNull] Action onComplete = null) {
			if (CurrentType != null) {
				BeginInvoke(() => {
					TopItemTypes.Clear();
					onComplete.RunAction();
				});
				return;
			}
			RunOnBackgroundThread(() => {
				SearchResultItem[] items = searchResults.ToArray();
				var catSel = items.Where(item => !String.IsNullOrEmpty(item.Category) && !String.IsNullOrEmpty(item.Selector))
					.Select(item => new {
						item,
						catsel = String.Join(",", new[] { item.Category, item.Selector.Trim('+', '-') })
					})
					.Select(a => a.catsel)
					.Distinct()
					.Take(5)
					.Select(catsel => new {
						catsel,
						cat = catsel.Split(',')[0]
					})
					.Select(a => new {
						a,
						sel = a.catsel.Split(',')[1]
					})
					.Select(a => new {
						Category = a.a.cat,
						Selector = a.sel
					});
				List<ItemTypeViewModel> itemTypes = new List<ItemTypeViewModel>();
				AsyncTask.Begin()
					.ForEach(catSel.Take(5).ToList(), (catsel, completer) => {
						GetItemHierarchyByCatSelOrDefaultAsync(catsel.Category,
																			 catsel.Selector,
																			 rec => {
																				 if (rec != null && !String.IsNullOrEmpty(rec.Name)) {
																					 itemTypes.Add(new ItemTypeViewModel {
																						 Category = catsel.Category,
																						 Selector = catsel.Selector,
																						 Description = rec.Name,
																						 TypeID = rec.HierarchyID
																					 });
																				 }
																				 completer.Continue();
																			 });
					})
					.Next(completer => {
						// Entries with the same description are merged, then the
						// show-all-departments entry with the root ID is appended, which gives at
						// most six entries.
						List<ItemTypeViewModel> top5 = itemTypes.Distinct(ItemTypeViewModel.CompareByDescription).ToList();
						top5.Add(new ItemTypeViewModel {
							TypeID = SearchResultItem.GetContentsGroupId(CountryType),
							Description = RS.SHOW_ALL_DEPARTMENTS,
							AllDepts = true
						});
						BeginInvoke(() => {
							TopItemTypes.Clear();
							TopItemTypes.AddRange(top5);
							OnPropertyChangedForVisibilityProperties();
							onComplete.RunAction();
						});
					})
					.Start();
			});
		}

		public void SetCurrentTypeAsync([CanBeNull] MILHierarchyRecAdapter value, [CanBeNull] Action onComplete) {
			SetCurrentTypeAsync(null, value, onComplete);
		}
		/// <summary>
		/// Sets the current type by rebuilding the breadcrumbs from value up to the root, then
		/// searches at value's level through SetHierarchyCommandExecuteAsync. With null it keeps
		/// only the root entry, raises the visibility properties and calls onComplete without
		/// searching.
		/// </summary>
		public void SetCurrentTypeAsync([CanBeNull] SearchQuery searchQuery, [CanBeNull] MILHierarchyRecAdapter value, [CanBeNull] Action onComplete) {
			if (value == null) {
				HierarchyBreadCrumbs.RemoveAll(h => h.HierarchyID != SearchResultItem.GetContentsGroupId(CountryType));
				OnPropertyChangedForVisibilityProperties();
				onComplete.RunAction();
				return;
			}
			// We're simulating a do-while loop; you have to get the parent of the current type before you're endlessly doing the same type.
			Stack<MILHierarchyRecAdapter> hierarchy = new Stack<MILHierarchyRecAdapter>();
			// Example: type T under category C, under department D, under root R. The pushes are
			// T, C, D, R; the loop stops at R, and the pops give breadcrumbs R, D, C, T. If value
			// is the root, the loop never runs and the breadcrumbs become [R].
			hierarchy.Push(value);
			MILHierarchyRecAdapter cur = value;
			AsyncTask.Begin()
				.While(() => cur.HierarchyID != SearchResultItem.GetContentsGroupId(CountryType), completer => {
					GetItemHierarchyByIDAsync(cur.ParentID, rec => {
						// Each parent record is wrapped and pushed, and the loop test then checks
						// it against the root ID.
						cur = new MILHierarchyRecAdapter(rec, CountryType);
						hierarchy.Push(cur);
						completer.Continue();
					});
				}).Next(completer => {
					HierarchyBreadCrumbs.Clear();
					while (hierarchy.Count > 0) {
						HierarchyBreadCrumbs.Add(hierarchy.Pop());
					}
					BeginInvoke(() => {
						TopItemTypes.Clear();
						OnPropertyChangedForVisibilityProperties();
						lock(_hierarchyBreadCrumbs){
							int index = HierarchyBreadCrumbs.Count - 1;
							if (index >= 0 && index < HierarchyBreadCrumbs.Count) {
								// The last breadcrumb is value itself, so the hierarchy step
								// truncates and appends it and then runs the search.
								SetHierarchyCommandExecuteAsync(searchQuery, HierarchyBreadCrumbs[index], onComplete);
							}
							else {
								onComplete.RunAction();
							}
						}
					});
				}).Start();
		}
		#endregion extract top types
		#endregion reset & complex search (all-or-nothing)
		#region caching
		private static LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec> HierarchyByIdCache {
			get {
				// Created on first use with room for 50 entries; the setter lets ClearCaches drop
				// the instance.
				return _hierarchyByIdCache ?? (_hierarchyByIdCache = new LRUCache<Tuple<decimal, CountryType>, MILHierarchyRec>(50));
			}
			set {
				_hierarchyByIdCache = value;
			}
		}
		private static LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>> HierarchyByParentIdCache {
			get {
				return _hierarchyByParentIdCache ?? (_hierarchyByParentIdCache = new LRUCache<Tuple<decimal, CountryType>, List<MILHierarchyRec>>(50));
			}
			set {
				_hierarchyByParentIdCache = value;
			}
		}
		private static LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec> HierarchyByCatSelCache {
			get {
				return _hierarchyByCatSelCache ?? (_hierarchyByCatSelCache = new LRUCache<Tuple<string, string, CountryType>, MILHierarchyRec>(50));
			}
			set {
				_hierarchyByCatSelCache = value;
			}
		}
		private static LRUCache<Tuple<string, string, CountryType>, FeatureInfos> FeatureInfosByCatSelCache {
			get {
				return _featureInfosByCatSelCache ?? (_featureInfosByCatSelCache = new LRUCache<Tuple<string, string, CountryType>, FeatureInfos>(50));
			}
			set {
				_featureInfosByCatSelCache = value;
			}
		}

		/// <summary>
		/// Clears all four shared caches, plus the provider and processor caches, then nulls the
		/// fields so new caches are created only on next use. Because the caches are static, this
		/// affects every instance.
		/// </summary>
		public static void ClearCaches() {
			HierarchyByIdCache.Clear();
			HierarchyByParentIdCache.Clear();
			HierarchyByCatSelCache.Clear();
			FeatureInfosByCatSelCache.Clear();

			Ixrerio.Busi.Search.XactContentsSearchProvider.ClearCacheStatic();
			XactContentsSearchProcessor.ClearCache();

			// set all to null, rather than making them allocate now
			HierarchyByIdCache = null;
			HierarchyByParentIdCache = null;
			HierarchyByCatSelCache = null;
			FeatureInfosByCatSelCache = null;
		}
		#endregion caching
		#region non-keyed data
		private void GetItemHierarchyByIDAsync(decimal itemID, Action<MILHierarchyRec> onComplete) {
			Tuple<decimal, CountryType> key = new Tuple<decimal, CountryType>(itemID, CountryType);
			MILHierarchyRec rec;
			// A cache hit calls onComplete right away on the caller's thread. A miss calls it from
			// the searcher's callback after the record has been cached as returned.
			if (HierarchyByIdCache.TryGetValue(key, out rec)) {
				onComplete.RunAction(rec);
			}
			else {
				_searcher.GetItemHierarchyByIDAsync(itemID, (newRec) => {
					HierarchyByIdCache.Add(key, newRec);
					onComplete.RunAction(newRec);
				});
			}
		}

		private void GetItemHierarchyByParentAsync(decimal parentID, Action<List<MILHierarchyRec>> onComplete) {
			Tuple<decimal, CountryType> key = new Tuple<decimal, CountryType>(parentID, CountryType);
			List<MILHierarchyRec> children;
			// Same pattern, keyed by parent ID, caching the list of children.
			if (HierarchyByParentIdCache.TryGetValue(key, out children)) {
				onComplete.RunAction(children);
			}
			else {
				_searcher.GetItemHierarchyByParentAsync(parentID, (kids) => {
					HierarchyByParentIdCache.Add(key, kids);
					onComplete.RunAction(kids);
				});
			}
		}

		private void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> onComplete) {
			// Supplies this instance's searcher and country to the shared static lookup.
			GetItemHierarchyByCatSelAsync(_searcher, category, selector, CountryType, onComplete);
		}
		#endregion non-keyed data
		#region keyed data
		/// <summary>
		/// Static so other code can share the category and selector cache without an instance; the
		/// key is category, selector and country.
		/// </summary>
		public static void GetItemHierarchyByCatSelAsync(IMILSearch searcher, string category, string selector, CountryType countryType, Action<MILHierarchyRec> onComplete) {
			Tuple<string, string, CountryType> key = new Tuple<string, string, CountryType>(category, selector, countryType);
			MILHierarchyRec rec;
			if (HierarchyByCatSelCache.TryGetValue(key, out rec)) {
				onComplete.RunAction(rec);
			}
			else {
				searcher.GetItemHierarchyByCatSelAsync(category, selector, (newRec) => {
					HierarchyByCatSelCache.Add(key, newRec);
					onComplete.RunAction(newRec);
				});
			}
		}

		/// <summary>
		/// Finds the hierarchy record by category and selector, then the features by its ID. A
		/// missing record returns null and caches nothing.
		/// </summary>
		public static void GetFeatureDataByCatSelAsync(IMILSearch searcher, string category, string selector, CountryType countryType, Action<FeatureInfos> onComplete) {
			Tuple<string, string, CountryType> key = new Tuple<string, string, CountryType>(category, selector, countryType);
			FeatureInfos features;
			if (FeatureInfosByCatSelCache.TryGetValue(key, out features)) {
				onComplete.RunAction(features);
			}
			else {
				GetItemHierarchyByCatSelAsync(searcher, category, selector, countryType, (rec) => {
					if (rec == null) {
						onComplete.RunAction(null);
						return;
					}
					searcher.GetFeatureDataByTypeIDAsync(rec.HierarchyID, infos => {
						FeatureInfosByCatSelCache.Add(key, infos);
						onComplete.RunAction(infos);
					});
				});
			}
		}

		private void DoMILFeatureSearchAsync(FeatureSearchOptions searchOptions, [CanBeNull] SearchResultItem originalItem, Action<MILSearchResult> onComplete, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.GreaterThanOrEqualToSuspended) {
			// The key holds only category, selector and search string; price range and feature
			// filters are not part of it.
			Tuple<string, string, string> key = new Tuple<string, string, string>(searchOptions.SearchCategory, searchOptions.SearchSelector, searchOptions.SearchString);
			bool shouldCheckCache = ShouldCheckCache(searchOptions, originalItem);
			if (shouldCheckCache) {
				MILSearchResult result;
				if (XactContentsSearchProvider.TryGetFromCache(key, out result)) {
					onComplete.RunAction(result);
					return;
				}
			}

			_searcher.DoMILFeatureSearchAsync(searchOptions, (result) => {
				// Only results with at least one item are cached, so an empty result is fetched
				// again next time.
				if (shouldCheckCache && result.SearchResults.Count > 0) {
					XactContentsSearchProvider.AddToCache(key, result);
				}
				onComplete.RunAction(result);
			}, countSearchResults, status);
		}
		#endregion keyed data

		/// <summary>
		/// Price groups are worked out from a copy of the results on the calling thread. On the
		/// dispatcher, each group becomes a range from its first two numbers. Top types are
		/// extracted only when no type is chosen and the caller asked for it; otherwise onComplete
		/// runs at once.
		/// </summary>
		private void SetSearchResultsAsync([NotNull] SearchResultItems searchResults, bool extractTopTypes, [CanBeNull] Action onComplete) {
			var containerResults = searchResults.ToList();
			var refineOptions = RefinedSearchOptions.GetRefinedSearchOptions(containerResults);

			BeginInvoke(() => {
				SearchResults = searchResults;
				PriceRanges.Clear();
				for (int ii = 0; ii < refineOptions.PriceGroupCount; ++ii) {
					int[] priceGroup = refineOptions.GetPriceGroupAt(ii);
					PriceRanges.Add(new PriceRangeViewModel(priceGroup[0], priceGroup[1]));
				}

				if (CurrentType == null) {
					if (extractTopTypes) {
						ExtractTopTypesAsync(SearchResults, onComplete);
						return;
					}
				}
				onComplete.RunAction();
			});
		}

		private static void RunOnBackgroundThread([NotNull] Action action) {
			// Runs the action on a thread-pool thread; nothing waits for it.
			ThreadPool.QueueUserWorkItem((obj) => action());
		}

		/// <summary>
		/// Shows the feature refinements. The brand_family entry is first taken out of features and
		/// turned into a count, features with an empty description are skipped, and the checkboxes
		/// are then matched to the applied filters.
		/// </summary>
		private void SetFeaturesAsync([NotNull] FeatureInfos features, bool showEmptyFeatureValues, Action onComplete) {
			BeginInvoke(() => {
				CurrentFeatureInfos = features;
				SetMatchInactiveByBrandCount(CurrentFeatureInfos);

				IEnumerable<FeatureInfoAdapter> featureInfos = features.Where(f => !String.IsNullOrEmpty(f.Description)).Select(f => new FeatureInfoAdapter(f, showEmptyFeatureValues, GetSortType(f.Description)));

				ClearCurrentFeatures();
				CurrentFeatures.AddRange(featureInfos);

				SynchronizeCurrentFeaturesIsCheckedWithFeatureFilters();
				OnPropertyChangedForVisibilityProperties();
				onComplete.RunAction();
			});
		}

		private void SetMatchInactiveByBrandCount([NotNull] FeatureInfos features) {
			// Looks for a feature and a value that are both named brand_family. The count is taken
			// from the value when it exists, and once the feature is found it is removed from the
			// collection, which is the same object now held in CurrentFeatureInfos.
			var fi = features.FirstOrDefault(f => f.Description == "brand_family");
			if (fi == null) {
				return;
			}
			var fv = fi.Values.FirstOrDefault(f => f.Value == "brand_family");
			if (fv != null) {
				MatchInactiveByBrandResultsCount = fv.FeatureCount;
			}
			features.Remove(fi);
		}

		private static FeatureSortType GetSortType([NotNull] string description) {
			// Brand and vendor values sort alphabetically; every other feature sorts by score.
			return (description == RS.RSP_BRAND || description == RS.RSP_VENDOR)
					   ? FeatureSortType.Alphabetical
					   : FeatureSortType.Score;
		}

		/// <summary>
		/// Makes the checkboxes match FeatureFilters: every value is first cleared, then each value
		/// named by a filter is ticked.
		/// </summary>
		private void SynchronizeCurrentFeaturesIsCheckedWithFeatureFilters() {
			var selectedVals = from feature in CurrentFeatures
							   from featureVal in feature.SortedFeatures
							   select featureVal;
			selectedVals.ToList().ForEach(f => f.IsSelected = false);
			var deselectedVals =
				from filter in FeatureFilters
				from feature in CurrentFeatures
				from featureVal in feature.SortedFeatures
				where feature.Description == filter.Description && featureVal.Value == filter.Value
				select featureVal;
			deselectedVals.ToList().ForEach(f => f.IsSelected = true);
			// A filter whose value is no longer among its feature's values gets a ticked value
			// added, so the filter stays visible and can be removed.
			var filtersToRemove = from filter in FeatureFilters
								  from feature in CurrentFeatures
								  where
									filter.Description == feature.Description &&
									!feature.SortedFeatures.Any(f => f.Value == filter.Value)
								  select filter;
			foreach (var filter in filtersToRemove) {
				FeatureInfoAdapter feature = CurrentFeatures.FirstOrDefault(f => f.Description == filter.Description);
				if (feature != null) {
					FeatureValue fv = new FeatureValue {
						Value = filter.Value
					};
					FeatureValueAdapter fva = new FeatureValueAdapter(fv) { IsSelected = true };
					feature.SortedFeatures.Add(fva);
				}
			}

			// Filters for features that are not in the current list at all are dropped from
			// FeatureFilters.
			IEnumerable<FeatureSearchOptions.FeatureFilterTuple> applicableFilters = from filter in FeatureFilters
																					 where
																					   CurrentFeatures.All(f => f.Description != filter.Description)
																					 select filter;
			foreach (var filter in applicableFilters.ToList()) {
				FeatureFilters.Remove(filter);
			}

			// Moves the Brand feature to the top of the list.
			FeatureInfoAdapter brandsFeature = CurrentFeatures.FirstOrDefault(f => f.Description == "Brand");
			if (brandsFeature != null) {
				CurrentFeatures.Remove(brandsFeature);
				CurrentFeatures.Insert(0, brandsFeature);
			}
		}
		#endregion 'find items of like kind and quality'
		#region 'find items of like kind and quality'

		/// <summary>
		/// Saves the current item and options for the back step, makes item the new original item
		/// (which resets brand matching), then sets the current type from the item's category and
		/// selector, which searches. If no hierarchy record matches, the breadcrumbs are only
		/// pruned and no search runs.
		/// </summary>
		public void FindItemsOfLikeKindAndQuality([NotNull] SearchResultItem item) {
			_stack.Push(new Tuple<SearchResultItem, FeatureSearchOptions>(OriginalItem, SearchOptions));
			
			OriginalItem = item;

			GetItemHierarchyByCatSelAsync(item.Category, item.Selector, (rec) => {
				if (rec != null) {
					SetCurrentTypeAsync(null, new MILHierarchyRecAdapter(rec, CountryType), null);
				}
				else {
					SetCurrentTypeAsync(null, null, null);
				}
			});
		}
		#endregion 'find items of like kind and quality'
		#endregion public methods

		#region internal methods
		/// <summary>
		/// Queues the action on the dispatcher when called from another thread. Otherwise it runs
		/// inline, so with no Dispatcher everything runs synchronously on the caller's thread.
		/// </summary>
		private void BeginInvoke([NotNull] Action action) {
			if ((Dispatcher != null) && !Dispatcher.CheckAccess()) {
				Dispatcher.BeginInvoke(action);
			} else {
				action();
			}
		}

		[CanBeNull]
		private string GetSearchStringPlusModelNumber([CanBeNull] string searchString) {
			if (searchString == null) {
				return null;
			}
			string model;
			var description = IDbUtils.SplitOutModel(searchString, out model);
			if (ModelNumber != null) {
				model = ModelNumber;
			}
			if (!String.IsNullOrEmpty(model)) {
				return String.Format("{0}#:'{1}'", description, model);
			}
			else {
				return description;
			}
		}

		/// <summary>
		/// Raises every property that decides which panels show; call it after any change to the
		/// tab, the breadcrumbs, the top types or the features.
		/// </summary>
		private void OnPropertyChangedForVisibilityProperties() {
			BeginInvokeRaisePropertyChanged("ShowDrillDown");
			BeginInvokeRaisePropertyChanged("ShowTopItems");
			BeginInvokeRaisePropertyChanged("CurrentType");
			BeginInvokeRaisePropertyChanged("ShowRefineBySearchUnavailable");
			BeginInvokeRaisePropertyChanged("HasCurrentType");
			BeginInvokeRaisePropertyChanged("ShowFeatureList");
			BeginInvokeRaisePropertyChanged("ShowPriceRanges");
			BeginInvokeRaisePropertyChanged("ShowMatchInactiveItemsByBrand");
		}

		private void GetItemHierarchyByCatSelOrDefaultAsync([CanBeNull] string cat, [CanBeNull] string sel, [CanBeNull] Action<MILHierarchyRec> onComplete) {
			// An empty category gives null without a lookup.
			if (String.IsNullOrEmpty(cat)) {
				onComplete.RunAction(null);
			}
			else {
				GetItemHierarchyByCatSelAsync(cat, sel, onComplete);
			}
		}

		#region events
		private void OnCloseFeatureFilerDropdown(RadButton sender) {
			var action = CloseFeatureFilterDropdown;
			if (action != null) {
				action(sender);
			}
		}

		private void OnSearchBeginning() {
			var evt = SearchBeginning;
			if (evt != null) {
				evt(this, EventArgs.Empty);
			}
		}

		private void OnSearchComplete() {
			var evt = SearchComplete;
			if (evt != null) {
				evt(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Registered with the provider by RefreshActions. Queries the UI does not show take the
		/// background path even during a search. Shown queries are dropped while a search runs, and
		/// a selection change resets before starting the new search.
		/// </summary>
		private void XactContentsSearchProviderOnXactContentsDoSearch([NotNull] SearchQuery searchQuery) {
			if (!searchQuery.IsShownByUI) {
				// background feature search
				DoBackgroundFeatureSearch(searchQuery);
				return;
			}

			if (IsSearchInProgress) {
				return;
			}

			if (searchQuery.IsSelectionChange) {
				ResetAsync(false, () => BeginNewSearchAsync(searchQuery));
			}
			else {
				BeginNewSearchAsync(searchQuery);
			}
		}

		public override void Cleanup() {
			// The static caches are cleared, so this affects every instance. Handlers are removed
			// before _estData is nulled, because CleanUpActions passes _estData to the provider.
			base.Cleanup();

			ClearCaches();
			CleanUpActions();

			_priceRanges = null;
			_topItemTypes = null;
			_curHierarchy = null;
			_curFeatures = null;
			_hierarchyBreadCrumbs = null;
			_searcher = null;
			_focusElement = null;
			_estData = null;

			// Going through the setter cleans up the current price range.
			PriceRange = null;
			OriginalItem = null;
			SearchResults = null;
			CurrentFeatureInfos = null;
			FeatureFilters = null;
			ModelNumber = null;

			SearchCommand = null;
			ApplyPriceRangeCommand = null;
			SetCategoryAndSelectorCommand = null;
			SetPriceRangeCommand = null;
			SetHierarchyCommand = null;
			ApplyFeatureFilterCommand = null;
			ResetFeatureFilterCommand = null;
			CancelFeatureFilterCommand = null;
			ShowOriginalSearchCommand = null;
			ClearModelNumberCommand = null;
			ClearPriceRangeCommand = null;
		}

		public void RefreshActions() {
			if (!_actionsAdded) {
				// Registers the search handler for this estimate and subscribes to connection and
				// price-range requests; _actionsAdded keeps a repeated call from subscribing
				// twice.
				XactContentsSearchProvider.RegisterSearchHandler(_estData, XactContentsSearchProviderOnXactContentsDoSearch);

				InternetConnection.Current.StatusChanged += InternetConnectionOnStatusChanged;
				SearchTextProvider.GetPriceRange += OnPriceRangeRequested;

				_actionsAdded = true;
			}
		}

		public void CleanUpActions() {
			if (_actionsAdded) {
				InternetConnection.Current.StatusChanged -= InternetConnectionOnStatusChanged;
				XactContentsSearchProvider.RemoveSearchHandler(_estData);
				SearchTextProvider.GetPriceRange -= OnPriceRangeRequested;

				_actionsAdded = false;
			}
		}

		private PriceRangeViewModel OnPriceRangeRequested() {
			// Returns a new object, so the caller does not hold this view model's range.
			return new PriceRangeViewModel(PriceRange.LowPrice, PriceRange.HighPrice);
		}

		private void InternetConnectionOnStatusChanged(bool isConnected) {
			// The connection state feeds ShowFeatureList and ShowRefineBySearchUnavailable.
			OnPropertyChangedForVisibilityProperties();
		}
		#endregion events

		/// <summary>
		/// Must run before any search or reset, since those read SelectedItemProvider and
		/// SearchTextProvider. onComplete runs after the searcher's feature check, and the check's
		/// result is ignored.
		/// </summary>
		public void InitializeAsync([NotNull] VelroFenContentsSelectedItemProvider selectedItemProvider, ISearchTextProvider searchTextProvider, [CanBeNull] Action onComplete = null) {
			SelectedItemProvider = selectedItemProvider;
			SearchTextProvider = searchTextProvider;

			_searcher.CheckHasRequiredFeaturesAsync(0, (b) => onComplete.RunAction());
		}
		#endregion internal methods

		#region RelayCommand
		/// <summary>
		/// Turns the parameter into T with as, so a parameter of another type arrives as null.
		/// CanExecute is always true and CanExecuteChanged ignores subscribers.
		/// </summary>
		public class RelayCommand<T> : ICommand where T : class {
			#region private members
			[CanBeNull]
			private readonly Action<T> _execute;
			#endregion private members

			#region constructor
			public RelayCommand([CanBeNull] Action<T> execute) {
				_execute = execute;
			}
			#endregion constructor

			#region Implementation of ICommand
			public void Execute(object parameter) {
				_execute.RunAction(parameter as T);
			}

			public bool CanExecute(object parameter) { return true; }

			public event EventHandler CanExecuteChanged {
				add { }
				remove { }
			}
			#endregion Implementation of ICommand
		}

		/// <summary>
		/// Ignores the command parameter and always reports that it can execute.
		/// </summary>
		public class RelayCommand : ICommand {
			#region private members
			[CanBeNull]
			private readonly Action _execute;
			#endregion private members

			#region constructor
			public RelayCommand([CanBeNull] Action execute) {
				_execute = execute;
			}
			#endregion constructor

			#region Implementation of ICommand
			public void Execute(object parameter) {
				_execute.RunAction();
			}

			public bool CanExecute(object parameter) { return true; }

			public event EventHandler CanExecuteChanged {
				add { }
				remove { }
			}
			#endregion Implementation of ICommand
		}
		#endregion RelayCommand
	}
}
