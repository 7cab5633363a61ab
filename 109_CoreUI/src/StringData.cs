using System.Drawing;

namespace Core.UI
{
	/// <summary>
	/// A caption drawn over a formula diagram by CustomLinePictureBox: Text in Bounds (pixels), at
	/// FontSize points, aligned horizontally by Alignment. Written from its callers (189's formula
	/// dialogs, which pass translated RS captions).
	/// </summary>
	public struct StringData
	{
		public RectangleF Bounds;
		public string Text;
		public float FontSize;
		public StringAlignment Alignment;

		public StringData(RectangleF bounds, string text, float fontSize, StringAlignment alignment)
		{
			Bounds = bounds;
			Text = text;
			FontSize = fontSize;
			Alignment = alignment;
		}
	}
}
