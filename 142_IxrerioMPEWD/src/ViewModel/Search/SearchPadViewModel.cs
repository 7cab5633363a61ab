/*
 * Runs the search pad. It owns the child view models for the home page, the search bars, the
 * breadcrumb, the auto-search and refine results, the contents results, the LANNERA results and
 * the vendor items, and Show swaps which one is presented according to a SearchPath. For each
 * navigation Show first detaches this class from the outgoing view model and then builds, reuses
 * or restores the incoming one. It then attaches handlers, sets which search bar and breadcrumb
 * are visible, and hands the path and view model to PresentContent. Clicks, selections, notes and
 * submissions from the children are relayed outward through the public Action fields and events,
 * so the host decides what happens to chosen items. The drill ids, the remembered result view
 * models per refinement level and the time of the last pane change are state shared across calls.
 * Subscriptions made in the constructor are undone in CleanUpViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys.MVVM;
using GalaSoft.MvvmLight.Messaging;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.NexTag;
using XDPL = Ixrerio.Busi.EDPL.EDPL;
using XItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using XItemActivityDoc = Ixrerio.Data.PLDoc.ItemActivityDoc;
using XAssemblyList = Ixrerio.Busi.PL.AssemblyList;
using XPriceList = Ixrerio.Busi.PL.PriceList;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	/// <summary>
	/// Receives every navigation request through Show, whether it comes from the breadcrumb, the
	/// home page, the search bars or a double-click, so this class is the only place that decides
	/// which result pane is current.
	/// </summary>
	public class SearchPadViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		#region Private Properties

		/// <summary>
		/// Property names passed to OnChange so bound views re-read the matching property.
		/// </summary>
		const string PROPERTY_NAME_WAITING_FOR_DATA = "WaitingForData";
		const string PROPERTY_NAME_CURRENT_TRANSFER_ITEM = "CurrentTransferItem";
		const string PROPERTY_NAME_VENDOR_ITEMS_HEADER_VISIBLE = "VendorItemsHeaderVisible";
		const string PROPERTY_NAME_VENDOR_ITEMS_RESULTS_VISIBLE = "VendorItemsResultsVisible";

		/// <summary>
		/// Drill selections for the MIL hierarchy. The MIL root resets them to -1, which means
		/// nothing is chosen; OnMiscItemClick relies on a negative department id for that.
		/// </summary>
		decimal _deptID;
		decimal _typeID;
		decimal _brandID;
		/// <summary>
		/// Set once in the constructor from the MIL search country. It is the starting id for the
		/// MIL drill and the group id of misc items.
		/// </summary>
		decimal _sectionID;
		bool _waitingForData;

		/// <summary>
		/// Last link passed to Show. ResetPath either replays it or replaces it with Home.
		/// </summary>
		Link _currentLink;
		/// <summary>
		/// Created on the first PLResultGrouping visit and kept for later visits.
		/// </summary>
		SearchPriceListItemsModel _searchPriceListItemsModel;
		/// <summary>
		/// The price-list items view model currently attached. AttachHandlers sets it from the new
		/// view model, which gives null when that view model is another type, and ClearHandlers
		/// nulls it after detaching.
		/// </summary>
		SearchPriceListItemsViewModel _searchPLViewModel;
		/// <summary>
		/// Contents results that arrived as a link tag on one of the result paths. It gets
		/// HandleItemDoubleClicked and comparison, unlike other contents view models, which get
		/// HandleContentsItemDoubleClicked.
		/// </summary>
		ContentsSearchResultsViewModel _searchViewModel;

		/// <summary>
		/// Rows last selected in a price-list list. LoadVendorResults turns them into component
		/// codes; the field starts empty, so a load before any selection uses no codes.
		/// </summary>
		[NotNull] IEnumerable<PriceListSearchResultRow> _selectedPLItems = Enumerable.Empty<PriceListSearchResultRow>();
		[NotNull] readonly Messenger _messenger;

		/// <summary>
		/// Last result view model seen at each refinement depth: unrefined, refined once and
		/// refined twice. A link with no Tag at that depth gets the remembered one back.
		/// </summary>
		object UnrefinedViewModel;
		object RefinedViewModel;
		object RefinedTwiceViewModel;

		/// <summary>
		/// Kept so view models created later in Show and AttachHandlers receive the same predicate
		/// that the setter pushes to existing ones.
		/// </summary>
		Func<List<SmartListRow>, bool> _shouldReplaceMenuOptionBeEnabled;

		private SearchListViewDrillModel _searchListViewDrillModel;

		/// <summary>
		/// May be null; BeginInvoke then falls back to SysAction.RunAction.
		/// </summary>
		readonly Dispatcher _dispatcher;
		/// <summary>
		/// The item that the last XC drill-down started from, unless that drill-down was Bundled.
		/// It is the reference item for comparisons and the second argument of
		/// AddMILItemsFromSearch; OnReSearch clears it.
		/// </summary>
		SearchResultItem _originalItem;
		/// <summary>
		/// Options of the link being shown. They are null on Home and are captured by drill-down
		/// callbacks at click time.
		/// </summary>
		SearchOptions _currentSearchOptions;
		/// <summary>
		/// The view model currently presented, and the one that ClearHandlers detaches on the next
		/// Show.
		/// </summary>
		object _viewModel;
		#endregion

		#region Public Properties

		[NotNull]
		readonly SearchPadModel _model;

		/// <summary>
		/// Host callbacks, each of which may be left null. The handlers below either check for null
		/// before calling or go through RunAction.
		/// </summary>
		[CanBeNull] public Action<string> ShowWebBrowser;
		[CanBeNull] public Action<string> SetVerifyPriceNote;
		[CanBeNull] public Action<string, int> AttachNoteToItem;
		[CanBeNull] public Action<SearchPath, object> PresentContent;
		[CanBeNull] public Action<List<SearchResultItem>> SubmitItemsToEntry;
		[CanBeNull] public Action<SearchResultItem> SubmitItemForReplacement;
		[CanBeNull] public Action<List<string>> SubmitPriceListItemsForEntry { get; set; }
		[CanBeNull] public Action<string> SubmitPriceListItemForReplacement { get; set; }
		[CanBeNull] public Action<ItemFeatureComparisonViewModel> CompareItemsAction { get; set; }

		/// <summary>
		/// Write-only. It reaches the three view models that exist when it is set and is stored for
		/// view models created afterwards. The constructor copies the field while it is still null,
		/// so this setter is how the predicate reaches ContentsSearchResultsViewModel.
		/// </summary>
		public Func<List<SmartListRow>, bool> ShouldReplaceMenuOptionBeEnabled
		{
			set
			{
				_shouldReplaceMenuOptionBeEnabled = value;

				if (AutoSearchResultsViewModel != null)
				{
					AutoSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;
				}

				if (RefineAutoSearchResultsViewModel != null)
				{
					RefineAutoSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;
				}

				if (ContentsSearchResultsViewModel != null)
				{
					ContentsSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;
				}
			}
		}

		#region Events

		/// <summary>
		/// Raised with the category and selector split from a price-list code when a price-list row
		/// is double-clicked or a price-list suggestion is accepted outside sketch mode.
		/// </summary>
		public event Action<string, string> AddItemFromSearch;
		public event Action<CustomItemDoc> AddItemFromLANNERA;
		public event Action<string, string> PriceListItemSelected;
		public event Action<CustomItemDoc> LanneraItemSelected;
		/// <summary>
		/// Carries the chosen MIL items plus the drill-down origin item, or null when there is
		/// none.
		/// </summary>
		public event Action<List<SearchResultItem>, SearchResultItem> AddMILItemsFromSearch;
		public event Action<bool> VendorItemsResultsVisibilityChanged;

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Builds every child view model, wires its events to the relay handlers, starts on Home
		/// and subscribes to connection and UI-exchange events. CleanUpViewModel undoes that work.
		/// </summary>
		public SearchPadViewModel([NotNull] SearchPadModel model, [CanBeNull] Dispatcher dispatcher)
		{
			_model = model;
			_dispatcher = dispatcher;

			// The section id comes from the country configured for MIL search, so the MIL drill
			// starts in that country's contents group.
			CountryType countryType = _model.EDPL.ED.Xm8State.XCSearchOptions.XCMILSearchCountry;
			_sectionID = SearchResultItem.GetContentsGroupId(countryType);

			// One messenger per estimate, shared with the breadcrumb, the SR control and the
			// read-only broadcast.
			_messenger = EstimateMessenger.GetMessenger(_model.EDPL.ED);

			//This is required to load the country specific table
			if (!GlobalXCMILSearch.IsInitialized)
			{
				GlobalXCMILSearch.Initialize(_model.State);
			}

			// Only started when XC updates are available.
			if (_model.State.IsAvailable(AvailableEnum.XCUpdate))
			{
				//This will fire off a (threaded) query to warm-up the cache
				GlobalXCMILSearch.MILSearch.CheckHasRequiredFeaturesAsync(0, null);
			}

			// Both the drill model and the breadcrumb navigate by calling back into Show.
			_searchListViewDrillModel = new SearchListViewDrillModel(_model.State)
											{
												ShowFromListDrill = Show
											};

			SearchBreadCrumbControlViewModel = new SearchBreadCrumbControlViewModel(_model.SearchBreadCrumbControlModel,
																					_model.State,
																					Show,
																					_messenger);

			#region AutoSearch

			// Main auto-search results. Of the two instances, only this one handles DoSearch,
			// which reruns a search from a new string through OnReSearch.
			AutoSearchResultsViewModel = new AutoSearchResultsViewModel(_model.AutoSearchResultsModel, _dispatcher);
			AutoSearchResultsViewModel.Navigate += Show;
			AutoSearchResultsViewModel.RunRefineSearch += AutoSearchResultsPresenter_RunRefineSearch;
			AutoSearchResultsViewModel.SetVerifyPriceNote += OnSetVerifyPriceNote;
			AutoSearchResultsViewModel.AttachNoteToItem += OnAttachNoteToItem;
			AutoSearchResultsViewModel.SubmitItemsToEntry += OnSubmitItemToEntry;
			AutoSearchResultsViewModel.SubmitItemForReplacement += OnSubmitItemForReplacement;
			AutoSearchResultsViewModel.DoSearch += OnReSearch;

			// Second instance used for refined results. Its own RunRefineSearch also routes back
			// to the refine runner.
			RefineAutoSearchResultsViewModel = new AutoSearchResultsViewModel(_model.RefineAutoSearchResultsModel, _dispatcher);
			RefineAutoSearchResultsViewModel.Navigate += Show;
			RefineAutoSearchResultsViewModel.RunRefineSearch += AutoSearchResultsPresenter_RunRefineSearch;
			RefineAutoSearchResultsViewModel.SetVerifyPriceNote += OnSetVerifyPriceNote;
			RefineAutoSearchResultsViewModel.AttachNoteToItem += OnAttachNoteToItem;
			RefineAutoSearchResultsViewModel.SubmitItemsToEntry += OnSubmitItemToEntry;
			RefineAutoSearchResultsViewModel.SubmitItemForReplacement += OnSubmitItemForReplacement;

			#endregion

			SearchHomeControlViewModel = new SearchHomeControlViewModel(_model.SearchControlModel);
			SearchHomeControlViewModel.RunAutoSearch += SearchHomeControlPresenter_RunSearch;
			SearchHomeControlViewModel.SuggestResultChanged = OnSuggestedResultChanged;

			// The price-list bar's busy state drives WaitingForData through UpdateWaitingForData.
			SearchPriceListControlViewModel = new SearchPriceListControlViewModel(_model.SearchControlModel,Show);
			SearchPriceListControlViewModel.IsBusyChanged += UpdateWaitingForData;
			SearchPriceListControlViewModel.RunAutoSearch += SearchPriceListControlViewModel_RunSearch;

			SearchSRControlViewModel = new SearchSRControlViewModel(_model.SearchSRControlModel, _messenger);
			SearchSRControlViewModel.Navigate = Show;

			// NexTag is offered only outside sketch mode and when XC updates are available.
			bool enableNexTag = !_model.SketchMode && _model.State.IsAvailable(AvailableEnum.XCUpdate);
			SearchPadHomeModel searchPadHomeModel = new SearchPadHomeModel(enableNexTag) { IsReadOnly = model.IsReadOnly };
			SearchPadHomeViewModel = new SearchPadHomeViewModel(searchPadHomeModel);
			SearchPadHomeViewModel.RegisterForRefreshMessage(model.EDPL.ED);

			XDPL xdpl = model.EDPL;
			// An empty string is passed when no price list is loaded.
			SearchPadHomeViewModel.SetCurrentPriceList(xdpl.PriceListLoaded ? xdpl.ED.Prm.PriceList : "");
			SearchPadHomeViewModel.Navigate = Show;

			string desc;
			// Tells the home page in advance whether MIL searches will run locally, together with
			// the description returned by the out parameter.
			MILSearchManager.MILSearchMode expectedOffline = GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out desc);
			SearchPadHomeViewModel.SetIsSearchingLocalMIL(expectedOffline, desc);

			VendorItemsViewModel = new SearchVendorItemsViewModel(_model.VendorItemsModel);
			VendorItemsViewModel.SectionVisibilityChanged += VendorItemsSectionVisibilityChanged;

			// Shared contents results used for the vendor items section. Its handlers are wired
			// here and removed in CleanUpViewModel, in addition to the Attach/ClearHandlers pair.
			ContentsSearchResultsViewModel = new ContentsSearchResultsViewModel(_model.EDPL, _dispatcher, true, true);
			ContentsSearchResultsViewModel.SetModeWebItemResults(true);
			ContentsSearchResultsViewModel.SetVerifyPriceNote += OnSetVerifyPriceNote;
			ContentsSearchResultsViewModel.AttachNoteToItem += OnAttachNoteToItem;
			ContentsSearchResultsViewModel.SubmitItemsToEntry += OnSubmitItemToEntry;
			ContentsSearchResultsViewModel.SubmitItemForReplacment += OnSubmitItemForReplacement;
			ContentsSearchResultsViewModel.CompareItemsAction += OnCompareItems;
			ContentsSearchResultsViewModel.RowDoubleClicked += HandleContentsItemDoubleClicked;
			ContentsSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;


			// No handlers are wired yet; AttachHandlers adds them each time the LANNERA path is
			// shown, and ClearHandlers removes them.
			LANNERASearchResultsViewModel = new LANNERASearchResultsViewModel(_model.EDPL.ED, _dispatcher);

			// The model reports its own property changes through OnChange, so the visibility
			// properties below need no OnChange of their own.
			model.PropertyChanged = OnChange;

			// The starting link is Home, so ResetPath has something to replay before the first
			// Show.
			_currentLink = new Link{SearchPath = SearchPath.Home};
			InternetConnection.Current.StatusChanged += CurrentConnectionStatusChanged;

			model.EDPL.ED.UIExchange.EstUICommunicate += UIExchange_EstUICommunicate;
		}

		/// <summary>
		/// The status argument is ignored because the ShowOfflineMessage getter reads the
		/// connection itself.
		/// </summary>
		private void CurrentConnectionStatusChanged(bool b)
		{
			OnChange(() => ShowOfflineMessage);
		}

		#endregion

		#region ViewModels
		[CanBeNull]
		public SearchBreadCrumbControlViewModel SearchBreadCrumbControlViewModel { get; set; }

		[CanBeNull]
		public SearchHomeControlViewModel SearchHomeControlViewModel { get; set; }

		[CanBeNull]
		public SearchPriceListControlViewModel SearchPriceListControlViewModel { get; set; }

		[CanBeNull]
		public SearchSRControlViewModel SearchSRControlViewModel { get; set; }

		[CanBeNull]
		public SearchPadHomeViewModel SearchPadHomeViewModel { get; set; }

		[CanBeNull]
		public AutoSearchResultsViewModel AutoSearchResultsViewModel { get; set; }

		[CanBeNull]
		public AutoSearchResultsViewModel RefineAutoSearchResultsViewModel { get; set; }

		[CanBeNull]
		public SearchReferenceListControlViewModel SearchReferenceListControlViewModel { get; private set; }

		[NotNull]
		public SearchVendorItemsViewModel VendorItemsViewModel { get; private set; }

		[NotNull]
		public ContentsSearchResultsViewModel ContentsSearchResultsViewModel { get; private set; }

		[NotNull]
		public LANNERASearchResultsViewModel LANNERASearchResultsViewModel { get; private set; }

		#endregion

		#region Public Properties
		/// <summary>
		/// True only when XC updates are available and sketch mode is off, and then either there is
		/// no connection or a contents view is shown while the expected search method is not XC.
		/// Short-circuiting means _localMilDate is refreshed only on that last check.
		/// </summary>
		public Boolean ShowOfflineMessage
		{
			get
			{
				bool canUseXC = GlobalXCMILSearch.MILSearch.CoreState.IsAvailable(AvailableEnum.XCUpdate)
					&& !_model.SketchMode;

				return canUseXC &&
					(!InternetConnection.Current.HasConnection ||
					(_viewModel is ContentsSearchResultsViewModel && GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out _localMilDate) != MILSearchManager.MILSearchMode.XC));
			}
		}

		private string _localMilDate;

		/// <summary>
		/// Set true at the start of every Show. It is cleared there only when no PresentContent is
		/// set, and it is also mirrored from the price-list bar's busy state.
		/// </summary>
		public Boolean WaitingForData
		{
			get { return _waitingForData; }
			set
			{
				_waitingForData = value;
				OnChange(PROPERTY_NAME_WAITING_FOR_DATA);
			}
		}

		public Boolean HomeVisible
		{
			get { return _model.HomeVisible; }
			set { _model.HomeVisible = value; }
		}

		public Boolean PriceListVisible
		{
			get { return _model.PriceListVisible; }
			set { _model.PriceListVisible = value; }
		}

		public Boolean BreadCrumbVisible
		{
			get { return _model.BreadCrumbVisible; }
			set { _model.BreadCrumbVisible = value; }
		}

		public Boolean SRVisible
		{
			get { return _model.SRVisible; }
			set { _model.SRVisible = value; }
		}

		/// <summary>
		/// A null item disables the Similar and Related links on both the home page and the SR bar,
		/// because Show throws for those paths without a transfer item.
		/// </summary>
		public TransferItemDoc CurrentTransferItem
		{
			get { return _model.CurrentTransferItem; }
			set
			{
				_model.CurrentTransferItem = value;
				OnChange(PROPERTY_NAME_CURRENT_TRANSFER_ITEM);

				if (SearchPadHomeViewModel != null)
				{
					SearchPadHomeViewModel.EnableDisableSimilarRelatedLinks(value != null);
				}

				if (SearchSRControlViewModel != null)
				{
					SearchSRControlViewModel.EnableDisableSimilarRelatedLinks(value != null);
				}
			}
		}

		public bool VendorItemsHeaderVisible
		{
			get { return _model.VendorItemsHeaderVisible; }
			set
			{
				_model.VendorItemsHeaderVisible = value;
				OnChange(PROPERTY_NAME_VENDOR_ITEMS_HEADER_VISIBLE);
			}
		}

		/// <summary>
		/// Stored on the vendor items view model itself, so changes made there show up here without
		/// this setter running.
		/// </summary>
		public bool VendorItemsResultsVisible
		{

			get { return VendorItemsViewModel.IsVendorItemsSectionVisible; }
			set
			{
				VendorItemsViewModel.IsVendorItemsSectionVisible = value;
				OnChange(PROPERTY_NAME_VENDOR_ITEMS_RESULTS_VISIBLE);
			}
		}

		/// <summary>
		/// Broadcasts the new read-only state to listeners on the estimate messenger and then
		/// returns to Home so the home page is rebuilt under the new state.
		/// </summary>
		public bool IsReadOnly
		{
			get { return _model.IsReadOnly; }
			set
			{
				_model.IsReadOnly = value;
				_messenger.Send(new ReadOnlyStatusChangeMessage(value));

				Link link = new Link { SearchPath = SearchPath.Home };
				Show(link);
			}
		}
		#endregion

		#region Lifecycle

		/// <summary>
		/// Detaches the current view model first, then unsubscribes and cleans up each owned child,
		/// then drops the global subscriptions; base cleanup runs last. Afterwards the breadcrumb,
		/// the result view models and the auto-search view models are null.
		/// </summary>
		public void CleanUpViewModel()
		{
			if (_viewModel != null)
			{
				ClearHandlers(_viewModel);
				_viewModel = null;
			}

			// This block only finds a view model left over when it was not the current one,
			// because ClearHandlers above has already nulled the current one.
			if (_searchPLViewModel != null)
			{
				_searchPLViewModel.PriceListSearchResultsViewModel.RowDoubleClicked -= HandlePLItemDoubleClicked;
				_searchPLViewModel.SelectionChanged -= HandlePLSelectionChanged;
				_searchPLViewModel.PriceListSearchResultsViewModel.RowMouseLeftButtonDown -= HandlePLItemClicked;

				_searchPLViewModel.CleanUpMemory();
				_searchPLViewModel = null;
			}

			if (_searchViewModel != null)
			{
				_searchViewModel.RowDoubleClicked -= HandleItemDoubleClicked;
				_searchViewModel.CompareItemsAction = null;
				_searchViewModel.CleanUp();

				_searchViewModel = null;
			}

			if (AutoSearchResultsViewModel != null)
			{
				AutoSearchResultsViewModel.AttachNoteToItem -= OnAttachNoteToItem;
				AutoSearchResultsViewModel.SetVerifyPriceNote -= OnSetVerifyPriceNote;
				AutoSearchResultsViewModel.SubmitItemsToEntry -= OnSubmitItemToEntry;
				AutoSearchResultsViewModel.SubmitItemForReplacement -= OnSubmitItemForReplacement;
				AutoSearchResultsViewModel.DoSearch -= OnReSearch;

				AutoSearchResultsViewModel.CleanUp();
				AutoSearchResultsViewModel = null;
			}

			if (RefineAutoSearchResultsViewModel != null)
			{
				RefineAutoSearchResultsViewModel.SetVerifyPriceNote -= OnSetVerifyPriceNote;
				RefineAutoSearchResultsViewModel.SubmitItemsToEntry -= OnSubmitItemToEntry;
				RefineAutoSearchResultsViewModel.AttachNoteToItem -= OnAttachNoteToItem;
				RefineAutoSearchResultsViewModel.SubmitItemForReplacement -= OnSubmitItemForReplacement;
				RefineAutoSearchResultsViewModel.RunRefineSearch -= AutoSearchResultsPresenter_RunRefineSearch;

				RefineAutoSearchResultsViewModel.CleanUp();
				RefineAutoSearchResultsViewModel = null;
			}

			if (ContentsSearchResultsViewModel != null)
			{
				ContentsSearchResultsViewModel.SetVerifyPriceNote -= OnSetVerifyPriceNote;
				ContentsSearchResultsViewModel.AttachNoteToItem -= OnAttachNoteToItem;
				ContentsSearchResultsViewModel.SubmitItemsToEntry -= OnSubmitItemToEntry;
				ContentsSearchResultsViewModel.SubmitItemForReplacment -= OnSubmitItemForReplacement;
				ContentsSearchResultsViewModel.CompareItemsAction -= OnCompareItems;
				ContentsSearchResultsViewModel.RowDoubleClicked -= HandleContentsItemDoubleClicked;
				ContentsSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = null;

				ContentsSearchResultsViewModel.CleanUp();
				ContentsSearchResultsViewModel = null;
			}

			if (SearchHomeControlViewModel != null)
			{
				SearchHomeControlViewModel.UnRegisterForMessages();
				SearchHomeControlViewModel.RunAutoSearch -= SearchHomeControlPresenter_RunSearch;

				SearchHomeControlViewModel.CleanUpMemory();
				SearchHomeControlViewModel.SuggestResultChanged = null;
			}

			if (SearchBreadCrumbControlViewModel != null)
			{
				SearchBreadCrumbControlViewModel.UnRegisterForMessages();
				SearchBreadCrumbControlViewModel.CleanUpMemory();
				SearchBreadCrumbControlViewModel = null;
			}

			if (SearchPriceListControlViewModel != null)
			{
				SearchPriceListControlViewModel.UnRegisterForMessages();
				SearchPriceListControlViewModel.IsBusyChanged -= UpdateWaitingForData;
				SearchPriceListControlViewModel.RunAutoSearch -= SearchPriceListControlViewModel_RunSearch;

				SearchPriceListControlViewModel.CleanUpMemory();
			}

			if (SearchSRControlViewModel != null)
			{
				SearchSRControlViewModel.UnRegisterForMessages();
				SearchSRControlViewModel.Navigate = null;

				SearchSRControlViewModel.CleanUpMemory();
			}

			InternetConnection.Current.StatusChanged -= CurrentConnectionStatusChanged;
			_model.EDPL.ED.UIExchange.EstUICommunicate -= UIExchange_EstUICommunicate;

			base.CleanUpMemory();
		}

		#endregion

		#region Navigation

		/// <summary>
		/// Maps an unrefined result path to its refined counterpart when the options carry a
		/// filter. For example, AutoSearchResults with FilterType other than NONE becomes
		/// AutoSearchRefineResults, while null options or NONE return the path unchanged, as do
		/// paths with no counterpart.
		/// </summary>
		[NotNull]
		static SearchPath RefineSearchPathIfNeeded(SearchPath path, [CanBeNull] SearchOptions options)
		{
			if (options == null || options.FilterType == SearchOptions.SearchFilterType.NONE)
			{
				return path;
			}

			switch (path)
			{
				case SearchPath.AutoSearchResults:
					return SearchPath.AutoSearchRefineResults;

				case SearchPath.AutoSearchWebResultsSet:
					return SearchPath.AutoSearchWebResultsRefineSet;

				case SearchPath.AutoSearchWebResultsPriceRange:
					return SearchPath.AutoSearchWebResultsRefinePriceRange;

				case SearchPath.PLContentsResults:
					return SearchPath.PLContentsRefineResults;

				case SearchPath.PLTAMResults:
					return SearchPath.PLTAMRefineResults;

				case SearchPath.MILWebSearchResults:
					return SearchPath.MILWebSearchRefineResults;

				case SearchPath.MILWebSearchReplacements:
					return SearchPath.MILWebSearchRefineReplacements;
			}

			return path;
		}

		/// <summary>
		/// Switches the pad to the pane for a link and leaves exactly one view model attached and
		/// presented.
		/// </summary>
		public void Show(Link link)
		{
			// Read before the path is mapped, so a filter in the options can turn the path into
			// its refined form; the Home branch clears it.
			_currentSearchOptions = link.SearchOptions;

			WaitingForData = true;

			// Cases that push the link onto the breadcrumb themselves set this false so SetPath
			// below does not also set the path.
			bool addLink = true;
			BreadCrumbVisible = true;
			SRVisible = false;

			// The old view model is detached before it is replaced, so it stops raising events
			// into this class.
			ClearHandlers(_viewModel);
			_viewModel = null;

			//When a refinement search occurs, switch over to the refined results view if it exists
			SearchPath path = RefineSearchPathIfNeeded(link.SearchPath, _currentSearchOptions);
			switch (path)
			{
				case SearchPath.PL:
				case SearchPath.Division:
				{
					bool isWaterAndFire;

					// Only Division opens the category view with the water-and-fire flag set; PL
					// opens it with the flag cleared. The -1 passed next appears as a placeholder
					// id, while the ZENLELIX case passes a real id in the same position.
					isWaterAndFire = path == SearchPath.Division ? true : false;
					_viewModel = new SearchCategoryViewViewModel(new SearchCategoryViewModel(_model.EDPL,
																 isWaterAndFire,
																 -1,
																 Show));
					break;
				}

				case SearchPath.Category:
				{
					SRVisible = true;
					SearchBreadCrumbControlViewModel.AddLink(link);
					addLink = false;

					// Category, Phase, Related and Similar each build a fresh model with the same
					// three flags derived from sketch mode.
					SearchPriceListItemsModel categoryModel = new SearchPriceListItemsModel(_model.EDPL,
																							!_model.SketchMode,
																							true,
																							_model.SketchMode);
					_viewModel = new SearchPriceListItemsViewModel(categoryModel, _dispatcher);
					((SearchPriceListItemsViewModel)_viewModel).LoadItemsByCat(link.Category);
					break;
				}

				case SearchPath.Phase:
				{
					SRVisible = true;
					SearchBreadCrumbControlViewModel.AddLink(link);
					addLink = false;

					SearchPriceListItemsModel phaseModel = new SearchPriceListItemsModel(_model.EDPL,
																						 !_model.SketchMode,
																						 true,
																						 _model.SketchMode);
					SearchPriceListItemsViewModel searchPriceListItemsViewModel = new SearchPriceListItemsViewModel(phaseModel, _dispatcher);
					// The link id is narrowed to int for the phase lookup.
					searchPriceListItemsViewModel.LoadPhaseItems((int)link.Id, link.ZENLELIXCodeID);

					_viewModel = searchPriceListItemsViewModel;
					break;
				}

				case SearchPath.PLResultGrouping:
				{
					SRVisible = true;

					// The model is created once and kept; the view model is built only while the
					// field is null, and the predicate is set only at that moment.
					if (_searchPriceListItemsModel == null)
					{
						_searchPriceListItemsModel = new SearchPriceListItemsModel(_model.EDPL, !_model.SketchMode, true, _model.SketchMode);
					}

					if (_searchPLViewModel == null)
						_searchPLViewModel = new SearchPriceListItemsViewModel(_searchPriceListItemsModel, _dispatcher)
						{
							PriceListSearchResultsViewModel =
								{
									ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled
								}
						};
					// The link's Tag must hold a List<PaletteSearchResult>; any other non-null
					// type throws InvalidCastException.
					_searchPLViewModel.LoadPLSearchResults((List<PaletteSearchResult>)link.Tag);

					_viewModel = _searchPLViewModel;
					break;
				}

				case SearchPath.ZENLELIX:
				{
					SRVisible = true;

					// Works on a copy so the caller's link keeps its text. The copy drops the
					// first space-separated word: "A B C" becomes "B C", and a one-word text
					// becomes empty; runs of spaces collapse after Trim.
					Link l = new Link(link);
					string[] s = l.Text.Split(" ".ToCharArray());
					string temp = "";

					for (int i = 1; i < s.Length; i++)
					{
						temp = temp + s[i];
						temp = temp + " ";
					}

					l.Text = temp.Trim();

					SearchBreadCrumbControlViewModel.AddLink(l);
					addLink = false;

					_viewModel = new SearchCategoryViewViewModel(new SearchCategoryViewModel(_model.EDPL, false, (int)l.Id, Show));
					break;
				}

				case SearchPath.Reference:
				{
					SRVisible = true;

					// A fresh reference list is built on each visit, and ClearHandlers calls
					// CleanUp on it when it is left.
					SearchReferenceListControlModel model = new SearchReferenceListControlModel(_model.EDPL, _model.State.ProfileCode, _model.SketchMode);
					SearchReferenceListControlViewModel searchReferenceListControlViewModel = new SearchReferenceListControlViewModel(model, _dispatcher);
					searchReferenceListControlViewModel.SelectionChanged += HandlePLSelectionChanged;
					searchReferenceListControlViewModel.ItemClicked += HandlePLItemClicked;
					// Assigning the event copies its current subscriber list; handlers added to
					// AddMILItemsFromSearch later are not seen by this view model.
					searchReferenceListControlViewModel.AddMILItemsFromSearch = AddMILItemsFromSearch;

					_viewModel = searchReferenceListControlViewModel;
					break;
				}

				case SearchPath.Related:
				case SearchPath.Similar:
				{
					SRVisible = true;

					// Related and Similar both query by the transfer item's code, so they cannot
					// run without one.
					TransferItemDoc tID = CurrentTransferItem;
					if (tID == null)
					{
						throw new InvalidOperationException();
					}

					SearchPriceListItemsModel searchPriceListItemsModel = new SearchPriceListItemsModel(_model.EDPL,
																										!_model.SketchMode,
																										true,
																										_model.SketchMode);
					_viewModel = new SearchPriceListItemsViewModel(searchPriceListItemsModel, _dispatcher);

					if (path == SearchPath.Similar)
					{
						((SearchPriceListItemsViewModel)_viewModel).LoadSimilarItems(tID.Code);
					}
					else if (path == SearchPath.Related)
					{
						((SearchPriceListItemsViewModel)_viewModel).LoadRelatedItems(tID.Code);
					}

					break;
				}

				case SearchPath.MIL:
				{
					// Entering the MIL root forgets every earlier drill choice, and the shared
					// drill model restarts at the section id.
					_deptID = -1;
					_typeID = -1;
					_brandID = -1;

					_searchListViewDrillModel.Initialize(_sectionID, path);
					_viewModel = new SearchListViewDrillViewModel(_searchListViewDrillModel)
									 {
										 DoMiscItemClick = OnMiscItemClick
									 };
					break;
				}

				case SearchPath.Dept:
				case SearchPath.Group:
				case SearchPath.Type:
				{
					SearchBreadCrumbControlViewModel.AddLink(link);
					addLink = false;

					// Only Dept and Type record their id; a Group drill leaves _deptID and _typeID
					// as they were.
					if (path == SearchPath.Dept)
					{
						_deptID = link.Id;
					}

					if (path == SearchPath.Type)
					{
						_typeID = link.Id;
					}

					_searchListViewDrillModel.Initialize(link.Id, path);
					_viewModel = new SearchListViewDrillViewModel(_searchListViewDrillModel)
									 {
										 DoMiscItemClick = OnMiscItemClick
									 };
					break;
				}

				case SearchPath.Brand:
				case SearchPath.Model:
				case SearchPath.Replacements:
				{
					// A new contents view model is filtered by the type and brand chosen earlier
					// in the drill. Only Replacements passes the link id as the retired item;
					// Brand and Model pass -1.
					if (path == SearchPath.Brand)
					{
						_brandID = link.Id;
					}

					decimal retiredItemId = path == SearchPath.Replacements ? link.Id : -1;

					SearchBreadCrumbControlViewModel.AddLink(link);
					addLink = false;

					_viewModel = new ContentsSearchResultsViewModel(_model.EDPL, _dispatcher, true, true)
									 {
										 Type = _typeID,
										 Brand = _brandID,
										 RetiredItemID = retiredItemId
									 };
					break;
				}

				case SearchPath.MiscItem:
				case SearchPath.MiscMILItem:
				{
					// MiscItem shows the SR bar and MiscMILItem hides it.
					bool isMIL = path == SearchPath.MiscMILItem;
					SRVisible = !isMIL;

					_viewModel = new MiscSearchResultsViewModel(_model.EDPL, isMIL, _dispatcher);
					break;
				}

				// These two reuse the instances built in the constructor, so their results survive
				// navigation away and back.
				case SearchPath.AutoSearchResults:
				{
					_viewModel = AutoSearchResultsViewModel;
					break;
				}

				case SearchPath.AutoSearchRefineResults:
				{
					_viewModel = RefineAutoSearchResultsViewModel;
					break;
				}

				// A link carrying a view model in Tag replaces the remembered unrefined one, and a
				// link without a Tag, such as a breadcrumb click, restores it. _searchViewModel is
				// set only when that object is a ContentsSearchResultsViewModel.
				case SearchPath.MILWebSearchResults:
				case SearchPath.AutoSearchWebResultsSet:
				case SearchPath.PLContentsResults:
				case SearchPath.PLTAMResults:
				case SearchPath.PLNoAutoTAMResults:
					UnrefinedViewModel = _viewModel = link.Tag ?? UnrefinedViewModel;
					if (_viewModel != null)
					{
						_searchViewModel = _viewModel as ContentsSearchResultsViewModel;
					}
					break;

				// Middle depth. For example, AutoSearchWebResultsSet with filtered options was
				// already mapped above to AutoSearchWebResultsRefineSet and lands here.
				case SearchPath.MILWebSearchReplacements:
				case SearchPath.MILWebSearchRefineResults:
				case SearchPath.AutoSearchWebResultsPriceRange:
				case SearchPath.AutoSearchWebResultsRefineSet:
				case SearchPath.PLContentsRefineResults:
				case SearchPath.PLTAMRefineResults:
					RefinedViewModel = _viewModel = link.Tag ?? RefinedViewModel;
					if (_viewModel != null)
					{
						_searchViewModel = _viewModel as ContentsSearchResultsViewModel;
					}
					break;

				// Deepest level, reached by refining an already refined price range or replacement
				// search.
				case SearchPath.MILWebSearchRefineReplacements:
				case SearchPath.AutoSearchWebResultsRefinePriceRange:
					RefinedTwiceViewModel = _viewModel = link.Tag ?? RefinedTwiceViewModel;
					if (_viewModel != null)
					{
						_searchViewModel = _viewModel as ContentsSearchResultsViewModel;
					}
					break;

				case SearchPath.LANNERA:
				{
					_viewModel = LANNERASearchResultsViewModel;
					break;
				}

				// Every path not listed, Home included, becomes Home. The link itself is rewritten
				// and the options are dropped, so _currentLink and the breadcrumb record Home, and
				// the local MIL status is refreshed.
				default:
				{
					BreadCrumbVisible = false;
					_viewModel = SearchPadHomeViewModel;

					string localMilDate;
					MILSearchManager.MILSearchMode expectedOffline = GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out localMilDate);
					SearchPadHomeViewModel.SetIsSearchingLocalMIL(expectedOffline, localMilDate);

					path = SearchPath.Home;
					link.SearchPath = path;
					_currentSearchOptions = null;
					break;
				}
			}

			// The search bar is chosen from the final path, so a refined or defaulted path decides
			// the bar, not the requested one.
			SetSearchBarForType(path);
			// The vendor section is hidden on every navigation; AttachHandlers turns the header
			// back on for price-list item lists.
			VendorItemsHeaderVisible = false;
			VendorItemsResultsVisible = false;

			// Attaching also decides _searchPLViewModel, so it runs only after _viewModel is
			// final.
			AttachHandlers(_viewModel);
			OnChange("ShowOfflineMessage");

			if (addLink)
			{
				SearchBreadCrumbControlViewModel.SetPath(path, _currentSearchOptions, link.SearchType);
			}
			_currentLink = link;

			{
				// Copied to a local before the null check. Without a presenter nothing else clears
				// the waiting flag, so it is cleared here.
				Action<SearchPath, object> presentContent = PresentContent;
				if (presentContent != null)
				{
					presentContent(path, _viewModel);
				}
				else
				{
					WaitingForData = false;
				}
				// Double-click handlers ignore clicks within 1.5 seconds of this time, so the
				// double-click that opened a pane does not also act on a row in it.
				_timeWhenPaneLastChanged = DateTime.Now;
			}
		}

		/// <summary>
		/// Price-list paths show the price-list bar, the MIL drill, misc and LANNERA paths hide
		/// both bars, and every other path, for example Category, MIL or the auto-search results,
		/// shows the home bar.
		/// </summary>
		void SetSearchBarForType(SearchPath type)
		{

			switch (type)
			{
				case SearchPath.PL:
				case SearchPath.PLResultGrouping:
				case SearchPath.ZENLELIX:
				case SearchPath.Phase:
				case SearchPath.Reference:
				case SearchPath.Division:
				case SearchPath.PLContentsResults:
				case SearchPath.PLTAMResults:
				case SearchPath.PLContentsRefineResults:
				case SearchPath.PLTAMRefineResults:
					HomeVisible = false;
					PriceListVisible = true;
					break;

				case SearchPath.Dept:
				case SearchPath.Group:
				case SearchPath.Type:
				case SearchPath.MiscItem:
				case SearchPath.MiscMILItem:
				case SearchPath.LANNERA:
					HomeVisible = false;
					PriceListVisible = false;
					break;

				default:
					HomeVisible = true;
					PriceListVisible = false;
					break;
			}
		}

		/// <summary>
		/// With at least one item, features are fetched asynchronously for the first item only, and
		/// the comparison is posted to the dispatcher when they arrive. An empty list opens the
		/// comparison at once with no features. The reference item is _originalItem.
		/// </summary>
		void OnCompareItems(List<SearchResultItem> searchResultItems)
		{
			ItemFeatureComparisonViewModel viewModel = new ItemFeatureComparisonViewModel();
			SearchResultItem itemToAdd = searchResultItems.FirstOrDefault();
			if (itemToAdd != null)
			{
				//Get the search Item with its features
				itemToAdd.GetFeaturesAsync(_model.EDPL.ED.Info.ProfileCode,
					(featureInfos) =>
					{
						viewModel.Init(_originalItem, searchResultItems, featureInfos, ItemComparisonAddReplaceLinkMode.None);
						_dispatcher.BeginInvoke(new Action(() => CompareItemsAction.RunAction(viewModel)));
					});
			}
			else
			{
				viewModel.Init(_originalItem, searchResultItems, null, ItemComparisonAddReplaceLinkMode.None);
				CompareItemsAction.RunAction(viewModel);
			}
		}

		/// <summary>
		/// Identity with the tracked price-list or search view model is tested before the type
		/// checks, because _searchViewModel is also a ContentsSearchResultsViewModel but carries a
		/// different set of handlers.
		/// </summary>
		private void ClearHandlers(object viewModel)
		{
			if (_searchPLViewModel != null && viewModel.Equals(_searchPLViewModel))
			{
				_searchPLViewModel.PriceListSearchResultsViewModel.RowDoubleClicked -= HandlePLItemDoubleClicked;
				_searchPLViewModel.SelectionChanged -= HandlePLSelectionChanged;
				_searchPLViewModel.PriceListSearchResultsViewModel.RowMouseLeftButtonDown -= HandlePLItemClicked;

				_searchPLViewModel = null;
			}
			else if (_searchViewModel != null && viewModel.Equals(_searchViewModel))
			{
				_searchViewModel.RowDoubleClicked -= HandleItemDoubleClicked;
				_searchViewModel.CompareItemsAction = null;

				_searchViewModel = null;
			}
			else if (viewModel is ContentsSearchResultsViewModel)
			{
				ContentsSearchResultsViewModel vm = (ContentsSearchResultsViewModel)viewModel;

				vm.SetVerifyPriceNote -= OnSetVerifyPriceNote;
				vm.AttachNoteToItem -= OnAttachNoteToItem;
				vm.SubmitItemsToEntry -= OnSubmitItemToEntry;
				vm.SubmitItemForReplacment -= OnSubmitItemForReplacement; ;
				vm.CompareItemsAction -= OnCompareItems;
				vm.RowDoubleClicked -= HandleContentsItemDoubleClicked;
				vm.ShouldReplaceMenuOptionBeEnabled = null;
			}
			else if (viewModel is SearchReferenceListControlViewModel)
			{
				SearchReferenceListControlViewModel vm = (SearchReferenceListControlViewModel)viewModel;

				vm.SelectionChanged -= HandlePLSelectionChanged;
				vm.ItemClicked -= HandlePLItemClicked;
				vm.AddMILItemsFromSearch = null;

				vm.CleanUp();
			}
			else if (viewModel is LANNERASearchResultsViewModel)
			{
				LANNERASearchResultsViewModel vm = (LANNERASearchResultsViewModel)viewModel;

				((ObservableCollection<LANNERASearchResultRow>)vm.SelectedRows).CollectionChanged -= HandleLanneraSelectionChanged;
				vm.RowDoubleClicked -= HandleLANNERAItemDoubleClick;
			}
			else if (viewModel is SearchListViewDrillViewModel)
			{
				SearchListViewDrillViewModel vm = (SearchListViewDrillViewModel)viewModel;

				vm.DrillItemsLoaded = null;
			}
		}

		/// <summary>
		/// Mirrors ClearHandlers for the incoming view model. The reference list is skipped here
		/// because Show wires it when building it.
		/// </summary>
		private void AttachHandlers(object viewModel)
		{
			// Assigned for every view model, so it becomes null whenever the new pane is not a
			// price-list items list.
			_searchPLViewModel = viewModel as SearchPriceListItemsViewModel;
			if (_searchPLViewModel != null)
			{
				_searchPLViewModel.PriceListSearchResultsViewModel.RowDoubleClicked += HandlePLItemDoubleClicked;

				// These take the host properties' values at attach time; later changes reach the
				// list only after the next Show.
				_searchPLViewModel.PriceListSearchResultsViewModel.AddItems = SubmitPriceListItemsForEntry;
				_searchPLViewModel.PriceListSearchResultsViewModel.ReplaceItem = SubmitPriceListItemForReplacement;
				// Both arguments are ignored; it always runs the vendor show/hide command, which
				// toggles that section.
				_searchPLViewModel.PriceListSearchResultsViewModel.ShowMatchingVendorItems = (s, b) => VendorItemsViewModel.ShowHideVendorItemsCommand.Execute(null);

				_searchPLViewModel.SelectionChanged += HandlePLSelectionChanged;
				_searchPLViewModel.PriceListSearchResultsViewModel.RowMouseLeftButtonDown += HandlePLItemClicked;

				_searchPLViewModel.PriceListSearchResultsViewModel.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;

				VendorItemsHeaderVisible = true;
			}
			else if ((_searchViewModel != null) && _searchViewModel.Equals(viewModel))
			{
				_searchViewModel.RowDoubleClicked += HandleItemDoubleClicked;
				_searchViewModel.CompareItemsAction = OnCompareItems;
			}
			else if (viewModel is ContentsSearchResultsViewModel)
			{
				ContentsSearchResultsViewModel vm = (ContentsSearchResultsViewModel)viewModel;

				vm.SetVerifyPriceNote += OnSetVerifyPriceNote;
				vm.AttachNoteToItem += OnAttachNoteToItem;
				vm.SubmitItemsToEntry += OnSubmitItemToEntry;
				vm.SubmitItemForReplacment += OnSubmitItemForReplacement;
				vm.CompareItemsAction += OnCompareItems;
				vm.RowDoubleClicked += HandleContentsItemDoubleClicked;
				vm.ShouldReplaceMenuOptionBeEnabled = _shouldReplaceMenuOptionBeEnabled;
			}
			else if (viewModel is LANNERASearchResultsViewModel)
			{
				LANNERASearchResultsViewModel vm = (LANNERASearchResultsViewModel)viewModel;

				((ObservableCollection<LANNERASearchResultRow>)vm.SelectedRows).CollectionChanged += HandleLanneraSelectionChanged;
				vm.RowDoubleClicked += HandleLANNERAItemDoubleClick;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Ignores clicks that come too soon after a pane change. For example, a pane changed at
		/// 10:00:00.0 and a click at 10:00:01.2 is 1.2 seconds, which is within 1.5, so it is
		/// ignored. Otherwise the row code is split into category and selector for
		/// AddItemFromSearch.
		/// </summary>
		void HandlePLItemDoubleClicked(PriceListSearchResultRow row)
		{
			DateTime now = DateTime.Now;
			if ((now - _timeWhenPaneLastChanged).TotalSeconds <= 1.5) return;

			if (row != null)
			{
				var paneChanger = AddItemFromSearch;
				if (paneChanger != null)
				{
					string category;
					string selector;
					Item.ExtractCodePieces(row.Code, out category, out selector);

					paneChanger(category, selector);
				}
			}
		}

		/// <summary>
		/// A PartialSet row drills into its replacements under a header built from the row's model;
		/// any other row is submitted on its own. This handler has no 1.5-second guard.
		/// </summary>
		void HandleContentsItemDoubleClicked(ContentsSearchResultRow row)
		{
			if (row != null && row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.PartialSet)
			{
				string header = string.Format("{0} - {1}", RS.EWD2_SEARCHPAD_REPLACEMENTS, row.SearchResultItem.Model);
				Show(new Link
				{
					Text = header,
					SearchPath = SearchPath.Replacements,
					Id = row.SearchResultItem.ItemID
				});
			}
			else if (row != null)
			{
				OnSubmitItemToEntry(new List<SearchResultItem> { row.SearchResultItem });
			}
		}

		private DateTime _timeWhenPaneLastChanged;

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so the drill branch runs for Bundled rows, or in XC
		/// mode for PartialSet or out-of-stock rows. In Local mode, any other drill-down type does
		/// nothing, and every remaining row is added directly.
		/// </summary>
		void HandleItemDoubleClicked(ContentsSearchResultRow row)
		{
			DateTime now = DateTime.Now;
			TimeSpan diff = now - _timeWhenPaneLastChanged;
			if (diff.TotalSeconds <= 1.5) return;

			if (row != null)
			{
				string text;
				if (row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.Bundled || GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out text) == MILSearchManager.MILSearchMode.XC
					&& (row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.PartialSet ||
					!row.SearchResultItem.IsInStock))
				{
					// Captured at click time so navigation before the callback arrives does not
					// change the options used for the drill-down results.
					SearchOptions searchOptions = _currentSearchOptions;
					SearchProcessor.GetDrillDownItemsAsync(row.SearchResultItem,
						(List<SearchResultItem> items, SearchResultItem item) =>
							{
								// Checked inside the callback because it runs later, when
								// CleanUpViewModel may already have nulled the field.
								if (AutoSearchResultsViewModel != null)
								{
									if (row.SearchResultItem.DrillDownType != SearchResultItem.DrillDownEnum.Bundled)
									{
										_originalItem = item;
									}
									BeginInvoke(() => AutoSearchResultsViewModel.ShowSearchResults(items, row.SearchResultItem.DrillDownType, searchOptions));
								}
							},
						(Action<IDrillDownError>)null,
						_model.EDPL.ED.Info.ProfileCode);
				}
				else if (GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod(out text) == MILSearchManager.MILSearchMode.Local &&
						row.SearchResultItem.DrillDownType != SearchResultItem.DrillDownEnum.None)
				{
					return;
				}
				else
				{
					HandleMILAddItem(row.SearchResultItem);
				}
			}
		}

		void HandleLANNERAItemDoubleClick(LANNERASearchResultRow row)
		{
			if (row != null)
			{
				var paneChanger = AddItemFromLANNERA;
				if (paneChanger != null)
				{
					paneChanger(row.CustomItem);
				}
			}
		}

		/// <summary>
		/// Marshals to the dispatcher when there is one; without one the action goes to
		/// SysAction.RunAction.
		/// </summary>
		void BeginInvoke(Action action)
		{
			if (_dispatcher != null)
			{
				_dispatcher.BeginInvoke(action);
			}
			else
			{
				SysAction.RunAction(action);
			}
		}

		/// <summary>
		/// A single click only reports the selection as category and selector; adding happens on
		/// double-click.
		/// </summary>
		void HandlePLItemClicked(PriceListSearchResultRow row)
		{
			if (row != null)
			{
				string category;
				string selector;
				Item.ExtractCodePieces(row.Code, out category, out selector);

				RaisePriceListItemSelected(category, selector);
			}
		}

		/// <summary>
		/// Records the selection and reloads vendor results, which does nothing while the vendor
		/// section is hidden.
		/// </summary>
		void HandlePLSelectionChanged([NotNull] IEnumerable<PriceListSearchResultRow> selectedItems)
		{
			_selectedPLItems = selectedItems;
			LoadVendorResults();
		}

		void RaisePriceListItemSelected(string category, string selector)
		{
			var paneChanger = PriceListItemSelected;
			if (paneChanger != null)
			{
				paneChanger(category, selector);
			}
		}

		/// <summary>
		/// Only the first selected row is reported, and an empty selection raises nothing.
		/// </summary>
		void HandleLanneraSelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			BatchObservableCollection<LANNERASearchResultRow> collection = sender as BatchObservableCollection<LANNERASearchResultRow>;
			if (sender != null)
			{
				LANNERASearchResultRow row = collection.FirstOrDefault();
				Action<CustomItemDoc> paneChanger = LanneraItemSelected;
				if (paneChanger != null && row != null)
				{
					paneChanger.RunAction(row.CustomItem);
				}
			}
		}

		/// <summary>
		/// Collects material assembly component codes for each selected price-list row that is
		/// found in the price list and has the queried activity; rows that fail either lookup add
		/// nothing. It then clears the type, brand and retired-item filters and reloads the shared
		/// contents results by those codes, duplicates included.
		/// </summary>
		void LoadVendorResults()
		{
			if (VendorItemsResultsVisible)
			{
				XPriceList pl = _model.EDPL.PL;
				List<string> componentCodes = new List<string>();

				foreach (PriceListSearchResultRow item in _selectedPLItems)
				{
					string category, selector;
					Item.ExtractCodePieces(item.Code, out category, out selector);
					XItemDoc plItem;

					if (pl.GetItem(category, selector, out plItem))
					{
						XItemActivityDoc itemAct;
						if (plItem.Get("+", out itemAct))
						{
							XAssemblyList list = new XAssemblyList();
							pl.GetMaterialAssemblyListFromItemAct(itemAct, list);

							for (int i = 0, count = list.MaterialAssemblyCount; i < count; i++)
							{
								componentCodes.Add(list.MatAsmList[i].contents.component);
							}
						}
					}
				}

				ContentsSearchResultsViewModel.Brand = -1;
				ContentsSearchResultsViewModel.RetiredItemID = -1;
				ContentsSearchResultsViewModel.Type = -1;
				ContentsSearchResultsViewModel.ComponentCodes = componentCodes;

				ContentsSearchResultsViewModel.LoadData();
			}
		}

		/// <summary>
		/// When the section is shown the results are loaded, the price-list menu header is switched
		/// to match, and the change is passed on to host subscribers.
		/// </summary>
		void VendorItemsSectionVisibilityChanged(bool value)
		{
			OnChange(PROPERTY_NAME_VENDOR_ITEMS_RESULTS_VISIBLE);

			if (value)
			{
				LoadVendorResults();
			}

			//show/hide menu items
			if (_searchPLViewModel != null)
			{
				_searchPLViewModel.SetShowHideMatchingVendorItemsMenuOptionHeader(value);
			}

			if (VendorItemsResultsVisibilityChanged != null)
			{
				VendorItemsResultsVisibilityChanged(value);
			}
		}

		/// <summary>
		/// The drill origin goes along only when it differs from the added item. For example, after
		/// drilling from A, adding child B sends ([B], A), while adding A itself sends ([A], null).
		/// </summary>
		private void HandleMILAddItem([NotNull] SearchResultItem item)
		{
			SearchResultItem selectedItem = null;
			if (item != _originalItem)
			{
				selectedItem = _originalItem;
			}

			var itemAdder = AddMILItemsFromSearch;
			if (itemAdder != null && item != null)
			{
				itemAdder(new List<SearchResultItem> { item }, selectedItem);
			}
		}

		/// <summary>
		/// A MIL suggestion in sketch mode reports an empty selection; outside sketch mode it is
		/// added without an origin item. A price-list suggestion is selected in sketch mode and
		/// added otherwise, and any other suggestion type is ignored.
		/// </summary>
		void OnSuggestedResultChanged(ISuggestResult suggestedResult)
		{
			MILSuggestResult milSuggestResult = suggestedResult as MILSuggestResult;
			if (milSuggestResult != null)
			{
				if (_model.SketchMode)
				{
					RaisePriceListItemSelected(string.Empty, string.Empty);
				}
				else
				{
					Action<List<SearchResultItem>, SearchResultItem> replace = AddMILItemsFromSearch;
					if (replace != null)
					{
						replace.RunAction(new List<SearchResultItem> { milSuggestResult.SearchResultItem }, null);
					}
				}
			}
			else
			{
				PlSuggestResult result = suggestedResult as PlSuggestResult;
				if (result != null)
				{
					string category = result.PLSuggestResult.PaletteItem.Category;
					string selector = result.PLSuggestResult.PaletteItem.Selector;

					if (_model.SketchMode)
					{
						RaisePriceListItemSelected(category, selector);
					}
					else
					{
						Action<string, string> replace = AddItemFromSearch;
						if (replace != null)
						{
							replace.RunAction(category, selector);
						}
					}
				}
			}
		}

		/// <summary>
		/// With no department chosen, the pad opens the MIL misc item pane. Otherwise a misc item
		/// is built for the department record whose id matches _deptID, with -1 vendor and item
		/// ids, and is added. When no record matches, nothing happens.
		/// </summary>
		void OnMiscItemClick(ObservableCollection<MILHierarchyRec> deptItems)
		{
			if (_deptID < 0)
			{
				Show(new Link { SearchPath = SearchPath.MiscMILItem });
				return;
			}

			foreach (MILHierarchyRec deptItem in deptItems)
			{
				if (deptItem.HierarchyID == _deptID)
				{
					SearchResultItem miscItem = new SearchResultItem
					{
						GroupID = _sectionID,
						VendorID = -1,
						ItemID = -1,
						Category = deptItem.Cat,
						DepartmentName = RS.IXRERIO_XFR_USER_DEF_MISC_ITEM
					};

					var itemAdder = AddMILItemsFromSearch;
					if (itemAdder != null)
					{
						itemAdder(new List<SearchResultItem> { miscItem }, null);
					}
					return;
				}
			}
		}

		/// <summary>
		/// In sketch mode the results go under PLNoAutoTAMResults instead of AutoSearchResults.
		/// Completion is handled by SearchResultsSetCompleted, and the id callback does nothing.
		/// </summary>
		void SearchHomeControlPresenter_RunSearch([NotNull] SearchOptions searchOptions)
		{
			if (AutoSearchResultsViewModel != null)
			{
				SearchPath resultsPath = _model.SketchMode ? SearchPath.PLNoAutoTAMResults : SearchPath.AutoSearchResults;
				AutoSearchResultsViewModel.RunSearch(searchOptions, SearchResultsSetCompleted, ID => { }, resultsPath);
			}
		}

		void SearchPriceListControlViewModel_RunSearch([NotNull] SearchOptions searchOptions)
		{
			if (AutoSearchResultsViewModel != null)
			{
				AutoSearchResultsViewModel.RunSearch(searchOptions, SearchResultsSetCompleted, ID => { }, SearchPath.PLTAMResults);
			}
		}

		/// <summary>
		/// Runs on the second results instance but with the AutoSearchResults path;
		/// RefineSearchPathIfNeeded maps that path to the refined one whenever such a link with
		/// filtered options reaches Show.
		/// </summary>
		private void AutoSearchResultsPresenter_RunRefineSearch([NotNull] SearchOptions searchOptions)
		{
			if (RefineAutoSearchResultsViewModel != null)
			{
				RefineAutoSearchResultsViewModel.RunSearch(searchOptions, SearchResultsSetCompleted, ID => { }, SearchPath.AutoSearchResults);
			}
		}

		/// <summary>
		/// Posts a refresh of the alternate spelling text and unsubscribes itself from
		/// SearchCompleted, so each subscription handles one completion only.
		/// </summary>
		public void SearchResultsSetCompleted(string id, int resultCount)
		{
			if (AutoSearchResultsViewModel != null)
			{
				BeginInvoke(() => AutoSearchResultsViewModel.RefreshAlternateSpellText());
				AutoSearchResultsViewModel.Model.SearchResultsSet.SearchCompleted -= SearchResultsSetCompleted;
			}
		}

		void OnSetVerifyPriceNote([CanBeNull] string url)
		{
			var paneChanger = SetVerifyPriceNote;
			if (paneChanger != null)
			{
				paneChanger(url);
			}
		}

		void OnAttachNoteToItem([CanBeNull] string noteText, int transferItemRefItemID)
		{
			var paneChanger = AttachNoteToItem;
			if (paneChanger != null)
			{
				paneChanger(noteText, transferItemRefItemID);
			}
		}

		void OnSubmitItemToEntry([NotNull] List<SearchResultItem> items)
		{
			SubmitItemsToEntry.RunAction(items);
		}

		void OnSubmitItemForReplacement([NotNull] SearchResultItem item)
		{
			SubmitItemForReplacement.RunAction(item);
		}

		/// <summary>
		/// A typed search is not a drill-down, so the origin item is cleared before the string is
		/// run as a home search with the estimate's profile code.
		/// </summary>
		void OnReSearch([NotNull] string searchString)
		{
			_originalItem = null;

			SearchOptions searchOptions = new SearchOptions(null, searchString)
											  {
												  ProfileCode = _model.EDPL.ED.Info.ProfileCode
											  };
			SearchHomeControlPresenter_RunSearch(searchOptions);
		}

		/// <summary>
		/// Keeps the pad's waiting flag in step with the price-list bar, which would otherwise only
		/// change through Show.
		/// </summary>
		void UpdateWaitingForData()
		{
			if (SearchPriceListControlViewModel != null)
			{
				WaitingForData = SearchPriceListControlViewModel.IsBusy;
			}
		}

		/// <summary>
		/// Only EWDSearchPadPathReset is acted on; every other message is ignored.
		/// </summary>
		private void UIExchange_EstUICommunicate(object sender, EstUICommunicateEventArgs e)
		{
			switch (e.ID)
			{
				case CommunicateMessage.EWDSearchPadPathReset:
					ResetPath();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Auto-search and contents result paths fall back to Home; any other current link is shown
		/// again, which rebuilds its view model or restores the remembered one from its tier.
		/// </summary>
		private void ResetPath()
		{
			switch (_currentLink.SearchPath)
			{
				case SearchPath.AutoSearchResults:
				case SearchPath.AutoSearchRefineResults:
				case SearchPath.AutoSearchWebResultsSet:
				case SearchPath.AutoSearchWebResultsRefineSet:
				case SearchPath.PLContentsResults:
				case SearchPath.PLContentsRefineResults:
					_currentLink = new Link { SearchPath = SearchPath.Home };
					break;
			}

			Show(_currentLink);
		}
		#endregion
	}
}
