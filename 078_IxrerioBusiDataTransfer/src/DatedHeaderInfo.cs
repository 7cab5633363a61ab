/*
 * Pairs a SmartObject with a service pack version, timestamp, order number and revision, and
 * defines the sort order used to arrange such headers. Compare ranks by version text, then by
 * DateTime, then by Order. The < and > operators wrap Compare, and Revision and SmartObject take
 * no part in ordering.
 */
using Core.Busi.SmartObjects;

namespace Ixrerio.Busi.DataTransfer
{
    internal class DatedHeaderInfo
    {
        public DatedHeaderInfo()
        {
        }

        public DatedHeaderInfo(SmartObject smartObj, string spVersion, System.DateTime dateTime, int order, string revision)
        {
            SmartObject = smartObj;
            DateTime = dateTime;
            Order = order;
            ServicePackVersion = spVersion;
            Revision = revision;
        }

        /// <summary>
        /// Builds the DateTime from its parts; out-of-range parts make the DateTime constructor
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public DatedHeaderInfo(SmartObject smartObj, string spVersion, int year, int month, int day, int hour, int minute, int second, int order, string revision)
            : this(smartObj, spVersion, new System.DateTime(year, month, day, hour, minute, second), order, revision)
        {
        }

        public string ServicePackVersion { get; set; }

        public System.DateTime DateTime { get; set; }

        public int Order { get; set; }

        public SmartObject SmartObject { get; set; }

        public string Revision { get; set; }

        public static bool operator <(DatedHeaderInfo info1, DatedHeaderInfo info2)
        {
            return Compare(info1, info2) < 0;
        }

        public static bool operator >(DatedHeaderInfo info1, DatedHeaderInfo info2)
        {
            return Compare(info1, info2) > 0;
        }

        public static int Compare(DatedHeaderInfo info1, DatedHeaderInfo info2)
        {
            // Both infos must be non-null. A null version counts as empty, so it sorts before any
            // non-empty version. Versions compare as culture-sensitive text, not as numbers: "10"
            // sorts before "2" because '1' precedes '2'.
            string x = info1.ServicePackVersion ?? string.Empty;
            string y = info2.ServicePackVersion ?? string.Empty;
            int result = string.Compare(x, y);
            if (result == 0)
            {
                result = System.DateTime.Compare(info1.DateTime, info2.DateTime);
                if (result == 0)
                {
                    // Order breaks ties only when version and time are equal; two headers equal on
                    // all three compare as 0, so neither < nor > holds between them.
                    result = info1.Order == info2.Order ? 0 : info1.Order < info2.Order ? -1 : 1;
                }
            }

            return result;
        }
    }
}
