using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// One scan line across the image: the endpoints of the line and the summed intensity along it,
    /// its accumulation value.
    /// </summary>
    public struct DoplWithAccumulationValue
    {
        /// <summary>
        /// Constructor taking line starting point, ending point and accumulation value
        /// </summary>
        /// <param name="startPt">Starting point for the DOPL row</param>
        /// <param name="endPt">Ending point for the DOPL row</param>
        /// <param name="accum">The accumulation value of the DOPL row</param>
        public DoplWithAccumulationValue(IntPoint startPt, IntPoint endPt, double accum)
        {
            StartPoint = startPt;
            EndPoint = endPt;
            AccumulationValue = accum;
        }

        public IntPoint StartPoint { get; }

        public IntPoint EndPoint { get; }

        public double AccumulationValue { get; }
    }
}
