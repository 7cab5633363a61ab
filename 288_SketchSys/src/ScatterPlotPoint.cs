/*
 * Pairs a sampled color with the integer pixel position in the image it was read from.
 */
namespace Sketch.Sys
{
    public class ScatterPlotPoint
    {
        public FloatColor Color { get; set; }
        public IntPoint LocationInImage { get; set; }

        public ScatterPlotPoint(FloatColor color, IntPoint locationInImage)
        {
            Color = color;
            LocationInImage = locationInImage;
        }
    }
}
