/*
 * Keeps a marker rectangle in the lower right of the viewport, recomputed from the size on each
 * ViewportResized call.
 */
using Android.Graphics;
using OpenTK;

namespace EldeRex.Sketch.SketchCam
{
	class SketchCamHUDCornerMarker : ISketchCamHUDObject
	{
		private int _x, _y, _width, _height;

		public int X
		{
			get { return _x; }
		}
		public int Y
		{
			get { return _y; }
		}
		public int Width
		{
			get { return _width; }
		}
		public int Height
		{
			get { return _height; }
		}

		public void ViewportResized(int width, int height)
		{
			// For a 1000x500 viewport: x 800, y 340, width 200, height 140, so the box touches the
			// right edge.
			_x = (int)((float)width * 0.80);
			_y = (int)((float)height * 0.68);
			_width = (int)((float)width * 0.2);
			_height = (int)((float)height * 0.28);
		}
	}
}
