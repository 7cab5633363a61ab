using System;
using System.Collections.Generic;

namespace Jalterel.Core.Collections
{
    /// <summary>
    /// a list of coverage IDs.
    /// </summary>
    public class CoverageIDList : List<Int32>
    {
        public CoverageIDList()
        {
        }

        /// <summary>
        /// Copies the given IDs into the new list.
        /// </summary>
        public CoverageIDList(IEnumerable<Int32> peer) : base(peer)
        {
        }
    }
}
