/*
 * Maps string keys to confidence values and picks the key with the highest confidence above zero.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemMatchConfidences: SysSortedList<string, double>
    {
        public bool FindBestMatch(out string key, out double confidence)
        {
            var bestConf = 0.0;
            string matchName = null;
            foreach (var pair in this)
            {
                // Only strictly larger values replace the best, so the earliest tie wins; when
                // nothing exceeds zero, key stays null.
                if (SysMath.CompareDoubles(pair.Value, bestConf) <= 0) continue;

                bestConf = pair.Value;
                matchName = pair.Key;
            }
            key = matchName;
            confidence = bestConf;
            return SysMath.CompareDoubles(confidence, 0.0) > 0;
        }
    }
}
