/*
 * Pairs any object with a display string: ToString shows the string, while equality and hashing
 * use only the wrapped object. Two items with different labels but equal objects therefore compare
 * equal.
 */
using System;

namespace Core.Sys
{
    public class ListItem : IEquatable<ListItem>
    {
        private string _displayString;
        private object _item;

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

        /// <summary>
        /// An argument that is not a ListItem, including null, gives false instead of throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool value = false;
            ListItem otherItem = obj as ListItem;
            if (otherItem != null)
            {
                value = _item.Equals(otherItem.Item);
            }
            return value;
        }

        /// <summary>
        /// The peer is dereferenced directly, so the NotNull precondition must hold.
        /// </summary>
        public bool Equals([NotNull] ListItem peer)
        {
            return _item.Equals(peer.Item);
        }

        /// <summary>
        /// Hashes only the wrapped object, which matches Equals, so hashed collections match items
        /// by Item alone.
        /// </summary>
        public override int GetHashCode()
        {
            return _item.GetHashCode();
        }
    }
}
