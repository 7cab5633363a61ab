/*
 * Holds confidences by integer key and finds the key with the highest confidence above zero.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    public class MatchConfidences : SysSortedList<int, double>
    {
        public bool FindBestMatch(out int key, out double confidence)
        {
            var bestConf = 0.0;
            var matchName = 0;
            foreach (var pair in this)
            {
                // Ties keep the earlier key; when nothing exceeds zero, key stays 0 and the method
                // returns false, so check the return value.
                if (SysMath.CompareDoubles(pair.Value, bestConf) <= 0)
                    continue;

                bestConf = pair.Value;
                matchName = pair.Key;
            }
            key = matchName;
            confidence = bestConf;
            return SysMath.CompareDoubles(confidence, 0.0) > 0;
        }
    }
}
