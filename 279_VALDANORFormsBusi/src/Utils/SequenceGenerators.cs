/*
 * Lazily yields numbers as text from one upward without end, so callers take only as many as they
 * need; invariant culture fixes the formatting.
 */
using System.Collections.Generic;
using System.Globalization;

namespace VALDANOR.Forms.Busi.Utils
{
    public static class SequenceGenerators
    {
        /// <summary>
        /// An endless sequence "1", "2", "3", ...
        /// </summary>
        public static IEnumerator<string> Numbers()
        {
            for (long i = 1; ; i++)
            {
                yield return i.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
