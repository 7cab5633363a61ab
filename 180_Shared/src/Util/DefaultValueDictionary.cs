/*
 * Extends Dictionary so that reading a missing key returns a stored default. Every constructor
 * that takes a default sets it; the parameterless one leaves default(TValue), such as null or
 * zero.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Util
{
	/// <summary>
	/// Dictionary wrapper that returns a default value instead of throwing when a key doesn't exist
	/// </summary>
	/// <typeparam name="TKey">Type to use for key</typeparam>
	/// <typeparam name="TValue">Type to use for value</typeparam>
	public class DefaultValueDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		TValue _default;

		#region Constructors

		public DefaultValueDictionary() : base() { }

		public DefaultValueDictionary(TValue defaultString) : base() 
		{
			_default = defaultString; 
		}

		public DefaultValueDictionary(IDictionary<TKey, TValue> dict, TValue defaultString)
			: base(dict)
		{ 
			_default = defaultString; 
		}

		public DefaultValueDictionary(IEqualityComparer<TKey> comparer, TValue defaultString)
			: base(comparer)
		{ 
			_default = defaultString; 
		}

		public DefaultValueDictionary(int size, TValue defaultString)
			: base(size)
		{ 
			_default = defaultString; 
		}

		public DefaultValueDictionary(IDictionary<TKey, TValue> dict, IEqualityComparer<TKey> comparer, TValue defaultString)
			: base(dict, comparer) 
		{ 
			_default = defaultString; 
		}

		public DefaultValueDictionary(int size, IEqualityComparer<TKey> comparer, TValue defaultString)
			: base(size, comparer) 
		{ 
			_default = defaultString; 
		}

		public DefaultValueDictionary(SerializationInfo info, StreamingContext context, TValue defaultString)
			: base(info, context) 
		{ 
			_default = defaultString; 
		}
		#endregion

		#region Properties
		/// <summary>
		/// This indexer hides the base one rather than overriding it. Code holding the object as
		/// Dictionary or IDictionary still throws on a missing key. Reads check ContainsKey first,
		/// so a missing key is never added.
		/// </summary>
		public new TValue this[TKey key]
		{
			get
			{
				if (!ContainsKey(key))
					return _default;

				return base[key];
			}
			set
			{
				base[key] = value;
			}
		}

		/// <summary>
		/// Changing Default affects every later read of a missing key; stored entries are
		/// unchanged.
		/// </summary>
		public TValue Default
		{
			get
			{
				return _default;
			}
			set
			{
				_default = value;
			}
		}

		#endregion

	}
}
