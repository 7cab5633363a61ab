/*
 * RecyclerView adapter that shows a list of flyout tools as labeled image buttons. Each view it
 * creates gets the same padding, label line count and click listener, and binding only swaps the
 * tool data on that view. The whole list is replaced through SetSketchTools, which redraws every
 * item.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Support.V7.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Controls.Flyout;
using static Android.Views.View;

namespace EldeRex.Sketch.SketchTools
{
  public class SketchToolAdapter : RecyclerView.Adapter
  {
    /// <summary>
    /// Null until SetSketchTools is first called; ItemCount treats that as zero items.
    /// </summary>
    private List<FlyoutToolData> _tools;
    private readonly IOnClickListener _listener;
    private readonly int _topPadding;
    private readonly int _leftPadding;
    private readonly int _bottomPadding;
    private readonly int _rightPadding;
    private readonly int _numLabelLines;

    public SketchToolAdapter(IOnClickListener listener, int numLabelLines = 1, int topPadding = 0, int leftPadding = 0, int bottomPadding = 0, int rightPadding = 0)
    {
      _listener = listener;
      _topPadding = topPadding;
      _leftPadding = leftPadding;
      _bottomPadding = bottomPadding;
      _rightPadding = rightPadding;
      _numLabelLines = numLabelLines;
    }

    public override int ItemCount => _tools?.Count ?? 0;
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      var sketchHolder = holder as SketchToolViewHolder;
      // A holder of any other type is left unchanged.
      if (sketchHolder != null)
        sketchHolder.SketchTool = _tools[position];
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      var xactLabeledImage = new XactLabeledImage(parent.Context,
        Android.Resource.Color.Transparent, 0, 0, 0);

      xactLabeledImage.SetPadding(_topPadding, _leftPadding, _bottomPadding,
        _rightPadding);
      xactLabeledImage.SetOnClickListener(_listener);
      xactLabeledImage.NumLabelLines = _numLabelLines;

      return new SketchToolViewHolder(xactLabeledImage);
    }

    public void SetSketchTools(List<FlyoutToolData> tools)
    {
      // The caller's list is stored, not copied, so later changes to it appear only after another
      // notify.
      _tools = tools;
      NotifyDataSetChanged();
    }
  }
}
