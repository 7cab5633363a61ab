/*
 * Keeps a weighted average of confidence scores: each AddWeightedValue adds weight × confidence to
 * the earned points and weight to the possible points, and Value divides them. E.g. adding (1,
 * 60), (0, 20) and (1, 20) gives 80 / 100 = 0.8. The operators build a new instance from the
 * summed or subtracted totals.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison {
	public class ConfidenceFactor {
		public const double FULL_PROBABILITY = 1.0;
		public const double NONE_PROBABILITY = 0.0;

		private double _accumulatedPoints;
		private double _possiblePoints;

		public void AddWeightedValue(double confidence, double weight) {
			_possiblePoints += weight;
			_accumulatedPoints += weight * confidence;
		}
		/// <summary>
		/// A zero confidence uses failWeight and any other uses successWeight, so misses and hits
		/// can count differently.
		/// </summary>
		public void AddWeightedValue(double confidence, double successWeight, double failWeight) {
			double weight;
			if(SysMath.CompareDoubles(confidence, 0) == 0) {
				weight = failWeight;
			}
			else {
				weight = successWeight;
			}
			_possiblePoints += weight;
			_accumulatedPoints += weight * confidence;
		}

		public static ConfidenceFactor operator +(ConfidenceFactor cf1, ConfidenceFactor cf2) {
			ConfidenceFactor cf = new ConfidenceFactor();
			cf._accumulatedPoints = cf1._accumulatedPoints + cf2._accumulatedPoints;
			cf._possiblePoints = cf1._possiblePoints + cf2._possiblePoints;
			return cf;
		}
		public static ConfidenceFactor operator -(ConfidenceFactor cf1, ConfidenceFactor cf2) {
			ConfidenceFactor cf = new ConfidenceFactor();
			cf._accumulatedPoints = cf1._accumulatedPoints - cf2._accumulatedPoints;
			cf._possiblePoints = cf1._possiblePoints - cf2._possiblePoints;
			return cf;
		}

		public double Value {
			get {
				// With no weight added yet, Value reports 1 rather than dividing by zero.
				if(SysMath.CompareDoubles(_possiblePoints, 0) == 0) {
					return 1;
				}
				return _accumulatedPoints / _possiblePoints;
			}
		}

		public void Clear() {
			_accumulatedPoints = 0;
			_possiblePoints = 0;
		}
	}
}
