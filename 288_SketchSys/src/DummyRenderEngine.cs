/*
 * A RenderEngine overriding only scale and text size, both read from fields left at their default
 * zero.
 */
namespace Sketch.Sys
{
	public class DummyRenderEngine : RenderEngine
	{
		private double _scale;
		private double _textsize;

        public override double GetScale(out bool dirty)
        {
            dirty = false;
            return _scale;
        }

		public override void GetTextSize(string text, out double width, out double height)
		{
			// Every string reports the same width and height, whatever its length.
			width = height = _textsize;
		}
	}
}
