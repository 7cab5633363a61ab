/*
 * A drawing tool that stands for one workspace command. Performing it sends the MESSAGE_ID given
 * at construction to the workspace through SketchFlyout.SendSketchMessage, with no extra data. It
 * reports UsesActiveState as true, so a flyout that is not in done mode keeps its category
 * selected after the tool runs. LogSelected turns the stored message into an analytics tool value
 * and records it as a 2D or a 3D selection, depending on the perspective the caller passes.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EldeRex.Sketch.SelectionMenus.Preferences;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;
using AnalyticsLogging = Shared.Logging.AnalyticsLogging;
using Sketch.Interface;

namespace EldeRex.Sketch.SketchTools
{
  public class Sketch2DTool : SketchToolData
  {
    private readonly MESSAGE_ID _sketchMessage;

    /// <summary>
    /// The same image id is passed for the normal, activated and deactivated images, so the button
    /// looks the same in every state.
    /// </summary>
    public Sketch2DTool(string contentDescription, int imageId, string label, bool usesDoneMode, MESSAGE_ID sketchMessage) :
      base(contentDescription, imageId, imageId, imageId, label, usesDoneMode)
    {
      _sketchMessage = sketchMessage;
    }

    public override bool UsesActiveState => true;

    public MESSAGE_ID Message => _sketchMessage;

    public override void PerformTool()
    {
      SketchFlyout.SendSketchMessage(_sketchMessage, null);
    }

    internal override void LogSelected(Perspective perspective)
    {
      // Only the 2D and 3D perspectives are logged; any other perspective returns before any
      // mapping is done.
      if (perspective != Perspective.Perspective2d && perspective != Perspective.Perspective3d)
      {
        return;
      }

      // A message with no case below stays UnknownTool but is still logged.
      AnalyticsStrings.Sketch2and3DTool toolEnum = AnalyticsStrings.Sketch2and3DTool.UnknownTool;

      switch (_sketchMessage)
      {
        case MESSAGE_ID.SKE_ROOM:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.StandardRoom;
          break;
        case MESSAGE_ID.SKE_DECK:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.DeckFence;
          break;
        case MESSAGE_ID.SKE_FENCE:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.StandardFence;
          break;
        case MESSAGE_ID.SKE_STAIRS:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.StandardStairs;
          break;
        case MESSAGE_ID.SKE_BREAK:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.SquareBreakWall;
          break;
        case MESSAGE_ID.SKE_WALL:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.StandardWall;
          break;
        case MESSAGE_ID.brimeRelMessage_BreakWallAndAddPoint:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.VertexWall;
          break;
        case MESSAGE_ID.SKE_MISSING_WALL:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.MissingWall;
          break;
        case MESSAGE_ID.SKE_REF_POINT:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.ReferencePoint;
          break;
        case MESSAGE_ID.SKE_REF_LINE:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.ReferenceLine;
          break;
        case MESSAGE_ID.brimeRelMessage_ReferenceTool_AddArea:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.ReferenceArea;
          break;
        case MESSAGE_ID.brimeRelMessage_ReferenceTool_AddVolume:
          toolEnum = AnalyticsStrings.Sketch2and3DTool.ReferenceVolume;
          break;
      }

      // The perspective check is repeated here to choose the 2D or the 3D logger; the early return
      // above means one of the two branches always runs.
      if (perspective == Perspective.Perspective2d)
      {
        AnalyticsLogging.FeatureLogging.SketchLogger.New2DToolSelected(toolEnum);
      }
      else if (perspective == Perspective.Perspective3d)
      {
        AnalyticsLogging.FeatureLogging.SketchLogger.New3DToolSelected(toolEnum);
      }

    }
  }
}
