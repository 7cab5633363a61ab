/*
 * Base data for every sketch tool. It adds a done-mode flag to the flyout tool data and requires
 * each tool to log its own selection for a given perspective.
 */
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
  public abstract class SketchToolData : FlyoutToolData
  {
    public bool UsesDoneMode { get; private set; }

    /// <summary>
    /// Tools that leave out the colours get the activated_tool and control_tint defaults.
    /// </summary>
    public SketchToolData(string contentDescription, int imageId, int activatedImageId, int deactivatedImageId, string label, bool usesDoneMode, int activatedColor = Resource.Color.activated_tool, int controlColor = Resource.Color.control_tint) :
      base(contentDescription, imageId, activatedImageId, deactivatedImageId, label, activatedColor, controlColor)
    {
      UsesDoneMode = usesDoneMode;
    }

    internal abstract void LogSelected(Perspective perspective);
  }
}
