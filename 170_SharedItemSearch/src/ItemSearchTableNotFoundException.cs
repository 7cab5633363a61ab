using System;

namespace Shared.ItemSearch
{
    /// <summary>
    /// An Exception thrown by the API when the data base was not generated before hand.
    /// </summary>
    public class ItemSearchTableNotFoundException : Exception
    {
        /// <summary>
        /// Only the message is kept; no inner exception is carried.
        /// </summary>
        public ItemSearchTableNotFoundException (string message) : base (message)
        {
        }
    }
}
