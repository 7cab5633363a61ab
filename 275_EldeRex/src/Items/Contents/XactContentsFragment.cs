/*
 * Lets the user search a price-list contents catalog and pick items to add, on top of
 * ItemSelectionFragment, which provides the selection mode, action bars and add/edit actions. The
 * current query is the shared state. Typing updates it and the custom-item label, and submitting
 * runs Search. Search checks the network and the price list, then starts an asynchronous search
 * whose results fill one adapter section on the UI thread. The query is saved and restored through
 * Store and Retrieve and run again in LoadData. The search view's query listener is detached
 * before either action bar is rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Interop;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using Res = Shared.Res.RS;
using SearchView = Android.Support.V7.Widget.SearchView;
using static Android.Views.View;

namespace EldeRex.Items.Contents
{
    public class XactContentsFragment : ItemSelectionFragment, IMenuItemOnActionExpandListener, IOnClickListener, TextView.IOnEditorActionListener, SearchView.IOnQueryTextListener, IBundleStorage, ISearchView
    {
        public const string FragmentTag = "EldeRex.fragments.XactContentsFragment";
        private const string PriceListLoadErrorDialogTag = "PriceListLoadErrorDialog";
        /// <summary>
        /// Bundle key under which Store and Retrieve keep the current query.
        /// </summary>
        private const string CurrentQueryKey = "EldeRex.fragments.XactContentsFragment.CurrentQuery";

        /// <summary>
        /// All results share this one section id, so each completed search replaces the previous
        /// list.
        /// </summary>
        private const int ItemListAdapterSectionId = 0;

        private AddItemModel _addItemModel;
        private RecyclerView _recyclerView;
        private ItemListAdapter _itemsAdapter;
        private SearchView _searchView;
        private ProgressBar _progressBar;
        private string _curQuery;
        private LinearLayout _noResultsLayout;
        /// <summary>
        /// Its label repeats the current query, and clicking it creates a custom item from that
        /// query.
        /// </summary>
        private XactCreateCustomItemView _createCustomItem;

        public override string Title => string.Empty;

        public override int ContentDescriptionResId => Resource.String.fragment_xactcontents_description;

        public override string Tag => FragmentTag;

        protected override IItemSelectionAdapter ItemAdapter => _itemsAdapter;

        protected override bool AddMode => true;

        protected override int? ActionBarResourceId => Resource.Menu.xactcontents;

        protected override int? SelectedActionBarResourceId => Resource.Menu.xactcontents_selected;

        protected override AddItemModel AddItemModel => _addItemModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.contents, container, false);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.contentsRegular);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _recyclerView.AddItemDecoration(new TransferItemListDivider(Activity));
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _createCustomItem = view.FindViewById<XactCreateCustomItemView>(Resource.Id.createCustomItem);
            _createCustomItem.SetOnClickListener(this);

            InitSearchEmptyView(view);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.ContentsSearch);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.ContentsSearch);
        }

        #region ItemSelectionFragment
        /// <summary>
        /// The add-item model is created once and reused, but a new adapter and swipe helper are
        /// built on each call.
        /// </summary>
        protected override void LoadData()
        {
            if (_addItemModel == null)
            {
                _addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();
            }

            _itemsAdapter = new ItemListAdapter(AddItemModel, this, this)
            {
                ForceNoDisplayCatSel = true
            };

            _recyclerView.SetAdapter(_itemsAdapter);
            // Only left swipes are enabled on result rows.
            var callback = new SwipeItemCallback(this, this, _itemsAdapter, isRightSwipeEnabled: false, isLeftSwipeEnabled: true);
            new ItemTouchHelper(callback).AttachToRecyclerView(_recyclerView);

            // Null means no query was ever typed or restored. An empty restored string still
            // reaches Search.
            if (_curQuery != null)
            {
                Search();
            }
        }

        /// <summary>
        /// Nothing to persist here; the query is kept through Store instead.
        /// </summary>
        public override void SaveData()
        {
        }

        private void SetUpSearchView(IMenuItem searchItem)
        {
            // Opens the search box at once. Collapsing it triggers back navigation (see
            // OnMenuItemActionCollapse).
            searchItem.ExpandActionView();
            searchItem.SetOnActionExpandListener(this);
            _searchView = searchItem.ActionView.JavaCast<SearchView>();
            _searchView.QueryHint = IsContentsOnly ? Res.CONTENTS_SEARCH : Res.HINT_SEARCH_XACTCONTENTS;
            // Submit is false, so restoring the text does not start a search.
            _searchView.SetQuery(_curQuery, false);
            _searchView.SetOnQueryTextListener(this);

            // Keeps the keyboard from popping up when a query is already present or in the tablet
            // list view.
            if (_searchView.Query.Length > 0 || Preferences.Instance.ListViewTablet)
            {
                _searchView.ClearFocus();
            }
        }

        /// <summary>
        /// Titles the menu items, wires up search and hides bulk select. Other ids are left as they
        /// are.
        /// </summary>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_add:
                    {
                        item.SetTitle(Res.ADD_ITEMS);
                        return;
                    }

                case Resource.Id.action_edit:
                    {
                        item.SetTitle(Res.EDIT);
                        return;
                    }

                case Resource.Id.action_search:
                    {
                        SetUpSearchView(item);
                        return;
                    }

                case Resource.Id.action_bulkselect:
                    {
                        item.SetVisible(false);
                        return;
                    }

                case Resource.Id.action_filter:
                    {
                        item.SetTitle(Res.FILTER_VIEW_TITLE);
                        return;
                    }
            }
        }


        public override bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_add:
                    {
                        AddSelectedItemsAsync();
                        return true;
                    }

                case Resource.Id.action_edit:
                    {
                        EditSelectedItems();
                        return true;
                    }

                case Resource.Id.action_filter:
                    {
                        // Does nothing if any link in the provider chain is null.
                        _provider?.ProvideManager()?.Navigator?.LaunchFilterContents();
                        return true;
                    }

                default:
                    {
                        return base.OnMenuItemClick(item);
                    }
            }
        }

        public override void LoadActionBar()
        {
            // Detaches the old search view's query listener before the bar is rebuilt.
            _searchView?.SetOnQueryTextListener(null);
            base.LoadActionBar();
        }

        public override void LoadItemSelectedActionBar()
        {
            _searchView?.SetOnQueryTextListener(null);
            // Also takes focus off the search box when the selection bar replaces the normal one.
            _searchView?.ClearFocus();
            base.LoadItemSelectedActionBar();
        }

        #endregion

        #region Empty view
        private void InitSearchEmptyView(View view)
        {
            _noResultsLayout = view.FindViewById<LinearLayout>(Resource.Id.searchEmpty);
            view.FindViewById<TextView>(Resource.Id.headerText).Text = Res.LBL_ITEMS_LIST_EMPTY;
            view.FindViewById<TextView>(Resource.Id.summaryText).Text = Res.LBL_ITEMS_LIST_EMPTY_FILTER;
            var image = view.FindViewById<ImageView>(Resource.Id.imageView);
            // SrcAtop tints the empty-state image with the primary color.
            image.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.primaryColor)), PorterDuff.Mode.SrcAtop);
        }
        #endregion

        #region search
        /// <summary>
        /// Runs the checks in order: network, then keyboard, then price list, then the search
        /// itself. An early return leaves the current results on screen.
        /// </summary>
        private void Search()
        {
            if (!HasAvailableNetwork())
            {
                UiDisplayUtil.MakeBottomToast(Context, Res.ERROR_NO_NETWORK, ToastLength.Long).Show();
                return;
            }

            // Skipped when the fragment has no activity or the search view has not been created
            // yet.
            if (Activity?.GetSystemService(Context.InputMethodService) is InputMethodManager inputManager && _searchView != null)
            {
                inputManager.HideSoftInputFromWindow(_searchView.WindowToken, 0);
            }

            // Without a loaded price list (EDPL) there is nothing to search, so only an error
            // dialog is shown.
            if (ModelManager.CurrentProjectModel.EDPL == null)
            {
                XactMessageDialogFragment.CreateDismissing(null, Res.ERROR_UNABLE_TO_LOAD_PRICE_LIST, Res.OK).Show(FragmentManager, PriceListLoadErrorDialogTag);
                return;
            }

            if (!string.IsNullOrEmpty(_curQuery))
            {
                // Puts the text back into the box, for example after a restored query is searched
                // from LoadData.
                _searchView?.SetQuery(_curQuery, false);
            }

            _progressBar.Visibility = ViewStates.Visible;
            // A new search model is built for each call. If searches overlap, the one that
            // finishes last fills the section.
            var search = ModelManager.CurrentProjectModel.ItemModelFactory.CreateXactContentsSearchModel();
            search.StartSearch(_curQuery, OnSearchCompleted);
            UpdateCustomItemText();
        }


        private bool HasAvailableNetwork()
        {
            return NetworkConnectionState.Instance.IsNetworkAvailable;
        }

        /// <summary>
        /// Removes the results section and shows the "no results" layout.
        /// </summary>
        private void ClearXactContents()
        {
            _itemsAdapter.RemoveSection(ItemListAdapterSectionId);
            _noResultsLayout.Visibility = ViewStates.Visible;
        }

        private void OnSearchCompleted(List<TransferItemDoc> items)
        {
            // Results are dropped if the fragment is no longer attached to an activity.
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // An empty result list removes the current section and shows the empty view.
                if (items.Any())
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    var section = new ItemListSection
                    {
                        Id = ItemListAdapterSectionId,
                        Items = items,
                    };

                    // Replaces section 0 with the new items, or adds it if the list is empty.
                    _itemsAdapter.AddOrUpdateSection(section);
                    if (items.Any())
                    {
                        _noResultsLayout.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    ClearXactContents();
                }
            });
        }

        private void UpdateCustomItemText()
        {
            // For the query chair, the label becomes CREATE_CUSTOM_ITEM followed by a space and
            // "chair" in quotes. An empty query shows the plain text.
            _createCustomItem.Text = string.IsNullOrEmpty(_curQuery) ? Res.CREATE_CUSTOM_ITEM : $"{Res.CREATE_CUSTOM_ITEM} \"{_curQuery}\"";
        }
        #endregion search

        public void Store(Bundle bundle, string uniqueKey)
        {
            bundle.PutString(CurrentQueryKey, _curQuery);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            _curQuery = bundle.GetString(CurrentQueryKey);
        }

        /// <summary>
        /// Returning false stops the collapse, and back navigation runs instead.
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

        public void RemoveSearchListener()
        {
            _searchView?.SetOnQueryTextListener(null);
        }
        #region Search handlers

        /// <summary>
        /// Typing never searches by itself. While items are selected, query and label stay
        /// unchanged. Clearing the text empties the results.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (newText == null)
            {
                return false;
            }

            if (Activity != null && !ItemAdapter.IsAnyItemSelected())
            {
                _curQuery = newText;
                UpdateCustomItemText();

                if (_curQuery.Length == 0)
                {
                    ClearXactContents();
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike typing, submitting updates the query and searches even while items are selected.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            _curQuery = query;
            Search();
            return true;
        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // Searches with the stored query and does not read the text from v.
            if (actionId == ImeAction.Search)
            {
                Search();
                return true;
            }

            return false;
        }

        public void OnClick(View v)
        {
            // Passes the current query, which may be null or empty, as the custom item's starting
            // text.
            if (v.Id == _createCustomItem.Id)
            {
                CreateCustomItem(_curQuery);
            }
        }
        #endregion
    }
}
