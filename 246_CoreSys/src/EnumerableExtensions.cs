/*
 * Applies an action to each item of a sequence, and does nothing when either the sequence or the
 * action is null.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
	public static class EnumerableExtensions
	{
		public static void ForEach<EnumerableType>(this IEnumerable<EnumerableType> enumerable, Action<EnumerableType> action)
		{
			if (enumerable != null && action != null)
			{
				foreach (var item in enumerable)
				{
					action(item);
				}
			}
		}
	}
}
