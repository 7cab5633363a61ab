/*
 * Searches a price list by typed or spoken query, and when the query is empty shows suggested
 * items with category tiles or falls back to recently used items, all in one section of a single
 * RecyclerView adapter. Query text flows from the SearchView or the speech recognizer into
 * _curQuery and then into SearchAsync. A new load cancels the one before it by replacing the
 * shared CancellationTokenSource, and the loads check IsAdded and the token after awaits before
 * they touch the adapter. LoadData must run after OnCreateView, because it attaches the adapter to
 * the recycler view created there. The query, selected category and bottom sheet state survive
 * recreation through a bundle, and microphone permission results arrive as a local broadcast that
 * is registered only between OnStart and OnStop.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Android.Speech;
using Android.Content.PM;
using Android.Widget;
using Java.Interop;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;
using Shared.Project.ItemEntry;
using Shared.ItemSearch;
using Shared.Project.ItemEntry.SuggestedItems;
using Shared.ItemSearch.SuperItems;
using Shared.Res;
using Shared.IoC;
using Shared.Data;
using Shared.Networking;
using Shared.Networking.Errors;
using Shared.Logging;
using Shared.Util;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.Design.Widget;
using Android.App.Job;
using Jalterel.Core.ResourceStrings.Data;
using Android.Support.V4.Content;
using EldeRex.Estimate.Interfaces;
using EldeRex.Onboarding;
using EldeRex.Items.Suggested;
using SearchView = Android.Support.V7.Widget.SearchView;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;
using RS = Shared.Res.RS;

namespace EldeRex.Items.Search
{
    /// <summary>
    /// Acts as its own query listener, click listener, action-expand listener and permission
    /// broadcast listener, so each of those callbacks works on the same fields declared below.
    /// </summary>
    public class PricelistSearchFragment : ItemSelectionFragment, IBundleStorage, IMenuItemOnActionExpandListener, ISearchView, SearchView.IOnQueryTextListener,
                                            VelroFenBroadcastReceiverListener, View.IOnClickListener
    {
        public const string FragmentTag = "PricelistSearchFragment";
        /// <summary>
        /// Request code passed to StartActivityForResult when speech recognition starts;
        /// OnActivityResult handles only results that carry this code.
        /// </summary>
        public const int VoiceResult = 8564;
        const string PriceListLoadErrorDialogTag = "PriceListLoadErrorDialog";
        /// <summary>
        /// Sent with the RecordAudio permission request and compared in OnReceive, so only a
        /// permission result for this request starts speech recognition.
        /// </summary>
        const int PermissionRequestCode = 111;
        /// <summary>
        /// Section index used for every row this fragment shows: search results, suggested items
        /// and recently used items all go into section 0.
        /// </summary>
        const int ItemsSection = 0;
        const string CurrentQueryKey = "PricelistSearchFragment.CurrentQuery";
        const string SelectedCategoryKey = "PricelistSearchFragment.SelectedCategory";

        ItemListAdapter _itemsAdapter;
        RecyclerView _searchResultsRecyclerView;
        ProgressBar _suggestedItemsSpinner;
        ProgressBar _itemSearchSpinner;
        SearchView _searchView;
        IMenuItem _searchMenuItem;
        PLItemSearchModel _searchModel;
        SuggestedItemsViewModel _suggestedItemsViewModel;
        AddItemModel _addItemModel;
        /// <summary>
        /// Null or empty means suggested-items mode, one or two characters clears the list, and
        /// three or more runs a price list search.
        /// </summary>
        string _curQuery;
        TextView _noSearchResults;
        IPermissionGranter _permissionGranter;
        XactBroadcastReceiver _receiver;
        string SuggestedItemsFilterDialogTag = "PricelistSearchFragmentSuggestedItemsFilterDialog";
        /// <summary>
        /// Shared by SearchAsync and ShowSuggestedItemsAsync; each of them cancels the current
        /// source and creates a new one, so an older load sees cancellation and stops writing to
        /// the adapter.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource = null;
        XactCreateCustomItemView _createCustomItem;
        RecentlyUsedItemsModel _recentlyUsedItemsModel;
        string SuggestedItemsBottomSheetStateKey = "PricelistSearchFragmentSuggestedItemsBottomSheetStateKey";
        /// <summary>
        /// PLCategoryType.None means the suggestions are unfiltered; the value is saved to the
        /// bundle as an int.
        /// </summary>
        PLCategoryType _selectedCategory;
        /// <summary>
        /// Becomes true only after LoadData's first search completes and is reset by SaveData;
        /// OnSketchSelectionChanged reloads suggestions only while it is true.
        /// </summary>
        bool _isDataLoaded = false;
        ItemTouchHelper _itemTouchHelper;
        SuggestedItemsBottomSheet _suggestedItemsBottomSheet;

        public override string Title { get { return string.Empty; } }
        public override string Tag { get { return FragmentTag; } }
        public override int ContentDescriptionResId => Resource.String.createMenuItemCD;

        protected override IItemSelectionAdapter ItemAdapter { get { return _itemsAdapter; } }
        protected override bool AddMode { get { return true; } }

        protected override int? ActionBarResourceId { get { return Resource.Menu.menu_price_list_search; } }
        protected override int? SelectedActionBarResourceId { get { return Resource.Menu.menu_price_list_add_items; } }

        bool IsInvalidSearchQuery(string query) => string.IsNullOrEmpty(query);

        protected override AddItemModel AddItemModel { get { return _addItemModel; } }

        /// <summary>
        /// True only when the header of section 0 has at least one ranked category tile, which
        /// happens after suggested items load with ranked categories. A missing adapter, header,
        /// header data or tile list all give false, and so does the recently used header, which
        /// sets no tiles.
        /// </summary>
        protected override bool IsSuggestedItems
        {
            get
            {
                var itemsAdapter = _itemsAdapter;
                if (itemsAdapter == null)
                {
                    return false;
                }

                var headerListItem = itemsAdapter.GetHeaderFromSection(ItemsSection);
                var headerData = headerListItem?.Header;
                var categories = headerData?.RankedCategoryTiles;
                var result = categories?.Any();
                return result == true;
            }
        }

        /// <summary>
        /// The permission granter is created only when the host context implements IPermissionHost;
        /// otherwise it stays null and the microphone menu item does nothing.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            RegisterPermissions(context);            
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Created once per fragment instance; its listener is set in OnStart each time the
            // fragment starts.
            _receiver = new XactBroadcastReceiver();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.pricelist_search_fragment, container, false);

            _createCustomItem = view.FindViewById<XactCreateCustomItemView>(Resource.Id.item_search_create_custom_item_label);
            _createCustomItem.SetOnClickListener(this);

            _searchResultsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.item_search_results_view);
            _searchResultsRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _searchResultsRecyclerView.AddItemDecoration(new TransferItemListDivider(Activity));
            // With no item animator, OnViewSwiped tells the touch helper that the swiped view has
            // detached.
            _searchResultsRecyclerView.SetItemAnimator(null);

            _noSearchResults = view.FindViewById<TextView>(Resource.Id.item_search_no_results);
            _suggestedItemsSpinner = view.FindViewById<ProgressBar>(Resource.Id.suggested_item_search_progress);
            _itemSearchSpinner = view.FindViewById<ProgressBar>(Resource.Id.item_search_loading);

            // Runs before the bottom sheet is built. _searchView is normally not created yet, so
            // this sets only fields, and SetUpSearchView later copies _curQuery into the view.
            RestoreFromInstanceState(savedInstanceState);
            // A missing bundle or key gives a hidden bottom sheet.
            var bottomSheetState = GetBottomSheetState(savedInstanceState);
            _suggestedItemsBottomSheet = new SuggestedItemsBottomSheet(view, OnRecommendedItemClick, bottomSheetState);

            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            // With the listener removed, query text changes while paused do not reach
            // OnQueryTextChange until SetUpSearchView attaches it again.
            _searchView?.SetOnQueryTextListener(null);
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.PLSearch);
            _receiver.SetListener(this);
            // Registered here and unregistered in OnStop, so permission results are received only
            // while the fragment is started.
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter("PermissionResultAction"));
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Writes this fragment's keys into the same bundle before the base class saves its own
            // state.
            SaveInstanceState(outState);
            base.OnSaveInstanceState(outState);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.PLSearch);
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _permissionGranter = null;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Only a successful voice result is handled; the recognizer puts its candidate strings
            // in ExtraResults, and the first one is used.
            if (requestCode == VoiceResult && resultCode == (int)Result.Ok)
            {
                var matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                if (matches.Count != 0)
                {
                    _curQuery = matches[0];
                    // VoiceSearch submits the text through the SearchView, which leads to
                    // OnQueryTextChange and a search if the listener is attached.
                    VoiceSearch(_curQuery);
                }
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Models and the adapter are created only on the first call and then kept, so the
        /// adapter's contents survive later calls; a new ItemTouchHelper is attached on every call.
        /// It then runs the search for the current query, which shows suggestions when the query is
        /// empty, and sets _isDataLoaded only after that search finishes.
        /// </summary>
        protected override async void LoadData()
        {
            _searchModel = _searchModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreatePLItemSearchModel(IsContentsOnly);
            _suggestedItemsViewModel = _suggestedItemsViewModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreateSuggestedItemsViewModel();
            _addItemModel = _addItemModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);

            _itemsAdapter = _itemsAdapter ?? new ItemListAdapter(AddItemModel, this, this);
            _searchResultsRecyclerView.SetAdapter(_itemsAdapter);

            var swipeCallback = new SwipeItemCallback(this, this, _itemsAdapter, true, true, false);
            _itemTouchHelper = new ItemTouchHelper(swipeCallback);
            _itemTouchHelper.AttachToRecyclerView(_searchResultsRecyclerView);

            UpdateCustomItemText();

            // A null or empty _curQuery takes the suggested-items branch of SearchAsync.
            await SearchAsync(_curQuery);

            _isDataLoaded = true;
        }

        public override void SaveData()
        {
            // Clears the loaded flag, so sketch selection changes do not reload suggestions until
            // LoadData has completed again.
            _isDataLoaded = false;
        }

        public override bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_search_mic:
                    // Asks for microphone permission only; the answer comes back as a broadcast to
                    // OnReceive, which starts speech recognition if RecordAudio was granted.
                    _permissionGranter?.RequestPermission(Android.Manifest.Permission.RecordAudio, PermissionRequestCode);
                    return true;
                case Resource.Id.menu_add_items_to_estimate:
                    AddSelectedItemsAsync();
                    return true;
                case Resource.Id.menu_edit_items:
                    // The item stays disabled while EditSelectedItems runs and is enabled again
                    // after it returns.
                    item.SetEnabled(false);
                    EditSelectedItems();
                    item.SetEnabled(true);
                    return true;
                case Resource.Id.menu_add_items_to_macro:
                    AddSelectedToMacro();
                    return true;
            }

            return base.OnMenuItemClick(item);
        }

        public override void LoadActionBar()
        {
            // The listener is detached before the base class rebuilds the action bar;
            // SetUpSearchView attaches it again when the search item is initialized.
            _searchView?.SetOnQueryTextListener(null);
            base.LoadActionBar();
        }

        public override void LoadItemSelectedActionBar()
        {
            // While items are selected, the search view neither keeps focus nor reacts to text
            // changes.
            _searchView?.SetOnQueryTextListener(null);
            _searchView?.ClearFocus();
            base.LoadItemSelectedActionBar();
        }

        /// <summary>
        /// Called for each menu item as the action bar is built; it sets up the mic and search view
        /// and sets localized titles on the selection actions.
        /// </summary>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_search_mic:
                    SetUpMic(item);
                    break;
                case Resource.Id.menu_search_button:
                    SetUpSearchView(item);
                    break;
                case Resource.Id.menu_add_items_to_estimate:
                    item.SetTitle(RS.ADD_ITEMS);
                    break;
                case Resource.Id.menu_edit_items:
                    item.SetTitle(RS.EDIT);
                    break;
                case Resource.Id.menu_add_items_to_macro:
                    item.SetTitle(RS.ADD_TO_MACRO);
                    break;
            }
        }

        /// <summary>
        /// Acts only when the recycler view has no item animator, which OnCreateView arranges, and
        /// a view was given; the touch helper is then told that the swiped view has left the
        /// window.
        /// </summary>
        public override void OnViewSwiped(View view)
        {
            if( _searchResultsRecyclerView.GetItemAnimator() == null && view != null )
            {
                _itemTouchHelper?.OnChildViewDetachedFromWindow( view );
            }
        }

        /// <summary>
        /// The mic is hidden by default and shown only when the voice preference is on and the SDK
        /// level is above 15.
        /// </summary>
        static void SetUpMic(IMenuItem item)
        {
            item.SetVisible(false);
            if (Preferences.Instance.VoiceEnabled && (int)Build.VERSION.SdkInt > 15)
            {
                item.SetVisible(true);
            }
        }

        /// <summary>
        /// The search view is expanded at once, and the saved query is restored without submitting.
        /// The query listener is attached only after SetQuery, so restoring the text does not start
        /// a search.
        /// </summary>
        void SetUpSearchView(IMenuItem item)
        {
            item.ExpandActionView();
            item.SetOnActionExpandListener(this);
            _searchMenuItem = item;
            _searchView = item.ActionView.JavaCast<SearchView>();
            _searchView.QueryHint = IsContentsOnly ? RS.CONTENTS_SEARCH : RS.HINT_SEARCH_PRICE_LIST;
            _searchView.SetQuery(_curQuery, false);
            _searchView.SetOnQueryTextListener(this);
            // Focus is cleared when there is already a query, on the tablet list view, or outside
            // contents-only mode; the field keeps focus only for an empty contents-only search on
            // a phone.
            if (_searchView.Query.Length > 0 || Preferences.Instance.ListViewTablet || !IsContentsOnly)
            {
                _searchView.ClearFocus();
            }
        }

        /// <summary>
        /// Collapsing the search view is treated as a back press on the manager; returning false
        /// stops the view from collapsing.
        /// </summary>
        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            _provider?.ProvideManager()?.OnBackButton();
            return false;
        }

        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            return true;
        }

        /// <summary>
        /// Null text is rejected. While any item is selected the change is ignored, so the
        /// selection is not lost; otherwise the query and the custom-item label are updated, the
        /// selection is cleared and a search starts without being awaited. It returns true so the
        /// SearchView takes no default action.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (newText == null)
            {
                return false;
            }
            if (_itemsAdapter != null && !ItemAdapter.IsAnyItemSelected())
            {
                _curQuery = newText;
                UpdateCustomItemText();
                _itemsAdapter.DeselectAllItems();

                SearchAsync(_curQuery);
            }
            return true;
        }

        /// <summary>
        /// Submitting only hides the keyboard, because OnQueryTextChange has already searched for
        /// this text.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            var inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager?.HideSoftInputFromWindow(_searchView.WindowToken, HideSoftInputFlags.None);
            return true;
        }

        public void RemoveSearchListener()
        {
            _searchView?.SetOnQueryTextListener(null);
        }

        /// <summary>
        /// On the Go action, adds the first transfer item in the adapter, if there is one, and
        /// clears the query without submitting it. For other actions Handled stays false, so the
        /// editor's default handling goes on.
        /// </summary>
        void OnAddFirstItem(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Go)
            {
                var transferItem = _itemsAdapter.GetTransferItems().FirstOrDefault();
                if (transferItem != null)
                {
                    var snackbarRoot = _provider?.ProvideManager()?.View?.GetSnackbarRootView();
                    ItemUtil.AddItem(transferItem, AddItemModel, Activity, snackbarRoot);
                }
                _searchView.SetQuery(string.Empty, false);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared by OnSaveInstanceState and IBundleStorage.Store; it reads the bottom sheet
        /// created in OnCreateView.
        /// </summary>
        void SaveInstanceState(Bundle state)
        {
            state.PutString(CurrentQueryKey, _curQuery);
            state.PutInt(SelectedCategoryKey, (int)_selectedCategory);
            state.PutInt(SuggestedItemsBottomSheetStateKey, _suggestedItemsBottomSheet.CurrentState);
        }

        /// <summary>
        /// A null bundle leaves the fields as they are. A missing category key reads as 0, and a
        /// missing query reads as null, which means suggested-items mode.
        /// </summary>
        void RestoreFromInstanceState(Bundle state)
        {
            if (state != null)
            {
                _selectedCategory = (PLCategoryType)state.GetInt(SelectedCategoryKey);
                _curQuery = state.GetString(CurrentQueryKey);
                _searchView?.SetQuery(_curQuery, false);
            }
        }

        int GetBottomSheetState(Bundle state)
        {
            if (state != null)
            {
                return state.GetInt(SuggestedItemsBottomSheetStateKey, BottomSheetBehavior.StateHidden);
            }

            return BottomSheetBehavior.StateHidden;
        }

        void RegisterPermissions(Context context)
        {
            if (context is IPermissionHost host)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost( host );
            }
        }

        /// <summary>
        /// Logs the query as spoken, then lowercases and trims it and submits it, which puts the
        /// text through the same path as typed input.
        /// </summary>
        void VoiceSearch(string query)
        {
            ItemsLogger.ExecutedVoiceSearch(query);
            query = query.ToLower();
            query = query.Trim();
            _searchView.SetQuery(query, true);
        }

        /// <summary>
        /// Examples: null or "" shows suggestions, "ab" only clears the list, and "abc" searches
        /// the price list. A null query fails the length test and so reaches the suggestions
        /// branch, and both spinners start hidden on every path.
        /// </summary>
        async Task SearchAsync(string query)
        {
            _suggestedItemsSpinner.Visibility = ViewStates.Gone;
            _itemSearchSpinner.Visibility = ViewStates.Gone;

            // Cancels any search or suggestions load still running, so its later checks stop it
            // from writing to the adapter.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            // query too short: just clear the list
            if(query?.Length > 0 &&
               query?.Length < 3)
            {
                _itemsAdapter.Clear();
                return;
            }

            // just show suggested items or recently used
            if (IsInvalidSearchQuery(query))
            {
                // When the suggestions have loaded, Demonstrate runs on the list with
                // VisitedKey.PriceListSearchList.
                await ShowSuggestedItemsAsync(_selectedCategory)
                        .SafeContinueWith( () =>
                        {
                            _searchResultsRecyclerView.Demonstrate(VisitedKey.PriceListSearchList);
                        } );
            }
            else
            {
                // Without an EDPL an error dialog is shown and the search stops, leaving the list
                // as it was.
                if (!ValidateEdpl()) return;
                ClearPreviousResults();
                _itemSearchSpinner.Visibility = ViewStates.Visible;
                var searchResult = await SearchAsync(query, _cancellationTokenSource.Token);
                // A cancelled search leaves the spinner alone, because the newer load that
                // replaced it controls the view now.
                if (searchResult == SearchResult.Cancel)
                {
                    return;
                }

                _itemSearchSpinner.Visibility = ViewStates.Gone;
                // On failure the spinner is hidden but the empty view is not shown; a
                // table-not-found failure has already shown its own toast.
                if (searchResult == SearchResult.Failure)
                {
                    return;
                }
                // Only an empty PLSearchResults shows the "no items" view.
                if (_searchModel.PLSearchResults.Count() == 0)
                {
                    HandleNoResults();
                }
            }
        }

        /// <summary>
        /// Runs the model search, then resolves super items and then plain results, adding each row
        /// to the adapter as soon as it is resolved, so results appear one by one. The fragment and
        /// token are checked after the search and after both population steps, and it returns
        /// Cancel if the fragment is detached or the search was replaced. A missing search table
        /// shows a toast and returns Failure, and so does an OperationCanceledException.
        /// </summary>
        async Task<SearchResult> SearchAsync(string query, CancellationToken token)
        {
            try
            {
                await _searchModel.PLSearchAsync(query, token);
                if (!IsAdded || token.IsCancellationRequested)
                {
                    return SearchResult.Cancel;
                }
                await PopulateSuperItems(token);
                await PopulateTransferItems(token);
                if (!IsAdded || token.IsCancellationRequested)
                {
                    return SearchResult.Cancel;
                }
            }
            catch (ItemSearchTableNotFoundException e)
            {
                UiDisplayUtil.MakeCenteredToast(Activity, e.Message, ToastLength.Long).Show();
                return SearchResult.Failure;
            }
            catch (OperationCanceledException)
            {
                return SearchResult.Failure;
            }

            return SearchResult.Success;
        }

        /// <summary>
        /// Fetches a TransferItemDoc for each search result in order and stops at once if the
        /// fragment detaches or the token is cancelled. Results whose lookup fails are skipped;
        /// each one that succeeds is recorded in TransferItemDocs and appended to section 0.
        /// </summary>
        async Task PopulateTransferItems(CancellationToken token)
        {
            foreach (var item in _searchModel.PLSearchResults)
            {
                var result = await _searchModel.GetTransferItemDocAsync(item);
                if (!IsAdded || token.IsCancellationRequested)
                {
                    return;
                }
                if (!result.Success)
                {
                    continue;
                }

                _searchModel.TransferItemDocs.Add(result.TransferItem);
                _itemsAdapter.AddTransferItemToSection(ItemsSection, result.TransferItem);
            }
        }

        /// <summary>
        /// Each super item result takes one of three paths: a DefaultItem is looked up
        /// asynchronously (a failed lookup skips it), a ready DefaultTransferItem is used directly,
        /// and a result with neither is skipped. A resolved row is recorded in TransferItemDocs and
        /// added to section 0 together with its super item result.
        /// </summary>
        async Task PopulateSuperItems( CancellationToken token )
        {
            foreach (var searchResult in _searchModel.SuperItemResults)
            {
                Ixrerio.Busi.Transfer.TransferItemDoc transferItemDoc = null;

                if (searchResult.DefaultItem != null)
                {
                    // Example: "FOP" would not have a TransferItemDoc - this is the parent super item cell
                    var result = await _searchModel.GetTransferItemDocAsync(searchResult.DefaultItem);
                    if (!IsAdded || token.IsCancellationRequested)
                    {
                        return;
                    }

                    if (!result.Success)
                    {
                        continue;
                    }

                    transferItemDoc = result.TransferItem;
                }
                else if( searchResult.DefaultTransferItem != null )
                {
                    // Example: "CARPET BASE" would have TransferItemDoc - this is the child super item cell 
                    transferItemDoc = searchResult.DefaultTransferItem;
                }
                else
                {
                    continue;
                }

                _searchModel.TransferItemDocs.Add(transferItemDoc);
                _itemsAdapter.AddTransferItemToSection( ItemsSection, transferItemDoc, searchResult );
            }
        }

        /// <summary>
        /// In the global region the bottom sheet is dismissed. When online, it shows a refreshing
        /// state and loads suggestions based on recently added items, filling the sheet only if at
        /// least one item comes back. When offline, it shows a connection error and dismisses the
        /// sheet three seconds later if the fragment is still added.
        /// </summary>
        async void PopulateSuggestedItemsBottomSheet()
        {
            if (RegionUtil.IsGlobal)
            {
                _suggestedItemsBottomSheet?.DismissBottomSheet();
            }
            else if (NetworkConnectionState.Instance.HasInternetConnection)
            {
                _suggestedItemsBottomSheet.SetRefreshing(true);

                SuggestedItemsResult result = await _suggestedItemsViewModel.GetSuggestedItemsForRecentlyAddedItemsAsync(CancellationToken.None);
                if (result?.Items?.Any() == true)
                {
                    // The adapter turns the suggested docs into list items, with super items in
                    // place of the docs they cover, and the sheet shows that list.
                    List<TransferItemListItem> recommendedItems = _itemsAdapter.ReplaceItemsWithSuperItems(result.Items);
                    _suggestedItemsBottomSheet.Load(recommendedItems);
                }
            }
            else
            {
                _suggestedItemsBottomSheet.ShowConnectionError();

                var delay = TimeSpan.FromSeconds(3);
                await Task.Delay(delay);

                if (IsAdded)
                {
                    _suggestedItemsBottomSheet.DismissBottomSheet();
                }
            }
        }

        /// <summary>
        /// Returns false and shows a dismissing error dialog when the current project has no EDPL;
        /// otherwise it returns true.
        /// </summary>
        bool ValidateEdpl()
        {
            if (ModelManager.CurrentProjectModel.EDPL == null)
            {
                var dialog = XactMessageDialogFragment.CreateDismissing(null, RS.ERROR_UNABLE_TO_LOAD_PRICE_LIST,
                                                                        RS.OK, null, null, null, true);
                dialog.Show(FragmentManager, PriceListLoadErrorDialogTag);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pass in PLCategoryType.None to populate the suggested items section unfiltered.
        /// </summary>
        /// <returns>The suggested items async.</returns>
        /// <param name="categoryType">Category type.</param>
        async Task ShowSuggestedItemsAsync(PLCategoryType categoryType = PLCategoryType.None)
        {
            // Contents-only mode never loads suggestions; it only shows the empty view when the
            // adapter has no rows.
            if( IsContentsOnly )
            {
                SetEmptyViewVisibility(_itemsAdapter.ItemCount == 0);
                return;
            }

            // Stored before loading, so a category chosen from a tile is the one saved in the
            // bundle and reused by later reloads.
            _selectedCategory = categoryType;

            // Takes its own token, which cancels any search still running and lets a newer load
            // cancel this one.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;

            _suggestedItemsSpinner.Visibility = ViewStates.Visible;
            SetEmptyViewVisibility(false);
            _itemsAdapter.ShouldHighlightFirstItem = false;
            _itemsAdapter.ClickListener = this;
            if (_searchMenuItem != null && !_searchMenuItem.IsActionViewExpanded)
            {
                _searchMenuItem?.CollapseActionView();
            }
            _searchModel?.ClearPLSearchItems();

            int itemsShown = 0;
            // An active category filter keeps the recently used fallback from running, so a filter
            // with no matches shows the empty view instead.
            bool isCategoryFilterActive = categoryType != PLCategoryType.None;
            bool successfulNetworkResponse = true;
            
            if (_suggestedItemsViewModel.IsSuggestedItemsSupported)
            {
                var categoryTiles = new List<CategoryTile>();
                // Requests suggestions for the current category; PLCategoryType.None gives the
                // unfiltered list.
                var result = await _suggestedItemsViewModel.GetSuggestedItemsAsync(_selectedCategory);
                // If Items came back null on a load that was not cancelled, the list is cleared. Only a
                // NetworkTaskException counts as a connection failure.
                if (result.Items != null && !cancellationToken.IsCancellationRequested)
                {
                    if (result.RankedCategories != null)
                    {
                        // A tile is marked selected only when a filter is active and the tile's
                        // type matches it; with None, no tile is selected.
                        categoryTiles.AddRange(result.RankedCategories.Select(rankedCategory =>
                                                                              new CategoryTile(rankedCategory,
                                                                                               isCategoryFilterActive && rankedCategory.Type == _selectedCategory)));
                    }

                    var header = new ItemListHeaderData { Title = _suggestedItemsViewModel.GetTitle(),
                                                          Message = _suggestedItemsViewModel.GetSubtitle(),
                                                          RankedCategoryTiles = categoryTiles };
                    // Writes the header first and then the rows, and refreshes the bottom sheet
                    // each time suggestions load.
                    itemsShown = InsertSuperItemsInline(header, result.Items, cancellationToken);
                    PopulateSuggestedItemsBottomSheet();
                }
                else if (!cancellationToken.IsCancellationRequested)
                {
                    _itemsAdapter.Clear();
                    itemsShown = 0;
                    successfulNetworkResponse = !( result.Exception is NetworkTaskException );
                }
            }

            // Recently used items appear only when suggestions added no rows, no category filter
            // is active and this load is still current.
            if (itemsShown == 0 && !isCategoryFilterActive && !cancellationToken.IsCancellationRequested)
            {
                itemsShown = await ShowRecentlyUsedItemsAsync(successfulNetworkResponse, cancellationToken);
            }

            // The spinner and empty view are updated only if this load is still current and the
            // fragment is attached; after a network failure the empty view shows the connection
            // message.
            if (IsAdded && !cancellationToken.IsCancellationRequested)
            {
                _suggestedItemsSpinner.Visibility = ViewStates.Gone;
                SetEmptyViewVisibility(itemsShown == 0, !successfulNetworkResponse);
            }
        }

        /// <summary>
        /// Calls AddOrUpdateItems with null items to write the header over an empty section 0, then
        /// lets SuperItemReplacer combine the docs with super items and appends each entry in
        /// order. Null entries are skipped, and the return value counts only the rows actually
        /// added.
        /// </summary>
        int InsertSuperItemsInline( ItemListHeaderData header, List<TransferItemDoc> items, CancellationToken cancellationToken )
        {
            AddOrUpdateItems( header, null, cancellationToken );

            int itemsShown = 0;
            
            // The super item repository is resolved from the IoC container, and the current
            // culture code goes with it to the replacer.
            var superItemReplacer = new SuperItemReplacer(IoCContainer.Instance.Resolve<ISuperItemRepository>(), Preferences.Instance.CultureCode);
            superItemReplacer.ReplaceItemsWithSuperItems(items);

            for(int i = 0; i < superItemReplacer.ItemCount; i++ )
            {
                SuperItemReplacer.ItemType itemType = superItemReplacer.GetItemTypeAtIndex( i );
                switch (itemType)
                {
                    case SuperItemReplacer.ItemType.TransferItem:
                        {
                            TransferItemDoc transferItem = superItemReplacer.GetTransferItemAt( i );
                            if( transferItem == null )
                            {
                                continue;
                            }

                            itemsShown++;
                            _itemsAdapter.AddTransferItemToSection( ItemsSection, transferItem );
                            break;
                        }
                    case SuperItemReplacer.ItemType.SuperItem:
                        {
                            SuperItemSearchResult superItem = superItemReplacer.GetSuperItemAt( i );
                            if( superItem != null )
                            {
                                itemsShown++;
                                _itemsAdapter.AddTransferItemToSection( ItemsSection, superItem.DefaultTransferItem, superItem );
                            }
                            break;
                        }
                }
            }

            return itemsShown;
        }

        /// <summary>
        /// Creates the recently used model on first use and re-reads it on later calls, then
        /// fetches its docs. A non-empty list replaces section 0 under a "recently used" header,
        /// and an empty one clears the adapter. Nothing is changed once the token is cancelled.
        /// </summary>
        async Task<int> ShowRecentlyUsedItemsAsync(bool successfulNetworkResponse, CancellationToken cancellationToken)
        {
            int itemsShown = 0;
            UpdateRecentlyUsedItemsModel();
            var recentlyUsedTransferItems = await _recentlyUsedItemsModel.GetTransferItemDocsAsync(-1);
            if (!cancellationToken.IsCancellationRequested)
            {
                if (recentlyUsedTransferItems.Any())
                {
                    // The connection warning appears only when suggested items are supported but
                    // the last suggestions request failed with a network error.
                    bool showConnectionMessage = ( !successfulNetworkResponse && _suggestedItemsViewModel.IsSuggestedItemsSupported );
                    var header = new ItemListHeaderData { Title = RS.RECENTLY_USED_ITEMS, 
                                                          Message = showConnectionMessage ? RS.SUGGESTED_ITEMS_CHECK_CONNECTION : string.Empty,
                                                          MessageIconResId = showConnectionMessage ? Resource.Drawable.suggested_items_warning : -1 };
                    itemsShown = AddOrUpdateItems(header, recentlyUsedTransferItems, cancellationToken);
                }
                else
                {
                    _itemsAdapter.Clear();
                }
            }
            return itemsShown;
        }

        /// <summary>
        /// Returns -1 without touching the adapter when the fragment is detached or the load was
        /// cancelled. Otherwise it replaces section 0 with the header and items and returns the
        /// item count, which is 0 for null items.
        /// </summary>
        int AddOrUpdateItems(ItemListHeaderData header, List<TransferItemDoc> transferItems, CancellationToken cancellationToken)
        {
            if (!IsAdded || cancellationToken.IsCancellationRequested)
            {
                return -1;
            }

            _itemsAdapter.AddOrUpdateSection(new ItemListSection { Id = 0, Header = header, Items = transferItems });

            return transferItems?.Count ?? 0;
        }
        
        /// <summary>
        /// The text is set every time: the internet message when connectionError is true, otherwise
        /// the empty-list message.
        /// </summary>
        void SetEmptyViewVisibility(bool visible, bool connectionError = false)
        {
            _noSearchResults.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            _noSearchResults.Text = connectionError ? RS.UNABLE_CONNECT_INTERNET : RS.LBL_ITEMS_LIST_EMPTY;
        }

        void HandleNoResults()
        {
            SetEmptyViewVisibility(true);
        }

        /// <summary>
        /// Does nothing before the adapter exists; otherwise it clears the model's previous results
        /// and search items, empties the adapter and hides the empty view.
        /// </summary>
        void ClearPreviousResults()
        {
            if (_itemsAdapter != null)
            {
                _searchModel?.ClearPreviousResults();
                _searchModel?.ClearPLSearchItems();
                _itemsAdapter.Clear();
                SetEmptyViewVisibility(false);
            }
        }

        /// <summary>
        /// Starts the system recognizer with partial results enabled and a fixed language; the text
        /// comes back in OnActivityResult under VoiceResult. If recognition is unavailable, a toast
        /// is shown instead.
        /// </summary>
        void LaunchSpeechRecognition()
        {
            if (SpeechRecognizer.IsRecognitionAvailable(Activity))
            {
                var intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                intent.PutExtra(RecognizerIntent.ExtraPartialResults, true);
                intent.PutExtra(RecognizerIntent.ExtraLanguage, "en-US");
                StartActivityForResult(intent, VoiceResult);
            }
            else
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.SPEECH_RECOGNITION_NOT_AVAILABLE, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Example: an empty query shows RS.CREATE_CUSTOM_ITEM alone, while the query drywall shows
        /// RS.CREATE_CUSTOM_ITEM followed by a space and "drywall" in quotes.
        /// </summary>
        void UpdateCustomItemText()
        {
            _createCustomItem.Text = string.IsNullOrEmpty(_curQuery) ? RS.CREATE_CUSTOM_ITEM : RS.CREATE_CUSTOM_ITEM + " \"" + _curQuery + "\"";
        }

        void UpdateRecentlyUsedItemsModel()
        {
            if (_recentlyUsedItemsModel == null)
            {
                _recentlyUsedItemsModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateRecentlyUsedItemsModel(false);
            }
            else
            {
                _recentlyUsedItemsModel.Read();
            }
        }

        /// <summary>
        /// The dialog message depends on whether exactly one room is selected and whether the view
        /// model is a contractor type; the dialog's button event is routed to
        /// OnSuggestedItemFiltersChanged.
        /// </summary>
        void SuggestedItemsEditClicked(View view)
        {
            string message = string.Empty;
            if (_suggestedItemsViewModel.HasOneRoomSelected())
            {
                message = _suggestedItemsViewModel.IsContractorType ? RS.ESTIMATE_AND_ROOM_TYPE : RS.LOSS_AND_ROOM_TYPE;
            }
            else
            {
                message = _suggestedItemsViewModel.IsContractorType ? RS.TYPE_OF_ESTIMATE : RS.TYPE_OF_LOSS;
            }

            var suggestedItemsFilterDialog = new SuggestedItemsFilterDialog(message);
            suggestedItemsFilterDialog.OnXactDialogButton += OnSuggestedItemFiltersChanged;
            suggestedItemsFilterDialog.Show(FragmentManager, SuggestedItemsFilterDialogTag);
        }

        /// <summary>
        /// Runs for any button pressed, because btnPressed is not checked. It clears the selected
        /// tile, refreshes the header title and subtitle when suggestions are showing, and reloads
        /// the unfiltered suggestions.
        /// </summary>
        void OnSuggestedItemFiltersChanged(XactDialogFragment dlg, int btnPressed)
        {
            var viewHolder = GetHeaderViewHolder();
            viewHolder?.UpdateSelectedCategoryTile(null);
            if (IsSuggestedItems)
            {
                viewHolder?.UpdateTitle(_suggestedItemsViewModel.GetTitle());
                viewHolder?.UpdateMessage(_suggestedItemsViewModel.GetSubtitle(), -1);
            }

            ShowSuggestedItemsAsync(PLCategoryType.None).SafeContinueWith();
        }

        /// <summary>
        /// The header view holder updates the tile first, and tile.Selected is read afterwards: a
        /// selected tile filters by its category, and a tile that is now deselected resets the
        /// filter to None.
        /// </summary>
        void SuggestedItemsCategoryTileClicked( View view )
        {
            var tile = view.Tag as CategoryTile;
            if( tile != null )
            {
                // clear the filter if user taps on a selected category tile
                var viewHolder = GetHeaderViewHolder();
                viewHolder?.UpdateSelectedCategoryTile(tile);

                PLCategoryType categoryType = tile.Selected ? tile.Category.Type : PLCategoryType.None;
                ShowSuggestedItemsAsync(categoryType).SafeContinueWith();

                ItemsLogger.SuggestedItemsCategorySelected(tile.Category.Type.ToString());
            }
        }

        /// <summary>
        /// Uses the adapter's header index as a child index of the recycler view; it returns null
        /// when there is no header or when that child is not a header view holder.
        /// </summary>
        ItemListHeaderViewHolder GetHeaderViewHolder()
        {
            int headerIndex = _itemsAdapter.GetHeaderIndex(ItemsSection);
            if (headerIndex != -1)
            {
                var childAtPosition = _searchResultsRecyclerView.GetChildAt(headerIndex);
                var viewHolder = _searchResultsRecyclerView.GetChildViewHolder(childAtPosition) as ItemListHeaderViewHolder;
                if (viewHolder != null)
                {
                    return viewHolder;
                }
            }

            return null;
        }

        #region IBundleStorage 
        /// <summary>
        /// The uniqueKey is ignored; the fragment's fixed keys are written directly into the given
        /// bundle.
        /// </summary>
        public void Store(Bundle bundle, string uniqueKey)
        {
            SaveInstanceState(bundle);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            RestoreFromInstanceState(bundle);
        }
        #endregion

        /// <summary>
        /// Bottom sheet rows are not part of the list, so the click is passed on with position -1
        /// and marked as a recommended item in add mode.
        /// </summary>
        void OnRecommendedItemClick( int position )
        {
            var item = _suggestedItemsBottomSheet.ItemForPosition(position);
            OnItemClicked( -1, item.TransferItem, addMode: true, isRecommendedItem: true);
        }

        public override void OnItemClicked(int position, TransferItemDoc item, bool addMode, bool isRecommendedItem = false)
        {
            // Detaches the query listener before the base class handles the click, so any text
            // change during that handling does not start a search.
            _searchView?.SetOnQueryTextListener(null);
            base.OnItemClicked( position, item, addMode, isRecommendedItem );
        }

        #region VelroFenBroadcastReceiverListener 
        /// <summary>
        /// Handles only the permission broadcast whose request code matches this fragment's mic
        /// request, and starts speech recognition for each granted RecordAudio result in it.
        /// </summary>
        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                var results = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
                if (results.RequestCode == PermissionRequestCode)
                {
                    foreach (var result in results)
                    {
                        if (result.Permission == Android.Manifest.Permission.RecordAudio && result.IsPermissionGranted)
                        {
                            LaunchSpeechRecognition();
                        }
                    }
                }
            }
        }

        #endregion

        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Example: going from [1,2] to [1,2] does nothing, while going from [1,2] to [2], or
            // from or to null, counts as a change. The reload runs only when data has loaded and
            // the query is empty.
            if (_previousSketchSelections == null ||
               newSelections == null || !_previousSketchSelections.SequenceEqual(newSelections))
            {
                SelectedIndexes?.Clear();   // have to clear BEFORE checking IsAnyItemSelected => true and unselecting de-selecting suggested items
                if (_isDataLoaded && IsInvalidSearchQuery(_curQuery))
                {
                    if (IsSuggestedItems)
                    {
                        var viewHolder = GetHeaderViewHolder();
                        viewHolder?.UpdateSelectedCategoryTile(null);
                        viewHolder?.UpdateTitle(_suggestedItemsViewModel.GetTitle());
                        viewHolder?.UpdateMessage(_suggestedItemsViewModel.GetSubtitle(), -1);
                    }
                    // Reloads suggestions with no category filter, then runs Demonstrate on the
                    // list as SearchAsync does.
                    ShowSuggestedItemsAsync().SafeContinueWith(() =>
                    {
                        _searchResultsRecyclerView.Demonstrate(VisitedKey.PriceListSearchList);
                    });
                }
            }

            // Stored on every call, so the next call compares against this selection.
            _previousSketchSelections = newSelections;
        }

        /// <summary>
        /// Dispatches by view id: the custom-item label creates an item from the current query, the
        /// filter button opens the filter dialog, and the recommended-item widget acts as a
        /// category tile.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == _createCustomItem.Id)
            {
                CreateCustomItem(_curQuery);
            }
            else if (v.Id == Resource.Id.suggested_items_filter_button)
            {
                SuggestedItemsEditClicked(v);
            }
            else if (v.Id == Resource.Id.suggested_items_recommended_item_widget)
            {
                SuggestedItemsCategoryTileClicked(v);
            }
        }

        public override void OnItemsAdded(List<string> itemCodes)
        {
            base.OnItemsAdded(itemCodes);

            // Only the base handling runs when there is no adapter or no item codes.
            if (_itemsAdapter == null || itemCodes == null || itemCodes.Count == 0)
            {
                return;
            }

            // With an empty query and no category tiles in the header, as when recently used items
            // are showing, the whole suggestions list reloads with the current category; otherwise
            // only the bottom sheet is refreshed.
            if (IsInvalidSearchQuery(_curQuery) && !IsSuggestedItems)
            {
                ShowSuggestedItemsAsync(_selectedCategory).SafeContinueWith();
            }
            else
            {
                PopulateSuggestedItemsBottomSheet();
            }
        }

        /// <summary>
        /// Forwards a popup menu click to the assigned delegate, if there is one, and always
        /// reports the click as handled.
        /// </summary>
        class PopupMenuListener : Java.Lang.Object, PopupMenu.IOnMenuItemClickListener
        {
            public Action<IMenuItem> OnMenuItemClicked;

            public bool OnMenuItemClick(IMenuItem item)
            {
                OnMenuItemClicked?.Invoke(item);
                return true;
            }
        }

        /// <summary>
        /// Cancel means the fragment detached or a newer load took over, so the caller leaves the
        /// spinner alone. Failure hides the spinner without showing the empty view, and Success
        /// goes on to check for empty results.
        /// </summary>
        enum SearchResult
        {
            Failure,
            Success,
            Cancel
        }
    }
}
