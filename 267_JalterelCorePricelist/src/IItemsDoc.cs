using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines parity between a tree and a collection
    /// </summary>
    public interface IItemsDoc
    {
        /// <summary>
        /// Contains the items.
        /// </summary>
        IList<IItemDoc> Items { get; }

        /// <summary>
        /// Contains headers.
        /// </summary>
        IList<IHeaderDoc> Headers { get; }
    }
}
