/*
 * Holds items and headers as separate lists, each with its own factory method.
 */
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface IItemsDoc
    {
        IList<IItemDoc> Items { get; }
        IItemDoc CreateItem();

        IList<IHeaderDoc> Headers { get; }
        IHeaderDoc CreateHeaderItem();
    }
}
