/*
 * Holds candidate scores and chosen pairings for the matching passes. The FindBestMatch methods
 * scan for the highest score strictly above zero, keeping the first of equal scores in enumeration
 * order, and return false when none qualifies. The FindEst1KeyfromEst2Key methods scan values
 * linearly for the first key paired with a given second-side key.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison {
	internal class ItemMatchConfidences : SysSortedList<string, double> {
		public bool FindBestMatch([CanBeNull] out string key, out double confidence) {
			double bestConf = 0;
			string possibleKey = null;
			foreach(KeyValuePair<string, double> kvp in this) {
				if(SysMath.CompareDoubles(kvp.Value, bestConf) > 0) {
					bestConf = kvp.Value;
					possibleKey = kvp.Key;
				}
			}
			key = possibleKey;
			confidence = bestConf;
			return SysMath.CompareDoubles(confidence, 0) > 0;
		}
	}
	internal class MatchConfidences : SysSortedList<int, double> {
		public bool FindBestMatch(out int key, out double confidence) {
			double bestConf = 0;
			int bestKey = 0;
			foreach(KeyValuePair<int, double> kvp in this) {
				if(SysMath.CompareDoubles(kvp.Value, bestConf) > 0) {
					bestConf = kvp.Value;
					bestKey = kvp.Key;
				}
			}
			key = bestKey;
			confidence = bestConf;
			return SysMath.CompareDoubles(confidence, 0) > 0;
		}
	}

	internal class ItemMatches : Dictionary<string, string> {
		public bool FindEst1KeyfromEst2Key([NotNull] string key2, [CanBeNull] out string key1) {
			foreach(KeyValuePair<string, string> kvp in this) {
				if(kvp.Value == key2) {
					key1 = kvp.Key;
					return true;
				}
			}
			key1 = null;
			return false;
		}
	}
	internal class Matches : SysSortedList<int, int> {
		public bool FindEst1KeyfromEst2Key(int key2, out int key1) {
			foreach(KeyValuePair<int, int> kvp in this) {
				if(kvp.Value == key2) {
					key1 = kvp.Key;
					return true;
				}
			}
			// Zero is also a valid index, so callers must check the return value rather than key1.
			key1 = 0;
			return false;
		}
	}
}
