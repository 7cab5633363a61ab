/*
 * Custom ConstraintLayout for the estimate screen: a master toolbar, a sliding items drawer with a
 * collapsible photo header and a FAB, a strip of tagged navigation views, and overview panels
 * whose width is animated. OnFinishInflate resolves every child view, and the public methods rely
 * on it having run. A click on a navigation view goes through SetNavItemByTag, which updates the
 * highlight, and then reaches the IViewChangeListener. The perspective methods toggle the strip,
 * the items toolbar and the photo header. Showing or hiding the header also switches the scroll
 * flags and the offset listener, and that listener swaps the toolbar title between blank and the
 * item title as the header collapses.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Java.Interop;
using System;
using EldeRex.Estimate.Interfaces;

using EldeRex.AndroidShared.Utilities;
using Android.Support.Constraints;

using Android.Support.V4.Widget;
using Constraint = Android.Support.Constraints.ConstraintLayout;
using Toolbar = Android.Support.V7.Widget.Toolbar;

using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Activities;

namespace EldeRex.Estimate.Views
{
    /// <summary>
    /// The view is its own listener for several roles. It handles clicks on navigation views,
    /// animator events (registered only by OnLeaveDetails, to hide the drawer), tab selection
    /// (forwarded to the view-change listener) and app bar offset changes (for the title swap).
    /// </summary>
    public class EstimateViewWithDrawer : Constraint, View.IOnClickListener, IEstimateView, Animator.IAnimatorListener, TabLayout.IOnTabSelectedListener, AppBarLayout.IOnOffsetChangedListener
	{

        /// <summary>
        /// Shared by the drawer slide and the overview width animation. AnimateOverviewWidth also
        /// returns it plus 100 ms as the wait time for its callers.
        /// </summary>
        const int DrawerAnimationDuration = 150;
        const float DeselectedNavigationAlpha = 0.75f;
        const float SelectedNavigationAlpha = 1.0f;

        private AppBarLayout _drawerAppBarContainer;
        private CollapsingToolbarLayout _collapsingToolbarLayout;
        private ImageView _itemPicture;
        
        private Toolbar _masterToolbar;
        private Toolbar _itemsToolbar;
        private View _snackbarRootView;
        private ViewGroup _contentHolder;
        private View _itemsDrawer;
        
        /// <summary>
        /// Navigation strip whose children carry string tags. SetNavItemByTag matches those tags,
        /// and OnClick passes them on to the listener.
        /// </summary>
        private ViewGroup _itemViewChanger;
        
        private FloatingActionButton _itemIconFAB;

        /// <summary>
        /// Holds the last title given to SetDetailsToolbarTitle, so OnOffsetChanged can restore it
        /// after ShowDetailsToolbarImage blanks the toolbar title.
        /// </summary>
        private string _itemTitle;

        private IViewChangeListener _listener;
        private IActionBarHolder _actionBarHolder;

        /// <summary>
        /// Only one overview width animation is tracked; while it runs, AnimateOverviewWidth
        /// refuses to start another one.
        /// </summary>
        private ValueAnimator _overviewAnimator;

        public Toolbar MasterToolbar { get { return _masterToolbar; } }
        public Toolbar DetailToolbar { get { return _itemsToolbar; } }
        
        public EstimateViewWithDrawer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public EstimateViewWithDrawer(Context context) : base(context)
        {
            Init();
        }

        public EstimateViewWithDrawer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public EstimateViewWithDrawer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        private void Init()
        {
        }
        /// <summary>
        /// Resolves every child view and sets up the toolbars and the collapsing header. Most other
        /// members dereference these fields directly, so they must not be called before inflation
        /// finishes.
        /// </summary>
        protected override void OnFinishInflate(){
            base.OnFinishInflate();

            var masterAppBar = FindViewById<AppBarLayout>(Resource.Id.estimate_view_with_drawer_overview_appbar_container_root);
            _masterToolbar = masterAppBar.FindViewById<Toolbar>(Resource.Id.toolbar);

            // Mutate gives this toolbar its own copy of the drawable, so later colour filters do
            // not change other users of the same resource.
            _masterToolbar.NavigationIcon = ContextCompat.GetDrawable(this.Context, Resource.Drawable.ic_close_app_action_blue).Mutate();
            _masterToolbar.NavigationContentDescription = Resources.GetString(Resource.String.cd_close);

            _masterToolbar.Title = string.Empty;

            _drawerAppBarContainer = FindViewById<AppBarLayout>(Resource.Id.estimate_view_with_drawer_items_appbar_container_root);
            
            _itemsToolbar = _drawerAppBarContainer.FindViewById<Toolbar>(Resource.Id.estimate_view_with_drawer_items_appbar_toolbar);
            _itemsToolbar.SetTitleTextAppearance(Context, Resource.Style.CustomContentDescELEMENT_TITLE_Toolbar_Title);

            _itemsToolbar.NavigationIcon = ContextCompat.GetDrawable(this.Context, Resource.Drawable.ic_close_app_action_blue).Mutate();
            _itemsToolbar.NavigationContentDescription = Resources.GetString(Resource.String.cd_back);

            _collapsingToolbarLayout = FindViewById<CollapsingToolbarLayout>(
                Resource.Id.estimate_view_with_drawer_collapsible_toolbar_layout
            );
            _itemPicture = FindViewById<ImageView>(Resource.Id.estimate_view_with_drawer_item_picture);
            _itemIconFAB = FindViewById<FloatingActionButton>(Resource.Id.estimate_view_with_drawer_item_icon_fab);

            // Scroll, snap and exit-until-collapsed let the photo header collapse into the
            // toolbar. ExitItemOverviewFragment and HideDetailsToolbarImage reset these flags to
            // 0, and ShowDetailsToolbarImage sets them back.
            var layoutParams = (AppBarLayout.LayoutParams)_collapsingToolbarLayout.LayoutParameters;
            layoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll | AppBarLayout.LayoutParams.ScrollFlagSnap | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;
            // HideDetailsToolbarImage removes this listener, and ShowDetailsToolbarImage
            // registers it again.
            _drawerAppBarContainer.AddOnOffsetChangedListener(this);

            _itemsDrawer = FindViewById(Resource.Id.estimate_view_with_drawer_items_appbar_container);
            _itemViewChanger = FindViewById<ViewGroup>(Resource.Id.view_changer_container);
            _snackbarRootView = FindViewById(Resource.Id.estimate_view_with_drawer_snackbar_root);
            _contentHolder = FindViewById<ViewGroup>(Resource.Id.estimate_view_with_drawer_item_container);
        }

        public void OnClick(View v)
        {
            // The clicked view must carry a tag. The listener is told only when SetNavItemByTag
            // reports a change, so tapping the item that is already selected sends nothing.
            string tag = v.Tag.ToString();
            var ok = SetNavItemByTag(tag);
            if (ok == true)
            {
                _listener?.OnNavigationItemSelected(tag);
            }
        }

        public void UpdateDetailsToolbarColor(int btnColorRes = Resource.Color.gray_traffic_blue, int toolbarColorRes = Resource.Color.toolbar_bkgd, int titleColorRes = Android.Resource.Color.White)
        {
            var btnColor = new Color(ContextCompat.GetColor(Context, btnColorRes));
            var toolbarColor = new Color(ContextCompat.GetColor(Context, toolbarColorRes));
            var titleColor = new Color(ContextCompat.GetColor(Context, titleColorRes));

            UpdateDetailsToolbarColor(btnColor, toolbarColor, titleColor);
        }

        public void UpdateDetailsToolbarColor(Color btnColor, Color toolbarColor, Color titleColor)
        {
            // With the item photo showing, the toolbar is made transparent so the photo shows
            // through the expanded header; otherwise it gets the solid toolbar colour.
            if (_itemPicture.Visibility == ViewStates.Visible)
            {
                _itemsToolbar?.SetBackgroundColor(Color.Transparent);
            }
            else
            {
                _itemsToolbar?.SetBackgroundColor(toolbarColor);
            }
            _itemsToolbar?.Post(() => _itemsToolbar?.SetOverflowIconColor(btnColor));
            // The mutated icon is tinted with SrcAtop, which recolours only its opaque pixels.
            _itemsToolbar?.NavigationIcon?.Mutate()?.SetColorFilter(btnColor, PorterDuff.Mode.SrcAtop);

            _itemsToolbar?.SetTitleTextColor(titleColor);

            // The content scrim is the colour the collapsing layout shows once the header has
            // collapsed over the photo, so it matches the toolbar; the FAB gets the same colour.
            _collapsingToolbarLayout?.SetContentScrimColor(toolbarColor);

            SetFabBackground(toolbarColor);
        }

        public void UpdateMasterToolbarColor(int btnColorRes = Resource.Color.gray_traffic_blue, int toolbarColorRes = Resource.Color.toolbar_bkgd, int titleColorRes = Android.Resource.Color.White)
        {
            var btnColor = new Color(ContextCompat.GetColor(Context, btnColorRes));
            var toolbarColor = new Color(ContextCompat.GetColor(Context, toolbarColorRes));
            var titleColor = new Color(ContextCompat.GetColor(Context, titleColorRes));

            UpdateMasterToolbarColor(btnColor, toolbarColor, titleColor);
        }

        public void UpdateMasterToolbarColor(Color btnColor, Color toolbarColor, Color titleColor)
        {
            _masterToolbar?.SetBackgroundColor(toolbarColor);
            _masterToolbar?.Post(() => _masterToolbar?.SetOverflowIconColor(btnColor));
            _masterToolbar?.NavigationIcon?.Mutate()?.SetColorFilter(btnColor, PorterDuff.Mode.SrcAtop);
            _masterToolbar?.SetTitleTextColor(titleColor);
        }

        public void UpdateSearchActionViewColor(int colorRes)
        {
            var color = new Color(ContextCompat.GetColor(Context, colorRes));
            // Recolours parts of a search action view in the master toolbar: the collapse button,
            // the multiline text field and the close button. The null checks skip any part that is
            // not present at the moment.
            _masterToolbar?.GetCollapsibleButton()?.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            _masterToolbar?.FindViewById<EditText>(Resource.Id.search_src_text_multiline)?.SetTextColor(color);
            var closeButton = _masterToolbar?.FindViewById<ImageView>(Resource.Id.search_close_btn);
            if (closeButton != null)
            {
                // The close icon is mutated and set again, so the tint applies only to this
                // button's copy.
                var closeDrawable = closeButton.Drawable.Mutate();
                closeDrawable.SetTint(color);
                closeButton.SetImageDrawable(closeDrawable);
            }
        }

        public void SetMasterToolbarUpNavigation(bool showIt)
        {
            // Call only after SetActionBarHolder, because the holder is dereferenced without a
            // null check here.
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

            // The holder also receives clicks on the items toolbar's navigation icon.
            _itemsToolbar?.SetNavigationOnClickListener(holder);
        }

        public View GetSnackbarRootView()
        {
            return _snackbarRootView;
        }

        public void OnOpenDetails()
        {
            // The drawer is made visible first, then slides in from one measured width off to the
            // right (TranslationX = MeasuredWidth) to its resting position at 0.
            _itemsDrawer.Visibility = ViewStates.Visible;
            var animator = ObjectAnimator.OfFloat(_itemsDrawer, "TranslationX", _itemsDrawer.MeasuredWidth, 0);
            animator.SetInterpolator(new DecelerateInterpolator());
            animator.SetDuration(DrawerAnimationDuration);
            animator.Start();
        }

        public void OnLeaveDetails()
        {
            if (_itemsDrawer == null)
            {
                return;
            }

            // Slides the drawer out to the right. Registering this view as listener makes
            // OnAnimationEnd set the drawer to Gone once it is off screen.
            var animator = ObjectAnimator.OfFloat(_itemsDrawer, "TranslationX", 0, _itemsDrawer.MeasuredWidth);
            animator.SetInterpolator(new AccelerateInterpolator());
            animator.SetDuration(DrawerAnimationDuration);
            animator.AddListener(this);
            animator.Start();
        }

        /// <summary>
        /// Hides the photo and the FAB and stops the header from collapsing. Unlike
        /// HideDetailsToolbarImage, it keeps the loaded images and leaves the offset listener
        /// registered.
        /// </summary>
        public void ExitItemOverviewFragment()
        {
            _itemIconFAB.Visibility = ViewStates.Gone;
            _itemPicture.Visibility = ViewStates.Gone;
            var layoutParams = (AppBarLayout.LayoutParams)_collapsingToolbarLayout.LayoutParameters;
            layoutParams.ScrollFlags = 0;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;
        }
        
        private void SetFabBackground(Color fabColor) {
            _itemIconFAB.BackgroundTintList = ColorStateList.ValueOf(fabColor);
        }

        /// <summary>
        /// A non-null URI loads the image into the header with Glide, caching both source and
        /// transformed data on disk, shows the header, and makes a tap open the image in a zoom
        /// activity. A null URI removes the tap handler and hides the header.
        /// </summary>
        public void SetDetailsToolbarImage(Android.Net.Uri uri) {
            if (uri != null) {
                var options = new RequestOptions().InvokeDiskCacheStrategy(DiskCacheStrategy.All);
                Glide.With(Context)
                        .Load(uri)
                        .Apply(options)
                        .Into(_itemPicture);

                ShowDetailsToolbarImage();

                _itemPicture.SetOnClickListener(new OnClickListener {
                    OnClickAction = view =>
                    {
                        LaunchPictureZoomDialog(uri);
                    }
                });
            }
            else {
                _itemPicture.SetOnClickListener(null);
                HideDetailsToolbarImage();
            }
        }

        public void SetFabIcon(int iconID) {
            var overlay = ContextCompat.GetDrawable(Context, iconID).Mutate();
            _itemIconFAB.SetImageDrawable(overlay);
        }

        public void SetDetailsToolbarIcon(string icon) {
            var iconSizeInPixels = (int)Resources.GetDimension(Resource.Dimension.product_size_regular);
            // The icon is drawn as a square font glyph sized by the product_size_regular
            // dimension; a null icon clears the toolbar logo.
            var iconFont = icon == null ? null : new FontIconDrawable(Context, icon, iconSizeInPixels, iconSizeInPixels);
            _itemsToolbar.Logo = iconFont;
        }

        public void SetDetailsToolbarTitle(string title)
        {
            _itemsToolbar.Title = title;
            _itemTitle = title;
            // The title must be non-null. The content description is derived from it, e.g. " Wall
            // Paint" becomes "cd_wall_paint".
            _itemsToolbar.ContentDescription = "cd_" + title.ToLower().Trim().Replace(" ", "_");	
            _itemsToolbar.SetTitleContentDescription(title);
        }

        public void CollapseToolbar()
        {
            _drawerAppBarContainer.SetExpanded(false);
        }

        public void SetViewChangeListener(IViewChangeListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// The perspective methods set which parts of the details area are shown. This one shows
        /// the navigation strip and the items toolbar without the photo header; SetNonePerspective
        /// does the same but hides the strip.
        /// </summary>
        public void SetMainDetailsPerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Visible;
            _itemsToolbar.Visibility = ViewStates.Visible;
            HideDetailsToolbarImage();
        }

        public void SetNonePerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            _itemsToolbar.Visibility = ViewStates.Visible;
            HideDetailsToolbarImage();
        }

        public void SetEditItemPerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            _itemsToolbar.Visibility = ViewStates.Visible;
            // Editing a single item is the perspective that shows the photo header, which also
            // turns on collapsing and the offset-driven title swap.
            ShowDetailsToolbarImage();
        }

        public void SetEditBulkItemsPerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            // The bulk-edit perspective leaves the items toolbar and header untouched; it only
            // hides the strip and turns on up navigation in the master toolbar.
            SetMasterToolbarUpNavigation(true);
        }

        public void SetEmptyViewPerspective()
        {
            _itemViewChanger.Visibility = ViewStates.Gone;
            _itemsToolbar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Labels each navigation entry and gives it the tag that OnClick passes to the listener.
        /// Inventory is hidden unless needed, and contents are hidden unless purchased. The
        /// inventory entry gets a tag and click handler only when it is needed, so a hidden one
        /// keeps whatever tag it had.
        /// </summary>
        public void SetupItemPerspective(bool needsInventory, bool hasPurchasedContents)
        {
            var viewInventory = _itemViewChanger.FindViewById(Resource.Id.view_inventory_root);
            if (needsInventory)
            {
                var viewInventoryText = _itemViewChanger.FindViewById<TextView>(Resource.Id.view_inventory_text);
                viewInventory.Tag = "ItemsInventoryFragment";
                viewInventoryText.Text = Shared.Res.RS.INVENTORY;
                viewInventory.SetOnClickListener(this);
            }
            else
            {
                viewInventory.Visibility = ViewStates.Gone;
            }

            var viewItemsTitle = _itemViewChanger.FindViewById<TextView>(Resource.Id.view_changer_items_title);
            viewItemsTitle.Text = Shared.Res.RS.ITEMS;
            var viewItemsRoot = _itemViewChanger.FindViewById(Resource.Id.view_changer_items_root);
            viewItemsRoot.Tag = "PricelistSearchFragment";
            viewItemsRoot.SetOnClickListener(this);

            var viewMacros = _itemViewChanger.FindViewById<TextView>(Resource.Id.view_changer_macros_title);
            viewMacros.Text = Shared.Res.RS.MACROS;
            var viewMacrosRoot = _itemViewChanger.FindViewById(Resource.Id.view_changer_macros_root);
            viewMacrosRoot.Tag = "EldeRex.fragments.MacrosFragment";
            viewMacrosRoot.SetOnClickListener(this);

            var viewContents = _itemViewChanger.FindViewById<TextView>(Resource.Id.view_changer_contents_title);
            viewContents.Text = Shared.Res.RS.CONTENTS;
            var viewContentsRoot = _itemViewChanger.FindViewById(Resource.Id.view_changer_contents_root);
            viewContentsRoot.Tag = "ContentsCombinedSearchFragment";
            viewContentsRoot.SetOnClickListener(this);

            if (!hasPurchasedContents)
            {
                viewContentsRoot.Visibility = ViewStates.Gone;
            }

            var viewReference = _itemViewChanger.FindViewById<TextView>(Resource.Id.view_changer_ref_search_title);
            viewReference.Text = Shared.Res.RS.REFERENCE_SEARCH_TAB;
            var viewReferenceRoot = _itemViewChanger.FindViewById(Resource.Id.view_changer_ref_search_root);
            viewReferenceRoot.Tag = "EldeRex.fragments.RefSearchFragment";
            viewReferenceRoot.SetOnClickListener(this);
        }

        /// <summary>
        /// Highlights the strip child whose tag equals the given tag and clears any other child
        /// that is selected. An empty tag means the first child with a non-empty tag. For tags A,
        /// B, C with A selected, "B" deselects A, selects B and returns true. Asking for "A" again
        /// changes nothing and returns false, because that item is already selected.
        /// </summary>
        public bool SetNavItemByTag(string tag)
        {
            var didSetNavItem = true;
            if (string.IsNullOrEmpty(tag))
            {
                tag = FindFirstValidNavigationItem();
            }

            for (var i = 0; i < _itemViewChanger.ChildCount; i++)
            {
                var navView = _itemViewChanger.GetChildAt(i);
                if (tag == navView.Tag?.ToString() && navView.Selected)
                {
                    didSetNavItem = false;
                }
                // This case applies only when no child has a usable tag: the first child is then
                // selected.
                if (string.IsNullOrEmpty(tag) && i == 0)
                {
                    SetNavigationSelectionState(navView, true);
                }
                else if (navView.Tag?.ToString() != tag && navView.Selected)
                {
                    SetNavigationSelectionState(navView, false);
                }
                else if (navView.Tag?.ToString() == tag && !navView.Selected)
                {
                    SetNavigationSelectionState(navView, true);
                }
            }
            return didSetNavItem;
        }

        public void OnOpenRelatedItems()
        {

        }

        public void OnOpenInventoryNote()
        {

        }

        /// <summary>
        /// Widens the overview panel from its current layout width to the full screen width.
        /// ExitOverview shrinks it to the filter view width, and EnterOverviewDetails collapses it
        /// to zero. All three return what AnimateOverviewWidth returns.
        /// </summary>
        public int? EnterOverview(int overviewResId)
        {
            var overview = FindViewById(overviewResId);
            var fromWidth = (overview.LayoutParameters as ConstraintLayout.LayoutParams).Width;
            var toWidth = Context.Resources.DisplayMetrics.WidthPixels;
            return AnimateOverviewWidth(overview, fromWidth, toWidth);
        }

        public int? ExitOverview(int overviewResId)
        {
            var overview = FindViewById(overviewResId);
            var fromWidth = (overview.LayoutParameters as ConstraintLayout.LayoutParams).Width;
            var toWidth = Context.Resources.GetDimensionPixelSize(Resource.Dimension.grid_estimate_filterview_width);
            return AnimateOverviewWidth(overview, fromWidth, toWidth);
        }

        public int? EnterOverviewDetails(int overviewResId)
        {
            var overview = FindViewById(overviewResId);
            var fromWidth = (overview.LayoutParameters as ConstraintLayout.LayoutParams).Width;
            var toWidth = 0;
            return AnimateOverviewWidth(overview, fromWidth, toWidth);
        }

        private void ShowDetailsToolbarImage(){
            // A single space blanks the title while the photo is expanded. OnOffsetChanged puts
            // the real title back once the header has fully collapsed.
            _itemsToolbar.Title = " ";
            _itemsToolbar?.SetBackgroundColor(Color.Transparent);
            _itemPicture.Visibility = ViewStates.Visible;
            _itemIconFAB.Visibility = ViewStates.Visible;
            var layoutParams = (AppBarLayout.LayoutParams)_collapsingToolbarLayout.LayoutParameters;
            layoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll | AppBarLayout.LayoutParams.ScrollFlagSnap | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;
            _drawerAppBarContainer.AddOnOffsetChangedListener(this);
        }

        /// <summary>
        /// Besides hiding the header and disabling collapsing, this releases both images and stops
        /// listening for offset changes, so the title swap no longer runs.
        /// </summary>
        private void HideDetailsToolbarImage() {
            _itemIconFAB.Visibility = ViewStates.Gone;
            _itemPicture.Visibility = ViewStates.Gone;
            var layoutParams = (AppBarLayout.LayoutParams)_collapsingToolbarLayout.LayoutParameters;
            layoutParams.ScrollFlags = 0;
            _collapsingToolbarLayout.LayoutParameters = layoutParams;
            _itemIconFAB.SetImageDrawable(null);
            _itemPicture.SetImageBitmap(null);
            _drawerAppBarContainer.RemoveOnOffsetChangedListener(this);
        }

        private void LaunchPictureZoomDialog(Android.Net.Uri uri) {
            var intent = ZoomableImageActivity.GetIntent(Context, uri);
            Context.StartActivity(intent);
        }

        /// <summary>
        /// Returns 0 when the width is already at its target, so there is nothing to wait for.
        /// Returns null when another width animation is still running, and in that case nothing
        /// starts. Otherwise it returns 250 ms (duration 150 plus 100), the time a caller should
        /// wait before relying on the new width.
        /// </summary>
        private int? AnimateOverviewWidth(View overview, int fromWidth, int toWidth)
        {
            if (fromWidth == toWidth)
            {
                return 0;
            }

            if (_overviewAnimator?.IsRunning == true)
            {
                return null;
            }

            _overviewAnimator = ValueAnimator.OfInt(fromWidth, toWidth);
            _overviewAnimator.AddUpdateListener(new OverviewValueAnimationUpdater(overview));
            _overviewAnimator.SetDuration(DrawerAnimationDuration);
            _overviewAnimator.Start();
            return DrawerAnimationDuration + 100;
        }

        /// <summary>
        /// Scans the strip children in order and returns the first non-empty tag; with no tagged
        /// child it returns null or an empty string.
        /// </summary>
        private string FindFirstValidNavigationItem()
        {
            var index = 0;
            string tag = null;
            while (string.IsNullOrEmpty(tag) && _itemViewChanger.ChildCount > index)
            {
                tag = _itemViewChanger.GetChildAt(index++).Tag?.ToString();
            }
            return tag;
        }
        
        private void CloseItemsDrawer()
        {
            _itemsDrawer.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Sets the root view's selected flag, then animates the icon and title that belong to that
        /// root. A root ID not listed here changes only the flag.
        /// </summary>
        private void SetNavigationSelectionState(View selectedView, bool selected)
        {
            selectedView.Selected = selected;
            switch (selectedView.Id)
            {
                case Resource.Id.view_changer_items_root:
                    SetNagivationSelectionState(Resource.Id.view_changer_items_icon, Resource.Id.view_changer_items_title, selected);
                    break;
                case Resource.Id.view_inventory_root:
                    SetNagivationSelectionState(Resource.Id.view_inventory_image, Resource.Id.view_inventory_text, selected);
                    break;
                case Resource.Id.view_changer_macros_root:
                    SetNagivationSelectionState(Resource.Id.view_changer_macros_icon, Resource.Id.view_changer_macros_title, selected);
                    break;
                case Resource.Id.view_changer_ref_search_root:
                    SetNagivationSelectionState(Resource.Id.view_changer_ref_search_icon, Resource.Id.view_changer_ref_search_title, selected);
                    break;
                case Resource.Id.view_changer_contents_root:
                    SetNagivationSelectionState(Resource.Id.view_changer_contents_title, Resource.Id.view_changer_contents_icon, selected);
                    break;
            }
        }

        /// <summary>
        /// A selected entry animates to full opacity and 1.2× scale; a deselected one animates back
        /// to 0.75 opacity and normal size, in both cases over 100 ms.
        /// </summary>
        private void SetNagivationSelectionState(int iconResource, int textResource, bool selected)
        {
            var itemAlpha = selected ? SelectedNavigationAlpha : DeselectedNavigationAlpha;
            var textHolder = FindViewById(textResource);
            var icon = FindViewById(iconResource);
            var itemSize = selected ? 1.2f : 1f;
            textHolder.Animate().Alpha(itemAlpha).ScaleX(itemSize).ScaleY(itemSize).SetDuration(100).Start();
            icon.Animate().Alpha(itemAlpha).ScaleX(itemSize).ScaleY(itemSize).SetDuration(100).Start();
        }

        #region IListener methods
        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }

        /// <summary>
        /// Only the slide-out started in OnLeaveDetails registers this listener, so reaching the
        /// end means the drawer is off screen and can be set to Gone.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            CloseItemsDrawer();
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
           
            // The selected tab must carry a tag, which is forwarded as the sub-view name.
            _listener?.OnSubViewChanged(tab.Tag.ToString());
        }

        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            //connected to the tb overview in items/detail pages.
            //these pages have titlebar (when expanded) with an image.
            //when collapsed there is no image.
            //basically we are goiig to hide/show the small title accordingly.
            //if the image goes completely away the title is visible.

            var isToolBarItemTitleVisible = true;
            var _lastScrollOffset = -1; //init
            

            if (_lastScrollOffset == -1)
            {
                _lastScrollOffset = appBarLayout.TotalScrollRange;
            }

            // AppBarLayout reports offsets from 0 (fully expanded) down to −TotalScrollRange
            // (fully collapsed). Because the stored offset is set to TotalScrollRange on every
            // call, the sum is zero only when the header is fully collapsed, and then the item
            // title is shown. For a range of 300, an offset of −300 shows the title and −120
            // blanks it.
            if (_lastScrollOffset + verticalOffset == 0)
            {
                _itemsToolbar.Title = _itemTitle;
                isToolBarItemTitleVisible = true;
                return;
            }
            else if (isToolBarItemTitleVisible)
            {
                _itemsToolbar.Title = " ";
                isToolBarItemTitleVisible = false;
            }
			
        }

        #endregion

        //ValueAnimator.IAnimatorUpdateListener
        class OverviewValueAnimationUpdater : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
        {
            WeakReference<View> _overviewWeakRef;
            public OverviewValueAnimationUpdater(View overview)
            {
                _overviewWeakRef = new WeakReference<View>(overview);
            }

            /// <summary>
            /// The view is held only through a weak reference, so the animator does not keep it
            /// alive; once it has been collected, updates do nothing. Each frame writes the
            /// animated integer into the layout width and assigns the params back, so the view is
            /// laid out again at the new width.
            /// </summary>
            public void OnAnimationUpdate(ValueAnimator animation)
            {
                if (_overviewWeakRef.TryGetTarget(out View v))
                {
                    var layoutParams = v.LayoutParameters;
                    layoutParams.Width = (int)animation.AnimatedValue;
                    v.LayoutParameters = layoutParams;
                }
            }
        }

    }
}
