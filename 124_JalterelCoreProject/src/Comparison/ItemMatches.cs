/*
 * Reverse lookup scanning for an entry whose value equals key2; if several match, the dictionary's
 * enumeration order decides the key returned.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemMatches : Dictionary<string, string>
    {
        public bool FindEst1KeyfromEst2Key(string key2, out string key1)
        {
            foreach (var pair in this)
            {
                if (pair.Value != key2) continue;

                key1 = pair.Key;
                return true;
            }
            key1 = null;
            return false;
        }
    }
}
