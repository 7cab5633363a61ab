/*
 * Pairs a stroke thickness value with a label string for one annotation preset.
 */
using System;

namespace Ixrerio.MP.Proj.Presenter.UI
{
	public class StrokeThickness
	{
		public Double Thickness { get; set; }
		public String ToolTip { get; set; }

		public StrokeThickness(Double thickness, String toolTip)
		{
			this.Thickness = thickness;
			this.ToolTip = toolTip;
		}
	}
}
