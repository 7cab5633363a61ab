/*
 * Wraps Dictionary so that reading a missing key through this class's indexer returns a settable
 * fallback value instead of throwing. Writes and all other Dictionary members behave as in the
 * base class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Util
{
    public class DefaultValueDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        /// <summary>
        /// Fallback for missing keys. It stays default(TValue) under the parameterless constructor
        /// until Default is set.
        /// </summary>
        private TValue _default;
        public DefaultValueDictionary() : base()
        {
        }

        public DefaultValueDictionary(TValue defaultString) : base() { _default = defaultString; }
        public DefaultValueDictionary(IDictionary<TKey, TValue> dict, TValue defaultString) : base(dict) { _default = defaultString; }
        public DefaultValueDictionary(IEqualityComparer<TKey> comparer, TValue defaultString) : base(comparer) { _default = defaultString; }
        public DefaultValueDictionary(int size, TValue defaultString) : base(size) { _default = defaultString; }
        public DefaultValueDictionary(IDictionary<TKey, TValue> dict, IEqualityComparer<TKey> comparer, TValue defaultString) : base(dict, comparer) { _default = defaultString; }
        public DefaultValueDictionary(int size, IEqualityComparer<TKey> comparer, TValue defaultString) : base(size, comparer) { _default = defaultString; }
        public DefaultValueDictionary(SerializationInfo info, StreamingContext context, TValue defaultString) : base(info, context) { _default = defaultString; }

        /// <summary>
        /// This hides the base indexer rather than overriding it, so code holding the object as a
        /// Dictionary or IDictionary still gets the throwing base lookup. Example: with Default
        /// "n/a", d["x"] returns "n/a" and does not add "x".
        /// </summary>
        public new TValue this[TKey key]
        {
            get { return !ContainsKey(key) ? _default : base[key]; }
            set { base[key] = value; }
        }

        public TValue Default
        {
            get { return _default; }
            set { _default = value; }
        }
    }
}
