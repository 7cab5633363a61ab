/*
 * Draws symbols by ID at a point or into a rectangle, rotated by an angle about a point, and
 * reports a symbol's bounds; five settable flags control style.
 */
using Sketch.Sys;
using static Sketch.Sys.Symbols;

namespace Sketch.Busi
{
    public interface ISvgDraw
    {
        /// <summary>
        /// The point form takes a metric flag; the rectangle form does not.
        /// </summary>
        bool Draw(DisplayParams dp, int symbolID, PointD pt, PointD rotatePt, double angle, bool isMetric);
        bool Draw(DisplayParams dp, int symbolID, Rect rect, PointD rotatePt, double angle);
        BoundingCube GetBounds(Symbol symbol, PointD pt, double angle);

        bool OutlineOnly
        {
            get;
            set;
        }
        bool Dotted
        {
            get;
            set;
        }
        bool Highlighted
        {
            get;
            set;
        }
        bool Selected
        {
            get;
            set;
        }
        bool Underlay
        {
            get;
            set;
        }
    }
}
