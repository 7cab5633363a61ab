/*
 * Base flyout for symbol pickers that acts as its own tools viewer. Instead of a toolbar, it shows
 * the active category's symbols in a horizontally scrolling grid, with a shadow view and a
 * background view that appear, hide and animate along with the grid. Subclasses fill categories
 * through LoadSymbolCategory, which turns each symbol into a SketchSymbolTool whose drawable is
 * found by name from the symbol id. Every constructor runs Initialize, so the grid, adapter,
 * animations and close-button placement are ready before any category is shown.
 */
using EldeRex.AndroidShared.Controls.Flyout;
 using Android.Content;
using Android.Support.V7.Widget;
using Sketch.Interface;
using Shared;
using Ixrerio.Busi.EstimateData;
using System.Collections.Generic;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace EldeRex.Sketch.SketchTools
{
  public abstract class SymbolsFlyout : SketchFlyout, FlyoutMenu.IFlyoutToolsViewer
  {
    /// <summary>
    /// Symbol drawables are looked up by this prefix plus the symbol id; for example, id 12 gives
    /// sketch_symbol_12.
    /// </summary>
    private const string SketchSymbolFilePrefix = "sketch_symbol_";
    private const string ResourceTypeDrawable = "drawable";

    /// <summary>
    /// Symbol labels may wrap to three lines in the grid.
    /// </summary>
    public const int NumLabelLines = 3;

    private View _pagerShadow;
    private View _activeCategoryBackground;
    private Animation _enterGrid;
    private Animation _exitGrid;
    private RecyclerView _symbolsGrid;
    private SketchToolAdapter _symbolAdapter;

    private const string SavedCurrentCategoryKey = "SavedCurrentCategory";

    public List<CategoryButton> Categories { get; protected set; }

    protected SymbolsFlyout(Context context) : base(context)
    {
      Initialize();
    }

    protected SymbolsFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
      Initialize();
    }

    protected SymbolsFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
      Initialize();
    }

    public void Initialize()
    {
      InitSymbolsGrid();
      _pagerShadow = FindViewById(Resource.Id.Pager1Shadow);
      _activeCategoryBackground = FindViewById(Resource.Id.toolsHolder);
      var closeButton = FindViewById(Resource.Id.sketchFlyoutCloseButton);
      // When the layout has the close button, it is placed below the tools holder; otherwise the
      // spacing view is used and placed to the left of the holder.
      if (closeButton != null)
      {
        ((RelativeLayout.LayoutParams)closeButton.LayoutParameters).AddRule(LayoutRules.Below, Resource.Id.toolsHolder);
      }
      else
      {
        closeButton = FindViewById(Resource.Id.sketchFlyoutCloseButtonSpacing);
        ((RelativeLayout.LayoutParams)closeButton.LayoutParameters).AddRule(LayoutRules.LeftOf, Resource.Id.toolsHolder);
      }
      _enterGrid = AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_from_left);
      _exitGrid = AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_out_to_left);
    }

    private void InitSymbolsGrid()
    {
      _symbolsGrid = FindViewById<RecyclerView>(Resource.Id.pagerContainer1);
      var displayMetrics = new DisplayMetrics();
      (Context as Android.App.Activity)?.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

      // If the context is not an Activity, the metrics stay empty and the width is 0, so ten
      // buttons across are assumed, which gives five rows.
      int symbolButtonsize = (int)Context.Resources.GetDimension(Resource.Dimension.sketchSymbolButtonSize);
      // The row count is half of how many buttons fit across the screen. For example, 1080px /
      // 120px gives 9, and 9 / 2 gives 4 rows. At least one row is always used.
      var layoutManager = new StaggeredGridLayoutManager(System.Math.Max(1, (displayMetrics.WidthPixels > 0 ? (displayMetrics.WidthPixels / symbolButtonsize) : 10)/2), StaggeredGridLayoutManager.Horizontal)
        {GapStrategy = StaggeredGridLayoutManager.GapHandlingMoveItemsBetweenSpans};
      _symbolsGrid.SetLayoutManager(layoutManager);
      // The flyout itself is the click listener for every symbol button.
      _symbolAdapter = new SketchToolAdapter(this, NumLabelLines);
      _symbolsGrid.SetAdapter(_symbolAdapter);
    }

    protected void LoadSymbolCategory(CategoryButton sketchButton, int categoryImageId, SymbolCategoryData symbolCategory, IHost host, int categoryId)
    {
      foreach (SymbolData symbolData in symbolCategory.GetSymbolsInCategory())
      {
        int sketchResourceId = GetSketchResourceId(symbolData);
        // Symbols are added only when the host is a SketchClient, because its translator supplies
        // the display name; otherwise the category stays empty.
        var sketchClient = host as SketchClient;
        if (sketchClient != null)
        {
          string name = symbolData.GetDisplayName(sketchClient.GetFullFeaturedTranslator());
          string contentDescription = symbolData.ID.ToString();
          // Each tool gets SelectActiveTool as its callback, which runs when the tool is performed
          // and before the symbol is loaded.
          sketchButton.AddToolToCategory(new SketchSymbolTool(contentDescription, sketchResourceId, categoryImageId, name, symbolData.ID, SelectActiveTool, categoryId, symbolData.Name));
        }
      }
    }

    private int GetSketchResourceId(SymbolData symbolData)
    {
      string resourceName = SketchSymbolFilePrefix + symbolData.ID;
      // GetIdentifier returns 0 when no drawable has that name.
      return Context.Resources.GetIdentifier(resourceName, ResourceTypeDrawable, Context.PackageName);
    }

    /// <summary>
    /// Returning this makes the flyout's own grid, not a separate toolbar, the place where tools
    /// are shown and hidden.
    /// </summary>
    protected override FlyoutMenu.IFlyoutToolsViewer InitFlyoutToolsViewer()
    {
      return this;
    }

    private void ActivateToolByCategory()
    {
      // Does nothing until the grid adapter exists; after that it reselects the active category.
      if (_symbolAdapter != null)
      {
        CategoryButton category = ToolCategories.ActiveCategory;
        OnCategorySelected(category);
      }
    }

    public bool IsVisible()
    {
      return _symbolsGrid.Visibility == ViewStates.Visible;
    }

    public void ChangeCategory(CategoryButton newActiveCategory)
    {
      if (_symbolAdapter != null)
      {
        _symbolAdapter.SetSketchTools(newActiveCategory.CategoryTools);
      }
    }

    public void ShowTools(bool showAnimation, CategoryButton activeCategory)
    {
      _symbolsGrid.Visibility = ViewStates.Visible;
      _pagerShadow.Visibility = ViewStates.Visible;
      _activeCategoryBackground.Visibility = ViewStates.Visible;
      ChangeCategory(activeCategory);
      if (showAnimation)
      {
        _symbolsGrid.StartAnimation(_enterGrid);
        _pagerShadow.StartAnimation(_enterGrid);
        _activeCategoryBackground.StartAnimation(_enterGrid);
      }
    }

    public void HideTools()
    {
      _symbolsGrid.Visibility = ViewStates.Gone;
      _pagerShadow.Visibility = ViewStates.Gone;
      _activeCategoryBackground.Visibility = ViewStates.Gone;
      _symbolsGrid.StartAnimation(_exitGrid);
      _pagerShadow.StartAnimation(_exitGrid);
      _activeCategoryBackground.StartAnimation(_exitGrid);
    }

    public abstract string GetDefaultSymbolCategory();
  }
}
