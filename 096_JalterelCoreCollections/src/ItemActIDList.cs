using System;
using System.Collections.Generic;

namespace Jalterel.Core.Collections
{
    /// <summary>
    /// a list of item activity IDs.
    /// </summary>
    public class ItemActIDList : List<Int32>
    {
        /// <summary>
        /// Holds item activity IDs only.
        /// </summary>
        public ItemActIDList()
        {
        }
    }
}
