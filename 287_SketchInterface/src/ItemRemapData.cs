/*
 * Carries a group ID with a sorted map from one item ID to another. The map is created empty the
 * first time it is read while unset, so the getter never returns null, even after null is assigned
 * through the setter.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    public class ItemRemapData
    {
        private int _grpID;
        private SortedList<int, int> _itemIDLookup;

        public ItemRemapData()
        {
        }

        /// <summary>
        /// The given lookup is stored by reference, so later changes the caller makes to it show
        /// through here.
        /// </summary>
        public ItemRemapData(int grpID, SortedList<int, int> itemIDLookup)
            : this()
        {
            _grpID = grpID;
            _itemIDLookup = itemIDLookup;
        }

        public int GrpID
        {
            get { return _grpID; }
            set { _grpID = value; }
        }

        public SortedList<int, int> ItemIDLookup
        {
            get
            {
                if (_itemIDLookup == null)
                {
                    _itemIDLookup = new SortedList<int, int>();
                }
                return _itemIDLookup;
            }
            set
            {
                _itemIDLookup = value;
            }
        }
    }
}
