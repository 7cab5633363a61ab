using System;

namespace Ixrerio.MP.Global.ViewModel
{
    /// <summary>
    /// Event Arguments for messages for PriceListsDeleted
    /// </summary>
    public class PriceListsDeletedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the identifiers of the price lists that were removed, for listeners of the
        /// delete message.
        /// </summary>
        public string[] PriceListsDeleted;
    }
}
