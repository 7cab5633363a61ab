/*
 * Gives list entries a SortKey used for equality (ordinal) and ordering. CompareTo compares the
 * other key against this one, so "a" versus "b" yields a positive result and ascending sorts put
 * larger keys first.
 */
using System;

namespace Shared.Models
{
	public class ListDisplayItem : IEquatable<ListDisplayItem>, IComparable<ListDisplayItem>
	{
		public string SortKey { get; private set; }

		public ListDisplayItem(string key)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			SortKey = key;
		}

		public virtual bool Equals(ListDisplayItem other)
		{
			if (other == null)
			{
				return false;
			}

			return SortKey.Equals(other.SortKey);
		}

		public virtual int CompareTo(ListDisplayItem other)
		{
			return String.Compare(other.SortKey, SortKey, StringComparison.Ordinal);
		}
	}
}
