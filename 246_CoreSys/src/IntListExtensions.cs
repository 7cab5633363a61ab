using System.Collections.Generic;

namespace Core.Sys
{
	/// <summary>
	/// Extension methods for List{int}.
	/// </summary>
	public static class IntListExtensions
	{
		/// <summary>
		/// Adds only new unique integers to the list.
		/// </summary>
		/// <param name="list">The list to modify.</param>
		/// <param name="id">The integer to add if unique.</param>
		public static void AddUnique(this List<int> list, int id)
		{
			// Contains is a linear scan, so adding n items costs O(n²).
			if (!list.Contains(id))
			{
				list.Add(id);
			}
		}
	}
}
