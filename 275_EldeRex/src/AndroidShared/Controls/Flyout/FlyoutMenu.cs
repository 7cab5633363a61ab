/*
 * Provides an abstract flyout toolbar that inflates its own layout and builds a CategoryBar from
 * category buttons supplied by a subclass. It also keeps one "active category" button that mirrors
 * the current tool of whichever category is active. Touches on that button go through a
 * GestureDetector: a confirmed single tap opens the tool panel or activates the tool, and a double
 * tap hides the panel and performs the tool. Picking another category while the panel is visible
 * starts a swap animation, which this class hears as the listener; when the slide-in ends, the new
 * category's tool data is copied into the active button. Saved state records selection, panel
 * visibility and the active category's index.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.AndroidShared.Controls.Flyout
{
    public abstract class FlyoutMenu : RelativeLayout, CategoryBar.IOnCategorySelectedListener, GestureDetector.IOnDoubleTapListener, GestureDetector.IOnGestureListener, View.IOnTouchListener, Android.Views.Animations.Animation.IAnimationListener, View.IOnClickListener, IRestorable
    {
        protected CategoryButton ActiveCategory { get; private set; }
        protected CategoryBar ToolCategories { get; private set; }
        protected IFlyoutToolsViewer FlyoutToolsViewer { get; private set; }

        /// <summary>
        /// Duration passed to the category bar's slide-in and collapse animations during a category
        /// swap.
        /// </summary>
        private const int AnimationDuration = 250;
        private const string ActionIdKey = "ActionId";
        private const string ImageIdKey = "ImageId";
        private const string CategoryPositionKey = "CategoryPosition";
        private const string ActiveToolSelectedKey = "ActiveToolSelected";
        private const string ToolsVisibleKey = "ToolbarsVisible";

        private List<CategoryButton> _categories;
        /// <summary>
        /// Built lazily on first access, which happens inside Initialize during construction. The
        /// subclass's GetCategoryButtons therefore runs from the base constructor, before the
        /// subclass constructor body.
        /// </summary>
        protected List<CategoryButton> CategoryButtons
        {
            get
            {
                if (_categories == null)
                {
                    _categories = GetCategoryButtons();
                }

                return _categories;
            }
        }

        private GestureDetector _doubleTapDetector;
        private Android.Views.Animations.Animation _slideIntoActiveCategoryButton;
        private Android.Views.Animations.Animation _exitActiveCategory;
        private Android.Views.Animations.Animation _createSpace;
        /// <summary>
        /// True from the start of a category swap until the previous category has slid back in.
        /// While it is set, further category selections are ignored.
        /// </summary>
        private bool _animatingSwap;

        private IOnFlyoutVisibilityListener _visibilityListener;
        
        protected FlyoutMenu(Context context) : base(context)
        {
            Initialize();
        }

        protected FlyoutMenu(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        protected FlyoutMenu(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public void ClearActiveTool()
        {
            ActiveCategory.Selected = false;
        }

        public virtual void HideToolsAndCategories()
        {
            if (!FlyoutToolsViewer.IsVisible())
            {
                return;
            }

            FlyoutToolsViewer.HideTools();
            ToolCategories.Hide();

            if (_visibilityListener != null)
            {
                _visibilityListener.OnFlyoutVisibilityChange(false);
            }
        }

        public virtual void PerformActiveToolIfRepeatable()
        {
            if (ActiveCategory.CurrentTool == null)
            {
                return;
            }

            ActiveCategory.Selected = ActiveCategory.CurrentTool.UsesActiveState;
            ActiveCategory.CurrentTool.PerformTool();
        }

        public void SelectActiveTool()
        {
            ActiveCategory.Selected = true;
        }

        public void SetToolsVisibilityListener(IOnFlyoutVisibilityListener listener)
        {
            _visibilityListener = listener;
        }

        private void Initialize()
        {
            // Inflate this view so children can reference the root and children are available already in the sub class constructor.
            var inflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);
            // Attaching the layout to this view means FindViewById works straight away, both here
            // and in subclass constructors.
            inflater.Inflate(EldeRex.Resource.Layout.FlyoutMenuLayoutTablet, this, true);

            var subcategoryCarousel = FindViewById<ViewGroup>(Resource.Id.SubcategoryCarousel);
            // Uses the ScreenAnchor frame when the layout has one and falls back to
            // RootToolbarLayout otherwise.
            var toolsCarousel = FindViewById<FrameLayout>(Resource.Id.ScreenAnchor) ?? FindViewById<FrameLayout>(Resource.Id.RootToolbarLayout);
            ToolCategories = new CategoryBar(toolsCarousel, subcategoryCarousel, CategoryButtons);
            ToolCategories.SetOnCategorySelectedListener(this);

            // Like GetCategoryButtons, this abstract factory is called before the subclass
            // constructor body has run.
            FlyoutToolsViewer = InitFlyoutToolsViewer();

            ActiveCategory = FindViewById<CategoryButton>(Resource.Id.ActiveToolButton);
            
            // Assign the default active tool
            if (CategoryButtons.Count > 0)
            {
                // The first supplied category becomes the active one. With no categories the
                // active button is left as the layout inflated it.
                AssignActiveCategoryWithoutAnimation(CategoryButtons[0]);
            }

            _doubleTapDetector = new GestureDetector(Context, this);
            _doubleTapDetector.SetOnDoubleTapListener(this);
            // Long press is turned off, so a held touch is not turned into OnLongPress by this
            // detector.
            _doubleTapDetector.IsLongpressEnabled = false;
            ActiveCategory.SetOnTouchListener(this);

            // Loaded once here and reused each time the active button slides off screen during a
            // swap.
            _exitActiveCategory = Android.Views.Animations.AnimationUtils.LoadAnimation(Context, EldeRex.Resource.Animation.ExitActiveCategory);
        }

        /// <summary>
        /// Copies the given category's tool, tool list, tag and description into the single
        /// ActiveCategory view rather than replacing that view. The content description joins tool
        /// and category, so tool "Pen" with category "Draw" gives "Pen&amp;Draw". A null argument
        /// does nothing.
        /// </summary>
        protected void AssignActiveCategoryWithoutAnimation(CategoryButton newActiveTool)
        {
            if (newActiveTool == null)
            {
                return;
            }

            ActiveCategory.CurrentTool = newActiveTool.CurrentTool;
            ActiveCategory.CategoryTools = newActiveTool.CategoryTools;
            ActiveCategory.ContentDescription = newActiveTool.CurrentTool.ToolContentDescription + "&" + newActiveTool.ContentDescription;
            ActiveCategory.Tag = newActiveTool.Tag;

            ToolCategories.OnAssignActiveCategory(newActiveTool);
        }

        protected virtual void ActivateTool(bool hideToolsAndCategories = true)
        {
            if (hideToolsAndCategories)
            {
                HideToolsAndCategories();
            }

            if (ActiveCategory.CurrentTool == null)
            {
                return;
            }

            // Tools that use an active state leave the active button highlighted; other tools
            // clear the highlight as they run.
            ActiveCategory.Selected = ActiveCategory.CurrentTool.UsesActiveState;
            ActiveCategory.CurrentTool.PerformTool();
        }

        protected virtual void OnClickLabeledButton(XactLabeledImage xactLabeledImage)
        {
            AssignActiveTool(xactLabeledImage);
            HideToolsAndCategories();
        }

        /// <summary>
        /// When the panel is hidden, the tap opens it, clears the highlight and then runs the
        /// current tool through PerformActiveToolIfRepeatable. When the panel is shown,
        /// ActivateTool hides it and runs the tool.
        /// </summary>
        protected virtual void OnClickActiveTool()
        {
            if (!FlyoutToolsViewer.IsVisible())
            {
                ShowAllTools();
                ActiveCategory.Selected = false;
                PerformActiveToolIfRepeatable();
            }
            else
            {
                ActivateTool();
            }
        }

        /// <summary>
        /// A tool picked from the panel becomes the current tool of the active button, is reported
        /// to the category bar, and is run right away with the panel hidden.
        /// </summary>
        private void AssignActiveTool(XactLabeledImage newActiveTool)
        {
            ActiveCategory.CurrentTool = newActiveTool.ToolData;
            ToolCategories.OnAssignActiveTool(newActiveTool);
            ActivateTool();
        }
        
        protected void SetActiveCategoryColor(int colorId)
        {
            BroadcastActiveColor(colorId);
        }

        protected void ShowAllTools()
        {
            if (FlyoutToolsViewer.IsVisible())
            {
                return;
            }

            ShowToolsAndCategories();
        }

        protected void ShowToolsAndCategories(bool showAnimation = true)
        {
            FlyoutToolsViewer.ShowTools(showAnimation, ActiveCategory);
            ToolCategories.Show(showAnimation);

            if (_visibilityListener != null)
            {
                _visibilityListener.OnFlyoutVisibilityChange(true);
            }
        }

        /// <summary>
        /// A selection made while a swap is still animating is dropped. The flag is cleared in
        /// OnAnimationEnd.
        /// </summary>
        private void AssignActiveCategoryWithAnimation(CategoryButton newActiveCategory)
        {
            if (!_animatingSwap)
            {
                _animatingSwap = true;
                ToolCategories.OnSwappingActiveCategory(newActiveCategory);
                
                SwapActiveCategoryAnimation(newActiveCategory);
            }
        }

        protected abstract List<CategoryButton> GetCategoryButtons();
        protected abstract IFlyoutToolsViewer InitFlyoutToolsViewer();
        protected abstract void HandleActiveCategoryChanged(CategoryButton previousCategory, CategoryButton activeCategory);
        public abstract void BroadcastActiveColor(int colorId);

        private void SwapActiveCategoryAnimation(CategoryButton newActiveCategory)
        {
            // Three animations start together: the new category slides into place, the gap it
            // leaves collapses, and the active button slides off. Only the slide-in is kept, so
            // OnAnimationEnd can recognise it.
            _slideIntoActiveCategoryButton = ToolCategories.SlideNewActiveCategoryIntoPlace(newActiveCategory, ActiveCategory, this, AnimationDuration);

            ToolCategories.CollapseEmptySpace(newActiveCategory, this, AnimationDuration);

            SlideActiveToolOffScreen();
        }

        private void SlideActiveToolOffScreen()
        {
            ActiveCategory.StartAnimation(_exitActiveCategory);
            // The button is hidden once the exit animation has started, and OnAnimationEnd makes
            // it visible again after the new category has been copied into it.
            ActiveCategory.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Animations are matched by reference, and any other ending animation, such as the
        /// collapse or exit, is ignored. HandleActiveCategoryChanged runs before the copy, while
        /// ActiveCategory still holds the old tool data, because previousCategory is the same view
        /// that is overwritten next.
        /// </summary>
        public void OnAnimationEnd(Android.Views.Animations.Animation animation)
        {
            if (animation == _slideIntoActiveCategoryButton)
            {
                var previousCategory = ActiveCategory;
                var activeCategory = ToolCategories.ActiveCategory;
                HandleActiveCategoryChanged(previousCategory, activeCategory);
                ActiveCategory.CurrentTool = activeCategory.CurrentTool;
                ActiveCategory.CategoryTools = activeCategory.CategoryTools;
                ActiveCategory.Tag = activeCategory.Tag;
                ActiveCategory.ContentDescription = activeCategory.CurrentTool.ToolContentDescription + "&" + activeCategory.ContentDescription;

                ToolCategories.OnActiveCategorySwapped();
                ClearActiveTool();
                // The new category's tool runs at once, but the panel stays open because hiding is
                // turned off here.
                ActivateTool(false);

                ActiveCategory.Visibility = ViewStates.Visible;
                FlyoutToolsViewer.ShowTools(false, activeCategory);

                // A null result means no room has to be made, so the previous category slides in
                // without animation and the swap ends here. Otherwise the swap ends when
                // _createSpace finishes, in the branch below.
                _createSpace = ToolCategories.MakeSpaceForPreviousActiveCategoryIfNeeded();

                if (_createSpace == null)
                {
                    ToolCategories.SlidePreviousActiveCategoryIn(false);
                    _animatingSwap = false;
                }
            }
            else if (animation == _createSpace)
            {
                ToolCategories.SlidePreviousActiveCategoryIn(true);
                _animatingSwap = false;
            }
        }

        public void OnAnimationRepeat(Android.Views.Animations.Animation animation) { }
        public void OnAnimationStart(Android.Views.Animations.Animation animation) { }

        public virtual void SaveState(Bundle outState)
        {
            outState.PutBoolean(ActiveToolSelectedKey, ActiveCategory.Selected);
            outState.PutBoolean(ToolsVisibleKey, FlyoutToolsViewer.IsVisible());
            // Stores the position of the category bar's active button in CategoryButtons;
            // FindIndex gives -1 when that button is not in the list.
            outState.PutInt(CategoryPositionKey, CategoryButtons.FindIndex(button => button == ToolCategories.ActiveCategory));

            ToolCategories.SaveState(outState);
        }

        public virtual void RestoreState(Bundle inState)
        {
            if (inState == null)
            {
                return;
            }

            // The saved selection is applied first, because assigning the category below does not
            // touch Selected.
            ActiveCategory.Selected = inState.GetBoolean(ActiveToolSelectedKey);

            ToolCategories.RestoreState(inState);

            if (CategoryButtons.Count > 0)
            {
                // Uses the position saved by SaveState, or 0 when the bundle has no such key.
                AssignActiveCategoryWithoutAnimation(CategoryButtons[inState.GetInt(CategoryPositionKey, defaultValue: 0)]);
            }

            if (inState.GetBoolean(ToolsVisibleKey))
            {
                // Restoring shows the panel without animation and still tells the visibility
                // listener.
                ShowToolsAndCategories(showAnimation: false);
            }
        }

        public void OnRequestResult(Intent intent) { }

        public void OnCategorySelected(CategoryButton categoryButton)
        {
            // Acts only when the chosen category's current tool differs from the active one, no
            // swap is running, and the panel is visible. Any other selection is ignored.
            if (categoryButton.CurrentTool != ActiveCategory.CurrentTool && !_animatingSwap && FlyoutToolsViewer.IsVisible())
            {
                AssignActiveCategoryWithAnimation(categoryButton);
                FlyoutToolsViewer.ChangeCategory(categoryButton);
            }
        }

        public void OnLongPress(MotionEvent e)
        {
            OnClickActiveTool();
        }

        public bool OnDown(MotionEvent e)
        {
            // Returning true for the down event keeps the gesture alive, so the detector receives
            // the rest of it and can recognise taps and double taps.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }

        public bool OnDoubleTap(MotionEvent e)
        {
            // A double tap hides the panel and runs the current tool, whether or not the panel was
            // open.
            ActivateTool();
            return true;
        }

        public bool OnDoubleTapEvent(MotionEvent e)
        {
            return false;
        }

        public bool OnSingleTapConfirmed(MotionEvent e)
        {
            OnClickActiveTool();
            return true;
        }

        /// <summary>
        /// The active button's pressed state is set by hand from down and up events, because this
        /// listener consumes the touches. Touches on any other view go to the layout's own touch
        /// handling.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v == ActiveCategory)
            {
                if (e.Action == MotionEventActions.Down)
                {
                    v.Pressed = true;
                }
                else if (e.Action == MotionEventActions.Up)
                {
                    v.Pressed = false;
                }

                return _doubleTapDetector.OnTouchEvent(e);
            }

            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Contract for the tool panel that a subclass supplies. FlyoutMenu reads IsVisible to
        /// choose between opening the panel and activating the tool.
        /// </summary>
        public interface IFlyoutToolsViewer
        {
            bool IsVisible();
            void ChangeCategory(CategoryButton newActiveCategory);
            void ShowTools(bool showAnimation, CategoryButton activeCategory);
            void HideTools();
        }

        public interface IOnFlyoutVisibilityListener
        {
            /// <summary>
            /// Receives true after the panel and categories are shown, and false after they are
            /// hidden. Hiding an already hidden panel does not call it.
            /// </summary>
            void OnFlyoutVisibilityChange(bool toolsVisible);
        }

        public virtual void OnClick(View view)
        {
            // Only labeled tool images are handled; clicks on any other view do nothing.
            var xactLabeledImage = view as XactLabeledImage;
            if (xactLabeledImage != null)
            {
                OnClickLabeledButton(xactLabeledImage);
            }
        }
    }
}
