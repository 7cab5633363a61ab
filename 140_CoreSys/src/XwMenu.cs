/*
 * Keeps an ordered list of XwMenuItem objects, created on first use, that items are appended to or
 * inserted into by position; an item's SubItems can hold another XwMenu, forming a tree.
 */
using System.Collections.Generic;

namespace Core.Sys
{
    public class XwMenu
    {
        private List<XwMenuItem> _menuItems;

        public List<XwMenuItem> Items
        {
            get
            {
                if (_menuItems == null)
                {
                    _menuItems = new List<XwMenuItem>(20);
                }
                return _menuItems;
            }
        }

        /// <summary>
        /// An index at or past the end gives null; a negative index reaches the list, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public XwMenuItem this[int n]
        {
            get
            {
                if (n < Items.Count)
                {
                    return Items[n];
                }
                return null;
            }
        }

        public XwMenu()
        {
        }

        public XwMenu(List<XwMenuItem> items)
        {
            _menuItems = items;
        }

        public void Append(XwMenuItem itm)
        {
            Items.Add(itm);
        }

        public void Insert(int pos, XwMenuItem itm)
        {
            // Reading Items.Count creates the list before _menuItems is used; a position at or
            // past the end appends.
            if (pos < Items.Count && pos >= 0)
            {
                _menuItems.Insert(pos, itm);
                return;
            }
            Append(itm);
        }
    }
}
