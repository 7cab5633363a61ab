/*
 * Lets DiffUtil work out which drop-down rows were inserted, removed, moved or changed between two
 * snapshots. It reads both lists at the positions DiffUtil passes in, and each row decides for
 * itself whether it matches the other.
 */
using System.Collections.Generic;
using Android.Support.V7.Util;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    /// <summary>
    /// Compares the old and new drop-down rows through the rows' own AreSameItem and
    /// AreContentsTheSame.
    /// </summary>
    public class MenuDiffCallback : DiffUtil.Callback
    {
        /// <summary>
        /// The lists are held by reference, not copied. They must not change while DiffUtil
        /// computes, or the counts and indices it reads fall out of step.
        /// </summary>
        private readonly IList<ISketchDropDownMenuData> _oldList;
        private readonly IList<ISketchDropDownMenuData> _newList;

        public MenuDiffCallback(IList<ISketchDropDownMenuData> oldList, IList<ISketchDropDownMenuData> newList)
        {
            _oldList = oldList;
            _newList = newList;
        }

        public override int OldListSize => _oldList.Count;

        public override int NewListSize => _newList.Count;

        /// <summary>
        /// DiffUtil asks this first. Only pairs found to be the same item are then asked
        /// AreContentsTheSame, and a false answer there rebinds the row instead of keeping it.
        /// </summary>
        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
            => _oldList[oldItemPosition].AreSameItem(_newList[newItemPosition]);

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
            => _oldList[oldItemPosition].AreContentsTheSame(_newList[newItemPosition]);
    }
}
