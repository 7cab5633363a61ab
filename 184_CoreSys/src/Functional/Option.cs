/*
 * Wraps a value that may be absent. Some holds a non-null value and None holds nothing, and Map,
 * AsIEnumerable and IfNone read it without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys.Functional
{
	public class Option<T>
	{
		private readonly T _value;
		private readonly bool _hasValue;

		public static Option<T> Some(T value)
		{
			// Rejecting null keeps a present value non-null. Map also throws if its function
			// returns null.
			if (value == null)
			{
				throw new ArgumentNullException();
			}

			return new Option<T>(value);
		}

		public static Option<T> None()
		{
			return new Option<T>();
		}

		public Option<TResult> Map<TResult>(Func<T, TResult> mapFunction)
		{
			if (!_hasValue) return Option<TResult>.None();
			return Option<TResult>.Some(mapFunction(_value));
		}

		public IEnumerable<T> AsIEnumerable()
		{
			if (_hasValue) return new T[] { _value };
			return Enumerable.Empty<T>();
		}

		public T IfNone(Func<T> getFallback)
		{
			if (!_hasValue) return getFallback();
			return _value;
		}

		private Option() {}

		private Option(T value)
		{
			_value = value;
			_hasValue = true;
		}
	}
}
