/*
 * Pairs an object with its display text. ToString shows the text, while equality and the hash code
 * use only the wrapped object.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class ListItem : IEquatable<ListItem>
	{
		private string _displayString;
		private object _item;

		/// <summary>
		/// A fresh object gives each default item its own identity, so two default items are never
		/// equal.
		/// </summary>
		public ListItem()
		{
			_item = new object();
			_displayString = string.Empty;
		}

		public ListItem(object item, string displayString)
		{
			_item = item;
			_displayString = displayString;
		}

		public string DisplayString
		{
			get { return _displayString; }
			set { _displayString = value; }
		}

		public object Item
		{
			get { return _item; }
			set { _item = value; }
		}

		public override string ToString()
		{
			return _displayString;
		}

		public override bool Equals(object obj)
		{
			var result = false;
			var listItem = obj as ListItem;
			if (listItem != null)
			{
				result = _item.Equals(listItem.Item);
			}
			return result;
		}

		/// <summary>
		/// A null peer throws when reading peer.Item, unlike the object overload, which returns
		/// false.
		/// </summary>
		public bool Equals([NotNull] ListItem peer)
		{
			return _item.Equals(peer.Item);
		}

		public override int GetHashCode()
		{
			return _item.GetHashCode();
		}
	}
}
