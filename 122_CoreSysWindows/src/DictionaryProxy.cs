using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Core.Sys.Windows
{
	/// <summary> Wraps a dictionary so that it can be serialized. </summary>
	/// <typeparam name="K"> Type of the k. </typeparam>
	/// <typeparam name="V"> Type of the v. </typeparam>
	[DataContract]
	public class DictionaryProxy<K, V>
	{
		/// <summary> List of keys and values. </summary>
		private Collection<KeyAndValue> _list;

		/// <summary> Constructor. </summary>
		/// <param name="original"> The original. </param>
		public DictionaryProxy(IDictionary<K, V> original)
		{
			Original = original;
		}

		/// <summary> The default constructor. </summary>
		public DictionaryProxy() {}

		/// <summary> Gets the original. </summary>
		/// <value> The original. </value>
		[XmlIgnore]
		public IDictionary<K, V> Original { get; set; }

		/// <summary> Gets the keys and values. </summary>
		/// <value> The keys and values. </value>
		[XmlElement]
		[DataMember]
		public Collection<KeyAndValue> KeysAndValues
		{
			get
			{
				if ( _list == null )
					_list = new Collection<KeyAndValue>();
				if ( Original == null )
					return _list;
				_list.Clear();

				foreach ( var pair in Original )
					_list.Add(new KeyAndValue {Key = pair.Key, Value = pair.Value});

				return _list;
			}
			private set { _list = value; }
		}

		/// <summary> Returns a dictionary built from the keys and values. </summary>
		/// <returns> A dictionary. </returns>
		public Dictionary<K, V> ToDictionary()
		{
			return KeysAndValues.ToDictionary(key => key.Key, value => value.Value);
		}

		/// <summary> Represents a Key and Value. </summary>
		public class KeyAndValue
		{
			/// <summary> Gets or sets the key. </summary>
			/// <value> The key. </value>
			public K Key { get; set; }

			/// <summary> Gets or sets the value. </summary>
			/// <value> The value. </value>
			public V Value { get; set; }
		}
	}
}
