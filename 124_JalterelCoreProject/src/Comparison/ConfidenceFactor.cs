using System;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// Class used by the comparison process to determine the confidence percentage in each estimate being described by the
    /// reader of the data. For example: if there are 3 sublimit entries and they are all 100% certain in what they are doing,
    /// combine to create a 100% confidence in described, if there are 2 and one is a 50% match the confidence factor would be
    /// 85% certain.   The math uses a squared method so the further off the match the more the penalty being applied.
    /// </summary>
    public class ConfidenceFactor
    {
        private double _accumulatedPoints;
        private double _possiblePoints;

        /// <summary>
        /// Computes the confidence of the value supplied in the 0 to 1 range
        /// The weight is the weight of how important the matter is.
        /// NOTE: weights do not work with zero confidences.
        /// </summary>   
        public void AddWeightedValue(double confidence, double weight)
        {
            // Weight counts toward the possible points even when confidence is zero.
            // Zero-confidence items therefore lower Value in proportion to their weight.
            _possiblePoints += weight;
            _accumulatedPoints += weight*confidence;
        }

        /// <summary>
        /// Computes the confidence of the value supplied in the 0 to 1 range
        /// If the confidence value is 0 then it will use the failWeight
        /// Otherwise the successWeight will be applied.  This is useful for
        /// computing weight of presented data relating to things like "Matched, unmatched matters"
        /// </summary>   
        public void AddWeightedValue(double confidence, double successWeight, double failWeight)
        {
            double weight;
            // A confidence of zero picks failWeight, and any nonzero confidence picks
            // successWeight.
            if (SysMath.CompareDoubles(confidence, 0) == 0)
                weight = failWeight;
            else
                weight = successWeight;
            _possiblePoints += weight;
            _accumulatedPoints += weight*confidence;
        }

        public static ConfidenceFactor operator +(ConfidenceFactor cf1, ConfidenceFactor cf2)
        {
            return new ConfidenceFactor
            {
                _accumulatedPoints = cf1._accumulatedPoints + cf2._accumulatedPoints,
                _possiblePoints = cf1._possiblePoints + cf2._possiblePoints
            };
        }

        /// <summary>
        /// Subtracting can leave zero or negative possible points. At exactly zero, Value falls
        /// back to 1.
        /// </summary>
        public static ConfidenceFactor operator -(ConfidenceFactor cf1, ConfidenceFactor cf2)
        {
            return new ConfidenceFactor
            {
                _accumulatedPoints = cf1._accumulatedPoints - cf2._accumulatedPoints,
                _possiblePoints = cf1._possiblePoints - cf2._possiblePoints
            };
        }

        /// <summary>
        /// Contains the value of how confident in the whole of the data is about how congruent or matching it is
        /// </summary>  
        public double Value
        {
            get
            {
                // When nothing has been added, the result is full confidence (1) rather than a
                // division by zero.
                if (SysMath.CompareDoubles(_possiblePoints, 0) == 0)
                    return 1;
                return _accumulatedPoints/_possiblePoints;
            }
        }

        /// <summary>
        /// Clears the contained values
        /// </summary>    
        public void Clear()
        {
            _accumulatedPoints = 0;
            _possiblePoints = 0;
        }
    }
}
