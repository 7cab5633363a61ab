using System.Collections.Generic;

namespace Jalterel.Core.Collections
{
	/// <summary>
	/// Read-only set contract limited to counting and membership tests.
	/// </summary>
	public interface IReadOnlySet<T> : IEnumerable<T>
	{
		/// <summary>
		/// Gets the number of elements contained in the set.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the set.
		/// </returns>
		int Count { get; }

		bool Contains(T item);
	}
}
