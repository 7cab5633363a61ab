/*
 * View holder for one tool button. SketchTool reads and writes the tool data directly on the held
 * labeled image, which is null if the view is not an XactLabeledImage.
 */
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Controls.Flyout;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.Sketch.SketchTools
{
  public class SketchToolViewHolder : RecyclerView.ViewHolder
  {
    public XactLabeledImage LabeledImage { get; set; }

    public FlyoutToolData SketchTool {
      get => LabeledImage.ToolData;
      set =>   LabeledImage.ToolData = value;
    }

    public SketchToolViewHolder(View filterView) : base(filterView)
    {
      LabeledImage = filterView as XactLabeledImage;
    }
  }
}
