/*
 * Wraps an IDictionary so that it can be serialized as a list of key/value pairs. Original itself
 * is marked XmlIgnore, so serialization goes through KeysAndValues. While Original is set, every
 * read of KeysAndValues rebuilds the list from it. While Original is null, the stored list is
 * returned as it stands, for example after deserialization has filled it. ToDictionary turns that
 * list back into a Dictionary.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Core.Sys
{
    [DataContract]
    public class DictionaryProxy<K, V>
    {
        private Collection<KeyAndValue> _list;
        public DictionaryProxy(IDictionary<K, V> original)
        {
            Original = original;
        }

        public DictionaryProxy()
        {
        }

        [XmlIgnore]
        public IDictionary<K, V> Original { get; set; }

        [XmlElement]
        [DataMember]
        public Collection<KeyAndValue> KeysAndValues
        {
            get
            {
                if (_list == null)
                {
                    _list = new Collection<KeyAndValue>();
                }

                if (Original == null)
                {
                    return _list;
                }

                // Cleared before refilling so that repeated reads do not collect duplicate pairs.
                _list.Clear();
                foreach (var entry in Original)
                {
                    _list.Add(new KeyAndValue { Key = entry.Key, Value = entry.Value });
                }

                return _list;
            }
            private set
            {
                _list = value;
            }
        }

        public Dictionary<K, V> ToDictionary()
        {
            // LINQ ToDictionary throws if two pairs share a key or if a key is null.
            return KeysAndValues.ToDictionary(key => key.Key, value => value.Value);
        }

        public class KeyAndValue
        {
            public K Key { get; set; }
            public V Value { get; set; }
        }
    }
}
