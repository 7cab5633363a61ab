/*
 * A tool that runs a callback given at construction instead of sending a workspace message, and
 * reports UsesActiveState as false. Its selection is logged as SketchCamRoom only in the 2D
 * perspective; other perspectives log nothing.
 */
using System;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Logging.AnalyticsStrings;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
  public class SketchCamTool : SketchToolData
  {
    private readonly Action _showSketchCamAction;

    public SketchCamTool(string contentDescription, int imageId, string label, bool usesDoneMode, Action showSketchCamAction) :
      base(contentDescription, imageId, imageId, imageId, label, usesDoneMode)
    {
      _showSketchCamAction = showSketchCamAction;
    }

    public override bool UsesActiveState => false;
    public override void PerformTool()
    {
      _showSketchCamAction();
    }

    internal override void LogSelected(Perspective perspective)
    {
      if (perspective == Perspective.Perspective2d)
      {
        SketchLogger.New2DToolSelected(Sketch2and3DTool.SketchCamRoom);
      }
    }
  }
}
