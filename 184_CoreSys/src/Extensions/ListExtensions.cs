/*
 * Splits a list into consecutive chunks of at most smallerListSize items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys.Extensions
{
	public static class ListExtensions
	{
		public static List<List<T>> Split<T>(this List<T> source, int smallerListSize)
		{
			// The source list itself is returned, not a copy, when it fits in one chunk.
			if (source.Count <= smallerListSize)
			{
				return new List<List<T>>{source};
			}

			// The chunk number is index / size, so five items at size 2 give [0,1], [2,3], [4].
			return source.Select((item, index) => new { item, index })
				.GroupBy(entry => entry.index / smallerListSize)
				.Select(group => group.Select(entry => entry.item).ToList()).ToList();
		}
	}
}
