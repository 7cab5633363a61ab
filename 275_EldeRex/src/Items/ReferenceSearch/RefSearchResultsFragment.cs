/*
 * Shows the items for a reference-search parent topic, grouped under headers, once a hot spot has
 * been picked on the topic's image. OnCreate rebuilds the model from Arguments, which hold the
 * parent topic code and an optional hot spot id. LoadData shows the image as a thumbnail and opens
 * RefSearchImageDialog when no hot spot is chosen yet. The dialog reports back through OnDimiss
 * and HotSpotSelected, which either loads the items directly or, on small and normal screens,
 * first stores the hot spot and turns the screen to portrait. OnHotSpotSelected restarts a loader,
 * and its OnLoadFinished builds the grouped adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Project.ItemEntry;
using Shared.RefSearch;
using Shared.Res;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Busi.Transfer;
using View = Android.Views.View;

namespace EldeRex.Items.ReferenceSearch
{
	public class RefSearchResultsFragment : ItemSelectionFragment, View.IOnClickListener, Android.Support.V4.App.LoaderManager.ILoaderCallbacks, RefSearchImageDialog.IOnDismissListener, IBundleStorage
    {
        public const string FragmentTag = "EldeRex.fragments.RefSearchResultsFragment";
        /// <summary>
        /// Keys shared by Arguments and the Store/Retrieve bundle, prefixed with FragmentTag so
        /// they stay distinct.
        /// </summary>
        const string ParentTopicCodeKey = FragmentTag + ".ParentTopicCode";
        const string ParentTopicDescriptionKey = FragmentTag + ".ParentTopicDescription";
        const string SelectedHotspotIdKey = FragmentTag + ".SelectedHotspotId";
        const string ExpandedGroupIndexKey = FragmentTag + ".ExpandedGroupIndex";
        const int RefSearchLoaderId = 44;
        /// <summary>
        /// Hot spot id used as a marker for a dialog closed without a choice; LoadData backs out of
        /// the fragment when it sees it.
        /// </summary>
        const int NoSelection = int.MaxValue;

        ImageView _imageView;
        RecyclerView _recyclerView;
        XactListHeader _parentHeaderLabel;
        int _headerHeight;
        ReferenceSearchResultsAdapter _adapter;
        ReferenceSearchModel _refSearchModel;
        AddItemModel _addItemModel;
        TextView _emptyView;
        View _progressView;
		/// <summary>
		/// Codes of checked items saved in OnPause; IsItemSelected consumes them.
		/// </summary>
		List<string> _selectedItemCodes;
        /// <summary>
        /// Adapter header position to expand after the next load; set to -1 when the hot spot
        /// changes.
        /// </summary>
        int _expandedGroupIndex = -1;

        public override string Title
        {
            // The title is the parent topic description passed to Create or restored by Retrieve.
            get { return Arguments.GetString(ParentTopicDescriptionKey); }
        }

        public override string Tag
        {
            get { return FragmentTag; }
        }

        public override int ContentDescriptionResId => Resource.String.contentdescription_search_results;

        protected override IItemSelectionAdapter ItemAdapter
        {
            get { return _adapter; }
        }

        protected override bool AddMode
        {
            get { return true; }
        }

        protected override int? ActionBarResourceId
        {
            get { return null; }
        }

        protected override int? SelectedActionBarResourceId
        {
            get { return Resource.Menu.fragment_add_selected_items; }
        }

        protected override AddItemModel AddItemModel
        {
            get { return _addItemModel; }
        }

        /// <summary>
        /// Stores the parent topic code and description in Arguments so they survive recreation by
        /// the fragment manager.
        /// </summary>
        public static RefSearchResultsFragment Create(string parentTopicCode, string parentTopicDescription)
        {
            var fragment = new RefSearchResultsFragment();
            var args = new Bundle();
            args.PutString(ParentTopicCodeKey, parentTopicCode);
            args.PutString(ParentTopicDescriptionKey, parentTopicDescription);
            fragment.Arguments = args;
            return fragment;
        }

        public RefSearchResultsFragment() : base()
        {
            IsSubFragment = true;
        }

        /// <summary>
        /// Writes state only once an adapter exists; the stored hot spot id is 0 when none is
        /// selected.
        /// </summary>
        public void Store(Bundle bundle, string uniqueKey)
        {
            if (_adapter != null)
            {
                bundle.PutInt(ExpandedGroupIndexKey, _adapter.ExpandedHeaderPosition);
                bundle.PutString(ParentTopicCodeKey, Arguments.GetString(ParentTopicCodeKey));
                bundle.PutString(ParentTopicDescriptionKey, Arguments.GetString(ParentTopicDescriptionKey));
                bundle.PutLong(SelectedHotspotIdKey, (_refSearchModel != null && _refSearchModel.SelectedHotSpot != null) ?
                    _refSearchModel.SelectedHotSpot.Id : 0);
            }
        }

        /// <summary>
        /// Copies the stored values back into Arguments, where OnCreate reads them; the hot spot id
        /// is copied only if it is present.
        /// </summary>
        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            var args = Arguments ?? new Bundle();
            _expandedGroupIndex = bundle.GetInt(ExpandedGroupIndexKey, -1);
            args.PutString(ParentTopicCodeKey, bundle.GetString(ParentTopicCodeKey));
            args.PutString(ParentTopicDescriptionKey, bundle.GetString(ParentTopicDescriptionKey));

            if (bundle != null && bundle.ContainsKey(SelectedHotspotIdKey))
            {
                args.PutLong(SelectedHotspotIdKey, bundle.GetLong(SelectedHotspotIdKey));
            }

            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ItemsData refSearchData = ItemUtil.GetRefSearchData(Activity);
            _refSearchModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateReferenceSearchModel(refSearchData, Preferences.Instance.RefSearchDir);
            // Finds the parent topic by the code in Arguments, then finds the hot spot among its
            // default topic's hot spots by the stored id. A missing id reads as 0, which selects
            // nothing unless some hot spot has id 0.
            _refSearchModel.SelectedParentTopic = _refSearchModel.RSParentTopics.Find(parentTopic =>
                  parentTopic.Code == Arguments.GetString(ParentTopicCodeKey));
            var hotspots = refSearchData.GetHotSpots(_refSearchModel.SelectedParentTopic.DefaultTopic.Id);
            _refSearchModel.SelectedHotSpot = hotspots.Find(hotspot => hotspot.Id == Arguments.GetLong(SelectedHotspotIdKey));
            _addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentReferenceSearchResults, container, false);
            _parentHeaderLabel = view.FindViewById<XactListHeader>(Resource.Id.label);
            _parentHeaderLabel.Visibility = ViewStates.Gone;
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.topicRecyclerView);
            _recyclerView.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));
            _recyclerView.AddItemDecoration(new TransferItemListDivider(Activity));
            _emptyView = view.FindViewById<TextView>(Resource.Id.empty_view);
            _progressView = view.FindViewById(Resource.Id.progressBar);
            _imageView = view.FindViewById<ImageView>(Resource.Id.refSearchImage);
            _imageView.SetOnClickListener(this);
            var outValue = new TypedValue();
            var metrics = new DisplayMetrics();
            // The action bar height is resolved from the theme only once and kept in
            // _headerHeight.
            Activity.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, outValue, true);
            var windowManager = Activity.GetSystemService(Context.WindowService) as IWindowManager;
            if (windowManager != null && _headerHeight == 0)
            {
                windowManager.DefaultDisplay.GetMetrics(metrics);
                _headerHeight = (int)outValue.GetDimension(metrics);
            }
            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            if (_adapter != null)
            {
                // Saved so the same group is expanded and the same items are checked when the list
                // is rebuilt.
                _expandedGroupIndex = _adapter.ExpandedHeaderPosition;
                _selectedItemCodes = _adapter.GetSelectedItems().Select(transferItem => transferItem.GetCode()).ToList();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // A dialog restored by the fragment manager was built with the default constructor and
            // has no listener, so one is attached here.
            var fragment = (RefSearchImageDialog)FragmentManager.FindFragmentByTag(RefSearchImageDialog.FragmentTag);
            if (fragment != null)
            {
                fragment.SetDismissListener(this);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Releases the orientation that the dialog and HotSpotSelected set on small and normal
            // screens.
            if (UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal))
            {
                ((Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
            }
        }

        protected override void LoadData()
        {
            // The reference search image is in the fragment and thus recreated everytime the fragment is created.
            // This will cause the image to be large to small and back again when navigating to a fragment and back.
            // This will load the image after we know we already have the selected hotspot and as a result prevents the image from
            // displaying the large version before this.
            LoadImage(_refSearchModel.SelectedParentTopic);
            // Empties the list until a hot spot's items are loaded.
            ClearListView();
            var fragment = FragmentManager.FindFragmentByTag(RefSearchImageDialog.FragmentTag);
            // With no hot spot yet, the dialog opens unless one is already showing. With a hot
            // spot on a small or normal screen, portrait is requested if no dialog is open.
            if (_refSearchModel.SelectedHotSpot == null)
            {
                if (fragment == null)
                {
                    var dlg = RefSearchImageDialog.Create(_refSearchModel.SelectedParentTopic, _refSearchModel.SelectedHotSpot);
                    dlg.SetDismissListener(this);
                    dlg.Show(FragmentManager, RefSearchImageDialog.FragmentTag);
                }
            }
            else if (UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal))
            {
                if (fragment == null)
                {
                    ((Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }

            if (_refSearchModel.SelectedHotSpot != null)
            {
                // This is the marker HotSpotSelected leaves when the dialog was closed with
                // nothing chosen.
                if (_refSearchModel.SelectedHotSpot.Id == NoSelection)
                {
                    // User selected back
                    _refSearchModel.SelectedHotSpot = null;
                    ((Activity)Activity).OnBackPressed();
                    return;
                }
                // Reloads the items for the stored hot spot.
                OnHotSpotSelected(_refSearchModel.SelectedHotSpot);
            }
        }

		public override void SaveData()
		{
		}

        /// <summary>
        /// Routes the selection action bar's commands to the add, edit and macro actions; returning
        /// true marks the click as handled.
        /// </summary>
        public override bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuAddSelectedItems:
                    AddSelectedItemsAsync();
                    return true;

                case Resource.Id.menuEditSelectedItems:
                    EditSelectedItems();
                    return true;

                case Resource.Id.menuAddToMacro:
                    AddSelectedToMacro();
                    return true;

                default:
                    return base.OnMenuItemClick(item);
            }
        }

        /// <summary>
        /// Sets each menu item's title from RS.
        /// </summary>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuAddSelectedItems:
                    item.SetTitle(RS.ADD_ITEMS);
                    break;

                case Resource.Id.menuEditSelectedItems:
                    item.SetTitle(RS.EDIT);
                    break;

                case Resource.Id.menuAddToMacro:
                    item.SetTitle(RS.ADD_TO_MACRO);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Remove succeeds only for the first match, so each saved code re-checks one item and the
        /// list shrinks as items are matched; before any pause the list is null and nothing is
        /// checked.
        /// </summary>
        public override bool IsItemSelected(TransferItemDoc transferItem, int itemIndex)
        {
            return _selectedItemCodes?.Remove(transferItem.GetCode()) ?? false;
        }

        void LoadImage(RSParentTopic pTopic)
        {
            // The thumbnail bitmap is set exactly as decoded, with no size limit like the
            // dialog's.
            var fullImagePath = pTopic.FullImage;

            if (fullImagePath != null)
            {
                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeStream(Context.Assets.Open(System.IO.Path.Combine(ReferenceSearchModel.RefSearchFolder, fullImagePath)));
                _imageView.SetImageBitmap(bitmap);
            }
        }

        void ClearListView()
        {
            _parentHeaderLabel.Text = string.Empty;
            _recyclerView.SetAdapter(null);
        }

        /// <summary>
        /// Handles the dialog's result, where null means closed with no choice and sets the
        /// NoSelection marker. Picking the same hot spot again on a large screen changes nothing,
        /// while a new one clears the list and the expanded group and reloads the action bar. On
        /// small and normal screens the method then only stores the hot spot and requests portrait,
        /// leaving the item load to LoadData; on other screens the items load at once.
        /// </summary>
        void HotSpotSelected(HotSpot hs)
        {
            bool requestOrientation = UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal);

            if (hs == null) // Null when the dismiss button is clicked
            {
                _refSearchModel.SelectedHotSpot = new HotSpot { Id = NoSelection };
                if (requestOrientation)
                {
                    ((Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
                return;
            }

            bool hotSpotSelected = _refSearchModel.SelectedHotSpot != null && _refSearchModel.SelectedHotSpot.Id == hs.Id;
            if (hotSpotSelected && !requestOrientation)
            {
                return;
            }

            if (!hotSpotSelected)
            {
                _expandedGroupIndex = -1;
                _recyclerView.SetAdapter(null);
                LoadActionBar();
            }

            if (requestOrientation)
            {
                _refSearchModel.SelectedHotSpot = hs;
                ((Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                OnHotSpotSelected(hs);
            }
        }

        /// <summary>
        /// Tapping the thumbnail reopens the dialog with the current hot spot so it shows as
        /// selected.
        /// </summary>
        public void OnClick(View v)
        {
            var dlg = RefSearchImageDialog.Create(_refSearchModel.SelectedParentTopic, _refSearchModel.SelectedHotSpot);
            dlg.SetDismissListener(this);
            DialogFragmentPresenter.Show(FragmentManager, RefSearchImageDialog.FragmentTag, dlg);
        }

        /// <summary>
        /// Records the hot spot, shows its header description and the progress bar, and restarts
        /// the loader, which discards any load started for an earlier hot spot; the results arrive
        /// in OnLoadFinished.
        /// </summary>
        void OnHotSpotSelected(HotSpot hs)
        {
            if (hs == null)
            {
                return;
            }

            _refSearchModel.SelectedHotSpot = hs;
            var refSearchHeader = _refSearchModel.RefSearchData.GetRSParentHeader(hs.Code);
            _parentHeaderLabel.Text = refSearchHeader.Desc;
            _parentHeaderLabel.Visibility = ViewStates.Visible;

            if (_refSearchModel.SelectedHotSpot != null && _refSearchModel.SelectedHotSpot.Id != hs.Id)
            {
                _expandedGroupIndex = -1;
            }

            _progressView.Visibility = ViewStates.Visible;
            Android.Support.V4.App.LoaderManager.GetInstance(this).RestartLoader(RefSearchLoaderId, null, this);
        }

        public void OnDimiss(HotSpot hs)
        {
            // OnDimiss gets called when views are opened on top of this fragment (i.e. the RefSearchImageDialog).
            // This will cause OnDismiss to be called to cancel the Dialog we are opening. Adding a null check
            // here is a fix for that.
            if (Activity != null)
            {
                HotSpotSelected(hs);
            }
        }

        /// <summary>
        /// Each restart builds a new loader over the shared model, which holds the selected hot
        /// spot.
        /// </summary>
        Android.Support.V4.Content.Loader Android.Support.V4.App.LoaderManager.ILoaderCallbacks.OnCreateLoader(int id, Bundle args)
        {
			return new RefSearchItemsLoader(_refSearchModel, Context);
        }

        /// <summary>
        /// Builds a new adapter each time, adding a header for each selected header that has items;
        /// headers with no items are skipped.
        /// </summary>
        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            if (data == null)
            {
                return;
            }

            var headers = _refSearchModel.SelectedHeaders;
            _adapter = new ReferenceSearchResultsAdapter(_addItemModel, this, this);
            new ItemTouchHelper(new SwipeItemCallback(this, this, _adapter, true, true, false)).AttachToRecyclerView(_recyclerView);

            for (int i = 0; i < headers.Count; i++)
            {
                var refSearchHeader = headers[i];
                var refSearchItems = _refSearchModel.GetItemsForHeader(refSearchHeader.Code);
                if (refSearchItems.Any())
                {
                    _adapter.AddHeaderWithItems(refSearchHeader.Desc, refSearchItems);
                }
            }

            // Reopens the group saved in _expandedGroupIndex.
            _adapter.ExpandHeaderAtPosition(_expandedGroupIndex);

            // With no items at all, the empty label shows and _adapter is cleared, so Store writes
            // nothing and OnPause keeps its earlier values.
            if (_adapter.ItemCount != 0)
            {
                _emptyView.Visibility = ViewStates.Gone;
                _recyclerView.SetAdapter(_adapter);
            }
            else
            {
                _emptyView.Text = RS.LBL_ITEMS_LIST_EMPTY;
                _emptyView.Visibility = ViewStates.Visible;
                _adapter = null;
                _recyclerView.SetAdapter(null);
            }

            _progressView.Visibility = ViewStates.Gone;
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
            // Placeholder, required for interface.
        }
    }
}
