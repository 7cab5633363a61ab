using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Shared.Abstracts
{
    /// <summary>
    /// Hide the internal dictoinary, but provide a way to call off the 
    /// base class methods and own the lifetime of the objects it contains.
    /// 
    /// Provides a Create(key) method to force subclasses to create objects
    /// (if never created before) in the indexer.  And a Destroy(key, value)
    /// method to cleanup objects when the string is being released and the
    /// internal dictionary is disposed.
    /// </summary>
    /// <typeparam name="TKey">Newing creates a dictionary instance of this type.</typeparam>
    /// <typeparam name="TValue">Newing creates a dictionary instance of this type.</typeparam>
    public abstract class CachedFactory<TKey, TValue>
    {
        /// <summary>
        /// The value returned when a lookup or creation fails.
        /// </summary>
        protected static readonly TValue FailValue;

        /// <summary>
        /// ConcurrentDictionary lets lookups, creation and removal run from several threads at
        /// once. Values are created and destroyed by the subclass.
        /// </summary>
        readonly ConcurrentDictionary<TKey, TValue> _cache = new ConcurrentDictionary<TKey, TValue>();

        #region Publics

        /// <summary>
        /// Returns the Count of the underlying storage.
        /// </summary>
        public int Count { get { return _cache.Count; } }

        /// <summary>
        /// Returns the collection of Values of the underlying storage.
        /// No external modificiations allowed
        /// </summary>
        public ICollection<TValue> Values { get { return _cache.Values; } }

        /// <summary>
        /// Returns the collection of Keys of the underlying storage.
        /// No external modificiations allowed
        /// </summary>
        public ICollection<TKey> Keys { get { return _cache.Keys; } }

        /// <summary>
        /// Replacement for internal dictionary indexer.
        /// Forces Create call if the key doesn't already exist.
        /// </summary>
        public TValue this[TKey key]
        {
            // A missing key is created on demand. FailValue, which is the type's default, comes
            // back only when another thread added the same key first.
            get
            {
                TValue value;
                if (TryGetValue(key, out value))
                    return value;
                return FailValue;
            }
            set { SetValue(key, value); }
        }

        #endregion

        #region Protecteds

        /// <summary>
        /// Unhidden method of underlying dictionary, does not force Creation call.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>True if the key currently exists in the cache.</returns>
        public bool Contains(TKey key)
        {
            return _cache.ContainsKey(key);
        }

        /// <summary>
        /// Calls Remove for each key, then clears the underlying storage.
        /// </summary>
        public void Clear()
        {
            // Remove is called per key so Destroy runs on every value. Only then is the dictionary
            // cleared, which catches any keys added concurrently.
            Remove(_cache.Keys);
            _cache.Clear();
        }

        /// <summary>
        /// This setting lets the subclass turn off the Update() behavior of the 
        /// indexer setter for this class.  Does not prevent an external Update() call.
        /// 
        /// Default:
        ///     true
        /// </summary>
        protected virtual bool AllowUpdateUsingIndexerSetMethod { get { return true; } }

        /// <summary>
        /// This setting lets the subclass turn off the Add() behavior of the 
        /// indexer setter for this class.  Does not prevent an external Add() call.
        /// 
        /// Default:
        ///     true
        /// </summary>
        protected virtual bool AllowAddUsingIndexerSetMethod { get { return true; } }

        /// <summary>
        /// This setting lets the subclass turn off the Remove() behavior of the 
        /// indexer setter for this class.  Does not prevent an external Remove() call.
        /// 
        /// Default:
        ///     true
        /// </summary>
        protected virtual bool AllowRemoveUsingIndexerSetMethod { get { return true; } }

        /// <summary>
        /// The underlying dictionary cache.
        /// </summary>
        protected ICollection<KeyValuePair<TKey, TValue>> Cache { get { return _cache; } }

        /// <summary>
        /// This method should return an instance of value by utilzing the key.
        /// </summary>
        /// <param name="key">Used to Create an instance of the object</param>
        /// <returns>The object related to the key that you want to cache.</returns>
        protected abstract TValue Create(TKey key);

        /// <summary>
        /// This method will be called during Clear in order to release the instance.
        /// </summary>
        /// <param name="key">The key being released.</param>
        /// <param name="value">The value being release.</param>
        protected abstract void Destroy(TKey key, TValue value);

        /// <summary>
        /// Try to get the value associated with the key.
        /// Will attempt to call Create if the value is initalized to it's default.
        /// </summary>
        /// <param name="key">The key related to the value desired.</param>
        /// <param name="value">The value associated to the key, or its default.</param>
        /// <returns>True if Get or Create returned non-default object.</returns>
        protected bool TryGetValue(TKey key, out TValue value)
        {
            // Create may run for a key that another thread is creating at the same moment. The
            // loser's instance is passed to Destroy and the call returns FailValue, so the caller
            // must retry to get the cached one.
            value = FailValue;
            if (!_cache.ContainsKey(key))
            {
                value = Create(key);
                if (!_cache.TryAdd(key, value))
				{
					Destroy(key, value);
			        return false;
				}
				return true;
			}
            return _cache.TryGetValue(key, out value);
        }

        /// <summary>
        /// Indexer setter that calls Add or Update baesd on the allow settings, also
        /// calls Remove when the value passed is the dafault.
        /// </summary>
        /// <param name="key">The key associated with the value</param>
        /// <param name="value">The value to add, update, or remove</param>
        protected void SetValue(TKey key, TValue value)
        {
            if (!AllowAddUsingIndexerSetMethod &&
                !AllowUpdateUsingIndexerSetMethod &&
                !AllowRemoveUsingIndexerSetMethod)
            {
                throw new NotSupportedException(string.Format("{0} Indexer Set method not supported.", GetType()));
            }
            // A null value means removal. The subclass flags decide whether each of add, update
            // and remove is allowed through the indexer, and a disallowed operation is silently
            // ignored.
            if (Equals(value, null))
            {
                if (AllowRemoveUsingIndexerSetMethod)
                    Remove(key);
            }
            else
            {
                if (_cache.ContainsKey(key))
                {
                    if (AllowUpdateUsingIndexerSetMethod)
                        Update(key, value);
                }
                else
                {
                    if (AllowAddUsingIndexerSetMethod)
                        Add(key, value);
                }
            }
        }

        /// <summary>
        /// Attempt to add a specific key value pair to the cache.
        /// </summary>
        /// <param name="key">Key for your pair, must not exist</param>
        /// <param name="value">Value for your pair</param>
        /// <returns>True is successfully added, false if the key already exists or error occured</returns>
        protected bool Add(TKey key, TValue value)
        {
            return _cache.TryAdd(key, value);
        }

        /// <summary>
        /// Attempts to update an existing key value pair to the cache.
        /// </summary>
        /// <param name="key">Key for your pair to be updated, must exist</param>
        /// <param name="value">Value for your pair to be updated</param>
        /// <returns>True is successfully added, false if the key doesn't exists or error occured</returns>
        protected bool Update(TKey key, TValue value)
        {
            // The update only applies if the value is still the one just read. The old value is
            // destroyed only after it has been replaced, so a concurrent change leaves both values
            // untouched and returns false.
            TValue toBeDestroyed;
            if (!_cache.TryGetValue(key, out toBeDestroyed))
                return false;
            if (_cache.TryUpdate(key, value, toBeDestroyed))
            {
                Destroy(key, toBeDestroyed);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attempts to remove the key value pair associated with the keys collection.
        /// </summary>
        /// <param name="keys">List of keys to remove from the cache</param>
        /// <returns>True if all keys are successfully removed, false if any key not found or error occurred</returns>
        protected bool Remove(IEnumerable<TKey> keys)
        {
            bool result = true;

            foreach (TKey index in keys)
            {
                // Evaluating Remove first means every key is still tried after an earlier one
                // fails.
                result = Remove(index) && result;
            }

            return result;
        }

        /// <summary>
        /// Attempts to remove the key value pair associated with the key.
        /// </summary>
        /// <param name="key">The key of the key value pair to be removed</param>
        /// <returns>True if key is successfully removed, false if the key doesn't exist or an error occurred</returns>
        protected bool Remove(TKey key)
        {
            TValue toBeDestroyed;
            bool result = _cache.TryRemove(key, out toBeDestroyed);
            if (result)
            {
                Destroy(key, toBeDestroyed);
            }
            else if (_cache.TryGetValue(key, out toBeDestroyed))
            {
                Destroy(key, toBeDestroyed);
                result = _cache.TryRemove(key, out toBeDestroyed);
            }
            return result;
        }

        #endregion
    }
}
