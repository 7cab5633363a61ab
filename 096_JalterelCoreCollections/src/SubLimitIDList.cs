using System;
using System.Collections.Generic;

namespace Jalterel.Core.Collections
{
    /// <summary>
    /// a list of IDs of type SubLimit. Each item in the list is of size 2. Index 0 is the item ID
    /// and the index 1 the subLimitID.
    /// </summary>
    public class SubLimitIDList : List<Int32[]>
    {
        public SubLimitIDList()
        {
        }

        public SubLimitIDList(IEnumerable<Int32[]> peer) : base(peer)
        {
        }

        /// <summary>
        /// Both arrays need at least two elements; only the first two are compared.
        /// </summary>
        public Boolean ListContains(Int32[] pair)
        {
            if (pair == null) return false;
            if (base.Count == 0) return false;

            foreach (Int32[] pairIds in this)
                if (pairIds[0] == pair[0] && pairIds[1] == pair[1])
                    return true;
            return false;
        }
    }
}
