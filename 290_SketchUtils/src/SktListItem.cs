/*
 * Pairs any object with the text shown for it, so ToString yields the display text while equality
 * and hashing go only by the wrapped object. Two items with different display strings but equal
 * objects therefore count as equal, and changing DisplayString never changes identity in a set or
 * dictionary.
 */
using System;


namespace Sketch.Utils
{
    [Serializable()]
    public class SktListItem : IEquatable<SktListItem>
    {
        private string _displayString;
        private object _item;

        public SktListItem()
        {
            // A fresh object compares by reference, so a default-constructed item equals only
            // itself.
            _item = new object();
            _displayString = string.Empty;
        }

        public SktListItem(object item, string displayString)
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
        }

        public override string ToString()
        {
            return _displayString;
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            SktListItem item = obj as SktListItem;
            if (item != null)
            {
                result = _item.Equals(item.Item);
            }
            return result;
        }

        public bool Equals(SktListItem peer)
        {
            return _item.Equals(peer.Item);
        }

        /// <summary>
        /// Hashing the wrapped object keeps hash codes consistent with both Equals overloads.
        /// </summary>
        public override int GetHashCode()
        {
            return _item.GetHashCode();
        }
    }
}
