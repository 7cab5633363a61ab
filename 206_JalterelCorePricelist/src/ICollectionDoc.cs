/*
 * Generic collection contract: a list of items plus a factory for new items.
 */
using System.Collections;
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface ICollectionDoc<T>
    {
        T CreateItem();
        IList<T> Items { get; }
    }
}
