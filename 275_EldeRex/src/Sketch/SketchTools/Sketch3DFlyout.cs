/*
 * Builds the tool categories for the 3D sketch flyout on top of the 2D flyout, offering only
 * windows, doors and reference geometry. Each category is filled by its helper and given a content
 * description resource, and the list is returned with windows first. Tool selections made here are
 * logged under the 3D perspective.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using EldeRex.AndroidShared.Controls.Flyout;
using Android.Content.Res;
using Android.Views;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Logging.AnalyticsStrings;
using Shared.Res;
using Sketch.Interface;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
  public class Sketch3DFlyout : Sketch2DFlyout
  {
    public Sketch3DFlyout(Context context) : base(context)
    {
    }

    public Sketch3DFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public Sketch3DFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
    }

    protected override List<CategoryButton> GetCategoryButtons()
    {
      var categories = new List<CategoryButton>();

      var referenceGeomCategory = new CategoryButton(Context);
      AddReferenceGeometryCategoryTools(referenceGeomCategory);
      referenceGeomCategory.ContentDescriptionId = Resource.String.stringReferenceGeometry;

      var doorsCategory = new CategoryButton(Context);
      AddDoorCategoryTools(doorsCategory);
      doorsCategory.ContentDescriptionId = Resource.String.stringDoors;

      var windowsCategory = new CategoryButton(Context);
      AddWindowCategoryTools(windowsCategory);
      windowsCategory.ContentDescriptionId = Resource.String.stringWindows;

      // The categories are created in one order but added as windows, doors, reference geometry,
      // and that list order is what goes back to the base flyout.
      categories.Add(windowsCategory);
      categories.Add(doorsCategory);
      categories.Add(referenceGeomCategory);

      return categories;
    }

    private void AddWindowCategoryTools(CategoryButton windowCategory)
    {
      var standardWindowTool = new WindowTool(Resources.GetString(Resource.String.stringStandard),
        Resource.Drawable.window_sketch_icon, RS.STANDARD,
        true, WindowTypeID.SKT_WT_STANDARD);

      windowCategory.AddToolToCategory(standardWindowTool);

      // The single standard window tool is also made the category's current tool, so activating
      // the category performs it without picking from the list.
      windowCategory.CurrentTool = standardWindowTool;
    }

    /// <summary>
    /// Overrides the abstract hook so every tool picked in this flyout reports Perspective3d;
    /// Sketch2DTool then logs it as a 3D selection.
    /// </summary>
    protected override void LogToolSelected(SketchToolData toolData)
    {
      toolData.LogSelected(Perspective.Perspective3d);
    }
  }
}
