/*
 * Builds a flyout of photo annotation tools and passes the user's choices to the annotation
 * fragment as local broadcasts. GetCategoryButtons makes four categories (freeform, arrow,
 * rectangle, text), and AddAnnotationCategory fills each one with the same five colored
 * PhotoAnnotationTool entries. Running a tool calls DoAnnotationAction, which sets the category
 * color and broadcasts the tool's factory under PhotoAnnotationFragment's action names. When the
 * user switches category, the color position of the previous tool is kept.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Shared.Logging;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;
using Shared.Res;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.Photos.Annotations;
using EldeRex.Sketch.SketchTools;

namespace EldeRex.Photos.MediaEdit
{
  public class PhotoAnnotationFlyout : FlyoutMenu
  {
    #region Constructors

    public PhotoAnnotationFlyout(Context context) : base(context)
    {
    }

    public PhotoAnnotationFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public PhotoAnnotationFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
    }

    #endregion

    #region IFlyoutMenu Methods

    public override void BroadcastActiveColor(int colorId)
    {
      // The action name and extra key are the constants PhotoAnnotationFragment filters for in
      // OnStart, so its OnReceive gets colorId as a color resource id. A local broadcast stays
      // within the app process.
      var intent = new Intent(PhotoAnnotationFragment.SetAnnotationColor);
      intent.PutExtra(PhotoAnnotationFragment.ActiveColor, colorId);
      LocalBroadcastManager.GetInstance(Context).SendBroadcast(intent);
    }

    #endregion

    #region Public Methods

    public void BroadcastAnnotationFactory(IAnnotationFactory annoFactory)
    {
      var intent = new Intent(PhotoAnnotationFragment.SetAnnotationFactory);
      // The factory is sent as a parcelable extra. Every IAnnotationFactory passed here must
      // therefore also implement IParcelable, or the cast throws InvalidCastException before
      // anything is sent.
      intent.PutExtra(PhotoAnnotationFragment.ActiveAnnotation, (IParcelable)annoFactory);
      LocalBroadcastManager.GetInstance(Context).SendBroadcast(intent);
    }

    public void LogAnnotatedPhoto()
    {
      // Logs only when the active category's current tool is a PhotoAnnotationTool. Any other tool
      // type, or no current tool, logs nothing.
      if (ActiveCategory.CurrentTool is PhotoAnnotationTool annoTool)
      {
        MediaLogger.AnnotatedPhoto(annoTool.AnalyticsTool, annoTool.AnalyticsColor);
      }
    }

    #endregion

    #region FlyoutMenu Methods

    protected override List<CategoryButton> GetCategoryButtons()
    {
      var annotationCategories = new List<CategoryButton>();

      var freeformCategory = new CategoryButton(Context);
      AddAnnotationCategory(freeformCategory, Resource.Drawable.Freeform, new FreeformAnnotationFactory(), AnalyticsStrings.PhotoAnnotationTool.FreeForm);
      freeformCategory.ContentDescriptionId = Resource.String.FreeForm;
      var annotationCategory = new CategoryButton(Context);
      AddAnnotationCategory(annotationCategory, Resource.Drawable.Arrow, new ArrowAnnotationFactory(), AnalyticsStrings.PhotoAnnotationTool.Arrow);
      annotationCategory.ContentDescriptionId = Resource.String.Arrow;
      var shapeCategory = new CategoryButton(Context);
      AddAnnotationCategory(shapeCategory, Resource.Drawable.Shape, new RectangleAnnotationFactory(), AnalyticsStrings.PhotoAnnotationTool.Rectangle);
      shapeCategory.ContentDescriptionId = Resource.String.Shape;
      var textCategory = new CategoryButton(Context);
      AddAnnotationCategory(textCategory, Resource.Drawable.A_Icon_Note, new TextAnnotationFactory(), AnalyticsStrings.PhotoAnnotationTool.Text);
      textCategory.ContentDescriptionId = Resource.String.Text;

      // The returned order is freeform, arrow, text, shape, which differs from the creation order
      // above.
      annotationCategories.Add(freeformCategory);
      annotationCategories.Add(annotationCategory);
      annotationCategories.Add(textCategory);
      annotationCategories.Add(shapeCategory);

      return annotationCategories;
    }

    /// <summary>
    /// Every category gets the same five tools in one fixed order: black, blue, green, orange, red,
    /// at indices 0 to 4. All five share one factory instance and the category icon.
    /// HandleActiveCategoryChanged depends on this order.
    /// </summary>
    private void AddAnnotationCategory(CategoryButton category, int categoryImageId, IAnnotationFactory annoFactory, AnalyticsStrings.PhotoAnnotationTool analyticsTool)
    {
      category.AddToolToCategory(new PhotoAnnotationTool(Resources.GetString(Resource.String.PhotoAnnotationBlack), categoryImageId, Android.Resource.Color.Black,
        annoFactory, DoAnnotationAction, analyticsTool, AnalyticsStrings.PhotoAnnotationColor.Black));
      category.AddToolToCategory(new PhotoAnnotationTool(Resources.GetString(Resource.String.PhotoAnnotationBlue), categoryImageId, Resource.Color.photoAnnotationBlue,
        annoFactory, DoAnnotationAction, analyticsTool, AnalyticsStrings.PhotoAnnotationColor.Blue));
      category.AddToolToCategory(new PhotoAnnotationTool(Resources.GetString(Resource.String.PhotoAnnotationGreen), categoryImageId, Resource.Color.photoAnnotationGreen,
        annoFactory, DoAnnotationAction, analyticsTool, AnalyticsStrings.PhotoAnnotationColor.Green));
      category.AddToolToCategory(new PhotoAnnotationTool(Resources.GetString(Resource.String.PhotoAnnotationOrange), categoryImageId, Resource.Color.photoAnnotationOrange,
        annoFactory, DoAnnotationAction, analyticsTool, AnalyticsStrings.PhotoAnnotationColor.Orange));
      var redTool = new PhotoAnnotationTool(Resources.GetString(Resource.String.PhotoAnnotationRed), categoryImageId, Resource.Color.photoAnnotationRed,
        annoFactory, DoAnnotationAction, analyticsTool, AnalyticsStrings.PhotoAnnotationColor.Red);
      category.AddToolToCategory(redTool);
      // Red is added last and made current, so each category starts with red selected.
      category.CurrentTool = redTool;
    }

    protected override void HandleActiveCategoryChanged(CategoryButton previousCategory, CategoryButton activeCategory)
    {
      // Keeps the color by position. If blue (index 1) was current in the freeform category,
      // choosing the arrow category makes its index-1 tool current, which is also blue. Nothing
      // changes when there was no previous current tool or no new category.
      if (previousCategory?.CurrentTool != null && activeCategory != null)
      {
        var index = previousCategory.CategoryTools.IndexOf(previousCategory.CurrentTool);
        activeCategory.CurrentTool = activeCategory.CategoryTools[index];
      }
    }

    protected override IFlyoutToolsViewer InitFlyoutToolsViewer()
    {
      // The annotation scroll view is tried first and marks the viewer as a toolbar. If that view
      // is absent, the freehand scroll view is used and isToolbar stays false.
      var isToolbar = false;
      var toolsViewer = FindViewById<RecyclerView>(Resource.Id.AnnotationFlyoutCategoryScroll);
      if (toolsViewer == null)
      {
        toolsViewer = FindViewById<RecyclerView>(Resource.Id.FreehandFlyoutCategoryScroll);
      }
      else
      {
        isToolbar = true;
      }
      return new SketchToolbar(toolsViewer, this, isToolbar, Resource.Dimension.sketchToolbar_height)
      {
        Elevation = 0,
        BackgroundColor = Android.Graphics.Color.Transparent,
        ClipToPadding = false
      };
    }

    #endregion

    #region Private Methods

    private void DoAnnotationAction(int color, IAnnotationFactory annotationFactory)
    {
      // Called from PerformTool with the tool's stored color and factory. The color goes to the
      // base class's category color, and the factory goes to the fragment by broadcast.
      SetActiveCategoryColor(color);
      BroadcastAnnotationFactory(annotationFactory);
    }

    #endregion

    #region Inner Classes

    public class PhotoAnnotationTool : FlyoutToolData
    {
      #region Fields

      private readonly int _annotationColor;
      private readonly IAnnotationFactory _annotationFactory;
      private readonly Action<int, IAnnotationFactory> _doAnnotation;

      #endregion

      #region Constructors

      /// <summary>
      /// The base constructor gets the category icon twice, the color twice, one fixed active
      /// drawable and an empty string. As a result, tools within a category differ only by color
      /// and description.
      /// </summary>
      public PhotoAnnotationTool(string contentDescription, int categoryImageId, int color, IAnnotationFactory annoFactory,
        Action<int, IAnnotationFactory> doAnnotation, AnalyticsStrings.PhotoAnnotationTool analyticsTool, AnalyticsStrings.PhotoAnnotationColor analyticsColor)
        : base(contentDescription, Resource.Drawable.freeform_active, categoryImageId, categoryImageId, string.Empty, color, color)
      {
        _annotationColor = color;
        _annotationFactory = annoFactory;
        _doAnnotation = doAnnotation;
        AnalyticsTool = analyticsTool;
        AnalyticsColor = analyticsColor;
      }

      #endregion

      #region Public Methods

      public override bool UsesActiveState => true;

      public AnalyticsStrings.PhotoAnnotationTool AnalyticsTool { get; }
      public AnalyticsStrings.PhotoAnnotationColor AnalyticsColor { get; }

      public override void PerformTool()
      {
        _doAnnotation.Invoke(_annotationColor, _annotationFactory);
      }

      #endregion
    }

    #endregion
  }
}
