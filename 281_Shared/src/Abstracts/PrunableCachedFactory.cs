using System.Collections.Generic;

namespace Shared.Abstracts
{
    /// <summary>
    /// Adds common pruning behavior using the already provided Remove method.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public abstract class PrunableCachedFactory<TKey, TValue> : CachedFactory<TKey, TValue>
    {
        /// <summary>
        /// Provide a mechanism for subclasses to figure out if each key should be removed
        /// from the cache when a call to Prune occurs.
        /// </summary>
        protected abstract bool CanBeRemoved(TKey key, TValue value);

        /// <summary>
        /// Provides consistent method for having cache pruned.  Calls CanBeRemoved to
        /// determine if the keyvalue pair needs to be dumped from the cache
        /// </summary>
        public void Prune()
        {
            // Keys are collected first, because removing while enumerating the cache would let
            // Destroy run during iteration.
            List<TKey> entriesToRemove = new List<TKey>();

            foreach (KeyValuePair<TKey, TValue> kvp in Cache)
            {
                if (CanBeRemoved(kvp.Key, kvp.Value))
                {
                    entriesToRemove.Add(kvp.Key);
                }
            }

            Remove(entriesToRemove);
        }
    }
}
