/*
 * Shows the tools of the active category in a RecyclerView that slides in and out, laid out as a
 * horizontal row or a vertical column. The orientation chosen at construction decides the
 * animations, layout manager, padding and fading-edge direction. Each time the tools are shown or
 * the category changes, the adapter gets that category's tool list, and a horizontal bar scrolls
 * to its last tool.
 */
using Android.Animation;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using EldeRex.AndroidShared.Controls.Flyout;
using static EldeRex.AndroidShared.ModelManager;

namespace EldeRex.Sketch.SketchTools
{
  public class SketchToolbar : Java.Lang.Object, FlyoutMenu.IFlyoutToolsViewer
  {
    private readonly RecyclerView _toolbar;
    private Animation _exitToolbar;
    private Animation _enterToolbar;
    private readonly View.IOnClickListener _listener;
    private readonly int _horizontalTopPaddingResource;
    private readonly bool _isHorizontal;
    private SketchToolAdapter _toolsAdapter;

    public int Elevation
    {
      set => _toolbar.Elevation = value;
    }

    public Android.Graphics.Color BackgroundColor
    {
      set => _toolbar.SetBackgroundColor(value);
    }

    public bool ClipToPadding
    {
      set => _toolbar.SetClipToPadding(value);
    }

    /// <summary>
    /// horizontalTopPaddingResource is a dimension resource id, and it is read only for the
    /// horizontal layout.
    /// </summary>
    public SketchToolbar(RecyclerView toolsHolder, View.IOnClickListener sketchToolClickListener, bool isHorizontal, int horizontalTopPaddingResource = Resource.Dimension.sketchToolbarMarginLeft)
    {
      _isHorizontal = isHorizontal;
      _listener = sketchToolClickListener;
      _horizontalTopPaddingResource = horizontalTopPaddingResource;
      _toolbar = toolsHolder;

      InitAnimations();
      InitRecycler();
    }

    private void InitAnimations()
    {
      if (_isHorizontal)
      {
        _enterToolbar = AnimationUtils.LoadAnimation(_toolbar.Context, Resource.Animation.slide_from_left_down);
        _exitToolbar = AnimationUtils.LoadAnimation(_toolbar.Context, Resource.Animation.slide_out_to_left_down);
      }
      else
      {
        _enterToolbar = AnimationUtils.LoadAnimation(_toolbar.Context, Resource.Animation.slide_from_left);
        _exitToolbar = AnimationUtils.LoadAnimation(_toolbar.Context, Resource.Animation.slide_out_to_left);
      }
    }

    private void InitRecycler()
    {
      if (_isHorizontal)
      {
        var layoutManager = new LinearLayoutManager(_toolbar.Context, LinearLayoutManager.Horizontal, false);
        // Items stack from the end, so a short list sits against the far edge of the row.
        layoutManager.StackFromEnd = true;
        _toolbar.SetLayoutManager(layoutManager);
        // Only the second and fourth padding arguments are set here; the first and third are 0.
        _toolsAdapter = new SketchToolAdapter(_listener, 1, 0, (int)_toolbar.Context.Resources.GetDimension(_horizontalTopPaddingResource), 0,
          (int)_toolbar.Context.Resources.GetDimension(Resource.Dimension.sketchToolbarPadding));
      }
      else
      {
        _toolbar.SetLayoutManager(new LinearLayoutManager(_toolbar.Context, LinearLayoutManager.Vertical, false));
        // The vertical column pads each item on all four sides, using the sketchToolbarPadding
        // dimension for the first and third arguments.
        _toolsAdapter = new SketchToolAdapter(_listener, 1, (int)_toolbar.Context.Resources.GetDimension(Resource.Dimension.sketchToolbarPadding),
          (int)_toolbar.Context.Resources.GetDimension(2131099985),
          (int)_toolbar.Context.Resources.GetDimension(Resource.Dimension.sketchToolbarPadding),
          (int)_toolbar.Context.Resources.GetDimension(2131099985));
      }
      _toolbar.SetAdapter(_toolsAdapter);
    }

    public bool IsVisible()
    {
      return _toolbar.Visibility == ViewStates.Visible;
    }

    public void ChangeCategory(CategoryButton newActiveCategory)
    {
      ShowCurrentToolbar(newActiveCategory);
    }

    private void ShowCurrentToolbar(CategoryButton activeCategory)
    {
      // This runs on every show and every category change, so the adapter always holds the tools
      // of the category passed last.
      _toolsAdapter.SetSketchTools(activeCategory.CategoryTools);
      ScrollToolbarToEnd();
    }

    public void ShowTools(bool showAnimation, CategoryButton activeCategory)
    {
      _toolbar.Visibility = ViewStates.Visible;
      if (showAnimation)
      {
        _toolbar.StartAnimation(_enterToolbar);
      }
      ShowCurrentToolbar(activeCategory);
    }

    public void HideTools()
    {
      _toolbar.Visibility = ViewStates.Gone;
      _toolbar.StartAnimation(_exitToolbar);
    }

    private void ScrollToolbarToEnd()
    {
      if (!_isHorizontal)
      {
        return;
      }

      // On a horizontal bar this brings the last tool into view, matching the end-stacked layout;
      // a vertical bar keeps its current position.
      _toolbar.ScrollToPosition(_toolsAdapter.ItemCount - 1);
    }

    public void SetHasFadedEdges(bool hasFadedEdges)
    {
      // Faded edges use a quarter of the fadingEdgeLength dimension, so a 40px dimension gives
      // 10px; turning them off sets the length to 0.
      _toolbar.SetFadingEdgeLength(hasFadedEdges ? (int)_toolbar.Context.Resources.GetDimension(Resource.Dimension.fadingEdgeLength) / 4 : 0);
      if (_isHorizontal)
      {
        _toolbar.HorizontalFadingEdgeEnabled = hasFadedEdges;
      }
      else
      {
        _toolbar.VerticalFadingEdgeEnabled = hasFadedEdges;
      }
    }
  }
}
