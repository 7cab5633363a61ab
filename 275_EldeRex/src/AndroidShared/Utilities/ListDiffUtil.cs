/*
 * Feeds the support library's DiffUtil from two item lists: an old and a new item count as the
 * same entry when their GetItemId strings are equal, and as unchanged when Equals between them
 * returns true. A null list reports size zero, and positions are used as DiffUtil passes them,
 * with no range check.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Util;
using Newtonsoft.Json;
using Shared;

namespace EldeRex.AndroidShared.Utilities
{
    public class ListDiffUtil<T> : DiffUtil.Callback where T : ListDiffUtil<T>.IListDiffUtilItem
    {
        private readonly IList<T> _oldList;
        private readonly IList<T> _newList;

        public interface IListDiffUtilItem : IEquatable<T>
        {
            string GetItemId();
        }

        public override int NewListSize => _newList?.Count ?? 0;
        public override int OldListSize => _oldList?.Count ?? 0;

        public ListDiffUtil(IList<T> oldList, IList<T> newList)
        {
            _oldList = oldList;
            _newList = newList;
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return _oldList[oldItemPosition].Equals(_newList[newItemPosition]);
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return _oldList[oldItemPosition].GetItemId() == _newList[newItemPosition].GetItemId();
        }
    }
}
