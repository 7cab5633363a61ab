using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Represents a collection of items of type <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T">The type of items in this collection</typeparam>
    public interface ICollectionDoc<T>
    {
        /// <summary>
        /// Adds a a new item of type <typeparamref name="T"/> to the collection.
        /// </summary>
        /// <returns></returns>
        T CreateItem();

        /// <summary>
        /// Contains the collection of items.
        /// </summary>
        IList<T> Items { get; }
    }
}
