/*
 * Sorted integer key-to-key list with a linear reverse lookup that returns the first key whose
 * value equals key2, or 0 and false.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    public class Matches : SysSortedList<int, int>
    {
        public bool FindEst1KeyfromEst2Key(int key2, out int key1)
        {
            foreach (var pair in this)
            {
                if (pair.Value != key2)
                    continue;

                key1 = pair.Key;
                return true;
            }
            key1 = 0;
            return false;
        }
    }
}
