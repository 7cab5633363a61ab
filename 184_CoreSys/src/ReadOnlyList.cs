/*
 * Wraps an IList<T> so callers can index, search, count, copy and enumerate it, but are given no
 * member that changes it. The IEnumerable<T> constructor copies the sequence into a new list with
 * ToList. The IList<T> constructor keeps the caller's list, so later changes to that list show
 * through the wrapper. Enumeration uses a private enumerator that reads back through the wrapper's
 * indexer and Count.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Core.Sys
{
	/// <summary>
	/// Simple wrapper class for a list, to give it read-only semantics,
	/// using the capabilities of the
	///  System.Collections.Generic.[IEnumerable|List]&lt;GenericType&gt;
	/// classes.
	/// </summary>
	/// <typeparam name="T">GenericType</typeparam>
	public class ReadOnlyList<T> : System.Collections.Generic.IEnumerable<T>
	{
		[NotNull]
		readonly System.Collections.Generic.IList<T> _innerList;

		public ReadOnlyList([NotNull] System.Collections.Generic.IEnumerable<T> sourceList) : this (sourceList.ToList())
		{
		}

		public ReadOnlyList([NotNull] System.Collections.Generic.IList<T> sourceList)
		{
			_innerList = sourceList;
		}

		public T this[int index]
		{
			get { return _innerList[index]; }
		}

		public int IndexOf(T element)
		{
			return _innerList.IndexOf(element);
		}

		public bool Contains(T element)
		{
			return _innerList.Contains(element);
		}

		public T[] ToArray()
		{
			return _innerList.ToArray();
		}

		public override string ToString()
		{
			// Joins the elements' ToString text with ", ", so 1, 2, 3 gives "1, 2, 3" and an empty
			// list gives "".
			System.Text.StringBuilder output = new System.Text.StringBuilder();
			foreach (T element in _innerList)
			{
				output.AppendFormat("{0}, ", element);
			}
			// Cuts the trailing ", " left by the loop; the length check skips this when nothing
			// was appended.
			if (output.Length > 2)
				output.Length -= 2;
			return output.ToString();
		}

		public int Count
		{
			get { return _innerList.Count; }
		}

		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new ReadOnlyListEnumerator(this);
		}
		#endregion

		#region IEnumerable<T> Members
		public System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			return new ReadOnlyListEnumerator(this);
		}
		#endregion

		#region Enumerator
		private sealed class ReadOnlyListEnumerator : System.Collections.Generic.IEnumerator<T>
		{
			private ReadOnlyList<T> _roList;
			/// <summary>
			/// -1 puts the cursor before the first element, so the first MoveNext lands on index 0.
			/// </summary>
			private int _position = -1;

			public ReadOnlyListEnumerator(ReadOnlyList<T> roList)
			{
				_roList = roList;
			}

			public bool MoveNext()
			{
				// Count is read on every call; with Count 3 the cursor visits 0, 1 and 2, then
				// MoveNext returns false and the position stays at 2.
				if (_position < _roList.Count - 1)
				{
					_position++;
					return true;
				}
				else
				{
					return false;
				}
			}

			public void Reset()
			{
				_position = -1;
			}

			#region IEnumerator<T> Members

			T System.Collections.Generic.IEnumerator<T>.Current
			{
				// Reads through the wrapper's indexer at the current position.
				get { return _roList[_position]; }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return _roList[_position]; }
			}

			#endregion

			#region IDisposable Members
			public void  Dispose()
			{
				// Rewinds and drops the wrapper, so this enumerator cannot be used afterwards.
				_position = -1;
				_roList = null;
			}
			#endregion
		}
		#endregion
	}
}
