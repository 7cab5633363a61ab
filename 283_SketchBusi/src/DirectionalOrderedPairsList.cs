/*
 * Holds one angle's rows with their accumulation values and a peak-index list; both lists start
 * empty and callers fill and modify them in place.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class DirectionalOrderedPairsList
    {
        public DirectionalOrderedPairsList(double angle)
        {
            this.Angle = angle;
            this.AllDoplRows = new List<DoplWithAccumulationValue>();
            this.PeakIndices = new List<int>();
        }

        public double Angle { get; set; }

        public List<DoplWithAccumulationValue> AllDoplRows { get; }

        public List<int> PeakIndices { get; }
    }
}
