/*
 * Groups item IDs by tag value. Each TagItem pairs one Tag with the list of IDs added under it.
 * TagItemList keeps these groups in the order their values first appear, and walks them as a
 * non-generic enumerator. Items that lack the tag are gathered under a made-up text tag named
 * after the list's tag name.
 */
namespace Ixrerio.Busi.EstimateData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Core.Data;

    /// <summary>
    ///  Holds the IDs of the <see cref="Ixrerio.Data.LineItem"/> items that share one tag value.
    /// </summary>
    public struct TagItem
    {
        private readonly Tag _tag;

        private readonly List<Int32> _items;

        /// <summary>
        /// Each TagItem owns its own list. Because TagItem is a struct, the copies made by foreach
        /// or returned by Current share that list, so IDs added through a copy show up in the
        /// stored group.
        /// </summary>
        public TagItem(Tag t)
        {
            _tag = t;
            _items = new List<Int32>();
        }

        public void Add(Int32 itemID)
        {
            _items.Add(itemID);
        }

        public List<Int32> Items
        {
            get
            {
                return (_items);
            }
        }

        public Tag Tag
        {
            get
            {
                return (_tag);
            }
        }
    }

    /// <summary>
    ///  Collapses a collection of <see cref="Ixrerio.Data.LineItem"/> items into sets of <see cref="Ixrerio.Data.LineItem"/> items 
    ///  that have the same given tag.
    /// </summary>
    public class TagItemList : IEnumerator
    {
        public const string ANONYMOUS_VALUE = "ANONYMOUS";
        private List<TagItem> _items = new List<TagItem>();
        private String _tagName;
        /// <summary>
        /// -1 means before the first group, so MoveNext must be called before Current.
        /// </summary>
        private Int32 _currentIdx = -1;

        public TagItemList(String tagName)
        {
            this._tagName = tagName;
        }

        public String TagName
        {
            get
            {
                return (_tagName);
            }
        }

        /// <summary>
        /// Groups are matched only on TagStringValue, by a linear scan. The tag's name and type are
        /// ignored, and the group keeps the Tag of the first item that had that value. The same ID
        /// can be added to a group more than once.
        /// </summary>
        public void Add(Tag tag, Int32 itemID)
        {
            foreach (TagItem i in _items)
            {
                if (i.Tag.TagStringValue == tag.TagStringValue)
                {
                    i.Items.Add(itemID);
                    return;
                }
            }

            // First instance of this tag value.
            TagItem newTag = new TagItem(tag);
            newTag.Add(itemID);
            _items.Add(newTag);
        }

        /// <summary>
        /// Use this method when adding an item for which is has no tag corresponding to _tagName.
        /// </summary>
        public void AddAnonymous(Int32 itemID)
        {
            Tag anonymousTag = new Tag();
            anonymousTag.Name = _tagName;
            anonymousTag.Type = TagTypeEnum.Text;
            // A real tag whose value is ANONYMOUS ends up in the same group as these items.
            anonymousTag.TagStringValue = ANONYMOUS_VALUE;

            this.Add(anonymousTag, itemID);
        }

        #region IEnumerator Members

        public object Current
        {
            get
            {
                if (_currentIdx > -1 && _currentIdx < _items.Count)
                {
                    return (_items[_currentIdx]);
                }
                else
                {
                    throw new IndexOutOfRangeException("_currentIdx out of range in TagItemList.Current");
                }
            }
        }

        public bool MoveNext()
        {
            if ((_currentIdx + 1) < _items.Count)
            {
                _currentIdx++;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Reset()
        {
            _currentIdx = -1;
        }

        #endregion

        /// <summary>
        /// This is the number of distinct tag values, not the number of item IDs.
        /// </summary>
        public Int32 Count
        {
            get
            {
                return (_items.Count);
            }
        }
    }
}
