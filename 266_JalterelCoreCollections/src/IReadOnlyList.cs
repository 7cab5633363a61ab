using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Jalterel.Core.Collections
{
	/// <summary>
	/// Lets the list be indexed through the Item member name.
	/// </summary>
	[DefaultMember("Item")]
	public interface IReadOnlyList<out T> : IEnumerable<T>, IEnumerable
	{
		/// <summary>
		/// Gets the number of elements contained in the list.
		/// </summary>
		int Count { get; }
	}
}
