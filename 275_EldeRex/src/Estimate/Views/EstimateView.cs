/*
 * A RelativeLayout that hosts the estimate screen: a collapsing app bar with one toolbar, an
 * optional header picture with a floating action button, a row of navigation items and a content
 * area. OnFinishInflate resolves all child views, so the remaining methods rely on inflation
 * having finished. SetupItemPerspective gives each navigation item a fragment-name string as its
 * Tag. Clicks go through SetNavItemByTag, which animates selection and reports real changes to the
 * IViewChangeListener. Master and details calls act on the same toolbar, so the master color
 * methods delegate to the details ones. Showing or hiding the picture toggles the app bar scroll
 * flags and the offset listener, which swaps the toolbar title as the bar collapses.
 */
using System;
using EldeRex.Estimate.Interfaces;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Java.Interop;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using Shared.Res;

namespace EldeRex.Estimate.Views
{
    /// <summary>
    /// Estimate view.
    /// </summary>
    public class EstimateView : RelativeLayout, View.IOnClickListener, TabLayout.IOnTabSelectedListener, AppBarLayout.IOnOffsetChangedListener, IEstimateView
    {
        /// <summary>
        /// Constructor used when the runtime wraps an existing Java object; like the other
        /// constructors it only calls Init.
        /// </summary>
        public EstimateView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public EstimateView(Context context)
            : base(context)
        {
            Init();
        }

        public EstimateView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        public EstimateView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        #region Constants

        private const int DrawerAnimationDuration = 150; // ms

        /// <summary>
        /// Opacity levels for navigation items; SelectedNavigationAlpha also serves as the resting
        /// scale of 1 for deselected items in SetNagivationSelectionState.
        /// </summary>
        private const float DeselectedNavigationAlpha = 0.75f;
        private const float SelectedNavigationAlpha = 1f;

        #endregion

        #region View Holding

        private AppBarLayout _toolbarLayout;
        private CollapsingToolbarLayout _collapsingToolbarLayout;
        private ImageView _itemPicture;

        /// <summary>
        /// MasterToolbar and DetailToolbar both return _toolbar, so master and details changes land
        /// on the same widget.
        /// </summary>
        public Android.Support.V7.Widget.Toolbar MasterToolbar => _toolbar;
        private Android.Support.V7.Widget.Toolbar _toolbar;
        public Android.Support.V7.Widget.Toolbar DetailToolbar => _toolbar;
        private FloatingActionButton _itemIconFAB;

        /// <summary>
        /// Kept so OnOffsetChanged can restore the title once the bar is fully collapsed, because
        /// ShowDetailsToolbarImage and OnOffsetChanged replace it with a blank.
        /// </summary>
        private string _itemTitle;
        private View _snackbarRootView;

        // Content Widgets
        private ViewGroup _contentHolder;
        /// <summary>
        /// Container of navigation items whose Tag strings are matched by SetNavItemByTag and
        /// FindFirstValidNavigationItem.
        /// </summary>
        private ViewGroup _itemViewChanger;

        // Listener
        private IViewChangeListener _listener;

        // Action Bar Holder
        private IActionBarHolder _actionBarHolder;

        #endregion

        private void Init()
        {
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            // All child lookups happen here; methods that use _toolbar, _itemPicture or
            // _itemIconFAB without null checks assume inflation has finished.
            _toolbarLayout = FindViewById<AppBarLayout>(Resource.Id.ItemAppBar);
            _toolbar = _toolbarLayout.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.EstimateToolbar);
            _toolbar.SetTitleTextAppearance(Context, Resource.Style.DetailsToolbarTitle);

            // Mutate gives this icon its own drawable state, so the color filters applied later do
            // not tint other users of the same resource.
            _toolbar.NavigationIcon = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_arrow_back_white_24dp).Mutate();

            _collapsingToolbarLayout = FindViewById<CollapsingToolbarLayout>(Resource.Id.ItemCollapsingToolbarLayout);

            // image
            _itemPicture = FindViewById<ImageView>(Resource.Id.ItemPicture);

            // fab
            _itemIconFAB = FindViewById<FloatingActionButton>(Resource.Id.ItemIconFAB);

            // toolbar layout stuff
            AppBarLayout.LayoutParams layoutParams =
                _collapsingToolbarLayout.LayoutParameters as AppBarLayout.LayoutParams;
            // The bar scrolls away with the content until only the toolbar is left, and snaps to
            // fully expanded or collapsed when scrolling stops.
            layoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed | AppBarLayout.LayoutParams.ScrollFlagSnap;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;
            // HideDetailsToolbarImage removes this listener and ShowDetailsToolbarImage re-adds
            // it.
            _toolbarLayout.AddOnOffsetChangedListener(this);

            _itemViewChanger = FindViewById<ViewGroup>(Resource.Id.ItemViewChanger);

            // snack bar
            _snackbarRootView = FindViewById(Resource.Id.EstimateActivityContainer);

            _contentHolder = FindViewById<ViewGroup>(Resource.Id.ContentHolder);
        }

        // Widget Clicks
        public void OnClick(View v)
        {
            // Only navigation items registered in SetupItemPerspective use this listener, and each
            // has a fragment-name Tag.
            var tag = v.Tag.ToString();

            // The listener hears only real changes; clicking the item that is already selected
            // returns false.
            if (SetNavItemByTag(tag))
            {
                _listener?.OnNavigationItemSelected(tag);
            }
        }


        /// <summary>
        /// Resolves the resource ids to colors and delegates to the Color overload.
        /// </summary>
        public void UpdateDetailsToolbarColor(int btnColorRes = Resource.Color.RedColorAccent, int toolbarColorRes = Resource.Color.GrayColorPrimary, int titleColorRes = Android.Resource.Color.White)
        {
            var btnColor = new Color(ContextCompat.GetColor(Context, btnColorRes));
            var toolbarColor = new Color(ContextCompat.GetColor(Context, toolbarColorRes));
            var titleColor = new Color(ContextCompat.GetColor(Context, titleColorRes));

            UpdateDetailsToolbarColor(btnColor, toolbarColor, titleColor);
        }
        public void UpdateDetailsToolbarColor(Color btnColor, Color toolbarColor, Color titleColor)
        {
            _toolbar?.NavigationIcon?.Mutate()?.SetColorFilter(btnColor, PorterDuff.Mode.SrcAtop);

            // set the toolbar color
            if (_itemPicture.Visibility == ViewStates.Visible)
            {
                _toolbar?.SetBackgroundColor(Color.Transparent);
            }
            else
            {
                _toolbar?.SetBackgroundColor(toolbarColor);
            }

            // tint the overflow icon
            _toolbar?.Post(() => _toolbar?.SetOverflowIconColor(btnColor));

            // set the toolbar color
            _toolbar?.NavigationIcon?.Mutate()?.SetColorFilter(btnColor, PorterDuff.Mode.SrcAtop);
            _toolbar?.SetTitleTextColor((int)titleColor);
            // The scrim is the color the collapsing layout shows over the picture once collapsed.
            _collapsingToolbarLayout?.SetContentScrimColor((int)toolbarColor);

            // handle the FAB coloring
            SetFabBackground(toolbarColor);
        }

        /// <summary>
        /// There is only one toolbar, so both master overloads forward to the details versions.
        /// </summary>
        public void UpdateMasterToolbarColor(int btnColorRes = Resource.Color.RedColorAccent, int toolbarColorRes = Resource.Color.GrayColorPrimary, int titleColorRes = Android.Resource.Color.White)
        {
            UpdateDetailsToolbarColor(btnColorRes, toolbarColorRes, titleColorRes);
        }

        public void UpdateMasterToolbarColor(Color btnColor, Color toolbarColor, Color titleColor)
        {
            UpdateDetailsToolbarColor(btnColor, toolbarColor, titleColor);
        }

        public void UpdateSearchActionViewColor(int colorRes)
        {
            var color = new Color(ContextCompat.GetColor(Context, colorRes));

            // Null-conditionals let the calls do nothing when the search action view parts are not
            // in the toolbar.
            _toolbar?.GetCollapsibleButton()?.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            _toolbar?.FindViewById<EditText>(Resource.Id.TransientSearchActionViewEditText)?.SetTextColor(color);

            var xButton = _toolbar?.FindViewById<ImageView>(Resource.Id.TransientSearchActionViewEraser);
            if (xButton != null)
            {
                // Mutate keeps the tint from spreading to other views that share this drawable.
                var imageView = xButton.Drawable.Mutate();
                imageView.SetTint((int)color);
                xButton.SetImageDrawable(imageView);
            }
        }

        public void SetMasterToolbarUpNavigation(bool showIt)
        {
            // Dereferences _actionBarHolder without a null check, so SetActionBarHolder must have
            // been called before any method that reaches this.
            _actionBarHolder.SetBackIndicator(showIt);
        }

        public void InvalidateToolbars()
        {
            _actionBarHolder?.InvalidateOptionsMenu();
        }

        public void SetMasterTitle(string title)
        {
            _actionBarHolder?.SetActionbarTitle(title);
        }

        public void SetActionBarHolder(IActionBarHolder holder)
        {
            _actionBarHolder = holder;
        }

        public View GetSnackbarRootView()
        {
            return _snackbarRootView;
        }

        #region Master

        public void OnOpenDetails()
        {
            SetMasterToolbarUpNavigation(true);
        }

        public void OnLeaveDetails()
        {
            SetMasterToolbarUpNavigation(false);

            // Restores the same colors the parameter defaults use.
            UpdateDetailsToolbarColor(Resource.Color.RedColorAccent, Resource.Color.GrayColorPrimary, Android.Resource.Color.White);
        }
        #endregion

        #region Details
        private void SetFabBackground(Color fabColor)
        {
            // The FAB's tint follows the toolbar color passed to UpdateDetailsToolbarColor.
            _itemIconFAB.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(fabColor);
        }

        public void SetDetailsToolbarImage(Android.Net.Uri uri)
        {
            if (uri != null)
            {
                // DiskCacheStrategy.All makes Glide cache both the original and the transformed
                // image on disk.
                var imageOptions = new RequestOptions().InvokeDiskCacheStrategy(DiskCacheStrategy.All);
                Glide.With(Context).Load(uri).Apply(imageOptions).Into(_itemPicture);

                // Glide loads asynchronously, so the picture area is shown before the image
                // arrives; a tap on the picture then opens the zoom activity for the same uri.
                ShowDetailsToolbarImage();

                // zoom
                _itemPicture.SetOnClickListener(new OnClickListener()
                {
                    OnClickAction = _ => LaunchPictureZoomDialog(uri)
                });
            }
            else
            {
                // A null uri removes the zoom click and hides the picture, the FAB and the scroll
                // behavior.
                _itemPicture.SetOnClickListener(null);
                HideDetailsToolbarImage();
            }
        }

        public void SetFabIcon(int iconID)
        {
            var drawable = ContextCompat.GetDrawable(Context, iconID).Mutate();
            _itemIconFAB.SetImageDrawable(drawable);
        }

        public void SetDetailsToolbarIcon(string icon)
        {
            // GetDimension returns pixels as a float, truncated here and used for both width and
            // height.
            var size = (int)Resources.GetDimension(Resource.Dimension.iconSizeSmall);

            // A null icon sets a null logo, which removes any logo from the toolbar.
            FontIconDrawable drawable = icon != null ? new FontIconDrawable(Context, icon, size, size) : null;
            _toolbar.Logo = drawable;
        }

        public void SetDetailsToolbarTitle(string title)
        {
            _toolbar.Title = title;
            // Stored so OnOffsetChanged can put the title back after it has been blanked.
            _itemTitle = title;
        }

        public void CollapseToolbar()
        {
            // Collapses the app bar to the toolbar only.
            _toolbarLayout.SetExpanded(false);
        }

        public void SetViewChangeListener(IViewChangeListener listener)
        {
            _listener = listener;
        }

        public void SetMainDetailsPerspective()
        {
            // The main details view shows the navigation row but never the picture.
            _itemViewChanger.Visibility = ViewStates.Visible;
            HideDetailsToolbarImage();
        }

        public void SetNonePerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            HideDetailsToolbarImage();
        }

        public void SetEditItemPerspective()
        {
            // Edit perspectives hide the navigation row and show the up arrow, and leave the
            // picture state unchanged.
            _itemViewChanger.Visibility = ViewStates.Gone;
            SetMasterToolbarUpNavigation(true);
        }

        public void SetEditBulkItemsPerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            SetMasterToolbarUpNavigation(true);
        }

        public void SetEmptyViewPerspective()
        {
            // An empty view looks the same as the none perspective: no navigation row and no
            // picture.
            SetNonePerspective();
        }

        /// <summary>
        /// Tag strings set here are what OnClick passes to the listener and what SetNavItemByTag
        /// matches; a hidden inventory item gets no Tag or click listener from this call.
        /// </summary>
        public void SetupItemPerspective(bool needsInventory, bool hasPurchasedContents)
        {
            // inventory
            var inventoryNavView = _itemViewChanger.FindViewById(Resource.Id.ItemViewChangerInventory);
            if (needsInventory)
            {
                _itemViewChanger.FindViewById<TextView>(Resource.Id.ItemViewChangerInventoryTV).Text = RS.INVENTORY;
                inventoryNavView.Tag = "ItemsInventoryFragment";
                inventoryNavView.SetOnClickListener(this);
            }
            else
            {
                inventoryNavView.Visibility = ViewStates.Gone;
            }

            // items
            _itemViewChanger.FindViewById<TextView>(Resource.Id.ItemViewChangerItemsTV).Text = RS.ITEMS;
            var itemsNavView = _itemViewChanger.FindViewById(Resource.Id.ItemViewChangerItems);
            itemsNavView.Tag = "PricelistSearchFragment";
            itemsNavView.SetOnClickListener(this);

            // macros
            _itemViewChanger.FindViewById<TextView>(Resource.Id.ItemViewChangerMacrosTV).Text = RS.MACROS;
            var macrosNavView = _itemViewChanger.FindViewById(Resource.Id.ItemViewChangerMacros);
            macrosNavView.Tag = "EldeRex.fragments.MacrosFragment";
            macrosNavView.SetOnClickListener(this);

            // combined search
            _itemViewChanger.FindViewById<TextView>(Resource.Id.ItemViewChangerCombinedSearchTV).Text = RS.CONTENTS;
            var combinedSearchNavigationView = _itemViewChanger.FindViewById(Resource.Id.ItemViewChangerCombinedSearch);
            combinedSearchNavigationView.Tag = "ContentsCombinedSearchFragment";
            combinedSearchNavigationView.SetOnClickListener(this);
            if (!hasPurchasedContents)
            {
                combinedSearchNavigationView.Visibility = ViewStates.Gone;
            }

            // ref search
            _itemViewChanger.FindViewById<TextView>(Resource.Id.ItemViewChangerRefSearchTV).Text = RS.REFERENCE_SEARCH_TAB;
            var refSearchNavView = _itemViewChanger.FindViewById(Resource.Id.ItemViewChangerRefSearch);
            refSearchNavView.Tag = "EldeRex.fragments.RefSearchFragment";
            refSearchNavView.SetOnClickListener(this);
        }

        /// <summary>
        /// Example: Inventory is selected and the tag is "PricelistSearchFragment". Inventory is
        /// deselected, the items entry is selected, and the method returns true. Calling it again
        /// with the same tag returns false and changes nothing.
        /// </summary>
        public bool SetNavItemByTag(string tag)
        {
            var changed = true;

            if (string.IsNullOrEmpty(tag))
            {
                // An empty tag means the first child that has a non-empty Tag; if none has one,
                // tag stays empty and child 0 is selected below.
                tag = FindFirstValidNavigationItem();
            }

            for (int i = 0; i < _itemViewChanger.ChildCount; i++)
            {
                var child = _itemViewChanger.GetChildAt(i);

                // Returns false only when the requested item is already selected.
                if (tag == child.Tag?.ToString() && child.Selected)
                    changed = false;

                // Reached only when no child carries a Tag, so the first child is selected.
                if (string.IsNullOrEmpty(tag) && i == 0)
                {
                    SetNavigationSelectionState(child, true);
                }
                else if (child.Tag?.ToString() != tag && child.Selected)
                {
                    // deselect the selected view
                    SetNavigationSelectionState(child, false);
                }
                else if (child.Tag?.ToString() == tag && !child.Selected)
                {
                    // select the view matching the tag
                    SetNavigationSelectionState(child, true);
                }

            }
            return changed;
        }

        public void OnOpenRelatedItems()
        {
            SetMasterToolbarUpNavigation(true);
        }

        public void OnOpenInventoryNote()
        {
            SetMasterToolbarUpNavigation(true);
        }

        public int? EnterOverview(int overviewResId)
        {
            // EnterOverview, ExitOverview and EnterOverviewDetails each return 0 whatever id they
            // receive.
            return 0;
        }

        public int? ExitOverview(int overviewResId)
        {
            return 0;
        }

        public int? EnterOverviewDetails(int overviewResId)
        {
            return 0;
        }
        #endregion

        private void ShowDetailsToolbarImage()
        {
            // A single space blanks the shown title while the picture is expanded; OnOffsetChanged
            // restores _itemTitle when fully collapsed.
            _toolbar.Title = " ";
            _toolbar?.SetBackgroundColor(Color.Transparent);
            _itemPicture.Visibility = ViewStates.Visible;
            _itemIconFAB.Visibility = ViewStates.Visible;

            var layoutParams = _collapsingToolbarLayout.LayoutParameters as AppBarLayout.LayoutParams;
            layoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed | AppBarLayout.LayoutParams.ScrollFlagSnap;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;

            // Removing before adding keeps the listener from being registered twice when the
            // picture is shown repeatedly.
            _toolbarLayout.RemoveOnOffsetChangedListener(this);
            _toolbarLayout.AddOnOffsetChangedListener(this);
        }

        private void HideDetailsToolbarImage()
        {
            _itemIconFAB.Visibility = ViewStates.Gone;
            _itemPicture.Visibility = ViewStates.Gone;

            var layoutParams = _collapsingToolbarLayout.LayoutParameters as AppBarLayout.LayoutParams;
            // Zero clears every scroll flag, so the app bar stays fixed while there is no picture.
            layoutParams.ScrollFlags = 0; // disable scroll flags
            _collapsingToolbarLayout.LayoutParameters = layoutParams;

            _itemIconFAB.SetImageDrawable(null);
            // Clearing both images keeps the previous item's picture and icon from reappearing
            // when the picture is shown again.
            _itemPicture.SetImageBitmap(null);

            // The offset listener is added back when the picture is shown again.
            _toolbarLayout.RemoveOnOffsetChangedListener(this);
        }

        private void LaunchPictureZoomDialog(Android.Net.Uri uri)
        {
            var intent = ZoomableImageActivity.GetIntent(Context, uri);
            Context.StartActivity(intent);
        }

        private string FindFirstValidNavigationItem()
        {
            int childIndex = 0;
            string tag = null;
            // Scans children in order and stops at the first non-empty Tag; returns null when no
            // child has one.
            while (string.IsNullOrEmpty(tag) && _itemViewChanger.ChildCount > childIndex)
            {
                tag = _itemViewChanger.GetChildAt(childIndex++).Tag?.ToString();
            }

            return tag;
        }

        private void SetNavigationSelectionState(View selectedView, bool selected)
        {
            selectedView.Selected = selected;

            // Maps each navigation container to its icon and text children; any other id only
            // changes Selected.
            switch (selectedView.Id)
            {
                case Resource.Id.ItemViewChangerRefSearch:
                    SetNagivationSelectionState(Resource.Id.ItemViewChangerRefSearchIV, Resource.Id.ItemViewChangerRefSearchTV, selected);
                    break;
                case Resource.Id.ItemViewChangerInventory:
                    SetNagivationSelectionState(Resource.Id.ItemViewChangerInventoryIV, Resource.Id.ItemViewChangerInventoryTV, selected);
                    break;
                case Resource.Id.ItemViewChangerItems:
                    SetNagivationSelectionState(Resource.Id.ItemViewChangerItemsIV, Resource.Id.ItemViewChangerItemsTV, selected);
                    break;
                case Resource.Id.ItemViewChangerMacros:
                    SetNagivationSelectionState(Resource.Id.ItemViewChangerMacrosIV, Resource.Id.ItemViewChangerMacrosTV, selected);
                    break;
                case Resource.Id.ItemViewChangerCombinedSearch:
                    SetNagivationSelectionState(Resource.Id.ItemViewChangerCombinedSearchIV, Resource.Id.ItemViewChangerCombinedSearchTV, selected);
                    break;
            }
        }

        private void SetNagivationSelectionState(int iconResource, int textResource, bool selected)
        {
            float alpha = selected ? SelectedNavigationAlpha : DeselectedNavigationAlpha;
            // Example: selected gives alpha 1 and scale 1.2; deselected gives alpha 0.75 and scale
            // 1.
            float scale = selected ? 1.2f : SelectedNavigationAlpha;

            // Looked up from the whole layout, not from _itemViewChanger, by the ids the switch
            // above passed in.
            var textView = FindViewById(textResource);
            var image = FindViewById(iconResource);

            // Icon and label animate together over 100 ms.
            textView.Animate().Alpha(alpha).ScaleX(scale).ScaleY(scale).SetDuration(100).Start();
            image.Animate().Alpha(alpha).ScaleX(scale).ScaleY(scale).SetDuration(100).Start();
        }

        #region Event Handlers
        public void OnTabReselected(TabLayout.Tab tab)
        {
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            // The tab's Tag string is passed straight to the listener.
            _listener?.OnSubViewChanged(tab.Tag.ToString());
        }

        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            // Both locals are reset on every call, so each offset is judged alone.
            var isShow = true;
            var scrollRange = -1;
            if (scrollRange == -1)
            {
                scrollRange = appBarLayout.TotalScrollRange;
            }

            // Example: TotalScrollRange 300 and verticalOffset -300 sum to 0, meaning fully
            // collapsed, so the stored title returns; any other offset blanks it with a space.
            if (scrollRange + verticalOffset == 0)
            {
                _toolbar.Title = _itemTitle;
                isShow = true;
            }
            else if (isShow)
            {
                _toolbar.Title = " ";
                isShow = false;
            }
        }
        #endregion
    }
}
