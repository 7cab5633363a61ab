/*
 * Orders provider ID strings: a fixed set of IDs comes first, ranked 1006, 1001, 1004, 1003, 1002,
 * and all other IDs follow in ordinal order. Null is treated as an empty string, so it sorts among
 * the other IDs.
 */
using System.Collections.Generic;


namespace Ixrerio.UI.Proj
{
    public class ProviderIDComparer : IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string providerID1, string providerID2)
        {
            if (providerID1 == null)
                providerID1 = string.Empty;

            if (providerID2 == null)
                providerID2 = string.Empty;

            // Equal IDs, including two nulls, compare as 0 before any ranking is applied.
            if (providerID1 == providerID2)
                return 0;

            switch (providerID1)
            {
                case "1006":
                  return -1;
                case "1001":
                    if (providerID2 == "1006") return 1;
                    else return -1;
                case "1004":
                    if (providerID2 == "1006" || providerID2 == "1001") return 1;
                    else return -1;
                case "1003":
                    if (providerID2 == "1006" || providerID2 == "1001" || providerID2 == "1004") return 1;
                    else return -1;
                case "1002":
                    if (providerID2 == "1006" || providerID2 == "1001" || providerID2 == "1004" || providerID2 == "1003") return 1;
                    else return -1;
                default:
                    // Example: Compare("1010", "1002") returns 1, while Compare("1010", "2000")
                    // falls through to CompareOrdinal and is negative.
                    if (providerID2 == "1006" || providerID2 == "1001" || providerID2 == "1004" || providerID2 == "1003" || providerID2 == "1002") return 1;
                    return string.CompareOrdinal(providerID1, providerID2);
            }
        }
        #endregion
    }
}
