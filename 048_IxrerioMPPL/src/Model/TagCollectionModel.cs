/*
 * Holds one price list item's tag collection for editing and raises events when the item or its
 * tags change. Setting Item fires EventPreItemChanged before the switch, so listeners can save the
 * old item's tags, and EventTagListChanged after it. AddTag and RemoveTag change only the working
 * collection. SaveTags normalizes that collection, compares it with the item's stored tags and
 * writes it back through SetPLItemTags; if a pre-save check or the write fails, it restores the
 * stored tags. Adding, removing and saving are refused in read-only mode.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using System.Collections.Generic;
using Core.Data;

namespace Ixrerio.MP.PL.Model
{
    public class TagCollectionModel : IModel
    {
        public PriceList PriceList { get; private set; }
        public event Action EventPreItemChanged;
        public event Action EventTagListChanged;

        public bool IsReadOnly { get; private set; }

        private Itm_Context _item;
        public Itm_Context Item {
            get { return _item; }
            // Assigning the same item again does nothing. Otherwise the working tags come from the
            // new item, or become null for a null item, which makes later add, remove and save
            // calls return false.
            set {
                if (_item != value) {
                    if (EventPreItemChanged != null) {
                        EventPreItemChanged();
                    }
                    _item = value;
                    _tags = (_item != null) ? _item.PLItemTags : null;
                    if (EventTagListChanged != null) {
                        EventTagListChanged();
                    }
                }
            }
        }

        public IEnumerator<Tag> Tags {
            get {
                // Returns null rather than an empty enumerator when there are no tags, so callers
                // must check for null before MoveNext.
                return (_tags != null) ? _tags.GetEnumerator() : null;
            }
        }

        public TagCollectionModel(PriceList list, Itm_Context item, bool readOnly)
        {
            if (list == null) {
                throw new System.ArgumentNullException("list");
            }
            PriceList = list;
            Item = item;
            IsReadOnly = readOnly;

            if (item != null) {
                _tags = item.PLItemTags;
            }
        }

        public bool AddTag(Tag t)
        {
            if (t == null || _tags == null || IsReadOnly) {
                return false;
            }
            _tags.Add(t);
            if (EventTagListChanged != null) {
                EventTagListChanged();
            }
            return true;
        }

        public bool RemoveTag(string tagName, string tagValue)
        {
            if (IsReadOnly || _tags == null) {
                return false;
            }
            if (_tags.RemoveTag(tagName, tagValue)) {
                if (EventTagListChanged != null) {
                    EventTagListChanged();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Optional hook that runs only when the normalized tags differ from the stored ones;
        /// returning false cancels the save and restores the stored tags.
        /// </summary>
        public Func<bool> PreSaveTags;
        public bool SaveTags()
        {
            if (IsReadOnly || Item == null || _tags == null) {
                return false;
            }

            // fix up any of the tag codes
            TagCollection goodtags = new TagCollection();
            // Tags with an empty name are dropped. Each remaining tag has its name upper-cased and
            // its value passed through StandardizeCodeList, so a tag named "color" is kept as
            // "COLOR".
            foreach(Tag t in _tags) {
                if (!string.IsNullOrEmpty(t.Name)) {
                    t.Name = t.Name.ToUpper();
                    t.TagStringValue = PriceList.StandardizeCodeList(t.TagStringValue);
                    goodtags.Add(t);
                }
            }
            _tags.RemoveAll();
            _tags = goodtags;

            // When the normalized tags match the stored ones, nothing is written, yet the call
            // still reports success.
            if (!HaveTagsChanged()) {
                return true;
            }

            if (PreSaveTags != null && !PreSaveTags()) {
                _tags.RemoveAll();
                _tags = Item.PLItemTags;
                if (EventTagListChanged != null) {
                    EventTagListChanged();
                }
                return false;
            }
            
            try {
                Item.SetPLItemTags(_tags);
            } 
            catch {
                _tags.RemoveAll();
                _tags = Item.PLItemTags;
                if (EventTagListChanged != null) {
                    EventTagListChanged();
                }
                return false;
            }
            if (EventTagListChanged != null) {
                EventTagListChanged();
            }
            return true;
        }

        private bool HaveTagsChanged()
        {
            // Compares both collections in order, by name and string value only. Working tags
            // [A=1, B=2] against stored [A=1] run out of stored tags on the second step and report
            // a change; the same tags in a different order also count as changed.
            IEnumerator<Tag> e = _tags.GetEnumerator();
            IEnumerator<Tag> existE = _item.PLItemTags.GetEnumerator();

            while (e.MoveNext()) {
                // changed if e has more tags than existE, or tags don't match
                if (!existE.MoveNext()) {
                    return true;
                }
                if (e.Current.Name != existE.Current.Name) {
                    return true;
                }
                if (e.Current.TagStringValue != existE.Current.TagStringValue) {
                    return true;
                }
            }

            // changed if existE has more tags than e
            if (existE.MoveNext()) {
                return true;
            }

            return false;
        }

        private TagCollection _tags;
    }
}
