using System.Collections.Generic;

namespace Sketch.Utils;

/// <summary>
/// A dictionary type that can have multiple values per key without requiring multiple dictionaries.
/// It is implemented using a dictionary from a key to a HashSet of values.
/// </summary>
public class SktMultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
{
    /// <summary>
    /// Adds one value under a key, creating the set on first use; adding a value already present
    /// under that key does nothing.
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        HashSet<TValue>? values;
        if (!TryGetValue(key, out values))
        {
            values = new HashSet<TValue>();
            Add(key, values);
        }

        values.Add(value);
    }

    /// <summary>
    /// Returns all values within the dictionary as an enumeration.
    /// Provides similar behavior to the .Values property of a standard Dictionary
    /// except that a standard Dictionary's .Values property treats the values of this
    /// dictionary, which are HashSet objects, to be the values rather than the elements
    /// within the HashSets.
    /// </summary>
    public IEnumerable<TValue> AllValues()
    {
        // Yields the set elements flattened, so a value stored under two keys appears once per
        // key.
        foreach (HashSet<TValue> values in Values)
        {
            foreach (TValue value in values)
            {
                yield return value;
            }
        }
    }
}
