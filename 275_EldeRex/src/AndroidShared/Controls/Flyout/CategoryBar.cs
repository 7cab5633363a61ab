/*
 * Shows a row or column of category buttons, hides whichever one is active, and animates
 * categories moving between the active slot and the list. Orientation comes from the scroll view's
 * type: a ScrollView means vertical, anything else is treated as horizontal. A swap depends on
 * shared state that OnSwappingActiveCategory sets first. The swap moves the new category into
 * place, closes the gap it leaves, then opens space for the previous category and slides it back
 * in. In horizontal mode, "below" means lower child indices and index 0 is the far end, so loops
 * and edge checks are mirrored per orientation.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Graphics;
using Shared;

namespace EldeRex.AndroidShared.Controls.Flyout
{
    public class CategoryBar : Java.Lang.Object, View.IOnClickListener
    {
        public interface IOnCategorySelectedListener
        {
            void OnCategorySelected(CategoryButton categoryButton);
        }

        /// <summary>
        /// Prefix for the bundle keys, so saved entries don't collide with other state in the same
        /// Bundle.
        /// </summary>
        private const string ViewId = "EldeRex.AndroidShared.Controls.Flyout.CategoryBar";
        private const string DefaultActionIdsKey = ViewId + ".DefaultActionIds";
        private const string DefaultImageIdsKey = ViewId + "DefaultImageIds";

        private FrameLayout _categoryScrollView;
        private ViewGroup _categoryContainer;
        /// <summary>
        /// The category currently shown as active; it is kept Gone in the bar and is exposed as
        /// ActiveCategory.
        /// </summary>
        private CategoryButton _hiddenActiveCategory;
        /// <summary>
        /// Set only at the start of a swap, from the active category being replaced;
        /// CollapseEmptySpace, MakeSpaceForPreviousActiveCategoryIfNeeded and
        /// SlidePreviousActiveCategoryIn all read it.
        /// </summary>
        private CategoryButton _prevActiveCategory;
        /// <summary>
        /// Scroll offset on the bar's own axis, captured before scrolling to the start;
        /// RestoreScrollPosition returns to it and then resets it to 0.
        /// </summary>
        private int _prevScrollPosition;

        /// <summary>
        /// Built lazily on first use, so later swaps reuse the first call's size, duration and
        /// listener.
        /// </summary>
        private Animation _collapseSpace;
        private Animation _createSpace;
        private Animation _enterPrevActiveCategory;
        private Animation _enterCategories;
        private Animation _exitCategories;

        private IOnCategorySelectedListener _categorySelectedListener;

        public CategoryBar(FrameLayout scrollView, ViewGroup categoryContainer, List<CategoryButton> categories)
        {
            Initialize(scrollView, categoryContainer, categories);
        }

        private void Initialize(FrameLayout scrollView, ViewGroup categoryContainer, List<CategoryButton> categories)
        {
            _categoryContainer = categoryContainer;
            // Buttons are appended in list order, so list index equals child index, which the
            // index arithmetic elsewhere relies on.
            categories.ForEach(category => categoryContainer.AddView(category));

            // Registers this bar as the click listener for every child of the container, including
            // any children it already had.
            InitClickListeners(_categoryContainer);

            _categoryScrollView = scrollView;

            // One dimension value pads each button on both sides of the bar's axis: top and bottom
            // when vertical, left and right when horizontal.
            int categoryPadding = (int)scrollView.Context.Resources.GetDimension(Resource.Dimension.category_icon_vertical_margins);

            if (IsVertical)
            {
                // The enter and exit animation resources are deliberately swapped between
                // orientations, so each orientation gets the matching direction.
                _enterPrevActiveCategory = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.enter_categories);
                _enterCategories = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.enter_categories_down_to_up);
                _exitCategories = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.exit_categories_down_to_up);
                categories.ForEach(category => category.SetPadding(0, categoryPadding, 0, categoryPadding));
            }
            else
            {
                _enterPrevActiveCategory = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.enter_categories_down_to_up);
                _enterCategories = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.enter_categories);
                _exitCategories = AnimationUtils.LoadAnimation(_categoryContainer.Context, Resource.Animation.exit_categories);
                categories.ForEach(category => category.SetPadding(categoryPadding, 0, categoryPadding, 0));
            }
        }

        private void InitClickListeners(ViewGroup viewGroup)
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                viewGroup.GetChildAt(i).SetOnClickListener(this);
            }
        }

        public void SaveState(Bundle outState)
        {
            // Each entry is the index of the button's current tool in its CategoryTools list, or
            // -1 when FindIndex finds no match.
            int[] defaultActionIds = new int[_categoryContainer.ChildCount];
            for (int i = 0; i < _categoryContainer.ChildCount; i++)
            {
                CategoryButton button = _categoryContainer.GetChildAt(i) as CategoryButton;
                defaultActionIds[i] = button.CategoryTools.FindIndex(tool => tool == button.CurrentTool);
            }
            outState.PutIntArray(DefaultActionIdsKey, defaultActionIds);
        }

        public void RestoreState(Bundle inState)
        {
            // Reads the index array written by SaveState, matched by child position. This assumes
            // the same buttons in the same order with the same tool lists.
            var defaultActionIds = inState.GetIntArray(DefaultActionIdsKey);
            for (int i = 0; i < _categoryContainer.ChildCount; i++)
            {
                CategoryButton button = _categoryContainer.GetChildAt(i) as CategoryButton;
                button.CurrentTool = button.CategoryTools[defaultActionIds[i]];
            }
        }

        #region Public Methods
        public void OnClick(View view)
        {
            // Clicks are forwarded only for CategoryButton children and only once a listener has
            // been registered; other views and early clicks are ignored.
            if (view is CategoryButton button && _categorySelectedListener != null)
            {
                _categorySelectedListener.OnCategorySelected(button);
            }
        }

        public void OnSwappingActiveCategory(CategoryButton newActiveCategory)
        {
            // The order here matters: the outgoing active category must be captured before the
            // field is overwritten with the new one.
            _prevActiveCategory = _hiddenActiveCategory;
            _hiddenActiveCategory = newActiveCategory;
            // ScrollY is saved for a vertical bar and ScrollX otherwise.
            _prevScrollPosition = IsVertical ? _categoryScrollView.ScrollY : _categoryScrollView.ScrollX;
            ScrollToTop();
        }

        public void OnActiveCategorySwapped()
        {
            // The new category is hidden only once its slide has finished. Its old slot then
            // collapses through layout, so the collapse translations on the categories after it
            // are cleared, or the shift would apply twice.
            _hiddenActiveCategory.Visibility = ViewStates.Gone;
            int newActiveCategoryIndex = _categoryContainer.IndexOfChild(_hiddenActiveCategory);
            ClearAnimationOnAllCategoriesBelow(newActiveCategoryIndex);
        }

        /// <summary>
        /// Switches the active category immediately, with no animation. The former one is made
        /// visible again, and _prevActiveCategory is left unchanged.
        /// </summary>
        public void OnAssignActiveCategory(CategoryButton newActiveCategory)
        {
            if (_hiddenActiveCategory != null)
            {
                _hiddenActiveCategory.Visibility = ViewStates.Visible;
            }
                
            _hiddenActiveCategory = newActiveCategory;
            _hiddenActiveCategory.Visibility = ViewStates.Gone;
        }

        public void OnAssignActiveTool(XactLabeledImage newActiveTool)
        {
            // Requires an active category to have been assigned first; only the tool data of the
            // given image is kept.
            _hiddenActiveCategory.CurrentTool = newActiveTool.ToolData;
        }

        public CategoryButton ActiveCategory => _hiddenActiveCategory;
        #endregion

        #region Private Methods
        private bool IsVertical => _categoryScrollView is ScrollView;

        public Animation SlideNewActiveCategoryIntoPlace(CategoryButton newActiveCategory, CategoryButton curActiveCategory,  Animation.IAnimationListener listener, int animationDuration)
        {
            Animation slide;
            if (IsVertical)
            {
                // Vertical case, worked example: new button at Y 300, height 100, container
                // padding 10, and current button bottom at 80 relative to the scroll view. That
                // gives dropHeight = -300 - 100 - 10 - 80 = -490, so the button moves 490 px up.
                float newCategoryButtonHeight = newActiveCategory.Height;
                float newCategoryButtonTop = newActiveCategory.GetY();
                float paddingTop = _categoryContainer.PaddingTop;
                float curCategoryButtonBottom = curActiveCategory.GetY() + curActiveCategory.Height - _categoryScrollView.GetY();

                float dropHeight = -newCategoryButtonTop - newCategoryButtonHeight - paddingTop - curCategoryButtonBottom;
                slide = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, dropHeight);
            }
            else
            {
                float curCategoryButtonLeft = curActiveCategory.GetX();
                float newCategoryButtonLeft = newActiveCategory.GetX();

                // Horizontal case: with the current button at X 0 and the new one at X 240,
                // slideLeft is -240, so the new button moves 240 px left onto the current one.
                float slideLeft = curCategoryButtonLeft - newCategoryButtonLeft;
                slide = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, slideLeft, Dimension.Absolute, 0, Dimension.Absolute, 0);
            }

            slide.SetAnimationListener(listener);
            slide.Interpolator = new AccelerateDecelerateInterpolator();
            slide.Duration = animationDuration;
            // Top z-order keeps the moving button drawn above its siblings while it passes over
            // them.
            slide.ZAdjustment = ContentZorder.Top;
            newActiveCategory.StartAnimation(slide);

            return slide;
        }

        public void CollapseEmptySpace(CategoryButton newActiveCategory, Animation.IAnimationListener listener, int animationDuration)
        {
            InitCreateAndCollapseSpaceAnimations(newActiveCategory, listener, animationDuration);
            // When the two categories are adjacent, swapping them leaves no gap to close. A
            // difference of 1 or less skips the collapse.
            if (Math.Abs(_categoryContainer.IndexOfChild(newActiveCategory) - _categoryContainer.IndexOfChild(_prevActiveCategory)) > 1)
            {
                AnimateCategoriesBelow(_categoryContainer.IndexOfChild(newActiveCategory), _collapseSpace);
            }
        }

        private void InitCreateAndCollapseSpaceAnimations(View newActiveCategory, Animation.IAnimationListener listener, int animationDuration)
        {
            if (_collapseSpace == null)
            {
                if (IsVertical)
                {
                    // Both translations move by exactly one button's extent on the bar's axis, in
                    // opposite directions. Vertically, collapse moves up; horizontally, collapse
                    // moves right, because the moving categories sit at lower indices.
                    float categoryH = newActiveCategory.Height;
                    _collapseSpace = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, -categoryH);
                    _createSpace = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, categoryH);
                }
                else
                {
                    float categoryW = newActiveCategory.Width;
                    _collapseSpace = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, categoryW, Dimension.Absolute, 0, Dimension.Absolute, 0);
                    _createSpace = new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, -categoryW, Dimension.Absolute, 0, Dimension.Absolute, 0);
                }
                
                _collapseSpace.Interpolator = new AccelerateDecelerateInterpolator();
                _collapseSpace.Duration = animationDuration;

                // With fill before and after enabled, the shifted views hold their offset once the
                // animation ends, until something clears it.
                _collapseSpace.FillEnabled = true;
                _collapseSpace.FillBefore = true;
                _collapseSpace.FillAfter = true;

                _createSpace.Interpolator = new AccelerateDecelerateInterpolator();
                _createSpace.Duration = animationDuration;
                // Only the create-space animation carries the caller's listener; the collapse
                // animation reports nothing.
                _createSpace.SetAnimationListener(listener);

                _createSpace.FillEnabled = true;
                _createSpace.FillBefore = true;
                _createSpace.FillAfter = true;
            }
        }

        /// <summary>
        /// Relies on _createSpace, which CollapseEmptySpace builds, so that must have run at least
        /// once before this. Returns the started animation, or null when no space was opened.
        /// </summary>
        public Animation MakeSpaceForPreviousActiveCategoryIfNeeded()
        {
            int newCategoryIndex = _categoryContainer.IndexOfChild(_hiddenActiveCategory);
            int prevCategoryIndex = _categoryContainer.IndexOfChild(_prevActiveCategory);

            bool isAdjacent = (Math.Abs(newCategoryIndex - prevCategoryIndex) == 1);
            // The far end is the last index in vertical mode and index 0 in horizontal mode. A
            // previous category there has nothing beyond it to push aside.
            bool isLastCategory = IsVertical ? (prevCategoryIndex == _categoryContainer.ChildCount - 1) : (prevCategoryIndex == 0);
            if (!isAdjacent && !isLastCategory)
            {
                AnimateCategoriesBelow(prevCategoryIndex, _createSpace);
                return _createSpace;
            }
            return null;
        }

        public void Show(bool useAnimation)
        {
            _categoryContainer.Visibility = ViewStates.Visible;
            _categoryScrollView.Visibility = ViewStates.Visible;

            _categoryContainer.StartAnimation(_enterCategories);
        }

        public void Hide()
        {
            _categoryScrollView.Visibility = ViewStates.Gone;
            _categoryContainer.Visibility = ViewStates.Gone;

            // The exit animation is started on both the scroll view and the container after both
            // have been set to Gone.
            _categoryScrollView.StartAnimation(_exitCategories);
            _categoryContainer.StartAnimation(_exitCategories);
        }

        public void SlidePreviousActiveCategoryIn(bool madeSpace)
        {
            if (madeSpace)
            {
                // Runs only when the previous category is still hidden; this avoids replaying the
                // entry animation on a visible view.
                if (_prevActiveCategory != null && _prevActiveCategory.Visibility == ViewStates.Gone)
                {
                    _prevActiveCategory.StartAnimation(_enterPrevActiveCategory);
                    _prevActiveCategory.Visibility = ViewStates.Visible;

                    int prevCategoryIndex = _categoryContainer.IndexOfChild(_prevActiveCategory);
                    // Once the previous category is visible, layout takes the space that the
                    // create-space translation was showing, so those fill-after offsets are
                    // removed.
                    ClearAnimationOnAllCategoriesBelow(prevCategoryIndex);
                }
            }
            else
            {
                _prevActiveCategory.StartAnimation(_enterPrevActiveCategory);
                _prevActiveCategory.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The active and previous categories are skipped so that their own slide and entry
        /// animations are not replaced. Vertical mode walks indices after startIndex; horizontal
        /// mode walks indices before it.
        /// </summary>
        private void AnimateCategoriesBelow(int startIndex, Animation animation)
        {
            if (IsVertical)
            {
                for (int i = startIndex + 1; i < _categoryContainer.ChildCount; i++)
                {
                    View view = _categoryContainer.GetChildAt(i);
                    if (view != _hiddenActiveCategory && view != _prevActiveCategory)
                    {
                        view.StartAnimation(animation);
                    }
                }
            }
            else
            {
                for (int i = 0; i < startIndex; i++)
                {
                    View view = _categoryContainer.GetChildAt(i);
                    if (view != _hiddenActiveCategory && view != _prevActiveCategory)
                    {
                        view.StartAnimation(animation);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same index range as AnimateCategoriesBelow but clears every view in it,
        /// including the active and previous categories.
        /// </summary>
        private void ClearAnimationOnAllCategoriesBelow(int startIndex)
        {
            if (IsVertical)
            {
                for (int i = startIndex + 1; i < _categoryContainer.ChildCount; i++)
                {
                    _categoryContainer.GetChildAt(i).ClearAnimation();
                }
            }
            else
            {
                for (int i = 0; i < startIndex; i++)
                {
                    _categoryContainer.GetChildAt(i).ClearAnimation();
                }
            }
        }

        /// <summary>
        /// "Top" here means the start of the bar's axis: the top edge when vertical, the left edge
        /// when horizontal.
        /// </summary>
        private void ScrollToTop()
        {
            if (IsVertical)
            {
                (_categoryScrollView as ScrollView).SmoothScrollTo(0, 0);
            }
            else
            {
                (_categoryScrollView as HorizontalScrollView).SmoothScrollTo(0, 0);
            }
        }

        private void RestoreScrollPosition()
        {
            if (IsVertical)
            {
                (_categoryScrollView as ScrollView).SmoothScrollTo(0, _prevScrollPosition);
            }
            else
            {
                (_categoryScrollView as HorizontalScrollView).SmoothScrollTo(_prevScrollPosition, 0);
            }
            _prevScrollPosition = 0;
        }
        #endregion

        /// <summary>
        /// Only one listener is kept; a later call replaces the earlier one, and null stops click
        /// forwarding.
        /// </summary>
        public void SetOnCategorySelectedListener(IOnCategorySelectedListener listener)
        {
            _categorySelectedListener = listener;
        }
    }
}
